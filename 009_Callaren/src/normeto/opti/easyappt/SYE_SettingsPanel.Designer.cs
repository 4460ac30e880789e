namespace normeto.opti.easyappt {
    partial class SYE_SettingsPanel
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOffice = new System.Windows.Forms.Button();
            this.buttonResetApptTypes = new System.Windows.Forms.Button();
            this.buttonRestProviders = new System.Windows.Forms.Button();
            this.buttonResetAppointments = new System.Windows.Forms.Button();
            this.buttonLocation = new System.Windows.Forms.Button();
            this.groupBoxSupport = new System.Windows.Forms.GroupBox();
            this.buttonCancelDebug = new System.Windows.Forms.Button();
            this.buttonDebug = new System.Windows.Forms.Button();
            this.buttonReEnable = new System.Windows.Forms.Button();
            this.buttonCancelDebugEmail = new System.Windows.Forms.Button();
            this.buttonDebugEmail = new System.Windows.Forms.Button();
            this.buttonRemoveOAuth2 = new System.Windows.Forms.Button();
            this.buttonRemoveTAB = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.buttonResetAll = new System.Windows.Forms.Button();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.textBoxEmailMessage = new System.Windows.Forms.TextBox();
            this.groupBoxEasyApptSettings = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageApptTpes = new System.Windows.Forms.TabPage();
            this.apptTypePanel = new SortablePanel();
            this.buttonApptTypeUpload = new System.Windows.Forms.Button();
            this.buttonApptTypeAll = new System.Windows.Forms.Button();
            this.buttonAptTypeClear = new System.Windows.Forms.Button();
            this.tabPageProviders = new System.Windows.Forms.TabPage();
            this.checkBoxOnlyAny = new System.Windows.Forms.CheckBox();
            this.buttonProviderUpload = new System.Windows.Forms.Button();
            this.buttonProviderAll = new System.Windows.Forms.Button();
            this.buttonProviderClear = new System.Windows.Forms.Button();
            this.panelProviders = new SortablePanel();
            this.tabPageLocations = new System.Windows.Forms.TabPage();
            this.buttonLatLng = new System.Windows.Forms.Button();
            this.buttonLocUpload = new System.Windows.Forms.Button();
            this.buttonLocAll = new System.Windows.Forms.Button();
            this.buttonLocClear = new System.Windows.Forms.Button();
            this.panelLocations = new SortablePanel();
            this.tabPageInsurances = new System.Windows.Forms.TabPage();
            this.checkBoxMedVisRequireV = new System.Windows.Forms.CheckBox();
            this.checkBoxMedVisSeperate = new System.Windows.Forms.CheckBox();
            this.panelInsurance = new SortablePanel();
            this.buttonInsUpload = new System.Windows.Forms.Button();
            this.buttonInsAll = new System.Windows.Forms.Button();
            this.buttonInsClear = new System.Windows.Forms.Button();
            this.tabPageSupport = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBoxWelcome = new System.Windows.Forms.TextBox();
            this.labelInitMsg = new System.Windows.Forms.Label();
            this.checkBoxPatAddr = new System.Windows.Forms.CheckBox();
            this.checkBoxReqAddr = new System.Windows.Forms.CheckBox();
            this.textBoxInitMessg = new System.Windows.Forms.TextBox();
            this.labelIniMsg = new System.Windows.Forms.Label();
            this.textBoxGglTag = new System.Windows.Forms.TextBox();
            this.labelGglTag = new System.Windows.Forms.Label();
            this.textBoxGglAnalytics = new System.Windows.Forms.TextBox();
            this.labelGglAnalytics = new System.Windows.Forms.Label();
            this.textBoxHavingTrouble = new System.Windows.Forms.TextBox();
            this.labelHelpText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.remindersComboBox = new System.Windows.Forms.ComboBox();
            this.labelMaxDays = new System.Windows.Forms.Label();
            this.textBoxMaxDays = new System.Windows.Forms.TextBox();
            this.textBoxDelay = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.labelMaxProviders = new System.Windows.Forms.Label();
            this.buttonSupportUploadSettings = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxOfficeCompName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxOfficeTimeout = new System.Windows.Forms.TextBox();
            this.buttonFixit = new System.Windows.Forms.Button();
            this.tabPageEmailMsg = new System.Windows.Forms.TabPage();
            this.buttonEmailCustom = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxEmailNotification = new System.Windows.Forms.TextBox();
            this.buttonToken = new System.Windows.Forms.Button();
            this.groupBoxEmail = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxEmailport = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxEmailserver = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxEmailpassword = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxEmailusername = new System.Windows.Forms.TextBox();
            this.checkBoxEmailDefault = new System.Windows.Forms.CheckBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonMessage = new System.Windows.Forms.Button();
            this.tabPageColors = new System.Windows.Forms.TabPage();
            this.panelColors = new System.Windows.Forms.Panel();
            this.buttonColorsUploads = new System.Windows.Forms.Button();
            this.labelColorCustom = new System.Windows.Forms.Label();
            this.labelColorDefault = new System.Windows.Forms.Label();
            this.labelColorName = new System.Windows.Forms.Label();
            this.linkLabelNone = new System.Windows.Forms.LinkLabel();
            this.linkLabelAll = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.enabledCheckTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonEnable = new System.Windows.Forms.Button();
            this.buttonDisable = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.colorDialog1 = new Opulos.Core.UI.AlphaColorDialog();
            this.groupBoxSupport.SuspendLayout();
            this.groupBoxEasyApptSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageApptTpes.SuspendLayout();
            this.tabPageProviders.SuspendLayout();
            this.tabPageLocations.SuspendLayout();
            this.tabPageInsurances.SuspendLayout();
            this.tabPageSupport.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPageEmailMsg.SuspendLayout();
            this.groupBoxEmail.SuspendLayout();
            this.tabPageColors.SuspendLayout();
            this.panelColors.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOffice
            // 
            this.buttonOffice.Location = new System.Drawing.Point(6, 107);
            this.buttonOffice.Name = "buttonOffice";
            this.buttonOffice.Size = new System.Drawing.Size(240, 23);
            this.buttonOffice.TabIndex = 2;
            this.buttonOffice.Text = "Reset Office";
            this.buttonOffice.UseVisualStyleBackColor = true;
            this.buttonOffice.Visible = false;
            this.buttonOffice.Click += new System.EventHandler(this.buttonOfficeReset_Click);
            // 
            // buttonResetApptTypes
            // 
            this.buttonResetApptTypes.Location = new System.Drawing.Point(6, 165);
            this.buttonResetApptTypes.Name = "buttonResetApptTypes";
            this.buttonResetApptTypes.Size = new System.Drawing.Size(240, 23);
            this.buttonResetApptTypes.TabIndex = 4;
            this.buttonResetApptTypes.Text = "Reset Appt Types";
            this.buttonResetApptTypes.UseVisualStyleBackColor = true;
            this.buttonResetApptTypes.Visible = false;
            this.buttonResetApptTypes.Click += new System.EventHandler(this.buttonResetApptTypes_Click);
            // 
            // buttonRestProviders
            // 
            this.buttonRestProviders.Location = new System.Drawing.Point(6, 194);
            this.buttonRestProviders.Name = "buttonRestProviders";
            this.buttonRestProviders.Size = new System.Drawing.Size(240, 23);
            this.buttonRestProviders.TabIndex = 5;
            this.buttonRestProviders.Text = "Reset Providers";
            this.buttonRestProviders.UseVisualStyleBackColor = true;
            this.buttonRestProviders.Visible = false;
            this.buttonRestProviders.Click += new System.EventHandler(this.buttonRestProviders_Click);
            // 
            // buttonResetAppointments
            // 
            this.buttonResetAppointments.Location = new System.Drawing.Point(6, 223);
            this.buttonResetAppointments.Name = "buttonResetAppointments";
            this.buttonResetAppointments.Size = new System.Drawing.Size(240, 23);
            this.buttonResetAppointments.TabIndex = 6;
            this.buttonResetAppointments.Text = "Reset Appointments";
            this.buttonResetAppointments.UseVisualStyleBackColor = true;
            this.buttonResetAppointments.Visible = false;
            this.buttonResetAppointments.Click += new System.EventHandler(this.buttonResetAppointments_Click);
            // 
            // buttonLocation
            // 
            this.buttonLocation.Location = new System.Drawing.Point(6, 136);
            this.buttonLocation.Name = "buttonLocation";
            this.buttonLocation.Size = new System.Drawing.Size(240, 23);
            this.buttonLocation.TabIndex = 3;
            this.buttonLocation.Text = "Reset Locations";
            this.buttonLocation.UseVisualStyleBackColor = true;
            this.buttonLocation.Visible = false;
            this.buttonLocation.Click += new System.EventHandler(this.buttonLocation_Click);
            // 
            // groupBoxSupport
            // 
            this.groupBoxSupport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSupport.Controls.Add(this.buttonCancelDebug);
            this.groupBoxSupport.Controls.Add(this.buttonDebug);
            this.groupBoxSupport.Controls.Add(this.buttonReEnable);
            this.groupBoxSupport.Controls.Add(this.buttonCancelDebugEmail);
            this.groupBoxSupport.Controls.Add(this.buttonDebugEmail);
            this.groupBoxSupport.Controls.Add(this.buttonRemoveOAuth2);
            this.groupBoxSupport.Controls.Add(this.buttonRemoveTAB);
            this.groupBoxSupport.Controls.Add(this.buttonConnect);
            this.groupBoxSupport.Controls.Add(this.buttonDisconnect);
            this.groupBoxSupport.Controls.Add(this.buttonResetAll);
            this.groupBoxSupport.Controls.Add(this.buttonDownload);
            this.groupBoxSupport.Controls.Add(this.buttonOffice);
            this.groupBoxSupport.Controls.Add(this.buttonLocation);
            this.groupBoxSupport.Controls.Add(this.buttonResetApptTypes);
            this.groupBoxSupport.Controls.Add(this.buttonResetAppointments);
            this.groupBoxSupport.Controls.Add(this.buttonRestProviders);
            this.groupBoxSupport.Enabled = false;
            this.groupBoxSupport.Location = new System.Drawing.Point(525, 4);
            this.groupBoxSupport.Name = "groupBoxSupport";
            this.groupBoxSupport.Size = new System.Drawing.Size(252, 577);
            this.groupBoxSupport.TabIndex = 104;
            this.groupBoxSupport.TabStop = false;
            this.groupBoxSupport.Text = "Support Functions";
            this.groupBoxSupport.Visible = false;
            // 
            // buttonCancelDebug
            // 
            this.buttonCancelDebug.Location = new System.Drawing.Point(147, 460);
            this.buttonCancelDebug.Name = "buttonCancelDebug";
            this.buttonCancelDebug.Size = new System.Drawing.Size(99, 23);
            this.buttonCancelDebug.TabIndex = 15;
            this.buttonCancelDebug.Text = "Cancel Debug";
            this.buttonCancelDebug.UseVisualStyleBackColor = true;
            this.buttonCancelDebug.Click += new System.EventHandler(this.buttonCancelDebug_Click);
            // 
            // buttonDebug
            // 
            this.buttonDebug.Location = new System.Drawing.Point(6, 460);
            this.buttonDebug.Name = "buttonDebug";
            this.buttonDebug.Size = new System.Drawing.Size(135, 23);
            this.buttonDebug.TabIndex = 14;
            this.buttonDebug.Text = "Debug 2 Log";
            this.buttonDebug.UseVisualStyleBackColor = true;
            this.buttonDebug.Click += new System.EventHandler(this.buttonDebug_Click);
            // 
            // buttonReEnable
            // 
            this.buttonReEnable.Location = new System.Drawing.Point(6, 397);
            this.buttonReEnable.Name = "buttonReEnable";
            this.buttonReEnable.Size = new System.Drawing.Size(240, 33);
            this.buttonReEnable.TabIndex = 13;
            this.buttonReEnable.Text = "Re-Enable after DB removed";
            this.buttonReEnable.UseVisualStyleBackColor = true;
            this.buttonReEnable.Click += new System.EventHandler(this.buttonReEnable_Click);
            // 
            // buttonCancelDebugEmail
            // 
            this.buttonCancelDebugEmail.Location = new System.Drawing.Point(147, 368);
            this.buttonCancelDebugEmail.Name = "buttonCancelDebugEmail";
            this.buttonCancelDebugEmail.Size = new System.Drawing.Size(99, 23);
            this.buttonCancelDebugEmail.TabIndex = 12;
            this.buttonCancelDebugEmail.Text = "Cancel Debug";
            this.buttonCancelDebugEmail.UseVisualStyleBackColor = true;
            this.buttonCancelDebugEmail.Click += new System.EventHandler(this.buttonCancelDebugEmail_Click);
            // 
            // buttonDebugEmail
            // 
            this.buttonDebugEmail.Location = new System.Drawing.Point(6, 368);
            this.buttonDebugEmail.Name = "buttonDebugEmail";
            this.buttonDebugEmail.Size = new System.Drawing.Size(135, 23);
            this.buttonDebugEmail.TabIndex = 11;
            this.buttonDebugEmail.Text = "Debug Email";
            this.buttonDebugEmail.UseVisualStyleBackColor = true;
            this.buttonDebugEmail.Click += new System.EventHandler(this.buttonDebugEmail_Click);
            // 
            // buttonRemoveOAuth2
            // 
            this.buttonRemoveOAuth2.Location = new System.Drawing.Point(6, 339);
            this.buttonRemoveOAuth2.Name = "buttonRemoveOAuth2";
            this.buttonRemoveOAuth2.Size = new System.Drawing.Size(240, 23);
            this.buttonRemoveOAuth2.TabIndex = 10;
            this.buttonRemoveOAuth2.Text = "Remove OAuth2 settings";
            this.buttonRemoveOAuth2.UseVisualStyleBackColor = true;
            this.buttonRemoveOAuth2.Click += new System.EventHandler(this.buttonRemoveOAuth2_Click);
            // 
            // buttonRemoveTAB
            // 
            this.buttonRemoveTAB.Location = new System.Drawing.Point(6, 310);
            this.buttonRemoveTAB.Name = "buttonRemoveTAB";
            this.buttonRemoveTAB.Size = new System.Drawing.Size(240, 23);
            this.buttonRemoveTAB.TabIndex = 9;
            this.buttonRemoveTAB.Text = "Remove TAB settings";
            this.buttonRemoveTAB.UseVisualStyleBackColor = true;
            this.buttonRemoveTAB.Click += new System.EventHandler(this.buttonRemoveTAB_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(147, 281);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(99, 23);
            this.buttonConnect.TabIndex = 8;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Visible = false;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonDisconnect
            // 
            this.buttonDisconnect.Location = new System.Drawing.Point(6, 281);
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Size = new System.Drawing.Size(135, 23);
            this.buttonDisconnect.TabIndex = 7;
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.UseVisualStyleBackColor = true;
            this.buttonDisconnect.Visible = false;
            this.buttonDisconnect.Click += new System.EventHandler(this.buttonDisconnect_Click);
            // 
            // buttonResetAll
            // 
            this.buttonResetAll.Location = new System.Drawing.Point(6, 25);
            this.buttonResetAll.Name = "buttonResetAll";
            this.buttonResetAll.Size = new System.Drawing.Size(200, 23);
            this.buttonResetAll.TabIndex = 1;
            this.buttonResetAll.Text = "Reset All";
            this.buttonResetAll.UseVisualStyleBackColor = true;
            this.buttonResetAll.Click += new System.EventHandler(this.buttonResetAll_Click);
            // 
            // buttonDownload
            // 
            this.buttonDownload.Location = new System.Drawing.Point(6, 78);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(240, 23);
            this.buttonDownload.TabIndex = 0;
            this.buttonDownload.Text = "Force Download Appts";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // textBoxEmailMessage
            // 
            this.textBoxEmailMessage.AcceptsTab = true;
            this.textBoxEmailMessage.AllowDrop = true;
            this.textBoxEmailMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEmailMessage.Location = new System.Drawing.Point(9, 313);
            this.textBoxEmailMessage.Multiline = true;
            this.textBoxEmailMessage.Name = "textBoxEmailMessage";
            this.textBoxEmailMessage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxEmailMessage.Size = new System.Drawing.Size(818, 167);
            this.textBoxEmailMessage.TabIndex = 105;
            // 
            // groupBoxEasyApptSettings
            // 
            this.groupBoxEasyApptSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEasyApptSettings.Controls.Add(this.tabControl1);
            this.groupBoxEasyApptSettings.Location = new System.Drawing.Point(15, 50);
            this.groupBoxEasyApptSettings.Name = "groupBoxEasyApptSettings";
            this.groupBoxEasyApptSettings.Size = new System.Drawing.Size(853, 576);
            this.groupBoxEasyApptSettings.TabIndex = 106;
            this.groupBoxEasyApptSettings.TabStop = false;
            this.groupBoxEasyApptSettings.Text = "Online Scheduling System Settings";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageApptTpes);
            this.tabControl1.Controls.Add(this.tabPageProviders);
            this.tabControl1.Controls.Add(this.tabPageLocations);
            this.tabControl1.Controls.Add(this.tabPageInsurances);
            this.tabControl1.Controls.Add(this.tabPageSupport);
            this.tabControl1.Controls.Add(this.tabPageEmailMsg);
            this.tabControl1.Controls.Add(this.tabPageColors);
            this.tabControl1.Location = new System.Drawing.Point(6, 26);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(841, 544);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageApptTpes
            // 
            this.tabPageApptTpes.Controls.Add(this.apptTypePanel);
            this.tabPageApptTpes.Controls.Add(this.buttonApptTypeUpload);
            this.tabPageApptTpes.Controls.Add(this.buttonApptTypeAll);
            this.tabPageApptTpes.Controls.Add(this.buttonAptTypeClear);
            this.tabPageApptTpes.Location = new System.Drawing.Point(4, 25);
            this.tabPageApptTpes.Name = "tabPageApptTpes";
            this.tabPageApptTpes.Size = new System.Drawing.Size(833, 515);
            this.tabPageApptTpes.TabIndex = 2;
            this.tabPageApptTpes.Text = "Appointment Types";
            this.tabPageApptTpes.UseVisualStyleBackColor = true;
            // 
            // apptTypePanel
            // 
            this.apptTypePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.apptTypePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.apptTypePanel.Location = new System.Drawing.Point(18, 32);
            this.apptTypePanel.Name = "apptTypePanel";
            this.apptTypePanel.Size = new System.Drawing.Size(802, 438);
            this.apptTypePanel.TabIndex = 4;
            // 
            // buttonApptTypeUpload
            // 
            this.buttonApptTypeUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApptTypeUpload.BackColor = System.Drawing.Color.Navy;
            this.buttonApptTypeUpload.ForeColor = System.Drawing.Color.White;
            this.buttonApptTypeUpload.Location = new System.Drawing.Point(601, 476);
            this.buttonApptTypeUpload.Name = "buttonApptTypeUpload";
            this.buttonApptTypeUpload.Size = new System.Drawing.Size(229, 23);
            this.buttonApptTypeUpload.TabIndex = 3;
            this.buttonApptTypeUpload.Text = "Upload Appt Types to Server";
            this.buttonApptTypeUpload.UseVisualStyleBackColor = false;
            this.buttonApptTypeUpload.Click += new System.EventHandler(this.buttonApptTypeUpload_Click);
            // 
            // buttonApptTypeAll
            // 
            this.buttonApptTypeAll.BackColor = System.Drawing.Color.Navy;
            this.buttonApptTypeAll.ForeColor = System.Drawing.Color.White;
            this.buttonApptTypeAll.Location = new System.Drawing.Point(179, 3);
            this.buttonApptTypeAll.Name = "buttonApptTypeAll";
            this.buttonApptTypeAll.Size = new System.Drawing.Size(116, 23);
            this.buttonApptTypeAll.TabIndex = 2;
            this.buttonApptTypeAll.Text = "Display All";
            this.buttonApptTypeAll.UseVisualStyleBackColor = false;
            this.buttonApptTypeAll.Click += new System.EventHandler(this.buttonApptTypeAll_Click);
            // 
            // buttonAptTypeClear
            // 
            this.buttonAptTypeClear.BackColor = System.Drawing.Color.Navy;
            this.buttonAptTypeClear.ForeColor = System.Drawing.Color.White;
            this.buttonAptTypeClear.Location = new System.Drawing.Point(43, 3);
            this.buttonAptTypeClear.Name = "buttonAptTypeClear";
            this.buttonAptTypeClear.Size = new System.Drawing.Size(130, 23);
            this.buttonAptTypeClear.TabIndex = 1;
            this.buttonAptTypeClear.Text = "Clear Displayed";
            this.buttonAptTypeClear.UseVisualStyleBackColor = false;
            this.buttonAptTypeClear.Click += new System.EventHandler(this.buttonAptTypeClear_Click);
            // 
            // tabPageProviders
            // 
            this.tabPageProviders.Controls.Add(this.checkBoxOnlyAny);
            this.tabPageProviders.Controls.Add(this.buttonProviderUpload);
            this.tabPageProviders.Controls.Add(this.buttonProviderAll);
            this.tabPageProviders.Controls.Add(this.buttonProviderClear);
            this.tabPageProviders.Controls.Add(this.panelProviders);
            this.tabPageProviders.Location = new System.Drawing.Point(4, 25);
            this.tabPageProviders.Name = "tabPageProviders";
            this.tabPageProviders.Size = new System.Drawing.Size(833, 515);
            this.tabPageProviders.TabIndex = 3;
            this.tabPageProviders.Text = "Providers";
            this.tabPageProviders.UseVisualStyleBackColor = true;
            // 
            // checkBoxOnlyAny
            // 
            this.checkBoxOnlyAny.AutoSize = true;
            this.checkBoxOnlyAny.Location = new System.Drawing.Point(326, 5);
            this.checkBoxOnlyAny.Name = "checkBoxOnlyAny";
            this.checkBoxOnlyAny.Size = new System.Drawing.Size(171, 20);
            this.checkBoxOnlyAny.TabIndex = 9;
            this.checkBoxOnlyAny.Text = "Only Show 'Any Provider'";
            this.checkBoxOnlyAny.UseVisualStyleBackColor = true;
            this.checkBoxOnlyAny.CheckedChanged += new System.EventHandler(this.checkBoxOnlyAny_CheckedChanged);
            // 
            // buttonProviderUpload
            // 
            this.buttonProviderUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonProviderUpload.BackColor = System.Drawing.Color.Navy;
            this.buttonProviderUpload.ForeColor = System.Drawing.Color.White;
            this.buttonProviderUpload.Location = new System.Drawing.Point(436, 487);
            this.buttonProviderUpload.Name = "buttonProviderUpload";
            this.buttonProviderUpload.Size = new System.Drawing.Size(229, 23);
            this.buttonProviderUpload.TabIndex = 7;
            this.buttonProviderUpload.Text = "Upload Provider Info to Server";
            this.buttonProviderUpload.UseVisualStyleBackColor = false;
            this.buttonProviderUpload.Click += new System.EventHandler(this.buttonProviderUpload_Click);
            // 
            // buttonProviderAll
            // 
            this.buttonProviderAll.BackColor = System.Drawing.Color.Navy;
            this.buttonProviderAll.ForeColor = System.Drawing.Color.White;
            this.buttonProviderAll.Location = new System.Drawing.Point(179, 3);
            this.buttonProviderAll.Name = "buttonProviderAll";
            this.buttonProviderAll.Size = new System.Drawing.Size(130, 23);
            this.buttonProviderAll.TabIndex = 6;
            this.buttonProviderAll.Text = "Display All";
            this.buttonProviderAll.UseVisualStyleBackColor = false;
            this.buttonProviderAll.Click += new System.EventHandler(this.buttonProviderAll_Click);
            // 
            // buttonProviderClear
            // 
            this.buttonProviderClear.BackColor = System.Drawing.Color.Navy;
            this.buttonProviderClear.ForeColor = System.Drawing.Color.White;
            this.buttonProviderClear.Location = new System.Drawing.Point(43, 3);
            this.buttonProviderClear.Name = "buttonProviderClear";
            this.buttonProviderClear.Size = new System.Drawing.Size(130, 23);
            this.buttonProviderClear.TabIndex = 5;
            this.buttonProviderClear.Text = "Clear Displayed";
            this.buttonProviderClear.UseVisualStyleBackColor = false;
            this.buttonProviderClear.Click += new System.EventHandler(this.buttonProviderClear_Click);
            // 
            // panelProviders
            // 
            this.panelProviders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProviders.AutoScroll = true;
            this.panelProviders.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelProviders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProviders.Location = new System.Drawing.Point(18, 32);
            this.panelProviders.Name = "panelProviders";
            this.panelProviders.Size = new System.Drawing.Size(804, 449);
            this.panelProviders.TabIndex = 8;
            // 
            // tabPageLocations
            // 
            this.tabPageLocations.Controls.Add(this.buttonLatLng);
            this.tabPageLocations.Controls.Add(this.buttonLocUpload);
            this.tabPageLocations.Controls.Add(this.buttonLocAll);
            this.tabPageLocations.Controls.Add(this.buttonLocClear);
            this.tabPageLocations.Controls.Add(this.panelLocations);
            this.tabPageLocations.Location = new System.Drawing.Point(4, 25);
            this.tabPageLocations.Name = "tabPageLocations";
            this.tabPageLocations.Size = new System.Drawing.Size(833, 515);
            this.tabPageLocations.TabIndex = 4;
            this.tabPageLocations.Text = "Locations";
            this.tabPageLocations.UseVisualStyleBackColor = true;
            // 
            // buttonLatLng
            // 
            this.buttonLatLng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLatLng.Location = new System.Drawing.Point(18, 487);
            this.buttonLatLng.Name = "buttonLatLng";
            this.buttonLatLng.Size = new System.Drawing.Size(127, 23);
            this.buttonLatLng.TabIndex = 13;
            this.buttonLatLng.Text = "Get Lat Lng";
            this.buttonLatLng.UseVisualStyleBackColor = true;
            this.buttonLatLng.Click += new System.EventHandler(this.buttonLatLng_Click);
            // 
            // buttonLocUpload
            // 
            this.buttonLocUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLocUpload.BackColor = System.Drawing.Color.Navy;
            this.buttonLocUpload.ForeColor = System.Drawing.Color.White;
            this.buttonLocUpload.Location = new System.Drawing.Point(436, 487);
            this.buttonLocUpload.Name = "buttonLocUpload";
            this.buttonLocUpload.Size = new System.Drawing.Size(229, 23);
            this.buttonLocUpload.TabIndex = 11;
            this.buttonLocUpload.Text = "Upload Locations to Server";
            this.buttonLocUpload.UseVisualStyleBackColor = false;
            this.buttonLocUpload.Click += new System.EventHandler(this.buttonLocUpload_Click);
            // 
            // buttonLocAll
            // 
            this.buttonLocAll.BackColor = System.Drawing.Color.Navy;
            this.buttonLocAll.ForeColor = System.Drawing.Color.White;
            this.buttonLocAll.Location = new System.Drawing.Point(179, 3);
            this.buttonLocAll.Name = "buttonLocAll";
            this.buttonLocAll.Size = new System.Drawing.Size(130, 23);
            this.buttonLocAll.TabIndex = 10;
            this.buttonLocAll.Text = "Display All";
            this.buttonLocAll.UseVisualStyleBackColor = false;
            this.buttonLocAll.Click += new System.EventHandler(this.buttonLocAll_Click);
            // 
            // buttonLocClear
            // 
            this.buttonLocClear.BackColor = System.Drawing.Color.Navy;
            this.buttonLocClear.ForeColor = System.Drawing.Color.White;
            this.buttonLocClear.Location = new System.Drawing.Point(43, 3);
            this.buttonLocClear.Name = "buttonLocClear";
            this.buttonLocClear.Size = new System.Drawing.Size(130, 23);
            this.buttonLocClear.TabIndex = 9;
            this.buttonLocClear.Text = "Clear Displayed";
            this.buttonLocClear.UseVisualStyleBackColor = false;
            this.buttonLocClear.Click += new System.EventHandler(this.buttonLocClear_Click);
            // 
            // panelLocations
            // 
            this.panelLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLocations.AutoScroll = true;
            this.panelLocations.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLocations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLocations.Location = new System.Drawing.Point(18, 32);
            this.panelLocations.Name = "panelLocations";
            this.panelLocations.Size = new System.Drawing.Size(797, 449);
            this.panelLocations.TabIndex = 12;
            // 
            // tabPageInsurances
            // 
            this.tabPageInsurances.Controls.Add(this.checkBoxMedVisRequireV);
            this.tabPageInsurances.Controls.Add(this.checkBoxMedVisSeperate);
            this.tabPageInsurances.Controls.Add(this.panelInsurance);
            this.tabPageInsurances.Controls.Add(this.buttonInsUpload);
            this.tabPageInsurances.Controls.Add(this.buttonInsAll);
            this.tabPageInsurances.Controls.Add(this.buttonInsClear);
            this.tabPageInsurances.Location = new System.Drawing.Point(4, 25);
            this.tabPageInsurances.Name = "tabPageInsurances";
            this.tabPageInsurances.Size = new System.Drawing.Size(833, 515);
            this.tabPageInsurances.TabIndex = 6;
            this.tabPageInsurances.Text = "Insurance";
            this.tabPageInsurances.UseVisualStyleBackColor = true;
            // 
            // checkBoxMedVisRequireV
            // 
            this.checkBoxMedVisRequireV.AutoSize = true;
            this.checkBoxMedVisRequireV.Enabled = false;
            this.checkBoxMedVisRequireV.Location = new System.Drawing.Point(558, 6);
            this.checkBoxMedVisRequireV.Name = "checkBoxMedVisRequireV";
            this.checkBoxMedVisRequireV.Size = new System.Drawing.Size(111, 20);
            this.checkBoxMedVisRequireV.TabIndex = 18;
            this.checkBoxMedVisRequireV.Text = "Require Vision";
            this.checkBoxMedVisRequireV.UseVisualStyleBackColor = true;
            this.checkBoxMedVisRequireV.CheckedChanged += new System.EventHandler(this.checkBoxMedVisRequireV_CheckedChanged);
            // 
            // checkBoxMedVisSeperate
            // 
            this.checkBoxMedVisSeperate.AutoSize = true;
            this.checkBoxMedVisSeperate.Location = new System.Drawing.Point(344, 6);
            this.checkBoxMedVisSeperate.Name = "checkBoxMedVisSeperate";
            this.checkBoxMedVisSeperate.Size = new System.Drawing.Size(193, 20);
            this.checkBoxMedVisSeperate.TabIndex = 17;
            this.checkBoxMedVisSeperate.Text = "Separate Medical and Vision";
            this.checkBoxMedVisSeperate.UseVisualStyleBackColor = true;
            this.checkBoxMedVisSeperate.CheckedChanged += new System.EventHandler(this.checkBoxMedVisSeperate_CheckedChanged);
            // 
            // panelInsurance
            // 
            this.panelInsurance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInsurance.AutoScroll = true;
            this.panelInsurance.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelInsurance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelInsurance.Location = new System.Drawing.Point(18, 32);
            this.panelInsurance.Name = "panelInsurance";
            this.panelInsurance.Size = new System.Drawing.Size(798, 449);
            this.panelInsurance.TabIndex = 16;
            this.panelInsurance.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelInsurance_Scroll);
            // 
            // buttonInsUpload
            // 
            this.buttonInsUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInsUpload.BackColor = System.Drawing.Color.Navy;
            this.buttonInsUpload.ForeColor = System.Drawing.Color.White;
            this.buttonInsUpload.Location = new System.Drawing.Point(436, 487);
            this.buttonInsUpload.Name = "buttonInsUpload";
            this.buttonInsUpload.Size = new System.Drawing.Size(229, 23);
            this.buttonInsUpload.TabIndex = 15;
            this.buttonInsUpload.Text = "Upload Insurance List to Server";
            this.buttonInsUpload.UseVisualStyleBackColor = false;
            this.buttonInsUpload.Click += new System.EventHandler(this.buttonInsUpload_Click);
            // 
            // buttonInsAll
            // 
            this.buttonInsAll.BackColor = System.Drawing.Color.Navy;
            this.buttonInsAll.ForeColor = System.Drawing.Color.White;
            this.buttonInsAll.Location = new System.Drawing.Point(179, 3);
            this.buttonInsAll.Name = "buttonInsAll";
            this.buttonInsAll.Size = new System.Drawing.Size(122, 23);
            this.buttonInsAll.TabIndex = 14;
            this.buttonInsAll.Text = "Display All";
            this.buttonInsAll.UseVisualStyleBackColor = false;
            this.buttonInsAll.Click += new System.EventHandler(this.buttonInsAll_Click);
            // 
            // buttonInsClear
            // 
            this.buttonInsClear.BackColor = System.Drawing.Color.Navy;
            this.buttonInsClear.ForeColor = System.Drawing.Color.White;
            this.buttonInsClear.Location = new System.Drawing.Point(43, 3);
            this.buttonInsClear.Name = "buttonInsClear";
            this.buttonInsClear.Size = new System.Drawing.Size(130, 23);
            this.buttonInsClear.TabIndex = 13;
            this.buttonInsClear.Text = "Clear Displayed";
            this.buttonInsClear.UseVisualStyleBackColor = false;
            this.buttonInsClear.Click += new System.EventHandler(this.buttonInsClear_Click);
            // 
            // tabPageSupport
            // 
            this.tabPageSupport.Controls.Add(this.panel2);
            this.tabPageSupport.Location = new System.Drawing.Point(4, 25);
            this.tabPageSupport.Name = "tabPageSupport";
            this.tabPageSupport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSupport.Size = new System.Drawing.Size(833, 515);
            this.tabPageSupport.TabIndex = 1;
            this.tabPageSupport.Text = "Office";
            this.tabPageSupport.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.textBoxWelcome);
            this.panel2.Controls.Add(this.labelInitMsg);
            this.panel2.Controls.Add(this.checkBoxPatAddr);
            this.panel2.Controls.Add(this.checkBoxReqAddr);
            this.panel2.Controls.Add(this.textBoxInitMessg);
            this.panel2.Controls.Add(this.labelIniMsg);
            this.panel2.Controls.Add(this.textBoxGglTag);
            this.panel2.Controls.Add(this.labelGglTag);
            this.panel2.Controls.Add(this.textBoxGglAnalytics);
            this.panel2.Controls.Add(this.labelGglAnalytics);
            this.panel2.Controls.Add(this.textBoxHavingTrouble);
            this.panel2.Controls.Add(this.labelHelpText);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.remindersComboBox);
            this.panel2.Controls.Add(this.labelMaxDays);
            this.panel2.Controls.Add(this.textBoxMaxDays);
            this.panel2.Controls.Add(this.textBoxDelay);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.labelMaxProviders);
            this.panel2.Controls.Add(this.buttonSupportUploadSettings);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.textBoxOfficeCompName);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.textBoxOfficeTimeout);
            this.panel2.Controls.Add(this.buttonFixit);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(827, 509);
            this.panel2.TabIndex = 0;
            // 
            // textBoxWelcome
            // 
            this.textBoxWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWelcome.Location = new System.Drawing.Point(85, 163);
            this.textBoxWelcome.Multiline = true;
            this.textBoxWelcome.Name = "textBoxWelcome";
            this.textBoxWelcome.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxWelcome.Size = new System.Drawing.Size(722, 70);
            this.textBoxWelcome.TabIndex = 137;
            this.textBoxWelcome.Visible = false;
            // 
            // labelInitMsg
            // 
            this.labelInitMsg.AutoSize = true;
            this.labelInitMsg.Location = new System.Drawing.Point(6, 166);
            this.labelInitMsg.Name = "labelInitMsg";
            this.labelInitMsg.Size = new System.Drawing.Size(63, 16);
            this.labelInitMsg.TabIndex = 138;
            this.labelInitMsg.Text = "Welcome";
            this.labelInitMsg.Visible = false;
            // 
            // checkBoxPatAddr
            // 
            this.checkBoxPatAddr.AutoSize = true;
            this.checkBoxPatAddr.Location = new System.Drawing.Point(14, 421);
            this.checkBoxPatAddr.Name = "checkBoxPatAddr";
            this.checkBoxPatAddr.Size = new System.Drawing.Size(213, 20);
            this.checkBoxPatAddr.TabIndex = 136;
            this.checkBoxPatAddr.Text = "Ask for Patient Address on SYE";
            this.checkBoxPatAddr.UseVisualStyleBackColor = true;
            // 
            // checkBoxReqAddr
            // 
            this.checkBoxReqAddr.AutoSize = true;
            this.checkBoxReqAddr.Location = new System.Drawing.Point(14, 447);
            this.checkBoxReqAddr.Name = "checkBoxReqAddr";
            this.checkBoxReqAddr.Size = new System.Drawing.Size(216, 20);
            this.checkBoxReqAddr.TabIndex = 135;
            this.checkBoxReqAddr.Text = "Require Patient Address on SYE";
            this.checkBoxReqAddr.UseVisualStyleBackColor = true;
            this.checkBoxReqAddr.CheckedChanged += new System.EventHandler(this.checkBoxReqAddr_CheckedChanged);
            // 
            // textBoxInitMessg
            // 
            this.textBoxInitMessg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInitMessg.Location = new System.Drawing.Point(85, 239);
            this.textBoxInitMessg.Multiline = true;
            this.textBoxInitMessg.Name = "textBoxInitMessg";
            this.textBoxInitMessg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxInitMessg.Size = new System.Drawing.Size(722, 70);
            this.textBoxInitMessg.TabIndex = 133;
            this.textBoxInitMessg.Text = "Thank you for scheduling appointments online.";
            this.textBoxInitMessg.Visible = false;
            // 
            // labelIniMsg
            // 
            this.labelIniMsg.AutoSize = true;
            this.labelIniMsg.Location = new System.Drawing.Point(6, 242);
            this.labelIniMsg.Name = "labelIniMsg";
            this.labelIniMsg.Size = new System.Drawing.Size(41, 16);
            this.labelIniMsg.TabIndex = 134;
            this.labelIniMsg.Text = "Email";
            this.labelIniMsg.Visible = false;
            // 
            // textBoxGglTag
            // 
            this.textBoxGglTag.Location = new System.Drawing.Point(378, 126);
            this.textBoxGglTag.Name = "textBoxGglTag";
            this.textBoxGglTag.Size = new System.Drawing.Size(119, 22);
            this.textBoxGglTag.TabIndex = 131;
            // 
            // labelGglTag
            // 
            this.labelGglTag.AutoSize = true;
            this.labelGglTag.Location = new System.Drawing.Point(283, 126);
            this.labelGglTag.Name = "labelGglTag";
            this.labelGglTag.Size = new System.Drawing.Size(73, 16);
            this.labelGglTag.TabIndex = 132;
            this.labelGglTag.Text = "Google Tag";
            // 
            // textBoxGglAnalytics
            // 
            this.textBoxGglAnalytics.Location = new System.Drawing.Point(378, 98);
            this.textBoxGglAnalytics.Name = "textBoxGglAnalytics";
            this.textBoxGglAnalytics.Size = new System.Drawing.Size(119, 22);
            this.textBoxGglAnalytics.TabIndex = 129;
            // 
            // labelGglAnalytics
            // 
            this.labelGglAnalytics.AutoSize = true;
            this.labelGglAnalytics.Location = new System.Drawing.Point(250, 101);
            this.labelGglAnalytics.Name = "labelGglAnalytics";
            this.labelGglAnalytics.Size = new System.Drawing.Size(106, 16);
            this.labelGglAnalytics.TabIndex = 130;
            this.labelGglAnalytics.Text = "Google Analytics";
            // 
            // textBoxHavingTrouble
            // 
            this.textBoxHavingTrouble.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHavingTrouble.Location = new System.Drawing.Point(85, 315);
            this.textBoxHavingTrouble.Multiline = true;
            this.textBoxHavingTrouble.Name = "textBoxHavingTrouble";
            this.textBoxHavingTrouble.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxHavingTrouble.Size = new System.Drawing.Size(722, 70);
            this.textBoxHavingTrouble.TabIndex = 8;
            this.textBoxHavingTrouble.Text = "If you have an eye injury, sudden onset of flashes or floaters or sudden loss of vision, please call the office if you do not see an appointment available within 24 hours.";
            // 
            // labelHelpText
            // 
            this.labelHelpText.AutoSize = true;
            this.labelHelpText.Location = new System.Drawing.Point(6, 318);
            this.labelHelpText.Name = "labelHelpText";
            this.labelHelpText.Size = new System.Drawing.Size(62, 16);
            this.labelHelpText.TabIndex = 128;
            this.labelHelpText.Text = "Help Text";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 394);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 127;
            this.label1.Text = "Notification";
            // 
            // remindersComboBox
            // 
            this.remindersComboBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.remindersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.remindersComboBox.FormattingEnabled = true;
            this.remindersComboBox.Items.AddRange(new object[] {
            "Notify & Display Number of Appointment Changes Only",
            "Notify & Display Details of Appointments",
            "Do Not Notify"});
            this.remindersComboBox.Location = new System.Drawing.Point(149, 391);
            this.remindersComboBox.Name = "remindersComboBox";
            this.remindersComboBox.Size = new System.Drawing.Size(532, 24);
            this.remindersComboBox.TabIndex = 9;
            this.remindersComboBox.SelectedIndexChanged += new System.EventHandler(this.remindersComboBox_SelectedIndexChanged);
            // 
            // labelMaxDays
            // 
            this.labelMaxDays.AutoSize = true;
            this.labelMaxDays.Location = new System.Drawing.Point(23, 101);
            this.labelMaxDays.Name = "labelMaxDays";
            this.labelMaxDays.Size = new System.Drawing.Size(115, 16);
            this.labelMaxDays.TabIndex = 125;
            this.labelMaxDays.Text = "Furthest Out Days";
            // 
            // textBoxMaxDays
            // 
            this.textBoxMaxDays.Location = new System.Drawing.Point(166, 98);
            this.textBoxMaxDays.Name = "textBoxMaxDays";
            this.textBoxMaxDays.Size = new System.Drawing.Size(58, 22);
            this.textBoxMaxDays.TabIndex = 2;
            // 
            // textBoxDelay
            // 
            this.textBoxDelay.Enabled = false;
            this.textBoxDelay.Location = new System.Drawing.Point(166, 126);
            this.textBoxDelay.Name = "textBoxDelay";
            this.textBoxDelay.Size = new System.Drawing.Size(58, 22);
            this.textBoxDelay.TabIndex = 4;
            this.textBoxDelay.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 129);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(124, 16);
            this.label8.TabIndex = 122;
            this.label8.Text = "Seconds To Refresh";
            this.label8.Visible = false;
            // 
            // labelMaxProviders
            // 
            this.labelMaxProviders.AutoSize = true;
            this.labelMaxProviders.Location = new System.Drawing.Point(378, 48);
            this.labelMaxProviders.Name = "labelMaxProviders";
            this.labelMaxProviders.Size = new System.Drawing.Size(12, 16);
            this.labelMaxProviders.TabIndex = 120;
            this.labelMaxProviders.Text = "-";
            // 
            // buttonSupportUploadSettings
            // 
            this.buttonSupportUploadSettings.BackColor = System.Drawing.Color.Navy;
            this.buttonSupportUploadSettings.ForeColor = System.Drawing.Color.White;
            this.buttonSupportUploadSettings.Location = new System.Drawing.Point(124, 473);
            this.buttonSupportUploadSettings.Name = "buttonSupportUploadSettings";
            this.buttonSupportUploadSettings.Size = new System.Drawing.Size(350, 33);
            this.buttonSupportUploadSettings.TabIndex = 10;
            this.buttonSupportUploadSettings.Text = "Upload Settings to Online Scheduling Server";
            this.buttonSupportUploadSettings.UseVisualStyleBackColor = false;
            this.buttonSupportUploadSettings.Click += new System.EventHandler(this.buttonSupportUploadSettings_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(255, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 16);
            this.label4.TabIndex = 114;
            this.label4.Text = "Company Name";
            // 
            // textBoxOfficeCompName
            // 
            this.textBoxOfficeCompName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOfficeCompName.Location = new System.Drawing.Point(378, 70);
            this.textBoxOfficeCompName.Name = "textBoxOfficeCompName";
            this.textBoxOfficeCompName.Size = new System.Drawing.Size(434, 22);
            this.textBoxOfficeCompName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(266, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 16);
            this.label3.TabIndex = 111;
            this.label3.Text = "Max Providers";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 16);
            this.label2.TabIndex = 110;
            this.label2.Text = "Closest Appt Slot";
            // 
            // textBoxOfficeTimeout
            // 
            this.textBoxOfficeTimeout.Location = new System.Drawing.Point(166, 70);
            this.textBoxOfficeTimeout.Name = "textBoxOfficeTimeout";
            this.textBoxOfficeTimeout.Size = new System.Drawing.Size(58, 22);
            this.textBoxOfficeTimeout.TabIndex = 1;
            // 
            // buttonFixit
            // 
            this.buttonFixit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonFixit.BackColor = System.Drawing.Color.Navy;
            this.buttonFixit.ForeColor = System.Drawing.Color.White;
            this.buttonFixit.Location = new System.Drawing.Point(15, 22);
            this.buttonFixit.Name = "buttonFixit";
            this.buttonFixit.Size = new System.Drawing.Size(200, 23);
            this.buttonFixit.TabIndex = 0;
            this.buttonFixit.Text = "Fix Mistakes";
            this.buttonFixit.UseVisualStyleBackColor = false;
            this.buttonFixit.Visible = false;
            this.buttonFixit.Click += new System.EventHandler(this.buttonFixit_Click);
            // 
            // tabPageEmailMsg
            // 
            this.tabPageEmailMsg.Controls.Add(this.buttonEmailCustom);
            this.tabPageEmailMsg.Controls.Add(this.label5);
            this.tabPageEmailMsg.Controls.Add(this.textBoxEmailNotification);
            this.tabPageEmailMsg.Controls.Add(this.buttonToken);
            this.tabPageEmailMsg.Controls.Add(this.groupBoxEmail);
            this.tabPageEmailMsg.Controls.Add(this.checkBoxEmailDefault);
            this.tabPageEmailMsg.Controls.Add(this.labelMessage);
            this.tabPageEmailMsg.Controls.Add(this.buttonMessage);
            this.tabPageEmailMsg.Controls.Add(this.textBoxEmailMessage);
            this.tabPageEmailMsg.Location = new System.Drawing.Point(4, 25);
            this.tabPageEmailMsg.Name = "tabPageEmailMsg";
            this.tabPageEmailMsg.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEmailMsg.Size = new System.Drawing.Size(833, 515);
            this.tabPageEmailMsg.TabIndex = 0;
            this.tabPageEmailMsg.Text = "Email";
            this.tabPageEmailMsg.UseVisualStyleBackColor = true;
            // 
            // buttonEmailCustom
            // 
            this.buttonEmailCustom.BackColor = System.Drawing.Color.Navy;
            this.buttonEmailCustom.ForeColor = System.Drawing.Color.White;
            this.buttonEmailCustom.Location = new System.Drawing.Point(381, 182);
            this.buttonEmailCustom.Name = "buttonEmailCustom";
            this.buttonEmailCustom.Size = new System.Drawing.Size(199, 33);
            this.buttonEmailCustom.TabIndex = 110;
            this.buttonEmailCustom.Text = "Update Settings";
            this.buttonEmailCustom.UseVisualStyleBackColor = false;
            this.buttonEmailCustom.Click += new System.EventHandler(this.buttonEmailCustom_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(182, 16);
            this.label5.TabIndex = 118;
            this.label5.Text = "Send new appt notifications to";
            // 
            // textBoxEmailNotification
            // 
            this.textBoxEmailNotification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEmailNotification.Location = new System.Drawing.Point(245, 18);
            this.textBoxEmailNotification.Name = "textBoxEmailNotification";
            this.textBoxEmailNotification.Size = new System.Drawing.Size(293, 22);
            this.textBoxEmailNotification.TabIndex = 117;
            // 
            // buttonToken
            // 
            this.buttonToken.BackColor = System.Drawing.Color.Navy;
            this.buttonToken.ForeColor = System.Drawing.Color.White;
            this.buttonToken.Location = new System.Drawing.Point(526, 266);
            this.buttonToken.Name = "buttonToken";
            this.buttonToken.Size = new System.Drawing.Size(136, 26);
            this.buttonToken.TabIndex = 110;
            this.buttonToken.Text = "Download Token";
            this.buttonToken.UseVisualStyleBackColor = false;
            this.buttonToken.Click += new System.EventHandler(this.buttonToken_Click);
            // 
            // groupBoxEmail
            // 
            this.groupBoxEmail.Controls.Add(this.label12);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailport);
            this.groupBoxEmail.Controls.Add(this.label11);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailserver);
            this.groupBoxEmail.Controls.Add(this.label10);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailpassword);
            this.groupBoxEmail.Controls.Add(this.label7);
            this.groupBoxEmail.Controls.Add(this.textBoxEmailusername);
            this.groupBoxEmail.Location = new System.Drawing.Point(39, 78);
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Size = new System.Drawing.Size(629, 98);
            this.groupBoxEmail.TabIndex = 109;
            this.groupBoxEmail.TabStop = false;
            this.groupBoxEmail.Text = "Custom Email settings";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(338, 60);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 16);
            this.label12.TabIndex = 9;
            this.label12.Text = "Port";
            // 
            // textBoxEmailport
            // 
            this.textBoxEmailport.Location = new System.Drawing.Point(383, 57);
            this.textBoxEmailport.Name = "textBoxEmailport";
            this.textBoxEmailport.Size = new System.Drawing.Size(199, 22);
            this.textBoxEmailport.TabIndex = 8;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(326, 28);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 16);
            this.label11.TabIndex = 7;
            this.label11.Text = "SMTP";
            // 
            // textBoxEmailserver
            // 
            this.textBoxEmailserver.Location = new System.Drawing.Point(383, 25);
            this.textBoxEmailserver.Name = "textBoxEmailserver";
            this.textBoxEmailserver.Size = new System.Drawing.Size(199, 22);
            this.textBoxEmailserver.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 16);
            this.label10.TabIndex = 5;
            this.label10.Text = "Password";
            // 
            // textBoxEmailpassword
            // 
            this.textBoxEmailpassword.Location = new System.Drawing.Point(93, 57);
            this.textBoxEmailpassword.Name = "textBoxEmailpassword";
            this.textBoxEmailpassword.PasswordChar = '*';
            this.textBoxEmailpassword.Size = new System.Drawing.Size(199, 22);
            this.textBoxEmailpassword.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 28);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 16);
            this.label7.TabIndex = 1;
            this.label7.Text = "Email";
            // 
            // textBoxEmailusername
            // 
            this.textBoxEmailusername.Location = new System.Drawing.Point(93, 25);
            this.textBoxEmailusername.Name = "textBoxEmailusername";
            this.textBoxEmailusername.Size = new System.Drawing.Size(199, 22);
            this.textBoxEmailusername.TabIndex = 0;
            // 
            // checkBoxEmailDefault
            // 
            this.checkBoxEmailDefault.AutoSize = true;
            this.checkBoxEmailDefault.Location = new System.Drawing.Point(16, 49);
            this.checkBoxEmailDefault.Name = "checkBoxEmailDefault";
            this.checkBoxEmailDefault.Size = new System.Drawing.Size(284, 20);
            this.checkBoxEmailDefault.TabIndex = 108;
            this.checkBoxEmailDefault.Text = "Use Admin->Email->Non-Direct to send from";
            this.checkBoxEmailDefault.UseVisualStyleBackColor = true;
            this.checkBoxEmailDefault.CheckedChanged += new System.EventHandler(this.checkBoxEmailDefault_CheckedChanged);
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(5, 280);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(258, 16);
            this.labelMessage.TabIndex = 106;
            this.labelMessage.Text = "Custom Email Message (may be left blank)";
            // 
            // buttonMessage
            // 
            this.buttonMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMessage.BackColor = System.Drawing.Color.Navy;
            this.buttonMessage.ForeColor = System.Drawing.Color.White;
            this.buttonMessage.Location = new System.Drawing.Point(526, 483);
            this.buttonMessage.Name = "buttonMessage";
            this.buttonMessage.Size = new System.Drawing.Size(136, 26);
            this.buttonMessage.TabIndex = 107;
            this.buttonMessage.Text = "Save Message";
            this.buttonMessage.UseVisualStyleBackColor = false;
            this.buttonMessage.Click += new System.EventHandler(this.buttonMessage_Click);
            // 
            // tabPageColors
            // 
            this.tabPageColors.Controls.Add(this.panelColors);
            this.tabPageColors.Location = new System.Drawing.Point(4, 25);
            this.tabPageColors.Name = "tabPageColors";
            this.tabPageColors.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageColors.Size = new System.Drawing.Size(833, 515);
            this.tabPageColors.TabIndex = 7;
            this.tabPageColors.Text = "Colors";
            this.tabPageColors.UseVisualStyleBackColor = true;
            // 
            // panelColors
            // 
            this.panelColors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelColors.AutoScroll = true;
            this.panelColors.Controls.Add(this.buttonColorsUploads);
            this.panelColors.Controls.Add(this.labelColorCustom);
            this.panelColors.Controls.Add(this.labelColorDefault);
            this.panelColors.Controls.Add(this.labelColorName);
            this.panelColors.Controls.Add(this.linkLabelNone);
            this.panelColors.Controls.Add(this.linkLabelAll);
            this.panelColors.Location = new System.Drawing.Point(-4, 3);
            this.panelColors.Name = "panelColors";
            this.panelColors.Size = new System.Drawing.Size(834, 504);
            this.panelColors.TabIndex = 0;
            this.panelColors.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColors_Paint);
            // 
            // buttonColorsUploads
            // 
            this.buttonColorsUploads.BackColor = System.Drawing.Color.Navy;
            this.buttonColorsUploads.ForeColor = System.Drawing.Color.White;
            this.buttonColorsUploads.Location = new System.Drawing.Point(124, 12);
            this.buttonColorsUploads.Name = "buttonColorsUploads";
            this.buttonColorsUploads.Size = new System.Drawing.Size(367, 33);
            this.buttonColorsUploads.TabIndex = 111;
            this.buttonColorsUploads.Text = "Save then Upload Selected Custom Colors";
            this.buttonColorsUploads.UseVisualStyleBackColor = false;
            this.buttonColorsUploads.Click += new System.EventHandler(this.buttonColorsUploads_Click);
            // 
            // labelColorCustom
            // 
            this.labelColorCustom.AutoSize = true;
            this.labelColorCustom.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelColorCustom.ForeColor = System.Drawing.Color.Black;
            this.labelColorCustom.Location = new System.Drawing.Point(504, 58);
            this.labelColorCustom.Name = "labelColorCustom";
            this.labelColorCustom.Size = new System.Drawing.Size(67, 16);
            this.labelColorCustom.TabIndex = 5;
            this.labelColorCustom.Text = "New Color";
            // 
            // labelColorDefault
            // 
            this.labelColorDefault.AutoSize = true;
            this.labelColorDefault.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelColorDefault.ForeColor = System.Drawing.Color.Black;
            this.labelColorDefault.Location = new System.Drawing.Point(431, 58);
            this.labelColorDefault.Name = "labelColorDefault";
            this.labelColorDefault.Size = new System.Drawing.Size(50, 16);
            this.labelColorDefault.TabIndex = 4;
            this.labelColorDefault.Text = "Current";
            // 
            // labelColorName
            // 
            this.labelColorName.AutoSize = true;
            this.labelColorName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelColorName.ForeColor = System.Drawing.Color.Black;
            this.labelColorName.Location = new System.Drawing.Point(82, 58);
            this.labelColorName.Name = "labelColorName";
            this.labelColorName.Size = new System.Drawing.Size(85, 16);
            this.labelColorName.TabIndex = 3;
            this.labelColorName.Text = "Website area";
            // 
            // linkLabelNone
            // 
            this.linkLabelNone.AutoSize = true;
            this.linkLabelNone.Location = new System.Drawing.Point(57, 12);
            this.linkLabelNone.Name = "linkLabelNone";
            this.linkLabelNone.Size = new System.Drawing.Size(38, 16);
            this.linkLabelNone.TabIndex = 2;
            this.linkLabelNone.TabStop = true;
            this.linkLabelNone.Text = "None";
            this.linkLabelNone.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelNone_LinkClicked);
            // 
            // linkLabelAll
            // 
            this.linkLabelAll.AutoSize = true;
            this.linkLabelAll.Location = new System.Drawing.Point(21, 12);
            this.linkLabelAll.Name = "linkLabelAll";
            this.linkLabelAll.Size = new System.Drawing.Size(23, 16);
            this.linkLabelAll.TabIndex = 1;
            this.linkLabelAll.TabStop = true;
            this.linkLabelAll.Text = "All";
            this.linkLabelAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAll_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(591, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 54);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDoubleClick);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(3, 47);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(865, 28);
            this.progressBar1.TabIndex = 110;
            this.progressBar1.Visible = false;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.BackColor = System.Drawing.Color.Transparent;
            this.progressLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.progressLabel.Location = new System.Drawing.Point(78, 52);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(106, 16);
            this.progressLabel.TabIndex = 111;
            this.progressLabel.Text = "Making Progress";
            this.progressLabel.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(190, 4);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(0, 16);
            this.linkLabel1.TabIndex = 112;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // enabledCheckTimer
            // 
            this.enabledCheckTimer.Interval = 1500;
            this.enabledCheckTimer.Tick += new System.EventHandler(this.enabledCheckTimer_Tick);
            // 
            // buttonEnable
            // 
            this.buttonEnable.ForeColor = System.Drawing.Color.Green;
            this.buttonEnable.Location = new System.Drawing.Point(18, 4);
            this.buttonEnable.Name = "buttonEnable";
            this.buttonEnable.Size = new System.Drawing.Size(80, 40);
            this.buttonEnable.TabIndex = 1;
            this.buttonEnable.Text = "Enable Sync";
            this.buttonEnable.UseVisualStyleBackColor = true;
            this.buttonEnable.Click += new System.EventHandler(this.buttonEnable_Click);
            // 
            // buttonDisable
            // 
            this.buttonDisable.ForeColor = System.Drawing.Color.Red;
            this.buttonDisable.Location = new System.Drawing.Point(104, 4);
            this.buttonDisable.Name = "buttonDisable";
            this.buttonDisable.Size = new System.Drawing.Size(80, 40);
            this.buttonDisable.TabIndex = 2;
            this.buttonDisable.Text = "DISABLE Sync";
            this.buttonDisable.UseVisualStyleBackColor = true;
            this.buttonDisable.Click += new System.EventHandler(this.buttonDisable_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.ForeColor = System.Drawing.Color.White;
            this.labelStatus.Location = new System.Drawing.Point(190, 25);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(672, 19);
            this.labelStatus.TabIndex = 115;
            this.labelStatus.Text = "Status goes here";
            this.labelStatus.DoubleClick += new System.EventHandler(this.labelStatus_DoubleClick);
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.Color = System.Drawing.Color.Black;
            this.colorDialog1.FullOpen = true;
            // 
            // SYE_SettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxSupport);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonDisable);
            this.Controls.Add(this.buttonEnable);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBoxEasyApptSettings);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "SYE_SettingsPanel";
            this.Size = new System.Drawing.Size(871, 646);
            this.Load += new System.EventHandler(this.SettingsPanel_Load);
            this.groupBoxSupport.ResumeLayout(false);
            this.groupBoxEasyApptSettings.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageApptTpes.ResumeLayout(false);
            this.tabPageProviders.ResumeLayout(false);
            this.tabPageProviders.PerformLayout();
            this.tabPageLocations.ResumeLayout(false);
            this.tabPageInsurances.ResumeLayout(false);
            this.tabPageInsurances.PerformLayout();
            this.tabPageSupport.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPageEmailMsg.ResumeLayout(false);
            this.tabPageEmailMsg.PerformLayout();
            this.groupBoxEmail.ResumeLayout(false);
            this.groupBoxEmail.PerformLayout();
            this.tabPageColors.ResumeLayout(false);
            this.panelColors.ResumeLayout(false);
            this.panelColors.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOffice;
        private System.Windows.Forms.Button buttonResetApptTypes;
        private System.Windows.Forms.Button buttonRestProviders;
        private System.Windows.Forms.Button buttonResetAppointments;
        private System.Windows.Forms.Button buttonLocation;
        private System.Windows.Forms.GroupBox groupBoxSupport;
        private System.Windows.Forms.TextBox textBoxEmailMessage;
        private System.Windows.Forms.GroupBox groupBoxEasyApptSettings;
        private System.Windows.Forms.Button buttonMessage;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.Button buttonFixit;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Button buttonResetAll;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonDisconnect;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageEmailMsg;
        private System.Windows.Forms.TabPage tabPageSupport;
        private System.Windows.Forms.TabPage tabPageApptTpes;
        private System.Windows.Forms.Button buttonApptTypeUpload;
        private System.Windows.Forms.Button buttonApptTypeAll;
        private System.Windows.Forms.Button buttonAptTypeClear;
        private SortablePanel apptTypePanel;
        private System.Windows.Forms.TabPage tabPageProviders;
        private SortablePanel panelProviders;
        private System.Windows.Forms.Button buttonProviderUpload;
        private System.Windows.Forms.Button buttonProviderAll;
        private System.Windows.Forms.Button buttonProviderClear;
        private System.Windows.Forms.TabPage tabPageLocations;
        private SortablePanel panelLocations;
        private System.Windows.Forms.Button buttonLocUpload;
        private System.Windows.Forms.Button buttonLocAll;
        private System.Windows.Forms.Button buttonLocClear;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxOfficeTimeout;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxOfficeCompName;
        private System.Windows.Forms.Button buttonSupportUploadSettings;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label labelMaxProviders;
        private System.Windows.Forms.TextBox textBoxDelay;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonRemoveTAB;
        private System.Windows.Forms.Label labelMaxDays;
        private System.Windows.Forms.TextBox textBoxMaxDays;
        private System.Windows.Forms.Button buttonRemoveOAuth2;
        private System.Windows.Forms.Button buttonDebugEmail;
        private System.Windows.Forms.Button buttonCancelDebugEmail;
        private System.Windows.Forms.Timer enabledCheckTimer;
        private System.Windows.Forms.Button buttonEnable;
        private System.Windows.Forms.Button buttonDisable;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ComboBox remindersComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPageInsurances;
        private SortablePanel panelInsurance;
        private System.Windows.Forms.Button buttonInsUpload;
        private System.Windows.Forms.Button buttonInsAll;
        private System.Windows.Forms.Button buttonInsClear;
        private System.Windows.Forms.TextBox textBoxHavingTrouble;
        private System.Windows.Forms.Label labelHelpText;
        private System.Windows.Forms.Button buttonReEnable;
        private System.Windows.Forms.Button buttonEmailCustom;
        private System.Windows.Forms.GroupBox groupBoxEmail;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxEmailport;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxEmailserver;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxEmailpassword;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxEmailusername;
        private System.Windows.Forms.CheckBox checkBoxEmailDefault;
        private System.Windows.Forms.Button buttonToken;
        private System.Windows.Forms.Button buttonLatLng;
        private System.Windows.Forms.TabPage tabPageColors;
        private System.Windows.Forms.Panel panelColors;
        private Opulos.Core.UI.AlphaColorDialog colorDialog1;
        private System.Windows.Forms.LinkLabel linkLabelAll;
        private System.Windows.Forms.LinkLabel linkLabelNone;
        private System.Windows.Forms.Label labelColorCustom;
        private System.Windows.Forms.Label labelColorDefault;
        private System.Windows.Forms.Label labelColorName;
        private System.Windows.Forms.Button buttonColorsUploads;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxEmailNotification;
        private System.Windows.Forms.Button buttonCancelDebug;
        private System.Windows.Forms.Button buttonDebug;
        private System.Windows.Forms.CheckBox checkBoxOnlyAny;
        private System.Windows.Forms.TextBox textBoxGglTag;
        private System.Windows.Forms.Label labelGglTag;
        private System.Windows.Forms.TextBox textBoxGglAnalytics;
        private System.Windows.Forms.Label labelGglAnalytics;
        private System.Windows.Forms.TextBox textBoxInitMessg;
        private System.Windows.Forms.Label labelIniMsg;
        private System.Windows.Forms.CheckBox checkBoxMedVisRequireV;
        private System.Windows.Forms.CheckBox checkBoxMedVisSeperate;
        private System.Windows.Forms.CheckBox checkBoxPatAddr;
        private System.Windows.Forms.CheckBox checkBoxReqAddr;
        private System.Windows.Forms.TextBox textBoxWelcome;
        private System.Windows.Forms.Label labelInitMsg;
    }
}
