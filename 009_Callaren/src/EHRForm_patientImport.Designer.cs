namespace Callaren
{
    partial class EHRForm_patientImport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EHRForm_patientImport));
            this.probDgv = new normeto.libs.NORMETODataGridView(this.components);
            this.problemPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.problemType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemCodeSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.problemStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medDgv = new normeto.libs.NORMETODataGridView(this.components);
            this.medPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.medType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medCodeSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medMedication = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medDose = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.medStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergDgv = new normeto.libs.NORMETODataGridView(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.matchingTab = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.matchPhoneCB = new System.Windows.Forms.CheckBox();
            this.matchAddressCB = new System.Windows.Forms.CheckBox();
            this.matchLastCB = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.matchFirstCB = new System.Windows.Forms.CheckBox();
            this.matchingDgv = new normeto.libs.NORMETODataGridView(this.components);
            this.patientObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.patientType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientFirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientLastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.patientHomePhone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.probTab = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.medTab = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.allergTab = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.importBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.searchBw = new System.ComponentModel.BackgroundWorker();
            this.allergyPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergyObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergySelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.allergyType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergyCodeSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergySubstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergyReaction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergySeverity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allergyStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.probDgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allergDgv)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.matchingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matchingDgv)).BeginInit();
            this.probTab.SuspendLayout();
            this.medTab.SuspendLayout();
            this.allergTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // probDgv
            // 
            this.probDgv.BackgroundColor = System.Drawing.Color.White;
            this.probDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.probDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.problemPatient,
            this.problemObject,
            this.problemSelect,
            this.problemType,
            this.problemCode,
            this.problemCodeSystem,
            this.problemName,
            this.problemStartDate,
            this.problemEndDate,
            this.problemStatus});
            this.probDgv.Location = new System.Drawing.Point(3, 35);
            this.probDgv.Name = "probDgv";
            this.probDgv.RowHeadersVisible = false;
            this.probDgv.Size = new System.Drawing.Size(937, 383);
            this.probDgv.TabIndex = 1;
            this.probDgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.subDgv_CellValueChanged);
            this.probDgv.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.subDgv_ColumnHeaderDoubleClick);
            this.probDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CancelBeginEdit);
            this.probDgv.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.probDgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            // 
            // problemPatient
            // 
            this.problemPatient.HeaderText = "Patient";
            this.problemPatient.Name = "problemPatient";
            this.problemPatient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.problemPatient.Visible = false;
            // 
            // problemObject
            // 
            this.problemObject.HeaderText = "Problem";
            this.problemObject.Name = "problemObject";
            this.problemObject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.problemObject.Visible = false;
            // 
            // problemSelect
            // 
            this.problemSelect.HeaderText = "Select";
            this.problemSelect.Name = "problemSelect";
            this.problemSelect.Width = 50;
            // 
            // problemType
            // 
            this.problemType.HeaderText = "Type";
            this.problemType.Name = "problemType";
            // 
            // problemCode
            // 
            this.problemCode.HeaderText = "Code";
            this.problemCode.Name = "problemCode";
            // 
            // problemCodeSystem
            // 
            this.problemCodeSystem.HeaderText = "Code System";
            this.problemCodeSystem.Name = "problemCodeSystem";
            // 
            // problemName
            // 
            this.problemName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.problemName.FillWeight = 200F;
            this.problemName.HeaderText = "Problem Name";
            this.problemName.Name = "problemName";
            // 
            // problemStartDate
            // 
            this.problemStartDate.HeaderText = "Start Date";
            this.problemStartDate.Name = "problemStartDate";
            // 
            // problemEndDate
            // 
            this.problemEndDate.HeaderText = "End Date";
            this.problemEndDate.Name = "problemEndDate";
            // 
            // problemStatus
            // 
            this.problemStatus.HeaderText = "Status";
            this.problemStatus.Name = "problemStatus";
            // 
            // medDgv
            // 
            this.medDgv.BackgroundColor = System.Drawing.Color.White;
            this.medDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.medDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.medPatient,
            this.medObject,
            this.medSelect,
            this.medType,
            this.medCode,
            this.medCodeSystem,
            this.medMedication,
            this.medStartDate,
            this.medDose,
            this.medStatus});
            this.medDgv.Location = new System.Drawing.Point(3, 35);
            this.medDgv.Name = "medDgv";
            this.medDgv.RowHeadersVisible = false;
            this.medDgv.Size = new System.Drawing.Size(937, 383);
            this.medDgv.TabIndex = 2;
            this.medDgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.subDgv_CellValueChanged);
            this.medDgv.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.subDgv_ColumnHeaderDoubleClick);
            this.medDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CancelBeginEdit);
            this.medDgv.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.medDgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            // 
            // medPatient
            // 
            this.medPatient.HeaderText = "Patient";
            this.medPatient.Name = "medPatient";
            this.medPatient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.medPatient.Visible = false;
            // 
            // medObject
            // 
            this.medObject.HeaderText = "Medication";
            this.medObject.Name = "medObject";
            this.medObject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.medObject.Visible = false;
            // 
            // medSelect
            // 
            this.medSelect.HeaderText = "Select";
            this.medSelect.Name = "medSelect";
            this.medSelect.Width = 50;
            // 
            // medType
            // 
            this.medType.HeaderText = "Type";
            this.medType.Name = "medType";
            // 
            // medCode
            // 
            this.medCode.HeaderText = "Code";
            this.medCode.Name = "medCode";
            // 
            // medCodeSystem
            // 
            this.medCodeSystem.HeaderText = "Code System";
            this.medCodeSystem.Name = "medCodeSystem";
            // 
            // medMedication
            // 
            this.medMedication.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.medMedication.FillWeight = 200F;
            this.medMedication.HeaderText = "Medication";
            this.medMedication.Name = "medMedication";
            // 
            // medStartDate
            // 
            this.medStartDate.HeaderText = "Start Date";
            this.medStartDate.Name = "medStartDate";
            // 
            // medDose
            // 
            this.medDose.HeaderText = "Dose";
            this.medDose.Name = "medDose";
            // 
            // medStatus
            // 
            this.medStatus.HeaderText = "Status";
            this.medStatus.Name = "medStatus";
            // 
            // allergDgv
            // 
            this.allergDgv.BackgroundColor = System.Drawing.Color.White;
            this.allergDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.allergDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.allergyPatient,
            this.allergyObject,
            this.allergySelect,
            this.allergyType,
            this.allergyCode,
            this.allergyCodeSystem,
            this.allergySubstance,
            this.allergyReaction,
            this.allergySeverity,
            this.allergyStatus});
            this.allergDgv.Location = new System.Drawing.Point(3, 35);
            this.allergDgv.Name = "allergDgv";
            this.allergDgv.RowHeadersVisible = false;
            this.allergDgv.Size = new System.Drawing.Size(937, 383);
            this.allergDgv.TabIndex = 3;
            this.allergDgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.subDgv_CellValueChanged);
            this.allergDgv.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.subDgv_ColumnHeaderDoubleClick);
            this.allergDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CancelBeginEdit);
            this.allergDgv.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.allergDgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.matchingTab);
            this.tabControl1.Controls.Add(this.probTab);
            this.tabControl1.Controls.Add(this.medTab);
            this.tabControl1.Controls.Add(this.allergTab);
            this.tabControl1.Location = new System.Drawing.Point(1, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(951, 447);
            this.tabControl1.TabIndex = 9;
            // 
            // matchingTab
            // 
            this.matchingTab.Controls.Add(this.label4);
            this.matchingTab.Controls.Add(this.searchTextBox);
            this.matchingTab.Controls.Add(this.label3);
            this.matchingTab.Controls.Add(this.matchPhoneCB);
            this.matchingTab.Controls.Add(this.matchAddressCB);
            this.matchingTab.Controls.Add(this.matchLastCB);
            this.matchingTab.Controls.Add(this.label2);
            this.matchingTab.Controls.Add(this.matchFirstCB);
            this.matchingTab.Controls.Add(this.matchingDgv);
            this.matchingTab.Location = new System.Drawing.Point(4, 22);
            this.matchingTab.Name = "matchingTab";
            this.matchingTab.Size = new System.Drawing.Size(943, 421);
            this.matchingTab.TabIndex = 4;
            this.matchingTab.Text = "Matching Patients";
            this.matchingTab.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Search:";
            this.label4.Visible = false;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(57, 8);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(149, 20);
            this.searchTextBox.TabIndex = 14;
            this.searchTextBox.Visible = false;
            this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(578, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(362, 29);
            this.label3.TabIndex = 13;
            this.label3.Text = "Select a patient for merging or create a new patient. Open other tabs (i.e. Problems) to import specific data from a message.";
            // 
            // matchPhoneCB
            // 
            this.matchPhoneCB.AutoSize = true;
            this.matchPhoneCB.Checked = true;
            this.matchPhoneCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.matchPhoneCB.Location = new System.Drawing.Point(507, 10);
            this.matchPhoneCB.Name = "matchPhoneCB";
            this.matchPhoneCB.Size = new System.Drawing.Size(57, 17);
            this.matchPhoneCB.TabIndex = 13;
            this.matchPhoneCB.Text = "Phone";
            this.matchPhoneCB.UseVisualStyleBackColor = true;
            this.matchPhoneCB.Visible = false;
            this.matchPhoneCB.CheckedChanged += new System.EventHandler(this.matchCheckBox_CheckChanged);
            // 
            // matchAddressCB
            // 
            this.matchAddressCB.AutoSize = true;
            this.matchAddressCB.Checked = true;
            this.matchAddressCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.matchAddressCB.Location = new System.Drawing.Point(437, 10);
            this.matchAddressCB.Name = "matchAddressCB";
            this.matchAddressCB.Size = new System.Drawing.Size(64, 17);
            this.matchAddressCB.TabIndex = 12;
            this.matchAddressCB.Text = "Address";
            this.matchAddressCB.UseVisualStyleBackColor = true;
            this.matchAddressCB.Visible = false;
            this.matchAddressCB.CheckedChanged += new System.EventHandler(this.matchCheckBox_CheckChanged);
            // 
            // matchLastCB
            // 
            this.matchLastCB.AutoSize = true;
            this.matchLastCB.Checked = true;
            this.matchLastCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.matchLastCB.Location = new System.Drawing.Point(354, 10);
            this.matchLastCB.Name = "matchLastCB";
            this.matchLastCB.Size = new System.Drawing.Size(77, 17);
            this.matchLastCB.TabIndex = 11;
            this.matchLastCB.Text = "Last Name";
            this.matchLastCB.UseVisualStyleBackColor = true;
            this.matchLastCB.Visible = false;
            this.matchLastCB.CheckedChanged += new System.EventHandler(this.matchCheckBox_CheckChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(212, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Matching:";
            this.label2.Visible = false;
            // 
            // matchFirstCB
            // 
            this.matchFirstCB.AutoSize = true;
            this.matchFirstCB.Checked = true;
            this.matchFirstCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.matchFirstCB.Location = new System.Drawing.Point(272, 10);
            this.matchFirstCB.Name = "matchFirstCB";
            this.matchFirstCB.Size = new System.Drawing.Size(76, 17);
            this.matchFirstCB.TabIndex = 9;
            this.matchFirstCB.Text = "First Name";
            this.matchFirstCB.UseVisualStyleBackColor = true;
            this.matchFirstCB.Visible = false;
            this.matchFirstCB.CheckedChanged += new System.EventHandler(this.matchCheckBox_CheckChanged);
            // 
            // matchingDgv
            // 
            this.matchingDgv.BackgroundColor = System.Drawing.Color.White;
            this.matchingDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.matchingDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.patientObject,
            this.patientSelect,
            this.patientType,
            this.patientFirstName,
            this.patientLastName,
            this.patientAddress,
            this.patientHomePhone});
            this.matchingDgv.Location = new System.Drawing.Point(3, 35);
            this.matchingDgv.Name = "matchingDgv";
            this.matchingDgv.RowHeadersVisible = false;
            this.matchingDgv.Size = new System.Drawing.Size(937, 383);
            this.matchingDgv.TabIndex = 1;
            this.matchingDgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.matchingDgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CancelBeginEdit);
            this.matchingDgv.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.matchingDgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            // 
            // patientObject
            // 
            this.patientObject.HeaderText = "Patient";
            this.patientObject.Name = "patientObject";
            this.patientObject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.patientObject.Visible = false;
            // 
            // patientSelect
            // 
            this.patientSelect.HeaderText = "Select";
            this.patientSelect.Name = "patientSelect";
            this.patientSelect.Width = 50;
            // 
            // patientType
            // 
            this.patientType.HeaderText = "Type";
            this.patientType.Name = "patientType";
            // 
            // patientFirstName
            // 
            this.patientFirstName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.patientFirstName.HeaderText = "First Name";
            this.patientFirstName.Name = "patientFirstName";
            // 
            // patientLastName
            // 
            this.patientLastName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.patientLastName.HeaderText = "Last Name";
            this.patientLastName.Name = "patientLastName";
            // 
            // patientAddress
            // 
            this.patientAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.patientAddress.HeaderText = "Address";
            this.patientAddress.Name = "patientAddress";
            // 
            // patientHomePhone
            // 
            this.patientHomePhone.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.patientHomePhone.HeaderText = "Home Phone";
            this.patientHomePhone.Name = "patientHomePhone";
            // 
            // probTab
            // 
            this.probTab.Controls.Add(this.label5);
            this.probTab.Controls.Add(this.probDgv);
            this.probTab.Location = new System.Drawing.Point(4, 22);
            this.probTab.Name = "probTab";
            this.probTab.Padding = new System.Windows.Forms.Padding(3);
            this.probTab.Size = new System.Drawing.Size(943, 421);
            this.probTab.TabIndex = 1;
            this.probTab.Text = "Problems";
            this.probTab.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(512, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(428, 29);
            this.label5.TabIndex = 15;
            this.label5.Text = "Select specific demographic information to add to a new patient or merge with an existing. If a merging patient is selected, its problems should appear here.";
            // 
            // medTab
            // 
            this.medTab.Controls.Add(this.label6);
            this.medTab.Controls.Add(this.medDgv);
            this.medTab.Location = new System.Drawing.Point(4, 22);
            this.medTab.Name = "medTab";
            this.medTab.Size = new System.Drawing.Size(943, 421);
            this.medTab.TabIndex = 2;
            this.medTab.Text = "Medications";
            this.medTab.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(500, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(440, 29);
            this.label6.TabIndex = 15;
            this.label6.Text = "Select specific demographic information to add to a new patient or merge with an existing. If a merging patient is selected, its medications should appear here.";
            // 
            // allergTab
            // 
            this.allergTab.Controls.Add(this.label7);
            this.allergTab.Controls.Add(this.allergDgv);
            this.allergTab.Location = new System.Drawing.Point(4, 22);
            this.allergTab.Name = "allergTab";
            this.allergTab.Size = new System.Drawing.Size(943, 421);
            this.allergTab.TabIndex = 3;
            this.allergTab.Text = "Allergies";
            this.allergTab.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(518, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(422, 29);
            this.label7.TabIndex = 16;
            this.label7.Text = "Select specific demographic information to add to a new patient or merge with an existing. If a merging patient is selected, its allergies should appear here.";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(616, 21);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(163, 29);
            this.button2.TabIndex = 16;
            this.button2.Text = "Search for Patient";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(382, 29);
            this.label1.TabIndex = 10;
            this.label1.Text = "Import patient information from a CDA document. Match demographics to the current patient, other existing patients, or create a new patient.";
            // 
            // importBtn
            // 
            this.importBtn.BackColor = System.Drawing.Color.Navy;
            this.importBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importBtn.ForeColor = System.Drawing.Color.White;
            this.importBtn.Location = new System.Drawing.Point(785, 21);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(77, 29);
            this.importBtn.TabIndex = 11;
            this.importBtn.Text = "Import";
            this.importBtn.UseVisualStyleBackColor = false;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(868, 21);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(77, 29);
            this.closeBtn.TabIndex = 12;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(442, 21);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(108, 29);
            this.button1.TabIndex = 13;
            this.button1.Text = "Select All";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // searchBw
            // 
            this.searchBw.WorkerReportsProgress = true;
            this.searchBw.WorkerSupportsCancellation = true;
            this.searchBw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.searchBw_DoWork);
            this.searchBw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.searchBw_RunWorkerCompleted);
            this.searchBw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.searchBw_ProgressChanged);
            // 
            // allergyPatient
            // 
            this.allergyPatient.HeaderText = "Patient";
            this.allergyPatient.Name = "allergyPatient";
            this.allergyPatient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.allergyPatient.Visible = false;
            // 
            // allergyObject
            // 
            this.allergyObject.HeaderText = "Allergy";
            this.allergyObject.Name = "allergyObject";
            this.allergyObject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.allergyObject.Visible = false;
            // 
            // allergySelect
            // 
            this.allergySelect.HeaderText = "Select";
            this.allergySelect.Name = "allergySelect";
            this.allergySelect.Width = 50;
            // 
            // allergyType
            // 
            this.allergyType.HeaderText = "Type";
            this.allergyType.Name = "allergyType";
            // 
            // allergyCode
            // 
            this.allergyCode.HeaderText = "Code";
            this.allergyCode.Name = "allergyCode";
            // 
            // allergyCodeSystem
            // 
            this.allergyCodeSystem.HeaderText = "Code System";
            this.allergyCodeSystem.Name = "allergyCodeSystem";
            // 
            // allergySubstance
            // 
            this.allergySubstance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.allergySubstance.FillWeight = 200F;
            this.allergySubstance.HeaderText = "Substance";
            this.allergySubstance.Name = "allergySubstance";
            // 
            // allergyReaction
            // 
            this.allergyReaction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.allergyReaction.HeaderText = "Reaction";
            this.allergyReaction.Name = "allergyReaction";
            // 
            // allergySeverity
            // 
            this.allergySeverity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.allergySeverity.HeaderText = "Severity";
            this.allergySeverity.Name = "allergySeverity";
            // 
            // allergyStatus
            // 
            this.allergyStatus.HeaderText = "Status";
            this.allergyStatus.Name = "allergyStatus";
            // 
            // EHRForm_patientImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 493);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.importBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EHRForm_patientImport";
            this.Text = "Import Patient";
            this.Load += new System.EventHandler(this.thisForm_OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.probDgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allergDgv)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.matchingTab.ResumeLayout(false);
            this.matchingTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matchingDgv)).EndInit();
            this.probTab.ResumeLayout(false);
            this.medTab.ResumeLayout(false);
            this.allergTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private normeto.libs.NORMETODataGridView probDgv;
        private normeto.libs.NORMETODataGridView medDgv;
        private normeto.libs.NORMETODataGridView allergDgv;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage matchingTab;
        private System.Windows.Forms.TabPage probTab;
        private System.Windows.Forms.TabPage medTab;
        private System.Windows.Forms.TabPage allergTab;
        private normeto.libs.NORMETODataGridView matchingDgv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button importBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.CheckBox matchPhoneCB;
        private System.Windows.Forms.CheckBox matchAddressCB;
        private System.Windows.Forms.CheckBox matchLastCB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox matchFirstCB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Button button2;
        private System.ComponentModel.BackgroundWorker searchBw;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemPatient;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemObject;
        private System.Windows.Forms.DataGridViewCheckBoxColumn problemSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemType;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemCodeSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemStartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemEndDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn problemStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientObject;
        private System.Windows.Forms.DataGridViewCheckBoxColumn patientSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientType;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientFirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientLastName;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn patientHomePhone;
        private System.Windows.Forms.DataGridViewTextBoxColumn medPatient;
        private System.Windows.Forms.DataGridViewTextBoxColumn medObject;
        private System.Windows.Forms.DataGridViewCheckBoxColumn medSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn medType;
        private System.Windows.Forms.DataGridViewTextBoxColumn medCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn medCodeSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn medMedication;
        private System.Windows.Forms.DataGridViewTextBoxColumn medStartDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn medDose;
        private System.Windows.Forms.DataGridViewTextBoxColumn medStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyPatient;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyObject;
        private System.Windows.Forms.DataGridViewCheckBoxColumn allergySelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyType;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyCodeSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergySubstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyReaction;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergySeverity;
        private System.Windows.Forms.DataGridViewTextBoxColumn allergyStatus;
    }
}
