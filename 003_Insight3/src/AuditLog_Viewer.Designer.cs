namespace Insight3
{
    partial class AuditLog_Viewer
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditLog_Viewer));
            this.filtersGB = new System.Windows.Forms.GroupBox();
            this.filterSubDataTypeCB = new System.Windows.Forms.CheckBox();
            this.filterSubDataTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.filterChangesToUserPrivCB = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.refreshBtn = new System.Windows.Forms.Button();
            this.filterDataTypeCB = new System.Windows.Forms.CheckBox();
            this.filterDataTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.filterActionTypeCB = new System.Windows.Forms.CheckBox();
            this.filterActionTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.filterUserCB = new System.Windows.Forms.CheckBox();
            this.filterUserCmbBx = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.filterPatSearchBtn = new System.Windows.Forms.Button();
            this.filterPatTB = new System.Windows.Forms.TextBox();
            this.filterPatCB = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.filterEndDTP = new System.Windows.Forms.DateTimePicker();
            this.filterStartDTP = new System.Windows.Forms.DateTimePicker();
            this.filterEndDateTimeCB = new System.Windows.Forms.CheckBox();
            this.filterStartDateTimeCB = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.loadingPanel = new System.Windows.Forms.Panel();
            this.loadingLbl = new System.Windows.Forms.Label();
            this.dataIntegrityGB = new System.Windows.Forms.GroupBox();
            this.dataIntegrityShowFailedOnlyCB = new System.Windows.Forms.CheckBox();
            this.checkIntegrityFilterBtn = new System.Windows.Forms.Button();
            this.checkIntegrityStatus2Lbl = new System.Windows.Forms.Label();
            this.checkIntegrityStatusLbl = new System.Windows.Forms.Label();
            this.checkIntegrityDisplayedBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.checkIntegritySelectedBtn = new System.Windows.Forms.Button();
            this.resultLV = new normeto.libs.NORMETOListView();
            this.idCol = new System.Windows.Forms.ColumnHeader();
            this.dateTimeCol = new System.Windows.Forms.ColumnHeader();
            this.sourceType = new System.Windows.Forms.ColumnHeader();
            this.userCol = new System.Windows.Forms.ColumnHeader();
            this.computerNameCol = new System.Windows.Forms.ColumnHeader();
            this.patientCol = new System.Windows.Forms.ColumnHeader();
            this.actionTypeCol = new System.Windows.Forms.ColumnHeader();
            this.pageColumn = new System.Windows.Forms.ColumnHeader();
            this.dataTypesCol = new System.Windows.Forms.ColumnHeader();
            this.subDataTypesCol = new System.Windows.Forms.ColumnHeader();
            this.changesToUserPrivCol = new System.Windows.Forms.ColumnHeader();
            this.auditLogStatusCol = new System.Windows.Forms.ColumnHeader();
            this.descCol = new System.Windows.Forms.ColumnHeader();
            this.integrityCheckCol = new System.Windows.Forms.ColumnHeader();
            this.viewRangeTb = new System.Windows.Forms.TextBox();
            this.backwardBtn = new System.Windows.Forms.Button();
            this.forwardBtn = new System.Windows.Forms.Button();
            this.filtersGB.SuspendLayout();
            this.loadingPanel.SuspendLayout();
            this.dataIntegrityGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // filtersGB
            // 
            this.filtersGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersGB.Controls.Add(this.viewRangeTb);
            this.filtersGB.Controls.Add(this.backwardBtn);
            this.filtersGB.Controls.Add(this.forwardBtn);
            this.filtersGB.Controls.Add(this.filterSubDataTypeCB);
            this.filtersGB.Controls.Add(this.filterSubDataTypeCmbBx);
            this.filtersGB.Controls.Add(this.label9);
            this.filtersGB.Controls.Add(this.filterChangesToUserPrivCB);
            this.filtersGB.Controls.Add(this.label7);
            this.filtersGB.Controls.Add(this.refreshBtn);
            this.filtersGB.Controls.Add(this.filterDataTypeCB);
            this.filtersGB.Controls.Add(this.filterDataTypeCmbBx);
            this.filtersGB.Controls.Add(this.label6);
            this.filtersGB.Controls.Add(this.filterActionTypeCB);
            this.filtersGB.Controls.Add(this.filterActionTypeCmbBx);
            this.filtersGB.Controls.Add(this.label5);
            this.filtersGB.Controls.Add(this.filterUserCB);
            this.filtersGB.Controls.Add(this.filterUserCmbBx);
            this.filtersGB.Controls.Add(this.label4);
            this.filtersGB.Controls.Add(this.filterPatSearchBtn);
            this.filtersGB.Controls.Add(this.filterPatTB);
            this.filtersGB.Controls.Add(this.filterPatCB);
            this.filtersGB.Controls.Add(this.label3);
            this.filtersGB.Controls.Add(this.filterEndDTP);
            this.filtersGB.Controls.Add(this.filterStartDTP);
            this.filtersGB.Controls.Add(this.filterEndDateTimeCB);
            this.filtersGB.Controls.Add(this.filterStartDateTimeCB);
            this.filtersGB.Controls.Add(this.label2);
            this.filtersGB.Controls.Add(this.label1);
            this.filtersGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filtersGB.ForeColor = System.Drawing.Color.Navy;
            this.filtersGB.Location = new System.Drawing.Point(4, 1);
            this.filtersGB.Name = "filtersGB";
            this.filtersGB.Size = new System.Drawing.Size(926, 205);
            this.filtersGB.TabIndex = 1;
            this.filtersGB.TabStop = false;
            this.filtersGB.Text = "Filters";
            // 
            // filterSubDataTypeCB
            // 
            this.filterSubDataTypeCB.AutoSize = true;
            this.filterSubDataTypeCB.Location = new System.Drawing.Point(577, 149);
            this.filterSubDataTypeCB.Name = "filterSubDataTypeCB";
            this.filterSubDataTypeCB.Size = new System.Drawing.Size(15, 14);
            this.filterSubDataTypeCB.TabIndex = 24;
            this.filterSubDataTypeCB.UseVisualStyleBackColor = true;
            // 
            // filterSubDataTypeCmbBx
            // 
            this.filterSubDataTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterSubDataTypeCmbBx.FormattingEnabled = true;
            this.filterSubDataTypeCmbBx.Location = new System.Drawing.Point(598, 144);
            this.filterSubDataTypeCmbBx.Name = "filterSubDataTypeCmbBx";
            this.filterSubDataTypeCmbBx.Size = new System.Drawing.Size(308, 24);
            this.filterSubDataTypeCmbBx.TabIndex = 23;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(457, 147);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 16);
            this.label9.TabIndex = 22;
            this.label9.Text = "Sub Data Type:";
            // 
            // filterChangesToUserPrivCB
            // 
            this.filterChangesToUserPrivCB.AutoSize = true;
            this.filterChangesToUserPrivCB.Location = new System.Drawing.Point(200, 181);
            this.filterChangesToUserPrivCB.Name = "filterChangesToUserPrivCB";
            this.filterChangesToUserPrivCB.Size = new System.Drawing.Size(15, 14);
            this.filterChangesToUserPrivCB.TabIndex = 21;
            this.filterChangesToUserPrivCB.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(12, 179);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(182, 16);
            this.label7.TabIndex = 20;
            this.label7.Text = "Changes to User Privileges:";
            // 
            // refreshBtn
            // 
            this.refreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshBtn.BackColor = System.Drawing.Color.Navy;
            this.refreshBtn.ForeColor = System.Drawing.Color.White;
            this.refreshBtn.Location = new System.Drawing.Point(846, 173);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(72, 26);
            this.refreshBtn.TabIndex = 19;
            this.refreshBtn.Text = "Refresh";
            this.refreshBtn.UseVisualStyleBackColor = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // filterDataTypeCB
            // 
            this.filterDataTypeCB.AutoSize = true;
            this.filterDataTypeCB.Location = new System.Drawing.Point(107, 149);
            this.filterDataTypeCB.Name = "filterDataTypeCB";
            this.filterDataTypeCB.Size = new System.Drawing.Size(15, 14);
            this.filterDataTypeCB.TabIndex = 18;
            this.filterDataTypeCB.UseVisualStyleBackColor = true;
            // 
            // filterDataTypeCmbBx
            // 
            this.filterDataTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterDataTypeCmbBx.FormattingEnabled = true;
            this.filterDataTypeCmbBx.Location = new System.Drawing.Point(128, 144);
            this.filterDataTypeCmbBx.Name = "filterDataTypeCmbBx";
            this.filterDataTypeCmbBx.Size = new System.Drawing.Size(308, 24);
            this.filterDataTypeCmbBx.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(12, 147);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 16);
            this.label6.TabIndex = 16;
            this.label6.Text = "Data Type:";
            // 
            // filterActionTypeCB
            // 
            this.filterActionTypeCB.AutoSize = true;
            this.filterActionTypeCB.Location = new System.Drawing.Point(107, 119);
            this.filterActionTypeCB.Name = "filterActionTypeCB";
            this.filterActionTypeCB.Size = new System.Drawing.Size(15, 14);
            this.filterActionTypeCB.TabIndex = 15;
            this.filterActionTypeCB.UseVisualStyleBackColor = true;
            // 
            // filterActionTypeCmbBx
            // 
            this.filterActionTypeCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterActionTypeCmbBx.FormattingEnabled = true;
            this.filterActionTypeCmbBx.Location = new System.Drawing.Point(128, 114);
            this.filterActionTypeCmbBx.Name = "filterActionTypeCmbBx";
            this.filterActionTypeCmbBx.Size = new System.Drawing.Size(308, 24);
            this.filterActionTypeCmbBx.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 117);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "Action Type:";
            // 
            // filterUserCB
            // 
            this.filterUserCB.AutoSize = true;
            this.filterUserCB.Location = new System.Drawing.Point(107, 89);
            this.filterUserCB.Name = "filterUserCB";
            this.filterUserCB.Size = new System.Drawing.Size(15, 14);
            this.filterUserCB.TabIndex = 12;
            this.filterUserCB.UseVisualStyleBackColor = true;
            // 
            // filterUserCmbBx
            // 
            this.filterUserCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterUserCmbBx.FormattingEnabled = true;
            this.filterUserCmbBx.Location = new System.Drawing.Point(128, 84);
            this.filterUserCmbBx.Name = "filterUserCmbBx";
            this.filterUserCmbBx.Size = new System.Drawing.Size(358, 24);
            this.filterUserCmbBx.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 10;
            this.label4.Text = "User:";
            // 
            // filterPatSearchBtn
            // 
            this.filterPatSearchBtn.BackColor = System.Drawing.Color.Navy;
            this.filterPatSearchBtn.ForeColor = System.Drawing.Color.White;
            this.filterPatSearchBtn.Location = new System.Drawing.Point(424, 50);
            this.filterPatSearchBtn.Name = "filterPatSearchBtn";
            this.filterPatSearchBtn.Size = new System.Drawing.Size(62, 26);
            this.filterPatSearchBtn.TabIndex = 9;
            this.filterPatSearchBtn.Text = "Search";
            this.filterPatSearchBtn.UseVisualStyleBackColor = false;
            this.filterPatSearchBtn.Click += new System.EventHandler(this.filterPatSearchBtn_Click);
            // 
            // filterPatTB
            // 
            this.filterPatTB.Location = new System.Drawing.Point(128, 52);
            this.filterPatTB.Name = "filterPatTB";
            this.filterPatTB.ReadOnly = true;
            this.filterPatTB.Size = new System.Drawing.Size(290, 22);
            this.filterPatTB.TabIndex = 8;
            // 
            // filterPatCB
            // 
            this.filterPatCB.AutoSize = true;
            this.filterPatCB.Location = new System.Drawing.Point(107, 57);
            this.filterPatCB.Name = "filterPatCB";
            this.filterPatCB.Size = new System.Drawing.Size(15, 14);
            this.filterPatCB.TabIndex = 7;
            this.filterPatCB.UseVisualStyleBackColor = true;
            this.filterPatCB.CheckedChanged += new System.EventHandler(this.filterPatCB_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "Patient:";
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(331, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "to End Date && Time:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start Date && Time:";
            // 
            // loadingPanel
            // 
            this.loadingPanel.Controls.Add(this.loadingLbl);
            this.loadingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadingPanel.Location = new System.Drawing.Point(0, 0);
            this.loadingPanel.Name = "loadingPanel";
            this.loadingPanel.Size = new System.Drawing.Size(934, 561);
            this.loadingPanel.TabIndex = 5;
            // 
            // loadingLbl
            // 
            this.loadingLbl.AutoSize = true;
            this.loadingLbl.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLbl.ForeColor = System.Drawing.Color.Navy;
            this.loadingLbl.Location = new System.Drawing.Point(10, 9);
            this.loadingLbl.Name = "loadingLbl";
            this.loadingLbl.Size = new System.Drawing.Size(147, 32);
            this.loadingLbl.TabIndex = 0;
            this.loadingLbl.Text = "Loading...";
            // 
            // dataIntegrityGB
            // 
            this.dataIntegrityGB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataIntegrityGB.Controls.Add(this.dataIntegrityShowFailedOnlyCB);
            this.dataIntegrityGB.Controls.Add(this.checkIntegrityFilterBtn);
            this.dataIntegrityGB.Controls.Add(this.checkIntegrityStatus2Lbl);
            this.dataIntegrityGB.Controls.Add(this.checkIntegrityStatusLbl);
            this.dataIntegrityGB.Controls.Add(this.checkIntegrityDisplayedBtn);
            this.dataIntegrityGB.Controls.Add(this.label8);
            this.dataIntegrityGB.Controls.Add(this.checkIntegritySelectedBtn);
            this.dataIntegrityGB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataIntegrityGB.ForeColor = System.Drawing.Color.Navy;
            this.dataIntegrityGB.Location = new System.Drawing.Point(4, 207);
            this.dataIntegrityGB.Name = "dataIntegrityGB";
            this.dataIntegrityGB.Size = new System.Drawing.Size(926, 58);
            this.dataIntegrityGB.TabIndex = 22;
            this.dataIntegrityGB.TabStop = false;
            this.dataIntegrityGB.Text = "Data Integrity";
            // 
            // dataIntegrityShowFailedOnlyCB
            // 
            this.dataIntegrityShowFailedOnlyCB.AutoSize = true;
            this.dataIntegrityShowFailedOnlyCB.Location = new System.Drawing.Point(402, 26);
            this.dataIntegrityShowFailedOnlyCB.Name = "dataIntegrityShowFailedOnlyCB";
            this.dataIntegrityShowFailedOnlyCB.Size = new System.Drawing.Size(273, 20);
            this.dataIntegrityShowFailedOnlyCB.TabIndex = 22;
            this.dataIntegrityShowFailedOnlyCB.Text = "Only show Audit Logs that failed check";
            this.dataIntegrityShowFailedOnlyCB.UseVisualStyleBackColor = true;
            // 
            // checkIntegrityFilterBtn
            // 
            this.checkIntegrityFilterBtn.BackColor = System.Drawing.Color.Navy;
            this.checkIntegrityFilterBtn.ForeColor = System.Drawing.Color.White;
            this.checkIntegrityFilterBtn.Location = new System.Drawing.Point(330, 24);
            this.checkIntegrityFilterBtn.Name = "checkIntegrityFilterBtn";
            this.checkIntegrityFilterBtn.Size = new System.Drawing.Size(56, 25);
            this.checkIntegrityFilterBtn.TabIndex = 26;
            this.checkIntegrityFilterBtn.Text = "Filter";
            this.checkIntegrityFilterBtn.UseVisualStyleBackColor = false;
            this.checkIntegrityFilterBtn.Click += new System.EventHandler(this.checkIntegrityFilterBtn_Click);
            // 
            // checkIntegrityStatus2Lbl
            // 
            this.checkIntegrityStatus2Lbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkIntegrityStatus2Lbl.AutoSize = true;
            this.checkIntegrityStatus2Lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkIntegrityStatus2Lbl.ForeColor = System.Drawing.Color.Green;
            this.checkIntegrityStatus2Lbl.Location = new System.Drawing.Point(849, 28);
            this.checkIntegrityStatus2Lbl.Name = "checkIntegrityStatus2Lbl";
            this.checkIntegrityStatus2Lbl.Size = new System.Drawing.Size(32, 16);
            this.checkIntegrityStatus2Lbl.TabIndex = 25;
            this.checkIntegrityStatus2Lbl.Text = "Idle";
            // 
            // checkIntegrityStatusLbl
            // 
            this.checkIntegrityStatusLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkIntegrityStatusLbl.AutoSize = true;
            this.checkIntegrityStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkIntegrityStatusLbl.Location = new System.Drawing.Point(792, 28);
            this.checkIntegrityStatusLbl.Name = "checkIntegrityStatusLbl";
            this.checkIntegrityStatusLbl.Size = new System.Drawing.Size(51, 16);
            this.checkIntegrityStatusLbl.TabIndex = 24;
            this.checkIntegrityStatusLbl.Text = "Status:";
            // 
            // checkIntegrityDisplayedBtn
            // 
            this.checkIntegrityDisplayedBtn.BackColor = System.Drawing.Color.Navy;
            this.checkIntegrityDisplayedBtn.ForeColor = System.Drawing.Color.White;
            this.checkIntegrityDisplayedBtn.Location = new System.Drawing.Point(243, 24);
            this.checkIntegrityDisplayedBtn.Name = "checkIntegrityDisplayedBtn";
            this.checkIntegrityDisplayedBtn.Size = new System.Drawing.Size(81, 25);
            this.checkIntegrityDisplayedBtn.TabIndex = 23;
            this.checkIntegrityDisplayedBtn.Text = "Displayed";
            this.checkIntegrityDisplayedBtn.UseVisualStyleBackColor = false;
            this.checkIntegrityDisplayedBtn.Click += new System.EventHandler(this.checkIntegrityDisplayedBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(9, 27);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(141, 16);
            this.label8.TabIndex = 22;
            this.label8.Text = "Check for tampering:";
            // 
            // checkIntegritySelectedBtn
            // 
            this.checkIntegritySelectedBtn.BackColor = System.Drawing.Color.Navy;
            this.checkIntegritySelectedBtn.ForeColor = System.Drawing.Color.White;
            this.checkIntegritySelectedBtn.Location = new System.Drawing.Point(156, 24);
            this.checkIntegritySelectedBtn.Name = "checkIntegritySelectedBtn";
            this.checkIntegritySelectedBtn.Size = new System.Drawing.Size(81, 25);
            this.checkIntegritySelectedBtn.TabIndex = 19;
            this.checkIntegritySelectedBtn.Text = "Selected";
            this.checkIntegritySelectedBtn.UseVisualStyleBackColor = false;
            this.checkIntegritySelectedBtn.Click += new System.EventHandler(this.checkIntegritySelectedBtn_Click);
            // 
            // resultLV
            // 
            this.resultLV.AllowSortByColumn = true;
            this.resultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.resultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idCol,
            this.dateTimeCol,
            this.sourceType,
            this.userCol,
            this.computerNameCol,
            this.patientCol,
            this.actionTypeCol,
            this.pageColumn,
            this.dataTypesCol,
            this.subDataTypesCol,
            this.changesToUserPrivCol,
            this.auditLogStatusCol,
            this.descCol,
            this.integrityCheckCol});
            this.resultLV.FullRowSelect = true;
            this.resultLV.GridLines = true;
            this.resultLV.HideSelection = false;
            this.resultLV.Location = new System.Drawing.Point(0, 267);
            this.resultLV.Name = "resultLV";
            this.resultLV.Size = new System.Drawing.Size(934, 294);
            this.resultLV.TabIndex = 0;
            this.resultLV.UseCompatibleStateImageBehavior = false;
            this.resultLV.View = System.Windows.Forms.View.Details;
            this.resultLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.resultLV_ColumnClick);
            this.resultLV.DoubleClick += new System.EventHandler(this.resultLV_DoubleClick);
            // 
            // idCol
            // 
            this.idCol.Text = "ID";
            this.idCol.Width = 79;
            // 
            // dateTimeCol
            // 
            this.dateTimeCol.Text = "Date & Time";
            this.dateTimeCol.Width = 161;
            // 
            // sourceType
            // 
            this.sourceType.Text = "Source Type";
            this.sourceType.Width = 116;
            // 
            // userCol
            // 
            this.userCol.Text = "User";
            this.userCol.Width = 135;
            // 
            // computerNameCol
            // 
            this.computerNameCol.Text = "Computer Name";
            this.computerNameCol.Width = 103;
            // 
            // patientCol
            // 
            this.patientCol.Text = "Patient";
            this.patientCol.Width = 136;
            // 
            // actionTypeCol
            // 
            this.actionTypeCol.Text = "Action Type";
            this.actionTypeCol.Width = 93;
            // 
            // pageColumn
            // 
            this.pageColumn.Text = "Simulation Page";
            this.pageColumn.Width = 127;
            // 
            // dataTypesCol
            // 
            this.dataTypesCol.Text = "Data Type(s)";
            this.dataTypesCol.Width = 112;
            // 
            // subDataTypesCol
            // 
            this.subDataTypesCol.Text = "Sub Data Type(s)";
            this.subDataTypesCol.Width = 112;
            // 
            // changesToUserPrivCol
            // 
            this.changesToUserPrivCol.Text = "Changes to User Privileges";
            this.changesToUserPrivCol.Width = 142;
            // 
            // auditLogStatusCol
            // 
            this.auditLogStatusCol.Text = "Audit Log Status";
            // 
            // descCol
            // 
            this.descCol.Text = "Description";
            // 
            // integrityCheckCol
            // 
            this.integrityCheckCol.Text = "Passed Integrity Check";
            this.integrityCheckCol.Width = 80;
            // 
            // viewRangeTb
            // 
            this.viewRangeTb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.viewRangeTb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewRangeTb.Location = new System.Drawing.Point(543, 175);
            this.viewRangeTb.Name = "viewRangeTb";
            this.viewRangeTb.ReadOnly = true;
            this.viewRangeTb.Size = new System.Drawing.Size(265, 22);
            this.viewRangeTb.TabIndex = 28;
            // 
            // backwardBtn
            // 
            this.backwardBtn.BackColor = System.Drawing.Color.Navy;
            this.backwardBtn.Enabled = false;
            this.backwardBtn.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backwardBtn.ForeColor = System.Drawing.Color.White;
            this.backwardBtn.Location = new System.Drawing.Point(511, 172);
            this.backwardBtn.Name = "backwardBtn";
            this.backwardBtn.Size = new System.Drawing.Size(26, 28);
            this.backwardBtn.TabIndex = 27;
            this.backwardBtn.Text = "<";
            this.backwardBtn.UseVisualStyleBackColor = false;
            this.backwardBtn.Click += new System.EventHandler(this.backwardBtn_Click);
            // 
            // forwardBtn
            // 
            this.forwardBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.forwardBtn.BackColor = System.Drawing.Color.Navy;
            this.forwardBtn.Enabled = false;
            this.forwardBtn.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.forwardBtn.ForeColor = System.Drawing.Color.White;
            this.forwardBtn.Location = new System.Drawing.Point(814, 172);
            this.forwardBtn.Name = "forwardBtn";
            this.forwardBtn.Size = new System.Drawing.Size(26, 28);
            this.forwardBtn.TabIndex = 26;
            this.forwardBtn.Text = ">";
            this.forwardBtn.UseVisualStyleBackColor = false;
            this.forwardBtn.Click += new System.EventHandler(this.forwardBtn_Click);
            // 
            // AuditLog_Viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 561);
            this.Controls.Add(this.dataIntegrityGB);
            this.Controls.Add(this.filtersGB);
            this.Controls.Add(this.resultLV);
            this.Controls.Add(this.loadingPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 600);
            this.Name = "AuditLog_Viewer";
            this.Text = "Audit Log View";
            this.filtersGB.ResumeLayout(false);
            this.filtersGB.PerformLayout();
            this.loadingPanel.ResumeLayout(false);
            this.loadingPanel.PerformLayout();
            this.dataIntegrityGB.ResumeLayout(false);
            this.dataIntegrityGB.PerformLayout();
            this.ResumeLayout(false);
        }

        private normeto.libs.NORMETOListView resultLV;
        private System.Windows.Forms.ColumnHeader dateTimeCol;
        private System.Windows.Forms.ColumnHeader patientCol;
        private System.Windows.Forms.ColumnHeader userCol;
        private System.Windows.Forms.ColumnHeader computerNameCol;
        private System.Windows.Forms.ColumnHeader actionTypeCol;
        private System.Windows.Forms.ColumnHeader pageColumn;
        private System.Windows.Forms.ColumnHeader dataTypesCol;
        private System.Windows.Forms.ColumnHeader changesToUserPrivCol;
        private System.Windows.Forms.GroupBox filtersGB;
        private System.Windows.Forms.CheckBox filterStartDateTimeCB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox filterEndDateTimeCB;
        private System.Windows.Forms.DateTimePicker filterEndDTP;
        private System.Windows.Forms.DateTimePicker filterStartDTP;
        private System.Windows.Forms.CheckBox filterPatCB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button filterPatSearchBtn;
        private System.Windows.Forms.TextBox filterPatTB;
        private System.Windows.Forms.CheckBox filterActionTypeCB;
        private System.Windows.Forms.ComboBox filterActionTypeCmbBx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox filterUserCB;
        private System.Windows.Forms.ComboBox filterUserCmbBx;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox filterDataTypeCB;
        private System.Windows.Forms.ComboBox filterDataTypeCmbBx;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel loadingPanel;
        private System.Windows.Forms.Label loadingLbl;
        private System.Windows.Forms.Button refreshBtn;
        private System.Windows.Forms.CheckBox filterChangesToUserPrivCB;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox dataIntegrityGB;
        private System.Windows.Forms.Button checkIntegrityFilterBtn;
        private System.Windows.Forms.Label checkIntegrityStatus2Lbl;
        private System.Windows.Forms.Label checkIntegrityStatusLbl;
        private System.Windows.Forms.Button checkIntegrityDisplayedBtn;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button checkIntegritySelectedBtn;
        private System.Windows.Forms.ColumnHeader idCol;
        private System.Windows.Forms.ColumnHeader integrityCheckCol;
        private System.Windows.Forms.CheckBox dataIntegrityShowFailedOnlyCB;
        private System.Windows.Forms.ColumnHeader sourceType;
        private System.Windows.Forms.ColumnHeader auditLogStatusCol;
        private System.Windows.Forms.CheckBox filterSubDataTypeCB;
        private System.Windows.Forms.ComboBox filterSubDataTypeCmbBx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ColumnHeader subDataTypesCol;
        private System.Windows.Forms.ColumnHeader descCol;
        private System.Windows.Forms.TextBox viewRangeTb;
        private System.Windows.Forms.Button backwardBtn;
        private System.Windows.Forms.Button forwardBtn;
    }
}
