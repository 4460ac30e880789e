/*
 * Shows a list of schedule-conflict appointment wrappers as an editable grid and writes user edits
 * back into those wrappers. A reload builds one table row per valid wrapper from the task data,
 * binds it through the inherited table and binding source, and then colours status cells. Edits
 * reach myTable_ColumnChanged, which updates the wrapper's new appointment and asks a parent
 * conflict page to recheck it. The ColumnChanged handler is detached around every bulk or internal
 * write, so a reload or derived-column update does not count as a user edit. The selected cell is
 * remembered by wrapper identity across reloads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using normeto.libs;

namespace Callaren
{
    public partial class InsuranceMapping_GridField : GridField
	{
		/// <summary>
		/// Set only by hardReload; setup runs earlier, so taskData is null until the first
		/// hardReload and the handlers that read it depend on that call.
		/// </summary>
		private SchedConfCorr_Task task;
		private SchedConf_TaskData taskData;

		/// <summary>
		/// Lookup tables for the combo box columns, rebuilt by refresh; at setup time these are
		/// still null, so the combo columns have no items until refresh runs.
		/// </summary>
		private DataTable locDT;
		private DataTable empDT;

        /// <summary>
        /// Marker object passed as the sender when this_CellEndEdit calls myTable_ColumnChanged
        /// directly, so the handler can tell a finished time-cell edit from an ordinary table
        /// change.
        /// </summary>
        private class DataTableColumnChangedWrap
        {
            public bool allowTimeChange;
            public DataTableColumnChangedWrap(bool allTimeChange)
            {
                allowTimeChange = allTimeChange;
            }
            
            /// <summary>
            /// Returns null for any sender that is not a wrapper, including the DataTable that
            /// raises the real ColumnChanged event.
            /// </summary>
            public static DataTableColumnChangedWrap getFromObj(object obj)
            {
                if (obj == null)
                {
                    return null;
                }
                else if (!(obj is DataTableColumnChangedWrap))
                {
                    return null;
                }
                else
                {
                    return (DataTableColumnChangedWrap)obj;
                }
            }
        
            /// <summary>
            /// A null wrapper gives false, so Start Time and End Time changes are applied only on
            /// the direct call from this_CellEndEdit, never on the table's own event.
            /// </summary>
            public static bool getAllowTimeChange(DataTableColumnChangedWrap dtccw)
            {
                if (dtccw == null)
                {
                    return false;
                }
                return dtccw.allowTimeChange;
            }
        }
        
        /// <summary>
        /// The selected wrapper and cell position saved before a reload; the row is later found
        /// again by wrapper identity because row order can change after a sort or rebuild.
        /// </summary>
        private SchedConfWrap lastSelScw = null;
        private Point? lastSelCellLoc = null;
        
        /// <summary>
        /// Display and parse format for times, e.g. a 9:05 in the morning shows as "9:05 AM"; the
        /// same string is used to read edited text back.
        /// </summary>
        private static string timeFormat = "h:mm tt";
        /// <summary>
        /// In .NET custom formats "/" is the culture's date separator, so the text shown can differ
        /// by culture while still parsing back with the same format.
        /// </summary>
        private static string dateFormat = "yyyy/MM/dd";

		public InsuranceMapping_GridField()
			: base(true)
		{
			this.donotsave = true;
		}

        /// <summary>
        /// Grid column names and DataPropertyName values match the DataColumn names exactly,
        /// because binding, cell lookups and the edit handlers all find columns by these strings.
        /// </summary>
        public override sealed void setup()
		{
			this.EditMode = DataGridViewEditMode.EditOnEnter;
			this.AllowUserToAddRows = false;
			
			schedidTBCol = new DataGridViewTextBoxColumn();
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

			// Patient is added before Location here while the table has Location first; binding is
			// by name, so grid order and table order can differ safely.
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

			// location
			locCmbBxCol.DataSource = locDT;
			// prac
			empCmbBxCol.DataSource = empDT;

			locCmbBxCol.DisplayMember = "LocName";
			empCmbBxCol.DisplayMember = "EmpName";

			// The combo cells hold integer ids matching the int Location and Employee columns,
			// while the user sees the names.
			locCmbBxCol.ValueMember = "Locid";
			empCmbBxCol.ValueMember = "Empid";
			
			// The last four columns have no grid column: DateTime, Emp. Name and Loc. Name are
			// sort keys for the displayed Date/time, Employee and Location columns, and
			// SchedConfWrapObj keeps the wrapper the row was built from.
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
			// hidden
            dateTimeDC = new DataColumn("DateTime", typeof(DateTime));
            empNameDC = new DataColumn("Emp. Name", typeof(string));
            locNameDC = new DataColumn("Loc. Name", typeof(string));
            schedConfWrapNvDc = new DataColumn("SchedConfWrapObj", typeof(SchedConfWrap));
			
			this.myTable.Columns.Add(schedidDC);
			this.myTable.Columns.Add(dateDC);
			this.myTable.Columns.Add(startTimeDC);
            this.myTable.Columns.Add(endTimeDC);
			this.myTable.Columns.Add(locDC);
			this.myTable.Columns.Add(patDC);
			this.myTable.Columns.Add(empDC);
			this.myTable.Columns.Add(empSchedDC);
			this.myTable.Columns.Add(apptNotesDC);
			this.myTable.Columns.Add(statusDC);
			this.myTable.Columns.Add(typeDC);
			this.myTable.Columns.Add(modifiedDC);
			this.myTable.Columns.Add(outsideSaveDC);
			this.myTable.Columns.Add(dateTimeDC);
			this.myTable.Columns.Add(empNameDC);
			this.myTable.Columns.Add(locNameDC);
			this.myTable.Columns.Add(schedConfWrapNvDc);

			setEventHandlers();
		}

		/// <summary>
		/// A wrapper whose newAppt is null counts as no wrapper, so such rows cannot be edited and
		/// are skipped by the ColumnChanged handler.
		/// </summary>
		private SchedConfWrap getSchedConfWrap(DataRow dr)
		{
			if (dr == null)
			{
				return null;
			}

			if (dr["SchedConfWrapObj"] == null)
			{
				return null;
			}
			if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
			{
				return null;
			}

			SchedConfWrap sc = (SchedConfWrap)dr["SchedConfWrapObj"];
			if (sc.newAppt == null)
			{
				return null;
			}

			return sc;
		}

		/// <summary>
		/// Restyles cells only; text values are not touched. Each grid row is mapped through its
		/// bound DataRowView, so the colours follow the current sort order.
		/// </summary>
		public void reloadGridUi()
		{
			if ((this.myTable == null) || (this.Rows.Count < 1))
			{
				return;
			}

			if (this.myTable.Rows.Count < 1)
			{
				return;
			}

			for (int i = 0; i < this.Rows.Count; i++)
			{
				DataGridViewRow dgvr = this.Rows[i];
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
				if (dr["SchedConfWrapObj"] == null)
				{
					continue;
				}
				if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
				{
					continue;
				}
				SchedConfWrap sc = (SchedConfWrap)dr["SchedConfWrapObj"];

				/* Type Column */
				{
					DataGridViewCell dc = dgvr.Cells["Type"];
					if (sc.confType.Equals(SchedConfWrap.ConfApptType.Existing))
					{
						// Reference comparison: only the wrapper object that is the task's current
						// target turns purple; other Existing rows are black.
						if (sc == taskData.currTargetScw)
						{
							dc.Style.BackColor = Color.Purple;
						}
						else
						{
							dc.Style.BackColor = Color.Black;
						}
						dc.Style.ForeColor = Color.White;
					}
					else
					{
						dc.Style.BackColor = Color.DarkGray;
						dc.Style.ForeColor = Color.White;
					}
				}

				/* Status Column */
				{
					DataGridViewCell dc = dgvr.Cells["Status"];
					// An empty or null status list, or one holding NoConflict or ConflictResolved,
					// is green; otherwise a conflict status makes it red, and with neither the
					// cell keeps whatever style it already had.
					if ((!ValneVo.NotNullOrEmpty(sc.statusList)) || (ValneVo.Contains(sc.statusList, SchedConfWrap.ConfStatus.NoConflict) ||
						ValneVo.Contains(sc.statusList, SchedConfWrap.ConfStatus.ConflictResolved)))
					{
						dc.Style.BackColor = Color.DarkGreen;
						dc.Style.ForeColor = Color.White;
					}
					else if (ValneVo.Contains(sc.statusList, SchedConfWrap.ConfStatus.ScheduleConflict) ||
						ValneVo.Contains(sc.statusList, SchedConfWrap.ConfStatus.ApptConflict))
					{
						dc.Style.BackColor = Color.DarkRed;
						dc.Style.ForeColor = Color.White;
					}
				}

				/* Modified Column */
				{
					DataGridViewCell dc = dgvr.Cells["Modified"];
					if (Schedule.Equals(sc.oldAppt, sc.newAppt))
					{
						dc.Style.BackColor = Color.DarkGreen;
						dc.Style.ForeColor = Color.White;
					}
					else
					{
						dc.Style.BackColor = Color.DarkRed;
						dc.Style.ForeColor = Color.White;
					}
				}

				/* Outside Save column */
				{
					DataGridViewCell dc = dgvr.Cells["Outside Save"];
					if (!sc.outsideSave.Equals(NORMETOObject.OutsideSave.None))
					{
						dc.Style.BackColor = Color.DarkRed;
						dc.Style.ForeColor = Color.White;
					}
					else
					{
						dc.Style.BackColor = Color.DarkGreen;
						dc.Style.ForeColor = Color.White;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds both combo sources from the task lists; employees are sorted by last name
		/// before the table is built so the drop-down lists them in that order.
		/// </summary>
		public void refresh()
		{
			locDT = NORMETOLocation.getDT(taskData.locList);
			locCmbBxCol.DataSource = locDT;
			
			var empList = ValneVo.getNewList(taskData.empList);
			ValneVo.Sort(ref empList, Employee.CompareLastName());
			empDT = Employee.getDT(empList, false);
			empCmbBxCol.DataSource = empDT;
		}

		/// <summary>
		/// Order matters: the edit location is saved while the old rows still exist, combo sources
		/// are refreshed before rows with their ids are added, and the handler is detached so
		/// filling the table triggers no conflict checks.
		/// </summary>
		public void hardReload(SchedConfCorr_Task task, SchedConf_TaskData taskData)
		{
			this.task = task;
			this.taskData = taskData;

			saveEditLocation();

			refresh();
			this.myTable.Rows.Clear();
			this.myTable.ColumnChanged -= this.myTable_ColumnChanged;
			hardReloadDataTable(this.taskData, this.myTable);
			this.bs.ResetBindings(false);
			reloadGridUi();

			loadEditLocation();
			this.myTable.ColumnChanged += this.myTable_ColumnChanged;
		}

		/// <summary>
		/// Recomputes only the derived text columns from the existing wrappers, keeping row set and
		/// order, e.g. after a conflict check changed statuses.
		/// </summary>
		public void softReload()
		{
			this.myTable.ColumnChanged -= this.myTable_ColumnChanged;

			saveEditLocation();

			softReloadDataTable(this.myTable);
			this.bs.ResetBindings(false);
			reloadGridUi();

			loadEditLocation();
			this.myTable.ColumnChanged += this.myTable_ColumnChanged;
		}

		/// <summary>
		/// Both saved values are cleared first, so with no current cell the later loadEditLocation
		/// returns without moving the selection.
		/// </summary>
		public void saveEditLocation()
		{
			this.lastSelCellLoc = null;
			this.lastSelScw = null;
			if (this.CurrentCell != null)
			{
				DataGridViewRow dgvr = this.CurrentCell.OwningRow;
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
				lastSelScw = getSchedConfWrap(dr);
				lastSelCellLoc = new Point(this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex);
			}
		}
		/// <summary>
		/// Scans every grid row and keeps the last one whose wrapper is the saved object, then
		/// reselects the saved column index there and begins editing; the saved row index is not
		/// used.
		/// </summary>
		public void loadEditLocation()
		{
			if ((!this.lastSelCellLoc.HasValue) ||
				(this.lastSelScw == null) || (this.myTable.Rows.Count < 1) || (this.Rows.Count < 1))
			{
				return;
			}

			DataGridViewRow newDGVR = null;
			foreach (DataGridViewRow dgvr in this.Rows)
			{
				DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
				SchedConfWrap sc = getSchedConfWrap(dr);
				if (this.lastSelScw != sc)
				{
					continue;
				}
				newDGVR = dgvr;
			}

			if (newDGVR != null)
			{
				this.CurrentCell = newDGVR.Cells[this.lastSelCellLoc.Value.X];
				this.BeginEdit(false);
			}
		}

		/// <summary>
		/// Maps a displayed column to the hidden column that sorts it correctly, e.g. "Start Time"
		/// sorts by the DateTime value instead of the "h:mm tt" text, where "10:00 AM" would come
		/// before "9:00 AM".
		/// </summary>
		private string getSortColumnName(string columnName)
		{
			if ((columnName.Equals("Date")) || (columnName.Equals("Start Time")) ||
				(columnName.Equals("End Time")))
			{
				return "DateTime";
			}
			else if (columnName.Equals("Employee"))
			{
				return "Emp. Name";
			}
			else if (columnName.Equals("Location"))
			{
				return "Loc. Name";
			}
			return columnName;
		}

		/// <summary>
		/// Returns null for a negative index, such as a header row, and for any index at or past
		/// the table's row count.
		/// </summary>
		private DataRow getDataRow(int rowIndex)
		{
			if (rowIndex < 0)
			{
				return null;
			}
			if (this.myTable == null)
			{
				return null;
			}
			if ((this.myTable.Rows.Count < 1) || (rowIndex >= this.myTable.Rows.Count))
			{
				return null;
			}
			return this.myTable.Rows[rowIndex];
		}
		private SchedConfWrap getSchedConfWrap(int rowIndex)
		{
			DataRow dr = getDataRow(rowIndex);
			return getSchedConfWrap(dr);
		}

		/// <summary>
		/// Clears the table first, so a null task or empty wrapper list leaves it empty. Wrappers
		/// are sorted by appointment date, time and duration, and a wrapper is skipped if it lacks
		/// a new appointment or location, has an id below 1, or lacks a date or time.
		/// </summary>
		public static void hardReloadDataTable(SchedConf_TaskData schedConfProcWrap, DataTable dt)
		{
			if (dt == null)
			{
				return;
			}

			dt.Rows.Clear();

			if (schedConfProcWrap == null)
			{
				return;
			}
			if (!ValneVo.NotNullOrEmpty(schedConfProcWrap.currScwList))
			{
				return;
			}
			var scwList = ValneVo.getNewList(schedConfProcWrap.currScwList);
			ValneVo.Sort(ref scwList, SchedConfWrap.CompareApptDateTimeDuration());

			bool isAuditable = AuditLog_Status.auditLogIsEnabled();

			foreach (SchedConfWrap sc in scwList)
			{
				if ((sc.newAppt == null) || (sc.loc == null))
				{
					continue;
				}
				if ((sc.newAppt.schedid < 1) || (sc.loc.locid < 1) ||
					(!sc.newAppt.date.HasValue) || (!sc.newAppt.time.HasValue))
				{
					continue;
				}

                AuditLog_RecordAction.AddWrapper awPat = null;
				// No patient shows "None"; a patient whose name comes back null or empty shows
				// "Name Unknown".
				string patName = "None";
				if (sc.pat != null)
				{
					patName = sc.pat.getName(out awPat);
					if (String.IsNullOrEmpty(patName))
					{
						patName = "Name Unknown";
					}
				}

				StringBuilder sb = new StringBuilder();
				if (ValneVo.NotNullOrEmpty(sc.statusList))
				{
					for (int j = 0; j < sc.statusList.Count; j++)
					{
						if (j != 0)
						{
							sb.Append(", ");
						}
						SchedConfWrap.ConfStatus cs = sc.statusList[j];
						sb.Append(MeldeVo.GetEnumDescription(cs));
					}
				}

				DataRow dr = dt.NewRow();

				DateTimeStartEnd dt_time = sc.newAppt.getTime();
				DateTime dt_time_start = sc.newAppt.time.Value;
				DateTime dt_time_end = dt_time_start.AddMinutes(sc.newAppt.duration);
				// When audit logging is on, each displayed row records a view of the patient name
				// and, if the appointment has account and schedule ids above 0, a view of the
				// appointment.
				if (isAuditable) AuditLog_RecordAction.convertAndAdd2(awPat, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying",
					"in Grid");

				if ((isAuditable) && (sc.newAppt.acctid > 0) && (sc.newAppt.schedid > 0))
				{
					AuditLog_RecordAction arv = new AuditLog_RecordAction(sc.newAppt.acctid, null, false,
						sc.newAppt.schedid, null, "appts", 0, null, normeto.libs.NORMETOAdmin.DataType.Appointment,
						normeto.libs.NORMETOAdmin.DataViewType.Appointment, normeto.libs.NORMETOAdmin.DataActionType.View, false, null, null, null);
					arv.description = "Displaying Appointment details in Grid";
					AuditLog_RecordAction.add(arv);
				}

				dr["Appt. ID"] = sc.newAppt.schedid;
				dr["Date"] = sc.newAppt.date.Value.ToString(dateFormat);
				dr["Start Time"] = sc.newAppt.time.Value.ToString(timeFormat);
				// End Time is derived as start plus duration in minutes, e.g. 2:15 PM with a
				// duration of 45 shows "3:00 PM".
				dr["End Time"] = sc.newAppt.time.Value.AddMinutes(sc.newAppt.duration).ToString(timeFormat);
				dr["Location"] = sc.loc.locid;
				dr["Patient"] = patName;
				// A missing employee is stored as id 0, which the Employee handler treats as no
				// employee.
				dr["Employee"] = sc.emp != null ? sc.emp.empid : 0;
				dr["Emp. Schedule"] = sc.getEmpScheduleString();
				dr["Appt. Notes"] = (sc.newAppt.notes != null) ? sc.newAppt.notes : String.Empty;
				dr["Status"] = sc.getStatusString();
				dr["Type"] = MeldeVo.GetEnumDescription(sc.confType);
				dr["Modified"] = Schedule.Equals(sc.oldAppt, sc.newAppt) ? "No" : "Yes";
				dr["Outside Save"] = MeldeVo.GetEnumDescription(sc.outsideSave);
				dr["DateTime"] = dt_time.startTime.Value;
				dr["Emp. Name"] = sc.emp != null ? sc.emp.getProName() : String.Empty;
				dr["Loc. Name"] = sc.loc.name;
				dr["SchedConfWrapObj"] = sc;
				
				dt.Rows.Add(dr);
			}
		}

		/// <summary>
		/// Writes only the four columns that depend on conflict results or modification state; the
		/// caller detaches ColumnChanged so these writes are not treated as edits.
		/// </summary>
		public static void softReloadDataTable(DataTable dt)
		{
			if (dt == null)
			{
				return;
			}
			if (dt.Rows.Count < 1)
			{
				return;
			}
			foreach (DataRow dr in dt.Rows)
			{
				if (dr["SchedConfWrapObj"] == null)
				{
					continue;
				}
				if (!(dr["SchedConfWrapObj"] is SchedConfWrap))
				{
					continue;
				}
				SchedConfWrap sc = (SchedConfWrap)dr["SchedConfWrapObj"];

				dr["Emp. Schedule"] = sc.getEmpScheduleString();
				dr["Status"] = sc.getStatusString();
				dr["Modified"] = Schedule.Equals(sc.oldAppt, sc.newAppt) ? "No" : "Yes";
				dr["Outside Save"] = MeldeVo.GetEnumDescription(sc.outsideSave);
			}
		}

		/// <summary>
		/// EvvoNixTable.sort hands back the table through an out parameter into myTable; when it
		/// reports false, no restyle is done.
		/// </summary>
		public void sort(string dcName)
		{
			dcName = getSortColumnName(dcName);
			if (!EvvoNixTable.sort(this.myTable, dcName, ref myTable_lastSortType,
				ref myTable_lastSortColumnName, out myTable))
			{
				return;
			}
			reloadGridUi();
		}

		private void setEventHandlers()
		{
			this.myTable.ColumnChanged += this.myTable_ColumnChanged;
			this.CellBeginEdit += this.this_CellBeginEdit;
			this.CurrentCellDirtyStateChanged += this.dgv_CurrentCellDirtyStateChanged;
			this.CellEndEdit += this.this_CellEndEdit;
		}

		/// <summary>
		/// Applies one cell change to the wrapper's new appointment. Columns other than Date, Start
		/// Time, End Time, Location, Employee and Appt. Notes change nothing on the appointment.
		/// </summary>
		private void myTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if ((e.Column == null) || (e.Row == null))
			{
				return;
			}
			if (String.IsNullOrEmpty(e.Column.ColumnName))
			{
				return;
			}
			if (!NORMETOArray.NotNullOrEmpty(e.Row.ItemArray))
			{
				return;
			}
			SchedConfWrap sc = getSchedConfWrap(e.Row);
			if (sc == null)
			{
				return;
			}

			DataColumn dc = e.Column;
			DataRow dr = e.Row;

			bool needsReset = false;
			// Null or DBNull in a string column is replaced by an empty string so the string casts
			// below do not fail on a cleared cell.
			if (dr[e.Column.ColumnName] == null)
			{
				needsReset = true;
			}
			else if (dr[e.Column.ColumnName] is DBNull)
			{
				needsReset = true;
			}

			if (needsReset)
			{
				if (myTable.Columns[e.Column.ColumnName].DataType.Equals(typeof(string)))
				{
					dr[e.Column.ColumnName] = String.Empty;
				}
			}

			DataTableColumnChangedWrap dtccw = DataTableColumnChangedWrap.getFromObj(sender);

			// save edit location
			if (this.CurrentCell != null)
			{
				this.lastSelCellLoc = new Point(this.CurrentCell.ColumnIndex, this.CurrentCell.RowIndex);
				this.lastSelScw = sc;
			}

			bool hasChanged = false;

			// Detached so the writes below to End Time, DateTime, Loc. Name and Emp. Name do not
			// re-enter this handler; it is reattached at the end on every path past this point.
			this.myTable.ColumnChanged -= this.myTable_ColumnChanged;

			if ((e.Column.ColumnName.Equals("Date")) ||
				(e.Column.ColumnName.Equals("Start Time")) ||
				(e.Column.ColumnName.Equals("End Time")))
			{
				DateTime? dt_in = null;
				if (e.Column.ColumnName.Equals("Date"))
				{
					dt_in = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], dateFormat);
				}
				else if ((e.Column.ColumnName.Equals("Start Time")) || (e.Column.ColumnName.Equals("End Time")))
				{
					dt_in = DateTimeHelpers.Parse((string)dr[e.Column.ColumnName], timeFormat);
				}

				// Text that does not parse leaves the appointment unchanged; this_CellEndEdit has
				// already restored invalid time text before calling here.
				if (dt_in.HasValue)
				{
					// A date change is applied from any sender, while the time branches below also
					// need the marker sender from this_CellEndEdit.
					if (e.Column.ColumnName.Equals("Date") && (!sc.newAppt.date.Equals(dt_in)))
					{
						sc.newAppt.date = dt_in;
						hasChanged = true;
					}
					else if (e.Column.ColumnName.Equals("Start Time") && (!sc.newAppt.time.Equals(dt_in)) &&
						DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
					{
						sc.newAppt.time = dt_in;
						dr["End Time"] = sc.newAppt.time.Value.AddMinutes(sc.newAppt.duration).ToString(timeFormat);
						hasChanged = true;
					}
					else if ((e.Column.ColumnName.Equals("End Time")) &&
						(!sc.newAppt.time.Value.AddMinutes(sc.newAppt.duration).Equals(dt_in)) &&
						DataTableColumnChangedWrap.getAllowTimeChange(dtccw))
					{
						// The new duration is the whole minutes between the parsed end and the
						// stored start; the cast drops any fractional minute.
						TimeSpan ts = dt_in.Value - sc.newAppt.time.Value;
						sc.newAppt.duration = (int)(ts.TotalMinutes);
						hasChanged = true;
					}
				}
				if (hasChanged)
				{
					// The hidden sort key follows the new start so sorting by Date or time stays
					// correct.
					dr["DateTime"] = sc.newAppt.getTime().startTime.Value;
				}
			}
			else if (e.Column.ColumnName.Equals("Location"))
			{
				int locid = (int)dr["Location"];
				if (!locid.Equals(sc.newAppt.locid))
				{
					// If the id is not found in the task's location list, sc.loc becomes null and
					// Loc. Name keeps its old text.
					NORMETOLocation cl_in = new NORMETOLocation(locid);
					NORMETOLocation cl = ValneVo.SearchList_GetFirstMatching(cl_in, taskData.locList, NORMETOLocation.CompareLocid());
					sc.newAppt.locid = locid;
					sc.loc = cl;
					if (cl != null)
					{
						dr["Loc. Name"] = cl.name;
					}
					hasChanged = true;
				}
			}
			else if (e.Column.ColumnName.Equals("Employee"))
			{
				int empid = (int)dr["Employee"];
				int curr = sc.newAppt.empid;
				if (!empid.Equals(curr))
				{
					hasChanged = true;
					Employee emp_p = null;
					// Id 0 means no employee, so no lookup is made and the hidden name becomes
					// empty.
					if (empid > 0)
					{
						Employee emp_in = new Employee();
						emp_in.empid = empid;
						emp_p = ValneVo.SearchList_GetFirstMatching(emp_in, taskData.empList, Employee.CompareEmpid());
					}
					sc.newAppt.empid = empid;
					sc.emp = emp_p;
					dr["Emp. Name"] = emp_p != null ? emp_p.getProName() : String.Empty;
				}
			}
			else if (e.Column.ColumnName.Equals("Appt. Notes"))
			{
				string newString = (string)e.Row["Appt. Notes"];
				if (!String.Equals(newString, sc.newAppt.notes))
				{
					hasChanged = true;
					sc.newAppt.notes = newString;
				}
			}

			if (hasChanged)
			{
				// Only a parent of type schedPage_confCorr is asked to recheck conflicts; with any
				// other parent the change stays in the wrapper alone.
				if (this.Parent != null)
				{
					if (this.Parent is schedPage_confCorr)
					{
						schedPage_confCorr parent = (schedPage_confCorr)this.Parent;
						parent.checkForConflicts(sc);
					}
				}
			}

			this.myTable.ColumnChanged += this.myTable_ColumnChanged;
		}

		/// <summary>
		/// Editing is cancelled for rows without a wrapper and for the read-only columns listed
		/// below, leaving date, times, location, employee and notes editable.
		/// </summary>
		private void this_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			DataGridViewColumn dgvc = this.Columns[e.ColumnIndex];
			DataGridViewCell dc = this.Rows[e.RowIndex].Cells[e.ColumnIndex];

			SchedConfWrap sc = getSchedConfWrap(e.RowIndex);
			if (sc == null)
			{
				e.Cancel = true;
			}

			if ((dgvc.Name.EndsWith("Appt. ID")) ||
				(dgvc.Name.Equals("Patient")) || (dgvc.Name.Equals("Emp. Schedule")) ||
				(dgvc.Name.Equals("Status")) || (dgvc.Name.Equals("Type")) ||
				(dgvc.Name.Equals("Modified")) || (dgvc.Name.Equals("Outside Save")))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Sorts through the hidden key columns, then restyles, since cell styles are set per grid
		/// row and do not follow the data.
		/// </summary>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			string current = this.Columns[e.ColumnIndex].DataPropertyName;
			current = getSortColumnName(current);

			if (!EvvoNixTable.sort(this.myTable, current, ref this.myTable_lastSortType,
				ref this.myTable_lastSortColumnName, out this.myTable))
			{
				return;
			}

			this.myTable.ColumnChanged -= this.myTable_ColumnChanged;
			reloadGridUi();
			this.myTable.ColumnChanged += this.myTable_ColumnChanged;
		}

		/// <summary>
		/// Detached first because base.OnCellEndEdit raises CellEndEdit again, which would call
		/// this handler recursively.
		/// </summary>
		private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			this.CellEndEdit -= this.this_CellEndEdit;

			base.OnCellEndEdit(e);
			DataGridViewRow dgvr = this.Rows[e.RowIndex];
			DataRow dr = ((DataRowView)dgvr.DataBoundItem).Row;
			DataGridViewCell dc = dgvr.Cells[e.ColumnIndex];
			SchedConfWrap sc = getSchedConfWrap(dr);

			string column = this.Columns[e.ColumnIndex].DataPropertyName;

			if ((column.Equals("Start Time") || column.Equals("End Time")) && (sc != null))
			{
				string startTime = EvvoNixRow.getStringValueForColumn(dr, column);
				// Text that is not a valid time is put back from the appointment's current start
				// or computed end, so the cell never keeps a value that cannot be parsed.
				if (!DateTimeHelpers.Parse(startTime, timeFormat).HasValue)
				{
					if (column.Equals("Start Time"))
					{
						dr[column] = sc.newAppt.time.Value.ToString(timeFormat);
					}
					else if (column.Equals("End Time"))
					{
						dr[column] = sc.newAppt.time.Value.AddMinutes(sc.newAppt.duration).ToString(timeFormat);
					}
				}
				// Called directly with the marker sender, which is the only path where start and
				// end time changes are accepted; the handler reads the row value, so a null
				// proposed value is fine here.
				myTable_ColumnChanged(
					new DataTableColumnChangedWrap(true),
					new DataColumnChangeEventArgs(dr, myTable.Columns[column], null));
			}

			this.CellEndEdit += this.this_CellEndEdit;
		}

		/// <summary>
		/// Passes false to the GridField overload that takes an extra flag, in place of the
		/// standard mouse-down handling.
		/// </summary>
		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseDown(e, false);
		}
	}
}
