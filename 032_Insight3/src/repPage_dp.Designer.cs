namespace Insight3
{
    partial class repPage_dp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_dp));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.linkedPayments = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.linkAll = new System.Windows.Forms.RadioButton();
            this.linkWO = new System.Windows.Forms.RadioButton();
            this.linkReturn = new System.Windows.Forms.RadioButton();
            this.linkDisc = new System.Windows.Forms.RadioButton();
            this.ReturnsInProduction = new System.Windows.Forms.CheckBox();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label74 = new System.Windows.Forms.Label();
            this.panelLoc = new System.Windows.Forms.Panel();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.invloc = new System.Windows.Forms.RadioButton();
            this.payLoc = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.comparePrevYear = new System.Windows.Forms.CheckBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.panelLoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(197, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Production Report for ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Enabled = false;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "All Doctors"});
            this.comboBox1.Location = new System.Drawing.Point(337, 6);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(248, 27);
            this.comboBox1.TabIndex = 56;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(592, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 24);
            this.button1.TabIndex = 57;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(12, 6);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(187, 38);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.Red;
            this.label43.Location = new System.Drawing.Point(8, 63);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(244, 16);
            this.label43.TabIndex = 63;
            this.label43.Text = "Gathering Information from Database";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(854, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(121, 23);
            this.button2.TabIndex = 65;
            this.button2.Text = "Back to Summary";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(854, 34);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(121, 23);
            this.button4.TabIndex = 107;
            this.button4.Text = "Back to Credit";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(1, 82);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(971, 559);
            this.panel1.TabIndex = 112;
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.BackColor = System.Drawing.Color.Navy;
            this.btnPrintToFile.Enabled = false;
            this.btnPrintToFile.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintToFile.ForeColor = System.Drawing.Color.White;
            this.btnPrintToFile.Location = new System.Drawing.Point(592, 33);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(104, 24);
            this.btnPrintToFile.TabIndex = 114;
            this.btnPrintToFile.Text = "Print to File";
            this.btnPrintToFile.UseVisualStyleBackColor = false;
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // linkedPayments
            // 
            this.linkedPayments.AutoSize = true;
            this.linkedPayments.Location = new System.Drawing.Point(700, 9);
            this.linkedPayments.Name = "linkedPayments";
            this.linkedPayments.Size = new System.Drawing.Size(114, 20);
            this.linkedPayments.TabIndex = 167;
            this.linkedPayments.Text = "Link Payments";
            this.linkedPayments.UseVisualStyleBackColor = true;
            this.linkedPayments.Visible = false;
            this.linkedPayments.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkAll);
            this.groupBox1.Controls.Add(this.linkWO);
            this.groupBox1.Controls.Add(this.linkReturn);
            this.groupBox1.Controls.Add(this.linkDisc);
            this.groupBox1.Location = new System.Drawing.Point(1, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 54);
            this.groupBox1.TabIndex = 168;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Link Categories";
            this.groupBox1.Visible = false;
            // 
            // linkAll
            // 
            this.linkAll.AutoSize = true;
            this.linkAll.Checked = true;
            this.linkAll.Location = new System.Drawing.Point(106, 31);
            this.linkAll.Name = "linkAll";
            this.linkAll.Size = new System.Drawing.Size(41, 20);
            this.linkAll.TabIndex = 4;
            this.linkAll.TabStop = true;
            this.linkAll.Text = "All";
            this.linkAll.UseVisualStyleBackColor = true;
            this.linkAll.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkWO
            // 
            this.linkWO.AutoSize = true;
            this.linkWO.Location = new System.Drawing.Point(106, 13);
            this.linkWO.Name = "linkWO";
            this.linkWO.Size = new System.Drawing.Size(84, 20);
            this.linkWO.TabIndex = 2;
            this.linkWO.Text = "Write Offs";
            this.linkWO.UseVisualStyleBackColor = true;
            this.linkWO.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkReturn
            // 
            this.linkReturn.AutoSize = true;
            this.linkReturn.Location = new System.Drawing.Point(10, 32);
            this.linkReturn.Name = "linkReturn";
            this.linkReturn.Size = new System.Drawing.Size(71, 20);
            this.linkReturn.TabIndex = 1;
            this.linkReturn.Text = "Returns";
            this.linkReturn.UseVisualStyleBackColor = true;
            this.linkReturn.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // linkDisc
            // 
            this.linkDisc.AutoSize = true;
            this.linkDisc.Location = new System.Drawing.Point(10, 13);
            this.linkDisc.Name = "linkDisc";
            this.linkDisc.Size = new System.Drawing.Size(77, 20);
            this.linkDisc.TabIndex = 0;
            this.linkDisc.Text = "Discount";
            this.linkDisc.UseVisualStyleBackColor = true;
            this.linkDisc.CheckedChanged += new System.EventHandler(this.linkAll_CheckedChanged);
            // 
            // ReturnsInProduction
            // 
            this.ReturnsInProduction.AutoSize = true;
            this.ReturnsInProduction.Location = new System.Drawing.Point(700, 36);
            this.ReturnsInProduction.Name = "ReturnsInProduction";
            this.ReturnsInProduction.Size = new System.Drawing.Size(152, 20);
            this.ReturnsInProduction.TabIndex = 169;
            this.ReturnsInProduction.Text = "Returns In Production";
            this.ReturnsInProduction.UseVisualStyleBackColor = true;
            this.ReturnsInProduction.Visible = false;
            this.ReturnsInProduction.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(2, 82);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(979, 551);
            this.listView1.TabIndex = 113;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = false;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
            this.listView1.VisibleChanged += new System.EventHandler(this.listView1_VisibleChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.loadInvoice);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 87;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Patient";
            this.columnHeader2.Width = 148;
            // 
            // columnHeader3
            // 
            this.columnHeader3.DisplayIndex = 3;
            this.columnHeader3.Text = "Invoice";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 71;
            // 
            // columnHeader4
            // 
            this.columnHeader4.DisplayIndex = 4;
            this.columnHeader4.Text = "BC";
            this.columnHeader4.Width = 114;
            // 
            // columnHeader5
            // 
            this.columnHeader5.DisplayIndex = 5;
            this.columnHeader5.Text = "Description";
            this.columnHeader5.Width = 146;
            // 
            // columnHeader6
            // 
            this.columnHeader6.DisplayIndex = 7;
            this.columnHeader6.Text = "Pat Tot";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 65;
            // 
            // columnHeader7
            // 
            this.columnHeader7.DisplayIndex = 8;
            this.columnHeader7.Text = "Ins Tot";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 65;
            // 
            // columnHeader8
            // 
            this.columnHeader8.DisplayIndex = 10;
            this.columnHeader8.Text = "Total";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 70;
            // 
            // columnHeader9
            // 
            this.columnHeader9.DisplayIndex = 2;
            this.columnHeader9.Text = "Emp";
            this.columnHeader9.Width = 71;
            // 
            // columnHeader10
            // 
            this.columnHeader10.DisplayIndex = 6;
            this.columnHeader10.Text = "Insurance";
            this.columnHeader10.Width = 74;
            // 
            // columnHeader11
            // 
            this.columnHeader11.DisplayIndex = 9;
            this.columnHeader11.Text = "Fee Tot";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 65;
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(3, 1);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(121, 14);
            this.label74.TabIndex = 2;
            this.label74.Text = "Payments Placed Under";
            // 
            // panelLoc
            // 
            this.panelLoc.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.panelLoc.Controls.Add(this.cmbLocation);
            this.panelLoc.Controls.Add(this.label74);
            this.panelLoc.Controls.Add(this.invloc);
            this.panelLoc.Controls.Add(this.payLoc);
            this.panelLoc.Controls.Add(this.label2);
            this.panelLoc.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelLoc.Location = new System.Drawing.Point(235, 38);
            this.panelLoc.Name = "panelLoc";
            this.panelLoc.Size = new System.Drawing.Size(351, 39);
            this.panelLoc.TabIndex = 172;
            this.panelLoc.Visible = false;
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.FormattingEnabled = true;
            this.cmbLocation.Location = new System.Drawing.Point(100, 15);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(248, 22);
            this.cmbLocation.Sorted = true;
            this.cmbLocation.TabIndex = 174;
            // 
            // invloc
            // 
            this.invloc.AutoSize = true;
            this.invloc.Checked = true;
            this.invloc.Location = new System.Drawing.Point(250, -1);
            this.invloc.Name = "invloc";
            this.invloc.Size = new System.Drawing.Size(103, 18);
            this.invloc.TabIndex = 1;
            this.invloc.TabStop = true;
            this.invloc.Text = "Invoice Location";
            this.invloc.UseVisualStyleBackColor = true;
            this.invloc.CheckedChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
            // 
            // payLoc
            // 
            this.payLoc.AutoSize = true;
            this.payLoc.Location = new System.Drawing.Point(134, -1);
            this.payLoc.Name = "payLoc";
            this.payLoc.Size = new System.Drawing.Size(110, 18);
            this.payLoc.TabIndex = 0;
            this.payLoc.Text = "Payment Location";
            this.payLoc.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 14);
            this.label2.TabIndex = 168;
            this.label2.Text = "Location:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comparePrevYear
            // 
            this.comparePrevYear.AutoSize = true;
            this.comparePrevYear.Location = new System.Drawing.Point(700, 51);
            this.comparePrevYear.Name = "comparePrevYear";
            this.comparePrevYear.Size = new System.Drawing.Size(204, 20);
            this.comparePrevYear.TabIndex = 173;
            this.comparePrevYear.Text = "Compare Prev Year (not ready)";
            this.comparePrevYear.UseVisualStyleBackColor = true;
            this.comparePrevYear.Visible = false;
            this.comparePrevYear.CheckedChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(900, 57);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 24);
            this.btnRefresh.TabIndex = 512;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_dp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(984, 647);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.ReturnsInProduction);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.linkedPayments);
            this.Controls.Add(this.comparePrevYear);
            this.Controls.Add(this.panelLoc);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_dp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Production Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panelLoc.ResumeLayout(false);
            this.panelLoc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrintToFile;
        private normeto.libs.NORMETOListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.CheckBox linkedPayments;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton linkAll;
        private System.Windows.Forms.RadioButton linkWO;
        private System.Windows.Forms.RadioButton linkReturn;
        private System.Windows.Forms.RadioButton linkDisc;
        private System.Windows.Forms.CheckBox ReturnsInProduction;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Panel panelLoc;
        private System.Windows.Forms.RadioButton invloc;
        private System.Windows.Forms.RadioButton payLoc;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox comparePrevYear;
        private System.Windows.Forms.ComboBox cmbLocation;
        private System.Windows.Forms.Button btnRefresh;
    }
}
