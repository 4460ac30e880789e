namespace Callaren
{
    partial class hl7_2x_messageHeaderConfigUserCtrl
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
            this.label1 = new System.Windows.Forms.Label();
            this.cniGroupBox6 = new normeto.libs.NORMETOGroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.receivingFacilityUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.receivingFacilityUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.receivingFacilityNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.messageDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.cniGroupBox5 = new normeto.libs.NORMETOGroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.receivingApplicationUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.receivingApplicationUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.receivingApplicationNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.cniGroupBox4 = new normeto.libs.NORMETOGroupBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.sendingFacilityNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingFacilityUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingFacilityUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cniGroupBox3 = new normeto.libs.NORMETOGroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.sendingApplicationNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingApplicationUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingApplicationUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.receivingOrgGB = new normeto.libs.NORMETOGroupBox();
            this.cniGroupBox1 = new normeto.libs.NORMETOGroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.receivingOrganizationIdentifierTypeCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.receivingOrganizationIdentifierCmbBx = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.receivingOrganizationNameCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingOrgGB = new normeto.libs.NORMETOGroupBox();
            this.sendingOrganizationAssigningAuthorityGB = new normeto.libs.NORMETOGroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.sendingOrganizationTypeCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.sendingOrganizationIdentifierCmbBx = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.sendingOrganizationNameCmbBx = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.acceptAckTypeComboBox = new System.Windows.Forms.ComboBox();
            this.patientGB = new normeto.libs.NORMETOGroupBox();
            this.cniGroupBox2 = new normeto.libs.NORMETOGroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.patientIdAssigningAuthorityNamespaceIdCmbBx = new System.Windows.Forms.ComboBox();
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx = new System.Windows.Forms.ComboBox();
            this.patientIdAssigningAuthorityUniversalIdCmbBx = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.appAckTypeComboBox = new System.Windows.Forms.ComboBox();
            this.messageControlIdLbl = new System.Windows.Forms.Label();
            this.messageControlIdCmbBx = new System.Windows.Forms.ComboBox();
            this.cniGroupBox6.SuspendLayout();
            this.cniGroupBox5.SuspendLayout();
            this.cniGroupBox4.SuspendLayout();
            this.cniGroupBox3.SuspendLayout();
            this.receivingOrgGB.SuspendLayout();
            this.cniGroupBox1.SuspendLayout();
            this.sendingOrgGB.SuspendLayout();
            this.sendingOrganizationAssigningAuthorityGB.SuspendLayout();
            this.patientGB.SuspendLayout();
            this.cniGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(2, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 14);
            this.label1.TabIndex = 52;
            this.label1.Text = "Date/Time of Message:";
            // 
            // cniGroupBox6
            // 
            this.cniGroupBox6.Controls.Add(this.label30);
            this.cniGroupBox6.Controls.Add(this.label31);
            this.cniGroupBox6.Controls.Add(this.receivingFacilityUniversalIdTypeCmbBx);
            this.cniGroupBox6.Controls.Add(this.receivingFacilityUniversalIdCmbBx);
            this.cniGroupBox6.Controls.Add(this.label32);
            this.cniGroupBox6.Controls.Add(this.receivingFacilityNamespaceIdCmbBx);
            this.cniGroupBox6.Location = new System.Drawing.Point(621, 54);
            this.cniGroupBox6.Name = "cniGroupBox6";
            this.cniGroupBox6.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox6.TabIndex = 56;
            this.cniGroupBox6.TabStop = false;
            this.cniGroupBox6.Text = "Receiving Facility:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label30.ForeColor = System.Drawing.Color.Navy;
            this.label30.Location = new System.Drawing.Point(5, 16);
            this.label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(87, 14);
            this.label30.TabIndex = 38;
            this.label30.Text = "Namespace ID:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label31.ForeColor = System.Drawing.Color.Navy;
            this.label31.Location = new System.Drawing.Point(5, 111);
            this.label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(103, 14);
            this.label31.TabIndex = 46;
            this.label31.Text = "Universal ID Type:";
            // 
            // receivingFacilityUniversalIdTypeCmbBx
            // 
            this.receivingFacilityUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.receivingFacilityUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingFacilityUniversalIdTypeCmbBx.Name = "receivingFacilityUniversalIdTypeCmbBx";
            this.receivingFacilityUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingFacilityUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // receivingFacilityUniversalIdCmbBx
            // 
            this.receivingFacilityUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.receivingFacilityUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingFacilityUniversalIdCmbBx.Name = "receivingFacilityUniversalIdCmbBx";
            this.receivingFacilityUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingFacilityUniversalIdCmbBx.TabIndex = 45;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label32.ForeColor = System.Drawing.Color.Navy;
            this.label32.Location = new System.Drawing.Point(5, 62);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(74, 14);
            this.label32.TabIndex = 44;
            this.label32.Text = "Universal ID:";
            // 
            // receivingFacilityNamespaceIdCmbBx
            // 
            this.receivingFacilityNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.receivingFacilityNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingFacilityNamespaceIdCmbBx.Name = "receivingFacilityNamespaceIdCmbBx";
            this.receivingFacilityNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingFacilityNamespaceIdCmbBx.TabIndex = 27;
            // 
            // messageDateTimePicker
            // 
            this.messageDateTimePicker.CustomFormat = "MM/dd/yyyy hh:mm tt";
            this.messageDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.messageDateTimePicker.Location = new System.Drawing.Point(4, 23);
            this.messageDateTimePicker.Margin = new System.Windows.Forms.Padding(2);
            this.messageDateTimePicker.Name = "messageDateTimePicker";
            this.messageDateTimePicker.ShowUpDown = true;
            this.messageDateTimePicker.Size = new System.Drawing.Size(169, 20);
            this.messageDateTimePicker.TabIndex = 51;
            // 
            // cniGroupBox5
            // 
            this.cniGroupBox5.Controls.Add(this.label27);
            this.cniGroupBox5.Controls.Add(this.label28);
            this.cniGroupBox5.Controls.Add(this.receivingApplicationUniversalIdTypeCmbBx);
            this.cniGroupBox5.Controls.Add(this.receivingApplicationUniversalIdCmbBx);
            this.cniGroupBox5.Controls.Add(this.label29);
            this.cniGroupBox5.Controls.Add(this.receivingApplicationNamespaceIdCmbBx);
            this.cniGroupBox5.Location = new System.Drawing.Point(415, 54);
            this.cniGroupBox5.Name = "cniGroupBox5";
            this.cniGroupBox5.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox5.TabIndex = 55;
            this.cniGroupBox5.TabStop = false;
            this.cniGroupBox5.Text = "Receiving Application:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label27.ForeColor = System.Drawing.Color.Navy;
            this.label27.Location = new System.Drawing.Point(5, 16);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(87, 14);
            this.label27.TabIndex = 38;
            this.label27.Text = "Namespace ID:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label28.ForeColor = System.Drawing.Color.Navy;
            this.label28.Location = new System.Drawing.Point(5, 111);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(103, 14);
            this.label28.TabIndex = 46;
            this.label28.Text = "Universal ID Type:";
            // 
            // receivingApplicationUniversalIdTypeCmbBx
            // 
            this.receivingApplicationUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.receivingApplicationUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingApplicationUniversalIdTypeCmbBx.Name = "receivingApplicationUniversalIdTypeCmbBx";
            this.receivingApplicationUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingApplicationUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // receivingApplicationUniversalIdCmbBx
            // 
            this.receivingApplicationUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.receivingApplicationUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingApplicationUniversalIdCmbBx.Name = "receivingApplicationUniversalIdCmbBx";
            this.receivingApplicationUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingApplicationUniversalIdCmbBx.TabIndex = 45;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label29.ForeColor = System.Drawing.Color.Navy;
            this.label29.Location = new System.Drawing.Point(5, 62);
            this.label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(74, 14);
            this.label29.TabIndex = 44;
            this.label29.Text = "Universal ID:";
            // 
            // receivingApplicationNamespaceIdCmbBx
            // 
            this.receivingApplicationNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.receivingApplicationNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingApplicationNamespaceIdCmbBx.Name = "receivingApplicationNamespaceIdCmbBx";
            this.receivingApplicationNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingApplicationNamespaceIdCmbBx.TabIndex = 33;
            // 
            // cniGroupBox4
            // 
            this.cniGroupBox4.Controls.Add(this.label24);
            this.cniGroupBox4.Controls.Add(this.label25);
            this.cniGroupBox4.Controls.Add(this.sendingFacilityNamespaceIdCmbBx);
            this.cniGroupBox4.Controls.Add(this.sendingFacilityUniversalIdTypeCmbBx);
            this.cniGroupBox4.Controls.Add(this.sendingFacilityUniversalIdCmbBx);
            this.cniGroupBox4.Controls.Add(this.label26);
            this.cniGroupBox4.Location = new System.Drawing.Point(209, 54);
            this.cniGroupBox4.Name = "cniGroupBox4";
            this.cniGroupBox4.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox4.TabIndex = 54;
            this.cniGroupBox4.TabStop = false;
            this.cniGroupBox4.Text = "Sending Facility:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label24.ForeColor = System.Drawing.Color.Navy;
            this.label24.Location = new System.Drawing.Point(5, 16);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(87, 14);
            this.label24.TabIndex = 38;
            this.label24.Text = "Namespace ID:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label25.ForeColor = System.Drawing.Color.Navy;
            this.label25.Location = new System.Drawing.Point(5, 111);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(103, 14);
            this.label25.TabIndex = 46;
            this.label25.Text = "Universal ID Type:";
            // 
            // sendingFacilityNamespaceIdCmbBx
            // 
            this.sendingFacilityNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.sendingFacilityNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingFacilityNamespaceIdCmbBx.Name = "sendingFacilityNamespaceIdCmbBx";
            this.sendingFacilityNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingFacilityNamespaceIdCmbBx.TabIndex = 39;
            // 
            // sendingFacilityUniversalIdTypeCmbBx
            // 
            this.sendingFacilityUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.sendingFacilityUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingFacilityUniversalIdTypeCmbBx.Name = "sendingFacilityUniversalIdTypeCmbBx";
            this.sendingFacilityUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingFacilityUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // sendingFacilityUniversalIdCmbBx
            // 
            this.sendingFacilityUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.sendingFacilityUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingFacilityUniversalIdCmbBx.Name = "sendingFacilityUniversalIdCmbBx";
            this.sendingFacilityUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingFacilityUniversalIdCmbBx.TabIndex = 45;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label26.ForeColor = System.Drawing.Color.Navy;
            this.label26.Location = new System.Drawing.Point(5, 62);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(74, 14);
            this.label26.TabIndex = 44;
            this.label26.Text = "Universal ID:";
            // 
            // cniGroupBox3
            // 
            this.cniGroupBox3.Controls.Add(this.label21);
            this.cniGroupBox3.Controls.Add(this.label22);
            this.cniGroupBox3.Controls.Add(this.sendingApplicationNamespaceIdCmbBx);
            this.cniGroupBox3.Controls.Add(this.sendingApplicationUniversalIdTypeCmbBx);
            this.cniGroupBox3.Controls.Add(this.sendingApplicationUniversalIdCmbBx);
            this.cniGroupBox3.Controls.Add(this.label23);
            this.cniGroupBox3.Location = new System.Drawing.Point(3, 54);
            this.cniGroupBox3.Name = "cniGroupBox3";
            this.cniGroupBox3.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox3.TabIndex = 53;
            this.cniGroupBox3.TabStop = false;
            this.cniGroupBox3.Text = "Sending Application:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label21.ForeColor = System.Drawing.Color.Navy;
            this.label21.Location = new System.Drawing.Point(5, 16);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(87, 14);
            this.label21.TabIndex = 38;
            this.label21.Text = "Namespace ID:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label22.ForeColor = System.Drawing.Color.Navy;
            this.label22.Location = new System.Drawing.Point(5, 111);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(103, 14);
            this.label22.TabIndex = 46;
            this.label22.Text = "Universal ID Type:";
            // 
            // sendingApplicationNamespaceIdCmbBx
            // 
            this.sendingApplicationNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.sendingApplicationNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingApplicationNamespaceIdCmbBx.Name = "sendingApplicationNamespaceIdCmbBx";
            this.sendingApplicationNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingApplicationNamespaceIdCmbBx.TabIndex = 39;
            // 
            // sendingApplicationUniversalIdTypeCmbBx
            // 
            this.sendingApplicationUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.sendingApplicationUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingApplicationUniversalIdTypeCmbBx.Name = "sendingApplicationUniversalIdTypeCmbBx";
            this.sendingApplicationUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingApplicationUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // sendingApplicationUniversalIdCmbBx
            // 
            this.sendingApplicationUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.sendingApplicationUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingApplicationUniversalIdCmbBx.Name = "sendingApplicationUniversalIdCmbBx";
            this.sendingApplicationUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingApplicationUniversalIdCmbBx.TabIndex = 45;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label23.ForeColor = System.Drawing.Color.Navy;
            this.label23.Location = new System.Drawing.Point(5, 62);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(74, 14);
            this.label23.TabIndex = 44;
            this.label23.Text = "Universal ID:";
            // 
            // receivingOrgGB
            // 
            this.receivingOrgGB.Controls.Add(this.cniGroupBox1);
            this.receivingOrgGB.Controls.Add(this.receivingOrganizationIdentifierTypeCodeCmbBx);
            this.receivingOrgGB.Controls.Add(this.label11);
            this.receivingOrgGB.Controls.Add(this.receivingOrganizationIdentifierCmbBx);
            this.receivingOrgGB.Controls.Add(this.label12);
            this.receivingOrgGB.Controls.Add(this.label6);
            this.receivingOrgGB.Controls.Add(this.receivingOrganizationNameCmbBx);
            this.receivingOrgGB.Location = new System.Drawing.Point(418, 220);
            this.receivingOrgGB.Name = "receivingOrgGB";
            this.receivingOrgGB.Size = new System.Drawing.Size(409, 228);
            this.receivingOrgGB.TabIndex = 58;
            this.receivingOrgGB.TabStop = false;
            this.receivingOrgGB.Text = "Receiving Organization";
            // 
            // cniGroupBox1
            // 
            this.cniGroupBox1.Controls.Add(this.label17);
            this.cniGroupBox1.Controls.Add(this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx);
            this.cniGroupBox1.Controls.Add(this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx);
            this.cniGroupBox1.Controls.Add(this.label18);
            this.cniGroupBox1.Controls.Add(this.label13);
            this.cniGroupBox1.Controls.Add(this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx);
            this.cniGroupBox1.Location = new System.Drawing.Point(8, 60);
            this.cniGroupBox1.Name = "cniGroupBox1";
            this.cniGroupBox1.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox1.TabIndex = 51;
            this.cniGroupBox1.TabStop = false;
            this.cniGroupBox1.Text = "Assigning Authority:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label17.ForeColor = System.Drawing.Color.Navy;
            this.label17.Location = new System.Drawing.Point(5, 111);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(103, 14);
            this.label17.TabIndex = 46;
            this.label17.Text = "Universal ID Type:";
            // 
            // receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx
            // 
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Name = "receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx";
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // receivingOrganizationAssigningAuthorityUniversalIdCmbBx
            // 
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Name = "receivingOrganizationAssigningAuthorityUniversalIdCmbBx";
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationAssigningAuthorityUniversalIdCmbBx.TabIndex = 45;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label18.ForeColor = System.Drawing.Color.Navy;
            this.label18.Location = new System.Drawing.Point(5, 62);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 14);
            this.label18.TabIndex = 44;
            this.label18.Text = "Universal ID:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label13.ForeColor = System.Drawing.Color.Navy;
            this.label13.Location = new System.Drawing.Point(5, 16);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 14);
            this.label13.TabIndex = 44;
            this.label13.Text = "Namespace ID:";
            // 
            // receivingOrganizationAssigningAuthorityNamespaceIdCmbBx
            // 
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 38);
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Name = "receivingOrganizationAssigningAuthorityNamespaceIdCmbBx";
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationAssigningAuthorityNamespaceIdCmbBx.TabIndex = 45;
            // 
            // receivingOrganizationIdentifierTypeCodeCmbBx
            // 
            this.receivingOrganizationIdentifierTypeCodeCmbBx.FormattingEnabled = true;
            this.receivingOrganizationIdentifierTypeCodeCmbBx.Location = new System.Drawing.Point(227, 35);
            this.receivingOrganizationIdentifierTypeCodeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationIdentifierTypeCodeCmbBx.Name = "receivingOrganizationIdentifierTypeCodeCmbBx";
            this.receivingOrganizationIdentifierTypeCodeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationIdentifierTypeCodeCmbBx.TabIndex = 50;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label11.ForeColor = System.Drawing.Color.Navy;
            this.label11.Location = new System.Drawing.Point(224, 63);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(132, 14);
            this.label11.TabIndex = 48;
            this.label11.Text = "Organization Identifier:";
            // 
            // receivingOrganizationIdentifierCmbBx
            // 
            this.receivingOrganizationIdentifierCmbBx.Location = new System.Drawing.Point(227, 82);
            this.receivingOrganizationIdentifierCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationIdentifierCmbBx.Name = "receivingOrganizationIdentifierCmbBx";
            this.receivingOrganizationIdentifierCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationIdentifierCmbBx.TabIndex = 49;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(224, 16);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(121, 14);
            this.label12.TabIndex = 46;
            this.label12.Text = "Identifier Type Code:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(5, 16);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 14);
            this.label6.TabIndex = 34;
            this.label6.Text = "Name:";
            // 
            // receivingOrganizationNameCmbBx
            // 
            this.receivingOrganizationNameCmbBx.Location = new System.Drawing.Point(8, 35);
            this.receivingOrganizationNameCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.receivingOrganizationNameCmbBx.Name = "receivingOrganizationNameCmbBx";
            this.receivingOrganizationNameCmbBx.Size = new System.Drawing.Size(172, 21);
            this.receivingOrganizationNameCmbBx.TabIndex = 35;
            // 
            // sendingOrgGB
            // 
            this.sendingOrgGB.Controls.Add(this.sendingOrganizationAssigningAuthorityGB);
            this.sendingOrgGB.Controls.Add(this.sendingOrganizationTypeCodeCmbBx);
            this.sendingOrgGB.Controls.Add(this.label10);
            this.sendingOrgGB.Controls.Add(this.sendingOrganizationIdentifierCmbBx);
            this.sendingOrgGB.Controls.Add(this.label9);
            this.sendingOrgGB.Controls.Add(this.label7);
            this.sendingOrgGB.Controls.Add(this.sendingOrganizationNameCmbBx);
            this.sendingOrgGB.Location = new System.Drawing.Point(3, 220);
            this.sendingOrgGB.Name = "sendingOrgGB";
            this.sendingOrgGB.Size = new System.Drawing.Size(409, 228);
            this.sendingOrgGB.TabIndex = 57;
            this.sendingOrgGB.TabStop = false;
            this.sendingOrgGB.Text = "Sending Organization";
            // 
            // sendingOrganizationAssigningAuthorityGB
            // 
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.label8);
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.label15);
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx);
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx);
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx);
            this.sendingOrganizationAssigningAuthorityGB.Controls.Add(this.label14);
            this.sendingOrganizationAssigningAuthorityGB.Location = new System.Drawing.Point(8, 60);
            this.sendingOrganizationAssigningAuthorityGB.Name = "sendingOrganizationAssigningAuthorityGB";
            this.sendingOrganizationAssigningAuthorityGB.Size = new System.Drawing.Size(200, 160);
            this.sendingOrganizationAssigningAuthorityGB.TabIndex = 40;
            this.sendingOrganizationAssigningAuthorityGB.TabStop = false;
            this.sendingOrganizationAssigningAuthorityGB.Text = "Assigning Authority:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Location = new System.Drawing.Point(5, 16);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(87, 14);
            this.label8.TabIndex = 38;
            this.label8.Text = "Namespace ID:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label15.ForeColor = System.Drawing.Color.Navy;
            this.label15.Location = new System.Drawing.Point(5, 111);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(103, 14);
            this.label15.TabIndex = 46;
            this.label15.Text = "Universal ID Type:";
            // 
            // sendingOrganizationAssigningAuthorityNamespaceIdCmbBx
            // 
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Name = "sendingOrganizationAssigningAuthorityNamespaceIdCmbBx";
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationAssigningAuthorityNamespaceIdCmbBx.TabIndex = 39;
            // 
            // sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx
            // 
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Name = "sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx";
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // sendingOrganizationAssigningAuthorityUniversalIdCmbBx
            // 
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Name = "sendingOrganizationAssigningAuthorityUniversalIdCmbBx";
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationAssigningAuthorityUniversalIdCmbBx.TabIndex = 45;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label14.ForeColor = System.Drawing.Color.Navy;
            this.label14.Location = new System.Drawing.Point(5, 62);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(74, 14);
            this.label14.TabIndex = 44;
            this.label14.Text = "Universal ID:";
            // 
            // sendingOrganizationTypeCodeCmbBx
            // 
            this.sendingOrganizationTypeCodeCmbBx.FormattingEnabled = true;
            this.sendingOrganizationTypeCodeCmbBx.Location = new System.Drawing.Point(227, 35);
            this.sendingOrganizationTypeCodeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationTypeCodeCmbBx.Name = "sendingOrganizationTypeCodeCmbBx";
            this.sendingOrganizationTypeCodeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationTypeCodeCmbBx.TabIndex = 40;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label10.ForeColor = System.Drawing.Color.Navy;
            this.label10.Location = new System.Drawing.Point(224, 63);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(132, 14);
            this.label10.TabIndex = 42;
            this.label10.Text = "Organization Identifier:";
            // 
            // sendingOrganizationIdentifierCmbBx
            // 
            this.sendingOrganizationIdentifierCmbBx.Location = new System.Drawing.Point(227, 82);
            this.sendingOrganizationIdentifierCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationIdentifierCmbBx.Name = "sendingOrganizationIdentifierCmbBx";
            this.sendingOrganizationIdentifierCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationIdentifierCmbBx.TabIndex = 43;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(224, 16);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(121, 14);
            this.label9.TabIndex = 40;
            this.label9.Text = "Identifier Type Code:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(5, 16);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 14);
            this.label7.TabIndex = 36;
            this.label7.Text = "Name:";
            // 
            // sendingOrganizationNameCmbBx
            // 
            this.sendingOrganizationNameCmbBx.Location = new System.Drawing.Point(8, 35);
            this.sendingOrganizationNameCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.sendingOrganizationNameCmbBx.Name = "sendingOrganizationNameCmbBx";
            this.sendingOrganizationNameCmbBx.Size = new System.Drawing.Size(172, 21);
            this.sendingOrganizationNameCmbBx.TabIndex = 37;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.Navy;
            this.label3.Location = new System.Drawing.Point(8, 451);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(185, 14);
            this.label3.TabIndex = 59;
            this.label3.Text = "Accept Acknowledgement Type:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(235, 451);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(208, 14);
            this.label4.TabIndex = 60;
            this.label4.Text = "Application Acknowledgement Type:";
            // 
            // acceptAckTypeComboBox
            // 
            this.acceptAckTypeComboBox.FormattingEnabled = true;
            this.acceptAckTypeComboBox.Location = new System.Drawing.Point(10, 472);
            this.acceptAckTypeComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.acceptAckTypeComboBox.Name = "acceptAckTypeComboBox";
            this.acceptAckTypeComboBox.Size = new System.Drawing.Size(198, 21);
            this.acceptAckTypeComboBox.TabIndex = 61;
            // 
            // patientGB
            // 
            this.patientGB.Controls.Add(this.cniGroupBox2);
            this.patientGB.Location = new System.Drawing.Point(11, 504);
            this.patientGB.Name = "patientGB";
            this.patientGB.Size = new System.Drawing.Size(218, 187);
            this.patientGB.TabIndex = 63;
            this.patientGB.TabStop = false;
            this.patientGB.Text = "Patient";
            // 
            // cniGroupBox2
            // 
            this.cniGroupBox2.Controls.Add(this.label16);
            this.cniGroupBox2.Controls.Add(this.label19);
            this.cniGroupBox2.Controls.Add(this.patientIdAssigningAuthorityNamespaceIdCmbBx);
            this.cniGroupBox2.Controls.Add(this.patientIdAssigningAuthorityUniversalIdTypeCmbBx);
            this.cniGroupBox2.Controls.Add(this.patientIdAssigningAuthorityUniversalIdCmbBx);
            this.cniGroupBox2.Controls.Add(this.label20);
            this.cniGroupBox2.Location = new System.Drawing.Point(8, 19);
            this.cniGroupBox2.Name = "cniGroupBox2";
            this.cniGroupBox2.Size = new System.Drawing.Size(200, 160);
            this.cniGroupBox2.TabIndex = 41;
            this.cniGroupBox2.TabStop = false;
            this.cniGroupBox2.Text = "Assigning Authority:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label16.ForeColor = System.Drawing.Color.Navy;
            this.label16.Location = new System.Drawing.Point(5, 16);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(87, 14);
            this.label16.TabIndex = 38;
            this.label16.Text = "Namespace ID:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label19.ForeColor = System.Drawing.Color.Navy;
            this.label19.Location = new System.Drawing.Point(5, 111);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(103, 14);
            this.label19.TabIndex = 46;
            this.label19.Text = "Universal ID Type:";
            // 
            // patientIdAssigningAuthorityNamespaceIdCmbBx
            // 
            this.patientIdAssigningAuthorityNamespaceIdCmbBx.Location = new System.Drawing.Point(8, 35);
            this.patientIdAssigningAuthorityNamespaceIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.patientIdAssigningAuthorityNamespaceIdCmbBx.Name = "patientIdAssigningAuthorityNamespaceIdCmbBx";
            this.patientIdAssigningAuthorityNamespaceIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.patientIdAssigningAuthorityNamespaceIdCmbBx.TabIndex = 39;
            // 
            // patientIdAssigningAuthorityUniversalIdTypeCmbBx
            // 
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx.Location = new System.Drawing.Point(8, 130);
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx.Name = "patientIdAssigningAuthorityUniversalIdTypeCmbBx";
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx.Size = new System.Drawing.Size(172, 21);
            this.patientIdAssigningAuthorityUniversalIdTypeCmbBx.TabIndex = 47;
            // 
            // patientIdAssigningAuthorityUniversalIdCmbBx
            // 
            this.patientIdAssigningAuthorityUniversalIdCmbBx.Location = new System.Drawing.Point(8, 81);
            this.patientIdAssigningAuthorityUniversalIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.patientIdAssigningAuthorityUniversalIdCmbBx.Name = "patientIdAssigningAuthorityUniversalIdCmbBx";
            this.patientIdAssigningAuthorityUniversalIdCmbBx.Size = new System.Drawing.Size(172, 21);
            this.patientIdAssigningAuthorityUniversalIdCmbBx.TabIndex = 45;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.label20.ForeColor = System.Drawing.Color.Navy;
            this.label20.Location = new System.Drawing.Point(5, 62);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(74, 14);
            this.label20.TabIndex = 44;
            this.label20.Text = "Universal ID:";
            // 
            // appAckTypeComboBox
            // 
            this.appAckTypeComboBox.FormattingEnabled = true;
            this.appAckTypeComboBox.Location = new System.Drawing.Point(238, 473);
            this.appAckTypeComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.appAckTypeComboBox.Name = "appAckTypeComboBox";
            this.appAckTypeComboBox.Size = new System.Drawing.Size(221, 21);
            this.appAckTypeComboBox.TabIndex = 62;
            // 
            // messageControlIdLbl
            // 
            this.messageControlIdLbl.AutoSize = true;
            this.messageControlIdLbl.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.messageControlIdLbl.ForeColor = System.Drawing.Color.Navy;
            this.messageControlIdLbl.Location = new System.Drawing.Point(184, 3);
            this.messageControlIdLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.messageControlIdLbl.Name = "messageControlIdLbl";
            this.messageControlIdLbl.Size = new System.Drawing.Size(118, 14);
            this.messageControlIdLbl.TabIndex = 64;
            this.messageControlIdLbl.Text = "Message Control ID:";
            // 
            // messageControlIdCmbBx
            // 
            this.messageControlIdCmbBx.Location = new System.Drawing.Point(187, 22);
            this.messageControlIdCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.messageControlIdCmbBx.Name = "messageControlIdCmbBx";
            this.messageControlIdCmbBx.Size = new System.Drawing.Size(215, 21);
            this.messageControlIdCmbBx.TabIndex = 65;
            // 
            // hl7_2x_messageHeaderConfigUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.messageControlIdLbl);
            this.Controls.Add(this.messageControlIdCmbBx);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.acceptAckTypeComboBox);
            this.Controls.Add(this.patientGB);
            this.Controls.Add(this.appAckTypeComboBox);
            this.Controls.Add(this.receivingOrgGB);
            this.Controls.Add(this.sendingOrgGB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cniGroupBox6);
            this.Controls.Add(this.messageDateTimePicker);
            this.Controls.Add(this.cniGroupBox5);
            this.Controls.Add(this.cniGroupBox4);
            this.Controls.Add(this.cniGroupBox3);
            this.Name = "hl7_2x_messageHeaderConfigUserCtrl";
            this.Size = new System.Drawing.Size(833, 373);
            this.cniGroupBox6.ResumeLayout(false);
            this.cniGroupBox6.PerformLayout();
            this.cniGroupBox5.ResumeLayout(false);
            this.cniGroupBox5.PerformLayout();
            this.cniGroupBox4.ResumeLayout(false);
            this.cniGroupBox4.PerformLayout();
            this.cniGroupBox3.ResumeLayout(false);
            this.cniGroupBox3.PerformLayout();
            this.receivingOrgGB.ResumeLayout(false);
            this.receivingOrgGB.PerformLayout();
            this.cniGroupBox1.ResumeLayout(false);
            this.cniGroupBox1.PerformLayout();
            this.sendingOrgGB.ResumeLayout(false);
            this.sendingOrgGB.PerformLayout();
            this.sendingOrganizationAssigningAuthorityGB.ResumeLayout(false);
            this.sendingOrganizationAssigningAuthorityGB.PerformLayout();
            this.patientGB.ResumeLayout(false);
            this.cniGroupBox2.ResumeLayout(false);
            this.cniGroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private normeto.libs.NORMETOGroupBox cniGroupBox6;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox receivingFacilityUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox receivingFacilityUniversalIdCmbBx;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox receivingFacilityNamespaceIdCmbBx;
        private System.Windows.Forms.DateTimePicker messageDateTimePicker;
        private normeto.libs.NORMETOGroupBox cniGroupBox5;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox receivingApplicationUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox receivingApplicationUniversalIdCmbBx;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox receivingApplicationNamespaceIdCmbBx;
        private normeto.libs.NORMETOGroupBox cniGroupBox4;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox sendingFacilityNamespaceIdCmbBx;
        private System.Windows.Forms.ComboBox sendingFacilityUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox sendingFacilityUniversalIdCmbBx;
        private System.Windows.Forms.Label label26;
        private normeto.libs.NORMETOGroupBox cniGroupBox3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox sendingApplicationNamespaceIdCmbBx;
        private System.Windows.Forms.ComboBox sendingApplicationUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox sendingApplicationUniversalIdCmbBx;
        private System.Windows.Forms.Label label23;
        private normeto.libs.NORMETOGroupBox receivingOrgGB;
        private normeto.libs.NORMETOGroupBox cniGroupBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox receivingOrganizationAssigningAuthorityUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox receivingOrganizationAssigningAuthorityUniversalIdCmbBx;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox receivingOrganizationAssigningAuthorityNamespaceIdCmbBx;
        private System.Windows.Forms.ComboBox receivingOrganizationIdentifierTypeCodeCmbBx;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox receivingOrganizationIdentifierCmbBx;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox receivingOrganizationNameCmbBx;
        private normeto.libs.NORMETOGroupBox sendingOrgGB;
        private normeto.libs.NORMETOGroupBox sendingOrganizationAssigningAuthorityGB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox sendingOrganizationAssigningAuthorityNamespaceIdCmbBx;
        private System.Windows.Forms.ComboBox sendingOrganizationAssigningAuthorityUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox sendingOrganizationAssigningAuthorityUniversalIdCmbBx;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox sendingOrganizationTypeCodeCmbBx;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox sendingOrganizationIdentifierCmbBx;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox sendingOrganizationNameCmbBx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox acceptAckTypeComboBox;
        private normeto.libs.NORMETOGroupBox patientGB;
        private normeto.libs.NORMETOGroupBox cniGroupBox2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox patientIdAssigningAuthorityNamespaceIdCmbBx;
        private System.Windows.Forms.ComboBox patientIdAssigningAuthorityUniversalIdTypeCmbBx;
        private System.Windows.Forms.ComboBox patientIdAssigningAuthorityUniversalIdCmbBx;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox appAckTypeComboBox;
        private System.Windows.Forms.Label messageControlIdLbl;
        private System.Windows.Forms.ComboBox messageControlIdCmbBx;
    }
}
