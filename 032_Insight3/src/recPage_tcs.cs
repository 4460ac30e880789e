/*
 * Holds the state of the record page (lookup tables, cached event handlers, layout settings and
 * its many controls) and builds the field controls for a record's tabs. addFieldsByTab first fills
 * four lookup tables on first use. Unless the page is read-only, it then creates one shared set of
 * event handler delegates. Finally it passes field containers from the record's expando to
 * createField: one given container, the not-yet-built containers of one tab, or every container.
 * The tables and delegates are only created while still null, so later calls reuse what the first
 * call built.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3 {
public partial class recPage : mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage {
/// <summary>
/// Lookup table for diagnosis codes, filled by addFieldsByTab from getDiagCodesF9s only while null,
/// so the query runs once per page instance and later tabs reuse the same rows.
/// </summary>
private string[][] diagc;
/// <summary>
/// Billing lookup rows, cached the same way from getBillingF9s on the first addFieldsByTab call.
/// </summary>
private string[][] billingF9;
/// <summary>
/// Drug lookup rows from getDrugF9s, loaded lazily by addFieldsByTab like the other lookup tables.
/// </summary>
private object[][] objArray;
/// <summary>
/// Allergy lookup rows from getAllergyF9s, cached on first use by addFieldsByTab.
/// </summary>
private string[][] strArray3;
private List<dynamic> mcExpandos;
/// <summary>
/// Declared dynamic, but addFieldsByTab casts it to MedCompExpando before reading its container, so
/// it must hold that type or the cast throws at run time.
/// </summary>
private dynamic mcExpando;
/// <summary>
/// Page indices of tabs already built; addFieldsByTab drops any container that sits on one of these
/// pages, so it must be non-null whenever a tab index is passed.
/// </summary>
private List<int> prevTabLoaded;
/// <summary>
/// This field and the delegate fields through billModEH are created together in one block of
/// addFieldsByTab, guarded only by this field being null, so they are either all set or, on a
/// read-only page, all left null.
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
/// <summary>
/// Wraps the same fieldTextChanged method as fieldTextChangedEH, but with the DataGridView cell
/// event signature, so grid cell edits take the same change path as text edits.
/// </summary>
private DataGridViewCellEventHandler dgvhandler;
private EventHandler updateProbList;
/// <summary>
/// Generic handler typed to BillingGridControlEventArgs, so billGridCtrl_target receives the
/// billing grid's own event data rather than plain EventArgs.
/// </summary>
private EventHandler<BillingGridControlEventArgs> updateBillGrid;
private EventHandler diagEnterEH;
private EventHandler diagLeaveEH;
private EventHandler billEnterEH;
private EventHandler leaveRXEH;
private EventHandler showDEAEH;
private EventHandler linkCLExternalEH;
private EventHandler linkSPEH;
private EventHandler linkCLEH;
private EventHandler linkCLEH2;
private EventHandler billModEH;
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
private CheckBox checkBox3;
private Callaren.CLOrderPanel clOrderPanel1;
private RadioButton useCLX;
private static bool? _lensferry;
private bool LoadAllTabs;
private bool disposePrevLabels;
private string vwUser;
private string vwPass;
private Label label14;
private string vwDomain;
private string[][] allergyF9s;
private Button alphaBold;
private Button alphaColor;
private Button alphaItalic;
private NumericUpDown alphaSize;
private string already_added_to_rslip_bill;
private string already_added_to_rslip_diag;
private bool already_added_to_rslip_rfp;
private string already_added_to_rslip_notes;
/// <summary>
/// Static, so this value and the other static fields of this class are shared by every recPage
/// instance, not kept per page.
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
private static Color c2;
private MenuItem changeAcctidMI;
private MenuItem changeDateMI;
private MenuItem changeMedTemplateMI;
private MenuItem changeSaveTabsMI;
private static bool changing;
private bool changing_bill;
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
/// <summary>
/// Designer-style container for components owned by the form.
/// </summary>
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
private DateTime? initialEndDateTime;
private MedComp_FieldInfo_Collection initialMcFiColl;
private bool complete;
private DateTime? endDateTime;
private MedComp_FieldInfo_Collection mcFiColl;
private List<Control> copyFieldsList;
private RecForProc current_rbc;
private int currentCLtab;
private static EditMode currentMode;
private getpermission currentPermissionType;
private int currentSPtab;
private string[] dat;
private DiagCode[] dc;
private MenuItem deleteMedRecMI;
private bool disabled;
private Button displayForm;
private MenuItem displayToolTip;
private Employee[] drs;
private string drug_med_xml;
private object[][] drugF9s;
private int drugnum;
private static bool drugTab;
private bool edit_arra_mode;
public string editCLxml;
public AuditLog_RecordAction.AddWrapper alAddWrapMcrx;
private DateTime? editDate;
private Button editRecsHelp;
public string editSPxml;
private MenuItem EHR_SettingsMI;
private string EmailAttachment;
private string EmailBody;
private string EmailFromAddr;
private string EmailFromName;
private bool emailsent;
private string EmailSubject;
private int empid;
private System.Windows.Forms.Timer everyMin;
private Label exampleColor;
private MenuItem externalData;
private MenuItem ordersAndResultsMI;
private string eyeCorDir;
private string eyeCorExec;
private string eyeCorLocal;
private F9s[] f9s;
private string field_data_enter;
private Field[] fields;
private ComboBox fontFamily;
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
private System.Collections.ArrayList linkAL;
private List<MachineFieldsMemory> listMachineFieldsMemory;
private ListViewRFP listView2;
private bool @lock;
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
private AuditLog_RecordAction.AddWrapper alAddWrapMcrxOld;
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
private static int pop_up;
private Button PreviousAppointment;
private MenuItem printToPDFMI;
private MenuItem printToXPSMI;
private MenuItem printToPDFHideBlanksMI;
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
private Callaren.recPage_savedTabs rst;
private bool saved_edit_mode;
private string savetemplatid;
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
private string userguiid;
private RadioButton useWIS;
private Button reOrderAll;
private RadioButton useOGP;
private ContextMenuStrip cmReOrderAll;
private ToolStripMenuItem lineUpFieldsMenuItem;
private ToolStripMenuItem reOrderPageMenuItem;
private ToolStripMenuItem enableGridMenuItem;
private ToolStripMenuItem enableSnapMenuItem;
private bool waiting_on_prompt;
private List<Billing> currentBillList;
private List<DiagCode> currentDiagList;
private bool loading;
private ZeissForum zf;
private List<FieldWrapper> fieldWrapFidSortedList;
private List<FieldWrapper> fieldWrapTypeSortedList;
private Form mp;
private ClinicalDecision[] cds;
private MenuItem ppsMI;
private MenuItem ppsOneMI;
private MenuItem ppsTwoMI;
private MenuItem ppsFourMI;
private MenuItem jumpToFieldMI;
private MenuItem uploadSocCcdMI;
private ToolTip toti;
private normeto.opti.codesafe.CSPanel cspanel;
private bool page_loaded;
private string[][] CLPresDefaults;
private Billing_Mod[] billmods;
private bool changing_mod;
private bool noexternalLink;
private ExternalContactLens[] externalCLlink;
private string diagStatusXML;
private string diagTypeXML;
private string diagSnomedXML;
private string addendumData;
private Employee[] _allemps;
private List<CLProduct> previousfoundCL;
private Machine old;
private string machinefolder;
private bool ignoreErrors;
private bool highlitepast;
private List<RecTabPage> oldRecTabPages;
private bool runningButton;
private List<ClinicalDecision> buttonClinicalDFields;
private Control medButton;
private List<ClinicalDecision> fixForInifiiteLoopCD;
private static Control focusItem;
private const int ImportToFileID = -999999;
private const int ImportToPicID = -999998;
private string noahDir;
/// <summary>
/// readonly, so it can only be assigned in a constructor or field initializer and keeps that
/// reference for the life of the page.
/// </summary>
private readonly byte[] IV;
private readonly int BlockSize;
private int noahcount;
private System.Threading.Timer noahTimer;
private recPage_lux rl;
private string noahFids;
private FileSystemWatcher noahImportFile;
private bool noahrunning;
private int imagecount;
private FileSystemWatcher watchForDicom;
private OleDbConnection _selectConnection;
private string _accessFile;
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
private ToolTip promptDiagList_tt;
private int?[] tabControl1_tabPages_last_HorizontalScroll_positionArr;
private int?[] tabControl1_tabPages_last_VerticalScroll_positionArr;
private UploadInfo[] uploadInfo;
private int uploadStatus;
private int gridnumy;
private int gridnumx;
private bool checkedIns;
private bool insResults;
private Insurance[] patins;
private List<DiagCode> diagcPrompts;
private List<Billing> billingPrompts;
private int vertexdistance;
private Font cuFont;
private Panel highlightCtrl;

/// <summary>
/// Win32 GetGuiResources returns the number of GDI or USER handles the given process holds; uiFlags
/// chooses which of the two counts is returned.
/// </summary>
[DllImport("User32", EntryPoint = "GetGuiResources")]
private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

/// <summary>
/// Builds field controls for one tab, one container or all containers. When curContainer is given,
/// curTabIndx is ignored; with neither, every container in the expando is handed to createField.
/// tabPage defaults to null and is passed on to createField unchanged. initialRun is accepted but
/// not read in this body. Nothing is built when the expando has no container collection.
/// </summary>
private void addFieldsByTab(List<normeto.libs.FieldPage> curTabFps, bool editMode, TabPage tabPage = null, int? curTabIndx = null, FieldContainer curContainer = null, bool initialRun = false) {
    // Each lookup table is fetched only while null, so repeated calls for further tabs skip the
    // fetch; a fetch that returns null is simply retried on the next call.
    if (diagc == null) {diagc = getDiagCodesF9s();}
    if (billingF9 == null) {billingF9 = getBillingF9s();}
    if (objArray == null) {objArray = getDrugF9s();}
    if (strArray3 == null) {strArray3 = getAllergyF9s();}// allergy f9s
    // Read-only pages never create these delegates, so the fields stay null there. Keeping the
    // instances in fields lets every field on every tab reuse the same delegate objects instead of
    // building new ones per control.
    if (!readOnly && fieldTextChangedEH == null) {
        fieldTextChangedEH = new EventHandler(fieldTextChanged);
        numTextChangedEH = new EventHandler(numTextChanged);
        numKeyDownEH = new KeyEventHandler(numKeyDown);
        fieldLinkDataEnterEH = new EventHandler(fieldLinkDataEnter);
        fieldLinkDataEH = new EventHandler(fieldLinkData);
        pictureBoxClick = new EventHandler(loadRecPagePic);
        btnClick = new EventHandler(medrecBtn_Click);
        diag_changedEH = new EventHandler(diag_changed);
        bill_changedEH = new EventHandler(bill_changed);
        linkCheckFieldEH = new EventHandler(linkCheckField);
        billLeave = new EventHandler(bill_leave);
        calcBmiEH = new EventHandler(calcBMI);
        dgvhandler = new DataGridViewCellEventHandler(fieldTextChanged);
        updateProbList = new EventHandler(updateProblemList);
        updateBillGrid = new EventHandler<BillingGridControlEventArgs>(billGridCtrl_target);
        diagEnterEH = new EventHandler(diagEnter);
        diagLeaveEH = new EventHandler(diagLeave);
        billEnterEH = new EventHandler(billEnter);
        leaveRXEH = new EventHandler(textFieldLeaveRX);
        showDEAEH = new EventHandler(showDea);
        linkCLExternalEH = new EventHandler(linkCLtoExternal);
        linkSPEH = new EventHandler(linkSPRX);
        linkCLEH = new EventHandler(linkCLRX);
        linkCLEH2 = new EventHandler(linkCLRX2);
        billModEH = new EventHandler(billMod_TextChanged);
    }
    // A null container collection means the expando has no field layout, and the method returns
    // without building anything.
    if (((MedCompExpando)mcExpando).container != null) {
        // A specific container wins over the tab filter, so one container can be built on its own,
        // for example when a single container is added or refreshed.
        if (curContainer != null) {
            createField(curContainer, tabPage, editMode, allemps);
        } else {
            List<FieldContainer> containerList;
            // With a tab index, only containers on that page that have no controls yet are chosen,
            // so a tab opened twice does not get duplicate controls.
            if (curTabIndx != null) {
                // The container list is read under its LockObj and copied with ToList inside the
                // lock, so the foreach below works on a private snapshot even if the shared list
                // changes afterwards.
                lock (((MedCompExpando)mcExpando).container.LockObj) {
                    containerList = ((MedCompExpando)mcExpando).container.List.Where(c => c.pages.Any(fp => fp.page == curTabIndx.Value) && c.fieldControls.Count == 0).ToList();
                }
                // Runs on the private copy, so no lock is needed. A container on several pages is
                // skipped once any of its pages is in prevTabLoaded: a container on pages 2 and 5,
                // loaded while building tab 5 with prevTabLoaded holding 2, is removed even though
                // its fieldControls count is 0.
                containerList.RemoveAll(c => c.pages.Any(fp => prevTabLoaded.Contains(fp.page)));
            } else {
                // Without a tab index no filtering is done, so containers that already have
                // controls are passed to createField again; this copy is also taken without the
                // lock used above.
                containerList = ((MedCompExpando)mcExpando).container.ToList();
            }
            // Containers are built in list order, each with the same tabPage, editMode and
            // allemps, so fields on one tab keep the order they have in the container collection.
            foreach (FieldContainer container in containerList) {
                createField(container, tabPage, editMode, allemps);
            }
        }
    }
}
}
}
