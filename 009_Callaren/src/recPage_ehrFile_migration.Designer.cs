namespace Callaren {
    partial class recPage_ehrFile_migration {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);

            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button saveChangesAndCloseBtn;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Label helpLbl;
        private System.Windows.Forms.DataGridViewTextBoxColumn IdCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn DateCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientDestinationCol;
        private normeto.libs.CalendarColumn DateDestinationCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn DeleteCol;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_ehrFile_migration));
            this.saveChangesAndCloseBtn = new System.Windows.Forms.Button();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.helpLbl = new System.Windows.Forms.Label();
            this.IdCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientDestinationCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateDestinationCol = new normeto.libs.CalendarColumn();
            this.DeleteCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // saveChangesAndCloseBtn
            // 
            this.saveChangesAndCloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveChangesAndCloseBtn.BackColor = System.Drawing.Color.Navy;
            this.saveChangesAndCloseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveChangesAndCloseBtn.ForeColor = System.Drawing.Color.White;
            this.saveChangesAndCloseBtn.Location = new System.Drawing.Point(705, 2);
            this.saveChangesAndCloseBtn.Name = "saveChangesAndCloseBtn";
            this.saveChangesAndCloseBtn.Size = new System.Drawing.Size(227, 34);
            this.saveChangesAndCloseBtn.TabIndex = 3;
            this.saveChangesAndCloseBtn.Text = "Save Changes and Close";
            this.saveChangesAndCloseBtn.UseVisualStyleBackColor = false;
            this.saveChangesAndCloseBtn.Click += new System.EventHandler(this.saveChangesAndCloseBtn_Click);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IdCol,
            this.TypeCol,
            this.PatientCol,
            this.DateCol,
            this.PatientDestinationCol,
            this.DateDestinationCol,
            this.DeleteCol});
            this.dgv.Location = new System.Drawing.Point(0, 42);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.Size = new System.Drawing.Size(934, 419);
            this.dgv.TabIndex = 4;
            // 
            // helpLbl
            // 
            this.helpLbl.AutoSize = true;
            this.helpLbl.Location = new System.Drawing.Point(5, 5);
            this.helpLbl.Name = "helpLbl";
            this.helpLbl.Size = new System.Drawing.Size(569, 13);
            this.helpLbl.TabIndex = 5;
            this.helpLbl.Text = "EHR files exist that are assigned the same date and patient as the medical record" +
    ". Please choose what to do with them:";
            // 
            // IdCol
            // 
            this.IdCol.DataPropertyName = "Id";
            this.IdCol.HeaderText = "ID";
            this.IdCol.Name = "IdCol";
            this.IdCol.ReadOnly = true;
            // 
            // TypeCol
            // 
            this.TypeCol.DataPropertyName = "Type";
            this.TypeCol.HeaderText = "Type";
            this.TypeCol.Name = "TypeCol";
            this.TypeCol.ReadOnly = true;
            // 
            // PatientCol
            // 
            this.PatientCol.DataPropertyName = "PatientNameAndAcctid_Original";
            this.PatientCol.HeaderText = "Patient";
            this.PatientCol.Name = "PatientCol";
            this.PatientCol.ReadOnly = true;
            this.PatientCol.Width = 150;
            // 
            // DateCol
            // 
            this.DateCol.DataPropertyName = "DateTime_Original";
            this.DateCol.HeaderText = "Date";
            this.DateCol.Name = "DateCol";
            this.DateCol.ReadOnly = true;
            this.DateCol.Width = 150;
            // 
            // PatientDestinationCol
            // 
            this.PatientDestinationCol.DataPropertyName = "PatientNameAndAcctid_Dest";
            this.PatientDestinationCol.HeaderText = "Patient (Destination)";
            this.PatientDestinationCol.Name = "PatientDestinationCol";
            this.PatientDestinationCol.Width = 150;
            // 
            // DateDestinationCol
            // 
            this.DateDestinationCol.DataPropertyName = "DateTime_Dest";
            this.DateDestinationCol.HeaderText = "Date (Destination)";
            this.DateDestinationCol.Name = "DateDestinationCol";
            this.DateDestinationCol.Width = 150;
            // 
            // DeleteCol
            // 
            this.DeleteCol.DataPropertyName = "Delete";
            this.DeleteCol.HeaderText = "Delete";
            this.DeleteCol.Name = "DeleteCol";
            // 
            // recPage_ehrFile_migration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 461);
            this.Controls.Add(this.helpLbl);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.saveChangesAndCloseBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 500);
            this.Name = "recPage_ehrFile_migration";
            this.Text = "EHR File Migration";
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
