namespace DORSAREN
{
    partial class ControlSizeBarUserCtrl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.minimizeMaximize_btn = new System.Windows.Forms.Button();
            this.verticalSubtract_btn = new System.Windows.Forms.Button();
            this.verticalAdd_btn = new System.Windows.Forms.Button();
            this.horizontalAdd_btn = new System.Windows.Forms.Button();
            this.horizontalSubtract_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // minimizeMaximize_btn
            // 
            this.minimizeMaximize_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.minimizeMaximize_btn.Location = new System.Drawing.Point(1, 0);
            this.minimizeMaximize_btn.Name = "minimizeMaximize_btn";
            this.minimizeMaximize_btn.Size = new System.Drawing.Size(22, 19);
            this.minimizeMaximize_btn.TabIndex = 4;
            this.minimizeMaximize_btn.Text = "+";
            this.minimizeMaximize_btn.UseVisualStyleBackColor = true;
            this.minimizeMaximize_btn.Click += new System.EventHandler(this.minimizeMaximize_btn_Click);
            // 
            // verticalSubtract_btn
            // 
            this.verticalSubtract_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.verticalSubtract_btn.Location = new System.Drawing.Point(24, 0);
            this.verticalSubtract_btn.Name = "verticalSubtract_btn";
            this.verticalSubtract_btn.Size = new System.Drawing.Size(32, 19);
            this.verticalSubtract_btn.TabIndex = 5;
            this.verticalSubtract_btn.Text = "V -";
            this.verticalSubtract_btn.UseVisualStyleBackColor = true;
            this.verticalSubtract_btn.Click += new System.EventHandler(this.verticalSubtract_btn_Click);
            // 
            // verticalAdd_btn
            // 
            this.verticalAdd_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.verticalAdd_btn.Location = new System.Drawing.Point(57, 0);
            this.verticalAdd_btn.Name = "verticalAdd_btn";
            this.verticalAdd_btn.Size = new System.Drawing.Size(32, 19);
            this.verticalAdd_btn.TabIndex = 6;
            this.verticalAdd_btn.Text = "V +";
            this.verticalAdd_btn.UseVisualStyleBackColor = true;
            this.verticalAdd_btn.Click += new System.EventHandler(this.verticalAdd_btn_Click);
            // 
            // horizontalAdd_btn
            // 
            this.horizontalAdd_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalAdd_btn.Location = new System.Drawing.Point(123, 0);
            this.horizontalAdd_btn.Name = "horizontalAdd_btn";
            this.horizontalAdd_btn.Size = new System.Drawing.Size(32, 19);
            this.horizontalAdd_btn.TabIndex = 8;
            this.horizontalAdd_btn.Text = "H +";
            this.horizontalAdd_btn.UseVisualStyleBackColor = true;
            this.horizontalAdd_btn.Click += new System.EventHandler(this.horizontalAdd_btn_Click);
            // 
            // horizontalSubtract_btn
            // 
            this.horizontalSubtract_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalSubtract_btn.Location = new System.Drawing.Point(90, 0);
            this.horizontalSubtract_btn.Name = "horizontalSubtract_btn";
            this.horizontalSubtract_btn.Size = new System.Drawing.Size(32, 19);
            this.horizontalSubtract_btn.TabIndex = 7;
            this.horizontalSubtract_btn.Text = "H -";
            this.horizontalSubtract_btn.UseVisualStyleBackColor = true;
            this.horizontalSubtract_btn.Click += new System.EventHandler(this.horizontalSubtract_btn_Click);
            // 
            // ControlSizeBarUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.horizontalAdd_btn);
            this.Controls.Add(this.horizontalSubtract_btn);
            this.Controls.Add(this.verticalAdd_btn);
            this.Controls.Add(this.verticalSubtract_btn);
            this.Controls.Add(this.minimizeMaximize_btn);
            this.Name = "ControlSizeBarUserCtrl";
            this.Size = new System.Drawing.Size(156, 19);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button minimizeMaximize_btn;
        private System.Windows.Forms.Button verticalSubtract_btn;
        private System.Windows.Forms.Button verticalAdd_btn;
        private System.Windows.Forms.Button horizontalAdd_btn;
        private System.Windows.Forms.Button horizontalSubtract_btn;
    }
}
