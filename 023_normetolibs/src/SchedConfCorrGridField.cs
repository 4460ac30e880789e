/*
 * Shows schedule-conflict wrappers (SchedConfWrap) from a SchedConf_TaskData as rows of an
 * editable DataGridView bound to the base class's myTable, and writes user edits back into each
 * wrapper's newAppt. setup builds the grid columns and the matching DataColumns once and hooks the
 * event handlers. hardReload then rebuilds every row from taskData.currScwList, while softReload
 * refreshes only the columns derived from wrappers already in the table. Each row carries its
 * wrapper in the hidden SchedConfWrapObj column, which is how the edit handlers and the
 * edit-location helpers find it. Edits flow from a cell into myTable_ColumnChanged, which updates
 * the wrapper, fixes dependent cells and asks a schedPage_confCorr parent to recheck conflicts,
 * and reloadGridUi recolours status cells from wrapper state after each reload or sort.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace normeto.libs
{
    public partial class SchedConfCorrGridField : GridField
    {
        /// <summary>
        /// Source of what the grid shows: currScwList fills the rows, locList and empList feed the
        /// combo columns and the lookups in myTable_ColumnChanged, and currTargetScw picks the
        /// highlighted row. It is null until hardReload assigns it, and refresh, reloadGridUi and
        /// the Location or Employee edits all read it.
        /// </summary>
        private SchedConf_TaskData taskData;

        /// <summary>
        /// Lookup tables bound to the Location and Employee combo columns; they stay null until
        /// refresh builds them from taskData.
        /// </summary>
        private DataTable locDT;
        private DataTable empDT;

        /// <summary>
        /// Wrapper and (column, row) cell position remembered across reloads, so loadEditLocation
        /// can put the editor back on the same appointment even if its row has moved.
        /// </summary>
        private SchedConfWrap lastSelScw;
        private Point? lastSelCellLoc;

        DataGridViewTextBoxColumn schedidTBCol;
        /// <summary>
        /// Used both to write time and date strings into rows and to parse them back in
        /// myTable_ColumnChanged and this_CellEndEdit, so both directions must stay in step; with
        /// timeFormat, 2:05 PM is written as "2:05 PM".
        /// </summary>
        private static string timeFormat = "h:mm tt";
        private static string dateFormat = "yyyy/MM/dd";
        CalendarColumn dateTBCol;
        DataGridViewTextBoxColumn startTimeTBCol;
        DataGridViewTextBoxColumn endTimeTBCol;
        DataGridViewComboBoxColumn locCmbBxCol;
        DataGridViewTextBoxColumn patTBCol;
        DataGridViewComboBoxColumn empCmbBxCol;
        DataGridViewTextBoxColumn empSchedTBCol;
        DataGridViewTextBoxColumn apptNotesTBCol;
        DataGridViewTextBoxColumn typeTBCol;
        DataGridViewTextBoxColumn statusTBCol;
        DataGridViewTextBoxColumn modifiedTBCol;
        DataGridViewTextBoxColumn outsideSaveTBCol;

        /// <summary>
        /// Table columns whose names match the grid columns' DataPropertyName strings; the grid
        /// binds to them through those names.
        /// </summary>
        DataColumn schedidDC;
        DataColumn dateDC;
        DataColumn startTimeDC;
        DataColumn endTimeDC;
        DataColumn locDC;
        DataColumn patDC;
        DataColumn empDC;
        DataColumn empSchedDC;
        DataColumn apptNotesDC;
        DataColumn statusDC;
        DataColumn typeDC;
        DataColumn modifiedDC;
        DataColumn outsideSaveDC;

        /// <summary>
        /// Hidden sort keys with no grid column declared here. DateTime holds the appointment start
        /// so the time columns sort chronologically, and the two name columns let Employee and
        /// Location, which store ids, sort by name.
        /// </summary>
        DataColumn dateTimeDC;
        DataColumn empNameDC;
        DataColumn locNameDC;

        /// <summary>
        /// Holds the row's SchedConfWrap object itself; every handler reaches the wrapper through
        /// this column.
        /// </summary>
        DataColumn schedConfWrapNvDc;

        /// <summary>
        /// Marker passed as the sender when myTable_ColumnChanged is called directly. When the
        /// DataTable raises the event itself, the sender is the table, so getFromObj gives null and
        /// getAllowTimeChange gives false; Start Time and End Time edits therefore reach the
        /// wrapper only through the direct call with true in this_CellEndEdit.
        /// </summary>
        private class DataTableColumnChangedWrap
        {
            public bool allowTimeChange;

            public DataTableColumnChangedWrap(bool allTimeChange)
            {
                this.allowTimeChange = allTimeChange;
            }

            /// <summary>
            /// Returns the object as a wrapper only when it is one; any other sender, including
            /// null, yields null.
            /// </summary>
            public static DataTableColumnChangedWrap getFromObj(object obj)
            {
                if (obj == null)
                    return null;
                if (!(obj is DataTableColumnChangedWrap))
                    return null;
                return (DataTableColumnChangedWrap)obj;
            }

            public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw)
            {
                if (dtccw == null)
                    return false;
                return dtccw.allowTimeChange;
            }
        }

        public SchedConfCorrGridField()
            : base(true)
        {
            this.donotsave = true;
        }

        /// <summary>
        /// Builds the grid columns and the matching DataColumns of myTable, then hooks the
        /// handlers. Each column's Name, DataPropertyName and DataColumn name are the same string,
        /// because binding goes through DataPropertyName while the handlers look cells up by Name
        /// and compare ColumnName. Renaming one therefore means renaming all three, plus the string
        /// literals in the handlers.
        /// </summary>
        public override sealed void setup()
        {
            // EditOnEnter opens the editor as soon as a cell becomes current; users cannot add
            // rows, since every row must come from a wrapper.
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.AllowUserToAddRows = false;
            this.schedidTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateTBCol = new CalendarColumn(SchedConfCorrGridField.dateFormat, false, false);
            this.startTimeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endTimeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.locCmbBxCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.patTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.empCmbBxCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.empSchedTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.apptNotesTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modifiedTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outsideSaveTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.schedidTBCol.HeaderText = "Appt. ID";
            this.dateTBCol.HeaderText = "Date";
            this.startTimeTBCol.HeaderText = "Start Time";
            this.endTimeTBCol.HeaderText = "End Time";
            this.locCmbBxCol.HeaderText = "Location";
            this.patTBCol.HeaderText = "Patient";
            this.empCmbBxCol.HeaderText = "Employee";
            this.empSchedTBCol.HeaderText = "Emp. Schedule";
            this.apptNotesTBCol.HeaderText = "Appt. Notes";
            this.typeTBCol.HeaderText = "Type";
            this.statusTBCol.HeaderText = "Status";
            this.modifiedTBCol.HeaderText = "Modified";
            this.outsideSaveTBCol.HeaderText = "Outside Save";
            
            this.schedidTBCol.Name = "Appt. ID";
            this.dateTBCol.Name = "Date";
            this.startTimeTBCol.Name = "Start Time";
            this.endTimeTBCol.Name = "End Time";
            this.locCmbBxCol.Name = "Location";
            this.patTBCol.Name = "Patient";
            this.empCmbBxCol.Name = "Employee";
            this.empSchedTBCol.Name = "Emp. Schedule";
            this.apptNotesTBCol.Name = "Appt. Notes";
            this.typeTBCol.Name = "Type";
            this.statusTBCol.Name = "Status";
            this.modifiedTBCol.Name = "Modified";
            this.outsideSaveTBCol.Name = "Outside Save";
            
            this.schedidTBCol.DataPropertyName = "Appt. ID";
            this.dateTBCol.DataPropertyName = "Date";
            this.startTimeTBCol.DataPropertyName = "Start Time";
            this.endTimeTBCol.DataPropertyName = "End Time";
            this.locCmbBxCol.DataPropertyName = "Location";
            this.patTBCol.DataPropertyName = "Patient";
            this.empCmbBxCol.DataPropertyName = "Employee";
            this.empSchedTBCol.DataPropertyName = "Emp. Schedule";
            this.apptNotesTBCol.DataPropertyName = "Appt. Notes";
            this.typeTBCol.DataPropertyName = "Type";
            this.statusTBCol.DataPropertyName = "Status";
            this.modifiedTBCol.DataPropertyName = "Modified";
            this.outsideSaveTBCol.DataPropertyName = "Outside Save";

            this.schedidTBCol.Width = 50;
            this.dateTBCol.Width = 80;
            this.startTimeTBCol.Width = 70;
            this.endTimeTBCol.Width = 70;
            this.locCmbBxCol.Width = 100;
            this.patTBCol.Width = 100;
            this.empCmbBxCol.Width = 100;
            this.empSchedTBCol.Width = 100;
            this.apptNotesTBCol.Width = 100;
            this.typeTBCol.Width = 78;
            this.statusTBCol.Width = 100;
            this.modifiedTBCol.Width = 65;
            this.outsideSaveTBCol.Width = 100;
            
            // Display order comes from this Add order, so Patient shows before Location even
            // though myTable adds Location first.
            this.Columns.Add(this.schedidTBCol);
            this.Columns.Add(this.dateTBCol);
            this.Columns.Add(this.startTimeTBCol);
            this.Columns.Add(this.endTimeTBCol);
            this.Columns.Add(this.patTBCol);
            this.Columns.Add(this.locCmbBxCol);
            this.Columns.Add(this.empCmbBxCol);
            this.Columns.Add(this.empSchedTBCol);
            this.Columns.Add(this.apptNotesTBCol);
            this.Columns.Add(this.typeTBCol);
            this.Columns.Add(this.statusTBCol);
            this.Columns.Add(this.modifiedTBCol);
            this.Columns.Add(this.outsideSaveTBCol);

            // Binds whatever locDT and empDT hold at this point, which is null on the first call;
            // refresh later assigns freshly built tables to the same columns.
            this.locCmbBxCol.DataSource = this.locDT;
            this.empCmbBxCol.DataSource = this.empDT;

            this.locCmbBxCol.DisplayMember = "LocName";
            this.empCmbBxCol.DisplayMember = "EmpName";

            // The combo cells store Locid and Empid into the int Location and Employee columns and
            // display LocName and EmpName, so the tables from NORMETOLocation.getDT and
            // Employee.getDT are expected to carry those column names.
            this.locCmbBxCol.ValueMember = "Locid";
            this.empCmbBxCol.ValueMember = "Empid";
            
            schedidDC = new DataColumn("Appt. ID", typeof(int));
            dateDC = new DataColumn("Date", typeof(string));
            startTimeDC = new DataColumn("Start Time", typeof(string));
            endTimeDC = new DataColumn("End Time", typeof(string));
            locDC = new DataColumn("Location", typeof(int));
            patDC = new DataColumn("Patient", typeof(string));
            empDC = new DataColumn("Employee", typeof(int));
            empSchedDC = new DataColumn("Emp. Schedule", typeof(string));
            apptNotesDC = new DataColumn("Appt. Notes", typeof(string));
            statusDC = new DataColumn("Status", typeof(string));
            typeDC = new DataColumn("Type", typeof(string));
            modifiedDC = new DataColumn("Modified", typeof(string));
            outsideSaveDC = new DataColumn("Outside Save", typeof(string));
            
            dateTimeDC = new DataColumn("DateTime", typeof(DateTime));
            empNameDC = new DataColumn("Emp. Name", typeof(string));
            locNameDC = new DataColumn("Loc. Name", typeof(string));

            schedConfWrapNvDc = new DataColumn("SchedConfWrapObj", typeof(SchedConfWrap));

            myTable.Columns.Add(schedidDC);
            myTable.Columns.Add(dateDC);
            myTable.Columns.Add(startTimeDC);
            myTable.Columns.Add(endTimeDC);
            myTable.Columns.Add(locDC);
            myTable.Columns.Add(patDC);
            myTable.Columns.Add(empDC);
            myTable.Columns.Add(empSchedDC);
            myTable.Columns.Add(apptNotesDC);
            myTable.Columns.Add(statusDC);
            myTable.Columns.Add(typeDC);
            myTable.Columns.Add(modifiedDC);
            myTable.Columns.Add(outsideSaveDC);

            myTable.Columns.Add(dateTimeDC);
            myTable.Columns.Add(empNameDC);
            myTable.Columns.Add(locNameDC);

            myTable.Columns.Add(schedConfWrapNvDc);

            // Handlers are hooked last, after every table column exists.
            setEventHandlers();
        }
        
        /// <summary>
        /// Returns the row's wrapper, or null when the row is null, when the cell holds DBNull or
        /// another type, or when the wrapper has no newAppt. Callers treat null as not editable, so
        /// the edit handlers skip rows whose wrapper lacks newAppt.
        /// </summary>
        private SchedConfWrap getSchedConfWrap(DataRow dr)
        {
            if (dr == null)
                return null;
            if (dr["SchedConfWrapObj"] == null)
                return null;
            if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
                return null;

            SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];
            if (scw.newAppt == null)
                return null;
            return scw;
        }

        /// <summary>
        /// Recolours the Type, Status, Modified and Outside Save cells of every grid row from its
        /// wrapper, leaving cell values untouched; it runs after each reload and sort to bring the
        /// colours back in line. Rows are reached through DataBoundItem, so each grid row must be
        /// bound to a DataRowView.
        /// </summary>
        public void reloadGridUi()
        {
            if (myTable == null || this.Rows.Count < 1)
                return;
            if (myTable.Rows.Count < 1)
                return;            
            for (int i = 0; i < Rows.Count; i++)
            {
                DataGridViewRow dgvr = Rows[i];
                DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
                if (dr["SchedConfWrapObj"] == null)
                    continue;
                if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
                    continue;
                SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];

                // A JustAdded wrapper shows purple when it is taskData.currTargetScw and black
                // otherwise; every other type shows dark gray.
                DataGridViewCell confTypeDGVC = dgvr.Cells[typeTBCol.Name];
                if (scw.confType.Equals(SchedConfWrap.ConfApptType.JustAdded))
                {
                    if (scw == taskData.currTargetScw)
                    {
                        confTypeDGVC.Style.BackColor = Color.Purple;
                    }
                    else
                    {
                        confTypeDGVC.Style.BackColor = Color.Black;
                    }
                    confTypeDGVC.Style.ForeColor = Color.White;
                }
                else
                {
                    confTypeDGVC.Style.BackColor = Color.DarkGray;
                    confTypeDGVC.Style.ForeColor = Color.White;
                }

                DataGridViewCell confStatusDGVC = dgvr.Cells[statusTBCol.Name];
                // A null or empty status list counts as no conflict and shows green, as do
                // NoConflict and ConflictResolved even when a conflict status is also listed.
                // ApptConflict or ScheduleConflict without those shows red, and any other status
                // leaves the cell's existing colours.
                if (!ValneVo.NotNullOrEmpty(scw.statusList) || scw.statusList.Contains(SchedConfWrap.ConfStatus.NoConflict) || scw.statusList.Contains(SchedConfWrap.ConfStatus.ConflictResolved))
                {
                    confStatusDGVC.Style.BackColor = Color.DarkGreen;
                    confStatusDGVC.Style.ForeColor = Color.White;
                }
                else if (scw.statusList.Contains(SchedConfWrap.ConfStatus.ApptConflict) ||
                    scw.statusList.Contains(SchedConfWrap.ConfStatus.ScheduleConflict))
                {
                    confStatusDGVC.Style.BackColor = Color.DarkRed;
                    confStatusDGVC.Style.ForeColor = Color.White;
                }

                DataGridViewCell modifyStatusDGVC = dgvr.Cells[modifiedTBCol.Name];
                // Green while the new appointment still equals the old one under Schedule.Equals,
                // red once it differs; this matches the "No"/"Yes" text written by the reload
                // methods.
                if (Schedule.Equals(scw.oldAppt, scw.newAppt))
                {
                    modifyStatusDGVC.Style.BackColor = Color.DarkGreen;
                    modifyStatusDGVC.Style.ForeColor = Color.White;
                }
                else
                {
                    modifyStatusDGVC.Style.BackColor = Color.DarkRed;
                    modifyStatusDGVC.Style.ForeColor = Color.White;
                }


                DataGridViewCell outsideSaveStatusDGVC = dgvr.Cells[outsideSaveTBCol.Name];
                // Any outside-save value other than None shows red.
                if (!scw.outsideSave.Equals(NORMETOObject.OutsideSave.None))
                {
                    outsideSaveStatusDGVC.Style.BackColor = Color.DarkRed;
                    outsideSaveStatusDGVC.Style.ForeColor = Color.White;
                }
                else
                {
                    outsideSaveStatusDGVC.Style.BackColor = Color.DarkGreen;
                    outsideSaveStatusDGVC.Style.ForeColor = Color.White;
                }
            }
        }
        
        /// <summary>
        /// Rebuilds both combo data sources from taskData.locList and taskData.empList, so taskData
        /// must already be set. The employee list is sorted by last name before its table is built,
        /// so the dropdown appears in that order.
        /// </summary>
        public void refresh()
        {
            this.locDT = NORMETOLocation.getDT(taskData.locList);
            this.locCmbBxCol.DataSource = this.locDT;
            List<Employee> copiedEmpList = ValneVo.getNewList(taskData.empList);            
            ValneVo.Sort(ref copiedEmpList, Employee.CompareLastName());
            this.empDT = Employee.getDT(copiedEmpList, false);
            this.empCmbBxCol.DataSource = this.empDT;
        }

        /// <summary>
        /// Replaces the task data and rebuilds every row. The edit position is saved before the
        /// rows are cleared, so the current cell still maps to a wrapper, and ColumnChanged stays
        /// detached while rows are rebuilt and rebound so those writes are not taken as user edits.
        /// Removing with a new delegate instance works because delegate equality compares target
        /// and method.
        /// </summary>
        public void hardReload(SchedConf_TaskData taskData)
        {
            this.taskData = taskData;
            saveEditLocation();
            refresh();
            myTable.Rows.Clear();
            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);
            hardReloadDataTable(taskData, myTable);            
            // ResetBindings makes the binding source re-read the table before the styles are
            // applied to the new grid rows.
            this.bs.ResetBindings(false);
            reloadGridUi();
            loadEditLocation();
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        /// <summary>
        /// Keeps the same rows and wrappers, refreshing only the derived text columns and the
        /// colours. Use it when wrapper state such as conflict status changes, and hardReload when
        /// the set of wrappers changes.
        /// </summary>
        public void softReload()
        {
            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);
            saveEditLocation();
            softReloadDataTable(myTable);
            this.bs.ResetBindings(false);
            reloadGridUi();
            loadEditLocation();
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        #region save and load edit location

        /// <summary>
        /// Clears the saved position first, so with no current cell a later loadEditLocation does
        /// nothing. The stored point keeps the column index in X and the row index in Y.
        /// </summary>
        public void saveEditLocation()
        {
            lastSelCellLoc = null;
            lastSelScw = null;
            if (CurrentCell == null)
                return;

            DataGridViewRow dgvr = CurrentCell.OwningRow;
            DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
            lastSelScw = this.getSchedConfWrap(dr);
            this.lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
        }

        /// <summary>
        /// Finds the grid row whose wrapper is the same object as the saved one, makes the saved
        /// column's cell current there, and starts editing. Matching by reference rather than by
        /// row index keeps the selection on the same appointment after a reload or sort reorders
        /// rows. Only X of the saved point is used, and when no row matches nothing changes.
        /// </summary>
        public void loadEditLocation()
        {
            if (!lastSelCellLoc.HasValue || lastSelScw == null)
                return;
            if (myTable.Rows.Count < 1 || Rows.Count < 1)
                return;

            DataGridViewRow target = null;
            foreach (DataGridViewRow dgvr in this.Rows)
            {
                DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
                SchedConfWrap scw = this.getSchedConfWrap(dr);
                if (lastSelScw != scw)
                    continue;
                target = dgvr;
            }
            if (target != null)
            {
                this.CurrentCell = target.Cells[lastSelCellLoc.Value.X];
                this.BeginEdit(false);
            }
        }

        #endregion

        #region sort

        /// <summary>
        /// Maps a displayed column to the column actually sorted. Date, Start Time and End Time all
        /// sort by DateTime, because their strings sort badly as text: "10:00 AM" would come before
        /// "9:00 AM". Employee and Location store ids, so they sort by the name columns, and any
        /// other name is used unchanged.
        /// </summary>
        private string getSortColumnName(string columnName)
        {
            if (columnName.Equals("Date") || columnName.Equals("Start Time") || columnName.Equals("End Time"))
                return "DateTime";
            else if (columnName.Equals("Employee"))
                return "Emp. Name";
            else if (columnName.Equals("Location"))
                return "Loc. Name";
            else
                return columnName;
        }

        #endregion
        
        #region -- Data Table and Grid Funcitons --

        /// <summary>
        /// Returns null for a negative index, a missing or empty table, or an index past the end.
        /// It indexes myTable.Rows with the grid row index directly, without going through
        /// DataBoundItem.
        /// </summary>
        private DataRow getDataRow(int rowIndex)
        {
            if (rowIndex < 0)
                return null;
            if (myTable == null)
                return null;
            if (myTable.Rows.Count < 1)
                return null;
            if (rowIndex >= myTable.Rows.Count)
                return null;
            return myTable.Rows[rowIndex];
        }

        private SchedConfWrap getSchedConfWrap(int rowIndex)
        {
            DataRow dr = getDataRow(rowIndex);
            return getSchedConfWrap(dr);
        }

        /// <summary>
        /// Clears dt and refills it with one row per wrapper, taken from the list sorted by
        /// CompareApptDateTimeDuration. A null table returns at once, while a null task data or an
        /// empty list leaves dt empty. Being static, it depends only on its arguments.
        /// </summary>
        public static void hardReloadDataTable(SchedConf_TaskData schedConfProcWrap, DataTable dt)
        {
            if (dt == null)
                return;

            dt.Rows.Clear();
            if (schedConfProcWrap == null)
                return;
            if (!ValneVo.NotNullOrEmpty(schedConfProcWrap.currScwList))
                return;

            
            List<SchedConfWrap> copiedScwList = ValneVo.getNewList(schedConfProcWrap.currScwList);
            ValneVo.Sort(ref copiedScwList, SchedConfWrap.CompareApptDateTimeDuration());
            

            foreach (SchedConfWrap scw in copiedScwList)
            {
                // Wrappers lacking newAppt or loc, with a schedid or locid below 1, or with no
                // date or time get no row, because the columns below read all of these without
                // further checks.
                if (scw.newAppt == null || scw.loc == null)
                    continue;
                if (scw.newAppt.schedid < 1
                    || scw.loc.locid < 1
                    || scw.newAppt.date == null
                    || scw.newAppt.time == null)
                    continue;

                AuditLog_RecordAction.AddWrapper ctorWrapper = null;

                // Shows "None" when there is no patient and "Name Unknown" when getName returns
                // null or empty; the ctorWrapper from getName goes to the audit call below.
                string patStr = "None";
                if (scw.pat != null)
                {
                    patStr = scw.pat.getName(out ctorWrapper);
                    if (string.IsNullOrEmpty(patStr))
                        patStr = "Name Unknown";
                }

                //status string
                StringBuilder statusString = new StringBuilder();
                if (ValneVo.NotNullOrEmpty(scw.statusList))
                {
                    for (int i = 0; i < scw.statusList.Count; i++)
                    {
                        if (i != 0)
                            statusString.Append(", ");
                        SchedConfWrap.ConfStatus confStatus = scw.statusList[i];
                        statusString.Append(confStatus.GetEnumDescription());
                    }
                }

                DataRow dr = dt.NewRow();
                DateTimeStartEnd dtse = scw.newAppt.getTime();
                // The end time is start plus duration in minutes, so a 9:00 AM appointment lasting
                // 45 minutes shows "9:45 AM".
                DateTime dt_end = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration);

                AuditLog_RecordAction.convertAndAdd2(ctorWrapper, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
                // An appointment audit entry is added only when the appointment has a positive
                // account id and schedule id and audit logging is enabled.
                if (scw.newAppt.acctid > 0 && scw.newAppt.schedid > 0 && AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction alra = new AuditLog_RecordAction(scw.newAppt.acctid, (List<int>)null, false,
                    (long)scw.newAppt.schedid, (DateTime?)null, "appts", 0, null, NORMETOAdmin.DataType.Appointment,
                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);

                    alra.description = "Displaying Appointment details in Grid";
                    AuditLog_RecordAction.add(alra);
                }
                
                dr["Appt. ID"] = scw.newAppt.schedid;
                dr["Date"] = scw.newAppt.date.Value.ToString(dateFormat);
                dr["Start Time"] = scw.newAppt.time.Value.ToString(timeFormat);
                dr["End Time"] = dt_end.ToString(timeFormat);
                dr["Location"] = scw.loc.locid;
                dr["Patient"] = patStr;
                // A missing employee is stored as 0, which the Employee branch of
                // myTable_ColumnChanged treats as no employee.
                dr["Employee"] = (scw.emp != null) ? scw.emp.empid : 0;
                dr["Emp. Schedule"] = scw.getEmpScheduleString();
                dr["Appt. Notes"] = (scw.newAppt.notes != null) ? scw.newAppt.notes : string.Empty;
                dr["Status"] = scw.getStatusString();
                dr["Type"] = scw.confType.GetEnumDescription();
                // "Yes" once newAppt differs from oldAppt under Schedule.Equals.
                dr["Modified"] = (!Schedule.Equals(scw.oldAppt, scw.newAppt)) ? "Yes" : "No";
                dr["Outside Save"] = scw.outsideSave.GetEnumDescription();
                // Hidden sort key taken from getTime().startTime; the displayed Date and Start
                // Time are strings and are not used for sorting.
                dr["DateTime"] = dtse.startTime.Value;
                dr["Emp. Name"] = (scw.emp != null) ? scw.emp.getProName() : String.Empty;
                dr["Loc. Name"] = scw.loc.name;
                dr["SchedConfWrapObj"] = scw;

                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Rewrites only the four columns derived from wrapper state (employee schedule, status,
        /// modified, outside save) on the existing rows. Date, time, location, employee, patient
        /// and notes stay as they are, and rows whose wrapper cell holds no SchedConfWrap are
        /// skipped.
        /// </summary>
        public static void softReloadDataTable(DataTable dt)
        {
            if (dt == null)
                return;
            if (dt.Rows.Count < 1)
                return;
            
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["SchedConfWrapObj"] == null)
                    continue;
                if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
                    continue;
                SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];
                dr["Emp. Schedule"] = scw.getEmpScheduleString();
                dr["Status"] = scw.getStatusString();
                dr["Modified"] = (!Schedule.Equals(scw.oldAppt, scw.newAppt)) ? "Yes" : "No";
                dr["Outside Save"] = scw.outsideSave.GetEnumDescription();
            }
        }

        /// <summary>
        /// Sorts myTable by the mapped column through EvvoNixTable.sort, which can hand back a
        /// different table through its out parameter and takes the last sort type and column name
        /// by ref. Colours are reapplied only when it reports success.
        /// </summary>
        public void sort(string dcName)
        {
            dcName = getSortColumnName(dcName);
            bool bleh = EvvoNixTable.sort(myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable, null);
            if (!bleh)
                return;
            reloadGridUi();
        }
        #endregion

        #region pointerStuff

        /// <summary>
        /// Each handler is added here. Methods that detach ColumnChanged must reattach it, or edits
        /// stop reaching the wrappers.
        /// </summary>
        private void setEventHandlers()
        {
            myTable.ColumnChanged += new System.Data.DataColumnChangeEventHandler(myTable_ColumnChanged);
            this.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this_CellBeginEdit);
            this.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            this.CellEndEdit += new DataGridViewCellEventHandler(this_CellEndEdit);
        }

        /// <summary>
        /// Copies an edited cell into the row's wrapper and updates dependent cells. It runs both
        /// for the DataTable's own ColumnChanged event and for the direct call from
        /// this_CellEndEdit, and it ignores rows without a usable wrapper.
        /// </summary>
        private void myTable_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            if (e.Column == null || e.Row == null)
                return;
            if (string.IsNullOrEmpty(e.Column.ColumnName) || !NORMETOArray.NotNullOrEmpty(e.Row.ItemArray))
                return;

            SchedConfWrap scw = getSchedConfWrap(e.Row);
            if (scw == null)
                return;
            DataColumn dataColumn = e.Column;
            DataRow dataRow = e.Row;

            bool isNull = false;
            if (dataRow[e.Column.ColumnName] == null)
                isNull = true;
            else if (dataRow[e.Column.ColumnName] is DBNull)
                isNull = true;

            // A cleared string cell holds DBNull; replacing it with an empty string keeps the
            // (string) casts below, such as the one for Appt. Notes, from failing.
            if (isNull)
            {
                if (e.Row.Table.Columns[e.Column.ColumnName].DataType.Equals(typeof(string)))
                    dataRow[e.Column.ColumnName] = String.Empty;
            }

            SchedConfCorrGridField.DataTableColumnChangedWrap dtccw = DataTableColumnChangedWrap.getFromObj(sender);
            if (this.CurrentCell != null)
            {
                // Records the current cell and this wrapper so a following loadEditLocation
                // returns to the edited appointment.
                this.lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
                this.lastSelScw = scw;
            }
            bool somethingChanged = false;
            // Detached while the handler writes End Time, DateTime, Loc. Name or Emp. Name back
            // into the row, so those writes do not re-enter it; it is reattached at the end.
            this.myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);

            #region end time

            if (e.Column.ColumnName.Equals("Date") || e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time"))
            {
                DateTime? _nDate = null;
                // Date strings parse with dateFormat, and the two time columns parse with
                // timeFormat.
                if (e.Column.ColumnName.Equals("Date"))
                {
                    _nDate = DateTimeHelpers.Parse((string)dataRow[e.Column.ColumnName], dateFormat).Value;
                }
                else if (e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time"))
                {
                    _nDate = DateTimeHelpers.Parse((string)dataRow[e.Column.ColumnName], timeFormat);
                }
                if (_nDate.HasValue)
                {
                    // A changed date applies whatever the sender, while start and end time changes
                    // apply only when the sender is a DataTableColumnChangedWrap that allows them.
                    if (e.Column.ColumnName.Equals("Date") && !scw.newAppt.date.Equals(_nDate))
                    {
                        scw.newAppt.date = _nDate;
                        somethingChanged = true;
                    }
                    else if (e.Column.ColumnName.Equals("Start Time") && !scw.newAppt.time.Equals(_nDate) && DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        // A new start keeps the duration and moves End Time with it: a 9:30 AM
                        // start with 45 minutes gives End Time "10:15 AM".
                        scw.newAppt.time = _nDate;
                        dataRow["End Time"] = _nDate.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);

                        somethingChanged = true;
                    }
                    else if (e.Column.ColumnName.Equals("End Time") && !scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).Equals(_nDate) && DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        // A new end keeps the start and changes the duration: a start of 9:00 AM
                        // and an end of 10:30 AM give 90 minutes.
                        TimeSpan dif = _nDate.Value - scw.newAppt.time.Value;
                        scw.newAppt.duration = (int)dif.TotalMinutes;
                        somethingChanged = true;
                    }
                }
                // Only when something changed is the hidden DateTime sort key refreshed from the
                // new start.
                if (somethingChanged)
                    dataRow["DateTime"] = scw.newAppt.getTime().startTime.Value;
            }
            
            #endregion

            #region location

            else if (e.Column.ColumnName.Equals("Location"))
            {
                // The combo writes the chosen locid. The first location in taskData.locList with
                // that id becomes scw.loc, or null when none matches, but Loc. Name is updated
                // only when there is a match.
                int newLocid_cell = (int)dataRow["Location"];
                if (!newLocid_cell.Equals(scw.newAppt.locid))
                {//location has changed
                    NORMETOLocation cniLocSearch = new NORMETOLocation(newLocid_cell);
                    NORMETOLocation matchingLoc = ValneVo.SearchList_GetFirstMatching(cniLocSearch, this.taskData.locList, NORMETOLocation.CompareLocid());

                    scw.newAppt.locid = newLocid_cell;
                    scw.loc = matchingLoc;
                    if (matchingLoc != null)
                        dataRow["Loc. Name"] = matchingLoc.name;
                    somethingChanged = true;
                }
            }

            #endregion

            #region employee

            else if (e.Column.ColumnName.Equals("Employee"))
            {
                // An empid of 0 or less skips the lookup, leaving scw.emp null and Emp. Name
                // empty; otherwise the first employee in taskData.empList with that empid is used.
                int empid_cell = (int)dataRow["Employee"];
                int empidfScw = scw.newAppt.empid;
                if (!empid_cell.Equals(empidfScw))
                {
                    somethingChanged = true;
                    Employee matching = null;
                    if (empid_cell > 0)
                    {
                        Employee cniEmpSearch = new Employee();
                        cniEmpSearch.empid = empid_cell;
                        matching = ValneVo.SearchList_GetFirstMatching(cniEmpSearch, this.taskData.empList, Employee.CompareEmpid());
                    }
                    scw.newAppt.empid = empid_cell;
                    scw.emp = matching;
                    dataRow["Emp. Name"] = (matching != null) ? matching.getProName() : string.Empty;
                }
            }
            
            #endregion

            #region notes

            else if (e.Column.ColumnName.Equals("Appt. Notes"))
            {
                // string.Equals accepts null on either side, so a wrapper with null notes and an
                // empty cell still counts as a change and stores the empty string.
                string notestr = (string)e.Row["Appt. Notes"];
                if (!string.Equals(notestr, scw.newAppt.notes))
                {
                    somethingChanged = true;
                    scw.newAppt.notes = notestr;
                }
            }
            
            #endregion

            if (somethingChanged)
            {
                // Only a direct parent of type schedPage_confCorr is asked to recheck conflicts;
                // anywhere else the wrapper is updated without a check.
                if (this.Parent != null)
                {
                    if (this.Parent is schedPage_confCorr)
                    {
                        schedPage_confCorr spcc = (schedPage_confCorr)this.Parent;
                        spcc.checkForConflicts(scw);
                    }
                }
            }
            this.myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged); 
        }

        /// <summary>
        /// Blocks editing on rows without a usable wrapper and on the read-only columns, which
        /// leaves Date, Start Time, End Time, Location, Employee and Appt. Notes editable.
        /// </summary>
        private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColumn teColumn = this.Columns[e.ColumnIndex];
            DataGridViewCell teDgvCell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
            SchedConfWrap scw = this.getSchedConfWrap(e.RowIndex);
            if (scw == null)
                e.Cancel = true;
            if (teColumn.Name.EndsWith("Appt. ID") 
                || teColumn.Name.Equals("Patient")
                || teColumn.Name.Equals("Emp. Schedule")
                || teColumn.Name.Equals("Status")
                || teColumn.Name.Equals("Type")
                || teColumn.Name.Equals("Modified")
                || teColumn.Name.Equals("Outside Save"))
                e.Cancel = true;
        }
        
        /// <summary>
        /// The base method is not called, so the grid's own sorting is replaced by
        /// EvvoNixTable.sort on the mapped column.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            string dataPropertyName = this.Columns[e.ColumnIndex].DataPropertyName;
            dataPropertyName = getSortColumnName(dataPropertyName);
            bool sortResult = EvvoNixTable.sort(myTable, dataPropertyName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable, null);
            if (!sortResult)
                return;
            myTable.ColumnChanged -= new System.Data.DataColumnChangeEventHandler(myTable_ColumnChanged);
            reloadGridUi();
            myTable.ColumnChanged += new System.Data.DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        /// <summary>
        /// Detaches itself before calling base.OnCellEndEdit, which raises CellEndEdit again;
        /// without the detach this handler would recurse without end. It is reattached at the end.
        /// </summary>
        private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CellEndEdit -= this_CellEndEdit;

            //do not remove
            base.OnCellEndEdit(e);

            DataGridViewRow dgvr = Rows[e.RowIndex];
            DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
            DataGridViewCell teDGVC = dgvr.Cells[e.ColumnIndex];
            SchedConfWrap scw = this.getSchedConfWrap(dr);
            string columnName = this.Columns[e.ColumnIndex].DataPropertyName;

            // Only the time columns are handled here, because the table's own ColumnChanged event
            // carries a sender that allows no time changes.
            if ((columnName.Equals("Start Time") || columnName.Equals("End Time")) && scw != null)
            {
                string editStr = EvvoNixRow.getStringValueForColumn(dr, columnName);
                DateTime? parsed_date_time = DateTimeHelpers.Parse(editStr, timeFormat);
                // Text that does not parse with timeFormat is replaced by the wrapper's current
                // value. For example, "abc" typed into End Time becomes the stored start plus
                // duration again.
                if (!parsed_date_time.HasValue)
                {
                    if (columnName.Equals("Start Time"))
                        dr[columnName] = scw.newAppt.time.Value.ToString(timeFormat);
                    else if (columnName.Equals("End Time"))
                        dr[columnName] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
                }

                // Direct call with a wrap that allows time changes; this is the only path by which
                // an edited start or end time reaches the wrapper.
                myTable_ColumnChanged(new SchedConfCorrGridField.DataTableColumnChangedWrap(true), new DataColumnChangeEventArgs(dr, myTable.Columns[columnName], null));
            }

            CellEndEdit += this_CellEndEdit;
        }

        /// <summary>
        /// Forwards to the two-argument overload with false instead of the single-argument base
        /// handling.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            this.OnCellMouseDown(e, false);
        }
        #endregion
    }
}
