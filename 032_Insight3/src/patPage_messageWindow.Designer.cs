namespace Insight3
{
    partial class patPage_messageWindow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(patPage_messageWindow));
            this.msgLV = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.bodyWMTB = new normeto.opti.utilities.WaterMarkTextBox();
            this.notesWMTB = new normeto.opti.utilities.WaterMarkTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sendBtn = new System.Windows.Forms.Button();
            this.sendEmailToPatientCB = new System.Windows.Forms.CheckBox();
            this.patientEmailTB = new System.Windows.Forms.TextBox();
            this.sendToPatientCB = new System.Windows.Forms.CheckBox();
            this.sendToOtherProviderCB = new System.Windows.Forms.CheckBox();
            this.otherProviderSecureEmailWMTB = new normeto.opti.utilities.WaterMarkTextBox();
            this.subjectWMTB = new normeto.opti.utilities.WaterMarkTextBox();
            this.SuspendLayout();
            // 
            // msgLV
            // 
            this.msgLV.CheckBoxes = true;
            this.msgLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.msgLV.FullRowSelect = true;
            this.msgLV.GridLines = true;
            this.msgLV.Location = new System.Drawing.Point(3, 2);
            this.msgLV.Name = "msgLV";
            this.msgLV.Size = new System.Drawing.Size(768, 201);
            this.msgLV.TabIndex = 0;
            this.msgLV.UseCompatibleStateImageBehavior = false;
            this.msgLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 98;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Text";
            this.columnHeader2.Width = 172;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Written By";
            this.columnHeader3.Width = 74;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Request Response";
            this.columnHeader4.Width = 111;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Response Date";
            this.columnHeader5.Width = 123;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Notes";
            this.columnHeader6.Width = 156;
            // 
            // bodyWMTB
            // 
            this.bodyWMTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bodyWMTB.Location = new System.Drawing.Point(3, 258);
            this.bodyWMTB.Multiline = true;
            this.bodyWMTB.Name = "bodyWMTB";
            this.bodyWMTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.bodyWMTB.Size = new System.Drawing.Size(768, 79);
            this.bodyWMTB.TabIndex = 1;
            this.bodyWMTB.WaterMarkColor = System.Drawing.Color.Gray;
            this.bodyWMTB.WaterMarkText = "MESSAGE";
            // 
            // notesWMTB
            // 
            this.notesWMTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.notesWMTB.Location = new System.Drawing.Point(3, 343);
            this.notesWMTB.Multiline = true;
            this.notesWMTB.Name = "notesWMTB";
            this.notesWMTB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.notesWMTB.Size = new System.Drawing.Size(768, 43);
            this.notesWMTB.TabIndex = 2;
            this.notesWMTB.WaterMarkColor = System.Drawing.Color.Gray;
            this.notesWMTB.WaterMarkText = "Notes [office use only]";
            //
            // subjectWMTB
            // 
            this.subjectWMTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.subjectWMTB.Location = new System.Drawing.Point(3, 232);
            this.subjectWMTB.Name = "subjectWMTB";
            this.subjectWMTB.Size = new System.Drawing.Size(768, 20);
            this.subjectWMTB.TabIndex = 38;
            this.subjectWMTB.WaterMarkColor = System.Drawing.Color.Gray;
            this.subjectWMTB.WaterMarkText = "SUBJECT - only used and required when sending to other provider";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(520, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "If this message is in response to a previous message, check the message(s) above " +
    "before Sending Message.";
            // 
            // sendBtn
            // 
            this.sendBtn.BackColor = System.Drawing.Color.Navy;
            this.sendBtn.ForeColor = System.Drawing.Color.White;
            this.sendBtn.Location = new System.Drawing.Point(3, 466);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new System.Drawing.Size(124, 23);
            this.sendBtn.TabIndex = 31;
            this.sendBtn.Text = "Send Message";
            this.sendBtn.UseVisualStyleBackColor = false;
            this.sendBtn.Click += new System.EventHandler(this.sendBtn_Click);
            // 
            // sendEmailToPatientCB
            // 
            this.sendEmailToPatientCB.AutoSize = true;
            this.sendEmailToPatientCB.Location = new System.Drawing.Point(31, 418);
            this.sendEmailToPatientCB.Name = "sendEmailToPatientCB";
            this.sendEmailToPatientCB.Size = new System.Drawing.Size(360, 17);
            this.sendEmailToPatientCB.TabIndex = 32;
            this.sendEmailToPatientCB.Text = "Send Email to the Patient informing them of a response waiting for them";
            this.sendEmailToPatientCB.UseVisualStyleBackColor = true;
            // 
            // patientEmailTB
            // 
            this.patientEmailTB.Location = new System.Drawing.Point(51, 439);
            this.patientEmailTB.Name = "patientEmailTB";
            this.patientEmailTB.ReadOnly = true;
            this.patientEmailTB.Size = new System.Drawing.Size(248, 20);
            this.patientEmailTB.TabIndex = 33;
            // 
            // sendToPatientCB
            // 
            this.sendToPatientCB.AutoSize = true;
            this.sendToPatientCB.Checked = true;
            this.sendToPatientCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sendToPatientCB.Location = new System.Drawing.Point(9, 396);
            this.sendToPatientCB.Name = "sendToPatientCB";
            this.sendToPatientCB.Size = new System.Drawing.Size(259, 17);
            this.sendToPatientCB.TabIndex = 34;
            this.sendToPatientCB.Text = "Send to Patient and Authorized Representative(s)";
            this.sendToPatientCB.UseVisualStyleBackColor = true;
            this.sendToPatientCB.CheckedChanged += new System.EventHandler(this.sendToPatientCB_CheckedChanged);
            // 
            // sendToOtherProviderCB
            // 
            this.sendToOtherProviderCB.AutoSize = true;
            this.sendToOtherProviderCB.Location = new System.Drawing.Point(410, 396);
            this.sendToOtherProviderCB.Name = "sendToOtherProviderCB";
            this.sendToOtherProviderCB.Size = new System.Drawing.Size(134, 17);
            this.sendToOtherProviderCB.TabIndex = 35;
            this.sendToOtherProviderCB.Text = "Send to other provider:";
            this.sendToOtherProviderCB.UseVisualStyleBackColor = true;
            this.sendToOtherProviderCB.CheckedChanged += new System.EventHandler(this.sendToOtherProviderCB_CheckedChanged);
            // 
            // otherProviderSecureEmailWMTB
            // 
            this.otherProviderSecureEmailWMTB.Enabled = false;
            this.otherProviderSecureEmailWMTB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.otherProviderSecureEmailWMTB.Location = new System.Drawing.Point(428, 417);
            this.otherProviderSecureEmailWMTB.Name = "otherProviderSecureEmailWMTB";
            this.otherProviderSecureEmailWMTB.Size = new System.Drawing.Size(332, 20);
            this.otherProviderSecureEmailWMTB.TabIndex = 37;
            this.otherProviderSecureEmailWMTB.WaterMarkColor = System.Drawing.Color.Gray;
            this.otherProviderSecureEmailWMTB.WaterMarkText = "Provider Secure Email Address (Direct)";
            // 
            // patPage_messageWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 493);
            this.Controls.Add(this.subjectWMTB);
            this.Controls.Add(this.otherProviderSecureEmailWMTB);
            this.Controls.Add(this.sendToOtherProviderCB);
            this.Controls.Add(this.sendToPatientCB);
            this.Controls.Add(this.patientEmailTB);
            this.Controls.Add(this.sendEmailToPatientCB);
            this.Controls.Add(this.sendBtn);
            this.Controls.Add(this.notesWMTB);
            this.Controls.Add(this.bodyWMTB);
            this.Controls.Add(this.msgLV);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(790, 532);
            this.MinimumSize = new System.Drawing.Size(790, 532);
            this.Name = "patPage_messageWindow";
            this.Text = "Message Window";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView msgLV;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private normeto.opti.utilities.WaterMarkTextBox bodyWMTB;
        private normeto.opti.utilities.WaterMarkTextBox notesWMTB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button sendBtn;
        private System.Windows.Forms.CheckBox sendEmailToPatientCB;
        private System.Windows.Forms.TextBox patientEmailTB;
        private System.Windows.Forms.CheckBox sendToPatientCB;
        private System.Windows.Forms.CheckBox sendToOtherProviderCB;
        private normeto.opti.utilities.WaterMarkTextBox subjectWMTB;
        private normeto.opti.utilities.WaterMarkTextBox otherProviderSecureEmailWMTB;
    }
}
