using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    partial class repPage_CQM_importQrdaCat1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_CQM_importQrdaCat1));
			this.tc = new System.Windows.Forms.TabControl();
			this.readTP = new System.Windows.Forms.TabPage();
			this.readTpReadFilesBtn = new System.Windows.Forms.Button();
			this.readTpClearFilesBtn = new System.Windows.Forms.Button();
			this.readTpSelectFilesBtn = new System.Windows.Forms.Button();
			this.readTpFileLV = new NORMETOListView();
			this.readTpFileLvPathCol = new System.Windows.Forms.ColumnHeader();
			this.readTpFileLvFileNameCol = new System.Windows.Forms.ColumnHeader();
			this.readTpFileLvFileExtensionCol = new System.Windows.Forms.ColumnHeader();
			this.readTpFileLvSizeCol = new System.Windows.Forms.ColumnHeader();
			this.readTpFileLvZipFileEntriesCountCol = new System.Windows.Forms.ColumnHeader();
			this.importTP = new System.Windows.Forms.TabPage();
			this.importTpImportingDoctorLbl = new System.Windows.Forms.Label();
			this.importTpImportingDoctorCmbBx = new System.Windows.Forms.ComboBox();
			this.importTC = new System.Windows.Forms.TabControl();
			this.importTcAllPatientsTP = new System.Windows.Forms.TabPage();
			this.importTpSelectAllBtn = new System.Windows.Forms.Button();
			this.importTpClearDataBtn = new System.Windows.Forms.Button();
			this.importTpPatientDataDgv = new normeto.libs.NORMETODataGridView(this.components);
			this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SourcePatientNameFromCcd = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SourcePatientGender = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SourcePatientDateOfBirth = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.createNewPatientCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.onlyMatchExactCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.onlyMatchWithSelectedPatientCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.DestinationPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DestinationPatientGender = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DestinationPatientDateOfBirth = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ItemCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.importTpImportSelectedBtn = new System.Windows.Forms.Button();
			this.importTpDeselectAllBtn = new System.Windows.Forms.Button();
			this.importTcIndvPatientTP = new System.Windows.Forms.TabPage();
			this.importTpIndPatientTpPatientDataDGV = new normeto.libs.NORMETODataGridView(this.components);
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.importTpIndPatientTpPatientLbl = new System.Windows.Forms.Label();
			this.importTpIndPatientTpPatientCmbBx = new System.Windows.Forms.ComboBox();
			this.resultTP = new System.Windows.Forms.TabPage();
			this.resultTC = new System.Windows.Forms.TabControl();
			this.resultTpAllPatientsTp = new System.Windows.Forms.TabPage();
			this.resultTpAllPatientsTpSelectPatientsBtn = new System.Windows.Forms.Button();
			this.resultTpAllPatientsTpResultLV = new NORMETOListView();
			this.resultTpResultLvPatientCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpResultLvIsNewPatientCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpResultLvSelectedItemsCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpResultLvTotalItemsImportedCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpResultLvTotalDuplicateItemsCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpResultLvTotalErrorItemsCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndividualPatientTp = new System.Windows.Forms.TabPage();
			this.resultTpIndPatientTpSelectPatientBtn = new System.Windows.Forms.Button();
			this.resultTpIndPatientTpPatientLbl = new System.Windows.Forms.Label();
			this.resultTpIndPatientTpPatientCmbBx = new System.Windows.Forms.ComboBox();
			this.resultTpIndPatientTpResultLV = new NORMETOListView();
			this.resultTpIndPatientTpDataCategoryCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpValueCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpStartDateCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpEndDateCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpImportedCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpIsDuplicateCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpIsErrorCol = new System.Windows.Forms.ColumnHeader();
			this.resultTpIndPatientTpErrorMsgCol = new System.Windows.Forms.ColumnHeader();
			this.closeBtn = new System.Windows.Forms.Button();
			this.tc.SuspendLayout();
			this.readTP.SuspendLayout();
			this.importTP.SuspendLayout();
			this.importTC.SuspendLayout();
			this.importTcAllPatientsTP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.importTpPatientDataDgv)).BeginInit();
			this.importTcIndvPatientTP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.importTpIndPatientTpPatientDataDGV)).BeginInit();
			this.resultTP.SuspendLayout();
			this.resultTC.SuspendLayout();
			this.resultTpAllPatientsTp.SuspendLayout();
			this.resultTpIndividualPatientTp.SuspendLayout();
			this.SuspendLayout();
			// 
			// tc
			// 
			this.tc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tc.Controls.Add(this.readTP);
			this.tc.Controls.Add(this.importTP);
			this.tc.Controls.Add(this.resultTP);
			this.tc.Location = new System.Drawing.Point(0, 1);
			this.tc.Name = "tc";
			this.tc.SelectedIndex = 0;
			this.tc.Size = new System.Drawing.Size(713, 458);
			this.tc.TabIndex = 0;
			// 
			// readTP
			// 
			this.readTP.Controls.Add(this.readTpReadFilesBtn);
			this.readTP.Controls.Add(this.readTpClearFilesBtn);
			this.readTP.Controls.Add(this.readTpSelectFilesBtn);
			this.readTP.Controls.Add(this.readTpFileLV);
			this.readTP.Location = new System.Drawing.Point(4, 22);
			this.readTP.Name = "readTP";
			this.readTP.Padding = new System.Windows.Forms.Padding(3);
			this.readTP.Size = new System.Drawing.Size(705, 432);
			this.readTP.TabIndex = 0;
			this.readTP.Text = "Read CCDs";
			this.readTP.UseVisualStyleBackColor = true;
			// 
			// readTpReadFilesBtn
			// 
			this.readTpReadFilesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.readTpReadFilesBtn.BackColor = System.Drawing.Color.Navy;
			this.readTpReadFilesBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.readTpReadFilesBtn.ForeColor = System.Drawing.Color.White;
			this.readTpReadFilesBtn.Location = new System.Drawing.Point(129, 370);
			this.readTpReadFilesBtn.Name = "readTpReadFilesBtn";
			this.readTpReadFilesBtn.Size = new System.Drawing.Size(125, 28);
			this.readTpReadFilesBtn.TabIndex = 3;
			this.readTpReadFilesBtn.Text = "Read Files ->";
			this.readTpReadFilesBtn.UseVisualStyleBackColor = false;
			this.readTpReadFilesBtn.Click += new System.EventHandler(this.readTpReadFilesBtn_Click);
			// 
			// readTpClearFilesBtn
			// 
			this.readTpClearFilesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.readTpClearFilesBtn.BackColor = System.Drawing.Color.Navy;
			this.readTpClearFilesBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.readTpClearFilesBtn.ForeColor = System.Drawing.Color.White;
			this.readTpClearFilesBtn.Location = new System.Drawing.Point(6, 400);
			this.readTpClearFilesBtn.Name = "readTpClearFilesBtn";
			this.readTpClearFilesBtn.Size = new System.Drawing.Size(118, 28);
			this.readTpClearFilesBtn.TabIndex = 2;
			this.readTpClearFilesBtn.Text = "Clear Files";
			this.readTpClearFilesBtn.UseVisualStyleBackColor = false;
			this.readTpClearFilesBtn.Click += new System.EventHandler(this.readTpClearFilesBtn_Click);
			// 
			// readTpSelectFilesBtn
			// 
			this.readTpSelectFilesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.readTpSelectFilesBtn.BackColor = System.Drawing.Color.Navy;
			this.readTpSelectFilesBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.readTpSelectFilesBtn.ForeColor = System.Drawing.Color.White;
			this.readTpSelectFilesBtn.Location = new System.Drawing.Point(5, 370);
			this.readTpSelectFilesBtn.Name = "readTpSelectFilesBtn";
			this.readTpSelectFilesBtn.Size = new System.Drawing.Size(118, 28);
			this.readTpSelectFilesBtn.TabIndex = 1;
			this.readTpSelectFilesBtn.Text = "Select Files";
			this.readTpSelectFilesBtn.UseVisualStyleBackColor = false;
			this.readTpSelectFilesBtn.Click += new System.EventHandler(this.readTpSelectFilesBtn_Click);
			// 
			// readTpFileLV
			// 
			this.readTpFileLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.readTpFileLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.readTpFileLvPathCol,
            this.readTpFileLvFileNameCol,
            this.readTpFileLvFileExtensionCol,
            this.readTpFileLvSizeCol,
            this.readTpFileLvZipFileEntriesCountCol});
			this.readTpFileLV.FullRowSelect = true;
			this.readTpFileLV.GridLines = true;
			this.readTpFileLV.Location = new System.Drawing.Point(0, 0);
			this.readTpFileLV.Name = "readTpFileLV";
			this.readTpFileLV.Size = new System.Drawing.Size(705, 365);
			this.readTpFileLV.TabIndex = 0;
			this.readTpFileLV.UseCompatibleStateImageBehavior = false;
			this.readTpFileLV.View = System.Windows.Forms.View.Details;
			// 
			// readTpFileLvPathCol
			// 
			this.readTpFileLvPathCol.Text = "Path";
			this.readTpFileLvPathCol.Width = 204;
			// 
			// readTpFileLvFileNameCol
			// 
			this.readTpFileLvFileNameCol.Text = "Name";
			this.readTpFileLvFileNameCol.Width = 240;
			// 
			// readTpFileLvFileExtensionCol
			// 
			this.readTpFileLvFileExtensionCol.Text = "Extension";
			this.readTpFileLvFileExtensionCol.Width = 63;
			// 
			// readTpFileLvSizeCol
			// 
			this.readTpFileLvSizeCol.Text = "Size";
			this.readTpFileLvSizeCol.Width = 113;
			// 
			// readTpFileLvZipFileEntriesCountCol
			// 
			this.readTpFileLvZipFileEntriesCountCol.Text = "Zip File Entries";
			this.readTpFileLvZipFileEntriesCountCol.Width = 81;
			// 
			// importTP
			// 
			this.importTP.Controls.Add(this.importTpImportingDoctorLbl);
			this.importTP.Controls.Add(this.importTpImportingDoctorCmbBx);
			this.importTP.Controls.Add(this.importTC);
			this.importTP.Location = new System.Drawing.Point(4, 22);
			this.importTP.Name = "importTP";
			this.importTP.Padding = new System.Windows.Forms.Padding(3);
			this.importTP.Size = new System.Drawing.Size(705, 432);
			this.importTP.TabIndex = 1;
			this.importTP.Text = "Import Patient Data";
			this.importTP.UseVisualStyleBackColor = true;
			// 
			// importTpImportingDoctorLbl
			// 
			this.importTpImportingDoctorLbl.AutoSize = true;
			this.importTpImportingDoctorLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpImportingDoctorLbl.ForeColor = System.Drawing.Color.Navy;
			this.importTpImportingDoctorLbl.Location = new System.Drawing.Point(6, 8);
			this.importTpImportingDoctorLbl.Name = "importTpImportingDoctorLbl";
			this.importTpImportingDoctorLbl.Size = new System.Drawing.Size(118, 16);
			this.importTpImportingDoctorLbl.TabIndex = 53;
			this.importTpImportingDoctorLbl.Text = "Importing Doctor:";
			// 
			// importTpImportingDoctorCmbBx
			// 
			this.importTpImportingDoctorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.importTpImportingDoctorCmbBx.FormattingEnabled = true;
			this.importTpImportingDoctorCmbBx.Location = new System.Drawing.Point(130, 7);
			this.importTpImportingDoctorCmbBx.Name = "importTpImportingDoctorCmbBx";
			this.importTpImportingDoctorCmbBx.Size = new System.Drawing.Size(189, 21);
			this.importTpImportingDoctorCmbBx.TabIndex = 52;
			// 
			// importTC
			// 
			this.importTC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.importTC.Controls.Add(this.importTcAllPatientsTP);
			this.importTC.Controls.Add(this.importTcIndvPatientTP);
			this.importTC.Location = new System.Drawing.Point(3, 37);
			this.importTC.Name = "importTC";
			this.importTC.SelectedIndex = 0;
			this.importTC.Size = new System.Drawing.Size(700, 396);
			this.importTC.TabIndex = 6;
			// 
			// importTcAllPatientsTP
			// 
			this.importTcAllPatientsTP.Controls.Add(this.importTpSelectAllBtn);
			this.importTcAllPatientsTP.Controls.Add(this.importTpClearDataBtn);
			this.importTcAllPatientsTP.Controls.Add(this.importTpPatientDataDgv);
			this.importTcAllPatientsTP.Controls.Add(this.importTpImportSelectedBtn);
			this.importTcAllPatientsTP.Controls.Add(this.importTpDeselectAllBtn);
			this.importTcAllPatientsTP.Location = new System.Drawing.Point(4, 22);
			this.importTcAllPatientsTP.Name = "importTcAllPatientsTP";
			this.importTcAllPatientsTP.Padding = new System.Windows.Forms.Padding(3);
			this.importTcAllPatientsTP.Size = new System.Drawing.Size(692, 370);
			this.importTcAllPatientsTP.TabIndex = 0;
			this.importTcAllPatientsTP.Text = "All Patients";
			this.importTcAllPatientsTP.UseVisualStyleBackColor = true;
			// 
			// importTpSelectAllBtn
			// 
			this.importTpSelectAllBtn.BackColor = System.Drawing.Color.Navy;
			this.importTpSelectAllBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpSelectAllBtn.ForeColor = System.Drawing.Color.White;
			this.importTpSelectAllBtn.Location = new System.Drawing.Point(6, 6);
			this.importTpSelectAllBtn.Name = "importTpSelectAllBtn";
			this.importTpSelectAllBtn.Size = new System.Drawing.Size(96, 28);
			this.importTpSelectAllBtn.TabIndex = 2;
			this.importTpSelectAllBtn.Text = "Select All";
			this.importTpSelectAllBtn.UseVisualStyleBackColor = false;
			this.importTpSelectAllBtn.Click += new System.EventHandler(this.importTpSelectAllBtn_Click);
			// 
			// importTpClearDataBtn
			// 
			this.importTpClearDataBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.importTpClearDataBtn.BackColor = System.Drawing.Color.Navy;
			this.importTpClearDataBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpClearDataBtn.ForeColor = System.Drawing.Color.White;
			this.importTpClearDataBtn.Location = new System.Drawing.Point(6, 336);
			this.importTpClearDataBtn.Name = "importTpClearDataBtn";
			this.importTpClearDataBtn.Size = new System.Drawing.Size(96, 28);
			this.importTpClearDataBtn.TabIndex = 5;
			this.importTpClearDataBtn.Text = "Clear Data";
			this.importTpClearDataBtn.UseVisualStyleBackColor = false;
			this.importTpClearDataBtn.Click += new System.EventHandler(this.importTpClearDataBtn_Click);
			// 
			// importTpPatientDataDgv
			// 
			this.importTpPatientDataDgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.importTpPatientDataDgv.BackgroundColor = System.Drawing.Color.White;
			this.importTpPatientDataDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.importTpPatientDataDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.FilePath,
            this.FileName,
            this.SourcePatientNameFromCcd,
            this.SourcePatientGender,
            this.SourcePatientDateOfBirth,
            this.createNewPatientCol,
            this.onlyMatchExactCol,
            this.onlyMatchWithSelectedPatientCol,
            this.DestinationPatient,
            this.DestinationPatientGender,
            this.DestinationPatientDateOfBirth,
            this.ItemCount});
			this.importTpPatientDataDgv.Location = new System.Drawing.Point(0, 40);
			this.importTpPatientDataDgv.Name = "importTpPatientDataDgv";
			this.importTpPatientDataDgv.RowHeadersVisible = false;
			this.importTpPatientDataDgv.Size = new System.Drawing.Size(692, 290);
			this.importTpPatientDataDgv.TabIndex = 0;
			this.importTpPatientDataDgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.importTpPatientDataDgv_CellClick);
			this.importTpPatientDataDgv.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.importTpPatientDataDgv_CellDoubleClick);
			// 
			// Selected
			// 
			this.Selected.DataPropertyName = "Selected";
			this.Selected.HeaderText = "Selected";
			this.Selected.Name = "Selected";
			// 
			// FilePath
			// 
			this.FilePath.DataPropertyName = "FilePath";
			this.FilePath.HeaderText = "File Path";
			this.FilePath.Name = "FilePath";
			this.FilePath.ReadOnly = true;
			// 
			// FileName
			// 
			this.FileName.DataPropertyName = "FileName";
			this.FileName.HeaderText = "File Name";
			this.FileName.Name = "FileName";
			this.FileName.ReadOnly = true;
			// 
			// SourcePatientNameFromCcd
			// 
			this.SourcePatientNameFromCcd.DataPropertyName = "SourcePatientName";
			this.SourcePatientNameFromCcd.HeaderText = "Source Patient Name (from CCD)";
			this.SourcePatientNameFromCcd.Name = "SourcePatientNameFromCcd";
			this.SourcePatientNameFromCcd.ReadOnly = true;
			// 
			// SourcePatientGender
			// 
			this.SourcePatientGender.DataPropertyName = "SourcePatientGenderStr";
			this.SourcePatientGender.HeaderText = "Source Patient Gender";
			this.SourcePatientGender.Name = "SourcePatientGender";
			this.SourcePatientGender.ReadOnly = true;
			// 
			// SourcePatientDateOfBirth
			// 
			this.SourcePatientDateOfBirth.DataPropertyName = "SourcePatientDateOfBirthStr";
			this.SourcePatientDateOfBirth.HeaderText = "Source Patient Date of Birth";
			this.SourcePatientDateOfBirth.Name = "SourcePatientDateOfBirth";
			this.SourcePatientDateOfBirth.ReadOnly = true;
			// 
			// createNewPatientCol
			// 
			this.createNewPatientCol.DataPropertyName = "CreateNewPatient";
			this.createNewPatientCol.HeaderText = "Create New Patient";
			this.createNewPatientCol.Name = "createNewPatientCol";
			this.createNewPatientCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.createNewPatientCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// onlyMatchExactCol
			// 
			this.onlyMatchExactCol.DataPropertyName = "OnlyMatchOnExactMatchingPatients";
			this.onlyMatchExactCol.HeaderText = "Only Match on Exact Matching Patients";
			this.onlyMatchExactCol.Name = "onlyMatchExactCol";
			this.onlyMatchExactCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.onlyMatchExactCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// onlyMatchWithSelectedPatientCol
			// 
			this.onlyMatchWithSelectedPatientCol.DataPropertyName = "OnlyMatchWithSelectedPatient";
			this.onlyMatchWithSelectedPatientCol.HeaderText = "Only Match with Selected Patient";
			this.onlyMatchWithSelectedPatientCol.Name = "onlyMatchWithSelectedPatientCol";
			this.onlyMatchWithSelectedPatientCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.onlyMatchWithSelectedPatientCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// DestinationPatient
			// 
			this.DestinationPatient.DataPropertyName = "DestinationPatientNameAndAcctid";
			this.DestinationPatient.HeaderText = "Destination Patient (GarteLix)";
			this.DestinationPatient.Name = "DestinationPatient";
			// 
			// DestinationPatientGender
			// 
			this.DestinationPatientGender.DataPropertyName = "DestinationPatientGenderStr";
			this.DestinationPatientGender.HeaderText = "Destination Patient Gender";
			this.DestinationPatientGender.Name = "DestinationPatientGender";
			this.DestinationPatientGender.ReadOnly = true;
			// 
			// DestinationPatientDateOfBirth
			// 
			this.DestinationPatientDateOfBirth.DataPropertyName = "DestinationPatientDateOfBirthStr";
			this.DestinationPatientDateOfBirth.HeaderText = "Destination Patient Date of Birth";
			this.DestinationPatientDateOfBirth.Name = "DestinationPatientDateOfBirth";
			this.DestinationPatientDateOfBirth.ReadOnly = true;
			// 
			// ItemCount
			// 
			this.ItemCount.DataPropertyName = "ItemsCount";
			this.ItemCount.HeaderText = "Item Count";
			this.ItemCount.Name = "ItemCount";
			this.ItemCount.ReadOnly = true;
			// 
			// importTpImportSelectedBtn
			// 
			this.importTpImportSelectedBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.importTpImportSelectedBtn.BackColor = System.Drawing.Color.Navy;
			this.importTpImportSelectedBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpImportSelectedBtn.ForeColor = System.Drawing.Color.White;
			this.importTpImportSelectedBtn.Location = new System.Drawing.Point(108, 336);
			this.importTpImportSelectedBtn.Name = "importTpImportSelectedBtn";
			this.importTpImportSelectedBtn.Size = new System.Drawing.Size(157, 28);
			this.importTpImportSelectedBtn.TabIndex = 4;
			this.importTpImportSelectedBtn.Text = "Import Selected ->";
			this.importTpImportSelectedBtn.UseVisualStyleBackColor = false;
			this.importTpImportSelectedBtn.Click += new System.EventHandler(this.importTpImportSelectedBtn_Click);
			// 
			// importTpDeselectAllBtn
			// 
			this.importTpDeselectAllBtn.BackColor = System.Drawing.Color.Navy;
			this.importTpDeselectAllBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpDeselectAllBtn.ForeColor = System.Drawing.Color.White;
			this.importTpDeselectAllBtn.Location = new System.Drawing.Point(108, 6);
			this.importTpDeselectAllBtn.Name = "importTpDeselectAllBtn";
			this.importTpDeselectAllBtn.Size = new System.Drawing.Size(110, 28);
			this.importTpDeselectAllBtn.TabIndex = 3;
			this.importTpDeselectAllBtn.Text = "Deselect All";
			this.importTpDeselectAllBtn.UseVisualStyleBackColor = false;
			this.importTpDeselectAllBtn.Click += new System.EventHandler(this.importTpDeselectAllBtn_Click);
			// 
			// importTcIndvPatientTP
			// 
			this.importTcIndvPatientTP.Controls.Add(this.importTpIndPatientTpPatientDataDGV);
			this.importTcIndvPatientTP.Controls.Add(this.importTpIndPatientTpPatientLbl);
			this.importTcIndvPatientTP.Controls.Add(this.importTpIndPatientTpPatientCmbBx);
			this.importTcIndvPatientTP.Location = new System.Drawing.Point(4, 22);
			this.importTcIndvPatientTP.Name = "importTcIndvPatientTP";
			this.importTcIndvPatientTP.Padding = new System.Windows.Forms.Padding(3);
			this.importTcIndvPatientTP.Size = new System.Drawing.Size(692, 404);
			this.importTcIndvPatientTP.TabIndex = 1;
			this.importTcIndvPatientTP.Text = "Individual Patient";
			this.importTcIndvPatientTP.UseVisualStyleBackColor = true;
			// 
			// importTpIndPatientTpPatientDataDGV
			// 
			this.importTpIndPatientTpPatientDataDGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.importTpIndPatientTpPatientDataDGV.BackgroundColor = System.Drawing.Color.White;
			this.importTpIndPatientTpPatientDataDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.importTpIndPatientTpPatientDataDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
			this.importTpIndPatientTpPatientDataDGV.Location = new System.Drawing.Point(0, 40);
			this.importTpIndPatientTpPatientDataDGV.Name = "importTpIndPatientTpPatientDataDGV";
			this.importTpIndPatientTpPatientDataDGV.RowHeadersVisible = false;
			this.importTpIndPatientTpPatientDataDGV.Size = new System.Drawing.Size(692, 364);
			this.importTpIndPatientTpPatientDataDGV.TabIndex = 5;
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.DataPropertyName = "Selected";
			this.dataGridViewCheckBoxColumn1.HeaderText = "Selected";
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "DataTypeStr";
			this.dataGridViewTextBoxColumn1.HeaderText = "DataType";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "ValueStr";
			this.dataGridViewTextBoxColumn2.HeaderText = "Value";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DataPropertyName = "StartDateStr";
			this.dataGridViewTextBoxColumn3.HeaderText = "Start Date";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "EndDateStr";
			this.dataGridViewTextBoxColumn4.HeaderText = "End Date";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// importTpIndPatientTpPatientLbl
			// 
			this.importTpIndPatientTpPatientLbl.AutoSize = true;
			this.importTpIndPatientTpPatientLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.importTpIndPatientTpPatientLbl.ForeColor = System.Drawing.Color.Navy;
			this.importTpIndPatientTpPatientLbl.Location = new System.Drawing.Point(7, 7);
			this.importTpIndPatientTpPatientLbl.Name = "importTpIndPatientTpPatientLbl";
			this.importTpIndPatientTpPatientLbl.Size = new System.Drawing.Size(57, 16);
			this.importTpIndPatientTpPatientLbl.TabIndex = 4;
			this.importTpIndPatientTpPatientLbl.Text = "Patient:";
			// 
			// importTpIndPatientTpPatientCmbBx
			// 
			this.importTpIndPatientTpPatientCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.importTpIndPatientTpPatientCmbBx.FormattingEnabled = true;
			this.importTpIndPatientTpPatientCmbBx.Location = new System.Drawing.Point(70, 6);
			this.importTpIndPatientTpPatientCmbBx.Name = "importTpIndPatientTpPatientCmbBx";
			this.importTpIndPatientTpPatientCmbBx.Size = new System.Drawing.Size(251, 21);
			this.importTpIndPatientTpPatientCmbBx.TabIndex = 3;
			this.importTpIndPatientTpPatientCmbBx.SelectedIndexChanged += new System.EventHandler(this.importTpIndPatientTpPatientCmbBx_SelectedIndexChanged);
			// 
			// resultTP
			// 
			this.resultTP.Controls.Add(this.resultTC);
			this.resultTP.Location = new System.Drawing.Point(4, 22);
			this.resultTP.Name = "resultTP";
			this.resultTP.Size = new System.Drawing.Size(705, 432);
			this.resultTP.TabIndex = 2;
			this.resultTP.Text = "Results";
			this.resultTP.UseVisualStyleBackColor = true;
			// 
			// resultTC
			// 
			this.resultTC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.resultTC.Controls.Add(this.resultTpAllPatientsTp);
			this.resultTC.Controls.Add(this.resultTpIndividualPatientTp);
			this.resultTC.Location = new System.Drawing.Point(3, 3);
			this.resultTC.Name = "resultTC";
			this.resultTC.SelectedIndex = 0;
			this.resultTC.Size = new System.Drawing.Size(700, 430);
			this.resultTC.TabIndex = 2;
			// 
			// resultTpAllPatientsTp
			// 
			this.resultTpAllPatientsTp.Controls.Add(this.resultTpAllPatientsTpSelectPatientsBtn);
			this.resultTpAllPatientsTp.Controls.Add(this.resultTpAllPatientsTpResultLV);
			this.resultTpAllPatientsTp.Location = new System.Drawing.Point(4, 22);
			this.resultTpAllPatientsTp.Name = "resultTpAllPatientsTp";
			this.resultTpAllPatientsTp.Padding = new System.Windows.Forms.Padding(3);
			this.resultTpAllPatientsTp.Size = new System.Drawing.Size(692, 404);
			this.resultTpAllPatientsTp.TabIndex = 0;
			this.resultTpAllPatientsTp.Text = "All Patients";
			this.resultTpAllPatientsTp.UseVisualStyleBackColor = true;
			// 
			// resultTpAllPatientsTpSelectPatientsBtn
			// 
			this.resultTpAllPatientsTpSelectPatientsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.resultTpAllPatientsTpSelectPatientsBtn.BackColor = System.Drawing.Color.Navy;
			this.resultTpAllPatientsTpSelectPatientsBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.resultTpAllPatientsTpSelectPatientsBtn.ForeColor = System.Drawing.Color.White;
			this.resultTpAllPatientsTpSelectPatientsBtn.Location = new System.Drawing.Point(545, 370);
			this.resultTpAllPatientsTpSelectPatientsBtn.Name = "resultTpAllPatientsTpSelectPatientsBtn";
			this.resultTpAllPatientsTpSelectPatientsBtn.Size = new System.Drawing.Size(141, 28);
			this.resultTpAllPatientsTpSelectPatientsBtn.TabIndex = 6;
			this.resultTpAllPatientsTpSelectPatientsBtn.Text = "Select Patients";
			this.resultTpAllPatientsTpSelectPatientsBtn.UseVisualStyleBackColor = false;
			this.resultTpAllPatientsTpSelectPatientsBtn.Click += new System.EventHandler(this.resultTpAllPatientsTpSelectPatientsBtn_Click);
			// 
			// resultTpAllPatientsTpResultLV
			// 
			this.resultTpAllPatientsTpResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.resultTpAllPatientsTpResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.resultTpResultLvPatientCol,
            this.resultTpResultLvIsNewPatientCol,
            this.resultTpResultLvSelectedItemsCol,
            this.resultTpResultLvTotalItemsImportedCol,
            this.resultTpResultLvTotalDuplicateItemsCol,
            this.resultTpResultLvTotalErrorItemsCol});
			this.resultTpAllPatientsTpResultLV.FullRowSelect = true;
			this.resultTpAllPatientsTpResultLV.GridLines = true;
			this.resultTpAllPatientsTpResultLV.Location = new System.Drawing.Point(0, 0);
			this.resultTpAllPatientsTpResultLV.Name = "resultTpAllPatientsTpResultLV";
			this.resultTpAllPatientsTpResultLV.Size = new System.Drawing.Size(692, 364);
			this.resultTpAllPatientsTpResultLV.TabIndex = 1;
			this.resultTpAllPatientsTpResultLV.UseCompatibleStateImageBehavior = false;
			this.resultTpAllPatientsTpResultLV.View = System.Windows.Forms.View.Details;
			// 
			// resultTpResultLvPatientCol
			// 
			this.resultTpResultLvPatientCol.Text = "Patient";
			this.resultTpResultLvPatientCol.Width = 77;
			// 
			// resultTpResultLvIsNewPatientCol
			// 
			this.resultTpResultLvIsNewPatientCol.Text = "New Patient";
			this.resultTpResultLvIsNewPatientCol.Width = 73;
			// 
			// resultTpResultLvSelectedItemsCol
			// 
			this.resultTpResultLvSelectedItemsCol.Text = "Total Selected Items";
			this.resultTpResultLvSelectedItemsCol.Width = 118;
			// 
			// resultTpResultLvTotalItemsImportedCol
			// 
			this.resultTpResultLvTotalItemsImportedCol.Text = "Total Items Imported";
			this.resultTpResultLvTotalItemsImportedCol.Width = 117;
			// 
			// resultTpResultLvTotalDuplicateItemsCol
			// 
			this.resultTpResultLvTotalDuplicateItemsCol.Text = "Total Duplicate Items";
			this.resultTpResultLvTotalDuplicateItemsCol.Width = 115;
			// 
			// resultTpResultLvTotalErrorItemsCol
			// 
			this.resultTpResultLvTotalErrorItemsCol.Text = "Total Items with Errors";
			this.resultTpResultLvTotalErrorItemsCol.Width = 118;
			// 
			// resultTpIndividualPatientTp
			// 
			this.resultTpIndividualPatientTp.Controls.Add(this.resultTpIndPatientTpSelectPatientBtn);
			this.resultTpIndividualPatientTp.Controls.Add(this.resultTpIndPatientTpPatientLbl);
			this.resultTpIndividualPatientTp.Controls.Add(this.resultTpIndPatientTpPatientCmbBx);
			this.resultTpIndividualPatientTp.Controls.Add(this.resultTpIndPatientTpResultLV);
			this.resultTpIndividualPatientTp.Location = new System.Drawing.Point(4, 22);
			this.resultTpIndividualPatientTp.Name = "resultTpIndividualPatientTp";
			this.resultTpIndividualPatientTp.Padding = new System.Windows.Forms.Padding(3);
			this.resultTpIndividualPatientTp.Size = new System.Drawing.Size(692, 404);
			this.resultTpIndividualPatientTp.TabIndex = 1;
			this.resultTpIndividualPatientTp.Text = "Individual Patient";
			this.resultTpIndividualPatientTp.UseVisualStyleBackColor = true;
			// 
			// resultTpIndPatientTpSelectPatientBtn
			// 
			this.resultTpIndPatientTpSelectPatientBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.resultTpIndPatientTpSelectPatientBtn.BackColor = System.Drawing.Color.Navy;
			this.resultTpIndPatientTpSelectPatientBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.resultTpIndPatientTpSelectPatientBtn.ForeColor = System.Drawing.Color.White;
			this.resultTpIndPatientTpSelectPatientBtn.Location = new System.Drawing.Point(559, 370);
			this.resultTpIndPatientTpSelectPatientBtn.Name = "resultTpIndPatientTpSelectPatientBtn";
			this.resultTpIndPatientTpSelectPatientBtn.Size = new System.Drawing.Size(127, 28);
			this.resultTpIndPatientTpSelectPatientBtn.TabIndex = 5;
			this.resultTpIndPatientTpSelectPatientBtn.Text = "Select Patient";
			this.resultTpIndPatientTpSelectPatientBtn.UseVisualStyleBackColor = false;
			this.resultTpIndPatientTpSelectPatientBtn.Click += new System.EventHandler(this.resultTpIndPatientTpSelectPatientBtn_Click);
			// 
			// resultTpIndPatientTpPatientLbl
			// 
			this.resultTpIndPatientTpPatientLbl.AutoSize = true;
			this.resultTpIndPatientTpPatientLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.resultTpIndPatientTpPatientLbl.ForeColor = System.Drawing.Color.Navy;
			this.resultTpIndPatientTpPatientLbl.Location = new System.Drawing.Point(7, 7);
			this.resultTpIndPatientTpPatientLbl.Name = "resultTpIndPatientTpPatientLbl";
			this.resultTpIndPatientTpPatientLbl.Size = new System.Drawing.Size(57, 16);
			this.resultTpIndPatientTpPatientLbl.TabIndex = 4;
			this.resultTpIndPatientTpPatientLbl.Text = "Patient:";
			// 
			// resultTpIndPatientTpPatientCmbBx
			// 
			this.resultTpIndPatientTpPatientCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resultTpIndPatientTpPatientCmbBx.FormattingEnabled = true;
			this.resultTpIndPatientTpPatientCmbBx.Location = new System.Drawing.Point(70, 6);
			this.resultTpIndPatientTpPatientCmbBx.Name = "resultTpIndPatientTpPatientCmbBx";
			this.resultTpIndPatientTpPatientCmbBx.Size = new System.Drawing.Size(251, 21);
			this.resultTpIndPatientTpPatientCmbBx.TabIndex = 3;
			this.resultTpIndPatientTpPatientCmbBx.SelectedIndexChanged += new System.EventHandler(this.resultTpIndPatientTpPatientCmbBx_SelectedIndexChanged);
			// 
			// resultTpIndPatientTpResultLV
			// 
			this.resultTpIndPatientTpResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.resultTpIndPatientTpResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.resultTpIndPatientTpDataCategoryCol,
            this.resultTpIndPatientTpValueCol,
            this.resultTpIndPatientTpStartDateCol,
            this.resultTpIndPatientTpEndDateCol,
            this.resultTpIndPatientTpImportedCol,
            this.resultTpIndPatientTpIsDuplicateCol,
            this.resultTpIndPatientTpIsErrorCol,
            this.resultTpIndPatientTpErrorMsgCol});
			this.resultTpIndPatientTpResultLV.FullRowSelect = true;
			this.resultTpIndPatientTpResultLV.GridLines = true;
			this.resultTpIndPatientTpResultLV.Location = new System.Drawing.Point(0, 33);
			this.resultTpIndPatientTpResultLV.Name = "resultTpIndPatientTpResultLV";
			this.resultTpIndPatientTpResultLV.Size = new System.Drawing.Size(692, 331);
			this.resultTpIndPatientTpResultLV.TabIndex = 2;
			this.resultTpIndPatientTpResultLV.UseCompatibleStateImageBehavior = false;
			this.resultTpIndPatientTpResultLV.View = System.Windows.Forms.View.Details;
			// 
			// resultTpIndPatientTpDataCategoryCol
			// 
			this.resultTpIndPatientTpDataCategoryCol.Text = "Data Category";
			this.resultTpIndPatientTpDataCategoryCol.Width = 165;
			// 
			// resultTpIndPatientTpValueCol
			// 
			this.resultTpIndPatientTpValueCol.Text = "Value";
			this.resultTpIndPatientTpValueCol.Width = 41;
			// 
			// resultTpIndPatientTpStartDateCol
			// 
			this.resultTpIndPatientTpStartDateCol.Text = "Start Date";
			this.resultTpIndPatientTpStartDateCol.Width = 65;
			// 
			// resultTpIndPatientTpEndDateCol
			// 
			this.resultTpIndPatientTpEndDateCol.Text = "End Date";
			this.resultTpIndPatientTpEndDateCol.Width = 61;
			// 
			// resultTpIndPatientTpImportedCol
			// 
			this.resultTpIndPatientTpImportedCol.Text = "Imported";
			// 
			// resultTpIndPatientTpIsDuplicateCol
			// 
			this.resultTpIndPatientTpIsDuplicateCol.Text = "Is Duplicate";
			this.resultTpIndPatientTpIsDuplicateCol.Width = 69;
			// 
			// resultTpIndPatientTpIsErrorCol
			// 
			this.resultTpIndPatientTpIsErrorCol.Text = "Error";
			// 
			// resultTpIndPatientTpErrorMsgCol
			// 
			this.resultTpIndPatientTpErrorMsgCol.Text = "Error Message";
			this.resultTpIndPatientTpErrorMsgCol.Width = 86;
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Navy;
			this.closeBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.closeBtn.ForeColor = System.Drawing.Color.White;
			this.closeBtn.Location = new System.Drawing.Point(639, 465);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(74, 28);
			this.closeBtn.TabIndex = 3;
			this.closeBtn.Text = "Close";
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// repPage_CQM_importQrdaCat1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(717, 497);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.tc);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(733, 536);
			this.Name = "repPage_CQM_importQrdaCat1";
			this.Text = "Import QRDA Category 1 CCDs";
			this.tc.ResumeLayout(false);
			this.readTP.ResumeLayout(false);
			this.importTP.ResumeLayout(false);
			this.importTP.PerformLayout();
			this.importTC.ResumeLayout(false);
			this.importTcAllPatientsTP.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.importTpPatientDataDgv)).EndInit();
			this.importTcIndvPatientTP.ResumeLayout(false);
			this.importTcIndvPatientTP.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.importTpIndPatientTpPatientDataDGV)).EndInit();
			this.resultTP.ResumeLayout(false);
			this.resultTC.ResumeLayout(false);
			this.resultTpAllPatientsTp.ResumeLayout(false);
			this.resultTpIndividualPatientTp.ResumeLayout(false);
			this.resultTpIndividualPatientTp.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private TabControl tc;
        private TabPage readTP;
        private TabPage importTP;
        private Button readTpSelectFilesBtn;
        private NORMETOListView readTpFileLV;
        private TabPage resultTP;
        private Button readTpClearFilesBtn;
        private Button closeBtn;
        private NORMETOListView resultTpAllPatientsTpResultLV;
        private NORMETODataGridView importTpPatientDataDgv;
        private Button readTpReadFilesBtn;
        private Button importTpClearDataBtn;
        private Button importTpImportSelectedBtn;
        private Button importTpDeselectAllBtn;
        private Button importTpSelectAllBtn;
        private ColumnHeader readTpFileLvPathCol;
        private ColumnHeader readTpFileLvFileNameCol;
        private ColumnHeader readTpFileLvFileExtensionCol;
        private ColumnHeader readTpFileLvSizeCol;
        private ColumnHeader readTpFileLvZipFileEntriesCountCol;
        private ColumnHeader resultTpResultLvPatientCol;
        private ColumnHeader resultTpResultLvSelectedItemsCol;
        private ColumnHeader resultTpResultLvTotalItemsImportedCol;
        private ColumnHeader resultTpResultLvTotalDuplicateItemsCol;
        private TabControl resultTC;
        private TabPage resultTpAllPatientsTp;
        private TabPage resultTpIndividualPatientTp;
        private ColumnHeader resultTpResultLvIsNewPatientCol;
        private Label resultTpIndPatientTpPatientLbl;
        private ComboBox resultTpIndPatientTpPatientCmbBx;
        private NORMETOListView resultTpIndPatientTpResultLV;
        private ColumnHeader resultTpIndPatientTpDataCategoryCol;
        private ColumnHeader resultTpIndPatientTpValueCol;
        private ColumnHeader resultTpIndPatientTpStartDateCol;
        private ColumnHeader resultTpIndPatientTpEndDateCol;
        private ColumnHeader resultTpIndPatientTpIsDuplicateCol;
        private TabControl importTC;
        private TabPage importTcAllPatientsTP;
        private TabPage importTcIndvPatientTP;
        private Label importTpIndPatientTpPatientLbl;
        private ComboBox importTpIndPatientTpPatientCmbBx;
        private NORMETODataGridView importTpIndPatientTpPatientDataDGV;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private ColumnHeader resultTpIndPatientTpImportedCol;
        private ColumnHeader resultTpIndPatientTpIsErrorCol;
        private ColumnHeader resultTpIndPatientTpErrorMsgCol;
        private ColumnHeader resultTpResultLvTotalErrorItemsCol;
        private Button resultTpAllPatientsTpSelectPatientsBtn;
        private Button resultTpIndPatientTpSelectPatientBtn;
        private DataGridViewCheckBoxColumn Selected;
        private DataGridViewTextBoxColumn FilePath;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn SourcePatientNameFromCcd;
        private DataGridViewTextBoxColumn SourcePatientGender;
        private DataGridViewTextBoxColumn SourcePatientDateOfBirth;
        private DataGridViewCheckBoxColumn createNewPatientCol;
        private DataGridViewCheckBoxColumn onlyMatchExactCol;
        private DataGridViewCheckBoxColumn onlyMatchWithSelectedPatientCol;
        private DataGridViewTextBoxColumn DestinationPatient;
        private DataGridViewTextBoxColumn DestinationPatientGender;
        private DataGridViewTextBoxColumn DestinationPatientDateOfBirth;
        private DataGridViewTextBoxColumn ItemCount;
		private System.Windows.Forms.Label importTpImportingDoctorLbl;
		private System.Windows.Forms.ComboBox importTpImportingDoctorCmbBx;
	}
}
