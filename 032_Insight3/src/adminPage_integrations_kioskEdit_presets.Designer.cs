namespace Insight3
{
    partial class adminPage_integrations_kioskEdit_presets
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_integrations_kioskEdit_presets));
            this.listViewStyles = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.listViewConfigurations = new System.Windows.Forms.ListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lblStyles = new System.Windows.Forms.Label();
            this.lblConfigurations = new System.Windows.Forms.Label();
            this.textBoxConfigExplain = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.textBoxPreview = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listViewStyles
            // 
            this.listViewStyles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewStyles.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewStyles.FullRowSelect = true;
            this.listViewStyles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewStyles.HideSelection = false;
            this.listViewStyles.Location = new System.Drawing.Point(9, 28);
            this.listViewStyles.MultiSelect = false;
            this.listViewStyles.Name = "listViewStyles";
            this.listViewStyles.ShowItemToolTips = true;
            this.listViewStyles.Size = new System.Drawing.Size(162, 185);
            this.listViewStyles.TabIndex = 1;
            this.listViewStyles.UseCompatibleStateImageBehavior = false;
            this.listViewStyles.View = System.Windows.Forms.View.Details;
            this.listViewStyles.SelectedIndexChanged += new System.EventHandler(this.listViewStyles_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 140;
            // 
            // listViewConfigurations
            // 
            this.listViewConfigurations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewConfigurations.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewConfigurations.FullRowSelect = true;
            this.listViewConfigurations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewConfigurations.HideSelection = false;
            this.listViewConfigurations.Location = new System.Drawing.Point(177, 28);
            this.listViewConfigurations.MultiSelect = false;
            this.listViewConfigurations.Name = "listViewConfigurations";
            this.listViewConfigurations.ShowItemToolTips = true;
            this.listViewConfigurations.Size = new System.Drawing.Size(174, 137);
            this.listViewConfigurations.TabIndex = 2;
            this.listViewConfigurations.UseCompatibleStateImageBehavior = false;
            this.listViewConfigurations.View = System.Windows.Forms.View.Details;
            this.listViewConfigurations.SelectedIndexChanged += new System.EventHandler(this.listViewConfigurations_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 170;
            // 
            // lblStyles
            // 
            this.lblStyles.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStyles.Location = new System.Drawing.Point(9, 4);
            this.lblStyles.Name = "lblStyles";
            this.lblStyles.Size = new System.Drawing.Size(162, 21);
            this.lblStyles.TabIndex = 140;
            this.lblStyles.Text = "Preset Styles";
            this.lblStyles.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblConfigurations
            // 
            this.lblConfigurations.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConfigurations.Location = new System.Drawing.Point(177, 4);
            this.lblConfigurations.Name = "lblConfigurations";
            this.lblConfigurations.Size = new System.Drawing.Size(177, 21);
            this.lblConfigurations.TabIndex = 141;
            this.lblConfigurations.Text = "Preset Configurations";
            this.lblConfigurations.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxConfigExplain
            // 
            this.textBoxConfigExplain.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxConfigExplain.ForeColor = System.Drawing.Color.Navy;
            this.textBoxConfigExplain.Location = new System.Drawing.Point(357, 28);
            this.textBoxConfigExplain.Multiline = true;
            this.textBoxConfigExplain.Name = "textBoxConfigExplain";
            this.textBoxConfigExplain.ReadOnly = true;
            this.textBoxConfigExplain.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxConfigExplain.Size = new System.Drawing.Size(200, 267);
            this.textBoxConfigExplain.TabIndex = 149;
            // 
            // btnApply
            // 
            this.btnApply.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApply.ForeColor = System.Drawing.Color.Navy;
            this.btnApply.Location = new System.Drawing.Point(177, 220);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(174, 75);
            this.btnApply.TabIndex = 150;
            this.btnApply.Text = "APPLY";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.Navy;
            this.btnCancel.Location = new System.Drawing.Point(177, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(174, 42);
            this.btnCancel.TabIndex = 151;
            this.btnCancel.Text = "CANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // textBoxPreview
            // 
            this.textBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxPreview.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPreview.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxPreview.Location = new System.Drawing.Point(9, 220);
            this.textBoxPreview.Name = "textBoxPreview";
            this.textBoxPreview.Size = new System.Drawing.Size(162, 75);
            this.textBoxPreview.TabIndex = 152;
            this.textBoxPreview.Text = "PREVIEW";
            this.textBoxPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // adminPage_integrations_kioskEdit_presets
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(569, 307);
            this.Controls.Add(this.textBoxPreview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.textBoxConfigExplain);
            this.Controls.Add(this.lblConfigurations);
            this.Controls.Add(this.lblStyles);
            this.Controls.Add(this.listViewConfigurations);
            this.Controls.Add(this.listViewStyles);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "adminPage_integrations_kioskEdit_presets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kiosk Presets";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listViewStyles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView listViewConfigurations;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label lblStyles;
        private System.Windows.Forms.Label lblConfigurations;
        private System.Windows.Forms.TextBox textBoxConfigExplain;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label textBoxPreview;
    }
}
