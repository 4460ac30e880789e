using System;

namespace Callaren
{
	partial class adminPage_MedSig
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private CNIMedSIGPanel cniMedSIGPanel1;
		private System.Windows.Forms.ComboBox comboBoxForm;
		private System.Windows.Forms.Label formLbl;
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_MedSig));
			this.cniMedSIGPanel1 = new Callaren.CNIMedSIGPanel();
			this.comboBoxForm = new System.Windows.Forms.ComboBox();
			this.formLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cniMedSIGPanel1
			// 
			this.cniMedSIGPanel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.cniMedSIGPanel1.Location = new System.Drawing.Point(11, 34);
			this.cniMedSIGPanel1.MinimumSize = new System.Drawing.Size(396, 420);
			this.cniMedSIGPanel1.Name = "cniMedSIGPanel1";
			this.cniMedSIGPanel1.Size = new System.Drawing.Size(396, 420);
			this.cniMedSIGPanel1.TabIndex = 0;
			this.cniMedSIGPanel1.SaveSig += new System.EventHandler(this.buttonSave_Click);
			// 
			// comboBoxForm
			// 
			this.comboBoxForm.FormattingEnabled = true;
			this.comboBoxForm.Location = new System.Drawing.Point(48, 10);
			this.comboBoxForm.Name = "comboBoxForm";
			this.comboBoxForm.Size = new System.Drawing.Size(121, 21);
			this.comboBoxForm.TabIndex = 1;
			// 
			// formLbl
			// 
			this.formLbl.AutoSize = true;
			this.formLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.formLbl.Location = new System.Drawing.Point(12, 13);
			this.formLbl.Name = "formLbl";
			this.formLbl.Size = new System.Drawing.Size(30, 13);
			this.formLbl.TabIndex = 43;
			this.formLbl.Text = "Form";
			// 
			// adminPage_MedSig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(419, 463);
			this.Controls.Add(this.formLbl);
			this.Controls.Add(this.comboBoxForm);
			this.Controls.Add(this.cniMedSIGPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(435, 502);
			this.Name = "adminPage_MedSig";
			this.Text = "SIG Directions";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
