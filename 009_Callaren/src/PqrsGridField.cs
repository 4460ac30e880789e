/*
 * A grid control for viewing and editing a PqrsPresetCollection, one row per PqrsPreset.
 * loadPreset turns each preset into a row and puts the text Empty or None where a value is
 * missing. The code-range and date columns cannot be typed into. A mouse-up on one of them opens a
 * modal dialog, and that dialog reports back through codesEdited_target or effDateStartEnd_edited
 * with the cell's grid position. savePreset reads the rows back, validates them with
 * checkCodeRangeCollCell and checkAgeCells, and rebuilds defaultColl in place, so loadPreset and
 * savePreset share that object. Saving needs the parent control to contain a TextBox named
 * presetNameTB.
 */
namespace Callaren
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.OleDb;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	using System.ComponentModel;

	using normeto.libs;
	using normeto.opti.utilities;

	public class PqrsGridField : DataGridView
	{
		//Declarations

		private NORMETOAdmin admin;

		public PqrsPresetBundle defaultBundle;

		/// <summary>
		/// The collection last loaded or saved. savePreset clears and refills its defaultList in
		/// place, so an object passed to loadPreset is changed by a later save.
		/// </summary>
		public PqrsPresetCollection defaultColl;

		public DataTable defaultDT;
		/// <summary>
		/// Cell under the right-click that opened the context menu. removeRow(sender, e) later uses
		/// its RowIndex to pick the row to delete.
		/// </summary>
		protected DataGridViewCell cmcell = null;

		//Constructors
		private IContainer components = null;

		public PqrsGridField(NORMETOAdmin admin)
		{
			// Adding rows is switched off while the grid is built and switched on again at the end
			// of the constructor, after every column and handler is in place.
			AllowUserToAddRows = false;
			//Assignment
			this.admin = admin;

			//Declaration
			DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
			DataGridViewTextBoxColumn tbColumnMeasureDesc = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnMeasureCode = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnMinAge = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnMaxAge = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnDiagCodes = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnBillingCodes = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnConflictBillingCodes = new DataGridViewTextBoxColumn();
			DataGridViewTextBoxColumn tbColumnEffectiveStartEndDate = new DataGridViewTextBoxColumn();

			//Formatting
			tbColumnEffectiveStartEndDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

			//Content
			checkBoxColumn.HeaderText = "Enabled";
			tbColumnMeasureDesc.HeaderText = "Measure Description";
			tbColumnMeasureCode.HeaderText = "Measure Code";
			tbColumnMinAge.HeaderText = "Minimum Age";
			tbColumnMaxAge.HeaderText = "Maximum Age";
			tbColumnDiagCodes.HeaderText = "Diagnosis Codes";
			tbColumnBillingCodes.HeaderText = "Billing Codes";
			tbColumnConflictBillingCodes.HeaderText = "Conflict Billing Codes";
			tbColumnEffectiveStartEndDate.HeaderText = "Effective Start/End Date";

			// These Names are the keys that savePreset, this_rowAdded, dgv_CellBeginEdit and
			// this_cellMouseUp use to look up cells, so a rename must be made in all of them.
			checkBoxColumn.Name = "Enabled";
			tbColumnMeasureDesc.Name = "MeasureDesc";
			tbColumnMeasureCode.Name = "MeasureCode";
			tbColumnMinAge.Name = "MinimumAge";
			tbColumnMaxAge.Name = "MaximumAge";
			tbColumnDiagCodes.Name = "DiagnosisCodes";
			tbColumnBillingCodes.Name = "BillingCodes";
			tbColumnConflictBillingCodes.Name = "ConflictBillingCodes";
			tbColumnEffectiveStartEndDate.Name = "EffectiveStartEndDate";

			// The order of these Add calls fixes the column indexes that loadPreset writes to,
			// objs[0] to objs[8].
			Columns.Add(checkBoxColumn);
			Columns.Add(tbColumnMeasureDesc);
			Columns.Add(tbColumnMeasureCode);
			Columns.Add(tbColumnMinAge);
			Columns.Add(tbColumnMaxAge);
			Columns.Add(tbColumnDiagCodes);
			Columns.Add(tbColumnBillingCodes);
			Columns.Add(tbColumnConflictBillingCodes);
			Columns.Add(tbColumnEffectiveStartEndDate);


			CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrentCellDirtyStateChanged);
			CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
			CellMouseUp += new DataGridViewCellMouseEventHandler(this.this_cellMouseUp);
			RowsAdded += new DataGridViewRowsAddedEventHandler(this.this_rowAdded);

			// Turned on only once the columns and RowsAdded handler exist, so the blank entry row
			// is created against the full column set.
			AllowUserToAddRows = true;
		}

		public void removeAllRows()
		{
			Rows.Clear();
		}

		public void reset()
		{
			this.removeAllRows();
			this.defaultColl = new PqrsPresetCollection();
		}

		public void loadPreset(PqrsPresetCollection defaultColl)
		{

			// A null collection leaves both the rows and defaultColl untouched.
			if (defaultColl == null)
				return;

			this.removeAllRows();

			this.defaultColl = defaultColl;

			object[] objs;

			foreach (PqrsPreset present in this.defaultColl.defaultList)
			{
				// The array is sized to the column count so that CreateCells gets one value per
				// column, by position.
				objs = new object[this.Columns.Count];
				objs[0] = present.enabled;
				objs[1] = present.measureDescription;
				// A missing collection shows the text Empty. checkCodeRangeCollCell rejects that
				// text because it is not a CodeRangeCollection, so the row fails on save until
				// codes are picked.
				if (present.measureBillCodeRangeColl == null)
					objs[2] = "Empty";
				else
				{
					present.measureBillCodeRangeColl.refreshOwningCodeRangeInConditions();
					objs[2] = present.measureBillCodeRangeColl;
				}

				// minimumAge2 takes priority. With minimumAge2 = 18.5 and minimumAge = 18, the
				// cell shows 18.5.
				if (present.minimumAge2 != null)
					objs[3] = present.minimumAge2.Value;
				else if (present.minimumAge != null)
					objs[3] = present.minimumAge.Value;
				else
					objs[3] = "";

				if (present.maximumAge == null)
					objs[4] = "";
				else
					objs[4] = present.maximumAge.Value;

				if (present.triggerDiagCodeRangeColl == null)
					objs[5] = "Empty";
				else
					objs[5] = present.triggerDiagCodeRangeColl;

				if (present.triggerBillCodeRangeColl == null)
					objs[6] = "Empty";
				else
					objs[6] = present.triggerBillCodeRangeColl;

				if (present.conflictBillCodeRangeColl == null)
					objs[7] = "Empty";
				else
					objs[7] = present.conflictBillCodeRangeColl;

				if (present.effectiveDateStartEnd != null)
					objs[8] = present.effectiveDateStartEnd;
				else
					objs[8] = "None";

				DataGridViewRow row = new DataGridViewRow();

				// RowsAdded is detached around the Add because this_rowAdded forces Enabled to
				// true, which would overwrite the preset's own enabled value.
				this.RowsAdded -= new DataGridViewRowsAddedEventHandler(this_rowAdded);
				row.CreateCells(this, objs);
				this.Rows.Add(row);
				this.RowsAdded += new DataGridViewRowsAddedEventHandler(this_rowAdded);
			}
		}

		/// <summary>
		/// clicked decides whether a missing name pops up a warning, and ignoreName skips the name
		/// check entirely. success comes back false, and the method returns null, on a missing name
		/// or any invalid row.
		/// </summary>
		public PqrsPresetCollection savePreset(Boolean clicked, Boolean ignoreName, ref Boolean success)
		{
			success = true;
			if (!ignoreName)
			{
				// The cast and lookup assume the parent holds a TextBox named presetNameTB.
				TextBox tb = (TextBox)Parent.Controls["presetNameTB"];
				if (tb.Text.Equals(""))
				{
					if (clicked)
					{
						MessageBox.Show("Please enter a PQRS default name before saving the preset.", "Warning");
					}
					success = false;
					return null;
				}

			}

			if (defaultColl == null)
				defaultColl = new PqrsPresetCollection(((TextBox)Parent.Controls["presetNameTB"]).Text, new List<PqrsPreset>());


			if (defaultColl.name == null)
				defaultColl.name = ((TextBox)Parent.Controls["presetNameTB"]).Text;


			// The old list is emptied before validation, so after a failed save defaultColl holds
			// only the rows that passed.
			if (defaultColl.defaultList != null)
				if (defaultColl.defaultList.Count > 0)
					defaultColl.defaultList.Clear();

			defaultColl.name = ((TextBox)Parent.Controls["presetNameTB"]).Text;

			StringBuilder errors = new StringBuilder();
			Boolean error = false;
			// Becomes true once a row has been added to the list. It lets trailing blank rows,
			// such as the new-entry row, be skipped instead of reported.
			Boolean allCodesInLastRow = false;
			for (int i = 0; i < this.Rows.Count; i++)
			{
				DataGridViewRow row = this.Rows[i];
				DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
				DataGridViewTextBoxCell ageMeasureDescCell = (DataGridViewTextBoxCell)row.Cells["MeasureDesc"];
				DataGridViewTextBoxCell ageMeasureCodeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];
				DataGridViewTextBoxCell minAgeCell = (DataGridViewTextBoxCell)row.Cells["MinimumAge"];
				DataGridViewTextBoxCell maxAgeCell = (DataGridViewTextBoxCell)row.Cells["MaximumAge"];
				DataGridViewTextBoxCell diagCodeCell = (DataGridViewTextBoxCell)row.Cells["DiagnosisCodes"];
				DataGridViewTextBoxCell billCodeCell = (DataGridViewTextBoxCell)row.Cells["BillingCodes"];
				DataGridViewTextBoxCell conflictBillCodeCell = (DataGridViewTextBoxCell)row.Cells["ConflictBillingCodes"];
				DataGridViewTextBoxCell dateCell = (DataGridViewTextBoxCell)row.Cells["EffectiveStartEndDate"];

				Boolean codesCheck = checkCodeRangeCollCell(ageMeasureCodeCell);

				Double? minAgeDouble = null;
				Int32? maxAgeInt = null;
				Boolean agesCheck = checkAgeCells(minAgeCell, maxAgeCell, ref minAgeDouble, ref maxAgeInt);
				Boolean diagsCheck = checkCodeRangeCollCell(diagCodeCell);
				Boolean billCheck = checkCodeRangeCollCell(billCodeCell);
				DateTimeStartEnd dateTimeStartEnd = null;
				if (dateCell.Value != null)
					if (dateCell.Value is DateTimeStartEnd)
						dateTimeStartEnd = (DateTimeStartEnd)dateCell.Value;

				// A row that fails all four checks is skipped silently only when an earlier row
				// was saved and it is not the first row. Example: row 1 valid and row 2 blank,
				// then row 2 is skipped. If row 1 is blank, it is reported as an error.
				if (!codesCheck && !agesCheck && !diagsCheck && !billCheck && allCodesInLastRow && i != 0)
				{
					continue;
				}

				Boolean rowError = false;
				StringBuilder rowError2 = new StringBuilder();
				if (!codesCheck)
				{
					rowError2.Append("Measure Codes: ").Append("Must contain at least one Billing Code").Append(Environment.NewLine);
					rowError = true;
				}
				if (!agesCheck)
				{
					rowError2.Append("Min and Max Age: ").Append("Must contain a minimum age, and the maximum age must be less than the minimum age").Append(Environment.NewLine);
					rowError = true;
				}
				if (!diagsCheck)
				{
					rowError2.Append("Diagnosis Codes: ").Append("Must contain at least one Diagnosis Code or set to all").Append(Environment.NewLine);
					rowError = true;
				}
				if (!billCheck)
				{
					rowError2.Append("Billing Codes: ").Append("Must contain at least one Billing Code or set to all").Append(Environment.NewLine);
					rowError = true;
				}
				if (rowError)
				{
					// Index + 1 gives one-based numbers, so the grid's third row is reported as
					// Row 3.
					errors.Append("Row ").Append(row.Index + 1).Append(" Errors:").Append(Environment.NewLine).Append(rowError2.ToString());
					success = false;
					// An invalid row adds nothing to defaultList, but the loop goes on so that
					// every row's errors are collected.
					continue;
				}

				// A value of the wrong type, such as the Empty or None placeholder text, becomes
				// null here instead of being cast.
				String measureDesc = null;
				if (ageMeasureDescCell.Value != null)
					if (ageMeasureDescCell.Value is String)
						measureDesc = (String)ageMeasureDescCell.Value;

				CodeRangeCollection measureCodeColl = null;
				if (ageMeasureCodeCell.Value != null)
				{
					if (ageMeasureCodeCell.Value is CodeRangeCollection)
						measureCodeColl = (CodeRangeCollection)ageMeasureCodeCell.Value;
				}

				CodeRangeCollection diagCodeColl = null;
				if (diagCodeCell.Value != null)
				{
					if (diagCodeCell.Value is CodeRangeCollection)
						diagCodeColl = (CodeRangeCollection)diagCodeCell.Value;
				}

				CodeRangeCollection billCodeColl = null;
				if (billCodeCell.Value != null)
				{
					if (billCodeCell.Value is CodeRangeCollection)
						billCodeColl = (CodeRangeCollection)billCodeCell.Value;
				}

				CodeRangeCollection conflictBillCodeColl = null;
				if (conflictBillCodeCell.Value != null)
				{
					if (conflictBillCodeCell.Value is CodeRangeCollection)
						conflictBillCodeColl = (CodeRangeCollection)conflictBillCodeCell.Value;
				}

				CodeRangeCollection conflictDiagCodeColl = null;

				// The cast expects Enabled to hold a Boolean, which this_rowAdded and loadPreset
				// both set.
				PqrsPreset preset = new PqrsPreset(
					(Boolean)cbCell.Value,
					measureDesc,
					measureCodeColl,
					minAgeDouble,
					maxAgeInt,
					diagCodeColl,
					billCodeColl,
					conflictBillCodeColl,
					conflictDiagCodeColl,
					dateTimeStartEnd
					);

				defaultColl.defaultList.Add(preset);
				allCodesInLastRow = true;
			}

			if (success)
				return defaultColl;
			else
			{
				// Every row's errors are shown together in one message box.
				MessageBox.Show(errors.ToString(), "Contains Errors");
				return null;
			}

		}

		/// <summary>
		/// The override does not call the base method, so a cell value the column cannot format
		/// raises neither the DataError event nor the default error dialog.
		/// </summary>
		protected override void OnDataError(Boolean displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Columns holding code collections or date ranges cannot be typed into. They are edited
		/// only through the dialogs opened in this_cellMouseUp.
		/// </summary>
		public void dgv_CellBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
		{
			DataGridViewColumn column = this.Columns[e.ColumnIndex];
			if (column != null)
			{
				if (column.Name.Equals("MeasureCode") ||
					column.Name.Equals("DiagnosisCodes") ||
					column.Name.Equals("BillingCodes") ||
					column.Name.Equals("EffectiveStartEndDate") ||
					column.Name.Equals("ConflictBillingCodes"))
					e.Cancel = true;
			}
		}

		public void this_cellMouseUp(Object sender, DataGridViewCellMouseEventArgs e)
		{
			// Header cells give index -1 and are ignored here, as is any index past the last row
			// or column.
			if (e.RowIndex > this.Rows.Count - 1 || e.RowIndex < 0 || e.ColumnIndex > this.Columns.Count - 1 || e.ColumnIndex < 0)
				return;

			// The handler is detached until the dialog has closed and is attached again at the
			// end, so it cannot run again in the meantime.
			this.CellMouseUp -= new DataGridViewCellMouseEventHandler(this_cellMouseUp);

			DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];

			CodeRangeCollection codeRangeColl = null;
			if (cell.Value != null)
			{
				if (cell.Value is CodeRangeCollection)
					codeRangeColl = (CodeRangeCollection)cell.Value;
			}
            
			if (cell is DataGridViewTextBoxCell)
			{
				pqrs_editCodes edit = null;
				// Both dialogs get a Point with the column as X and the row as Y. The callbacks
				// read it back as Rows[Y].Cells[X] to find the cell to update.
				EventHandler<CodeRangeCollEventArgs> e3 = new EventHandler<normeto.libs.CodeRangeCollEventArgs>(codesEdited_target);
				if (cell.OwningColumn.Name.Equals("MeasureCode"))
				{
					// Only the measure-code dialog also gets a code subtype. The other code
					// columns differ only in their Boolean flags and code type.
					edit = new pqrs_editCodes(
						admin,
						CodeGridField.Mode.Normal,
						false,
						false,
						new CodeType.Type?(CodeType.Type.Billing),
						new CodeType.SubType?(CodeType.SubType.PqrsMeasure),
						codeRangeColl,
						e3,
						new Point(cell.ColumnIndex, cell.RowIndex)
						);
					edit.ShowDialog();
				}
				else if (cell.OwningColumn.Name.Equals("DiagnosisCodes"))
				{
					edit = new pqrs_editCodes(
						admin,
						CodeGridField.Mode.Normal,
						true,
						true,
						new CodeType.Type?(CodeType.Type.Diagnosis),
						codeRangeColl,
						e3,
						new Point(cell.ColumnIndex, cell.RowIndex)
						);
					edit.ShowDialog();

				}
				else if (cell.OwningColumn.Name.Equals("BillingCodes"))
				{
					edit = new pqrs_editCodes(
					admin,
					CodeGridField.Mode.Normal,
					true,
					true,
					new CodeType.Type?(CodeType.Type.Billing),
					codeRangeColl,
					e3,
					new Point(cell.ColumnIndex, cell.RowIndex)
					);
					edit.ShowDialog();
				}
				else if (cell.OwningColumn.Name.Equals("ConflictBillingCodes"))
				{
					edit = new pqrs_editCodes(
					admin,
					CodeGridField.Mode.Normal,
					false,
					true,
					new CodeType.Type?(CodeType.Type.Billing),
					codeRangeColl,
					e3,
					new Point(cell.ColumnIndex, cell.RowIndex)
					);
					edit.ShowDialog();
				}
				else if (cell.OwningColumn.Name.Equals("EffectiveStartEndDate"))
				{
					DateTimeStartEnd dateTimeStartEnd = null;
					DataGridViewTextBoxCell cellSE = (DataGridViewTextBoxCell)cell.OwningRow.Cells["EffectiveStartEndDate"];
					if (cellSE.Value != null)
						if (cellSE.Value is DateTimeStartEnd)
							dateTimeStartEnd = (DateTimeStartEnd)cellSE.Value;

					EventHandler<DateTimeStartEndEventArgs> e4 = new EventHandler<DateTimeStartEndEventArgs>(effDateStartEnd_edited);
					dateTimeForm dform = new dateTimeForm(dateTimeStartEnd,
						e4,
						new Point(cell.ColumnIndex, cell.RowIndex)
						);

					dform.ShowDialog();
				}
			}

			// Commits any edit still pending before the handler is attached again.
			this.EndEdit();
			this.CellMouseUp += new DataGridViewCellMouseEventHandler(this_cellMouseUp);
		}

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			try
			{
				// A right-click on a data row selects it, remembers the clicked cell in cmcell,
				// and shows a menu with a single Remove Row item.
				if (MouseButtons.Right.Equals(e.Button))
				{
					Int32 currentMouseOverRow = e.RowIndex;
					// A row index of -1 is the column header, which gets no menu.
					if (currentMouseOverRow != -1)
					{
						Rows[currentMouseOverRow].Selected = true;
						this.cmcell = Rows[currentMouseOverRow].Cells[e.ColumnIndex];
						ContextMenu m = new ContextMenu();
						MenuItem removeRow = new MenuItem("Remove Row", new EventHandler(this.removeRow));
						m.MenuItems.Add(removeRow);

						// e.Location is relative to the cell, so it is added to the cell's
						// position. Example: a cell at (100, 40) clicked at (5, 3) puts the menu
						// at (105, 43).
						System.Drawing.Rectangle r = this.GetCellDisplayRectangle(this.cmcell.ColumnIndex, this.cmcell.RowIndex, false);
						m.Show(this, new System.Drawing.Point(r.Location.X + e.Location.X, r.Location.Y + e.Location.Y));
					}
				}
				base.OnCellMouseDown(e);
			}
			catch (System.Exception) { }
		}

		protected void removeRow(System.Object sender, System.EventArgs e)
		{
			// Only a Yes answer removes the row. No and Cancel just refresh the grid.
			if (this.cmcell != null &&
				DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove this row?",
				"Remove Row",
				MessageBoxButtons.YesNoCancel)))
			{
				this.removeRow(this.cmcell.RowIndex);
				ClearSelection();
				// Raises TextChanged so that listeners learn the grid content changed.
				this.OnTextChanged(e);
			}
			this.Refresh();
		}

		public virtual void removeRow(Int32 row)
		{
			try
			{
				// The blank new-entry row cannot be removed. An out-of-range index throws, and the
				// exception is caught below.
				if (row < 0 || Rows[row].IsNewRow) return;
				Rows.RemoveAt(row);
			}
			catch (System.Exception)
			{ }
		}

		public void this_rowAdded(Object sender, DataGridViewRowsAddedEventArgs e)
		{
			this.RowsAdded -= new DataGridViewRowsAddedEventHandler(this_rowAdded);

			DataGridViewRow row = Rows[e.RowIndex];

			DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
			// Every row added while this handler is attached, including the user's new-entry row,
			// starts enabled.
			cbCell.Value = true;

			DataGridViewTextBoxCell ageMeasureCodeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];
			// Placeholders are set only in cells that are still null, so values already placed in
			// the row are kept.
			if (ageMeasureCodeCell.Value == null)
				ageMeasureCodeCell.Value = "Empty";

			DataGridViewTextBoxCell diagCodeCell = (DataGridViewTextBoxCell)row.Cells["DiagnosisCodes"];
			if (diagCodeCell.Value == null)
				diagCodeCell.Value = "Empty";

			DataGridViewTextBoxCell billingCodeCell = (DataGridViewTextBoxCell)row.Cells["BillingCodes"];
			if (billingCodeCell.Value == null)
				billingCodeCell.Value = "Empty";

			DataGridViewTextBoxCell conflictBillingCodeCell = (DataGridViewTextBoxCell)row.Cells["ConflictBillingCodes"];
			if (conflictBillingCodeCell.Value == null)
				conflictBillingCodeCell.Value = "Empty";

			DataGridViewTextBoxCell dateCell = (DataGridViewTextBoxCell)row.Cells["EffectiveStartEndDate"];
			if (dateCell.Value == null)
				dateCell.Value = "None";

			this.RowsAdded += new DataGridViewRowsAddedEventHandler(this_rowAdded);
		}


		private void codesEdited_target(Object sender, CodeRangeCollEventArgs e)
		{
			// A null event, collection or code list leaves the cell unchanged.
			if (e == null)
				return;

			if (e.codeRangeColl == null)
				return;

			if (e.codeRangeColl.codeRangeList == null)
				return;

			// Y selects the row and X the column, matching the Point built in this_cellMouseUp.
			DataGridViewCell cell = this.Rows[e.gridLocation.Y].Cells[e.gridLocation.X];

			if (cell == null)
				return;

			cell.Value = e.codeRangeColl;
		}

		private void effDateStartEnd_edited(Object sender, DateTimeStartEndEventArgs e)
		{

			if (e == null)
				return;

			if (e.dateTimeStartEnd == null)
				return;

			// Same layout as codesEdited_target: Y is the row and X is the column.
			DataGridViewCell cell = this.Rows[e.point.Y].Cells[e.point.X];

			if (cell == null)
				return;

			cell.Value = e.dateTimeStartEnd;

		}

		/// <summary>
		/// Valid only when the cell holds a CodeRangeCollection with at least one range or with
		/// allCodes set. Placeholder strings and null fail.
		/// </summary>
		private Boolean checkCodeRangeCollCell(DataGridViewTextBoxCell tbCell)
		{
			if (tbCell.Value != null)
			{
				if (tbCell.Value is normeto.libs.CodeRangeCollection)
				{
					CodeRangeCollection codeRangeColl = ((CodeRangeCollection)tbCell.Value);
					return codeRangeColl.codeRangeList.NotNullOrEmpty() || codeRangeColl.allCodes;
				}
			}
			return false;
		}

		/// <summary>
		/// The minimum is required and the maximum is optional, but when both are valid the minimum
		/// must be strictly below the maximum. Example: 18 and 65 passes, 18 and blank passes, 65
		/// and 18 fails, 30 and 30 fails, blank and 65 fails. A maximum that fails to parse counts
		/// as absent.
		/// </summary>
		private Boolean checkAgeCells(DataGridViewTextBoxCell minAgeCell, DataGridViewTextBoxCell maxAgeCell, ref Double? minAge, ref Int32? maxAge)
		{
			Boolean minAgeBool = checkAgeCell(minAgeCell, ref minAge);
			Boolean maxAgeBool = checkAgeCell(maxAgeCell, ref maxAge);

			if ((minAgeBool && maxAgeBool))
			{
				if (minAge < maxAge)
					return true;
			}
			else if ((minAgeBool && !maxAgeBool))
				return true;
			return false;
		}

		/// <summary>
		/// A string is accepted when it parses as a number of 0 or more, so "0" passes. A stored
		/// Double or Int32 must be above 0, so the integer 0 fails. age is written only on success.
		/// </summary>
		private Boolean checkAgeCell(DataGridViewTextBoxCell ageCell, ref Double? age)
		{
			Double? a = null;
			if (ageCell.Value != null)
			{
				if (ageCell.Value is String)
				{
					String ageString = (String)ageCell.Value;
					Double aD;
					Boolean valweCheck = Double.TryParse(ageString, out aD);

					if (valweCheck)
					{
						a = aD;
						if (a >= 0)
						{
							age = a;
							return true;
						}
					}
				}
				else if (ageCell.Value is Double)
				{
					a = (Double)ageCell.Value;
					if (a > 0)
					{
						age = a;
						return true;
					}

				}
				else if (ageCell.Value is Int32)
				{
					a = (Int32)ageCell.Value;
					if (a > 0)
					{
						age = a;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A string must parse as a whole number above 0, so "12.5" fails. A stored Double is
		/// always rejected, and age is written only on success.
		/// </summary>
		private Boolean checkAgeCell(DataGridViewTextBoxCell ageCell, ref Int32? age)
		{
			Int32? a = null;
			if (ageCell.Value != null)
			{
				if (ageCell.Value is String)
				{
					String ageString = (String)ageCell.Value;
					Int32 aD;
					Boolean valweCheck = Int32.TryParse(ageString, out aD);

					if (valweCheck)
					{
						a = aD;
						if (a > 0)
						{
							age = a;
							return true;
						}
					}
				}
				else if (ageCell.Value is Int32)
				{
					a = (Int32)ageCell.Value;
					if (a > 0)
					{
						age = a;
						return true;
					}
				}
				else if (ageCell.Value is Double)
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Commits the value as soon as the cell turns dirty, so a checkbox toggle is stored
		/// without leaving the cell.
		/// </summary>
		protected virtual void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (IsCurrentCellDirty)
				this.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion



	}
}
