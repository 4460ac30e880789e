/*
 * Holds the process-wide settings for this application family and coordinates its startup and
 * shutdown. Static fields give install folders, service names and version strings. ApplicationInfo
 * records which program is running and its database and HIE settings, set by setAppInfo or built
 * as a GarteLix default by getAppInfo. setAppInfo is the startup call: it records the main thread,
 * installs the exception, runtime-policy and assembly-resolve hooks, and routes the exit events to
 * this_ApplicationExiting. That handler runs once, raises the ending flag and wait handle, calls
 * the app-task callbacks, then the thread-pool callbacks, and stops the logger last. The remaining
 * members detect whether code is running inside a designer.
 */
using System;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using VelteRix;
using System.Diagnostics;

namespace normeto.opti.utilities
{
    public class RensaFen
    {
        /// <summary>
        /// setAppInfo subscribes the shutdown routine here, so Raise_ApplicationExiting starts the
        /// same sequence as a real exit.
        /// </summary>
        public static event EventHandler<EventArgs>	ApplicationExiting;

        public static string serviceInstallPath1 = "Program Files";
        /// <summary>
        /// Built once when the class is initialised, as "Program Files\GarteLix Services"; changing
        /// serviceInstallPath1 afterwards does not update it.
        /// </summary>
        public static string serviceInstallFullPath = serviceInstallPath1 + @"\GarteLix Services";
        public static string ralnedorDeploymentDirectoryName = "RalnedorDeployment";
        public static string garteLixUpdateDirectoryName = "GarteLix";
        /// <summary>
        /// Each version has a string form and a number form, as with "154.0" and 154 here; nothing
        /// derives one from the other, so they must be changed together.
        /// </summary>
        public static string garteLixVersion = "154.0";
        public static long garteLixVersionNumber = 154;
        public static string quickBooksOnlineInstallDirectoryName = "QuickBooks";
        public static string quickBooksOnlineInstallExeFileName = "QuickBooksOnline";
        public static string quickBooksOnlineVersion = "1";
        public static long quickBooksOnlineVersionNumber = 1;
        public static string garteLixVersionStr_installer = "6.0";
        public static string hl7LocalServiceInstallDirectoryName = "RalnedorHl7LocalService";
        public static string hl7LocalServiceExeFileName = "LocalService";
        public static string hl7LocalServiceName = "RalnedorLocalHl7Service";
        public static string hl7LocalServiceVersion = "167.0";
        public static long hl7LocalServiceVersionNumber = 167;
        public static string updaterServiceInstallDirectoryName = "RalnedorUpdaterService";
        public static string updaterServiceExeFileName = "UpdaterService";
        public static string updaterServiceName = "RalnedorUpdaterService";
        public static string updaterServiceVersion = "20.0";
        public static long updaterServiceVersionNumber = 20;
        public static string monitorServiceInstallDirectoryName = "RalnedorMonitorService";
        public static string monitorServiceExeFileName = "ServiceMonitor";
        public static string monitorServiceName = "RalnedorServiceMonitor";
        public static string monitorServiceVersion = "1.0";
        public static long monitorServiceVersionNumber = 1;
        public static string installerVersion = "1.0";
        public static long installerVersionNumber = 1;
        public static string insightIniFileName = "insight.ini";
        public static string dbinfoIniFileName = "dbinfo.ini";
        public static string ralnedorDeploymentFileName = "RalnedorDeployment.zip";
        public static string ralnedorDeploymentFileName2 = "RalnedorDeployment.txt";
        public static string eppointmentServiceName = "CrystalEppointmentSync";

        /// <summary>
        /// Becomes true only inside this_ApplicationExiting and is never reset, so long-running
        /// loops can poll ApplicationEnding to stop.
        /// </summary>
        private static bool applicationEnding = false;
        public static bool ApplicationEnding
        {
            get
            {
                return applicationEnding;
            }
        }

        /// <summary>
        /// Manual-reset and initially unsignalled; it is set at exit and never reset here, so
        /// threads waiting on it wake together and any later wait returns at once.
        /// </summary>
        private static ManualResetEvent applicationEnding_waitHandle = new ManualResetEvent(false);
        public static ManualResetEvent ApplicationEnding_waitHandle
        {
            get
            {
                return applicationEnding_waitHandle;
            }
        }

        private static bool appInfo_isInit = false;
        private static readonly object appInfo_lockObj = new object();
        private static ApplicationInfo appInfo = null;
        /// <summary>
        /// If setAppInfo has not run, the first call builds a default GarteLix application
        /// description. Once initialised, the flag skips the lock. If setAppInfo ran first, appInfo
        /// is already non-null and the default is not built.
        /// </summary>
        public static ApplicationInfo getAppInfo()
        {
            if(!appInfo_isInit)
            {
                lock(appInfo_lockObj)
                {
                    if(appInfo == null)
                    {
                        // The default has no service name or version, uses Release, Local and
                        // Production, and sets all three web-database flags to true.
                        appInfo = new ApplicationInfo(Application.GarteLix, ApplicationSourceType.GarteLix, WindowsApplicationType.Application, null, null, null, WebDatabaseConfig.Release, DatabaseLocation.Local, HieMode.Production, true, true, true, null);
                    }
                    appInfo_isInit = true;
                }
            }
            return appInfo;
        }

        /// <summary>
        /// Callbacks to run at exit, held as target and method pairs instead of delegates; every
        /// app-task callback runs before any thread-pool callback.
        /// </summary>
        public static ApplicationExiting_Action_WeakDelegateCollection applicationExiting_action_appTasks = new ApplicationExiting_Action_WeakDelegateCollection();
        public static ApplicationExiting_Action_WeakDelegateCollection applicationExiting_action_threadPools = new ApplicationExiting_Action_WeakDelegateCollection();
        /// <summary>
        /// Up to four events lead to the same handler (ApplicationExiting,
        /// Application.ApplicationExit, ProcessExit and, if enabled, DomainUnload); this flag lets
        /// only the first run the shutdown.
        /// </summary>
        public static bool this_ApplicationExiting_started = false;

        /// <summary>
        /// Must be called on the main thread, because that thread's id is stored as the main
        /// thread. Each call adds further exit subscriptions, but the started flag keeps shutdown
        /// to one run. A call after getAppInfo has built the default replaces it, since getAppInfo
        /// returns the field on each read.
        /// </summary>
        public static void setAppInfo(Application app, ApplicationSourceType appSourceType, WindowsApplicationType winAppType, string serviceName, string version = null, long? versionNumber = null, WebDatabaseConfig config = WebDatabaseConfig.Release, DatabaseLocation dbLoc = DatabaseLocation.Local, HieMode hieMode = HieMode.Production, bool useCbeanForWebDb = true, bool useHieWebDatabase_hl7Tables = true, bool useHieWebDatabase_autoUpdateTables = true, int? localWebDb = null)
        {
            BasicUtilities.mainThreadId = Thread.CurrentThread.ManagedThreadId;
            GlobalExceptionHandling.Set();
            RuntimePolicyHelper.Set();
            AssemblyResolver.SetEvent();
            ApplicationExiting += this_ApplicationExiting;
            System.Windows.Forms.Application.ApplicationExit += this_ApplicationExiting;
            Set_CurrentDomain_ProcessExit_EventHandler();
            // Uses the same lock as getAppInfo, so a reader never sees a half-built default
            // replace this value.
            lock(appInfo_lockObj)
            {
                appInfo = new ApplicationInfo(app, appSourceType, winAppType, serviceName, version, versionNumber, config, dbLoc, hieMode, useCbeanForWebDb, useHieWebDatabase_hl7Tables, useHieWebDatabase_autoUpdateTables, localWebDb);
            }
        }

        /// <summary>
        /// Null until IsControlDesignerHosted runs with setStatic; after that the cached answer
        /// wins in that method.
        /// </summary>
        private static Nullable<bool> designMode;
        /// <summary>
        /// True under the design-time license mode, a cached true, or a process named devenv; a
        /// cached false does not force false when the other tests pass.
        /// </summary>
        public static bool DesignMode()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || (designMode.HasValue && designMode.Value) || Process.GetCurrentProcess().ProcessName == "devenv")
                return true;
            return false;
        }

        /// <summary>
        /// Walks up the Parent chain: the control counts as designer-hosted if its own site or any
        /// ancestor's site reports design mode, and reaching a null parent gives false. For
        /// example, a control with no site whose parent's site reports design mode returns true,
        /// and with setStatic that true is cached. Once anything is cached, later calls return it
        /// without looking at ctrl.
        /// </summary>
        public static bool IsControlDesignerHosted(Control ctrl, bool setStatic)
        {
            if (designMode.HasValue)
                return designMode.Value;
            if (ctrl != null)
            {
                if (ctrl.Site != null)
                {
                    if (ctrl.Site.DesignMode == true)
                    {
                        if (setStatic) designMode = true;
                        return true;
                    }
                    else
                    {
                        if (IsControlDesignerHosted(ctrl.Parent, setStatic))
                        {
                            if(setStatic) designMode = true;
                            return true;
                        }
                        else
                        {
                            if(setStatic) designMode = false;
                            return false;
                        }
                    }
                }
                else
                {
                    if (IsControlDesignerHosted(ctrl.Parent, setStatic))
                    {
                        if(setStatic) designMode = true;
                        return true;
                    }
                    else
                    {
                        if(setStatic) designMode = false;
                        return false;
                    }
                }
            }
            if(setStatic) designMode = false;
            return false;
        }

        /// <summary>
        /// The first group of values is fixed at construction, and only Hl7SyncDebug can change
        /// afterwards. The three-argument constructor leaves the others at their defaults: GarteLix
        /// source, null version, ExclusiveLocalSimulation and Testing (the first values of their
        /// enums), Local, useCbeanForWebDb true and both HIE table flags false.
        /// </summary>
        public class ApplicationInfo
        {
            protected Application app;
            public Application ApplicationProp
            {
                get
                {
                    return app;
                }
            }

            protected ApplicationSourceType appSourceType;
            public ApplicationSourceType AppSourceType
            {
                get
                {
                    return appSourceType;
                }
            }

            protected WindowsApplicationType winAppType;
            public WindowsApplicationType WindowsApplicationTypeProp
            {
                get
                {
                    return winAppType;
                }
            }

            protected string version;
            public string Version
            {
                get
                {
                    return version;
                }
            }

            protected long? versionNumber;
            public long? VersionNumber
            {
                get
                {
                    return versionNumber;
                }
            }

            protected WebDatabaseConfig config;
            public WebDatabaseConfig Config
            {
                get
                {
                    return config;
                }
            }

            protected DatabaseLocation dbLoc;
            public DatabaseLocation DbLoc
            {
                get
                {
                    return dbLoc;
                }
            }

            protected HieMode hieMode;
            public HieMode HieModeProp
            {
                get
                {
                    return hieMode;
                }
            }
            protected bool useCbeanForWebDb = true;
            public bool UseCbeanForWebDb
            {
                get
                {
                    return useCbeanForWebDb;
                }
            }
            protected bool useHieWebDatabase_hl7Tables = false;
            public bool UseHieWebDatabase_hl7Tables
            {
                get
                {
                    return useHieWebDatabase_hl7Tables;
                }
            }
            protected bool useHieWebDatabase_autoUpdateTables = false;
            public bool UseHieWebDatabase_autoUpdateTables
            {
                get
                {
                    return useHieWebDatabase_autoUpdateTables;
                }
            }
            protected int? localWebDb;
            public int? LocalWebDb
            {
                get
                {
                    return localWebDb;
                }
            }
            protected string serviceName;
            public string ServiceName
            {
                get
                {
                    return serviceName;
                }
            }
            /// <summary>
            /// No constructor sets this, so it starts false until assigned.
            /// </summary>
            protected bool hl7SyncDebug;
            public bool Hl7SyncDebug
            {
                get
                {
                    return hl7SyncDebug;
                }
                set
                {
                    hl7SyncDebug = value;
                }
            }
            public ApplicationInfo(Application app, WindowsApplicationType winAppType, string serviceName)
            {
                this.app = app;
                this.winAppType = winAppType;
                this.serviceName = serviceName;
            }
            /// <summary>
            /// Chains to the short constructor, then overwrites every field initializer default
            /// with the arguments given.
            /// </summary>
            public ApplicationInfo(Application app, ApplicationSourceType appSourceType, WindowsApplicationType winAppType, string serviceName, string version, long? versionNumber, WebDatabaseConfig config, DatabaseLocation dbLoc, HieMode hieMode, bool useCbeanForWebDb, bool useHieWebDatabase_hl7Tables, bool useHieWebDatabase_autoUpdateTables, int? localWebDb) : this(app, winAppType, serviceName)
            {
                this.appSourceType = appSourceType;
                this.version = version;
                this.versionNumber = versionNumber;
                this.config = config;
                this.dbLoc = dbLoc;
                this.hieMode = hieMode;
                this.useCbeanForWebDb = useCbeanForWebDb;
                this.useHieWebDatabase_hl7Tables = useHieWebDatabase_hl7Tables;
                this.useHieWebDatabase_autoUpdateTables = useHieWebDatabase_autoUpdateTables;
                this.localWebDb = localWebDb;

            }
        }
        /// <summary>
        /// Description holds display text that sometimes differs from the member name, for example
        /// Api is "API" and NORMETO_CoreData_DB is "CoreData_DB". The underlying numbers follow
        /// declaration order, so inserting a member renumbers every member after it.
        /// </summary>
        public enum Application
        {
            [Description("GarteLix")]
            GarteLix,
            [Description("API")]
            Api,
            [Description("Hl7LocalService")]
            Hl7LocalService,
            [Description("Hl7RemoteService")]
            HL7RemoteService,
            [Description("Hl7RemoteTestingService")]
            HL7RemoteTestingService,
            [Description("UpdaterService")]
            UpdaterService,
            [Description("MonitorService")]
            MonitorService,
            [Description("UpdaterUtility")]
            UpdaterUtility,
            [Description("Installer")]
            Installer,
            [Description("Hl7RemoteService-old")]
            HL7RemoteServiceOld,
            [Description("Util4")]
            Util4,
            [Description("QuickBooksOnline")]
            QuickBooksOnline,
            [Description("Tsys_MakePayment")]
            Tsys_MakePayment,
            [Description("EppointmentService")]
            EppointmentService,
            [Description("Hl7Listener_RemoteTester")]
            Hl7Listener_RemoteTester,
            [Description("None")]
            None,
            [Description("PatientPortal")]
            PatientPortal,
            [Description("DrWorksHL7")]
            DrWorksHL7,
            [Description("HL7Client")]
            HL7Client,
            [Description("EventReceiver")]
            EventReceiver,
            [Description("EventsScheduler")]
            EventsScheduler,
            [Description("ANSIBridge")]
            ANSIBridge,
            [Description("HL7Listener")]
            HL7Listener,
            [Description("ReportScheduler")]
            ReportScheduler,
            [Description("CoreData_DB")]
            NORMETO_CoreData_DB,
            [Description("WebData")]
            NORMETO_WebData,
            [Description("ConnectionManager")]
            ConnectionManager,
            [Description("MedRec")]
            MedRec,
            [Description("SchemaBuilder")]
            SCHEMA_BUILDER,
            [Description("GP_MD")]
            GP_MD,
            [Description("PMRFE")]
            PMRFE,
            [Description("PMRSE")]
            PMRSE,
            [Description("fs")]
            fs
        }
        public enum ServiceType
        {
            Hl7,
            ServiceMonitor,
            Updater
        }
        public enum ApplicationSourceType
        {
            [Description("GarteLix")]
            GarteLix,
            [Description("API")]
            API,
            [Description("Hl7Service")]
            Hl7Service,
            [Description("UpdaterService")]
            UpdaterService,
            [Description("MonitorService")]
            MonitorService,
            [Description("UpdaterUtility")]
            UpdaterUtility,
            [Description("Installer")]
            Installer,
            [Description("Util4")]
            Util4,
            [Description("QuickBooksOnline")]
            QuickBooksOnline,
            [Description("Tsys_MakePayment")]
            Tsys_MakePayment,
            [Description("EppointmentService")]
            EppointmentService,
            [Description("Hl7Listener_RemoteTester")]
            Hl7Listener_RemoteTester,
            [Description("IDE")]
            IDE,
            [Description("Unknown")]
            UNKNOWN,
            [Description("CodeRED")]
            CodeRED
        }
        public enum WebDatabaseConfig
        {
            ExclusiveLocalSimulation,
            Release
        }
        public enum DatabaseLocation
        {
            Local,
            Web
        }
        public enum WindowsApplicationType
        {
            Application,
            Service
        }
        public enum HieMode
        {
            [Description("HIE_Testing")]
            Testing,
            [Description("HIE_Production")]
            Production
        }
        /// <summary>
        /// Has the same shape as EventHandler, so the exit handlers can be stored in these
        /// collections.
        /// </summary>
        public delegate void ApplicationExiting_Action(object sender, EventArgs e);
        public class ApplicationExiting_Action_WeakDelegateCollection : WeakDelegateCollection, IDisposable
        {
            public ApplicationExiting_Action_WeakDelegateCollection() : base() { }
            /// <summary>
            /// A null subscriber is ignored. Otherwise the target, which is null for a static
            /// method, and the method are stored apart, and the entry is appended under the base
            /// class's lockObj.
            /// </summary>
            public void Add(ApplicationExiting_Action subscriber)
            {
                if (subscriber == null) return;

                WeakDelegate wD = new WeakDelegate();
                wD.target = subscriber.Target;
                wD.method = subscriber.Method;
                lock (lockObj)
                {
                    list.Add(wD);
                }
            }
        }
        /// <summary>
        /// Called only from setAppInfo, so ProcessExit also starts the shutdown routine.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        private static void Set_CurrentDomain_ProcessExit_EventHandler()
        {
            AppDomain.CurrentDomain.ProcessExit += this_ApplicationExiting;
        }

        /// <summary>
        /// setAppInfo does not call this; an AppDomain that should shut down on unload has to opt
        /// in here.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public static void Set_CurrentDomain_DomainUnload_EventHandler()
        {
            AppDomain.CurrentDomain.DomainUnload += this_ApplicationExiting;
        }
        /// <summary>
        /// Sender and arguments are null; with no subscribers, which is the case before setAppInfo,
        /// nothing happens.
        /// </summary>
        public static void Raise_ApplicationExiting()
        {
            ApplicationExiting?.Invoke(null, null);
        }
        private static void this_ApplicationExiting(object sender, EventArgs e)
        {
            // The flag is set before any work, so a second exit event arriving during shutdown
            // returns at once.
            if (this_ApplicationExiting_started) return;
            this_ApplicationExiting_started = true;
            // A foreground thread keeps the process alive, so the shutdown steps can finish even
            // if the event came in on a background thread.
            Thread.CurrentThread.IsBackground = false;
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "start");
            // The flag and wait handle are raised before the callbacks run, so code being stopped
            // can already see that the application is ending.
            applicationEnding = true;
            NORMETOWaitHandle.Set(applicationEnding_waitHandle);
            try
            {
                // The handlers get no sender (none reads it): under Mono the sender of ProcessExit
                // cannot be passed through reflection at shutdown without crashing the runtime.
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "stopping App Tasks");
                applicationExiting_action_appTasks.Invoke(new object[] { null, e });

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "stopping Thread Pools");
                // Both calls share one try, so an exception from an app-task callback skips the
                // thread-pool callbacks; the exception is only logged.
                applicationExiting_action_threadPools.Invoke(new object[] { null, e });
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception: " + NORMETO_System_Exception.printMessage(ex, false));
            }

            // The logger is stopped last so every earlier step can still log; nothing logged after
            // this point is covered by the shutdown.
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "stopping Logger");
            Logger.ThreadPool.stop(false);
        }
    }
}
