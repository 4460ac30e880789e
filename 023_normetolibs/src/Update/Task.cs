/*
 * Runs the update work as static task actions that a Task executes with a Task.TaskData wrapper.
 * Each action checks the wrapper type, reports through an optional LoadingProgressCtrl, and stops
 * on cancellation between steps. It reports its outcome through Success and the shared
 * errorTracker. updateApps is the main path: it records web and local history for each app with a
 * pending update, then chains downloadFiles, replaceFiles (which hands off to updateGarteLix or
 * updateApplication), uninstall, install and start, and marks history complete last. uploadFiles
 * writes the UpdateFile and UpdateFilePiece rows that downloadFiles reads back and merges. The
 * remaining actions correct location records, apply internal piece updates, rename built pieces
 * and install the updater service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Web;
using System.Diagnostics;

using normeto.opti.utilities;
using System.Drawing;
using System.Xml.Serialization;


using System.Data.SqlClient;
using System.Management;

namespace normeto.libs.Update
{
    public partial class UpdateSync
    {
        /// <summary>
        /// Nested inside UpdateSync, so its static actions can reach UpdateSync's private static
        /// members, such as the UpdateSyncProp singleton that taskCompleted compares against and
        /// the folder and file name constants. A Task carries no update state of its own. Callers
        /// create a new Task for each runTask call and pass a TaskData that holds every input and
        /// receives every output, including Success and errorTracker.
        /// </summary>
        public class Task : NORMETOTask
        {
            #region TaskData
            /// <summary>
            /// Holds one task's inputs and outputs. Each constructor fills only the fields its kind
            /// of task needs and leaves the rest at their defaults. An action must therefore read
            /// only the properties its matching constructor sets: replaceFiles, for example, reads
            /// UpdateAppInfo and FileList, which only the replace constructor sets. All
            /// constructors pass the same fixed arguments to the base, differing only in ctrlList,
            /// and assign async afterwards.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                #region data

                /// <summary>
                /// Stored by every constructor; the actions themselves are chosen by the TaskAction
                /// delegate passed to the constructor, not by this value.
                /// </summary>
                private TaskType task;
                /// <summary>
                /// Passed through to installUpdate by updateGarteLix_manual; only the constructor
                /// taking it sets it, and updateApps passes true when it chains that action after
                /// replacing GarteLix files.
                /// </summary>
                private bool updateDbOnly;
                /// <summary>
                /// Chooses how updateApplication writes files: Install copies the whole list,
                /// Update applies each file's own Add or Delete action. Only the replace
                /// constructor sets it, so data built by the other constructors carries Install,
                /// the enum's first value.
                /// </summary>
                private ReplaceFileMode replaceFileMode;
                /// <summary>
                /// The UpdateInfo row whose files are uploaded or downloaded. Its DbLoc and
                /// ExternalDb choose the database that the file and piece handlers and list
                /// containers work against, and its table number and id link the file rows to it.
                /// </summary>
                private UpdateInfo updateInfo;
                /// <summary>
                /// Files to upload, each carrying its own updateFilePieceList. uploadFiles stamps
                /// every file and piece with the ids of its parent before inserting, so the
                /// caller's objects are changed in place.
                /// </summary>
                private List<UpdateFile> updateFileList;
                /// <summary>
                /// The application whose files are replaced. Its WindowsApplicationTypeProp and
                /// ApplicationProp choose the branch in replaceFiles, and its AppLoc.path is the
                /// destination root and the containment boundary in updateApplication.
                /// </summary>
                private UpdateApplicationInfo updateAppInfo;
                /// <summary>
                /// Applications for updateApps to check. When this is null, updateApps loads the
                /// list from UpdateApplicationInfo.UpdaterAppInfoList instead, which is what
                /// UpdateSync.updateApps relies on.
                /// </summary>
                private List<UpdateApplicationInfo> updateAppInfoList;
                /// <summary>
                /// Passed to each UpdateApplicationInfo.init in updateApps, and chooses the wording
                /// of the popup shown when the single checked app has nothing to install.
                /// </summary>
                private bool forceUpdate;
                /// <summary>
                /// Folder that downloadFiles writes piece files and merged files into. It must
                /// already exist, because downloadFiles only checks for it and never creates it.
                /// </summary>
                private string outputPath;
                /// <summary>
                /// Shared in/out list. updateApps passes the files already installed, with MD5
                /// hashes, into downloadFiles. downloadFiles replaces the list with the files it
                /// downloaded, and replaceFiles, updateGarteLix and updateApplication then read it
                /// as the files to apply. This reuse is why it has a setter while the other data
                /// properties are read-only.
                /// </summary>
                private List<RennoZa.File> fileList;
                /// <summary>
                /// Set together with the web history by the history constructor; neither is read by
                /// the actions in this class, which build their own history rows.
                /// </summary>
                private UpdateLocalHistory updateLocalHistory;
                private UpdateWebHistory updateWebHistory;
                /// <summary>
                /// When true, uploadFiles first deletes every Add UpdateFile of the info together
                /// with its pieces. When false, it deletes per uploaded file only the existing rows
                /// with the same directory flag, relative path, name and extension.
                /// </summary>
                private bool deleteAllExistingFiles;
                /// <summary>
                /// The UpdateSync that started the run. taskCompleted restarts the update timer
                /// only when this is the singleton instance, so nested tasks built without it never
                /// touch the timer.
                /// </summary>
                private UpdateSync updateSync;

                #endregion

                #region properties

                public TaskType Task
                {
                    get { return this.task; }
                }
                public bool UpdateDbOnly
                {
                    get { return this.updateDbOnly; }
                }
                public ReplaceFileMode ReplaceFileModeProp
                {
                    get { return this.replaceFileMode; }
                }
                public UpdateInfo UpdateInfo
                {
                    get { return this.updateInfo; }
                }
                public List<UpdateFile> UpdateFileList
                {
                    get { return this.updateFileList; }
                }
                public UpdateApplicationInfo UpdateAppInfo
                {
                    get { return this.updateAppInfo; }
                }
                public List<UpdateApplicationInfo> UpdateAppInfoList
                {
                    get { return this.updateAppInfoList; }
                }
                public bool ForceUpdate
                {
                    get { return this.forceUpdate; }
                }
                public String OutputPath
                {
                    get { return this.outputPath; }
                }
                public List<RennoZa.File> FileList
                {
                    get { return this.fileList; }
                    set { this.fileList = value; }
                }
                public UpdateLocalHistory UpdateLocalHistoryProp
                {
                    get { return updateLocalHistory; }
                }
                public UpdateWebHistory UpdateWebHistoryProp
                {
                    get { return updateWebHistory; }
                }
                public bool DeleteAllExistingFiles
                {
                    get { return deleteAllExistingFiles; }
                }
                public UpdateSync UpdateSyncProp
                {
                    get { return this.updateSync; }
                }

                #endregion

                #region delegates

                /// <summary>
                /// Signature of the optional callback that taskCompleted calls with the finished
                /// data, before it restarts the update timer.
                /// </summary>
                public delegate void Updater_uploadAddUpload_complete(TaskData procWrap);
                private Updater_uploadAddUpload_complete updaterLoad1;
                /// <summary>
                /// No constructor sets this; a caller that wants the completion callback assigns it
                /// before running the task.
                /// </summary>
                public Updater_uploadAddUpload_complete UpdaterLoad1
                {
                    get { return this.updaterLoad1; }
                    set { this.updaterLoad1 = value; }
                }

                #endregion

                #region constructors

                /// <summary>
                /// Minimal form, for actions that need nothing beyond the task type. ctrlList goes
                /// to the base as null, so no progress control is found and progress is only
                /// logged.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task)
                    : base(taskAction, taskCompleted, null, false, false, false, null, false)
                {
                    // The base constructor is called without the async flag, so each constructor
                    // assigns it right after the base has run.
                    this.async = async;
                    this.task = task;
                }
                /// <summary>
                /// Used by updateApps to chain updateGarteLix_manual with updateDbOnly set to true
                /// and a null control list.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task, 
                    bool updateDbOnly, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    this.updateDbOnly = updateDbOnly;
                }
                /// <summary>
                /// Carries a local and a web history pair together with the usual controls; it sets
                /// nothing else.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task,
                    UpdateLocalHistory updateLocalHistory, UpdateWebHistory updateWebHistory,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    this.updateLocalHistory = updateLocalHistory;
                    this.updateWebHistory = updateWebHistory;
                }
                /// <summary>
                /// Form used by UpdateSync.updateApps. A null updateAppInfoList makes updateApps
                /// load the list itself, and passing the UpdateSync lets taskCompleted restart that
                /// instance's timer once the run finishes.
                /// </summary>
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task,
                    UpdateSync updateSync, List<UpdateApplicationInfo> updateAppInfoList, bool forceUpdate,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    this.updateSync = updateSync;
                    this.updateAppInfoList = updateAppInfoList;
                    this.forceUpdate = forceUpdate;
                }

                //upload
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task,
                    UpdateInfo updateInfo, List<UpdateFile> updateFileList, bool deleteAllExistingFiles,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    // Upload form for uploadFiles: the info whose rows are replaced, the files
                    // with their pieces, and whether every existing Add file is cleared first.
                    this.async = async;
                    this.task = task;
                    this.updateInfo = updateInfo;
                    this.updateFileList = updateFileList;
                    this.deleteAllExistingFiles = deleteAllExistingFiles;
                }

                //download
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task,
                    UpdateInfo updateInfo, List<RennoZa.File> fileList, string outputPath,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    // Download form. Here fileList holds the installed files used for the MD5
                    // comparison, or null to download everything. downloadFiles overwrites it with
                    // the downloaded files.
                    this.async = async;
                    this.task = task;
                    this.updateInfo = updateInfo;
                    this.fileList = fileList;
                    this.outputPath = outputPath;
                }

                //replace
                public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
                    bool async, Task.TaskType task,
                    ReplaceFileMode replaceFileMode, UpdateApplicationInfo updateAppInfo, List<RennoZa.File> fileList,
                    List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    // Replace form, used for replaceFiles and for the updateGarteLix and
                    // updateApplication sub-tasks it starts. All three read the mode, the app and
                    // the file list set here.
                    this.async = async;
                    this.task = task;
                    this.replaceFileMode = replaceFileMode;
                    this.updateAppInfo = updateAppInfo;
                    this.fileList = fileList;
                }
                #endregion
            }

            #endregion

            #region TaskType

            /// <summary>
            /// One name per action; constructors store it in TaskData, while the method that
            /// actually runs is the TaskAction delegate given alongside it.
            /// </summary>
            public enum TaskType
            {
                FixApplicationLocation,
                UpdateGarteLix_Manual,
                UploadFiles,
                UpdateApps,
                DownloadFiles,
                ReplaceFiles,
                UpdateGarteLix,
                UpdateGarteLixInternal,
                GarteLixInternalUpdate_PostBuild_FileRename,
                UpdateUpdaterService,
                UpdateApplication
            }

            #endregion

            #region ReplaceFileMode

            /// <summary>
            /// Install copies the whole file list into the app folder with copyList and is used for
            /// the updater service. Update applies each file's Add or Delete action one at a time
            /// and is used by updateApps. Install is the value a TaskData holds when its
            /// constructor sets no mode.
            /// </summary>
            public enum ReplaceFileMode
            {
                Install,
                Update
            }

            #endregion

            #region variables

            private static List<String> updateService_copyOrDeleteFile_potentialProcessNameWithHandleList = new List<string>(new[] {
                "RalnedorInstaller",
                "LocalService"
            });
            /// <summary>
            /// Retry count passed to RennoZa.copyFile and RennoZa.delete in updateApplication's
            /// Update mode. It goes together with a 600000 ms timeout there, ten times the 60000 ms
            /// used by the other file calls in this class.
            /// </summary>
            private static int updateService_copyOrDeleteFile_retryCount = 5;

            #endregion

            #region constructors

            public Task()
            { }

            #endregion

            #region fixApplicationLocation

            /// <summary>
            /// Makes sure this computer has an ApplicationLocation row for GarteLix as a windows
            /// Application. A missing row is inserted with fixed path and exe values and the
            /// current version number minus one. An existing row with no version number, or one
            /// more than 10 above the current number, is rewritten the same way with versionOther
            /// cleared. Any exception is swallowed and Success is still set.
            /// </summary>
            public static void fixApplicationLocation(NORMETOTaskData data)
            {
                // Every action starts with this check. A null or foreign wrapper throws a plain
                // Exception instead of returning, since without a TaskData there is nowhere to set
                // Success or record errors.
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();

                Task.TaskData wrap = (Task.TaskData)data;
                //forces an ApplicationLocation entry into the database for Crystal on this computer in case it got removed somehow
                try
                {
                    ApplicationLocation appLoc = null;
                    
                    ApplicationLocation.ListContainer appLocList = new ApplicationLocation.ListContainer();
                    // The host name, application and windows type are the keys. When the select
                    // succeeds only the first listed row is used, and any further rows for the
                    // same host are ignored.
                    if (appLocList.select(NORMETOAdmin.getHostName(), RensaFen.Application.GarteLix, RensaFen.WindowsApplicationType.Application, null))
                        appLoc = appLocList.list[0];

                    //nothing in the database, so insert new application location
                    if (appLoc == null)
                    {
                        // The new row gets the same three keys the select above filtered on, so a
                        // later call finds it instead of inserting again.
                        appLoc = new ApplicationLocation();
                        appLoc.computerName = NORMETOAdmin.getHostName();
                        appLoc.appType = RensaFen.Application.GarteLix;
                        appLoc.winAppType = RensaFen.WindowsApplicationType.Application;
                        appLoc.version = RensaFen.garteLixVersion;

                        // One below the running build's number. For example, with
                        // garteLixVersionNumber 50 the row is stored as 49 and version holds the
                        // current version string.
                        appLoc.versionNumber = RensaFen.garteLixVersionNumber - 1;
                        appLoc.path = "C:/Program Files (x86)/GarteLix";
                        appLoc.exeFileName = "Crystal";
                        appLoc.exeFileExtension = ".exe";

                        appLoc.sqlInsert<ApplicationLocation>();

                    }
                    else
                    {
                        //reset a missing or out of range version so that the next update applies
                        if (!appLoc.versionNumber.HasValue || appLoc.versionNumber.Value > RensaFen.garteLixVersionNumber + 10)
                        {
                            // Example with a current number of 50: a stored null or 61 is reset to
                            // 49, while 60 is kept because the test is strictly greater than 50 +
                            // 10. versionOther is cleared so no older secondary version survives
                            // the reset.
                            appLoc.version = RensaFen.garteLixVersion;
                            appLoc.versionNumber = RensaFen.garteLixVersionNumber - 1;
                            appLoc.versionOther = null;
                            appLoc.sqlUpdate<ApplicationLocation>(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // Reached even when the try block threw, so Success reports that the action ran,
                // not that the row exists.
                wrap.Success = true;
            }

            #endregion

            #region updateGarteLix_manual

            //checks for a database update and installs it if the database is not already up to date
            public static void updateGarteLix_manual(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                // From here on, wrap is the only handle for results: Success, errorTracker and
                // threadWrap all live on it.
                Task.TaskData wrap = (Task.TaskData)data;

                // The log text is built once and reused for both NORMETOLog and the progress
                // tracker, which is created further down.
                string logStr = "normeto.libs.Update.UpdateSync.Process.databaseUpdate(): starting";
                NORMETOLog.printToLog(logStr);
                // A cancellation returns without setting Success, so callers see a cancelled run
                // as unsuccessful. The same holds at every cancellation check in this class.
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                // Takes the first LoadingProgressCtrl in ctrlList and skips other control types. A
                // null or empty list leaves ctrl null, and progress then goes only to the tracker
                // and the log. Every action repeats this lookup.
                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // Created with a total of zero because this action only adds log lines and never
                // counts steps.
                ProgressTracker pTracker = new ProgressTracker(ctrl, 0);
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);

                pTracker.addLog(logStr);

                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                // The database update needs a gartelixid. A value below 1, such as 0, ends the
                // action here without setting Success.
                int gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                if (gartelixId < 1)
                    return;

                logStr = "normeto.libs.Update.UpdateSync.Process.databaseUpdate(): checking for Database Update";
                pTracker.addLog(logStr);
                NORMETOLog.printToLog(logStr);

                // A non-null result is the version to install; null skips the whole block and goes
                // straight to Success.
                string newVersion = NORMETOAdmin.Admin.checkForUpdates(true);
                if (newVersion != null)
                {
                    // check to see if database is already up to date
                    UpdateLog.ListContainer dbVersion = new UpdateLog.ListContainer();
                    // An existing UpdateLog entry for the version counts as already installed, so
                    // the method reports Success without running installUpdate.
                    if (dbVersion.select(newVersion, null, true, wrap.threadWrap))
                    {
                        //already up to date
                        wrap.Success = true;
                        return;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    // After these log lines installUpdate runs with the wrapper's UpdateDbOnly
                    // flag; the Success that follows does not depend on its outcome.
                    logStr = "normeto.libs.Update.UpdateSync.Process.databaseUpdate(): updating Database";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    //update local database file
                    NORMETOAdmin.Admin.installUpdate(newVersion, null, wrap.UpdateDbOnly, true);
                }

                //report task complete and exit
                wrap.Success = true;
            }

            #endregion

            #region uploadFiles

            /// <summary>
            /// Publishes an update's files to the database. It marks the UpdateInfo inactive,
            /// removes old rows, then inserts each UpdateFile followed by its UpdateFilePiece rows,
            /// linking pieces to files and files to the info by table number and id. It stops at
            /// the first failed delete or insert. It never sets Success, so callers learn the
            /// outcome from the errorTracker.
            /// </summary>
            public static void uploadFiles(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // The total is left open here and assigned once the number of rows is known, first
                // for the delete phase and then for the upload phase.
                ProgressTracker pTracker = new ProgressTracker(ctrl); //set total later
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);

                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                // Both parameter checks run before deciding, so every missing parameter is
                // reported, not only the first.
                if (wrap.UpdateInfo == null)
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateInfo is null";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (!ValneVo.NotNullOrEmpty(wrap.UpdateFileList))
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateFileList is null or empty";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (error)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    // Set before any file rows change and not set back to active anywhere in this
                    // method, so the UpdateInfo stays inactive once the upload ends.
                    wrap.UpdateInfo.active = false;
                    // If the info cannot be marked inactive, no file or piece row is touched and
                    // only the error is recorded.
                    if (!wrap.UpdateInfo.sqlUpdate<UpdateInfo>(false))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to update update_info to inactive";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                    else
                    {
                        // One piece handler serves both delete paths and points at the same
                        // database as the UpdateInfo.
                        UpdateFilePiece.SqlHandler updateFilePieceHandler = new UpdateFilePiece.SqlHandler(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);

                        // Bulk mode clears every piece and file of this info before anything is
                        // uploaded, replacing the per-file matching done in the loop below.
                        if (wrap.DeleteAllExistingFiles)
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting all existing UpdateFilePieces associated with UpdateFiles associated with this UpdateInfo";
                            NORMETOLog.printToLog(logStr);
                            pTracker.addLog(logStr);

                            UpdateFile.ListContainer updateFileList = new UpdateFile.ListContainer(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);
                            // Only Add rows of this info are listed, because only they have
                            // pieces. Pieces are deleted per file before the files themselves,
                            // since each piece refers to its file by table number and id.
                            updateFileList.select(null, wrap.UpdateInfo.sourceTableNumber, wrap.UpdateInfo.id.Value, null, UpdateFile.ActionType.Add, false, wrap.threadWrap); 
                            if(NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(updateFileList))
                            {
                                // During the delete phase progress counts one step per listed
                                // file; the total is replaced for the upload phase further down.
                                pTracker.TotalActions = updateFileList.list.Count;

                                for (int x = 0; x < updateFileList.list.Count; x++)
                                {
                                    UpdateFile updateFile = updateFileList.list[x];

                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting existing UpdateFilePieces for UpdateFile (" + updateFile + ") " + (x + 1) + " of " + updateFileList.list.Count;
                                    NORMETOLog.printToLog(logStr);
                                    pTracker.addLog(logStr);

                                    int filePieceCount;
                                    // deleteForFile reports through filePieceCount how many pieces
                                    // it removed. The count is only logged and used for the
                                    // warning below.
                                    updateFilePieceHandler.deleteForFile(updateFile.sourceTableNumber, updateFile.id.Value, out filePieceCount);

                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleted " + filePieceCount + " existing UpdateFilePiece(s) for UpdateFile (" + updateFile + ")";
                                    NORMETOLog.printToLog(logStr);
                                    pTracker.addLog(logStr);

                                    // A file with no pieces is recorded with the flag false,
                                    // unlike the true used on the paths that stop, and the loop
                                    // goes on.
                                    if (filePieceCount < 1)
                                        wrap.errorTracker.addStr(logStr, false);

                                    pTracker.incrementAction();
                                }
                            }

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting all existing UpdateFiles associated with this UpdateInfo";
                            NORMETOLog.printToLog(logStr);
                            pTracker.addLog(logStr);

                            UpdateFile.SqlHandler updateFileHandler = new UpdateFile.SqlHandler(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);
                            int updateFileCount;
                            // Removes every UpdateFile row of the info in one call, keyed by the
                            // info's table number and id only, so rows of any action type go. The
                            // returned count is only logged.
                            updateFileHandler.delete(wrap.UpdateInfo.sourceTableNumber, wrap.UpdateInfo.id.Value, out updateFileCount);

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleted " + updateFileCount + " existing UpdateFiles associated with UpdateInfo";
                            NORMETOLog.printToLog(logStr);
                            pTracker.addLog(logStr);
                        }

                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "uploading new UpdateFiles and their associated UpdateFilePieces"; 
                        NORMETOLog.printToLog(logStr);
                        pTracker.addLog(logStr);

                        //for each object, 1 entry to update sync for the object itself and 1 entry for each updateFilePiece
                        int totalActionCount = ValneVo.getCount(wrap.UpdateFileList);
                        foreach (UpdateFile uFile in wrap.UpdateFileList)
                            totalActionCount += ValneVo.getCount(uFile.updateFilePieceList);
                        // Example: two files with 3 and 0 pieces give 2 + 3 = 5 steps, one per
                        // file row and one per piece row, matching the increments in the loop.
                        pTracker.TotalActions = totalActionCount;

                        // Each file is inserted and then its pieces before the next file starts.
                        // Progress steps follow the same order.
                        for (int x = 0; x < wrap.UpdateFileList.Count; x++)
                        {
                            if (ThreadWrapper.cancelled(wrap.threadWrap))
                                return;

                            UpdateFile updateFile = wrap.UpdateFileList[x];

                            // Links the file to its info before the duplicate lookup and the
                            // insert below; the caller's UpdateFile objects are changed in place.
                            updateFile.infoTableNumber = wrap.UpdateInfo.sourceTableNumber;
                            updateFile.infoId = wrap.UpdateInfo.id.Value;

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "uploading UpdateFile (" + updateFile + ") " + (x + 1) + " of " + wrap.UpdateFileList.Count;
                            NORMETOLog.printToLog(logStr);
                            pTracker.addLog(logStr);

                            // Per-file mode removes only rows the new file would duplicate,
                            // matched on directory flag, relative path, name and extension within
                            // this info, along with their pieces.
                            if (!wrap.DeleteAllExistingFiles)
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting all existing UpdateFiles and UpdateFilePieces associated with this UpdateFile (" + updateFile + ")";
                                NORMETOLog.printToLog(logStr);
                                pTracker.addLog(logStr);

                                UpdateFile.ListContainer existingUpdateFileList = new UpdateFile.ListContainer(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);
                                existingUpdateFileList.selectWithNullable(wrap.UpdateInfo.sourceTableNumber, wrap.UpdateInfo.id.Value, updateFile.isDirectory, updateFile.relativePath, updateFile.fileName, updateFile.fileExtension, wrap.threadWrap);
                                if (NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(existingUpdateFileList))
                                {
                                    foreach (UpdateFile uFile in existingUpdateFileList.list)
                                    {
                                        if (ThreadWrapper.cancelled(wrap.threadWrap))
                                            return;

                                        // Only non-directory Add rows have pieces. Directories and
                                        // Delete rows go straight to sqlDelete.
                                        if (uFile.actionType.Equals(UpdateFile.ActionType.Add) && uFile.isDirectory.HasValue && uFile.isDirectory.Value.Equals(false))
                                        {
                                            int updateFilePieceCount;
                                            updateFilePieceHandler.deleteForFile(uFile.sourceTableNumber, uFile.id.Value, out updateFilePieceCount);

                                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleted " + updateFilePieceCount + " UpdateFilePiece(s) for UpdateFile (" + uFile + ")";
                                            NORMETOLog.printToLog(logStr);
                                            pTracker.addLog(logStr);

                                            if (updateFilePieceCount < 1)
                                                wrap.errorTracker.addStr(logStr, false);
                                        }

                                        // One failed delete ends the whole upload. Files handled
                                        // before this one stay written and the UpdateInfo stays
                                        // inactive.
                                        if (!uFile.sqlDelete())
                                        {
                                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to delete existing UpdateFile (" + uFile + ")";
                                            NORMETOLog.printToLog(logStr);
                                            wrap.errorTracker.addStr(logStr, true);
                                            return;
                                        }
                                    }
                                }
                            }

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "uploading UpdateFile (" + updateFile + ") " + (x + 1) + " of " + wrap.UpdateFileList.Count;
                            NORMETOLog.printToLog(logStr);
                            pTracker.addLog(logStr);

                            // The pieces below read updateFile.id as their fileId, so they are
                            // linked only after this insert or update has succeeded.
                            if (!updateFile.sqlInsertUpdate<UpdateFile>(false))
                            {
                                StringBuilder fileString = new StringBuilder();
                                if (!string.IsNullOrEmpty(updateFile.relativePath))
                                    fileString.Append(Path.Combine(updateFile.relativePath, updateFile.fileName));
                                else
                                    fileString.Append(updateFile.fileName);
                                if (!string.IsNullOrEmpty(updateFile.fileExtension))
                                    fileString.Append(updateFile.fileExtension);

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to insert UpdateFile (" + updateFile + ") " + (x + 1) + " of " + wrap.UpdateFileList.Count + " into DB";
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                return;
                            }
                            // One step for the file row; each piece adds one more, matching the
                            // total computed above.
                            pTracker.incrementAction();

                            if (ValneVo.NotNullOrEmpty<UpdateFilePiece>(updateFile.updateFilePieceList))
                            {
                                for (int y = 0; y < updateFile.updateFilePieceList.Count; y++)
                                {
                                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                                        return;

                                    UpdateFilePiece updateFilePiece = updateFile.updateFilePieceList[y];

                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "uploading UpdateFilePiece (" + updateFilePiece + ") " + (y + 1) + " of " + updateFile.updateFilePieceList.Count;
                                    NORMETOLog.printToLog(logStr);
                                    pTracker.addLog(logStr);

                                    // Pieces point at their file through fileTableNumber and
                                    // fileId, the same pair that deleteForFile uses to remove
                                    // them.
                                    updateFilePiece.fileTableNumber = updateFile.sourceTableNumber;
                                    updateFilePiece.fileId = updateFile.id.Value;

                                    // Pieces use sqlInsert rather than sqlInsertUpdate, so every
                                    // upload adds new piece rows. Any older ones for the file must
                                    // already have gone through one of the delete paths above.
                                    if (!updateFile.updateFilePieceList[y].sqlInsert<UpdateFilePiece>())
                                    {
                                        StringBuilder fileString = new StringBuilder();
                                        if (!string.IsNullOrEmpty(updateFile.relativePath))
                                            fileString.Append(Path.Combine(updateFile.relativePath, updateFile.fileName));
                                        else
                                            fileString.Append(updateFile.fileName);
                                        if (!string.IsNullOrEmpty(updateFile.fileExtension))
                                            fileString.Append(updateFile.fileExtension);

                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to insert UpdateFilePiece (" + updateFilePiece + ") " + (y + 1) + " of " + updateFile.updateFilePieceList.Count + " of UpdateFile (" + updateFile + ") " + (x + 1) + " of " + wrap.UpdateFileList.Count + " into DB";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }
                                    pTracker.incrementAction();
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region updateApps

            /// <summary>
            /// Checks each configured application for a pending update and applies it end to end.
            /// Apps still lacking an AppLoc or UpdateInfoProp after init are dropped. For each
            /// remaining app it inserts a web history row and a local history row linked to it,
            /// then clears the temp folder, downloads, uninstalls, replaces files, installs and
            /// starts. Only after all of that does it mark local history, the AppLoc version and
            /// web history. A failed step calls updateApps_Failed and moves on; cancellation
            /// returns at once. Success is never set.
            /// </summary>
            public static void updateApps(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                String logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // The progress total stays at zero for the whole method; the control shows only
                // log lines.
                int updateAppsCount = 0;
                ProgressTracker pTracker = new ProgressTracker(ctrl, updateAppsCount);
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);

                StringBuilder sb = null;

                pTracker.addLog(logStr);
                
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                //determine which applications need updates
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving UpdateApplicationInfo";
                pTracker.addLog(logStr);
                NORMETOLog.printToLog(logStr);

                List<UpdateApplicationInfo> updateAppInfoList = null;
                
                // A null list means the apps come from UpdaterAppInfoList. An empty result ends
                // the run before any history row or popup.
                if (wrap.UpdateAppInfoList == null)
                    updateAppInfoList = ValneVo.getNewList(UpdateApplicationInfo.UpdaterAppInfoList());
                else
                    updateAppInfoList = wrap.UpdateAppInfoList;
                if (!ValneVo.NotNullOrEmpty<UpdateApplicationInfo>(updateAppInfoList))
                    return;

                foreach (UpdateApplicationInfo updateAppInfo in updateAppInfoList)
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    // Every app is initialised before the filter below, and correctWebHistory then
                    // resends any web history an earlier run failed to record for that app type.
                    updateAppInfo.init(wrap.threadWrap, wrap.ForceUpdate);

                    //re-send web history that previously failed to be recorded
                    updateApps_correctWebHistory(wrap, updateAppInfo, wrap.threadWrap);
                }
                // Taken before the filter loop, so that when every app is removed the first entry
                // can still be named in the popup below.
                List<UpdateApplicationInfo> failedUpdateAppInfoList = ValneVo.getNewList<UpdateApplicationInfo>(updateAppInfoList);
                // Walks backwards so RemoveAt does not shift indexes still to be visited. An app
                // without an AppLoc or without an UpdateInfoProp is treated as having nothing to
                // install.
                for (int cnt = ValneVo.getCount(updateAppInfoList) - 1; cnt >= 0; cnt--)
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    UpdateApplicationInfo updateAppInfo = updateAppInfoList[cnt];
                    if (updateAppInfo.AppLoc == null || updateAppInfo.UpdateInfoProp == null)
                    {
                        ValneVo.RemoveAt(updateAppInfoList, cnt);
                        continue;
                    }
                }
                if (!ValneVo.NotNullOrEmpty<UpdateApplicationInfo>(updateAppInfoList))
                {
                    // The popup is considered only when exactly one app was checked and it has an
                    // AppLoc, and it is shown only inside the GarteLix application. ForceUpdate
                    // chooses between the no-updates and the not-available wording.
                    if(ValneVo.getCount<UpdateApplicationInfo>(failedUpdateAppInfoList) == 1
                        && failedUpdateAppInfoList[0].AppLoc != null)
                    {
                        logStr = MeldeVo.GetEnumDescription(failedUpdateAppInfoList[0].AppLoc.appType) + " ";
                        if(!wrap.ForceUpdate)
                            logStr += "doesn't have any updates.";
                        else
                            logStr += "is currently not available for download.";

                        if (RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GarteLix))
                            PopupNotifier.Popup(null, "Warning", logStr, null, null, null, 5000, true);
                    }

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "no apps have updates, stopping";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);
                    return;
                }

                //log update history attempt, local and web versions that can be compared against each other
                String computerName = NORMETOAdmin.getHostName(false);
                // Read once for the whole run. The host name and gartelixid go into every history
                // row, and the active flag can leave GarteLix out of the run.
                int gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                bool activeGarteLixID = NORMETOAdmin.Admin.getActiveGarteLixID(false);

                foreach (UpdateApplicationInfo updateAppInfo in updateAppInfoList)
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //if the app is Crystal and the active flag is not set, do not update, just continue with other updates
                    if (updateAppInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix) && !activeGarteLixID)
                        continue;

                    // Each iteration handles one app completely. Failures use continue so one app
                    // cannot block the others, while cancellation returns from the whole method.
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting update of " + updateAppInfo.ToString());

                    bool complete = false; //if the update is skipped, the history is logged as complete

                    //GarteLix on RenlaTo machines needs to be manually updated, and there is no reason
                    //to attempt an update if the update version is not newer than the installed version
                    if(updateAppInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix))
                    {
                        // The local CPMU cversion and the cversion of the company record for this
                        // gartelixid are read. A value containing vw or renlato in any checked
                        // string sets isVw, and the GarteLix update is then skipped.
                        string pmu_cresVersion = NORMETOAdmin.Admin.getCPMU_cversion();
                        var cbean = NORMETOAdmin.Admin.getCbean(false);
                        Company_Web w = cbean.selectCompany(gartelixId);
                        string cbeanCompany_cresVersion = w.cversion;
                        string cbean_companyAbbreviatedCallOutPhoneNumber = w.cversion;

                        bool isVw = false;
                        if (
                            (pmu_cresVersion != null && (pmu_cresVersion.Contains("vw") || pmu_cresVersion.Contains("renlato")))
                            || (cbeanCompany_cresVersion != null && (cbeanCompany_cresVersion.Contains("vw") || cbeanCompany_cresVersion.Contains("renlato")))
                            || (cbean_companyAbbreviatedCallOutPhoneNumber != null && (cbean_companyAbbreviatedCallOutPhoneNumber.Contains("vw") || cbean_companyAbbreviatedCallOutPhoneNumber.Contains("renlato"))))
                            isVw = true;

                        // versionCheck is true when the update has no versionOther, or when its
                        // versionOther is greater than either installed value. Example: update 2.5
                        // against a local 2.4 and a company 2.6 passes, because 2.5 is above 2.4.
                        bool versionCheck = false;
                        if(string.IsNullOrEmpty(updateAppInfo.UpdateInfoProp.versionOther)
                            || (!string.IsNullOrEmpty(updateAppInfo.UpdateInfoProp.versionOther) 
                                && 
                                (VelteRix.BasicUtilities.versionNumberGreaterThan(updateAppInfo.UpdateInfoProp.versionOther, pmu_cresVersion)
                                    || VelteRix.BasicUtilities.versionNumberGreaterThan(updateAppInfo.UpdateInfoProp.versionOther, cbeanCompany_cresVersion)
                                )
                            )
                        )
                            versionCheck = true;

                        // A skipped GarteLix update still gets both history rows, inserted with
                        // complete already true. The loop leaves the app right after the local row
                        // is written.
                        if (isVw || !versionCheck)
                        {
                            //update is being skipped, mark history records complete
                            complete = true;

                            if(isVw)
                                NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "since this is RenlaTo office, skipping GarteLix auto-update");
                            else if(!versionCheck)
                                NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "since the update version is not higher than the currently installed version, skipping GarteLix auto-update");
                        }
                    }

                    // Inserted before any work starts, so the attempt is on record even when a
                    // later step fails. The local row stores this row's table number and id.
                    UpdateWebHistory updateWebHistory = new UpdateWebHistory();
                    updateWebHistory.gartelixId = gartelixId;
                    updateWebHistory.computerName = computerName;
                    updateWebHistory.appType = updateAppInfo.UpdateInfoProp.appType;
                    updateWebHistory.infoTableNumber = updateAppInfo.UpdateInfoProp.sourceTableNumber;
                    updateWebHistory.infoId = updateAppInfo.UpdateInfoProp.id.Value;
                    updateWebHistory.version = updateAppInfo.UpdateInfoProp.version;
                    updateWebHistory.versionNumber = updateAppInfo.UpdateInfoProp.versionNumber;
                    updateWebHistory.versionOther = updateAppInfo.UpdateInfoProp.versionOther;
                    updateWebHistory.actionType = UpdateWebHistory.ActionType.Update;
                    updateWebHistory.complete = complete;

                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "inserting new UpdateWebHistory");
                    // The local row reads updateWebHistory.id, so it is built only after this
                    // insert succeeds.
                    if (!updateWebHistory.sqlInsert<UpdateWebHistory>())
                    {
                        sb = new StringBuilder();
                        sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to insert ").Append(updateWebHistory.ToString()).Append(" for ").Append(updateAppInfo.UpdateInfoProp.ToString());
                        logStr = sb.ToString();
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        // Without a web row there is nothing to link a local row to, so the app is
                        // skipped without calling updateApps_Failed.
                        continue;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    UpdateLocalHistory updateLocalHistory = new UpdateLocalHistory();
                    updateLocalHistory.computerName = computerName;
                    // Storing the web row's table number and id ties the pair together.
                    // updateApps_correctWebHistory later uses the webInfo fields to rebuild a
                    // missing web row.
                    updateLocalHistory.webTableNumber = updateWebHistory.sourceTableNumber;
                    updateLocalHistory.webId = updateWebHistory.id.Value;
                    updateLocalHistory.webInfoTableNumber = updateAppInfo.UpdateInfoProp.sourceTableNumber;
                    updateLocalHistory.webInfoId = updateAppInfo.UpdateInfoProp.id.Value;
                    updateLocalHistory.appType = updateAppInfo.UpdateInfoProp.appType;
                    updateLocalHistory.version = updateAppInfo.UpdateInfoProp.version;
                    updateLocalHistory.versionNumber = updateAppInfo.UpdateInfoProp.versionNumber;
                    updateLocalHistory.versionOther = updateAppInfo.UpdateInfoProp.versionOther;
                    updateLocalHistory.actionType = UpdateWebHistory.ActionType.Update;
                    // Both rows start with the same complete value: false for a real update, true
                    // for a skipped GarteLix update.
                    updateLocalHistory.complete = complete;

                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "inserting new UpdateLocalHistory");
                    if (!updateLocalHistory.sqlInsert<UpdateLocalHistory>())
                    {
                        sb = new StringBuilder();
                        sb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to insert ").Append(updateLocalHistory.ToString()).Append(" for ").Append(updateAppInfo.UpdateInfoProp.ToString());
                        logStr = sb.ToString();
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        // Only the web row exists at this point, so updateApps_Failed receives
                        // null for the local history.
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, null, wrap.errorTracker);
                        continue;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //no update was attempted, continue to next application updates
                    if (complete)
                    {
                        // A skipped update ends here, before any folder is touched or anything is
                        // downloaded.
                        continue;
                    }

                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "creating temp output path");
                    // The same fixed folder under the base directory serves every app, so it is
                    // deleted and recreated to start empty. The folder is created only after the
                    // delete succeeded.
                    string outputPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UpdateSync.defaultUpdateOuputDirectoryName);
                    if (!RennoZa.delete(outputPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete existing temp output folder for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }
                    else if (!RennoZa.createDirectory(outputPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create temp output folder for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //retrieve list of existing files in the install folder for later comparison with update files to avoid re-downloading files that have not changed
                    List<RennoZa.File> existingfileFolderList = null;
                    // GarteLix is left out, so its files are always downloaded in full. Other apps
                    // pass their installed files with MD5 hashes so downloadFiles can skip
                    // unchanged ones.
                    if (!updateAppInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix))
                    {
                        if (updateAppInfo.AppLoc != null && !string.IsNullOrEmpty(updateAppInfo.AppLoc.path) && Directory.Exists(updateAppInfo.AppLoc.path))
                        {
                            NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "getting list of existing files in install folder");
                            RennoZa.Task task = new RennoZa.Task();
                            RennoZa.Task.TaskData taskData = new RennoZa.Task.TaskData(RennoZa.Task.getFileListFromPath, null, false, RennoZa.Task.TaskType.GetFileListFromPath,
                                updateAppInfo.AppLoc.path, wrap.ctrlList);
                            // Uses the same thread wrapper and controls as this run, and runs
                            // synchronously, so the list is ready on the next line.
                            taskData.calculateMd5 = true; //ensures the MD5 data is calculated, so we can check if the file contents are different from the update
                            task.runTask(taskData, wrap.threadWrap);

                            existingfileFolderList = taskData.fileFolderList;
                            if (ValneVo.NotNullOrEmpty<RennoZa.File>(existingfileFolderList))
                            {
                                foreach (RennoZa.File file in existingfileFolderList)
                                {
                                    // The relative path is the file's folder with the install path
                                    // cut out. For example C:\App\bin\x.dll under C:\App gives
                                    // \bin, and a file directly in C:\App ends up with null.
                                    file.relativePath = System.IO.Path.GetDirectoryName(file.fullPath);
                                    file.relativePath = file.relativePath.Replace(updateAppInfo.AppLoc.path, String.Empty);

                                    if (string.IsNullOrEmpty(file.relativePath))
                                        file.relativePath = null;
                                }
                            }
                        }
                    }

                    //download
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "downloading update files");
                    // Runs synchronously on the same thread wrapper and shares this wrapper's
                    // errorTracker, so the sub-task's messages land in the same tracker. On
                    // success its FileList holds the downloaded files.
                    Task.TaskData updaterTaskData = new Task.TaskData(downloadFiles, taskCompleted, false, Task.TaskType.DownloadFiles,
                        updateAppInfo.UpdateInfoProp, existingfileFolderList, outputPath, wrap.ctrlList);
                    updaterTaskData.errorTracker = wrap.errorTracker;
                    Task task2 = new Task();
                    task2.runTask(updaterTaskData, wrap.threadWrap);
                    // A failed download marks both rows failed and skips the app, leaving its
                    // installed files untouched.
                    if (!updaterTaskData.Success)
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateSync->Process->DownloadFiles failed for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //uninstall (if a service), so the existing files can be overwritten
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "if the app is a service, attempting to uninstall it");
                    string installerLogFilePath = Path.Combine(outputPath, defaultInstallerLogFileName);
                    // A failed uninstall is tolerated only when existingServiceInstalled comes
                    // back false. Null or true fails this app before any file is replaced.
                    bool success = updateAppInfo.uninstall(installerLogFilePath, ref wrap.errorTracker, out bool? existingServiceInstalled);
                    if (!success && (!existingServiceInstalled.HasValue || existingServiceInstalled.Value))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to stop and uninstall application for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //replace
                    if (ValneVo.NotNullOrEmpty<RennoZa.File>(updaterTaskData.FileList))
                    {
                        // Skipped when downloadFiles returned no files, for example when every
                        // file matched by MD5; the app then still goes on to install and start.
                        NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "replacing app files with downloaded update files");
                        updaterTaskData = new Task.TaskData(replaceFiles, taskCompleted, false, Task.TaskType.ReplaceFiles, ReplaceFileMode.Update, updateAppInfo,
                            updaterTaskData.FileList, wrap.ctrlList);
                        // Shares the errorTracker like the download sub-task, so replace failures
                        // are collected in the same place.
                        updaterTaskData.errorTracker = wrap.errorTracker;
                        task2 = new Task();
                        task2.runTask(updaterTaskData, wrap.threadWrap);
                        if (!updaterTaskData.Success)
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateSync->Process->ReplaceFiles failed for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                            continue;                        
                        }
                    }

                    // For GarteLix, the database update action runs after the files are replaced,
                    // with UpdateDbOnly true and no thread wrapper. Whether it succeeds does not
                    // affect the steps that follow.
                    if (updateAppInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix))
                    {
                        updaterTaskData = new Task.TaskData(updateGarteLix_manual, taskCompleted, false, Task.TaskType.UpdateGarteLix_Manual, 
                            true, null);
                        task2 = new Task();
                        task2.runTask(updaterTaskData);
                    }

                    //install
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "if the app is a service, attempting to install it");
                    // install and then start each fail the app through updateApps_Failed with both
                    // history rows. The local history is still incomplete at that point.
                    if (!updateAppInfo.install(ref wrap.errorTracker))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to install application for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    //start
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "if the app is a service, attempting to start it");
                    if (!updateAppInfo.start(ref wrap.errorTracker))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to start application for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    //update local history
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "updating UpdateLocalHistory (complete=true)");
                    // Completion is written in a fixed order: local history, then the AppLoc
                    // version, then web history. A failure at any point leaves the records that
                    // come after it unchanged.
                    updateLocalHistory.complete = true;
                    if (!updateLocalHistory.sqlUpdate<UpdateLocalHistory>(false))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to update " + updateLocalHistory.ToString() + " (complete=true) for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    // The installed version is copied onto the app's ApplicationLocation, so the
                    // next run's check compares against what was just installed.
                    updateAppInfo.AppLoc.version = updateAppInfo.UpdateInfoProp.version;
                    updateAppInfo.AppLoc.versionNumber = updateAppInfo.UpdateInfoProp.versionNumber;
                    updateAppInfo.AppLoc.versionOther = updateAppInfo.UpdateInfoProp.versionOther;
                    if (!updateAppInfo.AppLoc.sqlUpdate<ApplicationLocation>(false))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to update updateAppInfo->" + updateAppInfo.AppLoc.ToString() + " with " + updateAppInfo.UpdateInfoProp.ToString() + " version for " + updateAppInfo.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    //update web history
                    NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "updating UpdateWebHistory (complete=true)");
                    updateWebHistory.complete = true;
                    if (!updateWebHistory.sqlUpdate<UpdateWebHistory>(false))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to update " + updateWebHistory.ToString() + " (complete=true) for " + updateAppInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        // The overload taking true is used only here, where local history and
                        // AppLoc are already updated and only the web row failed.
                        UpdateWebHistory.updateApps_Failed(true, updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        continue;
                    }

                    //delete temp output directory
                    try
                    {
                        // The folder is removed only after full success. On the failure paths
                        // above it is left in place, and the next app's run deletes it before
                        // reuse.
                        Directory.Delete(outputPath, true);
                    }
                    catch (Exception ex)
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete temp output directory: " + outputPath + ", Exception: " + ex.Message;
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                }
            }

            /// <summary>
            /// Restores a web history row that an earlier run did not manage to write. If the
            /// latest local history for the app type has failedUpdatingWeb set, a new
            /// UpdateWebHistory is built from its fields and inserted, and only then is the flag
            /// cleared. Any exception is swallowed, so the flag stays set for a later attempt.
            /// </summary>
            public static void updateApps_correctWebHistory(UpdateSync.Task.TaskData data, UpdateApplicationInfo updateAppInfo, ThreadWrapper bwWrap)
            {
                try
                {
                   //select last matching local history
                   UpdateLocalHistory.ListContainer lhList = new UpdateLocalHistory.ListContainer();
                   // Only the most recent local row for the app type is looked at; older flagged
                   // rows are not handled here.
                   lhList.select_lastForAppType(updateAppInfo.ApplicationProp, bwWrap);

                   // Continues only when a latest row exists and failedUpdatingWeb is explicitly
                   // true; a null flag counts as no failure.
                   if (!NORMETOObjectListContainer_Base<UpdateLocalHistory>.NotNullOrEmpty(lhList) || !lhList.list[0].failedUpdatingWeb.HasValue || !lhList.list[0].failedUpdatingWeb.Value)
                      return; //no failures were logged, no fix necessary

                    //failed to set the web history item for this record, but did get the local history item, so correct it now
                    UpdateLocalHistory update = lhList.list[0];
                    UpdateWebHistory updateWebHistory = new UpdateWebHistory();
                    // The gartelixid comes from the current settings, not from the local row.
                    updateWebHistory.gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                    updateWebHistory.infoTableNumber = update.webInfoTableNumber;
                    updateWebHistory.infoId = update.webInfoId;
                    updateWebHistory.actionType = update.actionType;
                    updateWebHistory.appType = update.appType;
                    updateWebHistory.complete = update.complete;
                    updateWebHistory.computerName = update.computerName;
                    // The web row keeps the local row's creation time while its last-modified time
                    // is now, so the rebuilt row shows when the attempt really happened.
                    updateWebHistory.createdDateTime = update.createdDateTime;
                    updateWebHistory.lastModifiedDateTime = NORMETOClock.getNow();
                    updateWebHistory.preUninstall = update.preUninstall;
                    updateWebHistory.version = update.version;
                    updateWebHistory.versionNumber = update.versionNumber;
                    updateWebHistory.versionOther = update.versionOther;
                    updateWebHistory.error = update.error;
                    updateWebHistory.errorLog = update.errorLog;

                    // The flag is cleared only after a successful insert, so a failed insert is
                    // retried on the next call.
                    if (!updateWebHistory.sqlInsert<UpdateWebHistory>(true))
                        return;

                    //clear the failure flag
                    update.failedUpdatingWeb = false;
                    update.sqlUpdate<UpdateLocalHistory>(false);
                }
                catch(Exception ex)
                {
                }
            }

            #endregion

            #region downloadFiles

            /// <summary>
            /// Downloads the UpdateFiles of an UpdateInfo into OutputPath. It selects the file rows
            /// with a fixed column set and drops Add files whose MD5 matches a file in FileList.
            /// For each remaining non-directory file it loads the pieces, writes each one as a
            /// .cpmfp file and merges them with RennoZa.Task.merge. Directories pass through
            /// without data. The resulting list replaces FileList and Success is set; any failure
            /// returns early with FileList unchanged.
            /// </summary>
            public static void downloadFiles(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                String logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // The single planned step is loading the file rows. The per-file increments
                // further down are added on top of it.
                ProgressTracker pTracker = new ProgressTracker(ctrl, 1);
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                if (wrap.UpdateInfo == null)
                {
                    error = true;

                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: UpdateInfo is null";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                // OutputPath must be non-empty here and an existing folder below. downloadFiles
                // never creates it; updateApps does.
                if (string.IsNullOrEmpty(wrap.OutputPath))
                {
                    error = true;

                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: OutputPath is null or empty";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (error)
                {
                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //validate output path
                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): verifying OutputPath";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);
                    if (!Directory.Exists(wrap.OutputPath))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: OutputPath does not exist, stopping";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): retrieving UpdateFile count for UpdateInfo";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    // Only these named columns are read for file rows, each found by name in
                    // UpdateFile.SqlColumnListStatic. A column not listed here is not loaded onto
                    // the rows.
                    List<SqlColumn> sqlcList = new List<SqlColumn>();
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_directory"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("relative_path"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_name"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("file_extension"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_size_in_bytes"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("is_zipped"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));
                    ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("md5_hash"), UpdateFile.SqlColumnListStatic, SqlColumn.CompareName()));

                    SqlColumnCollection columnCollection = new SqlColumnCollection(sqlcList);

                    UpdateFile.ListContainer updateFileList = new UpdateFile.ListContainer(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);
                    // A failed select and an empty result both stop the download, so an UpdateInfo
                    // without files counts as an error.
                    if(!updateFileList.selectForInfo(columnCollection, wrap.UpdateInfo.sourceTableNumber, wrap.UpdateInfo.id.Value, wrap.threadWrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to retrieve UpdateFile(s) for UpdateInfo, stopping";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }
                    if (!NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(updateFileList))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: no UpdateFile(s) were retrieved for UpdateInfo, stopping";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }
                    
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    pTracker.incrementAction();

                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): retrieving UpdateFilePiece count for UpdateFile(s)";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);
                    
                    //skip downloading update files whose contents match the existing files
                    if (ValneVo.NotNullOrEmpty<RennoZa.File>(wrap.FileList))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "comparing existing files to update files to avoid downloading them again";
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr);

                        // Lookups run over a list built from FileList and sorted with the same
                        // comparer used for each match, on relative path, name and extension.
                        List<RennoZa.File> fileFolderList2 = ValneVo.getNewList<RennoZa.File>(wrap.FileList);
                        ValneVo.Sort<RennoZa.File>(ref fileFolderList2, RennoZa.FileBase.CompareRelativePathAndNameAndExtension());

                        // Walks backwards so removals keep the lower, unvisited indexes valid.
                        for (int indexCnt = updateFileList.list.Count - 1; indexCnt >= 0; indexCnt--)
                        {
                            if (ThreadWrapper.cancelled(wrap.threadWrap))
                                return;
                            
                            UpdateFile uFile = updateFileList.list[indexCnt];

                            //only skip files (not directories) being added that have an md5 hash to compare
                            if ((!uFile.isDirectory.HasValue || !uFile.isDirectory.Value)
                                && uFile.actionType.Equals(UpdateFile.ActionType.Add)
                                && !string.IsNullOrEmpty(uFile.md5Hash))
                            {
                                RennoZa.File tempFile = new RennoZa.File();
                                tempFile.relativePath = uFile.relativePath;
                                tempFile.name = uFile.fileName;
                                tempFile.extension = uFile.fileExtension;

                                RennoZa.File existingFile = ValneVo.SearchList_GetFirstMatching<RennoZa.File>(tempFile, fileFolderList2, RennoZa.FileBase.CompareRelativePathAndNameAndExtension());
                                // A row is skipped only when both sides are files and their MD5
                                // strings are non-empty and equal. string.Equals compares
                                // case-sensitively, and an existing file with no hash is
                                // downloaded again.
                                if (existingFile != null 
                                    && (!existingFile.isDirectory.HasValue || !existingFile.isDirectory.Value)
                                    && !string.IsNullOrEmpty(existingFile.md5Hash)
                                    && string.Equals(existingFile.md5Hash, uFile.md5Hash))
                                {
                                    // A removed row has no pieces fetched and is absent from the
                                    // returned FileList, so updateApplication leaves the installed
                                    // copy as it is.
                                    ValneVo.RemoveAt<UpdateFile>(updateFileList.list, indexCnt);
                                }
                            }
                        }
                    }

                    //downloading
                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): downloading and merging UpdateFilePiece(s) for UpdateFile(s)";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    List<RennoZa.File> fileList = null;
                    if (NORMETOObjectListContainer_Base<UpdateFile>.NotNullOrEmpty(updateFileList))
                    {
                        for (int x = 0; x < updateFileList.list.Count; x++)
                        {
                            if (ThreadWrapper.cancelled(wrap.threadWrap))
                                return;

                            UpdateFile updateFile = updateFileList.list[x];
                            bool wasZipped = false;

                            // Rows are read with is_directory, one of the selected columns.
                            // Directories get no piece query and go straight to conversion.
                            if(!updateFile.isDirectory.Value)
                            {
                                logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles(): downloading and merging UpdateFilePiece(s) for " + updateFile;
                                pTracker.addLog(logStr);
                                NORMETOLog.printToLog(logStr);

                                sqlcList = new List<SqlColumn>();
                                // Pieces are read with id, order_id, size and data. order_id later
                                // names each saved piece file.
                                ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName()));
                                ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("order_id"), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName()));
                                ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_size_in_bytes"), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName()));
                                ValneVo.Add<SqlColumn>(ref sqlcList, ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data"), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName()));
                                columnCollection = new SqlColumnCollection(sqlcList);

                                UpdateFilePiece.ListContainer updateFilePieceList = new UpdateFilePiece.ListContainer(wrap.UpdateInfo.DbLoc, wrap.UpdateInfo.ExternalDb);
                                updateFilePieceList.selectWithNullable(columnCollection, updateFile.sourceTableNumber,
                                    updateFile.id, wrap.threadWrap);
                                // Every file row must have at least one piece. An empty result
                                // stops the whole download, not just this file.
                                if (!UpdateFilePiece.ListContainer.NotNullOrEmpty(updateFilePieceList))
                                {
                                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to retrieve UpdateFilePiece(s) for " + updateFile + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                                // Attaching the pieces lets convertToFile build the file's piece
                                // list from them.
                                updateFile.updateFilePieceList = updateFilePieceList.list;
                            }

                            //directories do not have file pieces and are only added to the file list for the replace process,
                            //all other files have pieces which are saved and merged into contiguous files
                            RennoZa.File file = null;
                            // The checks below and in updateApplication expect the result to carry
                            // its UpdateFile as originalObj and its pieces to carry their
                            // UpdateFilePiece.
                            file = updateFile.convertToFile(false, false, false, false, null, ref wrap.errorTracker, wrap.threadWrap, out wasZipped);
                            if (!wasZipped)
                            {
                                logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to convert " + updateFile + " to File, stopping";
                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                                return;
                            }

                            if (!updateFile.isDirectory.Value)
                            {
                                RennoZa.File fileForPieceList = null;
                                // Pieces are taken from the zip part when convertToFile produced
                                // one with pieces, otherwise from the file itself. Neither means
                                // there is nothing to merge, and the download stops.
                                if (file.zip != null && ValneVo.NotNullOrEmpty(file.zip.pieceList))
                                    fileForPieceList = file.zip;
                                else if (ValneVo.NotNullOrEmpty(file.pieceList))
                                    fileForPieceList = file;
                                else
                                {
                                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: file contains no filePieces for " + updateFile + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }

                                foreach (RennoZa.FilePiece filePiece in fileForPieceList.pieceList)
                                {
                                    // Each piece must still carry its source UpdateFilePiece as
                                    // originalObj; a piece without one stops the download.
                                    if ((filePiece.originalObj == null) || !(filePiece.originalObj is UpdateFilePiece))
                                    {
                                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: filePiece->originalObj is null or not UpdateFilePiece for " + updateFile + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }

                                    //add relative path to the output path
                                    if (!string.IsNullOrEmpty(filePiece.relativePath))
                                    {
                                        // Creates the piece's relative folder under OutputPath
                                        // before saving. An empty relative path writes into
                                        // OutputPath itself.
                                        if (!RennoZa.addRelativePath(wrap.OutputPath, filePiece.relativePath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                                        {
                                            logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to create relativePath (" + filePiece.relativePath + ") at path (" + wrap.OutputPath + "), stopping";
                                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                                            return;
                                        }
                                    }

                                    filePiece.fullPath = null;
                                    List<string> pathList = null;
                                    ValneVo.Add(ref pathList, wrap.OutputPath);
                                    ValneVo.Add(ref pathList, filePiece.relativePath);
                                    // Piece files are named after the file with _fp, the order id
                                    // and .cpmfp. For example piece 3 of setup becomes
                                    // setup_fp3.cpmfp under OutputPath plus the relative path.
                                    ValneVo.Add(ref pathList, updateFile.fileName + "_fp" + filePiece.orderId.Value + ".cpmfp");
                                    filePiece.fullPath = Path.Combine(pathList.ToArray());

                                    // Rejects a relative path or name that would put the piece
                                    // outside OutputPath, such as one starting with ..\;
                                    // isPathInside compares the resolved full paths.
                                    if (!isPathInside(wrap.OutputPath, filePiece.fullPath))
                                    {
                                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: filePiece path (" + filePiece.fullPath + ") is outside of OutputPath (" + wrap.OutputPath + "), stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }

                                    // Each piece's bytes are released right after they are
                                    // written, so the memory held does not grow with the number of
                                    // pieces.
                                    if (!RennoZa.saveFile(filePiece.fullPath, filePiece.data, ref wrap.errorTracker, wrap.threadWrap, true))
                                    {
                                        logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to save data from filePiece from " + filePiece + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }

                                    //free data from memory, since it's on disk now
                                    filePiece.clearData();
                                }

                                //merge piece(s)
                                RennoZa.Task.TaskData taskData = new RennoZa.Task.TaskData(RennoZa.Task.merge, RennoZa.Task.taskCompleted, false, RennoZa.Task.TaskType.Merge,
                                    true, wrap.OutputPath,
                                    RennoZa.maxFilePieceSize, updateFile.isZipped.Value, new List<RennoZa.File>(new[] { file }), null);
                                // The merge gets OutputPath, maxFilePieceSize, the row's isZipped
                                // value and a one-item list holding this file. It shares this
                                // wrapper's errorTracker and thread wrapper.
                                taskData.errorTracker = wrap.errorTracker;
                                RennoZa.Task task2 = new RennoZa.Task();
                                task2.runTask(taskData, wrap.threadWrap);

                                //free data from memory
                                file.clearData();
                                // Data is released on both the success and the failure path,
                                // before the merge result is checked.
                                updateFile.clearData();

                                if (!taskData.Success)
                                {
                                    logStr = "normeto.libs.Update.UpdateSync.Process.downloadFiles():Error: failed to merge FilePieces for File of " + updateFile + " to File, stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                            }

                            //add the file or directory to the list of files to replace
                            if (fileList == null)
                                fileList = new List<RennoZa.File>();
                            // Directories are added here too, so the list mixes files and folders
                            // for updateApplication to create or delete.
                            fileList.Add(file);

                            pTracker.incrementAction();
                        }
                    }

                    // When every row was skipped by MD5, fileList stays null, so FileList becomes
                    // null while Success is still true.
                    wrap.FileList = fileList;
                    wrap.Success = true;
                }
            }

            #endregion

            #region replaceFiles

            //replaceFileMode: Install or Update
            public static void replaceFiles(NORMETOTaskData data)
            {
                // Routes the files by application kind. A windows Application that is GarteLix
                // goes to updateGarteLix, which loads the files into the database. The other
                // recognised Application and every Service go to updateApplication, which writes
                // the files into AppLoc.path. Any other kind fails. The sub-task gets the mode,
                // the app and FileList, no controls, and this errorTracker; this action succeeds
                // only if it does.
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                String logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                ProgressTracker pTracker = new ProgressTracker(ctrl, 1);
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                if (wrap.UpdateAppInfo == null)
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateAppInfo is null";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(wrap.FileList))
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: FileList is null or empty";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (error)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;
                    
                    // The mode is passed on unchanged; updateGarteLix does not read it, and
                    // updateApplication uses it to choose Install or Update.
                    if (wrap.UpdateAppInfo.WindowsApplicationTypeProp.Equals(RensaFen.WindowsApplicationType.Application))
                    {
                        if (wrap.UpdateAppInfo.ApplicationProp.Equals(RensaFen.Application.GarteLix))
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding/replacing GarteLix update files in DB";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                            // The sub-task gets null for controls, so its progress is not shown on
                            // this action's control.
                            Task.TaskData updaterTaskData = new Task.TaskData(updateGarteLix, taskCompleted, false, Task.TaskType.UpdateGarteLix, wrap.ReplaceFileModeProp,
                                wrap.UpdateAppInfo, wrap.FileList, null);
                            updaterTaskData.errorTracker = wrap.errorTracker;
                            Task task = new Task();
                            task.runTask(updaterTaskData, wrap.threadWrap);
                            if (!updaterTaskData.Success)
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateSync->Process->UpdateGarteLix failed for " + wrap.UpdateAppInfo.ToString() + ", stopping";
                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                                return;
                            }
                        }
                        else if (wrap.UpdateAppInfo.ApplicationProp.Equals(RensaFen.Application.QuickBooksOnline))
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding/replacing QuickBooksOnline application files";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                            Task.TaskData updaterTaskData = new Task.TaskData(updateApplication, taskCompleted, false, Task.TaskType.UpdateApplication, wrap.ReplaceFileModeProp,
                                wrap.UpdateAppInfo, wrap.FileList, null);
                            updaterTaskData.errorTracker = wrap.errorTracker;
                            Task task = new Task();
                            task.runTask(updaterTaskData, wrap.threadWrap);
                            if (!updaterTaskData.Success)
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateSync->Process->UpdateApplication failed for " + wrap.UpdateAppInfo.ToString() + ", stopping";
                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                                return;
                            }
                        }
                        else
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateAppInfo->ApplicationProp for WindowsApplicationType.Application is invalid for " + wrap.UpdateAppInfo.ToString() + ", stopping";
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            return;
                        }
                    }
                    else if (wrap.UpdateAppInfo.WindowsApplicationTypeProp.Equals(RensaFen.WindowsApplicationType.Service))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding/replacing service files";
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr);
                        Task.TaskData updaterTaskData = new Task.TaskData(updateApplication, taskCompleted, false, Task.TaskType.UpdateApplication, wrap.ReplaceFileModeProp,
                            wrap.UpdateAppInfo, wrap.FileList, null);
                        updaterTaskData.errorTracker = wrap.errorTracker;
                        Task task = new Task();
                        task.runTask(updaterTaskData, wrap.threadWrap);
                        if (!updaterTaskData.Success)
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateSync->Process->UpdateApplication failed for " + wrap.UpdateAppInfo.ToString() + ", stopping";
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            return;
                        }
                    }
                    else
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateAppInfo->WindowsApplicationTypeProp is invalid for " + wrap.UpdateAppInfo.ToString() + ", stopping";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }

                    // The single planned step completes only after the chosen sub-task succeeded.
                    pTracker.incrementAction();
                    wrap.Success = true;
                }
            }

            #endregion

            #region updateGarteLix

            /// <summary>
            /// Replaces GarteLix's program files stored through NORMETOAdmin rather than on disk.
            /// clearInsightFiles runs once first. Then each non-directory file's bytes, re-read
            /// from disk when not held in memory, are removed by name plus extension and uploaded
            /// again. updateInsightVersion runs after the last file. A file that cannot be read
            /// stops the action, with the earlier uploads already done and no version update.
            /// </summary>
            public static void updateGarteLix(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                String logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix(): starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // One step per list entry plus one for the final version update; for example 4
                // entries give a total of 5.
                ProgressTracker pTracker = new ProgressTracker(ctrl, ValneVo.getCount(wrap.FileList) + 1);
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(wrap.FileList))
                {
                    error = true;

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix():Error: FileList is null or empty";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (error)
                {
                    logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix():Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix(): uploading GarteLix update files to DB";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);
                    
                    // Runs once before the loop, so a stop partway leaves only the files uploaded
                    // up to that point.
                    NORMETOAdmin.Admin.clearInsightFiles();
                    for (int x = 0; x < wrap.FileList.Count; x++)
                    {
                        if (ThreadWrapper.cancelled(wrap.threadWrap))
                            return;

                        RennoZa.File file = wrap.FileList[x];

                        logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix(): uploading file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr);

                        if (!file.isDirectory.Value)
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix(): uploading file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);

                            // A file without bytes in memory is re-read with refresh. A missing
                            // file, or data still empty after the refresh, stops the action.
                            if (!NORMETOArray.NotNullOrEmpty(file.data))
                            {
                                bool found = false;
                                file.refresh(true, true, true, true, ref wrap.errorTracker, out found, false);
                                if (!found)
                                {
                                    logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix():Error: failed to refresh with data, file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                                if (!NORMETOArray.NotNullOrEmpty(file.data))
                                {
                                    logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix():Error: file->data is null or empty for file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                            }

                            // The key is name plus extension only; relative paths are not part of
                            // it.
                            NORMETOAdmin.Admin.removeInsightFile(file.name + file.extension);

                            NORMETOAdmin.Admin.uploadInsightFile(file.name + file.extension, file.data);
                            // Releases the bytes after each upload, so only one file's data is
                            // held at a time.
                            file.clearData();
                        }
                        else
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateGarteLix(): skipping directory->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                        }

                        pTracker.incrementAction();
                    }

                    // Runs after the loop, so the version is updated only when every entry was
                    // handled.
                    NORMETOAdmin.Admin.updateInsightVersion();
                    pTracker.incrementAction();

                    wrap.Success = true;
                }
            }

            #endregion

            #region updateGarteLixInternal

            //merges the internal update file pieces found in the application directory, unzips them and copies the contents over the application directory
            public static void updateGarteLixInternal(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                ProgressTracker pTracker = new ProgressTracker(ctrl, ValneVo.getCount(wrap.FileList));
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                if (error)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, ending";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    // Pieces are searched for in, and the unzipped contents copied into, the
                    // running application's own base directory.
                    string garteLixDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    string tempOutputPath;
                    bool criticalError = false;

                    // The work happens in updateGarteLixInternal2. Its out values drive the
                    // cleanup here: tempOutputPath is non-null only once the temp folder exists,
                    // and a set criticalError leaves the piece files in place.
                    updateGarteLixInternal2(wrap, garteLixDirectory, out tempOutputPath, out criticalError);

                    //clean up the temp output path
                    if (!string.IsNullOrEmpty(tempOutputPath))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting temporary files (1)";
                        NORMETOLog.printToLog(logStr);

                        // The temp folder is deleted whenever it was created, whether the update
                        // succeeded or not; the result of the delete is not used.
                        RennoZa.delete(tempOutputPath, false, 60000, ref wrap.errorTracker, wrap.threadWrap);
                    }

                    //clean up the update file pieces, but not if the error is critical
                    if (!criticalError)
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "deleting temporary files (2)";
                        NORMETOLog.printToLog(logStr);

                        List<RennoZa.File> fileFolderList = null;
                        // Deletes every cpmiu*.cpmfp piece of any version in the base directory
                        // after a non-critical run, including a run that found no pieces.
                        RennoZa.File.getListForPath(garteLixDirectory, defaultGarteLixInternalUpdateFileName + "*" + defaultUpdateFilePieceFileExtension, true, false, false, ref fileFolderList, ref wrap.errorTracker, wrap.threadWrap, false);
                        RennoZa.File.deleteList(fileFolderList, ref wrap.errorTracker, wrap.threadWrap);
                    }

                    // Success depends only on criticalError, so a run that found no pieces counts
                    // as a success.
                    wrap.Success = !criticalError;
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ending";
                    NORMETOLog.printToLog(logStr);
                }
            }

            /// <summary>
            /// Rebuilds cpmiu.zip from the pieces named for the running version; with VersionNumber
            /// 42 it picks cpmiu_vn42_fp1.cpmfp, cpmiu_vn42_fp2.cpmfp and so on. It merges them
            /// into the second temp folder, unzips beside the zip and copies the extracted items
            /// over garteLixDirectory. Each failure sets criticalError and returns, while finding
            /// no pieces returns with it false. tempOutputPath is set once the temp folder exists.
            /// </summary>
            public static void updateGarteLixInternal2(Task.TaskData data, string garteLixDirectory, out string tempOutputPath, out bool criticalError)
            {
                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);

                // Out values start at the no-failure state. Every early return after the temp
                // folder is made leaves tempOutputPath set so the caller can delete it.
                tempOutputPath = null;
                criticalError = false;

                //set up the base zip file for the merge
                logStr = null;
                bool found = false;
                // A RennoZa.File with no path serves as the merge target. Its name, extension and
                // directory flag are filled in below before the piece search receives it.
                RennoZa.File baseFile = new RennoZa.File(null, false, false, false, false, ref data.errorTracker, out found, false);
                // Failures are detected through ContainsFatalError on the shared tracker rather
                // than a return value, so a fatal entry left by an earlier step also ends this
                // method.
                if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to init RennoZa.File for non-existent zip file, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                baseFile.name = defaultGarteLixInternalUpdateFileName;
                baseFile.extension = defaultGarteLixInternalUpdateFileExtension;
                baseFile.isDirectory = false;

                //get the file pieces for the current version
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving FilePiece List of RALNEDOR internal update files";
                NORMETOLog.printToLog(logStr);
                // Only pieces whose names carry the running app's VersionNumber are collected.
                // Pieces for other versions stay on disk until the caller's cleanup deletes them.
                List<RennoZa.FilePiece> filePieceList = RennoZa.FilePiece.getListForPath(garteLixDirectory,
                    defaultGarteLixInternalUpdateFileName + //cpmiu
                        defaultUpdateFilePieceVersionNumberDelimiter + RensaFen.getAppInfo().VersionNumber.Value.ToString() + //_vn#
                        defaultUpdateFilePieceFilePieceDelimiter + "*" + //_fp
                        defaultUpdateFilePieceFileExtension, //.cpmfp
                    defaultUpdateFilePieceFilePieceDelimiter, //_fp
                    defaultUpdateFilePieceFileExtension, //.cpmfp
                    baseFile, ref data.errorTracker);
                if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get list of RennoZa.FilePiece, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }
                // Finding no pieces is not an error: the method returns with criticalError false
                // and before any temp folder is made.
                if (!ValneVo.NotNullOrEmpty<RennoZa.FilePiece>(filePieceList))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "filePieceList is empty, ending";
                    NORMETOLog.printToLog(logStr);
                    return;
                }

                //get total size of pieces
                long totalSize = 0;
                foreach (RennoZa.FilePiece filePiece in filePieceList)
                {
                    if (!filePiece.size.HasValue)
                        continue;

                    totalSize += filePiece.size.Value;
                }

                //setup temp path for piece merge
                string outputPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UpdateSync.defaultUpdateOuputDirectory2Name);
                // Uses the _2 temp folder, separate from the one updateApps uses, and deletes and
                // recreates it so the merge starts empty.
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "delete existing temp output folder";
                NORMETOLog.printToLog(logStr);
                if (!RennoZa.delete(outputPath, true, 60000, ref data.errorTracker, data.threadWrap))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete existing temp output folder, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "create new temp output folder";
                NORMETOLog.printToLog(logStr);
                if (!RennoZa.createDirectory(outputPath, true, 60000, ref data.errorTracker, data.threadWrap))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create temp output folder, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }
                // Set only after the folder exists, so the caller never deletes a folder this
                // method did not create.
                tempOutputPath = outputPath;

                //merge the pieces into the original zip file
                RennoZa.Task task = new RennoZa.Task();
                RennoZa.Task.TaskData taskData = new RennoZa.Task.TaskData(RennoZa.Task.merge, RennoZa.Task.taskCompleted, false, RennoZa.Task.TaskType.Merge,
                    false, tempOutputPath,
                    RennoZa.maxFilePieceSize, true, new List<RennoZa.File>(new[] { baseFile }), null);
                // The merge shares data.errorTracker, which is how the ContainsFatalError check
                // after runTask sees a failed merge.
                taskData.errorTracker = data.errorTracker;
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "merging RALNEDOR internal update file pieces into one file";
                NORMETOLog.printToLog(logStr);
                task.runTask(taskData);
                if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to merge file pieces into file, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                //refresh the file to check it was written correctly
                baseFile.refresh(true, true, true, false, ref data.errorTracker, out found, false);
                // found false after the refresh means the merged zip could not be found on disk.
                if (!found)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to refresh RennoZa.File for zip file where it exists, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                //create the folder variable for decompression
                string directoryFileName = Path.Combine(baseFile.path, baseFile.name);
                // Stands for the folder X\cpmiu when the zip is X\cpmiu.zip. unzip targets X
                // itself, and the refresh and initSubList below then read X\cpmiu.
                RennoZa.File directory = new RennoZa.File(directoryFileName, true, false, false, false, ref data.errorTracker, out found, false);
                if (data.errorTracker != null && data.errorTracker.ContainsFatalError)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to init RennoZa.File for non-existent directory, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }
                directory.path = baseFile.path;
                directory.name = baseFile.name;
                directory.isDirectory = true;

                //perform the decompression
                try
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "decrompressing merged RALNEDOR internal update file";
                    NORMETOLog.printToLog(logStr);

                    // unzip reports failure both through its return value and by throwing; both
                    // paths end the same way with criticalError set.
                    if (!Zip.unzip(baseFile.fullPath, directory.path, ref data.errorTracker))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to decompress zipFile(" + baseFile.fullPath + ") to directory(" + directory.fullPath + "), ending";
                        NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        criticalError = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to decompress zipFile(" + baseFile.fullPath + ") to directory(" + directory.fullPath + "), Exception: " + ex.Message + ", ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "checking decompressed RALNEDOR internal update file exists now";
                NORMETOLog.printToLog(logStr);
                if (!System.IO.File.Exists(baseFile.fullPath))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to decompress zipFile(" + baseFile.fullPath + ") to directory(" + directory.fullPath + "), ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                //refresh the directory to validate and retrieve a sub file list
                directory.refresh(true, true, true, false, ref data.errorTracker, out found, false);
                // The extracted folder must exist and be a directory, and it must not be empty;
                // each of these checks is critical.
                if (!found)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to refresh RennoZa.File for unzipped directory, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                if (!directory.isDirectory.HasValue || !directory.isDirectory.Value)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + directory.fullPath + " is not a directory, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                // initSubList fills subList with the extracted items, which are the entries copied
                // below.
                if (!directory.initSubList(ref data.errorTracker, data.threadWrap))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve sub RennoZa.File list for unzipped directory, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }
                // An empty extracted folder is critical, so the piece files are kept.
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(directory.subList))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: directory at " + directory.fullPath + " is empty, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                //copy over the files and folders
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "copy copying files and folders from temp directory to main directory";
                NORMETOLog.printToLog(logStr);
                // The items inside the extracted folder are copied into the application directory,
                // not the folder itself.
                if (!RennoZa.File.copyList(directory.subList, garteLixDirectory, ref data.errorTracker, data.threadWrap))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed copy files/directories from directory.subList, ending";
                    NORMETOErrorTracker.addStr(ref data.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    criticalError = true;
                    return;
                }

                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ending";
                NORMETOLog.printToLog(logStr);
            }

            #endregion

            #region crystalInternalupdate_postBuild_fileRename

            /// <summary>
            /// Keeps only the newest set of .cpmfp pieces in the base directory and renames them to
            /// the current version number. The number is read as the text between _vn and _fp.
            /// Pieces without both delimiters, with nothing between them, or with a value that is
            /// not a number or is below 1 are deleted. When several numbers are present, every
            /// piece below the highest is deleted. If the highest differs from
            /// garteLixVersionNumber, each remaining piece is copied to a name with the current
            /// number and the original deleted.
            /// </summary>
            public static void gartelixInternalupdate_postBuild_fileRename(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                string errorStr = null;

                //get all file pieces from the base directory
                List<RennoZa.File> fileList = null;
                // Matches pieces of any base name, not only cpmiu pieces.
                string searchStr = "*" + defaultUpdateFilePieceFileExtension;
                RennoZa.File.getListForPath(AppDomain.CurrentDomain.BaseDirectory, searchStr, true, true, false, ref fileList, ref wrap.errorTracker, wrap.threadWrap, false);
                // A fatal entry on the tracker ends the action; an empty list just returns.
                if ((wrap.errorTracker != null) && wrap.errorTracker.ContainsFatalError)
                {
                    errorStr = "normeto.libs.Update.UpdateSync.Process.gartelixInternalupdate_postBuild_fileRename():Error: failed to get list of matching files";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return;
                }
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileList))
                    return;

                //collect the version numbers of the pieces, deleting pieces with invalid names
                List<int> versionNumList = null;
                // Walks backwards so RemoveAt on the current index leaves the lower, unvisited
                // indexes in place. Every invalid name is both dropped from the list and deleted
                // from disk.
                for (int x = fileList.Count - 1; x >= 0; x--)
                {
                    RennoZa.File fileTemp = fileList[x];
                    try
                    {
                        string fileName = fileTemp.name;
                        int indexOfVersionNumRelative = fileName.IndexOf(defaultUpdateFilePieceVersionNumberDelimiter);
                        if (indexOfVersionNumRelative < 0)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        int indexOfFilePiece = fileName.IndexOf(defaultUpdateFilePieceFilePieceDelimiter);
                        if (indexOfFilePiece < 0)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        // The +3 skips the three characters of _vn. In cpmiu_vn41_fp2, _vn starts
                        // at 5, so the number starts at 8, and _fp at 10 gives a length of 2 and
                        // the text 41. Changing the delimiter's length requires changing this
                        // offset.
                        int versionNumAbsolute = indexOfVersionNumRelative + 3;
                        // Catches an empty number, as in cpmiu_vn_fp1 where both positions are 8,
                        // and an _fp that comes before _vn.
                        if (versionNumAbsolute >= indexOfFilePiece)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }
                        int versionNumLength = indexOfFilePiece - versionNumAbsolute;

                        string versionNumStr = fileName.Substring(versionNumAbsolute, versionNumLength);
                        int versionNum = 0;
                        if (!int.TryParse(versionNumStr, out versionNum))
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        // Zero and negative numbers count as invalid, so only versions from 1 up
                        // are kept.
                        if (versionNum < 1)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        // Collects one number per valid piece into a sorted list, so its last
                        // entry is the highest version.
                        ValneVo.InsertIntoSortedList<int>(ref versionNumList, versionNum, NORMETOInt.CompareNormal());
                    }
                    catch (Exception ex)
                    {
                        // Any exception while parsing also removes and deletes the file; a second
                        // exception there is ignored.
                        try
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                        }
                        catch (Exception ex2) { }
                    }
                }

                // Nothing is renamed when no valid piece or number remains.
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileList) || !ValneVo.NotNullOrEmpty<int>(versionNumList))
                    return;

                //find max versionNum and remove files below it
                int versionNumMax = versionNumList[versionNumList.Count - 1];

                // The second pass re-parses each name and deletes every piece whose number is not
                // the highest. It is skipped when only one number was collected.
                if (ValneVo.getCount(versionNumList) > 1)
                {
                    for (int x = fileList.Count - 1; x >= 0; x--)
                    {
                        RennoZa.File fileTemp = fileList[x];
                        try
                        {
                            string fileName = fileTemp.name;
                            int indexOfVersionNumRelative = fileName.IndexOf(defaultUpdateFilePieceVersionNumberDelimiter);
                            if (indexOfVersionNumRelative < 0)
                            {
                                ValneVo.RemoveAt(fileList, x);
                                RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                                continue;
                            }

                            int indexOfFilePiece = fileName.IndexOf(defaultUpdateFilePieceFilePieceDelimiter);
                            if (indexOfFilePiece < 0)
                            {
                                ValneVo.RemoveAt(fileList, x);
                                RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                                continue;
                            }

                            int versionNumAbsolute = indexOfVersionNumRelative + 3;
                            if (versionNumAbsolute >= indexOfFilePiece)
                            {
                                ValneVo.RemoveAt(fileList, x);
                                RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                                continue;
                            }
                            int versionNumLength = indexOfFilePiece - versionNumAbsolute;

                            string versionNumStr = fileName.Substring(versionNumAbsolute, versionNumLength);
                            int versionNum = 0;
                            if (!int.TryParse(versionNumStr, out versionNum))
                            {
                                ValneVo.RemoveAt(fileList, x);
                                RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                                continue;
                            }

                            // Pieces at the highest number are kept; every other valid piece falls
                            // through to the delete below.
                            if (versionNum == versionNumMax)
                                continue;

                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                ValneVo.RemoveAt(fileList, x);
                                RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            }
                            catch (Exception ex2) { }
                        }
                    }
                }

                // No renaming is needed when the newest pieces already carry
                // garteLixVersionNumber.
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(fileList) || versionNumMax == RensaFen.garteLixVersionNumber)
                    return;
                for (int x = fileList.Count - 1; x >= 0; x--)
                {
                    RennoZa.File fileTemp = fileList[x];
                    try
                    {
                        //rename the version number of each remaining file to the current version
                        string fileName = fileTemp.name;
                        int indexOfVersionNumRelative = fileName.IndexOf(defaultUpdateFilePieceVersionNumberDelimiter);
                        if (indexOfVersionNumRelative < 0)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        int indexOfFilePiece = fileName.IndexOf(defaultUpdateFilePieceFilePieceDelimiter);
                        if (indexOfFilePiece < 0)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }

                        int versionNumAbsolute = indexOfVersionNumRelative + 3;
                        if (versionNumAbsolute >= indexOfFilePiece)
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                            continue;
                        }
                        int versionNumLength = indexOfFilePiece - versionNumAbsolute;

                        string versionNumStr = fileName.Substring(versionNumAbsolute, versionNumLength);
                        int versionNum = 0;
                        int.TryParse(versionNumStr, out versionNum);

                        // Replaces the number text with the current version: cpmiu_vn41_fp2 with a
                        // current number of 43 becomes cpmiu_vn43_fp2.
                        fileName = fileName.Remove(versionNumAbsolute, versionNumLength);
                        fileName = fileName.Insert(versionNumAbsolute, RensaFen.garteLixVersionNumber.ToString());

                        // The new name is placed in the same folder with the original extension,
                        // and the original is deleted afterwards.
                        RennoZa.copyFile(fileTemp.fullPath,
                            Path.Combine(fileTemp.path, fileName + fileTemp.extension),
                            true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                        RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            ValneVo.RemoveAt(fileList, x);
                            RennoZa.delete(fileTemp.fullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                        }
                        catch (Exception ex2) { }
                    }
                }
            }
            #endregion

            #region updateUpdaterService

            /// <summary>
            /// Installs the updater service from a deployment zip in the base directory. It tries
            /// two zip names, and if neither is there it ends with Success and does nothing.
            /// Otherwise it inserts incomplete web and local history and gathers the INI files. It
            /// then unzips into the third temp folder, creates the install folders on the base
            /// drive and uninstalls any existing service. Finally it copies the service files in
            /// Install mode plus the INI files, installs, starts, cleans up and marks both
            /// histories complete.
            /// </summary>
            public static void updateUpdaterService(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                string logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // Progress uses the FileList count, though this action works from the deployment
                // zip; its messages are added as log lines.
                ProgressTracker pTracker = new ProgressTracker(ctrl, ValneVo.getCount(wrap.FileList));
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                bool error = false;
                if (error)
                {
                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    //local vars
                    bool error_local = false;
                    // Filled by the uninstall call; tested the same way as in updateApps.
                    System.Nullable<bool> existingServiceInstalled = null;
                    StringBuilder sb = null;

                    //get the embedded deployment zip file and make sure it exists
                    string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                    // The first name is tried before ralnedorDeploymentFileName2, and the later
                    // unzip and zip delete use whichever path is current.
                    string deploymentFileFullPath = Path.Combine(baseDirectory, RensaFen.ralnedorDeploymentFileName);

                    // The code moves on to the second name when error_local is false after the
                    // first constructor call.
                    RennoZa.File zipFile = new RennoZa.File(deploymentFileFullPath, true, true, false, false, ref wrap.errorTracker, out error_local, false);
                    if (!error_local)
                    {
                        deploymentFileFullPath = Path.Combine(baseDirectory, RensaFen.ralnedorDeploymentFileName2);
                        zipFile = new RennoZa.File(deploymentFileFullPath, true, true, true, false, ref wrap.errorTracker, out error_local, false);
                    }
                    // When error_local is false after both attempts, or the zip is null or has no
                    // size, the action reports Success without installing anything.
                    if (!error_local
                        || zipFile == null || !zipFile.size.HasValue)
                    {
                        wrap.Success = true;
                        return;
                    }

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): inserting new UpdateWebHistory";
                    NORMETOLog.printToLog(logStr);
                    pTracker.addLog(logStr);

                    //save web history
                    UpdateWebHistory updateWebHistory = new UpdateWebHistory();
                    // Web history is inserted first with complete false; the local row below links
                    // to it by table number and id. If either insert fails, the action stops
                    // before the service is touched.
                    updateWebHistory.gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                    updateWebHistory.computerName = NORMETOAdmin.getHostName(false);
                    updateWebHistory.appType = RensaFen.Application.UpdaterService;
                    updateWebHistory.version = RensaFen.updaterServiceVersion;
                    updateWebHistory.versionNumber = RensaFen.updaterServiceVersionNumber;
                    updateWebHistory.actionType = UpdateWebHistory.ActionType.Update;
                    updateWebHistory.complete = false;

                    //stop the update if the history cannot be saved
                    if (!updateWebHistory.sqlInsert<UpdateWebHistory>())
                    {
                        sb = new StringBuilder();
                        sb.Append("normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to insert ").Append(updateWebHistory.ToString());
                        logStr = sb.ToString();
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): inserting UpdateLocalHistory";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    UpdateLocalHistory updateLocalHistory = new UpdateLocalHistory();
                    updateLocalHistory.computerName = NORMETOAdmin.getHostName(false);
                    updateLocalHistory.webTableNumber = updateWebHistory.sourceTableNumber;
                    updateLocalHistory.webId = updateWebHistory.id.Value;
                    updateLocalHistory.appType = RensaFen.Application.UpdaterService;
                    updateLocalHistory.version = RensaFen.updaterServiceVersion;
                    updateLocalHistory.versionNumber = RensaFen.updaterServiceVersionNumber;
                    updateLocalHistory.actionType = UpdateWebHistory.ActionType.Update;
                    updateLocalHistory.complete = false;

                    //stop the update if the history cannot be saved
                    if (!updateLocalHistory.sqlInsert<UpdateLocalHistory>())
                    {
                        sb = new StringBuilder();
                        sb.Append("normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to insert ").Append(updateLocalHistory.ToString());
                        logStr = sb.ToString();
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        return;
                    }

                    //retrieve the INI files from this machine
                    RennoZa.File insightIniFile = null;
                    RennoZa.File dbinfoIniFile = null;

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): retrieving INI file(s) from machine";
                    NORMETOLog.printToLog(logStr);
                    pTracker.addLog(logStr);
                    // INI files found on the machine by getIniFiles take priority over the bundled
                    // copies.
                    RennoZa.Task.TaskData ralnedorTaskData = new RennoZa.Task.TaskData(RennoZa.Task.getIniFiles, RennoZa.Task.taskCompleted, false, RennoZa.Task.TaskType.GetIniFiles,
                        wrap.ctrlList);
                    RennoZa.Task task2 = new RennoZa.Task();
                    task2.runTask(ralnedorTaskData, wrap.threadWrap);
                    if (ralnedorTaskData.Success)
                    {
                        insightIniFile = ralnedorTaskData.InsightIniFile;
                        dbinfoIniFile = ralnedorTaskData.DbinfoIniFile;
                    }
                    else
                    {
                        // When getIniFiles fails, its message is copied in with the flag false and
                        // a warning is logged, and the run goes on to the fallbacks.
                        if (ralnedorTaskData.errorTracker != null && !string.IsNullOrEmpty(ralnedorTaskData.errorTracker.ErrorMsg))
                            wrap.errorTracker.addStr(ralnedorTaskData.errorTracker.ErrorMsg, false);

                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Warning: failed to find INI file(s), will attempt to use standard insight.ini file included in embedded deployment zip file";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkGoldenrod);
                    }

                    //fall back to the INI files in the base directory
                    if (insightIniFile == null)
                    {
                        // Second source: INI files next to this program. The missing-file messages
                        // are logged when error_local is false, but the found objects are assigned
                        // whatever the outcome.
                        string insightIniFullPath = Path.Combine(baseDirectory, RensaFen.insightIniFileName);
                        RennoZa.File insightIniFile2 = new RennoZa.File(insightIniFullPath, true, true, false, false, ref wrap.errorTracker, out error_local, false);
                        if (!error_local)
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): failed to find insight INI file (" + RensaFen.insightIniFileName + ") at " + insightIniFullPath + " after unzipping" + deploymentFileFullPath;
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }

                        string dbInfoIniFullPath = Path.Combine(baseDirectory, RensaFen.dbinfoIniFileName);
                        RennoZa.File dbinfoIniFile2 = new RennoZa.File(dbInfoIniFullPath, true, true, false, false, ref wrap.errorTracker, out error_local, false);
                        if (!error_local)
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to find dbinfo INI file (" + RensaFen.dbinfoIniFileName + ") at " + dbInfoIniFullPath + " after unzipping" + deploymentFileFullPath;
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }

                        insightIniFile = insightIniFile2;
                        dbinfoIniFile = dbinfoIniFile2;
                    }

                    //setup temp path for unzip install
                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): retrieving best temp output path";
                    NORMETOLog.printToLog(logStr);
                    pTracker.addLog(logStr);

                    string autoOutputPathFull = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UpdateSync.defaultUpdateOuputDirectory3Name);

                    // From here on, every failure also marks both history rows through
                    // updateApps_Failed before returning.
                    if (!RennoZa.delete(autoOutputPathFull, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to delete existing temp output folder";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }
                    else if (!RennoZa.createDirectory(autoOutputPathFull, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to create temp output folder";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    string tempOutputPath = autoOutputPathFull;

                    //unzip deployment files
                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): copying and unzipping embedded deployment zip";
                    NORMETOLog.printToLog(logStr);
                    pTracker.addLog(logStr);
                    // The deployment zip is unpacked into the freshly emptied _3 temp folder.
                    if (!Zip.unzip(deploymentFileFullPath, tempOutputPath, ref wrap.errorTracker))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to unzip deployment zip file";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //format the file paths - deployment dir and update service files within
                    string deploymentDirStr = Path.Combine(tempOutputPath, RensaFen.ralnedorDeploymentDirectoryName);
                    // On the false branch of error_local the log reports the deployment directory
                    // as not found and the run ends.
                    RennoZa.File deploymentDir = new RennoZa.File(deploymentDirStr, true, true, true, false, ref wrap.errorTracker, out error_local, false);

                    if (!error_local)
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed find deployment directory (" + RensaFen.ralnedorDeploymentDirectoryName + ") at " + deploymentDirStr + " after unzipping" + deploymentFileFullPath;
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    string servicePathStr = Path.Combine(deploymentDirStr, RensaFen.updaterServiceInstallDirectoryName);
                    if (!error_local)
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed find UpdaterService install directory (" + RensaFen.updaterServiceInstallDirectoryName + ") at " + servicePathStr + " after unzipping" + deploymentFileFullPath;
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    List<RennoZa.File> fileFolderList = null;
                    // The listed entries become the file list that replaceFiles copies into the
                    // install folder in Install mode.
                    RennoZa.File.getListForPath(servicePathStr, null, false, false, false, ref fileFolderList, ref wrap.errorTracker, wrap.threadWrap, false);
                    if (!ValneVo.NotNullOrEmpty(fileFolderList))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed find files in UpdaterService install directory at " + servicePathStr + " after unzipping" + deploymentFileFullPath;
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //if the INI files are still missing, use the backup ones from the deployment zip file
                    if (insightIniFile == null)
                    {
                        // Third source: the INI files inside the unpacked deployment directory.
                        // Here a missing file ends the run instead of only being logged.
                        string insightIniFullPath = Path.Combine(deploymentDirStr, RensaFen.insightIniFileName);
                        RennoZa.File insightIniFile2 = new RennoZa.File(insightIniFullPath, true, true, true, false, ref wrap.errorTracker, out error_local, false);
                        if (!error_local)
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to find backup insight INI file (" + RensaFen.insightIniFileName + ") at " + insightIniFullPath + " after unzipping" + deploymentFileFullPath;
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                            return;
                        }

                        string dbInfoIniFullPath = Path.Combine(deploymentDirStr, RensaFen.dbinfoIniFileName);
                        RennoZa.File dbinfoIniFile2 = new RennoZa.File(dbInfoIniFullPath, true, true, true, false, ref wrap.errorTracker, out error_local, false);
                        if (!error_local)
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to find backup dbinfo INI file (" + RensaFen.dbinfoIniFileName + ") at " + dbInfoIniFullPath + " after unzipping" + deploymentFileFullPath;
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                            return;
                        }

                        if (insightIniFile == null)
                        {
                            insightIniFile = insightIniFile2;
                            dbinfoIniFile = dbinfoIniFile2;
                        }
                    }
                    if (insightIniFile == null)
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to find any INI Files";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): creating service install paths";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    string serviceInstallPath = null;
                    string serviceInstallFullPath = null;

                    try
                    {
                        // The install folders go on the root of the drive holding the base
                        // directory, for example D:\ when running from D:\Apps. When no root is
                        // found, C: is used instead.
                        string basePathStr = Path.GetPathRoot(baseDirectory);

                        if (!string.IsNullOrEmpty(basePathStr))
                        {
                            serviceInstallPath = Path.Combine(basePathStr, RensaFen.serviceInstallPath1);
                            serviceInstallFullPath = Path.Combine(basePathStr, RensaFen.serviceInstallFullPath);
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    if (string.IsNullOrEmpty(serviceInstallFullPath)) //backup if the path is still empty
                    {
                        serviceInstallPath = Path.Combine("C:", RensaFen.serviceInstallPath1);
                        serviceInstallFullPath = Path.Combine("C:", RensaFen.serviceInstallFullPath);
                    }

                    string updaterServiceInstallPath = Path.Combine(serviceInstallFullPath, RensaFen.updaterServiceInstallDirectoryName);
                    // The install path and the full install path are created in turn. The
                    // service's own folder inside them is created only when no AppLoc exists.
                    if (!RennoZa.createDirectory(serviceInstallPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to create service install path (" + serviceInstallPath + ")";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }
                    if (!RennoZa.createDirectory(serviceInstallFullPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to create service install path (" + serviceInstallFullPath + ")";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //prepare for install
                    UpdateApplicationInfo updaterInfo = UpdateApplicationInfo.UpdaterServiceUpdateAppInfo();
                    // Without a recorded location for the service, one is built for the new
                    // folder, which is created first. A recorded AppLoc keeps its own path.
                    if (updaterInfo.AppLoc == null)
                    {
                        if (!RennoZa.createDirectory(updaterServiceInstallPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to create UpdaterService install path (" + updaterServiceInstallPath + ")";
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                            return;
                        }

                        updaterInfo.AppLoc = new ApplicationLocation();
                        updaterInfo.AppLoc.path = updaterServiceInstallPath;
                        updaterInfo.AppLoc.exeFileName = RensaFen.updaterServiceExeFileName;
                        updaterInfo.AppLoc.exeFileExtension = ".exe";
                    }

                    //uninstall service, if it exists, so all files can be copied correctly
                    string installerLogFilePath = Path.Combine(tempOutputPath, UpdateSync.defaultInstallerLogFileName);
                    // The uninstaller writes its log into the temp folder. As in updateApps,
                    // failure is tolerated only when existingServiceInstalled comes back false.
                    bool success = updaterInfo.uninstall(installerLogFilePath, ref wrap.errorTracker, out existingServiceInstalled);
                    if (!success && (!existingServiceInstalled.HasValue || existingServiceInstalled.Value))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to uninstall existing Hl7LocalService on this machine";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //copy service files to the install folder
                    Task task = new Task();
                    // Install mode copies the whole listed set with copyList. This sub-task runs
                    // without a thread wrapper and with its own errorTracker.
                    Task.TaskData updater_taskData = new Task.TaskData(replaceFiles, taskCompleted, false, Task.TaskType.ReplaceFiles, Task.ReplaceFileMode.Install, updaterInfo, fileFolderList, wrap.ctrlList);
                    task.runTask(updater_taskData);
                    // On failure the sub-task's own message is copied in, since it did not share
                    // this wrapper's tracker.
                    if (!updater_taskData.Success)
                    {
                        if ((updater_taskData.errorTracker != null) && !string.IsNullOrEmpty(updater_taskData.errorTracker.ErrorMsg))
                            wrap.errorTracker.addStr(updater_taskData.errorTracker.ErrorMsg, false);

                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to copy files to install folder for UpdaterService";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //copy INI files to the install folder
                    if (!UpdateSync.copyIniFiles(updaterInfo.AppLoc.path, insightIniFile, dbinfoIniFile, wrap))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to copy INI files to UpdaterService install directory";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //install service
                    if (!updaterInfo.install(ref wrap.errorTracker))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to install the UpdaterService";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }
                    else
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): successfully installed the UpdaterService";
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr);
                    }

                    //start service
                    if (!updaterInfo.start(ref wrap.errorTracker))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to start the UpdaterService";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }
                    else
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): successfully started the UpdaterService";
                        pTracker.addLog(logStr);
                        NORMETOLog.printToLog(logStr);
                    }

                    //cleanup
                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): deleting temp output path";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    // error_local from this constructor gates both cleanup steps below. When it
                    // comes back false, neither the temp folder nor the deployment zip is deleted.
                    RennoZa.File temp = new RennoZa.File(tempOutputPath, true, true, false, false, ref wrap.errorTracker, out error_local, false);
                    if (error_local)
                    {
                        if (temp.delete(ref wrap.errorTracker, wrap.threadWrap))
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): successfully deleted temp output path (" + tempOutputPath + ")";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                        }
                        else
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Warning: failed to delete temp output path (" + tempOutputPath + ")";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkGoldenrod);
                        }
                    }

                    logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): deleting deployment zip file";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    if (error_local)
                    {
                        if (zipFile.delete(ref wrap.errorTracker, wrap.threadWrap))
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): successfully deleted deployment zip file (" + zipFile.fullPath + ")";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                        }
                        else
                        {
                            logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Warning: failed to delete deployment zip file (" + zipFile.fullPath + ")";
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr, Color.DarkGoldenrod);
                            UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        }
                    }

                    // Local history is marked complete before web history, in the same order as
                    // updateApps.
                    NORMETOLog.printToLog("normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): updating UpdateLocalHistory (complete=true)");
                    updateLocalHistory.complete = true;
                    if (!updateLocalHistory.sqlUpdate<UpdateLocalHistory>(false))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to update " + updateLocalHistory.ToString() + " (complete=true) for " + updaterInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    //update webhistory entry
                    NORMETOLog.printToLog("normeto.libs.Update.UpdateSync.Process.updateUpdaterService(): updating UpdateWebHistory (complete=true)");
                    updateWebHistory.complete = true;
                    if (!updateWebHistory.sqlUpdate<UpdateWebHistory>(false))
                    {
                        logStr = "normeto.libs.Update.UpdateSync.Process.updateUpdaterService():Error: failed to update " + updateWebHistory.ToString() + " (complete=true) for " + updaterInfo.UpdateInfoProp.ToString() + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                        UpdateWebHistory.updateApps_Failed(true, updateWebHistory, updateLocalHistory, wrap.errorTracker);
                        return;
                    }

                    // Reached only after both history rows were marked complete.
                    wrap.Success = true;
                }
            }

            #endregion

            #region updateApplication

            /// <summary>
            /// Writes the listed files into UpdateAppInfo.AppLoc.path. In Update mode each file's
            /// originalObj UpdateFile supplies its relative path and its Add or Delete action:
            /// missing folders are created, existing folders deleted, and files copied over or
            /// deleted, with the retry count and a 600000 ms timeout. Every destination is first
            /// checked to lie inside the app folder. Install mode copies the whole list with
            /// copyList. The first failure stops; Success is set only after every entry.
            /// </summary>
            public static void updateApplication(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                String logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(logStr);
                if (ThreadWrapper.cancelled(wrap.threadWrap))
                    return;

                LoadingProgressCtrl ctrl = null;
                if (ValneVo.NotNullOrEmpty(wrap.ctrlList))
                {
                    foreach (object ctrlObj in wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        ctrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }
                // One step per list entry, counted only in Update mode.
                ProgressTracker pTracker = new ProgressTracker(ctrl, ValneVo.getCount(wrap.FileList));
                if (ctrl != null)
                    ctrl.initFromProgressTracker(pTracker, wrap.threadWrap);
                pTracker.addLog(logStr);

                //wrap parameter validation
                bool error = false;
                // The app, its AppLoc and a non-empty list are all required, and every missing one
                // is reported before deciding.
                if (wrap.UpdateAppInfo == null)
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateAppInfo is null";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else if (wrap.UpdateAppInfo.AppLoc == null)
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: UpdateAppInfo->AppLoc is null";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (!ValneVo.NotNullOrEmpty<RennoZa.File>(wrap.FileList))
                {
                    error = true;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: FileList is null or empty";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                if (error)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(wrap.threadWrap))
                        return;

                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "replacing " + wrap.FileList.Count.ToString() + " file(s)/folder(s)";
                    pTracker.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    // Update applies per-file actions; Install copies everything; any other mode
                    // value writes nothing and still reaches Success.
                    if (wrap.ReplaceFileModeProp.Equals(Task.ReplaceFileMode.Update))
                    {
                        string destPathRootFinal = wrap.UpdateAppInfo.AppLoc.path;
                        try
                        {
                            RennoZa.createDirectory(destPathRootFinal, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                        }
                        catch (Exception ex)
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create directory at destPath (" + destPathRootFinal + ")" + VelteRix.NORMETO_System_Exception.printMessage(ex, false);
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            return;
                        }

                        // Entries are applied in list order, so a folder must come before the
                        // files inside it unless addRelativePath creates it first.
                        for (int x = 0; x < wrap.FileList.Count; x++)
                        {
                            if (ThreadWrapper.cancelled(wrap.threadWrap))
                                return;

                            RennoZa.File file = wrap.FileList[x];

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "replacing existing with file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                            pTracker.addLog(logStr);
                            NORMETOLog.printToLog(logStr);

                            //the UpdateFile the file was created from is kept as its original object
                            if ((file.originalObj == null) || !(file.originalObj is UpdateFile))
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: File[]->originalObj is null or not UpdateFile, for file->fullPath: " + file.fullPath + ", " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                                return;
                            }

                            // The UpdateFile supplies the relative path and the Add or Delete
                            // action; the RennoZa.File supplies the name, extension, directory
                            // flag and source path.
                            UpdateFile updateFile = (UpdateFile)file.originalObj;

                            string destPath = wrap.UpdateAppInfo.AppLoc.path;

                            {
                                // The path checked here is built from the same parts as destPath
                                // below, so the test covers the exact target before any folder is
                                // created.
                                string checkPath = destPath;
                                if (!string.IsNullOrEmpty(updateFile.relativePath))
                                    checkPath = Path.Combine(checkPath, updateFile.relativePath);
                                if (file.isDirectory.Value)
                                    checkPath = Path.Combine(checkPath, file.name);
                                else
                                    checkPath = Path.Combine(checkPath, file.name + file.extension);

                                // Example: with the app at C:\App, a relative path of ..\Other
                                // resolves to C:\Other, fails the prefix test and stops the run
                                // before anything is written.
                                if (!isPathInside(wrap.UpdateAppInfo.AppLoc.path, checkPath))
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: destination path (" + checkPath + ") is outside of the application folder (" + wrap.UpdateAppInfo.AppLoc.path + "), File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                            }

                            if (!string.IsNullOrEmpty(updateFile.relativePath))
                            {
                                // Creates the relative folders under the app folder, then moves
                                // destPath into them.
                                if (!RennoZa.addRelativePath(destPath, updateFile.relativePath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create relative path";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }
                                destPath = Path.Combine(destPath, updateFile.relativePath);
                            }

                            if (file.isDirectory.Value)
                            {
                                destPath = Path.Combine(destPath, file.name);

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding/deleting directory, path: " + destPath + ", File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                                pTracker.addLog(logStr);
                                NORMETOLog.printToLog(logStr);

                                bool destExists = false;
                                try
                                {
                                    destExists = Directory.Exists(destPath);
                                }
                                catch (Exception ex)
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if destPath with directory (" + destPath + ") exists, File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", Exception: " + ex.Message + ", stopping";
                                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    return;
                                }

                                // Add creates a folder only when it is missing, and Delete removes
                                // it only when it is present. Any other combination, such as Add
                                // on an existing folder, does nothing.
                                if (updateFile.actionType.Equals(UpdateFile.ActionType.Add)
                                    && !destExists)
                                {
                                    try
                                    {
                                        RennoZa.createDirectory(destPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap);
                                    }
                                    catch (Exception ex)
                                    {
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create directory at destPath (" + destPath + "), File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + "Exception: " + ex.Message + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }
                                }
                                else if (updateFile.actionType.Equals(UpdateFile.ActionType.Delete)
                                    && destExists)
                                {
                                    try
                                    {
                                        //302523
                                        RennoZa.delete(destPath, new int?(updateService_copyOrDeleteFile_retryCount), true, 600000, ref wrap.errorTracker, wrap.threadWrap);
                                    }
                                    catch (Exception ex)
                                    {
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete directory at destPath (" + destPath + "), File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", Exception: " + ex.Message + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                destPath = Path.Combine(destPath, file.name + file.extension);

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "adding/deleting file, path: " + destPath + ", File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString();
                                pTracker.addLog(logStr);
                                NORMETOLog.printToLog(logStr);

                                // For files, Add copies over whatever is at the destination, while
                                // Delete first checks that the file exists.
                                if (updateFile.actionType.Equals(UpdateFile.ActionType.Add))
                                {
                                    //302523
                                    //inject retry count variable for special handling of this case
                                    if (!RennoZa.copyFile(file.fullPath, destPath, new int?(updateService_copyOrDeleteFile_retryCount), true, 600000, ref wrap.errorTracker, wrap.threadWrap))
                                    {
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to copy file to destPath: " + destPath + ", File: " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }
                                }
                                else if (updateFile.actionType.Equals(UpdateFile.ActionType.Delete))
                                {
                                    // The existence check is separate from the delete, so a file
                                    // that is already gone counts as handled.
                                    bool destExists = false;
                                    try
                                    {
                                        destExists = System.IO.File.Exists(destPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file exists at destPath: " + destPath + ", File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", Exception: " + ex.Message + ", stopping";
                                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                        return;
                                    }

                                    if (destExists)
                                    {
                                        try
                                        {
                                            //302523
                                            //inject retry count variable for special handling of this case
                                            RennoZa.delete(destPath, new int?(updateService_copyOrDeleteFile_retryCount), true, 600000, ref wrap.errorTracker, wrap.threadWrap);
                                        }
                                        catch (Exception ex)
                                        {
                                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete file at destPath: " + destPath + ", File " + (x + 1).ToString() + " of " + wrap.FileList.Count.ToString() + ", Exception: " + ex.Message + ", stopping";
                                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                                            return;
                                        }
                                    }
                                }
                            }

                            // Counted only after the entry was fully applied.
                            pTracker.incrementAction();
                        }
                    }
                    else if (wrap.ReplaceFileModeProp.Equals(Task.ReplaceFileMode.Install))
                    {
                        // Install copies every entry in one call into the app folder, with no
                        // per-file action or path check.
                        string destPathRootFinal = wrap.UpdateAppInfo.AppLoc.path;
                        if (!RennoZa.File.copyList(wrap.FileList, destPathRootFinal, ref wrap.errorTracker, wrap.threadWrap))
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to copy files and folders to destPath: " + destPathRootFinal;
                            NORMETOErrorTracker.addStr(ref wrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                            return;
                        }
                    }

                    wrap.Success = true;
                }
            }

            #endregion

            #region isPathInside

            /// <summary>
            /// Tests whether path resolves to a location below basePath. Both go through
            /// Path.GetFullPath, so .. segments are resolved first, and the comparison ignores
            /// case. With base C:\App, C:\App\bin\a.dll passes, while C:\AppData\a.dll and C:\App
            /// itself fail. An exception while resolving either path returns false.
            /// </summary>
            private static bool isPathInside(string basePath, string path)
            {
                try
                {
                    // An empty base stands for the current directory. Trimming separators and
                    // adding exactly one means C:\App and C:\App\ both become C:\App\, which stops
                    // sibling folders with the same prefix from matching.
                    string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string full = Path.GetFullPath(path);
                    return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            #endregion

            #region taskCompleted

            /// <summary>
            /// Runs when each task finishes. It calls UpdaterLoad1 if a caller set one, then
            /// restarts the hourly timer only when the data's UpdateSync is the singleton.
            /// UpdateSync.updateApps passes itself, so its finished run starts the timer that
            /// updateAppsTimer_Elapsed had stopped. Reading UpdateSyncProp here creates the
            /// singleton if it does not exist yet.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData))
                    throw new Exception();
                Task.TaskData wrap = (Task.TaskData)data;

                // The callback runs before the timer restart, on the thread that completed the
                // task.
                if (wrap.UpdaterLoad1 != null)
                    wrap.UpdaterLoad1(wrap);

                //if this is the singleton UpdateSync, restart its update timer
                if (wrap.UpdateSyncProp != null && (wrap.UpdateSyncProp == UpdateSyncProp))
                    wrap.UpdateSyncProp.startUpdateAppsTimer();
            }

            #endregion
        }
    }
}
