/*
 * Shows a searchable contact list built from six sources: labs, vendors, manufacturers,
 * professional referrals, primary care providers and insurances. reloadDB copies every source from
 * the admin object into arrays, and reload turns whichever sources are checked into ListView rows,
 * keeping the raw XML string or Insurance object in each row's Tag. The search box, double-click,
 * Select and print handlers all work from those rows and tags. Because reload reads the arrays and
 * never the database, reloadDB must run before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media;
using IxdaVo.Views;
using System.Windows.Forms.Integration;
using normeto.libs;
using normeto.libs.DirectMail_Base;
using normeto.opti.utilities;

namespace Callaren {
    public class rolodex : Form {
        /// <summary>
        /// In Select mode the Select button is visible, and clicking it fills SelectedContactList
        /// and closes the form. In Normal mode the button stays hidden.
        /// </summary>
        public enum Mode {
            Normal,
            Select
        }
        NORMETOAdmin admin;
        Mode mode;
        /// <summary>
        /// Holds null until select_btn_Click passes it by reference to ValneVo.Add for the first
        /// contact with a fax. Callers read it through SelectedContactList after the form closes.
        /// </summary>
        private List<DirectMail_Base_Contact> selectedContactList;
        private CheckBox chkLab;
        private CheckBox chkMan;
        private CheckBox chkVen;
        private CheckBox chkPro;
        private CheckBox chkPri;
        private WaterMarkTextBox waterMarkTextBox1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        string[] labs;
        string[] vendors;
        string[] manu;
        /// <summary>
        /// Jagged array from readPatientDefaults. reload uses only rows 6 and 18, for professional
        /// referral and primary care entries, so it needs at least 19 rows whenever either of those
        /// boxes is checked.
        /// </summary>
        string[][] defaults;
        Insurance[] ins;
        private Button button1;
        private Label label1;
        private CheckBox chkInsurance;
        private Button select_btn;
        private Button btnPrint;
        private Button btnPrintToFile;

        public List<DirectMail_Base_Contact> SelectedContactList {
            get {
                return selectedContactList;
            }
        }

#pragma warning disable 0109
        private new System.ComponentModel.IContainer components = null;
#pragma warning restore 0109

        /// <summary>
        /// InitializeComponent must come first because reload reads the checkboxes and listView1.
        /// reloadDB must come before reload because reload reads the cached arrays. Pass show as
        /// false to display the form yourself, for example with ShowDialog.
        /// </summary>
        public rolodex(NORMETOAdmin _admin, bool show = true, Mode mode = Mode.Normal) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = _admin;
            this.mode = mode;

            InitializeComponent();
            this.select_btn.Visible = mode.Equals(Mode.Select);
            reloadDB();
            reload();
            this.waterMarkTextBox1.Focus();
            // reload sorts the list directly through Utilities.columnClick. This subscription only
            // handles later header clicks by the user.
            listView1.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
            if (show) this.Show();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }



        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (this.components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Only the constructor and the Reload From DB button call this, so changes saved elsewhere
        /// stay hidden until the button is pressed.
        /// </summary>
        private void reloadDB() {
            this.ins = this.admin.getInsurances();
            this.labs = this.admin.getLabs();
            this.vendors = this.admin.getVens();
            this.manu = this.admin.getNormetoManufacturers();
            this.defaults = this.admin.readPatientDefaults();
        }

        /// <summary>
        /// Rebuilds every row from the cached arrays without touching the database. Each checkbox
        /// adds its source's rows, in the order labs, vendors, manufacturers, referrals, primary
        /// care, insurance.
        /// </summary>
        private void reload() {
            this.listView1.Items.Clear();
            this.listView1.ListViewItemSorter = null;
            if (this.chkLab.Checked) {
                for (int i = 0; i < this.labs.Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString(this.labs[i], "Lab"));
            }
            if (this.chkVen.Checked) {
                for (int i = 0; i < this.vendors.Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString(this.vendors[i], "Vendor"));
            }
            if (this.chkMan.Checked) {
                for (int i = 0; i < this.manu.Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString(this.manu[i], "Manufacturer"));
            }
            if (this.chkPro.Checked) {
                for (int i = 0; i < this.defaults[6].Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString2(this.defaults[6][i], "Pro Ref"));
            }
            if (this.chkPri.Checked) {
                for (int i = 0; i < this.defaults[18].Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString2(this.defaults[18][i], "Prim Care"));
            }
            if (this.chkInsurance.Checked) {
                for (int i = 0; i < ins.Length; i++)
                    this.listView1.Items.Add(this.getListViewItemFromString(ins[i]));
            }
            // Resets the shared sort state and simulates a click on column 0, so every rebuild
            // ends sorted on Name from the same starting state.
            Utilities.pop_up = -1;
            Utilities.ascend = true;
            Utilities.columnClick(this.listView1, new ColumnClickEventArgs(0));
        }

        /// <summary>
        /// Builds a row for lab, vendor and manufacturer XML strings. The subitem order Name, Type,
        /// Phone (k), Address, Email (v), Contact (j), Website (h) must match the column headers.
        /// If tag a is empty, the whole raw string becomes the name.
        /// </summary>
        private ListViewItem getListViewItemFromString(string temp, string cat) {
            string name = this.getValue(temp, "a");
            if (String.IsNullOrEmpty(name)) name = temp;
            // The address is built as "c d e, f g". With every part empty this gives "  ,  ",
            // which trims to "," and becomes "". With only f = "NY" and g = "10001" it gives ", NY
            // 10001", and the comma is then stripped, leaving " NY 10001".
            string address = this.getValue(temp, "c") + " " + this.getValue(temp, "d") + " " + this.getValue(temp, "e") + ", " + this.getValue(temp, "f") + " " + this.getValue(temp, "g");
            address = address.Trim();
            if (address.Equals(",")) address = "";
            else if (address.StartsWith(",")) address = address.Substring(1);
            ListViewItem lvi = new ListViewItem(new string[] { name, cat, this.getValue(temp, "k"), address, this.getValue(temp, "v"), this.getValue(temp, "j"), this.getValue(temp, "h") });
            lvi.Tag = temp;
            return lvi;
        }

        /// <summary>
        /// Insurance rows read every field from block 1 of the record. Tag holds the Insurance
        /// object rather than a string, and the search and double-click code branch on that
        /// difference.
        /// </summary>
        private ListViewItem getListViewItemFromString(Insurance ins) {
            string name = ins.ToString();
            string address = ins.getInsValue(1, Insurance.ifields.addr) + " " + ins.getInsValue(1, Insurance.ifields.address2) + " " + ins.getInsValue(1, Insurance.ifields.city) + ", " + ins.getInsValue(1, Insurance.ifields.state) + ", " + ins.getInsValue(1, Insurance.ifields.zip);
            address = address.Trim();
            if (address.Equals(",")) address = "";
            else if (address.StartsWith(",")) address = address.Substring(1);
            ListViewItem lvi = new ListViewItem(new string[] { name, "Insurance", ins.getInsValue(1, Insurance.ifields.phone), address, ins.getInsValue(1, Insurance.ifields.email), ins.getInsValue(1, Insurance.ifields.contact), ins.getInsValue(1, Insurance.ifields.webpage) });
            lvi.Tag = ins;
            return lvi;
        }

        /// <summary>
        /// Same row shape as getListViewItemFromString, but these default entries use other tags:
        /// address d to h, phone m, email l, contact k, website i.
        /// </summary>
        private ListViewItem getListViewItemFromString2(string temp, string cat) {
            string name = this.getValue(temp, "a");
            if (String.IsNullOrEmpty(name)) name = temp;
            string address = this.getValue(temp, "d") + " " + this.getValue(temp, "e") + " " + this.getValue(temp, "f") + ", " + this.getValue(temp, "g") + " " + this.getValue(temp, "h");
            address = address.Trim();
            if (address.Equals(",")) address = "";
            else if (address.StartsWith(",")) address = address.Substring(1);
            ListViewItem lvi = new ListViewItem(new string[] { name, cat, this.getValue(temp, "m"), address, this.getValue(temp, "l"), this.getValue(temp, "k"), this.getValue(temp, "i") });
            lvi.Tag = temp;
            return lvi;
        }

        /// <summary>
        /// Turns a null or missing tag into "", so the address concatenation and subitem texts get
        /// no nulls.
        /// </summary>
        private string getValue(string xml, string pattern) {
            string ret = CNIcomponent.getStrFromXML(xml, pattern);
            if (String.IsNullOrEmpty(ret)) return "";
            return ret;
        }

        /// <summary>
        /// Dispatches on the Type column text. The supplier types are parsed by name into
        /// SupplierType, and nothing opens if the parse fails.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e) {
            if (this.listView1.SelectedItems.Count == 0) return;
            string name = this.listView1.SelectedItems[0].SubItems[0].Text;
            string type = this.listView1.SelectedItems[0].SubItems[1].Text;
            if (type == "Lab" || type == "Manufacturer" || type == "Vendor") {
                normeto.libs.Inventory.SupplierType st;
                if (Enum.TryParse(type, out st)) {
                    SupplierListView slv = new SupplierListView(st, name);
                    // SupplierListView is opened modelessly from a WinForms form, so this call
                    // lets it receive keyboard input.
                    ElementHost.EnableModelessKeyboardInterop(slv);
                    slv.Show();
                }
            }
            else if (type == "Pro Ref") {
                string xml = (string)this.listView1.SelectedItems[0].Tag;
                // The referral page is created and not kept. The final argument is true for "Pro
                // Ref" and false for "Prim Care".
                new adminPage_def_referral(this.admin, xml, null,true);
            }
            else if (type == "Prim Care") {
                string xml = (string)this.listView1.SelectedItems[0].Tag;
                new adminPage_def_referral(this.admin, xml, null, false);
            }
            else if (type == "Insurance") {
                Insurance ins = (Insurance)(this.listView1.SelectedItems[0].Tag);
                // Builds a plain window around insuranceControl. The window size includes its
                // frame, so the control's size is padded by 17 and 30 pixels.
                Form dis = new Form();
                insuranceControl ic = new insuranceControl();
                ic.displayIns(ins);
                dis.Controls.Add(ic);
                dis.Icon = this.Icon;
                dis.Size = new System.Drawing.Size(ic.Width + 17, ic.Height + 30);
                dis.Text = "Insurance Details - " + ins.ToString();
                dis.Show();
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            this.reload();
        }

        /// <summary>
        /// Filters by rebuilding the full list and then removing rows whose raw XML does not
        /// contain the lowercased search text. An empty search keeps every row. The list is hidden
        /// during filtering so it is not redrawn after each removal.
        /// </summary>
        private void waterMarkTextBox1_TextChanged(object sender, EventArgs e) {
            string search = this.waterMarkTextBox1.Text.ToLower();
            this.listView1.Visible = false;
            this.reload();
            for (int i = 0; i < this.listView1.Items.Count; i++) {
                if (this.listView1.Items[i].Tag is string) {
                    string xml = (string)this.listView1.Items[i].Tag;
                    if (!xml.ToLower().Contains(search)) {
                        // After RemoveAt, the next row moves into slot i. Decrementing i makes the
                        // loop check that row instead of skipping it.
                        this.listView1.Items.RemoveAt(i); i--;
                    }
                }
                else if (this.listView1.Items[i].Tag is Insurance) {
                    Insurance ins = (Insurance)(this.listView1.Items[i].Tag);
                    if (!ins.xml.ToLower().Contains(search)) {
                        this.listView1.Items.RemoveAt(i); i--;
                    }
                }
            }
            this.listView1.Visible = true;
        }

        /// <summary>
        /// Enter selects the first row and runs the double-click handler directly. That handler
        /// ignores its sender and event arguments, so passing nulls is fine.
        /// </summary>
        private void waterMarkTextBox1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return)
                if (this.listView1.Items.Count > 0) {
                    this.listView1.Items[0].Selected = true;
                    this.listView1_DoubleClick(null, null);
                }
        }

        /// <summary>
        /// The Reload From DB button: fetches fresh data, then rebuilds the rows from it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            this.reloadDB();
            this.reload();
        }

        /// <summary>
        /// Resolves a fax number for each selected row, adds a contact for it, then closes the
        /// form. SelectedContactList stays null if no row yields a fax.
        /// </summary>
        private void select_btn_Click(object sender, EventArgs e) {
            if (listView1.SelectedItems == null || listView1.SelectedItems.Count < 1)
                return;
            foreach (ListViewItem item in listView1.SelectedItems) {
                string name = item.SubItems[0].Text;
                if (String.IsNullOrEmpty(name))//the rest is junk too
                    continue;
                string type = item.SubItems[1].Text;
                if (String.IsNullOrEmpty(type))
                    continue;
                string fax = null;
                if (type == "Lab" || type == "Vendor" || type == "Manufacturer") {
                    string[] temp = null;
                    if (type == "Lab")
                        temp = this.labs;
                    else if (type == "Vendor")
                        temp = this.vendors;
                    else if (type == "Manufacturer")
                        temp = this.manu;

                    int id = -1;
                    // Finds the entry whose tag a equals the row name and takes the first match,
                    // so duplicate names resolve to the earliest entry. A row whose name fell back
                    // to the raw string never matches here and is skipped.
                    for (int i = 0; i < temp.Length; i++) {
                        if (String.Equals(CNIcomponent.getStrFromXML(temp[i], "a"), name)) {
                            id = CNIcomponent.getIntFromXML(temp[i], "b");
                            break;
                        }
                    }
                    if (id < 0)//no matching entry found
                        continue;
                    Manufacturer manu = null;
                    if (type == "Manufacturer")
                        manu = this.admin.getMan(id);
                    else if (type == "Lab")
                        manu = this.admin.getLab(id);
                    else if (type == "Vendor")
                        manu = this.admin.getVen(id);
                    if (manu == null)//got a bad id? we should never get here, but should keep this just in case
                        continue;
                    // The first non-blank value wins, checked in the order fax, contact_fax,
                    // publish_fax.
                    if (!String.IsNullOrEmpty(manu.fax) && !String.IsNullOrWhiteSpace(manu.fax))
                        fax = manu.fax;
                    else if (!String.IsNullOrEmpty(manu.contact_fax) && !String.IsNullOrWhiteSpace(manu.contact_fax))
                        fax = manu.contact_fax;
                    else if (!String.IsNullOrEmpty(manu.publish_fax) && !String.IsNullOrWhiteSpace(manu.publish_fax))
                        fax = manu.publish_fax;
                }
                else if (type == "Pro Ref" || type == "Prim Care") {
                    string xml = (string)item.Tag;
                    fax = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Fax, xml);
                }
                else if (type == "Insurance") {
                    Insurance i = (Insurance)item.Tag;
                    fax = i.Fax;
                }
                if (String.IsNullOrEmpty(fax) || String.IsNullOrWhiteSpace(fax))
                    continue;
                DirectMail_Base_Contact con = new DirectMail_Base_Contact();
                // company_name comes from the Name column, which can differ from the source
                // record's own name field only for rows built with the raw-string fallback.
                con.company_name = item.SubItems[0].Text;
                con.fax_number = fax;
                ValneVo.Add(ref selectedContactList, con);
            }
            Close();
        }

        /// <summary>
        /// Prints listView1 through CNIPrinter using the admin's printer settings.
        /// admin.getPrintPreview chooses between a preview dialog and direct printing. If
        /// getPrinterSettings returns null, nothing happens and no message is shown.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e) {
            try {
                this.AutoScrollPosition = new Point(0, 0);
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog p = new PrintPreviewDialog();

                CNIPrinter cp = new CNIPrinter(null, 0.8f);
                cp.ct.Add(listView1);

                System.Drawing.Printing.PrinterSettings ps = admin.getPrinterSettings();
                if (ps != null) {
                    pd.PrintPage += new PrintPageEventHandler(cp.print_PrintPage);
                    pd.DefaultPageSettings = ps.DefaultPageSettings;

                    p.Document = pd;
                    p.FormBorderStyle = FormBorderStyle.Fixed3D;
                    p.SetBounds(20, 20, this.Width, this.Height);
                    pd.PrinterSettings = ps;
                    CNIPrinter.FixFPU();
                    if (admin.getPrintPreview()) {
                        p.ShowDialog();
                    } else
                        pd.Print();
                }
            }
            catch (InvalidPrinterException) {
                // A bad printer gets its own message. Any other failure is shown with the
                // exception text.
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception ex) { MessageBox.Show("Unable to Print: " + ex); }
        }


        /// <summary>
        /// Exports the rows currently visible in listView1, after any filtering, under the name
        /// "rolodex".
        /// </summary>
        private void btnPrintToFile_Click(object sender, EventArgs e) {
            Utilities.printToFile(listView1, "rolodex");
        }

        /// <summary>
        /// All six source checkboxes start checked and share checkBox1_CheckedChanged, so toggling
        /// any of them rebuilds the list. select_btn starts hidden, and the constructor shows it
        /// only in Select mode. The seven column headers follow the subitem order used by the row
        /// builders.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(rolodex));
            this.chkLab = new System.Windows.Forms.CheckBox();
            this.chkMan = new System.Windows.Forms.CheckBox();
            this.chkVen = new System.Windows.Forms.CheckBox();
            this.chkPro = new System.Windows.Forms.CheckBox();
            this.chkPri = new System.Windows.Forms.CheckBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.waterMarkTextBox1 = new normeto.opti.utilities.WaterMarkTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.chkInsurance = new System.Windows.Forms.CheckBox();
            this.select_btn = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkLab
            // 
            this.chkLab.AutoSize = true;
            this.chkLab.Checked = true;
            this.chkLab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLab.Location = new System.Drawing.Point(10, 48);
            this.chkLab.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkLab.Name = "chkLab";
            this.chkLab.Size = new System.Drawing.Size(56, 20);
            this.chkLab.TabIndex = 0;
            this.chkLab.Text = "Labs";
            this.chkLab.UseVisualStyleBackColor = true;
            this.chkLab.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkMan
            // 
            this.chkMan.AutoSize = true;
            this.chkMan.Checked = true;
            this.chkMan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMan.Location = new System.Drawing.Point(102, 48);
            this.chkMan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkMan.Name = "chkMan";
            this.chkMan.Size = new System.Drawing.Size(103, 20);
            this.chkMan.TabIndex = 1;
            this.chkMan.Text = "Manufacturer";
            this.chkMan.UseVisualStyleBackColor = true;
            this.chkMan.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkVen
            // 
            this.chkVen.AutoSize = true;
            this.chkVen.Checked = true;
            this.chkVen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkVen.Location = new System.Drawing.Point(241, 48);
            this.chkVen.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkVen.Name = "chkVen";
            this.chkVen.Size = new System.Drawing.Size(70, 20);
            this.chkVen.TabIndex = 2;
            this.chkVen.Text = "Vendor";
            this.chkVen.UseVisualStyleBackColor = true;
            this.chkVen.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkPro
            // 
            this.chkPro.AutoSize = true;
            this.chkPro.Checked = true;
            this.chkPro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPro.Location = new System.Drawing.Point(347, 48);
            this.chkPro.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkPro.Name = "chkPro";
            this.chkPro.Size = new System.Drawing.Size(152, 20);
            this.chkPro.TabIndex = 3;
            this.chkPro.Text = "Professional Referral";
            this.chkPro.UseVisualStyleBackColor = true;
            this.chkPro.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkPri
            // 
            this.chkPri.AutoSize = true;
            this.chkPri.Checked = true;
            this.chkPri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPri.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPri.Location = new System.Drawing.Point(535, 48);
            this.chkPri.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkPri.Name = "chkPri";
            this.chkPri.Size = new System.Drawing.Size(158, 20);
            this.chkPri.TabIndex = 4;
            this.chkPri.Text = "Primary Care Provider";
            this.chkPri.UseVisualStyleBackColor = true;
            this.chkPri.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listView1.ForeColor = System.Drawing.Color.Navy;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(10, 80);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(960, 480);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 111;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 139;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Phone";
            this.columnHeader3.Width = 149;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Address";
            this.columnHeader4.Width = 137;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Email";
            this.columnHeader5.Width = 195;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Contact";
            this.columnHeader6.Width = 89;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Website";
            this.columnHeader7.Width = 105;
            // 
            // waterMarkTextBox1
            // 
            this.waterMarkTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.waterMarkTextBox1.Location = new System.Drawing.Point(7, 18);
            this.waterMarkTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.waterMarkTextBox1.Name = "waterMarkTextBox1";
            this.waterMarkTextBox1.Size = new System.Drawing.Size(673, 20);
            this.waterMarkTextBox1.TabIndex = 5;
            this.waterMarkTextBox1.WaterMarkColor = System.Drawing.Color.Gray;
            this.waterMarkTextBox1.WaterMarkText = "Search by Name, Phone, Address, Email, Etc";
            this.waterMarkTextBox1.TextChanged += new System.EventHandler(this.waterMarkTextBox1_TextChanged);
            this.waterMarkTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.waterMarkTextBox1_KeyDown);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(846, 48);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(124, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "Reload From DB";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 563);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(876, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Double Click Item To View More Information (To Add Professional Referral or Primar" +
    "y Care Provider go to Admin->Defaults Patient\'s Page Defaults)";
            // 
            // chkInsurance
            // 
            this.chkInsurance.AutoSize = true;
            this.chkInsurance.Checked = true;
            this.chkInsurance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInsurance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkInsurance.Location = new System.Drawing.Point(729, 48);
            this.chkInsurance.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkInsurance.Name = "chkInsurance";
            this.chkInsurance.Size = new System.Drawing.Size(84, 20);
            this.chkInsurance.TabIndex = 9;
            this.chkInsurance.Text = "Insurance";
            this.chkInsurance.UseVisualStyleBackColor = true;
            this.chkInsurance.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // select_btn
            // 
            this.select_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.select_btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.select_btn.Location = new System.Drawing.Point(907, 563);
            this.select_btn.Name = "select_btn";
            this.select_btn.Size = new System.Drawing.Size(63, 23);
            this.select_btn.TabIndex = 10;
            this.select_btn.Text = "Select";
            this.select_btn.UseVisualStyleBackColor = true;
            this.select_btn.Visible = false;
            this.select_btn.Click += new System.EventHandler(this.select_btn_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.Location = new System.Drawing.Point(687, 18);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(65, 23);
            this.btnPrint.TabIndex = 11;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintToFile.Location = new System.Drawing.Point(758, 18);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(97, 23);
            this.btnPrintToFile.TabIndex = 12;
            this.btnPrintToFile.Text = "Print to File";
            this.btnPrintToFile.UseVisualStyleBackColor = true;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // rolodex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(982, 590);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.select_btn);
            this.Controls.Add(this.chkInsurance);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.waterMarkTextBox1);
            this.Controls.Add(this.chkPri);
            this.Controls.Add(this.chkPro);
            this.Controls.Add(this.chkVen);
            this.Controls.Add(this.chkMan);
            this.Controls.Add(this.chkLab);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "rolodex";
            this.Text = "GarteLix - Rolodex";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
