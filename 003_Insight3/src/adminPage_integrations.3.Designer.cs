namespace Insight3
{
	partial class adminPage_integrations
	{
		private void InitializeComponentPart6() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
            this.csUserKey.Size = new System.Drawing.Size(203, 20);
            this.csUserKey.TabIndex = 0;
            this.csUserKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.csUserKey_KeyDown);
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(417, 197);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(442, 396);
            this.label65.TabIndex = 182;
            // 
            // pictureBox11
            // 
            this.pictureBox11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox11.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox11.Image")));
            this.pictureBox11.Location = new System.Drawing.Point(420, 75);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(213, 52);
            this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox11.TabIndex = 180;
            this.pictureBox11.TabStop = false;
            this.pictureBox11.DoubleClick += new System.EventHandler(this.pictureBox11_DoubleClick);
            // 
            // tabPage2 (TELEMEDICINE TAB PAGE)
            // 
            this.tabPage2.Controls.Add(this.button39);
            this.tabPage2.Controls.Add(this.employeecb);
            this.tabPage2.Controls.Add(this.grpCD);
            this.tabPage2.Controls.Add(this.pictureBox13);
            this.tabPage2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(876, 608);
            this.tabPage2.TabIndex = 7;
            this.tabPage2.Text = "TeleMedicine";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button39
            // 
            this.button39.BackColor = System.Drawing.Color.Navy;
            this.button39.ForeColor = System.Drawing.Color.White;
            this.button39.Location = new System.Drawing.Point(300, 540);
            this.button39.Name = "button39";
            this.button39.Size = new System.Drawing.Size(91, 35);
            this.button39.TabIndex = 182;
            this.button39.Text = "Login";
            this.button39.UseVisualStyleBackColor = false;
            this.button39.Click += new System.EventHandler(this.button39_Click);
            // 
            // employeecb
            // 
            this.employeecb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.employeecb.Location = new System.Drawing.Point(106, 105);
            this.employeecb.Name = "employeecb";
            this.employeecb.Size = new System.Drawing.Size(296, 24);
            this.employeecb.TabIndex = 0;
            this.employeecb.SelectedIndexChanged += new System.EventHandler(this.employeecb_SelectedIndexChanged);
            this.employeecb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.employeecb_KeyDown);
            // 
            // grpCD
            // 
            this.grpCD.Controls.Add(this.cdTimeZone);
            this.grpCD.Controls.Add(this.label18);
            this.grpCD.Controls.Add(this.cdProfession);
            this.grpCD.Controls.Add(this.label17);
            this.grpCD.Controls.Add(this.label66);
            this.grpCD.Controls.Add(this.cdID);
            this.grpCD.Controls.Add(this.button38);
            this.grpCD.Controls.Add(this.cdCountry);
            this.grpCD.Controls.Add(this.label117);
            this.grpCD.Controls.Add(this.cdZip);
            this.grpCD.Controls.Add(this.cdState);
            this.grpCD.Controls.Add(this.cdPhone);
            this.grpCD.Controls.Add(this.cdContactEmail);
            this.grpCD.Controls.Add(this.cdCity);
            this.grpCD.Controls.Add(this.button37);
            this.grpCD.Controls.Add(this.label68);
            this.grpCD.Controls.Add(this.cdAddress);
            this.grpCD.Controls.Add(this.label106);
            this.grpCD.Controls.Add(this.label67);
            this.grpCD.Controls.Add(this.label115);
            this.grpCD.Controls.Add(this.label116);
            this.grpCD.Controls.Add(this.label114);
            this.grpCD.Controls.Add(this.cdFemale);
            this.grpCD.Controls.Add(this.cdMale);
            this.grpCD.Controls.Add(this.label107);
            this.grpCD.Controls.Add(this.cdDrPassword);
            this.grpCD.Controls.Add(this.label108);
            this.grpCD.Controls.Add(this.cdDrEmail);
            this.grpCD.Controls.Add(this.cdFirst);
            this.grpCD.Controls.Add(this.label109);
            this.grpCD.Controls.Add(this.label110);
            this.grpCD.Controls.Add(this.cdLast);
            this.grpCD.Location = new System.Drawing.Point(6, 92);
            this.grpCD.Name = "grpCD";
            this.grpCD.Size = new System.Drawing.Size(403, 484);
            this.grpCD.TabIndex = 1;
            this.grpCD.TabStop = false;
            this.grpCD.Text = "EyeCare Live Info";
            // 
            // cdTimeZone
            // 
            this.cdTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cdTimeZone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdTimeZone.Location = new System.Drawing.Point(100, 422);
            this.cdTimeZone.Name = "cdTimeZone";
            this.cdTimeZone.Size = new System.Drawing.Size(279, 24);
            this.cdTimeZone.TabIndex = 184;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(5, 425);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(68, 16);
            this.label18.TabIndex = 185;
            this.label18.Text = "Time Zone";
            // 
            // cdProfession
            // 
            this.cdProfession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cdProfession.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdProfession.Items.AddRange(new object[] {
            "",
            "O.D",
            "MD"});
            this.cdProfession.Location = new System.Drawing.Point(100, 394);
            this.cdProfession.Name = "cdProfession";
            this.cdProfession.Size = new System.Drawing.Size(279, 24);
            this.cdProfession.TabIndex = 182;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 397);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(69, 16);
            this.label17.TabIndex = 183;
            this.label17.Text = "Profession";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(6, 44);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(20, 16);
            this.label66.TabIndex = 181;
            this.label66.Text = "ID";
            this.label66.Visible = false;
            // 
            // cdID
            // 
            this.cdID.Location = new System.Drawing.Point(101, 41);
            this.cdID.Name = "cdID";
            this.cdID.ReadOnly = true;
            this.cdID.Size = new System.Drawing.Size(216, 22);
            this.cdID.TabIndex = 0;
            this.cdID.Visible = false;
            // 
            // button38
            // 
            this.button38.BackColor = System.Drawing.Color.Navy;
            this.button38.ForeColor = System.Drawing.Color.White;
            this.button38.Location = new System.Drawing.Point(171, 448);
            this.button38.Name = "button38";
            this.button38.Size = new System.Drawing.Size(91, 35);
            this.button38.TabIndex = 16;
            this.button38.Text = "Sign Up";
            this.button38.UseVisualStyleBackColor = false;
            this.button38.Click += new System.EventHandler(this.button38_Click);
            // 
            // cdCountry
            // 
            this.cdCountry.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdCountry.Location = new System.Drawing.Point(101, 307);
            this.cdCountry.Name = "cdCountry";
            this.cdCountry.Size = new System.Drawing.Size(216, 24);
            this.cdCountry.TabIndex = 13;
            this.cdCountry.Text = "US";
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(6, 310);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(53, 16);
            this.label117.TabIndex = 177;
            this.label117.Text = "Country";
            // 
            // cdZip
            // 
            this.cdZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdZip.Location = new System.Drawing.Point(163, 277);
            this.cdZip.Name = "cdZip";
            this.cdZip.Size = new System.Drawing.Size(99, 22);
            this.cdZip.TabIndex = 12;
            // 
            // cdState
            // 
            this.cdState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdState.Location = new System.Drawing.Point(101, 277);
            this.cdState.Name = "cdState";
            this.cdState.Size = new System.Drawing.Size(56, 24);
            this.cdState.TabIndex = 11;
            // 
            // cdPhone
            // 
            this.cdPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdPhone.HidePromptOnLeave = true;
            this.cdPhone.Location = new System.Drawing.Point(101, 338);
            this.cdPhone.Mask = "(999) 000-0000";
            this.cdPhone.Name = "cdPhone";
            this.cdPhone.Size = new System.Drawing.Size(279, 22);
            this.cdPhone.TabIndex = 15;
            // 
            // cdContactEmail
            // 
            this.cdContactEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdContactEmail.Location = new System.Drawing.Point(101, 366);
            this.cdContactEmail.MaxLength = 500;
            this.cdContactEmail.Name = "cdContactEmail";
            this.cdContactEmail.Size = new System.Drawing.Size(279, 22);
            this.cdContactEmail.TabIndex = 14;
            this.cdContactEmail.Visible = false;
            // 
            // cdCity
            // 
            this.cdCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdCity.Location = new System.Drawing.Point(101, 247);
            this.cdCity.Name = "cdCity";
            this.cdCity.Size = new System.Drawing.Size(279, 24);
            this.cdCity.TabIndex = 10;
            // 
            // button37
            // 
            this.button37.Location = new System.Drawing.Point(101, 193);
            this.button37.Name = "button37";
            this.button37.Size = new System.Drawing.Size(176, 23);
            this.button37.TabIndex = 8;
            this.button37.Text = "Import From Company";
            this.button37.UseVisualStyleBackColor = true;
            this.button37.Click += new System.EventHandler(this.button37_Click_1);
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(5, 343);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(71, 16);
            this.label68.TabIndex = 161;
            this.label68.Text = "Cell Phone";
            // 
            // cdAddress
            // 
            this.cdAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cdAddress.Location = new System.Drawing.Point(101, 219);
            this.cdAddress.Name = "cdAddress";
            this.cdAddress.Size = new System.Drawing.Size(279, 22);
            this.cdAddress.TabIndex = 9;
            // 
            // label106
            // 
            this.label106.Location = new System.Drawing.Point(6, 280);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(64, 16);
            this.label106.TabIndex = 175;
            this.label106.Text = "State/Zip";
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(5, 367);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(90, 16);
            this.label67.TabIndex = 160;
            this.label67.Text = "Contact Email";
            this.label67.Visible = false;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(6, 222);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(56, 16);
            this.label115.TabIndex = 173;
            this.label115.Text = "Address";
            // 
            // label116
            // 
            this.label116.AutoSize = true;
            this.label116.Location = new System.Drawing.Point(6, 250);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(31, 16);
            this.label116.TabIndex = 174;
            this.label116.Text = "City";
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(5, 117);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(50, 16);
            this.label114.TabIndex = 168;
            this.label114.Text = "Gender";
            // 
            // cdFemale
            // 
            this.cdFemale.AutoSize = true;
            this.cdFemale.Location = new System.Drawing.Point(236, 117);
            this.cdFemale.Name = "cdFemale";
            this.cdFemale.Size = new System.Drawing.Size(69, 20);
            this.cdFemale.TabIndex = 5;
            this.cdFemale.Text = "Female";
            this.cdFemale.UseVisualStyleBackColor = true;
            // 
            // cdMale
            // 
            this.cdMale.AutoSize = true;
            this.cdMale.Checked = true;
            this.cdMale.Location = new System.Drawing.Point(101, 117);
            this.cdMale.Name = "cdMale";
            this.cdMale.Size = new System.Drawing.Size(54, 20);
            this.cdMale.TabIndex = 4;
            this.cdMale.TabStop = true;
            this.cdMale.Text = "Male";
            this.cdMale.UseVisualStyleBackColor = true;
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(6, 169);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(65, 16);
            this.label107.TabIndex = 9;
            this.label107.Text = "Password";
            // 
            // cdDrPassword
            // 
            this.cdDrPassword.Location = new System.Drawing.Point(101, 169);
            this.cdDrPassword.Name = "cdDrPassword";
            this.cdDrPassword.PasswordChar = '*';
            this.cdDrPassword.Size = new System.Drawing.Size(216, 22);
            this.cdDrPassword.TabIndex = 7;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(6, 146);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(41, 16);
            this.label108.TabIndex = 7;
            this.label108.Text = "Email";
            // 
            // cdDrEmail
            // 
            this.cdDrEmail.Location = new System.Drawing.Point(101, 143);
            this.cdDrEmail.Name = "cdDrEmail";
            this.cdDrEmail.Size = new System.Drawing.Size(216, 22);
            this.cdDrEmail.TabIndex = 6;
            this.cdDrEmail.TextChanged += new System.EventHandler(this.cdDrEmail_TextChanged);
            // 
            // cdFirst
            // 
            this.cdFirst.Location = new System.Drawing.Point(101, 64);
            this.cdFirst.Name = "cdFirst";
            this.cdFirst.Size = new System.Drawing.Size(216, 22);
            this.cdFirst.TabIndex = 1;
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(6, 93);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(71, 16);
            this.label109.TabIndex = 5;
            this.label109.Text = "Last Name";
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(6, 67);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(72, 16);
            this.label110.TabIndex = 3;
            this.label110.Text = "First Name";
            // 
            // cdLast
            // 
            this.cdLast.Location = new System.Drawing.Point(101, 90);
            this.cdLast.Name = "cdLast";
            this.cdLast.Size = new System.Drawing.Size(216, 22);
            this.cdLast.TabIndex = 2;
            // 
            // pictureBox13
            // 
            this.pictureBox13.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox13.Image")));
            this.pictureBox13.Location = new System.Drawing.Point(15, 17);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(296, 69);
            this.pictureBox13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox13.TabIndex = 181;
            this.pictureBox13.TabStop = false;
            this.pictureBox13.Click += new System.EventHandler(this.pictureBox13_Click);
            // 
            // tabPage11 (KIOSK TAB PAGE)
            // 
            this.tabPage11.Controls.Add(this.groupBoxKiosk);
            this.tabPage11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage11.Location = new System.Drawing.Point(4, 25);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(876, 608);
            this.tabPage11.TabIndex = 8;
            this.tabPage11.Text = "Kiosk";
            this.tabPage11.UseVisualStyleBackColor = true;
            this.tabPage11.Click += new System.EventHandler(this.tabPage11_Click);
            // 
            // groupBoxKiosk
            // 
            this.groupBoxKiosk.Controls.Add(this.btnLoadKioskFile);
            this.groupBoxKiosk.Controls.Add(this.btnSaveKioskFile);
            this.groupBoxKiosk.Controls.Add(this.lblTestKioskNote);
            this.groupBoxKiosk.Controls.Add(this.btnKioskEdit);
            this.groupBoxKiosk.Controls.Add(this.button45);
            this.groupBoxKiosk.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxKiosk.Location = new System.Drawing.Point(21, 19);
            this.groupBoxKiosk.Name = "groupBoxKiosk";
            this.groupBoxKiosk.Size = new System.Drawing.Size(454, 204);
            this.groupBoxKiosk.TabIndex = 37;
            this.groupBoxKiosk.TabStop = false;
            this.groupBoxKiosk.Text = "Kiosk";
            // 
            // btnLoadKioskFile
            // 
            this.btnLoadKioskFile.BackColor = System.Drawing.Color.Transparent;
            this.btnLoadKioskFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoadKioskFile.ForeColor = System.Drawing.Color.Black;
            this.btnLoadKioskFile.Location = new System.Drawing.Point(15, 167);
            this.btnLoadKioskFile.Name = "btnLoadKioskFile";
            this.btnLoadKioskFile.Size = new System.Drawing.Size(116, 25);
            this.btnLoadKioskFile.TabIndex = 39;
            this.btnLoadKioskFile.Text = "Load Kiosk File";
            this.btnLoadKioskFile.UseVisualStyleBackColor = false;
            this.btnLoadKioskFile.Click += new System.EventHandler(this.btnLoadKioskFile_Click);
            // 
            // btnSaveKioskFile
            // 
            this.btnSaveKioskFile.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveKioskFile.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveKioskFile.ForeColor = System.Drawing.Color.Black;
            this.btnSaveKioskFile.Location = new System.Drawing.Point(15, 138);
            this.btnSaveKioskFile.Name = "btnSaveKioskFile";
            this.btnSaveKioskFile.Size = new System.Drawing.Size(116, 25);
            this.btnSaveKioskFile.TabIndex = 38;
            this.btnSaveKioskFile.Text = "Save Kiosk File";
            this.btnSaveKioskFile.UseVisualStyleBackColor = false;
            this.btnSaveKioskFile.Click += new System.EventHandler(this.btnSaveKioskFile_Click);
            // 
            // lblTestKioskNote
            // 
            this.lblTestKioskNote.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestKioskNote.Location = new System.Drawing.Point(176, 185);
            this.lblTestKioskNote.Name = "lblTestKioskNote";
            this.lblTestKioskNote.Size = new System.Drawing.Size(272, 14);
            this.lblTestKioskNote.TabIndex = 37;
            this.lblTestKioskNote.Text = "(Note: To test scanning, use the actual Kiosk)";
            this.lblTestKioskNote.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnKioskEdit
            // 
            this.btnKioskEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnKioskEdit.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnKioskEdit.ForeColor = System.Drawing.Color.Black;
            this.btnKioskEdit.Location = new System.Drawing.Point(15, 29);
            this.btnKioskEdit.Name = "btnKioskEdit";
            this.btnKioskEdit.Size = new System.Drawing.Size(424, 87);
            this.btnKioskEdit.TabIndex = 36;
            this.btnKioskEdit.Text = "EDIT KIOSK";
            this.btnKioskEdit.UseVisualStyleBackColor = false;
            this.btnKioskEdit.Click += new System.EventHandler(this.btnKioskEdit_Click);
            // 
            // button45
            // 
            this.button45.BackColor = System.Drawing.Color.Navy;
            this.button45.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button45.ForeColor = System.Drawing.Color.White;
            this.button45.Location = new System.Drawing.Point(185, 140);
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size(254, 44);
            this.button45.TabIndex = 23;
            this.button45.Text = "TEST KIOSK";
            this.button45.UseVisualStyleBackColor = false;
            this.button45.Click += new System.EventHandler(this.button45_Click);
            // 
            // secureMessaging_tp (SECURE MESSAGING TAB PAGE)
            // 
            this.secureMessaging_tp.Controls.Add(this.kno2_gb);
            this.secureMessaging_tp.Location = new System.Drawing.Point(4, 25);
            this.secureMessaging_tp.Name = "secureMessaging_tp";
            this.secureMessaging_tp.Size = new System.Drawing.Size(876, 608);
            this.secureMessaging_tp.TabIndex = 9;
            this.secureMessaging_tp.Text = "Secure Messaging";
            this.secureMessaging_tp.UseVisualStyleBackColor = true;
            // 
            // kno2_gb
            // 
            this.kno2_gb.Controls.Add(this.kno2_interval2_lbl);
            this.kno2_gb.Controls.Add(this.kno2_interval3_lbl);
            this.kno2_gb.Controls.Add(this.kno2_interval_lbl);
            this.kno2_gb.Controls.Add(this.kno2_interval_nud);
            this.kno2_gb.Controls.Add(this.kno2_automatic_radBtn);
            this.kno2_gb.Controls.Add(this.kno2_manual_radBtn);
            this.kno2_gb.Controls.Add(this.kno2_msgRetrievalType_lbl);
            this.kno2_gb.Controls.Add(this.kno2_appId_tb);
            this.kno2_gb.Controls.Add(this.kno2_appId_lbl);
            this.kno2_gb.Controls.Add(this.kno2_clientSecret_tb);
            this.kno2_gb.Controls.Add(this.kno2_clientSecret_lbl);
            this.kno2_gb.Controls.Add(this.kno2_clientId_tb);
            this.kno2_gb.Controls.Add(this.kno2_clientId_lbl);
            this.kno2_gb.Controls.Add(this.kno2_baseUri_tb);
            this.kno2_gb.Controls.Add(this.kno2_baseUri_lbl);
            this.kno2_gb.Controls.Add(this.kno2_save_btn);
            this.kno2_gb.Controls.Add(this.kno2_enable_cb);
            this.kno2_gb.Controls.Add(this.kno2_logo_pb);
            this.kno2_gb.Location = new System.Drawing.Point(3, 3);
            this.kno2_gb.Name = "kno2_gb";
            this.kno2_gb.Size = new System.Drawing.Size(413, 365);
            this.kno2_gb.TabIndex = 2;
            this.kno2_gb.TabStop = false;
            this.kno2_gb.Text = "Kno2";
            // 
            // kno2_interval2_lbl
            // 
            this.kno2_interval2_lbl.AutoSize = true;
            this.kno2_interval2_lbl.Location = new System.Drawing.Point(151, 306);
            this.kno2_interval2_lbl.Name = "kno2_interval2_lbl";
            this.kno2_interval2_lbl.Size = new System.Drawing.Size(35, 14);
            this.kno2_interval2_lbl.TabIndex = 96;
            this.kno2_interval2_lbl.Text = "every";
            // 
            // kno2_interval3_lbl
            // 
            this.kno2_interval3_lbl.AutoSize = true;
            this.kno2_interval3_lbl.Location = new System.Drawing.Point(288, 306);
            this.kno2_interval3_lbl.Name = "kno2_interval3_lbl";
            this.kno2_interval3_lbl.Size = new System.Drawing.Size(67, 14);
            this.kno2_interval3_lbl.TabIndex = 95;
            this.kno2_interval3_lbl.Text = "minutes (1+)";
            // 
            // kno2_interval_lbl
            // 
            this.kno2_interval_lbl.AutoSize = true;
            this.kno2_interval_lbl.Location = new System.Drawing.Point(82, 287);
            this.kno2_interval_lbl.Name = "kno2_interval_lbl";
            this.kno2_interval_lbl.Size = new System.Drawing.Size(172, 14);
            this.kno2_interval_lbl.TabIndex = 94;
            this.kno2_interval_lbl.Text = "Message Import Availability Check:";
            // 
            // kno2_interval_nud
            // 
            this.kno2_interval_nud.Location = new System.Drawing.Point(191, 304);
            this.kno2_interval_nud.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.kno2_interval_nud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.kno2_interval_nud.Name = "kno2_interval_nud";
            this.kno2_interval_nud.Size = new System.Drawing.Size(91, 20);
            this.kno2_interval_nud.TabIndex = 93;
            this.kno2_interval_nud.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // kno2_automatic_radBtn
            // 
            this.kno2_automatic_radBtn.AutoSize = true;
            this.kno2_automatic_radBtn.Location = new System.Drawing.Point(46, 266);
            this.kno2_automatic_radBtn.Name = "kno2_automatic_radBtn";
            this.kno2_automatic_radBtn.Size = new System.Drawing.Size(139, 18);
            this.kno2_automatic_radBtn.TabIndex = 92;
            this.kno2_automatic_radBtn.Text = "Automatic (and Manual)";
            this.kno2_automatic_radBtn.UseVisualStyleBackColor = true;
            // 
            // kno2_manual_radBtn
            // 
            this.kno2_manual_radBtn.AutoSize = true;
            this.kno2_manual_radBtn.Checked = true;
            this.kno2_manual_radBtn.Location = new System.Drawing.Point(46, 242);
            this.kno2_manual_radBtn.Name = "kno2_manual_radBtn";
            this.kno2_manual_radBtn.Size = new System.Drawing.Size(59, 18);
            this.kno2_manual_radBtn.TabIndex = 91;
            this.kno2_manual_radBtn.TabStop = true;
            this.kno2_manual_radBtn.Text = "Manual";
            this.kno2_manual_radBtn.UseVisualStyleBackColor = true;
            // 
            // kno2_msgRetrievalType_lbl
            // 
            this.kno2_msgRetrievalType_lbl.AutoSize = true;
            this.kno2_msgRetrievalType_lbl.Location = new System.Drawing.Point(6, 221);
            this.kno2_msgRetrievalType_lbl.Name = "kno2_msgRetrievalType_lbl";
            this.kno2_msgRetrievalType_lbl.Size = new System.Drawing.Size(125, 14);
            this.kno2_msgRetrievalType_lbl.TabIndex = 90;
            this.kno2_msgRetrievalType_lbl.Text = "Message Retrieval Type:";
            // 
            // kno2_appId_tb
            // 
            this.kno2_appId_tb.Location = new System.Drawing.Point(85, 183);
            this.kno2_appId_tb.Name = "kno2_appId_tb";
            this.kno2_appId_tb.Size = new System.Drawing.Size(318, 20);
            this.kno2_appId_tb.TabIndex = 89;
            // 
            // kno2_appId_lbl
            // 
            this.kno2_appId_lbl.AutoSize = true;
            this.kno2_appId_lbl.Location = new System.Drawing.Point(6, 186);
            this.kno2_appId_lbl.Name = "kno2_appId_lbl";
            this.kno2_appId_lbl.Size = new System.Drawing.Size(42, 14);
            this.kno2_appId_lbl.TabIndex = 88;
            this.kno2_appId_lbl.Text = "App ID:";
            // 
            // kno2_clientSecret_tb
            // 
            this.kno2_clientSecret_tb.Location = new System.Drawing.Point(85, 157);
            this.kno2_clientSecret_tb.Name = "kno2_clientSecret_tb";
            this.kno2_clientSecret_tb.Size = new System.Drawing.Size(318, 20);
            this.kno2_clientSecret_tb.TabIndex = 87;
            // 
            // kno2_clientSecret_lbl
            // 
            this.kno2_clientSecret_lbl.AutoSize = true;
            this.kno2_clientSecret_lbl.Location = new System.Drawing.Point(6, 160);
            this.kno2_clientSecret_lbl.Name = "kno2_clientSecret_lbl";
            this.kno2_clientSecret_lbl.Size = new System.Drawing.Size(71, 14);
            this.kno2_clientSecret_lbl.TabIndex = 86;
            this.kno2_clientSecret_lbl.Text = "Client Secret:";
            // 
            // kno2_clientId_tb
            // 
            this.kno2_clientId_tb.Location = new System.Drawing.Point(85, 131);
            this.kno2_clientId_tb.Name = "kno2_clientId_tb";
            this.kno2_clientId_tb.Size = new System.Drawing.Size(318, 20);
            this.kno2_clientId_tb.TabIndex = 85;
            // 
            // kno2_clientId_lbl
            // 
            this.kno2_clientId_lbl.AutoSize = true;
            this.kno2_clientId_lbl.Location = new System.Drawing.Point(6, 134);
            this.kno2_clientId_lbl.Name = "kno2_clientId_lbl";
            this.kno2_clientId_lbl.Size = new System.Drawing.Size(48, 14);
            this.kno2_clientId_lbl.TabIndex = 84;
            this.kno2_clientId_lbl.Text = "Client ID:";
            // 
            // kno2_baseUri_tb
            // 
            this.kno2_baseUri_tb.Location = new System.Drawing.Point(85, 105);
            this.kno2_baseUri_tb.Name = "kno2_baseUri_tb";
            this.kno2_baseUri_tb.Size = new System.Drawing.Size(318, 20);
            this.kno2_baseUri_tb.TabIndex = 83;
            // 
            // kno2_baseUri_lbl
            // 
            this.kno2_baseUri_lbl.AutoSize = true;
            this.kno2_baseUri_lbl.Location = new System.Drawing.Point(6, 108);
            this.kno2_baseUri_lbl.Name = "kno2_baseUri_lbl";
            this.kno2_baseUri_lbl.Size = new System.Drawing.Size(54, 14);
            this.kno2_baseUri_lbl.TabIndex = 82;
            this.kno2_baseUri_lbl.Text = "Base URI:";
            // 
            // kno2_save_btn
            // 
            this.kno2_save_btn.BackColor = System.Drawing.Color.Navy;
            this.kno2_save_btn.ForeColor = System.Drawing.Color.White;
            this.kno2_save_btn.Location = new System.Drawing.Point(6, 330);
            this.kno2_save_btn.Name = "kno2_save_btn";
            this.kno2_save_btn.Size = new System.Drawing.Size(55, 23);
            this.kno2_save_btn.TabIndex = 81;
            this.kno2_save_btn.Text = "Save";
            this.kno2_save_btn.UseVisualStyleBackColor = false;
            // 
            // kno2_enable_cb
            // 
            this.kno2_enable_cb.AutoSize = true;
            this.kno2_enable_cb.Location = new System.Drawing.Point(6, 76);
            this.kno2_enable_cb.Name = "kno2_enable_cb";
            this.kno2_enable_cb.Size = new System.Drawing.Size(58, 18);
            this.kno2_enable_cb.TabIndex = 78;
            this.kno2_enable_cb.Text = "Enable";
            this.kno2_enable_cb.UseVisualStyleBackColor = true;
            // 
            // kno2_logo_pb
            // 
            this.kno2_logo_pb.BackColor = System.Drawing.Color.Black;
            this.kno2_logo_pb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.kno2_logo_pb.Image = ((System.Drawing.Image)(resources.GetObject("kno2_logo_pb.Image")));
            this.kno2_logo_pb.Location = new System.Drawing.Point(6, 19);
            this.kno2_logo_pb.Name = "kno2_logo_pb";
            this.kno2_logo_pb.Size = new System.Drawing.Size(93, 30);
            this.kno2_logo_pb.TabIndex = 2;
            this.kno2_logo_pb.TabStop = false;
            // 
            // tabPageMetrics (3rd PARTY METRICS TAB PAGE)
            // 
            this.tabPageMetrics.Controls.Add(this.groupBox10);
            this.tabPageMetrics.Location = new System.Drawing.Point(4, 25);
            this.tabPageMetrics.Name = "tabPageMetrics";
            this.tabPageMetrics.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMetrics.Size = new System.Drawing.Size(876, 608);
            this.tabPageMetrics.TabIndex = 11;
            this.tabPageMetrics.Text = "3rd Party Metrics";
            this.tabPageMetrics.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.button58);
            this.groupBox10.Controls.Add(this.pictureBox7);
            this.groupBox10.Controls.Add(this.txt_Glimpse_web);
            this.groupBox10.Controls.Add(this.label29);
            this.groupBox10.Controls.Add(this.label20);
            this.groupBox10.Controls.Add(this.button57);
            this.groupBox10.Controls.Add(this.button56);
            this.groupBox10.Controls.Add(this.lbl_Glimpse);
            this.groupBox10.Controls.Add(this.txt_GlimpsePhone);
            this.groupBox10.Controls.Add(this.label21);
            this.groupBox10.Controls.Add(this.label22);
            this.groupBox10.Controls.Add(this.txt_GlimpseEmail);
            this.groupBox10.Controls.Add(this.label23);
            this.groupBox10.Controls.Add(this.txt_GlimpseLast);
            this.groupBox10.Controls.Add(this.txt_GlimpsePractice);
            this.groupBox10.Controls.Add(this.label25);
            this.groupBox10.Controls.Add(this.txt_GlimpseFirst);
            this.groupBox10.Location = new System.Drawing.Point(6, 6);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(353, 332);
            this.groupBox10.TabIndex = 0;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Glimpse";
            // 
            // button58
            // 
            this.button58.BackColor = System.Drawing.Color.Navy;
            this.button58.ForeColor = System.Drawing.Color.White;
            this.button58.Location = new System.Drawing.Point(6, 279);
            this.button58.Name = "button58";
            this.button58.Size = new System.Drawing.Size(53, 23);
            this.button58.TabIndex = 187;
            this.button58.Text = "Login";
            this.button58.UseVisualStyleBackColor = false;
            this.button58.Click += new System.EventHandler(this.button58_Click);
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(12, 10);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(323, 80);
            this.pictureBox7.TabIndex = 186;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.DoubleClick += new System.EventHandler(this.pictureBox7_DoubleClick_1);
            // 
            // txt_Glimpse_web
            // 
            this.txt_Glimpse_web.Location = new System.Drawing.Point(113, 245);
            this.txt_Glimpse_web.Name = "txt_Glimpse_web";
            this.txt_Glimpse_web.Size = new System.Drawing.Size(216, 20);
            this.txt_Glimpse_web.TabIndex = 6;
            this.txt_Glimpse_web.TextChanged += new System.EventHandler(this.txt_Glimpse_web_TextChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(16, 248);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(94, 14);
            this.label29.TabIndex = 185;
            this.label29.Text = "Website (optional)";
            this.label29.Click += new System.EventHandler(this.label29_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(9, 305);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(118, 14);
            this.label20.TabIndex = 183;
            this.label20.Text = "Registered Date : None";
            this.label20.Click += new System.EventHandler(this.label20_Click);
            // 
            // button57
            // 
            this.button57.BackColor = System.Drawing.Color.Navy;
            this.button57.ForeColor = System.Drawing.Color.White;
            this.button57.Location = new System.Drawing.Point(209, 279);
            this.button57.Name = "button57";
            this.button57.Size = new System.Drawing.Size(120, 23);
            this.button57.TabIndex = 7;
            this.button57.Text = "Submit Data";
            this.button57.UseVisualStyleBackColor = false;
            this.button57.Click += new System.EventHandler(this.button57_Click);
            // 
            // button56
            // 
            this.button56.BackColor = System.Drawing.Color.Navy;
            this.button56.ForeColor = System.Drawing.Color.White;
            this.button56.Location = new System.Drawing.Point(0, 91);
            this.button56.Name = "button56";
            this.button56.Size = new System.Drawing.Size(142, 23);
            this.button56.TabIndex = 0;
            this.button56.Text = "Import from Company";
            this.button56.UseVisualStyleBackColor = false;
            this.button56.Click += new System.EventHandler(this.button56_Click);
            // 
            // lbl_Glimpse
            // 
            this.lbl_Glimpse.AutoSize = true;
            this.lbl_Glimpse.Location = new System.Drawing.Point(17, 117);
            this.lbl_Glimpse.Name = "lbl_Glimpse";
            this.lbl_Glimpse.Size = new System.Drawing.Size(76, 14);
            this.lbl_Glimpse.TabIndex = 180;
            this.lbl_Glimpse.Text = "Practice Name";
            this.lbl_Glimpse.Click += new System.EventHandler(this.lbl_Glimpse_Click);
            // 
            // txt_GlimpsePhone
            // 
            this.txt_GlimpsePhone.Location = new System.Drawing.Point(113, 219);
            this.txt_GlimpsePhone.Name = "txt_GlimpsePhone";
            this.txt_GlimpsePhone.Size = new System.Drawing.Size(216, 20);
            this.txt_GlimpsePhone.TabIndex = 5;
            this.txt_GlimpsePhone.TextChanged += new System.EventHandler(this.txt_GlimpsePhone_TextChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(16, 222);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 14);
            this.label21.TabIndex = 177;
            this.label21.Text = "Phone";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(17, 169);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(58, 14);
            this.label22.TabIndex = 176;
            this.label22.Text = "Last Name";
            this.label22.Click += new System.EventHandler(this.label22_Click);
            // 
            // txt_GlimpseEmail
            // 
            this.txt_GlimpseEmail.Location = new System.Drawing.Point(113, 192);
            this.txt_GlimpseEmail.Name = "txt_GlimpseEmail";
            this.txt_GlimpseEmail.Size = new System.Drawing.Size(216, 20);
            this.txt_GlimpseEmail.TabIndex = 4;
            this.txt_GlimpseEmail.TextChanged += new System.EventHandler(this.txt_GlimpseEmail_TextChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 195);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(31, 14);
            this.label23.TabIndex = 173;
            this.label23.Text = "Email";
            // 
            // txt_GlimpseLast
            // 
            this.txt_GlimpseLast.Location = new System.Drawing.Point(113, 166);
            this.txt_GlimpseLast.Name = "txt_GlimpseLast";
            this.txt_GlimpseLast.Size = new System.Drawing.Size(216, 20);
            this.txt_GlimpseLast.TabIndex = 3;
            this.txt_GlimpseLast.TextChanged += new System.EventHandler(this.txt_GlimpseLast_TextChanged);
            // 
            // txt_GlimpsePractice
            // 
            this.txt_GlimpsePractice.Location = new System.Drawing.Point(113, 114);
            this.txt_GlimpsePractice.Name = "txt_GlimpsePractice";
            this.txt_GlimpsePractice.Size = new System.Drawing.Size(216, 20);
            this.txt_GlimpsePractice.TabIndex = 1;
            this.txt_GlimpsePractice.TextChanged += new System.EventHandler(this.txt_GlimpsePractice_TextChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(17, 143);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(58, 14);
            this.label25.TabIndex = 171;
            this.label25.Text = "First Name";
            this.label25.Click += new System.EventHandler(this.label25_Click);
            // 
            // txt_GlimpseFirst
            // 
            this.txt_GlimpseFirst.Location = new System.Drawing.Point(113, 140);
            this.txt_GlimpseFirst.Name = "txt_GlimpseFirst";
            this.txt_GlimpseFirst.Size = new System.Drawing.Size(216, 20);
            this.txt_GlimpseFirst.TabIndex = 2;
            this.txt_GlimpseFirst.TextChanged += new System.EventHandler(this.txt_GlimpseFirst_TextChanged);
            // 
            // tp_QuickBooks (QUICKBOOKS TAB PAGE)
            // 
            this.tp_QuickBooks.Controls.Add(this.panel4);
            this.tp_QuickBooks.Location = new System.Drawing.Point(4, 25);
            this.tp_QuickBooks.Name = "tp_QuickBooks";
            this.tp_QuickBooks.Padding = new System.Windows.Forms.Padding(3);
            this.tp_QuickBooks.Size = new System.Drawing.Size(876, 608);
            this.tp_QuickBooks.TabIndex = 10;
            this.tp_QuickBooks.Text = "QuickBooks";
            this.tp_QuickBooks.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.qb_forceUpdate_cb);
            this.panel4.Controls.Add(this.lbl_Qb_AuthStatus);
            this.panel4.Controls.Add(this.lbl_Qb_AuthTitle);
            this.panel4.Controls.Add(this.btn_Qb_AuthAccess);
            this.panel4.Controls.Add(this.btn_Qb_RunApp);
            this.panel4.Location = new System.Drawing.Point(20, 19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(197, 131);
            this.panel4.TabIndex = 1;
            // 
            // qb_forceUpdate_cb
            // 
            this.qb_forceUpdate_cb.AutoSize = true;
            this.qb_forceUpdate_cb.Location = new System.Drawing.Point(22, 100);
            this.qb_forceUpdate_cb.Name = "qb_forceUpdate_cb";
            this.qb_forceUpdate_cb.Size = new System.Drawing.Size(91, 18);
            this.qb_forceUpdate_cb.TabIndex = 4;
            this.qb_forceUpdate_cb.Text = "Force Update";
            this.qb_forceUpdate_cb.UseVisualStyleBackColor = true;
            // 
            // lbl_Qb_AuthStatus
            // 
            this.lbl_Qb_AuthStatus.AutoSize = true;
            this.lbl_Qb_AuthStatus.ForeColor = System.Drawing.Color.Red;
            this.lbl_Qb_AuthStatus.Location = new System.Drawing.Point(112, 15);
            this.lbl_Qb_AuthStatus.Name = "lbl_Qb_AuthStatus";
            this.lbl_Qb_AuthStatus.Size = new System.Drawing.Size(65, 14);
            this.lbl_Qb_AuthStatus.TabIndex = 3;
            this.lbl_Qb_AuthStatus.Text = "Not Granted";
            // 
            // lbl_Qb_AuthTitle
            // 
            this.lbl_Qb_AuthTitle.AutoSize = true;
            this.lbl_Qb_AuthTitle.Location = new System.Drawing.Point(3, 15);
            this.lbl_Qb_AuthTitle.Name = "lbl_Qb_AuthTitle";
            this.lbl_Qb_AuthTitle.Size = new System.Drawing.Size(108, 14);
            this.lbl_Qb_AuthTitle.TabIndex = 2;
            this.lbl_Qb_AuthTitle.Text = "Authorization Status:";
            // 
            // btn_Qb_AuthAccess
            // 
            this.btn_Qb_AuthAccess.Enabled = false;
            this.btn_Qb_AuthAccess.Location = new System.Drawing.Point(20, 41);
            this.btn_Qb_AuthAccess.Name = "btn_Qb_AuthAccess";
            this.btn_Qb_AuthAccess.Size = new System.Drawing.Size(146, 23);
            this.btn_Qb_AuthAccess.TabIndex = 1;
            this.btn_Qb_AuthAccess.Text = "Authorize Access";
            this.btn_Qb_AuthAccess.UseVisualStyleBackColor = true;
            this.btn_Qb_AuthAccess.Click += new System.EventHandler(this.btn_Qb_AuthAccess_Click);
            // 
            // btn_Qb_RunApp
            // 
            this.btn_Qb_RunApp.Location = new System.Drawing.Point(20, 70);
            this.btn_Qb_RunApp.Name = "btn_Qb_RunApp";
            this.btn_Qb_RunApp.Size = new System.Drawing.Size(146, 23);
            this.btn_Qb_RunApp.TabIndex = 0;
            this.btn_Qb_RunApp.Text = "Open QuickBooks Reports";
            this.btn_Qb_RunApp.UseVisualStyleBackColor = true;
            this.btn_Qb_RunApp.Click += new System.EventHandler(this.btn_Qb_RunApp_Click);
            // 
            // abbStatus
            // 
            this.abbStatus.AutoSize = true;
            this.abbStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abbStatus.Location = new System.Drawing.Point(600, 0);
            this.abbStatus.Name = "abbStatus";
            this.abbStatus.Size = new System.Drawing.Size(0, 18);
            this.abbStatus.TabIndex = 4;
            this.abbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Series";
            this.columnHeader8.Width = 178;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Billing Code";
            this.columnHeader9.Width = 176;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "Series";
            this.columnHeader30.Width = 178;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Billing Code";
            this.columnHeader31.Width = 176;
            // 
            // adminPage_integrations
            // 
            this.Controls.Add(this.abbStatus);
            this.Controls.Add(this.tabControl5);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "adminPage_integrations";
            this.Load += new System.EventHandler(this.adminPage_dvi_Load);
            this.tabControl5.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl3.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).EndInit();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.dviRemoGB.ResumeLayout(false);
            this.dviRemoGB.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridField1)).EndInit();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.satisfiedPanel.ResumeLayout(false);
            this.satisfiedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.normetoGroupBox4.ResumeLayout(false);
            this.tabControl6.ResumeLayout(false);
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox24)).EndInit();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
            this.normetoGroupBox3.ResumeLayout(false);
            this.normetoGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optikamDays)).EndInit();
            this.cniGroupBox2.ResumeLayout(false);
            this.cniGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            this.cniGroupBox1.ResumeLayout(false);
            this.cniGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).EndInit();
            this.zfGB.ResumeLayout(false);
            this.zfGB.PerformLayout();
            this.zfOtherSettingsGB.ResumeLayout(false);
            this.zfOtherSettingsGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zfPatIdMinNumofDigitsNUD)).EndInit();
            this.zfMachineSettingsGB.ResumeLayout(false);
            this.zfMachineSettingsGB.PerformLayout();
            this.zfUserSettingsGB.ResumeLayout(false);
            this.zfUserSettingsGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            this.other2Tp.ResumeLayout(false);
            this.other2Tp.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.eCwMi7_Gb.ResumeLayout(false);
            this.eCwMi7_Gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eCwMi7_remoteListenerPort_Nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCwMi7_localListenerPort_Nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCwMi7_mi7Logo_Pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eCwMi7_eCwLogo_Pb)).EndInit();
            this.eclGb.ResumeLayout(false);
            this.eclGb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eclImw_remoteListenerPort_Nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eclImw_localListenerPort_Nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eclIMedicWareLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eclLogo)).EndInit();
            this.ellkayProgenityGB.ResumeLayout(false);
            this.ellkayProgenityGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ellkayProgenityIntervalNud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progenityLogoPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ellkayLogoPB)).EndInit();
            this.other3Tp.ResumeLayout(false);
            this.gartelixFhirServer_gb.ResumeLayout(false);
            this.gartelixFhirServer_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gartelixFhirServer_pb)).EndInit();
            this.hieTP.ResumeLayout(false);
            this.hie_tabCtrl.ResumeLayout(false);
            this.hie_page1_tp.ResumeLayout(false);
            this.khieGB.ResumeLayout(false);
            this.khieGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.khieLogoPB)).EndInit();
            this.myHealthGB.ResumeLayout(false);
            this.myHealthGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myHealthLogoPB)).EndInit();
            this.oneHealthPortGB.ResumeLayout(false);
            this.oneHealthPortGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oneHealthPortLogoPB)).EndInit();
            this.aoaMoreGB.ResumeLayout(false);
            this.aoaMoreGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aoaMoreLogoPB)).EndInit();
            this.hie_page2_tp.ResumeLayout(false);
            this.healthCareRegistries_gb.ResumeLayout(false);
            this.healthCareRegistries_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.healthCareRegistries_fieldMapping_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.healthCareRegistries_pb)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.grpCD.ResumeLayout(false);
            this.grpCD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            this.tabPage11.ResumeLayout(false);
            this.groupBoxKiosk.ResumeLayout(false);
            this.secureMessaging_tp.ResumeLayout(false);
            this.kno2_gb.ResumeLayout(false);
            this.kno2_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kno2_interval_nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kno2_logo_pb)).EndInit();
            this.tabPageMetrics.ResumeLayout(false);
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.tp_QuickBooks.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

	}
}
