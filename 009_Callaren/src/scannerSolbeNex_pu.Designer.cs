using System;
namespace Callaren
{
    partial class scannerSolbeNex_pu
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(scannerSolbeNex_pu));
            this.btnSendRequest = new System.Windows.Forms.Button();
            this.groupBoxBottom = new System.Windows.Forms.GroupBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.radioJPG = new System.Windows.Forms.RadioButton();
            this.groupBoxExtensions = new System.Windows.Forms.GroupBox();
            this.radioPDF = new System.Windows.Forms.RadioButton();
            this.textBoxName = new normeto.opti.utilities.WaterMarkTextBox();
            this.groupBoxBottom.SuspendLayout();
            this.groupBoxExtensions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSendRequest
            // 
            this.btnSendRequest.Location = new System.Drawing.Point(12, 40);
            this.btnSendRequest.Name = "btnSendRequest";
            this.btnSendRequest.Size = new System.Drawing.Size(274, 48);
            this.btnSendRequest.TabIndex = 1;
            this.btnSendRequest.Text = "Send Request";
            this.btnSendRequest.UseVisualStyleBackColor = true;
            this.btnSendRequest.Click += new System.EventHandler(this.btnSendRequest_Click);
            // 
            // groupBoxBottom
            // 
            this.groupBoxBottom.Controls.Add(this.lblStatus);
            this.groupBoxBottom.Location = new System.Drawing.Point(12, 127);
            this.groupBoxBottom.Name = "groupBoxBottom";
            this.groupBoxBottom.Size = new System.Drawing.Size(274, 63);
            this.groupBoxBottom.TabIndex = 2;
            this.groupBoxBottom.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(0, 11);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(274, 47);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Status: Waiting...";
            // 
            // radioJPG
            // 
            this.radioJPG.AutoSize = true;
            this.radioJPG.Location = new System.Drawing.Point(66, 12);
            this.radioJPG.Name = "radioJPG";
            this.radioJPG.Size = new System.Drawing.Size(56, 20);
            this.radioJPG.TabIndex = 3;
            this.radioJPG.TabStop = true;
            this.radioJPG.Text = ".JPG";
            this.radioJPG.UseVisualStyleBackColor = true;
            // 
            // groupBoxExtensions
            // 
            this.groupBoxExtensions.Controls.Add(this.radioPDF);
            this.groupBoxExtensions.Controls.Add(this.radioJPG);
            this.groupBoxExtensions.Location = new System.Drawing.Point(12, 91);
            this.groupBoxExtensions.Name = "groupBoxExtensions";
            this.groupBoxExtensions.Size = new System.Drawing.Size(274, 37);
            this.groupBoxExtensions.TabIndex = 4;
            this.groupBoxExtensions.TabStop = false;
            // 
            // radioPDF
            // 
            this.radioPDF.AutoSize = true;
            this.radioPDF.Location = new System.Drawing.Point(152, 12);
            this.radioPDF.Name = "radioPDF";
            this.radioPDF.Size = new System.Drawing.Size(56, 20);
            this.radioPDF.TabIndex = 4;
            this.radioPDF.TabStop = true;
            this.radioPDF.Text = ".PDF";
            this.radioPDF.UseVisualStyleBackColor = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxName.Location = new System.Drawing.Point(12, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(274, 22);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.WaterMarkColor = System.Drawing.Color.Gray;
            this.textBoxName.WaterMarkText = "File Name";
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // scannerSolbeNex_pu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(298, 194);
            this.Controls.Add(this.groupBoxExtensions);
            this.Controls.Add(this.groupBoxBottom);
            this.Controls.Add(this.btnSendRequest);
            this.Controls.Add(this.textBoxName);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(0,0,192);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "scannerSolbeNex_pu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scan Through SolbeNex";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.scannerSolbeNex_pu_FormClosing);
            this.groupBoxBottom.ResumeLayout(false);
            this.groupBoxExtensions.ResumeLayout(false);
            this.groupBoxExtensions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
