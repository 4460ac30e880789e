namespace Callaren
{
    partial class CarePlan_LabUserCtrl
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
            this.labDTP = new System.Windows.Forms.DateTimePicker();
            this.labDateLbl = new System.Windows.Forms.Label();
            this.labNarrativeLbl = new System.Windows.Forms.Label();
            this.labNarrativeRTB = new System.Windows.Forms.RichTextBox();
            this.labCodeUserCtrl = new CodeUserCtrl();
            this.labCodeSearchRadBtn = new System.Windows.Forms.RadioButton();
            this.labCodeSelectableRadBtn = new System.Windows.Forms.RadioButton();
            this.labCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labDTP
            // 
            this.labDTP.Checked = false;
            this.labDTP.CustomFormat = "MM/dd/yyyy";
            this.labDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.labDTP.Location = new System.Drawing.Point(41, 227);
            this.labDTP.Name = "labDTP";
            this.labDTP.ShowCheckBox = true;
            this.labDTP.Size = new System.Drawing.Size(114, 20);
            this.labDTP.TabIndex = 92;
            // 
            // labDateLbl
            // 
            this.labDateLbl.AutoSize = true;
            this.labDateLbl.Location = new System.Drawing.Point(2, 230);
            this.labDateLbl.Name = "labDateLbl";
            this.labDateLbl.Size = new System.Drawing.Size(33, 13);
            this.labDateLbl.TabIndex = 91;
            this.labDateLbl.Text = "Date:";
            // 
            // labNarrativeLbl
            // 
            this.labNarrativeLbl.AutoSize = true;
            this.labNarrativeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNarrativeLbl.ForeColor = System.Drawing.Color.Navy;
            this.labNarrativeLbl.Location = new System.Drawing.Point(3, 3);
            this.labNarrativeLbl.Name = "labNarrativeLbl";
            this.labNarrativeLbl.Size = new System.Drawing.Size(70, 16);
            this.labNarrativeLbl.TabIndex = 90;
            this.labNarrativeLbl.Text = "Narrative:";
            // 
            // labNarrativeRTB
            // 
            this.labNarrativeRTB.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labNarrativeRTB.Location = new System.Drawing.Point(6, 25);
            this.labNarrativeRTB.Name = "labNarrativeRTB";
            this.labNarrativeRTB.Size = new System.Drawing.Size(846, 44);
            this.labNarrativeRTB.TabIndex = 89;
            this.labNarrativeRTB.Text = "";
            // 
            // labCodeUserCtrl
            // 
            this.labCodeUserCtrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labCodeUserCtrl.Location = new System.Drawing.Point(27, 110);
            this.labCodeUserCtrl.MinimumSize = new System.Drawing.Size(536, 103);
            this.labCodeUserCtrl.Name = "labCodeUserCtrl";
            this.labCodeUserCtrl.Size = new System.Drawing.Size(536, 103);
            this.labCodeUserCtrl.TabIndex = 88;
            // 
            // labCodeSearchRadBtn
            // 
            this.labCodeSearchRadBtn.AutoSize = true;
            this.labCodeSearchRadBtn.Location = new System.Drawing.Point(6, 116);
            this.labCodeSearchRadBtn.Name = "labCodeSearchRadBtn";
            this.labCodeSearchRadBtn.Size = new System.Drawing.Size(14, 13);
            this.labCodeSearchRadBtn.TabIndex = 87;
            this.labCodeSearchRadBtn.TabStop = true;
            this.labCodeSearchRadBtn.UseVisualStyleBackColor = true;
            this.labCodeSearchRadBtn.CheckedChanged += new System.EventHandler(this.labCodeSearchRadBtn_CheckedChanged);
            // 
            // labCodeSelectableRadBtn
            // 
            this.labCodeSelectableRadBtn.AutoSize = true;
            this.labCodeSelectableRadBtn.Location = new System.Drawing.Point(6, 82);
            this.labCodeSelectableRadBtn.Name = "labCodeSelectableRadBtn";
            this.labCodeSelectableRadBtn.Size = new System.Drawing.Size(14, 13);
            this.labCodeSelectableRadBtn.TabIndex = 86;
            this.labCodeSelectableRadBtn.TabStop = true;
            this.labCodeSelectableRadBtn.UseVisualStyleBackColor = true;
            this.labCodeSelectableRadBtn.CheckedChanged += new System.EventHandler(this.labCodeSelectableRadBtn_CheckedChanged);
            // 
            // labCodeCmbBx
            // 
            this.labCodeCmbBx.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labCodeCmbBx.FormattingEnabled = true;
            this.labCodeCmbBx.Location = new System.Drawing.Point(26, 78);
            this.labCodeCmbBx.Name = "labCodeCmbBx";
            this.labCodeCmbBx.Size = new System.Drawing.Size(823, 21);
            this.labCodeCmbBx.TabIndex = 85;
            // 
            // CarePlan_LabUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.labDTP);
            this.Controls.Add(this.labDateLbl);
            this.Controls.Add(this.labNarrativeLbl);
            this.Controls.Add(this.labNarrativeRTB);
            this.Controls.Add(this.labCodeUserCtrl);
            this.Controls.Add(this.labCodeSearchRadBtn);
            this.Controls.Add(this.labCodeSelectableRadBtn);
            this.Controls.Add(this.labCodeCmbBx);
            this.Name = "CarePlan_LabUserCtrl";
            this.Size = new System.Drawing.Size(865, 323);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker labDTP;
        private System.Windows.Forms.Label labDateLbl;
        private System.Windows.Forms.Label labNarrativeLbl;
        private System.Windows.Forms.RichTextBox labNarrativeRTB;
        private CodeUserCtrl labCodeUserCtrl;
        private System.Windows.Forms.RadioButton labCodeSearchRadBtn;
        private System.Windows.Forms.RadioButton labCodeSelectableRadBtn;
        private System.Windows.Forms.ComboBox labCodeCmbBx;
    }
}
