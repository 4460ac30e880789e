/*
 * Runs a daily export of practice data and the schedule that drives it, on one shared instance
 * reached through SystemProp. export_timer_Elapsed runs under two locks and decides from the saved
 * lastUploadDateTime whether to arm a one-shot timer for the next 20:00 or to run Task.export at
 * once; after a run it re-arms the timer for 20:00 the next day. Task.export works in a fixed
 * order: it writes DDL files, then CSV extracts, then uploads the files over SFTP, then saves its
 * start time. That saved value has two readers: the scheduler uses it to skip a second run on the
 * same date, and weekday exports use it to send only changed rows. Settings, MedRecFieldSettings
 * and MedRecField are the XML settings that tie six visual acuity columns to record field ids.
 */
using normeto.libs.RX;
using normeto.opti.utilities;
using GARMEMEX;
using VelteRix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Tamir.SharpSsh;

namespace normeto.libs
{
    /// <summary>
    /// Schedules and runs the Healthcare Registries export. Once a day at 20:00, by
    /// NORMETOAdmin.Admin.getWStime(), it writes table DDL and CSV files locally. It uploads them
    /// over SFTP into &lt;ralnedorId&gt;/&lt;yyyyMMdd&gt; and saves the upload time, which later weekday
    /// runs use to send only changed rows.
    /// </summary>
    public class HealthcareRegistriesSystem : HIESystem, IDisposable
    {
        #region MEMBERS

        /// <summary>
        /// Lazily built instance returned by SystemProp. The constructor is public, so other
        /// instances can still be made, and each has its own timer and locks.
        /// </summary>
        private static HealthcareRegistriesSystem system = null;
        /// <summary>
        /// Checked once before taking system_lockObj and again after it. It is set right after
        /// system is assigned, so a thread that waited on the lock sees it and does not build a
        /// second instance.
        /// </summary>
        private static bool system_isInit = false;
        /// <summary>
        /// Static lock used only for the one-time creation in SystemProp. It is separate from the
        /// per-instance export locks, so building the instance never waits on an export.
        /// </summary>
        private static readonly object system_lockObj = new object();

        /// <summary>
        /// Target of the next run. It is always a date at 20:00:00, and it is cleared at the start
        /// of each pass that gets past the enabled check.
        /// </summary>
        private DateTime? nextUploadDateTime = null;
        /// <summary>
        /// One-shot timer. The first export_timer_Elapsed pass builds it, and every later pass
        /// re-arms it. When it fires, it calls export_timer_Elapsed itself, so the schedule keeps
        /// going as long as each pass re-arms it.
        /// </summary>
        private System.Timers.Timer export_timer = null;
        /// <summary>
        /// Guards export_timer and the read of the saved upload time. It is held only briefly
        /// inside a pass. attemptStartExportTimer takes it alone, so checking whether a timer
        /// exists never waits for a running export.
        /// </summary>
        private readonly object export_lockObj = new object();
        /// <summary>
        /// Held for the whole of a pass, export included. A timer firing and a startup call never
        /// run the schedule or the export at the same time: the later caller waits for the earlier
        /// one to finish.
        /// </summary>
        private readonly object export_timer_Elapsed_lockObj = new object();
        /// <summary>
        /// True while a pass is running. A pass that finds it true returns before touching the
        /// timer. The finally of the pass clears it on every exit after it was set, including the
        /// disabled and not-yet-due returns.
        /// </summary>
        public bool export_timer_Elapsed_inProgress = false;

        #endregion MEMBERS
        
        #region CONSTANTS

        /// <summary>
        /// The value behind ServiceName. It is static readonly, so it can be read without creating
        /// the singleton.
        /// </summary>
        public static readonly string serviceName = "Healthcare Registries";

        #endregion CONSTANTS

        #region PROPERTIES

        /// <summary>
        /// Double-checked lazy creation: the check outside the lock skips locking once the instance
        /// exists, and the check inside covers two threads that both saw false.
        /// </summary>
        public static HealthcareRegistriesSystem SystemProp
        {
            get
            {
                if (!system_isInit)
                {
                    lock (system_lockObj)
                    {
                        if (!system_isInit)
                        {
                            system = new HealthcareRegistriesSystem();
                            system_isInit = true;
                        }
                    }
                }
                return system;
            }
        }

        /// <summary>
        /// Sealed, so every subclass reports the same name as the static serviceName.
        /// </summary>
        public sealed override string ServiceName
        {
            get { return serviceName; }
        }

        /// <summary>
        /// Sets the inherited hie field to the fixed value for this system. No setting or argument
        /// changes it.
        /// </summary>
        protected override void setHie()
        {
            base.hie = HIE.HealthcareRegistries;
        }

        /// <summary>
        /// Returns true on every call; no setting is consulted.
        /// </summary>
        public override bool AlwaysUpload
        {
            get
            {
                return true;
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// Passes null to the base constructor. Nothing else is prepared here: the timer is created
        /// on the first export_timer_Elapsed pass.
        /// </summary>
        public HealthcareRegistriesSystem() : 
            base(null)
        {

        }

        #endregion CONSTRUCTORS

        #region METHODS

        /// <summary>
        /// Disposes the timer through BasicUtilities.Dispose but leaves the field set.
        /// attemptStartExportTimer acts only when export_timer is null, so it will not start a new
        /// schedule on this instance afterwards.
        /// </summary>
        public void Dispose()
        {
            BasicUtilities.Dispose(export_timer);
        }

        /// <summary>
        /// Entry point of the schedule. If no timer exists yet, it queues one export_timer_Elapsed
        /// pass on a task, and that pass builds and arms the timer. Once the timer exists, later
        /// calls only log. The timer is assigned inside the queued pass, so two calls made before
        /// that pass runs can queue two passes. The second one then waits on
        /// export_timer_Elapsed_lockObj and finds the timer already built.
        /// </summary>
        public void attemptStartExportTimer()
        {
            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "START");

            lock (export_lockObj)
            {
                if (export_timer == null)
                {
                    new NORMETOTask().runTask(new NORMETOTaskData((data) =>
                    {
                        // Sender and event args are passed as null; export_timer_Elapsed reads
                        // neither.
                        export_timer_Elapsed(null, null);
                    }, null, true, false));
                }
            }

            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END");
        }

        /// <summary>
        /// Timer callback and scheduler in one. It stops the timer, checks the integration flag and
        /// works out the next 20:00 from the saved upload time. Then it either arms the timer for
        /// that time and returns, or runs the export at once and arms the timer for 20:00 the next
        /// day. It is reached both from the timer and from attemptStartExportTimer.
        /// </summary>
        public void export_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The outer lock serializes whole passes. export_lockObj is taken only around timer
            // and schedule state, so attemptStartExportTimer is not blocked for the length of an
            // export.
            lock (export_timer_Elapsed_lockObj)
            {
                lock (export_lockObj)
                {
                    // This return comes before the try, so it does not run the finally that clears
                    // the flag. The flag stays as the running pass set it.
                    if (export_timer_Elapsed_inProgress)
                        return;
                    export_timer_Elapsed_inProgress = true;

                    // Stops the timer before any work so it cannot fire again during this pass.
                    // Every path that should keep the schedule alive re-arms it further down.
                    if (export_timer != null)
                    {
                        // Enabled false and Stop are both applied before the timer is
                        // reconfigured; each of them alone halts a System.Timers.Timer.
                        export_timer.Enabled = false;
                        export_timer.Stop();
                    }
                    else
                    {
                        // First pass only: builds the timer and routes its Elapsed event back to
                        // this same method.
                        export_timer = new System.Timers.Timer();
                        export_timer.Elapsed += new System.Timers.ElapsedEventHandler(export_timer_Elapsed);
                        // With AutoReset false, the timer fires once per arming. The interval is
                        // set again from the next-run calculation every time it is re-armed.
                        export_timer.AutoReset = false;
                    }
                }

                try
                {
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "START");

                    // Reads the integration flag from the element "enabled" of its INI entry.
                    // Returning here leaves the timer stopped and not re-armed, so the schedule
                    // ends until something calls this method again. attemptStartExportTimer will
                    // not do so, because the timer now exists.
                    if (!CNIcomponent.getBoolFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationEnabled), "enabled"))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END(0), Healthcare Registries Integration is not enabled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Healthcare Registries Integration is enabled");

                    StringBuilder sb_error = null;
                    // Cleared so a pass never carries over a target computed on an earlier day.
                    nextUploadDateTime = default(DateTime?);
                    // Read once here and again inside the lock. The value from inside the lock is
                    // the one used both for the due check and for the rescheduling in the finally.
                    DateTime wsTime = NORMETOAdmin.Admin.getWStime();

                    lock (export_lockObj)
                    {
                        // This is the same INI entry and element name that Task.export writes
                        // after a full upload, so the two places must stay in step. When no date
                        // comes back from it, the else branch targets 20:00 today.
                        string serialized_obj = CNIcomponent.getStrFromXML(NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSync), "lastUploadDateTime");
                        DateTime? lastUploadDateTime = NORMETOAdmin.XmlDeserializeFromString<DateTime?>(serialized_obj);
                        wsTime = NORMETOAdmin.Admin.getWStime();

                        // Compares calendar dates only. With an upload saved earlier today and the
                        // time now 22:00, the target is tomorrow at 20:00, 22 hours ahead. Without
                        // an upload today the target is 20:00 today: at 14:30 that is 5.5 hours
                        // ahead, while at 21:00 it has already passed and the export runs now.
                        if (lastUploadDateTime.HasValue && wsTime.Date.Equals(lastUploadDateTime.Value.Date))
                        {
                            // AddDays and then rebuilding at 20:00 keeps only tomorrow's date.
                            // DateTime handles month and year rollover, so a pass on the last day
                            // of a month targets the first of the next.
                            DateTime tomorrow = wsTime.AddDays(1);
                            nextUploadDateTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 20, 0, 0, 0);
                        }
                        else
                            nextUploadDateTime = new DateTime(wsTime.Year, wsTime.Month, wsTime.Day, 20, 0, 0, 0);

                        // Strictly later only. At exactly 20:00:00.000 the target is not in the
                        // future, so the export runs immediately.
                        if (nextUploadDateTime.Value > wsTime)
                        {
                            TimeSpan timeUntilUpload = nextUploadDateTime.Value - wsTime;
                            // The format h is the 12-hour hour with no AM/PM marker, so a 20:00
                            // target is logged as 8:00:00.
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "next data export attempt will start at " + nextUploadDateTime.Value.ToString("yyyy-MM-dd h:mm:ss")
                                + " in " + NORMETOTimeSpan.print(timeUntilUpload, null));
                            // The interval is in milliseconds: the 14:30 case gives 5.5 hours,
                            // which is 19,800,000 ms. A System.Timers.Timer interval must be above
                            // zero, and the strict comparison above guarantees that.
                            export_timer.Interval = timeUntilUpload.TotalMilliseconds;
                            export_timer.Enabled = true;
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "starting timer(1)");
                            export_timer.Start();
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END(1)");
                            // A return inside the try still runs the outer finally, which clears
                            // the in-progress flag.
                            return;
                        }
                    }

                    // This try exists for its finally. Whether the export succeeds, throws or is
                    // cancelled, the timer is re-armed for 20:00 tomorrow.
                    try
                    {
                        try
                        {
                            // Task.export is the action and Export the type. Settings are left
                            // null here because export loads its own from the INI.
                            Task.TaskData taskData = new Task.TaskData(Task.export, null, Task.TaskType.Export, null);
                            taskData.async = false;
                            // The task is created with willWaitOn false, and the data above is
                            // marked not async. The rescheduling in the finally comes after this
                            // call.
                            Task task = new Task(false);
                            task.runTask(taskData);
                        }
                        catch (Exception ex)
                        {
                            // An exception from the export is logged and the method returns, but
                            // the finally still re-arms the timer. Within this run of the program,
                            // a failed day is retried at 20:00 the next day.
                            sb_error = new StringBuilder();
                            sb_error.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("ERROR: running import task threw an exception").Append(NORMETO_System_Exception.printMessage(ex, false));
                            NORMETOLog.printToLog(sb_error.ToString());
                            return;
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        // Uses wsTime as read before the export, so the interval counts from the
                        // start of the pass. For a pass that starts at 20:00, the interval is 24
                        // hours; if the export takes 30 minutes, the timer is started at 20:30 and
                        // fires at about 20:30 the next day.
                        lock (export_lockObj)
                        {
                            DateTime tomorrow = wsTime.AddDays(1);
                            nextUploadDateTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 20, 0, 0, 0);
                            TimeSpan timeUntilUpload = nextUploadDateTime.Value - wsTime;
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "next data export attempt will start at " + nextUploadDateTime.Value.ToString("yyyy-MM-dd h:mm:ss")
                                + " in " + NORMETOTimeSpan.print(timeUntilUpload, null));
                            export_timer.Interval = timeUntilUpload.TotalMilliseconds;
                            export_timer.Enabled = true;
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "starting timer(2)");
                            export_timer.Start();
                        }
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END(2)");
                    }
                }
                finally
                {
                    // Runs on every exit after the flag was set: the disabled return, the
                    // not-yet-due return, the export-failure return and a normal finish.
                    export_timer_Elapsed_inProgress = false;
                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END(3)");
                }
            }
        }

        /// <summary>
        /// Runs the export as an NORMETOTask; Export is the only task type.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region TYPES

            /// <summary>
            /// Its single value, 0, is stored in TaskData.TaskProp.
            /// </summary>
            public enum TaskType
            {
                //  Class Tasks
                Export = 0
            }

            #endregion TYPES

            #region CONSTRUCTORS

            /// <summary>
            /// willWaitOn goes straight to NORMETOTask; the scheduler passes false.
            /// </summary>
            public Task(bool willWaitOn) :
                base(willWaitOn)
            {

            }

            #endregion CONSTRUCTORS

            #region METHODS

            /// <summary>
            /// Builds every export file in a local "HCR Export Data" folder next to the running
            /// assembly, uploads the files, then saves its start time. The outer finally deletes
            /// every recorded local file, whether the run finished, was cancelled or threw. Each
            /// step checks ThreadWrapper.cancelled and returns on a cancel, which skips both the
            /// upload and the saved time. The next weekday run then filters from the older time and
            /// sends those rows again. Exceptions outside the SFTP block are not caught here: they
            /// reach the caller after the cleanup.
            /// </summary>
            public static void export(NORMETOTaskData data)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "START");

                // Any other data type is rejected with a bare Exception, before any file is
                // touched.
                if (data == null || !(data is TaskData))
                    throw new Exception();

                TaskData taskData = (TaskData)data;

                // Can come back as null. In that case the visual acuity lookups further down are
                // skipped and those six columns stay empty.
                string xml_settings = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSettings);
                Settings settings = NORMETOAdmin.Deserialize<Settings>(xml_settings, true);

                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "generating table DDL files");

                //  DDL

                DataTable data_table = null;
                string ddl = null;
                // uploadFilePath and uploadFileName are reused by every step for the file being
                // written; only the two lists keep the history.
                string uploadFilePath = null;
                string uploadFileName = null;
                // The two lists are parallel. Each step adds the full local path and the bare name
                // at the same index, and the upload loop reads both at index i, so they must
                // always be added together and in the same order.
                List<string> uploadFilePaths = null;
                List<string> uploadFileNames = null;

                try
                {
                    // This first cancel check comes before the folder is made, so a cancel here
                    // leaves nothing to delete.
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // The folder sits beside the running assembly, and file names are fixed, so
                    // every run overwrites the files of the previous run.
                    string localDataFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToString(), "HCR Export Data");

                    // If the folder cannot be created, the method returns before any query and the
                    // finally finds no files to delete. Errors are recorded in
                    // taskData.errorTracker, which is passed by ref.
                    if (!RennoZa.createDirectory(localDataFilePath, true, 60000, ref taskData.errorTracker, taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to create directory for HCR export data: " + localDataFilePath);
                        return;
                    }

                    // A cancel between steps returns at once; the finally deletes only the files
                    // recorded so far.
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // In MySQL, SHOW CREATE TABLE returns the table name in column 0 and the
                    // CREATE TABLE statement in column 1, and column 1 is written as the .ddl
                    // file. The same query, column and write pattern repeats for every table, and
                    // the files upload in the order they are added here.
                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table patients", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "patients.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    // Recorded right after the write, so the finally deletes this file even if a
                    // later step fails or the run is cancelled.
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // pro_refrl comes second. Its DDL is taken whatever the day of the week,
                    // because structure files do not depend on lastUploadDateTime.
                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table pro_refrl", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "pro_refrl.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table mcs", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "mcs.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // mcrx DDL, written even though mcrx data leads to three CSV files further on.
                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table mcrx", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "mcrx.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table ehr_file", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "ehr_file.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table employees", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "employees.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // locations and company get DDL files too, and their data queries below are
                    // never filtered by date.
                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table locations", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "locations.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable("show create table company", false);
                    ddl = EvvoNixRow.getStringValueForColumn(data_table.Rows[0], 1);
                    BasicUtilities.Dispose(data_table);
                    uploadFileName = "company.ddl";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    BasicUtilities.writeStringToFile(ddl, uploadFilePath);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    // After the DDL stage, the lists hold eight entries, one per table, in the
                    // order shown above.
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    //  Data

                    DateTime wsTime = NORMETOAdmin.Admin.getWStime();
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // Stays null on Saturday and Sunday, which makes every filtered query below
                    // return the whole table. The wsTime read just above is what gets saved at the
                    // end. It is taken before the data queries, so a row changed while they run
                    // has a change time at or after it and goes out again next run.
                    DateTime? lastUploadDateTime = default(DateTime?);

                    // Weekday runs read the saved time and send only rows changed since it;
                    // weekend runs ignore it. For example, with an upload saved on Thursday,
                    // Friday's run sends rows changed since then, while Saturday's run sends all
                    // patients, referrals, records, files and employees.
                    if (wsTime.DayOfWeek != DayOfWeek.Saturday && wsTime.DayOfWeek != DayOfWeek.Sunday)
                    {
                        // This is the entry the scheduler reads. When it yields no date,
                        // lastUploadDateTime stays without a value and even a weekday run becomes
                        // a full export.
                        string xml_sync = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSync);
                        string serialized_obj = CNIcomponent.getStrFromXML(xml_sync, "lastUploadDateTime");
                        lastUploadDateTime = NORMETOAdmin.XmlDeserializeFromString<DateTime?>(serialized_obj);
                    }

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling patients table data");

                    // ssn and the death columns are selected so they can be reduced below. xml is
                    // selected too but removed before the file is written.
                    StringBuilder patient_sql = new StringBuilder();
                    patient_sql.Append(" select acctid,patient_sex,birthday,xml,last_update,locid,active,deathIndicator,deathDateTime,ssn");
                    patient_sql.Append(" from patients");
                    // The bound is inclusive (>=), so a row whose last_update equals the saved
                    // time is sent both in the run that saved it and in the next one.
                    if (lastUploadDateTime.HasValue)
                        patient_sql.Append(" where last_update >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(patient_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        // Rows are only edited here, never removed, so each patient selected
                        // appears in patients.csv.
                        for (int i = (data_table.Rows.Count - 1); i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            DataRow row = data_table.Rows[i];

                            // When the indicator is false the death date is cleared, so a death
                            // date is exported only together with a true indicator.
                            bool deathIndicator = EvvoNixRow.getValueForColumn<bool>(row, "deathIndicator");
                            if (!deathIndicator)
                                row["deathDateTime"] = null;

                            // The SSN is cut down before export. An 11-character value such as
                            // "AAA-BB-CCCC" keeps the four characters from index 7, "CCCC"; any
                            // other non-empty length is cleared. Null or empty values are left
                            // unchanged.
                            string ssn = EvvoNixRow.getValueForColumn<string>(row, "ssn");
                            if (!string.IsNullOrEmpty(ssn))
                            {
                                if (ssn.Length == 11)
                                    ssn = ssn.Substring(7, 4);
                                else
                                    ssn = null;

                                row["ssn"] = ssn;
                            }
                        }
                    }

                    // Removed after the loop and before toCSV, so the raw XML never reaches
                    // patients.csv, which keeps the other nine selected columns.
                    data_table.Columns.Remove("xml");
                    uploadFileName = "patients.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling pro_refrl table data");

                    StringBuilder pro_refrl_sql = new StringBuilder();
                    // Referrals use last_modified_datetime as their change column. Each table is
                    // filtered on its own column, so renaming one affects only that table.
                    pro_refrl_sql.Append(" select id,created_datetime,last_modified_datetime,xml,acctid,insid,plan_insid,active,visits_remaining,effective_start_datetime_active,effective_start_datetime,effective_end_datetime_active,effective_end_datetime");
                    pro_refrl_sql.Append(" from pro_refrl");
                    if (lastUploadDateTime.HasValue)
                        pro_refrl_sql.Append(" where last_modified_datetime >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(pro_refrl_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // Twelve columns are added after the selected ones and filled from each row's
                    // referral XML. They appear after the database columns in pro_refrl.csv.
                    data_table.Columns.Add(new DataColumn("name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_type_qualifier", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_last_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_first_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_middle_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_suffix", typeof(string)));
                    data_table.Columns.Add(new DataColumn("provider_npi", typeof(string)));
                    data_table.Columns.Add(new DataColumn("authorization_type_qualifier", typeof(string)));
                    data_table.Columns.Add(new DataColumn("authorization_number", typeof(string)));
                    // number_of_visits_authorized is the only integer column among the added ones;
                    // the others are strings.
                    data_table.Columns.Add(new DataColumn("number_of_visits_authorized", typeof(int)));
                    data_table.Columns.Add(new DataColumn("diag_code_list", typeof(string)));
                    data_table.Columns.Add(new DataColumn("bill_code_list", typeof(string)));
                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        for (int i = (data_table.Rows.Count - 1); i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            DataRow row = data_table.Rows[i];

                            string pro_refrlXml = EvvoNixRow.getValueForColumn<string>(row, "xml");
                            // A row whose XML does not deserialize is skipped by continue. It
                            // keeps empty added columns but is still written to the file.
                            ProfessionalReferral pro_refrl = NORMETOAdmin.Deserialize<ProfessionalReferral>(pro_refrlXml, true);
                            if (pro_refrl == null)
                                continue;

                            row["name"] = EvvoNixRow.cleanValue<string>(pro_refrl.name);
                            row["provider_type_qualifier"] = EvvoNixRow.cleanValue<string>(pro_refrl.provTypeQualifier);
                            row["provider_last_name"] = EvvoNixRow.cleanValue<string>(pro_refrl.provLastName);
                            row["provider_first_name"] = EvvoNixRow.cleanValue<string>(pro_refrl.provFirstName);
                            row["provider_middle_name"] = EvvoNixRow.cleanValue<string>(pro_refrl.provMiddleName);
                            row["provider_suffix"] = EvvoNixRow.cleanValue<string>(pro_refrl.provSuffix);
                            row["provider_npi"] = EvvoNixRow.cleanValue<string>(pro_refrl.provNpi);
                            row["authorization_type_qualifier"] = EvvoNixRow.cleanValue<string>(pro_refrl.authTypeQualifier);
                            row["authorization_number"] = EvvoNixRow.cleanValue<string>(pro_refrl.authNumber);
                            row["number_of_visits_authorized"] = EvvoNixRow.cleanValue<int>(pro_refrl.numberOfVisitsAuthorized);
                            // Only non-empty codes are joined, with "," as the separator. If
                            // authDiagList holds A, an empty code and B, the column is built from
                            // A and B only. An absent or empty list leaves the column unset.
                            if (ValneVo.NotNullOrEmpty(pro_refrl.authDiagList))
                            {
                                List<string> diag_code_list = null;
                                foreach (DiagCode diag_code in pro_refrl.authDiagList)
                                {
                                    if (string.IsNullOrEmpty(diag_code.code))
                                        continue;
                                    ValneVo.Add(ref diag_code_list, diag_code.code);
                                }
                                row["diag_code_list"] = EvvoNixRow.cleanValue<string>(NORMETOString.getStrFromList(diag_code_list, ",", true, false, null));
                            }
                            // Bill codes come from procid and follow the same skip-empty and join
                            // rules as the diagnosis list.
                            if (ValneVo.NotNullOrEmpty(pro_refrl.authBillList))
                            {
                                List<string> bill_code_list = null;
                                foreach (Billing auth_bill in pro_refrl.authBillList)
                                {
                                    if (string.IsNullOrEmpty(auth_bill.procid))
                                        continue;
                                    ValneVo.Add(ref bill_code_list, auth_bill.procid);
                                }
                                row["bill_code_list"] = EvvoNixRow.cleanValue<string>(NORMETOString.getStrFromList(bill_code_list, ",", true, false, null));
                            }
                        }
                    }

                    // xml is dropped only after the loop above has finished deserializing it.
                    data_table.Columns.Remove("xml");
                    uploadFileName = "pro_refrl.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling medical record template field data");

                    // medRecSettings is used three times: it supplies the template rows here, then
                    // the field array for diagnoses and the settings for billing lookups in the
                    // exam step.
                    NORMETOAdmin.Admin.getComp();
                    DataBean.MedRecSettings medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);

                    // Built in memory rather than queried, so this file never uses
                    // lastUploadDateTime and is always complete.
                    data_table = new DataTable();
                    data_table.Columns.Add(new DataColumn("fid", typeof(int)));
                    data_table.Columns.Add(new DataColumn("type", typeof(int)));
                    data_table.Columns.Add(new DataColumn("description", typeof(string)));
                    data_table.Columns.Add(new DataColumn("text", typeof(string)));
                    data_table.Columns.Add(new DataColumn("visible", typeof(bool)));
                    data_table.Columns.Add(new DataColumn("link", typeof(int)));
                    data_table.Columns.Add(new DataColumn("link_row", typeof(int)));
                    data_table.Columns.Add(new DataColumn("data", typeof(string)));
                    // Rows follow fieldListFidSorted order. If that list is empty, the table has
                    // its columns and no rows.
                    if (ValneVo.NotNullOrEmpty(medRecSettings.fieldListFidSorted))
                    {
                        for (int i = 0; i < medRecSettings.fieldListFidSorted.Count; i++)
                        {
                            Field field = medRecSettings.fieldListFidSorted[i];

                            DataRow row = data_table.NewRow();
                            row["fid"] = EvvoNixRow.cleanValue<int>(field.fid);
                            // type is written as the integer value of the enum, not as its name.
                            row["type"] = EvvoNixRow.cleanValue<int>((int)field.type);
                            row["description"] = EvvoNixRow.cleanValue<string>(field.desc);
                            row["text"] = EvvoNixRow.cleanValue<string>(field.text);
                            row["visible"] = EvvoNixRow.cleanValue<bool>(field.visible);
                            row["link"] = EvvoNixRow.cleanValue<int>(field.link);
                            row["link_row"] = EvvoNixRow.cleanValue<int>(field.link_row);
                            row["data"] = EvvoNixRow.cleanValue<string>(field.data);
                            data_table.Rows.Add(row);
                        }
                    }
                    uploadFileName = "med_rec_template_fields.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling mcs table data");

                    // Each of the six visual acuity columns reads from a record field id named in
                    // the settings, not from a fixed key. A column with no settings entry, or with
                    // an entry that has no MappedFID, stays empty.
                    MedRecFieldSettings va_uncorrected_od = null;
                    MedRecFieldSettings va_uncorrected_os = null;
                    MedRecFieldSettings va_uncorrected_ou = null;
                    MedRecFieldSettings va_best_corrected_od = null;
                    MedRecFieldSettings va_best_corrected_os = null;
                    MedRecFieldSettings va_best_corrected_ou = null;
                    if (settings != null)
                    {
                        // One probe object is reused: only its FieldType changes before each
                        // search, and CompareFieldType looks at FieldType alone. The first list
                        // entry of the same type wins, so a later duplicate entry for that type is
                        // never used.
                        MedRecFieldSettings medRecFieldSetting = new MedRecFieldSettings();

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_Uncorrected_OD;
                        va_uncorrected_od = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_Uncorrected_OS;
                        va_uncorrected_os = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_Uncorrected_OU;
                        va_uncorrected_ou = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_BestCorrected_OD;
                        va_best_corrected_od = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_BestCorrected_OS;
                        va_best_corrected_os = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());

                        medRecFieldSetting.FieldType = MedRecField.VisualAcuity_BestCorrected_OU;
                        va_best_corrected_ou = ValneVo.SearchList_GetFirstMatching(medRecFieldSetting, settings.MedRecFieldSettingsList, MedRecFieldSettings.CompareFieldType());
                    }

                    StringBuilder mcs_sql = new StringBuilder();
                    mcs_sql.Append(" select id,acctid,medical_record_date,xml,empid,id,mr_start_time,mr_end_datetime,locid,last_updated");
                    mcs_sql.Append(" from mcs");
                    if (lastUploadDateTime.HasValue)
                        mcs_sql.Append(" where last_updated >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    // Exam records are filtered on last_updated. The result also feeds the
                    // diagnosis and procedure tables, so those two files cover only the same
                    // changed records.
                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(mcs_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // Thirteen columns are added to mcs, all read from each record's XML: race,
                    // ethnicity, HbA1c, two referral flags and six visual acuity values.
                    data_table.Columns.Add(new DataColumn("race_code", typeof(string)));
                    data_table.Columns.Add(new DataColumn("race_text", typeof(string)));
                    data_table.Columns.Add(new DataColumn("ethnicity_code", typeof(string)));
                    data_table.Columns.Add(new DataColumn("ethnicity_text", typeof(string)));
                    data_table.Columns.Add(new DataColumn("hba1c", typeof(decimal)));
                    data_table.Columns.Add(new DataColumn("referred_in", typeof(bool)));
                    data_table.Columns.Add(new DataColumn("transitioned_in", typeof(bool)));
                    data_table.Columns.Add(new DataColumn("va_uncorrected_od", typeof(int)));
                    data_table.Columns.Add(new DataColumn("va_uncorrected_os", typeof(int)));
                    data_table.Columns.Add(new DataColumn("va_uncorrected_ou", typeof(int)));
                    data_table.Columns.Add(new DataColumn("va_best_corrected_od", typeof(int)));
                    data_table.Columns.Add(new DataColumn("va_best_corrected_os", typeof(int)));
                    data_table.Columns.Add(new DataColumn("va_best_corrected_ou", typeof(int)));
                    // Gets one row per coded diagnosis found in an exam record, linked back by
                    // mcs_id, acctid and locid. It is written to diags.csv after mcs.csv.
                    DataTable diag_export_data_table = new DataTable();
                    diag_export_data_table.Columns.Add(new DataColumn("mcs_id", typeof(long)));
                    diag_export_data_table.Columns.Add(new DataColumn("mcs_date", typeof(DateTime)));
                    diag_export_data_table.Columns.Add(new DataColumn("acctid", typeof(int)));
                    diag_export_data_table.Columns.Add(new DataColumn("locid", typeof(int)));
                    diag_export_data_table.Columns.Add(new DataColumn("diag_code", typeof(string)));
                    diag_export_data_table.Columns.Add(new DataColumn("diag_start_date", typeof(DateTime)));
                    diag_export_data_table.Columns.Add(new DataColumn("diag_end_date", typeof(DateTime)));
                    diag_export_data_table.Columns.Add(new DataColumn("status_code", typeof(string)));
                    // The same for billing codes, written to procs.csv. proc_date takes the record
                    // start time, as mcs_date does.
                    DataTable proc_export_data_table = new DataTable();
                    proc_export_data_table.Columns.Add(new DataColumn("mcs_id", typeof(long)));
                    proc_export_data_table.Columns.Add(new DataColumn("mcs_date", typeof(DateTime)));
                    proc_export_data_table.Columns.Add(new DataColumn("acctid", typeof(int)));
                    proc_export_data_table.Columns.Add(new DataColumn("locid", typeof(int)));
                    proc_export_data_table.Columns.Add(new DataColumn("proc_code", typeof(string)));
                    proc_export_data_table.Columns.Add(new DataColumn("proc_date", typeof(DateTime)));
                    // Both side tables are filled only when exam rows came back. Otherwise they
                    // are still written, with columns and no rows.
                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        // The first pass fills the added columns from each row's XML; the second
                        // pass below rebuilds each record as a MedComp for the side tables.
                        for (int i = (data_table.Rows.Count - 1); i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            DataRow row = data_table.Rows[i];

                            string mcsXml = EvvoNixRow.getValueForColumn<string>(row, "xml");

                            // Keys are the MedComp FID_ value written as a number. The key with
                            // the "r" suffix holds the code and the bare key holds the text: for a
                            // field id N, the race code is read from "Nr" and the race text from
                            // "N".
                            row["race_code"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(mcsXml, (MedComp.FID_RACE).ToString() + "r"));
                            row["race_text"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(mcsXml, (MedComp.FID_RACE).ToString()));
                            row["ethnicity_code"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(mcsXml, (MedComp.FID_ETHNICITY).ToString() + "r"));
                            row["ethnicity_text"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(mcsXml, (MedComp.FID_ETHNICITY).ToString()));
                            row["hba1c"] = EvvoNixRow.cleanValue<decimal?>(CNIcomponent.getDecimalFromXML(mcsXml, (MedComp.FID_HBA1C_LAB_TEST_RESULT).ToString()));
                            row["referred_in"] = EvvoNixRow.cleanValue<bool>(CNIcomponent.getBoolFromXML(mcsXml, (MedComp.FID_REFERRED_IN).ToString()));
                            row["transitioned_in"] = EvvoNixRow.cleanValue<bool>(CNIcomponent.getBoolFromXML(mcsXml, (MedComp.FID_TRANSITIONED_IN).ToString()));
                            // The mapped id is used as the XML key. An entry with MappedFID 123,
                            // for example, reads element "123" from the record XML into
                            // va_uncorrected_od.
                            if (va_uncorrected_od != null && va_uncorrected_od.MappedFID.HasValue)
                                row["va_uncorrected_od"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_uncorrected_od.MappedFID.Value.ToString()));
                            if (va_uncorrected_os != null && va_uncorrected_os.MappedFID.HasValue)
                                row["va_uncorrected_os"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_uncorrected_os.MappedFID.Value.ToString()));
                            if (va_uncorrected_ou != null && va_uncorrected_ou.MappedFID.HasValue)
                                row["va_uncorrected_ou"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_uncorrected_ou.MappedFID.Value.ToString()));
                            if (va_best_corrected_od != null && va_best_corrected_od.MappedFID.HasValue)
                                row["va_best_corrected_od"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_best_corrected_od.MappedFID.Value.ToString()));
                            if (va_best_corrected_os != null && va_best_corrected_os.MappedFID.HasValue)
                                row["va_best_corrected_os"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_best_corrected_os.MappedFID.Value.ToString()));
                            if (va_best_corrected_ou != null && va_best_corrected_ou.MappedFID.HasValue)
                                row["va_best_corrected_ou"] = EvvoNixRow.cleanValue<int>(CNIcomponent.getIntFromXML(mcsXml, va_best_corrected_ou.MappedFID.Value.ToString()));
                        }

                        // Converted to an array once, outside the row loop, and passed to
                        // getMedRecDiags for every record.
                        Field[] field_list_fid_sorted_array = ValneVo.ToArray(medRecSettings.fieldListFidSorted);

                        // A plain foreach works here because this pass only reads the mcs rows.
                        foreach (DataRow mcs_row in data_table.Rows)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            // MedComp is built from the row's acctid, record date, empid and XML.
                            // id is assigned afterwards because this constructor call does not
                            // pass it.
                            MedComp med_comp = new MedComp(EvvoNixRow.getValueForColumn<int>(mcs_row, "acctid"), EvvoNixRow.getValueForColumn<DateTime?>(mcs_row, "medical_record_date"),
                                EvvoNixRow.getValueForColumn<int>(mcs_row, "empid"), EvvoNixRow.getValueForColumn<string>(mcs_row, "xml"), null);
                            med_comp.id = EvvoNixRow.getValueForColumn<int>(mcs_row, "id");

                            AuditLog_RecordAction.AddWrapper auditLog = null;

                            List<MedRecProblem> medRecProbs = med_comp.getMedRecDiags(field_list_fid_sorted_array, true, out auditLog);
                            if (ValneVo.NotNullOrEmpty(medRecProbs))
                            {
                                foreach (MedRecProblem medRecProb in medRecProbs)
                                {
                                    // Diagnoses with no code object or an empty code string are
                                    // skipped. The end date and status are written only when
                                    // present, so otherwise those cells stay empty.
                                    if (medRecProb.code == null || string.IsNullOrEmpty(medRecProb.code.Code))
                                        continue;

                                    DataRow export_row = diag_export_data_table.NewRow();
                                    // med_comp.id is stored in the long column through
                                    // cleanValue<long?>; acctid and locid are copied as they are.
                                    export_row["mcs_id"] = EvvoNixRow.cleanValue<long?>(med_comp.id);
                                    export_row["mcs_date"] = EvvoNixRow.cleanValue<DateTime>(med_comp.StartDateTime);
                                    export_row["acctid"] = med_comp.acctid;
                                    export_row["locid"] = med_comp.locid;
                                    export_row["diag_code"] = medRecProb.code.Code;
                                    // The start date is assigned directly, while the end date and
                                    // record dates go through cleanValue.
                                    export_row["diag_start_date"] = medRecProb.startDate;
                                    if (medRecProb.endDate.HasValue)
                                        export_row["diag_end_date"] = EvvoNixRow.cleanValue<DateTime>(medRecProb.endDate.Value);
                                    if (medRecProb.status != null && !string.IsNullOrEmpty(medRecProb.status.Text))
                                        export_row["status_code"] = medRecProb.status.Text;
                                    diag_export_data_table.Rows.Add(export_row);
                                }
                            }

                            // Procedures come from getBillWrapList using the same medRecSettings.
                            // Wraps with no bill or an empty procid produce no row.
                            List<BillingWrapper> medRecBillWraps = med_comp.getBillWrapList(medRecSettings);
                            if (ValneVo.NotNullOrEmpty(medRecBillWraps))
                            {
                                foreach (BillingWrapper medRecBillWrap in medRecBillWraps)
                                {
                                    if (medRecBillWrap.bill == null || string.IsNullOrEmpty(medRecBillWrap.bill.procid))
                                        continue;

                                    DataRow export_row = proc_export_data_table.NewRow();
                                    export_row["mcs_id"] = EvvoNixRow.cleanValue<long?>(med_comp.id);
                                    export_row["mcs_date"] = EvvoNixRow.cleanValue<DateTime>(med_comp.StartDateTime);
                                    export_row["acctid"] = med_comp.acctid;
                                    export_row["locid"] = med_comp.locid;
                                    export_row["proc_code"] = medRecBillWrap.bill.procid;
                                    export_row["proc_date"] = EvvoNixRow.cleanValue<DateTime>(med_comp.StartDateTime);
                                    proc_export_data_table.Rows.Add(export_row);
                                }
                            }
                        }
                    }
                    // Written after both passes. xml is not removed from this table, so it goes
                    // into mcs.csv together with the added columns.
                    uploadFileName = "mcs.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // diags.csv and procs.csv are written even when the exam query returned no
                    // rows.
                    uploadFileName = "diags.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(diag_export_data_table, uploadFilePath);
                    BasicUtilities.Dispose(diag_export_data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    uploadFileName = "procs.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(proc_export_data_table, uploadFilePath);
                    BasicUtilities.Dispose(proc_export_data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling mcrx table data");

                    // Prescription records are selected with the same column list and change
                    // column as exam records.
                    StringBuilder mcrx_sql = new StringBuilder();
                    mcrx_sql.Append(" select id,acctid,medical_record_date,xml,empid,id,mr_start_time,mr_end_datetime,locid,last_updated");
                    mcrx_sql.Append(" from mcrx");
                    if (lastUploadDateTime.HasValue)
                        mcrx_sql.Append(" where last_updated >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(mcrx_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // Contact lens rows: link columns back to the record, two type descriptions,
                    // one set of lens fields per eye, then notes.
                    DataTable contact_lens_prescription_data_table = new DataTable();
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("mcrx_id", typeof(long)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("mcrx_date", typeof(DateTime)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("acctid", typeof(int)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("locid", typeof(int)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("type1", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("type2", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Manufacturer", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Series", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Material", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Base_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Diameter", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Sphere", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Cylinder", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Axis", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Add", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Seg_Height", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Prism", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_BS", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_OZ", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_2nd_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Peri_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Peri_Width", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Bevel_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Bevel_Width", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Cent_Thick", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Blend", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("od_Tint", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Manufacturer", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Series", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Material", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Base_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Diameter", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Sphere", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Cylinder", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Axis", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Add", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Seg_Height", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Prism", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_BS", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_OZ", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_2nd_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Peri_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Peri_Width", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Bevel_Curve", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Bevel_Width", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Cent_Thick", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_DOT", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("os_Tint", typeof(string)));
                    contact_lens_prescription_data_table.Columns.Add(new DataColumn("notes", typeof(string)));
                    // Spectacle rows follow the same link-column pattern, with their own per-eye
                    // fields, two PD values and notes.
                    DataTable spectacle_prescription_data_table = new DataTable();
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("mcrx_id", typeof(long)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("mcrx_date", typeof(DateTime)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("acctid", typeof(int)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("locid", typeof(int)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_MR", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Sphere", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Cylinder", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Axis", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Vertical_Prism", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Horizontal_Prism", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Add", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_Seg_Height", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("od_MPD", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_MR", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Sphere", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Cylinder", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Axis", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Vertical_Prism", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Horiztonal_Prism", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Add", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_Seg_Height", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("os_MPD", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("distancePD", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("nearPD", typeof(string)));
                    spectacle_prescription_data_table.Columns.Add(new DataColumn("notes", typeof(string)));
                    // Both prescription tables are filled in one pass over the mcrx rows. Each
                    // record can add any number of contact lens and spectacle rows, including
                    // none.
                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        foreach (DataRow mcrx_row in data_table.Rows)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            // The same MedComp construction as in the exam step, so prescriptions
                            // are read from the record XML.
                            MedComp med_comp = new MedComp(EvvoNixRow.getValueForColumn<int>(mcrx_row, "acctid"), EvvoNixRow.getValueForColumn<DateTime?>(mcrx_row, "medical_record_date"),
                                EvvoNixRow.getValueForColumn<int>(mcrx_row, "empid"), EvvoNixRow.getValueForColumn<string>(mcrx_row, "xml"), null);
                            med_comp.id = EvvoNixRow.getValueForColumn<int>(mcrx_row, "id");

                            List<ContactLensRX> contactLensRXes = med_comp.getContactLensRXes();
                            if (ValneVo.NotNullOrEmpty(contactLensRXes))
                            {
                                foreach (ContactLensRX contactLensRX in contactLensRXes)
                                {
                                    // Entries that report isEmpty are dropped, so blank
                                    // prescription slots in a record produce no rows.
                                    if (contactLensRX.isEmpty())
                                        continue;

                                    DataRow export_row = contact_lens_prescription_data_table.NewRow();
                                    export_row["mcrx_id"] = EvvoNixRow.cleanValue<long?>(med_comp.id);
                                    export_row["mcrx_date"] = EvvoNixRow.cleanValue<DateTime>(med_comp.StartDateTime);
                                    export_row["acctid"] = med_comp.acctid;
                                    export_row["locid"] = med_comp.locid;

                                    // Type1 and Type2 go through MeldeVo.GetEnumDescription rather
                                    // than being written as raw enum values.
                                    export_row["type1"] = EvvoNixRow.cleanValue<string>(MeldeVo.GetEnumDescription(contactLensRX.Type1));
                                    export_row["type2"] = EvvoNixRow.cleanValue<string>(MeldeVo.GetEnumDescription(contactLensRX.Type2));
                                    export_row["od_Manufacturer"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Manufacturer);
                                    export_row["od_Series"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Series);
                                    export_row["od_Material"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Material);
                                    export_row["od_Base_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Base_Curve);
                                    export_row["od_Diameter"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Diameter);
                                    export_row["od_Sphere"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Sphere);
                                    export_row["od_Cylinder"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Cylinder);
                                    export_row["od_Axis"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Axis);
                                    export_row["od_Add"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Add);
                                    export_row["od_Seg_Height"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Seg_Height);
                                    export_row["od_Prism"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Prism);
                                    export_row["od_BS"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_BS);
                                    export_row["od_OZ"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_OZ);
                                    export_row["od_2nd_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_2nd_Curve);
                                    export_row["od_Peri_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Peri_Curve);
                                    export_row["od_Peri_Width"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Peri_Width);
                                    export_row["od_Bevel_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Bevel_Curve);
                                    export_row["od_Bevel_Width"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Bevel_Width);
                                    export_row["od_Cent_Thick"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Cent_Thick);
                                    export_row["od_Blend"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Blend);
                                    export_row["od_Tint"] = EvvoNixRow.cleanValue<string>(contactLensRX.OD_Tint);
                                    export_row["os_Manufacturer"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Manufacturer);
                                    export_row["os_Series"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Series);
                                    export_row["os_Material"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Material);
                                    export_row["os_Base_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Base_Curve);
                                    export_row["os_Diameter"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Diameter);
                                    export_row["os_Sphere"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Sphere);
                                    export_row["os_Cylinder"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Cylinder);
                                    export_row["os_Axis"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Axis);
                                    export_row["os_Add"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Add);
                                    export_row["os_Seg_Height"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Seg_Height);
                                    export_row["os_Prism"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Prism);
                                    export_row["os_BS"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_BS);
                                    export_row["os_OZ"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_OZ);
                                    export_row["os_2nd_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_2nd_Curve);
                                    export_row["os_Peri_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Peri_Curve);
                                    export_row["os_Peri_Width"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Peri_Width);
                                    export_row["os_Bevel_Curve"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Bevel_Curve);
                                    export_row["os_Bevel_Width"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Bevel_Width);
                                    export_row["os_Cent_Thick"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Cent_Thick);
                                    export_row["os_DOT"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_DOT);
                                    export_row["os_Tint"] = EvvoNixRow.cleanValue<string>(contactLensRX.OS_Tint);
                                    export_row["notes"] = EvvoNixRow.cleanValue<string>(contactLensRX.Notes);
                                    contact_lens_prescription_data_table.Rows.Add(export_row);
                                }
                            }

                            // Spectacle prescriptions come from the same MedComp and use the same
                            // isEmpty skip.
                            List<SpectacleRX> spectacleRXes = med_comp.getSpectacleRXes();
                            if (ValneVo.NotNullOrEmpty(spectacleRXes))
                            {
                                foreach (SpectacleRX spectacleRX in spectacleRXes)
                                {
                                    if (spectacleRX.isEmpty())
                                        continue;

                                    DataRow export_row = spectacle_prescription_data_table.NewRow();
                                    export_row["mcrx_id"] = EvvoNixRow.cleanValue<long?>(med_comp.id);
                                    export_row["mcrx_date"] = EvvoNixRow.cleanValue<DateTime>(med_comp.StartDateTime);
                                    export_row["acctid"] = med_comp.acctid;
                                    export_row["locid"] = med_comp.locid;
                                    export_row["od_MR"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_MR);
                                    export_row["od_Sphere"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Sphere);
                                    export_row["od_Cylinder"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Cylinder);
                                    export_row["od_Axis"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Axis);
                                    export_row["od_Vertical_Prism"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Vertical_Prism);
                                    export_row["od_Horizontal_Prism"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Horizontal_Prism);
                                    export_row["od_Add"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Add);
                                    export_row["od_Seg_Height"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_Seg_Height);
                                    export_row["od_MPD"] = EvvoNixRow.cleanValue<string>(spectacleRX.OD_MPD);
                                    export_row["os_MR"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_MR);
                                    export_row["os_Sphere"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Sphere);
                                    export_row["os_Cylinder"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Cylinder);
                                    export_row["os_Axis"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Axis);
                                    export_row["os_Vertical_Prism"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Vertical_Prism);
                                    export_row["os_Horiztonal_Prism"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Horizontal_Prism);
                                    export_row["os_Add"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Add);
                                    export_row["os_Seg_Height"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_Seg_Height);
                                    export_row["os_MPD"] = EvvoNixRow.cleanValue<string>(spectacleRX.OS_MPD);
                                    export_row["distancePD"] = EvvoNixRow.cleanValue<string>(spectacleRX.DistancePD);
                                    export_row["nearPD"] = EvvoNixRow.cleanValue<string>(spectacleRX.NearPD);
                                    export_row["notes"] = EvvoNixRow.cleanValue<string>(spectacleRX.Notes);
                                    spectacle_prescription_data_table.Rows.Add(export_row);
                                }
                            }
                        }
                    }
                    // mcrx.csv keeps its xml column, as mcs.csv does.
                    uploadFileName = "mcrx.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // The two prescription files follow mcrx.csv in the lists, so they upload
                    // right after it.
                    uploadFileName = "contact_lens_prescriptions.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(contact_lens_prescription_data_table, uploadFilePath);
                    BasicUtilities.Dispose(contact_lens_prescription_data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    uploadFileName = "spectacle_prescriptions.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(spectacle_prescription_data_table, uploadFilePath);
                    BasicUtilities.Dispose(spectacle_prescription_data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling ehr_file table data");

                    // ehr_file rows are written exactly as selected, including the data column,
                    // with no added or removed columns.
                    StringBuilder ehr_file_sql = new StringBuilder();
                    ehr_file_sql.Append(" select fid,acctid,type,datet,data,last_modified_datetime,empid");
                    ehr_file_sql.Append(" from ehr_file");
                    if (lastUploadDateTime.HasValue)
                        ehr_file_sql.Append(" where last_modified_datetime >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(ehr_file_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    uploadFileName = "ehr_file.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling employees table data");

                    StringBuilder employees_sql = new StringBuilder();
                    // The row filter below uses a flag inside the XML, not the selected active
                    // column; both the flag and the active column reach the file.
                    employees_sql.Append(" select empid,xml,active,last_updated");
                    employees_sql.Append(" from employees");
                    if (lastUploadDateTime.HasValue)
                        employees_sql.Append(" where last_updated >= ").Append(DataBean.validateDateTime(lastUploadDateTime.Value));

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(employees_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table.Columns.Add(new DataColumn("first_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("middle_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("last_name", typeof(string)));
                    data_table.Columns.Add(new DataColumn("suffix", typeof(string)));
                    data_table.Columns.Add(new DataColumn("npi", typeof(string)));
                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        // Walks from the end because rows are removed in this loop. Going forward,
                        // RemoveAt(i) would shift the next row into index i and that row would be
                        // skipped.
                        for (int i = (data_table.Rows.Count - 1); i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            DataRow row = data_table.Rows[i];

                            string employeesXml = EvvoNixRow.getValueForColumn<string>(row, "xml");

                            // Element "d" decides whether the row is kept: a false result removes
                            // it, so only rows where it reads true reach employees.csv.
                            bool empActive = CNIcomponent.getBoolFromXML(employeesXml, "d");
                            if (!empActive)
                                data_table.Rows.RemoveAt(i);
                            else
                            {
                                // Each added column is read from the XML element named in its call
                                // and passed through cleanValue.
                                row["first_name"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(employeesXml, "c"));
                                row["middle_name"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(employeesXml, "middle"));
                                row["last_name"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(employeesXml, "b"));
                                row["suffix"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(employeesXml, "w"));
                                row["npi"] = EvvoNixRow.cleanValue<string>(CNIcomponent.getStrFromXML(employeesXml, "C"));
                            }
                        }
                    }

                    // xml is removed only after the loop, which still needs it for every row.
                    data_table.Columns.Remove("xml");
                    uploadFileName = "employees.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling locations table data");

                    // Company data is read once and then asked for the group NPI of each location.
                    Company comp = NORMETOAdmin.Admin.AppDataCont.getCompany(false, false);

                    // No change filter: locations are exported in full on every run, weekday or
                    // not.
                    StringBuilder locations_sql = new StringBuilder();
                    locations_sql.Append(" select locid,name,company_name,phone_number,address,email");
                    locations_sql.Append(" from locations");

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(locations_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    data_table.Columns.Add(new DataColumn("npi", typeof(string)));
                    if (EvvoNixTable.NotNullOrEmpty(data_table))
                    {
                        for (int i = (data_table.Rows.Count - 1); i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(taskData.threadWrap))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }

                            DataRow row = data_table.Rows[i];

                            int locid = EvvoNixRow.getValueForColumn<int>(row, "locid");
                            // The NPI is looked up per locid, so each location gets its own group
                            // NPI in the added column.
                            string npi = comp.getGroupNPI(locid);
                            row["npi"] = EvvoNixRow.cleanValue<string>(npi);
                        }
                    }

                    uploadFileName = "locations.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "pulling company table data");

                    // company is also always exported in full. Its npi comes straight from the
                    // table, while locations derive theirs through getGroupNPI.
                    StringBuilder company_sql = new StringBuilder();
                    company_sql.Append(" select comp_name,address,npi");
                    company_sql.Append(" from company");

                    data_table = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(company_sql.ToString(), false);
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    uploadFileName = "company.csv";
                    uploadFilePath = Path.Combine(localDataFilePath, uploadFileName);
                    CSV.toCSV(data_table, uploadFilePath);
                    BasicUtilities.Dispose(data_table);
                    ValneVo.Add(ref uploadFilePaths, uploadFilePath);
                    ValneVo.Add(ref uploadFileNames, uploadFileName);

                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        // At this point all 21 local files are recorded: 8 DDL files and 13 CSV
                        // files.
                        return;
                    }
                    
                    //  SFTP

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "uploading data to HCR SFTP server");

                    // The remote folder is named by this id as a decimal string: 42 gives "42".
                    int ralnedorId = NORMETOAdmin.Admin.getGarteLixID();
                    if (ThreadWrapper.cancelled(taskData.threadWrap))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                        return;
                    }

                    // Declared outside the try so the finally can dispose the pool and close the
                    // session after success, failure or cancellation alike.
                    NORMETOThreadPool threadPool = null;
                    Sftp sftp = null;
                    try
                    {
                        // Shared by every pool callback below. A callback stores its exception
                        // here, and the waiting thread rethrows it right after WaitAny, so any
                        // SFTP failure ends up in the catch below.
                        Exception ex = null;
                        threadPool = new NORMETOThreadPool(false, 1);
                        // The constructor takes host and credentials; the session opens in the
                        // Connect call below.
                        sftp = new Sftp("healthcareregistries.com", "<SFTP_USERNAME>", "<SFTP_PASSWORD>");
                        //  Each SFTP call runs on the pool while this thread waits on its completion or on the application ending.
                        List<WaitHandle> waitHandles = new List<WaitHandle>();
                        // A new unsignalled event is used for each call. WaitAny returns when the
                        // callback sets it or when the application-ending handle is signalled.
                        ManualResetEvent manualResetEvent = new ManualResetEvent(false);
                        waitHandles.Add(manualResetEvent);
                        // The application-ending handle is added to every wait list, so a shutdown
                        // always releases the export thread from its wait.
                        waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                        // Connect(22) runs on the pool, so this thread can stop waiting if the
                        // application ends while the connection hangs.
                        new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                        {
                            try
                            {
                                sftp.Connect(22);
                            }
                            catch (Exception ex3)
                            {
                                ex = ex3;
                            }
                            // Set after both outcomes, so the waiter is released even when Connect
                            // throws.
                            NORMETOWaitHandle.Set(manualResetEvent);
                        }, null, true, false),
                        null, false, threadPool, false, false);
                        // Blocks until the call finishes or shutdown is signalled; there is no
                        // timeout.
                        NORMETOWaitHandle.WaitAny(waitHandles);
                        // Checked before the shutdown test, so a failure that coincides with
                        // shutdown is logged as an upload failure.
                        if (ex != null)
                            throw ex;
                        // The 1 ms wait is a poll: it is true only if the application-ending
                        // handle is already signalled. Returning then leaves any pool call still
                        // running to the finally, which disposes the pool and closes the session.
                        if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }
                        

                        // Check if Directory exists, if not then Create it
                        ArrayList fileFolderList = null;
                        // Becomes true only if an entry of the login directory equals the id
                        // string exactly.
                        bool foundMatchedFileFolder = false;
                        // A fresh event and list for each call: a ManualResetEvent stays signalled
                        // once set, so the previous one would release the next wait at once.
                        waitHandles = new List<WaitHandle>();
                        manualResetEvent = new ManualResetEvent(false);
                        waitHandles.Add(manualResetEvent);
                        waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                        new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                        {
                            try
                            {
                                // Lists the login directory; entries are matched against ralnedorId as
                                // an exact string, so 42 matches "42" but not "042".
                                fileFolderList = sftp.GetFileList(".");
                            }
                            catch (Exception ex3)
                            {
                                ex = ex3;
                            }
                            NORMETOWaitHandle.Set(manualResetEvent);
                        }, null, true, false),
                        null, false, threadPool, false, false);
                        NORMETOWaitHandle.WaitAny(waitHandles);
                        if (ex != null)
                            throw ex;
                        if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }
                        
                        // Entries are compared with string Equals, which is exact and
                        // case-sensitive. A null or empty listing leaves the flag false and the
                        // folder is created.
                        if (fileFolderList != null && fileFolderList.Count > 0)
                        {
                            // foreach casts each ArrayList entry to string.
                            foreach (string fileFolder in fileFolderList)
                            {
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                    return;
                                }

                                if (fileFolder.Equals(ralnedorId.ToString()))
                                {
                                    foundMatchedFileFolder = true;
                                    break;
                                }
                            }
                        }
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        // Mkdir runs only when no entry matched. If it throws, the exception is
                        // stored and rethrown after the wait, and the run stops in the catch
                        // below.
                        if (!foundMatchedFileFolder)
                        {
                            waitHandles = new List<WaitHandle>();
                            manualResetEvent = new ManualResetEvent(false);
                            waitHandles.Add(manualResetEvent);
                            waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                            new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                            {
                                try
                                {
                                    // The folder is created relative to the login directory, the
                                    // same place that was listed.
                                    sftp.Mkdir(ralnedorId.ToString());
                                }
                                catch (Exception ex3)
                                {
                                    ex = ex3;
                                }
                                NORMETOWaitHandle.Set(manualResetEvent);
                            }, null, true, false),
                            null, false, threadPool, false, false);
                            NORMETOWaitHandle.WaitAny(waitHandles);
                            if (ex != null)
                                throw ex;
                            if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }
                        }
                        

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        // The time is read again here. A run that crosses midnight puts its files
                        // under the new day's folder, while the saved lastUploadDateTime keeps the
                        // earlier start time.
                        string datePath = NORMETOAdmin.Admin.getWStime().ToString("yyyyMMdd");

                        // Check if Directory exists, if not then Create it
                        bool foundMatchedDatePathDir = false;
                        waitHandles = new List<WaitHandle>();
                        manualResetEvent = new ManualResetEvent(false);
                        waitHandles.Add(manualResetEvent);
                        waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                        new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                        {
                            try
                            {
                                // Lists inside the ralnedorId folder, reusing fileFolderList.
                                fileFolderList = sftp.GetFileList(ralnedorId.ToString());
                            }
                            catch (Exception ex3)
                            {
                                ex = ex3;
                            }
                            NORMETOWaitHandle.Set(manualResetEvent);
                        }, null, true, false),
                        null, false, threadPool, false, false);
                        NORMETOWaitHandle.WaitAny(waitHandles);
                        if (ex != null)
                            throw ex;
                        if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        // Same exact matching, this time against the listing of the id folder;
                        // datePath is an eight-digit yyyyMMdd string.
                        if (fileFolderList != null && fileFolderList.Count > 0)
                        {
                            foreach (string fileFolder in fileFolderList)
                            {
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                    return;
                                }

                                if (fileFolder.Equals(datePath))
                                {
                                    foundMatchedDatePathDir = true;
                                    break;
                                }
                            }
                        }
                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        // The date folder is created inside the id folder, which exists by now
                        // because the step above either found it or created it.
                        if (!foundMatchedDatePathDir)
                        {
                            waitHandles = new List<WaitHandle>();
                            manualResetEvent = new ManualResetEvent(false);
                            waitHandles.Add(manualResetEvent);
                            waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                            new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                            {
                                try
                                {
                                    // Folders are created one level at a time, so the ralnedorId folder
                                    // must exist first; the step above ensures that.
                                    sftp.Mkdir(ralnedorId.ToString() + "/" + datePath);
                                }
                                catch (Exception ex3)
                                {
                                    ex = ex3;
                                }
                                NORMETOWaitHandle.Set(manualResetEvent);
                            }, null, true, false),
                            null, false, threadPool, false, false);
                            NORMETOWaitHandle.WaitAny(waitHandles);
                            if (ex != null)
                                throw ex;
                            if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                            {
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                return;
                            }
                        }

                        if (ThreadWrapper.cancelled(taskData.threadWrap))
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                            return;
                        }

                        // The path is relative to the login directory, for example "42/" followed
                        // by the date folder. Each file goes to this path plus a slash and its
                        // bare name.
                        string sftpDataPath = ralnedorId.ToString() + "/" + datePath;

                        //  Upload the files
                        if (ValneVo.NotNullOrEmpty(uploadFilePaths))
                        {
                            // Files upload in the order they were added: the 8 DDL files, then the
                            // 13 CSV files. A failed Put throws and stops the rest, and the files
                            // already sent stay on the server.
                            for (int i = 0; i < uploadFilePaths.Count; i++)
                            {
                                if (ThreadWrapper.cancelled(taskData.threadWrap))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                    return;
                                }

                                // Copied into variables declared inside the loop body, so each
                                // callback captures the values of its own iteration.
                                string prepUploadFilePath = uploadFilePaths[i];
                                string prepUploadFileName = uploadFileNames[i];
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "starting upload of " + prepUploadFilePath + " to SFTP server");

                                waitHandles = new List<WaitHandle>();
                                manualResetEvent = new ManualResetEvent(false);
                                waitHandles.Add(manualResetEvent);
                                waitHandles.Add(RensaFen.ApplicationEnding_waitHandle);
                                new NORMETOTask().runTask(new NORMETOTaskData((data3) =>
                                {
                                    try
                                    {
                                        // The remote path is <ralnedorId>/<yyyyMMdd>/<name>, so a
                                        // second run on the same day sends into the same folder
                                        // under the same names.
                                        sftp.Put(prepUploadFilePath, sftpDataPath + "/" + prepUploadFileName);
                                    }
                                    catch (Exception ex3)
                                    {
                                        ex = ex3;
                                    }
                                    NORMETOWaitHandle.Set(manualResetEvent);
                                }, null, true, false),
                                null, false, threadPool, false, false);
                                // The same wait, rethrow and shutdown poll as for the folder
                                // steps, repeated once per file.
                                NORMETOWaitHandle.WaitAny(waitHandles);
                                if (ex != null)
                                    throw ex;
                                if (NORMETOWaitHandle.WaitOne(RensaFen.ApplicationEnding_waitHandle, 1))
                                {
                                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled");
                                    return;
                                }

                                // Logged only after the Put returned without error and no shutdown
                                // was seen.
                                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "successfully uploaded " + prepUploadFilePath + " to SFTP server");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any SFTP step failure ends the run here. The error is logged and the
                        // method returns before the save below, so lastUploadDateTime keeps its
                        // old value. If the program is restarted later that day, the scheduler
                        // finds no upload for today and runs the export again.
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to upload files to HCR SFTP server, stopping - Exception: " + NORMETO_System_Exception.printMessage(ex, false));
                        return;
                    }
                    finally
                    {
                        // The pool is disposed before the session is closed, so no queued call
                        // still needs the connection.
                        if (threadPool != null)
                        {
                            try
                            {
                                // Dispose(true) and Close are each wrapped on their own, so a
                                // failure in one still lets the other run and does not replace the
                                // outcome of the upload.
                                threadPool.Dispose(true);
                            }
                            catch (Exception) { }
                        }
                        if (sftp != null)
                        {
                            try
                            {
                                sftp.Close();
                            }
                            catch (Exception) { }
                        }
                    }

                    //  Update the last sync to be saved
                    string xml = CNIcomponent.makexml(NORMETOAdmin.XmlSerializeToString(wsTime), "lastUploadDateTime");
                    // Written only after every file was uploaded. The stored value is wsTime from
                    // before the data queries, wrapped in the lastUploadDateTime element that both
                    // the scheduler and the weekday filter read back.
                    NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.HealthcareRegistriesIntegrationSync, 0, xml, false);
                    // Set only on this path; cancellations and failures return earlier and leave
                    // it unset.
                    taskData.Success = true;

                    NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "END");
                }
                finally
                {
                    // Runs after success, cancellation or an exception, and deletes only the paths
                    // recorded in uploadFilePaths. A file that was written but not yet recorded
                    // stays on disk.
                    if (ValneVo.NotNullOrEmpty(uploadFilePaths))
                    {
                        NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting temporary data files");
                        foreach (string uploadFilePath_local in uploadFilePaths)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting " + uploadFilePath_local);
                            // A failed delete only moves the loop on to the next path; it is not
                            // retried.
                            if (!RennoZa.delete(uploadFilePath_local))
                                continue;
                        }
                    }
                }
            }

            #endregion METHODS

            /// <summary>
            /// Task data for Task.export. It adds a task type and optional Settings to the base
            /// task data and passes fixed values for the other base constructor arguments.
            /// </summary>
            public class TaskData : NORMETOTaskData_ValvaRel
            {
                #region PROPERTIES

                /// <summary>
                /// Set only through the constructor; TaskProp has no setter.
                /// </summary>
                private Task.TaskType task = default(Task.TaskType);
                public Task.TaskType TaskProp
                {
                    get { return this.task; }
                }

                /// <summary>
                /// Optional settings carried with the task. The scheduler passes null here, and
                /// export loads its settings from the INI itself.
                /// </summary>
                private Settings settings = null;
                public Settings SettingsProp
                {
                    get { return this.settings; }
                }

                /// <summary>
                /// The only member that can be changed after construction.
                /// </summary>
                private bool integrationActive = false;
                public bool IntegrationActive
                {
                    get { return this.integrationActive; }
                    set { this.integrationActive = value; }
                }

                #endregion PROPERTIES

                #region CONSTRUCTORS

                /// <summary>
                /// taskAction is the delegate the task runs, Task.export in the scheduler's call;
                /// taskCompleted may be null, as the scheduler passes it.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    Task.TaskType task, Settings settings) :
                    base(taskAction, taskCompleted, null, false, true, false, null)
                {
                    this.task = task;
                    this.settings = settings;
                }

                #endregion CONSTRUCTORS
            }
        }

        /// <summary>
        /// XML shape of the settings stored under HealthcareRegistriesIntegrationSettings, with
        /// root element HcrSettings. Task.export deserializes it to read the field mapping list.
        /// </summary>
        [Serializable, XmlType(TypeName = "HcrSettings"), XmlRoot(ElementName = "HcrSettings")]
        public class Settings
        {
            #region CONSTRUCTORS

            public Settings()
            {

            }

            #endregion CONSTRUCTORS

            #region PROPERTIES

            /// <summary>
            /// Each property backs a private field with a short XML element name. Renaming a
            /// property keeps stored settings readable, but changing an ElementName does not.
            /// </summary>
            private string sftpServerAddress = null;
            [XmlElement(ElementName = "sftpServAddr")]
            public string SftpServerAddress
            {
                get { return this.sftpServerAddress; }
                set { this.sftpServerAddress = value; }
            }

            /// <summary>
            /// Nullable, so a document without a port element deserializes with no value rather
            /// than 0.
            /// </summary>
            private int? sftpServerPort = null;
            [XmlElement(ElementName = "sftpServPort")]
            public int? SftpServerPort
            {
                get { return this.sftpServerPort; }
                set { this.sftpServerPort = value; }
            }

            private string sftpServerUsername = null;
            [XmlElement(ElementName = "sftpServUser")]
            public string SftpServerUsername
            {
                get { return this.sftpServerUsername; }
                set { this.sftpServerUsername = value; }
            }

            private string sftpServerPassword = null;
            [XmlElement(ElementName = "sftpServPass")]
            public string SftpServerPassword
            {
                get { return this.sftpServerPassword; }
                set { this.sftpServerPassword = value; }
            }

            [XmlArray(ElementName = "mrfsList"), XmlArrayItem(ElementName = "mrfs")]
            private List<MedRecFieldSettings> medRecFieldSettingsList = null;
            /// <summary>
            /// Task.export searches this list by FieldType. A null list or a missing entry leaves
            /// the matching visual acuity column empty.
            /// </summary>
            public List<MedRecFieldSettings> MedRecFieldSettingsList
            {
                get { return this.medRecFieldSettingsList; }
                set { this.medRecFieldSettingsList = value; }
            }

            #endregion PROPERTIES

            #region METHODS

            public bool ready()
            {
                return true;
            }

            #endregion METHODS
        }

        /// <summary>
        /// One mapping from a visual acuity export column to the record field id read for it.
        /// </summary>
        [Serializable, XmlType(TypeName = "mrfs"), XmlRoot(ElementName = "mrfs")]
        public class MedRecFieldSettings
        {
            #region CONSTRUCTORS

            public MedRecFieldSettings()
            {

            }

            /// <summary>
            /// Sets the type through FieldType, which stores the integer in fieldTypeInt.
            /// </summary>
            public MedRecFieldSettings(MedRecField fieldType, int? mappedFID)
            {
                FieldType = fieldType;
                this.mappedFID = mappedFID;
            }

            #endregion CONSTRUCTORS

            #region PROPERTIES

            /// <summary>
            /// The enum is stored as its integer, so the XML holds a number under fti. The default
            /// 0 is not a MedRecField member, so an entry without fti matches none of the six
            /// lookups.
            /// </summary>
            private int fieldTypeInt = 0;
            [XmlElement(ElementName = "fti")]
            public int FieldTypeInt
            {
                get { return fieldTypeInt; }
                set { fieldTypeInt = value; }
            }

            /// <summary>
            /// Enum view of fieldTypeInt that the serializer ignores. A stored number outside 1 to
            /// 6 still casts without error and simply never matches a lookup.
            /// </summary>
            [XmlIgnore]
            public MedRecField FieldType
            {
                get { return (MedRecField)fieldTypeInt; }
                set { fieldTypeInt = (int)value; }
            }

            /// <summary>
            /// Record field id whose value fills the column. Null means the column stays empty even
            /// when the entry is found.
            /// </summary>
            private int? mappedFID = null;
            [XmlElement(ElementName = "mfid")]
            public int? MappedFID
            {
                get { return this.mappedFID; }
                set { this.mappedFID = value; }
            }

            /// <summary>
            /// Shared comparer, created on first use by CompareFieldType.
            /// </summary>
            [NonSerialized, XmlIgnore]
            private static IComparer<MedRecFieldSettings> FieldTypeComparer = null;

            #endregion PROPERTIES

            #region METHODS

            /// <summary>
            /// Returns the cached comparer and creates it on the first call; the comparer keeps no
            /// state of its own.
            /// </summary>
            public static IComparer<MedRecFieldSettings> CompareFieldType()
            {
                if (FieldTypeComparer == null)
                    FieldTypeComparer = new ComparerClasses.CompareFieldType();
                return FieldTypeComparer;
            }

            /// <summary>
            /// Holds only the nested comparer class.
            /// </summary>
            public class ComparerClasses
            {
                #region CONSTRUCTORS

                public ComparerClasses()
                {

                }

                #endregion CONSTRUCTORS

                #region METHODS

                public class CompareFieldType : IComparer<MedRecFieldSettings>
                {
                    #region METHODS

                    /// <summary>
                    /// Compares the integer values of FieldType and ignores MappedFID, so two
                    /// entries with the same type compare as 0. That is why the probe in
                    /// Task.export, which only has FieldType set, compares as 0 with any entry of
                    /// its type.
                    /// </summary>
                    public int Compare(MedRecFieldSettings a, MedRecFieldSettings b)
                    {
                        return NORMETOInt.CompareNormal().Compare((int)a.FieldType, (int)b.FieldType);
                    }

                    #endregion METHODS
                }

                #endregion METHODS
            }

            #endregion METHODS
        }

        /// <summary>
        /// Visual acuity fields that can be mapped in settings. Values start at 1 and are stored as
        /// integers under fti, so renumbering a member changes which saved entries it matches.
        /// </summary>
        public enum MedRecField
        {
            /// <summary>
            /// The Description text gives each member a readable label that ends with its eye code:
            /// OD, OS or OU.
            /// </summary>
            [Description("Visual Acuity - Uncorrected - OD")]
            VisualAcuity_Uncorrected_OD = 1,
            [Description("Visual Acuity - Uncorrected - OS")]
            VisualAcuity_Uncorrected_OS = 2,
            [Description("Visual Acuity - Uncorrected - OU")]
            VisualAcuity_Uncorrected_OU = 3,
            [Description("Visual Acuity - Best Corrected - OD")]
            VisualAcuity_BestCorrected_OD = 4,
            [Description("Visual Acuity - Best Corrected - OS")]
            VisualAcuity_BestCorrected_OS = 5,
            [Description("Visual Acuity - Best Corrected - OU")]
            VisualAcuity_BestCorrected_OU = 6,
        }

        #endregion METHODS
    }
}
