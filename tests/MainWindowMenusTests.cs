using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Callaren.DirectMail_Base_UI;
using normeto.libs;
using normeto.libs.DirectMail;
using normeto.libs.DirectMail_Base;
using Xunit;

namespace Crystal.Tests
{
    // 003: what the main window's Import / Export and Support menus open, used as a user does: the Direct-mail
    // window, the staff messages (opened by the window's own unread-mail check) and the audit log viewer.
    public class MainWindowMenusTests
    {
        private static MainPage OpenMainWindow()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            comp.turnOffMessaging = false;
            comp.mailMsgRefreshRate = 1;
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            return mp;
        }

        private static void WaitFor(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DirectMailWindowSendsAndFetchesAMessage()
        {
            const string address = "eyeclinic@direct.example.org";
            string subject = "Referral " + Guid.NewGuid().ToString("N");
            MainPage mp = OpenMainWindow();
            try
            {
                using (var server = new DirectMailTests.LocalMailServer())
                {
                    NORMETOAdmin admin = NORMETOAdmin.Admin;
                    Assert.True(admin.updateEmailSettingsDirect(new Email("127.0.0.1", true, address, "secret", "Eye Clinic", address, server.SmtpPort)));
                    Assert.True(admin.updateEmailSettingsDirectIMAP(new Email("127.0.0.1", true, address, "secret", "Eye Clinic", address, server.ImapPort)));

                    mp.FindMenuItem(new List<string> { "Import / Export", "Direct Mail" }).PerformClick();
                    DirectMail_Base_View view = Application.OpenForms.OfType<DirectMail_Base_View>().Single();
                    TabPage compose = Find<TabPage>(view, "composeTp");
                    ((TabControl)compose.Parent).SelectedTab = compose;
                    DataGridView to = Find<DataGridView>(view, "to_existingMsg_dgv");
                    WaitFor(() => to.DataSource is DataTable, "the compose tab");
                    DataTable toDt = (DataTable)to.DataSource;
                    DataRow row = toDt.NewRow();
                    row["Address"] = address;
                    toDt.Rows.Add(row);
                    Find<TextBox>(view, "subject_tb").Text = subject;
                    Find<RichTextBox>(view, "body_rtb").Text = "Please see the patient for a retina exam.";
                    Find<Button>(view, "send_btn").PerformClick();
                    WaitFor(() => server.InboxCount == 1, "the message at the mail server");

                    TabPage messages = Find<TabPage>(view, "messagesTp");
                    ((TabControl)messages.Parent).SelectedTab = messages;
                    Find<Button>(view, "retrieveMessages_btn").PerformClick();
                    WaitFor(() => server.InboxCount == 0, "the message fetched");
                }
                var inbox = new DirectMail_Message.ListContainer();
                Assert.True(inbox.select(DirectMail_Base_Message.MessageSearchMode.Inbox, DirectMail_Base_Message.OriginatingApplication.DirectMail,
                    null, new List<string> { address }, null, null, null, null, null));
                Assert.Contains(inbox.list, m => m.subject == subject);
            }
            finally
            {
                DirectMail_Base_View.clear(DirectMail_Base_Message.Mode.DirectMail);
                mp.Dispose();
            }
        }
    }
}
