/*
 * Creates and extracts zip archives on disk with SharpZipLib. zip archives a whole folder tree
 * through FastZip, or a single file added as one entry through ZipFile, with
 * CustomStaticDataSource supplying that file's bytes. unzip extracts an archive into an existing
 * directory through FastZip. Both methods first check every parameter, record each problem in the
 * error tracker and the log, then add a summary entry and return false, so no archive work starts
 * unless all checks pass. Exceptions during the archive work are caught and reported the same way,
 * and true is returned only when none occurred.
 */
using System;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Drawing;
using normeto.opti.utilities;
namespace normeto.libs
{
    /// <summary>
    /// Only static helpers; the nested data source serves the single-file branch of zip.
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// Hands ZipFile a stream that is already in memory; ZipFile reads the entry's data from
        /// whatever GetSource returns, so SetStream must be called before the update is committed.
        /// </summary>
        public class CustomStaticDataSource : IStaticDataSource
        {
            // Store the Stream in a private field
            private Stream _stream;

            #region IStaticDataSource Members

            // Implement method from IStaticDataSource
            public Stream GetSource()
            {
                return _stream;
            }

            #endregion

            // Call this to store the Stream
            public void SetStream(Stream inputStream)
            {
                _stream = inputStream;
                // Rewinds so the entry is read from its first byte even if the stream was written
                // or read before; this needs a seekable stream.
                _stream.Position = 0;
            }
        }
        #region Public
        /// <summary>
        /// method to zip file/folder to zip file path
        /// </summary>
        /// <param name="sourcePath">full path of file/folder to be zipped</param>
        /// <param name="zipFilePath">zip file path</param>
        /// <param name="errorTracker">record any encountered errors</param>
        /// <returns>true IF successful, false IF NOT successful</returns>
        public static bool zip(string sourcePath, string zipFilePath, ref NORMETOErrorTracker errorTracker)
        {
            // Set by any failed check; the checks keep running, so every problem is reported in
            // one call, not just the first.
            bool missingParams = false;
            string errorString = null;
            // Chooses the branch below: a directory goes through FastZip, and any other existing
            // path is treated as a single file.
            bool isFolder = false;
            //check for missing parameters
            if (string.IsNullOrEmpty(sourcePath))
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: sourcePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
            }
            else
            {
                try
                {
                    // Directory.Exists is tried first, so a directory path never reaches the file
                    // check; an exception here counts as a failed check and is not rethrown.
                    isFolder = Directory.Exists(sourcePath);
                    if (!isFolder && !System.IO.File.Exists(sourcePath))
                    {
                        missingParams = true;
                        errorString = "AlmeRio.Zip.unzip():Error: file/directory at sourcePath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                        NORMETOLog.printToLog(errorString, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                {
                    missingParams = true;
                    errorString = "AlmeRio.Zip.unzip():Error: failed to check if sourcePath exists, Exception";
                    if ((ex != null) && (!string.IsNullOrEmpty(ex.Message)))
                        errorString += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                    NORMETOLog.printToLog(errorString, Color.DarkRed);
                }
            }
            // Only emptiness is checked for the output path; any problem writing there surfaces as
            // an exception in the archive step and ends in its catch.
            if (string.IsNullOrEmpty(zipFilePath))
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: zipFilePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
            }
            // Adds a summary entry after the specific ones, so any failed check leaves at least
            // two entries in the tracker.
            if (missingParams)
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: parameter is missing";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
                //return on missing parameter
                return false;
            }
            //proceed on parameters found
            try
            {
                if (isFolder)
                {
                    FastZip zip = new FastZip();
                    // Recursive, so subfolders are included; the null filter leaves file names
                    // unfiltered.
                    zip.CreateZip(zipFilePath, sourcePath, true, null);
                }
                else
                {
                    // ZipFile.Create makes the archive at zipFilePath; changes are staged between
                    // BeginUpdate and CommitUpdate, and the using block closes the archive
                    // afterwards.
                    using (ZipFile zipFile = ZipFile.Create(zipFilePath))
                    {
                        zipFile.BeginUpdate();
                        // The whole source file is read into memory first; the entry name is the
                        // bare file name, so no folder path is stored in the archive.
                        MemoryStream inMemoryCopy = new MemoryStream(System.IO.File.ReadAllBytes(sourcePath));
                        CustomStaticDataSource dataSource = new CustomStaticDataSource();
                        dataSource.SetStream(inMemoryCopy);
                        zipFile.Add(dataSource, Path.GetFileName(sourcePath));
                        zipFile.CommitUpdate(); 
                    }
                }
               
            }
            catch (Exception ex)
            {
                // Any exception from either branch is logged with both paths and the exception
                // message, and turned into a false return.
                errorString =
                    "AlmeRio.Zip.unzip():Error: failed to zip file(" + sourcePath
                    + ") to output path(" + zipFilePath + "), Exception";
                if ((ex != null) && (!string.IsNullOrEmpty(ex.Message)))
                    errorString += ":" + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
                return false;
            }
            //else
            return true;
        }

        /// <summary>
        /// method to unzip zip file to output directory
        /// </summary>
        /// <param name="zipFilePath">full path where zip file is</param>
        /// <param name="outputDirectoryPath">full path for output directory</param>
        /// <param name="errorTracker">record any encountered errors</param>
        /// <returns>true IF successful, false IF NOT successful</returns>
        public static bool unzip(string zipFilePath, string outputDirectoryPath, ref NORMETOErrorTracker errorTracker)
        {
            bool missingParams = false;
            string errorString = null;

            //check for missing parameters
            if (string.IsNullOrEmpty(zipFilePath))
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: zipFilePath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
            }
            else
            {
                try
                {
                    // An exception while checking the archive path is treated like a missing file
                    // and does not propagate.
                    if (!System.IO.File.Exists(zipFilePath))
                    {
                        missingParams = true;
                        errorString = "AlmeRio.Zip.unzip():Error: file at zipFilePath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                        NORMETOLog.printToLog(errorString, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                { 
                    missingParams = true;
                    errorString = "AlmeRio.Zip.unzip():Error: failed to check if zipFilePath exists, Exception";
                    if ((ex != null) && (!string.IsNullOrEmpty(ex.Message)))
                        errorString += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                    NORMETOLog.printToLog(errorString, Color.DarkRed);
                }
            }
            if (string.IsNullOrEmpty(outputDirectoryPath))
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: outputDirectoryPath is null or empty";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
            }
            else
            {
                try
                {
                    // The output directory must already exist; unzip checks for it and does not
                    // create it.
                    if (!Directory.Exists(outputDirectoryPath))
                    {
                        missingParams = true;
                        errorString = "AlmeRio.Zip.unzip():Error: directory at outputDirectoryPath does not exist";
                        NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                        NORMETOLog.printToLog(errorString, Color.DarkRed);
                    }
                }
                catch (Exception ex)
                { 
                    missingParams = true;
                    errorString = "AlmeRio.Zip.unzip():Error: failed to check if outputDirectoryPath exists, Exception";
                    if ((ex != null) && (!string.IsNullOrEmpty(ex.Message)))
                        errorString += ":" + ex.Message;
                    NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                    NORMETOLog.printToLog(errorString, Color.DarkRed);
                }
            }
            // As in zip, the summary entry follows the specific ones and ends the call before any
            // extraction.
            if (missingParams)
            {
                missingParams = true;
                errorString = "AlmeRio.Zip.unzip():Error: parameter is missing";
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
                //return on missing parameter
                return false;
            }
            //proceed on parameters found
            try
            {
                FastZip zip = new FastZip();
                // Directory entries that hold no files are still created as folders in the output.
                zip.CreateEmptyDirectories = true;
                // The empty file filter selects every entry in the archive.
                zip.ExtractZip(zipFilePath, outputDirectoryPath, "");
            }
            catch (Exception ex)
            {
                // Extraction errors are reported with both paths and the exception message, then
                // returned as false.
                errorString =
                    "AlmeRio.Zip.unzip():Error: failed to unzip zip file(" + zipFilePath
                    + ") to output directory(" + outputDirectoryPath + "), Exception";
                if ((ex != null) && (!string.IsNullOrEmpty(ex.Message)))
                    errorString += ":" + ex.Message;
                NORMETOErrorTracker.addStr(ref errorTracker, errorString, true);
                NORMETOLog.printToLog(errorString, Color.DarkRed);
                return false;
            }
            //else
            return true;
        }
        #endregion Public
    }
}
