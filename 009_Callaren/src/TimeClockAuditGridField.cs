using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AuditWrapper = normeto.libs.EmpTimeClock.AuditWrapper;

namespace Callaren
{
    /// <summary>
    /// Derives from the cni.libs.GridField windows forms control. Provides specialization for the time clock audit procedure's gridfield.
    /// </summary>
    public class TimeClockAuditGridField : GridField
    {
        #region private static field variables
        /// <summary>
        /// A private static variable that holds the datetime format for the 'date' datatable column.
        /// </summary>
        private static string dateFormat = "yyyy/MM/dd";

        /// <summary>
        /// A private static variable that holds the datetime format for the 'time' datatable columns.
        /// </summary>
        private static string timeFormat = "h:mm tt";
        #endregion

        #region private helper classes
        /// <summary>
        /// A custom class that wrap's one value, a boolean value that indicates whether the DataTableColumnChanged event should ignore the time columns.
        /// </summary>
        private class DataTableColumnChangedWrap
        {
            #region public instance field variables
            /// <summary>
            /// A public instance field variable that holds the boolean value indicating whether time changes, from the ColumnChanged of myTable's event/DataGridView, are ignored.
            /// </summary>
            public bool allowTimeChange;
            #endregion

            #region constructor
            /// <summary>
            /// A constructor that initializes the instance field variables that make up this wrap-class.
            /// </summary>
            /// <param name="allTimeChange">The boolean value indicating whether time changes, from the ColumnChanged of myTable's event/DataGridView, are ignored.</param>
            public DataTableColumnChangedWrap(bool allTimeChange)
            {
                // A value of true lets myTable_ColumnChanged apply clock-in and clock-out edits. A
                // value of false leaves them unapplied.
                allowTimeChange = allTimeChange;
            }
            #endregion

            #region static helper methods
            /// <summary>
            /// A static helper method that places some of this class's logic whether or not to return an instance or null from the given object.
            /// </summary>
            /// <param name="obj">The object to cast to a DataTableColumnChangedWrap instance.</param>
            /// <returns>Returns null if the object passed is null or not of type DataTableColumnChangedWrap, otherwise returns the DataTableColumnChangedWrap instance from the object passed.</returns>
            public static DataTableColumnChangedWrap getFromObj(object obj)
            {
                // When the sender is the DataTable of a real ColumnChanged event, this returns
                // null.
                if (obj == null)
                    return null;
                else if (!(obj is DataTableColumnChangedWrap))
                    return null;
                else
                    return (DataTableColumnChangedWrap)obj;
            }

            /// <summary>
            /// A static helper method that places some of this class's logic whether or not to time changes, from the ColumnChanged of myTable's event/DataGridView, are ignored by the given instance.
            /// </summary>
            /// <param name="dtccw">The instance to evaluate for whether or not to to time changes, from the ColumnChanged of myTable's event/DataGridView, are ignored by the given instance.</param>
            /// <returns>Returns false if the instance is null, otherwise returns evaluation whether or not the instance supports time changes.</returns>
            public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw)
            {
                // A null wrap gives false, so time columns stay read-only for every ColumnChanged
                // raised by the table itself.
                if (dtccw == null)
                    return false;
                else
                    return dtccw.allowTimeChange;
            }
            #endregion
        }
        #endregion

        #region private instance field variables
        /// <summary>
        /// Private instance field variable that stores the backing variable for the procedure's (TimeClockAudit_Task) 'task' instance.
        /// </summary>
        private TimeClockAudit_Task task;

        /// <summary>
        /// Private instance field variable that stores the backing variable for the procedure's data (TimeClockAudit_Task.TaskData) 'taskData' instance.
        /// </summary>
        private TimeClockAudit_Task.TaskData taskData;

        /// <summary>
        /// Private instance DataTable field variable that stores a datatable instance with data for all current locations.
        /// </summary>
        private DataTable locDT;

        /// <summary>
        /// Private instance DataTable field variable that stores a datatable instance with data for all current employees.
        /// </summary>
        private DataTable empDT;

        /// <summary>
        /// Private instance field variable that stores a reference to the most recently selected timeclock audit schedule wrap instance before the user started in on an item again.
        /// </summary>
        private AuditWrapper lastSelScw;

        /// <summary>
        /// Private instance field variable that stores a reference to the most recently selected cell by it's column and row index before the user started in on an item again.
        /// </summary>
        private Point? lastSelCellLoc;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Date' column is created by datatable columnn.
        /// </summary>
        private CalendarColumn dateTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Clock-In Time' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn clockInTimeTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Clock-Out Time' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn clockOutTimeTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Location' column is created by datatable columnn.
        /// </summary>
        private DataGridViewComboBoxColumn locCmbBxCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Employee' column is created by datatable columnn.
        /// </summary>
        private DataGridViewComboBoxColumn empCmbBxCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Emp. Schedule' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn empSchedTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Status' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn statusTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Modified' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn modifiedTBCol;

        /// <summary>
        /// Private instance field variable that stores the backing DataGridViewColumn table object used by default when the 'Outside Save' column is created by datatable columnn.
        /// </summary>
        private DataGridViewTextBoxColumn outsideSaveTBCol;



        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Date' column in the myTable data grid table.
        /// </summary>
        private DataColumn dateDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Clock-In Time' column in the myTable data grid table.
        /// </summary>
        private DataColumn clockInTimeDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Clock-Out Time' column in the myTable data grid table.
        /// </summary>
        private DataColumn clockOutTimeDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Location' column in the myTable data grid table.
        /// </summary>
        private DataColumn locDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Employee' column in the myTable data grid table.
        /// </summary>
        private DataColumn empDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Emp. Schedule' column in the myTable data grid table.
        /// </summary>
        private DataColumn empSchedDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Status' column in the myTable data grid table.
        /// </summary>
        private DataColumn statusDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Modified' column in the myTable data grid table.
        /// </summary>
        private DataColumn modifiedDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that represents the 'Outside Save' column in the myTable data grid table.
        /// </summary>
        private DataColumn outsideSaveDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that stores the hidden 'DateTime' column in the myTable data grid table.
        /// </summary>
        private DataColumn dateTimeDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that stores the hidden 'Emp. Name' column in the myTable data grid table.
        /// </summary>
        private DataColumn empNameDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that stores the hidden 'Loc. Name' column in the myTable data grid table.
        /// </summary>
        private DataColumn locNameDC;

        /// <summary>
        /// Private instance field variable that stores the backing DataColumn instance that stores the hidden 'TimeClockAuditWrapObj' column in the myTable data grid table.
        /// </summary>
        private DataColumn timeClockAuditWrapper;
        #endregion

        #region constructor
        /// <summary>
        /// A constructor that initializes this instance, calls its base class's constructor and sets the 'donotsave' property to true.
        /// </summary>
        public TimeClockAuditGridField() : base(true)
        {
            this.donotsave = true;
        }
        #endregion

        #region custom item() and helper methods
        /// <summary>
        /// A custom method specialization that sets up this instance with the proper default behavior, cell types/columns, event handlers and DataTable instances.
        /// </summary>
        public sealed override void setup()
        {
            #region set default behavior
            base.EditMode = DataGridViewEditMode.EditOnEnter;
            // Without the new-row placeholder, every grid row has a DataRowView as DataBoundItem.
            // The casts in reloadGridUi, saveEditLocation and loadEditLocation depend on that.
            base.AllowUserToAddRows = false;
            #endregion

            #region setup datagridview columns and set header names
            #region initialize datagridview columns
            // dateFormat has to match the format written in hardReloadDataTable and parsed in
            // myTable_ColumnChanged, or date edits will not parse.
            dateTBCol = new CalendarColumn(dateFormat, false, false);
            clockInTimeTBCol = new DataGridViewTextBoxColumn();
            clockOutTimeTBCol = new DataGridViewTextBoxColumn();
            locCmbBxCol = new DataGridViewComboBoxColumn();
            empCmbBxCol = new DataGridViewComboBoxColumn();
            empSchedTBCol = new DataGridViewTextBoxColumn();
            statusTBCol = new DataGridViewTextBoxColumn();
            modifiedTBCol = new DataGridViewTextBoxColumn();
            outsideSaveTBCol = new DataGridViewTextBoxColumn();
            #endregion

            #region set datagridview columns header names
            dateTBCol.HeaderText = "Date";
            clockInTimeTBCol.HeaderText = "Clock-In Time";
            clockOutTimeTBCol.HeaderText = "Clock-Out Time";
            locCmbBxCol.HeaderText = "Location";
            empCmbBxCol.HeaderText = "Employee";
            empSchedTBCol.HeaderText = "Emp. Schedule";
            statusTBCol.HeaderText = "Status";
            modifiedTBCol.HeaderText = "Modified";
            outsideSaveTBCol.HeaderText = "Outside Save";
            #endregion

            #region set column names
            dateTBCol.Name = "Date";
            clockInTimeTBCol.Name = "Clock-In Time";
            clockOutTimeTBCol.Name = "Clock-Out Time";
            locCmbBxCol.Name = "Location";
            empCmbBxCol.Name = "Employee";
            empSchedTBCol.Name = "Emp. Schedule";
            statusTBCol.Name = "Status";
            modifiedTBCol.Name = "Modified";
            outsideSaveTBCol.Name = "Outside Save";
            #endregion

            #region set column data property names
            dateTBCol.DataPropertyName = "Date";
            clockInTimeTBCol.DataPropertyName = "Clock-In Time";
            clockOutTimeTBCol.DataPropertyName = "Clock-Out Time";
            locCmbBxCol.DataPropertyName = "Location";
            empCmbBxCol.DataPropertyName = "Employee";
            empSchedTBCol.DataPropertyName = "Emp. Schedule";
            statusTBCol.DataPropertyName = "Status";
            modifiedTBCol.DataPropertyName = "Modified";
            outsideSaveTBCol.DataPropertyName = "Outside Save";
            #endregion

            #region set column width
            dateTBCol.Width = 80;
            clockInTimeTBCol.Width = 70;
            clockOutTimeTBCol.Width = 70;
            locCmbBxCol.Width = 100;
            empCmbBxCol.Width = 100;
            empSchedTBCol.Width = 100;
            statusTBCol.Width = 100;
            modifiedTBCol.Width = 65;
            outsideSaveTBCol.Width = 100;
            #endregion

            #region add columns to the datagridview
            base.Columns.Add(dateTBCol);
            base.Columns.Add(clockInTimeTBCol);
            base.Columns.Add(clockOutTimeTBCol);
            base.Columns.Add(locCmbBxCol);
            base.Columns.Add(empCmbBxCol);
            base.Columns.Add(empSchedTBCol);
            base.Columns.Add(statusTBCol);
            base.Columns.Add(modifiedTBCol);
            base.Columns.Add(outsideSaveTBCol);
            #endregion
            #endregion

            #region setup datagridview datasources
            // locDT and empDT are still null at this point. refresh replaces them and sets them
            // again on the combo columns.
            locCmbBxCol.DataSource = locDT;
            empCmbBxCol.DataSource = empDT;
            locCmbBxCol.DisplayMember = "LocName";
            empCmbBxCol.DisplayMember = "EmpName";
            // The value members Locid and Empid fill the int columns Location and Employee.
            // myTable_ColumnChanged casts those columns straight to int.
            locCmbBxCol.ValueMember = "Locid";
            empCmbBxCol.ValueMember = "Empid";
            #endregion

            #region setup Datatable Columns and add to the Datatable myTable
            #region initialize the Datatable columns
            // Date and times are kept as formatted strings so the grid shows them in dateFormat
            // and timeFormat. The typed DateTime column added below is the one used for sorting.
            dateDC = new DataColumn("Date", typeof(String));
            clockInTimeDC = new DataColumn("Clock-In Time", typeof(String));
            clockOutTimeDC = new DataColumn("Clock-Out Time", typeof(String));
            locDC = new DataColumn("Location", typeof(int));
            empDC = new DataColumn("Employee", typeof(int));
            empSchedDC = new DataColumn("Emp. Schedule", typeof(String));
            statusDC = new DataColumn("Status", typeof(String));
            modifiedDC = new DataColumn("Modified", typeof(string));
            outsideSaveDC = new DataColumn("Outside Save", typeof(string));
            // No grid column is created here for DateTime, Emp. Name, Loc. Name or
            // TimeClockAuditWrapObj. They back sorting and the link from a row to its record.
            dateTimeDC = new DataColumn("DateTime", typeof(DateTime));
            empNameDC = new DataColumn("Emp. Name", typeof(string));            
            locNameDC = new DataColumn("Loc. Name", typeof(string));
            // Each row keeps a reference to its wrapper. Edits are written into this object, and
            // saveEditLocation and loadEditLocation compare these references.
            timeClockAuditWrapper = new DataColumn("TimeClockAuditWrapObj", typeof(AuditWrapper));
            #endregion

            #region add columns to Datatable
            myTable.Columns.Add(dateDC);
            myTable.Columns.Add(clockInTimeDC);
            myTable.Columns.Add(clockOutTimeDC);
            myTable.Columns.Add(locDC);
            myTable.Columns.Add(empDC);
            myTable.Columns.Add(empSchedDC);
            myTable.Columns.Add(statusDC);
            myTable.Columns.Add(modifiedDC);
            myTable.Columns.Add(outsideSaveDC);
            myTable.Columns.Add(dateTimeDC);
            myTable.Columns.Add(empNameDC);
            myTable.Columns.Add(locNameDC);
            myTable.Columns.Add(timeClockAuditWrapper);
            #endregion
            #endregion

            #region add event handlers
            setEventHandlers();
            #endregion
        }

        /// <summary>
        /// A helper method that attempts to return a TimeClockAuditWrap object instance from the data row object given.
        /// </summary>
        /// <param name="dr">The data row object instance to attempt to return a TimeClockAuditWrap object instance from.</param>
        /// <returns>Returns null if the passed data row instance is null, the TimeClockAuditWrapObj column is null or it's value doesn't match the TimeClockAuditWrap instance type, otherwise the TimeClockAuditWrap object instance stored in the data row is returned.</returns>
        private AuditWrapper getTimeClockAuditWrap(DataRow dr)
        {
            if (dr == null)
                return null;
            else if (dr["TimeClockAuditWrapObj"] == null)
                return null;
            else if (!(dr["TimeClockAuditWrapObj"] is AuditWrapper))
                return null;
            else
            { 
                AuditWrapper scw = (AuditWrapper)dr["TimeClockAuditWrapObj"];
                return scw;
            }
        }

        /// <summary>
        /// A custom method and helper method that reloads parts of the UI by going through each timeclock audit row in the datagridview. Highlights the modified and outside save columns. 
        /// </summary>
        public void reloadGridUi()
        {
            // The method returns early if there are no grid rows or no table rows, so no cell
            // styles are touched.
            if (myTable == null || base.Rows.Count < 1)
                return;
            if (myTable.Rows.Count < 1)
                return;

            for (int i = 0; i < base.Rows.Count; i++)
            {
                DataGridViewRow dgvr = base.Rows[i];
                DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;

                if (dr["TimeClockAuditWrapObj"] == null)
                    continue;
                else if (!(dr["TimeClockAuditWrapObj"] is AuditWrapper))
                    continue;

                AuditWrapper scw = (AuditWrapper)dr["TimeClockAuditWrapObj"];
                DataGridViewCell statusCell = dgvr.Cells["Status"];
                DataGridViewCell modCell = dgvr.Cells["Modified"];

                // Green means the new record equals the old one. Red means it was changed.
                if (object.Equals(scw.oldTc, scw.newTc))
                {
                    modCell.Style.BackColor = Color.DarkGreen;
                    modCell.Style.ForeColor = Color.White;
                }
                else
                {
                    modCell.Style.BackColor = Color.DarkRed;
                    modCell.Style.ForeColor = Color.White;
                }
                
                DataGridViewCell enableSaveCell = dgvr.Cells["Outside Save"];
                // Any OutsideSave value other than No is shown in red.
                if (!scw.outsideSave.Equals(NORMETOObject.OutsideSave.None))
                {
                    enableSaveCell.Style.BackColor = Color.DarkRed;
                    enableSaveCell.Style.ForeColor = Color.White;
                }
                else
                {
                    enableSaveCell.Style.BackColor = Color.DarkGreen;
                    enableSaveCell.Style.ForeColor = Color.White;
                }
            }
        }

        /// <summary>
        /// A custom method that refreshes and recreates this gridfield's resources as well as the data for this time clock audit procedure's location and employee DataTable instances.
        /// </summary>
        public void refresh()
        { 
            //locDT
            locDT = NORMETOLocation.getDT(this.taskData.locList);
            locCmbBxCol.DataSource = locDT;

            //empDT
            List<Employee> sortEmpList = ValneVo.getNewList(taskData.empList);
            // The combo box lists employees by last name. This sort works on the list returned by
            // getNewList.
            ValneVo.Sort(ref sortEmpList, Employee.CompareLastName());
            empDT = Employee.getDT(sortEmpList, false);
            empCmbBxCol.DataSource = empDT;
        }

        /// <summary>
        /// A custom method that does a hard reload of the data and UI for this time clock audit procedure.
        /// </summary>
        /// <param name="task">The procedure's task object instance.</param>
        /// <param name="taskData">The procedure's data object instance.</param>
        public void hardReload(TimeClockAudit_Task task, TimeClockAudit_Task.TaskData taskData)
        {
            this.task = task;
            this.taskData = taskData;
            // The location is saved before the rows are cleared, because clearing removes the
            // current cell. The row is found again later by wrapper reference, so the selection
            // comes back only if the same wrapper instance is still in currTcaWrapList.
            this.saveEditLocation();
            this.refresh();
            myTable.Rows.Clear();
            // The handler is detached before the table is filled, so the values written into new
            // rows are not handled as user edits. It is reattached only after the grid and
            // selection are restored.
            myTable.ColumnChanged -= this.myTable_ColumnChanged;
            hardReloadDataTable(this.taskData, myTable);
            // The argument false tells the binding source that only values changed and the column
            // schema is the same, so the grid columns built in setup are kept.
            this.bs.ResetBindings(false);
            this.reloadGridUi();
            this.loadEditLocation();
            myTable.ColumnChanged += this.myTable_ColumnChanged;            
        }

        /// <summary>
        /// A custom method that does a soft reload of the data and UI for this time clock audit procedure.
        /// </summary>
        public void softReload()
        {
            // The handler is detached before the Schedule, Status, Modified and Outside Save
            // values are rewritten, so those writes are not handled as edits.
            myTable.ColumnChanged -= this.myTable_ColumnChanged;
            this.saveEditLocation();
            softReloadDataTable(this.myTable);
            this.bs.ResetBindings(false);
            this.reloadGridUi();
            this.loadEditLocation();
            myTable.ColumnChanged += this.myTable_ColumnChanged; 
        }

        /// <summary>
        /// A custom method that attempts to save the gridfield edit and selection location.
        /// </summary>
        public void saveEditLocation()
        {
            lastSelCellLoc = null;
            lastSelScw = null;
            if (base.CurrentCell != null)
            {
                DataGridViewRow dgvr = base.CurrentCell.OwningRow;
                DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
                lastSelScw = getTimeClockAuditWrap(dr);
                lastSelCellLoc = new Point(base.CurrentCell.ColumnIndex, base.CurrentCell.RowIndex);
            }
        }

        /// <summary>
        /// A custom method that attempts to load the gridfield edit and selection location.
        /// </summary>
        public void loadEditLocation()
        {
            // Nothing is restored unless a cell and its wrapper were saved and both the table and
            // the grid have rows.
            if (!lastSelCellLoc.HasValue || lastSelScw == null || myTable.Rows.Count < 1 || base.Rows.Count < 1)
                return;

            DataGridViewRow newDgvr = null;
            foreach (DataGridViewRow row in base.Rows)
            {
                DataRow dr = ((DataRowView) row.DataBoundItem).Row;
                AuditWrapper scw = getTimeClockAuditWrap(dr);
                // Rows are matched by wrapper reference, not by saved row index, so the selection
                // follows its record after a sort or reload. There is no break, so if a wrapper
                // occurs twice the last matching row wins.
                if (object.ReferenceEquals(lastSelScw, scw))
                    newDgvr = row;
            }

            if (newDgvr != null)
            {
                // Only the saved column index is used. The row comes from the wrapper match above.
                base.CurrentCell = newDgvr.Cells[lastSelCellLoc.Value.X];
                // With EditOnEnter set in setup, editing is reopened at once. The argument false
                // leaves the cell text unselected.
                this.BeginEdit(false);
            }
        }

        /// <summary>
        /// A custom helper method that converts column names to different values depending on the specific column name, this aids in custom sorting and searching.
        /// </summary>
        /// <param name="columnName">The column name to convert to a different value depending on the column name.</param>
        /// <returns>Returns the a different value depending on the column name passed in, or if no column name matches it returns the column name itself.</returns>
        private string getSortColumnName(string columnName)
        {
            // The text columns are sorted through their hidden typed or name columns. Date and
            // both time columns share DateTime, and Employee and Location sort by name rather than
            // by id.
            if (columnName.Equals("Date") || columnName.Equals("Clock-In Time") || columnName.Equals("Clock-Out Time"))
                return "DateTime";
            else if (columnName.Equals("Employee"))
                return "Emp. Name";
            else if (columnName.Equals("Location"))
                return "Loc. Name";
            else
                return columnName;
        }

        /// <summary>
        /// A helper method that attempts to return a DataRow object instance from the data grid table (myTable) given an index pointing to the row.
        /// </summary>
        /// <param name="rowIndex">The index pointing to the row that's used to return a DataRow object instance from the data grid table (myTable).</param>
        /// <returns>Returns null if rowIndex is negative, myTable is null, the myTable's row count is less than one or rowIndex is greater than or equals to the number of rows in the myTable, otherwise returns a DataRow instance at that row in myTable.</returns>
        private DataRow getDataRow(int rowIndex)
        {
            if (rowIndex < 0 || myTable == null)
                return null;
            else if (myTable.Rows.Count < 1 || rowIndex >= myTable.Rows.Count)
                return null;
            else
                return myTable.Rows[rowIndex];
        }

        /// <summary>
        /// A helper method that attempts to return a TimeClockAuditWrap object instance from the data grid table (myTable) given an index pointing to the row.
        /// </summary>
        /// <param name="rowIndex">The index pointing to the row that's used to return a TimeClockAuditWrap object instance from the data grid table (myTable).</param>
        /// <returns>Returns null if rowIndex is negative, myTable is null, the myTable's row count is less than one or rowIndex is greater than or equals to the number of rows in the myTable, otherwise returns a TimeClockAuditWrap object instance from a DataRow instance at that row in myTable.</returns>
        private AuditWrapper getTimeClockAuditWrap(int rowIndex)
        {
            // The grid row index is used directly as the index into myTable.Rows.
            DataRow dr = getDataRow(rowIndex);
            return getTimeClockAuditWrap(dr);
        }

        /// <summary>
        /// A static method that clears the given datatable and fills it with one row for each timeclock audit wrap in the procedure's data, sorted by date and time.
        /// </summary>
        /// <param name="tcAuditProcWrap">The procedure's data object instance holding the current timeclock audit wraps.</param>
        /// <param name="dt">The datatable to clear and fill.</param>
        public static void hardReloadDataTable(TimeClockAudit_Task.TaskData tcAuditProcWrap, DataTable dt)
        {
            if (dt == null)
                return;
            dt.Rows.Clear();
            if (tcAuditProcWrap == null)
                return;
            if (!ValneVo.NotNullOrEmpty(tcAuditProcWrap.currTcaWrapList))
                return;

            List<AuditWrapper> sortedList = ValneVo.getNewList(tcAuditProcWrap.currTcaWrapList);
            // Rows are added in date-time order, so a hard reload drops any column sort the user
            // had set.
            ValneVo.Sort(ref sortedList, AuditWrapper.CompareDateTime());
            foreach (AuditWrapper scw in sortedList)
            {
                // Wrappers with no newEtc or no location get no row.
                if (scw.newEtc == null || scw.loc == null)
                    continue;

                DataRow dr = dt.NewRow();
                dr["Date"] = scw.newEtc.date.Value.ToString(dateFormat);
                // A clock-in time is always expected. A missing clock-out time is shown as "Not
                // Set". For example, 13:30 is shown as "1:30 PM" with timeFormat "h:mm tt".
                dr["Clock-In Time"] = scw.newTc.ClockInTime.Value.ToString(timeFormat);
                dr["Clock-Out Time"] = (scw.newTc.ClockOutTime.HasValue) ? scw.newTc.ClockOutTime.Value.ToString(timeFormat) : "Not Set";
                dr["Location"] = scw.loc.locid;
                // An id of 0 stands for "no employee". myTable_ColumnChanged treats ids of 0 or
                // less the same way.
                dr["Employee"] = (scw.emp != null) ? scw.emp.empid : 0;
                dr["Emp. Schedule"] = scw.getEmpScheduleString();
                dr["Status"] = scw.getStatusString();
                // object.Equals counts two null values as unchanged. reloadGridUi colours the
                // Modified cell with the same test, so the text and the colour agree.
                dr["Modified"] = (!object.Equals(scw.oldTc, scw.newTc)) ? "Yes" : "No";
                dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
                // These hidden values exist only for sorting and are not refreshed by
                // softReloadDataTable.
                dr["DateTime"] = scw.newEtc.date.Value;
                dr["Emp. Name"] = (scw.emp != null) ? scw.emp.getProName() : string.Empty;
                dr["Loc. Name"] = scw.loc.name;
                dr["TimeClockAuditWrapObj"] = scw;
                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// A static method that refreshes the schedule, status, modified and outside save columns of each row in the given datatable from the row's timeclock audit wrap.
        /// </summary>
        /// <param name="dt">The datatable whose rows are refreshed.</param>
        public static void softReloadDataTable(DataTable dt)
        {
            if (dt == null)
                return;
            if (dt.Rows.Count < 1)
                return;

            foreach (DataRow dr in dt.Rows)
            {
                if (dr["TimeClockAuditWrapObj"] == null)
                    continue;
                else if (!(dr["TimeClockAuditWrapObj"] is AuditWrapper))
                    continue;

                AuditWrapper scw = (AuditWrapper)dr["TimeClockAuditWrapObj"];
                // Only the derived, read-only columns are rewritten. The date, time, location and
                // employee cells are left as the user edited them.
                dr["Emp. Schedule"] = scw.getEmpScheduleString();
                dr["Status"] = scw.getStatusString();
                dr["Modified"] = (!object.Equals(scw.oldTc, scw.newTc)) ? "Yes" : "No";
                dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
            }
        }

        /// <summary>
        /// A custom method that sorts the data grid table by the given column name and reloads the UI.
        /// </summary>
        /// <param name="dcName">The name of the column to sort by.</param>
        public void sort(string dcName)
        {
            dcName = getSortColumnName(dcName);
            if (!EvvoNixTable.sort(myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable))
                return;
            reloadGridUi();
        }

        /// <summary>
        /// A helper method that attaches this gridfield's event handlers.
        /// </summary>
        private void setEventHandlers()
        {
            myTable.ColumnChanged += this.myTable_ColumnChanged;
            this.CellBeginEdit += this.this_CellBeginEdit;
            this.CurrentCellDirtyStateChanged += this.dgv_CurrentCellDirtyStateChanged;
            this.CellEndEdit += this.this_CellEndEdit;
        }
        #endregion

        #region custom event handlers
        /// <summary>
        /// Event handler for when a column is changed in the myTable data grid datatable.
        /// </summary>
        /// <param name="sender">The sender instance of the ColumnChanged event.</param>
        /// <param name="e">The event arguments instance.</param>
        private void myTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column == null || e.Row == null)
                return;

            if (string.IsNullOrEmpty(e.Column.ColumnName) || !NORMETOArray.NotNullOrEmpty(e.Row.ItemArray))
                return;

            AuditWrapper scw = getTimeClockAuditWrap(e.Row);

            if (scw == null)
                return;

            #region get variables based on given event argument object
            DataColumn dc = e.Column;
            DataRow dr = e.Row;
            #endregion

            #region attempt to set column's value to the correct value if needed
            // A null or DBNull value in a string column is replaced with String.Empty, so the
            // (String) casts below get an empty string rather than DBNull.
            bool valueIsNull = false;

            if (dr[e.Column.ColumnName] == null)
                valueIsNull = true;
            else if (dr[e.Column.ColumnName] is DBNull)
                valueIsNull = true;

            if (valueIsNull == true)
            {
                if (myTable.Columns[e.Column.ColumnName].DataType.Equals(typeof(string)))
                    dr[e.Column.ColumnName] = String.Empty;
            }
            #endregion

            #region get the data table column changed wrap object instance if available and set some local variables
            // A ColumnChanged raised by myTable has the table as sender, so dtccw is null and time
            // edits are refused. Only this_CellEndEdit sends a wrapper with true.
            DataTableColumnChangedWrap dtccw = DataTableColumnChangedWrap.getFromObj(sender);
            if (this.CurrentCell != null)
            {
                // The cell and wrapper being edited are recorded here, so that loadEditLocation
                // returns to this cell after the next reload.
                lastSelCellLoc = new Point(this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex);
                lastSelScw = scw;
            }
            #endregion

            #region update data tables
            bool updatedItem = false;

            // The handler is detached so that writing the hidden DateTime, Loc. Name and Emp. Name
            // columns below does not raise ColumnChanged back into itself. It is reattached at the
            // end of the method.
            myTable.ColumnChanged -= this.myTable_ColumnChanged;

            if (e.Column.ColumnName.Equals("Date") || e.Column.ColumnName.Equals("Clock-In Time") ||
                e.Column.ColumnName.Equals("Clock-Out Time"))
            {
                DateTime? dt = null;
                if (e.Column.ColumnName.Equals("Date"))
                    dt = DateTimeHelpers.Parse((String)dr[e.Column.ColumnName], dateFormat).Value;
                else if (e.Column.ColumnName.Equals("Clock-In Time") || e.Column.ColumnName.Equals("Clock-Out Time"))
                    dt = DateTimeHelpers.Parse((String)dr[e.Column.ColumnName], timeFormat);

                if (dt.HasValue)
                {
                    // Each branch writes only when the parsed value differs from the wrapper.
                    // Re-entering an unchanged value leaves updatedItem false, and DateTime stays
                    // as it was.
                    if (e.Column.ColumnName.Equals("Date") && !scw.newEtc.date.Equals(dt))
                    {
                        scw.newEtc.date = dt;
                        updatedItem = true;
                    }
                    else if (e.Column.ColumnName.Equals("Clock-In Time") && !scw.newTc.ClockInTime.Value.Equals(dt) &&
                                DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        scw.newTc.ClockInTime = dt;
                        updatedItem = true;
                    }
                    else if (e.Column.ColumnName.Equals("Clock-Out Time") && !scw.newTc.ClockOutTime.Equals(dt) &&
                                DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        scw.newTc.ClockOutTime = dt;
                        updatedItem = true;
                    }
                }
                if (updatedItem)
                    dr["DateTime"] = scw.newEtc.date;
            }
            else if (e.Column.ColumnName.Equals("Location"))
            {
                int locId = (int)dr["Location"];
                if (!locId.Equals(scw.newEtc.locid))
                {
                    NORMETOLocation dummyLoc = new NORMETOLocation(locId);
                    // If locId is not in taskData.locList, newLoc is null. The wrapper still takes
                    // the new locid, scw.loc becomes null and Loc. Name keeps its old text. A
                    // later hardReloadDataTable then leaves this wrapper out, because rows with a
                    // null loc are skipped.
                    NORMETOLocation newLoc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(dummyLoc, taskData.locList, NORMETOLocation.CompareLocid());

                    scw.newEtc.locid = locId;
                    scw.loc = newLoc;

                    if (newLoc != null)
                        dr["Loc. Name"] = newLoc.name; 

                    updatedItem = true;
                }
            }
            else if (e.Column.ColumnName.Equals("Employee"))
            {
                int empId = (int)dr["Employee"];
                int oldEmpId = scw.newEtc.empid;
                if (!(empId.Equals(oldEmpId)))
                {
                    updatedItem = true;
                    Employee newEmp = null;
                    // An id of 0 is the "no employee" value that hardReloadDataTable writes. It
                    // clears scw.emp and the name without searching the list.
                    if (empId > 0)
                    {
                        Employee dummyEmp = new Employee();
                        dummyEmp.empid = empId;
                        newEmp = ValneVo.SearchList_GetFirstMatching<Employee>(dummyEmp, this.taskData.empList, Employee.CompareEmpid());
                    }
                    scw.newEtc.empid = empId;
                    scw.emp = newEmp;

                    // The hidden Emp. Name column is what Employee sorts on, so it has to follow
                    // the new id.
                    dr["Emp. Name"] = (newEmp != null) ? newEmp.getProName() : string.Empty;
                }
            }
            myTable.ColumnChanged += this.myTable_ColumnChanged;
            #endregion      
        }

        /// <summary>
        /// Event when a user begins to edit a cell, used to use conditional logic based on actions in processes that call the gridfield.
        /// </summary>
        /// <param name="sender">The sender instance of for the CellBeginEdit event.</param>
        /// <param name="e">The event arguments instance.</param>
        private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColumn column = base.Columns[e.ColumnIndex];
            DataGridViewCell cell = base.Rows[e.RowIndex].Cells[e.ColumnIndex];
            AuditWrapper scw = getTimeClockAuditWrap(e.RowIndex);
            
            // Rows with no wrapper cannot be edited, because nothing would receive the change.
            if (scw == null)
                e.Cancel = true;

            // These columns are derived from the wrapper and rewritten on each reload, so they are
            // never edited directly.
            if (column.Name.Equals("Emp. Schedule") || column.Name.Equals("Status") || column.Name.Equals("Modified") ||
                column.Name.Equals("Outside Save"))
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region event handlers
        /// <summary>
        /// A custom method specialization that adheres to this and this component's standards and prior/existing functionality found in the OnColumnHeaderMouseClick event.
        /// </summary>
        /// <param name="e">The event arguments instance containing the event data for the ColumnHeaderMouseClick event.</param>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Once disposal has started, header clicks are ignored so that no sort or restyle runs
            // on a control being torn down.
            if (disposalStarted == true)
                return;

            #region sort datatable and reload the ui
            String name = base.Columns[e.ColumnIndex].DataPropertyName;
            name = getSortColumnName(name);

            bool sortSucceeded = EvvoNixTable.sort(myTable, name, ref myTable_lastSortType,
                ref myTable_lastSortColumnName, out myTable);

            if (!sortSucceeded)
                return;

            // Restyling only changes cell styles. The handler is detached so that nothing raised
            // while restyling reaches the edit handler.
            myTable.ColumnChanged -= this.myTable_ColumnChanged;
            this.reloadGridUi();
            myTable.ColumnChanged += this.myTable_ColumnChanged;
            #endregion
        }

        /// <summary>
        /// A custom method specialization that adheres to this and this component's standards and prior/existing functionality.
        /// </summary>
        /// <param name="sender">The object instance used as the sender object for the event.</param>
        /// <param name="e">The event arguments instance housing the necessary event data.</param>
        private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            #region remove some event handlers
            // base.OnCellEndEdit raises CellEndEdit again, which would re-enter this handler
            // without end. The handler is detached for the whole body and reattached at the end.
            this.CellEndEdit -= this.this_CellEndEdit;
            #endregion
            
            base.OnCellEndEdit(e);

            DataGridViewRow dgvr = base.Rows[e.RowIndex];
            DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
            DataGridViewCell dgvc = dgvr.Cells[e.ColumnIndex];
            AuditWrapper scw = getTimeClockAuditWrap(dr);
            

            #region update the datatable manually
            // Grid columns use the same DataPropertyName as the DataTable column names, so this
            // name indexes the row directly.
            String colName = base.Columns[e.ColumnIndex].DataPropertyName;

            if ((colName.Equals("Clock-In Time") || colName.Equals("Clock-Out Time")) && scw != null)
            {
                String timeStr = EvvoNixRow.getStringValueForColumn(dr, colName);
                DateTime? newTime = DateTimeHelpers.Parse(timeStr, timeFormat);
                // Text that does not parse with timeFormat is put back to the wrapper's current
                // value, such as "1:30 PM" or "Not Set". The call below then finds no difference
                // and leaves the wrapper unchanged.
                if (!newTime.HasValue)
                {
                    if (colName.Equals("Clock-In Time"))
                        dr[colName] = scw.newTc.ClockInTime.Value.ToString(timeFormat);
                    else if (colName.Equals("Clock-Out Time"))
                        dr[colName] = (scw.newTc.ClockOutTime.HasValue) ? scw.newTc.ClockOutTime.Value.ToString(timeFormat) : "Not Set";
                }

                // This is the only path that passes a DataTableColumnChangedWrap as sender, so it
                // is the only path that can write clock-in or clock-out times into the wrapper.
                // The proposed value is null because myTable_ColumnChanged reads the value from
                // the row itself.
                myTable_ColumnChanged(new DataTableColumnChangedWrap(true),
                    new DataColumnChangeEventArgs(dr, myTable.Columns[colName], null));
            }
            #endregion

            #region set some event handlers back
            this.CellEndEdit += this.this_CellEndEdit;
            #endregion
        }

        /// <summary>
        /// A custom method specialization that adheres to this and this component's standards and prior/existing functionality found in the OnCellMouseDown event.
        /// </summary>
        /// <param name="e">The event arguments instance contains the event data for the CellMouseDown event.</param>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (disposalStarted == true)
                return;
            
            #region ignore empty first click
            base.OnCellMouseDown(e, false);
            #endregion     
        }
        #endregion

        #region from and initializeComponent() region
        /// <summary>
        /// Dispose of the resources (other than memory) used by the control.
        /// </summary>
        /// <param name="disposing">True: this is being called from the Dispose method. False: this is being called from the destructor.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// IContainer instance representing this gridfield's container (components).
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A method from the forms UI/form builder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
