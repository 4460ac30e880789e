namespace Callaren
{
    partial class LabResultDatail
    {
        private CodeUserCtrl serviceCodeUserCtrl;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabResultDatail));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hL7V251MessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.testGroupBox = new System.Windows.Forms.GroupBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.orderControlCmbBx = new System.Windows.Forms.ComboBox();
            this.placerGroupNumberValueTB = new normeto.libs.NORMETOTextBox();
            this.placerGroupNumberStatusLbl = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.enterersLocationValueTB = new normeto.libs.NORMETOTextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.enterersLocationStatusLbl = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.placerGroupNumberSetBtn = new System.Windows.Forms.Button();
            this.enterersLocationSetBtn = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.enteredByValueTB = new normeto.libs.NORMETOTextBox();
            this.enteredByStatusLbl = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.enteredBySetBtn = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.orderingPhysicianValueTB2 = new normeto.libs.NORMETOTextBox();
            this.orderingPhysicianStatusLbl = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.orderingPhysicianSetBtn = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.notesListCtrl = new normeto.libs.UserListCtrl();
            this.label18 = new System.Windows.Forms.Label();
            this.dateDTP = new System.Windows.Forms.DateTimePicker();
            this.statusCmbBx = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.fillerOrderNumberTB = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.placerOrderNumberTB = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.serviceCodeUserCtrl = new Callaren.CodeUserCtrl();
            this.specimenCollectionEndDateTimeCB = new normeto.libs.NORMETOCheckBox();
            this.specimenCollectionStartDateTimeCB = new normeto.libs.NORMETOCheckBox();
            this.resultObsEndDateTimeCB = new normeto.libs.NORMETOCheckBox();
            this.resultObsDateTimeCB = new normeto.libs.NORMETOCheckBox();
            this.resultReportDateTimeCB = new normeto.libs.NORMETOCheckBox();
            this.parentItemValueTB = new normeto.libs.NORMETOTextBox();
            this.diagServSecIdValueTB = new normeto.libs.NORMETOTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.diagServSectIdStatusLbl = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.diagServSecIdSetBtn = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.techniciansListCtrl = new normeto.libs.UserListCtrl();
            this.label36 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.parentItemStatusLbl = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.parentItemSetBtn = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.collectorsListCtrl = new normeto.libs.UserListCtrl();
            this.label40 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.obrOrderingPhysicianValueTB = new normeto.libs.NORMETOTextBox();
            this.obrOrderingPhysicianStatusLbl = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.obrOrderingPhysicianSetBtn = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.specimenCondition = new System.Windows.Forms.ComboBox();
            this.specimenRejectReason = new System.Windows.Forms.ComboBox();
            this.btnDeleteNote = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnAddNote = new System.Windows.Forms.Button();
            this.specimenAction = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.resultObsEndDTP = new System.Windows.Forms.DateTimePicker();
            this.notesListView = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.specimenAppCode = new Callaren.HL7CodeView();
            this.specimenQualityCode = new Callaren.HL7CodeView();
            this.specimenIdCode = new Callaren.HL7CodeView();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.specimenCollectionEndDTP = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.specimenCollectionStartDTP = new System.Windows.Forms.DateTimePicker();
            this.lblSmenName = new System.Windows.Forms.Label();
            this.lblSmenCode = new System.Windows.Forms.Label();
            this.lblSpecimen = new System.Windows.Forms.Label();
            this.resultStatus = new System.Windows.Forms.ComboBox();
            this.lblObs = new System.Windows.Forms.Label();
            this.lblReportTime = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.resultObsDTP = new System.Windows.Forms.DateTimePicker();
            this.resultReportDTP = new System.Windows.Forms.DateTimePicker();
            this.btnFromFile = new System.Windows.Forms.Button();
            this.btnOrders = new System.Windows.Forms.Button();
            this.orderId = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAddTest = new System.Windows.Forms.Button();
            this.resultsListView = new normeto.libs.NORMETOListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.btnAddResult = new System.Windows.Forms.Button();
            this.patientGroupBox = new System.Windows.Forms.GroupBox();
            this.patientName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.patientId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.testGroupBox.SuspendLayout();
            this.panel2.SuspendLayout();
            this.patientGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(731, 24);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hL7V251MessageToolStripMenuItem});
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            // 
            // hL7V251MessageToolStripMenuItem
            // 
            this.hL7V251MessageToolStripMenuItem.Name = "hL7V251MessageToolStripMenuItem";
            this.hL7V251MessageToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.hL7V251MessageToolStripMenuItem.Text = "HL7 v2.5.1 Message";
            this.hL7V251MessageToolStripMenuItem.Click += new System.EventHandler(this.hL7V251MessageToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.treeViewToolStripMenuItem,
            this.hTMLToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // treeViewToolStripMenuItem
            // 
            this.treeViewToolStripMenuItem.Name = "treeViewToolStripMenuItem";
            this.treeViewToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.treeViewToolStripMenuItem.Text = "Tree View";
            this.treeViewToolStripMenuItem.Click += new System.EventHandler(this.treeViewToolStripMenuItem_Click);
            // 
            // hTMLToolStripMenuItem
            // 
            this.hTMLToolStripMenuItem.Name = "hTMLToolStripMenuItem";
            this.hTMLToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.hTMLToolStripMenuItem.Text = "Table View";
            this.hTMLToolStripMenuItem.Click += new System.EventHandler(this.hTMLToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.testGroupBox);
            this.panel1.Controls.Add(this.patientGroupBox);
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(731, 554);
            this.panel1.TabIndex = 8;
            // 
            // testGroupBox
            // 
            this.testGroupBox.AutoSize = true;
            this.testGroupBox.Controls.Add(this.label41);
            this.testGroupBox.Controls.Add(this.label22);
            this.testGroupBox.Controls.Add(this.orderControlCmbBx);
            this.testGroupBox.Controls.Add(this.placerGroupNumberValueTB);
            this.testGroupBox.Controls.Add(this.placerGroupNumberStatusLbl);
            this.testGroupBox.Controls.Add(this.label28);
            this.testGroupBox.Controls.Add(this.enterersLocationValueTB);
            this.testGroupBox.Controls.Add(this.label43);
            this.testGroupBox.Controls.Add(this.enterersLocationStatusLbl);
            this.testGroupBox.Controls.Add(this.label32);
            this.testGroupBox.Controls.Add(this.placerGroupNumberSetBtn);
            this.testGroupBox.Controls.Add(this.enterersLocationSetBtn);
            this.testGroupBox.Controls.Add(this.label33);
            this.testGroupBox.Controls.Add(this.label44);
            this.testGroupBox.Controls.Add(this.label25);
            this.testGroupBox.Controls.Add(this.enteredByValueTB);
            this.testGroupBox.Controls.Add(this.enteredByStatusLbl);
            this.testGroupBox.Controls.Add(this.label29);
            this.testGroupBox.Controls.Add(this.enteredBySetBtn);
            this.testGroupBox.Controls.Add(this.label30);
            this.testGroupBox.Controls.Add(this.label27);
            this.testGroupBox.Controls.Add(this.orderingPhysicianValueTB2);
            this.testGroupBox.Controls.Add(this.orderingPhysicianStatusLbl);
            this.testGroupBox.Controls.Add(this.label21);
            this.testGroupBox.Controls.Add(this.orderingPhysicianSetBtn);
            this.testGroupBox.Controls.Add(this.label20);
            this.testGroupBox.Controls.Add(this.label19);
            this.testGroupBox.Controls.Add(this.notesListCtrl);
            this.testGroupBox.Controls.Add(this.label18);
            this.testGroupBox.Controls.Add(this.dateDTP);
            this.testGroupBox.Controls.Add(this.statusCmbBx);
            this.testGroupBox.Controls.Add(this.label17);
            this.testGroupBox.Controls.Add(this.fillerOrderNumberTB);
            this.testGroupBox.Controls.Add(this.label16);
            this.testGroupBox.Controls.Add(this.placerOrderNumberTB);
            this.testGroupBox.Controls.Add(this.label14);
            this.testGroupBox.Controls.Add(this.panel2);
            this.testGroupBox.Controls.Add(this.btnFromFile);
            this.testGroupBox.Controls.Add(this.btnOrders);
            this.testGroupBox.Controls.Add(this.orderId);
            this.testGroupBox.Controls.Add(this.label15);
            this.testGroupBox.Controls.Add(this.btnDelete);
            this.testGroupBox.Controls.Add(this.btnAddTest);
            this.testGroupBox.Controls.Add(this.resultsListView);
            this.testGroupBox.Controls.Add(this.btnAddResult);
            this.testGroupBox.Location = new System.Drawing.Point(4, 63);
            this.testGroupBox.Name = "testGroupBox";
            this.testGroupBox.Size = new System.Drawing.Size(714, 1850);
            this.testGroupBox.TabIndex = 1;
            this.testGroupBox.TabStop = false;
            this.testGroupBox.Text = "Results";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.ForeColor = System.Drawing.Color.Navy;
            this.label41.Location = new System.Drawing.Point(372, 112);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(48, 16);
            this.label41.TabIndex = 195;
            this.label41.Text = "Value:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label22.ForeColor = System.Drawing.Color.Navy;
            this.label22.Location = new System.Drawing.Point(57, 25);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(98, 16);
            this.label22.TabIndex = 189;
            this.label22.Text = "Order Control:";
            // 
            // orderControlCmbBx
            // 
            this.orderControlCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orderControlCmbBx.DropDownWidth = 400;
            this.orderControlCmbBx.FormattingEnabled = true;
            this.orderControlCmbBx.Location = new System.Drawing.Point(160, 25);
            this.orderControlCmbBx.Name = "orderControlCmbBx";
            this.orderControlCmbBx.Size = new System.Drawing.Size(271, 21);
            this.orderControlCmbBx.Sorted = true;
            this.orderControlCmbBx.TabIndex = 188;
            // 
            // placerGroupNumberValueTB
            // 
            this.placerGroupNumberValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.placerGroupNumberValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.placerGroupNumberValueTB.Location = new System.Drawing.Point(426, 109);
            this.placerGroupNumberValueTB.Name = "placerGroupNumberValueTB";
            this.placerGroupNumberValueTB.ReadOnly = true;
            this.placerGroupNumberValueTB.Size = new System.Drawing.Size(277, 22);
            this.placerGroupNumberValueTB.TabIndex = 194;
            // 
            // placerGroupNumberStatusLbl
            // 
            this.placerGroupNumberStatusLbl.AutoSize = true;
            this.placerGroupNumberStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.placerGroupNumberStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.placerGroupNumberStatusLbl.Location = new System.Drawing.Point(295, 112);
            this.placerGroupNumberStatusLbl.Name = "placerGroupNumberStatusLbl";
            this.placerGroupNumberStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.placerGroupNumberStatusLbl.TabIndex = 193;
            this.placerGroupNumberStatusLbl.Text = "Not Set";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.Navy;
            this.label28.Location = new System.Drawing.Point(372, 252);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(48, 16);
            this.label28.TabIndex = 187;
            this.label28.Text = "Value:";
            // 
            // enterersLocationValueTB
            // 
            this.enterersLocationValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.enterersLocationValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enterersLocationValueTB.Location = new System.Drawing.Point(426, 249);
            this.enterersLocationValueTB.Name = "enterersLocationValueTB";
            this.enterersLocationValueTB.ReadOnly = true;
            this.enterersLocationValueTB.Size = new System.Drawing.Size(277, 22);
            this.enterersLocationValueTB.TabIndex = 186;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Navy;
            this.label43.Location = new System.Drawing.Point(238, 112);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(51, 16);
            this.label43.TabIndex = 192;
            this.label43.Text = "Status:";
            // 
            // enterersLocationStatusLbl
            // 
            this.enterersLocationStatusLbl.AutoSize = true;
            this.enterersLocationStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enterersLocationStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.enterersLocationStatusLbl.Location = new System.Drawing.Point(294, 249);
            this.enterersLocationStatusLbl.Name = "enterersLocationStatusLbl";
            this.enterersLocationStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.enterersLocationStatusLbl.TabIndex = 185;
            this.enterersLocationStatusLbl.Text = "Not Set";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.ForeColor = System.Drawing.Color.Navy;
            this.label32.Location = new System.Drawing.Point(237, 249);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(51, 16);
            this.label32.TabIndex = 184;
            this.label32.Text = "Status:";
            // 
            // placerGroupNumberSetBtn
            // 
            this.placerGroupNumberSetBtn.BackColor = System.Drawing.Color.Navy;
            this.placerGroupNumberSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.placerGroupNumberSetBtn.ForeColor = System.Drawing.Color.White;
            this.placerGroupNumberSetBtn.Location = new System.Drawing.Point(166, 109);
            this.placerGroupNumberSetBtn.Name = "placerGroupNumberSetBtn";
            this.placerGroupNumberSetBtn.Size = new System.Drawing.Size(56, 23);
            this.placerGroupNumberSetBtn.TabIndex = 191;
            this.placerGroupNumberSetBtn.Text = "Set";
            this.placerGroupNumberSetBtn.UseVisualStyleBackColor = false;
            this.placerGroupNumberSetBtn.Click += new System.EventHandler(this.placerGroupNumberSetBtn_Click);
            // 
            // enterersLocationSetBtn
            // 
            this.enterersLocationSetBtn.BackColor = System.Drawing.Color.Navy;
            this.enterersLocationSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enterersLocationSetBtn.ForeColor = System.Drawing.Color.White;
            this.enterersLocationSetBtn.Location = new System.Drawing.Point(165, 246);
            this.enterersLocationSetBtn.Name = "enterersLocationSetBtn";
            this.enterersLocationSetBtn.Size = new System.Drawing.Size(56, 23);
            this.enterersLocationSetBtn.TabIndex = 183;
            this.enterersLocationSetBtn.Text = "Set";
            this.enterersLocationSetBtn.UseVisualStyleBackColor = false;
            this.enterersLocationSetBtn.Click += new System.EventHandler(this.enterersLocationSetBtn_Click);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.ForeColor = System.Drawing.Color.Navy;
            this.label33.Location = new System.Drawing.Point(29, 249);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(126, 16);
            this.label33.TabIndex = 182;
            this.label33.Text = "Enterer\'s Location:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.ForeColor = System.Drawing.Color.Navy;
            this.label44.Location = new System.Drawing.Point(5, 112);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(150, 16);
            this.label44.TabIndex = 190;
            this.label44.Text = "Placer Group Number:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.Color.Navy;
            this.label25.Location = new System.Drawing.Point(372, 224);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(48, 16);
            this.label25.TabIndex = 181;
            this.label25.Text = "Value:";
            // 
            // enteredByValueTB
            // 
            this.enteredByValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.enteredByValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enteredByValueTB.Location = new System.Drawing.Point(426, 221);
            this.enteredByValueTB.Name = "enteredByValueTB";
            this.enteredByValueTB.ReadOnly = true;
            this.enteredByValueTB.Size = new System.Drawing.Size(277, 22);
            this.enteredByValueTB.TabIndex = 180;
            // 
            // enteredByStatusLbl
            // 
            this.enteredByStatusLbl.AutoSize = true;
            this.enteredByStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enteredByStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.enteredByStatusLbl.Location = new System.Drawing.Point(295, 224);
            this.enteredByStatusLbl.Name = "enteredByStatusLbl";
            this.enteredByStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.enteredByStatusLbl.TabIndex = 179;
            this.enteredByStatusLbl.Text = "Not Set";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.Navy;
            this.label29.Location = new System.Drawing.Point(238, 224);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(51, 16);
            this.label29.TabIndex = 178;
            this.label29.Text = "Status:";
            // 
            // enteredBySetBtn
            // 
            this.enteredBySetBtn.BackColor = System.Drawing.Color.Navy;
            this.enteredBySetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enteredBySetBtn.ForeColor = System.Drawing.Color.White;
            this.enteredBySetBtn.Location = new System.Drawing.Point(166, 221);
            this.enteredBySetBtn.Name = "enteredBySetBtn";
            this.enteredBySetBtn.Size = new System.Drawing.Size(56, 23);
            this.enteredBySetBtn.TabIndex = 177;
            this.enteredBySetBtn.Text = "Set";
            this.enteredBySetBtn.UseVisualStyleBackColor = false;
            this.enteredBySetBtn.Click += new System.EventHandler(this.enteredBySetBtn_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.ForeColor = System.Drawing.Color.Navy;
            this.label30.Location = new System.Drawing.Point(74, 224);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(81, 16);
            this.label30.TabIndex = 176;
            this.label30.Text = "Entered By:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.Navy;
            this.label27.Location = new System.Drawing.Point(372, 197);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(48, 16);
            this.label27.TabIndex = 175;
            this.label27.Text = "Value:";
            // 
            // orderingPhysicianValueTB2
            // 
            this.orderingPhysicianValueTB2.BackColor = System.Drawing.Color.Gainsboro;
            this.orderingPhysicianValueTB2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderingPhysicianValueTB2.Location = new System.Drawing.Point(426, 194);
            this.orderingPhysicianValueTB2.Name = "orderingPhysicianValueTB2";
            this.orderingPhysicianValueTB2.ReadOnly = true;
            this.orderingPhysicianValueTB2.Size = new System.Drawing.Size(277, 22);
            this.orderingPhysicianValueTB2.TabIndex = 174;
            // 
            // orderingPhysicianStatusLbl
            // 
            this.orderingPhysicianStatusLbl.AutoSize = true;
            this.orderingPhysicianStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderingPhysicianStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.orderingPhysicianStatusLbl.Location = new System.Drawing.Point(294, 197);
            this.orderingPhysicianStatusLbl.Name = "orderingPhysicianStatusLbl";
            this.orderingPhysicianStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.orderingPhysicianStatusLbl.TabIndex = 169;
            this.orderingPhysicianStatusLbl.Text = "Not Set";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.Navy;
            this.label21.Location = new System.Drawing.Point(237, 197);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(51, 16);
            this.label21.TabIndex = 168;
            this.label21.Text = "Status:";
            // 
            // orderingPhysicianSetBtn
            // 
            this.orderingPhysicianSetBtn.BackColor = System.Drawing.Color.Navy;
            this.orderingPhysicianSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderingPhysicianSetBtn.ForeColor = System.Drawing.Color.White;
            this.orderingPhysicianSetBtn.Location = new System.Drawing.Point(165, 194);
            this.orderingPhysicianSetBtn.Name = "orderingPhysicianSetBtn";
            this.orderingPhysicianSetBtn.Size = new System.Drawing.Size(56, 23);
            this.orderingPhysicianSetBtn.TabIndex = 167;
            this.orderingPhysicianSetBtn.Text = "Set";
            this.orderingPhysicianSetBtn.UseVisualStyleBackColor = false;
            this.orderingPhysicianSetBtn.Click += new System.EventHandler(this.orderingPhysicianSetBtn_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.Navy;
            this.label20.Location = new System.Drawing.Point(22, 197);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(133, 16);
            this.label20.TabIndex = 165;
            this.label20.Text = "Ordering Physician:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(11, 286);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(67, 13);
            this.label19.TabIndex = 164;
            this.label19.Text = "Order Notes:";
            // 
            // notesListCtrl
            // 
            this.notesListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.notesListCtrl.Location = new System.Drawing.Point(8, 301);
            this.notesListCtrl.MinimumSize = new System.Drawing.Size(553, 127);
            this.notesListCtrl.Name = "notesListCtrl";
            this.notesListCtrl.Size = new System.Drawing.Size(687, 127);
            this.notesListCtrl.TabIndex = 163;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label18.ForeColor = System.Drawing.Color.Navy;
            this.label18.Location = new System.Drawing.Point(38, 141);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(117, 16);
            this.label18.TabIndex = 162;
            this.label18.Text = "Order Date/Time:";
            // 
            // dateDTP
            // 
            this.dateDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.dateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateDTP.Location = new System.Drawing.Point(160, 138);
            this.dateDTP.Name = "dateDTP";
            this.dateDTP.ShowUpDown = true;
            this.dateDTP.Size = new System.Drawing.Size(148, 20);
            this.dateDTP.TabIndex = 161;
            // 
            // statusCmbBx
            // 
            this.statusCmbBx.DropDownWidth = 400;
            this.statusCmbBx.FormattingEnabled = true;
            this.statusCmbBx.Location = new System.Drawing.Point(160, 164);
            this.statusCmbBx.Name = "statusCmbBx";
            this.statusCmbBx.Size = new System.Drawing.Size(271, 21);
            this.statusCmbBx.TabIndex = 159;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label17.ForeColor = System.Drawing.Color.Navy;
            this.label17.Location = new System.Drawing.Point(64, 164);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(91, 16);
            this.label17.TabIndex = 160;
            this.label17.Text = "Order Status:";
            // 
            // fillerOrderNumberTB
            // 
            this.fillerOrderNumberTB.Location = new System.Drawing.Point(160, 78);
            this.fillerOrderNumberTB.Name = "fillerOrderNumberTB";
            this.fillerOrderNumberTB.Size = new System.Drawing.Size(271, 20);
            this.fillerOrderNumberTB.TabIndex = 138;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label16.ForeColor = System.Drawing.Color.Navy;
            this.label16.Location = new System.Drawing.Point(16, 78);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(139, 16);
            this.label16.TabIndex = 137;
            this.label16.Text = "Filler Order Number:";
            // 
            // placerOrderNumberTB
            // 
            this.placerOrderNumberTB.Location = new System.Drawing.Point(160, 52);
            this.placerOrderNumberTB.Name = "placerOrderNumberTB";
            this.placerOrderNumberTB.Size = new System.Drawing.Size(271, 20);
            this.placerOrderNumberTB.TabIndex = 136;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.label14.ForeColor = System.Drawing.Color.Navy;
            this.label14.Location = new System.Drawing.Point(8, 52);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(147, 16);
            this.label14.TabIndex = 135;
            this.label14.Text = "Placer Order Number:";
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.serviceCodeUserCtrl);
            this.panel2.Controls.Add(this.specimenCollectionEndDateTimeCB);
            this.panel2.Controls.Add(this.specimenCollectionStartDateTimeCB);
            this.panel2.Controls.Add(this.resultObsEndDateTimeCB);
            this.panel2.Controls.Add(this.resultObsDateTimeCB);
            this.panel2.Controls.Add(this.resultReportDateTimeCB);
            this.panel2.Controls.Add(this.parentItemValueTB);
            this.panel2.Controls.Add(this.diagServSecIdValueTB);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Controls.Add(this.diagServSectIdStatusLbl);
            this.panel2.Controls.Add(this.label34);
            this.panel2.Controls.Add(this.diagServSecIdSetBtn);
            this.panel2.Controls.Add(this.label35);
            this.panel2.Controls.Add(this.techniciansListCtrl);
            this.panel2.Controls.Add(this.label36);
            this.panel2.Controls.Add(this.label37);
            this.panel2.Controls.Add(this.parentItemStatusLbl);
            this.panel2.Controls.Add(this.label38);
            this.panel2.Controls.Add(this.parentItemSetBtn);
            this.panel2.Controls.Add(this.label39);
            this.panel2.Controls.Add(this.collectorsListCtrl);
            this.panel2.Controls.Add(this.label40);
            this.panel2.Controls.Add(this.label31);
            this.panel2.Controls.Add(this.obrOrderingPhysicianValueTB);
            this.panel2.Controls.Add(this.obrOrderingPhysicianStatusLbl);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.obrOrderingPhysicianSetBtn);
            this.panel2.Controls.Add(this.label24);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.specimenCondition);
            this.panel2.Controls.Add(this.specimenRejectReason);
            this.panel2.Controls.Add(this.btnDeleteNote);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.btnAddNote);
            this.panel2.Controls.Add(this.specimenAction);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.resultObsEndDTP);
            this.panel2.Controls.Add(this.notesListView);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.specimenAppCode);
            this.panel2.Controls.Add(this.specimenQualityCode);
            this.panel2.Controls.Add(this.specimenIdCode);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.specimenCollectionEndDTP);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.specimenCollectionStartDTP);
            this.panel2.Controls.Add(this.lblSmenName);
            this.panel2.Controls.Add(this.lblSmenCode);
            this.panel2.Controls.Add(this.lblSpecimen);
            this.panel2.Controls.Add(this.resultStatus);
            this.panel2.Controls.Add(this.lblObs);
            this.panel2.Controls.Add(this.lblReportTime);
            this.panel2.Controls.Add(this.lblStatus);
            this.panel2.Controls.Add(this.resultObsDTP);
            this.panel2.Controls.Add(this.resultReportDTP);
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(2, 641);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(706, 1190);
            this.panel2.TabIndex = 134;
            // 
            // serviceCodeUserCtrl
            // 
            this.serviceCodeUserCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.serviceCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.serviceCodeUserCtrl.Location = new System.Drawing.Point(6, 98);
            this.serviceCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.serviceCodeUserCtrl.Name = "serviceCodeUserCtrl";
            this.serviceCodeUserCtrl.Size = new System.Drawing.Size(554, 103);
            this.serviceCodeUserCtrl.SqliteEnabled = true;
            this.serviceCodeUserCtrl.TabIndex = 238;
            this.serviceCodeUserCtrl.ValueChanged += new System.EventHandler(this.resultServiceCodeUserCtrl_Validated);
            this.serviceCodeUserCtrl.Validated += new System.EventHandler(this.resultServiceCodeUserCtrl_Validated);
            // 
            // specimenCollectionEndDateTimeCB
            // 
            this.specimenCollectionEndDateTimeCB.AutoSize = true;
            this.specimenCollectionEndDateTimeCB.Location = new System.Drawing.Point(115, 471);
            this.specimenCollectionEndDateTimeCB.Name = "specimenCollectionEndDateTimeCB";
            this.specimenCollectionEndDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.specimenCollectionEndDateTimeCB.TabIndex = 237;
            this.specimenCollectionEndDateTimeCB.UseVisualStyleBackColor = true;
            this.specimenCollectionEndDateTimeCB.CheckedChanged += new System.EventHandler(this.specimenCollectionEndDateTimeCB_CheckedChanged);
            // 
            // specimenCollectionStartDateTimeCB
            // 
            this.specimenCollectionStartDateTimeCB.AutoSize = true;
            this.specimenCollectionStartDateTimeCB.Location = new System.Drawing.Point(115, 445);
            this.specimenCollectionStartDateTimeCB.Name = "specimenCollectionStartDateTimeCB";
            this.specimenCollectionStartDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.specimenCollectionStartDateTimeCB.TabIndex = 236;
            this.specimenCollectionStartDateTimeCB.UseVisualStyleBackColor = true;
            this.specimenCollectionStartDateTimeCB.CheckedChanged += new System.EventHandler(this.specimenCollectionStartDateTimeCB_CheckedChanged);
            // 
            // resultObsEndDateTimeCB
            // 
            this.resultObsEndDateTimeCB.AutoSize = true;
            this.resultObsEndDateTimeCB.Location = new System.Drawing.Point(103, 69);
            this.resultObsEndDateTimeCB.Name = "resultObsEndDateTimeCB";
            this.resultObsEndDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.resultObsEndDateTimeCB.TabIndex = 235;
            this.resultObsEndDateTimeCB.UseVisualStyleBackColor = true;
            this.resultObsEndDateTimeCB.CheckedChanged += new System.EventHandler(this.resultObsEndDateTimeCB_CheckedChanged);
            // 
            // resultObsDateTimeCB
            // 
            this.resultObsDateTimeCB.AutoSize = true;
            this.resultObsDateTimeCB.Location = new System.Drawing.Point(103, 43);
            this.resultObsDateTimeCB.Name = "resultObsDateTimeCB";
            this.resultObsDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.resultObsDateTimeCB.TabIndex = 234;
            this.resultObsDateTimeCB.UseVisualStyleBackColor = true;
            this.resultObsDateTimeCB.CheckedChanged += new System.EventHandler(this.resultObsDateTimeCB_CheckedChanged);
            // 
            // resultReportDateTimeCB
            // 
            this.resultReportDateTimeCB.AutoSize = true;
            this.resultReportDateTimeCB.Location = new System.Drawing.Point(276, 14);
            this.resultReportDateTimeCB.Name = "resultReportDateTimeCB";
            this.resultReportDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.resultReportDateTimeCB.TabIndex = 233;
            this.resultReportDateTimeCB.UseVisualStyleBackColor = true;
            this.resultReportDateTimeCB.CheckedChanged += new System.EventHandler(this.resultReportDateTimeCB_CheckedChanged);
            // 
            // parentItemValueTB
            // 
            this.parentItemValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.parentItemValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parentItemValueTB.Location = new System.Drawing.Point(99, 975);
            this.parentItemValueTB.Name = "parentItemValueTB";
            this.parentItemValueTB.ReadOnly = true;
            this.parentItemValueTB.Size = new System.Drawing.Size(265, 22);
            this.parentItemValueTB.TabIndex = 232;
            // 
            // diagServSecIdValueTB
            // 
            this.diagServSecIdValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.diagServSecIdValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagServSecIdValueTB.Location = new System.Drawing.Point(98, 910);
            this.diagServSecIdValueTB.Name = "diagServSecIdValueTB";
            this.diagServSecIdValueTB.ReadOnly = true;
            this.diagServSecIdValueTB.Size = new System.Drawing.Size(265, 22);
            this.diagServSecIdValueTB.TabIndex = 231;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.Navy;
            this.label26.Location = new System.Drawing.Point(44, 913);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(48, 16);
            this.label26.TabIndex = 230;
            this.label26.Text = "Value:";
            // 
            // diagServSectIdStatusLbl
            // 
            this.diagServSectIdStatusLbl.AutoSize = true;
            this.diagServSectIdStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagServSectIdStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.diagServSectIdStatusLbl.Location = new System.Drawing.Point(301, 886);
            this.diagServSectIdStatusLbl.Name = "diagServSectIdStatusLbl";
            this.diagServSectIdStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.diagServSectIdStatusLbl.TabIndex = 229;
            this.diagServSectIdStatusLbl.Text = "Not Set";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.ForeColor = System.Drawing.Color.Navy;
            this.label34.Location = new System.Drawing.Point(247, 886);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(51, 16);
            this.label34.TabIndex = 228;
            this.label34.Text = "Status:";
            // 
            // diagServSecIdSetBtn
            // 
            this.diagServSecIdSetBtn.BackColor = System.Drawing.Color.Navy;
            this.diagServSecIdSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagServSecIdSetBtn.ForeColor = System.Drawing.Color.White;
            this.diagServSecIdSetBtn.Location = new System.Drawing.Point(181, 883);
            this.diagServSecIdSetBtn.Name = "diagServSecIdSetBtn";
            this.diagServSecIdSetBtn.Size = new System.Drawing.Size(56, 23);
            this.diagServSecIdSetBtn.TabIndex = 227;
            this.diagServSecIdSetBtn.Text = "Set";
            this.diagServSecIdSetBtn.UseVisualStyleBackColor = false;
            this.diagServSecIdSetBtn.Click += new System.EventHandler(this.diagServSecIdSetBtn_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.ForeColor = System.Drawing.Color.Navy;
            this.label35.Location = new System.Drawing.Point(6, 886);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(167, 16);
            this.label35.TabIndex = 226;
            this.label35.Text = "Diagnostic Serv. Sect. ID:";
            // 
            // techniciansListCtrl
            // 
            this.techniciansListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.techniciansListCtrl.Location = new System.Drawing.Point(9, 746);
            this.techniciansListCtrl.Name = "techniciansListCtrl";
            this.techniciansListCtrl.Size = new System.Drawing.Size(354, 127);
            this.techniciansListCtrl.TabIndex = 225;
            this.techniciansListCtrl.Edited += new System.EventHandler(this.techniciansListCtrl_Edited);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.ForeColor = System.Drawing.Color.Navy;
            this.label36.Location = new System.Drawing.Point(6, 727);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(87, 16);
            this.label36.TabIndex = 224;
            this.label36.Text = "Technicians:";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.ForeColor = System.Drawing.Color.Navy;
            this.label37.Location = new System.Drawing.Point(44, 978);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(49, 16);
            this.label37.TabIndex = 223;
            this.label37.Text = "Name:";
            // 
            // parentItemStatusLbl
            // 
            this.parentItemStatusLbl.AutoSize = true;
            this.parentItemStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parentItemStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.parentItemStatusLbl.Location = new System.Drawing.Point(223, 949);
            this.parentItemStatusLbl.Name = "parentItemStatusLbl";
            this.parentItemStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.parentItemStatusLbl.TabIndex = 222;
            this.parentItemStatusLbl.Text = "Not Set";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.Color.Navy;
            this.label38.Location = new System.Drawing.Point(169, 949);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(51, 16);
            this.label38.TabIndex = 221;
            this.label38.Text = "Status:";
            // 
            // parentItemSetBtn
            // 
            this.parentItemSetBtn.BackColor = System.Drawing.Color.Navy;
            this.parentItemSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parentItemSetBtn.ForeColor = System.Drawing.Color.White;
            this.parentItemSetBtn.Location = new System.Drawing.Point(99, 945);
            this.parentItemSetBtn.Name = "parentItemSetBtn";
            this.parentItemSetBtn.Size = new System.Drawing.Size(56, 23);
            this.parentItemSetBtn.TabIndex = 220;
            this.parentItemSetBtn.Text = "Set";
            this.parentItemSetBtn.UseVisualStyleBackColor = false;
            this.parentItemSetBtn.Click += new System.EventHandler(this.parentItemSetBtn_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.Navy;
            this.label39.Location = new System.Drawing.Point(6, 948);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(86, 16);
            this.label39.TabIndex = 219;
            this.label39.Text = "Parent Item:";
            // 
            // collectorsListCtrl
            // 
            this.collectorsListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.collectorsListCtrl.Location = new System.Drawing.Point(9, 589);
            this.collectorsListCtrl.Name = "collectorsListCtrl";
            this.collectorsListCtrl.Size = new System.Drawing.Size(354, 127);
            this.collectorsListCtrl.TabIndex = 218;
            this.collectorsListCtrl.Edited += new System.EventHandler(this.collectorsListCtrl_Edited);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label40.ForeColor = System.Drawing.Color.Navy;
            this.label40.Location = new System.Drawing.Point(6, 570);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(75, 16);
            this.label40.TabIndex = 217;
            this.label40.Text = "Collectors:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.ForeColor = System.Drawing.Color.Navy;
            this.label31.Location = new System.Drawing.Point(70, 540);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(48, 16);
            this.label31.TabIndex = 177;
            this.label31.Text = "Value:";
            // 
            // obrOrderingPhysicianValueTB
            // 
            this.obrOrderingPhysicianValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.obrOrderingPhysicianValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obrOrderingPhysicianValueTB.Location = new System.Drawing.Point(124, 537);
            this.obrOrderingPhysicianValueTB.Name = "obrOrderingPhysicianValueTB";
            this.obrOrderingPhysicianValueTB.ReadOnly = true;
            this.obrOrderingPhysicianValueTB.Size = new System.Drawing.Size(277, 22);
            this.obrOrderingPhysicianValueTB.TabIndex = 176;
            // 
            // obrOrderingPhysicianStatusLbl
            // 
            this.obrOrderingPhysicianStatusLbl.AutoSize = true;
            this.obrOrderingPhysicianStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obrOrderingPhysicianStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.obrOrderingPhysicianStatusLbl.Location = new System.Drawing.Point(262, 511);
            this.obrOrderingPhysicianStatusLbl.Name = "obrOrderingPhysicianStatusLbl";
            this.obrOrderingPhysicianStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.obrOrderingPhysicianStatusLbl.TabIndex = 173;
            this.obrOrderingPhysicianStatusLbl.Text = "Not Set";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.Navy;
            this.label23.Location = new System.Drawing.Point(205, 511);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(51, 16);
            this.label23.TabIndex = 172;
            this.label23.Text = "Status:";
            // 
            // obrOrderingPhysicianSetBtn
            // 
            this.obrOrderingPhysicianSetBtn.BackColor = System.Drawing.Color.Navy;
            this.obrOrderingPhysicianSetBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obrOrderingPhysicianSetBtn.ForeColor = System.Drawing.Color.White;
            this.obrOrderingPhysicianSetBtn.Location = new System.Drawing.Point(143, 508);
            this.obrOrderingPhysicianSetBtn.Name = "obrOrderingPhysicianSetBtn";
            this.obrOrderingPhysicianSetBtn.Size = new System.Drawing.Size(56, 23);
            this.obrOrderingPhysicianSetBtn.TabIndex = 171;
            this.obrOrderingPhysicianSetBtn.Text = "Set";
            this.obrOrderingPhysicianSetBtn.UseVisualStyleBackColor = false;
            this.obrOrderingPhysicianSetBtn.Click += new System.EventHandler(this.obrOrderingPhysicianSetBtn_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.Navy;
            this.label24.Location = new System.Drawing.Point(4, 511);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(133, 16);
            this.label24.TabIndex = 170;
            this.label24.Text = "Ordering Physician:";
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Location = new System.Drawing.Point(9, 1013);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(685, 1);
            this.panel5.TabIndex = 168;
            // 
            // specimenCondition
            // 
            this.specimenCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.specimenCondition.DropDownWidth = 400;
            this.specimenCondition.FormattingEnabled = true;
            this.specimenCondition.Location = new System.Drawing.Point(87, 387);
            this.specimenCondition.Name = "specimenCondition";
            this.specimenCondition.Size = new System.Drawing.Size(223, 21);
            this.specimenCondition.TabIndex = 138;
            this.specimenCondition.Validated += new System.EventHandler(this.specimenCondition_Validated);
            // 
            // specimenRejectReason
            // 
            this.specimenRejectReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.specimenRejectReason.DropDownWidth = 400;
            this.specimenRejectReason.FormattingEnabled = true;
            this.specimenRejectReason.Location = new System.Drawing.Point(87, 312);
            this.specimenRejectReason.Name = "specimenRejectReason";
            this.specimenRejectReason.Size = new System.Drawing.Size(223, 21);
            this.specimenRejectReason.TabIndex = 135;
            this.specimenRejectReason.Validated += new System.EventHandler(this.specimenRejectReason_Validated);
            // 
            // btnDeleteNote
            // 
            this.btnDeleteNote.Location = new System.Drawing.Point(596, 1110);
            this.btnDeleteNote.Name = "btnDeleteNote";
            this.btnDeleteNote.Size = new System.Drawing.Size(97, 23);
            this.btnDeleteNote.TabIndex = 145;
            this.btnDeleteNote.Text = "Delete";
            this.btnDeleteNote.UseVisualStyleBackColor = true;
            this.btnDeleteNote.Click += new System.EventHandler(this.btnDeleteNote_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 1138);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(685, 49);
            this.textBox1.TabIndex = 144;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // btnAddNote
            // 
            this.btnAddNote.Location = new System.Drawing.Point(8, 1110);
            this.btnAddNote.Name = "btnAddNote";
            this.btnAddNote.Size = new System.Drawing.Size(97, 23);
            this.btnAddNote.TabIndex = 143;
            this.btnAddNote.Text = "Add Note";
            this.btnAddNote.UseVisualStyleBackColor = true;
            this.btnAddNote.Click += new System.EventHandler(this.btnAddNote_Click);
            // 
            // specimenAction
            // 
            this.specimenAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.specimenAction.DropDownWidth = 400;
            this.specimenAction.FormattingEnabled = true;
            this.specimenAction.Location = new System.Drawing.Point(112, 414);
            this.specimenAction.Name = "specimenAction";
            this.specimenAction.Size = new System.Drawing.Size(137, 21);
            this.specimenAction.TabIndex = 139;
            this.specimenAction.Validated += new System.EventHandler(this.specimenAction_Validated);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(4, 417);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 13);
            this.label13.TabIndex = 167;
            this.label13.Text = "Action Code";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 69);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 13);
            this.label12.TabIndex = 166;
            this.label12.Text = "Obs. End Time";
            // 
            // resultObsEndDTP
            // 
            this.resultObsEndDTP.Checked = false;
            this.resultObsEndDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.resultObsEndDTP.Enabled = false;
            this.resultObsEndDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resultObsEndDTP.Location = new System.Drawing.Point(124, 66);
            this.resultObsEndDTP.Name = "resultObsEndDTP";
            this.resultObsEndDTP.ShowUpDown = true;
            this.resultObsEndDTP.Size = new System.Drawing.Size(138, 20);
            this.resultObsEndDTP.TabIndex = 133;
            this.resultObsEndDTP.Validated += new System.EventHandler(this.resultObsEndDTP_Validated);
            // 
            // notesListView
            // 
            this.notesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.notesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.notesListView.HideSelection = false;
            this.notesListView.Location = new System.Drawing.Point(9, 1044);
            this.notesListView.MultiSelect = false;
            this.notesListView.Name = "notesListView";
            this.notesListView.Size = new System.Drawing.Size(685, 61);
            this.notesListView.TabIndex = 142;
            this.notesListView.UseCompatibleStateImageBehavior = false;
            this.notesListView.View = System.Windows.Forms.View.Details;
            this.notesListView.SelectedIndexChanged += new System.EventHandler(this.notesListView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Comment";
            this.columnHeader1.Width = 667;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 1028);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 164;
            this.label2.Text = "Notes";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 292);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 13);
            this.label6.TabIndex = 165;
            this.label6.Text = "Type";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Location = new System.Drawing.Point(9, 495);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(685, 1);
            this.panel3.TabIndex = 163;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Location = new System.Drawing.Point(9, 249);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(685, 1);
            this.panel4.TabIndex = 162;
            // 
            // specimenAppCode
            // 
            this.specimenAppCode.Location = new System.Drawing.Point(87, 362);
            this.specimenAppCode.Name = "specimenAppCode";
            this.specimenAppCode.Size = new System.Drawing.Size(344, 21);
            this.specimenAppCode.TabIndex = 137;
            this.specimenAppCode.Validated += new System.EventHandler(this.specimenAppCode_Validated);
            // 
            // specimenQualityCode
            // 
            this.specimenQualityCode.Location = new System.Drawing.Point(87, 337);
            this.specimenQualityCode.Name = "specimenQualityCode";
            this.specimenQualityCode.Size = new System.Drawing.Size(344, 21);
            this.specimenQualityCode.TabIndex = 136;
            this.specimenQualityCode.Validated += new System.EventHandler(this.specimenQualityCode_Validated);
            // 
            // specimenIdCode
            // 
            this.specimenIdCode.Location = new System.Drawing.Point(87, 287);
            this.specimenIdCode.Name = "specimenIdCode";
            this.specimenIdCode.Size = new System.Drawing.Size(344, 21);
            this.specimenIdCode.TabIndex = 134;
            this.specimenIdCode.Validated += new System.EventHandler(this.specimenIdCode_Validated);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 390);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 161;
            this.label11.Text = "Condition";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 365);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 160;
            this.label10.Text = "Appropriateness";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 339);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 13);
            this.label9.TabIndex = 159;
            this.label9.Text = "Quality";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 315);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 158;
            this.label8.Text = "Reject Reason";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 471);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 13);
            this.label7.TabIndex = 157;
            this.label7.Text = "Collection Time End";
            // 
            // specimenCollectionEndDTP
            // 
            this.specimenCollectionEndDTP.Checked = false;
            this.specimenCollectionEndDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.specimenCollectionEndDTP.Enabled = false;
            this.specimenCollectionEndDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.specimenCollectionEndDTP.Location = new System.Drawing.Point(136, 467);
            this.specimenCollectionEndDTP.Name = "specimenCollectionEndDTP";
            this.specimenCollectionEndDTP.ShowUpDown = true;
            this.specimenCollectionEndDTP.Size = new System.Drawing.Size(138, 20);
            this.specimenCollectionEndDTP.TabIndex = 141;
            this.specimenCollectionEndDTP.Validated += new System.EventHandler(this.specimenCollectionEndDTP_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 445);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 156;
            this.label3.Text = "Collection Time Start";
            // 
            // specimenCollectionStartDTP
            // 
            this.specimenCollectionStartDTP.Checked = false;
            this.specimenCollectionStartDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.specimenCollectionStartDTP.Enabled = false;
            this.specimenCollectionStartDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.specimenCollectionStartDTP.Location = new System.Drawing.Point(136, 441);
            this.specimenCollectionStartDTP.Name = "specimenCollectionStartDTP";
            this.specimenCollectionStartDTP.ShowUpDown = true;
            this.specimenCollectionStartDTP.Size = new System.Drawing.Size(138, 20);
            this.specimenCollectionStartDTP.TabIndex = 140;
            this.specimenCollectionStartDTP.Validated += new System.EventHandler(this.specimenCollectionStartDTP_Validated);
            // 
            // lblSmenName
            // 
            this.lblSmenName.AutoSize = true;
            this.lblSmenName.Location = new System.Drawing.Point(188, 271);
            this.lblSmenName.Name = "lblSmenName";
            this.lblSmenName.Size = new System.Drawing.Size(35, 13);
            this.lblSmenName.TabIndex = 155;
            this.lblSmenName.Text = "Name";
            // 
            // lblSmenCode
            // 
            this.lblSmenCode.AutoSize = true;
            this.lblSmenCode.Location = new System.Drawing.Point(86, 271);
            this.lblSmenCode.Name = "lblSmenCode";
            this.lblSmenCode.Size = new System.Drawing.Size(32, 13);
            this.lblSmenCode.TabIndex = 154;
            this.lblSmenCode.Text = "Code";
            // 
            // lblSpecimen
            // 
            this.lblSpecimen.AutoSize = true;
            this.lblSpecimen.Location = new System.Drawing.Point(6, 261);
            this.lblSpecimen.Name = "lblSpecimen";
            this.lblSpecimen.Size = new System.Drawing.Size(54, 13);
            this.lblSpecimen.TabIndex = 153;
            this.lblSpecimen.Text = "Specimen";
            // 
            // resultStatus
            // 
            this.resultStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultStatus.DropDownWidth = 400;
            this.resultStatus.FormattingEnabled = true;
            this.resultStatus.Location = new System.Drawing.Point(50, 11);
            this.resultStatus.Name = "resultStatus";
            this.resultStatus.Size = new System.Drawing.Size(137, 21);
            this.resultStatus.TabIndex = 130;
            this.resultStatus.Validated += new System.EventHandler(this.resultStatus_Validated);
            // 
            // lblObs
            // 
            this.lblObs.AutoSize = true;
            this.lblObs.Location = new System.Drawing.Point(7, 43);
            this.lblObs.Name = "lblObs";
            this.lblObs.Size = new System.Drawing.Size(90, 13);
            this.lblObs.TabIndex = 151;
            this.lblObs.Text = "Observation Time";
            // 
            // lblReportTime
            // 
            this.lblReportTime.AutoSize = true;
            this.lblReportTime.Location = new System.Drawing.Point(205, 14);
            this.lblReportTime.Name = "lblReportTime";
            this.lblReportTime.Size = new System.Drawing.Size(65, 13);
            this.lblReportTime.TabIndex = 150;
            this.lblReportTime.Text = "Report Time";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(7, 14);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(37, 13);
            this.lblStatus.TabIndex = 149;
            this.lblStatus.Text = "Status";
            // 
            // resultObsDTP
            // 
            this.resultObsDTP.Checked = false;
            this.resultObsDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.resultObsDTP.Enabled = false;
            this.resultObsDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resultObsDTP.Location = new System.Drawing.Point(124, 40);
            this.resultObsDTP.Name = "resultObsDTP";
            this.resultObsDTP.ShowUpDown = true;
            this.resultObsDTP.Size = new System.Drawing.Size(138, 20);
            this.resultObsDTP.TabIndex = 132;
            this.resultObsDTP.Validated += new System.EventHandler(this.resultObsDTP_Validated);
            // 
            // resultReportDTP
            // 
            this.resultReportDTP.Checked = false;
            this.resultReportDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.resultReportDTP.Enabled = false;
            this.resultReportDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.resultReportDTP.Location = new System.Drawing.Point(297, 11);
            this.resultReportDTP.Name = "resultReportDTP";
            this.resultReportDTP.ShowUpDown = true;
            this.resultReportDTP.Size = new System.Drawing.Size(138, 20);
            this.resultReportDTP.TabIndex = 131;
            this.resultReportDTP.Validated += new System.EventHandler(this.resultReportDTP_Validated);
            // 
            // btnFromFile
            // 
            this.btnFromFile.Location = new System.Drawing.Point(318, 437);
            this.btnFromFile.Name = "btnFromFile";
            this.btnFromFile.Size = new System.Drawing.Size(104, 23);
            this.btnFromFile.TabIndex = 133;
            this.btnFromFile.Text = "Import From File";
            this.btnFromFile.UseVisualStyleBackColor = true;
            this.btnFromFile.Click += new System.EventHandler(this.fromFile_Click);
            // 
            // btnOrders
            // 
            this.btnOrders.Location = new System.Drawing.Point(215, 437);
            this.btnOrders.Name = "btnOrders";
            this.btnOrders.Size = new System.Drawing.Size(97, 23);
            this.btnOrders.TabIndex = 130;
            this.btnOrders.Text = "Search Orders";
            this.btnOrders.UseVisualStyleBackColor = true;
            this.btnOrders.Click += new System.EventHandler(this.btnOrders_Click);
            // 
            // orderId
            // 
            this.orderId.Location = new System.Drawing.Point(61, 439);
            this.orderId.Name = "orderId";
            this.orderId.Size = new System.Drawing.Size(148, 20);
            this.orderId.TabIndex = 129;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 442);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(50, 13);
            this.label15.TabIndex = 128;
            this.label15.Text = "Order ID:";
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(598, 598);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(97, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAddTest
            // 
            this.btnAddTest.Location = new System.Drawing.Point(9, 598);
            this.btnAddTest.Name = "btnAddTest";
            this.btnAddTest.Size = new System.Drawing.Size(97, 23);
            this.btnAddTest.TabIndex = 1;
            this.btnAddTest.Text = "Add Test";
            this.btnAddTest.UseVisualStyleBackColor = true;
            this.btnAddTest.Click += new System.EventHandler(this.btnAddTest_Click);
            // 
            // resultsListView
            // 
            this.resultsListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.resultsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.resultsListView.FullRowSelect = true;
            this.resultsListView.HideSelection = false;
            this.resultsListView.Location = new System.Drawing.Point(10, 466);
            this.resultsListView.MultiSelect = false;
            this.resultsListView.Name = "resultsListView";
            this.resultsListView.Size = new System.Drawing.Size(685, 126);
            this.resultsListView.TabIndex = 0;
            this.resultsListView.UseCompatibleStateImageBehavior = false;
            this.resultsListView.View = System.Windows.Forms.View.Details;
            this.resultsListView.SelectedIndexChanged += new System.EventHandler(this.resultsListView_SelectedIndexChanged);
            this.resultsListView.DoubleClick += new System.EventHandler(this.resultsListView_DoubleClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Observation";
            this.columnHeader2.Width = 224;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Result";
            this.columnHeader3.Width = 85;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "UOM";
            this.columnHeader4.Width = 65;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Range";
            this.columnHeader5.Width = 74;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Flag";
            this.columnHeader6.Width = 40;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Status";
            this.columnHeader7.Width = 43;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Observation Time";
            this.columnHeader8.Width = 137;
            // 
            // btnAddResult
            // 
            this.btnAddResult.Enabled = false;
            this.btnAddResult.Location = new System.Drawing.Point(112, 598);
            this.btnAddResult.Name = "btnAddResult";
            this.btnAddResult.Size = new System.Drawing.Size(97, 23);
            this.btnAddResult.TabIndex = 3;
            this.btnAddResult.Text = "Add Result";
            this.btnAddResult.UseVisualStyleBackColor = true;
            this.btnAddResult.Click += new System.EventHandler(this.btnAddResult_Click);
            // 
            // patientGroupBox
            // 
            this.patientGroupBox.Controls.Add(this.patientName);
            this.patientGroupBox.Controls.Add(this.label5);
            this.patientGroupBox.Controls.Add(this.patientId);
            this.patientGroupBox.Controls.Add(this.label4);
            this.patientGroupBox.Location = new System.Drawing.Point(4, 3);
            this.patientGroupBox.Name = "patientGroupBox";
            this.patientGroupBox.Size = new System.Drawing.Size(701, 45);
            this.patientGroupBox.TabIndex = 0;
            this.patientGroupBox.TabStop = false;
            this.patientGroupBox.Text = "Patient";
            // 
            // patientName
            // 
            this.patientName.Location = new System.Drawing.Point(59, 15);
            this.patientName.Name = "patientName";
            this.patientName.ReadOnly = true;
            this.patientName.Size = new System.Drawing.Size(314, 20);
            this.patientName.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Name";
            // 
            // patientId
            // 
            this.patientId.Location = new System.Drawing.Point(403, 15);
            this.patientId.Name = "patientId";
            this.patientId.ReadOnly = true;
            this.patientId.Size = new System.Drawing.Size(124, 20);
            this.patientId.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(379, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "ID";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(601, 584);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(97, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.Location = new System.Drawing.Point(498, 584);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(97, 23);
            this.button2.TabIndex = 10;
            this.button2.Text = "Save && Exit";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.save_Click);
            // 
            // LabResultDatail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(731, 616);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(747, 655);
            this.Name = "LabResultDatail";
            this.Text = "Lab Results";
            this.Load += new System.EventHandler(this.LabResultDatail_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.testGroupBox.ResumeLayout(false);
            this.testGroupBox.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.patientGroupBox.ResumeLayout(false);
            this.patientGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hL7V251MessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem treeViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hTMLToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox testGroupBox;
        private System.Windows.Forms.Button btnAddTest;
        private normeto.libs.NORMETOListView resultsListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Button btnAddResult;
        private System.Windows.Forms.GroupBox patientGroupBox;
        private System.Windows.Forms.TextBox patientName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox patientId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox orderId;
        private System.Windows.Forms.Button btnOrders;
        private System.Windows.Forms.Button btnFromFile;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox specimenCondition;
        private System.Windows.Forms.ComboBox specimenRejectReason;
        private System.Windows.Forms.Button btnDeleteNote;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btnAddNote;
        private System.Windows.Forms.ComboBox specimenAction;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.DateTimePicker resultObsEndDTP;
        private normeto.libs.NORMETOListView notesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private HL7CodeView specimenAppCode;
        private HL7CodeView specimenQualityCode;
        private HL7CodeView specimenIdCode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker specimenCollectionEndDTP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker specimenCollectionStartDTP;
        private System.Windows.Forms.Label lblSmenName;
        private System.Windows.Forms.Label lblSmenCode;
        private System.Windows.Forms.Label lblSpecimen;
        private System.Windows.Forms.ComboBox resultStatus;
        private System.Windows.Forms.Label lblObs;
        private System.Windows.Forms.Label lblReportTime;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.DateTimePicker resultObsDTP;
        private System.Windows.Forms.DateTimePicker resultReportDTP;
        private System.Windows.Forms.ComboBox statusCmbBx;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox fillerOrderNumberTB;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox placerOrderNumberTB;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.DateTimePicker dateDTP;
        private System.Windows.Forms.Label label19;
        private normeto.libs.UserListCtrl notesListCtrl;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label orderingPhysicianStatusLbl;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button orderingPhysicianSetBtn;
        private System.Windows.Forms.Label obrOrderingPhysicianStatusLbl;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button obrOrderingPhysicianSetBtn;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel panel5;
        private normeto.libs.NORMETOTextBox orderingPhysicianValueTB2;
        private System.Windows.Forms.Label label27;
        private normeto.libs.NORMETOTextBox enterersLocationValueTB;
        private System.Windows.Forms.Label enterersLocationStatusLbl;
        private System.Windows.Forms.Button enterersLocationSetBtn;
        private normeto.libs.NORMETOTextBox enteredByValueTB;
        private System.Windows.Forms.Label enteredByStatusLbl;
        private System.Windows.Forms.Button enteredBySetBtn;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label28;
        private normeto.libs.NORMETOTextBox obrOrderingPhysicianValueTB;
        private System.Windows.Forms.Label label31;
        private normeto.libs.NORMETOTextBox parentItemValueTB;
        private normeto.libs.NORMETOTextBox diagServSecIdValueTB;
        private System.Windows.Forms.Label diagServSectIdStatusLbl;
        private System.Windows.Forms.Button diagServSecIdSetBtn;
        private System.Windows.Forms.Label parentItemStatusLbl;
        private System.Windows.Forms.Button parentItemSetBtn;
        private normeto.libs.UserListCtrl collectorsListCtrl;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private normeto.libs.UserListCtrl techniciansListCtrl;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox orderControlCmbBx;
        private normeto.libs.NORMETOTextBox placerGroupNumberValueTB;
        private System.Windows.Forms.Label placerGroupNumberStatusLbl;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Button placerGroupNumberSetBtn;
        private System.Windows.Forms.Label label44;
        private normeto.libs.NORMETOCheckBox specimenCollectionEndDateTimeCB;
        private normeto.libs.NORMETOCheckBox specimenCollectionStartDateTimeCB;
        private normeto.libs.NORMETOCheckBox resultObsEndDateTimeCB;
        private normeto.libs.NORMETOCheckBox resultObsDateTimeCB;
        private normeto.libs.NORMETOCheckBox resultReportDateTimeCB;
    }
}
