/*
 * Builds the scheduler's day, week, month and search views on WinForms DataGrids, and the names
 * and context menus shown for appointments. displayDate loads the employee schedules and
 * appointments for one date and location. It makes one grid column per doctor and places each
 * appointment into the time slots it covers in dailyValues. It then records an audit entry for the
 * patient accounts shown and adds the time-label rows and table styles. Last, it restores the
 * scroll position and may rerun itself with inactive employees or offer to reassign appointments.
 * getName and getMenuItem turn a Schedule into display text and collect audit wrappers for the
 * patient data they read.
 */
using normeto.libs;
using normeto.libs.Interface;
using normeto.opti.utilities;
using Callaren;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Insight3 {
    public partial class schedPage : mainPage_win, ISchedPage {

        #region display calendar by week
        /// <summary>
        /// Both handlers are detached first, so selecting the employee and setting the date here do
        /// not each trigger a reload. They are attached again afterwards, and the week is refreshed
        /// with one direct call at the end.
        /// </summary>
        private void display_Week(int empid, DateTime? d) {
            empWeeklyComboBox.SelectedIndexChanged -= new EventHandler(empWeeklyComboBox_SelectedIndexChanged);
            weeklyDatePicker.ValueChanged -= new EventHandler(weeklyDatePicker_ValueChanged);

            // The loop does not break, so if the same empid appears more than once, the last
            // matching entry ends up selected.
            bool found = false;
            for (int i = 0; i < empWeeklyComboBox.Items.Count; i++) {
                if (((Employee)empWeeklyComboBox.Items[i]).empid == empid) {
                    found = true;
                    empWeeklyComboBox.SelectedIndex = i;
                }
            }
            // When the employee is not in the combo, it is fetched and added, so the week can
            // still be shown. A message first explains why the employee was missing from the list.
            if (!found) {
                Employee emp = admin.getEmployee(empid);
                // A record with both first and last name null is treated as deleted and gets a
                // placeholder first name for display.
                if (emp.first != null || emp.last != null) {
                    if (!emp.active) Logger.MessageBoxShow("This doctor is currently inactive.\r\n (To change go to Admin-Employees, Double-Click the employee's name, and click Set Active)");
                    else Logger.MessageBoxShow("This doctor is no longer scheduled to receive appointments.\r\n (To change go to Admin->Employees, Double-Click the employee's name, and check the Schedule Appointments option)");
                } else {
                    Logger.MessageBoxShow("This doctor has been deleted.");
                    emp.first = "Has Been Deleted";
                }
                empWeeklyComboBox.Items.Add(emp);
                empWeeklyComboBox.SelectedItem = emp;
            }
            // A null date becomes default(DateTime), the value GetValueOrDefault returns for an
            // empty nullable.
            weeklyDatePicker.Value = d.GetValueOrDefault();

            empWeeklyComboBox.SelectedIndexChanged += new EventHandler(empWeeklyComboBox_SelectedIndexChanged);
            weeklyDatePicker.ValueChanged += new EventHandler(weeklyDatePicker_ValueChanged);

            tabControl1.SelectedIndex = 1; // Week view
            // The handler is called directly because the selection and date above were set while
            // it was detached.
            weeklyDatePicker_ValueChanged(null, null);
        }
        #endregion

        #region display calendar by day
        public virtual void displayDate(DateTime? date) {
            // Defaults to showing only active employees, with warnings on.
            displayDate(date, false);
        }

        public virtual void displayDate(DateTime? date, bool show_active_and_inactive_emps) {
            // Warnings stay on for this overload.
            displayDate(date, show_active_and_inactive_emps, true);
        }

        /// <summary>
        /// Rebuilds dataTable3 and dataGrid3 for one date. showEmpids forces extra columns for
        /// employees who have appointments but are not on the day's schedule.
        /// </summary>
        public virtual void displayDate(DateTime? date, bool show_active_and_inactive_emps, bool warn, List<int> showEmpids = null) {
            // When checkBox9 is checked, the day's invoices are loaded into todays_Inv, and
            // getName appends their numbers to patient names.
            if (checkBox9.Checked) todays_Inv = admin.getInvs(date, date, out alAddWrapTodaysInv);
            // The current row is saved before the table is cleared, so the grid can scroll back to
            // the same time slot after the rebuild.
            int temprow = row;

            // The wrapper is reset so a previous day's wrapper is not kept when this day shows no
            // patient accounts.
            alAddWrapDailyDataGrid = null;
            dataTable3.Rows.Clear();
            dataTable3.Columns.Clear();
            int location = getLocationID();

            // esdArr holds the per-employee schedule records for the day and schedArr the
            // appointments, both filtered by the location from getLocationID. apptListDate is a
            // copy of the appointments sorted by employee id.
            esdArr = admin.getEmpSchedd(date, show_active_and_inactive_emps, location);
            schedArr = admin.getSchedd(date, location, out alAddWrapApptDate);
            apptListDate = NORMETOArray.ToList(schedArr, false);
            ValneVo.Sort(ref apptListDate, normeto.libs.Schedule.CompareEmpid());

            Employee[] drs = getNumDrs(esdArr, show_active_and_inactive_emps);
            drsList = new List<Employee>();
            // Only employees flagged to take appointments get a column here.
            foreach (Employee drsi in drs) if (drsi.schedAppts) drsList.Add(drsi);

            // Each requested empid that has no column yet is appended. If the employee lookup
            // returns null, a placeholder is used: for example, empid 7 becomes a column headed
            // "Missing Employee 7".
            if (showEmpids != null && showEmpids.Count > 0) {
                for (int i = 0; i < showEmpids.Count; i++) {
                    bool found = false;
                    for (int j = 0; j < drsList.Count; j++) if (drsList[j].empid == showEmpids[i]) {
                        found = true;
                        break;
                    }
                    if (!found) {
                        Employee emp = admin.getEmployee(showEmpids[i]);
                        if (emp == null) {
                            emp = new Employee();
                            emp.empid = showEmpids[i];
                            emp.first = "Missing Employee " + emp.empid;
                        }
                        drsList.Add(emp);
                    }
                }
            }

            // schedDr holds each doctor's per-slot cell text. dailyValues[doctor][slot] holds the
            // appointments that occupy that slot, and stays null where a slot is empty.
            string[][] schedDr = new string[drsList.Count][];
            dailyValues = new Schedule[drsList.Count][][];
            for (int i = 0; i < drsList.Count; i++) dailyValues[i] = new Schedule[num_count][];

            // SET COLUMN HEADERS
            if (drsList == null || drsList.Count == 0) {
                dataTable3.Columns.Add("No Doctor Scheduled");
            }
            // A repeated name gets the index of each earlier matching name appended. Three doctors
            // named "Smith" become "Smith", "Smith 0" and "Smith 0 1".
            ArrayList usedNames = new ArrayList();
            for (int i = 0; i < drsList.Count; i++) {
                try {
                    String name = drsList[i].getSchedName();
                    for (int j = 0; j < usedNames.Count; j++) {
                        if (usedNames[j].ToString().Equals(name)) {
                            name = name + " " + j;
                        }
                    }
                    usedNames.Add(name);
                    DataColumn myColumn = new DataColumn();
                    // With location id 0, each header is prefixed with the employee's location id,
                    // as in "3: Smith".
                    if (getLocationID() != 0) myColumn.ColumnName = name;
                    else myColumn.ColumnName = getLocationConcatName(esdArr, drsList[i].empid) + name;
                    dataTable3.Columns.Add(myColumn);
                    // Only employees who take appointments get slot text. Columns added from
                    // showEmpids for other employees keep a null entry and show blank cells.
                    if (drsList[i].schedAppts) schedDr[i] = createDayArray(getEmpSchedDay(esdArr, drsList[i].empid));
                } catch (Exception ex) {
                    Logger.MessageBoxShow("Error: Employees have identical names\r\n." + ex);
                    return;
                }
            }
            // -1 means no appointment was found for an employee without a column.
            show_warn = -1;

            // SET UP DATA
            List<int> temp_patInv = null;
            for (int i = 0; i < schedArr.Length; i++) {    // cycle thru all appointments of the day
                // An appointment is skipped when its flag matches an active hide option: cancelled
                // with hideCancelled, showed with hideMissed, or yearOut with hideYearOut.
                if ((!hideCancelled || !schedArr[i].cancelled) && (!hideMissed || !schedArr[i].showed) && (!schedArr[i].yearOut || !hideYearOut)) {
                    bool found = false;
                    for (int j = 0; j < drsList.Count; j++) {    // cycle thru all displayed doctors
                        if (schedArr[i].empid == drsList[j].empid) {
                            found = true;

                            // The slot count rounds the duration up to whole increments, with a
                            // minimum of one. With increment_value 15, a 40-minute appointment
                            // covers 2 slots plus a remainder, so 3, and a 0-minute one still
                            // covers 1. The start slot is clamped into the day's range.
                            int st = convertTime_num(schedArr[i].time);    // start time of appt converted into num format
                            int temp = schedArr[i].duration / increment_value;    // gets number of blocks of appointment time
                            if (schedArr[i].duration % increment_value != 0) // if the appointment time has a remainder - then the number of blocks will be one bigger since it takes up more time than increment value for those.
                            {
                                temp++;
                            }
                            if (!(temp > 0)) {
                                temp = 1;
                            }
                            if (!(st < dailyValues[j].Length)) {
                                st = (dailyValues[j].Length - 1);
                            }
                            if (st < 0) {
                                st = 0;
                            }

                            // Blocks past the end of the day are dropped. Each covered slot either
                            // gets a new one-element array or a copy of its array grown by one, so
                            // overlapping appointments stack in the same slot.
                            for (int x = 0; x < temp; x++) {    // this is for the number of blocks the appt is occupying
                                if (!(st + x < dailyValues[j].Length)) {
                                    break;
                                }
                                else if (dailyValues[j][st + x] == null) {
                                    dailyValues[j][st + x] = new Schedule[1];
                                    dailyValues[j][st + x][0] = schedArr[i];
                                    // The account id is inserted once per covered slot, collecting
                                    // the patients whose data this grid displays.
                                    if (schedArr[i].acctid > 0) ValneVo.InsertIntoSortedList(ref temp_patInv, schedArr[i].acctid, NORMETOInt.CompareNormal());
                                }
                                else {
                                    Schedule[] temp_ssss = dailyValues[j][st + x];
                                    dailyValues[j][st + x] = new Schedule[temp_ssss.Length + 1];
                                    for (int z = 0; z < temp_ssss.Length; z++) {
                                        dailyValues[j][st + x][z] = temp_ssss[z];
                                    }
                                    dailyValues[j][st + x][temp_ssss.Length] = schedArr[i];
                                    if (schedArr[i].acctid > 0) ValneVo.InsertIntoSortedList(ref temp_patInv, schedArr[i].acctid, NORMETOInt.CompareNormal());
                                }
                            }
                        }
                    }
                    // A patient appointment (acctid above 1) for an employee with no column sets
                    // show_warn. The last such empid wins, and each such empid is queued in
                    // showEmpids for a possible rerun.
                    if (!found && schedArr.Length > i && schedArr[i].acctid > 1) {
                        show_warn = schedArr[i].empid;
                        if (showEmpids == null) showEmpids = new List<int>();
                        if (!showEmpids.Contains(show_warn)) showEmpids.Add(show_warn);
                    }
                }
            }

            // One audit entry records the view of all collected accounts. With descriptions shown
            // it covers patient demographics and appointment details, and otherwise only the
            // appointment.
            if (ValneVo.NotNullOrEmpty(temp_patInv)) {
                AuditLog_RecordAction logDisplayDate = new AuditLog_RecordAction(temp_patInv);
                if (!hideDescriptions) {
                    logDisplayDate.dataType = NORMETOAdmin.DataType.Patient;
                    logDisplayDate.dataTypeList = new List<NORMETOAdmin.DataType>(new NORMETOAdmin.DataType[] { NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataType.Appointment });
                    logDisplayDate.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                    logDisplayDate.description = "Patient name and Appointment details";
                }
                else {
                    logDisplayDate.dataType = NORMETOAdmin.DataType.Appointment;
                    logDisplayDate.description = "Appointment";
                }
                alAddWrapDailyDataGrid = new AuditLog_RecordAction.AddWrapper(logDisplayDate);
                AuditLog_RecordAction.convertAndAdd2(alAddWrapDailyDataGrid, NORMETOAdmin.DataActionType.View, "Displaying", "in grid");
            }

            // count is taken before the two time columns are added, so cols and the column width
            // below cover only the doctor columns.
            int count = dataTable3.Columns.Count;
            DataColumn myColumn2 = new DataColumn();
            myColumn2.ColumnName = "Time2";
            dataTable3.Columns.Add(myColumn2);
            myColumn2 = new DataColumn();
            myColumn2.ColumnName = "Time";
            myColumn2.ReadOnly = true;
            dataTable3.Columns.Add(myColumn2);

            // TimeSlots
            for (int i = 0; i < num_count; i++) {
                String[] str;
                // Each row holds the doctors' cells followed by the time label twice, once for
                // Time2 and once for Time.
                if (drsList.Count == 0) str = new string[] { "", times[i], times[i] };
                else {
                    str = new String[drsList.Count + 2];
                    for (int j = 0; j < drsList.Count; j++) {
                        // Slots of doctors without slot text stay null in the row.
                        if (schedDr[j] != null) str[j] = schedDr[j][i];
                    }
                    str[drsList.Count] = times[i];
                    str[drsList.Count + 1] = times[i];
                }
                dataTable3.Rows.Add(str);
            }

            String[] cols = new String[count];
            for (int i = 0; i < count; i++) {
                cols[i] = dataTable3.Columns[i].ColumnName;
            }

            // The column order is Time2, then the doctor columns that initTS adds, then the
            // read-only Time column. Each doctor column is (grid width − 143) / count − 1 wide: an
            // 843-pixel grid with 4 doctors gives 174.
            dataGrid3.TableStyles.Clear();
            DataGridTableStyle tStyle = new DataGridTableStyle();
            NoSelectTableStyle ts = new NoSelectTableStyle(this, false);
            ts.MappingName = "Time2";
            ts.HeaderText = "Time";
            ts.Width = 62;
            ts.ReadOnly = false;
            tStyle.GridColumnStyles.Add(ts);

            initTS(tStyle, "Table2", cols, (dataGrid3.Width - 143) / count - 1, dataGrid3, dailyValues, activeApptTypes);
            ts = new NoSelectTableStyle(this, false);
            ts.MappingName = "Time";
            ts.HeaderText = "Time";
            ts.Width = 62;
            ts.ReadOnly = true;
            tStyle.GridColumnStyles.Add(ts);
            // initTS has already added tStyle to dataGrid3.TableStyles (a second Add of it is refused).
            
            // This does the scrolling at page load to the time when we brought up the day.
            if (temprow < 0) temprow = convertTime_num(DateTime.Now);
            if (!(temprow < dataTable3.Rows.Count)) {
                temprow = dataTable3.Rows.Count - 1;
            }
            try {
                dataGrid3.CurrentRowIndex = temprow;
            }
            catch (Exception ex)
            {
                // happens when there is no scroll bar
            }
            // reFocusCursor is applied after the current row is set.
            reFocusCursor(dataGrid3);

            // Runs only when warnings are on and an appointment was found for an employee without
            // a column.
            if (show_warn != -1 && warn) {    // appointment for a doctor who is not scheduled.
                Employee emp_warn = admin.getEmployee(show_warn);
                // For a past date not yet showing inactive employees, the day is rebuilt once with
                // inactive employees included. Warnings are off for that call, so it does not
                // recurse again, and showEmpids is passed so the missing employees get columns.
                if (!show_active_and_inactive_emps && DateTime.Compare(date.Value, today.Value) == -1 && !NORMETOAdmin.displayDate(date).Equals(NORMETOAdmin.displayDate(today)) && emp_warn != null) {
                    displayDate(date, true, false, showEmpids);
                }
                else {
                    // Otherwise, the employee's appointments are gathered. If other doctors are
                    // shown, a dialog offers to move the appointments to them; if not, the admin
                    // popup is shown. Both reload the week through reload_Week.
                    List<normeto.libs.Schedule> appts = new List<normeto.libs.Schedule>();
                    for (int i = 0; i < schedArr.Length; i++) if (schedArr[i].empid == emp_warn.empid) appts.Add(schedArr[i]);
                    if (ValneVo.NotNullOrEmpty(appts)) {
                        if (ValneVo.NotNullOrEmpty<Employee>(drsList)) {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("There are " + appts.Count + " appointments assigned to " + emp_warn.getProName() + ", who is not scheduled.");
                            schedPage_switchEmp.show(sb.ToString(), drsList, appts, new System.EventHandler(reload_Week));
                        }
                        else {
                            admin_pu.find_admin_pu(admin, "Appointments for doctor who is not scheduled to work", "There are appointments for a doctor who is no longer scheduled to work on this day.  Would you like to edit the appointments now?", false, new System.EventHandler(reload_Week), false, false, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the current row half a visible page ahead, or to the last row, then back to where
        /// it was, so the grid scrolls to show rows below it. For example, row 10 with 20 visible
        /// rows and 40 in total jumps to 20, then returns to 10. Any exception, including a
        /// DataSource that is not a DataTable, is logged.
        /// </summary>
        private static void reFocusCursor(DataGrid dg) {
            int crow = dg.CurrentRowIndex;
            try {
                int rowcount = ((DataTable)dg.DataSource).Rows.Count;
                if (rowcount > crow + (dg.VisibleRowCount / 2)) dg.CurrentRowIndex = crow + (dg.VisibleRowCount / 2);
                else dg.CurrentRowIndex = rowcount - 1;
                dg.CurrentRowIndex = crow;
            }
            catch (Exception ex) {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// "Table2" is the mapping name displayDate passes to initTS. The default view is made
        /// read-only and refuses new rows.
        /// </summary>
        private void displayDay() {
            dataTable3.TableName = "Table2";
            DataView tempV = dataTable3.DefaultView;
            tempV.AllowEdit = false;
            tempV.AllowNew = false;
        }
        #endregion

        #region display calendar by month  ------------------ DISPLAY MONTH
        /// <summary>
        /// Hooks the month grid's mouse handler and styles the grid with 130-pixel columns,
        /// 65-pixel rows and no slot values. A blank Employee is added when the month combo is
        /// empty, so index 0 can always be selected.
        /// </summary>
        public virtual void displayMonth() {
            dataGrid2.MouseDown += this.DataGrid2_MouseDown;
            dataTable2.TableName = "Table3";
            DataGridTableStyle dgmg = new DataGridTableStyle();

            initTS(dgmg, "Table3", cols, 130, dataGrid2, null, activeApptTypes);

            dgmg.RowHeadersVisible = false;
            dgmg.PreferredRowHeight = 65;
            dgmg.GridLineColor = Color.Tan;
            DataView tempW = dataTable2.DefaultView;
            tempW.AllowEdit = false;
            tempW.AllowNew = false;
            if (empMonthlyComboBox.Items.Count == 0)    // put items in if it doesn't already have it
            {
                empMonthlyComboBox.Items.Add(new Employee());
            }
            empMonthlyComboBox.SelectedIndex = 0;
        }
        #endregion

        #region display appointment search
        /// <summary>
        /// Adds a blank Employee when the search combo is empty, so index 0 can be selected, and
        /// resets the duration choice to its first entry.
        /// </summary>
        public virtual void displaySearch() {
            if (empSearchComboBox.Items.Count == 0)    // put items in if it doesn't already have it
            {
                empSearchComboBox.Items.Add(new Employee());
            }
            empSearchComboBox.SelectedIndex = 0;
            searchDur.SelectedIndex = 0;
        }
        #endregion

        #region display calendar by week
        /// <summary>
        /// Sets up seven day columns of num_count slots. Unlike the day view, every week slot
        /// starts as an empty array instead of null. Both time columns are left editable here
        /// before the week is filled through the date handler.
        /// </summary>
        private void displayWeek() {
            dataGrid1.MouseDown += this.DataGrid1_MouseDown;
            DataGridTableStyle dgws = new DataGridTableStyle();
            dataTable1.TableName = "Table1";
            wkPattern = new String[7][];
            wkValues = new Schedule[7][][];
            for (int i = 0; i < 7; i++) {
                wkPattern[i] = new string[num_count];
                wkValues[i] = new Schedule[num_count][];
                for (int j = 0; j < num_count; j++)
                    wkValues[i][j] = new Schedule[0];
            }

            NoSelectTableStyle ts = new NoSelectTableStyle(this, false);
            ts.MappingName = "Time2";
            ts.HeaderText = "Time";
            ts.Width = 62;
            ts.ReadOnly = false;
            dgws.GridColumnStyles.Add(ts);

            initTS(dgws, "Table1", cols, (dataGrid1.Width - 143) / 7 - 1, dataGrid1, wkValues, activeApptTypes);
            ts = new NoSelectTableStyle(this, false);
            ts.MappingName = "Time";
            ts.HeaderText = "Time";
            ts.Width = 62;
            ts.ReadOnly = false;
            dgws.GridColumnStyles.Add(ts);

            // fill the week
            weeklyDatePicker_ValueChanged(this, null);
            DataView tempWS = dataTable1.DefaultView;
            tempWS.AllowEdit = false;
            tempWS.AllowNew = false;
        }
        #endregion

        #region Printing

        /// <summary>
        /// Releases the tooltip, removes this page's menu items from mh, hides and disposes the WPF
        /// scheduler, and then disposes the designer components and the base class. A full garbage
        /// collection runs last.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (tt != null) tt.Dispose();
            if (mh != null) {
                if (miSchedule != null) mh.removeMenuItem(miSchedule);
                if (wpf_SchedPage != null)
                    if (wpf_SchedPage.wpf_scheduler.ScheduleOptionsParentMenuItem != null) mh.removeMenuItem(wpf_SchedPage.wpf_scheduler.ScheduleOptionsParentMenuItem);
            }
            // The inner test alone decides whether the WPF scheduler is released.
            if (IxraRio.Scheduler.Settings != null || wpf_SchedPage != null) {
                if (wpf_SchedPage != null) {
                    wpf_SchedPage.Visible = false;
                    wpf_SchedPage.wpf_scheduler.Dispose();
                }
            }
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
            GC.Collect();
        }
        #endregion

        #region Event Handling and generic methods
        /// <summary>
        /// This event fires only for a selection the user commits. It passes the chosen empid to
        /// Employee.selectEmployee along with empComboBoxList.
        /// </summary>
        private void empWeeklyComboBox_SelectionChangeCommitted(object sender, EventArgs e) {
            if (empWeeklyComboBox.SelectedItem != null) {
                if (empWeeklyComboBox.SelectedItem is Employee) {
                    currEmpid = ((Employee)empWeeklyComboBox.SelectedItem).empid;
                    if (currEmpid.HasValue) Employee.selectEmployee(empComboBoxList, empWeeklyComboBox, currEmpid.Value);
                }
            }
        }

        /// <summary>
        /// Any index change reloads, including one made in code, unless the handler is detached as
        /// display_Week does.
        /// </summary>
        private void empWeeklyComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            reload(1);
        }

        #endregion

        // weekly schedule

        #region Double Click
        private Employee getDoctor(int empid) {
            // Returns the first combo entry with the empid, or null when none matches.
            for (int i = 0; i < empWeeklyComboBox.Items.Count; i++) {
                if (((Employee)empWeeklyComboBox.Items[i]).empid == empid) {
                    return (Employee)empWeeklyComboBox.Items[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The first click stores its position, button, grid and table, then starts a timer set to
        /// the system double-click time. A second click while the timer exists only sets
        /// doubleclick. timer1_tick receives the stored values when the timer fires.
        /// </summary>
        private void getDoubleClick(int x, int y, MouseButtons butt, DataGrid dg, DataTable dt) {
            try {
                if (timer1 != null) {
                    doubleclick = true;
                }
                else {
                    doubleclick = false;
                    _x = x; _y = y; _butt = butt; _dg = dg; _dt = dt;
                    timer1 = new Timer();
                    timer1.Interval = System.Windows.Forms.SystemInformation.DoubleClickTime;
                    timer1.Tick += new EventHandler(timer1_tick);
                    timer1.Start();
                }
            }
            catch (Exception ex) {
                Logger.WriteError(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// idx selects an entry of dayxmls. The "m" value read from that XML is returned with ": "
        /// appended, and an out-of-range idx gives an empty string.
        /// </summary>
        public virtual string getLocationConcatName(EmpSched emps, int idx) {
            if (emps.dayxmls != null && emps.dayxmls.Length > idx) return CNIcomponent.getStrFromXML(emps.dayxmls[idx], "m") + ": ";
            else return string.Empty;
        }

        /// <summary>
        /// The first record matching empid gives its location id as a prefix, for example "3: ". A
        /// null or empty array, or no match, gives an empty string.
        /// </summary>
        public virtual string getLocationConcatName(EmpSchedDay[] emps, int empid) {
            if (emps != null && emps.Length != 0) {
                for (int j = 0; j < emps.Length; j++) {
                    if (emps[j].empid == empid) {
                        return emps[j].locid + ": ";
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the first record for the empid. It returns null for a null or empty array or
        /// when nothing matches.
        /// </summary>
        public virtual EmpSchedDay getEmpSchedDay(EmpSchedDay[] emps, int empid) {
            if (emps != null && emps.Length != 0) {
                for (int j = 0; j < emps.Length; j++) {
                    if (emps[j].empid == empid) {
                        return emps[j];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An insid of 0 returns null at once. The insurance list is loaded on first need and kept
        /// in ins for later calls.
        /// </summary>
        private Insurance getInsurance(int insid) {
            if (insid == 0) {
                return null;
            }
            if (ins == null) {
                ins = admin.getInsurances();
            }
            for (int i = 0; i < ins.Length; i++) {
                if (insid == ins[i].insid)
                {
                    return ins[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The type-name lookup runs only when dispApptType is checked, and it matches by type id.
        /// </summary>
        private string getLegendText(int i)
        {
            return getLegendText(i, dispApptType.Checked, false);
        }

        /// <summary>
        /// Indices 0 and 1 always use lbls, and so does every index when always_type is false.
        /// Otherwise, i − 2 is matched by position when idNumNotTypec is set, or by typeid when it
        /// is not. Because &amp;&amp; binds tighter than ||, the condition splits into these two
        /// cases. For example, i = 5 by typeid looks for typeid 3 and falls back to "Appt Type 3".
        /// </summary>
        private string getLegendText(int i, bool always_type, bool idNumNotTypec)
        {
            if (i < 2 || !always_type) return lbls[i];
            else
            {
                for (int j = 0; j < activeApptTypes.Length; j++) if (idNumNotTypec && i - 2 == j || !idNumNotTypec && activeApptTypes[j].typeid == i - 2) return activeApptTypes[j].text;
                return "Appt Type " + (i - 2);
            }
        }

        /// <summary>
        /// 0 is returned when the admin is not multi-location or nothing is selected. displayDate
        /// passes it to the schedule queries and, at 0, prefixes column headers with location ids.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedItem == null) return 0;
            else return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Builds the context-menu entry for one appointment. The title comes from getName, and the
        /// patient data read for it is logged as viewed. The item is checked when
        /// eppointmentInstalled is true and the appointment is yearOut.
        /// </summary>
        private MenuItem getMenuItem(Schedule sched, int num)
        {
            MenuItem item = new MenuItem();
            if (eppointmentInstalled) item.Checked = sched.yearOut;
            List<AuditLog_RecordAction.AddWrapper> alAddWrap_AddList_getName = null;
            string nameStr = getName(sched, customString, activeApptTypes, employees, flagText, flagText2, out alAddWrap_AddList_getName);
            AuditLog_RecordAction.convertAndAdd2(alAddWrap_AddList_getName, NORMETOAdmin.DataActionType.View, "Displaying", "in Menu Item");
            if (string.IsNullOrEmpty(nameStr)) item.Text = "No Patient";
            else item.Text = nameStr;
            if (!string.IsNullOrEmpty(sched.notes))
            {
                string[] lines = sched.notes.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                if (lines.Length == 0)
                {
                    item.MenuItems.Add(new MenuItem("Edit Appointment", new System.EventHandler(this.menuSubItem_Click)));
                }
                else
                {
                    // For patient appointments (acctid above 10) whose notes span several lines,
                    // the first note line is left out of the submenu.
                    int startAt = 0;
                    if (sched.acctid > 10 && lines.Length > 1) startAt = 1;
                    for (int i = startAt; i < lines.Length; i++)
                        item.MenuItems.Add(new MenuItem(lines[i], new System.EventHandler(this.menuSubItem_Click)));
                }
            }
            else
            {
                item.MenuItems.Add(new MenuItem("Edit Appointment", new System.EventHandler(this.menuSubItem_Click)));
            }
            if (!string.IsNullOrEmpty(sched.alerts))
            {
                string[] lines = sched.alerts.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    item.MenuItems.Add(new MenuItem(lines[i], new System.EventHandler(this.menuSubItem_Click)));
                }
            }
            // The type text holds numbered elements <0>, <1> and so on. The first test looks for
            // the closing tag "</0>" and later tests for the next opening tag. Each element found
            // adds an "a - b" entry, and the loop ends at the first missing index.
            if (sched.type != null)
            {
                int idx = 0;
                int i = sched.type.IndexOf("</" + idx + ">");
                while (!(i == -1))
                {
                    string xml = CNIcomponent.getStrFromXML(sched.type, idx.ToString());
                    item.MenuItems.Add(CNIcomponent.getStrFromXML(xml, "a") + "  -  " + CNIcomponent.getStrFromXML(xml, "b"), new System.EventHandler(this.menuSubItem_Click));
                    i = sched.type.IndexOf("<" + (++idx) + ">");
                }
            }
            // Up to the first five past exams returned are listed after a separator. Each is
            // prefixed with its status when it is cancelled, deleted or showed, and its Tag holds
            // the Schedule for displayOldApptEH.
            if (displayLastAppts && sched.acctid > 10)
            {
                AuditLog_RecordAction.AddWrapper aw = null;
                Schedule[] scheds = admin.getLastExams(sched.acctid, out aw);
                if (NORMETOArray.NotNullOrEmpty(scheds))
                {
                    AuditLog_RecordAction.convertAndAdd(aw, NORMETOAdmin.DataActionType.View, "Displaying last exam Appointment for Patient in Menu Item");
                    EventHandler eh = new EventHandler(displayOldApptEH);
                    item.MenuItems.Add("-");
                    for (int i = 0; i < 5 && i < scheds.Length; i++)
                    {
                        MenuItem item2 = new MenuItem(NORMETOAdmin.displayDate(scheds[i].date) + " - " + NORMETOAdmin.displayTime(scheds[i].time) + " - " + scheds[i].initals + " - " + (Schedule.getSchedType(activeApptTypes, scheds[i].Typec)), eh);
                        if (scheds[i].cancelled || scheds[i].deleted || scheds[i].showed) item2.Text = scheds[i].getSchedStatus() + " - " + item2.Text;
                        item2.Tag = scheds[i];
                        item.MenuItems.Add(item2);
                    }
                }
            }
            // Patient appointments get the view entries. Sign in and sign out are offered only
            // when the displayed date string equals today's, and the signedin flag chooses which
            // one appears.
            if (sched.acctid > 10) 
            {
                item.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {new MenuItem("-"),
                    new MenuItem("View Patient", new System.EventHandler(this.menuSubItemPV_Click)),
                    new MenuItem("View Billing", new System.EventHandler(this.menuSubItemPVB_Click)),
                    new MenuItem("View Records", new System.EventHandler(this.menuSubItemPVR_Click))});
                if (!NORMETOAdmin.displayDate(sched.date).Equals(NORMETOAdmin.displayDate(new DateTime?(System.DateTime.Today)))) return item;
                if (!sched.signedin)
                {
                    item.MenuItems.Add(new MenuItem("Sign In Patient", new System.EventHandler(menuSubItemSI)));
                    return item;
                }
                item.MenuItems.Add(new MenuItem("Sign Out Patient", new System.EventHandler(menuSubItemSI)));
            }
            return item;
        }

        /// <summary>
        /// Opens the schedPage_ma window for the past appointment held in the clicked item's Tag.
        /// </summary>
        private void displayOldApptEH(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            new schedPage_ma(admin, (Schedule)mi.Tag, allDrs, sDefs);
        }

        /// <summary>
        /// Converts a month-grid cell to a day of the month. Day one sits in the column of the
        /// first day's DayOfWeek, with Sunday as 0. If the month starts on a Wednesday (3), row 0
        /// column 3 gives 1 and row 1 column 0 gives 5. Cells before the first day give 0 or less.
        /// </summary>
        private int getMonthDate(DataGridCell cell)
        {
            int x = cell.ColumnNumber;
            int y = cell.RowNumber;

            DateTime date = monthPicker.Value;
            date = new DateTime(date.Year, date.Month, 1);
            int startDay = (int)date.DayOfWeek;
            return y * 7 + x - startDay + 1;
        }

        #endregion

        #region override Interface
        /// <summary>
        /// A null schedule gives "No Sched". An acctid of 1 or less is a block-out, shown as its
        /// notes or "Blocked Out". Otherwise, the patient's name is built from admin data, or from
        /// customString through LinkedFields when one is set, and the audit wrappers for the
        /// patient data read are returned in alAddWrapList.
        /// </summary>
        public virtual string getName(Schedule sched, string customString, ScheduleApptType[] stypes, Employee[] emps, string flagText1, string flagText2, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            if (sched == null) return "No Sched";
            if (sched.acctid > 1)
            {
                string strName = "";
                if (customString == null || customString.Equals(""))
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap_AddList_admin = null;
                    strName = admin.getPatientName(sched.acctid, out alAddWrap_AddList_admin);
                    // When the name lookup returns null or "Patient Not Active", the full patient
                    // record is read instead and named with its title blanked.
                    if (strName == null || "Patient Not Active".Equals(strName))
                    {
                        Patient pat = getPatient(sched.acctid, out alAddWrap_AddList_admin);
                        if (pat == null) strName = "Patient Not Found";
                        else
                        {
                            ValneVo.Add(ref alAddWrapList, alAddWrap_AddList_admin);
                            pat.patient_title = "";// suppresses the presentation of the title
                            strName = pat.getName(out alAddWrap_AddList_admin);
                        }
                    }
                    // Non-zero signed-out minutes are appended in brackets, such as "Smith [12]",
                    // followed by the signed-in time when one is set.
                    if (sched.signedoutMin != 0)
                    {
                        strName = strName + " [" + sched.signedoutMin + "]";
                    }
                    if (sched.signedinTime != null)
                    {
                        strName = strName + " " + sched.getSignedInTime();
                    }
                    // Billing codes are appended only while checkBox9 is unchecked; when it is
                    // checked, invoice numbers are appended below instead.
                    if (!checkBox9.Checked)
                    {
                        string temps = Schedule.getBillingCodesStr(sched);
                        if (!string.IsNullOrEmpty(temps))
                        {
                            strName = strName + " - " + temps;
                        }
                    }
                }
                else
                {
                    AuditLog_RecordAction.AddWrapper alAddWrap_AddList_getPatient = null;
                    Patient patient = getPatient(sched.acctid, out alAddWrap_AddList_getPatient);
                    if (patient != null)
                    {
                        // The data container is created once and reused by later calls to
                        // getCustomString.
                        if (customStringDataCont == null) customStringDataCont = new LinkedFields.CustomString_DataContainer();
                        List<AuditLog_RecordAction.AddWrapper> alAddWrapList_AddIfNotNull_LinkedFields = null;
                        strName = LinkedFields.getCustomString(customString, sched, stypes, patient, admin, emps, flagText1, flagText2, false, customStringDataCont, out alAddWrapList_AddIfNotNull_LinkedFields, null);
                        ValneVo.Add(ref alAddWrapList, alAddWrap_AddList_getPatient);
                        ValneVo.AddRange(ref alAddWrapList, alAddWrapList_AddIfNotNull_LinkedFields);
                    }
                    else
                    {
                        strName = "Patient Not Found";
                    }
                }

                // A leading "* " marks appointments that carry alerts.
                if (!string.IsNullOrEmpty(sched.alerts))
                {
                    strName = "* " + strName;
                }

                if (!checkBox9.Checked)
                {
                    return strName;
                }
                if (todays_Inv == null)
                {
                    return strName;
                }
                else
                {
                    // Every invoice of the account is appended with a trailing space: invoices 101
                    // and 102 give "Name - 101 102 ", and no match gives "Name - ".
                    string result = "";
                    for (int i = 0; i < todays_Inv.Length; i++)
                    {
                        if (todays_Inv[i].acctid == sched.acctid)
                        {
                            result = result + todays_Inv[i].invoice + " ";
                        }
                    }
                    return strName + " - " + result;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(sched.notes)) { return "Blocked Out"; }
                return sched.notes;
            }
        }
        #endregion
    }
}
