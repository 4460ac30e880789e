/*
 * Shows a list of appointment wrappers (SchedConfWrap) taken from the task data in an editable
 * grid and writes the user's edits back into each wrapper's newAppt. setup builds the grid columns
 * and the matching columns of the backing table myTable once. hardReload then takes the task data,
 * rebuilds the location and employee lookup tables and all rows, while softReload only rewrites
 * the derived cells of the rows already there; both recolour the cells and restore the current
 * cell. Each row carries its wrapper in the hidden "SchedConfWrapObj" column, which is how edits,
 * colours and the saved selection find their object. The ColumnChanged handler is detached during
 * reloads and during its own writes, so that values written by code are not handled as user edits.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// A object of this type is intended to be added to a panel. It is used to list the (future) appointments that are obtained from 
    /// Insight or the Non-Insight System. The user will use this list to make changes, confirm appts, or choose not handle certain ones.
    /// </summary>
    public class Hl7ImportGridField : GridField
    {
        /// <summary>
        /// Stored by hardReload together with taskData.
        /// </summary>
        private SchedConfCorr_Task task;
        /// <summary>
        /// Source of locList, empList, currScwList and currTargetScw. It stays null until
        /// hardReload runs, so refresh, reloadGridUi and the edit handler depend on hardReload
        /// having been called first.
        /// </summary>
        private SchedConf_TaskData taskData;

        /// <summary>
        /// Lookup tables for the two combo-box columns. They are null when setup first assigns
        /// them, and refresh builds and assigns the real tables later.
        /// </summary>
        private DataTable locDT;
        private DataTable empDT;

        /// <summary>
        /// Visible columns. Each one is bound through its DataPropertyName to the DataColumn of the
        /// same name in myTable.
        /// </summary>
        private DataGridViewTextBoxColumn schedidTBCol;
        private CalendarColumn dateTBCol;
        private DataGridViewTextBoxColumn startTimeTBCol;
        private DataGridViewTextBoxColumn endTimeTBCol;
        private DataGridViewComboBoxColumn locCmbBxCol;
        private DataGridViewTextBoxColumn patTBCol;
        private DataGridViewComboBoxColumn empCmbBxCol;
        private DataGridViewTextBoxColumn empSchedTBCol;
        private DataGridViewTextBoxColumn apptNotesTBCol;
        private DataGridViewTextBoxColumn typeTBCol;
        private DataGridViewTextBoxColumn statusTBCol;
        private DataGridViewTextBoxColumn modifiedTBCol;
        private DataGridViewTextBoxColumn outsideSaveTBCol;

        /// <summary>
        /// Backing columns. DateTime, Emp. Name, Loc. Name and SchedConfWrapObj have no grid
        /// column: the first three exist as sort keys and the last links a row to its wrapper.
        /// </summary>
        private DataColumn schedidDC;
        private DataColumn dateDC;
        private DataColumn startTimeDC;
        private DataColumn endTimeDC;
        private DataColumn locDC;
        private DataColumn patDC;
        private DataColumn empDC;
        private DataColumn empSchedDC;
        private DataColumn apptNotesDC;
        private DataColumn statusDC;
        private DataColumn typeDC;
        private DataColumn modifiedDC;
        private DataColumn outsideSaveDC;
        private DataColumn dateTimeDC;
        private DataColumn empNameDC;
        private DataColumn locNameDC;
        private DataColumn schedConfWrapNvDc;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Used both to write and to parse the time cells, so text written by the reload parses
        /// back to the same value. For example, a start of 14:05 is shown as "2:05 PM".
        /// </summary>
        private static string timeFormat = "h:mm tt";
        /// <summary>
        /// Used both to write and to parse the Date cell and the calendar column, so the two agree
        /// on the text form.
        /// </summary>
        private static string dateFormat = "yyyy/MM/dd";

        public Hl7ImportGridField() : base(true)
        {
            donotsave = true;
        }

        /// <summary>
        /// Runs once before any reload. refresh writes to the combo columns created here, and the
        /// handlers attached at the end expect myTable to already have these columns.
        /// </summary>
        public sealed override void setup()
        {
            // A cell goes into edit mode as soon as it becomes current, which is why
            // loadEditLocation calls BeginEdit after it restores the cell.
            EditMode = DataGridViewEditMode.EditOnEnter;

            // Rows come only from the task data through hardReloadDataTable.
            AllowUserToAddRows = false;

            // ****************************************
            //   CREATE COLUMNS
            // ****************************************
            // Set up visual elements.
            schedidTBCol = new DataGridViewTextBoxColumn();
            // Built with the same dateFormat, so the text the picker writes matches what the edit
            // handler parses.
            dateTBCol = new CalendarColumn(dateFormat, false, false);
            startTimeTBCol = new DataGridViewTextBoxColumn();
            endTimeTBCol = new DataGridViewTextBoxColumn();
            locCmbBxCol = new DataGridViewComboBoxColumn();
            patTBCol = new DataGridViewTextBoxColumn();
            empCmbBxCol = new DataGridViewComboBoxColumn();
            empSchedTBCol = new DataGridViewTextBoxColumn();
            apptNotesTBCol = new DataGridViewTextBoxColumn();
            typeTBCol = new DataGridViewTextBoxColumn();
            statusTBCol = new DataGridViewTextBoxColumn();
            modifiedTBCol = new DataGridViewTextBoxColumn();
            outsideSaveTBCol = new DataGridViewTextBoxColumn();

            // Set the heading texts.
            schedidTBCol.HeaderText = "Appt. ID";
            dateTBCol.HeaderText = "Date";
            startTimeTBCol.HeaderText = "Start Time";
            endTimeTBCol.HeaderText = "End Time";
            locCmbBxCol.HeaderText = "Location";
            patTBCol.HeaderText = "Patient";
            empCmbBxCol.HeaderText = "Employee";
            empSchedTBCol.HeaderText = "Emp. Schedule";
            apptNotesTBCol.HeaderText = "Appt. Notes";
            typeTBCol.HeaderText = "Type";
            statusTBCol.HeaderText = "Status";
            modifiedTBCol.HeaderText = "Modified";
            outsideSaveTBCol.HeaderText = "Outside Save";

            // Set the column names
            schedidTBCol.Name = "Appt. ID";
            dateTBCol.Name = "Date";
            startTimeTBCol.Name = "Start Time";
            endTimeTBCol.Name = "End Time";
            locCmbBxCol.Name = "Location";
            patTBCol.Name = "Patient";
            empCmbBxCol.Name = "Employee";
            empSchedTBCol.Name = "Emp. Schedule";
            apptNotesTBCol.Name = "Appt. Notes";
            typeTBCol.Name = "Type";
            statusTBCol.Name = "Status";
            modifiedTBCol.Name = "Modified";
            outsideSaveTBCol.Name = "Outside Save";

            // Set the column's DataPropertyName
            schedidTBCol.DataPropertyName = "Appt. ID";
            dateTBCol.DataPropertyName = "Date";
            startTimeTBCol.DataPropertyName = "Start Time";
            endTimeTBCol.DataPropertyName = "End Time";
            locCmbBxCol.DataPropertyName = "Location";
            patTBCol.DataPropertyName = "Patient";
            empCmbBxCol.DataPropertyName = "Employee";
            empSchedTBCol.DataPropertyName = "Emp. Schedule";
            apptNotesTBCol.DataPropertyName = "Appt. Notes";
            typeTBCol.DataPropertyName = "Type";
            statusTBCol.DataPropertyName = "Status";
            modifiedTBCol.DataPropertyName = "Modified";
            outsideSaveTBCol.DataPropertyName = "Outside Save";

            // Set the column widths.
            schedidTBCol.Width = 50;
            dateTBCol.Width = 80;
            startTimeTBCol.Width = 70;
            endTimeTBCol.Width = 70;
            locCmbBxCol.Width = 100;
            patTBCol.Width = 100;
            empCmbBxCol.Width = 100;
            empSchedTBCol.Width = 100;
            apptNotesTBCol.Width = 100;
            typeTBCol.Width = 78;
            statusTBCol.Width = 100;
            modifiedTBCol.Width = 65;
            outsideSaveTBCol.Width = 100;

            // Set the dataGridView's Columns to hold these columns.
            Columns.Add(schedidTBCol);
            Columns.Add(dateTBCol);
            Columns.Add(startTimeTBCol);
            Columns.Add(endTimeTBCol);
            Columns.Add(patTBCol);
            Columns.Add(locCmbBxCol);
            Columns.Add(empCmbBxCol);
            Columns.Add(empSchedTBCol);
            Columns.Add(apptNotesTBCol);
            Columns.Add(typeTBCol);
            Columns.Add(statusTBCol);
            Columns.Add(modifiedTBCol);
            Columns.Add(outsideSaveTBCol);


            // Both tables are still null on the first setup. refresh replaces the data sources
            // once task data exists.
            locCmbBxCol.DataSource = locDT;
            empCmbBxCol.DataSource = empDT;

            locCmbBxCol.DisplayMember = "LocName";
            empCmbBxCol.DisplayMember = "EmpName";

            // The combo cells store ids that match the int columns Location and Employee and show
            // the names in the lookup tables.
            locCmbBxCol.ValueMember = "Locid";
            empCmbBxCol.ValueMember = "Empid";


            // ****************************************
            //   CREATE DATATABLE
            // ****************************************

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
            // Holds a reference to the wrapper object itself. Every edit reads and writes through
            // this reference.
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

            // Handlers are attached here, once. Reloads only detach and reattach the ColumnChanged
            // handler.
            setEventHandlers();
        }

        /// <summary>
        /// Returns null for a null row, a value that is not a SchedConfWrap (DBNull included, since
        /// the is check fails), or a wrapper without newAppt. Callers treat null as a row that
        /// cannot be edited or handled.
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
        /// Sets only cell styles, never data. It goes through the grid rows and their
        /// DataBoundItem, so the colours follow each row's own wrapper whatever the current sort
        /// order is.
        /// </summary>
        public void reloadGridUi()
        {
            // Returns with nothing to colour when either the grid or the table has no rows.
            if (myTable == null || Rows.Count < 1)
                return;

            if (myTable.Rows.Count < 1)
                return;


            for (int i = 0; i < Rows.Count; i++)
            {
                DataGridViewRow row = Rows[i];
                // Assumes each grid row is bound through a DataRowView of myTable.
                DataRow dr = ((DataRowView)row.DataBoundItem).Row;
                
                // Rows without a wrapper keep their styles. DBNull values fall through both
                // branches as well.
                if (dr["SchedConfWrapObj"] == null)
                {
                }
                else if (dr["SchedConfWrapObj"] is SchedConfWrap)
                {
                    SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];


                    // ui color:
                    DataGridViewCell typeCell = row.Cells["Type"];
                    // The Type cell is black or purple for Existing wrappers and dark gray for any
                    // other type.
                    if (scw.confType.Equals(SchedConfWrap.ConfApptType.Existing))
                    {
                        // Among Existing rows, only the wrapper that is taskData.currTargetScw,
                        // compared by reference, is shown in purple.
                        if (scw == taskData.currTargetScw)
                            typeCell.Style.BackColor = Color.Purple;
                        else
                            typeCell.Style.BackColor = Color.Black;
                        typeCell.Style.ForeColor = Color.White;
                    }
                    else
                    {
                        typeCell.Style.BackColor = Color.DarkGray;
                        typeCell.Style.ForeColor = Color.White;
                    }



                    // ui color:
                    DataGridViewCell statusCell = row.Cells["Status"];
                    // No status, NoConflict or ConflictResolved takes precedence, so a list holding both
                    // ConflictResolved and ScheduleConflict shows green. A list with none of the listed values
                    // leaves the cell's previous colours in place.
                    if (scw.statusList == null || scw.statusList.Count.Equals(0)
                        || scw.statusList.Contains(SchedConfWrap.ConfStatus.NoConflict)
                        || scw.statusList.Contains(SchedConfWrap.ConfStatus.ConflictResolved))
                    {
                        statusCell.Style.BackColor = Color.DarkGreen;
                        statusCell.Style.ForeColor = Color.White;
                    }
                    else if (scw.statusList.Contains(SchedConfWrap.ConfStatus.ScheduleConflict)
                        || scw.statusList.Contains(SchedConfWrap.ConfStatus.ApptConflict))
                    {
                        statusCell.Style.BackColor = Color.DarkRed;
                        statusCell.Style.ForeColor = Color.White;
                    }

                    // ui color:
                    DataGridViewCell modifiedCell = row.Cells["Modified"];
                    // Green when Schedule.Equals finds the old and new appointments equal. This
                    // matches the "No" text the reload writes into the Modified cell.
                    if (Schedule.Equals(scw.oldAppt, scw.newAppt))
                    {
                        modifiedCell.Style.BackColor = Color.DarkGreen;
                        modifiedCell.Style.ForeColor = Color.White;
                    }
                    else
                    {
                        modifiedCell.Style.BackColor = Color.DarkRed;
                        modifiedCell.Style.ForeColor = Color.White;
                    }


                    // ui color:
                    DataGridViewCell outsideSaveCell = row.Cells["Outside Save"];
                    // Any outsideSave value other than None turns the cell red.
                    if (!scw.outsideSave.Equals(NORMETOObject.OutsideSave.None))
                    {
                        outsideSaveCell.Style.BackColor = Color.DarkRed;
                        outsideSaveCell.Style.ForeColor = Color.White;
                    }
                    else
                    {
                        outsideSaveCell.Style.BackColor = Color.DarkGreen;
                        outsideSaveCell.Style.ForeColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to repopulate the locDT and empDT data tables, 
        /// and apply these changes to the comboboxes that need to be updated.
        /// WARNING: This could cause conflicting indexes so 
        /// COMBO BOXES WILL NEED TO BE REPOPULATED AFTER THIS
        /// </summary>
        public void refresh()
        {
            // Rebuilds the location lookup table from taskData.locList and rebinds the combo
            // column.
            locDT = NORMETOLocation.getDT(taskData.locList);
            locCmbBxCol.DataSource = locDT;



            // Employees are sorted by last name before the table is built, so the dropdown lists
            // them in that order.
            List<Employee> empNameList = ValneVo.getNewList<Employee>(taskData.empList);
            ValneVo.Sort<Employee>(ref empNameList, Employee.CompareLastName());
            empDT = Employee.getDT(empNameList, false);
            empCmbBxCol.DataSource = empDT;
        }

        /// <summary>
        /// This is a none static wrapper form the static hardReloadDataTable, for ease of use.
        /// This method will fully reload the table that backs the grid. 
        /// Fully creates a new table object - destroy old objects (including editing defaults).
        /// It is called hard since it will re-create BOTH the data table that 
        /// backs the grid and the binding between the grid and the data table.
        /// </summary>
        public void hardReload(SchedConfCorr_Task task, SchedConf_TaskData taskData)
        {
            // The order matters. First store the task data and save the selection. Then rebuild
            // the lookup tables, detach the edit handler while rows are rewritten, and reset the
            // binding so the grid rereads the table. Colour after that, and only then restore the
            // selection and reattach the handler.
            this.task = task;
            this.taskData = taskData;

            // Captured before the rows are cleared, while the current cell still points at a live
            // row. It is restored by wrapper identity, so the selection comes back only if the new
            // currScwList holds the same wrapper object.
            saveEditLocation();

            refresh();

            myTable.Rows.Clear();

            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);

            hardReloadDataTable(taskData, myTable);
            // Tells the bound grid to reread the list. The false argument means the column layout
            // has not changed.
            bs.ResetBindings(false);

            // Colours are applied to grid rows, which reflect the rebuilt table only after the
            // binding reset above.
            reloadGridUi();

            loadEditLocation();
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        /// <summary>
        /// This method is called to soft reload the target schedConf table.
        /// 'Soft reload' means that all the current rows in the table are 
        /// kept and are just updated to reflect the new settings.
        /// Currently it only resets the 'Emp. Schedule' and 'Status' cells, 
        /// which are the primary settings that are updated after a conflict check.
        /// </summary>
        public void softReload()
        {
            // We eventually call reloadGridUi, which will cause a grid position reset.
            // So, save off the cell selection at the start of this method
            // (Note: it appears as though Need to do this because the column update sequence seems to move to the next cell after a save.. not sure when in proc).)
            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);

            // Unlike hardReload, neither taskData nor the lookup tables change here. Rows and
            // wrappers stay as they are, so loadEditLocation finds the same wrapper again.
            saveEditLocation();

            // Rewrites the Emp. Schedule, Status, Modified and Outside Save cells from each
            // wrapper.
            softReloadDataTable(myTable);
            bs.ResetBindings(false);

            reloadGridUi();

            loadEditLocation();
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        /// <summary>
        /// Clears both saved values first, so with no current cell there is nothing to restore
        /// later. The row index is stored but only the column index X is used on restore. The row
        /// is found again by its wrapper, so a reorder between save and load does not matter.
        /// </summary>
        public void saveEditLocation()
        {
            lastSelCellLoc = null;
            lastSelScw = null;

            if (CurrentCell != null)
            {
                DataGridViewRow row = CurrentCell.OwningRow;
                DataRow dr = ((DataRowView)row.DataBoundItem).Row;

                lastSelScw = getSchedConfWrap(dr);
                lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
            }
        }

        public void loadEditLocation()
        {
            // Returns unless a cell position and a wrapper were both saved and both the table and
            // the grid have rows.
            if (!lastSelCellLoc.HasValue || lastSelScw == null || myTable.Rows.Count < 1 || Rows.Count < 1)
                return;

            DataGridViewRow rowToSel = null;
            // Scans every row. If several rows hold the same wrapper, the last one found is
            // selected.
            foreach (DataGridViewRow row in Rows)
            {
                DataRow dr = ((DataRowView)row.DataBoundItem).Row;
                SchedConfWrap scw = getSchedConfWrap(dr);

                if (lastSelScw == scw)
                {
                    rowToSel = row;
                }
            }

            if (rowToSel != null)
            {
                CurrentCell = rowToSel.Cells[lastSelCellLoc.Value.X];
                // Enters edit mode again without selecting all the text, in keeping with the
                // EditOnEnter mode set in setup.
                BeginEdit(false);
            }
        }

        #region Called by grid methods



        /// <summary>
        /// Maps a grid column to the column used for sorting. For example, "Start Time" sorts by
        /// DateTime, so times sort in time order instead of as text where "10:00 AM" would come
        /// before "9:00 AM". The combo columns sort by their names, not their ids.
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

        /// <summary>
        /// Returns a datagridview datasouce datarow from the full data table
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private DataRow getDataRow(int rowIndex)
        {
            // Returns null for a negative or out-of-range index, or when there is no table.
            // Otherwise it indexes myTable.Rows directly by the given number.
            if (rowIndex < 0 || myTable == null)
                return null;

            if (myTable.Rows.Count < 1 || !(rowIndex < myTable.Rows.Count))
                return null;

            return myTable.Rows[rowIndex];
        }

        /// <summary>
        /// Used by this_CellBeginEdit with the grid row index.
        /// </summary>
        private SchedConfWrap getSchedConfWrap(int rowIndex)
        {
            DataRow dr = getDataRow(rowIndex);


            return getSchedConfWrap(dr);
        }

        #endregion

        #region Methods to reload the backing data table

        /// <summary>
        /// Completely re-creates the backing data table that corresponds to the given schedConfProWrap object (fully clears the input dataTable first).
        /// This completely destroys the old objects that may have been being backed by the table, including the editing defaults.
        /// It is called hard since it will (among other things) re-create the databindings between the grid and the data table.
        /// </summary>
        public static void hardReloadDataTable(SchedConf_TaskData schedConfProcWrap, DataTable dt)
        {
            // A null table is left alone. Any other table is always cleared first, so a null or
            // empty wrapper list leaves it empty.
            if (dt == null)
                return;

            dt.Rows.Clear();

            if (schedConfProcWrap == null)
                return;
            if (!ValneVo.NotNullOrEmpty(schedConfProcWrap.currScwList))
                return;

            List<SchedConfWrap> scwList = ValneVo.getNewList(schedConfProcWrap.currScwList);
            // Rows are added in order of appointment date, time and duration, so the first display
            // is chronological.
            ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptDateTimeDuration());

            // The audit-log switch is read once for the whole loop.
            bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
            foreach (SchedConfWrap scw in scwList)
            {
                // Used for auditLogging.
                AuditLog_RecordAction.AddWrapper aw;

                // Wrappers without newAppt or location, with an appointment id or locid below 1,
                // or with no date or time get no row, so they can never be shown or edited.
                if (scw.newAppt == null || scw.loc == null)
                {
                    continue;
                }

                if (scw.newAppt.schedid < 1 || scw.loc.locid < 1 || scw.newAppt.date == null || scw.newAppt.time == null)
                    continue;


                // Audit Log data:
                aw = null;
                // "None" means there is no patient and "Name Unknown" means getName returned an
                // empty name. getName also gives the wrapper aw that the audit entry below uses.
                string name = "None";
                if (scw.pat != null)
                {
                    name = scw.pat.getName(out aw);

                    if (string.IsNullOrEmpty(name))
                        name = "Name Unknown";
                }


                StringBuilder statusBuilder = new StringBuilder();
                if (ValneVo.NotNullOrEmpty(scw.statusList))
                {
                    for (int i = 0; i < scw.statusList.Count; i++)
                    {
                        if (i != 0)
                            statusBuilder.Append(", ");

                        SchedConfWrap.ConfStatus status = scw.statusList[i];
                        statusBuilder.Append(MeldeVo.GetEnumDescription(status));
                    }
                }


                DataRow dr = dt.NewRow();
                // startEndTime fills the DateTime sort key. The displayed end is the start time
                // plus the duration: 9:30 AM with 45 minutes gives "10:15 AM".
                DateTimeStartEnd startEndTime = scw.newAppt.getTime();
                DateTime endTime = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration);


                // With the audit log on, two entries are written: one from the patient wrapper and
                // one for the appointment, the second only when the account and appointment ids
                // are positive.
                if (auditLogIsEnabled)
                    AuditLog_RecordAction.convertAndAdd2(aw, NORMETOAdmin.DataActionType.None, "Displaying", "in Grid");
                if (auditLogIsEnabled && scw.newAppt.acctid > 0 && scw.newAppt.schedid > 0)
                    AuditLog_RecordAction.add(new AuditLog_RecordAction(scw.newAppt.acctid, null, false, scw.newAppt.schedid, default(DateTime?), "appts", 0, null, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.None, false, null, null, null) { description = "Displaying Appointment details in Grid" });


                dr["Appt. ID"] = scw.newAppt.schedid;
                dr["Date"] = scw.newAppt.date.Value.ToString(dateFormat);
                dr["Start Time"] = scw.newAppt.time.Value.ToString(timeFormat);
                dr["End Time"] = endTime.ToString(timeFormat);
                dr["Location"] = scw.loc.locid;
                dr["Patient"] = name;
                // With no employee the Employee cell holds 0 and Emp. Name is empty.
                dr["Employee"] = (scw.emp != null ? scw.emp.empid : 0);
                dr["Emp. Schedule"] = scw.getEmpScheduleString();
                dr["Appt. Notes"] = (scw.newAppt.notes != null ? scw.newAppt.notes : string.Empty);
                dr["Status"] = scw.getStatusString();
                dr["Type"] = MeldeVo.GetEnumDescription(scw.confType);
                // "Yes" when Schedule.Equals finds the old and new appointments different.
                dr["Modified"] = (!Schedule.Equals(scw.oldAppt, scw.newAppt) ? "Yes" : "No");
                dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
                dr["DateTime"] = startEndTime.startTime.Value;
                dr["Emp. Name"] = (scw.emp != null ? scw.emp.getProName() : string.Empty);
                dr["Loc. Name"] = scw.loc.name;
                // Links the row to the live wrapper. Later edits and soft reloads read and change
                // this same object.
                dr["SchedConfWrapObj"] = scw;

                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Updates the current values in the table with the ones taken from the underlying schedConfWrap objects.
        /// This does not re-create the table - it just modifies the values in it.
        /// It is called soft-reload since it does not destroy anything (including row objects and editing defaults), and doesn't add/remove/modify the table per say.
        /// </summary>
        public static void softReloadDataTable(DataTable dt)
        {
            // Only writes into rows that already exist. Each write raises ColumnChanged while the
            // handler is attached, which is why softReload detaches it before calling this.
            if (dt == null)
                return;

            if (dt.Rows.Count < 1)
                return;

            foreach (DataRow dr in dt.Rows)
            {
                if (dr["SchedConfWrapObj"] == null)
                {
                }
                else if (dr["SchedConfWrapObj"] is SchedConfWrap)
                {
                    SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];

                    dr["Emp. Schedule"] = scw.getEmpScheduleString();
                    dr["Status"] = scw.getStatusString();
                    dr["Modified"] = (!Schedule.Equals(scw.oldAppt, scw.newAppt) ? "Yes" : "No");
                    dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
                }
            }
        }

        #endregion

        #region Sort

        /// <summary>
        /// Uses the same column mapping as a header click. EvvoNixTable.sort returns the sorted
        /// table through the out parameter, which is assigned to myTable.
        /// </summary>
        public void sort(string dcName)
        {
            dcName = getSortColumnName(dcName);


            // When the sort reports false, the colours are left as they are.
            if (!EvvoNixTable.sort(myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable))
                return;

            reloadGridUi();
        }

        #endregion

        #region Setup Event Handlers


        /// <summary>
        /// ColumnChanged turns table edits into wrapper changes, CellBeginEdit blocks read-only
        /// cells, and CellEndEdit re-applies time edits with time changes allowed.
        /// </summary>
        private void setEventHandlers()
        {
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);

            CellBeginEdit += new DataGridViewCellCancelEventHandler(this_CellBeginEdit);

            CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrentCellDirtyStateChanged);
            CellEndEdit += new DataGridViewCellEventHandler(this_CellEndEdit);
        }

        /// <summary>
        /// Shared by saveEditLocation, loadEditLocation and the ColumnChanged handler, which all
        /// update or read them.
        /// </summary>
        private SchedConfWrap lastSelScw = null;
        private Point? lastSelCellLoc = null;

        // Called by Grid Event Handler:
        private void myTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // All edit handling runs through here. The sender is either the DataTable, for an
            // ordinary change event, or a DataTableColumnChangedWrap when this_CellEndEdit calls
            // directly. Only the second allows Start Time and End Time changes, so a typed time
            // takes effect only when the edit ends.
            if (e.Column == null || e.Row == null)
                return;

            // A row with an empty ItemArray, or a column without a name, is ignored.
            if (string.IsNullOrEmpty(e.Column.ColumnName) || !NORMETOArray.NotNullOrEmpty(e.Row.ItemArray))
                return;

            SchedConfWrap scw = getSchedConfWrap(e.Row);

            if (scw == null)
                return;


            // Semi kludgy. Sets Null values to String.Empty in dr for certain columns to avoid null exceptions.
            DataColumn dc = e.Column;
            DataRow dr = e.Row;
            bool setToStringEmpty = false;
            // A null or DBNull value in a string column is replaced with an empty string, so that
            // the (string) casts below work. For example, clearing Appt. Notes stores "" instead
            // of DBNull. Int columns are left unchanged.
            if (dr[e.Column.ColumnName] == null)
                setToStringEmpty = true;
            else if (dr[e.Column.ColumnName] is DBNull)
                setToStringEmpty = true;

            if (setToStringEmpty)
            {
                if (myTable.Columns[e.Column.ColumnName].DataType.Equals(typeof(string)))
                    dr[e.Column.ColumnName] = string.Empty;
            }

            // This is null for an ordinary event, because the sender is then the DataTable.
            DataTableColumnChangedWrap dtccw = DataTableColumnChangedWrap.getFromObj(sender);



            // Updated in this method since we need to eventually pass this object to other methods (that may cause real-time changes to the column)
            if (CurrentCell != null)
            {
                lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
                lastSelScw = scw;
            }


            bool changeHappened = false;
            // Detached so that the writes below to End Time, DateTime, Loc. Name and Emp. Name do
            // not run this handler again.
            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);

            if (e.Column.ColumnName.Equals("Date") || e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time"))
            {
                DateTime? newDate = null;

                // The Date cell parses with dateFormat and the time cells with timeFormat.
                if (e.Column.ColumnName.Equals("Date"))
                    newDate = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], dateFormat).Value;
                else if (e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time"))
                    newDate = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], timeFormat);

                if (newDate != null)
                {
                    // Each branch writes to the wrapper only when the parsed value differs from
                    // what it already holds, so rewriting an unchanged value causes no conflict
                    // check.
                    if (e.Column.ColumnName.Equals("Date") && (!scw.newAppt.date.Equals(newDate)))
                    {
                        scw.newAppt.date = newDate;
                        changeHappened = true;
                    }
                    else if (e.Column.ColumnName.Equals("Start Time") && (!scw.newAppt.time.Equals(newDate)) && DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        // A new start keeps the duration and moves the end. For example, a
                        // 30-minute slot moved from 9:00 AM to 10:00 AM gets End Time "10:30 AM".
                        scw.newAppt.time = newDate;

                        dr["End Time"] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
                        changeHappened = true;
                    }
                    else if (e.Column.ColumnName.Equals("End Time") && (!scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).Equals(newDate)) && DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
                    {
                        // A new end changes the duration and keeps the start. When the start and
                        // end carry the same date, a start of 9:00 AM and an end of 9:45 AM give
                        // 45 minutes.
                        int newDurMinutes = (int)(newDate - scw.newAppt.time).Value.TotalMinutes;
                        scw.newAppt.duration = newDurMinutes;

                        changeHappened = true;
                    }
                }


                // Updates the DateTime column from the confWrap.
                if (changeHappened)
                    dr["DateTime"] = scw.newAppt.getTime().startTime.Value;
            }
            else if (e.Column.ColumnName.Equals("Location"))
            {
                // The combo cell holds a locid. The id is stored on newAppt even when
                // taskData.locList has no matching location; in that case scw.loc becomes null and
                // Loc. Name keeps its old text.
                int propLocid = (int)dr["Location"];

                if (!propLocid.Equals(scw.newAppt.locid))
                {
                    NORMETOLocation propLoc = new NORMETOLocation(propLocid);
                    NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching(propLoc, taskData.locList, NORMETOLocation.CompareLocid());

                    scw.newAppt.locid = propLocid;
                    scw.loc = loc;

                    if (loc != null)
                        dr["Loc. Name"] = loc.name;

                    changeHappened = true;
                }
            }
            else if (e.Column.ColumnName.Equals("Employee"))
            {
                // An id of 0 or below skips the lookup, so the employee is cleared and Emp. Name
                // becomes empty.
                int propEmpid = (int)dr["Employee"];




                int currEmpid = scw.newAppt.empid;

                if (!propEmpid.Equals(currEmpid))
                {
                    changeHappened = true;

                    // Find the employee object (this may not find an employee object, need to check for that)
                    Employee emp = null;
                    if (propEmpid > 0)
                    {
                        Employee empKey = new Employee();
                        empKey.empid = propEmpid;
                        emp = ValneVo.SearchList_GetFirstMatching(empKey, taskData.empList, Employee.CompareEmpid());
                    }

                    scw.newAppt.empid = propEmpid;
                    scw.emp = emp;

                    if (emp != null)
                        dr["Emp. Name"] = emp.getProName();
                    else
                        dr["Emp. Name"] = string.Empty;
                }
            }
            else if (e.Column.ColumnName.Equals("Appt. Notes"))
            {
                // string.Equals also treats two nulls as equal.
                string propVal = (string)e.Row["Appt. Notes"];

                if (!string.Equals(propVal, scw.newAppt.notes))
                {
                    changeHappened = true;

                    scw.newAppt.notes = propVal;
                }
            }


            // The parent page is asked to check for conflicts only when a value actually changed
            // and the parent is a schedPage_confCorr.
            if (changeHappened)
            {
                if (Parent != null)
                {
                    if (Parent is schedPage_confCorr)
                    {
                        schedPage_confCorr schedPage = (schedPage_confCorr)Parent;
                        schedPage.checkForConflicts(scw);
                    }
                }
            }

            // Reattached once all writes from this edit are done.
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        /// <summary>
        /// Cancels the edit on rows whose wrapper getSchedConfWrap(e.RowIndex) cannot find, and on
        /// display-only columns. Only Date, Start Time, End Time, Location, Employee and Appt.
        /// Notes can be edited.
        /// </summary>
        private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColumn dgvc = Columns[e.ColumnIndex];
            DataGridViewCell dgvCell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            SchedConfWrap scw = getSchedConfWrap(e.RowIndex);

            if (scw == null)
                e.Cancel = true;

            if (dgvc.Name.EndsWith("Appt. ID") || dgvc.Name.Equals("Patient") || dgvc.Name.Equals("Emp. Schedule") || dgvc.Name.Equals("Status") || dgvc.Name.Equals("Type") || dgvc.Name.Equals("Modified") || dgvc.Name.Equals("Outside Save"))
                e.Cancel = true;
        }

        /// <summary>
        /// Replaces the base header-click handling, because base.OnColumnHeaderMouseClick is not
        /// called. Mapped columns are sorted through EvvoNixTable, and the grid is then recoloured.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            string colName = Columns[e.ColumnIndex].DataPropertyName;
            colName = getSortColumnName(colName);


            if (!EvvoNixTable.sort(myTable, colName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable))
                return;

            // Not sure why we need to stop event handlers from being triggered here.. but some of the datarows were getting screwed up after a sort.
            myTable.ColumnChanged -= new DataColumnChangeEventHandler(myTable_ColumnChanged);
            reloadGridUi();
            myTable.ColumnChanged += new DataColumnChangeEventHandler(myTable_ColumnChanged);
        }

        private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Don't want to trigger ColumnChanged Event while we are setting the row to what it already is.
            CellEndEdit -= new DataGridViewCellEventHandler(this_CellEndEdit);
            // Raises CellEndEdit for any other subscribers. This handler was removed first, so it
            // does not run itself a second time.
            OnCellEndEdit(e);

            DataGridViewRow row = Rows[e.RowIndex];
            DataRow dr = ((DataRowView)row.DataBoundItem).Row;
            DataGridViewCell cell = row.Cells[e.ColumnIndex];

            SchedConfWrap scw = getSchedConfWrap(dr);
            string propName = Columns[e.ColumnIndex].DataPropertyName;

            if ((propName.Equals("Start Time") || propName.Equals("End Time")) && scw != null)
            {
                // Holds the text of whichever time column was edited, start or end.
                string startTimeText = EvvoNixRow.getStringValueForColumn(dr, propName);

                // If we get a parsing error, just reset the cell to the scw data (this will cause ColumnChangedEvent not to fire since the vals should be the same)
                if (!DateTimeHelpers.Parse(startTimeText, timeFormat).HasValue)
                {
                    // Text that does not parse is put back to the wrapper's value. That write
                    // raises ColumnChanged with the DataTable as sender, which does not allow time
                    // changes, so the wrapper stays as it was. For example, typing "abc" in Start
                    // Time brings back the old start.
                    if (propName.Equals("Start Time"))
                        dr[propName] = scw.newAppt.time.Value.ToString(timeFormat);
                    else if (propName.Equals("End Time"))
                        dr[propName] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
                }


                // Applies the time change directly, with time changes allowed, so the new time gets parsed correctly
                myTable_ColumnChanged(new DataTableColumnChangedWrap(true), new DataColumnChangeEventArgs(dr, myTable.Columns[propName], null));
            }

            CellEndEdit += new DataGridViewCellEventHandler(this_CellEndEdit);
        }

        /// <summary>
        /// Calls the base class's two-argument overload with false, not the one-argument overload.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e, false);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Passed as the sender of ColumnChanged so the handler can tell a direct call from
        /// this_CellEndEdit apart from an ordinary table event.
        /// </summary>
        private class DataTableColumnChangedWrap
        {
            public bool allowTimeChange;

            public DataTableColumnChangedWrap(bool allTimeChange)
            {
                allowTimeChange = allTimeChange;
            }

            /// <summary>
            /// Returns null for any other sender, such as the DataTable itself.
            /// </summary>
            public static DataTableColumnChangedWrap getFromObj(object obj)
            {
                if (obj == null)
                    return null;

                if (!(obj is DataTableColumnChangedWrap))
                    return null;

                return (DataTableColumnChangedWrap)obj;
            }

            /// <summary>
            /// A null wrapper means time changes are not allowed.
            /// </summary>
            public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw)
            {
                if (dtccw == null)
                    return false;

                return dtccw.allowTimeChange;
            }
        }
    }
}
