namespace Insight3
{
    partial class timeClockEdit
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(timeClockEdit));
            this.clockOutTimePicker = new System.Windows.Forms.DateTimePicker();
            this.clockInTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.addEditButton = new System.Windows.Forms.Button();
            this.clockInCB = new System.Windows.Forms.CheckBox();
            this.clockOutCB = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // clockOutTimePicker
            // 
            this.clockOutTimePicker.CustomFormat = "hh:mm:ss tt";
            this.clockOutTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.clockOutTimePicker.Location = new System.Drawing.Point(114, 50);
            this.clockOutTimePicker.Name = "clockOutTimePicker";
            this.clockOutTimePicker.ShowUpDown = true;
            this.clockOutTimePicker.Size = new System.Drawing.Size(115, 20);
            this.clockOutTimePicker.TabIndex = 101;
            // 
            // clockInTimePicker
            // 
            this.clockInTimePicker.CustomFormat = "hh:mm:ss tt";
            this.clockInTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.clockInTimePicker.Location = new System.Drawing.Point(114, 15);
            this.clockInTimePicker.Name = "clockInTimePicker";
            this.clockInTimePicker.ShowUpDown = true;
            this.clockInTimePicker.Size = new System.Drawing.Size(115, 20);
            this.clockInTimePicker.TabIndex = 100;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(4, 53);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 13);
            this.label15.TabIndex = 103;
            this.label15.Text = "Clock-Out Time:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 102;
            this.label1.Text = "Clock-In Time:";
            // 
            // addEditButton
            // 
            this.addEditButton.BackColor = System.Drawing.Color.Navy;
            this.addEditButton.ForeColor = System.Drawing.Color.White;
            this.addEditButton.Location = new System.Drawing.Point(70, 83);
            this.addEditButton.Name = "addEditButton";
            this.addEditButton.Size = new System.Drawing.Size(91, 27);
            this.addEditButton.TabIndex = 104;
            this.addEditButton.Text = "Add";
            this.addEditButton.UseVisualStyleBackColor = false;
            this.addEditButton.Click += new System.EventHandler(this.addEditButton_Click);
            // 
            // clockInCB
            // 
            this.clockInCB.AutoSize = true;
            this.clockInCB.Location = new System.Drawing.Point(93, 18);
            this.clockInCB.Name = "clockInCB";
            this.clockInCB.Size = new System.Drawing.Size(15, 14);
            this.clockInCB.TabIndex = 105;
            this.clockInCB.UseVisualStyleBackColor = true;
            this.clockInCB.CheckedChanged += new System.EventHandler(this.clockInCB_CheckedChanged);
            // 
            // clockOutCB
            // 
            this.clockOutCB.AutoSize = true;
            this.clockOutCB.Location = new System.Drawing.Point(93, 53);
            this.clockOutCB.Name = "clockOutCB";
            this.clockOutCB.Size = new System.Drawing.Size(15, 14);
            this.clockOutCB.TabIndex = 106;
            this.clockOutCB.UseVisualStyleBackColor = true;
            this.clockOutCB.CheckedChanged += new System.EventHandler(this.clockOutCB_CheckedChanged);
            // 
            // timeClockEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(239, 118);
            this.Controls.Add(this.clockOutCB);
            this.Controls.Add(this.clockInCB);
            this.Controls.Add(this.addEditButton);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clockOutTimePicker);
            this.Controls.Add(this.clockInTimePicker);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "timeClockEdit";
            this.Text = "Time Clock";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker clockOutTimePicker;
        private System.Windows.Forms.DateTimePicker clockInTimePicker;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button addEditButton;
        private System.Windows.Forms.CheckBox clockInCB;
        private System.Windows.Forms.CheckBox clockOutCB;
    }
}
