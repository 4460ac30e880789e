/*
 * Shows a list of schedule-conflict wrappers as an editable appointment grid and writes cell edits
 * back into each wrapper's new appointment. hardReload rebuilds myTable from taskData.currScwList
 * and refreshes the location and employee drop-down tables. softReload only rewrites the derived
 * text columns. Both then recolour the status cells and put the cursor back on the row holding the
 * same wrapper object. An edit moves from the bound DataTable into myTable_ColumnChanged, which
 * updates the wrapper and asks a schedPage_confCorr parent to recheck conflicts. The handler is
 * unhooked during reloads and during its own writes so that filling or adjusting rows does not
 * feed back into the wrappers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren {
	public class PatientDataImport_GridField : normeto.libs.GridField {

		/// <summary>
		/// Set only by hardReload. refresh, reloadGridUi and myTable_ColumnChanged read taskData,
		/// so hardReload must run before any of them.
		/// </summary>
		private normeto.libs.SchedConfCorr_Task task;
		private normeto.libs.SchedConf_TaskData taskData;

		/// <summary>
		/// Lookup tables behind the Location and Employee drop-downs. refresh replaces both each
		/// time it runs.
		/// </summary>
		private DataTable locDT;
		private DataTable empDT;

		/// <summary>
		/// Edit position kept across a reload. The wrapper reference finds the row again, and only
		/// the column index (X) of the point is reused.
		/// </summary>
		private normeto.libs.SchedConfWrap lastSelScw;
		private Point? lastSelCellLoc;

		#region designer Controls

		// DataGridViewTextBoxColumns
		private System.Windows.Forms.DataGridViewTextBoxColumn schedidTBCol;
		private normeto.libs.CalendarColumn dateTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn startTimeTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn endTimeTBCol;
		/// <summary>
		/// Drop-down cells store the numeric id and show the name, so the bound Location and
		/// Employee data columns hold ints.
		/// </summary>
		private DataGridViewComboBoxColumn locCmbBxCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn patTBCol;
		private DataGridViewComboBoxColumn empCmbBxCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn empSchedTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn apptNotesTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn typeTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn statusTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn modifiedTBCol;
		private System.Windows.Forms.DataGridViewTextBoxColumn outsideSaveTBCol;

		// Data Columns
		private System.Data.DataColumn schedidDC;
		private System.Data.DataColumn dateDC;
		private System.Data.DataColumn startTimeDC;
		private System.Data.DataColumn endTimeDC;
		private System.Data.DataColumn locDC;
		private System.Data.DataColumn patDC;
		private System.Data.DataColumn empDC;
		private System.Data.DataColumn empSchedDC;
		private System.Data.DataColumn apptNotesDC;
		private System.Data.DataColumn statusDC;
		private System.Data.DataColumn typeDC;
		private System.Data.DataColumn modifiedDC;
		private System.Data.DataColumn outsideSaveDC;

		/// <summary>
		/// Hidden sort keys and the wrapper reference. No grid column is declared for these, and
		/// getSortColumnName points date, time, employee and location sorts at them.
		/// </summary>
		private System.Data.DataColumn dateTimeDC;
		private System.Data.DataColumn empNameDC;
		private System.Data.DataColumn locNameDC;
		private System.Data.DataColumn schedConfWrapNvDc;

		#endregion

		private System.ComponentModel.IContainer components = null;

		public PatientDataImport_GridField()
			: base(true) {
			donotsave = true;
		}

		/// <summary>
		/// Grid columns bind to myTable columns by matching DataPropertyName to column name, so the
		/// two lists must use the same strings. Their order does not have to match, and Patient
		/// sits before Location only in the grid.
		/// </summary>
		public sealed override void setup() {
			// EditOnEnter opens the editor as soon as a cell becomes current, which
			// loadEditLocation's BeginEdit also relies on.
			this.EditMode = DataGridViewEditMode.EditOnEnter;
			this.AllowUserToAddRows = false;

			#region dgv Columns

			schedidTBCol = new DataGridViewTextBoxColumn();
			dateTBCol = new normeto.libs.CalendarColumn(dateFormat, false, false);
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

			this.Columns.Add(schedidTBCol);
			this.Columns.Add(dateTBCol);
			this.Columns.Add(startTimeTBCol);
			this.Columns.Add(endTimeTBCol);
			this.Columns.Add(patTBCol);
			this.Columns.Add(locCmbBxCol);
			this.Columns.Add(empCmbBxCol);
			this.Columns.Add(empSchedTBCol);
			this.Columns.Add(apptNotesTBCol);
			this.Columns.Add(typeTBCol);
			this.Columns.Add(statusTBCol);
			this.Columns.Add(modifiedTBCol);
			this.Columns.Add(outsideSaveTBCol);

			// locDT and empDT are still unset when setup first runs. refresh assigns the real
			// tables later.
			locCmbBxCol.DataSource = locDT;
			empCmbBxCol.DataSource = empDT
				;
			locCmbBxCol.DisplayMember = "LocName";
			empCmbBxCol.DisplayMember = "EmpName";

			// These names must match the column names produced by NORMETOLocation.getDT and
			// Employee.getDT.
			locCmbBxCol.ValueMember = "Locid";
			empCmbBxCol.ValueMember = "Empid";

			#endregion

			#region myTable Columns

			// Date and times are stored as formatted strings that the user edits directly.
			// myTable_ColumnChanged parses them back with the same formats.
			schedidDC = new System.Data.DataColumn("Appt. ID", typeof(int));
			dateDC = new System.Data.DataColumn("Date", typeof(string));
			startTimeDC = new System.Data.DataColumn("Start Time", typeof(string));
			endTimeDC = new System.Data.DataColumn("End Time", typeof(string));
			locDC = new System.Data.DataColumn("Location", typeof(int));
			patDC = new System.Data.DataColumn("Patient", typeof(string));
			empDC = new System.Data.DataColumn("Employee", typeof(int));
			empSchedDC = new System.Data.DataColumn("Emp. Schedule", typeof(string));
			apptNotesDC = new System.Data.DataColumn("Appt. Notes", typeof(string));
			statusDC = new System.Data.DataColumn("Status", typeof(string));
			typeDC = new System.Data.DataColumn("Type", typeof(string));
			modifiedDC = new System.Data.DataColumn("Modified", typeof(string));
			outsideSaveDC = new System.Data.DataColumn("Outside Save", typeof(string));
			dateTimeDC = new System.Data.DataColumn("DateTime", typeof(DateTime));
			empNameDC = new System.Data.DataColumn("Emp. Name", typeof(string));
			locNameDC = new System.Data.DataColumn("Loc. Name", typeof(string));
			schedConfWrapNvDc = new System.Data.DataColumn("SchedConfWrapObj", typeof(SchedConfWrap));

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

			// Handlers are attached only after myTable has its columns, so filling the table fires
			// ColumnChanged only once hardReload has re-enabled it.
			setEventHandlers();
		}
		
		/// <summary>
		/// For example, 14:05 formats as "2:05 PM". The same pattern is used for display and for
		/// parsing edits.
		/// </summary>
		private static string timeFormat = "h:mm tt";
		/// <summary>
		/// In .NET formatting the "/" is replaced by the current culture's date separator.
		/// </summary>
		private static string dateFormat = "yyyy/MM/dd";

		/// <summary>
		/// Returns null when the row is missing, when the cell holds DBNull or another type, or
		/// when the wrapper has no new appointment. Callers treat null as "row not editable".
		/// </summary>
		private SchedConfWrap getSchedConfWrap(DataRow dr) {
			if (dr == null)
				return null;
			if (dr["SchedConfWrapObj"] == null)
				return null;
			if (!(dr["SchedConfWrapObj"] is normeto.libs.SchedConfWrap))
				return null;

			SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];
			if (scw.newAppt == null)
				return null;

			return scw;
		}

		/// <summary>
		/// Only sets cell styles and never writes to myTable, so it runs safely while the
		/// ColumnChanged handler is attached. Rows without a wrapper keep whatever styles they had
		/// before.
		/// </summary>
		public void reloadGridUi() {
			if (myTable == null || this.Rows.Count < 1)
				return;
			if (myTable.Rows.Count < 1)
				return;

			for (int i = 0; i < this.Rows.Count; i++) {
				DataGridViewRow dgvr = this.Rows[i];
				// Each grid row is bound to a DataRowView, so its underlying DataRow gives the
				// wrapper.
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;

				if (dr["SchedConfWrapObj"] == null) {
					continue;
				} 
				if (!(dr["SchedConfWrapObj"] is SchedConfWrap)) {
					continue;
				}

				SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];

				DataGridViewCell typeCell = dgvr.Cells["Type"];
				if (scw.confType.Equals(SchedConfWrap.ConfApptType.Existing)) {

					// Reference comparison, so only the very wrapper object held as
					// taskData.currTargetScw is highlighted.
					if (scw == taskData.currTargetScw)
						typeCell.Style.BackColor = Color.Purple;
					else
						typeCell.Style.BackColor = Color.Black;

					typeCell.Style.ForeColor = Color.White;

				} else {
					typeCell.Style.BackColor = Color.DarkGray;
					typeCell.Style.ForeColor = Color.White;
				}

				DataGridViewCell statusCell = dgvr.Cells["Status"];
				// An empty status list, ConflictResolved or NoConflict show green. This is checked
				// first, so a list that also holds ScheduleConflict or ApptConflict still shows green. Any other
				// list leaves the cell's previous colours.
				if (!ValneVo.NotNullOrEmpty(scw.statusList) || (ValneVo.Contains(scw.statusList, SchedConfWrap.ConfStatus.ConflictResolved) || ValneVo.Contains(scw.statusList, SchedConfWrap.ConfStatus.NoConflict))) {
					statusCell.Style.BackColor = Color.DarkGreen;
					statusCell.Style.ForeColor = Color.White;
				} else if (ValneVo.Contains(scw.statusList, SchedConfWrap.ConfStatus.ScheduleConflict) || ValneVo.Contains(scw.statusList, SchedConfWrap.ConfStatus.ApptConflict)) {
					statusCell.Style.BackColor = Color.DarkRed;
					statusCell.Style.ForeColor = Color.White;
				}

				DataGridViewCell modifiedCell = dgvr.Cells["Modified"];
				// Uses the same test that fills the Modified text, so "No" shows green and "Yes"
				// shows red.
				if (Schedule.Equals(scw.oldAppt, scw.newAppt)) {
					modifiedCell.Style.BackColor = Color.DarkGreen;
					modifiedCell.Style.ForeColor = Color.White;
				} else {
					modifiedCell.Style.BackColor = Color.DarkRed;
					modifiedCell.Style.ForeColor = Color.White;
				}

				DataGridViewCell outsideSaveCell = dgvr.Cells["Outside Save"];
				// Any value other than None is flagged red.
				if (!scw.outsideSave.Equals(NORMETOObject.OutsideSave.None)) {
					outsideSaveCell.Style.BackColor = Color.DarkRed;
					outsideSaveCell.Style.ForeColor = Color.White;
				} else {
					outsideSaveCell.Style.BackColor = Color.DarkGreen;
					outsideSaveCell.Style.ForeColor = Color.White;
				}
			}
		}

		public void refresh() {
			//refreshes the datatables in the cmbBx columns with the new locations and employees

			locDT = NORMETOLocation.getDT(taskData.locList);
			locCmbBxCol.DataSource = locDT;

			// Sorted by last name, so the employee drop-down lists employees in that order.
			List<Employee> sortList = ValneVo.getNewList(taskData.empList);
			ValneVo.Sort(ref sortList, Employee.CompareLastName());
			empDT = Employee.getDT(sortList, false);
			empCmbBxCol.DataSource = empDT;
		}

		/// <summary>
		/// The order matters. The edit position is captured while the old rows still exist, the
		/// drop-down tables are rebuilt before rows refer to their ids, and the handler stays
		/// unhooked until the selection is restored.
		/// </summary>
		public void hardReload(SchedConfCorr_Task task, SchedConf_TaskData taskData) {
			this.task = task;
			this.taskData = taskData;
			saveEditLocation(); //need to save edit here before the table is completely removed... clear table then reload... 
			refresh();

			myTable.Rows.Clear();

			// Without this, writing the new rows could raise ColumnChanged and push row values
			// back into the wrappers.
			myTable.ColumnChanged -= myTable_ColumnChanged;
			hardReloadDataTable(this.taskData, this.myTable);
			// Makes the grid re-read the rebuilt table before styles are applied to its rows.
			bs.ResetBindings(false);
			reloadGridUi();
			loadEditLocation();
			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		/// <summary>
		/// Keeps every row in place and only refreshes the text that is derived from each wrapper.
		/// Use this after wrapper state changes, such as a conflict check.
		/// </summary>
		public void softReload() {
			myTable.ColumnChanged -= myTable_ColumnChanged;
			saveEditLocation();
			softReloadDataTable(myTable);
			bs.ResetBindings(false);
			reloadGridUi();
			loadEditLocation();
			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		public void saveEditLocation() {
			lastSelCellLoc = null;
			lastSelScw = null;
			if (this.CurrentCell != null) {
				DataGridViewRow dgvr = this.CurrentCell.OwningRow;
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
				lastSelScw = getSchedConfWrap(dr);

				// X is the column index and Y the row index. Only X is reused, because the row is
				// found again by its wrapper.
				lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
			}
		}

		/// <summary>
		/// Does nothing unless a wrapper was saved. A current row with no wrapper therefore leaves
		/// the selection where the reload put it.
		/// </summary>
		public void loadEditLocation() {
			if (!(lastSelCellLoc.HasValue && lastSelScw != null && myTable.Rows.Count >= 1))
				return;
			if (Rows.Count < 1)
				return;

			DataGridViewRow newTableRow = null;

			// The loop does not break, so if several rows held the same wrapper the last one would
			// win.
			foreach (DataGridViewRow dgvr in Rows) {
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
				SchedConfWrap scw = getSchedConfWrap(dr);

				if (lastSelScw != scw)
					continue;

				newTableRow = dgvr;
			}

			if (newTableRow != null) {
				// BeginEdit(false) reopens the editor without selecting the cell's text.
				CurrentCell = newTableRow.Cells[lastSelCellLoc.Value.X];
				this.BeginEdit(false);
			}
		}

		/// <summary>
		/// Maps a visible column to the hidden column it sorts by. Sorting the text "10:00 AM"
		/// against "9:00 AM" would put 10 first, while the DateTime column orders them by actual
		/// time. Employee and Location sort by name instead of by id.
		/// </summary>
		private string getSortColumnName(string columnName) {
			if (columnName.Equals("Date") || columnName.Equals("Start Time") || columnName.Equals("End Time"))
				return "DateTime";
			if (columnName.Equals("Employee"))
				return "Emp. Name";
			if (columnName.Equals("Location"))
				return "Loc. Name";
			return columnName;
		}

		/// <summary>
		/// Indexes myTable.Rows directly and returns null for an index that is negative or out of
		/// range. For example, index 5 in a 5-row table returns null.
		/// </summary>
		private DataRow getDataRow(int rowIndex) {
			if (rowIndex < 0 || myTable == null)
				return null;
			if (myTable.Rows.Count < 1 || !(rowIndex < myTable.Rows.Count))
				return null;

			return myTable.Rows[rowIndex];
		}

		/// <summary>
		/// Used by CellBeginEdit, which only has a row index.
		/// </summary>
		private SchedConfWrap getSchedConfWrap(int rowIndex) {
			DataRow dr = getDataRow(rowIndex);
			return getSchedConfWrap(dr);
		}

		/// <summary>
		/// Static, so it can fill any table that has this grid's column layout from a task data
		/// object.
		/// </summary>
		public static void hardReloadDataTable(SchedConf_TaskData schedConfProcWrap, DataTable dt) {
			if (dt == null)
				return;

			// Clears first, so a null or empty wrapper list leaves an empty table rather than
			// stale rows.
			dt.Rows.Clear();

			if (schedConfProcWrap == null)
				return;
			if (!ValneVo.NotNullOrEmpty(schedConfProcWrap.currScwList))
				return;

			// Rows are added in appointment date-time and duration order. Later header sorts
			// reorder them through the hidden columns.
			List<SchedConfWrap> sortList = ValneVo.getNewList(schedConfProcWrap.currScwList);
			ValneVo.Sort(ref sortList, SchedConfWrap.CompareApptDateTimeDuration());

			// Checked once per reload instead of once per row.
			bool log_logIsEnabled = AuditLog_Status.auditLogIsEnabled();

			foreach (SchedConfWrap scw in sortList) {
				// Wrappers without a positive appointment id and location id, or without a date
				// and time, get no row. Editing therefore never meets a null date or time from
				// this path.
				if (scw.newAppt == null || scw.loc == null)
					continue;

				if (!(scw.newAppt.schedid >= 1 && scw.loc.locid >= 1 && scw.newAppt.date != null && scw.newAppt.time != null))
					continue;

				AuditLog_RecordAction.AddWrapper logWrap = null;
				// Shows "None" when there is no patient and "Name Unknown" when the patient's name
				// is empty. getName also returns the audit wrapper logged below.
				string patName = "None";
				if (scw.pat != null) {
					patName = scw.pat.getName(out logWrap);
					if (String.IsNullOrEmpty(patName))
						patName = "Name Unknown";
				}

				DataRow dr = dt.NewRow();

				DateTimeStartEnd dtse = scw.newAppt.getTime();

				// Logs a view for every displayed row. A second appointment-level record is added
				// only when both the account id and the appointment id are positive.
				if (log_logIsEnabled)
					AuditLog_RecordAction.convertAndAdd2(logWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
				if (log_logIsEnabled && scw.newAppt.acctid > 0 && scw.newAppt.schedid > 0) {
					AuditLog_RecordAction recordAction = new AuditLog_RecordAction(scw.newAppt.acctid, null, false, scw.newAppt.schedid, null, "appts", 0L, null, NORMETOAdmin.DataType.Appointment, NORMETOAdmin.DataViewType.Appointment, NORMETOAdmin.DataActionType.View, false);
					recordAction.description = "Displaying Appointment details in Grid";
					AuditLog_RecordAction.add(recordAction);
				}

				dr["Appt. ID"] = scw.newAppt.schedid;
				dr["Date"] = scw.newAppt.date.Value.ToString(dateFormat);
				dr["Start Time"] = scw.newAppt.time.Value.ToString(timeFormat);
				// The end time is derived, not stored: 9:30 AM plus a duration of 45 gives "10:15
				// AM".
				dr["End Time"] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
				dr["Location"] = scw.loc.locid;
				dr["Patient"] = patName;
				// 0 stands for "no employee", and the Employee branch of myTable_ColumnChanged
				// skips the lookup for it.
				dr["Employee"] = scw.emp != null ? scw.emp.empid : 0;
				dr["Emp. Schedule"] = scw.getEmpScheduleString();
				dr["Appt. Notes"] = scw.newAppt.notes != null ? scw.newAppt.notes : String.Empty;
				dr["Status"] = scw.getStatusString();
				dr["Type"] = MeldeVo.GetEnumDescription(scw.confType);
				dr["Modified"] = Schedule.Equals(scw.oldAppt, scw.newAppt) ? "No" : "Yes";
				dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
				// Taken from the appointment's computed start, so date and time sorting works on a
				// real DateTime.
				dr["DateTime"] = dtse.startTime.Value;
				dr["Emp. Name"] = scw.emp != null ? scw.emp.getProName() : String.Empty;
				dr["Loc. Name"] = scw.loc.name;
				dr["SchedConfWrapObj"] = scw;

				dt.Rows.Add(dr);
			}
		}

		/// <summary>
		/// Rewrites only the four columns derived from wrapper state. Ids, date, times, location,
		/// employee and notes stay exactly as the user left them.
		/// </summary>
		public static void softReloadDataTable(DataTable dt) {
			if (dt == null)
				return;
			if (dt.Rows.Count < 1)
				return;

			for (int i = 0; i < dt.Rows.Count; i++) {
				DataRow dr = dt.Rows[i];

				if (dr["SchedConfWrapObj"] == null) {
					continue;
				}
				if (!(dr["SchedConfWrapObj"] is SchedConfWrap)) {
					continue;
				}

				SchedConfWrap scw = (SchedConfWrap)dr["SchedConfWrapObj"];
				// softReload detaches the ColumnChanged handler first, so these writes are not
				// treated as edits.
				dr["Emp. Schedule"] = scw.getEmpScheduleString();
				dr["Status"] = scw.getStatusString();
				dr["Modified"] = Schedule.Equals(scw.oldAppt, scw.newAppt) ? "No" : "Yes";
				dr["Outside Save"] = MeldeVo.GetEnumDescription(scw.outsideSave);
			}
		}

		/// <summary>
		/// Same sort as a header click, but called by name from outside the grid.
		/// </summary>
		public void sort(string dcName) {
			dcName = getSortColumnName(dcName);
			// On success EvvoNixTable.sort hands back the table through myTable, and the styles
			// are then reapplied to the resorted rows.
			bool success = EvvoNixTable.sort(this.myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable);
			if (!success)
				return; //do nothing... no new table - no sort..

			reloadGridUi();
		}


		/// <summary>
		/// Edits arrive in two ways: as DataTable ColumnChanged events, and through CellEndEdit,
		/// which feeds time columns back into the same handler.
		/// </summary>
		private void setEventHandlers() {
			myTable.ColumnChanged += myTable_ColumnChanged;
			this.CellBeginEdit += new DataGridViewCellCancelEventHandler(this_CellBeginEdit);
			this.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
			this.CellEndEdit += new DataGridViewCellEventHandler(this_CellEndEdit);
		}

		/// <summary>
		/// Applies one changed column to the row's wrapper. It reads the value from the row, not
		/// from e.ProposedValue, so the synthetic call from this_CellEndEdit, which passes a null
		/// proposed value, still works.
		/// </summary>
		private void myTable_ColumnChanged(object sender, DataColumnChangeEventArgs e) {
			if (e.Column == null || e.Row == null)
				return;
			if (String.IsNullOrEmpty(e.Column.ColumnName) || !NORMETOArray.NotNullOrEmpty(e.Row.ItemArray))
				return;

			// Rows with no wrapper, or a wrapper with no new appointment, are ignored.
			SchedConfWrap scw = getSchedConfWrap(e.Row);
			if (scw == null)
				return;

			DataRow dr = e.Row;

			// DataRow returns DBNull, not null, for an empty cell, so both checks are made.
			bool isColNull = false;
			if (dr[e.Column.ColumnName] == null)
				isColNull = true;
			else if (dr[e.Column.ColumnName] is System.DBNull)
				isColNull = true;

			// Turns a cleared string cell into an empty string so the string casts below do not
			// fail. The write comes before the handler unhooks itself, so it raises ColumnChanged
			// once more, and on that pass the value is no longer null.
			if (isColNull) {
				if (myTable.Columns[e.Column.ColumnName].DataType.Equals(typeof(string)))
					dr[e.Column.ColumnName] = String.Empty;
			}

			// Events from the DataTable carry the table as sender, so this returns null and time
			// changes are refused. Only this_CellEndEdit passes a wrapper that allows them.
			DataTableColumnChangedWrap colChangedWrap = DataTableColumnChangedWrap.getFromObj(sender);
			if (CurrentCell != null) {
				lastSelCellLoc = new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex);
				lastSelScw = scw;
			}

			bool somethingChanged = false;

			// The branches below write End Time, DateTime and the name columns, and those writes
			// must not re-enter this handler.
			myTable.ColumnChanged -= myTable_ColumnChanged;

			if (e.Column.ColumnName.Equals("Date") || e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time")) {

				DateTime? newDT = null;
				if (e.Column.ColumnName.Equals("Date"))
					newDT = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], dateFormat);
				else if (e.Column.ColumnName.Equals("Start Time") || e.Column.ColumnName.Equals("End Time"))
					newDT = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], timeFormat);

				if (newDT.HasValue) {

					// A Date edit is applied straight from the table event. Start and End Time
					// edits also require allowTimeChange.
					if (e.Column.ColumnName.Equals("Date") && !scw.newAppt.date.Equals(newDT)) {
						scw.newAppt.date = newDT;
						somethingChanged = true;
					} else if (e.Column.ColumnName.Equals("Start Time") && !scw.newAppt.time.Equals(newDT) 
						&& DataTableColumnChangedWrap.getAllowTimeChange(colChangedWrap)) {

						// The duration is kept and the end follows the start: a new start of 9:00
						// AM with a duration of 30 shows an end of "9:30 AM".
						scw.newAppt.time = newDT;
						dr["End Time"] = newDT.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);
						somethingChanged = true;

					} else if (e.Column.ColumnName.Equals("End Time") &&
						!scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).Equals(newDT)
						&& DataTableColumnChangedWrap.getAllowTimeChange(colChangedWrap)) {

						// The duration follows the end: a start of 9:00 AM and an end of 10:15 AM
						// give 75 minutes.
						TimeSpan ts = newDT.Value - scw.newAppt.time.Value;
						scw.newAppt.duration = (int)ts.TotalMinutes;
						somethingChanged = true;

					}
				}
				// Keeps the hidden sort key in step with the edited start.
				if (somethingChanged)
					dr["DateTime"] = scw.newAppt.getTime().startTime.Value;

			} else if (e.Column.ColumnName.Equals("Location")) {

				// The drop-down stores the Locid value, so the cell holds an int.
				int locid = (int)dr["Location"];
				if (!locid.Equals(scw.newAppt.locid)) {
					NORMETOLocation loc = new NORMETOLocation(locid);
					NORMETOLocation locFound = ValneVo.SearchList_GetFirstMatching(loc, taskData.locList, normeto.libs.NORMETOLocation.CompareLocid());
					scw.newAppt.locid = locid;
					// scw.loc is set even when the id is not in taskData.locList, but Loc. Name is
					// only updated when a match is found.
					scw.loc = locFound;
					if (locFound != null)
						dr["Loc. Name"] = locFound.name;
					somethingChanged = true;
				}

			} else if (e.Column.ColumnName.Equals("Employee")) {

				// 0 means no employee. In that case no lookup is made, scw.emp becomes null and
				// Emp. Name is cleared.
				int empid = (int)dr["Employee"];
				int oldEmpid = scw.newAppt.empid;
				if (!empid.Equals(oldEmpid)) {
					somethingChanged = true;

					Employee empFound = null;
					if (empid > 0) {
						Employee emp = new Employee();
						emp.empid = empid;
						empFound = ValneVo.SearchList_GetFirstMatching(emp, taskData.empList, Employee.CompareEmpid());
					}

					scw.newAppt.empid = empid;
					scw.emp = empFound;
					dr["Emp. Name"] = (empFound != null) ? empFound.getProName() : String.Empty;
				}

			} else if (e.Column.ColumnName.Equals("Appt. Notes")) {

				// A null cell was already turned into an empty string above, so clearing the notes
				// stores "" rather than null.
				string apptNotes = (string)e.Row["Appt. Notes"];
				if (!String.Equals(apptNotes, scw.newAppt.notes)) {
					somethingChanged = true;
					scw.newAppt.notes = apptNotes;
				}
			}

			// The conflict check runs only when the wrapper actually changed and the grid sits
			// directly inside a schedPage_confCorr.
			if (somethingChanged) {
				if (Parent != null) {
					if (Parent is schedPage_confCorr) {
						schedPage_confCorr p = (schedPage_confCorr)Parent;
						p.checkForConflicts(scw);
					}
				}
			}

			// Re-attached on every path past the early returns, since none of the branches return.
			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		/// <summary>
		/// Passed as the sender in place of the DataTable to mark a call that may change
		/// appointment times.
		/// </summary>
		private class DataTableColumnChangedWrap {
			public bool allowTimeChange;

			public DataTableColumnChangedWrap(bool allTimeChange) {
				this.allowTimeChange = allTimeChange;
			}

			/// <summary>
			/// Returns null for any sender that is not this type, including the DataTable itself.
			/// </summary>
			public static DataTableColumnChangedWrap getFromObj(object obj) {
				if (obj == null)
					return null;
				if (!(obj is DataTableColumnChangedWrap))
					return null;

				return (DataTableColumnChangedWrap)obj;
			}

			/// <summary>
			/// A null wrapper means false, so ordinary table events never change times.
			/// </summary>
			public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw) {
				if (dtccw == null)
					return false;

				return dtccw.allowTimeChange;
			}
		}

		/// <summary>
		/// Blocks editing on rows with no usable wrapper, including out-of-range indexes, and on
		/// display-only columns. "Appt. ID" is matched by suffix, the other names exactly.
		/// </summary>
		private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
			DataGridViewColumn dgvc = this.Columns[e.ColumnIndex];

			SchedConfWrap scw = getSchedConfWrap(e.RowIndex);
			if (scw == null)
				e.Cancel = true;

			if (dgvc.Name.EndsWith("Appt. ID") || dgvc.Name.Equals("Patient") || dgvc.Name.Equals("Emp. Schedule")
				|| dgvc.Name.Equals("Status") || dgvc.Name.Equals("Type") || dgvc.Name.Equals("Modified") || dgvc.Name.Equals("Outside Save"))
				e.Cancel = true;
		}

		/// <summary>
		/// Sorts on the hidden key column that matches the clicked column.
		/// base.OnColumnHeaderMouseClick is not called here.
		/// </summary>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e) {
			string dcName = this.Columns[e.ColumnIndex].DataPropertyName;

			//check for common colData column usages
			dcName = getSortColumnName(dcName);

			// myTable_lastSortType and myTable_lastSortColumnName are passed by reference, so
			// EvvoNixTable.sort gets the previous sort state and can update it.
			bool success = EvvoNixTable.sort(this.myTable, dcName, ref myTable_lastSortType, ref myTable_lastSortColumnName, out myTable);
			if (!success)
				return; //do nothing... no new table - no sort..
			
			// Keeps restyling from being seen as an edit on the table now held in myTable.
			myTable.ColumnChanged -= myTable_ColumnChanged;
			reloadGridUi();
			myTable.ColumnChanged += myTable_ColumnChanged;
		}

		/// <summary>
		/// Applies Start and End Time edits, which the table-raised ColumnChanged refuses.
		/// Unparsable text is first reverted from the wrapper: typing "9.30" over "9:00 AM" puts
		/// "9:00 AM" back.
		/// </summary>
		void this_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			// base.OnCellEndEdit raises CellEndEdit again, so the handler unhooks itself to avoid
			// running twice.
			this.CellEndEdit -= this_CellEndEdit;

			// Lets the base class finish its end-of-edit work before the row value is read.
			base.OnCellEndEdit(e);

			DataGridViewRow currRow = this.Rows[e.RowIndex];
			DataRow dr = ((DataRowView)currRow.DataBoundItem).Row;

			SchedConfWrap scw = getSchedConfWrap(dr);

			string colName = this.Columns[e.ColumnIndex].DataPropertyName;

			// Only time columns, and only rows with a wrapper, take this path.
			if ((colName.Equals("Start Time") || colName.Equals("End Time")) && scw != null) {
				string val = EvvoNixRow.getStringValueForColumn(dr, colName);
				DateTime? dt = DateTimeHelpers.Parse(val, timeFormat);
				if (!dt.HasValue) {
					if (colName.Equals("Start Time")) //If time was not valid, revert...
						dr[colName] = scw.newAppt.time.Value.ToString(timeFormat);
					else if (colName.Equals("End Time"))
						dr[colName] = scw.newAppt.time.Value.AddMinutes(scw.newAppt.duration).ToString(timeFormat);

				}
				// Runs even after a revert. The reverted text then matches the wrapper, so nothing
				// changes and no conflict check fires.
				myTable_ColumnChanged(new DataTableColumnChangedWrap(true), new DataColumnChangeEventArgs(dr, myTable.Columns[colName], null));
			}

			// Re-hooked so the next edit is handled.
			this.CellEndEdit += this_CellEndEdit;
		}

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e) {
			//CellMouseDown not enabled...
			base.OnCellMouseDown(e, false);
		}

		/// <summary>
		/// Disposes the components container when disposing, then lets the base class release the
		/// grid.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
	}
}
