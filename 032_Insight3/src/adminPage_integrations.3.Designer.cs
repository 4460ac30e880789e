namespace Insight3
{
    public partial class adminPage_integrations
    {
        void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));

            // 
            // zfUserSettingsGB
            // 
            this.zfUserSettingsGB.Size = new System.Drawing.Size(395, 133);
            this.zfUserSettingsGB.TabIndex = 77;
            this.zfUserSettingsGB.TabStop = false;
            this.zfUserSettingsGB.Text = "User Settings";
            //
            // zfUseMultipleAcctsCB
            // 
            this.zfUseMultipleAcctsCB.AutoSize = true;
            this.zfUseMultipleAcctsCB.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zfUseMultipleAcctsCB.Location = new System.Drawing.Point(71, 24);
            this.zfUseMultipleAcctsCB.Name = "zfUseMultipleAcctsCB";
            this.zfUseMultipleAcctsCB.Size = new System.Drawing.Size(149, 18);
            this.zfUseMultipleAcctsCB.TabIndex = 73;
            this.zfUseMultipleAcctsCB.Text = "Use Multiple Accounts";
            this.zfUseMultipleAcctsCB.UseVisualStyleBackColor = true;
            this.zfUseMultipleAcctsCB.CheckedChanged += new System.EventHandler(this.zfUseMultipleAcctsCB_CheckedChanged);
            // 
            // zfUserLbl
            // 
            this.zfUserLbl.AutoSize = true;
            this.zfUserLbl.Location = new System.Drawing.Point(9, 79);
            this.zfUserLbl.Name = "zfUserLbl";
            this.zfUserLbl.Size = new System.Drawing.Size(59, 14);
            this.zfUserLbl.TabIndex = 41;
            this.zfUserLbl.Text = "Username:";
            // 
            // zfPassLbl
            // 
            this.zfPassLbl.AutoSize = true;
            this.zfPassLbl.Location = new System.Drawing.Point(8, 105);
            this.zfPassLbl.Name = "zfPassLbl";
            this.zfPassLbl.Size = new System.Drawing.Size(60, 14);
            this.zfPassLbl.TabIndex = 42;
            this.zfPassLbl.Text = "Password:";
            // 
            // zfUsernameTB
            // 
            this.zfUsernameTB.Location = new System.Drawing.Point(71, 76);
            this.zfUsernameTB.Name = "zfUsernameTB";
            this.zfUsernameTB.Size = new System.Drawing.Size(212, 20);
            this.zfUsernameTB.TabIndex = 43;
            this.zfUsernameTB.Leave += new System.EventHandler(this.zfUsernameTB_Leave);
            // 
            // zfPasswordTB
            // 
            this.zfPasswordTB.Location = new System.Drawing.Point(71, 102);
            this.zfPasswordTB.Name = "zfPasswordTB";
            this.zfPasswordTB.Size = new System.Drawing.Size(212, 20);
            this.zfPasswordTB.TabIndex = 44;
            this.zfPasswordTB.Leave += new System.EventHandler(this.zfPasswordTB_Leave);
            // 
            // zfHelpUseOneAccountBtn
            // 
            this.zfHelpUseOneAccountBtn.BackColor = System.Drawing.Color.Navy;
            this.zfHelpUseOneAccountBtn.ForeColor = System.Drawing.Color.White;
            this.zfHelpUseOneAccountBtn.Location = new System.Drawing.Point(226, 21);
            this.zfHelpUseOneAccountBtn.Name = "zfHelpUseOneAccountBtn";
            this.zfHelpUseOneAccountBtn.Size = new System.Drawing.Size(20, 23);
            this.zfHelpUseOneAccountBtn.TabIndex = 72;
            this.zfHelpUseOneAccountBtn.Text = "?";
            this.zfHelpUseOneAccountBtn.UseVisualStyleBackColor = false;
            this.zfHelpUseOneAccountBtn.Click += new System.EventHandler(this.zfHelpUseOneAccountBtn_Click);
            // 
            // zfEmpCmbBx
            // 
            this.zfEmpCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zfEmpCmbBx.FormattingEnabled = true;
            this.zfEmpCmbBx.Location = new System.Drawing.Point(71, 48);
            this.zfEmpCmbBx.Name = "zfEmpCmbBx";
            this.zfEmpCmbBx.Size = new System.Drawing.Size(212, 22);
            this.zfEmpCmbBx.TabIndex = 45;
            this.zfEmpCmbBx.Visible = false;
            this.zfEmpCmbBx.SelectedIndexChanged += new System.EventHandler(this.zfEmpCmbBx_SelectedIndexChanged);
            // 
            // zfEmpLbl
            // 
            this.zfEmpLbl.AutoSize = true;
            this.zfEmpLbl.Location = new System.Drawing.Point(12, 51);
            this.zfEmpLbl.Name = "zfEmpLbl";
            this.zfEmpLbl.Size = new System.Drawing.Size(56, 14);
            this.zfEmpLbl.TabIndex = 46;
            this.zfEmpLbl.Text = "Employee:";
            this.zfEmpLbl.Visible = false;
            // 
            // zfVerifiedLbl
            // 
            this.zfVerifiedLbl.AutoSize = true;
            this.zfVerifiedLbl.ForeColor = System.Drawing.Color.Red;
            this.zfVerifiedLbl.Location = new System.Drawing.Point(118, 28);
            this.zfVerifiedLbl.Name = "zfVerifiedLbl";
            this.zfVerifiedLbl.Size = new System.Drawing.Size(63, 14);
            this.zfVerifiedLbl.TabIndex = 74;
            this.zfVerifiedLbl.Text = "Not Verified";
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(71, 28);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(41, 14);
            this.label78.TabIndex = 73;
            this.label78.Text = "Status:";
            // 
            // zfEnableCB
            // 
            this.zfEnableCB.AutoSize = true;
            this.zfEnableCB.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zfEnableCB.Location = new System.Drawing.Point(74, 48);
            this.zfEnableCB.Name = "zfEnableCB";
            this.zfEnableCB.Size = new System.Drawing.Size(198, 18);
            this.zfEnableCB.TabIndex = 57;
            this.zfEnableCB.Text = "Enable Zeiss Forum Integration";
            this.zfEnableCB.UseVisualStyleBackColor = true;
            this.zfEnableCB.CheckedChanged += new System.EventHandler(this.zfEnableCB_CheckedChanged);
            // 
            // pictureBox14
            // 
            this.pictureBox14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox14.ErrorImage = null;
            this.pictureBox14.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox14.Image")));
            this.pictureBox14.InitialImage = null;
            this.pictureBox14.Location = new System.Drawing.Point(6, 19);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(57, 56);
            this.pictureBox14.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox14.TabIndex = 53;
            this.pictureBox14.TabStop = false;
            // 
            // other2Tp
            // 
            this.other2Tp.AutoScroll = true;
            this.other2Tp.Controls.Add(this.groupBox15);
            this.other2Tp.Controls.Add(this.eCwMi7_Gb);
            this.other2Tp.Controls.Add(this.eclGb);
            this.other2Tp.Controls.Add(this.ellkayProgenityGB);
            this.other2Tp.Controls.Add(this.scrollLbl);
            this.other2Tp.Location = new System.Drawing.Point(4, 25);
            this.other2Tp.Name = "other2Tp";
            this.other2Tp.Padding = new System.Windows.Forms.Padding(3);
            this.other2Tp.Size = new System.Drawing.Size(876, 608);
            this.other2Tp.TabIndex = 5;
            this.other2Tp.Text = "Other (Pg. 2)";
            this.other2Tp.UseVisualStyleBackColor = true;
            this.other2Tp.Click += new System.EventHandler(this.other2Tp_Click);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.button53);
            this.groupBox15.Controls.Add(this.button50);
            this.groupBox15.Controls.Add(this.button49);
            this.groupBox15.Controls.Add(this.button48);
            this.groupBox15.Controls.Add(this.button47);
            this.groupBox15.Controls.Add(this.button46);
            this.groupBox15.Controls.Add(this.button44);
            this.groupBox15.Controls.Add(this.claimsPortalValue);
            this.groupBox15.Controls.Add(this.label125);
            this.groupBox15.Controls.Add(this.label138);
            this.groupBox15.Controls.Add(this.claimsPortalField);
            this.groupBox15.Controls.Add(this.lvClaimsPortalFields);
            this.groupBox15.Controls.Add(this.claimsPortalURL);
            this.groupBox15.Controls.Add(this.label124);
            this.groupBox15.Controls.Add(this.label123);
            this.groupBox15.Controls.Add(this.claimsPortalButtName);
            this.groupBox15.Controls.Add(this.lvClaimsPortal);
            this.groupBox15.Location = new System.Drawing.Point(376, 317);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(352, 324);
            this.groupBox15.TabIndex = 94;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Claims Portal";
            // 
            // button53
            // 
            this.button53.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button53.ForeColor = System.Drawing.Color.White;
            this.button53.Location = new System.Drawing.Point(277, 281);
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size(75, 23);
            this.button53.TabIndex = 88;
            this.button53.Text = "Sample";
            this.button53.UseVisualStyleBackColor = false;
            this.button53.Click += new System.EventHandler(this.button53_Click);
            // 
            // button50
            // 
            this.button50.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button50.ForeColor = System.Drawing.Color.White;
            this.button50.Location = new System.Drawing.Point(51, 301);
            this.button50.Name = "button50";
            this.button50.Size = new System.Drawing.Size(47, 23);
            this.button50.TabIndex = 87;
            this.button50.Text = "Import";
            this.button50.UseVisualStyleBackColor = false;
            this.button50.Click += new System.EventHandler(this.importClaimsFile);
            // 
            // button49
            // 
            this.button49.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button49.ForeColor = System.Drawing.Color.White;
            this.button49.Location = new System.Drawing.Point(0, 301);
            this.button49.Name = "button49";
            this.button49.Size = new System.Drawing.Size(47, 23);
            this.button49.TabIndex = 86;
            this.button49.Text = "Export";
            this.button49.UseVisualStyleBackColor = false;
            this.button49.Click += new System.EventHandler(this.button49_Click);
            // 
            // button48
            // 
            this.button48.BackColor = System.Drawing.Color.Navy;
            this.button48.ForeColor = System.Drawing.Color.White;
            this.button48.Location = new System.Drawing.Point(277, 258);
            this.button48.Name = "button48";
            this.button48.Size = new System.Drawing.Size(75, 23);
            this.button48.TabIndex = 85;
            this.button48.Text = "CMS Form";
            this.button48.UseVisualStyleBackColor = false;
            this.button48.Click += new System.EventHandler(this.button48_Click);
            // 
            // button47
            // 
            this.button47.BackColor = System.Drawing.Color.Navy;
            this.button47.ForeColor = System.Drawing.Color.White;
            this.button47.Location = new System.Drawing.Point(259, 135);
            this.button47.Name = "button47";
            this.button47.Size = new System.Drawing.Size(81, 23);
            this.button47.TabIndex = 84;
            this.button47.Text = "Browser";
            this.button47.UseVisualStyleBackColor = false;
            this.button47.Click += new System.EventHandler(this.button47_Click);
            // 
            // button46
            // 
            this.button46.BackColor = System.Drawing.Color.Navy;
            this.button46.ForeColor = System.Drawing.Color.White;
            this.button46.Location = new System.Drawing.Point(259, 159);
            this.button46.Name = "button46";
            this.button46.Size = new System.Drawing.Size(81, 23);
            this.button46.TabIndex = 83;
            this.button46.Text = "Add New";
            this.button46.UseVisualStyleBackColor = false;
            this.button46.Click += new System.EventHandler(this.button46_Click);
            // 
            // button44
            // 
            this.button44.BackColor = System.Drawing.Color.Navy;
            this.button44.ForeColor = System.Drawing.Color.White;
            this.button44.Location = new System.Drawing.Point(199, 281);
            this.button44.Name = "button44";
            this.button44.Size = new System.Drawing.Size(81, 23);
            this.button44.TabIndex = 82;
            this.button44.Text = "Add Field";
            this.button44.UseVisualStyleBackColor = false;
            this.button44.Visible = false;
            this.button44.Click += new System.EventHandler(this.button44_Click);
            // 
            // claimsPortalValue
            // 
            this.claimsPortalValue.Location = new System.Drawing.Point(92, 281);
            this.claimsPortalValue.Name = "claimsPortalValue";
            this.claimsPortalValue.ReadOnly = true;
            this.claimsPortalValue.Size = new System.Drawing.Size(100, 20);
            this.claimsPortalValue.TabIndex = 9;
            this.claimsPortalValue.Visible = false;
            // 
            // label125
            // 
            this.label125.AutoSize = true;
            this.label125.Location = new System.Drawing.Point(18, 284);
            this.label125.Name = "label125";
            this.label125.Size = new System.Drawing.Size(34, 14);
            this.label125.TabIndex = 8;
            this.label125.Text = "Value";
            this.label125.Visible = false;
            // 
            // label138
            // 
            this.label138.AutoSize = true;
            this.label138.Location = new System.Drawing.Point(18, 264);
            this.label138.Name = "label138";
            this.label138.Size = new System.Drawing.Size(29, 14);
            this.label138.TabIndex = 7;
            this.label138.Text = "Field";
            this.label138.Visible = false;
            // 
            // claimsPortalField
            // 
            this.claimsPortalField.Location = new System.Drawing.Point(92, 258);
            this.claimsPortalField.Name = "claimsPortalField";
            this.claimsPortalField.ReadOnly = true;
            this.claimsPortalField.Size = new System.Drawing.Size(100, 20);
            this.claimsPortalField.TabIndex = 6;
            this.claimsPortalField.Visible = false;
            // 
            // lvClaimsPortalFields
            // 
            this.lvClaimsPortalFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader36,
            this.columnHeader38});
            this.lvClaimsPortalFields.FullRowSelect = true;
            this.lvClaimsPortalFields.GridLines = true;
            this.lvClaimsPortalFields.HideSelection = false;
            this.lvClaimsPortalFields.Location = new System.Drawing.Point(21, 186);
            this.lvClaimsPortalFields.Name = "lvClaimsPortalFields";
            this.lvClaimsPortalFields.Size = new System.Drawing.Size(319, 69);
            this.lvClaimsPortalFields.TabIndex = 5;
            this.lvClaimsPortalFields.UseCompatibleStateImageBehavior = false;
            this.lvClaimsPortalFields.View = System.Windows.Forms.View.Details;
            this.lvClaimsPortalFields.Visible = false;
            this.lvClaimsPortalFields.SelectedIndexChanged += new System.EventHandler(this.lvClaimsPortalFields_SelectedIndexChanged);
            this.lvClaimsPortalFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvClaimsPortalFields_KeyDown);
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "Field";
            this.columnHeader36.Width = 112;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "Value";
            this.columnHeader38.Width = 148;
            // 
            // claimsPortalURL
            // 
            this.claimsPortalURL.Location = new System.Drawing.Point(92, 162);
            this.claimsPortalURL.Name = "claimsPortalURL";
            this.claimsPortalURL.ReadOnly = true;
            this.claimsPortalURL.Size = new System.Drawing.Size(100, 20);
            this.claimsPortalURL.TabIndex = 4;
            this.claimsPortalURL.Visible = false;
            // 
            // label124
            // 
            this.label124.AutoSize = true;
            this.label124.Location = new System.Drawing.Point(18, 162);
            this.label124.Name = "label124";
            this.label124.Size = new System.Drawing.Size(27, 14);
            this.label124.TabIndex = 3;
            this.label124.Text = "URL";
            this.label124.Visible = false;
            // 
            // label123
            // 
            this.label123.AutoSize = true;
            this.label123.Location = new System.Drawing.Point(18, 138);
            this.label123.Name = "label123";
            this.label123.Size = new System.Drawing.Size(68, 14);
            this.label123.TabIndex = 2;
            this.label123.Text = "Button Name";
            this.label123.Visible = false;
            // 
            // claimsPortalButtName
            // 
            this.claimsPortalButtName.Location = new System.Drawing.Point(92, 135);
            this.claimsPortalButtName.Name = "claimsPortalButtName";
            this.claimsPortalButtName.ReadOnly = true;
            this.claimsPortalButtName.Size = new System.Drawing.Size(100, 20);
            this.claimsPortalButtName.TabIndex = 1;
            this.claimsPortalButtName.Visible = false;
            // 
            // lvClaimsPortal
            // 
            this.lvClaimsPortal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader34,
            this.columnHeader35});
            this.lvClaimsPortal.FullRowSelect = true;
            this.lvClaimsPortal.GridLines = true;
            this.lvClaimsPortal.HideSelection = false;
            this.lvClaimsPortal.Location = new System.Drawing.Point(21, 19);
            this.lvClaimsPortal.Name = "lvClaimsPortal";
            this.lvClaimsPortal.Size = new System.Drawing.Size(319, 110);
            this.lvClaimsPortal.TabIndex = 0;
            this.lvClaimsPortal.UseCompatibleStateImageBehavior = false;
            this.lvClaimsPortal.View = System.Windows.Forms.View.Details;
            this.lvClaimsPortal.SelectedIndexChanged += new System.EventHandler(this.lvClaimsPortal_SelectedIndexChanged);
            this.lvClaimsPortal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvClaimsPortal_KeyDown);
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Button";
            this.columnHeader34.Width = 100;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "URL";
            this.columnHeader35.Width = 148;
            // 
            // eCwMi7_Gb
            // 
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_remoteListenerPort_Nud);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_remoteListenerPort_Lbl);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_localListenerIp_Tb);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_localListenerIp_Lbl);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_localListenerPort_Nud);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_localListenerPort_Lbl);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_remoteListenerIp_Tb);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_remoteListenerIp_Lbl);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_mi7Logo_Pb);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_save_Btn);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_enable_Cb);
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_eCwLogo_Pb);
            this.eCwMi7_Gb.Location = new System.Drawing.Point(370, 6);
            this.eCwMi7_Gb.Name = "eCwMi7_Gb";
            this.eCwMi7_Gb.Size = new System.Drawing.Size(358, 305);
            this.eCwMi7_Gb.TabIndex = 93;
            this.eCwMi7_Gb.TabStop = false;
            this.eCwMi7_Gb.Text = "eClinicalWorks - MI7 Solutions";
            // 
            // eCwMi7_remoteListenerPort_Nud
            // 
            this.eCwMi7_remoteListenerPort_Nud.Location = new System.Drawing.Point(163, 138);
            this.eCwMi7_remoteListenerPort_Nud.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.eCwMi7_remoteListenerPort_Nud.Name = "eCwMi7_remoteListenerPort_Nud";
            this.eCwMi7_remoteListenerPort_Nud.Size = new System.Drawing.Size(93, 20);
            this.eCwMi7_remoteListenerPort_Nud.TabIndex = 92;
            // 
            // eCwMi7_remoteListenerPort_Lbl
            // 
            this.eCwMi7_remoteListenerPort_Lbl.AutoSize = true;
            this.eCwMi7_remoteListenerPort_Lbl.Location = new System.Drawing.Point(24, 140);
            this.eCwMi7_remoteListenerPort_Lbl.Name = "eCwMi7_remoteListenerPort_Lbl";
            this.eCwMi7_remoteListenerPort_Lbl.Size = new System.Drawing.Size(129, 14);
            this.eCwMi7_remoteListenerPort_Lbl.TabIndex = 91;
            this.eCwMi7_remoteListenerPort_Lbl.Text = "MI7 Remote Listener Port:";
            // 
            // eCwMi7_localListenerIp_Tb
            // 
            this.eCwMi7_localListenerIp_Tb.Location = new System.Drawing.Point(163, 173);
            this.eCwMi7_localListenerIp_Tb.Name = "eCwMi7_localListenerIp_Tb";
            this.eCwMi7_localListenerIp_Tb.Size = new System.Drawing.Size(183, 20);
            this.eCwMi7_localListenerIp_Tb.TabIndex = 90;
            // 
            // eCwMi7_localListenerIp_Lbl
            // 
            this.eCwMi7_localListenerIp_Lbl.AutoSize = true;
            this.eCwMi7_localListenerIp_Lbl.Location = new System.Drawing.Point(24, 176);
            this.eCwMi7_localListenerIp_Lbl.Name = "eCwMi7_localListenerIp_Lbl";
            this.eCwMi7_localListenerIp_Lbl.Size = new System.Drawing.Size(133, 14);
            this.eCwMi7_localListenerIp_Lbl.TabIndex = 89;
            this.eCwMi7_localListenerIp_Lbl.Text = "Local Listener IP Address:";
            // 
            // eCwMi7_localListenerPort_Nud
            // 
            this.eCwMi7_localListenerPort_Nud.Location = new System.Drawing.Point(163, 201);
            this.eCwMi7_localListenerPort_Nud.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.eCwMi7_localListenerPort_Nud.Name = "eCwMi7_localListenerPort_Nud";
            this.eCwMi7_localListenerPort_Nud.Size = new System.Drawing.Size(93, 20);
            this.eCwMi7_localListenerPort_Nud.TabIndex = 88;
            // 
            // eCwMi7_localListenerPort_Lbl
            // 
            this.eCwMi7_localListenerPort_Lbl.AutoSize = true;
            this.eCwMi7_localListenerPort_Lbl.Location = new System.Drawing.Point(24, 203);
            this.eCwMi7_localListenerPort_Lbl.Name = "eCwMi7_localListenerPort_Lbl";
            this.eCwMi7_localListenerPort_Lbl.Size = new System.Drawing.Size(100, 14);
            this.eCwMi7_localListenerPort_Lbl.TabIndex = 87;
            this.eCwMi7_localListenerPort_Lbl.Text = "Local Listener Port:";
            // 
            // eCwMi7_remoteListenerIp_Tb
            // 
            this.eCwMi7_remoteListenerIp_Tb.Location = new System.Drawing.Point(163, 112);
            this.eCwMi7_remoteListenerIp_Tb.Name = "eCwMi7_remoteListenerIp_Tb";
            this.eCwMi7_remoteListenerIp_Tb.Size = new System.Drawing.Size(183, 20);
            this.eCwMi7_remoteListenerIp_Tb.TabIndex = 86;
            // 
            // eCwMi7_remoteListenerIp_Lbl
            // 
            this.eCwMi7_remoteListenerIp_Lbl.AutoSize = true;
            this.eCwMi7_remoteListenerIp_Lbl.Location = new System.Drawing.Point(24, 115);
            this.eCwMi7_remoteListenerIp_Lbl.Name = "eCwMi7_remoteListenerIp_Lbl";
            this.eCwMi7_remoteListenerIp_Lbl.Size = new System.Drawing.Size(118, 14);
            this.eCwMi7_remoteListenerIp_Lbl.TabIndex = 85;
            this.eCwMi7_remoteListenerIp_Lbl.Text = "MI7 Remote Listener IP:";
            // 
            // eCwMi7_mi7Logo_Pb
            // 
            this.eCwMi7_mi7Logo_Pb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.eCwMi7_mi7Logo_Pb.Image = ((System.Drawing.Image)(resources.GetObject("eCwMi7_mi7Logo_Pb.Image")));
            this.eCwMi7_mi7Logo_Pb.Location = new System.Drawing.Point(204, 19);
            this.eCwMi7_mi7Logo_Pb.Name = "eCwMi7_mi7Logo_Pb";
            this.eCwMi7_mi7Logo_Pb.Size = new System.Drawing.Size(56, 51);
            this.eCwMi7_mi7Logo_Pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.eCwMi7_mi7Logo_Pb.TabIndex = 82;
            this.eCwMi7_mi7Logo_Pb.TabStop = false;
            // 
            // eCwMi7_save_Btn
            // 
            this.eCwMi7_save_Btn.BackColor = System.Drawing.Color.Navy;
            this.eCwMi7_save_Btn.ForeColor = System.Drawing.Color.White;
            this.eCwMi7_save_Btn.Location = new System.Drawing.Point(6, 276);
            this.eCwMi7_save_Btn.Name = "eCwMi7_save_Btn";
            this.eCwMi7_save_Btn.Size = new System.Drawing.Size(55, 23);
            this.eCwMi7_save_Btn.TabIndex = 81;
            this.eCwMi7_save_Btn.Text = "Save";
            this.eCwMi7_save_Btn.UseVisualStyleBackColor = false;
            // 
            // eCwMi7_enable_Cb
            // 
            this.eCwMi7_enable_Cb.AutoSize = true;
            this.eCwMi7_enable_Cb.Location = new System.Drawing.Point(6, 77);
            this.eCwMi7_enable_Cb.Name = "eCwMi7_enable_Cb";
            this.eCwMi7_enable_Cb.Size = new System.Drawing.Size(58, 18);
            this.eCwMi7_enable_Cb.TabIndex = 78;
            this.eCwMi7_enable_Cb.Text = "Enable";
            this.eCwMi7_enable_Cb.UseVisualStyleBackColor = true;
            // 
            // eCwMi7_eCwLogo_Pb
            // 
            this.eCwMi7_eCwLogo_Pb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.eCwMi7_eCwLogo_Pb.Image = ((System.Drawing.Image)(resources.GetObject("eCwMi7_eCwLogo_Pb.Image")));
            this.eCwMi7_eCwLogo_Pb.Location = new System.Drawing.Point(6, 19);
            this.eCwMi7_eCwLogo_Pb.Name = "eCwMi7_eCwLogo_Pb";
            this.eCwMi7_eCwLogo_Pb.Size = new System.Drawing.Size(192, 51);
            this.eCwMi7_eCwLogo_Pb.TabIndex = 2;
            this.eCwMi7_eCwLogo_Pb.TabStop = false;
            // 
            // eclGb
            // 
            this.eclGb.Controls.Add(this.eclImw_remoteListenerPort_Nud);
            this.eclGb.Controls.Add(this.eclImw_remoteListenerPort_Lbl);
            this.eclGb.Controls.Add(this.eclImw_localListenerIp_Tb);
            this.eclGb.Controls.Add(this.eclImw_localListenerIp_Lbl);
            this.eclGb.Controls.Add(this.eclImw_localListenerPort_Nud);
            this.eclGb.Controls.Add(this.eclImw_localListenerPort_Lbl);
            this.eclGb.Controls.Add(this.eclImw_remoteListenerIp_Tb);
            this.eclGb.Controls.Add(this.eclImw_remoteListenerIp_Lbl);
            this.eclGb.Controls.Add(this.eclIMedicWareLogo);
            this.eclGb.Controls.Add(this.eclSaveBtn);
            this.eclGb.Controls.Add(this.eclEnableCb);
            this.eclGb.Controls.Add(this.eclLogo);
            this.eclGb.Location = new System.Drawing.Point(6, 317);
            this.eclGb.Name = "eclGb";
            this.eclGb.Size = new System.Drawing.Size(358, 324);
            this.eclGb.TabIndex = 1;
            this.eclGb.TabStop = false;
            this.eclGb.Text = "Eyecare Leaders - myCare / iMedicWare";
            // 
            // eclImw_remoteListenerPort_Nud
            // 
            this.eclImw_remoteListenerPort_Nud.Location = new System.Drawing.Point(164, 202);
            this.eclImw_remoteListenerPort_Nud.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.eclImw_remoteListenerPort_Nud.Name = "eclImw_remoteListenerPort_Nud";
            this.eclImw_remoteListenerPort_Nud.Size = new System.Drawing.Size(93, 20);
            this.eclImw_remoteListenerPort_Nud.TabIndex = 100;
            // 
            // eclImw_remoteListenerPort_Lbl
            // 
            this.eclImw_remoteListenerPort_Lbl.AutoSize = true;
            this.eclImw_remoteListenerPort_Lbl.Location = new System.Drawing.Point(25, 204);
            this.eclImw_remoteListenerPort_Lbl.Name = "eclImw_remoteListenerPort_Lbl";
            this.eclImw_remoteListenerPort_Lbl.Size = new System.Drawing.Size(129, 14);
            this.eclImw_remoteListenerPort_Lbl.TabIndex = 99;
            this.eclImw_remoteListenerPort_Lbl.Text = "MI7 Remote Listener Port:";
            // 
            // eclImw_localListenerIp_Tb
            // 
            this.eclImw_localListenerIp_Tb.Location = new System.Drawing.Point(164, 237);
            this.eclImw_localListenerIp_Tb.Name = "eclImw_localListenerIp_Tb";
            this.eclImw_localListenerIp_Tb.Size = new System.Drawing.Size(183, 20);
            this.eclImw_localListenerIp_Tb.TabIndex = 98;
            // 
            // eclImw_localListenerIp_Lbl
            // 
            this.eclImw_localListenerIp_Lbl.AutoSize = true;
            this.eclImw_localListenerIp_Lbl.Location = new System.Drawing.Point(25, 240);
            this.eclImw_localListenerIp_Lbl.Name = "eclImw_localListenerIp_Lbl";
            this.eclImw_localListenerIp_Lbl.Size = new System.Drawing.Size(133, 14);
            this.eclImw_localListenerIp_Lbl.TabIndex = 97;
            this.eclImw_localListenerIp_Lbl.Text = "Local Listener IP Address:";
            // 
            // eclImw_localListenerPort_Nud
            // 
            this.eclImw_localListenerPort_Nud.Location = new System.Drawing.Point(164, 265);
            this.eclImw_localListenerPort_Nud.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.eclImw_localListenerPort_Nud.Name = "eclImw_localListenerPort_Nud";
            this.eclImw_localListenerPort_Nud.Size = new System.Drawing.Size(93, 20);
            this.eclImw_localListenerPort_Nud.TabIndex = 96;
            // 
            // eclImw_localListenerPort_Lbl
            // 
            this.eclImw_localListenerPort_Lbl.AutoSize = true;
            this.eclImw_localListenerPort_Lbl.Location = new System.Drawing.Point(25, 267);
            this.eclImw_localListenerPort_Lbl.Name = "eclImw_localListenerPort_Lbl";
            this.eclImw_localListenerPort_Lbl.Size = new System.Drawing.Size(100, 14);
            this.eclImw_localListenerPort_Lbl.TabIndex = 95;
            this.eclImw_localListenerPort_Lbl.Text = "Local Listener Port:";
            // 
            // eclImw_remoteListenerIp_Tb
            // 
            this.eclImw_remoteListenerIp_Tb.Location = new System.Drawing.Point(164, 176);
            this.eclImw_remoteListenerIp_Tb.Name = "eclImw_remoteListenerIp_Tb";
            this.eclImw_remoteListenerIp_Tb.Size = new System.Drawing.Size(183, 20);
            this.eclImw_remoteListenerIp_Tb.TabIndex = 94;
            // 
            // eclImw_remoteListenerIp_Lbl
            // 
            this.eclImw_remoteListenerIp_Lbl.AutoSize = true;
            this.eclImw_remoteListenerIp_Lbl.Location = new System.Drawing.Point(25, 179);
            this.eclImw_remoteListenerIp_Lbl.Name = "eclImw_remoteListenerIp_Lbl";
            this.eclImw_remoteListenerIp_Lbl.Size = new System.Drawing.Size(118, 14);
            this.eclImw_remoteListenerIp_Lbl.TabIndex = 93;
            this.eclImw_remoteListenerIp_Lbl.Text = "MI7 Remote Listener IP:";
            // 
            // eclIMedicWareLogo
            // 
            this.eclIMedicWareLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.eclIMedicWareLogo.Image = ((System.Drawing.Image)(resources.GetObject("eclIMedicWareLogo.Image")));
            this.eclIMedicWareLogo.Location = new System.Drawing.Point(6, 76);
            this.eclIMedicWareLogo.Name = "eclIMedicWareLogo";
            this.eclIMedicWareLogo.Size = new System.Drawing.Size(285, 53);
            this.eclIMedicWareLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.eclIMedicWareLogo.TabIndex = 82;
            this.eclIMedicWareLogo.TabStop = false;
            // 
            // eclSaveBtn
            // 
            this.eclSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.eclSaveBtn.ForeColor = System.Drawing.Color.White;
            this.eclSaveBtn.Location = new System.Drawing.Point(6, 295);
            this.eclSaveBtn.Name = "eclSaveBtn";
            this.eclSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.eclSaveBtn.TabIndex = 81;
            this.eclSaveBtn.Text = "Save";
            this.eclSaveBtn.UseVisualStyleBackColor = false;
            // 
            // eclEnableCb
            // 
            this.eclEnableCb.AutoSize = true;
            this.eclEnableCb.Location = new System.Drawing.Point(6, 137);
            this.eclEnableCb.Name = "eclEnableCb";
            this.eclEnableCb.Size = new System.Drawing.Size(58, 18);
            this.eclEnableCb.TabIndex = 78;
            this.eclEnableCb.Text = "Enable";
            this.eclEnableCb.UseVisualStyleBackColor = true;
            // 
            // eclLogo
            // 
            this.eclLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.eclLogo.Image = ((System.Drawing.Image)(resources.GetObject("eclLogo.Image")));
            this.eclLogo.Location = new System.Drawing.Point(6, 19);
            this.eclLogo.Name = "eclLogo";
            this.eclLogo.Size = new System.Drawing.Size(192, 51);
            this.eclLogo.TabIndex = 2;
            this.eclLogo.TabStop = false;
            // 
            // ellkayProgenityGB
            // 
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityInterval2Lbl);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityInterval3Lbl);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityIntervalLbl);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityIntervalNud);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityHelpLbl);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenitySaveBtn);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityAcctNumTB);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityAcctNumLbl);
            this.ellkayProgenityGB.Controls.Add(this.ellkayProgenityEnableCB);
            this.ellkayProgenityGB.Controls.Add(this.progenityLogoPB);
            this.ellkayProgenityGB.Controls.Add(this.ellkayLogoPB);
            this.ellkayProgenityGB.Enabled = false;
            this.ellkayProgenityGB.Location = new System.Drawing.Point(6, 6);
            this.ellkayProgenityGB.Name = "ellkayProgenityGB";
            this.ellkayProgenityGB.Size = new System.Drawing.Size(358, 305);
            this.ellkayProgenityGB.TabIndex = 0;
            this.ellkayProgenityGB.TabStop = false;
            this.ellkayProgenityGB.Text = "Progenity - ELLKAY";
            // 
            // ellkayProgenityInterval2Lbl
            // 
            this.ellkayProgenityInterval2Lbl.AutoSize = true;
            this.ellkayProgenityInterval2Lbl.Location = new System.Drawing.Point(93, 252);
            this.ellkayProgenityInterval2Lbl.Name = "ellkayProgenityInterval2Lbl";
            this.ellkayProgenityInterval2Lbl.Size = new System.Drawing.Size(35, 14);
            this.ellkayProgenityInterval2Lbl.TabIndex = 86;
            this.ellkayProgenityInterval2Lbl.Text = "every";
            // 
            // ellkayProgenityInterval3Lbl
            // 
            this.ellkayProgenityInterval3Lbl.AutoSize = true;
            this.ellkayProgenityInterval3Lbl.Location = new System.Drawing.Point(230, 252);
            this.ellkayProgenityInterval3Lbl.Name = "ellkayProgenityInterval3Lbl";
            this.ellkayProgenityInterval3Lbl.Size = new System.Drawing.Size(94, 14);
            this.ellkayProgenityInterval3Lbl.TabIndex = 85;
            this.ellkayProgenityInterval3Lbl.Text = "seconds (30-300)";
            // 
            // ellkayProgenityIntervalLbl
            // 
            this.ellkayProgenityIntervalLbl.AutoSize = true;
            this.ellkayProgenityIntervalLbl.Location = new System.Drawing.Point(24, 233);
            this.ellkayProgenityIntervalLbl.Name = "ellkayProgenityIntervalLbl";
            this.ellkayProgenityIntervalLbl.Size = new System.Drawing.Size(303, 14);
            this.ellkayProgenityIntervalLbl.TabIndex = 84;
            this.ellkayProgenityIntervalLbl.Text = "Result Check Interval (Notification of un-retrieved lab results):";
            // 
            // ellkayProgenityIntervalNud
            // 
            this.ellkayProgenityIntervalNud.Location = new System.Drawing.Point(133, 250);
            this.ellkayProgenityIntervalNud.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.ellkayProgenityIntervalNud.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.ellkayProgenityIntervalNud.Name = "ellkayProgenityIntervalNud";
            this.ellkayProgenityIntervalNud.Size = new System.Drawing.Size(91, 20);
            this.ellkayProgenityIntervalNud.TabIndex = 83;
            this.ellkayProgenityIntervalNud.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // ellkayProgenityHelpLbl
            // 
            this.ellkayProgenityHelpLbl.AutoSize = true;
            this.ellkayProgenityHelpLbl.Location = new System.Drawing.Point(24, 153);
            this.ellkayProgenityHelpLbl.Name = "ellkayProgenityHelpLbl";
            this.ellkayProgenityHelpLbl.Size = new System.Drawing.Size(303, 70);
            this.ellkayProgenityHelpLbl.TabIndex = 82;
            this.ellkayProgenityHelpLbl.Text = resources.GetString("ellkayProgenityHelpLbl.Text");
            // 
            // ellkayProgenitySaveBtn
            // 
            this.ellkayProgenitySaveBtn.BackColor = System.Drawing.Color.Navy;
            this.ellkayProgenitySaveBtn.ForeColor = System.Drawing.Color.White;
            this.ellkayProgenitySaveBtn.Location = new System.Drawing.Point(6, 276);
            this.ellkayProgenitySaveBtn.Name = "ellkayProgenitySaveBtn";
            this.ellkayProgenitySaveBtn.Size = new System.Drawing.Size(55, 23);
            this.ellkayProgenitySaveBtn.TabIndex = 81;
            this.ellkayProgenitySaveBtn.Text = "Save";
            this.ellkayProgenitySaveBtn.UseVisualStyleBackColor = false;
            // 
            // ellkayProgenityAcctNumTB
            // 
            this.ellkayProgenityAcctNumTB.Location = new System.Drawing.Point(133, 124);
            this.ellkayProgenityAcctNumTB.Name = "ellkayProgenityAcctNumTB";
            this.ellkayProgenityAcctNumTB.Size = new System.Drawing.Size(213, 20);
            this.ellkayProgenityAcctNumTB.TabIndex = 80;
            // 
            // ellkayProgenityAcctNumLbl
            // 
            this.ellkayProgenityAcctNumLbl.AutoSize = true;
            this.ellkayProgenityAcctNumLbl.Location = new System.Drawing.Point(24, 127);
            this.ellkayProgenityAcctNumLbl.Name = "ellkayProgenityAcctNumLbl";
            this.ellkayProgenityAcctNumLbl.Size = new System.Drawing.Size(103, 14);
            this.ellkayProgenityAcctNumLbl.TabIndex = 79;
            this.ellkayProgenityAcctNumLbl.Text = "Location Account #:";
            // 
            // ellkayProgenityEnableCB
            // 
            this.ellkayProgenityEnableCB.AutoSize = true;
            this.ellkayProgenityEnableCB.Location = new System.Drawing.Point(6, 98);
            this.ellkayProgenityEnableCB.Name = "ellkayProgenityEnableCB";
            this.ellkayProgenityEnableCB.Size = new System.Drawing.Size(58, 18);
            this.ellkayProgenityEnableCB.TabIndex = 78;
            this.ellkayProgenityEnableCB.Text = "Enable";
            this.ellkayProgenityEnableCB.UseVisualStyleBackColor = true;
            // 
            // progenityLogoPB
            // 
            this.progenityLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.progenityLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("progenityLogoPB.Image")));
            this.progenityLogoPB.Location = new System.Drawing.Point(6, 19);
            this.progenityLogoPB.Name = "progenityLogoPB";
            this.progenityLogoPB.Size = new System.Drawing.Size(192, 68);
            this.progenityLogoPB.TabIndex = 2;
            this.progenityLogoPB.TabStop = false;
            // 
            // ellkayLogoPB
            // 
            this.ellkayLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ellkayLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("ellkayLogoPB.Image")));
            this.ellkayLogoPB.Location = new System.Drawing.Point(204, 19);
            this.ellkayLogoPB.Name = "ellkayLogoPB";
            this.ellkayLogoPB.Size = new System.Drawing.Size(142, 57);
            this.ellkayLogoPB.TabIndex = 1;
            this.ellkayLogoPB.TabStop = false;
            // 
            // scrollLbl
            // 
            this.scrollLbl.AutoSize = true;
            this.scrollLbl.Location = new System.Drawing.Point(0, 672);
            this.scrollLbl.Name = "scrollLbl";
            this.scrollLbl.Size = new System.Drawing.Size(0, 14);
            this.scrollLbl.TabIndex = 92;
            // 
            // hieTP
            // 
            this.hieTP.Controls.Add(this.oneHealthPortGB);
            this.hieTP.Controls.Add(this.aoaMoreGB);
            this.hieTP.Controls.Add(this.myHealthGB);
            this.hieTP.Controls.Add(this.khieGB);
            this.hieTP.Location = new System.Drawing.Point(4, 25);
            this.hieTP.Name = "hieTP";
            this.hieTP.Padding = new System.Windows.Forms.Padding(3);
            this.hieTP.Size = new System.Drawing.Size(876, 608);
            this.hieTP.TabIndex = 4;
            this.hieTP.Text = "HIEs";
            this.hieTP.UseVisualStyleBackColor = true;
            // 
            // oneHealthPortGB
            // 
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortCompanyNameTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortCompanyNameLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortTinTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortTinLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortSaveBtn);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortHelpBtn);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortNpiTB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortNpiLbl);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortEnableCB);
            this.oneHealthPortGB.Controls.Add(this.oneHealthPortLogoPB);
            this.oneHealthPortGB.Location = new System.Drawing.Point(380, 157);
            this.oneHealthPortGB.Name = "oneHealthPortGB";
            this.oneHealthPortGB.Size = new System.Drawing.Size(367, 215);
            this.oneHealthPortGB.TabIndex = 83;
            this.oneHealthPortGB.TabStop = false;
            this.oneHealthPortGB.Text = "One Health Port (Washington)";
            // 
            // oneHealthPortCompanyNameTB
            // 
            this.oneHealthPortCompanyNameTB.Location = new System.Drawing.Point(117, 103);
            this.oneHealthPortCompanyNameTB.Name = "oneHealthPortCompanyNameTB";
            this.oneHealthPortCompanyNameTB.ReadOnly = true;
            this.oneHealthPortCompanyNameTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortCompanyNameTB.TabIndex = 81;
            // 
            // oneHealthPortCompanyNameLbl
            // 
            this.oneHealthPortCompanyNameLbl.AutoSize = true;
            this.oneHealthPortCompanyNameLbl.Location = new System.Drawing.Point(26, 106);
            this.oneHealthPortCompanyNameLbl.Name = "oneHealthPortCompanyNameLbl";
            this.oneHealthPortCompanyNameLbl.Size = new System.Drawing.Size(85, 14);
            this.oneHealthPortCompanyNameLbl.TabIndex = 80;
            this.oneHealthPortCompanyNameLbl.Text = "Company Name:";
            // 
            // oneHealthPortTinTB
            // 
            this.oneHealthPortTinTB.Location = new System.Drawing.Point(117, 155);
            this.oneHealthPortTinTB.Name = "oneHealthPortTinTB";
            this.oneHealthPortTinTB.ReadOnly = true;
            this.oneHealthPortTinTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortTinTB.TabIndex = 79;
            // 
            // oneHealthPortTinLbl
            // 
            this.oneHealthPortTinLbl.AutoSize = true;
            this.oneHealthPortTinLbl.Location = new System.Drawing.Point(86, 158);
            this.oneHealthPortTinLbl.Name = "oneHealthPortTinLbl";
            this.oneHealthPortTinLbl.Size = new System.Drawing.Size(25, 14);
            this.oneHealthPortTinLbl.TabIndex = 78;
            this.oneHealthPortTinLbl.Text = "TIN:";
            // 
            // oneHealthPortSaveBtn
            // 
            this.oneHealthPortSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.oneHealthPortSaveBtn.ForeColor = System.Drawing.Color.White;
            this.oneHealthPortSaveBtn.Location = new System.Drawing.Point(7, 186);
            this.oneHealthPortSaveBtn.Name = "oneHealthPortSaveBtn";
            this.oneHealthPortSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.oneHealthPortSaveBtn.TabIndex = 77;
            this.oneHealthPortSaveBtn.Text = "Save";
            this.oneHealthPortSaveBtn.UseVisualStyleBackColor = false;
            this.oneHealthPortSaveBtn.Click += new System.EventHandler(this.oneHealthPortSaveBtn_Click);
            // 
            // oneHealthPortHelpBtn
            // 
            this.oneHealthPortHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.oneHealthPortHelpBtn.ForeColor = System.Drawing.Color.White;
            this.oneHealthPortHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.oneHealthPortHelpBtn.Name = "oneHealthPortHelpBtn";
            this.oneHealthPortHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.oneHealthPortHelpBtn.TabIndex = 76;
            this.oneHealthPortHelpBtn.Text = "?";
            this.oneHealthPortHelpBtn.UseVisualStyleBackColor = false;
            this.oneHealthPortHelpBtn.Click += new System.EventHandler(this.oneHealthPortHelpBtn_Click);
            // 
            // oneHealthPortNpiTB
            // 
            this.oneHealthPortNpiTB.Location = new System.Drawing.Point(117, 129);
            this.oneHealthPortNpiTB.Name = "oneHealthPortNpiTB";
            this.oneHealthPortNpiTB.ReadOnly = true;
            this.oneHealthPortNpiTB.Size = new System.Drawing.Size(241, 20);
            this.oneHealthPortNpiTB.TabIndex = 7;
            // 
            // oneHealthPortNpiLbl
            // 
            this.oneHealthPortNpiLbl.AutoSize = true;
            this.oneHealthPortNpiLbl.Location = new System.Drawing.Point(86, 132);
            this.oneHealthPortNpiLbl.Name = "oneHealthPortNpiLbl";
            this.oneHealthPortNpiLbl.Size = new System.Drawing.Size(25, 14);
            this.oneHealthPortNpiLbl.TabIndex = 4;
            this.oneHealthPortNpiLbl.Text = "NPI:";
            // 
            // oneHealthPortEnableCB
            // 
            this.oneHealthPortEnableCB.AutoSize = true;
            this.oneHealthPortEnableCB.Location = new System.Drawing.Point(7, 82);
            this.oneHealthPortEnableCB.Name = "oneHealthPortEnableCB";
            this.oneHealthPortEnableCB.Size = new System.Drawing.Size(58, 18);
            this.oneHealthPortEnableCB.TabIndex = 1;
            this.oneHealthPortEnableCB.Text = "Enable";
            this.oneHealthPortEnableCB.UseVisualStyleBackColor = true;
            // 
            // oneHealthPortLogoPB
            // 
            this.oneHealthPortLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.oneHealthPortLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("oneHealthPortLogoPB.Image")));
            this.oneHealthPortLogoPB.Location = new System.Drawing.Point(7, 20);
            this.oneHealthPortLogoPB.Name = "oneHealthPortLogoPB";
            this.oneHealthPortLogoPB.Size = new System.Drawing.Size(290, 54);
            this.oneHealthPortLogoPB.TabIndex = 0;
            this.oneHealthPortLogoPB.TabStop = false;
            // 
            // aoaMoreGB
            // 
            this.aoaMoreGB.Controls.Add(this.muMeasuresLnkLbl);
            this.aoaMoreGB.Controls.Add(this.cqmDocLnkLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreCompanyNameTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreCompanyNameLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreTinTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreTinLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreSaveBtn);
            this.aoaMoreGB.Controls.Add(this.aoaMoreHelpBtn);
            this.aoaMoreGB.Controls.Add(this.aoaMoreNpiTB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreNpiLbl);
            this.aoaMoreGB.Controls.Add(this.aoaMoreEnableCB);
            this.aoaMoreGB.Controls.Add(this.aoaMoreLogoPB);
            this.aoaMoreGB.Location = new System.Drawing.Point(7, 249);
            this.aoaMoreGB.Name = "aoaMoreGB";
            this.aoaMoreGB.Size = new System.Drawing.Size(367, 280);
            this.aoaMoreGB.TabIndex = 82;
            this.aoaMoreGB.TabStop = false;
            this.aoaMoreGB.Text = "AOA MORE";
            // 
            // muMeasuresLnkLbl
            // 
            this.muMeasuresLnkLbl.AutoSize = true;
            this.muMeasuresLnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.muMeasuresLnkLbl.Location = new System.Drawing.Point(6, 120);
            this.muMeasuresLnkLbl.Name = "muMeasuresLnkLbl";
            this.muMeasuresLnkLbl.Size = new System.Drawing.Size(269, 16);
            this.muMeasuresLnkLbl.TabIndex = 83;
            this.muMeasuresLnkLbl.TabStop = true;
            this.muMeasuresLnkLbl.Text = "MU Measures (MIPS/AOA) Documentation";
            this.muMeasuresLnkLbl.Click += new System.EventHandler(this.muMeasuresDocLnkLbl_Click);
            // 
            // cqmDocLnkLbl
            // 
            this.cqmDocLnkLbl.AutoSize = true;
            this.cqmDocLnkLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cqmDocLnkLbl.Location = new System.Drawing.Point(6, 96);
            this.cqmDocLnkLbl.Name = "cqmDocLnkLbl";
            this.cqmDocLnkLbl.Size = new System.Drawing.Size(215, 16);
            this.cqmDocLnkLbl.TabIndex = 82;
            this.cqmDocLnkLbl.TabStop = true;
            this.cqmDocLnkLbl.Text = "CQM (MIPS/AOA) Documentation";
            this.cqmDocLnkLbl.Click += new System.EventHandler(this.cqmDocLnkLbl_Click);
            // 
            // aoaMoreCompanyNameTB
            // 
            this.aoaMoreCompanyNameTB.Location = new System.Drawing.Point(117, 166);
            this.aoaMoreCompanyNameTB.Name = "aoaMoreCompanyNameTB";
            this.aoaMoreCompanyNameTB.ReadOnly = true;
            this.aoaMoreCompanyNameTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreCompanyNameTB.TabIndex = 81;
            // 
            // aoaMoreCompanyNameLbl
            // 
            this.aoaMoreCompanyNameLbl.AutoSize = true;
            this.aoaMoreCompanyNameLbl.Location = new System.Drawing.Point(26, 169);
            this.aoaMoreCompanyNameLbl.Name = "aoaMoreCompanyNameLbl";
            this.aoaMoreCompanyNameLbl.Size = new System.Drawing.Size(85, 14);
            this.aoaMoreCompanyNameLbl.TabIndex = 80;
            this.aoaMoreCompanyNameLbl.Text = "Company Name:";
            // 
            // aoaMoreTinTB
            // 
            this.aoaMoreTinTB.Location = new System.Drawing.Point(117, 218);
            this.aoaMoreTinTB.Name = "aoaMoreTinTB";
            this.aoaMoreTinTB.ReadOnly = true;
            this.aoaMoreTinTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreTinTB.TabIndex = 79;
            // 
            // aoaMoreTinLbl
            // 
            this.aoaMoreTinLbl.AutoSize = true;
            this.aoaMoreTinLbl.Location = new System.Drawing.Point(86, 221);
            this.aoaMoreTinLbl.Name = "aoaMoreTinLbl";
            this.aoaMoreTinLbl.Size = new System.Drawing.Size(25, 14);
            this.aoaMoreTinLbl.TabIndex = 78;
            this.aoaMoreTinLbl.Text = "TIN:";
            // 
            // aoaMoreSaveBtn
            // 
            this.aoaMoreSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.aoaMoreSaveBtn.ForeColor = System.Drawing.Color.White;
            this.aoaMoreSaveBtn.Location = new System.Drawing.Point(7, 249);
            this.aoaMoreSaveBtn.Name = "aoaMoreSaveBtn";
            this.aoaMoreSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.aoaMoreSaveBtn.TabIndex = 77;
            this.aoaMoreSaveBtn.Text = "Save";
            this.aoaMoreSaveBtn.UseVisualStyleBackColor = false;
            this.aoaMoreSaveBtn.Click += new System.EventHandler(this.aoaMoreSaveBtn_Click);
            // 
            // aoaMoreHelpBtn
            // 
            this.aoaMoreHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.aoaMoreHelpBtn.ForeColor = System.Drawing.Color.White;
            this.aoaMoreHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.aoaMoreHelpBtn.Name = "aoaMoreHelpBtn";
            this.aoaMoreHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.aoaMoreHelpBtn.TabIndex = 76;
            this.aoaMoreHelpBtn.Text = "?";
            this.aoaMoreHelpBtn.UseVisualStyleBackColor = false;
            this.aoaMoreHelpBtn.Click += new System.EventHandler(this.aoaMoreHelpBtn_Click);
            // 
            // aoaMoreNpiTB
            // 
            this.aoaMoreNpiTB.Location = new System.Drawing.Point(117, 192);
            this.aoaMoreNpiTB.Name = "aoaMoreNpiTB";
            this.aoaMoreNpiTB.ReadOnly = true;
            this.aoaMoreNpiTB.Size = new System.Drawing.Size(241, 20);
            this.aoaMoreNpiTB.TabIndex = 7;
            // 
            // aoaMoreNpiLbl
            // 
            this.aoaMoreNpiLbl.AutoSize = true;
            this.aoaMoreNpiLbl.Location = new System.Drawing.Point(86, 195);
            this.aoaMoreNpiLbl.Name = "aoaMoreNpiLbl";
            this.aoaMoreNpiLbl.Size = new System.Drawing.Size(25, 14);
            this.aoaMoreNpiLbl.TabIndex = 4;
            this.aoaMoreNpiLbl.Text = "NPI:";
            // 
            // aoaMoreEnableCB
            // 
            this.aoaMoreEnableCB.AutoSize = true;
            this.aoaMoreEnableCB.Location = new System.Drawing.Point(7, 145);
            this.aoaMoreEnableCB.Name = "aoaMoreEnableCB";
            this.aoaMoreEnableCB.Size = new System.Drawing.Size(58, 18);
            this.aoaMoreEnableCB.TabIndex = 1;
            this.aoaMoreEnableCB.Text = "Enable";
            this.aoaMoreEnableCB.UseVisualStyleBackColor = true;
            // 
            // aoaMoreLogoPB
            // 
            this.aoaMoreLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.aoaMoreLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("aoaMoreLogoPB.Image")));
            this.aoaMoreLogoPB.Location = new System.Drawing.Point(7, 20);
            this.aoaMoreLogoPB.Name = "aoaMoreLogoPB";
            this.aoaMoreLogoPB.Size = new System.Drawing.Size(261, 66);
            this.aoaMoreLogoPB.TabIndex = 0;
            this.aoaMoreLogoPB.TabStop = false;
            // 
            // myHealthGB
            // 
            this.myHealthGB.Controls.Add(this.myHealthSaveBtn);
            this.myHealthGB.Controls.Add(this.myHealthHelpBtn);
            this.myHealthGB.Controls.Add(this.myHealthEnableCB);
            this.myHealthGB.Controls.Add(this.myHealthLogoPB);
            this.myHealthGB.Location = new System.Drawing.Point(380, 7);
            this.myHealthGB.Name = "myHealthGB";
            this.myHealthGB.Size = new System.Drawing.Size(254, 144);
            this.myHealthGB.TabIndex = 1;
            this.myHealthGB.TabStop = false;
            this.myHealthGB.Text = "MyHealth (Oklahoma)";
            // 
            // myHealthSaveBtn
            // 
            this.myHealthSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.myHealthSaveBtn.ForeColor = System.Drawing.Color.White;
            this.myHealthSaveBtn.Location = new System.Drawing.Point(7, 115);
            this.myHealthSaveBtn.Name = "myHealthSaveBtn";
            this.myHealthSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.myHealthSaveBtn.TabIndex = 77;
            this.myHealthSaveBtn.Text = "Save";
            this.myHealthSaveBtn.UseVisualStyleBackColor = false;
            this.myHealthSaveBtn.Click += new System.EventHandler(this.myHealthSaveBtn_Click);
            // 
            // myHealthHelpBtn
            // 
            this.myHealthHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.myHealthHelpBtn.ForeColor = System.Drawing.Color.White;
            this.myHealthHelpBtn.Location = new System.Drawing.Point(229, 10);
            this.myHealthHelpBtn.Name = "myHealthHelpBtn";
            this.myHealthHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.myHealthHelpBtn.TabIndex = 76;
            this.myHealthHelpBtn.Text = "?";
            this.myHealthHelpBtn.UseVisualStyleBackColor = false;
            this.myHealthHelpBtn.Click += new System.EventHandler(this.myHealthHelpBtn_Click);
            // 
            // myHealthEnableCB
            // 
            this.myHealthEnableCB.AutoSize = true;
            this.myHealthEnableCB.Location = new System.Drawing.Point(7, 91);
            this.myHealthEnableCB.Name = "myHealthEnableCB";
            this.myHealthEnableCB.Size = new System.Drawing.Size(58, 18);
            this.myHealthEnableCB.TabIndex = 1;
            this.myHealthEnableCB.Text = "Enable";
            this.myHealthEnableCB.UseVisualStyleBackColor = true;
            // 
            // myHealthLogoPB
            // 
            this.myHealthLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.myHealthLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("myHealthLogoPB.Image")));
            this.myHealthLogoPB.Location = new System.Drawing.Point(7, 20);
            this.myHealthLogoPB.Name = "myHealthLogoPB";
            this.myHealthLogoPB.Size = new System.Drawing.Size(193, 65);
            this.myHealthLogoPB.TabIndex = 0;
            this.myHealthLogoPB.TabStop = false;
            // 
            // khieGB
            // 
            this.khieGB.Controls.Add(this.khieUseChiefComplaintTbsLbl);
            this.khieGB.Controls.Add(this.khieUseChiefComplaintTbsCB);
            this.khieGB.Controls.Add(this.normetoLabel1);
            this.khieGB.Controls.Add(this.khieTestingCB);
            this.khieGB.Controls.Add(this.khieSaveBtn);
            this.khieGB.Controls.Add(this.khieHelpBtn);
            this.khieGB.Controls.Add(this.khieNpiTB);
            this.khieGB.Controls.Add(this.khiePartLocIdTB);
            this.khieGB.Controls.Add(this.khieBusinessNameTB);
            this.khieGB.Controls.Add(this.normetoLabel3);
            this.khieGB.Controls.Add(this.khiePartLocIdLbl);
            this.khieGB.Controls.Add(this.khieBusinessNameLbl);
            this.khieGB.Controls.Add(this.khieEnableCB);
            this.khieGB.Controls.Add(this.khieLogoPB);
            this.khieGB.Location = new System.Drawing.Point(7, 7);
            this.khieGB.Name = "khieGB";
            this.khieGB.Size = new System.Drawing.Size(367, 236);
            this.khieGB.TabIndex = 0;
            this.khieGB.TabStop = false;
            this.khieGB.Text = "Kentucky Health Information Exchange";
            // 
            // khieUseChiefComplaintTbsLbl
            // 
            this.khieUseChiefComplaintTbsLbl.AutoSize = true;
            this.khieUseChiefComplaintTbsLbl.Location = new System.Drawing.Point(169, 209);
            this.khieUseChiefComplaintTbsLbl.Name = "khieUseChiefComplaintTbsLbl";
            this.khieUseChiefComplaintTbsLbl.Size = new System.Drawing.Size(160, 14);
            this.khieUseChiefComplaintTbsLbl.TabIndex = 81;
            this.khieUseChiefComplaintTbsLbl.Text = "Use Chief Complaint TextBoxes:";
            this.khieUseChiefComplaintTbsLbl.Visible = false;
            // 
            // khieUseChiefComplaintTbsCB
            // 
            this.khieUseChiefComplaintTbsCB.AutoSize = true;
            this.khieUseChiefComplaintTbsCB.Location = new System.Drawing.Point(343, 210);
            this.khieUseChiefComplaintTbsCB.Name = "khieUseChiefComplaintTbsCB";
            this.khieUseChiefComplaintTbsCB.Size = new System.Drawing.Size(15, 14);
            this.khieUseChiefComplaintTbsCB.TabIndex = 80;
            this.khieUseChiefComplaintTbsCB.UseVisualStyleBackColor = true;
            this.khieUseChiefComplaintTbsCB.Visible = false;
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new System.Drawing.Point(67, 180);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new System.Drawing.Size(44, 14);
            this.normetoLabel1.TabIndex = 79;
            this.normetoLabel1.Text = "Testing:";
            // 
            // khieTestingCB
            // 
            this.khieTestingCB.AutoSize = true;
            this.khieTestingCB.Location = new System.Drawing.Point(117, 180);
            this.khieTestingCB.Name = "khieTestingCB";
            this.khieTestingCB.Size = new System.Drawing.Size(15, 14);
            this.khieTestingCB.TabIndex = 78;
            this.khieTestingCB.UseVisualStyleBackColor = true;
            // 
            // khieSaveBtn
            // 
            this.khieSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.khieSaveBtn.ForeColor = System.Drawing.Color.White;
            this.khieSaveBtn.Location = new System.Drawing.Point(7, 206);
            this.khieSaveBtn.Name = "khieSaveBtn";
            this.khieSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.khieSaveBtn.TabIndex = 77;
            this.khieSaveBtn.Text = "Save";
            this.khieSaveBtn.UseVisualStyleBackColor = false;
            this.khieSaveBtn.Click += new System.EventHandler(this.khieSaveBtn_Click);
            // 
            // khieHelpBtn
            // 
            this.khieHelpBtn.BackColor = System.Drawing.Color.Navy;
            this.khieHelpBtn.ForeColor = System.Drawing.Color.White;
            this.khieHelpBtn.Location = new System.Drawing.Point(342, 10);
            this.khieHelpBtn.Name = "khieHelpBtn";
            this.khieHelpBtn.Size = new System.Drawing.Size(20, 23);
            this.khieHelpBtn.TabIndex = 76;
            this.khieHelpBtn.Text = "?";
            this.khieHelpBtn.UseVisualStyleBackColor = false;
            this.khieHelpBtn.Click += new System.EventHandler(this.khieHelpBtn_Click);
            // 
            // khieNpiTB
            // 
            this.khieNpiTB.Location = new System.Drawing.Point(117, 153);
            this.khieNpiTB.Name = "khieNpiTB";
            this.khieNpiTB.ReadOnly = true;
            this.khieNpiTB.Size = new System.Drawing.Size(241, 20);
            this.khieNpiTB.TabIndex = 7;
            // 
            // khiePartLocIdTB
            // 
            this.khiePartLocIdTB.Location = new System.Drawing.Point(117, 127);
            this.khiePartLocIdTB.Name = "khiePartLocIdTB";
            this.khiePartLocIdTB.Size = new System.Drawing.Size(241, 20);
            this.khiePartLocIdTB.TabIndex = 6;
            // 
            // khieBusinessNameTB
            // 
            this.khieBusinessNameTB.Location = new System.Drawing.Point(117, 101);
            this.khieBusinessNameTB.Name = "khieBusinessNameTB";
            this.khieBusinessNameTB.Size = new System.Drawing.Size(241, 20);
            this.khieBusinessNameTB.TabIndex = 5;
            // 
            // normetoLabel3
            // 
            this.normetoLabel3.AutoSize = true;
            this.normetoLabel3.Location = new System.Drawing.Point(86, 156);
            this.normetoLabel3.Name = "normetoLabel3";
            this.normetoLabel3.Size = new System.Drawing.Size(25, 14);
            this.normetoLabel3.TabIndex = 4;
            this.normetoLabel3.Text = "NPI:";
            // 
            // khiePartLocIdLbl
            // 
            this.khiePartLocIdLbl.AutoSize = true;
            this.khiePartLocIdLbl.Location = new System.Drawing.Point(10, 130);
            this.khiePartLocIdLbl.Name = "khiePartLocIdLbl";
            this.khiePartLocIdLbl.Size = new System.Drawing.Size(101, 14);
            this.khiePartLocIdLbl.TabIndex = 3;
            this.khiePartLocIdLbl.Text = "Partner Location ID:";
            // 
            // khieBusinessNameLbl
            // 
            this.khieBusinessNameLbl.AutoSize = true;
            this.khieBusinessNameLbl.Location = new System.Drawing.Point(26, 104);
            this.khieBusinessNameLbl.Name = "khieBusinessNameLbl";
            this.khieBusinessNameLbl.Size = new System.Drawing.Size(85, 14);
            this.khieBusinessNameLbl.TabIndex = 2;
            this.khieBusinessNameLbl.Text = "Business Name:";
            // 
            // khieEnableCB
            // 
            this.khieEnableCB.AutoSize = true;
            this.khieEnableCB.Location = new System.Drawing.Point(7, 77);
            this.khieEnableCB.Name = "khieEnableCB";
            this.khieEnableCB.Size = new System.Drawing.Size(58, 18);
            this.khieEnableCB.TabIndex = 1;
            this.khieEnableCB.Text = "Enable";
            this.khieEnableCB.UseVisualStyleBackColor = true;
            // 
            // khieLogoPB
            // 
            this.khieLogoPB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.khieLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("khieLogoPB.Image")));
            this.khieLogoPB.Location = new System.Drawing.Point(7, 20);
            this.khieLogoPB.Name = "khieLogoPB";
            this.khieLogoPB.Size = new System.Drawing.Size(128, 51);
            this.khieLogoPB.TabIndex = 0;
            this.khieLogoPB.TabStop = false;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.label102);
            this.tabPage7.Controls.Add(this.useCodeSafeDeactive);
            this.tabPage7.Controls.Add(this.useCodeSafeActive);
            this.tabPage7.Controls.Add(this.label64);
            this.tabPage7.Controls.Add(this.pictureBox11);
            this.tabPage7.Controls.Add(this.button36);
        }
    }
}
