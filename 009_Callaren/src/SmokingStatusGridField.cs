/*
 * Shows an account's smoking-status records in a date grid and, while the grid is editable, saves
 * each edit as it is made. setup defines a zero-width FID column, two coded drop-downs and four
 * date columns. reload fills the table either from the data handler, recording a View audit entry,
 * or from a list passed in for read-only display. myTable_RowChanged turns a dated row that has a
 * code into a smokingStatusWrapper, saves it and writes the resulting fid back into FID, and
 * removeRowExtended deletes by that fid. Whenever the class writes to the table itself, it
 * detaches the handler first so that its own writes are not saved again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	public class SmokingStatusGridField : DatedGridField {
		/// <summary>
		/// Account that loaded records belong to and that saved rows are attached to. It can be
		/// changed after construction, and reload uses whatever value it holds at the time of the
		/// call.
		/// </summary>
		int acctid;
		/// <summary>
		/// Records supplied by the caller, possibly null. reload displays this list only in
		/// read-only mode.
		/// </summary>
		List<smokingStatusWrapper> smokingStatusWrapList;

		IContainer components = null;

		public int Acctid {
			get { return this.acctid; }
			set { this.acctid = value; }
		}

		public SmokingStatusGridField()
			: base(true) {
			this.donotsave = true;
			// This constructor attaches the save handler unconditionally, while the three-argument
			// constructor attaches it only when the grid is editable.
			this.myTable.RowChanged += new DataRowChangeEventHandler(this.myTable_RowChanged);
			if (!RensaFen.DesignMode()) this.setup();
		}

		public SmokingStatusGridField(int acctid)
			: this(acctid, null, false) {
		}

		public SmokingStatusGridField(int acctid, List<smokingStatusWrapper> smokingStatusWrapList, bool readOnly)
			: base(true, true, readOnly) {
			this.donotsave = true;
			this.acctid = acctid;
			this.smokingStatusWrapList = smokingStatusWrapList;

			// A read-only grid never gets the handler, so edits made in it are not saved. reload
			// detaches and reattaches on the same flag, so the subscription stays balanced.
			if(!this.readOnly) this.myTable.RowChanged += new DataRowChangeEventHandler(this.myTable_RowChanged);
			if (!RensaFen.DesignMode()) this.setup();
		}

		public override void setup() {
			// Without an admin session no columns are created at all.
			if (NORMETOAdmin.Admin != null) {
				base.setup();

				serialDataGridViewColumn cell = null;
				// FID holds the stored record id as text and is empty for rows that have not been
				// saved yet.
				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "FID", "FID", string.Empty, false);
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 250, "Code", "Code", RensaFen.DesignMode() ? null : SelectableItem.getSmokingStatusDescSortedArr(), true);
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 250, "Code (AOA)", "Code (AOA)", RensaFen.DesignMode() ? null : SelectableItem.getTobaccoUserArr(), true);
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Obs. Start Date", "Obs. Start Date", string.Empty, true);
				// These formats must match the strings reload writes and the formats
				// myTable_RowChanged parses with; otherwise edited dates would not round-trip.
				cell.dateFormat = "MM/dd/yyyy h:mm tt";
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "Obs. End Date", "Obs. End Date", string.Empty, true);
				cell.dateFormat = "MM/dd/yyyy h:mm tt";
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 100, "Start Date", "Start Date", string.Empty, true);
				cell.dateFormat = "MM/dd/yyyy";
				base.addserialDGVC(cell);

				cell = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 100, "End Date", "End Date", string.Empty, true);
				cell.dateFormat = "MM/dd/yyyy";
				base.addserialDGVC(cell);
			}
		}

		public void reload() {
			// The handler is detached while rows are loaded, because otherwise each Rows.Add would
			// raise RowChanged and save the record straight back.
			if(!readOnly) this.myTable.RowChanged -= new DataRowChangeEventHandler(this.myTable_RowChanged);

			this.myTable.Rows.Clear();

			List<smokingStatusWrapper> smokingStatuses = null;

			if (!readOnly) {
				AuditLog_RecordAction.AddWrapper auditLogWrapper = null;
				// Editable mode fetches the account's records and logs the view using the audit
				// wrapper that the fetch returns.
				smokingStatuses = smokingStatusWrapper.DataHandler.DataHandlerProp.getSmokingStatusList(acctid, true, out auditLogWrapper);
				AuditLog_RecordAction.convertAndAdd(
					auditLogWrapper, NORMETOAdmin.DataActionType.View, "Displaying Smoking Status in grid", null, null);
			}
			else {
				if (!readOnly && ValneVo.NotNullOrEmpty(this.smokingStatusWrapList) && AuditLog_Status.auditLogIsEnabled()) {
					AuditLog_RecordAction auditLogAction = new AuditLog_RecordAction(this.acctid, null, false, null, null, "ehr_file", 0, NORMETOAdmin.DataType.SmokingStatus, NORMETOAdmin.DataActionType.View);
					auditLogAction.description = "Displaying Smoking Status in grid";
					AuditLog_RecordAction.add(auditLogAction);
				}

				// In read-only mode the caller's list is shown as it is, with no fetch.
				smokingStatuses = this.smokingStatusWrapList;
			}

			if (ValneVo.NotNullOrEmpty(smokingStatuses)) {
				foreach (smokingStatusWrapper ssw in smokingStatuses) {
					DataRow newRow = this.myTable.NewRow();
					// FID is kept as a string because myTable_RowChanged compares it as a string
					// after saving.
					newRow["FID"] = ssw.fid.ToString();

					if (ssw.SmokingStatus != null) {
						if (ssw.SmokingStatus.code != null) newRow["Code"] = ssw.SmokingStatus.code;
						if (ssw.SmokingStatus.code2 != null) newRow["Code (AOA)"] = ssw.SmokingStatus.code2;
						if (ssw.SmokingStatus.obsStartDateTime.HasValue) newRow["Obs. Start Date"] = ssw.SmokingStatus.obsStartDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
						if (ssw.SmokingStatus.obsEndDateTime.HasValue) newRow["Obs. End Date"] = ssw.SmokingStatus.obsEndDateTime.Value.ToString("MM/dd/yyyy h:mm tt");
						if (ssw.SmokingStatus.startDateTime.HasValue) newRow["Start Date"] = ssw.SmokingStatus.startDateTime.Value.ToString("MM/dd/yyyy");
						if (ssw.SmokingStatus.endDateTime.HasValue) newRow["End Date"] = ssw.SmokingStatus.endDateTime.Value.ToString("MM/dd/yyyy");
					}

					this.myTable.Rows.Add(newRow);
				}
			}

			if (!readOnly) this.myTable.RowChanged += new DataRowChangeEventHandler(this.myTable_RowChanged);
		}

		private void myTable_RowChanged(object sender, DataRowChangeEventArgs e) {
			DataRow row = e.Row;
			// Events raised while the table is empty are ignored.
			if (this.myTable.Rows.Count < 1) return;

			bool found = false;
			foreach (DataRow myRow in this.myTable.Rows)
				if (row == myRow) {
					found = true;
					break;
				}
			// Events for rows that are no longer in the table, such as a row that was just
			// removed, are ignored.
			if (!found) return;

			int fid = 0;
			string fidAsString = EvvoNixRow.getStringValueForColumn(row, "FID");
			// An empty or unparsable FID leaves 0, and a negative value is clamped to 0, so such a
			// row is saved with fid 0.
			int.TryParse(fidAsString, out fid);
			if (fid < 0) fid = 0;

			DateTime date = DateTime.Today;
			// A row whose Date is still empty is not saved; the else branch stamps today's date on
			// it instead.
			if (!string.IsNullOrEmpty(row["Date"].ToString())) {
				DateTime.TryParse(row["Date"].ToString(), out date);
				string code = EvvoNixRow.getStringValueForColumn(row, "Code");
				string code2 = EvvoNixRow.getStringValueForColumn(row, "Code (AOA)");

				// A row with neither code set is left unsaved, even if it has dates.
				if ((!string.IsNullOrEmpty(code)) || (!string.IsNullOrEmpty(code2))) {
					string obsStartDateAsString = EvvoNixRow.getStringValueForColumn(row, "Obs. Start Date");
					DateTime? obsStartDate = DateTimeHelpers.Parse(obsStartDateAsString, "MM/dd/yyyy h:mm tt");

					string obsEndDateAsString = EvvoNixRow.getStringValueForColumn(row, "Obs. End Date");
					DateTime? obsEndDate = DateTimeHelpers.Parse(obsEndDateAsString, "MM/dd/yyyy h:mm tt");

					string startDateAsString = EvvoNixRow.getStringValueForColumn(row, "Start Date");
					DateTime? startDate = DateTimeHelpers.Parse(startDateAsString, "MM/dd/yyyy");

					string endDateAsString = EvvoNixRow.getStringValueForColumn(row, "End Date");
					DateTime? endDate = DateTimeHelpers.Parse(endDateAsString, "MM/dd/yyyy");

					MedRecSmokingStatus medRecSmokingStatus = new MedRecSmokingStatus(code, code2, obsStartDate, obsEndDate, startDate, endDate);
					smokingStatusWrapper ssw = new smokingStatusWrapper(medRecSmokingStatus, this.acctid, null);
					ssw.fid = fid;
					ssw.save();

					bool doesNotHaveFid = true;
					// If FID is DBNull or not a string, the flag stays true and the fid is
					// written. For example, a new row with an empty FID is saved as fid 0, and if
					// save leaves ssw.fid at 57, FID becomes "57".
					if (row != null && !(row["FID"] is DBNull) && row["FID"] is string)
						doesNotHaveFid = !(string.Equals(ssw.fid.ToString(), (string)row["FID"]));

					if (doesNotHaveFid) {
						// Without detaching, this write would raise RowChanged again and repeat
						// the save.
						this.myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
						row["FID"] = ssw.fid.ToString();
						this.myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
					}
				}
			}
			else {
				this.myTable.RowChanged -= new DataRowChangeEventHandler(myTable_RowChanged);
				// Stamping the date does not save the row; a later change to a row that has a code
				// does.
				row["Date"] = this.format(date);
				this.myTable.RowChanged += new DataRowChangeEventHandler(myTable_RowChanged);
			}
		}

		protected override void removeRowExtended(int rowIndex) {
			// Nothing is deleted from storage during disposal or in read-only mode.
			if (disposalStarted) return;
			if (this.readOnly) return;

			DataRow row = null;
			try {
				// An out-of-range index, or a DataSource that is not a BindingSource over a
				// DataTable, throws here. The exception is swallowed and row stays null, so
				// nothing is deleted.
				row = ((DataTable)((BindingSource)this.DataSource).DataSource).Rows[rowIndex];
			}
			catch (Exception) { }

			int fid = 0;
			if (row != null) {
				string fidAsString = EvvoNixRow.getStringValueForColumn(row, "FID");
				int.TryParse(fidAsString, out fid);
			}

			// Only saved rows carry a positive fid; unsaved rows simply leave the grid.
			if (fid > 0) {
				NORMETOAdmin.Admin.removeEHRFile(fid, NORMETOAdmin.DataViewType.SmokingStatus);
			}
		}
		public override void addOldData(DateTime date, string serializedDataTable) {
			//do nothing
		}
		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e) {
			if (disposalStarted) return;

			if (base.Columns[base.CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn && e.Control is ComboBox) {
				ComboBox cb = e.Control as ComboBox;
				// The grid reuses its combo editing control across cells, so the handler is
				// removed before it is added to keep it from firing more than once per selection.
				cb.SelectionChangeCommitted -= new EventHandler(onCellValueChanged);
				cb.SelectionChangeCommitted += new EventHandler(onCellValueChanged);
			}
			base.OnEditingControlShowing(e);
		}
		private void onCellValueChanged(object sender, EventArgs e) {
			// Only the Code column reacts; picking a value in Code (AOA) does nothing here.
			if (base.Columns[base.CurrentCell.ColumnIndex].Name == "Code") {
				ComboBox myCB = (ComboBox)sender;
				// The chosen text is pushed into the cell right away instead of waiting for the
				// edit to end.
				base.CurrentCell.Value = ((DataGridViewComboBoxEditingControl)sender).EditingControlFormattedValue;
				SelectableItem si = (SelectableItem)myCB.SelectedItem;

				if (si == null) return;

				CalendarCell dtp = base["Obs. Start Date", base.CurrentCell.RowIndex] as CalendarCell;
				// Choosing a code fills an empty observation start with the current time.
				if (string.IsNullOrEmpty(dtp.Value.ToString())) dtp.Value = DateTime.Now;
			}
		}

		protected override void Dispose(bool disposing) {
			// Only the components container is disposed here; everything else is left to the base
			// class.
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
