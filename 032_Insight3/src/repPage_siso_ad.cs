/*
 * Shows one appointment's sign-in, room visits and sign-out as a three-row table of start times,
 * time spent and employees. The constructor stores the admin, rooms, logs, schedule and audit
 * wrapper, and builds the controls. It then fills the labels (recording a read-only audit entry
 * for the patient name), calls fillOutTable and shows the form. fillOutTable adds one column for
 * each type-24 log entry whose notes yield a room name, and pairs each such entry with the log
 * entry before it to get times. Double-clicking the table or pressing the button opens
 * schedPage_ma for the same schedule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3 {
	public class repPage_siso_ad : Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelSignInDate;
		private System.Windows.Forms.Label labelPatientName;
		private System.Windows.Forms.Label labelEmpName;
		private normeto.libs.NORMETOListView apptDetTable;
		private NORMETOAdmin admin;
		private Frame_Log[] logs;
		private Schedule sched;
		private List<RoomInfo> rooms;
		/// <summary>
		/// Row arrays are sized to the column count in fillOutTable and become the three table
		/// rows.
		/// </summary>
		private string[] timeRow;
		private string[] timeTakenRow;
		private string[] empRow;
		/// <summary>
		/// Log indexes that produced a room column, in column order: room column k (from 2) uses
		/// logsUsed[k-2].
		/// </summary>
		private List<int> logsUsed;
		private Button viewAptBtn;
		/// <summary>
		/// Audit wrapper recorded as a read when the detail rows are shown.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapLogs;
	
        public repPage_siso_ad(NORMETOAdmin _admin, List<RoomInfo> _rooms, Frame_Log[] _logs, Schedule _sched, AuditLog_RecordAction.AddWrapper alAddWrapLogs) {
            this.components = null;
            this.admin = _admin;
            this.rooms = _rooms;
            this.logs = _logs;
            this.alAddWrapLogs = alAddWrapLogs;
            this.sched = _sched;
            this.InitializeComponent();
            CrystalGUI.updateGUIcolors((Control)this);
            // getPatientName fills this through ref, and it is then passed to convertAndAdd to
            // record the read of the name.
            AuditLog_RecordAction.AddWrapper auditActTypeObjIDs = null;
            string patientName = admin.getPatientName(this.sched.acctid, ref auditActTypeObjIDs);
            AuditLog_RecordAction.convertAndAdd(auditActTypeObjIDs, NORMETOAdmin.DataActionType.READ_ONLY, "Displaying Patient name");
            this.labelPatientName.Text = "Patient Name: " + patientName;
            if (this.sched.date.HasValue) {
                Label labelSignInDate = this.labelSignInDate;
                string[] strArray = new string[2] {
          "Date: ",
          NORMETOAdmin.displayDate(this.sched.date)
        };
                string str = string.Concat(strArray);
                labelSignInDate.Text = str;
            }
            else
                this.labelSignInDate.Text = "Date: N/A";
            this.labelEmpName.Text = "Employee: " + this.admin.getEmployee(this.sched.empid).getProName();
            // The table is filled before Show, so the form first appears populated.
            this.fillOutTable();
            this.Show();
        }
		private void redraw(object sender, EventArgs e) {
			reload();
		}
		
		private void reload() {
		}
	
        private void fillOutTable() {
            // Clearing the table removes old columns and rows, so the column set is rebuilt on
            // every call.
            this.apptDetTable.Clear();
            // The first, unlabeled column holds the row captions, and column 1 is the sign-in
            // time.
            this.apptDetTable.Columns.Add("", 130);
            this.apptDetTable.Columns.Add("Sign-in", 80);
            this.logsUsed = new List<int>();
            AuditLog_RecordAction.convertAndAdd2(this.alAddWrapLogs, NORMETOAdmin.DataActionType.READ_ONLY, "Displaying", "details in list");
            // Starts at 1 and stops before the last entry, so logs[index - 1] always exists. With
            // 5 logs, only indexes 1, 2 and 3 are examined.
            for (int index = 1; index < this.logs.Length - 1; ++index) {
                Frame_Log frameLog = this.logs[index];
                if (frameLog.type == 24) {
                    string roomName = this.parseRoomName(frameLog.notes);
                    // parseRoomName returns "!!!ERROR" when the notes contain no '>', and such
                    // entries get no column.
                    if (roomName != "!!!ERROR") {
                        this.apptDetTable.Columns.Add(roomName, 100);
                        this.logsUsed.Add(index);
                    }
                }
            }
            this.apptDetTable.Columns.Add("Sign-out", 150);
            // Column count is 2 + rooms + 1. With two room columns the arrays have 5 slots, and
            // sign-out is at index 4.
            this.timeRow = new string[this.apptDetTable.Columns.Count];
            this.timeTakenRow = new string[this.apptDetTable.Columns.Count];
            this.empRow = new string[this.apptDetTable.Columns.Count];
            this.timeRow[0] = "Time Started";
            this.timeTakenRow[0] = "Time in Room";
            this.empRow[0] = "Check-in Employee";
            DateTime? signedInDateTime = this.sched.getSignedInDateTime();
            if (signedInDateTime.HasValue) {
                this.timeRow[1] = NORMETOAdmin.displayTime(signedInDateTime);
                // The employee on the first log entry is written to both column 1 and column 2.
                // When there is no sign-in time, both cells stay null.
                if (this.logs[0].empid > 0) {
                    this.empRow[1] = this.admin.getEmployee(this.logs[0].empid).getProName();
                    this.empRow[2] = this.empRow[1];
                }
                else {
                    this.empRow[1] = "N/A";
                    this.empRow[2] = "N/A";
                }
            }
            else
                this.timeRow[1] = "N/A";
            int index1 = 2;
            using (List<int>.Enumerator enumerator = this.logsUsed.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    int current = enumerator.Current;
                    // A room's start is the preceding log's dtime, and time in room is this log's
                    // dtime minus that one, so both must have values. 10:00 to 10:25 shows
                    // "00:25:00".
                    this.timeRow[index1] = NORMETOAdmin.displayTime(logs[current - 1].dtime);
                    this.timeTakenRow[index1] = new TimeSpan(logs[current].dtime.Value.Ticks - logs[current - 1].dtime.Value.Ticks).ToString();
                    // The schedule's empid decides whether the log entry's employee name or "N/A"
                    // is used. The name goes one column to the right of the room's time.
                    if (sched.empid > 0)
                        this.empRow[index1 + 1] = admin.getEmployee(logs[current].empid).getProName();
                    else
                        this.empRow[index1 + 1] = "N/A";
                    // After the loop index1 is the sign-out column.
                    ++index1;
                }
            }
            DateTime? signedOutDateTime = this.sched.getSignedOutDateTime();
            // Sign-out time appears only when the signedout flag is set and a sign-out time
            // exists.
            if (this.sched.signedout && signedOutDateTime.HasValue)
                this.timeRow[index1] = NORMETOAdmin.displayTime(signedOutDateTime);
            else
                this.timeRow[index1] = "N/A";
            this.apptDetTable.Items.Add(new ListViewItem(this.timeRow));
            this.apptDetTable.Items.Add(new ListViewItem(this.timeTakenRow));
            this.apptDetTable.Items.Add(new ListViewItem(this.empRow));
        }

        /// <summary>
        /// Takes the text before the first '&gt;' and drops its last character. "Room 3-&gt;Lab"
        /// gives "Room 3". Notes starting with '&gt;' give an empty name, which is not treated as
        /// an error.
        /// </summary>
        private string parseRoomName(string notes) {
            string str = "!!!ERROR";
            int num = notes.IndexOf('>');
            if (num > -1) {
                str = notes.Remove(num);
                if (str.Length > 0)
                    str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// Both the double-click and the button open the schedule page for this form's admin and
        /// schedule.
        /// </summary>
        private void apptDetTable_DoubleClick(object sender, EventArgs e) {
            new schedPage_ma(this.admin, this.sched);
        }

        private void viewAptBtn_Click(object sender, EventArgs e) {
            new schedPage_ma(this.admin, this.sched);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(repPage_siso_ad));
            this.label1 = new System.Windows.Forms.Label();
            this.labelSignInDate = new System.Windows.Forms.Label();
            this.labelPatientName = new System.Windows.Forms.Label();
            this.apptDetTable = new normeto.libs.NORMETOListView();
            this.labelEmpName = new System.Windows.Forms.Label();
            this.viewAptBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Font = new System.Drawing.Font("Arial", 20.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.label1.Location = new System.Drawing.Point(250, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 32);
            this.label1.TabIndex = 70;
            this.label1.Text = "Appointment Details";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelSignInDate.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.labelSignInDate.Location = new System.Drawing.Point(12, 12);
            this.labelSignInDate.Name = "labelSignInDate";
            this.labelSignInDate.Size = new System.Drawing.Size(242, 23);
            this.labelSignInDate.TabIndex = 74;
            this.labelSignInDate.Text = "Sign-in Date:";
            this.labelPatientName.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.labelPatientName.Location = new System.Drawing.Point(155, 41);
            this.labelPatientName.Name = "labelPatientName";
            this.labelPatientName.Size = new System.Drawing.Size(477, 23);
            this.labelPatientName.TabIndex = 75;
            this.labelPatientName.Text = "Patient Name:";
            this.labelPatientName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.apptDetTable.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.apptDetTable.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.apptDetTable.FullRowSelect = true;
            this.apptDetTable.GridLines = true;
            this.apptDetTable.Location = new System.Drawing.Point(12, 68);
            this.apptDetTable.Name = "apptDetTable";
            this.apptDetTable.Size = new System.Drawing.Size(763, 130);
            this.apptDetTable.TabIndex = 76;
            this.apptDetTable.UseCompatibleStateImageBehavior = false;
            this.apptDetTable.View = System.Windows.Forms.View.Details;
            this.apptDetTable.DoubleClick += new System.EventHandler(this.apptDetTable_DoubleClick);
            this.labelEmpName.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.labelEmpName.Location = new System.Drawing.Point(533, 13);
            this.labelEmpName.Name = "labelEmpName";
            this.labelEmpName.Size = new System.Drawing.Size(242, 23);
            this.labelEmpName.TabIndex = 77;
            this.labelEmpName.Text = "Employee:";
            this.viewAptBtn.BackColor = System.Drawing.SystemColors.ControlLight;
            this.viewAptBtn.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.viewAptBtn.ForeColor = System.Drawing.Color.Navy;
            this.viewAptBtn.Location = new System.Drawing.Point(12, 36);
            this.viewAptBtn.Name = "viewAptBtn";
            this.viewAptBtn.Size = new System.Drawing.Size(137, 26);
            this.viewAptBtn.TabIndex = 91;
            this.viewAptBtn.Text = "View Appointment";
            this.viewAptBtn.UseVisualStyleBackColor = false;
            this.viewAptBtn.Click += new System.EventHandler(this.viewAptBtn_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(787, 210);
            this.Controls.Add((System.Windows.Forms.Control)this.viewAptBtn);
            this.Controls.Add((System.Windows.Forms.Control)this.labelEmpName);
            this.Controls.Add((System.Windows.Forms.Control)this.apptDetTable);
            this.Controls.Add((System.Windows.Forms.Control)this.labelPatientName);
            this.Controls.Add((System.Windows.Forms.Control)this.labelSignInDate);
            this.Controls.Add((System.Windows.Forms.Control)this.label1);
            this.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "repPage_siso_ad";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Appointment Details (Sign-in/Sign-out)";
            this.ResumeLayout(false);
        }
	}
}
