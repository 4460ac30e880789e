/*
 * Saves a patient medical record page and runs the steps around a save. save and the timer-driven
 * saveAuto both lead into the three-argument secretSave. It returns early when the page is
 * read-only, a silent save hits edit mode, or a prompt is already open. Otherwise it runs the
 * diagnosis alerts, writes the contact lens and spectacle prescriptions through admin.updateMCRX,
 * and writes the record through admin.updateMC only when something differs from the last saved
 * copy. A closing save can then upload a Summary of Care CCD and submit files, while saveEditCLRX
 * and saveEditSPrx rebuild the prescription XML and keep the IDs of rows already stored for the
 * record date. Other helpers fill the basic ethnicity and race fields from granular codes, query
 * Access files over one cached OLE DB connection, and write bytes into a temp folder.
 */
using Google.Authenticator;
using Callaren;
using normeto.libs;
using normeto.opti.cooldoc;
using normeto.opti.utilities;
using normeto.opti.renlato;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using normeto.opti.printing;
using normeto.opti.allscript;
using Patient = normeto.libs.Patient;
using normeto.opti.medlineplus;
using File = System.IO.File;

namespace Insight3
{
    public partial class recPage : mainPage_win , I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        #region opening things

        /// <summary>
        /// Acts on one alert row for a diagnosis code: vals[0] is the alert type, vals[1] the
        /// message and vals[2] the clearable flag, while code only appears in dialog titles. A
        /// clearable alert that the user acts on sets the education-resource field, and clearable
        /// alerts are skipped while that field reads YES. Any exception, including a row with fewer
        /// than three entries, is logged and the alert is dropped.
        /// </summary>
        private void runDiagCodeAlerts(string[] vals, string code)
        {
            try
            {
                string type = vals[0];
                string msg = vals[1];
                // Only the exact text True makes the alert clearable; other casing or any other
                // text means not clearable.
                bool clearable = vals[2].Equals("True");
                bool clearNow = false;
                bool alreadyCleared = string.Equals("YES",getFieldVal(MedComp.FID_EDUCATION_RESOURCE));

                // Clearable alerts stay silent once education is recorded; non-clearable alerts
                // still show on every prompted save.
                if (clearable && alreadyCleared) return;

                // Types are matched case-sensitively, and an unknown type shows nothing and leaves
                // the field as it is.
                if (type.Equals("Prompt"))
                {
                    if (clearable)
                    {
                        // Yes marks the alert to be cleared at the end of this method; No leaves
                        // it to appear again on the next prompted save.
                        if (DialogResult.Yes.Equals(
                            MessageBox.Show(msg + "\r\n\r\n Yes: Check Radiobutton Patient was Provided Education Resource [ARRA tab]\r\n No: Ignore", "Alert for " + code, MessageBoxButtons.YesNo)))
                        {
                            clearNow = true;
                        }
                    }
                    else
                    {
                        // A non-clearable prompt is only informational and never sets the field.
                        MessageBox.Show(msg, "Alert for " + code);
                    }
                }
                else if (type.Equals("Letter"))
                {
                    if (DialogResult.Yes.Equals(
                        MessageBox.Show("Generate Letter: " + msg , "Print Letter for " + code, MessageBoxButtons.YesNo)))
                    {
                        // Copies comps into an array one longer with the current record's MedComp
                        // in front; for example, three entries in comps give a four-element array
                        // with today's record at index 0.
                        MedComp[] comps2 = new MedComp[comps.Length + 1];
                        comps2[0] = getMedComp(null);
                        for (int i = 0; i < comps.Length; i++) comps2[i + 1] = comps[i];
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        new letterModule2(admin, fields, comps2, getPat(out alAddWrap), -1, 0, msg, 1,alAddWrapComps);
                        // Only a clearable alert is cleared, and declining the letter clears
                        // nothing.
                        clearNow = clearable;
                    }
                }
                else if (type.Equals("Email"))
                {
                    AuditLog_RecordAction.AddWrapper wrap;
                    Patient p = getPat(out wrap);

                    // Resets the shared emailsent flag so that a send from an earlier alert cannot
                    // clear this one.
                    emailsent = false;
                    EmailAttachment = null;
                    

                    // Logs the copy of the patient's email address as a demographics copy action
                    // before the dialog is prefilled with it.
                    AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient email address to email", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics }, null);
                    normeto.libs.admin_pu.find_admin_pu(admin, "Send Email to what address?", "Send Email", false, sendEmail, false, true, p.getEmailAddress());

                    if (emailsent)
                    {
                        clearNow = clearable;
                    }
                }
                // The field is written only when one of the branches above chose to clear the
                // alert.
                if (clearNow)
                {
                    setField(MedComp.FID_EDUCATION_RESOURCE, 0, false, "1");
                }
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
        }

        /// <summary>
        /// Runs a query against an Access database file and returns the result table, keeping one
        /// cached connection in _selectConnection for the file named in _accessFile. Any failure is
        /// logged together with the query text, and an empty DataTable is returned instead of an
        /// exception.
        /// </summary>
        private DataTable runQueryAccess(string accessFile,string query)
        { 
            try
            {
                OleDbConnection selectConnection = null;
                // For the same file as the previous call, the cached connection is reused and
                // reopened if it is not open; if reopening throws, a new connection is created
                // below.
                if (_accessFile != null && _accessFile.Equals(accessFile))
                {
                    selectConnection = _selectConnection;

                    if (selectConnection != null && selectConnection.State != ConnectionState.Open)
                    {
                        try
                        {
                            selectConnection.Open();
                        }
                        catch (Exception) { selectConnection = null; }
                    }
                }
                else if (_selectConnection != null)
                {
                    try
                    {
                        // A different file was requested, so the old connection is closed; close
                        // errors are ignored because a new connection takes its place.
                        _selectConnection.Close();
                    }
                    catch (Exception) { }
                     
                }
                if (selectConnection == null)
                {
                    try
                    {
                        // A 32-bit process uses the Jet 4.0 provider and a 64-bit process the ACE
                        // 12.0 provider, because an OLE DB provider has to match the process
                        // bitness.
                        if (!Environment.Is64BitProcess) selectConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + accessFile);
                        else selectConnection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + accessFile);

                        selectConnection.Open();
                    }
                    catch (InvalidOperationException)
                    {
                        // An InvalidOperationException here is treated as missing Access
                        // libraries: the user is told, and the 64-bit engine installer is
                        // downloaded to rootDir/temp and launched.
                        CustomMessageBox.ShowBox("Requires Access Libraries",
                            "Downloading and Installing Libraries this may take a few minutes.");
                        fileDownload.downloadFiles(new string[] { "AccessDatabaseEngine_x64.exe" }, true, false, false, NORMETOAdmin.rootDir + "/temp", "Downloads");
                        NORMETOAdmin.runThread(NORMETOAdmin.rootDir + "/temp/AccessDatabaseEngine_x64.exe", null);
                    }
                }
                // The cache is updated for new connections too, so the next call for the same file
                // reuses this one.
                _selectConnection = selectConnection;

                _accessFile = accessFile;

                // The query text is run as given, and its rows fill a fresh table.
                OleDbDataAdapter adapt = new OleDbDataAdapter(query,
                                                                           selectConnection);

                DataTable dt = new DataTable();
                adapt.Fill(dt);
                return dt;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                Logger.Write(LoggingLevel.FORESEEABLE, "Error:" + e + ":" + query, true);
            }
            return new DataTable();
        }
        
        /// <summary>
        /// Makes the current contact lens XML the baseline, so save stops offering the portal
        /// upload until the CL0 entry changes again.
        /// </summary>
        public void uploadedCLPers()
        {
            initialclxml = editCLxml; // yes, equal is intentional!
        }

        #endregion
        #region saving

        /// <summary>
        /// Manual save: stops the everyMin timer so an autosave cannot run during it, runs a
        /// prompted closing save, and restarts the timer only when menuItem28 is checked. The
        /// return value is secretSave's result, never the result of the optional contact lens
        /// upload that follows.
        /// </summary>
        public override bool save()
        {
            if(readOnly)return false;

            bool awedatNow = false;
            everyMin.Stop();
            awedatNow = secretSave(true, true);
            if (menuItem28.Checked) { everyMin.Start(); }

            // The cast to object forces a plain reference check against null and bypasses any ==
            // overload on the returned type.
            if((object)getComp() != null)
            {
                if(getComp().uploadCLRX_FTC)
                {
                    if (!string.Equals(editCLxml, initialclxml))// yes, equal is intentional!
                    {

                        // Only the CL0 entries are compared, so changes limited to other parts of
                        // the contact lens XML do not bring up the upload prompt.
                        string newP = CNIcomponent.getStrFromXML(editCLxml, "CL0");
                        string oldP = CNIcomponent.getStrFromXML(initialclxml, "CL0");

                        if (!string.Equals(newP, oldP))
                        {
                            int choice = CustomMessageBox.ShowBox("Upload Contact RX to Portal?", "Changes made to Contact Lens RX.\r\n\r\n" +
                           MedComp.getCLSummary(newP, MedComp.eyeType.OD) +
                           "\r\n" +
                           MedComp.getCLSummary(newP, MedComp.eyeType.OS) +
                           "\r\n\r\n"+
                           "Would you like to upload the Contact RX to the Portal?",
                           new string[] {
                                    "YES",
                                    "NO"
                               }, 2);

                            // Choice 1 is YES; any other result, such as NO, skips the upload.
                            if (choice == 1) uploadCLRX(0, getComp().chkUploadFTCdisplay);
                        }
                    }
                }
            }            

            return awedatNow;
        }

        /// <summary>
        /// Brings the page to the front if it is not on top, then prints the prescription
        /// synchronously through printPres; the event args carry 1, the prescription number and the
        /// inverse of display.
        /// </summary>
        private void uploadCLRX(int num,bool display)
        {
            if (!onTop) top_click(null, null);

            //not asyn, run on this thread
            printPres(this, new recPage_pprint_pu.PrintPopupEventArgs(1, num, !display));

        }

        /// <summary>
        /// With no closing flag, the save counts as non-closing.
        /// </summary>
        private bool secretSave(bool withPrompts)
        {
            return secretSave(withPrompts, false);
        }
        private bool secretSave(bool withPrompts, bool closing)
        {
            // withPrompts also decides whether an Rslip is generated.
            return secretSave(withPrompts, withPrompts,closing);
        }
        /// <summary>
        /// Main save routine. It returns false when saving is not allowed or the user backs out,
        /// and true for edit mode, for no changes, and for the no-write paths at the end; otherwise
        /// it returns the result of admin.updateMC. A closing save that finds nothing new, after an
        /// earlier non-closing save has written, still runs the HL7 sync and the uploads in the
        /// final block.
        /// </summary>
        private bool secretSave(bool withPrompts, bool generateRslip, bool closing)
        {
            if(readOnly)
            {
                return false;
            }
            else if (!withPrompts && Utilities.recPage_edit_mode)
            {
                // Silent saves such as autosave do nothing in edit mode, so only a prompted save
                // reaches the edit-mode question below.
                return false;
            }
            else if(waiting_on_prompt)
            {
                // Keeps a second save from starting while the edit-mode Save Data dialog below is
                // open.
                return false;
            }
            else
            {
                // True only on the save where the record goes from not complete to complete; it is
                // passed to updateMC and controls the MI7 file submission.
                bool bothOnRecCompleteAndMI7 = (initalComplete != complete && complete);
                int todayDocid = getDoctorID();

                bool awedatNow = false;

                if (!noSave)
                {
                    // In edit mode the templates are reset and, unless the edit was already saved,
                    // the user decides whether button8_Click saves; the record itself is not
                    // written here, and true is returned either way.
                    if (Utilities.recPage_edit_mode)
                    {
                        admin.resetTemplates();
                        if (!saved_edit_mode)
                        {
                            waiting_on_prompt = true;
                            if (DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Save Data", "Would you like to Save Changes to the Records Page and/or data fields?", MessageBoxButtons.YesNo)))
                            {
                                //save
                                button8_Click(null, null);
                            }

                            // Clearing both flags means the next edit-mode save asks again and is
                            // no longer blocked.
                            saved_edit_mode = false;
                            waiting_on_prompt = false;
                        }

                        return true;
                    }
                    else if (!disabled)
                    {

                        // pg collects an XML entry st0, st1, and so on for each non-prescription
                        // tab flagged to save, and pc counts them; for example, two such tabs give
                        // st0 and st1 with pc 2, followed later by numst 2.
                        string pg = "";
                        int pc = 0;
                        // Records that the missing-doctor question was already asked during the
                        // prescription step, so the record step does not ask it a second time.
                        bool askedAboutMissingDoc = false;

                        if (withPrompts)
                        {
                            // Errors while closing the popups are logged and do not stop the save.
                            try
                            {
                                //close all popups! fixes a chart bug that showed up after closing the prices puopup
                                if (rppv != null)
                                {
                                    rppv.Close();
                                }

                                if (rpe != null && mp != null)
                                {
                                    mp.RemoveOwnedForm(rpe);
                                    rpe.Dispose();
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.WriteError(e);
                            }
                        }

                        // Applies only when the new drug screen is on and the tab at old_index is
                        // the drug tab; an unsaved medication in its list lets the user add it,
                        // skip it or cancel the whole save.
                        if ((object)getComp() != null && getComp().useNewDrugRX && tp_drug != null && old_index == tabControl1.TabPages.IndexOf(tp_drug))
                        {
                            CNIMedList medList = (CNIMedList)findControl((int)MedComp.FID_MEDICATIONS_PRESCRIBED, 0, null, getDrugTab(), null);

                            if (medList != null && !medList.isEmpty())
                            {
                                DialogResult dr = CustomMessageBox.ShowBox("Add Drug Before Leaving", "Medication Not Currently Added To Patient's Chart.  Would you like to add Medication?\r\n\r\nYes = Add Medication\r\nNo = Continue Without Adding\r\nCancel = Go Back To Drug Tab", MessageBoxButtons.YesNoCancel);
                                if (DialogResult.Yes.Equals(dr))
                                {
                                    medList.saveMed(); 
                                }
                                else if (DialogResult.Cancel.Equals(dr))
                                {
                                    // Cancel returns false without saving anything, so the user
                                    // can go back to the drug tab.
                                    return false;
                                }
                            }
                        }
                        #region diag check alerts

                        if (withPrompts)
                        {
                            //the texbox may not have focus, we need to save those changes
                            clinicalD_TextChanged(Notification.whenNot.now, null, null);

                            // The first entry of each row is a diagnosis code; each code's alerts
                            // run in turn, and a failure on one code is logged without stopping
                            // the rest.
                            string[][] diags = Rslip.getVals(getDiagCodesFromMedRecs(true));

                            for (int i = 0; i < diags.Length; i++)
                            {
                                try
                                {
                                    DiagCode dc = getDiagCode(diags[i][0]);

                                    if (dc != null)
                                    {
                                        string[][] alerts = dc.getAlerts();
                                        for (int j = 0; j < alerts.Length; j++)
                                        {
                                            runDiagCodeAlerts(alerts[j], "[" + dc.code + "] " + dc.diag);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.WriteError(e);
                                }
                            }
                        }

                        #endregion


                        if (names != null)
                        {

                            // Only tabs flagged save are written: the prescription tab through
                            // updateMCRX, and every other tab as a name in pg.
                            for (int i = 0; names != null && i < names.Length; i++)
                            {
                                if (names[i].save)
                                {
                                    if (names[i].pres)
                                    {
                                        // Flushes the contact lens and spectacle editors into
                                        // editCLxml and editSPxml before the prescription record
                                        // is built from them.
                                        saveEditCLRX(false);
                                        saveEditSPrx();
                                        MedComp mc1 = new MedComp(acctid, getMedRecDate(), todayDocid, complete, endDateTime, mcFiColl);
                                        mc1.xml = CNIcomponent.makexml(editCLxml, "CL") +
                                                      CNIcomponent.makexml(editSPxml, "SP");

                                        // Skips the write when the prescription XML and the
                                        // employee both match what was last saved today.
                                        if (todayDisplayRX != null && string.Equals(mc1.xml, todayDisplayRX) && mc1.empid == todayEmpid)
                                        {
                                            // No Changes, we don't need to save this
                                        }
                                        else
                                        {
                                            // With no doctor set, a prompted save lets the user
                                            // choose to assign one, which focuses the provider box
                                            // and stops the save; No, or a silent save, continues
                                            // without a doctor.
                                            if (todayDocid < 1)
                                            {
                                                askedAboutMissingDoc = true;
                                                if (withPrompts && DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Assign a Doctor to this exam", "No Doctor Assigned to this Medical Record.  Would you like to assign a Doctor now?", MessageBoxButtons.YesNo)))
                                                {
                                                    providerCmbBx.Focus();
                                                    return false;
                                                }
                                            }

                                            todayDisplayRX = mc1.xml;
                                            // A failed prescription write ends the whole save
                                            // before the record itself is written.
                                            if (!admin.updateMCRX(mc1)) return false;
                                            todayDisplayRX = mc1.xml;
                                            // The edit buffers are reloaded from what was written,
                                            // so later comparisons start from the saved XML.
                                            editCLxml = CNIcomponent.getStrFromXML(mc1.xml, "CL");
                                            editSPxml = CNIcomponent.getStrFromXML(mc1.xml, "SP");
                                        }
                                    }
                                    else
                                    {
                                        int q = pc++;
                                        pg += CNIcomponent.makexml(names[i].name, "st" + q);
                                    }
                                }
                            }
                        }

                        // Compares the field info collection captured at load with the current
                        // one.
                        bool sameContactLensData = MedComp_FieldInfo_Collection.Equals(initialMcFiColl, mcFiColl);

                        // Nothing to write when no non-prescription tab is flagged and completion,
                        // end time and field data are unchanged; returning here skips the final
                        // sync block.
                        if (pc == 0 && initalComplete == complete && initialEndDateTime == endDateTime && sameContactLensData)
                        {
                            return true;
                        }
                        else
                        {
                            // numst records how many st entries come before it, and the whole list
                            // is wrapped in sts and passed to getMedComp.
                            pg += CNIcomponent.makexml(pc.ToString(), "numst");
                            MedComp mc2 = getMedComp(CNIcomponent.makexml(pg, "sts"), withPrompts, generateRslip);
                            string p1 = null;
                            // Both sides drop the sts block before comparing, so the tab list is
                            // checked on its own in the last term of the condition below.
                            if (!string.IsNullOrEmpty(todayDisplayMR)) { p1 = CNIcomponent.removeXML(todayDisplayMR, "sts"); } else { p1 = null; }
                            string p2 = CNIcomponent.removeXML(mc2.xml, "sts");

                            // Writes only when something differs: no earlier save today, changed
                            // XML, a different employee, a missing or different template, changed
                            // completion, end time or field data, or a changed tab list.
                            if (p1 == null ||
                                !string.Equals(p1, p2) ||
                                todayEmpid != mc2.empid ||
                                mc2.templateid == null ||
                                (!string.IsNullOrEmpty(todayTemplateid) && !mc2.templateid.Equals(todayTemplateid)) ||
                                (initalComplete != complete || initialEndDateTime != endDateTime || sameContactLensData == false) ||
                                !string.Equals(pg, CNIcomponent.getStrFromXML(todayDisplayMR, "sts")))
                            {
                                bool do_not_save = false;
                                // An end time not later than the start blocks a prompted save;
                                // silent saves skip this check.
                                if (withPrompts && mc2.endDateTime.HasValue && (mc2.endDateTime.Value <= mc2.startDateTime.Value))
                                {
                                    CustomMessageBox.ShowBox("Warning", "The End Date/Time of this medical record (encounter) needs to be greater than the Start Date/Time. Please modify the End Date/Time.", MessageBoxButtons.OK);
                                    do_not_save = true;
                                }

                                // Asked only if the prescription step did not already ask; Yes
                                // focuses the provider box and stops the save.
                                if (!askedAboutMissingDoc && mc2.empid < 1 && withPrompts && DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Assign a Doctor to this exam", "No Doctor Assigned to this Medical Record.  Would you like to assign a Doctor now?", MessageBoxButtons.YesNo)))
                                {
                                    providerCmbBx.Focus();
                                    do_not_save = true;
                                }

                                if (do_not_save)
                                {
                                    return false;
                                }

                                // The new XML becomes the baseline before the write, so the next
                                // comparison runs against this version.
                                todayDisplayMR = mc2.xml;
                                // A non-closing save sets autoSaved, so a later closing save that
                                // finds nothing new still runs the sync and uploads in the final
                                // block.
                                if(!closing)
                                {
                                    autoSaved = true;
                                }
                                else
                                {
                                    awedatNow = true;
                                }
                                // Passes whether the save is silent and whether the record was
                                // just completed.
                                bool res = admin.updateMC(mc2, false, !withPrompts, bothOnRecCompleteAndMI7);
                                if (res)
                                {
                                    // lastSavedMc changes only on success and is the record the
                                    // final block uploads from.
                                    lastSavedMc = mc2;
                                }

                                // Only a successful, prompted, closing save uploads the CCD and,
                                // for a record just completed, submits files; exceptions here are
                                // swallowed, so the save still reports its result.
                                if (res && withPrompts && closing)
                                {
                                    try
                                    {
                                        tryUploadSocCcd(mc2);
                                        if (bothOnRecCompleteAndMI7)
                                            mi7Integration_attempt_submitFiles(acctid, mc2.empid, mc2.locid, getMedRecDate());
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            
                                return res;
                            }

                        }
                    }
                }

                // Also reached when noSave or disabled skip the write above; mc must be set, the
                // CCD upload uses lastSavedMc, and the MI7 submission reads the employee and
                // location from mc.
                if (mc != null && autoSaved && closing && !awedatNow)
                {
                    // Changes saved earlier by a non-closing save are synced and uploaded on close.
                    normeto.libs.NORMETOAdmin.hl7SyncPatient(acctid, normeto.libs.HL7Action.ActionType.Update);

                    tryUploadSocCcd(lastSavedMc);
                    if (bothOnRecCompleteAndMI7)
                    {
                        try
                        {
                            mi7Integration_attempt_submitFiles(acctid, mc.empid, mc.locid, getMedRecDate());
                        }
                        catch (Exception) { }
                    }
                }
                
                // True here also covers the no-write paths, such as noSave, disabled, or a closing
                // save with nothing new.
                return true;
            }
        }

        private void mi7Integration_attempt_submitFiles(int acctid, int docEmpid, int locid, DateTime? medRecDate)
        {
            // Only reorders the arguments, to account, date, doctor and location.
            makePatPagePDF_RecPagePDF_andSendToClinic(acctid, medRecDate, docEmpid, locid);
        }

        /// <summary>
        /// Offers or performs a Summary of Care CCD upload for mc, based on the current employee's
        /// setting, and does nothing without a current employee.
        /// </summary>
        private void tryUploadSocCcd(MedComp mc)
        {
            Employee emp = NORMETOAdmin.Admin != null && NORMETOAdmin.Admin.currentEmp != null ?
                NORMETOAdmin.Admin.currentEmp : null;

            if (emp == null) return;

            // Eligible only when the option is not Disable, and either the option is Prompt with
            // the complete-only flag off, or the complete-only flag is on and the record is
            // complete; in addition, the record must have started at most 48 hours before the
            // current date. For example, Automatically with the complete-only flag off is never
            // eligible, and a record started 47.5 hours ago qualifies while one started 49 hours
            // ago does not.
            bool eligibleForUpload =
                mc != null && mc.startDateTime != null &&
                NORMETOAdmin.Admin != null &&
                !emp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.Disable) &&
                (
                    (emp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.Prompt) &&
                        !emp.socCcdUploadOption_onlyWhenRecComplete) ||
                    (emp.socCcdUploadOption_onlyWhenRecComplete && mc.complete)
                ) &&
                (NORMETOAdmin.Admin.getCurrentDate() - mc.startDateTime.Value).TotalHours <=
                    48 /*hours*/;

            if (eligibleForUpload)
            {
                // res starts at 2, the No button, and only the Prompt option shows the dialog that
                // can change it.
                int res = 2;
                if (emp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.Prompt))
                {
                    StringBuilder socCcdMessageBuilder = new StringBuilder();
                    socCcdMessageBuilder.Append("Would you like to upload an updated Summary of Care CCD to the Patient Portal for the " +
                        "patient to access (View/Download/Transmit)?").Append(Environment.NewLine)
                        .Append("If you plan on attesting for MIPS, this is highly recommended").Append(Environment.NewLine)
                        .Append("In that case, you should be uploading a Summary of Care CCD each time you're done editing a medical record, " +
                        "and no longer than 48 hours after the encounter.").Append(Environment.NewLine)
                        .Append(Environment.NewLine)
                        .Append("This prompt is enabled by default.").Append(Environment.NewLine)
                        .Append("To make this function more automated or completely disable this feature, " +
                        "modify the per-employee settings under Admin->Employees in the Records settings tab.");

                    res = CustomMessageBox.ShowBox("Upload Summary of Care CCD to Patient Portal",
                        socCcdMessageBuilder.ToString(),
                        new string[]
                        {
                            "Yes",
                            "No"
                        }, 2);
                }

                // Automatically uploads without asking; Prompt uploads only when the first button,
                // Yes, was chosen.
                if (emp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.Automatically) ||
                    (emp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.Prompt) &&
                        res == 1))
                {
                    // The task receives the invoice view for the record's location, the company
                    // data, the uploading employee, the record's employee id and this page's
                    // account.
                    Invoice_View view = NORMETOAdmin.Admin.getInvoiceView(mc.locid);
                    Company comp = NORMETOAdmin.Admin.AppDataCont.getCompany(false);

                    new Ccd_Task(false).runTask(
                        new Ccd_Task.TaskData(new normeto.opti.utilities.NORMETOTaskData.TaskAction(
                            Ccd_Task.uploadSummaryOfCareCcdToPatientPortal), null, Ccd_Task.TaskTypeEnum.UploadSummaryOfCareCcdToPatientPortal, true, null,
                            mc.locid, emp.empid, emp, mc.empid, acctid, view, comp));
                }
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the basic ethnicity field from the granular ethnicity codes. Each code is
        /// mapped to its linking basic code, repeated links are skipped, and each link's text is
        /// found in the code-sorted ethnicity list and joined with a pipe separator. For example,
        /// two granular codes with the same link add one text, and if no link matches, the field is
        /// set to an empty string. Nothing runs during the page's initial load or when the granular
        /// field is empty.
        /// </summary>
        private void processEthnicityGranular(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;

            if (String.IsNullOrEmpty(getFieldVal((int)MedComp.FID_ETHNICITY_GRANULAR))) return;

            Field eg_field = getField(fields, (int)MedComp.FID_ETHNICITY_GRANULAR);

            if (eg_field == null) return;

            // The cast requires the field's box to be a TextBox; any other control type throws.
            TextBox eg_tb = (TextBox)getFieldBox(eg_field);

            string[] codes = SelectableItem.getCodeArray(eg_tb);

            StringBuilder valueBuilder = new StringBuilder();

            List<string> linkingBasicValues = new List<string>();

            for (int i = 0; i < codes.Length; ++i)
            {
                string eg_linking = SelectableItem.getLinkingFromGranular(codes[i]);

                if (!String.IsNullOrEmpty(eg_linking) && !linkingBasicValues.Contains(eg_linking))
                {
                    linkingBasicValues.Add(eg_linking);

                    // The probe item carries only the code, because the search compares items by
                    // code in a list sorted by code.
                    SelectableItem match = ValneVo.
                        SearchList_GetFirstMatching(
                            new SelectableItem(eg_linking, null),
                            SelectableItem.getEthnicityCodeSortedList(),
                            SelectableItem.CompareCode());

                    if (match != null && !String.IsNullOrEmpty(match.Text))
                    {
                        if (valueBuilder.Length > 0) valueBuilder.Append(" | ");
                        valueBuilder.Append(match.Text);
                    }
                }
            }
            this.setField((int)MedComp.FID_ETHNICITY, 0, true, valueBuilder.ToString());
        }
 
        /// <summary>
        /// Same steps as the ethnicity version, except that each text comes from
        /// SelectableItem.getText over the race array, and the result goes to the race field.
        /// </summary>
        private void processRaceGranular(object sender, EventArgs e)
        {
            if (initialLoadingOfPageNoLinking) return;

            if (String.IsNullOrEmpty(getFieldVal((int)MedComp.FID_RACE_MORE_GRANULAR))) return;

            Field rg_field = getField(fields, (int)MedComp.FID_RACE_MORE_GRANULAR);

            if (rg_field == null) return;

            TextBox rg_tb = (TextBox)getFieldBox(rg_field);

            string[] codes = SelectableItem.getCodeArray(rg_tb);

            StringBuilder valueBuilder = new StringBuilder();

            List<string> linkingBasicValues = new List<string>();

            for (int i = 0; i < codes.Length; ++i)
            {
                string rg_linking = SelectableItem.getLinkingFromGranular(codes[i]);
                
                if(!String.IsNullOrEmpty(rg_linking) && !linkingBasicValues.Contains(rg_linking))
                {
                    linkingBasicValues.Add(rg_linking);

                    string match = SelectableItem.getText(
                        SelectableItem.getRaceArr(),
                        rg_linking);
                    if(!String.IsNullOrEmpty(match))
                    {
                        if (valueBuilder.Length > 0) valueBuilder.Append(" | ");
                        valueBuilder.Append(match);
                    }
                }
            }
            this.setField((int)MedComp.FID_RACE, 0, true, valueBuilder.ToString());
        }
    

        /// <summary>
        /// Timer handler: returns on a disposed or disposing form; otherwise stops the timer and,
        /// outside edit mode, saves silently and restarts it. In edit mode the timer stays stopped.
        /// </summary>
        private void saveAuto(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing) return;

            everyMin.Stop();
            if (!Utilities.recPage_edit_mode)
            {
                secretSave(false);
                everyMin.Start();
            }

        }

        /// <summary>
        /// Event handler whose sender is the list of tab names to save; each entry of names is
        /// flagged save exactly when its name is in that list. names must be set, and a sender that
        /// is not a List&lt;string&gt; throws.
        /// </summary>
        private void savedTabs2(object sender, EventArgs e)
        {
        List<string> tabs = (List<string>)sender;

            for (int i = 0; i < names.Length; i++)
            {
            names[i].save = tabs.Contains(names[i].name);
            }
        }

        /// <summary>
        /// Writes the contact lens editor into editCLxml while keeping stored IDs. Before
        /// rewriting, it takes the contact lens prescriptions of the record for the record date,
        /// checking currMcrx first and then the first date match in compsRX. After rewriting, it
        /// copies those IDs onto the reparsed list by position; for example, two stored and three
        /// new entries give the first two new ones the old IDs and leave the third as parsed.
        /// </summary>
        public void saveEditCLRX(bool ignoreAbbCheckBox)
        {
            List<normeto.libs.RX.ContactLensRX> clRxs = null;

            // Get the original values (we restore the ID later) before editCLxml is changed.
            DateTime? medRecDt = getMedRecDate();
            if (medRecDt != null)
            {
                MedComp match = null;
                if (currMcrx != null && DateTimeHelpers.CompareDateNullable().Compare(currMcrx.StartDateTime, medRecDt) == 0)
                    match = currMcrx;

                else if (NORMETOArray.NotNullOrEmpty<MedComp>(compsRX))
                {
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        if (DateTimeHelpers.CompareDateNullable().Compare(compsRX[i].StartDateTime, medRecDt) != 0)
                            continue;

                        match = compsRX[i];
                        break;
                    }
                }
                if (match != null)
                    clRxs = match.getContactLensRXes();
            }

            // The seventh argument is true when any of the six use check boxes is checked.
            editCLxml = Utilities3.saveEditCLRX(editCLxml, getCLRadioButton1(), getCLRadioButton2(), gbCLrx, tcCL,
                currentCLtab, lastclindex1, lastclindex2, (useABBConcise.Checked || useWIS.Checked || useOGP.Checked
                || useDiv.Checked || useEdr.Checked || useCLX.Checked), ignoreAbbCheckBox );

            // Restore (update) the ID values if applicable
            if (!ValneVo.NotNullOrEmpty(clRxs))
                clRxs = new List<normeto.libs.RX.ContactLensRX>();

            // With no stored prescriptions the old list is empty, the copy loop runs zero times,
            // and the XML is still regenerated from newCLs.
            List<normeto.libs.RX.ContactLensRX> newCLs = MedComp.getContactLensRxList(editCLxml, medRecDt);
            if (ValneVo.NotNullOrEmpty(newCLs))
            {
                for (int i = 0; i < clRxs.Count && i < newCLs.Count; i++)
                {
                    normeto.libs.RX.ContactLensRX oldCL = clRxs[i];
                    normeto.libs.RX.ContactLensRX newCL = newCLs[i];
                    newCL.Id = oldCL.Id;
                }
                editCLxml = MedComp.generateContactLensRxXml(newCLs, editCLxml);
            }                                              
            
            
            // Repaints the contact lens tabs so they show the rewritten data.
            tcCL.Invalidate();
        }

        /// <summary>
        /// Event handler form of the method above, which always applies the ABB check box.
        /// </summary>
        public void saveEditCLRX(object sender, EventArgs e)
        {
            saveEditCLRX(false);
        }

        /// <summary>
        /// Keeps IDs the same way as the contact lens version, but only the current tab is read
        /// from gbSPrx into SP plus currentSPtab, and custom tab titles are stored as tabName plus
        /// the tab index. The XML is regenerated only when stored prescriptions exist for the
        /// record date.
        /// </summary>
        public void saveEditSPrx()
        {
            List<normeto.libs.RX.SpectacleRX> specRxs = null;

            // Get the original values (we restore the ID later) before editSPxml is changed.
            DateTime? medRecDt = getMedRecDate();
            if (medRecDt != null)
            {
                MedComp match = null;
                if (currMcrx != null && DateTimeHelpers.CompareDateNullable().Compare(currMcrx.StartDateTime, medRecDt) == 0)
                    match = currMcrx;

                else if (NORMETOArray.NotNullOrEmpty<MedComp>(compsRX))
                {
                    for (int i = 0; i < compsRX.Length; i++)
                    {
                        if (DateTimeHelpers.CompareDateNullable().Compare(compsRX[i].StartDateTime, medRecDt) != 0)
                            continue;

                        match = compsRX[i];
                        break;
                    }
                }
                if (match != null)
                    specRxs = match.getSpectacleRXes();
            }

            //save current SP/CL tab
            string line = MedComp.getMedComp(gbSPrx);
            editSPxml = CNIcomponent.updateXML(editSPxml, "SP" + this.currentSPtab, line);

            for (int i = 0; i < this.tcSP.TabPages.Count; i++)
            {
                string name1 = this.tcSP.TabPages[i].Text;
                // Default, blank and PL Sun/CL titles are not stored; for example, index 1 titled
                // Spectacle Rx 2 is skipped, while index 1 titled Reading is saved as tabName1.
                if (
                !name1.Equals("Spectacle Rx " + (i + 1)) &&
                !name1.Equals("") &&
                !name1.Equals("PL Sun/CL")
                )
                {
                    editSPxml = CNIcomponent.updateXML(editSPxml, "tabName" + i, name1);
                }
            }

            // Restore (update) the ID values if applicable
            if (ValneVo.NotNullOrEmpty(specRxs))
            {
                List<normeto.libs.RX.SpectacleRX> newSPs = MedComp.getSpectacleRxListFromXml(editSPxml, medRecDt);
                if (ValneVo.NotNullOrEmpty(newSPs))
                {
                    for (int i = 0; i < specRxs.Count && i < newSPs.Count; i++)
                    {
                        normeto.libs.RX.SpectacleRX oldSP = specRxs[i];
                        normeto.libs.RX.SpectacleRX newSP = newSPs[i];
                        newSP.Id = oldSP.Id;
                    }
                    editSPxml = MedComp.generateSpectacleRxXml(newSPs, editSPxml);
                }
            }


            // Repaints the spectacle tabs so they show the rewritten data.
            tcSP.Invalidate();
        }

        /// <summary>
        /// Event handler whose sender is the boxed editable flag; a sender that is not a bool
        /// throws.
        /// </summary>
        public void setPgEdit2(object o, EventArgs ea)
        {
        bool b = (bool)o;
            resetPage(b);
        }

        /// <summary>
        /// Makes the record's fields on every tab editable or not (text boxes turn read-only).
        /// </summary>
        private void resetPage(bool editable)
        {
            NORMETOAdmin.set_enableAll(tabControl1, editable);
        }

        /// <summary>
        /// Writes bytes to temp/filename relative to the current working directory. A plain file
        /// named temp is replaced by a folder, and an existing file with that name is overwritten;
        /// errors are logged and not rethrown.
        /// </summary>
        private void saveFile(string filename, byte[] bytes)
        {
            try
            {
                string dir = "temp";
                if (File.Exists(dir)) //delete old dir file
                {
                    File.Delete(dir);
                }

                if (!Directory.Exists(dir)) //deoesn't exist or was file, create directory
                {
                    Directory.CreateDirectory(dir);
                }


                string fileDest = dir + "/" + filename;

                //delete old file
                if (File.Exists(fileDest))
                {
                    File.Delete(fileDest);
                }

                File.WriteAllBytes(fileDest, bytes);

            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
        }
    }
}
