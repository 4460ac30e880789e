/*
 * Checks whether the registered .odt handler points at swriter.exe, and hands a mail-merge job to
 * a separate helper process instead of driving the document in-process. sendToWord_mailMerge
 * validates its inputs, serializes them into a uniquely named binary argument file in the
 * application base directory, and starts NORMETOWord_x86.exe with that file name. The helper's
 * standard output and error lines go to sendToWord_mailMerge_outputHandler, which parses a
 * SendToWord_Output, kills the helper, deletes the argument file and shows any reported failure.
 * The launch and the handler share the argument-file path and the error tracker through instance
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using unoidl.com.sun.star.lang;
using unoidl.com.sun.star.text;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.word {
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class ExportToOpenOffice : System.Windows.Forms.Form {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Error accumulator shared by the launch and the output handler, so messages from both end
        /// up in one tracker.
        /// </summary>
        private NORMETOErrorTracker errorTracker;
        /// <summary>
        /// UNO text document, released through XComponent.dispose when the form is disposed.
        /// </summary>
        private XTextDocument oDoc;
        /// <summary>
        /// Set on each launch and read by the output handler to delete the argument file, so a
        /// second launch before the first handler runs replaces the path the first handler deletes.
        /// </summary>
        private string sendToWordArgFilePath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ExportToOpenOffice() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            Application.Run(new ExportToOpenOffice());
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(88, 96);
            this.button1.Name = "button1";
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(24, 160);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(248, 80);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "textBox1";
            // 
            // ExportToOpenOffice
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Name = "ExportToOpenOffice";
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                // The cast is needed because dispose lives on XComponent, and the field is nulled
                // so a repeated Dispose call does not release the document twice.
                if (oDoc != null) ((XComponent)oDoc).dispose();
                oDoc = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Follows the registry chain HKCR\.odt default value to a ProgID, then reads that ProgID's
        /// Shell\Open\Command default; for example a default value of "X" leads to
        /// HKCR\X\Shell\Open\Command. Any missing key or value returns false, and a command string
        /// without "swriter.exe" also returns false.
        /// </summary>
        public static bool isOpenofficeInstalled() {
            RegistryKey odtKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".odt");
            if (odtKey == null) return false;

            object odtValue = odtKey.GetValue("");
            if (odtValue == null) return false;

            RegistryKey value = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(odtValue.ToString());
            if (value == null) return false;

            RegistryKey commandKey = value.OpenSubKey("Shell\\Open\\Command");
            if (commandKey == null) return false;

            object executable = commandKey.GetValue("");
            if (executable == null || !executable.ToString().Contains("swriter.exe")) return false;

            return true;
        }

        /// <summary>
        /// Because the tracker is passed by ref, a null argument is replaced by a new tracker that
        /// is written back to the caller's variable, so the caller and this form hold the same
        /// instance.
        /// </summary>
        public void sendToWord_mailMerge(string filename, string[] cols, string[][] values, string tempPath, ref NORMETOErrorTracker errorTracker) {
            if (errorTracker == null) {
                errorTracker = new NORMETOErrorTracker();
                this.errorTracker = errorTracker;
            }
            else this.errorTracker = errorTracker;
            sendToWord_mailMerge(filename, cols, values, tempPath);
        }
        /// <summary>
        /// Every parameter is checked before returning, so each missing one gets its own log line
        /// and tracker entry, followed by a summary shown in a single message box.
        /// </summary>
        public void sendToWord_mailMerge(string filename, string[] cols, string[][] values, string tempPath) {
            StringBuilder errMsg = null;
            bool error = false;

            if (string.IsNullOrEmpty(filename)) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                error = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string>(cols)) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                error = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string[]>(values)) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                error = true;
            }
            if (string.IsNullOrEmpty(tempPath)) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                error = true;
            }
            // The error flag gathers all the checks, which lets one box report every missing
            // parameter at once instead of only the first.
            if (error) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }
            try {
                // The name is the base name, "_", the Guid's 32 hex digits with the hyphens
                // removed, and the extension, so separate exports never share an argument file.
                string sendToWordArgBaseFileNameGuid = SendToWord_Arg.sendToWordArgBaseFileName + "_" + System.Guid.NewGuid().ToString().Replace("-", string.Empty) + SendToWord_Arg.sendToWordArgBaseFileExtension;
                // The full path is kept in the field so the output handler can delete the file
                // after the helper answers.
                sendToWordArgFilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sendToWordArgBaseFileNameGuid);

                SendToWord_Arg arg = new SendToWord_Arg(SendToWord_Arg.Program.OpenOffice, filename, tempPath, cols, values);
                try {
                    // If writing fails, the method returns before any process is started, so no
                    // handler will run for this call.
                    BasicUtilities.WriteToBinaryFile<SendToWord_Arg>(sendToWordArgFilePath, arg);
                }
                catch (Exception ex) {
                    errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to write argument data to file" + NORMETO_System_Exception.printMessage(ex, false));
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                    return;
                }

                StringBuilder sb = new StringBuilder();
                // Only the bare file name, not the full path, is passed, and it is quoted so that
                // spaces survive, for example /argFileName "base_<guid>.ext".
                sb.Append("/argFileName ").Append("\"").Append(sendToWordArgBaseFileNameGuid).Append("\"");
                Process proc = new Process();
                proc.StartInfo.FileName = "NORMETOWord_x86.exe";
                proc.StartInfo.Arguments = sb.ToString();
                // Shell execution must be off for standard output and standard error to be
                // redirected.
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                // Both streams use the same handler, so an error-stream line is parsed exactly
                // like an output line.
                proc.OutputDataReceived += new DataReceivedEventHandler(sendToWord_mailMerge_outputHandler);
                proc.ErrorDataReceived += new DataReceivedEventHandler(sendToWord_mailMerge_outputHandler);
                proc.Start();
                // Asynchronous reads must start after Start; the method then returns without
                // waiting, and the events are raised on a thread other than the caller's.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
            }
            catch (Exception ex) {
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(ex, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
            }
        }
        private void sendToWord_mailMerge_outputHandler(object sender, DataReceivedEventArgs outLine) {
            // A null Data value marks the end of a stream, and empty lines carry nothing to parse,
            // so both are ignored.
            if (string.IsNullOrEmpty(outLine.Data)) return;

            StringBuilder errMsg = null;
            SendToWord_Output output = null;
            try {
                // Each non-empty line must be a whole serialized SendToWord_Output; a line that
                // fails to parse deletes the argument file and reports the error, but the helper
                // is not killed on that path.
                output = normeto.opti.utilities.Utilities.Deserialize<SendToWord_Output>(outLine.Data, true);
            }
            catch (Exception ex) {
                RennoZa.delete(sendToWordArgFilePath);
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output" + NORMETO_System_Exception.printMessage(ex, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }
            if (output == null) {
                RennoZa.delete(sendToWordArgFilePath);
                errMsg = new StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            Process p = null;
            // The sender is the helper Process that raised the event, and it is stopped after the
            // first line that parses to a result.
            if (sender != null && sender is Process) p = (Process)sender;
            NORMETO_System_Diagnostics_Process.kill(p, true);

            // The argument file is deleted once a result has been read, whether or not the result
            // reports success.
            RennoZa.delete(sendToWordArgFilePath);
            // On failure the title falls back to "Error", the helper's message body is added to
            // the tracker, and the tracker's whole accumulated text is shown, which may include
            // earlier messages; a successful result shows nothing.
            if (!output.Success) {
                string messageTitle = "Error";
                if (!string.IsNullOrEmpty(output.MessageTitle)) messageTitle = output.MessageTitle;
                if (!string.IsNullOrEmpty(output.MessageBody)) NORMETOErrorTracker.addStr(ref errorTracker, output.MessageBody, true);
                errMsg = new StringBuilder();
                if (errorTracker != null && !string.IsNullOrEmpty(errorTracker.ErrorMsg)) errMsg.Append(errorTracker.ErrorMsg);
                CustomMessageBox.ShowBox(messageTitle, errMsg.ToString(), true);
            }
        }
    }
}
