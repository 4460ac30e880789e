namespace Insight3
{
    partial class timeClockUserNotification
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
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(timeClockUserNotification));
            this.closeBtn = new System.Windows.Forms.Button();
            this.clockOutTimeLbl = new System.Windows.Forms.Label();
            this.clockInTimeLbl = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.signInOutBtn = new System.Windows.Forms.Button();
            this.statusLbl = new System.Windows.Forms.Label();
            this.newTimeBtn = new System.Windows.Forms.Button();
            this.disableThisCB = new System.Windows.Forms.CheckBox();
            this.timeClockListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.timeClockUserContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timeClockUserContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(12, 155);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(91, 27);
            this.closeBtn.TabIndex = 104;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // clockOutTimeLbl
            // 
            this.clockOutTimeLbl.AutoSize = true;
            this.clockOutTimeLbl.Location = new System.Drawing.Point(34, 64);
            this.clockOutTimeLbl.Name = "clockOutTimeLbl";
            this.clockOutTimeLbl.Size = new System.Drawing.Size(43, 13);
            this.clockOutTimeLbl.TabIndex = 102;
            this.clockOutTimeLbl.Text = "Not Set";
            // 
            // clockInTimeLbl
            // 
            this.clockInTimeLbl.AutoSize = true;
            this.clockInTimeLbl.Location = new System.Drawing.Point(34, 27);
            this.clockInTimeLbl.Name = "clockInTimeLbl";
            this.clockInTimeLbl.Size = new System.Drawing.Size(43, 13);
            this.clockInTimeLbl.TabIndex = 101;
            this.clockInTimeLbl.Text = "Not Set";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(17, 46);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 13);
            this.label15.TabIndex = 100;
            this.label15.Text = "Sign-Out Time:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 99;
            this.label1.Text = "Sign-In Time:";
            // 
            // signInOutBtn
            // 
            this.signInOutBtn.BackColor = System.Drawing.Color.Navy;
            this.signInOutBtn.ForeColor = System.Drawing.Color.White;
            this.signInOutBtn.Location = new System.Drawing.Point(12, 89);
            this.signInOutBtn.Name = "signInOutBtn";
            this.signInOutBtn.Size = new System.Drawing.Size(91, 27);
            this.signInOutBtn.TabIndex = 98;
            this.signInOutBtn.Text = "Clock-In";
            this.signInOutBtn.UseVisualStyleBackColor = false;
            this.signInOutBtn.Click += new System.EventHandler(this.signInOutBtn_Click);
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = true;
            this.statusLbl.Location = new System.Drawing.Point(121, 158);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(69, 13);
            this.statusLbl.TabIndex = 105;
            this.statusLbl.Text = "Status: None";
            // 
            // newTimeBtn
            // 
            this.newTimeBtn.BackColor = System.Drawing.Color.Navy;
            this.newTimeBtn.ForeColor = System.Drawing.Color.White;
            this.newTimeBtn.Location = new System.Drawing.Point(12, 122);
            this.newTimeBtn.Name = "newTimeBtn";
            this.newTimeBtn.Size = new System.Drawing.Size(91, 27);
            this.newTimeBtn.TabIndex = 106;
            this.newTimeBtn.Text = "Clock-In";
            this.newTimeBtn.UseVisualStyleBackColor = false;
            this.newTimeBtn.Visible = false;
            this.newTimeBtn.Click += new System.EventHandler(this.newTimeBtn_Click);
            // 
            // disableThisCB
            // 
            this.disableThisCB.AutoSize = true;
            this.disableThisCB.Location = new System.Drawing.Point(124, 176);
            this.disableThisCB.Name = "disableThisCB";
            this.disableThisCB.Size = new System.Drawing.Size(153, 17);
            this.disableThisCB.TabIndex = 107;
            this.disableThisCB.Text = "Disable this on Sign In/Out";
            this.disableThisCB.UseVisualStyleBackColor = true;
            this.disableThisCB.CheckedChanged += new System.EventHandler(this.disableThisCB_CheckedChanged);
            // 
            // timeClockListView
            // 
            this.timeClockListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.timeClockListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.timeClockListView.FullRowSelect = true;
            this.timeClockListView.GridLines = true;
            this.timeClockListView.HideSelection = false;
            this.timeClockListView.Location = new System.Drawing.Point(109, 12);
            this.timeClockListView.Name = "timeClockListView";
            this.timeClockListView.Size = new System.Drawing.Size(396, 143);
            this.timeClockListView.TabIndex = 108;
            this.timeClockListView.UseCompatibleStateImageBehavior = false;
            this.timeClockListView.View = System.Windows.Forms.View.Details;
            this.timeClockListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.timeClockListView_MouseUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Time In";
            this.columnHeader1.Width = 112;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time Out";
            this.columnHeader2.Width = 114;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Total";
            this.columnHeader3.Width = 160;
            // 
            // timeClockUserContextMenu
            // 
            this.timeClockUserContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeMenuItem1});
            this.timeClockUserContextMenu.Name = "timeClockShortContextMenu";
            this.timeClockUserContextMenu.Size = new System.Drawing.Size(118, 26);
            // 
            // removeMenuItem1
            // 
            this.removeMenuItem1.Name = "removeMenuItem1";
            this.removeMenuItem1.Size = new System.Drawing.Size(117, 22);
            this.removeMenuItem1.Text = "Remove";
            this.removeMenuItem1.Click += new System.EventHandler(this.removeMenuItem_Click);
            // 
            // timeClockUserNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 197);
            this.Controls.Add(this.timeClockListView);
            this.Controls.Add(this.disableThisCB);
            this.Controls.Add(this.newTimeBtn);
            this.Controls.Add(this.statusLbl);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.clockOutTimeLbl);
            this.Controls.Add(this.clockInTimeLbl);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.signInOutBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "timeClockUserNotification";
            this.Text = "Time Clock";
            this.timeClockUserContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Label clockOutTimeLbl;
        private System.Windows.Forms.Label clockInTimeLbl;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button signInOutBtn;
        private System.Windows.Forms.Label statusLbl;
        private System.Windows.Forms.Button newTimeBtn;
        private System.Windows.Forms.CheckBox disableThisCB;
        private System.Windows.Forms.ListView timeClockListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ContextMenuStrip timeClockUserContextMenu;
        private System.Windows.Forms.ToolStripMenuItem removeMenuItem1;
    }
}
