/*
 * Shows one employee's month as a seven-column calendar grid with each day's schedule and clocked
 * time. It lets a user clock in and out for today, or an admin add, edit and remove clock entries
 * for any day. reload builds one string per day: its first character picks the cell color and a
 * '%' splits the bold day number from the detail text. AdminSchedTableStyle.Paint decodes that
 * string, and monthDown and setDayText parse the day number back out of it. reload also stamps
 * each schedule and clock record with its grid row and column, so clicks, clock buttons and menu
 * actions find their record only after a reload. Two fields steer behaviour: timeClockMode,
 * toggled by the mode button, picks user or admin controls, while mode is set to Admin in the
 * constructor; each save made here is followed by a reload.
 */
using normeto.libs;
using normeto.opti.cooldoc;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Insight3
{
    /// <summary>
    /// Derives from Callaren.AdminUserControl and overrides its reload and save; save only returns
    /// true, so records are persisted by the EmpTimeClock.save calls in the click and menu
    /// handlers.
    /// </summary>
    public class adminPage_timeClock : Callaren.AdminUserControl
    {
        /// <summary>
        /// Per-day controls are held in arrays of seven, index 0 for Sunday through 6 for Saturday,
        /// matching the tab order set in Initialize2 and the day index displayDR passes to the
        /// schedule.
        /// </summary>
        private CheckBox[] checkBox2;

        private ComboBox locationComboBox;

        private DataColumn dataColumn1;

        private DataColumn dataColumn2;

        private DataColumn dataColumn3;

        private DataColumn dataColumn4;

        private DataColumn dataColumn5;

        private DataColumn dataColumn6;

        private DataColumn dataColumn7;

        private DataGrid calendarDgv;

        /// <summary>
        /// Date of the last clicked calendar cell, set in monthDown; addMenuItem_Click uses it for
        /// a new record when no list view wrapper is available.
        /// </summary>
        public DateTime? day;

        public int edit_index;

        private ComboBox employeeComboBox;

        private DateTimePicker[] etime;

        /// <summary>
        /// Stays false until the constructor has built the controls and filled the combo boxes;
        /// displayDR does nothing while it is false, so combo events raised during setup cannot
        /// reload early.
        /// </summary>
        public bool initialzed;

        private DateTimePicker[] letime;

        private int[] lmin;

        private DateTimePicker[] ltime;

        public NORMETOAdmin admin;

        private DateTimePicker timePicker;

        private DataTable monthTable;

        /// <summary>
        /// Set to Admin in the constructor; the Admin branches of reload and monthDown, which fill
        /// cellWraps and refresh the clock panel, test this field and not timeClockMode.
        /// </summary>
        private EmpTimeClock.ControlMode mode = EmpTimeClock.ControlMode.User;

        /// <summary>
        /// Weekly schedule of the selected employee, loaded by displayDR and copied into the
        /// per-day checkboxes and pickers.
        /// </summary>
        private EmpSched sched;

        private DateTimePicker[] stime;

        private TabPage[] tabPage;

        private Button signInOutBtn;

        private GroupBox signInGroupBox;

        private Label signOutHeaderLbl;

        private Label signInHeaderLbl;

        private Label clockOutTimeLbl;

        private Label clockInTimeLbl;

        private GroupBox timeClockIndicatorGroupBox;

        private Label label22;

        private Panel panel1;

        private Label label25;

        private Panel panel6;

        private Label label26;

        private Panel panel7;

        private Label label27;

        private Panel panel8;

        /// <summary>
        /// The mode the user sees and switches with timeClockModeBtn; it decides whose records
        /// reload shows, which clock buttons appear and which context menu the list view opens.
        /// </summary>
        private EmpTimeClock.ControlMode timeClockMode = EmpTimeClock.ControlMode.None;

        private ContextMenuStrip timeClockContextMenu;

        private ToolStripMenuItem removeMenuItem;

        private ToolStripMenuItem editMenuItem;

        private ToolStripMenuItem addMenuItem;

        /// <summary>
        /// One entry per day of the displayed month, rebuilt by the Admin branch of reload; the
        /// clock buttons and the add menu find a day's grid cell by date or by index through this
        /// list.
        /// </summary>
        private List<CalendarDgvCellWrapper> cellWraps;

        private Employee[] emps;

        /// <summary>
        /// Employees with enableUserTimeClock set, filled in the constructor and by
        /// reloadEmployees; the employee combo is filled from it.
        /// </summary>
        private List<Employee> timeClockEmpList;

        private ContextMenuStrip timeClockShortContextMenu;

        private ToolStripMenuItem addMenuItem2;

        private Label label29;

        private Panel panel10;

        private Label label28;

        private Panel panel9;

        /// <summary>
        /// Guard flag: reload clears it while it builds the grid and sets it again at the end, so a
        /// reload requested while one is running returns without rebuilding.
        /// </summary>
        private bool allowReload = true;

        private Company c;

        private System.ComponentModel.IContainer components = null;

        private Button newTimeBtn;
        private Label label1;
        private Label txtDay;

        private Button timeClockModeBtn;

        /// <summary>
        /// Column (X) and row (Y) of the selected grid cell; -1 until a cell is chosen, which
        /// matches no record, so setTimeClockUI on that position finds nothing and setDayText shows
        /// NONE.
        /// </summary>
        private int? selectedX = -1;

        private int? selectedY = -1;

        /// <summary>
        /// Filled by EmpTimeClockCollection.createCollection in reload; the Rec lists hold the same
        /// wrappers as Records so reload can find a day with BinarySearch.
        /// </summary>
        private List<EmpTimeClockWrapper> etcWrapList = null;

        private List<normeto.libs.Record> etcWrapRecList = null;

        private List<EmpSchedDayWrapper> esdWrapList = null;

        private List<normeto.libs.Record> esdWrapRecList = null;

        private List<EmpSchedWrapper> esWrapList = null;

        private Label gridText;
        private Label label2;
        private ListView timeClockListView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        private ContextMenuStrip timeClockUserContextMenu;
        private ToolStripMenuItem removeMenuItem1;
        private Label label3;
        private TabControl tcTC;
        private TabPage calendarTP;
        private TabPage auditTP;
        private Label label4;
        private CheckBox chkSimpleColors;

        /// <summary>
        /// Checks access in order: the company's time clock setting, then the current employee's
        /// rights after a fresh fetch, then that at least one employee has the user time clock.
        /// Each failure shows a message box and skips building the UI, leaving the control empty.
        /// On success it builds the controls, opens on the first of the current month, fills the
        /// combo boxes with their handlers detached, reloads and applies the starting layout.
        /// </summary>
        public adminPage_timeClock(NORMETOAdmin admin)
        {
            this.admin = admin;
            c = admin.getComp();
            if (!c.enableTimeClock)
            {
                MessageBox.Show(this, "TimeClock is not enabled. Please go to Admin -> Company to turn this feature on.", "TimeClock Settings");
            }
            else
            {
                // Refetches the logged-in employee so the permission flags below come from current
                // data rather than the values held since login.
                admin.currentEmp = admin.getEmployee(admin.currentEmp.empid);
                // Worked cases: user time clock on starts in User mode even for a master admin or
                // editor; off but master admin or editTimeClock starts in Admin mode; off and
                // neither shows the access message and stops.
                bool employeeUserMode = admin.currentEmp.enableUserTimeClock;

                //If an employee does not have userTimeClock enabled, and is not a master admin or editTimeClock, then they cannot see the Admin TimeClock menu.
                if (!employeeUserMode && !admin.currentEmp.master_admin && !admin.currentEmp.editTimeClock)
                {
                    MessageBox.Show(this, "Current User does not have access to Admin->TimeClock.", "TimeClock Permissions");
                }
                else
                {
                    //If this employee is a master admin, start in Admin Mode unless this employee only has userTimeClock self access.
                    //If this employee is not a master admin, start in USER mode.
                    if (!employeeUserMode && (admin.currentEmp.master_admin || admin.currentEmp.editTimeClock))
                        timeClockMode = EmpTimeClock.ControlMode.Admin;
                    else
                        timeClockMode = EmpTimeClock.ControlMode.User;

                    //get all employees to check if they have TimeClock user admin
                    emps = this.admin.getAllEmps();
                    timeClockEmpList = new List<Employee>();

                    //Add all employees that have user time clock enabled... even if they dont have scheduling enabled.
                    foreach (Employee e in emps)
                    {
                        bool employeeUserTimeClock = e.enableUserTimeClock;
                        if (employeeUserTimeClock)
                            timeClockEmpList.Add(e);
                    }

                    //At this point, all employees that have editTimeClock=false and userTimeClock=true are employees that only have self access.
                    //We cannot store these variables per-employee, but will enable checking on the UI layer to restrict access.

                    //if no employees have TimeClock user admin, show an error and then simply return and let the page close.
                    if (timeClockEmpList.Count < 1)
                    {
                        MessageBox.Show(this, "No employees on TimeClock. Go to Admin -> Employees and switch at least one employee to a TimeClock user.", "No Employees on TimeClock");
                    }
                    else
                    {
                        // InitializeComponent must run before Initialize2 and every step below,
                        // since they use the controls and the monthTable it creates.
                        InitializeComponent();
                        Initialize2();

                        admin.currentEmp = admin.getEmployee(admin.currentEmp.empid);

                        mode = EmpTimeClock.ControlMode.Admin;
                        lmin = new int[7];
                        DateTime now = NORMETOClock.getNow();
                        // Only the year and month matter to reload, so the picker holds the first
                        // day; ValueChanged is attached after this assignment so it cannot trigger
                        // a reload before the grid is styled.
                        timePicker.Value = new DateTime(now.Year, now.Month, 1);
                        timePicker.ValueChanged += monthCalendar1_ValueChanged;
                        // Must come before any reload, because it applies the table style whose
                        // column names and painter render the day strings.
                        initDG();
                        foreach (Employee emp in timeClockEmpList)
                        {
                            // This is the same test as the filter above, so every employee in
                            // timeClockEmpList is added.
                            bool isTimeClockAdmin = emp.enableUserTimeClock;
                            if (isTimeClockAdmin)
                                employeeComboBox.Items.Add(emp);
                        }
                        // Detaching the handler keeps the index change from calling displayDR
                        // here; displayDR runs once below after setup is complete.
                        employeeComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                        if (employeeComboBox.Items.Count > 0)
                            employeeComboBox.SelectedIndex = 0;
                        employeeComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;
                        // With one location the box stays hidden and getLocationID falls back to
                        // location 1.
                        if (this.admin.multiLocation)
                        {
                            this.locationComboBox.Visible = true;
                            this.locationComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                            // The handler is detached while setLocs fills the box, so filling it
                            // does not trigger displayDR.
                            this.admin.setLocs(this.locationComboBox, false, false);
                            this.locationComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;
                        }
                        else
                        {
                            this.locationComboBox.Visible = false;
                        }

                        initialzed = true;
                        // displayDR performs the first reload now that initialzed is true;
                        // setTimeClockLayout then applies the starting mode, and its Admin and
                        // None branches reload again.
                        displayDR();
                        setTimeClockLayout(timeClockMode);

                        // Setting Checked raises chkSimpleColors_CheckedChanged, which writes the
                        // same value back to the ini file and reloads with the simple color set.
                        if (NORMETOAdmin.getIntIniValue("timeClockSimpleColors") == 1)
                            chkSimpleColors.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clocks the chosen employee in or out for today: finds today's grid cell, gets or creates
        /// that day's EmpTimeClock, takes its last TimeClock (adding a fresh one when the last is
        /// complete), stamps it through EmpTimeClock.setTimeClockLabelText2, then saves, logs and
        /// reloads. It needs today to be in cellWraps, which the User layout arranges by locking
        /// the month picker to the current month.
        /// </summary>
        private void signInOutBtn_Click(object sender, EventArgs e)
        {
            DateTime now = NORMETOClock.getNow();

            //determine current row/column then try to extract information and create a timeclock/empTimeClock object to use and save.
            CalendarDgvCellWrapper wrap = getCellWrapperFromDate(now);
            // The lookup uses the grid position reload stamped on the record; null means today has
            // no clock record yet.
            EmpTimeClock etc = getEmpTimeClockFromDataTableLoc(wrap.columnIndex.Value, wrap.rowIndex.Value);

            //first determine if there is an empTimeClock object initialized for this day... 
            //if not... create one, if so, click the latest timeclock item from its collection.
            //if that timeclock item is complete, create a new one.
            TimeClock timeClock = null;
            bool hasTimeClock = false;
            if (etc == null)
                etc = new EmpTimeClock(getEmpid(), now, "", getLocationID());



            if (ValneVo.NotNullOrEmpty(etc.TimeClockList))
            {
                // A null last slot is replaced with a new TimeClock so the Complete test below
                // cannot dereference null.
                if (etc.TimeClockList[etc.TimeClockList.Count - 1] == null)
                    etc.TimeClockList[etc.TimeClockList.Count - 1] = new TimeClock();

                if (etc.TimeClockList[etc.TimeClockList.Count - 1].Complete)
                {
                    //make a new timeclock object when clocking in again (ex. going to lunch)
                    etc.TimeClockList.Add(new TimeClock());

                    clockInTimeLbl.Text = "Not Set";
                    clockOutTimeLbl.Text = "Not Set";
                }

                // After the steps above the last entry is either the unfinished one being
                // continued or the fresh one just added.
                timeClock = etc.TimeClockList[etc.TimeClockList.Count - 1];
                hasTimeClock = true;
            }

            // Reached when the NotNullOrEmpty check fails; the new TimeClock becomes the entry to
            // stamp.
            if (!hasTimeClock)
            {
                timeClock = new TimeClock();
                etc.TimeClockList.Add(timeClock);
            }

            bool inPopulated = false;
            bool outPopulated = false;

            bool justIn = false;
            bool justOut = false;

            //Determine the state of the employee doing the clocking in/clocking out.
            //ie. Has this timeclock just clocked in? Has it just clocked out? Has it already clocked in without having also clocked out?
            EmpTimeClock.setTimeClockLabelText2(out inPopulated, out outPopulated, now, clockInTimeLbl, timeClock, EmpTimeClockWrapper.TimeClockType.ClockIn);

            // The second call, with the ClockOut type, is made only when the first reports
            // inPopulated false and outPopulated true; its outputs land in justIn and justOut.
            if (!inPopulated && outPopulated)
            {
                EmpTimeClock.setTimeClockLabelText2(out justIn, out justOut, now, clockOutTimeLbl, timeClock, EmpTimeClockWrapper.TimeClockType.ClockOut);
            }

            // The entry is marked complete only when the first call's outPopulated and the second
            // call's justOut are both true.
            if (outPopulated && justOut)
                timeClock.Complete = true;

            // The button label follows the outputs: inPopulated leads to Clock-Out and shows
            // ReClock-In in User mode, justIn leads to Clock-In and hides it.
            if (inPopulated)
            {
                signInOutBtn.Text = "Clock-Out";

                //only reclock-in can be visible when not in admin mode
                if (timeClockMode.Equals(EmpTimeClock.ControlMode.User))
                    newTimeBtn.Visible = true;
            }

            else if (justIn)
            {
                signInOutBtn.Text = "Clock-In";

                //only reclock-in can be visible when not in admin mode
                if (timeClockMode.Equals(EmpTimeClock.ControlMode.User))
                    newTimeBtn.Visible = false;
            }

            //save the etc if we just clocked in or clocked out.
            //we only need to reload if we actually clocked in already...
            if (inPopulated | justIn)
            {
                // Saving, logging and reloading happen only when inPopulated or justIn is true;
                // with both false nothing is saved by this handler.
                etc.save();

                Employee employee = admin.getEmployee(getEmpid());
                // Log sub-code 1 is written for the inPopulated case and 2 for the justIn case,
                // each with the employee id, name and the record's date.
                if (inPopulated)
                    admin.addUserLog(34, 1, employee.empid + " (" + employee.last + ", " + employee.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
                else if (justIn)
                    admin.addUserLog(34, 2, employee.empid + " (" + employee.last + ", " + employee.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);

                // Reload rebuilds the grid and, through setTimeClockUI, refreshes the labels, list
                // view and button text from the saved record.
                reload();

                //reload will call setTimeClockUI... so the new clockin/clockout dates will automatically update the list view and text boxes!!
            }
        }

        /// <summary>
        /// Starts an extra clock entry for today while the last one is still open. Only when
        /// today's record exists and its last TimeClock is not Complete does it append a new
        /// TimeClock, stamp its clock-in, save, log sub-code 1 and reload. A missing record, an
        /// empty list or a null last entry leaves everything unchanged.
        /// </summary>
        private void newTimeBtn_Click(object sender, EventArgs e)
        {
            DateTime now = NORMETOClock.getNow();

            //determine current row/column then try to extract information and create a timeclock/empTimeClock object to use and save.
            CalendarDgvCellWrapper wrap = getCellWrapperFromDate(now);
            EmpTimeClock etc = getEmpTimeClockFromDataTableLoc(wrap.columnIndex.Value, wrap.rowIndex.Value);

            //first determine if there is an empTimeClock object initialized for this day... 
            //if so, click the latest timeclock item from its collection.
            TimeClock timeClock = null;
            if (etc != null)
            {
                if (ValneVo.NotNullOrEmpty(etc.TimeClockList))
                {
                    if (etc.TimeClockList[etc.TimeClockList.Count - 1] == null)
                        return;

                    // The open entry is left as it is; the new one follows it in the list, so the
                    // day keeps both.
                    if (!etc.TimeClockList[etc.TimeClockList.Count - 1].Complete)
                    {
                        //make a new timeclock object when clocking in again (ex. going to lunch)
                        etc.TimeClockList.Add(new TimeClock());

                        clockInTimeLbl.Text = "Not Set";
                        clockOutTimeLbl.Text = "Not Set";

                        signInOutBtn.Text = "Clock-Out";
                        newTimeBtn.Visible = false;

                        timeClock = etc.TimeClockList[etc.TimeClockList.Count - 1];
                        Employee emp = admin.getEmployee(getEmpid());

                        bool inPopulated = false;
                        bool outPopulated = false;
                        EmpTimeClock.setTimeClockLabelText2(out inPopulated, out outPopulated, now, clockInTimeLbl, timeClock, EmpTimeClockWrapper.TimeClockType.ClockIn);

                        etc.save();

                        if (inPopulated)
                            admin.addUserLog(34, 1, emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + etc.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);

                        reload();
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the employee and location combo boxes, so a change in either reloads the grid
        /// and the schedule controls.
        /// </summary>
        private void employeecb_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.displayDR();
        }

        /// <summary>
        /// Fires whenever the month picker's value changes, including when setTimeClockLayout moves
        /// it to the current month.
        /// </summary>
        private void monthCalendar1_ValueChanged(object sender, EventArgs e)
        {
            this.reload();
        }

        /// <summary>
        /// Handles a mouse press on the calendar. Over a cell it selects that cell, records its
        /// column and row, and parses the day number from the cell string. A day cell shows that
        /// day's clock panel and an empty cell hides it. Presses outside cells change nothing.
        /// </summary>
        private void monthDown(object sender, MouseEventArgs e)
        {

            ContextMenu contextMenu = new ContextMenu();
            Point point = new Point(e.X, e.Y);
            DataGrid.HitTestInfo hitTestInfo = this.calendarDgv.HitTest(point);
            if (DataGrid.HitTestType.Cell.Equals(hitTestInfo.Type))
            {
                this.calendarDgv.CurrentCell = new DataGridCell(hitTestInfo.Row, hitTestInfo.Column);
                selectedY = this.calendarDgv.CurrentCell.RowNumber;
                selectedX = this.calendarDgv.CurrentCell.ColumnNumber;

                DataGridCell cell = this.calendarDgv.CurrentCell;

                // Empty slots before the first and after the last day hold DBNull, whose ToString
                // gives an empty string, so the text is empty for them.
                string cellText = this.monthTable.Rows[cell.RowNumber].ItemArray[cell.ColumnNumber].ToString();

                //find the % character. If its INT==-1 then its not a time-clock cell.
                int deliIndex = cellText.IndexOf("%");
                // The day number sits between the color character and the '%': for
                // "+12%Scheduled..." deliIndex is 3 and Substring(1, 2) gives "12".
                string cellDay = "";

                //if empty, just leave the "" in place so we know we're not clicking a valid cell.
                if (!string.IsNullOrEmpty(cellText))
                    cellDay = cellText.Substring(1, deliIndex - 1);

                // Starts from the picker's month; it is replaced with the clicked date below when
                // the cell holds a valid day.
                day = normeto.libs.NORMETOAdmin.convertDTtoSQL(this.timePicker.Value);

                if (mode.Equals(EmpTimeClock.ControlMode.Admin))
                {
                    timeClockListView.Items.Clear();

                    if (deliIndex != -1)
                    {
                        if (cellDay.isInt())
                        {
                            day = new DateTime(day.Value.Year, day.Value.Month, int.Parse(cellDay));
                            DateTime now = NORMETOClock.getNow();
                            bool isToday = false;
                            // Only an exact year, month and day match counts as today, which
                            // decides whether the clock buttons appear in User mode.
                            if (now.Year == day.Value.Year && now.Month == day.Value.Month && now.Day == day.Value.Day)
                                isToday = true;

                            setTimeClockUI(cell.ColumnNumber, cell.RowNumber, timeClockMode, isToday);
                        }
                    }
                    else
                    {
                        // Empty cell: the panel's labels, buttons and list are hidden and the
                        // selected-day text is reset.
                        signInHeaderLbl.Visible = false;
                        signOutHeaderLbl.Visible = false;
                        clockInTimeLbl.Visible = false;
                        clockOutTimeLbl.Visible = false;
                        signInOutBtn.Visible = false;
                        newTimeBtn.Visible = false;
                        timeClockListView.Visible = false;

                        txtDay.Text = "NONE";
                        gridText.Text = "";
                    }
                        
                }
            }
        }

        public void selectDateFromCalendar(DateTime date)
        { }

        /// <summary>
        /// Reloads the grid, then loads the selected employee's weekly schedule for the current
        /// location and copies each of the seven days into the per-day controls. Days off are
        /// unchecked; working days are checked and get start, end, lunch start and lunch end times.
        /// Any exception is absorbed by the empty catch, and the controls for the remaining days
        /// keep their earlier values.
        /// </summary>
        private void displayDR()
        {
            if (this.initialzed)
            {
                reload();

                try
                {
                    DateTime now = NORMETOClock.getNow();

                    this.sched = this.admin.getEmpSched(((Employee)this.employeeComboBox.SelectedItem).empid, now, this.getLocationID());
                    for (int i = 0; i < 7; i++)
                    {
                        if (!this.sched.isWorkingDay(i))
                        {
                            this.checkBox2[i].Checked = false;
                        }
                        else
                        {
                            this.checkBox2[i].Checked = true;
                            this.stime[i].Value = (DateTime)this.sched.getsTime(i);
                            this.etime[i].Value = (DateTime)this.sched.geteTime(i);
                            this.ltime[i].Value = (DateTime)this.sched.getlTime(i);
                            // Lunch end is lunch start plus the lunch length in minutes, computed
                            // by getdt.
                            this.letime[i].Value = this.getdt(this.sched.getlTime(i), this.sched.getlmin(i));
                        }
                    }
                }
                catch (Exception) { }

            }
        }
        /// <summary>
        /// Disposes the component container, which owns the three context menus created with it,
        /// then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds min minutes to the time of day of dt and keeps its date, capping the hour at 23.
        /// Example: 12:00 plus 60 gives num 780, hour 13, minute 0, so 13:00. At the cap, 23:30
        /// plus 45 gives num 1455, hour 24 capped to 23, minute 1455 % 60 = 15, so 23:15. dt must
        /// have a value.
        /// </summary>
        private DateTime getdt(DateTime? dt, int min)
        {
            int num = ((int)dt.Value.Hour) * 60 + min + ((int)dt.Value.Minute);
            int num1 = num / 60;
            if ((int)num1 >= 24)
            {
                num1 = 23;
            }
            return new DateTime(((int)dt.Value.Year), ((int)dt.Value.Month), ((int)dt.Value.Day), (int)num1, ((int)num % 60), (int)0);
        }

        /// <summary>
        /// Returns -1 when nothing, or something other than an Employee, is selected.
        /// </summary>
        private int getEmpid()
        {
            if (this.employeeComboBox.SelectedItem is Employee)
            {
                return ((Employee)this.employeeComboBox.SelectedItem).empid;
            }
            return (int)-1;
        }

        /// <summary>
        /// Location 1 is used when the company is single-location or no location is selected;
        /// otherwise the selected NORMETOLocation's locid.
        /// </summary>
        private int getLocationID()
        {
            if (!this.admin.multiLocation || this.locationComboBox.SelectedItem == null)
            {
                return (int)1;
            }
            return ((NORMETOLocation)this.locationComboBox.SelectedItem).locid;
        }

        /// <summary>
        /// Minutes since midnight; for 13:45 this is 45 + 13 * 60 = 825.
        /// </summary>
        private int getMin(DateTime d)
        {
            return d.Minute + (d.Hour * 60);
        }

        public virtual DateTime? getTime(DateTime temp)
        {
            return temp;
        }

        /// <summary>
        /// Styles the calendar grid. The style's MappingName "mt" must equal monthTable.TableName
        /// set here for the DataGrid to apply it, and the column names must match the DataColumn
        /// names from InitializeComponent. Edits and new rows are turned off on the default view,
        /// and the mouse-down handler that drives cell selection is attached.
        /// </summary>
        public virtual void initDG()
        {
            this.monthTable.TableName = "mt";
            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
            string[] strArrays = new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
            this.initTS(dataGridTableStyle, "mt", strArrays, 120, this.calendarDgv);
            dataGridTableStyle.RowHeadersVisible = false;
            dataGridTableStyle.PreferredRowHeight = 51;
            dataGridTableStyle.GridLineColor = Color.Tan;
            DataView defaultView = this.monthTable.DefaultView;
            defaultView.AllowEdit = false;
            defaultView.AllowNew = false;
            this.calendarDgv.MouseDown += new MouseEventHandler((s, e) => monthDown(s, e));
        }

        /// <summary>
        /// Builds seven tab pages, Sunday to Saturday, each holding a schedule checkbox and four
        /// hidden time pickers for start, end, lunch start and lunch end. Layout is suspended on
        /// each page while its controls are added and resumed in the final loop. displayDR later
        /// fills these controls from the employee's schedule.
        /// </summary>
        private void Initialize2()
        {
            int num = 7;
            this.checkBox2 = new CheckBox[num];
            this.tabPage = new TabPage[num];
            this.stime = new DateTimePicker[num];
            this.etime = new DateTimePicker[num];
            this.ltime = new DateTimePicker[num];
            this.letime = new DateTimePicker[num];
            Company company = c;
            for (int i = 0; i < num; i++)
            {
                this.tabPage[i] = new TabPage();
                this.tabPage[i].SuspendLayout();
                this.checkBox2[i] = new CheckBox();
                this.checkBox2[i].BackColor = SystemColors.Control;
                this.checkBox2[i].Checked = true;
                this.checkBox2[i].CheckState = CheckState.Checked;
                this.checkBox2[i].Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.checkBox2[i].Location = new Point(8, 8);
                this.checkBox2[i].Name = "checkBox2";
                this.checkBox2[i].Size = new Size(272, 16);
                this.checkBox2[i].Text = "Doctor is scheduled to work";
                this.stime[i] = new DateTimePicker();
                this.stime[i].CustomFormat = "h:mm tt";
                this.stime[i].Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.stime[i].Format = DateTimePickerFormat.Custom;
                this.stime[i].Location = new Point(20, 50);
                this.stime[i].BringToFront();
                this.stime[i].ShowUpDown = true;
                this.stime[i].Size = new Size(88, 22);
                this.stime[i].Text = " 8:00 AM";
                this.stime[i].Visible = false;
                this.etime[i] = new DateTimePicker();
                this.etime[i].CustomFormat = "h:mm tt";
                this.etime[i].Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.etime[i].Format = DateTimePickerFormat.Custom;
                this.etime[i].Location = new Point(160, 50);
                this.etime[i].ShowUpDown = true;
                this.etime[i].Size = new Size(88, 22);
                this.etime[i].Text = " 5:00 PM";
                this.etime[i].Visible = false;
                this.ltime[i] = new DateTimePicker();
                this.ltime[i].CustomFormat = "h:mm tt";
                this.ltime[i].Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.ltime[i].Format = DateTimePickerFormat.Custom;
                this.ltime[i].Location = new Point(20, 100);
                this.ltime[i].ShowUpDown = true;
                this.ltime[i].Size = new Size(88, 22);
                this.ltime[i].Text = " 12:00 PM";
                this.ltime[i].Visible = false;
                this.letime[i] = new DateTimePicker();
                this.letime[i].CustomFormat = "h:mm tt";
                this.letime[i].Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.letime[i].Format = DateTimePickerFormat.Custom;
                this.letime[i].Location = new Point(160, 100);
                this.letime[i].ShowUpDown = true;
                this.letime[i].Size = new Size(88, 22);
                this.letime[i].Text = " 1:00 PM";
                this.letime[i].Visible = false;
                Control[] controlArray = new Control[] { this.checkBox2[i], this.stime[i], this.etime[i], this.ltime[i], this.letime[i] };
                this.tabPage[i].Controls.AddRange(controlArray);
                Control[] controlArray1 = new Control[] { this.tabPage[i] };
            }
            this.tabPage[0].Location = new Point(4, 29);
            this.tabPage[0].Name = "tabPage";
            this.tabPage[0].Size = new Size(416, 119);
            this.tabPage[0].TabIndex = 0;
            this.tabPage[0].Text = "Sun";
            this.tabPage[1].Location = new Point(4, 29);
            this.tabPage[1].Name = "tabPage2";
            this.tabPage[1].Size = new Size(416, 119);
            this.tabPage[1].TabIndex = 1;
            this.tabPage[1].Text = "Mon";
            this.tabPage[2].Location = new Point(4, 29);
            this.tabPage[2].Name = "tabPage3";
            this.tabPage[2].Size = new Size(416, 119);
            this.tabPage[2].TabIndex = 2;
            this.tabPage[2].Text = "Tues";
            this.tabPage[3].Location = new Point(4, 29);
            this.tabPage[3].Name = "tabPage4";
            this.tabPage[3].Size = new Size(416, 119);
            this.tabPage[3].TabIndex = 3;
            this.tabPage[3].Text = "Wed";
            this.tabPage[4].Location = new Point(4, 29);
            this.tabPage[4].Name = "tabPage5";
            this.tabPage[4].Size = new Size(416, 119);
            this.tabPage[4].TabIndex = 4;
            this.tabPage[4].Text = "Thur";
            this.tabPage[5].Location = new Point(4, 29);
            this.tabPage[5].Name = "tabPage6";
            this.tabPage[5].Size = new Size(416, 119);
            this.tabPage[5].TabIndex = 5;
            this.tabPage[5].Text = "Fri";
            this.tabPage[6].Location = new Point(4, 29);
            this.tabPage[6].Name = "tabPage7";
            this.tabPage[6].Size = new Size(416, 119);
            this.tabPage[6].TabIndex = 6;
            this.tabPage[6].Text = "Sat";
            for (int j = 0; j < num; j++)
            {
                this.tabPage[j].ResumeLayout(false);
            }
        }


        /// <summary>
        /// Builds the layout: the seven-column monthTable the grid binds to, the calendar, month
        /// picker, combo boxes and color legend, the clock panel with its list view, and three
        /// context menus owned by components. The grid's table style and the month picker handler
        /// are added afterwards by initDG and the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.monthTable = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.employeeComboBox = new System.Windows.Forms.ComboBox();
            this.signInGroupBox = new System.Windows.Forms.GroupBox();
            this.newTimeBtn = new System.Windows.Forms.Button();
            this.clockOutTimeLbl = new System.Windows.Forms.Label();
            this.timeClockListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.clockInTimeLbl = new System.Windows.Forms.Label();
            this.signOutHeaderLbl = new System.Windows.Forms.Label();
            this.signInHeaderLbl = new System.Windows.Forms.Label();
            this.signInOutBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.timeClockModeBtn = new System.Windows.Forms.Button();
            this.calendarDgv = new System.Windows.Forms.DataGrid();
            this.timePicker = new System.Windows.Forms.DateTimePicker();
            this.timeClockIndicatorGroupBox = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label27 = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.locationComboBox = new System.Windows.Forms.ComboBox();
            this.timeClockContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeClockShortContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDay = new System.Windows.Forms.Label();
            this.gridText = new System.Windows.Forms.Label();
            this.timeClockUserContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tcTC = new System.Windows.Forms.TabControl();
            this.calendarTP = new System.Windows.Forms.TabPage();
            this.auditTP = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.chkSimpleColors = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.monthTable)).BeginInit();
            this.signInGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.calendarDgv)).BeginInit();
            this.timeClockIndicatorGroupBox.SuspendLayout();
            this.timeClockContextMenu.SuspendLayout();
            this.timeClockShortContextMenu.SuspendLayout();
            this.timeClockUserContextMenu.SuspendLayout();
            this.tcTC.SuspendLayout();
            this.calendarTP.SuspendLayout();
            this.auditTP.SuspendLayout();
            this.SuspendLayout();
            // 
            // monthTable
            // 
            this.monthTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
            this.dataColumn1.ColumnName = "Sunday";
            this.dataColumn2.ColumnName = "Monday";
            this.dataColumn3.ColumnName = "Tuesday";
            this.dataColumn4.ColumnName = "Wednesday";
            this.dataColumn5.ColumnName = "Thursday";
            this.dataColumn6.ColumnName = "Friday";
            this.dataColumn7.ColumnName = "Saturday";
            // 
            // employeeComboBox
            // 
            this.employeeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.employeeComboBox.Location = new System.Drawing.Point(211, 6);
            this.employeeComboBox.Name = "employeeComboBox";
            this.employeeComboBox.Size = new System.Drawing.Size(243, 24);
            this.employeeComboBox.TabIndex = 8;
            this.employeeComboBox.SelectedIndexChanged += new System.EventHandler(this.employeecb_SelectedIndexChanged);
            // 
            // signInGroupBox
            // 
            this.signInGroupBox.Controls.Add(this.newTimeBtn);
            this.signInGroupBox.Controls.Add(this.clockOutTimeLbl);
            this.signInGroupBox.Controls.Add(this.timeClockListView);
            this.signInGroupBox.Controls.Add(this.clockInTimeLbl);
            this.signInGroupBox.Controls.Add(this.signOutHeaderLbl);
            this.signInGroupBox.Controls.Add(this.signInHeaderLbl);
            this.signInGroupBox.Controls.Add(this.signInOutBtn);
            this.signInGroupBox.Controls.Add(this.label2);
            this.signInGroupBox.Controls.Add(this.label3);
            this.signInGroupBox.Location = new System.Drawing.Point(5, 406);
            this.signInGroupBox.Name = "signInGroupBox";
            this.signInGroupBox.Size = new System.Drawing.Size(555, 170);
            this.signInGroupBox.TabIndex = 92;
            this.signInGroupBox.TabStop = false;
            // 
            // newTimeBtn
            // 
            this.newTimeBtn.BackColor = System.Drawing.Color.Navy;
            this.newTimeBtn.ForeColor = System.Drawing.Color.White;
            this.newTimeBtn.Location = new System.Drawing.Point(12, 119);
            this.newTimeBtn.Name = "newTimeBtn";
            this.newTimeBtn.Size = new System.Drawing.Size(95, 27);
            this.newTimeBtn.TabIndex = 98;
            this.newTimeBtn.Text = "ReClock-In";
            this.newTimeBtn.UseVisualStyleBackColor = false;
            this.newTimeBtn.Visible = false;
            this.newTimeBtn.Click += new System.EventHandler(this.newTimeBtn_Click);
            // 
            // clockOutTimeLbl
            // 
            this.clockOutTimeLbl.AutoSize = true;
            this.clockOutTimeLbl.Location = new System.Drawing.Point(25, 70);
            this.clockOutTimeLbl.Name = "clockOutTimeLbl";
            this.clockOutTimeLbl.Size = new System.Drawing.Size(59, 16);
            this.clockOutTimeLbl.TabIndex = 95;
            this.clockOutTimeLbl.Text = "Not Set";
            // 
            // timeClockListView
            // 
            this.timeClockListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.timeClockListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.timeClockListView.FullRowSelect = true;
            this.timeClockListView.GridLines = true;
            this.timeClockListView.HideSelection = false;
            this.timeClockListView.Location = new System.Drawing.Point(154, 33);
            this.timeClockListView.Name = "timeClockListView";
            this.timeClockListView.Size = new System.Drawing.Size(394, 115);
            this.timeClockListView.TabIndex = 99;
            this.timeClockListView.UseCompatibleStateImageBehavior = false;
            this.timeClockListView.View = System.Windows.Forms.View.Details;
            this.timeClockListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.timeClockListView_MouseUp);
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
            // clockInTimeLbl
            // 
            this.clockInTimeLbl.AutoSize = true;
            this.clockInTimeLbl.Location = new System.Drawing.Point(25, 33);
            this.clockInTimeLbl.Name = "clockInTimeLbl";
            this.clockInTimeLbl.Size = new System.Drawing.Size(59, 16);
            this.clockInTimeLbl.TabIndex = 94;
            this.clockInTimeLbl.Text = "Not Set";
            // 
            // signOutHeaderLbl
            // 
            this.signOutHeaderLbl.AutoSize = true;
            this.signOutHeaderLbl.Location = new System.Drawing.Point(15, 52);
            this.signOutHeaderLbl.Name = "signOutHeaderLbl";
            this.signOutHeaderLbl.Size = new System.Drawing.Size(110, 16);
            this.signOutHeaderLbl.TabIndex = 93;
            this.signOutHeaderLbl.Text = "Sign-Out Time:";
            // 
            // signInHeaderLbl
            // 
            this.signInHeaderLbl.AutoSize = true;
            this.signInHeaderLbl.Location = new System.Drawing.Point(9, 16);
            this.signInHeaderLbl.Name = "signInHeaderLbl";
            this.signInHeaderLbl.Size = new System.Drawing.Size(98, 16);
            this.signInHeaderLbl.TabIndex = 92;
            this.signInHeaderLbl.Text = "Sign-In Time:";
            // 
            // signInOutBtn
            // 
            this.signInOutBtn.BackColor = System.Drawing.Color.Navy;
            this.signInOutBtn.ForeColor = System.Drawing.Color.White;
            this.signInOutBtn.Location = new System.Drawing.Point(12, 90);
            this.signInOutBtn.Name = "signInOutBtn";
            this.signInOutBtn.Size = new System.Drawing.Size(95, 27);
            this.signInOutBtn.TabIndex = 91;
            this.signInOutBtn.Text = "Clock-In";
            this.signInOutBtn.UseVisualStyleBackColor = false;
            this.signInOutBtn.Click += new System.EventHandler(this.signInOutBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(158, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 16);
            this.label2.TabIndex = 98;
            this.label2.Text = "Time Clock Info";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(158, 151);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(385, 16);
            this.label3.TabIndex = 100;
            this.label3.Text = "* double click or right click to Add/Edit/Remove Hours ";
            // 
            // timeClockModeBtn
            // 
            this.timeClockModeBtn.BackColor = System.Drawing.Color.Navy;
            this.timeClockModeBtn.ForeColor = System.Drawing.Color.White;
            this.timeClockModeBtn.Location = new System.Drawing.Point(1, 6);
            this.timeClockModeBtn.Name = "timeClockModeBtn";
            this.timeClockModeBtn.Size = new System.Drawing.Size(178, 27);
            this.timeClockModeBtn.TabIndex = 97;
            this.timeClockModeBtn.Text = "Switch To Admin Mode";
            this.timeClockModeBtn.UseVisualStyleBackColor = false;
            this.timeClockModeBtn.Click += new System.EventHandler(this.timeClockModeBtn_Click);
            // 
            // calendarDgv
            // 
            this.calendarDgv.AllowSorting = false;
            this.calendarDgv.BackgroundColor = System.Drawing.SystemColors.Control;
            this.calendarDgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.calendarDgv.CaptionVisible = false;
            this.calendarDgv.DataMember = "";
            this.calendarDgv.DataSource = this.monthTable;
            this.calendarDgv.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.calendarDgv.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.calendarDgv.Location = new System.Drawing.Point(5, 70);
            this.calendarDgv.Name = "calendarDgv";
            this.calendarDgv.PreferredColumnWidth = 110;
            this.calendarDgv.PreferredRowHeight = 65;
            this.calendarDgv.RowHeadersVisible = false;
            this.calendarDgv.Size = new System.Drawing.Size(863, 332);
            this.calendarDgv.TabIndex = 83;
            // 
            // timePicker
            // 
            this.timePicker.CustomFormat = "MMMM yyyy";
            this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePicker.Location = new System.Drawing.Point(3, 37);
            this.timePicker.Name = "timePicker";
            this.timePicker.ShowUpDown = true;
            this.timePicker.Size = new System.Drawing.Size(176, 23);
            this.timePicker.TabIndex = 84;
            // 
            // timeClockIndicatorGroupBox
            // 
            this.timeClockIndicatorGroupBox.Controls.Add(this.label29);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel10);
            this.timeClockIndicatorGroupBox.Controls.Add(this.label28);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel9);
            this.timeClockIndicatorGroupBox.Controls.Add(this.label22);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel1);
            this.timeClockIndicatorGroupBox.Controls.Add(this.label25);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel6);
            this.timeClockIndicatorGroupBox.Controls.Add(this.label26);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel7);
            this.timeClockIndicatorGroupBox.Controls.Add(this.label27);
            this.timeClockIndicatorGroupBox.Controls.Add(this.panel8);
            this.timeClockIndicatorGroupBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeClockIndicatorGroupBox.Location = new System.Drawing.Point(460, 0);
            this.timeClockIndicatorGroupBox.Name = "timeClockIndicatorGroupBox";
            this.timeClockIndicatorGroupBox.Size = new System.Drawing.Size(410, 66);
            this.timeClockIndicatorGroupBox.TabIndex = 86;
            this.timeClockIndicatorGroupBox.TabStop = false;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(220, 44);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(182, 16);
            this.label29.TabIndex = 11;
            this.label29.Text = "Not Scheduled Earlier or Later";
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.White;
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Location = new System.Drawing.Point(196, 44);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(16, 16);
            this.panel10.TabIndex = 10;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(220, 10);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(188, 16);
            this.label28.TabIndex = 9;
            this.label28.Text = "Scheduled Earlier, Not Clocked";
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.Red;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Location = new System.Drawing.Point(196, 10);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(16, 16);
            this.panel9.TabIndex = 8;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(32, 9);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(135, 16);
            this.label22.TabIndex = 7;
            this.label22.Text = "Not Scheduled, Today";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(8, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(16, 16);
            this.panel1.TabIndex = 6;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(220, 27);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(102, 16);
            this.label25.TabIndex = 5;
            this.label25.Text = "Scheduled Later";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Purple;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Location = new System.Drawing.Point(196, 27);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(16, 16);
            this.panel6.TabIndex = 4;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(32, 26);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(111, 16);
            this.label26.TabIndex = 3;
            this.label26.Text = "Scheduled, Today";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.LightGreen;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Location = new System.Drawing.Point(8, 27);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(16, 16);
            this.panel7.TabIndex = 2;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(32, 44);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(164, 16);
            this.label27.TabIndex = 1;
            this.label27.Text = "Scheduled Earlier, Clocked";
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.LightBlue;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Location = new System.Drawing.Point(8, 44);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(16, 16);
            this.panel8.TabIndex = 0;
            // 
            // locationComboBox
            // 
            this.locationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationComboBox.Location = new System.Drawing.Point(211, 35);
            this.locationComboBox.Name = "locationComboBox";
            this.locationComboBox.Size = new System.Drawing.Size(243, 24);
            this.locationComboBox.TabIndex = 88;
            this.locationComboBox.SelectedIndexChanged += new System.EventHandler(this.employeecb_SelectedIndexChanged);
            // 
            // timeClockContextMenu
            // 
            this.timeClockContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeMenuItem,
            this.editMenuItem,
            this.addMenuItem});
            this.timeClockContextMenu.Name = "timeClockContextMenu";
            this.timeClockContextMenu.Size = new System.Drawing.Size(118, 70);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Name = "removeMenuItem";
            this.removeMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeMenuItem.Text = "Remove";
            this.removeMenuItem.Click += new System.EventHandler(this.removeMenuItem_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Size = new System.Drawing.Size(117, 22);
            this.editMenuItem.Text = "Edit";
            this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // addMenuItem
            // 
            this.addMenuItem.Name = "addMenuItem";
            this.addMenuItem.Size = new System.Drawing.Size(117, 22);
            this.addMenuItem.Text = "Add";
            this.addMenuItem.Click += new System.EventHandler(this.addMenuItem_Click);
            // 
            // timeClockShortContextMenu
            // 
            this.timeClockShortContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMenuItem2});
            this.timeClockShortContextMenu.Name = "timeClockShortContextMenu";
            this.timeClockShortContextMenu.Size = new System.Drawing.Size(97, 26);
            // 
            // addMenuItem2
            // 
            this.addMenuItem2.Name = "addMenuItem2";
            this.addMenuItem2.Size = new System.Drawing.Size(96, 22);
            this.addMenuItem2.Text = "Add";
            this.addMenuItem2.Click += new System.EventHandler(this.addMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(576, 406);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 16);
            this.label1.TabIndex = 93;
            this.label1.Text = "SELECTED DAY:";
            // 
            // txtDay
            // 
            this.txtDay.AutoSize = true;
            this.txtDay.Location = new System.Drawing.Point(697, 406);
            this.txtDay.Name = "txtDay";
            this.txtDay.Size = new System.Drawing.Size(48, 16);
            this.txtDay.TabIndex = 94;
            this.txtDay.Text = "NONE";
            // 
            // gridText
            // 
            this.gridText.AutoSize = true;
            this.gridText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridText.Location = new System.Drawing.Point(602, 456);
            this.gridText.Name = "gridText";
            this.gridText.Size = new System.Drawing.Size(0, 18);
            this.gridText.TabIndex = 95;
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
            // tcTC
            // 
            this.tcTC.Controls.Add(this.calendarTP);
            this.tcTC.Controls.Add(this.auditTP);
            this.tcTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcTC.Location = new System.Drawing.Point(0, 0);
            this.tcTC.Name = "tcTC";
            this.tcTC.SelectedIndex = 0;
            this.tcTC.Size = new System.Drawing.Size(884, 610);
            this.tcTC.TabIndex = 98;
            // 
            // calendarTP
            // 
            this.calendarTP.Controls.Add(this.chkSimpleColors);
            this.calendarTP.Controls.Add(this.timeClockModeBtn);
            this.calendarTP.Controls.Add(this.timePicker);
            this.calendarTP.Controls.Add(this.employeeComboBox);
            this.calendarTP.Controls.Add(this.gridText);
            this.calendarTP.Controls.Add(this.timeClockIndicatorGroupBox);
            this.calendarTP.Controls.Add(this.signInGroupBox);
            this.calendarTP.Controls.Add(this.label1);
            this.calendarTP.Controls.Add(this.locationComboBox);
            this.calendarTP.Controls.Add(this.txtDay);
            this.calendarTP.Controls.Add(this.calendarDgv);
            this.calendarTP.Location = new System.Drawing.Point(4, 25);
            this.calendarTP.Name = "calendarTP";
            this.calendarTP.Padding = new System.Windows.Forms.Padding(3);
            this.calendarTP.Size = new System.Drawing.Size(876, 581);
            this.calendarTP.TabIndex = 0;
            this.calendarTP.Text = "Calendar";
            this.calendarTP.UseVisualStyleBackColor = true;
            // 
            // auditTP
            // 
            this.auditTP.Controls.Add(this.label4);
            this.auditTP.Location = new System.Drawing.Point(4, 25);
            this.auditTP.Name = "auditTP";
            this.auditTP.Padding = new System.Windows.Forms.Padding(3);
            this.auditTP.Size = new System.Drawing.Size(876, 581);
            this.auditTP.TabIndex = 1;
            this.auditTP.Text = "Audit";
            this.auditTP.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(218, 32);
            this.label4.TabIndex = 0;
            this.label4.Text = "Coming soon...";
            // 
            // chkSimpleColors
            // 
            this.chkSimpleColors.AutoSize = true;
            this.chkSimpleColors.Location = new System.Drawing.Point(575, 553);
            this.chkSimpleColors.Name = "chkSimpleColors";
            this.chkSimpleColors.Size = new System.Drawing.Size(124, 20);
            this.chkSimpleColors.TabIndex = 12;
            this.chkSimpleColors.Text = "Simple Colors";
            this.chkSimpleColors.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.chkSimpleColors.CheckedChanged += new System.EventHandler(this.chkSimpleColors_CheckedChanged);
            // 
            // adminPage_timeClock
            // 
            this.AutoSize = true;
            this.Controls.Add(this.tcTC);
            this.Name = "adminPage_timeClock";
            this.Size = new System.Drawing.Size(884, 610);
            ((System.ComponentModel.ISupportInitialize)(this.monthTable)).EndInit();
            this.signInGroupBox.ResumeLayout(false);
            this.signInGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.calendarDgv)).EndInit();
            this.timeClockIndicatorGroupBox.ResumeLayout(false);
            this.timeClockIndicatorGroupBox.PerformLayout();
            this.timeClockContextMenu.ResumeLayout(false);
            this.timeClockShortContextMenu.ResumeLayout(false);
            this.timeClockUserContextMenu.ResumeLayout(false);
            this.tcTC.ResumeLayout(false);
            this.calendarTP.ResumeLayout(false);
            this.calendarTP.PerformLayout();
            this.auditTP.ResumeLayout(false);
            this.auditTP.PerformLayout();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Sets up a table style mapped to mapping_name and adds one AdminSchedTableStyle column
        /// per name in cols, each width pixels wide and bound to the DataColumn of the same name,
        /// then attaches the style to dg.
        /// </summary>
        private void initTS(DataGridTableStyle dgts, string mapping_name, string[] cols, int width, DataGrid dg)
        {
            dgts.ColumnHeadersVisible = true;
            dgts.HeaderForeColor = SystemColors.ControlText;
            dgts.ReadOnly = false;
            dgts.MappingName = mapping_name;
            dgts.GridLineColor = Color.Black;
            for (int i = 0; i < (int)cols.Length; i++)
            {
                AdminSchedTableStyle dataGridTextBoxColumn = new AdminSchedTableStyle();
                dataGridTextBoxColumn.MappingName = cols[i];
                dataGridTextBoxColumn.HeaderText = cols[i];
                dataGridTextBoxColumn.Width = width;
                dataGridTextBoxColumn.ReadOnly = false;
                dgts.GridColumnStyles.Add(dataGridTextBoxColumn);
            }
            dgts.RowHeadersVisible = false;
            dgts.AllowSorting = false;
            dgts.DataGrid = dg;
            dg.TableStyles.Add(dgts);
        }




        /// <summary>
        /// Column type that draws a day cell from its encoded string and never enters edit mode,
        /// because Edit is overridden with an empty body.
        /// </summary>
        public class AdminSchedTableStyle : DataGridTextBoxColumn
        {
            public AdminSchedTableStyle()
            {
            }

            protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
            { }

            /// <summary>
            /// Decodes the cell string built by reload. The first character picks the background
            /// and is stripped. The rest is split on '%' into the day number, drawn bold in the
            /// top-left corner, and the detail text, drawn small beside it. Example:
            /// "^5%Scheduled..." fills red and draws "5" and "Scheduled...".
            /// </summary>
            protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
            {
                string displayText = "";

                try
                {
                    object cellValueObj = GetColumnValueAtRow(Source, RowNum);
                    // DBNull from an empty slot leaves displayText empty; a failed cast ends in
                    // the catch with the same result.
                    if (!DBNull.Value.Equals(cellValueObj))
                        displayText = (string)cellValueObj;
                }
                catch (Exception) { }
                if (displayText == null)
                    displayText = "";

                // Empty slots are painted white and show no text.
                if (displayText.Equals(""))
                    BackBrush = new SolidBrush(Color.White);
                else
                {
                    char colorIndicator = displayText.ToCharArray()[0];

                    // An unlisted first character leaves the brush the grid passed in, but that
                    // character is still stripped below.
                    if (colorIndicator.Equals('*'))
                        BackBrush = new SolidBrush(Color.LightBlue);
                    else if (colorIndicator.Equals('+'))
                        BackBrush = new SolidBrush(Color.LightGreen);
                    else if (colorIndicator.Equals('-'))
                        BackBrush = new SolidBrush(Color.Pink);
                    else if (colorIndicator.Equals('?'))
                        BackBrush = new SolidBrush(Color.Purple);
                    else if (colorIndicator.Equals('&'))
                        BackBrush = new SolidBrush(Color.White);
                    else if (colorIndicator.Equals('#'))
                        BackBrush = new SolidBrush(Color.LightGray);
                    else if (colorIndicator.Equals('^'))
                        BackBrush = new SolidBrush(Color.Red);
                    else if (colorIndicator.Equals('<'))
                        BackBrush = new SolidBrush(Color.LightSkyBlue);

                    displayText = displayText.Substring(1);
                }

                g.FillRectangle(BackBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                //Paint day number
                var subs = (displayText).Split('%');
                if (subs.Length > 0)
                    g.DrawString(subs[0], new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold), Brushes.Black, Bounds.X, Bounds.Y);
                //Paint schedule and clocked time text
                if (subs.Length > 1)
                {
                    // The detail text starts 25 pixels in and wraps within the cell width minus
                    // 30.
                    g.DrawString((subs[1]), new Font(FontFamily.GenericSansSerif, 6), Brushes.Black, new RectangleF(Bounds.X + 25, Bounds.Y, Bounds.Width - 30, Bounds.Height));
                }

            }
        }

        /// <summary>
        /// Overload taking a grid cell; the column is passed as x and the row as y.
        /// </summary>
        public EmpSchedDay getEmpSchedDayFromDataTableLoc(DataGridCell cell, List<EmpSchedDayWrapper> esdWrapList)
        {
            return getEmpSchedDayFromDataTableLoc(cell.ColumnNumber, cell.RowNumber, esdWrapList);
        }

        /// <summary>
        /// Linear search for the schedule day whose stamped row and column match. reload stamps
        /// only working days, so a day off never matches; the result is null when nothing matches.
        /// </summary>
        public EmpSchedDay getEmpSchedDayFromDataTableLoc(int x, int y, List<EmpSchedDayWrapper> esdWrapList)
        {
            foreach (EmpSchedDayWrapper wrap in esdWrapList)
            {
                if (wrap.empSchedDay.rowIndex == y && wrap.empSchedDay.columnIndex == x)
                    return wrap.empSchedDay;
            }
            return null;
        }

        public EmpTimeClock getEmpTimeClockFromDataTableLoc(DataGridCell cell)
        {
            return getEmpTimeClockFromDataTableLoc(cell.ColumnNumber, cell.RowNumber);
        }

        /// <summary>
        /// Linear search of etcWrapList for the record reload stamped at column x, row y; null when
        /// that day has no clock record. etcWrapList is filled by reload, so a reload must come
        /// first.
        /// </summary>
        public EmpTimeClock getEmpTimeClockFromDataTableLoc(int x, int y)
        {
            foreach (EmpTimeClockWrapper wrap in etcWrapList)
            {
                EmpTimeClock etc = wrap.empTimeClock;
                if (etc != null)
                {
                    if (etc.rowIndex == y && etc.columnIndex == x)
                        return etc;
                }
            }
            return null;
        }

        /// <summary>
        /// reload(true) also moves the selection to today when the displayed month is the current
        /// one.
        /// </summary>
        public override void reload()
        {
            reload(true);
        }


        /// <summary>
        /// Rebuilds the month grid for the picker's month. It fetches schedule and clock records
        /// for one employee and encodes each day as a color character, day number, '%' and detail
        /// text. It then replaces the rows of monthTable and refreshes the clock panel for the
        /// selected cell. With selectToday false the current selection is kept, which the add and
        /// edit callbacks rely on.
        /// </summary>
        public void reload(bool selectToday)
        {
            if (this.esWrapList == null)
                esWrapList = new List<EmpSchedWrapper>();
            else if (esWrapList.Count > 0)
                esWrapList.Clear();

            if (this.esdWrapList == null)
                esdWrapList = new List<EmpSchedDayWrapper>();
            else if (esdWrapList.Count > 0)
                esdWrapList.Clear();

            // The two lists above are cleared before this guard, so a call that returns here has
            // still emptied them.
            if (!this.allowReload)
                return;
            this.allowReload = false;

            DateTime new_day = this.timePicker.Value;
            new_day = new DateTime(new_day.Year, new_day.Month, 1);
            int numOfDaysInMonth = DateTime.DaysInMonth(new_day.Year, new_day.Month);
            sbyte daypos = Utilities.getDayOfWeek(new_day.DayOfWeek);
            // Highest row index the month needs. Example: daypos 3 and 31 days give (31 + 3 - 1) /
            // 7 = 4, so five rows; day 1 lands at position 3 (row 0, column 3) and day 31 at
            // position 33 (row 4, column 5).
            int maxRow = (numOfDaysInMonth + daypos - 1) / 7;
            string[][] table = new string[maxRow + 1][];
            for (int i = 0; i <= maxRow; i++)
                table[i] = new string[7];
            int num = 0;

            // In User mode the logged-in employee's records are shown whatever the combo shows;
            // otherwise the selected employee's, or -1 when none is selected.
            if (this.mode.Equals(EmpTimeClock.ControlMode.Admin) && this.timeClockMode.Equals(EmpTimeClock.ControlMode.User))
                num = admin.currentEmp.empid;
            else
                num = this.getEmpid();

            DateTime? monthDay1Sql = NORMETOAdmin.convertDTtoSQL(new_day);
            DateTime? monthDayEndSql = NORMETOAdmin.convertDTtoSQL(new_day.AddDays(numOfDaysInMonth - 1));

            // Fetches the whole month for one employee and location, filling the wrapper lists and
            // the Rec lists searched by day below.
            EmpTimeClockCollection.createCollection(admin, num, this.getLocationID(), new DateTime(new_day.Year, new_day.Month, 1), new DateTime(new_day.Year, new_day.Month, DateTime.DaysInMonth(new_day.Year, new_day.Month)), ref this.etcWrapList, out this.etcWrapRecList, ref this.esdWrapList, out this.esdWrapRecList);

            bool thisIsToday = false;

            //get current date
            DateTime now = NORMETOClock.getNow();

            if (mode.Equals(EmpTimeClock.ControlMode.Admin))
            {
                if (cellWraps == null)
                    cellWraps = new List<CalendarDgvCellWrapper>();
                if (cellWraps.Count > 0)
                    cellWraps.Clear();

                for (int dayNum = 1; dayNum <= numOfDaysInMonth; dayNum++)
                {
                    bool doesHaveSchedule = false;
                    bool isToday = false;
                    bool isPast = false;
                    bool isFuture = false;
                    bool hasClockedIn = false;
                    bool hasClockedOut = false;

                    StringBuilder sb = new StringBuilder().Append("~").Append(dayNum).Append('%');
                    // Position counted from the first grid cell; col / 7 is the row and col % 7
                    // the column, with Sunday first.
                    int col = dayNum + daypos - 1;

                    //adds the day number and ~ to each day in the month; the first character is replaced later with a color indicator.
                    table[col / 7][col % 7] = sb.ToString();

                    //wrapper to help in GUI.
                    CalendarDgvCellWrapper wrap = new CalendarDgvCellWrapper(col / 7, col % 7, new DateTime(this.timePicker.Value.Year, this.timePicker.Value.Month, dayNum));
                    cellWraps.Add(wrap);

                    //if there is a current day open, set it up for editing.
                    if (new_day.Month == now.Month && new_day.Year == now.Year && dayNum == now.Day && selectToday)
                    {
                        // Today is marked only when selectToday is true. With reload(false) the
                        // current day fails both the past and the future tests below, so it falls
                        // through to the last branches of the color choice.
                        isToday = true;

                        thisIsToday = true;
                        selectedX = col % 7;
                        selectedY = col / 7;
                    }
                    else
                    {
                        // Future means a later year, a later month of this year, or a later day of
                        // this month. Example with today March 12: every April day is future, and
                        // so is March 20.
                        if (new_day.Year >= now.Year && (new_day.Month >= now.Month || new_day.Year > now.Year) && (new_day.Month > now.Month || new_day.Year > now.Year || dayNum > now.Day))
                            isFuture = true;
                        else
                        {
                            // Past mirrors the future test; only today, when isToday was not set,
                            // ends up with both flags false.
                            if (new_day.Year <= now.Year && (new_day.Month <= now.Month || new_day.Year < now.Year) && (new_day.Month < now.Month || new_day.Year < now.Year || dayNum < now.Day))
                                isPast = true;
                        }
                    }

                    //set Working Indicator
                    int esdWrapIndex = esdWrapRecList.BinarySearch(new Record(new DateTime(new_day.Year, new_day.Month, dayNum)), Record.CompareDateDay());
                    EmpSchedDayWrapper esdWrap = null;

                    // List.BinarySearch needs esdWrapRecList and etcWrapRecList ordered by
                    // Record.CompareDateDay; a negative index means there is no record for that
                    // date.
                    if (esdWrapIndex > -1)
                    {
                        esdWrap = (EmpSchedDayWrapper)esdWrapRecList[esdWrapIndex];

                        EmpSchedDay esd = esdWrap.empSchedDay;

                        //if its scheduled for the day, then continue to set time etc...
                        if (esd.isWorking())
                        {
                            // Only working days get a grid position, so
                            // getEmpSchedDayFromDataTableLoc finds nothing for a day off even when
                            // a schedule record exists.
                            esd.setDataGridIndex(col / 7, col % 7);
                            doesHaveSchedule = true;
                        }
                    }

                    if (doesHaveSchedule)
                        sb.Append("Scheduled").Append(Environment.NewLine);
                    else
                        sb.Append("Not Scheduled").Append(Environment.NewLine);

                    //set TimeClock Data
                    int etcWrapIndex = etcWrapRecList.BinarySearch(new Record(new DateTime(new_day.Year, new_day.Month, dayNum)), Record.CompareDateDay());
                    EmpTimeClockWrapper etcWrap = null;

                    if (etcWrapIndex > -1)
                    {
                        etcWrap = (EmpTimeClockWrapper)etcWrapRecList[etcWrapIndex];
                        // Each clock record found for the month gets its grid position, which the
                        // cell lookups and the clock buttons depend on.
                        etcWrap.empTimeClock.setDataGridIndex(col / 7, col % 7);
                        EmpTimeClock etc = etcWrap.empTimeClock;

                        if (etc != null)
                        {
                            if (etc.TimeClockList != null)
                            {
                                if (etc.TimeClockList.Count > 0)
                                {
                                    if (etc.TimeClockList[etc.TimeClockList.Count - 1] != null)
                                    {
                                        TimeClock tc = etc.TimeClockList[etc.TimeClockList.Count - 1];
                                        if (tc != null)
                                        {
                                            // Only the day's last entry sets the clocked-in and
                                            // clocked-out flags used for the color.
                                            if (tc.ClockInTime.HasValue)
                                                hasClockedIn = true;
                                            if (tc.ClockOutTime.HasValue)
                                                hasClockedOut = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //set other strings...
                    this.printData(esdWrap, etcWrap, sb);

                    //if only simple colors...
                    if (chkSimpleColors.Checked)
                    {
                        // Tests run in order and the first match wins. Example: a past scheduled
                        // day whose last entry has a clock-in but no clock-out fails the first
                        // four tests and gets '^', red. A scheduled future day gets '*' here but
                        // '?' in the full set below.
                        if (!doesHaveSchedule && isToday)
                            sb.Replace('~', '#'); //!! gray - notscheduledToday
                        else if (!doesHaveSchedule)
                            sb.Replace('~', '&');    //!! white - notscheduled
                        else if (doesHaveSchedule && isToday)
                            sb.Replace('~', '<'); //!! lightskyblue - scheduledToday
                        else if ((isPast && hasClockedIn && hasClockedOut) || (doesHaveSchedule && isFuture))
                            sb.Replace('~', '*'); //!! lightblue - scheduled && (past&&complete|future)
                        else if (isPast && (!hasClockedIn || !hasClockedOut))
                            sb.Replace('~', '^'); //!! red - scheduled && (past&&incomplete)
                        else if (isPast && !doesHaveSchedule && (hasClockedIn | hasClockedOut))
                            sb.Replace('~', '-'); //!! pink - notscheduled && (past&&foundmisc)
                        else
                            sb.Replace('~', '&');    //!! white - notscheduled
                    }
                    //else replace the default Admin colors
                    else
                    {
                        // Same order as the simple set, except that scheduled today uses '+' and
                        // scheduled future days get their own '?' after the past-and-complete
                        // test. Example: a scheduled past day with both times set gets '*'.
                        if (!doesHaveSchedule && isToday)
                            sb.Replace('~', '#'); //!! gray - notscheduledToday
                        else if (!doesHaveSchedule)
                            sb.Replace('~', '&');    //!! white - notscheduled
                        else if (doesHaveSchedule && isToday)
                            sb.Replace('~', '+'); //!! lightgreen - scheduledToday
                        else if (isPast && hasClockedIn && hasClockedOut)
                            sb.Replace('~', '*'); //!! lightblue - past&&complete
                        else if (doesHaveSchedule && isFuture)
                            sb.Replace('~', '?'); //!! purple - scheduled && future
                        else if (isPast && (!hasClockedIn || !hasClockedOut))
                            sb.Replace('~', '^'); //!! red - scheduled && (past&&incomplete)
                        else if (isPast && !doesHaveSchedule && (hasClockedIn | hasClockedOut))
                            sb.Replace('~', '-'); //!! pink - (notscheduled && past&&foundmisc)
                        else
                            sb.Replace('~', '&');    //!! white - notscheduled
                    }



                    //make sure its set once...
                    table[col / 7][col % 7] = sb.ToString();
                }

                // Refreshes the list view for the selected cell now that etcWrapList and its grid
                // positions are current.
                reloadTimeClockListView();

                // The legend follows the color set: the full set shows all six swatches, while
                // simple mode hides three and recolors the rest white, light blue and red with
                // matching texts.
                if (!chkSimpleColors.Checked)
                {
                    panel9.Visible = true;
                    panel6.Visible = true;
                    panel10.Visible = true;

                    label28.Visible = true;
                    label25.Visible = true;
                    label29.Visible = true;
                    
                    panel1.BackColor = System.Drawing.Color.LightGray;
                    panel7.BackColor = System.Drawing.Color.LightGreen;
                    panel8.BackColor = System.Drawing.Color.LightBlue;

                    label22.Text = "Not Scheduled, Today";
                    label26.Text = "Scheduled, Today";
                    label27.Text = "Scheduled Earlier, Clocked";
                }
                else
                {
                    panel9.Visible = false;
                    panel6.Visible = false;
                    panel10.Visible = false;

                    label28.Visible = false;
                    label25.Visible = false;
                    label29.Visible = false;

                    label22.Text = "Not Scheduled";
                    label26.Text = "Scheduled";
                    label27.Text = "Did Not Clock-in/Clock-out";

                    panel1.BackColor = System.Drawing.Color.White;
                    panel7.BackColor = System.Drawing.Color.LightBlue;
                    panel8.BackColor = System.Drawing.Color.Red;
                }
            }

            try
            {
                // The rows are replaced wholesale; an exception while clearing is absorbed and the
                // new rows are still added.
                monthTable.Rows.Clear();
            }
            catch (Exception) { }

            // Each row array has seven entries; days outside the month stay null and become DBNull
            // cells painted white.
            for (int i = 0; i <= maxRow; i = i + 1)
                this.monthTable.Rows.Add(table[i]);

            // Updates the panel for selectedX and selectedY: today's cell after reload(true) in
            // the current month, otherwise the previous selection.
            if (mode.Equals(EmpTimeClock.ControlMode.Admin))
                setTimeClockUI(selectedX.Value, selectedY.Value, timeClockMode, thisIsToday);


            this.allowReload = true;
        }

        /// <summary>
        /// Returns true without writing anything; clock records are saved by the handlers as they
        /// change.
        /// </summary>
        public override bool save()
        {
            return true;
        }

        //get basic UI information ready to be printed to the timeclock calendar; just set the basic fields for Time&Scheduled.
        public string printData(EmpSchedDayWrapper esdWrap, EmpTimeClockWrapper etcWrap, StringBuilder sb)
        {
            // A null builder is replaced, so the method can also build a standalone string.
            if (sb == null)
                sb = new StringBuilder();

            // With neither record the builder is returned unchanged, so the cell keeps only its
            // prefix and the Scheduled or Not Scheduled line.
            if (esdWrap == null && etcWrap == null)
                return sb.ToString();
            else
            {
                sb.Append("Time Scheduled: ");
                if (esdWrap != null)
                    sb.Append(esdWrap.empSchedDay.printTotalScheduleTime()).Append(Environment.NewLine);
                else
                    sb.Append("OFF").Append(Environment.NewLine);

                sb.Append("Time Clocked: ");
                // Without a clock record "None" is appended with no trailing newline.
                if (etcWrap != null)
                    sb.Append(etcWrap.empTimeClock.printTotalTime()).Append(Environment.NewLine);
                else
                    sb.Append("None");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Parses the day number from the cell at column x, row y the same way as monthDown, then
        /// shows the formatted date and the cell's text after the '%'. Any failure, such as x or y
        /// being -1 or past the last row, ends in the catch and shows NONE with empty detail text.
        /// </summary>
        private void setDayText(int x, int y)
        {
            try
            {
                string cellText = this.monthTable.Rows[y].ItemArray[x].ToString();

                int deliIndex = cellText.IndexOf("%");

                string cellDay = "";

                //if empty, just leave the "" in place so we know we're not clicking a valid cell.
                if (!string.IsNullOrEmpty(cellText))
                    cellDay = cellText.Substring(1, deliIndex - 1);

                if (cellDay.isInt())
                {
                    this.txtDay.Text = NORMETOAdmin.displayDate(new DateTime(timePicker.Value.Year, timePicker.Value.Month, int.Parse(cellDay)));
                    this.gridText.Text = cellText.Substring(deliIndex + 1);
                    return;
                }
            }
            catch (Exception) { }

            this.txtDay.Text = "NONE";
            this.gridText.Text = "";
        }

        /// <summary>
        /// Shows the clock panel for the cell at column x, row y: it sets the selection, day text,
        /// labels and list view from that day's record, then sets the buttons by mode. In User mode
        /// isToday must have a value; the clock button appears only for today, and ReClock-In shows
        /// while the last entry is open. The button reads Clock-In with no times and Clock-Out with
        /// only a clock-in, and keeps its text when both are set.
        /// </summary>
        private void setTimeClockUI(int x, int y, EmpTimeClock.ControlMode controlMode, bool? isToday)
        {
            bool inPopulated = false;
            bool outPopulated = false;

            this.signInGroupBox.Enabled = true;
            this.signInGroupBox.Visible = true;
            selectedX = x;
            selectedY = y;

            setDayText(x, y);

            EmpTimeClock etc = getEmpTimeClockFromDataTableLoc(x, y);

            EmpTimeClock.setTimeClockLabelText(etc, ref clockInTimeLbl, ref clockOutTimeLbl);
            EmpTimeClock.reloadTimeClockListView(etc, timeClockListView);

            //! an EMPLOYEE admin (non MASTER not PC-MASTER) can only edit self with TimeClock access.
            if (controlMode.Equals(EmpTimeClock.ControlMode.Admin))
            {
                signInHeaderLbl.Visible = true;
                signOutHeaderLbl.Visible = true;
                clockInTimeLbl.Visible = true;
                clockOutTimeLbl.Visible = true;
                signInOutBtn.Visible = false;
                newTimeBtn.Visible = false;

                bool enableUserMode = admin.currentEmp.enableUserTimeClock;
                if (enableUserMode)
                {
                    timeClockModeBtn.Visible = true;
                    timeClockListView.Visible = true;
                }
            }
            else if (controlMode.Equals(EmpTimeClock.ControlMode.User))
            {
                signInHeaderLbl.Visible = true;
                signOutHeaderLbl.Visible = true;
                clockInTimeLbl.Visible = true;
                clockOutTimeLbl.Visible = true;
                signInOutBtn.Visible = false;
                newTimeBtn.Visible = false;

                // In User mode only master admins and employees with editTimeClock get the mode
                // button.
                if (admin.currentEmp.master_admin || admin.currentEmp.editTimeClock)
                {
                    timeClockModeBtn.Visible = true;
                    timeClockModeBtn.Enabled = true;
                }
                timeClockListView.Visible = true;

                if (isToday.Value.Equals(true))
                {
                    signInOutBtn.Visible = true;

                    if (etc != null)
                    {
                        if (etc.TimeClockList != null)
                        {
                            if (etc.TimeClockList.Count > 0)
                            {
                                if (etc.TimeClockList[etc.TimeClockList.Count - 1] != null)
                                {
                                    TimeClock tc = etc.TimeClockList[etc.TimeClockList.Count - 1];
                                    if (!tc.Complete)
                                        newTimeBtn.Visible = true;

                                    if (tc.ClockInTime.HasValue)
                                        inPopulated = true;
                                    if (tc.ClockOutTime.HasValue)
                                        outPopulated = true;
                                }
                            }
                        }
                    }
                }
                else if (isToday.Value.Equals(false))
                {
                    signInOutBtn.Visible = false;
                    newTimeBtn.Visible = false;
                }
            }

            if (!inPopulated && !outPopulated)
                signInOutBtn.Text = "Clock-In";
            else if (inPopulated && !outPopulated)
                signInOutBtn.Text = "Clock-Out";
        }
        /// <summary>
        /// Matches on year, month and day only; null when the date is not in the displayed month,
        /// for example today while another month is shown.
        /// </summary>
        private CalendarDgvCellWrapper getCellWrapperFromDate(DateTime date)
        {
            foreach (CalendarDgvCellWrapper wrap in cellWraps)
            {
                if (wrap.date.Value.Year == date.Year && wrap.date.Value.Month == date.Month && wrap.date.Value.Day == date.Day)
                    return wrap;
            }

            return null;
        }
        /// <summary>
        /// Finds the day cell at column x, row y; null for empty slots, which have no wrapper.
        /// </summary>
        private CalendarDgvCellWrapper getCellWrapperFromIndex(int x, int y)
        {
            foreach (CalendarDgvCellWrapper wrap in cellWraps)
            {
                if (wrap.columnIndex == x && wrap.rowIndex == y)
                    return wrap;
            }

            return null;
        }

        /// <summary>
        /// Applies a mode to the controls after refetching the logged-in employee. User mode locks
        /// the picker to the current month and the combo boxes to the logged-in employee and
        /// location; it shows the mode button only to editors and master admins. Admin mode unlocks
        /// the controls, selects the first employee and the admin's location and reloads. None only
        /// unlocks and reloads.
        /// </summary>
        private new void setTimeClockLayout(EmpTimeClock.ControlMode controlMode)
        {
            DateTime? now = NORMETOClock.getNow();

            //reload current employee from server so the current control mode is not always based on an outdated logged-in result.
            admin.currentEmp = admin.getEmployee(admin.currentEmp.empid);
            bool enableUserMode = admin.currentEmp.enableUserTimeClock;

            //Set to Employee User Mode If Just Entering a User Panel From the Nav Lander

            //standard non-admin employees are either hidden or not visible... this is also important for restricting
            //standard employees from switching into admin mode.
            if (controlMode.Equals(EmpTimeClock.ControlMode.User) && enableUserMode)
            {
                timeClockModeBtn.Text = "Switch to Admin Mode";

                if(!admin.currentEmp.editTimeClock && !admin.currentEmp.master_admin)
                {
                    timeClockModeBtn.Visible = false;
                    timeClockModeBtn.Enabled = false;
                }
                else
                {
                    timeClockModeBtn.Visible = true;
                    timeClockModeBtn.Enabled = true;
                }


                //Hide since only the employee's calendar and not others are allowed.
                timePicker.Value = new DateTime((int)now.Value.Year, (int)now.Value.Month, 1);
                CalendarDgvCellWrapper wrap = getCellWrapperFromDate(now.Value);
                // The picker is disabled after being set, so the user cannot leave the month that
                // contains today; setting its Value above raises ValueChanged and reloads the grid
                // when the month changes.
                timePicker.Enabled = false;

                //find the employee and select them in the combotbox
                foreach (object empObj in employeeComboBox.Items)
                {
                    if(empObj is Employee)
                    {
                        Employee user = (Employee)empObj;
                        if(user.empid.Equals(admin.currentEmp.empid))
                        {
                            employeeComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                            employeeComboBox.SelectedItem = user;
                            employeeComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;
                            break;
                        }
                    }
                }

                //find the employee's workplace (location) and select them in the combotbox
                foreach (object locationComboBoxItemObj in locationComboBox.Items)
                {
                    // Only int items are compared with admin.locid here; any other item type is
                    // skipped.
                    if (locationComboBoxItemObj is int)
                    {
                        int locID = (int)locationComboBoxItemObj;
                        if (admin.locid == locID)
                        {
                            employeeComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                            locationComboBox.SelectedItem = locID;
                            employeeComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;
                            break;
                        }
                    }
                }

                employeeComboBox.Enabled = false;
                locationComboBox.Enabled = false;
            }
            //Set to Admin Mode
            else if (controlMode.Equals(EmpTimeClock.ControlMode.Admin))
            {
                timeClockModeBtn.Text = "Switch to User Mode";


                if (!enableUserMode)
                {
                    timeClockModeBtn.Visible = false;
                    timeClockModeBtn.Enabled = false;
                }
                else
                {
                    timeClockModeBtn.Visible = true;
                    timeClockModeBtn.Enabled = true;
                }

                timePicker.Enabled = true;
                signInOutBtn.Visible = false;
                newTimeBtn.Visible = false;

                employeeComboBox.Enabled = true;
                locationComboBox.Enabled = true;

                //Select the first employee and then force a reload so the UI is up-to-date
                employeeComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                // The constructor fills this combo with at least one employee before any layout is
                // applied, so Items[0] exists at that point.
                employeeComboBox.SelectedItem = employeeComboBox.Items[0];
                employeeComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;

                //expose again like always.
                locationComboBox.SelectedIndexChanged -= employeecb_SelectedIndexChanged;
                locationComboBox.SelectedItem = admin.locid;
                locationComboBox.SelectedIndexChanged += employeecb_SelectedIndexChanged;

                // One reload after both selections change, since their handlers were detached
                // while they were set.
                reload();
            }
            //Just Perform a Normal Initialize and setup
            else if (controlMode.Equals(EmpTimeClock.ControlMode.None))
            {
                timePicker.Enabled = true;
                employeeComboBox.Enabled = true;
                locationComboBox.Enabled = true;
                reload();
            }
        }

        /// <summary>
        /// Links a day of the displayed month to its grid row and column and its date; reload
        /// builds one for each day.
        /// </summary>
        public class CalendarDgvCellWrapper
        {
            public int? rowIndex;
            public int? columnIndex;
            public DateTime? date;
            public DataGridCell cell;

            public CalendarDgvCellWrapper()
            {
            }

            public CalendarDgvCellWrapper(int? rowIndex, int? columnIndex, DateTime? date)
            {
                this.rowIndex = rowIndex;
                this.columnIndex = columnIndex;
                this.date = date;
            }
        }

        /// <summary>
        /// Returns the employees from getAllEmpSched that have enableUserTimeClock set, in their
        /// original order; the list is empty if none qualify.
        /// </summary>
        private List<Employee> getTimeClockEmployeeList()
        {
            Employee[] emps = admin.getAllEmpSched();
            List<Employee> timeClockEmps = new List<Employee>();

            foreach (Employee e in emps)
            {
                if (e.enableUserTimeClock)
                {
                    timeClockEmps.Add(e);
                }
            }

            return timeClockEmps;
        }
        /// <summary>
        /// Applies the same filter as getTimeClockEmployeeList but keeps the full array in emps and
        /// the filtered subset in timeClockEmpList, reusing the existing list object.
        /// </summary>
        private void reloadEmployees()
        {
            if (this.timeClockEmpList == null)
                this.timeClockEmpList = new List<Employee>();
            else
                this.timeClockEmpList.Clear();

            this.emps = admin.getAllEmpSched();

            foreach (Employee e in this.emps)
            {
                if (e.enableUserTimeClock)
                {
                    this.timeClockEmpList.Add(e);
                }
            }
        }

        //need to reload the employee ComboBox when changing modes.
        private void reloadEmployeeComboBox()
        {
            // Refills the combo from fresh data. With mode Admin it adds only time clock employees
            // and sets no selection; otherwise it adds every employee and selects the first. The
            // handler stays detached during the refill so clearing and adding do not call
            // displayDR.
            reloadEmployees();

            employeeComboBox.SelectedIndexChanged -= this.employeecb_SelectedIndexChanged;
            employeeComboBox.Items.Clear();

            if(mode.Equals(EmpTimeClock.ControlMode.Admin))
            { 
                employeeComboBox.Items.AddRange(this.timeClockEmpList.ToArray());
            }
            else
            {
                employeeComboBox.Items.AddRange(this.emps);
                if (employeeComboBox.Items.Count > 0)
                    employeeComboBox.SelectedIndex = 0;
            }

            employeeComboBox.SelectedIndexChanged += this.employeecb_SelectedIndexChanged;
        }

        //admin mode can enable / disable these controls (read-only for employees)
        private new void enableControls(EmpTimeClock.ControlMode mode, bool enabled, bool visible)
        {
            if (mode.Equals(EmpTimeClock.ControlMode.User))
            {
                foreach (Control c in Controls)
                {
                }
            }
            else if (mode.Equals(EmpTimeClock.ControlMode.Admin))
            {
                //complicated logic... by default, the employee calendar is enabled... the admin can
                //see employee calendars but not enable them... the admin can however add/edit/remove times once it
                //is enabled... for that reason the time calendar manipulation is controlled somewhere else...

                timeClockIndicatorGroupBox.Enabled = enabled;
                timeClockIndicatorGroupBox.Visible = visible;

                // In Admin mode both group boxes take the same flags, so the legend and the clock
                // panel show and hide together.
                signInGroupBox.Enabled = enabled;
                signInGroupBox.Visible = visible;
            }
        }

        //new universal method for switching mode between user/admin
        //toggles setup for clientside and serverside.
        public void timeClockModeBtn_Click(object sender, EventArgs e)
        {
            // Flips timeClockMode between Admin and User and applies the matching layout; when
            // timeClockMode is None neither branch runs.
            if (timeClockMode.Equals(EmpTimeClock.ControlMode.Admin))
            {
                timeClockModeBtn.Text = "Switch to Admin Mode";
                timeClockMode = EmpTimeClock.ControlMode.User;
                setTimeClockLayout(EmpTimeClock.ControlMode.User);
            }
            else if (timeClockMode.Equals(EmpTimeClock.ControlMode.User))
            {
                timeClockModeBtn.Text = "Switch to User Mode";
                timeClockMode = EmpTimeClock.ControlMode.Admin;
                setTimeClockLayout(EmpTimeClock.ControlMode.Admin);
            }
        }


        /// <summary>
        /// Fills the list view from the clock record at the selected cell, using the positions
        /// stamped by the last reload.
        /// </summary>
        public void reloadTimeClockListView()
        {
            EmpTimeClock etc = getEmpTimeClockFromDataTableLoc((int)selectedX.Value, (int)selectedY.Value);
            EmpTimeClock.reloadTimeClockListView(etc, timeClockListView);
        }

        //used to retrieve an empTimeClockWrapper from the timeClockListView control... 
        //the wrapper was created as a tag in the appropriate listView reload function
        //of class EmpTimeClock
        public EmpTimeClockWrapper getTimeClockFromListView()
        {
            // Tries the tag of the first selected row, then the list view's own Tag, and returns
            // null when neither holds an EmpTimeClockWrapper.
            if(timeClockListView.SelectedItems != null)
            { 
                if(timeClockListView.SelectedItems.Count > 0)
                {
                    ListViewItem item = timeClockListView.SelectedItems[0];
                    if (item != null)
                    {
                        if (item.Tag != null)
                        {
                            if (item.Tag is EmpTimeClockWrapper)
                                return (EmpTimeClockWrapper)item.Tag;
                        }
                    }
                }
            }

            // The list view's own Tag is used when no row is selected or the selected row carries
            // no wrapper.
            if (timeClockListView.Tag != null)
            {
                if (timeClockListView.Tag is EmpTimeClockWrapper)
                    return (EmpTimeClockWrapper)timeClockListView.Tag;
            }

            return null;
        }

        //yes, this is a bit clumsy. a better way would have been to save it in the listbox, but we decided to dump the listbox, 
        //so if the view changes, we need to make sure to get the right timeclock index and then find the employee at runtime...
        public void removeTimeClock(EmpTimeClockWrapper wrap)
        {
            // wrap.timeClockIndex must be a valid index into that day's list. The entry is removed
            // in memory, the day is saved, the removal is logged with sub-code 3 and the grid is
            // reloaded.
            wrap.empTimeClock.TimeClockList.RemoveAt(wrap.timeClockIndex.Value);
            wrap.empTimeClock.save();
            Employee emp = admin.getEmployee(getEmpid());
            admin.addUserLog(34, 3, emp.empid + " (" + emp.last + ", " + emp.first + "), Day: " + wrap.empTimeClock.date.Value.ToString("yyyy:MM:dd hh:mm:ss tt"), 1);
            reload();
        }

        /// <summary>
        /// Wired to both MouseUp and MouseDoubleClick, so e.Clicks == 2 catches the double-click.
        /// Admin mode opens the full menu over a row and the add-only menu over blank space. User
        /// mode opens the remove-only menu over a row and nothing over blank space.
        /// </summary>
        private void timeClockListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (timeClockMode.Equals(EmpTimeClock.ControlMode.Admin))
            { 
                ListViewHitTestInfo info = timeClockListView.HitTest(e.Location);
                if(info.Item != null)
                {
                    if(e.Button == System.Windows.Forms.MouseButtons.Right || e.Clicks == 2)
                    { 
                        timeClockContextMenu.Show(timeClockListView, e.Location);
                    }
                }
                else
                {
                    if (e.Button == System.Windows.Forms.MouseButtons.Right || e.Clicks == 2)
                        timeClockShortContextMenu.Show(timeClockListView, e.Location);
                }
            }
            else if (timeClockMode.Equals(EmpTimeClock.ControlMode.User))
            {
                ListViewHitTestInfo info = timeClockListView.HitTest(e.Location);
                if (info.Item != null)
                {
                    if (e.Button == System.Windows.Forms.MouseButtons.Right || e.Clicks == 2)
                        timeClockUserContextMenu.Show(timeClockListView, e.Location);
                }
            }
        }


        //Context menu - delete item
        private void removeMenuItem_Click(object sender, EventArgs e)
        {
            // The user menu's Remove item is wired here too, so users and admins remove entries
            // through the same path.
            EmpTimeClockWrapper wrap = getTimeClockFromListView();
            removeTimeClock(wrap);
        }

        //Context menu - Edit Item
        private void editMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog receives editTimeClock_Target as its handler, which reloads without
            // moving the selection.
            EventHandler<TimeClockAddEditArgs> handler = new EventHandler<TimeClockAddEditArgs>(editTimeClock_Target);
            EmpTimeClockWrapper wrap = getTimeClockFromListView();
            if(wrap == null)
            {
                CustomMessageBox.ShowBox("Error", "Failed to retrieve selected EmpTimeClockWrapper from ListView.", true);
            }
            else if (wrap.empTimeClock == null)
            {
                CustomMessageBox.ShowBox("Error", "Failed to retrieve selected EmpTimeClockWrapper.EmpTimeClock from ListView.", true);
            }
            else
            {
                timeClockEdit edit = new timeClockEdit(EmpTimeClock.EditMode.Edit, handler, wrap, false);
                edit.ShowDialog();
            }            
        }

        //Context menu - Add Item
        private void addMenuItem_Click(object sender, EventArgs e)
        {
            EventHandler<TimeClockAddEditArgs> handler = new EventHandler<TimeClockAddEditArgs>(addTimeClock_Target);

            EmpTimeClockWrapper wrap = getTimeClockFromListView();

            // A wrapper without a record stands for a day with no clock data yet; a record is
            // created for the selected cell's date before the dialog opens.
            if (wrap != null && wrap.empTimeClock == null)
            {
                CalendarDgvCellWrapper cellWrap = getCellWrapperFromIndex((int)selectedX, (int)selectedY);

                if (cellWrap == null)
                {
                    CustomMessageBox.ShowBox("Error", "Failed to retrieve CalendarDgvCellWrapper.", true);
                    return;
                }

                wrap.empTimeClock = new EmpTimeClock(getEmpid(), cellWrap.date, string.Empty, this.getLocationID(), false);
            }

            timeClockEdit add;
            if(wrap != null)
                add = new timeClockEdit(EmpTimeClock.EditMode.Add, handler, wrap, true);
            else
            {
                // With no wrapper at all, a record is created for day, the date of the last
                // clicked cell, and wrapped at index 0.
                EmpTimeClock etc = new EmpTimeClock(getEmpid(), day, string.Empty, this.getLocationID());
                EmpTimeClockWrapper etcWrap = new EmpTimeClockWrapper(etc, 0);
                add = new timeClockEdit(EmpTimeClock.EditMode.Add, handler, etcWrap, false);
            }

            add.ShowDialog();
        }

        //tell the UI to reload the selected cell with updated time/information
        public void editTimeClock_Target(object sender, TimeClockAddEditArgs e)
        {
            // reload(false) keeps selectedX and selectedY, so the edited day stays shown in the
            // panel.
            reload(false);
        }

        //tell the UI to reload the selected cell with updated time/information
        public void addTimeClock_Target(object sender, TimeClockAddEditArgs e)
        {
            // Like the edit callback, this refreshes the grid without jumping the selection to
            // today.
            reload(false);
        }

        private void chkSimpleColors_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the choice so the constructor restores it next time, then redraws the grid
            // with the chosen color set.
            NORMETOAdmin.setIniValue("timeClockSimpleColors", chkSimpleColors.Checked ? "1" : "0", true);

            reload();
        }



    }
}
