namespace Insight3
{
    partial class adminPage_integrations_kioskEdit_Links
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations_kioskEdit_Links));
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.chkVisible = new System.Windows.Forms.CheckBox();
            this.btnSaveLink = new System.Windows.Forms.Button();
            this.panelRegular = new System.Windows.Forms.Panel();
            this.textBoxURL = new normeto.opti.utilities.WaterMarkTextBox();
            this.panelCQueue = new System.Windows.Forms.Panel();
            this.textBoxCQueuePass = new normeto.opti.utilities.WaterMarkTextBox();
            this.textBoxCQueueID = new normeto.opti.utilities.WaterMarkTextBox();
            this.groupBoxReasons = new System.Windows.Forms.GroupBox();
            this.btnReasonRename = new System.Windows.Forms.Button();
            this.btnReasonRemove = new System.Windows.Forms.Button();
            this.btnReasonAdd = new System.Windows.Forms.Button();
            this.chkNoBirth = new System.Windows.Forms.CheckBox();
            this.lblSubReasons = new System.Windows.Forms.Label();
            this.txtSubReasons = new System.Windows.Forms.TextBox();
            this.listViewReasons = new System.Windows.Forms.ListView();
            this.btnCQueue = new System.Windows.Forms.Button();
            this.textBoxTitle = new normeto.opti.utilities.WaterMarkTextBox();
            this.panelRegular.SuspendLayout();
            this.panelCQueue.SuspendLayout();
            this.groupBoxReasons.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Checked = true;
            this.chkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnabled.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnabled.Location = new System.Drawing.Point(12, 183);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(91, 23);
            this.chkEnabled.TabIndex = 2;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            // 
            // chkVisible
            // 
            this.chkVisible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkVisible.AutoSize = true;
            this.chkVisible.Checked = true;
            this.chkVisible.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVisible.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkVisible.Location = new System.Drawing.Point(109, 183);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(79, 23);
            this.chkVisible.TabIndex = 3;
            this.chkVisible.Text = "Visible";
            this.chkVisible.UseVisualStyleBackColor = true;
            // 
            // btnSaveLink
            // 
            this.btnSaveLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveLink.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveLink.ForeColor = System.Drawing.Color.Navy;
            this.btnSaveLink.Location = new System.Drawing.Point(438, 183);
            this.btnSaveLink.Name = "btnSaveLink";
            this.btnSaveLink.Size = new System.Drawing.Size(122, 44);
            this.btnSaveLink.TabIndex = 150;
            this.btnSaveLink.Text = "SAVE LINK";
            this.btnSaveLink.UseVisualStyleBackColor = true;
            this.btnSaveLink.Click += new System.EventHandler(this.btnSaveLink_Click);
            // 
            // panelRegular
            // 
            this.panelRegular.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelRegular.Controls.Add(this.textBoxURL);
            this.panelRegular.Location = new System.Drawing.Point(12, 56);
            this.panelRegular.Name = "panelRegular";
            this.panelRegular.Size = new System.Drawing.Size(548, 121);
            this.panelRegular.TabIndex = 151;
            // 
            // textBoxURL
            // 
            this.textBoxURL.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxURL.Location = new System.Drawing.Point(3, 12);
            this.textBoxURL.Name = "textBoxURL";
            this.textBoxURL.Size = new System.Drawing.Size(542, 26);
            this.textBoxURL.TabIndex = 1;
            this.textBoxURL.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxURL.WaterMarkText = "URL";
            // 
            // panelCQueue
            // 
            this.panelCQueue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panelCQueue.Controls.Add(this.textBoxCQueuePass);
            this.panelCQueue.Controls.Add(this.textBoxCQueueID);
            this.panelCQueue.Controls.Add(this.groupBoxReasons);
            this.panelCQueue.Controls.Add(this.chkNoBirth);
            this.panelCQueue.Controls.Add(this.lblSubReasons);
            this.panelCQueue.Controls.Add(this.txtSubReasons);
            this.panelCQueue.Controls.Add(this.listViewReasons);
            this.panelCQueue.Location = new System.Drawing.Point(12, 56);
            this.panelCQueue.Name = "panelCQueue";
            this.panelCQueue.Size = new System.Drawing.Size(548, 121);
            this.panelCQueue.TabIndex = 152;
            this.panelCQueue.Visible = false;
            // 
            // textBoxCQueuePass
            // 
            this.textBoxCQueuePass.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCQueuePass.Location = new System.Drawing.Point(342, 92);
            this.textBoxCQueuePass.Name = "textBoxCQueuePass";
            this.textBoxCQueuePass.Size = new System.Drawing.Size(203, 22);
            this.textBoxCQueuePass.TabIndex = 157;
            this.textBoxCQueuePass.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxCQueuePass.WaterMarkText = "Password";
            // 
            // textBoxCQueueID
            // 
            this.textBoxCQueueID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCQueueID.Location = new System.Drawing.Point(165, 92);
            this.textBoxCQueueID.Name = "textBoxCQueueID";
            this.textBoxCQueueID.Size = new System.Drawing.Size(171, 22);
            this.textBoxCQueueID.TabIndex = 154;
            this.textBoxCQueueID.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxCQueueID.WaterMarkText = "ID";
            // 
            // groupBoxReasons
            // 
            this.groupBoxReasons.Controls.Add(this.btnReasonRename);
            this.groupBoxReasons.Controls.Add(this.btnReasonRemove);
            this.groupBoxReasons.Controls.Add(this.btnReasonAdd);
            this.groupBoxReasons.Location = new System.Drawing.Point(4, 5);
            this.groupBoxReasons.Name = "groupBoxReasons";
            this.groupBoxReasons.Size = new System.Drawing.Size(155, 70);
            this.groupBoxReasons.TabIndex = 156;
            this.groupBoxReasons.TabStop = false;
            this.groupBoxReasons.Text = "CQueue Reasons";
            // 
            // btnReasonRename
            // 
            this.btnReasonRename.Enabled = false;
            this.btnReasonRename.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReasonRename.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnReasonRename.Location = new System.Drawing.Point(6, 43);
            this.btnReasonRename.Name = "btnReasonRename";
            this.btnReasonRename.Size = new System.Drawing.Size(66, 23);
            this.btnReasonRename.TabIndex = 156;
            this.btnReasonRename.Text = "Rename";
            this.btnReasonRename.UseVisualStyleBackColor = true;
            this.btnReasonRename.Click += new System.EventHandler(this.btnReasonRename_Click);
            // 
            // btnReasonRemove
            // 
            this.btnReasonRemove.Enabled = false;
            this.btnReasonRemove.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReasonRemove.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnReasonRemove.Location = new System.Drawing.Point(6, 17);
            this.btnReasonRemove.Name = "btnReasonRemove";
            this.btnReasonRemove.Size = new System.Drawing.Size(66, 23);
            this.btnReasonRemove.TabIndex = 155;
            this.btnReasonRemove.Text = "Remove";
            this.btnReasonRemove.UseVisualStyleBackColor = true;
            this.btnReasonRemove.Click += new System.EventHandler(this.btnReasonRemove_Click);
            // 
            // btnReasonAdd
            // 
            this.btnReasonAdd.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReasonAdd.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnReasonAdd.Location = new System.Drawing.Point(86, 17);
            this.btnReasonAdd.Name = "btnReasonAdd";
            this.btnReasonAdd.Size = new System.Drawing.Size(42, 23);
            this.btnReasonAdd.TabIndex = 154;
            this.btnReasonAdd.Text = "Add";
            this.btnReasonAdd.UseVisualStyleBackColor = true;
            this.btnReasonAdd.Click += new System.EventHandler(this.btnReasonAdd_Click);
            // 
            // chkNoBirth
            // 
            this.chkNoBirth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkNoBirth.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkNoBirth.Location = new System.Drawing.Point(5, 75);
            this.chkNoBirth.Name = "chkNoBirth";
            this.chkNoBirth.Size = new System.Drawing.Size(127, 39);
            this.chkNoBirth.TabIndex = 155;
            this.chkNoBirth.Text = "No Birthday";
            this.chkNoBirth.UseVisualStyleBackColor = true;
            // 
            // lblSubReasons
            // 
            this.lblSubReasons.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubReasons.Location = new System.Drawing.Point(342, 5);
            this.lblSubReasons.Name = "lblSubReasons";
            this.lblSubReasons.Size = new System.Drawing.Size(203, 30);
            this.lblSubReasons.TabIndex = 2;
            this.lblSubReasons.Text = "(add each sub-reason to a new line; leave blank if no sub-reasons)";
            // 
            // txtSubReasons
            // 
            this.txtSubReasons.Enabled = false;
            this.txtSubReasons.Location = new System.Drawing.Point(342, 38);
            this.txtSubReasons.Multiline = true;
            this.txtSubReasons.Name = "txtSubReasons";
            this.txtSubReasons.Size = new System.Drawing.Size(203, 48);
            this.txtSubReasons.TabIndex = 1;
            // 
            // listViewReasons
            // 
            this.listViewReasons.GridLines = true;
            this.listViewReasons.Location = new System.Drawing.Point(165, 3);
            this.listViewReasons.MultiSelect = false;
            this.listViewReasons.Name = "listViewReasons";
            this.listViewReasons.Size = new System.Drawing.Size(171, 83);
            this.listViewReasons.TabIndex = 0;
            this.listViewReasons.UseCompatibleStateImageBehavior = false;
            this.listViewReasons.View = System.Windows.Forms.View.List;
            this.listViewReasons.SelectedIndexChanged += new System.EventHandler(this.listViewReasons_SelectedIndexChanged);
            // 
            // btnCQueue
            // 
            this.btnCQueue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCQueue.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnCQueue.Location = new System.Drawing.Point(12, 212);
            this.btnCQueue.Name = "btnCQueue";
            this.btnCQueue.Size = new System.Drawing.Size(107, 23);
            this.btnCQueue.TabIndex = 153;
            this.btnCQueue.Text = "Toggle CQueue";
            this.btnCQueue.UseVisualStyleBackColor = true;
            this.btnCQueue.Click += new System.EventHandler(this.btnCQueue_Click);
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTitle.Location = new System.Drawing.Point(15, 12);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(542, 26);
            this.textBoxTitle.TabIndex = 0;
            this.textBoxTitle.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxTitle.WaterMarkText = "Title";
            // 
            // adminPage_integrations_kioskEdit_Links
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(572, 237);
            this.Controls.Add(this.btnCQueue);
            this.Controls.Add(this.panelCQueue);
            this.Controls.Add(this.panelRegular);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.btnSaveLink);
            this.Controls.Add(this.chkVisible);
            this.Controls.Add(this.chkEnabled);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "adminPage_integrations_kioskEdit_Links";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Kiosk Link";
            this.panelRegular.ResumeLayout(false);
            this.panelRegular.PerformLayout();
            this.panelCQueue.ResumeLayout(false);
            this.panelCQueue.PerformLayout();
            this.groupBoxReasons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private normeto.opti.utilities.WaterMarkTextBox textBoxTitle;
        private normeto.opti.utilities.WaterMarkTextBox textBoxURL;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.CheckBox chkVisible;
        private System.Windows.Forms.Button btnSaveLink;
        private System.Windows.Forms.Panel panelRegular;
        private System.Windows.Forms.Panel panelCQueue;
        private System.Windows.Forms.ListView listViewReasons;
        private System.Windows.Forms.TextBox txtSubReasons;
        private System.Windows.Forms.Label lblSubReasons;
        private System.Windows.Forms.Button btnCQueue;
        private System.Windows.Forms.CheckBox chkNoBirth;
        private System.Windows.Forms.GroupBox groupBoxReasons;
        private System.Windows.Forms.Button btnReasonRename;
        private System.Windows.Forms.Button btnReasonRemove;
        private System.Windows.Forms.Button btnReasonAdd;
        private normeto.opti.utilities.WaterMarkTextBox textBoxCQueuePass;
        private normeto.opti.utilities.WaterMarkTextBox textBoxCQueueID;
    }
}
