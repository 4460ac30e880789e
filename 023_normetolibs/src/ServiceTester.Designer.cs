namespace normeto.libs
{
	partial class ServiceTester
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
			this.outputRTB = new System.Windows.Forms.RichTextBox();
			this.startBtn = new System.Windows.Forms.Button();
			this.stopBtn = new System.Windows.Forms.Button();
			this.forceSyncBtn = new System.Windows.Forms.Button();
			this.titleLbl = new System.Windows.Forms.Label();
			this.modeLbl = new System.Windows.Forms.Label();
			this.mode2Lbl = new System.Windows.Forms.Label();
			this.clearAllBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// outputRTB
			// 
			this.outputRTB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.outputRTB.Location = new System.Drawing.Point(12, 140);
			this.outputRTB.Name = "outputRTB";
			this.outputRTB.Size = new System.Drawing.Size(449, 326);
			this.outputRTB.TabIndex = 0;
			this.outputRTB.Text = "";
			this.outputRTB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.outputRTB_KeyDown);
			// 
			// startBtn
			// 
			this.startBtn.Location = new System.Drawing.Point(12, 111);
			this.startBtn.Name = "startBtn";
			this.startBtn.Size = new System.Drawing.Size(75, 23);
			this.startBtn.TabIndex = 1;
			this.startBtn.Text = "Start";
			this.startBtn.UseVisualStyleBackColor = true;
			this.startBtn.Click += new System.EventHandler(this.startBtn_Click);
			// 
			// stopBtn
			// 
			this.stopBtn.Location = new System.Drawing.Point(93, 111);
			this.stopBtn.Name = "stopBtn";
			this.stopBtn.Size = new System.Drawing.Size(75, 23);
			this.stopBtn.TabIndex = 2;
			this.stopBtn.Text = "Stop";
			this.stopBtn.UseVisualStyleBackColor = true;
			this.stopBtn.Click += new System.EventHandler(this.stopBtn_Click);
			// 
			// forceSyncBtn
			// 
			this.forceSyncBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.forceSyncBtn.Location = new System.Drawing.Point(380, 111);
			this.forceSyncBtn.Name = "forceSyncBtn";
			this.forceSyncBtn.Size = new System.Drawing.Size(81, 23);
			this.forceSyncBtn.TabIndex = 3;
			this.forceSyncBtn.Text = "Force Sync";
			this.forceSyncBtn.UseVisualStyleBackColor = true;
			// 
			// titleLbl
			// 
			this.titleLbl.AutoSize = true;
			this.titleLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLbl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.titleLbl.Location = new System.Drawing.Point(13, 13);
			this.titleLbl.Name = "titleLbl";
			this.titleLbl.Size = new System.Drawing.Size(256, 39);
			this.titleLbl.TabIndex = 4;
			this.titleLbl.Text = "Service Tester";
			// 
			// modeLbl
			// 
			this.modeLbl.AutoSize = true;
			this.modeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.modeLbl.Location = new System.Drawing.Point(15, 56);
			this.modeLbl.Name = "modeLbl";
			this.modeLbl.Size = new System.Drawing.Size(77, 25);
			this.modeLbl.TabIndex = 5;
			this.modeLbl.Text = "Mode:";
			// 
			// mode2Lbl
			// 
			this.mode2Lbl.AutoSize = true;
			this.mode2Lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mode2Lbl.Location = new System.Drawing.Point(103, 56);
			this.mode2Lbl.Name = "mode2Lbl";
			this.mode2Lbl.Size = new System.Drawing.Size(67, 25);
			this.mode2Lbl.TabIndex = 6;
			this.mode2Lbl.Text = "None";
			// 
			// clearAllBtn
			// 
			this.clearAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.clearAllBtn.Location = new System.Drawing.Point(299, 111);
			this.clearAllBtn.Name = "clearAllBtn";
			this.clearAllBtn.Size = new System.Drawing.Size(75, 23);
			this.clearAllBtn.TabIndex = 7;
			this.clearAllBtn.Text = "Clear All";
			this.clearAllBtn.UseVisualStyleBackColor = true;
			this.clearAllBtn.Click += new System.EventHandler(this.clearAllBtn_Click);
			// 
			// ServiceTester
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.ClientSize = new System.Drawing.Size(475, 476);
			this.Controls.Add(this.clearAllBtn);
			this.Controls.Add(this.mode2Lbl);
			this.Controls.Add(this.modeLbl);
			this.Controls.Add(this.titleLbl);
			this.Controls.Add(this.forceSyncBtn);
			this.Controls.Add(this.stopBtn);
			this.Controls.Add(this.startBtn);
			this.Controls.Add(this.outputRTB);
			this.MinimumSize = new System.Drawing.Size(491, 515);
			this.Name = "ServiceTester";
			this.Text = "RALNEDOR HL7 Service Tester";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.RichTextBox outputRTB;
		private System.Windows.Forms.Button startBtn;
		private System.Windows.Forms.Button stopBtn;
		private System.Windows.Forms.Button forceSyncBtn;
		private System.Windows.Forms.Label titleLbl;
		private System.Windows.Forms.Label modeLbl;
		private System.Windows.Forms.Label mode2Lbl;
		private System.Windows.Forms.Button clearAllBtn;
	}
}
