/*
 * Drives a Canadian claims screen for H-Link, OHIP and MHSAL, branching on curType at each step.
 * Rows in lvTrans and lvResults carry their index into the transactions and results lists in the
 * subitem just past the last column, and every selection or checked-item lookup parses that value
 * back. Checked transactions flow into a batch, which saveAndExportBatch writes to disk,
 * optionally zips and sends, then marks submitted and saves. Imported result files update
 * transaction status and can post insurer payments to invoices. Schedule-code files are imported
 * on a background worker and loaded into the combo boxes once it finishes.
 */
namespace Callaren
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using normeto.libs;

    public partial class hLink_Summary : UserControl
    {
        /// <summary>
        /// Opens the claim form that matches curType on a clone of the selected transaction, so
        /// edits stay off the listed object until the form calls addTransToLV back. Only one branch
        /// can run, and types outside these three open nothing.
        /// </summary>
        private void btnEditClaim_Click(object sender, EventArgs e)
        {
            hLinkTransaction transaction = this.getSelectedTrans();
            if (transaction == null)
                return;
            if (this.curType == NORMETOAdmin.CadType.Hlink)
            {
                hLinkTransaction trans = transaction.Clone();
                hLinkClaimForm hLinkClaimForm = new hLinkClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, trans);
                hLinkClaimForm.Show();
            }
            if (this.curType == NORMETOAdmin.CadType.Ohip)
            {
                // The cast relies on transactions loaded under the OHIP type being OhipTransaction
                // objects, and Clone is then called on that type.
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction OhipTransaction = (normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction)transaction;
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction ohipTransaction = OhipTransaction.Clone();
                OHIPClaimForm OHIPClaimForm = new OHIPClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, ohipTransaction);
                OHIPClaimForm.Show();
            }
            if (this.curType == NORMETOAdmin.CadType.Mhsal)
            {
                normeto.libs.Canadian_Claim_Integrations.Manitoba.MHSALTransaction MHSALTransaction = (normeto.libs.Canadian_Claim_Integrations.Manitoba.MHSALTransaction)transaction;
                // Clone is called through the base type, and its result is cast to the MHSAL type
                // for the form.
                var mhsalTransaction = (normeto.libs.Canadian_Claim_Integrations.Manitoba.MHSALTransaction)transaction.Clone();
                MHSALClaimForm mhsalClaimForm = new MHSALClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, mhsalTransaction);
                mhsalClaimForm.Show();
            }
        }

        /// <summary>
        /// Returns the transaction for the first selected row, or null when nothing is selected or
        /// the hidden index subitem is not a number. The hidden subitem sits at position
        /// Columns.Count, one past the visible columns, and an index beyond the list is not checked
        /// here.
        /// </summary>
        private hLinkTransaction getSelectedTrans()
        {
            if (this.lvTrans.SelectedItems.Count < 1)
                return (hLinkTransaction)null;
            String text = this.lvTrans.SelectedItems[0].SubItems[this.lvTrans.Columns.Count].Text;
            int num1 = 0;
            try
            {
                num1 = int.Parse(text);
            }
            catch (Exception ex)
            {
                return (hLinkTransaction)null;
            }
            return this.transactions[num1];
        }

        /// <summary>
        /// Same lookup as getSelectedTrans, applied to lvResults and results; getResultLVI writes
        /// the index this method parses.
        /// </summary>
        private hLinkResult getSelectedResult()
        {
            if (this.lvResults.SelectedItems.Count < 1)
                return (hLinkResult)null;
            String text = this.lvResults.SelectedItems[0].SubItems[this.lvResults.Columns.Count].Text;
            int num1 = 0;
            try
            {
                num1 = int.Parse(text);
            }
            catch (Exception ex)
            {
                return (hLinkResult)null;
            }
            return this.results[num1];
        }

        /// <summary>
        /// Change and Delete share showTransClaim, which builds a follow-up transaction carrying
        /// the given action code.
        /// </summary>
        private void btnChange_Click(object sender, EventArgs e)
        {
            this.showTransClaim("Change");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.showTransClaim("Delete");
        }

        /// <summary>
        /// Starts a "Change" transaction from a copy of the selected one and opens the H-Link or
        /// OHIP form on it; under any other type it returns without opening a form. Unlike
        /// showTransClaim, it does not check CanSubmit first.
        /// </summary>
        private void btnReAsses_Click(object sender, EventArgs e)
        {
            hLinkTransaction transaction1 = this.getSelectedTrans();
            if (transaction1 == null)
                return;
            hLinkTransaction transaction2 = transaction1.Clone();
            // The copy's Id is cleared and its status set to Pending, so it does not carry the
            // sent claim's record id or status.
            transaction2.Id = 0L;
            // The copy is stamped with the current time rather than keeping the original's
            // creation date.
            transaction2.CreateDate = DateTime.Now;
            transaction2.Status = hLinkTransaction.TransStatus.Pending;
            transaction2.ActionCode = "Change";
            if (this.curType == NORMETOAdmin.CadType.Hlink)
            {
                hLinkClaimForm hLinkClaimForm = new hLinkClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, transaction2);
                hLinkClaimForm.Show();
            }
            else
            {
                if (this.curType != NORMETOAdmin.CadType.Ohip)
                    return;
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction OhipTransaction = (normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction)transaction2;
                OHIPClaimForm OHIPClaimForm = new OHIPClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, OhipTransaction);
                OHIPClaimForm.Show();
            }
        }

        /// <summary>
        /// CanSubmit being true is treated as "not yet sent", so only transactions already
        /// submitted get a follow-up. The follow-up is a clone with Id cleared, the given action
        /// code, the current time and Pending status, opened in the H-Link or OHIP form; for MHSAL
        /// no form opens.
        /// </summary>
        private void showTransClaim(String action)
        {
            hLinkTransaction transaction1 = this.getSelectedTrans();
            if (transaction1 == null)
                return;
            if (transaction1.CanSubmit)
            {
                MessageBox.Show("Transaction has not been submitted yet, so no change transaction is necessary.");
            }
            else
            {
                hLinkTransaction transaction2 = transaction1.Clone();
                transaction2.Id = 0L;
                transaction2.ActionCode = action;
                transaction2.CreateDate = DateTime.Now;
                transaction2.Status = hLinkTransaction.TransStatus.Pending;
                // The H-Link branch does not return, so control falls through to the OHIP check,
                // which then returns because curType is Hlink.
                if (this.curType == NORMETOAdmin.CadType.Hlink)
                    new hLinkClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, transaction2).Show();
                if (this.curType != NORMETOAdmin.CadType.Ohip)
                    return;
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction OhipTransaction = (normeto.libs.Canadian_Claim_Integrations.Ontario.OhipTransaction)transaction2;
                new OHIPClaimForm(this.admin, 0L, (System.EventHandler)this.addTransToLV, this.selections, OhipTransaction).Show();
            }
        }

        /// <summary>
        /// Builds a batch from the checked rows and passes it to saveAndExportBatch with local
        /// false, which for H-Link means zipping and sending; OHIP and MHSAL are forced local
        /// inside that method. An empty txtSubPrefix falls back to the submitter prefix in
        /// settings.
        /// </summary>
        private void btnBatchUpload_Click(object sender, EventArgs e)
        {
            if (this.lvTrans.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please check the box next to each transaction you would like to add to the batch.");
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                List<long> longList = new List<long>();
                // batch is assigned only in the H-Link and OHIP branches below.
                hLinkBatch batch = (hLinkBatch)null;
                if (this.curType == NORMETOAdmin.CadType.Hlink)
                {
                    if (this.txtSubPrefix.Text == "")
                        batch = new hLinkBatch(this.settings.SubmitterPrefix);
                    else
                        batch = new hLinkBatch(this.txtSubPrefix.Text);
                }
                if (this.curType == NORMETOAdmin.CadType.Ohip)
                {
                    if (this.txtSubPrefix.Text == "")
                        batch = (hLinkBatch)new normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch(this.settings.SubmitterPrefix);
                    else
                        batch = (hLinkBatch)new normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch(this.txtSubPrefix.Text);
                }
                // batchNumber is post-incremented: the batch takes the current value and the field
                // moves on. For example, batchNumber 5 gives this batch number 5 and leaves the
                // field at 6. The number is consumed even if nothing ends up submitted.
                hLinkBatch hLinkBatch1 = batch;
                long num1 = this.batchNumber;
                long num2 = num1 + 1L;
                this.batchNumber = num2;
                long num3 = num1;
                hLinkBatch1.BatchNumber = num3;
                batch.CreateDate = DateTime.Now;
                // Walks the checked rows from last to first, so transactions enter the batch in
                // reverse of their list order. A row whose hidden index does not parse is skipped
                // silently.
                for (int index1 = this.lvTrans.CheckedItems.Count - 1; index1 >= 0; --index1)
                {
                    int index2 = 0;
                    try
                    {
                        index2 = int.Parse(this.lvTrans.CheckedItems[index1].SubItems[this.lvTrans.Columns.Count].Text);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    hLinkTransaction transaction = this.transactions[index2];
                    // Transactions that cannot be submitted stay out of the batch, and their
                    // TransID is collected for a warning. The rest go in, with each Id added to
                    // TransIDs in the same order.
                    if (!transaction.CanSubmit)
                    {
                        longList.Add((long)transaction.TransID);
                    }
                    else
                    {
                        batch.Transactions.Add(transaction);
                        batch.TransIDs.Add(transaction.Id);
                    }
                }
                // With no submittable transactions nothing is written, and the batch number
                // already taken is not given back.
                if (batch.Transactions.Count == 0)
                {
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("No selected claims can be submitted");
                }
                else
                {
                    // The rejected IDs are joined with ", ", so IDs 12 and 15 give "12, 15". The
                    // warning is shown, but the remaining transactions are still exported.
                    if (longList.Count > 0)
                    {
                        String str = "";
                        for (int index = 0; index < longList.Count; ++index)
                        {
                            if (index != 0)
                                str = str + ", ";
                            String TransID = str;
                            long num4 = longList[index];
                            String text = num4.ToString();
                            str = TransID + text;
                        }
                        MessageBox.Show("The following transactions cannot be submitted due to status or duplicate claim number: \n\n" + str);
                    }
                    this.saveAndExportBatch(batch, false);
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Follows the same flow as btnBatchUpload with three differences: the prefix comes from
        /// txtSubPrefix even when it is empty, MHSAL gets an MhsalBatch, and saveAndExportBatch is
        /// told to keep the file local without zipping or sending.
        /// </summary>
        private void btnBatchandSave_Click(object sender, EventArgs e)
        {
            if (this.lvTrans.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please check the box next to each transaction you would like to add to the batch.");
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                List<long> longList = new List<long>();
                hLinkBatch batch = (hLinkBatch)null;
                if (this.curType == NORMETOAdmin.CadType.Hlink)
                    batch = new hLinkBatch(this.txtSubPrefix.Text);
                if (this.curType == NORMETOAdmin.CadType.Ohip)
                    batch = (hLinkBatch)new normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch(this.txtSubPrefix.Text);
                if (this.curType == NORMETOAdmin.CadType.Mhsal)
                    batch = (hLinkBatch)new normeto.libs.Canadian_Claim_Integrations.Manitoba.MhsalBatch(this.txtSubPrefix.Text);
                hLinkBatch hLinkBatch1 = batch;
                long num1 = this.batchNumber;
                long num2 = num1 + 1L;
                this.batchNumber = num2;
                long num3 = num1;
                hLinkBatch1.BatchNumber = num3;
                batch.CreateDate = DateTime.Now;
                for (int index1 = this.lvTrans.CheckedItems.Count - 1; index1 >= 0; --index1)
                {
                    int index2 = 0;
                    try
                    {
                        index2 = int.Parse(this.lvTrans.CheckedItems[index1].SubItems[this.lvTrans.Columns.Count].Text);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    hLinkTransaction transaction = this.transactions[index2];
                    if (!transaction.CanSubmit)
                    {
                        longList.Add((long)transaction.TransID);
                    }
                    else
                    {
                        batch.Transactions.Add(transaction);
                        batch.TransIDs.Add(transaction.Id);
                    }
                }
                if (batch.Transactions.Count == 0)
                {
                    this.Cursor = Cursors.Arrow;
                    MessageBox.Show("No selected claims can be submitted");
                }
                else
                {
                    if (longList.Count > 0)
                    {
                        String str = "";
                        for (int index = 0; index < longList.Count; ++index)
                        {
                            if (index != 0)
                                str = str + ", ";
                            String TransID = str;
                            long num4 = longList[index];
                            String text = num4.ToString();
                            str = TransID + text;
                        }
                        MessageBox.Show("The following transactions cannot be submitted due to status or duplicate claim number: \n\n" + str);
                    }
                    this.saveAndExportBatch(batch, true);
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Writes the batch text to a file and, unless local, zips it to the chosen name and sends
        /// it. Returns false if the dialog is cancelled, sending fails or anything in the
        /// write-and-save block throws. Only after the file is written, and sent when not local,
        /// are the batch and its transactions marked Submitted, saved and shown.
        /// </summary>
        private bool saveAndExportBatch(hLinkBatch batch, bool local)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            String path = "";
            String str = "";
            if (this.curType == NORMETOAdmin.CadType.Hlink)
            {
                saveFileDialog.Filter = "Zip File(*.zip)|*.zip";
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return false;
                str = batch.getBatchString();
                // H-Link writes plain text beside the chosen zip path by swapping the extension,
                // so "batch1.zip" becomes "batch1.txt"; the zip itself is made later from this
                // file.
                path = saveFileDialog.FileName.Substring(0, saveFileDialog.FileName.LastIndexOf(".")) + ".txt";
            }
            // OHIP and MHSAL always save locally. Their file name is "H", then a month letter, a
            // facility number or provider ULI, and a three-digit sequence, and it is offered as
            // the dialog's default name.
            if (this.curType == NORMETOAdmin.CadType.Ohip || this.curType == NORMETOAdmin.CadType.Mhsal)
            {
                local = true;
                // Both OHIP and MHSAL batches are handled through the OHIP batch type here, and
                // the settings through the OHIP base segment.
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch OhipBatch = (normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBatch)batch;
                normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBaseSegment OhipBaseSegment = (normeto.libs.Canadian_Claim_Integrations.Ontario.OhipBaseSegment)this.settings;
                path = "H" + hLink_Summary.getMonthChar().ToString();
                if (!String.IsNullOrEmpty(OhipBaseSegment.MXml))
                    OhipBaseSegment.get_Mxml(this.locid);
                if (this.curType == NORMETOAdmin.CadType.Ohip)
                    str = OhipBatch.getBatchStringOHIP(this.admin);
                if (this.curType == NORMETOAdmin.CadType.Mhsal)
                    str = ((normeto.libs.Canadian_Claim_Integrations.Manitoba.MhsalBatch)OhipBatch).getBatchStringMHSAL(this.admin);
                // An empty settings facility number means the provider ULI from settings names the
                // file. Otherwise the first transaction's facility number is used, or its own ULI
                // when that is empty. Transactions[0] exists because both callers export only
                // batches holding at least one transaction.
                if (OhipBaseSegment.FacilityNum == "")
                    path += OhipBaseSegment.ProviderULI;
                else if (OhipBatch.Transactions[0].BaseSegment.FacilityNum != "")
                    path += OhipBatch.Transactions[0].BaseSegment.FacilityNum;
                else
                    path += OhipBatch.Transactions[0].BaseSegment.ProviderULI;
                // The sequence wraps after 999 back to 1, so BatchID 41 gives "042" and BatchID
                // 999 gives "001".
                int num = OhipBaseSegment.BatchID + 1;
                if (num > 999)
                    num = 1;
                path = path + "." + this.leadZeros(num.ToString(), 3);
                saveFileDialog.AddExtension = true;
                saveFileDialog.FileName = path;
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return false;
                path = saveFileDialog.FileName;
                // The new BatchID is stored and saved only after the user confirms the dialog, so
                // cancelling leaves the sequence unchanged.
                OhipBaseSegment.BatchID = num;
                this.admin.saveCanadaSettings(this.curType, (hLinkBaseSegment)OhipBaseSegment, false);
            }
            try
            {
                StreamWriter streamWriter = new StreamWriter(path);
                streamWriter.Write(str);
                streamWriter.Close();
                // The plain text file is zipped to the dialog's name, then deleted before
                // sendBatch uploads the zip. If sending fails, false is returned and the batch and
                // transactions keep their earlier status, while the zip stays on disk.
                if (!local)
                {
                    NORMETOAdmin.zipFiles(new String[] { path }, saveFileDialog.FileName, (String)null, (BackgroundWorker)null);
                    System.IO.File.Delete(path);
                    if (!this.sendBatch(saveFileDialog.FileName))
                    {
                        MessageBox.Show("Could not send batch.  Please try again later.");
                        return false;
                    }
                }
                MessageBox.Show("File saved.");
                // Statuses are set in memory before each save; a failed transaction save only
                // shows a message, and the loop continues.
                batch.Status = hLinkBatch.BatchStatus.Submitted;
                foreach (hLinkTransaction transaction in batch.Transactions)
                {
                    transaction.Status = hLinkTransaction.TransStatus.Submitted;
                    if (!this.admin.saveCanadaTrans(this.curType, transaction, transaction.BaseSegment.Locid))
                        MessageBox.Show("Could not save transaction #: " + transaction.Id.ToString());
                }
                // The batch goes to the head of batches whatever the database save's outcome, then
                // redrawLV refreshes the display.
                this.batches.Insert(0, batch);
                if (!this.admin.saveCanadaBatch(this.curType, batch, this.locid))
                    MessageBox.Show("Could not save batch to database.");
                this.redrawLV();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not write file");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the loaded batches with those in the picked date range for the current type and
        /// location, then redraws the batch list.
        /// </summary>
        private void btnBatchUseDtRange_Click(object sender, EventArgs e)
        {
            this.batches = this.admin.getCanadaBatches(this.dtBatchRangeStart.Value, this.dtBatchRangeEnd.Value, this.curType, this.locid);
            this.reDrawBatch();
        }

        /// <summary>
        /// Left-pads t with zeros to FidLength characters, so ("7", 3) gives "007"; strings already
        /// that long or longer come back unchanged.
        /// </summary>
        public String leadZeros(String t, int FidLength)
        {
            String str = "";
            for (int length = t.Length; length < FidLength; ++length)
                str += "0";
            return str + t;
        }

        /// <summary>
        /// Maps the current month to a letter counting up from 'A' (65), so January is 'A' and
        /// December is 'L'.
        /// </summary>
        private static char getMonthChar()
        {
            int month = DateTime.Today.Month;
            return (char)(65 + (month - 1));
        }

        /// <summary>
        /// Imports schedule-code files from a chosen folder on a BackgroundWorker, with the control
        /// disabled and a small progress window shown until the worker completes. The progress bar
        /// is the window's only control, which bw_ProgressChanged relies on when it reads
        /// Controls[0].
        /// </summary>
        private void btnImportFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;
            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;
            this.dataFolder = folderBrowserDialog.SelectedPath;
            this.progressForm = new Form();
            this.progressForm.StartPosition = FormStartPosition.CenterScreen;
            this.progressForm.Text = "Importing...";
            ProgressBar progressBar = new ProgressBar();
            progressBar.Size = new Size(300, 30);
            this.progressForm.Size = new Size(380, 110);
            this.progressForm.Controls.Add((Control)progressBar);
            progressBar.Location = new Point(20, 20);
            this.progressForm.Show();
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(this.bw_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            backgroundWorker.RunWorkerAsync();
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ((ProgressBar)this.progressForm.Controls[0]).Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after the import finishes. It reloads each combo box that has a matching entry in
        /// selections, then re-enables the control and closes the progress window. The loop runs up
        /// to the enum count inclusive, and the bounds checks keep it inside combos and selections.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int length = Enum.GetValues(typeof(hLinkBatch.ScheduleCode.CodeTypes)).Length;
            for (int index = 0; index <= length; ++index)
            {
                if (index < this.combos.Length && index < this.selections.Length && this.combos[index] != null)
                    this.loadComboBox(this.combos[index], this.selections[index]);
            }
            this.Enabled = true;
            this.progressForm.Close();
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Worker entry point; the folder comes from dataFolder, which is set before
        /// RunWorkerAsync.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.importScheduleFiles(this.dataFolder, (BackgroundWorker)sender);
        }

        /// <summary>
        /// For each code type numbered 1 through the enum's value count, reads the file named in
        /// dataFileNames at that index and parses each line into a schedule code. It keeps the
        /// codes that pass the date filter. Diagnosis codes (index 2) go to the diag-code table
        /// after a prompt; every other type replaces its selections entry and is saved through
        /// admin.
        /// </summary>
        private void importScheduleFiles(String dataFolder, BackgroundWorker bw)
        {
            int length = Enum.GetValues(typeof(hLinkBatch.ScheduleCode.CodeTypes)).Length;
            for (int index = 1; index <= length; ++index)
            {
                // Progress is the share of types reached, so with 7 types the third reports 3 *
                // 100 / 7 = 42.
                bw.ReportProgress(index * 100 / length);
                using (StreamReader streamReader = new StreamReader(dataFolder + "\\" + this.dataFileNames[index]))
                {
                    // Answering No skips the diagnosis file; continue leaves the using block, so
                    // the reader is still disposed.
                    if (index == 2)
                    {
                        DialogResult dialogResult = MessageBox.Show("Would you like to import the H-Link diagnosis codes?", "Import Diag Codes", MessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.No)
                            continue;
                    }
                    List<hLinkBatch.ScheduleCode> codesList = new List<hLinkBatch.ScheduleCode>();
                    while (!streamReader.EndOfStream)
                    {
                        // The index is cast straight to CodeTypes, so file slot numbers must match
                        // the enum values. getSchedCode returns null for types it has no layout
                        // for, and those lines are dropped.
                        hLinkBatch.ScheduleCode schedCode = this.getSchedCode(streamReader.ReadLine(), (hLinkBatch.ScheduleCode.CodeTypes)index);
                        if (schedCode == null)
                            continue;
                        // At index 7, a line that repeats the previous code is a continuation. Its
                        // description is appended to the last kept entry after a space instead of
                        // becoming a new entry, and it can only merge with a code that passed the
                        // filter.
                        if (index == 7 && codesList.Count > 0 && schedCode.Code == codesList[codesList.Count - 1].Code)
                        {
                            hLinkBatch.ScheduleCode lastCode = codesList[codesList.Count - 1];
                            lastCode.Description = lastCode.Description + " " + schedCode.Description;
                            continue;
                        }
                        // A code is kept when it has no effective dates at all (both MinValue), or
                        // when its start is before the dtpStartYear value and its end is after the
                        // dtpEndYear value.
                        if (schedCode.EffectiveStart == DateTime.MinValue && schedCode.EffectiveEnd == DateTime.MinValue || schedCode.EffectiveStart < this.dtpStartYear.Value && schedCode.EffectiveEnd > this.dtpEndYear.Value)
                            codesList.Add(schedCode);
                    }
                    // Diagnosis codes are not stored in selections or saved as schedule codes.
                    if (index == 2)
                    {
                        this.addHlinkDiagCodes(codesList);
                        continue;
                    }
                    hLinkBatch.ScheduleCode[] scheduleCodeArray = codesList.ToArray();
                    streamReader.Close();
                    // A type index past the end of selections is still saved through admin, just
                    // not loaded into memory.
                    if (index < this.selections.Length && scheduleCodeArray != null)
                        this.selections[index] = scheduleCodeArray;
                    this.admin.saveCanadaCodes(scheduleCodeArray, (hLinkBatch.ScheduleCode.CodeTypes)index);
                }
            }
        }

        /// <summary>
        /// Adds each imported diagnosis code to the diag-code table. Unknown codes are created as
        /// searchable ICD-9 entries, and known ones are overwritten only if the user agrees in a
        /// per-code prompt. Codes that fail to save are gathered into one message shown at the end.
        /// </summary>
        private void addHlinkDiagCodes(List<hLinkBatch.ScheduleCode> codesList)
        {
            String text = "";
            for (int index = 0; index < codesList.Count; ++index)
            {
                DiagCode diagCode = this.admin.getDiagCode(codesList[index].Code);
                if (diagCode == null)
                {
                    diagCode = new DiagCode(codesList[index].Code, codesList[index].Description, true, true, "", DiagCode.diagType.icd9);
                    if (!this.admin.createDiagCode(diagCode))
                    {
                        // The header line is added only before the first failure.
                        if (text == "")
                            text += "The following diag codes could not be saved:\r\n\r\n";
                        text = text + codesList[index].Code + " - " + codesList[index].Description + "\r\n";
                    }
                }
                else
                {
                    // The prompt shows the stored code and description above the imported ones.
                    String str = "Would you like to replace diag code:\r\n\r\n";
                    String new_cat = str + diagCode.code + " - " + diagCode.diag + "\r\n\r\n";
                    String text1 = new_cat + "with this one?\r\n\r\n";
                    String text2 = text1 + codesList[index].Code + " - " + codesList[index].Description + "\r\n";
                    if (MessageBox.Show(text2, "Replace Diag Code", MessageBoxButtons.YesNo) == DialogResult.No)
                        continue;
                    diagCode.code = codesList[index].Code;
                    diagCode.diag = codesList[index].Description;
                    diagCode.search = true;
                    // rslip is set when the code starts with "V" or the description starts with
                    // "3"; otherwise it keeps its stored value rather than being cleared.
                    if (codesList[index].Code.StartsWith("V") || codesList[index].Description.StartsWith("3"))
                        diagCode.rslip = true;
                    // xml is reset to empty on every replacement.
                    diagCode.xml = "";
                    if (!this.admin.updateDiagCode(diagCode))
                    {
                        if (text == "")
                            text += "The following diag codes could not be saved:\r\n\r\n";
                        text = text + codesList[index].Code + " - " + codesList[index].Description + "\r\n";
                    }
                }
            }
            if (text != "")
                MessageBox.Show(text);
        }

        /// <summary>
        /// Slices one fixed-width line into a code, a description and two 8-character fields at
        /// fixed positions per type. For example, a health service line takes its code from
        /// characters 0-5 and its description from 6-35. Code and description are trimmed, but the
        /// 8-character fields are not, and types without those fields pass empty strings. A line
        /// shorter than its type's last offset makes Substring throw ArgumentOutOfRangeException,
        /// which nothing here catches.
        /// </summary>
        private hLinkBatch.ScheduleCode getSchedCode(String p, hLinkBatch.ScheduleCode.CodeTypes type)
        {
            String code = "";
            String description = "";
            String text1 = "";
            String text2 = "";
            String principle = "N";
            String identifier1 = "";
            String identifier2 = "";
            String identifier3 = "";
            switch (type)
            {
                case hLinkBatch.ScheduleCode.CodeTypes.PhysicianUli:
                    code = p.Substring(0, 30).Trim();
                    description = p.Substring(30).Trim();
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.ServicingCode:
                    code = p.Substring(0, 6).Trim();
                    description = p.Substring(6, 60).Trim();
                    text1 = p.Substring(61, 8);
                    text2 = p.Substring(69, 8);
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.HealthServiceCodes:
                    code = p.Substring(0, 6).Trim();
                    description = p.Substring(6, 30).Trim();
                    text1 = p.Substring(41, 8);
                    text2 = p.Substring(49, 8);
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.CityName:
                    code = p.Substring(0, 4).Trim();
                    description = p.Substring(4, 30).Trim();
                    text1 = p.Substring(34, 8);
                    text2 = p.Substring(42, 8);
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.DiagCodes:
                    code = p.Substring(0, 4).Trim();
                    description = p.Substring(4, 60).Trim();
                    text1 = p.Substring(64, 8);
                    text2 = p.Substring(72, 8);
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.SubmittingProvider:
                    code = p.Substring(0, 5).Trim();
                    description = p.Substring(9).Trim();
                    break;
                case hLinkBatch.ScheduleCode.CodeTypes.FacilityNumbers:
                    code = p.Substring(0, 7).Trim();
                    description = p.Substring(7, 76).Trim();
                    principle = p.Substring(83, 1);
                    identifier1 = p.Substring(84, 1);
                    identifier2 = p.Substring(85, 6);
                    identifier3 = p.Substring(91, 6);
                    text1 = p.Substring(99, 8);
                    text2 = p.Substring(107, 8);
                    break;
                // Types without a layout return null, and importScheduleFiles skips those lines.
                default:
                    return (hLinkBatch.ScheduleCode)null;
            }
            return new hLinkBatch.ScheduleCode(type, code, description, text1, text2);
        }

        /// <summary>
        /// Replaces the combo's items with the codes; with DisplayMember empty, the combo shows
        /// each item's ToString text. The width is then fitted to the longest text.
        /// </summary>
        private void loadComboBox(ComboBox combo, hLinkBatch.ScheduleCode[] codes)
        {
            combo.Items.Clear();
            combo.ValueMember = "Code";
            combo.DisplayMember = "";
            combo.Items.AddRange((object[])codes);
            NORMETOAdmin.AdjustComboWidthToText(combo);
        }

        /// <summary>
        /// Downloads claim result archives, unzips each from rootDir\hLink\results into that
        /// folder, and reads every extracted file as a result file.
        /// </summary>
        private void btnImportResult_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            String[] strArray = this.downloadClaimResults();
            for (int index1 = 0; index1 < strArray.Length; ++index1)
            {
                foreach (String szFile in NORMETOAdmin.unZipFiles(NORMETOAdmin.rootDir + "\\hLink\\results\\" + strArray[index1], NORMETOAdmin.rootDir + "\\hLink\\results", (String)null, true, false, (BackgroundWorker)null))
                    this.ReadResultFile(szFile);
            }
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Reads one result file picked by the user, skipping the download and unzip step.
        /// </summary>
        private void btn_ImportResultFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            String fileName = openFileDialog.FileName;
            this.ReadResultFile(fileName);
        }

        /// <summary>
        /// Parses a result file, drops results already loaded, saves the new ones, then applies
        /// each to transactions matching its claim number and action code. With automatic
        /// remittance on, applied results with a positive assessed amount post payments onto copies
        /// of invoices that have an insurer balance. Those copies are written back together after
        /// all results are applied.
        /// </summary>
        private void ReadResultFile(String file)
        {
            Invoice[] insBalInvoices = NORMETOAdmin.Admin.getAllPatsWithInsBalanceCanada(this.curType);
            int cadInsid = NORMETOAdmin.Admin.getCADInsid(this.curType);
            List<Invoice> invoiceList = new List<Invoice>();
            hLinkResult[] hlResults = hLinkResult.gethLinkResults(file);
            List<hLinkResult> hLinkResultList = new List<hLinkResult>();
            // A result counts as already loaded when its claim number, tag number, action code and
            // status all match one in results; only the others are kept.
            foreach (hLinkResult hLinkResult in hlResults)
            {
                bool flag = false;
                for (int index = 0; index < this.results.Count; ++index)
                {
                    if (hLinkResult.ClaimNumber == this.results[index].ClaimNumber && hLinkResult.TransTagNumber == this.results[index].TransTagNumber && (hLinkResult.TransActionCode == this.results[index].TransActionCode && hLinkResult.getTransStatus() == this.results[index].getTransStatus()))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    hLinkResultList.Add(hLinkResult);
            }
            hlResults = hLinkResultList.ToArray();
            if (hlResults.Length == 0)
                return;
            // If saving fails, nothing is applied to transactions or invoices.
            if (!this.admin.saveCanadaResults(hlResults, this.locid))
            {
                MessageBox.Show("Could not save results from file: " + file);
            }
            else
            {
                for (int index1 = 0; index1 < hlResults.Length; ++index1)
                {
                    for (int index2 = 0; index2 < this.transactions.Count; ++index2)
                    {
                        if (hlResults[index1].ClaimNumber == this.transactions[index2].getClaimNumber() && hlResults[index1].getTransActionCode() == this.transactions[index2].ActionCode)
                        {
                            if (this.settings.AutomaticRemittance && hlResults[index1].getTransStatus() == hLinkTransaction.TransStatus.Applied && hlResults[index1].AssessedAmount > 0L)
                            {
                                int result;
                                // The chart number is parsed as the invoice number to match. A
                                // non-numeric one skips remittance for this result, but the status
                                // update below still happens.
                                if (int.TryParse(this.transactions[index2].BaseSegment.ChartNumber, out result))
                                {
                                    Invoice invoiceToUpdate = ((IEnumerable<Invoice>)insBalInvoices).FirstOrDefault<Invoice>((Func<Invoice, bool>)(inv => inv.invoice == result));
                                    if (invoiceToUpdate != null)
                                    {
                                        // Each invoice is copied once into invoiceList, so several
                                        // results on the same invoice add their payments to one
                                        // copy.
                                        Invoice invoiceToSave = ((IEnumerable<Invoice>)invoiceList).FirstOrDefault<Invoice>((Func<Invoice, bool>)(i => i.invoice == invoiceToUpdate.invoice));
                                        if (invoiceToSave == null)
                                        {
                                            invoiceToSave = invoiceToUpdate.copy();
                                            invoiceList.Add(invoiceToSave);
                                        }
                                        foreach (Trans transaction1 in invoiceToSave.trans)
                                        {
                                            // A payment is added for each invoice line sent to
                                            // H-Link under this transaction's Id. It is built from
                                            // the negated insurance balance of that line and dated
                                            // at the assessment date. The payment's ins_bal is
                                            // added to the copy's ins_balance, then addPay records
                                            // it.
                                            if (transaction1.SentToHlink && transaction1.HlinkId == this.transactions[index2].Id)
                                            {
                                                long num = transaction1.ins_bal;
                                                String text = "Payment for Claim #" + hlResults[index1].ClaimNumber;
                                                TransP transaction2 = new TransP(0, new DateTime?(hlResults[index1].AssessmentDate), invoiceToUpdate.invoice, 0L, -num, cadInsid, 21, CNIcomponent.makexml(text, "a"), ((NORMETOObject)invoiceToUpdate).locid, 0);
                                                invoiceToSave.ins_balance += transaction2.ins_bal;
                                                invoiceToSave.addPay(transaction2);
                                            }
                                        }
                                    }
                                }
                            }
                            // Status and explanation come from the result whether or not
                            // remittance ran; the list row is refreshed only if the save succeeds.
                            this.transactions[index2].Status = hlResults[index1].getTransStatus();
                            this.transactions[index2].Explanation = hlResults[index1].getExplanations();
                            if (this.admin.saveCanadaTrans(this.curType, this.transactions[index2], this.transactions[index2].BaseSegment.Locid))
                                this.addTransToLV(this.transactions[index2], (EventArgs)null);
                        }
                    }
                    // Each new result goes to the head of results and lvResults, with a hidden
                    // index of 0 to match that position.
                    this.results.Insert(0, hlResults[index1]);
                    this.lvResults.Items.Insert(0, this.getResultLVI(hlResults[index1], 0));
                }
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Updated Invoices:");
                foreach (Invoice invoice in invoiceList)
                {
                    // Each changed copy is saved against the original invoice from the earlier
                    // load.
                    Invoice dt = ((IEnumerable<Invoice>)insBalInvoices).FirstOrDefault<Invoice>((Func<Invoice, bool>)(i => i.invoice == invoice.invoice));
                    NORMETOAdmin.Admin.updateInvoice(invoice, dt);
                    stringBuilder.AppendLine(invoice.invoice.ToString());
                }
                // The count message shows even when it is zero. Only when invoices were updated is
                // the list of their numbers written to a file under rootDir\Canada_ClaimResults,
                // named with the current time, and then opened.
                MessageBox.Show(invoiceList.Count.ToString() + " Invoices Updated");
                if (invoiceList.Count <= 0)
                    return;
                if (!Directory.Exists(NORMETOAdmin.rootDir + "\\Canada_ClaimResults"))
                    Directory.CreateDirectory(NORMETOAdmin.rootDir + "\\Canada_ClaimResults");
                String str = NORMETOAdmin.rootDir + "\\Canada_ClaimResults\\RemittanceInvoices_" + DateTime.Now.ToString("MM-dd-yyyy hh_mm_ss");
                System.IO.File.WriteAllText(str, stringBuilder.ToString());
                System.IO.File.Open(str, FileMode.Open);
            }
        }

        /// <summary>
        /// Builds a row whose hidden index is the current item count, the position an appended row
        /// would take.
        /// </summary>
        private ListViewItem getResultLVI(hLinkResult result)
        {
            return this.getResultLVI(result, this.lvResults.Items.Count);
        }

        /// <summary>
        /// Builds a results row from the transaction ID, action type, status text, assessment date,
        /// assessed amount and explanations, with index as the last value. getSelectedResult parses
        /// the subitem at Columns.Count, so index is read back only while the view has one column
        /// fewer than the strings here.
        /// </summary>
        private ListViewItem getResultLVI(hLinkResult result, int index)
        {
            String typeFromCode = hLinkTransaction.getActionTypeFromCode(result.TransActionCode);
            String text = "Applied";
            // Status text defaults to "Applied" and becomes "Held" for "H" or "Refused" for "R". A
            // second action of "R" adds " (Reversed)", giving for example "Applied (Reversed)".
            if (result.ResultAction == "H")
                text = "Held";
            else if (result.ResultAction == "R")
                text = "Refused";
            if (result.ResultAction2 == "R")
                text += " (Reversed)";
            String str1 = NORMETOAdmin.displayMoney(result.AssessedAmount, false);
            String str2 = NORMETOAdmin.displayMoney(result.ClaimedAmount, false);
            return new ListViewItem(new String[7]
      {
        result.getTransID(),
        typeFromCode,
        text,
        result.AssessmentDate.ToShortDateString(),
        str1,
        result.getExplanations(),
        index.ToString()
      });
        }
    }
}
