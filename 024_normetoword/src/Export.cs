namespace normeto.word
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    //Microsoft Word (needs reference to microsftword dll, found under COM in reference)
    using MsWord = Microsoft.Office.Interop.Word;

    //OpenOffice
    using unoidl.com.sun.star.lang;
    using unoidl.com.sun.star.frame;
    using unoidl.com.sun.star.uno;
    using unoidl.com.sun.star.beans;
    using unoidl.com.sun.star.text;
    using unoidl.com.sun.star.sdb;
    using unoidl.com.sun.star.task;

    using System.Drawing;
    using normeto.opti.utilities;
    using VelteRix;
    using System.Diagnostics;
    using Exception = System.Exception;
    using SEHException = System.Runtime.InteropServices.SEHException;
    #endregion

    public class Export : System.Windows.Forms.Form
    {
        #region Designer
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        #endregion
        
        /// <summary>
        /// The instance of MsWord.Application.
        /// All methods are accessed through this object
        /// </summary>
        private MsWord.Application wrdApp;

        /// <summary>
        /// Stores information about the active document
        /// </summary>
        private MsWord._Document wrdDoc;

        /// <summary>
        /// Stores information about the selected area in the document. 
        /// A measnder that tells you where you are in the document
        /// </summary>
        private MsWord.Selection wrdSelection;

        /// <summary>
        /// Stores information about the active documents Mail Merge attributes
        /// </summary>
        private MsWord.MailMerge wrdMailMerge;

        /// <summary>
        /// Stores all fields which can be used with MailMerge and these will be visible in the document
        /// They will be populated with the fields from MailMerge.DataFile (or the CSV temp file used for mailmerge)
        /// </summary>
        private MsWord.MailMergeFields wrdMergeFields;

        /// <summary>
        /// Will remain unset as it is not being used. Win Form requirment for variables that wont be used.
        /// </summary>
        private System.ComponentModel.Container components = null;

        //some generic objects and types for word functions
        private static Object oMissing = System.Reflection.Missing.Value;
        private static Object oFalse = false;
        private static Object oTrue = true;

        public Export()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The entry point to the exporting word stuffs.
        /// This will read in the data from the serialized file that has been exported from the managed process,
        /// determine the task and execute the export, or generate excel based on data
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        private static void Main(string[] args)
        {
            // this line of code must be the first line of code in the exe - before the main class is even constructed
            RuntimePolicyHelper.Set();

            System.Text.StringBuilder errorLog = null;
            NORMETOErrorTracker normetoErrorTracker = null;
            SendToWord_Output output = new SendToWord_Output();
            try
            {
                run(args, ref output, ref normetoErrorTracker);
            }
            catch (Exception e)
            {
                errorLog = new System.Text.StringBuilder();
                errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(e, false));
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref normetoErrorTracker, errorLog.ToString(), true);
            }
            finally
            {
                try
                {
                    if (normetoErrorTracker != null && normetoErrorTracker.ContainsFatalError == true)
                    {
                        output.Success=false;
                        output.MessageTitle = "Error";
                        output.MessageBody = normetoErrorTracker.ErrorMsg;
                    }
                    else
                    {
                        output.Success=true;
                    }
                    if(output != null)System.Console.WriteLine(normeto.opti.utilities.Utilities.XmlSerializeToString(output, true));
                }
                catch (Exception) { }
                Environment.Exit(0);
            }
        }

        private static void run(string[] args, ref SendToWord_Output output, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorLog = null;

            string argFile = null;
            if (args != null && args.Length != 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string arg = args[i];
                    if (i > 0 && args[i - 1].Equals("/argFileName"))
                    {
                        argFile = arg;
                        argFile = argFile.Replace("\"", string.Empty);
                    }
                }
            }

            if (string.IsNullOrEmpty(argFile))
            {
                errorLog = new System.Text.StringBuilder();
                errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: argment file name argument wasn't included");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                return;
            }
            else
            {
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, argFile);
                bool exists = false;
                normeto.opti.utilities.RennoZa.File normetoFile = new normeto.opti.utilities.RennoZa.File(path, true, true, false, false, ref errorTracker, out exists, false);
                if (!exists)
                {
                    errorLog = new System.Text.StringBuilder();
                    errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + path + " argument file does not exist");
                    NORMETOLog.printToLog(errorLog.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                    return;
                }
                else
                {
                    SendToWord_Arg sendToWord_arg = null;
                    try
                    {
                        //test reading in
                        sendToWord_arg = BasicUtilities.ReadFromBinaryFile<SendToWord_Arg>(path);
                    }
                    catch (Exception)
                    {
                        errorLog = new System.Text.StringBuilder();
                        errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: failed to deserialize sendToWord_arg from " + path);
                        NORMETOLog.printToLog(errorLog.ToString());
                        NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                        return;
                    }

                    if (sendToWord_arg == null)
                    {
                        errorLog = new System.Text.StringBuilder();
                        errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: sendToWord_arg is null");
                        NORMETOLog.printToLog(errorLog.ToString());
                        NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                        return;
                    }
                    else
                    {
                        Export excel = new Export();
                        if (sendToWord_arg.program.Equals(SendToWord_Arg.Program.Word))
                        {
                            if (sendToWord_arg.task.Equals(SendToWord_Arg.Task.GenerateTemplate)) excel.sendToWord_generateTemplate(sendToWord_arg.cols, sendToWord_arg.values, sendToWord_arg.filename, ref output, ref errorTracker);
                            if (sendToWord_arg.task.Equals(SendToWord_Arg.Task.Merge)) excel.sendToWord_mailMerge(sendToWord_arg.filename, sendToWord_arg.cols, sendToWord_arg.values, sendToWord_arg.tempPath, ref output, ref errorTracker);
                            else if (sendToWord_arg.task.Equals(SendToWord_Arg.Task.EmailMerge)) excel.sendToWord_emailMerge(sendToWord_arg.filename, sendToWord_arg.cols, sendToWord_arg.values, sendToWord_arg.tempPath, sendToWord_arg.companyName, ref output, ref errorTracker);
                            else if (sendToWord_arg.task.Equals(SendToWord_Arg.Task.Build)) excel.sendToWord_build(sendToWord_arg.controlDataList, sendToWord_arg.filename, ref output, ref errorTracker);
                        }
                        else if (sendToWord_arg.program.Equals(SendToWord_Arg.Program.OpenOffice))
                        {
                            if (sendToWord_arg.task.Equals(SendToWord_Arg.Task.Merge)) excel.sendToOpenOffice_mailMerge(sendToWord_arg.filename, sendToWord_arg.cols, sendToWord_arg.values, sendToWord_arg.tempPath, ref errorTracker);
                        }
                    }
                }
            }
        }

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

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Using microsoft word, generates a word template for mail merge based on the columns and the data passed in. 
        /// this will fill the template with the data.. so it's not truely blank. 
        /// </summary>
        /// <param name="cols"></param>
        /// <param name="data"></param>
        /// <param name="filename"></param>
        public void sendToWord_generateTemplate(string[] cols, string[][] data, string filename, ref SendToWord_Output output, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorLog = null;

            bool isNull = false;
            if (!NORMETOArray.NotNullOrEmpty<string>(cols))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string[]>(data))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: data parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (string.IsNullOrEmpty(filename))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }

            if (isNull)
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
            }
            else
            {
                bool failed = false;
                Exception ex1 = null;
                try
                {
                    //replace all space in columns with under scores since word will use the field value.. and cant have spaces..
                    string[] newCols = new string[cols.Length];
                    for (int i = 0; i < cols.Length; i++) newCols[i] = cols[i].Replace(' ', '_');

                    //Start word and insert a new document
                    wrdApp = new MsWord.Application();
                    wrdApp.Visible = true;
                    wrdDoc = wrdApp.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    wrdDoc.Select();
                    wrdSelection = wrdApp.Selection;
                    wrdMailMerge = wrdDoc.MailMerge;

                    //first create the .csv file from our columns and data passed in.
                    CreateMailMergeDataFile(cols, data, filename);

                    //'Interesting functions on MailMerge.DataFile
                    //'MailMerge.DataFile.Recordset()     ---- allows you to get a recordset of the data from the file.. can be used to check column ordering.. and stuff.. without opening the file and parsing it.
                    //'MailMerge.DataFile.Active()        ---- checks if this file is being used as the data file for the active document. 

                    //Set Up some basic text
                    string Text = "Northwind Office Suite" + "\r\n" + "Sample Vendor LLC";
                    wrdSelection.ParagraphFormat.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphCenter;
                    wrdSelection.TypeText(Text);
                    this.InsertLines(4);
                    wrdSelection.ParagraphFormat.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphLeft;

                    //Go through each of the columns. Write them down, and then add a field at that location
                    wrdMergeFields = wrdMailMerge.Fields;
                    for (int i = 0; i < cols.Length; i++)
                    {
                        addField(wrdSelection, wrdMergeFields, cols[i], newCols[i]);
                    }


                    Text = "We are doing our yearly inventory of our Patients.  Please review your information and let us know of any updates to the current information.";
                    wrdSelection.TypeText(Text);
                    this.InsertLines(2);
                    Text = "Thank you for keeping us up to date," + "\r\n" +
                        "\t\t" + "Northwind Office Suite" + "\r\n" + "\t\t";
                    wrdSelection.TypeText(Text);
                    object address = "http://www.northwind-office.example";
                    object range = wrdSelection.Range;
                    wrdSelection.Hyperlinks.Add(range, ref address, ref oMissing, ref oMissing, ref oMissing, ref oMissing);  

                    //Finally, set the document to use the .csv as a data file for Mail Merging
                    wrdMailMerge.OpenDataSource(filename, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                    //'FYI.. the read only attribute on the word doc, is weird, see http://support.microsoft.com/kb/292153 for instructions on how to set it correctly.. (Tools->Options->Save->CHECK Save AutoRecover info every...)
                }
                catch (Exception e)
                {
                    failed = true;
                    ex1 = e;

                    if (output == null) output = new SendToWord_Output();
                    output.ExceptionType = ex1.GetType().ToString();

                    try
                    {
                        //close the document without saving and close the app
                        if (wrdDoc != null) wrdDoc.Close(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                        if (wrdApp != null) wrdApp.Quit(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                    }
                    catch (Exception) { }
                }
                finally
                {
                    wrdSelection = null;
                    wrdMailMerge = null;
                    wrdMergeFields = null;
                    wrdDoc = null;
                    wrdApp = null;
                }

                if (failed == true)
                {
                    errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(ex1, false));
                    NORMETOLog.printToLog(errorLog.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), false);
                }
            }
        }

        /// <summary>
        /// Using microsoft word, generates a word document with the data from the build 
        /// </summary>
        /// <param name="filename">the location to save the document and the picture</param>
        public void sendToWord_build(List<SendToWord_Arg.ControlData> controlDataList, string filename, ref SendToWord_Output output, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorLog = null;

            bool failed = false;
            Exception ex1 = null;
            try
            {
                List<Control> newControlList = SendToWord_Arg.ControlData.convertListOfToControl(controlDataList);

                //Start word and insert a new document
                wrdApp = new MsWord.Application();
                wrdApp.Visible = true;
                wrdDoc = wrdApp.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                wrdDoc.Select();
                wrdSelection = wrdApp.Selection;

                //if logo supplied.. then print it 
                if (!string.IsNullOrEmpty(filename))
                {
                    try
                    {
                        wrdSelection.ParagraphFormat.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphCenter;
                        wrdApp.Selection.InlineShapes.AddPicture(filename, ref oFalse, ref oTrue, ref oMissing);
                        wrdApp.Selection.TypeParagraph();
                        wrdApp.Selection.TypeParagraph();
                    }
                    catch (Exception){}
                }

                if (ValneVo.NotNullOrEmpty<Control>(newControlList))
                {
                    for (int i = 0; i < newControlList.Count; i++)
                    {
                        if (newControlList[i] is TextBox)
                        {
                            Font font = newControlList[i].Font;

                            //handle the font settings.. the align settings.. the font name
                            if (font.Underline) wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineSingle;
                            else wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineNone;
                            if (font.Bold) wrdSelection.Font.Bold = 1;
                            else wrdSelection.Font.Bold = 0;
                            wrdSelection.Font.Name = font.Name;
                            wrdSelection.Font.Color = MsWord.WdColor.wdColorBlack;    //black = 0, or wdColorBlack..
                            wrdSelection.Font.Size = font.Size;

                            HorizontalAlignment aligned = ((TextBox)newControlList[i]).TextAlign;
                            if (aligned.Equals(HorizontalAlignment.Center)) wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphCenter;
                            else if (aligned.Equals(HorizontalAlignment.Left)) wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphLeft;
                            else wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphRight;

                            wrdSelection.TypeText(newControlList[i].Text);

                            wrdApp.Selection.TypeParagraph();
                            wrdApp.Selection.TypeParagraph();
                        }
                        else if (newControlList[i] is ListView)
                        {
                            NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "ListView");
                            Font font = newControlList[i].Font;

                            if (font.Underline) wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineSingle;
                            else wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineNone;
                            if (font.Bold) wrdSelection.Font.Bold = 1;
                            else wrdSelection.Font.Bold = 0;
                            wrdSelection.Font.Size = font.Size;

                            ListView newListView = (ListView)newControlList[i];
                            for (int c = 0; c < newListView.CheckedItems.Count; c++)
                            {
                                //symptom
                                wrdSelection.TypeText(newListView.CheckedItems[c].Text);
                                wrdApp.Selection.TypeParagraph();
                            }
                            wrdApp.Selection.TypeParagraph();
                            wrdApp.Selection.TypeParagraph();

                        }
                        else if (newControlList[i] is RichTextBox)
                        {
                            RichTextBox newTxt = (RichTextBox)newControlList[i];
                            char[] charArr = newTxt.Text.ToCharArray();
                            Font lastFont = null;
                            for(int c=0; c < charArr.Length; c++)
                            {
                                newTxt.Select(c, 1);
                                Font curFont = newTxt.SelectionFont;
                                if (lastFont == null || !lastFont.Equals(curFont))
                                {
                                    //handle the font settings.. the align settings.. the font name
                                    if (curFont.Underline) wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineSingle;
                                    else wrdSelection.Font.Underline = MsWord.WdUnderline.wdUnderlineNone;
                                    if (curFont.Bold) wrdSelection.Font.Bold = 1;
                                    else wrdSelection.Font.Bold = 0;
                                    wrdSelection.Font.Size = curFont.Size;
                                    wrdSelection.Font.Name = curFont.Name;
                                    int colorR = newTxt.SelectionColor.B;
                                    int colorG = newTxt.SelectionColor.G;
                                    int colorB = newTxt.SelectionColor.R;
                                    wrdSelection.Font.Color = (MsWord.WdColor)(colorR * 65536 + colorG * 256 + colorB);  //black = 0

                                    HorizontalAlignment aligned = newTxt.SelectionAlignment;
                                    if (aligned.Equals(HorizontalAlignment.Center)) wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphCenter;
                                    else if (aligned.Equals(HorizontalAlignment.Left)) wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphLeft;
                                    else wrdSelection.Paragraphs.Alignment = MsWord.WdParagraphAlignment.wdAlignParagraphRight;
                                }

                                lastFont = curFont;
                                string lastChar = charArr[c].ToString() ?? "";
                                wrdSelection.TypeText(lastChar);
                            }
                            wrdApp.Selection.TypeParagraph();
                            wrdApp.Selection.TypeParagraph();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                failed = true;
                ex1 = e;

                if (output == null) output = new SendToWord_Output();
                output.ExceptionType = ex1.GetType().ToString();

                try
                {
                    //close the document without saving and close the app
                    if (wrdDoc != null) wrdDoc.Close(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                    if (wrdApp != null) wrdApp.Quit(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                }
                catch (Exception) { }
            }
            finally
            {
                wrdSelection = null;
                wrdDoc = null;
                wrdApp = null;
            }

            if (failed == true)
            {
                errorLog = new System.Text.StringBuilder();
                errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(ex1, false));
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
            }
        }

        /// <summary>
        /// Using microsoft word, generates a word document with the data from the columns and data.
        /// but unlike generating the template.. this will merge the data with the template and return the data to you. 
        /// </summary>
        /// <param name="filename">the template to use in opening and filling out</param>
        /// <param name="cols">the columns to use when merging with template</param>
        /// <param name="values">the values to use when merging with template</param>
        /// <param name="tempPath">the path to store the temp file for CSV</param>
        public void sendToWord_mailMerge(string filename, string[] cols, string[][] values, string tempPath, ref SendToWord_Output output, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorLog = null;

            bool isNull = false;
            if (string.IsNullOrEmpty(filename))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string>(cols))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string[]>(values))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (string.IsNullOrEmpty(tempPath))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (isNull)
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
            }
            else
            {
                bool failed = false;
                Exception ex1 = null;
                try
                {
                    //replace all space in columns with under scores since word will use the field value.. and cant have spaces..
                    for (int i = 0; i < cols.Length; i++) cols[i] = cols[i].Replace(' ', '_');

                    //Start word and insert a new document
                    wrdApp = new MsWord.Application();
                    wrdApp.Visible = true;
                    wrdDoc = wrdApp.Documents.Open(filename, ref oMissing, ref oFalse, ref oFalse, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oTrue, ref oMissing, ref oMissing, ref oMissing);
                    wrdDoc.Select();
                    wrdMailMerge = wrdDoc.MailMerge;


                    //To do this task (generate mail merged doc).. We need to create a CSV file, and then use a Mail merge to generate the doc
                    //first off we create a file filled with data to use for mail merge. 
                    string tempFile = tempPath + "/DataSrc.csv";
                    CreateMailMergeDataFile(cols, values, tempFile);

                    //now that we have the temp file of data, test merge with it.. and save the results.. as well as making visible.
                    wrdMailMerge.OpenDataSource(tempFile, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    wrdMailMerge.Execute(ref oFalse);
                    wrdDoc.Saved = true;
                    wrdDoc.Close(ref oFalse, ref oMissing, ref oMissing);

                }
                catch (Exception e)
                {
                    failed = true;
                    ex1 = e;

                    if (output == null) output = new SendToWord_Output();
                    output.ExceptionType = ex1.GetType().ToString();

                    try
                    {
                        //close the document without saving and close the app
                        if (wrdDoc != null) wrdDoc.Close(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                        if (wrdApp != null) wrdApp.Quit(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                    }
                    catch (Exception) { }
                }
                finally
                {
                    wrdMailMerge = null;
                    wrdDoc = null;
                    wrdApp = null;
                }

                if (failed == true)
                {
                    errorLog = new System.Text.StringBuilder();
                    errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(ex1, false));
                    NORMETOLog.printToLog(errorLog.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                }

            }

        }

        #region OpenOffice - Not doing any more
        /// <summary>
        /// Not doing emails, visual subtlties.
        /// Takes in the open office document path.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="cols"></param>
        /// <param name="values"></param>
        /// <param name="tempPath"></param>
        public void sendToOpenOffice_mailMerge(string filename, string[] cols, string[][] values, string tempPath, ref NORMETOErrorTracker errorTracker)
        {
            #region OpenOffice Broken
            System.Text.StringBuilder errorLog = null;

            bool isNull = false;
            if (string.IsNullOrEmpty(filename))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string>(cols))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string[]>(values))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (string.IsNullOrEmpty(tempPath))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }

            if (isNull)
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
            }
            else
            {
                try
                {

                    //replace all space in columns with under scores since word will use the field value.. and cant have spaces..
                    for (int i = 0; i < cols.Length; i++) cols[i] = cols[i].Replace(' ', '_');


                    //first create the .csv file from our columns and data passed in.
                    string CSVFileName = "DataSrc";
                    string CSVFullFilename = tempPath + "\\" + CSVFileName + ".csv";
                    CreateMailMergeDataFile(cols, values, CSVFullFilename);

                    //'Create a data file (.odb extension).. openoffice use to communicate how the .csv is formatted, and create it for it.

                    string newDataFile = createNewDataSource(CSVFullFilename);


                    //bring up a file chooser for where to save results of mail merge
                    FolderBrowserDialog fbdSave = new FolderBrowserDialog();
                    fbdSave.ShowNewFolderButton = true;
                    fbdSave.Description = "Select folder to save merged documents";
                    fbdSave.RootFolder = Environment.SpecialFolder.MyComputer;

                    fbdSave.ShowNewFolderButton = true;
                    fbdSave.ShowDialog();

                    XComponentContext xContext = uno.util.Bootstrap.bootstrap();
                    XMultiServiceFactory xFactory = (XMultiServiceFactory)xContext.getServiceManager();

                    string registrationName = "CrystalMailMerge";
                    XDatabaseRegistrations dbContext = (XDatabaseRegistrations)xFactory.createInstance("com.sun.star.sdb.DatabaseContext");

                    //remove all previous registrations with that name
                    string[] registrations = dbContext.getRegistrationNames();
                    foreach (string str in registrations) if (registrationName.Equals(str)) dbContext.revokeDatabaseLocation(registrationName);

                    //create a new one
                    dbContext.registerDatabaseLocation(registrationName, formatFilename(newDataFile));

                    List<unoidl.com.sun.star.beans.NamedValue> props = new List<unoidl.com.sun.star.beans.NamedValue>();
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("DocumentURL", new uno.Any(formatFilename(filename))));                   //doc to open
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("DataSourceName", new uno.Any(registrationName)));                       //the registered name
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("Command", new uno.Any(CSVFileName)));                                   //file name
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("CommandType", new uno.Any((short)0)));                                  //0=tables, 1=query, 2=commands
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("OutputType", new uno.Any((short)2)));                                   //0=not save, 1=email, 2=single doc
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("OutputURL", new uno.Any(formatFilename(fbdSave.SelectedPath))));        //doc to save it to
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("FileNameFromColumn", new uno.Any(true)));                               //true = grab file name from column named below.. false= number it as it gets done.
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("FileNamePrefix", new uno.Any("Last_Name")));                            //the column name below
                    props.Add(new unoidl.com.sun.star.beans.NamedValue("SaveAsSingleFile", new uno.Any(false)));                                //placehoder, used when outputType=1

                    XJob aJob = (XJob)xFactory.createInstance("com.sun.star.text.MailMerge");
                    aJob.execute(props.ToArray());

                    //close OpenOffice and the organize file
                    XDesktop oDesktop = (XDesktop)xFactory.createInstance("com.sun.star.frame.Desktop");
                    oDesktop.terminate();
                    System.Diagnostics.Process.Start("explorer.exe", fbdSave.SelectedPath);     //open the folder with the results of the merge
                }
                catch (Exception e)
                {
                    errorLog = new System.Text.StringBuilder();
                    errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(e, false));
                    if (e is SEHException)
                    {
                        SEHException eSEH = (SEHException)e;
                        errorLog.Append(System.Environment.NewLine).Append("\t").Append("Error code:" + eSEH.ErrorCode.ToString());
                        if (eSEH.Data != null && eSEH.Data.Keys != null && eSEH.Data.Keys.Count > 0)
                        {
                            int keyIndex = 0;
                            foreach (object key in eSEH.Data.Keys)
                            {
                                errorLog.Append(System.Environment.NewLine).Append("\t\t").Append("Key[" + (keyIndex + 1).ToString() + "]: " + key.ToString());
                                keyIndex++;
                            }
                        }
                    }
                    NORMETOLog.printToLog(errorLog.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                }

            }
            #endregion
        }

        /// <summary>
        /// Takes in the word document path and sends the merged documents as emails.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="cols"></param>
        /// <param name="values"></param>
        /// <param name="tempPath"></param>
        public void sendToWord_emailMerge(string filename, string[] cols, string[][] values, string tempPath, string company, ref SendToWord_Output output, ref NORMETOErrorTracker errorTracker)
        {
            System.Text.StringBuilder errorLog = null;

            bool isNull = false;
            if (string.IsNullOrEmpty(filename))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: filename parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string>(cols))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: cols parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (!NORMETOArray.NotNullOrEmpty<string[]>(values))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: values parameter is empty");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (string.IsNullOrEmpty(tempPath))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: tempPath parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (string.IsNullOrEmpty(company))
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: company parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                isNull = true;
            }
            if (isNull)
            {
                errorLog = new System.Text.StringBuilder(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: required parameter is missing");
                NORMETOLog.printToLog(errorLog.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
            }
            else
            {

                bool failed = false;
                Exception ex1 = null;
                try
                {
                    //Start word and insert a new document
                    wrdApp = new MsWord.Application();
                    wrdApp.Visible = true;
                    wrdDoc = wrdApp.Documents.Open(filename, ref oMissing, ref oFalse, ref oFalse, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oTrue, ref oMissing, ref oMissing, ref oMissing);
                    wrdDoc.Select();
                    wrdMailMerge = wrdDoc.MailMerge;


                    //To do this task (generate mail merged doc).. We need to create a CSV file, and then use a Mail merge to generate the doc
                    //first off we create a file filled with data to use for mail merge. 
                    string tempFile = tempPath + "/DataSrc.csv";
                    CreateMailMergeDataFile(cols, values, tempFile);

                    //now that we have the temp file of data, test merge with it.. and save the results.. as well as making visible.
                    wrdMailMerge.OpenDataSource(tempFile, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                    //set email settings
                    wrdMailMerge.MainDocumentType = MsWord.WdMailMergeMainDocType.wdEMail;
                    wrdMailMerge.Destination = MsWord.WdMailMergeDestination.wdSendToEmail;
                    wrdMailMerge.MailAddressFieldName = "Email";
                    wrdMailMerge.MailSubject = "A Message From " + company;

                    //execute and save
                    wrdMailMerge.Execute(ref oFalse);
                    wrdDoc.Saved = true;
                    wrdDoc.Close(ref oFalse, ref oMissing, ref oMissing);
                }
                catch (Exception e)
                {
                    failed = true;
                    ex1 = e;

                    if (output == null) output = new SendToWord_Output();
                    output.ExceptionType = ex1.GetType().ToString();

                    try
                    {
                        //close the document without saving and close the app
                        if (wrdDoc != null) wrdDoc.Close(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                        if (wrdApp != null) wrdApp.Quit(MsWord.WdSaveOptions.wdDoNotSaveChanges, System.Type.Missing, System.Type.Missing);
                    }
                    catch (Exception) { }
                }
                finally
                {
                    wrdMailMerge = null;
                    wrdDoc = null;
                    wrdApp = null;
                }
                if (failed == true)
                {
                    errorLog = new System.Text.StringBuilder();
                    errorLog.Append(NORMETOStackTrace.getTypeAndMethodStr(true) + "ERROR: " + NORMETO_System_Exception.printMessage(ex1, false));
                    NORMETOLog.printToLog(errorLog.ToString());
                    NORMETOErrorTracker.addStr(ref errorTracker, errorLog.ToString(), true);
                }
            }
        }
        #endregion

        #region Gen Word Stuff
        private void InsertLines(int LineNum)
        {
            for (int i = 1; i <= LineNum; i++)
            {
                wrdApp.Selection.TypeParagraph();
            }
        }

        private void addField(MsWord.Selection wrdSelection, MsWord.MailMergeFields wrdMergeFields, string name, string pattern)
        {
            wrdSelection.TypeText("\t\t" + name + ":\t\t");
            if (name.Length < 7) wrdSelection.TypeText("\t");
            if (name.Length < 15) wrdSelection.TypeText("\t");
            wrdMergeFields.Add(wrdSelection.Range, pattern);
            this.InsertLines(1);
        }
        #endregion

        /// <summary>
        /// Creates a mail merge data file using the columns and the values supploed.
        /// This will generate a CSV file that can be used in mail merge.
        /// </summary>
        /// <param name="cols"></param>
        /// <param name="values"></param>
        /// <param name="tempFile"></param>
        public static void CreateMailMergeDataFile(string[] cols, string[][] values, string tempFile)
        {
            //Make sure we have a new file
            StreamWriter fileCSV = null;
            try
            {
                if (System.IO.File.Exists(tempFile)) System.IO.File.Delete(tempFile);

                fileCSV = new System.IO.StreamWriter(tempFile, false);	//false, to overwrite (if exists)
                //Write out the columns
                for (int i = 0; i < cols.Length; i++)
                {
                    if (i != 0) fileCSV.Write(",");
                    fileCSV.Write(cols[i]);
                }

                fileCSV.WriteLine();

                //Write out the datas
                for (int i = 0; i < values.Length; i++)
                {
                    for (int j = 0; j < values[i].Length; j++)
                    {
                        if (j != 0) fileCSV.Write(",");
                        if (values[i][j] == null)
                        {
                            //show nothing
                        }
                        else
                        {
                            //check if the value has comma's in it, or even quote's.. then it is a special entry and needs to be written out as such.. else write it out
                            if (
                                values[i][j].IndexOf(",") == -1 &&
                                values[i][j].IndexOf("\r") == -1 &&
                                values[i][j].IndexOf("\n") == -1 &&
                                values[i][j].IndexOf("\"") == -1
                                ) fileCSV.Write(values[i][j]);
                            else fileCSV.Write("\"" + values[i][j].Replace('"', ' ') + "\"");
                        }
                    }
                    fileCSV.WriteLine();
                    fileCSV.Flush();
                }
            }
            catch (Exception){}
            finally
            {
                if (fileCSV !=null) fileCSV.Close();
            }
        }



        #region OpenOffice Stuff
        private static void InsertLines(XSimpleText xt, XTextCursor xc, int numLines)
        {
            for (int i = 0; i < numLines; i++)
            {
                xt.insertControlCharacter(xc, ControlCharacter.PARAGRAPH_BREAK, false);
            }
        }
        /// <summary>
        /// Fills the passed row of the passed table with the passed texts
        /// </summary>
        /// <param name="xt">XTextTable to write the data to</param>
        /// <param name="xc">TextCursor</param>
        /// <param name="Row">Row whose data we want to set</param>
        /// <param name="Text1">Text1 for the first row in table</param>
        /// <param name="Text2">Text2 for the first row in table</param>
        private static void FillRow(XTextTable xt, XTextCursor xc, int Row, string Text1, string Text2, string Text3, string Text4, string Text5)
        {
            ((XSimpleText)xt.getCellByName("A" + Row.ToString())).insertString(xc, Text1, false);
            ((XSimpleText)xt.getCellByName("B" + Row.ToString())).insertString(xc, Text2, false);
            ((XSimpleText)xt.getCellByName("C" + Row.ToString())).insertString(xc, Text3, false);
            ((XSimpleText)xt.getCellByName("D" + Row.ToString())).insertString(xc, Text4, false);
            ((XSimpleText)xt.getCellByName("E" + Row.ToString())).insertString(xc, Text5, false);
        }

        private static void FillRow(XTextTable xt, XTextCursor xc, int Row, string[] Texts)
        {
            for (int i = 0; i < Texts.Length; i++)
            {
                if (i >= 26) return;  //can only go up to 26.. ignore the rest
                string letter = ((char)(65 + i)).ToString();
                ((XSimpleText)xt.getCellByName(letter + Row.ToString())).insertString(xc, Texts[i], false);
            }
        }

        private static string createNewDataSource(string pathOfCSV)
        {
            //get the folder path and file path..
            string pathOfODBFile = pathOfCSV.Replace(".csv", ".odb");
            string pathOfFolderForCSV = Path.GetDirectoryName(pathOfCSV);
            string csvFileName = pathOfCSV;

            XComponentContext xContext = null;
            XMultiServiceFactory xFactory = null;
            XSingleServiceFactory xDocumentStorageFactory = null;
            XPropertySet documentPropertySet = null;
            XDocumentDataSource xDocumentDataSource = null;

           

            try
            {
                //create the Open Office object
                xContext = uno.util.Bootstrap.bootstrap();
                xFactory = (XMultiServiceFactory)xContext.getServiceManager();
                xDocumentStorageFactory = (XSingleServiceFactory)xFactory.createInstance("com.sun.star.sdb.DatabaseContext");       //this line is chaning pretty often.. watch it for errors


                //Create a basic Data Source document
                object o = xDocumentStorageFactory.createInstance();
                documentPropertySet = (XPropertySet)o;
                xDocumentDataSource = (XDocumentDataSource)o;

                //which includes a database document
                XOfficeDatabaseDocument aDatabaseDocument = xDocumentDataSource.DatabaseDocument;

                //Store it to the desired file location
                XStorable documentStorable = (XStorable)aDatabaseDocument;
                XModel documentModel = (XModel)aDatabaseDocument;

                if (File.Exists(pathOfODBFile)) File.Delete(pathOfODBFile);
                documentStorable.storeAsURL(pathOfODBFile, documentModel.getArgs());

                //change the document from being a standard ODB file, to a CSV ODB file... odb = open source database file
                documentPropertySet.setPropertyValue("URL", new uno.Any("sdbc:flat:" + formatFilename(pathOfCSV)));

                //set the decription of the odb source.. 
                PropertyValue[] cvsProps = new PropertyValue[8];
                cvsProps[0] = new PropertyValue(); cvsProps[0].Name = "Extension"; cvsProps[0].Value = new uno.Any("csv");
                cvsProps[1] = new PropertyValue(); cvsProps[1].Name = "Charset"; cvsProps[1].Value = new uno.Any("windows-1252");       //foreign character setting.. or web character setting
                cvsProps[2] = new PropertyValue(); cvsProps[2].Name = "FixedLength"; cvsProps[2].Value = new uno.Any(false);
                cvsProps[3] = new PropertyValue(); cvsProps[3].Name = "HeaderLine"; cvsProps[3].Value = new uno.Any(true); //HEADER present so column names will be used as columns
                cvsProps[4] = new PropertyValue(); cvsProps[4].Name = "FieldDelimiter"; cvsProps[4].Value = new uno.Any(","); //comma = column delimiter
                cvsProps[5] = new PropertyValue(); cvsProps[5].Name = "StringDelimiter"; cvsProps[5].Value = new uno.Any("\""); //can use quotes to get passed this ---- "This is a , test" - Treats the whole thing as one
                cvsProps[6] = new PropertyValue(); cvsProps[6].Name = "DecimalDelimiter"; cvsProps[6].Value = new uno.Any("."); //Not used in this instance... "." = decimal delimiter
                cvsProps[7] = new PropertyValue(); cvsProps[7].Name = "ThousandDelimiter"; cvsProps[7].Value = new uno.Any(""); //"" = thousand delmier.. leave null..
                ((XPropertySet)documentPropertySet).setPropertyValue("Info", new uno.Any(typeof(PropertyValue[]), cvsProps));


                //save and close the document
                documentStorable.store();
                XDesktop oDesktop = (XDesktop)xFactory.createInstance("com.sun.star.frame.Desktop");
                oDesktop.terminate();

            }
            catch (SEHException eSEH)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + eSEH.GetType().ToString() + ": " + eSEH.Message);

                MessageBox.Show(eSEH.Message);
                MessageBox.Show("Error code:" + eSEH.ErrorCode.ToString());
                MessageBox.Show(eSEH.StackTrace);
                if (eSEH.Data != null)
                {
                    foreach (object obj in eSEH.Data.Keys)
                    {
                        MessageBox.Show(obj.ToString() + "::");
                    }
                }

                MessageBox.Show(eSEH.GetType().FullName);
                if (eSEH.InnerException != null) MessageBox.Show(eSEH.InnerException.Message);
                pathOfODBFile = string.Empty;
            }
            catch (Exception eSEH)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + eSEH.GetType().ToString() + ": " + eSEH.Message);

                MessageBox.Show(eSEH.Message);
                MessageBox.Show(eSEH.GetType().FullName);
                if (eSEH.InnerException != null) MessageBox.Show(eSEH.InnerException.Message);
                pathOfODBFile = string.Empty;
            }
            finally
            {
                xContext = null;
                xFactory = null;
                xDocumentStorageFactory = null;
                documentPropertySet = null;
                xDocumentDataSource = null;
            }

            return pathOfODBFile;
        }
        #endregion

        private static string formatFilename(string filename)
        {
            string retStr = "file:///" + filename.Replace("\\", "/");
            return retStr;
        }
    }

}
