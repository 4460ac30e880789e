using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Callaren
{
    partial class repPage_MeaningfulUse
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_MeaningfulUse));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnShowPatients = new System.Windows.Forms.Button();
            this.btnCalc = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.bw = new System.ComponentModel.BackgroundWorker();
            this.empCmbBx = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.removeAllDocsBtn = new System.Windows.Forms.Button();
            this.addAllDocsBtn = new System.Windows.Forms.Button();
            this.removeDocBtn = new System.Windows.Forms.Button();
            this.addDocBtn = new System.Windows.Forms.Button();
            this.empLV = new normeto.libs.NORMETOListView();
            this.docNameCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.npiCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.optionsGB = new normeto.libs.NORMETOGroupBox();
            this.cniPanel1 = new normeto.libs.NORMETOPanel();
            this.cniPanel3 = new normeto.libs.NORMETOPanel();
            this.mipsIndividualRadBtn = new System.Windows.Forms.RadioButton();
            this.mipsGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.mipsSubmissionTypeLbl = new System.Windows.Forms.Label();
            this.cniPanel2 = new normeto.libs.NORMETOPanel();
            this.npiGroupRadBtn = new System.Windows.Forms.RadioButton();
            this.npiCustomRadBtn = new System.Windows.Forms.RadioButton();
            this.npiTB = new normeto.libs.NORMETOTextBox();
            this.npiLbl = new System.Windows.Forms.Label();
            this.includeTestPatientsCB = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.optionsGB.SuspendLayout();
            this.cniPanel1.SuspendLayout();
            this.cniPanel3.SuspendLayout();
            this.cniPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnShowPatients);
            this.groupBox1.Controls.Add(this.btnCalc);
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(10, 285);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(835, 241);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Results";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(28, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(275, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "(Double-click test name for description of criteria)";
            // 
            // btnShowPatients
            // 
            this.btnShowPatients.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowPatients.Enabled = false;
            this.btnShowPatients.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShowPatients.Location = new System.Drawing.Point(7, 204);
            this.btnShowPatients.Name = "btnShowPatients";
            this.btnShowPatients.Size = new System.Drawing.Size(100, 27);
            this.btnShowPatients.TabIndex = 3;
            this.btnShowPatients.Text = "Show Patients";
            this.btnShowPatients.UseVisualStyleBackColor = true;
            this.btnShowPatients.Click += new System.EventHandler(this.btnShowPatients_Click);
            // 
            // btnCalc
            // 
            this.btnCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCalc.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalc.Location = new System.Drawing.Point(411, 203);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(100, 27);
            this.btnCalc.TabIndex = 1;
            this.btnCalc.Text = "Calculate";
            this.btnCalc.UseVisualStyleBackColor = true;
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(7, 44);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(822, 154);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Measure";
            this.columnHeader1.Width = 517;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Numerator";
            this.columnHeader2.Width = 85;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Denominator";
            this.columnHeader3.Width = 94;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Percent";
            this.columnHeader4.Width = 85;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(113, 207);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(716, 23);
            this.progressBar1.TabIndex = 2;
            this.progressBar1.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(648, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Meaningful Use Measures Report";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(666, 8);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(90, 23);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintToFile.Location = new System.Drawing.Point(762, 8);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(90, 23);
            this.btnPrintToFile.TabIndex = 3;
            this.btnPrintToFile.Text = "Print To File";
            this.btnPrintToFile.UseVisualStyleBackColor = true;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // bw
            // 
            this.bw.WorkerReportsProgress = true;
            this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
            this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
            this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
            // 
            // empCmbBx
            // 
            this.empCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.empCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.empCmbBx.FormattingEnabled = true;
            this.empCmbBx.Items.AddRange(new object[] {
            "All Doctors"});
            this.empCmbBx.Location = new System.Drawing.Point(59, 36);
            this.empCmbBx.Name = "empCmbBx";
            this.empCmbBx.Size = new System.Drawing.Size(172, 24);
            this.empCmbBx.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "Doctor:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(90, 529);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(592, 73);
            this.label4.TabIndex = 6;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBox1.Image = global::Callaren.Properties.Resources.RALNEDOR_logo_small2;
            this.pictureBox1.Location = new System.Drawing.Point(8, 543);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(76, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(4, 35);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(602, 22);
            this.label5.TabIndex = 8;
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // removeAllDocsBtn
            // 
            this.removeAllDocsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeAllDocsBtn.Location = new System.Drawing.Point(705, 36);
            this.removeAllDocsBtn.Name = "removeAllDocsBtn";
            this.removeAllDocsBtn.Size = new System.Drawing.Size(98, 24);
            this.removeAllDocsBtn.TabIndex = 35;
            this.removeAllDocsBtn.Text = "Remove All";
            this.removeAllDocsBtn.UseVisualStyleBackColor = true;
            this.removeAllDocsBtn.Click += new System.EventHandler(this.removeAllDocsBtn_Click);
            // 
            // addAllDocsBtn
            // 
            this.addAllDocsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addAllDocsBtn.Location = new System.Drawing.Point(643, 36);
            this.addAllDocsBtn.Name = "addAllDocsBtn";
            this.addAllDocsBtn.Size = new System.Drawing.Size(59, 24);
            this.addAllDocsBtn.TabIndex = 34;
            this.addAllDocsBtn.Text = "Add All";
            this.addAllDocsBtn.UseVisualStyleBackColor = true;
            this.addAllDocsBtn.Click += new System.EventHandler(this.addAllDocsBtn_Click);
            // 
            // removeDocBtn
            // 
            this.removeDocBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeDocBtn.Location = new System.Drawing.Point(327, 35);
            this.removeDocBtn.Name = "removeDocBtn";
            this.removeDocBtn.Size = new System.Drawing.Size(67, 24);
            this.removeDocBtn.TabIndex = 33;
            this.removeDocBtn.Text = "Remove";
            this.removeDocBtn.UseVisualStyleBackColor = true;
            this.removeDocBtn.Click += new System.EventHandler(this.removeDocBtn_Click);
            // 
            // addDocBtn
            // 
            this.addDocBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addDocBtn.Location = new System.Drawing.Point(237, 35);
            this.addDocBtn.Name = "addDocBtn";
            this.addDocBtn.Size = new System.Drawing.Size(46, 24);
            this.addDocBtn.TabIndex = 32;
            this.addDocBtn.Text = "Add";
            this.addDocBtn.UseVisualStyleBackColor = true;
            this.addDocBtn.Click += new System.EventHandler(this.addDocBtn_Click);
            // 
            // empLV
            // 
            this.empLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.empLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docNameCol,
            this.npiCol});
            this.empLV.FullRowSelect = true;
            this.empLV.GridLines = true;
            this.empLV.Location = new System.Drawing.Point(4, 66);
            this.empLV.Name = "empLV";
            this.empLV.Size = new System.Drawing.Size(799, 152);
            this.empLV.TabIndex = 36;
            this.empLV.UseCompatibleStateImageBehavior = false;
            this.empLV.View = System.Windows.Forms.View.Details;
            // 
            // docNameCol
            // 
            this.docNameCol.Text = "Doctor";
            this.docNameCol.Width = 597;
            // 
            // npiCol
            // 
            this.npiCol.Text = "NPI";
            this.npiCol.Width = 165;
            // 
            // optionsGB
            // 
            this.optionsGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGB.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.optionsGB.Controls.Add(this.cniPanel1);
            this.optionsGB.Location = new System.Drawing.Point(10, 60);
            this.optionsGB.Name = "optionsGB";
            this.optionsGB.Size = new System.Drawing.Size(835, 219);
            this.optionsGB.TabIndex = 37;
            this.optionsGB.TabStop = false;
            this.optionsGB.Text = "Options";
            // 
            // cniPanel1
            // 
            this.cniPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cniPanel1.AutoScroll = true;
            this.cniPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cniPanel1.Controls.Add(this.includeTestPatientsCB);
            this.cniPanel1.Controls.Add(this.cniPanel3);
            this.cniPanel1.Controls.Add(this.mipsSubmissionTypeLbl);
            this.cniPanel1.Controls.Add(this.cniPanel2);
            this.cniPanel1.Controls.Add(this.npiTB);
            this.cniPanel1.Controls.Add(this.npiLbl);
            this.cniPanel1.Controls.Add(this.label2);
            this.cniPanel1.Controls.Add(this.removeDocBtn);
            this.cniPanel1.Controls.Add(this.empLV);
            this.cniPanel1.Controls.Add(this.addAllDocsBtn);
            this.cniPanel1.Controls.Add(this.empCmbBx);
            this.cniPanel1.Controls.Add(this.addDocBtn);
            this.cniPanel1.Controls.Add(this.removeAllDocsBtn);
            this.cniPanel1.Location = new System.Drawing.Point(3, 20);
            this.cniPanel1.Name = "cniPanel1";
            this.cniPanel1.Size = new System.Drawing.Size(826, 193);
            this.cniPanel1.TabIndex = 37;
            // 
            // cniPanel3
            // 
            this.cniPanel3.Controls.Add(this.mipsIndividualRadBtn);
            this.cniPanel3.Controls.Add(this.mipsGroupRadBtn);
            this.cniPanel3.Location = new System.Drawing.Point(157, 269);
            this.cniPanel3.Name = "cniPanel3";
            this.cniPanel3.Size = new System.Drawing.Size(154, 26);
            this.cniPanel3.TabIndex = 52;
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
            this.mipsIndividualRadBtn.CheckedChanged += new System.EventHandler(this.mipsIndividualRadBtn_CheckedChanged);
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
            this.mipsGroupRadBtn.CheckedChanged += new System.EventHandler(this.mipsGroupRadBtn_CheckedChanged);
            // 
            // mipsSubmissionTypeLbl
            // 
            this.mipsSubmissionTypeLbl.AutoSize = true;
            this.mipsSubmissionTypeLbl.Location = new System.Drawing.Point(3, 272);
            this.mipsSubmissionTypeLbl.Name = "mipsSubmissionTypeLbl";
            this.mipsSubmissionTypeLbl.Size = new System.Drawing.Size(147, 16);
            this.mipsSubmissionTypeLbl.TabIndex = 51;
            this.mipsSubmissionTypeLbl.Text = "MIPS Submission Type:";
            // 
            // cniPanel2
            // 
            this.cniPanel2.Controls.Add(this.npiGroupRadBtn);
            this.cniPanel2.Controls.Add(this.npiCustomRadBtn);
            this.cniPanel2.Location = new System.Drawing.Point(273, 230);
            this.cniPanel2.Name = "cniPanel2";
            this.cniPanel2.Size = new System.Drawing.Size(290, 26);
            this.cniPanel2.TabIndex = 50;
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
            // npiCustomRadBtn
            // 
            this.npiCustomRadBtn.AutoSize = true;
            this.npiCustomRadBtn.Location = new System.Drawing.Point(211, 4);
            this.npiCustomRadBtn.Name = "npiCustomRadBtn";
            this.npiCustomRadBtn.Size = new System.Drawing.Size(71, 20);
            this.npiCustomRadBtn.TabIndex = 36;
            this.npiCustomRadBtn.TabStop = true;
            this.npiCustomRadBtn.Text = "Custom";
            this.npiCustomRadBtn.UseVisualStyleBackColor = true;
            this.npiCustomRadBtn.CheckedChanged += new System.EventHandler(this.npiCustomRadBtn_CheckedChanged);
            // 
            // npiTB
            // 
            this.npiTB.Location = new System.Drawing.Point(80, 233);
            this.npiTB.Name = "npiTB";
            this.npiTB.Size = new System.Drawing.Size(177, 22);
            this.npiTB.TabIndex = 49;
            // 
            // npiLbl
            // 
            this.npiLbl.AutoSize = true;
            this.npiLbl.Location = new System.Drawing.Point(3, 235);
            this.npiLbl.Name = "npiLbl";
            this.npiLbl.Size = new System.Drawing.Size(72, 16);
            this.npiLbl.TabIndex = 48;
            this.npiLbl.Text = "Group NPI:";
            // 
            // includeTestPatientsCB
            // 
            this.includeTestPatientsCB.AutoSize = true;
            this.includeTestPatientsCB.Font = new System.Drawing.Font("Arial", 9.75F);
            this.includeTestPatientsCB.Location = new System.Drawing.Point(5, 4);
            this.includeTestPatientsCB.Name = "includeTestPatientsCB";
            this.includeTestPatientsCB.Size = new System.Drawing.Size(148, 20);
            this.includeTestPatientsCB.TabIndex = 202;
            this.includeTestPatientsCB.Text = "Include Test Patients";
            this.includeTestPatientsCB.UseVisualStyleBackColor = true;
            // 
            // repPage_MeaningfulUse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 611);
            this.Controls.Add(this.optionsGB);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(872, 650);
            this.Name = "repPage_MeaningfulUse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Meaningful Use Measures Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.optionsGB.ResumeLayout(false);
            this.cniPanel1.ResumeLayout(false);
            this.cniPanel1.PerformLayout();
            this.cniPanel3.ResumeLayout(false);
            this.cniPanel3.PerformLayout();
            this.cniPanel2.ResumeLayout(false);
            this.cniPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private GroupBox groupBox1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private Button btnCalc;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Label label1;
        private Button btnPrint;
        private Button btnPrintToFile;
        private System.ComponentModel.BackgroundWorker bw;
        private ProgressBar progressBar1;
        private ComboBox empCmbBx;
        private Label label2;
        private Button btnShowPatients;
        private Label label3;
        private Label label4;
        private PictureBox pictureBox1;
        private Label label5;
        private Button removeAllDocsBtn;
        private Button addAllDocsBtn;
        private Button removeDocBtn;
        private Button addDocBtn;
        private NORMETOListView empLV;
        private ColumnHeader docNameCol;
        private ColumnHeader npiCol;
        private NORMETOGroupBox optionsGB;
        private NORMETOPanel cniPanel1;
        private NORMETOPanel cniPanel2;
        private System.Windows.Forms.RadioButton npiGroupRadBtn;
        private System.Windows.Forms.RadioButton npiCustomRadBtn;
        private NORMETOTextBox npiTB;
        private System.Windows.Forms.Label npiLbl;
        private NORMETOPanel cniPanel3;
        private System.Windows.Forms.RadioButton mipsIndividualRadBtn;
        private System.Windows.Forms.RadioButton mipsGroupRadBtn;
        private System.Windows.Forms.Label mipsSubmissionTypeLbl;
        private System.Windows.Forms.CheckBox includeTestPatientsCB;
    }
}
