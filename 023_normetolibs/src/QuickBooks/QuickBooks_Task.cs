/*
 * Prepares and launches the QuickBooksOnline companion executable as a background task.
 * setupAndRunApp first finds or creates a loading progress control. It then checks the value
 * string returned by BasicUtilities.getFramework, and when the parsed value is below the required
 * number it opens a download URL and stops early. Next it saves an ApplicationLocation row for
 * this host that points at a QuickBooks folder beside the running assembly, and runs an UpdateSync
 * task to install or update the executable there. Only if that update reports no fatal error does
 * it start the executable with mode and database arguments. Failures are added to the caller's
 * error tracker, the progress log and the main log, and cancellation is checked before each stage.
 */
using VelteRix;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;

using normeto.opti.utilities;
using normeto.libs.Update;

namespace normeto.libs.QuickBooks
{
    public class QuickBooks_Task : NORMETOTask
    {
        private static readonly object setupAndRunApp_task_lockObj = new object();
        private static QuickBooks_Task setupAndRunApp_task = null;
        /// <summary>
        /// Lazily creates one shared instance on first access; the lock keeps two threads from each
        /// building their own.
        /// </summary>
        public static QuickBooks_Task SetupAndRunApp_task
        {
            get
            {
                lock (setupAndRunApp_task_lockObj)
                {
                    if (setupAndRunApp_task == null) { setupAndRunApp_task = new QuickBooks_Task(); }
                }

                return setupAndRunApp_task;
            }
        }

        #region setupAndRunApp(NORMETOTaskData data)
        /// <summary>
        /// Expects data to be this class's TaskData, whose threadWrap, ctrlList, errorTracker,
        /// authenticate and forceUpdate fields drive the run; it returns nothing and reports
        /// problems only through data2.errorTracker, the progress tracker and the logs.
        /// </summary>
        public static void setupAndRunApp(NORMETOTaskData data)
        {
            if (data == null || !(data is TaskData)) { throw new Exception(); }
            TaskData data2 = (TaskData)data;

            string logStr = NORMETOStackTrace.getTypeAndMethodStr() + "starting";
            NORMETOLog.printToLog(logStr);

            // Cancellation is checked before any UI is created, so a run cancelled this early
            // leaves no progress window behind.
            if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

            #region Loading Progress Bar Initialize
            LoadingProgressCtrl loadingProgressCtrl = null;

            // Reuses the first LoadingProgressCtrl already in ctrlList; entries of any other type
            // are skipped.
            if (ValneVo.NotNullOrEmpty(data2.ctrlList))
            {
                foreach (object item in data2.ctrlList)
                {
                    if (!(item is LoadingProgressCtrl)) { continue; }
                    loadingProgressCtrl = (LoadingProgressCtrl)item;
                    break;
                }
            }

            int steps = 0;
            LoadingProgressForm loadingProgressForm = null;
            // With no existing control, a LoadingProgressForm is built and shown on the UI thread
            // through the main page control, and the call blocks until that finishes so
            // loadingProgressCtrl is set before the tracker below is built.
            if (loadingProgressCtrl == null)
            {
                UIHelper.UIThreadInvokeSync(
                    NORMETOAdmin.mainPageCntrl,
                    new System.Windows.Forms.MethodInvoker(
                    () =>
                    {
                        loadingProgressForm = new LoadingProgressForm();
                        loadingProgressCtrl = loadingProgressForm.LoadingProgressCtrlProp;
                        loadingProgressForm.Show();
                        ValneVo.Add(ref data2.ctrlList, loadingProgressForm);
                    }
                    )
                );
                // Both the form and its control are appended to ctrlList, and this same list is
                // later passed into the UpdateSync task data.
                ValneVo.Add(ref data2.ctrlList, loadingProgressCtrl);
            }

            // steps stays 0 here; the tracker is bound to the control, and the control is then
            // initialised from the tracker together with the thread wrapper.
            ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, steps);
            if (loadingProgressCtrl != null) { loadingProgressCtrl.initFromProgressTracker(progressTracker, data2.threadWrap); }

            progressTracker.addLog(logStr);
            #endregion

            #region Prep
            #region Verify dotNet Framework requirements are satisfied
            if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

            logStr = NORMETOStackTrace.getTypeAndMethodStr() + "installing required .Net Frameworks (4.6.1) if they're not already installed";
            NORMETOLog.printToLog(logStr);

            string installed_netFrameworkVersKeyValStr = null;
            // getFramework returns a path and, through the out parameter, a value string; only the
            // value string is used below.
            string installed_netFrameworkVersKeyFullPath = BasicUtilities.getFramework(out installed_netFrameworkVersKeyValStr);
            long installed_netFrameworkVersVal = 0;

            // A null, empty or non-numeric value leaves installed_netFrameworkVersVal at 0, which
            // is below the threshold and sends the run into the download branch.
            if (!string.IsNullOrEmpty(installed_netFrameworkVersKeyValStr)) { long.TryParse(installed_netFrameworkVersKeyValStr, out installed_netFrameworkVersVal); }

            // Example: a value string of "394254" parses to 394254 and passes; "394253" or an
            // empty string stops here.
            if (installed_netFrameworkVersVal < 394254)
            {
                logStr = NORMETOStackTrace.getTypeAndMethodStr() + "installing .Net Framework 4.6.1";
                NORMETOLog.printToLog(logStr);
                string url = @"https://www.microsoft.com/en-us/download/confirmation.aspx?id=49981";
                // Opens the URL with the shell's default handler and ends the run; on this path no
                // database write, update or launch happens, and nothing is added to the error
                // tracker.
                Process.Start(url);
                return;
            }
            #endregion
            #endregion
            #region Logic

            logStr = NORMETOStackTrace.getTypeAndMethodStr() + "inserting/updating ApplicationLocation entry before QuickBooksOnline application install/update";
            NORMETOLog.printToLog(logStr);

            string hostName = NORMETOAdmin.getHostName();
            ApplicationLocation al = null;

            ApplicationLocation.ListContainer alListCntr = new ApplicationLocation.ListContainer();
            // When select succeeds, the first row in the list is reused, so fields not overwritten
            // below, such as version, keep their stored values.
            if (alListCntr.select(hostName, RensaFen.Application.QuickBooksOnline, RensaFen.WindowsApplicationType.Application, data2.threadWrap)) { al = alListCntr.list[0]; }
            // A new entry starts at versionNumber 0, with version set to the string "0".
            if (al == null)
            {
                al = new ApplicationLocation();
                al.versionNumber = 0;
                al.version = al.versionNumber.ToString();
            }

            // These fields are overwritten on both new and reused entries, so the saved row always
            // names this host, this application type and this executable.
            al.computerName = hostName;
            al.appType = RensaFen.Application.QuickBooksOnline;
            al.winAppType = RensaFen.WindowsApplicationType.Application;
            al.exeFileName = RensaFen.quickBooksOnlineInstallExeFileName;
            al.exeFileExtension = ".exe";
            
            // The install folder is the QuickBooks subfolder of the directory holding the running
            // assembly; for example, C:\App\QuickBooks when the assembly is C:\App\x.dll.
            al.path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\QuickBooks";

            // The update and launch only run when this save succeeds.
            if (!al.sqlInsertUpdate<ApplicationLocation>(false))
            {
                // Every error path checks cancellation first and returns without logging when the
                // run was cancelled.
                if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

                logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to insert/update ApplicationLocation for QuickBooksOnline application";
                NORMETOErrorTracker.addStr(ref data2.errorTracker, logStr);
                progressTracker.addLog(logStr);
                NORMETOLog.printToLog(logStr, Color.DarkRed);
            }
            else
            {
                UpdateSync.Task task = new UpdateSync.Task();
                // The update data wraps one UpdateApplicationInfo for this application, passes
                // forceUpdate through and shares ctrlList; its errorTracker is inspected as soon
                // as runTask returns.
                UpdateSync.Task.TaskData updateSyncTD = new UpdateSync.Task.TaskData(
                    new NORMETOTaskData.TaskAction(UpdateSync.Task.updateApps), 
                    null, 
                    false, 
                    UpdateSync.Task.TaskType.UpdateApps,
                    null,
                    new List<UpdateApplicationInfo> { UpdateApplicationInfo.QuickBooksOnlineAppUpdateAppInfo() }, 
                    data2.forceUpdate, 
                    data2.ctrlList
                );
                task.runTask(updateSyncTD, data2.threadWrap);
                // Only a fatal error counts as failure, so non-fatal entries in
                // updateSyncTD.errorTracker still lead to the launch attempt.
                if (NORMETOErrorTracker.containsFatalError(updateSyncTD.errorTracker))
                {
                    if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

                    logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to update/install QuickBooksOnline application";
                    NORMETOErrorTracker.addStr(ref data2.errorTracker, logStr);
                    progressTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    // attempt to start application

                    // NOTE: since updating an application is an update process, running the process needs to be done after update/install is successful complete

                    string path = Path.Combine(al.path, al.exeFileName + al.exeFileExtension);

                    // The launch target is al.path plus exeFileName and ".exe"; if that file is
                    // absent, the same install failure message as a fatal update error is
                    // recorded.
                    if (System.IO.File.Exists(path))
                    {
                        try
                        {
                            ProcessStartInfo psi = new ProcessStartInfo(path);
                            string startArgStr = string.Empty;
                            // authenticate selects the mode switch: -auth when it is true, -run
                            // otherwise.
                            if (data2.authenticate)
                                startArgStr = "-auth";
                            else
                                startArgStr = "-run";

                            // Each non-empty database setting is appended as a switch followed by
                            // the Base64 of its UTF-8 bytes, in the order -s, -db, -pt. For
                            // example, authenticate true with only DB_Source "srv" set gives
                            // "-auth -s c3J2". Empty settings are left out entirely.
                            if(!string.IsNullOrEmpty(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source)))
                            {
                                var dbHostSrc = Encoding.UTF8.GetBytes(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source));
                                startArgStr = string.Concat(startArgStr, " -s ", Convert.ToBase64String(dbHostSrc));
                            }

                            string iniPath = new StringBuilder().Append(Directory.GetCurrentDirectory()).Append("\\dbinfo.ini").ToString();

                            if(!string.IsNullOrEmpty(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase)))
                            {
                                var dbName = Encoding.UTF8.GetBytes(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase));
                                startArgStr = string.Concat(startArgStr ," -db ", Convert.ToBase64String(dbName));
                            }
                            if(!string.IsNullOrEmpty(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Port)))
                            {
                                var dbName = Encoding.UTF8.GetBytes(IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Port));
                                startArgStr = string.Concat(startArgStr ," -pt ", Convert.ToBase64String(dbName));
                            }

                            psi.Arguments = startArgStr;

                            // Process.Start throws when the launch fails; the catch below records
                            // the exception message without rethrowing.
                            Process.Start(psi);
                        }
                        catch (Exception exception)
                        {
                            if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

                            logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to start QuickBooksOnline application";
                            logStr += NORMETO_System_Exception.printMessage(exception);
                            NORMETOErrorTracker.addStr(ref data2.errorTracker, logStr);
                            progressTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }
                    }
                    else
                    {
                        if (ThreadWrapper.cancelled(data2.threadWrap)) { return; }

                        logStr = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to update/install QuickBooksOnline application";
                        NORMETOErrorTracker.addStr(ref data2.errorTracker, logStr);
                        progressTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                }
            }
            #endregion
        }
        #endregion
        #region TaskData
        /// <summary>
        /// Arguments for setupAndRunApp: authenticate picks the launch mode switch, and forceUpdate
        /// is handed on to the UpdateSync task data.
        /// </summary>
        public class TaskData : NORMETOTaskData
        {
            public bool authenticate;
            public bool forceUpdate;

            public TaskData
            (
                NORMETOTaskData.TaskAction taskAction,
                NORMETOTaskData.TaskCompleted taskCompleted,
                bool async,
                bool authenticate,
                bool forceUpdate
            ) :
            base
            (
                taskAction,
                taskCompleted
            )
            {
                this.async = async;
                this.authenticate = authenticate;
                this.forceUpdate = forceUpdate;
            }
        }
        #endregion
    }
}
