/*
 * Thin wrappers over SharpZipLib that pack a file or a whole directory into a zip, and extract a
 * zip into an existing directory. Each one first checks its arguments and records every problem in
 * the caller's error tracker and the log. If any check fails, it adds a closing "parameter is
 * missing" entry and returns false without touching an archive. Failures during the zip work
 * itself are caught, reported the same way, and also return false, so callers test the result and
 * read errorTracker for the reasons.
 */
using normeto.opti.utilities;

using ICSharpCode.SharpZipLib.Zip;

using System;
using System.Drawing;

namespace normeto.libs
{
    public class Zip
    {
        /// <summary>
        /// Prefix placed before every message that either method records.
        /// </summary>
        private const string STR_PREFIX = "NORMETO_Zip.Zip.unzip()";

        /// <summary>
        /// Returns true once the archive has been written; sourcePath decides the mode, so a
        /// directory is zipped with its subdirectories and a file becomes a single entry.
        /// </summary>
        public static bool zip(string sourcePath/*either a directory or a file*/, string zipFilePath, ref NORMETOErrorTracker errorTracker)
        {
            bool errorExists = false;
            string strTemp = null;

            Boolean isDirectory = false;

            // Every check runs before the method returns, so one call reports a missing source and
            // a missing zipFilePath together.
            if (string.IsNullOrEmpty(sourcePath))
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: sourcePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
            }
            else
            {
                try
                {
                    // isDirectory is kept for the packing step below; a path that is neither a
                    // directory nor a file is an error.
                    isDirectory = System.IO.Directory.Exists(sourcePath);
                    if (!isDirectory && !System.IO.File.Exists(sourcePath))
                    {
                        errorExists = true;
                        strTemp = STR_PREFIX + ":Error: file/directory at sourcePath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                        NORMETOLog.printToLog(strTemp, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                {
                    errorExists = true;
                    strTemp = STR_PREFIX + ":Error: failed to check if sourcePath exists, Exception";
                    if (ex != null && !string.IsNullOrEmpty(ex.Message)) strTemp += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                    NORMETOLog.printToLog(strTemp, Color.DarkRed);
                }
            }

            if (string.IsNullOrEmpty(zipFilePath))
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: zipFilePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
            }
            // Any earlier error adds one more summary message before the method gives up.
            if (errorExists)
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: parameter is missing";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
                return false;
            }

            try
            {
                if (isDirectory)
                {
                    FastZip fastZip = new FastZip();
                    // recurse is true, so subdirectories are included, and the null file filter
                    // takes every file.
                    fastZip.CreateZip(zipFilePath, sourcePath, true, null);
                }
                else
                {
                    using (ZipFile zip = ZipFile.Create(zipFilePath))
                    {
                        // The file is added between BeginUpdate and CommitUpdate, and the archive
                        // is written at CommitUpdate.
                        zip.BeginUpdate();
                        zip.Add(sourcePath);
                        zip.CommitUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message names both paths so the log shows which operation failed.
                strTemp = STR_PREFIX + ":Error: failed to zip file(" + sourcePath + ") to output path(" + zipFilePath + "), Exception";
                if (ex != null && !string.IsNullOrEmpty(ex.Message)) strTemp += ":" + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Extracts into a directory that must already exist, since the checks below reject a
        /// missing outputDirectoryPath instead of creating it.
        /// </summary>
        public static bool unzip(string zipFilePath, string outputDirectoryPath, ref NORMETOErrorTracker errorTracker)
        {
            bool errorExists = false;
            string strTemp = null;
            if (string.IsNullOrEmpty(zipFilePath))
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: zipFilePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
            }
            else
            {
                try
                {
                    if (!System.IO.File.Exists(zipFilePath))
                    {
                        errorExists = true;
                        strTemp = STR_PREFIX + ":Error: file at zipFilePath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                        NORMETOLog.printToLog(strTemp, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                {
                    errorExists = true;
                    strTemp = STR_PREFIX + ":Error: failed to check if zipFilePath exists, Exception";
                    if (ex != null && !string.IsNullOrEmpty(ex.Message)) strTemp += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                    NORMETOLog.printToLog(strTemp, Color.DarkRed);
                }
            }
            if (string.IsNullOrEmpty(outputDirectoryPath))
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: outputDirectoryPath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
            }
            else
            {
                try
                {
                    if (!System.IO.Directory.Exists(outputDirectoryPath))
                    {
                        errorExists = true;
                        strTemp = STR_PREFIX + ":Error: directory at outputDirectoryPath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                        NORMETOLog.printToLog(strTemp, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                {
                    errorExists = true;
                    strTemp = STR_PREFIX + ":Error: failed to check if outputDirectoryPath exists, Exception";
                    if (ex != null && !string.IsNullOrEmpty(ex.Message)) strTemp += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                    NORMETOLog.printToLog(strTemp, Color.DarkRed);
                }
            }

            if (errorExists)
            {
                errorExists = true;
                strTemp = STR_PREFIX + ":Error: parameter is missing";
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
                return false;
            }
            try
            {
                FastZip fastZip = new FastZip();
                // Keeps directory entries that hold no files, so the extracted tree matches the
                // archive.
                fastZip.CreateEmptyDirectories = true;
                // An empty file filter extracts every entry in the archive.
                fastZip.ExtractZip(zipFilePath, outputDirectoryPath, "");
            }
            catch (Exception ex)
            {
                strTemp = STR_PREFIX + ":Error: failed to unzip zip file(" + zipFilePath + ") to output directory(" + outputDirectoryPath + "), Exception";
                if (ex != null && !string.IsNullOrEmpty(ex.Message)) strTemp += ":" + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, strTemp, true);
                NORMETOLog.printToLog(strTemp, Color.DarkRed);
                return false;
            }
            return true;
        }
    }
}
