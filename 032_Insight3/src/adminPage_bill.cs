/*
 * Runs an admin page for billing data, with three lists: billing codes in listView1, billing
 * categories in listView2 and billing modifiers in cniListView1. Load reads the category names
 * into cats and listView2, then loadBills fills listView1 from admin.getBills and loadMods fills
 * cniListView1 from admin.getBillMods. Edit popups call back into createBill, editBill,
 * deleteBill, editMod and deleteMod, which keep the bills and mods arrays in step with the rows on
 * screen. Category changes rebuild cats through getCats, and refresh then writes the categories
 * back and relabels the Category column. Imports run on a BackgroundWorker, using dowork for a
 * file or NORMETOAdmin.refreshExternalBillCodes for an external supplier; progress goes to
 * progReport, and workComp reloads the page when the import ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using GARMEMEX;
using normeto.libs;
using normeto.opti.utilities;
using File = System.IO.File;

namespace Insight3
{
    /// <summary>
    /// The constructor shows the control and calls Load, so creating an instance is enough to fill
    /// the page.
    /// </summary>
    public class adminPage_bill : Callaren.AdminUserControl
    {
        /// <summary>
        /// Billing records behind listView1, in load order. deleteBill and editBill keep a removed
        /// record's slot but set its billid to null, so lookups by billid no longer find it.
        /// </summary>
        public normeto.libs.Billing[] bills;
        /// <summary>
        /// Row in listView2 that editCat renames. button5_Click sets it before it opens the rename
        /// popup.
        /// </summary>
        public int edit_index = 0;
        public normeto.libs.NORMETOAdmin admin;

        /// <summary>
        /// CodeSafe settings read from the INI data. They decide whether btnCodeSAFE is visible and
        /// are passed to the CodeSafe service when it is built.
        /// </summary>
        private string csxml;

        /// <summary>
        /// Sort state for listView1. pop_up is the last clicked column (-1 before any click), and
        /// ascend flips when the same column is clicked again.
        /// </summary>
        public bool ascend = true;
        public int pop_up = -1;

        /// <summary>
        /// Path handed from runReadBillCode(string) to the instance dowork, which reads it on the
        /// worker thread.
        /// </summary>
        public string filename;
        /// <summary>
        /// Category names indexed by category number. A null slot is a number with no category.
        /// </summary>
        public string[] cats;
        /// <summary>
        /// Length of the array getCats builds and the next number addCat gives out. Load resets it
        /// to cats.Length, so new categories are numbered after the highest loaded slot.
        /// </summary>
        public int max_cat = 0;

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.RichTextBox D;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Billing code rows: 16 sub-items filled by getLVI, with the Billing object kept in Tag.
        /// </summary>
        private normeto.libs.NORMETOListView listView1;
        /// <summary>
        /// Category rows: sub-item 0 is the name and sub-item 1 is the category number, which
        /// getCats uses as the array index.
        /// </summary>
        private normeto.libs.NORMETOListView listView2;
        private System.Windows.Forms.RadioButton showActive;
        private System.Windows.Forms.RadioButton showAll;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        /// <summary>
        /// Modifier rows: code and description, with the Billing_Mod object in Tag.
        /// </summary>
        private normeto.libs.NORMETOListView cniListView1;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button btnCodeSAFE;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// _admin must not be null, because the constructor uses it at once for the supplier check,
        /// the CodeSafe settings and Load.
        /// </summary>
        public adminPage_bill(normeto.libs.NORMETOAdmin _admin)
        {
            admin = _admin;
            // Layout stays suspended while the controls are created and recolored, and resumes
            // only after the CodeSafe button's visibility is set.
            this.SuspendLayout();
            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

            // Sends modifier-list header clicks to the shared Utilities.columnClick sorter.
            this.cniListView1.ColumnClick += new ColumnClickEventHandler(cniListView1_ColumnClick);

            // When an external billing code supplier exists, the Import button is repurposed: its
            // handler is swapped so that a click pulls codes from the supplier instead of opening
            // a file.
            if (admin.getExternalBillingCodeSupplier() != null)
            {
                buttonImport.Text = "Refresh";
                buttonImport.Click -= buttonImport_Click;
                buttonImport.Click += buttonRefresh_Click;
            }
            csxml = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
            // The CodeSafe button shows only when the CodeSafe settings enable it for this
            // location. Other handlers test this visibility before they offer the CodeSafe
            // callback.
            btnCodeSAFE.Visible = normeto.opti.codesafe.CSPanel.getUseCodeSafe(csxml, admin.locid);


            this.ResumeLayout(false);
            this.Show();
            // Load runs last, after the controls exist, because it fills the list views directly.
            Load();
        }

        void cniListView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(sender, e);
        }

        /// <summary>
        /// Callback from the admin_pu popup's button: sender is that button, and its Parent is the
        /// popup. The new category gets number max_cat before the increment. For example, with
        /// max_cat at 9 the new row is numbered 9 and max_cat becomes 10.
        /// </summary>
        private void addCat(object sender, System.EventArgs e)
        {
            admin_pu pu = (admin_pu)(((Button)sender).Parent);
            if(pu.Text.Equals(""))
            {
                pu.label1.Text = "Category names can not be blank";
                pu.textBox1.Focus();
                return;
            }
            String title = pu.textBox1.Text;
            listView2.Items.Add(new ListViewItem(new System.String[] { title, ""+(max_cat++) }));
            pu.Close();
            // cats is rebuilt before refresh because refresh reads cats to reset codes whose
            // category no longer exists.
            cats = getCats();
            refresh();
        }

        /// <summary>
        /// Opens the bill editor with no Billing, which means a new code. createBill receives the
        /// result, no delete callback is passed, and the CodeSafe handler is passed only when its
        /// button is visible.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            System.EventHandler codesafe = null;
            if (btnCodeSAFE.Visible) codesafe = new System.EventHandler(btnCodeSAFE_Click);
            adminPage_bill_pu apu = new adminPage_bill_pu(admin, null, getCats(), new System.EventHandler(createBill), null, codesafe);
        }

        /// <summary>
        /// Exports the codes to a file through printToFile. If Show Active is on, it switches to
        /// Show All with the CheckedChanged handler detached, so loadBills runs once here and not a
        /// second time through the event. At the end, checking showActive fires the reattached
        /// handler, which reloads the active list.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            bool was_checked = showAll.Checked;
            if (!was_checked)
            {
                showActive.CheckedChanged -= showActive_CheckedChanged;
                showAll.Checked = true;
                loadBills();
                showActive.CheckedChanged += showActive_CheckedChanged;
            }

            // 24 columns: the first 16 take listView1's header texts. Columns 16 to 23 hold
            // Billing fields the list does not show, in the same order and forms that dowork reads
            // at those positions.
            String[] columns = new System.String[24];
            for (int i = 0; i < listView1.Columns.Count; i++)
                columns[i] = listView1.Columns[i].Text;
            columns[16] = "UPC";
            columns[17] = "Cost";
            columns[18] = "Billing Notes";
            columns[19] = "Footer Notes";
            columns[20] = "Letters";
            columns[21] = "Disc On Bulk";
            columns[22] = "Deleted";
            columns[23] = "Other Tax";
            List<String[]> rows = new List<String[]>();
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                String[] row = new System.String[columns.Length];
                // columns.Length - 8 is 16, so only the sub-items getLVI filled are copied.
                for (int j = 0; j < columns.Length - 8; j++)
                    row[j] = listView1.Items[i].SubItems[j].Text;
                // Finds the Billing by billid to fill the extra columns. A row with no match
                // leaves them null.
                for (int j = 0; j < bills.Length; j++)
                {
                    if (row[0].Equals(bills[j].billid))
                    {
                        row[16] = bills[j].DefaultUPC;
                        row[17] = normeto.libs.NORMETOAdmin.displayMoney(bills[j].Cost);
                        row[18] = bills[j].Notes;
                        row[19] = bills[j].footer;
                        // Alerts and DiscOnQuant are written as XML only when they are non-empty.
                        // A blank cell is what dowork's IsNullOrWhiteSpace check treats as absent.
                        row[20] = (bills[j].Alerts == null || bills[j].Alerts.Length == 0) ? "" : normeto.libs.NORMETOAdmin.XmlSerializeToString(bills[j].Alerts);
                        row[21] = (bills[j].DiscOnQuant == null || bills[j].DiscOnQuant.Length == 0) ? "" : normeto.libs.NORMETOAdmin.XmlSerializeToString(bills[j].DiscOnQuant);
                        // The deleted flag is written as "1" or "0", matching dowork's exact
                        // comparison with "1".
                        row[22] = bills[j].deleted ? "1" : "0";
                        row[23] = (bills[j].tax2) ? "Yes" : "No";

                    }
                }
                rows.Add(row);
            }
            normeto.opti.utilities.Utilities.printToFile(columns, rows.ToArray(), "BillingCodes", false);
            if (!was_checked)
                showActive.Checked = true;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            // Asks for a category name; addCat runs when the popup's button is pressed.
            admin_pu.find_admin_pu(admin,
                "Create New Billing Category", "Enter the name of the new category:",
                false, addCat, false, true, "");
        }

        /// <summary>
        /// Removes the selected category row. Its number becomes a null slot in getCats, and
        /// refresh then moves codes in that category to category 0.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            if (listView2.SelectedIndices.Count > 0)
            {
                ListViewItem lvi = listView2.SelectedItems[0];
                // Category number 8 is refused, for the reason given in the message.
                if (Int32.Parse(lvi.SubItems[1].Text) == 8)
                {
                    MessageBox.Show("Unable to remove this category.  It is required by the Daily Report to display discounts.");
                    return;
                }
                listView2.Items.Remove(lvi);
                cats = getCats();
                refresh();
            }
        }

        /// <summary>
        /// Also wired to listView2's DoubleClick. It stores the selected row in edit_index and
        /// opens a rename popup prefilled with the current name.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            if (listView2.SelectedIndices.Count > 0)
            {
                edit_index = listView2.SelectedIndices[0];
                string data = listView2.Items[edit_index].SubItems[0].Text;
                admin_pu.find_admin_pu(admin,
                    "Edit Billing Category", "Enter the name of the new category:",
                    false, editCat, false, true, data);
            }
            else
            {
                MessageBox.Show("No Category Selected", "You must select a category before pressing the edit button");
            }
        }

        /// <summary>
        /// Replaces the codes with those from the external supplier. save() runs before the prompt,
        /// and only a Yes answer starts the background import; No and Cancel do nothing more.
        /// </summary>
        public void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            save();
            DialogResult res = MessageBox.Show("This will replace all of your current Billing Codes, are you sure you want to continue?"
                , "Replace All Billing Codes?"
                , MessageBoxButtons.YesNoCancel);

            if (DialogResult.Yes.Equals(res))
            {
                runReadBillCode(admin.getExternalBillingCodeSupplier().getExternalBillCodes());
            }
        }



        /// <summary>
        /// File import: save() runs first, then a Yes answer and a chosen file start
        /// runReadBillCode with that path.
        /// </summary>
        private void buttonImport_Click(object sender, System.EventArgs e)
        {
            save();
            DialogResult res = MessageBox.Show("This will replace all of your current Billing Codes and Insurance Fee Schedule, are you sure you want to continue?\r\n [After importing you will have to re-enter insurance fee schedules]"
                , "Replace All Billing Codes?"
                , MessageBoxButtons.YesNoCancel);

            if (DialogResult.Yes.Equals(res))
            {
                OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
                fd.Filter = "Billing Codes (*.*)|*.*";
                DialogResult res2 = fd.ShowDialog(this);
                if (DialogResult.OK.Equals(res2))
                {
                    runReadBillCode(fd.FileName);
                }
            }
        }

        /// <summary>
        /// function to read in billing information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void dowork(object sender, DoWorkEventArgs e)
        {
            // The BackgroundWorker passes itself as sender. A file import from this page uses
            // deleteAll true and createonly false, so the billing table is emptied before the rows
            // are written.
            dowork((BackgroundWorker)sender, filename, true, false);
        }

        /// <summary>
        /// Reads a CSV file, skips its first line, and writes one Billing per remaining row through
        /// NORMETOAdmin.Admin.updateBill. With deleteAll, the table is emptied first and category
        /// lookups start from an empty groupKeys; otherwise the saved category names are loaded
        /// into it. With createonly, rows whose billid already exists are skipped. A row that
        /// throws is skipped and the loop goes on; an exception outside the loop ends the import
        /// without a report.
        /// </summary>
        public static void dowork(BackgroundWorker bw, string filename, bool deleteAll, bool createonly)
        {
            try
            {
                Billing[] all_bills = null;
                // The existing bills are fetched only when createonly needs them for the
                // uniqueness check.
                if (createonly)
                    all_bills = NORMETOAdmin.Admin.getBills();
                String last_prockey = null;

                string[] codes = File.ReadAllLines(filename);

                List<string> groupKeys = new List<string>();
                if (deleteAll)
                    NORMETOAdmin.Admin.runUpdate("delete from billing");
                else
                {
                    // Existing categories are loaded only when the table is kept, so new rows map
                    // to the category numbers already in use.
                    String[] groups = NORMETOAdmin.Admin.readBillGroupDefaults();
                    groupKeys.AddRange(Billing.getBillGroups(groups));

                }

                for (int i = 1; i < codes.Length; i++)
                {
                    try
                    {
                        string[] parse_row = CSV.readCSV(codes[i]);
                        string prockey = parse_row[0];
                        // Column 4 holds the category name, which getBillType turns into a
                        // category number using groupKeys.
                        short type = NORMETOAdmin.getBillType(groupKeys, parse_row[4]);
                        string description = parse_row[1].Trim();
                        String proccode = parse_row[3].Trim();
                        int time = 15;
                        Int32.TryParse(parse_row[2], out time);
                        // These flags are true only for a case-insensitive "yes"; any other text
                        // gives false.
                        bool tax = parse_row[5].ToLower().Equals("yes");
                        bool rslip = parse_row[6].ToLower().Equals("yes");
                        bool optician = parse_row[7].ToLower().Equals("yes");
                        bool full = parse_row[8].ToLower().Equals("yes");
                        bool frame = parse_row[9].ToLower().Equals("yes");
                        bool misc = parse_row[10].ToLower().Equals("yes");
                        String place = parse_row[11];
                        String types = parse_row[12];
                        // Column 13 is the price. It is parsed into a money value and stored as
                        // the fee XML below.
                        long price = NORMETOAdmin.getMoneyValue(parse_row[13].Trim());
                        // Codes are cut to 20 characters, so a 25-character code keeps only its
                        // first 20.
                        if (prockey.Length > 20)
                        {
                            prockey = prockey.Substring(0, 20);
                        }
                        // Columns from 14 on are optional. Each read checks the row length first,
                        // so a 14-column row still imports with the defaults.
                        bool includeHL7 = false;
                        if (parse_row.Length > 14)
                            includeHL7 = parse_row[14].ToLower().Equals("yes");
                        int quant = 1;
                        if (parse_row.Length > 15)
                            Int32.TryParse(parse_row[15], out quant);
                        bool stocked = false;
                        if (parse_row.Length > 16)
                            parse_row[16].ToLower().Equals("yes");

                        Billing b = new Billing(prockey, description, proccode, type, tax,
                            optician, time, "", type, rslip,
                            full, frame, misc, place, types, "", false, "", quant,
                            false, includeHL7, stocked);
                        b.feexml = CNIcomponent.makexml(price, "0");

                        if (parse_row.Length > 16)
                            b.DefaultUPC = parse_row[16];
                        if (parse_row.Length > 17)
                            b.Cost = NORMETOAdmin.getMoneyValue(parse_row[17]);
                        if (parse_row.Length > 18)
                            b.Notes = parse_row[18];
                        if (parse_row.Length > 19)
                            b.footer = parse_row[19];
                        // A value that fails to deserialize leaves Alerts and DiscOnQuant unset,
                        // but the row is still imported.
                        try
                        {
                            if (parse_row.Length > 20 && !string.IsNullOrWhiteSpace(parse_row[20]))
                                b.Alerts = NORMETOAdmin.Deserialize<string[]>(parse_row[20]);
                            if (parse_row.Length > 21 && !string.IsNullOrWhiteSpace(parse_row[21]))
                                b.DiscOnQuant = NORMETOAdmin.Deserialize<Billing.BillDisc[]>(parse_row[21]);
                        }
                        catch (Exception ex) { /* error deserializing */ }
                        if (parse_row.Length > 22)
                            b.deleted = String.Equals(parse_row[22], "1");

                        if (parse_row.Length > 23)
                            b.tax2 = parse_row[23].ToLower().Equals("yes");

                        // A row whose code equals the previous row's gets a suffix of a space and
                        // i % 10. For example, if row 12 repeats row 11's code, row 12's billid
                        // ends in " 2". Only adjacent rows are compared.
                        if (last_prockey != null && last_prockey.Equals(prockey))
                        {
                            if (b.billid.Length > 20)
                            {
                                b.billid = b.billid.Substring(0, 19);
                            }
                            b.billid = b.billid + " " + (i % 10);
                        }

                        // This is the truncated code, so two codes that share their first 20
                        // characters count as duplicates.
                        last_prockey = prockey;

                        //if we are creating a new one, we need to make sure it is unique
                        if (createonly)
                        {
                            bool found = false;
                            // Linear scan of the existing bills for each row.
                            for (int j = 0; j < all_bills.Length; j++)
                            {
                                if (String.Equals(all_bills[j].billid, b.billid))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                continue;
                        }

                        // A failed write is tried once more. Progress code 20 reports a failure
                        // and 10 a success; progReport shows them on different labels.
                        if (!NORMETOAdmin.Admin.updateBill(b, b.billid))
                        {
                            if (!NORMETOAdmin.Admin.updateBill(b, b.billid))
                            {
                                bw.ReportProgress(20, ("Failed: " + codes[i]));
                            }
                        }
                        else
                        {
                            bw.ReportProgress(10, (b.billid + " " + b.description));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // groupKeys, as left after getBillType has seen every row, is written back as
                // "index,name" lines, the same format refresh writes.
                if (groupKeys.Count > 0)
                {
                    string[] groups_write = new string[groupKeys.Count];
                    for (int i = 0; i < groups_write.Length; i++)
                    {
                        groups_write[i] = i + "," + groupKeys[i];
                    }
                    NORMETOAdmin.Admin.writeBillGroupDefaults(groups_write);
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Popup callback: sender is an object[] whose first element is the saved Billing. It adds
        /// a row and grows bills by one by copying into a new array. Setting ascend to false before
        /// a column 0 click means that after loadBills (pop_up 1) the list sorts column 0
        /// descending; a second createBill flips it to ascending, because pop_up is then already 0.
        /// </summary>
        private void createBill(object sender, System.EventArgs e)
        {
            object[] info = (object[])sender;
            Billing bills = (Billing)info[0];
            listView1.Items.Add(getLVI(bills));
            Billing[] ff = this.bills;
            int size = ff.Length + 1;
            this.bills = new Billing[size];
            System.Array.Copy(ff, 0, this.bills, 0, ff.Length);
            this.bills[ff.Length] = bills;
            ascend = false;
            listView1_ColumnClick(null, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Draws a header's text on one line, trimmed by character when it does not fit.
        /// </summary>
        private void drawlvcol(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            System.Drawing.StringFormat sf = System.Drawing.StringFormat.GenericDefault;
            sf.Trimming = StringTrimming.Character;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            e.DrawBackground();
            RectangleF rec = new RectangleF();
            rec.Height = e.Bounds.Height;
            rec.Width = e.Bounds.Width;
            rec.X = e.Bounds.X;
            rec.Y = e.Bounds.Y;
            e.Graphics.DrawString(listView1.Columns[e.ColumnIndex].Text,
                listView1.Font, Brushes.Black,
                rec, sf);
        }

        /// <summary>
        /// Lets the list view paint items in its default way.
        /// </summary>
        private void drawlvitem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawDefault = true;
            e.DrawBackground();
            e.DrawText();
        }

        /// <summary>
        /// Popup callback: sender is an object[] holding the edited Billing and, optionally, a
        /// second id. With no second id, or one equal to the Billing's billid, the row and array
        /// entry with that billid are replaced in place. Otherwise the row with the second id is
        /// removed, its array slot's billid is set to null, and the Billing is re-added through
        /// createBill.
        /// </summary>
        private void editBill(object sender, System.EventArgs e)
        {
            String current_billid;
            object[] data = (object[])sender;
            Billing bills = (Billing)data[0];
            if (data.Length <= 1 || data[1] == null
                || data[1].Equals(bills.billid))
            {
                current_billid = bills.billid;
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    if (String.Equals(current_billid, listView1.Items[i].SubItems[0].Text))
                    {
                        // Replacing the item keeps its position, and its Tag now refers to the new
                        // Billing.
                        listView1.Items[i] = getLVI(bills);
                        break;
                    }
                }
            }
            else
            {
                //found a subscription that needs to be changed
                String new_billid = data[1].ToString();
                for (int i = 0; i < listView1.Items.Count; i++)
                {
                    if (String.Equals(new_billid, listView1.Items[i].SubItems[0].Text))
                    {
                        listView1.Items.RemoveAt(i);
                        break;
                    }
                }
                // The slot is kept at the same array length; a null billid makes later lookups by
                // billid skip it.
                for (int i = 0; i < this.bills.Length; i++)
                {
                    if (String.Equals(new_billid, this.bills[i].billid))
                    {
                        this.bills[i].billid = null;
                        break;
                    }
                }
                // The same sender is passed on, so createBill reads the Billing from data[0] and
                // re-sorts.
                createBill(sender, null);
                return;
            }
            for (int i = 0; i < this.bills.Length; i++)
            {
                if (String.Equals(current_billid, this.bills[i].billid))
                {
                    this.bills[i] = bills;
                    break;
                }
            }
        }

        /// <summary>
        /// Popup callback: sender is the billid string. The code is deleted through admin, then the
        /// first matching row is removed and the matching slot's billid is set to null.
        /// </summary>
        private void deleteBill(object sender, System.EventArgs e)
        {
            string bid = (string)sender;
            admin.deleteBill(bid);
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (String.Equals(bid, listView1.Items[i].SubItems[0].Text))
                {
                    listView1.Items.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < this.bills.Length; i++)
            {
                if (String.Equals(bid, this.bills[i].billid))
                {
                    this.bills[i].billid = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Renames the row at edit_index. Its category number stays the same, so the codes keep
        /// their category and only the label changes after refresh.
        /// </summary>
        private void editCat(object sender, System.EventArgs e)
        {
            admin_pu pu = (admin_pu)(((Button)sender).Parent);
            if (pu.Text.Equals(""))
            {
                pu.label1.Text = "Category names can not be blank";
                pu.textBox1.Focus();
                return;
            }
            string title = pu.textBox1.Text;
            listView2.Items[edit_index].SubItems[0].Text = title;
            pu.Close();
            cats = getCats();
            refresh();
        }

        /// <summary>
        /// Linear search of bills for the row's billid, returning the first match, or a new empty
        /// Billing instead of null when none matches.
        /// </summary>
        private normeto.libs.Billing getBill(ListViewItem li)
        {
            string bid = li.SubItems[0].Text;
            for (int i = 0; i < bills.Length; i++)
            {
                if (String.Equals(bid, bills[i].billid))
                    return bills[i];
            }
            return new normeto.libs.Billing();
        }

        /// <summary>
        /// Builds an array of length max_cat indexed by each row's category number; numbers with no
        /// row stay null. For example, rows ("Exam",0) and ("Frames",2) with max_cat 3 give
        /// {"Exam", null, "Frames"}. Each number in listView2 must be below max_cat.
        /// </summary>
        private string[] getCats()
        {
            int size = max_cat;
            string[] c = new string[size];
            for (int i = 0; i < listView2.Items.Count; i++)
            {
                ListViewItem li = listView2.Items[i];
                string title = li.SubItems[0].Text;
                int num_ind = Int32.Parse(li.SubItems[1].Text);
                c[num_ind] = title;

            }
            return c;
        }

        /// <summary>
        /// Maps a category number to a name. A number out of range gives "", and a null slot falls
        /// back to cats[0]. With cats {"Exam", null, "Frames"}: 2 gives "Frames", 1 gives "Exam", 5
        /// gives "".
        /// </summary>
        private String getGroup(short temp)
        {
            if (cats.Length == 0 || cats.Length <= temp)
                return "";
            string s = cats[temp];
            if (s == null)
                return cats[0];
            return s;
        }

        /// <summary>
        /// Builds a 16-column row in listView1's column order; a null Billing gives a null row. Tag
        /// keeps the Billing so that foundMulti can match rows by reference, and deleted codes are
        /// shown in red.
        /// </summary>
        private ListViewItem getLVI(normeto.libs.Billing bills)
        {
            if (bills == null)
                return null;
            int lvi_size = 16;
            String[] lvi_array = new String[lvi_size];
            lvi_array[0] = bills.billid;
            lvi_array[1] = bills.procid;
            lvi_array[2] = "" + bills.time;
            lvi_array[3] = bills.description;
            // The Category column shows a name, which depends on cats being loaded before any row
            // is built.
            lvi_array[4] = getGroup(bills.group);
            lvi_array[5] = normeto.libs.NORMETOAdmin.displayYesNo(bills.tax);
            lvi_array[6] = normeto.libs.NORMETOAdmin.displayYesNo(bills.optician);
            lvi_array[7] = normeto.libs.NORMETOAdmin.displayYesNo(bills.rslip);
            lvi_array[8] = normeto.libs.NORMETOAdmin.displayYesNo(bills.full_exam);
            lvi_array[9] = normeto.libs.NORMETOAdmin.displayYesNo(bills.frame);
            lvi_array[10] = normeto.libs.NORMETOAdmin.displayYesNo(bills.misc);
            lvi_array[11] = bills.place;
            lvi_array[12] = bills.types;
            lvi_array[13] = normeto.libs.NORMETOAdmin.displayMoney(bills.get_default_price());
            lvi_array[14] = normeto.libs.NORMETOAdmin.displayYesNo(bills.includeHL7);

            lvi_array[15] = bills.quant + "";
            ListViewItem li = new ListViewItem(lvi_array);
            li.Tag = bills;
            if (bills.deleted)
                li.ForeColor = Color.Red;
            return li;
        }

        /// <summary>
        /// Assigning a new comparer sorts the list at once. loadBills leaves pop_up at 1 and ascend
        /// true with no sorter, so the first click on column 1 after a load sorts it descending,
        /// while a first click on any other column sorts it ascending.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (pop_up == e.Column)
            {
                ascend = !ascend;
            }
            pop_up = e.Column;
            this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Opens the editor on the first selected code, with editBill and deleteBill as callbacks;
        /// nothing happens with no selection.
        /// </summary>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            System.EventHandler codesafe = null;
            if (btnCodeSAFE.Visible) codesafe = new System.EventHandler(btnCodeSAFE_Click);
            if (listView1.SelectedItems.Count > 0)
                new adminPage_bill_pu(admin, getBill(listView1.SelectedItems[0]), getCats(), new System.EventHandler(editBill), new System.EventHandler(deleteBill), codesafe);
        }

        /// <summary>
        /// Categories are loaded before bills because getLVI looks up category names in cats.
        /// </summary>
        public void Load()
        {
            listView2.Items.Clear();
            listView1.Items.Clear();

            //GET GROUPS            
            String[] groupsName = admin.readBillGroupDefaults();
            cats = Billing.getBillGroups(groupsName);
            for (int i = 0; i < cats.Length; i++)
            {
                // Null slots get no row, but the remaining rows keep their numbers, so gaps are
                // kept.
                if (cats[i] != null)
                {
                    listView2.Items.Add(new ListViewItem(new System.String[] { cats[i], i + "" }));
                }
            }


            // getCats needs max_cat to cover the highest loaded number.
            max_cat = cats.Length;

            loadBills();

            loadMods();
        }

        /// <summary>
        /// The sorter is cleared first so rows are not re-sorted as they are added. The sort state
        /// is then reset to match an unsorted list, and showAll.Checked chooses which codes
        /// getBills returns.
        /// </summary>
        private void loadBills()
        {
            listView1.Items.Clear();
            listView1.ListViewItemSorter = null;

            bills = admin.getBills(showAll.Checked);

            this.listView1.BeginUpdate();
            for (int i = 0; i < bills.Length; ++i)
            {
                this.listView1.Items.Add(getLVI(bills[i]));
            }
            this.listView1.EndUpdate();

            pop_up = 1;
            ascend = true;
        }



        /// <summary>
        /// Reloads modifiers into mods and the list, with sorting cleared during the fill.
        /// </summary>
        private void loadMods()
        {
            cniListView1.Items.Clear();
            cniListView1.ListViewItemSorter = null;

            mods = admin.getBillMods();

            this.cniListView1.BeginUpdate();
            for (int i = 0; i < mods.Length; ++i)
            {
                ListViewItem li = new ListViewItem(new string[] { mods[i].modifier, mods[i].description });
                li.Tag = mods[i];
                this.cniListView1.Items.Add(li);
            }
            this.cniListView1.EndUpdate();
        }


        /// <summary>
        /// Prints listView1 through CNIPrinter, moving the list to (0, 0) while printing and back
        /// afterward when printer settings exist. A printer error shows a message box and does not
        /// rethrow.
        /// </summary>
        public virtual void print()
        {
            try
            {
                Callaren.CNIPrinter cp = new Callaren.CNIPrinter(null, 0.8f);
                cp.ct.Add(listView1);
                Point origLocation = listView1.Location;
                listView1.Location = new Point(0, 0);
                PrintDocument pd = new PrintDocument();
                pd.PrintPage += new PrintPageEventHandler(cp.print_PrintPage);

                PrinterSettings ps = admin.getPrinterSettings(admin.getSelectPrint());
                if (ps != null)
                {
                    pd.PrinterSettings = ps;
                    Callaren.CNIPrinter.FixFPU();

                    // The admin setting chooses between a preview dialog and printing at once.
                    if (admin.getPrintPreview())
                    {
                        PrintPreviewDialog ppd = new PrintPreviewDialog();
                        ppd.Document = pd;
                        ppd.ShowDialog();
                    }
                    else
                    {
                        pd.Print();
                    }
                    listView1.Location = origLocation;
                }
            }
            catch (System.Drawing.Printing.InvalidPrinterException e)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Error: Printing " + e, "Error in Printing");
            }
        }

        /// <summary>
        /// Worker progress handler: code 10 shows the last written code in label1, and any other
        /// code (dowork uses 20 for failures) shows the failed row in label3.
        /// </summary>
        public virtual void progReport(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 10)
            {
                label1.Text = e.UserState.ToString();
            }
            else
            {
                label3.Text = e.UserState.ToString();
            }
        }

        /// <summary>
        /// function to update the table incase of any changes in the drop downs
        /// </summary>
        private void refresh()
        {
            // Writes the categories back as "number,name", leaving null slots null. For example,
            // {"Exam", null, "Frames"} is written as {"0,Exam", null, "2,Frames"}.
            String[] groups = getCats();
            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i] != null)
                {
                    groups[i] = i + "," + groups[i];
                }
            }
            admin.writeBillGroupDefaults(groups);

            for (int i = 0; i < listView1.Items.Count; ++i)
            {
                ListViewItem li = listView1.Items[i];
                Billing bill = getBill(li);
                // Codes whose category number is out of range or now null are moved to category 0
                // in memory before the Category cell is relabeled.
                if (cats.Length <= (int)bill.group || cats[bill.group] == null)
                    bill.group = 0;
                li.SubItems[4].Text = getGroup(bill.group);
            }
        }

        /// <summary>
        /// function to run the import/update billing codes
        /// </summary>
        /// <param name="codes"></param>
        public void runReadBillCode(List<normeto.libs.ExternalBillingCode> codes)
        {
            // Runs the supplier import on a worker. The admin and the code list reach
            // NORMETOAdmin.refreshExternalBillCodes as an object[] argument.
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(this.progReport);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workComp);
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(normeto.libs.NORMETOAdmin.refreshExternalBillCodes);

            bw.RunWorkerAsync(new object[] { admin, codes });
        }

        /// <summary>
        /// function to run the file read of billing codes
        /// </summary>
        /// <param name="filename"></param>
        public virtual void runReadBillCode(string _filename)
        {
            // Stored in the field because the instance dowork reads the path from there, not from
            // a worker argument.
            filename = _filename;

            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(this.progReport);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workComp);
            bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.dowork);

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs when either import finishes, including after a failure. It reloads the whole page
        /// and resets both labels.
        /// </summary>
        public virtual void workComp(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Load();
            label1.Text = "done...";
            label3.Text = "";
        }

        /// <summary>
        /// showActive and showAll form a radio pair, so switching either one changes showActive and
        /// this single handler reloads the list in both directions.
        /// </summary>
        private void showActive_CheckedChanged(object sender, System.EventArgs e)
        {
            loadBills();
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        #region Modifier Functions

        /// <summary>
        /// Modifiers behind cniListView1. deleteMod keeps a removed entry's slot but sets its code
        /// to null.
        /// </summary>
        private normeto.libs.Billing_Mod[] mods;

        /// <summary>
        /// Opens the modifier editor on the selected row's Billing_Mod; a row must be selected,
        /// since SelectedItems[0] is read without a check.
        /// </summary>
        private void cniListView1_DoubleClick(object sender, EventArgs e)
        {
            new adminPage_bill_mod_pu(mods,
                (normeto.libs.Billing_Mod)cniListView1.SelectedItems[0].Tag,
                new EventHandler(editMod),new EventHandler(deleteMod));
        }

        private void cniListView1_ColumnClick_1(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(sender, e);
        }

        /// <summary>
        /// Popup callback: sender is the modifier code. It is deleted through admin, then the first
        /// matching row is removed and the array entry's code is set to null.
        /// </summary>
        private void deleteMod(object sender, EventArgs e)
        {
            String mid = (String)sender;
            admin.deleteBillMod(mid);
            for (int i = 0; i < cniListView1.Items.Count; i++)
            {
                if (String.Equals(mid, cniListView1.Items[i].SubItems[0].Text))
                {
                    cniListView1.Items.RemoveAt(i);
                    break;
                }
            }
            for (int i = 0; i < this.mods.Length; i++)
            {
                if (String.Equals(mid, this.mods[i].modifier))
                {
                    this.mods[i].modifier = null;
                    break;
                }
            }
        }

        /// <summary>
        /// Popup callback: sender is a string array of old code (null for a new modifier), new code
        /// and description. A new modifier is created and the list reloaded. An update changes the
        /// first row and array entry whose code matches the old code, ignoring case.
        /// </summary>
        private void editMod(object sender, EventArgs e)
        {
            String[] temp = (String[])sender;
            if (temp[0] == null)//new modifier
            {
                if (admin.createBillMod(temp[1], temp[2]))
                    loadMods();
                else
                    MessageBox.Show("Unable to create modifier");
            }
            else if (admin.updateBillMod(temp[0], temp[1], temp[2]))
            {
                for (int i = 0; i < cniListView1.Items.Count; i++)
                {
                    if (String.Equals(temp[0].ToLower(), cniListView1.Items[i].SubItems[0].Text.ToLower()))
                    {
                        cniListView1.Items[i].SubItems[0].Text = temp[1];
                        cniListView1.Items[i].SubItems[1].Text = temp[2];
                        break;
                    }
                }
                for (int i = 0; i < this.mods.Length; i++)
                {
                    if (String.Equals(temp[0].ToLower(), this.mods[i].modifier.ToLower()))
                    {
                        this.mods[i].modifier = temp[1];
                        this.mods[i].description = temp[2];
                        break;
                    }
                }
            }
            else
            {
                MessageBox.Show("Unable to update modifier");
            }
        }

        /// <summary>
        /// Opens the modifier editor with no current modifier and no delete callback, so its result
        /// is created as new.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            new adminPage_bill_mod_pu(mods, null,
                new EventHandler(editMod), null);
        }

        /// <summary>
        /// Searches listView1 sub-items 0, 1 and 4, which getLVI fills with billid, procid and
        /// category name, ignoring case. The first match is selected and scrolled into view. With
        /// several matches a chooser opens and foundMulti handles the choice. An empty filter
        /// matches every row, selects the first and returns before the chooser.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            string filter = normeto.libs.admin_pu.find_admin_pu(admin,
                "Search for Billing by Bill ID, CPT, or Description", "",
                false, null, false,
                 true, "", true).textBox1.Text;
            List<normeto.libs.Billing> found = new List<Billing>();
            for (int i = 0; i < listView1.Items.Count; ++i)
            {
                if (listView1.Items[i].SubItems[0].Text.ToLower().Contains(filter.ToLower())
                    || listView1.Items[i].SubItems[1].Text.ToLower().Contains(filter.ToLower())
                    || listView1.Items[i].SubItems[4].Text.ToLower().Contains(filter.ToLower()))
                {
                    if (found.Count == 0)
                    {
                        listView1.Items[i].Selected = true;
                        listView1.Items[i].EnsureVisible();
                        listView1.Focus();
                    }
                    found.Add(getBill(listView1.Items[i]));
                }
            }
            if (filter.Equals(""))
                return;
            if (found.Count > 1)
            {
                normeto.opti.utilities.admin_pu_cb.find_admin_pu_cb(
                    "Found multiple \"" + filter + "\""
                    , "Select Code To View:"
                    , new EventHandler(foundMulti), found.ToArray());
            }
        }

        /// <summary>
        /// Chooser callback: sender is the button, and its Parent is the chooser. Rows are matched
        /// by reference through Tag, and each row holding the chosen Billing is selected.
        /// </summary>
        private void foundMulti(object sender, EventArgs e)
        {
            normeto.opti.utilities.admin_pu_cb pu = (normeto.opti.utilities.admin_pu_cb)(((Button)sender).Parent);
            if (pu.comboBox1.SelectedItem != null
                && pu.comboBox1.SelectedItem is normeto.libs.Billing)
            {
                normeto.libs.Billing bill = (normeto.libs.Billing)pu.comboBox1.SelectedItem;
                for (int i = 0; i < listView1.Items.Count; ++i)
                {
                    if (listView1.Items[i].Tag == bill)
                    {
                        listView1.Items[i].Selected = true;
                        listView1.Items[i].EnsureVisible();
                        listView1.Focus();
                    }
                }
            }
            pu.Close();
        }

        #endregion

        /// <summary>
        /// When called by the bill editor, sender can be a string used as the default tag; from the
        /// page button, sender is the Button and the tag stays empty.
        /// </summary>
        private void btnCodeSAFE_Click(object sender, EventArgs e)
        {
            string deftag = "";
            if (sender is string) deftag = (string)sender;
            // The account name is "ralnedor", then getGarteLixID(), a dash and the location ID.
            normeto.opti.codesafe.CodeSafe cssvc = new normeto.opti.codesafe.CodeSafe(("ralnedor" + admin.getGarteLixID().ToString() + "-" + admin.locid).ToString(), csxml);
            new normeto.opti.codesafe.CodeSafeForm(cssvc, deftag).Show();
        }

        /// <summary>
        /// Pressing Ctrl+Shift+Alt together in the category list shows the hidden up and down
        /// buttons.
        /// </summary>
        private void listView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.Alt)
            {
                btnUp.Visible = true;
                btnDown.Visible = true;
            }
        }

        /// <summary>
        /// Moves the selected category up one place in listView2 only. Category numbers and cats
        /// stay the same and nothing is written.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (listView2.SelectedIndices.Count > 0)
            {
                int index = listView2.SelectedIndices[0];
                if (index > 0)
                {
                    ListViewItem selected = listView2.SelectedItems[0];
                    listView2.Items.Remove(selected);
                    listView2.Items.Insert(index - 1, selected);
                }
            }
        }

        /// <summary>
        /// Moves the selected category down one place in listView2 only; the last row stays where
        /// it is.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (listView2.SelectedIndices.Count > 0)
            {
                int index = listView2.SelectedIndices[0];
                if (index < listView2.Items.Count - 1)
                {
                    ListViewItem selected = listView2.SelectedItems[0];
                    listView2.Items.Remove(selected);
                    listView2.Items.Insert(index + 1, selected);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates and places the child controls and wires their events. listView1's column order
        /// here fixes the sub-item indexes used by getLVI, button2_Click and button10_Click, while
        /// DisplayIndex changes only the on-screen order: Quantity, the sixteenth column (sub-item
        /// 15), is shown third.
        /// </summary>
        private void InitializeComponent()
        {
            this.D = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.showActive = new System.Windows.Forms.RadioButton();
            this.showAll = new System.Windows.Forms.RadioButton();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.cniListView1 = new normeto.libs.NORMETOListView();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.button7 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.btnCodeSAFE = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // D
            // 
            this.D.Location = new System.Drawing.Point(16, 16);
            this.D.Name = "D";
            this.D.Size = new System.Drawing.Size(472, 216);
            this.D.TabIndex = 0;
            this.D.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(622, 475);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(251, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "*Double Click Item to Edit Billing Code";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(16, 480);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(176, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Create New Bill Code";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(200, 480);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 23);
            this.button2.TabIndex = 37;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(794, 520);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(48, 23);
            this.button3.TabIndex = 39;
            this.button3.Text = "Add";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(794, 568);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 23);
            this.button4.TabIndex = 41;
            this.button4.Text = "Remove";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(511, 483);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 16);
            this.label2.TabIndex = 41;
            this.label2.Text = "Categories:";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(794, 544);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(48, 23);
            this.button5.TabIndex = 40;
            this.button5.Text = "Edit";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.BackColor = System.Drawing.Color.Navy;
            this.buttonImport.ForeColor = System.Drawing.Color.White;
            this.buttonImport.Location = new System.Drawing.Point(318, 480);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(94, 23);
            this.buttonImport.TabIndex = 43;
            this.buttonImport.Text = "Import File";
            this.buttonImport.UseVisualStyleBackColor = false;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(24, 520);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 16);
            this.label3.TabIndex = 44;
            // 
            // showActive
            // 
            this.showActive.AutoSize = true;
            this.showActive.Checked = true;
            this.showActive.Location = new System.Drawing.Point(16, 509);
            this.showActive.Name = "showActive";
            this.showActive.Size = new System.Drawing.Size(96, 20);
            this.showActive.TabIndex = 45;
            this.showActive.TabStop = true;
            this.showActive.Text = "Show Active";
            this.showActive.UseVisualStyleBackColor = true;
            this.showActive.CheckedChanged += new System.EventHandler(this.showActive_CheckedChanged);
            // 
            // showAll
            // 
            this.showAll.AutoSize = true;
            this.showAll.Location = new System.Drawing.Point(143, 509);
            this.showAll.Name = "showAll";
            this.showAll.Size = new System.Drawing.Size(76, 20);
            this.showAll.TabIndex = 46;
            this.showAll.Text = "Show All";
            this.showAll.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            this.listView2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14});
            this.listView2.FullRowSelect = true;
            this.listView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView2.Location = new System.Drawing.Point(514, 504);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(272, 104);
            this.listView2.TabIndex = 42;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.DoubleClick += new System.EventHandler(this.button5_Click);
            this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
            // 
            // columnHeader14
            // 
            this.columnHeader14.Width = 248;
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader15,
            this.columnHeader4,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader13,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader7,
            this.columnHeader16,
            this.columnHeader19});
            this.listView1.ForeColor = System.Drawing.Color.Black;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(2, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(880, 464);
            this.listView1.TabIndex = 19;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Bill Code ID";
            this.columnHeader1.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Proc Code";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // columnHeader6
            // 
            this.columnHeader6.DisplayIndex = 3;
            this.columnHeader6.Text = "Time";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 37;
            // 
            // columnHeader3
            // 
            this.columnHeader3.DisplayIndex = 4;
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.DisplayIndex = 5;
            this.columnHeader5.Text = "Category";
            this.columnHeader5.Width = 89;
            // 
            // columnHeader15
            // 
            this.columnHeader15.DisplayIndex = 6;
            this.columnHeader15.Text = "Tax";
            this.columnHeader15.Width = 34;
            // 
            // columnHeader4
            // 
            this.columnHeader4.DisplayIndex = 7;
            this.columnHeader4.Text = "Optician";
            this.columnHeader4.Width = 40;
            // 
            // columnHeader8
            // 
            this.columnHeader8.DisplayIndex = 8;
            this.columnHeader8.Text = "R Slip";
            this.columnHeader8.Width = 39;
            // 
            // columnHeader9
            // 
            this.columnHeader9.DisplayIndex = 9;
            this.columnHeader9.Text = "Full Exam";
            this.columnHeader9.Width = 40;
            // 
            // columnHeader10
            // 
            this.columnHeader10.DisplayIndex = 10;
            this.columnHeader10.Text = "Frame";
            this.columnHeader10.Width = 40;
            // 
            // columnHeader13
            // 
            this.columnHeader13.DisplayIndex = 11;
            this.columnHeader13.Text = "Misc";
            this.columnHeader13.Width = 36;
            // 
            // columnHeader11
            // 
            this.columnHeader11.DisplayIndex = 12;
            this.columnHeader11.Text = "Place Service";
            this.columnHeader11.Width = 40;
            // 
            // columnHeader12
            // 
            this.columnHeader12.DisplayIndex = 13;
            this.columnHeader12.Text = "Type Service";
            this.columnHeader12.Width = 40;
            // 
            // columnHeader7
            // 
            this.columnHeader7.DisplayIndex = 14;
            this.columnHeader7.Text = "Fee";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 78;
            // 
            // columnHeader16
            // 
            this.columnHeader16.DisplayIndex = 15;
            this.columnHeader16.Text = "HL7";
            this.columnHeader16.Width = 0;
            // 
            // columnHeader19
            // 
            this.columnHeader19.DisplayIndex = 2;
            this.columnHeader19.Text = "Quantity";
            this.columnHeader19.Width = 29;
            // 
            // cniListView1
            // 
            this.cniListView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cniListView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cniListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18});
            this.cniListView1.ForeColor = System.Drawing.Color.Black;
            this.cniListView1.FullRowSelect = true;
            this.cniListView1.GridLines = true;
            this.cniListView1.Location = new System.Drawing.Point(3, 535);
            this.cniListView1.Name = "cniListView1";
            this.cniListView1.Size = new System.Drawing.Size(410, 71);
            this.cniListView1.TabIndex = 47;
            this.cniListView1.UseCompatibleStateImageBehavior = false;
            this.cniListView1.View = System.Windows.Forms.View.Details;
            this.cniListView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.cniListView1_ColumnClick_1);
            this.cniListView1.DoubleClick += new System.EventHandler(this.cniListView1_DoubleClick);
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Modifier Code";
            this.columnHeader17.Width = 92;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Description";
            this.columnHeader18.Width = 281;
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(419, 583);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(89, 23);
            this.button7.TabIndex = 48;
            this.button7.Text = "Create Mod";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button10
            // 
            this.button10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.Location = new System.Drawing.Point(419, 480);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(63, 23);
            this.button10.TabIndex = 49;
            this.button10.Text = "Find";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // btnCodeSAFE
            // 
            this.btnCodeSAFE.BackColor = System.Drawing.Color.Navy;
            this.btnCodeSAFE.ForeColor = System.Drawing.Color.White;
            this.btnCodeSAFE.Location = new System.Drawing.Point(247, 506);
            this.btnCodeSAFE.Name = "btnCodeSAFE";
            this.btnCodeSAFE.Size = new System.Drawing.Size(89, 23);
            this.btnCodeSAFE.TabIndex = 50;
            this.btnCodeSAFE.Text = "CodeSAFE";
            this.btnCodeSAFE.UseVisualStyleBackColor = false;
            this.btnCodeSAFE.Visible = false;
            this.btnCodeSAFE.Click += new System.EventHandler(this.btnCodeSAFE_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.Navy;
            this.btnDown.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.White;
            this.btnDown.Location = new System.Drawing.Point(468, 551);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(29, 26);
            this.btnDown.TabIndex = 52;
            this.btnDown.Text = "↓";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Visible = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.Navy;
            this.btnUp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.White;
            this.btnUp.Location = new System.Drawing.Point(468, 520);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(29, 26);
            this.btnUp.TabIndex = 51;
            this.btnUp.Text = "↑";
            this.btnUp.UseVisualStyleBackColor = false;
            this.btnUp.Visible = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // adminPage_bill
            // 
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnCodeSAFE);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.cniListView1);
            this.Controls.Add(this.showAll);
            this.Controls.Add(this.showActive);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "adminPage_bill";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
