using System;
namespace Callaren
{
    partial class SetHl7DataParameters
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetHl7DataParameters));
            this.reportingPeriodEndYearLbl = new System.Windows.Forms.Label();
            this.reportingPeriodStartYearLbl = new System.Windows.Forms.Label();
            this.reportingPeriodEndYearNud = new System.Windows.Forms.NumericUpDown();
            this.reportingPeriodStartYearNud = new System.Windows.Forms.NumericUpDown();
            this.reportingPeriodLbl = new System.Windows.Forms.Label();
            this.saveBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.reportingPeriodEndYearNud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportingPeriodStartYearNud)).BeginInit();
            this.SuspendLayout();
            // 
            // reportingPeriodEndYearLbl
            // 
            this.reportingPeriodEndYearLbl.AutoSize = true;
            this.reportingPeriodEndYearLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportingPeriodEndYearLbl.ForeColor = System.Drawing.Color.Navy;
            this.reportingPeriodEndYearLbl.Location = new System.Drawing.Point(281, 9);
            this.reportingPeriodEndYearLbl.Name = "reportingPeriodEndYearLbl";
            this.reportingPeriodEndYearLbl.Size = new System.Drawing.Size(68, 16);
            this.reportingPeriodEndYearLbl.TabIndex = 209;
            this.reportingPeriodEndYearLbl.Text = "End Year:";
            // 
            // reportingPeriodStartYearLbl
            // 
            this.reportingPeriodStartYearLbl.AutoSize = true;
            this.reportingPeriodStartYearLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportingPeriodStartYearLbl.ForeColor = System.Drawing.Color.Navy;
            this.reportingPeriodStartYearLbl.Location = new System.Drawing.Point(144, 9);
            this.reportingPeriodStartYearLbl.Name = "reportingPeriodStartYearLbl";
            this.reportingPeriodStartYearLbl.Size = new System.Drawing.Size(74, 16);
            this.reportingPeriodStartYearLbl.TabIndex = 208;
            this.reportingPeriodStartYearLbl.Text = "Start Year:";
            // 
            // reportingPeriodEndYearNud
            // 
            this.reportingPeriodEndYearNud.Location = new System.Drawing.Point(353, 8);
            this.reportingPeriodEndYearNud.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.reportingPeriodEndYearNud.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.reportingPeriodEndYearNud.Name = "reportingPeriodEndYearNud";
            this.reportingPeriodEndYearNud.Size = new System.Drawing.Size(46, 20);
            this.reportingPeriodEndYearNud.TabIndex = 207;
            this.reportingPeriodEndYearNud.Value = new decimal(new int[] {
            2019,
            0,
            0,
            0});
            // 
            // reportingPeriodStartYearNud
            // 
            this.reportingPeriodStartYearNud.Location = new System.Drawing.Point(222, 8);
            this.reportingPeriodStartYearNud.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.reportingPeriodStartYearNud.Minimum = new decimal(new int[] {
            1900,
            0,
            0,
            0});
            this.reportingPeriodStartYearNud.Name = "reportingPeriodStartYearNud";
            this.reportingPeriodStartYearNud.Size = new System.Drawing.Size(46, 20);
            this.reportingPeriodStartYearNud.TabIndex = 206;
            this.reportingPeriodStartYearNud.Value = new decimal(new int[] {
            2019,
            0,
            0,
            0});
            // 
            // reportingPeriodLbl
            // 
            this.reportingPeriodLbl.AutoSize = true;
            this.reportingPeriodLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportingPeriodLbl.ForeColor = System.Drawing.Color.Navy;
            this.reportingPeriodLbl.Location = new System.Drawing.Point(12, 9);
            this.reportingPeriodLbl.Name = "reportingPeriodLbl";
            this.reportingPeriodLbl.Size = new System.Drawing.Size(116, 16);
            this.reportingPeriodLbl.TabIndex = 205;
            this.reportingPeriodLbl.Text = "Reporting Period";
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Navy;
            this.saveBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(415, 45);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 29);
            this.saveBtn.TabIndex = 210;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // SetHl7DataParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 77);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.reportingPeriodEndYearLbl);
            this.Controls.Add(this.reportingPeriodStartYearLbl);
            this.Controls.Add(this.reportingPeriodEndYearNud);
            this.Controls.Add(this.reportingPeriodStartYearNud);
            this.Controls.Add(this.reportingPeriodLbl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(509, 116);
            this.MinimumSize = new System.Drawing.Size(509, 116);
            this.Name = "SetHl7DataParameters";
            this.Text = "HL7 Data Parameters";
            ((System.ComponentModel.ISupportInitialize)(this.reportingPeriodEndYearNud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportingPeriodStartYearNud)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label reportingPeriodEndYearLbl;
        private System.Windows.Forms.Label reportingPeriodStartYearLbl;
        private System.Windows.Forms.NumericUpDown reportingPeriodEndYearNud;
        private System.Windows.Forms.NumericUpDown reportingPeriodStartYearNud;
        private System.Windows.Forms.Label reportingPeriodLbl;
        private System.Windows.Forms.Button saveBtn;
    }
}
