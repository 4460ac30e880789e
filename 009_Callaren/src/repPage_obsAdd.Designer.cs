namespace Callaren
{
    partial class repPage_obsAdd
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_obsAdd));
            this.closeBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.moreBtn = new System.Windows.Forms.Button();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timeGB = new System.Windows.Forms.GroupBox();
            this.adtlGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.adtlLongDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.altGroupBox = new System.Windows.Forms.GroupBox();
            this.altDescriptionFinderBtn = new System.Windows.Forms.Button();
            this.altCodeFinderBtn = new System.Windows.Forms.Button();
            this.altSystemTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.altClassTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.altDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.altCodeTextBox = new System.Windows.Forms.TextBox();
            this.adtlDescriptionFinderBtn = new System.Windows.Forms.Button();
            this.adtlCodeFinderButton = new System.Windows.Forms.Button();
            this.adtlSystemTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.adtlClassTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.adtlDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.adtlCodeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.narrativeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.timeStampPicker = new System.Windows.Forms.DateTimePicker();
            this.observationCodeGroupBox = new System.Windows.Forms.GroupBox();
            this.idGB = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.subIdTextBox = new System.Windows.Forms.TextBox();
            this.selectableObsCodeRadBtn = new System.Windows.Forms.RadioButton();
            this.searchableObsCodeRadioBtn = new System.Windows.Forms.RadioButton();
            this.methodGB = new System.Windows.Forms.GroupBox();
            this.obsMtdCodeFinderBtn = new System.Windows.Forms.Button();
            this.obsMtdSystemTextBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.obsMtdClassTextBox = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.obsMtdDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.obsMtdCodeTextBox = new System.Windows.Forms.TextBox();
            this.selectableObsCodeGroupBox = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.codeComboBox = new System.Windows.Forms.ComboBox();
            this.obsCodeGroupBox = new System.Windows.Forms.GroupBox();
            this.codeFinderButton = new System.Windows.Forms.Button();
            this.systemTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.classTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.obsCodeLongDescGB = new System.Windows.Forms.GroupBox();
            this.longDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.statusLbl = new System.Windows.Forms.Label();
            this.statusCmbBx = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.unitTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.measurementTextBox = new System.Windows.Forms.TextBox();
            this.obsValueTabControl = new System.Windows.Forms.TabControl();
            this.cweTab = new System.Windows.Forms.TabPage();
            this.additionalCodeCheckBox = new System.Windows.Forms.CheckBox();
            this.tsTab = new System.Windows.Forms.TabPage();
            this.timeCheckBox = new System.Windows.Forms.CheckBox();
            this.dtTab = new System.Windows.Forms.TabPage();
            this.hdTab = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.facilityNpiTextBox = new System.Windows.Forms.TextBox();
            this.facilityNameTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.facilityCheckBox = new System.Windows.Forms.CheckBox();
            this.txTab = new System.Windows.Forms.TabPage();
            this.narrativeCheckBox = new System.Windows.Forms.CheckBox();
            this.nmTab = new System.Windows.Forms.TabPage();
            this.measurementCheckBox = new System.Windows.Forms.CheckBox();
            this.progenityTab = new System.Windows.Forms.TabPage();
            this.progenitySelectValueGB = new normeto.libs.NORMETOGroupBox();
            this.progenitySelectValueCmbBx = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.progenityDateValueGB = new normeto.libs.NORMETOGroupBox();
            this.progenityDateValueDTP = new System.Windows.Forms.DateTimePicker();
            this.label42 = new System.Windows.Forms.Label();
            this.progenityFreeTextValueGB = new normeto.libs.NORMETOGroupBox();
            this.progenityFreeTextValueRTB = new System.Windows.Forms.RichTextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.observationValueGroupBox = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.clearButton = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.notesCtrl = new normeto.libs.UserListCtrl();
            this.panel = new normeto.libs.NORMETOPanel();
            this.selectedDtCB = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtDTP = new System.Windows.Forms.DateTimePicker();
            this.timeGB.SuspendLayout();
            this.adtlGroupBox.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.altGroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.observationCodeGroupBox.SuspendLayout();
            this.idGB.SuspendLayout();
            this.methodGB.SuspendLayout();
            this.selectableObsCodeGroupBox.SuspendLayout();
            this.obsCodeGroupBox.SuspendLayout();
            this.obsCodeLongDescGB.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.obsValueTabControl.SuspendLayout();
            this.cweTab.SuspendLayout();
            this.tsTab.SuspendLayout();
            this.dtTab.SuspendLayout();
            this.hdTab.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.txTab.SuspendLayout();
            this.nmTab.SuspendLayout();
            this.progenityTab.SuspendLayout();
            this.progenitySelectValueGB.SuspendLayout();
            this.progenityDateValueGB.SuspendLayout();
            this.progenityFreeTextValueGB.SuspendLayout();
            this.observationValueGroupBox.SuspendLayout();
            this.panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(87, 587);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(77, 29);
            this.closeBtn.TabIndex = 14;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(4, 587);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(77, 29);
            this.saveBtn.TabIndex = 13;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // moreBtn
            // 
            this.moreBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.moreBtn.BackColor = System.Drawing.Color.Navy;
            this.moreBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.moreBtn.ForeColor = System.Drawing.Color.White;
            this.moreBtn.Location = new System.Drawing.Point(253, 587);
            this.moreBtn.Name = "moreBtn";
            this.moreBtn.Size = new System.Drawing.Size(79, 29);
            this.moreBtn.TabIndex = 25;
            this.moreBtn.Text = "More-->";
            this.moreBtn.UseVisualStyleBackColor = false;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Checked = false;
            this.dateTimePicker.CustomFormat = "yyyy/MM/dd HH:mm:ss tt";
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(8, 19);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.ShowCheckBox = true;
            this.dateTimePicker.ShowUpDown = true;
            this.dateTimePicker.Size = new System.Drawing.Size(169, 20);
            this.dateTimePicker.TabIndex = 30;
            // 
            // timeGB
            // 
            this.timeGB.Controls.Add(this.dateTimePicker);
            this.timeGB.Location = new System.Drawing.Point(9, 341);
            this.timeGB.Name = "timeGB";
            this.timeGB.Size = new System.Drawing.Size(351, 47);
            this.timeGB.TabIndex = 31;
            this.timeGB.TabStop = false;
            this.timeGB.Text = "Date/Time";
            // 
            // adtlGroupBox
            // 
            this.adtlGroupBox.Controls.Add(this.groupBox5);
            this.adtlGroupBox.Controls.Add(this.altGroupBox);
            this.adtlGroupBox.Controls.Add(this.adtlDescriptionFinderBtn);
            this.adtlGroupBox.Controls.Add(this.adtlCodeFinderButton);
            this.adtlGroupBox.Controls.Add(this.adtlSystemTextBox);
            this.adtlGroupBox.Controls.Add(this.label9);
            this.adtlGroupBox.Controls.Add(this.adtlClassTextBox);
            this.adtlGroupBox.Controls.Add(this.label8);
            this.adtlGroupBox.Controls.Add(this.adtlDescriptionTextBox);
            this.adtlGroupBox.Controls.Add(this.label7);
            this.adtlGroupBox.Controls.Add(this.label4);
            this.adtlGroupBox.Controls.Add(this.adtlCodeTextBox);
            this.adtlGroupBox.Location = new System.Drawing.Point(11, 32);
            this.adtlGroupBox.Name = "adtlGroupBox";
            this.adtlGroupBox.Size = new System.Drawing.Size(330, 364);
            this.adtlGroupBox.TabIndex = 34;
            this.adtlGroupBox.TabStop = false;
            this.adtlGroupBox.Text = "Additional Code";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.adtlLongDescriptionTextBox);
            this.groupBox5.Location = new System.Drawing.Point(9, 131);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(312, 76);
            this.groupBox5.TabIndex = 41;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Long Description";
            // 
            // adtlLongDescriptionTextBox
            // 
            this.adtlLongDescriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.adtlLongDescriptionTextBox.Location = new System.Drawing.Point(6, 19);
            this.adtlLongDescriptionTextBox.Multiline = true;
            this.adtlLongDescriptionTextBox.Name = "adtlLongDescriptionTextBox";
            this.adtlLongDescriptionTextBox.Size = new System.Drawing.Size(300, 45);
            this.adtlLongDescriptionTextBox.TabIndex = 33;
            // 
            // altGroupBox
            // 
            this.altGroupBox.Controls.Add(this.altDescriptionFinderBtn);
            this.altGroupBox.Controls.Add(this.altCodeFinderBtn);
            this.altGroupBox.Controls.Add(this.altSystemTextBox);
            this.altGroupBox.Controls.Add(this.label12);
            this.altGroupBox.Controls.Add(this.altClassTextBox);
            this.altGroupBox.Controls.Add(this.label13);
            this.altGroupBox.Controls.Add(this.altDescriptionTextBox);
            this.altGroupBox.Controls.Add(this.label14);
            this.altGroupBox.Controls.Add(this.label15);
            this.altGroupBox.Controls.Add(this.altCodeTextBox);
            this.altGroupBox.Location = new System.Drawing.Point(9, 213);
            this.altGroupBox.Name = "altGroupBox";
            this.altGroupBox.Size = new System.Drawing.Size(312, 134);
            this.altGroupBox.TabIndex = 40;
            this.altGroupBox.TabStop = false;
            this.altGroupBox.Text = "Alternate Code";
            // 
            // altDescriptionFinderBtn
            // 
            this.altDescriptionFinderBtn.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altDescriptionFinderBtn.Location = new System.Drawing.Point(279, 47);
            this.altDescriptionFinderBtn.Name = "altDescriptionFinderBtn";
            this.altDescriptionFinderBtn.Size = new System.Drawing.Size(27, 20);
            this.altDescriptionFinderBtn.TabIndex = 39;
            this.altDescriptionFinderBtn.Text = "...";
            this.altDescriptionFinderBtn.UseVisualStyleBackColor = true;
            // 
            // altCodeFinderBtn
            // 
            this.altCodeFinderBtn.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altCodeFinderBtn.Location = new System.Drawing.Point(279, 22);
            this.altCodeFinderBtn.Name = "altCodeFinderBtn";
            this.altCodeFinderBtn.Size = new System.Drawing.Size(27, 20);
            this.altCodeFinderBtn.TabIndex = 38;
            this.altCodeFinderBtn.Text = "...";
            this.altCodeFinderBtn.UseVisualStyleBackColor = true;
            // 
            // altSystemTextBox
            // 
            this.altSystemTextBox.Location = new System.Drawing.Point(77, 104);
            this.altSystemTextBox.Name = "altSystemTextBox";
            this.altSystemTextBox.Size = new System.Drawing.Size(196, 20);
            this.altSystemTextBox.TabIndex = 37;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 107);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 35;
            this.label12.Text = "System";
            // 
            // altClassTextBox
            // 
            this.altClassTextBox.Location = new System.Drawing.Point(77, 78);
            this.altClassTextBox.Name = "altClassTextBox";
            this.altClassTextBox.Size = new System.Drawing.Size(196, 20);
            this.altClassTextBox.TabIndex = 35;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 81);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 35;
            this.label13.Text = "Class:";
            // 
            // altDescriptionTextBox
            // 
            this.altDescriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.altDescriptionTextBox.Location = new System.Drawing.Point(77, 48);
            this.altDescriptionTextBox.Name = "altDescriptionTextBox";
            this.altDescriptionTextBox.Size = new System.Drawing.Size(196, 20);
            this.altDescriptionTextBox.TabIndex = 36;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 51);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(63, 13);
            this.label14.TabIndex = 35;
            this.label14.Text = "Description:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(35, 13);
            this.label15.TabIndex = 35;
            this.label15.Text = "Code:";
            // 
            // altCodeTextBox
            // 
            this.altCodeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.altCodeTextBox.Location = new System.Drawing.Point(77, 22);
            this.altCodeTextBox.Name = "altCodeTextBox";
            this.altCodeTextBox.Size = new System.Drawing.Size(196, 20);
            this.altCodeTextBox.TabIndex = 35;
            // 
            // adtlDescriptionFinderBtn
            // 
            this.adtlDescriptionFinderBtn.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adtlDescriptionFinderBtn.Location = new System.Drawing.Point(297, 47);
            this.adtlDescriptionFinderBtn.Name = "adtlDescriptionFinderBtn";
            this.adtlDescriptionFinderBtn.Size = new System.Drawing.Size(27, 20);
            this.adtlDescriptionFinderBtn.TabIndex = 39;
            this.adtlDescriptionFinderBtn.Text = "...";
            this.adtlDescriptionFinderBtn.UseVisualStyleBackColor = true;
            // 
            // adtlCodeFinderButton
            // 
            this.adtlCodeFinderButton.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.adtlCodeFinderButton.Location = new System.Drawing.Point(297, 21);
            this.adtlCodeFinderButton.Name = "adtlCodeFinderButton";
            this.adtlCodeFinderButton.Size = new System.Drawing.Size(27, 20);
            this.adtlCodeFinderButton.TabIndex = 38;
            this.adtlCodeFinderButton.Text = "...";
            this.adtlCodeFinderButton.UseVisualStyleBackColor = true;
            // 
            // adtlSystemTextBox
            // 
            this.adtlSystemTextBox.Location = new System.Drawing.Point(77, 105);
            this.adtlSystemTextBox.Name = "adtlSystemTextBox";
            this.adtlSystemTextBox.Size = new System.Drawing.Size(214, 20);
            this.adtlSystemTextBox.TabIndex = 37;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 108);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 13);
            this.label9.TabIndex = 35;
            this.label9.Text = "System";
            // 
            // adtlClassTextBox
            // 
            this.adtlClassTextBox.Location = new System.Drawing.Point(77, 79);
            this.adtlClassTextBox.Name = "adtlClassTextBox";
            this.adtlClassTextBox.Size = new System.Drawing.Size(214, 20);
            this.adtlClassTextBox.TabIndex = 35;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 82);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Class:";
            // 
            // adtlDescriptionTextBox
            // 
            this.adtlDescriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.adtlDescriptionTextBox.Location = new System.Drawing.Point(77, 48);
            this.adtlDescriptionTextBox.Name = "adtlDescriptionTextBox";
            this.adtlDescriptionTextBox.Size = new System.Drawing.Size(214, 20);
            this.adtlDescriptionTextBox.TabIndex = 36;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 35;
            this.label7.Text = "Description:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 35;
            this.label4.Text = "Code:";
            // 
            // adtlCodeTextBox
            // 
            this.adtlCodeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.adtlCodeTextBox.Location = new System.Drawing.Point(77, 22);
            this.adtlCodeTextBox.Name = "adtlCodeTextBox";
            this.adtlCodeTextBox.Size = new System.Drawing.Size(214, 20);
            this.adtlCodeTextBox.TabIndex = 35;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.narrativeTextBox);
            this.groupBox4.Location = new System.Drawing.Point(11, 32);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(330, 76);
            this.groupBox4.TabIndex = 42;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Narrative";
            // 
            // narrativeTextBox
            // 
            this.narrativeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.narrativeTextBox.Location = new System.Drawing.Point(6, 19);
            this.narrativeTextBox.Multiline = true;
            this.narrativeTextBox.Name = "narrativeTextBox";
            this.narrativeTextBox.Size = new System.Drawing.Size(316, 45);
            this.narrativeTextBox.TabIndex = 33;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.timeStampPicker);
            this.groupBox3.Location = new System.Drawing.Point(11, 32);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(330, 47);
            this.groupBox3.TabIndex = 32;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "TimeStamp";
            // 
            // timeStampPicker
            // 
            this.timeStampPicker.CustomFormat = "MM/dd/yyyy";
            this.timeStampPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeStampPicker.Location = new System.Drawing.Point(6, 19);
            this.timeStampPicker.Name = "timeStampPicker";
            this.timeStampPicker.Size = new System.Drawing.Size(96, 20);
            this.timeStampPicker.TabIndex = 30;
            // 
            // observationCodeGroupBox
            // 
            this.observationCodeGroupBox.Controls.Add(this.idGB);
            this.observationCodeGroupBox.Controls.Add(this.selectableObsCodeRadBtn);
            this.observationCodeGroupBox.Controls.Add(this.searchableObsCodeRadioBtn);
            this.observationCodeGroupBox.Controls.Add(this.methodGB);
            this.observationCodeGroupBox.Controls.Add(this.selectableObsCodeGroupBox);
            this.observationCodeGroupBox.Controls.Add(this.obsCodeGroupBox);
            this.observationCodeGroupBox.Controls.Add(this.obsCodeLongDescGB);
            this.observationCodeGroupBox.Controls.Add(this.timeGB);
            this.observationCodeGroupBox.Location = new System.Drawing.Point(3, 3);
            this.observationCodeGroupBox.Name = "observationCodeGroupBox";
            this.observationCodeGroupBox.Size = new System.Drawing.Size(372, 536);
            this.observationCodeGroupBox.TabIndex = 42;
            this.observationCodeGroupBox.TabStop = false;
            this.observationCodeGroupBox.Text = "Observation Code";
            // 
            // idGB
            // 
            this.idGB.Controls.Add(this.label25);
            this.idGB.Controls.Add(this.subIdTextBox);
            this.idGB.Location = new System.Drawing.Point(17, 213);
            this.idGB.Name = "idGB";
            this.idGB.Size = new System.Drawing.Size(327, 40);
            this.idGB.TabIndex = 58;
            this.idGB.TabStop = false;
            this.idGB.Text = "ID:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(43, 13);
            this.label25.TabIndex = 50;
            this.label25.Text = "Sub-ID:";
            // 
            // subIdTextBox
            // 
            this.subIdTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.subIdTextBox.Location = new System.Drawing.Point(74, 13);
            this.subIdTextBox.Name = "subIdTextBox";
            this.subIdTextBox.Size = new System.Drawing.Size(214, 20);
            this.subIdTextBox.TabIndex = 51;
            // 
            // selectableObsCodeRadBtn
            // 
            this.selectableObsCodeRadBtn.AutoSize = true;
            this.selectableObsCodeRadBtn.Location = new System.Drawing.Point(1, 41);
            this.selectableObsCodeRadBtn.Name = "selectableObsCodeRadBtn";
            this.selectableObsCodeRadBtn.Size = new System.Drawing.Size(14, 13);
            this.selectableObsCodeRadBtn.TabIndex = 57;
            this.selectableObsCodeRadBtn.TabStop = true;
            this.selectableObsCodeRadBtn.UseVisualStyleBackColor = true;
            // 
            // searchableObsCodeRadioBtn
            // 
            this.searchableObsCodeRadioBtn.AutoSize = true;
            this.searchableObsCodeRadioBtn.Location = new System.Drawing.Point(1, 95);
            this.searchableObsCodeRadioBtn.Name = "searchableObsCodeRadioBtn";
            this.searchableObsCodeRadioBtn.Size = new System.Drawing.Size(14, 13);
            this.searchableObsCodeRadioBtn.TabIndex = 56;
            this.searchableObsCodeRadioBtn.TabStop = true;
            this.searchableObsCodeRadioBtn.UseVisualStyleBackColor = true;
            // 
            // methodGB
            // 
            this.methodGB.Controls.Add(this.obsMtdCodeFinderBtn);
            this.methodGB.Controls.Add(this.obsMtdSystemTextBox);
            this.methodGB.Controls.Add(this.label19);
            this.methodGB.Controls.Add(this.obsMtdClassTextBox);
            this.methodGB.Controls.Add(this.label20);
            this.methodGB.Controls.Add(this.obsMtdDescriptionTextBox);
            this.methodGB.Controls.Add(this.label22);
            this.methodGB.Controls.Add(this.label23);
            this.methodGB.Controls.Add(this.obsMtdCodeTextBox);
            this.methodGB.Location = new System.Drawing.Point(9, 394);
            this.methodGB.Name = "methodGB";
            this.methodGB.Size = new System.Drawing.Size(351, 129);
            this.methodGB.TabIndex = 55;
            this.methodGB.TabStop = false;
            this.methodGB.Text = "Observation Method:";
            // 
            // obsMtdCodeFinderBtn
            // 
            this.obsMtdCodeFinderBtn.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.obsMtdCodeFinderBtn.Location = new System.Drawing.Point(293, 40);
            this.obsMtdCodeFinderBtn.Name = "obsMtdCodeFinderBtn";
            this.obsMtdCodeFinderBtn.Size = new System.Drawing.Size(27, 20);
            this.obsMtdCodeFinderBtn.TabIndex = 53;
            this.obsMtdCodeFinderBtn.Text = "...";
            this.obsMtdCodeFinderBtn.UseVisualStyleBackColor = true;
            // 
            // obsMtdSystemTextBox
            // 
            this.obsMtdSystemTextBox.Location = new System.Drawing.Point(74, 97);
            this.obsMtdSystemTextBox.Name = "obsMtdSystemTextBox";
            this.obsMtdSystemTextBox.Size = new System.Drawing.Size(214, 20);
            this.obsMtdSystemTextBox.TabIndex = 51;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(3, 100);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 13);
            this.label19.TabIndex = 44;
            this.label19.Text = "System";
            // 
            // obsMtdClassTextBox
            // 
            this.obsMtdClassTextBox.Location = new System.Drawing.Point(74, 71);
            this.obsMtdClassTextBox.Name = "obsMtdClassTextBox";
            this.obsMtdClassTextBox.Size = new System.Drawing.Size(214, 20);
            this.obsMtdClassTextBox.TabIndex = 45;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(3, 74);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(35, 13);
            this.label20.TabIndex = 46;
            this.label20.Text = "Class:";
            // 
            // obsMtdDescriptionTextBox
            // 
            this.obsMtdDescriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.obsMtdDescriptionTextBox.Location = new System.Drawing.Point(74, 40);
            this.obsMtdDescriptionTextBox.Name = "obsMtdDescriptionTextBox";
            this.obsMtdDescriptionTextBox.Size = new System.Drawing.Size(214, 20);
            this.obsMtdDescriptionTextBox.TabIndex = 50;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(3, 43);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(63, 13);
            this.label22.TabIndex = 47;
            this.label22.Text = "Description:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(3, 17);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(35, 13);
            this.label23.TabIndex = 48;
            this.label23.Text = "Code:";
            // 
            // obsMtdCodeTextBox
            // 
            this.obsMtdCodeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.obsMtdCodeTextBox.Location = new System.Drawing.Point(74, 14);
            this.obsMtdCodeTextBox.Name = "obsMtdCodeTextBox";
            this.obsMtdCodeTextBox.Size = new System.Drawing.Size(214, 20);
            this.obsMtdCodeTextBox.TabIndex = 49;
            // 
            // selectableObsCodeGroupBox
            // 
            this.selectableObsCodeGroupBox.Controls.Add(this.label10);
            this.selectableObsCodeGroupBox.Controls.Add(this.codeComboBox);
            this.selectableObsCodeGroupBox.Location = new System.Drawing.Point(17, 19);
            this.selectableObsCodeGroupBox.Name = "selectableObsCodeGroupBox";
            this.selectableObsCodeGroupBox.Size = new System.Drawing.Size(327, 53);
            this.selectableObsCodeGroupBox.TabIndex = 55;
            this.selectableObsCodeGroupBox.TabStop = false;
            this.selectableObsCodeGroupBox.Text = "Common Observation Code:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(35, 13);
            this.label10.TabIndex = 43;
            this.label10.Text = "Code:";
            // 
            // codeComboBox
            // 
            this.codeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.codeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.codeComboBox.FormattingEnabled = true;
            this.codeComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Final",
            "Working"});
            this.codeComboBox.Location = new System.Drawing.Point(60, 19);
            this.codeComboBox.Name = "codeComboBox";
            this.codeComboBox.Size = new System.Drawing.Size(260, 21);
            this.codeComboBox.Sorted = true;
            this.codeComboBox.TabIndex = 42;
            this.codeComboBox.DropDown += new System.EventHandler(this.codeComboBox_DropDown);
            // 
            // obsCodeGroupBox
            // 
            this.obsCodeGroupBox.Controls.Add(this.codeFinderButton);
            this.obsCodeGroupBox.Controls.Add(this.systemTextBox);
            this.obsCodeGroupBox.Controls.Add(this.label11);
            this.obsCodeGroupBox.Controls.Add(this.classTextBox);
            this.obsCodeGroupBox.Controls.Add(this.label16);
            this.obsCodeGroupBox.Controls.Add(this.descriptionTextBox);
            this.obsCodeGroupBox.Controls.Add(this.label17);
            this.obsCodeGroupBox.Controls.Add(this.label18);
            this.obsCodeGroupBox.Controls.Add(this.codeTextBox);
            this.obsCodeGroupBox.Location = new System.Drawing.Point(17, 78);
            this.obsCodeGroupBox.Name = "obsCodeGroupBox";
            this.obsCodeGroupBox.Size = new System.Drawing.Size(327, 129);
            this.obsCodeGroupBox.TabIndex = 54;
            this.obsCodeGroupBox.TabStop = false;
            this.obsCodeGroupBox.Text = "Observation Code:";
            // 
            // codeFinderButton
            // 
            this.codeFinderButton.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeFinderButton.Location = new System.Drawing.Point(293, 40);
            this.codeFinderButton.Name = "codeFinderButton";
            this.codeFinderButton.Size = new System.Drawing.Size(27, 20);
            this.codeFinderButton.TabIndex = 53;
            this.codeFinderButton.Text = "...";
            this.codeFinderButton.UseVisualStyleBackColor = true;
            // 
            // systemTextBox
            // 
            this.systemTextBox.Location = new System.Drawing.Point(74, 97);
            this.systemTextBox.Name = "systemTextBox";
            this.systemTextBox.Size = new System.Drawing.Size(214, 20);
            this.systemTextBox.TabIndex = 51;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 100);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 44;
            this.label11.Text = "System";
            // 
            // classTextBox
            // 
            this.classTextBox.Location = new System.Drawing.Point(74, 71);
            this.classTextBox.Name = "classTextBox";
            this.classTextBox.Size = new System.Drawing.Size(214, 20);
            this.classTextBox.TabIndex = 45;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 74);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(35, 13);
            this.label16.TabIndex = 46;
            this.label16.Text = "Class:";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.descriptionTextBox.Location = new System.Drawing.Point(74, 40);
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.Size = new System.Drawing.Size(214, 20);
            this.descriptionTextBox.TabIndex = 50;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(3, 43);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(63, 13);
            this.label17.TabIndex = 47;
            this.label17.Text = "Description:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(3, 17);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 48;
            this.label18.Text = "Code:";
            // 
            // codeTextBox
            // 
            this.codeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.codeTextBox.Location = new System.Drawing.Point(74, 14);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new System.Drawing.Size(214, 20);
            this.codeTextBox.TabIndex = 49;
            // 
            // obsCodeLongDescGB
            // 
            this.obsCodeLongDescGB.Controls.Add(this.longDescriptionTextBox);
            this.obsCodeLongDescGB.Location = new System.Drawing.Point(9, 259);
            this.obsCodeLongDescGB.Name = "obsCodeLongDescGB";
            this.obsCodeLongDescGB.Size = new System.Drawing.Size(351, 76);
            this.obsCodeLongDescGB.TabIndex = 41;
            this.obsCodeLongDescGB.TabStop = false;
            this.obsCodeLongDescGB.Text = "Long Description";
            // 
            // longDescriptionTextBox
            // 
            this.longDescriptionTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.longDescriptionTextBox.Location = new System.Drawing.Point(8, 19);
            this.longDescriptionTextBox.Multiline = true;
            this.longDescriptionTextBox.Name = "longDescriptionTextBox";
            this.longDescriptionTextBox.Size = new System.Drawing.Size(320, 45);
            this.longDescriptionTextBox.TabIndex = 33;
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = true;
            this.statusLbl.Location = new System.Drawing.Point(435, 475);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(40, 13);
            this.statusLbl.TabIndex = 36;
            this.statusLbl.Text = "Status:";
            // 
            // statusCmbBx
            // 
            this.statusCmbBx.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.statusCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statusCmbBx.FormattingEnabled = true;
            this.statusCmbBx.Items.AddRange(new object[] {
            "Admitting",
            "Working",
            "Final"});
            this.statusCmbBx.Location = new System.Drawing.Point(481, 472);
            this.statusCmbBx.Name = "statusCmbBx";
            this.statusCmbBx.Size = new System.Drawing.Size(260, 21);
            this.statusCmbBx.TabIndex = 35;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.unitTypeComboBox);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.measurementTextBox);
            this.groupBox2.Location = new System.Drawing.Point(11, 32);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 99);
            this.groupBox2.TabIndex = 42;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Measurement";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 45;
            this.label2.Text = "Unit Type:";
            // 
            // unitTypeComboBox
            // 
            this.unitTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.unitTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitTypeComboBox.FormattingEnabled = true;
            this.unitTypeComboBox.Items.AddRange(new object[] {
            "Admitting",
            "Working",
            "Final"});
            this.unitTypeComboBox.Location = new System.Drawing.Point(68, 63);
            this.unitTypeComboBox.Name = "unitTypeComboBox";
            this.unitTypeComboBox.Size = new System.Drawing.Size(252, 21);
            this.unitTypeComboBox.TabIndex = 42;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 43;
            this.label1.Text = "Value:";
            // 
            // measurementTextBox
            // 
            this.measurementTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.measurementTextBox.Location = new System.Drawing.Point(68, 22);
            this.measurementTextBox.Name = "measurementTextBox";
            this.measurementTextBox.Size = new System.Drawing.Size(254, 20);
            this.measurementTextBox.TabIndex = 43;
            // 
            // obsValueTabControl
            // 
            this.obsValueTabControl.Controls.Add(this.cweTab);
            this.obsValueTabControl.Controls.Add(this.tsTab);
            this.obsValueTabControl.Controls.Add(this.dtTab);
            this.obsValueTabControl.Controls.Add(this.hdTab);
            this.obsValueTabControl.Controls.Add(this.txTab);
            this.obsValueTabControl.Controls.Add(this.nmTab);
            this.obsValueTabControl.Controls.Add(this.progenityTab);
            this.obsValueTabControl.Location = new System.Drawing.Point(6, 36);
            this.obsValueTabControl.Name = "obsValueTabControl";
            this.obsValueTabControl.SelectedIndex = 0;
            this.obsValueTabControl.Size = new System.Drawing.Size(360, 409);
            this.obsValueTabControl.TabIndex = 43;
            // 
            // cweTab
            // 
            this.cweTab.Controls.Add(this.additionalCodeCheckBox);
            this.cweTab.Controls.Add(this.adtlGroupBox);
            this.cweTab.Location = new System.Drawing.Point(4, 22);
            this.cweTab.Name = "cweTab";
            this.cweTab.Size = new System.Drawing.Size(352, 383);
            this.cweTab.TabIndex = 4;
            this.cweTab.Text = "Additional Code";
            this.cweTab.UseVisualStyleBackColor = true;
            // 
            // additionalCodeCheckBox
            // 
            this.additionalCodeCheckBox.AutoSize = true;
            this.additionalCodeCheckBox.Location = new System.Drawing.Point(5, 9);
            this.additionalCodeCheckBox.Name = "additionalCodeCheckBox";
            this.additionalCodeCheckBox.Size = new System.Drawing.Size(68, 17);
            this.additionalCodeCheckBox.TabIndex = 1;
            this.additionalCodeCheckBox.Text = "Selected";
            this.additionalCodeCheckBox.UseVisualStyleBackColor = true;
            // 
            // tsTab
            // 
            this.tsTab.Controls.Add(this.timeCheckBox);
            this.tsTab.Controls.Add(this.groupBox3);
            this.tsTab.Location = new System.Drawing.Point(4, 22);
            this.tsTab.Name = "tsTab";
            this.tsTab.Size = new System.Drawing.Size(352, 383);
            this.tsTab.TabIndex = 1;
            this.tsTab.Text = "TimeStamp";
            this.tsTab.UseVisualStyleBackColor = true;
            // 
            // timeCheckBox
            // 
            this.timeCheckBox.AutoSize = true;
            this.timeCheckBox.Location = new System.Drawing.Point(5, 9);
            this.timeCheckBox.Name = "timeCheckBox";
            this.timeCheckBox.Size = new System.Drawing.Size(68, 17);
            this.timeCheckBox.TabIndex = 1;
            this.timeCheckBox.Text = "Selected";
            this.timeCheckBox.UseVisualStyleBackColor = true;
            // 
            // dtTab
            // 
            this.dtTab.Controls.Add(this.selectedDtCB);
            this.dtTab.Controls.Add(this.groupBox1);
            this.dtTab.Location = new System.Drawing.Point(4, 22);
            this.dtTab.Name = "dtTab";
            this.dtTab.Size = new System.Drawing.Size(352, 383);
            this.dtTab.TabIndex = 6;
            this.dtTab.Text = "DateTime";
            this.dtTab.UseVisualStyleBackColor = true;
            // 
            // hdTab
            // 
            this.hdTab.Controls.Add(this.groupBox6);
            this.hdTab.Controls.Add(this.facilityCheckBox);
            this.hdTab.Location = new System.Drawing.Point(4, 22);
            this.hdTab.Name = "hdTab";
            this.hdTab.Size = new System.Drawing.Size(352, 383);
            this.hdTab.TabIndex = 0;
            this.hdTab.Text = "Facility";
            this.hdTab.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label3);
            this.groupBox6.Controls.Add(this.facilityNpiTextBox);
            this.groupBox6.Controls.Add(this.facilityNameTextBox);
            this.groupBox6.Controls.Add(this.label5);
            this.groupBox6.Location = new System.Drawing.Point(11, 32);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(331, 70);
            this.groupBox6.TabIndex = 5;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Facility Info";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Name:";
            // 
            // facilityNpiTextBox
            // 
            this.facilityNpiTextBox.Location = new System.Drawing.Point(85, 41);
            this.facilityNpiTextBox.Name = "facilityNpiTextBox";
            this.facilityNpiTextBox.Size = new System.Drawing.Size(240, 20);
            this.facilityNpiTextBox.TabIndex = 4;
            // 
            // facilityNameTextBox
            // 
            this.facilityNameTextBox.Location = new System.Drawing.Point(85, 13);
            this.facilityNameTextBox.Name = "facilityNameTextBox";
            this.facilityNameTextBox.Size = new System.Drawing.Size(240, 20);
            this.facilityNameTextBox.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "NPI:";
            // 
            // facilityCheckBox
            // 
            this.facilityCheckBox.AutoSize = true;
            this.facilityCheckBox.Location = new System.Drawing.Point(5, 9);
            this.facilityCheckBox.Name = "facilityCheckBox";
            this.facilityCheckBox.Size = new System.Drawing.Size(68, 17);
            this.facilityCheckBox.TabIndex = 0;
            this.facilityCheckBox.Text = "Selected";
            this.facilityCheckBox.UseVisualStyleBackColor = true;
            // 
            // txTab
            // 
            this.txTab.Controls.Add(this.groupBox4);
            this.txTab.Controls.Add(this.narrativeCheckBox);
            this.txTab.Location = new System.Drawing.Point(4, 22);
            this.txTab.Name = "txTab";
            this.txTab.Size = new System.Drawing.Size(352, 383);
            this.txTab.TabIndex = 2;
            this.txTab.Text = "Narrative";
            this.txTab.UseVisualStyleBackColor = true;
            // 
            // narrativeCheckBox
            // 
            this.narrativeCheckBox.AutoSize = true;
            this.narrativeCheckBox.Location = new System.Drawing.Point(5, 9);
            this.narrativeCheckBox.Name = "narrativeCheckBox";
            this.narrativeCheckBox.Size = new System.Drawing.Size(68, 17);
            this.narrativeCheckBox.TabIndex = 1;
            this.narrativeCheckBox.Text = "Selected";
            this.narrativeCheckBox.UseVisualStyleBackColor = true;
            // 
            // nmTab
            // 
            this.nmTab.Controls.Add(this.groupBox2);
            this.nmTab.Controls.Add(this.measurementCheckBox);
            this.nmTab.Location = new System.Drawing.Point(4, 22);
            this.nmTab.Name = "nmTab";
            this.nmTab.Size = new System.Drawing.Size(352, 383);
            this.nmTab.TabIndex = 3;
            this.nmTab.Text = "Measurement";
            this.nmTab.UseVisualStyleBackColor = true;
            // 
            // measurementCheckBox
            // 
            this.measurementCheckBox.AutoSize = true;
            this.measurementCheckBox.Location = new System.Drawing.Point(5, 9);
            this.measurementCheckBox.Name = "measurementCheckBox";
            this.measurementCheckBox.Size = new System.Drawing.Size(68, 17);
            this.measurementCheckBox.TabIndex = 1;
            this.measurementCheckBox.Text = "Selected";
            this.measurementCheckBox.UseVisualStyleBackColor = true;
            // 
            // progenityTab
            // 
            this.progenityTab.Controls.Add(this.progenitySelectValueGB);
            this.progenityTab.Controls.Add(this.progenityDateValueGB);
            this.progenityTab.Controls.Add(this.progenityFreeTextValueGB);
            this.progenityTab.Location = new System.Drawing.Point(4, 22);
            this.progenityTab.Name = "progenityTab";
            this.progenityTab.Size = new System.Drawing.Size(352, 383);
            this.progenityTab.TabIndex = 5;
            this.progenityTab.Text = "Progenity";
            this.progenityTab.UseVisualStyleBackColor = true;
            // 
            // progenitySelectValueGB
            // 
            this.progenitySelectValueGB.Controls.Add(this.progenitySelectValueCmbBx);
            this.progenitySelectValueGB.Controls.Add(this.label41);
            this.progenitySelectValueGB.ForeColor = System.Drawing.Color.Black;
            this.progenitySelectValueGB.Location = new System.Drawing.Point(0, 0);
            this.progenitySelectValueGB.Name = "progenitySelectValueGB";
            this.progenitySelectValueGB.Size = new System.Drawing.Size(346, 377);
            this.progenitySelectValueGB.TabIndex = 51;
            this.progenitySelectValueGB.TabStop = false;
            this.progenitySelectValueGB.Text = "Code";
            // 
            // progenitySelectValueCmbBx
            // 
            this.progenitySelectValueCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.progenitySelectValueCmbBx.FormattingEnabled = true;
            this.progenitySelectValueCmbBx.Location = new System.Drawing.Point(52, 15);
            this.progenitySelectValueCmbBx.Name = "progenitySelectValueCmbBx";
            this.progenitySelectValueCmbBx.Size = new System.Drawing.Size(288, 21);
            this.progenitySelectValueCmbBx.TabIndex = 50;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.ForeColor = System.Drawing.Color.Navy;
            this.label41.Location = new System.Drawing.Point(9, 18);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(37, 13);
            this.label41.TabIndex = 49;
            this.label41.Text = "Value:";
            // 
            // progenityDateValueGB
            // 
            this.progenityDateValueGB.Controls.Add(this.progenityDateValueDTP);
            this.progenityDateValueGB.Controls.Add(this.label42);
            this.progenityDateValueGB.ForeColor = System.Drawing.Color.Black;
            this.progenityDateValueGB.Location = new System.Drawing.Point(0, 0);
            this.progenityDateValueGB.Name = "progenityDateValueGB";
            this.progenityDateValueGB.Size = new System.Drawing.Size(346, 377);
            this.progenityDateValueGB.TabIndex = 52;
            this.progenityDateValueGB.TabStop = false;
            this.progenityDateValueGB.Text = "Code";
            // 
            // progenityDateValueDTP
            // 
            this.progenityDateValueDTP.CustomFormat = "MM/dd/yyyy h:mm tt";
            this.progenityDateValueDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.progenityDateValueDTP.Location = new System.Drawing.Point(52, 16);
            this.progenityDateValueDTP.Name = "progenityDateValueDTP";
            this.progenityDateValueDTP.Size = new System.Drawing.Size(155, 20);
            this.progenityDateValueDTP.TabIndex = 50;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.ForeColor = System.Drawing.Color.Navy;
            this.label42.Location = new System.Drawing.Point(9, 18);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(37, 13);
            this.label42.TabIndex = 49;
            this.label42.Text = "Value:";
            // 
            // progenityFreeTextValueGB
            // 
            this.progenityFreeTextValueGB.Controls.Add(this.progenityFreeTextValueRTB);
            this.progenityFreeTextValueGB.Controls.Add(this.label40);
            this.progenityFreeTextValueGB.ForeColor = System.Drawing.Color.Black;
            this.progenityFreeTextValueGB.Location = new System.Drawing.Point(0, 0);
            this.progenityFreeTextValueGB.Name = "progenityFreeTextValueGB";
            this.progenityFreeTextValueGB.Size = new System.Drawing.Size(346, 377);
            this.progenityFreeTextValueGB.TabIndex = 0;
            this.progenityFreeTextValueGB.TabStop = false;
            this.progenityFreeTextValueGB.Text = "Free Text";
            // 
            // progenityFreeTextValueRTB
            // 
            this.progenityFreeTextValueRTB.Location = new System.Drawing.Point(6, 34);
            this.progenityFreeTextValueRTB.MaxLength = 140;
            this.progenityFreeTextValueRTB.Name = "progenityFreeTextValueRTB";
            this.progenityFreeTextValueRTB.Size = new System.Drawing.Size(334, 334);
            this.progenityFreeTextValueRTB.TabIndex = 50;
            this.progenityFreeTextValueRTB.Text = "";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.ForeColor = System.Drawing.Color.Navy;
            this.label40.Location = new System.Drawing.Point(9, 18);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(37, 13);
            this.label40.TabIndex = 49;
            this.label40.Text = "Value:";
            // 
            // observationValueGroupBox
            // 
            this.observationValueGroupBox.Controls.Add(this.label6);
            this.observationValueGroupBox.Controls.Add(this.obsValueTabControl);
            this.observationValueGroupBox.Location = new System.Drawing.Point(390, 3);
            this.observationValueGroupBox.Name = "observationValueGroupBox";
            this.observationValueGroupBox.Size = new System.Drawing.Size(372, 459);
            this.observationValueGroupBox.TabIndex = 43;
            this.observationValueGroupBox.TabStop = false;
            this.observationValueGroupBox.Text = "Observation Value";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(229, 13);
            this.label6.TabIndex = 44;
            this.label6.Text = "Select one kind of observation value (optional).";
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clearButton.BackColor = System.Drawing.Color.Navy;
            this.clearButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearButton.ForeColor = System.Drawing.Color.White;
            this.clearButton.Location = new System.Drawing.Point(170, 587);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(77, 29);
            this.clearButton.TabIndex = 45;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = false;
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(397, 502);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(344, 58);
            this.label24.TabIndex = 46;
            this.label24.Text = "Most Observations require a Common Observtion Code, and either an additional code" +
    " or time.  The status is typically set to \"Final results; Can only be changed wi" +
    "th a corrected result\".";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.Navy;
            this.label26.Location = new System.Drawing.Point(393, 551);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(47, 16);
            this.label26.TabIndex = 48;
            this.label26.Text = "Notes:";
            // 
            // notesCtrl
            // 
            this.notesCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.notesCtrl.Location = new System.Drawing.Point(390, 570);
            this.notesCtrl.MaximumSize = new System.Drawing.Size(1212, 127);
            this.notesCtrl.MinimumSize = new System.Drawing.Size(553, 127);
            this.notesCtrl.Name = "notesCtrl";
            this.notesCtrl.Size = new System.Drawing.Size(553, 127);
            this.notesCtrl.TabIndex = 47;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.observationCodeGroupBox);
            this.panel.Controls.Add(this.label26);
            this.panel.Controls.Add(this.statusCmbBx);
            this.panel.Controls.Add(this.notesCtrl);
            this.panel.Controls.Add(this.statusLbl);
            this.panel.Controls.Add(this.label24);
            this.panel.Controls.Add(this.observationValueGroupBox);
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.MinimumSize = new System.Drawing.Size(789, 581);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(789, 581);
            this.panel.TabIndex = 49;
            // 
            // selectedDtCB
            // 
            this.selectedDtCB.AutoSize = true;
            this.selectedDtCB.Location = new System.Drawing.Point(5, 9);
            this.selectedDtCB.Name = "selectedDtCB";
            this.selectedDtCB.Size = new System.Drawing.Size(68, 17);
            this.selectedDtCB.TabIndex = 33;
            this.selectedDtCB.Text = "Selected";
            this.selectedDtCB.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtDTP);
            this.groupBox1.Location = new System.Drawing.Point(11, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 47);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "DateTime";
            // 
            // dtDTP
            // 
            this.dtDTP.CustomFormat = "MM/dd/yyyy";
            this.dtDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDTP.Location = new System.Drawing.Point(6, 19);
            this.dtDTP.Name = "dtDTP";
            this.dtDTP.Size = new System.Drawing.Size(96, 20);
            this.dtDTP.TabIndex = 30;
            // 
            // repPage_obsAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 622);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.moreBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.saveBtn);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(804, 661);
            this.Name = "repPage_obsAdd";
            this.Text = "Add Observation";
            this.timeGB.ResumeLayout(false);
            this.adtlGroupBox.ResumeLayout(false);
            this.adtlGroupBox.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.altGroupBox.ResumeLayout(false);
            this.altGroupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.observationCodeGroupBox.ResumeLayout(false);
            this.observationCodeGroupBox.PerformLayout();
            this.idGB.ResumeLayout(false);
            this.idGB.PerformLayout();
            this.methodGB.ResumeLayout(false);
            this.methodGB.PerformLayout();
            this.selectableObsCodeGroupBox.ResumeLayout(false);
            this.selectableObsCodeGroupBox.PerformLayout();
            this.obsCodeGroupBox.ResumeLayout(false);
            this.obsCodeGroupBox.PerformLayout();
            this.obsCodeLongDescGB.ResumeLayout(false);
            this.obsCodeLongDescGB.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.obsValueTabControl.ResumeLayout(false);
            this.cweTab.ResumeLayout(false);
            this.cweTab.PerformLayout();
            this.tsTab.ResumeLayout(false);
            this.tsTab.PerformLayout();
            this.dtTab.ResumeLayout(false);
            this.dtTab.PerformLayout();
            this.hdTab.ResumeLayout(false);
            this.hdTab.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.txTab.ResumeLayout(false);
            this.txTab.PerformLayout();
            this.nmTab.ResumeLayout(false);
            this.nmTab.PerformLayout();
            this.progenityTab.ResumeLayout(false);
            this.progenitySelectValueGB.ResumeLayout(false);
            this.progenitySelectValueGB.PerformLayout();
            this.progenityDateValueGB.ResumeLayout(false);
            this.progenityDateValueGB.PerformLayout();
            this.progenityFreeTextValueGB.ResumeLayout(false);
            this.progenityFreeTextValueGB.PerformLayout();
            this.observationValueGroupBox.ResumeLayout(false);
            this.observationValueGroupBox.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button moreBtn;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.GroupBox timeGB;
        private System.Windows.Forms.GroupBox adtlGroupBox;
        private System.Windows.Forms.GroupBox altGroupBox;
        private System.Windows.Forms.Button altDescriptionFinderBtn;
        private System.Windows.Forms.Button altCodeFinderBtn;
        private System.Windows.Forms.TextBox altSystemTextBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox altClassTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox altDescriptionTextBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox altCodeTextBox;
        private System.Windows.Forms.Button adtlDescriptionFinderBtn;
        private System.Windows.Forms.Button adtlCodeFinderButton;
        private System.Windows.Forms.TextBox adtlSystemTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox adtlClassTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox adtlDescriptionTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox adtlCodeTextBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox adtlLongDescriptionTextBox;
        private System.Windows.Forms.GroupBox observationCodeGroupBox;
        private System.Windows.Forms.GroupBox obsCodeLongDescGB;
        private System.Windows.Forms.TextBox longDescriptionTextBox;
        private System.Windows.Forms.Label statusLbl;
        private System.Windows.Forms.ComboBox statusCmbBx;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox measurementTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox narrativeTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DateTimePicker timeStampPicker;
        private System.Windows.Forms.TabControl obsValueTabControl;
        private System.Windows.Forms.TabPage hdTab;
        private System.Windows.Forms.CheckBox facilityCheckBox;
        private System.Windows.Forms.TabPage tsTab;
        private System.Windows.Forms.CheckBox timeCheckBox;
        private System.Windows.Forms.TabPage txTab;
        private System.Windows.Forms.CheckBox narrativeCheckBox;
        private System.Windows.Forms.TabPage nmTab;
        private System.Windows.Forms.CheckBox measurementCheckBox;
        private System.Windows.Forms.TabPage cweTab;
        private System.Windows.Forms.CheckBox additionalCodeCheckBox;
        private System.Windows.Forms.TextBox facilityNpiTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox facilityNameTextBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox observationValueGroupBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox codeComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox unitTypeComboBox;
        private System.Windows.Forms.GroupBox selectableObsCodeGroupBox;
        private System.Windows.Forms.GroupBox obsCodeGroupBox;
        private System.Windows.Forms.Button codeFinderButton;
        private System.Windows.Forms.TextBox systemTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox classTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox codeTextBox;
        private System.Windows.Forms.GroupBox methodGB;
        private System.Windows.Forms.Button obsMtdCodeFinderBtn;
        private System.Windows.Forms.TextBox obsMtdSystemTextBox;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox obsMtdClassTextBox;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox obsMtdDescriptionTextBox;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox obsMtdCodeTextBox;
        private System.Windows.Forms.RadioButton selectableObsCodeRadBtn;
        private System.Windows.Forms.RadioButton searchableObsCodeRadioBtn;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox idGB;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox subIdTextBox;
        private normeto.libs.UserListCtrl notesCtrl;
        private normeto.libs.NORMETOPanel panel;
        private System.Windows.Forms.TabPage progenityTab;
        private normeto.libs.NORMETOGroupBox progenityDateValueGB;
        private System.Windows.Forms.DateTimePicker progenityDateValueDTP;
        private System.Windows.Forms.Label label42;
        private normeto.libs.NORMETOGroupBox progenitySelectValueGB;
        private System.Windows.Forms.ComboBox progenitySelectValueCmbBx;
        private System.Windows.Forms.Label label41;
        private normeto.libs.NORMETOGroupBox progenityFreeTextValueGB;
        private System.Windows.Forms.RichTextBox progenityFreeTextValueRTB;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TabPage dtTab;
        private System.Windows.Forms.CheckBox selectedDtCB;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DateTimePicker dtDTP;
    }
}
