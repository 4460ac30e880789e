/*
 * Handles a set of record-page events: it syncs the controls when the page comes to the top,
 * refreshes the problem, allergy, medication and family-history lists, and writes prescription and
 * contact-lens values into the page's XML strings. It also moves a medical record to another
 * patient or date and uploads EHR and CCD documents on a background worker. Several fields carry
 * state between methods. `uploadInfo` and `uploadStatus` link `uploadDoc`, `bw_DoWork2` and
 * `bw_RunWorkerCompleted`. `editCLxml` and `currentCLtab` link the contact-lens option handlers
 * and `checkForAutoFill`. The `updating_med` flag guards `updateMedication`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using CNI_Interface = normeto.libs.CNI_Interface;
using DORSAREN;
using DrugRXHelper;
using File = normeto.libs.File;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// Returns without touching any control while `Utilities.recPage_edit_mode` is set;
        /// otherwise it re-applies the page's state (`readOnly`, `complete`, `editDate`,
        /// `endDateTime`) to the header controls and restores the z-order of tabs and buttons.
        /// </summary>
        private void top_click(object sender, EventArgs e)
        {
            if (!Utilities.recPage_edit_mode)
            {
                // `setDoctor` runs only on the first call after the page stops being on top,
                // because `onTop` is set to true further down and stays true on later clicks.
                if (!this.onTop)
                {
                    this.setDoctor(this.empid);
                }

                // The complete checkbox is editable only on a writable page whose create-record
                // button is hidden.
                mcsCompleteCB.Enabled = !this.readOnly && !this.btnCreateMedRec.Visible;
                mcsCompleteCB.Checked = this.complete;
                mrEndDateTimeCB.Enabled = !this.readOnly;
                mrEndDateTimePicker.Enabled = !this.readOnly;

                mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(this.editDate, "MM/dd/yyyy h:mm tt");
                // The handler is detached so that setting `Checked` here does not run
                // `mrEndDateTimeCB_CheckedChanged`. The next line also overrides the picker's
                // `Enabled` set above: it is enabled only when an end time exists.
                mrEndDateTimeCB.CheckedChanged -= new System.EventHandler(this.mrEndDateTimeCB_CheckedChanged);
                mrEndDateTimeCB.Checked = mrEndDateTimePicker.Enabled = this.endDateTime != null;
                mrEndDateTimeCB.CheckedChanged += new System.EventHandler(this.mrEndDateTimeCB_CheckedChanged);
                // Same detach-and-reattach pattern for the picker, so loading a value does not
                // count as a user change.
                mrEndDateTimePicker.ValueChanged -= new System.EventHandler(this.mrEndDateTimePicker_ValueChanged);
                // With no stored end the picker defaults to start plus 15 minutes; for example an
                // `editDate` of 9:00 AM shows 9:15 AM.
                if (this.endDateTime != null) mrEndDateTimePicker.Value = this.endDateTime.Value;
                else if (this.editDate != null) mrEndDateTimePicker.Value = this.editDate.Value.AddMinutes(15); //default to 15 mins.
                mrEndDateTimePicker.ValueChanged += new System.EventHandler(this.mrEndDateTimePicker_ValueChanged);

                this.onTop = true;
                this.providerCmbBx.Enabled = !this.readOnly;

                this.tabControl2.Refresh();
                this.tabControl1.BringToFront();
                this.btnAddAddendum.Visible = false;
                this.btnCreateMedRec.BringToFront();
                // The group of buttons is raised only when `button21` is visible; the visibility
                // of that one button stands for the whole group.
                if (button21.Visible)
                {
                    button21.BringToFront();
                    button22.BringToFront();
                    button9.BringToFront();
                    button10.BringToFront();
                    button11.BringToFront();
                    btnShiftF8.BringToFront();
                }
                // `listView2` is shown only when `menuItem21` exists and is checked.
                if (this.menuItem21 != null && this.menuItem21.Checked)
                {
                    this.listView2.Visible = true;
                    this.listView2.BringToFront();
                }
                if (this.cspanel != null) this.cspanel.BringToFront();
            }
        }

        /// <summary>
        /// The sender's parent must be an `admin_pu` popup (the cast throws otherwise); its
        /// `textBox1` text becomes the selected contact-lens tab title and the popup is closed.
        /// </summary>
        private void updateCLname(object sender, EventArgs e)
        {
            admin_pu ap = (admin_pu)((Control)sender).Parent;
            tcCL.SelectedTab.Text = ap.textBox1.Text;
            ap.Close();
        }

        /// <summary>
        /// Looks up the layout chosen by `i1`/`i2` in the XML and numbers every layout cell that
        /// does not start with `^`. At the first cell in a row whose source or destination name
        /// matches `field.type`, it writes `field.text` under the key `count*2 + eye_offset + 1`.
        /// For example, the third counted cell (`count` 2) gives key `"5"` for OD and `"6"` for OS.
        /// The `break` leaves only the inner loop, so later rows are still scanned.
        /// </summary>
        private string updateCLRX(string xml, CLTransferField field)
        {
            int index1 = CNIcomponent.getIntFromXML(xml, "i1");
            int index2 = CNIcomponent.getIntFromXML(xml, "i2");
            // Indexes above 3 are shifted down by one before use, so `i2` = 5 selects
            // `clrx[i1][4]`.
            if (index2 > 3) index2--;

            string[][] layout = MedComp.clrx[index1][index2];
            int count = -1;
            int eye_offset = 0;
            // OD and OS values sit in adjacent numbered keys: OD takes the odd key of each pair,
            // OS the even one.
            if (!field.od)
            {
                eye_offset = 1;
            }
            for (int i = 0; i < layout.Length; i++)
            {
                for (int j = 0; j < layout[i].Length; j++)
                {
                    //skip ^ entries. these are copy_to fields.
                    if (!layout[i][j].StartsWith("^"))
                    {
                        count++;
                        string btype = layout[i][j];
                        //remove indicators for numberic only and required fields.
                        if (btype.StartsWith("%") || btype.StartsWith("!") || btype.StartsWith("#") || btype.StartsWith("&"))
                        {
                            btype = btype.Substring(1);
                        }
                        // Names are normalized to upper case with underscores, so `"base curve"`
                        // compares as `"BASE_CURVE"`.
                        string source_btype = btype.ToUpper().Trim().Replace(' ', '_');
                        string destination_btype = btype.ToUpper().Trim().Replace(' ', '_');
                        // A `$` cell names two keys separated by `/`; for example `"$A/B"` gives
                        // source `"A"` and destination `"B"`. These are used as written, without
                        // the upper-casing applied above. Any `%`, `!`, `#` or `&` prefix has
                        // already been stripped before this check.
                        if (btype.StartsWith("$"))
                        {
                            string[] names = btype.Substring(1).Split('/');
                            source_btype = names[0];
                            destination_btype = names[1];
                        }
                        
                        if (source_btype.Equals(field.type))
                        {
                            xml = CNIcomponent.updateXML(xml, ((count * 2) + eye_offset + 1).ToString(), field.text);
                            break;
                        }
                        else if (destination_btype.Equals(field.type))
                        {
                            xml = CNIcomponent.updateXML(xml, ((count * 2) + eye_offset + 1).ToString(), field.text);
                            break;
                        }
                    }
                }
            }
            // Whether or not a layout cell matched, the value is also stored under a named key
            // such as `OD_<type>` or `OS_<type>`.
            xml = CNIcomponent.updateXML(xml, (field.od) ? "OD_" + field.type : "OS_" + field.type, field.text);
            return xml;
        }

        /// <summary>
        /// Loads the account's problems, records the view in the audit log, and hands the list to
        /// the control that `getMedCompControl(-100)` returns, which must be a `ProblemGridField`.
        /// Nothing is added when the list is null or empty.
        /// </summary>
        private void updateProblemList(object sender, EventArgs e)
        {
            AuditLog_RecordAction.AddWrapper recordAction = null;

            List<problemWrapper> problems = problemWrapper.retrieveProblemsFromDatabase(acctid,ref recordAction);
            AuditLog_RecordAction.convertAndAdd(recordAction, NORMETOAdmin.DataActionType.View, "Displaying Problems in Problem Grids");
            if (problems != null && problems.Count > 0)
            {
                Control problemControl = getMedCompControl(-100);
                if (problemControl != null) ((Callaren.ProblemGridField)problemControl).addProblems(problems);
            }
            // Other parts of the page are notified only after the page has loaded and when a
            // sender is given, so a call with a null sender just refreshes the grid.
            if (this.page_loaded && sender != null) this.clinicalD_TextChanged("problem", null, null);
        }
        /// <summary>
        /// For every drug-allergy field whose `default_page` is not -1, the method looks for its
        /// ListView on each tab, clears it and refills it from the database for `acctid`.
        /// </summary>
        public void updateDrugAllergy(object sender, DrugAllergyUpdatedEventArgs e)
        {
            if (this.fields != null)
            {
                for (int i = 0; i < this.fields.Length; i++)
                {
                    if (this.fields[i].type.Equals(Field.FieldType.Type12_DrugAllergy) && !this.fields[i].default_page.Equals(-1))
                    {
                        for (int j = 0; j < this.tabControl1.TabCount; j++)
                        {
                            ListView lv = (ListView)this.findControl(this.fields[i].FieldID, j, null, null, null);
                            if (lv != null)
                            {
                                lv.Items.Clear();
                                drugallergyWrapper.populateListView(lv, this.acctid);
                            }
                        }
                    }
                }
            }
            if (this.page_loaded && sender != null) this.clinicalD_TextChanged("allergy", null, null);
        }
        /// <summary>
        /// The order carried by the event is saved first so that the reload below includes it.
        /// Internal medications and external ones are then merged into one list, and every
        /// medication ListView (fields with `default_page` not -1) is rebuilt from that list.
        /// </summary>
        public void updateDrugList(object sender, OrderUpdatedEventArgs e)
        {
            if (e != null && e.orderWrap != null) e.orderWrap.save(e.dataViewType, false);
            List<orderWrapper> lOrderwrap = new List<orderWrapper>();
            AuditLog_RecordAction.AddWrapper recordAction = null;
            List<orderWrapper> im = orderWrapper.retrieveMedicationsFromDatabase(acctid,ref recordAction);
            // `recordAction` is passed by ref to both loads and logged after each one.
            AuditLog_RecordAction.convertAndAdd2(recordAction, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            lOrderwrap.AddRange(im);
            List<orderWrapper> ex = this.admin.getMedicationsExternal(acctid,ref recordAction);
            AuditLog_RecordAction.convertAndAdd2(recordAction, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            lOrderwrap.AddRange(ex);
            for (int i = 0; i < this.fields.Length; i++)
            {
                if (this.fields[i].type.Equals(Field.FieldType.Type13_Medication) && !this.fields[i].default_page.Equals(-1))
                {
                    for (int j = 0; j < this.tabControl1.TabCount; j++)
                    {
                        ListView lv = (ListView)this.findControl(this.fields[i].FieldID, j, null, null, null);
                        if (lv != null)
                        {
                            bool show = true;
                            // The ListView's `Tag` must hold a list of at least two buttons.
                            // `show` is false while the second button reads "Show All".
                            List<Button> lb = lv.Tag as List<Button>;
                            show = (lb[1].Text != "Show All");
                            lv.Items.Clear();
                            lv.Columns.Clear();
                            normeto.libs.orderWrapper.populateMedicationListView(lv, lOrderwrap, show);
                            // The second button is highlighted only when internal medications
                            // exist; otherwise it takes the first button's colors and its
                            // visual-style background.
                            if (im.Count > 0)
                            {
                                lb[1].BackColor = Color.ForestGreen;
                                lb[1].ForeColor = Color.White;
                            }
                            else
                            {
                                lb[1].BackColor = lb[0].BackColor;
                                lb[1].ForeColor = lb[0].ForeColor;
                                lb[1].UseVisualStyleBackColor = true;
                            }
                        }
                    }
                }
            }
            if (this.page_loaded && sender != null) this.clinicalD_TextChanged("med", null, null);
        }

        /// <summary>
        /// Refills every family-history ListView (fields with `default_page` not -1) on each tab.
        /// When the event arguments are not `FamilyHistoryUpdatedEventArgs.Empty`, it uses the
        /// history they carry and keeps it in `Tag`. Otherwise it reloads from the patient record
        /// and clears `Tag`.
        /// </summary>
        private void updateFamilyHistory(object sender, FamilyHistoryUpdatedEventArgs e)
        {
            AuditLog_RecordAction.AddWrapper recordAction = null;

            if (this.fields != null)
            {
                for (int i = 0; i < this.fields.Length; i++)
                {
                    if (this.fields[i].type.Equals(Field.FieldType.Type20_FamilyHx) && !this.fields[i].default_page.Equals(-1))
                    {
                        for (int j = 0; j < this.tabControl1.TabCount; j++)
                        {
                            ListView lv = (ListView)this.findControl(this.fields[i].FieldID, j, null, null, null);
                            if (lv != null)
                            {
                                if (e != FamilyHistoryUpdatedEventArgs.Empty)
                                {
                                    FamilyHistory.PopulateListView(this.acctid, readOnly, lv, e.FamilyHistory, e.alAddWrapMcArr);
                                    lv.Tag = e.FamilyHistory;
                                }
                                else
                                {
                                    FamilyHistory.PopulateListView(lv, this.getPat(out recordAction), this.admin, readOnly, comps);
                                    lv.Tag = null;
                                }
                                // Only updates raised by a `recPage_FamilyHistory` sender set the
                                // `save` flag of that tab's `names` entry.
                                if (sender is recPage_FamilyHistory)
                                {
                                    this.names[j].save = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Prescription and Order functionality
        /// <summary>
        /// The `updating_med` flag makes any call that arrives while another is running return at
        /// once. Accepts a `BasicOrder` wrapping a `MedicationOrder` or a bare `MedicationOrder`;
        /// any other sender is treated as a cleared slot.
        /// </summary>
        private void updateMedication(object o, EventArgs e)
        {
            if (!this.updating_med)
            {
                this.updating_med = true;
                MedicationOrder ord = null;
                if (o is BasicOrder)
                {
                    BasicOrder bo = (BasicOrder)o;
                    ord = (MedicationOrder)bo.Item;
                }
                else if (o is MedicationOrder)
                {
                    ord = (MedicationOrder)o;
                }

                if (ord == null)
                {
                    // Each drug slot uses three controls with IDs `43+5n` (drug), `44+5n`
                    // (directions) and `45+5n` (fill), plus the XML key `drugf<n>`. For `drugnum`
                    // 2 these are 53, 54, 55 and `"drugf2"`.
                    this.drug_med_xml = CNIcomponent.updateXML(this.drug_med_xml, "drugf" + this.drugnum, null);
                    NORMETOTextBox tb = (NORMETOTextBox)this.findControl(43 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    tb.setDataObject("");
                    tb = (NORMETOTextBox)this.findControl(44 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    tb.setDataObject("");
                    tb = (NORMETOTextBox)this.findControl(45 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    tb.setDataObject("");
                    this.setDrugReadOnly(this.drugnum, true);
                }
                else
                {
                    Medication drug = ord.Drug;
                    this.drug_med_xml = CNIcomponent.updateXML(this.drug_med_xml, "drugf" + this.drugnum, NORMETOAdmin.XmlSerializeToString(ord));
                    Control c = this.findControl(43 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    // The allergy-check handler is detached while the drug text is set. The
                    // explicit checks below then run once, after all three fields are filled.
                    c.TextChanged -= this.checkDrugAllergyInterHandler;
                    ((NORMETOTextBox)c).setDataObject(ord);
                    c.Text = drug.ToString();
                    c.TextChanged += this.checkDrugAllergyInterHandler;
                    Control direction = this.findControl(44 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    ((NORMETOTextBox)direction).setDataObject(ord);
                    direction.Text = medicationWrapper.directionString(ord);
                    Control fill = this.findControl(45 + (5 * this.drugnum), 0, null, this.tp_drug, null);
                    ((NORMETOTextBox)fill).setDataObject(ord);
                    fill.Text = medicationWrapper.fillString(ord);
                    this.setDrugReadOnly(this.drugnum, true);
                    this.checkDrugAllergyInter(c, null);
                    this.checkDrugDrugInter(c, null);
                    if (this.page_loaded) this.clinicalD_TextChanged("med", null, null);
                }
                this.updating_med = false;
            }
        }
        #endregion

        /// <summary>
        /// The sender is a patient id in string form; `Int32.Parse` throws if it is not numeric.
        /// </summary>
        private void updateMedRecAcctid(object sender, EventArgs e)
        {
            int i = Int32.Parse((string)sender);
            updateMedRecInfo(i, null);
        }
        /// <summary>
        /// Runs `button9_Click` first; the sender must be the new `DateTime`, and -1 keeps the
        /// current patient.
        /// </summary>
        private void updateMedRecDate(object sender,EventArgs e)
        {
            this.button9_Click(null,null);
            DateTime dt = (DateTime)sender;
            updateMedRecInfo(-1, dt);
        }

        /// <summary>
        /// Moves the record at (`acctid`, `editDate`) to another patient (`patientId` &gt; 0)
        /// and/or to a new date. The end time keeps the original duration: a 9:00–9:30 record moved
        /// to 14:00 ends at 14:30. An end time is computed only when a new date is given, the end
        /// checkbox is checked and the end is after the start.
        /// </summary>
        private void updateMedRecInfo(int patientId, DateTime? new_date)
        {
            DateTime? startDateTime = DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
            DateTime? endDateTime = null;
            if (startDateTime != null && new_date != null && mrEndDateTimeCB.Checked && 
                mrEndDateTimePicker.Value >= DateTime.MinValue && mrEndDateTimePicker.Value <= DateTime.MaxValue &&
                mrEndDateTimePicker.Value > startDateTime.Value)
            {
                endDateTime = new_date.Value.Add(mrEndDateTimePicker.Value - startDateTime.Value);
            }
            AuditLog_RecordAction.AddWrapper recordAction = null;
            // A negative `patientId` checks the current patient; a null `new_date` checks the
            // start date currently shown.
            int checkAcctid = (patientId < 0) ? acctid : patientId;
            DateTime? checkDate = (new_date != null) ? new_date : startDateTime;
            // If the target patient and date already hold a record or an RX record, the method
            // shows a message and returns before anything is changed.
            if (admin.getMedComp(checkAcctid, checkDate, ref recordAction) != null)
            {
                MessageBox.Show("This patient already has a medical record on this date.");
                return;
            }
            if (admin.getMedCompRX(checkAcctid, checkDate, ref recordAction) != null)
            {
                MessageBox.Show("This patient already has a medical record RX on this date.");
                return;
            }
            admin.updateMCInfo(acctid, editDate, patientId, new_date, endDateTime);
            admin.updateMCRXInfo(acctid, editDate, patientId, new_date, endDateTime);
            this.noSave = true;

            string pname = this.getPatName(out recordAction);
            // The whole calendar day of the original record (00:00:00.000 to 23:59:59.999) is
            // passed to the file task, together with the old and new patient and date.
            DateTime sdate = new DateTime(this.editDate.Value.Year, this.editDate.Value.Month, this.editDate.Value.Day, 0, 0, 0, 0);
            DateTime edate = new DateTime(this.editDate.Value.Year, this.editDate.Value.Month, this.editDate.Value.Day, 23, 59, 59, 999);
            int? newAcctid = null;
            string newPatName = null;
            // The new account and name are filled in only for a patient change; a date-only move
            // passes nulls.
            if (patientId > 0)
            {
                newAcctid = patientId;
                newPatName = NORMETOAdmin.Admin.getPatientName(newAcctid.Value, ref recordAction);
            }
            File.Task.TaskData td = new File.Task.TaskData(false, this.acctid, pname, sdate, edate, newAcctid, newPatName, new_date, null);
            new File.Task().runTask(td);
            // The migration dialog appears only when the file task returned migration entries.
            if (ValneVo.NotNullOrEmpty(td.FileMigrationWrapList))
            {
                Callaren.recPage_ehrFile_migration dlg = new Callaren.recPage_ehrFile_migration(acctid, patientId, editDate, new_date, td.FileMigrationWrapList);
                dlg.ShowDialog();
            }
            // A `NORMETOException` from `closeMP` is written to the log and not shown to the user.
            try
            {
                admin.closeMP();
            }
            catch (normeto.libs.NORMETOException ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
        }


        private void updateSPname(object sender, EventArgs e)
        {
            admin_pu ap = (admin_pu)((Control)sender).Parent;
            tcSP.SelectedTab.Text = ap.textBox1.Text;
            ap.Close();
        }

        /// <summary>
        /// Builds a throwaway `recPage` for the given account and date to upload its EHR.
        /// `mainPage_win.current` is null while the constructor runs and is restored before the
        /// upload starts. The page is disposed by the `using` block.
        /// </summary>
        public static void uploadEHR(normeto.libs.NORMETOAdmin admin, int acctid, bool noprompts, DateTime? date)
        {
            mainPage_win mp = mainPage_win.current;
            mainPage_win.current = null;
            using (recPage p = new recPage(null, null, admin, acctid, date))
            {
                mainPage_win.current = mp;
                p.uploadEHR(noprompts);
            }
        }

        /// <summary>
        /// Unless `noprompts` is set, a patient with no portal id must first complete the
        /// `WebAuthGet` dialog; Cancel aborts before any PDF is made.
        /// </summary>
        private void uploadEHR(bool noprompts)
        {
            if (!noprompts && string.IsNullOrEmpty(this.pat.getValue(Patient.pfields.patient_portal_id)))
            {
                Callaren.WebAuthGet wag = new Callaren.WebAuthGet(this.admin, this.acctid);
                if (DialogResult.Cancel == wag.ShowDialog()) return;
            }

            string h = this.createEHRPDF();
            this.admin.addUserLog(33, 6, this.mrStartDateTimeTB.Text, (short)2, this.acctid);

            this.Cursor = Cursors.WaitCursor;
            UploadInfo info = new UploadInfo();
            info.fileLocation = h;
            info.description = "Electronic Health Record " + this.mrStartDateTimeTB.Text;
            // The provider is `empid` when the page has been brought to the top, otherwise
            // `oempid`.
            info.empid = (this.onTop) ? this.empid : this.oempid;
            info.locid = this.admin.locid;
            // `uploadDoc` returns once the worker has started, so the wait cursor is cleared
            // before the upload finishes.
            this.uploadDoc(new UploadInfo[] { info }, noprompts);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Stores the array in the `uploadInfo` field that the worker reads, then starts the upload
        /// on a `BackgroundWorker`. When `hidden` is true, no completion handler is attached and no
        /// result message appears.
        /// </summary>
        private void uploadDoc(UploadInfo[] uploadInfo, bool hidden)
        {
            this.uploadInfo = uploadInfo;
            BackgroundWorker bw = new BackgroundWorker();

            bw.DoWork += new DoWorkEventHandler(bw_DoWork2);
            if (!hidden) bw.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Runs on the worker thread. `uploadStatus` counts successful uploads and is set to -1 at
        /// the first failure, which also skips the remaining files. With two files where the second
        /// fails, the result is -1 even though one file was sent.
        /// </summary>
        void bw_DoWork2(object sender, DoWorkEventArgs e)
        {
            uploadStatus = 0;
            for (int i = 0; i < this.uploadInfo.Length; i++)
            {
                int dockey = -1;
                if (admin.uploadWebFiles((BackgroundWorker)sender, acctid, this.uploadInfo[i].fileLocation,
                    this.uploadInfo[i].description, DateTime.Today, this.uploadInfo[i].empid, this.uploadInfo[i].locid, ref dockey))
                {
                    uploadStatus++;
                }
                else
                {
                    uploadStatus = -1;
                    return;
                }
            }
        }
        /// <summary>
        /// A positive `uploadStatus` reports the count; 0 (empty array) or -1 reports failure.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (uploadStatus > 0) CustomMessageBox.ShowBox("File Uploaded", "Medical Record Files Uploaded " + uploadStatus.ToString(), new string[] { "OK" });
            else CustomMessageBox.ShowBox("File Uploaded Failed", "Medical Record Failed.  Try Again.", new string[] { "OK" });
        }
        /// <summary>
        /// Requires a primary doctor and saves the page before building the CCD. The CCD is written
        /// as XML to `rootDir\temp\ContinuityOfCare.xml`, transformed to HTML with the embedded
        /// `cda` stylesheet, and both files are uploaded. The files keep the same names, so each
        /// run overwrites the previous ones.
        /// </summary>
        private void uploadCCDandHTML()
        {
            Employee emp = this.getEmp();
            if (emp == null)
            {
                MessageBox.Show("You must select a Primary Doctor for this Patient, " +
                    "before you can generate a valid CCD file.");
                return;
            }

            this.save();
            this.Cursor = Cursors.WaitCursor;
            AuditLog_RecordAction.AddWrapper recordAction = null;

            ccdWrapper cw = ccdWrapper_R21.Load(this.acctid, emp, ref recordAction);
            
            
            string file = NORMETOAdmin.rootDir + @"\temp\ContinuityOfCare.xml";
            // The temp folder is created if it does not exist, so the first write cannot fail for
            // lack of the folder.
            if (!System.IO.Directory.Exists(NORMETOAdmin.rootDir + @"\temp")) System.IO.Directory.CreateDirectory(NORMETOAdmin.rootDir + @"\temp");
            AuditLog_RecordAction.AddWrapper recordAction1 = null;
            normeto.libs.NORMETOAdmin.Serialize2(cw.getCCDClinicalSummary(ref recordAction1), file);

            // The clinical summary is built a second time for the in-memory transform;
            // `recordAction1` is passed to both calls.
            string xmlString = NORMETOAdmin.Serialize2<CCD_SDTC.POCD_MT000040ClinicalDocument>(cw.getCCDClinicalSummary(ref recordAction1));
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(EHR_Import_Export.Properties.Resources.cda));
            System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();
            // `XsltSettings.TrustedXslt` turns on the XSLT `document()` function and embedded
            // scripts for this stylesheet, and the `XmlUrlResolver` resolves any external
            // references.
            transform.Load(reader, System.Xml.Xsl.XsltSettings.TrustedXslt, new System.Xml.XmlUrlResolver());
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.IO.StringReader sreader = new System.IO.StringReader(xmlString);
            System.Xml.XmlReader xreader = System.Xml.XmlReader.Create(sreader);
            transform.Transform(xreader, null, sw);
            sreader.Close();
            sw.Close();
            string html_file = normeto.libs.NORMETOAdmin.rootDir + @"\temp\ContinuityOfCare.html";
            System.IO.File.WriteAllText(html_file, sw.ToString());

            this.admin.addUserLog(33, 6,
                "CCD and HTML", (short)2, this.acctid);

            UploadInfo[] info = new UploadInfo[2];
            info[0] = new UploadInfo();
            info[1] = new UploadInfo();
            info[0].fileLocation = file;
            info[1].fileLocation = html_file;
            info[0].description = "Continuity of Care Doc";
            info[1].description = "Continuity of Care Doc viewable";
            AuditLog_RecordAction.AddWrapper recordAction2 = null;
            // The provider and location come from the patient's most recent record; with no record
            // they stay at `UploadInfo`'s defaults.
            MedComp mc = admin.getLastMedComp(acctid, null, ref recordAction2);
            if (mc != null)
            {
                info[0].empid = mc.empid;
                info[1].empid = mc.empid;
                info[0].locid = mc.locid;
                info[1].locid = mc.locid;
            }
            this.uploadDoc(info, false);
            this.Cursor = Cursors.Default;
            AuditLog_RecordAction.convertAndAdd2(recordAction, NORMETOAdmin.DataActionType.Export, "Copying", "in CCD to file");
        }


        /// <summary>
        /// Radio buttons raise this event both when checked and when unchecked, so only the newly
        /// checked button runs it. The six option flags are stored in the tab's XML under
        /// `CL&lt;currentCLtab&gt;`. Any flag set shows the inventory search button and hides both
        /// panels, and the lens view is then redrawn.
        /// </summary>
        private void useABBConcise_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                String s = normeto.libs.CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab);
                // A tab with no stored XML starts from an empty string, so the flags create a new
                // entry.
                if (s == null) {
                    s = "";
                }
                s = normeto.libs.CNIcomponent.updateXML(s, "abb", this.useABBConcise.Checked);
                s = normeto.libs.CNIcomponent.updateXML(s, "div", this.useDiv.Checked);
                s = normeto.libs.CNIcomponent.updateXML(s, "wis", this.useWIS.Checked);
                s = normeto.libs.CNIcomponent.updateXML(s, "ogp", this.useOGP.Checked);
                s = normeto.libs.CNIcomponent.updateXML(s, "edr", this.useEdr.Checked);
                s = normeto.libs.CNIcomponent.updateXML(s, "clx", this.useCLX.Checked);
                this.editCLxml = normeto.libs.CNIcomponent.updateXML(this.editCLxml, "CL" + this.currentCLtab, s);
                bool abled = (this.useABBConcise.Checked || this.useDiv.Checked || this.useWIS.Checked || this.useOGP.Checked || this.useEdr.Checked || this.useCLX.Checked);
                this.btnSearchInven.Visible = abled;
                this.panel1.Visible = !abled;
                this.panel2.Visible = !abled;

                this.reDrawCL(null, null);
            }
        }

        /// <summary>
        /// Unchecking saves the edited RX and tries a catalog auto-fill; checking records the
        /// option flags through the shared handler.
        /// </summary>
        private void useCrystalRX_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.useCrystalRX.Checked)
            {
                this.saveEditCLRX(true);
                this.checkForAutoFill();
            }
            else this.useABBConcise_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Runs only after the page has loaded, and only when the tab's XML has a manufacturer for
        /// either eye. For each eye it builds a search from the stored values and queries the
        /// catalog of the current type. It acts only when exactly one product matches.
        /// </summary>
        private void checkForAutoFill()
        {
            if (!this.page_loaded) return;
            string s = CNIcomponent.getStrFromXML(this.editCLxml, "CL" + this.currentCLtab.ToString());
            CLProduct.ProductType t = this.getCatalogType();

            if (
                !string.IsNullOrEmpty(s) && 
                (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(s, "OD_MANUFACTURER")) ||
                        !string.IsNullOrEmpty(CNIcomponent.getStrFromXML(s, "OS_MANUFACTURER")))
                )
            {
                for (int eyeInt = 0; eyeInt < 2; eyeInt++)
                {
                    CLProduct p = new CLProduct();
                    searchEventArgs.eyeType eyeValue = searchEventArgs.eyeType.OD;
                    if (eyeInt == 1) eyeValue = searchEventArgs.eyeType.OS;
                    string upc = "";
                    // The stored UPC is read from the sub-XML whose key is the eye name followed
                    // by the lower-cased catalog type name.
                    string mxml = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + t.ToString().ToLower());
                    if (!String.IsNullOrEmpty(mxml))
                    {
                        upc = CNIcomponent.getStrFromXML(mxml, "UPC");
                        if (upc == null) upc = "";
                    }
                    // Only the nine listed fields are copied; any other enum value, or an empty
                    // stored value, leaves that product field unset.
                    foreach (CLProduct.listvals lv in Enum.GetValues(typeof(CLProduct.listvals)))
                    {
                        string val = "";
                        if (lv == CLProduct.listvals.Manufacturer)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_MANUFACTURER");
                        else if (lv == CLProduct.listvals.Series)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_SERIES");
                        else if (lv == CLProduct.listvals.Power)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_SPHERE");
                        else if (lv == CLProduct.listvals.Cylinder)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_CYLINDER");
                        else if (lv == CLProduct.listvals.Axis)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_AXIS");
                        else if (lv == CLProduct.listvals.Add)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_ADD");
                        else if (lv == CLProduct.listvals.BC)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_BASE_CURVE");
                        else if (lv == CLProduct.listvals.DIAM)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_DIAMETER");
                        else if (lv == CLProduct.listvals.Tint)
                            val = CNIcomponent.getStrFromXML(s, eyeValue.ToString() + "_TINT");

                        if (!String.IsNullOrEmpty(val))
                        {
                            p.setVal(lv, val);
                        }
                    }
                    CLProduct[] prods = admin.getCLProduct(t, p);
                    if (prods != null && prods.Length > 0)
                    {
                        if (prods.Length == 1)
                        {
                            int clicked = 0;
                            // With no stored UPC, or one equal to the match, the product is
                            // applied without asking. A different UPC asks first, and choosing the
                            // second button ("Cancel") leaves the eye unchanged.
                            if (!String.IsNullOrEmpty(upc) &&
                                !prods[0].upc.Equals(upc))
                            {
                                clicked = CustomMessageBox.ShowBox("Default RX " + eyeValue.ToString() + " does not match catalog",
                                   eyeValue.ToString() + " Item within Catalog does not match catalog.  Would you like to change the item?", new string[] { "Switch To New", "Cancel" }, 2);
                            }
                            if (clicked != 2) this.setCLProduct(new searchEventArgs(eyeValue, t, this.Tag), prods[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The WIS option shares the same flag-recording logic as the other contact-lens options.
        /// </summary>
        private void useWIS_CheckedChanged(object sender, EventArgs e)
        {
            this.useABBConcise_CheckedChanged(sender, e);
        }

        private void waterMarkTextBox2_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
