/*
 * Schedules the automatic update run for one process-wide UpdateSync. startUpdateApps queues a
 * task that calls startUpdateAppsTimer, which creates an hourly timer and runs the elapsed handler
 * once straight away. Each elapsed call runs startup, stops the timer and starts Task.updateApps,
 * whose taskCompleted starts the timer again. lockObj guards the timer and the running task,
 * taskLockObj the shared NORMETOTask, and a static lock the singleton. It also holds the folder
 * and file name constants that Task uses, and copyIniFiles.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Web;
using System.Diagnostics;

using normeto.opti.utilities;
using System.Drawing;
using System.Xml.Serialization;

using System.ComponentModel;

using System.Data.SqlClient;

namespace normeto.libs.Update
{
    public partial class UpdateSync
    {
        #region constructors

        /// <summary>
        /// Private, so the only instance comes from UpdateSyncProp.
        /// </summary>
        private UpdateSync()
        { }

        /// <summary>
        /// Creates the single instance on first use under a static lock. Task.taskCompleted
        /// compares against it to decide whether to restart the timer.
        /// </summary>
        private static UpdateSync UpdateSyncProp
        {
            get
            {
                lock (updateSyncLockObj)
                {
                    if (updateSync == null)
                        updateSync = new UpdateSync();
                    return updateSync;
                }
            }
        }
        public static UpdateSync getUpdateSync()
        {
            return UpdateSyncProp;
        }

        #endregion

        #region properties

        /// <summary>
        /// Created on first use with a back reference to this instance; the timer's Elapsed event
        /// is bound to this object.
        /// </summary>
        private UpdateAppsEventHandlers UpdateAppsEventHandlersProp
        {
            get
            {
                lock (lockObj)
                {
                    if (updateAppsEventHandlers == null)
                        updateAppsEventHandlers = new UpdateAppsEventHandlers(this);
                    return updateAppsEventHandlers;
                }
            }
        }
        /// <summary>
        /// One NORMETOTask shared by startup and startUpdateApps and created on first use.
        /// </summary>
        public NORMETOTask TaskProp
        {
            get
            {
                lock (taskLockObj)
                {
                    if (task == null)
                        task = new NORMETOTask();
                    return task;
                }
            }
        }

        #endregion

        #region string constants
        public static String defaultUpdateOuputDirectory_UpdateUtil = "GarteLix_UpdateUtil(Do_Not_Delete)";
        /// <summary>
        /// Temp folders under the base directory: updateApps uses this one, updateGarteLixInternal2
        /// the _2 folder and updateUpdaterService the _3 folder. Each is deleted and recreated
        /// before use.
        /// </summary>
        public static String defaultUpdateOuputDirectoryName = "GarteLix_Update(Do_Not_Delete)";
        public static String defaultUpdateOuputDirectory2Name = "GarteLix_Update_2(Do_Not_Delete)";
        public static String defaultUpdateOuputDirectory3Name = "GarteLix_Update_3(Do_Not_Delete)";
        
        public static String defaultInstallerLogFileName = "GarteLix_installer_log.txt";

        /// <summary>
        /// Piece names are built as base, _vn, version, _fp, order and .cpmfp, as in
        /// cpmiu_vn42_fp1.cpmfp. The rename code assumes _vn is three characters long.
        /// </summary>
        public static String defaultUpdateFilePieceFilePieceDelimiter = "_fp";
        public static String defaultUpdateFilePieceFileExtension = ".cpmfp";

        public static String defaultGarteLixInternalUpdateFileName = "cpmiu";
        public static String defaultUpdateFilePieceVersionNumberDelimiter = "_vn";
        public static String defaultGarteLixInternalUpdateFileExtension = ".zip";
        public static String defaultGarteLixInternalUpdateFillFullName = "cpmiu.zip";

        #endregion

        #region lock objects

        private readonly object lockObj = new object();
        private readonly object taskLockObj = new object();

        /// <summary>
        /// Static because it guards the static singleton field, which exists before any instance
        /// does.
        /// </summary>
        private static readonly object updateSyncLockObj = new object();

        #endregion

        #region variables

        private static UpdateSync updateSync;
        /// <summary>
        /// Reused across runs so cancelUpdateApps can stop the one currently running.
        /// </summary>
        private Task updateApps_task = null;
        private System.Timers.Timer updateAppsTimer;
        private UpdateAppsEventHandlers updateAppsEventHandlers = null;
        /// <summary>
        /// Time of the last completed startup, kept to enforce the 12 hour gap.
        /// </summary>
        private DateTime? lastStartupDT = null;
        private NORMETOTask task = null;
        
        #endregion

        #region subclass: UpdateAppsEventHandlers

        public class UpdateAppsEventHandlers
        {
            private UpdateSync updateSync = null;
            public UpdateAppsEventHandlers(UpdateSync updateSync)
            {
                this.updateSync = updateSync;
            }

            /// <summary>
            /// NORMETO_SSH_DB is shut down on every tick, before the null check. The timer is
            /// stopped before updateApps starts, so a long run cannot overlap the next tick. If
            /// starting the run throws, the timer is restarted here; otherwise taskCompleted
            /// restarts it.
            /// </summary>
            public void updateAppsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                NORMETOLog.printToLog("syncTimer_Elapsed");

                //shutdown NORMETO_SSH_DB
                NORMETO_SSH_DB.ShutDown();

                if (updateSync == null)
                    return;

                updateSync.startup();
                updateSync.stopUpdateAppsTimer();

                try
                {
                    updateSync.updateApps();
                }
                catch (Exception ex)
                {
                    NORMETOLog.printToLog("syncTimer_Elapsed:Exception: " + ex.Message.ToString(), Color.DarkRed);
                    updateSync.startUpdateAppsTimer();
                }
            }
        }

        #endregion

        #region startup

        /// <summary>
        /// Runs hl7LocalServiceUpdateFix synchronously at most once per 12 hours. Example: a
        /// startup at 08:00 makes a tick at 19:00 return early, while a tick at 20:00 runs. In the
        /// UpdaterService application the app location is refreshed first; if that throws, the
        /// method returns without recording the time, so the next tick tries again.
        /// </summary>
        public void startup()
        {
            if (lastStartupDT.HasValue)
            {
                if ((DateTime.Now - lastStartupDT.Value).TotalHours < 12)
                    return;
            }
            
            if(RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.UpdaterService))
            {
                try
                {
                    ApplicationLocation.updateAppLoc(false);
                }
                catch(Exception ex)
                {
                    return;
                }
            }

            try
            {

                NORMETOTask task = TaskProp;
                NORMETOTaskData.TaskAction ta = hl7LocalServiceUpdateFix;
                NORMETOTaskData.TaskCompleted tc = null;
                NORMETOTaskData taskData = new NORMETOTaskData(ta, tc, null, false, true, false, null, false);
                taskData.async = false;
                task.runTask(taskData, true);
            }
            catch (Exception ex)
            {
            }

            // Recorded even when the task threw, since that exception is swallowed above.
            lastStartupDT = DateTime.Now;
        }

        /// <summary>
        /// Runs once per user INI file. A flag value that does not parse, or is below 1, runs the
        /// body. It inserts an UpdateGroupMember with group table 0, group id 9 and the current
        /// gartelixId unless the select finds one. The flag is set to 1 only when the row exists or
        /// was inserted, so a failed insert is retried at the next startup. Exceptions are
        /// swallowed.
        /// </summary>
        private void hl7LocalServiceUpdateFix(NORMETOTaskData data)
        {
            try
            {
                //check fix flag in ini file so we don't run all this every time software starts
                String typeStr = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.Hl7LocalServiceUpdateFix);
                int iType = 0;

                try
                {
                    int.TryParse(typeStr, out iType);
                }
                catch (Exception ex) { }

                if (iType < 1)
                {
                    //get current gartelixid
                    int gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                    bool gartelixIdSuccess = false;

                    //check if the desired update group member already exists, only add it if it doesn't
                    UpdateGroupMember.ListContainer ugmList = new UpdateGroupMember.ListContainer();

                    // The select and the insert below use the same table 0 and group 9 values, and
                    // they must be kept in step.
                    if (!ugmList.select(null, 0, 9, gartelixId, null, null))
                    {
                        //log
                        string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding UpdateGroupMember for CPMID for Hl7LocalService UpdateGroup";
                        NORMETOLog.printToLog(logStr);

                        //add
                        UpdateGroupMember ugm = new UpdateGroupMember();
                        ugm.appType = RensaFen.Application.GarteLix;
                        ugm.groupTableNumber = 0;
                        ugm.groupId = 9;
                        ugm.gartelixId = gartelixId;
                        ugm.active = true;

                        if (!ugm.sqlInsert<UpdateGroupMember>(true))
                        {
                            //log
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to insert UpdateGroupMember for CPMID for Hl7LocalService UpdateGroup";
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }
                        else
                        {
                            gartelixIdSuccess = true;
                        }
                    }
                    else
                    {
                        gartelixIdSuccess = true;
                    }

                    if (gartelixIdSuccess)
                    {
                        //set ini files so fix doesn't run next time
                        NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.Hl7LocalServiceUpdateFix, 0, 1.ToString(), false, null); //user ini
                    }
                }
            }
            catch(Exception ex)
            {}
        }

        #endregion

        #region UpdateApps

        /// <summary>
        /// Queued through the shared task with async set; the timer setup, including the first
        /// update run, happens inside that task.
        /// </summary>
        public void startUpdateApps()
        {
            NORMETOTask task = TaskProp;
            NORMETOTaskData.TaskAction ta = startUpdateApps_2;
            NORMETOTaskData.TaskCompleted tc = null;
            NORMETOTaskData taskData = new NORMETOTaskData(ta, tc, null, false, true, false, null, false);
            taskData.async = true;

            lock (taskLockObj)
            {
                task.runTask(taskData, true);
            }
        }
        private void startUpdateApps_2(NORMETOTaskData data)
        {
            //start timer to schedule update apps task
            startUpdateAppsTimer();
        }

        #endregion

        #region startUpdateAppsTimer
        /// <summary>
        /// The first call creates the hourly timer without starting it and runs the elapsed handler
        /// directly, which starts the first update. Later calls, from taskCompleted or the
        /// handler's error path, only Start the existing timer. Trace: create timer, handler stops
        /// it, updateApps runs, taskCompleted calls here and the timer starts, next tick an hour
        /// later.
        /// </summary>
        public void startUpdateAppsTimer()
        {
            NORMETOLog.printToLog("startUpdateAppsTimer");

            lock (lockObj)
            {
                if (updateAppsTimer == null)
                {
                    updateAppsTimer = new System.Timers.Timer(3600000); // 3600000 milliseconds = 1 hour
                    updateAppsTimer.Elapsed += new System.Timers.ElapsedEventHandler(UpdateAppsEventHandlersProp.updateAppsTimer_Elapsed);

                    //start first update instance
                    NORMETOLog.printToLog("startUpdateAppsTimer: timer initialized, invoking elapsed method");

                    // The handler stops the timer and calls updateApps, both of which lock lockObj
                    // again. Monitor locks are re-entrant, so this nested use on the same thread
                    // does not block.
                    UpdateAppsEventHandlersProp.updateAppsTimer_Elapsed(null, null);
                }
                else
                {
                    updateAppsTimer.Start();
                    NORMETOLog.printToLog("startUpdateAppsTimer: timer started");
                }
            }
        }

        #endregion

        #region stopUpdateAppsTimer
        private void stopUpdateAppsTimer()
        {
            NORMETOLog.printToLog("stopUpdateAppsTimer");

            lock (lockObj)
            {
                if (updateAppsTimer == null)
                {
                    NORMETOLog.printToLog("stopUpdateAppsTimer: timer is null");
                    return;
                }

                updateAppsTimer.Stop();
                NORMETOLog.printToLog("stopUpdateAppsTimer: timer stopped");
            }
        }

        #endregion

        #region cancelUpdateApps

        /// <summary>
        /// Stops the timer first so no new run starts, then asks the current run to stop; eh is
        /// passed to the task's stop.
        /// </summary>
        public void cancelUpdateApps(EventHandler<ThreadCanceler_EventArgs> eh)
        {
            NORMETOLog.printToLog("cancelUpdateApps");
            lock (lockObj)
            {
                stopUpdateAppsTimer();

                if (updateApps_task != null)
                    updateApps_task.stop(eh);
            }
        }

        #endregion

        #region updateApps

        /// <summary>
        /// Built with async true and this instance, so taskCompleted can recognise the singleton
        /// and restart its timer. The same Task object is reused for each run.
        /// </summary>
        private void updateApps()
        {
            lock (lockObj)
            {
                //start new update sync task
                Task.TaskData cpmpTaskData = new Task.TaskData(Task.updateApps, Task.taskCompleted, true, Task.TaskType.UpdateApps, this, null, false, null);

                if (updateApps_task == null)
                    updateApps_task = new Task();

                //the task completion will restart the updateAppsTimer
                updateApps_task.runTask(cpmpTaskData, true);
            }
        }

        #endregion

        /// <summary>
        /// Copies the insight INI, which is required, and the dbinfo INI, only when its file
        /// exists, into path under their standard names, and marks each copy read-only. Any missing
        /// parameter, failed copy or failed attribute change returns false. A missing dbinfo INI is
        /// not an error.
        /// </summary>
        public static bool copyIniFiles(String path, RennoZa.File insightIniFile, RennoZa.File dbinfoIniFile, NORMETOTaskData wrap)
        {
            String logStr = null;
            bool error = false;

            if (string.IsNullOrEmpty(path))
            {
                logStr = "Process.copyIniFiles():Error: path is missing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                error = true;
            }
            if (insightIniFile == null)
            {
                logStr = "Process.copyIniFiles():Error: insightIniFile is missing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                error = true;
            }
            else if (string.IsNullOrEmpty(insightIniFile.fullPath))
            {
                logStr = "Process.copyIniFiles():Error: insightIniFile.fullPath is missing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                error = true;
            }
            if (wrap == null)
            {
                logStr = "Process.copyIniFiles():Error: wrap is missing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                error = true;
            }

            if (error)
            {
                logStr = "Process.copyIniFiles():Error: parameter is missing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return false;
            }

            //copy inifile to path with correct filename
            string outputInsightIniPath = Path.Combine(path, RensaFen.insightIniFileName);
            if (!RennoZa.copyFile(insightIniFile.fullPath, outputInsightIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
            {
                logStr = "Process.install():Error: failed to copy " + RensaFen.insightIniFileName + " from " + insightIniFile.fullPath + " to " + outputInsightIniPath;
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return false;
            }

            //set ini file to read-only
            try
            {
                FileInfo fInfo = new FileInfo(outputInsightIniPath);
                // Adds ReadOnly only when it is not already set, keeping the file's other
                // attributes.
                if ((fInfo.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                    fInfo.Attributes |= FileAttributes.ReadOnly;
            }
            catch (Exception ex)
            {
                logStr = "Process.install():Error: failed to set " + RensaFen.insightIniFileName + " to hidden at " + outputInsightIniPath + ", Exception: " + ex.Message + ", continuing";
                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
                return false;
            }

            //copy dbinfo ini
            if(dbinfoIniFile != null
                && !String.IsNullOrEmpty(dbinfoIniFile.fullPath)
                && System.IO.File.Exists(dbinfoIniFile.fullPath))
            {
                //copy inifile to path with correct filename
                string outputDbInfoIniPath = Path.Combine(path, RensaFen.dbinfoIniFileName);
                if (!RennoZa.copyFile(dbinfoIniFile.fullPath, outputDbInfoIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                {
                    logStr = "Process.install():Error: failed to copy " + RensaFen.dbinfoIniFileName + " from " + dbinfoIniFile.fullPath + " to " + outputDbInfoIniPath;
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    return false;
                }

                //set ini file to read-only
                try
                {
                    FileInfo fInfo = new FileInfo(outputDbInfoIniPath);
                    if ((fInfo.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                        fInfo.Attributes |= FileAttributes.ReadOnly;
                }
                catch (Exception ex)
                {
                    logStr = "Process.install():Error: failed to set " + RensaFen.dbinfoIniFileName + " to hidden at " + outputDbInfoIniPath + ", Exception: " + ex.Message + ", continuing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    return false;
                }
            }
            
            return true;
        }
    }
}
