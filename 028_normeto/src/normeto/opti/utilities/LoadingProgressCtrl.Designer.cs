namespace normeto.opti.utilities
{
    partial class LoadingProgressCtrl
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

        private void InitializeComponent()
        {
            this.loadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.loadingLbl = new System.Windows.Forms.Label();
            this.percentCompleteLbl = new System.Windows.Forms.Label();
            this.logRtb = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // loadingProgressBar
            // 
            this.loadingProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loadingProgressBar.Location = new System.Drawing.Point(9, 41);
            this.loadingProgressBar.Name = "loadingProgressBar";
            this.loadingProgressBar.Size = new System.Drawing.Size(436, 44);
            this.loadingProgressBar.TabIndex = 0;
            // 
            // loadingLbl
            // 
            this.loadingLbl.AutoSize = true;
            this.loadingLbl.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingLbl.ForeColor = System.Drawing.Color.Navy;
            this.loadingLbl.Location = new System.Drawing.Point(5, 7);
            this.loadingLbl.Name = "loadingLbl";
            this.loadingLbl.Size = new System.Drawing.Size(92, 24);
            this.loadingLbl.TabIndex = 169;
            this.loadingLbl.Text = "Loading";
            // 
            // percentCompleteLbl
            // 
            this.percentCompleteLbl.AutoSize = true;
            this.percentCompleteLbl.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentCompleteLbl.ForeColor = System.Drawing.Color.Navy;
            this.percentCompleteLbl.Location = new System.Drawing.Point(5, 100);
            this.percentCompleteLbl.Name = "percentCompleteLbl";
            this.percentCompleteLbl.Size = new System.Drawing.Size(39, 24);
            this.percentCompleteLbl.TabIndex = 170;
            this.percentCompleteLbl.Text = "0%";
            // 
            // logRtb
            // 
            this.logRtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logRtb.Location = new System.Drawing.Point(9, 136);
            this.logRtb.Name = "logRtb";
            this.logRtb.Size = new System.Drawing.Size(436, 70);
            this.logRtb.TabIndex = 171;
            this.logRtb.Text = "";
            this.logRtb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.logRtb_KeyDown);
            // 
            // LoadingProgressCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.logRtb);
            this.Controls.Add(this.percentCompleteLbl);
            this.Controls.Add(this.loadingLbl);
            this.Controls.Add(this.loadingProgressBar);
            this.MinimumSize = new System.Drawing.Size(453, 215);
            this.Name = "LoadingProgressCtrl";
            this.Size = new System.Drawing.Size(453, 215);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar loadingProgressBar;
        private System.Windows.Forms.Label loadingLbl;
        private System.Windows.Forms.Label percentCompleteLbl;
        private System.Windows.Forms.RichTextBox logRtb;
    }
}
