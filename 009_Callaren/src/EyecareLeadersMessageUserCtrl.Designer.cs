namespace Callaren
{
    partial class EyecareLeadersMessageUserCtrl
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
            this.dataLv = new normeto.libs.NORMETOListView();
            this.dataDescCol = new System.Windows.Forms.ColumnHeader();
            this.actionCol = new System.Windows.Forms.ColumnHeader();
            this.dataDateColumn = new System.Windows.Forms.ColumnHeader();
            this.helpLbl = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.importExportTp = new System.Windows.Forms.TabPage();
            this.msgViewTp = new System.Windows.Forms.TabPage();
            this.msgRtb = new System.Windows.Forms.RichTextBox();
            this.tabControl1.SuspendLayout();
            this.importExportTp.SuspendLayout();
            this.msgViewTp.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataLv
            // 
            this.dataLv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataLv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dataDescCol,
            this.actionCol,
            this.dataDateColumn});
            this.dataLv.FullRowSelect = true;
            this.dataLv.GridLines = true;
            this.dataLv.HideSelection = false;
            this.dataLv.Location = new System.Drawing.Point(0, 34);
            this.dataLv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataLv.Name = "dataLv";
            this.dataLv.Size = new System.Drawing.Size(709, 787);
            this.dataLv.TabIndex = 1;
            this.dataLv.UseCompatibleStateImageBehavior = false;
            this.dataLv.View = System.Windows.Forms.View.Details;
            this.dataLv.DoubleClick += new System.EventHandler(this.dataLv_DoubleClick);
            // 
            // dataDescCol
            // 
            this.dataDescCol.Text = "Data";
            this.dataDescCol.Width = 149;
            // 
            // actionCol
            // 
            this.actionCol.Text = "Action";
            this.actionCol.Width = 154;
            // 
            // dataDateColumn
            // 
            this.dataDateColumn.Text = "Data Date";
            this.dataDateColumn.Width = 140;
            // 
            // helpLbl
            // 
            this.helpLbl.AutoSize = true;
            this.helpLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpLbl.ForeColor = System.Drawing.Color.Navy;
            this.helpLbl.Location = new System.Drawing.Point(9, 5);
            this.helpLbl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.helpLbl.Name = "helpLbl";
            this.helpLbl.Size = new System.Drawing.Size(246, 19);
            this.helpLbl.TabIndex = 2;
            this.helpLbl.Text = "*Double click row to view data";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.importExportTp);
            this.tabControl1.Controls.Add(this.msgViewTp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(723, 863);
            this.tabControl1.TabIndex = 3;
            // 
            // importExportTp
            // 
            this.importExportTp.Controls.Add(this.helpLbl);
            this.importExportTp.Controls.Add(this.dataLv);
            this.importExportTp.Location = new System.Drawing.Point(4, 29);
            this.importExportTp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.importExportTp.Name = "importExportTp";
            this.importExportTp.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.importExportTp.Size = new System.Drawing.Size(715, 830);
            this.importExportTp.TabIndex = 0;
            this.importExportTp.Text = "Import/Export";
            this.importExportTp.UseVisualStyleBackColor = true;
            // 
            // msgViewTp
            // 
            this.msgViewTp.Controls.Add(this.msgRtb);
            this.msgViewTp.Location = new System.Drawing.Point(4, 29);
            this.msgViewTp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.msgViewTp.Name = "msgViewTp";
            this.msgViewTp.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.msgViewTp.Size = new System.Drawing.Size(715, 830);
            this.msgViewTp.TabIndex = 1;
            this.msgViewTp.Text = "Message";
            this.msgViewTp.UseVisualStyleBackColor = true;
            // 
            // msgRtb
            // 
            this.msgRtb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msgRtb.Location = new System.Drawing.Point(0, 0);
            this.msgRtb.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.msgRtb.Name = "msgRtb";
            this.msgRtb.Size = new System.Drawing.Size(709, 821);
            this.msgRtb.TabIndex = 0;
            this.msgRtb.Text = "";
            // 
            // EyecareLeadersMessageUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "EyecareLeadersMessageUserCtrl";
            this.Size = new System.Drawing.Size(723, 863);
            this.tabControl1.ResumeLayout(false);
            this.importExportTp.ResumeLayout(false);
            this.importExportTp.PerformLayout();
            this.msgViewTp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private normeto.libs.NORMETOListView dataLv;
        private System.Windows.Forms.Label helpLbl;
        private System.Windows.Forms.ColumnHeader dataDescCol;
        private System.Windows.Forms.ColumnHeader actionCol;
        private System.Windows.Forms.ColumnHeader dataDateColumn;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage importExportTp;
        private System.Windows.Forms.TabPage msgViewTp;
        private System.Windows.Forms.RichTextBox msgRtb;
    }
}
