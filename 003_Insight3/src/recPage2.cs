/*
 * Keeps a patient medical-record page in step with database data and exports it. Refresh handlers
 * reload problems, drug allergies, medications and family history. Each of them, apart from the
 * problem grid, fills the list view of every matching field on each tab. The allergy, medication
 * and problem handlers then raise clinicalD_TextChanged when the page is loaded and the call came
 * with a sender. Other methods move a record to another patient or date. They also upload a PDF or
 * CCD/HTML pair, passing the file list through the shared uploadInfo and uploadStatus fields to a
 * worker. Others store contact-lens option flags as XML or write an INI-style exam file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_Interface;
using Insight3;
using Callaren;
using System.Linq;
using File = System.IO.File;

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        #region Member Variables


        #endregion Member Variables

        /// <summary>
        /// Reloads the account's problems and hands them to the problem grid; the audit wrapper
        /// filled by the retrieval is logged as a query before the grid is touched. A null sender
        /// refreshes without raising the clinical text change.
        /// </summary>
        private void updateProblemList(object sender, EventArgs e)
        {
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            List<problemWrapper> pwList = problemWrapper.retrieveProblemsFromDatabase(acctid, out auditWrapper);
            AuditLog_RecordAction.convertAndAdd(auditWrapper,
                NORMETOAdmin.DataActionType.Query
                , "Displaying Problems in Problem Grids"
                , null);

            // A null or empty result is not pushed, so rows already in the grid stay as they are.
            if (pwList != null && pwList.Count > 0)
            {
                // Looks the grid up by field ID; if no such control exists on the page, nothing is
                // shown.
                var p = getMedCompControl(MedComp.FID_PROBLEM_GRID);
                if (p != null)
                    ((ProblemGridField)p).addProblems(pwList);
            }
            if (page_loaded && sender != null)
                clinicalD_TextChanged("problem", null, null);
        }

        /// <summary>
        /// Only drug-allergy fields whose default page is not -1 are refreshed. Every tab is
        /// searched for each field, so a field placed on several tabs gets each of its list views
        /// cleared and refilled from the database for acctid.
        /// </summary>
        public void updateDrugAllergy(object sender, DrugAllergyUpdatedEventArgs e)
        {
            if (fields != null)
            {
                for (int j = 0; j < fields.Length; ++j)
                    if (fields[j].type.Equals(Field.FieldType.drugallergy) && fields[j].default_page != -1)
                    {
                        for (int i = 0; i < tabControl1.TabCount; ++i)
                        {
                            ListView tmp = (ListView)findControl(fields[j].FieldID, i);
                            if (tmp != null)
                            {
                                tmp.Items.Clear();
                                drugallergyWrapper.populateListView(tmp, acctid);
                            }
                        }
                    }
            }

            // A null sender lets callers refresh without signalling a clinical data change.
            if (page_loaded && sender != null)
                clinicalD_TextChanged("allergy", null, null);
        }

        /// <summary>
        /// Returns at once on a disposed or disposing form because every step below touches
        /// controls.
        /// </summary>
        public void updateDrugList(object sender, OrderUpdatedEventArgs e)
        {
            if (this.IsDisposed || this.Disposing)
                return;

            // An order carried by the event is saved first, so the database reload that follows
            // already contains it.
            if (e != null && e.orderWrap != null)
                e.orderWrap.save(e.dataViewType, false);

            // Holds in-house prescriptions first and external medications after them; both lists
            // feed every medication list view.
            List<orderWrapper> owTotal = new List<orderWrapper>();
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            List<orderWrapper> owlistRX = orderWrapper.retrieveMedicationsFromDatabase(acctid, out auditWrapper);
            AuditLog_RecordAction.convertAndAdd2(auditWrapper,
                    NORMETOAdmin.DataActionType.Query
                    , "Displaying"
                    , "in list");

            owTotal.AddRange(owlistRX);

            // next get external prescriptions
            List<orderWrapper> owlistExternal = admin.getMedicationsExternal(acctid, out auditWrapper);
            AuditLog_RecordAction.convertAndAdd2(auditWrapper,
                    NORMETOAdmin.DataActionType.Query
                    , "Displaying"
                    , "in list");

            owTotal.AddRange(owlistExternal);

            if (NORMETOArray.NotNullOrEmpty(this.fields))
            {
                for (int j = 0; j < fields.Length; ++j)
                    if (fields[j].type.Equals(Field.FieldType.drughistlist) && fields[j].default_page != -1)
                    {
                        for (int i = 0; i < tabControl1.TabCount ; ++i)
                        {
                            ListView tmp = (ListView)findControl(fields[j].FieldID, i);
                            // Only list views whose Tag holds a List<Button> are refreshed, since
                            // the toggle button at index 1 decides what is shown.
                            if (tmp != null && tmp.Tag != null && tmp.Tag is List<Button>)
                            {
                                bool inclCLMList = true;

                                List<Button> buttons = tmp.Tag as List<Button>;
                                // inclCLMList is true unless button 1 reads exactly "Show All".
                                inclCLMList = buttons[1].Text != "Show All";

                                tmp.Items.Clear();
                                // Columns are cleared too, so populateMedicationListView rebuilds
                                // the header as well as the rows.
                                tmp.Columns.Clear();
                                orderWrapper.populateMedicationListView(tmp, owTotal, inclCLMList);

                                // The highlight depends only on in-house prescriptions. With
                                // external medications alone, button 1 takes button 0's colours
                                // and visual style again.
                                if (owlistRX.Count > 0)
                                {
                                    buttons[1].BackColor = Color.ForestGreen;
                                    buttons[1].ForeColor = Color.White;
                                } else
                                {
                                    buttons[1].BackColor = buttons[0].BackColor;
                                    buttons[1].ForeColor = buttons[0].ForeColor;
                                    buttons[1].UseVisualStyleBackColor = true;
                                }
                            }
                        }
                    }
            }

            if (page_loaded && sender != null)
                clinicalD_TextChanged("med", null, null);
        }

        /// <summary>
        /// Refreshes every family-history list view on every tab. Data comes from the event when it
        /// carries any, otherwise from the patient record.
        /// </summary>
        private void updateFamilyHistory(object sender, FamilyHistoryUpdatedEventArgs e)
        {
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            
            if (fields != null)
            {
                for (int j = 0; j < fields.Length; ++j)
                    if (fields[j].type.Equals(Field.FieldType.familyHistory) && fields[j].default_page != -1)
                    {
                        for (int i = 0; i < tabControl1.TabCount; ++i)
                        {
                            ListView tmp = (ListView)findControl(fields[j].FieldID, i);
                            if (tmp != null)
                            {
                                // A non-Empty event supplies the history and the audit wrappers
                                // directly, and the history is kept in Tag for later use.
                                if (e != FamilyHistoryUpdatedEventArgs.Empty)
                                {
                                    FamilyHistory.PopulateListView(acctid, readOnly, readOnlyNum, tmp, e.FamilyHistory, e.alAddWrapMcArr);
                                    tmp.Tag = e.FamilyHistory;
                                }
                                else
                                {
                                    // With Empty arguments the view is rebuilt from getPat and the
                                    // component list, and Tag is cleared so no stale event data
                                    // remains.
                                    FamilyHistory.PopulateListView(tmp, getPat(out auditWrapper), admin, readOnly, readOnlyNum, comps);
                                    tmp.Tag = null;
                                }

                                // Changes coming from the family-history editor mark tab i for
                                // saving; names is indexed by the same tab index as the loop.
                                if (sender is recPage_FamilyHistory)
                                {
                                    names[i].save = true;
                                }
                            }
                        }
                    }
            }

        }

        /// <summary>
        /// Fills one drug slot (drugnum) from an order. The updating_med flag makes a nested call
        /// that arrives while this runs do nothing.
        /// </summary>
        private void updateMedication(object o, System.EventArgs e)
        {
            if (!updating_med)
            {
                updating_med = true;

                MedicationOrder m = null;

                // A BasicOrder contributes its Item; any other object type leaves m null and
                // clears the slot.
                if (o is BasicOrder)
                {
                    BasicOrder b = (BasicOrder)o;

                    m = (MedicationOrder)b.Item;
                }
                else if (o is MedicationOrder)
                {
                    m = (MedicationOrder)o;
                }

                if (m == null)
                {
                    // Clears the slot's "drugf"+drugnum entry, then empties its three boxes. The
                    // boxes are found by IDs 43, 44 and 45 plus 5 per slot, so slot 2 uses 53, 54
                    // and 55.
                    drug_med_xml = CNIcomponent.updateXML(drug_med_xml, "drugf" + drugnum, (string)null);

                    ((NORMETOTextBox)findControl(43 + 5 * drugnum, 0, null, tp_drug)).setDataObject(string.Empty);
                    ((NORMETOTextBox)findControl(44 + 5 * drugnum, 0, null, tp_drug)).setDataObject(string.Empty);
                    ((NORMETOTextBox)findControl(45 + 5 * drugnum, 0, null, tp_drug)).setDataObject(string.Empty);

                    setDrugReadOnly(drugnum, true);
                }
                else
                {
                    Medication drug = m.Drug;

                    // Stores the serialized order under the slot key so the XML matches what the
                    // boxes display.
                    drug_med_xml = CNIcomponent.updateXML(drug_med_xml, "drugf" + drugnum, NORMETOAdmin.XmlSerializeToString(m));

                    Control t1 = findControl(43 + 5 * drugnum, 0, null, tp_drug);
                    // The allergy handler is detached while the drug name is written, so the text
                    // change alone does not run the check. The check is run once explicitly after
                    // all three boxes are set.
                    t1.TextChanged -= checkDrugAllergyInterHandler;
                    ((NORMETOTextBox)t1).setDataObject(m);
                    t1.Text = drug.ToString();
                    t1.TextChanged += checkDrugAllergyInterHandler;

                    Control t2 = findControl(44 + 5 * drugnum, 0, null, tp_drug);
                    ((NORMETOTextBox)t2).setDataObject(m);
                    t2.Text = medicationWrapper.directionString(m);

                    Control t3 = findControl(45 + 5 * drugnum, 0, null, tp_drug);
                    ((NORMETOTextBox)t3).setDataObject(m);
                    t3.Text = medicationWrapper.fillString(m);

                    // Both branches leave the slot read-only, whether it was just filled or
                    // cleared.
                    setDrugReadOnly(drugnum, true);
                    checkDrugAllergyInter(t1, null);
                    checkDrugDrugInter(t1, null);

                    // Only the fill path signals a clinical change; clearing a slot does not.
                    if (page_loaded)
                        clinicalD_TextChanged("med", null, null);
                }

                // Cleared here so later updates are processed again.
                updating_med = false;
            }
        }

        /// <summary>
        /// The sender is the target patient ID as a string; int.Parse throws on non-numeric text.
        /// The date stays null, so the record keeps its time.
        /// </summary>
        private void updateMedRecAcctid(object sender, EventArgs e)
        {
            int pid = int.Parse((string)sender);
            updateMedRecInfo(pid, null);
        }

        /// <summary>
        /// The sender is a boxed DateTime; -1 as the patient ID means the record stays with acctid.
        /// </summary>
        private void updateMedRecDate(object sender, EventArgs e)
        {
            DateTime new_date = (DateTime)sender;
            updateMedRecInfo(-1, new_date);
        }

        /// <summary>
        /// Moves the record being edited (editDate) to another patient, another date, or both. A
        /// negative patientId falls back to acctid, and a null new_date falls back to the start
        /// parsed from mrStartDateTimeTB.
        /// </summary>
        private void updateMedRecInfo(int patientId, DateTime? new_date)
        {
            DateTime? start = DateTimeHelpers.Parse(mrStartDateTimeTB.Text, "MM/dd/yyyy h:mm tt");
            DateTime? mrEndDateTime = null;
            // A new end time is computed only for a date move with the end checkbox set and an end
            // later than the start. It keeps the same duration: start 9:00, end 9:45, new date
            // 14:00 gives end 14:45.
            if (start != null && new_date != null && mrEndDateTimeCB.Checked && mrEndDateTimePicker.Value >= DateTime.MinValue && mrEndDateTimePicker.Value <= DateTime.MaxValue) {
                if (mrEndDateTimePicker.Value > (DateTime)start)
                    mrEndDateTime = new_date + (mrEndDateTimePicker.Value - (DateTime)start);
            }
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            // Both clash checks run before any update, so nothing changes when either finds an
            // existing record at the target patient and time.
            MedComp temp = admin.getMedComp(patientId < 0 ? acctid : patientId, new_date != null ? new_date : start, out auditWrapper);
            if (temp != null)
            {
                MessageBox.Show("This patient already has a medical record on this date.");
                return;
            }

            MedComp temp2 = admin.getMedCompRX(patientId < 0 ? acctid : patientId, new_date != null ? new_date : start, out auditWrapper);
            if (temp2 != null)
            {
                MessageBox.Show("This patient already has a medical record RX on this date.");
                return;
            }

            // Unlike the lookups above, these updates receive the raw patientId and new_date,
            // including -1 or null.
            admin.updateMCInfo(acctid, editDate, patientId, new_date, mrEndDateTime);
            admin.updateMCRXInfo(acctid, editDate, patientId, new_date, mrEndDateTime);


            noSave = true;
            string patientName = getPatName(out auditWrapper);

            // Spans the whole calendar day of editDate, from 00:00:00.000 to 23:59:59.999, for the
            // file task's search.
            DateTime dateStart = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, 0, 0, 0, 0);
            DateTime dateEnd = new DateTime(editDate.Value.Year, editDate.Value.Month, editDate.Value.Day, 23, 59, 59, 999);

            int? secondPatientID = null;
            string secondPatientName = null;

            // A second patient is passed only for a positive ID; 0 or -1 leaves it unset.
            if (patientId > 0)
            {
                secondPatientID = patientId;
                secondPatientName = NORMETOAdmin.Admin.getPatientName(secondPatientID.Value,
                    out auditWrapper);
            }

            normeto.libs.File.Task t = new normeto.libs.File.Task();
            normeto.libs.File.Task.TaskData tTaskData = new normeto.libs.File.Task.TaskData(false, (int?)acctid, patientName,
                dateStart, dateEnd, secondPatientID, secondPatientName, new_date, null);

            t.runTask(tTaskData);

            // When the task finds files to migrate, a modal dialog lists them before the page is
            // closed.
            if (ValneVo.NotNullOrEmpty(tTaskData.FileMigrationWrapList))
            {
                // *1)  tell them the patients files that are about to be imported/moved

                recPage_ehrFile_migration popup = new recPage_ehrFile_migration(
                        (int?)acctid, (int?)patientId, editDate, (DateTime?)new_date,
                        tTaskData.FileMigrationWrapList);

                popup.ShowDialog();
            }


            // Only a NORMETOException from closeMP is logged and swallowed; any other exception
            // propagates.
            try
            {
                admin.closeMP();
            }
            catch (NORMETOException ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// The sender's Parent is an admin_pu popup whose textBox1 text becomes the title of the
        /// selected tab in tcSP; the popup is closed afterwards.
        /// </summary>
        private void updateSPname(object sender, EventArgs e)
        {
            admin_pu ap = (admin_pu)((Control)sender).Parent;
            tcSP.SelectedTab.Text = ap.textBox1.Text;
            ap.Close();
        }

        #region Members

        /// <summary>  
        ///  Public method for upload EHR files outside this class
        /// </summary>  
        public static void uploadEHR(normeto.libs.NORMETOAdmin admin, int acctid, bool noprompts, DateTime? date, bool asyncUpload = true)
        {
            // Builds a temporary page for the account and date, runs the instance upload, and
            // disposes the page when that call returns.
            using (recPage mp = new recPage(null, null, null, acctid, date, true, 1))
                mp.uploadEHR(noprompts, asyncUpload);
        }

        private void uploadEHR(bool noprompts, bool async = true)
        {
            // The authorization dialog appears only when prompts are allowed and the patient's
            // Photo_Card_type is empty; Cancel returns before any PDF is created.
            if (!noprompts && String.IsNullOrEmpty(pat.getValue(Patient.pfields.Photo_Card_type)))
            {
                WebAuthGet wag = new WebAuthGet(admin, acctid);
                if (DialogResult.Cancel == wag.ShowDialog())
                    return;
            }

            string fileLocation = createEHRPDF();

            admin.addUserLog((int)SelectedTabsAndFieldIDs.MedicalRecords, (int)MedicalRecordsMenuItems.UploadtoPatientChart
                , mrStartDateTimeTB.Text, (Int16)UserLog.PrintType.OtherDocuments, acctid);

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            UploadInfo info = new UploadInfo();
            info.fileLocation = fileLocation;
            info.description = "Electronic Health Record " + mrStartDateTimeTB.Text;
            // Uses empid when onTop is set and oempid otherwise.
            info.empid = (onTop) ? empid : oempid;
            info.locid = admin.locid;

            uploadDoc(new UploadInfo[] { info }, noprompts, async);
            // In async mode this runs right after the worker starts, not after the upload ends.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// The files are handed over through the uploadInfo field, which bw_DoWork2 reads, not as a
        /// worker argument. hidden suppresses only the result message.
        /// </summary>
        private void uploadDoc(UploadInfo [] uploadInfo,  bool hidden, bool async = true)
        {
            this.uploadInfo = uploadInfo;

            if (async)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_DoWork2);
                if (!hidden)
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
            else
            {
                // The synchronous path calls the same handlers with null arguments; bw_DoWork2
                // checks its sender and the completion handler reads only uploadStatus.
                bw_DoWork2(null, null);
                if (!hidden)
                    bw_RunWorkerCompleted(null, null);
            }
        }

        /// <summary>
        /// uploadStatus counts successful uploads. The first failure sets it to -1 and stops, so
        /// later files are not attempted: with two files and the second failing, it ends at -1, not
        /// 1.
        /// </summary>
        private void bw_DoWork2(object sender, DoWorkEventArgs e)
        {
            uploadStatus = 0;
            BackgroundWorker bw = null;
            if (sender != null && sender is BackgroundWorker)
                bw = (BackgroundWorker)sender;

            for (int i = 0; i < this.uploadInfo.Length; ++i)
            {
                int myId = -1;
                // bw is null on the synchronous path; the new record ID returned in myId is not
                // used.
                if (admin.uploadWebFiles(bw, acctid, this.uploadInfo[i].fileLocation, this.uploadInfo[i].description, DateTime.Today,
                    this.uploadInfo[i].empid, this.uploadInfo[i].locid, out myId))
                {
                    ++uploadStatus;
                }
                else
                {
                    uploadStatus = -1;
                    return;
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so showing a dialog here is
        /// on the UI thread. A count of 0 (empty list) or -1 shows the failure text.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (uploadStatus > 0)
                CustomMessageBox.ShowBox("File Uploaded", "Medical Record Files Uploaded " + uploadStatus, new[] { "OK" }, 0);
            else
                CustomMessageBox.ShowBox("File Uploaded Failed", "Medical Record Failed.  Try Again.", new[] { "OK" }, 0);
        }

        #endregion Members

        /// <summary>
        /// Needs an employee from getEmp before anything is generated. It saves the page first so
        /// the summary reflects current edits, then writes the clinical summary as XML and as HTML
        /// under rootDir\temp and uploads both.
        /// </summary>
        private void uploadCCDandHTML()
        {
            Employee emp = getEmp();
            if (emp == null)
            {
                MessageBox.Show("You must select a Primary Doctor for this Patient, before you can generate a valid CCD file.");
                return;
            }

            save();

            this.Cursor = Cursors.WaitCursor;   
            AuditLog_RecordAction.AddWrapper auditWrapper = null;
            ccdWrapper ccdw = ccdWrapper_R21.Load(this.acctid, emp, out auditWrapper);

            string xmlLocation = NORMETOAdmin.rootDir + "\\temp\\ContinuityOfCare.xml";
            // The temp folder is created on demand; WriteAllText and Serialize2 would fail on a
            // missing directory.
            if (!Directory.Exists(NORMETOAdmin.rootDir + "\\temp"))
                Directory.CreateDirectory(NORMETOAdmin.rootDir + "\\temp");
            AuditLog_RecordAction.AddWrapper auditWrapper2 = null;
            NORMETOAdmin.Serialize2(ccdw.getCCDClinicalSummary(out auditWrapper2), xmlLocation);

            // The summary is built a second time here and serialized to a string, which feeds the
            // stylesheet transform.
            string xmlData = NORMETOAdmin.Serialize2<CCD_SDTC.POCD_MT000040ClinicalDocument>(ccdw.getCCDClinicalSummary(out auditWrapper2));
            
            XmlTextReader xml = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
            var myStyleSheet = new System.Xml.Xsl.XslCompiledTransform();
            // The stylesheet comes from the embedded cda resource; TrustedXslt turns on the
            // document() function and script blocks, and XmlUrlResolver resolves any external
            // references it uses.
            myStyleSheet.Load(xml, System.Xml.Xsl.XsltSettings.TrustedXslt, new System.Xml.XmlUrlResolver());

            // Create the output stream
            StringWriter swrittenoutput = new StringWriter();
            StringReader testReader = new StringReader(xmlData);
            var testRead = System.Xml.XmlReader.Create(testReader);

            myStyleSheet.Transform(testRead, null, swrittenoutput);
            testReader.Close();
            swrittenoutput.Close();

            string htmlLocation = NORMETOAdmin.rootDir + "\\temp\\ContinuityOfCare.html";
            // File here is the System.IO.File alias from the usings, since normeto.libs also has a
            // File type.
            File.WriteAllText(htmlLocation, swrittenoutput.ToString());

            admin.addUserLog((int)SelectedTabsAndFieldIDs.MedicalRecords, (int)MedicalRecordsMenuItems.UploadtoPatientChart
                , "CCD and HTML", (Int16)UserLog.PrintType.OtherDocuments, acctid);

            UploadInfo[] info = new UploadInfo[2];
            info[0] = new UploadInfo();
            info[1] = new UploadInfo();
            info[0].fileLocation = xmlLocation;  
            info[1].fileLocation = htmlLocation;
            info[0].description = "Continuity of Care Doc";
            info[1].description = "Continuity of Care Doc viewable";

            AuditLog_RecordAction.AddWrapper auditWrapper3 = null;
            // Both uploads take employee and location from the last medical record; without one
            // they keep UploadInfo's defaults.
            MedComp mc = admin.getLastMedComp(acctid, null, out auditWrapper3);
            if (mc != null)
            {
                info[0].empid = mc.empid;
                info[1].empid = mc.empid;
                info[0].locid = mc.locid;
                info[1].locid = mc.locid;
            }

            uploadDoc(info, false);
            this.Cursor = Cursors.Default;

            // Only the wrapper filled by ccdWrapper_R21.Load is logged here, as a Copy action.
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(auditWrapper
                        , NORMETOAdmin.DataActionType.Copy
                        , "Copying"
                        , "in CCD to file");
        }

        /// <summary>
        /// Shared by several option controls. Radio buttons raise CheckedChanged on both uncheck
        /// and check, so only the newly checked one acts. The current tab's "CL"+currentCLtab entry
        /// (for example CL2) gets all six flags rewritten and stored back.
        /// </summary>
        private void useABBConcise_CheckedChanged(object sender, EventArgs e)
        {
            if (((System.Windows.Forms.RadioButton)sender).Checked)
            {
                string currClData = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
                // A missing entry starts as an empty string, so updateXML builds a fresh one.
                if (currClData == null)
                {
                    currClData = "";
                }
                currClData = CNIcomponent.updateXML(currClData,
                    "abb", useABBConcise.Checked);
                currClData = CNIcomponent.updateXML(currClData,
                        "div", useDiv.Checked);
                currClData = CNIcomponent.updateXML(currClData,
                        "wis", useWIS.Checked);
                currClData = CNIcomponent.updateXML(currClData,
                        "ogp", useOGP.Checked);
                currClData = CNIcomponent.updateXML(currClData,
                        "edr", useEdr.Checked);
                currClData = CNIcomponent.updateXML(currClData,
                        "clx", useCLX.Checked);
                editCLxml = CNIcomponent.updateXML(editCLxml, "CL" + currentCLtab, currClData);

                // With any option set, the search button is shown and both panels are hidden; with
                // none set, the reverse. The view is then redrawn.
                bool newValue = useABBConcise.Checked || useDiv.Checked || useWIS.Checked || useOGP.Checked || useEdr.Checked || useCLX.Checked;

                btnSearchInven.Visible = newValue;
                panel1.Visible = !newValue;
                panel2.Visible = !newValue;

                reDrawCL(null, null);
            }
        }

        private void useCrystalRX_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking saves the current CL prescription and tries autofill; checking goes
            // through the shared option handler.
            if (!useCrystalRX.Checked)
            {
                saveEditCLRX(true);
                checkForAutoFill();
            }
            else
                useABBConcise_CheckedChanged(sender, e);
        }

        private void checkForAutoFill()
        {
            // Does nothing before page_loaded, so loading the page cannot trigger autofill.
            if (!page_loaded)
                return;

            string cl = CNIcomponent.getStrFromXML(editCLxml, "CL" + currentCLtab);
            normeto.libs.CLProduct.ProductType pt = getCatalogType();

            // Passes the current tab's CL XML, the catalog type, the setter callback and the
            // product lookup for MedComp to decide on autofill.
            MedComp.checkForAutoFill(cl, pt, setCLProduct, admin.getCLProduct);
        }

        private void useWIS_CheckedChanged(object sender, EventArgs e)
        {
            useABBConcise_CheckedChanged(sender, e);
        }

        private void waterMarkTextBox2_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds INI-style text between BEGIN and END with demographics, insurance, per-category
        /// counts and diagnosis lines, then writes it to a fixed file name under path. Returns true
        /// on success; any exception is logged and shown, and the method returns false.
        /// </summary>
        private bool writeEyeCorFile(string path)
        {
            try
            {
                AuditLog_RecordAction.AddWrapper auditWrapper;
                // getPat is called for its audit record; the lines below read the pat field.
                getPat(out auditWrapper);
                AuditLog_RecordAction.convertAndAdd(auditWrapper,
                    NORMETOAdmin.DataActionType.Copy
                    , "Copying Patient Demographics to EyeCor file");

                StringBuilder ini = new StringBuilder();
                ini.AppendLine("BEGIN");
                ini.Append("ID=").Append(pat.acctid).AppendLine();
                ini.Append("LName=").Append(pat.patient_last_name).AppendLine();
                ini.Append("FName=").Append(pat.patient_first_name).AppendLine();
                ini.Append("ExamDate=").Append(DateTime.Now.ToString("MM/dd/yyyy")).AppendLine();
                ini.Append("DOB=").Append(NORMETOAdmin.displayDate(pat.birthday)).AppendLine();
                ini.Append("Sex=").Append(pat.patient_sex).AppendLine();
                ini.Append("Address=").Append(pat.patient_address1).AppendLine();
                ini.Append("Address2=").Append(pat.patient_address2).AppendLine();
                ini.Append("City=").Append(pat.patient_city).AppendLine();
                ini.Append("State=").Append(pat.patient_state).AppendLine();
                ini.Append("ZipCode=").Append(pat.patient_zip).AppendLine();
                ini.Append("SSN=").Append(pat.ssn).AppendLine();
                ini.Append("phone_primary=").Append(pat.getPrefInfo(false, true)).AppendLine();
                ini.Append("phone_office=").Append(pat.patient_work_phone).AppendLine();
                ini.Append("phone_cell=").Append(pat.getValue(Patient.pfields.cellPhone)).AppendLine();
                ini.Append("marital_status=").Append(pat.getValue(Patient.pfields.marital_status)).AppendLine();
                // The primary and secondary insurance numbers come from the keys "aa" and "ba" and
                // feed both the name and the ID lines.
                int priIns = pat.getIntValue("aa");
                ini.Append("insurance_primary_name=").Append(getInsName(priIns)).AppendLine();
                ini.Append("insurance_primary_id=").Append(pat.getInsID(priIns)).AppendLine();
                int secIns = pat.getIntValue("ba");
                ini.Append("insurance_secondary_name=").Append(getInsName(secIns)).AppendLine();
                ini.Append("insurance_secondary_id=").Append(pat.getInsID(secIns)).AppendLine();
                ini.Append("occupation=").Append(pat.getValue(Patient.pfields.occupation)).AppendLine();


                // Takes the first RecForProc item in comboBox2 with the searched name; if none is
                // found, no category lines are written.
                RecForProc rfp = null;
                for (int i = 0; i < comboBox2.Items.Count; i++)
                {
                    if (comboBox2.Items[i] is RecForProc && "EyeCor".Equals(((RecForProc)comboBox2.Items[i]).name))
                    {
                        rfp = (RecForProc)comboBox2.Items[i];
                        break;
                    }
                }

                if (rfp != null)
                {
                    for (int i = 0; i < rfp.cats.Length; i++)
                    {
                        RFCat rfc = rfp.cats[i];
                        int counter = 0;

                        for (int j = 0; j < rfc.pairs.Length; j++)
                        {
                            Pair pair = rfc.pairs[j];
                            // Pairs pointing at a tab index at or beyond TabCount are skipped. A
                            // checked CheckBox, or any other control with non-empty text, adds one
                            // to the count.
                            if (pair.tab < tabControl1.TabCount)
                            {
                                Control c = findControl(pair.fid, pair.tab);
                                if (c != null)
                                {
                                    if (c is CheckBox)
                                    {
                                        if (((CheckBox)c).Checked)
                                        {
                                            counter++;
                                        }
                                    }
                                    else if (!c.Text.Equals(""))
                                    {
                                        counter++;
                                    }
                                }

                            }
                        }

                        // When no control counted, helper numbers 26, 28, 29, 30 and 31 instead
                        // consult prescribedMed, newDiagCode, establishDiagCode, noDiagCode and
                        // rxChanged, adding one on true.
                        EyeCorHelp temp = getECHelpFromName(rfc.name);
                        if (temp != null && counter == 0)
                        {
                            if (temp.num == 26)
                            {
                                if (prescribedMed())
                                {
                                    Logger.Write("EC:Prescribed Drug");
                                    counter++;
                                }
                            }
                            else if (temp.num == 28)
                            {
                                if (newDiagCode())
                                {
                                    Logger.Write("EC:New DiagCode");
                                    counter++;
                                }
                            }
                            else if (temp.num == 29)
                            {
                                if (establishDiagCode())
                                {
                                    Logger.Write("EC:Established DiagCode");
                                    counter++;
                                }
                            }
                            else if (temp.num == 30)
                            {
                                if (noDiagCode())
                                {
                                    Logger.Write("No Diag Code");
                                    counter++;
                                }
                            }
                            else if (temp.num == 31)
                            {
                                if (rxChanged())
                                {
                                    Logger.Write("RX Changed");
                                    counter++;
                                }
                            }
                        }
                        // Type 0 writes "label:count", for example "label:3" after three filled
                        // controls; type 1 writes the label alone; any other type writes the label
                        // followed by ":Y".
                        if (counter != 0)
                        {
                            if (temp != null)
                            {
                                if (temp.type == 0)
                                {
                                    ini.AppendLine(temp.label + ":" + counter);
                                }
                                else if (temp.type == 1)
                                {
                                    ini.AppendLine(temp.label);
                                }
                                else
                                    ini.AppendLine(temp.label + ":" + ((counter == 0) ? 'N' : 'Y'));
                            }
                        }
                        else
                        {
                            // Helper 36 with a zero count writes "Pat:NEW".
                            if (temp != null && temp.num == 36)
                                ini.AppendLine("Pat:NEW");
                        }
                    }
                }

                // Each row parsed from the record's diagnosis codes contributes its first column
                // as Dx1, Dx2 and so on.
                String diagcodes = getDiagCodesFromMedRecs(true);
                if (diagcodes != null && !diagcodes.Equals(""))
                {
                    var codes = Rslip.getVals(diagcodes);
                    for (int i = 0; i < codes.Length; i++)
                    {
                        ini.AppendLine("Dx" + (i + 1) + "=" + codes[i][0]);
                    }

                }

                ini.AppendLine("END");
                String path1 = path;
                File.WriteAllText(path1 + "\\TOEyeCORExam.ini", ini.ToString());
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                MessageBox.Show("Unable to save file " + e);
            }
            return false;
        }

        /// <summary>
        /// With useNewDrugRX set, this is true only when the first prescribed order's Date equals
        /// today's midnight value exactly. Otherwise it is true when any of the four slot boxes
        /// with IDs 43, 48, 53 and 58 holds text. Errors give false.
        /// </summary>
        private bool prescribedMed()
        {
            try
            {
                if (company.useNewDrugRX)
                {
                    CNIMedList cm = (CNIMedList)findControl(MedComp.FID_MEDICATIONS_PRESCRIBED, 0, null, tp_drug);
                    BasicOrder bo = cm.getOrder(0);

                    // A missing order gives false; an order dated other than today falls through
                    // to the final return false.
                    if (bo == null)
                        return false;
                    else if (DateTime.Today.CompareTo(bo.Date) == 0)
                        return true;                    
                }
                else
                {
                    TabPage tp = getDrugTab();

                    for (int j = 0; j < 4; ++j)
                        try
                        {
                            int baseIndex = 43 + j * 5;
                            if (!"".Equals(findControl(baseIndex, 0, null, tp).Text))
                                return true;
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteError(ex);
                        }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        private bool newDiagCode()
        {
            // True as soon as one of the record's codes is missing from every medical record in
            // comps.
            return getDiagCodeStatus(diagcodestatus.newcode);
        }

        /// <summary>
        /// Checks each code of the current record against the diagnoses of every MedComp in comps.
        /// A code found in none is new. An empty code list gives false for both statuses. For
        /// example, with codes A and B and comps holding only A, newcode is true and establishcode
        /// false.
        /// </summary>
        private enum diagcodestatus {newcode,establishcode }
        private bool getDiagCodeStatus(diagcodestatus status)
        {
            String[][] lastvals = Rslip.getVals(getDiagCodesFromMedRecs(true));
            if (lastvals == null || lastvals.Length == 0)
                return false;

            for (int i = 0; i < lastvals.Length; i++)
            {
                bool diag = false;
                for (int j = 0; j < comps.Length; j++)
                {
                    // Once the code is found, the remaining components are not queried.
                    if (!diag)
                    {
                        AuditLog_RecordAction.AddWrapper auditWrapper = null;
                        var probs = comps[j].getMedRecDiags(fields, out auditWrapper);
                        for (int k = 0; k < probs.Count; k++)
                            if (probs[k].code.Equals(lastvals[i][0]))
                            {
                                diag = true;
                                break;
                            }
                    }
                }

                if (!diag)
                {
                    if (status == diagcodestatus.newcode)
                        return true;
                    else if(status == diagcodestatus.establishcode)
                        return false;
                }
            }

            // Reached only when every code was found, which makes the record established.
            if (status == diagcodestatus.establishcode)
                return true;

            return false;
        }


        private bool noDiagCode()
        {
            // True when the record yields no diagnosis codes at all, whether the parse returns
            // null or an empty array.
            String[][] lastvals = Rslip.getVals(getDiagCodesFromMedRecs(true));
            if (lastvals == null || lastvals.Length == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Saves the pending CL and SP edits into the XML first, then checks whether any spectacle
        /// or contact-lens value is absent from all earlier RX records. With no XML it returns
        /// false, with no earlier records true.
        /// </summary>
        private bool rxChanged()
        {
            saveEditCLRX(false);
            saveEditSPrx();
            String xml= CNIcomponent.makexml(editCLxml, "CL") + CNIcomponent.makexml(editSPxml, "SP");
            if (xml.Equals(""))
                return false;
            if (compsRX.Length == 0)
                return true;
            for (int j = 0; j < 4; j++)
            {
                for (int c = 0; c < 2; c++)
                {
                    bool found = false;
                    // Four spectacle slots (j) each give two values, with c == 0 passed as the
                    // flag. A value matches when it equals the same-flag value in slots 0 to 3 of
                    // any earlier record. A null, empty or "None" value never counts as a change.
                    String val = MedComp.getSPRX(xml, j,c==0);
                    if (val == null || val.Equals("") || val.Equals("None"))
                    {
                        found = true;
                        break;
                    }
                    for (int i = 0; i < compsRX.Length&&!found; i++)
                    {

                        for (int k = 0; k < 4; k++)
                            if (val.Equals(MedComp.getSPRX(compsRX[i].xml, k,c==0)))
                            {
                                found = true;
                                break;
                            }
                    }
                    if (!found)
                        return true;
                }
            }
            for (int j = 0; j < 3; j++)
            {
                for (int c = 0; c < 2; c++)
                {
                    bool found = false;
                    // Contact-lens values use three slots but are still matched against slots 0 to
                    // 3 of each earlier record.
                    String val = MedComp.getCLRX(xml, j, c==0);
                    if (val == null || val.Equals("") || val.Equals("None"))
                    {
                        found = true;
                        break;
                    }
                    for (int i = 0; i < compsRX.Length && !found; i++)
                    {

                        for (int k = 0; k < 4; k++)
                            if (val.Equals(MedComp.getCLRX(compsRX[i].xml, k,c==0)))
                            {
                                found = true;
                                break;
                            }
                    }
                    if (!found)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// True only when every code of the current record appears among the diagnoses in comps.
        /// </summary>
        private bool establishDiagCode()
        {
            return getDiagCodeStatus(diagcodestatus.establishcode);
        }

    }
}
