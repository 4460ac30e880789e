/*
 * Runs as a Windows service that keeps a local practice database, reached through the static
 * NORMETOAdmin admin, in step with a remote PelleTix PMSync web service. OnStart loads
 * ServiceSettings, builds the epps proxy, resolves the office and starts two timers. The sync
 * timer calls mainProcess, which pushes local patient and appointment changes up when doesUpload
 * is true, then pulls pending remote transactions down when doesDownload is true; the backup timer
 * restarts a stalled sync timer. The static fields admin, settings, epps, office and eppUser are
 * shared by the instance handlers and the static helpers, and several helpers create epps
 * themselves when it is still null. The converters map records both ways using provider,
 * appointment-type and location tables read from INI data as XML; Main hosts the service or runs
 * one pass for the runtest argument, and Installer installs or removes it.
 */
using normeto.libs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Xml;
using normeto.opti.utilities;
using System.Collections;
using System.Web.Services.Protocols;
using Appointment = PelleTix.Appointment;
using Event = PelleTix.Event;
using Mapping = PelleTix.Mapping;
using Office = PelleTix.Office;
using PMSyncService = PelleTix.PMSyncService;
using Transaction = PelleTix.Transaction;
using UserAccount = PelleTix.UserAccount;
using BrarevoWS = PelleTix.BrarevoWS;

namespace Eppointment
{
    /// <summary>
    /// Nearly all state is static, so the timer handlers, the transaction processing and the public
    /// static helpers all read and replace the same settings, proxy and cached office.
    /// </summary>
    public class CrystalEppointmentSync : ServiceBase
    {

        // Service Variables
        public static string servicename = CrystalEppointmentSync.getFilename();
        /// <summary>
        /// Appears in start-up logs and at the front of serviceVersionDisplayName.
        /// </summary>
        public static string serviceversion = "3.10";
        /// <summary>
        /// Starts true, so the debug lines written while the constructor loads settings are always
        /// logged; the constructor then copies NORMETOAdmin.DebugMode, and Main forces it back on
        /// for runtest.
        /// </summary>
        private static bool dbflag = true;

        // Shared Eppointment Variables
        private static Office office;

        /// <summary>
        /// Remote sync proxy. OnStart creates it, and many static helpers rebuild it from
        /// settings.userName, settings.password and settings.url when it is still null, so they
        /// also work when OnStart has not run.
        /// </summary>
        private static PMSyncService epps;

        //Variables 
        private static NORMETOAdmin admin;

        /// <summary>
        /// Drives mainProcess every settings.intervalTime seconds; elapsed stops it during a pass
        /// and restarts it afterwards.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Checks every three minutes whether the sync timer has stalled and restarts it if so.
        /// </summary>
        private System.Timers.Timer backupTimer;

        /// <summary>
        /// Ten-digit zero-padded format for provider ids: 12 becomes "0000000012" and -1 becomes
        /// "-0000000001".
        /// </summary>
        public const string npiFormat = "0000000000";

        /// <summary>
        /// Created on first use by sendCrystalDeletedAppointments.
        /// </summary>
        private SchedLocComparer sortOnLocation;
        /// <summary>
        /// Cached account returned by getUA and passed with every upload call that takes a user.
        /// </summary>
        private static UserAccount eppUser;
        private static long loops = 0;

        private const bool initdbflag = true;
        /// <summary>
        /// Shared settings; replaced by the constructor, setSettings and getSettings, and saved at
        /// the end of each successful pass.
        /// </summary>
        private static ServiceSettings settings;

        /// <summary>
        /// Characters that cleanedOfTabChars strips together with neighbouring question marks.
        /// </summary>
        public static string[] badTABchars = new string[] { "Ã", "Â" };

        /// <summary>
        /// Orders schedules by locid so schedules for the same location are processed one after
        /// another.
        /// </summary>
        private class SchedLocComparer : IComparer<Schedule>
        {
            public int Compare(Schedule x, Schedule y)
            {
                // Plain integer comparison, ascending; equal locids keep no guaranteed order
                // because List.Sort is not stable.
                return x.locid.CompareTo(y.locid);
            }
        }

        #region constructors

        //Constructors 
        public CrystalEppointmentSync(NORMETOAdmin _admin)
        {
            // Settings are loaded here because OnStart reloads them only when settings is null or
            // has no userName.
            ServiceSettings.DebugToLog("Constructor starting", debugflag());

            // Sets CanPauseAndContinue, CanShutdown and ServiceName before anything else touches
            // the service base.
            InitializeComponent();

            ServiceSettings.DebugToLog("Components Initialized", debugflag());
            ServiceSettings.DebugToLog("Settings load starting", debugflag());

            // Stored in the static field, so every static helper uses the database connection
            // created in Main.
            admin = _admin;

            // Load settings used by synchronization process
            settings = ServiceSettings.Load(admin,servicename, debugflag());

            ServiceSettings.DebugToLog("Settings loaded", debugflag());

            // Assigned after the load, so the debug logging above used the initial true value
            // whatever DebugMode says.
            dbflag = NORMETOAdmin.DebugMode;
        }

        #endregion


        #region service properties/triggers

        /// <summary>
        /// Replaces the shared settings seen by every later pass and persists them immediately
        /// through Save.
        /// </summary>
        public static void setSettings(ServiceSettings n)
        {
            ServiceSettings.DebugToLog("setting service settings ", debugflag());

            settings = n;

            // write to disk
            settings.Save();
        }

        /// <summary>
        /// Returns the cached settings, loading them when none are cached or when the cached ones
        /// belong to another service name. An empty url is filled from BrarevoWS.getURL(true) in
        /// memory only; it reaches disk at the next Save.
        /// </summary>
        public static ServiceSettings getSettings(NORMETOAdmin admin, string servicename)
        {
            ServiceSettings.DebugToLog("Get Service Settings called. " + serviceversion, debugflag());

            //Populate if not already loaded
            if (settings == null)
                settings = ServiceSettings.Load(admin, servicename, debugflag());

            // If the settings were not for this service reload
            if (!settings.servicename.Equals(servicename))
                settings = ServiceSettings.Load(admin, servicename, debugflag());

            // If the url is not set use the most up to date
            if (String.IsNullOrEmpty(settings.url))
                settings.url = BrarevoWS.getURL(true);

            return settings;
        }

        /// <summary>
        /// Takes the last path segment of the executing assembly and cuts it at the first dot;
        /// "C:\Svc\Sync.exe" gives "Sync", and "Sync.v2.exe" would give "Sync". Splitting on both
        /// slash kinds handles either separator.
        /// </summary>
        private static string getFilename()
        {
            // The assembly assumes win user paths
            string[] pathArray = System.Reflection.Assembly.GetExecutingAssembly().Location.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            string retStr = pathArray[pathArray.Length - 1];
            return retStr.Remove(retStr.IndexOf('.'));
        }

        /// <summary>
        /// Both directions on gives "3.10BiDirectional"; upload off gives "3.10 Down Only Not
        /// BiDirectional"; download off gives "3.10 Up Only Not BiDirectional".
        /// </summary>
        public static string serviceVersionDisplayName()
        {
            return serviceversion + (doesUpload() ? String.Empty : " Down Only Not ") + (doesDownload() ? String.Empty : " Up Only Not ") + "BiDirectional";
        }

        /// <summary>
        /// Read on every log call, so setDebugFlag takes effect immediately.
        /// </summary>
        protected static bool debugflag()
        {
            return dbflag;
        }

        public static void setDebugFlag(bool onoff)
        {
            dbflag = onoff;
        }

        /// <summary>
        /// Upload runs unless the turnOffTablet INI value is true; the value is read on each call,
        /// so a change applies on the next pass.
        /// </summary>
        public static bool doesUpload()
        {
            return !IniSettings.GetIniValue<bool>(IniSettings.Settings.turnOffTablet, null, null);
        }

        /// <summary>
        /// Download runs unless the turnOffDirectory INI value is true, read on each call.
        /// </summary>
        public static bool doesDownload()
        {
            return !IniSettings.GetIniValue<bool>(IniSettings.Settings.turnOffDirectory, null, null);
        }

        /// <summary>
        /// Validates settings, creates the proxy, resolves the office and starts both timers; any
        /// exception is rethrown as an ApplicationException so the service control manager sees the
        /// start fail.
        /// </summary>
        protected override void OnStart(string[] args)   // Triggered when Service starts
        {
            try
            {
                ServiceSettings.WriteToLog("GarteLix Eppoinment Sync Service starting");
                ServiceSettings.WriteToLog(" Debug flag set to " + debugflag().ToString());
                ServiceSettings.WriteToLog(" Uploading to TAB set to " + doesUpload().ToString());
                ServiceSettings.WriteToLog(" Downloading from TAB set to " + doesDownload().ToString());

                // The constructor may have loaded settings without a user; getSettings reloads
                // them and also fills a missing url.
                if (settings == null || String.IsNullOrEmpty(settings.userName))
                    settings = getSettings(admin,servicename);

                ServiceSettings.WriteToLog(servicename + " " + serviceversion + " starting with settings :" +
                                           settings.ToString());

                //Ensure you have a server config for Username, password, and Office
                if (settings == null || String.IsNullOrEmpty(settings.userName) || String.IsNullOrEmpty(settings.officeNumber))
                {
                    ServiceSettings.ErrorToLog("Missing username, password, or office number for connecting with TAB");
                    throw new ApplicationException("Missing username, password, or office number for connecting with TAB");
                }

                //Create a web service endpoint for our callbacks
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                // Points the proxy at the configured url, which getSettings fills when it was
                // empty.
                epps.Url = settings.url;

                ServiceSettings.DebugToLog("web service configured", debugflag());

                ServiceSettings.DebugToLog("connection to database established", debugflag());

                // Always true here, since an empty office number already threw above.
                if (!String.IsNullOrEmpty(settings.officeNumber))
                {
                    //if this is officeNumber is has a loginid in it, and also improper locid, fix it.
                    if (!isValidLocation(settings.officeNumber, "null"))
                    {
                        // Takes the first location whose mapped office number is valid; if none
                        // is, the invalid number stays and is still sent to getOfficeByNumber.
                        NORMETOLocation[] locs = admin.getLocs(false, false);

                        foreach (NORMETOLocation l in locs)
                        {
                            string on = getOfficeNum(admin, l.locid);
                            if (isValidLocation(on, l.locid.ToString()))
                            {
                                settings.officeNumber = on;
                                break;
                            }
                        }
                    }
                    ServiceSettings.DebugToLog("getOfficeByNumber called for office " + settings.officeNumber, debugflag());
                    // Cached in the static office field; convertSched replaces it whenever it
                    // converts a schedule for a different store number.
                    office = epps.getOfficeByNumber(settings.officeNumber);
                    ServiceSettings.DebugToLog("getOfficeByNumber returned", debugflag());
                }

                // Without an office the timers are never created, so the service keeps running but
                // never syncs; only the log line below records it.
                if (office != null)
                {
                    // Cleans stored notes once per start, before the first sync pass can read
                    // them.
                    ServiceSettings.WriteToLog(fixNotes());

                    // Initial Timer for clean up processes
                    backupTimer = new System.Timers.Timer();
                    // 180000 ms is three minutes.
                    backupTimer.Interval = 180000;
                    backupTimer.Elapsed += new System.Timers.ElapsedEventHandler(BackupTimer_Elapsed);
                    ServiceSettings.WriteToLog("Backup interval set to " + backupTimer.Interval.ToString() + " milliseconds");

                    // Initial Timer for sync processes
                    timer = new System.Timers.Timer();
                    // intervalTime is in seconds; 60 becomes 60000 ms.
                    timer.Interval = settings.intervalTime * 1000;
                    ServiceSettings.WriteToLog(
                        "Synchronization interval set to " + (settings.intervalTime * 1000).ToString() +
                        " milliseconds");

                    // Define our event processing rules
                    timer.Elapsed += new System.Timers.ElapsedEventHandler(elapsed);

                    // Start our timers
                    timer.Stop();
                    // Only the sync timer is given a handler that runs a pass; the backup timer
                    // only checks whether this one needs restarting.
                    timer.Start();
                    backupTimer.Start();

                    ServiceSettings.DebugToLog("Timer started", debugflag());
                }
                else
                {
                    ServiceSettings.WriteToLog("office is null. Office number from settings: " + settings.officeNumber);
                }
            }
            catch (Exception e)
            {
                // Covers the missing-credentials check above as well as proxy and office lookup
                // failures.
                ServiceSettings.DebugToLog("Error encountered in OnStart", debugflag());
                ServiceSettings.ErrorToLog(e);

                // service probably should not start.
                throw new ApplicationException("GarteLixSyncService failed to start, check log file.");
            }
        }


        /// <summary>
        /// Restarts the sync timer when the service is reported Running, the last finished pass is
        /// older than two minutes and the timer is disabled.
        /// </summary>
        void BackupTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ServiceSettings.WriteToLog("Method called BackupTimer_Elapsed(sender, e)");

            // timer is dereferenced without a null check; it is created in OnStart just before
            // this handler is attached.
            ServiceSettings.WriteToLog("   Timer is "+(timer.Enabled ? "Enabled" : "Disabled"));
            ServiceSettings.WriteToLog("   Running Flag is " + (InstalledServiceRunning() ? "Running" : "Not Running"));
            ServiceSettings.WriteToLog("   Last Updated "+settings.lastUpdated.ToString());

            // Example: last pass five minutes ago, timer disabled, service running, so the timer
            // restarts; with the last pass one minute ago nothing happens. A paused service
            // reports Paused, not Running, so pausing never triggers a restart.
            if (InstalledServiceRunning() && settings.lastUpdated < DateTime.Now.Subtract(new TimeSpan(0, 2, 0)) &&
                !timer.Enabled)
            {
                timer.Stop();
                timer.Start();
                ServiceSettings.WriteToLog("BackupTimer_Elapsed(sender, e) RESTARTED TIMER");
                // Also recorded in the appointment book log so the restart is visible outside the
                // service log file.
                NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.debug, "BackupTimer RESTARTED TIMER");
            }
        }

        // Will return true if the service is installed and running, false otherwise.
        public bool InstalledServiceRunning()
        {
            // Searches every installed service for one named servicename; Paused, Stopped or any
            // other status returns false.
            ServiceSettings.DebugToLog("Method called InstalledServiceRunning()", debugflag());

            ServiceController[] services = ServiceController.GetServices();

            foreach (ServiceController service in services)
            {
                // String.Equals here is case-sensitive, so the installed name must match
                // getFilename's result exactly.
                if (service.ServiceName.Equals(servicename))
                {
                    // Found a service with the same name, now let's make sure
                    // that its status is 'Running'...
                    return (service.Status.Equals(ServiceControllerStatus.Running));
                }
            }
            // No service with the correct name could be found.
            ServiceSettings.DebugToLog("Service NOT Found.", debugflag());
            return false;
        }

        // Trigger for notifying when to check database
        void elapsed(object sender, ElapsedEventArgs e)
        {

            try
            {
                // System.Timers.Timer raises Elapsed on a pool thread; stopping first keeps a slow
                // pass from overlapping the next tick.
                ServiceSettings.DebugToLog("TAB timer elapsed", debugflag());

                //stop the timer while we are processing
                timer.Stop();
                // mainProcess catches its own errors, so the catch below mostly sees failures from
                // logging or from the timer itself.
                mainProcess();

            }
            catch (Exception ex)
            {
                // Logged through Logger rather than ServiceSettings, so it goes to the general
                // error log.
                Logger.WriteError(ex);
            }
            finally
            {
                //restart the timer
                timer.Start();
                // Restarting in finally means a failed pass still schedules the next one a full
                // interval later.
                ServiceSettings.DebugToLog("TAB timer started", debugflag());
            }
        }

        /// <summary>
        /// Runs one pass on the calling thread without OnStart, timers or the service host; epps is
        /// then created lazily from settings and office stays null until convertSched fetches one.
        /// </summary>
        public void testService()
        {
            ServiceSettings.DebugToLog("This is for testing only - Begin Test", debugflag());
            // Same pass as a timer tick, so it uploads, downloads and saves settings for real.
            mainProcess();
            ServiceSettings.DebugToLog("This is for testing only - End Test", debugflag());
        }

        /// <summary>
        /// One sync pass: upload steps first, then download, then record lastUpdated and save
        /// settings. Every exception is caught and logged here, so a failure ends only the current
        /// pass.
        /// </summary>
        protected void mainProcess()  //This function processes each transaction from Crystal
        {
            try
            {
                DateTime updateAsOf;
                bool updateonly = false;

                // loops is a long in case the service is left running for a long time.
                if (loops > 1000000)
                    loops = 5;
                // Taken once and passed to every upload step, so they all use the same cutoff for
                // this pass.
                updateAsOf = NORMETOClock.getNow();

                ServiceSettings.DebugToLog("STARTING PROCESS at " + updateAsOf.ToLongTimeString(), debugflag());

                // New patients go up before any appointment so convertSched can read each
                // patient's eppointid; without a linked patient an appointment uploads as a
                // blocked-out event.
                if (doesUpload())
                {
                    ServiceSettings.DebugToLog("process eppointments - sending patients", debugflag());
                    // On the initial run this uploads every patient in chunks and clears
                    // settings.initialRun, which lets sendCrystalPatientChanges run later in the
                    // same pass.
                    sendCrystalNewPatients();
                    ServiceSettings.DebugToLog("process eppointments - sending patient updates", debugflag());
                    sendCrystalPatientChanges(updateAsOf);

                    ServiceSettings.DebugToLog("process eppointments - canceling deleted appointments", debugflag());
                    // Cancellations are sent before new appointments and changes.
                    sendCrystalDeletedAppointments(updateAsOf);
                    ServiceSettings.DebugToLog("process eppointments - sending new appointments", debugflag());
                    sendCrystalNewAppointments(updateAsOf);
                    ServiceSettings.DebugToLog("process eppointments - sending appointment changes", debugflag());
                    sendCrystalAppointmentChanges(updateAsOf);
                }
                if (doesDownload())
                {
                    ServiceSettings.DebugToLog("process eppointments - retrieving patients and appointments", debugflag());
                    // Runs after the uploads, so remote transactions are applied to data that
                    // already includes this pass's local changes.
                    retrieveEppointTransactions();

                    ServiceSettings.DebugToLog("process eppointments - finished", debugflag());

                }

                // Wall-clock time of the finished pass; BackupTimer_Elapsed compares it with now
                // to detect a stalled timer.
                settings.lastUpdated = System.DateTime.Now;
                ServiceSettings.DebugToLog("Update Last Update Time to " + settings.lastUpdated.ToString(),
                                           debugflag());

                //Save settings to disk
                settings.Save();

                // Written after a successful save, so an exception above skips this line too.
                Logger.Write(LoggingLevel.ERRORS_AND_INFO, "GarteLix synchronized to Eppointment.com");

                // Clean up routines run between 22:00 and 22:05
                if (updateAsOf > new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22, 0, 0) && updateAsOf < new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 22, 5, 0))
                {
                    // The window bounds are exclusive and use today's date, so a pass starting at
                    // exactly 22:00:00 does not run cleanup; with an interval under five minutes
                    // several passes can run it.
                    Logger.Write(LoggingLevel.ERRORS_AND_INFO, "GarteLix executing cleanup routines");
                    executeCleanUpRoutines();
                }
            }
            catch (ApplicationException aex)
            {
                // The send helpers turn an expired-message SOAP fault into an
                // ApplicationException; reaching here skips the remaining steps, the lastUpdated
                // update and the settings save.
                ServiceSettings.ErrorToLog(aex.Message);
                ServiceSettings.ErrorToLog(aex);
            }
            catch (SoapException sex)
            {
                // A SOAP fault escaping a step ends the pass the same way.
                ServiceSettings.ErrorToLog(sex);
            }
            catch (Exception e)
            {
                ServiceSettings.DebugToLog("Error encountered in mainProcess", debugflag());
                // Other failures are logged with their stack through ErrorToLog; the timer still
                // restarts in elapsed.
                ServiceSettings.ErrorToLog(e);
            }
        }


        /// <summary>
        /// Primary trigger for clean up processes.  These are to be done only once, and at a time.  
        /// Typically the clean up process may take a while, and therefor should be planned on running over night while 
        /// server is otherwise quiet.
        /// </summary>
        private void executeCleanUpRoutines()
        {
            string lastcode;

            // sendCrystalNewPatients sets the code to "B" after an initial run; every branch below
            // returns without further work for "A", "B" or any other value.
            lastcode = settings.lastCleanUpCode;

            switch (lastcode)
            {
                case "A":
                    //do nothing.
                    return;
                case "B":
                    //do nothing.
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Call the confirmPreAppointment method to fix the status of Crystal's yearOut field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void doFixFutureYearOutAppointments(object sender, DoWorkEventArgs e)
        {
            // Finds local appointments from today onward that are linked remotely, belong to a
            // patient with acctid above 2 and have yearOut false, then sends confirmPreAppointment
            // for each one with an eligible provider.
            DebugTABToLog("Method called doFixFutureYearOutAppointments(Object sender, DoWorkEventArgs e)");

            int errors = 0;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Get all sched
            List<Schedule> allscheds = new List<Schedule>(admin.getAllScheds(DateTime.Today, null, null, null, null, out alAddWrap));

            //Populate a list of schedules to fix
            List<Schedule> todo = new List<Schedule>();
            foreach (Schedule s in allscheds)
            {
                // externalid 0 means the schedule was never linked remotely, so there is no remote
                // id to confirm.
                if (!s.yearOut && s.externalid != 0 && s.acctid > 2)
                {
                    todo.Add(s);
                }
            }
            // Logged before any remote call, so the count includes schedules later skipped for
            // lack of an eligible provider.
            Logger.Write("New appointments to fix is " + todo.Count);

            //Upload those schedules
            foreach(Schedule s in todo)
            {
                try
                {
                    // Converts the schedule first, which can refetch office and writes an audit
                    // entry when auditing is on.
                    if (hasEligibleProvider(s))
                    {
                        // !s.yearOut is always true here because the filter kept only schedules
                        // with yearOut false.
                        String result = epps.confirmPreAppointment(s.externalid, true, !s.yearOut, true, eppUser);
                        DebugTABToLog("YearOut=" + (!s.yearOut) + " confirmPreAppointment for acctid " + s.acctid + ", schedid " + s.schedid + " returned " + result);
                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Fix "+describe(s));
                    }
                }
                catch (Exception g)
                {
                    // Each failure is counted and logged, and the loop continues with the next
                    // schedule.
                    errors++;
                    ServiceSettings.ErrorToLog("YearOut=" + (!s.yearOut) + " confirmPreAppointment for acctid " + s.acctid + ", schedid " + s.schedid + " returned " + g.Message);
                    DebugTABToLog(Logger.ExceptionString(g, false));
                }
            }
            DebugTABToLog("Method ended doFixFutureYearOutAppointments(Object sender, DoWorkEventArgs e); tried=" + todo.Count + ",errors=" + errors);
        }


        /// <summary>
        /// Converts the event to an appointment and applies the NPI check.
        /// </summary>
        static bool hasEligibleProvider(Event evt)
        {
            return hasEligibleProvider(convertAppointment(evt));
        }
        /// <summary>
        /// Converts through convertSched, which may call the web service to refresh the cached
        /// office.
        /// </summary>
        static bool hasEligibleProvider(Schedule sch)
        {
            return hasEligibleProvider(convertSched(admin, sch));
        }
        /// <summary>
        /// getProviderID returns -1 for an unmapped provider, which npiFormat turns into
        /// "-0000000001", so unmapped providers fail this check as well. A schedule whose location
        /// is invalid converts to an empty Appointment with a null providerNpi and also fails.
        /// </summary>
        static bool hasEligibleProvider(Appointment eppAppt)
        {
            // Crystal Provider ID -1 means no provider, 0 means null or default, 1 means system schedule.
            if (String.IsNullOrEmpty(eppAppt.providerNpi)
                || (-1).ToString(npiFormat).Equals(eppAppt.providerNpi)
                || 0.ToString(npiFormat).Equals(eppAppt.providerNpi)
                || 1.ToString(npiFormat).Equals(eppAppt.providerNpi))
            {
                // Callers skip or mark such records instead of sending them.
                return false;
            }
            return true;
        }

        /// <summary>
        /// A method to encapsulate TAB webservice error collection/reporting and make it cleaner to deal with an error condition.
        /// </summary>
        /// <param name="transID"> The TAB transactionId </param>
        /// <param name="ignore">  The ignore desired message.</param>
        /// <param name="message"> The text to appear in the web service transaction MESSAGE log. </param>
        private void eppscancelTransaction(long transID, bool ignore, string message)
        {
            // Logs to the appointment book, cancels the transaction remotely and logs again. The
            // ignore argument is not passed on; true is sent instead.
            try
            {
                NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.error, "Transaction Cancel " + transID.ToString() + " " + message);
                // A cancelled transaction is not returned as pending again, so this is the
                // terminal path for a transaction that cannot be applied.
                epps.cancelTransaction(transID, true, message);
                ServiceSettings.WriteToLog("cancel transaction: " + transID.ToString() + " " + message);
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed so the caller's transaction loop continues.
                ServiceSettings.ErrorToLog("Error trying to cancel transaction: " + transID.ToString());
                ServiceSettings.ErrorToLog(e);
            }
        }

        #endregion

        #region describers

        /// <summary>
        /// One-line log text for a transaction; an event is shown through convertAppointment so it
        /// prints in the appointment layout.
        /// </summary>
        public static string describe(Transaction t)
        {
            // Null prints "{ null }" so log calls never throw on a missing transaction.
            if (t == null) return "{ null }";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("id:").Append(t.transactionId);
            sb.Append(", ").Append("code:").Append(t.transactionCode);
            if (t.appointment != null)
                sb.Append(", ").Append("appt:").Append(describe(t.appointment));
            if (t.@event != null)
                sb.Append(", ").Append("event:").Append(describe(convertAppointment(t.@event)));
            // Patient is always printed; describe(PelleTix.Patient) prints "{null}" when absent.
            sb.Append(", ").Append("pat:").Append(describe(t.patient));
            sb.Append(" }");


            return sb.ToString();
        }

        /// <summary>
        /// Log text for one appointment change entry: day, time, change type and notes.
        /// </summary>
        public static string describe(Frame_Log s)
        {
            if (s == null) return "{ }";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("time:").Append(s.day).Append(" ").Append(s.dtime);
            sb.Append(", ").Append("type: \"").Append(s.type).Append("\"");
            sb.Append(", ").Append("notes: \"").Append(s.notes).Append("\"");
            sb.Append(" }");


            return sb.ToString();
        }

        /// <summary>
        /// Log text for a local schedule; cancelled and deleted are shown as one flag.
        /// </summary>
        public static string describe(Schedule s)
        {
            if (s == null) return "{ }";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("schedid:").Append(s.schedid);
            sb.Append(", ").Append("acctid: \"").Append(s.acctid).Append("\"");
            // A schedule without a date prints DateTime's default value rather than failing.
            sb.Append(", ").Append("time: \"").Append(s.getDateTime().GetValueOrDefault()).Append("\"");
            sb.Append(", ").Append("tabid:").Append(s.externalid);
            sb.Append(", ").Append("type:").Append(s.Typec);
            sb.Append(", ").Append("yo:").Append(s.yearOut);
            sb.Append(", ").Append("empid:").Append(s.empid);
            sb.Append(", ").Append("locid:").Append(s.locid);
            sb.Append(", ").Append("cancel: ").Append(s.cancelled || s.deleted);
            sb.Append(", ").Append("pre: \"").Append(s.eppointpre).Append("\"");
            sb.Append(" }");

            return sb.ToString();
        }

        /// <summary>
        /// Short log text for a remote appointment.
        /// </summary>
        public static string describe(Appointment ea)
        {
            if (ea == null) return "{null}";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("id:").Append(ea.appId);
            sb.Append(", ").Append("time: \"").Append(ea.appDateTime).Append("\"");
            sb.Append(", ").Append("schedid:").Append(ea.externalId).Append("");
            sb.Append(", ").Append("type: \"").Append(ea.appType).Append("\"");
            sb.Append(", ").Append("ptid:").Append(ea.patientId);
            sb.Append(", ").Append("docNPI:").Append(ea.providerNpi);
            sb.Append(", ").Append("storeNumber: \"").Append(ea.storeNumber).Append("\"");
            sb.Append(" }");


            return sb.ToString();
        }
        /// <summary>
        /// Longer form with flags and times; the optional dates and duration are printed only when
        /// their Specified flags are set.
        /// </summary>
        public static string describeFull(Appointment ea)
        {
            if (ea == null) return "{null}";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("id:").Append(ea.appId);
            sb.Append(", ").Append("time: \"").Append(ea.appDateTime).Append("\"");
            sb.Append(", ").Append("schedid:").Append(ea.externalId).Append("");
            sb.Append(", ").Append("type: \"").Append(ea.appType).Append("\"");
            sb.Append(", ").Append("ptid:").Append(ea.patientId);
            sb.Append(", ").Append("store:").Append(ea.storeNumber);
            sb.Append(", ").Append("NEE:").Append(ea.preAppFlag);
            sb.Append(", ").Append("confirm:").Append(ea.confirmFlag);
            sb.Append(", ").Append("in: \"").Append(ea.checkinTime).Append("\"");
            sb.Append(", ").Append("out: \"").Append(ea.checkoutTime).Append("\"");
            sb.Append(", ").Append("docNPI:").Append(ea.providerNpi);
            sb.Append(", ").Append("user: \"").Append(ea.userId).Append("\"");
            sb.Append(", ").Append("storeNumber: \"").Append(ea.storeNumber).Append("\"");
            sb.Append(", ").Append("insuranceStatus: \"").Append(ea.insuranceStatus).Append("\"");
            if (ea.createDateSpecified)
                sb.Append(", ").Append("createDate: \"").Append(ea.createDate).Append("\"");
            if (ea.modifyDateSpecified)
                sb.Append(", ").Append("modifyDate: \"").Append(ea.modifyDate).Append("\"");
            if (ea.durationSpecified)
                sb.Append(", ").Append("duration: \"").Append(ea.duration).Append("\"");
            sb.Append(", ").Append("notes: \"").Append(ea.notes).Append("\"");
            sb.Append(" }");


            return sb.ToString();
        }
        /// <summary>
        /// Long log text for a remote event; createDate is printed only when it has a value.
        /// </summary>
        public static string describeFull(Event ea)
        {
            if (ea == null) return "{ }";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("id:").Append(ea.eventId);
            sb.Append(", ").Append("time: \"").Append(ea.eventDateTime).Append("\"");
            sb.Append(", ").Append("schedid:").Append(ea.externalId).Append("");
            sb.Append(", ").Append("modifyDate: \"").Append(ea.modifyDate).Append("\"");
            sb.Append(", ").Append("storeNumber:").Append(ea.storeNumber);
            if (ea.createDate.HasValue)
                sb.Append(", ").Append("createDate: \"").Append(ea.createDate.GetValueOrDefault()).Append("\"");
            sb.Append(", ").Append("docNPI:").Append(ea.providerNpi);
            sb.Append(", ").Append("user: \"").Append(ea.userId).Append("\"");
            sb.Append(", ").Append("duration:").Append(ea.duration);
            sb.Append(" }");


            return sb.ToString();
        }
        /// <summary>
        /// Short log text for a remote patient, pairing the remote id with the local externalId.
        /// </summary>
        public static string describe(PelleTix.Patient ep)
        {
            if (ep == null) return "{null}";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("tabid: ").Append(ep.patientId);
            sb.Append(", ").Append("cpmid: ").Append(ep.externalId);
            sb.Append(", ").Append("dob: \"").Append(ep.birthDate).Append("\"");
            sb.Append(", ").Append("first: \"").Append(ep.firstName).Append("\"");
            sb.Append(", ").Append("last: \"").Append(ep.lastName).Append("\"");
            sb.Append(" }");


            return sb.ToString();
        }
        /// <summary>
        /// Full dump of a remote patient as JSON, used when an add fails.
        /// </summary>
        public static string describeFull(PelleTix.Patient ep)
        {
            if (ep == null) return "{null}";
            return Utilities.obj2json(ep);
        }

        /// <summary>
        /// Full JSON dump of a local patient.
        /// </summary>
        public static string describeFull(Patient ep)
        {
            if (ep == null) return "{null}";
            return Utilities.obj2json(ep);
        }

        /// <summary>
        /// Log text for one id mapping sent to the remote service.
        /// </summary>
        public static string describe(Mapping m)
        {
            if (m == null) return "{ }";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("tabid: ").Append(m.TABId);
            sb.Append(", ").Append("cpmid: ").Append(m.PMSId);
            sb.Append(" }");

            return sb.ToString();
        }
        #endregion

        /************************************************************
         * 
         *	POSSIBLE EPPOINTMENT TRANSACTION CODES
         *	CHECK TO MAKE SURE THIS LIST IS CURRENT ON THE OFFICE LEVEL
         * 
         *  APP_ADD           - Add new appointment
         *  APP_CANCEL        - Cancel an appointment
         *  EVENT_ADD         - Add new event block
         *  EVENT_UPDATE      - Update event block
         *  EVENT_CANCEL      - Cancel event block
         *  APP_UPDATE        - Update existing appointment, not the time/date or provider
         *  APP_RESCHEDULE    - Update Time/Date or provider on existing appointment
         *  APP_CONFIRM       - Confirm existing appointment
         *  APP_CHECKIN		  - Checkin appointment
         *  APP_CHECKOUT	  - Checkout Appointment
         *  APP_CANCEL_CHECKIN- Cancel Checkin
         *  APP_INSURANCE_STATUS - Update insurance status
         *  PRE_ADD             - Pre appointment added
         *  PRE_RESCHEDULE      - Pre appointment updated
         *  PRE_CONFIRM         - Update pre appointment
         *  PATIENT_ADD         - Add a new patient
         *  PATIENT_UPDATE      - Update an existing patient
         *  PATIENT_STATUS      - Update a patients preSchedule status
         *  PATIENT_MERGE       - Merge two patient records
         ************************************************************/


        #region "Process TAB to Crystal Transactions"

        protected void retrieveEppointTransactions()
        {
            // Fetches pending remote transactions and applies each one locally. Handled cases end
            // by confirming the transaction with a local id or cancelling it with a message; the
            // skips noted below leave it neither confirmed nor cancelled.
            DebugTABToLog("getTransactionList called");

            // Check to make sure that the provider webservice was found
            if (epps == null)
            {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            // Get an array of 'pending' transactions.
            Transaction[] transList = new Transaction[0];
            // An exception here leaves the loop and is caught by mainProcess, so no transaction
            // from this fetch is processed.
            transList = epps.getTransactionList();

            DebugTABToLog("getTransactionList returned "+transList.Length+" transactions.");

            // Counter used only in log lines.
            int i = 0;
            foreach (Transaction t in transList)
            {
                try
                {
                    DebugTABToLog("Transaction " + (i++) + "/" + transList.Length + ": " + describe(t));

                    // Appointments with userId "PMSERVICE" are skipped without confirming or
                    // cancelling.
                    if (t.appointment != null && t.appointment.userId.Equals("PMSERVICE"))
                    {
                        DebugTABToLog("Skipped because from PMService " + (i - 1) + "/" + transList.Length);
                        continue;
                    }

                    // Every transaction that reaches the switch is recorded in the appointment
                    // book log first.
                    NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.downloadAppt, describe(t));

                    #region transaction cases
                    // Errors inside a case are caught by that case; anything else, including the
                    // default throw, is caught per transaction below so the loop moves on.
                    switch (t.transactionCode)
                    {
                        case "APP_ADD":
                            try
                            {
                                // Finds, merges or creates the local schedule; it throws for
                                // ambiguous matches.
                                Schedule s = addAppointment(admin, t.appointment);
                                // Values of 2 and below take the branch that fetches the patient
                                // and links it before confirming.
                                if (s.acctid > 2)
                                {
                                    update(s, null, t.transactionId);
                                }
                                else
                                {
                                    // We need to add the patient to link the appointment.
                                    PelleTix.Patient appPat = epps.getPatient(t.appointment.patientId.GetValueOrDefault(), true);
                                    // The remote patient is fetched with the appointment's
                                    // patientId; a missing id becomes 0 through GetValueOrDefault.
                                    NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.downloadPt, "App Patient " + describe(appPat));
                                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                    try
                                    {
                                        // addPatient returns an existing patient when the remote
                                        // id is already mapped, so this can link rather than
                                        // create.
                                        Patient new_pat = addPatient(admin, appPat, out alAddWrap);
                                        if (new_pat == null)
                                            throw new ApplicationException("addPatient returned null");
                                        // Sets acctid on the in-memory schedule only; the update
                                        // call below with a null old copy does not write the
                                        // schedule.
                                        s.acctid = new_pat.acctid;
                                    }
                                    catch (Exception e1)
                                    {
                                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.error, Logger.ExceptionString(e1, false));
                                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.error, "Error Patient " + describeFull(appPat));
                                        // Cancelling asks for a resend of APP_ADD, and continue
                                        // skips the rest of this transaction.
                                        eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, "Appointment added without a linked patient, resend APP_ADD transaction");
                                        continue;
                                    }
                                    if (AuditLog_Status.auditLogIsEnabled())
                                        AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient's RALNEDOR internal acctid to Appointment", new List<NORMETOAdmin.SubDataType>(), null);
                                    // With a null old copy, update only confirms with s.schedid or
                                    // cancels when it is 0.
                                    update(s, null, t.transactionId);
                                }
                            }
                            catch (ApplicationException ee)
                            {
                                // Matches the same prefix that the patient-link cancel above uses.
                                if (ee.Message.StartsWith("Appointment added without a linked patient"))
                                {
                                    ServiceSettings.ErrorToLog("Add Appointment found no patient: " + Logger.ExceptionString(ee, false));
                                    eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                                }
                                else
                                {
                                    // addAppointment throws "IGNORE" for several matches of a past
                                    // appointment; update with null sees schedid 0 and cancels
                                    // with "Appointment not created".
                                    if ("IGNORE".Equals(ee.Message))
                                    {
                                        update(null, null, t.transactionId);
                                    }
                                    else
                                    {
                                        ServiceSettings.ErrorToLog(ee.Message);
                                        eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Add Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "APP_CANCEL":
                            try
                            {
                                // For APP and PRE codes getSchedBy returns an empty Schedule when
                                // nothing matches, so update below cancels for lack of a schedid.
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                // Only the cancelled flag changes; update saves against the clone
                                // and then confirms.
                                s.cancelled = true;
                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Cancel Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "APP_CANCEL_CHECKIN":
                            try
                            {
                                // Clears check-in state and time, then saves against the clone.
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                s.signedin = false;
                                s.signedinTime = null;
                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Cancel Checkin Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "APP_RESCHEDULE":
                            try
                            {
                                // Applies the remote date, time, pre-appointment flag, provider
                                // and location to the local schedule.
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                // DateTime.Parse uses the current culture; unreadable text throws
                                // and ends in the generic catch, which cancels.
                                DateTime ed = DateTime.Parse(t.appointment.appDateTime);
                                s.date = ed.Date;
                                s.time = ed;
                                // Only the exact string "Y" sets yearOut.
                                s.yearOut = t.appointment.preAppFlag.Equals("Y");
                                // getEmpID and getLocID return -1 when the provider or store is
                                // not in the mapping tables, and that -1 is stored as is.
                                s.empid = getEmpID(admin, t.appointment.providerNpi);
                                s.locid = getLocID(admin, t.appointment.storeNumber);

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (SoapException ee)
                            {
                                // A fault starting "701: Job Id could not be found" leaves the
                                // case with the transaction neither confirmed nor cancelled.
                                if (ee.Message.StartsWith("701: Job Id could not be found"))
                                {
                                    break;
                                }
                                ServiceSettings.ErrorToLog("Reschedule Appointment error: " + Logger.ExceptionString(ee, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Reschedule Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;
                        case "APP_UPDATE":
                            try
                            {
                                int k;

                                // Updates patient link, type, notes and duration; date, time and
                                // provider are left to APP_RESCHEDULE.
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                // Links a patient only when the schedule has none (acctid below 2)
                                // and the remote id is positive.
                                if (s.acctid < 2 && t.appointment.patientIdSpecified && t.appointment.patientId.GetValueOrDefault() > 0)
                                    s.acctid = admin.getAcctidFromEppointidPatients((int)t.appointment.patientId.Value);
                                // An unmapped type stores -1 here, unlike convertSched which keeps
                                // the existing type.
                                s.Typec = getSchedType(admin, t.appointment.appType);

                                string notes = t.appointment.notes;
                                // Get rid of unwated TAB character codes
                                for (int j = 20; j > 0; j--)
                                {
                                    // Longest runs first: with the listed character followed by
                                    // three question marks, j = 3 removes all four characters,
                                    // whereas starting at 1 would leave "??" behind.
                                    String baddon = "Ã";
                                    for (int l = 0; l < j; l++)
                                        baddon += "?";
                                    notes = notes.Replace(baddon, "");
                                }
                                s.notes = notes.Replace("Â", "");

                                // Duration changes only when the remote record flags it as
                                // specified.
                                if (t.appointment.durationSpecified)
                                    s.duration = t.appointment.duration.GetValueOrDefault();

                                // Saves against the clone here, and update below saves again with
                                // the same pair before confirming.
                                admin.updateSched(s, old, true, false, true);

                                k = 0;
                                if (s != null && s.schedid > 0)
                                    k = s.schedid;

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Update Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;
                        case "APP_CONFIRM":
                            try
                            {
                                // Confirms the local appointment unless its change log already
                                // shows a "Confirmed" status entry.
                                Schedule s = getSchedBy(t);

                                // eppoint seems to fire a confirm for every reschedule
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                // Remote confirms can repeat, so an earlier logged confirmation
                                // only acknowledges the transaction.
                                Frame_Log[] log = admin.getApptChanges(s.schedid, out alAddWrap);
                                bool alreadyConfirmed = false;
                                foreach (Frame_Log l in log)
                                {
                                    // Log types are stored as integers and cast to the
                                    // ApptLogChange enum for the comparison.
                                    if ((Schedule.ApptLogChange)l.type == Schedule.ApptLogChange.Status &&
                                        "Confirmed".Equals(l.notes))
                                    {
                                        update(s, null, t.transactionId);
                                        alreadyConfirmed = true;
                                        break;
                                    }
                                }
                                // The break inside foreach only leaves the loop; this one leaves
                                // the switch case.
                                if (alreadyConfirmed)
                                    break;

                                Schedule old = s != null ? s.Clone() : null;
                                // Confirmed, signed-in and signed-out appointments keep their
                                // state; other states become confirmed.
                                var state = s.getSchedStatus();
                                switch (state)
                                {
                                    case Schedule.SchedStatus.confirmed:
                                    case Schedule.SchedStatus.signedout:
                                    case Schedule.SchedStatus.signedin:
                                        //Do not change the confirm state of these
                                        break;
                                    default:
                                        s.confirmed = true;
                                        break;
                                }
                                // Cleared in every case, so a confirmed pre-appointment no longer
                                // counts as yearOut.
                                s.yearOut = false;

                                admin.updateSched(s, old, true, false, true);

                                int k = 0;
                                if (s != null && s.schedid > 0)
                                    k = s.schedid;

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Confirm Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }

                            break;
                        // The only appointment case that checks for a null schedule before
                        // changing it.
                        case "APP_MESSAGELEFT":
                            try
                            {
                                Schedule s = getSchedBy(t);
                                if (s == null)
                                {
                                    ServiceSettings.ErrorToLog("Appointment not found. " + describe(t));
                                    eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, "Appointment not found. ");
                                    break;
                                }

                                Schedule old = s != null ? s.Clone() : null;
                                // Sets the left-message flag and saves against the clone.
                                s.leftMessage = true;
                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Status left message Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "APP_CHECKIN":
                            try
                            {
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                s.signedin = true;
                                // A check-in time that does not convert is stored as returned by
                                // convertToDateTime.
                                s.signedinTime = NORMETOAdmin.convertToDateTime(t.appointment.checkinTime);

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Checkin Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            // After the check-in, handling continues with APP_UPDATE, which reads
                            // the schedule again and applies type, notes and duration from the
                            // same transaction.
                            goto case "APP_UPDATE";

                        case "APP_CHECKOUT":
                            try
                            {
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                s.signedout = true;
                                // Minutes between remote check-in and check-out; either time
                                // missing gives 0.
                                s.signedoutMin = differenceInMins(NORMETOAdmin.convertToDateTime(t.appointment.checkinTime),
                                                                  NORMETOAdmin.convertToDateTime(t.appointment.checkoutTime));

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Checkout Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "PRE_ADD":
                            try
                            {
                                // Matches or creates the pre-appointment like APP_ADD, without the
                                // patient-fetch fallback.
                                Schedule s = addAppointment(admin, t.appointment);

                                s.yearOut = true;
                                update(s, null, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Add Preappointment Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "PRE_CONFIRM":
                            // Confirming a pre-appointment runs the same code as an appointment
                            // confirm, which also clears yearOut.
                            goto case "APP_CONFIRM";

                        case "PRE_RESCHEDULE":
                            // Reschedules use the same handler, which reads preAppFlag again.
                            goto case "APP_RESCHEDULE";

                        case "PATIENT_ADD":
                            {
                                // Creates or links the patient and confirms with the local acctid;
                                // a null or non-positive acctid cancels.
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                Patient p = addPatient(admin, t.patient, out alAddWrap);
                                if (p != null && p.acctid > 0)
                                    epps.confirmTransaction(t.transactionId.GetValueOrDefault(), true, p.acctid, true);
                                else
                                {
                                    ServiceSettings.ErrorToLog(t.transactionCode + " error: Unable to add patient to database, cancel transaction");
                                    eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, "Patient record was not added.");
                                }
                            }
                            break;

                        case "PATIENT_UPDATE":
                            {
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                // Finds the local patient through the remote id mapping.
                                Patient p = getPatientBy(t, out alAddWrap);
                                if (p != null)
                                {
                                    // Checks the lock for the patient's acctid; a locked record
                                    // skips the transaction without confirming or cancelling.
                                    if (!string.IsNullOrEmpty(admin.getRecordLockedBy(1, p.acctid, string.Empty)))
                                    {
                                        ServiceSettings.ErrorToLog("*****Patient not updated because record was locked by a user. *****************");
                                        continue;
                                    }
                                    // Copies remote fields into the local record; update then
                                    // saves, creates if the save fails, and confirms.
                                    updateCNIPatient(p, t.patient);
                                    update(p, t.transactionId);
                                }
                                else
                                {
                                    ServiceSettings.ErrorToLog(t.transactionCode + " error: No Patient found to update, trying to add instead");
                                    // A patient with no local match is treated as an add.
                                    goto case "PATIENT_ADD";
                                }
                            }
                            break;

                        case "PATIENT_MERGE":
                            {
                                // Maps both remote ids, the surviving patient and the archived
                                // one, to local accounts.
                                int p1 = admin.getAcctidFromEppointidPatients((int)t.patient.patientId.Value);
                                int p2 = admin.getAcctidFromEppointidPatients((int)t.archiveId.Value);

                                // The merge runs only for two distinct, positive accounts;
                                // otherwise the transaction is cancelled.
                                if (p1 != p2 && p1 > 0 && p2 > 0)
                                {
                                    // The archived account is passed first and the surviving
                                    // account second; the confirm reports the surviving acctid.
                                    admin.mergePatient(p2, p1);
                                    epps.confirmTransaction(t.transactionId.GetValueOrDefault(), true, p1, p1 > 0);
                                }
                                else
                                    eppscancelTransaction(t.transactionId.GetValueOrDefault(), false, "Merge canceled because one of the records could not be found.");
                            }
                            break;

                        case "PATIENT_STATUS":
                            // Status changes are applied through the patient update path.
                            goto case "PATIENT_UPDATE";

                        case "EVENT_ADD":
                            try
                            {
                                // Events become appointments with patientId -1 and type "Event" so
                                // addAppointment can handle them.
                                Schedule s = addAppointment(admin, convertAppointment(t.@event));
                                update(s, null, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                // Other ApplicationExceptions are only logged here; the
                                // transaction is not cancelled.
                                if ("IGNORE".Equals(ee.Message))
                                {
                                    update(null, null, t.transactionId);
                                }
                                else
                                    ServiceSettings.ErrorToLog(ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Add Event error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;

                        case "EVENT_CANCEL":
                            goto case "APP_CANCEL";

                        case "EVENT_UPDATE":
                            try
                            {
                                // Applies provider, combined description and notes, duration and
                                // date/time from the event to the local schedule.
                                Schedule s = getSchedBy(t);
                                Schedule old = s != null ? s.Clone() : null;
                                s.empid = getEmpID(admin, t.@event.providerNpi);
                                // Description and notes are joined with a newline before cleanup.
                                s.notes = t.@event.description + "\n" + t.@event.notes;

                                // get rid of any trailing or leading atypical characters eg Title=  or ............ Title----  or Title===
                                for (int j = 20; j > 0; j--)
                                {
                                    String baddon = "Ã";
                                    for (int l = 0; l < j; l++)
                                        baddon += "?";
                                    s.notes = s.notes.Replace(baddon, "");
                                }
                                s.notes = s.notes.Replace("Â", "");

                                if (t.@event.durationSpecified)
                                    s.duration = t.@event.duration.GetValueOrDefault();

                                // convert eppoint DateTime eventDateTime to syrono separate Date and Time types
                                DateTime ed = DateTime.Parse(t.@event.eventDateTime);
                                // The local schedule keeps the date and the time in separate
                                // fields.
                                s.date = ed.Date;
                                s.time = ed;

                                update(s, old, t.transactionId);
                            }
                            catch (ApplicationException ee)
                            {
                                ServiceSettings.ErrorToLog(ee.Message);
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, ee.Message);
                            }
                            catch (Exception e)
                            {
                                ServiceSettings.ErrorToLog("Update Appointment error: " + Logger.ExceptionString(e, false));
                                eppscancelTransaction(t.transactionId.GetValueOrDefault(), true, e.Message);
                            }
                            break;
                        default:
                            // Caught by the per-transaction catch, so unknown codes are logged and
                            // left neither confirmed nor cancelled.
                            throw new ApplicationException("Transaction code not handled by GarteLix, please contact Crystal support");
                    }

                    #endregion
                }
                catch (Exception e)
                {
                    // Logs the code of the transaction that failed along with the exception.
                    ServiceSettings.ErrorToLog("Error encountered in retrieveEppointTransactions");
                    ServiceSettings.ErrorToLog("Transaction " + (i++) + "/" + transList.Length + ": " + t.transactionCode);
                    ServiceSettings.ErrorToLog(e);
                }
            }
        }


        /// <summary>
        /// Saves a patient unless its record is locked; a failed save creates a new record, and the
        /// result confirms with the acctid or cancels.
        /// </summary>
        void update(Patient p, long? transactionId)
        {
            if (p != null)
            {
                // A locked record returns without confirming or cancelling, so the transaction
                // stays open.
                String s = admin.getRecordLockedBy(1, p.acctid);
                if (String.IsNullOrEmpty(s))
                {
                    p.updated = true;

                    // Any false result from the save is treated as a missing record and a new one
                    // is created.
                    if (!savePatientInfo(p))
                    {
                        // Try to create if not found
                        p.acctid = createPatientRecord(p);
                    }

                    // Without a transaction id nothing is sent to the remote service.
                    if (transactionId.HasValue)
                        if (p.acctid > 0)
                            epps.confirmTransaction(transactionId.GetValueOrDefault(), true, p.acctid, true);
                        else
                            eppscancelTransaction(transactionId.GetValueOrDefault(), true, "Patient not updated");
                }
                else
                    return;
            }
            else
                eppscancelTransaction(transactionId.GetValueOrDefault(), true, "Patient not found");
        }

        /// <summary>
        /// Saves the schedule only when an old copy is given, then confirms with its schedid or
        /// cancels when there is none. A null schedule always cancels.
        /// </summary>
        void update(Schedule s, Schedule o, long? transactionId)
        {
            // Passing null for o skips the save, as the add paths do once the schedule is already
            // stored.
            if (o != null)
                admin.updateSched(s, o, true, false, true);

            int k = 0;
            if (s != null && s.schedid > 0)
                k = s.schedid;

            // Example: a freshly created schedule with schedid 512 confirms as 512; an empty
            // Schedule with schedid 0 cancels.
            if (k > 0)
                epps.confirmTransaction(transactionId.GetValueOrDefault(), true, k, true);
            else
                eppscancelTransaction(transactionId.GetValueOrDefault(), true, "Appointment not created");
            return;
        }

        /// <summary>
        /// Whole minutes between the two times, rounded down: 9:00 to 9:45:30 gives 45. A missing
        /// value gives 0, and a check-out before check-in gives a negative count.
        /// </summary>
        public static int differenceInMins(DateTime? din, DateTime? dout)
        {
            if (din.HasValue && dout.HasValue)
            {
                TimeSpan ts = dout.GetValueOrDefault().Subtract(din.GetValueOrDefault());
                return (int)Math.Floor(ts.TotalMinutes);
            }
            else
                return 0;
        }

        /// <summary>
        /// Finds the local patient through the remote patient id; returns null when the transaction
        /// has no patient or the id is not flagged as specified.
        /// </summary>
        private Patient getPatientBy(Transaction t, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            Patient p = null;
            PelleTix.Patient newp = t.patient;
            if (newp == null)
                return null;

            if (newp.patientIdSpecified)
                p = admin.getPatient(admin.getAcctidFromEppointidPatients((int)newp.patientId.Value), out alAddWrap);

            return p;
        }

        /// <summary>
        /// Finds the local schedule for an appointment or event transaction, choosing the path by
        /// the first three letters of the code. APP and PRE return an empty Schedule rather than
        /// null when nothing matches.
        /// </summary>
        private Schedule getSchedBy(Transaction t)
        {
            if (t == null)
                return null;

            Appointment appt;
            // A code shorter than three characters would make Substring throw, which the caller's
            // per-transaction catch logs.
            switch (t.transactionCode.Substring(0, 3))
            {
                case "APP":
                    appt = t.appointment;
                    // An empty Schedule has no schedid, so callers that reach update cancel the
                    // transaction.
                    if (appt == null)
                        return new Schedule();

                    // A numeric externalId is the local schedid that convertSched sent up, so it
                    // is tried first and its result is returned even when getSched finds nothing.
                    int k = 0;

                    // if eppoint knows our internal ID, try to find that first
                    if (int.TryParse(appt.externalId, out k))
                        return admin.getSched(k);

                    // Get by eppoint ID
                    Schedule[] s = admin.getSchedsEappoint((int)appt.appId.Value, 0, null);
                    // Next tries the remote appointment id, then the local patient plus exact
                    // appointment date and time.
                    if (s != null && s.Length > 0)
                        return s[0];

                    // Get by Patient/Date
                    s = admin.getSchedsEappoint(0, admin.getAcctidFromEppointidPatients((int)appt.patientId.Value), DateTime.Parse(appt.appDateTime));
                    if (s != null && s.Length > 0)
                        return s[0];

                    // Add if not known
                    addAppointments(admin, new Appointment[] { appt });

                    // Get as added
                    s = admin.getSchedsEappoint((int)appt.appId.Value, 0, null);
                    // Unknown appointments are added through addAppointments, which also sends the
                    // id mapping, and then looked up again by remote id.
                    if (s != null && s.Length > 0)
                        return s[0];

                    return new Schedule();

                case "EVE":
                    // wrong type from crystals standpoint
                    Event eve = t.@event;
                    // Events follow the same order but match on date and time alone and are never
                    // added here.
                    if (eve == null)
                        return new Schedule();

                    k = 0;

                    if (int.TryParse(eve.externalId, out k))
                        return admin.getSched(k);

                    s = admin.getSchedsEappoint((int)eve.eventId.Value, 0, null);
                    if (s != null && s.Length > 0)
                        return s[0];

                    s = admin.getSchedsEappoint(0, 0, DateTime.Parse(eve.eventDateTime));
                    if (s != null && s.Length > 0)
                        return s[0];

                    return new Schedule();

                case "PRE":
                    // Pre-appointments carry an appointment, so they use the appointment lookup.
                    goto case "APP";

                default:
                    // Patient codes never reach this method; any other prefix returns null.
                    return null;
            }

        }
        #endregion
        #region Process Patient changes


        protected void processPatientTransactions()
        {
        }
        // New skipped patients that need to be sent to eppoint
        public static void addPatients(NORMETOAdmin admin, PelleTix.Patient[] pats)
        {
            // for each skipped patient send to eppoint
            List<Mapping> mappingList = new List<Mapping>();

            // Adds or links each remote patient locally, then sends the acctid-to-remote-id
            // mappings back in one call.
            ServiceSettings.DebugToLog("Adding " + pats.Length + " to database.", debugflag());
            foreach (PelleTix.Patient ep in pats)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // addPatient returns an existing linked patient when the remote id is already
                // mapped, so repeated calls do not duplicate records.
                Patient p = addPatient(admin, ep, out alAddWrap);

                if (p != null && p.acctid > 0)
                {
                    if (AuditLog_Status.auditLogIsEnabled())
                        AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient's RALNEDOR internal acctid to Eppointment Mapping", new List<NORMETOAdmin.SubDataType>(), null);
                    Mapping m = new Mapping();
                    m.mapObject = "Patient";
                    // Assigns PMSId and sets its Specified flag in one expression; a non-positive
                    // acctid leaves the mapping out.
                    m.PMSIdSpecified = (m.PMSId = p.acctid) > 0;
                    m.TABId = ep.patientId;
                    m.TABIdSpecified = ep.patientIdSpecified;
                    if (m.PMSIdSpecified)
                        mappingList.Add(m);
                }
            }

            //update tab with new id
            if (mappingList.Count > 0)
            {
                // getSettings stores its result in the settings field, so ignoring the return
                // value still fills settings.
                ServiceSettings.DebugToLog("    Updating TAB with acctids.", debugflag());
                //update patPmsidArray
                if (settings == null)
                    getSettings(admin,servicename);

                if (epps == null)
                {
                    epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                    epps.Url = settings.url;
                }

                // One call sends every mapping collected above; each is then logged to the
                // appointment book.
                epps.updateMappingList(mappingList.ToArray());

                foreach (Mapping m in mappingList)
                    NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.debug, describe(m));
            }
            else
            {
                ServiceSettings.DebugToLog("    Nothing to update TAB with.", debugflag());
            }
        }



        /// <summary>
        /// Returns the local patient for a remote patient, linking an unlinked match or creating a
        /// new record. Returns null only when creation fails.
        /// </summary>
        public static Patient addPatient(NORMETOAdmin admin, PelleTix.Patient p, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // A nonzero mapped acctid means the patient is already linked and is returned without
            // changes.
            int acctid = admin.getAcctidFromEppointidPatients((int)p.patientId.Value);
            if (acctid != 0)
                return admin.getPatient(acctid, out alAddWrap);

            // Birth date converts with the same helper used elsewhere; an unreadable value is
            // searched as returned.
            DateTime? d = NORMETOAdmin.convertToDateTime(p.birthDate);
            // Fail Safe...should not happen because of front end validation
            if (string.IsNullOrEmpty(p.firstName))
                p.firstName = " ";

            // Empty first name and phone are replaced before the search and the conversion use
            // them.
            if (string.IsNullOrEmpty(p.primaryPhone))
                p.primaryPhone = string.Empty;

            AuditLog_RecordAction.AddWrapper searchWrap = null;
            // Searches by first name, last name and birth date.
            Patient[] ps = admin.getPatsWhere(p.firstName, p.lastName, d, string.Empty, out searchWrap, true);

            // Linking happens only when the search returns two or more rows and the first row has
            // no remote id; a single match falls through to creating a new record.
            if (ps.Length > 1 && ps[0].eppointid == 0)
            {
                ps[0].eppointid = (int)p.patientId.Value;
                savePatientInfo(ps[0]);
                return ps[0];
            }

            // Patient not found in crystal database so add him/her
            Patient newp = convertPat(admin, p);
            // convertPat builds the local record, including xml fields and the mapped location.
            int new_acctid = createPatientRecord(newp);
            // Only a negative result counts as failure; 0 is stored as the new acctid.
            if (new_acctid < 0)
            {
                NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.error, "Patient NOT added to database " + describeFull(newp));
                ServiceSettings.ErrorToLog("Patient was NOT added to database " + describeFull(p));
                return null;
            }
            ServiceSettings.DebugToLog("Patient added to database " + describe(p), debugflag());
            newp.acctid = new_acctid;
            return newp;
        }

        /// <summary>
        /// Log text for a local patient with both local and remote ids.
        /// </summary>
        public static string describe(Patient p)
        {
            if (p == null) return "{null}";

            StringBuilder sb = new StringBuilder()
              .Append("{ ").Append("acctid:").Append(p.acctid);
            sb.Append(", ").Append("eppointid:").Append(p.eppointid);
            sb.Append(", ").Append("dob:").Append(p.birthday);
            sb.Append(", ").Append("first:").Append(p.patient_first_name);
            sb.Append(", ").Append("last:").Append(p.patient_last_name);
            sb.Append(" }");

            return sb.ToString();
        }

        /// <summary>
        /// Saves through updatePatientWS; falls back to NORMETOAdmin.Admin when the static admin
        /// was never set, as when static helpers run before construction.
        /// </summary>
        public static bool savePatientInfo(Patient p)
        {
            if (admin == null)
            {
                admin = NORMETOAdmin.Admin;
            }

            bool success = admin.updatePatientWS(p);
            return success;
        }

        /// <summary>
        /// Creates the record and returns the new acctid; callers treat a negative value as
        /// failure.
        /// </summary>
        public static int createPatientRecord(Patient p)
        {
            if (admin == null)
            {
                ServiceSettings.ErrorToLog("static admin is null");
                admin = NORMETOAdmin.Admin;
            }
            int acctid = admin.createPatientWS(p);

            return acctid;
        }

        protected void processAppointmentTransactions()
        {
        }

        /// <summary>
        /// Finds or creates the local schedule for a remote appointment. The lookup order is remote
        /// id, then the local schedid carried in externalId, then patient plus date and time; none
        /// creates, one merges changes, and several throw.
        /// </summary>
        public static Schedule addAppointment(NORMETOAdmin admin, Appointment a)
        {
            // Find appointments to update
            Schedule[] s = admin.getSchedsEappoint((int)a.appId.Value, 0, null);
            // No local schedule carries this remote id yet.
            if (s.Length == 0)
            {
                // If the appointment is new
                if (String.IsNullOrEmpty(a.externalId))
                {
                    //New since external is not Crystal linked, search for an opening
                    // Can find more than 1 item

                    // Match by PatientId, DateTime
                    // Note this is a date and time match, so the appointment cannot change times or date
                    int acctid = admin.getAcctidFromEppointidPatients((int)a.patientId.Value);
                    // Patients with acctid 2 or below are not searched, leaving s empty so a new
                    // schedule is created.
                    if (acctid > 2)
                        s = admin.getSchedsEappoint(0, acctid, DateTime.Parse(a.appDateTime));

                    //Remove the canceled/deleted if any because cannot ever re-add.
                    List<Schedule> l = new List<Schedule>(s);
                    // Iterates the original array while removing from the copy, so the removal
                    // does not disturb the loop.
                    foreach (Schedule ch in s)
                        if (ch.cancelled || ch.deleted)
                            l.Remove(ch);
                    s = l.ToArray();
                }
                else
                {
                    //Else it is Crystal linked
                    int externalId = 0;

                    // externalId is this field sent out to Eppointment by us (Crystal) and then never changed.
                    int.TryParse(a.externalId, out externalId);
                    // externalId is parsed leniently; text that is not a number gives 0.
                    Schedule exapp = admin.getSched(externalId);

                    // Converting again gives the remote values to compare against the stored
                    // schedule.
                    Schedule newapp = convertSched(admin, a);
                    // If either is null the code falls through with s still empty, so a new
                    // schedule is created.
                    if (exapp != null && newapp != null)
                    {
                        // Both results return the existing schedule; a failed save is only logged.
                        if (!processAppointmentChanges(admin, exapp, newapp))
                        {
                            ServiceSettings.ErrorToLog("Error Updating Appt: Problem updating " + describeFull(a));
                            return exapp;
                        }
                        return exapp;
                    }
                }
            }

            //if unable to find appointment, try to add it
            if (0 == s.Length)
            {
                Schedule new_s = convertSched(admin, a);
                // The new schedule is saved and returned; callers read its schedid to confirm.
                admin.updateSchedWS(new_s);
                return new_s;
            }

            //if appointment found and unique, update it
            if (1 == s.Length)
            {
                // A unique match is updated in place through processAppointmentChanges.
                Schedule oldapp = s[0];
                Schedule newapp = convertSched(admin, a);
                if (oldapp != null && newapp != null)
                {
                    if (!processAppointmentChanges(admin, oldapp, newapp))
                    {
                        ServiceSettings.ErrorToLog("Error Updating Appt: Problem updating " + describeFull(a));
                        return oldapp;
                    }
                    return oldapp;
                }
            }

            // multiple appointments found
            if (DateTime.Parse(a.appDateTime) > DateTime.Now)
            {
                // Several matches for a future appointment are reported as an error the caller
                // cancels.
                throw new ApplicationException("Error Adding Appt: Multiple appointments found for " + describeFull(a));
            }
            // Several matches for a past appointment throw "IGNORE", which callers treat as
            // nothing to do.
            throw new ApplicationException("IGNORE");
        }

        public static void addAppointments(NORMETOAdmin admin, Appointment[] appts)
        {
            // The proxy may still be null when this is reached from getSchedBy before OnStart.
            if (epps == null)
            {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            List<Mapping> mappingList = new List<Mapping>();

            foreach (Appointment a in appts)
            {
                // Null entries in the array are skipped.
                if (a == null)
                {
                    continue;
                }

                try
                {
                    // A thrown ApplicationException skips only this appointment.
                    Schedule s = addAppointment(admin, a);

                    if (s != null)
                    {
                        Mapping m = new Mapping();
                        m.mapObject = "Appointment";
                        // Mapping is added only when the schedule has a positive schedid.
                        m.PMSIdSpecified = (m.PMSId = s.schedid) > 0;
                        m.TABId = a.appId;
                        m.TABIdSpecified = a.appIdSpecified;
                        if (m.PMSIdSpecified)
                            mappingList.Add(m);
                    }
                }
                catch (ApplicationException ee)
                {
                    // "IGNORE" is dropped silently; other messages go to the debug log.
                    if (!"IGNORE".Equals(ee.Message))
                        ServiceSettings.DebugToLog(Logger.ExceptionString(ee, false), debugflag());
                }
            }

            //update tab with new id
            try
            {
                // Mapping upload failures are logged and do not stop the caller.
                if (mappingList.Count > 0)
                {
                    epps.updateMappingList(mappingList.ToArray());

                    foreach (Mapping m in mappingList)
                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.debug, describe(m));
                }
            }
            catch (Exception e)
            {
                ServiceSettings.DebugToLog(Logger.ExceptionString(e, false), debugflag());
            }
        }

        /// <summary>
        /// Review existing record against new record and update (move) as necessary
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="oldapp"></param>
        /// <param name="newapp"></param>
        /// <returns></returns>
        protected static bool processAppointmentChanges(NORMETOAdmin admin, Schedule oldapp, Schedule newapp)
        {
            // Each of date, time, duration, doctor and type that differs appends a note line and
            // copies the new value. Example: time 09:00 to 09:30 appends "Eppointment.com changed
            // time from 09:00:00 to 09:30:00" and sets the new time.
            if (oldapp.date.GetValueOrDefault().Date != newapp.date.GetValueOrDefault().Date)
            {
                // Crystal User should not be able to change appt day; this means Eppoint changed.
                oldapp.notes = oldapp.notes + "\r\nEppointment.com changed date from " + oldapp.date.GetValueOrDefault().Date + " to " + newapp.date.GetValueOrDefault().Date;
                oldapp.date = newapp.date;
            }
            if (oldapp.time.GetValueOrDefault().TimeOfDay != newapp.time.GetValueOrDefault().TimeOfDay)
            {
                // Crystal User should not be able to change appt time
                oldapp.notes = oldapp.notes + "\r\nEppointment.com changed time from " + oldapp.time.GetValueOrDefault().TimeOfDay + " to " + newapp.time.GetValueOrDefault().TimeOfDay;
                oldapp.time = newapp.time;
            }
            if (oldapp.duration != newapp.duration)
            {
                // Crystal User should not be able to change appt duration for EPPOINT appts
                oldapp.notes = oldapp.notes + "\r\nEppointment.com changed duration from " + oldapp.duration + " to " + newapp.duration;
                oldapp.duration = newapp.duration;
            }
            // A non-positive new empid, as getEmpID returns for an unmapped provider, never
            // replaces the stored doctor.
            if (oldapp.empid != newapp.empid && newapp.empid > 0)
            {
                // Crystal User should not be able to change appt doctor
                oldapp.notes = oldapp.notes + "\r\nEppointment.com changed doctor from " + oldapp.empid + " to " + newapp.empid;
                oldapp.empid = newapp.empid;
            }
            if (oldapp.Typec != newapp.Typec)
            {
                // Crystal User should not be able to change appt type
                oldapp.notes = oldapp.notes + "\r\nEppointment.com changed type from " + oldapp.Typec + " to " + newapp.Typec;
                oldapp.Typec = newapp.Typec;
            }

            // update the offline_id
            oldapp.externalid = newapp.externalid;

            // externalid is copied unconditionally, then the merged record is saved and the save
            // result returned.
            return admin.updateSchedWS(oldapp);
        }

        #endregion
        #region TABSTATUS FROM Crystal log Logic and helper functions
        // Scan the appointment log to see if there were any status changes
        private bool isConfirmChanged(Schedule s)
        {
            // Delegates to admin.getStatusChanged for the confirmed status.
            return admin.getStatusChanged(s, Schedule.SchedStatus.confirmed);
        }

        private bool isCheckInChanged(Schedule s)
        {
            // Same check for the signed-in status.
            return admin.getStatusChanged(s, Schedule.SchedStatus.signedin);
        }
        private bool isCheckOutChanged(Schedule s)
        {
            // Same check for the signed-out status.
            return admin.getStatusChanged(s, Schedule.SchedStatus.signedout);
        }
        private bool isLeftMessageChanged(Schedule s)
        {
            // Same check for the left-message status.
            return admin.getStatusChanged(s, Schedule.SchedStatus.leftmessage);
        }
        private bool isRescheduled(Schedule s)
        {
            // Any nonzero reschedid counts as rescheduled.
            if (s.reschedid != 0)
                return true;
            return false;
        }
        private bool isChanged(Schedule s)
        {
            // Returns true for every schedule.
            return true;
        }
        #endregion
        #region TAB Model methods
        // Main methods for updating from Crystal to TAB Eppoint

        //  Send Model to send appt to tab
        protected void sendCrystalPatientChanges(DateTime updateAsOf)
        {
            // Returns at once during the initial run; sendCrystalNewPatients clears that flag
            // earlier in the same pass.
            if (settings.initialRun)
                return;

            //Get a user account
            UserAccount user = getUA();

            // Recreates the proxy from settings when it is missing.
            if (epps == null)
            {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Get Changed Crystal Patients
            Patient[] changedPats = admin.getWSPatientUpdates(updateAsOf, out alAddWrap);

            // The count includes records that are rejected below for their birth date.
            ServiceSettings.DebugToLog("Changed patient records to upload is " + changedPats.Length, debugflag());

            // Birth dates before this year-1900 cutoff, after today or missing are rejected.
            DateTime dt = new DateTime(1900, 1, 1);
            List<AuditLog_RecordAction.AddWrapper> alAddWraps = null;
            foreach (Patient p in changedPats)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
                // A rejected patient is logged and still passed to updatePatientEppointId, as an
                // uploaded one is.
                if (p.birthday == null || p.birthday > DateTime.Today || p.birthday < dt)
                {
                    // Points the audit entry at this patient only before recording the copy.
                    if (AuditLog_Status.auditLogIsEnabled() && alAddWrap != null && alAddWrap.auditLog != null)
                    {
                        alAddWrap.auditLog.acctid = p.acctid;
                        alAddWrap.auditLog.acctidList = null;
                        alAddWrap.auditLog.allPatients = false;
                        AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying patient name to log", new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, null);
                    }
                    ServiceSettings.WriteToLog("Error updating because birthdate unacceptable " + describe(p));
                    if (AuditLog_Status.auditLogIsEnabled())
                        ValneVo.Add(ref alAddWraps, alAddWrap2);
                    // Same call as the success path, so rejected records are handled locally the
                    // same way once logged.
                    admin.updatePatientEppointId(p);
                }
                else
                {
                    // Try just in case
                    PelleTix.Patient np = null;
                    // np stays null if conversion throws, which describe prints as "{null}".
                    try
                    {
                        //Make PelleTix.Patient
                        np = convertPat(admin, p);
                        //call the web service update patient method
                        epps.updatePatient(np, user);
                        // Runs only after the remote update returns without an exception.
                        admin.updatePatientEppointId(p);
                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadPt, describe(np));
                        ServiceSettings.DebugToLog("patient record processed " + describe(p), debugflag());
                    }
                    catch (SoapException sex)
                    {
                        // An expired-message fault ends the whole pass through mainProcess; other
                        // SOAP faults skip only this patient.
                        if (sex.Message.StartsWith("The message has expired"))
                            throw new ApplicationException("Local server time does not match the TAB server, please correct the time and try again.");
                        ServiceSettings.ErrorToLog("Error updating because TAB said [" + sex.Message + "] " + describe(np));
                    }
                    catch (Exception e)
                    {
                        ServiceSettings.ErrorToLog("The Following Error was found in sendCrystalPatientChanges with " + describe(p));
                        ServiceSettings.ErrorToLog(Logger.ExceptionString(e, false));
                    }
                    // Audit wrappers are collected and written in one call after the loop.
                    if (AuditLog_Status.auditLogIsEnabled())
                        ValneVo.Add(ref alAddWraps, alAddWrap2);
                }
            }

            // send the combined log off at once.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.convertAndAdd2(alAddWraps, NORMETOAdmin.DataActionType.Copy, "Copying", "to log file");
        }

        // New skipped patients that need to be sent to eppoint
        protected void sendCrystalNewPatients()
        {
            // Before the initial run finishes, uploads every local patient in chunks; afterwards,
            // uploads only the patients reported as skipped.
            if (epps == null) {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            // The regular path for every pass after the initial run.
            if (!settings.initialRun)
            {

                // for each skipped patient send to eppoint
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // Patients waiting for upload.
                Patient[] skipped = admin.getSkippedPatients(out alAddWrap);
                ServiceSettings.DebugToLog("New patients to upload is " + skipped.Length, debugflag());
                // The argument is a local Patient array, so this calls the uploading overload, not
                // the one that adds remote patients locally.
                addPatients(admin, skipped);

                ServiceSettings.DebugToLog("Resetting patients list.", debugflag());
                foreach (Patient p in skipped)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
                    ServiceSettings.DebugToLog("Resetting " + describe(p), debugflag());
                    if (AuditLog_Status.auditLogIsEnabled())
                    {
                        AuditLog_RecordAction.convertAndAdd2(alAddWrap2, NORMETOAdmin.DataActionType.Copy, "Copying", "to log file");
                    }
                    // Called for every skipped patient, including ones addPatients rejected.
                    admin.updatePatientEppointId(p);
                }
            }
            else if (settings.initialRun)
            {
                // Since this would only happen once, we don't care how much time it takes.

                int skip = 0;
                // Chunk size for the initial upload.
                int limit = 20;
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // skip++ runs after the offset is computed: offsets go 0, 20, 40 and so on, and
                // the loop ends at the first empty chunk.
                Patient[] ps = admin.getPatsChunk(limit, limit * skip++, out alAddWrap);
                while (ps.Length > 0)
                {
                    ServiceSettings.WriteToLog("Initial" + skip + " potential upload of " + ps.Length);
                    addPatients(admin, ps);
                    foreach (Patient p in ps)
                        admin.updatePatientEppointId(p);
                    ps = admin.getPatsChunk(limit, limit * skip++, out alAddWrap);
                }

                // Cleared only after every chunk has been uploaded, then saved with the cleanup
                // code "B" so the next start does not repeat it.
                settings.initialRun = false;
                // The initial sync does b first. Any that have been added after the initial sync skipped
                // will be processed, for the rare instance
                // (override when restoration or major change has occurred)
                settings.lastCleanUpCode = "B";
                settings.Save();
            }
        }

        /// <summary>
        /// Lazily builds the one UserAccount shared by every upload call.
        /// </summary>
        public static UserAccount getUA()
        {
            if (eppUser == null)
            {
                eppUser = new UserAccount();
                eppUser.userId = "GARTELIX";
                eppUser.firstName = "Crystal";
                eppUser.lastName = "Practice Management";
                eppUser.userType = "AUTO";
            }
            return eppUser;
        }

        // sends ws soap patients
        public static int addPatients(NORMETOAdmin admin, Patient[] newpats)
        {
            //First get the UserAccount
            UserAccount user = getUA();
            //Second connect to the PM Sync service using a proxy
            if (epps == null)
            {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            // Uploads local patients not yet linked, skipping any without first name, last name, a
            // birth date between the 1900 cutoff and today, or a usable phone. Returns how many
            // were sent; skip reasons go to the debug log.
            StringBuilder errors = new StringBuilder();
            int sentpats = 0;
            List<AuditLog_RecordAction.AddWrapper> alAddWraps = null;
            foreach (Patient p in newpats)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                // A positive eppointid means the patient is already linked.
                if (p.eppointid > 0)
                {
                    errors.AppendLine("skipping already linked " + describe(p));
                }
                else if (string.IsNullOrEmpty(p.patient_first_name))
                {
                    errors.AppendLine("skipping because a First Name is Required " + describe(p));
                    ValneVo.Add(ref alAddWraps, alAddWrap);
                }
                else if (string.IsNullOrEmpty(p.patient_last_name))
                {
                    errors.AppendLine("skipping because a Last Name is Required " + describe(p));
                    ValneVo.Add(ref alAddWraps, alAddWrap);
                }
                else if (p.birthday == null || p.birthday >= DateTime.Today ||
                         p.birthday <= new DateTime(1900, 1, 1))
                {
                    errors.AppendLine("skipping because a valid Birthdate is Required " + describe(p));
                    ValneVo.Add(ref alAddWraps, alAddWrap);
                }
                else
                {
                    //Make PelleTix.Patient
                    PelleTix.Patient np = convertPat(admin, p);

                    // convertPat sets primaryPhone only from a number with at least ten digits, so
                    // a seven-digit number alone leads to this skip.
                    if (string.IsNullOrEmpty(np.primaryPhone))
                    {
                        errors.AppendLine("skipping because a Phone Number is Required " + describe(p));
                        ValneVo.Add(ref alAddWraps, alAddWrap);
                    }
                    else
                    {

                        long eppointid = 0;
                        bool updateonly = true;
                        ServiceSettings.DebugToLog("addPatient called " + describe(p), debugflag());

                        try
                        {
                            //call the web service add patient method
                            epps.addPatient(np, user, out eppointid, out updateonly);
                            // The remote call returns the new remote id and whether it only
                            // updated an existing patient.
                            ServiceSettings.DebugToLog("addPatient returned " + updateonly + " : " + eppointid, debugflag());
                            //if we get a new appointId update the Crystal record
                            p.eppointid = (int)eppointid;
                            // The updated flag is set only when a positive remote id came back.
                            p.updated = eppointid > 0;

                            //update the Crystal Patient record
                            savePatientInfo(p);


                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadPt, describe(p));
                            ServiceSettings.DebugToLog("Patient updated in database " + describe(p), debugflag());

                            sentpats++;
                        }
                        catch (SoapException sex)
                        {
                            // A clock mismatch aborts the whole pass rather than failing every
                            // patient the same way.
                            if (sex.Message.StartsWith("The message has expired"))
                                throw new ApplicationException("Local server time does not match the TAB server, please correct the time and try again.");

                            string rethrow = "Could not send because [" + sex.Message + "] " + describe(p);

                            // A fault whose message starts with "406" is reported as an invalid
                            // phone number with the full record; a message shorter than three
                            // characters makes Substring throw out of this catch.
                            if ("406".Equals(sex.Message.Substring(0, 3)))
                                rethrow = "Tried to send, but encountered an invalid phone number " + describeFull(p);

                            errors.AppendLine(rethrow);
                        }
                        catch (Exception e)
                        {
                            string rethrow = "Could not send because [" + e.Message + "] " + describe(p);
                            if (e.InnerException != null && !string.IsNullOrEmpty(e.InnerException.Message))
                                rethrow = "Could not send because [" + e.InnerException.Message + "] " + describe(p);

                            ServiceSettings.DebugToLog(rethrow, debugflag());
                            ServiceSettings.ErrorToLog(e);
                            // Other failures are logged and the loop continues with the next
                            // patient.
                            errors.AppendLine(e.Message);
                        }
                        if (AuditLog_Status.auditLogIsEnabled())
                            ValneVo.Add(ref alAddWraps, alAddWrap);
                    }
                }
            }
            // send the combined log off at once
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.convertAndAdd2(alAddWraps, NORMETOAdmin.DataActionType.Copy, "Copying", "to log file");

            if (!string.IsNullOrEmpty(errors.ToString()))
                ServiceSettings.DebugToLog(errors.ToString(), debugflag());

            // Counts only patients whose remote add returned without an exception.
            return sentpats;
        }

        /// <summary>
        /// Uploads every local schedule not yet sent through addSchedules.
        /// </summary>
        protected void sendCrystalNewAppointments(DateTime updateAsOf)
        {
            //Easy, get all the new appointments, convert, and send
            Schedule[] tosend = admin.getSkippedScheds();
            // Count of schedules waiting for upload.
            ServiceSettings.DebugToLog("New appointments to upload is " + tosend.Length, debugflag());
            addSchedules(admin, tosend, updateAsOf);
        }

        // sends new Crystal appointments and events to TAB
        public static void addSchedules(NORMETOAdmin admin, Schedule[] newscheds, DateTime updateAsOf)
        {
            // Sends each schedule as an appointment when it has a linked patient, otherwise as a
            // blocked-out event, and stores any new remote id locally. Problems are gathered and
            // written to the log once at the end.
            UserAccount user = getUA();
            StringBuilder errors = new StringBuilder();

            foreach (Schedule s in newscheds)
            {
                try
                {
                    // An invalid location converts to an empty Appointment, which has no patient
                    // id and no provider, so it lands in the event branch and fails the provider
                    // check there.
                    Appointment eppAppt = convertSched(admin, s);
                    // Appointments with a linked patient but no eligible provider are skipped.
                    if (eppAppt.patientId > 0 && !hasEligibleProvider(eppAppt))
                    {
                        errors.AppendLine("Could not send appointment, No TAB Provider for [" + admin.getEmployee(s.empid).getSchedName() + "] " + describe(s));
                        continue;
                    }

                    string action = "Action ";
                    long newid = 0;
                    bool updateonly = true;

                    // patientIdSpecified is true only when the patient has a positive eppointid.
                    if (eppAppt.patientIdSpecified)
                    {
                        // A known remote id means update; otherwise add, which returns the new
                        // remote id.
                        if (eppAppt.appIdSpecified)
                        {
                            ServiceSettings.DebugToLog("updateAppointment called", debugflag());
                            epps.updateAppointment(eppAppt, user);
                            action = "Update ";
                            ServiceSettings.DebugToLog("updateAppointment returned", debugflag());
                        }
                        else
                        {
                            ServiceSettings.DebugToLog("addAppointment called", debugflag());
                            epps.addAppointment(eppAppt, user, out newid, out updateonly);
                            action = "Add ";
                            ServiceSettings.DebugToLog("addAppointment returned", debugflag());
                        }
                    }
                    else
                    {
                        // No patient means a blocked out time
                        Event evt = convertEvent(eppAppt);
                        // Events need an eligible provider too; otherwise the skip is recorded.
                        if (hasEligibleProvider(evt))
                        {
                            if (evt.eventIdSpecified)
                            {
                                ServiceSettings.DebugToLog("updateEvent called", debugflag());
                                epps.updateEvent(evt, user);
                                action = "Update Event ";
                                ServiceSettings.DebugToLog("updateEvent returned", debugflag());
                            }
                            else
                            {
                                ServiceSettings.DebugToLog("addEvent called", debugflag());
                                try
                                {
                                    // Event add failures are logged here and newid stays 0, so
                                    // nothing is written locally.
                                    epps.addEvent(evt, user, out newid, out updateonly);
                                }
                                catch (Exception ex)
                                {
                                    ServiceSettings.ErrorToLog(describeFull(evt));
                                    ServiceSettings.ErrorToLog("[" + ex.GetType().ToString() + "] " + ex.Message);
                                }
                                action = "Add Event ";
                                ServiceSettings.DebugToLog("addEvent returned", debugflag());
                            }
                        }
                        else
                        {
                            errors.AppendLine("Could not send appointment, No TAB Provider for [" + admin.getEmployee(s.empid).getSchedName() + "] " + describe(eppAppt));
                        }
                    }

                    // Only adds return a new id; updates leave newid at 0 and skip this local
                    // write.
                    if (newid > 0)
                    {
                        s.externalid = (int)newid;
                        admin.updateSchedExternalID(s, updateAsOf);
                        ServiceSettings.DebugToLog("schedule updated " + describe(s), debugflag());
                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, action + describe(s));
                    }
                }
                catch (SoapException sex)
                {
                    // A clock mismatch aborts the whole pass; other SOAP faults are recorded for
                    // this schedule only.
                    if (sex.Message.StartsWith("The message has expired"))
                        throw new ApplicationException("Local server time does not match the TAB server, please correct the time and try again.");

                    errors.Append("Could not send appointment ");
                    // A fault starting with "501" also logs which provider id the empid maps to.
                    if (sex.Message.Trim().StartsWith("501"))
                    {
                        errors.Append("[" + sex.Message + "] empid: " + s.empid + " maps to " + getProviderID(admin, s.empid));
                    }
                    else
                    {
                        errors.Append("[").Append(sex.Message).Append("]");
                        ServiceSettings.ErrorToLog("[" + sex.GetType().ToString() + "] " + sex.Message);
                    }
                    errors.AppendLine(" ").Append(describe(s));
                }
                catch (Exception e)
                {
                    // Non-SOAP failures are logged and the loop moves on.
                    ServiceSettings.DebugToLog("The Following Error was found in sendCrystalNewAppointments " + describe(s), debugflag());
                    ServiceSettings.ErrorToLog(e);
                }
            }

            if (!string.IsNullOrEmpty(errors.ToString()))
                ServiceSettings.WriteToLog(errors.ToString());
        }

        /// <summary>
        /// Sends cancellations for schedules deleted or cancelled since the cutoff, each once,
        /// grouped by location.
        /// </summary>
        protected void sendCrystalDeletedAppointments(DateTime updateAsOf)
        {
            UserAccount user = getUA();
            Schedule[] deleted = admin.getDeletedScheds(updateAsOf);
            Schedule[] canceled = admin.getCanceledScheds(updateAsOf);

            // Combine canceled and deleted without duplicates
            List<Schedule> tosend = new List<Schedule>();
            // Cancelled schedules are added first; deleted ones are added only when their schedid
            // is not already present.
            tosend.AddRange(canceled);
            // Nested scan, so the cost grows with the product of the two counts.
            foreach (Schedule d in deleted)
            {
                bool found = false;
                foreach (Schedule c in canceled)
                    if (d.schedid.Equals(c.schedid))
                        found = true;
                if (!found)
                    tosend.Add(d);
            }

            if (sortOnLocation == null)
                sortOnLocation = new SchedLocComparer();
            // Grouping by location means convertSched, reached through hasEligibleProvider,
            // refetches the cached office once per location instead of on every switch.
            tosend.Sort(sortOnLocation);

            ServiceSettings.DebugToLog("Deleted appointments to send is " + tosend.Count, debugflag());

            foreach (Schedule s in tosend)
            {
                // Schedules without an eligible provider are only marked locally.
                if (hasEligibleProvider(s))
                {
                    try
                    {
                        ServiceSettings.DebugToLog("cancelAppointment called", debugflag());
                        // Cancellation is by the remote id the schedule was linked with.
                        string result = epps.cancelAppointment(s.externalid, true, user);
                        ServiceSettings.DebugToLog("cancelAppointment returned", debugflag());
                        // Both results call updateSchedExternalID; only the log differs.
                        if ("SUCCESS".Equals(result))
                        {
                            admin.updateSchedExternalID(s, updateAsOf);
                            ServiceSettings.DebugToLog("appointment canceled on TAB " + describe(s), debugflag());
                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Deleted " + describe(s));
                        }
                        else
                        {
                            // A result other than "SUCCESS" is still marked locally and logged as
                            // an error.
                            admin.updateSchedExternalID(s, updateAsOf);
                            ServiceSettings.ErrorToLog("Tab did not cancel because [" + result + "] " + describe(s));
                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.error, "Tab did not cancel because [" + result + "] " + describe(s));
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception skips the local write for this schedule.
                        ServiceSettings.DebugToLog("The Following Error was found in sendCrystalDeletedAppointments " + describe(s), debugflag());
                        ServiceSettings.ErrorToLog(e.Message);
                        if (e.InnerException != null)
                        {
                            ServiceSettings.ErrorToLog(e.InnerException.Message);
                        }
                    }
                }
                else
                {
                    // Marked locally without any remote call.
                    admin.updateSchedExternalID(s, updateAsOf);
                    ServiceSettings.DebugToLog("skipped because of non TAB provider " + describe(s), debugflag());
                }
            }
        }

        protected void sendCrystalAppointmentChanges(DateTime updateAsOf)
        {
            UserAccount user = getUA();
            // Creates the proxy when missing, and its Url is set from settings on every call.
            if (epps == null)
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
            epps.Url = settings.url;

            // Schedules changed since the cutoff; each change-log entry is replayed remotely by
            // type.
            Schedule[] changed = admin.getWSupdates(updateAsOf);
            ServiceSettings.DebugToLog("Changed appointments to upload is " + changed.Length, debugflag());

            foreach (Schedule s in changed)
            {
                try
                {
                    // Schedules without an eligible provider skip the replay but are still marked
                    // below.
                    if (hasEligibleProvider(s))
                    {
                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        // The change log drives what is sent, so one schedule can cause several
                        // remote calls.
                        Frame_Log[] log = admin.getApptChanges(s.schedid, out alAddWrap);
                        if (AuditLog_Status.auditLogIsEnabled())
                            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Syncing logged Appointment changes to Eppointment", null, null);

                        // Only the first skipped entry is logged per schedule.
                        bool skipLogged = false;
                        foreach (Frame_Log l in log)
                        {
                            // Changes made by this service are not sent back
                            if (l.empid == -4)
                            {
                                if (!skipLogged)
                                {
                                    ServiceSettings.DebugToLog("skipped change because it came from TAB " + describe(s), debugflag());
                                    skipLogged = true;
                                }
                                continue;
                            }

                            ServiceSettings.DebugToLog("change found " + describe(l), debugflag());
                            // Log types are integers cast to ApptLogChange; unlisted types fall to
                            // default and are ignored.
                            switch ((Schedule.ApptLogChange)l.type)
                            {
                                case Schedule.ApptLogChange.Date:
                                case Schedule.ApptLogChange.Employee:
                                case Schedule.ApptLogChange.Duration:
                                    try
                                    {
                                        // Date, employee and duration changes send the whole
                                        // converted appointment as a reschedule, or as an event
                                        // update when no patient is linked.
                                        Appointment eppAppt = convertSched(admin, s);
                                        long newid = 0;
                                        bool updated = true;
                                        if (eppAppt.patientIdSpecified)
                                            epps.rescheduleAppointment(eppAppt, user, out newid, out updated);
                                        else
                                            epps.updateEvent(convertEvent(eppAppt), user);

                                        // A changed remote id is stored on s in memory and written
                                        // by updateSchedExternalID at the end of the schedule
                                        // loop.
                                        if (updated && newid != s.externalid)
                                        {
                                            s.externalid = (int)newid;
                                            ServiceSettings.DebugToLog("rescheduleAppointment returned [" + newid + "] " + describe(eppAppt), debugflag());
                                        }
                                        else
                                            ServiceSettings.DebugToLog("rescheduleAppointment returned [" + updated + "] " + describe(eppAppt), debugflag());
                                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, " New Time " + describe(s));
                                    }
                                    catch (Exception ex)
                                    {
                                        // A message starting with "501" is logged with the empid's
                                        // mapped provider id.
                                        if (ex.Message.StartsWith("501"))
                                        {
                                            ServiceSettings.ErrorToLog("[" + ex.Message + "] empid: " + s.empid + " maps to " + getProviderID(admin, s.empid));
                                        }
                                        else
                                        {
                                            ServiceSettings.ErrorToLog("TAB returned [" + ex.Message + "] " + describe(s));
                                            ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                        }
                                    }
                                    break;

                                case Schedule.ApptLogChange.YearOut:
                                    try
                                    {
                                        // Sends the inverse of yearOut as the confirm value: true
                                        // when yearOut is false.
                                        string result = epps.confirmPreAppointment(s.externalid, true, !s.yearOut, true, user);
                                        ServiceSettings.DebugToLog("confirmPreAppointment returned [" + result + "] YearOut is flipped " + describe(s), debugflag());
                                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Confirm !YearOut " + describe(s));
                                    }
                                    catch (Exception ex)
                                    {
                                        ServiceSettings.ErrorToLog("confirmPreAppointment returned [" + ex.Message + "] YearOut is flipped " + describe(s));
                                        ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                    }
                                    break;

                                case Schedule.ApptLogChange.Status:
                                    // Status changes need a remote id and are skipped without one.
                                    if (s.externalid == 0)
                                        break;

                                    // Each status string is checked independently, so one log
                                    // entry matches at most one of these blocks.
                                    if (Schedule.statusString(Schedule.SchedStatus.signedin).Equals(l.notes))
                                    {
                                        // Check-in time is the log entry's time in the short time
                                        // format.
                                        string checkin = l.dtime.GetValueOrDefault().ToShortTimeString();
                                        try
                                        {
                                            string result = epps.checkinAppointment(s.externalid, true, checkin, user);
                                            ServiceSettings.DebugToLog("checkinAppointment returned [" + result + "] " + describe(s), debugflag());
                                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "CheckIn [" + result + "] " + describe(s));
                                        }
                                        catch (Exception ex)
                                        {
                                            ServiceSettings.ErrorToLog("checkinAppointment returned [" + ex.Message + "] " + describe(s));
                                            ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                        }
                                    }
                                    if (Schedule.statusString(Schedule.SchedStatus.signedout).Equals(l.notes))
                                    {
                                        string checkout = l.dtime.GetValueOrDefault().ToShortTimeString();
                                        try
                                        {
                                            string result = epps.checkoutAppointment(s.externalid, true, checkout, user);
                                            ServiceSettings.DebugToLog("checkoutAppointment returned [" + result + "] " + describe(s), debugflag());
                                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "CheckOut [" + result + "] " + describe(s));
                                        }
                                        catch (Exception ex)
                                        {
                                            ServiceSettings.ErrorToLog("checkoutAppointment returned [" + ex.Message + "] " + describe(s));
                                            ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                        }
                                    }
                                    if (Schedule.statusString(Schedule.SchedStatus.confirmed).Equals(l.notes))
                                    {
                                        try
                                        {
                                            // Sends the current confirmed flag rather than a fixed
                                            // true.
                                            string result = epps.confirmAppointment(s.externalid, true, s.confirmed, true, user);
                                            ServiceSettings.DebugToLog("confirmAppointment returned [" + result + "] " + describe(s), debugflag());
                                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Confirmed [" + result + "] " + describe(s));
                                        }
                                        catch (Exception ex)
                                        {
                                            ServiceSettings.ErrorToLog("confirmAppointment returned [" + ex.Message + "] " + describe(s));
                                            ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                        }
                                    }
                                    if (Schedule.statusString(Schedule.SchedStatus.leftmessage).Equals(l.notes))
                                    {
                                        try
                                        {
                                            string result = epps.messageLeftAppointment(s.externalid, true, s.leftMessage, true, user);
                                            ServiceSettings.DebugToLog("messageLeftAppointment returned [" + result + "] " + describe(s), debugflag());
                                            NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "LeftMsg [" + result + "] " + describe(s));
                                        }
                                        catch (Exception ex)
                                        {
                                            ServiceSettings.ErrorToLog("messageLeftAppointment returned [" + ex.Message + "] " + describe(s));
                                            ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                        }
                                    }
                                    if (Schedule.statusString(Schedule.SchedStatus.canceled).Equals(l.notes))
                                    {
                                        // Schedules with acctid above 2 cancel as appointments;
                                        // others cancel as events.
                                        if (s.acctid > 2)
                                        {
                                            try
                                            {
                                                string result = epps.cancelAppointment(s.externalid, true, user);
                                                ServiceSettings.DebugToLog("cancelAppointment returned [" + result + "] " + describe(s), debugflag());
                                                NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Canceled [" + result + "] " + describe(s));
                                            }
                                            catch (Exception ex)
                                            {
                                                ServiceSettings.ErrorToLog("cancelAppointment returned [" + ex.Message + "] " + describe(s));
                                                ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                string result = epps.cancelEvent(s.externalid, true, user);
                                                ServiceSettings.DebugToLog("cancelEvent returned [" + result + "] " + describe(s), debugflag());
                                                NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Canceled [" + result + "] " + describe(s));
                                            }
                                            catch (Exception ex)
                                            {
                                                ServiceSettings.ErrorToLog("cancelEvent returned [" + ex.Message + "] " + describe(s));
                                                ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                            }
                                        }
                                    }
                                    break;

                                case Schedule.ApptLogChange.Type:
                                case Schedule.ApptLogChange.Notes:
                                case Schedule.ApptLogChange.New:
                                    try
                                    {
                                        // Type, notes and new-record changes send a full update of
                                        // the converted appointment.
                                        Appointment eppAppt = convertSched(admin, s);
                                        epps.updateAppointment(eppAppt, user);
                                        NORMETOAdmin.Admin.addTheAppointmentBookLog(NORMETOAdmin.TheAppointmentBookLogType.uploadAppt, "Updated " + describe(s));
                                    }
                                    catch (Exception ex)
                                    {
                                        ServiceSettings.ErrorToLog("updateAppointment returned [" + ex.Message + "] " + describe(s));
                                        ServiceSettings.ErrorToLog(Logger.ExceptionString(ex, false));
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                        ServiceSettings.DebugToLog("schedule finished changes " + describe(s), debugflag());
                    }
                }
                catch (Exception e)
                {
                    ServiceSettings.DebugToLog("Error found in sendCrystalAppointmentChanges " + describe(s), debugflag());
                    ServiceSettings.ErrorToLog(Logger.ExceptionString(e, false));
                }
                // Called for every changed schedule, even after an exception or when the provider
                // is ineligible.
                admin.updateSchedExternalID(s, updateAsOf);
            }
        }

        /// <summary>
        /// Converts CRYSTAL -> TAB Service provider id using the provider configuration.
        /// Returns -1 if the doctor is not mapped to a TAB provider.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="empid"></param>
        /// <returns></returns>
        protected static long getProviderID(NORMETOAdmin admin, int empid)
        {
            //if the doctor is not on tab, then just don't send the appt.
            string providerdata = getProviderData(admin);
            // Finds the Column_Provider_Crystal element whose text equals the empid and parses the
            // text of its parent's first child as the remote provider id. Example: empid 7 inside
            // a row whose first child is "12" returns 12; no row, empty text or a parse failure
            // returns -1.
            if (!string.IsNullOrEmpty(providerdata))
            {
                StringReader sr = new StringReader(providerdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));
                XmlNode node =
                    doc.SelectSingleNode("//Column_Provider_Crystal[.='" + empid + "']");
                // Each node along the path is checked, so a malformed row returns -1 instead of
                // throwing.
                if (node != null && node.ParentNode != null && node.ParentNode.FirstChild != null &&
                    !string.IsNullOrEmpty(node.ParentNode.FirstChild.InnerText))
                {
                    try
                    {
                        long eppoint = long.Parse(node.ParentNode.FirstChild.InnerText);
                        return eppoint;
                    }
                    catch (Exception)
                    {
                    }
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Converts Eppointment -> CNI service provider id.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="providerID"></param>
        /// <returns></returns>
        protected static int getEmpID(NORMETOAdmin admin, String providerID)
        {
            // Scans Column_Provider_Eppoint elements in document order and returns the parsed last
            // child of the first row whose text starts with the given provider id; -1 when none
            // parses.
            string providerdata = getProviderData(admin);
            if (!string.IsNullOrEmpty(providerdata))
            {
                StringReader sr = new StringReader(providerdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));
                XmlNodeList list = doc.GetElementsByTagName("Column_Provider_Eppoint");
                foreach (XmlElement elem in list)
                {
                    // StartsWith, not equality, so the first row whose text begins with the given
                    // id wins.
                    if (elem.InnerText.StartsWith(providerID))
                    {
                        try
                        {
                            // A parse failure on a matching row is swallowed and the scan
                            // continues.
                            return int.Parse(elem.ParentNode.LastChild.InnerText);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Converts CNI -> TAB Appt Type
        ///     For now, this works from crystal types to office_id.
        ///     
        /// Each tab site will have to be configured prior to install using username/password/officeID.  The reason for this is
        /// offices that share a tablet have different TAB appointment types for their office.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected static string getAppType(NORMETOAdmin admin, int type)
        {
            // Looks up the Column_AppType_Crystal element equal to the local type and returns its
            // row's first child text. An empty result makes convertSched fall back to the office's
            // first exam type.
            string appdata = getApptTypeData(admin);
            if ("" != appdata)
            {
                StringReader sr = new StringReader(appdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));

                XmlNode node =
                    doc.SelectSingleNode("//Column_AppType_Crystal[.='" + type + "']");
                // Missing row, parent, first child or text all give an empty string.
                if (node == null || node.ParentNode == null || node.ParentNode.FirstChild == null ||
                    string.IsNullOrEmpty(node.ParentNode.FirstChild.InnerText))
                {
                    return String.Empty;
                }
                return node.ParentNode.FirstChild.InnerText;
            }
            return String.Empty;
        }

        /// <summary>
        /// Converts TAB -> CNI Appt Type using the chosen office.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected static int getSchedType(NORMETOAdmin admin, string type)
        {
            // Looks up the Column_eppointAppType element equal to the remote type and parses its
            // row's last child as the local type; -1 when missing or not a number.
            string appdata = getApptTypeData(admin);
            if ("" != appdata)
            {
                StringReader sr = new StringReader(appdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));
                // The type text goes into the XPath literal as is.
                XmlNode node = doc.SelectSingleNode("//Column_eppointAppType[.='" + type + "']");
                if (node == null || node.ParentNode == null || node.ParentNode.LastChild == null ||
                    string.IsNullOrEmpty(node.ParentNode.LastChild.InnerText))
                {
                    return -1;
                }
                try
                {
                    return int.Parse(node.ParentNode.LastChild.InnerText);
                }
                catch (Exception)
                {
                }
            }
            return -1;
        }

        /// <summary>
        /// Needs to scan the server/login_id mapping and get the first match, return the default on failure.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="locid">This is an int because the table currently accepts negative values, and -1 has been
        /// used since the beginning of time to indicate no location.  So don't use Crystal to pass in -1, since it will break.</param>
        /// <returns></returns>
        protected static string getOfficeNum(NORMETOAdmin admin, int locid)
        {
            // With a single location, locid 0 means location 1; with several locations, 0 has no
            // office and returns empty.
            if (locid == 0 && !admin.multiLocation)
                locid = 1;

            if (locid == 0 && admin.multiLocation)
                return String.Empty;

            string locdata = getLocationData(admin);
            if ("" != locdata)
            {
                StringReader sr = new StringReader(locdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));
                XmlNode node =
                    doc.SelectSingleNode("//Column_Location_Crystal[.='" + locid + "']");

                // A missing row is logged and returns empty, which isValidLocation treats as
                // invalid.
                if (node == null)
                {
                    if (locid == 0 && admin.multiLocation)
                        return String.Empty;
                    ServiceSettings.ErrorToLog("Location " + locid + " not found in locations table.");
                    return String.Empty;
                }

                // Returns the Column_Location_TAB sibling's text; a row without one returns empty.
                foreach (XmlNode n in node.ParentNode.ChildNodes)
                    if (n.Name.Equals("Column_Location_TAB"))
                        return n.InnerText;
            }
            return String.Empty;
        }

        protected static int getLocID(NORMETOAdmin admin, string officenum)
        {
            // Reverse of getOfficeNum: finds the Column_Location_TAB element equal to the office
            // number and parses its row's last child as the local locid; -1 when missing or not a
            // number.
            string locdata = getLocationData(admin);
            if ("" != locdata)
            {
                StringReader sr = new StringReader(locdata);
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlReader.Create(sr));
                XmlNode node =
                    doc.SelectSingleNode("//Column_Location_TAB[.='" + officenum + "']");
                if (node == null || node.ParentNode == null || node.ParentNode.LastChild == null ||
                    string.IsNullOrEmpty(node.ParentNode.LastChild.InnerText))
                {
                    return -1;
                }
                try
                {
                    return int.Parse(node.ParentNode.LastChild.InnerText);
                }
                catch (Exception)
                {
                }
            }
            return -1;
        }


        /// <summary>
        /// Returns only the digits of the given string.
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private static string getNum(string num)
        {
            // Keeps only the digits in order; "(555) 123" gives "555123", and null or empty gives
            // an empty string.
            if (string.IsNullOrEmpty(num))
                return String.Empty;

            char[] nums = num.ToCharArray();
            StringBuilder retnum = new StringBuilder();
            for (int i = 0; i < nums.Length; i++)
                if (char.IsDigit(nums[i]))
                    retnum.Append(nums[i]);

            return retnum.ToString();
        }



        #endregion
        #region Converters

        /// <summary>
        /// Copies remote patient fields onto a local record without saving it. Phones, email,
        /// marital status, guardian, sex, name, address and birth date change only when the remote
        /// values are present, and notes are rebuilt from remote notes, existing notes and
        /// insurance data.
        /// </summary>
        protected static void updateCNIPatient(Patient c, PelleTix.Patient p)
        {
            if (c == null)
            {
                DebugTABToLog("Crystal Patient is null");
                return;
            }
            if (p == null)
            {
                DebugTABToLog("TAB Patient is null");
                return;
            }

            // Alternate phone
            if (!string.IsNullOrEmpty(p.altPhoneType) && !string.IsNullOrEmpty(p.altPhone))
            {
                // The alternate phone is applied first, so a primary phone of the same type
                // overwrites it below.
                switch (p.altPhoneType)
                {
                    case "Home":
                        // A space is added after each closing parenthesis: "(555)1234567" becomes
                        // "(555) 1234567".
                        c.patient_home_phone = p.altPhone.Replace(")", ") ");
                        break;
                    case "Work":
                        c.patient_work_phone = p.altPhone.Replace(")", ") ");
                        break;
                    case "Cell":
                        c.xml = CNIcomponent.updateXML(c.xml, "MM", p.altPhone.Replace(")", ") "));
                        break;
                    default:
                        c.xml = CNIcomponent.updateXML(c.xml, "J", p.altPhone.Replace(")", ") "));
                        break;
                }
            }

            // Primary phone
            if (!string.IsNullOrEmpty(p.primaryPhoneType) && !string.IsNullOrEmpty(p.primaryPhone))
            {
                // Primary phone goes into the field its type names; an unknown type goes into the
                // "J" xml field.
                switch (p.primaryPhoneType)
                {
                    case "Home":
                        c.patient_home_phone = p.primaryPhone.Replace(")", ") ");
                        break;
                    case "Work":
                        c.patient_work_phone = p.primaryPhone.Replace(")", ") ");
                        break;
                    case "Cell":
                        c.xml = CNIcomponent.updateXML(c.xml, "MM", p.primaryPhone.Replace(")", ") "));
                        break;
                    default:
                        c.xml = CNIcomponent.updateXML(c.xml, "J", p.primaryPhone.Replace(")", ") "));
                        break;
                }
            }
            else if (!string.IsNullOrEmpty(p.primaryPhone))
            {
                // A primary phone without a type is stored in the "J" xml field.
                c.xml = CNIcomponent.updateXML(c.xml, "J", p.primaryPhone.Replace(")", ") "));
            }

            if (!string.IsNullOrEmpty(p.email))
                c.xml = CNIcomponent.updateXML(c.xml, "AA", p.email);
            if (!string.IsNullOrEmpty(p.maritalStatus))
                c.xml = CNIcomponent.updateXML(c.xml, "p", p.maritalStatus);

            // Insurance notes
            StringBuilder insNotes = new StringBuilder();
            // The insurance block is built when the carrier, group or policy is set, or when the
            // phone is set; the second block needs the first.
            if (!(string.IsNullOrEmpty(p.insCarrier) && string.IsNullOrEmpty(p.insGroup) && string.IsNullOrEmpty(p.insPolicy)) || !string.IsNullOrEmpty(p.insPhone))
            {
                insNotes.Append("«TAB Ins1»«").Append(p.insCarrier).Append("»«").Append(p.insPolicy).Append("»«").Append(p.insPhone).Append("»«").Append(p.insGroup).AppendLine("»");
                if (!(string.IsNullOrEmpty(p.altInsCarrier) && string.IsNullOrEmpty(p.altInsGroup) && string.IsNullOrEmpty(p.altInsPolicy)) || !string.IsNullOrEmpty(p.altInsPhone))
                    insNotes.Append("«TAB Ins2»«").Append(p.altInsCarrier).Append("»«").Append(p.altInsPolicy).Append("»«").Append(p.altInsPhone).Append("»«").Append(p.altInsGroup).AppendLine("»");
            }

            // Existing local notes from the "CC" field; a missing value becomes empty.
            string notes = CNIcomponent.getStrFromXML(c.xml, "CC");
            if (string.IsNullOrEmpty(notes))
                notes = string.Empty;
            ServiceSettings.DebugToLog(notes, debugflag());

            // Get rid of unwanted TAB character codes
            for (int j = 20; j > 0; j--)
            {
                // Same longest-run-first cleanup used on appointment notes.
                string baddon = "Ã";
                for (int l = 0; l < j; l++)
                    baddon += "?";
                notes = notes.Replace(baddon, "");
            }
            string cleaned = notes.Replace("Â", "");
            if (string.IsNullOrEmpty(cleaned))
                cleaned = string.Empty;

            // Remove the old TAB insurance block
            if (cleaned.Contains("«TAB Ins1»"))
            {
                // Any failure while cutting the old block is logged and the notes are used as
                // cleaned so far.
                try
                {
                    int start = cleaned.IndexOf("«TAB Ins1»");
                    int end = cleaned.IndexOf("«TAB Ins1»");
                    // Moves end to each later "»" until none remains, so the cut runs from the
                    // first "«TAB Ins1»" marker through the last "»" in the notes, covering any
                    // second insurance block as well.
                    for (; cleaned.IndexOf("»", end + 1) > end; end = cleaned.IndexOf("»", end + 1))
                    {
                    }
                    // Removes the block, then strips line breaks left at the cut position.
                    cleaned = cleaned.Remove(start, end - start + 1);
                    if (!string.IsNullOrEmpty(cleaned))
                        for (; cleaned[start].Equals('\r') || cleaned[start].Equals('\n'); cleaned = cleaned.Remove(start, 1))
                        {
                        }
                    ServiceSettings.DebugToLog(cleaned, debugflag());
                }
                catch (Exception ex)
                {
                    ServiceSettings.ErrorToLog(ex.Message);
                    ServiceSettings.ErrorToLog(cleaned);
                }
            }

            // Merge the TAB notes with the existing notes
            StringBuilder newNotes = new StringBuilder();
            // Without remote notes this merge is skipped, and the stored notes become only the
            // insurance block, or empty.
            if (!string.IsNullOrEmpty(p.notes))
            {
                // Remote lines starting with "«" are insurance block lines and are dropped; the
                // fresh block is appended below.
                string[] tabLines = p.notes.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in tabLines)
                    if (!line.StartsWith("«"))
                        newNotes.AppendLine(line);

                // Existing lines are kept only when no remote line matches after trimming,
                // ignoring case.
                string[] addedLines = newNotes.ToString().Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                string[] oldLines = cleaned.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string oldLine in oldLines)
                {
                    if (!string.IsNullOrEmpty(oldLine))
                    {
                        bool found = false;
                        foreach (string added in addedLines)
                            if (added.Trim().Equals(oldLine.Trim(), StringComparison.CurrentCultureIgnoreCase))
                                found = true;
                        if (!found)
                            newNotes.AppendLine(oldLine);
                    }
                }
            }
            // The new insurance block is added last and the result replaces the "CC" field.
            if (!string.IsNullOrEmpty(insNotes.ToString()))
                newNotes.AppendLine(insNotes.ToString());
            ServiceSettings.DebugToLog(newNotes.ToString(), debugflag());
            c.xml = CNIcomponent.updateXML(c.xml, "CC", newNotes.ToString());

            if (!string.IsNullOrEmpty(p.guardianFirst) && !string.IsNullOrEmpty(p.guardianLast))
                c.xml = CNIcomponent.updateXML(c.xml, "GG", p.guardianLast + ", " + p.guardianFirst);

            // char.TryParse sets sex to '\0' on failure, and '\0' is not a letter, so an empty or
            // multi-character value leaves patient_sex unchanged.
            char sex = '9';
            char.TryParse(p.sex, out sex);
            if (char.IsLetter(sex))
                c.patient_sex = sex;

            // Names are replaced only when both first and last are given; middle name follows them
            // even when empty.
            if (!string.IsNullOrEmpty(p.lastName) && !string.IsNullOrEmpty(p.firstName))
            {
                c.patient_last_name = p.lastName;
                c.patient_first_name = p.firstName;
                c.patient_middle_name = p.middleName;
            }
            // Address fields are replaced as a group only when address1 and city are both given.
            if (!string.IsNullOrEmpty(p.address1) && !string.IsNullOrEmpty(p.city))
            {
                c.patient_address1 = p.address1;
                c.patient_address2 = p.address2;
                c.patient_city = p.city;
                c.patient_state = p.state;
                c.patient_zip = p.postalCode;
            }
            if (!string.IsNullOrEmpty(p.birthDate))
                c.birthday = NORMETOAdmin.convertToDateTime(p.birthDate);
            // Stores the remote id so the record stays linked.
            if (p.patientId.HasValue)
                c.eppointid = (int)p.patientId.Value;
        }

        protected static Patient convertPat(NORMETOAdmin admin, PelleTix.Patient p)
        {
            // Builds a new local patient from a remote one; null text fields are replaced with
            // empty strings on the remote object itself before use.
            if (p.middleName == null) p.middleName = "";
            if (p.address1 == null) p.address1 = "";
            if (p.address2 == null) p.address2 = "";
            if (p.altPhone == null) p.altPhone = "";
            if (p.city == null) p.city = "";
            if (p.email == null) p.email = "";
            if (p.state == null) p.state = "";
            if (p.postalCode == null) p.postalCode = "";
            if (p.primaryPhone == null) p.primaryPhone = "";

            // Alternate phone goes into the "J" field regardless of its type.
            string xml = CNIcomponent.makexml(p.altPhone, "J");
            xml += CNIcomponent.makexml(p.email, "AA");
            xml += CNIcomponent.makexml(p.maritalStatus, Patient.getPattern(Patient.pfields.marital_status));

            // getInsId returns 0 for no name, -1 for an unknown carrier and the insurance id on a
            // match; only a positive id is stored.
            int insid = getInsId(admin, p.insCarrier);
            if (insid > 0)
                xml += CNIcomponent.makexml((long)insid, "aa");
            xml += CNIcomponent.makexml(p.insGroup, "ac");
            xml += CNIcomponent.makexml(p.insPolicy, "ab");

            insid = getInsId(admin, p.altInsCarrier);
            if (insid > 0)
                xml += CNIcomponent.makexml((long)insid, "ba");
            xml += CNIcomponent.makexml(p.altInsGroup, "bc");
            xml += CNIcomponent.makexml(p.altInsPolicy, "bb");

            if (!string.IsNullOrEmpty(p.guardianFirst) && !string.IsNullOrEmpty(p.guardianLast))
                xml += CNIcomponent.makexml(p.guardianLast + ", " + p.guardianFirst, "GG");

            StringBuilder insNotes = new StringBuilder();
            // This condition differs from the one in updateCNIPatient: the insurance phone alone
            // does not start a block here.
            if (!(string.IsNullOrEmpty(p.insCarrier) && string.IsNullOrEmpty(p.insGroup)) || !string.IsNullOrEmpty(p.insPolicy))
            {
                insNotes.Append("«TAB Ins1»«").Append(p.insCarrier).Append("»«").Append(p.insPolicy).Append("»«").Append(p.insPhone).Append("»«").Append(p.insGroup).AppendLine("»");
                if (!(string.IsNullOrEmpty(p.altInsCarrier) && string.IsNullOrEmpty(p.altInsGroup)) || !string.IsNullOrEmpty(p.altInsPolicy))
                    insNotes.Append("«TAB Ins2»«").Append(p.altInsCarrier).Append("»«").Append(p.altInsPolicy).Append("»«").Append(p.altInsPhone).Append("»«").Append(p.altInsGroup).AppendLine("»");
            }
            // The "A" field is set to "Y" on every patient created this way.
            xml = CNIcomponent.updateXML(xml, "CC", insNotes.ToString());
            xml = CNIcomponent.updateXML(xml, "A", "Y");

            // An empty sex becomes 'U'; a value longer than one character makes char.Parse throw.
            char sex = string.IsNullOrEmpty(p.sex) ? 'U' : char.Parse(p.sex);
            int locid = getLocID(admin, p.storeNumber);

            // The new patient has acctid 0 and carries the remote patient id and the location
            // mapped from the store number.
            Patient newp = new Patient(0, 0, p.lastName, p.firstName, p.middleName, p.address1, p.address2, p.city, p.state, p.postalCode,
                sex, "", "", p.primaryPhone, "", "", "", NORMETOAdmin.convertToDateTime(p.birthDate), xml, 0L, 0L, 0, (int)p.patientId.Value,
                (DateTime?)null, (DateTime?)null, locid, 'L', "", false, (DateTime?)null, false, (DateTime?)null);
            return newp;
        }

        protected static PelleTix.Patient convertPat(NORMETOAdmin admin, Patient pat)
        {
            // Records an audit copy of demographics before they leave the local database.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction action = new AuditLog_RecordAction(pat.acctid, (List<int>)null, false, (long?)null, (DateTime?)null, "patients", 0L, (string)null,
                    NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                action.subDataTypeList = new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics };
                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(action);
                AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient Demographics to Eppointment Patient", null, null);
            }

            PelleTix.Patient np = new PelleTix.Patient();
            // Every text field passes through GetCleanXMLString so the SOAP message carries no
            // characters outside its allowed set.
            np.lastName = GetCleanXMLString(pat.patient_last_name);
            np.middleName = GetCleanXMLString(pat.patient_middle_name);
            np.firstName = GetCleanXMLString(pat.patient_first_name);
            if (pat.birthday.HasValue)
                np.birthDate = pat.birthday.GetValueOrDefault().ToShortDateString();
            else
                np.birthDate = string.Empty;

            // Phones, in order of preference: home, cell, work, other
            string home = NORMETOAdmin.formatRemoveNonDigits(pat.patient_home_phone);
            string cell = NORMETOAdmin.formatRemoveNonDigits(pat.getValue("MM"));
            string work = NORMETOAdmin.formatRemoveNonDigits(pat.patient_work_phone);
            string other = NORMETOAdmin.formatRemoveNonDigits(pat.getValue("J"));
            // Phones need more than nine digits; the first usable of home, cell, work and other
            // becomes primary and the next usable one becomes alternate. Example: no home phone, a
            // ten-digit cell and a ten-digit work number give primary "Cell" and alternate "Work".
            int minDigits = 9;
            // Digits only, so formatting characters do not count toward the length.
            if (!string.IsNullOrEmpty(home) && home.Length > minDigits)
            {
                np.primaryPhone = NORMETOAdmin.displayPh(home, true);
                np.primaryPhoneType = "Home";
                if (!string.IsNullOrEmpty(cell) && cell.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(cell, true);
                    np.altPhoneType = "Cell";
                }
                else if (!string.IsNullOrEmpty(work) && work.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(work, true);
                    np.altPhoneType = "Work";
                }
                else if (!string.IsNullOrEmpty(other) && other.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(other, true);
                    np.altPhoneType = null;
                }
            }
            else if (!string.IsNullOrEmpty(cell) && cell.Length > minDigits)
            {
                np.primaryPhone = NORMETOAdmin.displayPh(cell, true);
                np.primaryPhoneType = "Cell";
                if (!string.IsNullOrEmpty(work) && work.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(work, true);
                    np.altPhoneType = "Work";
                }
                else if (!string.IsNullOrEmpty(other) && other.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(other, true);
                    np.altPhoneType = null;
                }
            }
            else if (!string.IsNullOrEmpty(work) && work.Length > minDigits)
            {
                np.primaryPhone = NORMETOAdmin.displayPh(work, true);
                np.primaryPhoneType = "Work";
                if (!string.IsNullOrEmpty(other) && other.Length > minDigits)
                {
                    np.altPhone = NORMETOAdmin.displayPh(other, true);
                    np.altPhoneType = null;
                }
            }
            else if (!string.IsNullOrEmpty(other) && other.Length > minDigits)
            {
                np.primaryPhone = NORMETOAdmin.displayPh(other, true);
                np.primaryPhoneType = null;
            }

            // externalId carries the local acctid so remote records can be matched back.
            np.externalId = pat.acctid.ToString();
            if (pat.eppointid != 0)
            {
                np.patientId = pat.eppointid;
                np.patientIdSpecified = true;
            }
            np.address1 = GetCleanXMLString(pat.patient_address1);
            np.address2 = GetCleanXMLString(pat.patient_address2);
            np.city = GetCleanXMLString(pat.patient_city);
            np.postalCode = GetCleanXMLString(pat.patient_zip);
            np.state = GetCleanXMLString(pat.patient_state);

            // An email that fails checkEmail is sent as empty with opt-out set.
            string email = checkEmail(pat.getValue("AA"));
            np.email = GetCleanXMLString(email);
            if (string.IsNullOrEmpty(email))
            {
                np.emailOptOut = true;
                np.emailOptOutSpecified = true;
            }

            // Insurance carrier and phone come from the linked insurance record; group and policy
            // come from the patient even when that record is missing.
            if (pat.getIntValue("aa") != 0)
            {
                Insurance ins = admin.getInsurance(pat.getIntValue("aa"));
                if (ins != null)
                {
                    np.insCarrier = GetCleanXMLString(ins.getValue("b"));
                    np.insPhone = GetCleanXMLString(ins.getValue("g"));
                }
                np.insGroup = GetCleanXMLString(pat.getValue("ac"));
                np.insPolicy = GetCleanXMLString(pat.getValue("ab"));
            }
            if (pat.getIntValue("ba") != 0)
            {
                Insurance ins = admin.getInsurance(pat.getIntValue("ba"));
                if (ins != null)
                {
                    np.altInsCarrier = GetCleanXMLString(ins.getValue("b"));
                    np.altInsPhone = GetCleanXMLString(ins.getValue("g"));
                }
                np.altInsGroup = GetCleanXMLString(pat.getValue("bc"));
                np.altInsPolicy = GetCleanXMLString(pat.getValue("bb"));
            }

            np.maritalStatus = GetCleanXMLString(pat.getValue(Patient.pfields.marital_status));
            np.sex = pat.patient_sex.ToString();
            np.notes = GetCleanXMLString(pat.getValue("CC"));

            // A guardian stored as "Last, First" splits into two fields; any other shape goes
            // entirely into guardianLast.
            string guardian = GetCleanXMLString(pat.getValue("GG"));
            if (!string.IsNullOrEmpty(guardian))
            {
                string[] names = guardian.Split(new char[] { ',' });
                if (names.Length.Equals(2))
                {
                    np.guardianLast = GetCleanXMLString(names[0]);
                    np.guardianFirst = GetCleanXMLString(names[1].Trim());
                }
                else
                    np.guardianLast = GetCleanXMLString(guardian);
            }
            return np;
        }

        public static string GetCleanXMLString(string dirty)
        {
            // Null becomes empty, characters outside the regex class are removed, and the two
            // listed characters are then stripped.
            string notNull = NORMETOAdmin.notNull(dirty);
            string clean = Regex.Replace(notNull, "[^\\x09\\x0A\\x0D\\x20-\\xD7FF\\xE000-\\xFFFD\\x10000-x10FFFF]", "");
            clean = clean.Replace("Ã", string.Empty).Replace("Â", string.Empty);
            return clean;
        }

        public static string fixNotes()
        {
            // Cleans stored appointment notes and patient insurance notes, saves every record
            // returned by the two queries, and returns a summary for the start-up log.
            if (admin == null)
            {
                ServiceSettings.ErrorToLog("static admin is null");
                admin = NORMETOAdmin.Admin;
            }

            // Appointment notes
            Schedule[] scheds = admin.getSchedsWithBadTABNotes();
            int schedsFixed = 0;
            foreach (Schedule s in scheds)
            {
                // Only notes containing one of these patterns are counted as fixed, though every
                // returned record is saved.
                if (s.notes.Contains("Ã?") || s.notes.Contains("Â?") || s.notes.Contains("â?"))
                    schedsFixed++;
                Schedule old = s.Clone();
                string notes = s.notes;
                // Removes each listed character followed by 20 question marks, then 19, down to 1;
                // longer runs go first so shorter patterns never leave stray question marks.
                for (int j = 20; j > 0; j--)
                {
                    foreach (string bad in new string[] { "Ã", "Â", "â" })
                    {
                        string baddon = bad;
                        for (int l = 0; l < j; l++)
                            baddon += "?";
                        notes = notes.Replace(baddon, "");
                    }
                }
                s.notes = notes;
                admin.updateSched(s, old, true, false, true);
            }

            // Patient insurance notes
            Patient[] pats = admin.getPatientsWithBadTABNotes();
            int patsFixed = 0;
            foreach (Patient p in pats)
            {
                // Insurance notes are counted as fixed only when question marks sit next to a
                // block marker.
                string insNotes = p.getInsNotes();
                if (insNotes.Contains("?»") || insNotes.Contains("?«"))
                    patsFixed++;
                Patient old = p.Clone();
                // Any run of question marks before a marker collapses to the marker: "??«" becomes
                // "«".
                insNotes = Regex.Replace(insNotes, "\\?*\\xAB", "«");
                insNotes = Regex.Replace(insNotes, "\\?*\\xBB", "»");
                p.setPatValue(Patient.pfields.ins_notes, insNotes);
                admin.updatePatient(p, old, true);
            }

            // Counts both the records found and those counted as fixed.
            return scheds.Length + "  appointment long notes found.  " + schedsFixed + " appointments fixed. \n" + pats.Length + "  patient long notes found.  " + patsFixed + " patients fixed.";
        }

        protected static Event convertEvent(Appointment a)
        {
            // Copies appointment fields into an event for blocked-out time; the description is
            // always "Blocked Out".
            Event evt = new Event();
            evt.createDate = a.createDate;
            evt.createDateSpecified = a.createDateSpecified;
            evt.createdBy = a.createdBy;
            evt.description = "Blocked Out";
            evt.duration = a.duration;
            evt.durationSpecified = a.durationSpecified;
            evt.eventDateTime = a.appDateTime;
            evt.eventId = a.appId;
            evt.eventIdSpecified = a.appIdSpecified;
            evt.externalId = a.externalId;
            evt.modifyDate = a.modifyDate;
            evt.modifyDateSpecified = a.modifyDateSpecified;
            evt.notes = a.notes;
            evt.providerNpi = a.providerNpi;
            evt.storeNumber = a.storeNumber;
            evt.userId = a.userId;
            return evt;
        }

        protected static Appointment convertAppointment(Event a)
        {
            // Turns an event into an appointment with patient id -1, type "Event" and
            // pre-appointment flag "N", so appointment-based code can process it.
            Appointment appt = new Appointment();
            appt.patientId = -1L;
            appt.patientIdSpecified = true;
            appt.createDate = a.createDate;
            appt.createDateSpecified = a.createDateSpecified;
            appt.createdBy = a.createdBy;
            appt.duration = a.duration;
            appt.durationSpecified = a.durationSpecified;
            appt.appDateTime = a.eventDateTime;
            appt.appId = a.eventId;
            appt.appIdSpecified = a.eventIdSpecified;
            appt.externalId = a.externalId;
            appt.modifyDate = a.modifyDate;
            appt.modifyDateSpecified = a.modifyDateSpecified;
            appt.notes = a.notes;
            appt.providerNpi = a.providerNpi;
            appt.storeNumber = a.storeNumber;
            appt.userId = a.userId;
            appt.appType = "Event";
            appt.preAppFlag = "N";
            return appt;
        }

        public static string cleanedOfTabChars(string inputstring)
        {
            // Removes every "??" pair first, then each listed character with up to two question
            // marks before or after it.
            if (string.IsNullOrEmpty(inputstring))
                return string.Empty;

            // Example: "A??B" becomes "AB" before the character loop runs.
            string cleaned = inputstring.Replace("??", "");
            for (int i = 0; i < badTABchars.Length; i++)
            {
                // j runs 2, 1, 0, so longer patterns go first and j = 0 removes the bare
                // character.
                for (int j = 2; j >= 0; j--)
                {
                    string baddon = badTABchars[i];
                    for (int l = 0; l < j; l++)
                        baddon += "?";
                    cleaned = cleaned.Replace(baddon, "");

                    baddon = badTABchars[i];
                    for (int l = 0; l < j; l++)
                        baddon = "?" + baddon;
                    cleaned = cleaned.Replace(baddon, "");
                }
            }
            return cleaned;
        }

        protected static Appointment convertSched(NORMETOAdmin admin, Schedule appt)
        {
            // Builds the remote appointment for a local schedule. An invalid location returns an
            // empty Appointment, which callers treat as having no patient and no eligible
            // provider.
            if (appt == null)
                ServiceSettings.ErrorToLog("Cannot convert a null appointment.");

            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction action = new AuditLog_RecordAction(appt.acctid, (List<int>)null, false, (long?)appt.schedid, (DateTime?)null, "appts", 0L, (string)null,
                    NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
                action.description = "Converting Appointment to Eppointment";
                AuditLog_RecordAction.add(action);
            }

            if (epps == null)
            {
                epps = BrarevoWS.getPMSyncService(settings.userName, settings.password);
                epps.Url = settings.url;
            }

            // Office number from the schedule's location via the location table.
            string officeNum = getOfficeNum(admin, appt.locid);
            // With the literal "null" as locid, only IGNORE, NONE or an empty office number is
            // invalid.
            if (!isValidLocation(officeNum, "null"))
            {
                ServiceSettings.DebugToLog("Invalid Location " + officeNum, debugflag());
                return new Appointment();
            }

            // Refetches the shared office when none is cached or its store number differs.
            if (office == null || !NORMETOAdmin.areEqual(office.storeNumber, officeNum))
            {
                if (!string.IsNullOrEmpty(officeNum))
                {
                    ServiceSettings.DebugToLog("getOfficeByNumber called for " + officeNum, debugflag());
                    office = epps.getOfficeByNumber(officeNum);
                    ServiceSettings.DebugToLog("getOfficeByNumber returned", debugflag());
                }
            }

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // A missing patient on a schedule with acctid above 0 is logged; conversion continues
            // without a patient id.
            Patient pat = admin.getPatient(appt.acctid, out alAddWrap);
            if (pat == null && appt.acctid > 0)
                ServiceSettings.ErrorToLog("patient is null for " + describe(appt));

            Appointment eppAppt = new Appointment();
            DateTime date = appt.date.GetValueOrDefault();
            DateTime time = appt.time.GetValueOrDefault();
            // The '|' separators are swapped for '/' afterwards because '/' in a .NET format
            // string is the culture's date separator; the result looks like "MM/dd/yyyy 02:30 PM".
            eppAppt.appDateTime = new StringBuilder().Append(date.ToString("MM|dd|yyyy").Replace('|', '/')).Append(' ').Append(time.ToString("hh:mm tt")).ToString();
            eppAppt.duration = appt.duration;
            eppAppt.durationSpecified = true;
            if (pat != null)
            {
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying Patient's Eppointment ID to Eppointment Appointment", new List<NORMETOAdmin.SubDataType>(), null);
                eppAppt.patientId = pat.eppointid;
            }
            // Only a positive eppointid counts, so schedules of unlinked patients upload as
            // events.
            eppAppt.patientIdSpecified = eppAppt.patientId > 0;
            // An unmapped provider becomes "-0000000001" and fails hasEligibleProvider.
            eppAppt.providerNpi = getProviderID(admin, appt.empid).ToString(npiFormat);
            eppAppt.notes = cleanedOfTabChars(appt.notes);

            string type = getAppType(admin, appt.Typec);
            // An unmapped type falls back to the office's first exam type when the office has any.
            if (string.IsNullOrEmpty(type) && office != null && office.examTypeArray.Length != 0)
                eppAppt.appType = office.examTypeArray[0].appType;
            else
                eppAppt.appType = type;

            // The local schedid goes out as externalId, which getSchedBy and addAppointment use to
            // find the schedule again.
            eppAppt.externalId = appt.schedid.ToString();
            eppAppt.storeNumber = officeNum;
            eppAppt.preAppFlag = appt.yearOut ? "Y" : "N";
            eppAppt.confirmFlag = appt.confirmed ? "Y" : "N";

            try
            {
                if (appt.signedin)
                {
                    if (appt.signedinTime.HasValue)
                        eppAppt.checkinTime = appt.signedinTime.Value.ToShortTimeString();
                    else
                        eppAppt.checkinTime = appt.getDateTime().GetValueOrDefault().ToShortTimeString();
                }
                if (appt.signedout)
                {
                    // A signed-out time longer than five characters gets a space after the fifth
                    // character, so "10:30AM" becomes "10:30 AM".
                    string signedOut = appt.getSignedOutTime();
                    if (!string.IsNullOrEmpty(signedOut) && signedOut.Length > 5)
                        eppAppt.checkoutTime = signedOut.Insert(5, " ");
                    else
                    {
                        // Without a stored sign-out time, check-out is the check-in time, or the
                        // appointment time, plus signedoutMin minutes.
                        DateTime? start = appt.signedinTime.HasValue ? appt.signedinTime : appt.getDateTime();
                        eppAppt.checkoutTime = start.GetValueOrDefault().AddMinutes(appt.signedoutMin).ToShortTimeString();
                    }
                }
            }
            catch (Exception e)
            {
                ServiceSettings.ErrorToLog(e);
            }

            eppAppt.appId = appt.externalid;
            // A remote id of 0 is treated as not yet linked, so callers add rather than update.
            eppAppt.appIdSpecified = eppAppt.appId.HasValue && eppAppt.appId.Value != 0;
            return eppAppt;
        }

        protected static Schedule convertSched(NORMETOAdmin admin, Appointment a)
        {
            // Builds a local schedule from a remote appointment without saving it; fields like
            // yearOut, confirmed and type are set only when the remote value is present or mapped.
            Schedule s = new Schedule();
            // A remote patient that is not mapped gives whatever acctid the lookup returns for an
            // unknown id.
            s.acctid = admin.getAcctidFromEppointidPatients((int)a.patientId.Value);
            s.externalid = (int)a.appId.Value;

            DateTime d = DateTime.MinValue;
            if (DateTime.TryParse(a.appDateTime, out d))
            {
                s.date = d.Date;
                s.time = d;
            }
            else
            {
                s.date = null;
                s.time = null;
            }

            // duration.Value throws when the remote duration is null.
            s.duration = a.duration.Value;
            s.empid = getEmpID(admin, a.providerNpi);
            s.locid = getLocID(admin, a.storeNumber);
            // An empty flag leaves yearOut at the new schedule's default.
            if (!string.IsNullOrEmpty(a.preAppFlag))
                s.yearOut = "Y".Equals(a.preAppFlag);

            // Check-out is read only when a check-in time is present.
            if (!string.IsNullOrEmpty(a.checkinTime))
            {
                s.signedin = true;
                s.signedinTime = NORMETOAdmin.convertToDateTime(a.checkinTime);
                if (!string.IsNullOrEmpty(a.checkoutTime))
                {
                    s.signedout = true;
                    s.signedoutMin = differenceInMins(NORMETOAdmin.convertToDateTime(a.checkinTime), NORMETOAdmin.convertToDateTime(a.checkoutTime));
                }
            }
            if (!string.IsNullOrEmpty(a.confirmFlag))
                s.confirmed = "Y".Equals(a.confirmFlag);

            // An unmapped type (-1) leaves Typec at the new schedule's default.
            int type = getSchedType(admin, a.appType);
            if (type > -1)
                s.Typec = type;

            string notes = a.notes;
            if (string.IsNullOrEmpty(notes))
                notes = string.Empty;
            // Same longest-run-first cleanup used elsewhere.
            for (int j = 20; j > 0; j--)
            {
                string baddon = "Ã";
                for (int l = 0; l < j; l++)
                    baddon += "?";
                notes = notes.Replace(baddon, "");
            }
            s.notes = notes.Replace("Â", "");
            return s;
        }

        protected static Schedule convertSched(NORMETOAdmin admin, Event a)
        {
            // Builds a local schedule for a remote event with acctid 0 and type 1.
            Schedule s = new Schedule();
            s.externalid = (int)a.eventId.Value;

            DateTime d = DateTime.MinValue;
            if (DateTime.TryParse(a.eventDateTime, out d))
            {
                s.date = d.Date;
                s.time = d;
            }
            else
            {
                s.date = null;
                s.time = null;
            }

            s.duration = a.duration.Value;
            // Uses admin.getEmpidFromNPI instead of the provider table that getEmpID reads.
            s.empid = admin.getEmpidFromNPI(a.providerNpi);
            s.acctid = 0;
            s.locid = getLocID(admin, a.storeNumber);
            // Null event notes would make the cleanup loop below throw.
            s.Typec = 1;

            string notes = a.notes;
            for (int j = 20; j > 0; j--)
            {
                string baddon = "Ã";
                for (int l = 0; l < j; l++)
                    baddon += "?";
                notes = notes.Replace(baddon, "");
            }
            s.notes = notes.Replace("Â", "");
            return s;
        }

        #endregion
        #region Column helpers

        /// <summary>
        /// A very simple quirk about our simple to use xml configuration file is that is must have an end tag.
        /// Specifically <Element /> wont parse, we either have to use <Element></Element> or <Element/>. Since 
        /// there are many Node children we do not check for the Empty ELement case.
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public static string getProviderData(NORMETOAdmin admin, string servicename)
        {
            // Reads the provider table from INI data; the servicename argument does not affect the
            // result.
            string service_config =
                admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointProviders);
            return service_config;
        }

        protected static string getProviderData(NORMETOAdmin admin)
        {
            // Convenience overload using the static service name.
            return getProviderData(admin, servicename);
        }

        public static string getApptTypeData(NORMETOAdmin admin, string servicename)
        {
            // Reads the appointment-type table from INI data.
            string service_config =
                admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointApptTypes);
            return service_config;
        }

        protected static string getApptTypeData(NORMETOAdmin admin)
        {
            // Convenience overload using the static service name.
            return getApptTypeData(admin, servicename);
        }

        public static string getLocationData(NORMETOAdmin admin, string servicename)
        {
            // Reads the location table from INI data.
            string temp = admin.getINIData(NORMETOAdmin.INI_FID_Types.EappointOffices);

            return temp;
        }

        protected static string getLocationData(NORMETOAdmin admin)
        {
            // Convenience overload using the static service name.
            return getLocationData(admin, servicename);
        }

        #endregion
        #region Generic helpers

        /// <summary>
        /// Returns the address if it looks like a valid email, otherwise null.
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        private static string checkEmail(string temp)
        {
            if (string.IsNullOrEmpty(temp))
                return null;
            int i = temp.IndexOf('@');
            if (i == -1 || i == 0)
                return null;
            if (!temp.IndexOf(' ').Equals(-1))
                return null;
            int j = temp.LastIndexOf('.');
            if (j == -1 || j < i)
                return null;

            return temp;
        }

        /// <summary>
        /// This compares component names that Eppoint does not provide an id for.
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static int getInsId(NORMETOAdmin admin, string name)
        {
            // Matches the trimmed carrier name against each insurance's "b" value ignoring case;
            // returns 0 for no name or "?", the insurance id on a match, and -1 when none matches.
            if (name != null)
                name = name.Trim();

            if (name == null || name.Equals("") || name.Equals("?")) return 0;
            Insurance[] ti = admin.getInsurances();
            for (int i = 0; i < ti.Length; i++)
            {
                string tname = ti[i].getValue("b");
                if (tname != null && tname.ToLower().Equals(name.ToLower()))
                    return ti[i].insid;
            }
            return -1;
        }

        #endregion

        #region Program entry and configuration methods

        public static void Main(string[] args)
        {
            // each of the service properties are configured from within the class constructor
            // to continue to be replicable with other services this convention should be retained
            // configuration reads from ini file have been hid behind the winservice settings.

            try
            {
                // Sets up application identity, the database connection and the acting employee,
                // then either runs one test pass or hands the instance to the service host.
                try
                {
                    RensaFen.setAppInfo(RensaFen.Application.EppointmentService, RensaFen.ApplicationSourceType.EppointmentService,
                                          RensaFen.WindowsApplicationType.Service, RensaFen.eppointmentServiceName);
                }
                catch (InvalidOperationException)
                {
                    // setAppInfo can throw InvalidOperationException; start-up then continues
                    // after logging whether the process is interactive.
                    ServiceSettings.DebugToLog(servicename + ":interactive=" + Environment.UserInteractive, debugflag());
                }

                // init log file for service
                ServiceSettings.DebugToLog(servicename + ":" + serviceversion, debugflag());

                ServiceSettings.DebugToLog("Main called", debugflag());

                NORMETOAdmin admin = new NORMETOAdmin("easyopti", "root", NORMETOAdmin.IPv6String("DB_PASSWORD_PLACEHOLDER"));
                // The service constructor loads settings through this admin, so the database is
                // set up first.
                admin.initWithDb();
                // Changes made by the service are recorded under employee -4, the id that
                // sendCrystalAppointmentChanges skips so they are not sent back.
                admin.currentEmp = new Employee(-4, "<B>1</B><b>TAB Sync</b>", true);

                ServiceSettings.DebugToLog("admin created", debugflag());
                CrystalEppointmentSync s = new CrystalEppointmentSync(admin);

                ServiceSettings.DebugToLog("Object created", debugflag());

                if (args != null && args.Length > 0)
                {
                    // "runtest" turns debug on and runs one pass directly, returning before the
                    // service host starts.
                    if (args[0].Equals("runtest"))
                    {
                        dbflag = true;
                        s.testService();
                        return;
                    }
                    else
                    {
                        // Any other argument keeps the configured debug mode and still starts the
                        // service.
                        dbflag = NORMETOAdmin.DebugMode;
                    }
                }
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] { s };

                // Blocks while the service control manager drives OnStart, OnStop and the other
                // handlers.
                ServiceBase.Run(ServicesToRun);

            }
            catch (Exception e)
            {
                ServiceSettings.ErrorToLog(e);
            }
        }

        private static void writeConsoleInstructions()
        {
            // Help text printed when Installer gets no usable option.
            Console.WriteLine("");
            Console.WriteLine("This program can be run several ways, but all require an option.");
            Console.WriteLine("");
            Console.WriteLine("The available options are as follows:");
            Console.WriteLine("");
            Console.WriteLine("      /install : This will install the Sync program as a ");
            Console.WriteLine("                 Windows Service on this computer");
            Console.WriteLine("");
            Console.WriteLine("    /uninstall : This will remove the Sync program as a ");
            Console.WriteLine("                 Windows Service from this computer");
            Console.WriteLine("");
        }

        public static void Installer(string[] args)
        {
            try
            {
                // Installs or uninstalls the service: args[0] is /install or /uninstall, args[1]
                // an optional service name and args[2] an optional file name in the assembly's
                // folder.
                string option = String.Empty;
                string ServiceName = String.Empty;
                string fullpath = String.Empty;
                // No arguments prints help and returns.
                if (args.Length < 1)
                {
                    // We should display a help screen
                    writeConsoleInstructions();
                    return;
                }
                else
                    option = args[0];
                // Without a second argument the name comes from the assembly file name.
                if (args.Length > 1)
                    ServiceName = args[1];
                else
                    ServiceName = servicename;
                if (args.Length > 2)
                {
                    // The assembly assumes win user paths
                    string[] pathArray = System.Reflection.Assembly.GetExecutingAssembly().Location.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                    // Example: assembly at "C:\Svc\Sync.exe" with args[2] "Other.exe" gives
                    // "C:\Svc\Other.exe".
                    fullpath = string.Join("\\", pathArray, 0, pathArray.Length - 1) + "\\" + args[2];
                }
                else fullpath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                // The install log is named after the service plus the current date and time.
                string logdatestring = DateTime.Now.ToString("yyyy-MMM-d") + "_" + DateTime.Now.ToString("HH-mm-ss");
                string fullpathnamelogfile = System.IO.Path.Combine(Logger.LogFolderPath, ServiceName + "_" + logdatestring + ".txt");

                // Options are compared case-insensitively.
                if (option != null && option.ToLower() == "/install")
                {
                    ServiceSettings.DebugToLog("Installing", debugflag());
                    System.Configuration.Install.TransactedInstaller installer = new System.Configuration.Install.TransactedInstaller();

                    ProjectInstaller instProj = new ProjectInstaller();
                    installer.Installers.Add(instProj);
                    // /assemblypath tells the installer which executable to register.
                    string logparm = string.Format("/assemblypath={0}", fullpath);
                    ServiceSettings.DebugToLog(logparm, debugflag());
                    string[] cmdline = { logparm };
                    System.Configuration.Install.InstallContext Context = new System.Configuration.Install.InstallContext(fullpathnamelogfile, cmdline);
                    installer.Context = Context;
                    // TransactedInstaller rolls back its steps when one fails.
                    installer.Install(new Hashtable());
                    ServiceSettings.DebugToLog("Finished Installing", debugflag());
                    return;
                }
                if (option != null && option.ToLower() == "/uninstall")
                {
                    ServiceSettings.DebugToLog("Uninstalling", debugflag());
                    System.Configuration.Install.TransactedInstaller installer = new System.Configuration.Install.TransactedInstaller();
                    ProjectInstaller instProj = new ProjectInstaller();
                    installer.Installers.Add(instProj);
                    string logparm = string.Format("/assemblypath={0}", fullpath);
                    ServiceSettings.DebugToLog(logparm, debugflag());
                    string[] cmdline = { logparm };
                    System.Configuration.Install.InstallContext Context = new System.Configuration.Install.InstallContext(fullpathnamelogfile, cmdline);
                    installer.Context = Context;
                    installer.Uninstall(null); // assuming that this will bomb if this service is not installed
                    ServiceSettings.DebugToLog("Finished Uninstalling", debugflag());
                    return;
                }


                writeConsoleInstructions();
            }
            catch (System.Configuration.Install.InstallException e)
            {
                // A SecurityException inside the install failure means the process lacks rights to
                // change services.
                if (e.InnerException != null && e.InnerException is System.Security.SecurityException)
                    Logger.MessageBoxShow("You do not have sufficient security authorization to change service settings.\nTry running program as Administrator.");
                else
                    Logger.MessageBoxShow(e);
            }
            catch (Exception e)
            {
                Logger.MessageBoxShow(e);
            }
        }
        #endregion

        #region "default constructor stuff"
        /// <summary>
        /// Designer container; Dispose releases it when set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stops and closes the timers; OnStart creates new ones on the next start.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                ServiceSettings.WriteToLog("GarteLix Service stopping");
                if (timer != null)
                    timer.Stop();
                ServiceSettings.DebugToLog("timer stopped", debugflag());
                if (timer != null)
                    timer.Close();
                if (backupTimer != null)
                    backupTimer.Stop();
                ServiceSettings.DebugToLog("bkptimer stopped", debugflag());
                if (timer != null)
                    backupTimer.Close();
            }
            catch (Exception ex)
            {
                ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }

        protected override void OnSessionChange(SessionChangeDescription changeDescription)
        {
            // Passes session changes to the base class without extra handling.
            base.OnSessionChange(changeDescription);
        }

        /// <summary>
        /// Restarts only the sync timer; the backup timer was left running during the pause.
        /// </summary>
        protected override void OnContinue()
        {
            try
            {
                ServiceSettings.WriteToLog("GarteLix Service unpaused");
                base.OnContinue();
                if (timer != null)
                    timer.Start();

                ServiceSettings.DebugToLog("Timer started", debugflag());

            }
            catch (Exception ex)
            {
                ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Stops the sync timer; the backup timer keeps ticking but restarts nothing while the
        /// service reports Paused.
        /// </summary>
        protected override void OnPause()
        {
            try
            {
                ServiceSettings.WriteToLog("GarteLix Service paused");
                base.OnPause();

                if (timer != null)
                    timer.Stop();

                ServiceSettings.DebugToLog("Timer stopped", debugflag());

            }
            catch (Exception ex)
            {
                ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                }
            }

        }

        /// <summary>
        /// Stops both timers without closing them.
        /// </summary>
        protected override void OnShutdown()
        {
            try
            {
                ServiceSettings.WriteToLog("GarteLix Service shutting down");
                base.OnShutdown();

                if (timer != null)
                    timer.Stop();

                if (backupTimer != null)
                    backupTimer.Stop();

            }
            catch (Exception ex)
            {
                ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    ServiceSettings.ErrorToLog(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }


        //Logs
        private static string stringOut(Appointment a)
        {
            // Short log label for an appointment.
            return "Appointment " + a.appDateTime;
        }

        /// <summary>
        /// Used to toggle on/off the development specific logging for all versions. Ignores dbflag which controls eppoint specific debugging.
        /// </summary>
        /// <param name="msg"></param>
        private static void DebugTABToLog(string msg)
        {
            // Logs when the debug flag is on or when the ezoptiServerName INI value is set.
            ServiceSettings.DebugToLog(msg, debugflag() || (string)IniSettings.GetIniValue<string>(IniSettings.Settings.ezoptiServerName, null, null) != null);
        }

        /// <summary>
        /// True when any value is below 26; an empty list gives false.
        /// </summary>
        public static bool hasMoreLetters(List<int> la)
        {
            if (la.Count < 1)
                return false;
            else if (la[0] < 26)
                return true;

            for (int i = 0; i < la.Count; i++)
                if (la[i] < 26)
                    return true;
            return false;
        }

        /// <summary>
        /// Builds letters from values where 0 is 'A', carrying any value above 25 into the element
        /// before it and dropping that element. Example: [0, 26] becomes [1] and returns "B"; [2,
        /// 5] returns "CF". The list passed in is changed.
        /// </summary>
        public static string getNextLetter(List<int> la)
        {
            List<char> lc = new List<char>(la.Count);

            int i = la.Count - 1;
            while (i >= 0)
            {
                if (la[i] > 25 && i > 0)
                {
                    la.RemoveAt(i);
                    la[i - 1]++;
                }
                else
                    lc.Add((char)((int)'A' + la[i]));
                i--;
            }

            lc.Reverse();
            StringBuilder sb = new StringBuilder();
            foreach (char ch in lc)
            {
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Percent done: rowcount plus each value times its power of 26 times rows, over 26 to the
        /// list length times rows. Example: [1, 2], rowcount 3, rows 10 gives 283 over 6760, so 4.
        /// </summary>
        public static int getProgress(List<int> la, int rowcount, int rows)
        {
            int n = (int)rowcount;
            for (int i = la.Count - 1; i >= 0; i--)
                n += (int)la[i] * (int)Math.Pow(26, la.Count - 1 - i) * (int)rows;

            return n * 100 / (int)((int)Math.Pow(26, la.Count) * rows);
        }

        /// <summary>
        /// Writes 1 plus each value under the key method plus its index, then "0" for the remaining
        /// indexes up to 8; [0, 3] with "M" writes "1" for M0, "4" for M1 and "0" for M2 to M8.
        /// </summary>
        public static void saveLetters(List<int> la, string method)
        {
            for (int i = 0; i < la.Count; i++)
                IniSettings.SetIniValue(null, (1 + la[i]).ToString(), method + i.ToString(), null);
            for (int i = la.Count; i < 9; i++)
                IniSettings.SetIniValue(null, "0", method + i.ToString(), null);
        }

        /// <summary>
        /// Rewrites the INI file keeping every line that does not start with the method prefix;
        /// failures are logged and leave the file as it was if reading failed.
        /// </summary>
        public static void resetIniFile(string method)
        {
            try
            {
                string line = null;
                System.IO.StreamReader sr = new System.IO.StreamReader(NORMETOAdmin.inifile);
                List<string> lines = new List<string>();
                int linecountread = 0;

                while ((line = sr.ReadLine()) != null)
                {
                    if (!line.StartsWith(method))
                    {
                        lines.Add(line);
                    }
                    linecountread++;
                }
                sr.Close();
                System.IO.StreamWriter sw = new System.IO.StreamWriter(NORMETOAdmin.inifile);
                for (int l = 0; l < lines.Count; l++)
                {
                    sw.WriteLine(lines[l]);
                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
            }
        }

        /// <summary>
        /// False for an office number that is empty, "IGNORE" or "NONE", or an empty locid string;
        /// true otherwise.
        /// </summary>
        public static bool isValidLocation(string officenumber, string locidstring)
        {
            if ("IGNORE".Equals(officenumber) || "NONE".Equals(officenumber) || string.IsNullOrEmpty(officenumber))
            {
                return false;
            }
            if (string.IsNullOrEmpty(locidstring))
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Standard component disposal followed by the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables pause, continue and shutdown events and names the service after the assembly
        /// file.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // CrystalEppointmentSync
            // 
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = CrystalEppointmentSync.servicename;
        }
    }
}
