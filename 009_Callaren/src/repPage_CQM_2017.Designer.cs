namespace Callaren
{
    partial class repPage_CQM_2017
    {
        /// <summary>
        /// Opens the CQM report on the company of the signed-in location, with every doctor to
        /// choose from and the current calendar year as the reporting period.
        /// </summary>
        public repPage_CQM_2017()
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();
            this.FormClosing += this_FormClosing;
            this.locid = normeto.libs.NORMETOAdmin.Admin.locid;
            this.comp = normeto.libs.NORMETOAdmin.Admin.getComp();
            this.selectableStatTypArr = new normeto.libs.CQM.EnumTypes_CQM.StatsType[] {
                normeto.libs.CQM.EnumTypes_CQM.StatsType.Gender, normeto.libs.CQM.EnumTypes_CQM.StatsType.Race, normeto.libs.CQM.EnumTypes_CQM.StatsType.Ethnicity,
                normeto.libs.CQM.EnumTypes_CQM.StatsType.ZipCode, normeto.libs.CQM.EnumTypes_CQM.StatsType.Payer };

            allPatientsRadBtn_CheckedChanged(null, null);

            allDocEmpNameSortedList = normeto.opti.utilities.ValneVo.getNewList<normeto.libs.Employee>(new System.Collections.Generic.List<normeto.libs.Employee>(normeto.libs.NORMETOAdmin.Admin.getAllEmps(true, false)));
            normeto.opti.utilities.ValneVo.Sort<normeto.libs.Employee>(ref allDocEmpNameSortedList, normeto.libs.Employee.CompareLastName());
            allDocEmpIdSortedList = normeto.opti.utilities.ValneVo.getNewList<normeto.libs.Employee>(allDocEmpNameSortedList);
            normeto.opti.utilities.ValneVo.Sort<normeto.libs.Employee>(ref allDocEmpIdSortedList, normeto.libs.Employee.CompareEmpid());
            allDocEmpDT = normeto.libs.Employee.getDT(allDocEmpNameSortedList, true, "None");
            doctorTpDoctorCmbBx.DataSource = allDocEmpDT;
            doctorTpDoctorCmbBx.DisplayMember = "EmpName";
            doctorTpDoctorCmbBx.ValueMember = "Empid";
            if (doctorTpDoctorCmbBx.Items.Count > 0) doctorTpDoctorCmbBx.SelectedIndex = 0;
            doctorTpNpiGroupRadBtn_CheckedChanged(true, null);
            doctorTpTinGroupRadBtn_CheckedChanged(true, null);

            System.DateTime now = normeto.libs.NORMETOClock.getNow();
            criteriaTpStartDateDTP.Value = new System.DateTime(now.Year, 1, 1, 0, 0, 0, 0);
            criteriaTpEndDateDTP.Value = new System.DateTime(now.Year, 12, 31, 23, 59, 59, 999);

            cqmStandardAndVersionDT = normeto.libs.CQM.EnumTypes_CQM.getCqmStandardAndVersionDataTable();
            criteriaTpStandardCmbBx.DataSource = cqmStandardAndVersionDT;
            criteriaTpStandardCmbBx.DisplayMember = "EnumDesc";
            criteriaTpStandardCmbBx.ValueMember = "EnumObj";
            criteriaTpStandardCmbBx.SelectedValueChanged += criteriaTpStandardCmbBx_SelectedValueChanged;
            criteriaTpVersionCmbBx.DisplayMember = "EnumDesc";
            criteriaTpVersionCmbBx.ValueMember = "EnumObj";
            if (criteriaTpStandardCmbBx.Items.Count > 0) criteriaTpStandardCmbBx_SelectedValueChanged(null, null);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tc = new System.Windows.Forms.TabControl();
            this.patientTP = new System.Windows.Forms.TabPage();
            this.selectedPatientsLV = new normeto.libs.NORMETOListView();
            this.selectedPatientsRadBtn = new System.Windows.Forms.RadioButton();
            this.allPatientsRadBtn = new System.Windows.Forms.RadioButton();
            this.criteriaTP = new System.Windows.Forms.TabPage();
            this.patTpOrLbl = new System.Windows.Forms.Label();
            this.patTpNextBtn = new System.Windows.Forms.Button();
            this.importPatientsBtn = new System.Windows.Forms.Button();
            this.addPatientBtn = new System.Windows.Forms.Button();
            this.acctidCol = new System.Windows.Forms.ColumnHeader();
            this.nameCol = new System.Windows.Forms.ColumnHeader();
            this.dobCol = new System.Windows.Forms.ColumnHeader();
            this.measuresLbl = new System.Windows.Forms.Label();
            this.measureTpCalculateBtn = new System.Windows.Forms.Button();
            this.selectedMeasuresLV = new normeto.libs.NORMETOListView();
            this.numberCol = new System.Windows.Forms.ColumnHeader();
            this.versionCol = new System.Windows.Forms.ColumnHeader();
            this.descCol = new System.Windows.Forms.ColumnHeader();
            this.criteriaTpEndDateDTP = new System.Windows.Forms.DateTimePicker();
            this.criteriaTpEndDateLbl = new System.Windows.Forms.Label();
            this.criteriaTpStartDateLbl = new System.Windows.Forms.Label();
            this.criteriaTpReportingPeriodLbl = new System.Windows.Forms.Label();
            this.criteriaTpStartDateDTP = new System.Windows.Forms.DateTimePicker();
            this.resultTP = new System.Windows.Forms.TabPage();
            this.resultTC = new System.Windows.Forms.TabControl();
            this.allPatientsTP = new System.Windows.Forms.TabPage();
            this.individualPatientTP = new System.Windows.Forms.TabPage();
            this.resultTpAllPatientsTpExportQrdaCat3Btn = new System.Windows.Forms.Button();
            this.resultTpAllPatientsTpExportQrdaCat1Btn = new System.Windows.Forms.Button();
            this.resultTpAllPatientsTpStandardResultLV = new normeto.libs.NORMETOListView();
            this.resultTpIndividualPatientTpResultLV = new normeto.libs.NORMETOListView();
            this.resultTpIndividualPatientTpPatientLbl = new System.Windows.Forms.Label();
            this.resultTpIndividualPatientTpPatientCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpIndividualPatientTpExportQrdaCat1Btn = new System.Windows.Forms.Button();
            this.typeCol = new System.Windows.Forms.ColumnHeader();
            this.criteriaTpSelectAllBtn = new System.Windows.Forms.Button();
            this.criteriaTpDeselectAllBtn = new System.Windows.Forms.Button();
            this.resultTpAllPatientsTpMeasureLbl = new System.Windows.Forms.Label();
            this.resultTpAllPatientsTpMeasureCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpAllPatientsTpStandardLbl = new System.Windows.Forms.Label();
            this.resultTpAllPatientsTpStandardCmbBx2 = new System.Windows.Forms.ComboBox();
            this.resultTpIndividualPatientTpMeasureLbl = new System.Windows.Forms.Label();
            this.resultTpIndividualPatientTpMeasureCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpIndividualPatientTpStandardLbl = new System.Windows.Forms.Label();
            this.resultTpIndividualPatientTpStandardCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpIndividualPatientTpPopulationLbl = new System.Windows.Forms.Label();
            this.resultTpIndividualPatientTpPopulationCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpAllPatientsTpSplitCont = new System.Windows.Forms.SplitContainer();
            this.resultTpAllPatientsTpSplitContSub = new System.Windows.Forms.SplitContainer();
            this.resultTpAllPatientsTpMeasureResultLV = new normeto.libs.NORMETOListView();
            this.resultTpAllPatientsTpPortionLbl = new System.Windows.Forms.Label();
            this.resultTpAllPatientsTpPortionCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpAllPatientsTpPopulationLbl = new System.Windows.Forms.Label();
            this.resultTpAllPatientsTpPopulationCmbBx = new System.Windows.Forms.ComboBox();
            this.resultTpAllPatientsTpPortionResultLV = new normeto.libs.NORMETOListView();
            this.resultTpAllPatientsTpStandardResultLvStatCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpStandardResultLvValueCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpMeasureResultLvStatCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpMeasureResultLvValueCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpPortionResultLvStatCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpAllPatientsTpPortionResultLvValueCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpIndividualPatientTpResultLvStatCol = new System.Windows.Forms.ColumnHeader();
            this.resultTpIndividualPatientTpResultLvValueCol = new System.Windows.Forms.ColumnHeader();
            this.genderCol = new System.Windows.Forms.ColumnHeader();
            this.clearPatientsBtn = new System.Windows.Forms.Button();
            this.criteriaTpVersionLbl = new System.Windows.Forms.Label();
            this.criteriaTpVersionCmbBx = new System.Windows.Forms.ComboBox();
            this.criteriaTpStandardLbl = new System.Windows.Forms.Label();
            this.criteriaTpStandardCmbBx = new System.Windows.Forms.ComboBox();
            this.doctorTP = new System.Windows.Forms.TabPage();
            this.doctorTpMipsPanel = new normeto.libs.NORMETOPanel();
            this.doctorTpMipsIndividualRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpMipsGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpMipsNoneRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpTinPanel = new normeto.libs.NORMETOPanel();
            this.doctorTpTinGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpTinMainDocRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpTinCustomRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpNpiPanel = new normeto.libs.NORMETOPanel();
            this.doctorTpNpiGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpNpiMainDocRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpNpiCustomRadBtn = new System.Windows.Forms.RadioButton();
            this.doctorTpMipsSubmissionTypeLbl = new System.Windows.Forms.Label();
            this.doctorTpSetDocMainBtn = new System.Windows.Forms.Button();
            this.doctorTpTinTB = new normeto.libs.NORMETOTextBox();
            this.doctorTpTinLbl = new System.Windows.Forms.Label();
            this.doctorTpNpiTB = new normeto.libs.NORMETOTextBox();
            this.doctorTpNpiLbl = new System.Windows.Forms.Label();
            this.doctorTpDoctorLbl = new System.Windows.Forms.Label();
            this.doctorTpRemoveAllDocsBtn = new System.Windows.Forms.Button();
            this.doctorTpAddAllDocsBtn = new System.Windows.Forms.Button();
            this.doctorTpRemoveDocBtn = new System.Windows.Forms.Button();
            this.doctorTpDoctorCmbBx = new System.Windows.Forms.ComboBox();
            this.doctorTpAddDocBtn = new System.Windows.Forms.Button();
            this.doctorTpDoctorLV = new normeto.libs.NORMETOListView();
            this.docNameCol = new System.Windows.Forms.ColumnHeader();
            this.docNpiCol = new System.Windows.Forms.ColumnHeader();
            this.docTinCol = new System.Windows.Forms.ColumnHeader();
            this.mainDocCol = new System.Windows.Forms.ColumnHeader();
            this.doctorTpNextBtn = new System.Windows.Forms.Button();
            this.doctorTpIncludeRecsWhereDocNotSetCB = new System.Windows.Forms.CheckBox();
            this.doctorTpAndIgnoreDocSetForPatCB = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cqmDocMI = new System.Windows.Forms.ToolStripMenuItem();
            this.criteriaTp_numberOfPatientsToPullNud = new System.Windows.Forms.NumericUpDown();
            this.criteriaTp_numberOfPatientsToPullLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.includeTestPatientsCB = new System.Windows.Forms.CheckBox();
            this.results_allPat_includeDemogStatsPayerCB = new System.Windows.Forms.CheckBox();
            this.results_allPat_includeDemogStatsZipCB = new System.Windows.Forms.CheckBox();
            this.results_allPat_includeDemogStatsEthnicityCB = new System.Windows.Forms.CheckBox();
            this.results_allPat_includeDemogStatsRaceCB = new System.Windows.Forms.CheckBox();
            this.includeDemogStatsLbl = new System.Windows.Forms.Label();
            this.results_allPat_includeDemogStatsSexCB = new System.Windows.Forms.CheckBox();
            this.includeMedicalRecordsWithIgnoreMuCb = new System.Windows.Forms.CheckBox();
            this.summaryTP = new System.Windows.Forms.TabPage();
            this.printReportBtn = new System.Windows.Forms.Button();
            this.summaryLV = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.results_summary_refresh_btn = new System.Windows.Forms.Button();
            this.results_summary_payer_cb = new System.Windows.Forms.CheckBox();
            this.results_summary_zip_cb = new System.Windows.Forms.CheckBox();
            this.results_summary_ethnicity_cb = new System.Windows.Forms.CheckBox();
            this.results_summary_race_cb = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.results_summary_sex_cb = new System.Windows.Forms.CheckBox();
            this.oncCertifiedCol = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.resultTpAllPatientsTpSplitCont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultTpAllPatientsTpSplitContSub)).BeginInit();
            this.tc.SuspendLayout();
            this.patientTP.SuspendLayout();
            this.criteriaTP.SuspendLayout();
            this.resultTP.SuspendLayout();
            this.resultTC.SuspendLayout();
            this.allPatientsTP.SuspendLayout();
            this.individualPatientTP.SuspendLayout();
            this.resultTpAllPatientsTpSplitCont.SuspendLayout();
            this.resultTpAllPatientsTpSplitContSub.SuspendLayout();
            this.doctorTP.SuspendLayout();
            this.doctorTpMipsPanel.SuspendLayout();
            this.doctorTpTinPanel.SuspendLayout();
            this.doctorTpNpiPanel.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.summaryTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // allPatientsRadBtn
            // 
            this.allPatientsRadBtn.Name = "allPatientsRadBtn";
            this.allPatientsRadBtn.Location = new System.Drawing.Point(10, 13);
            this.allPatientsRadBtn.AutoSize = true;
            this.allPatientsRadBtn.Text = "All Patients";
            this.patientTP.Controls.Add(this.allPatientsRadBtn);
            // 
            // includeTestPatientsCB
            // 
            this.includeTestPatientsCB.Name = "includeTestPatientsCB";
            this.includeTestPatientsCB.Location = new System.Drawing.Point(144, 13);
            this.includeTestPatientsCB.AutoSize = true;
            this.includeTestPatientsCB.Text = "Include Test Patients";
            this.patientTP.Controls.Add(this.includeTestPatientsCB);
            // 
            // patTpOrLbl
            // 
            this.patTpOrLbl.Name = "patTpOrLbl";
            this.patTpOrLbl.Location = new System.Drawing.Point(10, 43);
            this.patTpOrLbl.AutoSize = true;
            this.patTpOrLbl.Text = "OR";
            this.patientTP.Controls.Add(this.patTpOrLbl);
            // 
            // selectedPatientsRadBtn
            // 
            this.selectedPatientsRadBtn.Name = "selectedPatientsRadBtn";
            this.selectedPatientsRadBtn.Location = new System.Drawing.Point(10, 73);
            this.selectedPatientsRadBtn.AutoSize = true;
            this.selectedPatientsRadBtn.Text = "Selected Patients";
            this.patientTP.Controls.Add(this.selectedPatientsRadBtn);
            // 
            // addPatientBtn
            // 
            this.addPatientBtn.Name = "addPatientBtn";
            this.addPatientBtn.Location = new System.Drawing.Point(184, 70);
            this.addPatientBtn.Size = new System.Drawing.Size(110, 26);
            this.addPatientBtn.Text = "Add Patient";
            this.patientTP.Controls.Add(this.addPatientBtn);
            // 
            // importPatientsBtn
            // 
            this.importPatientsBtn.Name = "importPatientsBtn";
            this.importPatientsBtn.Location = new System.Drawing.Point(302, 70);
            this.importPatientsBtn.Size = new System.Drawing.Size(110, 26);
            this.importPatientsBtn.Text = "Import Patients";
            this.patientTP.Controls.Add(this.importPatientsBtn);
            // 
            // clearPatientsBtn
            // 
            this.clearPatientsBtn.Name = "clearPatientsBtn";
            this.clearPatientsBtn.Location = new System.Drawing.Point(420, 70);
            this.clearPatientsBtn.Size = new System.Drawing.Size(110, 26);
            this.clearPatientsBtn.Text = "Clear Patients";
            this.patientTP.Controls.Add(this.clearPatientsBtn);
            // 
            // includeMedicalRecordsWithIgnoreMuCb
            // 
            this.includeMedicalRecordsWithIgnoreMuCb.Name = "includeMedicalRecordsWithIgnoreMuCb";
            this.includeMedicalRecordsWithIgnoreMuCb.Location = new System.Drawing.Point(10, 103);
            this.includeMedicalRecordsWithIgnoreMuCb.AutoSize = true;
            this.includeMedicalRecordsWithIgnoreMuCb.Text = "Include Medical Records Marked To Ignore For MU";
            this.patientTP.Controls.Add(this.includeMedicalRecordsWithIgnoreMuCb);
            // 
            // selectedPatientsLV
            // 
            this.selectedPatientsLV.Name = "selectedPatientsLV";
            this.selectedPatientsLV.Location = new System.Drawing.Point(10, 130);
            this.selectedPatientsLV.Size = new System.Drawing.Size(920, 380);
            this.selectedPatientsLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedPatientsLV.View = System.Windows.Forms.View.Details;
            this.selectedPatientsLV.FullRowSelect = true;
            this.selectedPatientsLV.HideSelection = false;
            this.selectedPatientsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.acctidCol, this.nameCol, this.genderCol, this.dobCol });
            this.patientTP.Controls.Add(this.selectedPatientsLV);
            // 
            // patTpNextBtn
            // 
            this.patTpNextBtn.Name = "patTpNextBtn";
            this.patTpNextBtn.Location = new System.Drawing.Point(10, 518);
            this.patTpNextBtn.Size = new System.Drawing.Size(110, 26);
            this.patTpNextBtn.Text = "Next";
            this.patientTP.Controls.Add(this.patTpNextBtn);
            // 
            // doctorTpDoctorLbl
            // 
            this.doctorTpDoctorLbl.Name = "doctorTpDoctorLbl";
            this.doctorTpDoctorLbl.Location = new System.Drawing.Point(10, 13);
            this.doctorTpDoctorLbl.AutoSize = true;
            this.doctorTpDoctorLbl.Text = "Doctor:";
            this.doctorTP.Controls.Add(this.doctorTpDoctorLbl);
            // 
            // doctorTpDoctorCmbBx
            // 
            this.doctorTpDoctorCmbBx.Name = "doctorTpDoctorCmbBx";
            this.doctorTpDoctorCmbBx.Location = new System.Drawing.Point(104, 10);
            this.doctorTpDoctorCmbBx.Size = new System.Drawing.Size(200, 24);
            this.doctorTpDoctorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.doctorTP.Controls.Add(this.doctorTpDoctorCmbBx);
            // 
            // doctorTpAddDocBtn
            // 
            this.doctorTpAddDocBtn.Name = "doctorTpAddDocBtn";
            this.doctorTpAddDocBtn.Location = new System.Drawing.Point(312, 10);
            this.doctorTpAddDocBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpAddDocBtn.Text = "Add";
            this.doctorTP.Controls.Add(this.doctorTpAddDocBtn);
            // 
            // doctorTpRemoveDocBtn
            // 
            this.doctorTpRemoveDocBtn.Name = "doctorTpRemoveDocBtn";
            this.doctorTpRemoveDocBtn.Location = new System.Drawing.Point(430, 10);
            this.doctorTpRemoveDocBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpRemoveDocBtn.Text = "Remove";
            this.doctorTP.Controls.Add(this.doctorTpRemoveDocBtn);
            // 
            // doctorTpAddAllDocsBtn
            // 
            this.doctorTpAddAllDocsBtn.Name = "doctorTpAddAllDocsBtn";
            this.doctorTpAddAllDocsBtn.Location = new System.Drawing.Point(548, 10);
            this.doctorTpAddAllDocsBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpAddAllDocsBtn.Text = "Add All";
            this.doctorTP.Controls.Add(this.doctorTpAddAllDocsBtn);
            // 
            // doctorTpRemoveAllDocsBtn
            // 
            this.doctorTpRemoveAllDocsBtn.Name = "doctorTpRemoveAllDocsBtn";
            this.doctorTpRemoveAllDocsBtn.Location = new System.Drawing.Point(666, 10);
            this.doctorTpRemoveAllDocsBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpRemoveAllDocsBtn.Text = "Remove All";
            this.doctorTP.Controls.Add(this.doctorTpRemoveAllDocsBtn);
            // 
            // doctorTpSetDocMainBtn
            // 
            this.doctorTpSetDocMainBtn.Name = "doctorTpSetDocMainBtn";
            this.doctorTpSetDocMainBtn.Location = new System.Drawing.Point(784, 10);
            this.doctorTpSetDocMainBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpSetDocMainBtn.Text = "Set Main Doctor";
            this.doctorTP.Controls.Add(this.doctorTpSetDocMainBtn);
            // 
            // doctorTpDoctorLV
            // 
            this.doctorTpDoctorLV.Name = "doctorTpDoctorLV";
            this.doctorTpDoctorLV.Location = new System.Drawing.Point(10, 40);
            this.doctorTpDoctorLV.Size = new System.Drawing.Size(920, 250);
            this.doctorTpDoctorLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.doctorTpDoctorLV.View = System.Windows.Forms.View.Details;
            this.doctorTpDoctorLV.FullRowSelect = true;
            this.doctorTpDoctorLV.HideSelection = false;
            this.doctorTpDoctorLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.docNameCol, this.docNpiCol, this.docTinCol, this.mainDocCol });
            this.doctorTP.Controls.Add(this.doctorTpDoctorLV);
            // 
            // doctorTpMipsSubmissionTypeLbl
            // 
            this.doctorTpMipsSubmissionTypeLbl.Name = "doctorTpMipsSubmissionTypeLbl";
            this.doctorTpMipsSubmissionTypeLbl.Location = new System.Drawing.Point(10, 301);
            this.doctorTpMipsSubmissionTypeLbl.AutoSize = true;
            this.doctorTpMipsSubmissionTypeLbl.Text = "MIPS Submission Type:";
            this.doctorTP.Controls.Add(this.doctorTpMipsSubmissionTypeLbl);
            // 
            // doctorTpMipsPanel
            // 
            this.doctorTpMipsPanel.Name = "doctorTpMipsPanel";
            this.doctorTpMipsPanel.Location = new System.Drawing.Point(216, 298);
            this.doctorTpMipsPanel.Size = new System.Drawing.Size(320, 28);
            this.doctorTP.Controls.Add(this.doctorTpMipsPanel);
            // 
            // doctorTpNpiLbl
            // 
            this.doctorTpNpiLbl.Name = "doctorTpNpiLbl";
            this.doctorTpNpiLbl.Location = new System.Drawing.Point(10, 331);
            this.doctorTpNpiLbl.AutoSize = true;
            this.doctorTpNpiLbl.Text = "NPI:";
            this.doctorTP.Controls.Add(this.doctorTpNpiLbl);
            // 
            // doctorTpNpiPanel
            // 
            this.doctorTpNpiPanel.Name = "doctorTpNpiPanel";
            this.doctorTpNpiPanel.Location = new System.Drawing.Point(80, 328);
            this.doctorTpNpiPanel.Size = new System.Drawing.Size(320, 28);
            this.doctorTP.Controls.Add(this.doctorTpNpiPanel);
            // 
            // doctorTpNpiTB
            // 
            this.doctorTpNpiTB.Name = "doctorTpNpiTB";
            this.doctorTpNpiTB.Location = new System.Drawing.Point(408, 328);
            this.doctorTpNpiTB.Size = new System.Drawing.Size(160, 24);
            this.doctorTP.Controls.Add(this.doctorTpNpiTB);
            // 
            // doctorTpTinLbl
            // 
            this.doctorTpTinLbl.Name = "doctorTpTinLbl";
            this.doctorTpTinLbl.Location = new System.Drawing.Point(10, 361);
            this.doctorTpTinLbl.AutoSize = true;
            this.doctorTpTinLbl.Text = "TIN:";
            this.doctorTP.Controls.Add(this.doctorTpTinLbl);
            // 
            // doctorTpTinPanel
            // 
            this.doctorTpTinPanel.Name = "doctorTpTinPanel";
            this.doctorTpTinPanel.Location = new System.Drawing.Point(80, 358);
            this.doctorTpTinPanel.Size = new System.Drawing.Size(320, 28);
            this.doctorTP.Controls.Add(this.doctorTpTinPanel);
            // 
            // doctorTpTinTB
            // 
            this.doctorTpTinTB.Name = "doctorTpTinTB";
            this.doctorTpTinTB.Location = new System.Drawing.Point(408, 358);
            this.doctorTpTinTB.Size = new System.Drawing.Size(160, 24);
            this.doctorTP.Controls.Add(this.doctorTpTinTB);
            // 
            // doctorTpIncludeRecsWhereDocNotSetCB
            // 
            this.doctorTpIncludeRecsWhereDocNotSetCB.Name = "doctorTpIncludeRecsWhereDocNotSetCB";
            this.doctorTpIncludeRecsWhereDocNotSetCB.Location = new System.Drawing.Point(10, 391);
            this.doctorTpIncludeRecsWhereDocNotSetCB.AutoSize = true;
            this.doctorTpIncludeRecsWhereDocNotSetCB.Text = "Include records where the doctor is not set";
            this.doctorTP.Controls.Add(this.doctorTpIncludeRecsWhereDocNotSetCB);
            // 
            // doctorTpAndIgnoreDocSetForPatCB
            // 
            this.doctorTpAndIgnoreDocSetForPatCB.Name = "doctorTpAndIgnoreDocSetForPatCB";
            this.doctorTpAndIgnoreDocSetForPatCB.Location = new System.Drawing.Point(392, 391);
            this.doctorTpAndIgnoreDocSetForPatCB.AutoSize = true;
            this.doctorTpAndIgnoreDocSetForPatCB.Text = "and ignore the doctor set for the patient";
            this.doctorTP.Controls.Add(this.doctorTpAndIgnoreDocSetForPatCB);
            // 
            // doctorTpNextBtn
            // 
            this.doctorTpNextBtn.Name = "doctorTpNextBtn";
            this.doctorTpNextBtn.Location = new System.Drawing.Point(10, 418);
            this.doctorTpNextBtn.Size = new System.Drawing.Size(110, 26);
            this.doctorTpNextBtn.Text = "Next";
            this.doctorTP.Controls.Add(this.doctorTpNextBtn);
            // 
            // doctorTpMipsIndividualRadBtn
            // 
            this.doctorTpMipsIndividualRadBtn.Name = "doctorTpMipsIndividualRadBtn";
            this.doctorTpMipsIndividualRadBtn.Location = new System.Drawing.Point(3, 4);
            this.doctorTpMipsIndividualRadBtn.AutoSize = true;
            this.doctorTpMipsIndividualRadBtn.Text = "Individual";
            this.doctorTpMipsPanel.Controls.Add(this.doctorTpMipsIndividualRadBtn);
            // 
            // doctorTpMipsGroupRadBtn
            // 
            this.doctorTpMipsGroupRadBtn.Name = "doctorTpMipsGroupRadBtn";
            this.doctorTpMipsGroupRadBtn.Location = new System.Drawing.Point(103, 4);
            this.doctorTpMipsGroupRadBtn.AutoSize = true;
            this.doctorTpMipsGroupRadBtn.Text = "Group";
            this.doctorTpMipsPanel.Controls.Add(this.doctorTpMipsGroupRadBtn);
            // 
            // doctorTpMipsNoneRadBtn
            // 
            this.doctorTpMipsNoneRadBtn.Name = "doctorTpMipsNoneRadBtn";
            this.doctorTpMipsNoneRadBtn.Location = new System.Drawing.Point(203, 4);
            this.doctorTpMipsNoneRadBtn.AutoSize = true;
            this.doctorTpMipsNoneRadBtn.Text = "None";
            this.doctorTpMipsPanel.Controls.Add(this.doctorTpMipsNoneRadBtn);
            // 
            // doctorTpNpiGroupRadBtn
            // 
            this.doctorTpNpiGroupRadBtn.Name = "doctorTpNpiGroupRadBtn";
            this.doctorTpNpiGroupRadBtn.Location = new System.Drawing.Point(3, 4);
            this.doctorTpNpiGroupRadBtn.AutoSize = true;
            this.doctorTpNpiGroupRadBtn.Text = "Group";
            this.doctorTpNpiPanel.Controls.Add(this.doctorTpNpiGroupRadBtn);
            // 
            // doctorTpNpiMainDocRadBtn
            // 
            this.doctorTpNpiMainDocRadBtn.Name = "doctorTpNpiMainDocRadBtn";
            this.doctorTpNpiMainDocRadBtn.Location = new System.Drawing.Point(103, 4);
            this.doctorTpNpiMainDocRadBtn.AutoSize = true;
            this.doctorTpNpiMainDocRadBtn.Text = "Main Doctor";
            this.doctorTpNpiPanel.Controls.Add(this.doctorTpNpiMainDocRadBtn);
            // 
            // doctorTpNpiCustomRadBtn
            // 
            this.doctorTpNpiCustomRadBtn.Name = "doctorTpNpiCustomRadBtn";
            this.doctorTpNpiCustomRadBtn.Location = new System.Drawing.Point(203, 4);
            this.doctorTpNpiCustomRadBtn.AutoSize = true;
            this.doctorTpNpiCustomRadBtn.Text = "Custom";
            this.doctorTpNpiPanel.Controls.Add(this.doctorTpNpiCustomRadBtn);
            // 
            // doctorTpTinGroupRadBtn
            // 
            this.doctorTpTinGroupRadBtn.Name = "doctorTpTinGroupRadBtn";
            this.doctorTpTinGroupRadBtn.Location = new System.Drawing.Point(3, 4);
            this.doctorTpTinGroupRadBtn.AutoSize = true;
            this.doctorTpTinGroupRadBtn.Text = "Group";
            this.doctorTpTinPanel.Controls.Add(this.doctorTpTinGroupRadBtn);
            // 
            // doctorTpTinMainDocRadBtn
            // 
            this.doctorTpTinMainDocRadBtn.Name = "doctorTpTinMainDocRadBtn";
            this.doctorTpTinMainDocRadBtn.Location = new System.Drawing.Point(103, 4);
            this.doctorTpTinMainDocRadBtn.AutoSize = true;
            this.doctorTpTinMainDocRadBtn.Text = "Main Doctor";
            this.doctorTpTinPanel.Controls.Add(this.doctorTpTinMainDocRadBtn);
            // 
            // doctorTpTinCustomRadBtn
            // 
            this.doctorTpTinCustomRadBtn.Name = "doctorTpTinCustomRadBtn";
            this.doctorTpTinCustomRadBtn.Location = new System.Drawing.Point(203, 4);
            this.doctorTpTinCustomRadBtn.AutoSize = true;
            this.doctorTpTinCustomRadBtn.Text = "Custom";
            this.doctorTpTinPanel.Controls.Add(this.doctorTpTinCustomRadBtn);
            // 
            // criteriaTpStandardLbl
            // 
            this.criteriaTpStandardLbl.Name = "criteriaTpStandardLbl";
            this.criteriaTpStandardLbl.Location = new System.Drawing.Point(10, 13);
            this.criteriaTpStandardLbl.AutoSize = true;
            this.criteriaTpStandardLbl.Text = "Standard:";
            this.criteriaTP.Controls.Add(this.criteriaTpStandardLbl);
            // 
            // criteriaTpStandardCmbBx
            // 
            this.criteriaTpStandardCmbBx.Name = "criteriaTpStandardCmbBx";
            this.criteriaTpStandardCmbBx.Location = new System.Drawing.Point(120, 10);
            this.criteriaTpStandardCmbBx.Size = new System.Drawing.Size(200, 24);
            this.criteriaTpStandardCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.criteriaTP.Controls.Add(this.criteriaTpStandardCmbBx);
            // 
            // criteriaTpVersionLbl
            // 
            this.criteriaTpVersionLbl.Name = "criteriaTpVersionLbl";
            this.criteriaTpVersionLbl.Location = new System.Drawing.Point(328, 13);
            this.criteriaTpVersionLbl.AutoSize = true;
            this.criteriaTpVersionLbl.Text = "Version:";
            this.criteriaTP.Controls.Add(this.criteriaTpVersionLbl);
            // 
            // criteriaTpVersionCmbBx
            // 
            this.criteriaTpVersionCmbBx.Name = "criteriaTpVersionCmbBx";
            this.criteriaTpVersionCmbBx.Location = new System.Drawing.Point(430, 10);
            this.criteriaTpVersionCmbBx.Size = new System.Drawing.Size(200, 24);
            this.criteriaTpVersionCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.criteriaTP.Controls.Add(this.criteriaTpVersionCmbBx);
            // 
            // criteriaTpReportingPeriodLbl
            // 
            this.criteriaTpReportingPeriodLbl.Name = "criteriaTpReportingPeriodLbl";
            this.criteriaTpReportingPeriodLbl.Location = new System.Drawing.Point(10, 43);
            this.criteriaTpReportingPeriodLbl.AutoSize = true;
            this.criteriaTpReportingPeriodLbl.Text = "Reporting Period:";
            this.criteriaTP.Controls.Add(this.criteriaTpReportingPeriodLbl);
            // 
            // criteriaTpStartDateLbl
            // 
            this.criteriaTpStartDateLbl.Name = "criteriaTpStartDateLbl";
            this.criteriaTpStartDateLbl.Location = new System.Drawing.Point(184, 43);
            this.criteriaTpStartDateLbl.AutoSize = true;
            this.criteriaTpStartDateLbl.Text = "Start:";
            this.criteriaTP.Controls.Add(this.criteriaTpStartDateLbl);
            // 
            // criteriaTpStartDateDTP
            // 
            this.criteriaTpStartDateDTP.Name = "criteriaTpStartDateDTP";
            this.criteriaTpStartDateDTP.Location = new System.Drawing.Point(270, 40);
            this.criteriaTpStartDateDTP.Size = new System.Drawing.Size(130, 24);
            this.criteriaTP.Controls.Add(this.criteriaTpStartDateDTP);
            // 
            // criteriaTpEndDateLbl
            // 
            this.criteriaTpEndDateLbl.Name = "criteriaTpEndDateLbl";
            this.criteriaTpEndDateLbl.Location = new System.Drawing.Point(408, 43);
            this.criteriaTpEndDateLbl.AutoSize = true;
            this.criteriaTpEndDateLbl.Text = "End:";
            this.criteriaTP.Controls.Add(this.criteriaTpEndDateLbl);
            // 
            // criteriaTpEndDateDTP
            // 
            this.criteriaTpEndDateDTP.Name = "criteriaTpEndDateDTP";
            this.criteriaTpEndDateDTP.Location = new System.Drawing.Point(478, 40);
            this.criteriaTpEndDateDTP.Size = new System.Drawing.Size(130, 24);
            this.criteriaTP.Controls.Add(this.criteriaTpEndDateDTP);
            // 
            // criteriaTp_numberOfPatientsToPullLbl
            // 
            this.criteriaTp_numberOfPatientsToPullLbl.Name = "criteriaTp_numberOfPatientsToPullLbl";
            this.criteriaTp_numberOfPatientsToPullLbl.Location = new System.Drawing.Point(10, 73);
            this.criteriaTp_numberOfPatientsToPullLbl.AutoSize = true;
            this.criteriaTp_numberOfPatientsToPullLbl.Text = "Number of patients to pull:";
            this.criteriaTP.Controls.Add(this.criteriaTp_numberOfPatientsToPullLbl);
            // 
            // criteriaTp_numberOfPatientsToPullNud
            // 
            this.criteriaTp_numberOfPatientsToPullNud.Name = "criteriaTp_numberOfPatientsToPullNud";
            this.criteriaTp_numberOfPatientsToPullNud.Location = new System.Drawing.Point(264, 70);
            this.criteriaTp_numberOfPatientsToPullNud.Size = new System.Drawing.Size(80, 24);
            this.criteriaTP.Controls.Add(this.criteriaTp_numberOfPatientsToPullNud);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(352, 73);
            this.label1.AutoSize = true;
            this.label1.Text = "(0 = all)";
            this.criteriaTP.Controls.Add(this.label1);
            // 
            // measuresLbl
            // 
            this.measuresLbl.Name = "measuresLbl";
            this.measuresLbl.Location = new System.Drawing.Point(10, 103);
            this.measuresLbl.AutoSize = true;
            this.measuresLbl.Text = "Measures:";
            this.criteriaTP.Controls.Add(this.measuresLbl);
            // 
            // criteriaTpSelectAllBtn
            // 
            this.criteriaTpSelectAllBtn.Name = "criteriaTpSelectAllBtn";
            this.criteriaTpSelectAllBtn.Location = new System.Drawing.Point(120, 100);
            this.criteriaTpSelectAllBtn.Size = new System.Drawing.Size(110, 26);
            this.criteriaTpSelectAllBtn.Text = "Select All";
            this.criteriaTP.Controls.Add(this.criteriaTpSelectAllBtn);
            // 
            // criteriaTpDeselectAllBtn
            // 
            this.criteriaTpDeselectAllBtn.Name = "criteriaTpDeselectAllBtn";
            this.criteriaTpDeselectAllBtn.Location = new System.Drawing.Point(238, 100);
            this.criteriaTpDeselectAllBtn.Size = new System.Drawing.Size(110, 26);
            this.criteriaTpDeselectAllBtn.Text = "Deselect All";
            this.criteriaTP.Controls.Add(this.criteriaTpDeselectAllBtn);
            // 
            // selectedMeasuresLV
            // 
            this.selectedMeasuresLV.Name = "selectedMeasuresLV";
            this.selectedMeasuresLV.Location = new System.Drawing.Point(10, 130);
            this.selectedMeasuresLV.Size = new System.Drawing.Size(920, 380);
            this.selectedMeasuresLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedMeasuresLV.View = System.Windows.Forms.View.Details;
            this.selectedMeasuresLV.FullRowSelect = true;
            this.selectedMeasuresLV.HideSelection = false;
            this.selectedMeasuresLV.CheckBoxes = true;
            this.selectedMeasuresLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.numberCol, this.versionCol, this.typeCol, this.oncCertifiedCol, this.descCol });
            this.criteriaTP.Controls.Add(this.selectedMeasuresLV);
            // 
            // measureTpCalculateBtn
            // 
            this.measureTpCalculateBtn.Name = "measureTpCalculateBtn";
            this.measureTpCalculateBtn.Location = new System.Drawing.Point(10, 518);
            this.measureTpCalculateBtn.Size = new System.Drawing.Size(110, 26);
            this.measureTpCalculateBtn.Text = "Calculate";
            this.criteriaTP.Controls.Add(this.measureTpCalculateBtn);
            // 
            // resultTpAllPatientsTpStandardLbl
            // 
            this.resultTpAllPatientsTpStandardLbl.Name = "resultTpAllPatientsTpStandardLbl";
            this.resultTpAllPatientsTpStandardLbl.Location = new System.Drawing.Point(10, 13);
            this.resultTpAllPatientsTpStandardLbl.AutoSize = true;
            this.resultTpAllPatientsTpStandardLbl.Text = "Standard:";
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpStandardLbl);
            // 
            // resultTpAllPatientsTpStandardCmbBx2
            // 
            this.resultTpAllPatientsTpStandardCmbBx2.Name = "resultTpAllPatientsTpStandardCmbBx2";
            this.resultTpAllPatientsTpStandardCmbBx2.Location = new System.Drawing.Point(120, 10);
            this.resultTpAllPatientsTpStandardCmbBx2.Size = new System.Drawing.Size(200, 24);
            this.resultTpAllPatientsTpStandardCmbBx2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpStandardCmbBx2);
            // 
            // resultTpAllPatientsTpMeasureLbl
            // 
            this.resultTpAllPatientsTpMeasureLbl.Name = "resultTpAllPatientsTpMeasureLbl";
            this.resultTpAllPatientsTpMeasureLbl.Location = new System.Drawing.Point(328, 13);
            this.resultTpAllPatientsTpMeasureLbl.AutoSize = true;
            this.resultTpAllPatientsTpMeasureLbl.Text = "Measure:";
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpMeasureLbl);
            // 
            // resultTpAllPatientsTpMeasureCmbBx
            // 
            this.resultTpAllPatientsTpMeasureCmbBx.Name = "resultTpAllPatientsTpMeasureCmbBx";
            this.resultTpAllPatientsTpMeasureCmbBx.Location = new System.Drawing.Point(430, 10);
            this.resultTpAllPatientsTpMeasureCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpAllPatientsTpMeasureCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpMeasureCmbBx);
            // 
            // includeDemogStatsLbl
            // 
            this.includeDemogStatsLbl.Name = "includeDemogStatsLbl";
            this.includeDemogStatsLbl.Location = new System.Drawing.Point(10, 43);
            this.includeDemogStatsLbl.AutoSize = true;
            this.includeDemogStatsLbl.Text = "Include demographic stats:";
            this.allPatientsTP.Controls.Add(this.includeDemogStatsLbl);
            // 
            // results_allPat_includeDemogStatsSexCB
            // 
            this.results_allPat_includeDemogStatsSexCB.Name = "results_allPat_includeDemogStatsSexCB";
            this.results_allPat_includeDemogStatsSexCB.Location = new System.Drawing.Point(256, 43);
            this.results_allPat_includeDemogStatsSexCB.AutoSize = true;
            this.results_allPat_includeDemogStatsSexCB.Text = "Sex";
            this.allPatientsTP.Controls.Add(this.results_allPat_includeDemogStatsSexCB);
            // 
            // results_allPat_includeDemogStatsRaceCB
            // 
            this.results_allPat_includeDemogStatsRaceCB.Name = "results_allPat_includeDemogStatsRaceCB";
            this.results_allPat_includeDemogStatsRaceCB.Location = new System.Drawing.Point(324, 43);
            this.results_allPat_includeDemogStatsRaceCB.AutoSize = true;
            this.results_allPat_includeDemogStatsRaceCB.Text = "Race";
            this.allPatientsTP.Controls.Add(this.results_allPat_includeDemogStatsRaceCB);
            // 
            // results_allPat_includeDemogStatsEthnicityCB
            // 
            this.results_allPat_includeDemogStatsEthnicityCB.Name = "results_allPat_includeDemogStatsEthnicityCB";
            this.results_allPat_includeDemogStatsEthnicityCB.Location = new System.Drawing.Point(394, 43);
            this.results_allPat_includeDemogStatsEthnicityCB.AutoSize = true;
            this.results_allPat_includeDemogStatsEthnicityCB.Text = "Ethnicity";
            this.allPatientsTP.Controls.Add(this.results_allPat_includeDemogStatsEthnicityCB);
            // 
            // results_allPat_includeDemogStatsZipCB
            // 
            this.results_allPat_includeDemogStatsZipCB.Name = "results_allPat_includeDemogStatsZipCB";
            this.results_allPat_includeDemogStatsZipCB.Location = new System.Drawing.Point(504, 43);
            this.results_allPat_includeDemogStatsZipCB.AutoSize = true;
            this.results_allPat_includeDemogStatsZipCB.Text = "Zip";
            this.allPatientsTP.Controls.Add(this.results_allPat_includeDemogStatsZipCB);
            // 
            // results_allPat_includeDemogStatsPayerCB
            // 
            this.results_allPat_includeDemogStatsPayerCB.Name = "results_allPat_includeDemogStatsPayerCB";
            this.results_allPat_includeDemogStatsPayerCB.Location = new System.Drawing.Point(572, 43);
            this.results_allPat_includeDemogStatsPayerCB.AutoSize = true;
            this.results_allPat_includeDemogStatsPayerCB.Text = "Payer";
            this.allPatientsTP.Controls.Add(this.results_allPat_includeDemogStatsPayerCB);
            // 
            // resultTpAllPatientsTpExportQrdaCat1Btn
            // 
            this.resultTpAllPatientsTpExportQrdaCat1Btn.Name = "resultTpAllPatientsTpExportQrdaCat1Btn";
            this.resultTpAllPatientsTpExportQrdaCat1Btn.Location = new System.Drawing.Point(10, 70);
            this.resultTpAllPatientsTpExportQrdaCat1Btn.Size = new System.Drawing.Size(110, 26);
            this.resultTpAllPatientsTpExportQrdaCat1Btn.Text = "Export QRDA Cat I";
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpExportQrdaCat1Btn);
            // 
            // resultTpAllPatientsTpExportQrdaCat3Btn
            // 
            this.resultTpAllPatientsTpExportQrdaCat3Btn.Name = "resultTpAllPatientsTpExportQrdaCat3Btn";
            this.resultTpAllPatientsTpExportQrdaCat3Btn.Location = new System.Drawing.Point(128, 70);
            this.resultTpAllPatientsTpExportQrdaCat3Btn.Size = new System.Drawing.Size(110, 26);
            this.resultTpAllPatientsTpExportQrdaCat3Btn.Text = "Export QRDA Cat III";
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpExportQrdaCat3Btn);
            // 
            // resultTpAllPatientsTpSplitCont
            // 
            this.resultTpAllPatientsTpSplitCont.Name = "resultTpAllPatientsTpSplitCont";
            this.resultTpAllPatientsTpSplitCont.Location = new System.Drawing.Point(10, 100);
            this.resultTpAllPatientsTpSplitCont.Size = new System.Drawing.Size(920, 410);
            this.resultTpAllPatientsTpSplitCont.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.allPatientsTP.Controls.Add(this.resultTpAllPatientsTpSplitCont);
            // 
            // resultTpIndividualPatientTpPatientLbl
            // 
            this.resultTpIndividualPatientTpPatientLbl.Name = "resultTpIndividualPatientTpPatientLbl";
            this.resultTpIndividualPatientTpPatientLbl.Location = new System.Drawing.Point(10, 13);
            this.resultTpIndividualPatientTpPatientLbl.AutoSize = true;
            this.resultTpIndividualPatientTpPatientLbl.Text = "Patient:";
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpPatientLbl);
            // 
            // resultTpIndividualPatientTpPatientCmbBx
            // 
            this.resultTpIndividualPatientTpPatientCmbBx.Name = "resultTpIndividualPatientTpPatientCmbBx";
            this.resultTpIndividualPatientTpPatientCmbBx.Location = new System.Drawing.Point(112, 10);
            this.resultTpIndividualPatientTpPatientCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpIndividualPatientTpPatientCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpPatientCmbBx);
            // 
            // resultTpIndividualPatientTpStandardLbl
            // 
            this.resultTpIndividualPatientTpStandardLbl.Name = "resultTpIndividualPatientTpStandardLbl";
            this.resultTpIndividualPatientTpStandardLbl.Location = new System.Drawing.Point(320, 13);
            this.resultTpIndividualPatientTpStandardLbl.AutoSize = true;
            this.resultTpIndividualPatientTpStandardLbl.Text = "Standard:";
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpStandardLbl);
            // 
            // resultTpIndividualPatientTpStandardCmbBx
            // 
            this.resultTpIndividualPatientTpStandardCmbBx.Name = "resultTpIndividualPatientTpStandardCmbBx";
            this.resultTpIndividualPatientTpStandardCmbBx.Location = new System.Drawing.Point(430, 10);
            this.resultTpIndividualPatientTpStandardCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpIndividualPatientTpStandardCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpStandardCmbBx);
            // 
            // resultTpIndividualPatientTpMeasureLbl
            // 
            this.resultTpIndividualPatientTpMeasureLbl.Name = "resultTpIndividualPatientTpMeasureLbl";
            this.resultTpIndividualPatientTpMeasureLbl.Location = new System.Drawing.Point(10, 43);
            this.resultTpIndividualPatientTpMeasureLbl.AutoSize = true;
            this.resultTpIndividualPatientTpMeasureLbl.Text = "Measure:";
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpMeasureLbl);
            // 
            // resultTpIndividualPatientTpMeasureCmbBx
            // 
            this.resultTpIndividualPatientTpMeasureCmbBx.Name = "resultTpIndividualPatientTpMeasureCmbBx";
            this.resultTpIndividualPatientTpMeasureCmbBx.Location = new System.Drawing.Point(112, 40);
            this.resultTpIndividualPatientTpMeasureCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpIndividualPatientTpMeasureCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpMeasureCmbBx);
            // 
            // resultTpIndividualPatientTpPopulationLbl
            // 
            this.resultTpIndividualPatientTpPopulationLbl.Name = "resultTpIndividualPatientTpPopulationLbl";
            this.resultTpIndividualPatientTpPopulationLbl.Location = new System.Drawing.Point(320, 43);
            this.resultTpIndividualPatientTpPopulationLbl.AutoSize = true;
            this.resultTpIndividualPatientTpPopulationLbl.Text = "Population:";
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpPopulationLbl);
            // 
            // resultTpIndividualPatientTpPopulationCmbBx
            // 
            this.resultTpIndividualPatientTpPopulationCmbBx.Name = "resultTpIndividualPatientTpPopulationCmbBx";
            this.resultTpIndividualPatientTpPopulationCmbBx.Location = new System.Drawing.Point(446, 40);
            this.resultTpIndividualPatientTpPopulationCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpIndividualPatientTpPopulationCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpPopulationCmbBx);
            // 
            // resultTpIndividualPatientTpExportQrdaCat1Btn
            // 
            this.resultTpIndividualPatientTpExportQrdaCat1Btn.Name = "resultTpIndividualPatientTpExportQrdaCat1Btn";
            this.resultTpIndividualPatientTpExportQrdaCat1Btn.Location = new System.Drawing.Point(10, 70);
            this.resultTpIndividualPatientTpExportQrdaCat1Btn.Size = new System.Drawing.Size(110, 26);
            this.resultTpIndividualPatientTpExportQrdaCat1Btn.Text = "Export QRDA Cat I";
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpExportQrdaCat1Btn);
            // 
            // resultTpIndividualPatientTpResultLV
            // 
            this.resultTpIndividualPatientTpResultLV.Name = "resultTpIndividualPatientTpResultLV";
            this.resultTpIndividualPatientTpResultLV.Location = new System.Drawing.Point(10, 100);
            this.resultTpIndividualPatientTpResultLV.Size = new System.Drawing.Size(920, 410);
            this.resultTpIndividualPatientTpResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTpIndividualPatientTpResultLV.View = System.Windows.Forms.View.Details;
            this.resultTpIndividualPatientTpResultLV.FullRowSelect = true;
            this.resultTpIndividualPatientTpResultLV.HideSelection = false;
            this.resultTpIndividualPatientTpResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.resultTpIndividualPatientTpResultLvStatCol, this.resultTpIndividualPatientTpResultLvValueCol });
            this.individualPatientTP.Controls.Add(this.resultTpIndividualPatientTpResultLV);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(10, 13);
            this.label2.AutoSize = true;
            this.label2.Text = "Include demographic stats:";
            this.summaryTP.Controls.Add(this.label2);
            // 
            // results_summary_sex_cb
            // 
            this.results_summary_sex_cb.Name = "results_summary_sex_cb";
            this.results_summary_sex_cb.Location = new System.Drawing.Point(256, 13);
            this.results_summary_sex_cb.AutoSize = true;
            this.results_summary_sex_cb.Text = "Sex";
            this.summaryTP.Controls.Add(this.results_summary_sex_cb);
            // 
            // results_summary_race_cb
            // 
            this.results_summary_race_cb.Name = "results_summary_race_cb";
            this.results_summary_race_cb.Location = new System.Drawing.Point(324, 13);
            this.results_summary_race_cb.AutoSize = true;
            this.results_summary_race_cb.Text = "Race";
            this.summaryTP.Controls.Add(this.results_summary_race_cb);
            // 
            // results_summary_ethnicity_cb
            // 
            this.results_summary_ethnicity_cb.Name = "results_summary_ethnicity_cb";
            this.results_summary_ethnicity_cb.Location = new System.Drawing.Point(394, 13);
            this.results_summary_ethnicity_cb.AutoSize = true;
            this.results_summary_ethnicity_cb.Text = "Ethnicity";
            this.summaryTP.Controls.Add(this.results_summary_ethnicity_cb);
            // 
            // results_summary_zip_cb
            // 
            this.results_summary_zip_cb.Name = "results_summary_zip_cb";
            this.results_summary_zip_cb.Location = new System.Drawing.Point(504, 13);
            this.results_summary_zip_cb.AutoSize = true;
            this.results_summary_zip_cb.Text = "Zip";
            this.summaryTP.Controls.Add(this.results_summary_zip_cb);
            // 
            // results_summary_payer_cb
            // 
            this.results_summary_payer_cb.Name = "results_summary_payer_cb";
            this.results_summary_payer_cb.Location = new System.Drawing.Point(572, 13);
            this.results_summary_payer_cb.AutoSize = true;
            this.results_summary_payer_cb.Text = "Payer";
            this.summaryTP.Controls.Add(this.results_summary_payer_cb);
            // 
            // results_summary_refresh_btn
            // 
            this.results_summary_refresh_btn.Name = "results_summary_refresh_btn";
            this.results_summary_refresh_btn.Location = new System.Drawing.Point(650, 10);
            this.results_summary_refresh_btn.Size = new System.Drawing.Size(110, 26);
            this.results_summary_refresh_btn.Text = "Refresh";
            this.summaryTP.Controls.Add(this.results_summary_refresh_btn);
            // 
            // printReportBtn
            // 
            this.printReportBtn.Name = "printReportBtn";
            this.printReportBtn.Location = new System.Drawing.Point(768, 10);
            this.printReportBtn.Size = new System.Drawing.Size(110, 26);
            this.printReportBtn.Text = "Print";
            this.summaryTP.Controls.Add(this.printReportBtn);
            // 
            // summaryLV
            // 
            this.summaryLV.Name = "summaryLV";
            this.summaryLV.Location = new System.Drawing.Point(10, 40);
            this.summaryLV.Size = new System.Drawing.Size(920, 470);
            this.summaryLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.summaryLV.View = System.Windows.Forms.View.Details;
            this.summaryLV.FullRowSelect = true;
            this.summaryLV.HideSelection = false;
            this.summaryLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.summaryTP.Controls.Add(this.summaryLV);
            // 
            // resultTpAllPatientsTpSplitCont
            // 
            this.resultTpAllPatientsTpSplitCont.Panel1.Controls.Add(this.resultTpAllPatientsTpStandardResultLV);
            this.resultTpAllPatientsTpSplitCont.Panel2.Controls.Add(this.resultTpAllPatientsTpSplitContSub);
            this.resultTpAllPatientsTpStandardResultLV.Name = "resultTpAllPatientsTpStandardResultLV";
            this.resultTpAllPatientsTpStandardResultLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTpAllPatientsTpStandardResultLV.View = System.Windows.Forms.View.Details;
            this.resultTpAllPatientsTpStandardResultLV.FullRowSelect = true;
            this.resultTpAllPatientsTpStandardResultLV.HideSelection = false;
            this.resultTpAllPatientsTpStandardResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.resultTpAllPatientsTpStandardResultLvStatCol, this.resultTpAllPatientsTpStandardResultLvValueCol });
            this.resultTpAllPatientsTpSplitContSub.Name = "resultTpAllPatientsTpSplitContSub";
            this.resultTpAllPatientsTpSplitContSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTpAllPatientsTpMeasureResultLV.Name = "resultTpAllPatientsTpMeasureResultLV";
            this.resultTpAllPatientsTpMeasureResultLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTpAllPatientsTpMeasureResultLV.View = System.Windows.Forms.View.Details;
            this.resultTpAllPatientsTpMeasureResultLV.FullRowSelect = true;
            this.resultTpAllPatientsTpMeasureResultLV.HideSelection = false;
            this.resultTpAllPatientsTpMeasureResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.resultTpAllPatientsTpMeasureResultLvStatCol, this.resultTpAllPatientsTpMeasureResultLvValueCol });
            this.resultTpAllPatientsTpSplitContSub.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.resultTpAllPatientsTpSplitContSub.Panel1.Controls.Add(this.resultTpAllPatientsTpMeasureResultLV);
            // 
            // resultTpAllPatientsTpPortionLbl
            // 
            this.resultTpAllPatientsTpPortionLbl.Name = "resultTpAllPatientsTpPortionLbl";
            this.resultTpAllPatientsTpPortionLbl.Location = new System.Drawing.Point(3, 6);
            this.resultTpAllPatientsTpPortionLbl.AutoSize = true;
            this.resultTpAllPatientsTpPortionLbl.Text = "Portion:";
            this.resultTpAllPatientsTpSplitContSub.Panel2.Controls.Add(this.resultTpAllPatientsTpPortionLbl);
            // 
            // resultTpAllPatientsTpPortionCmbBx
            // 
            this.resultTpAllPatientsTpPortionCmbBx.Name = "resultTpAllPatientsTpPortionCmbBx";
            this.resultTpAllPatientsTpPortionCmbBx.Location = new System.Drawing.Point(83, 3);
            this.resultTpAllPatientsTpPortionCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpAllPatientsTpPortionCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTpAllPatientsTpSplitContSub.Panel2.Controls.Add(this.resultTpAllPatientsTpPortionCmbBx);
            // 
            // resultTpAllPatientsTpPopulationLbl
            // 
            this.resultTpAllPatientsTpPopulationLbl.Name = "resultTpAllPatientsTpPopulationLbl";
            this.resultTpAllPatientsTpPopulationLbl.Location = new System.Drawing.Point(291, 6);
            this.resultTpAllPatientsTpPopulationLbl.AutoSize = true;
            this.resultTpAllPatientsTpPopulationLbl.Text = "Population:";
            this.resultTpAllPatientsTpSplitContSub.Panel2.Controls.Add(this.resultTpAllPatientsTpPopulationLbl);
            // 
            // resultTpAllPatientsTpPopulationCmbBx
            // 
            this.resultTpAllPatientsTpPopulationCmbBx.Name = "resultTpAllPatientsTpPopulationCmbBx";
            this.resultTpAllPatientsTpPopulationCmbBx.Location = new System.Drawing.Point(371, 3);
            this.resultTpAllPatientsTpPopulationCmbBx.Size = new System.Drawing.Size(200, 24);
            this.resultTpAllPatientsTpPopulationCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultTpAllPatientsTpSplitContSub.Panel2.Controls.Add(this.resultTpAllPatientsTpPopulationCmbBx);
            // 
            // resultTpAllPatientsTpPortionResultLV
            // 
            this.resultTpAllPatientsTpPortionResultLV.Name = "resultTpAllPatientsTpPortionResultLV";
            this.resultTpAllPatientsTpPortionResultLV.Location = new System.Drawing.Point(3, 32);
            this.resultTpAllPatientsTpPortionResultLV.Size = new System.Drawing.Size(440, 200);
            this.resultTpAllPatientsTpPortionResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTpAllPatientsTpPortionResultLV.View = System.Windows.Forms.View.Details;
            this.resultTpAllPatientsTpPortionResultLV.FullRowSelect = true;
            this.resultTpAllPatientsTpPortionResultLV.HideSelection = false;
            this.resultTpAllPatientsTpPortionResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.resultTpAllPatientsTpPortionResultLvStatCol, this.resultTpAllPatientsTpPortionResultLvValueCol });
            this.resultTpAllPatientsTpSplitContSub.Panel2.Controls.Add(this.resultTpAllPatientsTpPortionResultLV);
            // 
            // tc
            // 
            this.tc.Name = "tc";
            this.tc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc.Controls.Add(this.patientTP);
            this.tc.Controls.Add(this.doctorTP);
            this.tc.Controls.Add(this.criteriaTP);
            this.tc.Controls.Add(this.resultTP);
            this.patientTP.Name = "patientTP";
            this.patientTP.Text = "Patients";
            this.patientTP.UseVisualStyleBackColor = true;
            this.doctorTP.Name = "doctorTP";
            this.doctorTP.Text = "Doctors";
            this.doctorTP.UseVisualStyleBackColor = true;
            this.criteriaTP.Name = "criteriaTP";
            this.criteriaTP.Text = "Criteria";
            this.criteriaTP.UseVisualStyleBackColor = true;
            this.resultTP.Name = "resultTP";
            this.resultTP.Text = "Results";
            this.resultTP.UseVisualStyleBackColor = true;
            // 
            // resultTC
            // 
            this.resultTC.Name = "resultTC";
            this.resultTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTC.Controls.Add(this.allPatientsTP);
            this.resultTC.Controls.Add(this.individualPatientTP);
            this.resultTC.Controls.Add(this.summaryTP);
            this.allPatientsTP.Name = "allPatientsTP";
            this.allPatientsTP.Text = "All Patients";
            this.allPatientsTP.UseVisualStyleBackColor = true;
            this.individualPatientTP.Name = "individualPatientTP";
            this.individualPatientTP.Text = "Individual Patient";
            this.individualPatientTP.UseVisualStyleBackColor = true;
            this.summaryTP.Name = "summaryTP";
            this.summaryTP.Text = "Summary";
            this.summaryTP.UseVisualStyleBackColor = true;
            this.resultTP.Controls.Add(this.resultTC);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.helpToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cqmDocMI });
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.cqmDocMI.Name = "cqmDocMI";
            this.cqmDocMI.Text = "CQM Documentation";
            this.allPatientsRadBtn.Checked = true;
            this.doctorTpMipsNoneRadBtn.Checked = true;
            this.doctorTpNpiGroupRadBtn.Checked = true;
            this.doctorTpTinGroupRadBtn.Checked = true;
            this.doctorTpNpiTB.ReadOnly = true;
            this.doctorTpTinTB.ReadOnly = true;
            // 
            // events
            // 
            this.resultTpIndividualPatientTpPatientCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpIndividualPatientTpPatientCmbBx_SelectedIndexChanged);
            this.resultTpIndividualPatientTpStandardCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpIndividualPatientTpStandardCmbBx_SelectedIndexChanged);
            this.resultTpIndividualPatientTpMeasureCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpIndividualPatientTpMeasureCmbBx_SelectedIndexChanged);
            this.resultTpIndividualPatientTpPopulationCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpIndividualPatientTpPopulationCmbBx_SelectedIndexChanged);
            this.resultTpIndividualPatientTpExportQrdaCat1Btn.Click += new System.EventHandler(this.resultTpIndividualPatientTpExportQrdaCat1Btn_Click);
            this.doctorTpNextBtn.Click += new System.EventHandler(this.doctorTpNextBtn_Click);
            this.criteriaTpSelectAllBtn.Click += new System.EventHandler(this.criteriaTpSelectAllBtn_Click);
            this.criteriaTpDeselectAllBtn.Click += new System.EventHandler(this.criteriaTpDeselectAllBtn_Click);
            this.measureTpCalculateBtn.Click += new System.EventHandler(this.measureTpCalculateBtn_Click);
            this.resultTpAllPatientsTpStandardCmbBx2.SelectedIndexChanged += new System.EventHandler(this.resultTpAllPatientsTpStandardCmbBx2_SelectedIndexChanged);
            this.resultTpAllPatientsTpMeasureCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpAllPatientsTpMeasureCmbBx_SelectedIndexChanged);
            this.resultTpAllPatientsTpPortionCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpAllPatientsTpPortionCmbBx_SelectedIndexChanged);
            this.resultTpAllPatientsTpPopulationCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpAllPatientsTpPopulationCmbBx_SelectedIndexChanged);
            this.resultTpAllPatientsTpPortionResultLV.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.resultTpAllPatientsTpPortionResultLV_MouseDoubleClick);
            this.resultTpAllPatientsTpExportQrdaCat3Btn.Click += new System.EventHandler(this.resultTpAllPatientsTpExportQrdaCat3Btn_Click);
            this.resultTpAllPatientsTpExportQrdaCat1Btn.Click += new System.EventHandler(this.resultTpAllPatientsTpExportQrdaCat1Btn_Click);
            this.results_summary_refresh_btn.Click += new System.EventHandler(this.results_summary_refresh_btn_Click);
            this.printReportBtn.Click += new System.EventHandler(this.printReportBtn_Click);
            this.cqmDocMI.Click += new System.EventHandler(this.cqmDocMI_Click);
            this.tc.Selected += new System.Windows.Forms.TabControlEventHandler(this.tc_Selected);
            this.allPatientsRadBtn.CheckedChanged += new System.EventHandler(this.allPatientsRadBtn_CheckedChanged);
            this.selectedPatientsRadBtn.CheckedChanged += new System.EventHandler(this.selectedPatientsRadBtn_CheckedChanged);
            this.addPatientBtn.Click += new System.EventHandler(this.addPatientBtn_Click);
            this.clearPatientsBtn.Click += new System.EventHandler(this.clearPatientsBtn_Click);
            this.importPatientsBtn.Click += new System.EventHandler(this.importPatientsBtn_Click);
            this.patTpNextBtn.Click += new System.EventHandler(this.patTpNextBtn_Click);
            this.doctorTpAddDocBtn.Click += new System.EventHandler(this.doctorTpAddDocBtn_Click);
            this.doctorTpRemoveDocBtn.Click += new System.EventHandler(this.doctorTpRemoveDocBtn_Click);
            this.doctorTpSetDocMainBtn.Click += new System.EventHandler(this.doctorTpSetDocMainBtn_Click);
            this.doctorTpAddAllDocsBtn.Click += new System.EventHandler(this.doctorTpAddAllDocsBtn_Click);
            this.doctorTpRemoveAllDocsBtn.Click += new System.EventHandler(this.doctorTpRemoveAllDocsBtn_Click);
            this.doctorTpNpiGroupRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpNpiGroupRadBtn_CheckedChanged);
            this.doctorTpNpiMainDocRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpNpiMainDocRadBtn_CheckedChanged);
            this.doctorTpNpiCustomRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpNpiCustomRadBtn_CheckedChanged);
            this.doctorTpTinGroupRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpTinGroupRadBtn_CheckedChanged);
            this.doctorTpTinMainDocRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpTinMainDocRadBtn_CheckedChanged);
            this.doctorTpTinCustomRadBtn.CheckedChanged += new System.EventHandler(this.doctorTpTinCustomRadBtn_CheckedChanged);
            this.criteriaTpVersionCmbBx.SelectedValueChanged += new System.EventHandler(this.criteriaTpVersionCmbBx_SelectedValueChanged);
            // 
            // repPage_CQM_2017
            // 
            this.ClientSize = new System.Drawing.Size(960, 620);
            this.Controls.Add(this.tc);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "repPage_CQM_2017";
            this.Text = "Clinical Quality Measures";
            ((System.ComponentModel.ISupportInitialize)(this.resultTpAllPatientsTpSplitCont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultTpAllPatientsTpSplitContSub)).EndInit();
            this.summaryTP.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.doctorTpNpiPanel.ResumeLayout(false);
            this.doctorTpTinPanel.ResumeLayout(false);
            this.doctorTpMipsPanel.ResumeLayout(false);
            this.doctorTP.ResumeLayout(false);
            this.resultTpAllPatientsTpSplitContSub.ResumeLayout(false);
            this.resultTpAllPatientsTpSplitCont.ResumeLayout(false);
            this.individualPatientTP.ResumeLayout(false);
            this.allPatientsTP.ResumeLayout(false);
            this.resultTC.ResumeLayout(false);
            this.resultTP.ResumeLayout(false);
            this.criteriaTP.ResumeLayout(false);
            this.patientTP.ResumeLayout(false);
            this.tc.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
