using normeto.libs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Insight3
{
	public partial class adminPage_integrations : Callaren.AdminUserControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
			this.D = new System.Windows.Forms.RichTextBox();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.tabControl5 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label48 = new System.Windows.Forms.Label();
			this.tabControl3 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.abb_shipto = new System.Windows.Forms.TextBox();
			this.label69 = new System.Windows.Forms.Label();
			this.abb_zipcode = new System.Windows.Forms.TextBox();
			this.abbLoc = new System.Windows.Forms.ComboBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.label53 = new System.Windows.Forms.Label();
			this.abb_ponum = new System.Windows.Forms.TextBox();
			this.abb_Name = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.abb_phone = new System.Windows.Forms.MaskedTextBox();
			this.chkAbbVS = new System.Windows.Forms.CheckBox();
			this.label16 = new System.Windows.Forms.Label();
			this.abb_city = new System.Windows.Forms.ComboBox();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.label88 = new System.Windows.Forms.Label();
			this.listView2 = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.abb_address2 = new System.Windows.Forms.TextBox();
			this.label87 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.abb_address1 = new System.Windows.Forms.TextBox();
			this.abbInactive = new System.Windows.Forms.RadioButton();
			this.label86 = new System.Windows.Forms.Label();
			this.abbActive = new System.Windows.Forms.RadioButton();
			this.abb_state = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.abb_customerid = new System.Windows.Forms.TextBox();
			this.button11 = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.button12 = new System.Windows.Forms.Button();
			this.tabPage10 = new System.Windows.Forms.TabPage();
			this.edr_zip = new System.Windows.Forms.TextBox();
			this.edrLoc = new System.Windows.Forms.ComboBox();
			this.label35 = new System.Windows.Forms.Label();
			this.edr_po_grp = new System.Windows.Forms.TextBox();
			this.edr_name = new System.Windows.Forms.TextBox();
			this.label36 = new System.Windows.Forms.Label();
			this.edr_phone = new System.Windows.Forms.MaskedTextBox();
			this.label62 = new System.Windows.Forms.Label();
			this.edr_city = new System.Windows.Forms.ComboBox();
			this.edrTC = new System.Windows.Forms.TabControl();
			this.label70 = new System.Windows.Forms.Label();
			this.edrLV = new System.Windows.Forms.ListView();
			this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
			this.edr_address2 = new System.Windows.Forms.TextBox();
			this.label71 = new System.Windows.Forms.Label();
			this.edr_address1 = new System.Windows.Forms.TextBox();
			this.label72 = new System.Windows.Forms.Label();
			this.edr_state = new System.Windows.Forms.ComboBox();
			this.label73 = new System.Windows.Forms.Label();
			this.edr_customerid = new System.Windows.Forms.TextBox();
			this.label75 = new System.Windows.Forms.Label();
			this.label77 = new System.Windows.Forms.Label();
			this.button21 = new System.Windows.Forms.Button();
			this.pictureBox9 = new System.Windows.Forms.PictureBox();
			this.label79 = new System.Windows.Forms.Label();
			this.edrInactive = new System.Windows.Forms.RadioButton();
			this.edrActive = new System.Windows.Forms.RadioButton();
			this.button23 = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.pictureBox15 = new System.Windows.Forms.PictureBox();
			this.chkOGPVS = new System.Windows.Forms.CheckBox();
			this.ogpZip = new System.Windows.Forms.TextBox();
			this.ogpEmail = new System.Windows.Forms.TextBox();
			this.label27 = new System.Windows.Forms.Label();
			this.ogpShipTo = new System.Windows.Forms.TextBox();
			this.ogpName = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.ogpPhone = new System.Windows.Forms.MaskedTextBox();
			this.ogpLoc = new System.Windows.Forms.ComboBox();
			this.label38 = new System.Windows.Forms.Label();
			this.label39 = new System.Windows.Forms.Label();
			this.ogpCity = new System.Windows.Forms.ComboBox();
			this.label40 = new System.Windows.Forms.Label();
			this.ogpAddr2 = new System.Windows.Forms.TextBox();
			this.textBox10 = new System.Windows.Forms.TextBox();
			this.label41 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.ogpAddr1 = new System.Windows.Forms.TextBox();
			this.tabControl4 = new System.Windows.Forms.TabControl();
			this.label43 = new System.Windows.Forms.Label();
			this.listView5 = new System.Windows.Forms.ListView();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.ogpState = new System.Windows.Forms.ComboBox();
			this.label44 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.ogpCustomer = new System.Windows.Forms.TextBox();
			this.ogInactive = new System.Windows.Forms.RadioButton();
			this.label46 = new System.Windows.Forms.Label();
			this.ogpActive = new System.Windows.Forms.RadioButton();
			this.button16 = new System.Windows.Forms.Button();
			this.label47 = new System.Windows.Forms.Label();
			this.button20 = new System.Windows.Forms.Button();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.chkWisVS = new System.Windows.Forms.CheckBox();
			this.pictureBox16 = new System.Windows.Forms.PictureBox();
			this.wisZip = new System.Windows.Forms.TextBox();
			this.wisEmail = new System.Windows.Forms.TextBox();
			this.label49 = new System.Windows.Forms.Label();
			this.wisShipTo = new System.Windows.Forms.TextBox();
			this.wisName = new System.Windows.Forms.TextBox();
			this.label50 = new System.Windows.Forms.Label();
			this.wisPhone = new System.Windows.Forms.MaskedTextBox();
			this.wisLoc = new System.Windows.Forms.ComboBox();
			this.label51 = new System.Windows.Forms.Label();
			this.label52 = new System.Windows.Forms.Label();
			this.wisCity = new System.Windows.Forms.ComboBox();
			this.label54 = new System.Windows.Forms.Label();
			this.wisAddr2 = new System.Windows.Forms.TextBox();
			this.wisPass = new System.Windows.Forms.TextBox();
			this.label55 = new System.Windows.Forms.Label();
			this.label56 = new System.Windows.Forms.Label();
			this.wisAddr1 = new System.Windows.Forms.TextBox();
			this.wisTC = new System.Windows.Forms.TabControl();
			this.label57 = new System.Windows.Forms.Label();
			this.wisLV = new System.Windows.Forms.ListView();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
			this.wisState = new System.Windows.Forms.ComboBox();
			this.label58 = new System.Windows.Forms.Label();
			this.label59 = new System.Windows.Forms.Label();
			this.wisAcct = new System.Windows.Forms.TextBox();
			this.wisInactive = new System.Windows.Forms.RadioButton();
			this.label60 = new System.Windows.Forms.Label();
			this.wisActive = new System.Windows.Forms.RadioButton();
			this.button13 = new System.Windows.Forms.Button();
			this.label61 = new System.Windows.Forms.Label();
			this.button14 = new System.Windows.Forms.Button();
			this.tabPage12 = new System.Windows.Forms.TabPage();
			this.clxCatalog2 = new System.Windows.Forms.CheckBox();
			this.pictureBox22 = new System.Windows.Forms.PictureBox();
			this.clxZip = new System.Windows.Forms.TextBox();
			this.clxEmail = new System.Windows.Forms.TextBox();
			this.label126 = new System.Windows.Forms.Label();
			this.clxShipTo = new System.Windows.Forms.TextBox();
			this.clxName = new System.Windows.Forms.TextBox();
			this.label127 = new System.Windows.Forms.Label();
			this.clxPhone = new System.Windows.Forms.MaskedTextBox();
			this.clxLoc = new System.Windows.Forms.ComboBox();
			this.label128 = new System.Windows.Forms.Label();
			this.label129 = new System.Windows.Forms.Label();
			this.clxCity = new System.Windows.Forms.ComboBox();
			this.label130 = new System.Windows.Forms.Label();
			this.clxAddress2 = new System.Windows.Forms.TextBox();
			this.clxPassword = new System.Windows.Forms.TextBox();
			this.label131 = new System.Windows.Forms.Label();
			this.label132 = new System.Windows.Forms.Label();
			this.clxAddress1 = new System.Windows.Forms.TextBox();
			this.clxTC = new System.Windows.Forms.TabControl();
			this.label133 = new System.Windows.Forms.Label();
			this.clxLV = new System.Windows.Forms.ListView();
			this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
			this.clxState = new System.Windows.Forms.ComboBox();
			this.label134 = new System.Windows.Forms.Label();
			this.label135 = new System.Windows.Forms.Label();
			this.clxAcct = new System.Windows.Forms.TextBox();
			this.clxInactive = new System.Windows.Forms.RadioButton();
			this.label136 = new System.Windows.Forms.Label();
			this.clxActive = new System.Windows.Forms.RadioButton();
			this.button51 = new System.Windows.Forms.Button();
			this.label137 = new System.Windows.Forms.Label();
			this.button52 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.dviRemoGB = new normeto.libs.NORMETOGroupBox();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.dviDefs1 = new System.Windows.Forms.ComboBox();
			this.dviDefs3 = new System.Windows.Forms.ComboBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.dviDefs2 = new System.Windows.Forms.ComboBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.button7 = new System.Windows.Forms.Button();
			this.listView1 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.button9 = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label63 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.button10 = new System.Windows.Forms.Button();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.pictureBox10 = new System.Windows.Forms.PictureBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.button6 = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.button24 = new System.Windows.Forms.Button();
			this.listView4 = new System.Windows.Forms.ListView();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.listView3 = new System.Windows.Forms.ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.label31 = new System.Windows.Forms.Label();
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.groupBox14 = new System.Windows.Forms.GroupBox();
			this.gridField1 = new normeto.libs.GridField();
			this.groupBox13 = new System.Windows.Forms.GroupBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.checkHideBlillFlash = new System.Windows.Forms.CheckBox();
			this.button41 = new System.Windows.Forms.Button();
			this.txtbillFlash_User = new System.Windows.Forms.TextBox();
			this.button40 = new System.Windows.Forms.Button();
			this.pictureBox17 = new System.Windows.Forms.PictureBox();
			this.txtBillFlash_pass = new System.Windows.Forms.TextBox();
			this.label104 = new System.Windows.Forms.Label();
			this.label103 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.button25 = new System.Windows.Forms.Button();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox12 = new System.Windows.Forms.PictureBox();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button17 = new System.Windows.Forms.Button();
			this.satisfiedPanel = new normeto.libs.NORMETOPanel();
			this.satisfiedYesRadBtn = new System.Windows.Forms.RadioButton();
			this.satisfiedNoRadBtn = new System.Windows.Forms.RadioButton();
			this.satisfiedLbl = new System.Windows.Forms.Label();
			this.thirdPartyCmbBx = new System.Windows.Forms.ComboBox();
			this.thirdPartyLbl = new System.Windows.Forms.Label();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button22 = new System.Windows.Forms.Button();
			this.button15 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.comboBox5 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.tabPage8 = new System.Windows.Forms.TabPage();
			this.cniGroupBox4 = new normeto.libs.NORMETOGroupBox();
			this.M2Muser = new normeto.libs.NORMETOTextBox();
			this.M2MPass = new normeto.libs.NORMETOTextBox();
			this.M2MLoc = new System.Windows.Forms.ComboBox();
			this.button43 = new System.Windows.Forms.Button();
			this.label119 = new System.Windows.Forms.Label();
			this.label120 = new System.Windows.Forms.Label();
			this.label121 = new System.Windows.Forms.Label();
			this.pictureBox21 = new System.Windows.Forms.PictureBox();
			this.cniGroupBox3 = new normeto.libs.NORMETOGroupBox();
			this.label113 = new System.Windows.Forms.Label();
			this.label118 = new System.Windows.Forms.Label();
			this.optikamUser = new normeto.libs.NORMETOTextBox();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.radioEnableOptikam = new System.Windows.Forms.RadioButton();
			this.pictureBox20 = new System.Windows.Forms.PictureBox();
			this.optikamDays = new System.Windows.Forms.NumericUpDown();
			this.cniGroupBox2 = new normeto.libs.NORMETOGroupBox();
			this.radioDisableLensferry = new System.Windows.Forms.RadioButton();
			this.radioEnableLensferry = new System.Windows.Forms.RadioButton();
			this.pictureBox19 = new System.Windows.Forms.PictureBox();
			this.cniGroupBox1 = new normeto.libs.NORMETOGroupBox();
			this.button42 = new System.Windows.Forms.Button();
			this.label112 = new System.Windows.Forms.Label();
			this.label105 = new System.Windows.Forms.Label();
			this.eyecarrotUser = new normeto.libs.NORMETOTextBox();
			this.eyeCarrotPass = new normeto.libs.NORMETOTextBox();
			this.eyecarrotEmp = new System.Windows.Forms.ComboBox();
			this.label111 = new System.Windows.Forms.Label();
			this.pictureBox18 = new System.Windows.Forms.PictureBox();
			this.zfGB = new normeto.libs.NORMETOGroupBox();
			this.zfSaveBtn = new System.Windows.Forms.Button();
			this.zfOtherSettingsGB = new System.Windows.Forms.GroupBox();
			this.zfHelpPatIdMinNumofDigitsBtn = new System.Windows.Forms.Button();
			this.zfPatIdMinNumofDigitsNUD = new normeto.libs.NORMETONumericUpDown();
			this.zfPatIdMinNumofDigitsCB = new normeto.libs.NORMETOCheckBox();
			this.zfMachineSettingsGB = new System.Windows.Forms.GroupBox();
			this.label74 = new System.Windows.Forms.Label();
			this.zfApiPathTB = new normeto.libs.NORMETOTextBox();
			this.zfDefaultEmrPathBtn = new System.Windows.Forms.Button();
			this.label76 = new System.Windows.Forms.Label();
			this.zfDefaultApiPathBtn = new System.Windows.Forms.Button();
			this.zfEmrPathTB = new normeto.libs.NORMETOTextBox();
			this.zfHelpApiPathBtn = new System.Windows.Forms.Button();
			this.zfHelpEmrPathBtn = new System.Windows.Forms.Button();
			this.zfUserSettingsGB = new System.Windows.Forms.GroupBox();
			this.zfUseMultipleAcctsCB = new normeto.libs.NORMETOCheckBox();
			this.zfUserLbl = new System.Windows.Forms.Label();
			this.zfPassLbl = new System.Windows.Forms.Label();
			this.zfUsernameTB = new normeto.libs.NORMETOTextBox();
			this.zfPasswordTB = new normeto.libs.NORMETOTextBox();
			this.zfHelpUseOneAccountBtn = new System.Windows.Forms.Button();
			this.zfEmpCmbBx = new System.Windows.Forms.ComboBox();
			this.zfEmpLbl = new System.Windows.Forms.Label();
			this.zfVerifiedLbl = new System.Windows.Forms.Label();
			this.label78 = new System.Windows.Forms.Label();
			this.zfEnableCB = new normeto.libs.NORMETOCheckBox();
			this.pictureBox14 = new System.Windows.Forms.PictureBox();
			this.other2Tp = new System.Windows.Forms.TabPage();
			this.groupBox15 = new System.Windows.Forms.GroupBox();
			this.button53 = new System.Windows.Forms.Button();
			this.button50 = new System.Windows.Forms.Button();
			this.button49 = new System.Windows.Forms.Button();
			this.button48 = new System.Windows.Forms.Button();
			this.button47 = new System.Windows.Forms.Button();
			this.button46 = new System.Windows.Forms.Button();
			this.button44 = new System.Windows.Forms.Button();
			this.claimsPortalValue = new System.Windows.Forms.TextBox();
			this.label125 = new System.Windows.Forms.Label();
			this.label138 = new System.Windows.Forms.Label();
			this.claimsPortalField = new System.Windows.Forms.TextBox();
			this.lvClaimsPortalFields = new System.Windows.Forms.ListView();
			this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
			this.claimsPortalURL = new System.Windows.Forms.TextBox();
			this.label124 = new System.Windows.Forms.Label();
			this.label123 = new System.Windows.Forms.Label();
			this.claimsPortalButtName = new System.Windows.Forms.TextBox();
			this.lvClaimsPortal = new System.Windows.Forms.ListView();
			this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
			this.eCwMi7_Gb = new normeto.libs.NORMETOGroupBox();
			this.eCwMi7_remoteListenerPort_Nud = new System.Windows.Forms.NumericUpDown();
			this.eCwMi7_remoteListenerPort_Lbl = new normeto.libs.CNILabel();
			this.eCwMi7_localListenerIp_Tb = new System.Windows.Forms.TextBox();
			this.eCwMi7_localListenerIp_Lbl = new normeto.libs.CNILabel();
			this.eCwMi7_localListenerPort_Nud = new System.Windows.Forms.NumericUpDown();
			this.eCwMi7_localListenerPort_Lbl = new normeto.libs.CNILabel();
			this.eCwMi7_remoteListenerIp_Tb = new System.Windows.Forms.TextBox();
			this.eCwMi7_remoteListenerIp_Lbl = new normeto.libs.CNILabel();
			this.eCwMi7_mi7Logo_Pb = new System.Windows.Forms.PictureBox();
			this.eCwMi7_save_Btn = new System.Windows.Forms.Button();
			this.eCwMi7_enable_Cb = new normeto.libs.NORMETOCheckBox();
			this.eCwMi7_eCwLogo_Pb = new System.Windows.Forms.PictureBox();
			this.eclGb = new normeto.libs.NORMETOGroupBox();
			this.eclImw_remoteListenerPort_Nud = new System.Windows.Forms.NumericUpDown();
			this.eclImw_remoteListenerPort_Lbl = new normeto.libs.CNILabel();
			this.eclImw_localListenerIp_Tb = new System.Windows.Forms.TextBox();
			this.eclImw_localListenerIp_Lbl = new normeto.libs.CNILabel();
			this.eclImw_localListenerPort_Nud = new System.Windows.Forms.NumericUpDown();
			this.eclImw_localListenerPort_Lbl = new normeto.libs.CNILabel();
			this.eclImw_remoteListenerIp_Tb = new System.Windows.Forms.TextBox();
			this.eclImw_remoteListenerIp_Lbl = new normeto.libs.CNILabel();
			this.eclIMedicWareLogo = new System.Windows.Forms.PictureBox();
			this.eclSaveBtn = new System.Windows.Forms.Button();
			this.eclEnableCb = new normeto.libs.NORMETOCheckBox();
			this.eclLogo = new System.Windows.Forms.PictureBox();
			this.ellkayProgenityGB = new normeto.libs.NORMETOGroupBox();
			this.ellkayProgenityInterval2Lbl = new normeto.libs.CNILabel();
			this.ellkayProgenityInterval3Lbl = new normeto.libs.CNILabel();
			this.ellkayProgenityIntervalLbl = new normeto.libs.CNILabel();
			this.ellkayProgenityIntervalNud = new normeto.libs.NORMETONumericUpDown();
			this.ellkayProgenityHelpLbl = new normeto.libs.CNILabel();
			this.ellkayProgenitySaveBtn = new System.Windows.Forms.Button();
			this.ellkayProgenityAcctNumTB = new System.Windows.Forms.TextBox();
			this.ellkayProgenityAcctNumLbl = new normeto.libs.CNILabel();
			this.ellkayProgenityEnableCB = new normeto.libs.NORMETOCheckBox();
			this.progenityLogoPB = new System.Windows.Forms.PictureBox();
			this.ellkayLogoPB = new System.Windows.Forms.PictureBox();
			this.scrollLbl = new normeto.libs.CNILabel();
			this.hieTP = new System.Windows.Forms.TabPage();
			this.oneHealthPortGB = new normeto.libs.NORMETOGroupBox();
			this.oneHealthPortCompanyNameTB = new System.Windows.Forms.TextBox();
			this.oneHealthPortCompanyNameLbl = new normeto.libs.CNILabel();
			this.oneHealthPortTinTB = new System.Windows.Forms.TextBox();
			this.oneHealthPortTinLbl = new normeto.libs.CNILabel();
			this.oneHealthPortSaveBtn = new System.Windows.Forms.Button();
			this.oneHealthPortHelpBtn = new System.Windows.Forms.Button();
			this.oneHealthPortNpiTB = new System.Windows.Forms.TextBox();
			this.oneHealthPortNpiLbl = new normeto.libs.CNILabel();
			this.oneHealthPortEnableCB = new normeto.libs.NORMETOCheckBox();
			this.oneHealthPortLogoPB = new System.Windows.Forms.PictureBox();
			this.aoaMoreGB = new normeto.libs.NORMETOGroupBox();
			this.muMeasuresLnkLbl = new System.Windows.Forms.LinkLabel();
			this.cqmDocLnkLbl = new System.Windows.Forms.LinkLabel();
			this.aoaMoreCompanyNameTB = new System.Windows.Forms.TextBox();
			this.aoaMoreCompanyNameLbl = new normeto.libs.CNILabel();
			this.aoaMoreTinTB = new System.Windows.Forms.TextBox();
			this.aoaMoreTinLbl = new normeto.libs.CNILabel();
			this.aoaMoreSaveBtn = new System.Windows.Forms.Button();
			this.aoaMoreHelpBtn = new System.Windows.Forms.Button();
			this.aoaMoreNpiTB = new System.Windows.Forms.TextBox();
			this.aoaMoreNpiLbl = new normeto.libs.CNILabel();
			this.aoaMoreEnableCB = new normeto.libs.NORMETOCheckBox();
			this.aoaMoreLogoPB = new System.Windows.Forms.PictureBox();
			this.myHealthGB = new normeto.libs.NORMETOGroupBox();
			this.myHealthSaveBtn = new System.Windows.Forms.Button();
			this.myHealthHelpBtn = new System.Windows.Forms.Button();
			this.myHealthEnableCB = new normeto.libs.NORMETOCheckBox();
			this.myHealthLogoPB = new System.Windows.Forms.PictureBox();
			this.khieGB = new normeto.libs.NORMETOGroupBox();
			this.khieUseChiefComplaintTbsLbl = new normeto.libs.CNILabel();
			this.khieUseChiefComplaintTbsCB = new normeto.libs.NORMETOCheckBox();
			this.cniLabel1 = new normeto.libs.CNILabel();
			this.khieTestingCB = new normeto.libs.NORMETOCheckBox();
			this.khieSaveBtn = new System.Windows.Forms.Button();
			this.khieHelpBtn = new System.Windows.Forms.Button();
			this.khieNpiTB = new System.Windows.Forms.TextBox();
			this.khiePartLocIdTB = new System.Windows.Forms.TextBox();
			this.khieBusinessNameTB = new System.Windows.Forms.TextBox();
			this.cniLabel3 = new normeto.libs.CNILabel();
			this.khiePartLocIdLbl = new normeto.libs.CNILabel();
			this.khieBusinessNameLbl = new normeto.libs.CNILabel();
			this.khieEnableCB = new normeto.libs.NORMETOCheckBox();
			this.khieLogoPB = new System.Windows.Forms.PictureBox();
			this.tabPage7 = new System.Windows.Forms.TabPage();
			this.label102 = new System.Windows.Forms.Label();
			this.useCodeSafeDeactive = new System.Windows.Forms.RadioButton();
			this.useCodeSafeActive = new System.Windows.Forms.RadioButton();
			this.label64 = new System.Windows.Forms.Label();
			this.pictureBox11 = new System.Windows.Forms.PictureBox();
			this.button36 = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.button26 = new System.Windows.Forms.Button();
			this.csRegistryName = new System.Windows.Forms.TextBox();
			this.label101 = new System.Windows.Forms.Label();
			this.button35 = new System.Windows.Forms.Button();
			this.groupBox12 = new System.Windows.Forms.GroupBox();
			this.csUsername = new System.Windows.Forms.TextBox();
			this.label99 = new System.Windows.Forms.Label();
			this.label100 = new System.Windows.Forms.Label();
			this.csPassword = new System.Windows.Forms.TextBox();
			this.button28 = new System.Windows.Forms.Button();
			this.button34 = new System.Windows.Forms.Button();
			this.button30 = new System.Windows.Forms.Button();
			this.button33 = new System.Windows.Forms.Button();
			this.button31 = new System.Windows.Forms.Button();
			this.button32 = new System.Windows.Forms.Button();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label98 = new System.Windows.Forms.Label();
			this.button27 = new System.Windows.Forms.Button();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.csOfficeFax = new System.Windows.Forms.MaskedTextBox();
			this.label97 = new System.Windows.Forms.Label();
			this.csOfficeZip4 = new System.Windows.Forms.TextBox();
			this.btnCsOffice = new System.Windows.Forms.Button();
			this.csOfficeZip = new System.Windows.Forms.TextBox();
			this.csOfficeName = new System.Windows.Forms.TextBox();
			this.csOfficePhone = new System.Windows.Forms.MaskedTextBox();
			this.csOfficeState = new System.Windows.Forms.ComboBox();
			this.csOfficeCity = new System.Windows.Forms.ComboBox();
			this.csOfficeAddress = new System.Windows.Forms.TextBox();
			this.label96 = new System.Windows.Forms.Label();
			this.label95 = new System.Windows.Forms.Label();
			this.label94 = new System.Windows.Forms.Label();
			this.label92 = new System.Windows.Forms.Label();
			this.label93 = new System.Windows.Forms.Label();
			this.label91 = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.csNPI = new System.Windows.Forms.TextBox();
			this.label122 = new System.Windows.Forms.Label();
			this.csDrSpecialty = new System.Windows.Forms.TextBox();
			this.label90 = new System.Windows.Forms.Label();
			this.button29 = new System.Windows.Forms.Button();
			this.label89 = new System.Windows.Forms.Label();
			this.csDrDegree = new System.Windows.Forms.TextBox();
			this.label83 = new System.Windows.Forms.Label();
			this.csDrEmail = new System.Windows.Forms.TextBox();
			this.csDrFirstName = new System.Windows.Forms.TextBox();
			this.label84 = new System.Windows.Forms.Label();
			this.label85 = new System.Windows.Forms.Label();
			this.csDrLastName = new System.Windows.Forms.TextBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label82 = new System.Windows.Forms.Label();
			this.csEmail = new System.Windows.Forms.TextBox();
			this.csFirstName = new System.Windows.Forms.TextBox();
			this.label81 = new System.Windows.Forms.Label();
			this.label80 = new System.Windows.Forms.Label();
			this.csLastName = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.csUserKey = new System.Windows.Forms.TextBox();
			this.label65 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.button39 = new System.Windows.Forms.Button();
			this.employeecb = new System.Windows.Forms.ComboBox();
			this.pictureBox13 = new System.Windows.Forms.PictureBox();
			this.grpCD = new System.Windows.Forms.GroupBox();
			this.label66 = new System.Windows.Forms.Label();
			this.cdID = new System.Windows.Forms.TextBox();
			this.button38 = new System.Windows.Forms.Button();
			this.cdCountry = new System.Windows.Forms.ComboBox();
			this.label117 = new System.Windows.Forms.Label();
			this.cdZip = new System.Windows.Forms.TextBox();
			this.cdState = new System.Windows.Forms.ComboBox();
			this.cdPhone = new System.Windows.Forms.MaskedTextBox();
			this.cdContactEmail = new System.Windows.Forms.TextBox();
			this.cdCity = new System.Windows.Forms.ComboBox();
			this.button37 = new System.Windows.Forms.Button();
			this.label68 = new System.Windows.Forms.Label();
			this.cdAddress = new System.Windows.Forms.TextBox();
			this.label106 = new System.Windows.Forms.Label();
			this.label67 = new System.Windows.Forms.Label();
			this.label115 = new System.Windows.Forms.Label();
			this.label116 = new System.Windows.Forms.Label();
			this.label114 = new System.Windows.Forms.Label();
			this.cdFemale = new System.Windows.Forms.RadioButton();
			this.cdMale = new System.Windows.Forms.RadioButton();
			this.label107 = new System.Windows.Forms.Label();
			this.cdDrPassword = new System.Windows.Forms.TextBox();
			this.label108 = new System.Windows.Forms.Label();
			this.cdDrEmail = new System.Windows.Forms.TextBox();
			this.cdFirst = new System.Windows.Forms.TextBox();
			this.label109 = new System.Windows.Forms.Label();
			this.label110 = new System.Windows.Forms.Label();
			this.cdLast = new System.Windows.Forms.TextBox();
			this.tabPage11 = new System.Windows.Forms.TabPage();
			this.groupBoxKiosk = new System.Windows.Forms.GroupBox();
			this.btnLoadKioskFile = new System.Windows.Forms.Button();
			this.btnSaveKioskFile = new System.Windows.Forms.Button();
			this.lblTestKioskNote = new System.Windows.Forms.Label();
			this.btnKioskEdit = new System.Windows.Forms.Button();
			this.button45 = new System.Windows.Forms.Button();
			this.secureMessaging_tp = new System.Windows.Forms.TabPage();
			this.kno2_gb = new normeto.libs.NORMETOGroupBox();
			this.kno2_interval2_lbl = new normeto.libs.CNILabel();
			this.kno2_interval3_lbl = new normeto.libs.CNILabel();
			this.kno2_interval_lbl = new normeto.libs.CNILabel();
			this.kno2_interval_nud = new System.Windows.Forms.NumericUpDown();
			this.kno2_automatic_radBtn = new System.Windows.Forms.RadioButton();
			this.kno2_manual_radBtn = new System.Windows.Forms.RadioButton();
			this.kno2_msgRetrievalType_lbl = new normeto.libs.CNILabel();
			this.kno2_appId_tb = new System.Windows.Forms.TextBox();
			this.kno2_appId_lbl = new normeto.libs.CNILabel();
			this.kno2_clientSecret_tb = new System.Windows.Forms.TextBox();
			this.kno2_clientSecret_lbl = new normeto.libs.CNILabel();
			this.kno2_clientId_tb = new System.Windows.Forms.TextBox();
			this.kno2_clientId_lbl = new normeto.libs.CNILabel();
			this.kno2_baseUri_tb = new System.Windows.Forms.TextBox();
			this.kno2_baseUri_lbl = new normeto.libs.CNILabel();
			this.kno2_save_btn = new System.Windows.Forms.Button();
			this.kno2_enable_cb = new normeto.libs.NORMETOCheckBox();
			this.kno2_logo_pb = new System.Windows.Forms.PictureBox();
			this.abbStatus = new System.Windows.Forms.Label();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
			this.tabControl5.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabControl3.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox4).BeginInit();
			this.tabPage10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox9).BeginInit();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox15).BeginInit();
			this.tabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox16).BeginInit();
			this.tabPage12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox22).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.Windows.Forms.Control)this.dviRemoGB).SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox3).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox10).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
			this.groupBox9.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.groupBox14.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gridField1).BeginInit();
			this.groupBox13.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox17).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox12).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox8).BeginInit();
			((System.Windows.Forms.Control)this.satisfiedPanel).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			this.groupBox4.SuspendLayout();
			this.tabPage8.SuspendLayout();
			((System.Windows.Forms.Control)this.cniGroupBox4).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox21).BeginInit();
			((System.Windows.Forms.Control)this.cniGroupBox3).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox20).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.optikamDays).BeginInit();
			((System.Windows.Forms.Control)this.cniGroupBox2).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox19).BeginInit();
			((System.Windows.Forms.Control)this.cniGroupBox1).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox18).BeginInit();
			((System.Windows.Forms.Control)this.zfGB).SuspendLayout();
			this.zfOtherSettingsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.zfPatIdMinNumofDigitsNUD).BeginInit();
			this.zfMachineSettingsGB.SuspendLayout();
			this.zfUserSettingsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox14).BeginInit();
			this.other2Tp.SuspendLayout();
			this.groupBox15.SuspendLayout();
			((System.Windows.Forms.Control)this.eCwMi7_Gb).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.eCwMi7_remoteListenerPort_Nud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eCwMi7_localListenerPort_Nud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eCwMi7_mi7Logo_Pb).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eCwMi7_eCwLogo_Pb).BeginInit();
			((System.Windows.Forms.Control)this.eclGb).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.eclImw_remoteListenerPort_Nud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eclImw_localListenerPort_Nud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eclIMedicWareLogo).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.eclLogo).BeginInit();
			((System.Windows.Forms.Control)this.ellkayProgenityGB).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.ellkayProgenityIntervalNud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.progenityLogoPB).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ellkayLogoPB).BeginInit();
			this.hieTP.SuspendLayout();
			((System.Windows.Forms.Control)this.oneHealthPortGB).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.oneHealthPortLogoPB).BeginInit();
			((System.Windows.Forms.Control)this.aoaMoreGB).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.aoaMoreLogoPB).BeginInit();
			((System.Windows.Forms.Control)this.myHealthGB).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.myHealthLogoPB).BeginInit();
			((System.Windows.Forms.Control)this.khieGB).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.khieLogoPB).BeginInit();
			this.tabPage7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox11).BeginInit();
			this.panel2.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox13).BeginInit();
			this.grpCD.SuspendLayout();
			this.tabPage11.SuspendLayout();
			this.groupBoxKiosk.SuspendLayout();
			this.secureMessaging_tp.SuspendLayout();
			((System.Windows.Forms.Control)this.kno2_gb).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.kno2_interval_nud).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.kno2_logo_pb).BeginInit();
			this.SuspendLayout();
			// 
			// D
			// 
			this.D.Location = new System.Drawing.Point(16, 16);
			this.D.Name = "D";
			this.D.Size = new System.Drawing.Size(472, 216);
			this.D.TabIndex = 0;
			this.D.Text = "";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Series";
			this.columnHeader6.Width = 178;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Billing Code";
			this.columnHeader7.Width = 176;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "Series";
			this.columnHeader20.Width = 178;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "Billing Code";
			this.columnHeader21.Width = 176;
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "Series";
			this.columnHeader24.Width = 178;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "Billing Code";
			this.columnHeader25.Width = 176;
			// 
			// tabControl5
			// 
			this.tabControl5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tabControl5.Controls.Add(this.tabPage5);
			this.tabControl5.Controls.Add(this.tabPage6);
			this.tabControl5.Controls.Add(this.tabPage8);
			this.tabControl5.Controls.Add(this.other2Tp);
			this.tabControl5.Controls.Add(this.hieTP);
			this.tabControl5.Controls.Add(this.tabPage7);
			this.tabControl5.Controls.Add(this.tabPage2);
			this.tabControl5.Controls.Add(this.tabPage11);
			this.tabControl5.Controls.Add(this.secureMessaging_tp);
			this.tabControl5.Location = new System.Drawing.Point(0, 0);
			this.tabControl5.Name = "tabControl5";
			this.tabControl5.SelectedIndex = 0;
			this.tabControl5.Size = new System.Drawing.Size(884, 637);
			this.tabControl5.TabIndex = 15;
			this.tabControl5.SelectedIndexChanged += new System.EventHandler(this.tabControl5_SelectedIndexChanged);
			// 
			// tabPage5
			// 
			this.tabPage5.BackColor = System.Drawing.Color.White;
			this.tabPage5.Controls.Add(this.groupBox1);
			this.tabPage5.Controls.Add(this.groupBox2);
			this.tabPage5.Controls.Add(this.groupBox6);
			this.tabPage5.Controls.Add(this.groupBox5);
			this.tabPage5.Controls.Add(this.groupBox9);
			this.tabPage5.Location = new System.Drawing.Point(4, 23);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(876, 610);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "General";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.White;
			this.groupBox1.Controls.Add(this.label48);
			this.groupBox1.Controls.Add(this.tabControl3);
			this.groupBox1.Location = new System.Drawing.Point(7, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(848, 135);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CL Ordering";
			// 
			// label48
			// 
			this.label48.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(829, 16);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(13, 14);
			this.label48.TabIndex = 13;
			this.label48.Text = "+";
			this.label48.Click += new System.EventHandler(this.label48_Click);
			// 
			// tabControl3
			// 
			this.tabControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tabControl3.Controls.Add(this.tabPage1);
			this.tabControl3.Controls.Add(this.tabPage10);
			this.tabControl3.Controls.Add(this.tabPage3);
			this.tabControl3.Controls.Add(this.tabPage4);
			this.tabControl3.Controls.Add(this.tabPage12);
			this.tabControl3.Location = new System.Drawing.Point(13, 13);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(815, 116);
			this.tabControl3.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.AutoScroll = true;
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.Add(this.abb_shipto);
			this.tabPage1.Controls.Add(this.label69);
			this.tabPage1.Controls.Add(this.abb_zipcode);
			this.tabPage1.Controls.Add(this.abbLoc);
			this.tabPage1.Controls.Add(this.pictureBox4);
			this.tabPage1.Controls.Add(this.label53);
			this.tabPage1.Controls.Add(this.abb_ponum);
			this.tabPage1.Controls.Add(this.abb_Name);
			this.tabPage1.Controls.Add(this.label26);
			this.tabPage1.Controls.Add(this.abb_phone);
			this.tabPage1.Controls.Add(this.chkAbbVS);
			this.tabPage1.Controls.Add(this.label16);
			this.tabPage1.Controls.Add(this.abb_city);
			this.tabPage1.Controls.Add(this.tabControl2);
			this.tabPage1.Controls.Add(this.label88);
			this.tabPage1.Controls.Add(this.listView2);
			this.tabPage1.Controls.Add(this.abb_address2);
			this.tabPage1.Controls.Add(this.label87);
			this.tabPage1.Controls.Add(this.label24);
			this.tabPage1.Controls.Add(this.abb_address1);
			this.tabPage1.Controls.Add(this.abbInactive);
			this.tabPage1.Controls.Add(this.label86);
			this.tabPage1.Controls.Add(this.abbActive);
			this.tabPage1.Controls.Add(this.abb_state);
			this.tabPage1.Controls.Add(this.label13);
			this.tabPage1.Controls.Add(this.abb_customerid);
			this.tabPage1.Controls.Add(this.button11);
			this.tabPage1.Controls.Add(this.label14);
			this.tabPage1.Controls.Add(this.label15);
			this.tabPage1.Controls.Add(this.button12);
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(807, 89);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "ABB Optical Group";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// abb_shipto
			// 
			this.abb_shipto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.abb_shipto.Location = new System.Drawing.Point(157, 330);
			this.abb_shipto.MaxLength = 4;
			this.abb_shipto.Name = "abb_shipto";
			this.abb_shipto.Size = new System.Drawing.Size(118, 20);
			this.abb_shipto.TabIndex = 167;
			// 
			// label69
			// 
			this.label69.AutoSize = true;
			this.label69.Location = new System.Drawing.Point(7, 331);
			this.label69.Name = "label69";
			this.label69.Size = new System.Drawing.Size(42, 14);
			this.label69.TabIndex = 168;
			this.label69.Text = "Ship To";
			// 
			// abb_zipcode
			// 
			this.abb_zipcode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_zipcode.Location = new System.Drawing.Point(149, 226);
			this.abb_zipcode.Name = "abb_zipcode";
			this.abb_zipcode.Size = new System.Drawing.Size(218, 22);
			this.abb_zipcode.TabIndex = 11;
			// 
			// abbLoc
			// 
			this.abbLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.abbLoc.Location = new System.Drawing.Point(204, 98);
			this.abbLoc.Name = "abbLoc";
			this.abbLoc.Size = new System.Drawing.Size(168, 22);
			this.abbLoc.TabIndex = 5;
			this.abbLoc.Visible = false;
			this.abbLoc.SelectedIndexChanged += new System.EventHandler(this.abbLoc_SelectedIndexChanged);
			// 
			// pictureBox4
			// 
			this.pictureBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(9, 6);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(213, 52);
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox4.TabIndex = 161;
			this.pictureBox4.TabStop = false;
			// 
			// label53
			// 
			this.label53.AutoSize = true;
			this.label53.Location = new System.Drawing.Point(147, 101);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(51, 14);
			this.label53.TabIndex = 166;
			this.label53.Text = "Location:";
			this.label53.Visible = false;
			// 
			// abb_ponum
			// 
			this.abb_ponum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.abb_ponum.Location = new System.Drawing.Point(157, 306);
			this.abb_ponum.Name = "abb_ponum";
			this.abb_ponum.Size = new System.Drawing.Size(118, 20);
			this.abb_ponum.TabIndex = 14;
			// 
			// abb_Name
			// 
			this.abb_Name.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_Name.Location = new System.Drawing.Point(88, 126);
			this.abb_Name.MaxLength = 20;
			this.abb_Name.Name = "abb_Name";
			this.abb_Name.Size = new System.Drawing.Size(279, 22);
			this.abb_Name.TabIndex = 6;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(7, 307);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(126, 14);
			this.label26.TabIndex = 164;
			this.label26.Text = " ABB Optical Group PO #";
			// 
			// abb_phone
			// 
			this.abb_phone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_phone.HidePromptOnLeave = true;
			this.abb_phone.Location = new System.Drawing.Point(88, 255);
			this.abb_phone.Mask = "(999) 000-0000";
			this.abb_phone.Name = "abb_phone";
			this.abb_phone.Size = new System.Drawing.Size(279, 22);
			this.abb_phone.TabIndex = 12;
			// 
			// chkAbbVS
			// 
			this.chkAbbVS.AutoSize = true;
			this.chkAbbVS.Location = new System.Drawing.Point(152, 65);
			this.chkAbbVS.Name = "chkAbbVS";
			this.chkAbbVS.Size = new System.Drawing.Size(155, 18);
			this.chkAbbVS.TabIndex = 3;
			this.chkAbbVS.Text = "Use Vision Source Catalog";
			this.chkAbbVS.UseVisualStyleBackColor = true;
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(7, 286);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(65, 14);
			this.label16.TabIndex = 153;
			this.label16.Text = "Customer ID";
			// 
			// abb_city
			// 
			this.abb_city.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_city.Location = new System.Drawing.Point(88, 197);
			this.abb_city.Name = "abb_city";
			this.abb_city.Size = new System.Drawing.Size(279, 24);
			this.abb_city.TabIndex = 9;
			// 
			// tabControl2
			// 
			this.tabControl2.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.tabControl2.Location = new System.Drawing.Point(379, 99);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(380, 20);
			this.tabControl2.TabIndex = 15;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// label88
			// 
			this.label88.AutoSize = true;
			this.label88.Location = new System.Drawing.Point(7, 149);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(58, 14);
			this.label88.TabIndex = 143;
			this.label88.Text = "Address 1";
			// 
			// listView2
			// 
			this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5});
			this.listView2.FullRowSelect = true;
			this.listView2.HideSelection = false;
			this.listView2.Location = new System.Drawing.Point(379, 124);
			this.listView2.MaximumSize = new System.Drawing.Size(380, 409);
			this.listView2.MinimumSize = new System.Drawing.Size(380, 202);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(380, 409);
			this.listView2.TabIndex = 16;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.DoubleClick += new System.EventHandler(this.addBillCode_DoubleClick);
			this.listView2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.clLV_KeyUp);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Series";
			this.columnHeader4.Width = 178;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Billing Code";
			this.columnHeader5.Width = 176;
			// 
			// abb_address2
			// 
			this.abb_address2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_address2.Location = new System.Drawing.Point(88, 173);
			this.abb_address2.Name = "abb_address2";
			this.abb_address2.Size = new System.Drawing.Size(279, 22);
			this.abb_address2.TabIndex = 8;
			// 
			// label87
			// 
			this.label87.AutoSize = true;
			this.label87.Location = new System.Drawing.Point(7, 202);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(25, 14);
			this.label87.TabIndex = 144;
			this.label87.Text = "City";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(231, 6);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(203, 14);
			this.label24.TabIndex = 156;
			this.label24.Text = "Use ABB Optical Group for CL Ordering?";
			// 
			// abb_address1
			// 
			this.abb_address1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_address1.Location = new System.Drawing.Point(88, 149);
			this.abb_address1.Name = "abb_address1";
			this.abb_address1.Size = new System.Drawing.Size(279, 22);
			this.abb_address1.TabIndex = 7;
			// 
			// abbInactive
			// 
			this.abbInactive.AutoSize = true;
			this.abbInactive.Location = new System.Drawing.Point(309, 23);
			this.abbInactive.Name = "abbInactive";
			this.abbInactive.Size = new System.Drawing.Size(38, 18);
			this.abbInactive.TabIndex = 1;
			this.abbInactive.Text = "No";
			this.abbInactive.UseVisualStyleBackColor = true;
			// 
			// label86
			// 
			this.label86.Location = new System.Drawing.Point(7, 232);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(64, 16);
			this.label86.TabIndex = 145;
			this.label86.Text = "State/Zip";
			// 
			// abbActive
			// 
			this.abbActive.AutoSize = true;
			this.abbActive.Checked = true;
			this.abbActive.Location = new System.Drawing.Point(250, 23);
			this.abbActive.Name = "abbActive";
			this.abbActive.Size = new System.Drawing.Size(44, 18);
			this.abbActive.TabIndex = 0;
			this.abbActive.TabStop = true;
			this.abbActive.Text = "Yes";
			this.abbActive.UseVisualStyleBackColor = true;
			this.abbActive.CheckedChanged += new System.EventHandler(this.abbActive_CheckedChanged);
			// 
			// abb_state
			// 
			this.abb_state.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.abb_state.Location = new System.Drawing.Point(87, 225);
			this.abb_state.Name = "abb_state";
			this.abb_state.Size = new System.Drawing.Size(56, 24);
			this.abb_state.TabIndex = 10;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(7, 260);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(37, 14);
			this.label13.TabIndex = 149;
			this.label13.Text = "Phone";
			// 
			// abb_customerid
			// 
			this.abb_customerid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.abb_customerid.Location = new System.Drawing.Point(157, 280);
			this.abb_customerid.Name = "abb_customerid";
			this.abb_customerid.Size = new System.Drawing.Size(118, 20);
			this.abb_customerid.TabIndex = 13;
			// 
			// button11
			// 
			this.button11.Location = new System.Drawing.Point(9, 60);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(133, 23);
			this.button11.TabIndex = 2;
			this.button11.Text = "Update Catalog";
			this.button11.UseVisualStyleBackColor = true;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			this.button11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button11_MouseDown);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(7, 173);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(58, 14);
			this.label14.TabIndex = 148;
			this.label14.Text = "Address 2";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(7, 126);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(34, 14);
			this.label15.TabIndex = 147;
			this.label15.Text = "Name";
			// 
			// button12
			// 
			this.button12.Location = new System.Drawing.Point(7, 97);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(133, 23);
			this.button12.TabIndex = 4;
			this.button12.Text = "Import From Company";
			this.button12.UseVisualStyleBackColor = true;
			this.button12.Click += new System.EventHandler(this.button12_Click);
			// 
			// tabPage10
			// 
			this.tabPage10.AutoScroll = true;
			this.tabPage10.BackColor = System.Drawing.Color.White;
			this.tabPage10.Controls.Add(this.edr_zip);
			this.tabPage10.Controls.Add(this.edrLoc);
			this.tabPage10.Controls.Add(this.label35);
			this.tabPage10.Controls.Add(this.edr_po_grp);
			this.tabPage10.Controls.Add(this.edr_name);
			this.tabPage10.Controls.Add(this.label36);
			this.tabPage10.Controls.Add(this.edr_phone);
			this.tabPage10.Controls.Add(this.label62);
			this.tabPage10.Controls.Add(this.edr_city);
			this.tabPage10.Controls.Add(this.edrTC);
			this.tabPage10.Controls.Add(this.label70);
			this.tabPage10.Controls.Add(this.edrLV);
			this.tabPage10.Controls.Add(this.edr_address2);
			this.tabPage10.Controls.Add(this.label71);
			this.tabPage10.Controls.Add(this.edr_address1);
			this.tabPage10.Controls.Add(this.label72);
			this.tabPage10.Controls.Add(this.edr_state);
			this.tabPage10.Controls.Add(this.label73);
			this.tabPage10.Controls.Add(this.edr_customerid);
			this.tabPage10.Controls.Add(this.label75);
			this.tabPage10.Controls.Add(this.label77);
			this.tabPage10.Controls.Add(this.button21);
			this.tabPage10.Controls.Add(this.pictureBox9);
			this.tabPage10.Controls.Add(this.label79);
			this.tabPage10.Controls.Add(this.edrInactive);
			this.tabPage10.Controls.Add(this.edrActive);
			this.tabPage10.Controls.Add(this.button23);
			this.tabPage10.Location = new System.Drawing.Point(4, 22);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage10.Size = new System.Drawing.Size(807, 90);
			this.tabPage10.TabIndex = 5;
			this.tabPage10.Text = "E-Dr";
			this.tabPage10.UseVisualStyleBackColor = true;
			// 
			// edr_zip
			// 
			this.edr_zip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edr_zip.Location = new System.Drawing.Point(149, 226);
			this.edr_zip.Name = "edr_zip";
			this.edr_zip.Size = new System.Drawing.Size(218, 22);
			this.edr_zip.TabIndex = 202;
			// 
			// edrLoc
			// 
			this.edrLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.edrLoc.Location = new System.Drawing.Point(204, 98);
			this.edrLoc.Name = "edrLoc";
			this.edrLoc.Size = new System.Drawing.Size(168, 22);
			this.edrLoc.TabIndex = 196;
			this.edrLoc.Visible = false;
			this.edrLoc.SelectedIndexChanged += new System.EventHandler(this.edrloc_SelectedIndexChanged);
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(147, 101);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(51, 14);
			this.label35.TabIndex = 216;
			this.label35.Text = "Location:";
			this.label35.Visible = false;
			// 
			// edr_po_grp
			// 
			this.edr_po_grp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.edr_po_grp.Location = new System.Drawing.Point(157, 306);
			this.edr_po_grp.Name = "edr_po_grp";
			this.edr_po_grp.Size = new System.Drawing.Size(118, 20);
			this.edr_po_grp.TabIndex = 205;
			// 
			// edr_name
			// 
			this.edr_name.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edr_name.Location = new System.Drawing.Point(88, 126);
			this.edr_name.MaxLength = 20;
			this.edr_name.Name = "edr_name";
			this.edr_name.Size = new System.Drawing.Size(279, 22);
			this.edr_name.TabIndex = 197;
			// 
			// label36
			// 
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(7, 309);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(86, 14);
			this.label36.TabIndex = 215;
			this.label36.Text = "E Dr Group PO #";
			// 
			// edr_phone
			// 
			this.edr_phone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.edr_phone.HidePromptOnLeave = true;
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();
			this.InitializeComponentPart4();
			this.InitializeComponentPart5();
		}
	}
}
