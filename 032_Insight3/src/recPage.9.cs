/*
 * Loads the patient's record page for editDate. It fetches the patient's saved records and
 * prescription records and loads the one on editDate's day through setCurrentMedRec. Every other
 * record is filed as a history menu entry under the tabs it touched, and as an entry in mrCmbBx.
 * It then sets the end time, the complete checkbox and the doctor, and refreshes the allergy,
 * drug, problem and family history lists. The loading and initialLoadingOfPageNoLinking flags stay
 * set for the whole load. allemps caches the employee list for the initials shown on menu entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Media;
using Aga.Controls.Tree;
using normeto.libs;
using DORSAREN;
using normeto.opti.utilities;
using VelteRix;
using NORMETOAdmin = normeto.libs.NORMETOAdmin;
using System.Windows.Documents;
using Callaren;
using System.Windows.Forms.Integration;

namespace Insight3
{
    public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        #region Functions

        /// <summary>
        /// Order matters here. State is reset first, then records are read, then the page is drawn,
        /// then today's record and history are filled in, then the doctor is chosen. The side lists
        /// are refreshed last.
        /// </summary>
        private void displayToday()
        {
            // Clears what a previous call left, so a record from an earlier load is not kept as
            // current when editDate has no match.
            currMc = null;
            currMcrx = null;
            initialMcFiColl = null;
            mcFiColl = null;
            // loading stays true until near the end of the method and is cleared just before the
            // final snapshot of a new record.
            loading = true;

            // When PriroTro is set, the contact lens order panel is shown. Its expiry is one year
            // after the record date, and the first row of the stored defaults is applied.
            if (PriroTro)
            {
                string[][] clDefaults = admin.readCLOrderDefaults();
                clOrderPanel1.Visible = true;
                clOrderPanel1.expDate.Value = getMedRecDate().Value.AddYears(1);
                clOrderPanel1.setCB(clDefaults[0]);
            }

            initialLoadingOfPageNoLinking = true;
            // Index 0 is always the "No Doctor Assigned" entry, so doctors start at index 1. A
            // count of 2 later means exactly one doctor.
            providerCmbBx.Items.Add("No Doctor Assigned");
            drs = getAllDrs();
            providerCmbBx.Items.AddRange(drs);
            AuditLog_RecordAction.AddWrapper addWrap = null;
            // The name lookup fills addWrap. It is written to the audit log as a Displaying action
            // only when the page is editable.
            top_name.Text = admin.getPatientName(acctid, ref addWrap); if (!readOnly) normeto.libs.AuditLog_RecordAction.convertAndAdd2(addWrap, normeto.libs.NORMETOAdmin.DataActionType.Displaying);

            //set today date and time
            if (!editDate.HasValue) editDate = DateTime.Now;
            mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(editDate, "MM/dd/yyyy h:mm tt");

            // One handler is shared by every history menu item; each item's Tag tells it which
            // record was chosen.
            EventHandler bottomCMHandler = new EventHandler(bottomCM);

            if (!readOnly)
            {
                comps = admin.getMedComp(acctid, ref alAddWrapComps);
                mcExpandos = new List<object>();
                foreach (MedComp mc in comps)
                {
                    mcExpandos.Add(new MedCompExpando(this, mc));
                }
            }

            // dates and tabNames are parallel lists: index i of both becomes one mrCmbBx entry.
            List<DateTime?> dates = new List<DateTime?>();
            List<string> tabNames = new List<string>();

            if (!readOnly && normeto.opti.utilities.CNIArray.NotNullOrEmpty(comps))
            {
                for (int i = 0; i < comps.Length; i++)
                {
                    dates.Add(comps[i].startDateTime);
                    // A record's tab names are joined with single spaces, so tabs {"Exam","Plan"}
                    // give "Exam Plan".
                    string[] tabs = comps[i].getTabs();
                    StringBuilder sb = new StringBuilder();
                    for (int j = 0; j < tabs.Length; j++)
                    {
                        if (j != 0) sb.Append(' ');
                        sb.Append(tabs[j]);
                    }

                    tabNames.Add(sb.ToString());
                }
            }

            AuditLog_RecordAction.AddWrapper addWrap2 = null;
            if (!readOnly) compsRX = admin.getMedCompRX(acctid, ref addWrap2);
            // The prescription read is logged only when at least one prescription record came
            // back.
            if (!readOnly) { if (normeto.opti.utilities.CNIArray.NotNullOrEmpty(compsRX)) AuditLog_RecordAction.convertAndAdd(addWrap2, NORMETOAdmin.DataActionType.Displaying, "Displaying MedCompRX Spectacle and Contact Lens prescription"); }
            bool foundTodayInOldMedRecs = false;
            string foundTemplateName = null;
            if (!readOnly && normeto.opti.utilities.CNIArray.NotNullOrEmpty(comps))
            {
                for (int i = 0; i < comps.Length; i++)
                    if (comps[i] != null)
                    {
                        // This match compares the full string form of the start time, not just the
                        // day. The template of the matching record drives generateFromINI; with no
                        // match foundTemplateName stays null.
                        if (String.Equals(comps[i].startDateTime.ToString(), editDate.ToString()))
                            foundTemplateName = comps[i].templateid;
                    }
            }

            //draw page design early, because we will add text and controls shortly
            generateFromINI(foundTemplateName);

            //get array of flags to know which templates have details in this record
            FamilyHistoryUpdatedEventArgs familyHistoryArgs = FamilyHistoryUpdatedEventArgs.Empty;
            // One flag per template tab in names, marking tabs that hold data in the current
            // record; copied into names[i].save further down.
            int flagArrayLen = names.Length;
            bool[] flagArray = new bool[flagArrayLen];

            List<MedComp> tabulated = new List<MedComp>();
            // Starts from the company default; setCurrentMedRec replaces it with the loaded
            // record's own value.
            if (!getComp().hideMedRecComplete) initalComplete = getComp().defaultMedRecComplete;
            // In readOnly mode only the preset mc is shown and no history is built.
            if (readOnly && mc != null) setCurrentMedRec(mc, ref foundTodayInOldMedRecs, flagArray, ref familyHistoryArgs);
            else if (!readOnly && normeto.opti.utilities.CNIArray.NotNullOrEmpty(comps))
            {
                for (int i = 0; i < comps.Length; i++)//draws data from comps. these are the records
                {
                    DateTime cTime = comps[i].startDateTime.Value;
                    // Matches on calendar day only, so a record started at 9:00 and one at 16:30
                    // on editDate's day both match. Each match runs setCurrentMedRec, so currMc
                    // ends on the last one.
                    if (cTime.Year.Equals(editDate.Value.Year) && cTime.Month.Equals(editDate.Value.Month) && cTime.Day.Equals(editDate.Value.Day))
                        setCurrentMedRec(comps[i], ref foundTodayInOldMedRecs, flagArray, ref familyHistoryArgs);
                    else
                    {
                        // The "sts" block holds "numst" and the tab names "st0" to "st(numst-1)".
                        // The record gets one menu entry under each listed tab.
                        string sts = comps[i].xml.getStrFromXML("sts");
                        int numSts = sts.getIntFromXML("numst");
                        for (int j = 0; j < numSts; j++)
                        {
                            bool notFound = true;

                            //we must search for where the tabs the MR was or revisions were created go
                            string tabname = sts.getStrFromXML("st" + j) ?? "";
                            // First looks for a template tab with the same name; its menu shares
                            // the tab's index in contM.
                            for (int k = 0; k < names.Length; k++)
                            {
                                if (String.Equals(names[k].name, tabname))
                                {
                                    notFound = false;
                                    MenuItem m = new MenuItem(comps[i] + " " + getEmpInitials(comps[i].empid), bottomCMHandler);
                                    m.Tag = new MedRecDataPointer(comps[i] + " " + getEmpInitials(comps[i].empid), comps[i].startDateTime);
                                    contM[k].MenuItems.Add(m);
                                    break;
                                }
                            }
                            // Falls back to a menu whose Tag equals the tab name.
                            if (notFound)
                            {
                                for (int l = 0; l < contM.Length; l++)
                                {
                                    if (contM[l].Tag.Equals(tabname))
                                    {
                                        notFound = false;
                                        MenuItem m = new MenuItem(comps[i] + " " + getEmpInitials(comps[i].empid), bottomCMHandler);
                                        m.Tag = new MedRecDataPointer(comps[i] + " " + getEmpInitials(comps[i].empid), comps[i].startDateTime);
                                        contM[l].MenuItems.Add(m);
                                        break;
                                    }
                                }
                            }
                            // With keepOldTemplates a history button is added for the unknown tab,
                            // and the entry goes into the last menu of contM. Its Tag is the raw
                            // start time rather than a MedRecDataPointer. Without the setting, an
                            // unmatched tab gets no entry.
                            if (company.keepOldTemplates && notFound)//in this case the name is from an old template and we couldnt find"right place" to put it
                            {
                                addHistoryButton(tabname);
                                MenuItem m = new MenuItem(comps[i] + " " + getEmpInitials(comps[i].empid), bottomCMHandler);
                                m.Tag = comps[i].startDateTime;
                                contM[contM.Length - 1].MenuItems.Add(m);
                            }
                        }
                        // Every record not on editDate's day is collected and passed in one call
                        // to addTextValuesToNewPage after the loop.
                        tabulated.Add(comps[i]);
                    }

                    // Family history comes from the first record in comps. When that is also
                    // today's record, this runs after setCurrentMedRec and reassigns from the same
                    // key. Here only null is skipped, while setCurrentMedRec also skips an empty
                    // string.
                    if (i == 0)
                    {
                        string XML = comps[i].xml;
                        string fHist = XML.getStrFromXML((-76).ToString());
                    if (fHist != null) familyHistoryArgs = new FamilyHistoryUpdatedEventArgs(new FamilyHistory(fHist), comps[i]);
                    }
                }
            }

            if (System.Linq.Enumerable.Count(tabulated) != 0) addTextValuesToNewPage(null, false, null, tabulated);

            // mcFiColl is still null only when no record on editDate's day was loaded. Fresh empty
            // collections are then pushed to the controls.
            if (!readOnly && mcFiColl == null)
            {
                initialMcFiColl = new MedComp_FieldInfo_Collection();
                mcFiColl = new MedComp_FieldInfo_Collection();
                setMedCompFieldInfoToControls(mcFiColl);
            }

            if (!getComp().hideMedRecComplete)
            {
                mcsCompleteCB.Enabled = !readOnly;
                // The handler is detached while Checked is set in code, so loading does not run
                // the user change logic; it is reattached right after. The end time controls below
                // use the same pattern.
                mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
                mcsCompleteCB.Checked = initalComplete;
                complete = initalComplete;
                colorCompleteCB();
                mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
            }
            // initialEndDateTime is set by setCurrentMedRec; this method does not clear it at the
            // start.
            endDateTime = initialEndDateTime;
            mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
            mrEndDateTimeCB.Checked = endDateTime.HasValue;
            mrEndDateTimePicker.Enabled = (!readOnly) && endDateTime.HasValue;
            mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;
            mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
            if (endDateTime.HasValue) mrEndDateTimePicker.Value = endDateTime.Value;
            else if ((!readOnly) && editDate.HasValue)
            {
                // With no saved end time, the picker defaults to 15 minutes after the start, so
                // 2:00 PM gives 2:15 PM.
                mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
            }
            mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

            panel3.SendToBack();

            // No record exists for editDate's day, so the page is prepared as a new record: last
            // exams are imported into tabs with show_old, and the default procedure is set.
            if (!readOnly && !foundTodayInOldMedRecs)
            {
                for (int i = 0; i < names.Length; i++) if (names[i].show_old) importLastExam(tabControl1.TabPages[i], 0, -1);
                if (company.defaultRFP != 0) setProcedure(company.defaultRFP);
                // The page is locked until btnCreateMedRec is used when edit mode is off and the
                // company requires the button. It is also locked for an employee with empid 99999,
                // but for that employee the button stays hidden.
                if ((!normeto.opti.utilities.Utilities.recPage_edit_mode && company.reqButtNewMedRec) || (admin.currentEmp != null && admin.currentEmp.empid == 99999))
                {
                    disabled = true;
                    normeto.libs.NORMETOAdmin.set_enableAll(tabControl1, false);
                    btnCreateMedRec.Visible = true;
                    if (admin.currentEmp != null && admin.currentEmp.empid == 99999) btnCreateMedRec.Visible = false;
                }
                // When no create button is required, a new record starts unchecked.
                if ((!getComp().reqButtNewMedRec) && (!getComp().hideMedRecComplete))
                {
                    mcsCompleteCB.Enabled = !readOnly;
                    mcsCompleteCB.CheckedChanged -= mcsCompleteCB_CheckedChanged;
                    mcsCompleteCB.Checked = false;
                    colorCompleteCB();
                    mcsCompleteCB.CheckedChanged += mcsCompleteCB_CheckedChanged;
                }

                //enable end date time
                mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
                // A new record has no end time yet, but the picker is left usable on an editable
                // page.
                mrEndDateTimeCB.Checked = false;
                mrEndDateTimePicker.Enabled = (!readOnly);
                mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

                if ((!readOnly) && editDate.HasValue)
                {
                    mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
                    mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
                    mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;
                }
            }

            // spIdx is the first tab flagged pres, or -1 if none. The prescription data marks that
            // tab and its history goes into that tab's menu.
            int spIdx = -1;

            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].pres)
                {
                    spIdx = i;
                    break;
                }
            }

            // p2 records whether a prescription for editDate's day was loaded. If none was, the
            // contact lens view is redrawn empty at the end of the block.
            bool p2 = false;
            editSPxml = "";
            editCLxml = "";
            alAddWrapMcrx = null;
            // Prescription records are only handled when CrystalGUI.isVision() is true.
            if (CrystalGUI.isVision())
            { 
            if (!readOnly && normeto.opti.utilities.CNIArray.NotNullOrEmpty(compsRX))
            {
                for (int i = 0; i < compsRX.Length; i++)
                {
                    // A prescription on editDate's day becomes the current one. Its "SP" and "CL"
                    // parts drive the spectacle and contact lens tabs.
                    if (compsRX[i].startDateTime.Value.Date.Equals(editDate.Value.Date))
                    {
                        currMcrx = compsRX[i];
                        todayDisplayRX = compsRX[i].xml;
                        todayEmpid = compsRX[i].empid;

                        editSPxml = compsRX[i].xml.getStrFromXML("SP");

                        for (int k = 0; k < tcSP.TabPages.Count; k++)
                        {
                            string tabEditName = editSPxml.getStrFromXML("tabName" + k);
                            // Tab titles come from "tabName0", "tabName1" and so on in the saved
                            // data; missing or empty names keep the existing title.
                            if (tabEditName != null && !tabEditName.Equals("")) tcSP.TabPages[k].Text = tabEditName;
                        }

                        editCLxml = compsRX[i].xml.getStrFromXML("CL");

                        // Builds the audit entry for this prescription and keeps it in
                        // alAddWrapMcrx instead of logging it here.
                        AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false,
                            null, compsRX[i].startDateTime, "mcrx", 0, null, NORMETOAdmin.DataType.MedCompRx);
                        alAddWrapMcrx = new AuditLog_RecordAction.AddWrapper(al);
                        for (int k = 0; k < tcCL.TabPages.Count; k++)
                        {
                            string tabEditName = editCLxml.getStrFromXML("tabName" + k);
                            if (tabEditName != null && !tabEditName.Equals("")) tcCL.TabPages[k].Text = tabEditName;
                        }

                        // Both views are redrawn only after editSPxml and editCLxml hold today's
                        // data.
                        tcSP_SelectedIndexChanged(null, null);
                        reDrawCL(null, null);

                        // This runs after setCurrentMedRec, so the prescription's empid replaces
                        // the record's empid for the doctor choice below.
                        empid = compsRX[i].empid;
                        p2 = true;

                        if (spIdx != -1) flagArray[spIdx] = true;
                    }
                    else
                    {
                        // For an older prescription, its "SP0" text is added to gbSPrx with its
                        // date, and a history entry goes into the pres tab's menu.
                        addTextValuesToRXNewPage(gbSPrx, compsRX[i].xml.getStrFromXML("SP0"), NORMETOAdmin.displayDate(compsRX[i].startDateTime), "sp");
                        MenuItem mi = new MenuItem(compsRX[i] + " " + getEmpInitials(compsRX[i].empid), bottomCMHandler);
                        mi.Tag = new MedRecDataPointer(compsRX[i] + " " + getEmpInitials(compsRX[i].empid), compsRX[i].startDateTime);
                        if (spIdx != -1) contM[spIdx].MenuItems.Add(mi);
                        //find if this RX is a todaycomp or not
                        string dispDate = compsRX[i].startDateTime.ToString();
                        bool rxAlreadyPresent = false;
                        for (int k = 0; k < comps.Length; k++)
                        {
                            if (String.Equals(dispDate, comps[k].startDateTime.ToString()))
                            {
                                rxAlreadyPresent = true;
                                break;
                            }
                        }

                        if (!rxAlreadyPresent)
                        {
                            bool added = false;
                            for (int k = 0; k < dates.Count; k++)
                            {
                                // An entry whose day is earlier than the prescription's gets the
                                // prescription inserted in front of it. With dates on days 10 and
                                // 3, a day 5 prescription lands at index 1. An entry on the same
                                // day instead gets " RX" appended to its tab name.
                                int comparison = DateTime.Compare(dates[k].Value.Date, compsRX[i].startDateTime.Value.Date);
                                if (comparison == -1)
                                {
                                    dates.Insert(k, compsRX[i].startDateTime);
                                    tabNames.Insert(k, "RX");
                                    added = true;
                                    break;
                                }
                                else if (comparison == 0)
                                {
                                    tabNames[k] += " RX";
                                    break;
                                }
                            }

                            // added is set only by the insertion branch; otherwise the
                            // prescription is appended at the end of both lists.
                            if (!added)
                            {
                                dates.Add(compsRX[i].startDateTime);
                                tabNames.Add("RX");
                            }
                        }
                    }
                }
            }
            if ((!readOnly) && (!p2)) { reDrawCL(null, null); }
            }

            // panel3.Controls[i] is treated as the button for contM[i] and is disabled when that
            // menu has no entries.
            for (int i = 0; i < contM.Length; i++)
                if (contM[i].MenuItems.Count == 0) panel3.Controls[i].Enabled = false;

            setOldCLsSPs();

            // Tabs marked in flagArray are the ones flagged to save.
            for (int i = 0; i < names.Length; i++) names[i].save = flagArray[i];
            if(names[0].show_scs) btnShiftF8.Visible = true;
            if (!getComp().hideMedRecComplete) mcsCompleteCB.Visible = true;
            for (int i = 0; i < dates.Count; i++)
            {
                // Each entry shows the day and its tab names, for example "MM/dd/yyyy:Exam RX",
                // and keeps the full date for selection.
                MedRecDataPointer tDataPointer = new MedRecDataPointer(NORMETOAdmin.displayDate(dates[i], "MM/dd/yyyy") + ":" + tabNames[i], dates[i]);

                mrCmbBx.Items.Add(tDataPointer);
            }

            // The doctor is chosen in this order. The record's or prescription's empid comes
            // first, then 0 if the company requires it, then the only doctor in the list. Next is
            // today's appointment doctor, then the logged in employee when access level is 1 and
            // they are a doctor, then the patient's "u" value.
            if (empid != -1 && empid != 0) setDoctor(empid);
            else if (getComp().setMedRecDocToZero) setDoctor(0);
            else if (providerCmbBx.Items.Count == 2) providerCmbBx.SelectedIndex = 1;
            else
            {
                Schedule tempsch = admin.getApptToday(acctid);

                //use assigned doc
                if (tempsch != null) setDoctor(tempsch.empid);
                else
                {
                    bool currentUser = false;
                    if (admin.getSecurityAccess() == 1)
                    {
                        Employee emp = this.getEmpLoggedIn();
                        if (emp != null && emp.doctor)
                        {
                            currentUser = true;
                            setDoctor(emp.empid);
                        }
                    }
                    if (!currentUser)
                    {
                        // addWrap is reused for the patient lookup; it is not written to the audit
                        // log here.
                        Patient pat = getPat(out addWrap);
                        setDoctor(pat.getIntValue("u"));
                    }
                }
            }

            // outPutTime markers bracket each list refresh.
            admin.outPutTime("  updating allergy ");
            updateDrugAllergy(this, null);
            admin.outPutTime("  updating drug ");
            updateDrugList(this, null);
            admin.outPutTime("  updating problem ");
            updateProblemList(this, null);
            admin.outPutTime("  updating family hist ");
            updateFamilyHistory(this, familyHistoryArgs);

            // Cleared only after all the update calls. setCurrentMedRec clears it earlier for a
            // record whose data holds the WEBPAGEIMPORT marker.
            initialLoadingOfPageNoLinking = false;

            // Bill and diagnosis codes are read only after the page is fully filled.
            currentBillList = getBillCodes();
            currentDiagList = getDiagCodes();

            loading = false;
            // For a new record, the page's data is captured after imports and defaults, with
            // loading already false.
            if (!readOnly && !foundTodayInOldMedRecs)
                todayDisplayMR = getMedComp((string)null, false, false).xml;
        }

        /// <summary>
        /// Makes mc the record being edited. Its start, complete flag, end time, field info, text
        /// values, procedure, slip markers, drugs and family history are loaded, and the tabs it
        /// touched are marked in flagArray. It also sets foundTodayInOldMedRecs so displayToday
        /// treats the page as an existing record.
        /// </summary>
        private void setCurrentMedRec(MedComp mc, ref bool foundTodayInOldMedRecs, bool[] flagArray, ref FamilyHistoryUpdatedEventArgs familyHistoryArgs)
        {
            currMc = mc;

            editDate = mc.startDateTime;
            mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(editDate, "MM/dd/yyyy h:mm tt");
            if (!getComp().hideMedRecComplete) initalComplete = mc.complete;
            initialEndDateTime = mc.endDateTime;
            // initialMcFiColl keeps the collection as loaded. mcFiColl gets the result of clone,
            // and it is mcFiColl that is handed to addTextValuesToNewPage. A record without field
            // info gets two fresh empty collections.
            initialMcFiColl = mc.McFiColl;
            if (initialMcFiColl == null)
            {
                initialMcFiColl = new MedComp_FieldInfo_Collection();
                mcFiColl = new MedComp_FieldInfo_Collection();
            }
            else mcFiColl = initialMcFiColl.clone(true, true);

            mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
            mrEndDateTimeCB.Checked = mc.endDateTime.HasValue;
            mrEndDateTimePicker.Enabled = (!readOnly) && mc.endDateTime.HasValue;
            mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;
            mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
            if (mc.endDateTime.HasValue) mrEndDateTimePicker.Value = mc.endDateTime.Value;
            else if (!readOnly && !mc.endDateTime.HasValue) mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
            mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

            ignorePqrsPrompts = mc.xml.getBoolFromXML("ignorePqrsPrompts");
            addendumData = mc.getAddendum();

            foundTodayInOldMedRecs = true;
            todayDisplayMR = mc.xml;
            todayTemplateid = mc.templateid;
            // A record holding the WEBPAGEIMPORT marker clears initialLoadingOfPageNoLinking
            // before its text values are filled in.
            if (mc.xml.Contains("<WEBPAGEIMPORT/>"))
                initialLoadingOfPageNoLinking = false;
            todayEmpid = mc.empid;

            addTextValuesToNewPage(mc, true, mcFiColl, null);
            empid = mc.empid;
            // "rfbc" holds the procedure. The *_rslip keys hold what was already added to the
            // slip.
            setProcedure(mc.xml.getIntFromXML("rfbc"));
            already_added_to_rslip_rfp = mc.xml.getBoolFromXML("rfbc_rslip");
            already_added_to_rslip_diag = mc.xml.getStrFromXML("diag_rslip");
            already_added_to_rslip_bill = mc.xml.getStrFromXML("bill_rslip");
            already_added_to_rslip_notes = mc.xml.getStrFromXML("notes_rslip");
            // Notes are normalised to an empty string so later use needs no null check; the diag
            // and bill values may stay null.
            if(already_added_to_rslip_notes == null) already_added_to_rslip_notes = "";

            // When "drug_med_xml" exists, it goes to the med list control as its Text, and only if
            // useNewDrugRX is on; with the setting off, no drugs are loaded. Without that key,
            // drugs are read from the numbered fields below.
            string drug_med_xml = mc.xml.getStrFromXML("drug_med_xml");
            if (drug_med_xml != null)
            {
                if (getComp().useNewDrugRX)
                {
                    CNIMedList medList;
                    Control c = findControl(-5, 0, null, getDrugTab());
                    medList = c as CNIMedList;
                    if (medList != null)
                    {
                        medList.AcctID = acctid;
                        c.Text = drug_med_xml;
                    }
                }
            }
            else
            {
                CNIMedList medList = (CNIMedList)findControl(-5, 0, null, getDrugTab());
                if (medList != null)
                {
                    medList.AcctID = acctid;
                    // drugnum is a field, and the loop covers four drug slots of five keys each.
                    // Slot 0 uses "43", "44" and "45", and slot 1 uses "48", "49" and "50".
                    for (drugnum = 0; drugnum < 4; ++drugnum)
                    {
                        string name = mc.xml.getStrFromXML("" + (43 + (5 * drugnum)));
                        if (!string.IsNullOrEmpty(name))
                        {
                            string sig = mc.xml.getStrFromXML("" + (44 + (5 * drugnum)));
                            // Only a name decides whether a slot becomes an order. A blank sig or
                            // dispense is replaced with a single space.
                            if (string.IsNullOrEmpty(sig))
                            {
                                sig = " ";
                            }
                            string dispense = mc.xml.getStrFromXML("" + (45 + (5 * drugnum)));
                            if (string.IsNullOrEmpty(dispense))
                            {
                                dispense = " ";
                            }
                            medList.addOrder(orderWrapper.createBasicOrder(name, sig, dispense, mc.startDateTime.Value));
                        }
                    }

                }
            }
            // Each tab named in the "sts" block whose name matches a template tab sets that tab's
            // flag.
            string sts = mc.xml.getStrFromXML("sts");
            int numSts = sts.getIntFromXML("numst");
            for (int i = 0; i < numSts; i++)
            {
                string tabname = sts.getStrFromXML("st" + i);
                for (int j = 0; j < names.Length; j++)
                {
                    if (String.Equals(names[j].name, tabname))
                    {
                        flagArray[j] = true;
                        break;
                    }
                }
            }
            // The sts variable is reused here for the family history value.
            sts = mc.xml.getStrFromXML((-76).ToString());
            if (!string.IsNullOrEmpty(sts)) familyHistoryArgs = new FamilyHistoryUpdatedEventArgs(new FamilyHistory(sts), mc);
        }

        /// <summary>
        /// On first read, employees are loaded with getAllEmps(false) and cached; later reads reuse
        /// that array with no refresh.
        /// </summary>
        private Employee[] allemps
        {
            get
            {
                if (_allemps == null) _allemps = admin.getAllEmps(false);
                return _allemps;
            }
        }
        /// <summary>
        /// Returns "" for empid below 1 or when no employee matches. Initials are preferred, and
        /// the employee's ToString() is used when initials are empty.
        /// </summary>
        private string getEmpInitials(int empid)
        {
            if (empid < 1) return "";
            for (int i = 0; i < allemps.Length; i++)
                if (allemps[i].empid == empid)
                {
                    if (!string.IsNullOrEmpty(allemps[i].initials)) return allemps[i].initials;
                    return allemps[i].ToString();
                }
            return "";
        }

        /// <summary>
        /// Toggles the tooltip menu check, then stores the new state in Utilities and in the
        /// "DisplayTT" ini value.
        /// </summary>
        private void displayToolTipEh(object sender, EventArgs e)
        {
            displayToolTip.Checked = !displayToolTip.Checked; Utilities.recPage_displaytt = displayToolTip.Checked; normeto.libs.NORMETOAdmin.setBoolIniValue("DisplayTT", Utilities.recPage_displaytt);
        }
        #endregion
    }
}
