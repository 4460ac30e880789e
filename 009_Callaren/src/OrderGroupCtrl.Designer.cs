namespace Callaren
{
    partial class OrderGroupCtrl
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
            this.orderGroupRefreshBtn = new System.Windows.Forms.Button();
            this.orderGroupCurrStatusLbl = new System.Windows.Forms.Label();
            this.orderGroupStatusLbl = new System.Windows.Forms.Label();
            this.orderGroupHideBtn = new System.Windows.Forms.Button();
            this.orderGroupSendExportBtn = new System.Windows.Forms.Button();
            this.orderGroupLabCmbBx = new System.Windows.Forms.ComboBox();
            this.orderGroupLabLbl = new System.Windows.Forms.Label();
            this.orderGroupShowHiddenCB = new normeto.libs.NORMETOCheckBox();
            this.orderGroupListCtrl = new normeto.libs.UserListCtrl();
            this.SuspendLayout();
            // 
            // orderGroupRefreshBtn
            // 
            this.orderGroupRefreshBtn.BackColor = System.Drawing.Color.Navy;
            this.orderGroupRefreshBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupRefreshBtn.ForeColor = System.Drawing.Color.White;
            this.orderGroupRefreshBtn.Location = new System.Drawing.Point(8, 33);
            this.orderGroupRefreshBtn.Name = "orderGroupRefreshBtn";
            this.orderGroupRefreshBtn.Size = new System.Drawing.Size(78, 27);
            this.orderGroupRefreshBtn.TabIndex = 19;
            this.orderGroupRefreshBtn.Text = "Refresh";
            this.orderGroupRefreshBtn.UseVisualStyleBackColor = false;
            // 
            // orderGroupCurrStatusLbl
            // 
            this.orderGroupCurrStatusLbl.AutoSize = true;
            this.orderGroupCurrStatusLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupCurrStatusLbl.ForeColor = System.Drawing.Color.Black;
            this.orderGroupCurrStatusLbl.Location = new System.Drawing.Point(589, 5);
            this.orderGroupCurrStatusLbl.Name = "orderGroupCurrStatusLbl";
            this.orderGroupCurrStatusLbl.Size = new System.Drawing.Size(32, 18);
            this.orderGroupCurrStatusLbl.TabIndex = 18;
            this.orderGroupCurrStatusLbl.Text = "Idle";
            // 
            // orderGroupStatusLbl
            // 
            this.orderGroupStatusLbl.AutoSize = true;
            this.orderGroupStatusLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupStatusLbl.ForeColor = System.Drawing.Color.Navy;
            this.orderGroupStatusLbl.Location = new System.Drawing.Point(519, 5);
            this.orderGroupStatusLbl.Name = "orderGroupStatusLbl";
            this.orderGroupStatusLbl.Size = new System.Drawing.Size(64, 19);
            this.orderGroupStatusLbl.TabIndex = 17;
            this.orderGroupStatusLbl.Text = "Status:";
            // 
            // orderGroupHideBtn
            // 
            this.orderGroupHideBtn.BackColor = System.Drawing.Color.Navy;
            this.orderGroupHideBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupHideBtn.ForeColor = System.Drawing.Color.White;
            this.orderGroupHideBtn.Location = new System.Drawing.Point(223, 33);
            this.orderGroupHideBtn.Name = "orderGroupHideBtn";
            this.orderGroupHideBtn.Size = new System.Drawing.Size(78, 27);
            this.orderGroupHideBtn.TabIndex = 15;
            this.orderGroupHideBtn.Text = "Hide";
            this.orderGroupHideBtn.UseVisualStyleBackColor = false;
            // 
            // orderGroupSendExportBtn
            // 
            this.orderGroupSendExportBtn.BackColor = System.Drawing.Color.Navy;
            this.orderGroupSendExportBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupSendExportBtn.ForeColor = System.Drawing.Color.White;
            this.orderGroupSendExportBtn.Location = new System.Drawing.Point(92, 33);
            this.orderGroupSendExportBtn.Name = "orderGroupSendExportBtn";
            this.orderGroupSendExportBtn.Size = new System.Drawing.Size(125, 27);
            this.orderGroupSendExportBtn.TabIndex = 14;
            this.orderGroupSendExportBtn.Text = "Send / Export";
            this.orderGroupSendExportBtn.UseVisualStyleBackColor = false;
            // 
            // orderGroupLabCmbBx
            // 
            this.orderGroupLabCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orderGroupLabCmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupLabCmbBx.FormattingEnabled = true;
            this.orderGroupLabCmbBx.Location = new System.Drawing.Point(54, 3);
            this.orderGroupLabCmbBx.Name = "orderGroupLabCmbBx";
            this.orderGroupLabCmbBx.Size = new System.Drawing.Size(247, 24);
            this.orderGroupLabCmbBx.TabIndex = 13;
            // 
            // orderGroupLabLbl
            // 
            this.orderGroupLabLbl.AutoSize = true;
            this.orderGroupLabLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupLabLbl.ForeColor = System.Drawing.Color.Navy;
            this.orderGroupLabLbl.Location = new System.Drawing.Point(4, 5);
            this.orderGroupLabLbl.Name = "orderGroupLabLbl";
            this.orderGroupLabLbl.Size = new System.Drawing.Size(44, 19);
            this.orderGroupLabLbl.TabIndex = 12;
            this.orderGroupLabLbl.Text = "Lab:";
            // 
            // orderGroupShowHiddenCB
            // 
            this.orderGroupShowHiddenCB.AutoSize = true;
            this.orderGroupShowHiddenCB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.orderGroupShowHiddenCB.ForeColor = System.Drawing.Color.Navy;
            this.orderGroupShowHiddenCB.Location = new System.Drawing.Point(307, 4);
            this.orderGroupShowHiddenCB.Name = "orderGroupShowHiddenCB";
            this.orderGroupShowHiddenCB.Size = new System.Drawing.Size(131, 23);
            this.orderGroupShowHiddenCB.TabIndex = 16;
            this.orderGroupShowHiddenCB.Text = "Show Hidden";
            this.orderGroupShowHiddenCB.UseVisualStyleBackColor = true;
            // 
            // orderGroupListCtrl
            // 
            this.orderGroupListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orderGroupListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.orderGroupListCtrl.Location = new System.Drawing.Point(3, 66);
            this.orderGroupListCtrl.MinimumSize = new System.Drawing.Size(553, 127);
            this.orderGroupListCtrl.Name = "orderGroupListCtrl";
            this.orderGroupListCtrl.Size = new System.Drawing.Size(847, 255);
            this.orderGroupListCtrl.TabIndex = 11;
            this.orderGroupListCtrl.Edited += new System.EventHandler(this.orderGroupListCtrl_Edited);
            // 
            // OrderGroupCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.orderGroupRefreshBtn);
            this.Controls.Add(this.orderGroupCurrStatusLbl);
            this.Controls.Add(this.orderGroupStatusLbl);
            this.Controls.Add(this.orderGroupHideBtn);
            this.Controls.Add(this.orderGroupSendExportBtn);
            this.Controls.Add(this.orderGroupLabCmbBx);
            this.Controls.Add(this.orderGroupLabLbl);
            this.Controls.Add(this.orderGroupShowHiddenCB);
            this.Controls.Add(this.orderGroupListCtrl);
            this.MinimumSize = new System.Drawing.Size(853, 323);
            this.Name = "OrderGroupCtrl";
            this.Size = new System.Drawing.Size(853, 323);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button orderGroupRefreshBtn;
        private System.Windows.Forms.Label orderGroupCurrStatusLbl;
        private System.Windows.Forms.Label orderGroupStatusLbl;
        private System.Windows.Forms.Button orderGroupHideBtn;
        private System.Windows.Forms.Button orderGroupSendExportBtn;
        private System.Windows.Forms.ComboBox orderGroupLabCmbBx;
        private System.Windows.Forms.Label orderGroupLabLbl;
        private normeto.libs.NORMETOCheckBox orderGroupShowHiddenCB;
        private normeto.libs.UserListCtrl orderGroupListCtrl;
    }
}
