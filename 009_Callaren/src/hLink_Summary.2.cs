/*
 * Handles the batch and claim side of a Canadian claims screen. It covers resubmitting refused
 * batches and claims, showing result details and explanatory codes, moving files over SFTP,
 * turning downloaded result files into batch and claim statuses, deleting claims, and filtering
 * the claim list. The handlers share the control's lists batches, transactions and results. Each
 * list view row keeps the index of its record in those lists in the subitem at position
 * Columns.Count, just past the last column, so the lookup still works after the rows are
 * re-sorted. Every SFTP session here comes from ftpConnect, and btnBatchResults_Click feeds the
 * files fetched by downloadResults into status updates before calling redrawLV. reDrawListView
 * rebuilds lvTrans from transactions using the status checkboxes and the employee, location and
 * date filters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;
using System.Drawing.Drawing2D;

using normeto.libs;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using form = System.Windows.Forms.Form;
using utilities = normeto.opti.utilities;
using DORSAREN;
using GaldeRel;
using System.Text.RegularExpressions;
using Tamir.SharpSsh;
using System.Drawing;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using normeto.opti.medlineplus;
using Ionic.Zip;
using VelteRix;


namespace Callaren
{
    public partial class hLink_Summary : UserControl
    {
        
        private void btnResubmit_Click(object sender, EventArgs e)
        {
            if (lvBatch.SelectedItems.Count == 0) return;
            this.Cursor = Cursors.WaitCursor;
            // The number stored past the last column is the batch's position in batches, not its
            // row position, so the lookup does not depend on how lvBatch is sorted.
            int i = int.Parse(lvBatch.SelectedItems[0].SubItems[lvBatch.Columns.Count].Text);
            hLinkBatch batch = batches[i];
            // The Refused-only rule applies to the hLink type alone; for any other type the batch
            // is rebuilt and sent whatever its status.
            if (curType == NORMETOAdmin.CadType.Hlink && batch.Status != hLinkBatch.BatchStatus.Refused)
            {
                string msg = "Batches can only be regenerated if they are Refused.";
                if (batch.Status == hLinkBatch.BatchStatus.PartiallyAccepted)
                    msg += "\r\n\r\nFor a Partially Accepted batch, you must create a new batch using Claims that have an Error status.";
                MessageBox.Show(msg);
                this.Cursor = Cursors.Arrow;
                return;
            }
            // The batch's transaction objects are rebuilt from its stored TransIDs by searching
            // the loaded transactions list, taking the first match for each ID. An ID with no
            // loaded transaction is skipped, so the rebuilt batch can hold fewer claims than
            // TransIDs lists.
            batch.Transactions.Clear();
            for (int t = 0; t < batch.TransIDs.Count; t++)
            {
                for (int j = 0; j < transactions.Count; j++)
                {
                    if (transactions[j].Id == batch.TransIDs[t])
                    {
                        batch.Transactions.Add(transactions[j]);
                        break;// BREAK OUT OF SUBLOOP
                    }
                }
            }
            if (saveAndExportBatch(batch, false))
            {
                batches.RemoveAt(i + 1);
                MessageBox.Show("Batch re-generated and sent successfully.");
                redrawLV();
            }
            else
            {
                MessageBox.Show("Error sending batch.");
            }
            // The cursor is restored on both the success and failure paths, but not on the early
            // Refused-only return, which restores it itself.
            this.Cursor = Cursors.Arrow;
        }

        private void btnResubmitTrans_Click(object sender, EventArgs e)
        {
            hLinkTransaction origTrans = getSelectedTrans();
            if (origTrans == null) return;

            // Only a Refused claim can be copied; the copy, not origTrans, is what is edited and
            // saved as a new claim.
            if (origTrans.Status != hLinkTransaction.TransStatus.Refused)
            {
                MessageBox.Show("Only refused claims can be re-submitted");
                return;
            }
            // The copy is turned into a new pending claim: it gets a fresh transaction number from
            // admin for the current type, the current time, Id 0 and Pending status.
            hLinkTransaction t = origTrans.Clone();
            t.TransID = admin.getCanadaTransNumber(curType);
            t.CreateDate = DateTime.Now;
            t.Id = 0;
            t.Status = hLinkTransaction.TransStatus.Pending;
            
            // For hLink the form is modal. After OK the invoice is found by the original claim's
            // chart number, and the first invoice transaction that was sent to hLink and points at
            // the original claim Id is repointed to the new claim, so the invoice follows the
            // resubmission. A non-numeric chart number or a missing invoice skips this relinking.
            if (curType == NORMETOAdmin.CadType.Hlink)
            {
                hLinkClaimForm f = new hLinkClaimForm(admin, 0, new EventHandler(addTransToLV), selections, t);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    int cn;
                    if (int.TryParse(origTrans.BaseSegment.ChartNumber, out cn))
                    {
                        List<AuditLog_RecordAction.AddWrapper> list_away_aw = null;
                        Invoice invoice = NORMETOAdmin.Admin.getInvoiceWithTrans(cn, out list_away_aw);
                        if (invoice != null)
                        {
                            foreach (Trans tr in invoice.trans)
                            {
                                if (tr.SentToHlink && tr.HlinkId == origTrans.Id)
                                {
                                    tr.HlinkId = f.currentTrans.Id;
                                    NORMETOAdmin.Admin.updateTrans(tr);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else if (curType == NORMETOAdmin.CadType.Ohip)
            {
                // The explicit cast throws InvalidCastException if the clone is not an
                // OhipTransaction at run time. The OHIP form is modeless, so no invoice relinking
                // happens on this path, and other claim types do nothing here.
                OhipTransaction ohipTrans = (OhipTransaction)t;
                OHIPClaimForm f = new OHIPClaimForm(admin, 0, new EventHandler(addTransToLV), selections, ohipTrans);
                f.Show();
            }
        }

        private void btnViewResult_Click(object sender, EventArgs e)
        {
            if (lvResults.SelectedItems.Count == 0) return;
            // As with batches, the hidden trailing subitem gives the position of the result in
            // results.
            int i = int.Parse(lvResults.SelectedItems[0].SubItems[lvResults.Columns.Count].Text);
            hLinkResult result = results[i];

            form frm = new form();
            NORMETOListView list = new NORMETOListView();
            list.Size = new System.Drawing.Size(450, 400);
            list.Location = new System.Drawing.Point(20, 20);
            list.View = View.Details;
            list.GridLines = true;
            list.Font = new System.Drawing.Font("Arial", 11F);
            ColumnHeader h = new ColumnHeader();
            h.Width = 200;
            h.Text = "Item";
            ColumnHeader h2 = new ColumnHeader();
            h2.Width = 200;
            h2.Text = "Value";
            list.Columns.Add(h);
            list.Columns.Add(h2);

            // Every public property of the result's runtime type becomes an Item/Value row, except
            // properties whose type is the same as the ExplanationCodes list; that list is shown
            // separately below.
            Type t = result.GetType();
            System.Reflection.PropertyInfo[] list2 = t.GetProperties();
            for (int j = 0; j < list2.Length; j++)
            {
                if (list2[j].PropertyType != result.ExplanationCodes.GetType()) // ingnore this if it is a list of error codes
                    list.Items.Add(new ListViewItem(new string[] { list2[j].Name, list2[j].GetValue(result, null).ToString() }));
            }
            // The explanation codes are joined into one cell as "code - description" lines with no
            // trailing newline, e.g. codes A and B give "A - descA\nB - descB"; a code with no
            // description shows "Unknown".
            string str_list = "";
            for (int k = 0; k < result.ExplanationCodes.Count; k++)
            {
                str_list += result.ExplanationCodes[k] + " - " + getExplanationCode(result.ExplanationCodes[k]);
                if (k != result.ExplanationCodes.Count - 1) str_list += "\n";
            }
            list.Items.Add(new ListViewItem(new string[] { "Explanatory Codes", str_list }));
            frm.Controls.Add(list);
            frm.Size = new Size(list.Size.Width + 50, list.Size.Height + 60);
            frm.Text = "View Results";
            frm.Show();
        }

        /// <summary>
        /// explCodes is loaded from admin for the current type on the first call only and then
        /// reused; the lookup is a linear search that returns the first matching code's
        /// description.
        /// </summary>
        private string getExplanationCode(string code)
        {
            if (explCodes == null)
            {
                explCodes = admin.getCanadaCodes(curType, hLinkBatch.ScheduleCode.CodeTypes.ExplanatoryCodes);
            }
            for (int i = 0; i < explCodes.Length; i++)
            {
                if (explCodes[i].Code == code) return explCodes[i].Description;
            }
            return "Unknown";
        }

        private void linkExpl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string code = "";
            // Explanatory codes are read from selections[7], so this guard stops the reference
            // form from opening when the schedule code sets have not been loaded.
            if (selections == null || selections.Length < 7)
            {
                MessageBox.Show("No Explanatory Codes have been loaded.  Please Import Schedule Codes in the Settings tab.");
            }
            else
            {
                if (lvResults.SelectedIndices.Count > 0)
                    code = lvResults.SelectedItems[0].SubItems[lvResults.Columns.Count - 1].Text;
                // When the column holds several comma-separated codes only the first is used, e.g.
                // "AB,CD" becomes "AB".
                if (code.IndexOf(",") > -1) code = code.Substring(0, code.IndexOf(","));
                showExplCodesForm(code);
            }
        }


        /// <summary>
        /// Lists the loaded explanatory codes in reverse array order, then pre-selects the row for
        /// the given code. The reversal maps array index i to list row Length-1-i, e.g. with 5
        /// codes a match at i = 1 lands on row 3. When the code is empty or not found, index stays
        /// 0 and the first row is selected.
        /// </summary>
        private void showExplCodesForm(string code)
        {
            form frm = new form();
            frm.StartPosition = FormStartPosition.CenterScreen;
            NORMETOListView list = new NORMETOListView();
            list.Size = new System.Drawing.Size(850, 400);
            list.Location = new System.Drawing.Point(20, 20);
            list.View = View.Details;
            list.GridLines = true;
            list.Font = new System.Drawing.Font("Arial", 11F);
            ColumnHeader h = new ColumnHeader();
            h.Width = 200;
            h.Text = "Code";
            ColumnHeader h2 = new ColumnHeader();
            h2.Text = "Description";
            list.Columns.Add(h);
            list.Columns.Add(h2);
            list.FullRowSelect = true;
            list.MultiSelect = false;
            int index = 0;
            hLinkBatch.ScheduleCode[] codes = selections[7];
            for (int i = codes.Length - 1; i >= 0; i--)
            {                
                list.Items.Add( new ListViewItem(new string[] {codes[i].Code, codes[i].Description}));
                if (code != "" && code == codes[i].Code)
                    index = codes.Length - 1 - i;
            }
            // Only the Description column is sized to its content, and that is done after all rows
            // are added so the widest description is measured.
            h2.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            frm.Size = new Size(list.Size.Width + 50, list.Size.Height + 60);
            frm.Text = "Explanatory Codes Reference";
            frm.Icon = null;
            frm.Controls.Add(list);
            frm.Show();
            // Selection is applied after Show and only when there are rows, since Items[index]
            // would throw on an empty list.
            if (list.Items.Count > 0)
            {
                list.Items[index].Selected = true;
                list.Items[index].EnsureVisible();
            }
        }

        /// <summary>
        /// Lists the remote root folder as a comma-separated message, e.g. "a.zip, b.zip". The
        /// button is hidden until revealed by the key combination in txtFtpUser_KeyDown. Any
        /// exception is reported in a message box instead of being raised.
        /// </summary>
        private void btnFtpTest_Click(object sender, EventArgs e)
        {
            try
            {
                Sftp s = ftpConnect();
                if (s == null) return;                
                System.Collections.ArrayList list = s.GetFileList(".");
                string message = "";
                if (list.Count == 0)
                    message = "No files found in root folder.";
                for (int i = 0; i < list.Count; i++)
                {
                    message += list[i].ToString();
                    if(i != list.Count-1)
                        message += ", ";
                }
                MessageBox.Show(message);
                s.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        private void downloadScheduleFiles()
        {
            Sftp s = ftpConnect();           
            if (s == null) return;            
        }

        /// <summary>
        /// The filter is matched as a substring of remote file names, so BATCH_FILTER and
        /// CLAIM_FILTER pick which result files are returned.
        /// </summary>
        private string[] downloadBatchResults()
        {
            return downloadResults(BATCH_FILTER);
        }

        private string[] downloadClaimResults()
        {
            return downloadResults(CLAIM_FILTER);
        }

        /// <summary>
        /// Downloads the remote result files whose names contain fileFilter into
        /// rootDir\hLink\results and returns their names, or an empty array when there is nothing
        /// new. If every matching file already exists locally, nothing is downloaded. If at least
        /// one is missing, all matching files are fetched and returned, including ones already
        /// present. For example, with a.zip already local and b.zip not, both are returned and
        /// processed by the caller.
        /// </summary>
        private string[] downloadResults(string fileFilter)
        {
            Sftp s = ftpConnect();
            if (s == null) return new string[0];

            s.ChangeDir(DOWNLOAD_FOLDER);
            
            // get list of all files in folder
            System.Collections.ArrayList list = s.GetFileList(".");
            if (list == null || list.Count == 0)
            {
                MessageBox.Show("No results available at this time.");
                return new string[0];
            }

            // A failure to create the local results folder is only reported; the method carries on
            // and the later download does the real work of placing files there.
            if (!System.IO.Directory.Exists(NORMETOAdmin.rootDir + "\\hLink\\results"))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(NORMETOAdmin.rootDir + "\\hLink\\results");
                }
                catch (Exception) 
                {
                    MessageBox.Show("Could not create dirctory: " + NORMETOAdmin.rootDir + "\\hLink\\results");
                }
            }

            // get list of result files
            string[] files = (string[])list.ToArray(typeof(string));
            List<string> resultFiles = new List<string>();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].IndexOf(fileFilter) > -1)
                    resultFiles.Add(files[i]);
            }

            if (resultFiles == null || resultFiles.Count == 0)
            {
                MessageBox.Show("No results available at this time.");
                return new string[0];
            }

            string[] strArray = resultFiles.ToArray();
            // unchecked_yn becomes true at the first matching file with no local copy, which is
            // what decides whether a download happens at all.
            bool unchecked_yn = false;
            for (int i = 0; i < strArray.Length; i++)
            {
                if (!System.IO.File.Exists(NORMETOAdmin.rootDir + "\\hLink\\results\\" + strArray[i]))
                {
                    unchecked_yn = true;
                    break;
                }
            }
            if (!unchecked_yn)
            {
                MessageBox.Show("No results available at this time.");
                return new string[0];
            }
            s.Get(strArray, NORMETOAdmin.rootDir + "\\hLink\\results");
            s.Close();
            return strArray;
        }
        
        /// <summary>
        /// Uploads one local file to UPLOAD_FOLDER. A failed connection or any exception yields
        /// false, and the caller chooses the message to show.
        /// </summary>
        private bool sendBatch(string file)
        {
            try
            {
                Sftp s = ftpConnect();
                if (s == null) return false;
                s.Put(file, UPLOAD_FOLDER);
                s.Close();
                return true;                
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens an authenticated SFTP session to SFTP_HOST, or returns null after showing a
        /// message, so callers only need a null check. The private key path is fetched from admin
        /// only when settings has none, and it is checked for existence only at that moment.
        /// Callers own the returned session and close it.
        /// </summary>
        private Sftp ftpConnect()
        {
            if (string.IsNullOrEmpty(settings.PrivateKeyFile))
            {
                settings.PrivateKeyFile = NORMETOAdmin.Admin.getCanadaPrivateKey(curType);
                if (string.IsNullOrEmpty(settings.PrivateKeyFile) || !System.IO.File.Exists(settings.PrivateKeyFile))
                {
                    MessageBox.Show("Private key is invalid. Please make sure you've imported the Private Key.");
                    return null;
                }
            }

            if(settings.FtpPass == "" || settings.FtpUser == "")
            {
                MessageBox.Show("Please enter username and password for FTP access.");
                return null;
            }

            try
            {
                Sftp s = new Sftp(SFTP_HOST, settings.FtpUser, settings.FtpPass);
                // Whether a passphrase is used depends on the txtKeyPass box being empty, while
                // the passphrase itself is read from settings.PrivateKeyPass.
                if (txtKeyPass.Text == "")
                    s.AddIdentityFile(settings.PrivateKeyFile);
                else
                    s.AddIdentityFile(settings.PrivateKeyFile, settings.PrivateKeyPass);
                s.Connect();
                return s;
            }
            catch (Exception ex)
            {    
                MessageBox.Show(ex.Message);                
                return null;                
            }
        }

        private void btnKeyFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fd = new OpenFileDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                if(NORMETOAdmin.Admin.saveCanadaPrivateKey(curType, fd.FileName))
                    MessageBox.Show("Private Key has been Saved");
                // The cached key path is cleared even when saving fails, so the next ftpConnect
                // reloads the key location from admin.
                settings.PrivateKeyFile = null;
            }
        }

        /// <summary>
        /// Sends any file the user picks straight to the upload folder, with no check of its
        /// contents.
        /// </summary>
        private void btnUploadBatch_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                if (!sendBatch(f.FileName))
                {
                    MessageBox.Show("Could not send batch.  Please try again later.");
                }
                else
                {
                    MessageBox.Show("Batch sent successfully.");
                }
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Updates information about batches and claims. Expects CadTabControl tab index 3 to be the tab 
        /// with information about batches
        /// </summary>
        private void btnBatchResults_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // get list of batch result files
            string[] batchFiles = downloadBatchResults();            

            // The notice is shown with a normal cursor, and the wait cursor is put back for the
            // processing that follows.
            if (batchFiles.Length != 0)
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("New results found.  Updating information.");                
                this.Cursor = Cursors.WaitCursor;
            }
            string errors = "";
            for (int k = 0; k < batchFiles.Length; k++)
            {                
                // switch to batch summary tab and then back for list to get redrawn
                int ind = CadTabControl.SelectedIndex;
                CadTabControl.SelectedIndex = 3;                
                CadTabControl.SelectedIndex = ind;                                

                // unzip file
                List<string> unZippedFiles = NORMETOAdmin.unZipFiles(NORMETOAdmin.rootDir + "\\hLink\\results\\" + batchFiles[k],
                    NORMETOAdmin.rootDir+RALNEDOR_RESULTS_FOLDER, null, false, false, null);
                               
                for (int i = 0; i < unZippedFiles.Count; i++)
                {
                    StreamReader reader = new StreamReader(unZippedFiles[i]);
                    hLinkBatch batch = null;
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();                        
                        // A batch status line starts with the submitter prefix typed in
                        // txtSubPrefix, and an empty prefix turns batch lines off. Fixed columns
                        // are read with Substring, so such a line must be at least 58 characters
                        // long and a claim status line at least 39.
                        if (txtSubPrefix.Text != "" && line.StartsWith(txtSubPrefix.Text))
                        {
                            // The first 12 characters identify the batch as the submitter prefix
                            // followed by the batch number padded to 6 digits, e.g. prefix "AB12"
                            // and batch 57 give "AB12000057".
                            string subPrefix = line.Substring(0, 12).Trim();
                            for (int j = 0; j < batches.Count; j++)
                            {
                                string checkPrefix = batches[j].SubmitterPrefix + batches[j].BatchNumber.ToString().PadLeft(6, '0');
                                if (subPrefix == checkPrefix)
                                {

                                    batch = batches[j];
                                    // Characters 54 to 57 hold the status: ACPT means Accepted,
                                    // PART means PartiallyAccepted, and any other value is stored
                                    // as Refused. The first matching batch is updated and saved.
                                    string status = line.Substring(54, 4);
                                    switch (status)
                                    {
                                        case "ACPT":
                                            batches[j].Status = hLinkBatch.BatchStatus.Accepted;
                                            break;
                                        case "PART":
                                            batches[j].Status = hLinkBatch.BatchStatus.PartiallyAccepted;
                                            break;
                                        default:
                                            batches[j].Status = hLinkBatch.BatchStatus.Refused;
                                            break;
                                    }
                                    if (!admin.saveCanadaBatch(curType, batches[j], locid))
                                    {
                                        MessageBox.Show("Could not save batch #" + subPrefix);
                                    }
                                    break;// BREAK OUT OF SUBLOOP
                                }
                            }
                        }
                        else if (line.StartsWith("3"))// Claim Status line
                        {
                            // Characters 1 to 15 are the claim number compared with
                            // getClaimNumber. Until a match is found, the number shown in messages
                            // is characters 8 to 14 of the line.
                            string claimStatus = line.Substring(1, 15);
                            string transactionID = claimStatus.Substring(7, 7);
                            for (int j = 0; j < transactions.Count; j++)
                            {
                                if (claimStatus == transactions[j].getClaimNumber())
                                {
                                    // A claim that appears on a status line is marked Error even
                                    // when its error field is blank, and its own TransID padded to
                                    // 7 digits replaces the number used in messages.
                                    transactions[j].Status = hLinkTransaction.TransStatus.Error;
                                    transactionID = transactions[j].TransID.ToString().PadLeft(7, '0');
                                    if(!admin.saveCanadaTrans(curType, transactions[j], transactions[j].BaseSegment.Locid)) 
                                        MessageBox.Show("Could not save transaction #"+transactionID);
                                    break;// BREAK OUT OF SUBLOOP
                                }
                            }
                            // A non-blank code at characters 35 to 38 adds a message line whose
                            // label comes from the segment id at characters 20 to 23, e.g. "Claim
                            // number 0001234: Base Claim Error - E123". An unknown segment id adds
                            // no label.
                            string error = line.Substring(35, 4).Trim();
                            if (error != "")
                            {
                                errors += "Claim number " + transactionID + ": ";
                                switch (line.Substring(20, 4))
                                {
                                    case "CIB1":
                                        errors += "Base Claim ";
                                        break;
                                    case "CPD1":
                                        errors += "Person Data ";
                                        break;
                                    case "CST1":
                                        errors += "Supporting Text ";
                                        break;
                                    case "CTX1":
                                        errors += "Supporting Claim Numbers ";
                                        break;
                                }
                                errors += "Error - " + error + "\n";
                            }
                        }
                    }// while (!reader.EndOfStream)
                    reader.Close();
                }// for (int i = 0; i < unZippedFiles.Count; i++)
            }
            // Errors from all files are collected and shown together in one message after
            // processing.
            if (errors != "")
            {
                MessageBox.Show("Batch submission errors:\r\n\r\n" + errors, "Batch Partially Refused");
            }
            redrawLV();
            this.Cursor = Cursors.Arrow;
        }

        private void btnBatchSave_Click(object sender, EventArgs e)
        {

        }

        private void txtFtpUser_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Alt+Shift with any key in the username box reveals the SFTP test button, and it
            // stays visible from then on.
            if (e.Control && e.Alt && e.Shift)
            {
                btnFtpTest.Visible = true;
            }
        }

        /// <summary>
        /// Deletes the claim(s) selected in the transactions list. Also removes reference 
        /// to this transaction in the invoice object.
        /// </summary>
        private void btnDeleteClaims_Click(object sender, EventArgs e)
        {
            if (lvTrans.CheckedItems.Count < 1) return;
            // s is the readable name of the current claim type, used in the warning text.
            string s = MeldeVo.GetEnumDescription(curType);
            if (MessageBox.Show("Are you sure you want to permanently delete the selected claim(s)?"
                + "\r\n\r\nNote: Do not delete claims that have been submitted to " + s, "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Checked rows are walked from last to first. Each row's hidden trailing subitem
                // gives the index in transactions that is deleted.
                for (int i = lvTrans.CheckedItems.Count - 1; i >= 0; i--)
                {
                    string tid = lvTrans.CheckedItems[i].SubItems[lvTrans.Columns.Count].Text;
                    int ind = 0;
                    try
                    {
                        ind = int.Parse(tid);
                    }
                    catch (Exception)
                    {
                        // A non-numeric index ends the whole delete at once, with no redraw;
                        // claims already processed stay deleted.
                        return;
                    }
                    List<AuditLog_RecordAction.AddWrapper> tmp_list_aw = null;
                    Invoice inv = admin.getInvoiceWithTrans(int.Parse(transactions[ind].BaseSegment.ChartNumber), out tmp_list_aw);
                    // When no invoice is found for the chart number, the claim is neither unlinked
                    // nor deleted.
                    if (inv != null)
                    {
                        // For non-hLink types the link lives in the invoice xml under the
                        // lower-case type name. It is removed only when the invoice's id for this
                        // type equals the claim Id, the unchanged copy is passed with the edited
                        // invoice to updateInvoice, and a required audit entry is written.
                        if (curType != NORMETOAdmin.CadType.Hlink)  
                        {
                            if (inv.getCadID(curType) == transactions[ind].Id)
                            {
                                Invoice cp = inv.MakeCopy<Invoice>(true,true);
                                inv.xml = CNIcomponent.removeXML(inv.xml, Enum.GetName(typeof(NORMETOAdmin.CadType), curType).ToLower());
                                admin.updateInvoice(inv, cp);

                                // generate audit log
                                admin.addUserLog(LogClass.Invoice, Invoice_LogAction.XMLChange, " InvoiceID: " + inv.id, LogRecord.LogLevel.Required, inv.acctid);
                            }
                        }
                        else // generate new xml with hlinkid removed
                        {
                            // For hLink the link is kept per invoice transaction, so every
                            // transaction whose HlinkId equals the claim Id has its hlinkid
                            // element removed and is saved.
                            for (int k = 0; k < inv.trans.Count; k++)
                            {                                
                                Trans t = inv.trans[k];
                                if (t.HlinkId == transactions[ind].Id)
                                {
                                    t.xml = CNIcomponent.removeXML(t.xml,"hlinkid");
                                    admin.updateTrans(t);
                                }
                            }
                        }
                        admin.deleteCanadaTrans(transactions[ind].Id);
                        transactions.RemoveAt(ind);
                    }                   
                }
                // The list is redrawn once, after all checked claims are handled.
                redrawLV();
            }
        }


        private void lvResults_DoubleClick(object sender, EventArgs e)
        {
            hLinkResult res = getSelectedResult();
            if (res == null) return;
            // Takes the 7 characters that end one before the last character of the claim number,
            // e.g. "ABC12345678" gives "1234567". This is matched against the second column of
            // lvTrans, so ClaimNumber must be at least 8 characters long.
            string clmNum = res.ClaimNumber.Substring(res.ClaimNumber.Length - 8, 7);
            for (int i = 0; i < lvTrans.Items.Count; i++)
            {
                if (lvTrans.Items[i].SubItems[1].Text == clmNum)
                {
                    // Switches to the first tab and selects only the first matching claim row.
                    CadTabControl.SelectedIndex = 0;
                    lvTrans.Items[i].Selected = true;
                    lvTrans.Items[i].EnsureVisible();
                    return;
                }
            }
        }

        private void lvTrans_DoubleClick(object sender, EventArgs e)
        {
            hLinkTransaction trans = getSelectedTrans();
            if (trans == null) return;
            loadInvoiceFromTrans(trans);
        }

        /// <summary>
        /// Opens the invoice behind a claim, using the claim's chart number as the invoice id. A
        /// chart number that does not parse leaves chart at 0 and gets the same message as a
        /// missing invoice. A claim with no account id takes the invoice's acctid and is saved
        /// before the invoice is opened through admin.loadMainEH.
        /// </summary>
        private void loadInvoiceFromTrans(hLinkTransaction trans)
        {
            if (trans == null) return; // valid trans record ?
            
            int chart=0;
            try
            {
                chart = int.Parse(trans.BaseSegment.ChartNumber);
            }
            catch (Exception) { } // invalid chart number string ?
            if (chart == 0)
            {
                MessageBox.Show("Invalid chart number or invoice no longer exists.");
                return;
            }
            
            // invoiceid is specified by the chart number
            AuditLog_RecordAction.AddWrapper awDummy = null;
            Invoice invoice = admin.getInvoice(chart, out awDummy);
            if (invoice == null)
            {
                MessageBox.Show("Invalid chart number or invoice no longer exists.");
                return;
            }
            if(trans.Acctid == 0) // update acctid for this transaction if it was missing
            {
                trans.Acctid = invoice.acctid;
                admin.saveCanadaTrans(curType, trans, trans.BaseSegment.Locid);
            }

            admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.Invoice, invoice.acctid, invoice.invoice));
        }


        /// <summary>
        /// Header clicks on each list are passed to Utilities.columnClick with that list;
        /// reDrawListView clears lvTrans's sorter before rebuilding it.
        /// </summary>
        private void lvResults_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(lvResults, e);
        }

        private void lvTrans_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(lvTrans, e);
        }

        private void lvBatch_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(lvBatch, e);
        }

        private void lvBatch_DoubleClick(object sender, EventArgs e)
        {
            if (lvBatch.SelectedItems.Count == 0) return;
            int i = int.Parse(lvBatch.SelectedItems[0].SubItems[lvBatch.Columns.Count].Text);
            hLinkBatch batch = batches[i];

            // In XML mode the batch is serialized and shown under a root name built from the
            // upper-case type name plus "Batch", e.g. Ohip gives "OHIPBatch", while hLink keeps
            // "hLinkBatch".
            if (radioButtonViewXML.Checked)
            {
                string rootstring = Enum.GetName(typeof(NORMETOAdmin.CadType), curType).ToUpper() + "Batch";
                if (curType == NORMETOAdmin.CadType.Hlink) rootstring = "hLinkBatch";
                normeto.cc.worldpay.treeview f = new normeto.cc.worldpay.treeview(NORMETOAdmin.XmlSerializeToString(batch), rootstring);
            }
            else
            {
                // Outside XML mode, non-hLink batches go to displayBatch, and hLink batches show
                // their batch string in a modal viewer whose button reads Close.
                if (curType != NORMETOAdmin.CadType.Hlink)
                    displayBatch(batch);
                else
                {
                    viewCom f = new viewCom(admin, new Comment(0,0,null, batch.getBatchString(),'F'), "Statements not sent",false,null,false,null);
                    f.button1.Text = "Close";
                    f.ShowDialog();
                }
            }
        }

        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            // allcheckedEh makes reDrawListView return early while the five status boxes are
            // changed together, so the list is rebuilt only once at the end.
            allcheckedEh = true;
            chkSubmitted.Enabled = chkRefused.Enabled = 
                chkPending.Enabled = chkError.Enabled = chkApplied.Enabled = !checkBox1.Checked;
            if (checkBox1.Checked)
            {
                chkSubmitted.Checked = chkRefused.Checked =
                chkPending.Checked = chkError.Checked = chkApplied.Checked = true;
            }
            allcheckedEh = false;
            // The list is redrawn only when "all" is turned on. Turning it off re-enables the five
            // boxes but keeps them checked and does not redraw.
            if (checkBox1.Checked)  reDrawListView(null,null);
        }

        public string getEmployeeULI(ComboBox comboBox)
        {
            // The first combo entry means no employee filter, so null is returned.
            if (comboBox.SelectedIndex == 0) return null;
            string empstrLocal = "";
            if (curType == NORMETOAdmin.CadType.Hlink)
            {
                if (comboBox.SelectedItem is Employee) empstrLocal = ((Employee)comboBox.SelectedItem).npi;
            }
            else
            {
                if (comboBox.SelectedItem is Employee)
                    empstrLocal = admin.getCadEmpValue(((Employee)comboBox.SelectedItem).CAD_ProviderNum, curType);
            }
            if (string.IsNullOrEmpty(empstrLocal)) return null;
            // Characters that are not letters or digits are stripped, e.g. "12-345 6" becomes
            // "123456". A non-Employee item or an empty value gives null.
            return Regex.Replace(empstrLocal, @"[^0-9a-zA-Z]+", "");
        }

        public int getInsuranceInsid()
        {
            // Returns 0 when the selected item is not an Insurance.
            if (comboCadInsid.SelectedItem is Insurance) return ((Insurance)comboCadInsid.SelectedItem).insid;
            return 0;
        }

        private void reDrawListView(object sender, EventArgs e)
        {
            // Skips the rebuild during the bulk checkbox update in checkBox1_CheckedChanged and
            // whenever turnoffrefresh is set.
            if (allcheckedEh || turnoffrefresh)
                return;
            // load data for applied ?
            if (chkApplied.Checked && !appliedLoaded)
            {
                // Applied claims are not loaded up front. They are fetched and appended once, the
                // first time the Applied box is checked, and appliedLoaded stops them being
                // appended again.
                transactions.AddRange(admin.getCanadaTrans(curType, 0, hLinkTransaction.TransStatus.Applied, false));
                appliedLoaded = true;
            }

            if (chkSubmitted.Checked)
            {
                btnCheckStatus.Visible = true;
            }
            else
            {
                btnCheckStatus.Visible = false;
            }

            // Removing the sorter keeps the new rows in transactions order as they are added.
            lvTrans.ListViewItemSorter = null;
            lvTrans.Items.Clear();

            string empstr = getEmployeeULI(comboBoxEmps);

            DateTime firstDT = dateTimePicker1.Value;
            DateTime secondDT = dateTimePicker2.Value;
            int count = 0;
            long total = 0;
            for (int i = 0; i < transactions.Count; i++ )
            {
                hLinkTransaction t = transactions[i];
                // When an employee is chosen but has no identifier, every claim is hidden, because
                // empstr is empty.
                if (comboBoxEmps.SelectedIndex != 0 && (string.IsNullOrEmpty(empstr) || t.BaseSegment.ProviderULI != empstr))
                    continue;
                // A locid of 0 shows claims from every location.
                if (locid != 0 && t.BaseSegment.Locid != locid)
                    continue;
                // While groupBox2 is visible, a claim is shown only if its service date is
                // strictly between the two pickers. A missing service date is compared as
                // DateTime.MinValue, so such claims are always hidden while this filter is on.
                if(groupBox2.Visible && !((firstDT.CompareTo(transactions[i].getServiceDate().GetValueOrDefault(new DateTime())) == -1)
                    && (secondDT.CompareTo(transactions[i].getServiceDate().GetValueOrDefault(new DateTime())) == 1)))
                           continue;
                ListViewItem li=null;
                // A row is built only for a status whose checkbox is ticked, and it takes that
                // checkbox's colour. getTransLVI receives i, so the row's hidden index points back
                // into transactions. A status not listed here never gets a row.
                switch (transactions[i].Status)
                {
                    case hLinkTransaction.TransStatus.Applied:
                        if (!chkApplied.Checked) break;
                        li =getTransLVI(transactions[i], i);
                        li.ForeColor = chkApplied.ForeColor;
                        break;
                    case hLinkTransaction.TransStatus.Error:
                        if (!chkError.Checked) break;
                        li =getTransLVI(transactions[i], i);
                        li.ForeColor = chkError.ForeColor;
                        break;
                    case hLinkTransaction.TransStatus.Pending:
                        if (!chkPending.Checked) break;
                        li =getTransLVI(transactions[i], i);
                        li.ForeColor = chkPending.ForeColor;
                        break;
                    case hLinkTransaction.TransStatus.Refused:
                        if (!chkRefused.Checked) break;
                        li =getTransLVI(transactions[i], i);
                        li.ForeColor = chkRefused.ForeColor;
                        break;
                    case hLinkTransaction.TransStatus.Submitted:
                        if (!chkSubmitted.Checked) break;
                        li =getTransLVI(transactions[i], i);
                        li.ForeColor = chkSubmitted.ForeColor;
                        break;
                }
                if (li != null)
                {
                    // The count and money total cover only the rows shown. Amounts are summed as
                    // the long values from getMoneyValue and formatted once with the currency
                    // symbol.
                    count++;
                    total += NORMETOAdmin.getMoneyValue(transactions[i].getClaimAmount());
                    lvTrans.Items.Add(li);
                }
            }
            txtTotClaims.Text = count.ToString();
            txtTotClaimsMoney.Text = BasicUtilities.currency_symbol + NORMETOAdmin.displayMoney(total, false);
        }
    }
}
