namespace normeto.libs {
    partial class MedComp_FieldInfo_edit {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MedComp_FieldInfo_edit));
            this.saveBtn = new System.Windows.Forms.Button();
            this.startDateTimeDTP = new System.Windows.Forms.DateTimePicker();
            this.nullflavorCmbBx = new System.Windows.Forms.ComboBox();
            this.startDateTimeLbl = new System.Windows.Forms.Label();
            this.endDateTimeDTP = new System.Windows.Forms.DateTimePicker();
            this.endDateTimeLbl = new System.Windows.Forms.Label();
            this.nullflavorLbl = new System.Windows.Forms.Label();
            this.translationCodeLbl = new System.Windows.Forms.Label();
            this.clearBtn = new System.Windows.Forms.Button();
            this.translationCodeLV = new NORMETOListView();
            this.colCol = new System.Windows.Forms.ColumnHeader();
            this.DescriptionCol = new System.Windows.Forms.ColumnHeader();
            this.codeSystemNameCol = new System.Windows.Forms.ColumnHeader();
            this.codeSystemCol = new System.Windows.Forms.ColumnHeader();
            this.unitLbl = new System.Windows.Forms.Label();
            this.unitCmbBx = new System.Windows.Forms.ComboBox();
            this.unitSortLbl = new System.Windows.Forms.Label();
            this.unitSortByCodeBtn = new System.Windows.Forms.Button();
            this.unitSortByDescBtn = new System.Windows.Forms.Button();
            this.codeLbl = new System.Windows.Forms.Label();
            this.codeLV = new NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(468, 493);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(65, 31);
            this.saveBtn.TabIndex = 0;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // startDateTimeDTP
            // 
            this.startDateTimeDTP.Checked = false;
            this.startDateTimeDTP.CustomFormat = "MM/dd/yyyy h:mm:ss tt";
            this.startDateTimeDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimeDTP.Location = new System.Drawing.Point(118, 3);
            this.startDateTimeDTP.Name = "startDateTimeDTP";
            this.startDateTimeDTP.ShowCheckBox = true;
            this.startDateTimeDTP.Size = new System.Drawing.Size(184, 20);
            this.startDateTimeDTP.TabIndex = 2;
            // 
            // nullflavorCmbBx
            // 
            this.nullflavorCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.nullflavorCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nullflavorCmbBx.FormattingEnabled = true;
            this.nullflavorCmbBx.Location = new System.Drawing.Point(118, 62);
            this.nullflavorCmbBx.Name = "nullflavorCmbBx";
            this.nullflavorCmbBx.Size = new System.Drawing.Size(415, 21);
            this.nullflavorCmbBx.TabIndex = 4;
            // 
            // startDateTimeLbl
            // 
            this.startDateTimeLbl.AutoSize = true;
            this.startDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startDateTimeLbl.ForeColor = System.Drawing.Color.Navy;
            this.startDateTimeLbl.Location = new System.Drawing.Point(4, 4);
            this.startDateTimeLbl.Name = "startDateTimeLbl";
            this.startDateTimeLbl.Size = new System.Drawing.Size(107, 16);
            this.startDateTimeLbl.TabIndex = 5;
            this.startDateTimeLbl.Text = "Start DateTime:";
            // 
            // endDateTimeDTP
            // 
            this.endDateTimeDTP.Checked = false;
            this.endDateTimeDTP.CustomFormat = "MM/dd/yyyy h:mm:ss tt";
            this.endDateTimeDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimeDTP.Location = new System.Drawing.Point(118, 29);
            this.endDateTimeDTP.Name = "endDateTimeDTP";
            this.endDateTimeDTP.ShowCheckBox = true;
            this.endDateTimeDTP.Size = new System.Drawing.Size(184, 20);
            this.endDateTimeDTP.TabIndex = 6;
            // 
            // endDateTimeLbl
            // 
            this.endDateTimeLbl.AutoSize = true;
            this.endDateTimeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.endDateTimeLbl.ForeColor = System.Drawing.Color.Navy;
            this.endDateTimeLbl.Location = new System.Drawing.Point(5, 31);
            this.endDateTimeLbl.Name = "endDateTimeLbl";
            this.endDateTimeLbl.Size = new System.Drawing.Size(101, 16);
            this.endDateTimeLbl.TabIndex = 7;
            this.endDateTimeLbl.Text = "End DateTime:";
            // 
            // nullflavorLbl
            // 
            this.nullflavorLbl.AutoSize = true;
            this.nullflavorLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nullflavorLbl.ForeColor = System.Drawing.Color.Navy;
            this.nullflavorLbl.Location = new System.Drawing.Point(5, 63);
            this.nullflavorLbl.Name = "nullflavorLbl";
            this.nullflavorLbl.Size = new System.Drawing.Size(73, 16);
            this.nullflavorLbl.TabIndex = 8;
            this.nullflavorLbl.Text = "Nullflavor:";
            // 
            // translationCodeLbl
            // 
            this.translationCodeLbl.AutoSize = true;
            this.translationCodeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.translationCodeLbl.ForeColor = System.Drawing.Color.Navy;
            this.translationCodeLbl.Location = new System.Drawing.Point(5, 328);
            this.translationCodeLbl.Name = "translationCodeLbl";
            this.translationCodeLbl.Size = new System.Drawing.Size(125, 16);
            this.translationCodeLbl.TabIndex = 9;
            this.translationCodeLbl.Text = "Translation Codes:";
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearBtn.BackColor = System.Drawing.Color.Navy;
            this.clearBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearBtn.ForeColor = System.Drawing.Color.White;
            this.clearBtn.Location = new System.Drawing.Point(397, 493);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(65, 31);
            this.clearBtn.TabIndex = 10;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = false;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // translationCodeLV
            // 
            this.translationCodeLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.translationCodeLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCol,
            this.DescriptionCol,
            this.codeSystemNameCol,
            this.codeSystemCol});
            this.translationCodeLV.GridLines = true;
            this.translationCodeLV.Location = new System.Drawing.Point(1, 350);
            this.translationCodeLV.Name = "translationCodeLV";
            this.translationCodeLV.Size = new System.Drawing.Size(536, 136);
            this.translationCodeLV.TabIndex = 1;
            this.translationCodeLV.UseCompatibleStateImageBehavior = false;
            this.translationCodeLV.View = System.Windows.Forms.View.Details;
            // 
            // colCol
            // 
            this.colCol.Text = "Code";
            this.colCol.Width = 90;
            // 
            // DescriptionCol
            // 
            this.DescriptionCol.Text = "Description";
            this.DescriptionCol.Width = 129;
            // 
            // codeSystemNameCol
            // 
            this.codeSystemNameCol.Text = "Code System Name";
            this.codeSystemNameCol.Width = 121;
            // 
            // codeSystemCol
            // 
            this.codeSystemCol.Text = "Code System";
            this.codeSystemCol.Width = 191;
            // 
            // unitLbl
            // 
            this.unitLbl.AutoSize = true;
            this.unitLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitLbl.ForeColor = System.Drawing.Color.Navy;
            this.unitLbl.Location = new System.Drawing.Point(5, 124);
            this.unitLbl.Name = "unitLbl";
            this.unitLbl.Size = new System.Drawing.Size(37, 16);
            this.unitLbl.TabIndex = 12;
            this.unitLbl.Text = "Unit:";
            // 
            // unitCmbBx
            // 
            this.unitCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.unitCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitCmbBx.FormattingEnabled = true;
            this.unitCmbBx.Location = new System.Drawing.Point(118, 123);
            this.unitCmbBx.Name = "unitCmbBx";
            this.unitCmbBx.Size = new System.Drawing.Size(415, 21);
            this.unitCmbBx.TabIndex = 11;
            // 
            // unitSortLbl
            // 
            this.unitSortLbl.AutoSize = true;
            this.unitSortLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitSortLbl.ForeColor = System.Drawing.Color.Navy;
            this.unitSortLbl.Location = new System.Drawing.Point(115, 98);
            this.unitSortLbl.Name = "unitSortLbl";
            this.unitSortLbl.Size = new System.Drawing.Size(38, 16);
            this.unitSortLbl.TabIndex = 13;
            this.unitSortLbl.Text = "Sort:";
            // 
            // unitSortByCodeBtn
            // 
            this.unitSortByCodeBtn.BackColor = System.Drawing.Color.Navy;
            this.unitSortByCodeBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitSortByCodeBtn.ForeColor = System.Drawing.Color.White;
            this.unitSortByCodeBtn.Location = new System.Drawing.Point(159, 96);
            this.unitSortByCodeBtn.Name = "unitSortByCodeBtn";
            this.unitSortByCodeBtn.Size = new System.Drawing.Size(45, 23);
            this.unitSortByCodeBtn.TabIndex = 14;
            this.unitSortByCodeBtn.Text = "Code";
            this.unitSortByCodeBtn.UseVisualStyleBackColor = false;
            this.unitSortByCodeBtn.Click += new System.EventHandler(this.unitSortByCodeBtn_Click);
            // 
            // unitSortByDescBtn
            // 
            this.unitSortByDescBtn.BackColor = System.Drawing.Color.Navy;
            this.unitSortByDescBtn.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitSortByDescBtn.ForeColor = System.Drawing.Color.White;
            this.unitSortByDescBtn.Location = new System.Drawing.Point(206, 96);
            this.unitSortByDescBtn.Name = "unitSortByDescBtn";
            this.unitSortByDescBtn.Size = new System.Drawing.Size(79, 23);
            this.unitSortByDescBtn.TabIndex = 15;
            this.unitSortByDescBtn.Text = "Description";
            this.unitSortByDescBtn.UseVisualStyleBackColor = false;
            this.unitSortByDescBtn.Click += new System.EventHandler(this.unitSortByDescBtn_Click);
            // 
            // codeLbl
            // 
            this.codeLbl.AutoSize = true;
            this.codeLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeLbl.ForeColor = System.Drawing.Color.Navy;
            this.codeLbl.Location = new System.Drawing.Point(5, 160);
            this.codeLbl.Name = "codeLbl";
            this.codeLbl.Size = new System.Drawing.Size(51, 16);
            this.codeLbl.TabIndex = 17;
            this.codeLbl.Text = "Codes:";
            // 
            // codeLV
            // 
            this.codeLV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.codeLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.codeLV.GridLines = true;
            this.codeLV.Location = new System.Drawing.Point(1, 182);
            this.codeLV.Name = "codeLV";
            this.codeLV.Size = new System.Drawing.Size(536, 136);
            this.codeLV.TabIndex = 16;
            this.codeLV.UseCompatibleStateImageBehavior = false;
            this.codeLV.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 129;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Code System Name";
            this.columnHeader3.Width = 121;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Code System";
            this.columnHeader4.Width = 191;
            // 
            // MedComp_FieldInfo_edit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 530);
            this.Controls.Add(this.codeLbl);
            this.Controls.Add(this.codeLV);
            this.Controls.Add(this.unitSortByDescBtn);
            this.Controls.Add(this.unitSortByCodeBtn);
            this.Controls.Add(this.unitSortLbl);
            this.Controls.Add(this.unitLbl);
            this.Controls.Add(this.unitCmbBx);
            this.Controls.Add(this.clearBtn);
            this.Controls.Add(this.translationCodeLbl);
            this.Controls.Add(this.nullflavorLbl);
            this.Controls.Add(this.endDateTimeLbl);
            this.Controls.Add(this.endDateTimeDTP);
            this.Controls.Add(this.startDateTimeLbl);
            this.Controls.Add(this.nullflavorCmbBx);
            this.Controls.Add(this.startDateTimeDTP);
            this.Controls.Add(this.translationCodeLV);
            this.Controls.Add(this.saveBtn);
            this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
            this.MinimumSize = new System.Drawing.Size(555, 569);
            this.Name = "MedComp_FieldInfo_edit";
            this.Text = "Field Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Button saveBtn;
        private NORMETOListView translationCodeLV;
        private System.Windows.Forms.ColumnHeader colCol;
        private System.Windows.Forms.ColumnHeader DescriptionCol;
        private System.Windows.Forms.ColumnHeader codeSystemNameCol;
        private System.Windows.Forms.ColumnHeader codeSystemCol;
        private System.Windows.Forms.DateTimePicker startDateTimeDTP;
        private System.Windows.Forms.ComboBox nullflavorCmbBx;
        private System.Windows.Forms.Label startDateTimeLbl;
        private System.Windows.Forms.DateTimePicker endDateTimeDTP;
        private System.Windows.Forms.Label endDateTimeLbl;
        private System.Windows.Forms.Label nullflavorLbl;
        private System.Windows.Forms.Label translationCodeLbl;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.Label unitLbl;
        private System.Windows.Forms.ComboBox unitCmbBx;
        private System.Windows.Forms.Label unitSortLbl;
        private System.Windows.Forms.Button unitSortByCodeBtn;
        private System.Windows.Forms.Button unitSortByDescBtn;
        private System.Windows.Forms.Label codeLbl;
        private NORMETOListView codeLV;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
