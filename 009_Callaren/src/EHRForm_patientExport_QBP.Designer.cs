namespace Callaren
{
    partial class EHRForm_patientExport_QBP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EHRForm_patientExport_QBP));
            this.generateBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.outputRtb = new System.Windows.Forms.RichTextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.headerConfigUserCtrl = new Callaren.hl7_2x_messageHeaderConfigUserCtrl();
            this.presetLbl = new System.Windows.Forms.Label();
            this.presetCmbBx = new System.Windows.Forms.ComboBox();
            this.exportBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // generateBtn
            // 
            this.generateBtn.BackColor = System.Drawing.Color.Navy;
            this.generateBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.generateBtn.ForeColor = System.Drawing.Color.White;
            this.generateBtn.Location = new System.Drawing.Point(12, 12);
            this.generateBtn.Name = "generateBtn";
            this.generateBtn.Size = new System.Drawing.Size(101, 29);
            this.generateBtn.TabIndex = 20;
            this.generateBtn.Text = "Generate";
            this.generateBtn.UseVisualStyleBackColor = false;
            this.generateBtn.Click += new System.EventHandler(this.generateBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(285, 12);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(77, 29);
            this.closeBtn.TabIndex = 18;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // outputRtb
            // 
            this.outputRtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.outputRtb.Location = new System.Drawing.Point(12, 435);
            this.outputRtb.Name = "outputRtb";
            this.outputRtb.Size = new System.Drawing.Size(844, 170);
            this.outputRtb.TabIndex = 16;
            this.outputRtb.Text = "";
            this.outputRtb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.outputRTB_KeyDown);
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(202, 12);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(77, 29);
            this.saveBtn.TabIndex = 52;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // headerConfigUserCtrl
            // 
            this.headerConfigUserCtrl.AutoScroll = true;
            this.headerConfigUserCtrl.Location = new System.Drawing.Point(0, 47);
            this.headerConfigUserCtrl.Name = "headerConfigUserCtrl";
            this.headerConfigUserCtrl.Size = new System.Drawing.Size(867, 373);
            this.headerConfigUserCtrl.TabIndex = 53;
            // 
            // presetLbl
            // 
            this.presetLbl.AutoSize = true;
            this.presetLbl.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.presetLbl.ForeColor = System.Drawing.Color.Navy;
            this.presetLbl.Location = new System.Drawing.Point(373, 6);
            this.presetLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.presetLbl.Name = "presetLbl";
            this.presetLbl.Size = new System.Drawing.Size(47, 14);
            this.presetLbl.TabIndex = 55;
            this.presetLbl.Text = "Preset:";
            // 
            // presetCmbBx
            // 
            this.presetCmbBx.Location = new System.Drawing.Point(424, 3);
            this.presetCmbBx.Margin = new System.Windows.Forms.Padding(2);
            this.presetCmbBx.Name = "presetCmbBx";
            this.presetCmbBx.Size = new System.Drawing.Size(172, 21);
            this.presetCmbBx.TabIndex = 56;
            this.presetCmbBx.SelectedIndexChanged += new System.EventHandler(this.presetCmbBx_SelectedIndexChanged);
            // 
            // exportBtn
            // 
            this.exportBtn.BackColor = System.Drawing.Color.Navy;
            this.exportBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportBtn.ForeColor = System.Drawing.Color.White;
            this.exportBtn.Location = new System.Drawing.Point(119, 12);
            this.exportBtn.Name = "exportBtn";
            this.exportBtn.Size = new System.Drawing.Size(77, 29);
            this.exportBtn.TabIndex = 57;
            this.exportBtn.Text = "Export";
            this.exportBtn.UseVisualStyleBackColor = false;
            this.exportBtn.Click += new System.EventHandler(this.exportBtn_Click);
            // 
            // EHRForm_patientExport_QBP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(868, 617);
            this.Controls.Add(this.exportBtn);
            this.Controls.Add(this.presetLbl);
            this.Controls.Add(this.presetCmbBx);
            this.Controls.Add(this.headerConfigUserCtrl);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.generateBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.outputRtb);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(884, 656);
            this.Name = "EHRForm_patientExport_QBP";
            this.Text = "Patient QBP Export";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button generateBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.RichTextBox outputRtb;
        private System.Windows.Forms.Button saveBtn;
        private hl7_2x_messageHeaderConfigUserCtrl headerConfigUserCtrl;
        private System.Windows.Forms.Label presetLbl;
        private System.Windows.Forms.ComboBox presetCmbBx;
        private System.Windows.Forms.Button exportBtn;
    }
}
