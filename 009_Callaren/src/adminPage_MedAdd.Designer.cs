namespace Callaren
{
    partial class adminPage_MedAdd
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_MedAdd));
            this.button1 = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.checkBoxClass = new System.Windows.Forms.CheckBox();
            this.drugAtxtCode = new normeto.opti.utilities.WaterMarkTextBox();
            this.drugAtxtMedication = new normeto.opti.utilities.WaterMarkTextBox();
            this.textBoxOverride = new normeto.opti.utilities.WaterMarkTextBox();
            this.SuspendLayout();

            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(493, 150);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 23);
            this.button1.TabIndex = 48;
            this.button1.Text = "Add Drug";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(77, 42);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(166, 13);
            this.linkLabel1.TabIndex = 43;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Search Online For RxNorm Codes";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);

            this.checkBoxClass.AutoSize = true;
            this.checkBoxClass.Location = new System.Drawing.Point(207, 68);
            this.checkBoxClass.Name = "checkBoxClass";
            this.checkBoxClass.Size = new System.Drawing.Size(177, 17);
            this.checkBoxClass.TabIndex = 52;
            this.checkBoxClass.Text = "Use as representative of a class";
            this.checkBoxClass.UseVisualStyleBackColor = true;
            this.checkBoxClass.CheckedChanged += new System.EventHandler(this.checkBoxClass_CheckedChanged);

            this.drugAtxtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxtCode.Location = new System.Drawing.Point(80, 68);
            this.drugAtxtCode.Name = "drugAtxtCode";
            this.drugAtxtCode.Size = new System.Drawing.Size(121, 20);
            this.drugAtxtCode.TabIndex = 44;
            this.drugAtxtCode.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxtCode.WaterMarkText = "RxNorm";
            this.drugAtxtCode.Leave += new System.EventHandler(this.drugAtxtCode_Leave);

            this.drugAtxtMedication.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.drugAtxtMedication.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxtMedication.Location = new System.Drawing.Point(95, 98);
            this.drugAtxtMedication.Name = "drugAtxtMedication";
            this.drugAtxtMedication.ReadOnly = true;
            this.drugAtxtMedication.Size = new System.Drawing.Size(678, 20);
            this.drugAtxtMedication.TabIndex = 45;
            this.drugAtxtMedication.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxtMedication.WaterMarkText = "Medication";

            this.textBoxOverride.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxOverride.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.textBoxOverride.Location = new System.Drawing.Point(95, 124);
            this.textBoxOverride.Name = "textBoxOverride";
            this.textBoxOverride.Size = new System.Drawing.Size(678, 20);
            this.textBoxOverride.TabIndex = 53;
            this.textBoxOverride.Visible = false;
            this.textBoxOverride.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxOverride.WaterMarkText = "Medication";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 258);
            this.Controls.Add(this.textBoxOverride);
            this.Controls.Add(this.checkBoxClass);
            this.Controls.Add(this.drugAtxtCode);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.drugAtxtMedication);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "adminPage_MedAdd";
            this.Text = "Drug Add";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button1;
        public normeto.opti.utilities.WaterMarkTextBox drugAtxtMedication;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private normeto.opti.utilities.WaterMarkTextBox drugAtxtCode;
        private System.Windows.Forms.CheckBox checkBoxClass;
        public normeto.opti.utilities.WaterMarkTextBox textBoxOverride;
    }
}
