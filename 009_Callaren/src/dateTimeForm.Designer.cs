namespace Callaren
{
    partial class dateTimeForm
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
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dateTimeForm));
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateTimeLbl = new System.Windows.Forms.Label();
            this.endDateTimeLbl = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.saveAndCloseBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.startDateTimeEnabledCB = new normeto.libs.NORMETOCheckBox();
            this.endDateTimeEnabledCB = new normeto.libs.NORMETOCheckBox();
            this.ignoreYearCB = new normeto.libs.NORMETOCheckBox();
            this.SuspendLayout();
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.CustomFormat = "MMMM d, yyyy";
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimePicker.Location = new System.Drawing.Point(76, 5);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(140, 20);
            this.startDateTimePicker.TabIndex = 0;
            // 
            // startDateTimeLbl
            // 
            this.startDateTimeLbl.AutoSize = true;
            this.startDateTimeLbl.Location = new System.Drawing.Point(12, 9);
            this.startDateTimeLbl.Name = "startDateTimeLbl";
            this.startDateTimeLbl.Size = new System.Drawing.Size(58, 13);
            this.startDateTimeLbl.TabIndex = 1;
            this.startDateTimeLbl.Text = "Start Date:";
            // 
            // endDateTimeLbl
            // 
            this.endDateTimeLbl.AutoSize = true;
            this.endDateTimeLbl.Location = new System.Drawing.Point(15, 34);
            this.endDateTimeLbl.Name = "endDateTimeLbl";
            this.endDateTimeLbl.Size = new System.Drawing.Size(55, 13);
            this.endDateTimeLbl.TabIndex = 3;
            this.endDateTimeLbl.Text = "End Date:";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.CustomFormat = "MMMM d, yyyy";
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimePicker.Location = new System.Drawing.Point(76, 31);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(140, 20);
            this.endDateTimePicker.TabIndex = 2;
            // 
            // saveAndCloseBtn
            // 
            this.saveAndCloseBtn.BackColor = System.Drawing.Color.Navy;
            this.saveAndCloseBtn.ForeColor = System.Drawing.Color.White;
            this.saveAndCloseBtn.Location = new System.Drawing.Point(12, 77);
            this.saveAndCloseBtn.Name = "saveAndCloseBtn";
            this.saveAndCloseBtn.Size = new System.Drawing.Size(97, 23);
            this.saveAndCloseBtn.TabIndex = 4;
            this.saveAndCloseBtn.Text = "Save && Close";
            this.saveAndCloseBtn.UseVisualStyleBackColor = false;
            this.saveAndCloseBtn.Click += new System.EventHandler(this.saveAndCloseBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(115, 77);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 5;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // startDateTimeEnabledCB
            // 
            this.startDateTimeEnabledCB.AutoSize = true;
            this.startDateTimeEnabledCB.Checked = true;
            this.startDateTimeEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.startDateTimeEnabledCB.Location = new System.Drawing.Point(222, 8);
            this.startDateTimeEnabledCB.Name = "startDateTimeEnabledCB";
            this.startDateTimeEnabledCB.Size = new System.Drawing.Size(15, 14);
            this.startDateTimeEnabledCB.TabIndex = 6;
            this.startDateTimeEnabledCB.UseVisualStyleBackColor = true;
            this.startDateTimeEnabledCB.CheckedChanged += new System.EventHandler(this.startDateTimeEnabledCB_CheckedChanged);
            // 
            // endDateTimeEnabledCB
            // 
            this.endDateTimeEnabledCB.AutoSize = true;
            this.endDateTimeEnabledCB.Checked = true;
            this.endDateTimeEnabledCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.endDateTimeEnabledCB.Location = new System.Drawing.Point(222, 34);
            this.endDateTimeEnabledCB.Name = "endDateTimeEnabledCB";
            this.endDateTimeEnabledCB.Size = new System.Drawing.Size(15, 14);
            this.endDateTimeEnabledCB.TabIndex = 7;
            this.endDateTimeEnabledCB.UseVisualStyleBackColor = true;
            this.endDateTimeEnabledCB.CheckedChanged += new System.EventHandler(this.endDateTimeEnabledCB_CheckedChanged);
            // 
            // ignoreYearCB
            // 
            this.ignoreYearCB.AutoSize = true;
            this.ignoreYearCB.Location = new System.Drawing.Point(15, 57);
            this.ignoreYearCB.Name = "ignoreYearCB";
            this.ignoreYearCB.Size = new System.Drawing.Size(81, 17);
            this.ignoreYearCB.TabIndex = 8;
            this.ignoreYearCB.Text = "Ignore Year";
            this.ignoreYearCB.UseVisualStyleBackColor = true;
            this.ignoreYearCB.CheckedChanged += new System.EventHandler(this.ignoreYearCB_CheckedChanged);
            // 
            // dateTimeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(244, 108);
            this.Controls.Add(this.ignoreYearCB);
            this.Controls.Add(this.endDateTimeEnabledCB);
            this.Controls.Add(this.startDateTimeEnabledCB);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.saveAndCloseBtn);
            this.Controls.Add(this.endDateTimeLbl);
            this.Controls.Add(this.endDateTimePicker);
            this.Controls.Add(this.startDateTimeLbl);
            this.Controls.Add(this.startDateTimePicker);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(260, 147);
            this.MinimumSize = new System.Drawing.Size(260, 147);
            this.Name = "dateTimeForm";
            this.Text = "Pick Start & End Date";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Label startDateTimeLbl;
        private System.Windows.Forms.Label endDateTimeLbl;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.Button saveAndCloseBtn;
        private System.Windows.Forms.Button closeBtn;
        private normeto.libs.NORMETOCheckBox startDateTimeEnabledCB;
        private normeto.libs.NORMETOCheckBox endDateTimeEnabledCB;
        private normeto.libs.NORMETOCheckBox ignoreYearCB;
    }
}
