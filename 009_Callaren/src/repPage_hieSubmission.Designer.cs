namespace Callaren
{
    partial class repPage_hieSubmission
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
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_hieSubmission));
            this.filtersGB = new System.Windows.Forms.GroupBox();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.filterPatSearchBtn = new System.Windows.Forms.Button();
            this.filterPatTB = new System.Windows.Forms.TextBox();
            this.filterPatCB = new System.Windows.Forms.CheckBox();
            this.filterPatientLbl = new System.Windows.Forms.Label();
            this.filterEndDTP = new System.Windows.Forms.DateTimePicker();
            this.filterStartDTP = new System.Windows.Forms.DateTimePicker();
            this.filterEndDateTimeCB = new System.Windows.Forms.CheckBox();
            this.filterStartDateTimeCB = new System.Windows.Forms.CheckBox();
            this.filterEndDateTimeLbl = new System.Windows.Forms.Label();
            this.filterStartDateTimeLbl = new System.Windows.Forms.Label();
            this.resultLV = new normeto.libs.NORMETOListView();
            this.idCol = new System.Windows.Forms.ColumnHeader();
            this.hieCol = new System.Windows.Forms.ColumnHeader();
            this.sourceCol = new System.Windows.Forms.ColumnHeader();
            this.patientCol = new System.Windows.Forms.ColumnHeader();
            this.submissionSentCol = new System.Windows.Forms.ColumnHeader();
            this.submissionDateTimeCol = new System.Windows.Forms.ColumnHeader();
            this.submissionStatusCol = new System.Windows.Forms.ColumnHeader();
            this.responseReceivedCol = new System.Windows.Forms.ColumnHeader();
            this.responseDateTimeCol = new System.Windows.Forms.ColumnHeader();
            this.responseStatusCol = new System.Windows.Forms.ColumnHeader();
            this.filtersGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // filtersGB
            // 
            this.filtersGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersGB.Controls.Add(this.refreshBtn);
            this.filtersGB.Controls.Add(this.filterPatSearchBtn);
            this.filtersGB.Controls.Add(this.filterPatTB);
            this.filtersGB.Controls.Add(this.filterPatCB);
            this.filtersGB.Controls.Add(this.filterPatientLbl);
            this.filtersGB.Controls.Add(this.filterEndDTP);
            this.filtersGB.Controls.Add(this.filterStartDTP);
            this.filtersGB.Controls.Add(this.filterEndDateTimeCB);
            this.filtersGB.Controls.Add(this.filterStartDateTimeCB);
            this.filtersGB.Controls.Add(this.filterEndDateTimeLbl);
            this.filtersGB.Controls.Add(this.filterStartDateTimeLbl);
            this.filtersGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filtersGB.ForeColor = System.Drawing.Color.Navy;
            this.filtersGB.Location = new System.Drawing.Point(4, 1);
            this.filtersGB.Name = "filtersGB";
            this.filtersGB.Size = new System.Drawing.Size(875, 111);
            this.filtersGB.TabIndex = 2;
            this.filtersGB.TabStop = false;
            this.filtersGB.Text = "Filters";
            // 
            // refreshBtn
            // 
            this.refreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point(796, 79);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(72, 26);
            this.refreshBtn.TabIndex = 19;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // filterPatSearchBtn
            // 
            this.filterPatSearchBtn.BackColor = System.Drawing.Color.Navy;
            this.filterPatSearchBtn.ForeColor = System.Drawing.Color.White;
            this.filterPatSearchBtn.Location = new System.Drawing.Point(388, 50);
            this.filterPatSearchBtn.Name = "filterPatSearchBtn";
            this.filterPatSearchBtn.Size = new System.Drawing.Size(62, 26);
            this.filterPatSearchBtn.TabIndex = 9;
            this.filterPatSearchBtn.Text = "Search";
            this.filterPatSearchBtn.UseVisualStyleBackColor = false;
            this.filterPatSearchBtn.Click += new System.EventHandler(this.filterPatSearchBtn_Click);
            // 
            // filterPatTB
            // 
            this.filterPatTB.Location = new System.Drawing.Point(92, 52);
            this.filterPatTB.Name = "filterPatTB";
            this.filterPatTB.ReadOnly = true;
            this.filterPatTB.Size = new System.Drawing.Size(290, 22);
            this.filterPatTB.TabIndex = 8;
            // 
            // filterPatCB
            // 
            this.filterPatCB.AutoSize = true;
            this.filterPatCB.Location = new System.Drawing.Point(71, 57);
            this.filterPatCB.Name = "filterPatCB";
            this.filterPatCB.Size = new System.Drawing.Size(15, 14);
            this.filterPatCB.TabIndex = 7;
            this.filterPatCB.UseVisualStyleBackColor = true;
            this.filterPatCB.CheckedChanged += new System.EventHandler(this.filterPatCB_CheckedChanged);
            // 
            // filterPatientLbl
            // 
            this.filterPatientLbl.AutoSize = true;
            this.filterPatientLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterPatientLbl.Location = new System.Drawing.Point(12, 54);
            this.filterPatientLbl.Name = "filterPatientLbl";
            this.filterPatientLbl.Size = new System.Drawing.Size(57, 16);
            this.filterPatientLbl.TabIndex = 6;
            this.filterPatientLbl.Text = "Patient:";
            // 
            // filterEndDTP
            // 
            this.filterEndDTP.CalendarFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterEndDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.filterEndDTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterEndDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.filterEndDTP.Location = new System.Drawing.Point(492, 24);
            this.filterEndDTP.Name = "filterEndDTP";
            this.filterEndDTP.Size = new System.Drawing.Size(162, 22);
            this.filterEndDTP.TabIndex = 5;
            // 
            // filterStartDTP
            // 
            this.filterStartDTP.CalendarFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterStartDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.filterStartDTP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterStartDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.filterStartDTP.Location = new System.Drawing.Point(163, 24);
            this.filterStartDTP.Name = "filterStartDTP";
            this.filterStartDTP.Size = new System.Drawing.Size(162, 22);
            this.filterStartDTP.TabIndex = 4;
            // 
            // filterEndDateTimeCB
            // 
            this.filterEndDateTimeCB.AutoSize = true;
            this.filterEndDateTimeCB.Location = new System.Drawing.Point(471, 29);
            this.filterEndDateTimeCB.Name = "filterEndDateTimeCB";
            this.filterEndDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.filterEndDateTimeCB.TabIndex = 3;
            this.filterEndDateTimeCB.UseVisualStyleBackColor = true;
            // 
            // filterStartDateTimeCB
            // 
            this.filterStartDateTimeCB.AutoSize = true;
            this.filterStartDateTimeCB.Location = new System.Drawing.Point(142, 29);
            this.filterStartDateTimeCB.Name = "filterStartDateTimeCB";
            this.filterStartDateTimeCB.Size = new System.Drawing.Size(15, 14);
            this.filterStartDateTimeCB.TabIndex = 2;
            this.filterStartDateTimeCB.UseVisualStyleBackColor = true;
            // 
            // filterEndDateTimeLbl
            // 
            this.filterEndDateTimeLbl.AutoSize = true;
            this.filterEndDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterEndDateTimeLbl.Location = new System.Drawing.Point(331, 27);
            this.filterEndDateTimeLbl.Name = "filterEndDateTimeLbl";
            this.filterEndDateTimeLbl.Size = new System.Drawing.Size(134, 16);
            this.filterEndDateTimeLbl.TabIndex = 1;
            this.filterEndDateTimeLbl.Text = "to End Date && Time:";
            // 
            // filterStartDateTimeLbl
            // 
            this.filterStartDateTimeLbl.AutoSize = true;
            this.filterStartDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterStartDateTimeLbl.Location = new System.Drawing.Point(12, 27);
            this.filterStartDateTimeLbl.Name = "filterStartDateTimeLbl";
            this.filterStartDateTimeLbl.Size = new System.Drawing.Size(124, 16);
            this.filterStartDateTimeLbl.TabIndex = 0;
            this.filterStartDateTimeLbl.Text = "Start Date && Time:";
            // 
            // resultLV
            // 
            this.resultLV.AllowSortByColumn = true;
            this.resultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idCol,
            this.hieCol,
            this.sourceCol,
            this.patientCol,
            this.submissionSentCol,
            this.submissionDateTimeCol,
            this.submissionStatusCol,
            this.responseReceivedCol,
            this.responseDateTimeCol,
            this.responseStatusCol});
            this.resultLV.FullRowSelect = true;
            this.resultLV.GridLines = true;
            this.resultLV.Location = new System.Drawing.Point(0, 118);
            this.resultLV.Name = "resultLV";
            this.resultLV.Size = new System.Drawing.Size(884, 493);
            this.resultLV.TabIndex = 3;
            this.resultLV.UseCompatibleStateImageBehavior = false;
            this.resultLV.View = System.Windows.Forms.View.Details;
            this.resultLV.MouseClick += new System.Windows.Forms.MouseEventHandler(this.resultLV_MouseClick);
            // 
            // idCol
            // 
            this.idCol.Text = "ID";
            this.idCol.Width = 68;
            // 
            // hieCol
            // 
            this.hieCol.Text = "HIE";
            this.hieCol.Width = 80;
            // 
            // sourceCol
            // 
            this.sourceCol.Text = "Source";
            // 
            // patientCol
            // 
            this.patientCol.Text = "Patient";
            this.patientCol.Width = 51;
            // 
            // submissionSentCol
            // 
            this.submissionSentCol.Text = "Submission Sent";
            this.submissionSentCol.Width = 101;
            // 
            // submissionDateTimeCol
            // 
            this.submissionDateTimeCol.Text = "Submission Date";
            this.submissionDateTimeCol.Width = 106;
            // 
            // submissionStatusCol
            // 
            this.submissionStatusCol.Text = "Submission Status";
            this.submissionStatusCol.Width = 103;
            // 
            // responseReceivedCol
            // 
            this.responseReceivedCol.Text = "Response Received";
            this.responseReceivedCol.Width = 109;
            // 
            // responseDateTimeCol
            // 
            this.responseDateTimeCol.Text = "Response Date";
            this.responseDateTimeCol.Width = 88;
            // 
            // responseStatusCol
            // 
            this.responseStatusCol.Text = "Response Status";
            this.responseStatusCol.Width = 94;
            // 
            // repPage_hieSubmission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 611);
            this.Controls.Add(this.resultLV);
            this.Controls.Add(this.filtersGB);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "repPage_hieSubmission";
            this.Text = "HIE (Health Information Exchange) Submission Report";
            this.filtersGB.ResumeLayout(false);
            this.filtersGB.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private normeto.libs.NORMETOListView resultLV;
        private System.Windows.Forms.GroupBox filtersGB;
        private System.Windows.Forms.ColumnHeader responseReceivedCol;
        private System.Windows.Forms.ColumnHeader sourceCol;
        private System.Windows.Forms.ColumnHeader responseDateTimeCol;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.Button filterPatSearchBtn;
        private System.Windows.Forms.TextBox filterPatTB;
        private System.Windows.Forms.CheckBox filterPatCB;
        private System.Windows.Forms.Label filterPatientLbl;
        private System.Windows.Forms.DateTimePicker filterEndDTP;
        private System.Windows.Forms.DateTimePicker filterStartDTP;
        private System.Windows.Forms.CheckBox filterEndDateTimeCB;
        private System.Windows.Forms.CheckBox filterStartDateTimeCB;
        private System.Windows.Forms.Label filterEndDateTimeLbl;
        private System.Windows.Forms.Label filterStartDateTimeLbl;
        private System.Windows.Forms.ColumnHeader hieCol;
        private System.Windows.Forms.ColumnHeader idCol;
        private System.Windows.Forms.ColumnHeader submissionDateTimeCol;
        private System.Windows.Forms.ColumnHeader submissionStatusCol;
        private System.Windows.Forms.ColumnHeader responseStatusCol;
        private System.Windows.Forms.ColumnHeader patientCol;
        private System.Windows.Forms.ColumnHeader submissionSentCol;

        
    }
}
