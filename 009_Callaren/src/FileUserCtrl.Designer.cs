namespace Callaren
{
    partial class FileUserCtrl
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
            this.containedFileValueTB = new normeto.libs.NORMETOTextBox();
            this.containedFileStatusLbl = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.containedFileOpenBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // containedFileValueTB
            // 
            this.containedFileValueTB.BackColor = System.Drawing.Color.Gainsboro;
            this.containedFileValueTB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileValueTB.Location = new System.Drawing.Point(3, 36);
            this.containedFileValueTB.Name = "containedFileValueTB";
            this.containedFileValueTB.ReadOnly = true;
            this.containedFileValueTB.Size = new System.Drawing.Size(354, 22);
            this.containedFileValueTB.TabIndex = 267;
            // 
            // containedFileStatusLbl
            // 
            this.containedFileStatusLbl.AutoSize = true;
            this.containedFileStatusLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileStatusLbl.ForeColor = System.Drawing.Color.Red;
            this.containedFileStatusLbl.Location = new System.Drawing.Point(227, 9);
            this.containedFileStatusLbl.Name = "containedFileStatusLbl";
            this.containedFileStatusLbl.Size = new System.Drawing.Size(54, 16);
            this.containedFileStatusLbl.TabIndex = 266;
            this.containedFileStatusLbl.Text = "Not Set";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.Navy;
            this.label11.Location = new System.Drawing.Point(177, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 16);
            this.label11.TabIndex = 265;
            this.label11.Text = "Status:";
            // 
            // containedFileOpenBtn
            // 
            this.containedFileOpenBtn.BackColor = System.Drawing.Color.Navy;
            this.containedFileOpenBtn.Enabled = false;
            this.containedFileOpenBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.containedFileOpenBtn.ForeColor = System.Drawing.Color.White;
            this.containedFileOpenBtn.Location = new System.Drawing.Point(107, 4);
            this.containedFileOpenBtn.Name = "containedFileOpenBtn";
            this.containedFileOpenBtn.Size = new System.Drawing.Size(64, 26);
            this.containedFileOpenBtn.TabIndex = 264;
            this.containedFileOpenBtn.Text = "Open";
            this.containedFileOpenBtn.UseVisualStyleBackColor = false;
            this.containedFileOpenBtn.Click += new System.EventHandler(this.containedFileOpenBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.Navy;
            this.label8.Location = new System.Drawing.Point(3, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(105, 16);
            this.label8.TabIndex = 263;
            this.label8.Text = "Contained File:";
            // 
            // FileUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containedFileValueTB);
            this.Controls.Add(this.containedFileStatusLbl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.containedFileOpenBtn);
            this.Controls.Add(this.label8);
            this.Name = "FileUserCtrl";
            this.Size = new System.Drawing.Size(360, 63);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private normeto.libs.NORMETOTextBox containedFileValueTB;
        private System.Windows.Forms.Label containedFileStatusLbl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button containedFileOpenBtn;
        private System.Windows.Forms.Label label8;

    }
}
