namespace Callaren
{
    partial class repPage_invTrans_upc
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_invTrans_upc));
            this.comboEmployees = new System.Windows.Forms.ComboBox();
            this.contextMenuStripTrans = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.checkShelfFrom = new System.Windows.Forms.CheckBox();
            this.btnReload = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblDgvHeader = new System.Windows.Forms.Label();
            this.searchText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboUpcType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.comboSearchBox = new System.Windows.Forms.ComboBox();
            this.dgvTrans = new normeto.libs.NORMETODataGridView(this.components);
            this.invTransBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ChangeDate = new normeto.libs.DataGridViewCalendarColumn();
            this.PatientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InvoiceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PurchInvoice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Manu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Brand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FrameCollection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Series = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FramName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FrameSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.purchasePriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.listPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RFID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.purchasedInvoiceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.purchasedCostDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.salePriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.effectiveDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.notesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inventoryClassItemDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changeDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.employeeIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.itemCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.acctidDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invoiceIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.invoiceIdStrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invTransBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // comboEmployees
            // 
            this.comboEmployees.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEmployees.FormattingEnabled = true;
            this.comboEmployees.Location = new System.Drawing.Point(22, 57);
            this.comboEmployees.Name = "comboEmployees";
            this.comboEmployees.Size = new System.Drawing.Size(170, 24);
            this.comboEmployees.TabIndex = 0;
            // 
            // contextMenuStripTrans
            // 
            this.contextMenuStripTrans.Name = "contextMenuStripTrans";
            this.contextMenuStripTrans.ShowCheckMargin = true;
            this.contextMenuStripTrans.ShowImageMargin = false;
            this.contextMenuStripTrans.Size = new System.Drawing.Size(61, 4);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(340, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(292, 22);
            this.label1.TabIndex = 60;
            this.label1.Text = "Inventory Transactions Report";
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(941, 84);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 24);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.FormattingEnabled = true;
            this.comboType.Location = new System.Drawing.Point(206, 57);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(170, 24);
            this.comboType.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 16);
            this.label2.TabIndex = 50;
            this.label2.Text = "Employees:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(206, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 16);
            this.label3.TabIndex = 51;
            this.label3.Text = "Action:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 16);
            this.label4.TabIndex = 51;
            this.label4.Text = "From:";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(78, 16);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(98, 22);
            this.dtpStart.TabIndex = 7;
            this.dtpStart.ValueChanged += new System.EventHandler(this.dtpStart_ValueChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(236, 16);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(92, 22);
            this.dtpEnd.TabIndex = 8;
            this.dtpEnd.ValueChanged += new System.EventHandler(this.dtpEnd_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(202, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 16);
            this.label5.TabIndex = 52;
            this.label5.Text = "To:";
            // 
            // checkShelfFrom
            // 
            this.checkShelfFrom.AutoSize = true;
            this.checkShelfFrom.Checked = true;
            this.checkShelfFrom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkShelfFrom.Location = new System.Drawing.Point(6, 21);
            this.checkShelfFrom.Name = "checkShelfFrom";
            this.checkShelfFrom.Size = new System.Drawing.Size(15, 14);
            this.checkShelfFrom.TabIndex = 6;
            this.checkShelfFrom.UseVisualStyleBackColor = true;
            this.checkShelfFrom.CheckedChanged += new System.EventHandler(this.checkShelfFrom_CheckedChanged);
            // 
            // btnReload
            // 
            this.btnReload.Location = new System.Drawing.Point(941, 55);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(100, 24);
            this.btnReload.TabIndex = 6;
            this.btnReload.Text = "Reload";
            this.btnReload.UseVisualStyleBackColor = true;
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(414, 305);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(146, 19);
            this.label6.TabIndex = 16;
            this.label6.Text = "Loading Results...";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(313, 338);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(347, 23);
            this.progressBar1.TabIndex = 9;
            // 
            // lblDgvHeader
            // 
            this.lblDgvHeader.AutoSize = true;
            this.lblDgvHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDgvHeader.Location = new System.Drawing.Point(15, 145);
            this.lblDgvHeader.Name = "lblDgvHeader";
            this.lblDgvHeader.Size = new System.Drawing.Size(114, 19);
            this.lblDgvHeader.TabIndex = 18;
            this.lblDgvHeader.Text = "Transactions:";
            // 
            // searchText
            // 
            this.searchText.Location = new System.Drawing.Point(715, 57);
            this.searchText.Name = "searchText";
            this.searchText.Size = new System.Drawing.Size(152, 22);
            this.searchText.TabIndex = 4;
            this.searchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textUPC_KeyDown);
            this.searchText.Leave += new System.EventHandler(this.textUPC_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(551, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(127, 16);
            this.label7.TabIndex = 20;
            this.label7.Text = "Search by Criteria:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(876, 58);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // comboUpcType
            // 
            this.comboUpcType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboUpcType.FormattingEnabled = true;
            this.comboUpcType.Location = new System.Drawing.Point(388, 57);
            this.comboUpcType.Name = "comboUpcType";
            this.comboUpcType.Size = new System.Drawing.Size(152, 24);
            this.comboUpcType.TabIndex = 2;
            this.comboUpcType.SelectedIndexChanged += new System.EventHandler(this.comboUpcType_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(388, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 16);
            this.label8.TabIndex = 58;
            this.label8.Text = "UPC Type:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtpEnd);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.dtpStart);
            this.groupBox1.Controls.Add(this.checkShelfFrom);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(19, 93);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 47);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Change Date";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(941, 113);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 24);
            this.button1.TabIndex = 8;
            this.button1.Text = "Print to File";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(714, 36);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 16);
            this.label9.TabIndex = 62;
            this.label9.Text = "Search Text:";
            // 
            // comboSearchBox
            // 
            this.comboSearchBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSearchBox.FormattingEnabled = true;
            this.comboSearchBox.Location = new System.Drawing.Point(552, 57);
            this.comboSearchBox.Name = "comboSearchBox";
            this.comboSearchBox.Size = new System.Drawing.Size(152, 24);
            this.comboSearchBox.TabIndex = 3;
            this.comboSearchBox.SelectedIndexChanged += new System.EventHandler(this.comboSearchBox_SelectedIndexChanged);
            // 
            // dgvTrans
            // 
            this.dgvTrans.AllowUserToAddRows = false;
            this.dgvTrans.AllowUserToDeleteRows = false;
            this.dgvTrans.AllowUserToOrderColumns = true;
            this.dgvTrans.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTrans.AutoGenerateColumns = false;
            this.dgvTrans.BackgroundColor = System.Drawing.Color.White;
            this.dgvTrans.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ChangeDate,
            this.PatientName,
            this.InvoiceID,
            this.PurchInvoice,
            this.Column1,
            this.Manu,
            this.Brand,
            this.FrameCollection,
            this.Series,
            this.FramName,
            this.FrameSize,
            this.transTypeDataGridViewTextBoxColumn,
            this.quantityDataGridViewTextBoxColumn,
            this.ItemCount,
            this.EmployeeColumn,
            this.EmployeeID,
            this.purchasePriceColumn,
            this.listPriceColumn,
            this.RFID,
            this.purchasedInvoiceDataGridViewTextBoxColumn,
            this.purchasedCostDataGridViewTextBoxColumn,
            this.salePriceDataGridViewTextBoxColumn,
            this.effectiveDateDataGridViewTextBoxColumn,
            this.notesDataGridViewTextBoxColumn,
            this.inventoryClassItemDataGridViewTextBoxColumn,
            this.changeDateDataGridViewTextBoxColumn,
            this.employeeIDDataGridViewTextBoxColumn,
            this.itemCountDataGridViewTextBoxColumn,
            this.acctidDataGridViewTextBoxColumn,
            this.invoiceIdDataGridViewTextBoxColumn,
            this.invoiceIdStrDataGridViewTextBoxColumn});
            this.dgvTrans.DataSource = this.invTransBindingSource;
            this.dgvTrans.Location = new System.Drawing.Point(12, 169);
            this.dgvTrans.MultiSelect = false;
            this.dgvTrans.Name = "dgvTrans";
            this.dgvTrans.ReadOnly = true;
            this.dgvTrans.RowHeadersVisible = false;
            this.dgvTrans.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrans.Size = new System.Drawing.Size(1059, 403);
            this.dgvTrans.TabIndex = 10;
            this.dgvTrans.Visible = false;
            this.dgvTrans.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTrans_CellContentClick);
            this.dgvTrans.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTrans_CellDoubleClick);
            this.dgvTrans.SelectionChanged += new System.EventHandler(this.dgvTrans_SelectionChanged);
            // 
            // invTransBindingSource
            // 
            this.invTransBindingSource.DataSource = typeof(normeto.libs.InventoryTrans);
            // 
            // ChangeDate
            // 
            this.ChangeDate.DataPropertyName = "ChangeDate";
            this.ChangeDate.HeaderText = "Change Date";
            this.ChangeDate.Name = "ChangeDate";
            this.ChangeDate.ReadOnly = true;
            this.ChangeDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ChangeDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ChangeDate.Width = 85;
            // 
            // PatientName
            // 
            this.PatientName.DataPropertyName = "PatientName";
            this.PatientName.HeaderText = "Patient";
            this.PatientName.Name = "PatientName";
            this.PatientName.ReadOnly = true;
            this.PatientName.Width = 125;
            // 
            // InvoiceID
            // 
            this.InvoiceID.DataPropertyName = "InvoiceIdStr";
            this.InvoiceID.HeaderText = "Invoice";
            this.InvoiceID.Name = "InvoiceID";
            this.InvoiceID.ReadOnly = true;
            this.InvoiceID.Width = 70;
            // 
            // PurchInvoice
            // 
            this.PurchInvoice.DataPropertyName = "PurchasedInvoice";
            this.PurchInvoice.HeaderText = "Purchased Invoice";
            this.PurchInvoice.Name = "PurchInvoice";
            this.PurchInvoice.ReadOnly = true;
            this.PurchInvoice.Width = 90;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "InventoryClassItem";
            this.Column1.HeaderText = "UPC";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 103;
            // 
            // Manu
            // 
            this.Manu.DataPropertyName = "Manufacturer";
            this.Manu.HeaderText = "Manufacturer";
            this.Manu.Name = "Manu";
            this.Manu.ReadOnly = true;
            this.Manu.Width = 110;
            // 
            // Brand
            // 
            this.Brand.DataPropertyName = "Brand";
            this.Brand.HeaderText = "Brand";
            this.Brand.Name = "Brand";
            this.Brand.ReadOnly = true;
            this.Brand.Visible = false;
            this.Brand.Width = 110;
            // 
            // FrameCollection
            // 
            this.FrameCollection.DataPropertyName = "Collection";
            this.FrameCollection.HeaderText = "Collection";
            this.FrameCollection.Name = "FrameCollection";
            this.FrameCollection.ReadOnly = true;
            this.FrameCollection.Width = 90;
            // 
            // Series
            // 
            this.Series.DataPropertyName = "Series";
            this.Series.HeaderText = "Series";
            this.Series.Name = "Series";
            this.Series.ReadOnly = true;
            this.Series.Visible = false;
            this.Series.Width = 90;
            // 
            // FramName
            // 
            this.FramName.DataPropertyName = "Name";
            this.FramName.HeaderText = "Name";
            this.FramName.Name = "FramName";
            this.FramName.ReadOnly = true;
            this.FramName.Width = 90;
            // 
            // FrameSize
            // 
            this.FrameSize.DataPropertyName = "Size";
            this.FrameSize.HeaderText = "Size";
            this.FrameSize.Name = "FrameSize";
            this.FrameSize.ReadOnly = true;
            this.FrameSize.Visible = false;
            this.FrameSize.Width = 90;
            // 
            // transTypeDataGridViewTextBoxColumn
            // 
            this.transTypeDataGridViewTextBoxColumn.DataPropertyName = "TransType";
            this.transTypeDataGridViewTextBoxColumn.HeaderText = "Action";
            this.transTypeDataGridViewTextBoxColumn.Name = "transTypeDataGridViewTextBoxColumn";
            this.transTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // quantityDataGridViewTextBoxColumn
            // 
            this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
            this.quantityDataGridViewTextBoxColumn.HeaderText = "Quantity";
            this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
            this.quantityDataGridViewTextBoxColumn.ReadOnly = true;
            this.quantityDataGridViewTextBoxColumn.Width = 85;
            // 
            // ItemCount
            // 
            this.ItemCount.DataPropertyName = "ItemCount";
            this.ItemCount.HeaderText = "Item Count";
            this.ItemCount.Name = "ItemCount";
            this.ItemCount.ReadOnly = true;
            this.ItemCount.Width = 65;
            // 
            // EmployeeColumn
            // 
            this.EmployeeColumn.DataPropertyName = "Employee";
            this.EmployeeColumn.HeaderText = "Employee";
            this.EmployeeColumn.Name = "EmployeeColumn";
            this.EmployeeColumn.ReadOnly = true;
            // 
            // EmployeeID
            // 
            this.EmployeeID.DataPropertyName = "EmployeeID";
            this.EmployeeID.HeaderText = "EmployeeID";
            this.EmployeeID.Name = "EmployeeID";
            this.EmployeeID.ReadOnly = true;
            this.EmployeeID.Visible = false;
            this.EmployeeID.Width = 5;
            // 
            // purchasePriceColumn
            // 
            this.purchasePriceColumn.DataPropertyName = "Purchase Price";
            this.purchasePriceColumn.HeaderText = "Purchase Price";
            this.purchasePriceColumn.Name = "purchasePriceColumn";
            this.purchasePriceColumn.ReadOnly = true;
            this.purchasePriceColumn.Width = 80;
            // 
            // listPriceColumn
            // 
            this.listPriceColumn.DataPropertyName = "List Price";
            this.listPriceColumn.HeaderText = "List Price";
            this.listPriceColumn.Name = "listPriceColumn";
            this.listPriceColumn.ReadOnly = true;
            this.listPriceColumn.Width = 65;
            // 
            // RFID
            // 
            this.RFID.HeaderText = "RFID";
            this.RFID.Name = "RFID";
            this.RFID.ReadOnly = true;
            this.RFID.Visible = false;
            // 
            // purchasedInvoiceDataGridViewTextBoxColumn
            // 
            this.purchasedInvoiceDataGridViewTextBoxColumn.DataPropertyName = "PurchasedInvoice";
            this.purchasedInvoiceDataGridViewTextBoxColumn.HeaderText = "PurchasedInvoice";
            this.purchasedInvoiceDataGridViewTextBoxColumn.Name = "purchasedInvoiceDataGridViewTextBoxColumn";
            this.purchasedInvoiceDataGridViewTextBoxColumn.ReadOnly = true;
            this.purchasedInvoiceDataGridViewTextBoxColumn.Visible = false;
            // 
            // purchasedCostDataGridViewTextBoxColumn
            // 
            this.purchasedCostDataGridViewTextBoxColumn.DataPropertyName = "PurchasedCost";
            this.purchasedCostDataGridViewTextBoxColumn.HeaderText = "PurchasedCost";
            this.purchasedCostDataGridViewTextBoxColumn.Name = "purchasedCostDataGridViewTextBoxColumn";
            this.purchasedCostDataGridViewTextBoxColumn.ReadOnly = true;
            this.purchasedCostDataGridViewTextBoxColumn.Visible = false;
            // 
            // salePriceDataGridViewTextBoxColumn
            // 
            this.salePriceDataGridViewTextBoxColumn.DataPropertyName = "SalePrice";
            this.salePriceDataGridViewTextBoxColumn.HeaderText = "SalePrice";
            this.salePriceDataGridViewTextBoxColumn.Name = "salePriceDataGridViewTextBoxColumn";
            this.salePriceDataGridViewTextBoxColumn.ReadOnly = true;
            this.salePriceDataGridViewTextBoxColumn.Visible = false;
            // 
            // effectiveDateDataGridViewTextBoxColumn
            // 
            this.effectiveDateDataGridViewTextBoxColumn.DataPropertyName = "EffectiveDate";
            this.effectiveDateDataGridViewTextBoxColumn.HeaderText = "EffectiveDate";
            this.effectiveDateDataGridViewTextBoxColumn.Name = "effectiveDateDataGridViewTextBoxColumn";
            this.effectiveDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.effectiveDateDataGridViewTextBoxColumn.Visible = false;
            // 
            // notesDataGridViewTextBoxColumn
            // 
            this.notesDataGridViewTextBoxColumn.DataPropertyName = "Notes";
            this.notesDataGridViewTextBoxColumn.HeaderText = "Notes";
            this.notesDataGridViewTextBoxColumn.Name = "notesDataGridViewTextBoxColumn";
            this.notesDataGridViewTextBoxColumn.ReadOnly = true;
            this.notesDataGridViewTextBoxColumn.Width = 125;
            // 
            // inventoryClassItemDataGridViewTextBoxColumn
            // 
            this.inventoryClassItemDataGridViewTextBoxColumn.DataPropertyName = "InventoryClassItem";
            this.inventoryClassItemDataGridViewTextBoxColumn.HeaderText = "InventoryClassItem";
            this.inventoryClassItemDataGridViewTextBoxColumn.Name = "inventoryClassItemDataGridViewTextBoxColumn";
            this.inventoryClassItemDataGridViewTextBoxColumn.ReadOnly = true;
            this.inventoryClassItemDataGridViewTextBoxColumn.Visible = false;
            // 
            // changeDateDataGridViewTextBoxColumn
            // 
            this.changeDateDataGridViewTextBoxColumn.DataPropertyName = "ChangeDate";
            this.changeDateDataGridViewTextBoxColumn.HeaderText = "ChangeDate";
            this.changeDateDataGridViewTextBoxColumn.Name = "changeDateDataGridViewTextBoxColumn";
            this.changeDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.changeDateDataGridViewTextBoxColumn.Visible = false;
            // 
            // employeeIDDataGridViewTextBoxColumn
            // 
            this.employeeIDDataGridViewTextBoxColumn.DataPropertyName = "EmployeeID";
            this.employeeIDDataGridViewTextBoxColumn.HeaderText = "EmployeeID";
            this.employeeIDDataGridViewTextBoxColumn.Name = "employeeIDDataGridViewTextBoxColumn";
            this.employeeIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.employeeIDDataGridViewTextBoxColumn.Visible = false;
            // 
            // itemCountDataGridViewTextBoxColumn
            // 
            this.itemCountDataGridViewTextBoxColumn.DataPropertyName = "ItemCount";
            this.itemCountDataGridViewTextBoxColumn.HeaderText = "ItemCount";
            this.itemCountDataGridViewTextBoxColumn.Name = "itemCountDataGridViewTextBoxColumn";
            this.itemCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.itemCountDataGridViewTextBoxColumn.Visible = false;
            // 
            // acctidDataGridViewTextBoxColumn
            // 
            this.acctidDataGridViewTextBoxColumn.DataPropertyName = "Acctid";
            this.acctidDataGridViewTextBoxColumn.HeaderText = "Acctid";
            this.acctidDataGridViewTextBoxColumn.Name = "acctidDataGridViewTextBoxColumn";
            this.acctidDataGridViewTextBoxColumn.ReadOnly = true;
            this.acctidDataGridViewTextBoxColumn.Visible = false;
            // 
            // invoiceIdDataGridViewTextBoxColumn
            // 
            this.invoiceIdDataGridViewTextBoxColumn.DataPropertyName = "InvoiceId";
            this.invoiceIdDataGridViewTextBoxColumn.HeaderText = "InvoiceId";
            this.invoiceIdDataGridViewTextBoxColumn.Name = "invoiceIdDataGridViewTextBoxColumn";
            this.invoiceIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.invoiceIdDataGridViewTextBoxColumn.Visible = false;
            // 
            // invoiceIdStrDataGridViewTextBoxColumn
            // 
            this.invoiceIdStrDataGridViewTextBoxColumn.DataPropertyName = "InvoiceIdStr";
            this.invoiceIdStrDataGridViewTextBoxColumn.HeaderText = "InvoiceIdStr";
            this.invoiceIdStrDataGridViewTextBoxColumn.Name = "invoiceIdStrDataGridViewTextBoxColumn";
            this.invoiceIdStrDataGridViewTextBoxColumn.ReadOnly = true;
            this.invoiceIdStrDataGridViewTextBoxColumn.Visible = false;
            // 
            // repPage_invTrans_upc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1083, 584);
            this.Controls.Add(this.comboSearchBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboUpcType);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.searchText);
            this.Controls.Add(this.lblDgvHeader);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboEmployees);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.dgvTrans);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "repPage_invTrans_upc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Inventory Transaction Report";
            this.Load += new System.EventHandler(this.repPage_invTrans_upc_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invTransBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private normeto.libs.NORMETODataGridView dgvTrans;
        private System.Windows.Forms.BindingSource invTransBindingSource;
        private System.Windows.Forms.ComboBox comboEmployees;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTrans;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.ComboBox comboType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkShelfFrom;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblDgvHeader;
        private System.Windows.Forms.TextBox searchText;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.ComboBox comboUpcType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.ComboBox comboSearchBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn transTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn purchasedInvoiceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn purchasedCostDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn salePriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn effectiveDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn notesDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn inventoryClassItemDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn changeDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn employeeIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn itemCountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn acctidDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn invoiceIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn invoiceIdStrDataGridViewTextBoxColumn;
        private normeto.libs.DataGridViewCalendarColumn ChangeDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientName;
        private System.Windows.Forms.DataGridViewTextBoxColumn InvoiceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn PurchInvoice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Manu;
        private System.Windows.Forms.DataGridViewTextBoxColumn Brand;
        private System.Windows.Forms.DataGridViewTextBoxColumn FrameCollection;
        private System.Windows.Forms.DataGridViewTextBoxColumn Series;
        private System.Windows.Forms.DataGridViewTextBoxColumn FramName;
        private System.Windows.Forms.DataGridViewTextBoxColumn FrameSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn purchasePriceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn listPriceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn RFID;
    }
}
