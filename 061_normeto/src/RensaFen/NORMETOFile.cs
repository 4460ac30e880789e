/*
 * Copies one file to another path with logging, optional retries and an optional wait until the
 * destination reaches the source's size; it also computes a file's MD5 as lowercase hex. The
 * public overload without a retry count forwards to the full one with null, which gives a single
 * attempt. The full overload records errors both in the caller's error tracker, passed by ref, and
 * in the log. It checks bwWrap for cancellation at entry and on every wait poll, and turns
 * exceptions from the copy attempts into a false result. Only the private three-argument copyFile
 * calls File.Copy.
 */
using VelteRix;
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;

namespace RensaFen
{
    public class NORMETOFile
    {
		/// <summary>
		/// Forwards with a null retry count, so exactly one copy attempt is made.
		/// </summary>
		public static bool copyFile(string sourcePath, string destPath, bool waitUntilComplete, long waitTimeOutInMs, ref normeto.opti.utilities.NORMETOErrorTracker errorTracker, normeto.opti.utilities.ThreadWrapper bwWrap)
		{
			return copyFile(sourcePath, destPath, (int?)null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
		}
        /// <summary>
        /// Returns true only when the copy succeeded and, if waitUntilComplete is set, the
        /// destination was seen with the source's length before waitTimeOutInMs elapsed.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath, int? retryCount, bool waitUntilComplete, long waitTimeOutInMs, ref normeto.opti.utilities.NORMETOErrorTracker errorTracker, normeto.opti.utilities.ThreadWrapper bwWrap)
        {
            // If the wrapper reports cancellation, the method returns false before any validation
            // or logging.
            if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) return false;

            string error = null;
            bool showError = false;

            // An empty source path, a source file that does not exist, or a failed existence check
            // is each recorded in the tracker and the log; execution still goes on to the destPath
            // check and the copy attempts.
            if (String.IsNullOrEmpty(sourcePath))
            {
                error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: sourcePath parameter is null or empty";
                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                normeto.opti.utilities.NORMETOLog.printToLog(error, Color.Red);
            }
            else
            {
                try
                {
                    if (!File.Exists(sourcePath))
                    {
                        error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath " + sourcePath + " does not exist";
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                        normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                {
                    error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + ex.Message;
                    normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                    normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                }
            }

            if (String.IsNullOrEmpty(destPath))
            {

                error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: destPath parameter is null or empty";
                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
            }

            if (showError)
            {
                error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid";
                normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                return false;
            }

            // The copy is logged without a colour argument, unlike the error lines.
            error = NORMETOStackTrace.getTypeAndMethodStr(true) + "copying (" + sourcePath + ") to (" + destPath + ")";
            normeto.opti.utilities.NORMETOLog.printToLog(error);

            try
            {
                // Clears the destination's attributes, such as read-only, so the overwrite below
                // is not refused; the empty catch covers a destination that does not exist yet,
                // where setting attributes throws.
                FileInfo destFile = new FileInfo(destPath);
                destFile.Attributes = FileAttributes.Normal;
            }
            catch (Exception) { }

            // The total number of attempts is one plus any positive retryCount: 2 gives 3
            // attempts, while null, 0 or a negative value gives 1.
            int tries = 1;
            if (retryCount.HasValue && retryCount.Value > 0) tries += retryCount.Value;

            bool copyFileDone = false;
            for (int i = 0; i < tries; i++)
            {
                try
                {
                    // Overwrite is true, so an existing destination is replaced; any exception
                    // goes to the catch below and may lead to a retry.
                    copyFile(sourcePath, destPath, true);
                    copyFileDone = true;
                    break;
                }
                catch (Exception ex)
                {
                    // An access-denied failure adds advice and two blank lines to the tracker, and
                    // the check further down ends the loop at once instead of retrying.
                    if (ex is UnauthorizedAccessException)
                    {
                        error = "Please close this program and re-run it with administrator privileges.";
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                        normeto.opti.utilities.NORMETOErrorTracker.addLines(errorTracker, 2);
                    }
                    error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Failed to copy file from " + sourcePath + " to " + destPath + ", Exception: " + ex.Message + ", Retry: " + (i + 1);
                    normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                    // On the last attempt or on access denied, the failure message goes into the
                    // tracker as well as the log, and the method returns false.
                    if (i == tries - 1 || ex is UnauthorizedAccessException)
                    {
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                        return false;
                    }
                }
                // This one-second pause is reached only after a failed attempt that will be
                // retried, because a success breaks out of the loop first.
                System.Threading.Thread.Sleep(1000);
            }
            if (!copyFileDone) return false;

            // In waiting mode the source must still exist, and its length becomes the target that
            // the destination has to reach.
            if (waitUntilComplete)
            {
                try
                {
                    if (!File.Exists(sourcePath))
                    {
						error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath no longer exists: " + sourcePath;
						normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
						normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath still exists: " + sourcePath + ", Exception: " + ex.Message;
					normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
					normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                    return false;
                }

                FileInfo fs = null;
                try
                {
                    fs = new FileInfo(sourcePath);
                }
                catch (Exception ex)
                {
                    error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath + ", Exception: " + ex.Message;
                    normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                    normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                    return false;
                }
                long fileSize = fs.Length;

                System.Diagnostics.Stopwatch st = new System.Diagnostics.Stopwatch();
                st.Start();
                bool foundCopiedFile = false;
                bool doneWait = false;
                // Polls every 10 ms. For example, with waitTimeOutInMs 30000 the loop makes
                // roughly 3000 checks before giving up, and it checks for cancellation on each
                // pass.
                do
                {
					if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap)) return false;
                    System.Threading.Thread.Sleep(10);
                    try
                    {
                        foundCopiedFile = File.Exists(destPath);
                    }
                    catch (Exception ex)
                    {
                        error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at destPath exists: " + destPath + ", Exception: " + ex.Message;
                        normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                        normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
						return false;
                    }

                    if (foundCopiedFile)
                    {
                        System.IO.FileInfo fi = null;
                        try
                        {
                            fi = new FileInfo(destPath);
                        }
                        catch (Exception ex)
                        {
                            error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at destPath: " + destPath + ", Exception: " + ex.Message;
                            normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
                            normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                            return false;
                        }
                        long fi_fileSize = fi.Length;

						// Completion is judged only by equal length; the contents are not
						// compared.
						doneWait = fileSize == fi_fileSize;
					}

					// The timeout applies only while the destination is missing or still a
					// different size, so a match found on the same pass still counts as success.
					if ((!foundCopiedFile || !doneWait) && st.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        st.Stop();
						error = NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if file exists after copying after " + st.ElapsedMilliseconds + "ms: " + destPath;
						normeto.opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, error, true);
						normeto.opti.utilities.NORMETOLog.printToLog(error, Color.DarkRed);
                        return false;
                    }
                }
				while ((!foundCopiedFile || !doneWait));
            }

            return true;
        }

        /// <summary>
        /// Thin wrapper over File.Copy; its exceptions go back to the retry loop in the caller.
        /// </summary>
        private static void copyFile(string sourcePath, string destPath, bool overwrite)
        {
            File.Copy(sourcePath, destPath, overwrite);
        }

        /// <summary>
        /// Returns null instead of throwing when the file cannot be opened or read, so callers
        /// comparing two results must allow for null.
        /// </summary>
        public static string calculateMd5Checksum(string path)
        {
            try
            {
                using (var md5 = MD5.Create())
                {
                    using (var stream = File.OpenRead(path))
                    {
                        var hash = md5.ComputeHash(stream);
                        // BitConverter gives uppercase pairs joined by dashes: bytes 0xAB, 0x01
                        // become "AB-01" and then "ab01". A full MD5 hash becomes 32 hex
                        // characters.
                        return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                    }
                }
            }
            catch (Exception) { }
            return null;
        }
    }
}
