using System;
using System.Text;
using System.Diagnostics;

using normeto.libs.DatabaseCorrection;
using normeto.opti.utilities;

namespace normeto.libs.Twain
{
    /// <summary>
    /// Provides access to TWAIN-interface scanners.
    /// Uses RALNEDORTwain.exe or RALNEDORTwain2.exe to access scanner libraries.
    /// </summary>
    public class TwainHandler
    {
        #region Variables

        // stored reference to the event to be returned when the specified operation is complete.
        private EventHandler eh;
        // stored arguments to be passed to a second command execution.
        private string secondArgs;

        #endregion
        #region Initializers

        public TwainHandler()
        {

        }

        #endregion
        #region Methods and Functions

        /// <summary>
        /// Opens the TWAIN datasource selection window.
        /// </summary>
        /// <param name="completeEh">A delegate to be fired when the selection has been complete or encountered an error.</param>
        public void select(EventHandler completeEh)
        {
            // A null callback is rejected because completion is reported only through the stored
            // delegate.
            if (completeEh == null)
                throw new Exception();

            // Stored before the helper starts. Output arrives asynchronously and goes to whatever
            // delegate is stored at that moment, so a later select or scan replaces the callback
            // for any run still in progress.
            eh = completeEh;
            runCommand(Task.Select,
                       null,
                       null);
        }

        /// <summary>
        /// Initiates a scan with the provided settings.
        /// Will run the selection process in addition to the scan if 'selectScan' is set to true.
        /// </summary>
        /// <param name="imageType">Image type to convert scan to.</param>
        /// <param name="filePath">Filepath of the resulting image.</param>
        /// <param name="scanCompleteEh">A delegate to be fired when the scan has been completed or encountered an error.</param>
        /// <param name="selectScan">True to first run datasource selection; false otherwise.</param>
        /// <param name="showDialog">True to show scan dialog; false to bypass scan dialog.</param>
        public void scan(ImageType imageType, string filePath, EventHandler scanCompleteEh, bool selectScan = false, bool showDialog = true)
        {
            // Both a target path and a callback are required. An empty path throws before any
            // process is started.
            if (String.IsNullOrEmpty(filePath) || scanCompleteEh == null)
                throw new Exception();

            eh = scanCompleteEh;
            runCommand(selectScan ? Task.SelectAndScan : Task.Scan,
                       imageType,
                       filePath,
                       showDialog);
        }


        /// <summary>
        /// Builds the helper command line for the task. For SelectAndScan the scan arguments are
        /// only kept in secondArgs and the selection runs first; OutputHandler starts the scan when
        /// the selection reports completion. A failure to start is shown as a warning, not thrown.
        /// </summary>
        private void runCommand(Task task, ImageType? imageType, string filePath, bool showDialog = true)
        {
            try
            {
                // Cleared on every call so a scan queued by an earlier SelectAndScan is not run
                // after a later command.
                secondArgs = null;
                StringBuilder arguments = new StringBuilder();
                if (task.Equals(Task.Scan) || task.Equals(Task.SelectAndScan))
                {
                    arguments.Append("/scan");
                    // imageType always has a value on the scan paths; Select passes null and never
                    // reaches here. Example: /scan /imageType PNG /filePath "C:\a b.png"
                    // /showDialog 1
                    arguments.Append(" /imageType ").Append(imageType.Value.ToString());
                    // Quoted so a path containing spaces stays one argument.
                    arguments.Append(" /filePath ").Append("\"").Append(filePath).Append("\"");
                    arguments.Append(" /showDialog ").Append(showDialog ? "1" : "0");

                    if (task.Equals(Task.SelectAndScan))
                        secondArgs = arguments.ToString();
                    else
                        runCommand(arguments.ToString());
                }

                // For SelectAndScan this runs after secondArgs is set, so the scan is queued
                // before the selection can finish.
                if (task.Equals(Task.Select) || task.Equals(Task.SelectAndScan))
                {
                    runCommand("/select");
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowBox("Twain Scanner - Warning",
                        "Unable to start Process. Make sure that Crystal is running as an Administrator and verify the allowed Security Permissions to the GarteLix folder." + VelteRix.NORMETO_System_Exception.printMessage(ex, false), true);
            }
        }

        /// <summary>
        /// Starts one helper process without waiting for it; results come back line by line on its
        /// redirected standard output. The ini setting picks which of the two helper executables
        /// runs.
        /// </summary>
        private void runCommand(string args)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.Scanner_Twain2))
                    process.StartInfo.FileName = "RALNEDORTwain2.exe";
                else
                    process.StartInfo.FileName = "RALNEDORTwain.exe";

                process.StartInfo.Arguments = args;
                // Redirecting standard output and error requires UseShellExecute to be false.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);
                process.ErrorDataReceived += new DataReceivedEventHandler(OutputHandlerError);
                Logger.Write("scanning ... " + process.StartInfo.FileName + " " + args);
                process.Start();
                // Asynchronous reads can only begin after Start. The handlers then run on
                // thread-pool threads, not the UI thread.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                CustomMessageBox.ShowBox("Twain Scanner - Warning",
                        "Unable to start Process. Make sure that Crystal is running as an Administrator and verify the allowed Security Permissions to the GarteLix folder." + VelteRix.NORMETO_System_Exception.printMessage(e, false), true);
            }
        }

        void OutputHandlerError(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Do Nothing.
        }

        void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Every line is logged, including the null data that arrives when the stream closes.
            Logger.Write("scanning recv... " + (outLine == null ? "not found" : outLine.Data));

            // Only lines that contain a TwainOutput element are acted on; any other helper output
            // is just logged.
            if (!(outLine != null && !string.IsNullOrEmpty(outLine.Data)) || !outLine.Data.Contains("<TwainOutput>"))
                return;

            TwainOutput output = null;
            try
            {
                int idx = outLine.Data.IndexOf("<TwainOutput>");
                int idx2 = outLine.Data.IndexOf("</TwainOutput>");
                // 14 is the length of "</TwainOutput>", so the closing tag is included. Example:
                // idx 5 and idx2 40 give 49 characters, indexes 5 through 53.
                string xml = outLine.Data.Substring(idx, idx2 - idx + 14);
                // A fragment that cannot be deserialized leaves output null, and the line is
                // ignored.
                output = NORMETOAdmin.Deserialize<TwainOutput>(xml, true);
            }
            catch (Exception)
            {

            }

            if (output == null)
                return;
   

            // An error shows a box only when it has a title or body. The completion delegate is
            // not called for errors.
            if (output.PurposeProp.Equals(TwainOutput.Purpose.Error))
            {
                if (!String.IsNullOrEmpty(output.MessageBody) || !String.IsNullOrEmpty(output.MessageTitle))
                    CustomMessageBox.ShowBox(output.MessageTitle, output.MessageBody, true);
            }
            else if (output.PurposeProp.Equals(TwainOutput.Purpose.SelectComplete) || output.PurposeProp.Equals(TwainOutput.Purpose.ScanComplete))
            {
                // After the selection step of SelectAndScan, the queued scan starts and the
                // caller's delegate waits for the scan's own completion line. secondArgs is
                // cleared first so the scan runs once.
                if (secondArgs != null)
                {
                    string args = secondArgs;
                    secondArgs = null;
                    runCommand(args);
                }
                else if (eh != null)
                    eh(output, null);
            }
        }

        #endregion
        #region Types

        /// <summary>
        /// Tasks to initiate through the TWAIN helper process.
        /// </summary>
        private enum Task
        {
            /// <summary>
            /// Select only picks the source; SelectAndScan runs the pick and then the scan as two
            /// separate helper runs.
            /// </summary>
            Select,
            Scan,
            SelectAndScan
        }

        /// <summary>
        /// Usable file types for scans.
        /// </summary>
        public enum ImageType
        {
            /// <summary>
            /// The member name is sent to the helper as text through ToString, so renaming a member
            /// changes the argument.
            /// </summary>
            PNG,
            JPEG,
            PDF
        }
    }

    #endregion
}
