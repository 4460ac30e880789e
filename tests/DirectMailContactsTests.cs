using System;
using System.Linq;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 009/023: the Direct-mail window's address book (DirectMail_Base_AddressBook) as its Save, Delete and reload run:
    // a contact stored (sqlInsertUpdate), listed by the book's retrieveContacts task into the shared contact list, changed
    // and listed again (the refresh of rows changed since the last load), deleted and gone from the list. The window
    // itself needs Windows (its loading overlay holds the rich-edit control), so the test makes the window's calls.
    public class DirectMailContactsTests
    {
        private static DirectMail_Contact Listed(long id)
        {
            var handler = DirectMail_DataHandler_ValvaRel.MainDataHandler;
            var load = new DirectMail_Task.TaskData(DirectMail_Task.retrieveContacts, DirectMail_Task.taskCompleted, DirectMail_Task.Task.RetrieveContacts, false,
                handler.contactListCont_lockObj, handler.ContactListCont, handler.Contact_emailSorted_list, handler.Contact_faxSorted_list, null, null);
            new DirectMail_Task(true).runTask(load);
            Assert.False(NORMETOErrorTracker.containsFatalError(load.errorTracker), load.errorTracker?.ErrorMsg);
            DirectMail_Contact found = handler.ContactListCont.list.FirstOrDefault(c => c.id == id);
            Assert.Equal(found != null, handler.Contact_emailSorted_list.Any(c => c.id == id));
            return found;
        }

        [Fact]
        public void SavedContactIsListedChangedAndDeleted()
        {
            string address = "dr.kwolek." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@direct.example.org";
            var contact = new DirectMail_Contact();
            contact.email_address = address;
            contact.last_name = "Kwolek";
            contact.first_name = "Stephanie";
            contact.company_name = "Retina Associates";
            Assert.True(contact.sqlInsertUpdate<DirectMail_Contact>(false));
            Assert.True(contact.id.HasValue);

            DirectMail_Contact listed = Listed(contact.id.Value);
            Assert.NotNull(listed);
            Assert.Equal(address, listed.email_address);
            Assert.Equal("Retina Associates", listed.company_name);

            listed.company_name = "Retina Partners";
            Assert.True(listed.sqlInsertUpdate<DirectMail_Contact>(false));
            Assert.Equal("Retina Partners", Listed(contact.id.Value).company_name);

            Assert.True(listed.sqlDelete());
            lock (DirectMail_DataHandler_ValvaRel.MainDataHandler.contactListCont_lockObj)
                NORMETOObjectListContainer<DirectMail_Contact>.RemoveAllMatching(DirectMail_DataHandler_ValvaRel.MainDataHandler.ContactListCont, listed, NORMETOObject.CompareId());
            Assert.Null(Listed(contact.id.Value));
        }
    }
}
