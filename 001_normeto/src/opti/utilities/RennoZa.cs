/*
 * Wraps file, directory and process operations with input checks, retries, existence polling and
 * error reporting, and builds on them a background task that cuts files into numbered piece files
 * and joins them back. Nearly every public helper reports problems by adding a message to a
 * NORMETOErrorTracker passed by ref and printing it through NORMETOLog, then returns false instead
 * of throwing; most also take a ThreadWrapper that is polled for cancellation. The Task class runs
 * split, merge, drive search, ini lookup and listing steps against one shared TaskData, whose
 * fileFolderList, fileList, OutputPath and ini fields carry results from one step to the next.
 * File and FilePiece, both built on FileBase, read path metadata and bytes from disk through
 * refresh. They are the units that split, merge, moveList and copyList pass around.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using normeto.opti.utilities;
using System.Security.Cryptography;
using VelteRix;
using System.Net;
using System.Threading;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Static helpers and nested types with no instance state; the only shared mutable values are
    /// maxFilePieceSize and the comparers cached in static fields of the nested classes.
    /// </summary>
    public class RennoZa
    {
        /// <summary>
        /// Largest number of bytes split writes into one piece file: a piece covers indexes index
        /// through index + maxFilePieceSize - 1. For a 20,000,000-byte source that gives
        /// 0–8,477,695, 8,477,696–16,955,391 and 16,955,392–19,999,999, so three piece files with
        /// orderIds 0, 1 and 2 and a last piece of 3,044,608 bytes. It is public and static, so a
        /// change affects every later split in the process, while merge simply joins whatever sizes
        /// the pieces hold.
        /// </summary>
        public static long maxFilePieceSize = 8477696L;

        /// <summary>
        /// Reads the attribute flags and tests the Directory bit, so it gives true for a directory
        /// and false for a file. File.GetAttributes throws when nothing exists at path, so callers
        /// must check existence first or catch, as delete does.
        /// </summary>
        public static bool checkIsDirectory(string path)
        {
            return (System.IO.File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        public static bool FileExists(string path)
        {
            try
            {
                return System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                // Any exception from the existence check is turned into false, so a false result
                // means either missing or not checkable; the directory variant below behaves the
                // same way.
                return false;
            }
        }

        public static bool DirectoryExists(string path)
        {
            try
            {
                return System.IO.Directory.Exists(path);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        //Util Methods:
        public static bool getBytesFromFile(string path, ref NORMETOErrorTracker errorTracker, out byte[] byteArr)
        {
            // Reads a whole file into a new array sized from FileInfo.Length. byteArr starts as
            // null, but after allocation a short read or an exception leaves the partly filled
            // array in it, so callers must go by the returned bool rather than by byteArr. merge
            // and FileBase.refresh load piece and file bytes through this method.
            byteArr = null;

            string errorStr = null;

            // An empty path is refused before any file system call is made.
            if (string.IsNullOrEmpty(path))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                return false;
            }

            // File.Exists is false for directories as well, so a folder path is refused here with
            // the same "does not exist" message.
            if (!System.IO.File.Exists(path))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + path + " does not exist";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                return false;
            }

            try
            {
                FileInfo fInfo = new FileInfo(path);
                // The array length is fixed from the size seen at this moment, so bytes appended
                // to the file after this point are not read.
                long numBytes = fInfo.Length;
                byteArr = new byte[numBytes];

                // OpenRead asks to share the file for reading only, so a process that has it open
                // for writing makes this throw into the catch below.
                using (FileStream fStream = System.IO.File.OpenRead(path))
                {
                    int bytesRead = 0;
                    int bytesReadForIteration = 0;
                    // Stream.Read may return fewer bytes than requested, so the loop keeps asking
                    // for the remainder at offset bytesRead until the array is full.
                    while (bytesRead < byteArr.Length && (bytesReadForIteration = fStream.Read(byteArr, bytesRead, byteArr.Length - bytesRead)) >= 0)
                        bytesRead += bytesReadForIteration;

                    // A count below the array length means the stream ended early; this is
                    // reported as an incomplete read and the partial array stays in byteArr.
                    if (bytesRead < byteArr.Length)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + path + " could not be read completely";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        return false;
                    }

                    fStream.Close();
                }
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + path + " failed to read, Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes bytes to fullPath, replacing whatever is there: the parent directory must already
        /// exist, anything at fullPath is first removed through delete with a 600,000 ms (10
        /// minute) wait, and after the write the file's existence is confirmed. shouldLog only
        /// silences NORMETOLog output; every failure still goes into errorTracker. bwWrap is used
        /// only by delete's cancellation check, so a cancelled wrapper makes the removal step, and
        /// therefore the save, return false.
        /// </summary>
        public static bool saveFile(string fullPath, byte[] bytes, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap = null, bool shouldLog = true)
        {
            string errorStr = null;

            // An empty path is reported and refused before the informational "saving file" line is
            // logged.
            if (string.IsNullOrEmpty(fullPath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: fullPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                if (shouldLog)
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                return false;
            }

            // errorStr is reused here as an informational log line, not as an error.
            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "saving file: " + fullPath;
            if (shouldLog)
                NORMETOLog.printToLog(errorStr);

            try
            {
                // Path.GetDirectoryName gives the folder part, e.g. C:\out for C:\out\a.bin; for a
                // root path it returns null, and Directory.Exists(null) is false, so such a path
                // is refused here.
                string dirPath = Path.GetDirectoryName(fullPath);
                if (!Directory.Exists(dirPath))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + dirPath + " does not exist to save file in";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    if (shouldLog)
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }

                // delete returns true when nothing exists at fullPath, so this only fails when
                // something present could not be removed within the wait. If fullPath names a
                // directory, delete removes that whole directory tree before the file is written
                // in its place.
                if (!delete(fullPath, true, 600000, ref errorTracker, bwWrap))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to remove existing file: " + fullPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    if (shouldLog)
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed, Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                if (shouldLog)
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                return false;
            }

            try
            {
                // With nothing left at the path after the delete above, File.WriteAllBytes creates
                // the file fresh rather than overwriting one.
                WriteAllBytes(fullPath, bytes);

                // The existence check after the write is the only confirmation; the written length
                // is not compared with bytes.Length.
                if (!System.IO.File.Exists(fullPath))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to write file: " + fullPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    if (shouldLog)
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Access-denied failures first add a user-facing hint to rerun with administrator
                // privileges, then addLines, and only then the technical message; moveFile,
                // copyFile, delete and createDirectory use the same pattern.
                if (e is UnauthorizedAccessException)
                {
                    errorStr = "Please close this program and re-run it with administrator privileges.";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOErrorTracker.addLines(errorTracker, 2);
                }
                
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed, Exception: " + e.Message;
                if (shouldLog)
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Thin wrapper over System.IO.File.WriteAllBytes; any exception passes straight to the
        /// catch in saveFile.
        /// </summary>
        private static void WriteAllBytes(string path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(path, bytes);
        }


        /// <summary>
        /// Overload without retries: passing null for retryCount gives exactly one attempt.
        /// </summary>
        public static bool moveFile(string sourcePath, string destPath, bool waitUntilComplete, long? waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return moveFile(sourcePath, destPath, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Moves one file, with optional retries and an optional wait for the destination. Attempts
        /// run 1 + retryCount times (null or a value below 1 gives one attempt, 2 gives three),
        /// 1,000 ms apart, and an UnauthorizedAccessException ends them at once. With
        /// waitUntilComplete it then polls every 10 ms until destPath exists with the source's
        /// pre-move length. A null waitTimeOutInMs sets no limit, so only bwWrap cancellation can
        /// end a wait that never completes.
        /// </summary>
        public static bool moveFile(string sourcePath, string destPath, int? retryCount, bool waitUntilComplete, long? waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            // A cancelled wrapper stops before anything is checked or logged, and no tracker entry
            // is made.
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;

            // These checks record problems in the tracker and log; the attempt loop below checks
            // the source again and returns false if it is missing.
            if (string.IsNullOrEmpty(sourcePath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: sourcePath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath " + sourcePath + " does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
            }

            if (string.IsNullOrEmpty(destPath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: destPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }


            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "moving (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errorStr);

            //if destPath file exists, make sure it isn't marked read-only:
            try
            {
                // When destPath does not exist, setting Attributes throws FileNotFoundException,
                // which the empty catch ignores, so this step never fails the move by itself.
                FileInfo fileInfo = new FileInfo(destPath);
                fileInfo.Attributes = FileAttributes.Normal;
            }
            catch (Exception)
            {
            }

            // The source length is captured on each attempt, before the move, because after a
            // successful move the source no longer exists to be measured; the wait loop compares
            // the destination against this value.
            long fileSize = 0L;
            // Total attempts are 1 plus retryCount when it is positive, e.g. retryCount 3 gives 4
            // attempts and at most 3 one-second pauses between them.
            int retryCountTemp = Convert.ToInt32(1);
            if (retryCount != null && retryCount > 0)
                retryCountTemp += Convert.ToInt32(retryCount);


            bool success = false;
            for (int i = 0; i < retryCountTemp; i++)
            {
                //check source file exists:
                try
                {
                    // The source is checked again on every attempt; if it has gone, for instance
                    // removed by another process between attempts, the method returns false at
                    // once instead of retrying.
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath no longer exists: " + sourcePath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                       
                        return false;
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath still exists: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    
                    return false;
                }

                FileInfo sourceFileInfo = null;
                try
                {
                    sourceFileInfo = new FileInfo(sourcePath);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                   
                    return false;
                }
                // FileInfo.Length throws for a file that vanished after the check above; that
                // exception is not inside a try here.
                fileSize = sourceFileInfo.Length;

                try
                {

                    // File.Move with two arguments does not overwrite, so a destination file that
                    // still exists makes every attempt throw an IOException until the attempts run
                    // out.
                    moveFile(sourcePath, destPath);

                    success = true;
                    break;
                }
                catch (Exception e)
                {
                    if (e is UnauthorizedAccessException)
                    {
                        errorStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }
                    
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Failed to move file from " + sourcePath + " to " + destPath + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    // The last attempt, or any access-denied failure, records the message in the
                    // tracker and returns false; earlier failures are only logged and followed by
                    // the one-second pause.
                    if (i == retryCountTemp - 1 || e is UnauthorizedAccessException)
                    {
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                      
                        return false;
                    }
                }

                // Reached only after a failed attempt, because a successful one breaks out of the
                // loop before this pause.
                Thread.Sleep(1000);
            }

            if (!success)
                return false;


            // The wait passes only when destPath exists and its length equals fileSize; a
            // destination that exists but is still shorter keeps the loop polling.
            if (waitUntilComplete)
            {
                Stopwatch sw = null;
                // Without a timeout no stopwatch is created, and the timeout test below is skipped
                // by its own null check, so sw is never read while null.
                if (waitTimeOutInMs != null)
                {
                    sw = new Stopwatch();
                    sw.Start();
                }
                bool destExists = false;
                bool sizeSame = false;

                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    // Each round sleeps 10 ms before looking, so even a move that has already
                    // finished costs at least one 10 ms round.
                    Thread.Sleep(10);

                    try
                    {
                        destExists = System.IO.File.Exists(destPath);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at destPath exists: " + destPath + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        
                        return false;
                    }

                    if (destExists)
                    {
                        FileInfo destFileInfo = null;
                        try
                        {
                            destFileInfo = new FileInfo(destPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at destPath: " + destPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);

                            return false;
                        }

                        long destFileSize = destFileInfo.Length;
                        sizeSame = fileSize == destFileSize;
                    }

                    // The timeout is tested only while the destination is missing or short; with
                    // 600,000 ms, as moveList passes, the method gives up after about ten minutes
                    // of polling.
                    if (waitTimeOutInMs != null && (!destExists || !sizeSame) && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if file exists after moving after " + sw.ElapsedMilliseconds.ToString() + "ms: " + destPath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                      
                        return false;
                    }

                } while (!destExists || !sizeSame);
            }
            return true;
        }

        /// <summary>
        /// Thin wrapper over System.IO.File.Move; its exceptions are handled by the retry loop of
        /// the public overload.
        /// </summary>
        private static void moveFile(string sourcePath, string destPath)
        {
            System.IO.File.Move(sourcePath, destPath);
        }


        /// <summary>
        /// Overload without retries: passing null for retryCount gives exactly one attempt.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            return copyFile(sourcePath, destPath, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Copies one file, overwriting the destination, with the same attempt rules as moveFile: 1
        /// + retryCount attempts, 1,000 ms apart, stopping early on access denied. waitTimeOutInMs
        /// is required here. The source length used by the wait is read after the copy, since the
        /// source stays in place, and the wait succeeds once destPath exists with that same length.
        /// </summary>
        public static bool copyFile(string sourcePath, string destPath, int? retryCount, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;

            // Validation results are only recorded; a missing source shows up again as an
            // exception from File.Copy inside the attempt loop, which then fails the method.
            if (string.IsNullOrEmpty(sourcePath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: sourcePath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath " + sourcePath + " does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath " + sourcePath + " exists, Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
            }

            if (string.IsNullOrEmpty(destPath))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: destPath parameter is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "copying (" + sourcePath + ") to (" + destPath + ")";
            NORMETOLog.printToLog(errorStr);

            //if destPath file exists, make sure it isn't marked read-only:
            try
            {
                // File.Copy with overwrite throws UnauthorizedAccessException on a read-only
                // destination, so ReadOnly is cleared first; when the destination is missing the
                // setter throws and the empty catch ignores it.
                FileInfo fileInfo = new FileInfo(destPath);
                fileInfo.Attributes = FileAttributes.Normal;
            }
            catch (Exception)
            {
            }

            // Same attempt count as moveFile: retryCount 2 gives three copies tried, separated by
            // one-second pauses.
            int retryCountTemp = Convert.ToInt32(1);
            if (retryCount != null && retryCount > 0)
                retryCountTemp += Convert.ToInt32(retryCount);


            bool success = false;
            for (int i = 0; i < retryCountTemp; i++)
            {
                try
                {
                    // overwrite is true, so an existing destination is replaced rather than
                    // causing an exception and a retry.
                    copyFile(sourcePath, destPath, true);

                    success = true;
                    break;
                }
                catch (Exception e)
                {
                    if (e is UnauthorizedAccessException)
                    {
                        errorStr = "Please close this program and re-run it with administrator privileges.";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOErrorTracker.addLines(errorTracker, 2);
                    }
                    
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: Failed to copy file from " + sourcePath + " to " + destPath + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    // Only the final attempt, or an access-denied failure, writes the message into
                    // the tracker; earlier ones go only to the log.
                    if (i == retryCountTemp - 1 || e is UnauthorizedAccessException)
                    {
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                       
                        return false;
                    }
                }

                Thread.Sleep(1000);
            }

            if (!success)
                return false;

            if (waitUntilComplete)
            {
                try
                {
                    // The source must still exist after the copy because its current length is the
                    // target for the wait; if it was removed meanwhile, the copy is reported as
                    // failed even though the destination may be complete.
                    if (!System.IO.File.Exists(sourcePath))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: file at sourcePath no longer exists: " + sourcePath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        
                        return false;
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at sourcePath still exists: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
             
                    return false;
                }

                FileInfo sourceFileInfo = null;
                try
                {
                    sourceFileInfo = new FileInfo(sourcePath);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at sourcePath: " + sourcePath + ", Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
              
                    return false;
                }
                long fileSize = sourceFileInfo.Length;


                // The stopwatch starts only after a successful copy, so retry pauses do not count
                // against waitTimeOutInMs.
                Stopwatch sw = new Stopwatch();
                sw.Start();

                bool destExists = false;
                bool sizeSame = false;

                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    Thread.Sleep(10);

                    try
                    {
                        destExists = System.IO.File.Exists(destPath);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at destPath exists: " + destPath + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
             
                        return false;
                    }

                    if (destExists)
                    {
                        FileInfo destFileInfo = null;
                        try
                        {
                            destFileInfo = new FileInfo(destPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo for file at destPath: " + destPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
               
                            return false;
                        }

                        long destFileSize = destFileInfo.Length;
                        sizeSame = fileSize == destFileSize;
                    }

                    // A destination that has reached the source length ends the loop even when the
                    // stopwatch has passed the limit, because the timeout is only checked while
                    // the file is missing or short.
                    if ((!destExists || !sizeSame) && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if file exists after copying after " + sw.ElapsedMilliseconds.ToString() + "ms: " + destPath;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
             
                        return false;
                    }

                } while (!destExists || !sizeSame);
            }
            return true;
        }

        /// <summary>
        /// Thin wrapper over System.IO.File.Copy; exceptions are handled by the attempt loop in the
        /// public overload.
        /// </summary>
        private static void copyFile(string sourcePath, string destPath, bool overwrite)
        {
            System.IO.File.Copy(sourcePath, destPath, overwrite);
        }


        /// <summary>
        /// Convenience overload with no wait and no retries. Its tracker is a local that is
        /// discarded afterwards, so failures reach the caller only as the bool and in the log.
        /// </summary>
        public static bool delete(string path)
        {
            NORMETOErrorTracker errorTracker = null;
            return delete(path, false, 0L, ref errorTracker, null);
        }

        /// <summary>
        /// Overload with no retries: null for retryCount gives one attempt.
        /// </summary>
        public static bool delete(string path, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap = null)
        {
            return delete(path, null, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap);
        }

        /// <summary>
        /// Removes a file or a whole directory tree at path. A path where neither a file nor a
        /// directory exists counts as success, so callers use it to make sure a location is empty.
        /// A directory first has its attributes and those of everything below it reset to Normal,
        /// then is deleted recursively. Both branches try 1 + retryCount times, 1,000 ms apart, and
        /// with waitUntilComplete poll every 10 ms until the path is gone or waitTimeOutInMs
        /// passes.
        /// </summary>
        public static bool delete(string path, int? retryCount, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            // A cancelled wrapper ends the call before any checks; callers such as saveFile then
            // see false.
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;
            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            bool isFile = false;
            try
            {
                // An exception here is recorded and leaves isFile false; the directory check below
                // still runs.
                isFile = System.IO.File.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            bool isDirectory = false;
            try
            {
                isDirectory = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            // Nothing at path: treated as already deleted, with nothing logged.
            if (!isFile && !isDirectory)
                return true;

            bool isAFile = false;
            try
            {
                // checkIsDirectory is true for a directory, so isAFile ends up true for
                // directories and the else branch handles them; anything else goes to the file
                // branch.
                isAFile = checkIsDirectory(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if path represents file or directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            if (!isAFile)
            {
                // Attempt count for files: 1 plus a positive retryCount.
                int retryCountTemp = Convert.ToInt32(1);
                if (retryCount != null && retryCount > 0)
                    retryCountTemp += Convert.ToInt32(retryCount);


                bool success = false;
                for (int i = 0; i < retryCountTemp; i++)
                {
                    //set to normal in case being delete file set as alwaysReadOnly:
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);
                    // deleteFile wraps File.Delete, which throws UnauthorizedAccessException for a
                    // read-only file; the attribute reset just above clears that flag before every
                    // attempt.
                    try
                    {
                        deleteFile(path);

                        success = true;
                        break;
                    }
                    catch (Exception e)
                    {
                        if (e is UnauthorizedAccessException)
                        {
                            errorStr = "Please close this program and re-run it with administrator privileges.";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOErrorTracker.addLines(errorTracker, 2);
                        }

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete file: " + path + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        // Access denied stops retrying at once; other failures are retried until
                        // the last attempt, which records the message and returns false.
                        if (i == retryCountTemp - 1 || e is UnauthorizedAccessException)
                        {
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                          
                            return false;
                        }
                    }

                    // This pause follows only failed attempts, since success breaks out first.
                    Thread.Sleep(1000);
                }

                if (!success)
                    return false;

                if (waitUntilComplete)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // fileExists starts true so at least one poll happens. This file wait does not
                    // check bwWrap, so only the file vanishing or the timeout ends it.
                    bool fileExists = true;
                    do
                    {
                        Thread.Sleep(10);

                        try
                        {
                            fileExists = System.IO.File.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file exists after deletion: " + path + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                      
                            return false;
                        }

                        // The timeout applies only while the file is still present; saveFile
                        // passes 600,000 ms, so a file that never disappears fails the save after
                        // about ten minutes.
                        if (fileExists && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                        {
                            sw.Stop();
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if file exists after deletion after " + sw.ElapsedMilliseconds.ToString() + "ms: " + path;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                       
                            return false;
                        }
                    } while (fileExists);
                }
            }
            else
            {
                int retryCountTemp = Convert.ToInt32(1);
                if (retryCount != null && retryCount > 0)
                    retryCountTemp += Convert.ToInt32(retryCount);


                bool success = false;
                // Each directory attempt redoes the attribute reset before trying the recursive
                // delete.
                for (int i = 0; i < retryCountTemp; i++)
                {
                    //set all files and subDirectories to Normal in case being delete they were set as alwaysReadOnly:

                    try
                    {

                        // An exception anywhere in this attribute reset is only logged in the
                        // catch below; the delete is still attempted afterwards.
                        DirectoryInfo rootDirInfo = new DirectoryInfo(path);

                        // The directory disappeared between the earlier checks and this attempt,
                        // which counts as success.
                        if (!rootDirInfo.Exists)
                            return true;

                        // Assigning Normal replaces every attribute on the root directory,
                        // including Hidden and ReadOnly.
                        rootDirInfo.Attributes = FileAttributes.Normal;
                        // GetFiles with AllDirectories lists files at every depth, so each file in
                        // the tree is reset; the Exists check skips entries that disappeared after
                        // listing.
                        FileInfo[] alFilesInRoot = rootDirInfo.GetFiles("*", SearchOption.AllDirectories);
                        if (NORMETOArray.NotNullOrEmpty(alFilesInRoot))
                        {
                            foreach (FileInfo file in alFilesInRoot)
                            {
                                if (!file.Exists)
                                    continue;

                                System.IO.File.SetAttributes(file.FullName, FileAttributes.Normal);
                            }
                        }

                        // Subdirectories at every depth are reset the same way after the files.
                        DirectoryInfo[] alSubDirectoriesInRoot = rootDirInfo.GetDirectories("*", SearchOption.AllDirectories);
                        if (NORMETOArray.NotNullOrEmpty(alSubDirectoriesInRoot))
                        {
                            foreach (DirectoryInfo directory in alSubDirectoriesInRoot)
                            {
                                if (!directory.Exists)
                                    continue;

                                directory.Attributes = FileAttributes.Normal;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to set Attributes to Normal for directory and all sub directories and files: " + path + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }


                    try
                    {
                        // deleteDirectory passes recursive true, so the root and all of its
                        // contents are removed in one call.
                        deleteDirectory(path, true);

                        success = true;
                        break;
                    }
                    catch (Exception e)
                    {
                        if (e is UnauthorizedAccessException)
                        {
                            errorStr = "Please close this program and re-run it with administrator privileges.";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOErrorTracker.addLines(errorTracker, 2);
                        }


                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete directory: " + path + ", Exception: " + e.Message + ", Retry: " + (i + 1).ToString();
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        // As in the file branch, access denied ends the attempts immediately and
                        // the last failure goes into the tracker.
                        if (i == retryCountTemp - 1 || e is UnauthorizedAccessException)
                        {
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
               
                            return false;
                        }
                    }

                    Thread.Sleep(1000);
                }

                if (!success)
                    return false;

                if (waitUntilComplete)
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // dirExists starts true so at least one poll happens; unlike the file branch,
                    // this wait also stops on bwWrap cancellation and returns false.
                    bool dirExists = true;
                    do
                    {
                        if (ThreadWrapper.cancelled(bwWrap))
                            return false;

                        Thread.Sleep(10);

                        try
                        {
                            dirExists = System.IO.Directory.Exists(path);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory exists after deletion: " + path + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
               
                            return false;
                        }

                        // The timeout is checked only while the directory is still present; a
                        // directory gone on the first poll returns true at once.
                        if (dirExists && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                        {
                            sw.Stop();
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if directory exists after deletion after " + sw.ElapsedMilliseconds.ToString() + "ms: " + path;
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                      
                            return false;
                        }
                    } while (dirExists);
                }
            }

            return true;
        }

        /// <summary>
        /// Thin wrapper over System.IO.File.Delete; the retry loop in delete handles its
        /// exceptions.
        /// </summary>
        private static void deleteFile(string path)
        {
            System.IO.File.Delete(path);
        }

        /// <summary>
        /// Thin wrapper over Directory.Delete; with recursive true the directory and everything in
        /// it is removed.
        /// </summary>
        private static void deleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }



        /// <summary>
        /// Tests whether another process holds the file by opening it for read and write with
        /// FileShare.None and closing it at once. A missing file gives false. Only an IOException
        /// whose message contains both phrases counts as locked, so the answer depends on the
        /// message wording; any other IOException gives false, and exceptions of other types, such
        /// as access denied, reach the caller.
        /// </summary>
        public static bool isFileLocked(string path)
        {
            try
            {
                if (!System.IO.File.Exists(path))
                    return false;

                FileInfo file = new FileInfo(path);
                // The using block closes the handle immediately; opening the file is the whole
                // test.
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                { }
            }
            catch (System.IO.IOException e)
            {
                if (e.Message.Contains("The process cannot access the file ") && e.Message.Contains("because it is being used by another process."))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates path, including any missing parent folders as Directory.CreateDirectory does,
        /// unless it already exists, in which case it returns true without logging. With
        /// waitUntilComplete it polls every 10 ms until the directory is visible or waitTimeOutInMs
        /// passes, and it also stops on cancellation. getTempOutputPath calls it with a 600,000 ms
        /// limit, moveList and copyList with 60,000 ms.
        /// </summary>
        public static bool createDirectory(string path, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap = null)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;
            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            try
            {
                // An existing directory counts as success; its attributes are left as they are.
                if (Directory.Exists(path))
                    return true;
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }


            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "creating directory: " + path;
            NORMETOLog.printToLog(errorStr);

            try
            {
                // Directory.CreateDirectory does nothing for levels that already exist, so only
                // the missing ones are made.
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

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create directory: " + path + ", Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            if (waitUntilComplete)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // dirCreated starts false so the loop polls at least once even when creation was
                // immediate.
                bool dirCreated = false;
                do
                {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return false;

                    Thread.Sleep(10);

                    try
                    {
                        dirCreated = System.IO.Directory.Exists(path);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory exists after creation: " + path + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
  
                        return false;
                    }

                    // The timeout only applies while the directory is still missing; e.g. with
                    // 60,000 ms the call fails after about one minute of polls.
                    if (!dirCreated && sw.ElapsedMilliseconds >= waitTimeOutInMs)
                    {
                        sw.Stop();
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: timed out checking if directory exists after creation after " + sw.ElapsedMilliseconds.ToString() + "ms: " + path;
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);

                        return false;
                    }

                } while (!dirCreated);
            }

            return true;
        }

        /// <summary>
        /// Thin wrapper over Directory.CreateDirectory; exceptions go to the catch in the public
        /// overload.
        /// </summary>
        private static void createDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }


        /// <summary>
        /// Creates each folder named in relativePath below path, one level at a time: path C:\out
        /// with relativePath a/b\c gives C:\out\a, then C:\out\a\b, then C:\out\a\b\c. Each level
        /// goes through createDirectory, so existing levels are accepted and each new one can be
        /// waited for. The first level that cannot be created stops the method with false, and
        /// levels made before it stay.
        /// </summary>
        public static bool addRelativePath(string path, string relativePath, bool waitUntilComplete, long waitTimeOutInMs, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap))
                return false;

            string errorStr = null;

            bool missingParam = false;
            // Both parameters are checked before returning, so the tracker lists every missing
            // one, not just the first.
            if (string.IsNullOrEmpty(path))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (string.IsNullOrEmpty(relativePath))
            {
                missingParam = true;
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: relativePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }


            bool dirExists = false;
            try
            {
                dirExists = Directory.Exists(path);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if path exists: " + path + ", Exception: " + e.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }


            // The separator list is backslash, double slash and single slash, and
            // StringSplitOptions.RemoveEmptyEntries is passed through to the split.
            List<string> relativePathList = NORMETOString.Split(relativePath, new string[] { @"\", @"//", @"/" }, StringSplitOptions.RemoveEmptyEntries);
            // An empty list of names is refused, so a relativePath made only of separators creates
            // nothing and returns false.
            if (!ValneVo.NotNullOrEmpty(relativePathList))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: directoryList is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            // currentPath grows by one name per round, so each createDirectory call only adds a
            // single new level.
            string currentPath = path;

            for (int i = 0; i < relativePathList.Count; i++)
            {
                if (ThreadWrapper.cancelled(bwWrap))
                    return false;

                string pathPiece = relativePathList[i];
                // Path.Combine appends one name per round; a piece that is itself rooted, such as
                // C:, would replace the whole accumulated path, as Path.Combine does with rooted
                // arguments.
                currentPath = Path.Combine(currentPath, pathPiece);
                if (!createDirectory(currentPath, waitUntilComplete, waitTimeOutInMs, ref errorTracker, bwWrap))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create directory: " + currentPath;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Kills every process found by Process.GetProcessesByName, which takes the process name
        /// without the .exe extension. A failed lookup is recorded at a different tracker setting
        /// (false instead of true) and the method still reports success. The actual killing, and
        /// the rule that this program never kills itself, are shared with the other overloads
        /// through killProcess2.
        /// </summary>
        public static bool killProcess(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            // An empty name is the only case that returns false before any process lookup.
            if (string.IsNullOrEmpty(processName))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "processName parameter is null or empty";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            Process[] processArr = null;
            try
            {
                processArr = Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to find processes with name(" + processName + "), Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, false);
                return true;        //success because the goal is for the process to not be running
            }

            return killProcess2(processArr, ref errorTracker);
        }

        /// <summary>
        /// Lists every process on the machine and keeps those whose names match processName
        /// regardless of case, then hands the matches to killProcess2. An empty process list or no
        /// match returns true without killing anything.
        /// </summary>
        public static bool killProcess_ignoreCase(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            if (string.IsNullOrEmpty(processName))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "processName parameter is null or empty";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            Process[] processArr = null;
            try
            {
                // GetProcesses returns all processes, so the name comparison below runs over each
                // of them.
                processArr = Process.GetProcesses();
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to find processes with name(" + processName + "), Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, false);
                return true;        //success because the goal is for the process to not be running
            }

            if (!NORMETOArray.NotNullOrEmpty(processArr))
                return true;

            List<Process> processList = null;

            // processName is upper-cased once before the loop; each candidate's name is
            // upper-cased as it is compared.
            string processNameUpper = NORMETOString.ToUpper(processName);
            foreach (var processCurrent in processArr)
            {
                // Both sides go through the same NORMETOString.ToUpper, so the comparison ignores
                // letter case.
                if (String.Equals(processNameUpper, NORMETOString.ToUpper(processCurrent.ProcessName)))
                    ValneVo.Add(ref processList, processCurrent);
            }

            if (!ValneVo.NotNullOrEmpty(processList))
                return true;

            // ValneVo.ToArray turns the matches into the array form killProcess2 takes.
            return killProcess2(ValneVo.ToArray(processList), ref errorTracker);
        }


        /// <summary>
        /// GetProcessById throws when no process has that id, e.g. one that has already exited;
        /// that is recorded and treated as success. A found process is wrapped in a one-element
        /// array and passed to killProcess2.
        /// </summary>
        public static bool killProcess(int processId, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            Process process = null;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to find process with PID(" + processId.ToString() + "), Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return true;        //success because the goal is for the process to not be running
            }

            return killProcess2(process != null ? new Process[] { process } : null, ref errorTracker);
        }

        /// <summary>
        /// Kills each process in processArr except the current one, waiting on each in 5,000 ms
        /// rounds until HasExited and logging every round before going to the next. The try
        /// encloses the whole loop, so an exception on one process, for example access denied from
        /// Kill, skips the rest of the array. Every process object is disposed in the finally, and
        /// the method returns true in every case; failures show only in the tracker and log.
        /// </summary>
        private static bool killProcess2(Process[] processArr, ref NORMETOErrorTracker errorTracker)
        {
            // Read once before the loop; name-based lookups can return this program's own process
            // among the matches.
            int processCurrentId = Process.GetCurrentProcess().Id;
            string errorStr = null;


            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (Process processCurrent in processArr)
                    {

                        //don't kill ourself
                        if (processCurrent.Id == processCurrentId)
                            continue;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "killing matching process, name: " + processCurrent.ProcessName;
                        NORMETOLog.printToLog(errorStr);

                        // Process.Kill only starts termination, so the loop below waits for
                        // HasExited before the next process is handled.
                        processCurrent.Kill();

                        // WaitForExit(5000) returns after at most five seconds; the loop repeats
                        // until HasExited, so a process that does not end keeps this thread here
                        // indefinitely with one log line per round.
                        do
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "waiting for process to end, name: " + processCurrent.ProcessName;
                            NORMETOLog.printToLog(errorStr);

                            // ReSharper disable once MethodSupportsCancellation
                            processCurrent.WaitForExit(5000);
                        } while (!processCurrent.HasExited);

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "sucessfully killed process, name: " + processCurrent.ProcessName;
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to kill hanging process of the service, Exception: " + e.Message;
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                }
                finally
                {
                    // Disposal covers every element, including the skipped current process and any
                    // not reached after an exception.
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (var process in processArr)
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
                // An empty or null array is logged as nothing to kill and still returns true.
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "did not find any matching processes to kill";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGoldenrod);
            }

            return true;
        }


        /// <summary>
        /// Blocks until the process with processId exits, checking in 5,000 ms rounds with no
        /// overall limit. A lookup failure, such as an id that no longer exists, is recorded and
        /// returns true; an exception while waiting returns false. After a successful lookup the
        /// Process object is disposed on every path.
        /// </summary>
        public static bool waitForProcessToExit(int processId, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            Process process = null;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed retrieve processes with id, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return true;        //success because the goal is for the process to not be running
            }

            if (process == null)
                return true;

            try
            {
                try
                {
                    // Each round logs one line and waits up to five seconds, so a long-running
                    // process produces a log line roughly every five seconds.
                    do
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "waiting for process to end, name: " + process.ProcessName;
                        NORMETOLog.printToLog(errorStr);

                        // ReSharper disable once MethodSupportsCancellation
                        process.WaitForExit(5000);
                    } while (!process.HasExited);

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "process exited, name: " + process.ProcessName;
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to wait for process to exit, Exception: " + e.Message;
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    return false;
                }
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
        /// Waits for every process with that name to exit, one after another in 5,000 ms rounds
        /// without a time limit. Apart from an empty processName it returns true in every case:
        /// lookup and wait exceptions are only recorded, and a failed lookup leaves processArr
        /// null, which leads to the "did not find" branch.
        /// </summary>
        public static bool waitForProcessToExit(string processName, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            if (string.IsNullOrEmpty(processName))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "processName parameter is null or empty";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            Process[] processArr = null;
            try
            {
                processArr = Process.GetProcessesByName(processName);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed retrieve processes with name, Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
            }

            if (NORMETOArray.NotNullOrEmpty(processArr))
            {
                try
                {
                    foreach (Process process in processArr)
                    {
                        // Processes are waited on in array order; the next one is only checked
                        // after the previous one has exited.
                        do
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "waiting for process to end, name: " + process.ProcessName;
                            NORMETOLog.printToLog(errorStr);

                            // ReSharper disable once MethodSupportsCancellation
                            process.WaitForExit(5000);
                        } while (!process.HasExited);

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "process exited, name: " + process.ProcessName;
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                    }
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to wait for process to exit, Exception: " + e.Message;
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                }
                finally
                {
                    if (NORMETOArray.NotNullOrEmpty(processArr))
                    {
                        foreach (var process in processArr)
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
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "did not find any matching processes";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGoldenrod);
            }

            return true;
        }


        /// <summary>
        /// Downloads the whole resource at url into memory with WebClient.DownloadData and writes
        /// it to path, overwriting any existing file. Both parameters are checked first, and every
        /// problem is reported before returning false. An invalid URL, a network error or a write
        /// failure is caught and returns false.
        /// </summary>
        public static bool downloadFile(string url, string path, ref NORMETOErrorTracker errorTracker)
        {
            string errorStr = null;

            bool missingParam = false;

            if (string.IsNullOrEmpty(url))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "url parameter is null or empty";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                missingParam = true;
            }

            if (string.IsNullOrEmpty(path))
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "path parameter is null or empty";
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                missingParam = true;
            }

            if (missingParam)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "parameter missing or invalid";
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                return false;
            }

            try
            {
                // DownloadData buffers the entire response before anything is written, so a failed
                // download leaves path untouched.
                WebClient webClient = new WebClient();

                // new Uri throws UriFormatException for a malformed or relative url, which lands
                // in the catch below.
                Uri uri = new Uri(url);
                byte[] data = webClient.DownloadData(uri);

                // WriteAllBytes needs the folder of path to exist; a missing folder throws into
                // the catch.
                System.IO.File.WriteAllBytes(path, data);
            }
            catch (Exception e)
            {
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "failed to download file, url: " + url + ", path: " + path + ", Exception: " + e.Message;
                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns the MD5 of the file's contents as lowercase hex without separators: BitConverter
        /// gives pairs such as AB-CD-..., the dashes are removed and the letters lowered, so the 16
        /// hash bytes become 32 characters. Any exception, such as a missing or locked file, makes
        /// it return null, so callers must treat null as unknown rather than as an error they were
        /// told about.
        /// </summary>
        public static string calculateMd5Checksum(string path)
        {
            try
            {
                // Both the hash object and the stream are disposed by their using blocks,
                // including when ComputeHash throws.
                using (var md5 = MD5.Create())
                {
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

            return null;
        }


        /// <summary>
        /// Holds one DriveInfo so lists of drives can be sorted with the two shared comparers;
        /// getTempOutputPath, findInstalls and getIniFiles build these lists from
        /// DriveInfo.GetDrives().
        /// </summary>
        public class DriveInfoWrapper
        {
            private DriveInfo driveInfo;

            /// <summary>
            /// Shared comparer returned by CompareAvailableFreeSpace(); it stays null until the
            /// first call creates it.
            /// </summary>
            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<DriveInfoWrapper> AvailableFreeSpaceComparer = null;
            public class ComparerClasses
            {
                public class CompareAvailableFreeSpace : IComparer<DriveInfoWrapper>
                {
                    public int Compare(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Orders by AvailableFreeSpace ascending, e.g. 10 GB before 50 GB. Each
                    /// comparison reads the drive's current free space, and that property throws
                    /// for a drive that is not ready, so callers remove such drives before sorting.
                    /// </summary>
                    public static int CompareStatic(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return a.driveInfo.AvailableFreeSpace.CompareTo(b.driveInfo.AvailableFreeSpace);
                    }
                }

                public class CompareDriveName : IComparer<DriveInfoWrapper>
                {
                    public int Compare(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Orders by drive name, e.g. C:\ before D:\, using string.CompareTo, which
                    /// compares by the current culture.
                    /// </summary>
                    public static int CompareStatic(DriveInfoWrapper a, DriveInfoWrapper b)
                    {
                        return a.driveInfo.Name.CompareTo(b.driveInfo.Name);
                    }
                }
            }
            /// <summary>
            /// Returns one shared comparer, creating it on the first call; CompareDriveName below
            /// follows the same pattern.
            /// </summary>
            public static IComparer<DriveInfoWrapper> CompareAvailableFreeSpace()
            {
                if (AvailableFreeSpaceComparer == null)
                    AvailableFreeSpaceComparer = new ComparerClasses.CompareAvailableFreeSpace();
                return AvailableFreeSpaceComparer;
            }

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<DriveInfoWrapper> DriveNameComparer = null;
            public static IComparer<DriveInfoWrapper> CompareDriveName()
            {
                if (DriveNameComparer == null)
                    DriveNameComparer = new ComparerClasses.CompareDriveName();
                return DriveNameComparer;
            }



            
            //Getters:
            public DriveInfo DriveInfoProp
            {
                get { return driveInfo; }
            }



            public DriveInfoWrapper(DriveInfo driveInfo)
            {
                this.driveInfo = driveInfo;
            }


            /// <summary>
            /// Wraps each DriveInfo in array order; a null or empty array gives null rather than an
            /// empty list, which callers test with ValneVo.NotNullOrEmpty.
            /// </summary>
            public static List<DriveInfoWrapper> getFromDriveInfoArr(DriveInfo[] driveInfoArr)
            {
                if (!NORMETOArray.NotNullOrEmpty(driveInfoArr))
                    return null;


                List<DriveInfoWrapper> driveInfoWrapperList = null;
                foreach (DriveInfo driveInfoCurrent in driveInfoArr)
                    ValneVo.Add(ref driveInfoWrapperList, new DriveInfoWrapper(driveInfoCurrent));

                return driveInfoWrapperList;
            }
        }

        /// <summary>
        /// Background task steps: each public static void method takes a NORMETOTaskData, throws a
        /// plain Exception when it is null or not a Task.TaskData, and then reports through the
        /// TaskData's errorTracker, threadWrap, ctrlList and Success fields. TaskType names the
        /// operations a TaskData can carry.
        /// </summary>
        public class Task : NORMETOTask
        {
            /// <summary>
            /// Each member has an explicit number, so adding members or moving lines keeps the
            /// existing numeric values.
            /// </summary>
            public enum TaskType
            {
                Split = 0, Merge = 1, FindInstalls = 2, GetTempOutputPath = 3, GetIniFiles = 4, GetFileListFromPath = 5
            }
            /// <summary>
            /// Arguments and results for one task run. Each constructor overload fills only the
            /// fields a given step reads: inputPath for listing, outputPath, maxPieceSize, zip and
            /// fileFolderList for split and merge, outputDirectoryName and spaceRequiredInBytes for
            /// getTempOutputPath. The public fields fileFolderList, fileList and installPathList,
            /// and the ini File fields, are written by the steps themselves.
            /// </summary>
            public class TaskData : NORMETOTaskData
            {
                //args:
                private TaskType task;
                /// <summary>
                /// Read by merge: when true, zip files and piece files are deleted after each file
                /// is rebuilt.
                /// </summary>
                private bool deleteFiles;
                private string inputPath;
                private string outputDirectoryName;
                private string outputPath;
                /// <summary>
                /// split requires this to be at least 1, though the piece size it cuts with is the
                /// static maxFilePieceSize.
                /// </summary>
                private long? maxPieceSize;
                private bool zip;
                /// <summary>
                /// Files and directories together; the steps derive fileList from it by keeping
                /// only entries whose isDirectory is false.
                /// </summary>
                public List<File> fileFolderList;
                //container:
                public List<File> fileList;
                //args:
                public bool calculateMd5;
                /// <summary>
                /// getTempOutputPath requires twice this many free bytes on the chosen drive; null
                /// or 0 skips that check.
                /// </summary>
                private long? spaceRequiredInBytes;
                //container:
                private File insightIniFile;
                private File dbinfoIniFile;
                /// <summary>
                /// Callback run by taskCompleted with this TaskData, if one was set.
                /// </summary>
                private Updater_uploadAddUpload_complete updaterLoad1;
                public List<string> installPathList;

                public delegate void Updater_uploadAddUpload_complete(TaskData procWrap);
                
                //Getters:
                public TaskType TaskProp
                {
                    // Settable, so one TaskData object can be pointed at another operation after
                    // construction.
                    get { return task; }
                    set { task = value; }
                }
                public bool DeleteFiles
                {
                    get { return deleteFiles; }
                }
                public string InputPath
                {
                    get { return inputPath; }
                }
                public string OutputDirectoryName
                {
                    get { return outputDirectoryName; }
                }
                public string OutputPath
                {
                    // Writable because getTempOutputPath stores the directory it created here for
                    // later steps.
                    get { return outputPath; }
                    set { outputPath = value; }
                }
                public long? MaxPieceSize
                {
                    get { return maxPieceSize; }
                }
                public bool Zip
                {
                    get { return zip; }
                }
                public long? SpaceRequiredInBytes
                {
                    get { return spaceRequiredInBytes; }
                }
                public File InsightIniFile
                {
                    // Set by getIniFiles when insight.ini is found; copyIniFiles takes it as its
                    // source.
                    get { return insightIniFile; }
                    set { insightIniFile = value; }
                }
                public File DbinfoIniFile
                {
                    // Set by getIniFiles only from the same folder where insight.ini was found.
                    get { return dbinfoIniFile; }
                    set { dbinfoIniFile = value; }
                }
                public Updater_uploadAddUpload_complete UpdaterLoad1
                {
                    get { return updaterLoad1; }
                    set { updaterLoad1 = value; }
                }
                


                /// <summary>
                /// Constructor for steps that start from a folder, such as getFileListFromPath; the
                /// fixed base arguments are the same in every overload here.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, string inputPath, List<object> ctrlList) :
                    base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    //args:
                    this.task = task;

                    this.inputPath = inputPath;
                }

                /// <summary>
                /// Split and merge constructor without deleteFiles: it keeps its default false, so
                /// a merge run with this data leaves zip and piece files on disk.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, string outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<object> ctrlList) :
                    base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    //args:
                    this.task = task;

                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;
                    this.fileFolderList = fileFolderList;
                }

                /// <summary>
                /// Same as the previous overload plus deleteFiles, which merge reads to remove zip
                /// files and piece files after each file is rebuilt.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, bool deleteFiles, string outputPath, long maxPieceSize, bool zip, List<File> fileFolderList, List<object> ctrlList) :
                    base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    //args:
                    this.task = task;

                    this.deleteFiles = deleteFiles;
                    this.outputPath = outputPath;
                    this.maxPieceSize = maxPieceSize;
                    this.zip = zip;
                    this.fileFolderList = fileFolderList;
                }

                /// <summary>
                /// Constructor for getTempOutputPath: the directory name to create and the optional
                /// space requirement.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, string outputDirectoryName, long? spaceRequiredInBytes, List<object> ctrlList) :
                    base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    //args:
                    this.task = task;

                    this.outputDirectoryName = outputDirectoryName;
                    this.spaceRequiredInBytes = spaceRequiredInBytes;
                }

                /// <summary>
                /// Constructor carrying only the operation type, for steps that take no arguments
                /// of their own, such as findInstalls.
                /// </summary>
                public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, List<object> ctrlList) :
                    base(taskAction, taskCompleted, null, false, false, false, ctrlList, false)
                {
                    this.async = async;
                    //args:
                    this.task = task;
                }
            }


            /// <summary>
            /// Install folder locations relative to a drive root; getIniFiles joins each with
            /// RootDirectory, so C:\ joined with garteLixPath1 gives that folder under C:\Program
            /// Files.
            /// </summary>
            private static string garteLixPath1 = @"Program Files\GarteLix";
            private static string garteLixPath2 = @"Program Files (x86)\GarteLix";
            /// <summary>
            /// File names looked for inside those folders by getIniFiles; copyIniFiles takes its
            /// target names from RensaFen instead.
            /// </summary>
            private static string insightIniFileName = "insight.ini";
            private static string dbinfoIniFileName = "dbinfo.ini";


            //Ctor:
            public Task()
            {

            }
            //Ctor:
            public Task(bool willWaitOn = false)
                : base(willWaitOn)
            {

            }
            


            //MULTITHREAD FUNC--------------------------------------------------------------------------------------------------------------------
            //STATIC AUX----------------------------------------

            //project/multithread-wrapper functions:
            public static void getTempOutputPath(NORMETOTaskData data)
            {
                // Picks a drive and creates a new hidden directory named OutputDirectoryName at
                // its root, storing its path in OutputPath and setting Success. Drives that are
                // not ready, or are CD-ROM, network, RAM, unknown or without a root directory, are
                // removed; the rest are sorted by free space and tried in that order. A name that
                // already exists gets _1, _2 and so on appended. A drive with free space below
                // twice SpaceRequiredInBytes ends the whole step, not only that drive.
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data;

                string errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(errorStr);

                // Cancellation is checked at each stage and inside every loop; a cancelled run
                // returns with no error message and without Success.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // fileFolderList is sorted by isDirectory with the same comparer the search then
                // matches with, a filter File with isDirectory false selects the plain files into
                // fileList, and both lists are finally sorted by full path. split, merge and
                // getIniFiles repeat this preparation; this step does not read fileList
                // afterwards.
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareIsDirectory());
                File fileFilter = new File();
                fileFilter.isDirectory = false;
                procWrap.fileList = ValneVo.SearchList_GetAllMatching(fileFilter, procWrap.fileFolderList, File.CompareIsDirectory());
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareFullPath());
                ValneVo.Sort(ref procWrap.fileList, File.CompareFullPath());

                // The first LoadingProgressCtrl found in ctrlList, if any, is bound to the
                // ProgressTracker so addLog lines and incrementAction show in it; without one the
                // tracker gets a null control.
                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                // The total is one action, advanced once at the end and only when a directory was
                // created.
                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);
                progTracker.addLog(errorStr);


                bool invalidParam = false;
                // OutputDirectoryName is the only required argument for this step.
                if (string.IsNullOrEmpty(procWrap.OutputDirectoryName))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: OutputDirectoryName is null or empty";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving DriveInfo";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                DriveInfo[] driveInfoArr = null;
                try
                {
                    // DriveInfo.GetDrives lists every logical drive; if it throws, the step ends
                    // without Success.
                    driveInfoArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                // A null or empty result from getFromDriveInfoArr ends the step.
                List<DriveInfoWrapper> alDriveInfoWrapper = DriveInfoWrapper.getFromDriveInfoArr(driveInfoArr);
                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: could not find any drives, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Removing incompatible/issue prone drives for list";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);
                // The list is walked from the end so RemoveAt does not shift entries still to be
                // visited; removing index 3 of 5 leaves indexes 0–2 unchanged for the next rounds.
                for (int i = ValneVo.getCount(alDriveInfoWrapper) - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = alDriveInfoWrapper[i];

                    // Not-ready drives must be gone before the sort below, because the comparer
                    // reads AvailableFreeSpace, which throws for a drive that is not ready.
                    if (
                        !driveInfoWrapper.DriveInfoProp.IsReady ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.CDRom) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Network) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Ram) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Unknown)
                        )
                    {
                        ValneVo.RemoveAt(alDriveInfoWrapper, i);
                        continue;
                    }
                }

                // If every drive was filtered out, the step ends with an error.
                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: could not find any compatible drives, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "sorting DriveInfo list by AvailableFreeSpace";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);
                // The third argument to ValneVo.Sort chooses the direction; the error text below
                // treats the first drive in the result as the one with the most free space.
                ValneVo.Sort(ref alDriveInfoWrapper, DriveInfoWrapper.CompareAvailableFreeSpace(), true);

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "creating temp output path on most appropriate drive";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                for (int i = 0; i < alDriveInfoWrapper.Count; i++)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = alDriveInfoWrapper[i];

                    // Example: SpaceRequiredInBytes of 5,000,000,000 needs at least 10,000,000,000
                    // free bytes. The test returns instead of continuing, so when the first drive
                    // is short the remaining drives are never tried.
                    if (procWrap.SpaceRequiredInBytes != null && procWrap.SpaceRequiredInBytes > 0L && driveInfoWrapper.DriveInfoProp.AvailableFreeSpace < procWrap.SpaceRequiredInBytes.Value * 2L)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: compatible drive with the most AvailableFreeSpace doesn't have enough, stopping";
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return;
                    }

                    string outputPath = null;
                    bool dirExists = true;
                    bool checkFailed = false;
                    // suffix 0 uses the bare name; each existing directory raises it, giving name,
                    // name_1, name_2 and so on until an unused name is found.
                    int suffix = 0;
                    do
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;

                        string directoryName = procWrap.OutputDirectoryName;
                        if (suffix > 0)
                            directoryName += "_" + suffix.ToString();
                        // The candidate sits directly under the drive root, e.g. D:\ with name_1
                        // gives D:\name_1.
                        outputPath = Path.Combine(driveInfoWrapper.DriveInfoProp.RootDirectory.FullName, directoryName);

                        try
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "checking if directory already exists (" + outputPath + ")";
                            progTracker.addLog(errorStr);
                            NORMETOLog.printToLog(errorStr);

                            // An existing directory is never reused, so this step always produces
                            // a fresh, empty directory.
                            dirExists = Directory.Exists(outputPath);
                            if (dirExists)
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "directory exists, can't use it (" + outputPath + ")";
                                progTracker.addLog(errorStr);
                                NORMETOLog.printToLog(errorStr);
                            }
                            else
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "directory does not exist, will create it (" + outputPath + ")";
                                progTracker.addLog(errorStr);
                                NORMETOLog.printToLog(errorStr);
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed existence check abandons only this drive; checkFailed makes
                            // the outer loop continue with the next one.
                            checkFailed = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if OutputDirectory already exists in " + driveInfoWrapper.DriveInfoProp.RootDirectory.FullName + ", Exception: " + e.Message + ", stopping";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            break;
                        }

                        suffix++;
                    } while (dirExists);

                    if (checkFailed)
                        continue;

                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    try
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "creating directory";
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);
                        // Creation waits up to 600,000 ms (10 minutes) for the directory to
                        // appear.
                        RennoZa.createDirectory(outputPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create OutputDirectory at " + outputPath + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        continue;
                    }

                    try
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "setting directory as hidden";
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);
                        // Hidden is added to the existing attributes with |= rather than replacing
                        // them.
                        DirectoryInfo dirInfo = new DirectoryInfo(outputPath);
                        if ((dirInfo.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                            dirInfo.Attributes |= FileAttributes.Hidden;
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to set OutputDirectory to hidden at " + outputPath + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);

                        try
                        {
                            // A directory that could not be hidden is removed again, with a
                            // 600,000 ms wait, before the next drive is tried.
                            RennoZa.delete(outputPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap);
                        }
                        catch (Exception)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete OutputDirectory at " + outputPath + ", Exception: " + e.Message + ", continuing";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        }
                        continue;
                    }

                    // The first drive that yields a created, hidden directory wins and the loop
                    // stops.
                    procWrap.OutputPath = outputPath;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "temp OutputPath = " + procWrap.OutputPath;
                    progTracker.addLog(errorStr);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                    break;
                }

                // OutputPath stays empty when no drive produced a directory; only a set OutputPath
                // marks the step successful.
                if (string.IsNullOrEmpty(procWrap.OutputPath))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get OutputPath, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                else
                {
                    // incrementAction completes the single progress action.
                    procWrap.Success = true;
                    progTracker.incrementAction();
                }
            }

            /// <summary>
            /// Collects, from each compatible drive, the folders directly under Program Files (x86)
            /// and Program Files whose names match the folder pattern and that directly contain an
            /// executable matching the file pattern, and stores them sorted in installPathList.
            /// Drive filtering is the same as in getTempOutputPath. The step does not set Success,
            /// and installPathList ends up null when nothing matches.
            /// </summary>
            public static void findInstalls(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data; 
                
                string errorStr = null;

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);

                // Messages in this step are plain text without the type-and-method prefix the
                // neighbouring steps add.
                errorStr = "retrieving drive info";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                DriveInfo[] driveInfoArr = null;
                try
                {
                    driveInfoArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    errorStr = "Failed to retrieve DriveInfo, Exception: " + e.Message;
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                List<DriveInfoWrapper> alDriveInfoWrapper = DriveInfoWrapper.getFromDriveInfoArr(driveInfoArr);
                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = "Could not find any drives";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                errorStr = "Removing incompatible/issue prone drives from list";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);
                // Same reverse removal of unsuitable drives as in getTempOutputPath; removing from
                // the end keeps later indexes valid.
                for (int i = ValneVo.getCount(alDriveInfoWrapper) - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = alDriveInfoWrapper[i];

                    if (
                        !driveInfoWrapper.DriveInfoProp.IsReady ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.CDRom) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Network) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Ram) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Unknown)
                        )
                    {
                        ValneVo.RemoveAt(alDriveInfoWrapper, i);
                        continue;
                    }
                }

                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = "Could not find any compatible drives";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                errorStr = "Searching for GarteLix installs";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);
                List<string> foundGarteLixPathList = null;

                // Both Program Files folders are searched on every drive; the sorted insert below
                // decides the final order of results.
                List<string> crystalSubFolderPathList = new List<string>();
                crystalSubFolderPathList.Add(@"Program Files (x86)");
                crystalSubFolderPathList.Add(@"Program Files");

                foreach (DriveInfoWrapper driveInfo in alDriveInfoWrapper)
                {
                    string driveLetterPath = driveInfo.DriveInfoProp.RootDirectory.FullName;
                    // A drive root that cannot be found is skipped without a message.
                    if (!Directory.Exists(driveLetterPath))
                        continue;
                    foreach (string subFolderPath in crystalSubFolderPathList)
                    {
                        string fullPath = Path.Combine(driveLetterPath, subFolderPath);
                        if (!Directory.Exists(fullPath))
                            continue;
                        // Only the first level is searched: TopDirectoryOnly for the folders, and
                        // again for the executables inside each of them.
                        string[] directoryCrystalArr = Directory.GetDirectories(fullPath, "*Crystal*", SearchOption.TopDirectoryOnly);
                        if (!NORMETOArray.NotNullOrEmpty(directoryCrystalArr))
                            continue;
                        foreach (string pathCurrent in directoryCrystalArr)
                        {
                            string[] filePathCrystalArr = Directory.GetFiles(pathCurrent, "Crystal*.exe", SearchOption.TopDirectoryOnly);
                            if (!NORMETOArray.NotNullOrEmpty(filePathCrystalArr))
                                continue;

                            // A folder is added once even when several executables match, since
                            // the check only needs at least one; insertion keeps the list ordered
                            // by NORMETOString.CompareNormal.
                            ValneVo.InsertIntoSortedList(ref foundGarteLixPathList, pathCurrent, NORMETOString.CompareNormal());
                        }
                    }
                }

                // The result replaces installPathList even when it is null.
                procWrap.installPathList = foundGarteLixPathList;
            }

            /// <summary>
            /// Copies insightIniFile (required) and dbinfoIniFile (optional) into path, using the
            /// file names from RensaFen. Each copy is then marked read-only. Each copy waits
            /// up to 60,000 ms (1 minute). Any failure returns false, and a copy already made is
            /// left in place.
            /// </summary>
            public static bool copyIniFiles(string path, File insightIniFile, File dbinfoIniFile, NORMETOTaskData wrap)
            {
                // All parameter problems are collected before the single return, so the tracker
                // lists each of them.
                string errorStr = null;
                bool missingParam = false;

                if (string.IsNullOrEmpty(path))
                {
                    errorStr = "Process.copyIniFiles():Error: path is missing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    missingParam = true;
                }

                if (insightIniFile == null)
                {
                    errorStr = "Process.copyIniFiles():Error: insightIniFile is missing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    missingParam = true;
                }
                else if (string.IsNullOrEmpty(insightIniFile.fullPath))
                {
                    errorStr = "Process.copyIniFiles():Error: insightIniFile.fullPath is missing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    missingParam = true;
                }

                if (wrap == null)
                {
                    errorStr = "Process.copyIniFiles():Error: wrap is missing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    missingParam = true;
                }

                if (missingParam)
                {
                    errorStr = "Process.copyIniFiles():Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }

                // The target keeps the file name from RensaFen, regardless of the name of the
                // source file.
                string insightIniPath = Path.Combine(path, RensaFen.insightIniFileName);
                // copyFile clears ReadOnly on an existing destination before copying, so a copy
                // marked read-only by an earlier run of this method can be replaced on a rerun.
                if (!RennoZa.copyFile(insightIniFile.fullPath, insightIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                {
                    errorStr = "Process.install():Error: failed to copy " + RensaFen.insightIniFileName + " from " + insightIniFile.fullPath + " to " + insightIniPath;
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }

                try
                {
                    FileInfo fileInfo = new FileInfo(insightIniPath);
                    // ReadOnly is added with |= so other flags such as Hidden stay; the test skips
                    // the write when the flag is already set.
                    if ((fileInfo.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                        fileInfo.Attributes |= FileAttributes.ReadOnly;
                }
                catch (Exception e)
                {
                    errorStr = "Process.install():Error: failed to set " + RensaFen.insightIniFileName + " to hidden at " + insightIniPath + ", Exception: " + e.Message + ", continuing";
                    NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }

                // dbinfoIniFile is optional: a null object, an empty path or a missing source file
                // skips its copy without any message.
                if (dbinfoIniFile != null && !string.IsNullOrEmpty(dbinfoIniFile.fullPath) && System.IO.File.Exists(dbinfoIniFile.fullPath))
                {
                    string dbinfoIniPath = Path.Combine(path, RensaFen.dbinfoIniFileName);
                    if (!RennoZa.copyFile(dbinfoIniFile.fullPath, dbinfoIniPath, true, 60000, ref wrap.errorTracker, wrap.threadWrap))
                    {
                        errorStr = "Process.install():Error: failed to copy " + RensaFen.dbinfoIniFileName + " from " + dbinfoIniFile.fullPath + " to " + dbinfoIniPath;
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }

                    try
                    {
                        FileInfo fileInfo = new FileInfo(dbinfoIniPath);
                        if ((fileInfo.Attributes & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                            fileInfo.Attributes |= FileAttributes.ReadOnly;
                    }
                    catch (Exception e)
                    {
                        errorStr = "Process.install():Error: failed to set " + RensaFen.dbinfoIniFileName + " to hidden at " + dbinfoIniPath + ", Exception: " + e.Message + ", continuing";
                        NORMETOErrorTracker.addStr(ref wrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Searches the two install folder locations on every compatible drive for insight.ini
            /// and records it in InsightIniFile, with dbinfo.ini from the same folder in
            /// DbinfoIniFile when present. Success is set only if insight.ini was found. Folders
            /// and files are probed by building File objects with exists true, whose success flag
            /// is false when the path cannot be read.
            /// </summary>
            public static void getIniFiles(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data;

                string errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(errorStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Same list preparation as split; this step does not use fileList afterwards.
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareIsDirectory());
                File fileFilter = new File();
                fileFilter.isDirectory = false;
                procWrap.fileList = ValneVo.SearchList_GetAllMatching(fileFilter, procWrap.fileFolderList, File.CompareIsDirectory());
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareFullPath());
                ValneVo.Sort(ref procWrap.fileList, File.CompareFullPath());

                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, 1);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);
                progTracker.addLog(errorStr);

                // Drive listing and filtering follow getTempOutputPath exactly, except that no
                // sort by free space follows.
                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieving DriveInfo";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                DriveInfo[] driveInfoArr = null;
                try
                {
                    driveInfoArr = DriveInfo.GetDrives();
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve DriveInfo, Exception: " + e.Message + ", stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                List<DriveInfoWrapper> alDriveInfoWrapper = DriveInfoWrapper.getFromDriveInfoArr(driveInfoArr);
                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: could not find any drives, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Removing incompatible/issue prone drives for list";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);
                for (int i = ValneVo.getCount(alDriveInfoWrapper) - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = alDriveInfoWrapper[i];

                    if (
                        !driveInfoWrapper.DriveInfoProp.IsReady ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.CDRom) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Network) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.NoRootDirectory) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Ram) ||
                        driveInfoWrapper.DriveInfoProp.DriveType.Equals(DriveType.Unknown)
                        )
                    {
                        ValneVo.RemoveAt(alDriveInfoWrapper, i);
                        continue;
                    }
                }

                if (!ValneVo.NotNullOrEmpty(alDriveInfoWrapper))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: could not find any compatible drives, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "finding insight.ini and possibly dbinfo.ini";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                // Both relative paths are tried on each drive, garteLixPath1 first.
                List<string> garteLixPathList = null;
                ValneVo.Add(ref garteLixPathList, garteLixPath1);
                ValneVo.Add(ref garteLixPathList, garteLixPath2);

                for (int i = 0; i < alDriveInfoWrapper.Count; i++)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    DriveInfoWrapper driveInfoWrapper = alDriveInfoWrapper[i];
                    foreach (string garteLixPath in garteLixPathList)
                    {
                        // The candidate folder is the drive root joined with the relative path.
                        string fullPath = Path.Combine(driveInfoWrapper.DriveInfoProp.RootDirectory.FullName, garteLixPath);
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "checking for potential GarteLix path (" + fullPath + ")";
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);

                        bool fileSuccess = false;
                        // exists true makes refresh read attributes, which fails for a missing
                        // folder and gives fileSuccess false; mustExist false keeps those misses
                        // at the Minor tracker level.
                        File garteLixFolder = new File(fullPath, true, true, false, false, ref procWrap.errorTracker, out fileSuccess);
                        if (!fileSuccess)
                            continue;

                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "GarteLix path (" + fullPath + ") exists";
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);

                        string insightIniPath = Path.Combine(fullPath, insightIniFileName);
                        // A folder without insight.ini is skipped, and its dbinfo.ini is not
                        // looked for.
                        File insightIniFile = new File(insightIniPath, true, true, false, false, ref procWrap.errorTracker, out fileSuccess);
                        if (fileSuccess)
                            procWrap.InsightIniFile = insightIniFile;
                        else
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "found GarteLix folder (" + fullPath + "), but does not contain " + insightIniFileName;
                            progTracker.addLog(errorStr);
                            NORMETOLog.printToLog(errorStr);
                            continue;
                        }

                        // dbinfo.ini is looked for only in the folder where insight.ini was just
                        // found.
                        string dbinfoIniPath = Path.Combine(fullPath, dbinfoIniFileName);
                        File dbinfoIniFile = new File(dbinfoIniPath, true, true, false, false, ref procWrap.errorTracker, out fileSuccess);
                        if (fileSuccess)
                            procWrap.DbinfoIniFile = dbinfoIniFile;

                        // Once insight.ini is found, the other relative path on this drive is not
                        // tried.
                        if (procWrap.InsightIniFile != null)
                            break;
                    }
                }

                // DbinfoIniFile is reported either way, but only insight.ini decides success.
                if (procWrap.InsightIniFile != null)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "found " + insightIniFileName + " at " + procWrap.InsightIniFile.fullPath;
                    progTracker.addLog(errorStr);
                    NORMETOLog.printToLog(errorStr);

                    if (procWrap.DbinfoIniFile != null)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "found " + dbinfoIniFileName + " at " + procWrap.DbinfoIniFile.fullPath;
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);
                    }
                    else
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "did not find " + dbinfoIniFileName + ", but it's not required";
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr);
                    }

                    procWrap.Success = true;
                }
                else
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to find " + insightIniFileName + ", stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                // Reached only after success, since the not-found branch returns first.
                progTracker.incrementAction();
            }

            /// <summary>
            /// Lists everything below InputPath into fileFolderList, recursing into subdirectories
            /// and putting nested entries in the same flat list, with MD5 hashes when calculateMd5
            /// is set. InputPath must be an existing directory. The step does not set Success;
            /// listing problems show in the tracker.
            /// </summary>
            public static void getFileListFromPath(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data;

                string errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(errorStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                // Built without an action count, unlike the other steps.
                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);
                progTracker.addLog(errorStr);

                bool invalidParam = false;
                // An empty InputPath is reported without touching the disk; otherwise its
                // existence is checked.
                if (string.IsNullOrEmpty(procWrap.InputPath))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: InputPath is null or empty";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(procWrap.InputPath))
                        {
                            invalidParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: InputPath does not exist";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        invalidParam = true;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if InputPath exists, Exception";
                        // The exception message is appended only when present.
                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr += (":" + e.Message);
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }
                }

                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Arguments: no search pattern, getSub true, searchSub false, putSubInMainList
                // true. InputPath itself is not added. With InputPath holding a.txt and folder d
                // containing b.txt, enumerated in that order, the list gets a.txt, b.txt, d,
                // because a folder's contents are added before the folder.
                File.getListForPath(procWrap.InputPath, null, true, false, true, ref procWrap.fileFolderList, ref procWrap.errorTracker, procWrap.threadWrap, procWrap.calculateMd5);
            }

            /// <summary>
            /// Completion hook: passes the same TaskData to UpdaterLoad1, if set, so the caller
            /// sees the OutputPath, lists and Success left by the step.
            /// </summary>
            public static void taskCompleted(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data; 

                if (procWrap.UpdaterLoad1 != null)
                    procWrap.UpdaterLoad1(procWrap);
            }

            /// <summary>
            /// Cuts each plain file from fileFolderList into numbered piece files in OutputPath,
            /// each at most maxFilePieceSize bytes, and records them as FilePiece entries in the
            /// pieceList of the file or of its zip. With Zip set, each file is first compressed to
            /// OutputPath\name_cpmzip.zip, the zip is read into memory and cut instead, and the zip
            /// file is deleted afterwards. When Zip is off, each file's bytes must already be in
            /// File.data, since pieces are cut from that array. The first failure stops all
            /// remaining files.
            /// </summary>
            public static void split(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data; 
                
                string errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(errorStr);

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // Plain files are separated from directories the same way as in the other steps;
                // only fileList is split.
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareIsDirectory());
                File fileFilter = new File();
                fileFilter.isDirectory = false;
                procWrap.fileList = ValneVo.SearchList_GetAllMatching(fileFilter, procWrap.fileFolderList, File.CompareIsDirectory());
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareFullPath());
                ValneVo.Sort(ref procWrap.fileList, File.CompareFullPath());

                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                // Progress counts one action per plain file, advanced after each file is fully
                // split.
                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, ValneVo.getCount(procWrap.fileList));
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);
                progTracker.addLog(errorStr);


                bool invalidParam = false;
                if (string.IsNullOrEmpty(procWrap.OutputPath))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: OutputPath is null or empty";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                // MaxPieceSize must be at least 1 to pass validation.
                if (procWrap.MaxPieceSize == null || procWrap.MaxPieceSize < 1L)
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: MaxPieceSize is null or invalid";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                // fileList must contain at least one plain file; directories in fileFolderList are
                // never split.
                if (!ValneVo.NotNullOrEmpty(procWrap.fileList))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No File(s) included to split";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }


                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    return;

                // These flags are shared by every stage of the loop; any failure sets
                // zipOperationFailed, which stops the file loop.
                bool listAction1Success = false;
                bool zipOperationFailed = false;
                int zipOperationResult = 0;
                for (int i = 0; i < procWrap.fileList.Count; i++)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        return;

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "splitting File " + (i + 1).ToString() + " of " + ValneVo.getCount(procWrap.fileList).ToString();
                    progTracker.addLog(errorStr);
                    NORMETOLog.printToLog(errorStr);


                    File file = procWrap.fileList[i];
                    // bytesSource starts as the file itself and switches to the zip when zipping,
                    // so the piece loop reads the same fields either way.
                    File bytesSource = file;

                    if (procWrap.Zip)
                    {
                        // The zip goes to OutputPath as name_cpmzip.zip, e.g. report.txt becomes
                        // report_cpmzip.zip. exists false makes refresh store only the path, since
                        // the zip does not exist yet.
                        file.zip = new File(Path.Combine(procWrap.OutputPath, file.name + "_cpmzip.zip"), true, false, false, false, ref procWrap.errorTracker, out listAction1Success, false);
                        if (!listAction1Success)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed init File->Zip for File: " + file.fullPath;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }

                        try
                        {
                            // Failure is detected by an exception; the returned int is kept in
                            // zipOperationResult.
                            zipOperationResult = BK.Util.FastCompress.CompressFast(file.zip.fullPath, file.fullPath, true);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed file (" + file.fullPath + ") zip to zipFile (" + file.zip.fullPath + "), Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }

                        // refresh with getData true reads the new zip into zip.data and sets its
                        // name to report_cpmzip, which then names the pieces below.
                        file.zip.refresh(true, true, true, true, ref procWrap.errorTracker, out listAction1Success, false);
                        if (!listAction1Success)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed refresh of File->Zip: " + file.zip.fullPath;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }

                        bytesSource = file.zip;
                    }


                    // orderId numbers the pieces of one source from 0 upward; FilePiece.verifyList
                    // and merge expect exactly the run 0, 1, 2 and so on.
                    long orderId = 0;

                    FilePiece filePiece = null;
                    long index = 0;
                    // Each round cuts one piece and moves index one past its end; a zero-length
                    // source produces no pieces at all.
                    while (index < bytesSource.data.Length)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                            return;

                        if (filePiece == null)
                        {
                            // The FilePiece starts with no path (fullPathRequired false) and
                            // bytesSource as parentFile; path and data are set below.
                            filePiece = new FilePiece(bytesSource, null, orderId, false, false, false, false, ref procWrap.errorTracker, out listAction1Success);
                            if (!listAction1Success)
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed init FilePiece for File: " + bytesSource.fullPath;
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                                zipOperationFailed = true;
                                break;
                            }
                        }

                        long indexFilePieceStart = index;
                        // The end index is inclusive: start + maxFilePieceSize - 1, clamped to the
                        // last byte. For a 10,000,000-byte source, piece 0 covers 0–8,477,695 and
                        // piece 1 covers 8,477,696–9,999,999.
                        long indexFilePieceEnd = index + (maxFilePieceSize - 1);
                        if (!(indexFilePieceEnd < NORMETOArray.getLength(bytesSource.data)))
                            indexFilePieceEnd = NORMETOArray.getLength(bytesSource.data) - 1;

                        filePiece.data = NORMETOArray.CopyRange(bytesSource.data, indexFilePieceStart, indexFilePieceEnd);
                        // The next piece starts right after the inclusive end, so pieces neither
                        // overlap nor leave gaps.
                        index = indexFilePieceEnd + 1;

                        // Piece names are the source name without extension plus _fp and the
                        // orderId, e.g. report_fp0.cpmfp and report_fp1.cpmfp;
                        // FilePiece.getListForPath can read the number back when given _fp as the
                        // delimiter.
                        filePiece.fullPath = Path.Combine(procWrap.OutputPath, bytesSource.name + "_fp" + filePiece.orderId.Value.ToString() + ".cpmfp");

                        // saveFile replaces any existing piece file with the same name, so a rerun
                        // overwrites old pieces that have the same numbers.
                        if (!RennoZa.saveFile(filePiece.fullPath, filePiece.data, ref procWrap.errorTracker, procWrap.threadWrap, true))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to save FilePiece data to file: " + bytesSource.fullPath;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }

                        // refresh with getData true reads the saved piece back from disk into
                        // filePiece.data and fills its name, size and dates.
                        filePiece.refresh(true, true, true, true, ref procWrap.errorTracker, out listAction1Success, false);
                        if (!listAction1Success)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed refresh of File->Zip->FilePiece[" + orderId.ToString() + "]: " + filePiece.fullPath;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }

                        // Pieces are appended to the source's own pieceList: the File for plain
                        // splits, the zip File when zipping.
                        ValneVo.Add(ref bytesSource.pieceList, filePiece);

                        orderId++;
                        // Clearing filePiece makes the next round build a new FilePiece with the
                        // next orderId.
                        filePiece = null;
                    }

                    // A failure inside the piece loop only leaves that loop; this check carries it
                    // out of the file loop too.
                    if (zipOperationFailed)
                        break;

                    if (procWrap.Zip)
                    {
                        // The zip file on disk is removed once its pieces are saved; its bytes and
                        // pieceList remain on file.zip in memory for merge.
                        if (!RennoZa.delete(file.zip.fullPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete zipFile: " + file.zip.fullPath;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            zipOperationFailed = true;
                            break;
                        }
                    }

                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "sucessfully split File " + (i + 1).ToString() + " of " + ValneVo.getCount(procWrap.fileList).ToString();
                    progTracker.addLog(errorStr);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                    progTracker.incrementAction();
                }

                if (zipOperationFailed)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: encountered critical error, stopping";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                
            }

            /// <summary>
            /// Rebuilds each plain file in fileFolderList from its pieces and writes it under
            /// OutputPath at relativePath\name+extension. Piece bytes come from FilePiece.data, or
            /// from the piece file when data is empty, joined in orderId order. A file with a zip
            /// gets the zip rebuilt first and then decompressed under the original name. With
            /// DeleteFiles, the zip and the piece files are removed after each file. Success is set
            /// only when no step failed.
            /// </summary>
            public static void merge(NORMETOTaskData data)
            {
                if (data == null || !(data is Task.TaskData)) throw new Exception();
                TaskData procWrap = (TaskData)data; 
                
                string errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
                NORMETOLog.printToLog(errorStr);

                // Every cancellation point in this step logs "cancelled, ending" before returning,
                // unlike the other steps.
                if (ThreadWrapper.cancelled(procWrap.threadWrap))
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                    NORMETOLog.printToLog(errorStr);
                    return;
                }

                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareIsDirectory());
                File fileFilter = new File();
                fileFilter.isDirectory = false;
                procWrap.fileList = ValneVo.SearchList_GetAllMatching(fileFilter, procWrap.fileFolderList, File.CompareIsDirectory());
                ValneVo.Sort(ref procWrap.fileFolderList, File.CompareFullPath());
                ValneVo.Sort(ref procWrap.fileList, File.CompareFullPath());

                LoadingProgressCtrl loadingProgressCtrl = null;
                if (ValneVo.NotNullOrEmpty(procWrap.ctrlList))
                {
                    foreach (var ctrlCurrent in procWrap.ctrlList)
                    {
                        if (!(ctrlCurrent is LoadingProgressCtrl))
                            continue;

                        loadingProgressCtrl = (LoadingProgressCtrl)ctrlCurrent;
                        break;
                    }
                }
                // Progress total is one action per file plus one per piece in each file's own
                // pieceList, e.g. two files with 3 and 2 pieces give 2 + 5 = 7.
                int progressCount = ValneVo.getCount(procWrap.fileList);
                if (ValneVo.NotNullOrEmpty(procWrap.fileList))
                {
                    foreach (File fileCurrent in procWrap.fileList)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                            NORMETOLog.printToLog(errorStr);
                            return;
                        }

                        progressCount += ValneVo.getCount(fileCurrent.pieceList);
                    }
                }

                ProgressTracker progTracker = new ProgressTracker(loadingProgressCtrl, progressCount);
                if (loadingProgressCtrl != null)
                    loadingProgressCtrl.initFromProgressTracker(progTracker, procWrap.threadWrap);
                progTracker.addLog(errorStr);


                bool invalidParam = false;
                int errorOperationResult = 0;
                // OutputPath must be set; saveFile below also needs each target folder under it to
                // exist already.
                if (string.IsNullOrEmpty(procWrap.OutputPath))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: OutputPath is null or empty";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                if (!ValneVo.NotNullOrEmpty(procWrap.fileList))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: No File(s) included to merge";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                else
                {
                    foreach (var fileCurrent in procWrap.fileList)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                            NORMETOLog.printToLog(errorStr);
                            return;
                        }

                        // A file without a zip must have pieces of its own; a file with a zip must
                        // have pieces on the zip. The first file breaking either rule stops
                        // validation.
                        if (fileCurrent.zip == null && !ValneVo.NotNullOrEmpty(fileCurrent.pieceList))
                        {
                            invalidParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: File (" + fileCurrent.fullPath + ") has no FilePiece(s)";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            break;
                        }

                        if (fileCurrent.zip != null && !ValneVo.NotNullOrEmpty(fileCurrent.zip.pieceList))
                        {
                            invalidParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: File->zipFile (" + fileCurrent.zip.fullPath + ") has no FilePiece(s)";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            break;
                        }
                    }
                }

                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, ending";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return;
                }

                bool listAction1Success = false;
                bool critOperationFailed = false;

                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "merging files";
                progTracker.addLog(errorStr);
                NORMETOLog.printToLog(errorStr);

                // Files are rebuilt one at a time in full-path order, as sorted during
                // preparation.
                for (int i = 0; i < procWrap.fileList.Count; i++)
                {
                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                        NORMETOLog.printToLog(errorStr);
                        return;
                    }


                    File file = procWrap.fileList[i];
                    File bytesSource = file;

                    // zipExtractUsed marks that the rebuilt bytes are a zip that still has to be
                    // decompressed.
                    bool zipExtractUsed = false;
                    if (file.zip != null)
                    {
                        bytesSource = file.zip;
                        zipExtractUsed = true;
                    }

                    List<byte> bytesTotal = null;

                    // verifyList requires orderIds to run exactly 0, 1, 2 and so on with no gaps.
                    if (!FilePiece.verifyList(bytesSource.pieceList, ref procWrap.errorTracker))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: filePieceList failed to verify for current File: " + file.fullPath;
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }

                    // Sorting by orderId puts the pieces back in the order they were cut, so
                    // joining them restores the bytes; CompareOrderId reads orderId.Value and
                    // throws if any orderId is null.
                    ValneVo.Sort(ref bytesSource.pieceList, FilePiece.CompareOrderId());

                    for (int m = 0; m < bytesSource.pieceList.Count; m++)
                    {
                        if (ThreadWrapper.cancelled(procWrap.threadWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                            NORMETOLog.printToLog(errorStr);
                            return;
                        }

                        FilePiece filePiece = bytesSource.pieceList[m];
                        // Pieces kept in memory from split are used directly; pieces known only by
                        // path, such as those from FilePiece.getListForPath, are read from disk
                        // here.
                        if (!NORMETOArray.NotNullOrEmpty(filePiece.data))
                        {
                            // The out argument stores the bytes read on the piece itself, so they
                            // stay cached on it afterwards.
                            listAction1Success = RennoZa.getBytesFromFile(filePiece.fullPath, ref procWrap.errorTracker, out filePiece.data);
                            if (!listAction1Success)
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get data from FilePiece: " + filePiece.fullPath;
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                                critOperationFailed = true;
                                break;
                            }
                        }

                        // All bytes of one file are gathered in a single List<byte> before
                        // writing, so memory use grows with the whole file, not one piece.
                        ValneVo.AddRange(ref bytesTotal, NORMETOArray.ToList(filePiece.data));

                        progTracker.incrementAction();// 120927// increment for retrieve pieces
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieved data for FilePiece: " + filePiece.fullPath;
                        progTracker.addLog(errorStr);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                    }

                    if (critOperationFailed)
                        break;

                    // The joined bytes become bytesSource.data, so the rebuilt file also stays in
                    // memory after it is written.
                    bytesSource.data = ValneVo.ToArray(bytesTotal);

                    List<string> pathPieceList = null;
                    // The target is OutputPath, then relativePath, then name plus extension, e.g.
                    // C:\out, sub and report.txt give C:\out\sub\report.txt.
                    ValneVo.Add(ref pathPieceList, procWrap.OutputPath);
                    ValneVo.Add(ref pathPieceList, bytesSource.relativePath);
                    ValneVo.Add(ref pathPieceList, bytesSource.name + bytesSource.extension);
                    // bytesSource.fullPath is overwritten with the output location, so afterwards
                    // the object points at the rebuilt copy rather than its earlier path.
                    bytesSource.fullPath = Path.Combine(pathPieceList.ToArray());

                    if (ThreadWrapper.cancelled(procWrap.threadWrap))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "cancelled, ending";
                        NORMETOLog.printToLog(errorStr);
                        return;
                    }

                    // saveFile needs the target folder to exist, so OutputPath\relativePath must
                    // already be there.
                    listAction1Success = RennoZa.saveFile(bytesSource.fullPath, bytesSource.data, ref procWrap.errorTracker, procWrap.threadWrap, true);
                    if (!listAction1Success)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to save file from File: " + bytesSource.fullPath;
                        NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        critOperationFailed = true;
                        break;
                    }

                    if (zipExtractUsed)
                    {
                        // For a zipped file, the decompressed output goes to the original file's
                        // name under OutputPath, while the rebuilt zip stays at the path built
                        // above.
                        pathPieceList = null;
                        ValneVo.Add(ref pathPieceList, procWrap.OutputPath);
                        ValneVo.Add(ref pathPieceList, file.relativePath);
                        ValneVo.Add(ref pathPieceList, file.name + file.extension);
                        // file.fullPath is likewise rewritten to the output location before
                        // decompression.
                        file.fullPath = Path.Combine(pathPieceList.ToArray());

                        try
                        {
                            // The returned int is kept in errorOperationResult; success is judged
                            // by the absence of an exception and by the output file existing
                            // afterwards.
                            errorOperationResult = BK.Util.FastCompress.UncompressFast(file.fullPath, file.zip.fullPath, true);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to decompress zipFile (" + file.zip.fullPath + ") to File (" + file.fullPath + "), Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            critOperationFailed = true;
                            break;
                        }

                        // Existence of the output file is the success test for decompression.
                        if (!System.IO.File.Exists(file.fullPath))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to decompress zipFile (" + file.zip.fullPath + ") to File (" + file.fullPath + ")";
                            NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                            critOperationFailed = true;
                            break;
                        }


                        //Delete Zip:
                        if (procWrap.DeleteFiles && !string.Equals(file.extension, ".zip"))
                        {
                            // Reached only with DeleteFiles set and when the original file's
                            // extension is not exactly .zip; the comparison is ordinal, so .ZIP
                            // does not match.
                            if (!RennoZa.delete(file.zip.fullPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete zipFile: " + file.zip.fullPath;
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                                critOperationFailed = true;
                                break;
                            }
                        }
                    }

                    // Piece files are removed after the file has been written, and after
                    // decompression for zipped files.
                    if (procWrap.DeleteFiles)
                    {
                        //DELETE PIECE FILES:
                        for (int k = 0; k < bytesSource.pieceList.Count; k++)
                        {
                            // Piece files already gone are skipped; a failed existence check or
                            // delete stops deleting this file's pieces and marks the run as
                            // failed.
                            FilePiece filePiece = bytesSource.pieceList[k];

                            bool pieceFileExists = false;
                            try
                            {
                                pieceFileExists = System.IO.File.Exists(filePiece.fullPath);
                            }
                            catch (Exception e)
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: error when checking if File->filePiece[" + k.ToString() + "] exists: " + filePiece.fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                                critOperationFailed = true;
                                break;
                            }

                            if (pieceFileExists)
                            {
                                if (!RennoZa.delete(filePiece.fullPath, true, 600000, ref procWrap.errorTracker, procWrap.threadWrap))
                                {
                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete File->filePiece[" + k.ToString() + "]: " + filePiece.fullPath;
                                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                                    critOperationFailed = true;
                                    break;
                                }
                            }
                        }
                    }

                    // One progress action per merged file, in addition to one per piece read.
                    progTracker.incrementAction();// 120927// increment for completed merge
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "retrieved and saved file from File's FilePiece(s): " + file.fullPath;
                    progTracker.addLog(errorStr);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkGreen);
                }

                if (critOperationFailed)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: encountered critical error, ending";
                    NORMETOErrorTracker.addStr(ref procWrap.errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                else
                {
                    // Success is set only when no file hit a critical failure.
                    procWrap.Success = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ending";
                    NORMETOLog.printToLog(errorStr);
                }
            }
        }

        #region File

        /// <summary>
        /// Common shape of File and FilePiece: a path split into name, extension and parent path,
        /// metadata, optional bytes and an MD5. The public fields are filled by refresh from disk,
        /// and fields that a given refresh does not reach keep their earlier values. Static
        /// comparers order collections of these objects and are created once on first request.
        /// </summary>
        public abstract class FileBase
        {
            /// <summary>
            /// null until refresh has read the attributes; the comparers and list routines treat
            /// null as unknown.
            /// </summary>
            public bool? isDirectory;
            /// <summary>
            /// For a file, the name without extension; for a directory, the folder name.
            /// </summary>
            public string name;
            /// <summary>
            /// Includes the dot, e.g. .txt, as Path.GetExtension returns it; empty for a file
            /// without one.
            /// </summary>
            public string extension;
            /// <summary>
            /// Parent folder from Path.GetDirectoryName, e.g. C:\out for C:\out\a.txt.
            /// </summary>
            public string path;
            /// <summary>
            /// Not set by refresh; merge joins it between OutputPath and the file name.
            /// </summary>
            public string relativePath;
            /// <summary>
            /// The path refresh reads from; merge overwrites it with the output location.
            /// </summary>
            public string fullPath;

            /// <summary>
            /// Length in bytes, set only for files.
            /// </summary>
            public long? size;

            public DateTime? createdDT;
            public DateTime? lastModifiedDT;

            /// <summary>
            /// File contents, loaded only when refresh runs with getData; split cuts pieces from
            /// this array and merge writes it back out.
            /// </summary>
            public byte[] data;

            /// <summary>
            /// Lowercase hex from calculateMd5Checksum, or null when not requested or not
            /// computable.
            /// </summary>
            public string md5Hash;

            public object originalObj;

            /// <summary>
            /// Shared comparer returned by CompareIsDirectory(); null until the first call.
            /// </summary>
            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> IsDirectoryComparer = null;
            public class ComparerClasses
            {
                public class CompareIsDirectory : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Orders null before false before true, e.g. [true, null, false] sorts to
                    /// [null, false, true], so files come before directories when isDirectory is
                    /// known.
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

                        if (b.isDirectory == null)
                            return 1;

                        return a.isDirectory.Value.CompareTo(b.isDirectory.Value);
                    }
                }

                public class CompareFullPath : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// String.Compare without options is culture-sensitive and case-sensitive, and
                    /// a null path sorts before any string.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        return String.Compare(a.fullPath, b.fullPath);
                    }
                }

                public class CompareRelativePath : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Same rules as the full-path comparer, applied to relativePath.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        return String.Compare(a.relativePath, b.relativePath);
                    }
                }

                public class CompareName : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Same rules, applied to name, which excludes the extension for files.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        return String.Compare(a.name, b.name);
                    }
                }

                public class CompareExtension : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Same rules, applied to the extension including its dot.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        return String.Compare(a.extension, b.extension);
                    }
                }

                public class CompareRelativePathAndNameAndExtension : IComparer<FileBase>
                {
                    public int Compare(FileBase a, FileBase b)
                    {
                        return CompareStatic(a, b);
                    }
                    /// <summary>
                    /// Compares relativePath first, then name, then extension, each only when the
                    /// previous ones are equal; sub\a.txt sorts before sub\b.doc because the names
                    /// differ before extensions are reached.
                    /// </summary>
                    public static int CompareStatic(FileBase a, FileBase b)
                    {
                        //relativePath compare:
                        int result = ComparerClasses.CompareRelativePath.CompareStatic(a, b);
                        if (result != 0)
                            return result;
                        
                        //name compare:
                        result = ComparerClasses.CompareName.CompareStatic(a, b);
                        if (result != 0)
                            return result;

                        //extension compare:
                        return ComparerClasses.CompareExtension.CompareStatic(a, b);
                    }
                }
            }
            /// <summary>
            /// Returns one shared instance per comparer type, creating it on the first call; the
            /// other factory methods below follow the same pattern.
            /// </summary>
            public static IComparer<FileBase> CompareIsDirectory()
            {
                if (IsDirectoryComparer == null)
                    IsDirectoryComparer = new ComparerClasses.CompareIsDirectory();
                return IsDirectoryComparer;
            }

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> FullPathComparer = null;
            public static IComparer<FileBase> CompareFullPath()
            {
                if (FullPathComparer == null)
                    FullPathComparer = new ComparerClasses.CompareFullPath();
                return FullPathComparer;
            }

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> RelativePathComparer = null;
            public static IComparer<FileBase> CompareRelativePath()
            {
                if (RelativePathComparer == null)
                    RelativePathComparer = new ComparerClasses.CompareRelativePath();
                return RelativePathComparer;
            }

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> NameComparer = null;
            public static IComparer<FileBase> CompareName()
            {
                if (NameComparer == null)
                    NameComparer = new ComparerClasses.CompareName();
                return NameComparer;
            }

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> ExtensionComparer = null;
            public static IComparer<FileBase> CompareExtension()
            {
                if (ExtensionComparer == null)
                    ExtensionComparer = new ComparerClasses.CompareExtension();
                return ExtensionComparer;
            }
            
            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FileBase> RelativePathAndNameAndExtensionComparer = null;
            public static IComparer<FileBase> CompareRelativePathAndNameAndExtension()
            {
                if (RelativePathAndNameAndExtensionComparer == null)
                    RelativePathAndNameAndExtensionComparer = new ComparerClasses.CompareRelativePathAndNameAndExtension();
                return RelativePathAndNameAndExtensionComparer;
            }
            
            public FileBase()
            {

            }
            /// <summary>
            /// Sets fullPath and immediately runs refresh with the same flags, so a new object
            /// already holds whatever refresh could read, and success reports whether everything
            /// worked.
            /// </summary>
            public FileBase(string fullPath, bool fullPathRequired, bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker, out bool success, bool calculateMd5 = false)
            {
                this.fullPath = fullPath;
                refresh(fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, calculateMd5);
            }
            
            /// <summary>
            /// Reloads metadata for fullPath. fullPathRequired or getData make an empty path a
            /// failure. exists true reads attributes and fills name, extension, size, dates and
            /// path, plus bytes with getData and a hash with calculateMd5; exists false reads
            /// nothing and leaves success true, which split uses for files it is about to create.
            /// Most failures set success false and go on to the next field, while a failed byte
            /// read returns at once.
            /// </summary>
            public void refresh(bool fullPathRequired, bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker, out bool success, bool calculateMd5 = false)
            {
                // The tracker level follows mustExist: Major when the entry must exist, otherwise
                // Minor, so probing for optional files records lower-level entries.
                NORMETOErrorTracker.Item.Level level = NORMETOErrorTracker.Item.Level.Minor;
                if (mustExist) level = NORMETOErrorTracker.Item.Level.Major;

                success = true;
                string strErrorCurrent = null;

                // | is the non-short-circuit or; for two bools it gives the same result as ||.
                if (string.IsNullOrEmpty(fullPath) && (fullPathRequired | getData))
                {
                    success = false;
                    strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: fullPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                    NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                    return;
                }
                // With exists false every disk read is skipped and only fullPath is kept.
                if (!string.IsNullOrEmpty(fullPath) && exists)
                {
                    try
                    {
                        // GetAttributes throws for a missing path, which turns a missing file or
                        // folder into success false; on a new object isDirectory then stays null
                        // and the rest of the reading is skipped.
                        isDirectory = (System.IO.File.GetAttributes(fullPath) & FileAttributes.Directory) == FileAttributes.Directory;
                    }
                    catch (Exception e)
                    {
                        success = false;
                        strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileAttributes (i.e. Directory) from " + fullPath + ", Exception: " + e.Message;
                        NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                        NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                    }
                    
                    if (isDirectory != null && this.isDirectory != null)
                    {
                        if (!isDirectory.Value)
                        {
                            // The hash is computed before the other fields and regardless of
                            // getData; calculateMd5Checksum reads the whole file and returns null
                            // on error without failing refresh.
                            if (calculateMd5)
                                md5Hash = RennoZa.calculateMd5Checksum(fullPath);

                            //file:
                            try
                            {
                                // GetFileNameWithoutExtension drops only the last extension, e.g.
                                // a.tar.gz gives a.tar with extension .gz.
                                name = System.IO.Path.GetFileNameWithoutExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;
                                strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get file name from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                            }

                            try
                            {
                                extension = System.IO.Path.GetExtension(fullPath);
                            }
                            catch (Exception e)
                            {
                                success = false;
                                strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get extension from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                            }

                            try
                            {
                                // Size and both times come from one FileInfo, with times in local
                                // time as FileInfo reports them.
                                FileInfo fileInfo = new FileInfo(fullPath);
                                size = (long?)fileInfo.Length;
                                createdDT = fileInfo.CreationTime;
                                lastModifiedDT = fileInfo.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;
                                strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get FileInfo from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                            }

                            if (getData)
                            {
                                // getData for a file that vanished since the attribute read fails
                                // and returns immediately.
                                if (!System.IO.File.Exists(fullPath))
                                {
                                    success = false;
                                    strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: " + fullPath + " does not exist";
                                    NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                    NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                                    return;
                                }

                                // The bytes go straight into the data field through the out
                                // parameter.
                                success = RennoZa.getBytesFromFile(fullPath, ref errorTracker, out data);
                                if (!success)
                                {
                                    success = false;
                                    strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to read " + fullPath + " into byte array";
                                    NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                    NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            //directory:
                            try
                            {
                                // Directories get a name and dates but no size, extension or data.
                                DirectoryInfo dInfo = new DirectoryInfo(fullPath);
                                name = dInfo.Name;
                                createdDT = dInfo.CreationTime;
                                lastModifiedDT = dInfo.LastWriteTime;
                            }
                            catch (Exception e)
                            {
                                success = false;
                                strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get DirectoryInfo from " + fullPath + ", Exception: " + e.Message;
                                NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                                NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                            }
                        }

                        try
                        {
                            // The parent path is set for files and directories alike.
                            path = System.IO.Path.GetDirectoryName(fullPath);
                        }
                        catch (Exception e)
                        {
                            success = false;
                            strErrorCurrent = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get path from " + fullPath + ", Exception: " + e.Message;
                            NORMETOErrorTracker.addStr(ref errorTracker, strErrorCurrent, level);
                            NORMETOLog.printToLog(strErrorCurrent, System.Drawing.Color.DarkRed);
                        }
                    }
                }
            }

            /// <summary>
            /// Drops the loaded bytes so large contents can be collected; all metadata stays.
            /// </summary>
            public virtual void clearData()
            {
                data = null;
            }    
        }

        /// <summary>
        /// A file or directory entry that can also own a compressed twin (zip), nested entries
        /// (subList) from initSubList, and the pieces it was cut into (pieceList).
        /// </summary>
        public class File : FileBase
        {
            /// <summary>
            /// Set by split when zipping; merge rebuilds and decompresses through this object when
            /// it is set.
            /// </summary>
            public File zip;
            /// <summary>
            /// Tree form of a directory's contents, filled by initSubList and getListForPath when
            /// nested entries are not flattened.
            /// </summary>
            public List<File> subList;
            /// <summary>
            /// Pieces in the order they were added; split appends them and merge sorts by orderId
            /// before joining.
            /// </summary>
            public List<FilePiece> pieceList;


            //Ctor:
            public File()
            {
            }
            //Ctor:
            public File(string fullPath, bool fullPathRequired, bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker, out bool success, bool calculateMd5 = false) :
                base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, calculateMd5)
            {

            }
            

            /// <summary>
            /// True only when name, extension and parent path are known, size is positive and the
            /// bytes are loaded; an empty file, or one without an extension, gives false.
            /// </summary>
            public bool readyForSplit()
            {
                return !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(path) && size != null && size > 0 && NORMETOArray.NotNullOrEmpty(data);
            }

            /// <summary>
            /// Clears this object's bytes and pieceList, then calls the same override on the zip,
            /// so the zip's bytes and pieces are dropped too.
            /// </summary>
            public override void clearData()
            {
                base.clearData();

                pieceList = null;
                if (zip != null)
                    zip.clearData();
            }
            

            /// <summary>
            /// Fills subList with the entries below this directory, recursing into every
            /// subdirectory and nesting each one's contents in its own subList. Entries are
            /// appended to whatever subList already holds.
            /// </summary>
            public bool initSubList(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                return getListForPath(fullPath, null, true, false, false, ref subList, ref errorTracker, bwWrap, false);
            }
            /// <summary>
            /// Lists the entries directly in path, appending a File for each to subFileList; path
            /// itself is not added, and a path that is a file adds nothing and returns true.
            /// searchPattern filters the top level; getSub recurses into subdirectories, searchSub
            /// carries the pattern into them, and putSubInMainList chooses between one flat list
            /// and a tree of subList entries. Each recursion finishes before its directory is
            /// appended, so in flat mode contents come before their folder.
            /// </summary>
            public static bool getListForPath(string path, string searchPattern, bool getSub, bool searchSub, bool putSubInMainList, ref List<File> subFileList, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap, bool calculateMd5 = false)
            {
                if (ThreadWrapper.cancelled(bwWrap))
                    return false;

                string errorStr = null;

                bool invalidNullOrEmptyParam = false;
                if (string.IsNullOrEmpty(path))
                {
                    invalidNullOrEmptyParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                if (invalidNullOrEmptyParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter missing or invalid, stopping";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }


                bool success = false;
                // The root is built with mustExist true, so a missing path is a Major tracker
                // entry and ends the listing with false.
                File file = new File(path, true, true, true, false, ref errorTracker, out success, calculateMd5);
                if (!success)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to init File from path (" + path + ")";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }

                // A path that is a file, or whose kind is unknown, ends the listing with nothing
                // added.
                if (file.isDirectory == null || !file.isDirectory.Value)
                    return true;

                string[] subPathArr = null;

                try
                {
                    // Without a pattern every file and folder is listed; with a pattern only the
                    // top directory is searched.
                    if (string.IsNullOrEmpty(searchPattern))
                        subPathArr = Directory.GetFileSystemEntries(path);
                    else
                        subPathArr = Directory.GetFileSystemEntries(path, searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";
                    if (e != null && !string.IsNullOrEmpty(e.Message))
                        errorStr += (":" + e.Message);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }

                // An empty directory leaves subFileList unchanged and returns true.
                if (!NORMETOArray.NotNullOrEmpty(subPathArr))
                    return true;

                foreach (var subPath in subPathArr)
                {
                    // Cancellation here returns true with the entries gathered so far.
                    if (ThreadWrapper.cancelled(bwWrap))
                        return true;

                    if (string.IsNullOrEmpty(subPath))
                        continue;

                    File subFile = null;
                    
                    // Any entry that cannot be read, for example one removed during listing,
                    // aborts the whole listing with false; entries already added stay in the list.
                    subFile = new File(subPath, true, true, true, false, ref errorTracker, out success, calculateMd5);
                    if (!success)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve sub file/folder info for subPath(" + subPath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }

                    
                    // Folders are recursed into only with getSub; otherwise they are added as
                    // entries without contents.
                    if ((subFile.isDirectory != null && subFile.isDirectory.Value) && getSub)
                    {
                        if (putSubInMainList)
                        {
                            // With searchSub false the recursion passes null, so a pattern such as
                            // *.txt limits only the top level and subfolders are listed in full.
                            if (!getListForPath(subPath, searchSub ? searchPattern : null, getSub, searchSub, putSubInMainList, ref subFileList, ref errorTracker, bwWrap, calculateMd5))
                                return false;
                        }
                        else
                        {
                            if (!getListForPath(subPath, searchSub ? searchPattern : null, getSub, searchSub, putSubInMainList, ref subFile.subList, ref errorTracker, bwWrap, calculateMd5))
                                return false;
                        }
                    }
                    
                    // The entry is appended after its contents have been gathered.
                    ValneVo.Add(ref subFileList, subFile);
                }

                return true;
            }

            /// <summary>
            /// Moves every entry of fileList into outputDirectoryPath, first checking all entries
            /// and the target folder so every problem is reported before anything moves. A file
            /// goes to outputDirectoryPath\name+extension through moveFile with a 600,000 ms wait;
            /// a directory gets a folder of the same name in the target, its contents are listed
            /// again with initSubList and moved recursively. Source folders stay in place, emptied
            /// of files. The first failure stops with false, and entries already moved stay moved.
            /// </summary>
            public static bool moveList(List<File> fileList, string outputDirectoryPath, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool invalidParam = false;
                string errorStr = null;

                //validate entries in fileList:
                if (ValneVo.NotNullOrEmpty(fileList))
                {
                    foreach (File fileCurrent in fileList)
                    {
                        bool success2 = true;

                        // A null isDirectory fails validation, which also keeps the later
                        // isDirectory.Value reads from throwing.
                        if (fileCurrent.isDirectory == null)
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.isDirectory from fileList is null";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                        else if (!fileCurrent.isDirectory.Value)
                        {
                            // Files need an extension because the target name is name plus
                            // extension; directories do not.
                            if (string.IsNullOrEmpty(fileCurrent.extension))
                            {
                                invalidParam = true;
                                success2 = false;
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(file).extension from fileList is null or empty";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            }
                        }
                        // Every entry needs a name, since it becomes the target file or folder
                        // name.
                        if (string.IsNullOrEmpty(fileCurrent.name))
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.name from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                        if (string.IsNullOrEmpty(fileCurrent.fullPath))
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.fullPath from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }

                        // Existence checks run only for entries that passed the field checks
                        // above.
                        if (success2)
                        {
                            if (fileCurrent.isDirectory.Value)
                            {
                                try
                                {
                                    if (!Directory.Exists(fileCurrent.fullPath))
                                    {
                                        invalidParam = true;
                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(directory) from fileList at fullPath(" + fileCurrent.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    invalidParam = true;
                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory at at RennoZa.File.fullPath(" + fileCurrent.fullPath + ") from fileList exists, Exception";
                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr += (":" + e.Message);
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (!System.IO.File.Exists(fileCurrent.fullPath))
                                    {
                                        invalidParam = true;
                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File from fileList at fullPath(" + fileCurrent.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    invalidParam = true;
                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at at RennoZa.File.fullPath(" + fileCurrent.fullPath + ") from fileList exists, Exception";
                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr += (":" + e.Message);
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                }
                            }
                        }
                    }
                }

                //validate outputDirectoryPath:
                if (string.IsNullOrEmpty(outputDirectoryPath))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: outputDirectoryPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(outputDirectoryPath))
                        {
                            invalidParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: directory at outputDirectoryPath does not exist";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                    }
                    catch (Exception e)
                    {
                        invalidParam = true;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory at outputDirectoryPath exists, Exception";
                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr += (":" + e.Message);
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    }
                }



                // All problems from the validation pass return false together, before anything on
                // disk changes.
                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }


                // A null or empty list passes once the output folder is valid, and nothing is
                // moved.
                if (!ValneVo.NotNullOrEmpty(fileList))
                    return true;

                foreach (File fileCurrent in fileList)
                {
                    // Existence is checked again just before use, since validation ran over the
                    // whole list earlier.
                    if (fileCurrent.isDirectory.Value)
                    {
                        try
                        {
                            if (!Directory.Exists(fileCurrent.fullPath))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(directory).fullPath(" + fileCurrent.fullPath + ") in fileList does not exist";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if RennoZa.File.fullPath(directory).fullPath(" + fileCurrent.fullPath + ") in fileList exists, Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        string subDirectoryPath = null;
                        try
                        {
                            // A directory keeps its name under the target, e.g. C:\in\d moved into
                            // C:\out gives C:\out\d.
                            subDirectoryPath = Path.Combine(outputDirectoryPath, fileCurrent.name);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create subDirectoryPath (" + outputDirectoryPath + " + " + fileCurrent.name + "), Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        bool dirExists = false;
                        try
                        {
                            dirExists = Directory.Exists(subDirectoryPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if subDirectoryPath(" + subDirectoryPath + ") exists, Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        if (!dirExists)
                        {
                            // The target subfolder is created with a 60,000 ms wait; an existing
                            // one is reused and filled.
                            if (!RennoZa.createDirectory(subDirectoryPath, true, 60000, ref errorTracker, bwWrap))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create subDirectoryPath(" + subDirectoryPath + ")";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                return false;
                            }
                        }

                        // initSubList reads the folder's current contents from disk and appends
                        // them to subList.
                        if (!fileCurrent.initSubList(ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to initSubList(...) for file/directory (" + fileCurrent.fullPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        // Recursion moves the folder's contents into the new folder, level by
                        // level.
                        if (!moveList(fileCurrent.subList, subDirectoryPath, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to move RennoZa.File.subList files/directories from fileList to subDirectoryPath(" + subDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }
                    }
                    else
                    {
                        string outputFilePath = null;
                        try
                        {
                            outputFilePath = Path.Combine(outputDirectoryPath, fileCurrent.name + fileCurrent.extension);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create outputFilePath(" + outputDirectoryPath + " + " + fileCurrent.name + "), Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        if (!RennoZa.moveFile(fileCurrent.fullPath, outputFilePath, true, 600000, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to move RennoZa.File.fullPath(" + fileCurrent.fullPath + ") to outputPathDirectory(" + outputDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Same structure and validation as moveList, but copies: files go through copyFile,
            /// which overwrites existing targets and waits up to 600,000 ms for the length to
            /// match, and source entries stay where they are. Directories are recreated under
            /// outputDirectoryPath by name and filled recursively.
            /// </summary>
            public static bool copyList(List<File> fileList, string outputDirectoryPath, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool invalidParam = false;
                string errorStr = null;

                //validate entries in fileList:
                if (ValneVo.NotNullOrEmpty(fileList))
                {
                    foreach (File fileCurrent in fileList)
                    {
                        bool success2 = true;

                        // A null isDirectory fails validation here too, which protects the
                        // isDirectory.Value reads in the copy loop.
                        if (fileCurrent.isDirectory == null)
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.isDirectory from fileList is null";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                        else if (!fileCurrent.isDirectory.Value)
                        {
                            if (string.IsNullOrEmpty(fileCurrent.extension))
                            {
                                invalidParam = true;
                                success2 = false;
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(file).extension from fileList is null or empty";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            }
                        }
                        if (string.IsNullOrEmpty(fileCurrent.name))
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.name from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                        if (string.IsNullOrEmpty(fileCurrent.fullPath))
                        {
                            invalidParam = true;
                            success2 = false;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File.fullPath from fileList is null or empty";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }

                        if (success2)
                        {
                            if (fileCurrent.isDirectory.Value)
                            {
                                try
                                {
                                    if (!Directory.Exists(fileCurrent.fullPath))
                                    {
                                        invalidParam = true;
                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(directory) from fileList at fullPath(" + fileCurrent.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    invalidParam = true;
                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory at at RennoZa.File.fullPath(" + fileCurrent.fullPath + ") from fileList exists, Exception";
                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr += (":" + e.Message);
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (!System.IO.File.Exists(fileCurrent.fullPath))
                                    {
                                        invalidParam = true;
                                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File from fileList at fullPath(" + fileCurrent.fullPath + ") from fileList does not exist";
                                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                    }
                                }
                                catch (Exception e)
                                {
                                    invalidParam = true;
                                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if file at at RennoZa.File.fullPath(" + fileCurrent.fullPath + ") from fileList exists, Exception";
                                    if (e != null && !string.IsNullOrEmpty(e.Message))
                                        errorStr += (":" + e.Message);
                                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                }
                            }
                        }
                    }
                }

                //validate outputDirectoryPath:
                if (string.IsNullOrEmpty(outputDirectoryPath))
                {
                    invalidParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: outputDirectoryPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(outputDirectoryPath))
                        {
                            invalidParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: directory at outputDirectoryPath does not exist";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                        }
                    }
                    catch (Exception e)
                    {
                        invalidParam = true;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if directory at outputDirectoryPath exists, Exception";
                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr += (":" + e.Message);
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    }
                }

                // Any validation problem returns false before the first copy.
                if (invalidParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }


                // A null or empty list with a valid target succeeds without copying.
                if (!ValneVo.NotNullOrEmpty(fileList))
                    return true;

                foreach (File fileCurrent in fileList)
                {
                    if (fileCurrent.isDirectory.Value)
                    {
                        try
                        {
                            if (!Directory.Exists(fileCurrent.fullPath))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: RennoZa.File(directory).fullPath(" + fileCurrent.fullPath + ") in fileList does not exist";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                return false;
                            }
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if RennoZa.File.fullPath(directory).fullPath(" + fileCurrent.fullPath + ") in fileList exists, Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        string subDirectoryPath = null;
                        try
                        {
                            // The copied folder keeps its name under the target folder.
                            subDirectoryPath = Path.Combine(outputDirectoryPath, fileCurrent.name);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create subDirectoryPath (" + outputDirectoryPath + " + " + fileCurrent.name + "), Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        bool dirExists = false;
                        try
                        {
                            dirExists = Directory.Exists(subDirectoryPath);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if subDirectoryPath(" + subDirectoryPath + ") exists, Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        if (!dirExists)
                        {
                            // New target folders get a 60,000 ms wait; an existing folder is
                            // reused.
                            if (!RennoZa.createDirectory(subDirectoryPath, true, 60000, ref errorTracker, bwWrap))
                            {
                                errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create subDirectoryPath(" + subDirectoryPath + ")";
                                NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                                NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                                return false;
                            }
                        }

                        if (!fileCurrent.initSubList(ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to initSubList(...) for file/directory (" + fileCurrent.fullPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        // Recursion copies the freshly listed contents into the new folder, so
                        // nested folders are recreated level by level.
                        if (!copyList(fileCurrent.subList, subDirectoryPath, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to copy RennoZa.File.subList files/directories from fileList to subDirectoryPath(" + subDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }
                    }
                    else
                    {
                        string outputFilePath = null;
                        try
                        {
                            outputFilePath = Path.Combine(outputDirectoryPath, fileCurrent.name + fileCurrent.extension);
                        }
                        catch (Exception e)
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to create outputFilePath(" + outputDirectoryPath + " + " + fileCurrent.name + "), Exception";
                            if (e != null && !string.IsNullOrEmpty(e.Message))
                                errorStr += (":" + e.Message);
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }

                        // copyFile overwrites, so copying into a folder that already holds the
                        // same names replaces those files.
                        if (!RennoZa.copyFile(fileCurrent.fullPath, outputFilePath, true, 600000, ref errorTracker, bwWrap))
                        {
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to copy RennoZa.File.fullPath(" + fileCurrent.fullPath + ") to outputPathDirectory(" + outputDirectoryPath + ")";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Removes this entry from disk through RennoZa.delete with no wait and no retries; a
            /// directory is removed with its whole tree, and an entry already gone counts as
            /// success.
            /// </summary>
            public bool delete(ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                bool missingParam = false;
                string errorStr = null;

                if (string.IsNullOrEmpty(fullPath))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: fullPath is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: param is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    return false;
                }

                return RennoZa.delete(fullPath, false, 0, ref errorTracker, bwWrap);
            }

            /// <summary>
            /// Tries every entry even after a failure and returns false if any failed; a null or
            /// empty list succeeds.
            /// </summary>
            public static bool deleteList(List<File> fileList, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap)
            {
                if (!ValneVo.NotNullOrEmpty(fileList))
                    return true;

                bool success = true;
                string errorStr = null;
                foreach (File fileCurrent in fileList)
                {
                    if (!fileCurrent.delete(ref errorTracker, bwWrap))
                    {
                        success = false;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to delete file";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.Red);
                    }
                }
                return success;
            }
        }

        /// <summary>
        /// One numbered slice of a File's bytes, stored in its own piece file; orderId gives its
        /// position from 0, and parentFile links back to the File or zip it was cut from.
        /// </summary>
        public class FilePiece : FileBase
        {
            /// <summary>
            /// The File or zip this piece belongs to; split passes bytesSource, getListForPath
            /// passes its parentFile argument.
            /// </summary>
            public File parentFile;
            /// <summary>
            /// Position of the piece, starting at 0; nullable, but the comparer and merge need it
            /// set.
            /// </summary>
            public long? orderId;
            

            [NonSerialized]
            [System.Xml.Serialization.XmlIgnore]
            private static IComparer<FilePiece> OrderIdComparer = null;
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
                        // Ascending by orderId; orderId.Value throws for a null orderId, so lists
                        // should pass verifyList first.
                        return a.orderId.Value.CompareTo(b.orderId.Value);
                    }
                }
            }
            public static IComparer<FilePiece> CompareOrderId()
            {
                if (OrderIdComparer == null)
                    OrderIdComparer = new ComparerClasses.CompareOrderId();
                return OrderIdComparer;
            }
            
            //Ctor:
            public FilePiece()
            {

            }

            /// <summary>
            /// orderId is set after the base constructor has already run refresh, so refresh never
            /// sees it.
            /// </summary>
            public FilePiece(File parentFile, string fullPath, long orderId, bool fullPathRequired, bool exists, bool mustExist, bool getData, ref NORMETOErrorTracker errorTracker, out bool success) :
                base(fullPath, fullPathRequired, exists, mustExist, getData, ref errorTracker, out success, false)
            {
                this.parentFile = parentFile;
                this.orderId = orderId;
            }


            /// <summary>
            /// Accepts a list only when its orderIds, taken in sorted order, run 0, 1, 2 and so on
            /// without gaps. {2, 0, 1} passes, {1, 2} fails because the first id is not 0, and {0,
            /// 2} fails because 2 does not follow 0. A null or empty list, or any null or negative
            /// id, also fails.
            /// </summary>
            public static bool verifyList(List<FilePiece> list, ref NORMETOErrorTracker errorTracker)
            {
                string errorStr = null;

                bool missingParam = false;
                if (!ValneVo.NotNullOrEmpty(list))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: list is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter is invalid and empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return false;
                }


                List<long> orderIdList = null;
                foreach (FilePiece filePiece in list)
                {
                    // A null or negative id fails immediately, before the sequence check.
                    if (filePiece.orderId == null || filePiece.orderId < 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: FilePiece->orderId is null or less than 0";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }

                    // Ids are gathered into a sorted list so the check below can walk them in
                    // order whatever order the pieces are stored in.
                    ValneVo.InsertIntoSortedList(ref orderIdList, filePiece.orderId.Value, NORMETOLong.CompareNormal());
                }

                long? orderIdLast = null;
                for (int i = 0; i < orderIdList.Count; i++)
                {
                    long orderIdCurrent = orderIdList[i];
                    // The first sorted id must be 0, and each later one exactly one more than the
                    // one before.
                    if (orderIdLast == null && orderIdCurrent != 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: first orderId is not 0";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }
                    else if (orderIdLast != null && orderIdCurrent != orderIdLast + 1)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: current orderId is not 1 more than the last";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return false;
                    }

                    orderIdLast = orderIdCurrent;
                }

                return true;
            }
            /// <summary>
            /// Finds the piece files of parentFile in path: each file directly in path matching
            /// searchPattern becomes a FilePiece whose orderId is parsed from the digits after the
            /// last fpDelimiter in its name. Pieces are kept sorted by orderId, stored in
            /// parentFile.pieceList and returned. An unreadable file, a missing delimiter, a
            /// non-numeric id or an id the sorted insert refuses returns null and leaves
            /// parentFile.pieceList null.
            /// </summary>
            public static List<FilePiece> getListForPath(string path, string searchPattern, string fpDelimiter, string extension, File parentFile, ref NORMETOErrorTracker errorTracker)
            {
                bool missingParam = false;
                string errorStr = null;

                if (string.IsNullOrEmpty(path))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                else
                {
                    try
                    {
                        if (!Directory.Exists(path))
                        {
                            missingParam = true;
                            errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: path does not exist";
                            NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                            NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        }
                    }
                    catch (Exception e)
                    {
                        missingParam = true;
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to check if path(" + path + ") exists, Exception";
                        if (e != null && !string.IsNullOrEmpty(e.Message))
                            errorStr += (":" + e.Message);
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    }
                }

                // searchPattern, fpDelimiter, extension and parentFile must all be given; each
                // missing one is reported before returning null.
                if (string.IsNullOrEmpty(searchPattern))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: searchPattern is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                if (string.IsNullOrEmpty(fpDelimiter))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: fpDelimiter is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                if (string.IsNullOrEmpty(extension))
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: extension is null or empty";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }
                if (parentFile == null)
                {
                    missingParam = true;
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parentFile is null";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                }

                if (missingParam)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: parameter is missing";
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return null;
                }


                // Cleared before the scan so a failure below leaves no earlier pieces attached.
                parentFile.pieceList = null;

                string[] subPathArr = null;

                try
                {
                    // Only files directly in path are searched, not subfolders.
                    subPathArr = System.IO.Directory.GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (Exception e)
                {
                    errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve file/folder subPath array from path(" + path + "), Exception";
                    if (e != null && !string.IsNullOrEmpty(e.Message))
                        errorStr += (":" + e.Message);
                    NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                    NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                    return null;
                }

                // No matching files returns null with no message, the same value used for
                // failures.
                if (!NORMETOArray.NotNullOrEmpty(subPathArr))
                    return null;

                List<FilePiece> pieceList = null;
                foreach (var subPath in subPathArr)
                {
                    if (string.IsNullOrEmpty(subPath))
                        continue;

                    bool success = false;
                    // Built with orderId 0 and mustExist true; the real id is parsed from the name
                    // next.
                    FilePiece filePiece = new FilePiece(parentFile, subPath, 0, true, true, true, false, ref errorTracker, out success);
                    if (!success)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to retrieve sub file info for subPath(" + subPath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return null;
                    }

                    // name has no extension, e.g. report_fp12 from report_fp12.cpmfp; with
                    // delimiter _fp, LastIndexOf gives 6, plus 3 is 9, and the remaining 12
                    // becomes the orderId. Using the last occurrence means a source name that
                    // itself contains the delimiter still parses.
                    int indexOrderIdStart = filePiece.name.LastIndexOf(fpDelimiter);
                    if (indexOrderIdStart < 0)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get indexOrderIdStart for filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return null;
                    }
                    indexOrderIdStart += fpDelimiter.Length;

                    string orderIdStr = null;
                    try
                    {
                        // The id text runs from just after the delimiter to the end of the name.
                        orderIdStr = filePiece.name.Substring(indexOrderIdStart, filePiece.name.Length - indexOrderIdStart);
                    }
                    catch (Exception e)
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to get orderIdStr from filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return null;
                    }

                    int orderId = 0;
                    // int.TryParse accepts surrounding white space and a leading sign; a negative
                    // result would later fail verifyList.
                    if (!int.TryParse(orderIdStr, out orderId))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: failed to parse FilePiece.orderId from filePiece.name(" + filePiece.name + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return null;
                    }
                    filePiece.orderId = (long)orderId;

                    // A false result from the sorted insert is reported as an orderId that was
                    // already added, and the whole scan returns null.
                    if (!ValneVo.InsertIntoSortedList(ref pieceList, filePiece, CompareOrderId()))
                    {
                        errorStr = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Error: FilePiece with orderId(" + orderId.ToString() + ") has already been added(" + subPath + ")";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorStr, true);
                        NORMETOLog.printToLog(errorStr, System.Drawing.Color.DarkRed);
                        return null;
                    }
                }
                
                // Assigned only after every file has been parsed, so parentFile gets either the
                // complete list or null.
                parentFile.pieceList = pieceList;

                return pieceList;
            }
        }

        #endregion

    }
}
