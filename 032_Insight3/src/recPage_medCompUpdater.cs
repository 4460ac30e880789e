/*
 * Event handlers and helpers for the medical-record page: they turn string payloads passed as the
 * event sender into button commands, look up field controls, sync the patient with the
 * e-prescribing web service, and switch the page into tab-layout edit mode. Most sender-driven
 * handlers act only when the sender is a non-empty string and then call runButtonCommands with a
 * three-part command array. Tab handling shares state across handlers: Deselected records per-tab
 * scroll positions, SelectedIndexChanged restores them, loads fields lazily and updates old_index,
 * and edit mode is marked by recPage_edit_mode. The names array runs parallel to
 * tabControl1.TabPages and holds each tab's settings.
 */
using normeto.libs;
using normeto.opti.allscript;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using static normeto.opti.utilities.Utilities;

namespace Insight3
{
    public partial class recPage : mainPage_win
    {

        /// <summary>
        /// Groups decisions by their obj value, keeping groups in order of first appearance, e.g.
        /// objs A,B,A give [[A1,A2],[B]]. Each group is matched on its first element with ==, so
        /// the search is linear over existing groups; an empty input gives an empty outer list.
        /// </summary>
        List<List<ClinicalDecision>> breakDownByObj(List<ClinicalDecision> list)
        {
            List<List<ClinicalDecision>> masterList = new List<List<ClinicalDecision>>();

            foreach (ClinicalDecision ci in list)
            {
                bool foundList = false;
                foreach (List<ClinicalDecision> tempL in masterList)
                {
                    if (tempL[0].obj == ci.obj)
                    {
                        tempL.Add(ci);
                        foundList = true;
                        break;
                    }
                }

                if (!foundList)
                {
                    List<ClinicalDecision> tempL = new List<ClinicalDecision>();
                    tempL.Add(ci);
                    masterList.Add(tempL);
                }

            }

            return masterList;
        }

        /// <summary>
        /// Sender is a comma-separated list of diagnosis codes. If any one already exists on the
        /// record, a tooltip names it and nothing is added; otherwise the whole original string
        /// goes to the PromptDiag command.
        /// </summary>
        void promptDiagList(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] keys = ((string)sender).Split(',');

                List<DiagCode> diagCodes = getDiagCodes();
                if (diagCodes != null && diagCodes.Count > 0)
                {
                    for (int i = 0; i < keys.Length; i++)
                    {
                        foreach (DiagCode dc in diagCodes)
                        {
                            // Matching ignores case and surrounding spaces, e.g. key " j45 "
                            // matches stored code "J45".
                            if (string.Equals(dc.code.ToLower().Trim(), keys[i].ToLower().Trim()))
                            {
                                if (NORMETOTextBox.current_focus != null)
                                {
                                    // The tooltip is created once and reused; it shows at the
                                    // focused text box for 3000 ms and is skipped if nothing has
                                    // focus.
                                    if (promptDiagList_tt == null)
                                        promptDiagList_tt = new System.Windows.Forms.ToolTip();
                                    promptDiagList_tt.Show("Found Diagnosis Code: " + dc.code, NORMETOTextBox.current_focus, 3000);
                                }
                                // Returns on the first match, so later keys are never checked and
                                // no command runs.
                                return;
                            }
                        }
                    }
                }

                // Reached only when no key matched; the untrimmed sender string is passed on as
                // is.
                runButtonCommands(new string[] { "FDiag", "PromptDiag", (string)sender }, 0);
            }
        }

        void addBillCode(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
                runButtonCommands(new string[] { "FBill", "STV", (string)sender }, 0);
        }

        /// <summary>
        /// Sender is a code with an optional "~n" suffix naming a target slot, e.g. "J45~2" becomes
        /// code "J45" with command "FDiag:2". A code already on the record is ignored.
        /// </summary>
        void addDiagCode(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string code = (string)sender;
                int i = 0;
                if (code.Contains("~"))
                {
                    // If the text after '~' is not an integer, TryParse leaves i at 0 and the code
                    // keeps its '~' part; "~0" also falls through to the plain FDiag form.
                    if (int.TryParse(code.Substring(code.IndexOf('~') + 1), out i))
                    {
                        code = code.Substring(0, code.IndexOf('~'));
                    }
                }

                MedComp m = getMedComp("");
                AuditLog_RecordAction.AddWrapper aw = null;
                string[] diagCodes = m.getDiagCodes(fields, true, ref aw);
                // Exact, case-sensitive comparison against the codes currently held by the
                // record's MedComp.
                for (int j = 0; j < diagCodes.Length; j++)
                    if (string.Equals(diagCodes[j], code))
                        return;

                if (i == 0)
                    runButtonCommands(new string[] { "FDiag", "STV", code }, 0);
                else
                    runButtonCommands(new string[] { "FDiag:" + i, "STV", code }, 0);
            }
        }

        /// <summary>
        /// Sends RemoveDiag only when the sender exactly matches a code already on the record, so
        /// unknown codes cause no command.
        /// </summary>
        void removeDiagCode(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                MedComp m = getMedComp("");
                AuditLog_RecordAction.AddWrapper aw = null;
                string[] diagCodes = m.getDiagCodes(fields, true, ref aw);
                bool found = false;
                for (int j = 0; j < diagCodes.Length; j++)
                    if (string.Equals(diagCodes[j], (string)sender))
                    {
                        found = true;
                        break;
                    }
                if (!found)
                    return;

                runButtonCommands(new string[] { "0", "RemoveDiag", (string)sender }, 0);
            }
        }

        void infoButton(object sender, EventArgs e)
        {
            runButtonCommands(new string[] { "", "CP", "InfoButton" }, 0);
        }

        /// <summary>
        /// Sender, if numeric, picks the letter index; anything else leaves it at 0.
        /// </summary>
        void printPostLetter(object sender, EventArgs e)
        {
            int index = 0;
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                int.TryParse((string)sender, out index);
            }
            // The letter gets the current MedComp at position 0 followed by every comp in comps,
            // so the array is one longer than comps.
            MedComp[] tempComps = new MedComp[comps.Length + 1];
            tempComps[0] = getMedComp(null);
            AuditLog_RecordAction.AddWrapper aw;
            for (int i = 0; i < comps.Length; i++)
            {
                tempComps[i + 1] = comps[i];
            }
            aw = null;
            letterModule2 lm = new letterModule2(admin, fields, tempComps, getPat(out aw), index, 0, "", 1, alAddWrapComps);
        }

        /// <summary>
        /// Sender has the form "fid:text", split at the first colon only, so the text may itself
        /// hold colons, e.g. "-16:150" sets field -16 to "150". Input with no colon is ignored; a
        /// non-numeric fid makes int.Parse throw.
        /// </summary>
        void setMedRecField(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] arr = ((string)sender).Split(new char[] { ':' }, 2);
                if (arr.Length != 2)
                    return;
                int fid = int.Parse(arr[0]);
                setField(fid, 0, true, arr[1]);
            }
        }
        /// <summary>
        /// Same "fid:text" parsing as setMedRecField; the only difference is the false third
        /// argument passed to setField.
        /// </summary>
        void appendMedRecField(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] arr = ((string)sender).Split(new char[] { ':' }, 2);
                if (arr.Length != 2)
                    return;
                int fid = int.Parse(arr[0]);
                setField(fid, 0, false, arr[1]);
            }
        }

        /// <summary>
        /// Finds the control for a field on its default page; a missing field, a default_page of -1
        /// or any exception gives null.
        /// </summary>
        Control getMedCompControl(int fid)
        {
            try
            {
                Field f = getField(fields, fid);
                if (f == null || f.default_page == -1)
                    return null;
                return findControl(fid, f.default_page);
            }
            catch (System.Exception) { }
            return null;
        }
        /// <summary>
        /// As getMedCompControl, but casts to CNIPictureBox; if the control is another type the
        /// cast throws and the catch returns null.
        /// </summary>
        CNIPictureBox getPBMedCompControl(int fid)
        {
            try
            {
                Field f = getField(fields, fid);
                if (f == null || f.default_page == -1)
                    return null;
                return (CNIPictureBox)findControl(fid, f.default_page);
            }
            catch (System.Exception) { }
            return null;
        }
        /// <summary>
        /// Collects the field's control from every tab page (0 to names.Length-1), skipping pages
        /// where it is absent. The default_page check only decides whether to search at all.
        /// </summary>
        Control[] getMedCompControls(int fid)
        {
            try
            {
                Field f = getField(fields, fid);
                if (f == null || f.default_page == -1)
                    return null;

                List<Control> cs = new List<Control>();
                for (int i = 0; i < names.Length; i++)
                {
                    Control c = findControl(fid, i);
                    if (c != null)
                        cs.Add(c);
                }

                return cs.ToArray();
            }
            catch (System.Exception) { }
            return null;
        }

        /// <summary>
        /// Syncs the current patient with the e-prescribing service and then opens a single sign-on
        /// session. The patient is looked up by external ID acctid under license paid[4]; if absent
        /// it is saved, otherwise updated, and then fetched again so rp reflects the service's
        /// copy.
        /// </summary>
        void SSO()
        {
            string[] paid = admin.readAllScriptPaid();
            // Credentials come from readAllScriptPaid by fixed index: [1],[2],[0],[3] go to the
            // service constructor and [4] is the license ID used below.
            ASWebServices ws = new ASWebServices(NORMETOAdmin.rootDir, paid[1], paid[2], paid[0], paid[3], NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]), NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));
            userguiid = getUserguid();
            PatientID pid = new PatientID();
            pid.LicenseID = paid[4];
            pid.Type = PatientIDType.External;
            pid.Value = acctid.ToString();
            resultsPat rp = ws.getPatientObj(pid);
            if (!rp.pass)
            {
                AuditLog_RecordAction.AddWrapper aw = null;
                results res = ws.savePatient(admin.convertCNIPatientToASPatient(getPat(out aw), paid[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (!res.pass)
                {
                    MessageBox.Show("Unable to load Patient." + res.text);
                }
                // Re-fetched even when the save failed, so rp.p may still be null and is checked
                // below.
                rp = ws.getPatientObj(pid);
            }
            else
            {
                AuditLog_RecordAction.AddWrapper aw = null;
                results res = ws.updatePatientResults(rp.p, admin.convertCNIPatientToASPatient(getPat(out aw), paid[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (res.pass)
                {
                    // On a failed update rp keeps the record from the first lookup, so its CCR is
                    // still used below.
                    rp = ws.getPatientObj(pid);
                }
                else
                {
                    CustomMessageBox.ShowBox("Error updating Patient", res.text);
                }
            }

            if (rp.p == null)
            {
                MessageBox.Show("Error retrieving Patient. If error is due to multiple Patients, then merge to fix.\r\n" + rp.text);
            }
            else
            {
                // Keeps the service's CCR for the patient as the baseline in original_ccr.
                original_ccr = rp.p.CCR;
            }

            if (string.IsNullOrEmpty(userguiid))
            {
                MessageBox.Show("Either No Doctor Assigned Or The Doctor Assigned Is Not Registered With A USER-GUID", "No USER-GUI Found.");
            }
            else
            {
                // eprescribeReturn is handed to the service as the callback for when the session
                // returns.
                ws.SSO(userguiid, acctid, paid[4], new EventHandler(eprescribeReturn));
            }
        }

        /// <summary>
        /// Converts field -16, read as whole pounds, to kilograms rounded to 2 places, e.g. "150"
        /// gives 68.04. Empty, "0" or non-integer text (such as "150.5") gives an empty string.
        /// </summary>
        string getWeightKG()
        {
            string weight = getFieldVal(-16);
            if (string.IsNullOrEmpty(weight) || weight.Equals("0"))
                return "";

            int pounds = 0;
            if (!int.TryParse(weight, out pounds))
                return "";
            return Math.Round(pounds * 0.45359236001968384, 2).ToString();
        }

        /// <summary>
        /// switch mode from view to edit
        /// </summary>
        void switchToEditMode()
        {
            // Remembered so the same tab can be reselected after the tabs are rebuilt from the
            // INI.
            int original = tabControl1.SelectedIndex;
            if (btnCreateMedRec.Visible)
            {
                //do the initial edit click needed to add initial comp
                btnCreateMedRec_Click(null, null);
            }
            quickKeyPanel.Visible = false;

            editBtn.Visible = false;
            btnAddAddendum.Visible = false;
            listView2.Visible = false;
            // The page is hidden while controls are swapped and tabs regenerated, and shown again
            // at the end.
            Visible = false;
            hideBottom();
            comboBox2.Visible = false;
            mrStartDateTimeLbl.Visible = false;
            mrStartDateTimeTB.Visible = false;
            mrEndDateTimeLbl.Visible = false;
            mrEndDateTimeCB.Visible = false;
            mrEndDateTimePicker.Visible = false;
            tabControl1.Visible = false;
            recPage_edit_mode = true;
            mcsCompleteCB.Visible = false;
            // Auto log-off is stopped while the layout is being edited.
            admin.stopAutoLogOff();
            editRecsHelp.Visible = true;

            // Tabs are cleared and rebuilt by generateFromINI, then displayTabEdit fills the edit
            // view; it is also hooked to later tab changes.
            tabControl1.TabPages.Clear();
            providerCmbBx.Visible = false;
            checkBox1.Visible = true;
            checkBox2.Visible = true;
            chkSummaryTab.Visible = true;
            panel4.Visible = true;
            textBox2.Visible = true;
            top_name.Text = "";
            NextAppointment.Visible = false;
            PreviousAppointment.Visible = false;
            NewAppointment.Visible = false;
            panel3.Visible = false;
            btnShiftF8.Visible = false;
            generateFromINI(null);
            displayTabEdit(null, null);
            tabControl1.SelectedIndexChanged += displayTabEdit;
            tabControl1.Visible = true;
            button8.Visible = true;
            button7.Visible = true;
            button16.Visible = true;
            resetTab.Visible = true;
            alphaColor.Visible = true;
            backColor.Visible = true;
            alphaSize.Visible = true;
            alphaItalic.Visible = true;
            alphaBold.Visible = true;
            fontFamily.Visible = true;
            exampleColor.Visible = true;
            tabBackColor.Visible = true;
            reOrderAll.Visible = true;
            // Lists every installed font family, then defaults the picker to Arial.
            for (int i = 0; i < System.Drawing.FontFamily.Families.Length; i++)
            {
                fontFamily.Items.Add(System.Drawing.FontFamily.Families[i].Name);
            }
            if (fontFamily.Items.Count > 0)
            {
                fontFamily.Text = "Arial";
            }
            // The field editor is created once and reused on later calls, but the context menu
            // below is rebuilt each time.
            if (rpe == null)
            {
                rpe = new recPage_edit(mp, admin, fields, f9s);
                rpe.BringToFront();
            }

            cm = new ContextMenu();
            cm.MenuItems.Add(new MenuItem("Add Field To Tab", new EventHandler(rpe.addFieldtoTab)));
            cm.MenuItems.Add(new MenuItem("Add New Field To Tab (1 line)", new EventHandler(rpe.addNewFieldtoTab)));
            cm.MenuItems.Add(new MenuItem("Push Fields (move all fields below this point down)", new EventHandler(pushFields)));
            cm.MenuItems.Add(new MenuItem("Pull Fields (move all fields below this point up)", new EventHandler(pullFields)));
            cm.MenuItems.Add(new MenuItem("Select ALL", new EventHandler(selectAll)));
            cm.MenuItems.Add(new MenuItem("Copy Fields", new EventHandler(copyFields)));
            cm.MenuItems.Add(new MenuItem("Paste Fields", new EventHandler(pasteFields)));
            cm.MenuItems.Add(new MenuItem("Paste Fields (create new)", new EventHandler(pasteFields2)));
            cm.MenuItems.Add(new MenuItem("Make Vertical Spacing Equal", new EventHandler(verticalEqual)));
            cm.MenuItems.Add(new MenuItem("Make Horizontal Spacing Equal", new EventHandler(horizontalEqual)));
            // All six Align items share moveItemEH; each stores an Alt+letter KeyEventArgs in its
            // Tag, and that Tag is what tells them apart.
            MenuItem mi = new MenuItem("Align Lefts", new EventHandler(moveItemEH));

            mi.Tag = new KeyEventArgs(Keys.L | Keys.Alt);
            cm.MenuItems.Add(mi);
            mi = new MenuItem("Align Middles - horizontal", new EventHandler(moveItemEH));
            mi.Tag = new KeyEventArgs(Keys.M | Keys.Alt);
            cm.MenuItems.Add(mi);
            mi = new MenuItem("Align Rights", new EventHandler(moveItemEH));
            mi.Tag = new KeyEventArgs(Keys.R | Keys.Alt);
            cm.MenuItems.Add(mi);
            mi = new MenuItem("Align Tops", new EventHandler(moveItemEH));
            mi.Tag = new KeyEventArgs(Keys.T | Keys.Alt);
            cm.MenuItems.Add(mi);
            mi = new MenuItem("Align Middles - vertical", new EventHandler(moveItemEH));
            mi.Tag = new KeyEventArgs(Keys.G | Keys.Alt);
            cm.MenuItems.Add(mi);
            mi = new MenuItem("Align Bottoms", new EventHandler(moveItemEH));
            mi.Tag = new KeyEventArgs(Keys.B | Keys.Alt);
            cm.MenuItems.Add(mi);

            // Right-click editing is attached only to tabs that are not pres, and to drug tabs
            // only when the editDrug INI setting is on.
            bool editDrug = NORMETOAdmin.getBoolIniVal("editDrug");
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                if (!names[i].pres && (!names[i].drug || editDrug))
                {
                    tabControl1.TabPages[i].MouseDown += MouseDown_TabPage;
                }
            }

            checkBox2.BringToFront();
            chkSummaryTab.BringToFront();

            Visible = true;
            // Reselects the earlier tab only if that index still exists after the rebuild.
            if (tabControl1.TabCount > original)
                tabControl1.SelectedIndex = original;
        }

        void tabBackColor_BackColorChanged(object sender, EventArgs e)
        {
            // Stores the colour as an ARGB int in the tab's settings so it is kept with the
            // layout, as well as painting the live tab.
            names[tabControl1.SelectedIndex].backColor = tabBackColor.BackColor.ToArgb();
            tabControl1.SelectedTab.BackColor = tabBackColor.BackColor;
        }

        /// <summary>
        /// Returns the number of USER objects held by this process via GetGuiResources (flag 1);
        /// the Process instance is disposed after the call.
        /// </summary>
        int getUserObjects()
        {
            using (Process p = Process.GetCurrentProcess())
            {
                return GetGuiResources(p.Handle, 1);
            }
        }

        /// <summary>
        /// Last scroll positions per tab index, written on Deselected; a null entry means no
        /// position was recorded.
        /// </summary>
        int?[] tabControl1_tabPages_last_HorizontalScroll_positionArr = null;
        int?[] tabControl1_tabPages_last_VerticalScroll_positionArr = null;
        /// <summary>
        /// Saves the scroll position of the tab being left, or 0 when its scrollbar is disabled or
        /// hidden. Both arrays are reallocated, losing saved values, whenever their length no
        /// longer matches the tab count.
        /// </summary>
        void tabControl1_Deselected(object sender, TabControlEventArgs e)
        {
            if (tabControl1_tabPages_last_HorizontalScroll_positionArr == null || tabControl1_tabPages_last_HorizontalScroll_positionArr.Length != tabControl1.TabPages.Count)
                tabControl1_tabPages_last_HorizontalScroll_positionArr = new int?[tabControl1.TabPages.Count];

            if (tabControl1_tabPages_last_VerticalScroll_positionArr == null || tabControl1_tabPages_last_VerticalScroll_positionArr.Length != tabControl1.TabPages.Count)
                tabControl1_tabPages_last_VerticalScroll_positionArr = new int?[tabControl1.TabPages.Count];

            if (e.TabPage != null)
            {
                if (e.TabPage.HorizontalScroll != null && e.TabPage.HorizontalScroll.Enabled && e.TabPage.HorizontalScroll.Visible)
                    tabControl1_tabPages_last_HorizontalScroll_positionArr[e.TabPageIndex] = e.TabPage.HorizontalScroll.Value;
                else
                    tabControl1_tabPages_last_HorizontalScroll_positionArr[e.TabPageIndex] = 0;

                if (e.TabPage.VerticalScroll != null && e.TabPage.VerticalScroll.Enabled && e.TabPage.VerticalScroll.Visible)
                    tabControl1_tabPages_last_VerticalScroll_positionArr[e.TabPageIndex] = e.TabPage.VerticalScroll.Value;
                else
                    tabControl1_tabPages_last_VerticalScroll_positionArr[e.TabPageIndex] = 0;
            }
        }

        void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // In edit mode with snap or grid on, the new tab is scrolled to its origin and all
            // grid and drag offsets reset so the grid lines up with control positions.
            if (tabControl1.SelectedTab != null && recPage_edit_mode && (snapOn || gridOn))
            {
                tabControl1.SelectedTab.VerticalScroll.Value = 0;
                tabControl1.SelectedTab.HorizontalScroll.Value = 0;
                gridOffsetY = gridOffsetX = lastY = lastX = lastStartY = lastStartX = 0;
            }

            if (!recPage_edit_mode)
            {
                // Leaving the drug tab with the new Rx screen: if the med list (field -5) still
                // holds an entry, ask whether to save it, discard it or go back.
                if (getComp().useNewDrugRX && old_index == tabControl1.TabPages.IndexOf(tp_drug))
                {
                    // Setting SelectedIndex back to old_index on Cancel fires this handler again;
                    // this check ends that second call straight away.
                    if (tabControl1.SelectedIndex == old_index)
                    {
                        return;
                    }

                    int fid_CNIMedList = -5;
                    CNIMedList cmlN = (CNIMedList)findControl(fid_CNIMedList, 0, null, getDrugTab());
                    if (cmlN != null && !cmlN.isEmpty())
                    {
                        DialogResult resDR = MessageBox.Show("Medication Not Currently Added To Patient's Chart.  Would you like to add Medication?\r\n\r\nYes = Add Medication\r\nNo = Continue Without Adding\r\nCancel = Go Back To Drug Tab", "Add Drug Before Leaving?", MessageBoxButtons.YesNoCancel);
                        if (DialogResult.Yes.Equals(resDR))
                        {
                            cmlN.saveMed();
                        }
                        else if (DialogResult.Cancel.Equals(resDR))
                        {
                            tabControl1.SelectedIndex = old_index;
                            // Returns before old_index is updated, so the drug tab stays the
                            // remembered tab.
                            return;
                        }
                    }
                }
            }

            int index = tabControl1.SelectedIndex;
            {

                if (index != -1)
                {
                    bool b = false;
                    // The ShiftF8 button shows only on tabs with show_scs set, and only outside
                    // edit mode; on other tabs any open rppv window is closed.
                    if (names[tabControl1.SelectedIndex].show_scs)
                        b = true;
                    if (!recPage_edit_mode)
                        btnShiftF8.Visible = b;
                    if (!b && rppv != null)
                        rppv.Close();
                    drugTab = names[index].drug;
                    // Edit-field selections belong to one tab, so they are all removed when the
                    // tab changes.
                    if (recPage_edit_mode)
                        while (editRecsSelectedFields.Count != 0)
                            removeEditRecsSelected(0);

                    int tabSelectedIndex = tabControl1.SelectedIndex;
                    // Lazy loading: unless all tabs are preloaded, or the page is in edit or
                    // read-only mode, the previous tab's control handles are released and the new
                    // tab's fields are added unless prevTabLoaded lists it.
                    if (!LoadAllTabs && !recPage_edit_mode && !readOnly)
                    {
                        destroyHandlesToControlsFromPrevTab(old_index, tabControl1);
                        if (!prevTabLoaded.Contains(tabSelectedIndex))
                            addFields(fields, f9s, pages, tabSelectedIndex, null, null);
                    }

                    tabControl1.SelectedTab.Focus();

                    // Restores a saved horizontal scroll position when the scrollbar is active and
                    // the stored value falls within Minimum and Maximum.
                    if (tabControl1.SelectedTab.HorizontalScroll != null && tabControl1.SelectedTab.HorizontalScroll.Enabled && tabControl1.SelectedTab.HorizontalScroll.Visible
                        && tabControl1_tabPages_last_HorizontalScroll_positionArr != null
                        && tabControl1_tabPages_last_HorizontalScroll_positionArr.Length < tabControl1.TabCount
                                && tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex] != null
                        && tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex] <= tabControl1.SelectedTab.HorizontalScroll.Maximum
                        && tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value >= tabControl1.SelectedTab.HorizontalScroll.Minimum)
                    {
                        if (tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex] <= tabControl1.SelectedTab.HorizontalScroll.Maximum)
                            tabControl1.SelectedTab.HorizontalScroll.Value = tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value;
                        else
                            tabControl1.SelectedTab.HorizontalScroll.Value = tabControl1.SelectedTab.HorizontalScroll.Maximum;
                    }
                    // Restores the saved vertical position the same way, clamping to Maximum when
                    // the stored value is larger.
                    if (tabControl1.SelectedTab.VerticalScroll != null && tabControl1.SelectedTab.VerticalScroll.Enabled && tabControl1.SelectedTab.VerticalScroll.Visible
                        && tabControl1_tabPages_last_VerticalScroll_positionArr != null
                        && tabControl1_tabPages_last_VerticalScroll_positionArr.Length < tabControl1.TabCount
                                && tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex] != null
                        && tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex] >= tabControl1.SelectedTab.VerticalScroll.Minimum)
                    {
                        if (tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex] <= tabControl1.SelectedTab.VerticalScroll.Maximum)
                            tabControl1.SelectedTab.VerticalScroll.Value = tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex].Value;
                        else
                            tabControl1.SelectedTab.VerticalScroll.Value = tabControl1.SelectedTab.VerticalScroll.Maximum;
                    }
                }
            }

            // Updated on every pass that reaches here, including -1 when no tab is selected.
            old_index = index;
        }

        /// <summary>
        /// Reads a tab number from the box, taking only the text before the first space, e.g. "3
        /// Vitals" gives 3. Unparseable text is logged and leaves val at -1, which triggers the
        /// warning; a different value reorders the selected tab.
        /// </summary>
        void tabIndexChanged(object sender, EventArgs e)
        {
            if (Disposing) return;

            TextBox tb = (TextBox)sender;
            int val = -1;
            try
            {
                string txt = tb.Text.Trim();
                int i = txt.IndexOf(' ');
                if (i != -1)
                {
                    val = int.Parse(txt.Substring(0, i));
                }
                else
                {
                    val = int.Parse(txt);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            if (val < 1)
            {
                MessageBox.Show("Bad value for Tab Number", "Value must be a positive integer greater than zero");
                tb.Focus();
            }
            else
            {
                int oldVal = tb.TabIndex;

                if (oldVal != val)
                {
                    reorder(val, oldVal, tabControl1.SelectedTab, true);
                }
            }
        }

        void tcCL_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // Passes drawTPItem whether editCLxml has an entry for this tab, keyed "CL" plus the
            // tab index.
            drawTPItem(CNIcomponent.getStrFromXML(editCLxml, "CL" + index) != null, e, tcCL.TabPages[index].Text);
        }

        void tcCLStuff()
        {
            // Element 5 of the CL defaults holds tab names; with none, the designer's three pages
            // are used, otherwise one page per non-null name.
            string[] nnn = admin.readCLDefaults()[5];
            if (nnn == null || nnn.Length == 0)
            {
                tcCL.Controls.Add(tabPage22);
                tcCL.Controls.Add(tabPage23);
                tcCL.Controls.Add(tabPage14);
            }
            else
            {
                for (int i = 0; i < nnn.Length; i++)
                {
                    if (nnn[i] != null)
                    {
                        TabPage tp = new TabPage(nnn[i]);
                        tp.Size = new System.Drawing.Size(392, 0);
                        tcCL.Controls.Add(tp);
                    }
                }
            }


            // oldtc_CL gets the same set of pages as tcCL, built by the same rule.
            if (nnn == null || nnn.Length == 0)
            {
                oldtc_CL.Controls.Add(tabPage2);
                oldtc_CL.Controls.Add(tabPage3);
                oldtc_CL.Controls.Add(tabPage4);
            }
            else
            {
                for (int i = 0; i < nnn.Length; i++)
                {
                    if (nnn[i] != null)
                    {
                        TabPage tp = new TabPage(nnn[i]);
                        tp.Size = new System.Drawing.Size(392, 0);
                        oldtc_CL.Controls.Add(tp);
                    }
                }
            }
        }

        void tcSP_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            // Same as tcCL_DrawItem, keyed "SP" plus the index in editSPxml.
            drawTPItem(CNIcomponent.getStrFromXML(editSPxml, "SP" + index) != null, e, tcSP.TabPages[index].Text);
        }

        void tcSP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The import button is hidden on the first tab only.
            ImportSPRX1.Visible = tcSP.SelectedIndex != 0;
            // A null sender marks a call from code, which skips saving; otherwise the edits of the
            // tab being left are saved before currentSPtab moves to the new one.
            if (sender != null)
            {
                saveEditSPrx();
            }
            currentSPtab = tcSP.SelectedIndex;
            string cur_specrx_xml = CNIcomponent.getStrFromXML(editSPxml, "SP" + currentSPtab);
            // Clears each list box's old_data before the history is refilled, so entries from the
            // previous tab do not carry over.
            for (int i = 0; i < gbSPrx.Controls.Count; i++)
            {
                NORMETOListTextBox listtb = gbSPrx.Controls[i] as NORMETOListTextBox;
                if (listtb != null)
                {
                    listtb.old_data.Clear();
                }
            }
            // Each prior Rx comp holding an entry for this tab adds its values, dated by the
            // comp's start time, then the current edit XML is shown.
            for (int i = 0; i < compsRX.Length; i++)
            {
                string xmlvalue = CNIcomponent.getStrFromXML(compsRX[i].xml, "SP" + currentSPtab);
                if (xmlvalue != null)
                {
                    addTextValuesToRXNewPage(gbSPrx, xmlvalue, NORMETOAdmin.displayDate(compsRX[i].startDateTime), "sp");
                }
            }
            MedComp.displaySpecRX(gbSPrx, cur_specrx_xml);
        }

        /// <summary>
        /// After confirmation, appends a copy of the selected tab: a new RecTabPage entry is added
        /// to the end of names (grown by one) and each control is cloned onto a new TabPage. Only
        /// Yes acts; No and Cancel do nothing.
        /// </summary>
        void textBox1_DoubleClick(object sender, EventArgs e)
        {
            int index = tabControl1.SelectedIndex;
            DialogResult resDR = MessageBox.Show("Are you sure you want to copy this tab?", "Copy Tab", MessageBoxButtons.YesNoCancel);
            if (DialogResult.Yes.Equals(resDR))
            {
                RecTabPage rtp = new RecTabPage(false, false, false, false, "ShortCut Name", "Copy Tab", 0, false);
                int nlen = names.Length + 1;
                RecTabPage[] temp = new RecTabPage[nlen];
                Array.Copy(names, 0, temp, 0, names.Length);
                temp[names.Length] = rtp;
                names = temp;
                TabPage tp = new TabPage("Copy Tab");
                tp.AutoScroll = true;
                tp.MouseDown += MouseDown_TabPage;
                tabControl1.TabPages.Add(tp);
                for (int i = 0; i < tabControl1.TabPages[index].Controls.Count; i++)
                {
                    Control temp2 = (Control)CloneObject(tabControl1.TabPages[index].Controls[i]);
                    tp.Controls.Add(temp2);
                }
                MessageBox.Show("You must save this medical record before being allowed to edit items.");
            }
        }

        void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The rename warning shows only for typing by the user (box focused), only once per
            // show_warning_title, and not while the tab still has the "Name of Tab" placeholder.
            if (textBox1.Focused && !show_warning_title)
            {
                if (!names[tabControl1.SelectedIndex].name.Equals("Name of Tab"))
                {
                    MessageBox.Show("Warning: changing the name of this tab will remove its previous history. The data will not be deleted, but you will no longer be allowed to pull up the old data from the shortcut button at the bottom.", "Rename Tab", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                show_warning_title = true;
            }
            // Every change is copied both to the tab caption and to the tab's settings entry.
            string name = textBox1.Text;
            tabControl1.SelectedTab.Text = name;
            names[tabControl1.SelectedIndex].name = name;
        }

        void textBox2_Leave(object sender, EventArgs e)
        {
            if (Disposing) return;

            // Focus is sent back to the box, but the comma text is already stored in sc_name by
            // textBox2_TextChanged.
            if (textBox2.Text.IndexOf(',') != -1)
            {
                MessageBox.Show("Shortcuts can not contain commas (',')", "Invalid Character", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox2.Focus();
            }
        }

        void textBox2_TextChanged(object sender, EventArgs e)
        {
            // Keeps the selected tab's shortcut name in step with the box on every keystroke.
            names[tabControl1.SelectedIndex].sc_name = textBox2.Text;
        }
    }
}
