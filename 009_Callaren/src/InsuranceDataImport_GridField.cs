/*
 * A grid that shows SchedConf_TaskData appointment wrappers (SchedConfWrap) as editable rows and
 * writes each edit back into the wrapper's newAppt. setup builds the visible columns and a
 * matching DataTable, myTable, which also has hidden columns: sort keys, plus the wrapper object
 * itself for each row. hardReload rebuilds every row from the task data, softReload rewrites only
 * the text that depends on wrapper state, and reloadGridUi recolors the Type, Status, Modified and
 * Outside Save cells. Each cell change goes through myTable_ColumnChanged, which parses the value,
 * updates the wrapper and asks a parent schedPage_confCorr to check for conflicts. That handler is
 * detached during bulk reloads and during its own writes. The current wrapper and column are saved
 * before a reload and restored after it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	public class InsuranceDataImport_GridField : GridField
	{
		#region variables
		
		#region CONST

		/// <summary>
		/// Start Time and End Time cells are written and parsed back with this format in
		/// hardReloadDataTable, myTable_ColumnChanged and this_CellEndEdit, so the three must
		/// agree.
		/// </summary>
		private static string timeFormat			= "h:mm tt";
		/// <summary>
		/// Date cells hold text in this format, and myTable_ColumnChanged parses them back with it;
		/// the calendar column is built with it too.
		/// </summary>
		private static string dateFormat			= "yyyy/MM/dd";

		#endregion

		/// <summary>
		/// Set only by hardReload. reloadGridUi, refresh and the location and employee lookups in
		/// myTable_ColumnChanged read taskData, so hardReload has to run before any of them.
		/// </summary>
		private SchedConfCorr_Task task = null;
		private SchedConf_TaskData taskData = null;
		/// <summary>
		/// Lookup tables for the two combo columns, rebuilt by refresh; they stay null until then.
		/// </summary>
		private DataTable locDT = null;
		private DataTable empDT = null;
		/// <summary>
		/// Which wrapper and which column held the current cell, so loadEditLocation can put the
		/// cursor back on the same appointment after rows are rebuilt or reordered; only the column
		/// index X is used when restoring.
		/// </summary>
		private SchedConfWrap lastSelScw = null;
		private Point? lastSelCellLoc = null;

		/// <summary>
		/// Each grid column's Name, HeaderText and DataPropertyName equal the matching DataColumn's
		/// name, which lets handlers compare grid column names with DataColumn names.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn schedidTBCol;
		private CalendarColumn dateTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn startTimeTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn endTimeTBCol;
		private System.Windows.Forms.DataGridViewComboBoxColumn locCmbBxCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn patTBCol;
		private System.Windows.Forms.DataGridViewComboBoxColumn empCmbBxCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn empSchedTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn apptNotesTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn typeTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn statusTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn modifiedTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn outsideSaveTBCol;

		/// <summary>
		/// The last four DataColumns (DateTime, Emp. Name, Loc. Name, SchedConfWrapObj) have no
		/// grid column; they hold sort keys and the wrapper behind each row.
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

		#endregion
		
		#region constructor
		
		public InsuranceDataImport_GridField()
			: base(true)
		{
			this.donotsave = true; //a hack to get around the disable of the save button
		}
		
		#endregion

		#region object methods
		
		#region setup		
		
		/// <summary>
		/// Must run before any reload, because it creates the columns of both the grid and myTable
		/// and hooks the events. locDT and empDT are still null here unless refresh already ran, so
		/// the combos usually get their lists in refresh.
		/// </summary>
		public override sealed void setup()
		{
			this.EditMode = DataGridViewEditMode.EditOnEnter;
			
			// Rows come only from the task data, so users can't add any.
			this.AllowUserToAddRows = false;

		#region column UI
			
			//initialize the types of controls that will be on each cell
            schedidTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			dateTBCol = new normeto.libs.CalendarColumn(dateFormat, false, false);
			startTimeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			endTimeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			locCmbBxCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
			patTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			empCmbBxCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
			empSchedTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			apptNotesTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			typeTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			statusTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			modifiedTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			outsideSaveTBCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
			
			//set the headers of the columns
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
			
			//set the names of the columns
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
			
			//set the datapropertynames of the columns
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

			//set the widths of the columns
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
			
			//add all the column headers to the dgv display.
			Columns.Add(schedidTBCol);
			Columns.Add(dateTBCol);
			Columns.Add(startTimeTBCol);
			Columns.Add(endTimeTBCol);
			// Patient is added before Location, so the grid's column order differs from the
			// DataTable's; handlers look columns up by name, never by position.
			Columns.Add(patTBCol);
			Columns.Add(locCmbBxCol);
			Columns.Add(empCmbBxCol);
			Columns.Add(empSchedTBCol);
			Columns.Add(apptNotesTBCol);
			Columns.Add(typeTBCol);
			Columns.Add(statusTBCol);
			Columns.Add(modifiedTBCol);
			Columns.Add(outsideSaveTBCol);
		#endregion
		
		#region bind data to combo boxes
			
			// The combos show names but store ids (Locid, Empid), which match the int Location and
			// Employee DataColumns.
			locCmbBxCol.DataSource = locDT;
			empCmbBxCol.DataSource = empDT;
			locCmbBxCol.DisplayMember = "LocName";
			empCmbBxCol.DisplayMember = "EmpName";
			locCmbBxCol.ValueMember = "Locid";
			empCmbBxCol.ValueMember = "Empid";
			
		#endregion

		#region data storage

		#region dt column def

			schedidDC = new DataColumn("Appt. ID", typeof(int));
			// Date and times are stored as formatted text; the real DateTime used for sorting goes
			// into the DateTime column.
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

			// Holds the SchedConfWrap a row was built from; handlers read it back to apply edits
			// and to choose colors.
			schedConfWrapNvDc = new DataColumn("SchedConfWrapObj", typeof(SchedConfWrap));

		#endregion

		#region add dt columns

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

		#endregion

		#endregion
		
		#region setup event handlers for the grid
		
			// Hooked only after the columns exist, since the handlers look them up by name.
			this.setEventHandlers();

		#endregion
		}

		#endregion

		#region data tables

		#region SchedConfWrap

		/// <summary>
		/// Returns null for a null row, a cell that doesn't hold a SchedConfWrap, or a wrapper
		/// without newAppt, so callers get only wrappers whose new appointment can be edited.
		/// </summary>
		private SchedConfWrap getSchedConfWrap(DataRow dr)
		{
			if (dr == null) { return null; }
			if (dr[schedConfWrapNvDc.ColumnName] == null) { return null; }
			if (dr[schedConfWrapNvDc.ColumnName] is SchedConfWrap == false) { return null; }
			SchedConfWrap scw = (SchedConfWrap)dr[schedConfWrapNvDc.ColumnName];
			if (scw.newAppt == null) { return null; }
			return scw;
		}
		
		#endregion

		#region shared grid calls
		
		#region reloadGridUi

		/// <summary>
		/// Needs taskData from hardReload. It runs after each rebind or sort, because colors are
		/// set on the current grid cells.
		/// </summary>
		public void reloadGridUi()
		{
			if (myTable == null || Rows.Count.Equals(0)) { return; }
			if (myTable.Rows.Count.Equals(0)) { return; }
			
			for (int gridRowIdx = 0; gridRowIdx < Rows.Count; gridRowIdx++)
			{
				DataGridViewRow row = Rows[gridRowIdx];
				// After a sort the grid order can differ from myTable, so each grid row's data row
				// is taken from its bound DataRowView, not from its index.
				DataRow dr = ((DataRowView)row.DataBoundItem).Row;

			#region UI - SchedConfWrap
				if (dr["SchedConfWrapObj"] == null) { continue; }
				if (dr["SchedConfWrapObj"] is SchedConfWrap == false) { continue; }
				SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];
				
			#region Type UI
				DataGridViewCell typeCell = row.Cells["Type"];
				// Existing appointments are black, or purple for the one that is
				// taskData.currTargetScw; every other type is dark gray.
				if (scw.confType.Equals(SchedConfWrap.ConfApptType.Existing))
				{
					if (scw == taskData.currTargetScw) { typeCell.Style.BackColor = System.Drawing.Color.Purple; }
					else { typeCell.Style.BackColor = System.Drawing.Color.Black; }
					typeCell.Style.ForeColor = System.Drawing.Color.White;
				}
				else
				{
					typeCell.Style.BackColor = System.Drawing.Color.DarkGray;
					typeCell.Style.ForeColor = System.Drawing.Color.White;
				}
			#endregion
			#region Status UI
				DataGridViewCell statusCell = row.Cells["Status"];
				// A null or empty status list is green, as is any list holding NoConflict or
				// ConflictResolved, even alongside a conflict. Only without those do
				// ScheduleConflict or ApptConflict turn red; other statuses keep the cell's
				// current colors.
				if (scw.statusList.NotNullOrEmpty() == false || scw.statusList.Contains(SchedConfWrap.ConfStatus.NoConflict) || scw.statusList.Contains(SchedConfWrap.ConfStatus.ConflictResolved))
				{
					statusCell.Style.BackColor = Color.DarkGreen;
					statusCell.Style.ForeColor = Color.White;
				}
				else if (scw.statusList.Contains(SchedConfWrap.ConfStatus.ScheduleConflict) || scw.statusList.Contains(SchedConfWrap.ConfStatus.ApptConflict))
				{
					statusCell.Style.BackColor = Color.DarkRed;
					statusCell.Style.ForeColor = Color.White;
				}
			#endregion
			#region Modified UI
				DataGridViewCell modifiedCell = row.Cells["Modified"];
				// Green when old and new appointment are equal, which matches the "No" text
				// written to Modified.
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
			#endregion
			#region OutsideSave UI
				DataGridViewCell outsideSaveCell = row.Cells["Outside Save"];
				// Any outsideSave value other than None shows red.
				if (scw.outsideSave.Equals(NORMETOObject.OutsideSave.None) == false)
				{
					outsideSaveCell.Style.BackColor = Color.DarkRed;
					outsideSaveCell.Style.ForeColor = Color.White;
				}
				else
				{
					outsideSaveCell.Style.BackColor = Color.DarkGreen;
					outsideSaveCell.Style.ForeColor = Color.White;
				}
			#endregion
			#endregion
			}
		#endregion

		}

		/// <summary>
		/// Rebuilds the combo lookup tables from taskData. The employee list from
		/// ValneVo.getNewList is sorted by last name, so the combo lists employees in that order.
		/// </summary>
		public void refresh()
		{
			locDT = NORMETOLocation.getDT(taskData.locList);
			locCmbBxCol.DataSource = locDT;
			List<Employee> empList_copy = ValneVo.getNewList<Employee>(taskData.empList);
			ValneVo.Sort<Employee>(ref empList_copy, Employee.CompareLastName());
			empDT = Employee.getDT(empList_copy, false);
			empCmbBxCol.DataSource = empDT;
		}

		/// <summary>
		/// Full rebuild: store the task data, save the cursor, rebuild the lookups, clear and
		/// refill rows, rebind, recolor and restore the cursor.
		/// </summary>
		public void hardReload(SchedConfCorr_Task task, SchedConf_TaskData taskData)
		{
			this.task = task;
			this.taskData = taskData;

			// Saved before the rows are cleared, since clearing removes the DataRow behind the
			// current cell.
			saveEditLocation();

		#region refresh data in DT

			refresh();

		#endregion

		#region clear existing rows

			myTable.Rows.Clear();

		#endregion

		#region create new rows

			//the event handler for data changed was causing the table to sort while it was being updated. 
			myTable.ColumnChanged -= myTable_ColumnChanged;
			// The handler stays detached until after the cursor is restored, so filling rows,
			// rebinding and moving the cursor never run edit logic or conflict checks.
			hardReloadDataTable(taskData, myTable);
			// Rebinds the grid to the refilled table before reloadGridUi, which walks the grid
			// rows.
			bs.ResetBindings(false);
			reloadGridUi();
			loadEditLocation();
			myTable.ColumnChanged += myTable_ColumnChanged;

		#endregion
		}

		/// <summary>
		/// Keeps rows and their order and rewrites only the wrapper-derived text, for when wrapper
		/// state changed outside the grid, such as after a conflict check.
		/// </summary>
		public void softReload()
		{
			myTable.ColumnChanged -= myTable_ColumnChanged;

			saveEditLocation();

			softReloadDataTable(myTable);
			bs.ResetBindings(false);
			reloadGridUi();

			loadEditLocation();

			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		/// <summary>
		/// Clears first: if there is no current cell, both stay null and loadEditLocation does
		/// nothing.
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
				// The row index is saved but not used when restoring; the row is found again by
				// wrapper reference.
				lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
			}
		}

		public void loadEditLocation()
		{
			// Runs only with a saved column, a saved wrapper, and rows in both the table and the
			// grid.
			if (lastSelCellLoc != null && lastSelScw != null && myTable.Rows.Count.Equals(0) == false)
			{
				if (Rows.Count.Equals(0)) { return; }

				//now go through and set the current cell to the row and column values that you saved before
				DataGridViewRow selRow = null;
				foreach (DataGridViewRow gridRow in Rows)
				{
					DataRow dr = ((DataRowView)gridRow.DataBoundItem).Row;
					SchedConfWrap scw = getSchedConfWrap(dr);
					// Compares references; the loop doesn't stop at a match, so if several rows
					// held the same wrapper the last one would be chosen.
					if (lastSelScw != scw)
					{
						continue;
					}
					selRow = gridRow;
				}
				if (selRow != null)
				{
					CurrentCell = selRow.Cells[lastSelCellLoc.Value.X];
					// Reopens the editor on the restored cell without selecting its text.
					BeginEdit(false);
				}
			}
		}

		#endregion
		#region DataTable

		/// <summary>
		/// Maps a shown column to the column holding its sortable raw value. Date and both times
		/// sort by DateTime, since as text "1:00 PM" would come before "9:00 AM"; Employee and
		/// Location sort by name, not id. Any other column sorts by itself.
		/// </summary>
		private string getSortColumnName(string columnName)
		{	//the column in the datatable that holds the rawdata for the grid column
			if (columnName.Equals(dateDC.ColumnName)
				|| columnName.Equals(startTimeDC.ColumnName)
				|| columnName.Equals(endTimeDC.ColumnName))
				{ return dateTimeDC.ColumnName; } //Datetime
			else if (columnName.Equals(empDC.ColumnName))
				{ return empNameDC.ColumnName; } //Emp. Name
			else if (columnName.Equals(locDC.ColumnName))
				{ return locNameDC.ColumnName; } //Loc. Name
			else
				{ return columnName; }
		}
		
		/// <summary>
		/// The index is a position in myTable; a negative or out-of-range index, or an empty table,
		/// gives null.
		/// </summary>
		private DataRow getDataRow(int rowIndex)
		{
			if (rowIndex < 0) { return null; }
			if (myTable == null) { return null; }
			if (myTable.Rows.Count.Equals(0)) { return null; }
			if (rowIndex >= myTable.Rows.Count) { return null; }
			return myTable.Rows[rowIndex];
		}

	#region SchedConfWrap

		private SchedConfWrap getSchedConfWrap(int rowIndex)
		{
			DataRow dr = getDataRow(rowIndex);
			return getSchedConfWrap(dr);
		}

	#endregion
		
		#endregion
		#endregion
		#region static methods
		
	#region DataTable
		
	#region hardReloadDataTable
		
		/// <summary>
		/// Clears dt first, so null or empty task data leaves an empty table. Being static, it uses
		/// only the given DataTable and its column names.
		/// </summary>
		public static void hardReloadDataTable(SchedConf_TaskData schedConfProcWrap, DataTable dt)
		{
			if (dt == null) { return; }
			dt.Rows.Clear();

			if (schedConfProcWrap == null) { return; }
			if (schedConfProcWrap.currScwList.NotNullOrEmpty() == false) { return; }

			List<SchedConfWrap> scwList = ValneVo.getNewList(schedConfProcWrap.currScwList);
			// Rows are added in the order given by SchedConfWrap.CompareApptDateTimeDuration,
			// applied to the list returned by ValneVo.getNewList.
			ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptDateTimeDuration());

			for (int i = 0; i < scwList.Count; i++)
			{
				SchedConfWrap scw = scwList[i];
				// Skips wrappers without a new appointment, a location, a positive schedid or
				// locid, a date or a time; the cells below read all of these.
				if (scw.newAppt == null || scw.loc == null || scw.newAppt.schedid <= 0 || scw.loc.locid <= 0 || scw.newAppt.date == null || scw.newAppt.time == null)
				{
					continue;
				}

				AuditLog_RecordAction.AddWrapper awwwww4 = null;
				// Patient shows "None" without a patient and "Name Unknown" when the name comes
				// back empty.
				string pName = "None";

				if (scw.pat != null)
				{
					// getName also hands back the audit wrapper that is logged below when audit
					// logging is on.
					pName = scw.pat.getName(out awwwww4);
					if (string.IsNullOrEmpty(pName)) { pName = "Name Unknown"; }
				}
				
				StringBuilder statusSb = new StringBuilder();
				if (scw.statusList.NotNullOrEmpty())
				{
					for (int j = 0; j < scw.statusList.Count; j++)
					{
						if (j > 0) { statusSb.Append(", "); }
						SchedConfWrap.ConfStatus item = scw.statusList[j];
						statusSb.Append( item.GetEnumDescription() );
					}
				}

				DataRow dr = dt.NewRow();
				DateTimeStartEnd dtse = scw.newAppt.getTime();
				DateTime dtTemp = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration);

				// With audit logging on, a View entry is added for the patient name and, when the
				// appointment has positive account and schedule ids, one for the appointment.
				bool saveAudit = AuditLog_Status.auditLogIsEnabled();
				if (saveAudit) { AuditLog_RecordAction.convertAndAdd2(awwwww4, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid"); }
				#region Audit: Displaying
				if (saveAudit && scw.newAppt.acctid > 0 && scw.newAppt.schedid > 0)
				{
					AuditLog_RecordAction ralAppt = new AuditLog_RecordAction(scw.newAppt.acctid, null, false, scw.newAppt.schedid, null, "appts", 0, null, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.View);
					ralAppt.description = "Displaying Appointment details in Grid";
					AuditLog_RecordAction.add(ralAppt);
				}
				#endregion

				dr["Appt. ID"] = scw.newAppt.schedid;
				dr["Date"] = scw.newAppt.date.Value.ToString(dateFormat);
				// For example, time 9:30 AM with duration 45 writes Start Time "9:30 AM" and End
				// Time "10:15 AM".
				dr["Start Time"] = scw.newAppt.time.Value.ToString(timeFormat);
				dr["End Time"] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
				dr["Location"] = scw.loc.locid;
				dr["Patient"] = pName;
				// 0 when the wrapper has no employee; Emp. Name is then empty.
				dr["Employee"] = scw.emp == null ? 0: scw.emp.empid;
				dr["Emp. Schedule"] = scw.getEmpScheduleString();
				dr["Appt. Notes"] = scw.newAppt.notes == null ? string.Empty : scw.newAppt.notes;
				dr["Status"] = scw.getStatusString();
				dr["Type"] = scw.confType.GetEnumDescription();
				dr["Modified"] = Schedule.Equals(scw.oldAppt, scw.newAppt) == false ? "Yes" : "No";
				dr["Outside Save"] = scw.outsideSave.GetEnumDescription();
				// The start from getTime becomes the sort key for the Date, Start Time and End
				// Time columns.
				dr["DateTime"] = dtse.startTime.Value;
				dr["Emp. Name"] = scw.emp == null ? string.Empty : scw.emp.getProName();
				dr["Loc. Name"] = scw.loc.name;
				dr["SchedConfWrapObj"] = scw;

				dt.Rows.Add(dr);
			}
		}
		
	#endregion
		#region softReloadDataTable
		
		/// <summary>
		/// Rewrites only Emp. Schedule, Status, Modified and Outside Save from each row's wrapper;
		/// ids, date, times, location, employee and notes are left as they are.
		/// </summary>
		public static void softReloadDataTable(DataTable dt)
		{
			if (dt == null) { return; }
			if (dt.Rows.Count.Equals(0)) { return; }

            foreach(DataRow dr in dt.Rows)
            {
				if (dr["SchedConfWrapObj"] == null) { continue; }
				if (dr["SchedConfWrapObj"] is SchedConfWrap == false) { continue; }
				SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];

				dr["Emp. Schedule"] = scw.getEmpScheduleString();
				dr["Status"] = scw.getStatusString();
				dr["Modified"] = Schedule.Equals(scw.oldAppt, scw.newAppt) == false ? "Yes" : "No";
				dr["Outside Save"] = scw.outsideSave.GetEnumDescription();
            }
		}

		#endregion

	#endregion
		#region sort

		public void sort(string dcName)
		{
			dcName = getSortColumnName(dcName);
			// myTable is passed as out, so the field may be replaced by the sorted table; handlers
			// always go through the field. On false nothing is recolored.
			if (EvvoNixTable.sort(myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable) == false) { return; }
			reloadGridUi();
		}

		#endregion

		#endregion
		#region event code
		
		private void setEventHandlers()
		{
			myTable.ColumnChanged += myTable_ColumnChanged;
			CellBeginEdit += this_CellBeginEdit;
			CurrentCellDirtyStateChanged += dgv_CurrentCellDirtyStateChanged;
			this.CellEndEdit += this_CellEndEdit;
		}

		/// <summary>
		/// Passed as the sender when this_CellEndEdit calls myTable_ColumnChanged directly. Its
		/// true allowTimeChange lets start and end time edits apply, while events raised by the
		/// DataTable itself have the table as sender and so carry no permission.
		/// </summary>
		private class DataTableColumnChangedWrap
		{
			public bool allowTimeChange = false;
			public DataTableColumnChangedWrap(bool allTimeChange)
			{
				this.allowTimeChange = allTimeChange;
			}
			public static DataTableColumnChangedWrap getFromObj(object obj)
			{
				if (obj == null) { return null; }
				if (obj is DataTableColumnChangedWrap == false) { return null; }
				return (DataTableColumnChangedWrap)obj;
			}
			public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw)
			{
				if (dtccw == null) { return false; }
				return dtccw.allowTimeChange;
			}
		}

		/// <summary>
		/// Applies one changed cell to the row's wrapper. The early returns come before the handler
		/// detaches, so they leave it attached.
		/// </summary>
		private void myTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (e.Column == null || e.Row == null) { return; }
			if (string.IsNullOrEmpty(e.Column.ColumnName)) { return; }
			if (e.Row.ItemArray.NotNullOrEmpty() == false) { return; }
			SchedConfWrap scw = getSchedConfWrap(e.Row);
			if (scw == null) { return; }
			DataColumn dcEditCell = e.Column;
			DataRow drSel = e.Row;

		#region just in case
			{
				// Null or DBNull in a string column is replaced by an empty string, so the string
				// casts below (notes, for one) don't fail.
				bool cleanVal = false;
				if (drSel[e.Column.ColumnName] == null) { cleanVal = true; }
				else if (drSel[e.Column.ColumnName] is DBNull) { cleanVal = true; }
				if (cleanVal)
				{
					if (myTable.Columns[e.Column.ColumnName].DataType.Equals(typeof(string))) { drSel[e.Column.ColumnName] = string.Empty; }
				}
			}
		#endregion

			// Null when the event comes from the DataTable, which turns off time changes.
			DataTableColumnChangedWrap dtccw = DataTableColumnChangedWrap.getFromObj(sender);

			// Records the cell being edited, so a reload started by the conflict check can put the
			// cursor back.
			if (CurrentCell != null)
			{
				lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
				lastSelScw = scw;
			}

			string colName = e.Column.ColumnName;
			bool changed = false;

		#region manually update dt columns
			// Detached while this method writes End Time, DateTime, Loc. Name or Emp. Name on the
			// same row, so those writes don't re-enter it; reattached at the end.
			myTable.ColumnChanged -= myTable_ColumnChanged;
			if (colName.Equals(dateDC.ColumnName) || colName.Equals(startTimeDC.ColumnName) || colName.Equals(endTimeDC.ColumnName))
			{
				DateTime? dtVal = null;
				// The date is parsed with dateFormat and times with timeFormat; a time that
				// doesn't parse leaves dtVal null and nothing changes.
				if (colName.Equals(dateDC.ColumnName))
				{
					dtVal = DateTimeHelpers.Parse((string)drSel[colName], dateFormat).Value;
				}
				else if (colName.Equals(startTimeDC.ColumnName) || colName.Equals(endTimeDC.ColumnName))
				{
					dtVal = DateTimeHelpers.Parse((string)drSel[colName], timeFormat);
				}

				if (dtVal != null)
				{
					if (colName.Equals(dateDC.ColumnName)) //if the item changed is the date
					{
						if (scw.newAppt.date.Equals(dtVal) == false)
						{
							scw.newAppt.date = dtVal;
							changed = true;
						}
					}
					else if (colName.Equals(startTimeDC.ColumnName) && scw.newAppt.time.Equals(dtVal) == false && DataTableColumnChangedWrap.getAllowTimeChange(dtccw) == true)
					{	//if the item changed is the startTime
						scw.newAppt.time = dtVal;
						drSel[endTimeDC.ColumnName] = ((DateTime)scw.newAppt.time).AddMinutes(scw.newAppt.duration).ToString(timeFormat);
						changed = true;
					}
					else if (colName.Equals(endTimeDC.ColumnName) && ((DateTime)scw.newAppt.time).AddMinutes(scw.newAppt.duration).Equals(dtVal) == false && DataTableColumnChangedWrap.getAllowTimeChange(dtccw) == true)
					{	//if the item changed is the endTime
						// A new end keeps the start and resets the duration. Example: start 9:00
						// AM, new end 10:15 AM gives a duration of 75.
						TimeSpan diff = ((DateTime)dtVal) - ((DateTime)scw.newAppt.time);
						scw.newAppt.duration = (int)diff.TotalMinutes;
						changed = true;
					}
				}

				// Keeps the sort key in step with the new date or start.
				if (changed) { drSel["DateTime"] = scw.newAppt.getTime().startTime.Value; }
			}
			else if (colName.Equals(locDC.ColumnName))
			{
				int newLocId = (int)drSel[locDC.ColumnName];
				if (newLocId.Equals(scw.newAppt.locid) == false)
				{
					NORMETOLocation tempLoc = new NORMETOLocation(newLocId);
					// Looks the id up in taskData.locList; when nothing matches, scw.loc becomes
					// null and Loc. Name keeps its old text.
					NORMETOLocation newLoc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(tempLoc, taskData.locList, NORMETOLocation.CompareLocid());

				#region save the info locally and also to the scw
					scw.newAppt.locid = newLocId;     // <-------------IMPORTANT
					scw.loc = newLoc;				  // <-------------IMPORTANT
					if (newLoc != null) { drSel[locNameDC.ColumnName] = newLoc.name; }
				#endregion
					changed = true;
				}
			}
			else if (colName.Equals(empDC.ColumnName))
			{
				int newEmpId = (int)drSel[empDC.ColumnName];
				int oldEmpId = scw.newAppt.empid;
				if (newEmpId.Equals(oldEmpId) == false)
				{
					changed = true;
					Employee newEmp = null;
					// An id of 0 or less means no employee: no lookup is made and Emp. Name is
					// cleared.
					if (newEmpId > 0)
					{
						Employee tempEmp = new Employee();
						tempEmp.empid = newEmpId;
						newEmp = ValneVo.SearchList_GetFirstMatching<Employee>(tempEmp, taskData.empList, Employee.CompareEmpid());
					}

				#region save the info locally and also to the scw
					scw.newAppt.empid = newEmpId;       // <-------------IMPORTANT
					scw.emp = newEmp;                   // <-------------IMPORTANT
					drSel[empNameDC.ColumnName] = newEmp == null ? string.Empty : newEmp.getProName();
				#endregion
				}
			}
			else if (colName.Equals(apptNotesDC.ColumnName))
			{
				string newVal = (string)e.Row[apptNotesDC.ColumnName];
				// string.Equals treats null and empty as different, so a cleared cell over null
				// notes counts as a change.
				if (string.Equals(newVal, scw.newAppt.notes) == false)
				{
					changed = true;
					scw.newAppt.notes = newVal;
				}
			}
		#endregion

		#region update row visuals

			if (changed)
			{
				// Only a real change triggers the conflict check, and only when the grid's direct
				// parent is a schedPage_confCorr.
				if (base.Parent != null && base.Parent is schedPage_confCorr)
				{
					schedPage_confCorr gui_scheduleConfCorr = (schedPage_confCorr)base.Parent;
					gui_scheduleConfCorr.checkForConflicts(scw);
				}
			}
		#endregion

			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		/// <summary>
		/// Cancels the edit for rows without an editable wrapper and for the read-only columns;
		/// Date, Start Time, End Time, Location, Employee and Appt. Notes stay editable.
		/// </summary>
		private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			DataGridViewColumn dgvc = Columns[e.ColumnIndex];
			DataGridViewCell dgvcCell = Rows[e.RowIndex].Cells[e.ColumnIndex];

			SchedConfWrap scw = getSchedConfWrap(e.RowIndex);
			if (scw == null) { e.Cancel = true; }

		#region No edit allowed conditions
			if (dgvc.Name.EndsWith(schedidDC.ColumnName) || dgvc.Name.Equals(patDC.ColumnName) || dgvc.Name.Equals(empSchedDC.ColumnName) || dgvc.Name.Equals(statusDC.ColumnName) || dgvc.Name.Equals(typeDC.ColumnName) || dgvc.Name.Equals(modifiedDC.ColumnName) || dgvc.Name.Equals(outsideSaveDC.ColumnName))
			{
				e.Cancel = true;
			}
		#endregion
		}

		/// <summary>
		/// Sorts by the raw column behind the clicked header, then recolors with ColumnChanged
		/// detached; a failed sort returns before recoloring.
		/// </summary>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			string colName = Columns[e.ColumnIndex].DataPropertyName;
			colName = getSortColumnName(colName);
			if (EvvoNixTable.sort(myTable, colName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable) == false) { return; }
			
			//sort the list the new sorted way and update the row colors
			myTable.ColumnChanged -= myTable_ColumnChanged;
			reloadGridUi();
			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// base.OnCellEndEdit raises CellEndEdit again, so this handler unhooks itself first to
			// avoid running twice and rehooks at the end.
			CellEndEdit -= this_CellEndEdit;
			base.OnCellEndEdit(e);
			DataGridViewRow row = Rows[e.RowIndex];
			DataRow dr = ((DataRowView)row.DataBoundItem).Row;
			DataGridViewCell cell = row.Cells[e.ColumnIndex];

			SchedConfWrap scw = getSchedConfWrap(dr);
			string colName = Columns[e.ColumnIndex].DataPropertyName;
			if ((colName.Equals(startTimeDC.ColumnName) || colName.Equals(endTimeDC.ColumnName)) && scw != null)
			{
				string cellDisplayVal = dr.getStringValueForColumn(colName);
				// Time text that doesn't parse is put back from the wrapper, e.g. "abc" in End
				// Time becomes start plus duration.
				DateTime? temp = DateTimeHelpers.Parse(cellDisplayVal, timeFormat);
				if (temp == null)
				{
					if (colName.Equals(startTimeDC.ColumnName))
					{
						dr[colName] = ((DateTime)scw.newAppt.time).ToString(timeFormat);
					}
					else if (colName.Equals(endTimeDC.ColumnName))
					{
						dr[colName] = ((DateTime)scw.newAppt.time).AddMinutes(scw.newAppt.duration).ToString(timeFormat);
					}
				}
				// Calls the handler directly with time changes allowed; it reads the value stored
				// in the row, so the proposed value can be null.
				this.myTable_ColumnChanged(new DataTableColumnChangedWrap(true), new DataColumnChangeEventArgs(dr, myTable.Columns[colName], null));
			}
			CellEndEdit += this_CellEndEdit;
		}

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// Sends mouse-down to the GridField overload that takes an extra false argument, not
			// to the standard one.
			base.OnCellMouseDown(e, false);
		}

		#endregion
		
		#region code for utilities in form
		
	#region Dispose
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is created only by InitializeComponent, so it is disposed only when set.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	#endregion
		
	#region InitializeComponent
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

	#endregion
		
		#endregion

		#endregion
	}
}
