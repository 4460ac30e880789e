/*
 * Lets an administrator build named routing-slip groups of billing codes and diagnosis codes. Two
 * master grids (dgBilling, dgDiag) are filtered through their BindingSources, and their rows reach
 * the group grids in panel1 (billing) and panel2 (diagnosis) by drag and drop or through a
 * right-click "Add to ... (Group n)" menu. Every group is a textbox, a grid and, from group 4 on,
 * two links, each named with the same numeric suffix and placed 178 pixels below the previous
 * group, so adding, removing, clearing and renumbering all depend on those names and that spacing.
 * getRSlipGroups turns the grids back into RSlipGroup objects for save, and rSlipGroups keeps the
 * last loaded, saved or imported set, which Dispose compares against before offering to save. The
 * same groups can be written to and read back from a comma-separated file.
 */
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Callaren {
    public partial class adminPage_rslip :AdminUserControl {
        /// <summary>
        /// Full billing list from admin.getBills(false); getBillFromCode searches it to turn stored
        /// codes back into display rows.
        /// </summary>
        Billing[] billingCodes;
        /// <summary>
        /// Full diagnosis list; getDiagFromCode searches it the same way.
        /// </summary>
        DiagCode[] diagCodes;
        NORMETOAdmin admin;
        BindingSource billingBindingSource;
        /// <summary>
        /// Schema template only (three columns), never filled itself; the master grid and every
        /// billing group grid get their own Clone of it.
        /// </summary>
        DataTable billingTable;
        /// <summary>
        /// Two-column schema template, cloned for the master diagnosis grid and each diagnosis
        /// group grid.
        /// </summary>
        DataTable diagTable;
        BindingSource diagBindingSource;
        /// <summary>
        /// Holds one "Add to &lt;name&gt; (Group n)" item per named group; each Tag holds n as a
        /// string and the text ends in "(Group n)", and both are parsed back later.
        /// </summary>
        ContextMenu contextBilling;
        ContextMenu contextDiag;
        ContextMenu contextDelete;
        /// <summary>
        /// Grid and row under the last right-click in a master grid; addToGroup_Click copies
        /// addSender.SelectedRows.
        /// </summary>
        DataGridView addSender;
        int addIndex;
        /// <summary>
        /// Set by dgGroup_MouseUp and consumed by deleteRow when the Delete item is chosen.
        /// </summary>
        DataGridView deleteSender;
        int deleteIndex;
        /// <summary>
        /// Area around the mouse-down point that the pointer must leave before a drag starts;
        /// Rectangle.Empty when the press missed a row, which blocks dragging.
        /// </summary>
        Rectangle dragBox;
        /// <summary>
        /// Row index from the mouse-down hit test, -1 over headers or empty space.
        /// </summary>
        int dragIndex;
        /// <summary>
        /// Assigned in the MouseMove handlers just after DoDragDrop returns; dataGridView_DragDrop
        /// compares it with the drop target to tell a reorder from an add.
        /// </summary>
        DataGridView dragSender;
        /// <summary>
        /// Number of group slots scanned by getRSlipGroups; loadBilling sets it to 3 for the
        /// designer groups, addGroup raises it and linkLabel_Click lowers it.
        /// </summary>
        int numBillingGroups;
        int numDiagGroups;
        /// <summary>
        /// Baseline used by areGroupsEqual and by btnSaveToFile_Click; replaced on load, save and
        /// import.
        /// </summary>
        RSlipGroup[] rSlipGroups;
        public bool savable = false;
        /// <summary>
        /// Order matters here: the template tables must exist before the loaders clone them, the
        /// loaders must fill billingCodes and diagCodes before setupCategories resolves stored
        /// codes, and the context menus must exist before loadRSlipGroups adds items to them.
        /// </summary>
        public adminPage_rslip(NORMETOAdmin _admin) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            admin = _admin;

            this.Show();
            base.savable = true;

            // Column order is relied on by position everywhere: 0 is the code that gets stored, 1
            // and 2 are copied when rows move between grids.
            billingTable = new DataTable("Billing");
            billingTable.Columns.Add("Billing Code");
            billingTable.Columns.Add("Proc Code");
            billingTable.Columns.Add("Description");

            diagTable = new DataTable("Diagnosis");
            diagTable.Columns.Add("Diag Code");
            diagTable.Columns.Add("Description");

            contextBilling = new ContextMenu();
            contextDiag = new ContextMenu();

            // Shared by every group grid; deleteRow acts on whichever grid dgGroup_MouseUp last
            // recorded.
            contextDelete = new ContextMenu();
            contextDelete.MenuItems.Add(new MenuItem("Delete", deleteRow));

            loadBilling();
            loadDiagnosis();
            setupCategories();

            // flags[0] drives checkBox1 (bill codes) and flags[1] drives checkBox2 (diag codes);
            // save writes them back in the same order.
            bool[] flags = admin.readRslipDefaults();
            checkBox1.Checked = flags[0];
            checkBox2.Checked = flags[1];
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));

        }

        protected override void Dispose(bool disposing) {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            // getRSlipGroups returns null, after showing its own message, when a filled group has
            // no name, so in that case no save prompt appears.
            RSlipGroup[] current = getRSlipGroups();
            if(current != null && !areGroupsEqual(current)){
                if(MessageBox.Show("Routing Slip settings have not been saved.  Would you like to save now?", "Save settings", MessageBoxButtons.YesNo) == DialogResult.Yes){
                    save();
                }
            }
            if(disposing && (components != null)) {
                components.Dispose();
            }
            // Runs after the optional save so the grids are still alive while getRSlipGroups reads
            // them.
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region Loaders

        /// <summary>
        /// Copies each Billing into a fresh clone of the template inside a new DataSet and binds it
        /// through a BindingSource, so the filter handlers can set Filter without touching the
        /// data.
        /// </summary>
        void loadBilling() {
            //Bind Billing Codes Grid
            billingCodes = admin.getBills(false);
            DataSet ds = new DataSet();
            ds.Tables.Add(billingTable.Clone());
            for(int i = 0; i < billingCodes.Length; i++) {
                DataRow newRow = ds.Tables[0].NewRow();
                newRow[0] = billingCodes[i].billid;
                newRow[1] = billingCodes[i].procid;
                newRow[2] = billingCodes[i].description;
                ds.Tables[0].Rows.Add(newRow);
            }
            billingBindingSource = new BindingSource();
            billingBindingSource.DataSource = ds;
            billingBindingSource.DataMember = ds.Tables[0].TableName;
            dgBilling.DataSource = billingBindingSource;
            // Code columns size to their content and the description column takes the remaining
            // width; autoSizeDGV applies the same layout to group grids.
            dgBilling.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgBilling.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgBilling.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Resets to the three designer-built billing groups; addGroup counts upward from here.
            numBillingGroups = 3;
        }
        
        void loadDiagnosis() {
            //Bind Diagnosis Codes Grid
            diagCodes = admin.getAllDiagCodes(NORMETOAdmin.codeType, NORMETOAdmin.diagsearch.all, true, null);
            DataSet ds = new DataSet();
            ds.Tables.Add(diagTable.Clone());
            for(int i = 0; i < diagCodes.Length; i++) {
                DataRow newRow = ds.Tables[0].NewRow();
                newRow[0] = diagCodes[i].code;
                newRow[1] = diagCodes[i].diag;
                ds.Tables[0].Rows.Add(newRow);
            }
            diagBindingSource = new BindingSource();
            diagBindingSource.DataSource = ds;
            diagBindingSource.DataMember = ds.Tables[0].TableName;
            dgDiag.DataSource = diagBindingSource;
            dgDiag.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dgDiag.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            numDiagGroups = 3;
        }

        /// <summary>
        /// Overload without scrolling, used while loading stored groups.
        /// </summary>
        DataGridView addGroup(int i, Panel targetPanel) {
            return addGroup(i, targetPanel, false);
        }
        /// <summary>
        /// Creates one group's textbox, grid, Remove link and Clear link, named with suffix i so
        /// the name lookups in the other handlers can find them, and raises the matching group
        /// count. The panel's Name picks the billing or diagnosis naming: "panel1" means billing,
        /// anything else means diagnosis.
        /// </summary>
        DataGridView addGroup(int i, Panel targetPanel, bool scroll) {
            //Creates textbox, datagridview and link label for given index and panel
            string name;
            string txtName;
            string linkName;
            TextBox tb = new TextBox();
            DataGridView dgv = new DataGridView();
            LinkLabel ll = new LinkLabel();
            LinkLabel clearLink = new LinkLabel();
            dgv.AutoGenerateColumns = true;
            if(targetPanel.Name == "panel1") {
                name = "dgvBilling" + i;
                txtName = "txtBilling" + i;
                linkName = "linkBilling" + i;
                clearLink.Name = "linkBillingClear" + i;
                numBillingGroups++;
            }
            else {
                name = "dgvDiag" + i;
                txtName = "txtDiag" + i;
                linkName = "linkDiag" + i;
                clearLink.Name = "linkDiagClear" + i;
                numDiagGroups++;
            }
            dgv.Name = name;
            dgv.AllowDrop = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.BackgroundColor = SystemColors.Window;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.Margin = new Padding(2, 3, 2, 3);
            dgv.RowHeadersVisible = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.Size = new Size(537, 120);
            dgv.TabIndex = 24;
            dgv.DragEnter += dataGridView_DragEnter;
            dgv.DragDrop += dataGridView_DragDrop;
            dgv.DragOver += dgGroup_DragOver;
            dgv.MouseDown += dgv_MouseDown;
            dgv.MouseMove += dgGroup_MouseMove;
            dgv.MouseUp += dgGroup_MouseUp;
            // Grids are read-only; rows only arrive through drops, the context menu or loading.
            dgv.ReadOnly = true;

            tb.Name = txtName;
            tb.Size = new Size(166, 23);
            tb.TabIndex = 25;
            // Silver text marks the placeholder; groupTextBox_Enter and getRSlipGroups test the
            // colour, not the text.
            tb.Text = "Enter Group Name...";
            tb.ForeColor = Color.Silver;
            tb.Enter += groupTextBox_Enter;
            tb.Leave += groupTextBox_Leave;

            ll.Name = linkName;
            ll.AutoSize = true;
            ll.Text = "Remove Group";
            ll.Font = new Font("Arial", 8, FontStyle.Underline);
            // Remove is wired to Click, while the Clear link uses LinkClicked.
            ll.Click += linkLabel_Click;

            clearLink.AutoSize = true;
            clearLink.Text = "Clear Group";
            clearLink.Font = new Font(ll.Font, FontStyle.Underline);
            clearLink.LinkClicked += linkClear_LinkClicked;

            //Add textbox and dgv to panel
            targetPanel.Controls.Add(tb);
            targetPanel.Controls.Add(dgv);

            // Only groups above 3 get links added here, so the three designer groups can be
            // cleared but never removed.
            if(i > 3) {
                //Add linkLabel to panel
                //Raise location to be ABOVE the next dgv
                targetPanel.Controls.Add(ll);
                targetPanel.Controls.Add(clearLink);
                // Each group spans 178 pixels: links at 30, textbox at 26 and grid at 55 within
                // the group. For i = 4: textbox 26 + 534 = 560, grid 589, links 564, which matches
                // group 3's designer values (382, 411, 386) plus 178. AutoScrollPosition.Y is zero
                // or negative when the panel is scrolled, so adding it converts to current client
                // coordinates.
                ll.Location = new Point(450, 30 + ((178 * (i - 1)) + targetPanel.AutoScrollPosition.Y));
                clearLink.Location = new Point(379, 30 + ((178 * (i - 1)) + targetPanel.AutoScrollPosition.Y));

            }
            dgv.Location = new Point(2, 55 + ((i - 1) * 178) + targetPanel.AutoScrollPosition.Y);
            tb.Location = new Point(2, 26 + (178 * (i - 1)) + targetPanel.AutoScrollPosition.Y);
            // Only the Add Group buttons pass true, so a new group scrolls into view while loading
            // does not scroll.
            if(scroll) targetPanel.ScrollControlIntoView(dgv);
            return dgv;
        }

        void setupCategories() {
            // Fetches the stored groups and shows them; rSlipGroups becomes the baseline for
            // Dispose's unsaved-changes check.
            rSlipGroups = admin.getRSlipGroups();
            loadRSlipGroups();
        }

        /// <summary>
        /// Groups are placed in array order, with diagnosis groups going to dgvDiag1, 2, ... and
        /// billing groups to dgvBilling1, 2, ... regardless of their stored id. Slots beyond the
        /// existing grids are created with addGroup. Each grid is emptied first, so this can run
        /// again after an import.
        /// </summary>
        void loadRSlipGroups() {
            int diagCount = 1;
            int billCount = 1;
            for(int i = 0; i < rSlipGroups.Length; i++) {
                int nextInd = rSlipGroups[i].id;
                if(rSlipGroups[i].diag) {//Diag
                    DataGridView dgv = (DataGridView)MedComp.findItem("dgvDiag" + diagCount, panel2);
                    if(dgv == null) {
                        dgv = addGroup(diagCount, panel2);
                    }
                    // The grid is bound straight to its own DataTable, so every later add, remove
                    // or clear edits that table.
                    if(dgv.DataSource == null) dgv.DataSource = diagTable.Clone();
                    DataTable dt = (DataTable)dgv.DataSource;
                    if(dt.Rows.Count > 0) dt.Rows.Clear();
                    // Codes not found in diagCodes are skipped without notice.
                    foreach(string str in rSlipGroups[i].codes) {
                        DiagCode temp = getDiagFromCode(str);
                        if(temp != null) {
                            DataRow dr = dt.NewRow();
                            dr[0] = temp.code;
                            dr[1] = temp.diag;
                            dt.Rows.Add(dr);
                        }
                    }
                    TextBox txt = (TextBox)MedComp.findItem("txtDiag" + diagCount, panel2);
                    if(txt != null) {
                        txt.ForeColor = Color.Black;
                        txt.Text = rSlipGroups[i].name;
                        // The "(Group n)" suffix is what groupTextBox_Leave, addToGroup_Click and
                        // linkLabel_Click parse to find the group number.
                        MenuItem m = new MenuItem("Add to " + txt.Text + " (Group " + diagCount + ")", addToGroup_Click);
                        m.Tag = "" + diagCount;
                        contextDiag.MenuItems.Add(m);
                    }
                    diagCount++;
                    autoSizeDGV(dgv);
                }
                else {//Bill
                    DataGridView dgv = (DataGridView)MedComp.findItem("dgvBilling" + billCount, panel1);
                    if(dgv == null) {
                        dgv = addGroup(billCount, panel1);
                    }
                    if(dgv.DataSource == null) dgv.DataSource = billingTable.Clone();
                    DataTable dt = (DataTable)dgv.DataSource;
                    if(dt.Rows.Count > 0) dt.Rows.Clear();
                    foreach(string str in rSlipGroups[i].codes) {
                        // The row is created for every code but only added when the code resolves;
                        // unknown billing codes are dropped.
                        DataRow dr = dt.NewRow();
                        Billing temp = getBillFromCode(str);
                        if(temp != null) {
                            dr[0] = temp.billid;
                            dr[1] = temp.procid;
                            dr[2] = temp.description;
                            dt.Rows.Add(dr);
                        }
                    }
                    TextBox txt = (TextBox)MedComp.findItem("txtBilling" + billCount, panel1);
                    if(txt != null) {
                        txt.ForeColor = Color.Black;
                        txt.Text = rSlipGroups[i].name;
                        MenuItem m = new MenuItem("Add to " + txt.Text + " (Group " + billCount + ")", addToGroup_Click);
                        m.Tag = "" + billCount;
                        contextBilling.MenuItems.Add(m);
                    }
                    billCount++;
                    autoSizeDGV(dgv);
                }
            }
            // Designer slots with no stored group still get an empty table, so drops, clears and
            // clearGroups always find a DataTable in them.
            for(int i = diagCount; i <= 3; i++) {//Initialize remaining diag groups
                DataGridView dgv = (DataGridView)MedComp.findItem("dgvDiag" + i, panel2);
                if(dgv != null) {
                    if(dgv.DataSource == null) dgv.DataSource = diagTable.Clone();
                    autoSizeDGV(dgv);
                }
            }
            for(int i = billCount; i <= 3; i++) {//Initialize remaining bill groups
                DataGridView dgv = (DataGridView)MedComp.findItem("dgvBilling" + i, panel1);
                if(dgv != null) {
                    if(dgv.DataSource == null) dgv.DataSource = billingTable.Clone();
                    autoSizeDGV(dgv);
                }
            }
        }

        #endregion

        #region Search Events

        /// <summary>
        /// Linear scan with an exact match on billid; the first match wins and null means not
        /// found.
        /// </summary>
        Billing getBillFromCode(string code) {
            //Returns billing code object if it finds a given code
            for(int i = 0; i < billingCodes.Length; i++) {
                if(billingCodes[i].billid == code) return billingCodes[i];
            }
            return null;
        }
        /// <summary>
        /// Linear scan with an exact match on code; null when no diagnosis has that code.
        /// </summary>
        DiagCode getDiagFromCode(string code) {
            for(int i = 0; i < diagCodes.Length; i++) {
                if(diagCodes[i].code == code) return diagCodes[i];
            }
            return null;
        }

        private void txtBillFilter_TextChanged(object sender, EventArgs e) {
            //Binding source to search for a filter in billing codes
            try {
                // Prefix match on the billing code. Single quotes are doubled to stay inside the
                // literal, and the backticks quote the column name that contains a space; typing
                // 99'1 gives `Billing Code` LIKE '99''1%'. Both billing filters write the same
                // Filter property, so only the box edited last applies. When the expression can't
                // be evaluated, EvaluateException is ignored and the previous filter stays.
                billingBindingSource.Filter = "`Billing Code` LIKE '" + txtBillFilter.Text.Replace("'", "''") + "%'";
            }
            catch(EvaluateException ex) {
                //Do Nothing if fails to evaluate
            }
        }
        private void txtProcFilter_TextChanged(object sender, EventArgs e) {
            //Binding source to search for a filter in billing codes
            try {
                // Prefix match on the procedure code; it replaces any billing-code filter on the
                // same binding source.
                billingBindingSource.Filter = "`Proc Code` LIKE '" + txtProcFilter.Text.Replace("'", "''") + "%'";
            }
            catch(EvaluateException ex) {
                //Do Nothing if fails to evaluate
            }
        }
        private void txtDiagFilter_TextChanged(object sender, EventArgs e) {
            //Binding source to search for a filter in diag codes
            try {
                // Prefix match on the diagnosis code; it replaces any description filter.
                diagBindingSource.Filter = "`Diag Code` LIKE '" + txtDiagFilter.Text.Replace("'", "''") + "%'";
            }
            catch(EvaluateException ex) {
                //Do Nothing if fails to evaluate
            }
        }
        private void txtDiagDescFilter_TextChanged(object sender, EventArgs e) {
            //Binding source to search for a filter in diag codes
            try {
                // The leading % makes this a contains match anywhere in the description, unlike
                // the three prefix filters.
                diagBindingSource.Filter = "`Description` LIKE '%" + txtDiagDescFilter.Text.Replace("'", "''") + "%'";
            }
            catch(EvaluateException ex) {
                //Do Nothing if fails to evaluate
            }
        }
        #endregion

        #region Drag Drop Events

        /*
         * Sender = destination dgv
         */
        private void dataGridView_DragDrop(object sender, DragEventArgs e) {
            //Drop to grid - reorder if dropped on the same group, otherwise add to the group
            if(e.Data.GetDataPresent(typeof(DataGridViewRow)) && sender is DataGridView){
                DataGridView target = (DataGridView)sender;
                // The payload is the DataGridViewRow handed to DoDragDrop by one of the MouseMove
                // handlers.
                DataGridViewRow row = (DataGridViewRow)(e.Data.GetData(typeof(DataGridViewRow)));

                // A group grid without a table gets a clone chosen by its name, billing or
                // diagnosis.
                if(target.DataSource == null) {
                    if(target.Name.Contains("Billing")) target.DataSource = billingTable.Clone();
                    else target.DataSource = diagTable.Clone();
                }
                DataTable dt = (DataTable)target.DataSource;
                if(target == dragSender && target.Name != "dgBilling" && target.Name != "dgDiag") {//Dropped to same group dgv
                    //Remove & Add if not from global dgB
                    Point p = target.PointToClient(new System.Drawing.Point(e.X, e.Y));
                    // RowIndex is -1 when the drop lands below the last row, in which case nothing
                    // moves.
                    int foundInd = target.HitTest(p.X, p.Y).RowIndex;
                    if(foundInd != -1) {//Row ind found
                        // Copies the dragged row's values into a fresh row, removes the original
                        // and inserts the copy at the drop row. With rows A, B, C, dragging A
                        // (index 0) onto row 2 gives B, C, A.
                        DataRow rem = dt.NewRow();
                        // Guards against a drag index that no longer exists in the table.
                        if(dragIndex >= dt.Rows.Count) return;
                        object[] vals = dt.Rows[dragIndex].ItemArray;
                        for(int i = 0; i < vals.Length; i++) {
                            rem[i] = vals[i];
                        }
                        dt.Rows.RemoveAt(dragIndex);
                        dt.Rows.InsertAt(rem, foundInd);
                        autoSizeDGV(target);
                    }
                }
                else {//Add to proposed group
                    // Drops onto the master grids never add rows.
                    if(target.Name != "dgBilling" && target.Name != "dgDiag") {
                        DataRow rem = dt.NewRow();
                        // Cells are copied by position; the third value only exists in billing
                        // tables. This path does not check for a code already in the group.
                        rem[0] = row.Cells[0].Value;
                        rem[1] = row.Cells[1].Value;
                        if(dt.Columns.Count > 2) rem[2] = row.Cells[2].Value;
                        dt.Rows.Add(rem);
                        autoSizeDGV(target);
                    }
                }
            }
        }

        /*
         * Sender = source dgv 
         */
        private void dgv_MouseDown(object sender, MouseEventArgs e){
            // Shared by the master and group grids; it records where a possible drag starts.
            if(e.Button == MouseButtons.Left) {
                DataGridView dgv = (DataGridView)sender;
                DataGridView.HitTestInfo hti = dgv.HitTest(e.X, e.Y);
                dragIndex = hti.RowIndex;
                if(hti.RowIndex >= 0) {
                    Size dragSize = SystemInformation.DragSize;
                    // The box is SystemInformation.DragSize centred on the press. With a 4x4 drag
                    // size and a press at (100, 50), the box is (98, 48, 4, 4), and moving outside
                    // it starts the drag.
                    dragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                      e.Y - (dragSize.Height / 2)),
                                                      dragSize);
                }
                else {
                    dragBox = Rectangle.Empty;
                }
            }
        }

        private void dataGridView_DragEnter(object sender, DragEventArgs e) {
            //All Rows into dgv event
            e.Effect = DragDropEffects.Copy;
        }

        private void dgGroup_DragEnter(object sender, DragEventArgs e) {
            //Grouped Rows into dgv event
            e.Effect = DragDropEffects.All;
        }

        #endregion

        #region Publics

        /// <summary>
        /// Checkbox defaults are written first, so they are stored even when group collection stops
        /// on an unnamed group.
        /// </summary>
        public override bool save() {
            admin.writeRslipDefaults(new bool[] { checkBox1.Checked, checkBox2.Checked });
            RSlipGroup[] newGroups = getRSlipGroups();
            // Returns false with rSlipGroups unchanged when a filled group has no name.
            if (newGroups == null) return false;
            rSlipGroups = newGroups;
            // An empty set deletes all stored groups instead of saving. A failure only shows a
            // message; the method still returns true and the new baseline is kept.
            if (rSlipGroups.Length != 0) {
                if (admin.saveRSlipGroups(rSlipGroups) < 1) MessageBox.Show("Could not save routing slip groups");
            }
            else {
                if (admin.deleteRslipGroups() < 0) MessageBox.Show("Could not save routing slip groups");
            }
            return true;
        }
        #endregion
        //Returns billing and diag groups in array
        RSlipGroup[] getRSlipGroups() {
            // Builds groups from the current grids. Empty grids are skipped and ids are renumbered
            // by position among the filled ones, billing and diagnosis each starting at 1 and told
            // apart by the diag flag. Example: billing 1 empty, 2 and 3 filled gives ids 1 and 2.
            List<RSlipGroup> grps = new List<RSlipGroup>();
            int count = 1;
            for(int i = 1; i <= numBillingGroups; i++) {
                DataGridView dgv = (DataGridView)MedComp.findItem("dgvBilling" + i, panel1);
                TextBox txt = (TextBox)MedComp.findItem("txtBilling" + i, panel1);
                if(dgv != null && txt != null) {
                    if(dgv.Rows.Count > 0) {
                        // The placeholder is detected by its Silver colour.
                        if(txt.ForeColor == Color.Silver) {//Still has message
                            MessageBox.Show("Please enter a group name for Group " + i);
                            return null;
                        }
                        else {
                            RSlipGroup g = new RSlipGroup();
                            g.id = count;
                            g.name = txt.Text;
                            g.diag = false;
                            foreach(DataGridViewRow row in dgv.Rows) {
                                // Only the first column, the code, is stored; names and
                                // descriptions are looked up again on load.
                                g.codes.Add(row.Cells[0].Value.ToString());
                            }
                            grps.Add(g);
                            count++;
                        }
                    }
                }
            }
            count = 1;
            for(int i = 1; i <= numDiagGroups; i++) {
                DataGridView dgv = (DataGridView)MedComp.findItem("dgvDiag" + i, panel2);
                TextBox txt = (TextBox)MedComp.findItem("txtDiag" + i, panel2);
                // The same checks as the billing loop, in one condition.
                if(dgv != null && txt != null && dgv.Rows.Count > 0) {
                    if(txt.ForeColor == Color.Silver) {
                        MessageBox.Show("Please enter a group name for Group " + i);
                        return null;
                    }
                    RSlipGroup g = new RSlipGroup();
                    g.id = count;
                    g.name = txt.Text;
                    g.diag = true;
                    foreach(DataGridViewRow row in dgv.Rows) {
                        g.codes.Add(row.Cells[0].Value.ToString());
                    }
                    grps.Add(g);
                    count++;
                }
            }
            return grps.ToArray();
        }

        #region Button Events
        private void btnSave_Click(object sender, EventArgs e) {
            //Grab info from dgvs and save
            save();
        }
        private void btnAdd_Click(object sender, EventArgs e) {
            //Adds new group in tab 1 - should have scrolling
            int count = 3 + (panel1.Controls.Count - 9) / 4;
            addGroup(count + 1, panel1,true);
        }
        private void groupTextBox_Enter(object sender, EventArgs e) {
            //On textbox selection - clear the placeholder text
            TextBox txt = (TextBox)sender;
            // Only the placeholder is cleared, so a real name is kept when the box is entered
            // again.
            if(txt.ForeColor == Color.Silver) {
                txt.Text = "";
                txt.ForeColor = Color.Black;
            }
        }
        private void groupTextBox_Leave(object sender, EventArgs e) {
            TextBox txt = (TextBox)sender;
            // The index is taken from the text after the first "g" in the name: "txtBilling12"
            // gives "12" and "txtDiag3" gives "3".
            int indStart = txt.Name.IndexOf("g") + 1;
            string indString = txt.Name.Substring(indStart);
            int index = int.Parse(indString);
            // Leaving the box empty puts the placeholder back and drops the menu item for this
            // group. The menu is chosen by the selected tab, not by the panel the box sits in.
            if(txt.Text == "") {
                txt.ForeColor = Color.Silver;
                //Must remove the context menu item
                if(tabControl1.SelectedIndex == 0) {
                    foreach(MenuItem m in contextBilling.MenuItems) {
                        if(m != null) {
                            // For "Add to Foo (Group 2)", the start lands just past "Group " and
                            // the length runs to the last ")", giving "2".
                            int ind = m.Text.LastIndexOf("Group ") + 6;
                            int length = m.Text.LastIndexOf(")") - ind;
                            string itemInd = m.Text.Substring(ind, length);
                            if(itemInd == indString) contextBilling.MenuItems.Remove(m);
                        }
                    }
                }
                else {
                    foreach(MenuItem m in contextDiag.MenuItems) {
                        if(m != null) {
                            int ind = m.Text.LastIndexOf("Group ") + 6;
                            int length = m.Text.LastIndexOf(")") - ind;
                            string itemInd = m.Text.Substring(ind, length);
                            if(itemInd == indString) contextDiag.MenuItems.Remove(m);
                        }
                    }
                }
                txt.Text = "Enter Group Name...";
            }
            else {
                //Add to context menu - determine index and item
                MenuItem m = new MenuItem("Add to " + txt.Text + " (Group " + index + ")", addToGroup_Click);
                m.Tag = "" + index;
                //Replace the item, or add in the right order
                if(tabControl1.SelectedIndex == 0) {
                    bool found = false;
                    for(int i = 0; i < contextBilling.MenuItems.Count; i++) {
                        if(contextBilling.MenuItems[i] != null && contextBilling.MenuItems[i].Tag.ToString() == index.ToString()) {
                            found = true;
                            // In the billing menu an existing item with the same Tag only has its
                            // text updated.
                            contextBilling.MenuItems[i].Text = "Add to " + txt.Text + " (Group " + index + ")";
                            break;
                        }
                    }
                    if(!found) {
                        // A missing item is inserted at position index - 1, clamped to the end.
                        // With 1 item and index 3, it goes in at position 1, after the existing
                        // item.
                        if(contextBilling.MenuItems.Count < index) index = contextBilling.MenuItems.Count + 1;
                        contextBilling.MenuItems.Add(index - 1, m);
                    }
                }
                else {
                    bool found = false;
                    for(int i = 0; i < contextDiag.MenuItems.Count; i++) {
                        // In the diagnosis menu an existing item with the same Tag is left as it
                        // is.
                        if(contextDiag.MenuItems[i] != null && contextDiag.MenuItems[i].Tag.ToString() == index.ToString()) {
                            found = true;
                            break;
                        }
                    }
                    if(!found) {
                        if(contextDiag.MenuItems.Count < index) index = contextDiag.MenuItems.Count + 1;
                        contextDiag.MenuItems.Add(index - 1, m);
                    }
                }
            }
        }
        private void btnSaveDiag_Click(object sender, EventArgs e) {
            //Grab info from dgvs and save
            save();
        }
        private void btnAddDiag_Click(object sender, EventArgs e) {
            // Same control-count arithmetic as btnAdd_Click, applied to panel2.
            int count = 3 + (panel2.Controls.Count - 9) / 4;
            addGroup(count + 1, panel2,true);
        }
        private void addToGroup_Click(object sender, EventArgs e) {
            //Adds the selected rows of the add sender to the chosen group
            MenuItem m = (MenuItem)sender;
            // Reads the target group number back from the "(Group n)" suffix of the clicked item's
            // text.
            int indStart = m.Text.LastIndexOf("Group ") + 6;
            int length = m.Text.LastIndexOf(")") - indStart;
            string indString = m.Text.Substring(indStart, length);
            DataGridView dgv;
            Panel targetPanel = panel1;
            // The target panel and grid are chosen by the selected tab.
            if(tabControl1.SelectedIndex == 0) {//Billing
                dgv = (DataGridView)MedComp.findItem("dgvBilling" + indString,panel1);
            }
            else {//Diag
                targetPanel = panel2;
                dgv = (DataGridView)MedComp.findItem("dgvDiag" + indString,panel2);
            }

            if(dgv == null) {
                MessageBox.Show("DataGrid not found");
            }
            else {
                DataTable dt = (DataTable)dgv.DataSource;
                // A grid without a table gets a clone of the matching template first.
                if(dt == null){
                    if(dgv.DataSource == null) {
                        if(dgv.Name.Contains("Billing")) dgv.DataSource = billingTable.Clone();
                        else dgv.DataSource = diagTable.Clone();
                    }
                    dt = (DataTable)dgv.DataSource;
                }
                // Copies every selected row of the right-clicked master grid. The whole method
                // returns at the first selected code already present in the group, so later
                // selected rows are not added.
                foreach(DataGridViewRow row in addSender.SelectedRows) {
                    foreach(DataRow dr in dt.Rows) {
                        if(dr[0].ToString() == row.Cells[0].Value.ToString()) return;
                    }
                    DataRow newRow = dt.NewRow();
                    newRow[0] = row.Cells[0].Value;
                    newRow[1] = row.Cells[1].Value;
                    // Only billing tables have the third description column.
                    if(dt.Columns.Count > 2) newRow[2] = row.Cells[2].Value;
                    dt.Rows.Add(newRow);
                    autoSizeDGV(dgv);
                    targetPanel.ScrollControlIntoView(dgv);
                }
            }
        }
        private void dgv_MouseUp(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Right) {
                DataGridView dgv = (DataGridView)sender;
                // Focus is moved to the grid before its menu opens.
                dgv.Focus();
                DataGridView.HitTestInfo hti = dgv.HitTest(e.X, e.Y);
                if(hti.RowIndex >= 0) {
                    addIndex = hti.RowIndex;
                    addSender = dgv;
                    // The menu is chosen by grid name: dgBilling gets the billing groups, anything
                    // else the diagnosis groups.
                    if(dgv.Name == "dgBilling") contextBilling.Show(dgv, new Point(e.X, e.Y));
                    else contextDiag.Show(dgv, new Point(e.X, e.Y));
                }
            }
        }
        /// <summary>
        /// Right-clicking a row in a group grid records it and offers Delete.
        /// </summary>
        private void dgGroup_MouseUp(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Right) {
                DataGridView dgv = (DataGridView)sender;
                DataGridView.HitTestInfo hti = dgv.HitTest(e.X, e.Y);
                if(hti.RowIndex >= 0) {
                    deleteIndex = hti.RowIndex;
                    deleteSender = dgv;
                    contextDelete.Show(dgv, new Point(e.X, e.Y));
                }
            }
        }

        private void dgv_MouseMove(object sender, MouseEventArgs e) {
            // Mouse events can still arrive while the control is being disposed; they are ignored
            // then.
            if(IsDisposed || Disposing) return;
            if((e.Button & MouseButtons.Left) == MouseButtons.Left) {
                // A drag from a master grid starts only after the pointer leaves dragBox while the
                // left button is held, and it offers Copy.
                if(dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y)) {
                    DataGridView dgv = (DataGridView)sender;
                    if(dgv.Rows.Count > 0) {
                        if(dragIndex < dgv.Rows.Count && dragIndex >= 0){
                            DataGridViewRow selectedRow = dgv.Rows[dragIndex];
                            if(selectedRow != null) {
                                dgv.DoDragDrop(selectedRow, DragDropEffects.Copy);
                                dragSender = dgv;
                            }
                        }
                    }
                }
            }
        }

        

        /// <summary>
        /// Same drag start as dgv_MouseMove but for group grids, offering Move.
        /// </summary>
        private void dgGroup_MouseMove(object sender, MouseEventArgs e) {
            if((e.Button & MouseButtons.Left) == MouseButtons.Left) {
                if(dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y)) {
                    DataGridView dgv = (DataGridView)sender;
                    DataGridViewRow selectedRow = dgv.Rows[dragIndex];
                    // deleteInd is computed but not used.
                    int deleteInd = dgv.HitTest(e.X, e.Y).RowIndex;
                    if(selectedRow != null) {
                        dgv.DoDragDrop(selectedRow, DragDropEffects.Move);
                        dragSender = dgv;
                    }
                }
            }
        }

        private void deleteRow(object sender, EventArgs e) {
            // Removing the grid row removes the row from the bound DataTable.
            deleteSender.Rows.RemoveAt(deleteIndex);
        }
        #endregion

        #region Clear/Link Events
        /// <summary>
        /// Each control's number is parsed from its name: the text after "Billing", or after "Diag"
        /// when IndexOf returns -1 (-1 + 7 = 6). Clear links use the text after "Clear" instead, so
        /// "linkBillingClear2" gives 2 and not "Clear2". Controls numbered above 3 are collected
        /// and removed after the loop, so the indexed loop doesn't shift under itself.
        /// </summary>
        void clearGroups(Panel panel) {
            //Clears the first three dgvs and removes all others
            Control.ControlCollection ctrls = panel.Controls;
            int count = panel.Controls.Count;
            List<Control> remList = new List<Control>();
            for(int i = 0; i < count; i++) {
                Control c = ctrls[i];
                int start = c.Name.IndexOf("Billing") + 7;
                if(start == 6) start = c.Name.IndexOf("Diag") + 4;
                // "dgvBilling4" gives "4", "linkDiag5" gives "5" and "txtBilling2" gives "2".
                string indString = c.Name.Substring(start);
                if(c.Name.Contains("Clear")) indString = c.Name.Substring(c.Name.IndexOf("Clear") + 5);
                int ind = int.Parse(indString);
                if(ind > 3) {//Is above initial count of 3 - remove
                    remList.Add(c);
                }
                else {
                    if(c is TextBox) {
                        c.Text = "";
                        // Calling the Leave handler with an empty box restores the placeholder and
                        // drops that group's menu item.
                        groupTextBox_Leave(c, null);
                    }
                    if(c is DataGridView) {
                        DataGridView dgv = (DataGridView)c;
                        DataTable dt = (DataTable)dgv.DataSource;
                        // Relies on loadRSlipGroups having given grids 1 to 3 a table.
                        dt.Rows.Clear();
                    }
                }
            }
            foreach(Control c in remList) {
                panel.Controls.Remove(c);
            }
        }
        private void btnClear_Click(object sender, EventArgs e) {
            clearGroups(panel1);
        }
        private void btnClearDiag_Click(object sender, EventArgs e) {
            clearGroups(panel2);
        }
        private void linkLabel_Click(object sender, EventArgs e) {
            //Determine index of label, dgRemove
            LinkLabel lb = (LinkLabel)sender;
            // The number follows the first "g": "linkBilling5" and "linkDiag5" both give "5".
            int start = lb.Name.IndexOf("g");
            int count;
            string txt;
            if(lb.Parent.Name == "panel1") {
                txt = "Billing";
                // count keeps the old total so the renumbering loop below can reach the last
                // group.
                count = numBillingGroups;
                numBillingGroups--;
            }
            else {
                txt = "Diag";
                count = numDiagGroups;
                numDiagGroups--;
            }
            string endInd = lb.Name.Substring(start + 1);
            // start is reused from here on as the number of the removed group.
            start = int.Parse(endInd);
            DataGridView dgv = (DataGridView)MedComp.findItem("dgv" + txt + endInd, lb.Parent);
            TextBox tb = (TextBox)MedComp.findItem("txt" + txt + endInd, lb.Parent);
            tb.Text = "";
            // The textbox goes through the Leave handler first, so the group's menu item is
            // removed before its controls are.
            groupTextBox_Leave(tb, null);
            LinkLabel clearLb = (LinkLabel)MedComp.findItem("link" + txt + "Clear" + endInd, lb.Parent);
            Control parent = lb.Parent;
            lb.Parent.Controls.Remove(dgv);
            lb.Parent.Controls.Remove(tb);
            lb.Parent.Controls.Remove(clearLb);
            lb.Parent.Controls.Remove(lb);
            lb.Dispose();
            dgv.Dispose();
            tb.Dispose();
            clearLb.Dispose();
            //Start on following controls, raise each by 178 and renumber
            for(int i = start + 1; i <= count; i++) {
                endInd = i.ToString();
                dgv = (DataGridView)MedComp.findItem("dgv" + txt + endInd, parent);
                tb = (TextBox)MedComp.findItem("txt" + txt + endInd, parent);
                clearLb = (LinkLabel)MedComp.findItem("link" + txt + "Clear" + endInd, parent);
                lb = (LinkLabel)MedComp.findItem("link" + txt + endInd, parent);
                endInd = (i - 1).ToString();
                if(dgv != null) {
                    dgv.Name = "dgv" + txt + endInd;
                    dgv.Location = new Point(dgv.Location.X, dgv.Location.Y - 178 + parent.AutoScrollOffset.Y);
                }
                if(tb != null) {
                    tb.Name = "txt" + txt + endInd;
                    tb.Location = new Point(tb.Location.X, tb.Location.Y - 178 + parent.AutoScrollOffset.Y);
                }
                if(clearLb != null) {
                    clearLb.Name = "link" + txt + "Clear" + endInd;
                    clearLb.Location = new Point(clearLb.Location.X, clearLb.Location.Y - 178 + parent.AutoScrollOffset.Y);
                }
                if(lb != null) {
                    lb.Name = "link" + txt + endInd;
                    lb.Location = new Point(lb.Location.X, lb.Location.Y - 178 + parent.AutoScrollOffset.Y);
                }
            }
            // Only the billing menu is renumbered. Items whose Tag is start or higher get Tag and
            // "(Group n)" lowered by one, so removing group 4 turns "(Group 5)" into "(Group 4)".
            for(int i = 0; i < contextBilling.MenuItems.Count;i++){
                if(contextBilling.MenuItems[i] != null) {
                    MenuItem cb = contextBilling.MenuItems[i];
                    int ind = int.Parse(cb.Tag.ToString());
                    if(ind >= start) {
                        cb.Text = cb.Text.Substring(0, cb.Text.LastIndexOf("Group ") + 6);
                        ind--;
                        cb.Tag = ind.ToString();
                        cb.Text = cb.Text + cb.Tag + ")";
                    }
                }
            }
        }

        #endregion

        #region Other GUI Events

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e) {
            //Custom highlighting for active tabs
            Font tabFont;
            // Paints each tab's text in black over a transparent fill, centred and moved down 3
            // pixels.
            Brush backBrush = new SolidBrush(Color.Transparent);
            Brush foreBrush = new SolidBrush(Color.Black);
            tabFont = e.Font;
            String tabName = tabControl1.TabPages[e.Index].Text;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            Rectangle r = tabControl1.DisplayRectangle;
            Graphics g = tabControl1.CreateGraphics();
            g.FillRectangle(backBrush, r);
            e.Graphics.FillRectangle(backBrush, e.Bounds);
            Rectangle rectText = e.Bounds;
            rectText = new Rectangle(rectText.X, rectText.Y + 3, rectText.Width, rectText.Height - 3);
            e.Graphics.DrawString(tabName, tabFont, foreBrush, rectText, sf);
            sf.Dispose();
        }

        private void dgGroup_DragOver(object sender, DragEventArgs e) {
            //Grouped Rows into dgv event
            e.Effect = DragDropEffects.All;
        }

        private void dgvBilling2_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e) {         
        }

        private void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            //Clear dgv of parameter panel that links to the dgv
            LinkLabel lb = (LinkLabel)sender;
            // The group number is the text after the last "Clear", for example 2 from
            // "linkDiagClear2"; the panel name picks billing or diagnosis.
            int start = lb.Name.LastIndexOf("Clear") + 5;
            string txt;
            if(lb.Parent.Name == "panel1") {
                txt = "Billing";
            }
            else {
                txt = "Diag";
            }
            string endInd = lb.Name.Substring(start);
            DataGridView dgv = (DataGridView)MedComp.findItem("dgv" + txt + endInd, lb.Parent);
            // Clears the bound table's rows only when the grid has rows and a data source; the
            // group name is kept.
            if(dgv.Rows.Count > 0 && dgv.DataSource != null) ((DataTable)dgv.DataSource).Rows.Clear();
        }

        #endregion

        /// <summary>
        /// Does nothing until the grid has generated columns. The grid name decides the layout:
        /// billing grids size both code columns to content and fill with the description, diagnosis
        /// grids fill with column 1.
        /// </summary>
        void autoSizeDGV(DataGridView dgv) {
            if(dgv != null) {
                if(dgv.Columns.Count > 0) {
                    dgv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    if(dgv.Name.Contains("Billing")) {
                        dgv.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        dgv.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                    else {
                        dgv.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                }
            }
        }

        private void btnPreview_Click(object sender, EventArgs e) {
            //Shows Routing Slip form for review
            new routing_slip(admin, 0, null).Show();
        }
        /// <summary>
        /// Equal when both sets have the same length and every current group matches some stored
        /// group on id, name, diag flag and the same codes in the same order. Group order doesn't
        /// matter, but code order does.
        /// </summary>
        bool areGroupsEqual(RSlipGroup[] current) {
            if((rSlipGroups == null && current != null) || (rSlipGroups != null && current == null)) return false;
            else if(rSlipGroups.Length != current.Length) return false;
            for(int i = 0; i < current.Length; i++) {
                bool found = false;
                for(int j = 0; j < rSlipGroups.Length; j++) {
                    if(current[i].id == rSlipGroups[j].id && current[i].name == rSlipGroups[j].name && current[i].diag == rSlipGroups[j].diag) {
                        // A candidate with a different code count is skipped without a
                        // code-by-code comparison.
                        if(current[i].codes.Count != rSlipGroups[j].codes.Count) continue;
                        bool codeFound = true;
                        for(int k = 0; k < current[i].codes.Count; k++) {
                            if(current[i].codes[k] != rSlipGroups[j].codes[k]) codeFound = false;
                        }
                        if(codeFound) {
                            found = true;
                            break;
                        }
                    }
                }
                if(!found) return false;
            }
            return true;
        }

        private void btnSaveToFile_Click(object sender, EventArgs e) {
            SaveFileDialog sf = new SaveFileDialog();
            sf.DefaultExt = "csv";
            sf.Filter = "CSV files (*.csv)|*.csv";
            if(sf.ShowDialog().Equals(DialogResult.OK)) {
                StreamWriter writer = new StreamWriter(sf.FileName);
                // Writes rSlipGroups, the last loaded, saved or imported set, not the current grid
                // contents.
                writer.Write(rSlipGroupsToString(rSlipGroups));
                writer.Close();
                MessageBox.Show("File saved successfully.", "Routing Slip Groups Saved");
            }
        }
        private void btnImportFile_Click(object sender, EventArgs e) {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "CSV Files (*.csv)|*.csv";
            of.DefaultExt = "csv";
            if(of.ShowDialog().Equals(DialogResult.OK)) {
                StreamReader reader = new StreamReader(of.FileName);
                string fileText = reader.ReadToEnd();
                reader.Close();
                try {
                    //run clear groups
                    rSlipGroups = stringToRSlipGroups(fileText);
                    clearGroups(panel1);
                    clearGroups(panel2);
                    loadRSlipGroups();
                }
                catch(Exception ex) {
                    MessageBox.Show("Error Reading File.\n(Tried to import an unrelated file.)\n" + ex);
                }
            }
        }

        string rSlipGroupsToString(RSlipGroup[] rgs) {
            string ret = "";
            for(int i = 0; i < rgs.Length; i++) {
                // One line per group: id, name, diag flag (bool.ToString gives True or False) and
                // getXML(), separated by commas.
                ret += rgs[i].id + "," + rgs[i].name + "," + rgs[i].diag + "," + rgs[i].getXML() + "\n";
            }
            return ret;
        }
        RSlipGroup[] stringToRSlipGroups(string data) {
            // Blank lines are dropped. In each line, empty fields are also dropped before the
            // values are read by position.
            string[] lineSplit = data.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            RSlipGroup[] ret = new RSlipGroup[lineSplit.Length];
            for(int i = 0; i < lineSplit.Length; i++) {
                string[] valSplit = lineSplit[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Passes field 0 as the id, then field 1, field 3 and the diag flag, which is true
                // when field 2 reads "true" in any case.
                ret[i] = new RSlipGroup(int.Parse(valSplit[0]),valSplit[1],valSplit[3],valSplit[2].ToLower() == "true");
            }
            return ret;
        }
    }
}
