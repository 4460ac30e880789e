/*
 * Sets positions, captions, resource images and event handlers for this admin control's buttons,
 * lists, grids and tabs.
 */
namespace Insight3 {
    /// <summary>
    /// Summary description for adminPage_integrations.
    /// </summary>
    public partial class adminPage_integrations : Callaren.AdminUserControl {
        /// <summary>
        /// Every control referenced here must already be constructed before this runs, because it
        /// only sets properties.
        /// </summary>
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle55 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle56 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button54.Visible = false;
            this.button54.Click += new System.EventHandler(this.button54_Click);
            //
            // button18
            //
            this.button18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
            this.button18.Location = new System.Drawing.Point(320, 103);
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size(63, 23);
            this.button18.TabIndex = 52;
            this.button18.Text = "Add";
            this.button18.UseVisualStyleBackColor = false;
            this.button18.Visible = false;
            this.button18.Click += new System.EventHandler(this.button18_Click);
            //
            // button7
            //
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(320, 37);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(59, 23);
            this.button7.TabIndex = 49;
            this.button7.Text = "Browse";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            //
            // textBox5
            //
            this.textBox5.Location = new System.Drawing.Point(99, 38);
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size(215, 20);
            this.textBox5.TabIndex = 46;
            //
            // button9
            //
            this.button9.BackColor = System.Drawing.Color.Navy;
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(468, 49);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(180, 23);
            this.button9.TabIndex = 48;
            this.button9.Text = "Link Defaults To DVI";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label11.Location = new System.Drawing.Point(3, 35);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 16);
            this.label11.TabIndex = 47;
            this.label11.Text = "XML File Loc";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // button2
            //
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(253, 60);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(61, 23);
            this.button2.TabIndex = 43;
            this.button2.Text = "Save";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // button1
            //
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(320, 16);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(59, 23);
            this.button1.TabIndex = 42;
            this.button1.Text = "Browse";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // textBox3
            //
            this.textBox3.Location = new System.Drawing.Point(84, 109);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(155, 20);
            this.textBox3.TabIndex = 41;
            //
            // textBox1
            //
            this.textBox1.Location = new System.Drawing.Point(99, 17);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(215, 20);
            this.textBox1.TabIndex = 36;
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(84, 86);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(155, 20);
            this.textBox2.TabIndex = 39;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(2, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 19);
            this.label1.TabIndex = 40;
            this.label1.Text = "Executable:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 14);
            this.label2.TabIndex = 44;
            this.label2.Text = "DVI Lab";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // comboBox1
            //
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(84, 61);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(163, 22);
            this.comboBox1.TabIndex = 37;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 111);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 14);
            this.label3.TabIndex = 35;
            this.label3.Text = "Account Web #";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(25, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 14);
            this.label4.TabIndex = 38;
            this.label4.Text = "Lab Web #";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tabControl1
            //
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.ItemSize = new System.Drawing.Size(130, 27);
            this.tabControl1.Location = new System.Drawing.Point(390, 8);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(432, 85);
            this.tabControl1.TabIndex = 45;
            this.tabControl1.Visible = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            //
            // listView1
            //
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1, this.columnHeader2});
            this.listView1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(389, 96);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(448, 49);
            this.listView1.TabIndex = 50;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Value";
            this.columnHeader1.Width = 240;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Billing Code";
            this.columnHeader2.Width = 175;
            //
            // chkDVIuseTint
            //
            this.chkDVIuseTint.AutoSize = true;
            this.chkDVIuseTint.Location = new System.Drawing.Point(11, 130);
            this.chkDVIuseTint.Name = "chkDVIuseTint";
            this.chkDVIuseTint.Size = new System.Drawing.Size(276, 18);
            this.chkDVIuseTint.TabIndex = 57;
            this.chkDVIuseTint.Text = "Use Tint for Lens Color (instead of Lens Color Field)";
            this.chkDVIuseTint.UseVisualStyleBackColor = true;
            //
            // groupBox6
            //
            this.groupBox6.Controls.Add(this.label12);
            this.groupBox6.Controls.Add(this.button10);
            this.groupBox6.Controls.Add(this.pictureBox3);
            this.groupBox6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.groupBox5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.label10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.gridField1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
            dataGridViewCellStyle55.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle55.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle55.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            dataGridViewCellStyle55.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle55.SelectionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
            dataGridViewCellStyle55.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle55.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle55;
            this.gridField1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle56.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle56.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle56.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            dataGridViewCellStyle56.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle56.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle56.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle56.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridField1.DefaultCellStyle = dataGridViewCellStyle56;
            this.gridField1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gridField1.GridColor = System.Drawing.Color.Navy;
            this.gridField1.Location = new System.Drawing.Point(9, 19);
            this.gridField1.MultiSelect = false;
            this.gridField1.Name = "gridField1";
            this.gridField1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.gridField1.RowHeadersVisible = false;
            this.gridField1.Size = new System.Drawing.Size(831, 177);
            this.gridField1.TabIndex = 0;
            //
            // groupBox13
            //
            this.groupBox13.Controls.Add(this.lblBillerID);
            this.groupBox13.Controls.Add(this.txtBillFlash_BillerID);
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
            // lblBillerID
            //
            this.lblBillerID.AutoSize = true;
            this.lblBillerID.Location = new System.Drawing.Point(455, 36);
            this.lblBillerID.Name = "lblBillerID";
            this.lblBillerID.Size = new System.Drawing.Size(42, 14);
            this.lblBillerID.TabIndex = 59;
            this.lblBillerID.Text = "Biller ID";
            this.lblBillerID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // txtBillFlash_BillerID
            //
            this.txtBillFlash_BillerID.Location = new System.Drawing.Point(503, 32);
            this.txtBillFlash_BillerID.Name = "txtBillFlash_BillerID";
            this.txtBillFlash_BillerID.Size = new System.Drawing.Size(155, 20);
            this.txtBillFlash_BillerID.TabIndex = 58;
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
            this.groupBox3.Controls.Add(this.pictureBox23);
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
            this.groupBox3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(6, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(848, 195);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3rd Party Recalls / Scheduling";
            //
            // pictureBox23
            //
            this.pictureBox23.BackColor = System.Drawing.Color.White;
            this.pictureBox23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox23.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox23.Image")));
            this.pictureBox23.Location = new System.Drawing.Point(117, 75);
            this.pictureBox23.Name = "pictureBox23";
            this.pictureBox23.Size = new System.Drawing.Size(113, 32);
            this.pictureBox23.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox23.TabIndex = 42;
            this.pictureBox23.TabStop = false;
            this.pictureBox23.DoubleClick += new System.EventHandler(this.pictureBox23_DoubleClick);
            //
            // button25
            //
            this.button25.BackColor = System.Drawing.Color.Navy;
            this.button25.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.pictureBox12.BackColor = System.Drawing.Color.White;
            this.pictureBox12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox12.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox12.Image")));
            this.pictureBox12.Location = new System.Drawing.Point(117, 44);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(113, 32);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox12.TabIndex = 39;
            this.pictureBox12.TabStop = false;
            this.pictureBox12.Click += new System.EventHandler(this.pictureBox12_DoubleClick);
            //
            // pictureBox8
            //
            this.pictureBox8.BackColor = System.Drawing.Color.White;
            this.pictureBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
            this.pictureBox8.Location = new System.Drawing.Point(4, 14);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(164, 32);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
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
            this.button17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.satisfiedLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.thirdPartyLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.thirdPartyLbl.Location = new System.Drawing.Point(248, 54);
            this.thirdPartyLbl.Name = "thirdPartyLbl";
            this.thirdPartyLbl.Size = new System.Drawing.Size(75, 16);
            this.thirdPartyLbl.TabIndex = 34;
            this.thirdPartyLbl.Text = "Third Party:";
            this.thirdPartyLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // pictureBox5
            //
            this.pictureBox5.BackColor = System.Drawing.Color.White;
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(4, 43);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(113, 32);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox5.TabIndex = 29;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
            //
            // pictureBox1
            //
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 75);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(113, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            //
            // button22
            //
            this.button22.BackColor = System.Drawing.Color.Navy;
            this.button22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.button15.Location = new System.Drawing.Point(4, 137);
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
            this.button8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.Location = new System.Drawing.Point(270, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(413, 16);
            this.label5.TabIndex = 3;
            this.label5.Text = "Allow 3rd-party software to pull information directly from our database?";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label5.DoubleClick += new System.EventHandler(this.label5_DoubleClick);
            //
            // tabPage8
            //
            this.tabPage8.Controls.Add(this.normetoGroupBox4);
            this.tabPage8.Controls.Add(this.normetoGroupBox3);
            this.tabPage8.Controls.Add(this.cniGroupBox2);
            this.tabPage8.Controls.Add(this.cniGroupBox1);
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
            this.normetoGroupBox4.Controls.Add(this.tabControl6);
            this.normetoGroupBox4.Location = new System.Drawing.Point(3, 392);
            this.normetoGroupBox4.Name = "normetoGroupBox4";
            this.normetoGroupBox4.Size = new System.Drawing.Size(407, 191);
            this.normetoGroupBox4.TabIndex = 58;
            this.normetoGroupBox4.TabStop = false;
            this.normetoGroupBox4.Text = "Inventory RFIDs";
            //
            // tabControl6
            //
            this.tabControl6.Controls.Add(this.tabPage13);
            this.tabControl6.Controls.Add(this.tabPage9);
            this.tabControl6.Location = new System.Drawing.Point(6, 12);
            this.tabControl6.Name = "tabControl6";
            this.tabControl6.SelectedIndex = 0;
            this.tabControl6.Size = new System.Drawing.Size(395, 182);
            this.tabControl6.TabIndex = 82;
            //
            // tabPage13
            //
            this.tabPage13.AutoScroll = true;
            this.tabPage13.Controls.Add(this.chkOnlyPrice);
            this.tabPage13.Controls.Add(this.chkInvFrameOrder);
            this.tabPage13.Controls.Add(this.label142);
            this.tabPage13.Controls.Add(this.checkedListBox2);
            this.tabPage13.Controls.Add(this.checkedListBox1);
            this.tabPage13.Controls.Add(this.SRLastSync);
            this.tabPage13.Controls.Add(this.label140);
            this.tabPage13.Controls.Add(this.SRFID_PPass);
            this.tabPage13.Controls.Add(this.SRFID_PUser);
            this.tabPage13.Controls.Add(this.SRFID_Zone);
            this.tabPage13.Controls.Add(this.label33);
            this.tabPage13.Controls.Add(this.button59);
            this.tabPage13.Controls.Add(this.SRFID_Pass);
            this.tabPage13.Controls.Add(this.label28);
            this.tabPage13.Controls.Add(this.label30);
            this.tabPage13.Controls.Add(this.label32);
            this.tabPage13.Controls.Add(this.SRFID_User);
            this.tabPage13.Controls.Add(this.pictureBox24);
            this.tabPage13.Controls.Add(this.SRFID_CMBLoc);
            this.tabPage13.Controls.Add(this.label34);
            this.tabPage13.Controls.Add(this.label139);
            this.tabPage13.Controls.Add(this.label141);
            this.tabPage13.Location = new System.Drawing.Point(4, 23);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage13.Size = new System.Drawing.Size(387, 155);
            this.tabPage13.TabIndex = 1;
            this.tabPage13.Text = "AIMS";
            this.tabPage13.UseVisualStyleBackColor = true;
            //
            // chkOnlyPrice
            //
            this.chkOnlyPrice.Location = new System.Drawing.Point(290, 223);
            this.chkOnlyPrice.Name = "chkOnlyPrice";
            this.chkOnlyPrice.Size = new System.Drawing.Size(77, 49);
            this.chkOnlyPrice.TabIndex = 96;
            this.chkOnlyPrice.Text = "Only Sync Sales Prices";
            this.chkOnlyPrice.UseVisualStyleBackColor = true;
            //
            // chkInvFrameOrder
            //
            this.chkInvFrameOrder.Location = new System.Drawing.Point(290, 88);
            this.chkInvFrameOrder.Name = "chkInvFrameOrder";
            this.chkInvFrameOrder.Size = new System.Drawing.Size(74, 122);
            this.chkInvFrameOrder.TabIndex = 95;
            this.chkInvFrameOrder.Text = "Change Inventory Quantity From Frame Order (not Billing)";
            this.chkInvFrameOrder.UseVisualStyleBackColor = true;
            //
            // label142
            //
            this.label142.AutoSize = true;
            this.label142.Location = new System.Drawing.Point(2, 296);
            this.label142.Name = "label142";
            this.label142.Size = new System.Drawing.Size(216, 14);
            this.label142.TabIndex = 94;
            this.label142.Text = "Order Types (checked will be sent to AIMS)";
            //
            // checkedListBox2
            //
            this.checkedListBox2.CheckOnClick = true;
            this.checkedListBox2.FormattingEnabled = true;
            this.checkedListBox2.Location = new System.Drawing.Point(11, 313);
            this.checkedListBox2.Name = "checkedListBox2";
            this.checkedListBox2.Size = new System.Drawing.Size(273, 94);
            this.checkedListBox2.TabIndex = 92;
            //
            // checkedListBox1
            //
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(11, 212);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(273, 79);
            this.checkedListBox1.TabIndex = 91;
            //
            // SRLastSync
            //
            this.SRLastSync.AutoSize = true;
            this.SRLastSync.Location = new System.Drawing.Point(247, 16);
            this.SRLastSync.Name = "SRLastSync";
            this.SRLastSync.Size = new System.Drawing.Size(0, 14);
            this.SRLastSync.TabIndex = 90;
            //
            // label140
            //
            this.label140.AutoSize = true;
            this.label140.Location = new System.Drawing.Point(182, 16);
            this.label140.Name = "label140";
            this.label140.Size = new System.Drawing.Size(59, 14);
            this.label140.TabIndex = 89;
            this.label140.Text = "Last Sync:";
            //
            // SRFID_PPass
            //
            this.SRFID_PPass.Location = new System.Drawing.Point(72, 175);
            this.SRFID_PPass.Name = "SRFID_PPass";
            this.SRFID_PPass.PasswordChar = '*';
            this.SRFID_PPass.Size = new System.Drawing.Size(212, 20);
            this.SRFID_PPass.TabIndex = 87;
            //
            // SRFID_PUser
            //
            this.SRFID_PUser.Location = new System.Drawing.Point(72, 152);
            this.SRFID_PUser.Name = "SRFID_PUser";
            this.SRFID_PUser.Size = new System.Drawing.Size(212, 20);
            this.SRFID_PUser.TabIndex = 86;
            //
            // SRFID_Zone
            //
            this.SRFID_Zone.Location = new System.Drawing.Point(72, 131);
            this.SRFID_Zone.Name = "SRFID_Zone";
            this.SRFID_Zone.Size = new System.Drawing.Size(212, 20);
            this.SRFID_Zone.TabIndex = 83;
            //
            // label33
            //
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(9, 134);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(35, 14);
            this.label33.TabIndex = 84;
            this.label33.Text = "Zone:";
            //
            // button59
            //
            this.button59.BackColor = System.Drawing.Color.Navy;
            this.button59.ForeColor = System.Drawing.Color.White;
            this.button59.Location = new System.Drawing.Point(303, 61);
            this.button59.Name = "button59";
            this.button59.Size = new System.Drawing.Size(55, 23);
            this.button59.TabIndex = 82;
            this.button59.Text = "Save";
            this.button59.UseVisualStyleBackColor = false;
            this.button59.Click += new System.EventHandler(this.button59_Click);
            //
            // SRFID_Pass
            //
            this.SRFID_Pass.Location = new System.Drawing.Point(72, 109);
            this.SRFID_Pass.Name = "SRFID_Pass";
            this.SRFID_Pass.PasswordChar = '*';
            this.SRFID_Pass.Size = new System.Drawing.Size(212, 20);
            this.SRFID_Pass.TabIndex = 64;
            //
            // label28
            //
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(9, 70);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(51, 14);
            this.label28.TabIndex = 66;
            this.label28.Text = "Location:";
            this.label28.Visible = false;
            //
            // label30
            //
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(9, 92);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(59, 14);
            this.label30.TabIndex = 62;
            this.label30.Text = "Username:";
            //
            // label32
            //
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(9, 112);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(60, 14);
            this.label32.TabIndex = 67;
            this.label32.Text = "Password:";
            //
            // SRFID_User
            //
            this.SRFID_User.Location = new System.Drawing.Point(72, 86);
            this.SRFID_User.Name = "SRFID_User";
            this.SRFID_User.Size = new System.Drawing.Size(212, 20);
            this.SRFID_User.TabIndex = 63;
            //
            // pictureBox24
            //
            this.pictureBox24.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox24.ErrorImage = null;
            this.pictureBox24.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox24.Image")));
            this.pictureBox24.InitialImage = null;
            this.pictureBox24.Location = new System.Drawing.Point(7, 3);
            this.pictureBox24.Name = "pictureBox24";
            this.pictureBox24.Size = new System.Drawing.Size(80, 56);
            this.pictureBox24.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox24.TabIndex = 61;
            this.pictureBox24.TabStop = false;
            //
            // SRFID_CMBLoc
            //
            this.SRFID_CMBLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SRFID_CMBLoc.FormattingEnabled = true;
            this.SRFID_CMBLoc.Location = new System.Drawing.Point(72, 62);
            this.SRFID_CMBLoc.Name = "SRFID_CMBLoc";
            this.SRFID_CMBLoc.Size = new System.Drawing.Size(212, 22);
            this.SRFID_CMBLoc.TabIndex = 65;
            this.SRFID_CMBLoc.Visible = false;
            this.SRFID_CMBLoc.SelectedIndexChanged += new System.EventHandler(this.SRFIDLOC_Changed);
            //
            // label34
            //
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(9, 158);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(64, 14);
            this.label34.TabIndex = 85;
            this.label34.Text = "Probe User:";
            //
            // label139
            //
            this.label139.AutoSize = true;
            this.label139.Location = new System.Drawing.Point(9, 178);
            this.label139.Name = "label139";
            this.label139.Size = new System.Drawing.Size(65, 14);
            this.label139.TabIndex = 88;
            this.label139.Text = "Probe Pass:";
            //
            // label141
            //
            this.label141.AutoSize = true;
            this.label141.Location = new System.Drawing.Point(9, 196);
            this.label141.Name = "label141";
            this.label141.Size = new System.Drawing.Size(233, 14);
            this.label141.TabIndex = 93;
            this.label141.Text = "Status (Checked statuses will be sent to AIMS)";
            //
            // tabPage9
            //
            this.tabPage9.Controls.Add(this.button43);
            this.tabPage9.Controls.Add(this.M2MPass);
            this.tabPage9.Controls.Add(this.M2Muser);
            this.tabPage9.Controls.Add(this.pictureBox21);
            this.tabPage9.Controls.Add(this.M2MLoc);
            this.tabPage9.Controls.Add(this.label121);
            this.tabPage9.Controls.Add(this.label120);
            this.tabPage9.Controls.Add(this.label119);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(387, 156);
            this.tabPage9.TabIndex = 0;
            this.tabPage9.Text = "M2M";
            this.tabPage9.UseVisualStyleBackColor = true;
            //
            // button43
            //
            this.button43.BackColor = System.Drawing.Color.Navy;
            this.button43.ForeColor = System.Drawing.Color.White;
            this.button43.Location = new System.Drawing.Point(71, 129);
            this.button43.Name = "button43";
            this.button43.Size = new System.Drawing.Size(55, 23);
            this.button43.TabIndex = 81;
            this.button43.Text = "Save";
            this.button43.UseVisualStyleBackColor = false;
            this.button43.Click += new System.EventHandler(this.button43_Click);
            //
            // M2MPass
            //
            this.M2MPass.Location = new System.Drawing.Point(71, 107);
            this.M2MPass.Name = "M2MPass";
            this.M2MPass.PasswordChar = '*';
            this.M2MPass.Size = new System.Drawing.Size(212, 20);
            this.M2MPass.TabIndex = 57;
            //
            // M2Muser
            //
            this.M2Muser.Location = new System.Drawing.Point(71, 84);
            this.M2Muser.Name = "M2Muser";
            this.M2Muser.Size = new System.Drawing.Size(212, 20);
            this.M2Muser.TabIndex = 56;
            //
            // pictureBox21
            //
            this.pictureBox21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox21.ErrorImage = null;
            this.pictureBox21.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox21.Image")));
            this.pictureBox21.InitialImage = null;
            this.pictureBox21.Location = new System.Drawing.Point(7, 3);
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Size = new System.Drawing.Size(169, 56);
            this.pictureBox21.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox21.TabIndex = 54;
            this.pictureBox21.TabStop = false;
            //
            // M2MLoc
            //
            this.M2MLoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.M2MLoc.FormattingEnabled = true;
            this.M2MLoc.Location = new System.Drawing.Point(71, 60);
            this.M2MLoc.Name = "M2MLoc";
            this.M2MLoc.Size = new System.Drawing.Size(212, 22);
            this.M2MLoc.TabIndex = 58;
            this.M2MLoc.Visible = false;
            this.M2MLoc.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            //
            // label121
            //
            this.label121.AutoSize = true;
            this.label121.Location = new System.Drawing.Point(11, 63);
            this.label121.Name = "label121";
            this.label121.Size = new System.Drawing.Size(51, 14);
            this.label121.TabIndex = 59;
            this.label121.Text = "Location:";
            this.label121.Visible = false;
            //
            // label120
            //
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(8, 90);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(59, 14);
            this.label120.TabIndex = 55;
            this.label120.Text = "Username:";
            //
            // label119
            //
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(8, 110);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(60, 14);
            this.label119.TabIndex = 60;
            this.label119.Text = "Password:";
            //
            // normetoGroupBox3
            //
            this.normetoGroupBox3.Controls.Add(this.optikamUser);
            this.normetoGroupBox3.Controls.Add(this.radioButton5);
            this.normetoGroupBox3.Controls.Add(this.radioEnableOptikam);
            this.normetoGroupBox3.Controls.Add(this.pictureBox20);
            this.normetoGroupBox3.Controls.Add(this.optikamDays);
            this.normetoGroupBox3.Controls.Add(this.label118);
            this.normetoGroupBox3.Controls.Add(this.label113);
            this.normetoGroupBox3.Location = new System.Drawing.Point(419, 396);
            this.normetoGroupBox3.Name = "normetoGroupBox3";
            this.normetoGroupBox3.Size = new System.Drawing.Size(457, 187);
            this.normetoGroupBox3.TabIndex = 57;
            this.normetoGroupBox3.TabStop = false;
            this.normetoGroupBox3.Text = "Frame Page";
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
        }
        
    }
}
