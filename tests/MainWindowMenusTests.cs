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
using normeto.libs.Kno2;
using normeto.libs.Messaging;
using Insight3;
using Xunit;

namespace Crystal.Tests
{
    // 003: what the main window's Import / Export and Support menus open, used as a user does: the Direct-mail
    // window, the staff messages (opened by the window's own unread-mail check) and the audit log viewer.
    public class MainWindowMenusTests
    {
        /// <summary>
        /// mailRefreshSeconds is saved as the company's mail-check interval before MainPage is
        /// built, so the window's unread-mail check uses it; the staff-mail test passes 1 so the
        /// check runs every second.
        /// </summary>
        private static MainPage OpenMainWindow(int mailRefreshSeconds = 60)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            comp.mailMsgRefreshRate = mailRefreshSeconds;
            Assert.True(admin.updateComp(comp));
            MainPage mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            return mp;
        }

        private static void WaitFor(Func<bool> done, string what)
        {
            // Polls for up to 30 seconds, pumping messages every 50 ms; a condition that turns
            // true after 2 seconds takes about 40 rounds, and one that never does fails the test
            // with the text given.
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
            // Searches all descendants by name; Single fails the test if no control, or more than
            // one, has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DirectMailWindowSendsAndFetchesAMessage()
        {
            // The account sends to its own address, so the message sent is the one fetched back
            // into its inbox.
            const string address = "eyeclinic@direct.example.org";
            // A fresh GUID in the subject picks out this run's message among earlier ones in the
            // stored inbox.
            string subject = "Referral " + Guid.NewGuid().ToString("N");
            MainPage mp = OpenMainWindow();
            try
            {
                // The local mail server offers an SMTP and an IMAP port, both settings below point
                // at it, and the using disposes it before the stored inbox is read.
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
                    // The recipient grid gets its DataTable only once the compose tab has loaded;
                    // the recipient row is then added to that table directly.
                    WaitFor(() => to.DataSource is DataTable, "the compose tab");
                    DataTable toDt = (DataTable)to.DataSource;
                    DataRow row = toDt.NewRow();
                    row["Address"] = address;
                    toDt.Rows.Add(row);
                    Find<TextBox>(view, "subject_tb").Text = subject;
                    Find<RichTextBox>(view, "body_rtb").Text = "Please see the patient for a retina exam.";
                    Find<Button>(view, "send_btn").PerformClick();
                    // One message at the server means the send went out over SMTP.
                    WaitFor(() => server.InboxCount == 1, "the message at the mail server");

                    TabPage messages = Find<TabPage>(view, "messagesTp");
                    ((TabControl)messages.Parent).SelectedTab = messages;
                    Find<Button>(view, "retrieveMessages_btn").PerformClick();
                    // The count falls to 0 once the retrieve has taken the message off the server
                    // over IMAP.
                    WaitFor(() => server.InboxCount == 0, "the message fetched");
                }
                var inbox = new DirectMail_Message.ListContainer();
                // Reads the stored Direct mail inbox for the address; the fetched message must be
                // in it with this run's subject.
                Assert.True(inbox.select(DirectMail_Base_Message.MessageSearchMode.Inbox, DirectMail_Base_Message.OriginatingApplication.DirectMail,
                    null, new List<string> { address }, null, null, null, null, null));
                Assert.Contains(inbox.list, m => m.subject == subject);
            }
            finally
            {
                // Runs in finally, so it happens even when an assert fails.
                DirectMail_Base_View.clear(DirectMail_Base_Message.Mode.DirectMail);
                mp.Dispose();
            }
        }
            // Another employee's mail to the signed-in one is opened by the main window's own unread-mail check.
        [Fact]
        public void StaffMailIsShownByTheMessageCheck()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // Masking keeps the low 20 bits, 0 to 1048575, so the two ids always differ by 100000
            // and change from run to run: a stamp of 12345 gives receiver 912345 and sender
            // 812345; the body carries the stamp too.
            int stamp = Environment.TickCount & 0xFFFFF;
            string body = "Room 3 is ready " + stamp;
            // Staff mail goes between employees with a row (the office's regular employee has empid 0).
            Employee to = new Employee { empid = 900000 + stamp, first = "Bea", last = "Receiver" };
            StaffMessagingTests.Send(new Employee { empid = 800000 + stamp, first = "Ann", last = "Sender" }, to, body);
            // No employee is signed in when the window opens; the receiver is set just after it,
            // as the employee whose mail the check finds.
            admin.currentEmp = null;
            MainPage mp = OpenMainWindow(1);
            admin.currentEmp = to;
            try
            {
                // The viewer is looked up again on each call because it exists only once the check
                // has opened it.
                Func<RALNEDORMessageViewer> viewer = () => Application.OpenForms.OfType<RALNEDORMessageViewer>().FirstOrDefault();
                WaitFor(() => viewer() != null && viewer().Visible, "the message window");
                ListView list = Find<ListView>(viewer(), "msgLv");
                // Waits until any cell of any row contains the body.
                WaitFor(() => list.Items.Cast<ListViewItem>().Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(c => c.Text.Contains(body))), "the mail listed");
            }
            finally
            {
                RALNEDORMessageViewer.clear();
                mp.Dispose();
                Company comp = admin.getComp();
                // Puts the interval back to 60 so later main windows do not check every second.
                comp.mailMsgRefreshRate = 60;
                admin.updateComp(comp);
            }
        }

        // A patient opened on the Patients tab is listed in the audit log viewer that Support opens.
        [Fact]
        public void AuditLogViewerListsTheOpenedPatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            // The masked tick count makes the last name unique, so a match in the viewer is this
            // run's patient.
            pat.patient_last_name = "Audit" + (Environment.TickCount & 0xFFFFF);
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1920, 7, 25);
            int acctid = admin.createPatient(pat, true);
            Func<AuditLog_Viewer> viewer = () => Application.OpenForms.OfType<AuditLog_Viewer>().FirstOrDefault();
            MainPage mp = OpenMainWindow();
            try
            {
                // Opening the patient is the action the viewer is then expected to list.
                Assert.True(admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Patient, acctid)));
                // The entries are written in batches every two minutes: the batch timer's handler runs now.
                var flush = typeof(AuditLog_RecordAction.Task).GetMethod("bulkInsert_timer_Elapsed2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                // True once the viewer is open and any cell of its result list contains the
                // patient's last name.
                Func<bool> listed = () => viewer() != null && viewer().Controls.Find("resultLV", true).Cast<ListView>().Single().Items.Cast<ListViewItem>()
                    .Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(c => c.Text.Contains(pat.patient_last_name)));
                DateTime end = DateTime.Now.AddSeconds(30);
                // Each round waits a second, runs the static batch handler through reflection with
                // no target and a null sender and arguments, opens the viewer again from Support,
                // then pumps up to 40 times 50 ms, about 2 seconds; rounds repeat until the
                // patient is listed or 30 seconds have passed.
                do
                {
                    Thread.Sleep(1000);
                    flush.Invoke(null, new object[] { null, null });
                    mp.FindMenuItem(new List<string> { "Support", "Audit Log" }).PerformClick();
                    for (int i = 0; i < 40 && !listed(); i++) { Application.DoEvents(); Thread.Sleep(50); }
                } while (!listed() && DateTime.Now < end);
                // Gives a readable failure when the 30 seconds ran out.
                Assert.True(listed(), "the patient's entries");
            }
            finally
            {
                AuditLog_Viewer.clear();
                mp.Dispose();
            }
        }
            // The Records page adds its own items to the main window's menus while it is open: Pages Per Sheet (File >
        // Print Options), Jump to Field (Support) and Upload Summary of Care CCD (Import / Export).
        [Fact]
        public void RecordsPageAddsItsMenuItemsWhileOpen()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Barbara";
            pat.patient_last_name = "McClintock";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1902, 6, 16);
            int acctid = admin.createPatient(pat, true);
            MainPage mp = OpenMainWindow();
            try
            {
                // The PtMr type opens the patient's Records page, which adds the menu items.
                Assert.True(admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.PtMr, acctid)));
                // Clicking 2 under Pages Per Sheet stores 2, read back through
                // getPrintingPagesPerSheet.
                mp.FindMenuItem(new List<string> { "File", "Print Options", "Pages Per Sheet", "2" }).PerformClick();
                Assert.Equal(2, NORMETOAdmin.getPrintingPagesPerSheet());
                Assert.NotNull(mp.FindMenuItem(new List<string> { "Support", "Jump to Field" }));
                Assert.NotNull(mp.FindMenuItem(new List<string> { "Import / Export", "Upload Summary of Care CCD" }));
                // Closing the page takes its items off again, so the lookup returns null.
                admin.closeMP();
                Assert.Null(mp.FindMenuItem(new List<string> { "Support", "Jump to Field" }));
            }
            finally
            {
                // Writes 1 back to the setting, so later printing starts from one page per sheet.
                normeto.libs.IniSettings.SetIniValue(normeto.libs.IniSettings.Settings.Printer_Pages_Per_Sheet, "1");
                mp.Dispose();
            }
        }
            // Import / Export: a patient exported to a file (Export Patients) and imported back as a new patient (Import
        // Patients, duplicate records). The dialogs are answered as a user does: the file name, Save/Open, OK.
        [Fact]
        public void PatientIsExportedAndImportedBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Lise";
            pat.patient_last_name = "Meitner" + (Environment.TickCount & 0xFFFFF);
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1878, 11, 7);
            int acctid = admin.createPatient(pat, true);
            // The file name comes from the unique last name, so each run writes a new file in the
            // temp folder.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), pat.patient_last_name + ".pat");
            MainPage mp = OpenMainWindow();
            // The menu clicks below run their dialogs modally and return only when those close;
            // this timer ticks on the UI thread inside those dialog loops and answers them.
            var answer = new System.Windows.Forms.Timer { Interval = 300 };
            answer.Tick += (s, e) =>
            {
                // Checking Enabled leaves out a form disabled behind its own modal dialog, so only
                // the dialog on top is answered.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Enabled && f != mp).ToList())
                {
                    Func<Control, IEnumerable<Control>> flat = null;
                    // flat returns a control and, recursively, every control under it.
                    flat = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(flat));
                    List<Control> ctrls = flat(f).ToList();
                    // A file or message dialog is answered with its Save, Open or OK button.
                    Button button = ctrls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK");
                    if (f is patExport)
                    {
                        var pe = (patExport)f;
                        // On import, the duplicate option makes the import add a second patient;
                        // on export, assignPatient is given the account id as a string.
                        if (pe.Text == "Import Patients") ctrls.OfType<RadioButton>().Single(r => r.Text == "Duplicate patient records").Checked = true;
                        else typeof(patExport).GetMethod("assignPatient", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(pe, new object[] { acctid.ToString(), EventArgs.Empty });  // as the patient search hands over the chosen patient
                        // The patExport form is always finished with its button1.
                        button = ctrls.OfType<Button>().Single(b => b.Name == "button1");
                    }
                    else if (button != null && button.Text != "OK")
                        ctrls.OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    // BeginInvoke runs the click after this tick returns, so a dialog the click
                    // opens runs its loop outside the handler; returning answers one form per
                    // tick.
                    if (button != null) { f.BeginInvoke((Action)button.PerformClick); return; }
                }
            };
            answer.Start();
            try
            {
                mp.FindMenuItem(new List<string> { "Import / Export", "Export Patients" }).PerformClick();
                // The export click has returned, so its dialogs are closed and the file must
                // exist.
                Assert.True(System.IO.File.Exists(file));
                mp.FindMenuItem(new List<string> { "Import / Export", "Import Patients" }).PerformClick();
                Pat[] found = admin.getPatients(pat.patient_last_name, null, true, false, out AuditLog_RecordAction.AddWrapper alAddWrap);
                // Two patients share the unique last name: the original and the imported
                // duplicate.
                Assert.Equal(2, found.Length);
            }
            finally
            {
                // Disposing the timer stops it answering any later dialog.
                answer.Dispose();
                mp.Dispose();
            }
        }
            // Import / Export > Kno2: a message composed and sent in the Kno2 window reaches the Kno2 service on 127.0.0.1
        // (Admin > Integrations' Kno2 settings; the employee's Kno2 address as Admin > Employees sets it).
        [Fact]
        public void Kno2WindowSendsAMessage()
        {
            const string address = "eyeclinic@kno2.example.org";
            string body = "Please see the patient " + Guid.NewGuid().ToString("N");
            Newtonsoft.Json.Linq.JObject released = null;
            // Routes on the path without its query, and unknown calls get {}; the draft created by
            // the messages POST gets id draft1, which the send path expects, and the send's JSON
            // body is kept in released.
            Func<LocalHttpHost.Request, Tuple<int, string, byte[]>> kno2 = req =>
            {
                string path = req.Target.Split('?')[0], json = "{}";
                if (path.EndsWith("/oauth/token")) json = "{\"access_token\":\"t1\"}";
                else if (path.EndsWith("/api/releasetypes")) json = "{\"releaseTypes\":[{\"id\":\"r1\",\"name\":\"Referral\"}]}";
                else if (req.Method == "POST" && path.EndsWith("/api/messages")) json = "{\"Id\":\"draft1\"}";
                else if (req.Method == "POST" && path.EndsWith("/api/messages/draft1/send")) released = Newtonsoft.Json.Linq.JObject.Parse(req.Body);
                else if (path.EndsWith("/api/messages/search")) json = "{\"items\":[]}";
                return Tuple.Create(200, "application/json", System.Text.Encoding.UTF8.GetBytes(json));
            };
            MainPage mp = OpenMainWindow();
            try
            {
                using (var host = new LocalHttpHost(kno2))
                {
                    // BaseUri points the integration at the local host's port; no certificate is
                    // given, so the host serves plain HTTP.
                    var settings = new ZenviBex.Kno2_Settings { BaseUri = "http://127.0.0.1:" + host.Port + "/", ClientId = "c", ClientSecret = "s", AppId = "a" };
                    // The enabled flag and the settings are written to the INI data as XML; the
                    // employee's address list gives the sender address.
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled, CNIcomponent.updateXML(null, "enabled", true));
                    NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings, CNIcomponent.updateXML(null, "settings", NORMETOAdmin.XmlSerializeToString(settings)));
                    NORMETOAdmin.Admin.currentEmp.kno2Integration_addressList = new List<ZenviBex.Kno2_Address> { new ZenviBex.Kno2_Address { Address = address } };

                    mp.FindMenuItem(new List<string> { "Import / Export", "Kno2" }).PerformClick();
                    // The view is picked by its title, since the same view class also serves
                    // Direct mail.
                    DirectMail_Base_View view = Application.OpenForms.OfType<DirectMail_Base_View>().Single(v => v.Text == "Kno2");
                    TabPage compose = Find<TabPage>(view, "composeTp");
                    ((TabControl)compose.Parent).SelectedTab = compose;
                    DataGridView to = Find<DataGridView>(view, "to_existingMsg_dgv");
                    ComboBox subject = Find<ComboBox>(view, "subject_cmbBx");
                    WaitFor(() => to.DataSource is DataTable, "the compose tab");
                    Find<Button>(view, "refresh_releaseTypes_btn").PerformClick();
                    // The release types from the local reply fill the subject combo box, and index
                    // 0 selects the only one.
                    WaitFor(() => subject.Items.Count > 0, "the release types");
                    DataTable toDt = (DataTable)to.DataSource;
                    DataRow row = toDt.NewRow();
                    row["Address"] = address;
                    toDt.Rows.Add(row);
                    subject.SelectedIndex = 0;
                    Find<RichTextBox>(view, "body_rtb").Text = body;
                    Find<Button>(view, "send_btn").PerformClick();
                    // released is set on the host's thread when the send arrives, and its Body
                    // must equal the text typed.
                    WaitFor(() => released != null, "the message at the Kno2 service");
                    Assert.Equal(body, (string)released["Body"]);
                }
            }
            finally
            {
                // Switching the integration off again in finally keeps later windows from using
                // it.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled, CNIcomponent.updateXML(null, "enabled", false));
                DirectMail_Base_View.clear(DirectMail_Base_Message.Mode.Kno2);
                mp.Dispose();
            }
        }
    }
}
