using System.ComponentModel;

namespace Insight3
{
    public partial class adminPage_integrations : Callaren.AdminUserControl
    {
        #region Windows Form Designer generated code
        private void InitializeComponentPart4()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(adminPage_integrations));
            // 
            // radioButton5
            // 
            this.radioButton5.Checked = true;
            this.radioButton5.Location = new System.Drawing.Point(146, 86);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(101, 18);
            this.radioButton5.TabIndex = 56;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "Disable Optikam";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioEnableOptikam
            // 
            this.radioEnableOptikam.AutoSize = true;
            this.radioEnableOptikam.Location = new System.Drawing.Point(23, 86);
            this.radioEnableOptikam.Name = "radioEnableOptikam";
            this.radioEnableOptikam.Size = new System.Drawing.Size(98, 18);
            this.radioEnableOptikam.TabIndex = 55;
            this.radioEnableOptikam.Text = "Enable Optikam";
            this.radioEnableOptikam.UseVisualStyleBackColor = true;
            // 
            // pictureBox20
            // 
            this.pictureBox20.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox20.ErrorImage = null;
            this.pictureBox20.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox20.Image")));
            this.pictureBox20.InitialImage = null;
            this.pictureBox20.Location = new System.Drawing.Point(6, 19);
            this.pictureBox20.Name = "pictureBox20";
            this.pictureBox20.Size = new System.Drawing.Size(247, 56);
            this.pictureBox20.TabIndex = 54;
            this.pictureBox20.TabStop = false;
            // 
            // optikamDays
            // 
            this.optikamDays.Location = new System.Drawing.Point(66, 136);
            this.optikamDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.optikamDays.Name = "optikamDays";
            this.optikamDays.Size = new System.Drawing.Size(61, 20);
            this.optikamDays.TabIndex = 63;
            this.optikamDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.optikamDays.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(4, 113);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(60, 14);
            this.label118.TabIndex = 61;
            this.label118.Text = "User GUID:";
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(25, 138);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(35, 14);
            this.label113.TabIndex = 64;
            this.label113.Text = "Days:";
            // 
            // cniGroupBox2
            // 
            this.cniGroupBox2.Controls.Add(this.radioDisableLensferry);
            this.cniGroupBox2.Controls.Add(this.radioEnableLensferry);
            this.cniGroupBox2.Controls.Add(this.pictureBox19);
            this.cniGroupBox2.Location = new System.Drawing.Point(416, 224);
            this.cniGroupBox2.Name = "cniGroupBox2";
            this.cniGroupBox2.Size = new System.Drawing.Size(457, 166);
            this.cniGroupBox2.TabIndex = 28;
            this.cniGroupBox2.TabStop = false;
            this.cniGroupBox2.Text = "CL Online";
            // 
            // radioDisableLensferry
            // 
            this.radioDisableLensferry.AutoSize = true;
            this.radioDisableLensferry.Checked = true;
            this.radioDisableLensferry.Location = new System.Drawing.Point(146, 86);
            this.radioDisableLensferry.Name = "radioDisableLensferry";
            this.radioDisableLensferry.Size = new System.Drawing.Size(107, 18);
            this.radioDisableLensferry.TabIndex = 56;
            this.radioDisableLensferry.TabStop = true;
            this.radioDisableLensferry.Text = "Disable lensferry";
            this.radioDisableLensferry.UseVisualStyleBackColor = true;
            // 
            // radioEnableLensferry
            // 
            this.radioEnableLensferry.AutoSize = true;
            this.radioEnableLensferry.Location = new System.Drawing.Point(23, 86);
            this.radioEnableLensferry.Name = "radioEnableLensferry";
            this.radioEnableLensferry.Size = new System.Drawing.Size(104, 18);
            this.radioEnableLensferry.TabIndex = 55;
            this.radioEnableLensferry.Text = "Enable lensferry";
            this.radioEnableLensferry.UseVisualStyleBackColor = true;
            this.radioEnableLensferry.CheckedChanged += new System.EventHandler(this.radioEnableLensferry_CheckedChanged);
            // 
            // pictureBox19
            // 
            this.pictureBox19.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox19.ErrorImage = null;
            this.pictureBox19.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox19.Image")));
            this.pictureBox19.InitialImage = null;
            this.pictureBox19.Location = new System.Drawing.Point(6, 19);
            this.pictureBox19.Name = "pictureBox19";
            this.pictureBox19.Size = new System.Drawing.Size(169, 56);
            this.pictureBox19.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox19.TabIndex = 54;
            this.pictureBox19.TabStop = false;
            this.pictureBox19.Click += new System.EventHandler(this.pictureBox19_Click);
            // 
            // cniGroupBox1
            // 
            this.cniGroupBox1.Controls.Add(this.button42);
            this.cniGroupBox1.Controls.Add(this.label112);
            this.cniGroupBox1.Controls.Add(this.label105);
            this.cniGroupBox1.Controls.Add(this.eyecarrotUser);
            this.cniGroupBox1.Controls.Add(this.eyeCarrotPass);
            this.cniGroupBox1.Controls.Add(this.eyecarrotEmp);
            this.cniGroupBox1.Controls.Add(this.label111);
            this.cniGroupBox1.Controls.Add(this.pictureBox18);
            this.cniGroupBox1.Location = new System.Drawing.Point(416, 3);
            this.cniGroupBox1.Name = "cniGroupBox1";
            this.cniGroupBox1.Size = new System.Drawing.Size(457, 215);
            this.cniGroupBox1.TabIndex = 27;
            this.cniGroupBox1.TabStop = false;
            this.cniGroupBox1.Text = "App Integration";
            this.cniGroupBox1.Visible = false;
            // 
            // button42
            // 
            this.button42.BackColor = System.Drawing.Color.Navy;
            this.button42.ForeColor = System.Drawing.Color.White;
            this.button42.Location = new System.Drawing.Point(66, 161);
            this.button42.Name = "button42";
            this.button42.Size = new System.Drawing.Size(55, 23);
            this.button42.TabIndex = 81;
            this.button42.Text = "Login";
            this.button42.UseVisualStyleBackColor = false;
            this.button42.Click += new System.EventHandler(this.button42_Click);
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(3, 141);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(60, 14);
            this.label112.TabIndex = 60;
            this.label112.Text = "Password:";
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(4, 112);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(59, 14);
            this.label105.TabIndex = 55;
            this.label105.Text = "Username:";
            // 
            // eyecarrotUser
            // 
            this.eyecarrotUser.Location = new System.Drawing.Point(66, 109);
            this.eyecarrotUser.Name = "eyecarrotUser";
            this.eyecarrotUser.Size = new System.Drawing.Size(212, 20);
            this.eyecarrotUser.TabIndex = 56;
            // 
            // eyeCarrotPass
            // 
            this.eyeCarrotPass.Location = new System.Drawing.Point(66, 135);
            this.eyeCarrotPass.Name = "eyeCarrotPass";
            this.eyeCarrotPass.PasswordChar = '*';
            this.eyeCarrotPass.Size = new System.Drawing.Size(212, 20);
            this.eyeCarrotPass.TabIndex = 57;
            // 
            // eyecarrotEmp
            // 
            this.eyecarrotEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.eyecarrotEmp.FormattingEnabled = true;
            this.eyecarrotEmp.Location = new System.Drawing.Point(66, 81);
            this.eyecarrotEmp.Name = "eyecarrotEmp";
            this.eyecarrotEmp.Size = new System.Drawing.Size(212, 22);
            this.eyecarrotEmp.TabIndex = 58;
            this.eyecarrotEmp.SelectedIndexChanged += new System.EventHandler(this.eyecarrotEmp_SelectedIndexChanged);
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(7, 84);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(56, 14);
            this.label111.TabIndex = 59;
            this.label111.Text = "Employee:";
            // 
            // pictureBox18
            // 
            this.pictureBox18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox18.ErrorImage = null;
            this.pictureBox18.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox18.Image")));
            this.pictureBox18.InitialImage = null;
            this.pictureBox18.Location = new System.Drawing.Point(6, 19);
            this.pictureBox18.Name = "pictureBox18";
            this.pictureBox18.Size = new System.Drawing.Size(169, 56);
            this.pictureBox18.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox18.TabIndex = 54;
            this.pictureBox18.TabStop = false;
            this.pictureBox18.Click += new System.EventHandler(this.pictureBox18_Click);
            // 
            // zfGB
            // 
            this.zfGB.Controls.Add(this.zfSaveBtn);
            this.zfGB.Controls.Add(this.zfOtherSettingsGB);
            this.zfGB.Controls.Add(this.zfMachineSettingsGB);
            this.zfGB.Controls.Add(this.zfUserSettingsGB);
            this.zfGB.Controls.Add(this.zfVerifiedLbl);
            this.zfGB.Controls.Add(this.label78);
            this.zfGB.Controls.Add(this.zfEnableCB);
            this.zfGB.Controls.Add(this.pictureBox14);
            this.zfGB.Location = new System.Drawing.Point(3, 3);
            this.zfGB.Name = "zfGB";
            this.zfGB.Size = new System.Drawing.Size(407, 387);
            this.zfGB.TabIndex = 25;
            this.zfGB.TabStop = false;
            this.zfGB.Text = "Zeiss Forum";
            // 
            // zfSaveBtn
            // 
            this.zfSaveBtn.BackColor = System.Drawing.Color.Navy;
            this.zfSaveBtn.ForeColor = System.Drawing.Color.White;
            this.zfSaveBtn.Location = new System.Drawing.Point(6, 359);
            this.zfSaveBtn.Name = "zfSaveBtn";
            this.zfSaveBtn.Size = new System.Drawing.Size(55, 23);
            this.zfSaveBtn.TabIndex = 80;
            this.zfSaveBtn.Text = "Save";
            this.zfSaveBtn.UseVisualStyleBackColor = false;
            this.zfSaveBtn.Click += new System.EventHandler(this.zfSaveBtn_Click);
            // 
            // zfOtherSettingsGB
            // 
            this.zfOtherSettingsGB.Controls.Add(this.zfHelpPatIdMinNumofDigitsBtn);
            this.zfOtherSettingsGB.Controls.Add(this.zfPatIdMinNumofDigitsNUD);
            this.zfOtherSettingsGB.Controls.Add(this.zfPatIdMinNumofDigitsCB);
            this.zfOtherSettingsGB.Location = new System.Drawing.Point(6, 307);
            this.zfOtherSettingsGB.Name = "zfOtherSettingsGB";
            this.zfOtherSettingsGB.Size = new System.Drawing.Size(395, 50);
            this.zfOtherSettingsGB.TabIndex = 79;
            this.zfOtherSettingsGB.TabStop = false;
            this.zfOtherSettingsGB.Text = "Other Settings";
            // 
            // zfHelpPatIdMinNumofDigitsBtn
            // 
            this.zfHelpPatIdMinNumofDigitsBtn.BackColor = System.Drawing.Color.Navy;
            this.zfHelpPatIdMinNumofDigitsBtn.ForeColor = System.Drawing.Color.White;
            this.zfHelpPatIdMinNumofDigitsBtn.Location = new System.Drawing.Point(333, 17);
            this.zfHelpPatIdMinNumofDigitsBtn.Name = "zfHelpPatIdMinNumofDigitsBtn";
            this.zfHelpPatIdMinNumofDigitsBtn.Size = new System.Drawing.Size(20, 23);
            this.zfHelpPatIdMinNumofDigitsBtn.TabIndex = 74;
            this.zfHelpPatIdMinNumofDigitsBtn.Text = "?";
            this.zfHelpPatIdMinNumofDigitsBtn.UseVisualStyleBackColor = false;
            this.zfHelpPatIdMinNumofDigitsBtn.Click += new System.EventHandler(this.zfHelpPatIdMinNumofDigitsBtn_Click);
            // 
            // zfPatIdMinNumofDigitsNUD
            // 
            this.zfPatIdMinNumofDigitsNUD.Enabled = false;
            this.zfPatIdMinNumofDigitsNUD.Location = new System.Drawing.Point(275, 19);
            this.zfPatIdMinNumofDigitsNUD.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.zfPatIdMinNumofDigitsNUD.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.zfPatIdMinNumofDigitsNUD.Name = "zfPatIdMinNumofDigitsNUD";
            this.zfPatIdMinNumofDigitsNUD.Size = new System.Drawing.Size(52, 20);
            this.zfPatIdMinNumofDigitsNUD.TabIndex = 1;
            this.zfPatIdMinNumofDigitsNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.zfPatIdMinNumofDigitsNUD.Value = new decimal(new int[] { 6, 0, 0, 0 });
            // 
            // zfPatIdMinNumofDigitsCB
            // 
            this.zfPatIdMinNumofDigitsCB.AutoSize = true;
            this.zfPatIdMinNumofDigitsCB.Location = new System.Drawing.Point(11, 20);
            this.zfPatIdMinNumofDigitsCB.Name = "zfPatIdMinNumofDigitsCB";
            this.zfPatIdMinNumofDigitsCB.Size = new System.Drawing.Size(217, 18);
            this.zfPatIdMinNumofDigitsCB.TabIndex = 0;
            this.zfPatIdMinNumofDigitsCB.Text = "Patient ID has minimum number of digits:";
            this.zfPatIdMinNumofDigitsCB.UseVisualStyleBackColor = true;
            this.zfPatIdMinNumofDigitsCB.CheckedChanged += new System.EventHandler(this.zfPatIdMinNumofDigitsCB_CheckedChanged);
            // 
            // zfMachineSettingsGB
            // 
            this.zfMachineSettingsGB.Controls.Add(this.label74);
            this.zfMachineSettingsGB.Controls.Add(this.zfApiPathTB);
            this.zfMachineSettingsGB.Controls.Add(this.zfDefaultEmrPathBtn);
            this.zfMachineSettingsGB.Controls.Add(this.label76);
            this.zfMachineSettingsGB.Controls.Add(this.zfDefaultApiPathBtn);
            this.zfMachineSettingsGB.Controls.Add(this.zfEmrPathTB);
            this.zfMachineSettingsGB.Controls.Add(this.zfHelpApiPathBtn);
            this.zfMachineSettingsGB.Controls.Add(this.zfHelpEmrPathBtn);
            this.zfMachineSettingsGB.Location = new System.Drawing.Point(6, 221);
            this.zfMachineSettingsGB.Name = "zfMachineSettingsGB";
            this.zfMachineSettingsGB.Size = new System.Drawing.Size(395, 80);
            this.zfMachineSettingsGB.TabIndex = 78;
            this.zfMachineSettingsGB.TabStop = false;
            this.zfMachineSettingsGB.Text = "Machine Settings";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(6, 27);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(121, 14);
            this.label74.TabIndex = 48;
            this.label74.Text = "Forum Viewer API Path:";
            // 
            // zfApiPathTB
            // 
            this.zfApiPathTB.Location = new System.Drawing.Point(135, 24);
            this.zfApiPathTB.Name = "zfApiPathTB";
            this.zfApiPathTB.Size = new System.Drawing.Size(169, 20);
            this.zfApiPathTB.TabIndex = 50;
            this.zfApiPathTB.Leave += new System.EventHandler(this.zfApiPathTB_Leave);
            // 
            // zfDefaultEmrPathBtn
            // 
            this.zfDefaultEmrPathBtn.BackColor = System.Drawing.Color.Navy;
            this.zfDefaultEmrPathBtn.ForeColor = System.Drawing.Color.White;
            this.zfDefaultEmrPathBtn.Location = new System.Drawing.Point(307, 50);
            this.zfDefaultEmrPathBtn.Name = "zfDefaultEmrPathBtn";
            this.zfDefaultEmrPathBtn.Size = new System.Drawing.Size(55, 23);
            this.zfDefaultEmrPathBtn.TabIndex = 76;
            this.zfDefaultEmrPathBtn.Text = "Default";
            this.zfDefaultEmrPathBtn.UseVisualStyleBackColor = false;
            this.zfDefaultEmrPathBtn.Click += new System.EventHandler(this.zfDefaultEmrPathBtn_Click);
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(39, 54);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(88, 14);
            this.label76.TabIndex = 62;
            this.label76.Text = "Forum EMR Path:";
            // 
            // zfDefaultApiPathBtn
            // 
            this.zfDefaultApiPathBtn.BackColor = System.Drawing.Color.Navy;
            this.zfDefaultApiPathBtn.ForeColor = System.Drawing.Color.White;
            this.zfDefaultApiPathBtn.Location = new System.Drawing.Point(307, 23);
            this.zfDefaultApiPathBtn.Name = "zfDefaultApiPathBtn";
            this.zfDefaultApiPathBtn.Size = new System.Drawing.Size(55, 23);
            this.zfDefaultApiPathBtn.TabIndex = 75;
            this.zfDefaultApiPathBtn.Text = "Default";
            this.zfDefaultApiPathBtn.UseVisualStyleBackColor = false;
            this.zfDefaultApiPathBtn.Click += new System.EventHandler(this.zfDefaultApiPathBtn_Click);
            // 
            // zfEmrPathTB
            // 
            this.zfEmrPathTB.Location = new System.Drawing.Point(135, 51);
            this.zfEmrPathTB.Name = "zfEmrPathTB";
            this.zfEmrPathTB.Size = new System.Drawing.Size(169, 20);
            this.zfEmrPathTB.TabIndex = 63;
            this.zfEmrPathTB.Leave += new System.EventHandler(this.zfEmrPathTB_Leave);
            // 
            // zfHelpApiPathBtn
            // 
            this.zfHelpApiPathBtn.BackColor = System.Drawing.Color.Navy;
            this.zfHelpApiPathBtn.ForeColor = System.Drawing.Color.White;
            this.zfHelpApiPathBtn.Location = new System.Drawing.Point(364, 23);
            this.zfHelpApiPathBtn.Name = "zfHelpApiPathBtn";
            this.zfHelpApiPathBtn.Size = new System.Drawing.Size(20, 23);
            this.zfHelpApiPathBtn.TabIndex = 67;
            this.zfHelpApiPathBtn.Text = "?";
            this.zfHelpApiPathBtn.UseVisualStyleBackColor = false;
            this.zfHelpApiPathBtn.Click += new System.EventHandler(this.zfHelpApiPathBtn_Click);
            // 
            // zfHelpEmrPathBtn
            // 
            this.zfHelpEmrPathBtn.BackColor = System.Drawing.Color.Navy;
            this.zfHelpEmrPathBtn.ForeColor = System.Drawing.Color.White;
            this.zfHelpEmrPathBtn.Location = new System.Drawing.Point(364, 49);
            this.zfHelpEmrPathBtn.Name = "zfHelpEmrPathBtn";
            this.zfHelpEmrPathBtn.Size = new System.Drawing.Size(20, 23);
            this.zfHelpEmrPathBtn.TabIndex = 68;
            this.zfHelpEmrPathBtn.Text = "?";
            this.zfHelpEmrPathBtn.UseVisualStyleBackColor = false;
            this.zfHelpEmrPathBtn.Click += new System.EventHandler(this.zfHelpEmrPathBtn_Click);
            // 
            // zfUserSettingsGB
            // 
            this.zfUserSettingsGB.Controls.Add(this.zfUseMultipleAcctsCB);
            this.zfUserSettingsGB.Controls.Add(this.zfUserLbl);
            this.zfUserSettingsGB.Controls.Add(this.zfPassLbl);
            this.zfUserSettingsGB.Controls.Add(this.zfUsernameTB);
            this.zfUserSettingsGB.Controls.Add(this.zfPasswordTB);
            this.zfUserSettingsGB.Controls.Add(this.zfHelpUseOneAccountBtn);
            this.zfUserSettingsGB.Controls.Add(this.zfEmpCmbBx);
            this.zfUserSettingsGB.Controls.Add(this.zfEmpLbl);
            this.zfUserSettingsGB.Location = new System.Drawing.Point(6, 82);
            this.zfUserSettingsGB.Name = "zfUserSettingsGB";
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
            this.label78.DoubleClick += new System.EventHandler(this.label78_DoubleClick);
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
            this.groupBox15.Location = new System.Drawing.Point(370, 6);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(352, 324);
            this.groupBox15.TabIndex = 94;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Claims Portal";
            // 
            // button53
            // 
            this.button53.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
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
            this.button50.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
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
            this.button49.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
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
            this.eCwMi7_Gb.Controls.Add(this.eCwMi7_enable_exportOnMedRecComplete_Cb);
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
            this.eCwMi7_Gb.Location = new System.Drawing.Point(6, 6);
            this.eCwMi7_Gb.Name = "eCwMi7_Gb";
            this.eCwMi7_Gb.Size = new System.Drawing.Size(358, 305);
            this.eCwMi7_Gb.TabIndex = 93;
            this.eCwMi7_Gb.TabStop = false;
            this.eCwMi7_Gb.Text = "eClinicalWorks - MI7 Solutions";
            // 
            // eCwMi7_enable_exportOnMedRecComplete_Cb
            // 
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.Location = new System.Drawing.Point(27, 233);
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.MaximumSize = new System.Drawing.Size(500, 0);
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.Name = "eCwMi7_enable_exportOnMedRecComplete_Cb";
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.Size = new System.Drawing.Size(319, 37);
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.TabIndex = 93;
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.Text = "Export Patient and Records Page to eCW when Record saved as Complete";
            this.eCwMi7_enable_exportOnMedRecComplete_Cb.UseVisualStyleBackColor = true;
            // 
            // eCwMi7_remoteListenerPort_Nud
            // 
            this.eCwMi7_remoteListenerPort_Nud.Location = new System.Drawing.Point(163, 138);
            this.eCwMi7_remoteListenerPort_Nud.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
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
            this.eCwMi7_localListenerIp_Lbl.Size = new System.Drawing.Size(106, 14);
            this.eCwMi7_localListenerIp_Lbl.TabIndex = 89;
            this.eCwMi7_localListenerIp_Lbl.Text = "Local Listener Addr.:";
            // 
            // eCwMi7_localListenerPort_Nud
            // 
            this.eCwMi7_localListenerPort_Nud.Location = new System.Drawing.Point(163, 201);
            this.eCwMi7_localListenerPort_Nud.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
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
            this.eCwMi7_remoteListenerIp_Lbl.Size = new System.Drawing.Size(135, 14);
            this.eCwMi7_remoteListenerIp_Lbl.TabIndex = 85;
            this.eCwMi7_remoteListenerIp_Lbl.Text = "MI7 Remote Listener Addr.:";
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
            this.eclImw_remoteListenerPort_Nud.Location = new System.Drawing.Point(170, 202);
            this.eclImw_remoteListenerPort_Nud.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.eclImw_remoteListenerPort_Nud.Name = "eclImw_remoteListenerPort_Nud";
            this.eclImw_remoteListenerPort_Nud.Size = new System.Drawing.Size(93, 20);
            this.eclImw_remoteListenerPort_Nud.TabIndex = 100;
            // 
            // eclImw_remoteListenerPort_Lbl
            // 
            this.eclImw_remoteListenerPort_Lbl.AutoSize = true;
            this.eclImw_remoteListenerPort_Lbl.Location = new System.Drawing.Point(25, 204);
            this.eclImw_remoteListenerPort_Lbl.Name = "eclImw_remoteListenerPort_Lbl";
            this.eclImw_remoteListenerPort_Lbl.Size = new System.Drawing.Size(133, 14);
            this.eclImw_remoteListenerPort_Lbl.TabIndex = 99;
            this.eclImw_remoteListenerPort_Lbl.Text = "iMW Remote Listener Port:";
            // 
            // eclImw_localListenerIp_Tb
            // 
            this.eclImw_localListenerIp_Tb.Location = new System.Drawing.Point(170, 237);
            this.eclImw_localListenerIp_Tb.Name = "eclImw_localListenerIp_Tb";
            this.eclImw_localListenerIp_Tb.Size = new System.Drawing.Size(177, 20);
            this.eclImw_localListenerIp_Tb.TabIndex = 98;
            // 
            // eclImw_localListenerIp_Lbl
            // 
            this.eclImw_localListenerIp_Lbl.AutoSize = true;
            this.eclImw_localListenerIp_Lbl.Location = new System.Drawing.Point(25, 240);
            this.eclImw_localListenerIp_Lbl.Name = "eclImw_localListenerIp_Lbl";
            this.eclImw_localListenerIp_Lbl.Size = new System.Drawing.Size(106, 14);
            this.eclImw_localListenerIp_Lbl.TabIndex = 97;
            this.eclImw_localListenerIp_Lbl.Text = "Local Listener Addr.:";
            // 
            // eclImw_localListenerPort_Nud
            // 
            this.eclImw_localListenerPort_Nud.Location = new System.Drawing.Point(170, 265);
            this.eclImw_localListenerPort_Nud.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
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
            this.eclImw_remoteListenerIp_Tb.Location = new System.Drawing.Point(170, 176);
            this.eclImw_remoteListenerIp_Tb.Name = "eclImw_remoteListenerIp_Tb";
            this.eclImw_remoteListenerIp_Tb.Size = new System.Drawing.Size(177, 20);
            this.eclImw_remoteListenerIp_Tb.TabIndex = 94;
            // 
            // eclImw_remoteListenerIp_Lbl
            // 
            this.eclImw_remoteListenerIp_Lbl.AutoSize = true;
            this.eclImw_remoteListenerIp_Lbl.Location = new System.Drawing.Point(25, 179);
            this.eclImw_remoteListenerIp_Lbl.Name = "eclImw_remoteListenerIp_Lbl";
            this.eclImw_remoteListenerIp_Lbl.Size = new System.Drawing.Size(139, 14);
            this.eclImw_remoteListenerIp_Lbl.TabIndex = 93;
            this.eclImw_remoteListenerIp_Lbl.Text = "iMW Remote Listener Addr.:";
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
            this.ellkayProgenityGB.Location = new System.Drawing.Point(370, 336);
            this.ellkayProgenityGB.Name = "ellkayProgenityGB";
            this.ellkayProgenityGB.Size = new System.Drawing.Size(358, 305);
            this.ellkayProgenityGB.TabIndex = 0;
            this.ellkayProgenityGB.TabStop = false;
            this.ellkayProgenityGB.Text = "Progenity - ELLKAY";
            this.ellkayProgenityGB.Visible = false;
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
            this.ellkayProgenityIntervalNud.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.ellkayProgenityIntervalNud.Minimum = new decimal(new int[] { 30, 0, 0, 0 });
            this.ellkayProgenityIntervalNud.Name = "ellkayProgenityIntervalNud";
            this.ellkayProgenityIntervalNud.Size = new System.Drawing.Size(91, 20);
            this.ellkayProgenityIntervalNud.TabIndex = 83;
            this.ellkayProgenityIntervalNud.Value = new decimal(new int[] { 60, 0, 0, 0 });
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
            // other3Tp
            // 
            this.other3Tp.Controls.Add(this.gartelixFhirServer_gb);
            this.other3Tp.Location = new System.Drawing.Point(4, 25);
            this.other3Tp.Name = "other3Tp";
            this.other3Tp.Size = new System.Drawing.Size(876, 608);
            this.other3Tp.TabIndex = 12;
            this.other3Tp.Text = "Other (Pg. 3)";
            this.other3Tp.UseVisualStyleBackColor = true;
            // 
            // gartelixFhirServer_gb
            // 
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_fhirServerUrl_tb);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_fhirServerUrl_lbl);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_endpointDoc_lnkLbl);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_apiDoc_lnkLbl);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_help_btn);
            this.gartelixFhirServer_gb.Controls.Add(this.cniLabel2);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_description_lbl);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_save_btn);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_enable_cb);
            this.gartelixFhirServer_gb.Controls.Add(this.gartelixFhirServer_pb);
            this.gartelixFhirServer_gb.Location = new System.Drawing.Point(6, 6);
            this.gartelixFhirServer_gb.Name = "gartelixFhirServer_gb";
            this.gartelixFhirServer_gb.Size = new System.Drawing.Size(358, 383);
            this.gartelixFhirServer_gb.TabIndex = 1;
            this.gartelixFhirServer_gb.TabStop = false;
            this.gartelixFhirServer_gb.Text = "GarteLix FHIR Server";
            // 
            // gartelixFhirServer_fhirServerUrl_tb
            // 
            this.gartelixFhirServer_fhirServerUrl_tb.Location = new System.Drawing.Point(125, 302);
            this.gartelixFhirServer_fhirServerUrl_tb.Name = "gartelixFhirServer_fhirServerUrl_tb";
            this.gartelixFhirServer_fhirServerUrl_tb.Size = new System.Drawing.Size(227, 20);
            this.gartelixFhirServer_fhirServerUrl_tb.TabIndex = 88;
            // 
            // gartelixFhirServer_fhirServerUrl_lbl
            // 
            this.gartelixFhirServer_fhirServerUrl_lbl.AutoSize = true;
            this.gartelixFhirServer_fhirServerUrl_lbl.Location = new System.Drawing.Point(28, 305);
            this.gartelixFhirServer_fhirServerUrl_lbl.Name = "gartelixFhirServer_fhirServerUrl_lbl";
            this.gartelixFhirServer_fhirServerUrl_lbl.Size = new System.Drawing.Size(91, 14);
            this.gartelixFhirServer_fhirServerUrl_lbl.TabIndex = 87;
            this.gartelixFhirServer_fhirServerUrl_lbl.Text = "FHIR Server URL:";
            // 
            // gartelixFhirServer_endpointDoc_lnkLbl
            // 
            this.gartelixFhirServer_endpointDoc_lnkLbl.AutoSize = true;
        }

        #endregion
    }
}
