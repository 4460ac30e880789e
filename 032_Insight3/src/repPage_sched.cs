using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.word;

namespace Insight3 {
    /// <summary>Report about Schedule Appointments in a specified Date Range</summary>
    public class repPage_sched : Form {
        /// <summary>
        /// Backing store for schedApptTypes; stays null until the property is first read.
        /// </summary>
        private ScheduleApptType[] _schedApptTypes;
        /// <summary>
        /// Appointment type definitions are parsed from the site schedule defaults on first access
        /// and then reused while the field stays non-null. Lookups such as getSchedType and
        /// getApptIndex read this array, so its order fixes the dashboard's per-type rows.
        /// </summary>
        private ScheduleApptType[] schedApptTypes {
            get {
                if (this._schedApptTypes == null) {
                    string baseXML = admin.readSchedPageDefs();
                    this._schedApptTypes = ScheduleApptType.getScheduleApptTypes(baseXML);
                } // if
                return this._schedApptTypes;
            } // schedApptTypes
        }

        /// <summary>
        /// Sort direction used by columnClick. Clicking the same column twice flips it. reload and
        /// workCompleted2 reset it to false.
        /// </summary>
        public bool ascend = true;
        /// <summary>
        /// Billing definitions, loaded on demand by getBill and button6_Click and then shared by
        /// both.
        /// </summary>
        public Billing[] bills;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;

        /// <summary>Array storing the Employee objects to be used</summary>
        public Employee[] empArr;
        /// <summary>
        /// Schedulable employee groups, appended to comboBoxEmp after the individual employees.
        /// </summary>
        public EmployeeGroup[] empGroupArr;
        /// <summary>
        /// End of the report range. doWork moves it forward one day when booking dates are used,
        /// and the dashboard uses eday minus sday as the step size for its back and forward
        /// buttons.
        /// </summary>
        private DateTime? eday;
        private Button FourPatCareButt;
        private CheckBox includeTemplates;

        /// <summary>Array storing the Insurance objects to be used</summary>
        public Insurance[] ins;
        private Label label1;
        private Label label39;
        private Label label56;
        /// <summary>
        /// SchedHelp rows built by bw_DoWork for the re-schedule report. The hidden index in
        /// listView4 points into this list, not into schedArr.
        /// </summary>
        public List<SchedHelp> list;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        /// <summary>
        /// Audit wrapper for the patients currently shown in listView2. It is reset whenever
        /// listView2 is cleared, and it is handed to the print-to-file and patient-care exports so
        /// that those outputs are logged against the same patients.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        private NORMETOListView listView3;
        private NORMETOListView listView4;
        /// <summary>
        /// Audit wrapper for the patients shown in listView4, rebuilt on each drill-down from
        /// listView3.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView4;

        /// <summary>Location id</summary>
        public int locid;
        /// <summary>
        /// Data-access object supplied by the caller; every lookup, update and printer setting in
        /// this form goes through it.
        /// </summary>
        private NORMETOAdmin admin;
        private ProgressBar progressBar1;

        /// <summary>reschedule report type</summary>
        public runtype rtype;

        /// <summary>Array storing the Schedule objects to be used</summary>
        public Schedule[] schedArr;
        /// <summary>
        /// Start of the report range as passed to the constructor. It is never shifted, unlike
        /// eday.
        /// </summary>
        private DateTime? sday;
        private Button SendMSWordButt;
        private ColumnHeader columnHeader17;
        private CheckBox chkDisplayEmail;
        private ColumnHeader columnHeader18;
        private ComboBox comboBoxEmp;
        private Label label2;
        private Button button9;
        private Button button10;
        private CheckBox checkReminder;
        private ColumnHeader columnHeader19;
        private Button printLabelsButt;
        private ColumnHeader columnLocation;
        private CheckBox checkBox4;
        private NORMETOListView lvDashBoard;
        private Panel panel1;
        private Button btnBackDash;
        private Button btnForwardDash;

        /// <summary>Rescheduling report types</summary>
        public enum runtype { resched, noMedRec }

        /// <summary>
        /// Toggles the booking-by-employee view (lvBooking), which is handled by
        /// checkBox5_CheckedChanged.
        /// </summary>
        private CheckBox chkEmpBook;
        private ListView lvBooking;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader28;
        private ColumnHeader columnHeader29;
        /// <summary>
        /// Per-patient drill-down of one booking row. Each item's Tag holds its Schedule.
        /// </summary>
        private NORMETOListView lvBook2;
        private ColumnHeader columnHeader30;
        private ColumnHeader columnHeader31;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader33;
        private ColumnHeader columnHeader34;
        private Button btnRefresh;

        /// <summary>
        /// When true, doWork asks getAllScheds to select by booking date rather than appointment
        /// date, and extends eday by a day.
        /// </summary>
        private bool useBookingDate;
        /// <summary>
        /// Appointments with no medical record, filled by bw_DoWork in noMedRec mode and shown in
        /// listView2 by workCompleted2.
        /// </summary>
        private List<Schedule> listNoMedREcs;
        /// <summary>
        /// Employee cache used only by getEmpName, kept separate from empArr, which doWork
        /// replaces.
        /// </summary>
        private Employee[] allemps;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Location filter captured on the UI thread by runInfo for bw_DoWork. A value of 0 matches
        /// every location.
        /// </summary>
        public int ilocid = 0;
        /// <summary>
        /// Employee filter captured by runInfo for bw_DoWork. An empty list applies no employee
        /// filter.
        /// </summary>
        private List<int> iempids = new List<int>();
        /// <summary>
        /// Index of the last column clicked. A repeated click on the same column reverses the sort
        /// order. It starts at 0, so the very first click on column 0 also counts as a repeat.
        /// </summary>
        public int pop_up = 0;

        /// <summary>Rescheduling helper class</summary>
        public class SchedHelp {
            /// <summary>Array of Schedule objects to be used in the helper class</summary>
            public Schedule[] resched;

            /// <summary>Schedule for the help class</summary>
            public Schedule s;

            /// <summary>Status of the Schedule</summary>
            public statusType status;

            /// <summary>constructor for SchedHelp</summary>
            /// <param name="_s">the Schedule</param>
            /// <param name="_rs">array of Schedules to rescheudle</param>
            public SchedHelp(Schedule _s, Schedule[] _rs) {
                // Classifies one canceled or missed appointment by whether any of the fetched
                // appointments falls after it.
                s = _s;
                // Only CanceledNoNotice and Missed assign status. bw_DoWork builds SchedHelp for
                // just those two, and any other status would leave the field at its default first
                // enum value.
                Schedule.SchedStatus stat = s.getSchedStatus();
                // The loops below read resched.Length, so callers must pass a non-null array for
                // canceled or missed appointments.
                resched = _rs;
                // One later appointment is enough to mark the row as re-scheduled, so the loop
                // stops at the first hit. For example, an appointment canceled for the morning
                // with another booked the same afternoon becomes canceled_res. If the other
                // appointments are only earlier, or at the same date and time, it stays
                // canceled_none.
                if (stat.Equals(Schedule.SchedStatus.CanceledNoNotice)) {
                    status = statusType.canceled_none;
                    for (int k = 0; k < resched.Length; k++) {
                        if (resched[k].date.Value.CompareTo(s.date.Value) == 1 ||
                            (resched[k].date.Value.Equals(s.date.Value) && resched[k].time.Value.CompareTo(s.time.Value) == 1)) {
                            status = statusType.canceled_res;
                            break;
                        }
                    }
                } else if (stat.Equals(Schedule.SchedStatus.Missed)) {
                    // Same test as the canceled branch, mapping to missed_res or missed_none.
                    status = statusType.missed_none;
                    for (int k = 0; k < resched.Length; k++) {
                        if (resched[k].date.Value.CompareTo(s.date.Value) == 1 ||
                            (resched[k].date.Value.Equals(s.date.Value) && resched[k].time.Value.CompareTo(s.time.Value) == 1)) {
                            status = statusType.missed_res;
                            break;
                        }
                    }
                }
            } //SchedHelp

            /// <summary>Create a string to represent all rescheduled appointments to be displayed on the screen</summary>
            public virtual string getReschText() {
                // Returns NONE for a missing or empty list and for the two no-reschedule statuses.
                // Otherwise it lists, in array order, each appointment that falls after s, using
                // the same later-than test as the constructor.
                if (resched == null || resched.Length == 0 || status.Equals(statusType.canceled_none) || status.Equals(statusType.missed_none)) return (TEXT_NONE);
                StringBuilder sb = new StringBuilder();
                int count = 0;
                for (int p = 0; p < resched.Length; p++) {
                    if (resched[p].date.Value.CompareTo(s.date.Value) == 1
                        || (resched[p].date.Value.Equals(s.date.Value) && resched[p].time.Value.CompareTo(s.time.Value) == 1)) {
                        // The comma goes before every entry except the first, giving text like
                        // "date time,date time" with no space after the comma.
                        if (count > 0) {
                            sb.Append(',');
                        }
                        sb.Append(NORMETOAdmin.displayDate(resched[p].date)).Append(" ").Append(NORMETOAdmin.displayTime(resched[p].time));
                        count++;
                    } //if
                } //for p<resched
                return (sb.ToString());
            } //getReschText
        } //SchedHelp

        /// <summary>types of status for a schedule</summary>
        public enum statusType { canceled_res, canceled_none, missed_res, missed_none }

        /// <summary>
        /// Extra counters appended after the SchedStatus slots in reload's vals array. Total is 0,
        /// so its slot is vals[end] itself.
        /// </summary>
        private enum ExtraColumns { Total, YearOut, EasyApptNew, EasyApptChanges }

        /// <summary>
        /// Positions in OrderItemsVW's values array. NoShow is position 7, which OrderItemsVW
        /// increments by number rather than by name.
        /// </summary>
        private enum VWFields { EG, CL, Other, NewPat, Online, SameDay, WalkIn, NoShow, PreAppt, YearOut }

        /// <summary>
        /// Text shown in the reschedule column when no later appointment exists.
        /// </summary>
        private const string TEXT_NONE = "NONE";

        /// <summary>
        /// Header names written by button6_Click after "Appid". Checked one by one, none contains a
        /// comma or is null, so each is written bare.
        /// </summary>
        public static string[] pat_apptFields = new string[] { "CourtesyTitle", "FirstName", "MiddleName", "LastName", "Suffix", "Address1", "Address2", "City", "State", "PostalCode", "Sex", "HomePhone", "BusinessPhone", "Nickname", "SSN", "Birthday", "Balance", "EmailAddress", "NewsLetter", "Employer", "Misc", "Misc2", "PrimaryDr", "Age", "Alert", "InsNotes", "Ins1", "Ins1Id", "Ins1Pg", "Ins1Copay", "Ins1Prim", "Ins2", "Ins2Id", "Ins2Pg", "Ins2Copay", "Ins2Prim", "Ins3", "Ins3Id", "Ins3Pg", "Ins3Copay", "Ins3Prim", "ApptTime", "ApptDate", "ApptDur", "ApptType", "ApptCPT", "ApptNotes", "ApptAlerts", "ApptDr", "ApptStatus", "AcctID", "SignedIn", "SignedOut" };

        /// <summary>constructor for repPage_sched, starts the report</summary>
        public repPage_sched(NORMETOAdmin _admin, DateTime? sday, DateTime? eday, bool _useBookingDate) {
            // The arguments are stored before InitializeComponent so that later steps, and the
            // background load started by run, can read them.
            this.admin = _admin;
            this.sday = sday;
            this.eday = eday;
            this.useBookingDate = _useBookingDate;
            // All controls must exist before the pickers and labels below are touched.
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            // The location picker appears only for multi-location sites. Its redraw handler is
            // attached only after setLocs has filled the list.
            if (admin.multiLocation) {
                this.cmbLocation.Visible = true;
                this.label56.Visible = true;
                admin.setLocs(cmbLocation, true, false);
                cmbLocation.SelectedIndexChanged += new EventHandler(this.redraw);
            }

            // Initial employee list, used for the picker and passed to schedPage_ma. doWork later
            // replaces it with another getAllEmps result.
            empArr = admin.getAllEmps(false);
            empGroupArr = EmployeeGroup.getAllGroupsButOnlyThoseWhoCanBeScheduled().ToArray();
            // The full list is offered unless the user's security access equals 1, they lack the
            // view-any-employee report right, and they schedule appointments themselves. In that
            // case only the current employee is listed, so every view is limited to that employee.
            if (admin.getSecurityAccess() != 1 || admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.schedAppts) {
                // "All Employees" is a plain string, so getEmployeeID returns an empty array for
                // it and no employee filter applies.
                comboBoxEmp.Items.Add("All Employees");
                // Only active employees who schedule appointments are offered; groups follow them
                // in the list.
                foreach (Employee lv1 in empArr)
                    if (lv1.schedAppts && lv1.active)
                        comboBoxEmp.Items.Add(lv1);

                comboBoxEmp.Items.AddRange(empGroupArr);
            }
            else {
                comboBoxEmp.Items.Add(admin.currentEmp);
            }

            // The selection is set before the handler is attached, so the initial choice does not
            // call redraw before any schedules are loaded.
            comboBoxEmp.SelectedIndex = 0;
            comboBoxEmp.SelectedIndexChanged += new EventHandler(this.redraw);
            // The label shows the dates as passed, before doWork may extend eday.
            this.label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);

            // listView1 gets its sort handler here. listView2's handler is wired in
            // InitializeComponent.
            this.listView1.ColumnClick +=new ColumnClickEventHandler(this.columnClick);
            // listView1 has two visible columns. The third value that reload writes per row has no
            // header, so it is not shown, and listView1_DoubleClick reads it as the category
            // number.
            addColumnHeader("Type", 550, true);
            addColumnHeader("Quantity", 200, false);

            // read renamed flag headers from the site schedule defaults
            string xml = admin.readSchedPageDefs();
            // Keys "l" and "m" hold renamed labels for the two flag boxes. A null or empty value
            // keeps the default text. These texts are also written as CSV headers and passed to
            // LinkedFields as flag names.
            string header = CNIcomponent.getStrFromXML(xml, "l");
            if (header != null && !header.Equals(string.Empty)) {
                this.checkBox2.Text = header;
            }

            header = CNIcomponent.getStrFromXML(xml, "m");
            if (header != null && !header.Equals(string.Empty)) {
                this.checkBox3.Text = header;
            }

            // Show comes first so the window appears while the schedules load in the background.
            // run returns at once, and workCompleted fills the summary through reload.
            this.Show();
            run();
        } //repPage_sched

        /// <summary>adds a column header to the report</summary>
        /// <param name="text">the column value</param>
        /// <param name="size">the column size</param>
        /// <param name="alignL">The alignment</param>
        private void addColumnHeader(string text, int size, bool alignL) {
            // Left alignment is the default; passing false right-aligns the column, as used for
            // the Quantity count.
            HorizontalAlignment h = HorizontalAlignment.Left;
            if (!alignL) {
                h = HorizontalAlignment.Right;
            }
            this.listView1.Columns.Add(text, size, h);
        } //addColumnHeader

        /// <summary>add a Schedule object to list view 2 of the report</summary>
        private void addLV2(Schedule s, int indexInSchedArray) {
            // Eleven values fill listView2's ten columns in order: Date, Time, Patient, Doctor,
            // Type, Status, Next Appt., Email, Notes and Location. The eleventh value has no
            // header and carries the schedArr index.
            string[] values = new string[11];
            values[0] = NORMETOAdmin.displayDate(s.date);
            values[1] = NORMETOAdmin.displayTime(s.time);
            // One wrapper variable is passed by ref to both the patient-name and next-exam
            // lookups.
            AuditLog_RecordAction.AddWrapper alptTest = null;
            values[2] = admin.getPatientName(s.acctid, ref alptTest); //patient name here
            values[3] = getEmpName(s.empid); //dr name here
            values[4] = Schedule.getSchedType(schedApptTypes, s.Typec); //type
            values[5] = getSchedStatus(s);
            values[6] = NORMETOAdmin.displayDate(admin.getNextExam(s.acctid, ref alptTest));
            // Stays empty unless chkDisplayEmail is checked; see getPatientEmail.
            values[7] = getPatientEmail(s.acctid, out alptTest);
            values[8] = s.notes; //notes
            values[9] = admin.getLocationName(s.locid); //location
            // Exports, label printing and double-click parse this sub-item back to find the
            // Schedule, so it must stay at position 10.
            values[10] = indexInSchedArray.ToString(); // store this in the hidden index column
            this.listView2.Items.Add(new ListViewItem(values));
        } //addLV2

        /// <summary>add a SchdHelp object (containing a schedule) to list view 4 of the report</summary>
        private void addLV4(SchedHelp s, int indexInSchedArray) {
            // Nine values fill listView4's eight columns, with the ninth carrying the hidden
            // index.
            string[] values = new string[9];
            values[0] = NORMETOAdmin.displayDate(s.s.date);
            values[1] = NORMETOAdmin.displayTime(s.s.time);
            AuditLog_RecordAction.AddWrapper alptTest = null;
            values[2] = admin.getPatientName(s.s.acctid, ref alptTest); //patient name here
            values[3] = getEmpName(s.s.empid); //dr name here
            values[4] = Schedule.getSchedType(schedApptTypes, s.s.Typec); //type
            values[5] = getSchedStatus(s.s);
            values[6] = getPatientEmail(s.s.acctid, out alptTest);
            values[7] = s.getReschText(); //reschedule information
            // The caller passes its position in this.list, which listView4_DoubleClick_1 uses to
            // index list.
            values[8] = indexInSchedArray.ToString(); // store this in the hidden index column
            this.listView4.Items.Add(new ListViewItem(values));
        } //addLV4

        /// <summary>
        /// Returns an empty string without a lookup when the email box is unchecked or acctid is
        /// below 2, which covers the non-patient (0) and template (1) ids. In that case the audit
        /// wrapper is null.
        /// </summary>
        private string getPatientEmail(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            if(!chkDisplayEmail.Checked || acctid < 2) return string.Empty;
            Patient p = admin.getPatient(acctid, out alAddWrap);
            if (p != null) return p.getValue(Patient.pfields.EmailAddress);
            return string.Empty;
        }

        /// <summary>Print button clicked</summary>
        private void button1_Click(object sender, EventArgs e) {
            // Chooses what to print from whichever view is visible and sends it either to preview
            // or straight to the printer.
            try {
                // Scrolls the form back to its origin before its controls are captured for
                // printing.
                this.AutoScrollPosition = new Point(0, 0);
                Callaren.CNIPrinter prnt;
                PrintDocument pd = new PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                // Remembers the reminder box's visibility so it can be restored after a full-form
                // print hides it.
                bool rem = this.checkReminder.Checked;
                // The summary and re-schedule lists print with the title, date, location and
                // employee controls at 0.9 scale. The dashboard prints alone. Any other state
                // prints the whole form at 0.7 scale.
                if (this.listView1.Visible) {
                    prnt = new Callaren.CNIPrinter(null, 0.9f);
                    prnt.ct.Add(this.listView1);
                    prnt.ct.Add(this.label1);
                    prnt.ct.Add(this.label39);
                    if (this.cmbLocation.Visible) {
                        prnt.ct.Add(this.cmbLocation);
                        prnt.ct.Add(this.label56);
                    }
                    prnt.ct.Add(this.comboBoxEmp);
                    prnt.ct.Add(this.label2);
                } else if (this.listView3.Visible) {
                    prnt = new Callaren.CNIPrinter(null, 0.9f);
                    prnt.ct.Add(this.listView3);
                    prnt.ct.Add(this.label1);
                    prnt.ct.Add(this.label39);
                    if (this.cmbLocation.Visible) {
                        prnt.ct.Add(this.cmbLocation);
                        prnt.ct.Add(this.label56);
                    }
                    prnt.ct.Add(this.comboBoxEmp);
                    prnt.ct.Add(this.label2);
                } else if(this.lvDashBoard.Visible) {
                    prnt = new Callaren.CNIPrinter(null, 0.9f);
                    prnt.ct.Add(this.lvDashBoard);
                } else {
					// The reminder checkbox is hidden so it does not appear on the full-form
					// printout.
					this.checkReminder.Visible = false;
                    prnt = new Callaren.CNIPrinter(this, 0.7f);
                } // if
                // The page handler draws the controls that were collected in prnt.ct, or the whole
                // form when one was passed to the constructor.
                pd.PrintPage += new PrintPageEventHandler(prnt.print_PrintPage);
                ppd.Document = pd;
				ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
                // The preview window takes the form's own size.
                ppd.SetBounds(20, 20, Width, Height);
                // Without saved printer settings nothing is printed or previewed. With them,
                // getPrintPreview chooses between the preview dialog and direct printing.
                PrinterSettings printerSettings = admin.getPrinterSettings();
				if (printerSettings != null) {
					pd.PrinterSettings = printerSettings;
					pd.DefaultPageSettings = printerSettings.DefaultPageSettings;
					if (admin.getPrintPreview()) {
						ppd.ShowDialog();
					} else {
						pd.Print();
					}
				}
				this.checkReminder.Visible = rem;
			} catch (InvalidPrinterException) {
				Utilities.showInvalidPrinterMessageBox();
			} catch (Exception) {
            }
        } //button1_Click

        /// <summary>Print to file button clicked</summary>
        private void button2_Click(object sender, EventArgs e) {
            // Writes the visible list to a file under the name "sched", or "dash" for the
            // dashboard. The final branch writes listView2 through Utilities2 with its audit
            // wrapper.
            if (this.listView1.Visible)
                Utilities.printToFile(this.listView1, "sched");
            else if (this.listView3.Visible)
                Utilities.printToFile(this.listView3, "sched");
            else if (this.lvDashBoard.Visible)
                Utilities.printToFile(this.lvDashBoard, "dash");
            else
                Utilities2.printToFile(this.listView2, "sched", null, alAddWrapListView2);
        } //button2_Click

        /// <summary>back button clicked</summary>
        private void button3_Click(object sender, EventArgs e) {
            // Returns from any drill-down view: it resets the title, re-enables printing and hides
            // the detail buttons and lists.
            this.label1.Text = "Schedule Report";
            this.button1.Enabled = true;
            this.button2.Enabled = true;
            this.button3.Visible = false;
            this.FourPatCareButt.Visible = false;
            this.SendMSWordButt.Visible = false;
            this.button9.Visible = false;
            this.button5.Visible = false;
            this.printLabelsButt.Visible = false;
            this.checkReminder.Visible = false;
            this.listView2.Visible = false;
            this.listView3.Visible = false;
            this.listView4.Visible = false;
            // If the dashboard box was checked, clearing it raises checkBox4_CheckedChanged. That
            // handler takes its unchecked branch and calls back into this method once.
            checkBox4.Checked = false;
            lvDashBoard.Visible = false;
            btnBackDash.Visible = false;
            btnForwardDash.Visible = false;

            // Leaving lvBook2 while the booking box is on returns to the lvBooking summary.
            // Otherwise the status summary and its flag boxes come back.
            if(lvBook2.Visible && chkEmpBook.Checked) {
                lvBooking.Visible = true;
            } else {
                lvBooking.Visible = false;
                this.listView1.Visible = true;
                checkBox1.Visible = true;
                checkBox2.Visible = true;
                checkBox3.Visible = true;
            }
            // lvBook2 is hidden in both cases.
            lvBook2.Visible = false;
            
        } //button3_Click

        /// <summary>reschedule by person clicked</summary>
        private void button4_Click_1(object sender, EventArgs e) {
            // Starts the canceled/missed re-schedule analysis in the background.
            runInfo(runtype.resched);
        }

        /// <summary>Export to Patient Appntment Export File Clicked</summary>
        private void button5_Click(object sender, EventArgs e) {
            // Writes one CSV row per patient appointment in listView2, in display order, with a
            // fixed 26-column header.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.FileName = "WebSystem2.csv";
            if (sfd.ShowDialog().Equals(DialogResult.OK)) {
                try {
                    List<AuditLog_RecordAction.AddWrapper> alsPat = null;
                    List<AuditLog_RecordAction.AddWrapper> alsSchd = null;
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < this.listView2.Items.Count; i++) {
                        // The hidden sub-item gives the row's position in schedArr.
                        int j = int.Parse(this.listView2.Items[i].SubItems[10].Text);
						// Rows whose index is out of range, and accounts below 10 such as
						// templates and non-patients, are left out.
						if (j >= this.schedArr.Length || this.schedArr[j].acctid < 10) { continue; }
                        Schedule s = this.schedArr[j];
                        bool add = false;
                        if (i == 0) {//headers
                            sb.Append("Schedid,Acctid,Date,Time,Billing Codes,Type,Status,Duration,Full Exam,Employee,Email,First,Last,Middle,Birthday,Sex,Address1,Address2,City,State,Zip,HomePH,WorkPH,CellPh,PrefCont,Version");
                            sb.AppendLine();
                        } // if (i==0)
                        if (s.acctid != 0) {
                            AuditLog_RecordAction.AddWrapper alptTemp = null;
                            // The patient lookup's audit wrapper is collected whether or not a row
                            // is written. A row and its schedule-export audit entry are added only
                            // when the patient is found.
                            Patient pat = admin.getPatient(s.acctid, out alptTemp);
                            ValneVo.Add(ref alsPat, alptTemp);
                            if (pat != null) {
                                add = true;
                                // The 26 values follow the header's order position by position.
                                // writeLine quotes any value that contains a comma.
                                writeLine(sb, new string[] {
                                    s.schedid.ToString(),
                                    s.acctid.ToString(),
                                    NORMETOAdmin.displayDate(s.date),
                                    NORMETOAdmin.displayTime(s.time),
                                    Schedule.getBillingCodesStr(s),
                                    this.getSchedGRPType(s),
                                    s.getSchedStatusStr(),
                                    s.duration.ToString(),
                                    getFullExam(s),
                                    this.getEmpName(s.empid),
                                    pat.getValue("AA"),
                                    pat.patient_first_name,
                                    pat.patient_last_name,
                                    pat.patient_middle_name,
                                    NORMETOAdmin.displayDate(pat.birthday),
                                    "" + pat.patient_sex,
                                    pat.patient_address1,
                                    pat.patient_address2,
                                    pat.patient_city,
                                    pat.patient_state,
                                    pat.patient_zip,
                                    pat.patient_home_phone,
                                    pat.patient_work_phone,
                                    pat.getCellPhone(),
                                    pat.getPrefType(),
                                    NORMETOAdmin.version
                                });
                            } // if
                        } // if (s.acctid!=0)
                        // audit log this guy
                        if (add) {
                            // One export audit record is built per appointment written, tagged
                            // with its account and schedule ids.
                            AuditLog_RecordAction alTemp = new AuditLog_RecordAction(s.acctid, null, false, s.schedid, null, "appts", 0, null, NORMETOAdmin.DataType.ScheduleInformation,
                                NORMETOAdmin.DataViewType.Search, NORMETOAdmin.DataActionType.Export, false, null, null, null);
                            AuditLog_RecordAction.AddWrapper alaw = new AuditLog_RecordAction.AddWrapper(alTemp);
                            ValneVo.Add(ref alsSchd, alaw);
                        } // if (add)
                    } // for i
                    // Both audit lists are recorded before the file is written. Any failure in the
                    // loop or the write shows the exception text.
                    AuditLog_RecordAction.convertAndAdd(alsPat, NORMETOAdmin.DataActionType.WF_Export, "Copying Patients' Demographics to Appointment export file");
                    AuditLog_RecordAction.convertAndAdd(alsSchd, NORMETOAdmin.DataActionType.WF_Export, "Copying Patient Appointments to Appointment export file");
                    File.WriteAllText(sfd.FileName, sb.ToString());
                } catch (Exception ex) {
                    MessageBox.Show("Error Occurred:" + ex);
                } // catch
            } // if
        } //button5_Click

        /// <summary>
        /// Keeps the insurance-verification button visible exactly when the WebSystem3 export
        /// button is.
        /// </summary>
        private void button5_VisibleChanged(object sender, System.EventArgs e) {
            this.button6.Visible = this.button5.Visible;
        }

        /// <summary>Export to Insurance Verification File Clicked</summary>
        private void button6_Click(object sender, EventArgs e) {
            // Exports listView2's patient appointments for insurance verification, then offers to
            // clear the selected flags on those appointments.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.FileName = "InsVerify.csv";
            if (sfd.ShowDialog().Equals(DialogResult.OK)) {
                // The insurance list is passed to getPatApptVals along with the bills.
                Insurance[] insuarr = admin.getInsurances();
                try {
                    AuditLog_RecordAction.AddWrapper alat =   null;
                    StringBuilder sb = new StringBuilder();
                    // Bills are loaded once and reused for every row.
                    if (this.bills == null) {
                        bills = this.admin.getBills();
                    } //if
                    for (int i = 0; i < this.listView2.Items.Count; i++) {
                        try {
                            // The header is written before the first row: "Appid", the
                            // pat_apptFields names, then the two flag labels.
                            if (i == 0) { //get headers
                                sb.Append("Appid,");
                                string[] apptflds = pat_apptFields;
                                for (int j = 0; j < apptflds.Length; j++) {
                                    if (apptflds[j] == null) {
                                        sb.Append(',');
                                    } else if (apptflds[j].IndexOf(',') == -1) {
                                        sb.Append(apptflds[j]).Append(',');
                                    } else {
                                        sb.Append('"').Append(apptflds[j]).Append('"').Append(',');
                                    } //if-else
                                } //for j<apptflds.length
                                // Commas in the flag labels become underscores so that each label
                                // stays a single CSV column.
                                sb.Append(this.checkBox2.Text.Replace(',', '_')).Append(",").Append(this.checkBox3.Text.Replace(',', '_'));// flag headers; '_' replacement for ','
                                sb.AppendLine();
                            } // if i==0

                            // Row position in schedArr, from the hidden sub-item.
                            int indx = int.Parse(this.listView2.Items[i].SubItems[10].Text);
                            Schedule s = this.schedArr[indx];
                            // continue skips the AppendLine below as well, so non-patient
                            // appointments leave no blank line.
                            if (s.acctid == 0) {
                                continue;
                            }
                            AuditLog_RecordAction.AddWrapper alpt = null;
                            Patient pat = this.admin.getPatient(s.acctid, out alpt);
                            sb.Append(s.schedid).Append(',');
                            AuditLog_RecordAction.AddWrapper alptTemp = null;
                            // The overload that takes Billing[] is the one used here; it builds
                            // the values through Utilities3.
                            string[] patapptvals = this.getPatApptVals(pat, s, insuarr, schedApptTypes, this.bills, false, out alptTemp);
                            // The first non-null wrapper becomes the collector, and later rows'
                            // account ids are merged into it, so the whole export is recorded
                            // through a single convertAndAdd2 call.
                            if (alat == null && alptTemp != null) alat = alptTemp;
                            else if (alat != null && alat.auditLog != null && alptTemp != null && alptTemp.auditLog != null) ValneVo.AddValuesFromOther(ref alat.auditLog.acctidList, alptTemp.auditLog.acctidList);
                            // A null value becomes an empty field. A value containing a comma, CR
                            // or LF is wrapped in double quotes, so a note such as a, b is written
                            // as "a, b" followed by a comma. Every field, including the last one
                            // from this array, is followed by a comma.
                            for (int k = 0; k < patapptvals.Length; k++) {
                                if (patapptvals[k] == null) {
                                    sb.Append(',');
                                } else if (patapptvals[k].IndexOf(',') == -1 && patapptvals[k].IndexOf('\n') == -1 && patapptvals[k].IndexOf('\r') == -1) {
                                    sb.Append(patapptvals[k]).Append(',');
                                } else {
                                    sb.Append('"').Append(patapptvals[k]).Append('"').Append(',');
                                } //if-else
                            } //for k<patapptvals.length
                            // The two flag states close the row, with no comma after them.
                            sb.Append(NORMETOAdmin.displayYesNo(s.flag)).Append(',').Append(NORMETOAdmin.displayYesNo(s.flag2));
                        } catch (Exception ex) {
                            Logger.WriteError(ex);
                        }
                        sb.AppendLine();
                    } // for i
                    AuditLog_RecordAction.convertAndAdd2(alat, NORMETOAdmin.DataActionType.WF_Export, "Copying", "to Appointment export file");
                    File.WriteAllText(sfd.FileName, sb.ToString());

                    // Remove flags? 
                    if (DialogResult.Yes.Equals(MessageBox.Show("Remove all of these flags?", "Remove All Flags", MessageBoxButtons.YesNo))) {
                        int flagsRemoved = 0;
                        for (int i = 0; i < this.listView2.Items.Count; i++) {
                            int indx = int.Parse(this.listView2.Items[i].SubItems[10].Text);
                            // Reads the current copy of the appointment. The report's snapshot,
                            // cloned, is passed to updateSched as the previous state.
                            Schedule s = this.admin.getSched(this.schedArr[indx].schedid);
                            // Display All Flags clears both flags, Flag 1 clears flag and Flag 2
                            // clears flag2. With only the Flag 2 box checked and both flags set,
                            // only flag2 is cleared.
                            if ((this.checkBox1.Checked && (s.flag || s.flag2))
                                || (this.checkBox2.Checked && s.flag)
                                || (this.checkBox3.Checked && s.flag2)) {
                                Schedule Original = this.schedArr[indx].Clone();
                                if (s.flag && (this.checkBox2.Checked || this.checkBox1.Checked)) {
                                    s.flag = false;
                                }
                                if (s.flag2 && (this.checkBox3.Checked || this.checkBox1.Checked)) {
                                    s.flag2 = false;
                                }
                                if (this.admin.updateSched(s, Original, true, false)) {
                                    flagsRemoved += 1;
                                }
                            } // if
                        } // for
                        // The count is of appointments successfully updated, so clearing both
                        // flags on one appointment counts once.
                        MessageBox.Show("Total Flags Removed : " + flagsRemoved, "Removed Flags");
                    }
                } catch (Exception ex) {
                    MessageBox.Show("Problem saving file: " + ex);
                }
            }
        }

        /// <summary>Remove Flags, exported from Removed Flags Button</summary>
        private void button7_Click(object sender, EventArgs e) {
            // Works through every appointment in schedArr, not only the rows shown, and clears the
            // flags selected by the checkboxes.
            int flagsRemoved = 0;
            for (int i = 0; i < schedArr.Length; i++) {
                // A fresh copy is read so that the update starts from the current data.
                Schedule s = this.admin.getSched(this.schedArr[i].schedid);
				// If the appointment now belongs to another account, the user is told and the
				// appointment is left unchanged.
				if (s.acctid != this.schedArr[i].acctid) {
                    AuditLog_RecordAction.AddWrapper alTemp = null;
                    MessageBox.Show("The appointment for " + this.admin.getPatientName(this.schedArr[i].acctid, ref alTemp) + " on " + NORMETOAdmin.displayDate(this.schedArr[i].date) + " has been switch to " + this.admin.getPatientName(s.acctid, ref alTemp) + ".\r\nNo changes will be made to this appointment.");
					continue;
				}
				// Uses the same flag tests as button6_Click. Template appointments (acctid 1) are
				// included only when Include Templates is checked.
				if(((this.checkBox1.Checked && (s.flag || s.flag2)) 
                    || (this.checkBox2.Checked && s.flag)
                    || (this.checkBox3.Checked && s.flag2)) && 
					(s.acctid != 1 || this.includeTemplates.Checked)) {
                    // The fresh copy is cloned before it is changed so that updateSched receives
                    // both states.
                    Schedule Original = s.Clone();
                    if (s.flag && (this.checkBox2.Checked || this.checkBox1.Checked)) {
                        s.flag = false;
                    }
                    if (s.flag2 && (this.checkBox3.Checked || this.checkBox1.Checked)) {
                        s.flag2 = false;
                    }
                    // Only appointments that updateSched reports as saved are counted.
                    if (this.admin.updateSched(s, Original, true, false)) {
                        flagsRemoved += 1;
                    }
                }
            }
            MessageBox.Show("Total Flags Removed : " + flagsRemoved, "Removed Flags");
			// Clearing the boxes raises their CheckedChanged handlers, which rebuild the summary.
			checkBox1.Checked = false;
			checkBox2.Checked = false;
			checkBox3.Checked = false;
		}

        /// <summary>Run the program's background works</summary>
        public virtual void bw_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread and reads only fields. The location and employee filters
            // were copied into ilocid and iempids by runInfo beforehand. Results go into list or
            // listNoMedREcs, which workCompleted2 reads on the UI thread.
            BackgroundWorker worker = (BackgroundWorker)sender;
            if (this.rtype == runtype.resched) {
                // The list is recreated on every run, so repeated runs do not pile up rows.
                this.list = new List<SchedHelp>();
                if (CNIArray.NotNullOrEmpty(this.schedArr)) {
                    for (int i = 0; i < this.schedArr.Length; i++) {
                        // Reports integer percent. With 250 appointments, i = 125 reports 50, and
                        // the last iteration reports 99.
                        worker.ReportProgress(i * 100 / this.schedArr.Length);
                        // Keeps appointments at the chosen location (or any location when ilocid
                        // is 0), with acctid above 1, and for a chosen employee (or any employee
                        // when iempids is empty).
                        if ((this.ilocid == 0 || this.ilocid == this.schedArr[i].locid) && this.schedArr[i].acctid > 1 && (this.iempids.Count == 0 || this.iempids.Contains(this.schedArr[i].empid))) {
                            int stat = (int) this.schedArr[i].getSchedStatus();
                            if (stat == (int) Schedule.SchedStatus.CanceledNoNotice || stat == (int) Schedule.SchedStatus.Missed) {
                                AuditLog_RecordAction.AddWrapper alptTest = null;
                                // Fetches the patient's exams from this appointment's date on.
                                // SchedHelp then decides whether any of them counts as a
                                // re-schedule.
                                Schedule[] sarrTest = this.admin.getNextExams(this.schedArr[i].acctid, this.schedArr[i].date, ref alptTest);
                                this.list.Add(new SchedHelp(this.schedArr[i], sarrTest));
                            } // if
                        } // if
                    } // for
                } // if
            } else if (this.rtype == runtype.noMedRec) {
                // Recreated on each run, as list is in the other branch.
                this.listNoMedREcs = new List<Schedule>();
                if (CNIArray.NotNullOrEmpty(this.schedArr)) {
                    for (int i = 0; i < this.schedArr.Length; i++) {
                        worker.ReportProgress(i * 100 / this.schedArr.Length);
                        if ((this.ilocid == 0 || this.ilocid == this.schedArr[i].locid) && this.schedArr[i].acctid > 1 && (this.iempids.Count == 0 || this.iempids.Contains(this.schedArr[i].empid))) {
                            AuditLog_RecordAction.AddWrapper alptTest = null;
                            // The prescription record is tried first, then the general medical
                            // record. The appointment is listed only when neither exists for that
                            // date.
                            MedComp mc = this.admin.getMedCompRX(this.schedArr[i].acctid, schedArr[i].date, ref alptTest);
                            if (mc == null) {
                                mc = this.admin.getMedComp(this.schedArr[i].acctid, schedArr[i].date, ref alptTest);
                            }
                            if (mc == null) {
                                listNoMedREcs.Add(this.schedArr[i]);
                            }
                        } // if
                    } // for
                } // if
            } // if
        } // bw_DoWork

        /// <summary>Background worker changed progress</summary>
        public virtual void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Runs on the UI thread, so the bar can be updated directly.
            this.progressBar1.Value = e.ProgressPercentage;
        } //bw_ProgressChanged

        /// <summary>CheckBox1 checked flags</summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            // The two handlers are detached so that setting the boxes below does not trigger a
            // reload and a back navigation for each box. One reload follows at the end.
            this.checkBox2.CheckedChanged -= new EventHandler(this.checkBox2_CheckedChanged);
            this.checkBox3.CheckedChanged -= new EventHandler(this.checkBox3_CheckedChanged);
            
            this.checkBox2.Checked = this.checkBox1.Checked;
            this.checkBox3.Checked = this.checkBox1.Checked;
            // With Display All Flags checked, the two individual flag boxes are checked and
            // hidden.
            this.checkBox2.Visible = !this.checkBox1.Checked;
            this.checkBox3.Visible = !this.checkBox1.Checked;
            
            this.checkBox2.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
            this.checkBox3.CheckedChanged += new EventHandler(this.checkBox3_CheckedChanged);
            
            this.reload();
        } //checkBox1_CheckedChanged

        /// <summary>CheckBox2 checked flags </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e) {
            // If a detail view is open, the form first returns to the summary so that the view
            // matches the new flag filter.
            if (this.button3.Visible) {
                // if this happens, back out of particular list view right now
                button3_Click(null, null);
            }
            this.reload();
            // Remove All Flags is offered only while at least one flag box is checked.
            this.button7.Visible = this.checkBox1.Checked || this.checkBox2.Checked || this.checkBox3.Checked;
        } //checkBox2_CheckedChanged

        /// <summary>CheckBox3 checked flags </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e) {
            if (this.button3.Visible) {
                // if this happens, back out of particular list view right now
                button3_Click(null, null);
            }

            this.reload();
            this.button7.Visible = this.checkBox1.Checked || this.checkBox2.Checked || this.checkBox3.Checked;
        } //checkBox3_CheckedChanged

        /// <summary>click on a list view columns, sorts the list</summary>
        private void columnClick(object sender, ColumnClickEventArgs e) {
            // A second click on the same column reverses the order, while a click on a new column
            // keeps the current direction.
            if (pop_up == e.Column) {
                this.ascend = !this.ascend;
            }
            pop_up = e.Column;
            // Sorts listView1 when it is showing, otherwise listView2, which is the only other
            // list wired to this handler.
            if (listView1.Visible) {
                this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
            }
            else {
                this.listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, this.ascend);
            }
        } //columnClick

        /// <summary>Clean up resources being used.</summary>
        protected override void Dispose(bool disposing) {
            // Releases the component container when one was created, then lets the base form
            // dispose its controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //Dispose

        /// <summary>Thread work horse, parallel to user interface</summary>
        public virtual void doWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread started by run and loads the employees and schedules the
            // summary needs. workCompleted then calls reload.
            AuditLog_RecordAction.AddWrapper alptTest = null;
            this.empArr = admin.getAllEmps(true, null, true, null);
            // Moves the end forward to the next midnight so that bookings made any time on the
            // last day fall before an exclusive end. The field itself changes, so later dashboard
            // math and medical-record lookups see the extended eday.
            if (useBookingDate && eday.HasValue)
                eday = eday.Value.AddDays(1); // setting to midnight on the next day, but excluding that date
            this.schedArr = admin.getAllScheds(sday, eday, 0, 0, useBookingDate, ref alptTest);
        }

        /// <summary>Four Patient Care export button clicked</summary>
        private void FourPatCareButt_Click(object sender, EventArgs e) {
            // Writes a headerless comma-separated line per patient appointment in listView2, in
            // display order.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.FileName = "PatientAppts.txt";
            if (sfd.ShowDialog().Equals(DialogResult.OK)) {
                try {
                    AuditLog_RecordAction.AddWrapper alptExt = null;
                    StringBuilder sb = new StringBuilder();
                    // no header line in this file
                    for (int i = 0; i < this.listView2.Items.Count; i++) {
                        try {
                            int indx = int.Parse(this.listView2.Items[i].SubItems[10].Text);
                            // Rows with acctid 0 are skipped, and so are rows whose patient lookup
                            // returns null.
                            if (this.schedArr[indx].acctid > 0) {
                                // get patient
                                Patient pat = this.admin.getPatient(this.schedArr[indx].acctid, out alptExt);
                                // make sure patient is not null
                                if (pat != null) {
                                    // Each line holds first name, last name, schedule id,
                                    // preferred contact, employee, date, time, duration, sex and
                                    // birthday (left blank when unknown). Values are written
                                    // as-is, without the quoting that writeLine applies.
                                    sb.Append(pat.patient_first_name).Append(',').Append(pat.patient_last_name).Append(',').Append(this.schedArr[indx].schedid).Append(',').
                                        Append(pat.getPrefInfo(false, true)).Append(',').
                                        Append(this.getEmpName(this.schedArr[indx].empid)).Append(',').
                                        Append(NORMETOAdmin.displayDate(this.schedArr[indx].date)).Append(',').
                                        Append(NORMETOAdmin.displayTime(this.schedArr[indx].time)).Append(',').Append(this.schedArr[indx].duration).Append(',');
                                    sb.Append(pat.patient_sex).Append(',');
                                    if (pat.birthday.HasValue) {
                                        sb.Append(NORMETOAdmin.displayDate(pat.birthday));
                                    }
                                    sb.AppendLine();
                                }
                            }
                        } catch (Exception ex) {
                            // A failing appointment is reported and skipped, and the loop goes on
                            // with the next one.
                            MessageBox.Show("Error: Problem with exporting an appointment.\r\n " + ex, "Problem with an Appointment");
                        }

                    } // for
                    // The export is audited with listView2's wrapper, and any outer failure is
                    // ignored.
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2, NORMETOAdmin.DataActionType.WF_Export, "Copying", "to file");
                    File.WriteAllText(sfd.FileName, sb.ToString());
                } catch (Exception) {
                }
            } // if
        }

        /// <summary>Get a bill's information by its bill ID </summary>
        ///<param name="billid">The ID for the bill to collect</param> 
        private Billing getBill(string billid) {
            // Loads all bills on first use and returns the first one whose id matches, or null
            // when none does.
            if (this.bills == null) {
                bills = this.admin.getBills();
            }
            for (int i = 0; i < this.bills.Length; i++) {
                if (string.Equals(bills[i].billid, billid)) {
                    return (bills[i]);
                }
            }
            return (null);
        }

        /// <summary>
        /// Returns "Online" for -500, the value getBookingAgent gives online bookings. Otherwise it
        /// searches a cached full employee list and falls back to text such as "Not Found (42)".
        /// </summary>
        public virtual string getEmpName(int empid) {
            if (empid == -500)
                return "Online";
            if (allemps == null)
                allemps = admin.getAllEmps();
            for (int i = 0; i < allemps.Length; i++)
                if (allemps[i].empid == empid)
                    return allemps[i].ToString();
            return "Not Found (" + empid + ")";
        } //getEmpName

        /// <summary>Get employee from drop down</summary>
        private Employee[] getEmp() {
            // Returns the selected employee, the employees of a selected group, or null when the
            // "All Employees" string is selected.
            if (this.comboBoxEmp.SelectedItem is Employee) {
                return (new Employee[] {(Employee) this.comboBoxEmp.SelectedItem});
            } else if (this.comboBoxEmp.SelectedItem is EmployeeGroup) {
                return (admin.getEmployees(((EmployeeGroup) this.comboBoxEmp.SelectedItem).ids.ToArray()));
            } else {
                return (null);
            }
        } //getEmp

        /// <summary>
        /// Returns the string "TRUE" if any billing code on the appointment maps to a bill marked
        /// as a full exam, and "FALSE" otherwise. Codes with no matching bill are passed over.
        /// </summary>
        private string getFullExam(Schedule s) {
            string[] codes = Schedule.getBillingCodes(s);
            for (int i = 0; i < codes.Length; i++) {
                Billing b = this.getBill(codes[i]);
                if (b != null && b.full_exam) {
                    return ("TRUE");
                }
            }
            return ("FALSE");
        }

        /// <summary>Get an insurance's information by its ID </summary>
        ///<param name="insid">The ID for the insurance to collect</param> 
        private Insurance getInsurance(int insid) {
            // An id of 0 returns null without loading the insurance list.
            if (insid == 0) {
                return (null);
            }
            if (this.ins == null) {
                ins = this.admin.getInsurances();
            }
            for (int i = 0; i < this.ins.Length; i++) {
                if (insid == ins[i].insid) {
                    return (this.ins[i]);
                }
            }
            return (null);
        } //getInsurance

        private int getLocationID() {
            // Returns 1 for single-location sites or when nothing is selected. Callers treat 0 as
            // matching every location.
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1) {
                return 1;
            } else {
                NORMETOLocation lp = (NORMETOLocation) this.cmbLocation.SelectedItem;
                return lp.locid;
            }
        }

        /// <summary>
        /// Always returns 2 + fields.Length strings so that the medical-record columns line up with
        /// their headers. With three fields and no record, that is five empty strings. With a
        /// record, the first two entries are the start time and the employee name.
        /// </summary>
        private string[] getRecVals(MedComp medC, Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            List<string> lstReturn = new List<string>();
            if (medC == null) {
                lstReturn.Add("");
                lstReturn.Add("");
                for (int i = 0; i < fields.Length; i++) lstReturn.Add(string.Empty);
                return lstReturn.ToArray();
            }

            DateTime? date = medC.startDateTime;
            lstReturn.Add(NORMETOAdmin.displayDate(date, "MM/dd/yyyy h:mm tt"));
            lstReturn.Add(getEmpName(medC.empid));
            List<Field> lstFids = null;
            // Only fields with a value are gathered for the audit record, so reading an empty
            // record logs nothing.
            for (int j = 0; j < fields.Length; j++) {
                string fieldVal = medC.getValue(fields[j].fid);
                if (String.IsNullOrEmpty(fieldVal))
                    lstReturn.Add(string.Empty);
                else {
                    lstReturn.Add(fieldVal);
                    ValneVo.Add(ref lstFids, fields[j]);
                }
            }
            if (ValneVo.NotNullOrEmpty(lstFids)) {
                List<NORMETOAdmin.DataType> dataTypes = null;
                List<NORMETOAdmin.SubDataType> subdataTypes = MedComp.getSubDataTypeListForFids(false, lstFids, null, ref dataTypes);
                // The audit wrapper is created for the record's account and then widened with the
                // data and sub-data types of the fields that were read.
                if (alAddWrap == null) {
                    AuditLog_RecordAction alTemp = new AuditLog_RecordAction(0, new List<int>(new int[] { medC.acctid }), false, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataActionType.Access);
                    alTemp.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.MedComp });
                    alTemp.description = "MedComp data";
                    alAddWrap = new AuditLog_RecordAction.AddWrapper(alTemp);
                }
                ValneVo.AddValuesFromOther(ref alAddWrap.auditLog.dataTypeList, dataTypes);
                ValneVo.AddValuesFromOther(ref alAddWrap.auditLog.subDataTypeList, subdataTypes);
            }
            return lstReturn.ToArray();
        }

        /// <summary>
        /// Returns the employee ids behind the picker. A single employee gives one id, a group
        /// gives its member ids, and "All Employees" gives an empty array, which callers read as no
        /// filter.
        /// </summary>
        private int[] getEmployeeID() {
            if (this.comboBoxEmp.SelectedItem is Employee) {
                return (new int[] { ((Employee) this.comboBoxEmp.SelectedItem).empid });
            } else if (this.comboBoxEmp.SelectedItem is EmployeeGroup) {
                return (((EmployeeGroup) this.comboBoxEmp.SelectedItem).ids.ToArray());
            } else {
                return (new int[0]);
            }
        } //getEmpid

        /// <summary>
        /// Builds a mail-merge row from up to six insurances and the referral and PCP provider
        /// details. Both provider lookups write to the same out wrapper, which is then passed by
        /// ref to LinkedFields.getPatApptValues.
        /// </summary>
        private string[] getPatApptVals(Patient pat, Schedule s, string[][] pro_ref_defs, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            Insurance ins1 = this.getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance ins2 = this.getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance ins3 = this.getInsurance(pat.getInsuranceNameWithPlan(2));
            Insurance ins4 = this.getInsurance(pat.getInsuranceNameWithPlan(3));
            Insurance ins5 = this.getInsurance(pat.getInsuranceNameWithPlan(4));
            Insurance ins6 = this.getInsurance(pat.getInsuranceNameWithPlan(5));

            string[] proref = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), pro_ref_defs, true, out alAddWrap);
            string[] procon = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.ProviderPCP), pro_ref_defs, false, out alAddWrap);
            return (LinkedFields.getPatApptValues(pat, s, this.schedApptTypes, this.empArr, null, ins1, ins2,
                ins3, proref, this.admin, this.checkBox2.Text, this.checkBox3.Text, ins4, ins5,
                ins6, procon, getportal, null, ref alAddWrap));
        } //getPatApptVals

        /// <summary>
        /// Builds an insurance-verification row from three insurance names (empty when absent), the
        /// doctor and PCP names, and the type text, all through Utilities3.getPatApptVals.
        /// </summary>
        private string[] getPatApptVals(Patient pat, Schedule s, Insurance[] ins, ScheduleApptType[] types, Billing[] bills, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            Insurance ins1 = this.getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance ins2 = this.getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance ins3 = this.getInsurance(pat.getInsuranceNameWithPlan(2));
            string drName = this.getEmpName(s.empid);
            string patPCP = this.getEmpName(pat.getIntValue("u"));
            string type = Schedule.getSchedType(types, s.Typec);

            return (Utilities3.getPatApptVals(pat, s, (ins1 == null ? "" : ins1.ToString()), (ins2 == null ? "" : ins2.ToString()),
                (ins3 == null ? "" : ins3.ToString()), drName, patPCP, type, bills, out alAddWrap));
        } //getPatApptVals

        /// <summary>
        /// Produces one row per listView2 entry, in display order, for accounts above 10. When
        /// medical records are requested, the row is widened with the last record up to eday.
        /// </summary>
        private string[][] getPatApptValues(Field[] fields, List<Field> fieldList, List<Field> fieldListTypeSorted, bool includeMedRec, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            int offset = 0;
            List<string[]> sArr = new List<string[]>();
            // Provider and referral field definitions are read again on every call.
            string[][] pro_ref_defs = admin.readPatientDefaults(); //we always get the latest proref field defs
            for (int i = 0; i < this.listView2.Items.Count; i++) {
                int indx = int.Parse(this.listView2.Items[i].SubItems[10].Text);
                if (this.schedArr[indx].acctid != 0) {
                    Schedule s = this.schedArr[indx];
                    //Only pull real patients, not templates, non-patients, etc.
                    //Basically only get database rows with an acctid > 10
                    if (s.acctid > 10) {
                        AuditLog_RecordAction.AddWrapper alptTest = null;
                        Patient p = admin.getPatient(s.acctid, out alptTest);
                        sArr.Add(getPatApptVals(p, s, pro_ref_defs, getportal, out alptTest));
                        // offset equals the index of the row just added, because each qualifying
                        // entry adds exactly one row.
                        if (includeMedRec) {
                            MedComp medComp = admin.getLastMedComp(p.acctid, eday, ref alptTest);
    						List<NORMETOAdmin.DataType> tempTypes = null;
    						List<NORMETOAdmin.SubDataType> tempSubTypes = MedComp.getSubDataTypeListForFids(true, fieldList, fieldListTypeSorted, ref tempTypes);
                            AuditLog_RecordAction.AddWrapper alatTest = null;
                            // Appends the medical-record values (2 + fields.Length of them) to the
                            // end of the patient row.
                            sArr[offset] = LinkedFields.stringArrayCombiner(sArr[offset], getRecVals(medComp, fields, out alatTest));
                            offset++;
    						// The data types from each record read are merged into the caller's
    						// audit wrapper.
    						AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alatTest);
                        }

                    } //if
                } // if
            } // for
            return (sArr.ToArray());
        } //getPatApptValues

        /// <summary>
        /// Maps the appointment's type code to its display text through the cached type
        /// definitions.
        /// </summary>
        private string getSchedGRPType(Schedule s) {
            return Schedule.getSchedType(schedApptTypes, s.Typec);
        } //getSchedType

        /// <summary>
        /// Checks run in a fixed precedence. Null gives Unknown, account 1 gives Template, account
        /// 0 gives Non Patient; after that signed out, signed in, the showed flag (labelled
        /// Missed), canceled, confirmed and left-message are tried in turn. For example, an
        /// appointment both canceled and confirmed shows Canceled.
        /// </summary>
        private string getSchedStatus(Schedule s) {
            if (s == null) {
                return ("Unknown");
            }
            if (s.acctid == 1) {
                return ("Template");
            }
            if (s.acctid == 0) {
                return ("Non Patient");
            }
            if (s.signedout) {
                return ("Signed Out");
            }
            if (s.signedin) {
                return ("Signed In");
            }
            if (s.showed) {
                return ("Missed");
            }
            if (s.cancelled) {
                return ("Canceled");
            }
            if (s.confirmed) {
                return ("Confirmed");
            }
            if (s.leftMessage)
                return ("Left Message");
            return ("Unconfirmed");
        } //getSchedStatus

        /// <summary>
        /// Creates and lays out every control and wires its events. The list views share nearly the
        /// same bounds, and the form switches between them by toggling Visible rather than moving
        /// them.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_sched));
            this.button1 = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.FourPatCareButt = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.SendMSWordButt = new System.Windows.Forms.Button();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.includeTemplates = new System.Windows.Forms.CheckBox();
            this.chkDisplayEmail = new System.Windows.Forms.CheckBox();
            this.comboBoxEmp = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listView2 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnLocation = new System.Windows.Forms.ColumnHeader();
            this.listView4 = new normeto.libs.NORMETOListView();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.listView3 = new normeto.libs.NORMETOListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.checkReminder = new System.Windows.Forms.CheckBox();
            this.printLabelsButt = new System.Windows.Forms.Button();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.lvDashBoard = new normeto.libs.NORMETOListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnBackDash = new System.Windows.Forms.Button();
            this.btnForwardDash = new System.Windows.Forms.Button();
            this.chkEmpBook = new System.Windows.Forms.CheckBox();
            this.lvBooking = new System.Windows.Forms.ListView();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.lvBook2 = new normeto.libs.NORMETOListView();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Navy;
            this.button1.Enabled = false;
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(878, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 22);
            this.button1.TabIndex = 74;
            this.button1.Text = "Print";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label39
            // 
            this.label39.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(257, 45);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(426, 31);
            this.label39.TabIndex = 58;
            this.label39.Text = "Date:";
            this.label39.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(244, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(451, 32);
            this.label1.TabIndex = 68;
            this.label1.Text = "Schedule Report";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(878, 32);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(92, 22);
            this.button2.TabIndex = 88;
            this.button2.Text = "Print to File";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.Navy;
            this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(783, 79);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(92, 22);
            this.button3.TabIndex = 78;
            this.button3.Text = "Back";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FourPatCareButt
            // 
            this.FourPatCareButt.BackColor = System.Drawing.Color.Navy;
            this.FourPatCareButt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FourPatCareButt.ForeColor = System.Drawing.Color.White;
            this.FourPatCareButt.Location = new System.Drawing.Point(688, 56);
            this.FourPatCareButt.Name = "FourPatCareButt";
            this.FourPatCareButt.Size = new System.Drawing.Size(92, 22);
            this.FourPatCareButt.TabIndex = 87;
            this.FourPatCareButt.Text = "Export File";
            this.FourPatCareButt.UseVisualStyleBackColor = false;
            this.FourPatCareButt.Visible = false;
            this.FourPatCareButt.Click += new System.EventHandler(this.FourPatCareButt_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.Navy;
            this.button5.Enabled = false;
            this.button5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(688, 32);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(92, 22);
            this.button5.TabIndex = 76;
            this.button5.Text = "WebSystem3";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Visible = false;
            this.button5.VisibleChanged += new System.EventHandler(this.button5_VisibleChanged);
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(6, 22);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(124, 20);
            this.checkBox1.TabIndex = 76;
            this.checkBox1.Text = "Display All Flags";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.Navy;
            this.button6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button6.ForeColor = System.Drawing.Color.White;
            this.button6.Location = new System.Drawing.Point(688, 8);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(92, 22);
            this.button6.TabIndex = 77;
            this.button6.Text = "Ins Verification";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.Navy;
            this.button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button7.ForeColor = System.Drawing.Color.White;
            this.button7.Location = new System.Drawing.Point(274, 20);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(101, 24);
            this.button7.TabIndex = 75;
            this.button7.Text = "Remove All Flags";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(126, 1);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(63, 20);
            this.checkBox2.TabIndex = 79;
            this.checkBox2.Text = "Flag 1";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(126, 22);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(63, 20);
            this.checkBox3.TabIndex = 80;
            this.checkBox3.Text = "Flag 2";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // SendMSWordButt
            // 
            this.SendMSWordButt.BackColor = System.Drawing.Color.Navy;
            this.SendMSWordButt.Enabled = false;
            this.SendMSWordButt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SendMSWordButt.ForeColor = System.Drawing.Color.White;
            this.SendMSWordButt.Location = new System.Drawing.Point(783, 8);
            this.SendMSWordButt.Name = "SendMSWordButt";
            this.SendMSWordButt.Size = new System.Drawing.Size(92, 22);
            this.SendMSWordButt.TabIndex = 81;
            this.SendMSWordButt.Text = "Send To Office";
            this.SendMSWordButt.UseVisualStyleBackColor = false;
            this.SendMSWordButt.Visible = false;
            this.SendMSWordButt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SendMSWordButt_MouseDown);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.Location = new System.Drawing.Point(72, 33);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(178, 24);
            this.cmbLocation.TabIndex = 505;
            this.cmbLocation.Visible = false;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(11, 37);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(57, 16);
            this.label56.TabIndex = 506;
            this.label56.Text = "Location";
            this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label56.Visible = false;
            // 
            // button4
            // 
            this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button4.BackColor = System.Drawing.Color.Navy;
            this.button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Location = new System.Drawing.Point(0, 635);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(318, 24);
            this.button4.TabIndex = 507;
            this.button4.Text = "Display Canceled and Missed Re-schedule Report";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(56, 197);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(807, 23);
            this.progressBar1.TabIndex = 510;
            this.progressBar1.Visible = false;
            // 
            // includeTemplates
            // 
            this.includeTemplates.AutoSize = true;
            this.includeTemplates.Location = new System.Drawing.Point(381, 22);
            this.includeTemplates.Name = "includeTemplates";
            this.includeTemplates.Size = new System.Drawing.Size(131, 20);
            this.includeTemplates.TabIndex = 512;
            this.includeTemplates.Text = "Include Templates";
            this.includeTemplates.UseVisualStyleBackColor = true;
            // 
            // chkDisplayEmail
            // 
            this.chkDisplayEmail.AutoSize = true;
            this.chkDisplayEmail.Location = new System.Drawing.Point(518, 22);
            this.chkDisplayEmail.Name = "chkDisplayEmail";
            this.chkDisplayEmail.Size = new System.Drawing.Size(107, 20);
            this.chkDisplayEmail.TabIndex = 513;
            this.chkDisplayEmail.Text = "Display Email";
            this.chkDisplayEmail.UseVisualStyleBackColor = true;
            this.chkDisplayEmail.CheckedChanged += new System.EventHandler(this.chkDisplayEmail_CheckedChanged);
            // 
            // comboBoxEmp
            // 
            this.comboBoxEmp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmp.Location = new System.Drawing.Point(72, 4);
            this.comboBoxEmp.Name = "comboBoxEmp";
            this.comboBoxEmp.Size = new System.Drawing.Size(178, 24);
            this.comboBoxEmp.TabIndex = 514;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(2, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 16);
            this.label2.TabIndex = 515;
            this.label2.Text = "Employee";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listView2
            // 
            this.listView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader19,
            this.columnHeader18,
            this.columnHeader6,
            this.columnLocation});
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.Location = new System.Drawing.Point(8, 103);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(960, 521);
            this.listView2.TabIndex = 73;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Visible = false;
            this.listView2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.columnClick);
            this.listView2.VisibleChanged += new System.EventHandler(this.listView2_VisibleChanged);
            this.listView2.DoubleClick += new System.EventHandler(this.listView2_DoubleClick);
            this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView4_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 79;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Patient";
            this.columnHeader3.Width = 165;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Doctor";
            this.columnHeader4.Width = 126;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Type";
            this.columnHeader7.Width = 106;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Status";
            this.columnHeader5.Width = 100;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Next Appt.";
            this.columnHeader19.Width = 86;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Email";
            this.columnHeader18.Width = 0;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Notes";
            this.columnHeader6.Width = 263;
            // 
            // columnLocation
            // 
            this.columnLocation.Text = "Location";
            this.columnLocation.Width = 120;
            // 
            // listView4
            // 
            this.listView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader16,
            this.columnHeader13,
            this.columnHeader17,
            this.columnHeader14});
            this.listView4.FullRowSelect = true;
            this.listView4.GridLines = true;
            this.listView4.Location = new System.Drawing.Point(8, 103);
            this.listView4.Name = "listView4";
            this.listView4.Size = new System.Drawing.Size(960, 521);
            this.listView4.TabIndex = 511;
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = System.Windows.Forms.View.Details;
            this.listView4.Visible = false;
            this.listView4.DoubleClick += new System.EventHandler(this.listView4_DoubleClick_1);
            this.listView4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView4_KeyDown);
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date";
            this.columnHeader9.Width = 102;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Time";
            this.columnHeader10.Width = 98;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Patient";
            this.columnHeader11.Width = 188;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Doctor";
            this.columnHeader12.Width = 130;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Type";
            this.columnHeader16.Width = 104;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Status";
            this.columnHeader13.Width = 156;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Email";
            this.columnHeader17.Width = 0;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Notes";
            this.columnHeader14.Width = 263;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(8, 103);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(960, 521);
            this.listView1.TabIndex = 64;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView4_KeyDown);
            // 
            // listView3
            // 
            this.listView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15,
            this.columnHeader8});
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.Location = new System.Drawing.Point(8, 104);
            this.listView3.Name = "listView3";
            this.listView3.Size = new System.Drawing.Size(960, 521);
            this.listView3.TabIndex = 509;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = System.Windows.Forms.View.Details;
            this.listView3.Visible = false;
            this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
            this.listView3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView4_KeyDown);
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Type of Appt";
            this.columnHeader15.Width = 231;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Quantity";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 143;
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.Navy;
            this.button9.Enabled = false;
            this.button9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button9.ForeColor = System.Drawing.Color.White;
            this.button9.Location = new System.Drawing.Point(783, 32);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(92, 22);
            this.button9.TabIndex = 516;
            this.button9.Text = "Send To Email";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Visible = false;
            this.button9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button9_MouseDown);
            // 
            // button10
            // 
            this.button10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button10.BackColor = System.Drawing.Color.Navy;
            this.button10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button10.ForeColor = System.Drawing.Color.White;
            this.button10.Location = new System.Drawing.Point(802, 634);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(192, 24);
            this.button10.TabIndex = 517;
            this.button10.Text = "Display Appts With No Med Rec";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // checkReminder
            // 
            this.checkReminder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkReminder.AutoSize = true;
            this.checkReminder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkReminder.Location = new System.Drawing.Point(566, 638);
            this.checkReminder.Name = "checkReminder";
            this.checkReminder.Size = new System.Drawing.Size(185, 20);
            this.checkReminder.TabIndex = 520;
            this.checkReminder.Text = "Sending Patient Reminders";
            this.checkReminder.UseVisualStyleBackColor = true;
            this.checkReminder.Visible = false;
            // 
            // printLabelsButt
            // 
            this.printLabelsButt.BackColor = System.Drawing.Color.Navy;
            this.printLabelsButt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.printLabelsButt.ForeColor = System.Drawing.Color.White;
            this.printLabelsButt.Location = new System.Drawing.Point(878, 56);
            this.printLabelsButt.Name = "printLabelsButt";
            this.printLabelsButt.Size = new System.Drawing.Size(92, 22);
            this.printLabelsButt.TabIndex = 521;
            this.printLabelsButt.Text = "Print Labels";
            this.printLabelsButt.UseVisualStyleBackColor = false;
            this.printLabelsButt.Visible = false;
            this.printLabelsButt.Click += new System.EventHandler(this.printLabelsButt_Click);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(638, 81);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(125, 20);
            this.checkBox4.TabIndex = 522;
            this.checkBox4.Text = "Show Dashboard";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // lvDashBoard
            // 
            this.lvDashBoard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDashBoard.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvDashBoard.FullRowSelect = true;
            this.lvDashBoard.GridLines = true;
            this.lvDashBoard.Location = new System.Drawing.Point(7, 102);
            this.lvDashBoard.Name = "lvDashBoard";
            this.lvDashBoard.Size = new System.Drawing.Size(960, 521);
            this.lvDashBoard.TabIndex = 523;
            this.lvDashBoard.UseCompatibleStateImageBehavior = false;
            this.lvDashBoard.View = System.Windows.Forms.View.Details;
            this.lvDashBoard.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox3);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.includeTemplates);
            this.panel1.Controls.Add(this.chkDisplayEmail);
            this.panel1.Location = new System.Drawing.Point(7, 59);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(629, 45);
            this.panel1.TabIndex = 524;
            // 
            // btnBackDash
            // 
            this.btnBackDash.BackColor = System.Drawing.Color.Navy;
            this.btnBackDash.ForeColor = System.Drawing.Color.White;
            this.btnBackDash.Location = new System.Drawing.Point(769, 78);
            this.btnBackDash.Name = "btnBackDash";
            this.btnBackDash.Size = new System.Drawing.Size(31, 23);
            this.btnBackDash.TabIndex = 525;
            this.btnBackDash.Text = "<";
            this.btnBackDash.UseVisualStyleBackColor = false;
            this.btnBackDash.Visible = false;
            this.btnBackDash.Click += new System.EventHandler(this.btnBackDash_Click);
            // 
            // btnForwardDash
            // 
            this.btnForwardDash.BackColor = System.Drawing.Color.Navy;
            this.btnForwardDash.ForeColor = System.Drawing.Color.White;
            this.btnForwardDash.Location = new System.Drawing.Point(844, 78);
            this.btnForwardDash.Name = "btnForwardDash";
            this.btnForwardDash.Size = new System.Drawing.Size(31, 23);
            this.btnForwardDash.TabIndex = 526;
            this.btnForwardDash.Text = ">";
            this.btnForwardDash.UseVisualStyleBackColor = false;
            this.btnForwardDash.Visible = false;
            this.btnForwardDash.Click += new System.EventHandler(this.btnForwardDash_Click);
            // 
            // chkEmpBook
            // 
            this.chkEmpBook.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkEmpBook.AutoSize = true;
            this.chkEmpBook.Location = new System.Drawing.Point(388, 638);
            this.chkEmpBook.Name = "chkEmpBook";
            this.chkEmpBook.Size = new System.Drawing.Size(172, 20);
            this.chkEmpBook.TabIndex = 527;
            this.chkEmpBook.Text = "Show Employee Booking";
            this.chkEmpBook.UseVisualStyleBackColor = true;
            this.chkEmpBook.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // lvBooking
            // 
            this.lvBooking.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBooking.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader20,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader26,
            this.columnHeader27,
            this.columnHeader28,
            this.columnHeader29});
            this.lvBooking.FullRowSelect = true;
            this.lvBooking.GridLines = true;
            this.lvBooking.Location = new System.Drawing.Point(6, 102);
            this.lvBooking.Name = "lvBooking";
            this.lvBooking.Size = new System.Drawing.Size(963, 523);
            this.lvBooking.TabIndex = 528;
            this.lvBooking.UseCompatibleStateImageBehavior = false;
            this.lvBooking.View = System.Windows.Forms.View.Details;
            this.lvBooking.Visible = false;
            this.lvBooking.DoubleClick += new System.EventHandler(this.lvBooking_DoubleClick);
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Emp / Referral";
            this.columnHeader20.Width = 161;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Total";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader21.Width = 88;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Show";
            this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader22.Width = 72;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Show %";
            this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader23.Width = 103;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Cancel";
            this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader24.Width = 89;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Cancel %";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader25.Width = 75;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Missed";
            this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader26.Width = 92;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "Missed %";
            this.columnHeader27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader27.Width = 85;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "Future";
            this.columnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader28.Width = 89;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "Future %";
            this.columnHeader29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader29.Width = 82;
            // 
            // lvBook2
            // 
            this.lvBook2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBook2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader30,
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader34});
            this.lvBook2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvBook2.FullRowSelect = true;
            this.lvBook2.GridLines = true;
            this.lvBook2.Location = new System.Drawing.Point(7, 102);
            this.lvBook2.Name = "lvBook2";
            this.lvBook2.Size = new System.Drawing.Size(960, 521);
            this.lvBook2.TabIndex = 529;
            this.lvBook2.UseCompatibleStateImageBehavior = false;
            this.lvBook2.View = System.Windows.Forms.View.Details;
            this.lvBook2.Visible = false;
            this.lvBook2.DoubleClick += new System.EventHandler(this.lvBook2_DoubleClick);
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "Patient";
            this.columnHeader30.Width = 157;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Kept";
            this.columnHeader31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader31.Width = 132;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "Canceled";
            this.columnHeader32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader32.Width = 116;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "No Show";
            this.columnHeader33.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader33.Width = 135;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Future";
            this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader34.Width = 119;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Navy;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.White;
            this.btnRefresh.Location = new System.Drawing.Point(783, 56);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(92, 22);
            this.btnRefresh.TabIndex = 530;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_sched
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(992, 666);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lvBook2);
            this.Controls.Add(this.chkEmpBook);
            this.Controls.Add(this.btnForwardDash);
            this.Controls.Add(this.btnBackDash);
            this.Controls.Add(this.lvDashBoard);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.printLabelsButt);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.comboBoxEmp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label56);
            this.Controls.Add(this.SendMSWordButt);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.FourPatCareButt);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listView3);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.listView4);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvBooking);
            this.Controls.Add(this.checkReminder);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "repPage_sched";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule Report";
            this.Load += new System.EventHandler(this.repPage_sched_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        } //InitializeComponent

        /// <summary>
        /// Opens the appointments of the double-clicked summary category in listView2. It reads
        /// SelectedItems[0], so a row must be selected.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e) {
            if (this.schedArr == null) {
                MessageBox.Show("No schedules to show!");
            } else {
                this.listView1.Visible = false;
                button3.Visible = true;
                this.FourPatCareButt.Visible = true;
                this.SendMSWordButt.Visible = true;
                this.button9.Visible = true;
                this.button5.Visible = true;
                this.printLabelsButt.Visible = true;
                this.checkReminder.Visible = true;
                // The hidden third sub-item holds the category number that reload wrote, which
                // picks a case below.
                int visibleItemIndex = int.Parse(this.listView1.SelectedItems[0].SubItems[2].Text);
                this.label1.Text = this.listView1.SelectedItems[0].SubItems[0].Text;
                alAddWrapListView2 = null;
                this.listView2.Items.Clear();
                // The location and employee filters are read from the controls now, matching what
                // reload used for the counts.
                int iloc = this.getLocationID();
                List<int> iempids = new List<int>(this.getEmployeeID());
                List<int> acctids = null;
                // Uses the same employee, flag, location and template filters as reload, so the
                // row count matches the summary count for most categories.
                for (int i = 0; i < this.schedArr.Length; i++) {
                    if (iempids.Count > 0 && !iempids.Contains(this.schedArr[i].empid)) {
                        continue;
                    }
                    // if (flag1, or flag1+flag2), and already flagged by flag1, or already flagged by flag2 (includes both)
                    // or if not flags are selected..
                    if (((checkBox1.Checked && (this.schedArr[i].flag || this.schedArr[i].flag2))
                        || (checkBox2.Checked && this.schedArr[i].flag)
                        || (checkBox3.Checked && this.schedArr[i].flag2)
                        || (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked))
                        && ((iloc == 0 || iloc == this.schedArr[i].locid) && (this.schedArr[i].acctid != 1 || this.includeTemplates.Checked))) {
                        switch (visibleItemIndex) {
                            // Non-Patient
                            case (0):
                                if (this.schedArr[i].getSchedStatus() == Schedule.SchedStatus.ConfirmedNonPatient) {
                                    this.addLV2(this.schedArr[i], i);
                                    // Accounts above 0 are collected for the view audit record
                                    // built after the loop.
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            // Patients - Confirmed
                            case (1):
                                int stat = (int) this.schedArr[i].getSchedStatus();
                                if ((stat == (int) Schedule.SchedStatus.NewPatientByCL) || (stat == (int) Schedule.SchedStatus.ConfirmedPatientByCL) || (stat == (int) Schedule.SchedStatus.ExamByCL)) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            // Patients - Unconfirmed
                            case (2):
                                int stat2 = (int) this.schedArr[i].getSchedStatus();
                                if ((stat2 == (int) Schedule.SchedStatus.FollowUpCL) || (stat2 == (int) Schedule.SchedStatus.FitByCL)) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            // Patients - Missed
                            case (3):
                                if (this.schedArr[i].getSchedStatus() == Schedule.SchedStatus.Missed) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            // Patients - Canceled
                            case (4):
                                if (this.schedArr[i].getSchedStatus() == Schedule.SchedStatus.CanceledNoNotice) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            //ALL Appointments
                            case (5):
                                this.addLV2(this.schedArr[i], i);
                                if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                break;
                            //Year Out Appointments
                            case (6):
                                if (this.schedArr[i].yearOut) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            //Online Appointments
                            case (7):
                                if (this.schedArr[i].isOnlineAppt()) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                            //EasyAppt Updates
                            case (8):
                                // The summary adds the number of online updates per appointment,
                                // while this list shows each updated appointment once. One
                                // appointment with 3 updates counts 3 there but gives one row
                                // here.
                                if (CNIcomponent.getIntFromXML(this.schedArr[i].easyappt_xml, "ea_updates") > 0) {
                                    this.addLV2(this.schedArr[i], i);
                                    if (this.schedArr[i].acctid > 0) ValneVo.Add(ref acctids, this.schedArr[i].acctid);
                                }
                                break;
                        }
                    } // if
                } // for
                // One view audit record covers every patient account now listed.
                this.listView2.Visible = true;
                if (ValneVo.NotNullOrEmpty(acctids)) {
                    AuditLog_RecordAction alTemp = new AuditLog_RecordAction(0, acctids, false, NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataActionType.Access);
                    alTemp.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataType.ScheduleInformation });
                    alTemp.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.AppointmentSummary });
                    alTemp.description = "Patient Demographics and Appointment details";
                    this.alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alTemp);
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            } // if
        } //listView1_DoubleClick

        /// <summary>
        /// Opens the selected appointment, found through its hidden index. With the WPF scheduler
        /// it loads the scheduler at that row's date; otherwise it opens a freshly read copy in
        /// schedPage_ma.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e) {
            if (listView2.SelectedItems.Count > 0) {

                int indx = int.Parse(this.listView2.SelectedItems[0].SubItems[10].Text);
                if (NORMETOAdmin.UseWpfScheduler) {
                    IxraRio.Scheduler.LoadSchedid = this.schedArr[indx].schedid;
                    this.admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.scheduler, Utilities.current_acctid, 0, NORMETOAdmin.readDate(this.listView2.SelectedItems[0].SubItems[0].Text)));
                } else {
                    Schedule s = this.admin.getSched(this.schedArr[indx].schedid);
                    new schedPage_ma(this.admin, s, this.empArr, null);
                }
            }
        } //listView2_DoubleClick

        /// <summary>
        /// Remove All Flags is hidden while the detail list shows. When the list hides and the
        /// summary flag boxes are visible, the button is shown again.
        /// </summary>
        private void listView2_VisibleChanged(object sender, System.EventArgs e) {
            if (this.listView2.Visible) {
                this.button7.Visible = false;
            } else if (this.checkBox1.Visible) {
                this.button7.Visible = true;
            }
        }

        /// <summary>
        /// Lists in listView4 the SchedHelp rows whose status number equals the hidden third
        /// sub-item of the clicked listView3 row.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e) {
            int visibleItemIndex = int.Parse(this.listView3.SelectedItems[0].SubItems[2].Text);
            this.label1.Text = this.listView3.SelectedItems[0].SubItems[0].Text;
            this.listView3.Visible = false;
            alAddWrapListView4 = null;
            this.listView4.Items.Clear();
            List<int> acctids = null;
            for (int i = 0; i < this.list.Count; i++) {
                SchedHelp temp = this.list[i];
                if ((int) temp.status == visibleItemIndex) {
                    // The index passed is the position in list, which listView4_DoubleClick_1
                    // relies on.
                    this.addLV4(temp, i);
                    if (temp.s != null && temp.s.acctid > 0) ValneVo.Add(ref acctids, temp.s.acctid);
                }
            }
            this.listView4.Visible = true;
            if (ValneVo.NotNullOrEmpty(acctids)) {
                AuditLog_RecordAction alTemp = new AuditLog_RecordAction(0, acctids, false, NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataActionType.Access);
                alTemp.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataType.ScheduleInformation });
                alTemp.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.AppointmentSummary });
                alTemp.description = "Patient Demographics and Appointment details";
                this.alAddWrapListView4 = new AuditLog_RecordAction.AddWrapper(alTemp);
                AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView4, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        } //listView3_DoubleClick

        /// <summary>
        /// The hidden ninth sub-item indexes this.list. The appointment is read again before it is
        /// opened.
        /// </summary>
        private void listView4_DoubleClick_1(object sender, EventArgs e) {
            if (this.listView4.SelectedItems.Count > 0) {
                int visibleItemIndex = int.Parse(this.listView4.SelectedItems[0].SubItems[8].Text);
                Schedule s = this.admin.getSched(this.list[visibleItemIndex].s.schedid);
                new schedPage_ma(this.admin, s, this.empArr, null);
            } // if
        } //listView4_DoubleClick_1

        /// <summary>
        /// Shared Delete-key handler. It removes only the selected rows from the view and never
        /// touches the data. Exports, labels and notes read listView2.Items, so deleted rows are
        /// left out of them.
        /// </summary>
        private void listView4_KeyDown(object sender, KeyEventArgs e) {
            ListView tempLV = (ListView) sender;
            if (e.KeyData.Equals(Keys.Delete)) {
                while (tempLV.SelectedItems.Count > 0) {
                    tempLV.Items.Remove(tempLV.SelectedItems[0]);
                }
            }
        }

        private void ListView4_SelectedIndexChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Rebuilds the dashboard first when it is showing, then the status summary.
        /// </summary>
        private void redraw(object sender, EventArgs e) {
            if (this.lvDashBoard.Visible)
                checkBox4_CheckedChanged(null, null);
            this.reload();
        } //redraw

        /// <summary>reload the schedule report</summary>
        private void reload() {
            // switch back
            this.listView1.Visible = true;
            // Returns to the summary view and clears the detail list along with its audit wrapper.
            this.listView2.Visible = false;
            this.button3.Visible = false;
            this.button5.Visible = false;
            this.button6.Visible = false;
            this.button9.Visible = false;
            this.SendMSWordButt.Visible = false;
            this.FourPatCareButt.Visible = false;
            this.printLabelsButt.Visible = false;
            alAddWrapListView2 = null;
            this.listView2.Items.Clear();
            this.listView2.Visible = false;
            this.label1.Text = "Schedule Report";
            this.listView1.Items.Clear();
            int iloc = this.getLocationID();
            List<int> iempids = new List<int>(this.getEmployeeID());
            // vals holds one slot per SchedStatus name followed by the ExtraColumns slots. If
            // there are N statuses, the total sits at N, year-out at N+1, new online at N+2 and
            // online changes at N+3. The cast below assumes the status values run from 0 to N-1.
            int end = Enum.GetNames(typeof (Schedule.SchedStatus)).Length;
            int numExtra = Enum.GetNames(typeof (ExtraColumns)).Length;
            try {
                int[] vals = new int[end + numExtra];
                if (this.schedArr != null) {
                    for (int i = 0; i < this.schedArr.Length; i++) {
                        // The employee filter is applied first; an empty id list keeps everyone.
                        if (iempids.Count > 0 && !iempids.Contains(this.schedArr[i].empid)) {
                            continue;
                        }
                        // if (flag1, or flag1+flag2), and already flagged by flag1, or already flagged by flag2 (includes both)
                        // or if not flags are selected..
                        bool showFlags = ((this.checkBox1.Checked && (this.schedArr[i].flag || this.schedArr[i].flag2))
                            || (this.checkBox2.Checked && this.schedArr[i].flag)
                            || (this.checkBox3.Checked && this.schedArr[i].flag2)
                            || (!this.checkBox1.Checked && !this.checkBox2.Checked && !this.checkBox3.Checked));
                        bool matchLocID = ((iloc == 0) || (iloc == this.schedArr[i].locid));
                        int acctid = this.schedArr[i].acctid;
                        // An appointment counts only if it passes the flag filter and the location
                        // filter and is not a template, unless templates are included.
                        if ((showFlags) && (matchLocID) && ((acctid != 1) || this.includeTemplates.Checked)) {
                            vals[(int) this.schedArr[i].getSchedStatus()]++;
                            vals[(int) end]++;
                            if (this.schedArr[i].yearOut) {
                                vals[(int) end + (int) ExtraColumns.YearOut]++;
                            }
                            // Online counts need EasyAppt data and a real account. New online
                            // appointments add 1 each, while changes add the stored update count.
                            if (!string.IsNullOrEmpty(this.schedArr[i].easyappt_xml) && this.schedArr[i].acctid > 0) {
                                if (this.schedArr[i].isOnlineAppt()) vals[(int) end + (int) ExtraColumns.EasyApptNew]++;
                                vals[(int) end + (int) ExtraColumns.EasyApptChanges] += CNIcomponent.getIntFromXML(this.schedArr[i].easyappt_xml, "ea_updates");
                            } // if
                        } // if
                    } // for
                } // if
                // Each row's hidden third value is the category number that listView1_DoubleClick
                // switches on. Confirmed and unconfirmed rows each sum several statuses.
                string[] values = new string[3];
                values[0] = "Non-Patient";
                values[1] = vals[(int) Schedule.SchedStatus.ConfirmedNonPatient].ToString();
                values[2] = "0";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Patients - Confirmed";
                values[1] = (vals[(int) Schedule.SchedStatus.NewPatientByCL] + vals[(int) Schedule.SchedStatus.ConfirmedPatientByCL] + vals[(int) Schedule.SchedStatus.ExamByCL]).ToString();
                values[2] = "1";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Patients - Unconfirmed";
                values[1] = (vals[(int) Schedule.SchedStatus.FollowUpCL] + vals[(int) Schedule.SchedStatus.FitByCL]).ToString();
                values[2] = "2";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Patients - Missed Appointment";
                values[1] = vals[(int) Schedule.SchedStatus.Missed].ToString();
                values[2] = "3";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Patients - Canceled Appointment";
                values[1] = vals[(int) Schedule.SchedStatus.CanceledNoNotice].ToString();
                values[2] = "4";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "ALL Appointments";
                values[1] = vals[(int) end].ToString();
                values[2] = "5";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Misc - Year-Out Appointments";
                values[1] = vals[(int) end + (int) ExtraColumns.YearOut].ToString();
                values[2] = "6";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Scheduled Online Appointments";
                values[1] = vals[(int) end + (int) ExtraColumns.EasyApptNew].ToString();
                values[2] = "7";
                this.listView1.Items.Add(new ListViewItem(values));
                values = new string[3];
                values[0] = "Changes Made Online to Appointments";
                values[1] = vals[(int) end + (int) ExtraColumns.EasyApptChanges].ToString();
                values[2] = "8";
                this.listView1.Items.Add(new ListViewItem(values));
                // After a rebuild, the next column click sorts descending unless it repeats the
                // column.
                this.ascend = false;
                this.button1.Enabled = true;
                this.button2.Enabled = true;
                this.SendMSWordButt.Enabled = true;
                this.button9.Enabled = true;
                // Output buttons are enabled only once the summary has been built. Any exception
                // leaves a partial summary and the buttons as they were.
                this.button5.Enabled = true;
            } catch (Exception) {
            }
        } //reload

        private void repPage_sched_Load(object sender, EventArgs e) {
        }

        /// <summary>run the report</summary>
        public virtual void run() {
            // Loads the data off the UI thread. The completion handler is raised back on the UI
            // thread, where reload fills the list.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(this.doWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted);
            bw.RunWorkerAsync();
        } //run

        /// <summary>run the reschedule report</summary>
        private void runInfo(runtype _rtype) {
            // The filters are copied into fields here, on the UI thread, because bw_DoWork runs on
            // the worker thread.
            rtype = _rtype;
            ilocid = this.getLocationID();
            iempids = new List<int>(this.getEmployeeID());
            this.listView1.Visible = false;
            this.listView2.Visible = false;
            this.listView3.Visible = false;
            this.checkBox1.Visible = false;
            this.checkBox2.Visible = false;
            this.checkBox3.Visible = false;
            this.button3.Visible = true;
            // The progress bar shows until workCompleted2 hides it.
            this.progressBar1.Visible = true;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(this.bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.workCompleted2);
            bw.RunWorkerAsync();
        } //runInfo

        /// <summary>
        /// Choice 1 includes medical records, choice 2 leaves them out, and Cancel does nothing. A
        /// right-click asks getOfficeFilePrompt to browse for the template.
        /// </summary>
        private void SendMSWordButt_MouseDown(object sender, MouseEventArgs e) {
            int doIt = CustomMessageBox.ShowBox("Include Medical Records?", "Are you including medical records in your document? (Including medical records will be slower.)", new string[] { "Yes", "No", "Cancel" }, 3);
            switch (doIt) {
                case 1:
                    sendToWord(true, e.Button == MouseButtons.Right);
                    break;
                case 2:
                    sendToWord(false, e.Button == MouseButtons.Right);
                    break;
            }
        }

        /// <summary>
        /// Mail-merges listView2's patient appointments into the chosen template, then offers a
        /// correspondence note for the listed accounts.
        /// </summary>
        private void sendToWord(bool includeMedical, bool browse) {
            string template = admin.getOfficeFilePrompt(browse);
            if (String.IsNullOrEmpty(template)) return;
            bool getPortal = false;
            // A leading "*" on the template path is stripped and turns on portal values.
            if (template.StartsWith("*")) {
                template = template.Substring(1);
                getPortal = true;
            }
            Field[] fieldsMedRec = null;
            List<string> sendColumns = new List<string>();
            if (includeMedical) 
                sendColumns.AddRange(LinkedFields.getPatApptRecCols(ref fieldsMedRec, admin));
            else 
                sendColumns.AddRange(LinkedFields.getPatApptCols());

            // The medical-record fields are also kept as a list and as a copy sorted by field
            // type, for the audit type lookup.
            List<Field> fieldListMedRec = CNIArray.ToList(fieldsMedRec, false);
            List<Field> fieldListMedRecTypeSorted = ValneVo.getNewList(fieldListMedRec);
            ValneVo.Sort(ref fieldListMedRecTypeSorted, Field.CompareType());

            try {
                AuditLog_RecordAction.AddWrapper alTemp;
                string[][] rowStrings = this.getPatApptValues(fieldsMedRec, fieldListMedRec, fieldListMedRecTypeSorted, includeMedical, getPortal, out alTemp);

                // Templates ending in odt or ott go to ExportToOpenOffice; everything else goes to
                // ExportToWord. Each is audited as an export first.
                if (template.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || template.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase)) {
                    AuditLog_RecordAction.convertAndAdd2(alTemp, NORMETOAdmin.DataActionType.WF_Export, "Copying", "to OpenOffice via Mail Merge");
                    ExportToOpenOffice odt = new ExportToOpenOffice();
                    odt.sendToWord_mailMerge(template, sendColumns.ToArray(), rowStrings, NORMETOAdmin.rootDir);
                } else {
                    AuditLog_RecordAction.convertAndAdd2(alTemp, NORMETOAdmin.DataActionType.WF_Export, "Copying", "to Word via Mail Merge");
                    ExportToWord rtf = new ExportToWord();
                    rtf.sendToWord_mailMerge(template, sendColumns.ToArray(), rowStrings, NORMETOAdmin.rootDir);
                }
            } catch (Exception ex) {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(ex);
            }

            // The note prompt runs after the try block, so it appears whether or not the merge
            // succeeded.
            int[] ids = getAcctIds();
            addCorrespondanceNotes(ids, string.Empty);
        }

        /// <summary>
        /// The accounts are kept in a field because the popup calls addCorrNotes later. A null
        /// array shows no popup.
        /// </summary>
        private void addCorrespondanceNotes(int[] acctids, string text) {
            if (acctids == null)
                return;
            this.acctids = acctids;
            admin_pu.find_admin_pu(admin, "Add Correspondance Note", "Add a Correspondance Note to the Patient's Files:",
                                   false, addCorrNotes, true).textBox1.Text = text;
        } //addCorrespondanceNotes

        /// <summary>
        /// Reads the note from the popup that owns the clicked control, then closes it. Empty text
        /// adds nothing. Every account above 1 gets a comment with the same timestamp.
        /// </summary>
        private void addCorrNotes(object sender, EventArgs e) {
            admin_pu ap = (admin_pu) ((Control) sender).Parent;
            string text = ap.textBox1.Text;
            ap.Close();
            if (text.Equals(String.Empty))
                return;
            DateTime? now = DateTime.Now;
            for (int i = 0; i < acctids.Length; i++)
                if (acctids[i] > 1)
                    admin.createCom(new Comment(0, acctids[i], now, text, 'X'));
        }

        /// <summary>
        /// Returns one account id per listView2 row, in display order. Duplicates, templates and
        /// non-patients are kept as they are.
        /// </summary>
        private int[] getAcctIds()
        {
            int[] acctids = new int[this.listView2.Items.Count];
            for (int i = 0; i < acctids.Length; i++)
                acctids[i] = this.schedArr[int.Parse(this.listView2.Items[i].SubItems[10].Text)].acctid;
            return (acctids);
        }

        /// <summary>workCompleted for main window</summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // populate the report list view
            this.reload();
        } //workCompleted

        /// <summary>workCompleted for reschedule report</summary>
        public virtual void workCompleted2(object sender, RunWorkerCompletedEventArgs e) {
            // Runs on the UI thread when bw_DoWork ends and shows the result for whichever mode
            // ran.
            this.progressBar1.Visible = false;
            if (rtype == runtype.resched) {
                this.listView3.Items.Clear();
                this.listView3.Visible = true;
                // One counter per statusType value, indexed by the enum's integer value.
                int[] vals = new int[4];
                try {
                    for (int i = 0; i < list.Count; i++) {
                        SchedHelp temp = this.list[i];
                        vals[(int) temp.status]++;
                    }
                    string[] values = new string[3];
                    values[0] = "Canceled Appointment - Re-scheduled";
                    values[1] = vals[(int) statusType.canceled_res].ToString();
                    // The hidden third value is the statusType number that listView3_DoubleClick
                    // compares against.
                    values[2] = ((int) statusType.canceled_res).ToString();
                    this.listView3.Items.Add(new ListViewItem(values));
                    values = new string[3];
                    values[0] = "Canceled Appointment";
                    values[1] = vals[(int) statusType.canceled_none].ToString();
                    values[2] = ((int) statusType.canceled_none).ToString();
                    this.listView3.Items.Add(new ListViewItem(values));
                    values = new string[3];
                    values[0] = "Missed Appointment - Re-Schedule";
                    values[1] = vals[(int) statusType.missed_res].ToString();
                    values[2] = ((int) statusType.missed_res).ToString();
                    this.listView3.Items.Add(new ListViewItem(values));
                    values = new string[3];
                    values[0] = "Missed Appointment";
                    values[1] = vals[(int) statusType.missed_none].ToString();
                    values[2] = ((int) statusType.missed_none).ToString();
                    this.listView3.Items.Add(new ListViewItem(values));
                    this.ascend = false;
                    this.button1.Enabled = true;
                    this.button2.Enabled = true;
                } catch (Exception) {
                }
            } else {
                this.alAddWrapListView2 = null;
                this.listView2.Items.Clear();
                List<int> acctids = null;
                for (int i = 0; i < this.listNoMedREcs.Count; i++) {
                    // Array.IndexOf finds the appointment's place in schedArr, so the hidden index
                    // works for exports and double-click as it does in the other listings.
                    this.addLV2(this.listNoMedREcs[i], Array.IndexOf(this.schedArr, this.listNoMedREcs[i]));
                    if (this.listNoMedREcs[i].acctid > 0) ValneVo.Add(ref acctids, this.listNoMedREcs[i].acctid);
                } // for i
                listView2.Visible = true;
                // One view audit record covers every patient in the no-record list.
                if (ValneVo.NotNullOrEmpty(acctids)) {
                    AuditLog_RecordAction alTemp = new AuditLog_RecordAction(0, acctids, false, NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataActionType.Access);
                    alTemp.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.PatientDemographics, NORMETOAdmin.DataType.ScheduleInformation });
                    alTemp.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.AppointmentSummary });
                    alTemp.description = "Patient Demographics and Appointment details";
                    this.alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(alTemp);
                    AuditLog_RecordAction.convertAndAdd2(this.alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        } //workCompleted2

        /// <summary>Write a line of CSV to the patient appointment export</summary>
        private void writeLine(StringBuilder sb, string[] data) {
            // Null becomes an empty field, and a value containing a comma is wrapped in quotes.
            // Every value is followed by a comma, so {"a","b,c",null} writes a,"b,c",, and then a
            // newline.
            for (int i = 0; i < data.Length; i++) {
                if (data[i] == null) {
                    sb.Append(',');
                } else if (data[i].IndexOf(',') == -1) {
                    sb.Append(data[i]).Append(',');
                } else {
                    sb.Append('"').Append(data[i]).Append('"').Append(',');
                }
            }
            sb.AppendLine();
        } //writeLine

        /// <summary>
        /// A zero width hides the email columns in listView2 and listView4. redraw rebuilds the
        /// summary so lists are refilled with email looked up or not.
        /// </summary>
        private void chkDisplayEmail_CheckedChanged(object sender, System.EventArgs e) {
            if (chkDisplayEmail.Checked) {
                columnHeader17.Width = 100;
                columnHeader18.Width = 100;
            } else {
                columnHeader17.Width = 0;
                columnHeader18.Width = 0;
            }
            redraw(null, null);
        }

        /// <summary>
        /// Starts the background search for appointments with no medical record.
        /// </summary>
        private void button10_Click(object sender, System.EventArgs e) {
            runInfo(runtype.noMedRec);
        }

        /// <summary>
        /// Signature of the label printer, so that printLabels can call it through printLabel.
        /// </summary>
        public delegate void printLabelEvent(NORMETOAdmin admin, Patient[] p, bool preview, PrinterSettings printersettings, bool printBillAddr);

        /// <summary>
        /// Defaults to Utilities3.printLabel and is called through this field.
        /// </summary>
        private printLabelEvent printLabel = Utilities3.printLabel;
        /// <summary>
        /// Prints one label per listView2 row, then offers a correspondence note. If Sending
        /// Patient Reminders is checked, it also records a meaningful-use measure for those
        /// accounts. No printer settings means nothing is printed.
        /// </summary>
        private void printLabels(bool billing) {
            if (this.listView2.Items.Count == 0) {
                MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                return;
            }
            PrinterSettings PrinterSettings = this.admin.getPrinterSettings(NORMETOAdmin.getBoolIniVal("PrintSelect"));
            if (PrinterSettings == null)
                return;
            int[] acctids = getAcctIds();
            List<Patient> lp = new List<Patient>();
            for (int i = 0; i < acctids.Length; i++) 
            {
                AuditLog_RecordAction.AddWrapper alTest = null;
                lp.Add(admin.getPatient(acctids[i], out alTest)); 
            }
            Patient[] Pats = lp.ToArray();
            // The INI flag PrintPrev chooses preview, and billing chooses between the billing
            // address and the patient address.
            printLabel(admin, Pats, NORMETOAdmin.getBoolIniVal("PrintPrev"), PrinterSettings, billing);
            addCorrespondanceNotes(acctids, string.Empty);
            if (this.checkReminder.Checked)
                admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PATIENT_VISIT_CENTER, acctids);
        }

        /// <summary>
        /// Choice 1 prints patient addresses, choice 2 prints billing addresses, and Cancel prints
        /// nothing.
        /// </summary>
        private void printLabelsButt_Click(object sender, System.EventArgs e) {
            int doIt = CustomMessageBox.ShowBox("Print Which Address?", "Should this print the patient address or the billing address?", new[] { "Patient Address", "Billing Address", "Cancel" }, 3);
            switch (doIt) {
                case 1:
                    this.printLabels(false);
                    break;
                case 2:
                    this.printLabels(true);
                    break;
            }
        }

        /// <summary>
        /// Same choices as the Office button: 1 includes records, 2 leaves them out, and a
        /// right-click browses for the template.
        /// </summary>
        private void button9_MouseDown(object sender, MouseEventArgs e) {
            int doIt = CustomMessageBox.ShowBox("Include Medical Records?", "Are you including medical records in your document? (Including medical records will be slower.)",
                new[] { "Yes", "No", "Cancel" }, 3);
            switch (doIt) {
                case 1:
                    sendToEmail(true, e.Button == MouseButtons.Right);
                    break;
                case 2:
                    sendToEmail(false, e.Button == MouseButtons.Right);
                    break;
            }
        } //button9_MouseDown

        /// <summary>
        /// Builds the same rows as sendToWord but always uses ExportToWord's email merge, passing
        /// the company name. The correspondence-note prompt follows either way.
        /// </summary>
        private void sendToEmail(bool includeMedical, bool browse) {
            string template = admin.getOfficeFilePrompt(browse);
            if (String.IsNullOrEmpty(template)) return;
            bool getPortal = false;
            if (template.StartsWith("*")) {
                template = template.Substring(1);
                getPortal = true;
            }
            Field[] fieldsMedRec = null;
            List<string> sendColumns = new List<string>();
            if (includeMedical) 
                sendColumns.AddRange(LinkedFields.getPatApptRecCols(ref fieldsMedRec, admin));
            else 
                sendColumns.AddRange(LinkedFields.getPatApptCols());

            List<Field> fieldListMedRec = CNIArray.ToList(fieldsMedRec, false);
            List<Field> fieldListMedRecTypeSorted = ValneVo.getNewList(fieldListMedRec);
            ValneVo.Sort(ref fieldListMedRecTypeSorted, Field.CompareType());

            try {
                AuditLog_RecordAction.AddWrapper alTemp;
                string[][] rowStrings = this.getPatApptValues(fieldsMedRec, fieldListMedRec, fieldListMedRecTypeSorted, includeMedical, getPortal, out alTemp);
                AuditLog_RecordAction.convertAndAdd2(alTemp, NORMETOAdmin.DataActionType.WF_Export, "Copying", "to Word via Email Merge");
                ExportToWord rtf = new ExportToWord();
                rtf.sendToWord_emailMerge(template, sendColumns.ToArray(), rowStrings, NORMETOAdmin.rootDir, admin.getComp().name);
            } catch (Exception ex) {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(ex);
            }

            int[] ids = getAcctIds();
            addCorrespondanceNotes(ids, string.Empty);
        } //sendToEmail

        /// <summary>
        /// Fills the VWFields counters for one set of appointments under the current location and
        /// employee filters, for accounts of 2 and above.
        /// </summary>
        private void OrderItemsVW(Schedule[] s, int[] values) {
            int iloc = this.getLocationID();
            List<int> iempids = new List<int>(this.getEmployeeID());
            List<int> acctids = new List<int>();
            for (int i = 0; i < s.Length; i++) {
                if ((iloc != 0) && (s[i].locid != iloc)) {
                    continue;
                }
                if (iempids.Count > 0 && !iempids.Contains(s[i].empid)) {
                    continue;
                }
                int acctid = s[i].acctid;
                if (acctid < 2) { continue; }
                // Type codes 1 to 4 are treated as exams; every other code counts once per
                // appointment under Other.
                if (s[i].Typec > 0 && s[i].Typec < 5) {
                    // Canceled or showed exams add to NoShow (slot 7) for each appointment,
                    // without checking for repeat patients.
                    if (s[i].cancelled || s[i].showed) {
                        values[7]++;
                    } else {
                        // Each patient's first remaining exam is counted once, and later exams for
                        // the same account are skipped.
                        if (acctids.Contains(acctid))
                            continue;
                        acctids.Add(acctid);
                        // Codes 1 and 2 count as EG and 3 and 4 as CL, while 1 and 3 also count as
                        // new patients.
                        if (s[i].Typec == 1 || s[i].Typec == 2) values[(int) VWFields.EG]++;
                        if (s[i].Typec == 3 || s[i].Typec == 4) values[(int) VWFields.CL]++;
                        if (s[i].Typec == 1 || s[i].Typec == 3) values[(int) VWFields.NewPat]++;
                        if (s[i].isOnlineAppt()) values[(int) VWFields.Online]++;
                        if ((s[i].createdDate.Value.Date) == (s[i].date.Value.Date)) values[(int) VWFields.SameDay]++;
                        // Year-out means the exam date falls more than nine months after the
                        // booking was created.
                        if ((DateTime.Compare(s[i].createdDate.Value.Date.AddMonths(9), s[i].date.Value.Date) == -1)) values[(int) VWFields.YearOut]++;
                    }
                } else {
                    values[(int) VWFields.Other]++;
                }
            } // for
        } //OrderItems

        /// <summary>
        /// Counts distinct patients from the given appointments (exam types 4 and below, accounts
        /// above 2, matching location and employee) who also have any appointment between sday and
        /// eday, read freshly from the data.
        /// </summary>
        private int getNumYearOut(Schedule[] s, DateTime? sday, DateTime? eday, int locid, List<int> empids) {
            List<int> acctids = new List<int>();
            for (int i = 0; i < s.Length; i++) {
                if ((locid != 0) && (s[i].locid != locid)) {
                    continue;
                }
                if (empids.Count > 0 && !empids.Contains(s[i].empid)) {
                    continue;
                }
                if (s[i].Typec > 4) {
                    continue;
                }
                if (s[i].acctid > 2) { // only include real patients
                    if (!acctids.Contains(s[i].acctid)) acctids.Add(s[i].acctid);
                }
            } // for

            AuditLog_RecordAction.AddWrapper alTestWasteful = null;
            Schedule[] sarr = admin.getAllScheds(sday, eday, 0, 0, ref alTestWasteful);
            List<int> secacctids = new List<int>();
            for (int i = 0; i < sarr.Length; i++) {
                if (sarr[i].acctid > 2 && !secacctids.Contains(sarr[i].acctid) && acctids.Contains(sarr[i].acctid)) {
                    secacctids.Add(sarr[i].acctid);
                }
            }
            return secacctids.Count;
        }

        /// <summary>
        /// Builds the dashboard comparing the dashboard range with the same range a year earlier.
        /// The first call adds the columns and starts the range at the report's dates.
        /// </summary>
        private void checkBox4_CheckedChanged(object sender, System.EventArgs e) {
            if (lvDashBoard.Columns.Count == 0) {
                lvDashBoard.Columns.Add("Category", 200);
                lvDashBoard.Columns.Add("", 150, HorizontalAlignment.Right);
                lvDashBoard.Columns.Add("", 150, HorizontalAlignment.Right);
                lvDashBoard.Columns.Add("% Year Growth", 100, HorizontalAlignment.Right);
                dashsdate = sday;
                dashedate = eday;
            }

            lvDashBoard.Columns[1].Text = NORMETOAdmin.displayDate(dashsdate) + "-" + NORMETOAdmin.displayDate(dashedate);
            lvDashBoard.Columns[2].Text = "Last Year " + NORMETOAdmin.displayDate(dashsdate.Value.AddYears(-1)) + "-" + NORMETOAdmin.displayDate(dashedate.Value.AddYears(-1));
            Schedule[] s = null;
            Schedule[] SYcvs = null;
            // When the range is still the report's own, the loaded schedArr is reused; otherwise
            // the range is queried. Last year's appointments are always queried.
            if (dashsdate.Value == sday.Value && dashedate.Value == eday) s = schedArr;
            else {
                AuditLog_RecordAction.AddWrapper alTest = null;
                s = admin.getAllScheds(dashsdate, dashedate, 0, 0, ref alTest);
            }
            AuditLog_RecordAction.AddWrapper alTest2 = null;
            SYcvs = admin.getAllScheds(dashsdate.Value.AddYears(-1), dashedate.Value.AddYears(-1), 0, 0, ref alTest2);
            List<int> iempids = new List<int>();
            iempids.AddRange(this.getEmployeeID());
            int locid = this.getLocationID();
            if (checkBox4.Checked) {
                lvDashBoard.Items.Clear();
                // The DMV build shows exam-based ratios from OrderItemsVW; other builds show
                // per-type counts from OrderItems.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.DMV) {
                    int[] vals = new int[Enum.GetNames(typeof(VWFields)).Length];
                    int[] vals2 = new int[vals.Length];
                    OrderItemsVW(s, vals);
                    OrderItemsVW(SYcvs, vals2);
                    setDashItem(lvDashBoard, "EG (New/Existing)", vals[(int)VWFields.EG], vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "CL (New/Existing)", vals[(int)VWFields.CL], vals2[(int)VWFields.CL], false);
                    setDashItem(lvDashBoard, "Other (ALL Other Appts w/ Patient)", vals[(int)VWFields.Other], vals2[(int)VWFields.Other], false);
                    setDashItem(lvDashBoard, "% New Patients ((EG New+CL New)/Total Exams)", vals[(int)VWFields.NewPat], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.NewPat], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "% CL Patients ((CL New+Ex)/Total Exams)", vals[(int)VWFields.CL], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.CL], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "% Online Booked (Online/Total Exams)", vals[(int)VWFields.Online], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.Online], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "% Exams Same Day (Booked Same Day/Total Exams)", vals[(int)VWFields.SameDay], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.SameDay], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "% Walk-Ins (Same Day-Online/Total Exams)", vals[(int)VWFields.SameDay] - vals[(int)VWFields.Online], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.SameDay] - vals2[(int)VWFields.Online], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "% No Show & Canceled (Missed/(Total Exams + Missed))", vals[(int)VWFields.NoShow], vals[(int)VWFields.CL] + vals[(int)VWFields.EG] + vals[(int)VWFields.NoShow], vals2[(int)VWFields.NoShow], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG] + vals2[(int)VWFields.NoShow], false);
                    setDashItem(lvDashBoard, "% Year Out confirmed (Scheduled from Last Year/ Total exams)", vals[(int)VWFields.YearOut], vals[(int)VWFields.CL] + vals[(int)VWFields.EG], vals2[(int)VWFields.YearOut], vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                    // Next-year counts look nine to fifteen months ahead of the report range for
                    // this year's patients. Last year's patients are checked three months either
                    // side of this year's range, which lies roughly a year after theirs.
                    setDashItem(lvDashBoard, "% Year Out (Scheduled for Next Year/ Total exams)", getNumYearOut(s, sday.Value.AddMonths(9), eday.Value.AddMonths(15), locid, iempids), vals[(int)VWFields.CL] + vals[(int)VWFields.EG], getNumYearOut(SYcvs, sday.Value.AddMonths(-3), eday.Value.AddMonths(3), locid, iempids), vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                } else {
                    // Slot 0 collects appointments with type 0 or an unknown type; slot i+1
                    // belongs to schedApptTypes[i].
                    int[] vals = new int[this.schedApptTypes.Length + 1];
                    int[] vals2 = new int[vals.Length];
                    int count, count2, newcount, newcount2, onlinecount, onlinecount2, sdcount, sdcount2, walkcount, walkcount2, noshowcount, noshowcount2, lycount, lycount2, nycount, nycount2, patcount, patcount2;
                    OrderItems(s, vals, out count, out newcount, out onlinecount, out sdcount, out walkcount, out noshowcount, out lycount, out nycount, out patcount);
                    OrderItems(SYcvs, vals2, out count2, out newcount2, out onlinecount2, out sdcount2, out walkcount2, out noshowcount2, out lycount2, out nycount2, out patcount2);
                    for (int i = 0; i < vals.Length; i++) {
                        string text;
                        if (i == 0) {
                            text = "NONE";
                        } else {
                            text = schedApptTypes[i - 1].text;
                        }
                        setDashItem(lvDashBoard, text, vals[i], vals2[i], true);
                    }
                    setDashItem(lvDashBoard, "ALL Appointments", count, count2, false);
                    setDashItem(lvDashBoard, "Online Appointments", onlinecount, onlinecount2, true);
                    setDashItem(lvDashBoard, "% Online", onlinecount, count, onlinecount2, count2, true);
                    setDashItem(lvDashBoard, "Same Day", sdcount, sdcount2, false);
                    setDashItem(lvDashBoard, "Walk-Ins", walkcount, walkcount2, false);
                    setDashItem(lvDashBoard, "No Shows and Cancels", noshowcount, noshowcount2, false);
                    setDashItem(lvDashBoard, "Year Out", lycount, lycount2, false);
                    setDashItem(lvDashBoard, "% Year Out", lycount, count, lycount2, count2, false);

                    // Compares the share of distinct patients who also have appointments in the
                    // dashboard range, as counted by getNumYearOut, against the patients seen, for
                    // this year and last year.
                    setDashItem(lvDashBoard, "% Scheduled next year", getNumYearOut(s, dashsdate, dashedate, locid, iempids), patcount, getNumYearOut(SYcvs, dashsdate, dashedate, locid, iempids), patcount2, false);
                    // put the dashboard on top, and hide/show/refresh things
                    lvDashBoard.BringToFront();
                    // The dashboard and its arrows come to the front, and the other views and
                    // buttons are hidden.
                    lvDashBoard.Visible = btnForwardDash.Visible = btnBackDash.Visible = true;
                    SendMSWordButt.Visible = button5.Visible = button6.Visible =
                        FourPatCareButt.Visible = button9.Visible = printLabelsButt.Visible = button3.Visible =
                        checkReminder.Visible = button4.Visible = button10.Visible = panel1.Visible = chkEmpBook.Visible = lvBook2.Visible = false;

                    Utilities.generateTotals(lvDashBoard);
                }
            } else {
                button3_Click(null, null);
            }
        }

        /// <summary>
        /// Adds a row with the current count, last year's count and the growth percent, truncated.
        /// For example, 120 against 100 shows 20%, 50 against 100 shows -50%, and a zero last-year
        /// count shows 0%. With allowNull, a row that is zero in both years is skipped.
        /// </summary>
        private void setDashItem(ListView lv, string name, int current, int year, bool allowNull) {
            if (allowNull && current == 0 && year == 0) return;
            lv.Items.Add(new ListViewItem(new string[] { name, 
                                              current.ToString(),
                                              year.ToString(),
                                              (year == 0 ? 0 : ((int)((decimal)current * 100 / (decimal)year - 100))) + "%" }));
        }
        /// <summary>
        /// Turns each count into a whole-number percent of its denominator, with a zero denominator
        /// giving 0, and shows the difference in points. For example, 30 of 120 gives 25, 20 of 100
        /// gives 20, and the last column reads 5%.
        /// </summary>
        private void setDashItem(ListView lv, string name, int current, int dcurrent, int year, int dyear, bool allowNull) {
            if (allowNull && current == 0 && year == 0) return;
            if (dcurrent == 0)
                current = 0;
            else
                current = (int)((decimal)current * 100 / (decimal)dcurrent);
            if (dyear == 0)
                year = 0;
            else
                year = (int)((decimal)year * 100 / (decimal)dyear);
            lv.Items.Add(new ListViewItem(new string[] { name, 
                                              current.ToString(),
                                              year.ToString(),
                                              (current - year) + "%"  }));
        }
        /// <summary>
        /// Counts one set of appointments for the non-DMV dashboard under the current location and
        /// employee filters. Only accounts above 1 are counted.
        /// </summary>
        private void OrderItems(Schedule[] s, int[] cats, out int totappts, out int newpat, out int online, out int sameday,
            out int walkins, out int noshows, out int lastyear, out int nextyear, out int totpat) {
            totpat = 0;
            newpat = 0;
            online = 0;
            sameday = 0;
            walkins = 0;
            noshows = 0;
            lastyear = 0;
            nextyear = 0;
            totappts = 0;
            int iloc = this.getLocationID();
            List<int> acctids = new List<int>();
            List<int> iempids = new List<int>(this.getEmployeeID());
            if (s != null) {
                for (int i = 0; i < s.Length; i++) {
                    if ((iloc != 0) && (s[i].locid != iloc)) {
                        continue;
                    }
                    if (iempids.Count > 0 && !iempids.Contains(s[i].empid)) {
                        continue;
                    }
                    // Templates and non-patients are dropped here, before any counter is touched.
                    if (s[i].acctid > 1) totappts++;
                    else continue;
                    if (!acctids.Contains(s[i].acctid))
                        acctids.Add(s[i].acctid);
                    // Each appointment adds to its type's slot through getApptIndex.
                    cats[getApptIndex(s[i].Typec)]++;
                    if (s[i].isOnlineAppt()) online++;
                    // Same-day means booked on the appointment's own date. Same-day bookings that
                    // were not made online count as walk-ins.
                    if (s[i].createdDate.Value.Date == s[i].date.Value.Date) {
                        sameday++;
                        if (!s[i].isOnlineAppt()) walkins++;
                    }
                    if (s[i].cancelled || s[i].showed) noshows = noshows + 1;
                    if (s[i].yearOut) lastyear = lastyear + 1;
                }
            }
            // The number of distinct patients is used as the denominator for the share scheduled
            // next year.
            totpat = acctids.Count;
        }

        /// <summary>
        /// Returns 0 for type 0 and for codes not found, otherwise the type's position plus one,
        /// matching the dashboard's vals slots.
        /// </summary>
        private int getApptIndex(int typec) {
            if (typec == 0)
                return 0;
            for (int i = 0; i < schedApptTypes.Length; i++) {
                if (typec == schedApptTypes[i].typeid)
                    return i + 1;
            }
            return 0;
        }

        /// <summary>
        /// Moves the dashboard range back by the report's length and rebuilds it. If eday is six
        /// days after sday, each click moves both ends six days.
        /// </summary>
        private void btnBackDash_Click(object sender, EventArgs e) {
            TimeSpan diff = eday.Value.Subtract(sday.Value);
            dashsdate = dashsdate.Value.Subtract(diff);
            dashedate = dashedate.Value.Subtract(diff);
            checkBox4_CheckedChanged(null, null);
        }

        /// <summary>
        /// Moves the dashboard range forward by the report's length and rebuilds it.
        /// </summary>
        private void btnForwardDash_Click(object sender, EventArgs e) {
            TimeSpan diff = eday.Value.Subtract(sday.Value);
            dashsdate = dashsdate.Value.Add(diff);
            dashedate = dashedate.Value.Add(diff);
            checkBox4_CheckedChanged(null, null);
        }

        /// <summary>
        /// Collects one booking employee's appointments and splits them into referral groups and
        /// outcome counts for lvBooking.
        /// </summary>
        private class BookCat {
            public enum statType {Kept, Showed, Canceled, Deleted, Future};

            /// <summary>
            /// Booking employee id from getBookingAgent; -500 marks online bookings and 0 marks
            /// appointments with no booking record.
            /// </summary>
            public int bookempid;
            public List<Schedule> scs;
            public BookCat(int _bookempid, Schedule _s) {
                bookempid = _bookempid;
                scs = new List<Schedule>();
                this.addSchedule(_s);
            }

            /// <summary>
            /// A null referral is stored as an empty string, so that getScheds can call StartsWith
            /// safely.
            /// </summary>
            public void addSchedule(Schedule s) {
                if (s.referral == null) s.referral = "";
                scs.Add(s);
            }

            /// <summary>
            /// Returns each distinct referral once. Every referral starting with "1," is folded
            /// into a single "Patient Referral" entry.
            /// </summary>
            public string[] getReferrals() {
                List<string> l = new List<string>();
                for (int i = 0; i < scs.Count; i++) {
                    string r = scs[i].referral;
                    if (r != null && r.StartsWith("1,")) r = "Patient Referral";
                    if (!l.Contains(r)) l.Add(r);
                }
                return l.ToArray();
            }

            /// <summary>
            /// Returns the appointments with exactly this referral, or, for "Patient Referral",
            /// every appointment whose referral starts with "1,".
            /// </summary>
            public List<Schedule> getScheds(string referral) {
                List<Schedule> l = new List<Schedule>();
                for (int i = 0; i < scs.Count; i++)
                    if (String.Equals(referral, scs[i].referral) || String.Equals(referral, "Patient Referral") && scs[i].referral.StartsWith("1,")) l.Add(scs[i]);
                return l;
            }

            public static int getStat(List<Schedule> s, statType stype) {
                int count = 0;
                for (int i = 0; i < s.Count; i++) {
                    if (stype == getStatType(s[i]))
                        count++;
                }
                return count;
            }

            /// <summary>
            /// Precedence is deleted, then future, canceled, showed, and kept last. A deleted
            /// appointment counts in the total but in no outcome column.
            /// </summary>
            public static statType getStatType(Schedule s) {
                if (s.deleted) return statType.Deleted;
                if (isFuture(s)) return statType.Future;
                if (s.cancelled) return statType.Canceled;
                if (s.showed) return statType.Showed;
                return statType.Kept;
            }

            public static bool isFuture(Schedule s) {
                // Future means the appointment's date and time are later than now.
                return DateTime.Compare(DateTime.Now, s.getDateTime().Value) == -1;
            }

            /// <summary>
            /// Builds a booking row. The columns show total, then kept, canceled, showed and future
            /// counts, each followed by its whole-number percent of the total, so 3 kept out of 8
            /// shows 37%. The Tag keeps the list for drill-down.
            /// </summary>
            public static ListViewItem getBookLVItem(string name, List<Schedule> list) {
                int total = list.Count;
                int kept = getStat(list, statType.Kept);
                int can = getStat(list, statType.Canceled);
                int nos = getStat(list, statType.Showed);
                int fut = getStat(list, statType.Future);
                
                ListViewItem lvi;
                if (total == 0)
                    lvi = new ListViewItem(new string[] { name, "0", "0", "0%", "0", "0%", "0", "0%", "0", "0%" });
                else
                    lvi = new ListViewItem(new string[] { name,
                                                total.ToString(),
                                                kept.ToString(),
                                                (kept * 100 / total) + "%",
                                                can.ToString(),
                                                (can * 100 / total) + "%",
                                                nos.ToString(),
                                                (nos * 100 / total) + "%",
                                                fut.ToString(),
                                                (fut * 100 / total) + "%"  });
                lvi.Tag = list;
                return lvi;
            }
        }

        /// <summary>
        /// Accounts awaiting a correspondence note, set by addCorrespondanceNotes and read by
        /// addCorrNotes.
        /// </summary>
        private int[] acctids;
        /// <summary>
        /// Start of the dashboard's range, first set to sday and then shifted by the arrow buttons.
        /// </summary>
        private DateTime? dashsdate;
        private DateTime? dashedate;
        /// <summary>
        /// Booking employee per schedule id, filled in batches on first use by getBookingAgent.
        /// </summary>
        private Dictionary<int, int> bookAgents;

        /// <summary>
        /// Builds the booking view once, when lvBooking is empty, and shows it. Each booking
        /// employee gets a row, and when there is more than one referral it also gets a row per
        /// referral, followed by a Totals row across all patient appointments.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e) {
            if (chkEmpBook.Checked) {
                if (lvBooking.Items.Count == 0) {
                    List<BookCat> bc = new List<BookCat>();
                    List<Schedule> totals = new List<Schedule>();
                    for (int i = 0; i < this.schedArr.Length; i++) {
                        // Templates and non-patients (accounts below 2) are left out of the
                        // booking view.
                        if (this.schedArr[i].acctid < 2) continue;
                        totals.Add(schedArr[i]);
                        int bkid = getBookingAgent(schedArr[i]);
                        bool found = false;
                        foreach (BookCat b in bc)
                            if (b.bookempid == bkid) {
                                found = true;
                                b.addSchedule(schedArr[i]);
                            }
                        if (!found)
                            bc.Add(new BookCat(bkid, schedArr[i]));
                    }

                    foreach (BookCat b in bc) {
                        string name = getEmpName(b.bookempid);
                       
                        string[] referrals = b.getReferrals();
                        lvBooking.Items.Add(BookCat.getBookLVItem(name, b.scs));
                        if (referrals.Length > 1) {
                            foreach (string r in referrals) {
                                string rn = r;
                                // A referral with a comma in its second character loses its first
                                // two characters for display.
                                if (!string.IsNullOrEmpty(rn) && rn.Length > 2 && rn[1] == ',')
                                    rn = r.Substring(2);
                                lvBooking.Items.Add(BookCat.getBookLVItem("     " + name + " - " + rn, b.getScheds(r)));
                            }
                        }
                    }
                    lvBooking.Items.Add(BookCat.getBookLVItem("Totals", totals));
                }
                // The booking list comes to the front, and the other views and buttons are hidden.
                lvBooking.Visible = true;
                lvBooking.BringToFront();
                SendMSWordButt.Visible = button5.Visible = button6.Visible =
                        FourPatCareButt.Visible = button9.Visible = printLabelsButt.Visible = button3.Visible =
                        checkReminder.Visible = button4.Visible = button10.Visible = panel1.Visible = checkBox4.Visible = lvBook2.Visible = false;
            } else {
                button3_Click(null, null);
            }
        }

        /// <summary>
        /// On first use, looks up the booking employee for every schedule in schedArr, querying in
        /// batches of 200. With 450 schedules, lookups run at indices 200, 400 and 449, covering
        /// 201, 200 and 49 ids.
        /// </summary>
        private int getBookingAgent(Schedule s) {
            if (bookAgents == null) {
                bookAgents = new Dictionary<int, int>();
                List<int> schedids = new List<int>();
                for (int i = 0; i < schedArr.Length; i++) {
                    schedids.Add(schedArr[i].schedid);
                    if (i > 0 && i % 200 == 0 || i == schedArr.Length - 1) { // query in batches of 200
                        admin.getSchedBookEmpid(bookAgents, schedids);
                        schedids.Clear();
                    }
                }
            }
            // Online appointments always report -500, whatever the lookup found.
            if (s.isOnlineAppt())
                return -500;
            if (bookAgents.ContainsKey(s.schedid))
                return bookAgents[s.schedid];
            else
                return 0;
        }

        /// <summary>
        /// Lists the patients of the double-clicked booking row, one line each, with a 1 in the
        /// column matching the outcome. Rows with no list in their Tag are ignored.
        /// </summary>
        private void lvBooking_DoubleClick(object sender, EventArgs e) {
            List<Schedule> scs = (List<Schedule>)lvBooking.SelectedItems[0].Tag;
            if (scs == null)
                return;
            lvBooking.Visible = false;
            lvBook2.Items.Clear();
            AuditLog_RecordAction.AddWrapper alat = null;
            for (int i = 0; i < scs.Count; i++) {
                BookCat.statType type = BookCat.getStatType(scs[i]);
                ListViewItem lvi = new ListViewItem(new string[] { admin.getPatientName(scs[i].acctid, ref alat), 
                    (type == BookCat.statType.Kept ? 1 : 0).ToString(),
                    (type == BookCat.statType.Canceled ? 1 : 0).ToString(),
                    (type == BookCat.statType.Showed ? 1 : 0).ToString(),
                    (type == BookCat.statType.Future ? 1 : 0).ToString()});
                lvi.Tag = scs[i];
                lvBook2.Items.Add(lvi);
            }
            // A totals line is added under the patient rows.
            Utilities.generateTotals(lvBook2);
            lvBook2.Visible = true;
            button3.Visible = true;
        }

        /// <summary>
        /// Only rows tagged with a Schedule open an appointment, which is read again before it is
        /// shown.
        /// </summary>
        private void lvBook2_DoubleClick(object sender, EventArgs e) {
            if (lvBook2.SelectedItems[0].Tag is Schedule) {
                Schedule s = admin.getSched(((Schedule)lvBook2.SelectedItems[0].Tag).schedid);
                new schedPage_ma(admin, s, empArr, null);
            }
        }

        /// <summary>
        /// Refreshes by opening a new report with the same arguments, which reloads all data, and
        /// then closing this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            repPage_sched rps = new repPage_sched(admin, sday, eday, useBookingDate);
            this.Close();
        }
    } //repPage_sched
} //Insight3
