using System;
using System.Windows.Forms;
using System.Drawing;
using normeto.opti.utilities;
namespace normeto.opti
{
	public partial class frmVSP_Tools : System.Windows.Forms.Form
	{

		private void InitializeComponent ()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabMemberInfo = new System.Windows.Forms.TabPage();
			this.label113 = new System.Windows.Forms.Label();
			this.label112 = new System.Windows.Forms.Label();
			this.dgDependents = new System.Windows.Forms.DataGridView();
			this.dgMemberInfo = new System.Windows.Forms.DataGridView();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dtpMemberDOB = new System.Windows.Forms.DateTimePicker();
			this.txtAuthNum = new System.Windows.Forms.TextBox();
			this.lblAuthNum = new System.Windows.Forms.Label();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.txtMemberID = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnShowMemberInfo = new System.Windows.Forms.Button();
			this.tabEligibility = new System.Windows.Forms.TabPage();
			this.label115 = new System.Windows.Forms.Label();
			this.label114 = new System.Windows.Forms.Label();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.treeBenefits = new System.Windows.Forms.TreeView();
			this.dgServices = new System.Windows.Forms.DataGridView();
			this.dgEligibility = new System.Windows.Forms.DataGridView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.btnEligibility = new System.Windows.Forms.Button();
			this.grvMember = new System.Windows.Forms.DataGrid();
			this.tabGetAuth = new System.Windows.Forms.TabPage();
			this.label116 = new System.Windows.Forms.Label();
			this.dgAuthorization = new System.Windows.Forms.DataGridView();
			this.dataGrid2 = new System.Windows.Forms.DataGrid();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.button4 = new System.Windows.Forms.Button();
			this.btnAuth = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.grbRequestType = new System.Windows.Forms.GroupBox();
			this.rbDeleteAuth = new System.Windows.Forms.RadioButton();
			this.rbGetExistingAuth = new System.Windows.Forms.RadioButton();
			this.rbGetAuthorization = new System.Windows.Forms.RadioButton();
			this.grbAuthExisting = new System.Windows.Forms.GroupBox();
			this.buttonDownloadAuthMember = new System.Windows.Forms.Button();
			this.textBoxDownloadAuthMember = new System.Windows.Forms.TextBox();
			this.labelDownloadAuthMember = new System.Windows.Forms.Label();
			this.labelGetAuth = new System.Windows.Forms.Label();
			this.grbGetAuthorization = new System.Windows.Forms.GroupBox();
			this.cdRelationAuth = new System.Windows.Forms.ComboBox();
			this.listServices = new System.Windows.Forms.ListBox();
			this.comboBenefit = new System.Windows.Forms.ComboBox();
			this.checkSplitService = new System.Windows.Forms.CheckBox();
			this.dateBackDate = new System.Windows.Forms.DateTimePicker();
			this.checkBackDated = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.dtpAuthPatientDOB = new System.Windows.Forms.DateTimePicker();
			this.lblBenifitName = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblPatientDOB = new System.Windows.Forms.Label();
			this.txtAuthPatientName = new System.Windows.Forms.TextBox();
			this.lblPatientId = new System.Windows.Forms.Label();
			this.txtMemberZip = new System.Windows.Forms.TextBox();
			this.lblZip = new System.Windows.Forms.Label();
			this.txtMemberState = new System.Windows.Forms.TextBox();
			this.lblState = new System.Windows.Forms.Label();
			this.txtMemberCity = new System.Windows.Forms.TextBox();
			this.lblMemberCity = new System.Windows.Forms.Label();
			this.txtMemberAddress = new System.Windows.Forms.TextBox();
			this.lblMemberAddress = new System.Windows.Forms.Label();
			this.txtAuthMemberName = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtAuthMemberID = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.grbRemoveAuth = new System.Windows.Forms.GroupBox();
			this.comboExistingAuth = new System.Windows.Forms.ComboBox();
			this.label75 = new System.Windows.Forms.Label();
			this.tabStatus = new System.Windows.Forms.TabPage();
			this.labelClaims = new System.Windows.Forms.Label();
			this.listViewSavedAuths = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.comboBoxPreviousReports = new System.Windows.Forms.ComboBox();
			this.buttonClaimShowReport = new System.Windows.Forms.Button();
			this.label111 = new System.Windows.Forms.Label();
			this.listViewAuth = new System.Windows.Forms.ListView();
			this.columnDate = new System.Windows.Forms.ColumnHeader();
			this.columnID = new System.Windows.Forms.ColumnHeader();
			this.columnBenefit = new System.Windows.Forms.ColumnHeader();
			this.columnStatus = new System.Windows.Forms.ColumnHeader();
			this.columnServices = new System.Windows.Forms.ColumnHeader();
			this.comboReportType = new System.Windows.Forms.ComboBox();
			this.btnShowReport = new System.Windows.Forms.Button();
			this.label118 = new System.Windows.Forms.Label();
			this.label117 = new System.Windows.Forms.Label();
			this.comboDoc = new System.Windows.Forms.ComboBox();
			this.tabClaimOrder = new System.Windows.Forms.TabPage();
			this.comboAuthNumber = new System.Windows.Forms.ComboBox();
			this.label77 = new System.Windows.Forms.Label();
			this.btnCalcOrder = new System.Windows.Forms.Button();
			this.btnSubmitClaim = new System.Windows.Forms.Button();
			this.lblPatientNameValue = new System.Windows.Forms.Label();
			this.lblClaimPatientName = new System.Windows.Forms.Label();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPatient = new System.Windows.Forms.TabPage();
			this.groupInsured = new System.Windows.Forms.GroupBox();
			this.txtSecondaryAuth = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.rdoAnotherBenefitPlanYes = new System.Windows.Forms.RadioButton();
			this.rdoAnotherBenefitPlanNo = new System.Windows.Forms.RadioButton();
			this.label21 = new System.Windows.Forms.Label();
			this.txtClaimInsuredPlan = new System.Windows.Forms.TextBox();
			this.txtClaimInsuredEmployer = new System.Windows.Forms.TextBox();
			this.txtClaimInsuredPolicyGroup = new System.Windows.Forms.TextBox();
			this.txtClaimInsuredPhone = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.rdoClaimInsuredMale = new System.Windows.Forms.RadioButton();
			this.rdoClaimInsuredFemale = new System.Windows.Forms.RadioButton();
			this.label15 = new System.Windows.Forms.Label();
			this.txtClaimInsuredZip = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtClaimInsuredState = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtClaimInsuredCity = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.txtClaimInsuredAddress2 = new System.Windows.Forms.TextBox();
			this.txtClaimInsuredAddress1 = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.groupPatient = new System.Windows.Forms.GroupBox();
			//
			// txtClaimPatientPhone
			//
			this.txtClaimPatientPhone = new System.Windows.Forms.TextBox();
			this.lblClaimPatientPhone = new System.Windows.Forms.Label();
			// comboClaimPatientVSPStatus
			//
			this.comboClaimPatientVSPStatus = new System.Windows.Forms.ComboBox();
			this.lblClaimPatientVSPStatus = new System.Windows.Forms.Label();
			// comboClaimPatientMaritalStatus
			//
			this.comboClaimPatientMaritalStatus = new System.Windows.Forms.ComboBox();
			this.lblClaimPatientStatus = new System.Windows.Forms.Label();
			// panel2
			//
			this.panel2 = new System.Windows.Forms.Panel();
			this.comboClaimPatientRelation = new System.Windows.Forms.ComboBox();
			this.lblPatientRelation = new System.Windows.Forms.Label();
			// panel1
			//
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdoClaimPatientMale = new System.Windows.Forms.RadioButton();
			this.rdoClaimPatientFemale = new System.Windows.Forms.RadioButton();
			this.lblClaimPatientSex = new System.Windows.Forms.Label();
			// txtClaimPatientZip
			//
			this.txtClaimPatientZip = new System.Windows.Forms.TextBox();
			this.lblClaimPatientZip = new System.Windows.Forms.Label();
			// txtClaimPatientState
			//
			this.txtClaimPatientState = new System.Windows.Forms.TextBox();
			this.lblClaimPatientState = new System.Windows.Forms.Label();
			// txtClaimPatientCity
			//
			this.txtClaimPatientCity = new System.Windows.Forms.TextBox();
			this.lblClaimPatientCity = new System.Windows.Forms.Label();
			this.lblClaimPatientAddress = new System.Windows.Forms.Label();
			// txtClaimPatientAddress2
			//
			this.txtClaimPatientAddress2 = new System.Windows.Forms.TextBox();
			// txtClaimPatientAddress1
			//
			this.txtClaimPatientAddress1 = new System.Windows.Forms.TextBox();
			this.lblClaimPatientDOB = new System.Windows.Forms.Label();
			// dtpClaimPatientDOB
			//
			this.dtpClaimPatientDOB = new System.Windows.Forms.DateTimePicker();
			this.tabDiagnosis = new System.Windows.Forms.TabPage();
			this.labelLabs = new System.Windows.Forms.Label();
			this.comboLabs = new System.Windows.Forms.ComboBox();
			this.comboExamCPT = new System.Windows.Forms.ComboBox();
			this.label82 = new System.Windows.Forms.Label();
			this.checkExam = new System.Windows.Forms.CheckBox();
			this.groupProServ = new System.Windows.Forms.GroupBox();
			// txtModifier2
			//
			this.txtModifier2 = new System.Windows.Forms.TextBox();
			// txtModifier5
			//
			this.txtModifier5 = new System.Windows.Forms.TextBox();
			// txtModifier4
			//
			this.txtModifier4 = new System.Windows.Forms.TextBox();
			// txtModifier3
			//
			this.txtModifier3 = new System.Windows.Forms.TextBox();
			this.label47 = new System.Windows.Forms.Label();
			// txtModifier1
			//
			this.txtModifier1 = new System.Windows.Forms.TextBox();
			this.label46 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			// txtAmntDue
			//
			this.txtAmntDue = new System.Windows.Forms.TextBox();
			// txtPaid
			//
			this.txtPaid = new System.Windows.Forms.TextBox();
			// txtTotal
			//
			this.txtTotal = new System.Windows.Forms.TextBox();
			// btnAddRow
			//
			this.btnAddRow = new System.Windows.Forms.Button();
			// labelDollar5
			//
			this.labelDollar5 = new System.Windows.Forms.Label();
			// checkEPSDT5
			//
			this.checkEPSDT5 = new System.Windows.Forms.CheckBox();
			// checkEMG5
			//
			this.checkEMG5 = new System.Windows.Forms.CheckBox();
			// txtUnits5
			//
			this.txtUnits5 = new System.Windows.Forms.TextBox();
			// txtCharges5
			//
			this.txtCharges5 = new System.Windows.Forms.TextBox();
			// txtDiagCode2_5
			//
			this.txtDiagCode2_5 = new System.Windows.Forms.TextBox();
			// txtDiagCode3_5
			//
			this.txtDiagCode3_5 = new System.Windows.Forms.TextBox();
			// txtDiagCode4_5
			//
			this.txtDiagCode4_5 = new System.Windows.Forms.TextBox();
			// txtDiagCode1_5
			//
			this.txtDiagCode1_5 = new System.Windows.Forms.TextBox();
			// comboProcedure5
			//
			this.comboProcedure5 = new System.Windows.Forms.ComboBox();
			// comboPOS5
			//
			this.comboPOS5 = new System.Windows.Forms.ComboBox();
			// dtpServiceToDate5
			//
			this.dtpServiceToDate5 = new System.Windows.Forms.DateTimePicker();
			// dtpServiceFromDate5
			//
			this.dtpServiceFromDate5 = new System.Windows.Forms.DateTimePicker();
			this.labelProc5 = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			// checkEPSDT4
			//
			this.checkEPSDT4 = new System.Windows.Forms.CheckBox();
			// checkEMG4
			//
			this.checkEMG4 = new System.Windows.Forms.CheckBox();
			// txtUnits4
			//
			this.txtUnits4 = new System.Windows.Forms.TextBox();
			// txtCharges4
			//
			this.txtCharges4 = new System.Windows.Forms.TextBox();
			// txtDiagCode2_4
			//
			this.txtDiagCode2_4 = new System.Windows.Forms.TextBox();
			// txtDiagCode3_4
			//
			this.txtDiagCode3_4 = new System.Windows.Forms.TextBox();
			// txtDiagCode4_4
			//
			this.txtDiagCode4_4 = new System.Windows.Forms.TextBox();
			// txtDiagCode1_4
			//
			this.txtDiagCode1_4 = new System.Windows.Forms.TextBox();
			// comboProcedure4
			//
			this.comboProcedure4 = new System.Windows.Forms.ComboBox();
			// comboPOS4
			//
			this.comboPOS4 = new System.Windows.Forms.ComboBox();
			// dtpServiceToDate4
			//
			this.dtpServiceToDate4 = new System.Windows.Forms.DateTimePicker();
			// dtpServiceFromDate4
			//
			this.dtpServiceFromDate4 = new System.Windows.Forms.DateTimePicker();
			this.labelProc4 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			// checkEPSDT3
			//
			this.checkEPSDT3 = new System.Windows.Forms.CheckBox();
			// checkEMG3
			//
			this.checkEMG3 = new System.Windows.Forms.CheckBox();
			// txtUnits3
			//
			this.txtUnits3 = new System.Windows.Forms.TextBox();
			// txtCharges3
			//
			this.txtCharges3 = new System.Windows.Forms.TextBox();
			// txtDiagCode2_3
			//
			this.txtDiagCode2_3 = new System.Windows.Forms.TextBox();
			// txtDiagCode3_3
			//
			this.txtDiagCode3_3 = new System.Windows.Forms.TextBox();
			// txtDiagCode4_3
			//
			this.txtDiagCode4_3 = new System.Windows.Forms.TextBox();
			// txtDiagCode1_3
			//
			this.txtDiagCode1_3 = new System.Windows.Forms.TextBox();
			// comboProcedure3
			//
			this.comboProcedure3 = new System.Windows.Forms.ComboBox();
			// comboPOS3
			//
			this.comboPOS3 = new System.Windows.Forms.ComboBox();
			// dtpServiceToDate3
			//
			this.dtpServiceToDate3 = new System.Windows.Forms.DateTimePicker();
			// dtpServiceFromDate3
			//
			this.dtpServiceFromDate3 = new System.Windows.Forms.DateTimePicker();
			this.labelProc3 = new System.Windows.Forms.Label();
			this.labelDollar2 = new System.Windows.Forms.Label();
			// checkEPSDT2
			//
			this.checkEPSDT2 = new System.Windows.Forms.CheckBox();
			// checkEMG2
			//
			this.checkEMG2 = new System.Windows.Forms.CheckBox();
			// txtUnits2
			//
			this.txtUnits2 = new System.Windows.Forms.TextBox();
			// txtCharges2
			//
			this.txtCharges2 = new System.Windows.Forms.TextBox();
			// txtDiagCode2_2
			//
			this.txtDiagCode2_2 = new System.Windows.Forms.TextBox();
			// txtDiagCode3_2
			//
			this.txtDiagCode3_2 = new System.Windows.Forms.TextBox();
			// txtDiagCode4_2
			//
			this.txtDiagCode4_2 = new System.Windows.Forms.TextBox();
			// txtDiagCode1_2
			//
			this.txtDiagCode1_2 = new System.Windows.Forms.TextBox();
			// comboProcedure2
			//
			this.comboProcedure2 = new System.Windows.Forms.ComboBox();
			// comboPOS2
			//
			this.comboPOS2 = new System.Windows.Forms.ComboBox();
			// dtpServiceToDate2
			//
			this.dtpServiceToDate2 = new System.Windows.Forms.DateTimePicker();
			// dtpServiceFromDate2
			//
			this.dtpServiceFromDate2 = new System.Windows.Forms.DateTimePicker();
			this.labelProc2 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.labelDollar1 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			// checkEPSDT1
			//
			this.checkEPSDT1 = new System.Windows.Forms.CheckBox();
			// checkEMG1
			//
			this.checkEMG1 = new System.Windows.Forms.CheckBox();
			// txtUnits1
			//
			this.txtUnits1 = new System.Windows.Forms.TextBox();
			// txtCharges1
			//
			this.txtCharges1 = new System.Windows.Forms.TextBox();
			// txtDiagCode2_1
			//
			this.txtDiagCode2_1 = new System.Windows.Forms.TextBox();
			// txtDiagCode3_1
			//
			this.txtDiagCode3_1 = new System.Windows.Forms.TextBox();
			// txtDiagCode4_1
			//
			this.txtDiagCode4_1 = new System.Windows.Forms.TextBox();
			// txtDiagCode1_1
			//
			this.txtDiagCode1_1 = new System.Windows.Forms.TextBox();
			// comboProcedure1
			//
			this.comboProcedure1 = new System.Windows.Forms.ComboBox();
			// comboPOS1
			//
			this.comboPOS1 = new System.Windows.Forms.ComboBox();
			// dtpServiceToDate1
			//
			this.dtpServiceToDate1 = new System.Windows.Forms.DateTimePicker();
			// dtpServiceFromDate1
			//
			this.dtpServiceFromDate1 = new System.Windows.Forms.DateTimePicker();
			this.labelProc1 = new System.Windows.Forms.Label();
			this.groupDiagnosis = new System.Windows.Forms.GroupBox();
			// comboSecondaryDiag
			//
			this.comboSecondaryDiag = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			// comboTertiaryDiag
			//
			this.comboTertiaryDiag = new System.Windows.Forms.ComboBox();
			this.label28 = new System.Windows.Forms.Label();
			// comboQuaternaryDiag
			//
			this.comboQuaternaryDiag = new System.Windows.Forms.ComboBox();
			this.label27 = new System.Windows.Forms.Label();
			// comboPrimaryDiag
			//
			this.comboPrimaryDiag = new System.Windows.Forms.ComboBox();
			// checkDilation
			//
			this.checkDilation = new System.Windows.Forms.CheckBox();
			// checkRefraction
			//
			this.checkRefraction = new System.Windows.Forms.CheckBox();
			// comboExamType
			//
			this.comboExamType = new System.Windows.Forms.ComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			// dtpDateOfService
			//
			this.dtpDateOfService = new System.Windows.Forms.DateTimePicker();
			this.tabPrescription = new System.Windows.Forms.TabPage();
			this.tcSP = new System.Windows.Forms.TabControl();
			this.tabPage10 = new System.Windows.Forms.TabPage();
			this.tabPage11 = new System.Windows.Forms.TabPage();
			this.tabPage12 = new System.Windows.Forms.TabPage();
			this.tabPage13 = new System.Windows.Forms.TabPage();
			this.comboRxDates = new System.Windows.Forms.ComboBox();
			this.label76 = new System.Windows.Forms.Label();
			this.label214 = new System.Windows.Forms.Label();
			this.txtPdMonoLeft = new System.Windows.Forms.TextBox();
			this.label213 = new System.Windows.Forms.Label();
			this.txtPdMonoRight = new System.Windows.Forms.TextBox();
			this.label217 = new System.Windows.Forms.Label();
			this.label218 = new System.Windows.Forms.Label();
			this.label219 = new System.Windows.Forms.Label();
			this.label220 = new System.Windows.Forms.Label();
			this.label221 = new System.Windows.Forms.Label();
			this.label71 = new System.Windows.Forms.Label();
			this.label72 = new System.Windows.Forms.Label();
			this.label73 = new System.Windows.Forms.Label();
			this.label74 = new System.Windows.Forms.Label();
			// txtLeftVertPrism
			//
			this.txtLeftVertPrism = new System.Windows.Forms.TextBox();
			// txtLeftCylinder
			//
			this.txtLeftCylinder = new System.Windows.Forms.TextBox();
			// txtRightAdd
			//
			this.txtRightAdd = new System.Windows.Forms.TextBox();
			// txtLeftHorizPrism
			//
			this.txtLeftHorizPrism = new System.Windows.Forms.TextBox();
			// txtPdBinDistant
			//
			this.txtPdBinDistant = new System.Windows.Forms.TextBox();
			// txtLeftSphere
			//
			this.txtLeftSphere = new System.Windows.Forms.TextBox();
			// txtLeftAxis
			//
			this.txtLeftAxis = new System.Windows.Forms.TextBox();
			// txtRightSegHeight
			//
			this.txtRightSegHeight = new System.Windows.Forms.TextBox();
			// txtPdBinNear
			//
			this.txtPdBinNear = new System.Windows.Forms.TextBox();
			// txtRightSphere
			//
			this.txtRightSphere = new System.Windows.Forms.TextBox();
			// txtLeftSegHeight
			//
			this.txtLeftSegHeight = new System.Windows.Forms.TextBox();
			// txtRightHorizPrism
			//
			this.txtRightHorizPrism = new System.Windows.Forms.TextBox();
			// txtRightAxis
			//
			this.txtRightAxis = new System.Windows.Forms.TextBox();
			// txtRightVertPrism
			//
			this.txtRightVertPrism = new System.Windows.Forms.TextBox();
			// txtRightCylinder
			//
			this.txtRightCylinder = new System.Windows.Forms.TextBox();
			// txtLeftAdd
			//
			this.txtLeftAdd = new System.Windows.Forms.TextBox();
			this.label216 = new System.Windows.Forms.Label();
			this.label215 = new System.Windows.Forms.Label();
			this.tabLens = new System.Windows.Forms.TabPage();
			this.groupLens = new System.Windows.Forms.GroupBox();
			// comboGlass
			//
			this.comboGlass = new System.Windows.Forms.ComboBox();
			this.label45 = new System.Windows.Forms.Label();
			// comboMirror
			//
			this.comboMirror = new System.Windows.Forms.ComboBox();
			this.label43 = new System.Windows.Forms.Label();
			// comboTintOther
			//
			this.comboTintOther = new System.Windows.Forms.ComboBox();
			this.label41 = new System.Windows.Forms.Label();
			// comboBevel
			//
			this.comboBevel = new System.Windows.Forms.ComboBox();
			this.label109 = new System.Windows.Forms.Label();
			this.label108 = new System.Windows.Forms.Label();
			// txtTintPercent
			//
			this.txtTintPercent = new System.Windows.Forms.TextBox();
			// comboTintSample
			//
			this.comboTintSample = new System.Windows.Forms.ComboBox();
			this.label107 = new System.Windows.Forms.Label();
			// comboTintColor
			//
			this.comboTintColor = new System.Windows.Forms.ComboBox();
			this.label106 = new System.Windows.Forms.Label();
			// txtBaseCurveLeft
			//
			this.txtBaseCurveLeft = new System.Windows.Forms.TextBox();
			this.label105 = new System.Windows.Forms.Label();
			// txtBaseCurveRight
			//
			this.txtBaseCurveRight = new System.Windows.Forms.TextBox();
			this.label104 = new System.Windows.Forms.Label();
			this.label103 = new System.Windows.Forms.Label();
			// comboOther
			//
			this.comboOther = new System.Windows.Forms.ComboBox();
			this.label48 = new System.Windows.Forms.Label();
			// comboTintType
			//
			this.comboTintType = new System.Windows.Forms.ComboBox();
			// comboUV
			//
			this.comboUV = new System.Windows.Forms.ComboBox();
			this.label49 = new System.Windows.Forms.Label();
			// comboLensMaterial
			//
			this.comboLensMaterial = new System.Windows.Forms.ComboBox();
			// comboSCR
			//
			this.comboSCR = new System.Windows.Forms.ComboBox();
			// comboAR
			//
			this.comboAR = new System.Windows.Forms.ComboBox();
			// comboEdge
			//
			this.comboEdge = new System.Windows.Forms.ComboBox();
			// comboLensStyle
			//
			this.comboLensStyle = new System.Windows.Forms.ComboBox();
			// comboLensType
			//
			this.comboLensType = new System.Windows.Forms.ComboBox();
			this.label50 = new System.Windows.Forms.Label();
			this.label51 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.label53 = new System.Windows.Forms.Label();
			this.label54 = new System.Windows.Forms.Label();
			this.label55 = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.checkLens = new System.Windows.Forms.CheckBox();
			this.tabFrameContacts = new System.Windows.Forms.TabPage();
			this.groupContacts = new System.Windows.Forms.GroupBox();
			// comboContactService
			//
			this.comboContactService = new System.Windows.Forms.ComboBox();
			this.label81 = new System.Windows.Forms.Label();
			// txtPriorAuth
			//
			this.txtPriorAuth = new System.Windows.Forms.TextBox();
			this.label80 = new System.Windows.Forms.Label();
			// comboSupplyProgram
			//
			this.comboSupplyProgram = new System.Windows.Forms.ComboBox();
			this.label79 = new System.Windows.Forms.Label();
			// comboElectiveReason
			//
			this.comboElectiveReason = new System.Windows.Forms.ComboBox();
			this.labelElectiveReason = new System.Windows.Forms.Label();
			// comboContactType
			//
			this.comboContactType = new System.Windows.Forms.ComboBox();
			this.label78 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.rbElectiveContacts = new System.Windows.Forms.RadioButton();
			this.rbCoveredContacts = new System.Windows.Forms.RadioButton();
			this.checkContacts = new System.Windows.Forms.CheckBox();
			this.groupFrame = new System.Windows.Forms.GroupBox();
			// comboFrameShape
			//
			this.comboFrameShape = new System.Windows.Forms.ComboBox();
			// comboFrameType
			//
			this.comboFrameType = new System.Windows.Forms.ComboBox();
			// comboFrameSource
			//
			this.comboFrameSource = new System.Windows.Forms.ComboBox();
			// comboFrameManu
			//
			this.comboFrameManu = new System.Windows.Forms.ComboBox();
			// comboBox17
			//
			this.comboBox17 = new System.Windows.Forms.ComboBox();
			this.label57 = new System.Windows.Forms.Label();
			// checkBox2
			//
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			// txtFrameColor
			//
			this.txtFrameColor = new System.Windows.Forms.TextBox();
			// txtFrameName
			//
			this.txtFrameName = new System.Windows.Forms.TextBox();
			// txtFrameCollection
			//
			this.txtFrameCollection = new System.Windows.Forms.TextBox();
			// txtEDMeas
			//
			this.txtEDMeas = new System.Windows.Forms.TextBox();
			// txtBMeas
			//
			this.txtBMeas = new System.Windows.Forms.TextBox();
			// txtAMeas
			//
			this.txtAMeas = new System.Windows.Forms.TextBox();
			// txtTemple
			//
			this.txtTemple = new System.Windows.Forms.TextBox();
			// txtDbl
			//
			this.txtDbl = new System.Windows.Forms.TextBox();
			// txtEyeSize
			//
			this.txtEyeSize = new System.Windows.Forms.TextBox();
			this.label58 = new System.Windows.Forms.Label();
			this.label59 = new System.Windows.Forms.Label();
			this.label60 = new System.Windows.Forms.Label();
			this.label61 = new System.Windows.Forms.Label();
			this.label62 = new System.Windows.Forms.Label();
			this.label63 = new System.Windows.Forms.Label();
			this.label64 = new System.Windows.Forms.Label();
			this.label65 = new System.Windows.Forms.Label();
			this.label66 = new System.Windows.Forms.Label();
			this.label67 = new System.Windows.Forms.Label();
			this.label68 = new System.Windows.Forms.Label();
			this.label69 = new System.Windows.Forms.Label();
			this.label70 = new System.Windows.Forms.Label();
			this.checkFrame = new System.Windows.Forms.CheckBox();
			this.tabAdditional = new System.Windows.Forms.TabPage();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			// txtRepairReason
			//
			this.txtRepairReason = new System.Windows.Forms.TextBox();
			this.label83 = new System.Windows.Forms.Label();
			this.checkRepair = new System.Windows.Forms.CheckBox();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			// dateCurrent
			//
			this.dateCurrent = new System.Windows.Forms.DateTimePicker();
			this.label87 = new System.Windows.Forms.Label();
			this.label85 = new System.Windows.Forms.Label();
			this.checkSimilar = new System.Windows.Forms.CheckBox();
			this.checkRelatedIllness = new System.Windows.Forms.CheckBox();
			this.label86 = new System.Windows.Forms.Label();
			// dateSimilar
			//
			this.dateSimilar = new System.Windows.Forms.DateTimePicker();
			this.groupOtherInsured = new System.Windows.Forms.GroupBox();
			// dateOIDOB
			//
			this.dateOIDOB = new System.Windows.Forms.DateTimePicker();
			this.label101 = new System.Windows.Forms.Label();
			this.panel6 = new System.Windows.Forms.Panel();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioOIMale = new System.Windows.Forms.RadioButton();
			this.label100 = new System.Windows.Forms.Label();
			// txtOIPlanName
			//
			this.txtOIPlanName = new System.Windows.Forms.TextBox();
			this.label99 = new System.Windows.Forms.Label();
			// txtOIEmplName
			//
			this.txtOIEmplName = new System.Windows.Forms.TextBox();
			this.label98 = new System.Windows.Forms.Label();
			// txtOIPolicyNum
			//
			this.txtOIPolicyNum = new System.Windows.Forms.TextBox();
			this.label97 = new System.Windows.Forms.Label();
			// txtOIName
			//
			this.txtOIName = new System.Windows.Forms.TextBox();
			this.label96 = new System.Windows.Forms.Label();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			// txtResubmitNum
			//
			this.txtResubmitNum = new System.Windows.Forms.TextBox();
			this.label94 = new System.Windows.Forms.Label();
			// txtResubmitCode
			//
			this.txtResubmitCode = new System.Windows.Forms.TextBox();
			this.label95 = new System.Windows.Forms.Label();
			this.groupHospital = new System.Windows.Forms.GroupBox();
			// dateHospitalTo
			//
			this.dateHospitalTo = new System.Windows.Forms.DateTimePicker();
			this.label92 = new System.Windows.Forms.Label();
			// dateHospitalFrom
			//
			this.dateHospitalFrom = new System.Windows.Forms.DateTimePicker();
			this.label93 = new System.Windows.Forms.Label();
			this.checkHospital = new System.Windows.Forms.CheckBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			// txtReferNPI
			//
			this.txtReferNPI = new System.Windows.Forms.TextBox();
			this.label91 = new System.Windows.Forms.Label();
			// txtReferDoctor
			//
			this.txtReferDoctor = new System.Windows.Forms.TextBox();
			this.label90 = new System.Windows.Forms.Label();
			this.groupUnableToWork = new System.Windows.Forms.GroupBox();
			// comboDisability
			//
			this.comboDisability = new System.Windows.Forms.ComboBox();
			this.label102 = new System.Windows.Forms.Label();
			// dateWorkTo
			//
			this.dateWorkTo = new System.Windows.Forms.DateTimePicker();
			this.label89 = new System.Windows.Forms.Label();
			// dateWorkFrom
			//
			this.dateWorkFrom = new System.Windows.Forms.DateTimePicker();
			this.label88 = new System.Windows.Forms.Label();
			this.checkWork = new System.Windows.Forms.CheckBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.radioRelatedNone = new System.Windows.Forms.RadioButton();
			// comboBox1
			//
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.radioRelatedAuto = new System.Windows.Forms.RadioButton();
			this.label84 = new System.Windows.Forms.Label();
			this.radioRelatedEmpl = new System.Windows.Forms.RadioButton();
			this.radioRelatedOther = new System.Windows.Forms.RadioButton();
			// txtAuthorizationId
			//
			this.txtAuthorizationId = new System.Windows.Forms.TextBox();
			this.lblAuthrizationId = new System.Windows.Forms.Label();
			// cmbLocation
			//
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.lblLoc = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabMemberInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dgDependents).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.dgMemberInfo).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dataGrid1).BeginInit();
			this.groupBox2.SuspendLayout();
			this.tabEligibility.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dgServices).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.dgEligibility).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.grvMember).BeginInit();
			this.tabGetAuth.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dgAuthorization).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.dataGrid2).BeginInit();
			this.groupBox6.SuspendLayout();
			this.grbRequestType.SuspendLayout();
			this.grbAuthExisting.SuspendLayout();
			this.grbGetAuthorization.SuspendLayout();
			this.grbRemoveAuth.SuspendLayout();
			this.tabStatus.SuspendLayout();
			this.tabClaimOrder.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPatient.SuspendLayout();
			this.groupInsured.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.groupPatient.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabDiagnosis.SuspendLayout();
			this.groupProServ.SuspendLayout();
			this.groupDiagnosis.SuspendLayout();
			this.tabPrescription.SuspendLayout();
			this.tcSP.SuspendLayout();
			this.tabLens.SuspendLayout();
			this.groupLens.SuspendLayout();
			this.tabFrameContacts.SuspendLayout();
			this.groupContacts.SuspendLayout();
			this.panel5.SuspendLayout();
			this.groupFrame.SuspendLayout();
			this.tabAdditional.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupOtherInsured.SuspendLayout();
			this.panel6.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupHospital.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupUnableToWork.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl1
			//
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl1.Controls.Add(this.tabMemberInfo);
			this.tabControl1.Controls.Add(this.tabEligibility);
			this.tabControl1.Controls.Add(this.tabGetAuth);
			this.tabControl1.Controls.Add(this.tabStatus);
			this.tabControl1.Font = new Font("Arial", 9.00F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.tabControl1.Location = new Point(13, 36);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(20, 5);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(889, 512);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
			//
			// tabMemberInfo
			//
			this.tabMemberInfo.Controls.Add(this.label113);
			this.tabMemberInfo.Controls.Add(this.label112);
			this.tabMemberInfo.Controls.Add(this.dgDependents);
			this.tabMemberInfo.Controls.Add(this.dgMemberInfo);
			this.tabMemberInfo.Controls.Add(this.groupBox4);
			this.tabMemberInfo.Controls.Add(this.dataGrid1);
			this.tabMemberInfo.Controls.Add(this.groupBox2);
			this.tabMemberInfo.Location = new Point(4, 28);
			this.tabMemberInfo.Name = "tabMemberInfo";
			this.tabMemberInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tabMemberInfo.Size = new Size(881, 480);
			this.tabMemberInfo.TabIndex = 0;
			this.tabMemberInfo.Text = "Member Info";
			this.tabMemberInfo.UseVisualStyleBackColor = true;
			//
			// label113
			//
			this.label113.AutoSize = true;
			this.label113.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label113.Location = new Point(32, 277);
			this.label113.Name = "label113";
			this.label113.Size = new Size(113, 15);
			this.label113.TabIndex = 24;
			this.label113.Text = "Dependent Details:";
			//
			// label112
			//
			this.label112.AutoSize = true;
			this.label112.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label112.Location = new Point(32, 184);
			this.label112.Name = "label112";
			this.label112.Size = new Size(97, 15);
			this.label112.TabIndex = 23;
			this.label112.Text = "Member Details:";
			//
			// dgDependents
			//
			this.dgDependents.AllowUserToAddRows = false;
			this.dgDependents.AllowUserToDeleteRows = false;
			this.dgDependents.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dgDependents.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgDependents.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgDependents.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgDependents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgDependents.Location = new Point(35, 295);
			this.dgDependents.Name = "dgDependents";
			this.dgDependents.ReadOnly = true;
			this.dgDependents.RowHeadersVisible = false;
			this.dgDependents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgDependents.Size = new Size(800, 128);
			this.dgDependents.TabIndex = 22;
			this.dgDependents.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgVSP_Dependents_CellContentClick);
			//
			// dgMemberInfo
			//
			this.dgMemberInfo.AllowUserToAddRows = false;
			this.dgMemberInfo.AllowUserToDeleteRows = false;
			this.dgMemberInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dgMemberInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this.dgMemberInfo.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgMemberInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgMemberInfo.Location = new Point(35, 202);
			this.dgMemberInfo.Name = "dgMemberInfo";
			this.dgMemberInfo.RowHeadersVisible = false;
			this.dgMemberInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgMemberInfo.Size = new Size(800, 72);
			this.dgMemberInfo.TabIndex = 21;
			//
			// groupBox4
			//
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.dtpMemberDOB);
			this.groupBox4.Controls.Add(this.txtAuthNum);
			this.groupBox4.Controls.Add(this.lblAuthNum);
			this.groupBox4.Controls.Add(this.txtFirstName);
			this.groupBox4.Controls.Add(this.lblFirstName);
			this.groupBox4.Controls.Add(this.txtLastName);
			this.groupBox4.Controls.Add(this.lblLastName);
			this.groupBox4.Controls.Add(this.txtMemberID);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Location = new Point(35, 7);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new Size(800, 123);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.ForeColor = Color.SteelBlue;
			this.label1.Location = new Point(276, 106);
			this.label1.Name = "label1";
			this.label1.Size = new Size(214, 15);
			this.label1.TabIndex = 28;
			this.label1.Text = "*Bold requires an exact name match";
			//
			// dtpMemberDOB
			//
			this.dtpMemberDOB.Font = new Font("Arial", 9.75F);
			this.dtpMemberDOB.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpMemberDOB.Location = new Point(248, 75);
			this.dtpMemberDOB.Name = "dtpMemberDOB";
			this.dtpMemberDOB.Size = new Size(138, 22);
			this.dtpMemberDOB.TabIndex = 3;
			//
			// txtAuthNum
			//
			this.txtAuthNum.Font = new Font("Arial", 9.75F);
			this.txtAuthNum.Location = new Point(248, 23);
			this.txtAuthNum.Name = "txtAuthNum";
			this.txtAuthNum.Size = new Size(138, 22);
			this.txtAuthNum.TabIndex = 4;
			//
			// lblAuthNum
			//
			this.lblAuthNum.AutoSize = true;
			this.lblAuthNum.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblAuthNum.Location = new Point(170, 27);
			this.lblAuthNum.Name = "lblAuthNum";
			this.lblAuthNum.Size = new Size(74, 16);
			this.lblAuthNum.TabIndex = 27;
			this.lblAuthNum.Text = "Auth Num :";
			//
			// txtFirstName
			//
			this.txtFirstName.Font = new Font("Arial", 9.75F);
			this.txtFirstName.Location = new Point(545, 75);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new Size(138, 22);
			this.txtFirstName.TabIndex = 2;
			//
			// lblFirstName
			//
			this.lblFirstName.AutoSize = true;
			this.lblFirstName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblFirstName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblFirstName.Location = new Point(452, 77);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new Size(80, 16);
			this.lblFirstName.TabIndex = 24;
			this.lblFirstName.Text = "First Name :";
			this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// txtLastName
			//
			this.txtLastName.Font = new Font("Arial", 9.75F);
			this.txtLastName.Location = new Point(545, 50);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new Size(138, 22);
			this.txtLastName.TabIndex = 1;
			//
			// lblLastName
			//
			this.lblLastName.AutoSize = true;
			this.lblLastName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblLastName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblLastName.Location = new Point(453, 52);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new Size(79, 16);
			this.lblLastName.TabIndex = 22;
			this.lblLastName.Text = "Last Name :";
			this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// txtMemberID
			//
			this.txtMemberID.Font = new Font("Arial", 9.75F);
			this.txtMemberID.Location = new Point(248, 50);
			this.txtMemberID.Name = "txtMemberID";
			this.txtMemberID.Size = new Size(138, 22);
			this.txtMemberID.TabIndex = 0;
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label4.ForeColor = Color.SteelBlue;
			this.label4.Location = new Point(145, 78);
			this.label4.Name = "label4";
			this.label4.Size = new Size(97, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "Date Of Birth :";
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label5.ForeColor = Color.SteelBlue;
			this.label5.Location = new Point(62, 52);
			this.label5.Name = "label5";
			this.label5.Size = new Size(180, 16);
			this.label5.TabIndex = 11;
			this.label5.Text = "Last 4 digits of Member ID :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// dataGrid1
			//
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Font = new Font("Arial", 9.75F);
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new Point(900, 264);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ParentRowsBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGrid1.PreferredColumnWidth = 190;
			this.dataGrid1.PreferredRowHeight = 20;
			this.dataGrid1.Size = new Size(800, 244);
			this.dataGrid1.TabIndex = 19;
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.btnCancel);
			this.groupBox2.Controls.Add(this.btnShowMemberInfo);
			this.groupBox2.Location = new Point(35, 131);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(800, 50);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
			//
			// btnCancel
			//
			this.btnCancel.BackColor = Color.FromArgb(0, 0, 192);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.btnCancel.ForeColor = Color.White;
			this.btnCancel.Location = new Point(408, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(135, 29);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			//
			// btnShowMemberInfo
			//
			this.btnShowMemberInfo.BackColor = Color.FromArgb(0, 0, 192);
			this.btnShowMemberInfo.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.btnShowMemberInfo.ForeColor = Color.White;
			this.btnShowMemberInfo.Location = new Point(258, 13);
			this.btnShowMemberInfo.Name = "btnShowMemberInfo";
			this.btnShowMemberInfo.Size = new Size(141, 29);
			this.btnShowMemberInfo.TabIndex = 6;
			this.btnShowMemberInfo.Text = "Show";
			this.btnShowMemberInfo.UseVisualStyleBackColor = false;
			this.btnShowMemberInfo.Click += new EventHandler(this.btnShowVSP_MemberInfo_Click);
			//
			// tabEligibility
			//
			this.tabEligibility.Controls.Add(this.label115);
			this.tabEligibility.Controls.Add(this.label114);
			this.tabEligibility.Controls.Add(this.splitContainer1);
			this.tabEligibility.Controls.Add(this.dgEligibility);
			this.tabEligibility.Controls.Add(this.groupBox1);
			this.tabEligibility.Controls.Add(this.grvMember);
			this.tabEligibility.Location = new Point(4, 28);
			this.tabEligibility.Name = "tabEligibility";
			this.tabEligibility.Padding = new System.Windows.Forms.Padding(3);
			this.tabEligibility.Size = new Size(881, 480);
			this.tabEligibility.TabIndex = 1;
			this.tabEligibility.Text = "Eligibility";
			this.tabEligibility.UseVisualStyleBackColor = true;
			//
			// label115
			//
			this.label115.AutoSize = true;
			this.label115.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label115.Location = new Point(32, 245);
			this.label115.Name = "label115";
			this.label115.Size = new Size(109, 15);
			this.label115.TabIndex = 11;
			this.label115.Text = "Available Services:";
			//
			// label114
			//
			this.label114.AutoSize = true;
			this.label114.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label114.Location = new Point(32, 119);
			this.label114.Name = "label114";
			this.label114.Size = new Size(100, 15);
			this.label114.TabIndex = 10;
			this.label114.Text = "Eligibility Details:";
			//
			// splitContainer1
			//
			this.splitContainer1.Location = new Point(35, 263);
			this.splitContainer1.Name = "splitContainer1";
			//
			// splitContainer1.Panel1
			//
			this.splitContainer1.Panel1.Controls.Add(this.treeBenefits);
			//
			// splitContainer1.Panel2
			//
			this.splitContainer1.Panel2.Controls.Add(this.dgServices);
			this.splitContainer1.Size = new Size(800, 159);
			this.splitContainer1.SplitterDistance = 154;
			this.splitContainer1.TabIndex = 3;
			//
			// treeBenefits
			//
			this.treeBenefits.Location = new Point(0, 0);
			this.treeBenefits.Name = "treeBenefits";
			this.treeBenefits.Size = new Size(155, 159);
			this.treeBenefits.TabIndex = 0;
			this.treeBenefits.AfterSelect += new TreeViewEventHandler(this.treeBenefits_AfterSelect);
			//
			// dgServices
			//
			this.dgServices.AllowUserToAddRows = false;
			this.dgServices.AllowUserToDeleteRows = false;
			this.dgServices.AllowUserToOrderColumns = true;
			this.dgServices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgServices.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgServices.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgServices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgServices.Location = new Point(0, 0);
			this.dgServices.Name = "dgServices";
			this.dgServices.ReadOnly = true;
			this.dgServices.RowHeadersVisible = false;
			this.dgServices.Size = new Size(641, 159);
			this.dgServices.TabIndex = 0;
			this.dgServices.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgVSP_Services_CellContentClick);
			//
			// dgEligibility
			//
			this.dgEligibility.AllowUserToAddRows = false;
			this.dgEligibility.AllowUserToDeleteRows = false;
			this.dgEligibility.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgEligibility.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgEligibility.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgEligibility.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgEligibility.Location = new Point(35, 137);
			this.dgEligibility.Name = "dgEligibility";
			this.dgEligibility.RowHeadersVisible = false;
			this.dgEligibility.Size = new Size(800, 105);
			this.dgEligibility.TabIndex = 2;
			this.dgEligibility.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgVSP_Eligibility_CellContentClick);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.btnEligibility);
			this.groupBox1.Location = new Point(35, 41);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(800, 75);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			//
			// button1
			//
			this.button1.BackColor = Color.FromArgb(0, 0, 192);
			this.button1.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.button1.ForeColor = Color.White;
			this.button1.Location = new Point(404, 25);
			this.button1.Name = "button1";
			this.button1.Size = new Size(106, 35);
			this.button1.TabIndex = 1;
			this.button1.Text = "Cancel";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			//
			// btnEligibility
			//
			this.btnEligibility.BackColor = Color.FromArgb(0, 0, 192);
			this.btnEligibility.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.btnEligibility.ForeColor = Color.White;
			this.btnEligibility.Location = new Point(291, 25);
			this.btnEligibility.Name = "btnEligibility";
			this.btnEligibility.Size = new Size(107, 35);
			this.btnEligibility.TabIndex = 0;
			this.btnEligibility.Text = "Show";
			this.btnEligibility.UseVisualStyleBackColor = false;
			this.btnEligibility.Click += new EventHandler(this.btnVSP_Eligibility_Click);
			//
			// grvMember
			//
			this.grvMember.DataMember = "";
			this.grvMember.Font = new Font("Arial", 9.75F);
			this.grvMember.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grvMember.Location = new Point(900, 263);
			this.grvMember.Name = "grvMember";
			this.grvMember.Size = new Size(800, 244);
			this.grvMember.TabIndex = 5;
			//
			// tabGetAuth
			//
			this.tabGetAuth.Controls.Add(this.label116);
			this.tabGetAuth.Controls.Add(this.dgAuthorization);
			this.tabGetAuth.Controls.Add(this.dataGrid2);
			this.tabGetAuth.Controls.Add(this.groupBox6);
			this.tabGetAuth.Controls.Add(this.grbRequestType);
			this.tabGetAuth.Controls.Add(this.grbAuthExisting);
			this.tabGetAuth.Controls.Add(this.grbGetAuthorization);
			this.tabGetAuth.Controls.Add(this.grbRemoveAuth);
			this.tabGetAuth.Location = new Point(4, 28);
			this.tabGetAuth.Name = "tabGetAuth";
			this.tabGetAuth.Size = new Size(881, 480);
			this.tabGetAuth.TabIndex = 2;
			this.tabGetAuth.Text = "Authorization";
			this.tabGetAuth.UseVisualStyleBackColor = true;
			//
			// label116
			//
			this.label116.AutoSize = true;
			this.label116.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label116.Location = new Point(37, 358);
			this.label116.Name = "label116";
			this.label116.Size = new Size(122, 15);
			this.label116.TabIndex = 23;
			this.label116.Text = "Authorization Details:";
			//
			// dgAuthorization
			//
			this.dgAuthorization.AllowUserToAddRows = false;
			this.dgAuthorization.AllowUserToDeleteRows = false;
			this.dgAuthorization.AllowUserToOrderColumns = true;
			this.dgAuthorization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.dgAuthorization.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgAuthorization.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
			this.dgAuthorization.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgAuthorization.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgAuthorization.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgAuthorization.Location = new Point(39, 376);
			this.dgAuthorization.Name = "dgAuthorization";
			this.dgAuthorization.ReadOnly = true;
			this.dgAuthorization.RowHeadersVisible = false;
			this.dgAuthorization.Size = new Size(801, 101);
			this.dgAuthorization.TabIndex = 3;
			this.dgAuthorization.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgVSP_Authorization_CellContentClick);
			//
			// dataGrid2
			//
			this.dataGrid2.DataMember = "";
			this.dataGrid2.Font = new Font("Arial", 9.75F);
			this.dataGrid2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid2.Location = new Point(939, 349);
			this.dataGrid2.Name = "dataGrid2";
			this.dataGrid2.ParentRowsBackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataGrid2.PreferredColumnWidth = 190;
			this.dataGrid2.PreferredRowHeight = 20;
			this.dataGrid2.Size = new Size(803, 188);
			this.dataGrid2.TabIndex = 21;
			//
			// groupBox6
			//
			this.groupBox6.AutoSize = true;
			this.groupBox6.Controls.Add(this.button4);
			this.groupBox6.Controls.Add(this.btnAuth);
			this.groupBox6.Controls.Add(this.button3);
			this.groupBox6.Location = new Point(39, 275);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new Size(802, 72);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			//
			// button4
			//
			this.button4.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.button4.Location = new Point(593, 20);
			this.button4.Name = "button4";
			this.button4.Size = new Size(153, 28);
			this.button4.TabIndex = 14;
			this.button4.Text = "Load Saved Auth";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Visible = false;
			this.button4.Click += new EventHandler(this.button4_Click);
			//
			// btnAuth
			//
			this.btnAuth.BackColor = Color.FromArgb(0, 0, 192);
			this.btnAuth.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.btnAuth.ForeColor = Color.White;
			this.btnAuth.Location = new Point(281, 20);
			this.btnAuth.Name = "btnAuth";
			this.btnAuth.Size = new Size(111, 28);
			this.btnAuth.TabIndex = 0;
			this.btnAuth.Text = "Submit";
			this.btnAuth.UseVisualStyleBackColor = false;
			this.btnAuth.Click += new EventHandler(this.btnVSP_Submit_Click);
			//
			// button3
			//
			this.button3.BackColor = Color.FromArgb(0, 0, 192);
			this.button3.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.button3.ForeColor = Color.White;
			this.button3.Location = new Point(407, 20);
			this.button3.Name = "button3";
			this.button3.Size = new Size(115, 28);
			this.button3.TabIndex = 1;
			this.button3.Text = "Cancel";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new EventHandler(this.button3_Click);
			//
			// grbRequestType
			//
			this.grbRequestType.Controls.Add(this.rbDeleteAuth);
			this.grbRequestType.Controls.Add(this.rbGetExistingAuth);
			this.grbRequestType.Controls.Add(this.rbGetAuthorization);
			this.grbRequestType.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.grbRequestType.Location = new Point(40, 16);
			this.grbRequestType.Name = "grbRequestType";
			this.grbRequestType.Size = new Size(801, 48);
			this.grbRequestType.TabIndex = 0;
			this.grbRequestType.TabStop = false;
			this.grbRequestType.Text = "Request Type";
			//
			// rbDeleteAuth
			//
			this.rbDeleteAuth.AutoSize = true;
			this.rbDeleteAuth.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.rbDeleteAuth.Location = new Point(511, 19);
			this.rbDeleteAuth.Name = "rbDeleteAuth";
			this.rbDeleteAuth.Size = new Size(133, 19);
			this.rbDeleteAuth.TabIndex = 2;
			this.rbDeleteAuth.Text = "Delete Authorization";
			this.rbDeleteAuth.UseVisualStyleBackColor = true;
			this.rbDeleteAuth.CheckedChanged += new EventHandler(this.rbDeleteAuth_CheckedChanged);
			//
			// rbGetExistingAuth
			//
			this.rbGetExistingAuth.AutoSize = true;
			this.rbGetExistingAuth.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.rbGetExistingAuth.Location = new Point(297, 19);
			this.rbGetExistingAuth.Name = "rbGetExistingAuth";
			this.rbGetExistingAuth.Size = new Size(169, 19);
			this.rbGetExistingAuth.TabIndex = 1;
			this.rbGetExistingAuth.Text = "Get Existing Authorizations";
			this.rbGetExistingAuth.UseVisualStyleBackColor = true;
			this.rbGetExistingAuth.CheckedChanged += new EventHandler(this.rbGetExistingAuth_CheckedChanged);
			//
			// rbGetAuthorization
			//
			this.rbGetAuthorization.AutoSize = true;
			this.rbGetAuthorization.Checked = true;
			this.rbGetAuthorization.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.rbGetAuthorization.Location = new Point(135, 19);
			this.rbGetAuthorization.Name = "rbGetAuthorization";
			this.rbGetAuthorization.Size = new Size(122, 19);
			this.rbGetAuthorization.TabIndex = 0;
			this.rbGetAuthorization.TabStop = true;
			this.rbGetAuthorization.Text = "New Authorization";
			this.rbGetAuthorization.UseVisualStyleBackColor = true;
			this.rbGetAuthorization.CheckedChanged += new EventHandler(this.rbGetAuthorization_CheckedChanged);
			//
			// grbAuthExisting
			//
			this.grbAuthExisting.Controls.Add(this.buttonDownloadAuthMember);
			this.grbAuthExisting.Controls.Add(this.textBoxDownloadAuthMember);
			this.grbAuthExisting.Controls.Add(this.labelDownloadAuthMember);
			this.grbAuthExisting.Controls.Add(this.labelGetAuth);
			this.grbAuthExisting.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.grbAuthExisting.Location = new Point(39, 71);
			this.grbAuthExisting.Name = "grbAuthExisting";
			this.grbAuthExisting.Size = new Size(802, 205);
			this.grbAuthExisting.TabIndex = 55;
			this.grbAuthExisting.TabStop = false;
			this.grbAuthExisting.Text = "Authorizations";
			this.grbAuthExisting.Visible = false;
			//
			// buttonDownloadAuthMember
			//
			this.buttonDownloadAuthMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDownloadAuthMember.BackColor = Color.FromArgb(0, 0, 192);
			this.buttonDownloadAuthMember.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.buttonDownloadAuthMember.ForeColor = Color.White;
			this.buttonDownloadAuthMember.Location = new Point(629, 170);
			this.buttonDownloadAuthMember.Name = "buttonDownloadAuthMember";
			this.buttonDownloadAuthMember.Size = new Size(168, 28);
			this.buttonDownloadAuthMember.TabIndex = 54;
			this.buttonDownloadAuthMember.Text = "Replace Member";
			this.buttonDownloadAuthMember.UseVisualStyleBackColor = false;
			this.buttonDownloadAuthMember.Visible = false;
			this.buttonDownloadAuthMember.Click += new EventHandler(this.buttonDownloadAuthMember_Click);
			//
			// textBoxDownloadAuthMember
			//
			this.textBoxDownloadAuthMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxDownloadAuthMember.Location = new Point(480, 174);
			this.textBoxDownloadAuthMember.Name = "textBoxDownloadAuthMember";
			this.textBoxDownloadAuthMember.Size = new Size(140, 22);
			this.textBoxDownloadAuthMember.TabIndex = 53;
			this.textBoxDownloadAuthMember.Visible = false;
			//
			// labelDownloadAuthMember
			//
			this.labelDownloadAuthMember.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelDownloadAuthMember.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			this.labelDownloadAuthMember.Location = new Point(477, 106);
			this.labelDownloadAuthMember.Name = "labelDownloadAuthMember";
			this.labelDownloadAuthMember.Size = new Size(320, 67);
			this.labelDownloadAuthMember.TabIndex = 52;
			this.labelDownloadAuthMember.Text = "Enter an Service Request number in the box below and press the button to replace the Member info in Patient->Insurance Primary information";
			this.labelDownloadAuthMember.Visible = false;
			//
			// labelGetAuth
			// 
			this.labelGetAuth.Location = new Point(18, 28);
			this.labelGetAuth.Name = "labelGetAuth";
			this.labelGetAuth.Size = new Size(350, 70);
			this.labelGetAuth.TabIndex = 54;
			this.labelGetAuth.Text = "It is no longer necessary to enter in the Auth number.  \r\nPressing submit will dow" +
    "nload all Service Requests (i.e. authorizations) for this patient.";
			//
			// grbGetAuthorization
			//
			this.grbGetAuthorization.Controls.Add(this.cdRelationAuth);
			this.grbGetAuthorization.Controls.Add(this.listServices);
			this.grbGetAuthorization.Controls.Add(this.comboBenefit);
			this.grbGetAuthorization.Controls.Add(this.checkSplitService);
			this.grbGetAuthorization.Controls.Add(this.dateBackDate);
			this.grbGetAuthorization.Controls.Add(this.checkBackDated);
			this.grbGetAuthorization.Controls.Add(this.label7);
			this.grbGetAuthorization.Controls.Add(this.dtpAuthPatientDOB);
			this.grbGetAuthorization.Controls.Add(this.lblBenifitName);
			this.grbGetAuthorization.Controls.Add(this.label8);
			this.grbGetAuthorization.Controls.Add(this.lblPatientDOB);
			this.grbGetAuthorization.Controls.Add(this.txtAuthPatientName);
			this.grbGetAuthorization.Controls.Add(this.lblPatientId);
			this.grbGetAuthorization.Controls.Add(this.txtMemberZip);
			this.grbGetAuthorization.Controls.Add(this.lblZip);
			this.grbGetAuthorization.Controls.Add(this.txtMemberState);
			this.grbGetAuthorization.Controls.Add(this.lblState);
			this.grbGetAuthorization.Controls.Add(this.txtMemberCity);
			this.grbGetAuthorization.Controls.Add(this.lblMemberCity);
			this.grbGetAuthorization.Controls.Add(this.txtMemberAddress);
			this.grbGetAuthorization.Controls.Add(this.lblMemberAddress);
			this.grbGetAuthorization.Controls.Add(this.txtAuthMemberName);
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
		}
	}
}
