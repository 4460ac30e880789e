/*
 * Shows one appointment's sign-in/sign-out trail: labels for the patient, date and employee, and a
 * three-row table of start time, time in room and employee, with columns for sign-in, each room
 * visited and sign-out. The constructor gets the patient name, records audit entries for that
 * query and for the log display, fills the table from the logs array, and then shows the form
 * itself. Room columns come from the logs between the first and the last whose note yields a name
 * through parseRoomName. logsUsed ties each column to its log index, and each room's start time
 * and duration are read against the log just before it. Double-clicking the table or pressing View
 * Appointment opens the appointment in a scheduler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public class repPage_siso_ad : Form
    {
        NORMETOAdmin admin;
        /// <summary>
        /// Logs of the visit in order; index 0 supplies the sign-in employee, and each room log is
        /// timed against the log before it.
        /// </summary>
        Frame_Log[] logs;
        /// <summary>
        /// Audit wrapper for the logs, recorded once when fillOutTable starts displaying the
        /// details.
        /// </summary>
        AuditLog_RecordAction.AddWrapper alAddWrapLogs;

        Schedule sched;
        List<RoomInfo> rooms;


        string[] timeRow;               //This holds the time
        string[] timeTakenRow;          //This holds the time taken
        string[] empRow;                //This holds the Employee Info

        /// <summary>
        /// Indexes into logs of the room logs that became columns, in the same order as the room
        /// columns that begin at column 2.
        /// </summary>
        List<int> logsUsed;

        /// <summary>
        /// Order matters here: InitializeComponent must create the labels and table before they are
        /// set, and fillOutTable runs before Show so the form appears already filled. Creating the
        /// object is enough to display it.
        /// </summary>
        public repPage_siso_ad(NORMETOAdmin _admin, List<RoomInfo> _rooms, Frame_Log[] _logs, Schedule _sched, AuditLog_RecordAction.AddWrapper alAddWrapLogs)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            admin = _admin;
            rooms = _rooms;
            logs = _logs;
            this.alAddWrapLogs = alAddWrapLogs;

            sched = _sched;
            InitializeComponent();
            normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
            
            AuditLog_RecordAction.AddWrapper alAddWrapData = null;
            // getPatientName hands back an audit wrapper through alAddWrapData, which the next
            // line records as a query.
            string fullName = admin.getPatientName(sched.acctid, out alAddWrapData);
            AuditLog_RecordAction.convertAndAdd(alAddWrapData, NORMETOAdmin.DataActionType.Query, "Displaying Patient name");
            labelPatientName.Text = "Patient Name: " + fullName;

            if (sched.date != null)
                labelSignInDate.Text = "Date: " + NORMETOAdmin.displayDate(sched.date);
            else
                labelSignInDate.Text = "Date: N/A";

            labelEmpName.Text = "Employee: " + admin.getEmployee(sched.empid).getProName();

            fillOutTable();
            Show();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        private void redraw(object sender, EventArgs e)
        {
            reload();
        }
        private void reload()
        {

        }

        private void fillOutTable()
        {
            //FIRST Clear out the APPTDETTABLE
            this.apptDetTable.Clear();

            //SECOND Add the Columns
            this.apptDetTable.Columns.Add("", 130);
            // Fixed columns: 0 holds the row labels and 1 holds sign-in; room columns follow, and
            // Sign-out is added last.
            this.apptDetTable.Columns.Add("Sign-in", 80);
            logsUsed = new List<int>();
            
            AuditLog_RecordAction.convertAndAdd2(alAddWrapLogs, NORMETOAdmin.DataActionType.Query, "Displaying", "details in list");

            // The first and last logs are never read as rooms. Only room logs (type 24, as in repPage_siso) whose
            // note yields a name become columns, and logsUsed keeps their indexes in column order.
            for (int i = 1; i < logs.Length - 1; i++)
            {
                if (logs[i].type == 24)
                {
                    string room = parseRoomName(logs[i].notes);
                    if (room != "!!!ERROR")
                    {
                        this.apptDetTable.Columns.Add(room, 100);
                        logsUsed.Add(i);
                    }
                }
            }
            this.apptDetTable.Columns.Add("Sign-out", 150);


            //THIRD Create the rows
            timeRow = new string[apptDetTable.Columns.Count];
            timeTakenRow = new string[apptDetTable.Columns.Count];
            empRow = new string[apptDetTable.Columns.Count];

            //FOURTH Put in the row data
            timeRow[0] = "Time Started";
            timeTakenRow[0] = "Time in Room";
            empRow[0] = "Check-in Employee";

            //Parse out time from sched
            DateTime? dt = sched.getSignedInDateTime();
            if (dt != null)
            {
                timeRow[1] = NORMETOAdmin.displayTime(dt);
                // The sign-in employee comes from the first log, and an id of 0 or less shows N/A;
                // both the sign-in cell and the first room cell get the value. Without a sign-in
                // time these cells stay null.
                if (logs[0].empid > 0)
                {
                    empRow[1] = admin.getEmployee(logs[0].empid).getProName();
                    empRow[2] = empRow[1];
                }
                else
                {
                    empRow[1] = "N/A";
                    empRow[2] = "N/A";
                }
            }
            else
            {
                timeRow[1] = "N/A";
            }


            int apptDetTableColumnIndex = 2; // the index of the current column (should iterate through each column available)

            // Time
            foreach (int i in logsUsed)
            {
                // Trace: logsUsed {1, 3} puts logs[0].dtime under the first room and logs[2].dtime
                // under the second. Time in room is this log's time minus the previous one, so
                // 10:15 minus 10:00 gives 00:15:00.
                timeRow[apptDetTableColumnIndex] = NORMETOAdmin.displayTime(logs[i - 1].dtime); // 'end time' of previous log item

                // Time taken in room
                timeTakenRow[apptDetTableColumnIndex] = new TimeSpan(logs[i].dtime.Value.Ticks - logs[i - 1].dtime.Value.Ticks).ToString();

                // Employee
                if (sched.empid > 0)
                    empRow[apptDetTableColumnIndex + 1] = admin.getEmployee(logs[i].empid).getProName(); // 'current' employee id
                else
                    empRow[apptDetTableColumnIndex + 1] = "N/A";

                // Loop continuously
                apptDetTableColumnIndex++;
            }

            //Parse out time from sched
            DateTime? dt2 = sched.getSignedOutDateTime();
            // After the loop the index points at the Sign-out column. A time is shown only when
            // signedout is true and a sign-out time exists; otherwise N/A.
            if (sched.signedout == true && dt2 != null)
            {
                timeRow[apptDetTableColumnIndex] = NORMETOAdmin.displayTime(dt2);
            }
            else
            {
                timeRow[apptDetTableColumnIndex] = "N/A";
            }

            //FIFTH Add to the List View
            apptDetTable.Items.Add(new ListViewItem(timeRow));
            apptDetTable.Items.Add(new ListViewItem(timeTakenRow));
            apptDetTable.Items.Add(new ListViewItem(empRow));
        }

        /// <summary>
        /// Keeps the text before the first '&gt;' and drops its last character, so "Room 2 &gt;x"
        /// gives "Room 2". With no '&gt;' it returns the "!!!ERROR" marker that fillOutTable checks
        /// for. A '&gt;' at the start gives an empty name, which still becomes a column.
        /// </summary>
        private string parseRoomName(string notes)
        {
            string str = "!!!ERROR";
            int index = notes.IndexOf('>');

            if (index > -1)
            {
                str = notes.Remove(index);
                if (str.Length > 0)
                    str = str.Substring(0, str.Length - 1);
            }

            return str;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_siso_ad));
            this.label1 = new System.Windows.Forms.Label();
            this.labelSignInDate = new System.Windows.Forms.Label();
            this.labelPatientName = new System.Windows.Forms.Label();
            this.apptDetTable = new normeto.libs.NORMETOListView();
            this.labelEmpName = new System.Windows.Forms.Label();
            this.viewAptBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(250, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(286, 32);
            this.label1.TabIndex = 70;
            this.label1.Text = "Appointment Details";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelSignInDate
            // 
            this.labelSignInDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSignInDate.Location = new System.Drawing.Point(12, 12);
            this.labelSignInDate.Name = "labelSignInDate";
            this.labelSignInDate.Size = new System.Drawing.Size(242, 23);
            this.labelSignInDate.TabIndex = 74;
            this.labelSignInDate.Text = "Sign-in Date:";
            // 
            // labelPatientName
            // 
            this.labelPatientName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPatientName.Location = new System.Drawing.Point(155, 41);
            this.labelPatientName.Name = "labelPatientName";
            this.labelPatientName.Size = new System.Drawing.Size(477, 23);
            this.labelPatientName.TabIndex = 75;
            this.labelPatientName.Text = "Patient Name:";
            this.labelPatientName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // apptDetTable
            // 
            this.apptDetTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apptDetTable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.apptDetTable.FullRowSelect = true;
            this.apptDetTable.GridLines = true;
            this.apptDetTable.Location = new System.Drawing.Point(12, 68);
            this.apptDetTable.Name = "apptDetTable";
            this.apptDetTable.Size = new System.Drawing.Size(763, 130);
            this.apptDetTable.TabIndex = 76;
            this.apptDetTable.UseCompatibleStateImageBehavior = false;
            this.apptDetTable.View = System.Windows.Forms.View.Details;
            this.apptDetTable.DoubleClick += new System.EventHandler(this.apptDetTable_DoubleClick);
            // 
            // labelEmpName
            // 
            this.labelEmpName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEmpName.Location = new System.Drawing.Point(533, 13);
            this.labelEmpName.Name = "labelEmpName";
            this.labelEmpName.Size = new System.Drawing.Size(242, 23);
            this.labelEmpName.TabIndex = 77;
            this.labelEmpName.Text = "Employee:";
            // 
            // viewAptBtn
            // 
            this.viewAptBtn.BackColor = System.Drawing.SystemColors.ControlLight;
            this.viewAptBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewAptBtn.ForeColor = System.Drawing.Color.Navy;
            this.viewAptBtn.Location = new System.Drawing.Point(12, 36);
            this.viewAptBtn.Name = "viewAptBtn";
            this.viewAptBtn.Size = new System.Drawing.Size(137, 26);
            this.viewAptBtn.TabIndex = 91;
            this.viewAptBtn.Text = "View Appointment";
            this.viewAptBtn.UseVisualStyleBackColor = false;
            this.viewAptBtn.Click += new System.EventHandler(this.viewAptBtn_Click);
            // 
            // repPage_siso_ad
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(787, 210);
            this.Controls.Add(this.viewAptBtn);
            this.Controls.Add(this.labelEmpName);
            this.Controls.Add(this.apptDetTable);
            this.Controls.Add(this.labelPatientName);
            this.Controls.Add(this.labelSignInDate);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_siso_ad";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Appointment Details (Sign-in/Sign-out)";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSignInDate;
        private System.Windows.Forms.Label labelPatientName;
        private normeto.libs.NORMETOListView apptDetTable;
        private System.Windows.Forms.Label labelEmpName;
        private System.Windows.Forms.Button viewAptBtn;

        /// <summary>
        /// This handler and viewAptBtn_Click take the same steps. With the WPF scheduler, the
        /// schedule id goes into the static LoadSchedid and loadMainEH is raised for a Schedule
        /// view of the patient's account and date. Otherwise a schedPage_ma is built for the
        /// schedule.
        /// </summary>
        private void apptDetTable_DoubleClick(object sender, EventArgs e)
        {
            if (NORMETOAdmin.Admin.UseWpfScheduler)
            {
                IxraRio.Scheduler.LoadSchedid = sched.schedid;
                admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.Schedule, sched.acctid, 0, sched.date));
            }
            else
            {
                new schedPage_ma(admin, sched);
            }
        }

        /// <summary>
        /// Same steps as apptDetTable_DoubleClick.
        /// </summary>
        private void viewAptBtn_Click(object sender, EventArgs e)
        {
            if (NORMETOAdmin.Admin.UseWpfScheduler)
            {
                IxraRio.Scheduler.LoadSchedid = sched.schedid;
                admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.Schedule, sched.acctid, 0, sched.date));
            }
            else
            {
                new schedPage_ma(admin, sched);
            }
        }
    }
}
