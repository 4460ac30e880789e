/*
 * Sets up the process-wide administrator object and its database connection. The static
 * constructor fills the list tables and a dictionary of encoded settings, then sets TLS for
 * outgoing web requests, falling back step by step if the runtime rejects a protocol mix. The
 * instance constructor finds the INI file through a chain of directories, takes database
 * credentials from a dbinfo.ini or the main INI, and retries a DataBean until it connects or the
 * user cancels. Many properties load once and are then cached, each guarded by its own lock and
 * init flag. The private Data property builds a new admin through initNORMETOAdmin when no
 * connection exists, then runs initWithDb on it.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Buffers;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using WelneVex;
using VelteRix;
using ElteVel;
using BRIBERO;
using System.Management;
using normeto.opti.aims;
using ZenviBex;

namespace normeto.libs
{
    public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin
    {
        /// <summary>
        /// Runs once, before the type is first used. An exception that escapes from here makes the
        /// whole type unusable for the rest of the process, so only the TLS setup is wrapped in
        /// try/catch.
        /// </summary>
        static NORMETOAdmin()
        {
            // lists and listsdb are parallel arrays of 35 entries each, matched by index: index 2
            // "Lens Types" pairs with "LensType", and index 32 "Manufacturers" pairs with
            // "FrameManufacturer". Adding or removing a list means changing both arrays at the
            // same position, or every later pairing shifts.
            lists = new string[] { "All Lists", "Lab", "Lens Types", "Relationship", "Lens Material", "Lens Styles1", "Lens Styles2", "Lens Styles3", "Lens Tints", "Lens Tint Types", "Lens Tint Type Samples", "Lens Bevel", "Lens Edge", "Lens Thickness", "Post Authorization Replacement Or Repair Reason", "Contact Lens Material", "Contact Lens Reasons", "Contact Lens Services", "Contact Lens Supply Program", "Exam Types", "Exam CPT Codes", "Frame Supplier", "Frame Type", "Frame Shape", "Anti Reflective Coating Options", "Scratch Coating Options", "Glass Coating Options", "Mirror Skin Coating Options", "UV Coating Options", "Press On Prism", "Nose Pads", "Slab Off", "Manufacturers", "News Letter", "Modality" };
            listsdb = new string[] { "*", "Labs", "LensType", "Relation", "LensMaterial", "LensStyle1", "LensStyle2", "LensStyle3", "Tints", "TintType", "TintSamples", "Bevel", "Edge", "Thickness", "", "CLMaterial", "CLReason", "CLServices", "CLSupplyProgram", "ExamType", "ExamCPT", "FrameSupplier", "FrameType", "FrameShape", "AR", "SCR", "GlassCoating", "MirrorSkiCoating", "UV", "PressOnPrism", "NosePads", "SlabOff", "FrameManufacturer", "", "Modality" };
            useGoogleOAuth = true;
            supportUser = false;
            // Stays null until an instance constructor finishes. Its last step sets this from
            // getDebugVal() > 0.
            _debugMode = null;
            version = "6.0.1";
            rootDir = normeto.opti.utilities.Utilities.rootDir;
            admin_lockObj = new object();
            OutputWindow = null;
            // Starts at Basic and is raised only after a SecurityProtocol assignment below
            // succeeds. The last fallback leaves it at Basic.
            currentSecurity = securityProtcol.Basic;
            maxDegreeOfParallelism_init = false;
            maxDegreeOfParallelism_lockObj = new object();
            patientDefaults_lockObj = new object();
            allscriptsInfoHelp = new string[] { "0sAkddTTYB/FzYkfE4DydhgaFdlYVW5gf39KI20rk7PgccO/gQiZEP4HHskmzjP1", "CndeLhSZ5oSBTcCn8SuCh4kAE+mLMdX1odxKS8HFUa4=", "D/v1X9j4T0J0dZxa23lByw==" };
            cqmDocFileName = "GarteLix_AoaMoreIntegrationMips_Tutorial.pdf";
            muMeasuresDocFileName = "GarteLix_MU_Report_Tutorial.pdf";
            myHealthDocFileName = "GarteLix_MyHealth_Integration_Tutorial.pdf";
            amaEnabled = true;
            userConWrap = null;
            rootConWrap = null;
            hl7Sync_isInit = false;
            hl7Sync_lockObj = new object();
            hl7Sync = null;
            // Keys are setting names and values are encoded strings, which are read elsewhere by
            // key. The vendorID and vendorPass properties pass "vendorID" and "vendorPass" to
            // getCrystalIPv6. Dictionary.Add throws on a duplicate key, and here that would fail
            // the static constructor, so each key must appear once.
            dic = new Dictionary<string, string>();
            dic.Add("Database", "dkMoJ4XOfte8IgKCzeSSGg==");
            dic.Add("InitVector", "8htH/5sx4IHjHbyBTPYk0oPaGFzTLRA+joMB41deudM=");
            dic.Add("PassPhrase", "L7b7LLtcqG7Jwg04RTLHM4I2i8c+SrOzaqUPDnK0tsY=");
            dic.Add("UserID", "Bhc6Rx2K57//rcfjqBWAvg==");
            dic.Add("Password", "GAkpCY3LsCv3n4i7edRRuU==");
            dic.Add("vendorID", "QoLo0dDYPkBtt/ROSH3+tQ==");
            dic.Add("vendorPass", "PaQaELolTWVWNchT3lqUETlWlueiuhkszwrxlE9ZPp0=");
            dic.Add("webdbuser", "d+LIWYRPnwtT7rCt4TNpZA==");
            dic.Add("webdbpass", "Bctn06KgSCav8CQoeng3TqRyHa+8BNHcJwTnroWI4oQ=");
            dic.Add("sshsession", "aM1/ECQcDRlcNx/Dk+mEEg==");
            dic.Add("sshpassword", "kK5hAI6fYjNaqZ3838k6fe==");
            dic.Add("mysqlport", "VgT5crvTrffnx/3fS82J6Q==");
            dic.Add("mysqlname", "ox+Ppfg/IHMeCiRgWEqKLA==");
            dic.Add("RootPassword", "PwFeB7r65VvLjeEciQXXQHFBiByjZedheKwT1movg7S=");
            dic.Add("RALNEDORUserID", "URJxueMcbqyfWhYilDdglg==");
            dic.Add("RALNEDORPassword", "xgzjrzuLTAe4o0vl7TPBCoOtr9sjvaqCCNTNTcfRiYN=");
            dic.Add("SolvatorUserID", "VEiBld0gLC/S47Gj3zmlqA==");
            dic.Add("SolvatorPassword", "Cwzw2x5FhK2x4Ga7BLwRnCmE2rpIVz+HckX6N67eYik=");
            dic.Add("EAHost", "THEw59ge4ovlJW3L5tlZmg==");
            dic.Add("EAPort", "5mviu5pM/QFQ+rDCrQosVA==");
            dic.Add("EAuser", "rkfd+qNt2qVHScfxSNvcGg==");
            dic.Add("EApass", "CMQyV1ZlDrq+1LjBvnkcYg==");
            dic.Add("AuditLog", "1Xs2gT+n3DbHfRgWJqlCIkiZQLd+fEdp+3qbOQcByvc=");
            dic.Add("Api", "1hbj2qhKSwupEXYPYyVXGN+84wUxUiqFfwk5gNSIm8RCGgG8Q0iGgdZJrpc5vjwMUdU8/LZCISYzVKKbTSxaz1q2RYd6uDlHpiCdMbhPe55s5kxPSDwX46jr+8AN8Pds+OuiUzi2W819gX7W0rrOCWATCPrKbdrVyT3shAGjgzlm/LYb/bpEN3nF+/A6p11BCEemILpW2KigEjnwbqCiRsrnnNo1dt+xhiE82W3uiCYg3lG9W6nygdjTKnxk05nfkouPUIpjy51XpEJ2RDjmwqhBI2Ns75XVKSKJDa8KfjBEHEzbDObadddHP2TiBIwGWIzJ4FHOR36MSsmfISTxU3WE0P2asjXxAcX92G1Jfbc=");
            dic.Add("mysqlport2", "PddV49TRiv7DP+35J128Kw==");
            dic.Add("email", "d8BaG53J2pOaCH0N1Nsgsdwvn6xlOsJUaQijgksWIxRy1IYNJ5G0+GCcZ/1BNNSq");
            dic.Add("epassword", "1qviTTWk6kC6BBk13fy5eNY6DFUYul46FCJBaOWGK1V=");
            dic.Add("adminSecretKey", "dlPGr9c+QGLF7lOf0l0HG+0YdLyogYJuA6E4rnufjYALzAs563uM4OKyr8lLMjef");
            dic.Add("FhirServerIntegration_CompanyApiUserEncryptionKey", "Li7qVw/tQz1pb0yghwbInUZxP5xgWx3HCo/Hcp6xBYM=");
            // First attempt: OR in TLS 1.1 and 1.2 and mask out SSL3, keeping any other flags
            // already set. For example, a current value of Ssl3|Tls becomes Tls|Tls11|Tls12. On a
            // runtime that rejects the new flags, the assignment throws and the catch tries a
            // smaller set.
            try
            {
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = (System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12) & ~System.Net.SecurityProtocolType.Ssl3;
                // Set only after the assignment has succeeded, so currentSecurity reflects a value
                // the runtime accepted.
                currentSecurity = securityProtcol.TLS12;
                normeto.opti.utilities.Logger.Write("Security Protocol TLS1.2");
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                try
                {
                    // Second attempt drops TLS 1.2 but still ORs in TLS 1.1 and clears SSL3.
                    System.Net.ServicePointManager.SecurityProtocol = (System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls11) & ~System.Net.SecurityProtocolType.Ssl3;
                    currentSecurity = securityProtcol.TLS11;
                    normeto.opti.utilities.Logger.Write("Security Protocol TLS1.1");
                }
                catch (Exception ex2)
                {
                    normeto.opti.utilities.Logger.WriteError(ex2);
                    // Last fallback: Expect100Continue is turned off and the protocol is replaced
                    // outright with plain Tls rather than ORed in. currentSecurity keeps its Basic
                    // value.
                    System.Net.ServicePointManager.Expect100Continue = false;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
                    normeto.opti.utilities.Logger.Write("Security Protocol Basic .. expect errors from RxNorm, update framework");
                }
            }
        }

        private IExternalAppointmentSync schedsync = null;
        private IExternalProviderScheduleSync provschedsync = null;

        private bool appDataCont_isInit = false;
        private readonly Object appDataCont_lockObj = new Object();
        private AppDataContainer_ValvaRel appDataCont = null;

        /// <summary>
        /// This lock and init flag guard the one-time load of security_access_ in the
        /// security_access property. The same lock-plus-flag pattern repeats below for emergency
        /// access, the auto-sync flag and locs.
        /// </summary>
        private readonly object security_access_lockObj = new object();
        private bool security_access_isInit = false;

        private readonly object emergency_access_lockObj = new object();
        private bool emergency_access_isInit = false;

        private readonly object autoSyncAllscripts_lockObj = new object();
        private bool autoSyncAllscripts_isInit = false;

        private readonly object locs_lockObj = new object();
        private bool locs_isInit = false;
        public int locid = 1;

        /// <summary>
        /// Serializes writes to data through the Data and Data2 setters, and the null check with
        /// initialization in the Data getter.
        /// </summary>
        private readonly object dataLockObj = new object();

        /// <summary>
        /// DateTime.MinValue marks that outPutTime has not run yet, so its first line carries no
        /// elapsed-time prefix.
        /// </summary>
        DateTime last_time = DateTime.MinValue;

        public int hiddengartelixid = 0;


        /// <summary>
        /// Admin is pointed at this object first, before the DataBean is built with this as its
        /// owner. Anything reached through Admin during construction therefore sees the new
        /// instance. A failed connection can end the constructor early, skipping the INI and debug
        /// setup at the end.
        /// </summary>
        public NORMETOAdmin(string Database, string UserID, string Password, string DataSource, string mpversion, string Port, EventHandler _setUserEH)
        {
            Admin = this;

            normeto.opti.utilities.Logger.Write(normeto.opti.utilities.LoggingLevel.Informative, "Constructor of NORMETOAdmin starting");
            log_level = 1;
            setUserEH = _setUserEH;
            this.mpversion = mpversion;

            String asm_location = "";
            // Takes the directory of the entry executable, for example C:\App\prog.exe becomes
            // C:\App. When there is no entry assembly, the current directory is used as the
            // starting path.
            if (System.Reflection.Assembly.GetEntryAssembly() != null)
            {
                asm_location = System.Reflection.Assembly.GetEntryAssembly().Location;
            }
            else
            {
                asm_location = Environment.CurrentDirectory;
            }
            asm_location = asm_location.Substring(0, asm_location.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            normeto.opti.utilities.Logger.Write("Executing file from " + asm_location);

            // Search order for insight.ini: the executable's directory, the current directory, the
            // system directory, then the two Program Files locations. The first file that exists
            // wins, and each miss is logged.
            inifile = asm_location + "\\insight.ini";

            if (System.IO.File.Exists(inifile))
            {
                normeto.opti.utilities.Logger.Write("Using information from same directory " + inifile, true);
            }
            else
            {
                normeto.opti.utilities.Logger.Write("Current directory is " + Directory.GetCurrentDirectory());
                inifile = Directory.GetCurrentDirectory() + "\\insight.ini";
                if (System.IO.File.Exists(inifile))
                {
                    normeto.opti.utilities.Logger.Write("Using information from current directory " + inifile, true);
                }
                else
                {
                    normeto.opti.utilities.Logger.Write("Did not find " + inifile);
                    string systemRoot = Environment.SystemDirectory;
                    inifile = systemRoot + "\\insight.ini";
                    if (!System.IO.File.Exists(inifile))
                    {
                        normeto.opti.utilities.Logger.Write("Did not find " + inifile);
                        inifile = @"c:\Program Files\GarteLix\insight.ini";
                        if (!System.IO.File.Exists(inifile))
                        {
                            normeto.opti.utilities.Logger.Write("Did not find " + inifile);
                            inifile = @"c:\Program Files (x86)\GarteLix\insight.ini";
                            if (!System.IO.File.Exists(inifile))
                            {
                                normeto.opti.utilities.Logger.Write("Did not find " + inifile);
                                // None of the locations had the file. The user is told, and an
                                // empty insight.ini is created in the current directory so that
                                // later INI reads point at an existing file.
                                inifile = Directory.GetCurrentDirectory() + "\\insight.ini";
                                normeto.opti.utilities.Logger.MessageBoxShow("Server Not Found.", "Missing INI File");
                                System.IO.File.Create(inifile);
                            }
                            else
                                normeto.opti.utilities.Logger.Write("Using information from " + inifile, true);
                        }
                        else
                            normeto.opti.utilities.Logger.Write("Using information from " + inifile, true);
                    }
                    else
                        normeto.opti.utilities.Logger.Write("Using information from " + inifile, true);
                }
            }

            // Both locations are checked, and the current-directory check runs second. If
            // dbinfo.ini exists in both places, the current-directory copy is used.
            String dbStoredLocation = asm_location + "\\dbinfo.ini";
            if (System.IO.File.Exists(dbStoredLocation))
            {
                dbinfofile = asm_location + "\\dbinfo.ini";
            }

            dbStoredLocation = Directory.GetCurrentDirectory() + "\\dbinfo.ini";
            if (System.IO.File.Exists(dbStoredLocation))
            {
                dbinfofile = Directory.GetCurrentDirectory() + "\\dbinfo.ini";
            }

            // With a dbinfo.ini, its DBInfo_* keys can override the arguments; without one, the
            // DB_* keys of the main INI can. A missing or empty value keeps the caller's argument.
            // For example, an empty DBInfo_Port leaves the Port parameter unchanged.
            if (!string.IsNullOrEmpty(dbinfofile))
            {
                normeto.opti.utilities.Logger.Write("Using database information from " + dbinfofile, true);
                string uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DBInfo_User, null, dbinfofile);
                if (uid != null && !uid.Equals(""))
                    UserID = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DBInfo_Password, null, dbinfofile);
                if (uid != null && !uid.Equals(""))
                    Password = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DBInfo_DataBase, null, dbinfofile);
                if (uid != null && !uid.Equals(""))
                    Database = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DBInfo_Port, null, dbinfofile);
                if (uid != null && !uid.Equals(""))
                    Port = uid;
            }
            else
            {
                string uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DB_User, null);
                if (uid != null && !uid.Equals(""))
                    UserID = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DB_Password, null);
                if (uid != null && !uid.Equals(""))
                    Password = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DB_DataBase, null);
                if (uid != null && !uid.Equals(""))
                    Database = uid;

                uid = IniSettings.GetIniValue<String>(IniSettings.Settings.DB_Port, null);
                if (uid != null && !uid.Equals(""))
                    Port = uid;
            }
            DBLOG = IniSettings.GetIniValue<Boolean>(IniSettings.Settings.Log_Database);
            DBLOG_MORE = IniSettings.GetIniValue<Boolean>(IniSettings.Settings.Log_DataBase_More);
            DBLOG_TIME = IniSettings.GetIniValue<Boolean>(IniSettings.Settings.Log_Database_QueryTime);
            normeto.opti.utilities.Logger.Write("DBLOG=" + DBLOG.ToString(), true);
            normeto.opti.utilities.Logger.Write("DBLOG_MORE=" + DBLOG_MORE.ToString(), true);
            normeto.opti.utilities.Logger.Write("DBLOG_TIME=" + DBLOG_TIME.ToString(), true);
            // VSP request logging is switched on or off from the INI, and its files go under
            // rootDir.
            NORMETO.VSP.RequestMessage.logTransactions = IniSettings.GetIniValue<bool>(IniSettings.Settings.VSP_Log);
            NORMETO.VSP.RequestMessage.logDirectory = NORMETOAdmin.rootDir;
            // The dataSource field, returned by the DataSource property, is assigned only on this
            // path, where the value comes from the DB_Source key.
            if (DataSource == null)
            {
                normeto.opti.utilities.Logger.Write("DataSource missing. Looking in " + inifile, true);
                DataSource = IniSettings.GetIniValue<String>(IniSettings.Settings.DB_Source, null);
                if (DataSource != null)
                    normeto.opti.utilities.Logger.Write("DataSource found in " + inifile, true);
                dataSource = DataSource;
            }
            // Still no data source. The user sees a message, but the constructor throws only in an
            // interactive session whose application source type matches the listed one. Otherwise
            // construction goes on without creating a DataBean.
            if (DataSource == null)
            {
                normeto.opti.utilities.Logger.MessageBoxShow("Unable to Connect to Database... Make sure the server is on and/or try changing the server configuration", "Unable to Connect to Database");
                if (Environment.UserInteractive && normeto.opti.utilities.RensaFen.getAppInfo().AppSourceType.Equals(normeto.opti.utilities.RensaFen.ApplicationSourceType.GarteLix))
                    throw new System.ApplicationException("Unable to Connect to Database... Make sure the server is on and/or try changing the server configuration");
            }
            else
            {
              
                // DataBean reports success through the out conn flag. Only for the one listed
                // application does a failure prompt Retry/Cancel: Retry builds a new DataBean, and
                // Cancel ends the process. Any other application leaves the loop after the first
                // failure.
                bool conn = false;
                do
                {
                    Data = new DataBean(this, DataSource, Database, UserID, Password, Port, out conn);
                    if (!conn && normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.GarteLix))
                    {
                        if (DialogResult.Cancel.Equals(normeto.opti.utilities.Logger.MessageBoxShow("Unable to Access Database...", "Verify Internet Connection and DataBase are active", System.Windows.Forms.MessageBoxButtons.RetryCancel)))
                        {
                            Environment.Exit(0);
                            Process.GetCurrentProcess().Kill();
                        }
                    }
                    else
                        break;
                } while (!conn);
                // After an unprompted failure, this returns with started still false. noSync, the
                // per-user INI file and debug mode are never set up in that case.
                if (!conn)
                    return;
                started = true;

                // The host identity is the machine name plus the user name, joined by an
                // underscore.
                hostname = Environment.MachineName + "_" + Environment.UserName;

                try
                {
                    // When more than one process with that name runs, an instance suffix is
                    // appended. If getMaxInstance returns 1, the process count is used instead.
                    // For example, three processes and a result of 1 give hostname "PC_user-4"; a
                    // result of 2 gives "PC_user-3".
                    System.Diagnostics.Process[] processes = Process.GetProcessesByName("Crystal");
                    if (processes.Length > 1)
                    {
                        int i = Data.getMaxInstance(hostname);
                        if (i == 1) //couldn't find any previous instances. 
                        {
                            i = processes.Length;
                        }
                        hostname = hostname + "-" + (i + 1);
                    }
                }
                catch (Exception exc)
                {
                    // If the process list cannot be read, hostname stays without a suffix and the
                    // user is warned.
                    normeto.opti.utilities.Logger.WriteError(exc);
                    normeto.opti.utilities.Logger.MessageBoxShow("Unable to verify system processes running.  You will be unable to run more than 1 instance of GarteLix on this computer.", "Error");
                }
            }
            noSync = IniSettings.GetIniValue<Boolean>(IniSettings.Settings.No_Syncing_with_DB_Clock);

            String mistring = rootDir + "\\insight-" + System.Security.Principal.WindowsIdentity.GetCurrent().Name.Split(new char[] { '\\' },
                           StringSplitOptions.RemoveEmptyEntries).Last() + ".ini";

            // When a per-user file exists, maininifile keeps the shared path and inifile switches
            // to the per-user file. The inifile setter writes Utilities.inifile, so the switch
            // applies process-wide before the logger loads it.
            if (System.IO.File.Exists(mistring))
            {
                maininifile = inifile;
                inifile = mistring;
            }
            normeto.opti.utilities.Logger.LoadIniFile(inifile);


            // Runs last, so getDebugVal reads the INI file chosen just above.
            _debugMode = getDebugVal() > 0;
        }
        /// <summary>
        /// Passes null for DataSource, mpversion and Port. The null DataSource makes the main
        /// constructor read DB_Source from the INI.
        /// </summary>
        public NORMETOAdmin(string Database, string UserID, string Password, EventHandler eh)
           : this(Database, UserID, Password, null, null, null, eh)
        { }
        /// <summary>
        /// Same as the four-argument form, with no user-set event handler.
        /// </summary>
        public NORMETOAdmin(string Database, string UserID, string Password)
            : this(Database, UserID, Password, null as EventHandler)
        {

        }

        /// <summary>
        /// The setter marks the cache as loaded, so the getter never queries when a value was
        /// assigned first. The getter loads once from Data.getLocs(false). A non-empty array is
        /// passed through NORMETOArray.getNew before it is returned.
        /// </summary>
        public NORMETOLocation[] locs
        {
            set
            {
                lock (locs_lockObj)
                {
                    locs_ = value;
                    locs_isInit = true;
                }
            }
            get
            {
                lock (locs_lockObj)
                {
                    if (!locs_isInit)
                    {
                        if (locs_ == null)
                        {
                            locs_ = Data.getLocs(false);
                            // No locations exist yet. A "Primary Location" is created and locs_ is
                            // cleared, so this call returns null, as do later calls until the
                            // setter assigns a value.
                            if (locs_.Length == 0)
                            {
                                createLocation("Primary Location");
                                locs_ = null;
                            }
                        }
                        locs_isInit = true;
                    }
                    if (locs_ == null)
                        return null;
                    if (locs_.Length == 0)
                        return new NORMETOLocation[] { };
                    return normeto.opti.utilities.NORMETOArray.getNew<NORMETOLocation>(locs_);
                }
            }
        }


        #region Window manipulation
        /// <summary>
        /// Finds a top-level window by class name and returns silently when there is none.
        /// WINDOWPLACEMENT.length must hold the struct size before GetWindowPlacement is called, as
        /// Win32 requires. The current placement is read so that only showCmd changes when it is
        /// written back.
        /// </summary>
        public void windowMaximize(string classname)
        {
            IntPtr hWnd = FindWindow(classname, null);

            if (hWnd.ToInt32() == 0)
            {
                return;
            }

            WINDOWPLACEMENT place = new WINDOWPLACEMENT();
            place.length = System.Runtime.InteropServices.Marshal.SizeOf(place);
            GetWindowPlacement(hWnd, ref place);

            place.showCmd = SW_SHOWMAXIMIZED;
            SetWindowPlacement(hWnd, ref place);
        }
        #endregion


        /// <summary>
        /// Null means not loaded yet. The first get reads multiLocation from getComp(). The setter
        /// only changes this cached value, and setting it stops the company from being read.
        /// </summary>
        public bool multiLocation
        {
            get
            {
                if (_multiloc == null)
                    _multiloc = getComp().multiLocation;
                return _multiloc.Value;
            }
            set { _multiloc = value; }
        }


        #region Global User Search Methods



        public Employee currentEmp
        {
            get { return currentEmp2; }
            // Every assignment, including null, is logged twice with the caller's type and method:
            // once to NORMETOLog and once as a TempLog entry. A null value is written as "null"
            // instead of the employee id and name.
            set
            {
                currentEmp2 = value;
                StringBuilder sb = new StringBuilder();
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true));
                sb.Append("currentEmp set to " + (value != null ? (value.empid + " - " + value.getProName()) : "null"));
                normeto.opti.utilities.NORMETOLog.printToLog(sb.ToString());
                sb = new StringBuilder();
                sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true));
                sb.Append("currentEmp set to " + (value != null ? (value.empid + " - " + value.getProName()) : "null"));
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), sb.ToString()));
            }
        }
        public string DataSource
        {
            get { return dataSource; }
        }
        /// <summary>
        /// The connection is created lazily. When data is null, initNORMETOAdmin builds a new
        /// NORMETOAdmin, whose constructor points Admin at itself. initWithDb then runs on that
        /// Admin after the lock is released. If the application is ending, init can come back false
        /// with no exception, and null is returned.
        /// </summary>
        private DataBean Data
        {
            get
            {
                bool init = false;
                lock (dataLockObj)
                {
                    // Only a call that finds data null inside the lock runs initNORMETOAdmin. An
                    // exception handed back through ex is thrown from here, still inside the lock.
                    if (data == null)
                    {
                    
                        Exception ex = null;
                        init = initNORMETOAdmin(out ex);
                        if (ex != null)
                            throw ex;
                    }
                }
                // init is false whenever data was already set, so initWithDb runs only on a call
                // that went through initNORMETOAdmin.
                if (init)
                    Admin.initWithDb();
               
             
                return data;
            }
            set
            {
                lock (dataLockObj)
                {
                    data = value;
                }
            }
        }


        /// <summary>
        /// Write-only public counterpart of the private Data setter. It takes the same lock,
        /// letting outside code replace the connection.
        /// </summary>
        public DataBean Data2
        {
            set
            {
                lock (dataLockObj)
                {
                    data = value;
                }
            }
        }

        /// <summary>
        /// Forwards to Utilities.inifile, so every assignment in the constructor changes the path
        /// that Utilities code sees as well.
        /// </summary>
        public static string inifile
        {
            get { return normeto.opti.utilities.Utilities.inifile; }
            set { normeto.opti.utilities.Utilities.inifile = value; }
        }





        #region Vendor Info
        /// <summary>
        /// The lookup key matches an entry added to dic in the static constructor.
        /// </summary>
        public string vendorID
        {
            get { return getCrystalIPv6("vendorID"); }
        }

        public string vendorPass
        {
            get { return getCrystalIPv6("vendorPass"); }
        }
        #endregion Vendor Info

        /// <summary>
        /// Computed once from two sources: the schedule page XML and this station's INI. It is true
        /// only when neither "useOldScheduler" nor "useOldSched" is set. The setter changes only
        /// the cached value.
        /// </summary>
        public bool UseWpfScheduler
        {
            get
            {
                if (!useWpfScheduler.HasValue)
                {
                    string xmlString = Admin.readSchedPageDefs();
                    // The schedule page's toggle keeps this station's choice under "useOldSched".
                    useWpfScheduler = !CNIcomponent.getBoolFromXML(xmlString, "useOldScheduler") && !getBoolIniVal("useOldSched");
                }
                return useWpfScheduler.Value;
            }
            set { useWpfScheduler = value; }
        }


        #region getting security and internet access info

        /// <summary>
        /// Static lazy check: the first call runs the availability test under lockhia, and later
        /// calls return the cached result.
        /// </summary>
        static public bool HasInternetAccess
        {
            get
            {
                if (!hasInternetAccess.HasValue)
                {
                    if (lockhia == null)
                        lockhia = new Object();
                    lock (lockhia)
                    {
                        if (!hasInternetAccess.HasValue)
                            hasInternetAccess = InternetAvailability.IsInternetAvailable();
                    }
                    lockhia = null;
                }
                return hasInternetAccess.Value;
            }
        }


        /// <summary>
        /// Public read of the private security_access property, which loads the value from the
        /// company record on first use.
        /// </summary>
        public int getSecurityAccess()
        {
            return security_access;
        }
        #endregion getting security and internet access info

        #region Outputting Time
        /// <summary>
        /// Logs desc with the time since the previous call. For example, calls at 10:00:00.000 and
        /// 10:00:01.500 prefix the second line with "[1.5] ". The format "hh" is a 12-hour clock,
        /// and the text goes to both the console and the log.
        /// </summary>
        public void outPutTime(String desc)
        {
            String timediff = "";
            if (!last_time.Equals(DateTime.MinValue))
            {
                timediff = "[" + DateTime.Now.Subtract(last_time).TotalSeconds.ToString() + "] ";
            }
            last_time = DateTime.Now;
            Console.WriteLine("Time: " + last_time.ToString("hh:mm:ss.fff") + " " + desc);
            normeto.opti.utilities.Logger.Write(timediff + "Time: " + last_time.ToString("hh:mm:ss.fff") + " " + desc);
        }
        #endregion


        /// <summary>
        /// Raises reloadEH with null arguments and does nothing when no handler is attached. The
        /// overload below passes the mwtype as the sender argument instead.
        /// </summary>
        public void reloadMP()
        {
            if (reloadEH != null)
                reloadEH(null, null);
        }
        public void reloadMP(normeto.opti.utilities.Utilities.mwtype mwtype)
        {
            if (reloadEH != null)
                reloadEH(mwtype, null);
        }

        /// <summary>
        /// Double-checked load: the flag is tested outside and again inside the lock. The flag is
        /// set even when getCompany returns null, so the default value of security_access_ is kept
        /// and the company is not asked again.
        /// </summary>
        private int security_access
        {
            get
            {
                if (!security_access_isInit)
                {
                    lock (security_access_lockObj)
                    {
                        if (!security_access_isInit)
                        {
                            Company comp = Admin.AppDataCont.getCompany(false, false);
                            if (comp != null)
                                security_access_ = comp.security_access;
                            security_access_isInit = true;
                        }
                    }
                }
                return security_access_;
            }
        }

        /// <summary>
        /// Same double-checked pattern as security_access. A null company leaves emergency_access_
        /// at its default without retrying.
        /// </summary>
        public bool emergency_access
        {
            get
            {
                if (!emergency_access_isInit)
                {
                    lock (emergency_access_lockObj)
                    {
                        if (!emergency_access_isInit)
                        {
                            Company comp = Admin.AppDataCont.getCompany(false, false);
                            if (comp != null)
                                emergency_access_ = comp.emergencyAccess;
                            emergency_access_isInit = true;
                        }
                    }
                }
                return emergency_access_;
            }
        }

        /// <summary>
        /// Read once from the database: Data.getINIdata(99) supplies an XML string, and its "a"
        /// flag is parsed as a boolean.
        /// </summary>
        private bool autoSyncAllscripts
        {
            get
            {
                if (!autoSyncAllscripts_isInit)
                {
                    lock (autoSyncAllscripts_lockObj)
                    {
                        if (!autoSyncAllscripts_isInit)
                        {
                            autoSyncAllscripts_ = CNIcomponent.getBoolFromXML(Data.getINIdata(99), "a");
                            autoSyncAllscripts_isInit = true;
                        }
                    }
                }
                return autoSyncAllscripts_;
            }
        }

        /// <summary>
        /// Retries building an admin until one connects or the application is ending. An
        /// InvalidOperationException whose message contains "Connection" (case-sensitive) is always
        /// retried after a second. Other exceptions are retried only for services and the listed
        /// background applications; any other application stops with ex set and returns false. If
        /// the application ends after a retried failure, ex holds that exception, which the Data
        /// getter then throws.
        /// </summary>
        public static bool initNORMETOAdmin(out Exception ex)
        {
            ex = null;
            NORMETOAdmin admin;
            bool conn = false;
            //while loop for dropped SQL servers 
            while (!normeto.opti.utilities.RensaFen.ApplicationEnding)
            {
                try
                {

                    // The object is not used through a local. Its constructor points Admin at it,
                    // and callers reach it that way.
                    admin = new NORMETOAdmin(NORMETOAdmin.Database, NORMETOAdmin.RALNEDORUserID, NORMETOAdmin.RALNEDORPassword);

                    conn = true;
                    break;
                }
                catch (InvalidOperationException ioe)
                {
                    if (ioe.Message.Contains("Connection"))
                    {
                        normeto.opti.utilities.NORMETOLog.printToLog("getNORMETOAdmin:InvalidOperationException" + ioe.Message.ToString());
                        System.Threading.Thread.Sleep(1000); continue;
                    }
                    else
                    {
                        normeto.opti.utilities.NORMETOLog.printToLog("getNORMETOAdmin: " + ioe.Message.ToString());

                        ex = ioe;

                        if (normeto.opti.utilities.RensaFen.getAppInfo().WindowsApplicationTypeProp.Equals(normeto.opti.utilities.RensaFen.WindowsApplicationType.Service) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.DrWorksHL7) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.HL7Client) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.EventReceiver) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.EventsScheduler) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.ANSIBridge) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.HL7Listener) ||
                            normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.ReportScheduler)) // Try part 2...
                        {
                            System.Threading.Thread.Sleep(1000);
                            continue;
                        }
                        conn = false;

                        break;
                    }
                }
                catch (Exception se)
                {
                    normeto.opti.utilities.NORMETOLog.printToLog("getNORMETOAdmin: " + se.Message.ToString());
                    ex = se;
                    if (normeto.opti.utilities.RensaFen.getAppInfo().WindowsApplicationTypeProp.Equals(normeto.opti.utilities.RensaFen.WindowsApplicationType.Service) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.DrWorksHL7) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.HL7Client) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.EventReceiver) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.EventsScheduler) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.ANSIBridge) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.HL7Listener) ||
                        normeto.opti.utilities.RensaFen.getAppInfo().ApplicationProp.Equals(normeto.opti.utilities.RensaFen.Application.ReportScheduler)) // Try part 2...
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    conn = false;
                    break;
                }
            }

            return conn;
        }

        #endregion
        /// <summary>
        /// Holds lists keyed by an int id. The lock object declared with it guards access.
        /// </summary>
        private readonly object current_EHRFiles_lockObj = new object();
        Dictionary<int, List<File>> current_EHRFiles = new Dictionary<int, List<File>>();

        private readonly Object patActiveAcctidSortedList_lockObj = new Object();
        private readonly Object patInactiveAcctidSortedList_lockObj = new Object();

        bool storeMedRecsinXML = true;
    }
}
