/*
 * Event handlers and helpers for the defaults admin page. Medication, interaction and sig edits
 * are saved through their wrappers and the matching list view is rebuilt. The handlers also
 * maintain the defaults list box (sorting, text edits, OR-joined field conditions, adding, editing
 * and restoring markets) and the capture-report list view (criteria or equations and copied
 * billing codes). The frame/billing catalog update compares the local and online versions and
 * stores both in fields. A BackgroundWorker then reads those fields, downloads files, imports .csv
 * billing codes and .dat frame definitions, and records the new version; on completion it reloads
 * bills and redraws. Many branches depend on the shared current_combo/current_tp page state and on
 * entries in the data jagged array.
 */
#define DEBUG_TIMER
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.IO;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using System.Runtime.Serialization.Formatters.Binary;
using Callaren;
using NORMETO.VSP;
using File = System.IO.File;

namespace Insight3
{
    public partial class adminPage_def : AdminUserControl
    {
        #region Event Handling

        private void updateDrugFormulary(object sender, EventArgs e)
        {
            // The sender must be a BasicOrder whose Item is a MedicationOrder; any other sender
            // makes the casts throw InvalidCastException.
            MedicationOrder md = (MedicationOrder)((((BasicOrder)sender)).Item);
            formularyWrapper.addMedication(admin, md);

            // The view is emptied and then rebuilt from the wrapper, so it shows the medication
            // just added.
            f9formularyListView.Items.Clear();
            formularyWrapper.populateListView(f9formularyListView);
        }

        private void updateDrugInteraction(object sender, EventArgs e)
        {
            ((drugInteractionWrapper)sender).save(NORMETOAdmin.DataViewType.None);
            drugInteractionWrapper.populateListView(interactionsListView);
        }

        private void updateDrugSig(object sender, EventArgs e)
        {
            // The sender is the edited sigList itself, not a wrapper or an order.
            sigList sl = (sigList)sender;
            sigListWrapper.updateSig(admin, sl);

            f9MedSigListView.Items.Clear();
            sigListWrapper.populateListView2(f9MedSigListView);
        }

        private void updateDrugSystemic(object sender, EventArgs e)
        {
            // The sender is the Medication itself, unlike updateDrugFormulary, which unwraps it
            // from an order.
            Medication md = (Medication)sender;
            drugF9Wrapper.addMedication(admin, md);
            f9SysMedListView.Items.Clear();
            drugF9Wrapper.populateListView(f9SysMedListView); //repopulate listview.
        }

        #endregion
        #region Private Methods

        private void updateStyleIDs()
        {
            // data[11][2] holds XML-like entries; the "a" field is read as a name and "c" as a
            // style id. Work is done only if the first entry's "c" is exactly two characters,
            // which is taken to mean the entries hold short prefixes still to be expanded.
            if (data[11][2].Length > 0) //not  0, lens frame type.
            {
                String st = CNIcomponent.getStrFromXML(data[11][2][0], "c");
                if (st != null && st.Length == 2)
                {
                    //convert all of the styleids
                    var gl = admin.getList_LensStyle();
                    for (int i = 0; i < data[11][2].Length; i++)
                    {
                        String name = CNIcomponent.getStrFromXML(data[11][2][i], "a");
                        st = CNIcomponent.getStrFromXML(data[11][2][i], "c");
                        if (name != null && st != null)
                        {
                            for(int k=0;k<gl.Items.Count;k++)
                            {
                                DownloadItem di = gl.Items[k];
                                // An entry is matched on an equal name and on an id that starts
                                // with the stored prefix. The first match wins. For example, name
                                // "X" with c "AB" and a list item Name "X", Id "AB123" leaves c as
                                // "AB123". Entries with no match keep their short value.
                                if (name.Equals(di.Name) && di.Id.StartsWith(st))
                                {
                                    data[11][2][i]=CNIcomponent.updateXML(data[11][2][i], "c", di.Id);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnSort_Click(object sender, EventArgs e)
        {
            // Sorting is refused unless the Remove button is both visible and enabled.
            if (!btnRemove.Visible || !btnRemove.Enabled)
            {
                MessageBox.Show("" +
                    "This list can not be sorted");
                return;
            }

            if (listView1.Visible)
            {
                // Utilities.ascend is a static flag read by columnClick; it is set to false before
                // simulating a click on column 0.
                Utilities.ascend = false;
                Utilities.columnClick((object)listView1, new ColumnClickEventArgs(0));

            }
            if (defaultsListBox.Visible)
                defaultsListBox.Sorted = true;
        }
        
        private void patient_FieldSelected(object sender, adminPage_fields_lv.FieldSelectedEventArgs e)
        {
            if (e.Field == null) return;

            // A conditional field is OR-joined onto the selected item. For example, selected "Age"
            // plus field "Sex" gives "Age -OR- Sex". Items starting with "*" are left unchanged.
            if (e.Conditional && defaultsListBox.SelectedItem != null)
            {
                if (defaultsListBox.SelectedItem.ToString().StartsWith("*")) return;
                defaultsListBox.Items[defaultsListBox.SelectedIndex] = defaultsListBox.SelectedItem + " -OR- " + e.Field.text;
            }
            else
                defaultsListBox.SelectedIndex = defaultsListBox.Items.Add(e.Field.text);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (defaultsListBox.SelectedIndex != -1)
            {
                if (current_combo == cboPages.None && current_tp == 16)
                {
                    // On the page where current_combo is None and the tab is 16, items starting
                    // with "*" cannot be removed; other items enable Remove.
                    btnRemove.Enabled = !defaultsListBox.SelectedItem.ToString().StartsWith("*");
                }
            }
        }

        private void marketChanged_Target(object sender, MarketEventArgs e)
        {            
            if (e == null) return;
            if (e.marketWrap == null) return;
            if (e.marketWrap.market == null) return;

            // In Add mode the collection is created on first use, the market is appended, nextId
            // is advanced and the market is shown in the list. In Edit mode the market object has
            // already been changed, so a redraw is enough.
            if (e.marketWrap.mode.Equals(Market.Mode.Add))
            {
                if(marketCollection == null) marketCollection = new MarketCollection();
                marketCollection.marketList.Add(e.marketWrap.market);
                marketCollection.nextId++;
                this.defaultsListBox.Items.Add(e.marketWrap.market);
            }
            else if (e.marketWrap.mode.Equals(Market.Mode.Edit))
                redraw(false);

        }

        private void restoreBtn_Click(object sender, EventArgs e)
        {
            // On marketing tab 1 the selected market moves from trashMarketList back to
            // marketList. The redraw then rebuilds the list from the collection.
            if (current_combo == cboPages.CBO_MARKETING && current_tp == 1 && defaultsListBox.SelectedItems.Count > 0)
            {
                Market mkt = (Market)defaultsListBox.SelectedItem;
                this.marketCollection.marketList.Add(mkt);
                bool restored = marketCollection.trashMarketList.Remove(mkt);
                redraw(false);
            }
        }

        private void defaultsListBox_DoubleClick(object sender, EventArgs e)
        {
            // Double-click editing works when Add is available, or always on spectacle Rx tab 14.
            if ((btnAdd.Visible && btnAdd.Enabled) || 
                (current_combo == cboPages.CBO_SPECTACLE_RX && current_tp == 14))
            {
                if (current_combo == cboPages.CBO_MARKETING && current_tp == 0)
                {
                    if (this.defaultsListBox.SelectedItems.Count < 1) return; 
                    Market mkt = (Market)this.defaultsListBox.SelectedItem;
                    // The dialog reports its result through marketChanged_Target in Edit mode,
                    // which then redraws.
                    adminPage_def_market dlg = new adminPage_def_market(admin,
                        new EventHandler<MarketEventArgs>(this.marketChanged_Target),
                        mkt.Id, mkt, Market.Mode.Edit);
                    dlg.ShowDialog();
                }
                else
                {
                    int last = defaultsListBox.SelectedIndex;
                    if (last > -1)
                    {
                        // The current item text is offered for editing; on OK it replaces the item
                        // at the same index.
                        admin_pu apu = admin_pu.find_admin_pu(admin, "Update Text", "Default Text:",
                            false, null, false, true, defaultsListBox.Items[last].ToString(), true);
                        if (apu.DialogResult == DialogResult.OK)
                        {
                            defaultsListBox.Items[last] = apu.textBox1.Text;
                        }
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if(listView1.SelectedIndices.Count == 0) return;
            // Subitem 2 of the selected row holds the criteria or equation text.
            admin_pu apu = admin_pu.find_admin_pu(admin, "Enter Criteria or Equation", "If Billing Codes are present then this column is used for criteria."+
                "  Criteria is the name of Columns that must match for a patient to be counted. Ex: [Total]\r\n" +
            "If Billing Codes are absent then it expects an Equation. (Possible values [columnName] +-/*0-9) Ex:[Frames]*100 / [Total]", false, null, false, true, listView1.SelectedItems[0].SubItems[2].Text, false);
            // The form is hidden before it is resized and shown modally. WinForms refuses
            // ShowDialog on a form that is already visible.
            apu.Hide();
            apu.Size = new Size(750, 170);
            apu.label1.TextAlign = ContentAlignment.MiddleLeft;
            apu.ShowDialog();
            if (apu.DialogResult == DialogResult.OK)
            {
                listView1.SelectedItems[0].SubItems[2].Text = apu.textBox1.Text;
            }
            apu.Close();
        }

        private void btnEqn_VisibleChanged(object sender, EventArgs e)
        {
            // Column 2 is hidden by giving it zero width and an empty header while the equation
            // button is hidden.
            if (btnEqn.Visible)
            {
                listView1.Columns[2].Text = "Equation / Criteria";
                listView1.Columns[2].Width = 100;
            }
            else
            {
                listView1.Columns[2].Text = "";
                listView1.Columns[2].Width = 0;
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            CustomMessageBox.ShowBox("Capture Report Help","This report was designed to help an office determine their capture rate for patients to purchase glasses / contacts.\r\n"+
            "The Value is the Column Name on the report.\r\n" +
            "The Billing Codes are the transactions which you would like tracked for this column.\r\n" +
            "The Equation allows a custom function for adding/subtracting/multiplying/dividing up different columns and displaying results (ex: % of capture for frames).\r\n" +
            "\r\n" +
            "**If the Column Name does not start with a # or $ it will display a total number of patients.\r\n" +
            "**If the Column Name starts with a # it will display the total number of transactions\r\n" +
            "**If the Column Name starts with a $ it will display the transaction billed amounts (pat+ins)\r\n" +
            "**If the Column Name starts with a @ it will display the payment amounts (Cash, CC, Check, Ins EFT)\r\n" +
            "**For All Billing Codes use a *");
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void cpyBillingCode_Click(object sender, EventArgs e)
        {
        }

        private void btnAddBillingCode_VisibleChanged(object sender, EventArgs e)
        {
            cpyBillingCode.Visible = btnAddBillingCode.Visible;
        }

        private void btnCapHelp_VisibleChanged(object sender, EventArgs e)
        {
            btnCaptureWizard.Visible = btnCapHelp.Visible;
        }

        private void btnCaptureWizard_Click(object sender, EventArgs e)
        {
            captureWizard cw = new captureWizard(listView1);
            if (DialogResult.Yes == cw.ShowDialog())
            {
                ListViewItem[] items = cw.getLVIs();
                listView1.Items.Clear();
                for (int i = 0; i < items.Length; i++)
                {
                    listView1.Items.Add(items[i]);
                }
            }
        }

        private void btnDownloadFrameBillCat_Click(object sender, EventArgs e)
        {
            // With a null sender the local version is treated as 0, so any online version above 0
            // is offered. This is how the right double-click in btnLensDefaults_MouseDown forces a
            // full reinstall.
            version = 0;
            if (sender != null)
                version = admin.getFrameBillCatVersion();
            // version and nversion are fields because Bw_DoWork reads them; both are set before
            // RunWorkerAsync.
            nversion = admin.getOnlineFrameBillCatVersion();
            if (nversion > version)
            {
                int mbr = CustomMessageBox.ShowBox("New Updates Available", "There are new updates for the Frame Catalog, would you like to update now?", new string[] { "Yes", "No", "Cancel" }, 3);
                // Any reply other than 1 cancels the update.
                if (mbr != 1) return;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(Bw_DoWork);
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += new ProgressChangedEventHandler(Bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bw_RunWorkerCompleted);
                bw.RunWorkerAsync();
            }
            else
                CustomMessageBox.ShowBox("No new version available.", "You are on the latest version ("+version.ToString()+")");
        }

        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised on the UI thread in WinForms. Bills are reloaded and
            // current_tp is set to -1 before the page is redrawn.
            bs = admin.getBills(false);
            current_tp = -1;
            redraw(false);
        }
        private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressChanged also runs on the UI thread, so the status label can be set directly.
            if (e.UserState != null)
                label3.Text = e.UserState.ToString();
        }
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs off the UI thread and passes the worker on so the imports can report
            // progress.
            installUpdate(version, nversion, (BackgroundWorker)sender);
        }

        private void installUpdate(int cversion, int nversion, BackgroundWorker bw)
        {
            String[] files = admin.downloadFrameBillCat(cversion, nversion, bw);
            //a csv (for billing codes) and a dat file for the frame defs.
            for(int i=0;i<files.Length;i++)
            {
                // Files are dispatched by extension without regard to case; other files are
                // ignored.
                if (files[i].ToLower().EndsWith(".csv")) importBillCodes(files[i], bw);
                else if (files[i].ToLower().EndsWith(".dat")) importFrameDefs(files[i], bw);
            }
            // The status label is cleared. The new version is written to the INI only after every
            // import returns, so an import that throws leaves the old version recorded.
            bw.ReportProgress(0, "");
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.BillFrameCat, nversion.ToString());
        }

        private void importBillCodes(String filename, BackgroundWorker bw)
        {
            adminPage_bill.dowork(bw, filename, false, true);
        }

        private void btnLensDefaults_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right-button double click triggers the forced catalog update.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 2)
            {
                btnDownloadFrameBillCat_Click(null, null);
            }
        }

        private void defaultsListBox_LocationChanged(object sender, EventArgs e)
        {
            listView1.Location = defaultsListBox.Location;
        }

        private void defaultsTabControl_SizeChanged(object sender, EventArgs e)
        {
            // The list box is placed directly below the tab control and fills the group box minus
            // a fixed 135-pixel margin. For example, a 600-high group box with a 200-high tab
            // control gives a height of 265.
            defaultsListBox.Location = new Point(defaultsListBox.Location.X, defaultsTabControl.Height + defaultsTabControl.Location.Y);
            defaultsListBox.Height = groupBox1.Height - defaultsTabControl.Height - 135;
        }

        private void defaultsListBox_SizeChanged(object sender, EventArgs e)
        {
            // listView1 follows the list box's position and height so the two can swap in the same
            // space.
            listView1.Height = defaultsListBox.Height;
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            defaultsTabControl_SizeChanged(null, null);
        }

        private void cpyBillingCode_MouseDown(object sender, MouseEventArgs e)
        {
            // A left click toggles between copy and paste by the button text; a right click always
            // pastes.
            bool paste = false;
            if (e.Button == MouseButtons.Right) paste = true;
            if (listView1.SelectedItems.Count == 0)
            {
                CustomMessageBox.ShowBox("No Row Selected", "Please Select a Row to Copy");
            }
            else
            {                
                if (!paste && cpyBillingCode.Text == "Copy Billing Code")
                {
                    // Subitem 1 of the first selected row is stored in the copy field for later
                    // pastes.
                    copy = listView1.SelectedItems[0].SubItems[1].Text;
                    cpyBillingCode.Text = "Paste Bill Code";
                }
                else
                {
                    if(!paste) cpyBillingCode.Text = "Copy Billing Code";
                    foreach (ListViewItem lvi in listView1.SelectedItems)
                    {
                        // A paste writes the copied text into every selected row.
                        lvi.SubItems[1].Text = copy;
                        if (current_combo == cboPages.CBO_FRAMES_PAGE_VSP && current_tp == 2)
                        {
                            // On VSP frames tab 2 each row's Tag holds its index into data[11][2].
                            // An unparsable Tag leaves -1 and stops the loop for the remaining
                            // rows.
                            int index = -1;
                            if (lvi.Tag != null)
                                int.TryParse(lvi.Tag.ToString(), out index);
                            if (index == -1) return;
                            StringBuilder prd_ids = new StringBuilder();
                            //must convert formula (name to prdid)
                            String[] parts = this.copy.Split(new string[] { ", " }
                                , StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < parts.Length; i++)
                            {
                                // Each ", "-separated part keeps only the text before " : ". For
                                // example, "A1 : Frame X, B2" becomes "A1,B2", which is stored as
                                // the entry's "b" field.
                                int index2 = parts[i].IndexOf(" : ");
                                if (index2 != -1)
                                {
                                    prd_ids.Append(parts[i].Substring(0, index2));
                                }
                                else
                                {
                                    prd_ids.Append(parts[i]);
                                }
                                if (i < parts.Length - 1)
                                {
                                    prd_ids.Append(",");
                                }
                            }
                            data[11][2][index] = CNIcomponent.updateXML(data[11][2][index],
                            "b", prd_ids.ToString());
                        }
                    }
                }                
            }
        }

        private void importFrameDefs(String filename, BackgroundWorker bw)
        {
            if (bw != null) bw.ReportProgress(0, "Reading File " + filename);
            // The local data string shadows the data field, so the field is reached through
            // this.data below.
            String data = File.ReadAllText(filename);
            String[][] fd = NORMETOAdmin.Deserialize<String[][]>(data, true);
            // Tables 1 to 9 of the deserialized array are merged into data[1] at the same index.
            // Existing values keep their order, and only values not already present are appended.
            for (int i = 1; i < 10; i++)
            {
                List<String> updated = new List<string>();
                updated.AddRange(this.data[1][i]);
                for (int j = 0; j < fd[i].Length; j++)
                    if (!updated.Contains(fd[i][j]))
                    {
                        updated.Add(fd[i][j]);
                        bw.ReportProgress(0, "Adding " + fd[i][j]);
                        this.data[1][i] = updated.ToArray();
                    }
            }
        }

        private void loadDBLensList()
        {
            // The lens style list is downloaded with an empty filter and kept in lensListFromDB.
            lensListFromDB = admin.getVSP_ListGeneric<VSP_Lens>(NORMETOWebRequest.DownloadListType.LensStyle, String.Empty);
        }

        private void panelShowVSPSupportButtons_DoubleClick(object sender, EventArgs e)
        {
            // The double-click shows the Eyefinity refresh and PMI convert buttons only on the VSP
            // frames page, and not on its tab 2.
            if ((current_combo == cboPages.CBO_FRAMES_PAGE_VSP) && (current_tp != 2)) //be sure we are on frames_page_VSP
            {
                buttonRefreshEyefinityList.Visible = true;
                btnCovertPMI.Visible = true;
            }
        }
        private void panelShowVSPSupportButtons_Paint(object sender, PaintEventArgs e)
        {

        }

        public void updatePMI2CHWeb()
        {
            try
            {
                // Selecting combo entry 11 switches the page. Each tab from index 3 up to
                // page_values[11].Length - 1 is then refreshed from Eyefinity and VSP and
                // converted in that order. Tab 2 is refreshed last, before saving.
                defaultsComboBox.SelectedItem = comboValues[11];
                for (int i = 3; i < page_values[11].Length; i++)
                {
                    defaultsTabControl.SelectedIndex = i;
                    btnRefreshefinity_Click(null, null);
                    btnRefreshVSP_Click(null, null);
                    btnCovertVSP_PMIValues2CHWeb_Click(null, null);
                }
                defaultsTabControl.SelectedIndex = 2;
                btnRefreshVSP_Click(null, null);
                save();
            }
            catch (Exception er)
            {
                // Any exception aborts the rest of the run and is shown through Logger.
                Logger.MessageBoxShow(er);
            }
        }
        #endregion
    }
}
