using System.Drawing;
using System.Windows.Forms;

namespace Callaren
{
    public partial class hLink_Summary : System.Windows.Forms.UserControl
    {
        private void InitializeComponent()
        {
            ComboLocation = new System.Windows.Forms.ComboBox();
            lblStatus = new System.Windows.Forms.Label();
            ComboCadType = new System.Windows.Forms.ComboBox();
            tbDirectAccess = new System.Windows.Forms.TabPage();
            tbCntrlDirectAccess = new System.Windows.Forms.TabControl();
            tbHcv = new System.Windows.Forms.TabPage();
            btnGridHcvClearRows = new System.Windows.Forms.Button();
            btnHcvAddToGrid = new System.Windows.Forms.Button();
            gridHCV = new System.Windows.Forms.DataGridView();
            healthNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            versionCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            feeCodes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            txtboxHcvFeeService = new System.Windows.Forms.TextBox();
            lblHcvFeeService = new System.Windows.Forms.Label();
            lblVersionCode = new System.Windows.Forms.Label();
            lblHealthCard = new System.Windows.Forms.Label();
            txtboxHcvHealthCardNum = new System.Windows.Forms.TextBox();
            txtboxHcvVersionCode = new System.Windows.Forms.TextBox();
            btnHcvValidate = new System.Windows.Forms.Button();
            tbWebLog = new System.Windows.Forms.TabPage();
            lblHcvActionType = new System.Windows.Forms.Label();
            btnWebLogExport = new System.Windows.Forms.Button();
            lblWebLogEnd = new System.Windows.Forms.Label();
            lblWebLogStart = new System.Windows.Forms.Label();
            cmboxActionType = new System.Windows.Forms.ComboBox();
            dtWebLogEnd = new System.Windows.Forms.DateTimePicker();
            dtWebLogStart = new System.Windows.Forms.DateTimePicker();
            tbSettings = new System.Windows.Forms.TabPage();
            chkboxOhipAutoClaims = new System.Windows.Forms.CheckBox();
            label16 = new System.Windows.Forms.Label();
            comboCadInsid = new System.Windows.Forms.ComboBox();
            btnSaveLoc = new System.Windows.Forms.Button();
            comboSourceCode = new System.Windows.Forms.ComboBox();
            txtFtpUser = new System.Windows.Forms.TextBox();
            txtSubPrefix = new System.Windows.Forms.TextBox();
            txtProviderULI = new System.Windows.Forms.TextBox();
            txtBA = new System.Windows.Forms.TextBox();
            txtKeyPass = new System.Windows.Forms.TextBox();
            btnKeyFile = new System.Windows.Forms.Button();
            txtFtpPass = new System.Windows.Forms.TextBox();
            btnFtpTest = new System.Windows.Forms.Button();
            label7 = new System.Windows.Forms.Label();
            dtpStartYear = new System.Windows.Forms.DateTimePicker();
            label6 = new System.Windows.Forms.Label();
            btnImportSchedule = new System.Windows.Forms.Button();
            dtpEndYear = new System.Windows.Forms.DateTimePicker();
            comboSkillCode = new System.Windows.Forms.ComboBox();
            comboFuncCenterCode = new System.Windows.Forms.ComboBox();
            comboFacilityNumber = new System.Windows.Forms.ComboBox();
            label15 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            labelMultiAllow = new System.Windows.Forms.Label();
            tbResults = new System.Windows.Forms.TabPage();
            btnImportResultFile = new System.Windows.Forms.Button();
            btnImportErrorReport = new System.Windows.Forms.Button();
            comboBox1 = new System.Windows.Forms.ComboBox();
            lvResults = new normeto.libs.NORMETOListView();
            columnHeader12 = new System.Windows.Forms.ColumnHeader();
            columnHeader11 = new System.Windows.Forms.ColumnHeader();
            columnHeader13 = new System.Windows.Forms.ColumnHeader();
            columnHeader15 = new System.Windows.Forms.ColumnHeader();
            columnHeader14 = new System.Windows.Forms.ColumnHeader();
            columnHeader16 = new System.Windows.Forms.ColumnHeader();
            btnViewResult = new System.Windows.Forms.Button();
            btnImportResult = new System.Windows.Forms.Button();
            linkLabel1 = new System.Windows.Forms.LinkLabel();
            linkExpl = new System.Windows.Forms.LinkLabel();
            tpBatch = new System.Windows.Forms.TabPage();
            btnBatchUseDtRange = new System.Windows.Forms.Button();
            lblBatchDtRange = new System.Windows.Forms.Label();
            dtBatchRangeEnd = new System.Windows.Forms.DateTimePicker();
            dtBatchRangeStart = new System.Windows.Forms.DateTimePicker();
            lvBatch = new normeto.libs.NORMETOListView();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            columnHeader6 = new System.Windows.Forms.ColumnHeader();
            columnHeader10 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader7 = new System.Windows.Forms.ColumnHeader();
            radioButtonViewDATA = new System.Windows.Forms.RadioButton();
            radioButtonViewXML = new System.Windows.Forms.RadioButton();
            btnBatchResults = new System.Windows.Forms.Button();
            btnUploadBatch = new System.Windows.Forms.Button();
            btnResubmit = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            tpTrans = new System.Windows.Forms.TabPage();
            btnPrintClaims = new System.Windows.Forms.Button();
            btnBatchandSave = new System.Windows.Forms.Button();
            txtTotClaimsMoney = new System.Windows.Forms.TextBox();
            txtTotClaims = new System.Windows.Forms.TextBox();
            btnCheckStatus = new System.Windows.Forms.Button();
            checkBox2 = new System.Windows.Forms.CheckBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            comboBox6 = new System.Windows.Forms.ComboBox();
            dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            comboBoxEmps = new System.Windows.Forms.ComboBox();
            button1 = new System.Windows.Forms.Button();
            chkSubmitted = new System.Windows.Forms.CheckBox();
            chkRefused = new System.Windows.Forms.CheckBox();
            chkPending = new System.Windows.Forms.CheckBox();
            chkError = new System.Windows.Forms.CheckBox();
            chkApplied = new System.Windows.Forms.CheckBox();
            checkBox1 = new System.Windows.Forms.CheckBox();
            btnDeleteClaims = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            btnResubmitTrans = new System.Windows.Forms.Button();
            btnReAsses = new System.Windows.Forms.Button();
            btnDelete = new System.Windows.Forms.Button();
            btnChange = new System.Windows.Forms.Button();
            btnBatchUpload = new System.Windows.Forms.Button();
            btnEditClaim = new System.Windows.Forms.Button();
            btnNewClaim = new System.Windows.Forms.Button();
            lvTrans = new normeto.libs.NORMETOListView();
            ID = new System.Windows.Forms.ColumnHeader();
            ClaimNum = new System.Windows.Forms.ColumnHeader();
            Type = new System.Windows.Forms.ColumnHeader();
            Date = new System.Windows.Forms.ColumnHeader();
            Status = new System.Windows.Forms.ColumnHeader();
            PatHealthID = new System.Windows.Forms.ColumnHeader();
            Patient = new System.Windows.Forms.ColumnHeader();
            Referral = new System.Windows.Forms.ColumnHeader();
            HSC = new System.Windows.Forms.ColumnHeader();
            Dx = new System.Windows.Forms.ColumnHeader();
            FeeMods = new System.Windows.Forms.ColumnHeader();
            Amount = new System.Windows.Forms.ColumnHeader();
            Explanation = new System.Windows.Forms.ColumnHeader();
            label2 = new System.Windows.Forms.Label();
            CadTabControl = new System.Windows.Forms.TabControl();
            chkboxHlinkAutoRemit = new System.Windows.Forms.CheckBox();
            tbDirectAccess.SuspendLayout();
            tbCntrlDirectAccess.SuspendLayout();
            tbHcv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridHCV)).BeginInit();
            tbWebLog.SuspendLayout();
            tbSettings.SuspendLayout();
            tbResults.SuspendLayout();
            tpBatch.SuspendLayout();
            tpTrans.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            CadTabControl.SuspendLayout();
            SuspendLayout();
            // 
            // ComboLocation
            // 
            ComboLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboLocation.FormattingEnabled = true;
            ComboLocation.Location = new System.Drawing.Point(808, 0);
            ComboLocation.Name = "ComboLocation";
            ComboLocation.Size = new System.Drawing.Size(198, 25);
            ComboLocation.TabIndex = 521;
            ComboLocation.Visible = false;
            ComboLocation.SelectionChangeCommitted += this.reload;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new System.Drawing.Point(365, 8);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(0, 17);
            lblStatus.TabIndex = 30;
            // 
            // ComboCadType
            // 
            ComboCadType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ComboCadType.FormattingEnabled = true;
            ComboCadType.Location = new System.Drawing.Point(3, 0);
            ComboCadType.Name = "ComboCadType";
            ComboCadType.Size = new System.Drawing.Size(205, 25);
            ComboCadType.TabIndex = 31;
            ComboCadType.Visible = false;
            ComboCadType.SelectionChangeCommitted += this.reload;
            // 
            // tbDirectAccess
            // 
            tbDirectAccess.BackColor = System.Drawing.SystemColors.Control;
            tbDirectAccess.Controls.Add(tbCntrlDirectAccess);
            tbDirectAccess.Location = new System.Drawing.Point(4, 26);
            tbDirectAccess.Name = "tbDirectAccess";
            tbDirectAccess.Padding = new System.Windows.Forms.Padding(3);
            tbDirectAccess.Size = new System.Drawing.Size(999, 701);
            tbDirectAccess.TabIndex = 4;
            tbDirectAccess.Text = "Direct Access";
            // 
            // tbCntrlDirectAccess
            // 
            tbCntrlDirectAccess.Controls.Add(tbHcv);
            tbCntrlDirectAccess.Controls.Add(tbWebLog);
            tbCntrlDirectAccess.Location = new System.Drawing.Point(6, 6);
            tbCntrlDirectAccess.Name = "tbCntrlDirectAccess";
            tbCntrlDirectAccess.SelectedIndex = 0;
            tbCntrlDirectAccess.Size = new System.Drawing.Size(987, 482);
            tbCntrlDirectAccess.TabIndex = 0;
            // 
            // tbHcv
            // 
            tbHcv.Controls.Add(btnGridHcvClearRows);
            tbHcv.Controls.Add(btnHcvAddToGrid);
            tbHcv.Controls.Add(gridHCV);
            tbHcv.Controls.Add(txtboxHcvFeeService);
            tbHcv.Controls.Add(lblHcvFeeService);
            tbHcv.Controls.Add(lblVersionCode);
            tbHcv.Controls.Add(lblHealthCard);
            tbHcv.Controls.Add(txtboxHcvHealthCardNum);
            tbHcv.Controls.Add(txtboxHcvVersionCode);
            tbHcv.Controls.Add(btnHcvValidate);
            tbHcv.Location = new System.Drawing.Point(4, 26);
            tbHcv.Name = "tbHcv";
            tbHcv.Padding = new System.Windows.Forms.Padding(3);
            tbHcv.Size = new System.Drawing.Size(979, 452);
            tbHcv.TabIndex = 0;
            tbHcv.Text = "Health Card Validation";
            // 
            // btnGridHcvClearRows
            // 
            btnGridHcvClearRows.Location = new System.Drawing.Point(746, 54);
            btnGridHcvClearRows.Name = "btnGridHcvClearRows";
            btnGridHcvClearRows.Size = new System.Drawing.Size(75, 23);
            btnGridHcvClearRows.TabIndex = 9;
            btnGridHcvClearRows.Text = "Clear";
            btnGridHcvClearRows.UseVisualStyleBackColor = true;
            btnGridHcvClearRows.Click += this.btnGridHcvClearRows_Click;
            // 
            // btnHcvAddToGrid
            // 
            btnHcvAddToGrid.Location = new System.Drawing.Point(198, 125);
            btnHcvAddToGrid.Name = "btnHcvAddToGrid";
            btnHcvAddToGrid.Size = new System.Drawing.Size(59, 23);
            btnHcvAddToGrid.TabIndex = 8;
            btnHcvAddToGrid.Text = "Add";
            btnHcvAddToGrid.UseVisualStyleBackColor = true;
            btnHcvAddToGrid.Click += this.btnHcvAddToGrid_Click;
            // 
            // gridHCV
            // 
            gridHCV.AllowUserToAddRows = false;
            gridHCV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridHCV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { healthNumber, versionCode, feeCodes });
            gridHCV.Location = new System.Drawing.Point(277, 26);
            gridHCV.Name = "gridHCV";
            gridHCV.Size = new System.Drawing.Size(463, 150);
            gridHCV.TabIndex = 7;
            // 
            // healthNumber
            // 
            healthNumber.HeaderText = "Health Number";
            healthNumber.Name = "healthNumber";
            healthNumber.ReadOnly = true;
            healthNumber.Width = 150;
            // 
            // versionCode
            // 
            versionCode.HeaderText = "Version Code";
            versionCode.Name = "versionCode";
            versionCode.ReadOnly = true;
            versionCode.Width = 120;
            // 
            // feeCodes
            // 
            feeCodes.HeaderText = "Service Fees";
            feeCodes.Name = "feeCodes";
            feeCodes.ReadOnly = true;
            feeCodes.Width = 150;
            // 
            // txtboxHcvFeeService
            // 
            txtboxHcvFeeService.Location = new System.Drawing.Point(157, 94);
            txtboxHcvFeeService.Name = "txtboxHcvFeeService";
            txtboxHcvFeeService.Size = new System.Drawing.Size(100, 25);
            txtboxHcvFeeService.TabIndex = 6;
            // 
            // lblHcvFeeService
            // 
            lblHcvFeeService.AutoSize = true;
            lblHcvFeeService.Location = new System.Drawing.Point(61, 98);
            lblHcvFeeService.Name = "lblHcvFeeService";
            lblHcvFeeService.Size = new System.Drawing.Size(90, 17);
            lblHcvFeeService.TabIndex = 5;
            lblHcvFeeService.Text = "Fee Service:";
            // 
            // lblVersionCode
            // 
            lblVersionCode.AutoSize = true;
            lblVersionCode.Location = new System.Drawing.Point(52, 65);
            lblVersionCode.Name = "lblVersionCode";
            lblVersionCode.Size = new System.Drawing.Size(99, 17);
            lblVersionCode.TabIndex = 4;
            lblVersionCode.Text = "Version Code:";
            // 
            // lblHealthCard
            // 
            lblHealthCard.AutoSize = true;
            lblHealthCard.Location = new System.Drawing.Point(6, 29);
            lblHealthCard.Name = "lblHealthCard";
            lblHealthCard.Size = new System.Drawing.Size(145, 17);
            lblHealthCard.TabIndex = 3;
            lblHealthCard.Text = "Health Card Number:";
            // 
            // txtboxHcvHealthCardNum
            // 
            txtboxHcvHealthCardNum.Location = new System.Drawing.Point(157, 26);
            txtboxHcvHealthCardNum.Name = "txtboxHcvHealthCardNum";
            txtboxHcvHealthCardNum.Size = new System.Drawing.Size(100, 25);
            txtboxHcvHealthCardNum.TabIndex = 2;
            // 
            // txtboxHcvVersionCode
            // 
            txtboxHcvVersionCode.Location = new System.Drawing.Point(157, 62);
            txtboxHcvVersionCode.Name = "txtboxHcvVersionCode";
            txtboxHcvVersionCode.Size = new System.Drawing.Size(100, 25);
            txtboxHcvVersionCode.TabIndex = 1;
            // 
            // btnHcvValidate
            // 
            btnHcvValidate.Location = new System.Drawing.Point(746, 26);
            btnHcvValidate.Name = "btnHcvValidate";
            btnHcvValidate.Size = new System.Drawing.Size(75, 23);
            btnHcvValidate.TabIndex = 0;
            btnHcvValidate.Text = "Validate";
            btnHcvValidate.UseVisualStyleBackColor = true;
            btnHcvValidate.Click += this.btnHcvValidate_Click;
            // 
            // tbWebLog
            // 
            tbWebLog.Controls.Add(lblHcvActionType);
            tbWebLog.Controls.Add(btnWebLogExport);
            tbWebLog.Controls.Add(lblWebLogEnd);
            tbWebLog.Controls.Add(lblWebLogStart);
            tbWebLog.Controls.Add(cmboxActionType);
            tbWebLog.Controls.Add(dtWebLogEnd);
            tbWebLog.Controls.Add(dtWebLogStart);
            tbWebLog.Location = new System.Drawing.Point(4, 22);
            tbWebLog.Name = "tbWebLog";
            tbWebLog.Padding = new System.Windows.Forms.Padding(3);
            tbWebLog.Size = new System.Drawing.Size(979, 456);
            tbWebLog.TabIndex = 1;
            tbWebLog.Text = "Web Log";
            // 
            // lblHcvActionType
            // 
            lblHcvActionType.AutoSize = true;
            lblHcvActionType.Location = new System.Drawing.Point(51, 39);
            lblHcvActionType.Name = "lblHcvActionType";
            lblHcvActionType.Size = new System.Drawing.Size(43, 17);
            lblHcvActionType.TabIndex = 6;
            lblHcvActionType.Text = "Type:";
            // 
            // btnWebLogExport
            // 
            btnWebLogExport.Location = new System.Drawing.Point(440, 113);
            btnWebLogExport.Name = "btnWebLogExport";
            btnWebLogExport.Size = new System.Drawing.Size(168, 23);
            btnWebLogExport.TabIndex = 5;
            btnWebLogExport.Text = "Export to CSV";
            btnWebLogExport.UseVisualStyleBackColor = true;
            btnWebLogExport.Click += this.btnWebLogExport_Click;
            // 
            // lblWebLogEnd
            // 
            lblWebLogEnd.AutoSize = true;
            lblWebLogEnd.Location = new System.Drawing.Point(343, 75);
            lblWebLogEnd.Name = "lblWebLogEnd";
            lblWebLogEnd.Size = new System.Drawing.Size(98, 17);
            lblWebLogEnd.TabIndex = 4;
            lblWebLogEnd.Text = "-     End Date:";
            // 
            // lblWebLogStart
            // 
            lblWebLogStart.AutoSize = true;
            lblWebLogStart.Location = new System.Drawing.Point(16, 77);
            lblWebLogStart.Name = "lblWebLogStart";
            lblWebLogStart.Size = new System.Drawing.Size(78, 17);
            lblWebLogStart.TabIndex = 3;
            lblWebLogStart.Text = "Start Date:";
            // 
            // cmboxActionType
            // 
            cmboxActionType.FormattingEnabled = true;
            cmboxActionType.Location = new System.Drawing.Point(100, 35);
            cmboxActionType.Name = "cmboxActionType";
            cmboxActionType.Size = new System.Drawing.Size(200, 25);
            cmboxActionType.TabIndex = 2;
            // 
            // dtWebLogEnd
            // 
            dtWebLogEnd.Location = new System.Drawing.Point(450, 71);
            dtWebLogEnd.Name = "dtWebLogEnd";
            dtWebLogEnd.Size = new System.Drawing.Size(237, 25);
            dtWebLogEnd.TabIndex = 1;
            // 
            // dtWebLogStart
            // 
            dtWebLogStart.Location = new System.Drawing.Point(100, 71);
            dtWebLogStart.Name = "dtWebLogStart";
            dtWebLogStart.Size = new System.Drawing.Size(239, 25);
            dtWebLogStart.TabIndex = 0;
            // 
            // tbSettings
            // 
            tbSettings.BackColor = System.Drawing.SystemColors.Control;
            tbSettings.Controls.Add(chkboxHlinkAutoRemit);
            tbSettings.Controls.Add(chkboxOhipAutoClaims);
            tbSettings.Controls.Add(label16);
            tbSettings.Controls.Add(comboCadInsid);
            tbSettings.Controls.Add(btnSaveLoc);
            tbSettings.Controls.Add(comboSourceCode);
            tbSettings.Controls.Add(txtFtpUser);
            tbSettings.Controls.Add(txtSubPrefix);
            tbSettings.Controls.Add(txtProviderULI);
            tbSettings.Controls.Add(txtBA);
            tbSettings.Controls.Add(txtKeyPass);
            tbSettings.Controls.Add(btnKeyFile);
            tbSettings.Controls.Add(txtFtpPass);
            tbSettings.Controls.Add(btnFtpTest);
            tbSettings.Controls.Add(label7);
            tbSettings.Controls.Add(dtpStartYear);
            tbSettings.Controls.Add(label6);
            tbSettings.Controls.Add(btnImportSchedule);
            tbSettings.Controls.Add(dtpEndYear);
            tbSettings.Controls.Add(comboSkillCode);
            tbSettings.Controls.Add(comboFuncCenterCode);
            tbSettings.Controls.Add(comboFacilityNumber);
            tbSettings.Controls.Add(label15);
            tbSettings.Controls.Add(label14);
            tbSettings.Controls.Add(label10);
            tbSettings.Controls.Add(label12);
            tbSettings.Controls.Add(label11);
            tbSettings.Controls.Add(label9);
            tbSettings.Controls.Add(label8);
            tbSettings.Controls.Add(label5);
            tbSettings.Controls.Add(label4);
            tbSettings.Controls.Add(label3);
            tbSettings.Controls.Add(labelMultiAllow);
            tbSettings.Location = new System.Drawing.Point(4, 26);
            tbSettings.Name = "tbSettings";
            tbSettings.Size = new System.Drawing.Size(999, 701);
            tbSettings.TabIndex = 3;
            tbSettings.Text = "Settings";
            // 
            // chkboxOhipAutoClaims
            // 
            chkboxOhipAutoClaims.AutoSize = true;
            chkboxOhipAutoClaims.Location = new System.Drawing.Point(247, 450);
            chkboxOhipAutoClaims.Name = "chkboxOhipAutoClaims";
            chkboxOhipAutoClaims.Size = new System.Drawing.Size(193, 21);
            chkboxOhipAutoClaims.TabIndex = 62;
            chkboxOhipAutoClaims.Text = "Automatic Claim Creation";
            chkboxOhipAutoClaims.TextAlign = ContentAlignment.BottomCenter;
            chkboxOhipAutoClaims.UseMnemonic = false;
            chkboxOhipAutoClaims.UseVisualStyleBackColor = true;
            chkboxOhipAutoClaims.Visible = false;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(500, 33);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(140, 17);
            label16.TabIndex = 59;
            label16.Text = "Assigned Insurance:";
            // 
            // comboCadInsid
            // 
            comboCadInsid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboCadInsid.FormattingEnabled = true;
            comboCadInsid.Location = new System.Drawing.Point(648, 30);
            comboCadInsid.Name = "comboCadInsid";
            comboCadInsid.Size = new System.Drawing.Size(342, 25);
            comboCadInsid.TabIndex = 58;
            // 
            // btnSaveLoc
            // 
            btnSaveLoc.Location = new System.Drawing.Point(3, 450);
            btnSaveLoc.Name = "btnSaveLoc";
            btnSaveLoc.Size = new System.Drawing.Size(199, 23);
            btnSaveLoc.TabIndex = 57;
            btnSaveLoc.Text = "Save Batch To Location";
            btnSaveLoc.UseVisualStyleBackColor = true;
            btnSaveLoc.Visible = false;
            btnSaveLoc.Click += this.btnSaveLoc_Click;
            // 
            // comboSourceCode
            // 
            comboSourceCode.Location = new System.Drawing.Point(18, 273);
            comboSourceCode.MaxLength = 2;
            comboSourceCode.Name = "comboSourceCode";
            comboSourceCode.Size = new System.Drawing.Size(141, 25);
            comboSourceCode.TabIndex = 55;
            // 
            // txtFtpUser
            // 
            txtFtpUser.Location = new System.Drawing.Point(271, 33);
            txtFtpUser.Name = "txtFtpUser";
            txtFtpUser.Size = new System.Drawing.Size(199, 25);
            txtFtpUser.TabIndex = 46;
            txtFtpUser.KeyDown += this.txtFtpUser_KeyDown;
            // 
            // txtSubPrefix
            // 
            txtSubPrefix.Location = new System.Drawing.Point(168, 273);
            txtSubPrefix.MaxLength = 3;
            txtSubPrefix.Name = "txtSubPrefix";
            txtSubPrefix.Size = new System.Drawing.Size(54, 25);
            txtSubPrefix.TabIndex = 43;
            // 
            // txtProviderULI
            // 
            txtProviderULI.Location = new System.Drawing.Point(18, 225);
            txtProviderULI.Name = "txtProviderULI";
            txtProviderULI.Size = new System.Drawing.Size(199, 25);
            txtProviderULI.TabIndex = 35;
            // 
            // txtBA
            // 
            txtBA.Location = new System.Drawing.Point(18, 177);
            txtBA.Name = "txtBA";
            txtBA.Size = new System.Drawing.Size(199, 25);
            txtBA.TabIndex = 33;
            // 
            // txtKeyPass
            // 
            txtKeyPass.Location = new System.Drawing.Point(271, 129);
            txtKeyPass.Name = "txtKeyPass";
            txtKeyPass.Size = new System.Drawing.Size(199, 25);
            txtKeyPass.TabIndex = 53;
            txtKeyPass.UseSystemPasswordChar = true;
            // 
            // btnKeyFile
            // 
            btnKeyFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnKeyFile.Location = new System.Drawing.Point(337, 160);
            btnKeyFile.Name = "btnKeyFile";
            btnKeyFile.Size = new System.Drawing.Size(133, 23);
            btnKeyFile.TabIndex = 51;
            btnKeyFile.Text = "Import Private Key";
            btnKeyFile.UseVisualStyleBackColor = true;
            btnKeyFile.Click += this.btnKeyFile_Click;
            // 
            // txtFtpPass
            // 
            txtFtpPass.Location = new System.Drawing.Point(271, 81);
            txtFtpPass.Name = "txtFtpPass";
            txtFtpPass.Size = new System.Drawing.Size(199, 25);
            txtFtpPass.TabIndex = 48;
            txtFtpPass.UseSystemPasswordChar = true;
            // 
            // btnFtpTest
            // 
            btnFtpTest.Location = new System.Drawing.Point(314, 373);
            btnFtpTest.Name = "btnFtpTest";
            btnFtpTest.Size = new System.Drawing.Size(107, 31);
            btnFtpTest.TabIndex = 44;
            btnFtpTest.Text = "FTP Test";
            btnFtpTest.UseVisualStyleBackColor = true;
            btnFtpTest.Visible = false;
            btnFtpTest.Click += this.btnFtpTest_Click;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(124, 363);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(13, 17);
            label7.TabIndex = 41;
            label7.Text = "-";
            // 
            // dtpStartYear
            // 
            dtpStartYear.CustomFormat = "yyyy";
            dtpStartYear.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dtpStartYear.Location = new System.Drawing.Point(14, 359);
            dtpStartYear.Name = "dtpStartYear";
            dtpStartYear.Size = new System.Drawing.Size(104, 25);
            dtpStartYear.TabIndex = 40;
            dtpStartYear.Value = new System.DateTime(2005, 1, 1, 16, 37, 0, 0);
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(44, 311);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(173, 37);
            label6.TabIndex = 37;
            label6.Text = "Import Schedules Applicable to Timespan:";
            // 
            // btnImportSchedule
            // 
            btnImportSchedule.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnImportSchedule.Location = new System.Drawing.Point(59, 390);
            btnImportSchedule.Name = "btnImportSchedule";
            btnImportSchedule.Size = new System.Drawing.Size(142, 31);
            btnImportSchedule.TabIndex = 27;
            btnImportSchedule.Text = "Import Schedule Files";
            btnImportSchedule.UseVisualStyleBackColor = true;
            btnImportSchedule.Click += this.btnImportFolder_Click;
            // 
            // dtpEndYear
            // 
            dtpEndYear.CustomFormat = "yyyy";
            dtpEndYear.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dtpEndYear.Location = new System.Drawing.Point(143, 359);
            dtpEndYear.Name = "dtpEndYear";
            dtpEndYear.Size = new System.Drawing.Size(104, 25);
            dtpEndYear.TabIndex = 36;
            dtpEndYear.Value = new System.DateTime(2011, 2, 15, 0, 0, 0, 0);
            // 
            // comboSkillCode
            // 
            comboSkillCode.FormattingEnabled = true;
            comboSkillCode.Location = new System.Drawing.Point(18, 129);
            comboSkillCode.Name = "comboSkillCode";
            comboSkillCode.Size = new System.Drawing.Size(199, 25);
            comboSkillCode.TabIndex = 26;
            // 
            // comboFuncCenterCode
            // 
            comboFuncCenterCode.FormattingEnabled = true;
            comboFuncCenterCode.Location = new System.Drawing.Point(18, 81);
            comboFuncCenterCode.Name = "comboFuncCenterCode";
            comboFuncCenterCode.Size = new System.Drawing.Size(199, 25);
            comboFuncCenterCode.TabIndex = 25;
            // 
            // comboFacilityNumber
            // 
            comboFacilityNumber.FormattingEnabled = true;
            comboFacilityNumber.Location = new System.Drawing.Point(18, 33);
            comboFacilityNumber.Name = "comboFacilityNumber";
            comboFacilityNumber.Size = new System.Drawing.Size(199, 25);
            comboFacilityNumber.TabIndex = 24;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(15, 253);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(144, 17);
            label15.TabIndex = 54;
            label15.Text = "Default Source Code";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(268, 109);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(169, 17);
            label14.TabIndex = 52;
            label14.Text = "Private Key Passphrase:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(268, 61);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(110, 17);
            label10.TabIndex = 47;
            label10.Text = "FTP Password:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(268, 13);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(112, 17);
            label12.TabIndex = 45;
            label12.Text = "FTP Username:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(165, 253);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(112, 17);
            label11.TabIndex = 42;
            label11.Text = "Submitter Prefix";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(15, 205);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(91, 17);
            label9.TabIndex = 34;
            label9.Text = "Provider ULI:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(15, 157);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(160, 17);
            label8.TabIndex = 31;
            label8.Text = "Business Arrangement:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(15, 109);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(77, 17);
            label5.TabIndex = 30;
            label5.Text = "Skill Code:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(15, 61);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(127, 17);
            label4.TabIndex = 29;
            label4.Text = "Functional Centre:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(15, 13);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(113, 17);
            label3.TabIndex = 28;
            label3.Text = "Facility Number:";
            // 
            // labelMultiAllow
            // 
            labelMultiAllow.AutoSize = true;
            labelMultiAllow.Location = new System.Drawing.Point(386, 0);
            labelMultiAllow.Name = "labelMultiAllow";
            labelMultiAllow.Size = new System.Drawing.Size(307, 17);
            labelMultiAllow.TabIndex = 56;
            labelMultiAllow.Text = " You must choose a location to fill out settings.";
            labelMultiAllow.Visible = false;
            // 
            // tbResults
            // 
            tbResults.BackColor = System.Drawing.SystemColors.Control;
            tbResults.Controls.Add(btnImportResultFile);
            tbResults.Controls.Add(btnImportErrorReport);
            tbResults.Controls.Add(comboBox1);
            tbResults.Controls.Add(lvResults);
            tbResults.Controls.Add(btnViewResult);
            tbResults.Controls.Add(btnImportResult);
            tbResults.Controls.Add(linkLabel1);
            tbResults.Controls.Add(linkExpl);
            tbResults.Location = new System.Drawing.Point(4, 26);
            tbResults.Name = "tbResults";
            tbResults.Size = new System.Drawing.Size(999, 701);
            tbResults.TabIndex = 2;
            tbResults.Text = "Results";
            // 
            // btnImportResultFile
            // 
            btnImportResultFile.BackColor = System.Drawing.Color.Blue;
            btnImportResultFile.Font = new Font("Arial", 9.75F);
            btnImportResultFile.ForeColor = System.Drawing.Color.White;
            btnImportResultFile.Location = new System.Drawing.Point(17, 164);
            btnImportResultFile.Name = "btnImportResultFile";
            btnImportResultFile.Size = new System.Drawing.Size(95, 40);
            btnImportResultFile.TabIndex = 519;
            btnImportResultFile.Text = "Import Result File";
            btnImportResultFile.UseVisualStyleBackColor = false;
            btnImportResultFile.Click += this.btn_ImportResultFile_Click;
            // 
            // btnImportErrorReport
            // 
            btnImportErrorReport.BackColor = System.Drawing.Color.Blue;
            btnImportErrorReport.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnImportErrorReport.ForeColor = System.Drawing.Color.White;
            btnImportErrorReport.Location = new System.Drawing.Point(17, 117);
            btnImportErrorReport.Name = "btnImportErrorReport";
            btnImportErrorReport.Size = new System.Drawing.Size(95, 40);
            btnImportErrorReport.TabIndex = 518;
            btnImportErrorReport.Text = "Import Error Report";
            btnImportErrorReport.UseVisualStyleBackColor = false;
            btnImportErrorReport.Visible = false;
            btnImportErrorReport.Click += this.btnImportErrorReport_Click;
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox1.Location = new System.Drawing.Point(357, 4);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(184, 25);
            comboBox1.TabIndex = 514;
            comboBox1.SelectedIndexChanged += this.comboBox1_SelectedIndexChanged;
            // 
            // lvResults
            // 
            ((System.Windows.Forms.ListView)this.lvResults).Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader12, columnHeader11, columnHeader13, columnHeader15, columnHeader14, columnHeader16 });
            ((System.Windows.Forms.ListView)this.lvResults).FullRowSelect = true;
            ((System.Windows.Forms.ListView)this.lvResults).GridLines = true;
            ((System.Windows.Forms.ListView)this.lvResults).HideSelection = false;
            this.lvResults.Location = new System.Drawing.Point(118, 32);
            ((System.Windows.Forms.ListView)this.lvResults).MultiSelect = false;
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(785, 508);
            this.lvResults.TabIndex = 35;
            ((System.Windows.Forms.ListView)this.lvResults).UseCompatibleStateImageBehavior = false;
            ((System.Windows.Forms.ListView)this.lvResults).View = System.Windows.Forms.View.Details;
            ((System.Windows.Forms.ListView)this.lvResults).ColumnClick += this.lvResults_ColumnClick;
            ((System.Windows.Forms.Control)this.lvResults).DoubleClick += this.lvResults_DoubleClick;
            // 
            // columnHeader12
            // 
            columnHeader12.Text = "Claim #";
            columnHeader12.Width = 119;
            // 
            // columnHeader11
            // 
            columnHeader11.Text = "Action";
            columnHeader11.Width = 95;
            // 
            // columnHeader13
            // 
            columnHeader13.Text = "Result";
            columnHeader13.Width = 106;
            // 
            // columnHeader15
            // 
            columnHeader15.Text = "Assess. Date";
            columnHeader15.Width = 119;
            // 
            // columnHeader14
            // 
            columnHeader14.Text = "Assess. Amnt";
            columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            columnHeader14.Width = 112;
            // 
            // columnHeader16
            // 
            columnHeader16.Text = "Explanation Codes";
            columnHeader16.Width = 200;
            // 
            // btnViewResult
            // 
            btnViewResult.BackColor = System.Drawing.Color.Blue;
            btnViewResult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnViewResult.ForeColor = System.Drawing.Color.White;
            btnViewResult.Location = new System.Drawing.Point(17, 78);
            btnViewResult.Name = "btnViewResult";
            btnViewResult.Size = new System.Drawing.Size(95, 33);
            btnViewResult.TabIndex = 34;
            btnViewResult.Text = "View Result";
            btnViewResult.UseVisualStyleBackColor = false;
            btnViewResult.Click += this.btnViewResult_Click;
            // 
            // btnImportResult
            // 
            btnImportResult.BackColor = System.Drawing.Color.Blue;
            btnImportResult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnImportResult.ForeColor = System.Drawing.Color.White;
            btnImportResult.Location = new System.Drawing.Point(17, 32);
            btnImportResult.Name = "btnImportResult";
            btnImportResult.Size = new System.Drawing.Size(95, 40);
            btnImportResult.TabIndex = 33;
            btnImportResult.Text = "Download Result";
            btnImportResult.UseVisualStyleBackColor = false;
            btnImportResult.Click += this.btnImportResult_Click;
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new System.Drawing.Point(801, 12);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new System.Drawing.Size(118, 17);
            linkLabel1.TabIndex = 515;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Explanation Web";
            linkLabel1.LinkClicked += this.linkLabel1_LinkClicked;
            // 
            // linkExpl
            // 
            linkExpl.AutoSize = true;
            linkExpl.Location = new System.Drawing.Point(630, 12);
            linkExpl.Name = "linkExpl";
            linkExpl.Size = new System.Drawing.Size(155, 17);
            linkExpl.TabIndex = 36;
            linkExpl.TabStop = true;
            linkExpl.Text = "Explanation Code Help";
            linkExpl.LinkClicked += this.linkExpl_LinkClicked;
            // 
            // tpBatch
            // 
            tpBatch.Controls.Add(btnBatchUseDtRange);
            tpBatch.Controls.Add(lblBatchDtRange);
            tpBatch.Controls.Add(dtBatchRangeEnd);
            tpBatch.Controls.Add(dtBatchRangeStart);
            tpBatch.Controls.Add(lvBatch);
            tpBatch.Controls.Add(radioButtonViewDATA);
            tpBatch.Controls.Add(radioButtonViewXML);
            tpBatch.Controls.Add(btnBatchResults);
            tpBatch.Controls.Add(btnUploadBatch);
            tpBatch.Controls.Add(btnResubmit);
            tpBatch.Controls.Add(label1);
            tpBatch.ForeColor = System.Drawing.Color.Navy;
            tpBatch.Location = new System.Drawing.Point(4, 30);
            tpBatch.Name = "tpBatch";
            tpBatch.Padding = new System.Windows.Forms.Padding(3);
            tpBatch.Size = new System.Drawing.Size(999, 697);
            tpBatch.TabIndex = 0;
            tpBatch.Text = "Batches";
            // 
            // btnBatchUseDtRange
            // 
            btnBatchUseDtRange.Location = new System.Drawing.Point(568, 540);
            btnBatchUseDtRange.Name = "btnBatchUseDtRange";
            btnBatchUseDtRange.Size = new System.Drawing.Size(201, 26);
            btnBatchUseDtRange.TabIndex = 43;
            btnBatchUseDtRange.Text = "Use Specified Date Range";
            btnBatchUseDtRange.UseVisualStyleBackColor = true;
            btnBatchUseDtRange.Click += this.btnBatchUseDtRange_Click;
            // 
            // lblBatchDtRange
            // 
            lblBatchDtRange.AutoSize = true;
            lblBatchDtRange.Location = new System.Drawing.Point(117, 518);
            lblBatchDtRange.Name = "lblBatchDtRange";
            lblBatchDtRange.Size = new System.Drawing.Size(86, 17);
            lblBatchDtRange.TabIndex = 42;
            lblBatchDtRange.Text = "Date Range";
            // 
            // dtBatchRangeEnd
            // 
            dtBatchRangeEnd.Location = new System.Drawing.Point(361, 540);
            dtBatchRangeEnd.Name = "dtBatchRangeEnd";
            dtBatchRangeEnd.Size = new System.Drawing.Size(200, 25);
            dtBatchRangeEnd.TabIndex = 41;
            // 
            // dtBatchRangeStart
            // 
            dtBatchRangeStart.Location = new System.Drawing.Point(120, 540);
            dtBatchRangeStart.Name = "dtBatchRangeStart";
            dtBatchRangeStart.Size = new System.Drawing.Size(200, 25);
            dtBatchRangeStart.TabIndex = 40;
            // 
            // lvBatch
            // 
            ((System.Windows.Forms.ListView)this.lvBatch).Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader4, columnHeader6, columnHeader10, columnHeader5, columnHeader7 });
            ((System.Windows.Forms.ListView)this.lvBatch).FullRowSelect = true;
            ((System.Windows.Forms.ListView)this.lvBatch).GridLines = true;
            ((System.Windows.Forms.ListView)this.lvBatch).HideSelection = false;
            this.lvBatch.Location = new System.Drawing.Point(118, 32);
            ((System.Windows.Forms.ListView)this.lvBatch).MultiSelect = false;
            this.lvBatch.Name = "lvBatch";
            this.lvBatch.Size = new System.Drawing.Size(624, 464);
            this.lvBatch.TabIndex = 33;
            ((System.Windows.Forms.ListView)this.lvBatch).UseCompatibleStateImageBehavior = false;
            ((System.Windows.Forms.ListView)this.lvBatch).View = System.Windows.Forms.View.Details;
            ((System.Windows.Forms.ListView)this.lvBatch).ColumnClick += this.lvBatch_ColumnClick;
            ((System.Windows.Forms.Control)this.lvBatch).DoubleClick += this.lvBatch_DoubleClick;
            // 
            // columnHeader4
            // 
            columnHeader4.Text = "Batch Num";
            columnHeader4.Width = 107;
            // 
            // columnHeader6
            // 
            columnHeader6.Text = "Create Date";
            columnHeader6.Width = 120;
            // 
            // columnHeader10
            // 
            columnHeader10.Text = "Status";
            columnHeader10.Width = 93;
            // 
            // columnHeader5
            // 
            columnHeader5.Text = "Results";
            columnHeader5.Width = 106;
            // 
            // columnHeader7
            // 
            columnHeader7.Text = "Transaction IDs";
            columnHeader7.Width = 147;
            // 
            // radioButtonViewDATA
            // 
            radioButtonViewDATA.AutoSize = true;
            radioButtonViewDATA.Location = new System.Drawing.Point(646, 502);
            radioButtonViewDATA.Name = "radioButtonViewDATA";
            radioButtonViewDATA.Size = new System.Drawing.Size(97, 21);
            radioButtonViewDATA.TabIndex = 39;
            radioButtonViewDATA.Text = "View DATA";
            radioButtonViewDATA.UseVisualStyleBackColor = true;
            // 
            // radioButtonViewXML
            // 
            radioButtonViewXML.AutoSize = true;
            radioButtonViewXML.Checked = true;
            radioButtonViewXML.Location = new System.Drawing.Point(514, 502);
            radioButtonViewXML.Name = "radioButtonViewXML";
            radioButtonViewXML.Size = new System.Drawing.Size(89, 21);
            radioButtonViewXML.TabIndex = 38;
            radioButtonViewXML.TabStop = true;
            radioButtonViewXML.Text = "View XML";
            radioButtonViewXML.UseVisualStyleBackColor = true;
            // 
            // btnBatchResults
            // 
            btnBatchResults.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnBatchResults.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnBatchResults.ForeColor = System.Drawing.Color.White;
            btnBatchResults.Location = new System.Drawing.Point(17, 119);
            btnBatchResults.Name = "btnBatchResults";
            btnBatchResults.Size = new System.Drawing.Size(95, 57);
            btnBatchResults.TabIndex = 37;
            btnBatchResults.Text = "Download Batch Results";
            btnBatchResults.UseVisualStyleBackColor = false;
            btnBatchResults.Click += this.btnBatchResults_Click;
            // 
            // btnUploadBatch
            // 
            btnUploadBatch.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnUploadBatch.Enabled = false;
            btnUploadBatch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnUploadBatch.ForeColor = System.Drawing.Color.White;
            btnUploadBatch.Location = new System.Drawing.Point(17, 82);
            btnUploadBatch.Name = "btnUploadBatch";
            btnUploadBatch.Size = new System.Drawing.Size(95, 31);
            btnUploadBatch.TabIndex = 36;
            btnUploadBatch.Text = "Upload Batch";
            btnUploadBatch.UseVisualStyleBackColor = false;
            btnUploadBatch.Click += this.btnUploadBatch_Click;
            // 
            // btnResubmit
            // 
            btnResubmit.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnResubmit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnResubmit.ForeColor = System.Drawing.Color.White;
            btnResubmit.Location = new System.Drawing.Point(17, 32);
            btnResubmit.Name = "btnResubmit";
            btnResubmit.Size = new System.Drawing.Size(95, 44);
            btnResubmit.TabIndex = 35;
            btnResubmit.Text = "Regenerate Batch";
            btnResubmit.UseVisualStyleBackColor = false;
            btnResubmit.Click += this.btnResubmit_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(117, 10);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(66, 17);
            label1.TabIndex = 34;
            label1.Text = "Batches:";
            // 
            // tpTrans
            // 
            tpTrans.Controls.Add(btnPrintClaims);
            tpTrans.Controls.Add(btnBatchandSave);
            tpTrans.Controls.Add(txtTotClaimsMoney);
            tpTrans.Controls.Add(txtTotClaims);
            tpTrans.Controls.Add(btnCheckStatus);
            tpTrans.Controls.Add(checkBox2);
            tpTrans.Controls.Add(groupBox2);
            tpTrans.Controls.Add(comboBoxEmps);
            tpTrans.Controls.Add(button1);
            tpTrans.Controls.Add(chkSubmitted);
            tpTrans.Controls.Add(chkRefused);
            tpTrans.Controls.Add(chkPending);
            tpTrans.Controls.Add(chkError);
            tpTrans.Controls.Add(chkApplied);
            tpTrans.Controls.Add(checkBox1);
            tpTrans.Controls.Add(btnDeleteClaims);
            tpTrans.Controls.Add(groupBox1);
            tpTrans.Controls.Add(btnBatchUpload);
            tpTrans.Controls.Add(btnEditClaim);
            tpTrans.Controls.Add(btnNewClaim);
            tpTrans.Controls.Add(lvTrans);
            tpTrans.Controls.Add(label2);
            tpTrans.Location = new System.Drawing.Point(4, 30);
            tpTrans.Name = "tpTrans";
            tpTrans.Padding = new System.Windows.Forms.Padding(3);
            tpTrans.Size = new System.Drawing.Size(999, 697);
            tpTrans.TabIndex = 1;
            tpTrans.Text = "Claims";
            // 
            // btnPrintClaims
            // 
            btnPrintClaims.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnPrintClaims.Font = new Font("Arial", 9.75F);
            btnPrintClaims.ForeColor = System.Drawing.Color.White;
            btnPrintClaims.Location = new System.Drawing.Point(17, 248);
            btnPrintClaims.Name = "btnPrintClaims";
            btnPrintClaims.Size = new System.Drawing.Size(95, 29);
            btnPrintClaims.TabIndex = 523;
            btnPrintClaims.Text = "Print Claims";
            btnPrintClaims.UseVisualStyleBackColor = false;
            btnPrintClaims.Click += this.btnPrintClaims_Click;
            // 
            // btnBatchandSave
            // 
            btnBatchandSave.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnBatchandSave.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnBatchandSave.ForeColor = System.Drawing.Color.White;
            btnBatchandSave.Location = new System.Drawing.Point(17, 199);
            btnBatchandSave.Name = "btnBatchandSave";
            btnBatchandSave.Size = new System.Drawing.Size(95, 43);
            btnBatchandSave.TabIndex = 522;
            btnBatchandSave.Text = "Batch and Save File";
            btnBatchandSave.UseVisualStyleBackColor = false;
            btnBatchandSave.Visible = false;
            btnBatchandSave.Click += this.btnBatchandSave_Click;
            // 
            // txtTotClaimsMoney
            // 
            txtTotClaimsMoney.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            txtTotClaimsMoney.ForeColor = System.Drawing.Color.Navy;
            txtTotClaimsMoney.Location = new System.Drawing.Point(895, 455);
            txtTotClaimsMoney.Name = "txtTotClaimsMoney";
            txtTotClaimsMoney.ReadOnly = true;
            txtTotClaimsMoney.Size = new System.Drawing.Size(100, 25);
            txtTotClaimsMoney.TabIndex = 520;
            txtTotClaimsMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTotClaims
            // 
            txtTotClaims.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            txtTotClaims.ForeColor = System.Drawing.Color.Navy;
            txtTotClaims.Location = new System.Drawing.Point(818, 455);
            txtTotClaims.Name = "txtTotClaims";
            txtTotClaims.ReadOnly = true;
            txtTotClaims.Size = new System.Drawing.Size(71, 25);
            txtTotClaims.TabIndex = 519;
            txtTotClaims.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnCheckStatus
            // 
            btnCheckStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnCheckStatus.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            btnCheckStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCheckStatus.ForeColor = System.Drawing.Color.White;
            btnCheckStatus.Location = new System.Drawing.Point(659, 455);
            btnCheckStatus.Name = "btnCheckStatus";
            btnCheckStatus.Size = new System.Drawing.Size(153, 47);
            btnCheckStatus.TabIndex = 518;
            btnCheckStatus.Text = "Check Results For Submitted Status";
            btnCheckStatus.UseVisualStyleBackColor = false;
            btnCheckStatus.Click += this.btnCheckStatus_Click;
            // 
            // checkBox2
            // 
            checkBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            checkBox2.AutoSize = true;
            checkBox2.Location = new System.Drawing.Point(543, 465);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new System.Drawing.Size(118, 21);
            checkBox2.TabIndex = 516;
            checkBox2.Text = "Specify Dates";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += this.checkBox2_CheckedChanged;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            groupBox2.Controls.Add(comboBox6);
            groupBox2.Controls.Add(dateTimePicker2);
            groupBox2.Controls.Add(dateTimePicker1);
            groupBox2.Location = new System.Drawing.Point(535, 491);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(428, 46);
            groupBox2.TabIndex = 517;
            groupBox2.TabStop = false;
            groupBox2.Text = "Date Range";
            groupBox2.Visible = false;
            // 
            // comboBox6
            // 
            comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            comboBox6.Items.AddRange(new object[] { "2 Days Ago", "Yesterday", "Today", "", "2 Weeks Ago", "Last Week", "This Week", "", "2 Months Ago", "Last Month", "This Month", "", "1st Month - Today ", "Jan. 1st - Today" });
            comboBox6.Location = new System.Drawing.Point(246, 17);
            comboBox6.MaxDropDownItems = 20;
            comboBox6.Name = "comboBox6";
            comboBox6.Size = new System.Drawing.Size(176, 24);
            comboBox6.TabIndex = 518;
            comboBox6.SelectedIndexChanged += this.comboBox6_SelectedIndexChanged;
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dateTimePicker2.Location = new System.Drawing.Point(124, 16);
            dateTimePicker2.Name = "dateTimePicker2";
            dateTimePicker2.Size = new System.Drawing.Size(110, 25);
            dateTimePicker2.TabIndex = 515;
            dateTimePicker2.ValueChanged += this.dateTimePicker2_ValueChanged;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dateTimePicker1.Location = new System.Drawing.Point(8, 16);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(110, 25);
            dateTimePicker1.TabIndex = 514;
            dateTimePicker1.ValueChanged += this.dateTimePicker1_ValueChanged;
            // 
            // comboBoxEmps
            // 
            comboBoxEmps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxEmps.Location = new System.Drawing.Point(329, 3);
            comboBoxEmps.Name = "comboBoxEmps";
            comboBoxEmps.Size = new System.Drawing.Size(184, 25);
            comboBoxEmps.TabIndex = 513;
            comboBoxEmps.SelectedIndexChanged += this.comboBox2_SelectedIndexChanged;
            // 
            // button1
            // 
            button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            button1.BackColor = System.Drawing.Color.Gray;
            button1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            button1.ForeColor = System.Drawing.Color.White;
            button1.Location = new System.Drawing.Point(117, 451);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(92, 23);
            button1.TabIndex = 45;
            button1.Text = "Check All";
            button1.UseVisualStyleBackColor = false;
            button1.Click += this.button1_Click;
            // 
            // chkSubmitted
            // 
            chkSubmitted.AutoSize = true;
            chkSubmitted.ForeColor = System.Drawing.Color.Black;
            chkSubmitted.Location = new System.Drawing.Point(17, 426);
            chkSubmitted.Name = "chkSubmitted";
            chkSubmitted.Size = new System.Drawing.Size(93, 21);
            chkSubmitted.TabIndex = 44;
            chkSubmitted.Text = "Submitted";
            chkSubmitted.UseVisualStyleBackColor = true;
            chkSubmitted.CheckedChanged += this.reDrawListView;
            // 
            // chkRefused
            // 
            chkRefused.AutoSize = true;
            chkRefused.ForeColor = System.Drawing.Color.Red;
            chkRefused.Location = new System.Drawing.Point(17, 400);
            chkRefused.Name = "chkRefused";
            chkRefused.Size = new System.Drawing.Size(82, 21);
            chkRefused.TabIndex = 43;
            chkRefused.Text = "Refused";
            chkRefused.UseVisualStyleBackColor = true;
            chkRefused.CheckedChanged += this.reDrawListView;
            // 
            // chkPending
            // 
            chkPending.AutoSize = true;
            chkPending.Checked = true;
            chkPending.CheckState = System.Windows.Forms.CheckState.Checked;
            chkPending.ForeColor = System.Drawing.Color.Green;
            chkPending.Location = new System.Drawing.Point(17, 373);
            chkPending.Name = "chkPending";
            chkPending.Size = new System.Drawing.Size(80, 21);
            chkPending.TabIndex = 42;
            chkPending.Text = "Pending";
            chkPending.UseVisualStyleBackColor = true;
            chkPending.CheckedChanged += this.reDrawListView;
            // 
            // chkError
            // 
            chkError.AutoSize = true;
            chkError.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            chkError.Location = new System.Drawing.Point(17, 346);
            chkError.Name = "chkError";
            chkError.Size = new System.Drawing.Size(60, 21);
            chkError.TabIndex = 41;
            chkError.Text = "Error";
            chkError.UseVisualStyleBackColor = true;
            chkError.CheckedChanged += this.reDrawListView;
            // 
            // chkApplied
            // 
            chkApplied.AutoSize = true;
            chkApplied.Location = new System.Drawing.Point(17, 319);
            chkApplied.Name = "chkApplied";
            chkApplied.Size = new System.Drawing.Size(74, 21);
            chkApplied.TabIndex = 40;
            chkApplied.Text = "Applied";
            chkApplied.UseVisualStyleBackColor = true;
            chkApplied.CheckedChanged += this.reDrawListView;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new System.Drawing.Point(17, 292);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(42, 21);
            checkBox1.TabIndex = 39;
            checkBox1.Text = "All";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += this.checkBox1_CheckedChanged;
            // 
            // btnDeleteClaims
            // 
            btnDeleteClaims.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnDeleteClaims.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnDeleteClaims.ForeColor = System.Drawing.Color.White;
            btnDeleteClaims.Location = new System.Drawing.Point(17, 102);
            btnDeleteClaims.Name = "btnDeleteClaims";
            btnDeleteClaims.Size = new System.Drawing.Size(95, 42);
            btnDeleteClaims.TabIndex = 38;
            btnDeleteClaims.Text = "Delete Claim(s)";
            btnDeleteClaims.UseVisualStyleBackColor = false;
            btnDeleteClaims.Click += this.btnDeleteClaims_Click;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            groupBox1.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            groupBox1.Controls.Add(btnResubmitTrans);
            groupBox1.Controls.Add(btnReAsses);
            groupBox1.Controls.Add(btnDelete);
            groupBox1.Controls.Add(btnChange);
            groupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            groupBox1.Location = new System.Drawing.Point(107, 481);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(415, 57);
            groupBox1.TabIndex = 37;
            groupBox1.TabStop = false;
            groupBox1.Text = "Create New Claim Type Based On Existing Claim";
            // 
            // btnResubmitTrans
            // 
            btnResubmitTrans.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnResubmitTrans.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnResubmitTrans.ForeColor = System.Drawing.Color.White;
            btnResubmitTrans.Location = new System.Drawing.Point(9, 20);
            btnResubmitTrans.Name = "btnResubmitTrans";
            btnResubmitTrans.Size = new System.Drawing.Size(257, 30);
            btnResubmitTrans.TabIndex = 36;
            btnResubmitTrans.Text = "Re-submit As New (only refused claims)";
            btnResubmitTrans.UseVisualStyleBackColor = false;
            btnResubmitTrans.Click += this.btnResubmitTrans_Click;
            // 
            // btnReAsses
            // 
            btnReAsses.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnReAsses.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnReAsses.ForeColor = System.Drawing.Color.White;
            btnReAsses.Location = new System.Drawing.Point(272, 21);
            btnReAsses.Name = "btnReAsses";
            btnReAsses.Size = new System.Drawing.Size(139, 30);
            btnReAsses.TabIndex = 34;
            btnReAsses.Text = "Re-submit Old Claim";
            btnReAsses.UseVisualStyleBackColor = false;
            btnReAsses.Click += this.btnReAsses_Click;
            // 
            // btnDelete
            // 
            btnDelete.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnDelete.ForeColor = System.Drawing.Color.White;
            btnDelete.Location = new System.Drawing.Point(152, 20);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(114, 30);
            btnDelete.TabIndex = 33;
            btnDelete.Text = "Delete Claim";
            btnDelete.UseVisualStyleBackColor = false;
            btnDelete.Visible = false;
            btnDelete.Click += this.btnDelete_Click;
            // 
            // btnChange
            // 
            btnChange.BackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnChange.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnChange.ForeColor = System.Drawing.Color.White;
            btnChange.Location = new System.Drawing.Point(31, 20);
            btnChange.Name = "btnChange";
            btnChange.Size = new System.Drawing.Size(98, 30);
            btnChange.TabIndex = 32;
            btnChange.Text = "Change Claim";
            btnChange.UseVisualStyleBackColor = false;
            btnChange.Visible = false;
            btnChange.Click += this.btnChange_Click;
            // 
            // btnBatchUpload
            // 
            btnBatchUpload.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnBatchUpload.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnBatchUpload.ForeColor = System.Drawing.Color.White;
            btnBatchUpload.Location = new System.Drawing.Point(17, 150);
            btnBatchUpload.Name = "btnBatchUpload";
            btnBatchUpload.Size = new System.Drawing.Size(95, 43);
            btnBatchUpload.TabIndex = 31;
            btnBatchUpload.Text = "Batch and Upload File";
            btnBatchUpload.UseVisualStyleBackColor = false;
            btnBatchUpload.Click += this.btnBatchUpload_Click;
            // 
            // btnEditClaim
            // 
            btnEditClaim.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnEditClaim.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnEditClaim.ForeColor = System.Drawing.Color.White;
            btnEditClaim.Location = new System.Drawing.Point(17, 67);
            btnEditClaim.Name = "btnEditClaim";
            btnEditClaim.Size = new System.Drawing.Size(95, 29);
            btnEditClaim.TabIndex = 30;
            btnEditClaim.Text = "Edit Claim";
            btnEditClaim.UseVisualStyleBackColor = false;
            btnEditClaim.Click += this.btnEditClaim_Click;
            // 
            // btnNewClaim
            // 
            btnNewClaim.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            btnNewClaim.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnNewClaim.ForeColor = System.Drawing.Color.White;
            btnNewClaim.Location = new System.Drawing.Point(17, 32);
            btnNewClaim.Name = "btnNewClaim";
            btnNewClaim.Size = new System.Drawing.Size(95, 29);
            btnNewClaim.TabIndex = 29;
            btnNewClaim.Text = "New Claim";
            btnNewClaim.UseVisualStyleBackColor = false;
            btnNewClaim.Click += this.btnNewClaim_Click;
            // 
            // lvTrans
            // 
            lvTrans.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            lvTrans.CheckBoxes = true;
            ((System.Windows.Forms.ListView)this.lvTrans).Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ID, ClaimNum, Type, Date, Status, PatHealthID, Patient, Referral, HSC, Dx, FeeMods, Amount, Explanation });
            ((System.Windows.Forms.ListView)this.lvTrans).FullRowSelect = true;
            ((System.Windows.Forms.ListView)this.lvTrans).GridLines = true;
            ((System.Windows.Forms.ListView)this.lvTrans).HideSelection = false;
            this.lvTrans.Location = new System.Drawing.Point(117, 30);
            this.lvTrans.Name = "lvTrans";
            this.lvTrans.Size = new System.Drawing.Size(886, 409);
            this.lvTrans.TabIndex = 28;
            ((System.Windows.Forms.ListView)this.lvTrans).UseCompatibleStateImageBehavior = false;
            ((System.Windows.Forms.ListView)this.lvTrans).View = System.Windows.Forms.View.Details;
            ((System.Windows.Forms.ListView)this.lvTrans).ColumnClick += this.lvTrans_ColumnClick;
            ((System.Windows.Forms.ListView)this.lvTrans).SelectedIndexChanged += this.lvTrans_SelectedIndexChanged;
            ((System.Windows.Forms.Control)this.lvTrans).DoubleClick += this.lvTrans_DoubleClick;
            // 
            // ID
            // 
            ID.Text = "ID";
            ID.Width = 80;
            // 
            // ClaimNum
            // 
            ClaimNum.Text = "Claim #";
            ClaimNum.Width = 111;
            // 
            // Type
            // 
            Type.DisplayIndex = 3;
            Type.Text = "Type";
            Type.Width = 78;
            // 
            // Date
            // 
            Date.DisplayIndex = 2;
            Date.Text = "Date";
            Date.Width = 106;
            // 
            // Status
            // 
            Status.Text = "Status";
            Status.Width = 75;
            // 
            // PatHealthID
            // 
            PatHealthID.DisplayIndex = 6;
            PatHealthID.Text = "Alberta ID";
            PatHealthID.Width = 95;
            // 
            // Patient
            // 
            Patient.DisplayIndex = 5;
            Patient.Text = "Patient";
            Patient.Width = 119;
            // 
            // Referral
            // 
            Referral.DisplayIndex = 11;
            Referral.Text = "Referral";
            Referral.Width = 120;
            // 
            // HSC
            // 
            HSC.DisplayIndex = 7;
            HSC.Text = "HSC";
            // 
            // Dx
            // 
            Dx.DisplayIndex = 8;
            Dx.Text = "Dx";
            // 
            // FeeMods
            // 
            FeeMods.DisplayIndex = 9;
            FeeMods.Text = "Fee Mods";
            FeeMods.Width = 100;
            // 
            // Amount
            // 
            Amount.DisplayIndex = 10;
            Amount.Text = "Amount";
            Amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            Amount.Width = 93;
            // 
            // Explanation
            // 
            Explanation.Text = "Explanation";
            Explanation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            Explanation.Width = 100;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(117, 10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(156, 17);
            label2.TabIndex = 35;
            label2.Text = "Transactions (Claims):";
            // 
            // CadTabControl
            // 
            CadTabControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            CadTabControl.Controls.Add(tpTrans);
            CadTabControl.Controls.Add(tpBatch);
            CadTabControl.Controls.Add(tbResults);
            CadTabControl.Controls.Add(tbSettings);
            CadTabControl.Controls.Add(tbDirectAccess);
            CadTabControl.Location = new System.Drawing.Point(3, 28);
            CadTabControl.Name = "CadTabControl";
            CadTabControl.Padding = new System.Drawing.Point(10, 5);
            CadTabControl.SelectedIndex = 0;
            CadTabControl.Size = new System.Drawing.Size(1007, 731);
            CadTabControl.TabIndex = 29;
            // 
            // chkboxHlinkAutoRemit
            // 
            chkboxHlinkAutoRemit.AutoSize = true;
            chkboxHlinkAutoRemit.Location = new System.Drawing.Point(247, 478);
            chkboxHlinkAutoRemit.Name = "chkBox_HLink_AutomaticRemittance";
            chkboxHlinkAutoRemit.Size = new System.Drawing.Size(302, 21);
            chkboxHlinkAutoRemit.TabIndex = 63;
            chkboxHlinkAutoRemit.Text = "Automatic Remittance  - Importing Results";
            chkboxHlinkAutoRemit.UseVisualStyleBackColor = true;
            // 
            // hLink_Summary
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(ComboCadType);
            Controls.Add(lblStatus);
            Controls.Add(CadTabControl);
            Controls.Add(ComboLocation);
            Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            Name = "hLink_Summary";
            Size = new System.Drawing.Size(1066, 762);
            Load += this.hLink_Summary_Load;
            tbDirectAccess.ResumeLayout(false);
            tbCntrlDirectAccess.ResumeLayout(false);
            tbHcv.ResumeLayout(false);
            tbHcv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(gridHCV)).EndInit();
            tbWebLog.ResumeLayout(false);
            tbWebLog.PerformLayout();
            tbSettings.ResumeLayout(false);
            tbSettings.PerformLayout();
            tbResults.ResumeLayout(false);
            tbResults.PerformLayout();
            tpBatch.ResumeLayout(false);
            tpBatch.PerformLayout();
            tpTrans.ResumeLayout(false);
            tpTrans.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            CadTabControl.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.ComboBox ComboLocation;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox ComboCadType;
        private System.Windows.Forms.TabPage tbDirectAccess;
        private System.Windows.Forms.TabControl tbCntrlDirectAccess;
        private System.Windows.Forms.TabPage tbHcv;
        private System.Windows.Forms.Button btnGridHcvClearRows;
        private System.Windows.Forms.Button btnHcvAddToGrid;
        private System.Windows.Forms.DataGridView gridHCV;
        private System.Windows.Forms.DataGridViewTextBoxColumn healthNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn versionCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn feeCodes;
        private System.Windows.Forms.TextBox txtboxHcvFeeService;
        private System.Windows.Forms.Label lblHcvFeeService;
        private System.Windows.Forms.Label lblVersionCode;
        private System.Windows.Forms.Label lblHealthCard;
        private System.Windows.Forms.TextBox txtboxHcvHealthCardNum;
        private System.Windows.Forms.TextBox txtboxHcvVersionCode;
        private System.Windows.Forms.Button btnHcvValidate;
        private System.Windows.Forms.TabPage tbWebLog;
        private System.Windows.Forms.Label lblHcvActionType;
        private System.Windows.Forms.Button btnWebLogExport;
        private System.Windows.Forms.Label lblWebLogEnd;
        private System.Windows.Forms.Label lblWebLogStart;
        private System.Windows.Forms.ComboBox cmboxActionType;
        private System.Windows.Forms.DateTimePicker dtWebLogEnd;
        private System.Windows.Forms.DateTimePicker dtWebLogStart;
        private System.Windows.Forms.TabPage tbSettings;
        private System.Windows.Forms.CheckBox chkboxOhipAutoClaims;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox comboCadInsid;
        private System.Windows.Forms.Button btnSaveLoc;
        private System.Windows.Forms.ComboBox comboSourceCode;
        private System.Windows.Forms.TextBox txtFtpUser;
        private System.Windows.Forms.TextBox txtSubPrefix;
        private System.Windows.Forms.TextBox txtProviderULI;
        private System.Windows.Forms.TextBox txtBA;
        private System.Windows.Forms.TextBox txtKeyPass;
        private System.Windows.Forms.Button btnKeyFile;
        private System.Windows.Forms.TextBox txtFtpPass;
        private System.Windows.Forms.Button btnFtpTest;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dtpStartYear;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnImportSchedule;
        private System.Windows.Forms.DateTimePicker dtpEndYear;
        private System.Windows.Forms.ComboBox comboSkillCode;
        private System.Windows.Forms.ComboBox comboFuncCenterCode;
        private System.Windows.Forms.ComboBox comboFacilityNumber;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelMultiAllow;
        private System.Windows.Forms.TabPage tbResults;
        private System.Windows.Forms.Button btnImportResultFile;
        private System.Windows.Forms.Button btnImportErrorReport;
        private System.Windows.Forms.ComboBox comboBox1;
        private normeto.libs.NORMETOListView lvResults;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.Button btnViewResult;
        private System.Windows.Forms.Button btnImportResult;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkExpl;
        private System.Windows.Forms.TabPage tpBatch;
        private System.Windows.Forms.Button btnBatchUseDtRange;
        private System.Windows.Forms.Label lblBatchDtRange;
        private System.Windows.Forms.DateTimePicker dtBatchRangeEnd;
        private System.Windows.Forms.DateTimePicker dtBatchRangeStart;
        private normeto.libs.NORMETOListView lvBatch;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.RadioButton radioButtonViewDATA;
        private System.Windows.Forms.RadioButton radioButtonViewXML;
        private System.Windows.Forms.Button btnBatchResults;
        private System.Windows.Forms.Button btnUploadBatch;
        private System.Windows.Forms.Button btnResubmit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tpTrans;
        private System.Windows.Forms.Button btnPrintClaims;
        private System.Windows.Forms.Button btnBatchandSave;
        private System.Windows.Forms.TextBox txtTotClaimsMoney;
        private System.Windows.Forms.TextBox txtTotClaims;
        private System.Windows.Forms.Button btnCheckStatus;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBox6;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.ComboBox comboBoxEmps;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox chkSubmitted;
        private System.Windows.Forms.CheckBox chkRefused;
        private System.Windows.Forms.CheckBox chkPending;
        private System.Windows.Forms.CheckBox chkError;
        private System.Windows.Forms.CheckBox chkApplied;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button btnDeleteClaims;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnResubmitTrans;
        private System.Windows.Forms.Button btnReAsses;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnChange;
        private System.Windows.Forms.Button btnBatchUpload;
        private System.Windows.Forms.Button btnEditClaim;
        private System.Windows.Forms.Button btnNewClaim;
        private normeto.libs.NORMETOListView lvTrans;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ColumnHeader ClaimNum;
        private System.Windows.Forms.ColumnHeader Type;
        private System.Windows.Forms.ColumnHeader Date;
        private System.Windows.Forms.ColumnHeader Status;
        private System.Windows.Forms.ColumnHeader PatHealthID;
        private System.Windows.Forms.ColumnHeader Patient;
        private System.Windows.Forms.ColumnHeader Referral;
        private System.Windows.Forms.ColumnHeader HSC;
        private System.Windows.Forms.ColumnHeader Dx;
        private System.Windows.Forms.ColumnHeader FeeMods;
        private System.Windows.Forms.ColumnHeader Amount;
        private System.Windows.Forms.ColumnHeader Explanation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl CadTabControl;
        private System.Windows.Forms.CheckBox chkboxHlinkAutoRemit;
    }
}
