namespace normeto.libs.Messaging
{
    partial class RALNEDORMailMessageViewer_Compose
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
            this.replyAllBtn = new System.Windows.Forms.Button();
            this.deleteForMyMachineBtn = new System.Windows.Forms.Button();
            this.deleteForMeBtn = new System.Windows.Forms.Button();
            this.replyBtn = new System.Windows.Forms.Button();
            this.urgencyGB = new normeto.libs.NORMETOGroupBox();
            this.urgency3RadBtn = new System.Windows.Forms.RadioButton();
            this.urgency2RadBtn = new System.Windows.Forms.RadioButton();
            this.urgency1RadBtn = new System.Windows.Forms.RadioButton();
            this.fromTB = new normeto.libs.NORMETOTextBox();
            this.fromLbl = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            this.quickOptionsGB = new normeto.libs.NORMETOGroupBox();
            this.qoOk = new System.Windows.Forms.Button();
            this.qoNeedAssistance = new System.Windows.Forms.Button();
            this.qoTalkToMe = new System.Windows.Forms.Button();
            this.notesRTB = new normeto.opti.utilities.NORMETORichTextBox();
            this.sendBtn = new System.Windows.Forms.Button();
            this.bccTB = new normeto.libs.NORMETOTextBox();
            this.ccTB = new normeto.libs.NORMETOTextBox();
            this.toTB = new normeto.libs.NORMETOTextBox();
            this.bccLbl = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toLbl = new System.Windows.Forms.Label();
            this.newBtn = new System.Windows.Forms.Button();
            this.urgencyGB.SuspendLayout();
            this.quickOptionsGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // replyAllBtn
            // 
            this.replyAllBtn.BackColor = System.Drawing.Color.Navy;
            this.replyAllBtn.ForeColor = System.Drawing.Color.White;
            this.replyAllBtn.Location = new System.Drawing.Point(163, 1);
            this.replyAllBtn.Name = "replyAllBtn";
            this.replyAllBtn.Size = new System.Drawing.Size(65, 23);
            this.replyAllBtn.TabIndex = 43;
            this.replyAllBtn.Text = "Reply All";
            this.replyAllBtn.UseVisualStyleBackColor = false;
            this.replyAllBtn.Click += new System.EventHandler(this.replyAllBtn_Click);
            // 
            // deleteForMyMachineBtn
            // 
            this.deleteForMyMachineBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteForMyMachineBtn.ForeColor = System.Drawing.Color.White;
            this.deleteForMyMachineBtn.Location = new System.Drawing.Point(326, 1);
            this.deleteForMyMachineBtn.Name = "deleteForMyMachineBtn";
            this.deleteForMyMachineBtn.Size = new System.Drawing.Size(134, 23);
            this.deleteForMyMachineBtn.TabIndex = 42;
            this.deleteForMyMachineBtn.Text = "Delete For My Machine";
            this.deleteForMyMachineBtn.UseVisualStyleBackColor = false;
            this.deleteForMyMachineBtn.Click += new System.EventHandler(this.deleteForMyMachineBtn_Click);
            // 
            // deleteForMeBtn
            // 
            this.deleteForMeBtn.BackColor = System.Drawing.Color.Navy;
            this.deleteForMeBtn.ForeColor = System.Drawing.Color.White;
            this.deleteForMeBtn.Location = new System.Drawing.Point(233, 1);
            this.deleteForMeBtn.Name = "deleteForMeBtn";
            this.deleteForMeBtn.Size = new System.Drawing.Size(88, 23);
            this.deleteForMeBtn.TabIndex = 41;
            this.deleteForMeBtn.Text = "Delete For Me";
            this.deleteForMeBtn.UseVisualStyleBackColor = false;
            this.deleteForMeBtn.Click += new System.EventHandler(this.deleteForMeBtn_Click);
            // 
            // replyBtn
            // 
            this.replyBtn.BackColor = System.Drawing.Color.Navy;
            this.replyBtn.ForeColor = System.Drawing.Color.White;
            this.replyBtn.Location = new System.Drawing.Point(109, 1);
            this.replyBtn.Name = "replyBtn";
            this.replyBtn.Size = new System.Drawing.Size(48, 23);
            this.replyBtn.TabIndex = 39;
            this.replyBtn.Text = "Reply";
            this.replyBtn.UseVisualStyleBackColor = false;
            this.replyBtn.Click += new System.EventHandler(this.replyBtn_Click);
            // 
            // urgencyGB
            // 
            this.urgencyGB.Controls.Add(this.urgency3RadBtn);
            this.urgencyGB.Controls.Add(this.urgency2RadBtn);
            this.urgencyGB.Controls.Add(this.urgency1RadBtn);
            this.urgencyGB.Location = new System.Drawing.Point(7, 141);
            this.urgencyGB.Name = "urgencyGB";
            this.urgencyGB.Size = new System.Drawing.Size(174, 42);
            this.urgencyGB.TabIndex = 38;
            this.urgencyGB.TabStop = false;
            this.urgencyGB.Text = "Urgency";
            // 
            // urgency3RadBtn
            // 
            this.urgency3RadBtn.AutoSize = true;
            this.urgency3RadBtn.Location = new System.Drawing.Point(126, 20);
            this.urgency3RadBtn.Name = "urgency3RadBtn";
            this.urgency3RadBtn.Size = new System.Drawing.Size(47, 17);
            this.urgency3RadBtn.TabIndex = 9;
            this.urgency3RadBtn.TabStop = true;
            this.urgency3RadBtn.Text = "High";
            this.urgency3RadBtn.UseVisualStyleBackColor = true;
            this.urgency3RadBtn.CheckedChanged += new System.EventHandler(this.urgencyRadBtn_CheckedChanged);
            // 
            // urgency2RadBtn
            // 
            this.urgency2RadBtn.AutoSize = true;
            this.urgency2RadBtn.Location = new System.Drawing.Point(58, 20);
            this.urgency2RadBtn.Name = "urgency2RadBtn";
            this.urgency2RadBtn.Size = new System.Drawing.Size(62, 17);
            this.urgency2RadBtn.TabIndex = 8;
            this.urgency2RadBtn.TabStop = true;
            this.urgency2RadBtn.Text = "Medium";
            this.urgency2RadBtn.UseVisualStyleBackColor = true;
            this.urgency2RadBtn.CheckedChanged += new System.EventHandler(this.urgencyRadBtn_CheckedChanged);
            // 
            // urgency1RadBtn
            // 
            this.urgency1RadBtn.AutoSize = true;
            this.urgency1RadBtn.Location = new System.Drawing.Point(7, 20);
            this.urgency1RadBtn.Name = "urgency1RadBtn";
            this.urgency1RadBtn.Size = new System.Drawing.Size(45, 17);
            this.urgency1RadBtn.TabIndex = 7;
            this.urgency1RadBtn.TabStop = true;
            this.urgency1RadBtn.Text = "Low";
            this.urgency1RadBtn.UseVisualStyleBackColor = true;
            this.urgency1RadBtn.CheckedChanged += new System.EventHandler(this.urgencyRadBtn_CheckedChanged);
            // 
            // fromTB
            // 
            this.fromTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fromTB.BackColor = System.Drawing.Color.Gainsboro;
            this.fromTB.Location = new System.Drawing.Point(43, 38);
            this.fromTB.Name = "fromTB";
            this.fromTB.ReadOnly = true;
            this.fromTB.Size = new System.Drawing.Size(617, 20);
            this.fromTB.TabIndex = 25;
            this.fromTB.Click += new System.EventHandler(this.fromTB_Click);
            this.fromTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fromTB_KeyPress);
            // 
            // fromLbl
            // 
            this.fromLbl.AutoSize = true;
            this.fromLbl.Location = new System.Drawing.Point(4, 41);
            this.fromLbl.Name = "fromLbl";
            this.fromLbl.Size = new System.Drawing.Size(33, 13);
            this.fromLbl.TabIndex = 37;
            this.fromLbl.Text = "From:";
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(467, 1);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(89, 23);
            this.saveBtn.TabIndex = 35;
            this.saveBtn.Text = "Save As Draft";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // quickOptionsGB
            // 
            this.quickOptionsGB.Controls.Add(this.qoOk);
            this.quickOptionsGB.Controls.Add(this.qoNeedAssistance);
            this.quickOptionsGB.Controls.Add(this.qoTalkToMe);
            this.quickOptionsGB.Location = new System.Drawing.Point(187, 141);
            this.quickOptionsGB.Name = "quickOptionsGB";
            this.quickOptionsGB.Size = new System.Drawing.Size(275, 42);
            this.quickOptionsGB.TabIndex = 34;
            this.quickOptionsGB.TabStop = false;
            this.quickOptionsGB.Text = "Quick Options:";
            // 
            // qoOk
            // 
            this.qoOk.BackColor = System.Drawing.Color.Navy;
            this.qoOk.ForeColor = System.Drawing.Color.White;
            this.qoOk.Location = new System.Drawing.Point(227, 14);
            this.qoOk.Name = "qoOk";
            this.qoOk.Size = new System.Drawing.Size(42, 23);
            this.qoOk.TabIndex = 43;
            this.qoOk.Text = "OK";
            this.qoOk.UseVisualStyleBackColor = false;
            this.qoOk.Click += new System.EventHandler(this.qoOK_Click);
            // 
            // qoNeedAssistance
            // 
            this.qoNeedAssistance.BackColor = System.Drawing.Color.Navy;
            this.qoNeedAssistance.ForeColor = System.Drawing.Color.White;
            this.qoNeedAssistance.Location = new System.Drawing.Point(114, 14);
            this.qoNeedAssistance.Name = "qoNeedAssistance";
            this.qoNeedAssistance.Size = new System.Drawing.Size(107, 23);
            this.qoNeedAssistance.TabIndex = 42;
            this.qoNeedAssistance.Text = "Need Assistance";
            this.qoNeedAssistance.UseVisualStyleBackColor = false;
            this.qoNeedAssistance.Click += new System.EventHandler(this.qoNeedAssistance_Click);
            // 
            // qoTalkToMe
            // 
            this.qoTalkToMe.BackColor = System.Drawing.Color.Navy;
            this.qoTalkToMe.ForeColor = System.Drawing.Color.White;
            this.qoTalkToMe.Location = new System.Drawing.Point(6, 14);
            this.qoTalkToMe.Name = "qoTalkToMe";
            this.qoTalkToMe.Size = new System.Drawing.Size(102, 23);
            this.qoTalkToMe.TabIndex = 41;
            this.qoTalkToMe.Text = "Come Talk to Me";
            this.qoTalkToMe.UseVisualStyleBackColor = false;
            this.qoTalkToMe.Click += new System.EventHandler(this.qoTalkToMe_Click);
            // 
            // notesRTB
            // 
            this.notesRTB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.notesRTB.Location = new System.Drawing.Point(7, 189);
            this.notesRTB.Name = "notesRTB";
            this.notesRTB.Size = new System.Drawing.Size(653, 211);
            this.notesRTB.TabIndex = 31;
            this.notesRTB.Text = "";
            this.notesRTB.Leave += new System.EventHandler(this.notesRTB_Leave);
            // 
            // sendBtn
            // 
            this.sendBtn.BackColor = System.Drawing.Color.Navy;
            this.sendBtn.ForeColor = System.Drawing.Color.White;
            this.sendBtn.Location = new System.Drawing.Point(55, 1);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new System.Drawing.Size(48, 23);
            this.sendBtn.TabIndex = 32;
            this.sendBtn.Text = "Send";
            this.sendBtn.UseVisualStyleBackColor = false;
            this.sendBtn.Click += new System.EventHandler(this.sendBtn_Click);
            // 
            // bccTB
            // 
            this.bccTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bccTB.BackColor = System.Drawing.Color.Gainsboro;
            this.bccTB.Location = new System.Drawing.Point(43, 116);
            this.bccTB.Name = "bccTB";
            this.bccTB.ReadOnly = true;
            this.bccTB.Size = new System.Drawing.Size(617, 20);
            this.bccTB.TabIndex = 30;
            this.bccTB.Click += new System.EventHandler(this.bccTB_Click);
            this.bccTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.bccTB_KeyPress);
            // 
            // ccTB
            // 
            this.ccTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccTB.BackColor = System.Drawing.Color.Gainsboro;
            this.ccTB.Location = new System.Drawing.Point(43, 90);
            this.ccTB.Name = "ccTB";
            this.ccTB.ReadOnly = true;
            this.ccTB.Size = new System.Drawing.Size(617, 20);
            this.ccTB.TabIndex = 29;
            this.ccTB.Click += new System.EventHandler(this.ccTB_Click);
            this.ccTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ccTB_KeyPress);
            // 
            // toTB
            // 
            this.toTB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toTB.BackColor = System.Drawing.Color.Gainsboro;
            this.toTB.Location = new System.Drawing.Point(43, 64);
            this.toTB.Name = "toTB";
            this.toTB.ReadOnly = true;
            this.toTB.Size = new System.Drawing.Size(617, 20);
            this.toTB.TabIndex = 26;
            this.toTB.Click += new System.EventHandler(this.toTB_Click);
            this.toTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toTB_KeyPress);
            // 
            // bccLbl
            // 
            this.bccLbl.AutoSize = true;
            this.bccLbl.Location = new System.Drawing.Point(4, 119);
            this.bccLbl.Name = "bccLbl";
            this.bccLbl.Size = new System.Drawing.Size(31, 13);
            this.bccLbl.TabIndex = 28;
            this.bccLbl.Text = "BCC:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 13);
            this.label2.TabIndex = 27;
            this.label2.Text = "CC:";
            // 
            // toLbl
            // 
            this.toLbl.AutoSize = true;
            this.toLbl.Location = new System.Drawing.Point(4, 67);
            this.toLbl.Name = "toLbl";
            this.toLbl.Size = new System.Drawing.Size(23, 13);
            this.toLbl.TabIndex = 24;
            this.toLbl.Text = "To:";
            // 
            // newBtn
            // 
            this.newBtn.BackColor = System.Drawing.Color.Navy;
            this.newBtn.ForeColor = System.Drawing.Color.White;
            this.newBtn.Location = new System.Drawing.Point(1, 1);
            this.newBtn.Name = "newBtn";
            this.newBtn.Size = new System.Drawing.Size(48, 23);
            this.newBtn.TabIndex = 40;
            this.newBtn.Text = "New";
            this.newBtn.UseVisualStyleBackColor = false;
            this.newBtn.Click += new System.EventHandler(this.newBtn_Click);
            // 
            // RALNEDORMailMessageViewer_Compose
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.replyAllBtn);
            this.Controls.Add(this.deleteForMyMachineBtn);
            this.Controls.Add(this.deleteForMeBtn);
            this.Controls.Add(this.newBtn);
            this.Controls.Add(this.replyBtn);
            this.Controls.Add(this.urgencyGB);
            this.Controls.Add(this.fromTB);
            this.Controls.Add(this.fromLbl);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.quickOptionsGB);
            this.Controls.Add(this.notesRTB);
            this.Controls.Add(this.sendBtn);
            this.Controls.Add(this.bccTB);
            this.Controls.Add(this.ccTB);
            this.Controls.Add(this.toTB);
            this.Controls.Add(this.bccLbl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.toLbl);
            this.MinimumSize = new System.Drawing.Size(671, 403);
            this.Name = "RALNEDORMailMessageViewer_Compose";
            this.Size = new System.Drawing.Size(671, 403);
            this.urgencyGB.ResumeLayout(false);
            this.urgencyGB.PerformLayout();
            this.quickOptionsGB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button replyAllBtn;
        private System.Windows.Forms.Button deleteForMyMachineBtn;
        private System.Windows.Forms.Button deleteForMeBtn;
        private System.Windows.Forms.Button replyBtn;
        private normeto.libs.NORMETOGroupBox urgencyGB;
        private System.Windows.Forms.RadioButton urgency3RadBtn;
        private System.Windows.Forms.RadioButton urgency2RadBtn;
        private System.Windows.Forms.RadioButton urgency1RadBtn;
        private normeto.libs.NORMETOTextBox fromTB;
        private System.Windows.Forms.Label fromLbl;
        private System.Windows.Forms.Button saveBtn;
        private normeto.libs.NORMETOGroupBox quickOptionsGB;
        private normeto.opti.utilities.NORMETORichTextBox notesRTB;
        private System.Windows.Forms.Button sendBtn;
        private normeto.libs.NORMETOTextBox bccTB;
        private normeto.libs.NORMETOTextBox ccTB;
        private normeto.libs.NORMETOTextBox toTB;
        private System.Windows.Forms.Label bccLbl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label toLbl;
        private System.Windows.Forms.Button qoOk;
        private System.Windows.Forms.Button qoNeedAssistance;
        private System.Windows.Forms.Button qoTalkToMe;
        private System.Windows.Forms.Button newBtn;
    }
}
