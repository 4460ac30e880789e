/*
 * Pushes a practice's local configuration (office settings, email server settings, locations and
 * providers) to an online appointment website, and provides logging and connection helpers. Each
 * push compares two timestamps kept in a shared status XML string: an upload time saved when a
 * push starts and a last-update time saved when local data changes. A push runs only when the
 * local change is newer, when nothing was ever uploaded, or, for office and email, when "force" is
 * passed. updateAll chains the office, location, appointment-type and appointment steps, checking
 * a synchronize lock before each one. Remote reads and writes go through an EasyApptBean bound to
 * the cpmid; settings are changed by comparing against a freshly fetched settings list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Web;
using System.Threading;

using normeto.libs;
using normeto.opti.easyappt;
using normeto.opti.utilities;

namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        private NORMETOAdmin admin;
        public int cpmid;
        private EasyApptBean bean;
        public const int sync_days_into_the_past = 5;
        public const int sync_days_into_the_future = 62;
        public const int minimum_wait_seconds = 30;
        public const int default_wait_seconds = 120;

        public const int blank_customer = 6000001;
        public const string SYEFOLDER = "v3";

        private const int DATA_SIZE = 64;
        private const int maxReadErrorsAllowed = 4;

        public bool changesAttempted = false;

        /// <summary>
        /// Maps one integer ID to another. It starts empty for each manager instance.
        /// </summary>
        private Dictionary<int, int> pat_ID_map = new Dictionary<int, int>();

        private int reconnectAttempts = 0;

        BackgroundWorker bwProvider = null;
        BackgroundWorker bwSettings = null;
        List<CustomMessageBox> popups = new List<CustomMessageBox>();


        /// <summary>
        /// Uses the ID returned by admin.getGarteLixID() as the cpmid. This is the constructor
        /// updateEmailFromDB uses.
        /// </summary>
        public EasyApptManager(NORMETOAdmin admin)
            : this(admin, admin.getGarteLixID())
        {
        }

        /// <summary>
        /// The bean is created here, so every remote call made through this instance targets this
        /// cpmid. The debug flag is computed once at construction.
        /// </summary>
        public EasyApptManager(NORMETOAdmin admin, int cpmid)
        {
            this.admin = admin;
            this.cpmid = cpmid;
            bean = new EasyApptBean(cpmid);
            isDebugModeOn = this.isDebuggingOffice();
        }

        /// <summary>
        /// Log entries are dropped when no admin was supplied, so logging never throws on a null
        /// admin.
        /// </summary>
        public void log(NORMETOAdmin.ScheduleYourExamLogType t, string note)
        {
            if (admin != null)
                admin.addScheduleYourExamLog(t, note);
        }
        /// <summary>
        /// Logs the exception text at error level through the admin log above.
        /// </summary>
        public void log(Exception e)
        {
            log(NORMETOAdmin.ScheduleYourExamLogType.error,
                Logger.ExceptionString(e, false));
        }

        /// <summary>
        /// Gives a JSON dump for logging, or a fixed placeholder when the appointment is null.
        /// </summary>
        private string toString(OnlineAppointment a)
        {
            if (a == null)
                return "No Appointment";
            return obj2json(a);
        }

        /// <summary>
        /// Converts the schedule to an OnlineAppointment first, so it is logged in the same JSON
        /// shape as the appointment overload.
        /// </summary>
        private string toString(Schedule s) //[V2.3.1] added
        {
            if (s == null)
                return "No Appointment";
            return toString(toOnlineAppointment(s));
        }
        private string toString(OnlinePerson p)
        {
            if (p == null)
                return "No Patient";
            return obj2json(p);
        }

        public string getServer()
        {
            // The local test server (localhost) is used only when the database server is that same host. Any
            // other database server, including the fallback, maps to the online scheduler web server.
            if (getDBServer().Equals(NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.LocalTest)))
                return NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.LocalTest);

            return NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.OnlineScheduler);
        }

        public string getDBServer()
        {
            // Without a bean, the online scheduler database server is returned.
            if (bean != null)
                return bean.getDBServer();

            return NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.OnlineSchedulerDB);
        }


        /// <summary>
        /// This is called onLoad and if any data changes in CM.
        /// be careful not to update too often.
        /// </summary>
        public void updateAll(object sender, DoWorkEventArgs e)
        {
            // Each later step checks the lock again. If the lock is lost partway through, the
            // remaining steps are skipped, but the steps already done are not undone.
            if (getSynchronizeLockForAllClientsAndOnline(false))
            {
                log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Background Reset Starting");
                updateOfficeInfo(sender, e);

                if (getSynchronizeLockForAllClientsAndOnline(false))
                    resetLocations(sender, e);

                if (getSynchronizeLockForAllClientsAndOnline(false))
                    resetApptTypes(sender, e);

                // changesAttempted is cleared just before resyncAppointments. The loop below then
                // repeats only if that flag is true again once resync finishes.
                if (getSynchronizeLockForAllClientsAndOnline(false))
                    changesAttempted = false;

                if (getSynchronizeLockForAllClientsAndOnline(false))
                    resyncAppointments(sender, e);

                // Each pass clears the flag before calling resetAppointments. A pass that leaves
                // the flag false ends the loop; one that sets it again causes another pass.
                while (changesAttempted)
                {
                    changesAttempted = false;

                    if (getSynchronizeLockForAllClientsAndOnline(false))
                        resetAppointments(sender, e);
                }
            }
            else
                Logger.Write("UpdateAll failed: unable to get sync lock");
        }

        /// <summary>
        /// Returns true when no office upload time is recorded. When an upload time exists but no
        /// last-update time does, it records the upload time as the last-update time and returns
        /// false. Otherwise it compares the two: a last update at 10:05 after an upload at 10:00
        /// gives true. DateTime.Parse uses the current culture, so stored values must parse in that
        /// culture.
        /// </summary>
        private bool officeChangedSinceLastUpdate(string status)
        {
            string uploadTime = CNIcomponent.getStrFromXML(status, "OfficeUploadTime");
            if (String.IsNullOrEmpty(uploadTime))
                return true;

            string lastUpdateTime = CNIcomponent.getStrFromXML(status, "OfficeLastUpdateTime");
            if (String.IsNullOrEmpty(lastUpdateTime))     //[2.3.10]
            {
                saveStatusInfo("OfficeLastUpdateTime", uploadTime);     //always init to have value for next time
                return false;
            }

            return DateTime.Parse(lastUpdateTime) > DateTime.Parse(uploadTime);
        }
        /// <summary>
        /// Same rules as officeChangedSinceLastUpdate, applied to the EmailUploadTime and
        /// EmailLastUpdateTime keys.
        /// </summary>
        private bool emailChangedSinceLastUpdate(string status)
        {//[2.3.10]copied for email changes
            string uploadTime = CNIcomponent.getStrFromXML(status, "EmailUploadTime");
            if (String.IsNullOrEmpty(uploadTime))
                return true;

            string lastUpdateTime = CNIcomponent.getStrFromXML(status, "EmailLastUpdateTime");
            if (String.IsNullOrEmpty(lastUpdateTime))     //[2.3.10]
            {
                saveStatusInfo("EmailLastUpdateTime", uploadTime);     //always init to have value for next time
                return false;
            }

            return DateTime.Parse(lastUpdateTime) > DateTime.Parse(uploadTime);
        }

        public void updateOfficeEmail(object sender, DoWorkEventArgs e)
        {//[2.3.10]
            BackgroundWorker bw = null;
            // Progress is reported only when the worker allows it. Otherwise bw is set to null,
            // and every later ReportProgress call is skipped.
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                if (bw.WorkerReportsProgress)
                    bw.ReportProgress(0, "Email Settings");
                else
                    bw = null;
            }

            // The "force" argument skips the timestamp check. Without it, the push runs only if
            // the email settings changed after the last upload.
            if ((e != null && e.Argument != null && e.Argument.ToString().Equals("force")) ||
                 emailChangedSinceLastUpdate(readStatusInfo()))
            {
                // The upload time is saved before any remote call. A push that fails partway is
                // then not retried until the email settings change again.
                saveStatusNow("EmailUploadTime");    //[V2.3.6] log time to prevent repeated sync attempts

                // Collects the values sent, for the single log line at the end. The password is
                // stored there only as a mask.
                Dictionary<string, string> entries = new Dictionary<string, string>();

                string emailAddr = String.Empty;
                string pass = String.Empty;
                string host = String.Empty;
                string port = String.Empty;

                string notifyEmail = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.NotifyAddress);
                // When the custom email option is off, the account, password, host and port come
                // from the admin's company email settings instead of the scheduler's own settings.
                bool useCM_email = !EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.CustomEmailOption);

                if (!useCM_email)
                {
                    emailAddr = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailUsername);
                    pass = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailPassword);
                    host = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailServer);
                    port = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailPort);
                }
                else
                {   //[V2.7.11] use email info from Company / ACCESS MODEM
                    Email emailSetup = admin.getEmailSettings();
                    emailAddr = emailSetup.username;
                    pass = emailSetup.password;
                    host = emailSetup.server;
                    port = emailSetup.port.ToString();
                }

                if (bw != null) bw.ReportProgress(5);

                // The current remote settings are fetched once. deleteSetting uses this list to
                // decide whether a key exists remotely before deleting it.
                List<OnlineSetting> onlines = getOnlineSettings();

                if (bw != null) bw.ReportProgress(35);
                // Each field follows the same pattern: a non-empty value is written remotely, and
                // an empty one removes the remote key so no stale value remains.
                if (!String.IsNullOrEmpty(notifyEmail))
                {
                    addSetting(onlines, "notify_email", notifyEmail);
                    entries.Add("notify_email", notifyEmail);
                }
                else
                    deleteSetting(onlines, "notify_email");

                if (bw != null) bw.ReportProgress(38);
                if (!String.IsNullOrEmpty(host))
                {
                    addSetting(onlines, "email_host", host);
                    entries.Add("email_host", host);
                }
                else
                    deleteSetting(onlines, "email_host");

                if (bw != null) bw.ReportProgress(40);
                if (!String.IsNullOrEmpty(port))
                {
                    entries.Add("email_port", port);
                    addSetting(onlines, "email_port", port);

                    //[V2.3.10]auto-determine SSL
                    switch (port)
                    {
                        case "465":
                            {
                                addSetting(onlines, "email_secure", "ssl");
                                entries.Add("email_secure", "ssl");
                                break;
                            }
                        case "587":
                            {
                                addSetting(onlines, "email_secure", "tls");
                                entries.Add("email_secure", "tls");
                                break;
                            }
                        default:
                            {
                                deleteSetting(onlines, "email_secure");
                                break;
                            }
                    }
                }
                else
                {
                    deleteSetting(onlines, "email_port");
                    deleteSetting(onlines, "email_secure");
                }

                if (bw != null) bw.ReportProgress(50);
                // Authentication is turned on only when both an email address and a port are
                // present. Otherwise email_auth is "0" and the stored user and password are
                // removed.
                bool isAuthPossible = !String.IsNullOrEmpty(emailAddr) && !String.IsNullOrEmpty(port);   //need email address & port
                if (isAuthPossible)
                {
                    addSetting(onlines, "email_auth", "1");
                    entries.Add("email_auth", "1");

                    if (bw != null) bw.ReportProgress(55);
                    if (!String.IsNullOrEmpty(emailAddr))
                    {
                        addSetting(onlines, "email_user", emailAddr);
                        entries.Add("email_user", emailAddr);
                    }

                    if (bw != null) bw.ReportProgress(60);
                    if (!String.IsNullOrEmpty(pass))
                    {
                        addSetting(onlines, "email_pass", pass);
                        entries.Add("email_pass", "********");
                    }
                }
                else
                {
                    addSetting(onlines, "email_auth", "0");
                    entries.Add("email_auth", "0");

                    deleteSetting(onlines, "email_user");
                    deleteSetting(onlines, "email_pass");
                }

                if (bw != null) bw.ReportProgress(70);
                // A refresh token is sent only for the smtp.gmail.com host, and only when the
                // saved token belongs to the same address as the account in use. If not, the user
                // is prompted for a token. For any other host, or when OAuth is off, the remote
                // token is removed.
                if (NORMETOAdmin.useGoogleOAuth) //[3.0.38]
                {
                    if ("smtp.gmail.com".Equals(host, StringComparison.InvariantCultureIgnoreCase))
                    {
                        string refreshToken = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GmailRefreshToken);
                        string refreshEmail = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GmailAddress);
                        if (!String.IsNullOrEmpty(refreshToken) && refreshEmail.Equals(emailAddr))
                            addSetting(onlines, "email_refresh_token", refreshToken);
                        else
                            promptForGmailToken(emailAddr, admin.getGarteLixID());
                    }
                    else
                        deleteSetting(onlines, "email_refresh_token");

                }
                else
                    deleteSetting(onlines, "email_refresh_token");

                if (bw != null) bw.ReportProgress(80);

                log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Email " + obj2json(entries));
                // The status is read again here, after the upload time saved above.
                downloadDelayShort(readStatusInfo());

                closeConnection();
            }
        }   //updateOfficeEmail


        /// <summary>
        /// Saves EmailLastUpdateTime as now first. This makes the next emailChangedSinceLastUpdate
        /// check see a change unless an upload happens later.
        /// </summary>
        public static void updateEmailFromDB()
        {
            saveStatusNow("EmailLastUpdateTime");   //[V2.3.6] moved this out of updateOfficeEmail
            bool useCM_email = !EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.CustomEmailOption);   //[V2.7.11]
            // Returns when the custom email option is on. Only the company-email path starts the
            // background push below.
            if (!useCM_email)   //[V2.7.11]
                return;

            EasyApptManager ea = new EasyApptManager(NORMETOAdmin.Admin);
            // Runs updateOfficeEmail on a new worker with progress enabled and no argument. The
            // push is therefore still subject to the timestamp check, not forced.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += new DoWorkEventHandler(ea.updateOfficeEmail);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// won't update too often (based on status string date information).
        /// </summary>
        public void updateOfficeInfo(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                if (bw.WorkerReportsProgress)
                    bw.ReportProgress(0, "Office Info");
                else
                    bw = null;
            }

            try
            {
                //[2.3.10]safeguard against multiple concurrent updates
                EasyApptBean.changingConfiguration.WaitOne(EasyApptBean.configurationTimeout);

                if ((e != null && e.Argument != null && e.Argument.ToString().Equals("force")) ||
                     officeChangedSinceLastUpdate(readStatusInfo()))
                {
                    // Saved before the remote writes so that a failure partway through does not
                    // cause immediate repeat attempts.
                    saveStatusNow("OfficeUploadTime");    //[V2.3.6] log time to prevent repeated sync attempts

                    if (bw != null) bw.ReportProgress(5);

                    //[V2.5.0]
                    List<OnlineSetting> onlines = getOnlineSettings();

                    // Element 13 of the patient defaults holds the insurance tab names. When it is
                    // empty, three default names are used.
                    string[][] insuranceTabs = admin.readPatientDefaults();     //old practice split[13]
                    if (insuranceTabs[13].Length == 0)  //new practice has no tabs [V1.5.2]
                        insuranceTabs[13] = new string[] { "Primary", "Secondary", "Tertiary" };
                    // Clears remote keys from the current tab count up to 11, then writes the
                    // current names. With three tabs, insurance-tab-3 to insurance-tab-11 are
                    // deleted and tabs 0 to 2 are written.
                    for (var i = insuranceTabs[13].Length; i < 12; i++)
                        deleteSetting(onlines, "insurance-tab-" + i);     //clear out unused settings
                    for (var i = 0; i < insuranceTabs[13].Length; i++)
                        addSetting(onlines, "insurance-tab-" + i, insuranceTabs[13][i]);

                    Dictionary<string, string> entries = new Dictionary<string, string>();
                    //[V2] startTime comes from admin>Company>Schedule>Years>Start Time
                    String page_2 = admin.readSchedPageDefs();
                    // Hour and minute are read from keys "a" and "b" of the schedule page XML.
                    // start_time pads the minute to two digits, so hour 8 with minute 5 becomes
                    // "8:05".
                    int startHour = CNIcomponent.getIntFromXML(page_2, "a");
                    int startMin = CNIcomponent.getIntFromXML(page_2, "b");
                    addSetting(onlines, "start_time", startHour + ":" + startMin.ToString("00"));

                    // [v2] slotTime comes from admin>Company>Schedule>Years>Slot Time IN MINUTES
                    // it is MANDATORY for it to divide 60 evenly
                    int slotTime = CNIcomponent.getIntFromXML(page_2, "e");
                    // slot_odd is true only for 20-minute slots whose start minute is 10, 50, or
                    // equal to minimum_wait_seconds. For example, a start at 8:10 gives true and a
                    // start at 8:00 gives false.
                    bool slotOdd = false;   //[V2.3.0]

                    // A missing or non-positive slot time falls back to "15" minutes, both
                    // remotely and in the log.
                    if (slotTime > 0)
                    {
                        addSetting(onlines, "slot_time", slotTime.ToString());
                        entries.Add("slot_time", slotTime.ToString());

                        if (20 == slotTime)  //[V2.3.0]
                        {
                            if (10 == startMin || minimum_wait_seconds == startMin || 50 == startMin)
                                slotOdd = true;
                        }
                    }
                    else
                    {
                        addSetting(onlines, "slot_time", "15");
                        entries.Add("slot_time", "15");
                    }

                    if (slotOdd) addSetting(onlines, "slot_odd", "true");    //[V2.3.0]
                    else deleteSetting(onlines, "slot_odd");


                    entries.Add("slot_odd", slotOdd.ToString());      //[v3.0.29]

                    if (bw != null) bw.ReportProgress(10);

                    // set up schedule used for Providers w/o schedule
                    // NOTE: this is set to something in case the Provider has not been assigned a schedule by Staff
                    //       this is NOT for the "Any Provider" (ProviderID==0) choice in the client
                    OnlineProviderSchedule genericsched = new OnlineProviderSchedule();
                    genericsched.interval = null;
                    genericsched.monday = new OnlineDay();
                    genericsched.monday.start = "12:00";
                    genericsched.monday.end = "15:00";
                    genericsched.tuesday = genericsched.monday;
                    genericsched.wednesday = genericsched.monday;
                    genericsched.thursday = genericsched.monday;
                    genericsched.friday = genericsched.monday;
                    genericsched.saturday = genericsched.monday;
                    genericsched.sunday = genericsched.monday;

                    string companyEmail = String.Empty;
                    string companyName = String.Empty;
                    string companyLink = String.Empty;
                    string companyLogo = String.Empty;
                    string helpText = String.Empty;//[V2.3.9]
                    string gglAnalyticsID = string.Empty; // [3.2.35] Google Analytics
                    string ggltagID = string.Empty;     //[3.2.56] Google Tag Manager 
                    string appAdvanceTime = "60";
                    string maxDays = "65";

                    companyEmail = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyEmail);
                    companyName = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyName);
                    companyLink = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyLink);
                    companyLogo = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.CompanyLogo);
                    //[V2.2.2]
                    helpText = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.HelpText);
                    //[V3.2.35] added google analytics ID
                    gglAnalyticsID = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GoogleAnalytics);
                    //[3.2.56] added Google Tag Manager ID
                    ggltagID = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.GoogleTag);

                    appAdvanceTime = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.BookAdvanceTime);
                    maxDays = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.MaximumDays);
                    addSetting(onlines, "max_days", maxDays);

                    // An empty company name falls back to the admin's company record. An empty
                    // company email falls back to the email setup's from-address. These resolved
                    // values are saved back to the settings near the end.
                    if (String.IsNullOrEmpty(companyName))
                    {
                        Company company = admin.getComp();
                        companyName = company.name;
                    }
                    if (String.IsNullOrEmpty(companyEmail))
                    {
                        Email emailSetup = admin.getEmailSettings();
                        companyEmail = emailSetup.fromEmail;
                    }

                    // Sends the settings list, the generic schedule, the advance time and the
                    // company details to the remote side in one bean call.
                    bean.updateSettings(onlines, genericsched, appAdvanceTime,
                        companyName, companyEmail, companyLink);

                    entries.Add("advance_time", appAdvanceTime);
                    entries.Add("email", companyEmail);

                    // When no notification address is set, the company email is saved locally as
                    // the notification address and also sent remotely.
                    if (String.IsNullOrEmpty(EasyApptSettings.getValue<string>(EasyApptSettings.Settings.NotifyAddress)))
                    {
                        EasyApptSettings.setValue(EasyApptSettings.Settings.NotifyAddress, companyEmail, true);
                        addSetting(onlines, "notify_email", companyEmail);
                        onlines.Add(new OnlineSetting(0, "notify_email", companyEmail));
                        entries.Add("notify_email", companyEmail);
                    }
                    entries.Add("company", companyName);

                    addSetting(onlines, "company_logo", companyLogo);
                    onlines.Add(new OnlineSetting(0, "company_logo", companyLogo));
                    entries.Add("company_logo", companyLogo);    //[V2.3.1] logged

                    addSetting(onlines, "help_text", helpText);
                    onlines.Add(new OnlineSetting(0, "help_text", helpText));
                    entries.Add("help_text", helpText);          //[V2.3.9] logged

                    entries.Add("gglA", gglAnalyticsID);          //[V3.2.35] logged

                    entries.Add("ggltag", ggltagID);        //[V3.2.56] Google Tag

                    if (bw != null) bw.ReportProgress(70);

                    // When no Delay is stored yet, default_wait_seconds is written as the initial
                    // value so later reads find one.
                    String delay = CNIcomponent.getStrFromXML(readStatusInfo(), "Delay");
                    if (String.IsNullOrEmpty(delay))   //[V2.3.10]
                    {
                        delay = default_wait_seconds.ToString();    //blank till now
                        saveStatusInfo("Delay", delay);
                    }

                    //the email message can be null
                    String emailMessage = EasyApptSettings.getValue<string>(EasyApptSettings.Settings.EmailMessage);
                    // When no email message is configured, an HTML message is built with links to
                    // the patient forms page and to this practice's scheduler page. The message is
                    // sent remotely and saved locally, so it is generated only once.
                    if (String.IsNullOrEmpty(emailMessage))
                    {
                        StringBuilder sb = new StringBuilder();     //[v2.3.7] email message populated with useful links
                        sb.Append("Save time by filling out your");


                        sb.Append(" <a href='")
                        .Append("https://").Append(NORMETO_SSH_DB.patientportalWWWURL)
                        .Append("/index.jsp?").Append("gartelixid=").Append(cpmid).Append("&pageid=2")
                        .Append("'>")
                        .Append("medical forms</a>");    //table was cnipatientdb.TBL_PATIENT_DEFAULTS.PAGEID_2

                        sb.Append(" online.");

                        sb.Append("<p> Make <a href='")
                        .Append("https://").Append(NORMETO_SSH_DB.getServer(NORMETO_SSH_DB.ExternalDB.OnlineScheduler)).Append('/').Append(SYEFOLDER).Append("/index.php/").Append(cpmid)  //[V2.4.0]
                        .Append("/'>another appointment</a>.");

                        emailMessage = sb.ToString();
                        updateNotificationMessage(emailMessage); //[v2.3.7]
                        EasyApptSettings.setValue(EasyApptSettings.Settings.EmailMessage, emailMessage, true);
                    }

                    if (bw != null) bw.ReportProgress(80);
                    //[V1.9.1] DST information - check if the local time zone observes DST
                    DateTime testDt = new DateTime(2017, 07, 01);
                    // Tests whether a fixed mid-year date falls in daylight saving time for the
                    // local zone. ignore_DST is sent as "true" when it does not.
                    bool testDst = TimeZone.IsDaylightSavingTime(testDt, TimeZone.CurrentTimeZone.GetDaylightChanges(testDt.Year));
                    bool testDstFeb = TimeZone.IsDaylightSavingTime(testDt, new DaylightTime(bean.secondSundayOfMarch(testDt.Year), bean.secondSundayOfNovember(testDt.Year), new TimeSpan(1, 0, 0)));
                    addSetting(onlines, "ignore_DST", !testDst);
                    entries.Add("ignore_DST", testDst ? "false" : "true");

                    //[V1.9.1] timezone offset
                    int windowsPHPOffset = (int)Math.Round(TimeZone.CurrentTimeZone.GetUtcOffset(new DateTime(2017, 12, 31)).TotalMinutes);
                    int tz_offset = windowsPHPOffset - (-360); //[V1.9.1]
                    addSetting(onlines, "timezone_offset", tz_offset.ToString());
                    entries.Add("timezone_offset", tz_offset.ToString());

                    //[V1.9.9] patient mailing address question-options
                    bool patAddressQ = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.PatAddressOption);
                    entries.Add("patient_address", patAddressQ.ToString());
                    addSetting(onlines, "patient_address", patAddressQ);

                    bool requireAddress = EasyApptSettings.getValue<bool>(EasyApptSettings.Settings.PatAddressReqdOption);
                    entries.Add("require_address", requireAddress.ToString());
                    addSetting(onlines, "require_address", requireAddress);

                    if (bw != null) bw.ReportProgress(90);
                    // Writes the resolved values, including any fallbacks applied above, back to
                    // the local settings.
                    EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyEmail, companyEmail, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyName, companyName, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyLink, companyLink, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.CompanyLogo, companyLogo, true);
                    //[V2.2.2]
                    EasyApptSettings.setValue(EasyApptSettings.Settings.HelpText, helpText, true);
                    //[V3.2.35] 
                    EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleAnalytics, gglAnalyticsID, true);
                    //[3.2.56] 
                    EasyApptSettings.setValue(EasyApptSettings.Settings.GoogleTag, ggltagID, true);

                    EasyApptSettings.setValue(EasyApptSettings.Settings.BookAdvanceTime, appAdvanceTime, true);
                    EasyApptSettings.setValue(EasyApptSettings.Settings.MaximumDays, maxDays, true);

                    // Releases the semaphore on the success path. The release in the finally block
                    // then finds it full and swallows SemaphoreFullException. On the paths that
                    // skip this line, the finally block does the release.
                    EasyApptBean.changingConfiguration.Release();
                    saveStatusNow("LastUpdated");
                    log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Office " + obj2json(entries));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including remote errors thrown by getOnlineSettings, is shown to
                // the user rather than rethrown.
                Logger.MessageBoxShow(ex);
            }
            finally
            {
                try
                {
                    EasyApptBean.changingConfiguration.Release();
                }
                catch (SemaphoreFullException)
                { }
            }
            if (bw != null) bw.ReportProgress(100);
            closeConnection();
        }

        /// <summary>
        /// Calls the remote delete only when the key appears in the fetched list, and returns that
        /// result for the first match. An absent key returns true without a remote call.
        /// </summary>
        public bool deleteSetting(List<OnlineSetting> onlines, String key)
        {
            foreach (OnlineSetting entity in onlines)
                if (entity.name.Equals(key))
                    return bean.deleteSetting(key);
            return true;
        }

        /// <summary>
        /// Booleans are sent as lowercase "true" or "false".
        /// </summary>
        public bool addSetting(List<OnlineSetting> onlines, String key, bool val)
        {
            return addSetting(onlines, key, val.ToString().ToLower());
        }

        /// <summary>
        /// The fetched list is passed along with the key, so the bean can compare the new value
        /// against what is already stored remotely.
        /// </summary>
        public bool addSetting(List<OnlineSetting> onlines, String key, String val)
        {
            return bean.updateSetting(onlines, key, val);
        }
    
        public List<OnlineSetting> getOnlineSettings()
        {
            return getOnlineSettings(null, null);
        }

        /// <summary>
        /// A null settings list from the bean is turned into an ApplicationException. Callers
        /// therefore always get a non-null list or an exception.
        /// </summary>
        public List<OnlineSetting> getOnlineSettings(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Locations");
            }

            List<OnlineSetting> onlines = bean.getSettings();
            if (onlines == null)
                throw new ApplicationException("Error getting settings from Appointment website");

            return onlines;
        }

        /// <summary>
        /// Same timestamp rules as the office check, using the LocationsUploadTime and
        /// LocationsLastUpdateTime keys.
        /// </summary>
        private bool locationsChangedSinceLastUpdate(string status)
        {
            string uploadTime = CNIcomponent.getStrFromXML(status, "LocationsUploadTime");
            if (String.IsNullOrEmpty(uploadTime))     //never uploaded
                return true;

            string lastUpdateTime = CNIcomponent.getStrFromXML(status, "LocationsLastUpdateTime");
            if (String.IsNullOrEmpty(lastUpdateTime))     //[2.3.10]
            {
                saveStatusInfo("LocationsLastUpdateTime", uploadTime);     //always init to have value for next time
                return false;
            }

            return DateTime.Parse(lastUpdateTime) > DateTime.Parse(uploadTime);  //modified since last update
        }

        /// <summary>
        /// synchronize Locations... CM user can specify a non-CM location
        /// such as a school clinic or an alternate place to give HCCs.
        /// </summary>
        public void resetLocations(object sender, DoWorkEventArgs e)
        {
            // Errors are written to both the application log and the scheduler log, then
            // swallowed, so updateAll carries on to the next step.
            try
            {
                BackgroundWorker bw = null;
                if (sender != null)
                {
                    bw = (BackgroundWorker)sender;
                    bw.ReportProgress(0, "Locations");
                }

                if (locationsChangedSinceLastUpdate(readStatusInfo()))
                {
                    // The upload time is saved before addLocations runs. A failed location upload
                    // is therefore not retried until the locations change again.
                    saveStatusNow("LocationsUploadTime");
                    if (bw != null) bw.ReportProgress(20);
                    addLocations(sender, e);
                }

                if (bw != null) bw.ReportProgress(100);
                closeConnection();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                log(NORMETOAdmin.ScheduleYourExamLogType.error,
                    Logger.ExceptionString(ex, false));
            }
        }

        private void addLocations(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Locations");
            }

            NORMETOLocation[] locs = null;

            bool defaultSet = false;
            // With no argument, the locations are read from admin and the default rules apply. An
            // argument must be an NORMETOLocation array supplied by the caller.
            if (e == null || e.Argument == null)
            {
                locs = admin.getLocs(false, false);
                defaultSet = true;
            }
            else
            {
                locs = (NORMETOLocation[])e.Argument;
            }

            // On V3 this machine's name is written as a remote setting. Failures here are ignored
            // so they cannot stop the location upload.
            if (CrystalGUI.currentVersion == CrystalGUI.Version.V3)
            {
                try {   addSetting(getOnlineSettings(), "machine", Environment.MachineName); }
                catch(Exception) { }
            }

            if (locs != null && locs.Length != 0)
            {
                List<OnlineLocation> locations = new List<OnlineLocation>();
                // When locations come from admin and the practice has a single location, only the
                // default location is uploaded, whatever locs contains.
                if (defaultSet && !admin.multiLocation)
                {
                    locations.Add(defaultLocation());
                }
                else
                {
                    // When LocationList entries exist, only locations with a matching entry are
                    // uploaded, and their fields are taken from that entry. When the list is empty
                    // or missing, every location is uploaded unchanged.
                    List<string> settings = EasyApptSettings.getValue<List<string>>(EasyApptSettings.Settings.LocationList);

                    foreach (NORMETOLocation loc in locs)
                    {
                        OnlineLocation v = toOnlineLocation(loc);
                        if (settings != null && settings.Count > 0)
                        {
                            foreach (string s in settings)
                                if (s.Contains("<id>" + v.id + "</id>"))
                                {
                                    locations.Add(v);
                                    v.active = CNIcomponent.getBoolFromXML(s, "active");
                                    v.name = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T1"));
                                    v.address = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T2"));
                                    v.phone = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T3"));
                                    v.hours = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T4"));
                                    v.latlong = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T5"));
                                    v.logoURL = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "T6"));
                                    v.providersIDs = json2obj<List<int>>(CNIcomponent.getStrFromXML(s, "providers"));

                                    // When T1 is empty, the name is read from the L1 key instead.
                                    if (String.IsNullOrEmpty(v.name))   //[V2] backwords compatibility
                                        v.name = HttpUtility.HtmlDecode(CNIcomponent.getStrFromXML(s, "L1"));
                                }
                        }
                        else
                            locations.Add(v);
                    }
                }

                if (bw != null) bw.ReportProgress(60);

                List<string> names = new List<string>();
                foreach (OnlineLocation loc in locations)
                    names.Add(loc.name);
                log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Locations:" + String.Join(", ", names.ToArray()));

                // Every remote location is deleted and the list is uploaded in a batch. The upload
                // counts as successful only when the batch reports exactly as many rows as were
                // sent.
                if (!bean.deleteLocations() ||
                    bean.batchUpload(locations) != locations.Count)
                    throw new ApplicationException("Error adding Locations to Appointment website");

            }
            else
            {
                // With no locations, the default location is added without deleting the existing
                // remote locations first.
                if (bw != null) bw.ReportProgress(75);
                log(NORMETOAdmin.ScheduleYourExamLogType.INFO, "Location set to default");
                if (!bean.addLocation(defaultLocation()))
                    throw new ApplicationException("Error adding Locations to Appointment website");
            }
        }

        public OnlineLocation[] getOnlineLocations()
        {
            return getOnlineLocations(null, null);
        }

        /// <summary>
        /// Throws instead of returning null when the website returns no locations.
        /// </summary>
        public OnlineLocation[] getOnlineLocations(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(20, "Locations");
            }

            OnlineLocation[] locs = bean.getLocations();
            if (locs == null)
                throw new ApplicationException("Error getting locations from Appointment website");

            return locs;
        }

        /// <summary>
        /// Same timestamp rules as the office check, using the ProvidersUploadTime and
        /// ProvidersLastUpdateTime keys.
        /// </summary>
        private bool providersChangedSinceLastUpdate(string status)
        {
            string uploadTime = CNIcomponent.getStrFromXML(status, "ProvidersUploadTime");
            if (String.IsNullOrEmpty(uploadTime))     //never uploaded
                return true;

            string lastUpdateTime = CNIcomponent.getStrFromXML(status, "ProvidersLastUpdateTime");
            if (String.IsNullOrEmpty(lastUpdateTime))     //[2.3.10]
            {
                saveStatusInfo("ProvidersLastUpdateTime", uploadTime);     //always init to have value for next time
                return false;
            }

            return DateTime.Parse(lastUpdateTime) > DateTime.Parse(uploadTime);
        }

        public void resetProviders(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = null;
            if (sender != null)
            {
                bw = (BackgroundWorker)sender;
                bw.ReportProgress(0, "Providers");
            }

            // isInProcessProviders stays true for the whole reset and is set back to false after
            // the upload time is saved.
            isInProcessProviders = true;
            if (providersChangedSinceLastUpdate(readStatusInfo()))
            {
                // Providers, plans and plan exceptions are deleted in that order, and the first
                // failure stops the rest. Any failure throws before any provider is re-added.
                if (bean.deleteProviders() &&
                    bean.deletePlans() &&
                    bean.deletePlanExceptions())
                {
                    if (bw != null) bw.ReportProgress(20);
                    addProviders(sender, e);

                    if (bw != null) bw.ReportProgress(90);
                    // After providers are added, ignoreEmails runs with the same worker and
                    // arguments.
                    ignoreEmails(sender, e);

                }
                else
                    throw new ApplicationException("Unable to reset providers on the Appointment website");
            }

            if (bw != null) bw.ReportProgress(100);
            // Saved whether or not a change was detected, so the upload time always advances when
            // a reset completes without throwing.
            saveStatusNow("ProvidersUploadTime");
            closeConnection();

            isInProcessProviders = false;
        }

    }  // class EasyApptManager
}
