namespace Callaren
{
    partial class repPage_immzAdd
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_immzAdd));
            this.btnVacAddUpdate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.recordIntegrityLabel = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.Button();
            this.obsListViewRowContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeRowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cniPanel1 = new normeto.libs.NORMETOPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.immzAdminCodeSortDescBtn = new System.Windows.Forms.Button();
            this.immzAdminCodeSortCodeBtn = new System.Windows.Forms.Button();
            this.immzAdminCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.vaccineSortLbl = new System.Windows.Forms.Label();
            this.immzHistCodeSortDescBtn = new System.Windows.Forms.Button();
            this.immzHistCodeSortCodeBtn = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.adminEndTimeCB = new System.Windows.Forms.CheckBox();
            this.adminStartTimeCB = new System.Windows.Forms.CheckBox();
            this.unitTypeTextBox = new System.Windows.Forms.TextBox();
            this.vacAmount = new normeto.opti.utilities.WaterMarkTextBox();
            this.immzHistCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.noteTypeComboBox = new System.Windows.Forms.ComboBox();
            this.administrationEndTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label14 = new System.Windows.Forms.Label();
            this.notesRichTextBox = new System.Windows.Forms.RichTextBox();
            this.administrationStartTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cniGroupBox2 = new normeto.libs.NORMETOGroupBox();
            this.fillerOrderNumberHdStatusLbl = new System.Windows.Forms.Label();
            this.fillerOrderNumberHdSetBtn = new System.Windows.Forms.Button();
            this.fillerOrderNumberTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cniGroupBox1 = new normeto.libs.NORMETOGroupBox();
            this.placerOrderNumberHdStatusLbl = new System.Windows.Forms.Label();
            this.placerOrderNumberHdSetBtn = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.placerOrderNumberTextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.indexTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.subExpDateCB = new System.Windows.Forms.CheckBox();
            this.vacManufacturer = new System.Windows.Forms.ComboBox();
            this.substanceExpirationDatePicker = new System.Windows.Forms.DateTimePicker();
            this.vacLot = new normeto.opti.utilities.WaterMarkTextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.refusalReason2ComboBox = new System.Windows.Forms.ComboBox();
            this.refusalReasonComboBox = new System.Windows.Forms.ComboBox();
            this.actionCodeComboBox = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.completionStatusComboBox = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.adminSiteComboBox = new System.Windows.Forms.ComboBox();
            this.routeCodeComboBox = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.route = new System.Windows.Forms.Label();
            this.providerLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.enteringOrgStatusLbl = new System.Windows.Forms.Label();
            this.enteringOrgSetBtn = new System.Windows.Forms.Button();
            this.enteredByBtn = new System.Windows.Forms.Button();
            this.adminProviderStatusLabel = new System.Windows.Forms.Label();
            this.orderingProviderBtn = new System.Windows.Forms.Button();
            this.orderingProviderStatusLabel = new System.Windows.Forms.Label();
            this.adminProviderBtn = new System.Windows.Forms.Button();
            this.enteredByStatusLabel = new System.Windows.Forms.Label();
            this.adminLocationBtn = new System.Windows.Forms.Button();
            this.adminLocationStatusLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.obsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader15 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader16 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader18 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.immzAdminCodeUserCtrl = new CodeUserCtrlVertical();
            this.immzAdminCodeNdcRadBtn = new System.Windows.Forms.RadioButton();
            this.immzAdminCodeRxNormRadBtn = new System.Windows.Forms.RadioButton();
            this.immzAdminCodeOrLbl = new System.Windows.Forms.Label();
            this.obsListViewRowContextMenu.SuspendLayout();
            this.cniPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.cniGroupBox2.SuspendLayout();
            this.cniGroupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.providerLayoutPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnVacAddUpdate
            // 
            this.btnVacAddUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnVacAddUpdate.BackColor = System.Drawing.Color.Navy;
            this.btnVacAddUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.btnVacAddUpdate.ForeColor = System.Drawing.Color.White;
            this.btnVacAddUpdate.Location = new System.Drawing.Point(8, 472);
            this.btnVacAddUpdate.Name = "btnVacAddUpdate";
            this.btnVacAddUpdate.Size = new System.Drawing.Size(92, 28);
            this.btnVacAddUpdate.TabIndex = 17;
            this.btnVacAddUpdate.Text = "Add";
            this.btnVacAddUpdate.UseVisualStyleBackColor = false;
            this.btnVacAddUpdate.Click += new System.EventHandler(this.btnVacAddUpdate_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(201, 481);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 101;
            this.label1.Text = "Record Integrity:";
            // 
            // recordIntegrityLabel
            // 
            this.recordIntegrityLabel.AutoSize = true;
            this.recordIntegrityLabel.Location = new System.Drawing.Point(293, 482);
            this.recordIntegrityLabel.Name = "recordIntegrityLabel";
            this.recordIntegrityLabel.Size = new System.Drawing.Size(0, 13);
            this.recordIntegrityLabel.TabIndex = 102;
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(106, 472);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(77, 28);
            this.closeBtn.TabIndex = 104;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // obsListViewRowContextMenu
            // 
            this.obsListViewRowContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeRowMenuItem});
            this.obsListViewRowContextMenu.Name = "contextMenuStrip1";
            this.obsListViewRowContextMenu.Size = new System.Drawing.Size(185, 26);
            // 
            // removeRowMenuItem
            // 
            this.removeRowMenuItem.Name = "removeRowMenuItem";
            this.removeRowMenuItem.Size = new System.Drawing.Size(184, 22);
            this.removeRowMenuItem.Text = "Remove Observation";
            // 
            // cniPanel1
            // 
            this.cniPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cniPanel1.AutoScroll = true;
            this.cniPanel1.Controls.Add(this.groupBox3);
            this.cniPanel1.Controls.Add(this.groupBox1);
            this.cniPanel1.Controls.Add(this.groupBox5);
            this.cniPanel1.Controls.Add(this.groupBox8);
            this.cniPanel1.Controls.Add(this.groupBox4);
            this.cniPanel1.Controls.Add(this.groupBox10);
            this.cniPanel1.Controls.Add(this.providerLayoutPanel);
            this.cniPanel1.Controls.Add(this.groupBox2);
            this.cniPanel1.Location = new System.Drawing.Point(0, 0);
            this.cniPanel1.Name = "cniPanel1";
            this.cniPanel1.Size = new System.Drawing.Size(993, 466);
            this.cniPanel1.TabIndex = 114;
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSize = true;
            this.groupBox3.Controls.Add(this.immzAdminCodeOrLbl);
            this.groupBox3.Controls.Add(this.immzAdminCodeRxNormRadBtn);
            this.groupBox3.Controls.Add(this.immzAdminCodeNdcRadBtn);
            this.groupBox3.Controls.Add(this.immzAdminCodeUserCtrl);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.immzAdminCodeSortDescBtn);
            this.groupBox3.Controls.Add(this.immzAdminCodeSortCodeBtn);
            this.groupBox3.Controls.Add(this.immzAdminCodeCmbBx);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.vaccineSortLbl);
            this.groupBox3.Controls.Add(this.immzHistCodeSortDescBtn);
            this.groupBox3.Controls.Add(this.immzHistCodeSortCodeBtn);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.adminEndTimeCB);
            this.groupBox3.Controls.Add(this.adminStartTimeCB);
            this.groupBox3.Controls.Add(this.unitTypeTextBox);
            this.groupBox3.Controls.Add(this.vacAmount);
            this.groupBox3.Controls.Add(this.immzHistCodeCmbBx);
            this.groupBox3.Controls.Add(this.noteTypeComboBox);
            this.groupBox3.Controls.Add(this.administrationEndTimePicker);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.notesRichTextBox);
            this.groupBox3.Controls.Add(this.administrationStartTimePicker);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Location = new System.Drawing.Point(3, 203);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(329, 666);
            this.groupBox3.TabIndex = 80;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Substance Administration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(169, 167);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 73;
            this.label3.Text = "Sort:";
            // 
            // immzAdminCodeSortDescBtn
            // 
            this.immzAdminCodeSortDescBtn.BackColor = System.Drawing.Color.Navy;
            this.immzAdminCodeSortDescBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.immzAdminCodeSortDescBtn.ForeColor = System.Drawing.Color.White;
            this.immzAdminCodeSortDescBtn.Location = new System.Drawing.Point(241, 163);
            this.immzAdminCodeSortDescBtn.Name = "immzAdminCodeSortDescBtn";
            this.immzAdminCodeSortDescBtn.Size = new System.Drawing.Size(71, 23);
            this.immzAdminCodeSortDescBtn.TabIndex = 72;
            this.immzAdminCodeSortDescBtn.Text = "Description";
            this.immzAdminCodeSortDescBtn.UseVisualStyleBackColor = false;
            this.immzAdminCodeSortDescBtn.Click += new System.EventHandler(this.immzAdminCodeSortDescBtn_Click);
            // 
            // immzAdminCodeSortCodeBtn
            // 
            this.immzAdminCodeSortCodeBtn.BackColor = System.Drawing.Color.Navy;
            this.immzAdminCodeSortCodeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.immzAdminCodeSortCodeBtn.ForeColor = System.Drawing.Color.White;
            this.immzAdminCodeSortCodeBtn.Location = new System.Drawing.Point(201, 163);
            this.immzAdminCodeSortCodeBtn.Name = "immzAdminCodeSortCodeBtn";
            this.immzAdminCodeSortCodeBtn.Size = new System.Drawing.Size(37, 23);
            this.immzAdminCodeSortCodeBtn.TabIndex = 71;
            this.immzAdminCodeSortCodeBtn.Text = "Code";
            this.immzAdminCodeSortCodeBtn.UseVisualStyleBackColor = false;
            this.immzAdminCodeSortCodeBtn.Click += new System.EventHandler(this.immzAdminCodeSortCodeBtn_Click);
            // 
            // immzAdminCodeCmbBx
            // 
            this.immzAdminCodeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.immzAdminCodeCmbBx.Location = new System.Drawing.Point(63, 192);
            this.immzAdminCodeCmbBx.Name = "immzAdminCodeCmbBx";
            this.immzAdminCodeCmbBx.Size = new System.Drawing.Size(249, 21);
            this.immzAdminCodeCmbBx.TabIndex = 69;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 173);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 13);
            this.label4.TabIndex = 70;
            this.label4.Text = "Vaccine (Administered Code):";
            // 
            // vaccineSortLbl
            // 
            this.vaccineSortLbl.AutoSize = true;
            this.vaccineSortLbl.Location = new System.Drawing.Point(169, 111);
            this.vaccineSortLbl.Name = "vaccineSortLbl";
            this.vaccineSortLbl.Size = new System.Drawing.Size(29, 13);
            this.vaccineSortLbl.TabIndex = 68;
            this.vaccineSortLbl.Text = "Sort:";
            // 
            // immzHistCodeSortDescBtn
            // 
            this.immzHistCodeSortDescBtn.BackColor = System.Drawing.Color.Navy;
            this.immzHistCodeSortDescBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.immzHistCodeSortDescBtn.ForeColor = System.Drawing.Color.White;
            this.immzHistCodeSortDescBtn.Location = new System.Drawing.Point(241, 107);
            this.immzHistCodeSortDescBtn.Name = "immzHistCodeSortDescBtn";
            this.immzHistCodeSortDescBtn.Size = new System.Drawing.Size(71, 23);
            this.immzHistCodeSortDescBtn.TabIndex = 67;
            this.immzHistCodeSortDescBtn.Text = "Description";
            this.immzHistCodeSortDescBtn.UseVisualStyleBackColor = false;
            this.immzHistCodeSortDescBtn.Click += new System.EventHandler(this.immzHistCodeSortDescBtn_Click);
            // 
            // immzHistCodeSortCodeBtn
            // 
            this.immzHistCodeSortCodeBtn.BackColor = System.Drawing.Color.Navy;
            this.immzHistCodeSortCodeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.immzHistCodeSortCodeBtn.ForeColor = System.Drawing.Color.White;
            this.immzHistCodeSortCodeBtn.Location = new System.Drawing.Point(201, 107);
            this.immzHistCodeSortCodeBtn.Name = "immzHistCodeSortCodeBtn";
            this.immzHistCodeSortCodeBtn.Size = new System.Drawing.Size(37, 23);
            this.immzHistCodeSortCodeBtn.TabIndex = 66;
            this.immzHistCodeSortCodeBtn.Text = "Code";
            this.immzHistCodeSortCodeBtn.UseVisualStyleBackColor = false;
            this.immzHistCodeSortCodeBtn.Click += new System.EventHandler(this.immzHistCodeSortCodeBtn_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(112, 498);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(26, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "?";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // adminEndTimeCB
            // 
            this.adminEndTimeCB.AutoSize = true;
            this.adminEndTimeCB.Location = new System.Drawing.Point(5, 88);
            this.adminEndTimeCB.Name = "adminEndTimeCB";
            this.adminEndTimeCB.Size = new System.Drawing.Size(15, 14);
            this.adminEndTimeCB.TabIndex = 64;
            this.adminEndTimeCB.UseVisualStyleBackColor = true;
            // 
            // adminStartTimeCB
            // 
            this.adminStartTimeCB.AutoSize = true;
            this.adminStartTimeCB.Location = new System.Drawing.Point(5, 41);
            this.adminStartTimeCB.Name = "adminStartTimeCB";
            this.adminStartTimeCB.Size = new System.Drawing.Size(15, 14);
            this.adminStartTimeCB.TabIndex = 63;
            this.adminStartTimeCB.UseVisualStyleBackColor = true;
            // 
            // unitTypeTextBox
            // 
            this.unitTypeTextBox.Location = new System.Drawing.Point(6, 500);
            this.unitTypeTextBox.MaxLength = 20;
            this.unitTypeTextBox.Name = "unitTypeTextBox";
            this.unitTypeTextBox.Size = new System.Drawing.Size(100, 20);
            this.unitTypeTextBox.TabIndex = 7;
            // 
            // vacAmount
            // 
            this.vacAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vacAmount.Location = new System.Drawing.Point(6, 459);
            this.vacAmount.MaxLength = 20;
            this.vacAmount.Name = "vacAmount";
            this.vacAmount.Size = new System.Drawing.Size(61, 20);
            this.vacAmount.TabIndex = 6;
            this.vacAmount.WaterMarkColor = System.Drawing.Color.Gray;
            this.vacAmount.WaterMarkText = "Amount";
            // 
            // immzHistCodeCmbBx
            // 
            this.immzHistCodeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.immzHistCodeCmbBx.Location = new System.Drawing.Point(6, 133);
            this.immzHistCodeCmbBx.Name = "immzHistCodeCmbBx";
            this.immzHistCodeCmbBx.Size = new System.Drawing.Size(306, 21);
            this.immzHistCodeCmbBx.TabIndex = 5;
            // 
            // noteTypeComboBox
            // 
            this.noteTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.noteTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.noteTypeComboBox.FormattingEnabled = true;
            this.noteTypeComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.noteTypeComboBox.Location = new System.Drawing.Point(6, 626);
            this.noteTypeComboBox.Name = "noteTypeComboBox";
            this.noteTypeComboBox.Size = new System.Drawing.Size(306, 21);
            this.noteTypeComboBox.Sorted = true;
            this.noteTypeComboBox.TabIndex = 9;
            // 
            // administrationEndTimePicker
            // 
            this.administrationEndTimePicker.CustomFormat = "MM/dd/yyyy hh:mm tt";
            this.administrationEndTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.administrationEndTimePicker.Location = new System.Drawing.Point(26, 85);
            this.administrationEndTimePicker.Name = "administrationEndTimePicker";
            this.administrationEndTimePicker.Size = new System.Drawing.Size(149, 20);
            this.administrationEndTimePicker.TabIndex = 4;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 610);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 13);
            this.label14.TabIndex = 63;
            this.label14.Text = "Notes Type:";
            // 
            // notesRichTextBox
            // 
            this.notesRichTextBox.Location = new System.Drawing.Point(4, 543);
            this.notesRichTextBox.MaxLength = 32000;
            this.notesRichTextBox.Name = "notesRichTextBox";
            this.notesRichTextBox.Size = new System.Drawing.Size(317, 67);
            this.notesRichTextBox.TabIndex = 8;
            this.notesRichTextBox.Text = "";
            // 
            // administrationStartTimePicker
            // 
            this.administrationStartTimePicker.CustomFormat = "MM/dd/yyyy hh:mm tt";
            this.administrationStartTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.administrationStartTimePicker.Location = new System.Drawing.Point(26, 38);
            this.administrationStartTimePicker.Name = "administrationStartTimePicker";
            this.administrationStartTimePicker.Size = new System.Drawing.Size(149, 20);
            this.administrationStartTimePicker.TabIndex = 3;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 484);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(108, 13);
            this.label13.TabIndex = 62;
            this.label13.Text = "Unit of Measurement:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 524);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(38, 13);
            this.label10.TabIndex = 62;
            this.label10.Text = "Notes:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(126, 13);
            this.label7.TabIndex = 57;
            this.label7.Text = "Administration Start Time:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 69);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(123, 13);
            this.label8.TabIndex = 58;
            this.label8.Text = "Administration End Time:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 117);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(129, 13);
            this.label9.TabIndex = 59;
            this.label9.Text = "Vaccine (Historical Code):";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cniGroupBox2);
            this.groupBox1.Controls.Add(this.cniGroupBox1);
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(329, 195);
            this.groupBox1.TabIndex = 79;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Order Request";
            // 
            // cniGroupBox2
            // 
            this.cniGroupBox2.Controls.Add(this.fillerOrderNumberHdStatusLbl);
            this.cniGroupBox2.Controls.Add(this.fillerOrderNumberHdSetBtn);
            this.cniGroupBox2.Controls.Add(this.fillerOrderNumberTextBox);
            this.cniGroupBox2.Controls.Add(this.label6);
            this.cniGroupBox2.Location = new System.Drawing.Point(6, 104);
            this.cniGroupBox2.Name = "cniGroupBox2";
            this.cniGroupBox2.Size = new System.Drawing.Size(312, 79);
            this.cniGroupBox2.TabIndex = 56;
            this.cniGroupBox2.TabStop = false;
            this.cniGroupBox2.Text = "Filler Order Number";
            // 
            // fillerOrderNumberHdStatusLbl
            // 
            this.fillerOrderNumberHdStatusLbl.AutoSize = true;
            this.fillerOrderNumberHdStatusLbl.Location = new System.Drawing.Point(146, 53);
            this.fillerOrderNumberHdStatusLbl.Name = "fillerOrderNumberHdStatusLbl";
            this.fillerOrderNumberHdStatusLbl.Size = new System.Drawing.Size(41, 13);
            this.fillerOrderNumberHdStatusLbl.TabIndex = 110;
            this.fillerOrderNumberHdStatusLbl.Text = "Not set";
            // 
            // fillerOrderNumberHdSetBtn
            // 
            this.fillerOrderNumberHdSetBtn.Location = new System.Drawing.Point(6, 48);
            this.fillerOrderNumberHdSetBtn.Name = "fillerOrderNumberHdSetBtn";
            this.fillerOrderNumberHdSetBtn.Size = new System.Drawing.Size(131, 23);
            this.fillerOrderNumberHdSetBtn.TabIndex = 107;
            this.fillerOrderNumberHdSetBtn.Text = "Hierarchical Designator";
            this.fillerOrderNumberHdSetBtn.UseVisualStyleBackColor = true;
            this.fillerOrderNumberHdSetBtn.Click += new System.EventHandler(this.fillerOrderNumberHdSetBtn_Click);
            // 
            // fillerOrderNumberTextBox
            // 
            this.fillerOrderNumberTextBox.Location = new System.Drawing.Point(121, 18);
            this.fillerOrderNumberTextBox.MaxLength = 24;
            this.fillerOrderNumberTextBox.Name = "fillerOrderNumberTextBox";
            this.fillerOrderNumberTextBox.Size = new System.Drawing.Size(182, 20);
            this.fillerOrderNumberTextBox.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 13);
            this.label6.TabIndex = 54;
            this.label6.Text = "Filler Order Number:";
            // 
            // cniGroupBox1
            // 
            this.cniGroupBox1.Controls.Add(this.placerOrderNumberHdStatusLbl);
            this.cniGroupBox1.Controls.Add(this.placerOrderNumberHdSetBtn);
            this.cniGroupBox1.Controls.Add(this.label5);
            this.cniGroupBox1.Controls.Add(this.placerOrderNumberTextBox);
            this.cniGroupBox1.Location = new System.Drawing.Point(6, 19);
            this.cniGroupBox1.Name = "cniGroupBox1";
            this.cniGroupBox1.Size = new System.Drawing.Size(312, 79);
            this.cniGroupBox1.TabIndex = 55;
            this.cniGroupBox1.TabStop = false;
            this.cniGroupBox1.Text = "Placer Order Number";
            // 
            // placerOrderNumberHdStatusLbl
            // 
            this.placerOrderNumberHdStatusLbl.AutoSize = true;
            this.placerOrderNumberHdStatusLbl.Location = new System.Drawing.Point(146, 53);
            this.placerOrderNumberHdStatusLbl.Name = "placerOrderNumberHdStatusLbl";
            this.placerOrderNumberHdStatusLbl.Size = new System.Drawing.Size(41, 13);
            this.placerOrderNumberHdStatusLbl.TabIndex = 110;
            this.placerOrderNumberHdStatusLbl.Text = "Not set";
            // 
            // placerOrderNumberHdSetBtn
            // 
            this.placerOrderNumberHdSetBtn.Location = new System.Drawing.Point(6, 48);
            this.placerOrderNumberHdSetBtn.Name = "placerOrderNumberHdSetBtn";
            this.placerOrderNumberHdSetBtn.Size = new System.Drawing.Size(131, 23);
            this.placerOrderNumberHdSetBtn.TabIndex = 107;
            this.placerOrderNumberHdSetBtn.Text = "Hierarchical Designator";
            this.placerOrderNumberHdSetBtn.UseVisualStyleBackColor = true;
            this.placerOrderNumberHdSetBtn.Click += new System.EventHandler(this.placerOrderNumberHdSetBtn_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 13);
            this.label5.TabIndex = 53;
            this.label5.Text = "Placer Order Number:";
            // 
            // placerOrderNumberTextBox
            // 
            this.placerOrderNumberTextBox.Location = new System.Drawing.Point(121, 18);
            this.placerOrderNumberTextBox.MaxLength = 24;
            this.placerOrderNumberTextBox.Name = "placerOrderNumberTextBox";
            this.placerOrderNumberTextBox.Size = new System.Drawing.Size(182, 20);
            this.placerOrderNumberTextBox.TabIndex = 1;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.indexTextBox);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Location = new System.Drawing.Point(672, 335);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(303, 48);
            this.groupBox5.TabIndex = 80;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Message Order:";
            // 
            // indexTextBox
            // 
            this.indexTextBox.Location = new System.Drawing.Point(48, 19);
            this.indexTextBox.MaxLength = 24;
            this.indexTextBox.Name = "indexTextBox";
            this.indexTextBox.Size = new System.Drawing.Size(249, 20);
            this.indexTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Index:";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.subExpDateCB);
            this.groupBox8.Controls.Add(this.vacManufacturer);
            this.groupBox8.Controls.Add(this.substanceExpirationDatePicker);
            this.groupBox8.Controls.Add(this.vacLot);
            this.groupBox8.Controls.Add(this.label27);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.label17);
            this.groupBox8.Location = new System.Drawing.Point(337, 2);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(329, 146);
            this.groupBox8.TabIndex = 81;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Substance Administration cont...";
            // 
            // subExpDateCB
            // 
            this.subExpDateCB.AutoSize = true;
            this.subExpDateCB.Location = new System.Drawing.Point(7, 71);
            this.subExpDateCB.Name = "subExpDateCB";
            this.subExpDateCB.Size = new System.Drawing.Size(15, 14);
            this.subExpDateCB.TabIndex = 65;
            this.subExpDateCB.UseVisualStyleBackColor = true;
            // 
            // vacManufacturer
            // 
            this.vacManufacturer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vacManufacturer.FormattingEnabled = true;
            this.vacManufacturer.Location = new System.Drawing.Point(10, 112);
            this.vacManufacturer.Name = "vacManufacturer";
            this.vacManufacturer.Size = new System.Drawing.Size(288, 21);
            this.vacManufacturer.Sorted = true;
            this.vacManufacturer.TabIndex = 12;
            // 
            // substanceExpirationDatePicker
            // 
            this.substanceExpirationDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.substanceExpirationDatePicker.Location = new System.Drawing.Point(28, 68);
            this.substanceExpirationDatePicker.Name = "substanceExpirationDatePicker";
            this.substanceExpirationDatePicker.Size = new System.Drawing.Size(106, 20);
            this.substanceExpirationDatePicker.TabIndex = 11;
            // 
            // vacLot
            // 
            this.vacLot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.vacLot.Location = new System.Drawing.Point(48, 20);
            this.vacLot.Name = "vacLot";
            this.vacLot.Size = new System.Drawing.Size(177, 20);
            this.vacLot.TabIndex = 10;
            this.vacLot.WaterMarkColor = System.Drawing.Color.Gray;
            this.vacLot.WaterMarkText = "Lot Number";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(7, 23);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(35, 13);
            this.label27.TabIndex = 68;
            this.label27.Text = "Lot #:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 52);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(136, 13);
            this.label16.TabIndex = 65;
            this.label16.Text = "Substance Expiration Date:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(7, 96);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(127, 13);
            this.label17.TabIndex = 67;
            this.label17.Text = "Substance Manufacturer:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.refusalReason2ComboBox);
            this.groupBox4.Controls.Add(this.refusalReasonComboBox);
            this.groupBox4.Controls.Add(this.actionCodeComboBox);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.completionStatusComboBox);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Location = new System.Drawing.Point(337, 266);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(329, 147);
            this.groupBox4.TabIndex = 113;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Status";
            // 
            // refusalReason2ComboBox
            // 
            this.refusalReason2ComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.refusalReason2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.refusalReason2ComboBox.FormattingEnabled = true;
            this.refusalReason2ComboBox.Location = new System.Drawing.Point(10, 61);
            this.refusalReason2ComboBox.Name = "refusalReason2ComboBox";
            this.refusalReason2ComboBox.Size = new System.Drawing.Size(288, 21);
            this.refusalReason2ComboBox.Sorted = true;
            this.refusalReason2ComboBox.TabIndex = 100;
            // 
            // refusalReasonComboBox
            // 
            this.refusalReasonComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.refusalReasonComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.refusalReasonComboBox.FormattingEnabled = true;
            this.refusalReasonComboBox.Location = new System.Drawing.Point(10, 34);
            this.refusalReasonComboBox.Name = "refusalReasonComboBox";
            this.refusalReasonComboBox.Size = new System.Drawing.Size(288, 21);
            this.refusalReasonComboBox.Sorted = true;
            this.refusalReasonComboBox.TabIndex = 13;
            // 
            // actionCodeComboBox
            // 
            this.actionCodeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.actionCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.actionCodeComboBox.FormattingEnabled = true;
            this.actionCodeComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.actionCodeComboBox.Location = new System.Drawing.Point(115, 118);
            this.actionCodeComboBox.Name = "actionCodeComboBox";
            this.actionCodeComboBox.Size = new System.Drawing.Size(139, 21);
            this.actionCodeComboBox.Sorted = true;
            this.actionCodeComboBox.TabIndex = 14;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(86, 13);
            this.label15.TabIndex = 70;
            this.label15.Text = "Refusal Reason:";
            // 
            // completionStatusComboBox
            // 
            this.completionStatusComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.completionStatusComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.completionStatusComboBox.FormattingEnabled = true;
            this.completionStatusComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.completionStatusComboBox.Location = new System.Drawing.Point(115, 91);
            this.completionStatusComboBox.Name = "completionStatusComboBox";
            this.completionStatusComboBox.Size = new System.Drawing.Size(139, 21);
            this.completionStatusComboBox.Sorted = true;
            this.completionStatusComboBox.TabIndex = 99;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(14, 94);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(95, 13);
            this.label26.TabIndex = 53;
            this.label26.Text = "Completion Status:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(14, 122);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(68, 13);
            this.label28.TabIndex = 69;
            this.label28.Text = "Action Code:";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.adminSiteComboBox);
            this.groupBox10.Controls.Add(this.routeCodeComboBox);
            this.groupBox10.Controls.Add(this.label18);
            this.groupBox10.Controls.Add(this.route);
            this.groupBox10.Location = new System.Drawing.Point(337, 150);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(329, 112);
            this.groupBox10.TabIndex = 83;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Treatment Route";
            // 
            // adminSiteComboBox
            // 
            this.adminSiteComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.adminSiteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adminSiteComboBox.FormattingEnabled = true;
            this.adminSiteComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.adminSiteComboBox.Location = new System.Drawing.Point(6, 78);
            this.adminSiteComboBox.Name = "adminSiteComboBox";
            this.adminSiteComboBox.Size = new System.Drawing.Size(306, 21);
            this.adminSiteComboBox.Sorted = true;
            this.adminSiteComboBox.TabIndex = 16;
            // 
            // routeCodeComboBox
            // 
            this.routeCodeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.routeCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.routeCodeComboBox.FormattingEnabled = true;
            this.routeCodeComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.routeCodeComboBox.Location = new System.Drawing.Point(6, 33);
            this.routeCodeComboBox.Name = "routeCodeComboBox";
            this.routeCodeComboBox.Size = new System.Drawing.Size(306, 21);
            this.routeCodeComboBox.Sorted = true;
            this.routeCodeComboBox.TabIndex = 15;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 62);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(96, 13);
            this.label18.TabIndex = 74;
            this.label18.Text = "Administration Site:";
            // 
            // route
            // 
            this.route.AutoSize = true;
            this.route.Location = new System.Drawing.Point(6, 17);
            this.route.Name = "route";
            this.route.Size = new System.Drawing.Size(39, 13);
            this.route.TabIndex = 72;
            this.route.Text = "Route:";
            // 
            // providerLayoutPanel
            // 
            this.providerLayoutPanel.ColumnCount = 3;
            this.providerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.55357F));
            this.providerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.44643F));
            this.providerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.providerLayoutPanel.Controls.Add(this.enteringOrgStatusLbl, 0, 3);
            this.providerLayoutPanel.Controls.Add(this.enteringOrgSetBtn, 0, 2);
            this.providerLayoutPanel.Controls.Add(this.enteredByBtn, 0, 0);
            this.providerLayoutPanel.Controls.Add(this.adminProviderStatusLabel, 2, 1);
            this.providerLayoutPanel.Controls.Add(this.orderingProviderBtn, 1, 0);
            this.providerLayoutPanel.Controls.Add(this.orderingProviderStatusLabel, 1, 1);
            this.providerLayoutPanel.Controls.Add(this.adminProviderBtn, 2, 0);
            this.providerLayoutPanel.Controls.Add(this.enteredByStatusLabel, 0, 1);
            this.providerLayoutPanel.Controls.Add(this.adminLocationBtn, 1, 2);
            this.providerLayoutPanel.Controls.Add(this.adminLocationStatusLabel, 1, 3);
            this.providerLayoutPanel.Location = new System.Drawing.Point(337, 419);
            this.providerLayoutPanel.Name = "providerLayoutPanel";
            this.providerLayoutPanel.RowCount = 4;
            this.providerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58.73016F));
            this.providerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.26984F));
            this.providerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.providerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.providerLayoutPanel.Size = new System.Drawing.Size(336, 110);
            this.providerLayoutPanel.TabIndex = 112;
            // 
            // enteringOrgStatusLbl
            // 
            this.enteringOrgStatusLbl.AutoSize = true;
            this.enteringOrgStatusLbl.Location = new System.Drawing.Point(3, 89);
            this.enteringOrgStatusLbl.Name = "enteringOrgStatusLbl";
            this.enteringOrgStatusLbl.Size = new System.Drawing.Size(41, 13);
            this.enteringOrgStatusLbl.TabIndex = 114;
            this.enteringOrgStatusLbl.Text = "Not set";
            // 
            // enteringOrgSetBtn
            // 
            this.enteringOrgSetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.enteringOrgSetBtn.Location = new System.Drawing.Point(3, 63);
            this.enteringOrgSetBtn.Name = "enteringOrgSetBtn";
            this.enteringOrgSetBtn.Size = new System.Drawing.Size(88, 23);
            this.enteringOrgSetBtn.TabIndex = 114;
            this.enteringOrgSetBtn.Text = "Entering Org.";
            this.enteringOrgSetBtn.UseVisualStyleBackColor = true;
            this.enteringOrgSetBtn.Click += new System.EventHandler(this.enteringOrgSetBtn_Click);
            // 
            // enteredByBtn
            // 
            this.enteredByBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.enteredByBtn.Location = new System.Drawing.Point(3, 8);
            this.enteredByBtn.Name = "enteredByBtn";
            this.enteredByBtn.Size = new System.Drawing.Size(88, 23);
            this.enteredByBtn.TabIndex = 106;
            this.enteredByBtn.Text = "Entered By";
            this.enteredByBtn.UseVisualStyleBackColor = true;
            this.enteredByBtn.Click += new System.EventHandler(this.enteredByBtn_Click);
            // 
            // adminProviderStatusLabel
            // 
            this.adminProviderStatusLabel.AutoSize = true;
            this.adminProviderStatusLabel.Location = new System.Drawing.Point(226, 34);
            this.adminProviderStatusLabel.Name = "adminProviderStatusLabel";
            this.adminProviderStatusLabel.Size = new System.Drawing.Size(41, 13);
            this.adminProviderStatusLabel.TabIndex = 111;
            this.adminProviderStatusLabel.Text = "Not set";
            // 
            // orderingProviderBtn
            // 
            this.orderingProviderBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.orderingProviderBtn.Location = new System.Drawing.Point(113, 8);
            this.orderingProviderBtn.Name = "orderingProviderBtn";
            this.orderingProviderBtn.Size = new System.Drawing.Size(107, 23);
            this.orderingProviderBtn.TabIndex = 107;
            this.orderingProviderBtn.Text = "Ordering Provider";
            this.orderingProviderBtn.UseVisualStyleBackColor = true;
            this.orderingProviderBtn.Click += new System.EventHandler(this.orderingProviderBtn_Click);
            // 
            // orderingProviderStatusLabel
            // 
            this.orderingProviderStatusLabel.AutoSize = true;
            this.orderingProviderStatusLabel.Location = new System.Drawing.Point(113, 34);
            this.orderingProviderStatusLabel.Name = "orderingProviderStatusLabel";
            this.orderingProviderStatusLabel.Size = new System.Drawing.Size(41, 13);
            this.orderingProviderStatusLabel.TabIndex = 110;
            this.orderingProviderStatusLabel.Text = "Not set";
            // 
            // adminProviderBtn
            // 
            this.adminProviderBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.adminProviderBtn.Location = new System.Drawing.Point(226, 8);
            this.adminProviderBtn.Name = "adminProviderBtn";
            this.adminProviderBtn.Size = new System.Drawing.Size(99, 23);
            this.adminProviderBtn.TabIndex = 108;
            this.adminProviderBtn.Text = "Admin. Provider";
            this.adminProviderBtn.UseVisualStyleBackColor = true;
            this.adminProviderBtn.Click += new System.EventHandler(this.adminProviderBtn_Click);
            // 
            // enteredByStatusLabel
            // 
            this.enteredByStatusLabel.AutoSize = true;
            this.enteredByStatusLabel.Location = new System.Drawing.Point(3, 34);
            this.enteredByStatusLabel.Name = "enteredByStatusLabel";
            this.enteredByStatusLabel.Size = new System.Drawing.Size(41, 13);
            this.enteredByStatusLabel.TabIndex = 109;
            this.enteredByStatusLabel.Text = "Not set";
            // 
            // adminLocationBtn
            // 
            this.adminLocationBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.adminLocationBtn.Location = new System.Drawing.Point(113, 63);
            this.adminLocationBtn.Name = "adminLocationBtn";
            this.adminLocationBtn.Size = new System.Drawing.Size(107, 23);
            this.adminLocationBtn.TabIndex = 113;
            this.adminLocationBtn.Text = "Admin. Location";
            this.adminLocationBtn.UseVisualStyleBackColor = true;
            this.adminLocationBtn.Click += new System.EventHandler(this.adminLocationBtn_Click);
            // 
            // adminLocationStatusLabel
            // 
            this.adminLocationStatusLabel.AutoSize = true;
            this.adminLocationStatusLabel.Location = new System.Drawing.Point(113, 89);
            this.adminLocationStatusLabel.Name = "adminLocationStatusLabel";
            this.adminLocationStatusLabel.Size = new System.Drawing.Size(41, 13);
            this.adminLocationStatusLabel.TabIndex = 112;
            this.adminLocationStatusLabel.Text = "Not set";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.obsListView);
            this.groupBox2.Location = new System.Drawing.Point(672, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(303, 326);
            this.groupBox2.TabIndex = 103;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Observations";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(6, 288);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(140, 32);
            this.button1.TabIndex = 105;
            this.button1.Text = "Add Observation";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.saveObsBtn_Click);
            // 
            // obsListView
            // 
            this.obsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader18});
            this.obsListView.FullRowSelect = true;
            this.obsListView.GridLines = true;
            this.obsListView.HideSelection = false;
            this.obsListView.Location = new System.Drawing.Point(6, 14);
            this.obsListView.Name = "obsListView";
            this.obsListView.Size = new System.Drawing.Size(291, 268);
            this.obsListView.TabIndex = 104;
            this.obsListView.UseCompatibleStateImageBehavior = false;
            this.obsListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sub-ID";
            this.columnHeader1.Width = 46;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Code";
            this.columnHeader10.Width = 65;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Code Type";
            this.columnHeader11.Width = 86;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Description";
            this.columnHeader12.Width = 152;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 98;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Text Value";
            this.columnHeader14.Width = 191;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Numeric Value";
            this.columnHeader15.Width = 84;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Units";
            this.columnHeader16.Width = 98;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Result Status";
            this.columnHeader18.Width = 103;
            // 
            // immzAdminCodeUserCtrl
            // 
            this.immzAdminCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.immzAdminCodeUserCtrl.Location = new System.Drawing.Point(78, 237);
            this.immzAdminCodeUserCtrl.MinimumSize = new System.Drawing.Size(138, 211);
            this.immzAdminCodeUserCtrl.Name = "immzAdminCodeUserCtrl";
            this.immzAdminCodeUserCtrl.Size = new System.Drawing.Size(239, 211);
            this.immzAdminCodeUserCtrl.TabIndex = 75;
            // 
            // immzAdminCodeNdcRadBtn
            // 
            this.immzAdminCodeNdcRadBtn.AutoSize = true;
            this.immzAdminCodeNdcRadBtn.Checked = true;
            this.immzAdminCodeNdcRadBtn.Location = new System.Drawing.Point(9, 192);
            this.immzAdminCodeNdcRadBtn.Name = "immzAdminCodeNdcRadBtn";
            this.immzAdminCodeNdcRadBtn.Size = new System.Drawing.Size(48, 17);
            this.immzAdminCodeNdcRadBtn.TabIndex = 76;
            this.immzAdminCodeNdcRadBtn.TabStop = true;
            this.immzAdminCodeNdcRadBtn.Text = "NDC";
            this.immzAdminCodeNdcRadBtn.UseVisualStyleBackColor = true;
            // 
            // immzAdminCodeRxNormRadBtn
            // 
            this.immzAdminCodeRxNormRadBtn.AutoSize = true;
            this.immzAdminCodeRxNormRadBtn.Location = new System.Drawing.Point(9, 237);
            this.immzAdminCodeRxNormRadBtn.Name = "immzAdminCodeRxNormRadBtn";
            this.immzAdminCodeRxNormRadBtn.Size = new System.Drawing.Size(63, 17);
            this.immzAdminCodeRxNormRadBtn.TabIndex = 77;
            this.immzAdminCodeRxNormRadBtn.Text = "RxNorm";
            this.immzAdminCodeRxNormRadBtn.UseVisualStyleBackColor = true;
            // 
            // immzAdminCodeOrLbl
            // 
            this.immzAdminCodeOrLbl.AutoSize = true;
            this.immzAdminCodeOrLbl.Location = new System.Drawing.Point(23, 216);
            this.immzAdminCodeOrLbl.Name = "immzAdminCodeOrLbl";
            this.immzAdminCodeOrLbl.Size = new System.Drawing.Size(16, 13);
            this.immzAdminCodeOrLbl.TabIndex = 78;
            this.immzAdminCodeOrLbl.Text = "or";
            // 
            // repPage_immzAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(994, 507);
            this.Controls.Add(this.cniPanel1);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.recordIntegrityLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnVacAddUpdate);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(1010, 546);
            this.Name = "repPage_immzAdd";
            this.Text = "Add/Edit Immunization";
            this.obsListViewRowContextMenu.ResumeLayout(false);
            this.cniPanel1.ResumeLayout(false);
            this.cniPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.cniGroupBox2.ResumeLayout(false);
            this.cniGroupBox2.PerformLayout();
            this.cniGroupBox1.ResumeLayout(false);
            this.cniGroupBox1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.providerLayoutPanel.ResumeLayout(false);
            this.providerLayoutPanel.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox adminSiteComboBox;
        private System.Windows.Forms.Label route;
        private System.Windows.Forms.ComboBox routeCodeComboBox;
        private System.Windows.Forms.ComboBox actionCodeComboBox;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox completionStatusComboBox;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox refusalReasonComboBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox noteTypeComboBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RichTextBox notesRichTextBox;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox vacManufacturer;
        private normeto.opti.utilities.WaterMarkTextBox vacLot;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.DateTimePicker substanceExpirationDatePicker;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox unitTypeTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker administrationStartTimePicker;
        private System.Windows.Forms.ComboBox immzHistCodeCmbBx;
        private normeto.opti.utilities.WaterMarkTextBox vacAmount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox placerOrderNumberTextBox;
        private System.Windows.Forms.TextBox fillerOrderNumberTextBox;
        private System.Windows.Forms.Button btnVacAddUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label recordIntegrityLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView obsListView;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.ContextMenuStrip obsListViewRowContextMenu;
        private System.Windows.Forms.ToolStripMenuItem removeRowMenuItem;
        private System.Windows.Forms.Button enteredByBtn;
        private System.Windows.Forms.Button orderingProviderBtn;
        private System.Windows.Forms.Button adminProviderBtn;
        private System.Windows.Forms.Label enteredByStatusLabel;
        private System.Windows.Forms.Label orderingProviderStatusLabel;
        private System.Windows.Forms.Label adminProviderStatusLabel;
        private System.Windows.Forms.TableLayoutPanel providerLayoutPanel;
        private System.Windows.Forms.CheckBox adminEndTimeCB;
        private System.Windows.Forms.CheckBox adminStartTimeCB;
        private System.Windows.Forms.DateTimePicker administrationEndTimePicker;
        private System.Windows.Forms.CheckBox subExpDateCB;
        private System.Windows.Forms.Label adminLocationStatusLabel;
        private System.Windows.Forms.Button adminLocationBtn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox indexTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label enteringOrgStatusLbl;
        private System.Windows.Forms.Button enteringOrgSetBtn;
        private normeto.libs.NORMETOPanel cniPanel1;
        private normeto.libs.NORMETOGroupBox cniGroupBox1;
        private System.Windows.Forms.Label placerOrderNumberHdStatusLbl;
        private System.Windows.Forms.Button placerOrderNumberHdSetBtn;
        private normeto.libs.NORMETOGroupBox cniGroupBox2;
        private System.Windows.Forms.Label fillerOrderNumberHdStatusLbl;
        private System.Windows.Forms.Button fillerOrderNumberHdSetBtn;
        private System.Windows.Forms.Label vaccineSortLbl;
        private System.Windows.Forms.Button immzHistCodeSortDescBtn;
        private System.Windows.Forms.Button immzHistCodeSortCodeBtn;
        private System.Windows.Forms.ComboBox refusalReason2ComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button immzAdminCodeSortDescBtn;
        private System.Windows.Forms.Button immzAdminCodeSortCodeBtn;
        private System.Windows.Forms.ComboBox immzAdminCodeCmbBx;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label immzAdminCodeOrLbl;
        private System.Windows.Forms.RadioButton immzAdminCodeRxNormRadBtn;
        private System.Windows.Forms.RadioButton immzAdminCodeNdcRadBtn;
        private CodeUserCtrlVertical immzAdminCodeUserCtrl;

    }
}
