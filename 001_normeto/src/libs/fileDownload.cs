/*
 * Downloads named files from a fixed web base address into a local folder, either blocking the
 * caller or in the background behind a small progress form. The public downloadFiles builds one
 * DownloadWrapper per file and drops files already recorded as present. It registers each wrapper
 * in a shared sorted list keyed by local path plus URL, so overlapping calls for the same file
 * share one download and can wait on its handle. A DownloadTaskWrapper carrying the remaining
 * wrappers is handed to a NORMETOTask, whose worker first clears out existing files and then
 * either downloads synchronously in a loop or chains asynchronous WebClient downloads through the
 * completion handler. Each finished or skipped entry has its handle set, is disposed and leaves
 * the shared list, while files found on disk with nonzero size are kept in a second shared list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class fileDownload : Form
    {
        #region Variables

        private static readonly object completeFileList_lockObj = new object();
        /// <summary>
        /// Files known to exist locally, sorted by full path; unless replace is requested, a later
        /// call skips these without touching the network. The download methods search and change
        /// this list only while holding completeFileList_lockObj.
        /// </summary>
        private static List<RennoZa.File> completeFileList = null;

        private static readonly object downloadWrapList_lockObj = new object();
        /// <summary>
        /// Downloads currently registered by any caller, kept sorted by
        /// CompareFilePathAndWebFileUrl. An entry stays here from registration until its handle is
        /// set, which is how a second call for the same path and URL finds it and can wait on it.
        /// </summary>
        private static List<DownloadWrapper> downloadWrapList = null;

        private static readonly object downloadTaskWrapList_lockObj = new object();
        private static List<DownloadTaskWrapper> downloadTaskWrapList = null;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Creates the backing list on first access, under the same lock the download code uses for
        /// this list.
        /// </summary>
        private static List<RennoZa.File> CompleteFileList
        {
            get
            {
                lock (completeFileList_lockObj)
                {
                    if (completeFileList == null) completeFileList = new List<RennoZa.File>();
                }
                return completeFileList;
            }
        }

        private static List<DownloadWrapper> DownloadWrapList
        {
            get
            {
                lock (downloadWrapList_lockObj)
                {
                    if (downloadWrapList == null) downloadWrapList = new List<DownloadWrapper>();
                }
                return downloadWrapList;
            }
        }

        private static List<DownloadTaskWrapper> DownloadTaskWrapList
        {
            get
            {
                lock (downloadTaskWrapList_lockObj)
                {
                    if (downloadTaskWrapList == null) downloadTaskWrapList = new List<DownloadTaskWrapper>();
                }
                return downloadTaskWrapList;
            }
        }

        #endregion Properties

        /// <summary>
        /// Showing the form from the constructor makes it visible as soon as it exists, which is
        /// why downloadFiles creates one only for background downloads.
        /// </summary>
        public fileDownload()
        {
            InitializeComponent();
            Show();
        }

        #region Static Functions

        #region Classes

        /// <summary>
        /// One file to fetch: destination folder, full local path and source URL. It also holds an
        /// event that starts unsignalled and is set once this entry is finished, skipped or
        /// abandoned, releasing any caller blocked on it.
        /// </summary>
        public class DownloadWrapper : IDisposable
        {
            #region Variables

            public string fileDirectoryPath, filePath, webFileUrl;
            public WaitHandle waitHandle;

            /// <summary>
            /// Cached comparer instance, created on the first call to
            /// CompareFilePathAndWebFileUrl() and reused afterwards.
            /// </summary>
            private static IComparer<DownloadWrapper> FilePathAndWebFileUrlComparer;

            #endregion Variables

            public DownloadWrapper(String fileDirectoryPath, String filePath, String webFileUrl)
            {
                this.fileDirectoryPath = fileDirectoryPath;
                this.filePath = filePath;
                this.webFileUrl = webFileUrl;

                waitHandle = new ManualResetEvent(false);
            }

            public void Dispose()
            {
                NORMETOWaitHandle.Dispose(waitHandle);
            }

            #region Comparer Classes

            #region ComparerClasses

            public static IComparer<DownloadWrapper> CompareFilePathAndWebFileUrl()
            {
                if (FilePathAndWebFileUrlComparer == null)
                    FilePathAndWebFileUrlComparer = new ComparerClasses.CompareFilePathAndWebFileUrl();

                return FilePathAndWebFileUrlComparer;
            }

            public class ComparerClasses
            {
                public class CompareFilePathAndWebFileUrl : IComparer<DownloadWrapper>
                {
                    public int Compare(DownloadWrapper a, DownloadWrapper b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Orders entries by one key that joins local path and URL, e.g.
                    /// "C:\data\a.txt---" followed by the URL. Two wrappers match when these joined
                    /// strings compare equal under NORMETOString's normal comparison.
                    /// </summary>
                    public static int CompareStatic(DownloadWrapper a, DownloadWrapper b)
                    {
                        String aVal = a.filePath + "---" + a.webFileUrl;
                        String bVal = b.filePath + "---" + b.webFileUrl;
                        return NORMETOString.CompareNormal().Compare(aVal, bVal);
                    }
                }
            }

            #endregion ComparerClasses

            #endregion Comparer Classes
        }

        /// <summary>
        /// Bundles the per-call options with the wrappers still to fetch. It is passed as the task
        /// argument and, in the background path, as the WebClient user state, so the event handlers
        /// can reach the form, the list and the client.
        /// </summary>
        public class DownloadTaskWrapper : IDisposable
        {
            public Boolean waitForFilesToDownload, ignoreExistWarning, replace;

            public List<DownloadWrapper> downloadWrapList;
            public fileDownload fileDownloadForm;
            /// <summary>
            /// Set only when the background path starts, so the completion handler can reuse the
            /// client for the next file and dispose it at the end.
            /// </summary>
            public WebClient client;

            public DownloadTaskWrapper(Boolean waitForFilesToDownload, Boolean ignoreExistWarning, Boolean replace,
                                       List<DownloadWrapper> downloadWrapList, fileDownload fileDownloadForm)
            {
                this.waitForFilesToDownload = waitForFilesToDownload;
                this.ignoreExistWarning = ignoreExistWarning;
                this.replace = replace;
                this.downloadWrapList = downloadWrapList;
                this.fileDownloadForm = fileDownloadForm;
            }

            /// <summary>
            /// Hands the remaining wrapper list to BasicUtilities.Dispose; the synchronous caller
            /// relies on this once the task has returned.
            /// </summary>
            public void Dispose()
            {
                VelteRix.BasicUtilities.Dispose(downloadWrapList);
            }
        }

        #endregion Classes

        /// <summary>
        /// Shorthand call: no waiting, no replacing, existing-file warnings shown, the application
        /// base folder and no web subfolder.
        /// </summary>
        public static void downloadFiles(String[] files)
        {
            downloadFiles(files, false, false, false, null, null);
        }

        public static void downloadFiles(String[] files, Boolean _waitForFilesToDownload, Boolean _replace,
                                         Boolean ignoreExistWarning, String lfolder = null, String _webSubFolder = null)
        {
            // Null or empty input does nothing, so no form or task is created.
            if (!NORMETOArray.NotNullOrEmpty(files))
                return;

            #region Build list of downloadWraps

            List<DownloadWrapper> newDownloadWrapList = null;

            foreach (String file in files)
            {
                String fileDirectoryPath, filePath, webFileUrl;

                StringBuilder fileDirectoryPathSB = new StringBuilder();
                // The local folder is lfolder when given, else the application base directory. The
                // file name is then appended after a backslash, e.g. lfolder "C:\data" and file
                // "a.txt" give "C:\data\a.txt".
                if (!String.IsNullOrEmpty(lfolder))
                    fileDirectoryPathSB.Append(lfolder);
                else
                    fileDirectoryPathSB.Append(AppDomain.CurrentDomain.BaseDirectory);

                fileDirectoryPath = fileDirectoryPathSB.ToString();

                StringBuilder filePathSB = new StringBuilder(fileDirectoryPath);
                filePathSB.Append("\\").Append(file);
                filePath = filePathSB.ToString();

                // Without replace, a path already recorded in completeFileList is skipped here,
                // before any wrapper or network work; with replace, every file goes on to be
                // fetched.
                if (!_replace)
                {
                    RennoZa.File searchFile = new RennoZa.File();
                    searchFile.fullPath = filePath;

                    lock (completeFileList_lockObj)
                    {
                        if (ValneVo.SearchList_GetFirstMatching(searchFile, completeFileList,
                                                                RennoZa.FileBase.CompareFullPath()) != null) continue;
                    }
                }

                // The URL is the fixed base, then the optional subfolder plus a slash, then the
                // file name, so subfolder "x" and file "a.txt" give base + "x/a.txt".
                StringBuilder webFileUrlSB = new StringBuilder(
                    "http://downloads.example/");
                if (!String.IsNullOrEmpty(_webSubFolder))
                    webFileUrlSB.Append(_webSubFolder).Append("/");
                webFileUrlSB.Append(file);
                webFileUrl = webFileUrlSB.ToString();

                DownloadWrapper downloadWrap = new DownloadWrapper(fileDirectoryPath, filePath, webFileUrl);
                DownloadWrapper downloadWrap2 = null;

                //The filePath and webFileUrl combination is unique to each download entry.
                lock (downloadWrapList_lockObj)
                {
                    // The search and the insert happen under one lock, so two concurrent calls for
                    // the same file cannot both register it: the first call registers the entry
                    // and the second receives it as downloadWrap2.
                    downloadWrap2 = ValneVo.SearchList_GetFirstMatching(downloadWrap, downloadWrapList,
                                                                        DownloadWrapper.CompareFilePathAndWebFileUrl());
                    if (downloadWrap2 == null)
                        ValneVo.InsertIntoSortedList(ref downloadWrapList, downloadWrap,
                                                     DownloadWrapper.CompareFilePathAndWebFileUrl(), false);
                }
                // Another call owns this download. The fresh wrapper is discarded, and if the
                // caller asked to wait, it blocks on the owner's handle until that entry is
                // finished.
                if (downloadWrap2 != null)
                {
                    BasicUtilities.Dispose(downloadWrap);
                    if (_waitForFilesToDownload)
                        NORMETOWaitHandle.WaitOne(downloadWrap2.waitHandle);
                    continue;
                }

                ValneVo.Add(ref newDownloadWrapList, downloadWrap);
            }

            // Every file was either skipped or already owned by another call, so there is nothing
            // to start.
            if (!ValneVo.NotNullOrEmpty(newDownloadWrapList)) return;

            #endregion Build list of downloadWraps

            fileDownload fileDownloadForm = null;
            // The progress form exists only in the background case, and its presence is what later
            // selects the asynchronous path in the worker.
            if (!_waitForFilesToDownload) fileDownloadForm = new fileDownload();

            NORMETOTask task = new NORMETOTask(true);

            NORMETOTaskData data = new NORMETOTaskData(downloadFiles, null, null, false, true, false, null, false);
            // Waiting callers run the task synchronously, so runTask returns only after the worker
            // has processed every file.
            data.async = !_waitForFilesToDownload;

            DownloadTaskWrapper downloadTaskWrapper = new DownloadTaskWrapper(_waitForFilesToDownload, ignoreExistWarning,
                                                                              _replace,
                                                                              newDownloadWrapList, fileDownloadForm);

            data.argument = new object[] { downloadTaskWrapper };
            task.runTask(data);

            // Only a synchronous run may dispose the wrapper here; in the async case the worker
            // and event handlers are still using it.
            if (data.async == false) BasicUtilities.Dispose(downloadTaskWrapper);
        }

        /// <summary>
        /// Worker run by NORMETOTask. It first handles entries whose files already exist, either
        /// keeping them or deleting them for re-download, reports the kept ones, and then downloads
        /// the rest.
        /// </summary>
        private static void downloadFiles(NORMETOTaskData data)
        {
            DownloadTaskWrapper downloadTaskWrap = (DownloadTaskWrapper)((object[])data.argument)[0];

            NORMETOErrorTracker warnTracker = new NORMETOErrorTracker();

            #region Remove or keep files that already exist

            // Walks backward so that RemoveAt(i) shifts only entries that have already been
            // visited.
            for (int i = downloadTaskWrap.downloadWrapList.Count - 1; i >= 0; i--)
            {
                DownloadWrapper downloadWrap = downloadTaskWrap.downloadWrapList[i];

                if (!System.IO.File.Exists(downloadWrap.filePath))
                    continue;

                NORMETOErrorTracker errorTracker = null;
                bool fileItemDeleted = false;
                RennoZa.File fileItem = new RennoZa.File(downloadWrap.filePath, true, true, false, false, ref errorTracker, out fileItemDeleted, false);

                // With replace, or when the existing file is empty (size below 1), the file is
                // deleted, dropped from completeFileList and left in the list to be downloaded
                // again.
                if (downloadTaskWrap.replace || fileItem.size < 1)
                {
                    RennoZa.delete(downloadWrap.filePath, true, 60000, ref errorTracker, data.threadWrap);

                    RennoZa.File searchFile = new RennoZa.File();
                    searchFile.fullPath = downloadWrap.filePath;

                    lock (completeFileList_lockObj)
                    {
                        ValneVo.RemoveAllMatching(searchFile, completeFileList, RennoZa.FileBase.CompareFullPath());
                    }

                    continue;
                }

                // A nonempty existing file is kept: it is recorded as present, warned about unless
                // ignoreExistWarning is set, and its entry is finished at once.
                RennoZa.File existingFile = new RennoZa.File();
                existingFile.fullPath = downloadWrap.filePath;

                lock (completeFileList_lockObj)
                {
                    ValneVo.InsertIntoSortedList(ref completeFileList, existingFile,
                                                 RennoZa.FileBase.CompareFullPath());
                }

                if (!downloadTaskWrap.ignoreExistWarning)
                    warnTracker.addStr("File already exists: " + downloadWrap.filePath, false);

                ValneVo.RemoveAt(downloadTaskWrap.downloadWrapList, i);

                // The handle is set before the shared entry is removed, which wakes any caller
                // that found this entry and is waiting on it.
                lock (downloadWrapList_lockObj)
                {
                    NORMETOWaitHandle.Set(downloadWrap.waitHandle);
                    BasicUtilities.Dispose(downloadWrap);
                    ValneVo.RemoveAllMatching(downloadWrap, downloadWrapList,
                                              DownloadWrapper.CompareFilePathAndWebFileUrl());
                }
            }

            #endregion Remove or keep files that already exist

            #region Warn if there are any error messages

            // With a form, the warning is shown through it on the UI thread. Without one, it is
            // shown directly from the worker, and any exception from that is ignored so
            // downloading continues.
            if (!String.IsNullOrEmpty(warnTracker.ErrorMsg))
            {
                if (downloadTaskWrap.fileDownloadForm != null)
                {
                    UIHelper.UIThreadInvoke(downloadTaskWrap.fileDownloadForm, new MethodInvoker(delegate
                    {
                        CustomMessageBox.ShowBox("Warning", warnTracker.ErrorMsg, new[] { "OK" }, 1);
                    }));
                }
                else
                {
                    try
                    {
                        CustomMessageBox.ShowBox("Warning", warnTracker.ErrorMsg, new[] { "OK" }, 1);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            #endregion Warn if there are any error messages

            // Every file existed and was kept, so no client is needed.
            if (!ValneVo.NotNullOrEmpty(downloadTaskWrap.downloadWrapList)) return;

            WebClient client = null;

            try
            {
                #region client settup

                client = new WebClient();
                client.DownloadProgressChanged +=
                    new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);

                // The completion handler is what drives the chain of async downloads; the
                // synchronous loop below uses DownloadData instead.
                client.DownloadFileCompleted += client_DownloadFileCompletedList;

                #endregion client settup

                #region Create Directories if they don't exist

                // Each destination folder is created before any file is written, with failures
                // recorded in the task's error tracker.
                for (int i = downloadTaskWrap.downloadWrapList.Count - 1; i >= 0; i--)
                {
                    DownloadWrapper downloadWrap = downloadTaskWrap.downloadWrapList[i];

                    RennoZa.createDirectory(downloadWrap.fileDirectoryPath, true, 60000,
                                            ref data.errorTracker, data.threadWrap);
                }

                #endregion Create Directories if they don't exist

                // Without a form (the waiting case), files are downloaded on this thread one after
                // another, starting from the end of the list.
                if (downloadTaskWrap.fileDownloadForm == null || downloadTaskWrap.waitForFilesToDownload)
                {
                    for (int i = downloadTaskWrap.downloadWrapList.Count - 1; i >= 0; i--)
                    {
                        DownloadWrapper downloadWrap = downloadTaskWrap.downloadWrapList[i];
                        try
                        {
                            #region Write files

                            Uri uri = new Uri(downloadWrap.webFileUrl);
                            // The whole response is held in memory and then written, overwriting
                            // any file already at that path.
                            byte[] response = client.DownloadData(uri);
                            System.IO.File.WriteAllBytes(downloadWrap.filePath, response);

                            NORMETOErrorTracker errorTracker = null;
                            bool fileItemDeleted = false;
                            RennoZa.File fileItem =
                                new RennoZa.File(downloadWrap.filePath, true, true, false, false, ref errorTracker, out fileItemDeleted, false);
                            // Only a nonempty result is recorded as present; an empty file stays
                            // unrecorded, so a later call fetches it again.
                            if (fileItem.size > 0)
                            {
                                lock (completeFileList_lockObj)
                                {
                                    ValneVo.ReplaceMatching(ref completeFileList, fileItem,
                                                            RennoZa.FileBase.CompareFullPath());
                                }
                            }

                            #endregion Write files
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            // Whether the download succeeded or threw (the exception is
                            // swallowed), the entry is finished here, so callers waiting on it are
                            // released.
                            lock (downloadWrapList_lockObj)
                            {
                                NORMETOWaitHandle.Set(downloadWrap.waitHandle);
                                BasicUtilities.Dispose(downloadWrap);
                                ValneVo.RemoveAllMatching(downloadWrap, downloadWrapList,
                                                          DownloadWrapper.CompareFilePathAndWebFileUrl());
                            }
                        }
                    }
                }
                else
                {
                    // Background case: only the last entry is started.
                    // client_DownloadFileCompletedList removes it when done and starts the next
                    // one, so the list is consumed from its end.
                    DownloadWrapper downloadWrap = downloadTaskWrap.downloadWrapList[
                        downloadTaskWrap.downloadWrapList.Count - 1];

                    Uri uri = new Uri(downloadWrap.webFileUrl);

                    downloadTaskWrap.client = client;

                    //async so client will dispose of the client
                    client.DownloadFileAsync(uri, downloadWrap.filePath, downloadTaskWrap);
                    // Returning here leaves the client alive for the handlers; the finally block
                    // below disposes it only on the synchronous path.
                    return;
                }
            }
            finally
            {
                if (downloadTaskWrap.fileDownloadForm == null || downloadTaskWrap.waitForFilesToDownload)
                    if (client != null) client.Dispose();
            }
        }

        /// <summary>
        /// Updates the form from WebClient progress. For example, 512 of 2048 bytes gives 25, so
        /// the bar shows 25, the percentage label shows "25%" and the data label shows "512/2048".
        /// </summary>
        public static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            DownloadTaskWrapper downloadTaskWrap = (DownloadTaskWrapper)e.UserState;

            double bytesIn = double.Parse(e.BytesReceived.ToString());
            double totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            double percentage = bytesIn / totalBytes * 100;

            int percentageInt = -1;
            // The truncated percentage goes through a string round trip; if TryParse fails, the
            // result becomes 0.
            Int32.TryParse(Math.Truncate(percentage).ToString(), out percentageInt);

            UIHelper.UIThreadInvokeSync(downloadTaskWrap.fileDownloadForm, new MethodInvoker(delegate
            {
                // A value outside the bar's Minimum..Maximum, such as a negative one when the
                // total is reported as -1, would make setting Value throw, so in that case only
                // the byte counts are updated.
                if ((percentageInt >= downloadTaskWrap.fileDownloadForm.progressBar.Minimum) &&
                    (percentageInt <= downloadTaskWrap.fileDownloadForm.progressBar.Maximum))
                {
                    downloadTaskWrap.fileDownloadForm.progressBar.Value = percentageInt;
                    downloadTaskWrap.fileDownloadForm.percentageLbl.Text = percentageInt.ToString() + "%";
                }

                downloadTaskWrap.fileDownloadForm.dataLbl.Text = bytesIn.ToString() + "/" + totalBytes.ToString();
            }));
        }

        /// <summary>
        /// Runs after each background file completes; the entry being downloaded is the last one in
        /// the task's list.
        /// </summary>
        private static void client_DownloadFileCompletedList(object sender, AsyncCompletedEventArgs e)
        {
            DownloadTaskWrapper downloadTaskWrap = (DownloadTaskWrapper)e.UserState;
            DownloadWrapper currDownloadWrap = ValneVo.getValueAtIndex(downloadTaskWrap.downloadWrapList,
                                                                       downloadTaskWrap.downloadWrapList.Count - 1);

            // On error the whole batch is abandoned. The client is disposed, the remaining entries
            // are signalled, disposed and removed from the shared list, and then the form closes
            // and an error message names the file that failed.
            if (e.Error != null)
            {
                BasicUtilities.Dispose(downloadTaskWrap.client);
                lock (downloadWrapList_lockObj)
                {
                    if (ValneVo.NotNullOrEmpty(downloadTaskWrap.downloadWrapList))
                    {
                        foreach (DownloadWrapper downloadWrap in downloadTaskWrap.downloadWrapList)
                            NORMETOWaitHandle.Set(downloadWrap.waitHandle);

                        BasicUtilities.Dispose(downloadTaskWrap.downloadWrapList);

                        ValneVo.RemoveAllMatching(downloadTaskWrap.downloadWrapList, downloadWrapList,
                                                  DownloadWrapper.CompareFilePathAndWebFileUrl());
                    }
                }

                UIHelper.UIThreadInvokeSync(downloadTaskWrap.fileDownloadForm, new MethodInvoker(delegate
                    {
                        downloadTaskWrap.fileDownloadForm.Close();
                        StringBuilder message = new StringBuilder("There was an error while downloading the file");

                        #region Add currDownloadWrap

                        if (currDownloadWrap != null) message.Append(": ").Append(currDownloadWrap.filePath);

                        #endregion Add currDownloadWrap

                        CustomMessageBox.ShowBox("Error", message.ToString(), new[] { "OK" }, 1);
                    }));
            }
            else
            {
                // On success the file is reloaded from disk: a nonempty file replaces its record
                // in completeFileList, while an empty one removes that record.
                NORMETOErrorTracker errorTracker = null;
                bool fileItemDeleted = false;
                RennoZa.File fileItem =
                    new RennoZa.File(currDownloadWrap.filePath, true, true, false, false, ref errorTracker, out fileItemDeleted, false);

                if (fileItem.size > 0)
                {
                    lock (completeFileList_lockObj)
                    {
                        ValneVo.ReplaceMatching(ref completeFileList, fileItem, RennoZa.FileBase.CompareFullPath());
                    }
                }
                else
                {
                    lock (completeFileList_lockObj)
                    {
                        ValneVo.RemoveAllMatching(fileItem, completeFileList, RennoZa.FileBase.CompareFullPath());
                    }
                }

                // The finished entry is removed before the new last element is read, so
                // currDownloadWrap becomes the next file or null.
                ValneVo.RemoveAt(downloadTaskWrap.downloadWrapList, downloadTaskWrap.downloadWrapList.Count - 1);

                lock (downloadWrapList_lockObj)
                {
                    NORMETOWaitHandle.Set(currDownloadWrap.waitHandle);
                    BasicUtilities.Dispose(currDownloadWrap);
                    ValneVo.RemoveAllMatching(currDownloadWrap, downloadWrapList,
                                              DownloadWrapper.CompareFilePathAndWebFileUrl());
                    currDownloadWrap = ValneVo.getValueAtIndex(downloadTaskWrap.downloadWrapList,
                                                               downloadTaskWrap.downloadWrapList.Count - 1);
                }

                // With no entries left, the client is disposed and the shared completion handler
                // closes the form and reports success.
                if (currDownloadWrap == null)
                {
                    BasicUtilities.Dispose(downloadTaskWrap.client);
                    client_DownloadFileCompleted(sender, e);
                }
                else
                {
                    Uri uri = new Uri(currDownloadWrap.webFileUrl);
                    // The same client and user state start the next file, so this handler runs
                    // again when that file completes.
                    downloadTaskWrap.client.DownloadFileAsync(uri, currDownloadWrap.filePath, downloadTaskWrap);
                }
            }
        }

        /// <summary>
        /// Closes the progress form on its UI thread, then reports either failure or completion.
        /// </summary>
        public static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DownloadTaskWrapper downloadTaskWrap = (DownloadTaskWrapper)e.UserState;

            UIHelper.UIThreadInvokeSync(downloadTaskWrap.fileDownloadForm, new MethodInvoker(delegate
                {
                    downloadTaskWrap.fileDownloadForm.Close();
                    if (e.Error != null)
                    {
                        MessageBox.Show("There was an error while downloading the file.", "Error");
                    }
                    else
                        CustomMessageBox.ShowBox("Download Complete", "Download Complete", new[] { "OK" }, 1);
                }));
        }

        #endregion Static Functions

        #region Windows Form Designer generated code

        /// <summary>
        /// Public so the static progress handler can update the bar and the value labels.
        /// </summary>
        public ProgressBar progressBar;
        private Label normetoLabel1;
        private Label normetoLabel2;
        public Label percentageLbl;
        public Label dataLbl;

        private IContainer components = null;

        /// <summary>
        /// Standard form disposal: releases the designer components, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a fixed window with a progress bar and two caption/value label pairs, whose
        /// values start at "0%" and "0/0".
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(fileDownload));
            this.progressBar = new ProgressBar();
            this.normetoLabel1 = new Label();
            this.normetoLabel2 = new Label();
            this.percentageLbl = new Label();
            this.dataLbl = new Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(12, 63);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(297, 23);
            this.progressBar.TabIndex = 0;
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new Point(12, 13);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new Size(65, 13);
            this.normetoLabel1.TabIndex = 1;
            this.normetoLabel1.Text = "Percentage:";
            // 
            // normetoLabel2
            // 
            this.normetoLabel2.AutoSize = true;
            this.normetoLabel2.Location = new Point(12, 35);
            this.normetoLabel2.Name = "normetoLabel2";
            this.normetoLabel2.Size = new Size(33, 13);
            this.normetoLabel2.TabIndex = 2;
            this.normetoLabel2.Text = "Data:";
            // 
            // percentageLbl
            // 
            this.percentageLbl.AutoSize = true;
            this.percentageLbl.Location = new Point(84, 13);
            this.percentageLbl.Name = "percentageLbl";
            this.percentageLbl.Size = new Size(21, 13);
            this.percentageLbl.TabIndex = 3;
            this.percentageLbl.Text = "0%";
            // 
            // dataLbl
            // 
            this.dataLbl.AutoSize = true;
            this.dataLbl.Location = new Point(84, 35);
            this.dataLbl.Name = "dataLbl";
            this.dataLbl.Size = new Size(24, 13);
            this.dataLbl.TabIndex = 4;
            this.dataLbl.Text = "0/0";
            // 
            // fileDownload
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(317, 97);
            this.Controls.Add(this.dataLbl);
            this.Controls.Add(this.percentageLbl);
            this.Controls.Add(this.normetoLabel2);
            this.Controls.Add(this.normetoLabel1);
            this.Controls.Add(this.progressBar);
            this.Icon = SystemIcons.Application; // placeholder: the form's icon resource is missing
            this.MaximumSize = new Size(736, 136);
            this.MinimumSize = new Size(296, 136);
            this.Name = "fileDownload";
            this.Text = "File Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
