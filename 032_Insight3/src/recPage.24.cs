/*
 * Provides the record page's helpers for formatting prescription values, wiring diagnostic-code
 * prompts and menus, mail-merge export, pulling an e-prescribing CCR, running diagnostic-code
 * alerts, querying Access files, and saving the visit. Saving runs from save() into the
 * three-argument secretSave, which may run diagnostic-code alerts through runDiagCodeAlerts. It
 * then writes the contact-lens and special-instruction prescription XML and the medical-record XML
 * through admin, and may end in tryUploadSocCcd. Across calls the class keeps state in fields: the
 * cached diagnostic codes in dc and the last saved XML in todayDisplayRX and todayDisplayMR, which
 * are the baselines for change detection. It also keeps the autoSaved and lastSavedMc pair used by
 * the closing failsafe, the waiting_on_prompt re-entrancy flag, and the cached Access connection
 * in _selectConnection and _accessFile.
 */
using System;
using Callaren;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.medlineplus;
using System.Collections.Generic;
using normeto.opti.eyecarrot;

namespace Insight3
{
    /// <summary>
    /// Insight form subclass that allows the user to input and view all
    /// of the information pertaining to a patient's visit to the doctor's
    /// office.
    /// </summary>
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        /// <summary>
        /// Normalises a raw field value for a prescription slot, choosing the rule from words found
        /// in pattern. An empty value becomes a zero default ("000", "+00.00", "0.00", "0" or "I")
        /// and any unmatched pattern returns val unchanged.
        /// </summary>
        private string validateMarco(string val, string pattern)
        {
            // A null pattern becomes empty, so it matches no branch and val comes back as given.
            if (pattern == null)
                pattern = "";

            // Matching is case-insensitive and by substring, so the order of the branches decides
            // the rule. A pattern containing both "axis" and "sphere" is treated as an axis.
            pattern = pattern.ToLower();
            if (pattern.Contains("axis"))
            {
                //Axis
                val = normeto.libs.MedComp.getFieldTypeData(normeto.libs.MedComp.textFieldType.axis, val);
                // An axis that MedComp rejects or that was blank comes back empty and is replaced
                // by the three-digit zero "000".
                if (string.IsNullOrEmpty(val))
                    return "000";
                else
                    return val;
            }
            else if (pattern.Contains("sphere") || pattern.Contains("cylinder") || pattern.Contains("add") || pattern.Contains("prism"))
            {
                //Prescription decimal
                if (string.IsNullOrEmpty(val))
                    return "+00.00";
                else
                {
                    // getMoneyValue turns the text into a long, and the sign is rebuilt separately
                    // because displayMoney is given the absolute value.
                    long tmp = normeto.libs.NORMETOAdmin.getMoneyValue(val);
                    // Sphere, cylinder, add and prism always carry an explicit sign. A magnitude
                    // under 1000 gets one extra leading "0", so tmp = -250 yields "-" + "0" +
                    // displayMoney(250), and tmp = 1250 yields "+" + displayMoney(1250) with no
                    // padding.
                    return (tmp < 0 ? "-" : "+") + (tmp > -1000 && tmp < 1000 ? "0" : "") + normeto.libs.NORMETOAdmin.displayMoney(Math.Abs(tmp));
                }
            }
            else if (pattern.Contains("decimal"))
            {
                //Prescription decimal
                if (string.IsNullOrEmpty(val))
                    return "0.00";
                else
                {
                    // Generic decimals follow the same parsing as the prescription branch.
                    long tmp = normeto.libs.NORMETOAdmin.getMoneyValue(val);
                    // Unlike the prescription branch, a positive value gets no "+". For tmp = 300
                    // the result is "0" + displayMoney(300), and for tmp = -300 it is "-0" +
                    // displayMoney(300).
                    return (tmp < 0 ? "-" : "") + (tmp > -1000 && tmp < 1000 ? "0" : "") + normeto.libs.NORMETOAdmin.displayMoney(Math.Abs(tmp));
                }
            }
            else if (pattern.Contains("pd") && string.IsNullOrEmpty(val))
            {
                //Pupillary distance
                return "0";
            }
            else if (pattern.Contains("base"))
            {
                // A base value must start with an upper-case D, I, O or U. Anything else,
                // including lower case or empty, is forced to "I".
                if (string.IsNullOrEmpty(val) || (!val.StartsWith("D") && !val.StartsWith("I") && !val.StartsWith("O") && !val.StartsWith("U")))
                    return "I";
                // Only the first letter is kept, so "Out" becomes "O". A one-letter value falls
                // through to the final return unchanged.
                if (val.Length > 1)
                    return val.Substring(0, 1);
            }
            // Reached for unmatched patterns, a non-empty "pd" value, and a valid one-letter base.
            return val;
        }

        /// <summary>
        /// Responsible for populating diagnostic codes and their text, allowing them to be
        /// selected from prompts, and then adding the selected diagnostic code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void createDiagCode(object sender, System.EventArgs e)
        {
            // The sender is the diagnostic code just created, or null. A null sender still
            // refreshes the prompt lists but adds nothing.
            DiagCode md = (DiagCode)sender;

            //Check if this is read only and if the diag code settings are populated
            if (readOnly && uiSettings != null && !dc.NotNullOrEmpty())
                dc = uiSettings.diagCodeList.ToArray();
            //If this is not set to read only, get fresh diagCodes from the database
            else if (!readOnly)
                dc = admin.getAllDiagCodes(normeto.libs.NORMETOAdmin.codeType);
            // Guarantees dc is at least an empty array for later lookups when neither source gave
            // a list.
            if (dc == null)
                dc = new DiagCode[0];

            // f9s holds one prompt list per link row. Each DIAGCODE field below gets the row
            // matching its link_row.
            string[][] f9s = getDiagCodesF9s();
            if (this.fields != null)
            {
                for (int i = 0; i < this.fields.Length; i++)
                {
                    if (this.fields[i].type == Field.FieldType.DIAGCODE)
                    {
                        // A field can be placed on several tabs, so every tab page is searched and
                        // each copy of the box gets the same prompt list.
                        for (int j = 0; j < tabControl1.TabPages.Count; j++)
                        {
                            Control c = findControl(this.fields[i].fid, j);
                            if (c != null)
                            {
                                // The found control is cast directly, so a DIAGCODE field id must
                                // map to a CNILinkableTextBox on every page where it appears.
                                CNILinkableTextBox tb = (CNILinkableTextBox)c;
                                // The text box receives a one-element jagged array that wraps only
                                // its own row of prompts.
                                tb.f9s = new object[][] { f9s[this.fields[i].link_row] };
                            }
                        }
                    }
                }
            }

            // The code is added after the prompt lists are rebuilt, so the new code appears in
            // them.
            if (md != null)
                addDiagCode(md.Code);
        }

        /// <summary>
        /// Retrieves a file path stored in the .INI file, prompting the user to browse for the file when none is stored.
        /// </summary>
        /// <param name="inival"></param>
        /// <param name="defaultdir"></param>
        /// <param name="defaultfile"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private string getIniFileExec(string inival, string defaultdir, string defaultfile, string title, ref bool firsttime)
        {
            // Wraps a single default file name in a one-element array, or passes null so no dialog
            // filter is set.
            return getIniFileExec(inival, defaultdir, (defaultfile == null ? null : new string[] { defaultfile }), title, ref firsttime);
        }

        private string getIniFileExec(string inival, string defaultdir, string[] defaultfile, string title, ref bool firsttime)
        {
            // A path already stored under inival is returned at once without showing a dialog.
            string ret = normeto.libs.NORMETOAdmin.getIniValue(inival);
            firsttime = false;
            //acquire file path
            if (string.IsNullOrEmpty(ret))
            {
                // firsttime is true whenever no path was stored, even if the user then cancels the
                // dialog.
                firsttime = true;
                OpenFileDialog ofd = new OpenFileDialog();
                if (defaultfile != null)
                {
                    // Default names are joined with commas into both the label and the pattern.
                    // For {"a.exe", "b.exe"} the filter is "Default File
                    // (a.exe,b.exe)|a.exe,b.exe".
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < defaultfile.Length; i++)
                    {
                        if (i != 0)
                            sb.Append(",");
                        sb.Append(defaultfile[i]);
                    }
                    if (sb.Length > 0)
                        ofd.Filter = "Default File (" + sb.ToString() + ")|" + sb.ToString();
                }
                ofd.FilterIndex = 1;
                ofd.Title = "Browse for File";
                if (!string.IsNullOrEmpty(title))
                    ofd.Title = title;
                // defaultdir is placed in FileName, so it is what the dialog shows as its initial
                // file name entry.
                if (!string.IsNullOrEmpty(defaultdir))
                    ofd.FileName = defaultdir;

                // The path is saved to the INI only when the user confirms and the chosen file
                // exists. Otherwise the next call prompts again.
                if (DialogResult.OK.Equals(ofd.ShowDialog()) && File.Exists(ofd.FileName))
                {
                    ret = ofd.FileName;
                    normeto.libs.NORMETOAdmin.setIniValue(inival, ret, true);
                }
            }
            // On cancel this returns whatever getIniValue gave, which is null or empty.
            return ret;
        }

        /// <summary>
        /// Updates the recPage class to reflect that a new diagnostic code has been entered with a new prompt box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void switchDiag(object sender, System.EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // The parent menu's caption holds the text of the code currently in a diagnosis box.
            // Only boxes whose text matches it are switched.
            string parent = ((MenuItem)mi.Parent).Text;
            int i = mi.Text.IndexOf(':');
            // The replacement DiagCode travels on the clicked item's Tag.
            DiagCode md = (DiagCode)mi.Tag;

            for (int r = 0; r < fields.Length; r++)
            {
                // Only link-row-0 diagnosis fields are compared, and setDaigCode receives that
                // field's link so the related fields update together.
                if (fields[r].type.Equals(Field.FieldType.DIAGCODE) && fields[r].link_row == 0)
                {
                    int pageNum = fields[r].default_page;
                    // Fields with no default page (-1) or a page index beyond the current tab
                    // count are skipped.
                    if (pageNum != -1 && pageNum < this.tabControl1.TabCount)
                    {
                        NORMETOTextBox t = (NORMETOTextBox)this.findControl(fields[r].fid, pageNum);
                        if (t != null)
                        {
                            string cmpStr = t.Text;
                            if (cmpStr.Equals(parent))
                            {
                                setDaigCode(md, fields[r].link);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Responsible for watching for any changes that happen in the Dicom file. A new import is made apparent when the
        /// watcher notifies this class that Dicom files have been added to the users hard drive.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void watchDicomFile_Changed(object sender, FileSystemEventArgs e)
        {
            // Only newly created files start an import. Changed, deleted and renamed events from
            // the watcher are ignored.
            if (e.ChangeType == WatcherChangeTypes.Created)
                runButtonCommands(new string[] { "", "CP", "Import Dicom" }, 0, null);
        }

        /// <summary>
        /// Checks to see if this record has a page with a care plan.  If so, then the care plan is returned.
        /// </summary>
        /// <returns></returns>
        private Callaren.CarePlan getCarePlan()
        {
            // Pages are scanned in tab order, and the first CarePlan found is returned.
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                // Only direct children of each tab page are checked. A CarePlan nested inside
                // another container is not found.
                for (int c = 0; c < tabControl1.TabPages[i].Controls.Count; c++)
                    if (tabControl1.TabPages[i].Controls[c] is Callaren.CarePlan)
                        return (Callaren.CarePlan)tabControl1.TabPages[i].Controls[c];
            }
            // No page holds a care plan.
            return null;
        }

        /// <summary>
        /// Responsible for displaying a new window menu that features a GUI
        /// based reminder statements.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewReminder(object sender, System.EventArgs e)
        {
            if (sender is Reminder)
            {
                // The viewer is created for its side effects, and senders that are not Reminder
                // objects are ignored.
                new viewRem(admin, (Reminder)sender);
            }
        }

        /// <summary>
        /// Responsible for clearing whatever field is closest to the field id.
        /// </summary>
        /// <param name="fid"></param>
        private void clearField(int fid)
        {
            // getMedCompControl resolves the field id to its on-screen control, and a missing
            // control is a no-op.
            Control c = getMedCompControl(fid);
            if (c != null)
            {
                c.Text = "";
                // Linked fields are told the value is gone by passing null, so dependent controls
                // clear along with the text.
                fieldLinkData(c, null);
            }
        }
        
        /// <summary>
        /// Wraps the value in an XML element named by the pattern, or returns an empty element when there is no value.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private string setXMLFlags(string val, string pattern)
        {
            // An empty or null value yields a self-closing element, for example pattern "OD" gives
            // "<OD />".
            if (string.IsNullOrEmpty(val))
                return "<" + pattern + " />";
            return CNIcomponent.makexml(val, pattern);
        }

        /// <summary>
        /// Converts the LOINC codes into pairs of code and description.
        /// </summary>
        /// <param name="codes"></param>
        /// <returns></returns>
        public string[][] getStrFromLionc(LOINC_Code[] codes)
        {
            // The rows are parallel to codes. Each inner pair is {Code, Description}, so codes[0]
            // with Code "1234-5" fills ret[0][0] with "1234-5".
            string[][] ret = new string[codes.Length][];
            for (int i = 0; i < codes.Length; i++)
            {
                ret[i] = new string[2];
                ret[i][0] = codes[i].Code;
                ret[i][1] = codes[i].Description;
            }
            return ret;
        }

        public MedLinePlus.language getPatLanguage()
        {
            // Field code -44 selects Spanish when it equals "spa" in any letter case. Every other
            // value, including empty, selects English.
            string strLang = getFieldCode(-44);
            if (strLang.ToLower().Equals("spa"))
                return MedLinePlus.language.Spanish;
            else
                return MedLinePlus.language.English;
        }

        public void markEducation(object sender, EventArgs e)
        {
            // The sender must be the string[][] document list, which is printed before field -62
            // is set to "1".
            normeto.opti.medlineplus.MedLinePlus.printDocs((string[][])sender);
            this.setField(-62, 0, false, "1");
        }

        public void markClinicalSummary(object sender, EventArgs e)
        {
            this.setField(-58, 0, false, "1");
        }

        public void markMedRecConcil(object sender, EventArgs e)
        {
            // Field -47 is marked first, then the medication, allergy and problem lists are
            // refreshed with the same arguments.
            this.setField(-47, 0, false, "1");
            refreshMedAllergyProblems(sender, e);
        }

        /// <summary>
        /// Sends the text of the MS Word doc over to the MS Word application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sendMSWord(object sender, System.EventArgs e)
        {
            // The clicked menu item's shortcut picks the mode: Alt1 exports every earlier record
            // and Alt2 passes replaceSpacesSlashes to getPatRecVals. A menu item has one shortcut,
            // so at most one mode is set.
            bool multi = false;
            bool replaceSpacesSlashes = false;
            if (sender != null && sender is MenuItem && ((MenuItem)sender).Shortcut.Equals(Shortcut.Alt1))
                multi = true;
            if (sender != null && sender is MenuItem && ((MenuItem)sender).Shortcut.Equals(Shortcut.Alt2))
                replaceSpacesSlashes = true;
 
            this.tabControl1.Focus();

            // The chosen template path comes from the office file prompt. An empty result means
            // the user backed out, so nothing is exported.
            string searchDir = admin.getOfficeFilePrompt();

            if (string.IsNullOrEmpty(searchDir))
                return;
            
            bool usePortalPassword_DoNotAutofill = false;
            // A leading "*" on the path marks a portal-password template. The marker is checked,
            // then stripped before the path is used.
            if (searchDir.StartsWith("*"))
            {
                string portalUsername = pat.getValue(Patient.pfields.adminPortalUsername);

                bool infoValid = false;
                if (!string.IsNullOrEmpty(portalUsername))
                    infoValid = true;

                if (!infoValid)
                {
                    // A missing portal username asks whether to continue, and a result of 2 from
                    // the Yes/No box ends the export.
                    int dr = normeto.opti.utilities.CustomMessageBox.ShowBox("Missing Portal Info", "Portal Username is missing.  Continue?", new string[] { "Yes", "No" }, 2);
                    if (dr == 2)
                        return;
                }

                usePortalPassword_DoNotAutofill = true;
                searchDir = searchDir.Substring(1);
            }

            // Merge column names are built in a fixed order: patient field captions, then "MC
            // Date" and "MC Doc", then medical-record field names. Each value row is passed beside
            // this list.
            List<string> vars = new List<string>();
            Field[] patFields = LinkedFields.getPatientFields();
            for (int i = 0; i < patFields.Length; i++)
            {
                vars.Add(patFields[i].text);
            }

            vars.Add("MC Date");
            vars.Add("MC Doc");

            string[][] mrFields = LinkedFields.getMedRecFields(admin, ref fields);
            for (int s = 0; s < mrFields.Length; s++)
            {
                vars.Add(mrFields[s][0]);
            }

            List<normeto.libs.AuditLog_RecordAction.AddWrapper> awList = null;
            string[][] vals;
            if (!multi)
            {
                vals = new string[1][];
                // A string sender makes the first getPatRecVals argument true. Only this
                // single-record path passes it that way.
                vals[0] = getPatRecVals(sender is string, replaceSpacesSlashes, usePortalPassword_DoNotAutofill, out awList);
            }
            else
            {
                List<string[]> currVals = new List<string[]>();
                for (int i = 0; i < mrCmbBx.Items.Count; i++)
                {
                    try
                    {
                        // Only combo entries containing "/" are treated as records. Selecting each
                        // one switches the page to that record before its values are read, so the
                        // page is left on the last such entry.
                        if (mrCmbBx.Items[i].ToString().Contains("/"))
                        {
                            mrCmbBx.SelectedIndex = i;

                            //Make sure there are previous medrecords
                            if (oldRecTabPages != null && oldRecTabPages.Count > 0)
                            {
                                List<normeto.libs.AuditLog_RecordAction.AddWrapper> awListLocal = null;
                                // Audit wrappers from every record are accumulated into awList so
                                // the export's view action is logged once for all of them.
                                string[] vals2 = getPatRecVals(false, replaceSpacesSlashes, usePortalPassword_DoNotAutofill, out awListLocal);
                                ValneVo.AddRange(ref awList, awListLocal);
                                currVals.Add(vals2);
                            }
                        }
                    }
                    catch (Exception expt)
                    {
                        // A record that fails to load is logged and skipped, so the merge still
                        // runs with the rows that succeeded.
                        normeto.opti.utilities.Logger.WriteError(expt);
                    }
                }

                vals = currVals.ToArray();
            }

            // The template's extension (.odt or .ott, any letter case) picks the OpenDocument
            // exporter. Every other path goes to the Word exporter.
            if (searchDir.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || searchDir.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd(awList, NORMETOAdmin.DataActionType.VIEW, "Copying to OpenOffice via Mail Merge");
                normeto.word.ExportToOpenOffice eto = new normeto.word.ExportToOpenOffice();
                eto.sendToWord_mailMerge(searchDir, vars.ToArray(), vals, NORMETOAdmin.rootDir);
            }
            else
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd(awList, NORMETOAdmin.DataActionType.VIEW, "Copying to Word via Mail Merge");
                normeto.word.ExportToWord etw = new normeto.word.ExportToWord();
                etw.sendToWord_mailMerge(searchDir, vars.ToArray(), vals, NORMETOAdmin.rootDir);
            }
            // The user log records the template path, with " - Multi" appended for the all-records
            // export.
            admin.addUserLog((int)Employee.LogType.LETTERS, (int)Employee.Forms.REC_PAGE, searchDir + (multi ? " - Multi" : ""), (short)Employee.LogAction.COPY_EDIT, acctid);
        }
        
        /// <summary>
        /// Calls and sends the currently opened CCR file over to the Main Viewer.  Responsible for loading and updating various information about
        /// the currently viewed pateint if comparison to another CCR file has been detected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void runCCR(object sender, System.EventArgs e)
        {
            string[] allScriptPaid = admin.readAllScriptPaid();
            // Element 4 of the e-prescribing settings is the license id. Without it the feature is
            // refused before any web service call.
            if (allScriptPaid[4].Equals(""))
            {
                MessageBox.Show("You must be registered for E-Prescribing through Fabrikam PM for this functionality. [Admin->E-Prescribe]");
                return;
            }
            // The settings array is passed out of order (1, 2, 0, 3) to match the constructor's
            // parameters.
            normeto.opti.allscript.ASWebServices _asws = new normeto.opti.allscript.ASWebServices(NORMETOAdmin.rootDir, allScriptPaid[1], allScriptPaid[2], allScriptPaid[0], allScriptPaid[3], NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));
            normeto.opti.allscript.PatientID pID = new normeto.opti.allscript.PatientID();
            pID.LicenseID = allScriptPaid[4];
            pID.Type = normeto.opti.allscript.PatientIDType.AriaMRN;
            // The patient is looked up on the service by this record's account id under the
            // AriaMRN id type.
            pID.Value = this.acctid.ToString();
            normeto.opti.allscript.resultsPat asrp = _asws.getPatientObj(pID);
            // If the patient is not on the service yet, it is created from the local chart and
            // looked up again. The second lookup happens even when the save fails, and the final
            // check below catches that case.
            if (!asrp.pass)
            {
                normeto.libs.AuditLog_RecordAction.AddWrapper awPatient = null;
                normeto.opti.allscript.results res = _asws.savePatient(admin.convertCNIPatientToASPatient(getPat(out awPatient), allScriptPaid[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (!res.pass)
                {
                    MessageBox.Show("Unable to load Patient." + res.text);
                }
                asrp = _asws.getPatientObj(pID);
            }
            else
            {
                normeto.libs.AuditLog_RecordAction.AddWrapper awPatient = null;
                // An existing patient is updated with the current weight, height and field -44.
                // Only a successful update re-reads the patient, and a failure keeps the earlier
                // result.
                normeto.opti.allscript.results res = _asws.updatePatientResults(asrp.p, admin.convertCNIPatientToASPatient(getPat(out awPatient), allScriptPaid[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (res.pass)
                {
                    asrp = _asws.getPatientObj(pID);
                }
                else
                {
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Error updating Patient", res.text);
                }
            }

            // Whatever path was taken, a null patient object ends the operation with the service's
            // text.
            if (asrp.p == null)
            {
                MessageBox.Show("Error retrieving Patient. If error is due to multiple Patients, then merge to fix.\r\n" + asrp.text);
                return;
            }

            // The CCR document comes back on the patient object, and an empty or null CCR is
            // reported as invalid.
            string ccr = asrp.p.CCR;
            if(ccr != null && ccr != string.Empty)
            {
                Callaren.recPage_Doc_Browser doc_browser = new Callaren.recPage_Doc_Browser(acctid, admin);
                doc_browser.loadCCR(ccr, null, null);
                doc_browser.BringToFront();
                // The browser is modal, so the drug allergy and drug lists refresh only after the
                // user closes it, picking up anything imported there.
                doc_browser.ShowDialog();
                this.updateDrugAllergy(this, null);
                this.updateDrugList(this, null);
            }
            else
            {
                MessageBox.Show("Invalid CCR");
                return;
            }
        }

        /// <summary>
        /// Runs the alerts set up for a diagnostic code: a prompt, a letter or an email to the patient.
        /// </summary>
        /// <param name="vals"></param>
        /// <param name="code"></param>
        private void runDiagCodeAlerts(string[] vals, string code)
        {
            try
            {
                // vals is positional: [0] is the alert kind, [1] its text, [2] "True" when the
                // alert is tied to the education checkbox. A short array throws and is logged
                // below.
                string alertType = vals[0];
                string alertText = vals[1];
                bool generateIfChecked = vals[2].Equals("True");
                bool setFieldFlag = false;

                // An education-tied alert is skipped entirely once field -62 already reads "YES".
                bool wasGivenEducationResource = string.Equals("YES", this.getFieldVal(-62));
                if (generateIfChecked && wasGivenEducationResource)
                    return;

                if (alertType.Equals("Prompt"))
                {
                    if (generateIfChecked)
                    {
                        // For an education-tied prompt, answering Yes is what marks field -62.
                        if (DialogResult.Yes.Equals(MessageBox.Show(alertText + "\r\n\r\n Yes: Check Radiobutton Patient was Provided Education Resource [ARRA tab]\r\n No: Ignore", "Alert for " + code, MessageBoxButtons.YesNo)))
                        {
                            setFieldFlag = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(alertText, "Alert for " + code);
                    }
                }
                else if (alertType.Equals("Letter"))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("Generate Letter: " + alertText, "Print Letter for " + code, MessageBoxButtons.YesNo)))
                    {
                        //launch letter form
                        MedComp[] visits = new MedComp[comps.Length + 1];
                        // visits puts the current record, built from the page, first, followed by
                        // every loaded earlier record in comps.
                        visits[0] = getMedComp(null, false);
                        for (int i = 0; i < comps.Length; i++)
                        {
                            visits[i + 1] = comps[i];
                        }

                        normeto.libs.AuditLog_RecordAction.AddWrapper awPatient = null;
                        new letterModule2(admin, fields, visits, getPat(out awPatient), -1, 0, alertText, 1, alAddWrapComps);
                        // Opening the letter only marks the field when the alert is
                        // education-tied, and declining the letter leaves it untouched.
                        setFieldFlag = generateIfChecked;
                    }
                }
                else if (alertType.Equals("Email"))
                {
                    normeto.libs.AuditLog_RecordAction.AddWrapper awPatient = null;
                    normeto.libs.Patient localPat = getPat(out awPatient);
                    // emailsent and EmailAttachment are cleared before the address prompt, so the
                    // flag read afterwards reflects only this alert.
                    this.emailsent = false;
                    this.EmailAttachment = null;
                    
                    normeto.libs.AuditLog_RecordAction.convertAndAdd(awPatient, NORMETOAdmin.DataActionType.VIEW, "Copying Patient email address to email", new List<NORMETOAdmin.SubDataType>() { normeto.libs.NORMETOAdmin.SubDataType.EMAIL });
                    // The patient's stored address pre-fills the prompt, and sendEmail is the
                    // handler run for the chosen address.
                    normeto.libs.admin_pu.find_admin_pu(admin, "Send Email to what address?", "Send Email", false, new EventHandler(sendEmail), false, true, localPat.getEmailAddress(), true);
                    if (this.emailsent)
                    {
                        setFieldFlag = generateIfChecked;
                    }
                }

                // Every alert kind funnels into this one write of field -62, and an exception
                // anywhere skips it.
                if (setFieldFlag)
                {
                    this.setField(-62, 0, false, "1");
                }
            }
            catch (Exception expt)
            {
                normeto.opti.utilities.Logger.WriteError(expt);
            }
        }

        /// <summary>
        /// Runs a query within access with supplied connection info
        /// </summary>
        /// <param name="accessFile"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        private System.Data.DataTable runQueryAccess(string accessFile, string query)
        {
            try
            {
                System.Data.OleDb.OleDbConnection conn = null;
                // A single connection is cached per Access file. A request for the same file
                // reuses it, reopening it if it is not open.
                if (_accessFile != null && _accessFile.Equals(accessFile))
                {
                    conn = _selectConnection;

                    if (conn != null && _selectConnection.State != System.Data.ConnectionState.Open)
                    {
                        // If reopening fails, conn goes back to null, so a fresh connection is
                        // built below.
                        try { conn.Open(); }
                        catch (Exception expt) { conn = null; }
                    }
                }
                else if (_selectConnection != null)
                {
                    // Switching to another file closes the cached connection first, and a failed
                    // close is ignored.
                    try { _selectConnection.Close(); }
                    catch (Exception expt) { }
                }

                if(conn == null)
                {
                    // The provider follows the process bitness: the Jet 4.0 provider for 32-bit
                    // and ACE 12.0 for 64-bit, since Jet has no 64-bit version.
                    if (!Environment.Is64BitProcess)
                        conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + accessFile);
                    else
                        conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + accessFile);
                    //test connection
                    conn.Open();
                }

                // The cache fields are updated only after the connection has opened, so a failed
                // open leaves them as they were.
                _selectConnection = conn;
                _accessFile = accessFile;

                // The adapter runs against an already open connection, and Fill leaves such a
                // connection open, so it stays cached for the next query.
                System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(query, _selectConnection);
                System.Data.DataTable mytable = new System.Data.DataTable();
                da.Fill(mytable);
                return mytable;
            }
            catch (Exception expt)
            {
                normeto.opti.utilities.Logger.WriteError(expt);
                // The failing query text is logged along with the exception to help trace bad SQL.
                normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.ERROR, "Error:" + expt + ":" + query);
            }

            // Errors come back as an empty table, so callers cannot tell a failed query from one
            // with no rows.
            return new System.Data.DataTable();
        }

        /// <summary>
        /// This function saves all of the information entered into the recPage into the database.
        /// <returns></returns>
        /// </summary>
        public override bool save()
        {
            if (readOnly) //Note: recPage handles the readonly field in the constructor, we don't need to disable the save function
                return false;
            bool ret = false;
            // The per-minute timer is stopped so no timed save starts while this save and its
            // prompts run.
            everyMin.Stop();
            // A manual save runs with prompts and as a closing save, so the closing-only steps in
            // secretSave, the CCD upload and the failsafe, also happen here.
            ret = secretSave(true, true);
            // The timer restarts only if its menu option is still checked, whether or not the save
            // succeeded.
            if (this.menuItem28.Checked)
                everyMin.Start();

            return ret;
        }

        /// <summary>
        /// A save with only withPrompts is treated as not closing.
        /// </summary>
        private bool secretSave(bool withPrompts)
        {
            return secretSave(withPrompts, false);
        }

        private bool secretSave(bool withPrompts, bool closing)
        {
            // Prescription-slip generation follows withPrompts: prompted saves generate it, silent
            // ones do not.
            return secretSave(withPrompts, withPrompts, closing);
        }

        /// <summary>
        /// When the page is closing or the user has begun editing the prescription, this function
        /// is activated and the page and the saved drug prescription data (and other data) is saved to
        /// the database.
        /// </summary>
        /// <param name="withPrompts"></param>
        /// <param name="generateRslip"></param>
        /// <returns></returns>
        private bool secretSave(bool withPrompts, bool generateRslip, bool closing)
        {
            if (readOnly)  //Note: recPage handles the readonly field in the constructor, we don't need to disable the save function
                return false;
            // Silent saves must not touch medical-record data while the page is in edit mode. Only
            // a prompted save may run the edit-mode branch.
            if (!withPrompts && normeto.opti.utilities.Utilities.recPage_edit_mode) //don't change MC data if in edit mode
            {
                return false;
            }

            // A save requested while a save prompt is open returns false, so a timer tick cannot
            // save in the middle of the user's answer.
            if (waiting_on_prompt)
                return false;

            int d_empid = getDoctorID();
            bool forceMCUpdate = false;

            // With noSave set, nothing is written and only the closing failsafe at the end can
            // run.
            if (!noSave)
            {
                //ENTERING EDIT MODE
                if (normeto.opti.utilities.Utilities.recPage_edit_mode)
                {
                    // In edit mode the save offers to store page layout changes instead of visit
                    // data, and it returns true without writing the record.
                    admin.resetTemplates();
                    if (!saved_edit_mode)
                    {
                        // waiting_on_prompt brackets the modal question so re-entrant saves are
                        // refused until it is answered.
                        waiting_on_prompt = true;
                        if (DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Save Data", "Would you like to Save Changes to the Records Page and/or data fields?", MessageBoxButtons.YesNo)))
                        {
                            button8_Click(null, null);
                        }

                        this.saved_edit_mode = false;
                        waiting_on_prompt = false;
                    }

                    return true;
                }

                //CLOSING
                if (!disabled)
                {
                    string stsXml = "";
                    int numst = 0;
                    bool anyDocSet = false;
                    // Before a prompted save, the prescription preview is closed and the
                    // prescription editor is detached from the main window and disposed, with any
                    // error logged.
                    if (withPrompts)
                    {
                        try
                        {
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
                        catch (Exception expt)
                        {
                            normeto.opti.utilities.Logger.WriteError(expt);
                        }
                    }

                    //check for a medication not yet added when leaving the drug tab
                    if (getComp() != null && getComp().useNewDrugRX && this.old_index == this.tabControl1.TabPages.IndexOf(tp_drug))
                    {
                        // A drug typed into the med list but not added is offered for adding.
                        // Cancel aborts the save so the user can return to the drug tab.
                        Callaren.CNIMedList medList = (Callaren.CNIMedList)findControl(-5, 0, null, getDrugTab(), null);
                        if (medList != null && !medList.isEmpty())
                        {
                            DialogResult drugDr = CustomMessageBox.ShowBox("Add Drug Before Leaving", "Medication Not Currently Added To Patient's Chart.  Would you like to add Medication?\r\n\r\nYes = Add Medication\r\nNo = Continue Without Adding\r\nCancel = Go Back To Drug Tab", MessageBoxButtons.YesNoCancel);
                            if (DialogResult.Yes.Equals(drugDr))
                                medList.saveMed();
                            else if (DialogResult.Cancel.Equals(drugDr))
                                return false;
                        }
                    }

                    if (withPrompts)
                    {
                        // Prompted saves first send the Save notification for clinical decision
                        // text, then run each alert of every diagnosis code on the record through
                        // runDiagCodeAlerts.
                        clinicalD_TextChanged(Notification.whenNot.Save, null, null);

                        //Check for any diag code alert messages - only when requested
                        string[][] vals = Rslip.getVals(getDiagCodesFromMedRecs(true));
                        for (int q = 0; q < vals.Length; q++)
                        {
                            try
                            {
                                DiagCode currDc = getDiagCode(vals[q][0]);
                                if (currDc != null)
                                {
                                    string[][] alerts = currDc.getAlerts();
                                    for (int c = 0; c < alerts.Length; c++)
                                    {
                                        runDiagCodeAlerts(alerts[c], "[" + currDc.code + "] " + currDc.diag);
                                    }
                                }
                            }
                            catch (Exception expt)
                            {
                                // A failing code is logged and the loop moves on to the next code.
                                normeto.opti.utilities.Logger.WriteError(expt);
                            }
                        }
                    }

                    // names lists the pages. Prescription pages are written straight away, and
                    // other saved pages are collected as numbered st elements.
                    if (names != null)
                    {
                        for (int i = 0; i < names.Length; i++)
                        {
                            if (names[i].save)
                            {
                                if (names[i].pres)
                                {
                                    // The contact-lens and special-instruction prescriptions are
                                    // committed from their editors before their XML is read into
                                    // the record.
                                    saveEditCLRX(false);    //saving the CL RX from the recPage
                                    saveEditSPrx();         //saving the Special Instructions RX from the recPage

                                    MedComp tmpMC = new MedComp(this.acctid, this.getMedRecDate(), d_empid, this.complete, this.endDateTime, this.mcFiColl);
                                    tmpMC.xml = CNIcomponent.makexml(this.editCLxml, "CL") + CNIcomponent.makexml(this.editSPxml, "SP");
                                    // The prescription is written only when its XML or doctor
                                    // differs from what was last saved today.
                                    if (!(todayDisplayRX != null && string.Equals(tmpMC.xml, todayDisplayRX) && tmpMC.empid == todayEmpid))
                                    {
                                        if (d_empid < 1)
                                        {
                                            // anyDocSet records that the missing-doctor question
                                            // has already been asked, so the record-level check
                                            // below does not ask again.
                                            anyDocSet = true;

                                            if (withPrompts && DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Assign a Doctor to this exam", "No Doctor Assigned to this Medical Record.  Would you like to assign a Doctor now?", MessageBoxButtons.YesNo)))
                                            {
                                                providerCmbBx.Focus();
                                                return false;
                                            }
                                        }
                                        todayDisplayRX = tmpMC.xml;

                                        // A failed prescription write aborts the whole save, and
                                        // the medical record is not written.
                                        if (!admin.updateMCRX(tmpMC))
                                        {
                                            return false;
                                        }
                                        todayDisplayRX = tmpMC.xml;

                                        this.editCLxml = CNIcomponent.getStrFromXML(tmpMC.xml, "CL");
                                        this.editSPxml = CNIcomponent.getStrFromXML(tmpMC.xml, "SP");
                                    }
                                }
                                else
                                {
                                    //make the <st#> xml
                                    numst = numst + 1;
                                    // Each non-prescription page gets the next index, so two such
                                    // pages yield st0 and st1, followed by numst 2.
                                    stsXml = stsXml + CNIcomponent.makexml(names[i].name, "st" + (numst - 1));
                                }
                            }
                        }
                    }

                    bool equalsVal = MedComp_FieldInfo_Collection.Equals(initialMcFiColl, mcFiColl);

                    // Nothing is written when no non-prescription page is saved and completion,
                    // end time and field info all match their initial values.
                    if (numst == 0 && initalComplete == complete && object.Equals(initialEndDateTime, endDateTime) && equalsVal)
                    {
                        //nothing has new pages and all other data is fine -- nothing new to save
                        return true;
                    }

                    //make the xml
                    stsXml = stsXml + CNIcomponent.makexml(numst.ToString(), "numst");
                    // The record is built with the sts block wrapped around the page list, then
                    // compared with that block removed.
                    MedComp tmp = getMedComp(CNIcomponent.makexml(stsXml, "sts"), withPrompts, generateRslip);
                    string oldMCxml = null;
                    if (!string.IsNullOrEmpty(todayDisplayMR))
                        oldMCxml = CNIcomponent.removeXML(todayDisplayMR, "sts");
                    string newMCxml = CNIcomponent.removeXML(tmp.xml, "sts"); //remove if there is a stuff node in the doc
                    // The record is written if today's saved XML is missing or differs, or if the
                    // doctor, template, completion, end time or field info changed. A blank
                    // todayTemplateid accepts any template.
                    if (!(oldMCxml != null && string.Equals(oldMCxml, newMCxml) && todayEmpid == tmp.empid && tmp.templateid != null &&
                    (string.IsNullOrEmpty(this.todayTemplateid) || tmp.templateid.Equals(this.todayTemplateid)) && 
                    (initalComplete == complete && object.Equals(initialEndDateTime, endDateTime))) || !equalsVal) //if the data currently saved isn't the same as the data saved
                    {
                        //MEDICAL RECORD DATA GETS SAVED HERE!!!
                        bool forceFieldSync = false;
                        // With prompts, an end time at or before the start time warns the user and
                        // aborts without writing.
                        if (withPrompts && tmp.endDateTime.HasValue && tmp.endDateTime <= tmp.startDateTime)
                        {
                            CustomMessageBox.ShowBox("Warning", "The End Date/Time of this medical record (encounter) needs to be greater than the Start Date/Time. Please modify the End Date/Time.", MessageBoxButtons.OK);
                            forceFieldSync = true;
                        }
                            
                        if (!anyDocSet && tmp.empid < 1)
                        {
                            // Answering Yes to assigning a doctor aborts so the provider box can
                            // be filled. Answering No saves without a doctor.
                            if (withPrompts && DialogResult.Yes.Equals(CustomMessageBox.ShowBox("Assign a Doctor to this exam", "No Doctor Assigned to this Medical Record.  Would you like to assign a Doctor now?", MessageBoxButtons.YesNo)))
                            {
                                providerCmbBx.Focus();
                                forceFieldSync = true;
                            }
                        }
                        if (forceFieldSync)
                            return false;

                        // The new XML becomes the baseline for the next comparison before the
                        // database write.
                        todayDisplayMR = tmp.xml;

                        // A non-closing save sets autoSaved, and a closing save that writes sets
                        // forceMCUpdate so the failsafe below is skipped.
                        if (!closing)
                            autoSaved = true; //This function is also initially triggered in onclosing: MainPage form event, this variable is used to see if the function has been tiggred earlier
                        else
                            forceMCUpdate = true;

                        // Silent saves pass true as the third argument, prompted saves pass false.
                        bool updated = admin.updateMC(tmp, false, !withPrompts);
                        if (updated)
                            lastSavedMc = tmp;

                        //Sends the CCD document up to the patient portal
                        if (updated && withPrompts && closing)
                            tryUploadSocCcd(tmp);

                        return updated;
                    }
                }
            }
            // When an earlier automatic save wrote the record and the closing save found nothing
            // new, the patient is still synced over HL7 and the upload is offered for the last
            // record saved.
            if (autoSaved && closing && !forceMCUpdate)
            {
                //Failsafe make sure patient data is saved
                normeto.libs.NORMETOAdmin.hl7SyncPatient(this.acctid, normeto.libs.HL7Action.ActionType.SEND_PATIENT, false, false);
                // lastSavedMc can be null if no write succeeded, and tryUploadSocCcd then does
                // nothing.
                tryUploadSocCcd(lastSavedMc);
            }
            // Reached when nothing needed saving, or when the page is disabled or in noSave mode,
            // and all of these count as success.
            return true;
        }

        private void tryUploadSocCcd(MedComp mc)
        {
            // An upload needs a record with a start time, an option other than DISABLED, and a
            // start no more than 48 hours before now. A start 47 hours ago qualifies, 49 hours
            // does not.
            if(mc != null && !admin.currentEmp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.DISABLED) && mc.startDateTime.HasValue && 
                ((admin.currentEmp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.ASK_UPLOAD_NEW_PORTAL_CCD) && !admin.currentEmp.socCcdUploadOption_onlyWhenRecComplete)
                || (admin.currentEmp.socCcdUploadOption_onlyWhenRecComplete && mc.complete))
                && (normeto.libs.NORMETOAdmin.Admin.getCurrentDate() - mc.startDateTime.Value).TotalHours <= 48)
            {
                // ccdYesNo starts at 2 so that, for ASK, only an answer of 1 from the prompt
                // uploads.
                int ccdYesNo = 2;
                if (admin.currentEmp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.ASK_UPLOAD_NEW_PORTAL_CCD))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Would you like to upload an updated Summary of Care CCD to the Patient Portal for the patient to access (VDT)?")
                        .Append(Environment.NewLine).Append("If you plan on attesting for MIPS, this is highly recommended")
                        .Append(Environment.NewLine).Append("In that case, you should be uploading a Summary of Care CCD each time you're done editing a medical record, ")
                        .Append("and no longer than 48 hours after the encounter.")
                        .Append(Environment.NewLine).Append(Environment.NewLine).Append("This prompt is enabled by default.")
                        .Append(Environment.NewLine).Append("To make this function more automated or completely disable this feature, ")
                        .Append("modify the per-employee settings under Admin->Employees in the Records settings tab.");

                    ccdYesNo = CustomMessageBox.ShowBox("Upload Summary of Care CCD to Patient Portal", sb.ToString(), new string[] { "Yes", "No" }, 2);
                }

                if (admin.currentEmp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.ALWAYS_UPLOAD_NEW_PORTAL_CCD) ||
                    (admin.currentEmp.socCcdUploadOption.Equals(Employee.SocCcdUploadOption.ASK_UPLOAD_NEW_PORTAL_CCD) && ccdYesNo == 1))
                {
                    // The invoice view for the record's location and the company data are passed
                    // with the task so the CCD uses the encounter's location.
                    Invoice_View strategy = normeto.libs.NORMETOAdmin.Admin.getInvoiceView(mc.locid);
                    Company company = normeto.libs.NORMETOAdmin.Admin.AppDataCont.getCompany();

                    // The task is built with the record's location, the current employee, the
                    // record's doctor and this account, then run immediately.
                    Ccd_Task ccdTask = new Ccd_Task(false);
                    Ccd_Task.TaskData cniTask = new Ccd_Task.TaskData(new NORMETOTaskData.TaskAction(Ccd_Task.uploadSummaryOfCareCcd), null,
                        Ccd_Task.TaskTypeEnum.ATTESTING_CCD, true, null, mc.locid, normeto.libs.NORMETOAdmin.Admin.getCurrentEmpid(), normeto.libs.NORMETOAdmin.Admin.currentEmp, mc.empid, acctid, strategy, company);
                    ccdTask.runTask(cniTask);
                }
            }
        }
    }
}
