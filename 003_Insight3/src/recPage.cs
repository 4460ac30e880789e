#region usings

using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using normeto.libs;
using System.Data.OleDb;
using normeto.opti.utilities;
using System.Net.Mail;
using Callaren;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Threading;
using CNI_Interface;
using DORSAREN;
using MailBrowserControl;
using ZendeNo;
using IxdaVo;
using CNI_WPF_UI;
using ElteVel;
using System.Web;
using normeto.opti.cooldoc;
using System.Collections.Concurrent;
using normeto.opti.aims;

#endregion usings

namespace Insight3
{
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
        #region field-dec

        /// <summary>
        /// Jagged arrays: each row is its own array, so rows can differ in length or be null.
        /// </summary>
        private string[][] diagc;
        private string[][] billingF9;

        private object[][] objArray;

        private string[][] strArray3;

        private List<object> mcExpandos;
        private Object mcExpando;

        private List<int> prevTabLoaded;

        /// <summary>
        /// Keeping a handler in a field lets the exact delegate added with += be removed later with
        /// -=. For a lambda, only the stored instance matches and removes it.
        /// </summary>
        private EventHandler fieldTextChangedEH;
        private EventHandler numTextChangedEH;
        private KeyEventHandler numKeyDownEH;
        private EventHandler fieldLinkDataEnterEH;
        private EventHandler fieldLinkDataEH;
        private EventHandler pictureBoxClick;
        private EventHandler btnClick;

        private EventHandler diag_changedEH;
        private EventHandler bill_changedEH;

        private EventHandler linkCheckFieldEH;

        private EventHandler billLeave;
        private EventHandler calcBmiEH;
        private DataGridViewCellEventHandler dgvhandler;
        private EventHandler updateProbList;

        private EventHandler<BillingGridControlEventArgs> updateBillGrid;

        private EventHandler diagEnterEH;
        private EventHandler diagLeaveEH;
        private EventHandler billEnterEH;

        private EventHandler leaveRXEH;
        private KeyEventHandler keyDownRXEH;
        private EventHandler showDEAEH;
        private EventHandler linkCLExternalEH;
        private EventHandler linkSPEH;
        private EventHandler linkCLEH;
        private EventHandler linkCLEH2;

        private EventHandler billModEH;

        private List<List<Control>> controlsToAdd;

        private Field.FieldType[] ignoreFieldTypes;

        private bool gridOn;
        private bool snapOn;

        private int tabWidth;
        private int tabHeight;
        private int gridOffsetX;
        private int gridOffsetY;

        private int currSpacingX;
        private int currSpacingY;

        private int lastX;
        private int lastY;

        private int lastStartX;
        private int lastStartY;

        private NORMETOCheckBox mcsCompleteCB;
        private Panel quickKeyPanel;
        private Button btnQKAlerts;
        private Button btnQKRX;
        private Button btnQKProc;
        private Button btnQKObs;
        private Button btnQKExtern;
        private Button btnQKDrug;
        private Button btnQKDiag;
        private Button btnQKTask;
        private Panel quickPanel2;
        private CheckBox chkSummaryTab;
        private Button btnVertexCalc;
        private Button clearSP;
        private Button btnClearCL;
        private RadioButton useEdr;
        private RadioButton useDiv;
        private RadioButton clrxGasPerm;
        private RadioButton oldclrxGasPerm;
        private Button ImportCLRX1;
        private Button ImportSPRX1;
        private Button button12;
        private DateTimePicker mrEndDateTimePicker;
        private Label mrStartDateTimeLbl;
        private Label mrEndDateTimeLbl;
        private CheckBox mrEndDateTimeCB;
        private ToolStripMenuItem hidePanelsToolStripMenuItem;
        private Button btnQKOff;
        private bool useCodeSafe;
        private RadioButton clrxScleral;
        private int acctid;
        private System.Windows.Forms.CheckBox checkBox3;
        private CLOrderPanel clOrderPanel1;
        private RadioButton useCLX;

        /// <summary>
        /// Static, so one value is shared by every recPage in the process. Null is a third state
        /// apart from true and false, and code must not treat it as false.
        /// </summary>
        private static bool? _lensferry;
        private bool LoadAllTabs;
        /// <summary>
        /// readonly: it can be assigned only in a field initializer or a constructor, never later.
        /// </summary>
        private readonly string vwUser;
        private readonly string vwPass;
        #endregion field-dec

        private Label label14;
        private Button btnQKEmail;
        private TextBox txtPageTimer;
        private Button btnNotes;

        #region variables

        /// <summary>
        /// readonly with the same rule as vwUser: it is set at construction and fixed afterwards.
        /// </summary>
        private readonly string vwDomain;

        private String[][] allergyF9s;

        private Button alphaBold;
        private Button alphaColor;
        private Button alphaItalic;
        private NumericUpDown alphaSize;

        /// <summary>
        /// These start as empty strings, not null, so instance methods such as Contains can be
        /// called on them before the first assignment.
        /// </summary>
        private string already_added_to_rslip_bill = "";
        private string already_added_to_rslip_diag = "";
        private bool already_added_to_rslip_rfp = false;
        private string already_added_to_rslip_notes = "";

        /// <summary>
        /// Static, so the value persists between uses and is shared by all pages rather than reset
        /// per page.
        /// </summary>
        private static bool ascend;

        private Button backColor;

        private Billing[] billing;

        private Button btnClRename;
        private Button btnCreateMedRec;
        private Button btnSearchInven;
        private Button btnSpRename;

        private Button button1;
        private Button button10;
        private Button button11;
        private Button btnAddAddendum;
        private Button button13;
        private Button btnShiftF8;
        private Button editBtn;
        private Button button16;
        private Button button17;
        private Button clOrder;
        private Button button2;
        private Button button21;
        private Button button22;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button button9;

        private static System.Drawing.Color c2;

        private MenuItem changeAcctidMI;
        private MenuItem changeDateMI;
        private MenuItem changeMedTemplateMI;
        private MenuItem changeSaveTabsMI;
        /// <summary>
        /// Static flag shared across instances. While one page sets it, handlers on every other
        /// page read the same value.
        /// </summary>
        private static bool changing;
        private bool changing_bill = false;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private EventHandler checkDrugAllergyInterHandler;
        private string[][] clmans;
        private string[][] clmats;
        private string[][] clnotes;
        private string[][] patProRef;
        private string[][] patOtherRef;
        private string[][] patPrimCare;

        private List<TextBox> clod;
        private List<TextBox> clos;
        private RadioButton clrxRadioBi;
        private RadioButton clrxRadioMulti;
        private RadioButton clrxRadioMultiToric;
        private RadioButton clrxRadioSph;
        private RadioButton clrxRadioToric;
        private string[][] clseries;

        private ContextMenu cm;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ComboBox providerCmbBx;
        private ComboBox comboBox2;
        private Company company;

        private System.ComponentModel.IContainer components;

        private MedComp mc;
        private MedComp currMc;
        private MedComp lastSavedMc;
        private MedComp[] comps;
        private AuditLog_RecordAction.AddWrapper alAddWrapComps;
        private MedComp[] compsRX;
        private MedComp currMcrx;
        private Contact[] contacts;
        private ContextMenu[] contM;
        private bool ignorePqrsPrompts;
        private bool insidePqrs;

        private bool initalComplete;
        /// <summary>
        /// Null means no value has been set and is different from DateTime.MinValue.
        /// </summary>
        private DateTime? initialEndDateTime;
        private MedComp_FieldInfo_Collection initialMcFiColl;

        private bool complete;
        private DateTime? endDateTime;
        private MedComp_FieldInfo_Collection mcFiColl;
        private List<Control> copyFieldsList;
        private RecForProc current_rbc;
        private int currentCLtab;
        /// <summary>
        /// Static, so a mode change made by one recPage is seen by every other recPage in the same
        /// process.
        /// </summary>
        private static EditMode currentMode;
        private getpermission currentPermissionType;
        private int currentSPtab;
        private String[] dat;
        private DiagCode[] _dc;

        private MenuItem deleteMedRecMI;
        private bool disabled;
        private Button displayForm;
        private MenuItem displayToolTip;
        private Employee[] drs;
        private Employee[] drsIncludingInactive;
        private String drug_med_xml;
        private object[][] drugF9s;

        private int drugnum;

        /// <summary>
        /// Static like ascend. One page's value is seen by all pages.
        /// </summary>
        private static bool drugTab;
        private Boolean edit_arra_mode;
        public String editCLxml;
        public normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        /// <summary>
        /// Nullable DateTime, so null means no date and is kept apart from any real date.
        /// </summary>
        private DateTime? editDate;
        private Button editRecsHelp;
        public String editSPxml;
        private MenuItem EHR_SettingsMI;
        private string EmailAttachment;
        private string EmailBody;
        private string EmailFromAddr;
        private string EmailFromName;
        private bool emailsent;
        private string EmailSubject;
        private int empid;
        /// <summary>
        /// A Windows Forms Timer ticks on the UI thread through the message loop, so its handler
        /// may touch controls directly. A tick is delayed while that thread is busy.
        /// </summary>
        private System.Windows.Forms.Timer everyMin;
        private Label exampleColor;
        private MenuItem externalData;

        private MenuItem clinicalNotesMi;

        private MenuItem ordersAndResultsMI;

        private String eyeCorDir;
        private String eyeCorExec;
        private String eyeCorLocal;

        private F9s[] f9s;

        private String field_data_enter;

        private Field[] fields;
        private ComboBox fontFamily;

        /// <summary>
        /// Static like focusItem. Every open page reads and writes the same GroupBox reference.
        /// </summary>
        private static GroupBox gb;
        private GroupBox gbCLrx;
        private GroupBox gbSPrx;
        private Panel gbUseCLRX;
        private Button Import_CL;
        private Button Import_SP;

        private List<MenuItem> importMachsMI;

        private bool initialLoadingOfPageNoLinking;

        private Insurance[] ins;

        private Label label1;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label2;
        private Label label213;
        private Label label214;
        private Label label215;
        private Label label216;
        private Label label217;
        private Label label218;
        private Label label219;
        private Label label220;
        private Label label221;
        private Label label222;
        private Label label223;
        private Label label23;
        private Label label3;
        private Label label30;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;

        private int lastclindex1;
        private int lastclindex2;

        private List<Control> linkAL;

        private List<MachineFieldsMemory> listMachineFieldsMemory;
        private ListViewRFP listView2;

        /// <summary>
        /// The @ prefix is needed because lock is a C# keyword. The field is an ordinary bool.
        /// </summary>
        private bool @lock;
        /// <summary>
        /// Static, with the same sharing across every recPage instance.
        /// </summary>
        private static bool mass_move;
        private ComboBox mrCmbBx;
        private MenuItem menuItem13;
        private MenuItem menuItem14;
        private MenuItem menuItem15;
        private MenuItem menuItem16;
        private MenuItem menuItem17;
        private MenuItem menuItem18;
        private MenuItem menuItem19;
        private MenuItem menuItem21;
        private MenuItem clinicalDmi;
        private MenuItem menuItem26;
        private MenuItem menuItem27;
        private MenuItem menuItem28;
        private MenuItem menuItem29;
        private MenuItem menuItem30;
        private MenuItem menuItem31;
        private RecTabPage[] names;

        private Button NewAppointment;
        private Button NextAppointment;
        private bool noSave;
        private int numMachines;
        private int oempid;
        private bool ocomplete;
        private DateTime? oEndDateTime;
        private MedComp_FieldInfo_Collection oMcFiColl;
        private int oPrevTabIndex;
        private int old_index;
        private RadioButton oldclrxBi;
        private RadioButton oldclrxMulti;
        private RadioButton oldclrxMultiToric;
        private RadioButton oldclrxSph;
        private RadioButton oldclrxToric;
        private string oldeditCLxml;

        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrxOld;
        private string oldeditSPxml;

        private GroupBox oldgbCL;
        private GroupBox oldgbSP;
        private TabControl oldtc_CL;
        private TabControl oldtc_SP;
        private bool onTop;

        private TextBox op_0;
        private TextBox op_1;
        private TextBox op_10;
        private TextBox op_11;
        private TextBox op_12;
        private TextBox op_13;
        private TextBox op_14;
        private TextBox op_15;
        private TextBox op_16;
        private TextBox op_17;
        private TextBox op_18;
        private TextBox op_19;
        private TextBox op_2;
        private TextBox op_20;
        private TextBox op_3;
        private TextBox op_4;
        private TextBox op_5;
        private TextBox op_6;
        private TextBox op_7;
        private TextBox op_8;
        private TextBox op_9;
        private string original_ccr;
        /// <summary>
        /// Static Point fields are shared by all instances. Each write replaces the value every
        /// page sees.
        /// </summary>
        private static Point p;
        private static Point p2;
        private FieldPage[] pages;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private Patient pat;
        /// <summary>
        /// Static counter shared across every recPage instance in the process.
        /// </summary>
        private static int pop_up;
        private Button PreviousAppointment;

        private System.Windows.Forms.MenuItem printToPDFMI;
        private MenuItem printToXPSMI;
        private MenuItem printToPDFHideBlanksMI;
        private MenuItem printToPDFHideBlanksARRAMI;

        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private RadioButton radioButton9;
        private RadioButton rbDrawMode;
        private RadioButton rbSelectMode;
        private Button resetTab;
        private bool rfp_changed;
        private recPage_edit rpe;
        private recPage_pres_view rppv;
        private recPage_savedTabs rst;
        private bool saved_edit_mode;
        private String savetemplatid;
        private MenuItem scrollF9mouseMI;
        private MenuItem selectAllMI;
        private bool show_warning_title;

        private TextBox sp_0;
        private TextBox sp_1;
        private TextBox sp_10;
        private TextBox sp_11;
        private TextBox sp_12;
        private TextBox sp_13;
        private TextBox sp_14;
        private TextBox sp_15;
        private TextBox sp_16;
        private TextBox sp_17;
        private TextBox sp_18;
        private TextBox sp_19;
        private TextBox sp_2;
        private TextBox sp_20;
        private TextBox sp_3;
        private TextBox sp_4;
        private TextBox sp_5;
        private TextBox sp_6;
        private TextBox sp_7;
        private TextBox sp_8;
        private TextBox sp_9;
        private string[][] spnotes;

        private List<TextBox> spod;
        private List<TextBox> spos;
        private Button tabBackColor;
        private TabControl tabControl1;
        private TabControl tabControl2;
        private TabPage tabPage1;
        private TabPage tabPage10;
        private TabPage tabPage11;
        private TabPage tabPage12;
        private TabPage tabPage13;
        private TabPage tabPage14;
        private TabPage tabPage2;
        private TabPage tabPage22;
        private TabPage tabPage23;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TabControl tcCL;

        public TabControl tcSP;
        private TextBox textBox1;
        private TextBox textBox2;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private TextBox mrStartDateTimeTB;
        /// <summary>
        /// Static and shared like changing, so it is not a per-page guard.
        /// </summary>
        private static bool textchanging;
        private string todayDisplayMR;
        private string todayDisplayRX;
        private int todayEmpid;
        private string todayTemplateid;
        private Label top_name;

        private TabPage tp_arra;

        private TabPage tp_drug;
        private TabPage tp_pers;
        private bool updating_med;
        private RadioButton useABBConcise;
        private RadioButton useCrystalRX;
        private bool useInventoryForF9s;
        private String userguiid;

        private RadioButton useWIS;
        private Button reOrderAll;
        private RadioButton useOGP;
        private System.Windows.Forms.ContextMenuStrip cmReOrderAll;
        private System.Windows.Forms.ToolStripMenuItem lineUpFieldsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reOrderPageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableGridMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableSnapMenuItem;
        private bool waiting_on_prompt = false;
        private List<Billing> currentBillList;
        private List<DiagCode> currentDiagList;

        private bool loading = false;
        private ZeissForum zf;
        private List<FieldWrapper> fieldWrapFidSortedList;
        private List<FieldWrapper> fieldWrapTypeSortedList;

        private System.Windows.Forms.Form mp;
        private ClinicalDecision[] cds;

        private MenuItem ppsMI;

        /// <summary>
        /// Same nullable rule as editDate: null means no date was chosen.
        /// </summary>
        private DateTime? customDatePullFrom;

        /// <summary>
        /// Like everyMin, this timer ticks on the UI thread and never overlaps a running UI
        /// handler.
        /// </summary>
        private System.Windows.Forms.Timer recTimer;

        private MenuItem ppsOneMI;

        private MenuItem ppsTwoMI;


        private MenuItem ppsFourMI;

        private MenuItem jumpToFieldMI;

        private MenuItem uploadSocCcdMI;

        private ToolTip toti;

        public List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddWrapList_printing;

        private DateTime startTime;

        private normeto.opti.codesafe.CSPanel cspanel;

        private bool page_loaded = false;

        private string[][] CLPresDefaults;

        private Billing_Mod[] billmods;

        private bool changing_mod = false;

        private bool noexternalLink = false;
        private ExternalContactLens[] externalCLlink;
        private string diagStatusXML;
        private string diagTypeXML;
        private string diagSnomedXML;
        private string addendumData;

        private string initialclxml;

        private string sdefs = "";

        /// <summary>
        /// Nullable bool, so null stays distinct from a stored false.
        /// </summary>
        private bool? _rdxinstalled;

        private string _rdxfolder;

        private Employee[] _allemps;

        private List<CLProduct> previousfoundCL;

        private Machine old;

        private string machinefolder;

        private bool ignoreErrors;

        private MenuItem menuItemFixRXFormat;

        private MenuItem menuItemRoundRX;

        private MenuItem menuItemQuickRX;

        private bool loadonlyFilledFields;

        private MenuItem teleMI;

        private bool highlitepast;

        private List<RecTabPage> oldRecTabPages;

        private List<Control> buttonCommanndFixRX;

        private bool runningButton;

        private List<ClinicalDecision> buttonClinicalDFields;

        private Control medButton;

        private List<ClinicalDecision> fixForInifiiteLoopCD;

        /// <summary>
        /// Static reference to a control. It is shared by all recPage instances and keeps the
        /// referenced control reachable until the field is overwritten or cleared.
        /// </summary>
        private static Control focusItem;

        private string lastimportfile;

        #endregion variables
        #region Noah

        private const int ImportToFileID = -999999;

        private const int ImportToPicID = -999998;

        private string noahDir;

        /// <summary>
        /// readonly fixes only the array reference. Its elements can still be changed after
        /// construction.
        /// </summary>
        private readonly byte[] IV;
        /// <summary>
        /// readonly, so its value is fixed once the constructor finishes.
        /// </summary>
        private readonly int BlockSize;

        private int noahcount;

        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread, so
        /// any control touched from that callback has to be reached through Invoke or BeginInvoke.
        /// </summary>
        private System.Threading.Timer noahTimer;

        private recPage_lux rl;

        private string noahFids;

        /// <summary>
        /// Unless SynchronizingObject is set, FileSystemWatcher raises its events on a thread-pool
        /// thread. Those handlers have the same UI-thread rule as noahTimer, and one file change
        /// can raise more than one event.
        /// </summary>
        private FileSystemWatcher noahImportFile;

        private bool noahrunning;

        private int imagecount;

        #region Dicom2word

        /// <summary>
        /// Same threading rule as noahImportFile: if SynchronizingObject is unset, events arrive
        /// off the UI thread.
        /// </summary>
        private FileSystemWatcher watchForDicom;

        #endregion Dicom2Word
        #endregion Noah

        /// <summary>
        /// While open, this connection holds a handle to the data source until Close or Dispose
        /// releases it.
        /// </summary>
        private System.Data.OleDb.OleDbConnection _selectConnection;

        private string _accessFile;

        #region Clinical decision support

        private bool autoSaved;

        private bool settingDiag;
        private clinicalDecisionSupport cdsupport;
        private Dictionary<int, List<ClinicalDecision>> ClinicalHelpMC;

        private string currentDiagText;

        private string currentBillText;

        private string[] allergies;

        private string[] probs;

        private string[] meds;

        private LOINC_Code_Val[] labs;

        private bool runningCD;

        #endregion
        private System.Windows.Forms.ToolTip promptDiagList_tt;

        /// <summary>
        /// Each element starts as null, which stays distinct from a stored scroll position of 0.
        /// </summary>
        private int?[] tabControl1_tabPages_last_HorizontalScroll_positionArr;
        private int?[] tabControl1_tabPages_last_VerticalScroll_positionArr;

        private recPage.UploadInfo[] uploadInfo;

        private int uploadStatus;

        private int gridnumy;

        private int gridnumx;

        private bool checkedIns = false;

        private bool insResults = false;

        private Insurance[] patins;

        private System.Collections.Generic.List<DiagCode> diagcPrompts;

        private System.Collections.Generic.List<Billing> billingPrompts;

        private int vertexdistance;

        private System.Drawing.Font cuFont;

        private  Panel highlightCtrl;

        private string sDefs;

        private List<ScheduleApptType> apptTypes;
    }
}
