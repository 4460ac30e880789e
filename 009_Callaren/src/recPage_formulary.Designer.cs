using normeto.opti.utilities;
namespace Callaren
{
	partial class recPage_formulary
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_formulary));
			this.medWindow1 = new Callaren.MedWindow();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// medWindow1
			// 
			this.medWindow1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.medWindow1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.medWindow1.Location = new System.Drawing.Point(0, 9);
			this.medWindow1.Name = "medWindow1";
			this.medWindow1.Size = new System.Drawing.Size(825, 286);
			this.medWindow1.TabIndex = 35;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(598, 226);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(183, 23);
			this.button1.TabIndex = 33;
			this.button1.Text = "Send Back Updated Data";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// recPage_formulary
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(819, 307);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.medWindow1);
			this.ForeColor = System.Drawing.Color.Navy;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "recPage_formulary";
			this.Text = "Drug Formulary";
			this.ResumeLayout(false);

		}

		#endregion

		private MedWindow medWindow1;
		private System.Windows.Forms.Button button1;
	}
}
