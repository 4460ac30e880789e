using System;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 003/009 Contact-lens order: the order window (printCLorder) as the Records page's contact-lens Rx opens it
    // (button18: the Rx, its tab, the doctor and the record's date). The Rx's order panel (CLOrderPanel: ordered,
    // boxes OD/OS) fills the new order's quantities and is kept in the order's Rx; Create New Order and Save store it.
    public class ContactLensOrderTests
    {
        [Fact]
        public void NewOrderTakesThePanelsQuantitiesAndIsStored()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Otto";
            pat.patient_last_name = "Wichterle";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1953, 10, 27);
            int acctid = admin.createPatient(pat, true);

            // The Rx tab as the Records page saves it (Utilities3.saveEditCLRX): notes, and the order panel's values.
            string tab = CNIcomponent.updateXML("", "0", "Daily disposables, trial fit ok");
            tab = CNIcomponent.updateXML(tab, "LensFerry", true);
            tab = CNIcomponent.updateXML(tab, "expDt", (DateTime?)DateTime.Today.AddYears(1));
            tab = CNIcomponent.updateXML(tab, "qntod", "2");
            tab = CNIcomponent.updateXML(tab, "qntos", "3");
            string editCLxml = CNIcomponent.updateXML("", "CL0", tab);

            Insight3.printCLorder order = new Insight3.printCLorder(admin, acctid, editCLxml, false, false, 0, 0, DateTime.Today, null);
            try
            {
                Application.DoEvents();
                Assert.Equal("Create New Order", order.button1.Text);
                order.button1.PerformClick();
                Assert.Equal("2", order.Controls.Find("comboBox3", true).Single().Text);
                Assert.Equal("3", order.Controls.Find("comboBox4", true).Single().Text);
                order.button1.PerformClick();

                AuditLog_RecordAction.AddWrapper al;
                ContactOrder stored = Assert.Single(admin.getContOrders(acctid, out al));
                Assert.Equal(DateTime.Today, stored.orderDt.Value.Date);
                Assert.Equal("2", CNIcomponent.getStrFromXML(stored.xml, "e"));
                Assert.Equal("3", CNIcomponent.getStrFromXML(stored.xml, "f"));
                string storedTab = CNIcomponent.getStrFromXML(CNIcomponent.getStrFromXML(stored.xml, "CL"), "CL0");
                Assert.True(CNIcomponent.getBoolFromXML(storedTab, "LensFerry"));
                Assert.Equal("2", CNIcomponent.getStrFromXML(storedTab, "qntod"));
                Assert.Equal("3", CNIcomponent.getStrFromXML(storedTab, "qntos"));
            }
            finally { order.Close(); }
        }
    }
}
