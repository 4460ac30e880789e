namespace Callaren
{
    partial class adminPage_inventory
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkRFID = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button6 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.btnGenRFIDs = new System.Windows.Forms.Button();
            this.checkWarn = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioManual = new System.Windows.Forms.RadioButton();
            this.button5 = new System.Windows.Forms.Button();
            this.dgvItems = new normeto.libs.NORMETODataGridView(this.components);
            this.itemIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cniFrameIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.upcNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rFIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.shelfDateDataGridViewTextBoxColumn = new normeto.libs.DataGridViewCalendarColumn();
            this.warrantyDateDataGridViewTextBoxColumn = new normeto.libs.DataGridViewCalendarColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkTrackItems = new System.Windows.Forms.CheckBox();
            this.checkAskEditFrame = new System.Windows.Forms.CheckBox();
            this.btnItemReport = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invItemBindingSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkRFID
            // 
            this.checkRFID.AutoSize = true;
            this.checkRFID.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkRFID.Location = new System.Drawing.Point(273, 2);
            this.checkRFID.Name = "checkRFID";
            this.checkRFID.Size = new System.Drawing.Size(83, 19);
            this.checkRFID.TabIndex = 0;
            this.checkRFID.Text = "Use RFIDs";
            this.checkRFID.UseVisualStyleBackColor = true;
            this.checkRFID.CheckedChanged += new System.EventHandler(this.checkRFID_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button6);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.btnGenRFIDs);
            this.groupBox1.Controls.Add(this.checkWarn);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.checkRFID);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(487, 115);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Inventory Transactions";
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(287, 83);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(174, 27);
            this.button6.TabIndex = 13;
            this.button6.Text = "Sync PROBE";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(133, 83);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(135, 27);
            this.button4.TabIndex = 11;
            this.button4.Text = "Save M2M";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(9, 83);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(118, 27);
            this.button3.TabIndex = 10;
            this.button3.Text = "Upload M2M";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // btnGenRFIDs
            // 
            this.btnGenRFIDs.BackColor = System.Drawing.Color.Navy;
            this.btnGenRFIDs.ForeColor = System.Drawing.Color.White;
            this.btnGenRFIDs.Location = new System.Drawing.Point(287, 59);
            this.btnGenRFIDs.Name = "btnGenRFIDs";
            this.btnGenRFIDs.Size = new System.Drawing.Size(174, 27);
            this.btnGenRFIDs.TabIndex = 8;
            this.btnGenRFIDs.Text = "Generate RFIDs";
            this.btnGenRFIDs.UseVisualStyleBackColor = false;
            this.btnGenRFIDs.Visible = false;
            this.btnGenRFIDs.Click += new System.EventHandler(this.btnGenRFIDs_Click);
            // 
            // checkWarn
            // 
            this.checkWarn.Checked = true;
            this.checkWarn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkWarn.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkWarn.Location = new System.Drawing.Point(273, 25);
            this.checkWarn.Name = "checkWarn";
            this.checkWarn.Size = new System.Drawing.Size(224, 34);
            this.checkWarn.TabIndex = 2;
            this.checkWarn.Text = "Warn if UPC quantity does not match number of Inventory items";
            this.checkWarn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(20, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Item Selection Method:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButton1);
            this.panel1.Controls.Add(this.radioManual);
            this.panel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.panel1.Location = new System.Drawing.Point(17, 38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(174, 34);
            this.panel1.TabIndex = 0;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(6, 7);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(58, 20);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Auto";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioManual
            // 
            this.radioManual.AutoSize = true;
            this.radioManual.Location = new System.Drawing.Point(88, 7);
            this.radioManual.Name = "radioManual";
            this.radioManual.Size = new System.Drawing.Size(77, 20);
            this.radioManual.TabIndex = 0;
            this.radioManual.Text = "Manual";
            this.radioManual.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(289, 111);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(174, 27);
            this.button5.TabIndex = 12;
            this.button5.Text = "Resync ALL PROBE";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Visible = false;
            this.button5.Click += new System.EventHandler(this.resync_ALL);
            // 
            // dgvItems
            // 
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dgvItems.AutoGenerateColumns = false;
            this.dgvItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvItems.BackgroundColor = System.Drawing.Color.White;
            this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.itemIDDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.cniFrameIDDataGridViewTextBoxColumn,
            this.upcNumDataGridViewTextBoxColumn,
            this.rFIDDataGridViewTextBoxColumn,
            this.shelfDateDataGridViewTextBoxColumn,
            this.warrantyDateDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn});
            this.dgvItems.DataSource = this.invItemBindingSource;
            this.dgvItems.Location = new System.Drawing.Point(6, 22);
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.ReadOnly = true;
            this.dgvItems.RowHeadersVisible = false;
            this.dgvItems.Size = new System.Drawing.Size(862, 436);
            this.dgvItems.TabIndex = 2;
            this.dgvItems.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellContentClick);
            // 
            // itemIDDataGridViewTextBoxColumn
            // 
            this.itemIDDataGridViewTextBoxColumn.DataPropertyName = "ItemID";
            this.itemIDDataGridViewTextBoxColumn.HeaderText = "Item ID";
            this.itemIDDataGridViewTextBoxColumn.Name = "itemIDDataGridViewTextBoxColumn";
            this.itemIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.itemIDDataGridViewTextBoxColumn.Width = 79;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            this.typeDataGridViewTextBoxColumn.Width = 71;
            // 
            // cniFrameIDDataGridViewTextBoxColumn
            // 
            this.cniFrameIDDataGridViewTextBoxColumn.DataPropertyName = "CniFrameID";
            this.cniFrameIDDataGridViewTextBoxColumn.HeaderText = "CniFrameID";
            this.cniFrameIDDataGridViewTextBoxColumn.Name = "cniFrameIDDataGridViewTextBoxColumn";
            this.cniFrameIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.cniFrameIDDataGridViewTextBoxColumn.Visible = false;
            this.cniFrameIDDataGridViewTextBoxColumn.Width = 124;
            // 
            // upcNumDataGridViewTextBoxColumn
            // 
            this.upcNumDataGridViewTextBoxColumn.DataPropertyName = "UpcNum";
            this.upcNumDataGridViewTextBoxColumn.HeaderText = "UPC";
            this.upcNumDataGridViewTextBoxColumn.Name = "upcNumDataGridViewTextBoxColumn";
            this.upcNumDataGridViewTextBoxColumn.ReadOnly = true;
            this.upcNumDataGridViewTextBoxColumn.Width = 69;
            // 
            // rFIDDataGridViewTextBoxColumn
            // 
            this.rFIDDataGridViewTextBoxColumn.DataPropertyName = "RFID";
            this.rFIDDataGridViewTextBoxColumn.HeaderText = "RFID";
            this.rFIDDataGridViewTextBoxColumn.Name = "rFIDDataGridViewTextBoxColumn";
            this.rFIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.rFIDDataGridViewTextBoxColumn.Width = 72;
            // 
            // shelfDateDataGridViewTextBoxColumn
            // 
            this.shelfDateDataGridViewTextBoxColumn.DataPropertyName = "ShelfDate";
            this.shelfDateDataGridViewTextBoxColumn.HeaderText = "Shelf Date";
            this.shelfDateDataGridViewTextBoxColumn.Name = "shelfDateDataGridViewTextBoxColumn";
            this.shelfDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.shelfDateDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.shelfDateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.shelfDateDataGridViewTextBoxColumn.Width = 103;
            // 
            // warrantyDateDataGridViewTextBoxColumn
            // 
            this.warrantyDateDataGridViewTextBoxColumn.DataPropertyName = "WarrantyDate";
            this.warrantyDateDataGridViewTextBoxColumn.HeaderText = "Warranty Date";
            this.warrantyDateDataGridViewTextBoxColumn.Name = "warrantyDateDataGridViewTextBoxColumn";
            this.warrantyDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.warrantyDateDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.warrantyDateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.warrantyDateDataGridViewTextBoxColumn.Width = 129;
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            this.statusDataGridViewTextBoxColumn.HeaderText = "Status";
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            this.statusDataGridViewTextBoxColumn.ReadOnly = true;
            this.statusDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.statusDataGridViewTextBoxColumn.Width = 83;
            // 
            // invItemBindingSource
            // 
            this.invItemBindingSource.DataSource = typeof(normeto.libs.InventoryObject);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.dgvItems);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(3, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(890, 500);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inventory Items (Read-Only):";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Location = new System.Drawing.Point(734, 459);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 26);
            this.textBox1.TabIndex = 3;
            // 
            // checkTrackItems
            // 
            this.checkTrackItems.AutoSize = true;
            this.checkTrackItems.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkTrackItems.Location = new System.Drawing.Point(506, 3);
            this.checkTrackItems.Name = "checkTrackItems";
            this.checkTrackItems.Size = new System.Drawing.Size(269, 23);
            this.checkTrackItems.TabIndex = 4;
            this.checkTrackItems.Text = "Track Individual Inventory Items";
            this.checkTrackItems.UseVisualStyleBackColor = true;
            this.checkTrackItems.CheckedChanged += new System.EventHandler(this.checkTrackItems_CheckedChanged);
            // 
            // checkAskEditFrame
            // 
            this.checkAskEditFrame.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkAskEditFrame.Location = new System.Drawing.Point(506, 33);
            this.checkAskEditFrame.Name = "checkAskEditFrame";
            this.checkAskEditFrame.Size = new System.Drawing.Size(286, 40);
            this.checkAskEditFrame.TabIndex = 5;
            this.checkAskEditFrame.Text = "Do not ask for transaction type when editing a frame/contact/misc";
            this.checkAskEditFrame.UseVisualStyleBackColor = true;
            // 
            // btnItemReport
            // 
            this.btnItemReport.Location = new System.Drawing.Point(506, 79);
            this.btnItemReport.Name = "btnItemReport";
            this.btnItemReport.Size = new System.Drawing.Size(112, 27);
            this.btnItemReport.TabIndex = 6;
            this.btnItemReport.Text = "Item Report";
            this.btnItemReport.UseVisualStyleBackColor = true;
            this.btnItemReport.Visible = false;
            this.btnItemReport.Click += new System.EventHandler(this.btnItemReport_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(752, 62);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(119, 66);
            this.button1.TabIndex = 7;
            this.button1.Text = "Regenerate Inventory Items";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(658, 79);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(68, 27);
            this.button2.TabIndex = 9;
            this.button2.Text = "Print";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton2);
            this.panel2.Controls.Add(this.radioButton3);
            this.panel2.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.panel2.Location = new System.Drawing.Point(509, 110);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(174, 34);
            this.panel2.TabIndex = 10;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(6, 7);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(43, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "All";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(88, 7);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(70, 20);
            this.radioButton3.TabIndex = 0;
            this.radioButton3.Text = "Active";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // adminPage_inventory
            // 
            this.Controls.Add(this.button5);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnItemReport);
            this.Controls.Add(this.checkAskEditFrame);
            this.Controls.Add(this.checkTrackItems);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "adminPage_inventory";
            this.Load += new System.EventHandler(this.adminPage_inv_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invItemBindingSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkRFID;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioManual;
        private System.Windows.Forms.Label label1;
        private normeto.libs.NORMETODataGridView dgvItems;
        private System.Windows.Forms.BindingSource invItemBindingSource;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkWarn;
        private System.Windows.Forms.CheckBox checkTrackItems;
        private System.Windows.Forms.CheckBox checkAskEditFrame;
        private System.Windows.Forms.Button btnItemReport;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnGenRFIDs;
        private System.Windows.Forms.DataGridViewTextBoxColumn itemIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cniFrameIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn upcNumDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rFIDDataGridViewTextBoxColumn;
        private normeto.libs.DataGridViewCalendarColumn shelfDateDataGridViewTextBoxColumn;
        private normeto.libs.DataGridViewCalendarColumn warrantyDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Button button6;
    }
}
