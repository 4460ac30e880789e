namespace Callaren
{
    partial class CarePlan_ImagingUserCtrl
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
            this.imgTargetSiteCodeUserCtrl = new CodeUserCtrl();
            this.imgDTP = new System.Windows.Forms.DateTimePicker();
            this.imgDateLbl = new System.Windows.Forms.Label();
            this.imgNarrativeLbl = new System.Windows.Forms.Label();
            this.imgNarrativeRTB = new System.Windows.Forms.RichTextBox();
            this.imgCodeUserCtrl = new CodeUserCtrl();
            this.imgCodeSearchRadBtn = new System.Windows.Forms.RadioButton();
            this.imgCodeSelectableRadBtn = new System.Windows.Forms.RadioButton();
            this.imgCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // imgTargetSiteCodeUserCtrl
            // 
            this.imgTargetSiteCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgTargetSiteCodeUserCtrl.Location = new System.Drawing.Point(7, 225);
            this.imgTargetSiteCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.imgTargetSiteCodeUserCtrl.Name = "imgTargetSiteCodeUserCtrl";
            this.imgTargetSiteCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.imgTargetSiteCodeUserCtrl.TabIndex = 86;
            // 
            // imgDTP
            // 
            this.imgDTP.Checked = false;
            this.imgDTP.CustomFormat = "MM/dd/yyyy";
            this.imgDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.imgDTP.Location = new System.Drawing.Point(36, 334);
            this.imgDTP.Name = "imgDTP";
            this.imgDTP.ShowCheckBox = true;
            this.imgDTP.Size = new System.Drawing.Size(114, 20);
            this.imgDTP.TabIndex = 85;
            // 
            // imgDateLbl
            // 
            this.imgDateLbl.AutoSize = true;
            this.imgDateLbl.Location = new System.Drawing.Point(-3, 337);
            this.imgDateLbl.Name = "imgDateLbl";
            this.imgDateLbl.Size = new System.Drawing.Size(33, 13);
            this.imgDateLbl.TabIndex = 84;
            this.imgDateLbl.Text = "Date:";
            // 
            // imgNarrativeLbl
            // 
            this.imgNarrativeLbl.AutoSize = true;
            this.imgNarrativeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgNarrativeLbl.ForeColor = System.Drawing.Color.Navy;
            this.imgNarrativeLbl.Location = new System.Drawing.Point(0, 1);
            this.imgNarrativeLbl.Name = "imgNarrativeLbl";
            this.imgNarrativeLbl.Size = new System.Drawing.Size(70, 16);
            this.imgNarrativeLbl.TabIndex = 83;
            this.imgNarrativeLbl.Text = "Narrative:";
            // 
            // imgNarrativeRTB
            // 
            this.imgNarrativeRTB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.imgNarrativeRTB.Location = new System.Drawing.Point(4, 23);
            this.imgNarrativeRTB.Name = "imgNarrativeRTB";
            this.imgNarrativeRTB.Size = new System.Drawing.Size(710, 44);
            this.imgNarrativeRTB.TabIndex = 82;
            this.imgNarrativeRTB.Text = "";
            // 
            // imgCodeUserCtrl
            // 
            this.imgCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imgCodeUserCtrl.Location = new System.Drawing.Point(24, 109);
            this.imgCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.imgCodeUserCtrl.Name = "imgCodeUserCtrl";
            this.imgCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.imgCodeUserCtrl.TabIndex = 81;
            // 
            // imgCodeSearchRadBtn
            // 
            this.imgCodeSearchRadBtn.AutoSize = true;
            this.imgCodeSearchRadBtn.Location = new System.Drawing.Point(3, 115);
            this.imgCodeSearchRadBtn.Name = "imgCodeSearchRadBtn";
            this.imgCodeSearchRadBtn.Size = new System.Drawing.Size(14, 13);
            this.imgCodeSearchRadBtn.TabIndex = 80;
            this.imgCodeSearchRadBtn.TabStop = true;
            this.imgCodeSearchRadBtn.UseVisualStyleBackColor = true;
            this.imgCodeSearchRadBtn.CheckedChanged += new System.EventHandler(this.imgCodeSearchRadBtn_CheckedChanged);
            // 
            // imgCodeSelectableRadBtn
            // 
            this.imgCodeSelectableRadBtn.AutoSize = true;
            this.imgCodeSelectableRadBtn.Location = new System.Drawing.Point(3, 81);
            this.imgCodeSelectableRadBtn.Name = "imgCodeSelectableRadBtn";
            this.imgCodeSelectableRadBtn.Size = new System.Drawing.Size(14, 13);
            this.imgCodeSelectableRadBtn.TabIndex = 79;
            this.imgCodeSelectableRadBtn.TabStop = true;
            this.imgCodeSelectableRadBtn.UseVisualStyleBackColor = true;
            this.imgCodeSelectableRadBtn.CheckedChanged += new System.EventHandler(this.imgCodeSelectableRadBtn_CheckedChanged);
            // 
            // imgCodeCmbBx
            // 
            this.imgCodeCmbBx.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.imgCodeCmbBx.FormattingEnabled = true;
            this.imgCodeCmbBx.Location = new System.Drawing.Point(24, 77);
            this.imgCodeCmbBx.Name = "imgCodeCmbBx";
            this.imgCodeCmbBx.Size = new System.Drawing.Size(673, 21);
            this.imgCodeCmbBx.TabIndex = 78;
            // 
            // CarePlan_ImagingUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.imgTargetSiteCodeUserCtrl);
            this.Controls.Add(this.imgDTP);
            this.Controls.Add(this.imgDateLbl);
            this.Controls.Add(this.imgNarrativeLbl);
            this.Controls.Add(this.imgNarrativeRTB);
            this.Controls.Add(this.imgCodeUserCtrl);
            this.Controls.Add(this.imgCodeSearchRadBtn);
            this.Controls.Add(this.imgCodeSelectableRadBtn);
            this.Controls.Add(this.imgCodeCmbBx);
            this.Name = "CarePlan_ImagingUserCtrl";
            this.Size = new System.Drawing.Size(814, 314);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CodeUserCtrl imgTargetSiteCodeUserCtrl;
        private System.Windows.Forms.DateTimePicker imgDTP;
        private System.Windows.Forms.Label imgDateLbl;
        private System.Windows.Forms.Label imgNarrativeLbl;
        private System.Windows.Forms.RichTextBox imgNarrativeRTB;
        private CodeUserCtrl imgCodeUserCtrl;
        private System.Windows.Forms.RadioButton imgCodeSearchRadBtn;
        private System.Windows.Forms.RadioButton imgCodeSelectableRadBtn;
        private System.Windows.Forms.ComboBox imgCodeCmbBx;
    }
}
