/*
 * Wraps file-system, process and download work in static helpers that return a Boolean. On failure
 * each helper adds a message to a NORMETOErrorTracker passed by ref and prints it to NORMETOLog in
 * red. The helpers that change the disk (saveFile, copyFile, delete, createDirectory) can poll
 * afterwards until the change is visible or a timeout passes, and they check a BwWrapper for
 * cancellation. Nested types model files, directory trees and numbered pieces of a split file,
 * with cached comparers for sorting them. A Process subclass runs one task described by a
 * ProcessWrapper and copies its sorted file lists and results back into that wrapper for the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Net;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Has no instance members of its own; every helper is static, and the nested types carry the
    /// per-file and per-task state.
    /// </summary>
    public class NORMETOFile
    {
        /// <summary>
        /// Reads the attribute bits of path and tests the Directory flag, so it answers for files
        /// and folders alike. File.GetAttributes throws when nothing is at path, which is why
        /// delete wraps this call and treats an exception as failure.
        /// </summary>
        public static Boolean checkIsDirectory(String path)
        {
            return (System.IO.File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        /// <summary>
        /// Byte count held as a long; it is public, static and writable, so any code in the program
        /// can change it at run time.
        /// </summary>
        public static long maxFilePieceSize = 8477696L;

        /// <summary>
        /// Loads the whole file at path into a new array sized from FileInfo.Length, reading in a
        /// loop until every byte is in. On any failure byteArr may be null or partly filled and the
        /// method returns false after logging, so callers must test the result rather than the
        /// array. A zero-length file gives an empty array and true, because the read loop never
        /// runs.
        /// </summary>
        public static Boolean getBytesFromFile(String path, ref NORMETOErrorTracker errorTracker, out Byte[] byteArr)
        {
            // Set first because an out parameter must be assigned on every return path, including
            // the early error returns below.
            byteArr = null;
            String errorStr = null;

            // Checked before File.Exists so an empty path gets its own message rather than the
            // generic not-found one.
            if (String.IsNullOrEmpty(path))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.getBytesFromFile(...):Error: path parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
                return false;
            }

            if (!System.IO.File.Exists(path))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.getBytesFromFile(...):Error: " + path + " does not exist";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
                return false;
            }

            try
            {
                FileInfo fileInfo = new FileInfo(path);
                
                long fileSize = fileInfo.Length;

                // The array is sized once from the length read now. If the file shrinks before
                // reading ends, the loop stops early and the short-read check below reports
                // failure; if it grows, only this many bytes are taken.
                byteArr = new Byte[(Int32)fileSize];

                using (FileStream fs = System.IO.File.OpenRead(path))
                {
                    int numBytesToRead = byteArr.Length;
                    int numBytesRead = 0;

                    while (numBytesToRead > 0)
                    {
                        // Read may return anything from 0 to numBytesToRead.
                        int n = fs.Read(byteArr, numBytesRead, numBytesToRead);

                        // Break when the end of the file is reached.
                        if (n <= 0)
                            break;

                        // Moves the write offset forward and reduces the remaining count by the
                        // same amount, so the two always add up to the array length.
                        numBytesRead += n;
                        numBytesToRead -= n;
                    }

                    // Reached when Read returned 0 before the array was full, meaning the file
                    // held fewer bytes than its reported length; byteArr stays allocated but
                    // incomplete.
                    if (numBytesToRead > 0)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.getBytesFromFile(...):Error: " + path + " could not be read completely";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                        return false;
                    }

                    fs.Close();
                }
            }
            catch (Exception e)
            {
                // Covers errors from FileInfo, the allocation and the open or read, such as access
                // denied or a file held open by another process; the exception text is kept in the
                // message.
                errorStr = "normeto.opti.utilities.NORMETOFile.getBytesFromFile(...):Error: " + path + " failed to read, Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes bytes to fullPath in three steps. It confirms the parent folder exists (the
        /// folder is never created here), removes any existing file through delete and waits up to
        /// 600000 ms for it to vanish, then writes and checks the file is present. The first
        /// failing step returns false with a logged message.
        /// </summary>
        public static Boolean saveFile(String fullPath, Byte[] bytes, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            String errorStr = null;

            if (String.IsNullOrEmpty(fullPath))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: fullPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
                return false;
            }

            // Logged without a colour, as a progress line rather than an error.
            errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...): saving file: " + fullPath;
            NORMETOLog.printToLog(errorStr);
                        
            try
            {
                // For a bare file name GetDirectoryName returns an empty string, Directory.Exists
                // is then false and the save is refused, so callers must pass a full path.
                String dirPath = Path.GetDirectoryName(fullPath);

                if (!Directory.Exists(dirPath))
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: " + dirPath + " does not exist to save file in";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                    return false;
                }

                // delete returns true when nothing is at fullPath, so a first save passes straight
                // through. The waiting form polls until File.Exists reports the old file gone
                // before the write below starts.
                if (!delete(fullPath, true, 600000, ref errorTracker, bwWrap))
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: failed to remove existing file: " + fullPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                    return false;
                }   
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: failed, Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
                return false;
            }

            try
            {
                // File.WriteAllBytes creates or overwrites the file; here it always runs after the
                // old file has been removed.
                WriteAllBytes(fullPath, bytes);

                // Existence is checked again after the write, and a missing file counts as failure
                // even though no exception was raised.
                if (!System.IO.File.Exists(fullPath))
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: failed to write file: " + fullPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                    return false;
                }
            }
            catch (Exception e)
            {
                // An access-denied failure adds an advice line to the tracker ahead of the
                // detailed message. Other exceptions add only the detailed message.
                if (e is UnauthorizedAccessException)
                {
                    errorStr = "Please close this program and re-run it with administrator privileges.";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOErrorTracker.addLines(errorTracker, 2);
                }

                errorStr = "normeto.opti.utilities.NORMETOFile.saveFile(...):Error: failed, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes straight to File.WriteAllBytes, which replaces any existing file at path.
        /// </summary>
        private static void WriteAllBytes(String path, Byte[] bytes)
        {
            System.IO.File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Forwards with a null retryCount, which gives exactly one copy attempt.
        /// </summary>
        public static Boolean copyFile(String sourcePath, String destPath, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            return copyFile(sourcePath, destPath, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Copies sourcePath to destPath, overwriting it, with 1 + retryCount attempts one second
        /// apart. When waitUntilComplete is set it then polls every 10 ms until destPath exists
        /// with the same length as the source, and gives up after waitTimeOutInMs or on
        /// cancellation. Example: retryCount 2 gives three attempts, with a one-second sleep after
        /// the first and after the second failure.
        /// </summary>
        public static Boolean copyFile(String sourcePath, String destPath, int? retryCount, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            // A cancelled BwWrapper stops the copy before anything is logged or touched.
            if (BwWrapper.cancelled(bwWrap))
                return false;

            String errorStr = null;

            Boolean param = false;

            if (String.IsNullOrEmpty(sourcePath))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: sourcePath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.Red);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: file at sourcePath " + sourcePath + " does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }
                }
                catch (Exception e)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
            }

            if (String.IsNullOrEmpty(destPath))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: destPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (param)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...): copying (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errorStr);

            // Resets attributes such as read-only on an existing destination, because File.Copy
            // with overwrite throws on a read-only target. The catch is empty because the
            // destination often does not exist yet, and that is not an error.
            try
            {
                FileInfo tmpFi = new FileInfo(destPath);
                tmpFi.Attributes = FileAttributes.Normal;
            }
            catch (Exception)
            {
            }

            // Attempt count is 1 plus retryCount when retryCount is positive; null, zero or
            // negative values all give a single attempt.
            int initCount = 1;
            if (retryCount.HasValue && retryCount.Value > 0)
                initCount += retryCount.Value;

            Boolean success = false;

            for (int ii = 0; ii < initCount; ii++)
            {
                try
                {
                    // Private overload with overwrite set to true, so an existing destination is
                    // replaced.
                    copyFile(sourcePath, destPath, true);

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

                    errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: Failed to copy file from " + sourcePath + " to " + destPath + ", Exception: " + e.Message + ", Retry: " + (ii + 1);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);

                    // Stops on the last attempt, and at once on access denied whatever attempts
                    // remain. Only this final message goes into the tracker; earlier failed
                    // attempts are written to the log only.
                    if (ii == (initCount - 1) || e is UnauthorizedAccessException)
                    {
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        return false;
                    }
                }

                if (success)
                    break;

                // One-second pause before the next attempt; after a success the break above skips
                // it.
                Thread.Sleep(1000);
            }

            if (!success)
                return false;

            if (waitUntilComplete)
            {
                try
                {
                    // The source must still exist because its length is the target the destination
                    // is compared against.
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: file at sourcePath no longer exists: " + sourcePath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: failed to check if file at sourcePath still exists: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                FileInfo sourceFileInfo = null;

                try
                {
                    sourceFileInfo = new FileInfo(sourcePath);
                }
                catch (Exception e)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: failed to get FileInfo for file at sourcePath: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                // Length is read once; if the source changes during the wait, the comparison still
                // uses this first value.
                long sourceFileLength = sourceFileInfo.Length;

                Stopwatch sw = new Stopwatch();
                sw.Start();

                Boolean fileExists = false;
                Boolean lengthsMatch = false;

                // Each pass checks cancellation, sleeps 10 ms, then compares. Example: with
                // waitTimeOutInMs 600000, a destination that never reaches the source length fails
                // after about ten minutes.
                do
                {
                    if (BwWrapper.cancelled(bwWrap))
                        return false;

                    Thread.Sleep(10);

                    try
                    {
                        fileExists = System.IO.File.Exists(destPath);
                    }
                    catch (Exception e)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: failed to check if file at destPath exists: " + destPath + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    if (fileExists)
                    {
                        FileInfo destFileInfo = null;

                        try
                        {
                            destFileInfo = new FileInfo(destPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = "normeto.opti.utilities.NORMETOFile.copyFile(...):Error: failed to get FileInfo for file at destPath: " + destPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            return false;
                        }

                        long destFileLength = destFileInfo.Length;

                        // Equal size is the only completion test; contents are not compared.
                        lengthsMatch = sourceFileLength == destFileLength;
                    }

                    // The timeout applies only while not done, so a match found on the same pass
                    // as the deadline still counts as success.
                    if ((!fileExists || !lengthsMatch) && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();

                        errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: timed out checking if file exists after copying after " + sw.ElapsedMilliseconds + "ms: " + destPath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }
                }
                while (!fileExists || !lengthsMatch);
            }

            return true;
        }

        /// <summary>
        /// File.Copy with overwrite false throws if destPath already exists; the public overloads
        /// always pass true.
        /// </summary>
        private static void copyFile(String sourcePath, String destPath, Boolean overwrite)
        {
            System.IO.File.Copy(sourcePath, destPath, overwrite);
        }

        /// <summary>
        /// Forwards with a null retryCount, so one delete attempt.
        /// </summary>
        public static Boolean delete(String path, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            return delete(path, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Removes a file or a whole folder tree at path, and treats a path with nothing on it as
        /// success. Files have their attributes reset and are deleted with up to 1 + retryCount
        /// attempts one second apart. Folders first have attributes reset on themselves and every
        /// nested entry, then are deleted recursively under the same retry rule. With
        /// waitUntilComplete it polls every 10 ms until the path is gone or waitTimeOutInMs passes.
        /// </summary>
        public static Boolean delete(String path, int? retryCount, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            if (BwWrapper.cancelled(bwWrap))
                return false;

            String errorStr = null;

            Boolean param = false;

            if (String.IsNullOrEmpty(path))
            {
                param = true;
                errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (param)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            Boolean fileExists = false;

            try
            {
                fileExists = System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to check if file exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            Boolean dirExists = false;

            try
            {
                dirExists = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            // Nothing to remove returns true, so deleting an absent path is not an error; saveFile
            // relies on this to delete before every write.
            if (!fileExists && !dirExists)
                return true;

            Boolean isDirectory = false;

            try
            {
                // Reads the attributes of the path to choose between the file branch and the
                // folder branch.
                isDirectory = checkIsDirectory(path);
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to check if path represents file or directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            if (!isDirectory)
            {
                // Same attempt rule as copyFile: null or non-positive retryCount gives one
                // attempt.
                int initCount = 1;
                if (retryCount.HasValue && retryCount.Value > 0)
                    initCount += retryCount.Value;

                Boolean success = false;

                for (int ii = 0; ii < initCount; ii++)
                {
                    // Resetting to Normal clears read-only, which File.Delete refuses to remove;
                    // it is applied again before each attempt.
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);

                    try
                    {
                        deleteFile(path);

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

                        errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to delete file: " + path + ", Exception: " + e.Message + ", Retry: " + (ii + 1);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        // Ends on the last attempt or at once on access denied; only this final
                        // message is added to the tracker.
                        if (ii == (initCount - 1) || e is UnauthorizedAccessException)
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
            }
            else
            {
                int initCount = 1;
                if (retryCount.HasValue && retryCount.Value > 0)
                    initCount += retryCount.Value;

                Boolean success = false;

                // The folder branch counts attempts with tryCount in a while loop, but it keeps
                // the same attempt rule and exit conditions as the file branch.
                int tryCount = 0;

                while (tryCount < initCount)
                {
                    try
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);

                        // The folder may have vanished between the checks above or during a retry;
                        // that ends the whole method with true and skips the wait step.
                        if (!dirInfo.Exists)
                            return true;

                        // Clears read-only on the folder, then on every nested file and subfolder
                        // found with AllDirectories, because a recursive Directory.Delete fails on
                        // read-only entries.
                        dirInfo.Attributes = FileAttributes.Normal;

                        FileInfo[] fileInfoList = dirInfo.GetFiles("*", SearchOption.AllDirectories);

                        if (NORMETOArray.NotNullOrEmpty(fileInfoList))
                        {
                            foreach (FileInfo fileInfo in fileInfoList)
                            {
                                // Entries can disappear between listing and this loop; those are
                                // skipped instead of throwing.
                                if (!fileInfo.Exists)
                                    continue;

                                System.IO.File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
                            }
                        }

                        DirectoryInfo[] dirInfoList = dirInfo.GetDirectories("*", SearchOption.AllDirectories);

                        if (NORMETOArray.NotNullOrEmpty(dirInfoList))
                        {
                            foreach (DirectoryInfo tmpDirInfo in dirInfoList)
                            {
                                if (!tmpDirInfo.Exists)
                                    continue;

                                tmpDirInfo.Attributes = FileAttributes.Normal;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure while clearing attributes is only logged, and the delete below
                        // is still attempted in the same pass.
                        errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to set Attributes to Normal for directory and all sub directories and files: " + path + ", Exception: " + e.Message + ", Retry: " + (tryCount + 1);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }

                    try
                    {
                        // Recursive delete removes all contents together with the folder.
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

                        errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to delete directory: " + path + ", Exception: " + e.Message + ", Retry: " + (tryCount + 1);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);

                        if (tryCount == (initCount - 1) || e is UnauthorizedAccessException)
                        {
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            return false;
                        }
                    }

                    if (success)
                        break;

                    Thread.Sleep(1000);

                    // The increment comes after the sleep, so a success breaks out first, and
                    // messages show the attempt as tryCount + 1.
                    tryCount++;
                }

                if (!success)
                    return false;
            }

            if (waitUntilComplete)
            {
                // File wait: polls File.Exists every 10 ms, and the timeout fires only while the
                // file is still present.
                if (!isDirectory)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    Boolean exists = true;

                    do
                    {
                        Thread.Sleep(10);

                        try
                        {
                            exists = System.IO.File.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to check if file exists after deletion: " + path + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            return false;
                        }

                        if (exists && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                        {
                            sw.Stop();

                            errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: timed out checking if file exists after deletion after " + sw.ElapsedMilliseconds + "ms: " + path;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            return false;
                        }
                    }
                    while (exists);
                }
                else
                {
                    // Folder wait: same polling as for files, plus a cancellation check on each
                    // pass.
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    Boolean exists = true;

                    do
                    {
                        if (BwWrapper.cancelled(bwWrap))
                            return false;

                        Thread.Sleep(10);

                        try
                        {
                            exists = Directory.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: failed to check if directory exists after deletion: " + path + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            return false;
                        }

                        if (exists && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                        {
                            sw.Stop();

                            errorStr = "normeto.opti.utilities.NORMETOFile.delete(...):Error: timed out checking if directory exists after deletion after " + sw.ElapsedMilliseconds + "ms: " + path;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            return false;
                        }
                    }
                    while (exists);
                }
            }

            return true;
        }

        private static void deleteFile(String path)
        {
            System.IO.File.Delete(path);
        }

        /// <summary>
        /// Directory.Delete with recursive true removes the whole tree; with false it throws on a
        /// folder that still has contents.
        /// </summary>
        private static void deleteDirectory(String path, Boolean recursive)
        {
            Directory.Delete(path, recursive);
        }

        /// <summary>
        /// Tests whether another process holds path by opening it for read and write with no
        /// sharing, then closing it at once. Returns false when the file is missing or opens, and
        /// true only when the IOException text matches the sharing-violation message. Only
        /// IOException is caught, so other exceptions from Open reach the caller. Because it
        /// compares message text, any other wording of that message gives false.
        /// </summary>
        public static Boolean isFileLocked(String path)
        {
            try
            {

                if (!System.IO.File.Exists(path))
                    return false;

                FileInfo file = new FileInfo(path);
                // Empty body: the stream is opened only to prove exclusive access and is disposed
                // right away.
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
            }
            catch (IOException e)
            {
                if (e.Message.Contains("The process cannot access the file ") && e.Message.Contains("because it is being used by another process."))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates path and any missing parent folders, returning true at once if the folder
        /// already exists. With waitUntilComplete it polls Directory.Exists every 10 ms until the
        /// folder shows up or waitTimeOutInMs passes, checking cancellation on each pass.
        /// </summary>
        public static Boolean createDirectory(String path, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            if (BwWrapper.cancelled(bwWrap))
                return false;

            String errorStr = null;

            Boolean param = false;

            if (String.IsNullOrEmpty(path))
            {
                param = true;
                errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (param)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...): creating directory: " + path;
            NORMETOLog.printToLog(errorStr);

            try
            {
                // This early return skips the wait step, which runs only after an actual create.
                if (Directory.Exists(path))
                    return true;
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            try
            {
                // Directory.CreateDirectory builds every missing level, so a deep path needs one
                // call.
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

                errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: failed to create directory: " + path + ", Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            if (waitUntilComplete)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                Boolean exists = false;

                do
                {
                    if (BwWrapper.cancelled(bwWrap))
                        return false;

                    Thread.Sleep(10);

                    try
                    {
                        exists = Directory.Exists(path);
                    }
                    catch (Exception e)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: failed to check if directory exists after creation: " + path + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    // Times out only while the folder is still missing.
                    if (!exists && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();

                        errorStr = "normeto.opti.utilities.NORMETOFile.createDirectory(...):Error: timed out checking if directory exists after creation after " + sw.ElapsedMilliseconds + "ms: " + path;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }
                }
                while (!exists);
            }

            return true;
        }

        private static void createDirectory(String path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Builds relativePath under the base path one level at a time, calling createDirectory
        /// with the same wait settings for each level. Example: path C:\out and relativePath a/b\c
        /// split into a, b and c, then create C:\out\a, C:\out\a\b and C:\out\a\b\c in turn. The
        /// first level that fails stops the walk and leaves earlier levels in place.
        /// </summary>
        public static Boolean addRelativePath(String path, String relativePath, Boolean waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
        {
            if (BwWrapper.cancelled(bwWrap))
                return false;

            String errorStr = null;

            Boolean param = false;

            if (String.IsNullOrEmpty(path))
            {
                param = true;
                errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (String.IsNullOrEmpty(relativePath))
            {
                param = true;
                errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: relativePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
            }

            if (param)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            Boolean exists = false;

            try
            {
                exists = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: failed to check if path exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            // Backslash, double slash and single slash all act as separators. RemoveEmptyEntries
            // drops blanks from leading, trailing or repeated separators, so a string made only of
            // separators yields no entries and fails below.
            List<String> directoryList = NORMETOString.Split(relativePath, new String[] { "\\", "//", "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (!NORMETOList.NotNullOrEmpty(directoryList))
            {
                errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: directoryList is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            String combinedPath = path;

            for (int ii = 0; ii < directoryList.Count; ii++)
            {
                // Cancellation is checked before each level, so an interrupted walk leaves the
                // levels already made.
                if (BwWrapper.cancelled(bwWrap))
                    return false;

                String dir = directoryList[ii];

                // Path.Combine returns the second part alone when it is rooted, so an entry such
                // as a drive letter replaces the path built so far.
                combinedPath = Path.Combine(combinedPath, dir);

                if (!createDirectory(combinedPath, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap))
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.addRelativePath(...):Error: failed to create directory: " + combinedPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds every process named processName and hands them to killProcess2. A failed lookup is
        /// logged and returns true, the same result as a kill, so only the tracker shows the
        /// difference.
        /// </summary>
        public static Boolean killProcess(String processName, ref NORMETOErrorTracker errorTracker)
        {
            String errorStr = null;

            if (String.IsNullOrEmpty(processName))
            {
                errorStr = "NORMETOFile->killProcess(...): processName parameter is null or empty";
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            System.Diagnostics.Process[] processArr = null;

            try
            {
                // GetProcessesByName matches the process name without its extension and returns an
                // empty array when none match, which killProcess2 logs as nothing found.
                processArr = System.Diagnostics.Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->killProcess(...): failed to find processes with name(" + processName + "), Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return true;
            }

            return killProcess2(processArr, ref errorTracker);
        }

        /// <summary>
        /// GetProcessById throws when no process has that id; here that is logged and returns true,
        /// so an already ended process counts as nothing to kill.
        /// </summary>
        public static Boolean killProcess(int processId, ref NORMETOErrorTracker errorTracker)
        {
            String errorStr = null;

            System.Diagnostics.Process process = null;

            try
            {
                process = System.Diagnostics.Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->killProcess(...): failed to find process with PID(" + processId + "), Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return true;
            }

            return killProcess2(process != null ? new System.Diagnostics.Process[] { process } : null, ref errorTracker);
        }

        /// <summary>
        /// Kills each process except the current one, waiting in five-second slices until each has
        /// exited and logging every slice. One try wraps the whole loop, so an exception on one
        /// process, for example one that ends between listing and Kill, stops the rest. The finally
        /// block disposes every Process object either way. The result is true in every case, with
        /// failures shown only in the tracker and log.
        /// </summary>
        private static Boolean killProcess2(System.Diagnostics.Process[] processArr, ref NORMETOErrorTracker errorTracker)
        {
            int currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;

            String errorStr = null;

            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (System.Diagnostics.Process process in processArr)
                    {
                        // Skips this program's own process, so a name match on itself does not
                        // kill the caller.
                        if (process.Id == currentProcessId)
                            continue;

                        errorStr = "NORMETOFile->killProcess2(...): killing matching process, name: " + process.ProcessName;
                        NORMETOLog.printToLog(errorStr);

                        process.Kill();

                        // Loops because WaitForExit(5000) returns after five seconds even while
                        // the process runs; the loop ends only when HasExited is true, so there is
                        // no overall time limit.
                        do
                        {
                            errorStr = "NORMETOFile->killProcess2(...): waiting for process to end, name: " + process.ProcessName;
                            NORMETOLog.printToLog(errorStr);

                            process.WaitForExit(5000);
                        }
                        while (!process.HasExited);

                        errorStr = "NORMETOFile->killProcess2(...): sucessfully killed process, name: " + process.ProcessName;
                        NORMETOLog.printToLog(errorStr, Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    errorStr = "NORMETOFile->killProcess2(...): failed to kill hanging process of the service, Exception: " + e.Message;
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                }
                finally
                {
                    // Disposal errors are ignored so one failing handle does not stop release of
                    // the rest.
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (System.Diagnostics.Process process in processArr)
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
                errorStr = "NORMETOFile->killProcess2(...): did not find any matching processes to kill";
                NORMETOLog.printToLog(errorStr, Color.DarkGoldenrod);
            }

            return true;
        }

        /// <summary>
        /// Blocks until the process with processId exits, waiting in five-second slices with no
        /// overall limit. If no such process exists, the lookup throws and the method returns true,
        /// treating it as already ended. It returns false only when the wait itself throws, and it
        /// disposes the Process object in every case.
        /// </summary>
        public static Boolean waitForProcessToExit(int processId, ref NORMETOErrorTracker errorTracker)
        {
            String errorStr = null;

            System.Diagnostics.Process process = null;

            try
            {
                process = System.Diagnostics.Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->waitForProcessToExit(...): failed retrieve processes with id, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return true;
            }

            // Checked before the wait loop so a missing process object returns true without
            // waiting.
            if (process == null)
                return true;

            try
            {
                do
                {
                    errorStr = "NORMETOFile->waitForProcessToExit(...): waiting for process to end, name: " + process.ProcessName;
                    NORMETOLog.printToLog(errorStr);

                    process.WaitForExit(5000);
                }
                while (!process.HasExited);

                errorStr = "NORMETOFile->waitForProcessToExit(...): process exited, name: " + process.ProcessName;
                NORMETOLog.printToLog(errorStr, Color.DarkGreen);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->waitForProcessToExit(...): failed to wait for process to exit, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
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
        /// Waits for every process named processName, one after another. A failed lookup is logged
        /// and then handled like no match. An exception during the waits stops the remaining waits
        /// but still gives true after all Process objects are disposed.
        /// </summary>
        public static bool waitForProcessToExit(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            if (string.IsNullOrEmpty(processName))
            {
                errorStr = "NORMETOFile->waitForProcessToExit(...): processName parameter is null or empty";
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            System.Diagnostics.Process[] processArr = null;

            try
            {
                processArr = System.Diagnostics.Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->waitForProcessToExit(...): failed retrieve processes with name, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
            }

            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (System.Diagnostics.Process process in processArr)
                    {
                        do
                        {
                            errorStr = "NORMETOFile->waitForProcessToExit(...): waiting for process to end, name: " + process.ProcessName;
                            NORMETOLog.printToLog(errorStr);

                            process.WaitForExit(5000);
                        }
                        while (!process.HasExited);

                        errorStr = "NORMETOFile->waitForProcessToExit(...): process exited, name: " + process.ProcessName;
                        NORMETOLog.printToLog(errorStr, Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    errorStr = "NORMETOFile->waitForProcessToExit(...): failed to wait for process to exit, Exception: " + e.Message;
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                }
                finally
                {
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (System.Diagnostics.Process process in processArr)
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
                errorStr = "NORMETOFile->waitForProcessToExit(...): did not find any matching processes";
                NORMETOLog.printToLog(errorStr, Color.DarkGoldenrod);
            }

            return true;
        }

        /// <summary>
        /// Downloads url fully into memory with WebClient.DownloadData, then writes the bytes to
        /// path, replacing any existing file. The file is written only after the whole body has
        /// arrived, so a failed download leaves path as it was. A malformed url makes the Uri
        /// constructor throw, which lands in the same catch.
        /// </summary>
        public static bool downloadFile(string url, string path, ref NORMETOErrorTracker errorTracker)
        {
            String errorStr = null;

            bool param = false;

            if (String.IsNullOrEmpty(url))
            {
                errorStr = "NORMETOFile->downloadFile(...): url parameter is null or empty";
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                param = true;
            }

            if (String.IsNullOrEmpty(path))
            {
                errorStr = "NORMETOFile->downloadFile(...): path parameter is null or empty";
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                param = true;
            }

            if (param)
            {
                errorStr = "NORMETOFile->downloadFile(...):Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                return false;
            }

            try
            {
                WebClient webClient = new WebClient();

                Uri uri = new Uri(url);

                byte[] data = webClient.DownloadData(uri);
                System.IO.File.WriteAllBytes(path, data);
            }
            catch (Exception e)
            {
                errorStr = "NORMETOFile->downloadFile(...): failed to download file, url: " + url + ", path: " + path + ", Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pairs a DriveInfo with comparers so drive lists can be sorted by free space through
        /// NORMETOList.Sort, as getTempOutputPath does.
        /// </summary>
        public class DriveInfoWrapper
        {
            public class ComparerClasses
            {
                public class CompareAvailableFreeSpace : IComparer<DriveInfoWrapper>
                {
                    public int Compare(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return CompareStatic(a, b);
                    }

                    /// <summary>
                    /// Reads AvailableFreeSpace on both drives at every comparison, and a smaller
                    /// free space compares lower. DriveInfo throws for a drive that is not ready,
                    /// which is why getTempOutputPath removes such drives before sorting.
                    /// </summary>
                    public static int CompareStatic(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return a.driveInfo.AvailableFreeSpace.CompareTo(b.driveInfo.AvailableFreeSpace);
                    }
                }
            }

            private DriveInfo driveInfo;

            public DriveInfo DriveInfoProp
            {
                get
                {
                    return driveInfo;
                }
            }

            public DriveInfoWrapper(DriveInfo driveInfo)
            {
                this.driveInfo = driveInfo;
            }

            /// <summary>
            /// Returns null rather than an empty list for a null or empty array; otherwise gives
            /// one wrapper per drive in the same order.
            /// </summary>
            public static List<DriveInfoWrapper> getFromDriveInfoArr(DriveInfo[] driveInfoArr)
            {
                if (!NORMETOArray.NotNullOrEmpty(driveInfoArr))
                    return null;

                List<DriveInfoWrapper> driveInfoWrapperList = null;

                foreach (DriveInfo driveInfo in driveInfoArr)
                    NORMETOList.Add(ref driveInfoWrapperList, new DriveInfoWrapper(driveInfo));

                return driveInfoWrapperList;
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<DriveInfoWrapper> AvailableFreeSpaceComparer = null;

            /// <summary>
            /// Builds the comparer on first request and returns the same instance afterwards.
            /// </summary>
            public static IComparer<DriveInfoWrapper> CompareAvailableFreeSpace()
            {
                if (AvailableFreeSpaceComparer == null)
                    AvailableFreeSpaceComparer = new DriveInfoWrapper.ComparerClasses.CompareAvailableFreeSpace();

                return AvailableFreeSpaceComparer;
            }
        }

        /// <summary>
        /// Snapshot of a file's or folder's metadata taken by refresh, with optional contents in
        /// data. Fields stay null where refresh skipped them: size for folders, data unless it was
        /// requested, and every field when exists is false.
        /// </summary>
        public abstract class FileBase
        {
            /// <summary>
            /// Null means the kind of entry is unknown, either because refresh was not asked to
            /// look at disk or because the attribute read failed; the comparers place null before
            /// false and true.
            /// </summary>
            public bool? isDirectory;
            /// <summary>
            /// For files this is the name without extension; for folders it is the folder's own
            /// name.
            /// </summary>
            public string name;
            /// <summary>
            /// Includes the leading dot, as Path.GetExtension returns it, or is empty when the name
            /// has none.
            /// </summary>
            public string extension;
            /// <summary>
            /// Parent folder of fullPath.
            /// </summary>
            public string path;
            public string relativePath;
            public string fullPath;
            public long? size;
            public DateTime? createdDT;
            public DateTime? lastModifiedDT;
            /// <summary>
            /// Whole file contents, filled only when refresh runs with getData; clearData sets it
            /// back to null.
            /// </summary>
            public byte[] data;

            public object originalObj;

            /// <summary>
            /// Leaves every field null; setMembersFromWrap builds a probe object this way.
            /// </summary>
            public FileBase()
            {

            }

            /// <summary>
            /// Stores fullPath, then fills everything else through refresh; success reports whether
            /// refresh met an error.
            /// </summary>
            public FileBase(String fullPath, Boolean fullPathRequired, Boolean exists, Boolean mustExist, Boolean getData, ref NORMETOErrorTracker errorTracker, out Boolean success)
            {
                this.fullPath = fullPath;
                refresh(fullPathRequired, exists, mustExist, getData, ref errorTracker, out success);
            }

            /// <summary>
            /// Fills metadata from disk for fullPath. fullPathRequired or getData make an empty
            /// path an error; exists asks it to look at disk at all; mustExist turns a failed
            /// attribute read into an error instead of a silent unknown; getData also loads the
            /// bytes through getBytesFromFile. Most later steps record an error and carry on, so
            /// success can be false while some fields are filled.
            /// </summary>
            public void refresh(Boolean fullPathRequired, Boolean exists, Boolean mustExist, Boolean getData, ref NORMETOErrorTracker errorTracker, out Boolean success)
            {
                success = true;

                String errorStr = null;

                // An empty path is accepted only when neither a path nor data was asked for; then
                // nothing is read and success stays true.
                if (String.IsNullOrEmpty(fullPath) && (fullPathRequired || getData))
                {
                    success = false;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: fullPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return;
                }

                if (!String.IsNullOrEmpty(fullPath) && exists)
                {
                    try
                    {
                        // GetAttributes throws for a missing path; whether that counts as failure
                        // depends on mustExist.
                        this.isDirectory = (System.IO.File.GetAttributes(fullPath) & FileAttributes.Directory) == FileAttributes.Directory;
                    }
                    catch (Exception e)
                    {
                        if (mustExist)
                        {
                            success = false;
                            errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get FileAttributes (i.e. Directory) from " + fullPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        }
                    }

                    // When the kind could not be read, all other lookups are skipped, leaving
                    // name, size, dates and path as they were.
                    if (this.isDirectory != null)
                    {
                        if (!this.isDirectory.Value)
                        {
                            try
                            {
                                this.name = Path.GetFileNameWithoutExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;
                                errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get file name from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            try
                            {
                                this.extension = Path.GetExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;
                                errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get extension from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            try
                            {
                                FileInfo fileInfo = new FileInfo(fullPath);

                                // FileInfo reads size and times from disk when they are first
                                // accessed, so a file removed in the meantime throws here.
                                this.size = fileInfo.Length;
                                this.createdDT = fileInfo.CreationTime;
                                this.lastModifiedDT = fileInfo.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;
                                errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get FileInfo from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }

                            // Data is loaded after size, so the array length and size come from
                            // separate reads of the disk.
                            if (getData)
                            {
                                // Checked again because the file may have gone since its
                                // attributes were read.
                                if (!System.IO.File.Exists(fullPath))
                                {
                                    success = false;
                                    errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: " + fullPath + " does not exist";
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                                    return;
                                }

                                // getBytesFromFile writes straight into this.data through the out
                                // argument, and its result becomes success.
                                success = NORMETOFile.getBytesFromFile(fullPath, ref errorTracker, out this.data);

                                if (!success)
                                {
                                    errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to read " + fullPath + " into byte array";
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // Folders have no size here, so size stays null for them.
                                DirectoryInfo dirInfo = new DirectoryInfo(fullPath);

                                this.name = dirInfo.Name;
                                this.createdDT = dirInfo.CreationTime;
                                this.lastModifiedDT = dirInfo.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;
                                errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get DirectoryInfo from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.DarkRed);
                            }
                        }

                        try
                        {
                            // For a drive root GetDirectoryName returns null, so path stays null
                            // for roots.
                            this.path = Path.GetDirectoryName(fullPath);
                        }
                        catch (Exception e)
                        {
                            success = false;
                            errorStr = "normeto.opti.utilities.NORMETOFile.FileBase.refresh(...):Error: failed to get path from " + fullPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        }
                    }
                }
            }

            /// <summary>
            /// Drops the loaded bytes so the array can be collected; all metadata stays.
            /// </summary>
            public virtual void clearData()
            {
                data = null;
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
                    /// Order is unknown kind first, then files, then folders, since false sorts
                    /// before true. Example: null against false gives -1, false against true gives
                    /// -1, true against true gives 0.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        if (!a.isDirectory.HasValue)
                        {
                            if (!b.isDirectory.HasValue)
                                return 0;
                            else
                                return -1;
                        }
                        else
                        {
                            if (!b.isDirectory.HasValue)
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

                    /// <summary>
                    /// Culture-sensitive String.Compare on fullPath; a null path sorts before any
                    /// string.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        return String.Compare(a.fullPath, b.fullPath);
                    }
                }
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> IsDirectoryComparer = null;

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FileBase> FullPathComparer = null;

            /// <summary>
            /// Builds the comparer on first request and returns the same instance afterwards;
            /// CompareFullPath below follows the same pattern.
            /// </summary>
            public static IComparer<FileBase> CompareIsDirectory()
            {
                if (IsDirectoryComparer == null)
                    IsDirectoryComparer = new FileBase.ComparerClasses.CompareIsDirectory();

                return IsDirectoryComparer;
            }

            public static IComparer<FileBase> CompareFullPath()
            {
                if (FullPathComparer == null)
                    FullPathComparer = new FileBase.ComparerClasses.CompareFullPath();

                return FullPathComparer;
            }
        }

        /// <summary>
        /// FileBase plus the links used for splitting: a zip counterpart, child entries for a
        /// folder, and the ordered pieces of a split.
        /// </summary>
        public class File : FileBase
        {
            /// <summary>
            /// Another File whose data is cleared together with this one in clearData.
            /// </summary>
            public File zip;

            /// <summary>
            /// Filled by initSubList or getListForPath; stays null for files and for empty folders.
            /// </summary>
            public List<File> subList;

            /// <summary>
            /// Set by FilePiece.getListForPath to the pieces sorted by orderId, and reset to null
            /// each time that search starts.
            /// </summary>
            public List<FilePiece> pieceList;

            public File()
            {

            }

            public File(String fullPath, Boolean fullPathRequired, Boolean exists, Boolean mustExist, Boolean getData, ref NORMETOErrorTracker errorTracker, out Boolean success)
                : base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success)
            {

            }

            /// <summary>
            /// True only when refresh has filled name, extension and path, loaded data, and found
            /// size above zero. A file without an extension, an empty file, or one refreshed
            /// without getData is not ready.
            /// </summary>
            public Boolean readyForSplit()
            {
                return !String.IsNullOrEmpty(this.name) && !String.IsNullOrEmpty(this.extension) && !String.IsNullOrEmpty(this.path)
                    && this.size.HasValue && this.size.Value > 0 && NORMETOArray.NotNullOrEmpty(this.data);
            }

            /// <summary>
            /// Also drops the piece list and the zip counterpart's data, so one call releases
            /// everything this File holds in memory.
            /// </summary>
            public override void clearData()
            {
                base.clearData();

                this.pieceList = null;

                if (this.zip != null)
                    this.zip.clearData();
            }

            /// <summary>
            /// Lists this entry's whole tree: getSub true recurses into subfolders and no search
            /// pattern filters any level. When fullPath is a file it returns true with subList
            /// null.
            /// </summary>
            public Boolean initSubList(ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
            {
                return getListForPath(this.fullPath, null, true, false, out this.subList, ref errorTracker, bwWrap);
            }

            /// <summary>
            /// Builds File objects for the entries directly in path, optionally recursing.
            /// searchPattern filters the top level, and deeper levels only when searchSub is set;
            /// getSub decides whether subfolders get their own subList. Example: pattern *.txt with
            /// getSub true and searchSub false lists files and folders matching *.txt at the top,
            /// then everything inside those folders. Any entry whose metadata cannot be read stops
            /// the listing with false.
            /// </summary>
            public static Boolean getListForPath(String path, String searchPattern, Boolean getSub, Boolean searchSub, out List<File> subFileList, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
            {
                subFileList = null;

                // A cancelled run returns true with subFileList null, so callers must check the
                // BwWrapper to tell this from an empty folder.
                if (BwWrapper.cancelled(bwWrap))
                    return true;

                String errorStr = null;

                Boolean param = false;

                if (String.IsNullOrEmpty(path))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.File.getListFromPath():Error: path is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (param)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.File.getListFromPath():Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                Boolean success = false;

                // mustExist is true, so a missing path makes success false and the call fails.
                File pathFile = new File(path, true, true, true, false, ref errorTracker, out success);

                if (!success)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.File.getListFromPath():Error: failed to init File from path (" + path + ")";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                // A path that is a file, or whose kind is unknown, gives true with a null list.
                if (pathFile.isDirectory == null || !pathFile.isDirectory.Value)
                {
                    return true;
                }

                String[] filePathPathArr = null;

                try
                {
                    // GetFileSystemEntries returns files and folders together as full paths.
                    if (String.IsNullOrEmpty(searchPattern))
                        filePathPathArr = Directory.GetFileSystemEntries(path);
                    else
                        filePathPathArr = Directory.GetFileSystemEntries(path, searchPattern);
                }
                catch (Exception e)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.File.getListFromPath():Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";

                    if (e != null && !String.IsNullOrEmpty(e.Message))
                        errorStr += ":" + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                // An empty folder gives true with a null list rather than an empty one.
                if (!NORMETOArray.NotNullOrEmpty(filePathPathArr))
                {
                    return true;
                }

                foreach (String subPath in filePathPathArr)
                {
                    // Cancellation part way through returns true with the entries gathered so far.
                    if (BwWrapper.cancelled(bwWrap))
                        return true;

                    if (String.IsNullOrEmpty(subPath))
                        continue;

                    // Each child is read with mustExist set, so an entry deleted between the
                    // listing and this read fails the whole call.
                    File file = new File(subPath, true, true, true, false, ref errorTracker, out success);

                    if (!success)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.File.getListFromPath():Error: failed to retrieve sub file/folder info for subPath(" + subPath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    if (file.isDirectory != null && file.isDirectory.Value && getSub)
                    {
                        // The recursive call writes the child list straight into file.subList, and
                        // a failure at any depth stops the whole listing.
                        if (!getListForPath(subPath, searchSub ? searchPattern : null, getSub, searchSub, out file.subList, ref errorTracker, bwWrap))
                            return false;
                    }

                    NORMETOList.Add(ref subFileList, file);
                }

                return true;
            }

            /// <summary>
            /// Copies each entry of fileList into outputDirectoryPath, recreating folders by name
            /// and copying files as name + extension. The first pass checks every entry and the
            /// output folder and only logs; the second copies and stops at the first failure,
            /// leaving entries already copied in place. Folders are listed again from disk through
            /// initSubList before their contents are copied recursively.
            /// </summary>
            public static Boolean copyList(List<File> fileList, String outputDirectoryPath, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
            {
                Boolean param = false;
                
                String errorStr = null;

                if (NORMETOList.NotNullOrEmpty(fileList))
                {
                    foreach (File file in fileList)
                    {
                        // Becomes false when this entry lacks a field needed for the disk check
                        // below, so that check is skipped for it while param still fails the whole
                        // call.
                        Boolean subParam = true;

                        if (file.isDirectory == null)
                        {
                            param = true;
                            subParam = false;
                            errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File.isDirectory from fileList is null";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                        else if (!file.isDirectory.Value)
                        {
                            // Files without an extension are refused, because the output name is
                            // built from name and extension.
                            if (String.IsNullOrEmpty(file.extension))
                            {
                                param = true;
                                subParam = false;
                                errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File(file).extension from fileList is null or empty";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);
                            }
                        }

                        // Applies to files and folders alike, since both use name for the output
                        // path.
                        if (String.IsNullOrEmpty(file.name))
                        {
                            param = true;
                            subParam = false;
                            errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File.name from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }

                        if (String.IsNullOrEmpty(file.fullPath))
                        {
                            param = true;
                            subParam = false;
                            errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File.fullPath from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }

                        if (subParam)
                        {
                            // Only entries that passed the field checks reach this disk check,
                            // which confirms the source is still there.
                            if (file.isDirectory.Value)
                            {
                                try
                                {
                                    if (!Directory.Exists(file.fullPath))
                                    {
                                        param = true;
                                        errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File(directory) from fileList at fullPath(" + file.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    param = true;
                                    errorStr = "NORMETOFile.File.copy():Error: failed to check if directory at at NORMETOFile.File.fullPath(" + file.fullPath + ") from fileList exists, Exception";

                                    if (e != null && !String.IsNullOrEmpty(e.Message))
                                        errorStr += ":" + e.Message;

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
                                        param = true;
                                        errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File from fileList at fullPath(" + file.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    param = true;
                                    errorStr = "NORMETOFile.File.copy():Error: failed to check if file at at NORMETOFile.File.fullPath(" + file.fullPath + ") from fileList exists, Exception";

                                    if (e != null && !String.IsNullOrEmpty(e.Message))
                                        errorStr += ":" + e.Message;

                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, Color.Red);
                                }
                            }
                        }
                    }
                }

                // The output folder must already exist; copyList creates only the subfolders
                // inside it.
                if (String.IsNullOrEmpty(outputDirectoryPath))
                {
                    param = true;
                    errorStr = "NORMETOFile.File.copy():Error: outputDirectoryPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(outputDirectoryPath))
                        {
                            param = true;
                            errorStr = "NORMETOFile.File.copy():Error: directory at outputDirectoryPath does not exist";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                        }
                    }
                    catch (Exception e)
                    {
                        param = true;
                        errorStr = "NORMETOFile.File.copy():Error: failed to check if directory at outputDirectoryPath exists, Exception";

                        if (e != null && !String.IsNullOrEmpty(e.Message))
                            errorStr += ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                    }
                }

                // Every problem from the first pass has been logged by now; one summary line is
                // added and nothing is copied.
                if (param)
                {
                    errorStr = "NORMETOFile.File.copy():Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                    return false;
                }

                // A null or empty list with a valid output folder is a successful no-op.
                if (!NORMETOList.NotNullOrEmpty(fileList))
                    return true;

                foreach (File file in fileList)
                {
                    // isDirectory has a value here, because the first pass returned false for any
                    // entry where it was null.
                    if (file.isDirectory.Value)
                    {
                        try
                        {
                            if (!Directory.Exists(file.fullPath))
                            {
                                errorStr = "NORMETOFile.File.copy():Error: NORMETOFile.File(directory).fullPath(" + file.fullPath + ") in fileList does not exist";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to check if NORMETOFile.File.fullPath(directory).fullPath(" + file.fullPath + ") in fileList exists, Exception";

                            if (e != null && !String.IsNullOrEmpty(e.Message))
                                errorStr += ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }

                        String subDirectoryPath = null;

                        try
                        {
                            // For folders, name is the folder's own name from DirectoryInfo, so
                            // the copy keeps that name under the output folder.
                            subDirectoryPath = Path.Combine(outputDirectoryPath, file.name);
                        }
                        catch (Exception e)
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to create subDirectoryPath (" + outputDirectoryPath + " + " + file.name + "), Exception";

                            if (e != null && !String.IsNullOrEmpty(e.Message))
                                errorStr += ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }

                        Boolean dirExists = false;

                        try
                        {
                            dirExists = Directory.Exists(subDirectoryPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to check if subDirectoryPath(" + subDirectoryPath + ") exists, Exception";

                            if (e != null && !String.IsNullOrEmpty(e.Message))
                                errorStr += ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }

                        if (!dirExists)
                        {
                            // Waits up to 60000 ms for the new folder to appear.
                            if (!NORMETOFile.createDirectory(subDirectoryPath, true, (1000 * 60), ref errorTracker, bwWrap))
                            {
                                errorStr = "NORMETOFile.File.copy():Error: failed to create subDirectoryPath(" + subDirectoryPath + ")";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, Color.Red);
                                return false;
                            }
                        }

                        // Replaces file.subList with a fresh full listing, so the copy follows
                        // what is on disk now rather than any earlier listing.
                        if (!file.initSubList(ref errorTracker, bwWrap))
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to initSubList(...) for file/directory (" + file.fullPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }

                        // Copies the children into the new subfolder with the same two-pass rules,
                        // one level deeper per call.
                        if (!copyList(file.subList, subDirectoryPath, ref errorTracker, bwWrap))
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to copy NORMETOFile.File.subList files/directories from fileList to subDirectoryPath(" + subDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }
                    }
                    else
                    {
                        String outputFilePath = null;

                        try
                        {
                            // Joining name and extension rebuilds the original file name, since
                            // refresh stored them apart.
                            outputFilePath = Path.Combine(outputDirectoryPath, file.name + file.extension);
                        }
                        catch (Exception e)
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to create outputFilePath(" + outputDirectoryPath + " + " + file.name + "), Exception";

                            if (e != null && !String.IsNullOrEmpty(e.Message))
                                errorStr += ":" + e.Message;

                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }

                        // Overwrites any file of the same name and waits up to 600000 ms for the
                        // copy's length to match the source.
                        if (!NORMETOFile.copyFile(file.fullPath, outputFilePath, true, (1000 * 60 * 10), ref errorTracker, bwWrap))
                        {
                            errorStr = "NORMETOFile.File.copy():Error: failed to copy NORMETOFile.File.fullPath(" + file.fullPath + ") to outputPathDirectory(" + outputDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.Red);
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Deletes this entry's fullPath through NORMETOFile.delete with one attempt and no
            /// waiting, so it returns as soon as the delete call does.
            /// </summary>
            public Boolean delete(ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
            {
                Boolean param = false;

                String errorStr = null;

                if (String.IsNullOrEmpty(this.fullPath))
                {
                    param = true;
                    errorStr = "NORMETOFile.File.delete():Error: fullPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                }

                if (param)
                {
                    errorStr = "NORMETOFile.File.delete():Error: param is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.Red);
                    return false;
                }

                return NORMETOFile.delete(this.fullPath, false, 0, ref errorTracker, bwWrap);
            }

            /// <summary>
            /// Tries every entry even after a failure and returns false if any failed; a null or
            /// empty list gives true.
            /// </summary>
            public static Boolean deleteList(List<File> fileList, ref NORMETOErrorTracker errorTracker, BwWrapper bwWrap)
            {
                if (!NORMETOList.NotNullOrEmpty(fileList))
                    return true;

                Boolean success = true;

                String errorStr = null;

                foreach (File file in fileList)
                {
                    if (!file.delete(ref errorTracker, bwWrap))
                    {
                        success = false;
                        errorStr = "NORMETOFile.File.deleteList():Error: failed to delete file";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.Red);
                    }
                }

                return success;
            }
        }

        /// <summary>
        /// One numbered piece of a split File, linked back to its parent and placed by orderId.
        /// </summary>
        public class FilePiece : FileBase
        {
            public File parentFile;

            /// <summary>
            /// Position of the piece; a valid list runs 0, 1, 2 and so on with no gaps, as
            /// verifyList checks.
            /// </summary>
            public long? orderId;

            public FilePiece()
            {

            }

            /// <summary>
            /// Metadata is read by the base constructor before parentFile and orderId are set.
            /// </summary>
            public FilePiece(File parentFile, String fullPath, long orderId, Boolean fullPathRequired, Boolean exists, Boolean mustExist, Boolean getData, ref NORMETOErrorTracker errorTracker, out Boolean success)
                : base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success)
            {
                this.parentFile = parentFile;
                this.orderId = orderId;
            }

            /// <summary>
            /// Checks that the orderIds of the pieces run 0, 1, 2 up to the last with no gaps: each
            /// id must be present and non-negative, the sorted ids must start at 0, and each must
            /// be one more than the one before. Example: ids 2, 0, 1 sort to 0, 1, 2 and pass; 0, 2
            /// fails at 2; 1, 2 fails because the first id is not 0.
            /// </summary>
            public static Boolean verifyList(List<FilePiece> list, ref NORMETOErrorTracker errorTracker)
            {
                String errorStr = null;

                Boolean param = false;

                if (!NORMETOList.NotNullOrEmpty(list))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.verifyList(...):Error: list is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (param)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.verifyList(...):Error: parameter is invalid and empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return false;
                }

                List<long> orderIdList = null;

                foreach (FilePiece filePiece in list)
                {
                    if (filePiece.orderId == null || filePiece.orderId.Value < 0)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.verifyList(...):Error: FilePiece->orderId is null or less than 0";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    // Builds a sorted list of the ids only; the pieces in list are not reordered.
                    NORMETOList.InsertIntoSortedList<long>(ref orderIdList, filePiece.orderId.Value, NORMETOLong.CompareNormal());
                }
                
                long? lastOrderId = null;

                for (int ii = 0; ii < orderIdList.Count; ii++)
                {
                    long thisOrderId = orderIdList[ii];

                    // The first id in sorted order must be 0; every later one is held to the
                    // step-of-one rule below.
                    if (!lastOrderId.HasValue && thisOrderId != 0)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.verifyList(...):Error: first orderId is not 0";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    if (lastOrderId.HasValue && thisOrderId != (lastOrderId.Value + 1))
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.verifyList(...):Error: current orderId is not 1 more than the last";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return false;
                    }

                    lastOrderId = thisOrderId;
                }

                return true;
            }

            /// <summary>
            /// Finds the piece files for parentFile among the top-level files in path that match
            /// searchPattern, reads each, and takes its orderId from the text after the last
            /// fpDelimiter in the name without extension. Returns them sorted by orderId and stores
            /// the same list in parentFile.pieceList. It returns null on any error, on a duplicate
            /// orderId, and when nothing matches. Example: delimiter _part_ and file
            /// movie_part_12.bin give name movie_part_12 and orderId 12.
            /// </summary>
            public static List<FilePiece> getListForPath(String path, String searchPattern, String fpDelimiter, String extension, File parentFile, ref NORMETOErrorTracker errorTracker)
            {
                Boolean param = false;

                String errorStr = null;

                if (String.IsNullOrEmpty(path))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: path is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            param = true;
                            errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: path does not exist";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        param = true;
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to check if path(" + path + ") exists, Exception";

                        if (e != null && !String.IsNullOrEmpty(e.Message))
                            errorStr += ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    }
                }

                if (String.IsNullOrEmpty(searchPattern))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: searchPattern is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (String.IsNullOrEmpty(fpDelimiter))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: fpDelimiter is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (String.IsNullOrEmpty(extension))
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: extension is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (parentFile == null)
                {
                    param = true;
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: parentFile is null";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                }

                if (param)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return null;
                }

                // Cleared first so a failed search leaves no earlier pieces on the parent.
                parentFile.pieceList = null;

                String[] filePiecePathArr = null;

                try
                {
                    // TopDirectoryOnly means pieces in subfolders are not found.
                    filePiecePathArr = Directory.GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (Exception e)
                {
                    errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";

                    if (e != null && !String.IsNullOrEmpty(e.Message))
                        errorStr += ":" + e.Message;

                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, Color.DarkRed);
                    return null;
                }

                // No matching files also gives null; only the error cases add a message to the
                // tracker, which is how callers tell them apart.
                if (!NORMETOArray.NotNullOrEmpty(filePiecePathArr))
                    return null;

                List<FilePiece> orderedFpList = null;

                foreach (String filePiecePath in filePiecePathArr)
                {
                    if (String.IsNullOrEmpty(filePiecePath))
                        continue;

                    Boolean success;

                    // orderId is set from the file name further down, after the name has been read
                    // here.
                    FilePiece filePiece = new FilePiece(parentFile, filePiecePath, 0, true, true, true, false, ref errorTracker, out success);

                    if (!success)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to retrieve sub file info for subPath(" + filePiecePath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return null;
                    }

                    // LastIndexOf finds the final delimiter, so earlier copies of it in the base
                    // name do not matter. Example: name a_part_b_part_3 with delimiter _part_
                    // finds it at index 8, so the id starts at 14 and reads 3.
                    int indexOrderIdStart = filePiece.name.LastIndexOf(fpDelimiter) + fpDelimiter.Length;

                    if (indexOrderIdStart < 0)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to get indexOrderIdStart for filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return null;
                    }

                    String orderIdStr = null;

                    try
                    {
                        orderIdStr = filePiece.name.Substring(indexOrderIdStart, filePiece.name.Length - indexOrderIdStart);
                    }
                    catch (Exception)
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to get orderIdStr from filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return null;
                    }

                    int orderIdInt = 0;

                    // Int32.TryParse rejects empty text, letters and values outside the int range,
                    // but accepts surrounding spaces and a sign, so a negative id parses here and
                    // is caught later by verifyList.
                    if (!Int32.TryParse(orderIdStr, out orderIdInt))
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: failed to parse FilePiece.orderId from filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return null;
                    }

                    filePiece.orderId = orderIdInt;

                    // A false result from the sorted insert is treated as a second piece with the
                    // same orderId, which ends the whole search with null.
                    if (!NORMETOList.InsertIntoSortedList<FilePiece>(ref orderedFpList, filePiece, FilePiece.CompareOrderId()))
                    {
                        errorStr = "normeto.opti.utilities.NORMETOFile.FilePiece.getListFromPath:Error: FilePiece with orderId(" + orderIdInt + ") has already been added(" + filePiecePath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, Color.DarkRed);
                        return null;
                    }
                }

                // Set only after every piece has parsed and been inserted in order.
                parentFile.pieceList = orderedFpList;

                return orderedFpList;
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
                        // Reading Value throws when either orderId is null, so pieces must have
                        // ids before they are sorted.
                        return a.orderId.Value.CompareTo(b.orderId.Value);
                    }
                }
            }

            [NonSerialized]
            [XmlIgnore]
            private static IComparer<FilePiece> OrderIdComparer = null;

            /// <summary>
            /// Builds the comparer on first request and returns the same instance afterwards.
            /// </summary>
            public static IComparer<FilePiece> CompareOrderId()
            {
                if (OrderIdComparer == null)
                    OrderIdComparer = new FilePiece.ComparerClasses.CompareOrderId();

                return OrderIdComparer;
            }
        }

        /// <summary>
        /// Runs one task named by a ProcessWrapper through the run2 override. It copies and sorts
        /// file lists from the wrapper before the task, writes them back afterwards, and reports
        /// completion through syncDone.
        /// </summary>
        public class Process : NORMETOProcess
        {
            /// <summary>
            /// Carries a task's inputs, outputs and completion callback between the caller and
            /// Process. Each constructor fills only the fields its task needs; the rest keep their
            /// defaults.
            /// </summary>
            public class ProcessWrapper : NORMETOProcessWrapper
            {
                /// <summary>
                /// Callback signature that syncDone invokes with this wrapper.
                /// </summary>
                public delegate void Updater_uploadAddUpload_complete(ProcessWrapper procWrap);

                private Task task;

                private bool deleteFiles;

                private string inputPath;
                private string outputDirectoryName;

                private string outputPath;
                private long? maxPieceSize;
                private bool zip;

                /// <summary>
                /// Entries handed in by the caller; after run2 the same entries come back sorted by
                /// fullPath.
                /// </summary>
                private List<File> fileFolderList;
                /// <summary>
                /// Filled by run2 with only the entries known to be files, sorted by fullPath.
                /// </summary>
                private List<File> fileList;

                /// <summary>
                /// Size getTempOutputPath must find room for; null or non-positive disables that
                /// check.
                /// </summary>
                private long? spaceRequiredInBytes;

                /// <summary>
                /// Set by getIniFiles to the required ini file it found.
                /// </summary>
                private File insightIniFile;
                /// <summary>
                /// Set by getIniFiles when the optional ini file sits next to the required one.
                /// </summary>
                private File dbinfoIniFile;

                public Task TaskProp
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

                /// <summary>
                /// getTempOutputPath writes the created folder here on success.
                /// </summary>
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

                public List<File> FileFolderList
                {
                    get
                    {
                        return fileFolderList;
                    }
                    set
                    {
                        fileFolderList = value;
                    }
                }

                public List<File> FileList
                {
                    get
                    {
                        return fileList;
                    }
                    set
                    {
                        fileList = value;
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

                /// <summary>
                /// Callback run by syncDone; null means nothing is called.
                /// </summary>
                private Updater_uploadAddUpload_complete updaterLoad1;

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

                /// <summary>
                /// For tasks that read an input folder, as getFileListFromPath does.
                /// </summary>
                public ProcessWrapper(bool async, Task task, String inputPath, List<Object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = async;

                    this.task = task;

                    this.inputPath = inputPath;
                }

                /// <summary>
                /// For tasks that write pieces to outputPath with a size limit and optional
                /// zipping; deleteFiles stays false.
                /// </summary>
                public ProcessWrapper(bool async, Task task, String outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<Object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = async;

                    this.task = task;

                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;

                    this.fileFolderList = fileFolderList;
                }

                /// <summary>
                /// Same as the previous constructor, plus the deleteFiles flag.
                /// </summary>
                public ProcessWrapper(bool async, Task task, bool deleteFiles, String outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<Object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = async;

                    this.task = task;

                    this.deleteFiles = deleteFiles;

                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;

                    this.fileFolderList = fileFolderList;
                }

                /// <summary>
                /// For GetTempOutputPath: the folder name to create at a drive root and the space
                /// needed; a null or non-positive size skips the space check.
                /// </summary>
                public ProcessWrapper(bool async, Task task, String outputDirectoryName, long? spaceRequiredInBytes, List<Object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = async;

                    this.task = task;

                    this.outputDirectoryName = outputDirectoryName;

                    this.spaceRequiredInBytes = spaceRequiredInBytes;
                }

                /// <summary>
                /// For tasks needing no extra inputs, such as GetIniFiles.
                /// </summary>
                public ProcessWrapper(bool async, Task task, List<Object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = async;

                    this.task = task;
                }
            }

            /// <summary>
            /// run2 dispatches only GetTempOutputPath, GetIniFiles and GetFileListFromPath; other
            /// values run no task method there.
            /// </summary>
            public enum Task { Split, Merge, GetTempOutputPath, GetIniFiles, GetFileListFromPath };

            /// <summary>
            /// Stored on each run2 call; the task methods read their inputs from it and write their
            /// results to it.
            /// </summary>
            private ProcessWrapper wrap;

            private List<File> fileFolderList;
            private List<File> fileList;

            public List<File> FileFolderList
            {
                get
                {
                    return fileFolderList;
                }
            }

            public List<File> FileList
            {
                get
                {
                    return fileList;
                }
            }

            public Process()
            {

            }

            /// <summary>
            /// Ignores a null wrapper or one of another type. Otherwise it stores the wrapper,
            /// sorts and filters its lists, runs the matching task and copies the lists back, so
            /// the wrapper's FileFolderList and FileList are replaced by sorted versions even when
            /// the task fails.
            /// </summary>
            protected override void run2(NORMETOProcessWrapper wrap)
            {
                if (wrap == null || !(wrap is ProcessWrapper))
                    return;

                this.wrap = (ProcessWrapper)wrap;

                setMembersFromWrap(this.wrap);

                if (this.wrap.TaskProp.Equals(Task.GetTempOutputPath))
                    getTempOutputPath();
                else if (this.wrap.TaskProp.Equals(Task.GetIniFiles))
                    getIniFiles();
                else if (this.wrap.TaskProp.Equals(Task.GetFileListFromPath))
                    getFileListFromPath();
                   
                setMembersToWrap(this.wrap);
            }

            /// <summary>
            /// Takes FileFolderList, sorts it by isDirectory so entries of each kind sit together,
            /// collects the plain files by matching against a probe whose isDirectory is false,
            /// then sorts both lists by fullPath. ComparerConverter lets the FileBase comparers
            /// work on lists of File.
            /// </summary>
            private void setMembersFromWrap(ProcessWrapper wrap)
            {
                this.fileFolderList = wrap.FileFolderList;
                
                // Sorting by kind first puts every entry equal to the probe below into one run.
                NORMETOList.Sort(ref this.fileFolderList, new NORMETOComparer.ComparerConverter<FileBase, File>(FileBase.CompareIsDirectory()));

                File tmpFile = new File();

                tmpFile.isDirectory = false;

                // The probe has only isDirectory set, and this comparer looks at nothing else, so
                // every entry known to be a file matches; entries of unknown kind do not.
                this.fileList = NORMETOList.SearchList_GetAllMatching(tmpFile, this.fileFolderList, new NORMETOComparer.ComparerConverter<FileBase, File>(FileBase.CompareIsDirectory()));

                // Both lists end up ordered by fullPath, replacing the kind order used for the
                // search.
                NORMETOList.Sort(ref this.fileFolderList, new NORMETOComparer.ComparerConverter<FileBase, File>(FileBase.CompareFullPath()));
                NORMETOList.Sort(ref this.fileList, new NORMETOComparer.ComparerConverter<FileBase, File>(FileBase.CompareFullPath()));
            }

            /// <summary>
            /// Hands the sorted lists back, replacing the ones the wrapper held.
            /// </summary>
            private void setMembersToWrap(ProcessWrapper wrap)
            {
                wrap.FileFolderList = this.fileFolderList;
                wrap.FileList = this.fileList;
            }

            /// <summary>
            /// Picks a local fixed or removable drive and creates a fresh hidden folder named
            /// OutputDirectoryName at its root, storing it in wrap.OutputPath and setting Success.
            /// Not-ready, optical, network, RAM, unknown and rootless drives are removed first, and
            /// the rest are sorted by free space and tried in that order. A drive where checking,
            /// creating or hiding the folder throws is skipped for the next one.
            /// </summary>
            private void getTempOutputPath()
            {
                String log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): starting";
                NORMETOLog.printToLog(log);

                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;

                // Uses the first LoadingProgressCtrl in ctrlList, if any, to show progress; the
                // tracker counts a single action, completed at the end.
                LoadingProgressCtrl loadingProgressCtrl = null;

                if (NORMETOList.NotNullOrEmpty(this.wrap.ctrlList))
                {
                    foreach (Object ctrlObj in this.wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }

                ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 1);

                if (loadingProgressCtrl != null)
                {
                    loadingProgressCtrl.setProgressTracker(progressTracker);
                    loadingProgressCtrl.initFromProgressTracker();
                }

                progressTracker.addLog(log);

                bool param = false;

                if (String.IsNullOrEmpty(this.wrap.OutputDirectoryName))
                {
                    param = true;
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: OutputDirectoryName is null or empty";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                }

                if (param)
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }
                                
                log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): retrieving DriveInfo";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                DriveInfo[] driveInfoArr = null;

                try
                {
                    driveInfoArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                List<DriveInfoWrapper> driveInfoWrapperList = DriveInfoWrapper.getFromDriveInfoArr(driveInfoArr);

                if (!NORMETOList.NotNullOrEmpty(driveInfoWrapperList))
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: could not find any drives, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;

                log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): Removing incompatible/issue prone drives for list";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                // Walks backwards so removing an item does not shift the indexes still to visit.
                for (int ii = NORMETOList.getCount(driveInfoWrapperList) - 1; ii >= 0; ii--)
                {
                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = driveInfoWrapperList[ii];

                    // IsReady is tested first in the condition because free space, read by the
                    // sort below, throws for a drive that is not ready.
                    if (!driveInfoWrapper.DriveInfoProp.IsReady || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.CDRom) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Network) 
                        || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Ram) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Unknown))
                    {
                        NORMETOList.RemoveAt(driveInfoWrapperList, ii);
                    }
                }

                if (!NORMETOList.NotNullOrEmpty(driveInfoWrapperList))
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: could not find any compatible drives, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): sorting DriveInfo list by AvailableFreeSpace";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                // The loop below stops at the first drive that lacks space, so this order decides
                // which drives are ever tried.
                NORMETOList.Sort(ref driveInfoWrapperList, DriveInfoWrapper.CompareAvailableFreeSpace(), true);

                log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): creating temp output path on most appropriate drive";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                for (int ii = 0; ii < driveInfoWrapperList.Count; ii++)
                {
                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = driveInfoWrapperList[ii];

                    // Requires twice the stated size to be free. Example: SpaceRequiredInBytes of
                    // 4 GB needs at least 8 GB available; a drive with 6 GB ends the whole search
                    // with an error rather than moving on to the next drive.
                    if(wrap.SpaceRequiredInBytes.HasValue && wrap.SpaceRequiredInBytes.Value > 0
                        && driveInfoWrapper.DriveInfoProp.AvailableFreeSpace < (wrap.SpaceRequiredInBytes.Value * 2))
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: compatible drive with the most AvailableFreeSpace doesn't have enough, stopping";
                        NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                        NORMETOLog.printToLog(log, Color.DarkRed);
                        return;
                    }

                    // Joins the drive root, such as C:\, with the folder name.
                    String outputPath = Path.Combine(driveInfoWrapper.DriveInfoProp.RootDirectory.FullName, wrap.OutputDirectoryName);

                    Boolean dirExists = false;

                    try
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): checking if directory already exists";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);

                        dirExists = Directory.Exists(outputPath);
                    }
                    catch (Exception e)
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to check if OutputDirectory already exists in " + driveInfoWrapper.DriveInfoProp.RootDirectory.FullName + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                        NORMETOLog.printToLog(log, Color.DarkRed);
                        continue;
                    }

                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    // An existing folder of that name is removed with its contents, waiting up to
                    // 600000 ms, so the task starts from an empty folder.
                    if (dirExists)
                    {
                        try
                        {
                            log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): deleting existing directory";
                            progressTracker.addLog(log);
                            NORMETOLog.printToLog(log);

                            NORMETOFile.delete(outputPath, true, (1000 * 60 * 10), ref this.wrap.errorTracker, this.wrap.bwWrap);
                        }
                        catch (Exception e)
                        {
                            log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to delete existing OutputDirectory at " + outputPath + ", Exception: " + e.Message + ", continuing";
                            NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                            NORMETOLog.printToLog(log, Color.DarkRed);
                            continue;
                        }
                    }

                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    try
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): creating directory";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);

                        // createDirectory reports its own failures through the tracker and its
                        // result; only exceptions reach this catch.
                        NORMETOFile.createDirectory(outputPath, true, (1000 * 60 * 10), ref this.wrap.errorTracker, this.wrap.bwWrap);
                    }
                    catch (Exception e)
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to create OutputDirectory at " + outputPath + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                        NORMETOLog.printToLog(log, Color.DarkRed);
                        continue;
                    }

                    try
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): setting directory as hidden";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);

                        DirectoryInfo dirInfo = new DirectoryInfo(outputPath);

                        // Adds Hidden while keeping the folder's other attributes.
                        if ((dirInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                            dirInfo.Attributes |= FileAttributes.Hidden;
                    }
                    catch (Exception e)
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to set OutputDirectory to hidden at " + outputPath + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                        NORMETOLog.printToLog(log, Color.DarkRed);

                        // If the folder cannot be hidden, it is deleted again and the next drive
                        // is tried.
                        try
                        {
                            NORMETOFile.delete(outputPath, true, (1000 * 60 * 10), ref this.wrap.errorTracker, this.wrap.bwWrap);
                        }
                        catch (Exception)
                        {
                            log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to delete OutputDirectory at " + outputPath + ", Exception: " + e.Message + ", continuing";
                            NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                            NORMETOLog.printToLog(log, Color.DarkRed);
                        }

                        continue;
                    }
                    
                    // The first drive that passes every step is used, and the loop stops here.
                    this.wrap.OutputPath = outputPath;

                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath(): temp OutputPath = " + this.wrap.OutputPath;
                    progressTracker.addLog(log);
                    NORMETOLog.printToLog(log, Color.DarkGreen);
                    break;
                }

                // An empty OutputPath here means no drive succeeded; the constructor for this task
                // never sets OutputPath, so it is empty on entry.
                if (String.IsNullOrEmpty(this.wrap.OutputPath))
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getTempOutputPath():Error: failed to get OutputPath, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                this.wrap.Success = true;

                progressTracker.incrementAction();
            }

            /// <summary>
            /// Relative program folders looked for under each drive root, in this order.
            /// </summary>
            private static String garteLixPath1 = "Program Files\\GarteLix";
            private static String garteLixPath2 = "Program Files (x86)\\GarteLix";

            /// <summary>
            /// File names looked up inside whichever candidate folder exists; the first is
            /// required, the second optional.
            /// </summary>
            private static String insightIniFileName = "insight.ini";
            private static String dbinfoIniFileName = "dbinfo.ini";

            /// <summary>
            /// Searches each usable drive for the two candidate program folders and records the
            /// required ini file, plus the optional one if present, in the wrapper. Success is set
            /// only when the required file was found. Drives are filtered as in getTempOutputPath
            /// but not sorted, so they are searched in DriveInfo.GetDrives order.
            /// </summary>
            private void getIniFiles()
            {
                String log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): starting";
                NORMETOLog.printToLog(log);

                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;

                LoadingProgressCtrl loadingProgressCtrl = null;

                if (NORMETOList.NotNullOrEmpty(this.wrap.ctrlList))
                {
                    foreach (Object ctrlObj in this.wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }

                ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, 1);

                if (loadingProgressCtrl != null)
                {
                    loadingProgressCtrl.setProgressTracker(progressTracker);
                    loadingProgressCtrl.initFromProgressTracker();
                }

                progressTracker.addLog(log);

                log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): retrieving DriveInfo";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                DriveInfo[] driveInfoArr = null;

                try
                {
                    driveInfoArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles():Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                List<DriveInfoWrapper> driveInfoWrapperList = DriveInfoWrapper.getFromDriveInfoArr(driveInfoArr);

                if (!NORMETOList.NotNullOrEmpty(driveInfoWrapperList))
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles():Error: could not find any drives, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;

                log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): Removing incompatible/issue prone drives for list";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                for (int ii = NORMETOList.getCount(driveInfoWrapperList) - 1; ii >= 0; ii--)
                {
                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = driveInfoWrapperList[ii];

                    if (!driveInfoWrapper.DriveInfoProp.IsReady || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.CDRom) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Network) 
                        || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Ram) || driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Unknown))
                    {
                        NORMETOList.RemoveAt(driveInfoWrapperList, ii);
                    }
                }

                if (!NORMETOList.NotNullOrEmpty(driveInfoWrapperList))
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles():Error: could not find any compatible drives, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }
                                
                log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): finding insight.ini and possibly dbinfo.ini";
                progressTracker.addLog(log);
                NORMETOLog.printToLog(log);

                List<String> potentialGarteLixRelativePathList = null;

                NORMETOList.Add(ref potentialGarteLixRelativePathList, garteLixPath1);
                NORMETOList.Add(ref potentialGarteLixRelativePathList, garteLixPath2);

                for (int ii = 0; ii < driveInfoWrapperList.Count; ii++)
                {
                    if (BwWrapper.cancelled(this.wrap.bwWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = driveInfoWrapperList[ii];

                    foreach (String potentialGarteLixRelativePath in potentialGarteLixRelativePathList)
                    {
                        String rootDirPath = Path.Combine(driveInfoWrapper.DriveInfoProp.RootDirectory.FullName, potentialGarteLixRelativePath);
                        
                        log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): checking for potential GarteLix path (" + rootDirPath + ")";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);
                        
                        Boolean success = false;

                        // Building a File with mustExist set serves as an existence test: success
                        // is false when the folder is missing, and each failed probe still adds an
                        // error line to the wrapper's tracker.
                        File filePath = new File(rootDirPath, true, true, true, false, ref this.wrap.errorTracker, out success);

                        if (!success)
                            continue;

                        log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): GarteLix path (" + rootDirPath + ") exists";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);

                        String insightIniRootPath = Path.Combine(rootDirPath, insightIniFileName);

                        File insightIniFile = new File(insightIniRootPath, true, true, true, false, ref this.wrap.errorTracker, out success);

                        // A folder without the required file is skipped, and the optional file is
                        // not looked for there.
                        if (success)
                            this.wrap.InsightIniFile = insightIniFile;
                        else
                        {
                            log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): found GarteLix folder (" + rootDirPath + "), but does not contain " + insightIniFileName;
                            progressTracker.addLog(log);
                            NORMETOLog.printToLog(log);
                            continue;
                        }

                        String dbinfoIniRootPath = Path.Combine(rootDirPath, dbinfoIniFileName);

                        File dbinfoIniFile = new File(dbinfoIniRootPath, true, true, true, false, ref this.wrap.errorTracker, out success);

                        if (success)
                            this.wrap.DbinfoIniFile = dbinfoIniFile;

                        // Leaves the candidate-folder loop for this drive once the required file
                        // is known.
                        if (this.wrap.InsightIniFile != null)
                            break;
                    }
                }

                // The outcome depends only on the required file; a missing optional file is logged
                // as acceptable.
                if (this.wrap.InsightIniFile != null)
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): found " + insightIniFileName + " at " + this.wrap.InsightIniFile.fullPath;
                    progressTracker.addLog(log);
                    NORMETOLog.printToLog(log);

                    if (this.wrap.DbinfoIniFile != null)
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): found " + dbinfoIniFileName + " at " + this.wrap.DbinfoIniFile.fullPath;
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);
                    }
                    else
                    {
                        log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles(): did not find " + dbinfoIniFileName + ", but it's not required";
                        progressTracker.addLog(log);
                        NORMETOLog.printToLog(log);
                    }

                    this.wrap.Success = true;
                }
                else
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getIniFiles():Error: failed to find " + insightIniFileName + ", stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }

                progressTracker.incrementAction();
            }

            /// <summary>
            /// Checks that wrap.InputPath names an existing folder and stops with logged errors
            /// otherwise. The progress tracker is sized from fileList, which setMembersFromWrap
            /// filled from the wrapper before this runs.
            /// </summary>
            private void getFileListFromPath()
            {
                String log = "normeto.opti.utilities.NORMETOFile.Process.getFileListFromPath(): starting";
                NORMETOLog.printToLog(log);

                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;

                LoadingProgressCtrl loadingProgressCtrl = null;

                if (NORMETOList.NotNullOrEmpty(this.wrap.ctrlList))
                {
                    foreach (Object ctrlObj in this.wrap.ctrlList)
                    {
                        if (!(ctrlObj is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlObj;
                        break;
                    }
                }

                ProgressTracker progressTracker = new ProgressTracker(loadingProgressCtrl, NORMETOList.getCount(this.fileList));

                if (loadingProgressCtrl != null)
                {
                    loadingProgressCtrl.setProgressTracker(progressTracker);
                    loadingProgressCtrl.initFromProgressTracker();
                }

                progressTracker.addLog(log);

                bool param = false;

                // Reads InputPath from the wrapper, which only the input-path constructor sets.
                if (String.IsNullOrEmpty(wrap.InputPath))
                {
                    param = true;
                    log = "normeto.opti.utilities.NORMETOFile.Process.getFileListFromPath():Error: InputPath is null or empty";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(this.wrap.InputPath))
                        {
                            param = true;
                            log = "normeto.opti.utilities.NORMETOFile.Process.getFileListFromPath():Error: InputPath does not exist";
                            NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                            NORMETOLog.printToLog(log, Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        param = true;
                        log = "normeto.opti.utilities.NORMETOFile.Process.getFileListFromPath():Error: failed to check if InputPath exists, Exception";

                        if (e != null && !String.IsNullOrEmpty(e.Message))
                            log += ":" + e.Message;

                        NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                        NORMETOLog.printToLog(log, Color.DarkRed);
                    }
                }

                if (param)
                {
                    log = "normeto.opti.utilities.NORMETOFile.Process.getFileListFromPath():Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref this.wrap.errorTracker, log, true);
                    NORMETOLog.printToLog(log, Color.DarkRed);
                    return;
                }
                
                if (BwWrapper.cancelled(this.wrap.bwWrap))
                    return;
            }
            
            /// <summary>
            /// Calls the wrapper's UpdaterLoad1 callback with the wrapper itself; if no run2 call
            /// stored a wrapper, or no callback was set, nothing happens.
            /// </summary>
            protected override void syncDone(NORMETOProcessWrapper wrap)
            {
                if(this.wrap == null || this.wrap.UpdaterLoad1 == null)
                    return;

                this.wrap.UpdaterLoad1(this.wrap);
            }
        }
    }
}
