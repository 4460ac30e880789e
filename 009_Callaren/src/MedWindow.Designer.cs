using normeto.opti.utilities;

namespace Callaren
{

    partial class MedWindow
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label labelFill;
            this.medStatus = new System.Windows.Forms.ComboBox();
            this.medStartDt = new System.Windows.Forms.DateTimePicker();
            this.medType = new System.Windows.Forms.ComboBox();
            this.medForm = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.medStrengthUnit = new System.Windows.Forms.ComboBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.medStrengthValue = new normeto.opti.utilities.WaterMarkTextBox();
            this.medBrandName = new normeto.opti.utilities.WaterMarkTextBox();
            this.medGeneric = new normeto.opti.utilities.WaterMarkTextBox();
            this.medCode = new normeto.opti.utilities.WaterMarkTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownMedRefillNum = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMedFillNum = new System.Windows.Forms.NumericUpDown();
            this.labelRefill = new System.Windows.Forms.Label();
            this.medFillUnits = new System.Windows.Forms.ComboBox();
            this.sigPanel = new System.Windows.Forms.Panel();
            this.cniSigControl1 = new CNISigControl();
            this.medClass = new System.Windows.Forms.CheckBox();
            labelFill = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedRefillNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedFillNum)).BeginInit();
            this.sigPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFill
            // 
            labelFill.AutoSize = true;
            labelFill.Location = new System.Drawing.Point(75, 82);
            labelFill.Name = "labelFill";
            labelFill.Size = new System.Drawing.Size(19, 13);
            labelFill.TabIndex = 48;
            labelFill.Text = "Fill";
            // 
            // medStatus
            // 
            this.medStatus.FormattingEnabled = true;
            this.medStatus.Location = new System.Drawing.Point(238, 5);
            this.medStatus.Name = "medStatus";
            this.medStatus.Size = new System.Drawing.Size(206, 21);
            this.medStatus.TabIndex = 22;
            this.medStatus.Text = "Status";
            // 
            // medStartDt
            // 
            this.medStartDt.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.medStartDt.Location = new System.Drawing.Point(7, 6);
            this.medStartDt.Name = "medStartDt";
            this.medStartDt.Size = new System.Drawing.Size(100, 20);
            this.medStartDt.TabIndex = 0;
            // 
            // medType
            // 
            this.medType.FormattingEnabled = true;
            this.medType.Location = new System.Drawing.Point(112, 5);
            this.medType.Name = "medType";
            this.medType.Size = new System.Drawing.Size(121, 21);
            this.medType.TabIndex = 1;
            this.medType.Text = "Product";
            // 
            // medForm
            // 
            this.medForm.FormattingEnabled = true;
            this.medForm.Location = new System.Drawing.Point(316, 56);
            this.medForm.Name = "medForm";
            this.medForm.Size = new System.Drawing.Size(128, 21);
            this.medForm.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(81, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 13);
            this.label6.TabIndex = 37;
            this.label6.Text = "RX:";
            // 
            // medStrengthUnit
            // 
            this.medStrengthUnit.FormattingEnabled = true;
            this.medStrengthUnit.Location = new System.Drawing.Point(238, 56);
            this.medStrengthUnit.Name = "medStrengthUnit";
            this.medStrengthUnit.Size = new System.Drawing.Size(72, 21);
            this.medStrengthUnit.TabIndex = 10;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(447, 8);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(166, 13);
            this.linkLabel1.TabIndex = 39;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Search Online For RxNorm Codes";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(113, 208);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(478, 56);
            this.listBox1.TabIndex = 40;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "Ingredients:";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(113, 79);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(148, 17);
            this.checkBox1.TabIndex = 42;
            this.checkBox1.Text = "Create Default Sig For RX";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // medStrengthValue
            // 
            this.medStrengthValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.medStrengthValue.Location = new System.Drawing.Point(112, 56);
            this.medStrengthValue.Name = "medStrengthValue";
            this.medStrengthValue.Size = new System.Drawing.Size(121, 20);
            this.medStrengthValue.TabIndex = 8;
            this.medStrengthValue.WaterMarkColor = System.Drawing.Color.Gray;
            this.medStrengthValue.WaterMarkText = "Strength";
            // 
            // medBrandName
            // 
            this.medBrandName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.medBrandName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.medBrandName.Location = new System.Drawing.Point(450, 32);
            this.medBrandName.Name = "medBrandName";
            this.medBrandName.Size = new System.Drawing.Size(344, 20);
            this.medBrandName.TabIndex = 6;
            this.medBrandName.WaterMarkColor = System.Drawing.Color.Gray;
            this.medBrandName.WaterMarkText = "Brand Name";
            // 
            // medGeneric
            // 
            this.medGeneric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.medGeneric.Location = new System.Drawing.Point(238, 32);
            this.medGeneric.Name = "medGeneric";
            this.medGeneric.Size = new System.Drawing.Size(206, 20);
            this.medGeneric.TabIndex = 4;
            this.medGeneric.WaterMarkColor = System.Drawing.Color.Gray;
            this.medGeneric.WaterMarkText = "Generic";
            // 
            // medCode
            // 
            this.medCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.medCode.Location = new System.Drawing.Point(112, 32);
            this.medCode.Name = "medCode";
            this.medCode.Size = new System.Drawing.Size(121, 20);
            this.medCode.TabIndex = 2;
            this.medCode.WaterMarkColor = System.Drawing.Color.Gray;
            this.medCode.WaterMarkText = "RxNorm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 38;
            this.label7.Text = "SIG:";
            // 
            // numericUpDownMedRefillNum
            // 
            this.numericUpDownMedRefillNum.Location = new System.Drawing.Point(366, 80);
            this.numericUpDownMedRefillNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMedRefillNum.Name = "numericUpDownMedRefillNum";
            this.numericUpDownMedRefillNum.Size = new System.Drawing.Size(38, 20);
            this.numericUpDownMedRefillNum.TabIndex = 10;
            // 
            // numericUpDownMedFillNum
            // 
            this.numericUpDownMedFillNum.DecimalPlaces = 2;
            this.numericUpDownMedFillNum.Location = new System.Drawing.Point(100, 80);
            this.numericUpDownMedFillNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownMedFillNum.Name = "numericUpDownMedFillNum";
            this.numericUpDownMedFillNum.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownMedFillNum.TabIndex = 8;
            // 
            // labelRefill
            // 
            this.labelRefill.AutoSize = true;
            this.labelRefill.Location = new System.Drawing.Point(324, 82);
            this.labelRefill.Name = "labelRefill";
            this.labelRefill.Size = new System.Drawing.Size(35, 13);
            this.labelRefill.TabIndex = 52;
            this.labelRefill.Text = "Refills";
            // 
            // medFillUnits
            // 
            this.medFillUnits.FormattingEnabled = true;
            this.medFillUnits.Location = new System.Drawing.Point(156, 79);
            this.medFillUnits.Name = "medFillUnits";
            this.medFillUnits.Size = new System.Drawing.Size(156, 21);
            this.medFillUnits.TabIndex = 9;
            // 
            // sigPanel
            // 
            this.sigPanel.Controls.Add(this.cniSigControl1);
            this.sigPanel.Controls.Add(this.medFillUnits);
            this.sigPanel.Controls.Add(this.labelRefill);
            this.sigPanel.Controls.Add(this.numericUpDownMedFillNum);
            this.sigPanel.Controls.Add(this.numericUpDownMedRefillNum);
            this.sigPanel.Controls.Add(labelFill);
            this.sigPanel.Controls.Add(this.label7);
            this.sigPanel.Location = new System.Drawing.Point(72, 102);
            this.sigPanel.Name = "sigPanel";
            this.sigPanel.Size = new System.Drawing.Size(722, 103);
            this.sigPanel.TabIndex = 43;
            // 
            // cniSigControl1
            // 
            this.cniSigControl1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.cniSigControl1.Location = new System.Drawing.Point(37, 6);
            this.cniSigControl1.Name = "cniSigControl1";
            this.cniSigControl1.Size = new System.Drawing.Size(482, 20);
            this.cniSigControl1.TabIndex = 53;
            this.cniSigControl1.SigSelected += new System.EventHandler(this.loadSIG);
            // 
            // medClass
            // 
            this.medClass.AutoSize = true;
            this.medClass.Location = new System.Drawing.Point(631, 5);
            this.medClass.Name = "medClass";
            this.medClass.Size = new System.Drawing.Size(136, 17);
            this.medClass.TabIndex = 44;
            this.medClass.Text = "Use as a class of drugs";
            this.medClass.UseVisualStyleBackColor = true;
            // 
            // MedWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.medClass);
            this.Controls.Add(this.sigPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.medStatus);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.medStrengthUnit);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.medForm);
            this.Controls.Add(this.medStrengthValue);
            this.Controls.Add(this.medBrandName);
            this.Controls.Add(this.medGeneric);
            this.Controls.Add(this.medCode);
            this.Controls.Add(this.medStartDt);
            this.Controls.Add(this.medType);
            this.Controls.Add(this.checkBox1);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Name = "MedWindow";
            this.Size = new System.Drawing.Size(825, 286);
            this.Load += new System.EventHandler(this.MedWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedRefillNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMedFillNum)).EndInit();
            this.sigPanel.ResumeLayout(false);
            this.sigPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
