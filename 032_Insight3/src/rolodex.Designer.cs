namespace Insight3 {
    partial class rolodex {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(rolodex));
            this.chkLab = new System.Windows.Forms.CheckBox();
            this.chkMan = new System.Windows.Forms.CheckBox();
            this.chkVen = new System.Windows.Forms.CheckBox();
            this.chkPro = new System.Windows.Forms.CheckBox();
            this.chkPri = new System.Windows.Forms.CheckBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.waterMarkTextBox1 = new normeto.opti.utilities.WaterMarkTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.chkInsurance = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkLab
            // 
            this.chkLab.AutoSize = true;
            this.chkLab.Checked = true;
            this.chkLab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLab.Location = new System.Drawing.Point(10, 48);
            this.chkLab.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkLab.Name = "chkLab";
            this.chkLab.Size = new System.Drawing.Size(57, 20);
            this.chkLab.TabIndex = 0;
            this.chkLab.Text = "Labs";
            this.chkLab.UseVisualStyleBackColor = true;
            this.chkLab.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkMan
            // 
            this.chkMan.AutoSize = true;
            this.chkMan.Checked = true;
            this.chkMan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkMan.Location = new System.Drawing.Point(102, 48);
            this.chkMan.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkMan.Name = "chkMan";
            this.chkMan.Size = new System.Drawing.Size(104, 20);
            this.chkMan.TabIndex = 1;
            this.chkMan.Text = "Manufacturer";
            this.chkMan.UseVisualStyleBackColor = true;
            this.chkMan.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkVen
            // 
            this.chkVen.AutoSize = true;
            this.chkVen.Checked = true;
            this.chkVen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkVen.Location = new System.Drawing.Point(241, 48);
            this.chkVen.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkVen.Name = "chkVen";
            this.chkVen.Size = new System.Drawing.Size(71, 20);
            this.chkVen.TabIndex = 2;
            this.chkVen.Text = "Vendor";
            this.chkVen.UseVisualStyleBackColor = true;
            this.chkVen.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkPro
            // 
            this.chkPro.AutoSize = true;
            this.chkPro.Checked = true;
            this.chkPro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPro.Location = new System.Drawing.Point(347, 48);
            this.chkPro.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkPro.Name = "chkPro";
            this.chkPro.Size = new System.Drawing.Size(153, 20);
            this.chkPro.TabIndex = 3;
            this.chkPro.Text = "Professional Referral";
            this.chkPro.UseVisualStyleBackColor = true;
            this.chkPro.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // chkPri
            // 
            this.chkPri.AutoSize = true;
            this.chkPri.Checked = true;
            this.chkPri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPri.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPri.Location = new System.Drawing.Point(535, 48);
            this.chkPri.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkPri.Name = "chkPri";
            this.chkPri.Size = new System.Drawing.Size(159, 20);
            this.chkPri.TabIndex = 4;
            this.chkPri.Text = "Primary Care Provider";
            this.chkPri.UseVisualStyleBackColor = true;
            this.chkPri.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // listView1
            // 
            this.listView1.BackColor = System.Drawing.Color.White;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listView1.ForeColor = System.Drawing.Color.Navy;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(10, 80);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(960, 480);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 111;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 139;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Phone";
            this.columnHeader3.Width = 149;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Address";
            this.columnHeader4.Width = 137;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Email";
            this.columnHeader5.Width = 195;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Contact";
            this.columnHeader6.Width = 89;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Website";
            this.columnHeader7.Width = 105;
            // 
            // waterMarkTextBox1
            // 
            this.waterMarkTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.waterMarkTextBox1.Location = new System.Drawing.Point(7, 18);
            this.waterMarkTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.waterMarkTextBox1.Name = "waterMarkTextBox1";
            this.waterMarkTextBox1.Size = new System.Drawing.Size(673, 20);
            this.waterMarkTextBox1.TabIndex = 5;
            this.waterMarkTextBox1.WaterMarkColor = System.Drawing.Color.Gray;
            this.waterMarkTextBox1.WaterMarkText = "Search by Name, Phone, Address, Email, Etc";
            this.waterMarkTextBox1.TextChanged += new System.EventHandler(this.waterMarkTextBox1_TextChanged);
            this.waterMarkTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.waterMarkTextBox1_KeyDown);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(846, 48);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(124, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "Reload From DB";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 563);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(877, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Double Click Item To View More Information (To Add Professional Referral or Primar" +
    "y Care Provider go to Admin->Defaults Patient\'s Page Defaults)";
            // 
            // chkInsurance
            // 
            this.chkInsurance.AutoSize = true;
            this.chkInsurance.Checked = true;
            this.chkInsurance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInsurance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkInsurance.Location = new System.Drawing.Point(729, 48);
            this.chkInsurance.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkInsurance.Name = "chkInsurance";
            this.chkInsurance.Size = new System.Drawing.Size(85, 20);
            this.chkInsurance.TabIndex = 9;
            this.chkInsurance.Text = "Insurance";
            this.chkInsurance.UseVisualStyleBackColor = true;
            this.chkInsurance.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // rolodex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(982, 590);
            this.Controls.Add(this.chkInsurance);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.waterMarkTextBox1);
            this.Controls.Add(this.chkPri);
            this.Controls.Add(this.chkPro);
            this.Controls.Add(this.chkVen);
            this.Controls.Add(this.chkMan);
            this.Controls.Add(this.chkLab);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "rolodex";
            this.Text = "GarteLix - Rolodex";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkLab;
        private System.Windows.Forms.CheckBox chkMan;
        private System.Windows.Forms.CheckBox chkVen;
        private System.Windows.Forms.CheckBox chkPro;
        private System.Windows.Forms.CheckBox chkPri;
        private normeto.opti.utilities.WaterMarkTextBox waterMarkTextBox1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkInsurance;
    }
}
