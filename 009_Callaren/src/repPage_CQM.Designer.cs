namespace Callaren
{
    public partial class repPage_CQM
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_CQM));
            this.btnRun = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.groupResults = new System.Windows.Forms.GroupBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.lblNotMeet3 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.lblNotMeet2 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lblNotMeet = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lblExceptions3 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblExceptions2 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lblExceptions = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblResultTitle3 = new System.Windows.Forms.Label();
            this.lblDenominator3 = new System.Windows.Forms.Label();
            this.lblPercent3 = new System.Windows.Forms.Label();
            this.lblNumerator3 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lblResultTitle2 = new System.Windows.Forms.Label();
            this.lblDenominator2 = new System.Windows.Forms.Label();
            this.lblPercent2 = new System.Windows.Forms.Label();
            this.lblNumerator2 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.lblResultTitle1 = new System.Windows.Forms.Label();
            this.lblDenominator = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblNumerator = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.optionsGB = new System.Windows.Forms.GroupBox();
            this.optionsPanel = new normeto.libs.NORMETOPanel();
            this.cniPanel3 = new normeto.libs.NORMETOPanel();
            this.mipsIndividualRadBtn = new System.Windows.Forms.RadioButton();
            this.mipsGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.mipsNoneRadBtn = new System.Windows.Forms.RadioButton();
            this.cniPanel2 = new normeto.libs.NORMETOPanel();
            this.tinGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.tinMainDocRadBtn = new System.Windows.Forms.RadioButton();
            this.tinCustomRadBtn = new System.Windows.Forms.RadioButton();
            this.cniPanel1 = new normeto.libs.NORMETOPanel();
            this.npiGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.npiMainDocRadBtn = new System.Windows.Forms.RadioButton();
            this.npiCustomRadBtn = new System.Windows.Forms.RadioButton();
            this.btnDetails = new System.Windows.Forms.Button();
            this.mipsSubmissionTypeLbl = new System.Windows.Forms.Label();
            this.setDocMainBtn = new System.Windows.Forms.Button();
            this.tinTB = new normeto.libs.NORMETOTextBox();
            this.tinLbl = new System.Windows.Forms.Label();
            this.npiTB = new normeto.libs.NORMETOTextBox();
            this.npiLbl = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.removeAllDocsBtn = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.selectColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.measureColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rate1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rate2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rate3Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addAllDocsBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboField4 = new System.Windows.Forms.ComboBox();
            this.btnFindField4 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.comboField3 = new System.Windows.Forms.ComboBox();
            this.btnFindField3 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.comboField2 = new System.Windows.Forms.ComboBox();
            this.btnFindField2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboField1 = new System.Windows.Forms.ComboBox();
            this.btnFindField = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.removeDocBtn = new System.Windows.Forms.Button();
            this.empCmbBx = new System.Windows.Forms.ComboBox();
            this.addDocBtn = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.empLV = new normeto.libs.NORMETOListView();
            this.docNameCol = new System.Windows.Forms.ColumnHeader();
            this.docNpiCol = new System.Windows.Forms.ColumnHeader();
            this.docTinCol = new System.Windows.Forms.ColumnHeader();
            this.mainDocCol = new System.Windows.Forms.ColumnHeader();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.progressPanel = new normeto.libs.NORMETOPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupResults.SuspendLayout();
            this.optionsGB.SuspendLayout();
            this.optionsPanel.SuspendLayout();
            this.cniPanel3.SuspendLayout();
            this.cniPanel2.SuspendLayout();
            this.cniPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.progressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(7, 299);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(67, 27);
            this.btnRun.TabIndex = 11;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.EnabledChanged += new System.EventHandler(this.btnRun_EnabledChanged);
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(82, 299);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(68, 27);
            this.btnImport.TabIndex = 21;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML Files|*.xml|Zip Files|*.zip|All Files|*.*";
            this.openFileDialog1.Multiselect = true;
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.WorkerSupportsCancellation = true;
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_WorkCompleted);
            // 
            // groupResults
            // 
            this.groupResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupResults.Controls.Add(this.btnPrint);
            this.groupResults.Controls.Add(this.label10);
            this.groupResults.Controls.Add(this.lblNotMeet3);
            this.groupResults.Controls.Add(this.label23);
            this.groupResults.Controls.Add(this.lblNotMeet2);
            this.groupResults.Controls.Add(this.label25);
            this.groupResults.Controls.Add(this.lblNotMeet);
            this.groupResults.Controls.Add(this.label27);
            this.groupResults.Controls.Add(this.lblExceptions3);
            this.groupResults.Controls.Add(this.label18);
            this.groupResults.Controls.Add(this.lblExceptions2);
            this.groupResults.Controls.Add(this.label16);
            this.groupResults.Controls.Add(this.lblExceptions);
            this.groupResults.Controls.Add(this.label11);
            this.groupResults.Controls.Add(this.lblResultTitle3);
            this.groupResults.Controls.Add(this.lblDenominator3);
            this.groupResults.Controls.Add(this.lblPercent3);
            this.groupResults.Controls.Add(this.lblNumerator3);
            this.groupResults.Controls.Add(this.label20);
            this.groupResults.Controls.Add(this.label21);
            this.groupResults.Controls.Add(this.label22);
            this.groupResults.Controls.Add(this.lblResultTitle2);
            this.groupResults.Controls.Add(this.lblDenominator2);
            this.groupResults.Controls.Add(this.lblPercent2);
            this.groupResults.Controls.Add(this.lblNumerator2);
            this.groupResults.Controls.Add(this.label13);
            this.groupResults.Controls.Add(this.label14);
            this.groupResults.Controls.Add(this.label15);
            this.groupResults.Controls.Add(this.lblResultTitle1);
            this.groupResults.Controls.Add(this.lblDenominator);
            this.groupResults.Controls.Add(this.lblPercent);
            this.groupResults.Controls.Add(this.lblNumerator);
            this.groupResults.Controls.Add(this.label7);
            this.groupResults.Controls.Add(this.label6);
            this.groupResults.Controls.Add(this.label5);
            this.groupResults.Controls.Add(this.btnSubmit);
            this.groupResults.Location = new System.Drawing.Point(7, 330);
            this.groupResults.Name = "groupResults";
            this.groupResults.Size = new System.Drawing.Size(918, 195);
            this.groupResults.TabIndex = 26;
            this.groupResults.TabStop = false;
            this.groupResults.Text = "Results";
            // 
            // btnPrint
            // 
            this.btnPrint.Enabled = false;
            this.btnPrint.Location = new System.Drawing.Point(332, 154);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(126, 27);
            this.btnPrint.TabIndex = 35;
            this.btnPrint.Text = "View Summary";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 165);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(216, 16);
            this.label10.TabIndex = 34;
            this.label10.Text = "(Double-click result to view patients)";
            // 
            // lblNotMeet3
            // 
            this.lblNotMeet3.AutoSize = true;
            this.lblNotMeet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotMeet3.Location = new System.Drawing.Point(537, 93);
            this.lblNotMeet3.Name = "lblNotMeet3";
            this.lblNotMeet3.Size = new System.Drawing.Size(14, 15);
            this.lblNotMeet3.TabIndex = 33;
            this.lblNotMeet3.Text = "0";
            this.lblNotMeet3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(399, 93);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(137, 15);
            this.label23.TabIndex = 32;
            this.label23.Text = "Does Not Meet Criteria:";
            this.label23.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblNotMeet2
            // 
            this.lblNotMeet2.AutoSize = true;
            this.lblNotMeet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotMeet2.Location = new System.Drawing.Point(345, 93);
            this.lblNotMeet2.Name = "lblNotMeet2";
            this.lblNotMeet2.Size = new System.Drawing.Size(14, 15);
            this.lblNotMeet2.TabIndex = 31;
            this.lblNotMeet2.Text = "0";
            this.lblNotMeet2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.Location = new System.Drawing.Point(203, 93);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(137, 15);
            this.label25.TabIndex = 30;
            this.label25.Text = "Does Not Meet Criteria:";
            this.label25.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblNotMeet
            // 
            this.lblNotMeet.AutoSize = true;
            this.lblNotMeet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotMeet.Location = new System.Drawing.Point(144, 93);
            this.lblNotMeet.Name = "lblNotMeet";
            this.lblNotMeet.Size = new System.Drawing.Size(14, 15);
            this.lblNotMeet.TabIndex = 29;
            this.lblNotMeet.Text = "0";
            this.lblNotMeet.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.Location = new System.Drawing.Point(6, 93);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(137, 15);
            this.label27.TabIndex = 28;
            this.label27.Text = "Does Not Meet Criteria:";
            this.label27.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // lblExceptions3
            // 
            this.lblExceptions3.AutoSize = true;
            this.lblExceptions3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExceptions3.Location = new System.Drawing.Point(537, 128);
            this.lblExceptions3.Name = "lblExceptions3";
            this.lblExceptions3.Size = new System.Drawing.Size(14, 15);
            this.lblExceptions3.TabIndex = 27;
            this.lblExceptions3.Text = "0";
            this.lblExceptions3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(399, 128);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(72, 15);
            this.label18.TabIndex = 26;
            this.label18.Text = "Exclusions:";
            this.label18.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblExceptions2
            // 
            this.lblExceptions2.AutoSize = true;
            this.lblExceptions2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExceptions2.Location = new System.Drawing.Point(345, 128);
            this.lblExceptions2.Name = "lblExceptions2";
            this.lblExceptions2.Size = new System.Drawing.Size(14, 15);
            this.lblExceptions2.TabIndex = 25;
            this.lblExceptions2.Text = "0";
            this.lblExceptions2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(203, 128);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 15);
            this.label16.TabIndex = 24;
            this.label16.Text = "Exclusions:";
            this.label16.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblExceptions
            // 
            this.lblExceptions.AutoSize = true;
            this.lblExceptions.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExceptions.Location = new System.Drawing.Point(144, 128);
            this.lblExceptions.Name = "lblExceptions";
            this.lblExceptions.Size = new System.Drawing.Size(14, 15);
            this.lblExceptions.TabIndex = 23;
            this.lblExceptions.Text = "0";
            this.lblExceptions.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(6, 128);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(72, 15);
            this.label11.TabIndex = 22;
            this.label11.Text = "Exclusions:";
            this.label11.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // lblResultTitle3
            // 
            this.lblResultTitle3.AutoSize = true;
            this.lblResultTitle3.Location = new System.Drawing.Point(399, 24);
            this.lblResultTitle3.Name = "lblResultTitle3";
            this.lblResultTitle3.Size = new System.Drawing.Size(30, 16);
            this.lblResultTitle3.TabIndex = 21;
            this.lblResultTitle3.Text = "N/A";
            this.lblResultTitle3.UseMnemonic = false;
            this.lblResultTitle3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblDenominator3
            // 
            this.lblDenominator3.AutoSize = true;
            this.lblDenominator3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominator3.Location = new System.Drawing.Point(537, 57);
            this.lblDenominator3.Name = "lblDenominator3";
            this.lblDenominator3.Size = new System.Drawing.Size(14, 15);
            this.lblDenominator3.TabIndex = 20;
            this.lblDenominator3.Text = "0";
            this.lblDenominator3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblPercent3
            // 
            this.lblPercent3.AutoSize = true;
            this.lblPercent3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercent3.Location = new System.Drawing.Point(537, 110);
            this.lblPercent3.Name = "lblPercent3";
            this.lblPercent3.Size = new System.Drawing.Size(14, 15);
            this.lblPercent3.TabIndex = 19;
            this.lblPercent3.Text = "0";
            this.lblPercent3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblNumerator3
            // 
            this.lblNumerator3.AutoSize = true;
            this.lblNumerator3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumerator3.Location = new System.Drawing.Point(537, 75);
            this.lblNumerator3.Name = "lblNumerator3";
            this.lblNumerator3.Size = new System.Drawing.Size(14, 15);
            this.lblNumerator3.TabIndex = 18;
            this.lblNumerator3.Text = "0";
            this.lblNumerator3.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(399, 110);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(94, 15);
            this.label20.TabIndex = 17;
            this.label20.Text = "Percent Result:";
            this.label20.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(399, 57);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(109, 15);
            this.label21.TabIndex = 16;
            this.label21.Text = "Eligible Instances:";
            this.label21.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(399, 75);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(83, 15);
            this.label22.TabIndex = 15;
            this.label22.Text = "Meet Criteria:";
            this.label22.DoubleClick += new System.EventHandler(this.patientGroup3_DblClick);
            // 
            // lblResultTitle2
            // 
            this.lblResultTitle2.AutoSize = true;
            this.lblResultTitle2.Location = new System.Drawing.Point(203, 24);
            this.lblResultTitle2.Name = "lblResultTitle2";
            this.lblResultTitle2.Size = new System.Drawing.Size(30, 16);
            this.lblResultTitle2.TabIndex = 14;
            this.lblResultTitle2.Text = "N/A";
            this.lblResultTitle2.UseMnemonic = false;
            this.lblResultTitle2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblDenominator2
            // 
            this.lblDenominator2.AutoSize = true;
            this.lblDenominator2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominator2.Location = new System.Drawing.Point(345, 57);
            this.lblDenominator2.Name = "lblDenominator2";
            this.lblDenominator2.Size = new System.Drawing.Size(14, 15);
            this.lblDenominator2.TabIndex = 13;
            this.lblDenominator2.Text = "0";
            this.lblDenominator2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblPercent2
            // 
            this.lblPercent2.AutoSize = true;
            this.lblPercent2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercent2.Location = new System.Drawing.Point(345, 110);
            this.lblPercent2.Name = "lblPercent2";
            this.lblPercent2.Size = new System.Drawing.Size(14, 15);
            this.lblPercent2.TabIndex = 12;
            this.lblPercent2.Text = "0";
            this.lblPercent2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblNumerator2
            // 
            this.lblNumerator2.AutoSize = true;
            this.lblNumerator2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumerator2.Location = new System.Drawing.Point(345, 75);
            this.lblNumerator2.Name = "lblNumerator2";
            this.lblNumerator2.Size = new System.Drawing.Size(14, 15);
            this.lblNumerator2.TabIndex = 11;
            this.lblNumerator2.Text = "0";
            this.lblNumerator2.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(203, 110);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(94, 15);
            this.label13.TabIndex = 10;
            this.label13.Text = "Percent Result:";
            this.label13.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(203, 57);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(109, 15);
            this.label14.TabIndex = 9;
            this.label14.Text = "Eligible Instances:";
            this.label14.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(203, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 15);
            this.label15.TabIndex = 8;
            this.label15.Text = "Meet Criteria:";
            this.label15.DoubleClick += new System.EventHandler(this.patientGroup2_DblClick);
            // 
            // lblResultTitle1
            // 
            this.lblResultTitle1.AutoSize = true;
            this.lblResultTitle1.Location = new System.Drawing.Point(6, 24);
            this.lblResultTitle1.Name = "lblResultTitle1";
            this.lblResultTitle1.Size = new System.Drawing.Size(42, 16);
            this.lblResultTitle1.TabIndex = 7;
            this.lblResultTitle1.Text = "label9";
            this.lblResultTitle1.UseMnemonic = false;
            this.lblResultTitle1.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // lblDenominator
            // 
            this.lblDenominator.AutoSize = true;
            this.lblDenominator.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominator.Location = new System.Drawing.Point(144, 57);
            this.lblDenominator.Name = "lblDenominator";
            this.lblDenominator.Size = new System.Drawing.Size(14, 15);
            this.lblDenominator.TabIndex = 6;
            this.lblDenominator.Text = "0";
            this.lblDenominator.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercent.Location = new System.Drawing.Point(144, 110);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(14, 15);
            this.lblPercent.TabIndex = 5;
            this.lblPercent.Text = "0";
            this.lblPercent.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // lblNumerator
            // 
            this.lblNumerator.AutoSize = true;
            this.lblNumerator.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumerator.Location = new System.Drawing.Point(144, 75);
            this.lblNumerator.Name = "lblNumerator";
            this.lblNumerator.Size = new System.Drawing.Size(14, 15);
            this.lblNumerator.TabIndex = 4;
            this.lblNumerator.Text = "0";
            this.lblNumerator.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 110);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 15);
            this.label7.TabIndex = 3;
            this.label7.Text = "Percent Result:";
            this.label7.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(6, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 15);
            this.label6.TabIndex = 2;
            this.label6.Text = "Eligible Instances:";
            this.label6.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 15);
            this.label5.TabIndex = 1;
            this.label5.Text = "Meet Criteria:";
            this.label5.DoubleClick += new System.EventHandler(this.patientGroup1_DblClick);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Enabled = false;
            this.btnSubmit.Location = new System.Drawing.Point(464, 154);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(107, 27);
            this.btnSubmit.TabIndex = 0;
            this.btnSubmit.Text = "Save Results";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // optionsGB
            // 
            this.optionsGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.optionsGB.Controls.Add(this.optionsPanel);
            this.optionsGB.Location = new System.Drawing.Point(5, 5);
            this.optionsGB.Name = "optionsGB";
            this.optionsGB.Size = new System.Drawing.Size(920, 287);
            this.optionsGB.TabIndex = 32;
            this.optionsGB.TabStop = false;
            this.optionsGB.Text = "Options";
            // 
            // optionsPanel
            // 
            this.optionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsPanel.AutoScroll = true;
            this.optionsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.optionsPanel.Controls.Add(this.cniPanel3);
            this.optionsPanel.Controls.Add(this.cniPanel2);
            this.optionsPanel.Controls.Add(this.cniPanel1);
            this.optionsPanel.Controls.Add(this.btnDetails);
            this.optionsPanel.Controls.Add(this.mipsSubmissionTypeLbl);
            this.optionsPanel.Controls.Add(this.setDocMainBtn);
            this.optionsPanel.Controls.Add(this.tinTB);
            this.optionsPanel.Controls.Add(this.tinLbl);
            this.optionsPanel.Controls.Add(this.npiTB);
            this.optionsPanel.Controls.Add(this.npiLbl);
            this.optionsPanel.Controls.Add(this.label9);
            this.optionsPanel.Controls.Add(this.removeAllDocsBtn);
            this.optionsPanel.Controls.Add(this.dataGridView1);
            this.optionsPanel.Controls.Add(this.addAllDocsBtn);
            this.optionsPanel.Controls.Add(this.groupBox1);
            this.optionsPanel.Controls.Add(this.removeDocBtn);
            this.optionsPanel.Controls.Add(this.empCmbBx);
            this.optionsPanel.Controls.Add(this.addDocBtn);
            this.optionsPanel.Controls.Add(this.btnSelectAll);
            this.optionsPanel.Controls.Add(this.empLV);
            this.optionsPanel.Controls.Add(this.btnDeselect);
            this.optionsPanel.Location = new System.Drawing.Point(6, 21);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new System.Drawing.Size(908, 260);
            this.optionsPanel.TabIndex = 0;
            // 
            // cniPanel3
            // 
            this.cniPanel3.Controls.Add(this.mipsIndividualRadBtn);
            this.cniPanel3.Controls.Add(this.mipsGroupRadBtn);
            this.cniPanel3.Controls.Add(this.mipsNoneRadBtn);
            this.cniPanel3.Location = new System.Drawing.Point(167, 267);
            this.cniPanel3.Name = "cniPanel3";
            this.cniPanel3.Size = new System.Drawing.Size(428, 26);
            this.cniPanel3.TabIndex = 49;
            // 
            // mipsIndividualRadBtn
            // 
            this.mipsIndividualRadBtn.AutoSize = true;
            this.mipsIndividualRadBtn.Location = new System.Drawing.Point(70, 3);
            this.mipsIndividualRadBtn.Name = "mipsIndividualRadBtn";
            this.mipsIndividualRadBtn.Size = new System.Drawing.Size(78, 20);
            this.mipsIndividualRadBtn.TabIndex = 44;
            this.mipsIndividualRadBtn.TabStop = true;
            this.mipsIndividualRadBtn.Text = "Individual";
            this.mipsIndividualRadBtn.UseVisualStyleBackColor = true;
            // 
            // mipsGroupRadBtn
            // 
            this.mipsGroupRadBtn.AutoSize = true;
            this.mipsGroupRadBtn.Location = new System.Drawing.Point(3, 3);
            this.mipsGroupRadBtn.Name = "mipsGroupRadBtn";
            this.mipsGroupRadBtn.Size = new System.Drawing.Size(61, 20);
            this.mipsGroupRadBtn.TabIndex = 45;
            this.mipsGroupRadBtn.TabStop = true;
            this.mipsGroupRadBtn.Text = "Group";
            this.mipsGroupRadBtn.UseVisualStyleBackColor = true;
            // 
            // mipsNoneRadBtn
            // 
            this.mipsNoneRadBtn.AutoSize = true;
            this.mipsNoneRadBtn.Location = new System.Drawing.Point(154, 3);
            this.mipsNoneRadBtn.Name = "mipsNoneRadBtn";
            this.mipsNoneRadBtn.Size = new System.Drawing.Size(56, 20);
            this.mipsNoneRadBtn.TabIndex = 46;
            this.mipsNoneRadBtn.TabStop = true;
            this.mipsNoneRadBtn.Text = "None";
            this.mipsNoneRadBtn.UseVisualStyleBackColor = true;
            // 
            // cniPanel2
            // 
            this.cniPanel2.Controls.Add(this.tinGroupRadBtn);
            this.cniPanel2.Controls.Add(this.tinMainDocRadBtn);
            this.cniPanel2.Controls.Add(this.tinCustomRadBtn);
            this.cniPanel2.Location = new System.Drawing.Point(249, 228);
            this.cniPanel2.Name = "cniPanel2";
            this.cniPanel2.Size = new System.Drawing.Size(543, 26);
            this.cniPanel2.TabIndex = 48;
            // 
            // tinGroupRadBtn
            // 
            this.tinGroupRadBtn.AutoSize = true;
            this.tinGroupRadBtn.Location = new System.Drawing.Point(3, 3);
            this.tinGroupRadBtn.Name = "tinGroupRadBtn";
            this.tinGroupRadBtn.Size = new System.Drawing.Size(200, 20);
            this.tinGroupRadBtn.TabIndex = 39;
            this.tinGroupRadBtn.TabStop = true;
            this.tinGroupRadBtn.Text = "Group TIN (Admin->Company)";
            this.tinGroupRadBtn.UseVisualStyleBackColor = true;
            this.tinGroupRadBtn.CheckedChanged += new System.EventHandler(this.tinGroupRadBtn_CheckedChanged);
            // 
            // tinMainDocRadBtn
            // 
            this.tinMainDocRadBtn.AutoSize = true;
            this.tinMainDocRadBtn.Location = new System.Drawing.Point(211, 3);
            this.tinMainDocRadBtn.Name = "tinMainDocRadBtn";
            this.tinMainDocRadBtn.Size = new System.Drawing.Size(245, 20);
            this.tinMainDocRadBtn.TabIndex = 40;
            this.tinMainDocRadBtn.TabStop = true;
            this.tinMainDocRadBtn.Text = "Main Doctor TIN (Admin->Employees)";
            this.tinMainDocRadBtn.UseVisualStyleBackColor = true;
            this.tinMainDocRadBtn.CheckedChanged += new System.EventHandler(this.tinMainDocRadBtn_CheckedChanged);
            // 
            // tinCustomRadBtn
            // 
            this.tinCustomRadBtn.AutoSize = true;
            this.tinCustomRadBtn.Location = new System.Drawing.Point(464, 3);
            this.tinCustomRadBtn.Name = "tinCustomRadBtn";
            this.tinCustomRadBtn.Size = new System.Drawing.Size(71, 20);
            this.tinCustomRadBtn.TabIndex = 41;
            this.tinCustomRadBtn.TabStop = true;
            this.tinCustomRadBtn.Text = "Custom";
            this.tinCustomRadBtn.UseVisualStyleBackColor = true;
            this.tinCustomRadBtn.CheckedChanged += new System.EventHandler(this.tinCustomRadBtn_CheckedChanged);
            // 
            // cniPanel1
            // 
            this.cniPanel1.Controls.Add(this.npiGroupRadBtn);
            this.cniPanel1.Controls.Add(this.npiMainDocRadBtn);
            this.cniPanel1.Controls.Add(this.npiCustomRadBtn);
            this.cniPanel1.Location = new System.Drawing.Point(249, 197);
            this.cniPanel1.Name = "cniPanel1";
            this.cniPanel1.Size = new System.Drawing.Size(543, 26);
            this.cniPanel1.TabIndex = 47;
            // 
            // npiGroupRadBtn
            // 
            this.npiGroupRadBtn.AutoSize = true;
            this.npiGroupRadBtn.Location = new System.Drawing.Point(3, 4);
            this.npiGroupRadBtn.Name = "npiGroupRadBtn";
            this.npiGroupRadBtn.Size = new System.Drawing.Size(202, 20);
            this.npiGroupRadBtn.TabIndex = 34;
            this.npiGroupRadBtn.TabStop = true;
            this.npiGroupRadBtn.Text = "Group NPI (Admin->Company)";
            this.npiGroupRadBtn.UseVisualStyleBackColor = true;
            this.npiGroupRadBtn.CheckedChanged += new System.EventHandler(this.npiGroupRadBtn_CheckedChanged);
            // 
            // npiMainDocRadBtn
            // 
            this.npiMainDocRadBtn.AutoSize = true;
            this.npiMainDocRadBtn.Location = new System.Drawing.Point(211, 4);
            this.npiMainDocRadBtn.Name = "npiMainDocRadBtn";
            this.npiMainDocRadBtn.Size = new System.Drawing.Size(247, 20);
            this.npiMainDocRadBtn.TabIndex = 35;
            this.npiMainDocRadBtn.TabStop = true;
            this.npiMainDocRadBtn.Text = "Main Doctor NPI (Admin->Employees)";
            this.npiMainDocRadBtn.UseVisualStyleBackColor = true;
            this.npiMainDocRadBtn.CheckedChanged += new System.EventHandler(this.npiMainDocRadBtn_CheckedChanged);
            // 
            // npiCustomRadBtn
            // 
            this.npiCustomRadBtn.AutoSize = true;
            this.npiCustomRadBtn.Location = new System.Drawing.Point(464, 4);
            this.npiCustomRadBtn.Name = "npiCustomRadBtn";
            this.npiCustomRadBtn.Size = new System.Drawing.Size(71, 20);
            this.npiCustomRadBtn.TabIndex = 36;
            this.npiCustomRadBtn.TabStop = true;
            this.npiCustomRadBtn.Text = "Custom";
            this.npiCustomRadBtn.UseVisualStyleBackColor = true;
            this.npiCustomRadBtn.CheckedChanged += new System.EventHandler(this.npiCustomRadBtn_CheckedChanged);
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(217, 488);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(67, 27);
            this.btnDetails.TabIndex = 15;
            this.btnDetails.Text = "Details";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // mipsSubmissionTypeLbl
            // 
            this.mipsSubmissionTypeLbl.AutoSize = true;
            this.mipsSubmissionTypeLbl.Location = new System.Drawing.Point(13, 270);
            this.mipsSubmissionTypeLbl.Name = "mipsSubmissionTypeLbl";
            this.mipsSubmissionTypeLbl.Size = new System.Drawing.Size(147, 16);
            this.mipsSubmissionTypeLbl.TabIndex = 43;
            this.mipsSubmissionTypeLbl.Text = "MIPS Submission Type:";
            // 
            // setDocMainBtn
            // 
            this.setDocMainBtn.Location = new System.Drawing.Point(417, 5);
            this.setDocMainBtn.Name = "setDocMainBtn";
            this.setDocMainBtn.Size = new System.Drawing.Size(134, 24);
            this.setDocMainBtn.TabIndex = 42;
            this.setDocMainBtn.Text = "Set as Main Doctor";
            this.setDocMainBtn.UseVisualStyleBackColor = true;
            this.setDocMainBtn.Click += new System.EventHandler(this.setDocMainBtn_Click);
            // 
            // tinTB
            // 
            this.tinTB.Location = new System.Drawing.Point(52, 230);
            this.tinTB.Name = "tinTB";
            this.tinTB.Size = new System.Drawing.Size(177, 22);
            this.tinTB.TabIndex = 38;
            // 
            // tinLbl
            // 
            this.tinLbl.AutoSize = true;
            this.tinLbl.Location = new System.Drawing.Point(13, 233);
            this.tinLbl.Name = "tinLbl";
            this.tinLbl.Size = new System.Drawing.Size(31, 16);
            this.tinLbl.TabIndex = 37;
            this.tinLbl.Text = "TIN:";
            // 
            // npiTB
            // 
            this.npiTB.Location = new System.Drawing.Point(52, 199);
            this.npiTB.Name = "npiTB";
            this.npiTB.Size = new System.Drawing.Size(177, 22);
            this.npiTB.TabIndex = 33;
            // 
            // npiLbl
            // 
            this.npiLbl.AutoSize = true;
            this.npiLbl.Location = new System.Drawing.Point(13, 202);
            this.npiLbl.Name = "npiLbl";
            this.npiLbl.Size = new System.Drawing.Size(33, 16);
            this.npiLbl.TabIndex = 32;
            this.npiLbl.Text = "NPI:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 16);
            this.label9.TabIndex = 19;
            this.label9.Text = "Doctor:";
            // 
            // removeAllDocsBtn
            // 
            this.removeAllDocsBtn.Location = new System.Drawing.Point(653, 5);
            this.removeAllDocsBtn.Name = "removeAllDocsBtn";
            this.removeAllDocsBtn.Size = new System.Drawing.Size(83, 24);
            this.removeAllDocsBtn.TabIndex = 31;
            this.removeAllDocsBtn.Text = "Remove All";
            this.removeAllDocsBtn.UseVisualStyleBackColor = true;
            this.removeAllDocsBtn.Click += new System.EventHandler(this.removeAllDocsBtn_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectColumn,
            this.measureColumn,
            this.rate1Column,
            this.rate2Column,
            this.rate3Column});
            this.dataGridView1.Location = new System.Drawing.Point(1, 306);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 16;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(833, 176);
            this.dataGridView1.TabIndex = 22;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // selectColumn
            // 
            this.selectColumn.HeaderText = "";
            this.selectColumn.Name = "selectColumn";
            this.selectColumn.ReadOnly = true;
            this.selectColumn.Width = 30;
            // 
            // measureColumn
            // 
            this.measureColumn.HeaderText = "Measure";
            this.measureColumn.Name = "measureColumn";
            this.measureColumn.ReadOnly = true;
            this.measureColumn.Width = 1000;
            // 
            // rate1Column
            // 
            this.rate1Column.HeaderText = "Rate";
            this.rate1Column.Name = "rate1Column";
            this.rate1Column.ReadOnly = true;
            this.rate1Column.Visible = false;
            // 
            // rate2Column
            // 
            this.rate2Column.HeaderText = "Rate 2";
            this.rate2Column.Name = "rate2Column";
            this.rate2Column.ReadOnly = true;
            this.rate2Column.Visible = false;
            // 
            // rate3Column
            // 
            this.rate3Column.HeaderText = "Rate 3";
            this.rate3Column.Name = "rate3Column";
            this.rate3Column.ReadOnly = true;
            this.rate3Column.Visible = false;
            // 
            // addAllDocsBtn
            // 
            this.addAllDocsBtn.Location = new System.Drawing.Point(591, 5);
            this.addAllDocsBtn.Name = "addAllDocsBtn";
            this.addAllDocsBtn.Size = new System.Drawing.Size(59, 24);
            this.addAllDocsBtn.TabIndex = 30;
            this.addAllDocsBtn.Text = "Add All";
            this.addAllDocsBtn.UseVisualStyleBackColor = true;
            this.addAllDocsBtn.Click += new System.EventHandler(this.addAllDocsBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.comboField4);
            this.groupBox1.Controls.Add(this.btnFindField4);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboField3);
            this.groupBox1.Controls.Add(this.btnFindField3);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboField2);
            this.groupBox1.Controls.Add(this.btnFindField2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboField1);
            this.groupBox1.Controls.Add(this.btnFindField);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(1, 521);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(833, 128);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Medical Record Fields";
            // 
            // comboField4
            // 
            this.comboField4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField4.FormattingEnabled = true;
            this.comboField4.Location = new System.Drawing.Point(284, 93);
            this.comboField4.Name = "comboField4";
            this.comboField4.Size = new System.Drawing.Size(157, 24);
            this.comboField4.TabIndex = 14;
            this.comboField4.SelectedIndexChanged += new System.EventHandler(this.comboField4_SelectedIndexChanged);
            // 
            // btnFindField4
            // 
            this.btnFindField4.Location = new System.Drawing.Point(447, 93);
            this.btnFindField4.Name = "btnFindField4";
            this.btnFindField4.Size = new System.Drawing.Size(75, 23);
            this.btnFindField4.TabIndex = 13;
            this.btnFindField4.Text = "Find";
            this.btnFindField4.UseVisualStyleBackColor = true;
            this.btnFindField4.Click += new System.EventHandler(this.btnFindField4_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(281, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "Field ID 3";
            // 
            // comboField3
            // 
            this.comboField3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField3.FormattingEnabled = true;
            this.comboField3.Location = new System.Drawing.Point(9, 93);
            this.comboField3.Name = "comboField3";
            this.comboField3.Size = new System.Drawing.Size(157, 24);
            this.comboField3.TabIndex = 10;
            this.comboField3.SelectedIndexChanged += new System.EventHandler(this.comboField3_SelectedIndexChanged);
            // 
            // btnFindField3
            // 
            this.btnFindField3.Location = new System.Drawing.Point(172, 93);
            this.btnFindField3.Name = "btnFindField3";
            this.btnFindField3.Size = new System.Drawing.Size(75, 23);
            this.btnFindField3.TabIndex = 9;
            this.btnFindField3.Text = "Find";
            this.btnFindField3.UseVisualStyleBackColor = true;
            this.btnFindField3.Click += new System.EventHandler(this.btnFindField3_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Field ID 3";
            // 
            // comboField2
            // 
            this.comboField2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField2.FormattingEnabled = true;
            this.comboField2.Location = new System.Drawing.Point(284, 43);
            this.comboField2.Name = "comboField2";
            this.comboField2.Size = new System.Drawing.Size(157, 24);
            this.comboField2.TabIndex = 7;
            this.comboField2.SelectedIndexChanged += new System.EventHandler(this.comboField2_SelectedIndexChanged);
            // 
            // btnFindField2
            // 
            this.btnFindField2.Location = new System.Drawing.Point(447, 43);
            this.btnFindField2.Name = "btnFindField2";
            this.btnFindField2.Size = new System.Drawing.Size(75, 23);
            this.btnFindField2.TabIndex = 6;
            this.btnFindField2.Text = "Find";
            this.btnFindField2.UseVisualStyleBackColor = true;
            this.btnFindField2.Click += new System.EventHandler(this.btnFindField2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Field ID 2";
            // 
            // comboField1
            // 
            this.comboField1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboField1.FormattingEnabled = true;
            this.comboField1.Location = new System.Drawing.Point(9, 43);
            this.comboField1.Name = "comboField1";
            this.comboField1.Size = new System.Drawing.Size(157, 24);
            this.comboField1.TabIndex = 4;
            this.comboField1.SelectedIndexChanged += new System.EventHandler(this.comboField1_SelectedIndexChanged);
            // 
            // btnFindField
            // 
            this.btnFindField.Location = new System.Drawing.Point(172, 43);
            this.btnFindField.Name = "btnFindField";
            this.btnFindField.Size = new System.Drawing.Size(75, 23);
            this.btnFindField.TabIndex = 3;
            this.btnFindField.Text = "Find";
            this.btnFindField.UseVisualStyleBackColor = true;
            this.btnFindField.Click += new System.EventHandler(this.btnFindField_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Field ID 1";
            // 
            // removeDocBtn
            // 
            this.removeDocBtn.Location = new System.Drawing.Point(344, 5);
            this.removeDocBtn.Name = "removeDocBtn";
            this.removeDocBtn.Size = new System.Drawing.Size(67, 24);
            this.removeDocBtn.TabIndex = 29;
            this.removeDocBtn.Text = "Remove";
            this.removeDocBtn.UseVisualStyleBackColor = true;
            this.removeDocBtn.Click += new System.EventHandler(this.removeDocBtn_Click);
            // 
            // empCmbBx
            // 
            this.empCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.empCmbBx.FormattingEnabled = true;
            this.empCmbBx.Location = new System.Drawing.Point(59, 6);
            this.empCmbBx.Name = "empCmbBx";
            this.empCmbBx.Size = new System.Drawing.Size(189, 24);
            this.empCmbBx.TabIndex = 18;
            this.empCmbBx.SelectedIndexChanged += new System.EventHandler(this.comboEmployees_SelectedIndexChanged);
            // 
            // addDocBtn
            // 
            this.addDocBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addDocBtn.Location = new System.Drawing.Point(290, 5);
            this.addDocBtn.Name = "addDocBtn";
            this.addDocBtn.Size = new System.Drawing.Size(46, 24);
            this.addDocBtn.TabIndex = 28;
            this.addDocBtn.Text = "Add";
            this.addDocBtn.UseVisualStyleBackColor = true;
            this.addDocBtn.Click += new System.EventHandler(this.addDocBtn_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(1, 488);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(102, 27);
            this.btnSelectAll.TabIndex = 23;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // empLV
            // 
            this.empLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.empLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docNameCol,
            this.docNpiCol,
            this.docTinCol,
            this.mainDocCol});
            this.empLV.FullRowSelect = true;
            this.empLV.GridLines = true;
            this.empLV.Location = new System.Drawing.Point(2, 36);
            this.empLV.Name = "empLV";
            this.empLV.Size = new System.Drawing.Size(866, 152);
            this.empLV.TabIndex = 27;
            this.empLV.UseCompatibleStateImageBehavior = false;
            this.empLV.View = System.Windows.Forms.View.Details;
            // 
            // docNameCol
            // 
            this.docNameCol.Text = "Doctor";
            this.docNameCol.Width = 477;
            // 
            // docNpiCol
            // 
            this.docNpiCol.Text = "NPI";
            this.docNpiCol.Width = 137;
            // 
            // docTinCol
            // 
            this.docTinCol.Text = "TIN";
            this.docTinCol.Width = 125;
            // 
            // mainDocCol
            // 
            this.mainDocCol.Text = "Is Main Doctor";
            this.mainDocCol.Width = 99;
            // 
            // btnDeselect
            // 
            this.btnDeselect.Location = new System.Drawing.Point(109, 488);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(102, 27);
            this.btnDeselect.TabIndex = 24;
            this.btnDeselect.Text = "Deselect All";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // progressPanel
            // 
            this.progressPanel.Controls.Add(this.label8);
            this.progressPanel.Controls.Add(this.progressBar1);
            this.progressPanel.Controls.Add(this.btnCancel);
            this.progressPanel.Location = new System.Drawing.Point(0, 0);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(920, 80);
            this.progressPanel.TabIndex = 33;
            this.progressPanel.Visible = false;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(3, 3);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(567, 19);
            this.label8.TabIndex = 16;
            this.label8.Text = "Calculating...";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(7, 25);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(907, 23);
            this.progressBar1.TabIndex = 15;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(404, 54);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            this.dataGridViewCheckBoxColumn1.Width = 30;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Measure";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 1000;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Rate";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Rate 2";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Visible = false;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Rate 3";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // repPage_CQM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 532);
            this.Controls.Add(this.optionsGB);
            this.Controls.Add(this.groupResults);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.progressPanel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 5);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(950, 571);
            this.Name = "repPage_CQM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Clinical Quality Measures";
            this.groupResults.ResumeLayout(false);
            this.groupResults.PerformLayout();
            this.optionsGB.ResumeLayout(false);
            this.optionsPanel.ResumeLayout(false);
            this.optionsPanel.PerformLayout();
            this.cniPanel3.ResumeLayout(false);
            this.cniPanel3.PerformLayout();
            this.cniPanel2.ResumeLayout(false);
            this.cniPanel2.PerformLayout();
            this.cniPanel1.ResumeLayout(false);
            this.cniPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.progressPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFindField;
        private System.Windows.Forms.ComboBox comboField1;
        private System.Windows.Forms.ComboBox comboField2;
        private System.Windows.Forms.Button btnFindField2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboField3;
        private System.Windows.Forms.Button btnFindField3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label lblNotMeet2;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblNotMeet;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label lblExceptions3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblExceptions2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lblExceptions;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblResultTitle3;
        private System.Windows.Forms.Label lblDenominator3;
        private System.Windows.Forms.Label lblPercent3;
        private System.Windows.Forms.Label lblNumerator3;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label lblResultTitle2;
        private System.Windows.Forms.Label lblDenominator2;
        private System.Windows.Forms.Label lblPercent2;
        private System.Windows.Forms.Label lblNumerator2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lblResultTitle1;
        private System.Windows.Forms.Label lblDenominator;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Label lblNumerator;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox empCmbBx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker bw;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.GroupBox groupResults;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblNotMeet3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.Button btnFindField4;
        private System.Windows.Forms.ComboBox comboField4;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn measureColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn rate1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn rate2Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn rate3Column;
        private normeto.libs.NORMETOListView empLV;
        private System.Windows.Forms.ColumnHeader docNameCol;
        private System.Windows.Forms.ColumnHeader mainDocCol;
        private System.Windows.Forms.Button addDocBtn;
        private System.Windows.Forms.Button removeDocBtn;
        private System.Windows.Forms.Button addAllDocsBtn;
        private System.Windows.Forms.Button removeAllDocsBtn;
        private System.Windows.Forms.ColumnHeader docNpiCol;
        private System.Windows.Forms.ColumnHeader docTinCol;
        private System.Windows.Forms.GroupBox optionsGB;
        private normeto.libs.NORMETOPanel optionsPanel;
        private System.Windows.Forms.RadioButton tinCustomRadBtn;
        private System.Windows.Forms.RadioButton tinMainDocRadBtn;
        private System.Windows.Forms.RadioButton tinGroupRadBtn;
        private System.Windows.Forms.Button setDocMainBtn;
        private normeto.libs.NORMETOPanel progressPanel;
        private System.Windows.Forms.RadioButton mipsGroupRadBtn;
        private System.Windows.Forms.RadioButton mipsIndividualRadBtn;
        private System.Windows.Forms.Label mipsSubmissionTypeLbl;
        private System.Windows.Forms.RadioButton mipsNoneRadBtn;
        private normeto.libs.NORMETOPanel cniPanel3;
        private normeto.libs.NORMETOPanel cniPanel2;
        private System.Windows.Forms.RadioButton npiCustomRadBtn;
        private System.Windows.Forms.RadioButton npiMainDocRadBtn;
        private System.Windows.Forms.RadioButton npiGroupRadBtn;
        private normeto.libs.NORMETOPanel cniPanel1;
        private normeto.libs.NORMETOTextBox tinTB;
        private System.Windows.Forms.Label tinLbl;
        private normeto.libs.NORMETOTextBox npiTB;
        private System.Windows.Forms.Label npiLbl;
    }
}
