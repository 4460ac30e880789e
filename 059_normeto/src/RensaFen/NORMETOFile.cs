/*
 * Copies a file with optional retries and optional checking that the destination has reached the
 * source's size, and computes a file's MD5 hex digest. The public copyFile reports each problem
 * both to a NORMETOErrorTracker passed by ref and to NORMETOLog, and returns a bool rather than
 * throwing. Its flow is a cancellation check, input checks that only log, clearing the
 * destination's attributes, and a retry loop around File.Copy. When waitUntilComplete is set, a
 * polling loop then compares destination and source lengths until they match, the timeout passes
 * or bwWrap is cancelled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using normeto.opti.utilities;

namespace RensaFen {
    public class NORMETOFile {
    #region Instance
        public NORMETOFile() {
        }

        /// <summary>
        /// This single-attempt form passes null retryCount, so maxAttempts stays 1.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap) {
            return copyFile(sourcePath, destPath, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }
    #endregion

    #region Static
        /// <summary>Returns true on success, false on failure. If retryCount provided, method will retry at 1s intervals. waitUntilComplete will wait until file exists at destPath and is same size as sourcePath.</summary>
        public static bool copyFile(string sourcePath, string destPath, int? retryCount, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap) {
            // Checked before any logging or file access, so a cancelled worker returns false
            // without side effects.
            if (ThreadWrapper.cancelled(bwWrap)) return false;
            string errStr = null;
            bool showMBOnException = false;

            //inputs check
            if (string.IsNullOrEmpty(sourcePath)) {
                errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: sourcePath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                NORMETOLog.printToLog(errStr, System.Drawing.Color.Red);
            }
            else {
                try {
                    // A missing source then reaches the copy loop below as a FileNotFoundException
                    // and is handled like any failed attempt.
                    if (File.Exists(sourcePath) == false) {
                        errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath " + sourcePath + " does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                        //do not cause return false
                    }
                }
                catch (Exception ex) {
                    errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                    NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                    //do not cause return false
                }
            }
            // destPath is checked separately from sourcePath, so two empty paths produce two
            // tracker entries.
            if (string.IsNullOrEmpty(destPath)) {
                errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: destPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
            }
            if (showMBOnException) {
                errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                return false;
            }

            errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "copying (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errStr);

            //change read only flag to unlocked
            FileInfo destFileInfo;
            // Setting Normal clears a read-only flag so the overwriting copy can replace the file.
            // When destPath does not exist yet, the setter throws, and the catch lets first-time
            // copies go ahead.
            try {
                destFileInfo = new FileInfo(destPath);
                destFileInfo.Attributes = FileAttributes.Normal;
            }
            catch (Exception) { }

            //copy the file with error catching
            int maxAttempts = 1;
            // retryCount counts extra attempts: 2 gives maxAttempts 3, while null, 0 or a negative
            // value leaves a single attempt.
            if (retryCount.HasValue && retryCount.Value > 0) maxAttempts += retryCount.Value;
            bool copiedSuccessfully = false;
            // Attempts are 1 s apart, and each failure is logged with its attempt number, but only
            // the final one goes into errorTracker. With maxAttempts 3, failures at i 0 and 1
            // sleep and retry, and a failure at i 2 records the error and returns false.
            for (int i = 0; i < maxAttempts; i++) {
                try {
                    copyFile(sourcePath, destPath, true);//overwrite=true
                    copiedSuccessfully = true;
                }
                catch (Exception ex) {
                    // An access denial adds an instruction to rerun with administrator rights and
                    // ends the loop at once, since waiting will not change permissions.
                    if (ex is UnauthorizedAccessException) {
                        errStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }
                    errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Failed to copy file from " + sourcePath + " to " + destPath + ", Exception: " + ex.Message + ", Retry: " + (i + 1).ToString();
                    NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                    if (i == maxAttempts - 1 || ex is UnauthorizedAccessException) {//last attempt or no permission
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        return false;
                    }
                }
                if (copiedSuccessfully) break;
                else Thread.Sleep(1000);
            }
            if (!copiedSuccessfully) return false;

            if (waitUntilComplete) {
                //get original file size
                //the destPath file might be a different file size due to file permissions, replaced by older version, etc.
                FileInfo sourceFi;
                // The source is checked again after the copy because it may have been removed in
                // the meantime. Its current length becomes the target the destination must reach.
                try {
                    if (File.Exists(sourcePath) == false) {
                        errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath no longer exists: " + sourcePath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                        return false;
                    }
                }
                catch (Exception ex) {
                    errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath still exists: " + sourcePath + ", Exception: " + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                    NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                    return false;
                }
                sourceFi = null;
                try { sourceFi = new FileInfo(sourcePath); }
                catch (Exception ex) {
                    errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath + ", Exception: " + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                    NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                    return false;
                }
                var sourceFileSize = sourceFi.Length;

                //wait for copy process to finish (check if file size is same size as sourcePath)
                Stopwatch destFileWaitTimer = new Stopwatch();
                destFileWaitTimer.Start();
                bool destFileExists = false;
                bool destFileSizeCorrect = false;
                // Polls every 10 ms, checking cancellation first. For example, waitTimeOutInMs
                // 5000 allows roughly 500 polls before the timeout error; with 0, the loop still
                // sleeps once and checks once before failing.
                do {
                    if (ThreadWrapper.cancelled(bwWrap)) return false;
                    Thread.Sleep(10);

                    try { destFileExists = File.Exists(destPath); }
                    catch (Exception ex) {
                        errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at destPath exists: " + destPath + ", Exception: " + ex.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                        return false;
                    }

                    if (destFileExists) {
                        FileInfo destFi = null;
                        try { destFi = new FileInfo(destPath); }
                        catch (Exception ex) {
                            errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at destPath: " + destPath + ", Exception: " + ex.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                            NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                            return false;
                        }
                        var destFileSize = destFi.Length;
                        // Only equal length is tested, not content, so a destination of the right
                        // size counts as complete.
                        destFileSizeCorrect = sourceFileSize == destFileSize;
                    }

                    // The timeout is evaluated only while the destination is still missing or the
                    // wrong size, so a match found late still succeeds.
                    if (((destFileExists == false) || (destFileSizeCorrect == false)) && (destFileWaitTimer.ElapsedMilliseconds >= waitTimeOutInMs)) {
                        destFileWaitTimer.Stop();
                        errStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if file exists after copying after " + destFileWaitTimer.ElapsedMilliseconds.ToString() + "ms: " + destPath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errStr, true);
                        NORMETOLog.printToLog(errStr, System.Drawing.Color.DarkRed);
                        return false;
                    }
                } while ((destFileExists == false) || (destFileSizeCorrect == false));
            }
            return true;
        }
        /// <summary>
        /// File.Copy throws on failure, and the public overload relies on that to drive its retry
        /// loop.
        /// </summary>
        private static void copyFile(string sourcePath, string destPath, bool overwrite) {
            File.Copy(sourcePath, destPath, overwrite);
        }

        /// <summary>
        /// Hashes the file as a stream and renders the 16 digest bytes as lowercase hex without
        /// separators. For example, bytes AB 01 become "AB-01" from BitConverter, then "ab01". Any
        /// failure, such as a missing or locked file or a null path, returns null.
        /// </summary>
        public static string calculateMd5Checksum(string path) {
            try {
                using (var md5 = MD5.Create()) {
                    using (var stream = File.OpenRead(path)) {
                        byte[] checksumBytes = md5.ComputeHash(stream);
                        return BitConverter.ToString(checksumBytes).Replace("-", "").ToLowerInvariant();
                    }
                }
            }
            catch (Exception) { }
            return null;
        }
    #endregion
    }
}
