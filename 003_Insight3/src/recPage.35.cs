/*
 * Carries the medical record page's handlers for building letters, filling fields from
 * colon-delimited commands, syncing the patient with the e-prescribing web service, entering
 * layout edit mode, and managing the tab controls. Field commands arrive as strings in the sender
 * argument and resolve field ids to controls through getField and findControl. Tab handling shares
 * names, old_index, prevTabLoaded and the per-tab scroll arrays: Deselected records positions,
 * Selecting loads a tab's fields on first visit, and SelectedIndexChanged guards leaving the drug
 * tab and suspends layout on the tab left behind. The CL and SP tab controls read per-tab values
 * from XML keyed "CL"+index and "SP"+index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DORSAREN;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using normeto.opti.allscript;
using normeto.opti.aims;
using System.Windows.Media;
using Google.Authenticator;
using normeto.opti.remidio;
using normeto.opti.renlato;

namespace Insight3
{
    /// <summary>
    /// The Medical Record Page.
    /// </summary>
	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
    {
        #region InitMedRec

        /// <summary>
        /// Opens the letter module with the current record placed ahead of the existing components.
        /// The sender, when a non-empty string, carries the letter id. A non-numeric or missing id
        /// leaves it at 0.
        /// </summary>
        private void printPostLetter(object sender, EventArgs e)
        {
            int id = 0;
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                int.TryParse((string)sender, out id);
            }

            // Copies comps one slot to the right, so for three stored components new_comps holds
            // four, with index 0 being the record built by getMedComp(null, false).
            normeto.libs.MedComp[] new_comps = new normeto.libs.MedComp[comps.Length + 1];
            new_comps[0] = getMedComp(null, false);
            for (int i = 0; i < comps.Length; i++)
            {
                new_comps[i + 1] = comps[i];
            }

            AuditLog_RecordAction.AddWrapper wrap;
            // The module is constructed and not stored; anything after construction is left to
            // letterModule2 itself.
            new letterModule2(
                admin,
                fields,
                new_comps,
                getPat(out wrap),
                id,
                0,
                "",
                1,
                alAddWrapComps
            );
        }

        /// <summary>
        /// Expects "fid:text" in the sender. Split limit 2 cuts only at the first colon, so
        /// "12:a:b" gives field 12 and text "a:b". A string with no colon is ignored, and a
        /// non-numeric id makes int.Parse throw. It differs from appendMedRecField only in passing
        /// true as setField's third argument.
        /// </summary>
        private void setMedRecField(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] arr = ((string)sender).Split(new char[] { ':' }, 2);
                if (arr.Length != 2) return;

                int fid = int.Parse(arr[0]);
                setField(fid, 0, true, arr[1]);
            }
        }

        /// <summary>
        /// Replaces the pick lists of every list text box bound to a field, on all pages.
        /// "fid:a;b;c" installs a single row {a, b, c}. "fid:" with nothing after the colon reloads
        /// the field's lists from f9s through getF9s instead.
        /// </summary>
        private void setMedRecF9s(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] arr = ((string)sender).Split(new char[] { ':' }, 2);
                if (arr.Length != 2) return;

                int fid = int.Parse(arr[0]);

                Control[] controls = getMedCompControls(fid);
                string[][] new_f9s;
                if (!string.IsNullOrEmpty(arr[1])) new_f9s = new string[][] { arr[1].Split(new char[] { ';' }) };
                else new_f9s = getF9s(f9s, fid);

                // getMedCompControls returns null when the field is unknown, has no default page
                // or the lookup throws, so no control is touched then.
                if (controls != null)
                {
                    foreach (Control ctrl in controls)
                        if (ctrl is NORMETOListTextBox)
                        {
                            NORMETOListTextBox currText =
                                (NORMETOListTextBox)ctrl;
                            currText.f9s = new_f9s;
                        }
                }
            }
        }

        /// <summary>
        /// Same "fid:text" format as setMedRecField, but passes false to setField.
        /// </summary>
        private void appendMedRecField(object sender, EventArgs e)
        {
            if (sender is string && !string.IsNullOrEmpty((string)sender))
            {
                string[] arr = ((string)sender).Split(new char[] { ':' }, 2);
                if (arr.Length != 2) return;

                int fid = int.Parse(arr[0]);
                setField(fid, 0, false, arr[1]);
            }
        }

        /// <summary>
        /// The Control associated to the Field with the passed id.
        /// </summary>
        /// <param name="fid">The id of the Field.</param>
        /// <returns>The found Control.</returns>
        public Control getMedCompControl(int fid)
        {
            // A default_page of -1 is treated as "not placed", and only the default page is
            // searched, so copies of the field on other tabs are not returned. Any exception is
            // swallowed and yields null.
            try
            {
                Field field = getField(fields, fid);
                if (field == null || field.default_page == -1) return null;
                return findControl(fid, field.default_page, null, null, null);
            }
            catch (Exception e)
            {
            }
            return null;
        }

        /// <summary>
        /// Same lookup as getMedCompControl, but the cast to CNIPictureBox runs inside the try, so
        /// a control of another type also ends up as null.
        /// </summary>
        private CNIPictureBox getPBMedCompControl(int fid)
        {
            try
            {
                Field field = getField(fields, fid);
                if (field == null || field.default_page == -1) return null;
                return (CNIPictureBox)findControl(fid, field.default_page, null, null, null);
            }
            catch (Exception e)
            {
            }
            return null;
        }

        /// <summary>
        /// The Controls associated to the Field with the passed id.
        /// </summary>
        /// <param name="fid">The id of the Field.</param>
        /// <returns>The found Controls.</returns>
        private Control[] getMedCompControls(int fid)
        {
            // Unlike getMedCompControl, this searches every tab index from 0 to names.Length - 1,
            // so names and the tab pages must stay parallel. It returns an empty array when the
            // field is known but not found, and null when it is unknown, unplaced or the search
            // throws.
            try
            {
                Field field = getField(fields, fid);
                if (field == null || field.default_page == -1) return null;
                List<Control> ret = new List<Control>();
                for (int j = 0; j < names.Length; j++)
                {
                    Control c = findControl(fid, j, null, null, null);
                    if (c != null) ret.Add(c);
                }
                return ret.ToArray();
            }
            catch (Exception e)
            {
            }
            return null;
        }
        /// <summary>
        /// Pushes the current patient to the web service and then opens its single sign-on session.
        /// The patient is looked up by MRN using acctid. A missing patient is saved and fetched
        /// again, while an existing one is updated and refetched only if the update passed, so rpat
        /// may still hold the older copy on failure.
        /// </summary>
        private void SSO()
        {
            string[] info = admin.readAllScriptPaid();
            // The positions in info are fixed by readAllScriptPaid; index 4 is also reused below
            // as the LicenseID and in patient conversion.
            ASWebServices ws = new ASWebServices(NORMETOAdmin.rootDir, info[1], info[2], info[0], info[3],
                NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[0]),
                NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[1]),
                                 NORMETOAdmin.IPv6String(NORMETOAdmin.allscriptsInfoHelp[2]));

            userguiid = getUserguid();

            PatientID pid = new PatientID();

            pid.LicenseID = info[4];
            pid.Type = PatientIDType.MRN;
            pid.Value = acctid.ToString();

            resultsPat rpat = ws.getPatientObj(pid);
            if (!rpat.pass)
            {
                AuditLog_RecordAction.AddWrapper wrap;
                // When the save fails, the message is shown but the fetch below still runs, so a
                // null rpat.p is reported again by the check that follows.
                results res = ws.savePatient(admin.convertNORMETOPatientToASPatient(getPat(out wrap), info[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (!res.pass) MessageBox.Show("Unable to load Patient." + res.text);
                rpat = ws.getPatientObj(pid);
            }
            else
            {
                AuditLog_RecordAction.AddWrapper wrap;
                results res = ws.updatePatientResults(rpat.p, admin.convertNORMETOPatientToASPatient(getPat(out wrap), info[4], getWeightKG(), getFieldCode(-44), getPatientHeightCM()));
                if (res.pass)
                {
                    rpat = ws.getPatientObj(pid);
                }
                else
                {
                    CustomMessageBox.ShowBox("Error updating Patient", res.text);
                }
            }
            // original_ccr is kept only when a patient object came back; otherwise it keeps
            // whatever value it held before.
            if (rpat.p == null)
            {
                MessageBox.Show("Error retrieving Patient. If error is due to multiple Patients, then merge to fix.\r\n" + rpat.text);
            }
            else
            {
                original_ccr = rpat.p.CCR;
            }
            // The sign-on is skipped when getUserguid returns nothing, even though the patient
            // sync above has already run.
            if (string.IsNullOrEmpty(userguiid))
            {
                MessageBox.Show("Either No Doctor Assigned Or The Doctor Assigned Is Not Registered With A USER-GUID", "No USER-GUI Found.");
            }
            else
            {
                // eprescribeReturn receives control when the sign-on session returns.
                ws.SSO(userguiid, acctid, info[4], new EventHandler(eprescribeReturn));
            }
        }

        /// <summary>
        /// Returns field -16 scaled by 0.45359236 and rounded to two places, so "150" gives
        /// "68.04". Empty, "0" or a value that is not a whole number, such as "150.5", gives an
        /// empty string.
        /// </summary>
        private string getWeightKG()
        {
            string valstr = getFieldVal(-16);
            if (string.IsNullOrEmpty(valstr) || valstr.Equals("0")) return "";
            int val = 0;
            if (!int.TryParse(valstr, out val)) return "";
            return Math.Round(val * 0.45359236001968384, 2).ToString();
        }

        /// <summary>
        /// Rebuilds the page for layout editing. The page is hidden, the tabs are cleared and
        /// regenerated from the INI layout by generateFromINI, and then the editing tools, context
        /// menu and tab mouse handlers are attached before the page is shown again. The tab
        /// selected on entry is restored only if that index still exists.
        /// </summary>
        private void switchToEditMode()
        {
            int tcIndex = tabControl1.SelectedIndex;

            // A record that is not yet created is created first, so edit mode never starts from an
            // uncreated record.
            if (btnCreateMedRec.Visible)
            {
                btnCreateMedRec_Click(null, null);
            }

            quickKeyPanel.Visible = false;
            editBtn.Visible = false;
            btnAddAddendum.Visible = false;
            listView2.Visible = false;
            Visible = false;
            hideBottom();
            comboBox2.Visible = false;
            mrStartDateTimeLbl.Visible = false;
            mrStartDateTimeTB.Visible = false;
            mrEndDateTimeLbl.Visible = false;
            mrEndDateTimeCB.Visible = false;
            mrEndDateTimePicker.Visible = false;
            tabControl1.Visible = false;
            // This flag is read by the tab handlers below, for example to stop lazy field loading
            // and to clear edit selections on tab switch, so it is set before the tabs are
            // regenerated.
            Utilities.recPage_edit_mode = true;
            mcsCompleteCB.Visible = false;
            admin.stopAutoLogOff();
            editRecsHelp.Visible = true;


            // Clearing here is what makes generateFromINI start from an empty tab control rather
            // than adding to the record's tabs.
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
            // Called once by hand for the first tab; the handler subscribed next covers later tab
            // switches.
            displayTabEdit(null, null);
            tabControl1.SelectedIndexChanged += new EventHandler(displayTabEdit);
            tabControl1.Visible = true;
            button8.Visible = true; // Clear History
            button7.Visible = true; // Shortcut move up
            button16.Visible = true; // Shortcut move down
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
            // The tabs end above the edit row, as laid out (Mono does not move a hidden
            // bottom-anchored control when the page grows, so the row stayed under the tabs).
            tabControl1.Height = button8.Top - 22 - tabControl1.Top;

            // The font list is filled from the fonts installed on the machine. "Arial" is set as
            // the text only if at least one family exists.
            for (int i = 0; i < System.Drawing.FontFamily.Families.Length; i++)
            {
                fontFamily.Items.Add(System.Drawing.FontFamily.Families[i].Name);
            }
            if (fontFamily.Items.Count > 0)
            {
                fontFamily.Text = "Arial";
            }

            // -------------------- Create ContextMenu -------------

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
            // The six align items share moveItemEH. The Alt+letter KeyEventArgs in each Tag is the
            // only thing that tells them apart.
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


            // Tabs marked pres never get the drag handler. Drug tabs get it only when the
            // AllowInvalidTabRearange setting is on.
            bool allowInvalidTabRearange = IniSettings.GetIniValue<bool>(IniSettings.Settings.AllowInvalidTabRearange);

            // Indexes names by tab position, so generateFromINI must leave names and the tab pages
            // in the same order.
            for (int i = 0; i < tabControl1.TabCount; i++)
            {
                if (!names[i].pres && (!names[i].drug || allowInvalidTabRearange))
                {
                    tabControl1.TabPages[i].MouseDown += new MouseEventHandler(MouseDown_TabPage);
                }
            }

            checkBox2.BringToFront();                // 433
            chkSummaryTab.BringToFront();
            Visible = true;

            if (tabControl1.TabCount > tcIndex)
                tabControl1.SelectedIndex = tcIndex;
        }

        /// <summary>
        /// Stores the chosen colour as an ARGB int in the selected tab's settings and also paints
        /// the live tab.
        /// </summary>
        private void tabBackColor_BackColorChanged(object sender, EventArgs e)
        {
            names[tabControl1.SelectedIndex].backColor = tabBackColor.BackColor.ToArgb();
            tabControl1.SelectedTab.BackColor = tabBackColor.BackColor;
        }

        /// <summary>
        /// Records the scroll position of the tab being left, keyed by its index. Both arrays are
        /// recreated whenever the tab count changes, which discards every stored position. A hidden
        /// or disabled bar is stored as 0.
        /// </summary>
        private void tabControl1_Deselected(object sender, TabControlEventArgs e)
        {
            if (tabControl1_tabPages_last_HorizontalScroll_positionArr == null
                || tabControl1_tabPages_last_HorizontalScroll_positionArr.Length != tabControl1.TabPages.Count)
                tabControl1_tabPages_last_HorizontalScroll_positionArr = new int?[tabControl1.TabPages.Count];
            if (tabControl1_tabPages_last_VerticalScroll_positionArr == null
                || tabControl1_tabPages_last_VerticalScroll_positionArr.Length != tabControl1.TabPages.Count)
                tabControl1_tabPages_last_VerticalScroll_positionArr = new int?[tabControl1.TabPages.Count];

            if (e.TabPage != null)
            {
                if ((e.TabPage.HorizontalScroll != null) && (e.TabPage.HorizontalScroll.Enabled) && (e.TabPage.HorizontalScroll.Visible))
                    tabControl1_tabPages_last_HorizontalScroll_positionArr[e.TabPageIndex] = e.TabPage.HorizontalScroll.Value;
                else
                    tabControl1_tabPages_last_HorizontalScroll_positionArr[e.TabPageIndex] = 0;
                if ((e.TabPage.VerticalScroll != null) && (e.TabPage.VerticalScroll.Enabled) && (e.TabPage.VerticalScroll.Visible))
                    tabControl1_tabPages_last_VerticalScroll_positionArr[e.TabPageIndex] = e.TabPage.VerticalScroll.Value;
                else
                    tabControl1_tabPages_last_VerticalScroll_positionArr[e.TabPageIndex] = 0;
            }
        }

        /// <summary>
        /// Loads a tab's fields the first time it is selected. This happens only when all tabs were
        /// not loaded up front, the tab is not in prevTabLoaded, edit mode is off and the record is
        /// not read-only.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // -- adding fields if not added yet and was deleted.
            if (e.TabPage != null)
            {
                int index = tabControl1.TabPages.IndexOf(e.TabPage);
                if (!LoadAllTabs && !prevTabLoaded.Contains(index) && !Utilities.recPage_edit_mode && !readOnly)
                {
                    addFields(fields, f9s, pages, index, null, null);
                }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reacts to tab switches. In edit mode with snap or grid on, it resets scrolling and
            // grid offsets. It then guards leaving the drug tab, updates the shortcut button, and
            // in lazy mode resumes layout on the new tab while suspending and releasing handles on
            // the old one.
            if (IsDisposed || Disposing) return;

            // 390 we MUST clear the scroll bars of tab page when switching (and loading) MedRec Edit mode.
            if ((tabControl1.SelectedTab != null) && (Utilities.recPage_edit_mode)
                && ((snapOn)
                    || gridOn
                    ))
            {
                // Scrolling is zeroed together with the grid and mouse offsets so that the
                // positions used for snapping start from the tab origin.
                tabControl1.SelectedTab.VerticalScroll.Value = 0;
                tabControl1.SelectedTab.HorizontalScroll.Value = 0;
                gridOffsetX = gridOffsetY = lastX = lastY = lastStartX = lastStartY = 0; //and mouse positions
            }
            // 528 -- handling medlist
            if (!Utilities.recPage_edit_mode && getComp().useNewDrugRX
                && (tp_drug != null) && (old_index == tabControl1.TabPages.IndexOf(tp_drug)))
            {
                // Cancel below sets SelectedIndex back to old_index, which raises this event
                // again. That nested call sees SelectedIndex equal to old_index and returns here,
                // so the prompt is not shown twice.
                if (tabControl1.SelectedIndex == old_index) { return; }
                int medListShiftTabID = -5;
                Callaren.CNIMedList cnimedlist = (Callaren.CNIMedList)findControl(medListShiftTabID, 0, null, getDrugTab(), null);
                if (cnimedlist != null
                    && !cnimedlist.isEmpty()
                    )
                {
                    var confirmResult = MessageBox.Show("Medication Not Currently Added To Patient's Chart.  Would you like to add Medication?"
                        + "\r\n\r\nYes = Add Medication"
                        + "\r\nNo = Continue Without Adding"
                        + "\r\nCancel = Go Back To Drug Tab"
                        , "Add Drug Before Leaving?", MessageBoxButtons.YesNoCancel);
                    // Yes saves the pending medication and continues the switch, and No continues
                    // without saving. Cancel moves back to the drug tab and returns before
                    // old_index changes, so it still points at the drug tab.
                    if (DialogResult.Yes.Equals(confirmResult))
                    {
                        cnimedlist.saveMed();
                    }
                    else if (DialogResult.Cancel.Equals(confirmResult))
                    {
                        tabControl1.SelectedIndex = old_index;
                        return;
                    }

                }

            }

            int index = tabControl1.SelectedIndex;
            if (index != -1)
            {
                // show new eScribe
                bool showshowscs = false;
                // The shortcut button follows the new tab's show_scs flag outside edit mode. rppv
                // is closed on any tab without that flag, in either mode.
                if (names[tabControl1.SelectedIndex].show_scs) showshowscs = true;
                if (!Utilities.recPage_edit_mode)
                    btnShiftF8.Visible
                        = showshowscs;
                if (!showshowscs && rppv != null) rppv.Close();

                drugTab = names[index].drug;

                // Edit-mode field selections belong to one tab, so all are removed on every
                // switch.
                if (Utilities.recPage_edit_mode)
                    while (editRecsSelectedFields.Count != 0) removeEditRecsSelected(0);

                // Only in lazy-load mode: the new tab resumes layout if it was loaded before,
                // while the previous tab is suspended and its control handles are released.
                if (!LoadAllTabs && !Utilities.recPage_edit_mode && !readOnly)
                {
                    //move tabs around conditionally for performance
                    if (prevTabLoaded.Contains(index))
                        tabControl1.TabPages[index].ResumeLayout();
                    if (old_index != -1)
                        tabControl1.TabPages[old_index].SuspendLayout();
                    //remove ctrl handles for prev
                    destroyHandlesToControlsFromPrevTab(old_index, tabControl1);
                }
                tabControl1.SelectedTab.Focus();
            }
            // Set even when no tab is selected, so -1 marks "nothing previously selected" for the
            // checks above on the next switch.
            old_index = index;

            // 421
            if (index != -1)
            {
                if ((tabControl1.SelectedTab.HorizontalScroll != null)
                    && (tabControl1.SelectedTab.HorizontalScroll.Enabled)
                    && (tabControl1.SelectedTab.HorizontalScroll.Visible))
                {
                    if ((tabControl1_tabPages_last_HorizontalScroll_positionArr != null)
                      && (tabControl1_tabPages_last_HorizontalScroll_positionArr.Length < tabControl1.TabCount)
                     && (tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].HasValue)
                     && (tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value
                                    >= tabControl1.SelectedTab.HorizontalScroll.Minimum)
                                    && (tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value
                                                <= tabControl1.SelectedTab.HorizontalScroll.Maximum))
                    {
                        if (tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value
                                                <= tabControl1.SelectedTab.HorizontalScroll.Maximum)
                            tabControl1.SelectedTab.HorizontalScroll.Value
                                = tabControl1_tabPages_last_HorizontalScroll_positionArr[tabControl1.TabIndex].Value;
                        else tabControl1.SelectedTab.HorizontalScroll.Value = tabControl1.SelectedTab.HorizontalScroll.Maximum;
                    }
                }
                if ((tabControl1.SelectedTab.VerticalScroll != null)
                    && (tabControl1.SelectedTab.VerticalScroll.Enabled)
                    && (tabControl1.SelectedTab.VerticalScroll.Visible))
                {
                    if ((tabControl1_tabPages_last_VerticalScroll_positionArr != null)
                        && (tabControl1_tabPages_last_VerticalScroll_positionArr.Length < tabControl1.TabCount)
                        && (tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex].HasValue)
                     && (tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex].Value
                                    >= tabControl1.SelectedTab.VerticalScroll.Minimum))
                    {
                        if (tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex].Value
                                                <= tabControl1.SelectedTab.VerticalScroll.Maximum)
                            tabControl1.SelectedTab.VerticalScroll.Value
                                = tabControl1_tabPages_last_VerticalScroll_positionArr[tabControl1.TabIndex].Value;
                        else tabControl1.SelectedTab.VerticalScroll.Value = tabControl1.SelectedTab.VerticalScroll.Maximum;

                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected tab to the number typed in the box. Only the text before the first
        /// space is parsed, so "3 Vitals" gives 3. Text that fails to parse is logged and leaves
        /// -1, which falls into the error message below like any value under 1.
        /// </summary>
        private void tabIndexChanged(object sender, EventArgs e)
        {
            if (Disposing) return;

            TextBox tb = (TextBox)sender;
            int newValue = -1;
            try
            {
                string txt = tb.Text.Trim();
                int spaceIndex = txt.IndexOf(' ');
                if (spaceIndex != -1)
                {
                    newValue = int.Parse(txt.Substring(0, spaceIndex));
                }
                else
                {
                    newValue = int.Parse(txt);
                }
            }
            catch (Exception exc)
            {
                Logger.WriteError(exc);
            }

            if (newValue < 1)
            {
                // 393
                MessageBox.Show("Bad value for Tab Number", "Value must be a positive integer greater than zero");
                tb.Focus();
            }
            else
            {
                // The box's own TabIndex holds the current position, so reorder runs only when the
                // typed number differs.
                int oldValue = tb.TabIndex;
                if (newValue != oldValue)
                {
                    reorder(newValue, oldValue, tabControl1.SelectedTab, true);
                }
            }
        }

        /// <summary>
        /// The flag passed to drawTPItem is whether editCLxml holds an entry named "CL" plus the
        /// tab index, so tab 2 checks "CL2".
        /// </summary>
        private void tcCL_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            drawTPItem(normeto.libs.CNIcomponent.getStrFromXML(editCLxml, "CL" + index) != null, e, tcCL.TabPages[index].Text);
        }

        /// <summary>
        /// Builds the CL tabs in both tcCL and oldtc_CL from the sixth entry of readCLDefaults.
        /// When that entry is null or empty, three predefined pages are added to each instead. Null
        /// names are skipped, so the tab count can be smaller than the array length.
        /// </summary>
        private void tcCLStuff()
        {
            string[] tbs = admin.readCLDefaults()[5];
            if ((tbs == null) || (tbs.Length == 0))
            {
                tcCL.Controls.Add(tabPage22);
                tcCL.Controls.Add(tabPage23);
                tcCL.Controls.Add(tabPage14);
            }
            else
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    if (tbs[i] != null)
                    {
                        TabPage temp = new TabPage(tbs[i]);
                        // The new pages are given a width of 392 and a height of 0.
                        temp.Size = new Size(392, 0);
                        tcCL.Controls.Add(temp);
                    }
                }
            }

            //old
            if ((tbs == null) || (tbs.Length == 0))
            {
                oldtc_CL.Controls.Add(tabPage2);
                oldtc_CL.Controls.Add(tabPage3);
                oldtc_CL.Controls.Add(tabPage4);
            }
            else
            {
                for (int i = 0; i < tbs.Length; i++)
                {
                    if (tbs[i] != null)
                    {
                        TabPage temp = new TabPage(tbs[i]);
                        temp.Size = new Size(392, 0);
                        oldtc_CL.Controls.Add(temp);
                    }
                }
            }
        }

        /// <summary>
        /// Same drawing rule as tcCL_DrawItem, checking editSPxml for "SP" plus the index.
        /// </summary>
        private void tcSP_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;
            drawTPItem(normeto.libs.CNIcomponent.getStrFromXML(editSPxml, "SP" + index) != null, e, tcSP.TabPages[index].Text);
        }

        /// <summary>
        /// Shows the stored values for the selected SP tab. The import button is hidden on the
        /// first tab. When the handler is called with a null sender, the save step is skipped. The
        /// save runs before currentSPtab takes the new index.
        /// </summary>
        private void tcSP_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImportSPRX1.Visible = tcSP.SelectedIndex != 0;

            if (sender != null)
            {
                saveEditSPrx();
            }
            currentSPtab = tcSP.SelectedIndex;
            string doctorsSavedRXForThisTab = normeto.libs.CNIcomponent.getStrFromXML(editSPxml, "SP" + currentSPtab);
            // Each list text box's history is cleared first so that values from the previously
            // shown tab do not mix with the ones added next.
            for (int i = 0; i < this.gbSPrx.Controls.Count; i++)
            {
                NORMETOListTextBox tb = this.gbSPrx.Controls[i] as NORMETOListTextBox;
                // 315
                if (tb != null)
                {
                    tb.old_data.Clear();
                }
            }
            // Every stored compsRX entry that has an entry for this tab contributes its values
            // tagged with its start date. The doctor's own saved values for the tab are displayed
            // after all of them.
            for (int i = 0; i < this.compsRX.Length; i++)
            {
                string rxObj = normeto.libs.CNIcomponent.getStrFromXML(this.compsRX[i].xml, "SP" + currentSPtab);
                if (rxObj != null)
                {
                    // 315
                    addTextValuesToRXNewPage(this.gbSPrx, rxObj,
                            normeto.libs.NORMETOAdmin.displayDate(this.compsRX[i].startDateTime), "sp");
                }
            }
            //443
            normeto.libs.MedComp.displaySpecRX(this.gbSPrx, doctorsSavedRXForThisTab);
        }

        /// <summary>
        /// Copies the selected tab after a Yes answer; No and Cancel do nothing. A new RecTabPage
        /// is appended to names at the same moment the new TabPage is added to tabControl1, keeping
        /// the two parallel for index-based lookups.
        /// </summary>
        private void textBox1_DoubleClick(object sender, EventArgs e)
        {
            int index = tabControl1.SelectedIndex;
            if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to copy this tab?", "Copy Tab", MessageBoxButtons.YesNoCancel)))
            {
                RecTabPage page = new RecTabPage(false, false, false, false, "ShortCut Name", "Copy Tab", 0, false);
                // Grows names by one: with 5 tabs, temp holds 6 and the copy lands at index 5.
                int c = names.Length + 1;
                RecTabPage[] temp = new RecTabPage[c];
                Array.Copy(names, 0, temp, 0, names.Length);
                temp[names.Length] = page;
                names = temp;
                TabPage tp = new TabPage("Copy Tab");
                tp.AutoScroll = true;
                tp.MouseDown += new MouseEventHandler(MouseDown_TabPage);
                tabControl1.TabPages.Add(tp);

                for (int i = 0; i < tabControl1.TabPages[index].Controls.Count; i++)
                {
                    Control toAdd = (Control)CloneObject(tabControl1.TabPages[index].Controls[i]);
                    tp.Controls.Add(toAdd);
                }

                MessageBox.Show("You must save this medical record before being allowed to edit items.");
            }
        }

        /// <summary>
        /// Renames the selected tab in both the tab control and names. The warning appears only
        /// while the box has focus, once per show_warning_title reset, and not for a tab still
        /// called "Name of Tab". Text set from code still renames the tab.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (textBox1.Focused && !show_warning_title)
            {
                if (!names[tabControl1.SelectedIndex].name.Equals("Name of Tab"))
                {
                    MessageBox.Show("Warning: changing the name of this tab will remove its previous history. The data will not be deleted, but you will no longer be allowed to pull up the old data from the shortcut button at the bottom.", "Rename Tab", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                show_warning_title = true;
            }
            string newName = textBox1.Text;
            tabControl1.SelectedTab.Text = newName;
            names[tabControl1.SelectedIndex].name = newName;
        }

        /// <summary>
        /// Commas are rejected when the shortcut box loses focus, and focus is returned to the box;
        /// the text itself is left as typed.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing) return;
            if (textBox2.Text.IndexOf(',') != -1)
            {
                MessageBox.Show("Shortcuts can not contain commas (',')", "Invalid Character", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox2.Focus();
            }
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // Writes on every keystroke, so a comma typed into the box is already stored here
            // before the Leave check runs.
            names[tabControl1.SelectedIndex].sc_name = textBox2.Text;
        }

        /// <summary>
        /// Refreshes the record header when it is clicked outside edit mode. The doctor is set only
        /// on the first click, when onTop is still false. Completion, end-time and provider
        /// controls are locked for read-only records.
        /// </summary>
        private void top_click(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing) return;

            NORMETOTextBox.current_focus = null;

            if (!Utilities.recPage_edit_mode)
            {

                if (!onTop)
                {
                    setDoctor(empid);
                }

                mcsCompleteCB.Enabled = !readOnly && !btnCreateMedRec.Visible;
                mcsCompleteCB.Checked = complete;
                mrEndDateTimeCB.Enabled = !readOnly;
                mrEndDateTimePicker.Enabled = !readOnly;
                mrStartDateTimeTB.Text = NORMETOAdmin.displayDate(editDate, "MM/dd/yyyy h:mm tt");
                // The handlers are removed while the values are set from code so that these
                // assignments do not run the user-change logic; they are attached again right
                // after.
                mrEndDateTimeCB.CheckedChanged -= mrEndDateTimeCB_CheckedChanged;
                mrEndDateTimeCB.Checked = mrEndDateTimePicker.Enabled = (endDateTime.HasValue);
                mrEndDateTimeCB.CheckedChanged += mrEndDateTimeCB_CheckedChanged;

                mrEndDateTimePicker.ValueChanged -= mrEndDateTimePicker_ValueChanged;
                // With no end time, the picker defaults to 15 minutes after the record date, for
                // example 9:00 AM gives 9:15 AM. With neither value, the picker keeps its current
                // value.
                if (endDateTime.HasValue) mrEndDateTimePicker.Value = endDateTime.Value;
                else if (editDate.HasValue) mrEndDateTimePicker.Value = editDate.Value.AddMinutes(15);
                mrEndDateTimePicker.ValueChanged += mrEndDateTimePicker_ValueChanged;

                onTop = true;
                providerCmbBx.Enabled = !readOnly;

                tabControl2.Refresh();

                tabControl1.BringToFront();

                btnAddAddendum.Visible = false;
                btnCreateMedRec.BringToFront();

                // The extra button set is brought forward only when button21 is visible.
                if (button21.Visible)
                {
                    button21.BringToFront();
                    button22.BringToFront();
                    button9.BringToFront();
                    button10.BringToFront();
                    button11.BringToFront();
                    btnShiftF8.BringToFront();
                }
                if (menuItem21 != null && menuItem21.Checked)
                {
                    listView2.Visible = true;
                    listView2.BringToFront();
                }
                if (cspanel != null) cspanel.BringToFront();
            }
        }

        private void updateCLname(object sender, EventArgs e)
        {
            // The sender's parent must be an admin_pu, or this cast throws. Its text becomes the
            // selected CL tab's title before the dialog is closed.
            normeto.libs.admin_pu apu = (normeto.libs.admin_pu)((Control)sender).Parent;
            tcCL.SelectedTab.Text = apu.textBox1.Text;
            apu.Close();
        }

        /// <summary>
        /// Writes one field's text into the record XML at the slot that matches its type, and also
        /// under an "OD_" or "OS_" plus type key. i1 and i2 pick the layout grid from clrx, with i2
        /// values above 3 shifted down one, so 4 uses grid 3.
        /// </summary>
        private string updateCLRX(string xml, normeto.libs.CLTransferField field)
        {
            int at = normeto.libs.CNIcomponent.getIntFromXML(xml, "i1");
            int tt = normeto.libs.CNIcomponent.getIntFromXML(xml, "i2");
            if (tt > 3) tt--;
            string[][] data = normeto.libs.MedComp.clrx[at][tt];
            int index = -1;
            int odos = 0;
            // OD fields use odd keys and OS fields use even keys, via odos 0 or 1.
            if (!field.od)
            {
                odos = 1;
            }
            for (int r = 0; r < data.Length; r++)
            {
                for (int c = 0; c < data[r].Length; c++)
                {
                    // Cells starting with "^" are not counted. Every other cell advances index, so
                    // index counts countable cells row by row.
                    if (!data[r][c].StartsWith("^"))
                    {
                        index++;
                        string q = data[r][c];
                        // One leading "%", "!", "#" or "&" is stripped before the name is
                        // compared. The name is upper-cased and trimmed, with spaces turned into
                        // underscores, so "base curve" becomes "BASE_CURVE".
                        if (q.StartsWith("%") || q.StartsWith("!") || q.StartsWith("#") || q.StartsWith("&"))
                        {
                            q = q.Substring(1);
                        }
                        string type = q.ToUpper().Trim().Replace(' ', '_');
                        string os_type = q.ToUpper().Trim().Replace(' ', '_');
                        // A "$a/b" cell supplies separate names, the first checked as type and the
                        // second as os_type. A "$" cell with no "/" makes temp[1] throw.
                        if (q.StartsWith("$"))
                        {
                            string[] temp = q.Substring(1).Split('/');
                            type = temp[0];
                            os_type = temp[1];
                        }

                        if (type.Equals(field.type))
                        {
                            // The key is index*2 + odos + 1. For the third countable cell (index
                            // 2) that gives "5" for OD and "6" for OS.
                            xml = normeto.libs.CNIcomponent.updateXML(xml, (index * 2 + odos + 1).ToString(), field.text);
                            break;
                        }
                        else
                        {
                            if (os_type.Equals(field.type))
                            {
                                xml = normeto.libs.CNIcomponent.updateXML(xml, (index * 2 + odos + 1).ToString(), field.text);
                                break;
                            }
                        }
                    }
                }
            }

            xml = normeto.libs.CNIcomponent.updateXML(xml, (field.od ? "OD_" : "OS_") + field.type, field.text);
            return xml;
        }

        #endregion
    }
}
