/*
 * A picker form that loads every Misc inventory item, lists them in a read-only grid, and lets the
 * user narrow the list by brand and then by name before choosing one. The constructor fetches the
 * items, builds a table that mirrors the array with a hidden position column, and fills both combo
 * boxes. The Load handler binds the grid through a BindingSource, which the brand filter then
 * edits. Choosing a row maps its stored position back into the item array, then either hands the
 * item to a supplied handler or ends the dialog with OK.
 */
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Data;
using System.Windows.Forms;

namespace Callaren {
    public class invPage_searchMisc : Form {
        private NORMETOAdmin admin;
        /// <summary>
        /// The table's "index" column holds positions in this array, so its order must stay fixed
        /// once initTable has run.
        /// </summary>
        private InventoryClass[] miscs;
        private string[] brands, names;
        private DataTable miscTable;
        private BindingSource bindingSource;
        public InventoryClass selectedUPC;
        /// <summary>
        /// When set, choosing a row calls this handler with the item as sender and closes the form
        /// instead of setting DialogResult.
        /// </summary>
        private EventHandler eh;
        private ComboBox comboBrand;
        private ComboBox comboName;
        private NORMETODataGridView dgvMisc;
        private Button button1;
        private Button button2;
        private Label label1;
        private Label label2;

        /// <summary>
        /// The form is built with no handler, so choosing a row sets DialogResult.OK and ShowDialog
        /// returns it; any other result gives null.
        /// </summary>
        public static InventoryClass searchMiscInv(NORMETOAdmin admin, string brand) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            invPage_searchMisc searchMisc = new invPage_searchMisc(admin, null);
            if (searchMisc.ShowDialog() == DialogResult.OK) {
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return searchMisc.selectedUPC;
            } else {
                searchMisc.Close();
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
                return null;
            }
        }

        private System.ComponentModel.IContainer components = null;

		public invPage_searchMisc(NORMETOAdmin _admin, EventHandler _eh) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();
            this.admin = _admin;
            this.eh = _eh;
            // Must run before initTable and initCombos, which both read miscs.
            miscs = this.admin.getAllInventoryItems(InventoryItemType.Misc);
            initTable();
            initCombos();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

		protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

        private void initCombos() {
            // The full name list is kept in names so the name combo can be refilled when the brand
            // selection is cleared.
            brands = NORMETOAdmin.getUnique(miscs, "a", (string[][])null);
            names = NORMETOAdmin.getUnique(miscs, "c", (string[][])null);
            comboBrand.Items.AddRange(brands);
            comboName.Items.AddRange(names);
        }

        private void initTable() {
            miscTable = new DataTable("Misc");
            miscTable.Columns.Add("Brand");
            miscTable.Columns.Add("Name");
            miscTable.Columns.Add("UPC");
            miscTable.Columns.Add("Notes");
            // Storing the array position lets a row still find its item after the grid is filtered
            // or re-sorted.
            miscTable.Columns.Add("index");

            for (int i = 0; i < miscs.Length; i++) {
                DataRow row = miscTable.NewRow();
                row["Brand"] = miscs[i].manufacturer;
                row["Name"] = miscs[i].name;
                row["UPC"] = miscs[i].UpcNum;
                row["Notes"] = miscs[i].notes;
                row["index"] = i;
                miscTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Refills the name combo with names for the chosen brand and filters the grid to it. A
        /// brand O'Neil becomes `Brand`='O''Neil', because the filter syntax needs single quotes
        /// doubled.
        /// </summary>
        private void comboBrand_SelectedIndexChanged(object sender, EventArgs e) {
            string n = comboName.Text;
            comboName.Items.Clear();
            if (comboBrand.SelectedIndex != -1) {
                string[][] filter = new string[][] { new string[] { "a", comboBrand.Text } };
                comboName.Items.AddRange(NORMETOAdmin.getUnique(miscs, "c", filter));
                try {
                    bindingSource.Filter = "`Brand`='" + comboBrand.Text.Replace("'", "''") + "'";
                } catch (Exception err) {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception: " + NORMETO_System_Exception.printMessage(err, false)); }
            } else
                comboName.Items.AddRange(this.names);
            // The earlier name text is looked up with FindString, a prefix match that gives -1
            // when nothing matches, and an AND clause on Name is added to the current filter.
            if (n != "") {
                comboName.SelectedIndex = comboName.FindString(n);
                try {
                    bindingSource.Filter += " AND `Name` = '" + n.Replace("'", "''") + "'";
                } catch (Exception err) {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception: " + NORMETO_System_Exception.printMessage(err, false)); }

            }
        }

        private void button1_Click(object sender, EventArgs e) {
            if (dgvMisc.SelectedRows.Count == 0) return;
            // The hidden "index" cell is parsed back to an int to find the item in miscs.
            this.selectedUPC = miscs[int.Parse(dgvMisc.SelectedRows[0].Cells["index"].Value.ToString())];
            if (eh != null) {
                this.eh(selectedUPC, null);
                this.Close();
            } else {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void dgvMisc_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            button1_Click(null, null);
        }

        /// <summary>
        /// Wired to comboName's SelectedIndexChanged; empty text sets the index to -1.
        /// </summary>
        private void combo_TextChanged(object sender, EventArgs e) {
            if (((ComboBox)sender).Text == "")
                ((ComboBox)sender).SelectedIndex = -1;
        }

        private void combo_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Back)
                ((ComboBox)sender).SelectedIndex = -1;
        }

        private void invPage_searchMisc_Load(object sender, EventArgs e) {
            // Binding happens here, after the constructor has filled miscTable; columns are
            // generated from it, so "Notes" and "index" exist when the next lines use them.
            this.bindingSource = new BindingSource(this.miscTable, null);
            dgvMisc.AutoGenerateColumns = true;
            dgvMisc.DataSource = this.bindingSource;
            dgvMisc.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvMisc.Columns["Notes"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvMisc.Columns["index"].Visible = false;
        }

        private void button2_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(invPage_searchMisc));
            this.comboBrand = new ComboBox();
            this.comboName = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dgvMisc = new NORMETODataGridView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMisc)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBrand
            // 
            this.comboBrand.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBrand.FormattingEnabled = true;
            this.comboBrand.Location = new System.Drawing.Point(12, 55);
            this.comboBrand.Name = "comboBrand";
            this.comboBrand.Size = new System.Drawing.Size(165, 21);
            this.comboBrand.TabIndex = 0;
            this.comboBrand.SelectedIndexChanged += new EventHandler(this.comboBrand_SelectedIndexChanged);
            // 
            // comboName
            // 
            this.comboName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboName.FormattingEnabled = true;
            this.comboName.Location = new System.Drawing.Point(192, 55);
            this.comboName.Name = "comboName";
            this.comboName.Size = new System.Drawing.Size(165, 21);
            this.comboName.TabIndex = 1;
            this.comboName.SelectedIndexChanged += new EventHandler(this.combo_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(13, 299);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(79, 26);
            this.button1.TabIndex = 3;
            this.button1.Text = "Select";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(98, 299);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(79, 26);
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Brand:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(189, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Name:";
            // 
            // dgvMisc
            // 
            this.dgvMisc.AllowUserToAddRows = false;
            this.dgvMisc.AllowUserToDeleteRows = false;
            this.dgvMisc.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvMisc.BackgroundColor = System.Drawing.Color.White;
            this.dgvMisc.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMisc.Location = new System.Drawing.Point(12, 92);
            this.dgvMisc.Name = "dgvMisc";
            this.dgvMisc.ReadOnly = true;
            this.dgvMisc.RowHeadersVisible = false;
            this.dgvMisc.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvMisc.Size = new System.Drawing.Size(464, 186);
            this.dgvMisc.TabIndex = 2;
            // 
            // invPage_searchMisc
            // 
            this.ClientSize = new System.Drawing.Size(481, 347);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.comboBrand);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.dgvMisc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "invPage_searchMisc";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Misc Inv";
            this.Load += new EventHandler(this.invPage_searchMisc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMisc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
