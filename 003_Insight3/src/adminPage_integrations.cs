/*
 * Declares the state of a user control derived from AdminUserControl: Windows Forms controls for
 * many settings panels, plus data fields such as location, employee, link and settings arrays,
 * lists and strings. None of the fields has an initializer, so each starts at its type's default
 * (null for arrays, lists, strings and controls, 0 for ints, false for bools) and must be assigned
 * before anything reads through it. For six prefixes (abb, wis, div, ogp, clx and edr) the class
 * keeps a matching trio: a string, a cml.CLLink array and an int location id. The using aliases
 * bind Timer, Point, Brush, SizeF, DrawingImage and ST to fixed Windows Forms and System.Drawing
 * types, and an alias wins over any same-named type from the imported namespaces.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using cml = normeto.libs;
using normeto.libs;
using Google.Authenticator;
using Callaren;
using DrawingImage = System.Drawing.Image;
using Brush = System.Drawing.Brush;
using Timer = System.Windows.Forms.Timer;
using Point = System.Drawing.Point;
using SizeF = System.Drawing.SizeF;
using ST = System.Drawing.Text.TextRenderingHint;


namespace Insight3
{
    public partial class adminPage_integrations : AdminUserControl
    {
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        /// <summary>
        /// Like every field here it has no initializer, so it stays null until assigned, and any
        /// call on it before then throws NullReferenceException.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// contStatus and frameStatus are public strings that start null, so a comparison such as
        /// contStatus.Equals(...) throws before the first assignment, while == against a literal
        /// simply returns false.
        /// </summary>
        public string contStatus;
        private RichTextBox D;
        /// <summary>
        /// Starts at 0, which is also the first valid index of any list or array, so a stored 0
        /// cannot by itself show whether an index was ever recorded.
        /// </summary>
        public int doubleClickIndex;
        /// <summary>
        /// Null until assigned, so reading dvis.Length or indexing it before then throws
        /// NullReferenceException.
        /// </summary>
        public cml.Dvi[] dvis;
        private TabControl tabControl5;
        private TabPage tabPage5;
        public string frameStatus;
        public bool initialLoad;
        private TabPage tabPage6;
        private GroupBox groupBox1;
        private TabControl tabControl3;
        private TabPage tabPage1;
        /// <summary>
        /// Input controls for the abb prefix; the data for the same prefix is held in abbdata,
        /// abblink and abbLocID further down.
        /// </summary>
        private TextBox abb_zipcode;
        private ComboBox abbLoc;
        private PictureBox pictureBox4;
        private Label label53;
        private TextBox abb_ponum;
        private TextBox abb_Name;
        private Label label26;
        /// <summary>
        /// What a MaskedTextBox returns from Text depends on its TextMaskFormat setting, so code
        /// reading this phone value should not assume mask literals are included or stripped; the
        /// same holds for every MaskedTextBox field in this class.
        /// </summary>
        private MaskedTextBox abb_phone;
        private CheckBox chkAbbVS;
        private Label label16;
        private ComboBox abb_city;
        private TabControl tabControl2;
        private Label label88;
        /// <summary>
        /// In any ListView the first ColumnHeader shows each item's Text and each later header
        /// shows the SubItems entry at the same index, so adding or reordering headers changes
        /// which value appears under which title.
        /// </summary>
        private ListView listView2;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private TextBox abb_address2;
        private Label label87;
        private Label label24;
        private TextBox abb_address1;
        /// <summary>
        /// Windows Forms unchecks a RadioButton when another RadioButton in the same parent
        /// container is checked, so abbInactive and abbActive behave as a single choice only if
        /// they share a parent.
        /// </summary>
        private RadioButton abbInactive;
        private Label label86;
        private RadioButton abbActive;
        private ComboBox abb_state;
        private Label label13;
        private TextBox abb_customerid;
        private Button button11;
        private Label label14;
        private Label label15;
        private Button button12;
        private TabPage tabPage3;
        private CheckBox chkOGPVS;
        private TextBox ogpZip;
        private TextBox ogpEmail;
        private Label label27;
        private TextBox ogpShipTo;
        private TextBox ogpName;
        private Label label37;
        private MaskedTextBox ogpPhone;
        private ComboBox ogpLoc;
        private Label label38;
        private Label label39;
        private ComboBox ogpCity;
        private Label label40;
        private TextBox ogpAddr2;
        private TextBox textBox10;
        private Label label41;
        private Label label42;
        private TextBox ogpAddr1;
        private TabControl tabControl4;
        private Label label43;
        private ListView listView5;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private ComboBox ogpState;
        private Label label44;
        private Label label45;
        private TextBox ogpCustomer;
        private RadioButton ogInactive;
        private Label label46;
        private RadioButton ogpActive;
        private Button button16;
        private Label label47;
        private Button button20;
        private TabPage tabPage4;
        private TextBox wisZip;
        private TextBox wisEmail;
        private Label label49;
        private TextBox wisShipTo;
        private TextBox wisName;
        private Label label50;
        private MaskedTextBox wisPhone;
        private ComboBox wisLoc;
        private Label label51;
        private Label label52;
        private ComboBox wisCity;
        private Label label54;
        private TextBox wisAddr2;
        private TextBox wisPass;
        private Label label55;
        private Label label56;
        private TextBox wisAddr1;
        private TabControl wisTC;
        private Label label57;
        private ListView wisLV;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ComboBox wisState;
        private Label label58;
        private Label label59;
        private TextBox wisAcct;
        private RadioButton wisInactive;
        private Label label60;
        private RadioButton wisActive;
        private Button button13;
        private Label label61;
        private Button button14;
        private Label label48;
        private Label abbStatus;
        /// <summary>
        /// Uses the unqualified Employee, while the employees array uses cml.Employee; inside
        /// namespace Insight3 an unqualified name is looked up in Insight3 before the imported
        /// namespaces, so the two are the same type only if Insight3 declares no Employee of its
        /// own.
        /// </summary>
        public List<Employee> forumRalnedorEmpList;
        public ZeissForumSettings forumSettings;
        /// <summary>
        /// Same type as forumSettings; if ZeissForumSettings is a class, assigning one field to the
        /// other makes both refer to one object, so a change made through either shows in both.
        /// </summary>
        public ZeissForumSettings forumSettingsOld;
        public List<ZeissForumUser> forumUserList;
        /// <summary>
        /// List&lt;T&gt; is a reference type, so assigning forumUserList to this field makes both
        /// names point at one list; an independent copy needs a new List built from the old one,
        /// and even then the ZeissForumUser elements are shared if that type is a class.
        /// </summary>
        public List<ZeissForumUser> forumUserOldList;
        public List<ZeissForumUserWrapper> forumUserWrapList;
        /// <summary>
        /// selForumUserWrap and settingsForumUserWrap are two separate references of one type;
        /// nothing in their declarations keeps them distinct, so both may point at the same wrapper
        /// object.
        /// </summary>
        public ZeissForumUserWrapper selForumUserWrap;
        public ZeissForumUserWrapper settingsForumUserWrap;
        public bool zfEnabled;
        /// <summary>
        /// Strings are immutable, so unlike the list pair above, a path copied into zfOldApiPath or
        /// zfOldEmrPath keeps its value even after the current path text is replaced.
        /// </summary>
        public string zfOldApiPath;
        public string zfOldEmrPath;
        /// <summary>
        /// The four HL7Service fields carry no access modifier, so C# makes them private; each
        /// starts null and is a separate reference.
        /// </summary>
        HL7Service fhirServerHl7Service;
        HL7Service khieHl7Service;
        HL7Service myHealthHl7Service;
        HL7Service oneHealthPortHl7Service;
        private GroupBox groupBox6;
        private Label label12;
        private Button button10;
        private PictureBox pictureBox3;
        private GroupBox groupBox5;
        private TextBox textBox4;
        private Label label10;
        private Button button6;
        private Label label9;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private PictureBox pictureBox2;
        private Button button3;
        private Button button4;
        private Button button5;
        private GroupBox groupBox3;
        private PictureBox pictureBox5;
        private PictureBox pictureBox1;
        private Panel panel1;
        private Button button22;
        private Button button15;
        private Button button8;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBox4;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private GroupBox groupBox9;
        private Button button24;
        private ListView listView4;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ListView listView3;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader19;
        private Label label31;
        private GroupBox groupBox2;
        /// <summary>
        /// First of six prefix strings (abbdata, wisdata, divdata, ogpdata, clxdata and, further
        /// down, edrdata), each paired by prefix with a CLLink array and an int location id.
        /// </summary>
        public string abbdata;
        /// <summary>
        /// A non-generic ArrayList stores elements as object, so every read needs a cast and value
        /// types such as int are boxed on insert; a wrong cast fails only at run time with
        /// InvalidCastException.
        /// </summary>
        public ArrayList manids;
        /// <summary>
        /// Each CLLink array (abblink, ogplink, wislink, divlink, edrlink and clxlink) is null
        /// until assigned, and if CLLink is a class, an assigned array still holds null in any slot
        /// not yet filled.
        /// </summary>
        public cml.CLLink[] abblink;
        public string wisdata;
        public string divdata;
        public string ogpdata;
        public string clxdata;
        public cml.CLLink[] ogplink;
        public cml.CLLink[] wislink;
        public cml.CLLink[] divlink;
        private bool cellschanged;
        /// <summary>
        /// A nested type of cml.CLProduct; until assigned it holds default(ProductType), which for
        /// an enum is the value 0 whether or not a member is defined with that value.
        /// </summary>
        private cml.CLProduct.ProductType currentCLType;
        private int runCatalog;
        /// <summary>
        /// runCversion, runfilename and runNversion start null, so string operations on them before
        /// assignment throw NullReferenceException.
        /// </summary>
        public string runCversion;
        public string runfilename;
        public string runNversion;
        /// <summary>
        /// A public Label field gives outside code direct access to the control; Windows Forms
        /// requires properties such as Text to be changed on the thread that created the control,
        /// so a worker thread must go through Invoke or BeginInvoke.
        /// </summary>
        public Label runStatus;
        /// <summary>
        /// A jagged array: each row is its own string array that may differ in length or be null,
        /// so code walking it must check each row and its Length rather than assume a fixed width.
        /// </summary>
        private string[][] dvifile;
        public NORMETOAdmin admin;
        /// <summary>
        /// Null until assigned; calling Add before a List&lt;string&gt; is created throws
        /// NullReferenceException.
        /// </summary>
        public List<string> xmls;
        public TabletInfo[] trs;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private TabPage tabPage8;
        private NORMETOGroupBox zfGB;
        private Label zfEmpLbl;
        private ComboBox zfEmpCmbBx;
        private NORMETOTextBox zfPasswordTB;
        private NORMETOTextBox zfUsernameTB;
        private Label zfPassLbl;
        private Label zfUserLbl;
        private NORMETOTextBox zfApiPathTB;
        private Label label74;
        private NORMETOCheckBox zfEnableCB;
        private NORMETOTextBox zfEmrPathTB;
        private Label label76;
        private Button zfHelpEmrPathBtn;
        private Button zfHelpApiPathBtn;
        private Button zfHelpUseOneAccountBtn;
        private Label zfVerifiedLbl;
        private Label label78;
        private Button zfDefaultEmrPathBtn;
        private Button zfDefaultApiPathBtn;
        private GroupBox zfMachineSettingsGB;
        private GroupBox zfUserSettingsGB;
        private NORMETOCheckBox zfUseMultipleAcctsCB;
        private Button button17;
        private RadioButton satisfiedNoRadBtn;
        private RadioButton satisfiedYesRadBtn;
        private Label satisfiedLbl;
        private ComboBox thirdPartyCmbBx;
        private Label thirdPartyLbl;
        private NORMETOPanel satisfiedPanel;
        /// <summary>
        /// Null until assigned; combo boxes such as abbLoc, ogpLoc and wisLoc keep their own item
        /// lists, so replacing or editing this array does not refresh them by itself.
        /// </summary>
        public cml.NORMETOLocation[] locations;
        public string edrdata;
        private GroupBox zfOtherSettingsGB;
        private NORMETONumericUpDown zfPatIdMinNumofDigitsNUD;
        private NORMETOCheckBox zfPatIdMinNumofDigitsCB;
        private Button zfHelpPatIdMinNumofDigitsBtn;
        private TabPage hieTP;
        public cml.CLLink[] edrlink;
        private NORMETOGroupBox khieGB;
        private TextBox khieNpiTB;
        private TextBox khiePartLocIdTB;
        private TextBox khieBusinessNameTB;
        private CNILabel cniLabel3;
        private CNILabel khiePartLocIdLbl;
        private CNILabel khieBusinessNameLbl;
        private NORMETOCheckBox khieEnableCB;
        private PictureBox khieLogoPB;
        private Button khieSaveBtn;
        private Button khieHelpBtn;
        /// <summary>
        /// Null until assigned; indexing past Length throws IndexOutOfRangeException, so an empty
        /// array needs a check before element 0 is read.
        /// </summary>
        public cml.Employee[] employees;
        private TabPage tabPage10;
        private TextBox edr_zip;
        private ComboBox edrLoc;
        private Label label35;
        private TextBox edr_po_grp;
        private TextBox edr_name;
        private Label label36;
        private MaskedTextBox edr_phone;
        private Label label62;
        private ComboBox edr_city;
        private TabControl edrTC;
        private Label label70;
        private ListView edrLV;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader33;
        private TextBox edr_address2;
        private Label label71;
        private TextBox edr_address1;
        private Label label72;
        private ComboBox edr_state;
        private Label label73;
        private TextBox edr_customerid;
        private Label label75;
        private Label label77;
        private Button button21;
        private PictureBox pictureBox9;
        private Label label79;
        private RadioButton edrInactive;
        private RadioButton edrActive;
        private Button button23;
        private PictureBox pictureBox15;
        private PictureBox pictureBox16;
        private PictureBox pictureBox12;
        private PictureBox pictureBox8;
        private PictureBox pictureBox14;
        private PictureBox pictureBox6;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader30;
        private ColumnHeader columnHeader31;
        private Button button25;
        private NORMETOGroupBox dviRemoGB;
        public cml.Insurance[] insurances;
        public cml.Billing[] bs;
        private TabControl tabControl1;
        private Button button7;
        private NORMETOListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private TextBox textBox5;
        private Button button9;
        private Label label11;
        private Button button2;
        private Button button1;
        private TextBox textBox3;
        private Label label4;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label1;
        private Label label3;
        private Label label2;
        private ComboBox comboBox1;
        private NORMETOCheckBox khieTestingCB;
        private CNILabel cniLabel1;
        private Button zfSaveBtn;
        private TabPage other2Tp;
        private NORMETOGroupBox ellkayProgenityGB;
        private PictureBox progenityLogoPB;
        private PictureBox ellkayLogoPB;
        private Button ellkayProgenitySaveBtn;
        private TextBox ellkayProgenityAcctNumTB;
        private CNILabel ellkayProgenityAcctNumLbl;
        private NORMETOCheckBox ellkayProgenityEnableCB;
        private CNILabel ellkayProgenityHelpLbl;
        private CNILabel ellkayProgenityIntervalLbl;
        private NORMETONumericUpDown ellkayProgenityIntervalNud;
        private CNILabel ellkayProgenityInterval2Lbl;
        private CNILabel ellkayProgenityInterval3Lbl;
        private Button myHealthHelpBtn;
        private NORMETOCheckBox myHealthEnableCB;
        private PictureBox myHealthLogoPB;
        private Button myHealthSaveBtn;
        private NORMETOGroupBox myHealthGB;
        /// <summary>
        /// Typed as the base Control, so it can hold text boxes, combo boxes and masked boxes
        /// alike; reading a type-specific property needs a cast or pattern match, and each slot
        /// stores a reference, so setting a property through the array changes the same control
        /// object a named field refers to.
        /// </summary>
        private System.Windows.Forms.Control[] csControls;
        /// <summary>
        /// cslocid starts at 0 and csxml starts null until assigned.
        /// </summary>
        private int cslocid;
        private string csxml;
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
        private Button button30;
        private Button button31;
        private Button button32;
        private Button button33;
        private Button button35;
        private Button button34;
        private Panel panel2;
        private Button button36;
        private PictureBox pictureBox10;
        private PictureBox pictureBox11;
        private Label label63;
        private Label label64;
        private Label label65;
        private CNILabel khieUseChiefComplaintTbsLbl;
        private NORMETOCheckBox khieUseChiefComplaintTbsCB;
        private CheckBox chkWisVS;
        private NORMETOGroupBox aoaMoreGB;
        private TextBox aoaMoreTinTB;
        private CNILabel aoaMoreTinLbl;
        private Button aoaMoreSaveBtn;
        private Button aoaMoreHelpBtn;
        private TextBox aoaMoreNpiTB;
        private CNILabel aoaMoreNpiLbl;
        private NORMETOCheckBox aoaMoreEnableCB;
        private PictureBox aoaMoreLogoPB;
        private TextBox aoaMoreCompanyNameTB;
        private CNILabel aoaMoreCompanyNameLbl;
        private NORMETOGroupBox oneHealthPortGB;
        private TextBox oneHealthPortCompanyNameTB;
        private CNILabel oneHealthPortCompanyNameLbl;
        private TextBox oneHealthPortTinTB;
        private CNILabel oneHealthPortTinLbl;
        private Button oneHealthPortSaveBtn;
        private Button oneHealthPortHelpBtn;
        private TextBox oneHealthPortNpiTB;
        private CNILabel oneHealthPortNpiLbl;
        private NORMETOCheckBox oneHealthPortEnableCB;
        private PictureBox oneHealthPortLogoPB;
        private TextBox csRegistryName;
        private Label label102;
        /// <summary>
        /// Its counterpart useCodeSafeActive is declared much further down; declaration order has
        /// no effect on the two radio buttons, which act as one choice only if they share a parent
        /// container.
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
        /// <summary>
        /// SRSync and kioskjson are private strings that start null.
        /// </summary>
        private string SRSync;
        private string kioskjson;
        private ComboBox employeecb;
        private Label label66;
        private TextBox cdID;
        private Button button39;
        private TextBox abb_shipto;
        private Label label69;
        /// <summary>
        /// abbLocID through clxLocID are public ints that start at 0, so a location id of 0 reads
        /// the same as one never assigned.
        /// </summary>
        public int abbLocID;
        public int wisLocID;
        public int divLocID;
        public int edrLocID;
        public int ogpLocID;
        public int clxLocID;
        private GroupBox groupBox13;
        /// <summary>
        /// txtbillFlash_User and txtBillFlash_pass differ in the casing of their prefix; C#
        /// identifiers are case-sensitive, so each must be written exactly as declared.
        /// </summary>
        private TextBox txtbillFlash_User;
        private Button button40;
        private PictureBox pictureBox17;
        private TextBox txtBillFlash_pass;
        private Label label104;
        private Label label103;
        private Button button41;
        private CheckBox checkHideBlillFlash;
        private Panel panel3;
        private NORMETOGroupBox cniGroupBox1;
        private Button button42;
        private Label label112;
        private Label label105;
        private NORMETOTextBox eyecarrotUser;
        private NORMETOTextBox eyeCarrotPass;
        private ComboBox eyecarrotEmp;
        private Label label111;
        private PictureBox pictureBox18;
        private NORMETOGroupBox cniGroupBox2;
        private PictureBox pictureBox19;
        /// <summary>
        /// The Lensferry enable and disable radio buttons act as one choice only if they share a
        /// parent container; the same holds for radioButton5 and radioEnableOptikam.
        /// </summary>
        private RadioButton radioDisableLensferry;
        private RadioButton radioEnableLensferry;
        private NORMETOGroupBox normetoGroupBox3;
        private RadioButton radioButton5;
        private RadioButton radioEnableOptikam;
        private PictureBox pictureBox20;
        private Label label118;
        private NORMETOTextBox optikamUser;
        private Label label113;
        /// <summary>
        /// NumericUpDown.Value is a decimal limited by Minimum and Maximum; assigning a Value
        /// outside that range throws ArgumentOutOfRangeException, so a stored number should be
        /// checked before it is set here.
        /// </summary>
        private NumericUpDown optikamDays;
        private NORMETOGroupBox normetoGroupBox4;
        private NORMETOTextBox M2Muser;
        private NORMETOTextBox M2MPass;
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
        /// <summary>
        /// The sixth CLLink array, declared apart from the other five but following the same rule:
        /// null until assigned.
        /// </summary>
        public cml.CLLink[] clxlink;
        private LinkLabel muMeasuresLnkLbl;
        private NORMETOGroupBox eclGb;
        private PictureBox eclIMedicWareLogo;
        private Button eclSaveBtn;
        private NORMETOCheckBox eclEnableCb;
        private PictureBox eclLogo;
        private RadioButton useCodeSafeActive;
        private GroupBox groupBoxKiosk;
        private Label lblTestKioskNote;
        private NORMETOGroupBox eCwMi7_Gb;
        /// <summary>
        /// A port held in a NumericUpDown comes back as a decimal; a TCP port must lie in 0 to
        /// 65535, and a cast to int truncates any fraction, so the control's Maximum and
        /// DecimalPlaces settings decide whether an out-of-range or fractional number can be
        /// entered.
        /// </summary>
        private NumericUpDown eCwMi7_localListenerPort_Nud;
        private CNILabel eCwMi7_localListenerPort_Lbl;
        /// <summary>
        /// The IP address is free text in a TextBox, so the control itself rejects nothing
        /// malformed; IPAddress.TryParse returns false instead of throwing on bad text.
        /// </summary>
        private TextBox eCwMi7_remoteListenerIp_Tb;
        private CNILabel eCwMi7_remoteListenerIp_Lbl;
        private PictureBox eCwMi7_mi7Logo_Pb;
        private Button eCwMi7_save_Btn;
        private NORMETOCheckBox eCwMi7_enable_Cb;
        private PictureBox eCwMi7_eCwLogo_Pb;
        private CNILabel scrollLbl;
        private TabPage secureMessaging_tp;
        private NORMETOGroupBox kno2_gb;
        private Button kno2_save_btn;
        private NORMETOCheckBox kno2_enable_cb;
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
        /// Same decimal Value and Minimum to Maximum rule as the other NumericUpDown fields;
        /// assigning an out-of-range value throws.
        /// </summary>
        private NumericUpDown kno2_interval_nud;
        /// <summary>
        /// kno2_automatic_radBtn and kno2_manual_radBtn act as one choice only if they share a
        /// parent container.
        /// </summary>
        private RadioButton kno2_automatic_radBtn;
        private RadioButton kno2_manual_radBtn;
        private CNILabel kno2_msgRetrievalType_lbl;
        private System.Windows.Forms.Button btnLoadKioskFile;
        private System.Windows.Forms.Button btnSaveKioskFile;
        private TextBox eCwMi7_localListenerIp_Tb;
        private CNILabel eCwMi7_localListenerIp_Lbl;
        /// <summary>
        /// Remote port of the eCwMi7 group; it follows the same 0 to 65535 range and decimal Value
        /// rule as the local port control.
        /// </summary>
        private NumericUpDown eCwMi7_remoteListenerPort_Nud;
        private CNILabel eCwMi7_remoteListenerPort_Lbl;
        private GroupBox groupBox14;
        private GridField gridField1;
        /// <summary>
        /// The eclImw port controls follow the same decimal Value and 0 to 65535 port range rule as
        /// the eCwMi7 ports, and their IP text boxes the same free-text rule.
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
        /// <summary>
        /// lvClaimsPortal and lvClaimsPortalFields are separate ListViews, so items in one do not
        /// change with items in the other unless code copies them across.
        /// </summary>
        private ListView lvClaimsPortal;
        private ColumnHeader columnHeader34;
        private ColumnHeader columnHeader35;
        private Button button47;
        private Button button48;
        private Button button49;
        private Button button50;
        private Button button53;
        private ComboBox cdTimeZone;
        private Label label18;
        private ComboBox cdProfession;
        private Label label17;
        private LinkLabel myHealthDoc_lnkLbl;
        private TabPage tp_QuickBooks;
        private Panel panel4;
        private Button btn_Qb_RunApp;
        private Label lbl_Qb_AuthStatus;
        private Label lbl_Qb_AuthTitle;
        private Button btn_Qb_AuthAccess;
        private CheckBox qb_forceUpdate_cb;
        private Label lblBillerID;
        private TextBox txtBillFlash_BillerID;
        private CheckBox chkEdrVS;
        private Button button54;
        private Button button18;
        private Button button55;
        private Button button19;
        private TabPage tabPageMetrics;
        private GroupBox groupBox10;
        private Label label20;
        private Button button57;
        private Button button56;
        private Label lbl_Glimpse;
        private TextBox txt_GlimpsePhone;
        private Label label21;
        private Label label22;
        private TextBox txt_GlimpseEmail;
        private Label label23;
        private TextBox txt_GlimpseLast;
        private TextBox txt_GlimpsePractice;
        private Label label25;
        private TextBox txt_GlimpseFirst;
        private TextBox txt_Glimpse_web;
        private Label label29;
        private PictureBox pictureBox7;
        private CheckBox chkDVIuseTint;
        private Button button58;
        /// <summary>
        /// Null until assigned; kioskjson is a separate string, so changing one does not change the
        /// other.
        /// </summary>
        private cml.Kiosk_v2 kiosk2;
        private PictureBox pictureBox23;
        private TabControl tabControl6;
        private TabPage tabPage9;
        private TabPage tabPage13;
        private Button button59;
        private NORMETOTextBox SRFID_Pass;
        private Label label28;
        private Label label30;
        private Label label32;
        private NORMETOTextBox SRFID_User;
        private PictureBox pictureBox24;
        private ComboBox SRFID_CMBLoc;
        private NORMETOTextBox SRFID_Zone;
        private Label label33;
        private NORMETOTextBox SRFID_PPass;
        private NORMETOTextBox SRFID_PUser;
        private Label label34;
        private Label label139;
        /// <summary>
        /// SRLastSync is a Label while SRSync is a string, so setting the string does not change
        /// what the label shows; both have to be updated.
        /// </summary>
        private Label SRLastSync;
        private Label label140;
        private NORMETOGroupBox healthCareRegistries_gb;
        private Button healthCareRegistries_save_btn;
        private Button healthCareRegistries_help_btn;
        private NORMETOCheckBox healthCareRegistries_enable_cb;
        private PictureBox healthCareRegistries_pb;
        private TabControl hie_tabCtrl;
        private TabPage hie_page1_tp;
        private TabPage hie_page2_tp;
        private CNILabel healthCareRegistries_fieldMapping_lbl;
        private NORMETODataGridView healthCareRegistries_fieldMapping_dgv;
        /// <summary>
        /// DataGridViewTextBoxColumn cells hold object values, so a number read from a column such
        /// as MappedFID needs a conversion, and a cell that was never filled can have a null Value.
        /// </summary>
        private DataGridViewTextBoxColumn FieldType;
        private DataGridViewTextBoxColumn FieldTypeString;
        private DataGridViewTextBoxColumn MappedFID;
        /// <summary>
        /// A CheckedListBox keeps checked state apart from selection: CheckedItems lists the ticked
        /// entries, while SelectedItem is only the highlighted row.
        /// </summary>
        private CheckedListBox checkedListBox2;
        private CheckedListBox checkedListBox1;
        private Label label142;
        private Label label141;
        private NORMETOCheckBox eCwMi7_enable_exportOnMedRecComplete_Cb;
        /// <summary>
        /// A private string separate from the claims portal ListViews; edits made in lvClaimsPortal
        /// do not change this text by themselves.
        /// </summary>
        private string claimsJSON;
        private TabPage other3Tp;
        private NORMETOGroupBox gartelixFhirServer_gb;
        private CNILabel gartelixFhirServer_description_lbl;
        private Button gartelixFhirServer_save_btn;
        private NORMETOCheckBox gartelixFhirServer_enable_cb;
        private PictureBox gartelixFhirServer_pb;
        private CNILabel cniLabel2;
        private Button gartelixFhirServer_help_btn;
        private NORMETOCheckBox chkInvFrameOrder;
        private CheckBox chkOnlyPrice;
        /// <summary>
        /// The URL is free text, so nothing in the control rejects a malformed address;
        /// Uri.TryCreate returns false instead of throwing on bad input.
        /// </summary>
        private TextBox gartelixFhirServer_fhirServerUrl_tb;
        private CNILabel gartelixFhirServer_fhirServerUrl_lbl;
        private LinkLabel gartelixFhirServer_endpointDoc_lnkLbl;
        private LinkLabel gartelixFhirServer_apiDoc_lnkLbl;
        /// <summary>
        /// Starts false, so it reads false until code sets it.
        /// </summary>
        private bool _glimpse_loaded;
        /// <summary>
        /// currentEmpEC starts at 0 and temp_dvi_xml starts null until assigned.
        /// </summary>
        private int currentEmpEC;
        private string temp_dvi_xml;
    }
}
