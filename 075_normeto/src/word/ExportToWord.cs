/*
 * Exports application data to Word in four ways: a form-letter template with merge fields, a
 * document rebuilt from a form's text boxes, list views and rich text boxes, a letter merge into
 * an existing document, and an e-mail merge. Each public entry point validates its arguments and
 * then drives Word through COM in process. If that throws, it closes Word and calls its
 * out-of-process twin, which serializes the arguments to a file, launches a helper executable and
 * reacts to the one-line result the helper prints. The COM objects and the argument file path live
 * in fields shared across these steps, so exports are meant to run one at a time.
 */
namespace normeto.word
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using normeto.opti.utilities;
    
    /// <summary>
    /// Form hosting the export routines. Each public export first drives Word in process and, on
    /// any exception, falls back to a method ending in 2. That method writes its arguments to a
    /// binary file and hands the work to NORMETOWord_x86.exe, and the letter merge fallback can go
    /// on to OpenOffice.
    /// </summary>
    public class ExportToWord : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Collects error text for the whole form and is passed by ref to
        /// NORMETOErrorTracker.addStr. Its ErrorMsg is what every error box shows, so an entry
        /// added in one step, such as the logged in-process Word failure, sits on the same instance
        /// that a later output handler reads.
        /// </summary>
        private NORMETOErrorTracker errorTracker;
        /// <summary>
        /// Word COM objects for the in-process attempt that is currently running. Each export sets
        /// the ones it needs and its finally block sets them back to null, so they are valid only
        /// inside one call. InsertLines and addField depend on them being set.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application wrdApp;
        private Microsoft.Office.Interop.Word._Document wrdDoc;
        private Microsoft.Office.Interop.Word.Selection wrdSelection;
        private Microsoft.Office.Interop.Word.MailMerge wrdMailMerge;
        private Microsoft.Office.Interop.Word.MailMergeFields wrdMergeFields;
        /// <summary>
        /// Arguments of the last sendToWord_mailMerge call, stored after validation passes.
        /// sendToWord_mailMerge2_OutputHandler reads them when it hands the merge to
        /// ExportToOpenOffice. sendToWord_mailMerge2 does not set them.
        /// </summary>
        private string filename;
        private string[] cols;
        private string[][] values;
        private string tempPath;
        /// <summary>
        /// Full path of the argument file written by the most recent out-of-process launch. Every
        /// output handler deletes whatever path this field holds when the helper reports. Each
        /// launch overwrites it, so launches must not overlap if each handler is to delete its own
        /// file.
        /// </summary>
        private string sendToWordArgFilePath = null;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only builds the designer layout; Word is not started until an export method is called.
		/// </summary>
		public ExportToWord()
		{

			InitializeComponent();
		}
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{

			// Application here is the Windows Forms class, because the Word Application type is
			// written fully qualified wherever this file uses it. The STAThread attribute above
			// gives the single-threaded apartment that Windows Forms and Word's COM objects both
			// expect.
			Application.Run(new ExportToWord());
		}
		/// <summary>
		/// Designer-style layout: it suspends layout, places one button and one multiline text box
		/// in a 292 by 266 client area, then resumes without forcing an immediate layout pass.
		/// </summary>
		private void InitializeComponent()
		{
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
            // ExportToWord
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Name = "ExportToWord";
            this.Text = "Form1";
            this.ResumeLayout(false);

		}
		/// <summary>
		/// The component container is released only when disposing is true, meaning Dispose() was
		/// called rather than the finalizer. base.Dispose runs in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// Builds a new visible Word document laid out as a form letter: a centered header, one
        /// labelled merge field per column, body text, a closing and a hyperlink. It then attaches
        /// a CSV written from cols and data at filename as the merge data source. On success Word
        /// is left open for the user. On any exception Word is closed unsaved and
        /// sendToWord_generateTemplate2 is tried with the same arguments.
        /// </summary>
        public void sendToWord_generateTemplate(string[] cols, string[][] data, string filename)
        {
            StringBuilder errMsg = null;
            // Set by any failed check. The checks do not return early, so null cols and an empty
            // filename each log their own entry before the single summary and error box below.
            bool parameterError = false;

            // Check all parameters
            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(data))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: data parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            // If parameters are bad, display error and return
            if (parameterError)
            {
                // One summary line is added after the specific ones, then the box shows the
                // tracker's combined text and the method returns before Word is touched.
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }
            
            // wordException and exc carry the failure out of the try, so the fallback runs after
            // the finally has cleared the COM fields rather than from inside the catch.
            bool wordException = false;
            Exception exc = null;
            try
            {
                // Merge field names use underscores in place of spaces, so "Zip Code" becomes
                // "Zip_Code". The labels typed in the letter keep the unchanged column text, and
                // cols itself is not modified here.
                string[] names = new string[cols.Length];
                for (int i = 0; i < cols.Length; i++)
                    names[i] = cols[i].Replace(' ', '_');
                // Creating the Application starts a Word instance over COM. This is the step that
                // throws when Word cannot be started, which sends control to the catch and then to
                // the fallback.
                wrdApp = new Microsoft.Office.Interop.Word.Application();
                // Word is made visible at once, so the user watches the document being built and
                // it stays on screen after this method returns.
                wrdApp.Visible = true;
                // Documents.Add with four Missing arguments takes Word's defaults for template,
                // new-template flag, document type and visibility.
                wrdDoc = wrdApp.Documents.Add(ref ExportToWord.oMissing, ref ExportToWord.oMissing, ref ExportToWord.oMissing, ref ExportToWord.oMissing);
                wrdDoc.Select();
                // All typing below goes through this one Selection, so text and fields appear in
                // the document in the order the calls are made.
                wrdSelection = wrdApp.Selection;
                wrdMailMerge = wrdDoc.MailMerge;
                // The merge data CSV is written at the very path given as filename, replacing any
                // file already there. The same path is attached as the data source at the end of
                // the try.
                ExportToWord.CreateMailMergeDataFile(cols, data, filename);
                String str = "Sample Practice Suite\r\nSample Vendor, Inc.";
                wrdSelection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                wrdSelection.TypeText(str);
                // Four empty paragraphs separate the centered header from the field block.
                // Alignment is switched back to left before the fields, so only the header is
                // centered.
                InsertLines(4);
                wrdSelection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
                wrdMergeFields = wrdMailMerge.Fields;
                // Each column becomes one line: a tabbed label built from the unchanged column
                // text, followed by a merge field under the underscored name. addField does the
                // tab padding.
                for (int i = 0; i < cols.Length; i++)
                {
                    addField(wrdSelection, wrdMergeFields, cols[i], names[i]);
                }
                str = "We are doing our yearly inventory of our Patients.  Please review your information and let us know of any updates to the current information.";
                wrdSelection.TypeText(str);
                this.InsertLines(2);
                str = "Thank you for keeping us up to date,\r\n\t\tSample Practice Suite\r\n\t\t";
                wrdSelection.TypeText(str);
                // The hyperlink is inserted at the collapsed selection after the closing text,
                // with every optional Hyperlinks.Add argument left at Word's default.
                object findText = @"http://www.samplevendor.example";
                object range = wrdSelection.Range;
                this.wrdSelection.Hyperlinks.Add(range, ref findText, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                // The data source is attached only after all fields are in place. The document
                // stays open as a main merge document, and no merge is executed here.
                wrdMailMerge.OpenDataSource(filename,
                                        ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                        ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                        ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            }
            catch (Exception e)
            {
                // The inner try swallows failures from Close and Quit because Word may already be
                // unusable at this point. Closing without saving keeps a half-built document from
                // lingering while the fallback starts a separate process.
                wordException = true;
                exc = e;

                try
                {
                    if (wrdDoc != null)
                        wrdDoc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    if (wrdApp != null)
                        wrdApp.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // This runs on success and on failure alike. After success Word keeps running for
                // the user; clearing the fields only drops this form's references, so the next
                // export starts from null.
                this.wrdSelection = null;
                this.wrdMailMerge = null;
                this.wrdMergeFields = null;
                this.wrdDoc = null;
                this.wrdApp = null;
            }

            if (wordException)
            {
                // There is no need to show an error messagebox
                // for Word initialization exceptions as method
                // sendToWord_generateTemplate2 is going to try  
                // to build the document to Word again using 
                // sendToWord_generateTemplate2
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(exc, false));
                // The in-process failure is logged even though no box is shown, so it is on record
                // if the fallback later succeeds without any message.
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), false);

                // Try alternate method
                sendToWord_generateTemplate2(cols, data, filename);
            }
        }
        /// <summary>
        /// Out-of-process version of the template export. It repeats the same checks, packs cols,
        /// data and filename into a SendToWord_Arg tagged for Word, writes it to a uniquely named
        /// binary file in the application base directory, and starts the helper with that file's
        /// name. It returns as soon as the helper starts.
        /// sendToWord_generateTemplate2_OutputHandler handles the result later and also deletes the
        /// file.
        /// </summary>
        public void sendToWord_generateTemplate2(string[] cols, string[][] data, string filename)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            // The checks are repeated because this method is public and can be called directly,
            // not only after the in-process attempt fails.
            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(data))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: data parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }
            
            try
            {
                // Create the argument filename
                string fileNameToSaveArgData = SendToWord_Arg.sendToWordArgBaseFileName + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + SendToWord_Arg.sendToWordArgBaseFileExtension;
                // For a GUID such as 1b4e28ba-2fa1-11d2-883f-0016d3cca427, the name is the base
                // name, an underscore, the 32 hex digits 1b4e28ba2fa111d2883f0016d3cca427, then
                // the extension. The full path goes into the shared field so the handler can
                // delete it.
                sendToWordArgFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileNameToSaveArgData);
                // Packs the same three inputs the in-process path used. The other launchers build
                // SendToWord_Arg through other constructor overloads, each with its own inputs.
                SendToWord_Arg SendToWord_ArgCollection = new SendToWord_Arg(SendToWord_Arg.Program.Word, filename, cols, data);
                // Save the serialized argument data as binary to file
                try
                {
                    // Write data to file
                    VelteRix.BasicUtilities.WriteToBinaryFile(sendToWordArgFilePath, SendToWord_ArgCollection);
                }
                catch (Exception ex2)
                {
                    // Build the error msg
                    errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to write argument data to file" + VelteRix.NORMETO_System_Exception.printMessage(ex2, false));

                    // Log error
                    NORMETOLog.printToLog(errMsg.ToString());
                    // Returning here means no helper is started and no handler will run for this
                    // attempt, so nothing later deletes the path held in sendToWordArgFilePath.
                    NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);

                    // Show error message to user
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                    // Bail out
                    return;
                }

                // Create arguments string as single string
                StringBuilder args2Normeto = new StringBuilder();
                // Produces /argFileName "name". The quotes keep a name that contains spaces
                // together as one argument. Only the bare file name is passed, not the full path
                // written above.
                args2Normeto.Append("/argFileName ").Append("\"").Append(fileNameToSaveArgData).Append("\"");

                // Create the process
                Process process = new Process();

                // Create the process start information
                ProcessStartInfo processStartInfo = process.StartInfo;
                // The executable is named without a directory, so it is found by the normal
                // process search rather than through an explicit path under BaseDirectory.
                processStartInfo.FileName = "NORMETOWord_x86.exe";
                processStartInfo.Arguments = args2Normeto.ToString();
                // UseShellExecute must be false for standard output and standard error to be
                // redirected. Both redirected streams are read asynchronously by the same handler.
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;

                // Create the event handler to receive process output
                process.OutputDataReceived += new DataReceivedEventHandler(this.sendToWord_generateTemplate2_OutputHandler);
                // Handlers are attached before Start so no early line is lost. Because both
                // streams share one handler, a line printed to standard error is also treated as a
                // serialized result.
                process.ErrorDataReceived += new DataReceivedEventHandler(this.sendToWord_generateTemplate2_OutputHandler);

                // Start the process
                process.Start();

                // Begin reading process standard output stream
                process.BeginOutputReadLine();
                // BeginOutputReadLine and BeginErrorReadLine are valid only after Start. From here
                // on, lines arrive on background threads, and this method returns without waiting
                // for the helper to exit.
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                // Catches failures to start the helper, such as the executable not being found,
                // and shows them together with any text already in the tracker.
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
            }
        }

        /// <summary>
        /// Handles output (standard output and standard error from a spawned process - e.g. ExecutableName.exe)
        /// </summary>
        /// <param name="sender">Process object</param>
        /// <param name="outLine">Process output</param>
        private void sendToWord_generateTemplate2_OutputHandler(Object sender, DataReceivedEventArgs outLine)
        {
            // Is the entire output buffer as a single string - return if its an empty string
            if (String.IsNullOrEmpty(outLine.Data))
            {
                // DataReceived also fires with null Data when a stream closes, so this return
                // covers end of output on both standard output and standard error.
                return;
            }

            // Each non-empty line is deserialized on its own as one complete SendToWord_Output, so
            // the helper's result has to arrive on a single line.
            StringBuilder errMsg = null;

            // Deserialize data returned by the spawned process
            SendToWord_Output output = null;
            try
            {
                output = Utilities.Deserialize<SendToWord_Output>(outLine.Data, true);
            }
            catch (Exception e)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                // On an unreadable line the argument file is deleted but the child is not killed,
                // so any later line from the same process still reaches this handler.
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output" + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                // Bail - there is no viable output to print
                return;
            }

            // Verify that an object is returned
            if (output == null)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                // Print error msg
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                // Bail - there is no viable output to print
                return;
            }

            // Okay, now that we have an output object, let's kill the spawned process
            Process childProcess = null;
            // sender is the Process that raised the event. A null or non-Process sender leaves
            // childProcess null, and that null is still passed to kill.
            if (sender != null && sender is Process)
                childProcess = (Process)sender;
            // The helper is stopped as soon as one valid result has been parsed, and only after
            // that is the argument file removed.
            VelteRix.NORMETO_System_Diagnostics_Process.kill(childProcess, true);

            // Delete temp files
            RennoZa.delete(sendToWordArgFilePath);

            // If there was an exception, show it.
            if (!output.Success)
            {
                // The title falls back to "Error" when the helper sends none. The body is added to
                // the shared tracker, so the box also shows entries added earlier, such as the
                // logged in-process failure.
                string title = "Error";
                if (!String.IsNullOrEmpty(output.MessageTitle))
                    title = output.MessageTitle;
                if (!String.IsNullOrEmpty(output.MessageBody))
                    NORMETOErrorTracker.addStr(ref errorTracker, output.MessageBody, true);

                errMsg = new StringBuilder();
                if (errorTracker != null && !String.IsNullOrEmpty(errorTracker.ErrorMsg))
                    errMsg.Append(errorTracker.ErrorMsg);
                // A COMException type name from the helper means Word could not be driven there
                // either, so an explanatory line is put in front of the tracker text. A successful
                // result shows nothing at all.
                if (output.ExceptionType != null && output.ExceptionType.Equals("System.Runtime.InteropServices.COMException"))
                    errMsg.Insert(0, "It doesn't appear that Microsoft Office is installed, which is required for this action.\r\n\r\n");

                CustomMessageBox.ShowBox(title, errMsg.ToString(), true);
            }
        }

        /// <summary>
        /// Rebuilds a form's content in a new visible Word document. It starts with an optional
        /// centered picture from filename, then exports each TextBox, ListView and RichTextBox
        /// among the control's direct children in Controls order. Other control types are skipped.
        /// Only _form is required. On any Word failure it closes Word unsaved and calls
        /// sendToWord_Build2.
        /// </summary>
        public void sendToWord_Build(System.Windows.Forms.Control _form, string filename)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            if (_form == null)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: form parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            bool wordException = false;
            Exception exc = null;

            try
            {
                wrdApp = new Microsoft.Office.Interop.Word.Application();
                wrdApp.Visible = true;
                wrdDoc = wrdApp.Documents.Add(ref ExportToWord.oMissing, ref ExportToWord.oMissing, ref ExportToWord.oMissing, ref ExportToWord.oMissing);
                wrdDoc.Select();
                wrdSelection = wrdApp.Selection;

                // filename is optional here. An empty value skips the picture, and any error while
                // inserting it is swallowed so the form text still exports.
                if (!string.IsNullOrEmpty(filename))
                {
                    try
                    {
                        wrdSelection.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        // AddPicture with LinkToFile false and SaveWithDocument true embeds a copy
                        // of the image at the selection rather than linking to the file.
                        wrdApp.Selection.InlineShapes.AddPicture(filename, ref oFalse, ref oTrue, ref oMissing);
                        wrdApp.Selection.TypeParagraph();
                        wrdApp.Selection.TypeParagraph();
                    }
                    catch (Exception) { }
                }

                // Only direct children are visited. A TextBox inside a Panel or GroupBox is not
                // exported, because Controls is not searched recursively.
                for (int i = 0; i < _form.Controls.Count; i++)
                {
                    if (_form.Controls[i] is TextBox)
                    {
                        // Copies underline, bold, font name and size from the control's Font and
                        // forces black text; italic is not copied. For example, a 12pt bold box
                        // yields bold, non-underlined, 12pt black text in the same font family.
                        System.Drawing.Font f = _form.Controls[i].Font;
                        if (f.Underline) wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineSingle;
                        else wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
                        if (f.Bold) wrdSelection.Font.Bold = 1;
                        else wrdSelection.Font.Bold = 0;
                        wrdSelection.Font.Name = f.Name;
                        wrdSelection.Font.Color = Microsoft.Office.Interop.Word.WdColor.wdColorBlack;
                        wrdSelection.Font.Size = f.Size;
                        // Left and Center map directly to Word alignments. Right, and any other
                        // value, falls through to right alignment.
                        HorizontalAlignment align = ((TextBox)_form.Controls[i]).TextAlign;
                        if (align.Equals(HorizontalAlignment.Center)) wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                        else if (align.Equals(HorizontalAlignment.Left)) wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
                        else wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphRight;
                        // The whole Text is typed in one call, so the entire box takes the single
                        // formatting set just above.
                        wrdSelection.TypeText(_form.Controls[i].Text);

                        // Two paragraph marks after each text box leave one blank line before the
                        // next exported control.
                        wrdApp.Selection.TypeParagraph();
                        wrdApp.Selection.TypeParagraph();
                    }
                    else if (_form.Controls[i] is ListView)
                    {
                        // Only checked items are exported, each on its own paragraph. Font name
                        // and colour are not set here, so they carry over from whatever control
                        // was exported before.
                        System.Drawing.Font f = _form.Controls[i].Font;
                        if (f.Underline) wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineSingle;
                        else wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
                        if (f.Bold) wrdSelection.Font.Bold = 1;
                        else wrdSelection.Font.Bold = 0;
                        wrdSelection.Font.Size = f.Size;
                        ListView l = (ListView)_form.Controls[i];
                        // With no checked items, only the two spacing paragraphs below are typed.
                        for (int j = 0; j < l.CheckedItems.Count; j++)
                        {
                            wrdSelection.TypeText(l.CheckedItems[j].Text);
                            wrdApp.Selection.TypeParagraph();
                        }

                        wrdApp.Selection.TypeParagraph();
                        wrdApp.Selection.TypeParagraph();
                    }
                    else if (_form.Controls[i] is RichTextBox)
                    {
                        RichTextBox r = (RichTextBox)_form.Controls[i];
                        // The rich text is walked one character at a time, selecting each
                        // character in the control to read its SelectionFont. As a side effect
                        // this moves the control's own selection.
                        char[] text = r.Text.ToCharArray();
                        System.Drawing.Font prevFont = null;
                        for (int x = 0; x < text.Length; x++)
                        {
                            r.Select(x, 1);
                            System.Drawing.Font f = r.SelectionFont;
                            // Formatting is sent to Word only when the font differs from the
                            // previous character's, so a run of same-font text costs one set of
                            // property calls. Colour and alignment are read only at those change
                            // points as well.
                            if (prevFont == null || !prevFont.Equals(f))
                            {
                                if (f.Underline) wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineSingle;
                                else wrdSelection.Font.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
                                if (f.Bold) wrdSelection.Font.Bold = 1;
                                else wrdSelection.Font.Bold = 0;
                                wrdSelection.Font.Size = f.Size;
                                wrdSelection.Font.Name = f.Name;
                                int b = r.SelectionColor.B;
                                int g = r.SelectionColor.G;
                                int r2 = r.SelectionColor.R;
                                // Word takes colour as one integer with blue in the high byte.
                                // Pure red (R=255, G=0, B=0) gives 255; pure blue gives 255 *
                                // 65536 = 16711680; grey (128,128,128) gives 8388608 + 32768 + 128
                                // = 8421504.
                                wrdSelection.Font.Color = (Microsoft.Office.Interop.Word.WdColor)(b * 65536 + g * 256 + r2);
                                HorizontalAlignment align = r.SelectionAlignment;
                                if (align.Equals(HorizontalAlignment.Center)) wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                                else if (align.Equals(HorizontalAlignment.Left)) wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
                                else wrdSelection.Paragraphs.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphRight;
                            }
                            prevFont = f;
                            string c = (text[x].ToString() ?? "");
                            // Typing one character per call keeps each character under the Word
                            // formatting last set for it.
                            wrdSelection.TypeText(c);
                        }
                        // Two paragraph marks separate the rich text block from the next control.
                        wrdApp.Selection.TypeParagraph();
                        wrdApp.Selection.TypeParagraph();
                    }
                }
            }
            catch (Exception e)
            {
                // As in the template export, Word is closed and quit unsaved with any errors
                // ignored. The fallback is called only after the finally below has cleared the
                // fields.
                wordException = true;
                exc = e;

                try
                {
                    if (wrdDoc != null)
                        wrdDoc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    if (wrdApp != null)
                        wrdApp.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // This export does not assign wrdMailMerge or wrdMergeFields, so only the three
                // fields it set are cleared.
                this.wrdSelection = null;
                this.wrdDoc = null;
                this.wrdApp = null;
            }

            if (wordException)
            {
                // There is no need to show an error messagebox
                // for Word initialization exceptions as method
                // sendToWord_Build2 is going to try to build the 
                // document to Word again using the alternate method
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(exc, false));
                // Logged and tracked only. The fallback builds the whole document again from
                // _form, so nothing typed before the failure is reused.
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), false);

                // Try alternate method
                sendToWord_Build2(_form, filename);
            }
        }

        /// <summary>
        /// Out-of-process form export. The control itself and the picture path are placed in a
        /// SendToWord_Arg for Word and written to a binary file for the helper. The launch and
        /// clean-up follow the same steps as sendToWord_generateTemplate2, and results are handled
        /// by sendToWord_Build2_OutputHandler.
        /// </summary>
        public void sendToWord_Build2(System.Windows.Forms.Control _form, string filename)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            if (_form == null)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: form parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            try
            {
                // Create the argument filename
                string fileNameToSaveArgData = SendToWord_Arg.sendToWordArgBaseFileName + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + SendToWord_Arg.sendToWordArgBaseFileExtension;
                sendToWordArgFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileNameToSaveArgData);
                // The control object itself goes into the argument that WriteToBinaryFile writes
                // out. If writing fails, the catch below shows the error and no helper starts.
                SendToWord_Arg SendToWord_ArgCollection = new SendToWord_Arg(SendToWord_Arg.Program.Word, filename, _form);
                // Save the serialized argument data as binary to file
                try
                {
                    // Write data to file
                    VelteRix.BasicUtilities.WriteToBinaryFile(sendToWordArgFilePath, SendToWord_ArgCollection);
                }
                catch (Exception ex2)
                {
                    // Build the error msg
                    errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to write argument data to file" + VelteRix.NORMETO_System_Exception.printMessage(ex2, false));

                    // Log error
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);

                    // Show error message to user
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                    // Bail out
                    return;
                }

                // Create arguments string as single string
                StringBuilder args2Normeto = new StringBuilder();
                // Same argument form as the other launchers: the quoted bare file name after
                // /argFileName.
                args2Normeto.Append("/argFileName ").Append("\"").Append(fileNameToSaveArgData).Append("\"");

                // Create the process
                Process process = new Process();

                // Create the process start information
                ProcessStartInfo processStartInfo = process.StartInfo;
                processStartInfo.FileName = "NORMETOWord_x86.exe";
                processStartInfo.Arguments = args2Normeto.ToString();
                // Shell execution is switched off again so that both output streams can be
                // redirected.
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;

                // Create the event handler to receive process output
                process.OutputDataReceived += new DataReceivedEventHandler(this.sendToWord_Build2_OutputHandler);
                process.ErrorDataReceived += new DataReceivedEventHandler(this.sendToWord_Build2_OutputHandler);

                // Start the process
                process.Start();

                // Begin reading process standard output stream
                process.BeginOutputReadLine();
                // The method returns right after the readers start. Failures found by the helper
                // surface later in the handler, not here.
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
            }
        }

        /// <summary>
        /// Handles output (standard output and standard error from a spawned process - e.g. ExecutableName.exe)
        /// </summary>
        /// <param name="sender">Process object</param>
        /// <param name="outLine">Process output</param>
        private void sendToWord_Build2_OutputHandler(Object sender, DataReceivedEventArgs outLine)
        {
            // Is the entire output buffer as a single string - return if its an empty string
            if (String.IsNullOrEmpty(outLine.Data))
            {
                // As in the template handler, null or empty lines, including the end-of-stream
                // signal, are ignored.
                return;
            }

            StringBuilder errMsg = null;

            // Deserialize data returned by the spawned process
            SendToWord_Output output = null;
            try
            {
                output = Utilities.Deserialize<SendToWord_Output>(outLine.Data, true);
            }
            catch (Exception e)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);
                
                // The argument file is removed here even though the helper has not been killed and
                // may still print more lines.
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output" + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                // Bail - there is no viable output to print
                return;
            }

            // Verify that an object is returned
            if (output == null)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                // Print error msg
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                // Bail - there is no viable output to print
                return;
            }

            // Okay, now that we have an output object, let's kill the spawned process
            Process childProcess = null;
            if (sender != null && sender is Process)
                childProcess = (Process)sender;
            // The helper is killed only after a valid result has been parsed; the argument file
            // this launch wrote is deleted next.
            VelteRix.NORMETO_System_Diagnostics_Process.kill(childProcess, true);

            // Delete temp files
            RennoZa.delete(sendToWordArgFilePath);

            // If there was an exception, show it.
            if (!output.Success)
            {
                string title = "Error";
                if (!String.IsNullOrEmpty(output.MessageTitle))
                    title = output.MessageTitle;
                if (!String.IsNullOrEmpty(output.MessageBody))
                    NORMETOErrorTracker.addStr(ref errorTracker, output.MessageBody, true);

                errMsg = new StringBuilder();
                if (errorTracker != null && !String.IsNullOrEmpty(errorTracker.ErrorMsg))
                    errMsg.Append(errorTracker.ErrorMsg);
                // Unlike the letter-merge handler, there is no further exporter here. A COM
                // failure in the helper ends with the explanatory message.
                if (output.ExceptionType != null && output.ExceptionType.Equals("System.Runtime.InteropServices.COMException"))
                    errMsg.Insert(0, "It doesn't appear that Microsoft Office is installed, which is required for this action.\r\n\r\n");

                CustomMessageBox.ShowBox(title, errMsg.ToString(), true);
            }
        }

        /// <summary>
        /// Runs a letter merge on an existing Word document. It opens filename visibly and
        /// editable, writes cols and values to DataSrc.csv under tempPath, attaches that file,
        /// executes the merge, and closes the main document unsaved, leaving Word running with
        /// whatever the merge produced. Column names are rewritten in place to use underscores
        /// first. On any Word failure it quits Word and calls sendToWord_mailMerge2.
        /// </summary>
        public void sendToWord_mailMerge(string filename, string[] cols, string[][] values, string tempPath)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            // Here filename names an existing main document rather than a file to create, and
            // tempPath is the folder for the data file. All four inputs are required.
            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(values))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(tempPath))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            this.filename = filename;
            this.cols = cols;
            this.values = values;
            this.tempPath = tempPath;
            bool wordException = false;
            Exception exc = null;
            try
            {
                // Rewrites the caller's own array, so {"First Name", "City"} becomes
                // {"First_Name", "City"}. The CSV header therefore uses the underscore form the
                // template export gives its merge fields, and the fallback below receives the
                // rewritten names too.
                for (int i = 0; i < cols.Length; i++)
                    cols[i] = cols[i].Replace(' ', '_');
                wrdApp = new Microsoft.Office.Interop.Word.Application();
                wrdApp.Visible = true;
                object fileNameObj = filename;
                // Open's positional arguments set ReadOnly and AddToRecentFiles to false and
                // Visible, the twelfth, to true. All other arguments take Word's defaults.
                this.wrdDoc = this.wrdApp.Documents.Open(ref fileNameObj, ref oMissing, ref oFalse, ref oFalse, ref oMissing
                                                         , ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing
                                                         , ref oMissing, ref oTrue, ref oMissing, ref oMissing, ref oMissing
                                                         , ref oMissing);
                wrdDoc.Select();
                wrdMailMerge = wrdDoc.MailMerge;
                // Builds the data path with a forward slash, so tempPath C:\Temp gives
                // C:\Temp/DataSrc.csv, a mixed separator that Windows accepts. The file name is
                // fixed, so every merge replaces the previous data file in that folder.
                String name = tempPath + "/DataSrc.csv";
                ExportToWord.CreateMailMergeDataFile(cols, values, name);
                wrdMailMerge.OpenDataSource(name,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                // Execute is passed false for Pause. Destination is not set here, so the
                // document's own merge setting decides where the merged output goes.
                wrdMailMerge.Execute(ref oFalse);
                // Marking the main document saved and closing it with SaveChanges false keeps the
                // data-source attachment made above out of the user's file.
                wrdDoc.Saved = true;
                wrdDoc.Close(ref oFalse, ref oMissing, ref oMissing);
            }
            catch (Exception e)
            {
                // Any failure, including an unreadable main document or Word not starting, quits
                // Word unsaved and defers to the out-of-process path once the finally has run.
                wordException = true;
                exc = e;

                try
                {
                    if (wrdDoc != null)
                        wrdDoc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    if (wrdApp != null)
                        wrdApp.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                this.wrdMailMerge = null;
                this.wrdDoc = null;
                this.wrdApp = null;
            }

            if (wordException)
            {
                // There is no need to show an error messagebox
                // for Word initialization exceptions as method
                // sendToWord_mailMerge2 is going to try to build the 
                // document to Word again using the alternate method
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(exc, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), false);

                // Try alternate method
                sendToWord_mailMerge2(filename, cols, values, tempPath);
            }
        }

        /// <summary>
        /// Out-of-process letter merge. It validates the four inputs again, writes them into a
        /// Word-tagged SendToWord_Arg file, and starts the helper. Its handler is the only one with
        /// a further fallback: when the helper reports a COMException and
        /// ExportToOpenOffice.isOpenofficeInstalled returns true, the merge is repeated through
        /// ExportToOpenOffice.
        /// </summary>
        public void sendToWord_mailMerge2(string filename, string[] cols, string[][] values, string tempPath)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(values))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(tempPath))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            try
            {
                // Create the argument filename
                string fileNameToSaveArgData = SendToWord_Arg.sendToWordArgBaseFileName + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + SendToWord_Arg.sendToWordArgBaseFileExtension;
                sendToWordArgFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileNameToSaveArgData);
                // The constructor takes filename, tempPath, cols, values, which differs from this
                // method's own parameter order.
                SendToWord_Arg SendToWord_ArgCollection = new SendToWord_Arg(SendToWord_Arg.Program.Word, filename, tempPath, cols, values);
                // Save the serialized argument data as binary to file
                try
                {
                    // Write data to file
                    VelteRix.BasicUtilities.WriteToBinaryFile(sendToWordArgFilePath, SendToWord_ArgCollection);
                }
                catch (Exception ex2)
                {
                    // Build the error msg
                    errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to write argument data to file" + VelteRix.NORMETO_System_Exception.printMessage(ex2, false));

                    // Log error
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);

                    // Show error message to user
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                    // Bail out
                    return;
                }

                // Create arguments string as single string
                StringBuilder args2Normeto = new StringBuilder();
                args2Normeto.Append("/argFileName ").Append("\"").Append(fileNameToSaveArgData).Append("\"");

                // Create the process
                Process process = new Process();

                // Create the process start information
                ProcessStartInfo processStartInfo = process.StartInfo;
                processStartInfo.FileName = "NORMETOWord_x86.exe";
                processStartInfo.Arguments = args2Normeto.ToString();
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;

                // Create the event handler to receive process output
                process.OutputDataReceived += new DataReceivedEventHandler(this.sendToWord_mailMerge2_OutputHandler);
                process.ErrorDataReceived += new DataReceivedEventHandler(this.sendToWord_mailMerge2_OutputHandler);

                // Start the process
                process.Start();

                // Begin reading process standard output stream
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
            }
        }
        
        /// <summary>
        /// Handles output (standard output and standard error from a spawned process - e.g. ExecutableName.exe)
        /// </summary>
        /// <param name="sender">Process object</param>
        /// <param name="outLine">Process output</param>
        private void sendToWord_mailMerge2_OutputHandler(Object sender, DataReceivedEventArgs outLine)
        {
            // Is the entire output buffer as a single string - return if its an empty string
            if (String.IsNullOrEmpty(outLine.Data))
            {
                return;
            }

            StringBuilder errMsg = null;

            // Deserialize data returned by the spawned process
            SendToWord_Output output = null;
            try
            {
                // Parsing, killing the helper and deleting the argument file match the other
                // handlers; only the failure branch below differs.
                output = Utilities.Deserialize<SendToWord_Output>(outLine.Data, true);
            }
            catch (Exception e)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);
                
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output" + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                // Bail - there is no viable output to print
                return;
            }

            // Verify that an object is returned
            if (output == null)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                // Print error msg
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                // Bail - there is no viable output to print
                return;
            }

            // Okay, now that we have an output object, let's kill the spawned process
            Process childProcess = null;
            if (sender != null && sender is Process)
                childProcess = (Process)sender;
            VelteRix.NORMETO_System_Diagnostics_Process.kill(childProcess, true);

            // Delete temp files
            RennoZa.delete(sendToWordArgFilePath);

            // If there was an exception, show it.
            if (!output.Success)
            {
                string title = "Error";
                if (!String.IsNullOrEmpty(output.MessageTitle))
                    title = output.MessageTitle;
                if (!String.IsNullOrEmpty(output.MessageBody))
                    NORMETOErrorTracker.addStr(ref errorTracker, output.MessageBody, true);

                errMsg = new StringBuilder();
                if (errorTracker != null && !String.IsNullOrEmpty(errorTracker.ErrorMsg))
                    errMsg.Append(errorTracker.ErrorMsg);
                // A COMException from the helper means Word failed there too. The message box is
                // then shown only when the alternative exporter is not installed; otherwise the
                // merge is handed to it with no message.
                if (output.ExceptionType != null && output.ExceptionType.Equals("System.Runtime.InteropServices.COMException"))
                {
                    // Try to create document using Open Office
                    if (!ExportToOpenOffice.isOpenofficeInstalled())
                    {
                        errMsg.Insert(0, "It doesn't appear that Microsoft Office or OpenOffice is installed. If you plan on using MS Office, please make sure it's installed. If you plan on using OpenOffice, make sure it's installed, and that the default program to open ODT (.odt) files is Open Office.\r\n\r\n");
                        CustomMessageBox.ShowBox(title, errMsg.ToString(), true);
                    }
                    else
                    {
                        // filename, cols, values and tempPath here are the fields stored by
                        // sendToWord_mailMerge, not the arguments given to sendToWord_mailMerge2.
                        // Calling the fallback directly therefore leaves them at their last stored
                        // values, or null. This call also runs on the thread that raised the
                        // output event.
                        ExportToOpenOffice exportToOpenOffice = new ExportToOpenOffice();
                        exportToOpenOffice.sendToWord_mailMerge(filename, cols, values, tempPath);
                    }
                }
                else
                {
                    // Any other failure shows the helper's title and the accumulated tracker text
                    // without an added explanation.
                    CustomMessageBox.ShowBox(title, errMsg.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Sends a merge by e-mail. It opens filename as the main document, writes cols and values
        /// to DataSrc.csv under tempPath, and switches the merge to an e-mail main document.
        /// Messages go to the addresses in the column named Email, with the subject "A Message From
        /// " plus company. Unlike the letter merge, column names are not rewritten. On failure Word
        /// is quit unsaved and sendToWord_emailMerge2 is called.
        /// </summary>
        public void sendToWord_emailMerge(string filename, string[] cols, string[][] values, string tempPath, string company)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(values))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(tempPath))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            // company is required because it forms the subject line, so an empty value is refused
            // here instead of being sent as a bare "A Message From ".
            if (string.IsNullOrEmpty(company))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: company parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            bool wordException = false;
            Exception exc = null;
            try
            {
                wrdApp = new Microsoft.Office.Interop.Word.Application();
                wrdApp.Visible = true;
                object fileNameObj = filename;
                this.wrdDoc = this.wrdApp.Documents.Open(ref fileNameObj, ref oMissing, ref oFalse, ref oFalse, ref oMissing
                                                         , ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing
                                                         , ref oMissing, ref oTrue, ref oMissing, ref oMissing, ref oMissing
                                                         , ref oMissing);

                wrdDoc.Select();
                wrdMailMerge = wrdDoc.MailMerge;
                // Uses the same fixed DataSrc.csv location as the letter merge, so both exports
                // write one shared file per tempPath.
                String name = tempPath + "/DataSrc.csv";
                ExportToWord.CreateMailMergeDataFile(cols, values, name);
                wrdMailMerge.OpenDataSource(name,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                // The e-mail settings are applied after the data source is attached.
                // MailAddressFieldName must name a CSV header, so cols has to contain "Email"
                // spelled exactly that way.
                wrdMailMerge.MainDocumentType = Microsoft.Office.Interop.Word.WdMailMergeMainDocType.wdEMail;
                wrdMailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToEmail;
                wrdMailMerge.MailAddressFieldName = "Email";
                // For example, company "ABC" gives the subject "A Message From ABC".
                wrdMailMerge.MailSubject = "A Message From " + company;
                wrdMailMerge.Execute(ref oFalse);
                // As with the letter merge, the main document is closed without saving the
                // attached source or the e-mail settings into it.
                wrdDoc.Saved = true;
                wrdDoc.Close(ref oFalse, ref oMissing, ref oMissing);
            }
            catch (Exception e)
            {
                wordException = true;
                exc = e;

                try
                {
                    if (wrdDoc != null)
                        wrdDoc.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    if (wrdApp != null)
                        wrdApp.Quit(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                this.wrdMailMerge = null;
                this.wrdDoc = null;
                this.wrdApp = null;
            }

            if (wordException)
            {
                // There is no need to show an error messagebox
                // for Word initialization exceptions as method
                // sendToWord_emailMerge2 is going to try to build the 
                // document to Word again using the alternate method
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(exc, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), false);

                // Try alternate method
                sendToWord_emailMerge2(filename, cols, values, tempPath, company);
            }
        }

        /// <summary>
        /// Private out-of-process e-mail merge, reached from sendToWord_emailMerge's failure path.
        /// It writes filename, tempPath, cols, values and company into an argument tagged
        /// Program.OpenOffice, whereas the other launchers tag Program.Word, and then starts the
        /// same helper as the others.
        /// </summary>
        private void sendToWord_emailMerge2(string filename, string[] cols, string[][] values, string tempPath, string company)
        {
            StringBuilder errMsg = null;
            bool parameterError = false;

            if (string.IsNullOrEmpty(filename))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(cols))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (!NORMETOArray.NotNullOrEmpty(values))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(tempPath))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (string.IsNullOrEmpty(company))
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: company parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                parameterError = true;
            }

            if (parameterError)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                return;
            }

            try
            {
                // Create the argument filename
                string fileNameToSaveArgData = SendToWord_Arg.sendToWordArgBaseFileName + "_" + Guid.NewGuid().ToString().Replace("-", string.Empty) + SendToWord_Arg.sendToWordArgBaseFileExtension;
                sendToWordArgFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileNameToSaveArgData);
                // The program tag and the extra company argument are what set this argument apart
                // from the one built in sendToWord_mailMerge2.
                SendToWord_Arg SendToWord_ArgCollection = new SendToWord_Arg(SendToWord_Arg.Program.OpenOffice, filename, tempPath, cols, values, company);
                
                // Save the serialized argument data as binary to file
                try
                {
                    // Write data to file
                    VelteRix.BasicUtilities.WriteToBinaryFile(sendToWordArgFilePath, SendToWord_ArgCollection);
                }
                catch (Exception ex2)
                {
                    // Build the error msg
                    errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to write argument data to file" + VelteRix.NORMETO_System_Exception.printMessage(ex2, false));

                    // Log error
                    NORMETOLog.printToLog(errMsg.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);

                    // Show error message to user
                    CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                    // Bail out
                    return;
                }

                // Create arguments string as single string
                StringBuilder args2Normeto = new StringBuilder();
                args2Normeto.Append("/argFileName ").Append("\"").Append(fileNameToSaveArgData).Append("\"");

                // Create the process
                Process process = new Process();

                // Create the process start information
                ProcessStartInfo processStartInfo = process.StartInfo;
                processStartInfo.FileName = "NORMETOWord_x86.exe";
                processStartInfo.Arguments = args2Normeto.ToString();
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;

                // Create the event handler to receive process output
                process.OutputDataReceived += new DataReceivedEventHandler(this.sendToWord_emailMerge2_OutputHandler);
                process.ErrorDataReceived += new DataReceivedEventHandler(this.sendToWord_emailMerge2_OutputHandler);

                // Start the process
                process.Start();

                // Begin reading process standard output stream
                process.BeginOutputReadLine();
                // Returns immediately; the e-mail outcome is reported only through
                // sendToWord_emailMerge2_OutputHandler.
                process.BeginErrorReadLine();
            }
            catch (Exception e)
            {
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
            }
        }

        /// <summary>
        /// Handles output (standard output and standard error from a spawned process - e.g. ExecutableName.exe)
        /// </summary>
        /// <param name="sender">Process object</param>
        /// <param name="outLine">Process output</param>
        private void sendToWord_emailMerge2_OutputHandler(Object sender, DataReceivedEventArgs outLine)
        {
            // Is the entire output buffer as a single string - return if its an empty string
            if (String.IsNullOrEmpty(outLine.Data))
            {
                return;
            }

            StringBuilder errMsg = null;

            // Deserialize data returned by the spawned process
            SendToWord_Output output = null;
            try
            {
                // Expects the same single-line result format as the other handlers.
                output = Utilities.Deserialize<SendToWord_Output>(outLine.Data, true);
            }
            catch (Exception e)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output" + VelteRix.NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);
                // Bail - there is no viable output to print
                return;
            }

            // Verify that an object is returned
            if (output == null)
            {
                // Delete temp files
                RennoZa.delete(sendToWordArgFilePath);

                // Print error msg
                errMsg = new StringBuilder(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize output");
                NORMETOLog.printToLog(errMsg.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errMsg.ToString(), true);
                CustomMessageBox.ShowBox("Error", errorTracker.ErrorMsg, true);

                // Bail - there is no viable output to print
                return;
            }

            // Okay, now that we have an output object, let's kill the spawned process
            Process childProcess = null;
            if (sender != null && sender is Process)
                childProcess = (Process)sender;
            VelteRix.NORMETO_System_Diagnostics_Process.kill(childProcess, true);

            // Delete temp files
            RennoZa.delete(sendToWordArgFilePath);

            // If there was an exception, show it.
            if (!output.Success)
            {
                string title = "Error";
                if (!String.IsNullOrEmpty(output.MessageTitle))
                    title = output.MessageTitle;
                if (!String.IsNullOrEmpty(output.MessageBody))
                    NORMETOErrorTracker.addStr(ref errorTracker, output.MessageBody, true);

                errMsg = new StringBuilder();
                if (errorTracker != null && !String.IsNullOrEmpty(errorTracker.ErrorMsg))
                    errMsg.Append(errorTracker.ErrorMsg);
                // No alternative exporter is tried for e-mail, so a COM failure ends with the
                // explanatory message only.
                if (output.ExceptionType != null && output.ExceptionType.Equals("System.Runtime.InteropServices.COMException"))
                    errMsg.Insert(0, "It doesn't appear that Microsoft Office is installed, which is required for this action.\r\n\r\n");

                CustomMessageBox.ShowBox(title, errMsg.ToString(), true);
            }
        }

        /// <summary>
        /// Types LineNum paragraph marks at the current Word selection; 0 or a negative count types
        /// none. For example, InsertLines(4) adds four empty paragraphs. It reads this.wrdApp, so
        /// it works only while an in-process export holds Word.
        /// </summary>
        private void InsertLines(int LineNum)
        {
            Microsoft.Office.Interop.Word.Selection wrdSelection = this.wrdApp.Selection;
            for (int i = 1; i <= LineNum; i++)
            {
                wrdSelection.TypeParagraph();
            }
        }
        /// <summary>
        /// Appends five strings to cells 1 to 5 of the given row in the document's first table.
        /// Word tables and cells are 1-based, and InsertAfter adds to any text already in a cell
        /// rather than replacing it.
        /// </summary>
        private void FillRow(Microsoft.Office.Interop.Word._Document oDoc, int Row, string Text1, string Text2, string Text3, string Text4, string Text5)
        {
            oDoc.Tables[1].Cell(Row, 1).Range.InsertAfter(Text1);
            oDoc.Tables[1].Cell(Row, 2).Range.InsertAfter(Text2);
            oDoc.Tables[1].Cell(Row, 3).Range.InsertAfter(Text3);
            oDoc.Tables[1].Cell(Row, 4).Range.InsertAfter(Text4);
            oDoc.Tables[1].Cell(Row, 5).Range.InsertAfter(Text5);
        }
        /// <summary>
        /// Array form: Texts[i] goes to column i + 1, so {"a", "b"} on row 2 fills cells (2,1) and
        /// (2,2). The first table must have at least Texts.Length columns, or Word raises an error.
        /// </summary>
        private void FillRow(Microsoft.Office.Interop.Word._Document oDoc, int Row, string[] Texts)
        {
            for (int i = 0; i < Texts.Length; i++)
                oDoc.Tables[1].Cell(Row, i + 1).Range.InsertAfter(Texts[i]);
        }

        #region "Mail Merge"

        /// <summary>
        /// This method creates the mail merge data file (CSV) at the given path
        /// </summary>
        public static void CreateMailMergeDataFile(string[] cols, string[][] values, string tempFile)
        {
            // Writes a comma-separated file: one header line from cols, then one line per row of
            // values. A value containing a comma, CR, LF or double quote is wrapped in double
            // quotes, with its inner double quotes turned into single quotes, and null becomes an
            // empty field. For example, the values a, b,c, null and x"y are written as
            // a,"b,c",,"x'y".
            System.IO.StreamWriter sw = null;
            try
            {
                // Deleting the file first and opening with append false both ensure a fresh file.
                // Rows are not checked against the column count, so a short row just has fewer
                // fields.
                if (System.IO.File.Exists(tempFile))
                    System.IO.File.Delete(tempFile);
                sw = new System.IO.StreamWriter(tempFile, false);
                // write columns
                for (int i = 0; i < cols.Length; i++)
                {
                    if (i != 0)
                        sw.Write(",");
                    // Header names are written as given, with no quoting applied.
                    sw.Write(cols[i]);                    
                }
                sw.WriteLine();
                // write values
                for (int i = 0; i < values.Length; i++)
                {
                    for (int j = 0; j < values[i].Length; j++)
                    {
                        if (j != 0)
                            sw.Write(",");
                        if (values[i][j] == null)
                            continue;
                        else if (values[i][j].IndexOf(",") == -1 && values[i][j].IndexOf("\r") == -1 && values[i][j].IndexOf("\n") == -1 && values[i][j].IndexOf("\"") == -1)
                            sw.Write(values[i][j]);
                        else
                            sw.Write("\"" + values[i][j].Replace('"','\'') + "\"");
                    }
                    sw.WriteLine();
                    // Flushing after each row pushes completed rows to disk before the next row is
                    // formatted.
                    sw.Flush();
                }
            }
            catch (Exception e)
            {
                // Errors appear in a standard message box and are not rethrown, so callers go on
                // to attach the data source even when writing failed.
                System.Windows.Forms.MessageBox.Show("Error:" + e, "Error in sending to Word");
            }
            // Closing outside the try runs whether or not an exception was caught, which releases
            // the file before Word opens it.
            if (sw != null)
                sw.Close();
        }
        #endregion
        /// <summary>
        /// Types a tabbed label, pads short names with extra tabs, inserts a merge field named
        /// pattern at the selection, then starts a new paragraph. For example, "Phone" (5
        /// characters) gets both extra tabs, "Address1" (8) gets one, and a 15-character name gets
        /// none, so the values for labels of different lengths line up near the same tab stop.
        /// </summary>
        private void addField(Microsoft.Office.Interop.Word.Selection wrdSelection, Microsoft.Office.Interop.Word.MailMergeFields wrdMergeFields, string name, string pattern)
        {
            wrdSelection.TypeText("\t\t" + name + ":\t\t");
            
            if (name.Length < 7)
                wrdSelection.TypeText("\t");
            if (name.Length < 15)
                wrdSelection.TypeText("\t");
            wrdMergeFields.Add(wrdSelection.Range, pattern);
            InsertLines(1);
        }
        /// <summary>
        /// Boxed values passed by ref to Word interop calls, which take optional parameters as ref
        /// object. Missing.Value makes Word use each parameter's default. Being static, the same
        /// boxes are shared by every call.
        /// </summary>
        private static object oMissing = System.Reflection.Missing.Value;
        private static object oFalse = false;
        private static object oTrue = true;

    }
}
