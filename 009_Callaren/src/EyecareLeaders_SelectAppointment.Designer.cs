namespace Callaren
{
    partial class EyecareLeaders_SelectAppointment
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
            this.msg_rtb = new System.Windows.Forms.RichTextBox();
            this.selectAppt_lbl = new System.Windows.Forms.Label();
            this.selectAppt_lv = new normeto.libs.NORMETOListView();
            this.appt_id_col = new System.Windows.Forms.ColumnHeader();
            this.appt_dateTime_col = new System.Windows.Forms.ColumnHeader();
            this.appt_lastAction_col = new System.Windows.Forms.ColumnHeader();
            this.select_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // msg_rtb
            // 
            this.msg_rtb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.msg_rtb.Location = new System.Drawing.Point(0, 0);
            this.msg_rtb.Name = "msg_rtb";
            this.msg_rtb.ReadOnly = true;
            this.msg_rtb.Size = new System.Drawing.Size(653, 108);
            this.msg_rtb.TabIndex = 0;
            this.msg_rtb.Text = "";
            // 
            // selectAppt_lbl
            // 
            this.selectAppt_lbl.AutoSize = true;
            this.selectAppt_lbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectAppt_lbl.ForeColor = System.Drawing.Color.Navy;
            this.selectAppt_lbl.Location = new System.Drawing.Point(6, 115);
            this.selectAppt_lbl.Name = "selectAppt_lbl";
            this.selectAppt_lbl.Size = new System.Drawing.Size(126, 19);
            this.selectAppt_lbl.TabIndex = 1;
            this.selectAppt_lbl.Text = "Appointments: ";
            // 
            // selectAppt_lv
            // 
            this.selectAppt_lv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectAppt_lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.appt_id_col,
            this.appt_dateTime_col,
            this.appt_lastAction_col});
            this.selectAppt_lv.FullRowSelect = true;
            this.selectAppt_lv.GridLines = true;
            this.selectAppt_lv.HideSelection = false;
            this.selectAppt_lv.Location = new System.Drawing.Point(0, 142);
            this.selectAppt_lv.Name = "selectAppt_lv";
            this.selectAppt_lv.Size = new System.Drawing.Size(653, 129);
            this.selectAppt_lv.TabIndex = 2;
            this.selectAppt_lv.UseCompatibleStateImageBehavior = false;
            this.selectAppt_lv.View = System.Windows.Forms.View.Details;
            this.selectAppt_lv.DoubleClick += new System.EventHandler(this.selectAppt_lv_DoubleClick);
            // 
            // appt_id_col
            // 
            this.appt_id_col.Text = "ID";
            this.appt_id_col.Width = 162;
            // 
            // appt_dateTime_col
            // 
            this.appt_dateTime_col.Text = "Date & Time";
            this.appt_dateTime_col.Width = 208;
            // 
            // appt_lastAction_col
            // 
            this.appt_lastAction_col.Text = "Last Action";
            this.appt_lastAction_col.Width = 225;
            // 
            // select_btn
            // 
            this.select_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.select_btn.BackColor = System.Drawing.Color.Navy;
            this.select_btn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.select_btn.ForeColor = System.Drawing.Color.White;
            this.select_btn.Location = new System.Drawing.Point(575, 277);
            this.select_btn.Name = "select_btn";
            this.select_btn.Size = new System.Drawing.Size(74, 32);
            this.select_btn.TabIndex = 3;
            this.select_btn.Text = "Select";
            this.select_btn.UseVisualStyleBackColor = false;
            this.select_btn.Click += new System.EventHandler(this.select_btn_Click);
            // 
            // EyecareLeaders_SelectAppointment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(653, 314);
            this.Controls.Add(this.select_btn);
            this.Controls.Add(this.selectAppt_lv);
            this.Controls.Add(this.selectAppt_lbl);
            this.Controls.Add(this.msg_rtb);
            this.Name = "EyecareLeaders_SelectAppointment";
            this.Text = "Eyecare Leaders / iMedicWare Integration - Select Appointment";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RichTextBox msg_rtb;
        private System.Windows.Forms.Label selectAppt_lbl;
        private normeto.libs.NORMETOListView selectAppt_lv;
        private System.Windows.Forms.Button select_btn;
        private System.Windows.Forms.ColumnHeader appt_id_col;
        private System.Windows.Forms.ColumnHeader appt_dateTime_col;
        private System.Windows.Forms.ColumnHeader appt_lastAction_col;
    }
}
