/*
 * Declares the state of the recPage form class, which derives from mainPage_win and implements
 * I_AuditLog_Control and IRecPage; no methods appear here, only fields and two constants. The
 * fields fall into regions: delegate fields for control events, layout values for a positioning
 * grid, context-menu items, MedComp records and field-info collections, Noah and DICOM import
 * watchers with their timers, an OLE DB connection, and clinical decision support lists. Most
 * fields are per-instance, but the static ones (such as currentMode, changing, textchanging, p, p2
 * and focusItem) are shared by every recPage in the process, so a change made by one open page is
 * seen by all the others.
 */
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
using System.Threading;
using NORMETO_Interface;
using DORSAREN;
using ZendeNo;
using IxdaVo;
using NORMETO_WPF_UI;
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
        /// Jagged arrays: each row is its own array, so rows can differ in length and any row can
        /// be null. Index both levels with care.
        /// </summary>
        private string[][] diagc;
        private string[][] billingF9;

        private object[][] objArray;

        private string[][] strArray3;

        /// <summary>
        /// Reference fields declared without an initializer, like this list, stay null until code
        /// assigns them, so a read before that point has to test for null.
        /// </summary>
        private List<object> mcExpandos;
        /// <summary>
        /// Declared dynamic, so member access on it is bound at run time; a misspelled member
        /// compiles but throws a RuntimeBinderException when reached.
        /// </summary>
        private dynamic mcExpando;

        private List<int> prevTabLoaded;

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

        /// <summary>
        /// Starts as an empty array rather than null, so a search over it can run before anything
        /// is assigned and simply matches no field type.
        /// </summary>
        private Field.FieldType[] ignoreFieldTypes = new Field.FieldType[0];

        /// <summary>
        /// Both flags start false and the spacing, offset and last-position integers below start at
        /// 0 until set.
        /// </summary>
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

        private bool useCodeSafe;
        private int acctid;

        /// <summary>
        /// A static nullable bool has three states. Null means it has not been set yet, and it is
        /// shared by every recPage instance.
        /// </summary>
        private static bool? _lensferry;
        private bool LoadAllTabs;
        /// <summary>
        /// Readonly fields with no initializer can be assigned only in a constructor. If a
        /// constructor leaves them unset they stay null for the life of the object.
        /// </summary>
        private readonly string vwUser;
        private readonly string vwPass;
        #endregion field-dec


        #region variables

        private readonly string vwDomain;

        private String[][] allergyF9s;


        private string already_added_to_rslip_bill = "";
        private string already_added_to_rslip_diag = "";
        private bool already_added_to_rslip_rfp = false;
        private string already_added_to_rslip_notes = "";

        /// <summary>
        /// Static, so the sort direction is one value for all pages rather than one per page.
        /// </summary>
        private static bool ascend;


        private Billing[] billing;



        private static System.Drawing.Color c2;

        private MenuItem changeAcctidMI;
        private MenuItem changeDateMI;
        private MenuItem changeMedTemplateMI;
        private MenuItem changeSaveTabsMI;
        /// <summary>
        /// This flag is static and shared across pages, while changing_bill on the next line is per
        /// instance; a guard set on one page through this field also blocks work on any other page
        /// that checks it.
        /// </summary>
        private static bool changing;
        private bool changing_bill = false;
        private EventHandler checkDrugAllergyInterHandler;
        private string[][] clmans;
        private string[][] clmats;
        private string[][] clnotes;
        private string[][] patProRef;
        private string[][] patOtherRef;
        private string[][] patPrimCare;

        private List<TextBox> clod;
        private List<TextBox> clos;
        private string[][] clseries;

        private ContextMenu cm;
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

        /// <summary>
        /// This set (initalComplete, initialEndDateTime, initialMcFiColl) has the same types as
        /// complete/endDateTime/mcFiColl below and ocomplete/oEndDateTime/oMcFiColl further down,
        /// so the three sets can be compared field by field.
        /// </summary>
        private bool initalComplete;
        /// <summary>
        /// Nullable, so a null end time is a distinct state from any real date and must be checked
        /// before reading Value.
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
        /// Static, so the edit mode is shared by all pages; switching it on one page changes what
        /// every other page reads.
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

        private static bool drugTab;
        private Boolean edit_arra_mode;
        /// <summary>
        /// Public and mutable, so code outside the class can overwrite this XML at any time;
        /// editSPxml and alAddWrapMcrx below are exposed the same way.
        /// </summary>
        public String editCLxml;
        public normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
        private DateTime? editDate;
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
        /// A Windows Forms timer raises Tick on the UI thread, so its handler may touch controls
        /// directly. A long handler stalls the form.
        /// </summary>
        private System.Windows.Forms.Timer everyMin;
        private MenuItem externalData;

        private MenuItem clinicalNotesMi;

        private MenuItem ordersAndResultsMI;

        private String eyeCorDir;
        private String eyeCorExec;
        private String eyeCorLocal;

        private F9s[] f9s;

        private String field_data_enter;

        private Field[] fields;

        private static GroupBox gb;

        private List<MenuItem> importMachsMI;

        private bool initialLoadingOfPageNoLinking;

        private Insurance[] ins;


        private int lastclindex1;
        private int lastclindex2;

        private List<Control> linkAL;

        private List<MachineFieldsMemory> listMachineFieldsMemory;

        /// <summary>
        /// The @ prefix lets the keyword lock serve as a field name. The field is an ordinary bool
        /// and not a C# lock statement.
        /// </summary>
        private bool @lock;
        private static bool mass_move;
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

        private bool noSave;
        private int numMachines;
        private int oempid;
        /// <summary>
        /// Same types as the current-record set (complete, endDateTime, mcFiColl), so both sets can
        /// be held side by side.
        /// </summary>
        private bool ocomplete;
        private DateTime? oEndDateTime;
        private MedComp_FieldInfo_Collection oMcFiColl;
        private int oPrevTabIndex;
        private int old_index;
        private string oldeditCLxml;

        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapMcrxOld;
        private string oldeditSPxml;

        // Today's tabs are the ones shown when the page opens (top_click runs on their focus,
        // which under Mono they do not get, so the save looked for the old records' doctor).
        private bool onTop = true;

        private string original_ccr;
        private static Point p;
        private static Point p2;
        private FieldPage[] pages;
        private Patient pat;
        private static int pop_up;

        private System.Windows.Forms.MenuItem printToPDFMI;
        private MenuItem printToXPSMI;
        private MenuItem printToPDFHideBlanksMI;
        private MenuItem printToPDFHideBlanksARRAMI;

        private bool rfp_changed;
        private recPage_edit rpe;
        private recPage_pres_view rppv;
        private recPage_savedTabs rst;
        private bool saved_edit_mode;
        private String savetemplatid;
        private MenuItem scrollF9mouseMI;
        private MenuItem selectAllMI;
        private bool show_warning_title;

        private string[][] spnotes;

        private List<TextBox> spod;
        private List<TextBox> spos;

        /// <summary>
        /// Static, so a text-change guard raised while one page updates its fields is also seen by
        /// every other page.
        /// </summary>
        private static bool textchanging;
        private string todayDisplayMR;
        private string todayDisplayRX;
        private int todayEmpid;
        private string todayTemplateid;


        private TabPage tp_drug;
        private bool updating_med;
        private bool useInventoryForF9s;
        private String userguiid;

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
        /// Null means no custom pull date is set. Read Value only after HasValue is true.
        /// </summary>
        private DateTime? customDatePullFrom;

        /// <summary>
        /// Like everyMin, this is a Windows Forms timer, so its Tick runs on the UI thread.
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
        /// A static Control reference keeps that control and its parent form reachable after the
        /// form closes, until the field is cleared or overwritten.
        /// </summary>
        private static Control focusItem;

        private string lastimportfile;

        #endregion variables
        #region Noah

        /// <summary>
        /// Private compile-time constants. This one and ImportToPicID differ, so a stored value can
        /// match at most one of them.
        /// </summary>
        private const int ImportToFileID = -999999;

        private const int ImportToPicID = -999998;

        private string noahDir;

        /// <summary>
        /// Readonly with no initializer, so only a constructor can set the array reference; the
        /// array's bytes can still be changed in place afterward.
        /// </summary>
        private readonly byte[] IV;
        private readonly int BlockSize;

        private int noahcount;

        /// <summary>
        /// A System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread,
        /// so any control access from that callback must be marshalled with Invoke or BeginInvoke.
        /// </summary>
        private System.Threading.Timer noahTimer;

        private recPage_lux rl;

        private string noahFids;

        /// <summary>
        /// FileSystemWatcher raises its events on thread-pool threads unless SynchronizingObject is
        /// set, and a single file change can raise more than one event.
        /// </summary>
        private FileSystemWatcher noahImportFile;

        private bool noahrunning;

        private int imagecount;

        #region Dicom2word

        /// <summary>
        /// Like noahImportFile, this watcher's events arrive off the UI thread unless
        /// SynchronizingObject is set.
        /// </summary>
        private FileSystemWatcher watchForDicom;

        #endregion Dicom2Word
        #endregion Noah

        /// <summary>
        /// An OleDbConnection holds a native connection, so it should be closed or disposed when no
        /// longer needed rather than left to finalization.
        /// </summary>
        private System.Data.OleDb.OleDbConnection _selectConnection;

        private string _accessFile;

        #region Clinical decision support

        private bool autoSaved;

        private bool settingDiag;
        private clinicalDecisionSupport cdsupport;
        /// <summary>
        /// Keyed by int. The indexer throws KeyNotFoundException for a missing key, while
        /// TryGetValue returns false instead.
        /// </summary>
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
        /// One nullable position per element, so an element that is still null means no scroll
        /// position has been recorded there yet.
        /// </summary>
        private int?[] tabControl1_tabPages_last_HorizontalScroll_positionArr;
        private int?[] tabControl1_tabPages_last_VerticalScroll_positionArr;

        /// <summary>
        /// UploadInfo is a type nested inside recPage, hence the qualified name.
        /// </summary>
        private recPage.UploadInfo[] uploadInfo;

        private int uploadStatus;

        private int gridnumy;

        private int gridnumx;

        /// <summary>
        /// Both start false and are plain per-instance flags, so each page starts unchecked on its
        /// own.
        /// </summary>
        private bool checkedIns = false;

        private bool insResults = false;

        private Insurance[] patins;

        /// <summary>
        /// Same List&lt;T&gt; type as elsewhere in the class, written with its full namespace.
        /// </summary>
        private System.Collections.Generic.List<DiagCode> diagcPrompts;

        private System.Collections.Generic.List<Billing> billingPrompts;

        private int vertexdistance;

        private System.Drawing.Font cuFont;

        /// <summary>
        /// Null until a panel is assigned, so any code that moves or hides it must check for null
        /// first.
        /// </summary>
        private  Panel highlightCtrl;

        private string sDefs;

        private List<ScheduleApptType> apptTypes;
    }
}
