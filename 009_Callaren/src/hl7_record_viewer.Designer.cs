namespace Callaren
{
    partial class hl7_record_viewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hl7_record_viewer));
            this.standardCtrl = new Callaren.hl7_record_standard_ctrl();
            this.immzQueryCtrl = new Callaren.hl7_record_immunizationQuery_ctrl();
            this.SuspendLayout();
            // 
            // standardCtrl
            // 
            this.standardCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.standardCtrl.Location = new System.Drawing.Point(0, 0);
            this.standardCtrl.MinimumSize = new System.Drawing.Size(965, 509);
            this.standardCtrl.Name = "standardCtrl";
            this.standardCtrl.Size = new System.Drawing.Size(987, 510);
            this.standardCtrl.TabIndex = 0;
            // 
            // immzQueryCtrl
            // 
            this.immzQueryCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.immzQueryCtrl.Location = new System.Drawing.Point(0, 0);
            this.immzQueryCtrl.MinimumSize = new System.Drawing.Size(965, 509);
            this.immzQueryCtrl.Name = "immzQueryCtrl";
            this.immzQueryCtrl.Size = new System.Drawing.Size(987, 510);
            this.immzQueryCtrl.TabIndex = 1;
            // 
            // hl7_record_viewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(987, 510);
            this.Controls.Add(this.standardCtrl);
            this.Controls.Add(this.immzQueryCtrl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1003, 549);
            this.Name = "hl7_record_viewer";
            this.Text = "HL7 Record Viewer";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
