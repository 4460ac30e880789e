namespace Callaren
{
    partial class implantableDevice_Add
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(implantableDevice_Add));
            this.iaCmbBx = new System.Windows.Forms.ComboBox();
            this.iaLbl = new System.Windows.Forms.Label();
            this.iaGs1Panel = new System.Windows.Forms.Panel();
            this.iaGs1ExpirationDTP = new System.Windows.Forms.DateTimePicker();
            this.iaGs1ManufacturingDTP = new System.Windows.Forms.DateTimePicker();
            this.iaGs1SerialNumberTB = new System.Windows.Forms.TextBox();
            this.iaGs1LotNumberTB = new System.Windows.Forms.TextBox();
            this.iaGs1SerialNumberLbl = new System.Windows.Forms.Label();
            this.iaGs1LotNumberLbl = new System.Windows.Forms.Label();
            this.iaGs1ExpirationDateLbl = new System.Windows.Forms.Label();
            this.iaGs1ManufacturingDateLbl = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            this.clearBtn = new System.Windows.Forms.Button();
            this.iaHibccPanel = new System.Windows.Forms.Panel();
            this.iaHibccExpirationHourSpecifiedCB = new System.Windows.Forms.CheckBox();
            this.iaHibccExpirationDaySpecifiedCB = new System.Windows.Forms.CheckBox();
            this.iaHibccExpirationDTP = new System.Windows.Forms.DateTimePicker();
            this.iaHibccManufacturingDTP = new System.Windows.Forms.DateTimePicker();
            this.iaHibccSerialNumberTB = new System.Windows.Forms.TextBox();
            this.iaHibccLotNumberTB = new System.Windows.Forms.TextBox();
            this.iaHibccSerialNumberLbl = new System.Windows.Forms.Label();
            this.iaHibccLotNumberLbl = new System.Windows.Forms.Label();
            this.iaHibccExpirationDateLbl = new System.Windows.Forms.Label();
            this.iaHibccManufacturingDateLbl = new System.Windows.Forms.Label();
            this.iaIccbbaPanel = new System.Windows.Forms.Panel();
            this.iaIccbbaDistinctIdentificationNumberTB = new System.Windows.Forms.TextBox();
            this.iaIccbbaDistinctIdentificationNumberLbl = new System.Windows.Forms.Label();
            this.iaIccbbaBloodBagCB = new System.Windows.Forms.CheckBox();
            this.iaIccbbaExpirationDTP = new System.Windows.Forms.DateTimePicker();
            this.iaIccbbaManufacturingDTP = new System.Windows.Forms.DateTimePicker();
            this.iaIccbbaSerialNumberTB = new System.Windows.Forms.TextBox();
            this.iaIccbbaMphoLotNumberTB = new System.Windows.Forms.TextBox();
            this.iaIccbbaSerialNumberLbl = new System.Windows.Forms.Label();
            this.iaIccbbaMphoLotNumberLbl = new System.Windows.Forms.Label();
            this.iaIccbbaExpirationDateLbl = new System.Windows.Forms.Label();
            this.iaIccbbaManufacturingDateLbl = new System.Windows.Forms.Label();
            this.generateUdiFromFieldsBtn = new System.Windows.Forms.Button();
            this.udiRTB = new System.Windows.Forms.RichTextBox();
            this.udiLbl = new System.Windows.Forms.Label();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.parseFieldsFromUdiBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.deviceIdSearchBtn = new System.Windows.Forms.Button();
            this.deviceIdLbl = new System.Windows.Forms.Label();
            this.deviceIdTB = new System.Windows.Forms.TextBox();
            this.statusLbl = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.startDTP = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.endDTP = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.statusCmbBx = new System.Windows.Forms.ComboBox();
            this.testOutputRTB = new System.Windows.Forms.RichTextBox();
            this.testPercentEncodedTB = new System.Windows.Forms.TextBox();
            this.lookupResultLV = new normeto.libs.NORMETOListView();
            this.descCol = new System.Windows.Forms.ColumnHeader();
            this.valueCol = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.lookupResultTP = new System.Windows.Forms.TabPage();
            this.parseResultTP = new System.Windows.Forms.TabPage();
            this.parsedResultLV = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.snomedTP = new System.Windows.Forms.TabPage();
            this.snomedResultLV = new normeto.libs.NORMETOListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.iaGs1Panel.SuspendLayout();
            this.iaHibccPanel.SuspendLayout();
            this.iaIccbbaPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.lookupResultTP.SuspendLayout();
            this.parseResultTP.SuspendLayout();
            this.snomedTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // iaCmbBx
            // 
            this.iaCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.iaCmbBx.FormattingEnabled = true;
            this.iaCmbBx.Location = new System.Drawing.Point(175, 92);
            this.iaCmbBx.Name = "iaCmbBx";
            this.iaCmbBx.Size = new System.Drawing.Size(197, 21);
            this.iaCmbBx.TabIndex = 0;
            this.iaCmbBx.SelectedIndexChanged += new System.EventHandler(this.iaCmbBx_SelectedIndexChanged);
            // 
            // iaLbl
            // 
            this.iaLbl.AutoSize = true;
            this.iaLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iaLbl.ForeColor = System.Drawing.Color.Navy;
            this.iaLbl.Location = new System.Drawing.Point(3, 93);
            this.iaLbl.Name = "iaLbl";
            this.iaLbl.Size = new System.Drawing.Size(171, 16);
            this.iaLbl.TabIndex = 1;
            this.iaLbl.Text = "Device ID Issuing Agency:";
            // 
            // iaGs1Panel
            // 
            this.iaGs1Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaGs1Panel.Controls.Add(this.iaGs1ExpirationDTP);
            this.iaGs1Panel.Controls.Add(this.iaGs1ManufacturingDTP);
            this.iaGs1Panel.Controls.Add(this.iaGs1SerialNumberTB);
            this.iaGs1Panel.Controls.Add(this.iaGs1LotNumberTB);
            this.iaGs1Panel.Controls.Add(this.iaGs1SerialNumberLbl);
            this.iaGs1Panel.Controls.Add(this.iaGs1LotNumberLbl);
            this.iaGs1Panel.Controls.Add(this.iaGs1ExpirationDateLbl);
            this.iaGs1Panel.Controls.Add(this.iaGs1ManufacturingDateLbl);
            this.iaGs1Panel.Location = new System.Drawing.Point(2, 123);
            this.iaGs1Panel.Name = "iaGs1Panel";
            this.iaGs1Panel.Size = new System.Drawing.Size(512, 151);
            this.iaGs1Panel.TabIndex = 2;
            // 
            // iaGs1ExpirationDTP
            // 
            this.iaGs1ExpirationDTP.CustomFormat = "MM/dd/yyyy";
            this.iaGs1ExpirationDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaGs1ExpirationDTP.Location = new System.Drawing.Point(181, 49);
            this.iaGs1ExpirationDTP.Name = "iaGs1ExpirationDTP";
            this.iaGs1ExpirationDTP.ShowCheckBox = true;
            this.iaGs1ExpirationDTP.Size = new System.Drawing.Size(97, 20);
            this.iaGs1ExpirationDTP.TabIndex = 16;
            // 
            // iaGs1ManufacturingDTP
            // 
            this.iaGs1ManufacturingDTP.CustomFormat = "MM/dd/yyyy";
            this.iaGs1ManufacturingDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaGs1ManufacturingDTP.Location = new System.Drawing.Point(181, 12);
            this.iaGs1ManufacturingDTP.Name = "iaGs1ManufacturingDTP";
            this.iaGs1ManufacturingDTP.ShowCheckBox = true;
            this.iaGs1ManufacturingDTP.Size = new System.Drawing.Size(97, 20);
            this.iaGs1ManufacturingDTP.TabIndex = 15;
            // 
            // iaGs1SerialNumberTB
            // 
            this.iaGs1SerialNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaGs1SerialNumberTB.Location = new System.Drawing.Point(181, 122);
            this.iaGs1SerialNumberTB.Name = "iaGs1SerialNumberTB";
            this.iaGs1SerialNumberTB.Size = new System.Drawing.Size(321, 20);
            this.iaGs1SerialNumberTB.TabIndex = 12;
            // 
            // iaGs1LotNumberTB
            // 
            this.iaGs1LotNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaGs1LotNumberTB.Location = new System.Drawing.Point(181, 87);
            this.iaGs1LotNumberTB.Name = "iaGs1LotNumberTB";
            this.iaGs1LotNumberTB.Size = new System.Drawing.Size(321, 20);
            this.iaGs1LotNumberTB.TabIndex = 11;
            // 
            // iaGs1SerialNumberLbl
            // 
            this.iaGs1SerialNumberLbl.AutoSize = true;
            this.iaGs1SerialNumberLbl.Location = new System.Drawing.Point(15, 125);
            this.iaGs1SerialNumberLbl.Name = "iaGs1SerialNumberLbl";
            this.iaGs1SerialNumberLbl.Size = new System.Drawing.Size(76, 13);
            this.iaGs1SerialNumberLbl.TabIndex = 7;
            this.iaGs1SerialNumberLbl.Text = "Serial Number:";
            // 
            // iaGs1LotNumberLbl
            // 
            this.iaGs1LotNumberLbl.AutoSize = true;
            this.iaGs1LotNumberLbl.Location = new System.Drawing.Point(15, 90);
            this.iaGs1LotNumberLbl.Name = "iaGs1LotNumberLbl";
            this.iaGs1LotNumberLbl.Size = new System.Drawing.Size(98, 13);
            this.iaGs1LotNumberLbl.TabIndex = 6;
            this.iaGs1LotNumberLbl.Text = "Batch/Lot Number:";
            // 
            // iaGs1ExpirationDateLbl
            // 
            this.iaGs1ExpirationDateLbl.AutoSize = true;
            this.iaGs1ExpirationDateLbl.Location = new System.Drawing.Point(15, 53);
            this.iaGs1ExpirationDateLbl.Name = "iaGs1ExpirationDateLbl";
            this.iaGs1ExpirationDateLbl.Size = new System.Drawing.Size(82, 13);
            this.iaGs1ExpirationDateLbl.TabIndex = 5;
            this.iaGs1ExpirationDateLbl.Text = "Expiration Date:";
            // 
            // iaGs1ManufacturingDateLbl
            // 
            this.iaGs1ManufacturingDateLbl.AutoSize = true;
            this.iaGs1ManufacturingDateLbl.Location = new System.Drawing.Point(15, 15);
            this.iaGs1ManufacturingDateLbl.Name = "iaGs1ManufacturingDateLbl";
            this.iaGs1ManufacturingDateLbl.Size = new System.Drawing.Size(160, 13);
            this.iaGs1ManufacturingDateLbl.TabIndex = 4;
            this.iaGs1ManufacturingDateLbl.Text = "Manufacturing/Production Date:";
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(3, 635);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 15;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.clearBtn.BackColor = System.Drawing.Color.Navy;
            this.clearBtn.ForeColor = System.Drawing.Color.White;
            this.clearBtn.Location = new System.Drawing.Point(84, 635);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(75, 23);
            this.clearBtn.TabIndex = 16;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = false;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // iaHibccPanel
            // 
            this.iaHibccPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaHibccPanel.Controls.Add(this.iaHibccExpirationHourSpecifiedCB);
            this.iaHibccPanel.Controls.Add(this.iaHibccExpirationDaySpecifiedCB);
            this.iaHibccPanel.Controls.Add(this.iaHibccExpirationDTP);
            this.iaHibccPanel.Controls.Add(this.iaHibccManufacturingDTP);
            this.iaHibccPanel.Controls.Add(this.iaHibccSerialNumberTB);
            this.iaHibccPanel.Controls.Add(this.iaHibccLotNumberTB);
            this.iaHibccPanel.Controls.Add(this.iaHibccSerialNumberLbl);
            this.iaHibccPanel.Controls.Add(this.iaHibccLotNumberLbl);
            this.iaHibccPanel.Controls.Add(this.iaHibccExpirationDateLbl);
            this.iaHibccPanel.Controls.Add(this.iaHibccManufacturingDateLbl);
            this.iaHibccPanel.Location = new System.Drawing.Point(2, 123);
            this.iaHibccPanel.Name = "iaHibccPanel";
            this.iaHibccPanel.Size = new System.Drawing.Size(512, 119);
            this.iaHibccPanel.TabIndex = 17;
            // 
            // iaHibccExpirationHourSpecifiedCB
            // 
            this.iaHibccExpirationHourSpecifiedCB.AutoSize = true;
            this.iaHibccExpirationHourSpecifiedCB.Location = new System.Drawing.Point(411, 36);
            this.iaHibccExpirationHourSpecifiedCB.Name = "iaHibccExpirationHourSpecifiedCB";
            this.iaHibccExpirationHourSpecifiedCB.Size = new System.Drawing.Size(96, 17);
            this.iaHibccExpirationHourSpecifiedCB.TabIndex = 20;
            this.iaHibccExpirationHourSpecifiedCB.Text = "Hour Specified";
            this.iaHibccExpirationHourSpecifiedCB.UseVisualStyleBackColor = true;
            this.iaHibccExpirationHourSpecifiedCB.CheckedChanged += new System.EventHandler(this.iaHibccExpirationHourSpecifiedCB_CheckedChanged);
            // 
            // iaHibccExpirationDaySpecifiedCB
            // 
            this.iaHibccExpirationDaySpecifiedCB.AutoSize = true;
            this.iaHibccExpirationDaySpecifiedCB.Location = new System.Drawing.Point(322, 36);
            this.iaHibccExpirationDaySpecifiedCB.Name = "iaHibccExpirationDaySpecifiedCB";
            this.iaHibccExpirationDaySpecifiedCB.Size = new System.Drawing.Size(92, 17);
            this.iaHibccExpirationDaySpecifiedCB.TabIndex = 19;
            this.iaHibccExpirationDaySpecifiedCB.Text = "Day Specified";
            this.iaHibccExpirationDaySpecifiedCB.UseVisualStyleBackColor = true;
            this.iaHibccExpirationDaySpecifiedCB.CheckedChanged += new System.EventHandler(this.iaHibccExpirationDaySpecifiedCB_CheckedChanged);
            // 
            // iaHibccExpirationDTP
            // 
            this.iaHibccExpirationDTP.CustomFormat = "MM/dd/yyyy h tt";
            this.iaHibccExpirationDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaHibccExpirationDTP.Location = new System.Drawing.Point(181, 34);
            this.iaHibccExpirationDTP.Name = "iaHibccExpirationDTP";
            this.iaHibccExpirationDTP.ShowCheckBox = true;
            this.iaHibccExpirationDTP.ShowUpDown = true;
            this.iaHibccExpirationDTP.Size = new System.Drawing.Size(137, 20);
            this.iaHibccExpirationDTP.TabIndex = 16;
            // 
            // iaHibccManufacturingDTP
            // 
            this.iaHibccManufacturingDTP.CustomFormat = "MM/dd/yyyy";
            this.iaHibccManufacturingDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaHibccManufacturingDTP.Location = new System.Drawing.Point(181, 86);
            this.iaHibccManufacturingDTP.Name = "iaHibccManufacturingDTP";
            this.iaHibccManufacturingDTP.ShowCheckBox = true;
            this.iaHibccManufacturingDTP.ShowUpDown = true;
            this.iaHibccManufacturingDTP.Size = new System.Drawing.Size(97, 20);
            this.iaHibccManufacturingDTP.TabIndex = 15;
            // 
            // iaHibccSerialNumberTB
            // 
            this.iaHibccSerialNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaHibccSerialNumberTB.Location = new System.Drawing.Point(181, 60);
            this.iaHibccSerialNumberTB.Name = "iaHibccSerialNumberTB";
            this.iaHibccSerialNumberTB.Size = new System.Drawing.Size(320, 20);
            this.iaHibccSerialNumberTB.TabIndex = 12;
            // 
            // iaHibccLotNumberTB
            // 
            this.iaHibccLotNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaHibccLotNumberTB.Location = new System.Drawing.Point(181, 8);
            this.iaHibccLotNumberTB.Name = "iaHibccLotNumberTB";
            this.iaHibccLotNumberTB.Size = new System.Drawing.Size(320, 20);
            this.iaHibccLotNumberTB.TabIndex = 11;
            // 
            // iaHibccSerialNumberLbl
            // 
            this.iaHibccSerialNumberLbl.AutoSize = true;
            this.iaHibccSerialNumberLbl.Location = new System.Drawing.Point(15, 63);
            this.iaHibccSerialNumberLbl.Name = "iaHibccSerialNumberLbl";
            this.iaHibccSerialNumberLbl.Size = new System.Drawing.Size(76, 13);
            this.iaHibccSerialNumberLbl.TabIndex = 7;
            this.iaHibccSerialNumberLbl.Text = "Serial Number:";
            // 
            // iaHibccLotNumberLbl
            // 
            this.iaHibccLotNumberLbl.AutoSize = true;
            this.iaHibccLotNumberLbl.Location = new System.Drawing.Point(15, 11);
            this.iaHibccLotNumberLbl.Name = "iaHibccLotNumberLbl";
            this.iaHibccLotNumberLbl.Size = new System.Drawing.Size(65, 13);
            this.iaHibccLotNumberLbl.TabIndex = 6;
            this.iaHibccLotNumberLbl.Text = "Lot Number:";
            // 
            // iaHibccExpirationDateLbl
            // 
            this.iaHibccExpirationDateLbl.AutoSize = true;
            this.iaHibccExpirationDateLbl.Location = new System.Drawing.Point(15, 38);
            this.iaHibccExpirationDateLbl.Name = "iaHibccExpirationDateLbl";
            this.iaHibccExpirationDateLbl.Size = new System.Drawing.Size(82, 13);
            this.iaHibccExpirationDateLbl.TabIndex = 5;
            this.iaHibccExpirationDateLbl.Text = "Expiration Date:";
            // 
            // iaHibccManufacturingDateLbl
            // 
            this.iaHibccManufacturingDateLbl.AutoSize = true;
            this.iaHibccManufacturingDateLbl.Location = new System.Drawing.Point(15, 88);
            this.iaHibccManufacturingDateLbl.Name = "iaHibccManufacturingDateLbl";
            this.iaHibccManufacturingDateLbl.Size = new System.Drawing.Size(104, 13);
            this.iaHibccManufacturingDateLbl.TabIndex = 4;
            this.iaHibccManufacturingDateLbl.Text = "Manufacturing Date:";
            // 
            // iaIccbbaPanel
            // 
            this.iaIccbbaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaDistinctIdentificationNumberTB);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaDistinctIdentificationNumberLbl);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaBloodBagCB);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaExpirationDTP);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaManufacturingDTP);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaSerialNumberTB);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaMphoLotNumberTB);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaSerialNumberLbl);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaMphoLotNumberLbl);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaExpirationDateLbl);
            this.iaIccbbaPanel.Controls.Add(this.iaIccbbaManufacturingDateLbl);
            this.iaIccbbaPanel.Location = new System.Drawing.Point(2, 123);
            this.iaIccbbaPanel.Name = "iaIccbbaPanel";
            this.iaIccbbaPanel.Size = new System.Drawing.Size(512, 162);
            this.iaIccbbaPanel.TabIndex = 21;
            // 
            // iaIccbbaDistinctIdentificationNumberTB
            // 
            this.iaIccbbaDistinctIdentificationNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaIccbbaDistinctIdentificationNumberTB.Location = new System.Drawing.Point(173, 56);
            this.iaIccbbaDistinctIdentificationNumberTB.Name = "iaIccbbaDistinctIdentificationNumberTB";
            this.iaIccbbaDistinctIdentificationNumberTB.Size = new System.Drawing.Size(328, 20);
            this.iaIccbbaDistinctIdentificationNumberTB.TabIndex = 23;
            // 
            // iaIccbbaDistinctIdentificationNumberLbl
            // 
            this.iaIccbbaDistinctIdentificationNumberLbl.AutoSize = true;
            this.iaIccbbaDistinctIdentificationNumberLbl.Location = new System.Drawing.Point(7, 59);
            this.iaIccbbaDistinctIdentificationNumberLbl.Name = "iaIccbbaDistinctIdentificationNumberLbl";
            this.iaIccbbaDistinctIdentificationNumberLbl.Size = new System.Drawing.Size(148, 13);
            this.iaIccbbaDistinctIdentificationNumberLbl.TabIndex = 22;
            this.iaIccbbaDistinctIdentificationNumberLbl.Text = "Distinct Identification Number:";
            // 
            // iaIccbbaBloodBagCB
            // 
            this.iaIccbbaBloodBagCB.AutoSize = true;
            this.iaIccbbaBloodBagCB.Location = new System.Drawing.Point(10, 7);
            this.iaIccbbaBloodBagCB.Name = "iaIccbbaBloodBagCB";
            this.iaIccbbaBloodBagCB.Size = new System.Drawing.Size(75, 17);
            this.iaIccbbaBloodBagCB.TabIndex = 21;
            this.iaIccbbaBloodBagCB.Text = "Blood Bag";
            this.iaIccbbaBloodBagCB.UseVisualStyleBackColor = true;
            this.iaIccbbaBloodBagCB.CheckedChanged += new System.EventHandler(this.iaIccbbaBloodBagCB_CheckedChanged);
            // 
            // iaIccbbaExpirationDTP
            // 
            this.iaIccbbaExpirationDTP.CustomFormat = "MM/dd/yyyy";
            this.iaIccbbaExpirationDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaIccbbaExpirationDTP.Location = new System.Drawing.Point(173, 82);
            this.iaIccbbaExpirationDTP.Name = "iaIccbbaExpirationDTP";
            this.iaIccbbaExpirationDTP.ShowCheckBox = true;
            this.iaIccbbaExpirationDTP.ShowUpDown = true;
            this.iaIccbbaExpirationDTP.Size = new System.Drawing.Size(105, 20);
            this.iaIccbbaExpirationDTP.TabIndex = 16;
            // 
            // iaIccbbaManufacturingDTP
            // 
            this.iaIccbbaManufacturingDTP.CustomFormat = "MM/dd/yyyy";
            this.iaIccbbaManufacturingDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.iaIccbbaManufacturingDTP.Location = new System.Drawing.Point(173, 108);
            this.iaIccbbaManufacturingDTP.Name = "iaIccbbaManufacturingDTP";
            this.iaIccbbaManufacturingDTP.ShowCheckBox = true;
            this.iaIccbbaManufacturingDTP.ShowUpDown = true;
            this.iaIccbbaManufacturingDTP.Size = new System.Drawing.Size(105, 20);
            this.iaIccbbaManufacturingDTP.TabIndex = 15;
            // 
            // iaIccbbaSerialNumberTB
            // 
            this.iaIccbbaSerialNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaIccbbaSerialNumberTB.Location = new System.Drawing.Point(173, 30);
            this.iaIccbbaSerialNumberTB.Name = "iaIccbbaSerialNumberTB";
            this.iaIccbbaSerialNumberTB.Size = new System.Drawing.Size(328, 20);
            this.iaIccbbaSerialNumberTB.TabIndex = 12;
            // 
            // iaIccbbaMphoLotNumberTB
            // 
            this.iaIccbbaMphoLotNumberTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iaIccbbaMphoLotNumberTB.Location = new System.Drawing.Point(173, 134);
            this.iaIccbbaMphoLotNumberTB.Name = "iaIccbbaMphoLotNumberTB";
            this.iaIccbbaMphoLotNumberTB.Size = new System.Drawing.Size(328, 20);
            this.iaIccbbaMphoLotNumberTB.TabIndex = 11;
            // 
            // iaIccbbaSerialNumberLbl
            // 
            this.iaIccbbaSerialNumberLbl.AutoSize = true;
            this.iaIccbbaSerialNumberLbl.Location = new System.Drawing.Point(7, 33);
            this.iaIccbbaSerialNumberLbl.Name = "iaIccbbaSerialNumberLbl";
            this.iaIccbbaSerialNumberLbl.Size = new System.Drawing.Size(76, 13);
            this.iaIccbbaSerialNumberLbl.TabIndex = 7;
            this.iaIccbbaSerialNumberLbl.Text = "Serial Number:";
            // 
            // iaIccbbaMphoLotNumberLbl
            // 
            this.iaIccbbaMphoLotNumberLbl.AutoSize = true;
            this.iaIccbbaMphoLotNumberLbl.Location = new System.Drawing.Point(7, 137);
            this.iaIccbbaMphoLotNumberLbl.Name = "iaIccbbaMphoLotNumberLbl";
            this.iaIccbbaMphoLotNumberLbl.Size = new System.Drawing.Size(100, 13);
            this.iaIccbbaMphoLotNumberLbl.TabIndex = 6;
            this.iaIccbbaMphoLotNumberLbl.Text = "MPHO Lot Number:";
            // 
            // iaIccbbaExpirationDateLbl
            // 
            this.iaIccbbaExpirationDateLbl.AutoSize = true;
            this.iaIccbbaExpirationDateLbl.Location = new System.Drawing.Point(7, 86);
            this.iaIccbbaExpirationDateLbl.Name = "iaIccbbaExpirationDateLbl";
            this.iaIccbbaExpirationDateLbl.Size = new System.Drawing.Size(82, 13);
            this.iaIccbbaExpirationDateLbl.TabIndex = 5;
            this.iaIccbbaExpirationDateLbl.Text = "Expiration Date:";
            // 
            // iaIccbbaManufacturingDateLbl
            // 
            this.iaIccbbaManufacturingDateLbl.AutoSize = true;
            this.iaIccbbaManufacturingDateLbl.Location = new System.Drawing.Point(7, 110);
            this.iaIccbbaManufacturingDateLbl.Name = "iaIccbbaManufacturingDateLbl";
            this.iaIccbbaManufacturingDateLbl.Size = new System.Drawing.Size(104, 13);
            this.iaIccbbaManufacturingDateLbl.TabIndex = 4;
            this.iaIccbbaManufacturingDateLbl.Text = "Manufacturing Date:";
            // 
            // generateUdiFromFieldsBtn
            // 
            this.generateUdiFromFieldsBtn.BackColor = System.Drawing.Color.Navy;
            this.generateUdiFromFieldsBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.generateUdiFromFieldsBtn.ForeColor = System.Drawing.Color.White;
            this.generateUdiFromFieldsBtn.Location = new System.Drawing.Point(6, 294);
            this.generateUdiFromFieldsBtn.Name = "generateUdiFromFieldsBtn";
            this.generateUdiFromFieldsBtn.Size = new System.Drawing.Size(189, 25);
            this.generateUdiFromFieldsBtn.TabIndex = 22;
            this.generateUdiFromFieldsBtn.Text = "Generate UDI from Fields";
            this.generateUdiFromFieldsBtn.UseVisualStyleBackColor = false;
            this.generateUdiFromFieldsBtn.Click += new System.EventHandler(this.generateUdiFromFieldsBtn_Click);
            // 
            // udiRTB
            // 
            this.udiRTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udiRTB.Location = new System.Drawing.Point(3, 403);
            this.udiRTB.Name = "udiRTB";
            this.udiRTB.Size = new System.Drawing.Size(511, 58);
            this.udiRTB.TabIndex = 23;
            this.udiRTB.Text = "";
            // 
            // udiLbl
            // 
            this.udiLbl.AutoSize = true;
            this.udiLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.udiLbl.ForeColor = System.Drawing.Color.Navy;
            this.udiLbl.Location = new System.Drawing.Point(0, 379);
            this.udiLbl.Name = "udiLbl";
            this.udiLbl.Size = new System.Drawing.Size(199, 16);
            this.udiLbl.TabIndex = 21;
            this.udiLbl.Text = "UDI (Unique Device Identifier):";
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.BackColor = System.Drawing.Color.Navy;
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(165, 635);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 24;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // parseFieldsFromUdiBtn
            // 
            this.parseFieldsFromUdiBtn.BackColor = System.Drawing.Color.Navy;
            this.parseFieldsFromUdiBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parseFieldsFromUdiBtn.ForeColor = System.Drawing.Color.White;
            this.parseFieldsFromUdiBtn.Location = new System.Drawing.Point(6, 341);
            this.parseFieldsFromUdiBtn.Name = "parseFieldsFromUdiBtn";
            this.parseFieldsFromUdiBtn.Size = new System.Drawing.Size(214, 23);
            this.parseFieldsFromUdiBtn.TabIndex = 26;
            this.parseFieldsFromUdiBtn.Text = "Parse Fields from UDI (Import)";
            this.parseFieldsFromUdiBtn.UseVisualStyleBackColor = false;
            this.parseFieldsFromUdiBtn.Click += new System.EventHandler(this.parseFieldsFromUdiBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(85, 321);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 16);
            this.label1.TabIndex = 27;
            this.label1.Text = "or";
            // 
            // deviceIdSearchBtn
            // 
            this.deviceIdSearchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceIdSearchBtn.BackColor = System.Drawing.Color.Navy;
            this.deviceIdSearchBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIdSearchBtn.ForeColor = System.Drawing.Color.White;
            this.deviceIdSearchBtn.Location = new System.Drawing.Point(434, 5);
            this.deviceIdSearchBtn.Name = "deviceIdSearchBtn";
            this.deviceIdSearchBtn.Size = new System.Drawing.Size(75, 25);
            this.deviceIdSearchBtn.TabIndex = 31;
            this.deviceIdSearchBtn.Text = "Search";
            this.deviceIdSearchBtn.UseVisualStyleBackColor = false;
            this.deviceIdSearchBtn.Click += new System.EventHandler(this.deviceIdSearchBtn_Click);
            // 
            // deviceIdLbl
            // 
            this.deviceIdLbl.AutoSize = true;
            this.deviceIdLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceIdLbl.ForeColor = System.Drawing.Color.Navy;
            this.deviceIdLbl.Location = new System.Drawing.Point(3, 8);
            this.deviceIdLbl.Name = "deviceIdLbl";
            this.deviceIdLbl.Size = new System.Drawing.Size(72, 16);
            this.deviceIdLbl.TabIndex = 30;
            this.deviceIdLbl.Text = "Device ID:";
            // 
            // deviceIdTB
            // 
            this.deviceIdTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceIdTB.Location = new System.Drawing.Point(84, 7);
            this.deviceIdTB.Name = "deviceIdTB";
            this.deviceIdTB.Size = new System.Drawing.Size(344, 20);
            this.deviceIdTB.TabIndex = 29;
            // 
            // statusLbl
            // 
            this.statusLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLbl.AutoSize = true;
            this.statusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLbl.ForeColor = System.Drawing.Color.Green;
            this.statusLbl.Location = new System.Drawing.Point(445, 95);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(32, 16);
            this.statusLbl.TabIndex = 33;
            this.statusLbl.Text = "Idle";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(388, 95);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 16);
            this.label7.TabIndex = 32;
            this.label7.Text = "Status:";
            // 
            // startDTP
            // 
            this.startDTP.CustomFormat = "MM/dd/yyyy";
            this.startDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDTP.Location = new System.Drawing.Point(84, 61);
            this.startDTP.Name = "startDTP";
            this.startDTP.ShowCheckBox = true;
            this.startDTP.Size = new System.Drawing.Size(120, 20);
            this.startDTP.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(3, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 16);
            this.label3.TabIndex = 35;
            this.label3.Text = "Start Date:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(213, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 16);
            this.label4.TabIndex = 37;
            this.label4.Text = "End Date:";
            // 
            // endDTP
            // 
            this.endDTP.Checked = false;
            this.endDTP.CustomFormat = "MM/dd/yyyy";
            this.endDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDTP.Location = new System.Drawing.Point(288, 61);
            this.endDTP.Name = "endDTP";
            this.endDTP.ShowCheckBox = true;
            this.endDTP.Size = new System.Drawing.Size(120, 20);
            this.endDTP.TabIndex = 36;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Navy;
            this.label5.Location = new System.Drawing.Point(3, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 16);
            this.label5.TabIndex = 38;
            this.label5.Text = "Status:";
            // 
            // statusCmbBx
            // 
            this.statusCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statusCmbBx.FormattingEnabled = true;
            this.statusCmbBx.Location = new System.Drawing.Point(84, 34);
            this.statusCmbBx.Name = "statusCmbBx";
            this.statusCmbBx.Size = new System.Drawing.Size(197, 21);
            this.statusCmbBx.TabIndex = 39;
            // 
            // testOutputRTB
            // 
            this.testOutputRTB.Location = new System.Drawing.Point(253, 301);
            this.testOutputRTB.Name = "testOutputRTB";
            this.testOutputRTB.Size = new System.Drawing.Size(260, 58);
            this.testOutputRTB.TabIndex = 40;
            this.testOutputRTB.Text = "";
            // 
            // testPercentEncodedTB
            // 
            this.testPercentEncodedTB.Location = new System.Drawing.Point(253, 365);
            this.testPercentEncodedTB.Name = "testPercentEncodedTB";
            this.testPercentEncodedTB.Size = new System.Drawing.Size(260, 20);
            this.testPercentEncodedTB.TabIndex = 17;
            // 
            // lookupResultLV
            // 
            this.lookupResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lookupResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descCol,
            this.valueCol});
            this.lookupResultLV.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lookupResultLV.GridLines = true;
            this.lookupResultLV.Location = new System.Drawing.Point(0, 0);
            this.lookupResultLV.Name = "lookupResultLV";
            this.lookupResultLV.Size = new System.Drawing.Size(508, 136);
            this.lookupResultLV.TabIndex = 25;
            this.lookupResultLV.UseCompatibleStateImageBehavior = false;
            this.lookupResultLV.View = System.Windows.Forms.View.Details;
            // 
            // descCol
            // 
            this.descCol.Text = "Description";
            this.descCol.Width = 208;
            // 
            // valueCol
            // 
            this.valueCol.Text = "Value";
            this.valueCol.Width = 296;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.lookupResultTP);
            this.tabControl1.Controls.Add(this.parseResultTP);
            this.tabControl1.Controls.Add(this.snomedTP);
            this.tabControl1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(2, 467);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(516, 165);
            this.tabControl1.TabIndex = 41;
            // 
            // lookupResultTP
            // 
            this.lookupResultTP.Controls.Add(this.lookupResultLV);
            this.lookupResultTP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lookupResultTP.Location = new System.Drawing.Point(4, 25);
            this.lookupResultTP.Name = "lookupResultTP";
            this.lookupResultTP.Padding = new System.Windows.Forms.Padding(3);
            this.lookupResultTP.Size = new System.Drawing.Size(508, 136);
            this.lookupResultTP.TabIndex = 0;
            this.lookupResultTP.Text = "Lookup Results";
            this.lookupResultTP.UseVisualStyleBackColor = true;
            // 
            // parseResultTP
            // 
            this.parseResultTP.Controls.Add(this.parsedResultLV);
            this.parseResultTP.Location = new System.Drawing.Point(4, 25);
            this.parseResultTP.Name = "parseResultTP";
            this.parseResultTP.Padding = new System.Windows.Forms.Padding(3);
            this.parseResultTP.Size = new System.Drawing.Size(508, 136);
            this.parseResultTP.TabIndex = 1;
            this.parseResultTP.Text = "Parse Result";
            this.parseResultTP.UseVisualStyleBackColor = true;
            // 
            // parsedResultLV
            // 
            this.parsedResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.parsedResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.parsedResultLV.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parsedResultLV.GridLines = true;
            this.parsedResultLV.Location = new System.Drawing.Point(0, 0);
            this.parsedResultLV.Name = "parsedResultLV";
            this.parsedResultLV.Size = new System.Drawing.Size(508, 136);
            this.parsedResultLV.TabIndex = 29;
            this.parsedResultLV.UseCompatibleStateImageBehavior = false;
            this.parsedResultLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Description";
            this.columnHeader1.Width = 208;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 296;
            // 
            // snomedTP
            // 
            this.snomedTP.Controls.Add(this.snomedResultLV);
            this.snomedTP.Location = new System.Drawing.Point(4, 25);
            this.snomedTP.Name = "snomedTP";
            this.snomedTP.Size = new System.Drawing.Size(508, 136);
            this.snomedTP.TabIndex = 2;
            this.snomedTP.Text = "SNOMED";
            this.snomedTP.UseVisualStyleBackColor = true;
            // 
            // snomedResultLV
            // 
            this.snomedResultLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.snomedResultLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.snomedResultLV.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.snomedResultLV.GridLines = true;
            this.snomedResultLV.Location = new System.Drawing.Point(0, 0);
            this.snomedResultLV.Name = "snomedResultsLV";
            this.snomedResultLV.Size = new System.Drawing.Size(508, 136);
            this.snomedResultLV.TabIndex = 30;
            this.snomedResultLV.UseCompatibleStateImageBehavior = false;
            this.snomedResultLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 208;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Value";
            this.columnHeader4.Width = 296;
            // 
            // implantableDevice_Add
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(515, 660);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.testPercentEncodedTB);
            this.Controls.Add(this.testOutputRTB);
            this.Controls.Add(this.statusCmbBx);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.endDTP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startDTP);
            this.Controls.Add(this.statusLbl);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.deviceIdSearchBtn);
            this.Controls.Add(this.deviceIdLbl);
            this.Controls.Add(this.deviceIdTB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.parseFieldsFromUdiBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.udiLbl);
            this.Controls.Add(this.udiRTB);
            this.Controls.Add(this.generateUdiFromFieldsBtn);
            this.Controls.Add(this.iaGs1Panel);
            this.Controls.Add(this.iaIccbbaPanel);
            this.Controls.Add(this.iaHibccPanel);
            this.Controls.Add(this.clearBtn);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.iaLbl);
            this.Controls.Add(this.iaCmbBx);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(531, 699);
            this.Name = "implantableDevice_Add";
            this.Text = "Implantable Device";
            this.iaGs1Panel.ResumeLayout(false);
            this.iaGs1Panel.PerformLayout();
            this.iaHibccPanel.ResumeLayout(false);
            this.iaHibccPanel.PerformLayout();
            this.iaIccbbaPanel.ResumeLayout(false);
            this.iaIccbbaPanel.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.lookupResultTP.ResumeLayout(false);
            this.parseResultTP.ResumeLayout(false);
            this.snomedTP.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox iaCmbBx;
        private System.Windows.Forms.Label iaLbl;
        private System.Windows.Forms.Panel iaGs1Panel;
        private System.Windows.Forms.TextBox iaGs1SerialNumberTB;
        private System.Windows.Forms.TextBox iaGs1LotNumberTB;
        private System.Windows.Forms.Label iaGs1SerialNumberLbl;
        private System.Windows.Forms.Label iaGs1LotNumberLbl;
        private System.Windows.Forms.Label iaGs1ExpirationDateLbl;
        private System.Windows.Forms.Label iaGs1ManufacturingDateLbl;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.DateTimePicker iaGs1ExpirationDTP;
        private System.Windows.Forms.DateTimePicker iaGs1ManufacturingDTP;

        private System.Windows.Forms.Panel iaHibccPanel;
        private System.Windows.Forms.CheckBox iaHibccExpirationHourSpecifiedCB;
        private System.Windows.Forms.CheckBox iaHibccExpirationDaySpecifiedCB;
        private System.Windows.Forms.DateTimePicker iaHibccExpirationDTP;
        private System.Windows.Forms.DateTimePicker iaHibccManufacturingDTP;
        private System.Windows.Forms.TextBox iaHibccSerialNumberTB;
        private System.Windows.Forms.TextBox iaHibccLotNumberTB;
        private System.Windows.Forms.Label iaHibccSerialNumberLbl;
        private System.Windows.Forms.Label iaHibccLotNumberLbl;
        private System.Windows.Forms.Label iaHibccExpirationDateLbl;
        private System.Windows.Forms.Label iaHibccManufacturingDateLbl;

        private System.Windows.Forms.Panel iaIccbbaPanel;
        private System.Windows.Forms.TextBox iaIccbbaDistinctIdentificationNumberTB;
        private System.Windows.Forms.Label iaIccbbaDistinctIdentificationNumberLbl;
        private System.Windows.Forms.CheckBox iaIccbbaBloodBagCB;
        private System.Windows.Forms.DateTimePicker iaIccbbaExpirationDTP;
        private System.Windows.Forms.DateTimePicker iaIccbbaManufacturingDTP;
        private System.Windows.Forms.TextBox iaIccbbaSerialNumberTB;
        private System.Windows.Forms.TextBox iaIccbbaMphoLotNumberTB;
        private System.Windows.Forms.Label iaIccbbaSerialNumberLbl;
        private System.Windows.Forms.Label iaIccbbaMphoLotNumberLbl;
        private System.Windows.Forms.Label iaIccbbaExpirationDateLbl;
        private System.Windows.Forms.Label iaIccbbaManufacturingDateLbl;
        private System.Windows.Forms.Button generateUdiFromFieldsBtn;
        private System.Windows.Forms.RichTextBox udiRTB;
        private System.Windows.Forms.Label udiLbl;
        private System.Windows.Forms.Button cancelBtn;
        private normeto.libs.NORMETOListView lookupResultLV;
        private System.Windows.Forms.Button parseFieldsFromUdiBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader descCol;
        private System.Windows.Forms.ColumnHeader valueCol;
        private System.Windows.Forms.Button deviceIdSearchBtn;
        private System.Windows.Forms.Label deviceIdLbl;
        private System.Windows.Forms.TextBox deviceIdTB;
        private System.Windows.Forms.Label statusLbl;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker startDTP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker endDTP;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox statusCmbBx;
        private System.Windows.Forms.RichTextBox testOutputRTB;
        private System.Windows.Forms.TextBox testPercentEncodedTB;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage lookupResultTP;
        private System.Windows.Forms.TabPage parseResultTP;
        private normeto.libs.NORMETOListView parsedResultLV;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TabPage snomedTP;
        private normeto.libs.NORMETOListView snomedResultLV;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
