/*
 * Builds a schedule report window over one date range of appointments. The constructor fills the
 * filter controls and calls run. Its background doWork loads every employee and appointment into
 * schedArr, and workCompleted then calls reload, which counts the filtered appointments by status
 * or by appointment type into the summary list. Double-clicking a summary row fills a detail list
 * whose hidden last cell holds each appointment's position in schedArr; the exports, label
 * printing, mail merges and flag clearing all read that position back. Other views reuse the same
 * array for a canceled-and-missed reschedule report, a list of appointments with no medical
 * record, a dashboard compared with the same window a year earlier, and booking statistics per
 * employee, while button3_Click returns any drill-down to the summary.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

using VelteRix;
using Callaren;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;

namespace Insight3 {
    /// <summary>
    /// A form that holds both the loaded appointment data and every view built from it; its list
    /// views sit on top of one another at the same place, and which one is Visible decides what
    /// print, print-to-file, sorting and Back act on.
    /// </summary>
    public class repPage_sched : Form {
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        /// <summary>
        /// All employees; the constructor loads them to fill the employee filter, doWork reloads
        /// them with a different call, and they are passed on to the appointment editor and the
        /// mail-merge value builder.
        /// </summary>
        public Employee[] empArr;
        /// <summary>
        /// Employee groups listed after the individual employees in the filter combo; selecting one
        /// filters on the group's ids through getEmployeeID.
        /// </summary>
        public NORMETOGroupItem[] empGroupArr;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader16;
        /// <summary>
        /// End of the report range; doWork moves it one day later when booking dates are used, and
        /// that changed value is what the dashboard, the year-out windows and the
        /// last-medical-record lookup read afterwards.
        /// </summary>
        private Nullable<DateTime> eday;
        /// <summary>
        /// Start of the report range; the dashboard window starts from it, and the back and forward
        /// buttons shift by the span between it and eday.
        /// </summary>
        private Nullable<DateTime> sday;
        /// <summary>
        /// Rows of the reschedule report, built by bw_DoWork; the hidden last cell of a listView4
        /// row holds its position in this list, not in schedArr.
        /// </summary>
        public List<repPage_sched.SchedHelp> list;
        public int locid = 0;
        /// <summary>
        /// Location captured by runInfo before the worker starts, so bw_DoWork compares against a
        /// plain number instead of reading the combo box from the worker thread; 0 lets every
        /// location through.
        /// </summary>
        public int ilocid = 0;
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
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        /// <summary>
        /// Audit record for the patients currently listed in listView2; it is cleared whenever that
        /// list is cleared, rebuilt after the list is filled, and handed to print-to-file and the
        /// text export so those copies are logged against the same patients.
        /// </summary>
        private AuditLog_RecordAction.AddWrapper alAddWrapListView2;
        private ColumnHeader columnHeader8;
        /// <summary>
        /// Billing codes, loaded from admin on first use by getBill or the insurance-verification
        /// export and kept for the life of the form.
        /// </summary>
        public Billing[] bills;
        /// <summary>
        /// Insurance records loaded on first use by getInsurance and searched by id afterwards.
        /// </summary>
        public Insurance[] ins;
        private Label label1;
        private Label label39;
        /// <summary>
        /// Sort direction used by the next column sort; reload sets it to false after each rebuild.
        /// </summary>
        public bool ascend = true;
        /// <summary>
        /// Index of the column clicked last; clicking the same column again flips ascend, clicking
        /// another keeps the current direction.
        /// </summary>
        public int pop_up = 0;
        private NORMETOListView listView3;
        private NORMETOListView listView4;
        private AuditLog_RecordAction.AddWrapper alAddWrapListView4;
        /// <summary>
        /// Which background report bw_DoWork computes and workCompleted2 shows; runInfo sets it
        /// before starting the worker.
        /// </summary>
        public repPage_sched.runtype rtype;
        /// <summary>
        /// Employee ids captured by runInfo for the worker thread; an empty list means no employee
        /// filter.
        /// </summary>
        private List<int> iempids = new List<int>();
        private ProgressBar progressBar1;
        private Container components = null;
        private ColumnHeader columnHeader15;
        /// <summary>
        /// Every appointment in the report range as loaded by doWork. The detail lists store
        /// positions in this array as text, and exports, labels, flag clearing and the editors
        /// index it with those positions, so the array must stay the same between filling a list
        /// and acting on it.
        /// </summary>
        public Schedule[] schedArr;
        private Button FourPatCareButt;
        private ComboBox cmbLocation;
        private Label label56;
        private Button SendMSWordButt;
        private Button button9;
        private ColumnHeader columnHeader17;
        private CheckBox chkDisplayEmail;
        private ColumnHeader columnHeader18;
        private ComboBox comboBoxEmp;
        private Label label2;
        private NORMETOAdmin admin;
        private Button button10;
        private CheckBox checkReminder;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnLocation;
        /// <summary>
        /// Label printing routine that printLabels invokes; it starts out as Utilities3.printLabel.
        /// </summary>
        private printLabelEvent printLabel = Callaren.Utilities3.printLabel;
        private Button printLabelsButt;
        private CheckBox includeTemplates;
        private CheckBox chkDashBoard;
        private NORMETOListView lvDashBoard;
        private Panel panel1;
        private Button btnBackDash;
        private Button btnForwardDash;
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
        private NORMETOListView lvBook2;
        private ColumnHeader columnHeader30;
        private ColumnHeader columnHeader31;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader33;
        private ColumnHeader columnHeader34;
        private Button btnRefresh;
        private CheckBox checkBox5;
        private Button btnMarketing;
        private Panel marketPanel;
        /// <summary>
        /// True when the range selects appointments by booking date; it is passed to getAllScheds
        /// and makes doWork extend the end date by one day.
        /// </summary>
        private bool useBookingDate;
        /// <summary>
        /// Account ids kept between opening the correspondence-note popup and its callback, which
        /// reads them once the user confirms.
        /// </summary>
        private int[] acctids;
        /// <summary>
        /// Marketing definitions parsed from the schedule page definitions on first access;
        /// btnMarketing is shown only when there is at least one.
        /// </summary>
        private SchedMarketing[] _schedMarketings;
        private SchedMarketing[] schedMarketings {
            get {
                if (_schedMarketings == null) {
                    _schedMarketings = SchedMarketing.getSchedMarketing(sDefs);
                }
                return _schedMarketings;
            }
        }
        /// <summary>
        /// Schedule page definitions read from admin once and shared by the marketing and
        /// appointment-type lookups.
        /// </summary>
        private string _sDefs;
        private string sDefs {
            get {
                if (_sDefs == null) _sDefs = admin.readSchedPageDefs();
                return _sDefs;
            }
        }
        /// <summary>
        /// Appointment types parsed from the page definitions on first use; their order sets the
        /// dashboard categories, where getApptIndex maps type position i to slot i + 1.
        /// </summary>
        private ScheduleApptType[] _schedApptTypes;
        private ScheduleApptType[] schedApptTypes {
            get {
                if (_schedApptTypes == null) {
                    _schedApptTypes = ScheduleApptType.getScheduleApptTypes(sDefs);
                }
                return _schedApptTypes;
            }
        }
        /// <summary>
        /// Sets up the filters and starts the load. The order matters: controls exist only after
        /// InitializeComponent, the combo handlers are attached only after the combos are filled so
        /// filling them does not trigger a reload before any data is there, and run comes last so
        /// workCompleted finds every control ready.
        /// </summary>
        public repPage_sched(NORMETOAdmin _admin, Nullable<DateTime> sday, Nullable<DateTime> eday, bool _useBookingDate) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = _admin;
            this.sday = sday;
            this.eday = eday;
            useBookingDate = _useBookingDate;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            // The location filter and its label are shown only when admin reports multiple
            // locations; otherwise getLocationID returns 1.
            if (this.admin.multiLocation) {
                cmbLocation.Visible = true;
                label56.Visible = true;
                // Fills the location combo; redraw is attached afterwards so setting up its items
                // and selection does not fire it.
                this.admin.setLocs(cmbLocation, true, false, -1, false, null, false);
                cmbLocation.SelectedIndexChanged += new EventHandler(redraw);
            }
            empArr = this.admin.getAllEmps(false);
            empGroupArr = EmployeeGroup.getAllGroups(null, null, true, null).ToArray();
            // Check access level of current user and fill combobox accordingly
            if (this.admin.getSecurityAccess() != 1 || this.admin.currentEmp.getViewAnyEmployeesReport() || !admin.currentEmp.schedAppts) {
                // This text entry is neither an Employee nor a group, so getEmployeeID returns an
                // empty array for it and every filter reads that as all employees.
                comboBoxEmp.Items.Add("All Employees");
                // Only active employees who can be scheduled are listed one by one.
                foreach (Employee e in empArr) if (e.schedAppts && e.active) comboBoxEmp.Items.Add(e);
                comboBoxEmp.Items.AddRange(empGroupArr);
            } else {
                comboBoxEmp.Items.Add(this.admin.currentEmp); // if access level is Technician then combobox will only have personal names
            }
            // Set before SelectedIndexChanged is attached on the next line, so this first
            // selection does not trigger redraw.
            comboBoxEmp.SelectedIndex = 0;				// Sets Comboxbox Index to first visible item
            comboBoxEmp.SelectedIndexChanged += new EventHandler(redraw);
            // The heading shows the range as passed in, before doWork may move the end date.
            label39.Text = "Dates: " + NORMETOAdmin.displayDate(sday) + " - " + NORMETOAdmin.displayDate(eday);
            // listView2 gets the same handler in InitializeComponent; columnClick picks the list
            // to sort by visibility, not by sender.
            listView1.ColumnClick += new ColumnClickEventHandler(columnClick);
            // listView1 has only these two columns, but reload adds a third cell to each row
            // holding its key; that cell is not shown, yet listView1_DoubleClick reads it as
            // SubItems[2].
            this.addColumnHeader("Status", 550, true);
            this.addColumnHeader("Quantity", 200, false);
	        string sDefs = this.admin.readSchedPageDefs();
            // Optional captions for the two flags under keys l and m replace the Flag 1 and Flag 2
            // texts, and these captions also become the last two headers of the
            // insurance-verification export.
            string temp = CNIcomponent.getStrFromXML(sDefs, "l");
            if (temp != null && !temp.Equals("")) {
                checkBox2.Text = temp;
            }
            string temp2 = CNIcomponent.getStrFromXML(sDefs, "m");
            if (temp2 != null && !temp2.Equals("")) {
                checkBox3.Text = temp2;
            }
            // The form is shown before loading so it appears while run works in the background.
            this.Show();
            btnMarketing.Visible = schedMarketings != null && schedMarketings.Length > 0;
            // run returns at once; the summary is filled later by workCompleted.
            run();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Adds a column to listView1 only; alignL false right-aligns it, as the Quantity column
        /// does for numbers.
        /// </summary>
        private void addColumnHeader(string text, int size, bool alignL) {
            HorizontalAlignment align = HorizontalAlignment.Left;
            if (!alignL) {
                align = HorizontalAlignment.Right;
            }
            listView1.Columns.Add(text, size, align);
        }



        /// <summary>
        /// Appends one appointment to listView2 as eleven cells. listView2 has ten columns, so the
        /// last cell, the appointment's position in schedArr, is hidden, yet every listView2 action
        /// reads it back as SubItems[10]. The email cell stays empty unless chkDisplayEmail is
        /// checked, and line breaks in notes become spaces so the row stays on one line.
        /// </summary>
        private void addLV2(Schedule s, int indexInSchedArray) {
            if (s == null) return;
            string[] items = new string[11];
            items[0] = NORMETOAdmin.displayDate(s.date);
            items[1] = NORMETOAdmin.displayTime(s.time);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            items[2] = admin.getPatientName(s.acctid, out alAddWrap);
            items[3] = getEmpName(s.empid);
            items[4] = Schedule.getSchedType(schedApptTypes, s.Typec);
            items[5] = getSchedStatus(s);
            // The Next Appt. column shows the patient's next exam as admin returns it for the
            // account.
            items[6] = NORMETOAdmin.displayDate(admin.getNextExam(s.acctid, out alAddWrap));
            items[7] = getPatientEmail(s.acctid, out alAddWrap);
            items[8] = (s.notes == null ? "" : s.notes.Replace("\r\n", " "));
            items[9] = admin.getLocationName(s.locid);
            items[10] = indexInSchedArray.ToString();
            listView2.Items.Add(new ListViewItem(items));
        }

        /// <summary>
        /// Appends one reschedule row to listView4 as nine cells for eight columns; the hidden last
        /// cell is the row's position in list, read by listView4_DoubleClick_1 as SubItems[8]. The
        /// Notes column shows getReschText, the later appointments found for the patient, not the
        /// appointment notes.
        /// </summary>
        private void addLV4(SchedHelp s, int indexInSchedArray) {
            string[] items = new string[9];
            items[0] = NORMETOAdmin.displayDate(s.s.date);
            items[1] = NORMETOAdmin.displayTime(s.s.time);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            items[2] = admin.getPatientName(s.s.acctid, out alAddWrap);
            items[3] = getEmpName(s.s.empid);
            items[4] = Schedule.getSchedType(schedApptTypes, s.s.Typec);
            items[5] = getSchedStatus(s.s);
            items[6] = getPatientEmail(s.s.acctid, out alAddWrap);
            items[7] = s.getReschText();
            items[8] = indexInSchedArray.ToString();
            listView4.Items.Add(new ListViewItem(items));
        }

        /// <summary>
        /// Returns the patient's email only when the email column is on and the account is a
        /// patient; account 0 is a non-patient entry and 1 a template, so both give an empty
        /// string, as does a missing patient.
        /// </summary>
        private string getPatientEmail(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            if (!chkDisplayEmail.Checked || acctid < 2) return String.Empty;
            Patient pat = admin.getPatient(acctid, out alAddWrap);
            if (pat != null)
                return pat.getValue(Patient.pfields.Email_Address);
            else return String.Empty;
        }

        /// <summary>
        /// Prints whichever list is visible, testing them in a fixed order, together with the
        /// title, date range and the employee and location filters. When none of those lists is
        /// visible, the whole form is printed at a smaller scale after hiding the marketing panel
        /// and the bottom check boxes; checkReminder is restored afterwards from the value saved
        /// first. Nothing is printed when admin returns no printer settings.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            try {
                // Scrolls to the top so the form is drawn from its origin when printed.
                this.AutoScrollPosition = new Point(0, 0);
                CNIPrinter cp;
                System.Drawing.Printing.PrintDocument pd = new PrintDocument();
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                bool b = checkReminder.Checked;
            if (listView1.Visible) {
                cp = new CNIPrinter(null, 0.9f);
                cp.ct.Add(listView1);
                cp.ct.Add(label1);
                cp.ct.Add(label39);
                if (cmbLocation.Visible) {
                    cp.ct.Add(cmbLocation);
                    cp.ct.Add(label56);
                }
                cp.ct.Add(comboBoxEmp);
                cp.ct.Add(label2);
            }
            else if (listView3.Visible) {
                cp = new CNIPrinter(null, 0.9f);
                cp.ct.Add(listView3);
                cp.ct.Add(label1);
                cp.ct.Add(label39);
                if (cmbLocation.Visible) {
                    cp.ct.Add(cmbLocation);
                    cp.ct.Add(label56);
                }
                cp.ct.Add(comboBoxEmp);
                cp.ct.Add(label2);
            }
            else if (lvDashBoard.Visible) {
                cp = new CNIPrinter(null, 0.9f);
                cp.ct.Add(lvDashBoard);
                cp.ct.Add(label1);
                cp.ct.Add(label39);
                if (cmbLocation.Visible) {
                    cp.ct.Add(cmbLocation);
                    cp.ct.Add(label56);
                }
                cp.ct.Add(comboBoxEmp);
                cp.ct.Add(label2);
            } else if (lvBooking.Visible) {
                // The booking views print without the employee and location controls, which
                // booking mode hides.
                cp = new CNIPrinter(null, 0.9f);
                cp.ct.Add(lvBooking);
                cp.ct.Add(label1);
                cp.ct.Add(label39);
            } else if (lvBook2.Visible) {
                marketPanel.Visible = false;
                cp = new CNIPrinter(null, 0.9f);
                cp.ct.Add(lvBook2);
                cp.ct.Add(label1);
                cp.ct.Add(label39);
            }
            else {
                marketPanel.Visible = false;
                checkReminder.Visible = false;
                checkBox5.Visible = false;
                chkEmpBook.Visible = false;
                // With none of the lists visible the whole form is printed at 0.7 scale.
                cp = new CNIPrinter(this, 0.7f);
            }
            pd.PrintPage += new PrintPageEventHandler(cp.print_PrintPage);
            ppd.Document = pd;
            ppd.FormBorderStyle = FormBorderStyle.Fixed3D;
            // The preview window opens at this form's size.
            ppd.SetBounds(20, 20, this.Width, this.Height);
            PrinterSettings printersettings = admin.getPrinterSettings();
            if (printersettings != null) {
                pd.PrinterSettings = printersettings;
                pd.DefaultPageSettings = printersettings.DefaultPageSettings;
                // The ten-column booking table prints in landscape.
                if (lvBooking.Visible) pd.DefaultPageSettings.Landscape = true;
                // admin's preview setting chooses between showing the preview and printing
                // straight away.
                if (admin.getPrintPreview()) {
                    ppd.ShowDialog();
                }
                else {
                    pd.Print();
                }
            }
            checkReminder.Visible = b;
            }
            catch (InvalidPrinterException) {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Saves the visible list to a file using the same visibility order as printing; listView2
        /// goes through Utilities2 with its audit record so the patients it lists are logged as
        /// copied.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            if (listView1.Visible) Utilities.printToFile(listView1, "sched");
            else if (listView3.Visible) Utilities.printToFile(listView3, "sched");
            else if (lvDashBoard.Visible) Utilities.printToFile(lvDashBoard, "dash");
            else if (lvBooking.Visible) Utilities.printToFile(lvBooking, "booking");
            else if (lvBook2.Visible) Utilities.printToFile(lvBook2, "booking");
            else Utilities2.printToFile(listView2, "sched", null, alAddWrapListView2);
        }

        /// <summary>
        /// Back: returns from any drill-down to the summary and hides the export buttons that only
        /// apply to listView2. When the booking detail is open and booking mode is still on, it
        /// returns to the booking table instead. Many handlers call it with null arguments to reset
        /// the view, so it must not use sender or e.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            label1.Text = "Schedule Report";

            button1.Enabled = true;
            button2.Enabled = true;
            button3.Visible = false;
            FourPatCareButt.Visible = false;
            SendMSWordButt.Visible = false;
            button9.Visible = false;
            button5.Visible = false;
            printLabelsButt.Visible = false;
            checkReminder.Visible = false;
            listView2.Visible = false;
            listView3.Visible = false;
            listView4.Visible = false;
            // If the dashboard box was checked, this raises checkDashBoard_CheckedChanged, which
            // hides the dashboard and calls back into this method; the nested call finds the box
            // already unchecked, so no further event follows.
            chkDashBoard.Checked = false;
            lvDashBoard.Visible = false;
            btnBackDash.Visible = false;
            btnForwardDash.Visible = false;
            if (lvBook2.Visible && chkEmpBook.Checked) {
                label1.Text = "Employee Booking";
                lvBooking.Visible = true;
            } else {
                lvBooking.Visible = false;
                listView1.Visible = true;
                checkBox1.Visible = true;
                checkBox2.Visible = true;
                checkBox3.Visible = true;
            }
            lvBook2.Visible = false;
        }

        /// <summary>
        /// Starts the canceled-and-missed reschedule report in the background.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e) {
            runInfo(repPage_sched.runtype.resched);
        }

        /// <summary>
        /// Writes the rows of listView2 to a CSV file of appointment and demographic columns. Rows
        /// whose hidden position falls outside schedArr or whose account is below 10 are skipped,
        /// as are accounts whose patient record cannot be loaded. Each patient read and each
        /// exported appointment is collected and, with audit logging on, logged as copied after the
        /// loop.
        /// </summary>
        private void button5_Click(object sender, EventArgs e) {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.FileName = "WebSystem2.csv";
            if (dlg.ShowDialog().Equals(DialogResult.OK)) {
                try {
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapPatList = null;
                    List<AuditLog_RecordAction.AddWrapper> alAddWrapApptList = null;
                    StringBuilder sb = new StringBuilder();
                    for (int j = 0; j < listView2.Items.Count; j++) {
                        // Reads the hidden schedArr position written by addLV2.
                        int index = int.Parse(listView2.Items[j].SubItems[10].Text);
                        if (index >= schedArr.Length || schedArr[index].acctid < 10) {
                            continue;
                        }
                        Schedule s = schedArr[index];
                        bool isok = false;
                        if (j == 0) {
                            // The header is written while handling the first row of the list.
                            sb.Append("Schedid,Acctid,Date,Time,Billing Codes,Type,Status,Duration,Full Exam,Employee,Email,First,Last,Middle,Birthday,Sex,Address1,Address2,City,State,Zip,HomePH,WorkPH,CellPh,PrefCont,Version");
                            sb.AppendLine();
                        }
                        if (s.acctid != 0) {
                            AuditLog_RecordAction.AddWrapper alAddWrap = null;
                            Patient p = admin.getPatient(s.acctid, out alAddWrap);
                            // Each patient read is collected so the demographics copy is logged in
                            // one record.
                            ValneVo.Add(ref alAddWrapPatList, alAddWrap);
                            if (p != null) {
                                isok = true;
                                string[] items = new string[] {
                                    s.schedid.ToString(),
                                    s.acctid.ToString(),
                                    NORMETOAdmin.displayDate(s.date),
                                    NORMETOAdmin.displayTime(s.time),
                                    Schedule.getBillingCodesStr(s),
                                    getSchedGRPType(s.Typec),
                                    s.getSchedStatusStr(),
                                    s.duration.ToString(),
                                    getFullExam(s),
                                    getEmpName(s.empid),
                                    p.getValue("AA"),
                                    p.patient_first_name,
                                    p.patient_last_name,
                                    p.patient_middle_name,
                                    NORMETOAdmin.displayDate(p.birthday),
                                    p.patient_sex.ToString(),
                                    p.patient_address1,
                                    p.patient_address2,
                                    p.patient_city,
                                    p.patient_state,
                                    p.patient_zip,
                                    p.patient_home_phone,
                                    p.patient_work_phone,
                                    p.getCellPhone(),
                                    p.getPrefType(false),
                                    NORMETOAdmin.version
                                };
                                // writeLine quotes only fields that contain a comma.
                                writeLine(sb, items);
                            }
                        }
                        if (isok) {
                            if (AuditLog_Status.auditLogIsEnabled()) {
                                // One insert-type audit entry per exported appointment, combined
                                // into a single copy record after the loop.
                                AuditLog_RecordAction al = new AuditLog_RecordAction(s.acctid, null, false, s.schedid, null, "appts", 0L, null, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, null);
                                AuditLog_RecordAction.AddWrapper alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
                                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapApptList, alAddWrap);
                            }
                        }
                    }
                    if (AuditLog_Status.auditLogIsEnabled()) {
                        AuditLog_RecordAction.convertAndAdd(alAddWrapPatList, NORMETOAdmin.DataActionType.Copy, "Copying Patients' Demographics to Appointment export file");
                        AuditLog_RecordAction.convertAndAdd(alAddWrapApptList, NORMETOAdmin.DataActionType.Copy, "Copying Patient Appointments to Appointment export file");
                    }
                    // The file is written only after every row is built, so an exception part way
                    // leaves no file.
                    System.IO.File.WriteAllText(dlg.FileName, sb.ToString());
                }
                catch (Exception ex) {
                    MessageBox.Show("Error Occurred:" + ex);
                }
            }
        }

        /// <summary>
        /// Keeps the insurance-verification button shown exactly when the export button is.
        /// </summary>
        private void button5_VisibleChanged(object sender, EventArgs e) {
            button6.Visible = button5.Visible;
        }

        /// <summary>
        /// Writes the listed appointments to an insurance-verification CSV, then offers to clear
        /// the flags the current flag filter selects. The header is Appid, the pat_apptFields names
        /// and the two flag captions; each row is the appointment id, the values from the
        /// seven-argument getPatApptVals and Yes or No for each flag. A row that throws is logged
        /// and still ends with a line break, so later rows stay on their own lines.
        /// </summary>
        private void button6_Click(object sender, EventArgs e) {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.FileName = "InsVerify.csv";
            

            if (dlg.ShowDialog().Equals(DialogResult.OK)) {
                // Insurances loaded once for the whole export and passed to getPatApptVals.
                Insurance[] inss = admin.getInsurances();
                try {
                    AuditLog_RecordAction.AddWrapper alAddWrapPat = null;
                    StringBuilder sb = new StringBuilder();
                    if (bills == null) {
                        bills = admin.getBills();
                    }
                    for (int j = 0; j < listView2.Items.Count; j++) {
                        try {
                            if (j == 0) {
                                sb.Append("Appid,");
                                foreach (string heading in pat_apptFields) {
                                    if (heading == null) {
                                        sb.Append(',');
                                    }
                                    else if (heading.IndexOf(',') == -1) {
                                        sb.Append(heading).Append(',');
                                    }
                                    else {
                                        sb.Append('"').Append(heading).Append('"').Append(',');
                                    }
                                }
                                // Commas in the flag captions become underscores so each caption
                                // stays one CSV column.
                                sb.Append(checkBox2.Text.Replace(',', '_')).Append(",").Append(checkBox3.Text.Replace(',', '_'));
                                sb.AppendLine();
                            }
                            // The hidden schedArr position of the row.
                            int schedIndex = int.Parse(listView2.Items[j].SubItems[10].Text);
                            Schedule s = schedArr[schedIndex];
                            if (s.acctid == 0) continue;
                            AuditLog_RecordAction.AddWrapper alAddWrap = null;
                            Patient pat = admin.getPatient(s.acctid, out alAddWrap);

                            sb.Append(s.schedid).Append(',');
                            AuditLog_RecordAction.AddWrapper alAddWrapInner = null;
                            string[] values = getPatApptVals(pat, s, inss, schedApptTypes, bills, false, out alAddWrapInner);
                            // The first non-null audit record is kept and later rows add their
                            // account ids to it, so the whole export is logged as one copy.
                            if (alAddWrapPat == null && alAddWrapInner != null) alAddWrapPat = alAddWrapInner;
                            else if (alAddWrapPat != null && alAddWrapPat.auditLog != null && alAddWrapInner != null && alAddWrapInner.auditLog != null) ValneVo.AddValuesFromOther(ref alAddWrapPat.auditLog.acctidList, alAddWrapInner.auditLog.acctidList);
                            for (int i = 0; i < values.Length; i++) {
                                if (values[i] == null) {
                                    sb.Append(',');
                                }
                                else if (values[i].IndexOf(',') == -1 && values[i].IndexOf('\n') == -1 && values[i].IndexOf('\r') == -1) {
                                    sb.Append(values[i]).Append(',');
                                }
                                else {
                                    sb.Append('"').Append(values[i]).Append('"').Append(',');
                                }
                            }
                            // The flag values come last, under the two flag captions.
                            sb.Append(NORMETOAdmin.displayYesNo(s.flag)).Append(',').Append(NORMETOAdmin.displayYesNo(s.flag2));
                        }
                        catch (Exception e2) {
                            Logger.WriteError(e2);
                        }
                        // Ends the line even after an error in the row.
                        sb.AppendLine();
                    }
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapPat, NORMETOAdmin.DataActionType.Copy, "Copying", "to Appointment export file");
                    System.IO.File.WriteAllText(dlg.FileName, sb.ToString());
                    // Flag clearing reloads each listed appointment from admin, applies the same
                    // flag filter as the list, and clears only the flags whose box is checked,
                    // with Display All Flags clearing both. The copy passed for comparison is a
                    // clone of the schedArr entry, and only updates that report success are
                    // counted.
                    if (DialogResult.Yes.Equals(MessageBox.Show("Remove all of these flags?", "Remove All Flags", MessageBoxButtons.YesNo))) {
                        int i = 0;
                        for (int j = 0; j < listView2.Items.Count; j++) {
                            int index = int.Parse(listView2.Items[j].SubItems[10].Text);
                            // Works on a freshly loaded copy so changes made since the report
                            // loaded are kept.
                            Schedule news = admin.getSched(schedArr[index].schedid);
                            if ((checkBox1.Checked && (news.flag || news.flag2)) || (checkBox2.Checked && news.flag) || (checkBox3.Checked && news.flag2) || (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked)) {
                                Schedule oldSched = schedArr[index].Clone();
                                if (news.flag && (checkBox2.Checked || checkBox1.Checked))
                                    news.flag = false;
                                if (news.flag2 && (checkBox3.Checked || checkBox1.Checked))
                                    news.flag2 = false;
                                if (admin.updateSched(news, oldSched, true, true) == NORMETOAdmin.UpdateStatus.Success)
                                    i = i + 1;
                            }
                        }
                        MessageBox.Show("Total Flags Removed : " + i, "Removed Flags");
                    }
                }
                catch (Exception ej) {
                    MessageBox.Show("Problem saving file: " + ej);
                }
            }
        }

        /// <summary>
        /// Clears flags on every appointment in schedArr, not just those in a list. Each is
        /// reloaded first, and one whose account differs from the loaded copy is reported and left
        /// unchanged. Templates take part only when Include Templates is checked, and the same flag
        /// filter as the summary decides which appointments and which flags are affected.
        /// </summary>
        private void button7_Click(object sender, EventArgs e) {
            int val = 0;
            for (int i = 0; i < schedArr.Length; i++) {
                Schedule news = admin.getSched(schedArr[i].schedid);
                if(news.acctid != schedArr[i].acctid){
                    AuditLog_RecordAction.AddWrapper alAddWrapPat = null;
                    MessageBox.Show("The appointment for "+admin.getPatientName(schedArr[i].acctid, out alAddWrapPat) +" on " + NORMETOAdmin.displayDate(schedArr[i].date) + " has been switch to " + admin.getPatientName(news.acctid, out alAddWrapPat) + ".\r\n" +
                        "No changes will be made to this appointment.");
                }
                else if ((news.acctid != 1 || includeTemplates.Checked) && ((checkBox1.Checked && (news.flag || news.flag2)) || (checkBox2.Checked && news.flag) || (checkBox3.Checked && news.flag2) || (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked))) {
                    Schedule oldSched = schedArr[i].Clone();
                    if (news.flag && (checkBox2.Checked || checkBox1.Checked))
                        news.flag = false;
                    if (news.flag2 && (checkBox3.Checked || checkBox1.Checked))
                        news.flag2 = false;
                    if (admin.updateSched(news, oldSched, true, true) == NORMETOAdmin.UpdateStatus.Success)
                        val++;
                }
            }
            // The count includes only updates that reported success.
            MessageBox.Show("Total Flags Removed : " + val, "Removed Flags");
            // Unchecking the boxes raises their CheckedChanged handlers, which rebuild the
            // summary.
            checkBox1.Checked = false;
            checkBox2.Checked = false;
            checkBox3.Checked = false;
        }

        /// <summary>
        /// Runs on the worker thread started by runInfo and reads only schedArr, admin and the
        /// filters captured in ilocid and iempids. For resched it keeps patient appointments that
        /// are canceled or missed and pairs each with the patient's next exams from its date; for
        /// noMedRec it keeps patient appointments with no medical record for that date, trying the
        /// prescription record first and then the general one. Progress is the share of
        /// appointments examined, so 50 of 200 reports 25.
        /// </summary>
        public virtual void bw_DoWork(object sender, DoWorkEventArgs e) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            BackgroundWorker bw = (BackgroundWorker)sender;
            if (rtype == repPage_sched.runtype.resched) {
                list = new List<repPage_sched.SchedHelp>();
                if (schedArr != null) {
                    for (int i = 0; i < schedArr.Length; i++) {
                        bw.ReportProgress((i * 100) / schedArr.Length);
                        if (ilocid == 0 || ilocid == schedArr[i].locid)
                            if (schedArr[i].acctid > 1 && (iempids.Count == 0 || iempids.Contains(schedArr[i].empid))) {
                                int status = (int)schedArr[i].getSchedStatus();
                                if (status == (int)Schedule.SchedStatus.canceled || status == (int)Schedule.SchedStatus.missed) {
                                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                    // These exams become SchedHelp.resched, which decides whether
                                    // the appointment counts as rescheduled.
                                    Schedule[] rs = admin.getNextExams(schedArr[i].acctid, schedArr[i].date, out alAddWrap);
                                    list.Add(new repPage_sched.SchedHelp(schedArr[i], rs));
                                }
                            }
                    }
                }
            } else if (rtype == repPage_sched.runtype.noMedRec) {
                // A new list for each run, so a second run does not add to the first.
                listNoMedREcs = new List<Schedule>();
                if (schedArr != null) {
                    for (int i = 0; i < schedArr.Length; i++) {
                        bw.ReportProgress((i * 100) / schedArr.Length);
                        if (ilocid == 0 || ilocid == schedArr[i].locid)
                            if (schedArr[i].acctid > 1 && (iempids.Count == 0 || iempids.Contains(schedArr[i].empid))) {
                                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                                MedComp mc = admin.getMedCompRX(schedArr[i].acctid, schedArr[i].date, out alAddWrap);
                                if (mc == null) {
                                    mc = admin.getMedComp(schedArr[i].acctid, schedArr[i].date, out alAddWrap);
                                }
                                if (mc == null) {
                                    listNoMedREcs.Add(schedArr[i]);
                                }
                            }
                    }
                }
            }
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Runs on the UI thread and moves the progress bar to the worker's percentage.
        /// </summary>
        public virtual void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Display All Flags sets both single flag boxes to its own state and hides them while it
        /// is checked. Their handlers are detached during the change so the three updates cause one
        /// reload instead of three, then attached again.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            checkBox2.CheckedChanged -= checkBox2_CheckedChanged;
            checkBox3.CheckedChanged -= checkBox3_CheckedChanged;
            checkBox2.Checked = checkBox1.Checked;
            checkBox3.Checked = checkBox1.Checked;
            checkBox2.Visible = !checkBox1.Checked;
            checkBox3.Visible = !checkBox1.Checked;
            checkBox2.CheckedChanged += checkBox2_CheckedChanged;
            checkBox3.CheckedChanged += checkBox3_CheckedChanged;
            reload();
        }

        /// <summary>
        /// Returns from an open drill-down first, then recounts with the new flag filter; Remove
        /// All Flags is shown while any flag box is checked.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e) {
            if (button3.Visible) {
                button3_Click(null, null);
            }
            reload();
            button7.Visible = checkBox1.Checked || checkBox2.Checked || checkBox3.Checked;
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e) {
            if (button3.Visible) {
                button3_Click(null, null);
            }
            reload();
            button7.Visible = checkBox1.Checked || checkBox2.Checked || checkBox3.Checked;
        }

        /// <summary>
        /// Sorts listView1 when it is visible and listView2 otherwise, whichever list raised the
        /// click. Clicking the column sorted last flips the direction; another column keeps it.
        /// </summary>
        private void columnClick(object sender, ColumnClickEventArgs e) {
            if (pop_up == e.Column) {
                ascend = !ascend;
            }
            pop_up = e.Column;
            if (listView1.Visible)
                listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
            else
                listView2.ListViewItemSorter = new ListViewItemComparer(e.Column, ascend);
        }

        /// <summary>
        /// Runs on the worker thread started by run and loads all employees and every appointment
        /// in the range. With booking dates the end is moved one day later first, so a range ending
        /// on the 31st is passed as ending on the 1st of the next month, and the eday field keeps
        /// the moved value.
        /// </summary>
        public virtual void doWork(object sender, DoWorkEventArgs e) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            empArr = admin.getAllEmps(true, null, true);
            if (useBookingDate && eday.HasValue)
                eday = eday.Value.AddDays(1);
            // Every later filter works in memory on this array.
            schedArr = admin.getAllScheds(sday, eday, 0, 0, useBookingDate, out alAddWrap);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Writes the listed appointments to a comma-separated text file with no header and no
        /// quoting: first name, last name, appointment id, preferred contact, employee, date, time,
        /// duration and sex, then the email when the email column is on, then the birthday when
        /// there is one. Rows with account 0 are skipped; a row that fails shows a message and the
        /// loop moves on. The copy is logged with the audit record already built for listView2.
        /// </summary>
        private void FourPatCareButt_Click(object sender, EventArgs e) {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.FileName = "PatientAppts.txt";
            if (dlg.ShowDialog().Equals(DialogResult.OK)) {
                try {
                    AuditLog_RecordAction.AddWrapper alAddWrapPat = null;
                    StringBuilder sb = new StringBuilder();
                    int j = 0;
                    while (j < listView2.Items.Count) {
                        try {
                            int index = int.Parse(listView2.Items[j].SubItems[10].Text);
                            if (schedArr[index].acctid >= 1) {
                                Patient p = admin.getPatient(schedArr[index].acctid, out alAddWrapPat);
                                if (p != null) {
                                    sb.Append(p.patient_first_name).Append(',').Append(p.patient_last_name).Append(',').Append(schedArr[index].schedid).Append(',').Append(p.getPrefInfo(false, true)).Append(',').Append(getEmpName(schedArr[index].empid)).Append(',').Append(NORMETOAdmin.displayDate(schedArr[index].date)).Append(',').Append(NORMETOAdmin.displayTime(schedArr[index].time)).Append(',').Append(schedArr[index].duration).Append(',').Append(p.patient_sex).Append(',');
                                    if (chkDisplayEmail.Checked) {
                                        sb.Append(getPatientEmail(p.acctid, out alAddWrapPat)).Append(',');
                                    }
                                    if (p.birthday != null) {
                                        sb.Append(NORMETOAdmin.displayDate(p.birthday));
                                    }
                                    sb.AppendLine();
                                }
                            }
                        }
                        catch (Exception error) {
                            MessageBox.Show("Error: Problem with exporting an appointment.\r\n " + error, "Problem with an Appointment");
                        }
                        j++;
                    }
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.Copy, "Copying", "to file");
                    System.IO.File.WriteAllText(dlg.FileName, sb.ToString());
                }
                catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Finds a billing code by exact, case-sensitive id, loading the codes on first use;
        /// returns null when none matches.
        /// </summary>
        private Billing getBill(string billid) {
            if (bills == null) {
                bills = admin.getBills();
            }
            for (int i = 0; i < bills.Length; i++) {
                if (String.Equals(bills[i].billid, billid)) {
                    return bills[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the display text for an employee id. -500 is the id getBookingAgent gives online
        /// bookings and maps to Online; an unknown id returns Not Found with the id in brackets.
        /// allemps is loaded on first use and kept apart from empArr.
        /// </summary>
        public virtual string getEmpName(int empid) {
            if (empid == -500) return "Online";
            if (allemps == null) allemps = admin.getAllEmps();
            for (int i = 0; i < allemps.Length; i++) if (allemps[i].empid == empid) return allemps[i].ToString();
            return "Not Found (" + empid + ")";
        }

        private Employee[] getEmp() {
            if (comboBoxEmp.SelectedItem is Employee) {
                return new Employee[] { (Employee)comboBoxEmp.SelectedItem };
            }
            else if (comboBoxEmp.SelectedItem is NORMETOGroupItem) {
                return admin.getEmployees(((NORMETOGroupItem)comboBoxEmp.SelectedItem).ids.ToArray());
            }
            else 
                return null;
        }

        /// <summary>
        /// Returns the text TRUE when any billing code on the appointment matches a bill marked as
        /// a full exam, otherwise FALSE; codes with no matching bill are ignored.
        /// </summary>
        private string getFullExam(Schedule s) {
            string[] codes = Schedule.getBillingCodes(s);
            for (int i = 0; i < codes.Length; i++) {
                Billing bill = getBill(codes[i]);
                if (bill != null && bill.full_exam) {
                    return "TRUE";
                }
            }
            return "FALSE";
        }

        /// <summary>
        /// Returns null for id 0, meaning no insurance, and for ids not in the cached list.
        /// </summary>
        private Insurance getInsurance(int insid) {
            if (insid == 0) {
                return null;
            }
            else {
                if (ins == null) {
                    ins = admin.getInsurances();
                }
                for (int i = 0; i < ins.Length; i++) {
                    if (insid == ins[i].insid) {
                        return ins[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns 1 when admin reports a single location or nothing is selected, otherwise the
        /// selected location's id; the filters that call it treat 0 as every location.
        /// </summary>
        private int getLocationID() {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1) {
                return 1;
            }
            else
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Returns the medical-record columns of one row: the record's start date, the employee on
        /// it, then one value per field in the order of fields. A missing record gives the same
        /// number of empty strings so the row still lines up with its headers. Checkbox fields
        /// become YES when the stored value is 1 and NO otherwise. Fields that gave a value are
        /// collected so that, with auditing on, the print record lists which kinds of record data
        /// were read.
        /// </summary>
        private string[] getRecVals(MedComp medC, Field[] fields, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            List<string> temp = new List<string>();
            if (medC == null) {
                temp.Add("");
                temp.Add("");
                for (int i = 0; i < fields.Length; i++) {
                    temp.Add(string.Empty);
                }
                return temp.ToArray();
            }
            else {
                Nullable<DateTime> d = medC.startDateTime;   // We have no accurate field for "last visit" date
                temp.Add(NORMETOAdmin.displayDate(d, "MM/dd/yyyy"));
                temp.Add(getEmpName(medC.empid));
                List<Field> fieldsUsed = null;
                for (int i = 0; i < fields.Length; i++) {
                    string val = medC.getValue(fields[i].fid);
                    if (fields[i].type == Field.FieldType.checkbox) {
                        if ("1".Equals(val)) temp.Add("YES");
                        else temp.Add("NO");
                        ValneVo.Add(ref fieldsUsed, fields[i]);
                    } else if (String.IsNullOrEmpty(val)) temp.Add(string.Empty);
                    else {
                        temp.Add(val);
                        ValneVo.Add(ref fieldsUsed, fields[i]);
                    }
                }
                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(fieldsUsed)) {
                    List<NORMETOAdmin.DataType> dataTypeList = null;
                    List<NORMETOAdmin.SubDataType> list = MedComp.getSubDataTypeListForFids(false, fieldsUsed, null, out dataTypeList);
                    if (alAddWrap == null) {
                        alAddWrap = new AuditLog_RecordAction.AddWrapper(new AuditLog_RecordAction(0, new List<int>() { medC.acctid }, false, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataActionType.Print));
                        alAddWrap.auditLog.dataTypeList = new List<NORMETOAdmin.DataType>() { NORMETOAdmin.DataType.MedComp };
                        alAddWrap.auditLog.description = "MedComp data";
                    }
                    if (alAddWrap.auditLog != null) {
                        ValneVo.AddValuesFromOther(ref alAddWrap.auditLog.dataTypeList, dataTypeList);
                        ValneVo.AddValuesFromOther(ref alAddWrap.auditLog.subDataTypeList, list);
                    }
                }
                return temp.ToArray();
            }
        }

        /// <summary>
        /// Ids for the employee filter: one id for an employee, the group's ids for a group, and an
        /// empty array for All Employees, which callers read as no filter.
        /// </summary>
        private int[] getEmployeeID() {
            if (comboBoxEmp.SelectedItem is Employee) return new int[]{((Employee)comboBoxEmp.SelectedItem).empid};
            else if (comboBoxEmp.SelectedItem is NORMETOGroupItem) return ((NORMETOGroupItem)comboBoxEmp.SelectedItem).ids.ToArray();
            else return new int[0];
        }

        /// <summary>
        /// Row values for the mail merges. Insurance slots 0 to 5 are resolved to records, the
        /// referral and primary-care doctor are looked up against the patient defaults, and
        /// LinkedFields builds the row with the flag captions and marketing definitions.
        /// </summary>
        private string[] getPatApptVals(Patient pat, Schedule s, string[][] pro_ref_defs, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            Insurance primIns = getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance secIns = getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance tertIns = getInsurance(pat.getInsuranceNameWithPlan(2));
            Insurance ins4 = getInsurance(pat.getInsuranceNameWithPlan(3));
            Insurance ins5 = getInsurance(pat.getInsuranceNameWithPlan(4));
            Insurance ins6 = getInsurance(pat.getInsuranceNameWithPlan(5));

            string[] proRef = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), pro_ref_defs, true, out alAddWrap);
            string[] proCare = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.primaryCareDoc), pro_ref_defs, false, out alAddWrap);
            return LinkedFields.getPatApptValues(pat, s, schedApptTypes, empArr, null, primIns, secIns, tertIns, proRef, admin, checkBox2.Text, checkBox3.Text, ins4, ins5, ins6, proCare, getportal, null, out alAddWrap, schedMarketings);
        }

        /// <summary>
        /// Row values for the insurance-verification export: the first three insurance slots as
        /// text, empty when there is none, the appointment's employee, the employee stored under
        /// the patient's u value, and the appointment type name.
        /// </summary>
        private string[] getPatApptVals(Patient pat, Schedule s, Insurance[] ins, ScheduleApptType[] types, Billing[] bills, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            Insurance primIns = getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance secIns = getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance tertIns = getInsurance(pat.getInsuranceNameWithPlan(2));
            string makersStr = getEmpName(s.empid);
            string usersStr = getEmpName(pat.getIntValue("u"));
            string typeStr = Schedule.getSchedType(types, s.Typec);
            return Callaren.Utilities3.getPatApptVals(pat, s, (primIns == null ? "" : primIns.ToString()), (secIns == null ? "" : secIns.ToString()), (tertIns == null ? "" : tertIns.ToString()), makersStr, usersStr, typeStr, bills, out alAddWrap);
        }

        /// <summary>
        /// Builds the mail-merge rows from listView2 in its current order, skipping accounts 10 and
        /// below. When medical records are included, each row is extended with the patient's last
        /// medical record up to eday. progress is the index of the row just added; it advances only
        /// in that branch, which is the only one that uses it.
        /// </summary>
        private string[][] getPatApptValues(Field[] fields, List<Field> fieldList, List<Field> fieldListTypeSorted, bool includeMedRec, bool getportal, out AuditLog_RecordAction.AddWrapper alAddWrap) {
            alAddWrap = null;
            int progress = 0;
            List<string[]> temp = new List<string[]>();
            string[][] pro_ref_defs = admin.readPatientDefaults();
            for (int j = 0; j < listView2.Items.Count; j++) {
                int index = int.Parse(listView2.Items[j].SubItems[10].Text);
                if (schedArr[index].acctid != 0) {
                    Schedule s = schedArr[index];
                    if (s.acctid > 10) {
                        AuditLog_RecordAction.AddWrapper alAddWrapInner = null;
                        Patient p = admin.getPatient(s.acctid, out alAddWrapInner);
                        temp.Add(getPatApptVals(p, s, pro_ref_defs, getportal, out alAddWrapInner));

                        if (includeMedRec) {
                            MedComp lastMedC = admin.getLastMedComp(p.acctid, eday, out alAddWrapInner);
                            List<NORMETOAdmin.DataType> dataTypeList = null;
                            List<NORMETOAdmin.SubDataType> list = MedComp.getSubDataTypeListForFids(true, fieldList, fieldListTypeSorted, out dataTypeList);
                            AuditLog_RecordAction.AddWrapper alAddWrapMedC = null;
                            temp[progress] = LinkedFields.stringArrayCombiner(temp[progress], getRecVals(lastMedC, fields, out alAddWrapMedC));
                            progress++;
                            // Adds the record's data types to the combined audit record returned
                            // to the caller.
                            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, alAddWrapMedC);
                        }
                        
                    }
                }
            }
            return temp.ToArray();
        }

        private string getSchedGRPType(int typec) {
            return Schedule.getSchedType(schedApptTypes, typec);
        }

        /// <summary>
        /// Returns the Status column text. The checks run in order and the first match wins, so
        /// templates and non-patient entries are named before any status flag, and an appointment
        /// that is both signed in and confirmed shows Signed In.
        /// </summary>
        private string getSchedStatus(Schedule s) {
            if (s == null) {
                return "Unknown";
            }
            else if (s.acctid == 1) {
                return "Template";
            }
            else if (s.acctid == 0) {
                return "Non Patient";
            }
            else if (s.signedout) {
                return "Signed Out";
            }
            else if (s.signedin) {
                return "Signed In";
            }
            else if (s.showed) {
                return "Missed";
            }
            else if (s.cancelled) {
                return "Canceled";
            }
            else if (s.confirmed) {
                return "Confirmed";
            }
            else if (s.leftMessage)
                return "Left Message";
            else
                return "Unconfirmed";
        }

        /// <summary>
        /// Creates, places and wires every control. The summary, detail and reschedule lists share
        /// one position and size and are told apart only by Visible, and both Email columns start
        /// at width 0 until chkDisplayEmail_CheckedChanged widens them.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(repPage_sched));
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
            this.chkDashBoard = new System.Windows.Forms.CheckBox();
            this.lvDashBoard = new normeto.libs.NORMETOListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMarketing = new System.Windows.Forms.Button();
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
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.marketPanel = new System.Windows.Forms.Panel();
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
            this.label1.Location = new System.Drawing.Point(296, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 32);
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
            this.checkBox2.Location = new System.Drawing.Point(132, 1);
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
            this.checkBox3.Location = new System.Drawing.Point(132, 22);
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
            this.button4.Size = new System.Drawing.Size(276, 24);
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
            this.listView2.HideSelection = false;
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
            this.listView4.HideSelection = false;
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
            this.listView1.HideSelection = false;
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
            this.listView3.HideSelection = false;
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
            this.button10.Location = new System.Drawing.Point(282, 635);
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
            this.checkReminder.Location = new System.Drawing.Point(786, 638);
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
            // chkDashBoard
            // 
            this.chkDashBoard.AutoSize = true;
            this.chkDashBoard.Location = new System.Drawing.Point(638, 81);
            this.chkDashBoard.Name = "chkDashBoard";
            this.chkDashBoard.Size = new System.Drawing.Size(125, 20);
            this.chkDashBoard.TabIndex = 522;
            this.chkDashBoard.Text = "Show Dashboard";
            this.chkDashBoard.UseVisualStyleBackColor = true;
            this.chkDashBoard.CheckedChanged += new System.EventHandler(this.checkDashBoard_CheckedChanged);
            // 
            // lvDashBoard
            // 
            this.lvDashBoard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDashBoard.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvDashBoard.FullRowSelect = true;
            this.lvDashBoard.GridLines = true;
            this.lvDashBoard.HideSelection = false;
            this.lvDashBoard.Location = new System.Drawing.Point(7, 102);
            this.lvDashBoard.Name = "lvDashBoard";
            this.lvDashBoard.Size = new System.Drawing.Size(960, 521);
            this.lvDashBoard.TabIndex = 523;
            this.lvDashBoard.UseCompatibleStateImageBehavior = false;
            this.lvDashBoard.View = System.Windows.Forms.View.Details;
            this.lvDashBoard.Visible = false;
            this.lvDashBoard.VisibleChanged += new System.EventHandler(this.lvDashBoard_VisibleChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnMarketing);
            this.panel1.Controls.Add(this.checkBox3);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.includeTemplates);
            this.panel1.Controls.Add(this.chkDisplayEmail);
            this.panel1.Location = new System.Drawing.Point(7, 59);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(629, 42);
            this.panel1.TabIndex = 524;
            this.panel1.VisibleChanged += new System.EventHandler(this.panel1_VisibleChanged);
            // 
            // btnMarketing
            // 
            this.btnMarketing.BackColor = System.Drawing.Color.Navy;
            this.btnMarketing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMarketing.ForeColor = System.Drawing.Color.White;
            this.btnMarketing.Location = new System.Drawing.Point(7, 1);
            this.btnMarketing.Name = "btnMarketing";
            this.btnMarketing.Size = new System.Drawing.Size(92, 22);
            this.btnMarketing.TabIndex = 522;
            this.btnMarketing.Text = "Marketing";
            this.btnMarketing.UseVisualStyleBackColor = false;
            this.btnMarketing.Visible = false;
            this.btnMarketing.Click += new System.EventHandler(this.btnMarketing_Click);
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
            this.chkEmpBook.Location = new System.Drawing.Point(608, 638);
            this.chkEmpBook.Name = "chkEmpBook";
            this.chkEmpBook.Size = new System.Drawing.Size(172, 20);
            this.chkEmpBook.TabIndex = 527;
            this.chkEmpBook.Text = "Show Employee Booking";
            this.chkEmpBook.UseVisualStyleBackColor = true;
            this.chkEmpBook.CheckedChanged += new System.EventHandler(this.chkEmpBook_Checked);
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
            this.lvBooking.HideSelection = false;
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
            this.lvBook2.HideSelection = false;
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
            // checkBox5
            // 
            this.checkBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(480, 638);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(120, 20);
            this.checkBox5.TabIndex = 531;
            this.checkBox5.Text = "Show Appt Type";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged_1);
            // 
            // marketPanel
            // 
            this.marketPanel.AutoScroll = true;
            this.marketPanel.Location = new System.Drawing.Point(5, 5);
            this.marketPanel.Name = "marketPanel";
            this.marketPanel.Size = new System.Drawing.Size(285, 52);
            this.marketPanel.TabIndex = 532;
            this.marketPanel.Visible = false;
            // 
            // repPage_sched
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(992, 666);
            this.Controls.Add(this.marketPanel);
            this.Controls.Add(this.checkBox5);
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
            this.Controls.Add(this.chkDashBoard);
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

        }

        /// <summary>
        /// Drills from a summary row into listView2. The key in the row's third cell selects the
        /// appointments: in status mode 0 is non-patient blocks, 1 confirmed or signed in or out, 2
        /// unconfirmed or left message, 3 missed, 4 canceled, 5 all, 6 year-out, 7 booked online
        /// and 8 changed online; in type mode the key is the type code. The employee, flag,
        /// location and template filters of reload are applied again, and the listed patients are
        /// then logged as viewed.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e) {
            if (listView1.SelectedItems.Count == 0) return;
            // schedArr stays null until doWork finishes.
            if (schedArr == null) {
                MessageBox.Show("No schedules to show!");
            }
            else {
                listView1.Visible = false;
                button3.Visible = true;
                FourPatCareButt.Visible = true;
                SendMSWordButt.Visible = true;
                button9.Visible = true;
                button5.Visible = true;
                printLabelsButt.Visible = true;
                checkReminder.Visible = true;
                // Key written by reload into the row's third cell.
                int pos = int.Parse(listView1.SelectedItems[0].SubItems[2].Text);
                label1.Text = listView1.SelectedItems[0].SubItems[0].Text;
                alAddWrapListView2 = null;
                listView2.Items.Clear();
                int loc = getLocationID();
                List<int> iempids = new List<int>(getEmployeeID());
                List<int> alAcctid = null;
                // With Show Appt Type checked, keys are appointment type codes instead of status
                // keys.
                bool isAll = !checkBox5.Checked;
                for (int i = 0; i < schedArr.Length; i++) {
                    if (iempids.Count > 0 && !iempids.Contains(schedArr[i].empid)) continue;
                    if ((checkBox1.Checked && (schedArr[i].flag || schedArr[i].flag2)) 
                        || (checkBox2.Checked && schedArr[i].flag) 
                        || (checkBox3.Checked && schedArr[i].flag2) 
                        || (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked)
                        )
                        if(loc == 0 || loc == schedArr[i].locid)
                            if (schedArr[i].acctid != 1 || includeTemplates.Checked)
                                if (isAll) switch (pos) {
                                // Key 0, the Non-Patient row.
                                case 0:
                                    if (Schedule.SchedStatus.blockout == schedArr[i].getSchedStatus()) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                // Key 1 joins three statuses, the same way reload adds them up for
                                // the Confirmed row.
                                case 1:
                                    int schedval = (int)schedArr[i].getSchedStatus();
                                    if (schedval == (int)Schedule.SchedStatus.confirmed || schedval == (int)Schedule.SchedStatus.signedout || schedval == (int)Schedule.SchedStatus.signedin) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                case 2:
                                    int istatval = (int)schedArr[i].getSchedStatus();
                                    if (istatval == (int)Schedule.SchedStatus.unconfirmed || istatval == (int)Schedule.SchedStatus.leftmessage) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                case 3:
                                    if (Schedule.SchedStatus.missed == schedArr[i].getSchedStatus()) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                case 4:
                                    if (Schedule.SchedStatus.canceled == schedArr[i].getSchedStatus()) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                // Key 5 takes every appointment that passed the filters.
                                case 5:
                                    addLV2(schedArr[i], i);
                                    if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    break;
                                case 6:
                                    if (schedArr[i].yearOut) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                case 7:
                                    if (schedArr[i].isOnlineAppt()) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                // Key 8 lists appointments with at least one online change
                                // recorded in their online-booking data.
                                case 8:
                                    if (CNIcomponent.getIntFromXML(schedArr[i].easyappt_xml, "ea_updates") > 0) {
                                        addLV2(schedArr[i], i);
                                        if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                    }
                                    break;
                                } else if(schedArr[i].Typec == pos) {
                                    // Type mode lists only appointments whose type code equals the
                                    // row key.
                                    addLV2(schedArr[i], i);
                                    if (schedArr[i].acctid > 0) ValneVo.Add(ref alAcctid, schedArr[i].acctid);
                                }
                }
                listView2.Visible = true;
                // Only accounts above 0 go into the audit record.
                if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(alAcctid)) {
                    alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(new AuditLog_RecordAction(0, alAcctid, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.Print));
                    alAddWrapListView2.auditLog.dataTypeList = new List<NORMETOAdmin.DataType>() { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment };
                    alAddWrapListView2.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                    alAddWrapListView2.auditLog.description = "Patient Demographics and Appointment details";
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
        }

        /// <summary>
        /// Opens the selected appointment. With the WPF scheduler on, its id is handed over through
        /// a static and the main window opens the schedule at the row's date; otherwise the
        /// appointment editor opens on a freshly loaded copy.
        /// </summary>
        private void listView2_DoubleClick(object sender, EventArgs e) {

            if (listView2.SelectedItems.Count > 0) {
                int index = int.Parse(listView2.SelectedItems[0].SubItems[10].Text);
                if (NORMETOAdmin.Admin.UseWpfScheduler == true) {
                    IxraRio.Scheduler.LoadSchedid = schedArr[index].schedid;
                    admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Schedule, normeto.opti.utilities.Utilities.current_acctid, 0, NORMETOAdmin.readDate(listView2.SelectedItems[0].SubItems[0].Text)));
                } else {
                    // A fresh copy so the editor shows the current state, not the one loaded with
                    // the report.
                    Schedule s = admin.getSched(schedArr[index].schedid);
                    new schedPage_ma(admin, s, empArr, null);
                }
            }
        }

        /// <summary>
        /// Hides Remove All Flags while the detail list is shown and shows it again on return to
        /// the summary when the flag boxes are visible.
        /// </summary>
        private void listView2_VisibleChanged(object sender, EventArgs e) {
            if (listView2.Visible) {
                button7.Visible = false;
            }
            else if (checkBox1.Visible) {
                button7.Visible = true;
            }
        }

        /// <summary>
        /// Drills from a reschedule summary row into listView4. The key in the row's third cell is
        /// a statusType value, and each SchedHelp with that status is added with its position in
        /// list.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e) {
            int pos = int.Parse(listView3.SelectedItems[0].SubItems[2].Text);
            label1.Text = listView3.SelectedItems[0].SubItems[0].Text;
            listView3.Visible = false;
            alAddWrapListView4 = null;
            listView4.Items.Clear();
            List<int> alAcctid = null;
            for (int i = 0; i < list.Count; i++) {
                repPage_sched.SchedHelp sh = list[i];
                if ((int)sh.status == pos) {
                    addLV4(sh, i);
                    if (sh.s != null && sh.s.acctid > 0) ValneVo.Add(ref alAcctid, sh.s.acctid);
                }
            }
            listView4.Visible = true;

            if (AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty(alAcctid)) {
                alAddWrapListView4 = new AuditLog_RecordAction.AddWrapper(new AuditLog_RecordAction(0, alAcctid, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.Print));
                alAddWrapListView4.auditLog.dataTypeList = new List<NORMETOAdmin.DataType>() { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment };
                alAddWrapListView4.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                alAddWrapListView4.auditLog.description = "Patient Demographics and Appointment details";
                AuditLog_RecordAction.convertAndAdd2(alAddWrapListView4, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            }
        }

        /// <summary>
        /// Opens the editor on a fresh copy of the appointment found through the row's hidden
        /// position in list.
        /// </summary>
        private void listView4_DoubleClick_1(object sender, EventArgs e) {
            if (listView4.SelectedItems.Count > 0) {
                int index = int.Parse(listView4.SelectedItems[0].SubItems[8].Text);
                Schedule s = admin.getSched(list[index].s.schedid);
                new schedPage_ma(admin, s, empArr, null);
            }
        }

        /// <summary>
        /// Shared by all four lists: Delete removes the selected rows from the display only.
        /// Exports, labels and flag clearing read the rows of listView2, so rows removed there are
        /// left out of them.
        /// </summary>
        private void listView4_KeyDown(object sender, KeyEventArgs e) {
            ListView lv = (ListView)sender;
            if (e.KeyData.Equals(Keys.Delete)) {
                while (lv.SelectedItems.Count > 0) {
                    lv.Items.Remove(lv.SelectedItems[0]);
                }
            }
        }

        private void ListView4_SelectedIndexChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Handler for the employee and location combos and the email box: recomputes the dashboard
        /// when it is shown, then rebuilds the summary.
        /// </summary>
        private void redraw(object sender, EventArgs e) {
            if(lvDashBoard.Visible) checkDashBoard_CheckedChanged(null, null);
            reload();
        }

        /// <summary>
        /// Returns to the summary view and recounts it from schedArr. An appointment counts only if
        /// it passes the employee filter, every marketing filter that has a value, the flag filter,
        /// the location filter and, for templates, Include Templates. In status mode the counts go
        /// into values2; in type mode the appointments are grouped by type code instead.
        /// </summary>
        private void reload() {

            listView1.Visible = true;
            listView2.Visible = false;
            button3.Visible = false;
            button5.Visible = false;
            button6.Visible = false;
            button9.Visible = false;
            SendMSWordButt.Visible = false;
            FourPatCareButt.Visible = false;
            printLabelsButt.Visible = false;
            alAddWrapListView2 = null;
            listView2.Items.Clear();
            listView2.Visible = false;
            label1.Text = "Schedule Report";
            listView1.Items.Clear();
            int loc = getLocationID();
            List<int> iempids = new List<int>(getEmployeeID());
            bool isAll = !checkBox5.Checked;
            // values2 holds one counter per SchedStatus name followed by the ExtraColumns
            // counters, so with eight statuses the total sits at 8, YearOut at 9, EasyApptNew at
            // 10 and EasyApptChanges at 11. Indexing by the status's enum value works only while
            // those values run from 0 without gaps.
            int statuscnt = Enum.GetNames(typeof(Schedule.SchedStatus)).Length;
            int extracnt = Enum.GetNames(typeof(ExtraColumns)).Length;
            List<schedtype> listtypes = new List<schedtype>();
            List<SchedMarketingHelp> marketSearch = new List<SchedMarketingHelp>();
            // Null when the marketing panel was never built, which turns marketing filtering off.
            SchedMarketingHelp[] marketHelps = getSchedMarketHelp();
            try {
                int[] values2 = new int[statuscnt+extracnt];
                if (schedArr != null) {
                    for (int i = 0; i < schedArr.Length; i++) {
                        if (iempids.Count > 0 && !iempids.Contains(schedArr[i].empid)) continue;
                        if (marketHelps != null) {
                            bool skip = false;
                            foreach (SchedMarketingHelp sm in marketHelps) {
                                // An appointment is dropped when any filter with a value differs
                                // from its stored value for that marketing id; empty filters are
                                // ignored.
                                if(!string.IsNullOrEmpty(sm.value) && !string.Equals(sm.value, SchedMarketing.getMarketValue(sm.id, schedArr[i].marketing))){
                                    skip = true;
                                    break;
                                }
                            }
                            if (skip) continue;
                        }
                        if ((checkBox1.Checked && (schedArr[i].flag || schedArr[i].flag2))
                            || (checkBox2.Checked && schedArr[i].flag)
                            || (checkBox3.Checked && schedArr[i].flag2)
                            || (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked))
                            if (loc == 0 || loc == schedArr[i].locid)
                                if (schedArr[i].acctid != 1 || includeTemplates.Checked) {
                                    // One status counter and the total grow for every appointment
                                    // that passes.
                                    values2[(int)schedArr[i].getSchedStatus()]++;
                                    values2[statuscnt]++;
                                    if (schedArr[i].yearOut) {
                                        values2[statuscnt+(int)ExtraColumns.YearOut]++;
                                    }
                                    // Online counts only apply to patient appointments that carry
                                    // online-booking data.
                                    if (!string.IsNullOrEmpty(schedArr[i].easyappt_xml) && schedArr[i].acctid > 0) {
                                        if (schedArr[i].isOnlineAppt()) values2[statuscnt + (int)ExtraColumns.EasyApptNew]++;
                                        // Adds the number of online changes, not one per
                                        // appointment, so this row counts changes.
                                        values2[statuscnt + (int)ExtraColumns.EasyApptChanges] += CNIcomponent.getIntFromXML(schedArr[i].easyappt_xml, "ea_updates");
                                    }
                                    if (!isAll) {
                                        // Groups by type code, creating a group the first time a
                                        // code is seen.
                                        schedtype ltylast = listtypes.Find(x => x.typec == schedArr[i].Typec);
                                        if (ltylast == null) {
                                            ltylast = new schedtype(schedArr[i].Typec);
                                            listtypes.Add(ltylast);
                                        }
                                        ltylast.list.Add(schedArr[i]);
                                    }
                                }
                    }
                }
                if (!isAll) {
                    // Rows are ordered by type code, and the third cell holds the code for
                    // listView1_DoubleClick.
                    listtypes.Sort((x,y) => x.typec.CompareTo(y.typec));
                    foreach (schedtype lty in listtypes) {
                        string[] cells = new string[3];
                        cells[0] = getSchedGRPType(lty.typec);
                        // The else belongs to the inner if, so it applies only to empty names:
                        // code 0 becomes None with a leading space and any other code is reported
                        // as a missing type.
                        if (string.IsNullOrEmpty(cells[0])) if (lty.typec == 0) cells[0] = " None";
                            else cells[0] = "Missing Appt Type: " + lty.typec;
                        cells[1] = lty.list.Count.ToString();
                        cells[2] = lty.typec.ToString();
                        ListViewItem lvi = new ListViewItem(cells);
                        listView1.Items.Add(lvi);
                    }
                } else {
                    // Status mode writes nine fixed rows keyed 0 to 8, the same keys
                    // listView1_DoubleClick switches on, so the two must change together.
                    string[] cells = new string[3];
                    cells[0] = "Non-Patient";
                    cells[1] = values2[(int)Schedule.SchedStatus.blockout].ToString();
                    cells[2] = "0";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Patients - Confirmed";
                    // Confirmed includes signed-in and signed-out appointments, and Unconfirmed
                    // below includes left-message ones.
                    cells[1] = (values2[(int)Schedule.SchedStatus.confirmed] + values2[(int)Schedule.SchedStatus.signedin] + values2[(int)Schedule.SchedStatus.signedout]).ToString();
                    cells[2] = "1";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Patients - Unconfirmed";
                    cells[1] = (values2[(int)Schedule.SchedStatus.unconfirmed]+ values2[(int)Schedule.SchedStatus.leftmessage]).ToString();
                    cells[2] = "2";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Patients - Missed Appointment";
                    cells[1] = values2[(int)Schedule.SchedStatus.missed].ToString();
                    cells[2] = "3";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Patients - Canceled Appointment";
                    cells[1] = values2[(int)Schedule.SchedStatus.canceled].ToString();
                    cells[2] = "4";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "ALL Appointments";
                    cells[1] = values2[statuscnt].ToString();
                    cells[2] = "5";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Misc - Year-Out Appointments";
                    cells[1] = values2[statuscnt + (int)ExtraColumns.YearOut].ToString();
                    cells[2] = "6";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Scheduled Online Appointments";
                    cells[1] = values2[statuscnt + (int)ExtraColumns.EasyApptNew].ToString();
                    cells[2] = "7";
                    listView1.Items.Add(new ListViewItem(cells));
                    cells = new string[3];
                    cells[0] = "Changes Made Online to Appointments";
                    cells[1] = values2[statuscnt + (int)ExtraColumns.EasyApptChanges].ToString();
                    cells[2] = "8";
                    listView1.Items.Add(new ListViewItem(cells));
                }
                // Resets the direction used by the next column sort.
                ascend = false;
                // Printing and the exports stay disabled until the first summary is built.
                button1.Enabled = true;
                button2.Enabled = true;
                SendMSWordButt.Enabled = true;
                button9.Enabled = true;
                button5.Enabled = true;
            }
            catch (Exception) {
            }
        }

        private void repPage_sched_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Starts the first load: doWork runs on a worker thread and workCompleted, raised back on
        /// the UI thread, builds the summary.
        /// </summary>
        public virtual void run() {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(doWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted);
            bw.RunWorkerAsync();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Starts a background report. The location and employee filters are read here on the UI
        /// thread into ilocid and iempids, the summary and flag controls are hidden, and bw_DoWork
        /// reports progress to the bar until workCompleted2 shows the result.
        /// </summary>
        private void runInfo(repPage_sched.runtype _rtype) {
            rtype = _rtype;
            ilocid = getLocationID();
            iempids = new List<int>(getEmployeeID());
            listView1.Visible = false;
            listView2.Visible = false;
            listView3.Visible = false;
            checkBox1.Visible = false;
            checkBox2.Visible = false;
            checkBox3.Visible = false;
            button3.Visible = true;
            progressBar1.Visible = true;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(workCompleted2);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Asks whether to include medical records, then starts the document merge. MouseDown is
        /// used so the mouse button is known: a right click passes browse as true to the file
        /// prompt. Answer 1 is Yes, 2 is No and anything else cancels.
        /// </summary>
        private void SendMSWordButt_MouseDown(object sender, MouseEventArgs e) {
            int answer = normeto.opti.utilities.CustomMessageBox.ShowBox("Include Medical Records?", "Are you including medical records in your document? (Including medical records will be slower.)", new String[] { "Yes", "No", "Cancel" }, 3);
            switch (answer) {
                case 1: sendToWord(true, e.Button == System.Windows.Forms.MouseButtons.Right); break;
                case 2: sendToWord(false, e.Button == System.Windows.Forms.MouseButtons.Right); break;
                default: break;
            }
        }

        /// <summary>
        /// Builds mail-merge rows for the listed appointments and sends them to the chosen
        /// document. A file name starting with * asks for portal values as well, and the star is
        /// removed before use. Files ending in odt or ott, in any case, go to ExportToOpenOffice
        /// and all others to ExportToWord. Whether or not the merge succeeds, the user is then
        /// offered a correspondence note for every listed patient.
        /// </summary>
        private void sendToWord(bool includeMedical, bool browse) {
            string fname = admin.getOfficeFilePrompt(browse);
            if (string.IsNullOrEmpty(fname)) return;
            bool getportal = false;
            if (fname.StartsWith("*")) {
                fname = fname.Substring(1);
                getportal = true;
            }
            Field[] fields = null;
            List<string> cols = new List<string>();
            if (includeMedical)
                cols.AddRange(LinkedFields.getPatApptRecCols(ref fields, admin));
            else
                cols.AddRange(LinkedFields.getPatApptCols());
            // fieldList keeps the column order and fieldListTypeSorted is a copy sorted by field
            // type; both are used to work out the record sub-types for the audit log.
            List<Field> fieldList = NORMETOArray.ToList(fields, false);
            List<Field> fieldListTypeSorted = ValneVo.getNewList(fieldList);
            ValneVo.Sort(ref fieldListTypeSorted, Field.CompareType());
            try {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string[][] values = getPatApptValues(fields, fieldList, fieldListTypeSorted, includeMedical, getportal, out alAddWrap);
                if (fname.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || fname.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase)) {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to OpenOffice via Mail Merge");
                    new normeto.word.ExportToOpenOffice().sendToWord_mailMerge(fname, cols.ToArray(), values, NORMETOAdmin.rootDir);
                }
                else {
                    AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Mail Merge");
                    new normeto.word.ExportToWord().sendToWord_mailMerge(fname, cols.ToArray(), values, NORMETOAdmin.rootDir);
                }
            }
            catch (Exception e) {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(e);
            }
            // The accounts come from listView2 as it is now, so rows deleted with the Delete key
            // are left out.
            int[] acctids = getAcctIds();
            addCorrespondanceNotes(acctids, string.Empty);
        }

        /// <summary>
        /// Stores the accounts for the callback and opens the note popup with the given starting
        /// text; addCorrNotes runs when the popup's button is pressed. A null array opens nothing.
        /// </summary>
        private void addCorrespondanceNotes(int[] acctids, string text) {
            if (acctids == null) return;
            this.acctids = acctids;
            normeto.libs.admin_pu apu = normeto.libs.admin_pu.find_admin_pu(admin, "Add Correspondence Note", "Add a Correspondence Note to the Patient's Files:", false, new EventHandler(addCorrNotes), true);
            apu.textBox1.Text = text;
       }
        /// <summary>
        /// The sender is a control on the popup, so its Parent is the popup itself. An empty note
        /// adds nothing; otherwise each account above 1 gets a comment of kind X dated now, so
        /// non-patient entries and templates are skipped and a patient listed twice gets two notes.
        /// </summary>
        private void addCorrNotes(object sender, EventArgs e) {
            normeto.libs.admin_pu apu = (normeto.libs.admin_pu)((Control)sender).Parent;
            string txt = apu.textBox1.Text;
            apu.Close();
            if (txt.Equals(string.Empty))
                return;
            Nullable<DateTime> d = DateTime.Now;
            for (int j = 0; j < acctids.Length; j++)
                if (acctids[j] > 1)
                    admin.createCom(new Comment(0, acctids[j], d, txt, 'X'));
        }

        /// <summary>
        /// Returns the account of every listView2 row in display order, including 0, 1 and repeated
        /// accounts; callers filter as they need.
        /// </summary>
        private int[] getAcctIds() {
            int[] acctids = new int[listView2.Items.Count];
            for (int i = 0; i < acctids.Length; i++)
                acctids[i] = schedArr[int.Parse(listView2.Items[i].SubItems[10].Text)].acctid;
            return acctids;
        }
        /// <summary>
        /// Appointments without a medical record, filled by bw_DoWork for the noMedRec report.
        /// </summary>
        List<Schedule> listNoMedREcs;
        /// <summary>
        /// Employees loaded by getEmpName on first use.
        /// </summary>
        Employee[] allemps;
        /// <summary>
        /// Runs on the UI thread after doWork and builds the first summary.
        /// </summary>
        public virtual void workCompleted(object sender, RunWorkerCompletedEventArgs e) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            reload();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Shows the result of a background report. For resched it counts SchedHelp rows per status
        /// into four rows whose keys 0 to 3 follow statusType's order, read back by
        /// listView3_DoubleClick. Otherwise it lists the appointments with no medical record in
        /// listView2 and logs the listed patients as viewed.
        /// </summary>
        public virtual void workCompleted2(object sender, RunWorkerCompletedEventArgs e) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            progressBar1.Visible = false;
            if (rtype == repPage_sched.runtype.resched) {
                listView3.Items.Clear();
                listView3.Visible = true;
                // One counter per statusType value.
                int[] values = new int[4];

                try {
                        for (int i = 0; i < list.Count; i++) {
                            repPage_sched.SchedHelp sh = list[i];
                            values[(int)sh.status]++;
                        }
                    string[] labels = new string[3];
                    labels[0] = "Canceled Appointment - Re-scheduled";
                    labels[1] = values[0].ToString();
                    labels[2] = "0";
                    listView3.Items.Add(new ListViewItem(labels));
                    labels = new string[3];
                    labels[0] = "Canceled Appointment";
                    labels[1] = values[1].ToString();
                    labels[2] = "1";
                    listView3.Items.Add(new ListViewItem(labels));
                    labels = new string[3];
                    labels[0] = "Missed Appointment - Re-Schedule";
                    labels[1] = values[2].ToString();
                    labels[2] = "2";
                    listView3.Items.Add(new ListViewItem(labels));
                    labels = new string[3];
                    labels[0] = "Missed Appointment";
                    labels[1] = values[3].ToString();
                    labels[2] = "3";
                    listView3.Items.Add(new ListViewItem(labels));
                    ascend = false;
                    button1.Enabled = true;
                    button2.Enabled = true;
                }
                catch (Exception) {
                }
            } else {
                alAddWrapListView2 = null;
                listView2.Items.Clear();
                List<int> alAcctid = null;
                for (int i = 0; i < listNoMedREcs.Count; i++) {
                    // The entries are the same objects as in schedArr, so Array.IndexOf finds each
                    // one's position by reference.
                    addLV2(listNoMedREcs[i], Array.IndexOf(schedArr, listNoMedREcs[i]));
                    if (listNoMedREcs[i].acctid > 0) ValneVo.Add(ref alAcctid, listNoMedREcs[i].acctid);
                }
                listView2.Visible = true;

                if (ValneVo.NotNullOrEmpty(alAcctid) && AuditLog_Status.auditLogIsEnabled()) {
                    alAddWrapListView2 = new AuditLog_RecordAction.AddWrapper(new AuditLog_RecordAction(0, alAcctid, false, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataActionType.Print));
                    alAddWrapListView2.auditLog.dataTypeList = new List<NORMETOAdmin.DataType>() { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment };
                    alAddWrapListView2.auditLog.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                    alAddWrapListView2.auditLog.description = "Patient Demographics and Appointment details";
                    AuditLog_RecordAction.convertAndAdd2(alAddWrapListView2, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                }
            }
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Appends one CSV line: null fields become empty, fields containing a comma are wrapped in
        /// double quotes, and every field including the last is followed by a comma. For example
        /// Smith, Jr and 42 give "Smith, Jr",42, followed by the line break.
        /// </summary>
        private void writeLine(StringBuilder sb, string[] data) {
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
        }

        /// <summary>
        /// Widens or hides the Email columns of listView2 and listView4, then rebuilds, because
        /// email text is filled in only while the box is checked; rebuilding returns to the
        /// summary.
        /// </summary>
        private void chkDisplayEmail_CheckedChanged(object sender, EventArgs e) {
            if (chkDisplayEmail.Checked) {
                columnHeader17.Width = 100;
                columnHeader18.Width = 100;
            }
            else {
                columnHeader17.Width = 0;
                columnHeader18.Width = 0;
            }
            redraw(null, null);
        }

        /// <summary>
        /// Starts the background search for appointments with no medical record.
        /// </summary>
        private void button10_Click(object sender, EventArgs e) {
            runInfo(repPage_sched.runtype.noMedRec);
        }

        /// <summary>
        /// Header names written, in this order, after Appid at the top of the
        /// insurance-verification export.
        /// </summary>
        public static string[] pat_apptFields = new string[] { "CourtesyTitle", "FirstName", "MiddleName", "LastName", "Suffix", "Address1", "Address2", "City", "State", "PostalCode", "Sex", "HomePhone", "BusinessPhone", "Nickname", "SSN", "Birthday", "Balance", "EmailAddress", "NewsLetter", "Employer", "Misc", "Misc2", "PrimaryDr", "Age", "Alert", "InsNotes", "Ins1", "Ins1Id", "Ins1Pg", "Ins1Copay", "Ins1Prim", "Ins2", "Ins2Id", "Ins2Pg", "Ins2Copay", "Ins2Prim", "Ins3", "Ins3Id", "Ins3Pg", "Ins3Copay", "Ins3Prim", "ApptTime", "ApptDate", "ApptDur", "ApptType", "ApptCPT", "ApptNotes", "ApptAlerts", "ApptDr", "ApptStatus", "AcctID", "SignedIn", "SignedOut" };

        /// <summary>
        /// A type code with its appointments, used by reload to count appointments per type.
        /// </summary>
        private class schedtype {
            public int typec;
            public List<Schedule> list;
            public schedtype(int typec) {
                this.typec = typec;
                list = new List<Schedule>();
            }
        }

        /// <summary>
        /// Counters stored after the status counters in values2. Total must stay first, at offset
        /// 0, because reload reads the total directly at values2[statuscnt].
        /// </summary>
        private enum ExtraColumns { Total, YearOut, EasyApptNew, EasyApptChanges };
        /// <summary>
        /// Counter slots filled by OrderItemsVW for the RenlaTo dashboard layout.
        /// </summary>
        private enum VWFields { EG, CL, Other, NewPat, Online, SameDay, WalkIn, NoShow, PreAppt, YearOut };

        /// <summary>
        /// The background report chosen in runInfo.
        /// </summary>
        public enum runtype{resched, noMedRec};
        /// <summary>
        /// Reschedule categories; workCompleted2 counts by these values and writes rows keyed 0 to
        /// 3 in this order, and listView3_DoubleClick compares the key with them, so the order must
        /// not change.
        /// </summary>
        public enum statusType {canceled_res, canceled_none, missed_res, missed_none};
        /// <summary>
        /// A canceled or missed appointment with the patient's next exams. It counts as rescheduled
        /// when any of those exams is strictly later, on a later date or on the same date at a
        /// later time. For example, a canceled visit at 10:00 with another exam at 14:00 the same
        /// day becomes canceled_res, while one at 09:00 that day does not count.
        /// </summary>
        public class SchedHelp
        {
            public Schedule[] resched;
            public Schedule s;
            public repPage_sched.statusType status;
            public SchedHelp(Schedule _s, Schedule[] _rs)
            {
                s = _s;
                Schedule.SchedStatus status = s.getSchedStatus();
                resched = _rs;
                if (status.Equals(Schedule.SchedStatus.canceled))
                {
                    this.status = repPage_sched.statusType.canceled_none;
                    for (int i = 0; i < resched.Length; i++)
                    {
                        // Strictly later than the canceled or missed appointment, by date and then
                        // by time on the same date.
                        if (resched[i].date.Value.CompareTo(s.date.Value) > 0 || (resched[i].date.Value.Equals(s.date.Value) && resched[i].time.Value.CompareTo(s.time.Value) > 0))
                        {
                            this.status = repPage_sched.statusType.canceled_res;
                            break;
                        }
                    }
                }
                else if (status.Equals(Schedule.SchedStatus.missed))
                {
                    this.status = repPage_sched.statusType.missed_none;
                    for (int i = 0; i < resched.Length; i++)
                    {
                        if (resched[i].date.Value.CompareTo(s.date.Value) > 0 || (resched[i].date.Value.Equals(s.date.Value) && resched[i].time.Value.CompareTo(s.time.Value) > 0))
                        {
                            this.status = repPage_sched.statusType.missed_res;
                            break;
                        }
                    }
                }
            }
            /// <summary>
            /// Returns NONE when there is no later exam, otherwise every later exam as date and
            /// time, separated by commas without spaces, in the order they were returned.
            /// </summary>
            public virtual string getReschText()
            {
                if (resched == null || resched.Length == 0 || status.Equals(repPage_sched.statusType.canceled_none) || status.Equals(repPage_sched.statusType.missed_none))
                {
                    return "NONE";
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    int v = 0;
                    for (int i = 0; i < resched.Length; i++)
                    {
                        if (resched[i].date.Value.CompareTo(s.date.Value) > 0 || (resched[i].date.Value.Equals(s.date.Value) && resched[i].time.Value.CompareTo(s.time.Value) > 0))
                        {
                            if (v > 0)
                            {
                                sb.Append(',');
                            }
                            sb.Append(NORMETOAdmin.displayDate(resched[i].date) + " " + NORMETOAdmin.displayTime(resched[i].time));
                            v++;
                        }
                    }
                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Signature of the label printing routine held in printLabel.
        /// </summary>
        public delegate void printLabelEvent(NORMETOAdmin admin, Patient[] p, bool preview, PrinterSettings printersettings, bool printBillAddr);
        /// <summary>
        /// Prints address labels for the patient of every listed appointment, with billing choosing
        /// the billing address. The printer comes from admin, using the default printer when the
        /// ini setting asks for it, and without settings nothing is printed. Afterwards the user is
        /// offered a correspondence note, and when checkReminder is checked the accounts are
        /// recorded for the patient-reminders measure.
        /// </summary>
        private void printLabels(bool billing) {
            if (listView2.Items.Count != 0) {
                PrinterSettings printersettings = admin.getPrinterSettings(IniSettings.GetIniValue<bool>(IniSettings.Settings.MAILEXPORT_USE_DEFAULT_PRINTER), null,(short)1);
                if (printersettings == null) return;  
                int[] acctids = getAcctIds();
                List<Patient> plist = new List<Patient>();
                for (int i = 0; i < acctids.Length; i++) {
                    AuditLog_RecordAction.AddWrapper alAddWrap = null;
                    plist.Add(admin.getPatient(acctids[i], out alAddWrap));
                }
                Patient[] p = plist.ToArray();
                printLabel(admin, p, IniSettings.GetIniValue<bool>(IniSettings.Settings.LABEL_PRINT_PREVIEW),printersettings, billing);
 
                addCorrespondanceNotes(acctids, string.Empty);
                if (checkReminder.Checked) admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientReminders, acctids);
            }
            else
                MessageBox.Show("There are no Patients to Print", "No Labels to Print");
        }

        /// <summary>
        /// Choice 1 prints patient addresses, 2 billing addresses, and anything else cancels.
        /// </summary>
        private void printLabelsButt_Click(object sender, EventArgs e) {
            int answer = normeto.opti.utilities.CustomMessageBox.ShowBox("Print Which Address?", "Should this print the patient address or the billing address?", new String[] { "Patient Address", "Billing Address", "Cancel" }, 3);
            switch (answer) {
                case 1: printLabels(false); break;
                case 2: printLabels(true); break;
                default: break;
            }
        }

        /// <summary>
        /// Same choices as the document merge, but the rows go to an email merge.
        /// </summary>
        private void button9_MouseDown(object sender, MouseEventArgs e) {
            int answer = normeto.opti.utilities.CustomMessageBox.ShowBox("Include Medical Records?", "Are you including medical records in your document? (Including medical records will be slower.)", new String[] { "Yes", "No", "Cancel" }, 3);
            switch (answer) {
                case 1: sendToEmail(true, e.Button == System.Windows.Forms.MouseButtons.Right); break;
                case 2: sendToEmail(false, e.Button == System.Windows.Forms.MouseButtons.Right); break;
                default: break;
            }
        }

        /// <summary>
        /// Same steps as sendToWord, but always uses ExportToWord's email merge whatever the file
        /// extension, and passes the practice name.
        /// </summary>
        private void sendToEmail(bool includeMedical, bool browse) {
            string fname = admin.getOfficeFilePrompt(browse);
            if (string.IsNullOrEmpty(fname)) return;
            bool getportal = false;
            if (fname.StartsWith("*")) {
                fname = fname.Substring(1);
                getportal = true;
            }
            Field[] fields = null;
            List<string> cols = new List<string>();
            if (includeMedical)
                cols.AddRange(LinkedFields.getPatApptRecCols(ref fields, admin));
            else
                cols.AddRange(LinkedFields.getPatApptCols());
            List<Field> fieldList = NORMETOArray.ToList(fields, false);
            List<Field> fieldListTypeSorted = ValneVo.getNewList(fieldList);
            ValneVo.Sort(ref fieldListTypeSorted, Field.CompareType());
     
            try {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                string[][] values = getPatApptValues(fields, fieldList, fieldListTypeSorted, includeMedical, getportal, out alAddWrap);
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Email Merge");
                new normeto.word.ExportToWord().sendToWord_emailMerge(fname, cols.ToArray(), values, NORMETOAdmin.rootDir, admin.getComp().name);
            }
            catch (Exception e) {
                Logger.MessageBoxShow("Error Sending office document.  Make sure the latest version of Microsoft Word or OpenOffice is properly installed on this computer");
                Logger.WriteError(e);
            }
            int[] acctids = getAcctIds();
            addCorrespondanceNotes(acctids, string.Empty);
        }

        /// <summary>
        /// Fills the dashboard counters for the RenlaTo layout. Only patient appointments inside
        /// the location and employee filters count. Types 1 to 4 are exams: a canceled or missed
        /// exam adds to NoShow each time, while a kept one counts once per patient. Types 1 and 2
        /// are EG, 3 and 4 CL, and 1 and 3 also count as new patients; every other type, 0
        /// included, adds to Other.
        /// </summary>
        private void OrderItemsVW(Schedule[] s, int[] values) {
            int loc = getLocationID();
            List<int> iempids = new List<int>(getEmployeeID());
            List<int> patIds = new List<int>();
            for (int j = 0; j < s.Length; j++) {
                if(loc != 0 && s[j].locid != loc) continue;
                if (iempids.Count > 0 && !iempids.Contains(s[j].empid)) continue;
                if (s[j].acctid < 2) continue;
                if (s[j].Typec > 0 && s[j].Typec < 5) {
                    if (s[j].cancelled || s[j].showed) {
                        values[(int)VWFields.NoShow]++;
                    } else {
                        // Kept exams count once per patient, so a patient's later exams in the
                        // array are skipped.
                        if (patIds.Contains(s[j].acctid)) continue;
                        patIds.Add(s[j].acctid);
                        if (s[j].Typec == 1 || s[j].Typec == 2) values[(int)VWFields.EG]++;
                        else if (s[j].Typec == 3 || s[j].Typec == 4) values[(int)VWFields.CL]++;
                        if (s[j].Typec == 1 || s[j].Typec == 3) values[(int)VWFields.NewPat]++;
                        if (s[j].isOnlineAppt()) values[(int)VWFields.Online]++;
                        // Booked on the day of the appointment.
                        if (s[j].createdDate.Value.Date == s[j].date.Value.Date) values[(int)VWFields.SameDay]++;
                        // Year-out when the appointment is more than nine months after its
                        // booking: booked 5 January, appointment 1 November, and 5 January plus
                        // nine months is 5 October, which is earlier, so it counts.
                        if (DateTime.Compare(s[j].createdDate.Value.Date.AddMonths(9), s[j].date.Value.Date) == -1) values[(int)VWFields.YearOut]++;  
                    }
                } else values[(int)VWFields.Other]++;
            }
        }

        /// <summary>
        /// Counts patients from s who also have an appointment in a second window. It collects each
        /// account above 2 once from s, for types 4 and below inside the filters, then loads every
        /// appointment between the given sday and eday and counts how many of those accounts appear
        /// there. Returns 0 when either list is empty.
        /// </summary>
        private int getNumYearOut(Schedule[] s, Nullable<DateTime> sday, Nullable<DateTime> eday, int locid, List<int> empids) {
            if (!NORMETOArray.NotNullOrEmpty(s)) return 0;
            List<int> acctids = new List<int>();
            for (int j = 0; j < s.Length; j++) {
                if (locid != 0 && s[j].locid != locid) continue;
                if (empids.Count > 0 && !empids.Contains(s[j].empid)) continue;
                if (s[j].Typec > 4) continue;
                if (s[j].acctid > 2 && !acctids.Contains(s[j].acctid)) acctids.Add(s[j].acctid);
            }
            if (!ValneVo.NotNullOrEmpty(acctids)) return 0;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The second window is loaded again from admin, without the location and employee
            // filters applied above.
            Schedule[] s2 = admin.getAllScheds(sday, eday, 0, 0, out alAddWrap);
            List<int> acctids2 = new List<int>();
            for (int j = 0; j < s2.Length; j++)
                if (s2[j].acctid > 2 && !acctids2.Contains(s2[j].acctid) && acctids.Contains(s2[j].acctid))
                    acctids2.Add(s2[j].acctid);
            return acctids2.Count;
        }

        /// <summary>
        /// Builds the dashboard comparing a window with the same window one year earlier. On first
        /// use the columns are added and the window starts as the report range. The current window
        /// reuses schedArr while it still equals the report range and otherwise loads its own
        /// appointments; last year is always loaded. The RenlaTo layout shows exam counts and
        /// shares from OrderItemsVW, other layouts one row per appointment type plus totals from
        /// OrderItems, and unchecking returns to the summary through button3_Click.
        /// </summary>
        private void checkDashBoard_CheckedChanged(object sender, EventArgs e) {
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

            Schedule[] scs = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Reuses the loaded appointments while the window has not been moved.
            if (dashsdate.Value == sday.Value && dashedate.Value == eday.GetValueOrDefault()) scs = schedArr;
            else scs = admin.getAllScheds(dashsdate, dashedate, 0, 0, out alAddWrap);
            // Last year's window is the same dates shifted back one year.
            Schedule[] scs2 = admin.getAllScheds(dashsdate.Value.AddYears(-1), dashedate.Value.AddYears(-1), 0, 0, out alAddWrap);
            List<int> iempids = new List<int>();
            iempids.AddRange(getEmployeeID());
            int loc = getLocationID();
            // Visibility follows the box; lvDashBoard_VisibleChanged then hides or restores the
            // other controls.
            lvDashBoard.Visible = chkDashBoard.Checked;
            if (chkDashBoard.Checked) {
                lvDashBoard.Items.Clear();
                // The RenlaTo layout is chosen from CrystalGUI's current version value.
                if (CrystalGUI.currentVersion == CrystalGUI.Version.RenlaTo) {
                    int[] vals = new int[Enum.GetNames(typeof(VWFields)).Length];
                    int[] vals2 = new int[vals.Length];
                    OrderItemsVW(scs, vals);
                    OrderItemsVW(scs2, vals2);
                    setDashItem(lvDashBoard, "EG (New/Existing)", vals[(int)VWFields.EG], vals2[(int)VWFields.EG], false);
                    setDashItem(lvDashBoard, "CL (New/Existing)", vals[(int)VWFields.CL], vals2[(int)VWFields.CL], false);
                    setDashItem(lvDashBoard, "Other (ALL Other Appts w/ Patient)", vals[(int)VWFields.Other], vals2[(int)VWFields.Other], false);
                    setDashItem(lvDashBoard, "% New Patients ((EG New+CL New)/Total Exams)", vals[(int)VWFields.NewPat], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.NewPat], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    setDashItem(lvDashBoard, "% CL Patients ((CL New+Ex)/Total Exams)", vals[(int)VWFields.CL], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.CL], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    setDashItem(lvDashBoard, "% Online Booked (Online/Total Exams)", vals[(int)VWFields.Online], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.Online], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    setDashItem(lvDashBoard, "% Exams Same Day (Booked Same Day/Total Exams)", vals[(int)VWFields.SameDay], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.SameDay], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    setDashItem(lvDashBoard, "% Walk-Ins (Same Day-Online/Total Exams)", vals[(int)VWFields.SameDay] - vals[(int)VWFields.Online], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.SameDay] - vals2[(int)VWFields.Online], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    setDashItem(lvDashBoard, "% No Show & Canceled (Missed/(Total Exams + Missed))", vals[(int)VWFields.NoShow], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG] + vals[(int)VWFields.NoShow]), vals2[(int)VWFields.NoShow], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG] + vals2[(int)VWFields.NoShow]), false);
                    setDashItem(lvDashBoard, "% Year Out confirmed (Scheduled from Last Year/ Total exams)", vals[(int)VWFields.YearOut], (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), vals2[(int)VWFields.YearOut], (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                    // Next-year share: this period's patients are looked up from nine months after
                    // the start to fifteen months after the end, and last year's patients from
                    // three months before to three months after the report range, about one year
                    // after their own period. For a January report that is October to the
                    // following April for this year, and the October before to the April after
                    // this January for last year.
                    setDashItem(lvDashBoard, "% Year Out (Scheduled for Next Year/ Total exams)", getNumYearOut(scs, sday.Value.AddMonths(9), eday.Value.AddMonths(15), loc, iempids), (vals[(int)VWFields.CL] + vals[(int)VWFields.EG]), getNumYearOut(scs2, sday.Value.AddMonths(-3), eday.Value.AddMonths(3), loc, iempids), (vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG]), false);
                } else {
                    // Slot 0 counts appointments with no or unknown type; slot i + 1 counts
                    // schedApptTypes[i].
                    int[] cats = new int[schedApptTypes.Length + 1];
                    int[] cats2 = new int[cats.Length];
                    int totappts, newpat, online, sameday, walkins, noshows, lastyear, nextyear, totpat;
                    OrderItems(scs, cats, out totappts, out newpat, out online, out sameday, out walkins, out noshows, out lastyear, out nextyear, out totpat);
                    int totappts2, newpat2, online2, sameday2, walkins2, noshows2, lastyear2, nextyear2, totpat2;
                    OrderItems(scs2, cats2, out totappts2, out newpat2, out online2, out sameday2, out walkins2, out noshows2, out lastyear2, out nextyear2, out totpat2);

                    for (int i = 0; i < cats.Length; i++) {
                        string type;
                        if (i == 0) type = "NONE";
                        else type = schedApptTypes[i - 1].text;

                        // Type rows with no appointments in either year are left out.
                        setDashItem(lvDashBoard, type, cats[i], cats2[i], true);
                    }
                    setDashItem(lvDashBoard, "ALL Appointments", totappts, totappts2, false);
                    setDashItem(lvDashBoard, "Online Appointments", online, online2, true);
                    setDashItem(lvDashBoard, "% Online", online, totappts, online2, totappts2, true);
                    setDashItem(lvDashBoard, "Same Day", sameday, sameday2, false);
                    setDashItem(lvDashBoard, "Walk-Ins", walkins, walkins2, false);
                    setDashItem(lvDashBoard, "No Shows and Cancels", noshows, noshows2, false);
                    setDashItem(lvDashBoard, "Year Out", lastyear, lastyear2, false);
                    setDashItem(lvDashBoard, "% Year Out", lastyear, totappts, lastyear2, totappts2, false);
                    // Here the second window is the dashboard window itself.
                    setDashItem(lvDashBoard, "% Scheduled next year", getNumYearOut(scs, dashsdate, dashedate, loc, iempids), totpat, getNumYearOut(scs2, dashsdate, dashedate, loc, iempids), totpat2, false);
                    Utilities.generateTotals(lvDashBoard);
                }
            } else button3_Click(null, null);
        }

        /// <summary>
        /// The dashboard window, moved by the back and forward buttons.
        /// </summary>
        private Nullable<DateTime> dashsdate, dashedate;
        /// <summary>
        /// Moves the window back by the report span, eday minus sday. For a report from the 1st to
        /// the 31st the span is 30 days, so the window becomes the 2nd of the previous month to the
        /// 1st of this month.
        /// </summary>
        private void btnBackDash_Click(object sender, EventArgs e) {
            TimeSpan ts = eday.Value.Subtract(sday.Value);
            dashsdate = dashsdate.Value.Subtract(ts);
            dashedate = dashedate.Value.Subtract(ts);
            checkDashBoard_CheckedChanged(null, null);
        }
        /// <summary>
        /// Moves the window forward by the same span.
        /// </summary>
        private void btnForwardDash_Click(object sender, EventArgs e) {
            TimeSpan ts = eday.Value.Subtract(sday.Value);
            dashsdate = dashsdate.Value.Add(ts);
            dashedate = dashedate.Value.Add(ts);
            checkDashBoard_CheckedChanged(null, null);
        }
         
        /// <summary>
        /// Adds a count row with last year's count and growth as a whole percentage truncated
        /// toward zero: 120 against 100 gives 20%, 80 against 100 gives -20%, and a zero last year
        /// gives 0%. With allowNull a row where both counts are zero is skipped.
        /// </summary>
        private void setDashItem(ListView lv, string name, int current, int year, bool allowNull) {
            // Both sides of & are plain booleans, so it gives the same result as &&.
            if (allowNull && current == 0 & year == 0) return;
            lv.Items.Add(new ListViewItem(new string[]{name, current.ToString(), year.ToString(), ((year==0 ? 0 : (int)((decimal)current * 100 / year - 100))).ToString() + "%"}));
        }
        /// <summary>
        /// Adds a share row. Each year's value becomes value * 100 / denominator, truncated, or 0
        /// when the denominator is 0, and the last column is the difference in percentage points.
        /// For example 15 of 60 is 25 and 10 of 50 is 20, so the row shows 25, 20 and 5%. The skip
        /// check uses the raw values before conversion.
        /// </summary>
        private void setDashItem(ListView lv, string name, int current, int dcurrent, int year, int dyear, bool allowNull) {
            if (allowNull && current == 0 & year == 0) return;
            if (dcurrent == 0) current = 0;
            else current = current * 100 / dcurrent;
            if (dyear == 0) year = 0;
            else year = year * 100 / dyear;
            lv.Items.Add(new ListViewItem(new string[] { name, current.ToString(), year.ToString(), (current - year).ToString() + "%" }));
        }


        /// <summary>
        /// Fills the per-type slots and totals for the standard dashboard. Appointments outside the
        /// location or employee filter, deleted ones and those with account 0 or 1 are skipped, and
        /// the rest add to totappts. Canceled or missed ones add only to noshows; kept ones add to
        /// their type slot, to online, to same day, to walk-ins when booked the same day but not
        /// online, and to lastyear when marked year-out. totpat is the number of distinct patients
        /// with a kept appointment.
        /// </summary>
        private void OrderItems(Schedule[] s, int[] cats, out int totappts, out int newpat, out int online, out int sameday, out int walkins, out int noshows, out int lastyear, out int nextyear, out int totpat) {
            totpat = 0;
            newpat = 0;
            online = 0;
            sameday = 0;
            walkins = 0;
            noshows = 0;
            lastyear = 0;
            nextyear = 0;
            totappts = 0;
            int loc = getLocationID();
            List<int> pats = new List<int>();
            List<int> iempids = new List<int>(getEmployeeID());
            if (s != null) {
                for (int i = 0; i < s.Length; i++) {
                    if (loc != 0 && s[i].locid != loc) continue;
                    if (iempids.Count > 0 && !iempids.Contains(s[i].empid)) continue;
                    if (s[i].deleted) continue;
                    if (s[i].acctid > 1) totappts++;
                    else continue;
                    if (!s[i].cancelled && !s[i].showed) {
                        if (!pats.Contains(s[i].acctid)) pats.Add(s[i].acctid);
                        int index = getApptIndex(s[i].Typec);
                        cats[index]++;
                        if (s[i].isOnlineAppt()) online++;
                        // Same day compares only the date parts of booking and appointment.
                        if (s[i].createdDate.Value.Date == s[i].date.Value.Date) {
                            sameday++;
                            if (!s[i].isOnlineAppt()) walkins++;
                        }
                        if (s[i].yearOut) lastyear++;
                    } else noshows++;
                }
            }
            totpat = pats.Count;
        }

        /// <summary>
        /// Maps a type code to a dashboard slot: 0 for no type or a code not in schedApptTypes,
        /// otherwise the type's position plus one.
        /// </summary>
        private int getApptIndex(int typec) {

            if (typec == 0) return 0;
            for (int i = 0; i < schedApptTypes.Length; i++) if (typec == schedApptTypes[i].TypeID_Sched) return i + 1;
            return 0;
        }

        /// <summary>
        /// Switches booking mode on or off. On, it hides the report controls and shows the
        /// per-employee booking table. Each patient appointment goes to the group of its booking
        /// employee; each group gets a row and, when it has more than one referral text, one
        /// indented row per referral, and a Totals row ends the table. Off, it returns through
        /// button3_Click and restores the hidden controls.
        /// </summary>
        private void chkEmpBook_Checked(object sender, EventArgs e) {
            // Does nothing while the form is being disposed.
            if (IsDisposed || Disposing) return;
            if (chkEmpBook.Checked) {
                label1.Text = "Employee Booking";
                lvBooking.Visible = true;
                lvBooking.BringToFront();
                SendMSWordButt.Visible = button5.Visible = button6.Visible = FourPatCareButt.Visible = button9.Visible
                    = printLabelsButt.Visible = button3.Visible = checkReminder.Visible = button4.Visible = button10.Visible
                    = panel1.Visible = chkDashBoard.Visible = lvBook2.Visible = listView1.Visible = comboBoxEmp.Visible = label2.Visible = false;
                // The table is built only while it is empty, so later toggles reuse it.
                if (lvBooking.Items.Count == 0) {
                    List<BookCat> bc = new List<BookCat>();
                    List<Schedule> all = new List<Schedule>();

                    if (NORMETOArray.NotNullOrEmpty(schedArr)) {
                        for (int j = 0; j < schedArr.Length; j++) {
                            if (schedArr[j].acctid < 2) continue;
                            all.Add(schedArr[j]);
                     
                            // The first call loads the booking employee of every appointment in
                            // schedArr.
                            int bookempid = getBookingAgent(schedArr[j]);
                            bool found = false;
                            foreach (BookCat cat in bc) if (cat.bookempid == bookempid) {
                                    found = true;
                                    cat.addSchedule(schedArr[j]);
                                }
                            if (!found) bc.Add(new BookCat(bookempid, schedArr[j]));
                       }
                   }
                    foreach (BookCat cat in bc) {
                        string empName = getEmpName(cat.bookempid);
                        string[] referrals = cat.getReferrals();
                        lvBooking.Items.Add(BookCat.getBookLVItem(empName, cat.scs));
                        // Referral rows are added only when the group has more than one referral
                        // text.
                        if (referrals.Length > 1) {
                            foreach (string s in referrals) {
                                string s2 = s;
                                // Drops a two-character prefix ending in a comma from the referral
                                // shown; Patient Referral has no comma in second place and is kept
                                // whole.
                                if (!string.IsNullOrEmpty(s2) && s2.Length > 2 && s2[1] == ',') s2 = s.Substring(2);
                                lvBooking.Items.Add(BookCat.getBookLVItem("     " + empName + " - " + s2, cat.getScheds(s)));
                            }
                        }
                    }
                    lvBooking.Items.Add(BookCat.getBookLVItem("Totals", all));
                }
            } else {
                button3_Click(null, null);
                button4.Visible = button10.Visible = panel1.Visible = chkDashBoard.Visible = listView1.Visible = 
                    label2.Visible = comboBoxEmp.Visible = true;
            }
        }

        /// <summary>
        /// Booking employee id by appointment id, filled for all of schedArr on first use.
        /// </summary>
        private Dictionary<int, int> bookAgents;
        /// <summary>
        /// Returns -500 for online bookings, the booking employee when admin knows one, and 0
        /// otherwise.
        /// </summary>
        private int getBookingAgent(Schedule s) {
            if (bookAgents == null) {
                bookAgents = new Dictionary<int, int>();
                List<int> schedids = new List<int>();
                for (int j = 0; j < schedArr.Length; j++) {
                    schedids.Add(schedArr[j].schedid);
                    // Read as (j > 0 and j a multiple of 200) or j the last index. With 450
                    // appointments the lookups run at j = 200 with 201 ids, at 400 with 200 and at
                    // 449 with 49, and the id list is cleared after each.
                    if (j > 0 && j % 200 == 0 || j == schedArr.Length -1) {
                        admin.getSchedBookEmpid(bookAgents, schedids);
                        schedids.Clear();
                    }
                }
            }
            // Online bookings get -500 even when admin has a booking employee for them.
            if (s.isOnlineAppt()) return -500;
            if (bookAgents.ContainsKey(s.schedid)) return bookAgents[s.schedid];

            return 0;
        }

        /// <summary>
        /// Appointments grouped under one booking employee id.
        /// </summary>
        private class BookCat {
            public int bookempid;
            public List<Schedule> scs;
            public BookCat(int _bookempid, Schedule _s) {
                bookempid = _bookempid;
                scs = new List<Schedule>();
                addSchedule(_s);
            }

            /// <summary>
            /// A null referral is stored as empty text so getScheds can call StartsWith on every
            /// referral.
            /// </summary>
            public void addSchedule(Schedule s) {
                if (s.referral == null) s.referral = "";
                scs.Add(s);
             }
            /// <summary>
            /// Distinct referral texts in first-seen order; any text starting with 1, is reported
            /// as Patient Referral.
            /// </summary>
            public string[] getReferrals() {
                List<string> r = new List<string>();
                for (int i = 0; i < scs.Count; i++) {
                    string s = scs[i].referral;
                    if (s != null && s.StartsWith("1,")) s = "Patient Referral";
                    if(!r.Contains(s)) r.Add(s);
                }
                return r.ToArray();
            }
            /// <summary>
            /// Appointments whose referral equals the text, with Patient Referral also matching
            /// every referral that starts with 1,.
            /// </summary>
            public List<Schedule> getScheds(string referral) {
                List<Schedule> bc = new List<Schedule>();
                for(int i = 0; i < scs.Count; i++)
                    if (string.Equals(referral, scs[i].referral) || (string.Equals(referral, "Patient Referral") && scs[i].referral.StartsWith("1,"))) bc.Add(scs[i]);
                return bc;
            }

            public static int getStat(List<Schedule> s, statType stype) {
                int total = 0;
                for (int i = 0; i < s.Count; i++) {
                    if (stype == getStatType(s[i])) total++;
                }
                return total;
            }

            /// <summary>
            /// The first matching rule wins: deleted, then future, then canceled, then showed, else
            /// kept, so a canceled appointment still in the future counts as Future.
            /// </summary>
            public static statType getStatType(Schedule s) {
                if (s.deleted) return statType.Deleted;
                if (isFuture(s)) return statType.Future;
                if (s.cancelled) return statType.Canceled;
                if (s.showed) return statType.Showed;
                return statType.Kept;

            }
            /// <summary>
            /// Future means the appointment's date and time are after the current local time.
            /// </summary>
            public static bool isFuture(Schedule s) {
                return DateTime.Compare(DateTime.Now, s.getDateTime().Value) == -1;
            }
            public enum statType {Kept, Showed, Canceled, Deleted, Future};
            /// <summary>
            /// Builds a booking row of ten cells matching lvBooking's columns: the total, then
            /// kept, canceled, showed and future counts, each with its share of the total as a
            /// truncated percentage, the showed count sitting under Missed. Deleted appointments
            /// count in the total but in no column, so the shares can add up to less than 100; 7
            /// kept of 9 shows 77%. The list is kept in Tag for lvBooking_DoubleClick.
            /// </summary>
            public static ListViewItem getBookLVItem(string name, List<Schedule> list) {
                int total = list.Count;
                int kept = getStat(list, statType.Kept);
                int can = getStat(list, statType.Canceled);
                int sho = getStat(list, statType.Showed);
                int fut = getStat(list, statType.Future);
                ListViewItem lvi;
                if (total == 0) lvi = new ListViewItem(new string[] { name, "0", "0", "0%", "0", "0%", "0", "0%", "0", "0%" });
                else lvi = new ListViewItem(new string[] { name, total.ToString(), kept.ToString(), (kept * 100 / total).ToString() + "%", can.ToString(), (can * 100 / total).ToString() + "%", sho.ToString(), (sho * 100 / total).ToString() + "%", fut.ToString(), (fut * 100 / total).ToString() + "%" });
                lvi.Tag = list;
                return lvi;
            }
        }

        /// <summary>
        /// Opens the appointments behind a booking row in lvBook2, one row per appointment with 1
        /// in the column of its category and 0 elsewhere, plus a totals row from generateTotals.
        /// Each row's Tag keeps its appointment for lvBook2_DoubleClick.
        /// </summary>
        private void lvBooking_DoubleClick(object sender, EventArgs e) {
            List<Schedule> scs = (List<Schedule>)lvBooking.SelectedItems[0].Tag;
            if (scs == null) return;
            lvBooking.Visible = false;
            lvBook2.Items.Clear();

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            for (int i = 0; i < scs.Count; i++) {
                BookCat.statType stype = BookCat.getStatType(scs[i]);
                ListViewItem lvi = new ListViewItem(new string[] { admin.getPatientName(scs[i].acctid, out alAddWrap), ((stype == BookCat.statType.Kept) ? 1 : 0).ToString(), ((stype == BookCat.statType.Canceled) ? 1 : 0).ToString(), ((stype == BookCat.statType.Showed) ? 1 : 0).ToString(), ((stype == BookCat.statType.Future) ? 1 : 0).ToString() });
                lvi.Tag = scs[i];
                lvBook2.Items.Add(lvi);
            }
            Utilities.generateTotals(lvBook2);
            lvBook2.Visible = true;
            button3.Visible = true;
        }

        /// <summary>
        /// Opens a fresh copy of the appointment, in the WPF scheduler when it is on and otherwise
        /// in the appointment editor; rows without a Schedule in Tag are ignored.
        /// </summary>
        private void lvBook2_DoubleClick(object sender, EventArgs e) {
            if (lvBook2.SelectedItems.Count > 0 && lvBook2.SelectedItems[0].Tag != null && lvBook2.SelectedItems[0].Tag is Schedule) {
                Schedule src = admin.getSched(((Schedule)lvBook2.SelectedItems[0].Tag).schedid);
                if (normeto.libs.NORMETOAdmin.Admin.UseWpfScheduler == true) {
                    IxraRio.Scheduler.LoadSchedid = src.schedid;
                    admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Schedule, src.acctid, 0, src.date));
                } else {
                    new schedPage_ma(admin, src, empArr, null);                
                }
            }
        }

        /// <summary>
        /// Refreshes by opening a new report with the same range and booking-date setting, which
        /// loads everything again, and closing this one.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) {
            repPage_sched rs = new repPage_sched(admin, sday, eday, useBookingDate);
            Close();
        }

        /// <summary>
        /// Switches between counting by status and by appointment type: returns from a drill-down,
        /// renames the first column and rebuilds.
        /// </summary>
        private void checkBox5_CheckedChanged_1(object sender, EventArgs e) {
            if (button3.Visible) {
                button3_Click(null, null);
            }
            if(listView1.Columns.Count > 0) if (checkBox5.Checked) listView1.Columns[0].Text = "Appointment Type"; else listView1.Columns[0].Text = "Status";
            reload();
        }

        /// <summary>
        /// Reads the marketing filters from the controls btnMarketing created, whose names are m
        /// followed by the marketing id. A checked box gives 1 and an unchecked one empty text;
        /// text boxes and combos give their text. Labels have no such name and are skipped. Returns
        /// null before the panel is first built.
        /// </summary>
        private SchedMarketingHelp[] getSchedMarketHelp() {
            if (marketPanel.Controls.Count == 0) return null;
            List<SchedMarketingHelp> marketinghelp = new List<SchedMarketingHelp>();
            foreach (Control c in marketPanel.Controls) {
                string s = c.Name;
                if (string.IsNullOrEmpty(s) || !s.StartsWith("m")) continue;
                int id = int.Parse(s.Substring(1));
                string val = "";
                if (c is System.Windows.Forms.CheckBox) val = ((CheckBox)c).Checked ? "1" : "";
                else if (c is System.Windows.Forms.TextBox || c is System.Windows.Forms.ComboBox) val = c.Text;

                marketinghelp.Add(new SchedMarketingHelp { id = id, value = val });
            }

            return marketinghelp.ToArray();
        }

        /// <summary>
        /// One marketing filter: the marketing id and the required value, where empty means no
        /// filter.
        /// </summary>
        public class SchedMarketingHelp {
            public int id;
            public string value;
        }

        /// <summary>
        /// Builds the marketing filter controls on the first click, one per definition in 20-pixel
        /// steps, each named m plus its id for getSchedMarketHelp. Check boxes rebuild the summary
        /// when changed, text boxes and combos only when focus leaves them. Every click then
        /// toggles the panel and rebuilds the summary.
        /// </summary>
        private void btnMarketing_Click(object sender, EventArgs e) {
            if (marketPanel.Controls.Count == 0) {
                int y = 0;
                foreach (SchedMarketing sm in schedMarketings) {
                    int x = 0;
                    switch (sm.type) {
                        case SchedMarketing.MarketType.CheckBox:
                            CheckBox cb = new CheckBox();
                            cb.Text = sm.name;
                            cb.Name = "m" + sm.id;
                            cb.AutoSize = true;
                            cb.CheckedChanged += new EventHandler(reloadMarket);
                            cb.Location = new System.Drawing.Point(2, y);
                            marketPanel.Controls.Add(cb);
                            break;
                        case SchedMarketing.MarketType.TextBox:
                        case SchedMarketing.MarketType.Combobox:
                            if (!String.IsNullOrEmpty(sm.name)) {
                                Label label = new Label();
                                label.Text = sm.name + ":";
                                label.Location = new System.Drawing.Point(2, y);
                                label.AutoSize = true;
                                marketPanel.Controls.Add(label);
                                // The input control starts after the label.
                                x += label.Width;
                            }
                            
                            if (sm.type == SchedMarketing.MarketType.Combobox) {
                                ComboBox comboB = new ComboBox();
                                // Combo items are copied from the definition's item list.
                                foreach (object o in sm.items.ToArray()) comboB.Items.Add(o);
                                comboB.DropDownStyle = ComboBoxStyle.DropDownList;
                                comboB.Name = "m" + sm.id;
                                comboB.Width = marketPanel.Width - x - 30;
                                comboB.Location = new System.Drawing.Point(x+4, y);
                                marketPanel.Controls.Add(comboB);
                                comboB.Leave += new EventHandler(reloadMarket);

                            } else {
                                TextBox tb = new TextBox();
                                tb.Name = "m" + sm.id;
                                tb.Location = new System.Drawing.Point(x+4, y);
                                tb.Width = marketPanel.Width-x - 30;
                                marketPanel.Controls.Add(tb);
                                tb.Leave += new EventHandler(reloadMarket);
                            }
                            break;
                    }
                    y += 20;
                }
            }
            marketPanel.Visible = !marketPanel.Visible;
            reload();
        }

        /// <summary>
        /// Rebuilds the summary when a marketing filter changes.
        /// </summary>
        private void reloadMarket(object sender, EventArgs e) {
            reload();
        }

       /// <summary>
       /// Hiding the flag panel also hides the marketing panel.
       /// </summary>
       private void panel1_VisibleChanged(object sender, EventArgs e) {
           if(!panel1.Visible) marketPanel.Visible = false;
        }

       /// <summary>
       /// Shows the dashboard's navigation buttons with the dashboard; while it is shown the
       /// summary, export buttons and mode boxes are hidden, and when it is hidden the mode boxes
       /// and flag panel come back.
       /// </summary>
       private void lvDashBoard_VisibleChanged(object sender, EventArgs e) {
           btnForwardDash.Visible = btnBackDash.Visible = lvDashBoard.Visible;
           if (lvDashBoard.Visible) {
               lvDashBoard.BringToFront();
               listView1.Visible = SendMSWordButt.Visible = button5.Visible = button6.Visible = FourPatCareButt.Visible = button9.Visible
                   = printLabelsButt.Visible = button3.Visible = checkReminder.Visible = button4.Visible = button10.Visible
                   = panel1.Visible = chkEmpBook.Visible = checkBox5.Visible = lvBook2.Visible = false;
           } else {
               includeTemplates.Visible = chkDisplayEmail.Visible = panel1.Visible = button4.Visible = button10.Visible = chkEmpBook.Visible = checkBox5.Visible = true;
           }
       }
 

        private CheckBox checkBox4;

        private const string TEXT_NONE = "NONE";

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
            if (dashsdate.Value == sday.Value && dashedate.Value == eday) s = schedArr;
            else {
                AuditLog_RecordAction.AddWrapper alTest = null;
                s = admin.getAllScheds(dashsdate, dashedate, 0, 0, out alTest);
            }
            AuditLog_RecordAction.AddWrapper alTest2 = null;
            SYcvs = admin.getAllScheds(dashsdate.Value.AddYears(-1), dashedate.Value.AddYears(-1), 0, 0, out alTest2);
            List<int> iempids = new List<int>();
            iempids.AddRange(this.getEmployeeID());
            int locid = this.getLocationID();
            if (checkBox4.Checked) {
                lvDashBoard.Items.Clear();
                if (CrystalGUI.currentVersion == CrystalGUI.Version.Driving) {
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
                    setDashItem(lvDashBoard, "% Year Out (Scheduled for Next Year/ Total exams)", getNumYearOut(s, sday.Value.AddMonths(9), eday.Value.AddMonths(15), locid, iempids), vals[(int)VWFields.CL] + vals[(int)VWFields.EG], getNumYearOut(SYcvs, sday.Value.AddMonths(-3), eday.Value.AddMonths(3), locid, iempids), vals2[(int)VWFields.CL] + vals2[(int)VWFields.EG], false);
                } else {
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

                    setDashItem(lvDashBoard, "% Scheduled next year", getNumYearOut(s, dashsdate, dashedate, locid, iempids), patcount, getNumYearOut(SYcvs, dashsdate, dashedate, locid, iempids), patcount2, false);
                    // put the dashboard on top, and hide/show/refresh things
                    lvDashBoard.BringToFront();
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

        private void checkBox5_CheckedChanged(object sender, EventArgs e) {
            if (chkEmpBook.Checked) {
                if (lvBooking.Items.Count == 0) {
                    List<BookCat> bc = new List<BookCat>();
                    List<Schedule> totals = new List<Schedule>();
                    for (int i = 0; i < this.schedArr.Length; i++) {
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
                                if (!string.IsNullOrEmpty(rn) && rn.Length > 2 && rn[1] == ',')
                                    rn = r.Substring(2);
                                lvBooking.Items.Add(BookCat.getBookLVItem("     " + name + " - " + rn, b.getScheds(r)));
                            }
                        }
                    }
                    lvBooking.Items.Add(BookCat.getBookLVItem("Totals", totals));
                }
                lvBooking.Visible = true;
                lvBooking.BringToFront();
                SendMSWordButt.Visible = button5.Visible = button6.Visible =
                        FourPatCareButt.Visible = button9.Visible = printLabelsButt.Visible = button3.Visible =
                        checkReminder.Visible = button4.Visible = button10.Visible = panel1.Visible = checkBox4.Visible = lvBook2.Visible = false;
            } else {
                button3_Click(null, null);
            }
        }
    }
}
