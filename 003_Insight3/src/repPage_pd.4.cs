/*
 * Exports and uploads the past-due report for the listed accounts. saveFile collects the account
 * ids and, for multi-location companies, may add more patients. It then picks the output path and
 * starts a BackgroundWorker; bw_RunWorkerCompleted uploads the result according to stype, adds
 * correspondence notes and re-enables the buttons. Portal upload and download also run on workers
 * whose completion goes to workCompleted, and the static worker methods reach the UI only through
 * popupResults. The fields stype, filename, acctids, addList and removeList link saveFile to its
 * completion handler, so only one save should run at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Tamir.SharpSsh.jsch;


using normeto.libs;

using Callaren;

using normeto.opti.billflash;
using normeto.opti.utilities;
using ElteVel;
using VelteRix;
using File = System.IO.File;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3
{
    public partial class repPage_pd : Form
    {
        private void saveFile(saveFileType _stype)
        {
            // These buttons stay disabled until bw_RunWorkerCompleted re-enables them in its
            // finally block, or until verifyAddList throws below.
            btnillFlashUpload.Enabled = false;
            btn_UploadClaims.Enabled = false;
            button5.Enabled = false;
            button8.Enabled = false;
            button1.Enabled = false;

            // Both lists are reported to the user when the save completes, so they are emptied
            // here to hold only this run's changes.
            addList.Clear();
            removeList.Clear();
            stype = _stype;
            SaveFileDialog d = new SaveFileDialog();
            d.CheckPathExists = true;
            d.DefaultExt = ".csv";
            d.FileName = "pastdue.csv";
            d.Title = "Save Bulk Past Due File";
            // Because of short-circuit evaluation, the save dialog is shown only for file types
            // other than datatriz, billflash and zirmed; those three build their own path below.
            if (stype == saveFileType.datatriz
                || stype == saveFileType.billflash
                || stype == saveFileType.zirmed
                || d.ShowDialog().Equals(DialogResult.OK))
            {
                // Rows with a null Tag are skipped, so only rows backed by a BalHelp contribute
                // account ids.
                List<int> acctids = new List<int>();
                int count = listView1.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    if (listView1.Items[i].Tag == null)
                        continue;
                    acctids.Add(((BalHelp)listView1.Items[i].Tag).acctid);
                }

                // A 0 in printLocations is what btnillFlashUpload_Click treats as no specific
                // location chosen, so location merging only happens when specific locations are
                // selected.
                printLocations = getLocationID();
                if (compStatic.multiLocation && !printLocations.Contains(0))
                {

                    // Merge by the patient's own location: a patient is added when their locid is
                    // selected, their account is not already listed, their balance is positive and
                    // they are not in removedItems.
                    if (compStatic.pastduetype == normeto.libs.Company.pastdue_multiloc.merge_patient_loc
                            || compStatic.pastduetype == normeto.libs.Company.pastdue_multiloc.merge_patient_loc_with_pay_locs)
                    {
                        for (int i = 0; i < patientFullList.Count; i++)
                        {
                            if (printLocations.Contains(patientFullList[i].patient.locid)
                                && !acctids.Contains(patientFullList[i].patient.acctid)
                                && patientFullList[i].patient.balance > 0
                                && (removedItems == null || !removedItems.Contains(patientFullList[i].acctid)))
                            {
                                addList.Add(patientFullList[i]);
                            }
                        }
                    }
                    else if (compStatic.pastduetype == normeto.libs.Company.pastdue_multiloc.merge_last_invoice
                        || compStatic.pastduetype == normeto.libs.Company.pastdue_multiloc.merge_last_invoice_with_pay_loc)
                    {
                        // Merge by the location of the patient's last transaction, which requires
                        // at least one transaction. For example, a patient at location 1 whose
                        // last transaction is at selected location 3 is added here but not by the
                        // branch above.
                        for (int i = 0; i < patientFullList.Count; i++)
                        {
                            if (patientFullList[i].transactions.Count > 0
                                && printLocations.Contains(patientFullList[i].transactions[patientFullList[i].transactions.Count - 1].locid)
                                && (!acctids.Contains(patientFullList[i].patient.acctid)
                                && patientFullList[i].patient.balance > 0
                                && (removedItems == null || !removedItems.Contains(patientFullList[i].acctid))))
                            {
                                addList.Add(patientFullList[i]);
                            }
                        }
                    }
                    if (addList.Count > 0)
                    {
                        try
                        {
                            // verifyAddList may shrink addList, and only the ids it returns are
                            // appended. If it throws, the buttons are re-enabled and the save is
                            // abandoned before any worker starts.
                            acctids.AddRange(verifyAddList(ref addList));
                        }
                        catch (Exception)
                        {
                            btnillFlashUpload.Enabled = true;
                            btn_UploadClaims.Enabled = true;
                            button5.Enabled = true;
                            button8.Enabled = true;
                            button1.Enabled = true;
                            return;
                        }
                    }
                }
                // The field copy is what bw_RunWorkerCompleted passes to addCorrespondanceNotes.
                this.acctids = acctids.ToArray();
                // Upload types write into a type-specific temp folder under rootDir, named from
                // today's date (MM_dd_yy), the word statement and the current 12-hour time
                // (hh_mm_ss), with an extension per type.
                if (stype == saveFileType.datatriz)
                    filename = normeto.libs.NORMETOAdmin.rootDir + "\\temp\\Triz\\" + DateTime.Today.ToString("MM_dd_yy") + "statement" + DateTime.Now.ToString("hh_mm_ss") + ".sta";
                else if (stype == saveFileType.billflash)               
                    filename = normeto.libs.NORMETOAdmin.rootDir + "\\temp\\BillFlash\\" + DateTime.Today.ToString("MM_dd_yy") + "statement" + DateTime.Now.ToString("hh_mm_ss") + ".xml";
                else if (stype == saveFileType.zirmed)
                    filename = normeto.libs.NORMETOAdmin.rootDir + "\\temp\\ZirMedUploads\\" + DateTime.Today.ToString("MM_dd_yy") + "statement" + DateTime.Now.ToString("hh_mm_ss") + ".ps";
                else
                    filename = d.FileName;

                // This worker is a local variable, separate from the bw field that
                // repPage_pd_FormClosing cancels.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;

                // datafile and the three upload types share doWork_saveData; datafile2 uses
                // doWork_saveData2.
                if (stype == saveFileType.datafile || stype == saveFileType.datatriz || stype == saveFileType.billflash || stype == saveFileType.zirmed)
                    bw.DoWork += new DoWorkEventHandler(doWork_saveData);
                else if (stype == saveFileType.datafile2)
                {
                    bw.DoWork += new DoWorkEventHandler(doWork_saveData2);
                }


                bw.ProgressChanged += new ProgressChangedEventHandler(prog_change);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }       
        }

        /// <summary>
        /// Passes the candidate list to repPage_pd_addList.getInts and keeps only the entries whose
        /// acctid appears in the returned ids. The list is pruned in place, which is why it is
        /// passed by ref, and the returned ids are added to the export.
        /// </summary>
        private int[] verifyAddList(ref List<BalHelp> list)
        {
            int[] a = repPage_pd_addList.getInts(list);
            List<int> aList = new List<int>();
            aList.AddRange(a);
            for (int i = 0; i < list.Count; i++)
            {
                BalHelp bh = list[i];
                if (!aList.Contains(bh.acctid))
                {
                    list.Remove(bh);
                    // Stepping i back after Remove makes the next pass examine the item that
                    // shifted into this slot, so no entry is skipped.
                    i--;
                }
                
            }
            return a;
        }

        

        /// <summary>
        /// Linear search of patientFullList; it returns the first entry with a matching acctid, or
        /// null when there is none.
        /// </summary>
        private BalHelp getPatientSummary(int acctid)
        {
            for (int i = 0; i < patientFullList.Count; i++)
                if (patientFullList[i].acctid == acctid)
                    return patientFullList[i];
            return null;
        }

        /// <summary>
        /// Runs after the save worker finishes. It uploads the written file when stype requires it,
        /// reports location changes, then records correspondence notes for every exported account.
        /// The finally block re-enables the buttons on every path, including the early returns.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // On a worker error the message is shown and no notes are added.
                if (e.Error != null)
                {
                    CustomMessageBox.ShowBox("Error", e.Error.Message);
                    return;
                }
                string corresNote = "Saved Past Due Data File";

                if (stype == saveFileType.datatriz)
                {
                    corresNote = "Uploaded Trizetto Past Due Data File";

                    // The upload is attempted only if the worker actually produced the file.
                    // Upload exceptions are logged and the method still falls through to add
                    // notes.
                    if (File.Exists(filename))
                    {
                        try
                        {
                            Company tcomp = getCompLocal();
                            // The file goes over SFTP using the company's stored credentials into
                            // the configured statement folder; the success box appears only when
                            // uploadSFTP returns true.
                            if (Utilities.uploadSFTP(normeto.opti.gateway.parameters.sftpurl, tcomp.trizUser, tcomp.trizFTPPassword, filename
                                , "/" + normeto.opti.gateway.parameters.statementFolder))
                                CustomMessageBox.ShowBox("Uploaded", "Statement File has been uploaded to Trizetto successfully");

                        }
                        catch (Exception ex)
                        {
                            Logger.MessageBoxShow(ex);
                        }
                    }
                }
                else if (stype == saveFileType.billflash)
                {
                    corresNote = "Uploaded BillFlash Past Due Data File";

                    if (File.Exists(filename))
                    {
                        try
                        {
                            // The credentials are read as elements a and b from the stored INI
                            // string, which is treated as empty when missing.
                            string billflashStr = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
                            if (billflashStr == null)
                                billflashStr = "";
                            string username = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "a");
                            string pass = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "b");
                            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(pass))
                            {
                                CustomMessageBox.ShowBox("Missing Username / Password", "Please completed Form under Admin->Integrations BillFlash");
                                // Missing credentials, or a failed uploadDoc below, return before
                                // any correspondence notes are written.
                                return;
                            }
                            if (BillFlash.uploadDoc(username, pass, filename))
                                CustomMessageBox.ShowBox("Bill Flash Uploaded", "Statement File has been uploaded to Bill Flash successfully");
                            else
                                return;
                        }
                        catch (Exception ex)
                        {
                            Logger.MessageBoxShow(ex);
                        }
                    }
                }
                else if (stype == saveFileType.zirmed)
                {
                    corresNote = "Uploaded Waystar Past Due Data File";
                    if (File.Exists(filename))
                    {
                        try
                        {                            
                            Company tcomp = getCompLocal();
                            if (File.Exists(filename))
                            {
                                try
                                {
                                    // An exception here is logged and returns, so no notes are
                                    // added. A false return without an exception still falls
                                    // through to note creation.
                                    if (Utilities.uploadSFTP("sshftp.waystar.com", tcomp.zirmedUser, tcomp.zirmedFTPPass, filename, "/Upload"))
                                        CustomMessageBox.ShowBox("Uploaded", "Statement File has been uploaded to Waystar successfully");
                                }
                                catch (Exception ex)
                                {
                                    Logger.MessageBoxShow(ex);
                                    return;
                                }
                            }
                        }
                        catch (JSchException jssce)
                        {
                            Logger.MessageBoxShow(jssce);
                        }
                        catch (Exception ex)
                        {
                            Logger.MessageBoxShow(ex);
                        }
                    }
                }
                else if (stype == saveFileType.datafile2)
                    corresNote += " 2";


                // The popup lists removed entries (plain strings) and added patients (account,
                // name, balance), showing each section only when its list is non-empty.
                if (removeList.Count > 0 || addList.Count > 0)
                {
                    CustomMessageBox.ShowBox("Patients Removed / Added due to Location",
                        (removeList.Count > 0 ? "The following Patient(s) were removed due to balance or location:\r\n" + getStrFromList(removeList) + ".\r\n" : "")
                        + (addList.Count > 0 ? "The following Patient(s) were added due to location:\r\n" + getPatStrFromList(addList) : ""));
                    
                }
                
                Callaren.Utilities3.addCorrespondanceNotes(acctids, corresNote);
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowBox("Error", "Error:" + ex);
            }
            finally
            {
                btnillFlashUpload.Enabled = true;
                btn_UploadClaims.Enabled = true;
                button5.Enabled = true;
                button8.Enabled = true;
                button1.Enabled = true;
            }
        }

        /// <summary>
        /// Builds one line per patient: acctid, name and balance prefixed with "$", separated by
        /// tabs. Lines are joined with CRLF and there is no trailing newline; a null or empty list
        /// gives "".
        /// </summary>
        private string getPatStrFromList(List<BalHelp> list)
        {
            if (list == null || list.Count == 0) return "";

            StringBuilder sb = new StringBuilder();

            normeto.libs.AuditLog_RecordAction.AddWrapper temp = null;

            for (int i = 0; i < list.Count; i++)
            {
                if (i != 0)
                    sb.Append("\r\n");
                BalHelp bh = list[i];
                sb.Append(bh.patient.acctid.ToString() + "\t" + bh.patient.getName(out temp) + "\t$" + NORMETOAdmin.displayMoney(bh.patient.balance, false));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Joins the strings with CRLF without a trailing separator; a null or empty list gives "".
        /// </summary>
        private string getStrFromList(List<string> list)
        {
            if (list == null || list.Count == 0) return "";

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i != 0)
                    sb.Append("\r\n");
                sb.Append(list[i]);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Sorts the array in place by acctid, then by date, and returns the same array. For each i
        /// it compares every later element and swaps whenever that element sorts earlier, so slot i
        /// ends up holding the smallest remaining invoice; the cost grows with the square of the
        /// length.
        /// </summary>
        private Invoice[] sortInvByAcctid(Invoice[] invs, BackgroundWorker bw)
        {

            for (int i = 0; i < invs.Length; i++)
            {
                // Progress is reported every 1000 invoices and scaled into 15..50. For example, i
                // = 2000 of 4000 gives 15 + 70000 / 4000 = 15 + 17 = 32 using integer division.
                if (i % 1000 == 0)
                {
                    name = "Sorting Invoice " + i + " of " + invs.Length;
                    bw.ReportProgress(15 + 35 * i / invs.Length);
                }
                for (int j = i; j < invs.Length; j++)
                {
                    // Comparing dates calls date.Value, so any pair with equal acctid must both
                    // have dates, or InvalidOperationException is thrown.
                    if (invs[i].acctid > invs[j].acctid
                        || (invs[i].acctid == invs[j].acctid
                            && DateTime.Compare(invs[i].date.Value, invs[j].date.Value) > 0))
                    {
                        Invoice temp = invs[i];
                        invs[i] = invs[j];
                        invs[j] = temp;
                    }
                }
            }
            return invs;
        }

        /// <summary>
        /// Recursively sets Visible on the control and on every descendant.
        /// </summary>
        private static void visible(Control ctrl, bool b)
        {
            ctrl.Visible = b;
            for (int i = 0; i < ctrl.Controls.Count; i++)
            {
                visible(ctrl.Controls[i], b);
            }
        }


        /// <summary>
        /// Completion handler for the portal workers. It restores the report view that the click
        /// handlers hid, sets up the location filter and upload button, and reports fatal portal
        /// errors.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // A pending cancellation comes from repPage_pd_FormClosing, so the UI is left
            // untouched while the form is closing.
            if (((BackgroundWorker)sender).CancellationPending)
            {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }
            if (admin.multiLocation)
            {
                cmbLocation.Visible = true;
                label56.Visible = true;
                admin.setLocs(cmbLocation, true, true, -1, false);
                cmbLocation.SelectedIndexChanged += new EventHandler(redrawCheckBox);
            }
            redrawCheckBox(null, null);
            listView1.DoubleClick += new EventHandler(displayTransHis);

            progressBar1.Visible = false;
            // The notice text depends on whether the report is for credits or for past-due
            // balances.
            if (credit)
            {
                label43.Text = "Printing this Report will generate a Credit On Account receipt per Patient";
            }
            else
            {
                label43.Text = "Printing this Report will generate a Past Due receipt per Patient";
            }
            button1.Enabled = true;
            label2.Text = "Report ran at " + report_ran.ToString("MM/dd/yyyy hh:mm tt");

            this.listView1.Visible = true;
            this.groupBox4.Visible = true;
            this.comboBox1.Visible = true;
            // Simulating a click on column 0 applies that column's ordering to the freshly shown
            // list.
            columnClick(null, new ColumnClickEventArgs(0));

            Company cmp = getCompLocal();
            // The upload button is tagged with the saveFileType that btn_UploadClick passes on.
            // useTriz wins when both flags are set, and the button stays hidden when neither is.
            btn_UploadClaims.Visible = cmp.useTriz;
            if (cmp.useTriz)
                btn_UploadClaims.Tag = saveFileType.datatriz;
            else if (cmp.useZirMed)
            {
                btn_UploadClaims.Text = "Upload Waystar";
                btn_UploadClaims.Tag = saveFileType.zirmed;
                btn_UploadClaims.Visible = true;
            }
            // post2portal_errorTracker is static and is set by post2portal, so this reports errors
            // from the last portal upload. It is null if no upload has run.
            if (post2portal_errorTracker!= null && post2portal_errorTracker.ContainsFatalError)
                CustomMessageBox.ShowBox("Error", post2portal_errorTracker.ErrorMsg, true);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
        }

        private void repPage_pd_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bw != null)
                bw.CancelAsync();
        }

        private void btn_UploadClick(object sender, EventArgs e)
        {
            // Falls back to datatriz when the Tag was never set to a saveFileType.
            if (btn_UploadClaims.Tag is saveFileType)
                saveFile((saveFileType)btn_UploadClaims.Tag);
            else
                saveFile(saveFileType.datatriz);
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDown1.Enabled = radioButton1.Checked;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDown2.Enabled = radioButton2.Checked;
        }

        private void btnTrizetto_EnabledChanged(object sender, EventArgs e)
        {

        }

        private void btnBillFlashLogin_Click(object sender, EventArgs e)
        {
            // Same credential lookup as the BillFlash upload branch of bw_RunWorkerCompleted, but
            // login is attempted even when the values are empty.
            string billflashStr = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            if (billflashStr == null)
                billflashStr = "";
            string username = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "a");
            string pass = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "b");
            BillFlash.loginBillFlash(username, pass);
        }

        private void btnillFlashUpload_Click(object sender, EventArgs e)
        {
            // Uploading from the all-locations view (a 0 in getLocationID) is refused.
            if (admin.multiLocation && getLocationID().Contains(0))
                CustomMessageBox.ShowBox("Please select a location prior to Uploading.", "Currently you must select a specific location to upload to BillFlash");
            else
                saveFile(saveFileType.billflash);
        }

        private void btnBillFlashAddress_Click(object sender, EventArgs e)
        {
            string billflashStr = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            if (billflashStr == null)
                billflashStr = "";
            string username = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "a");
            string pass = normeto.libs.CNIcomponent.getStrFromXML(billflashStr, "b");
            if (String.IsNullOrEmpty(username) || String.IsNullOrEmpty(pass))
            {
                CustomMessageBox.ShowBox("No username / password", "Please complete the Bill Flash form under Admin->Integrations Tab");
                return;
            }
            // Three parts are sent: street (field 0), city line (field 4) and the zip from fields
            // 5/6. The company address is used unless a specific NORMETOLocation is chosen in a
            // visible location combo.
            string[] address = new string[3] { "", "", "" };
            if (!(cmbLocation.Visible && cmbLocation.SelectedItem is NORMETOLocation))
            {
                Company c = getCompLocal();
                string[] str = getCompLine(c);
                address[0] = str[0];
                address[1] = str[4];
                address[2] = getZip(str[5], str[6]);
            }
            else
            {
                NORMETOLocation cmb = (NORMETOLocation)cmbLocation.SelectedItem;
                string[] str = getLocationLine(cmb);
                address[0] = str[0];
                address[1] = str[4];
                address[2] = getZip(str[5], str[6]);
            }
            BillFlash.getNCOA(username, pass, address[0], address[1], address[2]);
        }

        /// <summary>
        /// Takes the zip as the last space-separated token of address3, falling back to address2
        /// when address3 is empty, and drops any "-" suffix. For example, "City ST 12345-6789" is
        /// cut to "City ST 12345" and then yields "12345". A value with no space returns "".
        /// </summary>
        private string getZip(string address2, string address3 = null)
        {
            if (String.IsNullOrEmpty(address3))
                address3 = address2;

            if (String.IsNullOrEmpty(address3))
                return "";


            int space = address3.LastIndexOf(' ');
            if (space == -1)
                return "";
            int dash = address3.IndexOf('-', space + 1);
            if (dash != -1)
                address3 = address3.Substring(0, dash);
            return address3.Substring(space + 1);

        }

       private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+Alt reveals the three hidden BillFlash buttons.
            if (e.Control && e.Shift && e.Alt)
            {
                btnBillFlashAddress.Visible = true;
                btnBillFlashLogin.Visible = true;
                btnillFlashUpload.Visible = true;
            }
        }

        private void btnDispPastDue_Click(object sender, EventArgs e)
        {
            // When button2 is visible its handler runs first, before the counts are added.
            if (button2.Visible)
                button2_Click(null, null);
            for (int i = 0; i < listView1.Items.Count;i++)
            {
                BalHelp bh = (BalHelp)listView1.Items[i].Tag;
                if (bh == null)
                    continue;
                DateTime? noticeDate = null;
                int numSent = admin.getStatementsSent(bh.acctid, bh.date ,out noticeDate);
                // Prefixes column 2 with the count of statements sent, an optional bracketed
                // last-notice date, and a colon. The button hides itself afterwards, so the prefix
                // is not added twice.
                listView1.Items[i].SubItems[2].Text = numSent.ToString() + (noticeDate.HasValue? " [" + NORMETOAdmin.displayDate(noticeDate) + "]" : "") + ":" + listView1.Items[i].SubItems[2].Text;
            }
            btnDispPastDue.Visible = false;
        }

        private void buttonUpload2Portal_Click(object sender, EventArgs e)
        {
            // The report view stays hidden until workCompleted shows it again.
            listView1.Visible = false;
            groupBox4.Visible = false;
            this.progressBar1.Visible = true;
            name = "Uploading to Patient Portal";
            //initialize backgrround worker
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(post2portal);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.ProgressChanged += progChanged;
            // The full patient list is passed as the argument that post2portal casts back to
            // List<BalHelp>.
            bw.RunWorkerAsync(patientFullList);

        }

        public static void removeFromPortal(object sender, DoWorkEventArgs e)
        { 
            

        }

        /// <summary>
        /// Static worker that posts each shown patient's invoices to the portal, creating portal
        /// credentials for patients who have none. Errors from credential updates collect in the
        /// static post2portal_errorTracker, which workCompleted reads.
        /// </summary>
        public static void post2portal(object sender, DoWorkEventArgs e)
        {
            post2portal_errorTracker = new NORMETOErrorTracker();
            List<BalHelp> getList = (List<BalHelp>)e.Argument;
            BackgroundWorker bw = (BackgroundWorker)sender;
            int progress = 0;
            foreach (BalHelp bh in getList)
            {
                AuditLog_RecordAction.AddWrapper temp = null;
                // Progress is reported before the counter increments, so it runs from 0 up to
                // (n-1)*100/n. An empty list never divides.
                bw.ReportProgress(progress * 100 / getList.Count, bh.patient.getName(out temp));
                progress++;
                if (!bh.showthis)
                    continue;
                string userid = bh.patient.getValue(Patient.pfields.onlineUserName);
                // A patient without a portal username gets last_first as the username and a random
                // 10-character uppercase key as the password. The pre-change clone is passed to
                // updatePatient along with the changed patient.
                if (String.IsNullOrEmpty(userid))
                {
                    Patient p_old = bh.patient.Clone();
                    userid = bh.patient.patient_last_name + "_" + bh.patient.patient_first_name;
                    bh.patient.setPatValue(Patient.pfields.onlineUserName, userid);                    
                    admin.updateOnlinePatientUserPassword(bh.patient, userid, Utilities.GetUniqueKey(10).ToUpper(),post2portal_errorTracker);
                    admin.updatePatient(bh.patient, p_old, true);
                }
                List<Invoice> invoices = new List<Invoice>();
                // The invoices are taken from the patient's transaction entries and sent together
                // in one call.
                foreach (BalHelp invHelp in bh.transactions)
                {
                    invoices.Add(invHelp.invoice);
                }
                admin.sendPatWebInvoices(bh.patient.acctid, invoices.ToArray());

            }

        }

        private void ButtonPortalDownload_Click(object sender, EventArgs e)
        {
            listView1.Visible = false;
            groupBox4.Visible = false;
            this.progressBar1.Visible = true;
            name = "Downloading transactions from Patient Portal";
            //initialize backgrround worker
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(portalDownload);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.ProgressChanged += progChanged;
            // The button itself is the argument, so the static worker can marshal its result popup
            // onto the UI thread.
            bw.RunWorkerAsync(buttonPortalDownload);
        }

        /// <summary>
        /// Static, so admin may still be null here and is filled from NORMETOAdmin.Admin.
        /// </summary>
        public static void portalDownload(object sender, DoWorkEventArgs e)
        {
            Control c = (Control)e.Argument;
            // The static admin may not be set yet when this worker runs, so it falls back to
            // NORMETOAdmin.Admin.
            if (admin == null)
                admin = NORMETOAdmin.Admin;
            try
            {
                AuditLog_RecordAction.AddWrapper temp = null;
                List<string> displayups = new List<string>();
                List<TransP> list = admin.getPatWebTransactions();
                // Errors in one web transaction are shown and the loop moves on to the next. An
                // exception from fetching the list goes to the outer catch and produces an error
                // popup instead.
                foreach (TransP p in list)
                {
                    try
                    {
                        List<AuditLog_RecordAction.AddWrapper> list2 = null;
                        Invoice inv = admin.getInvoiceWithTrans(p.invoiceid,out list2);
                        if (inv == null)
                        {
                            Logger.MessageBoxShow("Web payment was made on invoice that is no longer found. [acctid:" + p.acctid.ToString() + " inv:" + p.invoiceid.ToString() + "]");
                            continue;
                        }
                        bool exists = false;
                        // A download counts as already applied when an existing payment on the
                        // invoice has the same day, pat_bal and empid. Such payments are skipped,
                        // so repeated downloads do not post twice.
                        foreach (TransP p2 in inv.pays)
                        {
                            if (p.day == p2.day
                                && p.pat_bal == p2.pat_bal
                                && p.empid == p2.empid)
                                exists = true;
                        }
                        if (exists)
                            continue;
                        StringBuilder display = new StringBuilder();
                        if (inv.date.HasValue)
                            display = display.Append(inv.date.Value.ToShortDateString()).Append('\t');
                        // The shown amount is the negated sum of the patient and insurance parts.
                        // For example, pat_bal -50 with ins_bal 0 is displayed as 50.
                        display = display.Append(NORMETOAdmin.displayMoney(-(p.pat_bal + p.ins_bal), false)).Append('\t');
                        display = display.Append(admin.getPatientName(inv.acctid,out temp));
                        displayups.Add(display.ToString());
                        // Order matters: the payment takes the invoice's account, is stored to get
                        // its transid, is applied to the invoice, and only then are the totals,
                        // balances and download record updated.
                        p.acctid = inv.acctid;
                        p.transid = admin.createTransP(p);
                        p.payInvoice(admin, inv);
                        admin.updateInvTot(inv);
                        admin.updateBalances(inv.acctid, true);
                        admin.recordTransactionDownloaded(p);

                    }
                    catch (Exception ex)
                    {
                        CustomMessageBox.ShowBox("Error", ex.Message);
                    }
                }

                
                StringBuilder sb = new StringBuilder();
                foreach (string s in displayups)
                    sb.AppendLine(s);

                // The title carries the count of applied payments; skipped and failed entries are
                // not counted.
                popupResults(c, "The following payments were applied to invoices:\r\n" + sb.ToString(), "Downloaded " + displayups.Count.ToString() + " payments");
            }
            catch (Exception ex)
            {
                popupResults(c, ex.Message, "Error encountered during download.");
            }

        }

        /// <summary>
        /// Shows the text in a top-most viewCom dialog, or shows only the title in a MessageBox
        /// when the text is empty. Calls from a worker thread re-post themselves to the control's
        /// UI thread with BeginInvoke and return at once. Exceptions from BeginInvoke are
        /// swallowed.
        /// </summary>
        private static void popupResults(Control c, String results, String title)
        {
            if (c.InvokeRequired)
            {
                try
                {
                    c.BeginInvoke(new popupDelegate(popupResults), new object[] { c, results, title });
                }
                catch (Exception)
                {

                }
            }
            else
            {
                if (!String.IsNullOrEmpty(results))
                {
                    viewCom d = new viewCom(admin, new Comment(0, 0, null, results, 'F'), title, true);
                    d.button1.Text = "Close";
                    d.TopLevel = true;
                    d.TopMost = true;
                    d.ShowDialog();
                }
                else
                    MessageBox.Show(title);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Builds a new report form with the same admin, credit flag and start date, then
            // closes this one.
            repPage_pd rp = new repPage_pd(admin, this.credit, this.fromDate);
            this.Close();
        }
    }
}
