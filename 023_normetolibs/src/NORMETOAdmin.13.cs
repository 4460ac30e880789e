/*
 * Keeps the admin layer's save, update and delete operations for images, letters, web-portal data,
 * billing, invoices, inventory and medical records. Most public methods first write an audit entry
 * through addUserLog and then hand off to Data, data or the web-portal bean cbean, returning what
 * those calls return. Images are encoded to JPEG in memory before their bytes go to the data
 * layer. The web-portal methods call getCbean(false) before each use of cbean. Two static helpers
 * send debug email on a background task and switch whole control trees between editable and
 * read-only.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using DORSAREN;
using System.Windows.Forms;

using normeto.opti;
using normeto.opti.utilities;
using normeto.opti.aims;
using normeto.opti.allscript;
using normeto.opti.topconrdx;



using System.Net;
using VelteRix;
using Google.Authenticator;
using System.Data.SqlClient;
using NORMETO.VSP.Interface;
using static normeto.libs.IniSettings;
using NHapi.Model.V231.Segment;
using WelneVex;
using System.Collections.Concurrent;
using ImportZenvedexUPCCD;

// ReSharper disable once CheckNamespace
namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Encodes the signature as JPEG in memory and passes the bytes to Data.saveEmpSig. A null
        /// image is not an error: bytes stays null and is passed on as null. Any exception, from
        /// encoding or storing, is logged and reported as false.
        /// </summary>
        public bool saveEmpSig(int empid, Image im)
        {
            bool success;
            try
            {
                byte[] bytes = null;
                if (im != null)
                {
                    var imstr = new System.IO.MemoryStream();
                    im.Save(imstr, ImageFormat.Jpeg);
                    // GetBuffer hands back the stream's internal array without copying it.
                    bytes = imstr.GetBuffer();
                }

                var result = Data.saveEmpSig(empid, bytes);
                success = result;
            }
            catch (Exception ex)
            {
                // The braces only form a block; the exception is logged and the method then
                // returns false.
                Logger.WriteError(ex); { success = false; }
            }
            return success;
        }

        /// <summary>
        /// Encodes the card image as JPEG and forwards the bytes to the byte-array overload. With a
        /// null image nothing is written to the stream, so the overload receives the buffer of an
        /// empty stream. Exceptions from encoding or forwarding are logged here and do not reach
        /// the caller.
        /// </summary>
        public bool savePatInsCard(int acctid, Image im, int frontBack, int index)
        {
            try
            {
                System.IO.MemoryStream imstr = new System.IO.MemoryStream();
                if (im != null)
                {
                    im.Save(imstr, ImageFormat.Jpeg);
                }
                byte[] bytes = imstr.GetBuffer();
                savePatInsCard(acctid, bytes, frontBack, index);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            return false;
        }

        /// <summary>
        /// The audit entry is written before the try block, so it is recorded even when the insert
        /// fails. The File record carries the account, the card index, the current time and the
        /// frontBack value. Extension, path and type are null. It is stored in the insurance-card
        /// split table, and the insert result becomes the return value.
        /// </summary>
        public bool savePatInsCard(int acctid, byte[] buffer, int frontBack, int index)
        {
            addUserLog(LogClass.Patient, Patient_LogAction.SaveInsCard, null, 1, acctid);

            File file;
            bool success;

            try
            {
                file = new File(0, 0, acctid, index, null/*fileext*/, null/*filepath*/, DateTime.Now, null/*filetype*/, frontBack, null);

                // The payload is attached after construction rather than through the constructor.
                file.data = buffer;

                var result = data.insertFile(file, File.splitTableType.InsCard);
                success = result;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                { success = false; }

            }

            return success;
        }

        public bool savePatPhoto(int acctid, Image im)
        {
            // Callers that give no picture type store the photo as picType.driverf.
            return savePatPhoto(acctid, im, picType.driverf);
        }

        /// <summary>
        /// When the Test_Picture ini setting reads true, a message box reports each stage: logging,
        /// JPEG encoding and the buffer length sent to insertFile. The method returns true whenever
        /// insertFile does not throw. On an exception it logs the error, shows it to the user and
        /// returns false.
        /// </summary>
        public bool savePatPhoto(int acctid, Image im, picType type)
        {
            bool success;

            try
            {
                var tst = GetIniValue<bool>(Settings.Test_Picture, null, null);
                if (tst)
                    Logger.MessageBoxShow("Writing log");

                addUserLog(LogClass.Patient, Patient_LogAction.SaveImage, null, 1, acctid);

                if (tst)
                    Logger.MessageBoxShow("Saving Data as JPEG");
                using (System.IO.MemoryStream imstr = new System.IO.MemoryStream())
                {
                    if (im != null)
                        im.Save(imstr, ImageFormat.Jpeg);
                    // The type column receives the enum member's name, so picType.driverf is
                    // stored as the text "driverf".
                    File f = new File(0, 0, acctid, 0, null, null, DateTime.Now, Enum.GetName(typeof(picType), type), 0, null);
                    // The Tag points to the same File object that is passed to insertFile, so a
                    // caller holding the Image can reach that record afterwards.
                    if (im != null)
                        im.Tag = f;
                    if (tst)
                        Logger.MessageBoxShow("insertFile " + imstr.GetBuffer().Length.ToString());
                    // The buffer is read inside the using block, before the stream is disposed.
                    data.insertFile(f, imstr.GetBuffer(), File.splitTableType.patPhoto);
                }
                success = true;

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                normeto.opti.utilities.Logger.MessageBoxShow("Error: " + ex);
                { success = false; }

            }


            return success;
        }

        /// <summary>
        /// This overload has no try/catch, so exceptions from logging or insertFile reach the
        /// caller. If the method returns at all, it returns true.
        /// </summary>
        public bool savePatPhoto(int acctid, byte[] bytes, picType type)
        {
            addUserLog(LogClass.Patient, Patient_LogAction.SaveImage, null, 1, acctid);
            File f = new File(0, 0, acctid, 0, null, null, DateTime.Now, Enum.GetName(typeof(picType), type), 0, null);
            data.insertFile(f, bytes, File.splitTableType.patPhoto);
            return true;
        }


        /// <summary>
        /// Writes one numbered slot of a letter without any audit entry. The wrappers below use
        /// fixed slot numbers: 0 for control lines, 1 for XML, 2 for field lines and 4 for the
        /// letter name. shareFiles reads slots 0, 1 and 2 back through getPostLetter.
        /// </summary>
        public bool savePostLetter(int letter, int type, string xml)
        {
            return Data.savePostLetter(letter, type, xml);
        }

        public bool savePostLetterLM(int letter, string name)
        {
            // Only this wrapper logs the new name itself; the other wrappers log the letter
            // number.
            addUserLog(LogClass.Letter, Letter_LogAction.NameChange, name, 2);

            return Data.savePostLetter(letter, 4, name);
        }

        /// <summary>
        /// Each WizControl's ToString output becomes one line of the stored text, in array order.
        /// An empty array stores an empty string.
        /// </summary>
        public bool savePostLetterWC(int letter, WizControl[] wc)
        {
            addUserLog(LogClass.Letter, Letter_LogAction.ControlChange, letter.ToString(), 2);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < wc.Length; i++)
            {
                sb.AppendLine(wc[i].ToString());
            }

            return Data.savePostLetter(letter, 0, sb.ToString());
        }

        /// <summary>
        /// Stores fields the same way as controls, one ToString line per WizField, but in slot 2.
        /// </summary>
        public bool savePostLetterWF(int letter, WizField[] wf)
        {
            addUserLog(LogClass.Letter, Letter_LogAction.FieldChange, letter.ToString(), 2);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < wf.Length; i++)
            {
                sb.AppendLine(wf[i].ToString());
            }

            return Data.savePostLetter(letter, 2, sb.ToString());
        }

        public bool savePostLetterXML(int letter, string xml)
        {
            addUserLog(LogClass.Letter, Letter_LogAction.XMLChange, letter.ToString(), 2);

            // The XML is stored unchanged in slot 1.
            return Data.savePostLetter(letter, 1, xml);
        }

        public bool saveRecForProc(RecForProc rfp)
        {
            return Data.saveRecForProc(rfp);
        }

        /// <summary>
        /// A null exception is ignored. Otherwise the error is logged locally first, then formatted
        /// by printMessage and mailed with async set to true and no subject or address given, so
        /// the worker's defaults apply.
        /// </summary>
        public static void sendDebugEmail(Exception ex)
        {
            if (ex == null)
                return;

            Logger.WriteError(ex);

            sendDebugEmail(VelteRix.NORMETO_System_Exception.printMessage(ex, false), true, null, null);
        }

        /// <summary>
        /// Returns silently when there is no internet access, the body is null or empty, or
        /// supportUser is set. Otherwise it packs the arguments into an object array and runs
        /// sendDebugEmail2 through a NORMETOTask, passing along the async flag.
        /// </summary>
        public static void sendDebugEmail(string bodyMessage, bool async = false, string subject = null, string email = null)
        {
            if (!HasInternetAccess)
                return;
            if (string.IsNullOrEmpty(bodyMessage))
                return;

            if (supportUser)
                return;
            NORMETOTask task = new NORMETOTask(true);

            NORMETOTaskData taskData = new NORMETOTaskData(sendDebugEmail2, null, null, false, true, true, null, false);
            taskData.async = async;
            taskData.argument = new object[] { bodyMessage, subject, email };

            task.runTask(taskData);
        }
        /// <summary>
        /// Repeats the supportUser and internet checks because an async task can run after those
        /// values have changed. It returns without sending unless the argument is an object array
        /// whose first element is a non-empty string.
        /// </summary>
        static void sendDebugEmail2(NORMETOTaskData data)
        {
            if (supportUser || !HasInternetAccess || data.argument == null || !(data.argument is object[]) || ((object[])data.argument).Length < 1
                || ((object[])data.argument)[0] == null || !(((object[])data.argument)[0] is string) || string.IsNullOrEmpty((string)((object[])data.argument)[0]))
                return;

            object[] objs = (object[])data.argument;

            string bodyMessage = (string)objs[0];

            try
            {
                // The using blocks dispose of both the SMTP client and the message, even when Send
                // throws.
                using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient("mail.vendor.example"))
                {
                    using (System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage())
                    {
                        // A non-empty string at index 1 replaces the default recipient address;
                        // anything else falls back to the default.
                        if (objs.Length > 1 && objs[1] != null && objs[1] is string && !string.IsNullOrEmpty((string)objs[1]))
                            mm.To.Add(new System.Net.Mail.MailAddress((string)objs[1], "Debug"));
                        else
                            mm.To.Add(new System.Net.Mail.MailAddress("errors@vendor.example", "Debug"));
                        mm.From = new System.Net.Mail.MailAddress("do_not_reply@vendor.example", "Client System");
                        // A non-empty string at index 2 becomes the subject; otherwise the subject
                        // is "Generated Error".
                        if (objs.Length > 2 && objs[2] != null && objs[2] is string && !string.IsNullOrEmpty((string)objs[2]))
                            mm.Subject = (string)objs[2];
                        else
                            mm.Subject = "Generated Error";
                        mm.Priority = System.Net.Mail.MailPriority.High;
                        mm.Body = bodyMessage;
                        mm.BodyEncoding = System.Text.Encoding.ASCII;
                        // The credentials come from two getCrystalIPv6 lookups, which are made
                        // again on every send.
                        client.Credentials = new System.Net.NetworkCredential(getCrystalIPv6("email"), getCrystalIPv6("epassword"));
                        client.Port = 3333;
                        client.Send(mm);
                    }
                }
            }
            catch (Exception ex)
            {
                // Send failures are only logged. Nothing reaches the caller, and no retry is made
                // here.
                Logger.WriteError(ex);
            }
        }

        public List<TransP> getPatWebTransactions()
        {
            getCbean(false);
            // Returns whatever list the portal bean supplies; nothing is filtered here.
            return cbean.getWebTransactions();
        }

        public void recordTransactionDownloaded(TransP payment)
        {
            getCbean(false);
            // Marks the payment as downloaded, keyed by the gartelixid from
            // getRALNEDORUpdates(false, false) plus the payment's account and invoice ids.
            cbean.recordTransactionDownloaded(AppDataCont.getRALNEDORUpdates(false, false).gartelixid, payment.acctid, payment.invoiceid);
        }

        /// <summary>
        /// Sends only invoices that are not voided and whose patient and insurance balances do not
        /// sum to zero. For example, pat_balance 25 with ins_balance -25 sums to 0, so that invoice
        /// is dropped even though both balances are nonzero. If every invoice is filtered out, an
        /// empty array is still sent. The return value is whatever updateWebInvoices reports.
        /// </summary>
        public int sendPatWebInvoices(int acctid, Invoice[] invoices)
        {
            getCbean(false);
            List<Invoice> newInvoices = new List<Invoice>();
            foreach (Invoice iv in invoices)
                if (!iv.isVoided() && iv.pat_balance + iv.ins_balance != 0)
                    newInvoices.Add(iv);
            int index = cbean.updateWebInvoices(acctid, newInvoices.ToArray());
            return index;
        }

        public bool removePatWebInvoices(int acctid, int invoiceid)
        {
            getCbean(false);
            return cbean.removeWebInvoices(acctid, invoiceid);
        }

        public bool checkPatWebsiteFilledNotImported(int acctid, out DateTime? date)
        {
            addUserLog(LogClass.Patient, Patient_LogAction.WebAction, "Check Filled", 2, acctid);
            getCbean(false);
            // The date out parameter is filled by cbean; this method does not set it.
            return cbean.checkPatWebsiteFilledNotImported(acctid, out date);
        }

        /// <summary>
        /// The audit text includes the passcode. If checkPasscodeExists returns -1, the method
        /// returns -1 before anything is written to the portal. Otherwise it builds a WebPat for
        /// the returned pid with the patient, company, hours and days, and returns that pid.
        /// </summary>
        public int sendPatWebSite(Patient p, MedComp mc, string passcode, int hours, int days)
        {
            addUserLog(LogClass.Patient, Patient_LogAction.WebAction, "Sent Passcode: " + passcode, 3, p.acctid);
            getCbean(false);
            int pid = cbean.checkPasscodeExists(passcode, p.getAcctid());
            if (pid == -1)
                return -1;
            WebPat wp = new WebPat(cbean.gartelixid, pid, 1, passcode, "", p, mc, hours, days);
            cbean.updateWebPatient(wp);
            return pid;
        }

        /// <summary>
        /// This overload and the next two fill in defaults: buttons and list views untouched,
        /// DataGrid switched through ReadOnly, no ignore list.
        /// </summary>
        public static void set_enableAll(Control ctrl, bool enable)
        {
            set_enableAll(ctrl, enable, false, false, null);
        }
        public static void set_enableAll(Control ctrl, bool enable, bool buttonListViewAlso)
        {
            set_enableAll(ctrl, enable, buttonListViewAlso, false, null);
        }

        public static void set_enableAll(Control ctrl, bool enable, bool buttonListViewAlso, List<Control> ignoreControlList)
        {
            set_enableAll(ctrl, enable, buttonListViewAlso, false, ignoreControlList);
        }
        /// <summary>
        /// Walks the control tree recursively. Text boxes, masked text boxes and grids are switched
        /// through ReadOnly; combo boxes, radio buttons, date pickers, check boxes and numeric
        /// fields are switched through Enabled. Any other control, including a Button or ListView
        /// when buttonListViewAlso is false, is treated as a container and its children are
        /// visited. A control in the ignore list is skipped along with its whole subtree, because
        /// the check runs before any recursion.
        /// </summary>
        public static void set_enableAll(Control ctrl, bool enable, bool buttonListViewAlso, bool enableDataGrid, List<Control> ignoreControlList)
        {
            if (ignoreControlList != null && ignoreControlList.Count > 0 && ignoreControlList.Contains(ctrl))
                return;
            if (ctrl is TextBox)
            {
                TextBox tb = (TextBox)ctrl;
                Color fg = tb.ForeColor;
                Color bg = tb.BackColor;
                tb.ReadOnly = !enable;
            }
            else if (ctrl is MaskedTextBox)
            {
                MaskedTextBox mtb = (MaskedTextBox)ctrl;

                // The colors are saved before ReadOnly changes and written back afterwards, so the
                // read-only state does not change the control's look.
                Color fg = mtb.ForeColor;
                Color bg = mtb.BackColor;
                mtb.ReadOnly = !enable;
                mtb.ForeColor = fg;
                mtb.BackColor = bg;
            }
            else if (ctrl is DataGridView)
            {
                DataGridView tb = (DataGridView)ctrl;
                Color fg = tb.ForeColor;
                Color bg = tb.BackColor;
                tb.ReadOnly = !enable;
                tb.ForeColor = fg;
                tb.BackColor = bg;
            }
            else if (ctrl is DataGrid)
            {
                // With enableDataGrid set, a DataGrid is disabled outright instead of being made
                // read-only with its colors kept.
                if (enableDataGrid)
                    ctrl.Enabled = enable;
                else
                {
                    DataGrid tb = (DataGrid)ctrl;
                    Color fg = tb.ForeColor;
                    Color bg = tb.BackColor;
                    tb.ReadOnly = !enable;
                    tb.ForeColor = fg;
                    tb.BackColor = bg;
                }
            }
            else if (ctrl is ComboBox || ctrl is RadioButton || ctrl is DateTimePicker || ctrl is CheckBox || ctrl is NumericUpDown || (buttonListViewAlso && ctrl is ListView) || (buttonListViewAlso && ctrl is Button))
            {
                ctrl.Enabled = enable;
            }
            else
            {
                for (int i = 0; i < ctrl.Controls.Count; i++)
                {
                    set_enableAll(ctrl.Controls[i], enable, buttonListViewAlso,enableDataGrid, ignoreControlList);
                }
            }
        }

        /// <summary>
        /// A non-negative page is shifted up by one before it is cast to Login_LogAction and sent
        /// to Data.setMain. For example, page 0 becomes 1 and page 2 becomes 3, while -1 stays -1.
        /// Both the audit entry and the stored value use the shifted number, together with the host
        /// name and the current employee id.
        /// </summary>
        public bool setMain(int page, int acctid)
        {
            if (page > -1)
            {
                page+=1;
            }

            addUserLog(LogClass.Login, (Login_LogAction)page, null, 1, acctid);
            return Data.setMain(page, acctid, hostname, getCurrentEmpid());
        }

        public bool setPatActive(int acctid, bool active)
        {
            addUserLog(LogClass.Patient, Patient_LogAction.SetActive, active.ToString(), 3, acctid);
            var success = Data.setPatActive(acctid, active);
            // Only a successful activation triggers the HL7 notifier update; deactivation does
            // not.
            if(success && active)
                updatePatientHL7Notifier(acctid);
            return success;
        }

        /// <summary>
        /// Any existing console window is disposed before a new one is created, so OutputWindow
        /// never refers to more than one window.
        /// </summary>
        public static void ShowLog()
        {
            if (OutputWindow != null)
            {
                OutputWindow.Dispose();
                OutputWindow = null;
            }
            OutputWindow = new normeto.libs.Forms.ConsoleOutput();
            OutputWindow.Show();
            OutputWindow.BringToFront();
        }

        /// <summary>
        /// Rebuilds the portal's shared data for one gartelixid. It first deletes all rows from the
        /// three shared tables, even when every flag is false, then inserts the notes as type 1,
        /// fileid 1. Med records, letters and RFPs are added only if their flags are set. Progress
        /// goes to the BackgroundWorker with percentage 0 each time; the percent appears only in
        /// the text. The method returns true whenever it does not throw.
        /// </summary>
        public bool shareFiles(bool sharemr, bool sharepl, bool sharerbp, string notes, int gartelixid, System.ComponentModel.BackgroundWorker bw)
        {
            bw.ReportProgress(0, "Connecting to Website");
            getCbean(false);

            bw.ReportProgress(0, "Clearing old data");
            cbean.runUpdate("delete from shared_files where gartelixid=" + gartelixid, NORMETO_SSH_DB.ExternalDB.PatientPortal);
            cbean.runUpdate("delete from shared_letters where gartelixid=" + gartelixid, NORMETO_SSH_DB.ExternalDB.PatientPortal);
            cbean.runUpdate("delete from shared_rbp where gartelixid=" + gartelixid, NORMETO_SSH_DB.ExternalDB.PatientPortal);

            cbean.runUpdate("insert into shared_files (gartelixid,type,fileid,data) values (" + gartelixid + ",1,1," + DataBean.validateStr(notes) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);

            if (sharemr)
            {
                bw.ReportProgress(0, "Sharing Med Recs 0%");
                addUserLog(LogClass.Company, Company_LogAction.ShareMedRec, null, 2);
                // The local template is sent as three type-2 rows: field XML as fileid 1, page XML
                // as fileid 3 and F9s XML as fileid 2.
                MedRecTemplate st = Admin.getTemplate(MedRecDataType.Local);
                string xmlback = st.FieldXML;
                cbean.runUpdate("insert into shared_files (gartelixid,type,fileid,data) values (" + gartelixid + ",2,1," + DataBean.validateStr(xmlback) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                xmlback = st.PageXML;
                bw.ReportProgress(0, "Sharing Med Recs 33%");
                cbean.runUpdate("insert into shared_files (gartelixid,type,fileid,data) values (" + gartelixid + ",2,3," + DataBean.validateStr(xmlback) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                xmlback = st.F9sXML;
                bw.ReportProgress(0, "Sharing Med Recs 66%");
                cbean.runUpdate("insert into shared_files (gartelixid,type,fileid,data) values (" + gartelixid + ",2,2," + DataBean.validateStr(xmlback) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                bw.ReportProgress(0, "Sharing Med Recs 100%");
            }
            if (sharepl)
            {
                bw.ReportProgress(0, "Sharing Letters 0%");
                addUserLog(LogClass.Company, Company_LogAction.ShareLetters, null, 2);
                // Each letter becomes four rows numbered by its position i in the array, not by
                // its index field. Type 1 holds the name, and types 2, 3 and 4 hold slots 0, 1 and
                // 2 from getPostLetter. With integer division and three letters, the progress text
                // reads 0%, 33% and 66%. Added dots mark each row insert within a letter.
                normeto.libs.LetterMod[] letternames = getLetterMod();
                for (int i = 0; i < letternames.Length; i++)
                {
                    bw.ReportProgress(0, "Sharing Letters " + (i * 100 / letternames.Length) + "%");
                    string data1 = Data.getPostLetter(letternames[i].index, 0);
                    string data2 = Data.getPostLetter(letternames[i].index, 1);
                    string data3 = Data.getPostLetter(letternames[i].index, 2);
                    cbean.runUpdate("insert into shared_letters (gartelixid,letternum,type,data) values (" + gartelixid + "," + i + ",1," + DataBean.validateStr(letternames[i].name) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                    bw.ReportProgress(0, "Sharing Letters " + (i * 100 / letternames.Length) + "%.");
                    cbean.runUpdate("insert into shared_letters (gartelixid,letternum,type,data) values (" + gartelixid + "," + i + ",2," + DataBean.validateStr(data1) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                    bw.ReportProgress(0, "Sharing Letters " + (i * 100 / letternames.Length) + "%..");
                    cbean.runUpdate("insert into shared_letters (gartelixid,letternum,type,data) values (" + gartelixid + "," + i + ",3," + DataBean.validateStr(data2) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                    bw.ReportProgress(0, "Sharing Letters " + (i * 100 / letternames.Length) + "%...");
                    cbean.runUpdate("insert into shared_letters (gartelixid,letternum,type,data) values (" + gartelixid + "," + i + ",4," + DataBean.validateStr(data3) + ")", NORMETO_SSH_DB.ExternalDB.PatientPortal);
                }
            }
            if (sharerbp)
            {
                addUserLog(LogClass.Company, Company_LogAction.ShareRBP, null, 2);
                bw.ReportProgress(0, "Sharing RFP 0%");
                // Each RFP row keeps the RFP's own rfid as its id, along with its name, bill
                // codes, diagnosis codes and XML.
                RecForProc[] rfps = Data.getRecForProcs();
                for (int i = 0; i < rfps.Length; i++)
                {
                    bw.ReportProgress(0, "Sharing RFP " + (i * 100 / rfps.Length) + "%");
                    // Text values go through DataBean.validateStr before they are put into the
                    // SQL; gartelixid and rfid are ints.
                    cbean.runUpdate("insert into shared_rbp (gartelixid,id,name,billc,diagc,xml) values (" + gartelixid + "," + rfps[i].rfid + "," + DataBean.validateStr(rfps[i].name) + ',' + DataBean.validateStr(rfps[i].bill_codes) + ',' + DataBean.validateStr(rfps[i].diag_codes) + ',' + DataBean.validateStr(rfps[i].writeXML()) + ')', NORMETO_SSH_DB.ExternalDB.PatientPortal);
                }
            }
            return true;
        }

        /// <summary>
        /// Sorts the array in place and returns the same array instance. For each position orig,
        /// every later element is compared with it, and the two are swapped whenever compareBill on
        /// their billids is positive. After each outer pass, position orig therefore holds the
        /// element no later element beats. The running time is quadratic in the array length.
        /// </summary>
        public Billing[] sortBilling(Billing[] b)
        {
            for (int orig = 0; orig < b.Length; orig++)
            {
                for (int fol = orig + 1; fol < b.Length; fol++)
                {
                    // temp is taken before the comparison and is used only if a swap happens.
                    Billing temp = b[fol];
                    if (compareBill(b[orig].billid, b[fol].billid) > 0)
                    {
                        b[fol] = b[orig];
                        b[orig] = temp;
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// Has the EventArgs handler shape so it can be wired to a UI event; it sets the clock from
        /// the NTP time source.
        /// </summary>
        public void setSystemClock(object sender, EventArgs e)
        {
            this.setSystemClock(NORMETOClock.getNow(NORMETOClock.DataFrom.NTP));
        }

        public void syncSystemClock()
        {
            // Sets the machine clock to the time reported by the data layer, not to network time.
            setSystemClock(Data.getCurrentTime(false));
        }

        public void setSystemClock(DateTime dt)
        {
            // The local time is converted to universal time with the current time zone before it
            // is passed to SetSystemTime.
            Dll.Kernel.SetSystemTime(TimeZone.CurrentTimeZone.ToUniversalTime(dt));
        }

        public bool updateBalances(int acctid, bool payment)
        {
            return Data.updateBalances(acctid, payment);
        }

        public bool updateBill(Billing bill, string old_billid)
        {
            // A differing non-null old_billid is logged as a rendering change. A null or equal
            // old_billid is logged as a plain edit, with only the new billid.
            if (old_billid != null && !string.Equals(bill.billid, old_billid))//if changing the rendering provider
            {
                addUserLog(LogClass.Billing, Billing_LogAction.RenderingChange, bill.billid + " from old billid: " + old_billid, 2);
            }
            else
                addUserLog(LogClass.Billing, Billing_LogAction.Edited, "New billid: " + bill.billid.ToString(), 2);
            return Data.updateBill(bill, old_billid);
        }

        public bool updateCom(Comment comment, Comment oldComment)
        {
            // Both the old and new comment texts are cut to at most 100 characters in the audit
            // entry. A 250-character comment, for example, is logged as its first 100 characters,
            // while a 40-character one is logged whole.
            addUserLog(LogClass.Comment, Comment_LogAction.Edited, "From \"" + oldComment.text.Substring(0, oldComment.text.Length > 100 ? 100 : oldComment.text.Length) + "\" to \"" + comment.text.Substring(0, comment.text.Length > 100 ? 100 : comment.text.Length) + "\"", 2, comment.acctid);
            return Data.updateCom(comment, oldComment);
        }

        public bool deleteCom(Comment com)
        {
            addUserLog(LogClass.Comment, Comment_LogAction.Deleted, "\"" + com.text.Substring(0, com.text.Length > 100 ? 100 : com.text.Length) + "\"", 3, com.acctid);
            return Data.deleteCom(com);
        }

        public bool updateComp(Company company)
        {
            // The static utility flags are set before saving, and defaultRslip is the inverse of
            // setNewRSlip. The cached company is replaced even if Data.updateComp then fails.
            normeto.opti.utilities.Utilities.defaultRslip = !company.setNewRSlip;
            normeto.opti.utilities.Utilities.recPage_ignore_searchText = company.recPage_ignore_searchText;
            addUserLog(LogClass.Company, Company_LogAction.Updated, null, 3);
            this.company = company;
            return Data.updateComp(company);
        }

        public bool updateContOrder(ContactOrder co)
        {
            addUserLog(LogClass.ContactOrder, ContactOrder_LogAction.Edited, co.fpid.ToString(), 2, co.acctid);
            return Data.updateContOrder(co);
        }

        public bool updateRALNEDORUpdates(RALNEDORUpdates ralnedor, bool updateCversion, bool updateLicense)
        {
            return Data.updateRALNEDORUpdates(ralnedor, updateCversion, updateLicense);
        }

        public bool updateRALNEDORUpdates_cversion(string cversion)
        {
            return Data.updateRALNEDORUpdates_cversion(cversion);
        }

        public bool updateRALNEDORUpdates_license(RALNEDORUpdates ralnedor)
        {
            return Data.updateRALNEDORUpdates_license(ralnedor);
        }

        public bool updateDiagCode(DiagCode dc)
        {
            addUserLog(LogClass.DiagCode, DiagCode_LogAction.Updated, dc.code + " " + dc.diag, 2);
            return Data.updateDiagCode(dc);
        }

        public bool updateDvi(Dvi dvi)
        {
            addUserLog(LogClass.Company, Company_LogAction.DVIUpdated, dvi.xml, 1);
            return Data.updateDvi(dvi);
        }

        public bool updateEmailSettings(Email em)
        {
            addUserLog(LogClass.Company, Company_LogAction.CompanyEmail, null, 2);
            // The numeric argument chooses which email settings record is used. This method and
            // the two getters and two updaters below use 0, 1 and 2 consistently for their
            // respective settings.
            return Data.updateEmailSettings(em, 0);
        }

        public Email getEmailSettingsDirect()
        {
            return Data.getEmailSettings(1);
        }

        public Email getEmailSettingsDirectIMAP()
        {
            return Data.getEmailSettings(2);
        }

        public bool updateEmp(Employee emp)
        {
            return updateEmp(emp, true);
        }

        public bool updateEmp(Employee emp, bool write2log)
        {
            if (write2log)
                addUserLog(LogClass.Employee, Employee_LogAction.Edited, emp.ToString(), 3);
            return Data.updateEmp(emp);
        }

        public bool updateEmpLastLoginDateTime(int empid)
        {
            return Data.updateEmpLastLoginDateTime(empid);
        }

        public bool updateEmailSettingsDirect(Email em)
        {
            addUserLog(LogClass.Company, Company_LogAction.CompanyDirect, null, 2);
            return Data.updateEmailSettings(em, 1);
        }

        public bool updateEmailSettingsDirectIMAP(Email em)
        {
            addUserLog(LogClass.Company, Company_LogAction.CompanyDirectIMAP, null, 2);
            return Data.updateEmailSettings(em, 2);
        }

        /// <summary>
        /// When the flag is true, setQuant is applied at locid and the action is logged as
        /// ManualAdjust. When it is false, addQuant is applied and logged as ManualEdit. The log
        /// entry is written before the frame lookup, so an unknown UPC is still logged before null
        /// is returned. A deleted frame is undeleted. The frame is saved with createFrame and
        /// returned, or null if the save fails.
        /// </summary>
        public Frame updateFrameQuantity(long upc, int quant, bool true_for_set_quant___false_for_add_to_existing, int locid)
        {
            if (true_for_set_quant___false_for_add_to_existing)
            {
                addUserLog(LogClass.Frame, Frame_LogAction.ManualAdjust, upc.ToString() + " " + quant.ToString(), 2);
            }
            else
            {
                addUserLog(LogClass.Frame, Frame_LogAction.ManualEdit, upc.ToString() + " " + quant.ToString(), 2);
            }
            Frame f = getFrame(upc.ToString(), true);
            if (f == null)
                return null;
            if (!true_for_set_quant___false_for_add_to_existing)
                f.addQuant(locid, quant);
            else
                f.setQuant(locid, quant);
            if (f.isDeleted)
                f.isDeleted = false;
            if (Data.createFrame(f))
                return f;
            else
                return null;
        }

        /// <summary>
        /// Does the same for non-frame inventory: verify true uses setQuant, false uses addQuant.
        /// The item is saved with createMisc, and that result is returned.
        /// </summary>
        public bool updateUPCQuantity(long upc, int quant, bool verify, int locid)
        {
            if (verify)
            {
                addUserLog(LogClass.Frame, Frame_LogAction.ManualAdjust, upc.ToString() + " " + quant.ToString(), 2);
            }
            else
            {
                addUserLog(LogClass.Frame, Frame_LogAction.ManualEdit, upc.ToString() + " " + quant.ToString(), 2);
            }
            InventoryClass f = getInventoryClass(upc);
            if (!verify)
                f.addQuant(locid, quant);
            else
                f.setQuant(locid, quant);
            return Data.createMisc(f);
        }

        public bool updateIns(Insurance ins)
        {
            return updateIns(ins, true);
        }

        public bool updateIns(Insurance ins, bool write2log)
        {
            if (write2log)
                addUserLog(LogClass.Insurance, Insurance_LogAction.Updated, ins.insid + " " + ins.getValue("b"), 2);
            return Data.updateIns(ins);
        }

        public void updateInsightVersion()
        {
            addUserLog(LogClass.Company, Company_LogAction.UpdateInsightVer, null, 2);
            Data.updateInsightVersion();
        }

        /// <summary>
        /// A transaction or payment with transid 0 counts as new: it is created, and its invoiceid
        /// is set from the invoice if it is still 0. All others are updated. When an old invoice is
        /// given, diagnosis codes are compared by position. For example, old [A, B] against new [A,
        /// C, D] logs "2 B &gt; C" and "3  &gt; D" after the invoice number. The method returns
        /// true no matter what Data.updateInv reports.
        /// </summary>
        public bool updateInvoice(Invoice inv, Invoice oldInvoice)
        {
            addUserLog(LogClass.Invoice, Invoice_LogAction.Updated, inv.invoice.ToString(), 2, inv.acctid);
            if (inv.trans != null)
            {
                for (int i = 0; i < inv.trans.Count; i++)
                {
                    Trans t = inv.trans[i];
                    if (t.transid == 0)
                    {
                        if (t.invoiceid == 0)
                            t.invoiceid = inv.invoice;
                        this.createTrans(t);
                    }
                    else
                    {
                        this.updateTrans(t);
                    }
                }
            }
            if (inv.pays != null)
            {
                for (int i = 0; i < inv.pays.Count; i++)
                {
                    TransP t = inv.pays[i];
                    if (t.transid == 0)
                    {
                        if (t.invoiceid == 0)
                            t.invoiceid = inv.invoice;
                        this.createTransP(t);
                    }
                    else
                    {
                        this.updateTransP(t, inv.acctid);
                    }
                }
            }
            if (oldInvoice != null)
            {
                List<DiagCode> orig = Invoice.getDiags(oldInvoice.xml);
                List<DiagCode> adding = Invoice.getDiags(inv.xml);
                int max = orig?.Count() ?? 0;
                int max1 = adding?.Count() ?? 0;

                for (int i = 0; i < max || i < max1; i++)
                {
                    // Missing positions and null or empty codes both count as "", so a change
                    // between them is not logged.
                    string orig_value = orig != null && orig.Count > i && !string.IsNullOrEmpty(orig[i].code) ? orig[i].code : "";
                    string adding_value = adding != null && adding.Count > i && !string.IsNullOrEmpty(adding[i].code) ? adding[i].code : "";
                    if (!string.Equals(orig_value, adding_value))
                        addUserLog(LogClass.Invoice, Invoice_LogAction.DiagCodeChange, inv.invoice.ToString() + " " + (i + 1).ToString() + " " + orig_value + " > " + adding_value, 2, inv.acctid);//i+1 changes the starting count from 0 to 1
                }
            }
            Data.updateInv(inv, oldInvoice);
            return true;
        }

        public bool updateInvoiceView(Invoice_View iv)
        {
            addUserLog(LogClass.Company, Company_LogAction.UpdateIV, null, 3);
            return Data.updateInvoiceView(iv);
        }

        public int updateInv(Invoice inv, Invoice oldInvoice)
        {
            addUserLog(LogClass.Invoice, Invoice_LogAction.SaveInvoice, inv.invoice.ToString(), 2, inv.acctid);
            // Unlike updateInvoice, this method returns the data layer's integer result. The notes
            // and XML helpers below treat a result of 1 as success.
            return Data.updateInv(inv, oldInvoice);
        }

        public bool updateInvTot(Invoice inv)
        {
            addUserLog(LogClass.Invoice, Invoice_LogAction.SaveInvoice, inv.invoice.ToString(), 2, inv.acctid);
            return Data.updateInvTot(inv);
        }
        /// <summary>
        /// Reloads the invoice and keeps a deep copy as the old state for Data.updateInv. With
        /// append set, the new text goes above the existing notes. For example, "called" added to
        /// "paid" gives "called\r\npaid". Empty existing notes are simply replaced. If the invoice
        /// is not found, the method returns false.
        /// </summary>
        public bool updateInvNotes(int invoiceid, string text, bool append)
        {
            AuditLog_RecordAction.AddWrapper w = null;
            Invoice inv = Admin.getInvoice(invoiceid, out w);
            Invoice oldInv = NORMETOObject.MakeCopy<Invoice>(inv, true, true);
            if (inv == null)
                return false;
            addUserLog(LogClass.Invoice, Invoice_LogAction.NoteChange, invoiceid.ToString() + " " + text, 1, inv.acctid);
            if (append)
            {
                if (!string.IsNullOrEmpty(inv.getNotes()))
                    inv.setNotes(text + "\r\n" + inv.getNotes());
                else inv.setNotes(text);
            }
            else
                inv.setNotes(text);
            return (Data.updateInv(inv, oldInv) == 1);
        }

        public bool updateInvXML(int invoiceid, string xml)
        {
            AuditLog_RecordAction.AddWrapper w = null;
            Invoice inv = admin.getInvoice(invoiceid, out w);
            Invoice oldInv = NORMETOObject.MakeCopy<Invoice>(inv, true, true);
            if (inv == null)
                return false;
            // The whole new XML string is written into the audit text along with the invoice id.
            addUserLog(LogClass.Invoice, Invoice_LogAction.XMLChange, invoiceid.ToString() + " " + xml, 1, inv.acctid);
            inv.xml = xml;
            return (Data.updateInv(inv, oldInv) == 1);
        }

        /// <summary>
        /// The audit entry is written before the deletion, whatever its outcome. Without a current
        /// employee, employee id 0 is recorded. Only a successful deletion triggers the HL7
        /// notifier update and an HL7 update sync for the patient.
        /// </summary>
        public bool deleteMedRec(int acctid, DateTime? med_rec_date)
        {
            addUserLog(LogClass.MedRec, MedRec_LogAction.Delete, "del med rec " + displayDate(med_rec_date, "MM/dd/yyyy h:mm tt"), 3, acctid);
            var empid = 0;
            if(currentEmp != null)
            {
                empid = currentEmp.empid;
            }
            var deleted = Data.deleteMC(acctid, med_rec_date, empid, hostname);
            if (deleted)
            {
                updatePatientHL7Notifier(acctid);
                hl7SyncPatient(acctid, HL7Action.ActionType.Update);
            }
            return deleted;
        }

        /// <summary>
        /// Follows the same steps as deleteMedRec but removes a prescription record through
        /// Data.deleteMCRX, under its own log class.
        /// </summary>
        public bool deleteMedRecRX(int acctid, DateTime? med_rec_date)
        {

            addUserLog(LogClass.MedRecRx, MedRecRx_LogAction.Delete, "del rx " + displayDate(med_rec_date, "MM/dd/yyyy h:mm tt"), 3, acctid);
            var empid = 0;
            if(currentEmp != null)
            {
                empid = currentEmp.empid;
            }
            var deleted = Data.deleteMCRX(acctid, med_rec_date, empid, hostname);
            if (deleted)
            {
                updatePatientHL7Notifier(acctid);
                hl7SyncPatient(acctid, HL7Action.ActionType.Update);
            }
            return deleted;
        }
    }
}
