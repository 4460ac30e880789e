namespace Insight3
{
    partial class adminPage_integrations: Callaren.AdminUserControl
    {
        #region InitializeComponentPart3
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label63.Click += new System.EventHandler(this.label63_Click);

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(217, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 14);
            this.label3.TabIndex = 35;
            this.label3.Text = "Account Web #";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(240, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 14);
            this.label4.TabIndex = 38;
            this.label4.Text = "Lab Web #";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label12);
            this.groupBox6.Controls.Add(this.button10);
            this.groupBox6.Controls.Add(this.pictureBox3);
            this.groupBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox6.Location = new System.Drawing.Point(7, 291);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(420, 74);
            this.groupBox6.TabIndex = 20;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Insurance Verification";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(563, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(0, 14);
            this.label12.TabIndex = 6;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(228, 32);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(172, 21);
            this.button10.TabIndex = 5;
            this.button10.Text = "Set Schedule Flag Text Values";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(6, 14);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(213, 52);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 4;
            this.pictureBox3.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.pictureBox10);
            this.groupBox5.Controls.Add(this.textBox4);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.button6);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.radioButton3);
            this.groupBox5.Controls.Add(this.radioButton4);
            this.groupBox5.Controls.Add(this.pictureBox2);
            this.groupBox5.Controls.Add(this.button3);
            this.groupBox5.Controls.Add(this.button4);
            this.groupBox5.Controls.Add(this.button5);
            this.groupBox5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox5.Location = new System.Drawing.Point(7, 146);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(848, 143);
            this.groupBox5.TabIndex = 24;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Billing / Coding Integration";
            // 
            // pictureBox10
            // 
            this.pictureBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox10.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox10.Image")));
            this.pictureBox10.Location = new System.Drawing.Point(6, 16);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(213, 52);
            this.pictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox10.TabIndex = 10;
            this.pictureBox10.TabStop = false;
            this.pictureBox10.Click += new System.EventHandler(this.pictureBox10_Click);
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(555, 71);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(218, 20);
            this.textBox4.TabIndex = 7;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(466, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 14);
            this.label10.TabIndex = 9;
            this.label10.Text = "Default Location:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.Enabled = false;
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(779, 71);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(60, 23);
            this.button6.TabIndex = 8;
            this.button6.Text = "Browse";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(229, 73);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(197, 16);
            this.label9.TabIndex = 6;
            this.label9.Text = "EyeCor is installed in this office?";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(232, 92);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(46, 18);
            this.radioButton3.TabIndex = 5;
            this.radioButton3.Text = "YES";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Checked = true;
            this.radioButton4.Location = new System.Drawing.Point(318, 92);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(40, 18);
            this.radioButton4.TabIndex = 4;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "NO";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(9, 72);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(213, 52);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(395, 99);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(139, 21);
            this.button3.TabIndex = 0;
            this.button3.Text = "Import Diagnosis Codes";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(538, 99);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(116, 21);
            this.button4.TabIndex = 1;
            this.button4.Text = "Import Billing Codes";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(658, 99);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(188, 21);
            this.button5.TabIndex = 2;
            this.button5.Text = "Assign Medical Record Categories";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.button24);
            this.groupBox9.Controls.Add(this.listView4);
            this.groupBox9.Controls.Add(this.listView3);
            this.groupBox9.Controls.Add(this.label31);
            this.groupBox9.Location = new System.Drawing.Point(436, 291);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(419, 74);
            this.groupBox9.TabIndex = 25;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Signature Pad";
            // 
            // button24
            // 
            this.button24.BackColor = System.Drawing.Color.Navy;
            this.button24.ForeColor = System.Drawing.Color.White;
            this.button24.Location = new System.Drawing.Point(188, 11);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(123, 23);
            this.button24.TabIndex = 9;
            this.button24.Text = "Add New Document";
            this.button24.UseVisualStyleBackColor = false;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // listView4
            // 
            this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18});
            this.listView4.FullRowSelect = true;
            this.listView4.GridLines = true;
            this.listView4.HideSelection = false;
            this.listView4.Location = new System.Drawing.Point(10, 12);
            this.listView4.MultiSelect = false;
            this.listView4.Name = "listView4";
            this.listView4.Size = new System.Drawing.Size(177, 60);
            this.listView4.TabIndex = 1;
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = System.Windows.Forms.View.Details;
            this.listView4.DoubleClick += new System.EventHandler(this.listView4_DoubleClick);
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Button";
            this.columnHeader17.Width = 81;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Document ID";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 74;
            // 
            // listView3
            // 
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader19});
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new System.Drawing.Point(189, 32);
            this.listView3.MultiSelect = false;
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(224, 40);
            this.listView3.TabIndex = 0;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
            this.listView3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView3_KeyDown);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "ID";
            this.columnHeader10.Width = 29;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Type";
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Text";
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Description";
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Sig on File";
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Sig on HIPAA";
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Sig on Primary";
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Save File";
            // 
            // label31
            // 
            this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(397, 14);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(13, 14);
            this.label31.TabIndex = 2;
            this.label31.Text = "+";
            this.label31.Click += new System.EventHandler(this.label31_Click);

            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.groupBox14);
            this.tabPage6.Controls.Add(this.groupBox13);
            this.tabPage6.Controls.Add(this.groupBox3);
            this.tabPage6.Location = new System.Drawing.Point(4, 25);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(876, 608);
            this.tabPage6.TabIndex = 1;
            this.tabPage6.Text = "Recall \\ Scheduling \\ Statements";
            this.tabPage6.UseVisualStyleBackColor = true;

            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.gridField1);
            this.groupBox14.Location = new System.Drawing.Point(6, 308);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(848, 202);
            this.groupBox14.TabIndex = 56;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "3rd Party Write-Back";
            // 
            // gridField1
            // 
            this.gridField1.AllowUserToOrderColumns = true;
            this.gridField1.AutoGenerateColumns = false;
            this.gridField1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.gridField1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridField1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridField1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridField1.GridColor = System.Drawing.Color.Navy;
            this.gridField1.Location = new System.Drawing.Point(11, 19);
            this.gridField1.MultiSelect = false;
            this.gridField1.Name = "gridField1";
            this.gridField1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridField1.RowHeadersVisible = false;
            this.gridField1.Size = new System.Drawing.Size(815, 177);
            this.gridField1.TabIndex = 0;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.panel3);
            this.groupBox13.Controls.Add(this.checkHideBlillFlash);
            this.groupBox13.Controls.Add(this.button41);
            this.groupBox13.Controls.Add(this.txtbillFlash_User);
            this.groupBox13.Controls.Add(this.button40);
            this.groupBox13.Controls.Add(this.pictureBox17);
            this.groupBox13.Controls.Add(this.txtBillFlash_pass);
            this.groupBox13.Controls.Add(this.label104);
            this.groupBox13.Controls.Add(this.label103);
            this.groupBox13.Location = new System.Drawing.Point(6, 209);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(848, 93);
            this.groupBox13.TabIndex = 55;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "Statements and Online  Payments";
            this.groupBox13.Enter += new System.EventHandler(this.groupBox13_Enter);
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(773, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(75, 77);
            this.panel3.TabIndex = 57;
            this.panel3.DoubleClick += new System.EventHandler(this.panel3_DoubleClick);
            // 
            // checkHideBlillFlash
            // 
            this.checkHideBlillFlash.AutoSize = true;
            this.checkHideBlillFlash.Location = new System.Drawing.Point(458, 12);
            this.checkHideBlillFlash.Name = "checkHideBlillFlash";
            this.checkHideBlillFlash.Size = new System.Drawing.Size(209, 18);
            this.checkHideBlillFlash.TabIndex = 56;
            this.checkHideBlillFlash.Text = "Hide BillFlash except for certain users";
            this.checkHideBlillFlash.UseVisualStyleBackColor = true;
            this.checkHideBlillFlash.Visible = false;
            // 
            // button41
            // 
            this.button41.BackColor = System.Drawing.Color.Navy;
            this.button41.ForeColor = System.Drawing.Color.White;
            this.button41.Location = new System.Drawing.Point(402, 59);
            this.button41.Name = "button41";
            this.button41.Size = new System.Drawing.Size(50, 23);
            this.button41.TabIndex = 55;
            this.button41.Text = "Login";
            this.button41.UseVisualStyleBackColor = false;
            this.button41.Click += new System.EventHandler(this.button41_Click);
            // 
            // txtbillFlash_User
            // 
            this.txtbillFlash_User.Location = new System.Drawing.Point(297, 10);
            this.txtbillFlash_User.Name = "txtbillFlash_User";
            this.txtbillFlash_User.Size = new System.Drawing.Size(155, 20);
            this.txtbillFlash_User.TabIndex = 52;
            // 
            // button40
            // 
            this.button40.BackColor = System.Drawing.Color.Navy;
            this.button40.ForeColor = System.Drawing.Color.White;
            this.button40.Location = new System.Drawing.Point(251, 59);
            this.button40.Name = "button40";
            this.button40.Size = new System.Drawing.Size(144, 23);
            this.button40.TabIndex = 54;
            this.button40.Text = "Save";
            this.button40.UseVisualStyleBackColor = false;
            this.button40.Click += new System.EventHandler(this.button40_Click);
            // 
            // pictureBox17
            // 
            this.pictureBox17.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox17.Image")));
            this.pictureBox17.Location = new System.Drawing.Point(4, 19);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.Size = new System.Drawing.Size(206, 52);
            this.pictureBox17.TabIndex = 49;
            this.pictureBox17.TabStop = false;
            this.pictureBox17.Click += new System.EventHandler(this.pictureBox17_Click);
            this.pictureBox17.DoubleClick += new System.EventHandler(this.pictureBox17_DoubleClick);
            // 
            // txtBillFlash_pass
            // 
            this.txtBillFlash_pass.Location = new System.Drawing.Point(297, 33);
            this.txtBillFlash_pass.Name = "txtBillFlash_pass";
            this.txtBillFlash_pass.PasswordChar = '*';
            this.txtBillFlash_pass.Size = new System.Drawing.Size(155, 20);
            this.txtBillFlash_pass.TabIndex = 53;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(235, 13);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(56, 14);
            this.label104.TabIndex = 51;
            this.label104.Text = "Username";
            this.label104.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(235, 35);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(57, 14);
            this.label103.TabIndex = 50;
            this.label103.Text = "Password";
            this.label103.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.button25);
            this.groupBox3.Controls.Add(this.pictureBox6);
            this.groupBox3.Controls.Add(this.pictureBox12);
            this.groupBox3.Controls.Add(this.pictureBox8);
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Controls.Add(this.button17);
            this.groupBox3.Controls.Add(this.satisfiedPanel);
            this.groupBox3.Controls.Add(this.satisfiedLbl);
            this.groupBox3.Controls.Add(this.thirdPartyCmbBx);
            this.groupBox3.Controls.Add(this.thirdPartyLbl);
            this.groupBox3.Controls.Add(this.pictureBox5);
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Controls.Add(this.button22);
            this.groupBox3.Controls.Add(this.button15);
            this.groupBox3.Controls.Add(this.button8);
            this.groupBox3.Controls.Add(this.radioButton2);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(6, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(848, 195);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3rd Party Recalls / Scheduling";
            // 
            // button25
            // 
            this.button25.BackColor = System.Drawing.Color.Navy;
            this.button25.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button25.ForeColor = System.Drawing.Color.White;
            this.button25.Location = new System.Drawing.Point(647, 156);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(180, 23);
            this.button25.TabIndex = 41;
            this.button25.Text = "Update 3rd Party Logins";
            this.button25.UseVisualStyleBackColor = false;
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(773, 14);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(57, 39);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox6.TabIndex = 40;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.DoubleClick += new System.EventHandler(this.pictureBox7_DoubleClick);
            // 
            // pictureBox12
            // 
            this.pictureBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox12.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox12.Image")));
            this.pictureBox12.Location = new System.Drawing.Point(117, 44);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(113, 32);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox12.TabIndex = 39;
            this.pictureBox12.TabStop = false;
            this.pictureBox12.Click += new System.EventHandler(this.pictureBox12_DoubleClick);
            // 
            // pictureBox8
            // 
            this.pictureBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
            this.pictureBox8.Location = new System.Drawing.Point(4, 14);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(164, 32);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox8.TabIndex = 32;
            this.pictureBox8.TabStop = false;
            this.pictureBox8.Click += new System.EventHandler(this.pictureBox8_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(639, 84);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 51);
            this.panel1.TabIndex = 28;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.DoubleClick += new System.EventHandler(this.panel1_DoubleClick);
            // 
            // button17
            // 
            this.button17.BackColor = System.Drawing.Color.Navy;
            this.button17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button17.ForeColor = System.Drawing.Color.White;
            this.button17.Location = new System.Drawing.Point(647, 106);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(189, 23);
            this.button17.TabIndex = 34;
            this.button17.Text = "delete readonly user account";
            this.button17.UseVisualStyleBackColor = false;
            this.button17.Visible = false;
            this.button17.Click += new System.EventHandler(this.button17_Click);
            // 
            // satisfiedPanel
            // 
            this.satisfiedPanel.Controls.Add(this.satisfiedYesRadBtn);
            this.satisfiedPanel.Controls.Add(this.satisfiedNoRadBtn);
            this.satisfiedPanel.Location = new System.Drawing.Point(363, 84);
            this.satisfiedPanel.Name = "satisfiedPanel";
            this.satisfiedPanel.Size = new System.Drawing.Size(94, 18);
            this.satisfiedPanel.TabIndex = 38;
            // 
            // satisfiedYesRadBtn
            // 
            this.satisfiedYesRadBtn.AutoSize = true;
            this.satisfiedYesRadBtn.Location = new System.Drawing.Point(0, 0);
            this.satisfiedYesRadBtn.Name = "satisfiedYesRadBtn";
            this.satisfiedYesRadBtn.Size = new System.Drawing.Size(46, 18);
            this.satisfiedYesRadBtn.TabIndex = 36;
            this.satisfiedYesRadBtn.Text = "YES";
            this.satisfiedYesRadBtn.UseVisualStyleBackColor = true;
            // 
            // satisfiedNoRadBtn
            // 
            this.satisfiedNoRadBtn.AutoSize = true;
            this.satisfiedNoRadBtn.Location = new System.Drawing.Point(52, 0);
            this.satisfiedNoRadBtn.Name = "satisfiedNoRadBtn";
            this.satisfiedNoRadBtn.Size = new System.Drawing.Size(40, 18);
            this.satisfiedNoRadBtn.TabIndex = 37;
            this.satisfiedNoRadBtn.Text = "NO";
            this.satisfiedNoRadBtn.UseVisualStyleBackColor = true;
            // 
            // satisfiedLbl
            // 
            this.satisfiedLbl.AutoSize = true;
            this.satisfiedLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.satisfiedLbl.Location = new System.Drawing.Point(248, 84);
            this.satisfiedLbl.Name = "satisfiedLbl";
            this.satisfiedLbl.Size = new System.Drawing.Size(109, 16);
            this.satisfiedLbl.TabIndex = 35;
            this.satisfiedLbl.Text = "Are you satisfied:";
            this.satisfiedLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // thirdPartyCmbBx
            // 
            this.thirdPartyCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.thirdPartyCmbBx.Location = new System.Drawing.Point(329, 52);
            this.thirdPartyCmbBx.Name = "thirdPartyCmbBx";
            this.thirdPartyCmbBx.Size = new System.Drawing.Size(209, 22);
            this.thirdPartyCmbBx.TabIndex = 24;
            // 
            // thirdPartyLbl
            // 
            this.thirdPartyLbl.AutoSize = true;
            this.thirdPartyLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thirdPartyLbl.Location = new System.Drawing.Point(248, 54);
            this.thirdPartyLbl.Name = "thirdPartyLbl";
            this.thirdPartyLbl.Size = new System.Drawing.Size(75, 16);
            this.thirdPartyLbl.TabIndex = 34;
            this.thirdPartyLbl.Text = "Third Party:";
            this.thirdPartyLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(4, 43);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(113, 32);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 29;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 75);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(113, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // button22
            // 
            this.button22.BackColor = System.Drawing.Color.Navy;
            this.button22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button22.ForeColor = System.Drawing.Color.White;
            this.button22.Location = new System.Drawing.Point(646, 84);
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size(189, 23);
            this.button22.TabIndex = 26;
            this.button22.Text = "create readonly user account";
            this.button22.UseVisualStyleBackColor = false;
            this.button22.Visible = false;
            this.button22.Click += new System.EventHandler(this.button22_Click);
            // 
            // button15
            // 
            this.button15.BackColor = System.Drawing.Color.Navy;
            this.button15.ForeColor = System.Drawing.Color.White;
            this.button15.Location = new System.Drawing.Point(6, 119);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(164, 23);
            this.button15.TabIndex = 24;
            this.button15.Text = "Generate Notifications File";
            this.button15.UseVisualStyleBackColor = false;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(676, 54);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(154, 23);
            this.button8.TabIndex = 22;
            this.button8.Text = "Copy 4PCconvert.exe";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(281, 28);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(46, 18);
            this.radioButton2.TabIndex = 2;
            this.radioButton2.Text = "YES";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(404, 28);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(40, 18);
            this.radioButton1.TabIndex = 1;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "NO";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBox4);
            this.groupBox4.Controls.Add(this.comboBox5);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(228, 106);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(405, 84);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Notifications For 4PatientCare, WebSystem3, SolutionReach, Televox";
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Location = new System.Drawing.Point(138, 32);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(251, 22);
            this.comboBox4.TabIndex = 18;
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.Location = new System.Drawing.Point(138, 57);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size(251, 22);
            this.comboBox5.TabIndex = 19;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(6, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(304, 16);
            this.label8.TabIndex = 23;
            this.label8.Text = "Contact Patients With The Following Order Status?";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 14);
            this.label7.TabIndex = 0;
            this.label7.Text = "Contact Order Status";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 14);
            this.label6.TabIndex = 21;
            this.label6.Text = "Frame Order Status";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(270, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(413, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = "Allow 3rd-party software to pull information directly from our database?";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 106);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(77, 14);
            this.label28.TabIndex = 27;
            this.label28.Text = "Demand Force";
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.normetoGroupBox4);
            this.tabPage8.Controls.Add(this.normetoGroupBox3);
            this.tabPage8.Controls.Add(this.normetoGroupBox2);
            this.tabPage8.Controls.Add(this.normetoGroupBox1);
            this.tabPage8.Controls.Add(this.zfGB);
            this.tabPage8.Location = new System.Drawing.Point(4, 25);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(876, 608);
            this.tabPage8.TabIndex = 3;
            this.tabPage8.Text = "Other";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // normetoGroupBox4
            // 
            this.normetoGroupBox4.Controls.Add(this.M2Muser);
            this.normetoGroupBox4.Controls.Add(this.M2MPass);
            this.normetoGroupBox4.Controls.Add(this.M2MLoc);
            this.normetoGroupBox4.Controls.Add(this.button43);
            this.normetoGroupBox4.Controls.Add(this.label119);
            this.normetoGroupBox4.Controls.Add(this.label120);
            this.normetoGroupBox4.Controls.Add(this.label121);
            this.normetoGroupBox4.Controls.Add(this.pictureBox21);
            this.normetoGroupBox4.Location = new System.Drawing.Point(3, 392);
            this.normetoGroupBox4.Name = "normetoGroupBox4";
            this.normetoGroupBox4.Size = new System.Drawing.Size(407, 191);
            this.normetoGroupBox4.TabIndex = 58;
            this.normetoGroupBox4.TabStop = false;
            this.normetoGroupBox4.Text = "Inventory RFIDs";
            // 
            // M2Muser
            // 
            this.M2Muser.Location = new System.Drawing.Point(66, 109);
            this.M2Muser.Name = "M2Muser";
            this.M2Muser.Size = new System.Drawing.Size(212, 20);
            this.M2Muser.TabIndex = 56;
            // 
            // M2MPass
            // 
            this.M2MPass.Location = new System.Drawing.Point(66, 135);
            this.M2MPass.Name = "M2MPass";
            this.M2MPass.PasswordChar = '*';
            this.M2MPass.Size = new System.Drawing.Size(212, 20);
            this.M2MPass.TabIndex = 57;
            // 
            // M2MLoc
            // 
            this.M2MLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.M2MLoc.FormattingEnabled = true;
            this.M2MLoc.Location = new System.Drawing.Point(66, 81);
            this.M2MLoc.Name = "M2MLoc";
            this.M2MLoc.Size = new System.Drawing.Size(212, 22);
            this.M2MLoc.TabIndex = 58;
            this.M2MLoc.Visible = false;
            this.M2MLoc.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // button43
            // 
            this.button43.BackColor = System.Drawing.Color.Navy;
            this.button43.ForeColor = System.Drawing.Color.White;
            this.button43.Location = new System.Drawing.Point(66, 161);
            this.button43.Name = "button43";
            this.button43.Size = new System.Drawing.Size(55, 23);
            this.button43.TabIndex = 81;
            this.button43.Text = "Save";
            this.button43.UseVisualStyleBackColor = false;
            this.button43.Click += new System.EventHandler(this.button43_Click);
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(3, 141);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(60, 14);
            this.label119.TabIndex = 60;
            this.label119.Text = "Password:";
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(4, 112);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(59, 14);
            this.label120.TabIndex = 55;
            this.label120.Text = "Username:";
            // 
            // label121
            // 
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(12, 84);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(51, 14);
            this.label121.TabIndex = 59;
            this.label121.Text = "Location:";
            this.label121.Visible = false;
            // 
            // pictureBox21
            // 
            this.pictureBox21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox21.ErrorImage = null;
            this.pictureBox21.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox21.Image")));
            this.pictureBox21.InitialImage = null;
            this.pictureBox21.Location = new System.Drawing.Point(6, 19);
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Size = new System.Drawing.Size(169, 56);
            this.pictureBox21.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox21.TabIndex = 54;
            this.pictureBox21.TabStop = false;
            // 
            // normetoGroupBox3
            // 
            this.normetoGroupBox3.Controls.Add(this.label113);
            this.normetoGroupBox3.Controls.Add(this.label118);
            this.normetoGroupBox3.Controls.Add(this.optikamUser);
            this.normetoGroupBox3.Controls.Add(this.radioButton5);
            this.normetoGroupBox3.Controls.Add(this.radioEnableOptikam);
            this.normetoGroupBox3.Controls.Add(this.pictureBox20);
            this.normetoGroupBox3.Controls.Add(this.optikamDays);
            this.normetoGroupBox3.Location = new System.Drawing.Point(416, 396);
            this.normetoGroupBox3.Name = "normetoGroupBox3";
            this.normetoGroupBox3.Size = new System.Drawing.Size(457, 187);
            this.normetoGroupBox3.TabIndex = 57;
            this.normetoGroupBox3.TabStop = false;
            this.normetoGroupBox3.Text = "Frame Page";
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
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(4, 113);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(60, 14);
            this.label118.TabIndex = 61;
            this.label118.Text = "User GUID:";
            // 
            // optikamUser
            // 
            this.optikamUser.Location = new System.Drawing.Point(66, 110);
            this.optikamUser.Name = "optikamUser";
            this.optikamUser.Size = new System.Drawing.Size(212, 20);
            this.optikamUser.TabIndex = 62;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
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
            this.optikamDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.optikamDays.Name = "optikamDays";
            this.optikamDays.Size = new System.Drawing.Size(61, 20);
            this.optikamDays.TabIndex = 63;
            this.optikamDays.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.optikamDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // normetoGroupBox2
            // 
            this.normetoGroupBox2.Controls.Add(this.radioDisableLensferry);
            this.normetoGroupBox2.Controls.Add(this.radioEnableLensferry);
            this.normetoGroupBox2.Controls.Add(this.pictureBox19);
            this.normetoGroupBox2.Location = new System.Drawing.Point(416, 224);
            this.normetoGroupBox2.Name = "normetoGroupBox2";
            this.normetoGroupBox2.Size = new System.Drawing.Size(457, 166);
            this.normetoGroupBox2.TabIndex = 28;
            this.normetoGroupBox2.TabStop = false;
            this.normetoGroupBox2.Text = "CL Online";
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
            // normetoGroupBox1
            // 
            this.normetoGroupBox1.Controls.Add(this.button42);
            this.normetoGroupBox1.Controls.Add(this.label112);
            this.normetoGroupBox1.Controls.Add(this.label105);
            this.normetoGroupBox1.Controls.Add(this.eyecarrotUser);
            this.normetoGroupBox1.Controls.Add(this.eyeCarrotPass);
            this.normetoGroupBox1.Controls.Add(this.eyecarrotEmp);
            this.normetoGroupBox1.Controls.Add(this.label111);
            this.normetoGroupBox1.Controls.Add(this.pictureBox18);
            this.normetoGroupBox1.Location = new System.Drawing.Point(416, 3);
            this.normetoGroupBox1.Name = "normetoGroupBox1";
            this.normetoGroupBox1.Size = new System.Drawing.Size(457, 215);
            this.normetoGroupBox1.TabIndex = 27;
            this.normetoGroupBox1.TabStop = false;
            this.normetoGroupBox1.Text = "App Integration";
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
            this.zfPatIdMinNumofDigitsNUD.Location = new System.Drawing.Point(234, 19);
            this.zfPatIdMinNumofDigitsNUD.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.zfPatIdMinNumofDigitsNUD.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.zfPatIdMinNumofDigitsNUD.Name = "zfPatIdMinNumofDigitsNUD";
            this.zfPatIdMinNumofDigitsNUD.Size = new System.Drawing.Size(93, 20);
            this.zfPatIdMinNumofDigitsNUD.TabIndex = 1;
            this.zfPatIdMinNumofDigitsNUD.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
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
        }

        #endregion
    }
}
