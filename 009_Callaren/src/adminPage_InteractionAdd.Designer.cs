namespace Callaren
{
    partial class adminPage_InteractionAdd
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_InteractionAdd));
            this.button1 = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.drugAcmbSeverity = new System.Windows.Forms.ComboBox();
            this.drugAtxtCode = new normeto.opti.utilities.WaterMarkTextBox();
            this.drugAtxt = new normeto.opti.utilities.WaterMarkTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.drugBtxtCode = new normeto.opti.utilities.WaterMarkTextBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.drugBtxt = new normeto.opti.utilities.WaterMarkTextBox();
            this.SuspendLayout();

            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(605, 183);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(172, 23);
            this.button1.TabIndex = 48;
            this.button1.Text = "Add Drug to Drug Interaction";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(104, 64);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(166, 13);
            this.linkLabel1.TabIndex = 43;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Search Online For RxNorm Codes";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);

            this.drugAcmbSeverity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drugAcmbSeverity.FormattingEnabled = true;
            this.drugAcmbSeverity.Location = new System.Drawing.Point(276, 116);
            this.drugAcmbSeverity.Name = "drugAcmbSeverity";
            this.drugAcmbSeverity.Size = new System.Drawing.Size(206, 21);
            this.drugAcmbSeverity.TabIndex = 47;

            this.drugAtxtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxtCode.Location = new System.Drawing.Point(276, 64);
            this.drugAtxtCode.Name = "drugAtxtCode";
            this.drugAtxtCode.Size = new System.Drawing.Size(121, 20);
            this.drugAtxtCode.TabIndex = 44;
            this.drugAtxtCode.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxtCode.WaterMarkText = "RxNorm";
            this.drugAtxtCode.Leave += new System.EventHandler(this.drugAtxtCode_Leave);

            this.drugAtxt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.drugAtxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugAtxt.Location = new System.Drawing.Point(403, 64);
            this.drugAtxt.Name = "drugAtxt";
            this.drugAtxt.ReadOnly = true;
            this.drugAtxt.Size = new System.Drawing.Size(344, 20);
            this.drugAtxt.TabIndex = 45;
            this.drugAtxt.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugAtxt.WaterMarkText = "Medication";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(225, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "Severity";

            this.drugBtxtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugBtxtCode.Location = new System.Drawing.Point(276, 90);
            this.drugBtxtCode.Name = "drugBtxtCode";
            this.drugBtxtCode.Size = new System.Drawing.Size(121, 20);
            this.drugBtxtCode.TabIndex = 52;
            this.drugBtxtCode.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugBtxtCode.WaterMarkText = "RxNorm";

            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(104, 90);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(166, 13);
            this.linkLabel2.TabIndex = 51;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Search Online For RxNorm Codes";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);

            this.drugBtxt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.drugBtxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.drugBtxt.Location = new System.Drawing.Point(403, 90);
            this.drugBtxt.Name = "drugBtxt";
            this.drugBtxt.ReadOnly = true;
            this.drugBtxt.Size = new System.Drawing.Size(344, 20);
            this.drugBtxt.TabIndex = 53;
            this.drugBtxt.WaterMarkColor = System.Drawing.Color.Gray;
            this.drugBtxt.WaterMarkText = "Medication";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 258);
            this.Controls.Add(this.drugBtxtCode);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.drugBtxt);
            this.Controls.Add(this.drugAcmbSeverity);
            this.Controls.Add(this.drugAtxtCode);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.drugAtxt);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "adminPage_InteractionAdd";
            this.Text = "Drug to Drug Interaction";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button1;
        public normeto.opti.utilities.WaterMarkTextBox drugAtxt;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private normeto.opti.utilities.WaterMarkTextBox drugAtxtCode;
        public System.Windows.Forms.ComboBox drugAcmbSeverity;
        private System.Windows.Forms.Label label2;
        private normeto.opti.utilities.WaterMarkTextBox drugBtxtCode;
        private System.Windows.Forms.LinkLabel linkLabel2;
        public normeto.opti.utilities.WaterMarkTextBox drugBtxt;
    }
}
