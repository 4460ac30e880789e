using normeto.libs;
namespace Callaren
{
    partial class ResultGroupCtrl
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
            this.resultGroupRefreshBtn = new System.Windows.Forms.Button();
            this.resultGroupRetrieveBtn = new System.Windows.Forms.Button();
            this.resultGroupCurrStatusLbl = new System.Windows.Forms.Label();
            this.resultGroupStatusLbl = new System.Windows.Forms.Label();
            this.resultGroupHideBtn = new System.Windows.Forms.Button();
            this.resultGroupLabCmbBx = new System.Windows.Forms.ComboBox();
            this.resultGroupLabLbl = new System.Windows.Forms.Label();
            this.resultGroupShowHiddenCB = new normeto.libs.NORMETOCheckBox();
            this.resultGroupListCtrl = new normeto.libs.UserListCtrl();
            this.SuspendLayout();
            // 
            // resultGroupRefreshBtn
            // 
            this.resultGroupRefreshBtn.BackColor = System.Drawing.Color.Navy;
            this.resultGroupRefreshBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupRefreshBtn.ForeColor = System.Drawing.Color.White;
            this.resultGroupRefreshBtn.Location = new System.Drawing.Point(8, 33);
            this.resultGroupRefreshBtn.Name = "resultGroupRefreshBtn";
            this.resultGroupRefreshBtn.Size = new System.Drawing.Size(78, 27);
            this.resultGroupRefreshBtn.TabIndex = 24;
            this.resultGroupRefreshBtn.Text = "Refresh";
            this.resultGroupRefreshBtn.UseVisualStyleBackColor = false;
            // 
            // resultGroupRetrieveBtn
            // 
            this.resultGroupRetrieveBtn.BackColor = System.Drawing.Color.Navy;
            this.resultGroupRetrieveBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupRetrieveBtn.ForeColor = System.Drawing.Color.White;
            this.resultGroupRetrieveBtn.Location = new System.Drawing.Point(92, 33);
            this.resultGroupRetrieveBtn.Name = "resultGroupRetrieveBtn";
            this.resultGroupRetrieveBtn.Size = new System.Drawing.Size(159, 27);
            this.resultGroupRetrieveBtn.TabIndex = 23;
            this.resultGroupRetrieveBtn.Text = "Retrieve from Lab";
            this.resultGroupRetrieveBtn.UseVisualStyleBackColor = false;
            // 
            // resultGroupCurrStatusLbl
            // 
            this.resultGroupCurrStatusLbl.AutoSize = true;
            this.resultGroupCurrStatusLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupCurrStatusLbl.ForeColor = System.Drawing.Color.Black;
            this.resultGroupCurrStatusLbl.Location = new System.Drawing.Point(589, 5);
            this.resultGroupCurrStatusLbl.Name = "resultGroupCurrStatusLbl";
            this.resultGroupCurrStatusLbl.Size = new System.Drawing.Size(32, 18);
            this.resultGroupCurrStatusLbl.TabIndex = 22;
            this.resultGroupCurrStatusLbl.Text = "Idle";
            // 
            // resultGroupStatusLbl
            // 
            this.resultGroupStatusLbl.AutoSize = true;
            this.resultGroupStatusLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupStatusLbl.ForeColor = System.Drawing.Color.Navy;
            this.resultGroupStatusLbl.Location = new System.Drawing.Point(519, 5);
            this.resultGroupStatusLbl.Name = "resultGroupStatusLbl";
            this.resultGroupStatusLbl.Size = new System.Drawing.Size(64, 19);
            this.resultGroupStatusLbl.TabIndex = 21;
            this.resultGroupStatusLbl.Text = "Status:";
            // 
            // resultGroupHideBtn
            // 
            this.resultGroupHideBtn.BackColor = System.Drawing.Color.Navy;
            this.resultGroupHideBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupHideBtn.ForeColor = System.Drawing.Color.White;
            this.resultGroupHideBtn.Location = new System.Drawing.Point(257, 33);
            this.resultGroupHideBtn.Name = "resultGroupHideBtn";
            this.resultGroupHideBtn.Size = new System.Drawing.Size(78, 27);
            this.resultGroupHideBtn.TabIndex = 20;
            this.resultGroupHideBtn.Text = "Hide";
            this.resultGroupHideBtn.UseVisualStyleBackColor = false;
            // 
            // resultGroupLabCmbBx
            // 
            this.resultGroupLabCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resultGroupLabCmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupLabCmbBx.FormattingEnabled = true;
            this.resultGroupLabCmbBx.Location = new System.Drawing.Point(54, 3);
            this.resultGroupLabCmbBx.Name = "resultGroupLabCmbBx";
            this.resultGroupLabCmbBx.Size = new System.Drawing.Size(247, 24);
            this.resultGroupLabCmbBx.TabIndex = 18;
            // 
            // resultGroupLabLbl
            // 
            this.resultGroupLabLbl.AutoSize = true;
            this.resultGroupLabLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupLabLbl.ForeColor = System.Drawing.Color.Navy;
            this.resultGroupLabLbl.Location = new System.Drawing.Point(4, 5);
            this.resultGroupLabLbl.Name = "resultGroupLabLbl";
            this.resultGroupLabLbl.Size = new System.Drawing.Size(44, 19);
            this.resultGroupLabLbl.TabIndex = 17;
            this.resultGroupLabLbl.Text = "Lab:";
            // 
            // resultGroupShowHiddenCB
            // 
            this.resultGroupShowHiddenCB.AutoSize = true;
            this.resultGroupShowHiddenCB.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.resultGroupShowHiddenCB.ForeColor = System.Drawing.Color.Navy;
            this.resultGroupShowHiddenCB.Location = new System.Drawing.Point(307, 4);
            this.resultGroupShowHiddenCB.Name = "resultGroupShowHiddenCB";
            this.resultGroupShowHiddenCB.Size = new System.Drawing.Size(131, 23);
            this.resultGroupShowHiddenCB.TabIndex = 19;
            this.resultGroupShowHiddenCB.Text = "Show Hidden";
            this.resultGroupShowHiddenCB.UseVisualStyleBackColor = true;
            // 
            // resultGroupListCtrl
            // 
            this.resultGroupListCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultGroupListCtrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.resultGroupListCtrl.Location = new System.Drawing.Point(3, 66);
            this.resultGroupListCtrl.MinimumSize = new System.Drawing.Size(553, 127);
            this.resultGroupListCtrl.Name = "resultGroupListCtrl";
            this.resultGroupListCtrl.Size = new System.Drawing.Size(847, 255);
            this.resultGroupListCtrl.TabIndex = 16;
            // 
            // ResultGroupCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultGroupRefreshBtn);
            this.Controls.Add(this.resultGroupRetrieveBtn);
            this.Controls.Add(this.resultGroupCurrStatusLbl);
            this.Controls.Add(this.resultGroupStatusLbl);
            this.Controls.Add(this.resultGroupHideBtn);
            this.Controls.Add(this.resultGroupLabCmbBx);
            this.Controls.Add(this.resultGroupLabLbl);
            this.Controls.Add(this.resultGroupShowHiddenCB);
            this.Controls.Add(this.resultGroupListCtrl);
            this.MinimumSize = new System.Drawing.Size(853, 323);
            this.Name = "ResultGroupCtrl";
            this.Size = new System.Drawing.Size(853, 323);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
