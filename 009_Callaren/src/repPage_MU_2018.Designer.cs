namespace Callaren
{
    partial class repPage_MU_2018
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_MU_2018));
            this.tc = new System.Windows.Forms.TabControl();
            this.patientTP = new System.Windows.Forms.TabPage();
            this.includeMedicalRecordsWithIgnoreMuCb = new System.Windows.Forms.CheckBox();
            this.includeTestPatientsCB = new System.Windows.Forms.CheckBox();
            this.clearPatientsBtn = new System.Windows.Forms.Button();
            this.patTpOrLbl = new System.Windows.Forms.Label();
            this.patTpNextBtn = new System.Windows.Forms.Button();
            this.addPatientBtn = new System.Windows.Forms.Button();
            this.selectedPatientsLV = new normeto.libs.NORMETOListView();
            this.acctidCol = new System.Windows.Forms.ColumnHeader();
            this.nameCol = new System.Windows.Forms.ColumnHeader();
            this.genderCol = new System.Windows.Forms.ColumnHeader();
            this.dobCol = new System.Windows.Forms.ColumnHeader();
            this.selectedPatientsRadBtn = new System.Windows.Forms.RadioButton();
            this.allPatientsRadBtn = new System.Windows.Forms.RadioButton();
            this.locationTP = new System.Windows.Forms.TabPage();
            this.locationTp_nextBtn = new System.Windows.Forms.Button();
            this.locationTp_locationLbl = new System.Windows.Forms.Label();
            this.locationTp_removeAllLocationsBtn = new System.Windows.Forms.Button();
            this.locationTp_addAllLocationsBtn = new System.Windows.Forms.Button();
            this.locationTp_removeLocationBtn = new System.Windows.Forms.Button();
            this.locationTp_locationCmbBx = new System.Windows.Forms.ComboBox();
            this.locationTp_addLocationBtn = new System.Windows.Forms.Button();
            this.locationTp_locationLv = new normeto.libs.NORMETOListView();
            this.locationTp_locidCol = new System.Windows.Forms.ColumnHeader();
            this.locationTp_locationNameCol = new System.Windows.Forms.ColumnHeader();
            this.locationTp_locationTinCol = new System.Windows.Forms.ColumnHeader();
            this.doctorTP = new System.Windows.Forms.TabPage();
            this.doctorTpNextBtn = new System.Windows.Forms.Button();
            this.doctorTpDoctorLbl = new System.Windows.Forms.Label();
            this.doctorTpRemoveAllDocsBtn = new System.Windows.Forms.Button();
            this.doctorTpAddAllDocsBtn = new System.Windows.Forms.Button();
            this.doctorTpRemoveDocBtn = new System.Windows.Forms.Button();
            this.doctorTpDoctorCmbBx = new System.Windows.Forms.ComboBox();
            this.doctorTpAddDocBtn = new System.Windows.Forms.Button();
            this.doctorTpDoctorLV = new normeto.libs.NORMETOListView();
            this.docEmpidCol = new System.Windows.Forms.ColumnHeader();
            this.docNameCol = new System.Windows.Forms.ColumnHeader();
            this.docNpiCol = new System.Windows.Forms.ColumnHeader();
            this.criteriaTP = new System.Windows.Forms.TabPage();
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb = new System.Windows.Forms.CheckBox();
            this.criteriaTp_selectAllIncentiveProgramsBtn = new System.Windows.Forms.Button();
            this.criteriaTp_deselectAllIncentiveProgramsBtn = new System.Windows.Forms.Button();
            this.criteriaTp_programsLbl = new System.Windows.Forms.Label();
            this.criteriaTp_programsLv = new normeto.libs.NORMETOListView();
            this.criteriaTp_programNameCol = new System.Windows.Forms.ColumnHeader();
            this.criteriaTp_numberOfPatientsToPullNud = new System.Windows.Forms.NumericUpDown();
            this.criteriaTp_numberOfPatientsToPullLbl = new System.Windows.Forms.Label();
            this.criteriaTp_selectAllMeasuresBtn = new System.Windows.Forms.Button();
            this.criteriaTp_deselectAllMeasures_Btn = new System.Windows.Forms.Button();
            this.criteriaTpEndDateDTP = new System.Windows.Forms.DateTimePicker();
            this.criteriaTpEndDateLbl = new System.Windows.Forms.Label();
            this.criteriaTpStartDateLbl = new System.Windows.Forms.Label();
            this.criteriaTpReportingPeriodLbl = new System.Windows.Forms.Label();
            this.criteriaTpStartDateDTP = new System.Windows.Forms.DateTimePicker();
            this.measuresLbl = new System.Windows.Forms.Label();
            this.measureTpCalculateBtn = new System.Windows.Forms.Button();
            this.selectedMeasuresLV = new normeto.libs.NORMETOListView();
            this.measureCol = new System.Windows.Forms.ColumnHeader();
            this.supportIncentiveProgramsCol = new System.Windows.Forms.ColumnHeader();
            this.resultTP = new System.Windows.Forms.TabPage();
            this.resultTC = new System.Windows.Forms.TabControl();
            this.allPatientsTP = new System.Windows.Forms.TabPage();
            this.criteriaTpReportingPeriod_2_lbl = new System.Windows.Forms.Label();
            this.resultTp_allPatientsTp_printReportBtn = new System.Windows.Forms.Button();
            this.resultTpAllPatientsTpStandardResultLV = new normeto.libs.NORMETOListView();
            this.resultTpAllPatientsTpStandardResultLvStatCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpStandardResultLvValueCol = new System.Windows.Forms.ColumnHeader();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.muMeasuresDocMI = new System.Windows.Forms.ToolStripMenuItem();
            this.muReport_lbl = new System.Windows.Forms.Label();
            this.tc.SuspendLayout();
            this.patientTP.SuspendLayout();
            this.locationTP.SuspendLayout();
            this.doctorTP.SuspendLayout();
            this.criteriaTP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaTp_numberOfPatientsToPullNud)).BeginInit();
            this.resultTP.SuspendLayout();
            this.resultTC.SuspendLayout();
            this.allPatientsTP.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tc
            // 
            this.tc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tc.Controls.Add(this.patientTP);
            this.tc.Controls.Add(this.locationTP);
            this.tc.Controls.Add(this.doctorTP);
            this.tc.Controls.Add(this.criteriaTP);
            this.tc.Controls.Add(this.resultTP);
            this.tc.Location = new System.Drawing.Point(0, 27);
            this.tc.Name = "tc";
            this.tc.SelectedIndex = 0;
            this.tc.Size = new System.Drawing.Size(884, 556);
            this.tc.TabIndex = 0;
            this.tc.Selected += new System.Windows.Forms.TabControlEventHandler(this.tc_Selected);
            // 
            // patientTP
            // 
            this.patientTP.Controls.Add(this.includeMedicalRecordsWithIgnoreMuCb);
            this.patientTP.Controls.Add(this.includeTestPatientsCB);
            this.patientTP.Controls.Add(this.clearPatientsBtn);
            this.patientTP.Controls.Add(this.patTpOrLbl);
            this.patientTP.Controls.Add(this.patTpNextBtn);
            this.patientTP.Controls.Add(this.addPatientBtn);
            this.patientTP.Controls.Add(this.selectedPatientsLV);
            this.patientTP.Controls.Add(this.selectedPatientsRadBtn);
            this.patientTP.Controls.Add(this.allPatientsRadBtn);
            this.patientTP.Location = new System.Drawing.Point(4, 22);
            this.patientTP.Name = "patientTP";
            this.patientTP.Padding = new System.Windows.Forms.Padding(3);
            this.patientTP.Size = new System.Drawing.Size(876, 530);
            this.patientTP.TabIndex = 0;
            this.patientTP.Text = "Patient(s)";
            this.patientTP.UseVisualStyleBackColor = true;
            // 
            // includeMedicalRecordsWithIgnoreMuCb
            // 
            this.includeMedicalRecordsWithIgnoreMuCb.AutoSize = true;
            this.includeMedicalRecordsWithIgnoreMuCb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.includeMedicalRecordsWithIgnoreMuCb.Location = new System.Drawing.Point(189, 93);
            this.includeMedicalRecordsWithIgnoreMuCb.Name = "includeMedicalRecordsWithIgnoreMuCb";
            this.includeMedicalRecordsWithIgnoreMuCb.Size = new System.Drawing.Size(295, 20);
            this.includeMedicalRecordsWithIgnoreMuCb.TabIndex = 203;
            this.includeMedicalRecordsWithIgnoreMuCb.Text = "Include Medical Records with \"Ignore MU\"";
            this.includeMedicalRecordsWithIgnoreMuCb.UseVisualStyleBackColor = true;
            // 
            // includeTestPatientsCB
            // 
            this.includeTestPatientsCB.AutoSize = true;
            this.includeTestPatientsCB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.includeTestPatientsCB.Location = new System.Drawing.Point(189, 64);
            this.includeTestPatientsCB.Name = "includeTestPatientsCB";
            this.includeTestPatientsCB.Size = new System.Drawing.Size(158, 20);
            this.includeTestPatientsCB.TabIndex = 202;
            this.includeTestPatientsCB.Text = "Include Test Patients";
            this.includeTestPatientsCB.UseVisualStyleBackColor = true;
            // 
            // clearPatientsBtn
            // 
            this.clearPatientsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearPatientsBtn.BackColor = System.Drawing.Color.Navy;
            this.clearPatientsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearPatientsBtn.ForeColor = System.Drawing.Color.White;
            this.clearPatientsBtn.Location = new System.Drawing.Point(795, 79);
            this.clearPatientsBtn.Name = "clearPatientsBtn";
            this.clearPatientsBtn.Size = new System.Drawing.Size(75, 30);
            this.clearPatientsBtn.TabIndex = 7;
            this.clearPatientsBtn.Text = "Clear";
            this.clearPatientsBtn.UseVisualStyleBackColor = false;
            this.clearPatientsBtn.Click += new System.EventHandler(this.clearPatientsBtn_Click);
            // 
            // patTpOrLbl
            // 
            this.patTpOrLbl.AutoSize = true;
            this.patTpOrLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.patTpOrLbl.Location = new System.Drawing.Point(58, 30);
            this.patTpOrLbl.Name = "patTpOrLbl";
            this.patTpOrLbl.Size = new System.Drawing.Size(25, 19);
            this.patTpOrLbl.TabIndex = 6;
            this.patTpOrLbl.Text = "or";
            // 
            // patTpNextBtn
            // 
            this.patTpNextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.patTpNextBtn.BackColor = System.Drawing.Color.Navy;
            this.patTpNextBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.patTpNextBtn.ForeColor = System.Drawing.Color.White;
            this.patTpNextBtn.Location = new System.Drawing.Point(813, 493);
            this.patTpNextBtn.Name = "patTpNextBtn";
            this.patTpNextBtn.Size = new System.Drawing.Size(57, 30);
            this.patTpNextBtn.TabIndex = 5;
            this.patTpNextBtn.Text = "Next";
            this.patTpNextBtn.UseVisualStyleBackColor = false;
            this.patTpNextBtn.Click += new System.EventHandler(this.patTpNextBtn_Click);
            // 
            // addPatientBtn
            // 
            this.addPatientBtn.BackColor = System.Drawing.Color.Navy;
            this.addPatientBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addPatientBtn.ForeColor = System.Drawing.Color.White;
            this.addPatientBtn.Location = new System.Drawing.Point(8, 79);
            this.addPatientBtn.Name = "addPatientBtn";
            this.addPatientBtn.Size = new System.Drawing.Size(75, 30);
            this.addPatientBtn.TabIndex = 3;
            this.addPatientBtn.Text = "Add";
            this.addPatientBtn.UseVisualStyleBackColor = false;
            this.addPatientBtn.Click += new System.EventHandler(this.addPatientBtn_Click);
            // 
            // selectedPatientsLV
            // 
            this.selectedPatientsLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedPatientsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.acctidCol,
            this.nameCol,
            this.genderCol,
            this.dobCol});
            this.selectedPatientsLV.FullRowSelect = true;
            this.selectedPatientsLV.GridLines = true;
            this.selectedPatientsLV.HideSelection = false;
            this.selectedPatientsLV.Location = new System.Drawing.Point(0, 122);
            this.selectedPatientsLV.Name = "selectedPatientsLV";
            this.selectedPatientsLV.Size = new System.Drawing.Size(876, 365);
            this.selectedPatientsLV.TabIndex = 2;
            this.selectedPatientsLV.UseCompatibleStateImageBehavior = false;
            this.selectedPatientsLV.View = System.Windows.Forms.View.Details;
            // 
            // acctidCol
            // 
            this.acctidCol.Text = "ID";
            this.acctidCol.Width = 120;
            // 
            // nameCol
            // 
            this.nameCol.Text = "Name";
            this.nameCol.Width = 297;
            // 
            // genderCol
            // 
            this.genderCol.Text = "Gender";
            this.genderCol.Width = 96;
            // 
            // dobCol
            // 
            this.dobCol.Text = "Date of Birth";
            this.dobCol.Width = 206;
            // 
            // selectedPatientsRadBtn
            // 
            this.selectedPatientsRadBtn.AutoSize = true;
            this.selectedPatientsRadBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectedPatientsRadBtn.ForeColor = System.Drawing.Color.Navy;
            this.selectedPatientsRadBtn.Location = new System.Drawing.Point(8, 50);
            this.selectedPatientsRadBtn.Name = "selectedPatientsRadBtn";
            this.selectedPatientsRadBtn.Size = new System.Drawing.Size(165, 23);
            this.selectedPatientsRadBtn.TabIndex = 1;
            this.selectedPatientsRadBtn.Text = "Selected Patients:";
            this.selectedPatientsRadBtn.UseVisualStyleBackColor = true;
            this.selectedPatientsRadBtn.CheckedChanged += new System.EventHandler(this.selectedPatientsRadBtn_CheckedChanged);
            // 
            // allPatientsRadBtn
            // 
            this.allPatientsRadBtn.AutoSize = true;
            this.allPatientsRadBtn.Checked = true;
            this.allPatientsRadBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allPatientsRadBtn.ForeColor = System.Drawing.Color.Navy;
            this.allPatientsRadBtn.Location = new System.Drawing.Point(8, 6);
            this.allPatientsRadBtn.Name = "allPatientsRadBtn";
            this.allPatientsRadBtn.Size = new System.Drawing.Size(112, 23);
            this.allPatientsRadBtn.TabIndex = 0;
            this.allPatientsRadBtn.TabStop = true;
            this.allPatientsRadBtn.Text = "All Patients";
            this.allPatientsRadBtn.UseVisualStyleBackColor = true;
            this.allPatientsRadBtn.CheckedChanged += new System.EventHandler(this.allPatientsRadBtn_CheckedChanged);
            // 
            // locationTP
            // 
            this.locationTP.Controls.Add(this.locationTp_nextBtn);
            this.locationTP.Controls.Add(this.locationTp_locationLbl);
            this.locationTP.Controls.Add(this.locationTp_removeAllLocationsBtn);
            this.locationTP.Controls.Add(this.locationTp_addAllLocationsBtn);
            this.locationTP.Controls.Add(this.locationTp_removeLocationBtn);
            this.locationTP.Controls.Add(this.locationTp_locationCmbBx);
            this.locationTP.Controls.Add(this.locationTp_addLocationBtn);
            this.locationTP.Controls.Add(this.locationTp_locationLv);
            this.locationTP.Location = new System.Drawing.Point(4, 22);
            this.locationTP.Name = "locationTP";
            this.locationTP.Size = new System.Drawing.Size(876, 530);
            this.locationTP.TabIndex = 4;
            this.locationTP.Text = "Locations";
            this.locationTP.UseVisualStyleBackColor = true;
            // 
            // locationTp_nextBtn
            // 
            this.locationTp_nextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.locationTp_nextBtn.BackColor = System.Drawing.Color.Navy;
            this.locationTp_nextBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_nextBtn.ForeColor = System.Drawing.Color.White;
            this.locationTp_nextBtn.Location = new System.Drawing.Point(813, 494);
            this.locationTp_nextBtn.Name = "locationTp_nextBtn";
            this.locationTp_nextBtn.Size = new System.Drawing.Size(57, 30);
            this.locationTp_nextBtn.TabIndex = 74;
            this.locationTp_nextBtn.Text = "Next";
            this.locationTp_nextBtn.UseVisualStyleBackColor = false;
            this.locationTp_nextBtn.Click += new System.EventHandler(this.locationTp_nextBtn_Click);
            // 
            // locationTp_locationLbl
            // 
            this.locationTp_locationLbl.AutoSize = true;
            this.locationTp_locationLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_locationLbl.ForeColor = System.Drawing.Color.Navy;
            this.locationTp_locationLbl.Location = new System.Drawing.Point(8, 8);
            this.locationTp_locationLbl.Name = "locationTp_locationLbl";
            this.locationTp_locationLbl.Size = new System.Drawing.Size(67, 16);
            this.locationTp_locationLbl.TabIndex = 68;
            this.locationTp_locationLbl.Text = "Location:";
            // 
            // locationTp_removeAllLocationsBtn
            // 
            this.locationTp_removeAllLocationsBtn.BackColor = System.Drawing.Color.Navy;
            this.locationTp_removeAllLocationsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_removeAllLocationsBtn.ForeColor = System.Drawing.Color.White;
            this.locationTp_removeAllLocationsBtn.Location = new System.Drawing.Point(772, 5);
            this.locationTp_removeAllLocationsBtn.Name = "locationTp_removeAllLocationsBtn";
            this.locationTp_removeAllLocationsBtn.Size = new System.Drawing.Size(98, 24);
            this.locationTp_removeAllLocationsBtn.TabIndex = 73;
            this.locationTp_removeAllLocationsBtn.Text = "Remove All";
            this.locationTp_removeAllLocationsBtn.UseVisualStyleBackColor = false;
            this.locationTp_removeAllLocationsBtn.Click += new System.EventHandler(this.locationTp_removeAllLocationsBtn_Click);
            // 
            // locationTp_addAllLocationsBtn
            // 
            this.locationTp_addAllLocationsBtn.BackColor = System.Drawing.Color.Navy;
            this.locationTp_addAllLocationsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_addAllLocationsBtn.ForeColor = System.Drawing.Color.White;
            this.locationTp_addAllLocationsBtn.Location = new System.Drawing.Point(697, 5);
            this.locationTp_addAllLocationsBtn.Name = "locationTp_addAllLocationsBtn";
            this.locationTp_addAllLocationsBtn.Size = new System.Drawing.Size(69, 24);
            this.locationTp_addAllLocationsBtn.TabIndex = 72;
            this.locationTp_addAllLocationsBtn.Text = "Add All";
            this.locationTp_addAllLocationsBtn.UseVisualStyleBackColor = false;
            this.locationTp_addAllLocationsBtn.Click += new System.EventHandler(this.locationTp_addAllLocationsBtn_Click);
            // 
            // locationTp_removeLocationBtn
            // 
            this.locationTp_removeLocationBtn.BackColor = System.Drawing.Color.Navy;
            this.locationTp_removeLocationBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_removeLocationBtn.ForeColor = System.Drawing.Color.White;
            this.locationTp_removeLocationBtn.Location = new System.Drawing.Point(328, 5);
            this.locationTp_removeLocationBtn.Name = "locationTp_removeLocationBtn";
            this.locationTp_removeLocationBtn.Size = new System.Drawing.Size(76, 24);
            this.locationTp_removeLocationBtn.TabIndex = 71;
            this.locationTp_removeLocationBtn.Text = "Remove";
            this.locationTp_removeLocationBtn.UseVisualStyleBackColor = false;
            this.locationTp_removeLocationBtn.Click += new System.EventHandler(this.locationTp_removeLocationBtn_Click);
            // 
            // locationTp_locationCmbBx
            // 
            this.locationTp_locationCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationTp_locationCmbBx.FormattingEnabled = true;
            this.locationTp_locationCmbBx.Location = new System.Drawing.Point(81, 6);
            this.locationTp_locationCmbBx.Name = "locationTp_locationCmbBx";
            this.locationTp_locationCmbBx.Size = new System.Drawing.Size(189, 21);
            this.locationTp_locationCmbBx.TabIndex = 67;
            // 
            // locationTp_addLocationBtn
            // 
            this.locationTp_addLocationBtn.BackColor = System.Drawing.Color.Navy;
            this.locationTp_addLocationBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.locationTp_addLocationBtn.ForeColor = System.Drawing.Color.White;
            this.locationTp_addLocationBtn.Location = new System.Drawing.Point(276, 5);
            this.locationTp_addLocationBtn.Name = "locationTp_addLocationBtn";
            this.locationTp_addLocationBtn.Size = new System.Drawing.Size(46, 24);
            this.locationTp_addLocationBtn.TabIndex = 70;
            this.locationTp_addLocationBtn.Text = "Add";
            this.locationTp_addLocationBtn.UseVisualStyleBackColor = false;
            this.locationTp_addLocationBtn.Click += new System.EventHandler(this.locationTp_addLocationBtn_Click);
            // 
            // locationTp_locationLv
            // 
            this.locationTp_locationLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.locationTp_locationLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.locationTp_locidCol,
            this.locationTp_locationNameCol,
            this.locationTp_locationTinCol});
            this.locationTp_locationLv.FullRowSelect = true;
            this.locationTp_locationLv.GridLines = true;
            this.locationTp_locationLv.HideSelection = false;
            this.locationTp_locationLv.Location = new System.Drawing.Point(0, 35);
            this.locationTp_locationLv.Name = "locationTp_locationLv";
            this.locationTp_locationLv.Size = new System.Drawing.Size(876, 453);
            this.locationTp_locationLv.TabIndex = 69;
            this.locationTp_locationLv.UseCompatibleStateImageBehavior = false;
            this.locationTp_locationLv.View = System.Windows.Forms.View.Details;
            // 
            // locationTp_locidCol
            // 
            this.locationTp_locidCol.Text = "ID";
            this.locationTp_locidCol.Width = 90;
            // 
            // locationTp_locationNameCol
            // 
            this.locationTp_locationNameCol.Text = "Name";
            this.locationTp_locationNameCol.Width = 552;
            // 
            // locationTp_locationTinCol
            // 
            this.locationTp_locationTinCol.Text = "TIN";
            this.locationTp_locationTinCol.Width = 199;
            // 
            // doctorTP
            // 
            this.doctorTP.Controls.Add(this.doctorTpNextBtn);
            this.doctorTP.Controls.Add(this.doctorTpDoctorLbl);
            this.doctorTP.Controls.Add(this.doctorTpRemoveAllDocsBtn);
            this.doctorTP.Controls.Add(this.doctorTpAddAllDocsBtn);
            this.doctorTP.Controls.Add(this.doctorTpRemoveDocBtn);
            this.doctorTP.Controls.Add(this.doctorTpDoctorCmbBx);
            this.doctorTP.Controls.Add(this.doctorTpAddDocBtn);
            this.doctorTP.Controls.Add(this.doctorTpDoctorLV);
            this.doctorTP.Location = new System.Drawing.Point(4, 22);
            this.doctorTP.Name = "doctorTP";
            this.doctorTP.Size = new System.Drawing.Size(876, 530);
            this.doctorTP.TabIndex = 3;
            this.doctorTP.Text = "Doctor(s)";
            this.doctorTP.UseVisualStyleBackColor = true;
            // 
            // doctorTpNextBtn
            // 
            this.doctorTpNextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.doctorTpNextBtn.BackColor = System.Drawing.Color.Navy;
            this.doctorTpNextBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpNextBtn.ForeColor = System.Drawing.Color.White;
            this.doctorTpNextBtn.Location = new System.Drawing.Point(813, 493);
            this.doctorTpNextBtn.Name = "doctorTpNextBtn";
            this.doctorTpNextBtn.Size = new System.Drawing.Size(57, 30);
            this.doctorTpNextBtn.TabIndex = 66;
            this.doctorTpNextBtn.Text = "Next";
            this.doctorTpNextBtn.UseVisualStyleBackColor = false;
            this.doctorTpNextBtn.Click += new System.EventHandler(this.doctorTpNextBtn_Click);
            // 
            // doctorTpDoctorLbl
            // 
            this.doctorTpDoctorLbl.AutoSize = true;
            this.doctorTpDoctorLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpDoctorLbl.ForeColor = System.Drawing.Color.Navy;
            this.doctorTpDoctorLbl.Location = new System.Drawing.Point(8, 9);
            this.doctorTpDoctorLbl.Name = "doctorTpDoctorLbl";
            this.doctorTpDoctorLbl.Size = new System.Drawing.Size(53, 16);
            this.doctorTpDoctorLbl.TabIndex = 51;
            this.doctorTpDoctorLbl.Text = "Doctor:";
            // 
            // doctorTpRemoveAllDocsBtn
            // 
            this.doctorTpRemoveAllDocsBtn.BackColor = System.Drawing.Color.Navy;
            this.doctorTpRemoveAllDocsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpRemoveAllDocsBtn.ForeColor = System.Drawing.Color.White;
            this.doctorTpRemoveAllDocsBtn.Location = new System.Drawing.Point(772, 6);
            this.doctorTpRemoveAllDocsBtn.Name = "doctorTpRemoveAllDocsBtn";
            this.doctorTpRemoveAllDocsBtn.Size = new System.Drawing.Size(98, 24);
            this.doctorTpRemoveAllDocsBtn.TabIndex = 56;
            this.doctorTpRemoveAllDocsBtn.Text = "Remove All";
            this.doctorTpRemoveAllDocsBtn.UseVisualStyleBackColor = false;
            this.doctorTpRemoveAllDocsBtn.Click += new System.EventHandler(this.doctorTpRemoveAllDocsBtn_Click);
            // 
            // doctorTpAddAllDocsBtn
            // 
            this.doctorTpAddAllDocsBtn.BackColor = System.Drawing.Color.Navy;
            this.doctorTpAddAllDocsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpAddAllDocsBtn.ForeColor = System.Drawing.Color.White;
            this.doctorTpAddAllDocsBtn.Location = new System.Drawing.Point(697, 6);
            this.doctorTpAddAllDocsBtn.Name = "doctorTpAddAllDocsBtn";
            this.doctorTpAddAllDocsBtn.Size = new System.Drawing.Size(69, 24);
            this.doctorTpAddAllDocsBtn.TabIndex = 55;
            this.doctorTpAddAllDocsBtn.Text = "Add All";
            this.doctorTpAddAllDocsBtn.UseVisualStyleBackColor = false;
            this.doctorTpAddAllDocsBtn.Click += new System.EventHandler(this.doctorTpAddAllDocsBtn_Click);
            // 
            // doctorTpRemoveDocBtn
            // 
            this.doctorTpRemoveDocBtn.BackColor = System.Drawing.Color.Navy;
            this.doctorTpRemoveDocBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpRemoveDocBtn.ForeColor = System.Drawing.Color.White;
            this.doctorTpRemoveDocBtn.Location = new System.Drawing.Point(312, 6);
            this.doctorTpRemoveDocBtn.Name = "doctorTpRemoveDocBtn";
            this.doctorTpRemoveDocBtn.Size = new System.Drawing.Size(76, 24);
            this.doctorTpRemoveDocBtn.TabIndex = 54;
            this.doctorTpRemoveDocBtn.Text = "Remove";
            this.doctorTpRemoveDocBtn.UseVisualStyleBackColor = false;
            this.doctorTpRemoveDocBtn.Click += new System.EventHandler(this.doctorTpRemoveDocBtn_Click);
            // 
            // doctorTpDoctorCmbBx
            // 
            this.doctorTpDoctorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doctorTpDoctorCmbBx.FormattingEnabled = true;
            this.doctorTpDoctorCmbBx.Location = new System.Drawing.Point(65, 7);
            this.doctorTpDoctorCmbBx.Name = "doctorTpDoctorCmbBx";
            this.doctorTpDoctorCmbBx.Size = new System.Drawing.Size(189, 21);
            this.doctorTpDoctorCmbBx.TabIndex = 50;
            // 
            // doctorTpAddDocBtn
            // 
            this.doctorTpAddDocBtn.BackColor = System.Drawing.Color.Navy;
            this.doctorTpAddDocBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.doctorTpAddDocBtn.ForeColor = System.Drawing.Color.White;
            this.doctorTpAddDocBtn.Location = new System.Drawing.Point(260, 6);
            this.doctorTpAddDocBtn.Name = "doctorTpAddDocBtn";
            this.doctorTpAddDocBtn.Size = new System.Drawing.Size(46, 24);
            this.doctorTpAddDocBtn.TabIndex = 53;
            this.doctorTpAddDocBtn.Text = "Add";
            this.doctorTpAddDocBtn.UseVisualStyleBackColor = false;
            this.doctorTpAddDocBtn.Click += new System.EventHandler(this.doctorTpAddDocBtn_Click);
            // 
            // doctorTpDoctorLV
            // 
            this.doctorTpDoctorLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doctorTpDoctorLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docEmpidCol,
            this.docNameCol,
            this.docNpiCol});
            this.doctorTpDoctorLV.FullRowSelect = true;
            this.doctorTpDoctorLV.GridLines = true;
            this.doctorTpDoctorLV.HideSelection = false;
            this.doctorTpDoctorLV.Location = new System.Drawing.Point(0, 36);
            this.doctorTpDoctorLV.Name = "doctorTpDoctorLV";
            this.doctorTpDoctorLV.Size = new System.Drawing.Size(876, 451);
            this.doctorTpDoctorLV.TabIndex = 52;
            this.doctorTpDoctorLV.UseCompatibleStateImageBehavior = false;
            this.doctorTpDoctorLV.View = System.Windows.Forms.View.Details;
            // 
            // docEmpidCol
            // 
            this.docEmpidCol.Text = "ID";
            this.docEmpidCol.Width = 96;
            // 
            // docNameCol
            // 
            this.docNameCol.Text = "Doctor";
            this.docNameCol.Width = 525;
            // 
            // docNpiCol
            // 
            this.docNpiCol.Text = "NPI";
            this.docNpiCol.Width = 212;
            // 
            // criteriaTP
            // 
            this.criteriaTP.Controls.Add(this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb);
            this.criteriaTP.Controls.Add(this.criteriaTp_selectAllIncentiveProgramsBtn);
            this.criteriaTP.Controls.Add(this.criteriaTp_deselectAllIncentiveProgramsBtn);
            this.criteriaTP.Controls.Add(this.criteriaTp_programsLbl);
            this.criteriaTP.Controls.Add(this.criteriaTp_programsLv);
            this.criteriaTP.Controls.Add(this.criteriaTp_numberOfPatientsToPullNud);
            this.criteriaTP.Controls.Add(this.criteriaTp_numberOfPatientsToPullLbl);
            this.criteriaTP.Controls.Add(this.criteriaTp_selectAllMeasuresBtn);
            this.criteriaTP.Controls.Add(this.criteriaTp_deselectAllMeasures_Btn);
            this.criteriaTP.Controls.Add(this.criteriaTpEndDateDTP);
            this.criteriaTP.Controls.Add(this.criteriaTpEndDateLbl);
            this.criteriaTP.Controls.Add(this.criteriaTpStartDateLbl);
            this.criteriaTP.Controls.Add(this.criteriaTpReportingPeriodLbl);
            this.criteriaTP.Controls.Add(this.criteriaTpStartDateDTP);
            this.criteriaTP.Controls.Add(this.measuresLbl);
            this.criteriaTP.Controls.Add(this.measureTpCalculateBtn);
            this.criteriaTP.Controls.Add(this.selectedMeasuresLV);
            this.criteriaTP.Location = new System.Drawing.Point(4, 22);
            this.criteriaTP.Name = "criteriaTP";
            this.criteriaTP.Padding = new System.Windows.Forms.Padding(3);
            this.criteriaTP.Size = new System.Drawing.Size(876, 530);
            this.criteriaTP.TabIndex = 1;
            this.criteriaTP.Text = "Criteria";
            this.criteriaTP.UseVisualStyleBackColor = true;
            // 
            // ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb
            // 
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.AutoSize = true;
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Location = new System.Drawing.Point(5, 493);
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Name = "ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb";
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Size = new System.Drawing.Size(602, 17);
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.TabIndex = 26;
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.Text = "2a. Patient Electronic Access - CCD upload action ownership based on doctor assigned to closest previous medical record";
            this.ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb.UseVisualStyleBackColor = true;
            // 
            // criteriaTp_selectAllIncentiveProgramsBtn
            // 
            this.criteriaTp_selectAllIncentiveProgramsBtn.BackColor = System.Drawing.Color.Navy;
            this.criteriaTp_selectAllIncentiveProgramsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_selectAllIncentiveProgramsBtn.ForeColor = System.Drawing.Color.White;
            this.criteriaTp_selectAllIncentiveProgramsBtn.Location = new System.Drawing.Point(5, 82);
            this.criteriaTp_selectAllIncentiveProgramsBtn.Name = "criteriaTp_selectAllIncentiveProgramsBtn";
            this.criteriaTp_selectAllIncentiveProgramsBtn.Size = new System.Drawing.Size(96, 28);
            this.criteriaTp_selectAllIncentiveProgramsBtn.TabIndex = 24;
            this.criteriaTp_selectAllIncentiveProgramsBtn.Text = "Select All";
            this.criteriaTp_selectAllIncentiveProgramsBtn.UseVisualStyleBackColor = false;
            this.criteriaTp_selectAllIncentiveProgramsBtn.Click += new System.EventHandler(this.criteriaTp_selectAllIncentiveProgramsBtn_Click);
            // 
            // criteriaTp_deselectAllIncentiveProgramsBtn
            // 
            this.criteriaTp_deselectAllIncentiveProgramsBtn.BackColor = System.Drawing.Color.Navy;
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_deselectAllIncentiveProgramsBtn.ForeColor = System.Drawing.Color.White;
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Location = new System.Drawing.Point(107, 82);
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Name = "criteriaTp_deselectAllIncentiveProgramsBtn";
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Size = new System.Drawing.Size(110, 28);
            this.criteriaTp_deselectAllIncentiveProgramsBtn.TabIndex = 25;
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Text = "Deselect All";
            this.criteriaTp_deselectAllIncentiveProgramsBtn.UseVisualStyleBackColor = false;
            this.criteriaTp_deselectAllIncentiveProgramsBtn.Click += new System.EventHandler(this.criteriaTp_deselectAllIncentiveProgramsBtn_Click);
            // 
            // criteriaTp_programsLbl
            // 
            this.criteriaTp_programsLbl.AutoSize = true;
            this.criteriaTp_programsLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_programsLbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTp_programsLbl.Location = new System.Drawing.Point(10, 60);
            this.criteriaTp_programsLbl.Name = "criteriaTp_programsLbl";
            this.criteriaTp_programsLbl.Size = new System.Drawing.Size(90, 19);
            this.criteriaTp_programsLbl.TabIndex = 23;
            this.criteriaTp_programsLbl.Text = "Programs:";
            // 
            // criteriaTp_programsLv
            // 
            this.criteriaTp_programsLv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.criteriaTp_programsLv.CheckBoxes = true;
            this.criteriaTp_programsLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.criteriaTp_programNameCol});
            this.criteriaTp_programsLv.FullRowSelect = true;
            this.criteriaTp_programsLv.GridLines = true;
            this.criteriaTp_programsLv.HideSelection = false;
            this.criteriaTp_programsLv.Location = new System.Drawing.Point(0, 116);
            this.criteriaTp_programsLv.Name = "criteriaTp_programsLv";
            this.criteriaTp_programsLv.Size = new System.Drawing.Size(876, 119);
            this.criteriaTp_programsLv.TabIndex = 22;
            this.criteriaTp_programsLv.UseCompatibleStateImageBehavior = false;
            this.criteriaTp_programsLv.View = System.Windows.Forms.View.Details;
            this.criteriaTp_programsLv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.criteriaTp_programsLv_ItemChecked);
            // 
            // criteriaTp_programNameCol
            // 
            this.criteriaTp_programNameCol.Text = "Program";
            this.criteriaTp_programNameCol.Width = 842;
            // 
            // criteriaTp_numberOfPatientsToPullNud
            // 
            this.criteriaTp_numberOfPatientsToPullNud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.criteriaTp_numberOfPatientsToPullNud.Location = new System.Drawing.Point(787, 32);
            this.criteriaTp_numberOfPatientsToPullNud.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.criteriaTp_numberOfPatientsToPullNud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.criteriaTp_numberOfPatientsToPullNud.Name = "criteriaTp_numberOfPatientsToPullNud";
            this.criteriaTp_numberOfPatientsToPullNud.Size = new System.Drawing.Size(81, 20);
            this.criteriaTp_numberOfPatientsToPullNud.TabIndex = 21;
            this.criteriaTp_numberOfPatientsToPullNud.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // criteriaTp_numberOfPatientsToPullLbl
            // 
            this.criteriaTp_numberOfPatientsToPullLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.criteriaTp_numberOfPatientsToPullLbl.AutoSize = true;
            this.criteriaTp_numberOfPatientsToPullLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_numberOfPatientsToPullLbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTp_numberOfPatientsToPullLbl.Location = new System.Drawing.Point(612, 6);
            this.criteriaTp_numberOfPatientsToPullLbl.Name = "criteriaTp_numberOfPatientsToPullLbl";
            this.criteriaTp_numberOfPatientsToPullLbl.Size = new System.Drawing.Size(258, 19);
            this.criteriaTp_numberOfPatientsToPullLbl.TabIndex = 20;
            this.criteriaTp_numberOfPatientsToPullLbl.Text = "Patient Data Retrieval Increment:";
            // 
            // criteriaTp_selectAllMeasuresBtn
            // 
            this.criteriaTp_selectAllMeasuresBtn.BackColor = System.Drawing.Color.Navy;
            this.criteriaTp_selectAllMeasuresBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_selectAllMeasuresBtn.ForeColor = System.Drawing.Color.White;
            this.criteriaTp_selectAllMeasuresBtn.Location = new System.Drawing.Point(3, 265);
            this.criteriaTp_selectAllMeasuresBtn.Name = "criteriaTp_selectAllMeasuresBtn";
            this.criteriaTp_selectAllMeasuresBtn.Size = new System.Drawing.Size(96, 28);
            this.criteriaTp_selectAllMeasuresBtn.TabIndex = 13;
            this.criteriaTp_selectAllMeasuresBtn.Text = "Select All";
            this.criteriaTp_selectAllMeasuresBtn.UseVisualStyleBackColor = false;
            this.criteriaTp_selectAllMeasuresBtn.Click += new System.EventHandler(this.criteriaTpSelectAllBtn_Click);
            // 
            // criteriaTp_deselectAllMeasures_Btn
            // 
            this.criteriaTp_deselectAllMeasures_Btn.BackColor = System.Drawing.Color.Navy;
            this.criteriaTp_deselectAllMeasures_Btn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTp_deselectAllMeasures_Btn.ForeColor = System.Drawing.Color.White;
            this.criteriaTp_deselectAllMeasures_Btn.Location = new System.Drawing.Point(105, 265);
            this.criteriaTp_deselectAllMeasures_Btn.Name = "criteriaTp_deselectAllMeasures_Btn";
            this.criteriaTp_deselectAllMeasures_Btn.Size = new System.Drawing.Size(110, 28);
            this.criteriaTp_deselectAllMeasures_Btn.TabIndex = 14;
            this.criteriaTp_deselectAllMeasures_Btn.Text = "Deselect All";
            this.criteriaTp_deselectAllMeasures_Btn.UseVisualStyleBackColor = false;
            this.criteriaTp_deselectAllMeasures_Btn.Click += new System.EventHandler(this.criteriaTpDeselectAllBtn_Click);
            // 
            // criteriaTpEndDateDTP
            // 
            this.criteriaTpEndDateDTP.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.criteriaTpEndDateDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.criteriaTpEndDateDTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpEndDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.criteriaTpEndDateDTP.Location = new System.Drawing.Point(292, 30);
            this.criteriaTpEndDateDTP.Name = "criteriaTpEndDateDTP";
            this.criteriaTpEndDateDTP.Size = new System.Drawing.Size(183, 22);
            this.criteriaTpEndDateDTP.TabIndex = 12;
            // 
            // criteriaTpEndDateLbl
            // 
            this.criteriaTpEndDateLbl.AutoSize = true;
            this.criteriaTpEndDateLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpEndDateLbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTpEndDateLbl.Location = new System.Drawing.Point(256, 31);
            this.criteriaTpEndDateLbl.Name = "criteriaTpEndDateLbl";
            this.criteriaTpEndDateLbl.Size = new System.Drawing.Size(30, 19);
            this.criteriaTpEndDateLbl.TabIndex = 11;
            this.criteriaTpEndDateLbl.Text = "to:";
            // 
            // criteriaTpStartDateLbl
            // 
            this.criteriaTpStartDateLbl.AutoSize = true;
            this.criteriaTpStartDateLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpStartDateLbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTpStartDateLbl.Location = new System.Drawing.Point(8, 31);
            this.criteriaTpStartDateLbl.Name = "criteriaTpStartDateLbl";
            this.criteriaTpStartDateLbl.Size = new System.Drawing.Size(55, 19);
            this.criteriaTpStartDateLbl.TabIndex = 10;
            this.criteriaTpStartDateLbl.Text = "From:";
            // 
            // criteriaTpReportingPeriodLbl
            // 
            this.criteriaTpReportingPeriodLbl.AutoSize = true;
            this.criteriaTpReportingPeriodLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpReportingPeriodLbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTpReportingPeriodLbl.Location = new System.Drawing.Point(8, 4);
            this.criteriaTpReportingPeriodLbl.Name = "criteriaTpReportingPeriodLbl";
            this.criteriaTpReportingPeriodLbl.Size = new System.Drawing.Size(145, 19);
            this.criteriaTpReportingPeriodLbl.TabIndex = 9;
            this.criteriaTpReportingPeriodLbl.Text = "Reporting Period:";
            // 
            // criteriaTpStartDateDTP
            // 
            this.criteriaTpStartDateDTP.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.criteriaTpStartDateDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.criteriaTpStartDateDTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpStartDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.criteriaTpStartDateDTP.Location = new System.Drawing.Point(65, 30);
            this.criteriaTpStartDateDTP.Name = "criteriaTpStartDateDTP";
            this.criteriaTpStartDateDTP.Size = new System.Drawing.Size(183, 22);
            this.criteriaTpStartDateDTP.TabIndex = 8;
            // 
            // measuresLbl
            // 
            this.measuresLbl.AutoSize = true;
            this.measuresLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.measuresLbl.ForeColor = System.Drawing.Color.Navy;
            this.measuresLbl.Location = new System.Drawing.Point(8, 243);
            this.measuresLbl.Name = "measuresLbl";
            this.measuresLbl.Size = new System.Drawing.Size(89, 19);
            this.measuresLbl.TabIndex = 7;
            this.measuresLbl.Text = "Measures:";
            // 
            // measureTpCalculateBtn
            // 
            this.measureTpCalculateBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.measureTpCalculateBtn.BackColor = System.Drawing.Color.Navy;
            this.measureTpCalculateBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.measureTpCalculateBtn.ForeColor = System.Drawing.Color.White;
            this.measureTpCalculateBtn.Location = new System.Drawing.Point(773, 493);
            this.measureTpCalculateBtn.Name = "measureTpCalculateBtn";
            this.measureTpCalculateBtn.Size = new System.Drawing.Size(97, 30);
            this.measureTpCalculateBtn.TabIndex = 6;
            this.measureTpCalculateBtn.Text = "Calculate";
            this.measureTpCalculateBtn.UseVisualStyleBackColor = false;
            this.measureTpCalculateBtn.Click += new System.EventHandler(this.measureTpCalculateBtn_Click);
            // 
            // selectedMeasuresLV
            // 
            this.selectedMeasuresLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedMeasuresLV.CheckBoxes = true;
            this.selectedMeasuresLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.measureCol,
            this.supportIncentiveProgramsCol});
            this.selectedMeasuresLV.FullRowSelect = true;
            this.selectedMeasuresLV.GridLines = true;
            this.selectedMeasuresLV.HideSelection = false;
            this.selectedMeasuresLV.Location = new System.Drawing.Point(0, 299);
            this.selectedMeasuresLV.Name = "selectedMeasuresLV";
            this.selectedMeasuresLV.Size = new System.Drawing.Size(876, 188);
            this.selectedMeasuresLV.TabIndex = 3;
            this.selectedMeasuresLV.UseCompatibleStateImageBehavior = false;
            this.selectedMeasuresLV.View = System.Windows.Forms.View.Details;
            this.selectedMeasuresLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.selectedMeasuresLV_ItemChecked);
            // 
            // measureCol
            // 
            this.measureCol.Text = "Measure";
            this.measureCol.Width = 400;
            // 
            // supportIncentiveProgramsCol
            // 
            this.supportIncentiveProgramsCol.Text = "Supporting Incentive Programs";
            this.supportIncentiveProgramsCol.Width = 443;
            // 
            // resultTP
            // 
            this.resultTP.Controls.Add(this.resultTC);
            this.resultTP.Location = new System.Drawing.Point(4, 22);
            this.resultTP.Name = "resultTP";
            this.resultTP.Size = new System.Drawing.Size(876, 530);
            this.resultTP.TabIndex = 2;
            this.resultTP.Text = "Results";
            this.resultTP.UseVisualStyleBackColor = true;
            // 
            // resultTC
            // 
            this.resultTC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTC.Controls.Add(this.allPatientsTP);
            this.resultTC.Location = new System.Drawing.Point(0, 1);
            this.resultTC.Name = "resultTC";
            this.resultTC.SelectedIndex = 0;
            this.resultTC.Size = new System.Drawing.Size(873, 526);
            this.resultTC.TabIndex = 0;
            // 
            // allPatientsTP
            // 
            this.allPatientsTP.Controls.Add(this.muReport_lbl);
            this.allPatientsTP.Controls.Add(this.criteriaTpReportingPeriod_2_lbl);
            this.allPatientsTP.Controls.Add(this.resultTp_allPatientsTp_printReportBtn);
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpStandardResultLV);
            this.allPatientsTP.Location = new System.Drawing.Point(4, 22);
            this.allPatientsTP.Name = "allPatientsTP";
            this.allPatientsTP.Padding = new System.Windows.Forms.Padding(3);
            this.allPatientsTP.Size = new System.Drawing.Size(865, 500);
            this.allPatientsTP.TabIndex = 0;
            this.allPatientsTP.Text = "All Patients";
            this.allPatientsTP.UseVisualStyleBackColor = true;
            // 
            // criteriaTpReportingPeriod_2_lbl
            // 
            this.criteriaTpReportingPeriod_2_lbl.AutoSize = true;
            this.criteriaTpReportingPeriod_2_lbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.criteriaTpReportingPeriod_2_lbl.ForeColor = System.Drawing.Color.Navy;
            this.criteriaTpReportingPeriod_2_lbl.Location = new System.Drawing.Point(6, 32);
            this.criteriaTpReportingPeriod_2_lbl.Name = "criteriaTpReportingPeriod_2_lbl";
            this.criteriaTpReportingPeriod_2_lbl.Size = new System.Drawing.Size(145, 19);
            this.criteriaTpReportingPeriod_2_lbl.TabIndex = 17;
            this.criteriaTpReportingPeriod_2_lbl.Text = "Reporting Period:";
            // 
            // resultTp_allPatientsTp_printReportBtn
            // 
            this.resultTp_allPatientsTp_printReportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTp_allPatientsTp_printReportBtn.BackColor = System.Drawing.Color.Navy;
            this.resultTp_allPatientsTp_printReportBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultTp_allPatientsTp_printReportBtn.ForeColor = System.Drawing.Color.White;
            this.resultTp_allPatientsTp_printReportBtn.Location = new System.Drawing.Point(729, 463);
            this.resultTp_allPatientsTp_printReportBtn.Name = "resultTp_allPatientsTp_printReportBtn";
            this.resultTp_allPatientsTp_printReportBtn.Size = new System.Drawing.Size(130, 30);
            this.resultTp_allPatientsTp_printReportBtn.TabIndex = 7;
            this.resultTp_allPatientsTp_printReportBtn.Text = "Print Report";
            this.resultTp_allPatientsTp_printReportBtn.UseVisualStyleBackColor = false;
            this.resultTp_allPatientsTp_printReportBtn.Click += new System.EventHandler(this.resultTp_allPatientsTp_printReportBtn_Click);
            // 
            // resultTpAllPatientsTpStandardResultLV
            // 
            this.resultTpAllPatientsTpStandardResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTpAllPatientsTpStandardResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.resultTpAllPatientsTpStandardResultLvStatCol,
            this.resultTpAllPatientsTpStandardResultLvValueCol});
            this.resultTpAllPatientsTpStandardResultLV.FullRowSelect = true;
            this.resultTpAllPatientsTpStandardResultLV.GridLines = true;
            this.resultTpAllPatientsTpStandardResultLV.HideSelection = false;
            this.resultTpAllPatientsTpStandardResultLV.Location = new System.Drawing.Point(1, 62);
            this.resultTpAllPatientsTpStandardResultLV.Name = "resultTpAllPatientsTpStandardResultLV";
            this.resultTpAllPatientsTpStandardResultLV.Size = new System.Drawing.Size(863, 395);
            this.resultTpAllPatientsTpStandardResultLV.TabIndex = 4;
            this.resultTpAllPatientsTpStandardResultLV.UseCompatibleStateImageBehavior = false;
            this.resultTpAllPatientsTpStandardResultLV.View = System.Windows.Forms.View.Details;
            this.resultTpAllPatientsTpStandardResultLV.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.resultTpAllPatientsTpStandardResultLV_MouseDoubleClick);
            // 
            // resultTpAllPatientsTpStandardResultLvStatCol
            // 
            this.resultTpAllPatientsTpStandardResultLvStatCol.Text = "Stat";
            this.resultTpAllPatientsTpStandardResultLvStatCol.Width = 218;
            // 
            // resultTpAllPatientsTpStandardResultLvValueCol
            // 
            this.resultTpAllPatientsTpStandardResultLvValueCol.Text = "Value";
            this.resultTpAllPatientsTpStandardResultLvValueCol.Width = 609;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(884, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.muMeasuresDocMI});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // muMeasuresDocMI
            // 
            this.muMeasuresDocMI.Name = "muMeasuresDocMI";
            this.muMeasuresDocMI.Size = new System.Drawing.Size(300, 22);
            this.muMeasuresDocMI.Text = "MU Measures (MIPS/AOA) Documentation";
            this.muMeasuresDocMI.Click += new System.EventHandler(this.muMeasuresDocMI_Click);
            // 
            // muReport_lbl
            // 
            this.muReport_lbl.AutoSize = true;
            this.muReport_lbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.muReport_lbl.ForeColor = System.Drawing.Color.Navy;
            this.muReport_lbl.Location = new System.Drawing.Point(6, 6);
            this.muReport_lbl.Name = "muReport_lbl";
            this.muReport_lbl.Size = new System.Drawing.Size(183, 19);
            this.muReport_lbl.TabIndex = 18;
            this.muReport_lbl.Text = "Meaningful Use Report";
            // 
            // repPage_MU_2018
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(884, 611);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 650);
            this.Name = "repPage_MU_2018";
            this.Text = "Meaningful Use Report";
            this.tc.ResumeLayout(false);
            this.patientTP.ResumeLayout(false);
            this.patientTP.PerformLayout();
            this.locationTP.ResumeLayout(false);
            this.locationTP.PerformLayout();
            this.doctorTP.ResumeLayout(false);
            this.doctorTP.PerformLayout();
            this.criteriaTP.ResumeLayout(false);
            this.criteriaTP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaTp_numberOfPatientsToPullNud)).EndInit();
            this.resultTP.ResumeLayout(false);
            this.resultTC.ResumeLayout(false);
            this.allPatientsTP.ResumeLayout(false);
            this.allPatientsTP.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TabControl tc;
        private System.Windows.Forms.TabPage patientTP;
        private normeto.libs.NORMETOListView selectedPatientsLV;
        private System.Windows.Forms.RadioButton selectedPatientsRadBtn;
        private System.Windows.Forms.RadioButton allPatientsRadBtn;
        private System.Windows.Forms.TabPage criteriaTP;
        private System.Windows.Forms.Label patTpOrLbl;
        private System.Windows.Forms.Button patTpNextBtn;
        private System.Windows.Forms.Button addPatientBtn;
        private System.Windows.Forms.ColumnHeader acctidCol;
        private System.Windows.Forms.ColumnHeader nameCol;
        private System.Windows.Forms.ColumnHeader dobCol;
        private System.Windows.Forms.Label measuresLbl;
        private System.Windows.Forms.Button measureTpCalculateBtn;
        private normeto.libs.NORMETOListView selectedMeasuresLV;
        private System.Windows.Forms.ColumnHeader measureCol;
        private System.Windows.Forms.DateTimePicker criteriaTpEndDateDTP;
        private System.Windows.Forms.Label criteriaTpEndDateLbl;
        private System.Windows.Forms.Label criteriaTpStartDateLbl;
        private System.Windows.Forms.Label criteriaTpReportingPeriodLbl;
        private System.Windows.Forms.DateTimePicker criteriaTpStartDateDTP;
        private System.Windows.Forms.TabPage resultTP;
        private System.Windows.Forms.TabControl resultTC;
        private System.Windows.Forms.TabPage allPatientsTP;
        private normeto.libs.NORMETOListView resultTpAllPatientsTpStandardResultLV;
        private System.Windows.Forms.Button criteriaTp_selectAllMeasuresBtn;
        private System.Windows.Forms.Button criteriaTp_deselectAllMeasures_Btn;
        private System.Windows.Forms.ColumnHeader resultTpAllPatientsTpStandardResultLvStatCol;
        private System.Windows.Forms.ColumnHeader resultTpAllPatientsTpStandardResultLvValueCol;
        private System.Windows.Forms.ColumnHeader genderCol;
        private System.Windows.Forms.Button clearPatientsBtn;
        private System.Windows.Forms.TabPage doctorTP;
        private System.Windows.Forms.Label doctorTpDoctorLbl;
        private System.Windows.Forms.Button doctorTpRemoveAllDocsBtn;
        private System.Windows.Forms.Button doctorTpAddAllDocsBtn;
        private System.Windows.Forms.Button doctorTpRemoveDocBtn;
        private System.Windows.Forms.ComboBox doctorTpDoctorCmbBx;
        private System.Windows.Forms.Button doctorTpAddDocBtn;
        private normeto.libs.NORMETOListView doctorTpDoctorLV;
        private System.Windows.Forms.ColumnHeader docNameCol;
        private System.Windows.Forms.ColumnHeader docNpiCol;
        private System.Windows.Forms.Button doctorTpNextBtn;
        private System.Windows.Forms.NumericUpDown criteriaTp_numberOfPatientsToPullNud;
        private System.Windows.Forms.Label criteriaTp_numberOfPatientsToPullLbl;
        private System.Windows.Forms.TabPage locationTP;
        private System.Windows.Forms.Button locationTp_nextBtn;
        private System.Windows.Forms.Label locationTp_locationLbl;
        private System.Windows.Forms.Button locationTp_removeAllLocationsBtn;
        private System.Windows.Forms.Button locationTp_addAllLocationsBtn;
        private System.Windows.Forms.Button locationTp_removeLocationBtn;
        private System.Windows.Forms.ComboBox locationTp_locationCmbBx;
        private System.Windows.Forms.Button locationTp_addLocationBtn;
        private normeto.libs.NORMETOListView locationTp_locationLv;
        private System.Windows.Forms.ColumnHeader locationTp_locidCol;
        private System.Windows.Forms.ColumnHeader locationTp_locationNameCol;
        private System.Windows.Forms.ColumnHeader locationTp_locationTinCol;
        private System.Windows.Forms.Button criteriaTp_selectAllIncentiveProgramsBtn;
        private System.Windows.Forms.Button criteriaTp_deselectAllIncentiveProgramsBtn;
        private System.Windows.Forms.Label criteriaTp_programsLbl;
        private normeto.libs.NORMETOListView criteriaTp_programsLv;
        private System.Windows.Forms.ColumnHeader criteriaTp_programNameCol;
        private System.Windows.Forms.ColumnHeader supportIncentiveProgramsCol;
        private System.Windows.Forms.ColumnHeader docEmpidCol;
        private System.Windows.Forms.Button resultTp_allPatientsTp_printReportBtn;
        private System.Windows.Forms.CheckBox includeTestPatientsCB;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem muMeasuresDocMI;
        private System.Windows.Forms.CheckBox includeMedicalRecordsWithIgnoreMuCb;
        private System.Windows.Forms.CheckBox ccdUploadActionOwnerBasedOnDocInClosestPrevMedrec_cb;
        private System.Windows.Forms.Label criteriaTpReportingPeriod_2_lbl;
        private System.Windows.Forms.Label muReport_lbl;
    }
}
