namespace Crystal_Transition
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private normeto.opti.utilities.LoadingProgressCtrl loadingProgressCtrl;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.loadingProgressCtrl = new normeto.opti.utilities.LoadingProgressCtrl();
            this.SuspendLayout();
            // 
            // loadingProgressCtrl
            // 
            this.loadingProgressCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.loadingProgressCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadingProgressCtrl.Location = new System.Drawing.Point(0, 0);
            this.loadingProgressCtrl.MinimumSize = new System.Drawing.Size(453, 215);
            this.loadingProgressCtrl.Name = "loadingProgressCtrl";
            this.loadingProgressCtrl.Size = new System.Drawing.Size(569, 456);
            this.loadingProgressCtrl.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 456);
            this.Controls.Add(this.loadingProgressCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(585, 495);
            this.Name = "Form1";
            this.Text = "GarteLix - Exe Transition";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
