/*
 * Holds the admin object's shared settings, static flags, handler slots and Win32 imports, and
 * gives it thin wrappers over the data layer (the data field and the Data member) for Canadian
 * claim integrations, employee schedules, inventory snapshots, QuickBooks and VSP tokens, and VSP
 * list conversion. Most methods pass their arguments straight through; saving a claim batch,
 * deleting a claim transaction and the schedule writes first add a user log entry. The methods
 * with real logic are few. getShowEditInvClaims and allTransSentToCAD decide which claim
 * transactions follow an edited invoice. getEmpSchedWeek and the multi-employee getEmpSchedd merge
 * weekly templates with per-day entries. convert_From_VSP_PMI copies old VSP settings onto the
 * company, insurances and locations.
 */
using NORMETO.VSP;
using NORMETO.VSP.Interface;
using normeto.libs.Canadian_Claim_Integrations.Objects;
using normeto.libs.Canadian_Claim_Integrations.Ontario;
using normeto.libs.Inventory;
using normeto.libs.QuickBooks.Web;
using CYDERO;
using WelneVex;
using DORSAREN;
using ElteVel;
using static normeto.libs.Patient;
using static normeto.libs.Provider;
using HL7Listener;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.SqlServer.Server;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using MySql.Data.MySqlClient.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Media;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Forms.Clipboard;
using Control = System.Windows.Forms.Control;
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using TimeSpan = System.TimeSpan;
using System.Reflection.Emit;
using Image = System.Drawing.Image;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.Forms.MessageBox;
using TextBox = System.Windows.Forms.TextBox;
using System.Linq.Expressions;
using System.Data.SqlTypes;
using normeto.libs;

using Interop.novapiLib;
using normeto.libs.Forms;
namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        #region adminvars

        public bool ohipEnabled;

        public bool vspEnabled;

        /// <summary>
        /// listsdb is indexed by the list number given to convertPMINametoCHWEB and
        /// convertCHWEBtoPMI, and names the PMI list those lookups query.
        /// </summary>
        public static string[] lists;
        public static string[] listsdb;
        public static bool useGoogleOAuth = true;
        /// <summary>
        /// Fixed access-level values; the private security_access_ field holds an int of this kind.
        /// </summary>
        public const int SecurityAccessBasic = 0;
        public const int SecurityAccessEmployee = 1;
        /// <summary>The lowest account id of a patient: the lists and reports pass over ids 0 and 1.</summary>
        public const int firstValid = 2;

        private int security_access_;

        private bool emergency_access_;

        private bool autoSyncAllscripts_;

        public static IMainPage mainPage;
        public static Control mainPageCntrl;

        private NORMETOLocation[] locs_;
        public bool transferInsCards;
        public static bool supportUser;

        public static DiagCode.diagType codeType;

        public static NORMETOAdmin.CPMversion demoVersion;
        public static bool readOnlyMode;

        public static ConsoleOutput OutputWindow;
        public static NORMETOAdmin.securityProtcol currentSecurity;
        public bool promptPastDueAlerts;

        public Window admin_emp_login;
        /// <summary>
        /// patientHasCanadaIns checks insurance slots 0 through 11 of a patient against this bound.
        /// </summary>
        public const int maxInsPossible = 12;
        /// <summary>
        /// 8388608 equals 8 × 1024 × 1024.
        /// </summary>
        public const int maxFileSize = 8388608;
        public bool ignoreLastExam;
        public bool hideNickname;

        #region CompanyClass

        public static Dictionary<string, string> dic;

        public static bool DBLOG;
        public static bool DBLOG_TIME;
        public static bool DBLOG_MORE;
        private string dbinfofile;

        private CrystalBean cbean;

        private bool? _multiloc;

        private Company company;
        private static bool? _debugMode;
        public static int log_level;
        private Employee currentEmp2;
        private string dataSource;

        private DataBean data;

        public static string version;

        public string hostname;
        private string mpversion;

        public static string rootDir;

        public bool started;

        private bool allSignedInChk = false;

        private bool newArra;

        private bool? useWpfScheduler;

        #endregion

        #endregion // End of preDeclared Vars

        #region AdminVar
        private static bool? hasInternetAccess;
        private static object lockhia = new object();

        public EventHandler reloadEH;
        public bool tablet = false;
        private EventHandler setUserEH = null;
        public bool noSync = false;
        private static readonly object admin_lockObj = new object();
        /// <summary>
        /// Static shared instance; allTransSentToCAD reads the CAD insurance id through it rather
        /// than through this.
        /// </summary>
        private static NORMETOAdmin admin = null;
        public static string maininifile;

        private static bool maxDegreeOfParallelism_init = false;
        private static readonly object maxDegreeOfParallelism_lockObj = new object();
        private int maxDegreeOfParallelism = 0;
        #endregion

        #region ExternalHandlers
        // ExternalPatientSearchHandlers
        private IExternalPatientSearchHandler searchHandler = null;
        // ExternalBillCodeHndlers
        private IExternalBillingHandler billingHandler = null;
        // ExternalBulkBillHandler
        private IExternalBulkBillingHandler bulkBillingHandler = null;
        // ExternalEmployeeSupplier
        private IExternalEmployeeSupplier employeeSupplier = null;
        // ExternalRXHandler
        private IExternalRXHandler rxHandler = null;
        // ExternalBillCodeSupplier
        private IExternalBillCodeSupplier billingCodeSupplier = null;
        // ExternalInsuranceSupplier
        private IExternalInsuranceSupplier insuranceSupplier = null;
        // ExternalContactsSupplier
        private IExternalContactsSupplier contactsSupplier = null;
        // ExternalDiagnosisCodeSupplier
        private IExternalDiagnosisCodeSupplier diagnosisSupplier = null;
        /// <summary>
        /// Every external handler and supplier slot starts as null until something assigns it.
        /// </summary>
        private IExternalRecordLocker recordLocker = null;

        #endregion

        #region PatVariables

        private int current_EHRFiles_acctid = 0;
        public bool memory;

        /// <summary>
        /// AllPats gets corresponding list of patients that are Active or Inactive.  If this list length is not equal to the number of patients, then both seem to be changing and does not contain the correct list.
        /// </summary>
        public List<Pat> patActiveAcctidSortedList = null;
        /// <summary>
        /// Inactive counterpart of patActiveAcctidSortedList; both start as null.
        /// </summary>
        public List<Pat> patInactiveAcctidSortedList = null;

        private DateTime lastAllPatsGetTime = DateTime.MinValue;

        private DateTime cbeantime;
        public static bool expandMedHistory;

        public static bool promptClosing = false;

        #endregion

        #region MedRecVars

        MedRecTemplate currentTemplate;
        MedRecTemplate arraTemplate;

        #endregion

        #region Load Vars

        private string[] _SearchCriteria;

        #region MainpageLoadEventHandlers
        public EventHandler mainPageUpdateFromWeb;

        public EventHandler mpCloseMPEH;

        #endregion MainpageLoadEventHandlers

        #region AdminLoadEventHandlers

        public loadMainEventHandler loadMainEH = null;

        #endregion AdminLoadEventHandlers

        #endregion Load Vars

        #region AutoLogoffEventHandlers

        public EventHandler stopAutoLogOffeh;
        public EventHandler startAutoLogOffeh;

        #endregion AutoLogoffEventHandlers

        #region StartCamVars

        public bool webcamOn;

        #endregion StartCamVars

        #region printFromCntrl vars

        public const int _LINEFROMCHAR = 201;

        private NovaPdfOptions pNova;

        #endregion printFromCntrl vars

        #region UpdateChiro

        private static readonly object patientDefaults_lockObj = new object();
        private static string[][] patientDefaults;

        public static string[] allscriptsInfoHelp = { "©", "1", ";", "" };
        private string[] _allscriptsPaid;

        #endregion UpdateChiro

        #region cqmPanel

        private static string cqmDocFileName = "Sample_Clinic_CQM_Report(Year_Start_Date_End_Date)";
        private static string cqmDocFilePath = "Samplecorp$divisionaddress";

        #endregion

        #region muPanel

        private static string muMeasuresDocFileName =
            "Sample_Clinic_MU_Summary_Report(Date)";

        private static string muMeasuresDocFilePath =
            "Samplecorp$divisionaddress";

        private static string myHealthDocFileName =
            "Samplecorp_Sample_Clinic_MyHealthRecord_Definitions";

        private static string myHealthDocFilePath =
            "Samplecorp$divisionaddress";
        public static bool? amaEnabled;

        #endregion muPanel

        #region Print Statement

        private List<HCFA_data> openHcfaDList;
        private List<HCFA> openHCFAList;

        #endregion Print Statement

        #region GetPaidOHIP variable

        private static string hostName;

        #endregion GetPaidOHIP variable

        #region reloadSchedule

        public EventHandler reloadSchedule = null;

        #endregion

        #region RDx
        private bool? _rdx_installed;
        private string _rdx_settings;
        private string _rdx_roomXML;
        private string _storenum;
        #endregion

        /// <summary>
        /// Static, so one pair of connection wrappers is shared by every NORMETOAdmin instance.
        /// </summary>
        public static MySqlConnectionWrapper userConWrap = null;
        public static MySqlConnectionWrapper rootConWrap = null;

        #region HL7Sync
        private static bool hl7Sync_isInit = false;
        private static readonly object hl7Sync_lockObj = new object();
        private static HL7Sync hl7Sync = null;
        #endregion

        #region active fixes


        #endregion

        #region enums
        #endregion

        /// <summary>
        /// Win32 FindWindow returns IntPtr.Zero when no top-level window matches the class and
        /// title.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName,
		 string lpWindowName);

        /// <summary>
        /// The Win32 API expects the WINDOWPLACEMENT length member to be set to the structure size
        /// before this call.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// The same string yields the same message id in every process of the session; a zero
        /// result means the call failed.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpProcName);

        /// <summary>
        /// SendMessage is synchronous: it returns only after the target window has processed the
        /// message.
        /// </summary>
        [DllImport("user32")]
        public static extern int SendMessage(int hwnd, int wMsg, int wParam, [MarshalAs(UnmanagedType.AsAny)] object lParam);

        /// <summary>
        /// In Win32, uiFlags 0 asks for the GDI object count of the process and 1 asks for the USER
        /// object count.
        /// </summary>
        [DllImport("User32", CallingConvention = CallingConvention.Winapi)]
        private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);

        #region UpdateChiro

        #region accessors

        public bool checkCanadaTransExistsByID(NORMETOAdmin.CadType cadType, int id)
        {
            return data.checkCanadaTransExistsByID(cadType, id);
        }

        public bool checkCanadaTransExistsByTransID(NORMETOAdmin.CadType cadType, int id)
        {
            return data.checkCanadaTransExistsByTransID(cadType, id);
        }

        /// <summary>
        /// Fills cadType from the int overload, even when no match is found, so on false the
        /// caller's value is overwritten with (CadType)0; the result is true only for a positive
        /// type value.
        /// </summary>
        public bool patientHasCanadaIns(Patient p, ref NORMETOAdmin.CadType cadType)
        {
            cadType = (NORMETOAdmin.CadType)(patientHasCanadaIns(p));
            if (cadType > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each row from getCADTypeW_Ins is read as [insurance id, CAD type]. Rows are scanned in
        /// order and all 12 of the patient's insurance ids are compared as strings. Example: if row
        /// 0 is {"15","2"} and slot 3 holds insurance 15, the result is 2. The result is 0 when
        /// nothing matches. int.Parse throws if column 1 is not numeric.
        /// </summary>
        public int patientHasCanadaIns(Patient p)
        {
            // The mapping is fetched from the data layer on every call, with no caching.
            List<string[]> ls = data.getCADTypeW_Ins();
            for (int row = 0; row < ls.Count; row++)
                for (int i = 0; i < maxInsPossible; i++)
                    if (p.getInsuranceId(i).ToString() == ls[row][0])
                        return int.Parse(ls[row][1]);
            return 0;
        }

        #endregion accessors

        public bool CreateCadType(NORMETOAdmin.CadType cadType, bool active)
        {
            return data.CreateCadType(cadType, active);
        }

        /// <summary>
        /// One entry per mapping row, so a CAD type tied to several insurances shows up more than
        /// once.
        /// </summary>
        public List<NORMETOAdmin.CadType> getCadActiveTypes()
        {
            List<NORMETOAdmin.CadType> ls = new List<NORMETOAdmin.CadType>();
            List<string[]> temp = data.getCADTypeW_Ins();
            foreach (string[] x in temp)
                ls.Add((NORMETOAdmin.CadType)int.Parse(x[1]));
            return ls;
        }

        /// <summary>
        /// Maps each CAD type to its insurance id. Dictionary.Add throws ArgumentException if two
        /// rows carry the same CAD type.
        /// </summary>
        public Dictionary<NORMETOAdmin.CadType, int> getActiveCadTypesW_Ins()
        {
            Dictionary<NORMETOAdmin.CadType, int> dic = new Dictionary<NORMETOAdmin.CadType, int>();
            List<string[]> temp = data.getCADTypeW_Ins();
            foreach (string[] x in temp)
                dic.Add((NORMETOAdmin.CadType)int.Parse(x[1]), int.Parse(x[0]));
            return dic;
        }

        public int getCADInsid(NORMETOAdmin.CadType cadType)
        {
            return data.getCanadaInsid(cadType);
        }

        public NORMETOAdmin.CadType getCadTypeByInsid(int insid)
        {
            return data.getCadTypeByInsid(insid);
        }

        public bool checkCADhasIns(NORMETOAdmin.CadType cadType)
        {
            return data.checkCADhasIns(cadType);
        }

        public bool updateCanadaTransLocid(NORMETOAdmin.CadType cadType, int id, int locid)
        {
            return data.updateCanadaTransLocid(cadType, id, locid);
        }

        public bool saveCanadaBatch(NORMETOAdmin.CadType cadType, hLinkBatch batch, int locid)
        {
            // The log entry is written before the save, so it exists even when saveCanadaBatch
            // returns false.
            addUserLog(LogRecord.LogTypes.CAD, LogRecord.OperationTypes.CAD_Uploaded_BatchTrans_Into_CAD, batch.BatchNumber.ToString(), LogRecord.LogLevel.Basic, 0);
            return data.saveCanadaBatch(cadType, batch, locid);
        }

        public hLinkBatch getCanadaBatch(NORMETOAdmin.CadType cadType, string batchNumber)
        {
            return data.getCanadaBatch(cadType, batchNumber);
        }

        public bool saveCanadaTrans(NORMETOAdmin.CadType cadType, hLinkTransaction trans, int locid)
        {
            return data.saveCanadaTrans(cadType, trans, locid);
        }

        public bool deleteCanadaTrans(long id)
        {
            // Logged before the delete at Required level with the claim id, whatever the delete
            // returns.
            addUserLog(LogRecord.LogTypes.CAD, LogRecord.OperationTypes.CAD_Uploaded_SingleTrans_Into_CAD, "Claim ID: " + id.ToString(), LogRecord.LogLevel.Required, 0);
            return data.deleteCanadaTrans(id);
        }

        public hLinkTransaction getCanadaTrans(NORMETOAdmin.CadType cadType, string transNumber)
        {
            return data.getCanadaTrans(cadType, transNumber);
        }

        public List<hLinkTransaction> getCanadaTrans(NORMETOAdmin.CadType cadType)
        {
            return data.getCanadaTrans(cadType, false);
        }

        public List<hLinkTransaction> getCanadaTrans(NORMETOAdmin.CadType cadType, int locid, hLinkTransaction.TransStatus status, bool allOthersOrSelect)
        {
            return data.getCanadaTrans(cadType, locid, status, allOthersOrSelect, false);
        }

        public string getCanadaTransColValue(string id, NORMETOAdmin.CadType cadType, string column)
        {
            return data.getCanadaTransColValue(id, cadType, column);
        }

        public long getCanadaBatchNumber()
        {
            return data.getCanadaBatchNumber();
        }

        public List<hLinkBatch> getCanadaBatches(DateTime start, DateTime end, NORMETOAdmin.CadType cadType, int locid)
        {
            return data.getCanadaBatches(start, end, cadType, locid);
        }

        public int getCanadaTransNumber(NORMETOAdmin.CadType cadType)
        {
            return data.getCanadaTransNumber(cadType);
        }

        public List<hLinkResult> getCanadaResults(NORMETOAdmin.CadType cadType, int locid)
        {
            // A null claim number is passed; the overload below takes a specific claim number.
            return data.getCanadaResults(cadType, locid, null);
        }

        public List<hLinkResult> getCanadaResults(NORMETOAdmin.CadType cadType, int locid, string claimnum)
        {
            return data.getCanadaResults(cadType, locid, claimnum);
        }

        public bool saveCanadaResults(hLinkResult[] results, int locid)
        {
            return data.saveCanadaResults(results, locid);
        }

        public hLinkBaseSegment getCanadaSettings(NORMETOAdmin.CadType cadType)
        {
            return data.getCanadaSettings(cadType);
        }

        public bool saveCanadaSettings(NORMETOAdmin.CadType cadType, hLinkBaseSegment settings, bool insert)
        {
            return data.saveCanadaSettings(cadType, settings, insert);
        }

        /// <summary>
        /// A missing file shows a message box and returns false without touching the database.
        /// Otherwise the raw bytes of the file are stored for that CAD type.
        /// </summary>
        public bool saveCanadaPrivateKey(NORMETOAdmin.CadType cadType, string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                MessageBox.Show("File does not exist.");
                return false;
            }
            byte[] b = File.getBytesFromFile(filePath, true);
            return data.SaveCanadaPrivateKey(cadType, b);
        }

        /// <summary>
        /// Writes the stored key bytes to CAD_PrivateKey.PPK under rootDir, replacing any existing
        /// file, and returns that path. The caller gets a path, not the key. An empty string means
        /// no key is stored, and no file is written in that case.
        /// </summary>
        public string getCanadaPrivateKey(NORMETOAdmin.CadType cadType)
        {
            string fp = string.Empty;
            byte[] b = data.GetCanadaPrivateKey(cadType);
            if (b != null && b.Length > 0)
            {
                fp = NORMETOAdmin.rootDir + "\\CAD_PrivateKey.PPK";
                System.IO.File.WriteAllBytes(fp, b);
            }
            return fp;
        }

        public hLinkBatch.ScheduleCode[][] getCanadaCodes(NORMETOAdmin.CadType cadType)
        {
            return data.getCanadaCodes(cadType);
        }

        public hLinkBatch.ScheduleCode[] getCanadaCodes(NORMETOAdmin.CadType cadType, hLinkBatch.ScheduleCode.CodeTypes type)
        {
            return data.getCanadaCodes(cadType, type);
        }

        public bool saveCanadaCodes(hLinkBatch.ScheduleCode[] codes, hLinkBatch.ScheduleCode.CodeTypes type)
        {
            return data.saveCanadaCodes(codes, type);
        }

        /// <summary>
        /// Checks the CAD Invoice transactions for valid Canada transaction numbers
        /// </summary>
        /// <param name="editInv">The existing invoice to check for transactions</param>
        /// <param name="admin">Admin object</param>
        /// <param name="in">New Invoice</param>
        /// <returns>A list containing all the transactions that can be updated from the XML Gov check</returns>
        public List<hLinkTransaction> getShowEditInvClaims(NORMETOAdmin.CadType cadType, NORMETOAdmin admin, Invoice editInv, Invoice @in)
        {
            int id = 0;
            string s = "";
            hLinkBaseSegment settings = admin.getCanadaSettings(cadType);
            List<hLinkTransaction> trans = new List<hLinkTransaction>();
            bool goodUpdate = true;
            // Hlink keeps one claim id per transaction: each non-void, non-return transaction of
            // the old invoice is checked, and each existing claim is moved to the new invoice's
            // location.
            if (cadType == NORMETOAdmin.CadType.Hlink)
                for (int i = 0; i < editInv.trans.Count; i++)
                    if (!editInv.trans[i].isVoid() && !editInv.trans[i].isReturn())
                        if (int.TryParse(CNIcomponent.getStrFromXML(editInv.trans[i].xml, cadType.ToString().ToLower()), out id))
                            if (admin.checkCanadaTransExistsByID(cadType, id))
                            {
                                hLinkTransaction tempT = admin.getCanadaTrans(cadType, id.ToString());
                                tempT.BaseSegment.Locid = @in.locid;
                                trans.Add(tempT);
                            }

            // Other CAD types keep a single claim id in the invoice XML itself.
            if (cadType != NORMETOAdmin.CadType.Hlink)
            {
                if (int.TryParse(CNIcomponent.getStrFromXML(editInv.xml, cadType.ToString().ToLower()), out id))
                {
                    // The id is copied into the new invoice XML before the existence check, so the
                    // new invoice keeps the link even when no stored transaction is found.
                    @in.xml = CNIcomponent.updateXML(@in.xml, cadType.ToString().ToLower(), id.ToString());
                    if (admin.checkCanadaTransExistsByID(cadType, id))
                    {
                        hLinkTransaction tempT = admin.getCanadaTrans(cadType, id.ToString());
                        // Provider and location fields are rewritten only when the location or
                        // employee changed; otherwise the stored transaction is offered unchanged.
                        if (editInv.locid != @in.locid || editInv.empid != @in.empid)
                        {
                            tempT.BaseSegment.Locid = @in.locid;
                            Employee emp;
                            // The new invoice's employee is used, with a fallback to the old
                            // invoice's employee when empid is 0.
                            if (@in.empid != 0)
                                emp = admin.getEmployee(@in.empid);
                            else
                                emp = admin.getEmployee(editInv.empid);
                            // An employee with a CAD facility number supplies facility, provider
                            // and district values from its per-CAD XML. Otherwise the facility
                            // number comes from the CAD settings, reloaded for the new location
                            // when MXml is set.
                            if (!string.IsNullOrEmpty(emp.CAD_FacilityNum))
                            {
                                tempT.BaseSegment.FacilityNum = admin.getCadEmpValue(emp.CAD_FacilityNum, cadType);
                                tempT.BaseSegment.ProviderULI = admin.getCadEmpValue(emp.CAD_ProviderNum, cadType);
                                tempT.BaseSegment.SourceCode = admin.getCadEmpValue(emp.CAD_DistrictCode, cadType);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(settings.MXml)) settings.get_Mxml(@in.locid); // Sets the facility num from Location
                                tempT.BaseSegment.FacilityNum = settings.FacilityNum;
                            }
                            // For Ohip the claim body is also updated against both invoices. A
                            // failure sets goodUpdate to false, which keeps the transaction out of
                            // the list and makes the method return null.
                            if (cadType == CadType.Ohip)
                                if (!((OhipTransaction)tempT).updateClaimTrans(admin, editInv, @in))
                                    goodUpdate = false;
                        }
                        if (goodUpdate) trans.Add(tempT);
                    }
                }
            }

            if (goodUpdate)
            {
                if (trans.Count > 0)
                {
                    // The suffix gives "claim" for one transaction and "claims" for several, in
                    // both the prompt and its title.
                    if (trans.Count > 1) s = "s";
                    // Answering No falls through to the final return null.
                    if (MessageBox.Show("Would you like to update the " + cadType.ToString() + " claim" + s, "Update Claim" + s, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        return trans;
                    }
                }
                else
                {
                    // With no linked transactions, only Ohip can act, and only while some balance
                    // is still unsent. With AutoClaimCreation off, the empty list is returned;
                    // with it on, a new claim is built from the old invoice.
                    if (cadType == CadType.Ohip)
                    {
                        if (!allTransSentToCAD(editInv, cadType)) // If one transaction has been sent than we assume all have or are already marked as sent to CAD (eg. you are allowed to submit a batch when 1 has been sent out of many for an invoice)
                            if (((OhipBaseSegment)settings).AutoClaimCreation)
                            {
                                // The claim is saved only if creation succeeds and its fields
                                // verify. Its id is then written into the new invoice XML, so the
                                // next edit finds it through the lookup above.
                                OhipTransaction newTrans = OhipTransaction.createOhipClaim(admin, null, editInv, true);
                                if (newTrans != null)
                                    if (newTrans.verifyFields(false))
                                        if (admin.saveCanadaTrans(cadType, newTrans, @in.locid))
                                        {
                                            @in.xml = CNIcomponent.updateXML(@in.xml, cadType.ToString().ToLower(), newTrans.Id.ToString());
                                            MessageBox.Show("OHIP Claim Created");
                                        }
                            }
                            else
                                return trans;
                    }
                }
            }
            // Reached when the user declines, an Ohip update fails, everything was already sent,
            // or a claim was just auto-created.
            return null;
        }

        /// <summary>
        /// An invoice already flagged as sent counts as fully sent without a scan, unless
        /// onlyCheckTrans forces the scan. For Hlink, any non-void, non-return transaction with a
        /// nonzero insurance balance that is not flagged SentToHlink means false. For other types,
        /// any such transaction billed to that CAD type's insurance id means false. Example: an
        /// unflagged Ohip invoice with one transaction on the Ohip insurance and ins_bal 40 returns
        /// false.
        /// </summary>
        public bool allTransSentToCAD(Invoice inv, NORMETOAdmin.CadType cadType, bool onlyCheckTrans = false) // if we haven't checked for transactions, this method will check them.
        {
            int insid = admin.getCADInsid(cadType);
            if (!(inv.SentToCAD(cadType)) || onlyCheckTrans)
            {
                for (int j = 0; j < inv.trans.Count; j++)
                {
                    Trans t = inv.trans[j];
                    if (cadType == NORMETOAdmin.CadType.Hlink)
                    {
                        if (!t.isVoid() && !t.isReturn() && t.ins_bal != 0 && !t.SentToHlink)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!t.isVoid() && !t.isReturn() && t.ins_bal != 0 && t.insid == insid)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #region getAllPatsWithInsBalanceCanada

        /// <summary>
        /// Returns all the invoices that have a insurance balance that can be sent to
        /// </summary>
        /// <returns>An array of the invoices that have Canada transactions with balances</returns>
        public Invoice[] getAllPatsWithInsBalanceCanada(NORMETOAdmin.CadType type)
        {
            return data.getAllInvsWithBalsCanada(type);
        }

        #endregion getAllPatsWithInsBalanceCanada

        #region CadWebLog

        public bool saveCadWebLog(webLog log, NORMETOAdmin.CadType cadType)
        {
            return data.saveCadWebLog(log, cadType);
        }

        public List<webLog> getCadWebLogs(DateTime start, DateTime end, webActionType actionType, NORMETOAdmin.CadType cadType)
        {
            return data.getCadWebLogs(start, end, actionType, cadType);
        }

        public bool checkCadWebLogGuidExist(string guid)
        {
            return data.checkCadWebLogGuidExists(guid);
        }

        #endregion CadWebLog

        /// <summary>
        /// The tag is the exact enum name, not lowercased, so Ohip reads "Ohip". Null or empty
        /// values come back as "".
        /// </summary>
        public string getCadEmpValue(string xml, NORMETOAdmin.CadType cadType)
        {
            string val = CNIcomponent.getStrFromXML(xml, Enum.GetName(typeof(NORMETOAdmin.CadType), cadType));
            if (string.IsNullOrEmpty(val))
                return "";
            return val;
        }

        /// <summary>
        /// Returns the updated XML; the caller must store it for the change to persist.
        /// </summary>
        public string setCadEmpValue(string xml, NORMETOAdmin.CadType cadType, string val)
        {
            return CNIcomponent.updateXML(xml, Enum.GetName(typeof(NORMETOAdmin.CadType), cadType), val);
        }

        #region setGetEmpScheds

        #region employeeschedule

        #region getDayEmpScheds

        #region getSingleSchedule

        /// <summary>
        /// The overloads without a mode use EmpSched.Mode.Schedule.
        /// </summary>
        public EmpSched getEmpSched(int empid, DateTime? dt, int locid)
        {
            return getEmpSched(empid, dt, locid, EmpSched.Mode.Schedule);
        }

        public EmpSched getEmpSched(int empid, DateTime? dt, int locid, EmpSched.Mode type)
        {
            
            return Data.getEmpSched(dt, empid, locid, type);
        }

        /// <summary>
        /// Deletes an employee Schedule in the database
        /// </summary>
        /// <param name="empid">The employee id of the requested employee</param>
        /// <param name="day">The date for the schedule</param>
        /// <param name="locid">The Location ID (0 for all locations)</param>
        /// <returns>True if successfully deleted, false otherwise</returns>
        public bool deleteEmpSched(int empid, DateTime? day, int locid)
        {
            // Logged under type 8 with empid, date and locid before the delete runs, so the entry
            // exists even when the delete fails.
            addUserLog(8, LogRecord.OperationTypes.Delete, empid + " " + displayDate(day) + " " + locid, LogRecord.LogLevel.Required, 0);

            bool b = data.deleteEmpSched(empid, day, locid);
            return b;
        }

        public bool deleteEmpSchedDay(int empid, DateTime? day, int locid)
        {
            addUserLog(8, LogRecord.OperationTypes.Delete, empid + " " + displayDate(day) + " " + locid, LogRecord.LogLevel.Required, 0);
            bool b = data.deleteEmpSchedDay(empid, day, locid);
            return b;
        }

        /// <summary>
        /// Saves an EmpSchedDay to the database given it's Employee ID
        /// </summary>
        /// <param name="d">The EmpSchedDay saved to the database</param>
        /// <returns></returns>
        public bool empSchedChangeDay(EmpSchedDay d)
        {
            addUserLog(8, LogRecord.OperationTypes.Update, d.empid + " " + displayDate(d.day), LogRecord.LogLevel.Basic, 0);

            // Passes this object's locid member and the signed-in employee id along with d.
            bool b = data.empSchedChangeDay(d, locid, getCurrentEmpid());
            return b;
        }

        /// <summary>
        /// Get EmpSchedDay, a schedule for uniquely one day and one employee
        /// </summary>
        /// <param name="empid">ID of the employee</param>
        /// <param name="dt">the exact day when the employee needed to be scheduled. If dt is null, calculated from server</param>
        /// <returns></returns>
        public EmpSchedDay getEmpSchedd(int empid, DateTime? dt, int locid)
        {
            return getEmpSchedd(empid, dt, locid, EmpSched.Mode.Schedule);
        }

        /// <summary>
        /// Get EmpSchedDay, a schedule for uniquely one day and one employee
        /// </summary>
        /// <param name="empid">ID of the employee</param>
        /// <param name="dt">the exact day when the employee needed to be scheduled. If dt is null, calculated from server</param>
        /// <returns></returns>
        public EmpSchedDay getEmpSchedd(int empid, DateTime? dt, int locid, EmpSched.Mode type)
        {
            EmpSchedDay[] emps = Data.getDayEmpScheds(empid, dt, dt, locid, type);
            if (emps.Length > 0)
            {
                return emps[0];
            }
            else
            {
                EmpSched esch = Data.getEmpSched(dt, empid, locid, type);
                if (esch == null)
                {
                    return new EmpSchedDay(empid, dt, null, locid, type); // Returns an empty EmpSchedDay
                }
                return esch.getDay(CDate.getDayOfWeek(dt));
            }
        }

        #endregion getSingleSchedule

        #region getMultipleSchedules_By_dayRange

        public EmpSchedDay[] getEmpSchedDays(int empid, DateTime? sdate, DateTime? edate, int? locid)
        {
            return getEmpSchedDays(empid, sdate, edate, locid, EmpSched.Mode.Schedule);
        }

        public EmpSchedDay[] getEmpSchedDays(int? empid, DateTime? sdate, DateTime? edate, int? locid, EmpSched.Mode type)
        {
            return Data.getDayEmpScheds(empid, sdate, edate, locid, type);
        }

        public EmpSchedDay[] getEmpSchedDaysOffs(DateTime? d1, DateTime? d2)
        {
            return Data.getEmpSchedDaysOffs(d1, d2);
        }

        public EmpSched[] getEmpScheds(int empid, DateTime? sdate, DateTime? edate, int? locid)
        {
            return getEmpScheds(empid, sdate, edate, locid, EmpSched.Mode.Schedule);
        }

        public EmpSched[] getEmpScheds(int? empid, DateTime? sdate, DateTime? edate, int? locid, EmpSched.Mode type)
        {
            return Data.getEmpScheds(empid, sdate, edate, locid, type);
        }

        /// <summary>
        /// Gets all schedules within the week where the day dt belongs
        /// </summary>
        /// <param name="empid">Employee ID</param>
        /// <param name="dt">the day whose week will be used to get the empSched. If dt is null, current server day and week is used.</param>
        /// <returns></returns>
        public EmpSched getEmpSchedWeek(Employee emp, DateTime? dt, int locid)
        {
            return getEmpSchedWeek(emp, dt, locid, EmpSched.Mode.Schedule);
        }

        /// <summary>
        /// Gets all schedules within the week where the day dt belongs
        /// </summary>
        /// <param name="empid">Employee ID</param>
        /// <param name="dt">the day whose week will be used to get the empSched. If dt is null, current server day and week is used.</param>
        /// <returns></returns>
        public EmpSched getEmpSchedWeek(Employee emp, DateTime? dt, int locid, EmpSched.Mode type)
        {
            EmpSched returnResult = new EmpSched(emp.empid, dt, locid, "", type);
            DateTime finalDate = dt.Value;
            // finalDate is moved forward to the day whose index is 6. Example: an index of 2 adds
            // 4 days.
            int currentDayOfWeek = CDate.getDayOfWeek(dt);
            if (currentDayOfWeek != 6)
            {
                finalDate = finalDate.AddDays((6 - currentDayOfWeek));
            }
            if (emp.schedAppts)
            {
                EmpSched weekSchedule = Data.getEmpSched(finalDate, emp.empid, locid, type);
                int i = 0;
                // Walks back from slot 6 to slot 0, copying each day's XML from weekSchedule.
                // Whenever that template's start day is later than the previous date, it refetches
                // the template in effect on the previous date. Each slot therefore comes from the
                // template valid on its own day.
                for (; i < 7; i++)
                {
                    returnResult.dayxmls[6 - i] = weekSchedule.dayxmls[6 - i];
                    if (weekSchedule.day != null && weekSchedule.day.HasValue && weekSchedule.day > finalDate.AddDays(-(i + 1)))
                    {
                        weekSchedule = Data.getEmpSched(finalDate.AddDays(-(i + 1)), emp.empid, locid, type);
                    }
                }
                // Per-day entries over the seven days ending at finalDate are added on top of the
                // template days.
                var list = Data.getDayEmpScheds(emp.empid, finalDate.AddDays(-6), finalDate, locid, type).ToList();

                if (list.Count > 0)
                {
                    // With locid 0 (all locations), entries for the same date are merged into the
                    // first with addDay. RemoveAt followed by j-- keeps the scan on the element
                    // that slid into position j.
                    if (locid == 0)
                    {
                        for (int a = 0; a < list.Count; a++)
                        {
                            for (int j = a + 1; j < list.Count; j++)
                            {
                                if (list[a].day.Value.Date == list[j].day.Value.Date)
                                {
                                    list[a].addDay(list[j]);
                                    list.RemoveAt(j);
                                    j--;
                                }
                            }
                        }
                    }
                    for (int a = 0; a < list.Count; a++)
                    {
                        returnResult.Add(list[a]);
                    }
                }
            }
            return returnResult;
        }

        #endregion getMultipleSchedules_By_dayRange

        #endregion getDayEmpSched

        /// <summary>
        /// Update the EmpSched in the database
        /// </summary>
        /// <param name="emp">A new EmpSched object for the update</param>
        /// <returns>True if the operation is successful</returns>
        public bool updateEmpSched(EmpSched emp)
        {
            // Logged before the update, with the schedule day and empid; the update also gets this
            // object's locid and the current employee id.
            addUserLog(8, LogRecord.OperationTypes.Update, emp.day + " for " + emp.empid, LogRecord.LogLevel.Required, 0);

            bool b = data.updateES(emp, locid, getCurrentEmpid());
            return b;
        }

        #endregion employeeschedule

        public EmpSchedDay[] getEmpSchedd(DateTime? dt, bool show_active_and_inactive_emps, int locid)
        {
            return getEmpSchedd(dt, show_active_and_inactive_emps, locid, EmpSched.Mode.Schedule);
        }

        /// <summary>
        /// Builds one day entry per employee and location. Each template from the union for dt
        /// gives its day for dt. A per-day entry with the same empid and locid replaces it, and
        /// unmatched per-day entries are appended. The active/inactive flag is passed negated to
        /// both queries.
        /// </summary>
        public EmpSchedDay[] getEmpSchedd(DateTime? dt, bool show_active_and_inactive_emps, int locid, EmpSched.Mode type)
        {
            EmpSchedDay[] emp1 = Data.getDayEmpSched(dt, locid, type, !show_active_and_inactive_emps);
            EmpSched[] emp2 = Data.getEmpSchedsUnion(dt, !show_active_and_inactive_emps, locid, type);
            List<EmpSchedDay> empShed = new List<EmpSchedDay>();
            for (int i = 0; i < emp2.Length; i++)
            {
                empShed.Add(emp2[i].getDay(dt));
            }
            for (int z = 0; z < emp1.Length; z++)
            {
                bool replaced = false;
                for (int y = 0; y < empShed.Count; y++)
                {
                    if (emp1[z].empid == empShed[y].empid && emp1[z].locid == empShed[y].locid)
                    {
                        empShed[y] = emp1[z];
                        replaced = true;
                        break;
                    }
                }
                if (!replaced)
                {
                    empShed.Add(emp1[z]);
                }
            }
            // For all locations, entries with the same employee are merged into the first one, so
            // each employee appears once.
            if (locid == 0)
            {
                for (int i = 0; i < empShed.Count; i++)
                {
                    for (int j = i + 1; j < empShed.Count; j++)
                    {
                        if (empShed[i].empid == empShed[j].empid)
                        {
                            empShed[i].addDay(empShed[j]);
                            empShed.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            return empShed.ToArray();
        }

        #endregion setGetEmpScheds

        #region Snapshots

        /// <summary>
        /// The snapshot calls are static on DataBean, unlike the instance data calls around them.
        /// </summary>
        public IList<SnapshotV1> GetSnapshotsList() => DataBean.GetSnapshotsList();

        public bool SaveSnapshot(normeto.libs.Inventory.SnapshotV1 snapshot) => DataBean.SaveSnapshot(snapshot);

        public SnapshotV1 LoadSnapshot(DateTimeOffset dateTime) => DataBean.LoadSnapshot(dateTime);

        public bool DeleteSnapshot(SnapshotV1 snapshot) => DataBean.DeleteSnapshot(snapshot);

        public bool DeleteSnapshot(DateTimeOffset dateTime) => DataBean.DeleteSnapshot(dateTime);

        #endregion Snapshots


        #region QB
        /// <summary>
        /// One QuickBooks client token is kept per cpmid.
        /// </summary>
        public ClientToken QB_GetClientToken(int cpmid)
        {
            return data.QB_GetClientToken(cpmid);
        }

        public bool QB_UpdateClientToken(ClientToken token)
        {
            return data.QB_UpdateClientToken(token);
        }

        #endregion

        #region VSP


        /// <summary>
        /// Returns true at the first non-null insurance flagged IsVSPInsurance; null slots are
        /// skipped. The insurance array comes from getPatientIns with the patient and the optional
        /// array.
        /// </summary>
        public bool patientHasVSP(Patient p, Insurance[] ins = null)
        {
            Insurance[] tempIns = getPatientIns(p, ins);
            foreach (Insurance i in tempIns)
                if (i != null)
                    if (i.IsVSPInsurance)
                        return true;
            return false;
        }

        public void setAlreadyUpgraded(bool upgraded)
        {
            // Stored as bool.ToString(), one cell in the VSP_Conversion INI section, so the values
            // are "True" or "False".
            writeIniFile(new string[][] { new string[] { upgraded.ToString() } }, INI_FID_Types.VSP_Conversion);
        }

        public bool hasAlreadyUpgraded()
        {
            // The local data array shadows the data field inside this method.
            string[][] data = readIniFile(INI_FID_Types.VSP_Conversion, 1);
            // Only a 1 by 1 non-empty result is accepted. Its text must equal "True" exactly, so
            // anything else, including a missing section, means not upgraded.
            if (data != null && data.Length == 1 && data[0].Length == 1 && !string.IsNullOrEmpty(data[0][0]))
            {
                return true.ToString().Equals(data[0][0]);
            }
            return false;
        }

        #region VSP Frames
        public void writeVspFramesPageDefaults(string[][] vals)
        {
            writeIniFile(vals, NORMETOAdmin.INI_FID_Types.VSPFramesPageDefaults);
        }

        public string[][] readVspFramesPageDefaults()
        {
            return readIniFile(NORMETOAdmin.INI_FID_Types.VSPFramesPageDefaults, 9);
        }

        public bool saveFrameForVSP(int fpid, int acctid)
        {
            return Data.saveFrameForVSP(fpid, acctid);
        }

        /// <summary>
        /// The audit-log wrapper comes back through the out parameter together with the frames.
        /// </summary>
        public frameForVSP[] getFrameForVsp(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameForVsp(acctid, out alAddWrap);
        }

        public frameForVSP getFrameForVSP(int acctid, int fpid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameForVSP(acctid, fpid, out alAddWrap);
        }

        public bool removeFrameForVSP(frameForVSP ffv)
        {
            return Data.removeFrameForVSP(ffv);
        }
        #endregion
        #region CHWEB
        /// <summary>
        /// VSP tokens are stored and removed by phone number.
        /// </summary>
        public VSP_Auth_Token VSP_GetClientToken(string phone_number)
        {
            return data.VSP_GetClientToken(phone_number);
        }

        public bool VSP_UpdateClientToken(VSP_Auth_Token token)
        {
            return data.VSP_UpdateClientToken(token);
        }

        public bool VSP_RemoveToken(string phone_number)
        {
            return data.VSP_RemoveToken(phone_number);
        }

        public bool VSP_RemoveAllTokens()
        {
            return data.VSP_RemoveAllTokens();
        }
        #endregion
        #region VSP TO CHWEB

        public Dictionary<string, string> VSP_GetOldUserInfo()
        {
            return data.VSP_GetOldUserInfo();
        }

        public bool VSP_RemoveOldUserInfo()
        {
            return data.VSP_RemoveOldUserInfo();
        }

        public bool VSP_hadOldPMI()
        {
            return data.VSP_hasOldVSP();
        }

        /// <summary>
        /// Copies old VSP settings onto current records. The indexer throws KeyNotFoundException if
        /// any of the four keys is missing. A null dictionary means there is nothing to convert.
        /// </summary>
        public void convert_From_VSP_PMI()
        {
            Dictionary<string, string> dic = VSP_GetOldUserInfo();

            if (dic != null)
            {
                bool active = dic["active"] == "1";
                string vsp_insid = dic["vsp_insid"];
                string[] vsp_insids = dic["vsp_insids"].Split(',');

                string officephone2 = dic["office_phone2"];

                #region Comp

                // The company flag is only ever switched on here, never off.
                if (active == true)
                {
                    Company comp = data.getComp();
                    comp.vspEnabled = active;
                    data.updateComp(comp);
                }

                #endregion Comp

                #region Ins

                Insurance ins = null;

                // "0" means no single VSP insurance; any other value is parsed and flagged if
                // found.
                if (vsp_insid != "0")
                    ins = data.getIns(int.Parse(vsp_insid));

                if (ins != null)
                {
                    ins.IsVSPInsurance = true;
                    data.updateIns(ins);
                }

                // Split keeps empty pieces, so "3,7," gives "3", "7" and "" and the empty one is
                // skipped.
                foreach (string i in vsp_insids)
                {
                    if (!string.IsNullOrEmpty(i))
                    {
                        ins = data.getIns(int.Parse(i));
                        ins.IsVSPInsurance = true;
                        data.updateIns(ins);
                    }
                }

                #endregion

                #region Loc

                NORMETOLocation[] locs = data.getLocs(false);

                // office_phone2 is read as XML with one tag per location id, and a location is
                // updated only when its tag has a value.
                foreach (NORMETOLocation cnil in locs)
                {
                    string ldata = CNIcomponent.getStrFromXML(officephone2, cnil.locid.ToString());

                    if (!string.IsNullOrEmpty(ldata))
                    {
                        cnil.PhoneNumber = ldata;
                        data.updateLocation(cnil);
                    }
                }

                #endregion Loc
            }
        }

        /// <summary>
        /// Turns a PMI list name into the matching VSP list value. The old name is first turned
        /// into a PMI code, then the mapping rows [PMI code, VSP code] are scanned, and the first
        /// row with that PMI code supplies the VSP code whose value is returned. Example: a row
        /// {"A","B"} maps the name with PMI code "A" to the VSP value of code "B". An empty string
        /// means no mapping matched.
        /// </summary>
        public string convertPMINametoCHWEB(int listnum, string oldname)
        {
            string code = Data.getPMIListCode(listsdb[listnum], oldname);

            foreach (string[] vals in getPMImap(listnum))
            {
                if (vals[0].Equals(code))
                {
                    return Data.getVSP_ListValue(convertPMIlist(listnum), vals[1]);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The reverse lookup matches on column 1 and returns the PMI value of column 0. When the
        /// list has no mapping rows, the VSP code itself is looked up as a PMI code.
        /// </summary>
        public string convertCHWEBtoPMI(int listnum, string newname)
        {
            string code = Data.getVSP_ListCode(convertPMIlist(listnum), newname);

            string[][] pmil = getPMImap(listnum);

            if (pmil == null || pmil.Length < 1) // have no mapping just skip the conversion
                return Data.getPMIListValue(listsdb[listnum], code);

            foreach (string[] vals in pmil)
            {
                if (vals[1].Equals(code))
                {
                    return Data.getPMIListValue(listsdb[listnum], vals[0]);
                }
            }

            return string.Empty;
        }

        #endregion VSP TO CHWEB

        #endregion VSP

        #endregion UpdateChiro
    }
}
