namespace DORSAREN
{
    partial class ChoosePathUserCtrl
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
            this.installLocationLv = new System.Windows.Forms.ListView();
            this.pathColumn = new System.Windows.Forms.ColumnHeader();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.installLocationsLbl = new System.Windows.Forms.Label();
            this.selectBtn = new System.Windows.Forms.Button();
            this.desc_lbl = new System.Windows.Forms.Label();
            this.customInstallLocationRadBtn = new System.Windows.Forms.RadioButton();
            this.customInstallLocationLbl = new System.Windows.Forms.Label();
            this.customInstallLocationTb = new System.Windows.Forms.TextBox();
            this.installLocationsRadBtn = new System.Windows.Forms.RadioButton();
            this.browse_path_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // installLocationLv
            // 
            this.installLocationLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.installLocationLv.CheckBoxes = true;
            this.installLocationLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pathColumn});
            this.installLocationLv.FullRowSelect = true;
            this.installLocationLv.GridLines = true;
            this.installLocationLv.HideSelection = false;
            this.installLocationLv.Location = new System.Drawing.Point(0, 66);
            this.installLocationLv.Name = "installLocationLv";
            this.installLocationLv.Size = new System.Drawing.Size(579, 198);
            this.installLocationLv.TabIndex = 0;
            this.installLocationLv.UseCompatibleStateImageBehavior = false;
            this.installLocationLv.View = System.Windows.Forms.View.Details;
            this.installLocationLv.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.installLocationLv_ItemChecked);
            // 
            // pathColumn
            // 
            this.pathColumn.Text = "Path";
            this.pathColumn.Width = 515;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.BackColor = System.Drawing.Color.Navy;
            this.cancelBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(498, 322);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 35);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // installLocationsLbl
            // 
            this.installLocationsLbl.AutoSize = true;
            this.installLocationsLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.installLocationsLbl.ForeColor = System.Drawing.Color.Navy;
            this.installLocationsLbl.Location = new System.Drawing.Point(23, 39);
            this.installLocationsLbl.Name = "installLocationsLbl";
            this.installLocationsLbl.Size = new System.Drawing.Size(131, 19);
            this.installLocationsLbl.TabIndex = 2;
            this.installLocationsLbl.Text = "Detected Paths:";
            // 
            // selectBtn
            // 
            this.selectBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.selectBtn.BackColor = System.Drawing.Color.Navy;
            this.selectBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectBtn.ForeColor = System.Drawing.Color.White;
            this.selectBtn.Location = new System.Drawing.Point(417, 322);
            this.selectBtn.Name = "selectBtn";
            this.selectBtn.Size = new System.Drawing.Size(75, 35);
            this.selectBtn.TabIndex = 3;
            this.selectBtn.Text = "Select";
            this.selectBtn.UseVisualStyleBackColor = false;
            this.selectBtn.Click += new System.EventHandler(this.selectBtn_Click);
            // 
            // desc_lbl
            // 
            this.desc_lbl.AutoSize = true;
            this.desc_lbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.desc_lbl.ForeColor = System.Drawing.Color.Navy;
            this.desc_lbl.Location = new System.Drawing.Point(6, 6);
            this.desc_lbl.Name = "desc_lbl";
            this.desc_lbl.Size = new System.Drawing.Size(51, 16);
            this.desc_lbl.TabIndex = 4;
            this.desc_lbl.Text = "BLANK";
            // 
            // customInstallLocationRadBtn
            // 
            this.customInstallLocationRadBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.customInstallLocationRadBtn.AutoSize = true;
            this.customInstallLocationRadBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customInstallLocationRadBtn.Location = new System.Drawing.Point(3, 291);
            this.customInstallLocationRadBtn.Name = "customInstallLocationRadBtn";
            this.customInstallLocationRadBtn.Size = new System.Drawing.Size(14, 13);
            this.customInstallLocationRadBtn.TabIndex = 5;
            this.customInstallLocationRadBtn.TabStop = true;
            this.customInstallLocationRadBtn.UseVisualStyleBackColor = true;
            this.customInstallLocationRadBtn.CheckedChanged += new System.EventHandler(this.customInstallLocationRadBtn_CheckedChanged);
            // 
            // customInstallLocationLbl
            // 
            this.customInstallLocationLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.customInstallLocationLbl.AutoSize = true;
            this.customInstallLocationLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customInstallLocationLbl.ForeColor = System.Drawing.Color.Navy;
            this.customInstallLocationLbl.Location = new System.Drawing.Point(23, 288);
            this.customInstallLocationLbl.Name = "customInstallLocationLbl";
            this.customInstallLocationLbl.Size = new System.Drawing.Size(50, 19);
            this.customInstallLocationLbl.TabIndex = 6;
            this.customInstallLocationLbl.Text = "Path:";
            // 
            // customInstallLocationTb
            // 
            this.customInstallLocationTb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customInstallLocationTb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customInstallLocationTb.Location = new System.Drawing.Point(79, 287);
            this.customInstallLocationTb.Name = "customInstallLocationTb";
            this.customInstallLocationTb.Size = new System.Drawing.Size(413, 22);
            this.customInstallLocationTb.TabIndex = 7;
            // 
            // installLocationsRadBtn
            // 
            this.installLocationsRadBtn.AutoSize = true;
            this.installLocationsRadBtn.Checked = true;
            this.installLocationsRadBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.installLocationsRadBtn.Location = new System.Drawing.Point(3, 42);
            this.installLocationsRadBtn.Name = "installLocationsRadBtn";
            this.installLocationsRadBtn.Size = new System.Drawing.Size(14, 13);
            this.installLocationsRadBtn.TabIndex = 8;
            this.installLocationsRadBtn.TabStop = true;
            this.installLocationsRadBtn.UseVisualStyleBackColor = true;
            this.installLocationsRadBtn.CheckedChanged += new System.EventHandler(this.installLocationsRadBtn_CheckedChanged);
            // 
            // browse_path_btn
            // 
            this.browse_path_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.browse_path_btn.BackColor = System.Drawing.Color.Navy;
            this.browse_path_btn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browse_path_btn.ForeColor = System.Drawing.Color.White;
            this.browse_path_btn.Location = new System.Drawing.Point(498, 287);
            this.browse_path_btn.Name = "browse_path_btn";
            this.browse_path_btn.Size = new System.Drawing.Size(75, 22);
            this.browse_path_btn.TabIndex = 9;
            this.browse_path_btn.Text = "Browse";
            this.browse_path_btn.UseVisualStyleBackColor = false;
            this.browse_path_btn.Click += new System.EventHandler(this.browse_path_btn_Click);
            // 
            // ChoosePathUserCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.browse_path_btn);
            this.Controls.Add(this.installLocationsRadBtn);
            this.Controls.Add(this.customInstallLocationTb);
            this.Controls.Add(this.customInstallLocationLbl);
            this.Controls.Add(this.customInstallLocationRadBtn);
            this.Controls.Add(this.desc_lbl);
            this.Controls.Add(this.selectBtn);
            this.Controls.Add(this.installLocationsLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.installLocationLv);
            this.MinimumSize = new System.Drawing.Size(579, 362);
            this.Name = "ChoosePathUserCtrl";
            this.Size = new System.Drawing.Size(579, 362);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView installLocationLv;
        private System.Windows.Forms.ColumnHeader pathColumn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Label installLocationsLbl;
        private System.Windows.Forms.Button selectBtn;
        private System.Windows.Forms.Label desc_lbl;
        private System.Windows.Forms.RadioButton customInstallLocationRadBtn;
        private System.Windows.Forms.Label customInstallLocationLbl;
        private System.Windows.Forms.TextBox customInstallLocationTb;
        private System.Windows.Forms.RadioButton installLocationsRadBtn;
        private System.Windows.Forms.Button browse_path_btn;
    }
}
