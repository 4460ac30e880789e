using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;
using NORMETO_Interface.Scanning;
using ElteVel;
using NORMETO_WPF_UI;
using System.Dynamic;
using DORSAREN;
using static NORMETO_WinForm_WPF_Controls._RichTextBox;
using Tamir.SharpSsh.jsch;
namespace Insight3
{
    partial class adminPage_integrations
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Insight3.adminPage_integrations));
            this.tabPage7.Controls.Add(this.panel2);
            this.tabPage7.Controls.Add(this.comboBox2);
            this.tabPage7.Controls.Add(this.label98);
            this.tabPage7.Controls.Add(this.button27);
            this.tabPage7.Controls.Add(this.groupBox11);
            this.tabPage7.Controls.Add(this.groupBox8);
            this.tabPage7.Controls.Add(this.groupBox7);
            this.tabPage7.Controls.Add(this.label19);
            this.tabPage7.Controls.Add(this.csUserKey);
            this.tabPage7.Controls.Add(this.label65);
            this.tabPage7.Location = new System.Drawing.Point(4, 25);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(876, 608);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "CodeSAFE";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(569, 22);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(202, 14);
            this.label102.TabIndex = 185;
            this.label102.Text = "Use CodeSAFE within Medical Records?";
            // 
            // useCodeSafeDeactive
            // 
            this.useCodeSafeDeactive.AutoSize = true;
            this.useCodeSafeDeactive.Checked = true;
            this.useCodeSafeDeactive.Location = new System.Drawing.Point(647, 39);
            this.useCodeSafeDeactive.Name = "useCodeSafeDeactive";
            this.useCodeSafeDeactive.Size = new System.Drawing.Size(38, 18);
            this.useCodeSafeDeactive.TabIndex = 184;
            this.useCodeSafeDeactive.TabStop = true;
            this.useCodeSafeDeactive.Text = "No";
            this.useCodeSafeDeactive.UseVisualStyleBackColor = true;
            // 
            // useCodeSafeActive
            // 
            this.useCodeSafeActive.AutoSize = true;
            this.useCodeSafeActive.Location = new System.Drawing.Point(588, 39);
            this.useCodeSafeActive.Name = "useCodeSafeActive";
            this.useCodeSafeActive.Size = new System.Drawing.Size(44, 18);
            this.useCodeSafeActive.TabIndex = 183;
            this.useCodeSafeActive.Text = "Yes";
            this.useCodeSafeActive.UseVisualStyleBackColor = true;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(29, 576);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(130, 14);
            this.label64.TabIndex = 181;
            this.label64.Text = "Powered By CodeSAFE®";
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
            // 
            // button36
            // 
            this.button36.Location = new System.Drawing.Point(543, 170);
            this.button36.Name = "button36";
            this.button36.Size = new System.Drawing.Size(99, 23);
            this.button36.TabIndex = 179;
            this.button36.Text = "Search";
            this.button36.UseVisualStyleBackColor = true;
            this.button36.Click += new System.EventHandler(this.button36_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button26);
            this.panel2.Controls.Add(this.csRegistryName);
            this.panel2.Controls.Add(this.label101);
            this.panel2.Controls.Add(this.button35);
            this.panel2.Controls.Add(this.groupBox12);
            this.panel2.Controls.Add(this.button28);
            this.panel2.Controls.Add(this.button34);
            this.panel2.Controls.Add(this.button30);
            this.panel2.Controls.Add(this.button33);
            this.panel2.Controls.Add(this.button31);
            this.panel2.Controls.Add(this.button32);
            this.panel2.Location = new System.Drawing.Point(420, 214);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(362, 363);
            this.panel2.TabIndex = 178;
            this.panel2.Visible = false;
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point(19, 17);
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size(99, 23);
            this.button26.TabIndex = 171;
            this.button26.Text = "Activate";
            this.button26.UseVisualStyleBackColor = true;
            this.button26.Click += new System.EventHandler(this.button26_Click_1);
            // 
            // csRegistryName
            // 
            this.csRegistryName.Location = new System.Drawing.Point(19, 92);
            this.csRegistryName.Name = "csRegistryName";
            this.csRegistryName.ReadOnly = true;
            this.csRegistryName.Size = new System.Drawing.Size(203, 20);
            this.csRegistryName.TabIndex = 169;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(16, 72);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(77, 14);
            this.label101.TabIndex = 170;
            this.label101.Text = "Registry Name";
            // 
            // button35
            // 
            this.button35.Location = new System.Drawing.Point(19, 225);
            this.button35.Name = "button35";
            this.button35.Size = new System.Drawing.Size(99, 23);
            this.button35.TabIndex = 177;
            this.button35.Text = "Lookup ICD10";
            this.button35.UseVisualStyleBackColor = true;
            this.button35.Click += new System.EventHandler(this.button35_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.csUsername);
            this.groupBox12.Controls.Add(this.label99);
            this.groupBox12.Controls.Add(this.label100);
            this.groupBox12.Controls.Add(this.csPassword);
            this.groupBox12.Location = new System.Drawing.Point(19, 280);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(306, 73);
            this.groupBox12.TabIndex = 163;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Website Login";
            this.groupBox12.Visible = false;
            // 
            // csUsername
            // 
            this.csUsername.Location = new System.Drawing.Point(68, 19);
            this.csUsername.Name = "csUsername";
            this.csUsername.Size = new System.Drawing.Size(216, 20);
            this.csUsername.TabIndex = 2;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(10, 48);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(57, 14);
            this.label99.TabIndex = 5;
            this.label99.Text = "Password";
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(10, 22);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(56, 14);
            this.label100.TabIndex = 3;
            this.label100.Text = "Username";
            // 
            // csPassword
            // 
            this.csPassword.Location = new System.Drawing.Point(68, 45);
            this.csPassword.Name = "csPassword";
            this.csPassword.Size = new System.Drawing.Size(216, 20);
            this.csPassword.TabIndex = 4;
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(19, 249);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(99, 23);
            this.button28.TabIndex = 165;
            this.button28.Text = "Update Carriers";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // button34
            // 
            this.button34.Location = new System.Drawing.Point(19, 198);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(99, 23);
            this.button34.TabIndex = 176;
            this.button34.Text = "ICD10s for CPT";
            this.button34.UseVisualStyleBackColor = true;
            this.button34.Click += new System.EventHandler(this.button34_Click);
            // 
            // button30
            // 
            this.button30.Location = new System.Drawing.Point(19, 46);
            this.button30.Name = "button30";
            this.button30.Size = new System.Drawing.Size(99, 23);
            this.button30.TabIndex = 172;
            this.button30.Text = "Deactivate";
            this.button30.UseVisualStyleBackColor = true;
            this.button30.Click += new System.EventHandler(this.button30_Click);
            // 
            // button33
            // 
            this.button33.Location = new System.Drawing.Point(19, 173);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(99, 23);
            this.button33.TabIndex = 175;
            this.button33.Text = "Lookup CPTs";
            this.button33.UseVisualStyleBackColor = true;
            this.button33.Click += new System.EventHandler(this.button33_Click);
            // 
            // button31
            // 
            this.button31.Location = new System.Drawing.Point(19, 118);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(99, 23);
            this.button31.TabIndex = 173;
            this.button31.Text = "CPTS for ICD10";
            this.button31.UseVisualStyleBackColor = true;
            this.button31.Click += new System.EventHandler(this.button31_Click);
            // 
            // button32
            // 
            this.button32.Location = new System.Drawing.Point(19, 147);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(99, 23);
            this.button32.TabIndex = 174;
            this.button32.Text = "Docs for CPTs";
            this.button32.UseVisualStyleBackColor = true;
            this.button32.Click += new System.EventHandler(this.button32_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new System.Drawing.Point(374, 15);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(168, 22);
            this.comboBox2.TabIndex = 167;
            this.comboBox2.Visible = false;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(317, 18);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(51, 14);
            this.label98.TabIndex = 168;
            this.label98.Text = "Location:";
            this.label98.Visible = false;
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(420, 170);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(99, 23);
            this.button27.TabIndex = 164;
            this.button27.Text = "Update Profile";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.csOfficeFax);
            this.groupBox11.Controls.Add(this.label97);
            this.groupBox11.Controls.Add(this.csOfficeZip4);
            this.groupBox11.Controls.Add(this.btnCsOffice);
            this.groupBox11.Controls.Add(this.csOfficeZip);
            this.groupBox11.Controls.Add(this.csOfficeName);
            this.groupBox11.Controls.Add(this.csOfficePhone);
            this.groupBox11.Controls.Add(this.csOfficeState);
            this.groupBox11.Controls.Add(this.csOfficeCity);
            this.groupBox11.Controls.Add(this.csOfficeAddress);
            this.groupBox11.Controls.Add(this.label96);
            this.groupBox11.Controls.Add(this.label95);
            this.groupBox11.Controls.Add(this.label94);
            this.groupBox11.Controls.Add(this.label92);
            this.groupBox11.Controls.Add(this.label93);
            this.groupBox11.Controls.Add(this.label91);
            this.groupBox11.Location = new System.Drawing.Point(24, 361);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(370, 231);
            this.groupBox11.TabIndex = 162;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Office Information";
            // 
            // csOfficeFax
            // 
            this.csOfficeFax.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeFax.HidePromptOnLeave = true;
            this.csOfficeFax.Location = new System.Drawing.Point(68, 188);
            this.csOfficeFax.Mask = "(999) 000-0000";
            this.csOfficeFax.Name = "csOfficeFax";
            this.csOfficeFax.Size = new System.Drawing.Size(279, 22);
            this.csOfficeFax.TabIndex = 164;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(15, 193);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(25, 14);
            this.label97.TabIndex = 165;
            this.label97.Text = "Fax";
            // 
            // csOfficeZip4
            // 
            this.csOfficeZip4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeZip4.Location = new System.Drawing.Point(248, 128);
            this.csOfficeZip4.Name = "csOfficeZip4";
            this.csOfficeZip4.Size = new System.Drawing.Size(99, 22);
            this.csOfficeZip4.TabIndex = 162;
            // 
            // btnCsOffice
            // 
            this.btnCsOffice.Location = new System.Drawing.Point(13, 19);
            this.btnCsOffice.Name = "btnCsOffice";
            this.btnCsOffice.Size = new System.Drawing.Size(133, 23);
            this.btnCsOffice.TabIndex = 150;
            this.btnCsOffice.Text = "Import From Company";
            this.btnCsOffice.UseVisualStyleBackColor = true;
            this.btnCsOffice.Click += new System.EventHandler(this.btnCsOffice_Click);
            // 
            // csOfficeZip
            // 
            this.csOfficeZip.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeZip.Location = new System.Drawing.Point(130, 129);
            this.csOfficeZip.Name = "csOfficeZip";
            this.csOfficeZip.Size = new System.Drawing.Size(99, 22);
            this.csOfficeZip.TabIndex = 155;
            // 
            // csOfficeName
            // 
            this.csOfficeName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeName.Location = new System.Drawing.Point(68, 48);
            this.csOfficeName.MaxLength = 20;
            this.csOfficeName.Name = "csOfficeName";
            this.csOfficeName.Size = new System.Drawing.Size(279, 22);
            this.csOfficeName.TabIndex = 151;
            // 
            // csOfficePhone
            // 
            this.csOfficePhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficePhone.HidePromptOnLeave = true;
            this.csOfficePhone.Location = new System.Drawing.Point(68, 159);
            this.csOfficePhone.Mask = "(999) 000-0000";
            this.csOfficePhone.Name = "csOfficePhone";
            this.csOfficePhone.Size = new System.Drawing.Size(279, 22);
            this.csOfficePhone.TabIndex = 156;
            // 
            // csOfficeState
            // 
            this.csOfficeState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeState.Location = new System.Drawing.Point(68, 129);
            this.csOfficeState.Name = "csOfficeState";
            this.csOfficeState.Size = new System.Drawing.Size(56, 24);
            this.csOfficeState.TabIndex = 154;
            // 
            // csOfficeCity
            // 
            this.csOfficeCity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeCity.Location = new System.Drawing.Point(68, 99);
            this.csOfficeCity.Name = "csOfficeCity";
            this.csOfficeCity.Size = new System.Drawing.Size(279, 24);
            this.csOfficeCity.TabIndex = 153;
            // 
            // csOfficeAddress
            // 
            this.csOfficeAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csOfficeAddress.Location = new System.Drawing.Point(68, 71);
            this.csOfficeAddress.Name = "csOfficeAddress";
            this.csOfficeAddress.Size = new System.Drawing.Size(279, 22);
            this.csOfficeAddress.TabIndex = 152;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(13, 53);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(34, 14);
            this.label96.TabIndex = 160;
            this.label96.Text = "Name";
            // 
            // label95
            // 
            this.label95.AutoSize = true;
            this.label95.Location = new System.Drawing.Point(14, 164);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(37, 14);
            this.label95.TabIndex = 161;
            this.label95.Text = "Phone";
            // 
            // label94
            // 
            this.label94.Location = new System.Drawing.Point(13, 134);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(64, 16);
            this.label94.TabIndex = 159;
            this.label94.Text = "State/Zip";
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(13, 76);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(49, 14);
            this.label92.TabIndex = 157;
            this.label92.Text = "Address";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(13, 104);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(25, 14);
            this.label93.TabIndex = 158;
            this.label93.Text = "City";
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(233, 134);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(11, 14);
            this.label91.TabIndex = 163;
            this.label91.Text = "-";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.csNPI);
            this.groupBox8.Controls.Add(this.label122);
            this.groupBox8.Controls.Add(this.csDrSpecialty);
            this.groupBox8.Controls.Add(this.label90);
            this.groupBox8.Controls.Add(this.button29);
            this.groupBox8.Controls.Add(this.label89);
            this.groupBox8.Controls.Add(this.csDrDegree);
            this.groupBox8.Controls.Add(this.label83);
            this.groupBox8.Controls.Add(this.csDrEmail);
            this.groupBox8.Controls.Add(this.csDrFirstName);
            this.groupBox8.Controls.Add(this.label84);
            this.groupBox8.Controls.Add(this.label85);
            this.groupBox8.Controls.Add(this.csDrLastName);
            this.groupBox8.Location = new System.Drawing.Point(24, 156);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(370, 199);
            this.groupBox8.TabIndex = 8;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Doctor Info";
            // 
            // csNPI
            // 
            this.csNPI.Location = new System.Drawing.Point(68, 176);
            this.csNPI.Name = "csNPI";
            this.csNPI.Size = new System.Drawing.Size(216, 20);
            this.csNPI.TabIndex = 167;
            // 
            // label122
            // 
            this.label122.AutoSize = true;
            this.label122.Location = new System.Drawing.Point(6, 179);
            this.label122.Name = "label122";
            this.label122.Size = new System.Drawing.Size(22, 14);
            this.label122.TabIndex = 168;
            this.label122.Text = "NPI";
            // 
            // csDrSpecialty
            // 
            this.csDrSpecialty.Location = new System.Drawing.Point(68, 151);
            this.csDrSpecialty.Name = "csDrSpecialty";
            this.csDrSpecialty.Size = new System.Drawing.Size(216, 20);
            this.csDrSpecialty.TabIndex = 9;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(5, 154);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(51, 14);
            this.label90.TabIndex = 10;
            this.label90.Text = "Specialty";
            // 
            // button29
            // 
            this.button29.Location = new System.Drawing.Point(13, 17);
            this.button29.Name = "button29";
            this.button29.Size = new System.Drawing.Size(154, 23);
            this.button29.TabIndex = 166;
            this.button29.Text = "Info Same As Account";
            this.button29.UseVisualStyleBackColor = true;
            this.button29.Click += new System.EventHandler(this.button29_Click);
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(6, 127);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(42, 14);
            this.label89.TabIndex = 9;
            this.label89.Text = "Degree";
            // 
            // csDrDegree
            // 
            this.csDrDegree.Location = new System.Drawing.Point(68, 124);
            this.csDrDegree.Name = "csDrDegree";
            this.csDrDegree.Size = new System.Drawing.Size(216, 20);
            this.csDrDegree.TabIndex = 8;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(6, 101);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(31, 14);
            this.label83.TabIndex = 7;
            this.label83.Text = "Email";
            // 
            // csDrEmail
            // 
            this.csDrEmail.Location = new System.Drawing.Point(68, 98);
            this.csDrEmail.Name = "csDrEmail";
            this.csDrEmail.Size = new System.Drawing.Size(216, 20);
            this.csDrEmail.TabIndex = 6;
            // 
            // csDrFirstName
            // 
            this.csDrFirstName.Location = new System.Drawing.Point(68, 46);
            this.csDrFirstName.Name = "csDrFirstName";
            this.csDrFirstName.Size = new System.Drawing.Size(216, 20);
            this.csDrFirstName.TabIndex = 2;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(6, 75);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(58, 14);
            this.label84.TabIndex = 5;
            this.label84.Text = "Last Name";
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(6, 49);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(58, 14);
            this.label85.TabIndex = 3;
            this.label85.Text = "First Name";
            // 
            // csDrLastName
            // 
            this.csDrLastName.Location = new System.Drawing.Point(68, 72);
            this.csDrLastName.Name = "csDrLastName";
            this.csDrLastName.Size = new System.Drawing.Size(216, 20);
            this.csDrLastName.TabIndex = 4;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label82);
            this.groupBox7.Controls.Add(this.csEmail);
            this.groupBox7.Controls.Add(this.csFirstName);
            this.groupBox7.Controls.Add(this.label81);
            this.groupBox7.Controls.Add(this.label80);
            this.groupBox7.Controls.Add(this.csLastName);
            this.groupBox7.Location = new System.Drawing.Point(24, 53);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(370, 97);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Account Info";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(5, 74);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(31, 14);
            this.label82.TabIndex = 7;
            this.label82.Text = "Email";
            // 
            // csEmail
            // 
            this.csEmail.Location = new System.Drawing.Point(68, 71);
            this.csEmail.Name = "csEmail";
            this.csEmail.Size = new System.Drawing.Size(216, 20);
            this.csEmail.TabIndex = 6;
            // 
            // csFirstName
            // 
            this.csFirstName.Location = new System.Drawing.Point(68, 19);
            this.csFirstName.Name = "csFirstName";
            this.csFirstName.Size = new System.Drawing.Size(216, 20);
            this.csFirstName.TabIndex = 2;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(5, 48);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(58, 14);
            this.label81.TabIndex = 5;
            this.label81.Text = "Last Name";
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(5, 22);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(58, 14);
            this.label80.TabIndex = 3;
            this.label80.Text = "First Name";
            // 
            // csLastName
            // 
            this.csLastName.Location = new System.Drawing.Point(68, 45);
            this.csLastName.Name = "csLastName";
            this.csLastName.Size = new System.Drawing.Size(216, 20);
            this.csLastName.TabIndex = 4;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(21, 19);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(52, 14);
            this.label19.TabIndex = 1;
            this.label19.Text = "User Key";
            // 
            // csUserKey
            // 
            this.csUserKey.Location = new System.Drawing.Point(79, 16);
            this.csUserKey.Name = "csUserKey";
            this.csUserKey.ReadOnly = true;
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
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button39);
            this.tabPage2.Controls.Add(this.employeecb);
            this.tabPage2.Controls.Add(this.pictureBox13);
            this.tabPage2.Controls.Add(this.grpCD);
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
            this.button39.Location = new System.Drawing.Point(300, 481);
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
            // grpCD
            // 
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
            this.grpCD.Size = new System.Drawing.Size(403, 425);
            this.grpCD.TabIndex = 1;
            this.grpCD.TabStop = false;
            this.grpCD.Text = "EyeCare Live Info";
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
            this.button38.Location = new System.Drawing.Point(171, 389);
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
            // tabPage11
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
            // secureMessaging_tp
            // 
            this.secureMessaging_tp.Controls.Add(this.kno2_gb);
            this.secureMessaging_tp.Location = new System.Drawing.Point(4, 23);
            this.secureMessaging_tp.Name = "secureMessaging_tp";
            this.secureMessaging_tp.Size = new System.Drawing.Size(876, 610);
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
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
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
            this.normetoGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
            this.normetoGroupBox3.ResumeLayout(false);
            this.normetoGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optikamDays)).EndInit();
            this.normetoGroupBox2.ResumeLayout(false);
            this.normetoGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            this.normetoGroupBox1.ResumeLayout(false);
            this.normetoGroupBox1.PerformLayout();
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
            this.hieTP.ResumeLayout(false);
            this.oneHealthPortGB.ResumeLayout(false);
            this.oneHealthPortGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oneHealthPortLogoPB)).EndInit();
            this.aoaMoreGB.ResumeLayout(false);
            this.aoaMoreGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aoaMoreLogoPB)).EndInit();
            this.myHealthGB.ResumeLayout(false);
            this.myHealthGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myHealthLogoPB)).EndInit();
            this.khieGB.ResumeLayout(false);
            this.khieGB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.khieLogoPB)).EndInit();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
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
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            this.grpCD.ResumeLayout(false);
            this.grpCD.PerformLayout();
            this.tabPage11.ResumeLayout(false);
            this.groupBoxKiosk.ResumeLayout(false);
            this.secureMessaging_tp.ResumeLayout(false);
            this.kno2_gb.ResumeLayout(false);
            this.kno2_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kno2_interval_nud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kno2_logo_pb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
