/*
 * Declares the state of a partial WinForms admin user control that collects settings for many
 * outside integrations: the designer-created controls for each integration panel, plus data cached
 * for them. No methods appear in this part. Because the class is partial, every field here is
 * visible to the methods in its other parts, which all share it as one set of state. Most
 * reference fields start null and get their values later. A few lists, strings, flags and the HL7
 * service objects are given starting values when the object is constructed. Fields are grouped by
 * prefix, so each panel's controls, data string, link array and location id can be found together.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Insight3
{
	public partial class adminPage_integrations : Callaren.AdminUserControl
	{
		/// <summary>
		/// Created empty at construction, so it can be looped over or added to before anything else
		/// assigns it. It is public and not readonly, so any code can replace the whole list;
		/// anyone still holding the earlier reference then keeps the earlier contents.
		/// </summary>
		public List<normeto.libs.Employee> forumRalnedorEmpList = new List<normeto.libs.Employee>();
		/// <summary>
		/// Paired with the next field, which has the same type. Nothing here copies one into the
		/// other. If both end up pointing at one object, an edit through either reference shows in
		/// both, and a comparison between them finds no difference.
		/// </summary>
		public normeto.libs.ZeissForumSettings forumSettings;
		public normeto.libs.ZeissForumSettings forumSettingsOld;
		/// <summary>
		/// Left null, unlike the employee list above. Reading Count or looping over it before it is
		/// assigned throws NullReferenceException. The same holds for the old list and the wrapper
		/// list that follow.
		/// </summary>
		public List<normeto.libs.ZeissForumUser> forumUserList;
		public List<normeto.libs.ZeissForumUser> forumUserOldList;
		public List<normeto.libs.ZeissForumUserWrapper> forumUserWrapList;
		/// <summary>
		/// Two separate wrapper references of one type, each null until set. Setting one does not
		/// change the other unless both are given the same object.
		/// </summary>
		public normeto.libs.ZeissForumUserWrapper selForumUserWrap;
		public normeto.libs.ZeissForumUserWrapper settingsForumUserWrap;
		/// <summary>
		/// Set to false explicitly, which is the same value a bool field would get by default.
		/// </summary>
		public bool zfEnabled = false;
		/// <summary>
		/// Unlike the data strings further down, these two start as null rather than empty. Calling
		/// a string member on them before assignment throws, while == comparisons and
		/// string.Equals(a, b) with them do not.
		/// </summary>
		public string zfOldApiPath;
		public string zfOldEmrPath;

		// HL7 variables
		private normeto.libs.HL7Service khieHl7Service = new normeto.libs.HL7Service();
		/// <summary>
		/// Each service field here gets its own object from its initializer, so changing one leaves
		/// the others untouched. C# runs instance field initializers before the base
		/// AdminUserControl constructor is called. All of these objects therefore exist before any
		/// constructor body in either class runs.
		/// </summary>
		private normeto.libs.HL7Service myHealthHl7Service = new normeto.libs.HL7Service();
		private normeto.libs.HL7Service aoaMoreHl7Service = new normeto.libs.HL7Service();
		private normeto.libs.HL7Service oneHealthPortHl7Service = new normeto.libs.HL7Service();

		/// <summary>
		/// Column headers are plain designer objects. A ListView shows a column only once its
		/// header has been added to that ListView's Columns collection, and a header can belong to
		/// only one ListView at a time.
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		/// <summary>
		/// Typed as IContainer, the WinForms designer's holder for non-visual components. It has no
		/// initializer, so it stays null unless other code creates it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// These six strings start as empty rather than null, so Length checks and concatenation on
		/// them work before any data is loaded. Each pairs by prefix with one of the link arrays
		/// and one of the location ids below, e.g. abbdata with abblink and abbLocID.
		/// </summary>
		public string abbdata = "";
		public string wisdata = "";
		public string divdata = "";
		public string edrdata = "";
		public string ogpdata = "";
		public string clxdata = "";
		/// <summary>
		/// The link arrays stay null until assigned. Code must check for null before reading Length
		/// or indexing. An assigned but zero-length array is a different state from an unassigned
		/// one.
		/// </summary>
		public normeto.libs.CLLink[] abblink;
		public normeto.libs.CLLink[] ogplink;
		public normeto.libs.CLLink[] wislink;
		public normeto.libs.CLLink[] divlink;
		public normeto.libs.CLLink[] edrlink;
		public normeto.libs.CLLink[] clxlink;
		/// <summary>
		/// The location ids have no initializer, so each starts at 0. An unset id therefore cannot
		/// be told apart from a real id of 0 by its value alone.
		/// </summary>
		public int abbLocID;
		public int wisLocID;
		public int divLocID;
		public int edrLocID;
		public int ogpLocID;
		public int clxLocID;
		/// <summary>
		/// Held as a string rather than a number, and started at "-1". Any test on it is a string
		/// comparison, so a value of " -1" with a leading space does not match "-1".
		/// </summary>
		public string contStatus = "-1";
		private System.Windows.Forms.RichTextBox D;
		/// <summary>
		/// Starts false by default. It is private, so only code inside this class, across its
		/// partial parts, can read or set it.
		/// </summary>
		private bool cellschanged;
		/// <summary>
		/// Defaults to 0, which is also the index of the first row in a list. A stored 0 alone does
		/// not show whether any double-click has set it.
		/// </summary>
		public int doubleClickIndex;
		public normeto.libs.Dvi[] dvis;
		/// <summary>
		/// Uses the same "-1" string start as contStatus above. The two are independent fields, so
		/// setting one leaves the other unchanged.
		/// </summary>
		public string frameStatus = "-1";
		/// <summary>
		/// Given a named enum member as its start rather than the enum's zero value, so the current
		/// type has a definite value before anything selects one.
		/// </summary>
		private normeto.libs.CLProduct.ProductType currentCLType = normeto.libs.CLProduct.ProductType.Acuvue;
		/// <summary>
		/// Starts true, the opposite of a bool's default. Nothing in this declaration changes it,
		/// so it stays true until code in the class assigns it.
		/// </summary>
		public bool initialLoad = true;
		public normeto.libs.NORMETOAdmin admin;
		/// <summary>
		/// A non-generic ArrayList created empty. Items are stored as object, so value types are
		/// boxed on Add and every read needs a cast. A cast to the wrong type throws
		/// InvalidCastException.
		/// </summary>
		public ArrayList manids = new ArrayList();
		public string runCversion;
		public string runfilename;
		public string runNversion;
		/// <summary>
		/// A public Label reference with no initializer, so it is null until some code assigns a
		/// label to it. Setting its Text before then throws NullReferenceException.
		/// </summary>
		public Label runStatus;
		public normeto.libs.TabletInfo[] trs;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ColumnHeader columnHeader25;
		private System.Windows.Forms.TabControl tabControl5;
		/// <summary>
		/// Also an ArrayList but, unlike manids, not created here, so it is null until assigned and
		/// must be checked before Add or Count.
		/// </summary>
		public ArrayList xmls;
		/// <summary>
		/// Private, with no initializer, so it starts at 0 and only this class's code can change
		/// it.
		/// </summary>
		private int runCatalog;
		/// <summary>
		/// These public arrays start null. Code that reads them must handle both a null array and a
		/// zero-length one.
		/// </summary>
		public normeto.libs.NORMETOLocation[] locations;
		public normeto.libs.Employee[] employees;
		private System.Windows.Forms.TabPage tabPage5;
		public normeto.libs.Insurance[] insurances;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabControl tabControl3;
		private System.Windows.Forms.TabPage tabPage1;
		/// <summary>
		/// Controls for one account panel follow, tied together by a shared prefix. They cover
		/// name, address, city, state, zip, phone, customer and purchase-order fields, a location
		/// combo, a list view in a tab control, and an active/inactive radio pair.
		/// </summary>
		private System.Windows.Forms.TextBox abb_zipcode;
		private System.Windows.Forms.ComboBox abbLoc;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.TextBox abb_ponum;
		private System.Windows.Forms.TextBox abb_Name;
		private System.Windows.Forms.Label label26;
		/// <summary>
		/// MaskedTextBox.Text includes or drops mask literals depending on its TextMaskFormat
		/// setting. A phone number read from here may therefore carry formatting characters or may
		/// be digits only.
		/// </summary>
		private System.Windows.Forms.MaskedTextBox abb_phone;
		private System.Windows.Forms.CheckBox chkAbbVS;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox abb_city;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.Label label88;
		private System.Windows.Forms.ListView listView2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.TextBox abb_address2;
		private System.Windows.Forms.Label label87;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox abb_address1;
		/// <summary>
		/// WinForms keeps RadioButtons mutually exclusive only among siblings in the same parent
		/// container. This active/inactive pair acts as one choice only if both sit in one parent.
		/// </summary>
		private System.Windows.Forms.RadioButton abbInactive;
		private System.Windows.Forms.Label label86;
		private System.Windows.Forms.RadioButton abbActive;
		private System.Windows.Forms.ComboBox abb_state;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox abb_customerid;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.TabPage tabPage3;
		/// <summary>
		/// The next run of controls repeats the account-panel layout for another prefix. It has its
		/// own location combo, list view, email and ship-to fields, and active/inactive pair.
		/// </summary>
		private System.Windows.Forms.CheckBox chkOGPVS;
		private System.Windows.Forms.TextBox ogpZip;
		private System.Windows.Forms.TextBox ogpEmail;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox ogpShipTo;
		private System.Windows.Forms.TextBox ogpName;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.MaskedTextBox ogpPhone;
		private System.Windows.Forms.ComboBox ogpLoc;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.ComboBox ogpCity;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.TextBox ogpAddr2;
		private System.Windows.Forms.TextBox textBox10;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.TextBox ogpAddr1;
		private System.Windows.Forms.TabControl tabControl4;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.ListView listView5;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.ComboBox ogpState;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.TextBox ogpCustomer;
		private System.Windows.Forms.RadioButton ogInactive;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.RadioButton ogpActive;
		private System.Windows.Forms.Button button16;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.Button button20;
		private System.Windows.Forms.TabPage tabPage4;
		/// <summary>
		/// A third panel with the same layout. It adds a password text box beside the account
		/// field.
		/// </summary>
		private System.Windows.Forms.TextBox wisZip;
		private System.Windows.Forms.TextBox wisEmail;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.TextBox wisShipTo;
		private System.Windows.Forms.TextBox wisName;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.MaskedTextBox wisPhone;
		private System.Windows.Forms.ComboBox wisLoc;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.ComboBox wisCity;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.TextBox wisAddr2;
		private System.Windows.Forms.TextBox wisPass;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.TextBox wisAddr1;
		private System.Windows.Forms.TabControl wisTC;
		private System.Windows.Forms.Label label57;
		/// <summary>
		/// Each panel's ListView holds its rows as ListViewItem objects whose cells are SubItems.
		/// The two ColumnHeaders that follow set which SubItem shows in which column.
		/// </summary>
		private System.Windows.Forms.ListView wisLV;
		private System.Windows.Forms.ColumnHeader columnHeader26;
		private System.Windows.Forms.ColumnHeader columnHeader27;
		private System.Windows.Forms.ComboBox wisState;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.Label label59;
		private System.Windows.Forms.TextBox wisAcct;
		private System.Windows.Forms.RadioButton wisInactive;
		private System.Windows.Forms.Label label60;
		private System.Windows.Forms.RadioButton wisActive;
		private System.Windows.Forms.Button button13;
		private System.Windows.Forms.Label label61;
		private System.Windows.Forms.Button button14;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.Label abbStatus;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button22;
		private System.Windows.Forms.Button button15;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.ComboBox comboBox5;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Button button24;
		private System.Windows.Forms.ListView listView4;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ListView listView3;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private Label label31;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TabPage tabPage8;
		/// <summary>
		/// The zf-prefixed controls below share a prefix with zfEnabled and the two zfOld path
		/// strings at the top. Those are plain fields separate from these text boxes, and nothing
		/// here links a box's Text to them.
		/// </summary>
		private normeto.libs.NORMETOGroupBox zfGB;
		private System.Windows.Forms.Label zfEmpLbl;
		private System.Windows.Forms.ComboBox zfEmpCmbBx;
		private normeto.libs.NORMETOTextBox zfPasswordTB;
		private normeto.libs.NORMETOTextBox zfUsernameTB;
		private System.Windows.Forms.Label zfPassLbl;
		private System.Windows.Forms.Label zfUserLbl;
		private normeto.libs.NORMETOTextBox zfApiPathTB;
		private System.Windows.Forms.Label label74;
		private normeto.libs.NORMETOCheckBox zfEnableCB;
		private normeto.libs.NORMETOTextBox zfEmrPathTB;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.Button zfHelpEmrPathBtn;
		private System.Windows.Forms.Button zfHelpApiPathBtn;
		private System.Windows.Forms.Button zfHelpUseOneAccountBtn;
		private System.Windows.Forms.Label zfVerifiedLbl;
		private System.Windows.Forms.Label label78;
		private System.Windows.Forms.Button zfDefaultEmrPathBtn;
		private System.Windows.Forms.Button zfDefaultApiPathBtn;
		private System.Windows.Forms.GroupBox zfMachineSettingsGB;
		private System.Windows.Forms.GroupBox zfUserSettingsGB;
		/// <summary>
		/// This checkbox and the employee combo above sit among the user-settings controls. How one
		/// affects the other is decided only by code that handles their events.
		/// </summary>
		private normeto.libs.NORMETOCheckBox zfUseMultipleAcctsCB;
		private System.Windows.Forms.Button button17;
		private System.Windows.Forms.RadioButton satisfiedNoRadBtn;
		private System.Windows.Forms.RadioButton satisfiedYesRadBtn;
		private System.Windows.Forms.Label satisfiedLbl;
		private System.Windows.Forms.ComboBox thirdPartyCmbBx;
		private System.Windows.Forms.Label thirdPartyLbl;
		private normeto.libs.NORMETOPanel satisfiedPanel;
		private System.Windows.Forms.GroupBox zfOtherSettingsGB;
		/// <summary>
		/// NumericUpDown.Value is a decimal kept between Minimum and Maximum. Reading it as a digit
		/// count needs a cast to int, and assigning a value outside that range throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private normeto.libs.NORMETONumericUpDown zfPatIdMinNumofDigitsNUD;
		private normeto.libs.NORMETOCheckBox zfPatIdMinNumofDigitsCB;
		private System.Windows.Forms.Button zfHelpPatIdMinNumofDigitsBtn;
		private System.Windows.Forms.TabPage hieTP;
		/// <summary>
		/// Several integration group boxes below follow a similar pattern: an enable checkbox, a
		/// few input text boxes with CNILabel captions, a logo picture box, and save and help
		/// buttons.
		/// </summary>
		private normeto.libs.NORMETOGroupBox khieGB;
		private System.Windows.Forms.TextBox khieNpiTB;
		private System.Windows.Forms.TextBox khiePartLocIdTB;
		private System.Windows.Forms.TextBox khieBusinessNameTB;
		private CNILabel cniLabel3;
		private CNILabel khiePartLocIdLbl;
		private CNILabel khieBusinessNameLbl;
		private normeto.libs.NORMETOCheckBox khieEnableCB;
		private System.Windows.Forms.PictureBox khieLogoPB;
		private System.Windows.Forms.Button khieSaveBtn;
		private System.Windows.Forms.Button khieHelpBtn;
		private System.Windows.Forms.PictureBox pictureBox15;
		private System.Windows.Forms.PictureBox pictureBox16;
		private System.Windows.Forms.PictureBox pictureBox12;
		private System.Windows.Forms.PictureBox pictureBox8;
		private System.Windows.Forms.PictureBox pictureBox14;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.TabPage tabPage10;
		private System.Windows.Forms.TextBox edr_zip;
		private System.Windows.Forms.ComboBox edrLoc;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox edr_po_grp;
		private System.Windows.Forms.TextBox edr_name;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.MaskedTextBox edr_phone;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.ComboBox edr_city;
		private System.Windows.Forms.TabControl edrTC;
		private System.Windows.Forms.Label label70;
		private System.Windows.Forms.ListView edrLV;
		private System.Windows.Forms.ColumnHeader columnHeader32;
		private System.Windows.Forms.ColumnHeader columnHeader33;
		private System.Windows.Forms.TextBox edr_address2;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.TextBox edr_address1;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.ComboBox edr_state;
		private System.Windows.Forms.Label label73;
		private System.Windows.Forms.TextBox edr_customerid;
		private System.Windows.Forms.Label label75;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.Button button21;
		private System.Windows.Forms.PictureBox pictureBox9;
		private System.Windows.Forms.Label label79;
		private System.Windows.Forms.RadioButton edrInactive;
		private System.Windows.Forms.RadioButton edrActive;
		private System.Windows.Forms.Button button23;
		private System.Windows.Forms.ColumnHeader columnHeader30;
		private System.Windows.Forms.ColumnHeader columnHeader31;
		private System.Windows.Forms.Button button25;
		/// <summary>
		/// The three default combos and the list view in this group are ordinary controls. Their
		/// items stay empty until code fills them.
		/// </summary>
		private normeto.libs.NORMETOGroupBox dviRemoGB;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ComboBox dviDefs1;
		private System.Windows.Forms.ComboBox dviDefs3;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.ComboBox dviDefs2;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button button7;
		private normeto.libs.NORMETOListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox1;
		private normeto.libs.NORMETOCheckBox khieTestingCB;
		private CNILabel cniLabel1;
		private System.Windows.Forms.Button zfSaveBtn;
		private System.Windows.Forms.TabPage other2Tp;
		private normeto.libs.NORMETOGroupBox ellkayProgenityGB;
		private System.Windows.Forms.PictureBox progenityLogoPB;
		private System.Windows.Forms.PictureBox ellkayLogoPB;
		private System.Windows.Forms.Button ellkayProgenitySaveBtn;
		private System.Windows.Forms.TextBox ellkayProgenityAcctNumTB;
		private CNILabel ellkayProgenityAcctNumLbl;
		private normeto.libs.NORMETOCheckBox ellkayProgenityEnableCB;
		private CNILabel ellkayProgenityHelpLbl;
		private CNILabel ellkayProgenityIntervalLbl;
		/// <summary>
		/// The interval is another NumericUpDown, so its value arrives as a decimal clamped to the
		/// control's range, with captions on either side.
		/// </summary>
		private normeto.libs.NORMETONumericUpDown ellkayProgenityIntervalNud;
		private CNILabel ellkayProgenityInterval2Lbl;
		private CNILabel ellkayProgenityInterval3Lbl;
		private System.Windows.Forms.Button myHealthHelpBtn;
		private normeto.libs.NORMETOCheckBox myHealthEnableCB;
		private System.Windows.Forms.PictureBox myHealthLogoPB;
		private System.Windows.Forms.Button myHealthSaveBtn;
		private normeto.libs.NORMETOGroupBox myHealthGB;
		private TabPage tabPage7;
		private Label label19;
		private TextBox csUserKey;
		private Label label80;
		private TextBox csFirstName;
		private GroupBox groupBox7;
		private Label label82;
		private TextBox csEmail;
		private Label label81;
		private TextBox csLastName;
		private Label label90;
		private TextBox csDrSpecialty;
		private GroupBox groupBox8;
		private Label label89;
		private TextBox csDrDegree;
		private Label label83;
		private TextBox csDrEmail;
		private TextBox csDrFirstName;
		private Label label84;
		private Label label85;
		private TextBox csDrLastName;
		private TextBox csOfficeZip;
		private TextBox csOfficeName;
		/// <summary>
		/// Office phone and fax use MaskedTextBox, so the TextMaskFormat rule above applies to
		/// both.
		/// </summary>
		private MaskedTextBox csOfficePhone;
		private ComboBox csOfficeCity;
		private Label label92;
		private Label label93;
		private TextBox csOfficeAddress;
		private Label label94;
		private ComboBox csOfficeState;
		private Label label95;
		private Label label96;
		private Button btnCsOffice;
		private GroupBox groupBox11;
		private MaskedTextBox csOfficeFax;
		private Label label97;
		private TextBox csOfficeZip4;
		private Label label91;
		private GroupBox groupBox12;
		private TextBox csUsername;
		private Label label99;
		private Label label100;
		private TextBox csPassword;
		private Button button27;
		private Button button29;
		private Button button28;
		private ComboBox comboBox2;
		private Label label98;
		private Label label101;
		private Button button26;
		/// <summary>
		/// cslocid, csxml and csControls are private state beside the cs-prefixed controls. cslocid
		/// starts at 0 and csxml at null. csControls is an array with no initializer, so looping
		/// over it before it is assigned throws NullReferenceException.
		/// </summary>
		private int cslocid;
		private string csxml;
		private Control[] csControls;
		private Button button30;
		private Button button31;
		private Button button32;
		private Button button33;
		private Button button35;
		private Button button34;
		private Panel panel2;
		private Button button36;
		private CNILabel khieUseChiefComplaintTbsLbl;
		private normeto.libs.NORMETOCheckBox khieUseChiefComplaintTbsCB;
		/// <summary>
		/// Starts null rather than empty, so calling a string member on it before it is set throws.
		/// </summary>
		private string kioskjson;
		private CheckBox chkWisVS;
		private PictureBox pictureBox10;
		private PictureBox pictureBox11;
		private Label label63;
		private Label label64;
		private Label label65;
		/// <summary>
		/// Private int with no initializer, so it starts at 0 like the location ids.
		/// </summary>
		private int currentEmpEC;
		private normeto.libs.NORMETOGroupBox aoaMoreGB;
		private TextBox aoaMoreTinTB;
		private CNILabel aoaMoreTinLbl;
		private Button aoaMoreSaveBtn;
		private Button aoaMoreHelpBtn;
		private TextBox aoaMoreNpiTB;
		private CNILabel aoaMoreNpiLbl;
		private normeto.libs.NORMETOCheckBox aoaMoreEnableCB;
		private PictureBox aoaMoreLogoPB;
		private TextBox aoaMoreCompanyNameTB;
		private CNILabel aoaMoreCompanyNameLbl;
		private normeto.libs.NORMETOGroupBox oneHealthPortGB;
		private TextBox oneHealthPortCompanyNameTB;
		private CNILabel oneHealthPortCompanyNameLbl;
		private TextBox oneHealthPortTinTB;
		private CNILabel oneHealthPortTinLbl;
		private Button oneHealthPortSaveBtn;
		private Button oneHealthPortHelpBtn;
		private TextBox oneHealthPortNpiTB;
		private CNILabel oneHealthPortNpiLbl;
		private normeto.libs.NORMETOCheckBox oneHealthPortEnableCB;
		private PictureBox oneHealthPortLogoPB;
		private TextBox csRegistryName;
		private Label label102;
		/// <summary>
		/// This radio button and useCodeSafeActive further down form a pair. They are mutually
		/// exclusive only if both share a parent container.
		/// </summary>
		private RadioButton useCodeSafeDeactive;
		private TabPage tabPage2;
		private Button button37;
		private TextBox cdContactEmail;
		private MaskedTextBox cdPhone;
		private Label label67;
		private Label label68;
		private GroupBox grpCD;
		private Label label107;
		private Label label108;
		private TextBox cdDrEmail;
		private TextBox cdFirst;
		private Label label109;
		private Label label110;
		private TextBox cdLast;
		private TextBox cdDrPassword;
		private Label label114;
		/// <summary>
		/// Gender is a two-button radio pair, with the same shared-parent rule for exclusivity.
		/// </summary>
		private RadioButton cdFemale;
		private RadioButton cdMale;
		private TextBox cdZip;
		private ComboBox cdState;
		private ComboBox cdCity;
		private TextBox cdAddress;
		private Label label106;
		private Label label115;
		private Label label116;
		private PictureBox pictureBox13;
		private Button button38;
		private ComboBox cdCountry;
		private Label label117;
		private ComboBox employeecb;
		private Label label66;
		private TextBox cdID;
		private Button button39;
		private TextBox abb_shipto;
		private Label label69;
		private GroupBox groupBox13;
		private TextBox txtbillFlash_User;
		private Button button40;
		private PictureBox pictureBox17;
		private TextBox txtBillFlash_pass;
		private Label label104;
		private Label label103;
		private Button button41;
		private CheckBox checkHideBlillFlash;
		public normeto.libs.Billing[] bs;
		private Panel panel3;
		private normeto.libs.NORMETOGroupBox cniGroupBox1;
		private Button button42;
		private Label label112;
		private Label label105;
		private normeto.libs.NORMETOTextBox eyecarrotUser;
		private normeto.libs.NORMETOTextBox eyeCarrotPass;
		private ComboBox eyecarrotEmp;
		private Label label111;
		private PictureBox pictureBox18;
		private normeto.libs.NORMETOGroupBox cniGroupBox2;
		private PictureBox pictureBox19;
		/// <summary>
		/// Each of these on/off settings is a radio pair rather than a checkbox. Neither button may
		/// be checked until code or the user checks one.
		/// </summary>
		private RadioButton radioDisableLensferry;
		private RadioButton radioEnableLensferry;
		private normeto.libs.NORMETOGroupBox cniGroupBox3;
		private RadioButton radioButton5;
		private RadioButton radioEnableOptikam;
		private PictureBox pictureBox20;
		private Label label118;
		private normeto.libs.NORMETOTextBox optikamUser;
		private Label label113;
		/// <summary>
		/// Another NumericUpDown holding a day count, read as a decimal within the control's
		/// Minimum and Maximum.
		/// </summary>
		private NumericUpDown optikamDays;
		private normeto.libs.NORMETOGroupBox cniGroupBox4;
		private normeto.libs.NORMETOTextBox M2Muser;
		private normeto.libs.NORMETOTextBox M2MPass;
		private ComboBox M2MLoc;
		private Button button43;
		private Label label119;
		private Label label120;
		private Label label121;
		private PictureBox pictureBox21;
		private TextBox csNPI;
		private Label label122;
		private TabPage tabPage11;
		private Button button45;
		private LinkLabel cqmDocLnkLbl;
		private TabPage tabPage12;
		private CheckBox clxCatalog2;
		private PictureBox pictureBox22;
		private TextBox clxZip;
		private TextBox clxEmail;
		private Label label126;
		private TextBox clxShipTo;
		private TextBox clxName;
		private Label label127;
		private MaskedTextBox clxPhone;
		private ComboBox clxLoc;
		private Label label128;
		private Label label129;
		private ComboBox clxCity;
		private Label label130;
		private TextBox clxAddress2;
		private TextBox clxPassword;
		private Label label131;
		private Label label132;
		private TextBox clxAddress1;
		private TabControl clxTC;
		private Label label133;
		private ListView clxLV;
		private ColumnHeader columnHeader37;
		private ColumnHeader columnHeader41;
		private ComboBox clxState;
		private Label label134;
		private Label label135;
		private TextBox clxAcct;
		private RadioButton clxInactive;
		private Label label136;
		private RadioButton clxActive;
		private Button button51;
		private Label label137;
		private Button button52;
		private Button btnKioskEdit;
		private LinkLabel muMeasuresLnkLbl;
		private normeto.libs.NORMETOGroupBox eclGb;
		private PictureBox eclIMedicWareLogo;
		private Button eclSaveBtn;
		private normeto.libs.NORMETOCheckBox eclEnableCb;
		private PictureBox eclLogo;
		private RadioButton useCodeSafeActive;
		private GroupBox groupBoxKiosk;
		private Label lblTestKioskNote;
		private normeto.libs.NORMETOGroupBox eCwMi7_Gb;
		/// <summary>
		/// Listener ports are held in NumericUpDown controls, so each port value is a decimal
		/// limited to that control's Minimum and Maximum. The library's default Maximum is 100, so
		/// a larger port can be entered only if Maximum is raised.
		/// </summary>
		private NumericUpDown eCwMi7_localListenerPort_Nud;
		private CNILabel eCwMi7_localListenerPort_Lbl;
		/// <summary>
		/// IP addresses are plain TextBoxes, so they accept any text. Nothing in this declaration
		/// checks the format.
		/// </summary>
		private TextBox eCwMi7_remoteListenerIp_Tb;
		private CNILabel eCwMi7_remoteListenerIp_Lbl;
		private PictureBox eCwMi7_mi7Logo_Pb;
		private Button eCwMi7_save_Btn;
		private normeto.libs.NORMETOCheckBox eCwMi7_enable_Cb;
		private PictureBox eCwMi7_eCwLogo_Pb;
		private CNILabel scrollLbl;
		private TabPage secureMessaging_tp;
		private normeto.libs.NORMETOGroupBox kno2_gb;
		private Button kno2_save_btn;
		private normeto.libs.NORMETOCheckBox kno2_enable_cb;
		private PictureBox kno2_logo_pb;
		private TextBox kno2_appId_tb;
		private CNILabel kno2_appId_lbl;
		private TextBox kno2_clientSecret_tb;
		private CNILabel kno2_clientSecret_lbl;
		private TextBox kno2_clientId_tb;
		private CNILabel kno2_clientId_lbl;
		private TextBox kno2_baseUri_tb;
		private CNILabel kno2_baseUri_lbl;
		private CNILabel kno2_interval2_lbl;
		private CNILabel kno2_interval3_lbl;
		private CNILabel kno2_interval_lbl;
		/// <summary>
		/// Interval and retrieval mode work together here. The number box holds the interval, and
		/// the manual/automatic radio pair below chooses the mode under the same shared-parent
		/// exclusivity rule.
		/// </summary>
		private NumericUpDown kno2_interval_nud;
		private RadioButton kno2_automatic_radBtn;
		private RadioButton kno2_manual_radBtn;
		private CNILabel kno2_msgRetrievalType_lbl;
		private Button btnLoadKioskFile;
		private Button btnSaveKioskFile;
		private TextBox eCwMi7_localListenerIp_Tb;
		private CNILabel eCwMi7_localListenerIp_Lbl;
		private NumericUpDown eCwMi7_remoteListenerPort_Nud;
		private CNILabel eCwMi7_remoteListenerPort_Lbl;
		private GroupBox groupBox14;
		private normeto.libs.GridField gridField1;
		/// <summary>
		/// These port and address controls repeat the listener layout above for a second
		/// integration, with the same decimal-and-range rule for the port boxes.
		/// </summary>
		private NumericUpDown eclImw_remoteListenerPort_Nud;
		private CNILabel eclImw_remoteListenerPort_Lbl;
		private TextBox eclImw_localListenerIp_Tb;
		private CNILabel eclImw_localListenerIp_Lbl;
		private NumericUpDown eclImw_localListenerPort_Nud;
		private CNILabel eclImw_localListenerPort_Lbl;
		private TextBox eclImw_remoteListenerIp_Tb;
		private CNILabel eclImw_remoteListenerIp_Lbl;
		private GroupBox groupBox15;
		private Button button46;
		private Button button44;
		/// <summary>
		/// Field and value text boxes pair with lvClaimsPortalFields below. Button-name and URL
		/// text boxes pair with lvClaimsPortal, so each list has its own two inputs and its own two
		/// columns.
		/// </summary>
		private TextBox claimsPortalValue;
		private Label label125;
		private Label label138;
		private TextBox claimsPortalField;
		private ListView lvClaimsPortalFields;
		private ColumnHeader columnHeader36;
		private ColumnHeader columnHeader38;
		private TextBox claimsPortalURL;
		private Label label124;
		private Label label123;
		private TextBox claimsPortalButtName;
		private ListView lvClaimsPortal;
		private ColumnHeader columnHeader34;
		private ColumnHeader columnHeader35;
		private Button button47;
		private Button button48;
		private Button button49;
		private Button button50;
		private Button button53;
		/// <summary>
		/// Private, with no initializer, so it is null until assigned. Any member access before
		/// then throws NullReferenceException.
		/// </summary>
		private normeto.libs.Kiosk_v2 kiosk2;
		/// <summary>
		/// Unlike the data strings near the top, this starts null rather than empty, so calling a
		/// string member on it before assignment throws.
		/// </summary>
		private string claimsJSON;
	}
}
