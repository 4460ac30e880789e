using normeto.libs;

namespace Insight3
{
    partial class schedPage_waitlist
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(schedPage_waitlist));
            this.convertBtn = new System.Windows.Forms.Button();
            this.locationCmbBx = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.waitlistLV = new normeto.libs.NORMETOListView();
            this.idColumn = new System.Windows.Forms.ColumnHeader();
            this.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.locationColumn = new System.Windows.Forms.ColumnHeader();
            this.patientNameColumn = new System.Windows.Forms.ColumnHeader();
            this.notesColumn = new System.Windows.Forms.ColumnHeader();
            this.apptTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.locationLabel = new CNILabel();
            this.waitlistEntryGB = new normeto.libs.NORMETOGroupBox();
            this.callStatusRTB = new normeto.opti.utilities.NORMETORichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.comboEmp = new System.Windows.Forms.ComboBox();
            this.comboApptTypes = new System.Windows.Forms.ComboBox();
            this.cniLabel1 = new CNILabel();
            this.label3 = new System.Windows.Forms.Label();
            this.primContact = new normeto.libs.NORMETOTextBox();
            this.wlLocationCmbBx = new System.Windows.Forms.ComboBox();
            this.patSearchBtn = new System.Windows.Forms.Button();
            this.cniGroupBox1 = new normeto.libs.NORMETOGroupBox();
            this.sundayCB = new normeto.libs.NORMETOCheckBox();
            this.saturdayCB = new normeto.libs.NORMETOCheckBox();
            this.anyDayCB = new normeto.libs.NORMETOCheckBox();
            this.mondaysCB = new normeto.libs.NORMETOCheckBox();
            this.tuesdaysCB = new normeto.libs.NORMETOCheckBox();
            this.fridaysCB = new normeto.libs.NORMETOCheckBox();
            this.wednesdaysCB = new normeto.libs.NORMETOCheckBox();
            this.thursdaysCB = new normeto.libs.NORMETOCheckBox();
            this.timeOfDayGB = new normeto.libs.NORMETOGroupBox();
            this.anyTimeCB = new normeto.libs.NORMETOCheckBox();
            this.morningsCB = new normeto.libs.NORMETOCheckBox();
            this.afternoonsCB = new normeto.libs.NORMETOCheckBox();
            this.newBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.addSaveBtn = new System.Windows.Forms.Button();
            this.patientNameLbl = new System.Windows.Forms.Label();
            this.notesRTB = new normeto.opti.utilities.NORMETORichTextBox();
            this.patientNameTB = new normeto.libs.NORMETOTextBox();
            this.notesLbl = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.waitlistEntryGB.SuspendLayout();
            this.cniGroupBox1.SuspendLayout();
            this.timeOfDayGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // convertBtn
            // 
            this.convertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.convertBtn.BackColor = System.Drawing.Color.Navy;
            this.convertBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.convertBtn.ForeColor = System.Drawing.Color.White;
            this.convertBtn.Location = new System.Drawing.Point(789, 622);
            this.convertBtn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.convertBtn.Name = "convertBtn";
            this.convertBtn.Size = new System.Drawing.Size(187, 28);
            this.convertBtn.TabIndex = 7;
            this.convertBtn.Text = "Convert to Appointment";
            this.convertBtn.UseVisualStyleBackColor = false;
            this.convertBtn.Click += new System.EventHandler(this.convertBtn_Click);
            // 
            // locationCmbBx
            // 
            this.locationCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.locationCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationCmbBx.FormattingEnabled = true;
            this.locationCmbBx.Location = new System.Drawing.Point(759, 3);
            this.locationCmbBx.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.locationCmbBx.Name = "locationCmbBx";
            this.locationCmbBx.Size = new System.Drawing.Size(217, 24);
            this.locationCmbBx.TabIndex = 8;
            this.locationCmbBx.SelectedIndexChanged += new System.EventHandler(this.locationCmbBx_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(246, 626);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(238, 16);
            this.label2.TabIndex = 10;
            this.label2.Text = "* Double Click Entry to Modify or Delete";
            // 
            // waitlistLV
            // 
            this.waitlistLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.waitlistLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idColumn,
            this.dateColumn,
            this.locationColumn,
            this.patientNameColumn,
            this.notesColumn,
            this.apptTypeColumn,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.waitlistLV.ForeColor = System.Drawing.Color.Navy;
            this.waitlistLV.FullRowSelect = true;
            this.waitlistLV.GridLines = true;
            this.waitlistLV.HideSelection = false;
            this.waitlistLV.Location = new System.Drawing.Point(249, 29);
            this.waitlistLV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.waitlistLV.Name = "waitlistLV";
            this.waitlistLV.Size = new System.Drawing.Size(727, 593);
            this.waitlistLV.TabIndex = 0;
            this.waitlistLV.UseCompatibleStateImageBehavior = false;
            this.waitlistLV.View = System.Windows.Forms.View.Details;
            this.waitlistLV.DoubleClick += new System.EventHandler(this.waitlistLV_DoubleClick);
            this.waitlistLV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.waitlistLV_MouseDown);
            // 
            // idColumn
            // 
            this.idColumn.Text = "Waitlist ID";
            this.idColumn.Width = 0;
            // 
            // dateColumn
            // 
            this.dateColumn.Text = "Date";
            this.dateColumn.Width = 118;
            // 
            // locationColumn
            // 
            this.locationColumn.Text = "Location";
            this.locationColumn.Width = 79;
            // 
            // patientNameColumn
            // 
            this.patientNameColumn.Text = "Patient Name";
            this.patientNameColumn.Width = 194;
            // 
            // notesColumn
            // 
            this.notesColumn.DisplayIndex = 7;
            this.notesColumn.Text = "Notes";
            this.notesColumn.Width = 80;
            // 
            // apptTypeColumn
            // 
            this.apptTypeColumn.DisplayIndex = 4;
            this.apptTypeColumn.Text = "Type";
            this.apptTypeColumn.Width = 97;
            // 
            // columnHeader1
            // 
            this.columnHeader1.DisplayIndex = 5;
            this.columnHeader1.Text = "Provider";
            // 
            // columnHeader2
            // 
            this.columnHeader2.DisplayIndex = 6;
            this.columnHeader2.Text = "Before";
            this.columnHeader2.Width = 97;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Call Status";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.button2.Font = new System.Drawing.Font("Arial", 9.75F);
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(596, 622);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(187, 28);
            this.button2.TabIndex = 11;
            this.button2.Text = "Remove Items Before Today ";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.button3.Font = new System.Drawing.Font("Arial", 9.75F);
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(535, 622);
            this.button3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(62, 28);
            this.button3.TabIndex = 21;
            this.button3.Text = "Print";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // locationLabel
            // 
            this.locationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.locationLabel.AutoSize = true;
            this.locationLabel.Location = new System.Drawing.Point(692, 9);
            this.locationLabel.Name = "locationLabel";
            this.locationLabel.Size = new System.Drawing.Size(61, 16);
            this.locationLabel.TabIndex = 9;
            this.locationLabel.Text = "Location:";
            // 
            // waitlistEntryGB
            // 
            this.waitlistEntryGB.Controls.Add(this.callStatusRTB);
            this.waitlistEntryGB.Controls.Add(this.button1);
            this.waitlistEntryGB.Controls.Add(this.dateTimePicker1);
            this.waitlistEntryGB.Controls.Add(this.checkBox1);
            this.waitlistEntryGB.Controls.Add(this.comboEmp);
            this.waitlistEntryGB.Controls.Add(this.comboApptTypes);
            this.waitlistEntryGB.Controls.Add(this.cniLabel1);
            this.waitlistEntryGB.Controls.Add(this.label3);
            this.waitlistEntryGB.Controls.Add(this.primContact);
            this.waitlistEntryGB.Controls.Add(this.wlLocationCmbBx);
            this.waitlistEntryGB.Controls.Add(this.patSearchBtn);
            this.waitlistEntryGB.Controls.Add(this.cniGroupBox1);
            this.waitlistEntryGB.Controls.Add(this.timeOfDayGB);
            this.waitlistEntryGB.Controls.Add(this.newBtn);
            this.waitlistEntryGB.Controls.Add(this.deleteBtn);
            this.waitlistEntryGB.Controls.Add(this.addSaveBtn);
            this.waitlistEntryGB.Controls.Add(this.patientNameLbl);
            this.waitlistEntryGB.Controls.Add(this.notesRTB);
            this.waitlistEntryGB.Controls.Add(this.patientNameTB);
            this.waitlistEntryGB.Controls.Add(this.notesLbl);
            this.waitlistEntryGB.Controls.Add(this.label4);
            this.waitlistEntryGB.Controls.Add(this.label1);
            this.waitlistEntryGB.Location = new System.Drawing.Point(5, 3);
            this.waitlistEntryGB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.waitlistEntryGB.Name = "waitlistEntryGB";
            this.waitlistEntryGB.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.waitlistEntryGB.Size = new System.Drawing.Size(233, 647);
            this.waitlistEntryGB.TabIndex = 1;
            this.waitlistEntryGB.TabStop = false;
            this.waitlistEntryGB.Text = "Waitlist Entry";
            // 
            // callStatusRTB
            // 
            this.callStatusRTB.Location = new System.Drawing.Point(9, 560);
            this.callStatusRTB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.callStatusRTB.Name = "callStatusRTB";
            this.callStatusRTB.Size = new System.Drawing.Size(217, 36);
            this.callStatusRTB.TabIndex = 26;
            this.callStatusRTB.Text = "";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(127, 220);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "?";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(6, 243);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(214, 22);
            this.dateTimePicker1.TabIndex = 11;
            this.dateTimePicker1.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(8, 222);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(95, 20);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "Before Date";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // comboEmp
            // 
            this.comboEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEmp.FormattingEnabled = true;
            this.comboEmp.Location = new System.Drawing.Point(6, 159);
            this.comboEmp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboEmp.Name = "comboEmp";
            this.comboEmp.Size = new System.Drawing.Size(217, 24);
            this.comboEmp.TabIndex = 25;
            this.comboEmp.SelectedIndexChanged += new System.EventHandler(this.comboEmp_SelectedIndexChanged);
            // 
            // comboApptTypes
            // 
            this.comboApptTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboApptTypes.FormattingEnabled = true;
            this.comboApptTypes.Location = new System.Drawing.Point(6, 127);
            this.comboApptTypes.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboApptTypes.Name = "comboApptTypes";
            this.comboApptTypes.Size = new System.Drawing.Size(217, 24);
            this.comboApptTypes.TabIndex = 24;
            // 
            // cniLabel1
            // 
            this.cniLabel1.AutoSize = true;
            this.cniLabel1.Location = new System.Drawing.Point(9, 107);
            this.cniLabel1.Name = "cniLabel1";
            this.cniLabel1.Size = new System.Drawing.Size(70, 16);
            this.cniLabel1.TabIndex = 23;
            this.cniLabel1.Text = "Appt Type:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(155, 16);
            this.label3.TabIndex = 22;
            this.label3.Text = "Primary Contact Number:";
            // 
            // primContact
            // 
            this.primContact.BackColor = System.Drawing.Color.White;
            this.primContact.Location = new System.Drawing.Point(6, 85);
            this.primContact.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.primContact.MaxLength = 200;
            this.primContact.Name = "primContact";
            this.primContact.Size = new System.Drawing.Size(217, 22);
            this.primContact.TabIndex = 21;
            // 
            // wlLocationCmbBx
            // 
            this.wlLocationCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.wlLocationCmbBx.FormattingEnabled = true;
            this.wlLocationCmbBx.Location = new System.Drawing.Point(6, 191);
            this.wlLocationCmbBx.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.wlLocationCmbBx.Name = "wlLocationCmbBx";
            this.wlLocationCmbBx.Size = new System.Drawing.Size(217, 24);
            this.wlLocationCmbBx.TabIndex = 10;
            this.wlLocationCmbBx.SelectedIndexChanged += new System.EventHandler(this.wlLocationCmbBx_SelectedIndexChanged);
            // 
            // patSearchBtn
            // 
            this.patSearchBtn.BackColor = System.Drawing.Color.Navy;
            this.patSearchBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.patSearchBtn.ForeColor = System.Drawing.Color.White;
            this.patSearchBtn.Location = new System.Drawing.Point(138, 7);
            this.patSearchBtn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.patSearchBtn.Name = "patSearchBtn";
            this.patSearchBtn.Size = new System.Drawing.Size(87, 28);
            this.patSearchBtn.TabIndex = 20;
            this.patSearchBtn.Text = "Search";
            this.patSearchBtn.UseVisualStyleBackColor = false;
            this.patSearchBtn.Click += new System.EventHandler(this.patSearchBtn_Click);
            // 
            // cniGroupBox1
            // 
            this.cniGroupBox1.Controls.Add(this.sundayCB);
            this.cniGroupBox1.Controls.Add(this.saturdayCB);
            this.cniGroupBox1.Controls.Add(this.anyDayCB);
            this.cniGroupBox1.Controls.Add(this.mondaysCB);
            this.cniGroupBox1.Controls.Add(this.tuesdaysCB);
            this.cniGroupBox1.Controls.Add(this.fridaysCB);
            this.cniGroupBox1.Controls.Add(this.wednesdaysCB);
            this.cniGroupBox1.Controls.Add(this.thursdaysCB);
            this.cniGroupBox1.Location = new System.Drawing.Point(13, 446);
            this.cniGroupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cniGroupBox1.Name = "cniGroupBox1";
            this.cniGroupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cniGroupBox1.Size = new System.Drawing.Size(202, 94);
            this.cniGroupBox1.TabIndex = 19;
            this.cniGroupBox1.TabStop = false;
            this.cniGroupBox1.Text = "Day:";
            // 
            // sundayCB
            // 
            this.sundayCB.AutoSize = true;
            this.sundayCB.Location = new System.Drawing.Point(90, 70);
            this.sundayCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.sundayCB.Name = "sundayCB";
            this.sundayCB.Size = new System.Drawing.Size(43, 20);
            this.sundayCB.TabIndex = 20;
            this.sundayCB.Text = "Su";
            this.sundayCB.UseVisualStyleBackColor = true;
            this.sundayCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // saturdayCB
            // 
            this.saturdayCB.AutoSize = true;
            this.saturdayCB.Location = new System.Drawing.Point(50, 70);
            this.saturdayCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.saturdayCB.Name = "saturdayCB";
            this.saturdayCB.Size = new System.Drawing.Size(43, 20);
            this.saturdayCB.TabIndex = 19;
            this.saturdayCB.Text = "Sa";
            this.saturdayCB.UseVisualStyleBackColor = true;
            this.saturdayCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // anyDayCB
            // 
            this.anyDayCB.AutoSize = true;
            this.anyDayCB.Location = new System.Drawing.Point(7, 19);
            this.anyDayCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.anyDayCB.Name = "anyDayCB";
            this.anyDayCB.Size = new System.Drawing.Size(77, 20);
            this.anyDayCB.TabIndex = 18;
            this.anyDayCB.Text = "Any Day";
            this.anyDayCB.UseVisualStyleBackColor = true;
            this.anyDayCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // mondaysCB
            // 
            this.mondaysCB.AutoSize = true;
            this.mondaysCB.Location = new System.Drawing.Point(7, 42);
            this.mondaysCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.mondaysCB.Name = "mondaysCB";
            this.mondaysCB.Size = new System.Drawing.Size(38, 20);
            this.mondaysCB.TabIndex = 13;
            this.mondaysCB.Text = "M";
            this.mondaysCB.UseVisualStyleBackColor = true;
            this.mondaysCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // tuesdaysCB
            // 
            this.tuesdaysCB.AutoSize = true;
            this.tuesdaysCB.Location = new System.Drawing.Point(50, 42);
            this.tuesdaysCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tuesdaysCB.Name = "tuesdaysCB";
            this.tuesdaysCB.Size = new System.Drawing.Size(34, 20);
            this.tuesdaysCB.TabIndex = 14;
            this.tuesdaysCB.Text = "T";
            this.tuesdaysCB.UseVisualStyleBackColor = true;
            this.tuesdaysCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // fridaysCB
            // 
            this.fridaysCB.AutoSize = true;
            this.fridaysCB.Location = new System.Drawing.Point(7, 70);
            this.fridaysCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.fridaysCB.Name = "fridaysCB";
            this.fridaysCB.Size = new System.Drawing.Size(35, 20);
            this.fridaysCB.TabIndex = 17;
            this.fridaysCB.Text = "F";
            this.fridaysCB.UseVisualStyleBackColor = true;
            this.fridaysCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // wednesdaysCB
            // 
            this.wednesdaysCB.AutoSize = true;
            this.wednesdaysCB.Location = new System.Drawing.Point(90, 42);
            this.wednesdaysCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.wednesdaysCB.Name = "wednesdaysCB";
            this.wednesdaysCB.Size = new System.Drawing.Size(40, 20);
            this.wednesdaysCB.TabIndex = 15;
            this.wednesdaysCB.Text = "W";
            this.wednesdaysCB.UseVisualStyleBackColor = true;
            this.wednesdaysCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // thursdaysCB
            // 
            this.thursdaysCB.AutoSize = true;
            this.thursdaysCB.Location = new System.Drawing.Point(136, 42);
            this.thursdaysCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.thursdaysCB.Name = "thursdaysCB";
            this.thursdaysCB.Size = new System.Drawing.Size(41, 20);
            this.thursdaysCB.TabIndex = 16;
            this.thursdaysCB.Text = "Th";
            this.thursdaysCB.UseVisualStyleBackColor = true;
            this.thursdaysCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // timeOfDayGB
            // 
            this.timeOfDayGB.Controls.Add(this.anyTimeCB);
            this.timeOfDayGB.Controls.Add(this.morningsCB);
            this.timeOfDayGB.Controls.Add(this.afternoonsCB);
            this.timeOfDayGB.Location = new System.Drawing.Point(13, 361);
            this.timeOfDayGB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.timeOfDayGB.Name = "timeOfDayGB";
            this.timeOfDayGB.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.timeOfDayGB.Size = new System.Drawing.Size(107, 82);
            this.timeOfDayGB.TabIndex = 18;
            this.timeOfDayGB.TabStop = false;
            this.timeOfDayGB.Text = "Time:";
            // 
            // anyTimeCB
            // 
            this.anyTimeCB.AutoSize = true;
            this.anyTimeCB.Location = new System.Drawing.Point(7, 15);
            this.anyTimeCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.anyTimeCB.Name = "anyTimeCB";
            this.anyTimeCB.Size = new System.Drawing.Size(82, 20);
            this.anyTimeCB.TabIndex = 13;
            this.anyTimeCB.Text = "Any Time";
            this.anyTimeCB.UseVisualStyleBackColor = true;
            this.anyTimeCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // morningsCB
            // 
            this.morningsCB.AutoSize = true;
            this.morningsCB.Location = new System.Drawing.Point(7, 37);
            this.morningsCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.morningsCB.Name = "morningsCB";
            this.morningsCB.Size = new System.Drawing.Size(80, 20);
            this.morningsCB.TabIndex = 10;
            this.morningsCB.Text = "Mornings";
            this.morningsCB.UseVisualStyleBackColor = true;
            this.morningsCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // afternoonsCB
            // 
            this.afternoonsCB.AutoSize = true;
            this.afternoonsCB.Location = new System.Drawing.Point(7, 59);
            this.afternoonsCB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.afternoonsCB.Name = "afternoonsCB";
            this.afternoonsCB.Size = new System.Drawing.Size(89, 20);
            this.afternoonsCB.TabIndex = 12;
            this.afternoonsCB.Text = "Afternoons";
            this.afternoonsCB.UseVisualStyleBackColor = true;
            this.afternoonsCB.CheckedChanged += new System.EventHandler(this.optionsCB_CheckedChanged);
            // 
            // newBtn
            // 
            this.newBtn.BackColor = System.Drawing.Color.Navy;
            this.newBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.newBtn.ForeColor = System.Drawing.Color.White;
            this.newBtn.Location = new System.Drawing.Point(157, 595);
            this.newBtn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.newBtn.Name = "newBtn";
            this.newBtn.Size = new System.Drawing.Size(58, 28);
            this.newBtn.TabIndex = 9;
            this.newBtn.Text = "Back";
            this.newBtn.UseVisualStyleBackColor = false;
            this.newBtn.Click += new System.EventHandler(this.newBtn_Click);
            // 
            // deleteBtn
            // 
            this.deleteBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.deleteBtn.ForeColor = System.Drawing.Color.White;
            this.deleteBtn.Location = new System.Drawing.Point(81, 595);
            this.deleteBtn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(70, 28);
            this.deleteBtn.TabIndex = 8;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = false;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // addSaveBtn
            // 
            this.addSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.addSaveBtn.Font = new System.Drawing.Font("Arial", 9.75F);
            this.addSaveBtn.ForeColor = System.Drawing.Color.White;
            this.addSaveBtn.Location = new System.Drawing.Point(7, 595);
            this.addSaveBtn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.addSaveBtn.Name = "addSaveBtn";
            this.addSaveBtn.Size = new System.Drawing.Size(68, 28);
            this.addSaveBtn.TabIndex = 6;
            this.addSaveBtn.Text = "Add";
            this.addSaveBtn.UseVisualStyleBackColor = false;
            this.addSaveBtn.Click += new System.EventHandler(this.addSaveBtn_Click);
            // 
            // patientNameLbl
            // 
            this.patientNameLbl.AutoSize = true;
            this.patientNameLbl.Location = new System.Drawing.Point(9, 19);
            this.patientNameLbl.Name = "patientNameLbl";
            this.patientNameLbl.Size = new System.Drawing.Size(91, 16);
            this.patientNameLbl.TabIndex = 3;
            this.patientNameLbl.Text = "Patient Name:";
            // 
            // notesRTB
            // 
            this.notesRTB.Location = new System.Drawing.Point(9, 288);
            this.notesRTB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.notesRTB.Name = "notesRTB";
            this.notesRTB.Size = new System.Drawing.Size(217, 52);
            this.notesRTB.TabIndex = 2;
            this.notesRTB.Text = "";
            // 
            // patientNameTB
            // 
            this.patientNameTB.BackColor = System.Drawing.Color.Gainsboro;
            this.patientNameTB.Location = new System.Drawing.Point(8, 39);
            this.patientNameTB.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.patientNameTB.Name = "patientNameTB";
            this.patientNameTB.ReadOnly = true;
            this.patientNameTB.Size = new System.Drawing.Size(217, 22);
            this.patientNameTB.TabIndex = 0;
            // 
            // notesLbl
            // 
            this.notesLbl.AutoSize = true;
            this.notesLbl.Location = new System.Drawing.Point(9, 268);
            this.notesLbl.Name = "notesLbl";
            this.notesLbl.Size = new System.Drawing.Size(46, 16);
            this.notesLbl.TabIndex = 5;
            this.notesLbl.Text = "Notes:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 540);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 16);
            this.label4.TabIndex = 27;
            this.label4.Text = "Call Status:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 341);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 16);
            this.label1.TabIndex = 11;
            this.label1.Text = "Notes Options:";
            // 
            // schedPage_waitlist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1001, 650);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.locationLabel);
            this.Controls.Add(this.locationCmbBx);
            this.Controls.Add(this.waitlistEntryGB);
            this.Controls.Add(this.waitlistLV);
            this.Controls.Add(this.convertBtn);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "schedPage_waitlist";
            this.Text = "Waitlist";
            this.waitlistEntryGB.ResumeLayout(false);
            this.waitlistEntryGB.PerformLayout();
            this.cniGroupBox1.ResumeLayout(false);
            this.cniGroupBox1.PerformLayout();
            this.timeOfDayGB.ResumeLayout(false);
            this.timeOfDayGB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private normeto.libs.NORMETOListView waitlistLV;
        private System.Windows.Forms.ColumnHeader idColumn;
        private System.Windows.Forms.ColumnHeader patientNameColumn;
        private System.Windows.Forms.ColumnHeader notesColumn;
        private normeto.libs.NORMETOGroupBox waitlistEntryGB;
        private System.Windows.Forms.Button convertBtn;
        private System.Windows.Forms.Button addSaveBtn;
        private System.Windows.Forms.Label notesLbl;
        private System.Windows.Forms.Label patientNameLbl;
        private normeto.opti.utilities.NORMETORichTextBox notesRTB;
        private normeto.libs.NORMETOTextBox patientNameTB;
        private System.Windows.Forms.Button deleteBtn;
        private System.Windows.Forms.Button newBtn;
        private System.Windows.Forms.Label label1;
        private normeto.libs.NORMETOCheckBox morningsCB;
        private normeto.libs.NORMETOGroupBox cniGroupBox1;
        private normeto.libs.NORMETOCheckBox mondaysCB;
        private normeto.libs.NORMETOCheckBox tuesdaysCB;
        private normeto.libs.NORMETOCheckBox fridaysCB;
        private normeto.libs.NORMETOCheckBox wednesdaysCB;
        private normeto.libs.NORMETOCheckBox thursdaysCB;
        private normeto.libs.NORMETOGroupBox timeOfDayGB;
        private normeto.libs.NORMETOCheckBox afternoonsCB;
        private System.Windows.Forms.ColumnHeader dateColumn;
        private System.Windows.Forms.Button patSearchBtn;
        private normeto.libs.NORMETOCheckBox anyDayCB;
        private normeto.libs.NORMETOCheckBox anyTimeCB;
        private System.Windows.Forms.ComboBox locationCmbBx;
        private CNILabel locationLabel;
        private System.Windows.Forms.ComboBox wlLocationCmbBx;
        private System.Windows.Forms.ColumnHeader locationColumn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private normeto.libs.NORMETOTextBox primContact;
        private normeto.libs.NORMETOCheckBox sundayCB;
        private normeto.libs.NORMETOCheckBox saturdayCB;
        private System.Windows.Forms.ComboBox comboApptTypes;
        private CNILabel cniLabel1;
        private System.Windows.Forms.ColumnHeader apptTypeColumn;
        private System.Windows.Forms.ComboBox comboEmp;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private normeto.opti.utilities.NORMETORichTextBox callStatusRTB;
        private System.Windows.Forms.Label label4;
    }
}
