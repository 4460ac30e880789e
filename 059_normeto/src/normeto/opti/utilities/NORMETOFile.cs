using log4net.Appender;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Management;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Static file, folder and process helpers. Most report problems through an NORMETOErrorTracker
    /// and the log and return false rather than throw, and most accept a ThreadWrapper that they
    /// check for cancellation.
    /// </summary>
    public class NORMETOFile
    {
        /// <summary>
        /// Public, static and writable, so a change made anywhere in the process is seen by every
        /// later reader of this field.
        /// </summary>
        public static long maxFilePieceSize = 8477696L;

        /// <summary>
        /// Tests the Directory bit of the path's attributes, so one call tells a folder from a
        /// file. File.GetAttributes throws FileNotFoundException or DirectoryNotFoundException for
        /// a path that does not exist and an argument exception for an empty or malformed one.
        /// There is no catch here, so callers such as delete wrap the call in their own try.
        /// </summary>
        public static bool checkIsDirectory(string path)
        {
            return (System.IO.File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        /// <summary>
        /// File.Exists already returns false for a missing file, a null or empty path, a path the
        /// caller may not read, and a path that names a folder; the catch turns any remaining
        /// exception into false as well, so a true result always means a file, never a folder, was
        /// seen.
        /// </summary>
        public static bool FileExists(string path)
        {
            try
            {
                return System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Folder counterpart of FileExists: false for a missing folder, for a path that names a
        /// file, and for any exception, so callers cannot tell an absent folder from one that could
        /// not be checked.
        /// </summary>
        public static bool DirectoryExists(string path)
        {
            try
            {
                return Directory.Exists(path);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file at path into byteArr. byteArr stays null when path is empty or the
        /// file is absent; once reading has started it already points at an array of the file's
        /// length, so on a short read or an exception the caller gets false together with a partly
        /// filled array. Each failure writes one red log line and one tracker entry. A zero-length
        /// file yields an empty array and true.
        /// </summary>
        public static bool getBytesFromFile(string path, ref NORMETOErrorTracker errorTracker, out byte[] byteArr)
        {
            byteArr = null;
            string errorStr = null;

            // The empty-path and missing-file checks come before any I/O so that these two common
            // cases get their own messages instead of an exception text from the catch below.
            if (string.IsNullOrEmpty(path))//param missing
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: path parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);

                return false;
            }
            else if (!System.IO.File.Exists(path))//file doesn't exist
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: " + path + " does not exist";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);

                return false;
            }
            else
            {//read
                try
                {
                    // The length is taken before the stream is opened and fixes the buffer size:
                    // if the file grows in the meantime only the first len bytes are returned, and
                    // if it shrinks the short-read test below reports it. A length too large for a
                    // single array makes the allocation throw, which the catch turns into a false
                    // result.
                    FileInfo fi = new FileInfo(path);
                    long len = fi.Length;
                    byteArr = new byte[len];

                    // File.OpenRead shares the file for reading only, so a file that another
                    // process already holds open for writing cannot be opened here and the catch
                    // reports the exception message.
                    using (FileStream fs = System.IO.File.OpenRead(path))
                    {
                        int totalRead = 0;
                        int numRead = 0;

                        // Stream.Read may return fewer bytes than requested, so the loop asks for
                        // the remainder at offset totalRead until the buffer is full or Read
                        // returns 0 at end of stream. Example: a 10,000-byte file read in chunks
                        // of 4,096, 4,096 and 1,808 ends with totalRead 10,000 and leaves the loop
                        // on the length test, not on a zero read.
                        while (totalRead < byteArr.Length && (numRead = fs.Read(byteArr, totalRead, byteArr.Length - totalRead)) > 0)
                        {
                            totalRead += numRead;
                        }

                        // totalRead below the buffer length means the stream ended before the
                        // length recorded earlier was reached.
                        if (totalRead < byteArr.Length)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: " + path + " could not be read completely";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        fs.Close();
                    }
                }
                catch (Exception e)
                {
                    // Covers failures from FileInfo, the array allocation, opening and reading;
                    // the exception message is appended after the path so the log shows both.
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: " + path + " failed to read, Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Writes bytes to fullPath, replacing whatever is there. The containing folder must
        /// already exist; nothing is created. The old entry is first removed through delete with a
        /// ten-minute wait, then the bytes are written, and the result is confirmed by an existence
        /// check. shouldLog false silences only the log: every failure still goes to errorTracker,
        /// and a false from delete, including one caused by cancellation of bwWrap, aborts the
        /// save.
        /// </summary>
        public static bool saveFile(string fullPath, byte[] bytes, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap, bool shouldLog = true)
        {
            string logStr = null;
            string errorStr = null;

            if (string.IsNullOrEmpty(fullPath))//previous method missing param
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: fullPath parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                if (shouldLog)
                    NORMETOLog.printToLog(errorStr, Color.Red);

                return false;
            }
            else
            {//write to file
                // Logged before the folder check, so a log reader sees the attempt even when it
                // fails immediately after.
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "saving file: " + fullPath;

                if (shouldLog)
                    NORMETOLog.printToLog(logStr);

                //get dir and check that it exists
                try
                {
                    // Path.GetDirectoryName returns an empty string for a bare file name and null
                    // for a root path; Directory.Exists is false for both, so such a fullPath
                    // fails here with the does-not-exist message.
                    string dir = Path.GetDirectoryName(fullPath);

                    if (!Directory.Exists(dir))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: " + dir + " does not exist to save file in";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        if (shouldLog)
                            NORMETOLog.printToLog(errorStr, Color.Red);

                        return false;
                    }

                    //remove existing file at destination
                    if (!delete(fullPath, true, 600000, ref errorTracker, bwWrap))
                    {
                        // delete returns true when nothing exists at fullPath, so reaching this
                        // line means an existing entry could not be removed within the wait, the
                        // attempt failed, or bwWrap was cancelled.
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to remove existing file: " + fullPath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        if (shouldLog)
                            NORMETOLog.printToLog(errorStr, Color.Red);

                        return false;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions here come from building the folder path or from the existence and
                    // delete steps; the save stops before anything is written.
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed, Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    if (shouldLog)
                        NORMETOLog.printToLog(errorStr, Color.Red);

                    return false;
                }

                //write to file
                try
                {
                    // File.WriteAllBytes creates the file or truncates an existing one, and throws
                    // for a null array, a missing folder or denied access; all of these reach the
                    // catch below. The existence check afterwards turns a write that leaves no
                    // file behind into a false result rather than a success.
                    WriteAllBytes(fullPath, bytes);

                    if (!System.IO.File.Exists(fullPath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to write file: " + fullPath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        if (shouldLog)
                            NORMETOLog.printToLog(errorStr, Color.Red);

                        return false;
                    }
                }
                catch (Exception e)
                {
                    // Access denial first adds a plain-language request to rerun with
                    // administrator rights and calls addLines with 2 on the tracker; then, as for
                    // every other exception here, the technical message with the exception text
                    // follows. The log receives only the technical message.
                    if (e is UnauthorizedAccessException)
                    {
                        errorStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed, Exception: " + e.Message;

                    if (shouldLog)
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Single indirection over File.WriteAllBytes; the whole array is written in one call and
        /// the file is closed before it returns.
        /// </summary>
        private static void WriteAllBytes(string path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Convenience overload: forwards with a null retryCount, which the full overload turns
        /// into exactly one attempt. waitTimeOutInMs is nullable here, and null together with
        /// waitUntilComplete means waiting without a time limit.
        /// </summary>
        public static bool moveFile(string sourcePath, string destPath,
            bool waitUntilComplete, long? waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return moveFile(sourcePath, destPath, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }
        /// <summary>
        /// Moves one file and, if asked, waits for the result to be visible. The attempt count is 1
        /// plus a positive retryCount, with a one-second sleep between failed attempts; an access
        /// denial ends the attempts at once. File.Move with two arguments does not replace an
        /// existing destination file, so a file already at destPath makes every attempt fail. After
        /// a successful move, waitUntilComplete polls every 10 ms until destPath exists with the
        /// source length measured just before the move. Returns false on cancellation, a vanished
        /// source, the final failed attempt or a timeout.
        /// </summary>
        public static bool moveFile(string sourcePath, string destPath, int? retryCount,
            bool waitUntilComplete, long? waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            // Cancellation is checked before any logging, so a call cancelled up front leaves no
            // trace in the log or the tracker.
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;
            bool missingParam = false;

            if (string.IsNullOrEmpty(sourcePath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: sourcePath parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: file at sourcePath " + sourcePath + " does not exist";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
            }
            if (string.IsNullOrEmpty(destPath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: destPath parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: parameter missing or invalid";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            // errorStr is reused for an ordinary progress line here; it is printed in the default
            // colour and not added to the tracker.
            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                + "moving (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errorStr);

            try
            {//try to remove ReadOnly attribute
                // Resets an existing destination's attributes to Normal, clearing ReadOnly, Hidden
                // and System; when destPath does not exist yet the setter throws
                // FileNotFoundException and the empty catch ignores it, so a fresh destination is
                // not treated as an error.
                FileInfo fi = new FileInfo(destPath);
                fi.Attributes = FileAttributes.Normal;
            }
            catch
            {
            }

            // Kept outside the attempt loop because the completion wait needs the size after the
            // loop ends, when the source path is already gone.
            long sourceFileSize = 0;
            // Attempt count: 1 plus retryCount when retryCount is positive; null, zero and
            // negative values all give a single attempt. Example: retryCount 2 runs i = 0, 1, 2,
            // sleeping one second after failures at i = 0 and i = 1; a failure at i = 2 returns
            // false.
            int totalTries = 1;
            if (retryCount != null && retryCount > 0)
                totalTries = totalTries + retryCount.Value;
            bool success = false;
            for (int i = 0; i < totalTries; i++)
            {
                try
                {
                    // Checked on every attempt, not only the first, so a source that disappears
                    // between attempts ends the method with false instead of leading to another
                    // File.Move.
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: file at sourcePath no longer exists: " + sourcePath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to check if file at sourcePath still exists: " + sourcePath
                        + ", Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                FileInfo sourceFI = null;

                try
                {
                    // FileInfo's constructor validates only the path string; it does not check
                    // that the file exists.
                    sourceFI = new FileInfo(sourcePath);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath
                        + ", Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // The length is read immediately before the move, because after a successful move
                // the source path no longer exists; the completion wait compares the destination
                // against this value.
                sourceFileSize = sourceFI.Length;

                try
                {
                    moveFile(sourcePath, destPath);
                    success = true;
                }
                catch (Exception e)
                {
                    // Same administrator-rights note as saveFile. An access denial is also treated
                    // as final: the condition below returns on it even when attempts remain.
                    if (e is UnauthorizedAccessException)
                    {
                        errorStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: Failed to move file from " + sourcePath + " to " + destPath
                        + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();

                    // Every failed attempt is logged with its 1-based number, but only the failure
                    // that ends the method is added to errorTracker, so a move that succeeds on a
                    // later attempt leaves the tracker unchanged.
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    if (i == (totalTries - 1) || e is UnauthorizedAccessException)
                    {
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        return false;
                    }
                }

                if (success)
                    break;

                // Reached only after a failed attempt that is not the last: a success breaks just
                // above, and the final failure has already returned.
                Thread.Sleep(1000);
            }

            // Guards the completion wait so that it runs only after a successful move.
            if (!success)
                return false;

            // Polls until destPath exists and its length equals sourceFileSize. A null
            // waitTimeOutInMs creates no Stopwatch and places no time limit on the loop, which
            // then ends only on success, cancellation or an error while reading the destination.
            if (waitUntilComplete)
            {
                Stopwatch sw = null;
                if (waitTimeOutInMs != null)
                {
                    sw = new Stopwatch();
                    sw.Start();
                }

                bool fileExists = false;
                bool sizesMatch = false;

                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    // The 10 ms sleep comes before the first check, so even a move that is already
                    // visible costs one sleep, and the loop never spins without pausing.
                    Thread.Sleep(10);

                    try
                    {
                        fileExists = System.IO.File.Exists(destPath);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to check if file at destPath exists: " + destPath
                            + ", Exception: " + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    if (fileExists)
                    {
                        FileInfo fi = null;
                        try
                        {
                            fi = new FileInfo(destPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to get FileInfo for file at destPath: " + destPath
                                + ", Exception: " + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);

                            return false;
                        }

                        // A fresh FileInfo is created on each pass so the length reflects the file
                        // as it is now.
                        long currentSize = fi.Length;

                        // Equal length is the only completion signal; the content is not compared.
                        // Example: a 5,000-byte source ends the wait at the first poll that sees a
                        // 5,000-byte destination.
                        sizesMatch = sourceFileSize == currentSize;
                    }

                    // The timeout test runs after this pass's checks, so a destination that
                    // becomes complete on the pass that crosses the limit still counts as success.
                    // sw is read only when waitTimeOutInMs is non-null, which is exactly when it
                    // was created above.
                    if (waitTimeOutInMs != null
                        && (!fileExists || !sizesMatch)
                        && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: timed out checking if file exists after moving after " + sw.ElapsedMilliseconds.ToString()
                            + "ms: " + destPath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }
                } while ((!fileExists || !sizesMatch));
            }

            return true;
        }

        /// <summary>
        /// Two-argument File.Move: source and destination may be on different volumes, in which
        /// case the framework copies and then deletes; an existing destination file makes it throw
        /// IOException.
        /// </summary>
        private static void moveFile(string sourcePath, string destPath)
        {
            System.IO.File.Move(sourcePath, destPath);
        }

        /// <summary>
        /// Convenience overload with a single attempt. Unlike moveFile, waitTimeOutInMs is a plain
        /// long here, so every completion wait on a copy has a time limit.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath,
            bool waitUntilComplete, long waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return copyFile(sourcePath, destPath, null,
            waitUntilComplete, waitTimeOutInMs,
            ref errorTracker, bwWrap);
        }
        /// <summary>
        /// Copies one file with overwrite and, if asked, waits for the copy to reach the source's
        /// size. Attempts and the access-denial rule match moveFile: 1 plus a positive retryCount
        /// tries, one second apart. Because the source stays in place, its length is read after the
        /// copy, just before the wait starts. Returns false on cancellation, on the final failed
        /// attempt, when the source has gone by the time of the wait, or when the destination does
        /// not reach the source length within waitTimeOutInMs.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath, int? retryCount,
            bool waitUntilComplete, long waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;
            bool missingParam = false;

            if (string.IsNullOrEmpty(sourcePath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: sourcePath parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: file at sourcePath " + sourcePath + " does not exist";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
            }
            if (string.IsNullOrEmpty(destPath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: destPath parameter is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: parameter missing or invalid";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            // Progress line logged in the default colour; it is not added to errorTracker.
            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                + "copying (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errorStr);

            try
            {
                //try to remove ReadOnly attribute
                FileInfo fi = new FileInfo(destPath);//simply fixes some bugs in copy / move when destination exists but is ReadOnly
                // Normal replaces the whole attribute set of an existing destination. File.Copy
                // with overwrite throws UnauthorizedAccessException when the target is read-only,
                // so this reset lets a copy land on top of an earlier read-only copy, which
                // matters for copyIniFiles, whose copies are marked read-only. When destPath does
                // not exist yet the setter throws and the empty catch ignores it.
                fi.Attributes = FileAttributes.Normal;
            }
            catch
            {
            }

            // Same attempt count rule as moveFile: retryCount 1 gives two attempts, null or 0
            // gives one.
            int totalTries = 1;
            if (retryCount != null && retryCount > 0)
                totalTries = totalTries + retryCount.Value;
            bool success = false;
            for (int i = 0; i < totalTries; i++)
            {
                try
                {
                    // overwrite true replaces an existing destination file in one step, so no
                    // separate delete is needed; a destination path that names a folder still
                    // throws.
                    copyFile(sourcePath, destPath, overwrite: true);
                    success = true;
                }
                catch (Exception e)
                {
                    if (e is UnauthorizedAccessException)
                    {
                        errorStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: Failed to copy file from " + sourcePath + " to " + destPath
                        + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();

                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    // Only the failure that ends the method reaches errorTracker; earlier failed
                    // attempts appear only in the log.
                    if (i == (totalTries - 1) || e is UnauthorizedAccessException)
                    {
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        return false;
                    }
                }

                if (success)
                    break;

                Thread.Sleep(1000);
            }

            if (!success)
                return false;

            // The source is re-checked because its length is the target for the wait; if it has
            // been removed since the copy, the method returns false even though the copy itself
            // succeeded.
            if (waitUntilComplete)
            {
                FileInfo sourceFI = null;

                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: file at sourcePath no longer exists: " + sourcePath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to check if file at sourcePath still exists: " + sourcePath
                        + ", Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                try
                {
                    sourceFI = new FileInfo(sourcePath);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath
                        + ", Exception: " + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // Read after the copy finished, unlike moveFile, where the source is gone once the
                // move is done.
                long sourceFileSize = sourceFI.Length;

                // The Stopwatch always runs here. A waitTimeOutInMs of 0 allows exactly one poll:
                // if that poll does not see a complete destination, the elapsed time is already at
                // or above 0 and the method times out.
                Stopwatch sw = new Stopwatch();
                sw.Start();

                bool fileExists = false;
                bool sizesMatch = false;

                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    // Sleeping first gives every pass a 10 ms gap, including the first.
                    Thread.Sleep(10);

                    try
                    {
                        fileExists = System.IO.File.Exists(destPath);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to check if file at destPath exists: " + destPath
                            + ", Exception: " + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    if (fileExists)
                    {
                        FileInfo fi = null;
                        try
                        {
                            fi = new FileInfo(destPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to get FileInfo for file at destPath: " + destPath
                                + ", Exception: " + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);

                            return false;
                        }

                        long currentSize = fi.Length;

                        // Length equality ends the wait; because the copy overwrites, a
                        // destination that previously held a file of another length is accepted
                        // only once it shows the source's length.
                        sizesMatch = sourceFileSize == currentSize;
                    }

                    // Checked after this pass's poll, so a destination that reaches the source
                    // length on the pass crossing the limit is accepted. Example: with a 60,000 ms
                    // limit the method gives up on the first incomplete poll made 60 s or more
                    // after the wait began.
                    if ((!fileExists || !sizesMatch)
                        && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: timed out checking if file exists after copying after " + sw.ElapsedMilliseconds.ToString()
                            + "ms: " + destPath;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }
                } while (!fileExists || !sizesMatch);
            }

            return true;
        }

        /// <summary>
        /// Three-argument File.Copy; every call in this class passes overwrite true, so an existing
        /// destination file is replaced rather than causing an IOException.
        /// </summary>
        private static void copyFile(string sourcePath, string destPath, bool overwrite)
        {
            System.IO.File.Copy(sourcePath, destPath, overwrite);
        }

        /// <summary>
        /// Quick delete: one attempt, no wait and no ThreadWrapper, with a local tracker that is
        /// discarded on return, so failures are visible only in the log and in the boolean result.
        /// A path that does not exist returns true.
        /// </summary>
        public static bool delete(string path)
        {
            NORMETOErrorTracker errorTracker = null;
            return delete(path, false, 0, ref errorTracker, null);
        }

        /// <summary>
        /// Forwards with a null retryCount, giving one attempt.
        /// </summary>
        public static bool delete(string path,
            bool waitUntilComplete, long waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return delete(path, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Removes whatever is at path, a single file or a whole folder tree. A path that is
        /// neither a file nor a folder counts as already removed and returns true. Files have their
        /// attributes reset to Normal and are deleted; folders have the attributes of the folder
        /// and everything below it reset and are deleted recursively. Either branch tries 1 plus a
        /// positive retryCount times with one second between failures, treats an access denial as
        /// final, and can then poll every 10 ms until the path is gone or waitTimeOutInMs elapses.
        /// </summary>
        public static bool delete(string path, int? retryCount,
            bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;

            // An empty path is rejected before any disk access; both existence checks below would
            // return false for it and the method would otherwise report success.
            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: path is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: parameter missing or invalid, stopping";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            // If an existence check throws, its flag stays false and the failure is recorded; the
            // method goes on with whatever the other check found.
            bool fileExists = false;
            try
            {
                fileExists = System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to check if file exists: " + path + ", Exception: " + e.Message;

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            bool directoryExists = false;
            try
            {
                directoryExists = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            // Neither flag set covers both never-existed and already-deleted, so deleting twice
            // succeeds and no wait is performed. Example: delete on a missing path with
            // waitUntilComplete true returns true at once.
            if (!fileExists
                && !directoryExists)
            {//already removed
                return true;
            }

            bool isDirectory = false;
            try
            {
                // Reads the attributes again; if the entry disappeared after the existence checks,
                // GetAttributes throws and the method returns false rather than true.
                isDirectory = checkIsDirectory(path);

            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to check if path represents file or directory exists: " + path + ", Exception: " + e.Message;

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            // File branch, chosen by the Directory attribute bit just read.
            if (!isDirectory)
            {
                // Attempt count as in moveFile: retryCount 3 gives four attempts with one-second
                // sleeps between failures.
                int totalRetries = 1;
                if (retryCount != null && retryCount > 0)
                    totalRetries = totalRetries + retryCount.Value;

                bool success = false;
                for (int i = 0; i < totalRetries; i++)
                {
                    // Reset before every attempt because File.Delete throws
                    // UnauthorizedAccessException on a read-only file, and that exception is
                    // treated as final below.
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);

                    try
                    {
                        deleteFile(path);
                        success = true;
                    }
                    catch (Exception e)
                    {
                        // As in move and copy, access denial adds the administrator-rights note
                        // and ends the attempts immediately.
                        if (e is UnauthorizedAccessException)
                        {
                            errorStr = "Please close this program and re-run it with administrator privileges.";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOErrorTracker.addLines(errorTracker, 2);
                        }

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to delete file: " + path + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();

                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        if (i == (totalRetries - 1) || e is UnauthorizedAccessException)
                        {
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            return false;
                        }
                    }

                    if (success)
                        break;

                    Thread.Sleep(1000);
                }

                if (!success)
                    return false;

                // The wait polls File.Exists every 10 ms until it reports false; the timeout is
                // consulted only while the file is still seen, so the loop ends as soon as it is
                // gone.
                if (waitUntilComplete)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    bool currentlyExists = true;

                    do
                    {
                        Thread.Sleep(10);

                        try
                        {
                            currentlyExists = System.IO.File.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to check if file exists after deletion: " + path + ", Exception: " + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);

                            return false;
                        }

                        if (currentlyExists)
                        {
                            if (sw.ElapsedMilliseconds >= waitTimeOutInMs)
                            {
                                sw.Stop();

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: timed out checking if file exists after deletion after " + sw.ElapsedMilliseconds.ToString()
                                    + "ms: " + path;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                                return false;
                            }
                        }

                    } while (currentlyExists);
                }
            }
            else
            {
                // Folder branch. Each attempt first resets attributes across the whole tree, then
                // deletes recursively; a failure in the reset is only logged and the delete is
                // tried anyway.
                int totalRetries = 1;
                if (retryCount != null && retryCount > 0)
                    totalRetries = totalRetries + retryCount.Value;
                bool success = false;
                for (int i = 0; i < totalRetries; i++)
                {
                    try//try to remove ReadOnly attributes
                    {
                        DirectoryInfo dir = new DirectoryInfo(path);

                        // A folder that is gone by the time an attempt starts means the goal is
                        // met, so the method returns true at once, skipping the wait.
                        if (!dir.Exists)
                            return true;

                        // Clears ReadOnly and other flags on the top folder itself; its contents
                        // are handled by the two passes below.
                        dir.Attributes = FileAttributes.Normal;

                        //subdirectories & files were not passing attributes, so itterate seperately to remove readonly attributes
                        FileInfo[] fileArr = dir.GetFiles("*", SearchOption.AllDirectories);
                        // GetFiles with AllDirectories returns every file in the tree in one call.
                        // Each file still present is reset to Normal so that Directory.Delete is
                        // not stopped by a read-only file deep in the tree; Exists is re-checked
                        // because the listing can go stale while the loop runs.
                        if (NORMETOArray.NotNullOrEmpty(fileArr))
                        {
                            foreach (FileInfo fileInfo in fileArr)
                            {
                                if (!fileInfo.Exists)
                                    continue;

                                System.IO.File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                            }
                        }

                        // Subfolders throughout the tree are listed the same way and reset to
                        // Normal, clearing ReadOnly set on any of them.
                        DirectoryInfo[] directoryArr = dir.GetDirectories("*", SearchOption.AllDirectories);
                        if (NORMETOArray.NotNullOrEmpty(directoryArr))
                        {
                            foreach (DirectoryInfo dirInfo in directoryArr)
                            {
                                if (!dirInfo.Exists)
                                    continue;

                                dirInfo.Attributes = FileAttributes.Normal;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Only logged, not added to errorTracker: the delete below still runs, and
                        // if a read-only entry remains it throws there and the attempt and
                        // access-denial rules take over.
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to set Attributes to Normal for directory and all sub directories and files: " + path
                            + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();

                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }

                    try
                    {
                        // recursive true removes all contents; with false, Directory.Delete would
                        // throw on a folder that is not empty.
                        deleteDirectory(path, true);
                        success = true;
                    }
                    catch (Exception e)
                    {
                        if (e is UnauthorizedAccessException)
                        {
                            errorStr = "Please close this program and re-run it with administrator privileges.";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOErrorTracker.addLines(errorTracker, 2);
                        }

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to delete directory: " + path + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();

                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        // The final attempt, or an access denial, records the error and returns
                        // false; earlier failures sleep one second and try again.
                        if (i == (totalRetries - 1) || e is UnauthorizedAccessException)
                        {
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            return false;
                        }
                    }

                    if (success)
                        break;

                    Thread.Sleep(1000);
                }

                if (!success)
                    return false;

                // The folder wait polls Directory.Exists every 10 ms, stopping with false if
                // bwWrap is cancelled, and timing out only while the folder is still seen.
                if (waitUntilComplete)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    bool currentlyExists = true;

                    do
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                            return false;

                        Thread.Sleep(10);

                        try
                        {
                            currentlyExists = Directory.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to check if directory exists after deletion: " + path + ", Exception: " + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);

                            return false;
                        }

                        if (currentlyExists)
                        {
                            if (sw.ElapsedMilliseconds >= waitTimeOutInMs)
                            {
                                sw.Stop();

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: timed out checking if directory exists after deletion after " + sw.ElapsedMilliseconds.ToString()
                                    + "ms: " + path;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                                return false;
                            }
                        }
                    } while (currentlyExists);
                }
            }

            // Reached after a successful delete and, if requested, a confirmed disappearance, in
            // either branch.
            return true;
        }

        private static void deleteFile(string path)
        {
            System.IO.File.Delete(path);
        }

        /// <summary>
        /// delete passes recursive as true in every call.
        /// </summary>
        private static void deleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        /// <summary>
        /// Treats a file as locked when it cannot be opened for read and write with no sharing
        /// because of a sharing violation, detected by the text of the IOException message. A
        /// missing file returns false without an open attempt. A handle opened by this same program
        /// also counts, because FileShare.None conflicts with any open handle.
        /// </summary>
        public static bool isFileLocked(string path)
        {
            try
            {
                if (!System.IO.File.Exists(path))
                    return false;

                FileInfo fi = new FileInfo(path);
                // The empty using block opens and immediately closes the handle; a successful open
                // means no conflicting handle was open at that moment, which can change right
                // after.
                using (fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {

                }
            }
            catch (IOException ioex)
            {
                // Both phrases must appear; an IOException with any other message falls through to
                // the final false.
                if (ioex.Message.Contains("The process cannot access the file ") && ioex.Message.Contains("because it is being used by another process."))
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// Makes the folder at path exist, including any missing parents, since
        /// Directory.CreateDirectory builds the whole chain. An existing folder returns true at
        /// once, before any logging or waiting. With waitUntilComplete the method then polls
        /// Directory.Exists every 10 ms until the folder appears, bwWrap is cancelled, or
        /// waitTimeOutInMs passes.
        /// </summary>
        public static bool createDirectory(string path,
            bool waitUntilComplete, long waitTimeOutInMs,
            ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;

            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: path is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: parameter missing or invalid, stopping";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            try
            {
                // If a file, not a folder, sits at path, this check is false and the
                // CreateDirectory call below throws IOException, which is reported as a failure to
                // create.
                if (Directory.Exists(path))
                    return true;
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                + "creating directory: " + path;

            NORMETOLog.printToLog(errorStr);

            try
            {
                // Access denial is the case that adds the administrator-rights note; every other
                // exception, such as an invalid path or a file in the way, gets only the technical
                // message.
                createDirectory(path);
            }
            catch (Exception e)
            {
                if (e is UnauthorizedAccessException)
                {
                    errorStr = "Please close this program and re-run it with administrator privileges.";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOErrorTracker.addLines(errorTracker, 2);
                }

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to create directory: " + path + ", Exception: " + e.Message;

                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);

                return false;
            }

            // The wait confirms the folder is visible, using the same 10 ms polling and timeout
            // pattern as delete.
            if (waitUntilComplete)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                bool currentlyExists = false;

                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    Thread.Sleep(10);

                    try
                    {
                        currentlyExists = Directory.Exists(path);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to check if directory exists after creation: " + path + ", Exception: " + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    // The timeout is consulted only while the folder is still missing. Example:
                    // with 60,000 ms the method gives up on the first miss seen one minute or more
                    // after the wait began, after at most about 6,000 polls.
                    if (!currentlyExists)
                    {
                        if (sw.ElapsedMilliseconds >= waitTimeOutInMs)
                        {
                            sw.Stop();

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: timed out checking if directory exists after creation after " + sw.ElapsedMilliseconds.ToString()
                                + "ms: " + path;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);

                            return false;
                        }
                    }
                } while (!currentlyExists);
            }

            return true;
        }

        /// <summary>
        /// Directory.CreateDirectory succeeds without error when the folder already exists and
        /// creates each missing parent on the way.
        /// </summary>
        private static void createDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Creates the folders named in relativePath beneath path, one level at a time, by calling
        /// createDirectory with the same wait settings for each level; because each call returns
        /// true for an existing folder, levels already present are passed over. Stops with false at
        /// the first level that fails, on cancellation between levels, or when splitting
        /// relativePath leaves no names. Example: path C:\x with relativePath a\b creates C:\x\a
        /// and then C:\x\a\b.
        /// </summary>
        public static bool addRelativePath(string path, string relativePath, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;

            // Both inputs are checked before stopping, so one call can record two missing-argument
            // messages.
            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: path is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }
            if (string.IsNullOrEmpty(relativePath))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: relativePath is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: parameter missing or invalid";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            bool pathExists = false;
            try
            {
                pathExists = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: failed to check if path exists: " + path + ", Exception: " + e.Message;

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            //create subDirectories, relative to path
            List<string> directoryList = NORMETOString.Split(relativePath, new string[] { "\\", "//", "/" }, StringSplitOptions.RemoveEmptyEntries);
            // An empty split result is reported as an error rather than treated as nothing to
            // create.
            if (!NORMETOList.NotNullOrEmpty(directoryList))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "Error: directoryList is null or empty";

                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                return false;
            }

            // currentPath grows by one segment per pass; if path itself does not exist, the first
            // createDirectory call creates it too, as Directory.CreateDirectory builds missing
            // parents.
            string currentPath = path;
            for (int i = 0; i < directoryList.Count; i++)
            {
                if (ThreadWrapper.cancelled(bwWrap))
                    return false;

                string currentDirName = directoryList[i];
                // Path.Combine inserts a separator when needed; a segment that is itself rooted,
                // such as a drive letter, replaces everything before it.
                currentPath = Path.Combine(currentPath, currentDirName);

                if (!createDirectory(currentPath, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to create directory: " + currentPath;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Kills every process whose name equals processName, given without the .exe extension as
        /// GetProcessesByName expects, and waits for each to exit through killProcess2. An empty
        /// name returns false. A failure to list processes is logged and recorded with false as the
        /// last argument to addStr, and the method still returns true.
        /// </summary>
        public static bool killProcess(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;

            if (string.IsNullOrEmpty(processName))
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "processName parameter is null or empty";

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return false;
            }

            Process[] processArr = null;
            try
            {
                // GetProcessesByName returns an empty array when nothing matches, which
                // killProcess2 reports with its nothing-found log line.
                processArr = System.Diagnostics.Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed to find processes with name(" + processName + "), Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, false);

                return true;
            }

            // killProcess2 skips this program's own process and disposes every Process in the
            // array it receives.
            return killProcess2(processArr, ref errorTracker);
        }

        /// <summary>
        /// Like killProcess by name, but matches case-insensitively: every process is listed and
        /// compared after upper-casing both names with NORMETOString.ToUpper. No match returns true
        /// without a log line.
        /// </summary>
        public static bool killProcess_ignoreCase(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;

            if (string.IsNullOrEmpty(processName))
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "processName parameter is null or empty";

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return false;
            }

            Process[] processArr = null;
            try
            {
                processArr = Process.GetProcesses();
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed to find processes with name(" + processName + "), Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, false);

                return true;
            }

            if (!NORMETOArray.NotNullOrEmpty(processArr))
                return true;

            List<Process> filteredProcessList = null;
            // The target name is upper-cased once, outside the loop; each process name is
            // upper-cased per comparison.
            string processNameUpper = NORMETOString.ToUpper(processName);
            foreach (Process process in processArr)
            {
                // Example: processName setup matches processes named Setup and SETUP, each added
                // to filteredProcessList.
                if (processNameUpper == NORMETOString.ToUpper(process.ProcessName))
                    NORMETOList.Add(ref filteredProcessList, process);
            }

            if (!NORMETOList.NotNullOrEmpty(filteredProcessList))
                return true;

            // Only the matching processes are handed on to be killed.
            return killProcess2(NORMETOList.ToArray(filteredProcessList), ref errorTracker);
        }

        /// <summary>
        /// Kills one process by PID. A PID with no running process makes GetProcessById throw
        /// ArgumentException; that is logged and recorded, and the method returns true, treating an
        /// absent process as nothing left to kill.
        /// </summary>
        public static bool killProcess(int processId, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;
            Process process = null;

            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed to find process with PID(" + processId.ToString() + "), Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return true;
            }

            return killProcess2(process != null ? new Process[] { process } : null, ref errorTracker);
        }

        /// <summary>
        /// Kills each process in the array except the current one and waits for each to exit, one
        /// at a time, in five-second slices with a log line per slice; there is no overall time
        /// limit. One exception ends the loop, so processes after the failing one are neither
        /// killed nor waited on, but the finally still disposes every Process in the array. The
        /// result is true in every case; failures show only in the log and errorTracker.
        /// </summary>
        private static bool killProcess2(Process[] processArr, ref NORMETOErrorTracker errorTracker)
        {
            // The current process's PID is skipped so that a name match on this program cannot
            // terminate it.
            int currentProcessId = Process.GetCurrentProcess().Id;
            string logStr = null;
            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (Process process in processArr)
                    {
                        if (process.Id == currentProcessId)
                            continue;

                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "killing matching process, name: " + process.ProcessName;

                        NORMETOLog.printToLog(logStr);
                        // Process.Kill requests termination and returns at once; it throws if the
                        // process has already exited or cannot be accessed, which ends the whole
                        // loop through the catch below.
                        process.Kill();

                        // WaitForExit(5000) returns after at most five seconds; the do-while
                        // repeats until HasExited is true, logging each round.
                        do
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "waiting for process to end, name: " + process.ProcessName;

                            NORMETOLog.printToLog(logStr);
                            process.WaitForExit(5000);
                        } while (!process.HasExited);

                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "sucessfully killed process, name: " + process.ProcessName;

                        NORMETOLog.printToLog(logStr, Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "failed to kill hanging process of the service, Exception: " + e.Message;

                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);
                }
                finally
                {
                    // Every Process handle is released even after a failure; exceptions from
                    // Dispose are ignored so one bad entry does not stop the rest.
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (Process process in processArr)
                        {
                            try
                            {
                                process.Dispose();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached for a null or empty array, logged in a warning colour rather than as an
                // error.
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "did not find any matching processes to kill";

                NORMETOLog.printToLog(logStr, Color.DarkGoldenrod);
            }

            return true;
        }

        /// <summary>
        /// Blocks until the process with processId exits, checking every five seconds with a log
        /// line, with no overall limit. A PID with no running process makes GetProcessById throw;
        /// that is logged and recorded, and the method returns true. An error while waiting returns
        /// false. The Process is disposed in the finally either way.
        /// </summary>
        public static bool waitForProcessToExit(int processId, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;
            Process process = null;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed retrieve processes with id, Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return true;
            }

            if (process == null)
                return true;

            try
            {
                do
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "waiting for process to end, name: " + process.ProcessName;

                    NORMETOLog.printToLog(logStr);
                    process.WaitForExit(5000);
                } while (!process.HasExited);

                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "process exited, name: " + process.ProcessName;

                NORMETOLog.printToLog(logStr, Color.DarkGreen);
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed to wait for process to exit, Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                // Returned after logging; the finally still disposes the process before the method
                // exits.
                return false;
            }
            finally
            {
                if (process != null)
                {
                    try
                    {
                        process.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Waits, one after another, for every process whose name equals processName to exit, in
        /// five-second slices. If listing fails, the error is recorded, processArr stays null and
        /// the method takes the nothing-found branch. An error while waiting is recorded and the
        /// method still returns true; only an empty name returns false.
        /// </summary>
        public static bool waitForProcessToExit(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;
            
            if (string.IsNullOrEmpty(processName))
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "processName parameter is null or empty";

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return false;
            }

            Process[] processArr = null;
            try
            {
                processArr = Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed retrieve processes with name, Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);
            }

            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (Process process in processArr)
                    {
                        // Processes are waited on in array order, so the method returns only after
                        // the last of them has exited.
                        do
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "waiting for process to end, name: " + process.ProcessName;

                            NORMETOLog.printToLog(logStr);
                            process.WaitForExit(5000);
                        } while (!process.HasExited);

                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "process exited, name: " + process.ProcessName;

                        NORMETOLog.printToLog(logStr, Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "failed to wait for process to exit, Exception: " + e.Message;

                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);
                }
                finally
                {
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (Process process in processArr)
                        {
                            try
                            {
                                process.Dispose();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            else
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "did not find any matching processes";

                NORMETOLog.printToLog(logStr, Color.DarkGoldenrod);
            }

            return true;
        }

        /// <summary>
        /// Fetches the resource at url with WebClient and writes the bytes to path, creating the
        /// file or overwriting an existing one. Both arguments are checked before stopping, so an
        /// empty url and an empty path give two messages. Any failure, such as a malformed URI, a
        /// network or HTTP error, or a folder in path that does not exist, is logged and recorded
        /// and returns false.
        /// </summary>
        public static bool downloadFile(string url, string path, ref NORMETOErrorTracker errorTracker)
        {
            string logStr = null;

            bool missingParam = false;
            if (string.IsNullOrEmpty(url))
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "url parameter is null or empty";

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                missingParam = true;
            }
            if (string.IsNullOrEmpty(path))
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "path parameter is null or empty";

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                missingParam = true;
            }

            if (missingParam)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "parameter missing or invalid";

                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);
                NORMETOLog.printToLog(logStr, Color.DarkRed);

                return false;
            }

            try
            {
                // The WebClient is disposed by the using block after the write.
                using (System.Net.WebClient web = new System.Net.WebClient())
                {
                    // new Uri throws UriFormatException for a relative or malformed string, which
                    // the catch below turns into false.
                    Uri uri = new Uri(url);
                    web.DownloadData(uri);
                    byte[] data = web.DownloadData(uri);

                    // The whole response is held in memory and written in one call after the
                    // download has finished, so a failed download writes no file.
                    System.IO.File.WriteAllBytes(path, data);
                }
            }
            catch (Exception e)
            {
                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                    + "failed to download file, url: " + url
                    + ", path: " + path
                    + ", Exception: " + e.Message;

                NORMETOLog.printToLog(logStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, logStr, true);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the file's MD5 as 32 lowercase hexadecimal characters, or null if the file
        /// cannot be opened or read. BitConverter.ToString gives upper-case pairs joined by dashes,
        /// such as AB-01-FF; removing the dashes and lower-casing turns that into ab01ff.
        /// </summary>
        public static string calculateMd5Checksum(string path)
        {
            try
            {
                using (var md5 = System.Security.Cryptography.MD5.Create())
                {
                    // OpenRead shares for reading only, so a file another process has open for
                    // writing cannot be hashed and null is returned.
                    using (var stream = System.IO.File.OpenRead(path))
                    {
                        var hash = md5.ComputeHash(stream);
                        return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                    }
                }
            }
            catch (Exception e)
            {
            }

            // Also the result for a null or empty path, since OpenRead throws on those and the
            // catch swallows the exception.
            return null;
        }

        /// <summary>
        /// Wraps a DriveInfo so drives can be sorted by the cached comparers below; the drive is
        /// fixed at construction and exposed read-only.
        /// </summary>
        public class DriveInfoWrapper
        {
            //constructors
            public DriveInfoWrapper(DriveInfo driveInfo)
            {
                this.driveInfo = driveInfo;
            }

            //variables
            private DriveInfo driveInfo;

            //properties
            public DriveInfo DriveInfoProp
            {
                get
                {
                    return driveInfo;
                }
            }

            //methods
            public static List<DriveInfoWrapper> getFromDriveInfoArr(DriveInfo[] driveInfoArr)
            {
                // Returns null, not an empty list, for a null or empty array; otherwise one
                // wrapper per drive, in the array's order.
                if (!NORMETOArray.NotNullOrEmpty(driveInfoArr))
                    return null;

                List<DriveInfoWrapper> diwList = null;
                foreach (DriveInfo di in driveInfoArr)
                    NORMETOList.Add(ref diwList, new DriveInfoWrapper(di));

                return diwList;
            }

            /// <summary>
            /// Created on the first call to CompareAvailableFreeSpace and reused by every later
            /// call.
            /// </summary>
            [NonSerialized]
            [XmlIgnore]
            private static IComparer<DriveInfoWrapper> AvailableFreeSpaceComparer;
            public static IComparer<DriveInfoWrapper> CompareAvailableFreeSpace()
            {
                if (AvailableFreeSpaceComparer == null)
                    AvailableFreeSpaceComparer = new ComparerClasses.CompareAvailableFreeSpace();

                return AvailableFreeSpaceComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<DriveInfoWrapper> DriveNameComparer;
            public static IComparer<DriveInfoWrapper> CompareDriveName()
            {
                if (DriveNameComparer == null)
                    DriveNameComparer = new ComparerClasses.CompareDriveName();

                return DriveNameComparer;
            }

            public class ComparerClasses
            {
                public class CompareAvailableFreeSpace : IComparer<DriveInfoWrapper>
                {
                    public int Compare(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        // Compares free bytes as long values. Reading AvailableFreeSpace on a
                        // drive that is not ready throws IOException; getTempOutputPath removes
                        // such drives before sorting with this comparer.
                        return a.driveInfo.AvailableFreeSpace.CompareTo(b.driveInfo.AvailableFreeSpace);
                    }
                }

                public class CompareDriveName : IComparer<DriveInfoWrapper>
                {
                    public int Compare(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        // Culture-sensitive string comparison of names such as C:\ and D:\, which
                        // orders drives alphabetically by letter.
                        return a.driveInfo.Name.CompareTo(b.driveInfo.Name);
                    }
                }
            }
        }

        //variables
        public abstract class FileBase
        {
            //constructors
            public FileBase()
            {
            }

            /// <summary>
            /// Stores fullPath and fills the other fields at once through refresh; success reports
            /// whether every step refresh attempted worked.
            /// </summary>
            public FileBase(string fullPath, bool fullPathRequired, bool exists,
                bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker,
                out bool success, bool calculateMd5 = false)
            {
                this.fullPath = fullPath;

                refresh(fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, calculateMd5);
            }

            //variables
            public bool? isDirectory;
            /// <summary>
            /// For a file, the name without its extension; for a folder, the folder's own name;
            /// null until refresh reads an existing entry.
            /// </summary>
            public string name;
            /// <summary>
            /// Includes the leading dot, as Path.GetExtension returns it, for example .txt; empty
            /// for a file without an extension and not set for folders.
            /// </summary>
            public string extension;
            /// <summary>
            /// The containing folder of fullPath, from Path.GetDirectoryName; null for a drive
            /// root.
            /// </summary>
            public string path;
            /// <summary>
            /// Not filled by refresh; it keeps whatever a caller assigns, and CompareRelativePath
            /// orders by it as it stands.
            /// </summary>
            public string relativePath;
            /// <summary>
            /// Absolute path of the entry; refresh reads every other field from it.
            /// </summary>
            public string fullPath;
            /// <summary>
            /// Length in bytes for files; left unset for folders.
            /// </summary>
            public long? size;
            /// <summary>
            /// CreationTime of the entry, in local time.
            /// </summary>
            public DateTime? createdDT;
            /// <summary>
            /// LastWriteTime of the entry, in local time.
            /// </summary>
            public DateTime? lastModifiedDT;
            /// <summary>
            /// The file's whole content, loaded only when refresh runs with getData on a file;
            /// clearData drops it.
            /// </summary>
            public byte[] data;
            /// <summary>
            /// Lowercase hex MD5 from calculateMd5Checksum when refresh runs with calculateMd5 on a
            /// file; null if hashing failed.
            /// </summary>
            public string md5Hash;
            public object originalObj;

            //methods
            public void refresh(bool fullPathRequired, bool exists,
                bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker,
                out bool success, bool calculateMd5 = false)
            {
                //exists should only be true if file if known to exist

                NORMETOErrorTracker.Item.Level errorLevel = NORMETOErrorTracker.Item.Level.Warning;
                // mustExist only raises the level of every error refresh records, from Warning to
                // Error_Fatal; it does not change which checks run or what success reports.
                if (mustExist)
                    errorLevel = NORMETOErrorTracker.Item.Level.Error_Fatal;

                // success starts true and each failed step sets it false without stopping later
                // steps, so one call can record several errors and still fill the fields it
                // managed to read; only the getData failures return early.
                success = true;
                string errorStr = null;

                // An empty fullPath is an error only when fullPathRequired or getData is set;
                // otherwise, and whenever exists is false, refresh reads nothing, leaves every
                // field as it was and reports success.
                if (string.IsNullOrEmpty(fullPath) && (fullPathRequired || getData))
                {
                    success = false;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: fullPath is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                else if (!string.IsNullOrEmpty(fullPath) && exists)
                {
                    try//get isDirectory
                    {
                        // GetAttributes throws for a path that is gone, so with exists true a
                        // missing entry gives success false; getIniFiles relies on this to test
                        // whether its folders and ini files are present.
                        isDirectory = new bool?((System.IO.File.GetAttributes(fullPath) & FileAttributes.Directory) == FileAttributes.Directory);
                    }
                    catch (Exception e)
                    {
                        success = false;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to get FileAttributes (i.e. Directory) from " + fullPath + ", Exception: " + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }

                    // If the attribute read failed, isDirectory keeps its previous value; on a
                    // fresh object that is null and every step below is skipped.
                    if (isDirectory != null)
                    {
                        if (!(bool)isDirectory)//file
                        {
                            // Hashing runs before the other fields; a failed hash leaves md5Hash
                            // null and does not change success.
                            if (calculateMd5)
                                md5Hash = NORMETOFile.calculateMd5Checksum(fullPath);

                            //name
                            try
                            {
                                // Only the last extension is split off, so report.tar.gz gives
                                // name report.tar and extension .gz.
                                name = Path.GetFileNameWithoutExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: failed to get file name from " + fullPath + ", Exception: " + e.Message;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            //extension
                            try
                            {
                                extension = Path.GetExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: failed to get extension from " + fullPath + ", Exception: " + e.Message;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            try
                            {
                                FileInfo fi = new FileInfo(fullPath);

                                // Length, CreationTime and LastWriteTime all come from one
                                // FileInfo, which reads them from the disk on first access.
                                size = fi.Length;
                                createdDT = fi.CreationTime;
                                lastModifiedDT = fi.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: failed to get FileInfo from " + fullPath + ", Exception: " + e.Message;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            // With getData the file must still exist right now; both this check
                            // and a failed read return at once, leaving the fields read so far in
                            // place.
                            if (getData)
                            {
                                if (!System.IO.File.Exists(fullPath))
                                {
                                    success = false;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: " + fullPath + " does not exist";

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                                    return;
                                }

                                // getBytesFromFile logs and records its own failure first; the
                                // lines below then add a second message at refresh's error level.
                                success = NORMETOFile.getBytesFromFile(fullPath, ref errorTracker, out data);

                                if (!success)
                                {
                                    success = false;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: failed to read " + fullPath + " into byte array";

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                                    return;
                                }
                            }
                        }
                        else//directory
                        {
                            // For a folder only name and the two timestamps are read; size,
                            // extension, data and md5Hash keep their previous values.
                            try
                            {
                                DirectoryInfo di = new DirectoryInfo(fullPath);

                                name = di.Name;
                                createdDT = di.CreationTime;
                                lastModifiedDT = di.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: failed to get DirectoryInfo from " + fullPath + ", Exception: " + e.Message;

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }
                        }

                        //path
                        try
                        {
                            // Runs for files and folders alike; Path.GetDirectoryName returns null
                            // for a root such as C:\, leaving path null.
                            path = Path.GetDirectoryName(fullPath);
                        }
                        catch (Exception e)
                        {
                            success = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to get path from " + fullPath + ", Exception: " + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, errorLevel);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        }
                    }
                }
            }

            /// <summary>
            /// Drops the loaded bytes while keeping the metadata; File extends it to also release
            /// pieces and the zip entry.
            /// </summary>
            public virtual void clearData()
            {
                data = null;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> IsDirectoryComparer;
            /// <summary>
            /// Each comparer is created lazily on first request and then shared by every caller.
            /// </summary>
            public static IComparer<FileBase> CompareIsDirectory()
            {
                if (IsDirectoryComparer == null)
                    IsDirectoryComparer = new ComparerClasses.CompareIsDirectory();

                return IsDirectoryComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> FullPathComparer;
            public static IComparer<FileBase> CompareFullPath()
            {
                if (FullPathComparer == null)
                    FullPathComparer = new ComparerClasses.CompareFullPath();

                return FullPathComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> RelativePathComparer;
            public static IComparer<FileBase> CompareRelativePath()
            {
                if (RelativePathComparer == null)
                    RelativePathComparer = new ComparerClasses.CompareRelativePath();

                return RelativePathComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> NameComparer;
            public static IComparer<FileBase> CompareName()
            {
                if (NameComparer == null)
                    NameComparer = new ComparerClasses.CompareName();

                return NameComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> ExtensionComparer;
            public static IComparer<FileBase> CompareExtension()
            {
                if (ExtensionComparer == null)
                    ExtensionComparer = new ComparerClasses.CompareExtension();

                return ExtensionComparer;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> RelativePathAndNameAndExtensionComparer;
            public static IComparer<FileBase> CompareRelativePathAndNameAndExtension()
            {
                if (RelativePathAndNameAndExtensionComparer == null)
                    RelativePathAndNameAndExtensionComparer = new ComparerClasses.CompareRelativePathAndNameAndExtension();

                return RelativePathAndNameAndExtensionComparer;
            }

            public class ComparerClasses
            {
                public class CompareIsDirectory : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Orders entries with isDirectory null first, then files, then folders,
                    /// because false.CompareTo(true) is negative. getTempOutputPath and getIniFiles
                    /// sort with it and then search with a template whose isDirectory is false to
                    /// pull out all files.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        if (a.isDirectory == null)
                        {
                            if (b.isDirectory == null)
                                return 0;
                            else
                                return -1;
                        }
                        else
                        {
                            if (b.isDirectory == null)
                                return 1;
                            else

                                return a.isDirectory.Value.CompareTo(b.isDirectory.Value);
                        }
                    }
                }

                public class CompareFullPath : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        // string.Compare without options is culture-sensitive and case-sensitive,
                        // and places a null path before any non-null one; two nulls compare equal.
                        return string.Compare(a.fullPath, b.fullPath);
                    }
                }

                public class CompareRelativePath : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        // Same null and culture rules as CompareFullPath, applied to relativePath.
                        return string.Compare(a.relativePath, b.relativePath);
                    }
                }

                public class CompareName : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        // Same null and culture rules, applied to name.
                        return string.Compare(a.name, b.name);
                    }
                }

                public class CompareExtension : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        // Same null and culture rules, applied to extension with its dot.
                        return string.Compare(a.extension, b.extension);
                    }
                }

                public class CompareRelativePathAndNameAndExtension : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        // relativePath decides first, then name, then extension, each later key
                        // only breaking ties. Example: two entries with equal relativePath and
                        // names a and b are ordered by name without looking at their extensions.
                        int temp = ComparerClasses.CompareRelativePath.CompareStatic(a, b);
                        if (temp != 0)
                            return temp;

                        temp = ComparerClasses.CompareName.CompareStatic(a, b);
                        if (temp != 0)
                            return temp;

                        return ComparerClasses.CompareExtension.CompareStatic(a, b);
                    }
                }
            }
        }

        /// <summary>
        /// Adds child entries, piece entries and a second File held in zip to FileBase, along with
        /// static helpers that list, move, copy and delete whole trees of entries.
        /// </summary>
        public class File : FileBase
        {
            //constructors
            public File() : base()
            {
            }

            /// <summary>
            /// Same contract as FileBase's constructor: every field is filled by refresh before
            /// this body runs.
            /// </summary>
            public File(string fullPath, bool fullPathRequired,
                bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker,
                out bool success, bool calculateMd5 = false)
                : base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, calculateMd5)
            {
            }

            //variables
            public File zip;
            /// <summary>
            /// Children of a folder, filled by initSubList, or by getListForPath when
            /// putSubInMainList is false.
            /// </summary>
            public List<File> subList;
            /// <summary>
            /// Set by FilePiece.getListForPath to the pieces it found, sorted by orderId, and reset
            /// to null by clearData.
            /// </summary>
            public List<FilePiece> pieceList;

            //methods
            public bool readyForSplit()
            {
                // True only for a file entry with a name, an extension, a containing folder, a
                // size above zero and loaded data. A folder never qualifies because refresh sets
                // neither its extension nor its size, and a file without an extension does not
                // qualify either.
                return !string.IsNullOrEmpty(name)
                           && !string.IsNullOrEmpty(extension)
                           && !string.IsNullOrEmpty(path)
                           && size != null
                           && size.Value > 0
                           && NORMETOArray.NotNullOrEmpty(data);
            }

            /// <summary>
            /// Releases this file's data, forgets its piece list and clears the zip entry's data,
            /// so one call frees everything loaded for the file.
            /// </summary>
            public override void clearData()
            {
                base.clearData();

                pieceList = null;
                if (zip != null)
                    zip.clearData();
            }

            /// <summary>
            /// Fills subList from this entry's fullPath with no pattern; getSub true and
            /// putSubInMainList false make each child folder's own subList fill recursively, so the
            /// whole tree below is loaded.
            /// </summary>
            public bool initSubList(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                return getListForPath(fullPath, null, true, false, false, ref subList, ref errorTracker, bwWrap);
            }

            /// <summary>
            /// Creates File entries for the contents of path. If path is a file, nothing is added
            /// and true is returned. searchPattern filters this level only, unless searchSub passes
            /// it down; getSub decides whether child folders are expanded; putSubInMainList puts
            /// descendants into subFileList itself instead of into each folder's subList. An
            /// unreadable child ends the listing with false; cancellation during the child loop
            /// returns true with the entries gathered so far.
            /// </summary>
            public static bool getListForPath(string path, string searchPattern,
                bool getSub, bool searchSub, bool putSubInMainList, ref List<File> subFileList,
                ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap, bool calculateMd5 = false)
            {
                // Cancellation before any work returns false, unlike cancellation during the child
                // loop, which returns true.
                if (ThreadWrapper.cancelled(bwWrap))
                    return false;

                string errorStr = null;

                bool missingParam = false;

                if (string.IsNullOrEmpty(path))
                {
                    missingParam = true;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: path is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter missing or invalid, stopping";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                bool success = false;
                // exists and mustExist are true, so a path that cannot be read is recorded at
                // fatal level and stops the listing; getData false keeps file contents out of
                // memory.
                File currentFile = new File(path, true, true, true, false, ref errorTracker, out success, calculateMd5);
                if (!success)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to init File from path (" + path + ")";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // A file at path has no children, so listing ends here with true and nothing added
                // to subFileList.
                if (currentFile.isDirectory == null || !((bool)currentFile.isDirectory))
                {//file
                    return true;//reached end of list
                }

                //directory
                string[] subPathArr = null;
                try
                {
                    // Without a pattern, GetFileSystemEntries returns every file and folder at
                    // this level; with one, the pattern filters folders as well as files, so *.txt
                    // also leaves out subfolders whose names do not match.
                    if (string.IsNullOrEmpty(searchPattern))
                        subPathArr = Directory.GetFileSystemEntries(path);
                    else
                        subPathArr = Directory.GetFileSystemEntries(path, searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";

                    if (e != null && !string.IsNullOrEmpty(e.Message))
                        errorStr = errorStr + ":" + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // An empty folder adds nothing and succeeds.
                if (!NORMETOArray.NotNullOrEmpty(subPathArr))
                    return true;//reached end of list

                foreach (string subPath in subPathArr)
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return true;

                    if (string.IsNullOrEmpty(subPath))
                        continue;

                    // Each child is read with the same strict flags; one child that cannot be read
                    // ends the listing with false, leaving the entries already added in the list.
                    File subFile = new File(subPath, true, true, true, false, ref errorTracker, out success, calculateMd5);

                    if (!success)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to retrieve sub file/folder info for subPath(" + subPath + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    // Child folders are expanded only when getSub is set. Example: for a root
                    // holding folder a with file a\x.txt, putSubInMainList true produces the flat
                    // list [x.txt, a], because a folder's contents are added before the folder
                    // itself; putSubInMainList false produces [a] with a.subList holding [x.txt].
                    if ((subFile.isDirectory != null && (bool)subFile.isDirectory) & getSub)
                    {
                        if (putSubInMainList)
                        {
                            // searchSub decides whether deeper levels use the same pattern; when
                            // it is false they list everything.
                            if (!getListForPath(subPath, searchSub ? searchPattern : null, getSub, searchSub, putSubInMainList, ref subFileList, ref errorTracker, bwWrap, calculateMd5))
                                return false;
                        }
                        else
                        {
                            if (!getListForPath(subPath, searchSub ? searchPattern : null, getSub, searchSub, putSubInMainList, ref subFile.subList, ref errorTracker, bwWrap, calculateMd5))
                                return false;
                        }
                    }

                    // Each child is added after its own subtree, which gives the
                    // contents-before-folder order shown above.
                    NORMETOList.Add(ref subFileList, subFile);
                }

                return true;
            }

            /// <summary>
            /// Moves each entry of fileList into outputDirectoryPath, which must already exist. A
            /// first pass checks every entry, a known kind, a name, an extension for files, a full
            /// path and presence on disk, plus the output folder, collecting every problem before
            /// failing. A second pass moves each file with a ten-minute wait and, for each folder,
            /// makes or reuses a same-named folder in the output, loads its children and recurses.
            /// Source folders stay in place; only their files are moved out.
            /// </summary>
            public static bool moveList(List<File> fileList, string outputDirectoryPath,
                ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool missingParam = false;
                string errorStr = null;

                if (NORMETOList.NotNullOrEmpty(fileList))
                {
                    foreach (File file in fileList)
                    {
                        // Starts true per entry and is cleared by any missing field, so the disk
                        // check below runs only for entries that passed the field checks.
                        bool allReqComplete = true;

                        if (file.isDirectory == null)
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.isDirectory from fileList is null";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                        else if (!((bool)file.isDirectory))//file
                        {
                            // Files need an extension because the target name is rebuilt as name
                            // plus extension; folders are not checked for one.
                            if (string.IsNullOrEmpty(file.extension))
                            {
                                missingParam = true;
                                allReqComplete = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: NORMETOFile.File(file).extension from fileList is null or empty";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);
                            }
                        }
                        if (string.IsNullOrEmpty(file.name))
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.name from fileList is null or empty";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                        if (string.IsNullOrEmpty(file.fullPath))
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.fullPath from fileList is null or empty";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }

                        // Presence on disk is checked only for complete entries, by kind:
                        // Directory.Exists for folders and File.Exists for files.
                        if (allReqComplete)
                        {
                            if ((bool)file.isDirectory)
                            {
                                try
                                {
                                    if (!Directory.Exists(file.fullPath))
                                    {
                                        missingParam = true;

                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                         + "Error: NORMETOFile.File(directory) from fileList at fullPath(" + file.fullPath
                                                                         + ") from fileList does not exist";

                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    missingParam = true;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                    + "Error: failed to check if directory at at NORMETOFile.File.fullPath(" + file.fullPath
                                                                    + ") from fileList exists, Exception";

                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr = errorStr + ":" + e.Message;

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.Red);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (!System.IO.File.Exists(file.fullPath))
                                    {
                                        missingParam = true;

                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                         + "Error: NORMETOFile.File from fileList at fullPath(" + file.fullPath
                                                                         + ") from fileList does not exist";

                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    missingParam = true;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                    + "Error: failed to check if file at at NORMETOFile.File.fullPath(" + file.fullPath
                                                                    + ") from fileList exists, Exception";

                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr = errorStr + ":" + e.Message;

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.Red);
                                }
                            }
                        }
                    }
                }

                // The output folder is checked even when fileList is empty, so a bad output path
                // fails regardless of the list.
                if (string.IsNullOrEmpty(outputDirectoryPath))
                {
                    missingParam = true;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "Error: outputDirectoryPath is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(outputDirectoryPath))
                        {
                            missingParam = true;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: directory at outputDirectoryPath does not exist";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                    }
                    catch (Exception e)
                    {
                        missingParam = true;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                         + "Error: failed to check if directory at outputDirectoryPath exists, Exception";

                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr = errorStr + ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                    }
                }

                // One summary error follows the individual messages, and nothing is moved when any
                // check failed.
                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter is missing";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);

                    return false;
                }

                // A null or empty list is valid and moves nothing, once the output folder has
                // passed its checks.
                if (!NORMETOList.NotNullOrEmpty(fileList))
                    return true;

                //process
                foreach (File file in fileList)
                {
                    // The first pass returned false if any entry had a null isDirectory, so the
                    // cast here reads a value that is present.
                    if ((bool)file.isDirectory)
                    {
                        try
                        {
                            // Checked again at move time; a folder gone since the first pass ends
                            // the method with false, and entries moved earlier stay where they
                            // were moved.
                            if (!Directory.Exists(file.fullPath))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: NORMETOFile.File(directory).fullPath(" + file.fullPath
                                                                 + ") in fileList does not exist";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);

                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                               + "Error: failed to check if NORMETOFile.File.fullPath(directory).fullPath(" + file.fullPath
                                                               + ") in fileList exists, Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        string subDirectoryPath = null;
                        try
                        {
                            // The folder keeps its name: moving C:\in\docs into D:\out targets
                            // D:\out\docs.
                            subDirectoryPath = Path.Combine(outputDirectoryPath, file.name);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to create subDirectoryPath (" + outputDirectoryPath + " + " + file.name + "), Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        bool subPathExists = false;
                        try
                        {
                            subPathExists = Directory.Exists(subDirectoryPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to check if subDirectoryPath(" + subDirectoryPath + ") exists, Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        // An existing folder with that name is reused and the contents merged into
                        // it; a missing one is created with a one-minute wait.
                        if (!subPathExists)
                        {
                            if (!createDirectory(subDirectoryPath, true, 60000, ref errorTracker, bwWrap))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: failed to create subDirectoryPath(" + subDirectoryPath + ")";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);

                                return false;
                            }
                        }

                        // Loads this folder's children so the recursive call can move them into
                        // subDirectoryPath.
                        if (!file.initSubList(ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to initSubList(...) for file/directory (" + file.fullPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        // Recursion handles each level the same way, so nested folders are rebuilt
                        // under subDirectoryPath and their files moved one by one.
                        if (!moveList(file.subList, subDirectoryPath, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to move NORMETOFile.File.subList files/directories from fileList to subDirectoryPath("
                                                             + subDirectoryPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }
                    }
                    else//file
                    {
                        string outputFilePath = null;
                        try
                        {
                            // name plus extension rebuilds the file name, so C:\in\a.txt goes to
                            // D:\out\a.txt; there is no renaming, and a file already at that path
                            // makes the move fail.
                            outputFilePath = Path.Combine(outputDirectoryPath, file.name + file.extension);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to create outputFilePath(" + outputDirectoryPath
                                                             + " + " + file.name + "), Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        // One attempt, waiting up to ten minutes for the moved file to appear at
                        // full size; a failure stops all remaining entries.
                        if (!moveFile(file.fullPath, outputFilePath, true, 600000, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to move NORMETOFile.File.fullPath(" + file.fullPath + ") to outputPathDirectory(" + outputDirectoryPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }
                    }
                }

                // Reached only when every entry and every nested folder was handled.
                return true;//reached end of list
            }

            /// <summary>
            /// Same two passes as moveList, with copies in place of moves: files are copied with
            /// overwrite and a ten-minute completion wait, so sources stay and same-named files in
            /// the output are replaced. Folders are recreated or reused by name and filled
            /// recursively.
            /// </summary>
            public static bool copyList(List<File> fileList, string outputDirectoryPath,
                ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool missingParam = false;
                string errorStr = null;

                if (NORMETOList.NotNullOrEmpty(fileList))
                {
                    foreach (File file in fileList)
                    {
                        bool allReqComplete = true;

                        if (file.isDirectory == null)
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.isDirectory from fileList is null";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                        else if (!((bool)file.isDirectory))//file
                        {
                            if (string.IsNullOrEmpty(file.extension))
                            {
                                missingParam = true;
                                allReqComplete = false;

                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: NORMETOFile.File(file).extension from fileList is null or empty";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);
                            }
                        }
                        if (string.IsNullOrEmpty(file.name))
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.name from fileList is null or empty";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                        if (string.IsNullOrEmpty(file.fullPath))
                        {
                            missingParam = true;
                            allReqComplete = false;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: NORMETOFile.File.fullPath from fileList is null or empty";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }

                        if (allReqComplete)
                        {
                            if ((bool)file.isDirectory)
                            {
                                try
                                {
                                    if (!Directory.Exists(file.fullPath))
                                    {
                                        missingParam = true;

                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                         + "Error: NORMETOFile.File(directory) from fileList at fullPath(" + file.fullPath
                                                                         + ") from fileList does not exist";

                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    missingParam = true;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                    + "Error: failed to check if directory at at NORMETOFile.File.fullPath(" + file.fullPath
                                                                    + ") from fileList exists, Exception";

                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr = errorStr + ":" + e.Message;

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.Red);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (!System.IO.File.Exists(file.fullPath))
                                    {
                                        missingParam = true;

                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                         + "Error: NORMETOFile.File from fileList at fullPath(" + file.fullPath
                                                                         + ") from fileList does not exist";

                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    missingParam = true;

                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                    + "Error: failed to check if file at at NORMETOFile.File.fullPath(" + file.fullPath
                                                                    + ") from fileList exists, Exception";

                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr = errorStr + ":" + e.Message;

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.Red);
                                }
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(outputDirectoryPath))
                {
                    missingParam = true;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "Error: outputDirectoryPath is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(outputDirectoryPath))
                        {
                            missingParam = true;

                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: directory at outputDirectoryPath does not exist";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                    }
                    catch (Exception e)
                    {
                        missingParam = true;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                         + "Error: failed to check if directory at outputDirectoryPath exists, Exception";

                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr = errorStr + ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                    }
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter is missing";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);

                    return false;
                }

                // As in moveList, an empty list is accepted after the output folder checks.
                if (!NORMETOList.NotNullOrEmpty(fileList))
                    return true;

                //process
                foreach (File file in fileList)
                {
                    if ((bool)file.isDirectory)
                    {
                        try
                        {
                            if (!Directory.Exists(file.fullPath))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: NORMETOFile.File(directory).fullPath(" + file.fullPath
                                                                 + ") in fileList does not exist";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);

                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                               + "Error: failed to check if NORMETOFile.File.fullPath(directory).fullPath(" + file.fullPath
                                                               + ") in fileList exists, Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        string subDirectoryPath = null;
                        try
                        {
                            // The target folder is the source folder's name under the output
                            // folder, as in moveList.
                            subDirectoryPath = Path.Combine(outputDirectoryPath, file.name);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to create subDirectoryPath (" + outputDirectoryPath + " + " + file.name + "), Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        bool subPathExists = false;
                        try
                        {
                            subPathExists = Directory.Exists(subDirectoryPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to check if subDirectoryPath(" + subDirectoryPath + ") exists, Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        if (!subPathExists)
                        {
                            if (!createDirectory(subDirectoryPath, true, 60000, ref errorTracker, bwWrap))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                                 + "Error: failed to create subDirectoryPath(" + subDirectoryPath + ")";

                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);

                                return false;
                            }
                        }

                        if (!file.initSubList(ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to initSubList(...) for file/directory (" + file.fullPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        // Recursion copies each child list into the matching new folder, so the
                        // copied tree mirrors the source structure.
                        if (!copyList(file.subList, subDirectoryPath, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to copy NORMETOFile.File.subList files/directories from fileList to subDirectoryPath("
                                                             + subDirectoryPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }
                    }
                    else//file
                    {
                        string outputFilePath = null;
                        try
                        {
                            outputFilePath = Path.Combine(outputDirectoryPath, file.name + file.extension);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to create outputFilePath(" + outputDirectoryPath
                                                             + " + " + file.name + "), Exception";

                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr = errorStr + ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }

                        // Unlike moveList, an existing file of the same name is replaced, because
                        // copyFile copies with overwrite.
                        if (!copyFile(file.fullPath, outputFilePath, true, 600000, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                             + "Error: failed to copy NORMETOFile.File.fullPath(" + file.fullPath + ") to outputPathDirectory(" + outputDirectoryPath + ")";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);

                            return false;
                        }
                    }
                }

                return true;//reached end of list
            }

            /// <summary>
            /// Deletes this entry's file or folder tree with one attempt and no wait; an entry
            /// already gone counts as success.
            /// </summary>
            public bool delete(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool missingParam = false;
                string errorStr = null;

                if (string.IsNullOrEmpty(fullPath))
                {
                    missingParam = true;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: fullPath is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                }
                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: param is missing";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);

                    return false;
                }

                // Calls the static delete, which checks the path on disk itself, so this object's
                // isDirectory field is not consulted.
                return NORMETOFile.delete(fullPath, false, 0, ref errorTracker, bwWrap);
            }
            /// <summary>
            /// Unlike moveList and copyList, keeps going after a failed entry so every entry gets
            /// its delete attempt, and returns false if any failed. A null or empty list returns
            /// true.
            /// </summary>
            public static bool deleteList(List<File> fileList, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                if (!NORMETOList.NotNullOrEmpty(fileList))
                    return true;

                bool success = true;
                string errorStr = null;

                foreach (File file in fileList)
                {
                    if (!file.delete(ref errorTracker, bwWrap))
                    {
                        success = false;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to delete file";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                    }
                }

                return success;
            }
        }

        /// <summary>
        /// One numbered part of a File, linked to it through parentFile, with its position in
        /// orderId.
        /// </summary>
        public class FilePiece : FileBase
        {
            //constructors
            public FilePiece() : base()
            {
            }

            /// <summary>
            /// The base constructor reads the piece's metadata before parentFile and orderId are
            /// assigned; MD5 hashing is always off for pieces.
            /// </summary>
            public FilePiece(File parentFile, string fullPath, long orderId, bool fullPathRequired,
                bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker,
                out bool success)
                : base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, false)
            {
                this.parentFile = parentFile;
                this.orderId = orderId;
            }

            //variables
            public File parentFile;
            /// <summary>
            /// Position of the piece, counted from zero; getListForPath replaces the constructor
            /// value with the number parsed from the file name.
            /// </summary>
            public long? orderId;

            //methods
            public static bool verifyList(List<FilePiece> list,
                ref NORMETOErrorTracker errorTracker)
            {
                // verifyList accepts a list only when the orderIds, once sorted, start at 0 and
                // rise by exactly one at each step; a null or empty list, a null or negative id, a
                // list not starting at 0, or a gap makes it return false.
                string errorStr = null;

                bool missingParam = false;

                if (!NORMETOList.NotNullOrEmpty(list))
                {
                    missingParam = true;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: list is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter is invalid and empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                List<long> tempList = null;
                foreach (FilePiece tempPiece in list)
                {
                    // A bad id stops the check at once with one message.
                    if (tempPiece.orderId == null || tempPiece.orderId < 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: FilePiece->orderId is null or less than 0";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    // Ids are gathered into a sorted list so input order does not matter. Example:
                    // ids 2, 0, 1 sort to 0, 1, 2 and pass; ids 0, 2 fail at 2 because 2 is not 0
                    // + 1.
                    NORMETOList.InsertIntoSortedList<long>(ref tempList, tempPiece.orderId.Value, NORMETOLong.CompareNormal());
                }

                long? lastOrderId = null;
                for (int i = 0; i < tempList.Count; i++)
                {
                    long orderId = tempList[i];

                    // The first sorted id must be 0; a list starting at 1 fails here.
                    if (lastOrderId == null
                        && orderId != 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: first orderId is not 0";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    // Every later id must be exactly one above the previous one.
                    if (lastOrderId != null
                        && orderId != lastOrderId + 1)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: current orderId is not 1 more than the last";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return false;
                    }

                    lastOrderId = orderId;
                }

                return true;
            }

            /// <summary>
            /// Finds the pieces of parentFile in folder path: lists the files there matching
            /// searchPattern, top level only, loads each as a FilePiece, parses the text after the
            /// last fpDelimiter in its name, extension excluded, as an int orderId, and inserts it
            /// into a list kept sorted by orderId. Returns null for any missing argument, an
            /// unreadable piece, an unparsable number, a repeated orderId, or when nothing matches;
            /// on success the same list is also stored in parentFile.pieceList.
            /// </summary>
            public static List<FilePiece> getListForPath(string path, string searchPattern, string fpDelimiter, string extension, File parentFile, ref NORMETOErrorTracker errorTracker)
            {
                bool missingParam = false;
                string errorStr = null;

                // All five inputs are checked before stopping, so one call can record several
                // messages.
                if (string.IsNullOrEmpty(path))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: path is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            missingParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: path does not exist";

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        missingParam = true;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to check if path(" + path + ") exists, Exception";

                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr = errorStr + ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }
                }
                if (string.IsNullOrEmpty(searchPattern))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: searchPattern is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                if (string.IsNullOrEmpty(fpDelimiter))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: fpDelimiter is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                if (string.IsNullOrEmpty(extension))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: extension is null or empty";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                if (parentFile == null)
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parentFile is null";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter is missing";

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return null;
                }

                // The parent's piece list is cleared before searching, so any failure or an empty
                // search leaves it null rather than holding an earlier result.
                parentFile.pieceList = null;
                string[] fileSubPathArr = null;

                try
                {
                    // TopDirectoryOnly: pieces in subfolders of path are not considered.
                    fileSubPathArr = Directory.GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";

                    if (e != null && !string.IsNullOrEmpty(e.Message))
                        errorStr = errorStr + ":" + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return null;
                }

                if (!NORMETOArray.NotNullOrEmpty(fileSubPathArr))
                    return null;//reached end of list

                List<FilePiece> filteredList = null;
                foreach (string subPath in fileSubPathArr)
                {
                    if (string.IsNullOrEmpty(subPath))
                        continue;

                    bool success = false;
                    // Read with strict flags and orderId 0 as a placeholder; the real orderId is
                    // set after parsing the name.
                    FilePiece current = new FilePiece(parentFile, subPath, 0, true, true, true, false, ref errorTracker, out success);

                    if (!success)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to retrieve sub file info for subPath(" + subPath + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return null;
                    }

                    // The orderId starts just after the last occurrence of the delimiter in the
                    // name without extension. Example: delimiter _part (length 5) in movie_part12
                    // is found at index 5, so the number starts at index 10 and the text parsed is
                    // 12.
                    int indexOrderIdStart = (current.name.LastIndexOf(fpDelimiter) + fpDelimiter.Length);
                    if (indexOrderIdStart < 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to get indexOrderIdStart for filePiece.name(" + current.name + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return null;
                    }

                    string orderIdStr = null;
                    try
                    {
                        // Takes everything from that index to the end of the name.
                        orderIdStr = current.name.Substring(indexOrderIdStart, current.name.Length - indexOrderIdStart);
                    }
                    catch (Exception)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                         + "Error: failed to get orderIdStr from filePiece.name(" + current.name + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return null;
                    }

                    int orderId = 0;
                    // int.TryParse rejects an empty tail, as when the name ends with the
                    // delimiter, and tails such as 12a; it accepts a sign, so -1 parses here and
                    // is rejected only later by verifyList.
                    if (!int.TryParse(orderIdStr, out orderId))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                         + "Error: failed to parse FilePiece.orderId from filePiece.name(" + current.name + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return null;
                    }

                    current.orderId = orderId;
                    // A false result from the insert is reported as a second piece with the same
                    // orderId, and the search ends with null.
                    if (!NORMETOList.InsertIntoSortedList<FilePiece>(ref filteredList, current, CompareOrderId()))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                         + "Error: FilePiece with orderId(" + orderId.ToString() + ") has already been added(" + subPath + ")";

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        return null;
                    }
                }

                // Stored only after every matching file parsed cleanly, so parentFile.pieceList
                // and the returned list are the same object.
                parentFile.pieceList = filteredList;
                return filteredList;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FilePiece> OrderIdComparer;
            public static IComparer<FilePiece> CompareOrderId()
            {
                if (OrderIdComparer == null)
                    OrderIdComparer = new ComparerClasses.CompareOrderId();

                return OrderIdComparer;
            }
            public class ComparerClasses
            {
                public class CompareOrderId : IComparer<FilePiece>
                {
                    public int Compare(FilePiece a, FilePiece b)
                    {
                        return CompareStatic(a, b);
                    }
                    public static int CompareStatic(FilePiece a, FilePiece b)
                    {
                        // Ascending by orderId; .Value throws for a null orderId, which
                        // getListForPath never leaves on an inserted piece.
                        return a.orderId.Value.CompareTo(b.orderId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The static handlers take an NORMETOTaskData that must be a TaskData; anything else
        /// throws at once.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// Carries one task's inputs and results: each constructor fills only the fields its
            /// kind of task reads, and the handlers in Task write lists, paths, found ini entries
            /// and Success back into the same object for the completion callback to read.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                /// <summary>
                /// Signature of the callback taskCompleted invokes, receiving the finished
                /// TaskData.
                /// </summary>
                public delegate void Updater_uploadAddUpload_complete(NORMETOFile.Task.TaskData procWrap);

                //variables
                private Task.TaskType task;
                /// <summary>
                /// Set only by the constructor that takes deleteFiles; false otherwise.
                /// </summary>
                private bool deleteFiles;
                /// <summary>
                /// Folder listed by getFileListFromPath; set only by the first constructor.
                /// </summary>
                private string inputPath;
                /// <summary>
                /// Base name for the temporary folder getTempOutputPath creates at a drive root;
                /// numbered suffixes are added when the name is taken.
                /// </summary>
                private string outputDirectoryName;
                /// <summary>
                /// Set by two constructors, and written by getTempOutputPath once it has made a
                /// temporary folder.
                /// </summary>
                private string outputPath;
                /// <summary>
                /// Set by the two constructors that also take the zip flag and the entry list.
                /// </summary>
                private long? maxPieceSize;
                private bool zip;
                /// <summary>
                /// Mixed files and folders; getFileListFromPath fills it as one flat list, and
                /// getTempOutputPath and getIniFiles re-sort it in place by full path.
                /// </summary>
                public List<File> fileFolderList;
                /// <summary>
                /// Only the file entries of fileFolderList, sorted by full path, as derived by
                /// getTempOutputPath and getIniFiles.
                /// </summary>
                public List<File> fileList;
                /// <summary>
                /// Passed to File.getListForPath by getFileListFromPath so each listed file also
                /// gets md5Hash.
                /// </summary>
                public bool calculateMd5 = false;
                /// <summary>
                /// When positive, getTempOutputPath only accepts drives with at least twice this
                /// many bytes free.
                /// </summary>
                private long? spaceRequiredInBytes;
                /// <summary>
                /// Filled by getIniFiles when the insight ini file is found.
                /// </summary>
                private File insightIniFile;
                /// <summary>
                /// Filled by getIniFiles when the dbinfo ini file is found next to the insight
                /// file.
                /// </summary>
                private File dbinfoIniFile;
                private Updater_uploadAddUpload_complete updaterLoad1;
                /// <summary>
                /// Sorted install folder paths found by findInstalls; null when none were found.
                /// </summary>
                public List<string> installPathList;

                //properties
                public Task.TaskType TaskProp
                {
                    get
                    {
                        return task;
                    }
                    set
                    {
                        task = value;
                    }
                }
                public bool DeleteFiles
                {
                    get
                    {
                        return deleteFiles;
                    }
                }
                public string InputPath
                {
                    get
                    {
                        return inputPath;
                    }
                }

                public string OutputDirectoryName
                {
                    get
                    {
                        return outputDirectoryName;
                    }
                }
                public string OutputPath
                {
                    get
                    {
                        return outputPath;
                    }
                    set
                    {
                        outputPath = value;
                    }
                }
                public long? MaxPieceSize
                {
                    get
                    {
                        return maxPieceSize;
                    }
                }
                public bool Zip
                {
                    get
                    {
                        return zip;
                    }
                }
                public long? SpaceRequiredInBytes
                {
                    get
                    {
                        return spaceRequiredInBytes;
                    }
                }
                public File InsightIniFile
                {
                    get
                    {
                        return insightIniFile;
                    }
                    set
                    {
                        insightIniFile = value;
                    }
                }

                public File DbinfoIniFile
                {
                    get
                    {
                        return dbinfoIniFile;
                    }
                    set
                    {
                        dbinfoIniFile = value;
                    }
                }

                public Updater_uploadAddUpload_complete UpdaterLoad1
                {
                    get
                    {
                        return updaterLoad1;
                    }
                    set
                    {
                        updaterLoad1 = value;
                    }
                }

                //constructors
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                    Task.TaskType task, string inputPath, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    // This constructor is the only one that sets inputPath, so it is the one
                    // getFileListFromPath can use.
                    this.task = task;
                    this.inputPath = inputPath;
                }
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                    Task.TaskType task, string outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    // Sets output path, piece size limit, zip flag and the entries to process;
                    // deleteFiles stays false.
                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;
                    this.fileFolderList = fileFolderList;
                }
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                    Task.TaskType task, bool deleteFiles, string outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    // Same as the previous constructor, plus deleteFiles.
                    this.deleteFiles = deleteFiles;
                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;
                    this.fileFolderList = fileFolderList;
                }
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                    Task.TaskType task, string outputDirectoryName, long? spaceRequiredInBytes, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    this.task = task;
                    // Sets the two inputs getTempOutputPath reads: the folder base name and the
                    // space needed.
                    this.outputDirectoryName = outputDirectoryName;
                    this.spaceRequiredInBytes = spaceRequiredInBytes;
                }
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async,
                    Task.TaskType task, List<object> ctrlList)
                    : base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    // Sets only the task kind, for handlers that need no inputs, such as
                    // findInstalls.
                    this.task = task;
                }
            }

            public enum TaskType
            {
                Split,
                Merge,
                FindInstalls,
                GetTempOutputPath,
                GetIniFiles,
                GetFileListFromPath
            }



            //variables
            private static string garteLixPath1 = "Program Files\\GarteLix";
            /// <summary>
            /// Relative to a drive root, like garteLixPath1; getIniFiles looks in garteLixPath1
            /// first and this one second.
            /// </summary>
            private static string garteLixPath2 = "Program Files (x86)\\GarteLix";
            /// <summary>
            /// File names getIniFiles looks for in each candidate folder.
            /// </summary>
            private static string insightIniFileName = "insight.ini";
            private static string dbinfoIniFileName = "dbinfo.ini";

            //constructors
            public Task() : base()
            {
            }
            public Task(bool willWaitOn = false) : base(willWaitOn)
            {
            }

            //methods
            public static void getTempOutputPath(NORMETOTaskData data)
            {
                if (data == null
                    || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "starting";
                NORMETOLog.printToLog(logStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Sorting by CompareIsDirectory puts files before folders so
                // SearchList_GetAllMatching can collect every entry equal to tempFile under that
                // comparer, meaning every entry whose isDirectory is false; both lists are then
                // put back into full-path order.
                NORMETOList.Sort<File>(ref procWrap.fileFolderList, FileBase.CompareIsDirectory());

                File tempFile = new File();
                tempFile.isDirectory = false;
                procWrap.fileList = NORMETOList.SearchList_GetAllMatching<File>(tempFile, procWrap.fileFolderList, FileBase.CompareIsDirectory());

                NORMETOList.Sort<File>(ref procWrap.fileFolderList, FileBase.CompareFullPath());
                NORMETOList.Sort<File>(ref procWrap.fileList, FileBase.CompareFullPath());

                //getProgressCtrlFromCtrlList
                LoadingProgressCtrl progressCtrl = null;
                // The first LoadingProgressCtrl in ctrlList, if any, is attached to the progress
                // tracker; other controls are ignored.
                if (NORMETOList.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (object ctrl in procWrap.ctrlList)
                    {
                        if (!(ctrl is LoadingProgressCtrl))
                            continue;

                        progressCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }

                // The tracker is built even without a control, with one action that
                // incrementAction completes on success.
                ProgressTracker progTrack = new ProgressTracker(progressCtrl, 1);

                if (progressCtrl != null)
                    progressCtrl.initFromProgressTracker(progTrack, procWrap.threadWrap);

                //start
                progTrack.addLog(logStr);

                bool missingParam = false;
                // OutputDirectoryName is the only required input; without it the method logs and
                // ends with Success unset.
                if (string.IsNullOrEmpty(procWrap.OutputDirectoryName))
                {
                    missingParam = true;
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: OutputDirectoryName is null or empty";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }

                if (missingParam)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "retrieving DriveInfo";
                    progTrack.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    DriveInfo[] diArr = null;
                    try
                    {
                        // DriveInfo.GetDrives lists every logical drive, ready or not.
                        diArr = DriveInfo.GetDrives();
                    }
                    catch (Exception e)
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);

                        return;
                    }

                    // A null result here means GetDrives returned no drives.
                    List<DriveInfoWrapper> diwList = DriveInfoWrapper.getFromDriveInfoArr(diArr);

                    if (!NORMETOList.NotNullOrEmpty(diwList))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: could not find any drives, stopping";

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                    else
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;


                        //only keep viable drives
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Removing incompatible/issue prone drives for list";
                        progTrack.addLog(logStr);
                        NORMETOLog.printToLog(logStr);

                        // Walks backwards so RemoveAt does not shift entries still to be visited.
                        // Drives that are not ready, optical, network, without a root, RAM disks
                        // or of unknown type are dropped, which leaves fixed and removable drives.
                        for (int i = NORMETOList.getCount(diwList) - 1; i >= 0; i--)
                        {
                            if (ThreadWrapper.cancelled(procWrap.threadWrap))
                                return;

                            DriveInfoWrapper diw = diwList[i];
                            if (!diw.DriveInfoProp.IsReady
                                || diw.DriveInfoProp.DriveType.Equals(DriveType.CDRom)
                                || diw.DriveInfoProp.DriveType.Equals(DriveType.Network)
                                || diw.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory)
                                || diw.DriveInfoProp.DriveType.Equals(DriveType.Ram)
                                || diw.DriveInfoProp.DriveType.Equals(DriveType.Unknown))
                            {
                                NORMETOList.RemoveAt(diwList, i);
                            }
                        }

                        // No ready fixed or removable drive ends the method with an error and
                        // Success unset.
                        if (!NORMETOList.NotNullOrEmpty(diwList))
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "Error: could not find any compatible drives, stopping";

                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }
                        else
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "sorting DriveInfo list by AvailableFreeSpace";
                            progTrack.addLog(logStr);
                            NORMETOLog.printToLog(logStr);

                            // The loop below treats the first drive as the roomiest and stops at
                            // the first one that is too small, so it depends on this sort placing
                            // the most free space first.
                            NORMETOList.Sort<DriveInfoWrapper>(ref diwList, DriveInfoWrapper.CompareAvailableFreeSpace(), true);

                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "creating temp output path on most appropriate drive";
                            progTrack.addLog(logStr);
                            NORMETOLog.printToLog(logStr);
                            //create OutputDir
                            for (int i = 0; i < diwList.Count; i++)
                            {
                                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                                    return;

                                // Drives are tried in order; a drive that fails for any reason
                                // after the space check leads to the next one.
                                DriveInfoWrapper diw = diwList[i];

                                // A drive needs at least twice SpaceRequiredInBytes free. Example:
                                // 3 GB required needs 6 GB; with drives of 10 GB and then 5 GB
                                // free, the 10 GB drive is tried, and if it fails for another
                                // reason, the 5 GB drive ends the whole method with this error.
                                if (procWrap.SpaceRequiredInBytes != null
                                    && procWrap.SpaceRequiredInBytes > 0
                                    && diw.DriveInfoProp.AvailableFreeSpace < (procWrap.SpaceRequiredInBytes.Value * 2))
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                    + "Error: compatible drive with the most AvailableFreeSpace doesn't have enough, stopping";

                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);

                                    return;
                                }

                                //check if OutputDirectory already exists
                                string outputDirPath = null;

                                // shouldCont starts true so the name loop runs; it then holds
                                // whether the candidate name is already taken.
                                bool shouldCont = true;
                                bool failed = false;
                                int j = 0;
                                // Tries OutputDirectoryName, then OutputDirectoryName_1, _2 and so
                                // on at the drive root until a name that does not exist is found.
                                // Example: with tmp and tmp_1 present, j reaches 2 and tmp_2 is
                                // chosen.
                                do
                                {
                                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                                        return;

                                    string checkOutputDirName = procWrap.OutputDirectoryName;
                                    if (j > 0)
                                        checkOutputDirName = checkOutputDirName + "_" + j.ToString();

                                    // The folder is placed directly under the drive root, such as
                                    // D:\ plus the chosen name.
                                    outputDirPath = Path.Combine(diw.DriveInfoProp.RootDirectory.FullName, checkOutputDirName);

                                    try
                                    {
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                        + "checking if directory already exists (" + outputDirPath + ")";
                                        progTrack.addLog(logStr);
                                        NORMETOLog.printToLog(logStr);

                                        shouldCont = Directory.Exists(outputDirPath);
                                        if (shouldCont)
                                        {
                                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                            + "directory exists, can't use it (" + outputDirPath + ")";
                                            progTrack.addLog(logStr);
                                            NORMETOLog.printToLog(logStr);
                                            j++;
                                            continue;//if it already exists, loop again and create another dir with a unqiue name
                                        }

                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                        + "directory does not exist, will create it (" + outputDirPath + ")";
                                        progTrack.addLog(logStr);
                                        NORMETOLog.printToLog(logStr);

                                        break;
                                    }
                                    catch (Exception e)
                                    {
                                        // A failed existence check abandons this drive; the outer
                                        // loop moves on to the next one.
                                        failed = true;
                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "Error: failed to check if OutputDirectory already exists in "
                                            + diw.DriveInfoProp.RootDirectory.FullName + ", Exception: " + e.Message + ", stopping";

                                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);

                                        break;
                                    }
                                } while (shouldCont);

                                if (failed)
                                {
                                    continue;
                                }

                                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                                    return;

                                try
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "creating directory";
                                    progTrack.addLog(logStr);
                                    NORMETOLog.printToLog(logStr);

                                    createDirectory(outputDirPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap);
                                }
                                catch (Exception e)
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: failed to create OutputDirectory at "
                                        + outputDirPath + ", Exception: " + e.Message + ", continuing";

                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    continue;
                                }

                                //try to set OutputDirectory to hidden
                                try
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "setting directory as hidden";
                                    progTrack.addLog(logStr);
                                    NORMETOLog.printToLog(logStr);

                                    // Hidden is added to the existing attributes rather than
                                    // replacing them; if that fails, the new folder is deleted and
                                    // the next drive is tried.
                                    DirectoryInfo di = new DirectoryInfo(outputDirPath);

                                    if ((di.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                                        di.Attributes = di.Attributes | FileAttributes.Hidden;
                                }
                                catch (Exception e)
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: failed to set OutputDirectory to hidden at "
                                        + outputDirPath + ", Exception: " + e.Message + ", continuing";

                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                    NORMETOLog.printToLog(logStr, Color.DarkRed);

                                    //try to delete directory
                                    try
                                    {
                                        delete(outputDirPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap);
                                    }
                                    catch (Exception)
                                    {//just in case it was created

                                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                            + "Error: failed to delete OutputDirectory at "
                                            + outputDirPath + ", Exception: " + e.Message + ", continuing";

                                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                                    }

                                    continue;
                                }

                                // OutputPath is written only after the folder was created and
                                // hidden, so it names the folder that was prepared.
                                procWrap.OutputPath = outputDirPath;

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "temp OutputPath = " + procWrap.OutputPath;
                                progTrack.addLog(logStr);
                                NORMETOLog.printToLog(logStr, Color.DarkGreen);
                                break;
                            }

                            // An empty OutputPath after the loop means every drive was tried
                            // without success.
                            if (string.IsNullOrEmpty(procWrap.OutputPath))
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "Error: failed to get OutputPath, stopping";

                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                                NORMETOLog.printToLog(logStr, Color.DarkRed);
                            }
                            else
                            {
                                // Success is set on this path only; incrementAction marks the
                                // single progress action done.
                                procWrap.Success = true;
                                progTrack.incrementAction();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Searches every fixed or removable drive that is ready: under Program Files (x86) and
            /// Program Files at each drive root, it keeps each top-level folder matching the folder
            /// search pattern that directly contains an executable matching the file pattern, and
            /// stores their full paths, sorted, in installPathList.
            /// </summary>
            public static void findInstalls(NORMETOTaskData data)
            {
                if (data == null
                    || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                string logStr = null;

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                //getProgressCtrlFromCtrlList
                LoadingProgressCtrl progressCtrl = null;
                if (NORMETOList.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (object ctrl in procWrap.ctrlList)
                    {
                        if (!(ctrl is LoadingProgressCtrl))
                            continue;

                        progressCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }

                ProgressTracker progTrack = new ProgressTracker(progressCtrl, 1);

                if (progressCtrl != null)
                    progressCtrl.initFromProgressTracker(progTrack, procWrap.threadWrap);

                //start
                logStr = "retrieving drive info";
                progTrack.addLog(logStr);
                NORMETOLog.printToLog(logStr);

                DriveInfo[] diArr = null;
                try
                {
                    diArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    logStr = "Failed to retrieve DriveInfo, Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);

                    return;
                }

                List<DriveInfoWrapper> diwList = DriveInfoWrapper.getFromDriveInfoArr(diArr);

                if (!NORMETOList.NotNullOrEmpty(diwList))
                {
                    logStr = "Could not find any drives";

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    //only keep viable drives
                    logStr = "Removing incompatible/issue prone drives from list";
                    progTrack.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    for (int i = NORMETOList.getCount(diwList) - 1; i >= 0; i--)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;

                        DriveInfoWrapper diw = diwList[i];
                        if (!diw.DriveInfoProp.IsReady
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.CDRom)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Network)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Ram)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Unknown))
                        {
                            NORMETOList.RemoveAt(diwList, i);
                        }
                    }

                    if (!NORMETOList.NotNullOrEmpty(diwList))
                    {
                        logStr = "Could not find any compatible drives";

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                    else
                    {
                        logStr = "Searching for GarteLix installs";
                        progTrack.addLog(logStr);
                        NORMETOLog.printToLog(logStr);

                        List<string> finalList = null;

                        // Folder names are relative to each drive root; the x86 folder is searched
                        // first, and the final list is sorted in any case.
                        List<string> programFilesPathList = new List<string>();
                        programFilesPathList.Add("Program Files (x86)");
                        programFilesPathList.Add("Program Files");

                        foreach (DriveInfoWrapper diw in diwList)
                        {
                            string driveRootPath = diw.DriveInfoProp.RootDirectory.FullName;

                            // A drive root that cannot be seen is skipped without a message.
                            if (!Directory.Exists(driveRootPath))
                                continue;

                            foreach (string programFilesPath in programFilesPathList)
                            {
                                string programFilesFullPath = Path.Combine(driveRootPath, programFilesPath);

                                if (!Directory.Exists(programFilesFullPath))
                                    continue;

                                // TopDirectoryOnly: only folders directly inside the Program Files
                                // folder are considered.
                                string[] garteLixDirArr = Directory.GetDirectories(programFilesFullPath, "*Crystal*", SearchOption.TopDirectoryOnly);
                                if (NORMETOArray.NotNullOrEmpty(garteLixDirArr))
                                {
                                    foreach (string garteLixDir in garteLixDirArr)
                                    {
                                        // A candidate folder counts only if a matching executable
                                        // sits directly in it, not in a subfolder.
                                        string[] exeArr = Directory.GetFiles(garteLixDir, "Crystal*.exe", SearchOption.TopDirectoryOnly);
                                        if (NORMETOArray.NotNullOrEmpty(exeArr))
                                        {
                                            // Sorted insertion orders installPathList by path
                                            // regardless of drive or folder order.
                                            NORMETOList.InsertIntoSortedList<string>(ref finalList, garteLixDir, NORMETOString.CompareNormal());
                                        }
                                    }
                                }
                            }
                        }

                        // Stays null when no folder qualified.
                        procWrap.installPathList = finalList;
                    }
                }
            }

            /// <summary>
            /// Copies the insight ini file, and the dbinfo ini file when its path exists on disk,
            /// into folder path, then marks each copy read-only. The insight file is required; a
            /// null dbinfo entry, an empty path or a missing file is skipped without a message.
            /// Each copy overwrites and waits up to one minute for the destination to reach the
            /// source's size, using wrap's tracker and ThreadWrapper. Any copy or attribute failure
            /// returns false.
            /// </summary>
            public static bool copyIniFiles(string path, File insightIniFile, File dbinfoIniFile, NORMETOTaskData wrap)
            {
                string errorStr = null;

                bool missingParam = false;
                // All inputs are checked before stopping, so several messages can be recorded in
                // one call.
                if (string.IsNullOrEmpty(path))
                {
                    errorStr = "Process.copyIniFiles():Error: path is missing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    missingParam = true;
                }
                if (insightIniFile == null)
                {
                    errorStr = "Process.copyIniFiles():Error: insightIniFile is missing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    missingParam = true;
                }
                else if (string.IsNullOrEmpty(insightIniFile.fullPath))
                {
                    errorStr = "Process.copyIniFiles():Error: insightIniFile.fullPath is missing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    missingParam = true;
                }
                if (wrap == null)
                {
                    errorStr = "Process.copyIniFiles():Error: wrap is missing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    missingParam = true;
                }

                if (missingParam)
                {
                    errorStr = "Process.copyIniFiles():Error: parameter is missing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // The destination names come from RensaFen, not from the Task's own
                // insightIniFileName and dbinfoIniFileName fields.
                string finalInsightIniPath = Path.Combine(path, RensaFen.insightIniFileName);

                // copyFile resets an existing destination's attributes before copying, so a
                // read-only copy left by an earlier call is replaced rather than blocking this
                // one.
                if (!copyFile(insightIniFile.fullPath, finalInsightIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                {
                    errorStr = "Process.install():Error: failed to copy " + RensaFen.insightIniFileName + " from " + insightIniFile.fullPath
                        + " to " + finalInsightIniPath;

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }
                try
                {
                    // ReadOnly is added only when absent, keeping the file's other attributes.
                    FileInfo fi = new FileInfo(finalInsightIniPath);
                    if ((fi.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                        fi.Attributes = fi.Attributes | FileAttributes.ReadOnly;
                }
                catch (Exception e)
                {
                    errorStr = "Process.install():Error: failed to set " + RensaFen.insightIniFileName + " to hidden at "
                        + finalInsightIniPath + ", Exception: " + e.Message + ", continuing";

                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    return false;
                }

                // dbinfo is optional: each of the three conditions below skips it silently when
                // not met.
                if (dbinfoIniFile != null)
                {
                    if (!string.IsNullOrEmpty(dbinfoIniFile.fullPath))
                    {
                        if (System.IO.File.Exists(dbinfoIniFile.fullPath))
                        {
                            string finalDbinfoIniPath = Path.Combine(path, RensaFen.dbinfoIniFileName);

                            if (!copyFile(dbinfoIniFile.fullPath, finalDbinfoIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                            {
                                errorStr = "Process.install():Error: failed to copy " + RensaFen.dbinfoIniFileName + " from " + dbinfoIniFile.fullPath
                                    + " to " + finalDbinfoIniPath;

                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                                return false;
                            }
                            try
                            {
                                FileInfo fi = new FileInfo(finalDbinfoIniPath);
                                if ((fi.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                                    fi.Attributes = fi.Attributes | FileAttributes.ReadOnly;
                            }
                            catch (Exception e)
                            {
                                errorStr = "Process.install():Error: failed to set " + RensaFen.dbinfoIniFileName + " to hidden at "
                                    + finalDbinfoIniPath + ", Exception: " + e.Message + ", continuing";

                                NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);

                                return false;
                            }
                        }
                    }
                }
                // Reached when the insight copy succeeded and the dbinfo copy either succeeded or
                // was skipped.
                return true;
            }

            /// <summary>
            /// Searches every ready fixed or removable drive for insightIniFileName in
            /// garteLixPath1, then garteLixPath2, and takes dbinfoIniFileName from the same folder
            /// when present. Success needs only the insight file.
            /// </summary>
            public static void getIniFiles(NORMETOTaskData data)
            {
                if (data == null
                    || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "starting";
                NORMETOLog.printToLog(logStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Splits fileFolderList into fileList the same way getTempOutputPath does, before
                // the drive search begins.
                NORMETOList.Sort<File>(ref procWrap.fileFolderList, FileBase.CompareIsDirectory());

                File tempFile = new File();
                tempFile.isDirectory = false;
                procWrap.fileList = NORMETOList.SearchList_GetAllMatching<File>(tempFile, procWrap.fileFolderList, FileBase.CompareIsDirectory());

                NORMETOList.Sort<File>(ref procWrap.fileFolderList, FileBase.CompareFullPath());
                NORMETOList.Sort<File>(ref procWrap.fileList, FileBase.CompareFullPath());

                //getProgressCtrlFromCtrlList
                LoadingProgressCtrl progressCtrl = null;
                if (NORMETOList.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (object ctrl in procWrap.ctrlList)
                    {
                        if (!(ctrl is LoadingProgressCtrl))
                            continue;

                        progressCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }

                ProgressTracker progTrack = new ProgressTracker(progressCtrl, 1);

                if (progressCtrl != null)
                    progressCtrl.initFromProgressTracker(progTrack, procWrap.threadWrap);

                //start
                progTrack.addLog(logStr);

                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "retrieving DriveInfo";
                progTrack.addLog(logStr);
                NORMETOLog.printToLog(logStr);

                DriveInfo[] diArr = null;
                try
                {
                    diArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);

                    return;
                }

                List<DriveInfoWrapper> diwList = DriveInfoWrapper.getFromDriveInfoArr(diArr);

                if (!NORMETOList.NotNullOrEmpty(diwList))
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Error: could not find any drives, stopping";

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    //only keep viable drives
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "Removing incompatible/issue prone drives for list";
                    progTrack.addLog(logStr);
                    NORMETOLog.printToLog(logStr);

                    // Same drive filter as getTempOutputPath, keeping fixed and removable drives
                    // that are ready.
                    for (int i = NORMETOList.getCount(diwList) - 1; i >= 0; i--)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;

                        DriveInfoWrapper diw = diwList[i];
                        if (!diw.DriveInfoProp.IsReady
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.CDRom)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Network)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Ram)
                            || diw.DriveInfoProp.DriveType.Equals(DriveType.Unknown))
                        {
                            NORMETOList.RemoveAt(diwList, i);
                        }
                    }

                    if (!NORMETOList.NotNullOrEmpty(diwList))
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "Error: could not find any compatible drives, stopping";

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                    else
                    {
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "finding insight.ini and possibly dbinfo.ini";
                        progTrack.addLog(logStr);
                        NORMETOLog.printToLog(logStr);

                        // Candidate folders are built from each drive root plus garteLixPath1,
                        // then garteLixPath2.
                        List<string> programFilesPathList = new List<string>();
                        programFilesPathList.Add(garteLixPath1);
                        programFilesPathList.Add(garteLixPath2);

                        for (int i = 0; i < diwList.Count; i++)
                        {
                            if (ThreadWrapper.cancelled(procWrap.threadWrap))
                                return;

                            DriveInfoWrapper diw = diwList[i];


                            foreach (string programFilesPath in programFilesPathList)
                            {
                                string checkPath = Path.Combine(
                                        diw.DriveInfoProp.RootDirectory.FullName, programFilesPath);

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "checking for potential GarteLix path (" + checkPath + ")";
                                progTrack.addLog(logStr);
                                NORMETOLog.printToLog(logStr);

                                //check if checking path exists
                                bool success = false;
                                // mustExist false keeps a missing folder at Warning level in the
                                // tracker; success false simply means the folder is absent or
                                // unreadable, and the next candidate is tried. Each absent
                                // candidate still adds a Warning entry.
                                File checkCcppPath = new File(checkPath, true, true, false, false, ref procWrap.errorTracker, out success);

                                if (!success)
                                    continue;

                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "GarteLix path (" + checkPath + ") exists";
                                progTrack.addLog(logStr);
                                NORMETOLog.printToLog(logStr);

                                //get paths
                                string insightIniPath = Path.Combine(
                                    checkPath, insightIniFileName);

                                // Same presence test for the insight file; when it is absent the
                                // dbinfo lookup for this folder is skipped and the next candidate
                                // is tried.
                                File insightIniFile = new File(insightIniPath,
                                    true, true, false, false, ref procWrap.errorTracker, out success);

                                if (success)
                                {
                                    procWrap.InsightIniFile = insightIniFile;
                                }
                                else
                                {
                                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                        + "found GarteLix folder (" + checkPath + "), but does not contain " + insightIniFileName;
                                    progTrack.addLog(logStr);
                                    NORMETOLog.printToLog(logStr);
                                    continue;
                                }

                                string dbinfoIniPath = Path.Combine(
                                    checkPath, dbinfoIniFileName);

                                // The dbinfo file is optional: a missing one only adds a Warning
                                // entry.
                                File dbinfoIniFile = new File(dbinfoIniPath,
                                    true, true, false, false, ref procWrap.errorTracker, out success);

                                if (success)
                                    procWrap.DbinfoIniFile = dbinfoIniFile;

                                // The break leaves only this drive's loop over garteLixPath1 and
                                // garteLixPath2. Later drives are still searched, and they replace
                                // InsightIniFile, and DbinfoIniFile when present, if they hold one
                                // too.
                                if (procWrap.InsightIniFile != null)
                                    break;
                            }
                        }

                        // Success needs only InsightIniFile; the found paths are logged and
                        // incrementAction marks the single action done.
                        if (procWrap.InsightIniFile != null)
                        {
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "found " + insightIniFileName + " at " + procWrap.InsightIniFile.fullPath;
                            progTrack.addLog(logStr);
                            NORMETOLog.printToLog(logStr);

                            if (procWrap.DbinfoIniFile != null)
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "found " + dbinfoIniFileName + " at " + procWrap.DbinfoIniFile.fullPath;
                                progTrack.addLog(logStr);
                                NORMETOLog.printToLog(logStr);
                            }
                            else
                            {
                                logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                    + "did not find " + dbinfoIniFileName + ", but it's not required";
                                progTrack.addLog(logStr);
                                NORMETOLog.printToLog(logStr);
                            }

                            procWrap.Success = true;
                        }
                        else
                        {
                            // Without an insight file on any drive, the method records an error
                            // and ends with Success unset.
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: failed to find " + insightIniFileName + ", stopping";

                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);

                            return;
                        }

                        progTrack.incrementAction();
                    }
                }
            }

            /// <summary>
            /// Lists InputPath into fileFolderList as one flat list of every file and folder below
            /// it: no pattern, every subfolder expanded, contents placed before their folder, MD5
            /// added when calculateMd5 is set. InputPath must be an existing folder.
            /// </summary>
            public static void getFileListFromPath(NORMETOTaskData data)
            {
                if (data == null
                    || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                string logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                                + "starting";
                NORMETOLog.printToLog(logStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                //getProgressCtrlFromCtrlList
                LoadingProgressCtrl progressCtrl = null;
                if (NORMETOList.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (object ctrl in procWrap.ctrlList)
                    {
                        if (!(ctrl is LoadingProgressCtrl))
                            continue;

                        progressCtrl = (LoadingProgressCtrl)ctrl;
                        break;
                    }
                }

                // Built without an action count, unlike the trackers in the other handlers.
                ProgressTracker progTrack = new ProgressTracker(progressCtrl);

                if (progressCtrl != null)
                    progressCtrl.initFromProgressTracker(progTrack, procWrap.threadWrap);

                //start
                progTrack.addLog(logStr);

                //validate
                bool missingParam = false;

                if (string.IsNullOrEmpty(procWrap.InputPath))
                {
                    missingParam = true;
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: InputPath is null or empty";

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(procWrap.InputPath))
                        {
                            missingParam = true;
                            logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                                + "Error: InputPath does not exist";

                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                            NORMETOLog.printToLog(logStr, Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        missingParam = true;
                        logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                            + "Error: failed to check if InputPath exists, Exception";

                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            logStr = logStr + ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                        NORMETOLog.printToLog(logStr, Color.DarkRed);
                    }
                }

                if (missingParam)
                {
                    logStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true)
                        + "Error: parameter missing, stopping";

                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, logStr, true);
                    NORMETOLog.printToLog(logStr, Color.DarkRed);

                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Argument order: path, no pattern, expand subfolders, no pattern below, flat
                // list, then the shared tracker, the thread and the MD5 flag.
                File.getListForPath(procWrap.InputPath, null, true, false, true, ref procWrap.fileFolderList, ref procWrap.errorTracker, procWrap.threadWrap, procWrap.calculateMd5);
            }

            /// <summary>
            /// Completion callback: when UpdaterLoad1 is set, calls it with the TaskData so results
            /// can be read; with no callback nothing happens.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null
                    || !(data is TaskData))
                    throw new Exception();

                TaskData procWrap = (TaskData)data;

                if (procWrap.UpdaterLoad1 != null)
                    procWrap.UpdaterLoad1(procWrap);
            }
        }
    }
}
