/*
 * Drives the defaults editor, which shows the stored default lists of one page (picked in
 * defaultsComboBox) and one tab (picked in defaultsTabControl) and lets them be edited. The lists
 * live in the jagged array data[page][tab][item] as strings, and marketing lists live in
 * marketCollection instead. A leading "*" on an entry marks it as the default. redraw rebuilds the
 * tabs and controls for the current selection, and saveData copies the visible list back into data
 * under current_combo and current_tp, so it must run before those two fields change. save() turns
 * some starred patient entries into ids and hands each page's arrays to the admin object for
 * writing.
 */
using System;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using Callaren;
using System.Text;

namespace Insight3
{
    public partial class adminPage_def : AdminUserControl
    {
        /// <summary>
        /// Brings the whole panel in line with the selected page and tab, rebuilding tab pages only
        /// when the page changes and reloading list contents only when the skip test below fails.
        /// Button visibility, enabling and group box size are set again on every call, whichever
        /// branch ran. Pass savefirst = true when the visible list holds edits that belong to the
        /// tab being left.
        /// </summary>
        public virtual void redraw(bool savefirst)
        {
            if (NORMETOAdmin.DebugMode) Logger.MessageBoxShow("starting redraw()");
            if (savefirst)
            {
                // Must come before current_combo and current_tp are reassigned, because saveData
                // stores the visible list under those two fields; saving later would file the old
                // tab's values under the new tab.
                saveData();
            }

            // Sorting is switched off so that rows appear in array order, which lets a row's
            // position or Tag map straight back to its index in data.
            listView1.ListViewItemSorter = null;
            defaultsListBox.Sorted = false;

            int ind = defaultsComboBox.SelectedIndex;
            if (ind == -1)
            {
                // The handler is detached so that forcing index 0 does not raise
                // SelectedIndexChanged and start a nested redraw.
                defaultsComboBox.SelectedIndexChanged -= defaultsComboBox_SelectedIndexChanged;
                if (defaultsComboBox.Items.Count > 0) defaultsComboBox.SelectedIndex = 0;
                defaultsComboBox.SelectedIndexChanged += defaultsComboBox_SelectedIndexChanged;

                // Setting None makes the page comparison below fail, so the tab pages are always
                // built after the combo had no selection.
                current_combo = cboPages.None;
                ind = 0;
            }

            // Matching the combo's text against comboValues overrides the raw SelectedIndex, so
            // the combo's item order need not follow comboValues; if no text matches, ind keeps
            // the selected index (or 0).
            for (int i = 0; i < comboValues.Length; i++)
            {
                if (defaultsComboBox.Text.Equals(comboValues[i]))
                {
                    ind = i;
                    break;
                }
            }

            if (ind != (int)current_combo)
            {
                current_combo = (cboPages)ind;

                // Clearing and adding tab pages can move SelectedIndex, so the handler is detached
                // to stop those changes from calling redraw again partway through the rebuild.
                defaultsTabControl.SelectedIndexChanged -= defaultsTabControl_SelectedIndexChanged;
                defaultsTabControl.TabPages.Clear();

                for (int i = 0; i < page_values[ind].Length; i++)
                {
                    defaultsTabControl.TabPages.Add(new TabPage(page_values[ind][i]));
                }

                defaultsTabControl.SelectedIndexChanged += defaultsTabControl_SelectedIndexChanged;
                // -1 matches no real tab index, so the reload test below always fails after a page
                // change and the first tab's contents get loaded.
                current_tp = -1;

                // Tab control height is fixed per page index: 0 gives 178, 1 gives 149, 2 gives
                // 92, 4, 6 and 10 give 64, and every other page gives 30.
                if (ind == 0)
                {
                    defaultsTabControl.Height = 178;
                }
                else if (ind == 1)
                {
                    defaultsTabControl.Height = 149;
                }
                else if (ind == 2)
                {
                    defaultsTabControl.Height = 92;
                }
                else if (ind == 6 || ind == 4 || ind == 10)
                {
                    defaultsTabControl.Height = 64;
                }
                else
                    defaultsTabControl.Height = 30;

                defaultsListBox.Width = groupBox1.Width - 20;                
            }

            // Disables the set-default button on listed page and tab pairs. For example, on page 3
            // it stays enabled only on tabs 4 and 6, and on page 2 it is disabled on tabs 0 and
            // 14.
            setDefaultButt.Enabled = !((ind == 2 && (defaultsTabControl.SelectedIndex == 0 || defaultsTabControl.SelectedIndex == 14)) ||
                                        (ind == 3 && (defaultsTabControl.SelectedIndex != 4 && defaultsTabControl.SelectedIndex != 6)) ||
                                        (ind == 6 && (defaultsTabControl.SelectedIndex != 1 && defaultsTabControl.SelectedIndex != 5 && defaultsTabControl.SelectedIndex != 6 && defaultsTabControl.SelectedIndex != 7 && defaultsTabControl.SelectedIndex != 9 && defaultsTabControl.SelectedIndex != 10)) ||
                                        (ind == 0 && (defaultsTabControl.SelectedIndex == 13 || defaultsTabControl.SelectedIndex == 15 || defaultsTabControl.SelectedIndex == 16 || defaultsTabControl.SelectedIndex == 27 || defaultsTabControl.SelectedIndex == 28)) || (ind == 11 && defaultsTabControl.SelectedIndex == 2) || 
                                        (ind == 1 && (defaultsTabControl.SelectedIndex == 23 || defaultsTabControl.SelectedIndex == 24 || defaultsTabControl.SelectedIndex == 25 || defaultsTabControl.SelectedIndex == 26)));
            // On page 3, when an external contacts supplier exists, the button is repurposed as a
            // refresh button and enabled. The handler is removed before it is added so that
            // repeated redraws leave only one subscription; removing a delegate that was never
            // added does nothing.
            if (3 == ind && admin.getExternalContactsSupplier() != null)
            {
                setDefaultButt.Enabled = true;
                setDefaultButt.Click -= new EventHandler(this.setDefault_Click);
                setDefaultButt.Text = "Refresh Info";
                setDefaultButt.Click -= new EventHandler(this.RefreshExternal_Click);
                setDefaultButt.Click += new EventHandler(this.RefreshExternal_Click);
            }

            // The drug panels and their list views are all hidden first; the drug branch below
            // shows only the one for the current tab.
            btnImportDefaults.Visible = false;

            panelDrugInteractions.Visible = false;
            panelDrugFormulary.Visible = false;
            panelDrugSystemic.Visible = false;
            panelDrugSig.Visible = false;

            interactionsListView.Visible = false;
            f9formularyListView.Visible = false;
            f9SysMedListView.Visible = false;
            f9MedSigListView.Visible = false;

            // From here ind holds the tab index rather than the page index.
            ind = defaultsTabControl.SelectedIndex;
            if (ind == -1)
            {
                ind = 0;
            }

            // Contents are left as they are when the same tab is shown again, except in these
            // cases: tab 0, any tab of the VSP frames or marketing pages, page 0's tabs 6, 7 and
            // 18, and frames tab 23 redrawn without saving. For example, reselecting page 0 tab 6
            // always reloads.
            if (ind == current_tp && ((int)current_combo != 0 || (ind != 6 && current_tp != 6 && ind != 7 && current_tp != 18) ) && (current_combo != cboPages.CBO_FRAMES_PAGE_VSP && current_combo != cboPages.CBO_MARKETING && current_tp != 0) && !(current_combo == cboPages.CBO_FRAMES_PAGE && ind == 23 && !savefirst))
            {
            }
            else
            {
                // current_tp changes only here and through the -1 resets, so it always names the
                // tab whose contents are on screen.
                current_tp = ind;

                // show the ListView
                if (current_combo == cboPages.CBO_FRAMES_PAGE && (ind < 10 || ind == 23 || ind == 26 || ind == 28) && !(ind == 11 || ind == 12) || ((int)current_combo == 0 && (ind == 7 || ind == 6 || ind == 18)) || current_combo == cboPages.CBO_FRAMES_PAGE_VSP || current_combo == cboPages.CBO_EXAMS)
                {
                    // The multi-column list view is used for frames tabs below 10 plus tabs 23, 26
                    // and 28, for page 0 tabs 6, 7 and 18, and for every tab of the VSP frames and
                    // exams pages; all other tabs use the list box.
                    listView1.BeginUpdate();
                    if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2)
                    {
                        // The filter combos are reset to their first entry with their handlers
                        // detached, so the reset does not run their change logic. The lens list is
                        // then loaded from the database once and kept in lensListFromDB for later
                        // redraws.
                        comboLensStyle.SelectedIndexChanged -= comboLensStyle_SelectedIndexChanged;
                        comboLensMater.SelectedIndexChanged -= comboLensMater_SelectedIndexChanged;
                        if (comboLensMater.Items.Count > 0) comboLensMater.SelectedIndex = 0;
                        if (comboLensStyle.Items.Count > 0) comboLensStyle.SelectedIndex = 0;
                        comboLensStyle.SelectedIndexChanged += comboLensStyle_SelectedIndexChanged;
                        comboLensMater.SelectedIndexChanged += comboLensMater_SelectedIndexChanged;
                        listView1.MultiSelect = true;
                        panelFilter.Visible = true;
                        panelFilter.BringToFront();
                        if (lensListFromDB == null) loadDBLensList();
                    }
                    else
                    {
                        if (current_combo == cboPages.CBO_FRAMES_PAGE)
                        {
                            listView1.MultiSelect = true;
                        }
                        else
                            listView1.MultiSelect = false;
                        panelFilter.Visible = false;
                    }

                    listView1.Width = groupBox1.Width - 20;
                    defaultsListBox.Visible = false;
                    listView1.Visible = true;
                    listView1.Items.Clear();

                    // Either level of data can be null for a page or tab that has never been
                    // filled; the list then stays empty.
                    if (data[(int)current_combo] != null && data[(int)current_combo][current_tp] != null)
                    {
                        for (int i = 0; i < data[(int)current_combo][current_tp].Length; i++)
                        {
                            // Rows for which getLVItem returns null are skipped, but i still
                            // counts them, so each row's Tag keeps the true index into data.
                            // removeBillCode relies on that index when it writes edits back.
                            ListViewItem item = getLVItem(data[(int)current_combo][current_tp][i]);
                            if (item != null)
                            {
                                item.Tag = i.ToString();
                                listView1.Items.Add(item);
                            }
                        }
                    }

                    listView1.EndUpdate();
                }
                else
                {
                    // show the ListBox
                    if (current_combo == cboPages.CBO_DRUG_RX && current_tp != 0)
                    {
                        listView1.Visible = false;
                        defaultsListBox.Visible = false;
                        btnMoveUp.Visible = false;
                        btnMoveDown.Visible = false;
                        // The set-default button is hidden for all drug tabs here; only case 6
                        // shows it again.
                        setDefaultButt.Visible = false;
                        btnSort.Visible = false;

                        switch (current_tp)
                        {
                            case 1:
                                drugInteractionWrapper.populateListView(interactionsListView);
                                panelDrugInteractions.Visible = true;
                                interactionsListView.Visible = true;
                                break;
                            case 2:
                                btnMoveUp.Visible = true;
                                btnMoveDown.Visible = true;

                                drugF9Wrapper.populateListView(f9SysMedListView);
                                panelDrugSystemic.Visible = true;
                                f9SysMedListView.Visible = true;
                                break;
                            case 3:
                                btnMoveUp.Visible = true;
                                btnMoveDown.Visible = true;

                                formularyWrapper.populateListView(f9formularyListView);
                                panelDrugFormulary.Visible = true;
                                f9formularyListView.Visible = true;
                                break;
                            case 4:
                                sigListWrapper.populateListView2(f9MedSigListView);
                                panelDrugSig.Visible = true;
                                f9MedSigListView.Visible = true;
                                break;

                            case 5:
                                // Builds one label per problem severity value, in the order of
                                // SelectableItem.problemseverity.
                                string[] problemNumbers = new string[SelectableItem.problemseverity.Length];
                                for (int i = 0; i < problemNumbers.Length; i++)
                                    problemNumbers[i] = SelectableItem.problemseverity[i].ToString();

                                defaultsListBox.BeginUpdate();
                                defaultsListBox.Visible = true;
                                btnAdd.Visible = false;
                                btnRemove.Visible = false;
                                defaultsListBox.Items.Clear();

                                if (data[(int)current_combo] != null && data[(int)current_combo][current_tp] != null)
                                {
                                    for (int i = 0; i < problemNumbers.Length; i++)
                                    {
                                        string problemText = string.Empty;
                                        // A label gets a star when any stored entry starts with
                                        // "*" and ends with the label's text. For example, a
                                        // stored "*2" shows the label "2" as "*2".
                                        foreach (string st in data[(int)current_combo][current_tp])
                                            if (st.EndsWith(problemNumbers[i]) && st.StartsWith("*"))
                                            {
                                                problemText += "*"; break;
                                            }
                                        problemText += problemNumbers[i];

                                        defaultsListBox.Items.Add(problemText);
                                    }
                                }
                                defaultsListBox.EndUpdate();
                                break;
                            case 6:
                                defaultsListBox.BeginUpdate();
                                defaultsListBox.Visible = true;
                                btnAdd.Visible = false;
                                btnRemove.Visible = false;
                                defaultsListBox.Items.Clear();

                                // Case 6 always lists these four fixed choices. For example,
                                // stored ["Few", "*Some"] shows None, Few, *Some, All.
                                string[] slow = { "None", "Few", "Some", "All" };

                                bool foundStar = false;
                                if (data[(int)current_combo] != null && data[(int)current_combo][current_tp] != null)
                                {
                                    for (int i = 0; i < slow.Length; i++)
                                    {
                                        string problemText = string.Empty;
                                        foreach (string st in data[(int)current_combo][current_tp])
                                            if (st.EndsWith(slow[i]) && st.StartsWith("*"))
                                            {
                                                problemText += "*"; foundStar = true; break;
                                            }
                                        problemText += slow[i];

                                        defaultsListBox.Items.Add(problemText);
                                    }
                                }

                                // With no starred entry, or with no stored data at all, the list
                                // is rebuilt with "None" marked as the default.
                                if (!foundStar)
                                {
                                    defaultsListBox.Items.Clear();
                                    slow[0] = "*" + slow[0];
                                    defaultsListBox.Items.AddRange(slow);
                                }
                                defaultsListBox.EndUpdate();
                                setDefaultButt.Visible = true;
                                break;
                        }

                    }
                    else if (current_combo == cboPages.CBO_MARKETING && current_tp == 0)
                    {
                        // Marketing tab 0 lists the live marketCollection entries and allows
                        // reordering; these entries are not kept in data.
                        listView1.Visible = false;
                        defaultsListBox.BeginUpdate();
                        defaultsListBox.Visible = true;
                        btnMoveUp.Visible = true;
                        btnMoveDown.Visible = true;
                        setDefaultButt.Visible = false;

                        panelDrugInteractions.Visible = false;
                        panelDrugFormulary.Visible = false;
                        panelDrugSystemic.Visible = false;
                        panelDrugSig.Visible = false;

                        interactionsListView.Visible = false;
                        f9formularyListView.Visible = false;
                        f9SysMedListView.Visible = false;
                        f9MedSigListView.Visible = false;

                        defaultsListBox.Items.Clear();
                        if (marketCollection != null)
                        {
                            if (marketCollection.marketList.Count > 0)
                            {
                                defaultsListBox.Items.AddRange(marketCollection.marketList.ToArray());
                            }
                        }
                        defaultsListBox.EndUpdate();

                    }
                    else if (current_combo == cboPages.CBO_MARKETING && current_tp == 1)
                    {
                        // Marketing tab 1 lists the trashed entries as read-only, with move
                        // buttons hidden; restoreBtn is shown for this tab further down.
                        listView1.Visible = false;
                        defaultsListBox.BeginUpdate();
                        defaultsListBox.Visible = true;
                        btnMoveUp.Visible = false;
                        btnMoveDown.Visible = false;
                        setDefaultButt.Visible = false;

                        panelDrugInteractions.Visible = false;
                        panelDrugFormulary.Visible = false;
                        panelDrugSystemic.Visible = false;
                        panelDrugSig.Visible = false;

                        interactionsListView.Visible = false;
                        f9formularyListView.Visible = false;
                        f9SysMedListView.Visible = false;
                        f9MedSigListView.Visible = false;

                        defaultsListBox.Items.Clear();
                        if (marketCollection != null)
                        {
                            if (marketCollection.trashMarketList != null)
                            {
                                if (marketCollection.trashMarketList.Count > 0)
                                {
                                    defaultsListBox.Items.AddRange(marketCollection.trashMarketList.ToArray());
                                }
                            }
                        }
                        defaultsListBox.EndUpdate();
                    }
                    else
                    {
                        // Page 0 tab 16 hides the move and set-default buttons.
                        bool notSortable = (((int)current_combo == 0) && ((current_tp == 16))) ||
                                           (current_combo == cboPages.CBO_MARKETING && current_tp == 0);

                        listView1.Visible = false;
                        defaultsListBox.BeginUpdate();
                        defaultsListBox.Visible = true;
                        btnMoveUp.Visible = !notSortable;
                        btnMoveDown.Visible = !notSortable;
                        setDefaultButt.Visible = !notSortable;

                        panelDrugInteractions.Visible = false;
                        panelDrugFormulary.Visible = false;
                        panelDrugSystemic.Visible = false;
                        panelDrugSig.Visible = false;

                        interactionsListView.Visible = false;
                        f9formularyListView.Visible = false;
                        f9SysMedListView.Visible = false;
                        f9MedSigListView.Visible = false;

                        defaultsListBox.Items.Clear();
                        // set data to  ListBox
                        // first clear it
                        // then add items

                        if (data[(int)current_combo] != null && data[(int)current_combo][current_tp] != null)
                        {
                            for (int i = 0; i < data[(int)current_combo][current_tp].Length; i++)
                            {
                                // Entries that carry an XML field "a" show that field's text;
                                // other entries are shown as their raw string.
                                string ss = CNIcomponent.getStrFromXML(data[(int)current_combo][current_tp][i], "a");
                                if (ss != null)
                                {
                                    defaultsListBox.Items.Add(ss);
                                }
                                else
                                {
                                    defaultsListBox.Items.Add(data[(int)current_combo][current_tp][i]);
                                }
                            }
                        }
                        defaultsListBox.EndUpdate();
                    }

                }
                if (NORMETOAdmin.DebugMode) Logger.MessageBoxShow("finished redraw()");
            }
            // Everything from here runs on every redraw, including when the content reload was
            // skipped.
            restoreBtn.Visible = current_combo == cboPages.CBO_MARKETING && current_tp == 1;
            btnEdit.Visible = ((int)current_combo == 0 && (current_tp == 6 || current_tp == 7 || current_tp == 18)) ||
                (current_combo == cboPages.CBO_MARKETING && current_tp == 0) || 
                (current_combo == cboPages.CBO_FRAMES_PAGE && (current_tp == 23 || current_tp == 26));
            btnExport.Visible = ((int)current_combo == 0 && ((current_tp == 6 || current_tp == 7) || current_tp == 18));
            // editAllowed is false on the tabs listed here, which makes them read-only: add, move
            // and (with one exception below) remove are disabled on them.
            bool editAllowed = !((int)current_combo == 0 && (current_tp == 8 || current_tp == 9 || current_tp == 10 || current_tp == 11 || current_tp == 12 || current_tp == 14 || current_tp == 17 || current_tp == 19 || current_tp == 21 || current_tp == 22 || current_tp == 23 || current_tp == 24 || current_tp == 25 || current_tp == 26 || current_tp == 26 || current_tp == 28 || current_tp == 29 || current_tp == 30 || current_tp == 31 || current_tp == 32 || current_tp == 34 || current_tp == 35) ||
                (current_combo == cboPages.CBO_CMS_FORM && (current_tp == 0 || current_tp == 1)) ||
                (current_combo == cboPages.CBO_BILLING && (current_tp == 1 || current_tp == 5 || current_tp == 6 || current_tp == 7 || current_tp == 9 || current_tp == 10)) ||
                (current_combo == cboPages.CBO_CONTACT_RX && (current_tp == 4)) ||
                (current_combo == cboPages.CBO_CONTACT_PRESCRIPTION_PAGE && (current_tp == 3 || current_tp == 4)) ||
                (current_combo == cboPages.CBO_SPECTACLE_RX && (current_tp == 5 || current_tp == 6 || current_tp == 7 || current_tp == 12 || current_tp == 14)) ||
                (current_combo == cboPages.CBO_FRAMES_PAGE && (current_tp == 11 || current_tp == 12 || current_tp == 13 || current_tp == 15 || current_tp == 16 || current_tp == 17 || current_tp == 18 || current_tp == 19 || current_tp == 20 || current_tp == 21 || current_tp == 26 || current_tp == 27 || current_tp == 28))|| (current_combo == cboPages.CBO_FILES && current_tp == 2) || (current_combo == cboPages.CBO_CONTACT_ORDER && current_tp >= 3 && current_tp <= 8) ||
                (current_combo == cboPages.CBO_MARKETING && current_tp == 1)
                || (current_combo == cboPages.CBO_DRUG_RX && current_tp >=5));

            // Remove is hidden only on the marketing trash tab and on spectacle Rx tab 14.
            btnRemove.Visible = ((current_combo != cboPages.CBO_MARKETING || current_tp != 1) && (current_combo != cboPages.CBO_SPECTACLE_RX || current_tp != 14 ));

            btnSaveBackup.Visible = (current_combo == cboPages.CBO_FRAMES_PAGE || current_combo == cboPages.CBO_FRAMES_PAGE_VSP || current_combo == cboPages.CBO_CONTACT_RX);
            btnImportBackup.Visible = (current_combo == cboPages.CBO_FRAMES_PAGE || current_combo == cboPages.CBO_FRAMES_PAGE_VSP || current_combo == cboPages.CBO_CONTACT_RX);

            if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP || (current_combo == cboPages.CBO_DRUG_RX && current_tp > 0 && current_tp < 5) || current_combo == cboPages.CBO_FRAMES_PAGE || current_combo == cboPages.CBO_CONTACT_RX)
            {
                // These pages leave a 40-pixel margin below the group box, where other pages leave
                // 10.
                groupBox1.Height = Height - groupBox1.Location.Y - 40;
            }
            else groupBox1.Height = Height - groupBox1.Location.Y - 10;
            groupBox1.Width = Width - groupBox1.Location.X - 20;


            if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP)
            {
                btnSearchStyles.Visible = current_tp == 2;
                btnShowHidden.Visible = current_tp == 2;
                // The VSP frames page is never editable through the generic buttons. Remove stays
                // enabled on its tab 2, where it is handled through stylesToRemove.
                editAllowed = false;
            }
            else
            {
                // These VSP-only buttons are hidden on other pages; on the VSP page this method
                // leaves btnRefreshVSP, buttonRefreshEyefinityList and btnCovertPMI as they were.
                btnRefreshVSP.Visible = false;
                buttonRefreshEyefinityList.Visible = false;
                btnCovertPMI.Visible = false;
                btnSearchStyles.Visible = false;
                btnShowHidden.Visible = false;
            }

            btnAdd.Visible = (current_combo != cboPages.CBO_MARKETING || current_tp != 1);
            btnAdd.Enabled = editAllowed;
            btnRemove.Enabled = editAllowed || (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2);

            btnMoveUp.Enabled = editAllowed;
            btnMoveDown.Enabled = editAllowed;

            bool addAllowed;
            addAllowed = (current_combo == cboPages.CBO_FRAMES_PAGE && current_tp > 1 && current_tp < 10);
            addLink.Visible = addAllowed;
            helpLink.Visible = addAllowed;
            // The handler is called directly with null arguments so that its logic runs after the
            // link visibility set just above.
            button4_VisibleChanged(null, null);

            btnEqn.Visible = (current_combo == cboPages.CBO_EXAMS);
            btnCapHelp.Visible = (current_combo == cboPages.CBO_EXAMS);
        }

        /// <summary>
        /// Reloads the contact list for page 3 from the external supplier. An ApplicationException
        /// is logged and shown to the user; any other exception is not caught here.
        /// </summary>
        private void RefreshExternal_Click(object sender, System.EventArgs e)
        {
            try
            {
                data[3] = NORMETOAdmin.refreshExternalContactsList(admin);
                // Resetting current_tp forces the reload. savefirst is false so that saveData does
                // not overwrite the fresh data[3] with the rows still on screen.
                current_tp = -1;
                redraw(false);
            }
            catch (ApplicationException exc)
            {
                Logger.WriteError(exc);
                Logger.MessageBoxShow(exc.Message);
            }
        }

        /// <summary>
        /// Removes one bill code from column 1 of every selected list view row. The code arrives
        /// either from the combo on an admin_pu_cb popup, whose close button is the sender, or
        /// directly as a string passed as sender.
        /// </summary>
        private void removeBillCode(object sender, System.EventArgs e)
        {
            string billCode = "";

            if (sender is Button)
            {
                Form xx = (Form)((Button)sender).Parent;
                billCode = ((admin_pu_cb)xx).comboBox1.Text;
                // The popup is closed as soon as its code has been read, before any row is
                // changed.
                xx.Close();
            }
            else
            {
                billCode = (string)sender;
            }

            if (listView1.Visible)
            {
                if (listView1.SelectedItems.Count != 0)
                {
                    listView1.BeginUpdate();
                    for (int k = 0; k < listView1.SelectedItems.Count; k++)
                    {
                        {
                            if (string.IsNullOrEmpty(listView1.SelectedItems[k].SubItems[1].Text))
                            {
                            }
                            else
                            {
                                // Column 1 holds codes separated by ", ". Every entry equal to
                                // billCode is dropped, duplicates included, and the rest are
                                // joined again. For example, "A, B, C" with "B" removed becomes
                                // "A, C, ", and the trim below makes it "A, C".
                                string[] retVal = listView1.SelectedItems[k].SubItems[1].Text.Split(new string[] { ", " },
                                                                                   StringSplitOptions.RemoveEmptyEntries);
                                StringBuilder sb = new StringBuilder();
                                for (int i = 0; i < retVal.Length; i++)
                                {
                                    if (!retVal[i].Equals(billCode))
                                    {
                                        sb.Append(retVal[i]);
                                        sb.Append(", ");
                                    }
                                }
                                string subText = sb.ToString();
                                // Once any entry is kept the text is at least three characters
                                // long, so the trailing ", " can be cut safely; an empty result is
                                // left as it is.
                                if (subText.Length > 1)
                                {
                                    subText = subText.Substring(0, subText.Length - 2);
                                }
                                listView1.SelectedItems[k].SubItems[1].Text = subText;
                                // On VSP tab 2 the on-screen change is also written into data
                                // right away. The row's Tag is the data index assigned in redraw.
                                if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2)
                                {
                                    if (listView1.SelectedItems[k].Tag == null) continue;
                                    int ii = -1;
                                    int.TryParse(listView1.SelectedItems[k].Tag.ToString(), out ii);
                                    if (ii == -1) continue;

                                    retVal = subText.Split(new string[] { ", " },
                                                           StringSplitOptions.RemoveEmptyEntries);
                                    sb = new StringBuilder();
                                    for (int i = 0; i < retVal.Length; i++)
                                    {
                                        // Only the part before " : " in each entry is stored,
                                        // joined by a bare comma into XML field "b". For example,
                                        // "A : x, B : y" is stored as "A,B".
                                        int jj = retVal[i].IndexOf(" : ");
                                        if (jj != -1)
                                        {
                                            sb.Append(retVal[i].Substring(0, jj));
                                        }
                                        else
                                        {

                                            sb.Append(retVal[i]);
                                        }
                                        if (i < retVal.Length - 1)
                                        {
                                            sb.Append(",");
                                        }
                                    }
                                    data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][ii] =
                                        CNIcomponent.updateXML(data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][ii],
                                                               "b", sb.ToString());

                                }
                            }

                        }
                    }
                    listView1.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Saves all defaults. The visible tab is saved into data first, and certain patient lists
        /// are reduced to a single id before every page is written. It always returns true;
        /// exceptions thrown by the admin writers are not caught.
        /// </summary>
        public override bool save()
        {
            saveData();
            int num;
            // In patient tab 8, the first starred entry picks the default. Position 0 stands for
            // no recall type and becomes "-1"; any other position i maps to recallTypes[i -
            // 1].rtid. The whole list is then replaced by that single value, and a list with no
            // star is left as it is.
            for (int i = 0; i < data[(int)cboPages.CBO_PATIENTS_PAGE][8].Length; i++)
            {
                if (data[(int)cboPages.CBO_PATIENTS_PAGE][8][i].StartsWith("*"))
                {
                    if (i == 0)
                    {
                        num = 1;
                        String[] elements = new String[num];
                        elements[0] = "-1";
                        data[(int)cboPages.CBO_PATIENTS_PAGE][8] = elements;
                    }
                    else
                    {
                        num = 1;
                        String[] elements = new String[num];
                        elements[0] = recallTypes[i - 1].rtid.ToString();
                        data[(int)cboPages.CBO_PATIENTS_PAGE][8] = elements;
                    }
                    break;
                }
            }

            // Patient tab 29 follows the same rule, mapping position i to lms[i - 1].index.
            for (int i = 0; i < data[(int)cboPages.CBO_PATIENTS_PAGE][29].Length; i++)
            {
                if (data[(int)cboPages.CBO_PATIENTS_PAGE][29][i].StartsWith("*"))
                {
                    if (i == 0)
                        data[(int)cboPages.CBO_PATIENTS_PAGE][29] = new string[] { "-1" };
                    else
                        data[(int)cboPages.CBO_PATIENTS_PAGE][29] = new string[] { lms[i - 1].index.ToString() };
                    break;
                }
            }

            // Patient tab 9 follows the same rule, mapping position i to emps[i - 1].empid.
            for (int i = 0; i < data[(int)cboPages.CBO_PATIENTS_PAGE][9].Length; i++)
            {
                if (data[(int)cboPages.CBO_PATIENTS_PAGE][9][i].StartsWith("*"))
                {
                    if (i == 0)
                    {
                        num = 1;
                        String[] elements = new String[num];
                        elements[0] = "-1";
                        data[(int)cboPages.CBO_PATIENTS_PAGE][9] = elements;
                    }
                    else
                    {
                        num = 1;
                        String[] elements = new String[num];
                        elements[0] = emps[i - 1].empid.ToString();
                        data[(int)cboPages.CBO_PATIENTS_PAGE][9] = elements;
                    }
                    break;
                }
            }

            // Pages 0 to 6 are written by numeric index; the later pages are written by their
            // cboPages index.
            admin.writePatientDefaults(data[0]);

            admin.writeFramesPageDefaults(data[1]);

            admin.writeSPDefaults(data[2]);

            admin.writeCLDefaults(data[3]);

            admin.writeCLOrderDefaults(data[4]);

            admin.writeCLPresDefaults(data[5]);

            admin.writeBillingDefaults(data[6]);
            // The marketing writer always receives a collection with a non-null list, even if
            // marketing was never loaded.
            if (marketCollection == null) marketCollection = new MarketCollection(new System.Collections.Generic.List<Market>());
            if (marketCollection.marketList == null) marketCollection.marketList = new System.Collections.Generic.List<Market>();
            admin.writeMarketingDefaults(marketCollection);


            admin.writeHCFADefaults(data[(int)cboPages.CBO_CMS_FORM]);
            admin.writeInventoryDefaults(data[(int)cboPages.CBO_INVENTORY]);
            admin.writeDrugRXDefaults(data[(int)cboPages.CBO_DRUG_RX]);
            admin.writeVspFramesPageDefaults(data[(int)cboPages.CBO_FRAMES_PAGE_VSP]);
            admin.writeFilesDefaults(data[(int)cboPages.CBO_FILES]);

            admin.writeExamDefaults(data[(int)cboPages.CBO_EXAMS]);


            return true;
        }

        /// <summary>
        /// Copies the on-screen list back into data for the current page and tab. It does nothing
        /// for the marketing tabs, whose data lives in marketCollection, or when no page is
        /// selected. Any exception is swallowed, and the tab then keeps its previous data.
        /// </summary>
        private void saveData()
        {
            if (current_combo == cboPages.CBO_MARKETING && current_tp == 1) return;
            if (current_combo != cboPages.None)
            {
                try
                {
                    if (current_combo == cboPages.CBO_MARKETING && current_tp == 0) return;
                    // VSP tab 2 is not copied from the screen. Instead, each style queued in
                    // stylesToRemove is looked up by XML field "c", and the first match has field
                    // "d" set to "0", which hides it. showHiddenStyles later sets "d" to null to
                    // show it again.
                    if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2)
                    {
                        if (stylesToRemove != null && stylesToRemove.Count != 0)
                        {
                            for (int i = 0; i < stylesToRemove.Count; i++)
                            {
                                string ID = CNIcomponent.getStrFromXML(stylesToRemove[i], "c");
                                if (ID != null)
                                {
                                    for (int j = 0; j < data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2].Length; j++)
                                    {
                                        string id = CNIcomponent.getStrFromXML(data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j], "c");
                                        if (ID.Equals(id))
                                        {
                                            data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j] =
                                                CNIcomponent.updateXML(data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j], "d", "0");
                                            break;
                                        }
                                    }
                                }
                            }
                            // The queue is cleared only when it held entries; it is not cleared if
                            // an exception stops the loop.
                            stylesToRemove = null;
                        }
                    }
                    else
                    {
                        // getVals reads the visible control, and its array replaces the tab's
                        // array in data outright.
                        data[(int)current_combo][current_tp] = getVals();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Toggles the "*" default marker on the selected entry. If the entry is already starred,
        /// the star is removed. Otherwise every other star is cleared and the entry is starred, so
        /// for example A, *B, C with C selected becomes A, B, *C. With nothing selected, the cast
        /// or the prefix check throws, the catch swallows it, and nothing changes.
        /// </summary>
        private void setDefault_Click(object sender, EventArgs e)
        {
            try
            {
                if (defaultsListBox.Visible)
                {
                    string newDefault = (string)defaultsListBox.SelectedItem;
                    if (newDefault.StartsWith("*"))
                    {
                        defaultsListBox.Items[defaultsListBox.SelectedIndex] = newDefault.Substring(1);
                    }
                    else
                    {
                        // Spectacle Rx tabs other than 5, 6, 7 and 12 allow several defaults at
                        // once, so existing stars are kept there.
                        if (current_combo != cboPages.CBO_SPECTACLE_RX || (current_tp == 5 || current_tp == 6 || current_tp == 7 || current_tp == 12))
                        {

                            for (int i = 0; i < defaultsListBox.Items.Count; i++)
                            {
                                string oldDefault = (string)defaultsListBox.Items[i];
                                if (oldDefault.StartsWith("*"))
                                {
                                    defaultsListBox.Items[i] = oldDefault.Substring(1);
                                }
                            }
                        }
                        defaultsListBox.Items[defaultsListBox.SelectedIndex] = "*" + newDefault;
                    }
                }
                else
                {
                    // In the list view the star sits in the first column, only the first selected
                    // row counts, and only one default is ever kept.
                    if (listView1.SelectedItems.Count == 0) return;
                    ListViewItem item = listView1.SelectedItems[0];
                    string val = item.SubItems[0].Text;
                    if (val.StartsWith("*"))
                    {
                        item.SubItems[0].Text = val.Substring(1);
                    }
                    else
                    {
                        for (int i = 0; i < listView1.Items.Count; i++)
                        {
                            string oldDefault = listView1.Items[i].SubItems[0].Text;
                            if (oldDefault.StartsWith("*"))
                            {
                                listView1.Items[i].SubItems[0].Text = oldDefault.Substring(1);
                            }
                        }
                        item.SubItems[0].Text = "*" + val;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handler for the button on the hidden-styles popup. It shows each checked style again by
        /// clearing field "d" on the first data entry whose field "c" equals the row's column 2
        /// text. If the popup has no lvHidden, the method does nothing and the popup stays open.
        /// </summary>
        private void showHiddenStyles(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing) return;
            Button bb = (Button)sender;
            Form ff = (Form)bb.Parent;

            ListView lvHidden = (ListView)MedComp.findItem("lvHidden", ff);
            if (lvHidden != null)
            {
                if (lvHidden.CheckedItems.Count == 0)
                {
                    MessageBox.Show("Please check at least one value to restore.");
                    return;
                }

                for (int i = 0; i < lvHidden.CheckedItems.Count; i++)
                {
                    string id = lvHidden.CheckedItems[i].SubItems[2].Text;

                    for (int j = 0; j < data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2].Length; j++)
                    {
                        if (id.Equals(CNIcomponent.getStrFromXML(data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j], "c")))
                        {
                            data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j] = CNIcomponent.updateXML(data[(int)cboPages.CBO_FRAMES_PAGE_VSP][2][j], "d", (string)null);
                            break;
                        }
                    }
                }
                // The VSP page always fails the skip test in redraw, so the list is rebuilt with
                // the restored styles. No save is done first, so the pending stylesToRemove queue
                // is left untouched.
                redraw(false);
                ff.Close();
            }
            return;
        }

        /// <summary>
        /// A null sender redraws without saving; when the control raises the event, the tab being
        /// left is saved before the new tab is drawn.
        /// </summary>
        private void defaultsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            redraw(sender != null);
        }
    }
}
