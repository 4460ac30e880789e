/*
 * Requests a scan from an external service by exchanging files in a shared folder. It writes a
 * request file naming the wanted format, then polls the folder once a second for the resulting
 * image or PDF, or for an error text file. With a fixed file type the constructor sends the
 * request immediately. With CHOOSE it shows JPG/PDF radio buttons and waits for Send. The button
 * handler and the timer share path, fullFileName and fileType. On success outputFilesPathes is
 * filled and DialogResult becomes OK, and FormClosing then hands that list to the caller's event
 * handler.
 */
using normeto.libs;
using VelteRix;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Callaren
{
    public partial class scannerSolbeNex_pu : Form
    {
        /// <summary>
        /// Every file path is built as path + name + suffix with plain concatenation, so path must
        /// already end with a directory separator.
        /// </summary>
        string path;
        /// <summary>
        /// Called only on an OK close, with outputFilesPathes as the sender and null event args.
        /// </summary>
        EventHandler eh;
        SolbeNexFileType fileType;
        string fullFileName;
        System.Windows.Forms.Timer timerWaitingForOutput;
        /// <summary>
        /// Filled only by the timer on success: one or two JPG paths, or one PDF path.
        /// </summary>
        public List<string> outputFilesPathes;

        /// <summary>
        /// Incremented once per tick and shown in the status, so it roughly counts the seconds
        /// spent waiting.
        /// </summary>
        private int count = 1; 
        private WaterMarkTextBox textBoxName;
        private Button btnSendRequest;
        private GroupBox groupBoxBottom;
        private Label lblStatus;
        private RadioButton radioJPG;
        private GroupBox groupBoxExtensions;
        private RadioButton radioPDF;

        public scannerSolbeNex_pu(string _path, string _startingName, EventHandler _eh, SolbeNexFileType _fileType)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            this.path = _path;
            this.eh = _eh;
            this.fileType = _fileType;
            this.fullFileName = _startingName + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ssff");
            // Each non-letter, non-digit character is replaced in place by "_", so the length
            // never changes and index i stays valid; for example "A-B.1" becomes "A_B_1".
            for (int i = 0; i < fullFileName.Length; i++)
            {
                if (char.IsLetterOrDigit(fullFileName[i]) == false)
                {
                    fullFileName = fullFileName.Remove(i, 1);
                    fullFileName = fullFileName.Insert(i, "_");
                }
            }
            // Created here but started only after a request file has been written successfully.
            timerWaitingForOutput = new System.Windows.Forms.Timer();
            timerWaitingForOutput.Interval = 1000;
            timerWaitingForOutput.Tick += TimerWaitingForOutput_Tick;
            outputFilesPathes = new List<string>();

            // btnSendRequest_Click rebuilds fullFileName from the text box text plus a fresh
            // timestamp, without this character replacement.
            InitializeComponent();
            btnSendRequest.Enabled = false;
            groupBoxBottom.Enabled = false;
            // Setting the text raises TextChanged, which enables Send when the starting name is
            // not empty.
            textBoxName.Text = _startingName;
            if(this.fileType == SolbeNexFileType.CHOOSE)
            {
                this.groupBoxExtensions.Visible = true;
                this.radioJPG.Checked = true;
            }
            else
            {
                this.groupBoxExtensions.Visible = false;
                // For JPG or PDF the request is sent before the form is shown; the started timer
                // ticks once the dialog's message loop runs.
                this.btnSendRequest_Click(null, null);
            }

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            this.btnSendRequest.Enabled = (this.textBoxName.Text.Length > 0);
        }



        private void btnSendRequest_Click(object sender, EventArgs e)
        {
            // A fresh timestamp on every click means a retry after a failed write uses a new
            // request name.
            this.fullFileName = this.textBoxName.Text + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ssff");

            this.btnSendRequest.Enabled = false;
            this.textBoxName.Enabled = false;
            this.groupBoxBottom.Visible = true;
            this.lblStatus.Text = "Status: Connecting to request folder...";

            // Any failure to map the drive is ignored; the file creation below decides whether the
            // request succeeds.
            try
            {
                Utilities.connectMappedDrive(Path.GetDirectoryName(this.path));
            }
            catch (Exception)
            { }

            string format = "JPG";
            // Any fileType other than PDF, or CHOOSE with the PDF option selected, requests JPG.
            if (this.fileType == SolbeNexFileType.PDF || (this.fileType == SolbeNexFileType.CHOOSE && this.radioPDF.Checked == true))
                format = "PDF";

            try
            {
                // The request file is <path><name>.req, and its only line is JPG or PDF.
                using (StreamWriter outputFile = System.IO.File.CreateText(this.path + this.fullFileName + ".req"))
                {
                    outputFile.WriteLine(format);
                }
                this.lblStatus.Text = "Status: Request made!";
                this.timerWaitingForOutput.Start();
            }
            catch (Exception)
            {
                // A failed write restores the controls so the user can edit the name and retry.
                this.lblStatus.Text = "Status: No Request - Access To File Denied";
                this.btnSendRequest.Enabled = true;
                this.textBoxName.Enabled = true;
                this.groupBoxBottom.Visible = false;
            }
        }

        private void TimerWaitingForOutput_Tick(object sender, EventArgs e)
        {
            string fileExtention = "";
            if (this.fileType == SolbeNexFileType.JPG || (this.fileType == SolbeNexFileType.CHOOSE && this.radioJPG.Checked == true))
            {
                fileExtention = "0.jpg";
                // Output is name + "0.jpg", plus name + "1.jpg" only if that file already exists
                // in the same tick in which the first one is found.
                if (System.IO.File.Exists(this.path + this.fullFileName + "0.jpg"))
                {
                    this.outputFilesPathes.Add(this.path + this.fullFileName + "0.jpg");
                    if (System.IO.File.Exists(this.path + this.fullFileName + "1.jpg"))
                        this.outputFilesPathes.Add(this.path + this.fullFileName + "1.jpg");

                    // Close does not end this method, so the status update and the .txt check
                    // below still run in this tick.
                    this.timerWaitingForOutput.Stop();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                fileExtention = ".pdf";

                if (System.IO.File.Exists(this.path + this.fullFileName + ".pdf"))
                {
                    this.outputFilesPathes.Add(this.path + this.fullFileName + ".pdf");

                    this.timerWaitingForOutput.Stop();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            
            // On the third tick, for example, the status ends with the expected file name plus
            // suffix and then "3".
            this.lblStatus.Text = "Status: Waiting for file to be processed...\r\n" + this.fullFileName + fileExtention + "\r\n" + this.count.ToString();
            this.count++;

            // An error file named <name>.txt stops polling, shows all of its lines, and closes
            // with Abort, so eh is not called.
            if (System.IO.File.Exists(this.path + this.fullFileName + ".txt"))
            {
                this.timerWaitingForOutput.Stop();

                string[] errorLines = System.IO.File.ReadAllLines(this.path + this.fullFileName + ".txt");

                StringBuilder errorLinesSB = new StringBuilder();
                foreach (var errorLine in errorLines)
                    errorLinesSB.AppendLine(errorLine);

                MessageBox.Show(errorLinesSB.ToString());

                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }

        private void scannerSolbeNex_pu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window any other way, or with Abort, leaves the caller's handler
            // uncalled.
            if (this.eh != null && this.DialogResult == DialogResult.OK)
            {
                this.eh(this.outputFilesPathes, null);
            }
        }

       
    }
}
