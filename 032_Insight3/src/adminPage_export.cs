/*
 * Builds an admin page with an output-folder picker and a Start button that walks through every
 * patient. Picking a folder with OK sets folderSelected and stores the path. Start is refused
 * until then. After that it lists each patient's account id in the text box and advances the
 * progress bar once per patient.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using Kno2.ApiTestClient.Core;
using normeto.libs.HL7v3;
using normeto.opti.utilities;
using NORMETO.VSP;

namespace Insight3
{
    public class adminPage_export : Callaren.AdminUserControl
    {
        public NORMETOAdmin admin;
        private TabControl tabControl1;
        private Label label4;
        private Label label1;
        private Button startButton;
        private Button outputFolderBtn;
        private RichTextBox richTextBox;
        private ProgressBar progressBar;
        private TabPage patientsTab;
        /// <summary>
        /// Becomes true only when the folder dialog closes with OK, and stays true afterwards.
        /// startButton_Click checks it before doing any work.
        /// </summary>
        private bool folderSelected;
        private string outputPath;


        public adminPage_export(NORMETOAdmin _admin)
            : base()
        {
            folderSelected = false;
            admin = _admin;
            // Layout stays suspended while the controls are built and recoloured, so the page lays
            // out once at ResumeLayout.
            this.SuspendLayout();
            InitializeComponent();

            CrystalGUI.updateGUIcolors(this);

            savable = false;
            this.ResumeLayout(false);
            this.Show();
        }


        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.patientsTab = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.outputFolderBtn = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.patientsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.patientsTab);
            this.tabControl1.Location = new System.Drawing.Point(12, 72);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(827, 542);
            this.tabControl1.TabIndex = 47;
            // 
            // patientsTab
            // 
            this.patientsTab.BackColor = System.Drawing.SystemColors.Control;
            this.patientsTab.Controls.Add(this.label1);
            this.patientsTab.Controls.Add(this.startButton);
            this.patientsTab.Controls.Add(this.outputFolderBtn);
            this.patientsTab.Controls.Add(this.richTextBox);
            this.patientsTab.Controls.Add(this.progressBar);
            this.patientsTab.Location = new System.Drawing.Point(4, 25);
            this.patientsTab.Name = "patientsTab";
            this.patientsTab.Padding = new System.Windows.Forms.Padding(3);
            this.patientsTab.Size = new System.Drawing.Size(819, 513);
            this.patientsTab.TabIndex = 4;
            this.patientsTab.Text = "Patients";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 16);
            this.label4.TabIndex = 48;
            this.label4.Text = "Export";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(6, 484);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(807, 23);
            this.progressBar.TabIndex = 0;
            this.progressBar.Visible = false;
            // 
            // richTextBox
            // 
            this.richTextBox.Location = new System.Drawing.Point(6, 103);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Size = new System.Drawing.Size(807, 375);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            this.richTextBox.Visible = false;
            // 
            // outputFolderBtn
            // 
            this.outputFolderBtn.Location = new System.Drawing.Point(9, 74);
            this.outputFolderBtn.Name = "outputFolderBtn";
            this.outputFolderBtn.Size = new System.Drawing.Size(133, 23);
            this.outputFolderBtn.TabIndex = 2;
            this.outputFolderBtn.Text = "Output Folder";
            this.outputFolderBtn.UseVisualStyleBackColor = true;
            this.outputFolderBtn.Click += new System.EventHandler(this.outputFolderBtn_Click);
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(148, 74);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(75, 23);
            this.startButton.TabIndex = 3;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 3);
            this.label1.MaximumSize = new System.Drawing.Size(0, 200);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(308, 52);
            this.label1.TabIndex = 4;
            this.label1.Text = "This will create patient summary messages (HL7 CDA) for each patient in the syste" +
    "m. Select an ouput folder and then start.";
            // 
            // adminPage_export
            // 
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tabControl1);
            this.Name = "adminPage_export";
            this.Size = new System.Drawing.Size(858, 618);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.adminPage_export_MouseDoubleClick);
            this.tabControl1.ResumeLayout(false);
            this.patientsTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void adminPage_export_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void checkBoxEnable_CheckedChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region "Gets"
        #endregion

        #region "Sets"
        #endregion

        #region "Data Display"

        public override void reload()
        {

            base.reload();
        }

        #endregion

        private void startButton_Click(object sender, EventArgs e)
        {
            // Without a chosen folder only a message box is shown, and the log and progress bar
            // stay hidden.
            if (folderSelected == true)
            {
                richTextBox.Visible = true;
                progressBar.Visible = true;

                // The out value from getAllPats is received and never used.
                AuditLog_RecordAction.AddWrapper dummy = null;
                List<Pat> allPats = admin.getAllPats(false, out dummy);

                // Maximum equals the patient count and each patient adds one step, so the bar is
                // full exactly when the loop ends. With zero patients it stays empty.
                progressBar.Maximum = allPats.Count;
                progressBar.Step = 1;

                foreach (Pat p in allPats)
                {
                    // Text is appended on every pass, so the box grows by one line per patient.
                    richTextBox.Text += "Processing patient: " + p.acctid.ToString() + Environment.NewLine;
                    progressBar.PerformStep();
                }

            }
            else
            {
                MessageBox.Show("Please select an output folder.");
            }
        }

        private void outputFolderBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            DialogResult result = folder.ShowDialog();
            if (result == DialogResult.OK)
            {
                folderSelected = true;
                // A cancelled dialog leaves both the flag and any earlier path unchanged.
                outputPath = folder.SelectedPath.ToString();
            }
        }


    }

}
