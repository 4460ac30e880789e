/*
 * Extends the WinForms grid so that a DataGridViewWrapper held in Tag drives its layout.
 * CreateColumns turns the descriptor's column list into columns, each tagged with its own
 * descriptor, and PopulateFields turns nested object lists into rows whose cell kind follows each
 * value's runtime type. Static helpers read and set cells by type or by column spec, and they work
 * on plain DataGridView instances as well. getChanges pairs the rows of two grids by shared cell
 * values and records rows found in only one grid and cells that differ, as a tree of
 * NORMETOControl change records. translateChanges re-targets such a tree onto another pair of
 * grids by index, and both methods poll a ThreadWrapper for cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
    public class NORMETODataGridView : System.Windows.Forms.DataGridView
    {
        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public NORMETODataGridView() { InitializeComponent(); }

        /// <summary>
        /// Registers the grid with the given container so that it is disposed along with it.
        /// </summary>
        public NORMETODataGridView(System.ComponentModel.IContainer container) { container.Add(this); InitializeComponent(); }

        /// <summary>
        /// Meant as a CurrentCellDirtyStateChanged handler. Committing as soon as the cell turns
        /// dirty makes check box and combo box edits raise CellValueChanged at once, rather than
        /// when the cell loses focus. Senders that are not grids are ignored.
        /// </summary>
        public static void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (sender == null || !(sender is DataGridView)) return;
            DataGridView dgv = (DataGridView)sender;
            if (dgv.IsCurrentCellDirty) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Builds one column per descriptor in the Tag's columns list and appends them after any
        /// columns already present. A grid whose Tag is not a DataGridViewWrapper is left
        /// unchanged. Each column keeps its descriptor in Tag, where SetAllCheckBoxCellsInRow and
        /// getCellFromColumnSpec read it later.
        /// </summary>
        public void CreateColumns()
        {
            DataGridViewWrapper dgvWrap = this.Tag as DataGridViewWrapper;
            
            if (dgvWrap == null) return;

            List<DataGridViewWrapper> dgvWrapCols = dgvWrap.columns;

            for (int a = 0; a < dgvWrapCols.Count; a++)
            {
                DataGridViewColumn column = null;

                if (dgvWrapCols[a].columnType.Equals(DataGridViewWrapper.ColumnType.Tag))
                {
                    column = new DataGridViewTextBoxColumn();
                    column.Visible = false;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                else if (dgvWrapCols[a].columnType.Equals(DataGridViewWrapper.ColumnType.CheckBox))
                {
                    column = new DataGridViewCheckBoxColumn();
                    DataGridViewCheckBoxColumn castedColumn = (DataGridViewCheckBoxColumn)column;
                    // Two-state only, so the column's values are true or false and never
                    // indeterminate.
                    castedColumn.ThreeState = false;
                    castedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                else if (dgvWrapCols[a].columnType.Equals(DataGridViewWrapper.ColumnType.ComboBox))
                {
                    column = new DataGridViewComboBoxColumn();
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                else if (dgvWrapCols[a].columnType.Equals(DataGridViewWrapper.ColumnType.Text))
                {
                    column = new DataGridViewTextBoxColumn();
                    column.SortMode = DataGridViewColumnSortMode.Automatic;
                }


                // An explicit name wins. Otherwise the header is the Description text of
                // columnSpec, for example "Cons. Index" for ConsIndexComboBox.
                if (!String.IsNullOrEmpty(dgvWrapCols[a].columnName)) column.HeaderText = dgvWrapCols[a].columnName;
                else column.HeaderText = normeto.opti.utilities.MeldeVo.GetEnumDescription(dgvWrapCols[a].columnSpec);
                column.Tag = dgvWrapCols[a];

                Columns.Add(column);
            }
        }

        /// <summary>
        /// Adds one grid row per inner field list.
        /// </summary>
        /// <param name="fieldLists"></param>
        public void PopulateFields(List<List<object>> fieldLists)
        {
            foreach (List<object> rowFields in fieldLists)
            {
                // Each element of a group is cast to List<object> by this foreach, so every item
                // must itself be a list, and each such list becomes one grid row.
                foreach (List<object> rowFieldsInner in rowFields)
                {
                    DataGridViewRow dgvRow = new DataGridViewRow();

                    foreach (object rowField in rowFieldsInner)
                    {
                        DataGridViewCell cell = null;

                        // A RecordWrapper supplies its fieldValue as the cell value and stays
                        // attached to the cell as its Tag.
                        if (rowField is RecordWrapper)
                        {
                            RecordWrapper recWrap = (RecordWrapper)rowField;
                            object field = recWrap.fieldValue;
                            cell = CreateCell(field, recWrap);
                        }
                        else if (rowField is DataGridViewWrapper)
                        {
                            dgvRow.Tag = rowField;
                            continue;
                        }
                        else
                        {
                            cell = CreateCell(rowField, null);
                        }

                        dgvRow.Cells.Add(cell);
                    }

                    // Cell k of the row lines up with column k, so the items that are not wrappers
                    // must be ordered the same way as the columns.
                    Rows.Add(dgvRow);
                }
            }
        }

        /// <summary>
        /// Picks the cell kind from the runtime type of the value. Examples: a null from a
        /// non-Separator record, or "", gives a text cell showing "EMPTY". "true" gives a check box
        /// cell whose value stays a string, and false gives a check box cell holding the bool. A
        /// List&lt;string&gt; {"A","B"} gives a combo box offering A and B with the value "None",
        /// and 42 gives a text cell holding 42.
        /// </summary>
        private static DataGridViewCell CreateCell(object field, RecordWrapper recWrapTag)
        {
            DataGridViewCell cell;

            // A null from a Separator record, or a null with no record, skips this branch and
            // every later type test, ending in the last branch as a text cell with a null value.
            if (field == null && recWrapTag != null && !recWrapTag.fieldSpec.Equals(DataGridViewWrapper.ColumnSpec.Separator))
            {
                cell = new DataGridViewTextBoxCell();
                cell.Value = "EMPTY";
            }
            else if (field is string)
            {
                if (String.IsNullOrEmpty((string)field))
                {
                    cell = new DataGridViewTextBoxCell();
                    cell.Value = "EMPTY";
                }
                else
                {
                    string fieldStr = (string)field;
                    // Only these exact lowercase strings match; "True" stays a text cell.
                    if (fieldStr.Equals("true") || fieldStr.Equals("false"))
                        cell = new DataGridViewCheckBoxCell();
                    else
                        cell = new DataGridViewTextBoxCell();
                    cell.Value = fieldStr;
                }
            }
            else if (field is bool)
            {
                bool fieldBl = (bool)field;
                cell = new DataGridViewCheckBoxCell();
                cell.Value = fieldBl;
            }
            else if (field is List<string>)
            {
                List<string> fieldStrList = (List<string>)field;
                cell = new DataGridViewComboBoxCell();
                DataGridViewComboBoxCell castedCell = (DataGridViewComboBoxCell)cell;
                // ToArray copies the list, so later changes to the list do not change the choices
                // offered.
                castedCell.DataSource = fieldStrList.ToArray();
                castedCell.Value = "None";
            }
            else if (field is List<int>)
            {
                List<int> fieldIntList = (List<int>)field;
                cell = new DataGridViewComboBoxCell();
                DataGridViewComboBoxCell castedCell = (DataGridViewComboBoxCell)cell;
                castedCell.DataSource = fieldIntList.ToArray();
                castedCell.Value = "None";
            }
            else
            {
                cell = new DataGridViewTextBoxCell();
                cell.Value = field;
            }

            // The record is attached whichever branch ran, so code working on a cell can get back
            // to its record through Tag.
            if (recWrapTag != null) cell.Tag = recWrapTag;

            return cell;
        }

        /// <summary>
        /// Removes rows and then columns but leaves Tag and its descriptor in place, so
        /// CreateColumns can rebuild from the same descriptor.
        /// </summary>
        public void Clear()
        {
            Rows.Clear();
            Columns.Clear();
        }

        /// <summary>
        /// Covers every row with no column exempt, through the three-argument overload.
        /// </summary>
        public void SetAllCheckBoxCells(bool value)
        {
            for (int a = 0; a < Rows.Count; a++)
            {
                SetAllCheckBoxCellsInRow(a, value, null);
            }
        }
        public void SetAllCheckBoxCellsInRow(int rowIndex, bool value)
        {
            SetAllCheckBoxCellsInRow(rowIndex, value, null);
        }
        /// <summary>
        /// Works by cell type, not column type, so a check box cell made from a "true" or "false"
        /// string is also set, and it then receives a bool. When ignoreColumnSpec is given, cells
        /// whose column descriptor has that spec are skipped. Columns without a descriptor or a
        /// spec are never skipped, and an out-of-range rowIndex throws from Rows.
        /// </summary>
        public void SetAllCheckBoxCellsInRow(int rowIndex, bool value, DataGridViewWrapper.ColumnSpec? ignoreColumnSpec)
        {
            DataGridViewRow row = Rows[rowIndex];

            for (int a = 0; a < row.Cells.Count; a++)
            {
                DataGridViewCell cell = row.Cells[a];
                DataGridViewCheckBoxCell checkBoxCell = cell as DataGridViewCheckBoxCell;
                if (checkBoxCell != null)
                {
                    if (ignoreColumnSpec != null)
                    {
                        DataGridViewWrapper dgvWrap = cell.OwningColumn.Tag as DataGridViewWrapper;
                        if (dgvWrap != null && dgvWrap.columnSpec != null && dgvWrap.columnSpec.Value == ignoreColumnSpec.Value) continue;
                    }
                    checkBoxCell.Value = value;
                }
            }
        }

        /// <summary>
        /// Sets ReadOnly on any cell kind, and a null cell is ignored. Combo box cells also turn
        /// grey when disabled, or take their column's default colours when enabled, and in both
        /// cases their value goes back to "None".
        /// </summary>
        public static void enableDisableSelectableCell(DataGridViewCell cell, bool enable)
        {
            if (cell == null) return;

            cell.ReadOnly = !enable;

            if (cell is DataGridViewComboBoxCell)
            {
                DataGridViewComboBoxCell castedCell = (DataGridViewComboBoxCell)cell;

                if (enable)
                {
                    castedCell.Style.BackColor = castedCell.OwningColumn.DefaultCellStyle.BackColor;
                    castedCell.Style.ForeColor = castedCell.OwningColumn.DefaultCellStyle.ForeColor;
                    castedCell.Value = "None";
                }
                else
                {
                    castedCell.Style.BackColor = System.Drawing.Color.LightGray;
                    castedCell.Style.ForeColor = System.Drawing.Color.DarkGray;
                    castedCell.Value = "None";
                }
            }
        }

        /// <summary>
        /// Returns the first cell, left to right, whose column descriptor has the given spec, or
        /// null when none matches; a null desired spec matches the first column whose spec is null.
        /// Every column reached must carry a DataGridViewWrapper in Tag, because the cast and the
        /// field read run on each one.
        /// </summary>
        public static DataGridViewCell getCellFromColumnSpec(DataGridViewRow row, DataGridViewWrapper.ColumnSpec? desiredColumnSpec)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                DataGridViewColumn column = cell.OwningColumn;
                DataGridViewWrapper wrapper = (DataGridViewWrapper)column.Tag;
                if (wrapper.columnSpec.Equals(desiredColumnSpec)) return cell;
            }

            return null;
        }

        /// <summary>
        /// AutoGenerateColumns is off, so binding a data source adds no columns beyond those that
        /// CreateColumns builds. The new empty descriptor in Tag has a null columns list, which
        /// must be set before CreateColumns reads its Count.
        /// </summary>
        public static void DefaultSettings(NORMETODataGridView dgv)
        {
            dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dgv.MultiSelect = false;
            dgv.ColumnHeadersVisible = true;
            dgv.RowHeadersVisible = false;
            dgv.AutoGenerateColumns = false;
            dgv.ScrollBars = ScrollBars.Both;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToResizeColumns = false;
            dgv.Tag = new DataGridViewWrapper();
        }

        /// <summary>
        /// Returns the value only when it is a string; a bool or a number gives null, the same as
        /// an empty or DBNull cell.
        /// </summary>
        public static string getCellStrValue(DataGridViewCell cell)
        {
            object obj = getCellValue(cell);

            if (obj == null) return null;
            if (!(obj is string)) return null;
            return (string)obj;
        }

        /// <summary>
        /// A missing cell, a null value and DBNull all give null.
        /// </summary>
        public static object getCellValue(DataGridViewCell cell)
        {
            if (cell == null) return null;
            if (cell.Value == null) return null;
            if (cell.Value is DBNull) return null;

            return cell.Value;
        }

        /// <summary>
        /// A row is empty when every cell is null or DBNull, and with stringEmpty also when a cell
        /// holds an empty string. The "EMPTY" placeholder from CreateCell is a non-empty string, so
        /// a row holding it is not empty. A null row is empty, and so is a row with no cells.
        /// </summary>
        public static bool rowIsEmpty(DataGridViewRow dgvRow, bool stringEmpty)
        {
            if (dgvRow == null) return true;

            foreach (DataGridViewCell cell in dgvRow.Cells)
            {
                object obj = cell.Value;
                if (obj != null && (obj is DBNull || (stringEmpty && obj is string && String.IsNullOrEmpty((string)obj)))) obj = null;
                if (obj != null) return false;
            }

            return true;
        }

        /// <summary>
        /// Compares grid B with grid A and appends change records to ctrlCompChangeList. Each
        /// non-empty B row is paired with the unpaired, non-empty A row that shares the most equal
        /// cells; the pair becomes a hidden row record whose visible children are the cells that
        /// differ. B rows left without a partner are added with a null a side, and then unpaired A
        /// rows are added with a null b side. A null dgvB throws, and on cancellation the method
        /// returns keeping what it has already appended.
        /// </summary>
        public static void getChanges(DataGridView dgvA, DataGridView dgvB, NORMETOControl.ControlWrapperChange parentCtrlWrapChange, ref List<NORMETOControl.ControlComponentChange> ctrlCompChangeList, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap)) return;

            if (dgvB == null) throw new Exception();
            NORMETOControl.ControlComponent component_null = null;
            // component_null exists only when A has columns and rows. So the clones below have an
            // a side exactly when A has data, which is the only case in which the pairing branch
            // runs.
            if (dgvA != null && dgvA.Columns != null && dgvA.Columns.Count > 0 && dgvA.Rows != null && dgvA.Rows.Count > 0)
                component_null = new NORMETOControl.ControlComponent(null, NORMETOControl.ControlComponent.ComponentType.None, null, 0);
            NORMETOControl.ControlComponent component = new NORMETOControl.ControlComponent(null, NORMETOControl.ControlComponent.ComponentType.None, null, 0);
            NORMETOControl.ControlComponentChange ctrlCompChange = new NORMETOControl.ControlComponentChange(component_null, component, parentCtrlWrapChange, null, false);
            // Holds the indices of A rows already paired. An A row can be paired only once, and A
            // rows not listed here after the first pass are reported as found only in A.
            List<int> rowIndxsAtMaxChngs = null;

            if (dgvB.Columns != null && dgvB.Columns.Count > 0 && dgvB.Rows != null && dgvB.Rows.Count > 0)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;

                for (int a = 0; a < dgvB.Rows.Count; a++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    DataGridViewRow dgvRow = dgvB.Rows[a];
                    bool foundAtLeast1 = false;

                    // Empty B rows, counting empty strings as empty, are never paired or reported.
                    if (rowIsEmpty(dgvRow, true)) continue;

                    if (dgvA != null && dgvA.Columns != null && dgvA.Columns.Count > 0 && dgvA.Rows != null && dgvA.Rows.Count > 0)
                    {
                        List<int> rowIndxsAtMaxChngs2 = null;
                        int? totChngsAtMax;
                        totChngsAtMax = null;
                        for (int b = 0; b < dgvA.Rows.Count; b++)
                        {
                            if (ThreadWrapper.cancelled(bwWrap)) return;
                            DataGridViewRow dgvRow2 = dgvA.Rows[b];

                            if (ValneVo.Contains(rowIndxsAtMaxChngs, b) || rowIsEmpty(dgvRow2, true)) continue;

                            int totChngs = 0;
                            // The loop runs over A's columns and reads the B row at the same
                            // column index, so B needs at least as many columns as A.
                            for (int c = 0; c < dgvA.Columns.Count; c++)
                            {
                                DataGridViewCell cellL = dgvRow2.Cells[c];
                                DataGridViewCell cellR = dgvRow.Cells[c];

                                // Despite its name, totChngs counts the cells that are equal. For
                                // example, a B row [x, y, z] against A rows [x, q, r], [x, y, r]
                                // and [x, y, s] scores 1, 2 and 2.
                                if (Object.Equals(cellL.Value, cellR.Value)) totChngs++;
                            }
                            // A rows with no equal cell never become candidates.
                            // rowIndxsAtMaxChngs2 keeps every A index tied at the best score: a
                            // higher score clears it and starts again, an equal score joins it,
                            // and a lower score is dropped. In the example it ends with the second
                            // and third A rows at a best score of 2.
                            if (totChngs > 0)
                            {
                                if (ValneVo.NotNullOrEmpty(rowIndxsAtMaxChngs2) && totChngsAtMax != null && totChngs >= totChngsAtMax)
                                {
                                    if (totChngs > totChngsAtMax)
                                    {
                                        ValneVo.Clear(rowIndxsAtMaxChngs2);
                                        totChngsAtMax = totChngs;
                                    }

                                    ValneVo.Add(ref rowIndxsAtMaxChngs2, b);
                                }
                                else if (!ValneVo.NotNullOrEmpty(rowIndxsAtMaxChngs2) && totChngsAtMax == null)
                                {
                                    totChngsAtMax = totChngs;
                                    ValneVo.Add(ref rowIndxsAtMaxChngs2, b);
                                }
                            }
                        }

                        if (ValneVo.NotNullOrEmpty(rowIndxsAtMaxChngs2) && totChngsAtMax != null)
                        {
                            foundAtLeast1 = true;
                            int? rowIndxOfClosestChng;
                            rowIndxOfClosestChng = null;
                            int? rowIndxDistFromClosestChng;
                            rowIndxDistFromClosestChng = null;
                            // Ties are broken by position relative to the B row's index. With B
                            // index 3, candidates [1, 3, 5] give 3, because an exact index match
                            // stops the search. Candidates [1, 5] give 1, because once a choice
                            // exists any candidate past index 3 ends the loop, and [4, 5] give 4
                            // for the same reason.
                            if (ValneVo.getCount(rowIndxsAtMaxChngs2) > 1)
                            {
                                foreach (int i in rowIndxsAtMaxChngs2)
                                {
                                    if (ThreadWrapper.cancelled(bwWrap)) return;
                                    if (rowIndxOfClosestChng != null && rowIndxDistFromClosestChng != null && i > dgvRow.Index)
                                    {
                                        break;
                                    }
                                    else if (i == dgvRow.Index)
                                    {
                                        rowIndxOfClosestChng = i;
                                        break;
                                    }
                                    else
                                    {
                                        int rowIndxDistFromClosestChngCandt = 0;
                                        if (dgvRow.Index > i) rowIndxDistFromClosestChngCandt = dgvRow.Index - i;
                                        else if (i > dgvRow.Index) rowIndxDistFromClosestChngCandt = i - dgvRow.Index;

                                        if (rowIndxOfClosestChng == null && rowIndxDistFromClosestChng == null)
                                        {
                                            rowIndxOfClosestChng = i;
                                            rowIndxDistFromClosestChng = rowIndxDistFromClosestChngCandt;
                                        }
                                        else if (i < rowIndxOfClosestChng.Value && rowIndxDistFromClosestChngCandt < rowIndxDistFromClosestChng.Value)
                                        {
                                            rowIndxOfClosestChng = i;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A single candidate is taken as it is.
                                rowIndxOfClosestChng = rowIndxsAtMaxChngs2[0];
                            }
                            if (ThreadWrapper.cancelled(bwWrap)) return;
                            // Marks the chosen A row as paired, so later B rows skip it and the
                            // second pass does not report it.
                            ValneVo.Add(ref rowIndxsAtMaxChngs, rowIndxOfClosestChng.Value);

                            NORMETOControl.ControlComponentChange ctrlCompChangeTmp = ctrlCompChange.clone();
                            // The row record itself stays hidden; only its child cell records are
                            // shown.
                            ctrlCompChangeTmp.hidden = true;
                            ctrlCompChangeTmp.a.parentCtrlWrap = parentCtrlWrapChange.a;
                            ctrlCompChangeTmp.a.component = dgvA.Rows[rowIndxOfClosestChng.Value];
                            ctrlCompChangeTmp.a.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewRow;
                            ctrlCompChangeTmp.a.index = a;
                            ctrlCompChangeTmp.b.parentCtrlWrap = parentCtrlWrapChange.b;
                            ctrlCompChangeTmp.b.component = dgvRow;
                            ctrlCompChangeTmp.b.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewRow;
                            ctrlCompChangeTmp.b.index = a;

                            for (int b = 0; b < dgvA.Columns.Count; b++)
                            {
                                if (ThreadWrapper.cancelled(bwWrap)) return;
                                DataGridViewCell cellL = dgvA.Rows[rowIndxOfClosestChng.Value].Cells[b];
                                DataGridViewCell cellR = dgvRow.Cells[b];

                                NORMETOControl.ControlComponentChange ctrlCompChangeTmpSub = ctrlCompChange.clone();
                                ctrlCompChangeTmpSub.parentCtrlCompChange = ctrlCompChangeTmp;
                                object cellLValue = cellL.Value;
                                // DBNull becomes null on both sides, so a DBNull cell and a null
                                // cell count as equal here.
                                if (cellLValue != null && cellLValue is DBNull) cellLValue = null;
                                object cellRValue = cellR.Value;
                                if (cellRValue != null && cellRValue is DBNull) cellRValue = null;

                                // Each differing cell gets a visible record that points at both
                                // cells and their column index, with the row record's components
                                // as its parents.
                                if (!Object.Equals(cellLValue, cellRValue))
                                {
                                    ctrlCompChangeTmpSub = ctrlCompChangeTmpSub.clone();
                                    ctrlCompChangeTmpSub.hidden = false;
                                    ctrlCompChangeTmpSub.a.parentCtrlWrap = parentCtrlWrapChange.a;
                                    ctrlCompChangeTmpSub.a.parentCtrlComp = ctrlCompChangeTmp.a;
                                    ctrlCompChangeTmpSub.a.component = cellL;
                                    ctrlCompChangeTmpSub.a.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewCell;
                                    ctrlCompChangeTmpSub.a.index = b;
                                    ctrlCompChangeTmpSub.b.parentCtrlWrap = parentCtrlWrapChange.b;
                                    ctrlCompChangeTmpSub.b.parentCtrlComp = ctrlCompChangeTmp.b;
                                    ctrlCompChangeTmpSub.b.component = cellR;
                                    ctrlCompChangeTmpSub.b.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewCell;
                                    ctrlCompChangeTmpSub.b.index = b;
                                    ValneVo.Add(ref ctrlCompChangeTmp.subCtrlCompChangeList, ctrlCompChangeTmpSub);
                                }
                            }

                            // A paired row with no differing cell adds no record at all.
                            if (ValneVo.NotNullOrEmpty(ctrlCompChangeTmp.subCtrlCompChangeList)) ValneVo.Add(ref ctrlCompChangeList, ctrlCompChangeTmp);
                        }
                    }
                    // Reached when A has no data, or when no A row shares an equal cell with this
                    // B row. The a side is set to null to mark a row found only in B.
                    if (!foundAtLeast1)
                    {
                        NORMETOControl.ControlComponentChange ctrlCompChangeTmpB = ctrlCompChange.clone();
                        ctrlCompChangeTmpB.hidden = false;
                        ctrlCompChangeTmpB.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        ctrlCompChangeTmpB.b.component = dgvRow;
                        ctrlCompChangeTmpB.b.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewRow;
                        ctrlCompChangeTmpB.b.index = a;
                        ctrlCompChangeTmpB.a = null;
                        ValneVo.Add(ref ctrlCompChangeList, ctrlCompChangeTmpB);
                    }
                }
            }
            // Second pass: every non-empty A row that was not paired above is reported with a null
            // b side, as found only in A.
            if (dgvA != null && dgvA.Columns != null && dgvA.Columns.Count > 0 && dgvA.Rows != null && dgvA.Rows.Count > 0)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                for (int a = 0; a < dgvA.Rows.Count; a++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    DataGridViewRow dgvRow = dgvA.Rows[a];

                    if (ValneVo.Contains(rowIndxsAtMaxChngs, a) || rowIsEmpty(dgvRow, true)) continue;

                    NORMETOControl.ControlComponentChange ctrlCompChangeTmpB = ctrlCompChange.clone();
                    ctrlCompChangeTmpB.hidden = false;
                    ctrlCompChangeTmpB.a.parentCtrlWrap = parentCtrlWrapChange.a;
                    ctrlCompChangeTmpB.a.component = dgvRow;
                    ctrlCompChangeTmpB.a.componentType = NORMETOControl.ControlComponent.ComponentType.DataGridViewRow;
                    ctrlCompChangeTmpB.a.index = a;
                    ctrlCompChangeTmpB.b = null;
                    ValneVo.Add(ref ctrlCompChangeList, ctrlCompChangeTmpB);
                }
            }
        }

        /// <summary>
        /// Rebuilds a change tree so that it points at the rows and cells of dgvA and dgvB. Each
        /// record is cloned, its components and wrapper links are cleared, and it is then
        /// re-pointed by index: row records by their stored index, cell records by the original
        /// cell's RowIndex and ColumnIndex. Children are translated recursively with the new record
        /// passed as their parent. Both grids must have rows and cells at those indices, or the
        /// lookups throw.
        /// </summary>
        public static void translateChanges(DataGridView dgvA, DataGridView dgvB, NORMETOControl.ControlWrapperChange parentCtrlWrapChange, NORMETOControl.ControlComponentChange parentCtrlCompChange, List<NORMETOControl.ControlComponentChange> sourceCtrlCompChangeList, out List<NORMETOControl.ControlComponentChange> ctrlCompChangeList, ThreadWrapper bwWrap)
        {
            // The out list starts null and stays null when there is nothing to translate, or when
            // cancellation comes before the first record.
            ctrlCompChangeList = null;
            if (ThreadWrapper.cancelled(bwWrap)) return;

            if (dgvB == null || !ValneVo.NotNullOrEmpty(sourceCtrlCompChangeList)) return;

            foreach (NORMETOControl.ControlComponentChange ctrlCompChange in sourceCtrlCompChangeList)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                NORMETOControl.ControlComponentChange ctrlCompChangeTmp = ctrlCompChange.clone();
                NORMETOControl.ControlComponent.ComponentType? parentComponenType = null;
                // The component type is taken from the a side when there is one, otherwise from
                // the b side. A record with neither side throws at the check below.
                if (ctrlCompChangeTmp.a != null)
                {
                    ctrlCompChangeTmp.a.parentCtrlWrap = null;
                    ctrlCompChangeTmp.a.component = null;
                    parentComponenType = ctrlCompChangeTmp.a.componentType;
                }
                if (ctrlCompChangeTmp.b != null)
                {
                    ctrlCompChangeTmp.b.parentCtrlWrap = null;
                    ctrlCompChangeTmp.b.component = null;
                    if (parentComponenType == null) parentComponenType = ctrlCompChangeTmp.b.componentType;
                }
                ctrlCompChangeTmp.parentCtrlWrapChange = parentCtrlWrapChange;

                if (parentComponenType == null) throw new Exception();
                if (parentComponenType.Equals(NORMETOControl.ControlComponent.ComponentType.DataGridViewRow))
                {
                    DataGridViewRow dgvRowComponentA = null;
                    // The original record is read here, not the clone, because the clone's
                    // components were cleared above.
                    if (ctrlCompChange.a != null && ctrlCompChange.a.component != null)
                        dgvRowComponentA = (DataGridViewRow)ctrlCompChange.a.component;
                    DataGridViewRow dgvRowComponentB = null;
                    if (ctrlCompChange.b != null && ctrlCompChange.b.component != null)
                        dgvRowComponentB = (DataGridViewRow)ctrlCompChange.b.component;
                    if (dgvRowComponentA != null)
                    {
                        ctrlCompChangeTmp.a.parentCtrlWrap = parentCtrlWrapChange.a;
                        ctrlCompChangeTmp.a.component = dgvA.Rows[ctrlCompChange.a.index];
                    }
                    if (dgvRowComponentB != null)
                    {
                        ctrlCompChangeTmp.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        ctrlCompChangeTmp.b.component = dgvB.Rows[ctrlCompChange.b.index];
                    }
                }
                else if (parentComponenType.Equals(NORMETOControl.ControlComponent.ComponentType.DataGridViewCell))
                {
                    DataGridViewCell dgvCellComponentA = null;
                    if (ctrlCompChange.a != null && ctrlCompChange.a.component != null)
                        dgvCellComponentA = (DataGridViewCell)ctrlCompChange.a.component;
                    DataGridViewCell dgvCellComponentB = null;
                    if (ctrlCompChange.b != null && ctrlCompChange.b.component != null)
                        dgvCellComponentB = (DataGridViewCell)ctrlCompChange.b.component;
                    if (dgvCellComponentA != null)
                    {
                        ctrlCompChangeTmp.a.parentCtrlWrap = parentCtrlWrapChange.a;
                        // Cell records take their parent component from the translated parent
                        // record passed down by the recursion. At the top level there is no parent
                        // record, so the link is cleared.
                        if (parentCtrlCompChange != null && parentCtrlCompChange.a != null) ctrlCompChangeTmp.a.parentCtrlComp = parentCtrlCompChange.a;
                        else ctrlCompChangeTmp.a.parentCtrlComp = null;
                        ctrlCompChangeTmp.a.component = dgvA.Rows[dgvCellComponentA.RowIndex].Cells[dgvCellComponentA.ColumnIndex];
                    }
                    if (dgvCellComponentB != null)
                    {
                        ctrlCompChangeTmp.b.parentCtrlWrap = parentCtrlWrapChange.b;
                        if (parentCtrlCompChange != null && parentCtrlCompChange.b != null) ctrlCompChangeTmp.b.parentCtrlComp = parentCtrlCompChange.b;
                        else ctrlCompChangeTmp.b.parentCtrlComp = null;
                        ctrlCompChangeTmp.b.component = dgvB.Rows[dgvCellComponentB.RowIndex].Cells[dgvCellComponentB.ColumnIndex];
                    }
                }
                // Replaces the clone's child list with the translated children; an empty or
                // missing source list leaves it null.
                translateChanges(dgvA, dgvB, parentCtrlWrapChange, ctrlCompChangeTmp, ctrlCompChange.subCtrlCompChangeList, out ctrlCompChangeTmp.subCtrlCompChangeList, bwWrap);
                ValneVo.Add(ref ctrlCompChangeList, ctrlCompChangeTmp);
            }
        }

        /// <summary>
        /// Disposes the container first and then the base grid. An exception from the base dispose
        /// is written to the log and not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                NORMETOLog.printToLog(NORMETOStackTrace.getTypeAndMethodStr(true) + "Exception thrown from base.Dispose(disposing)" + NORMETO_System_Exception.printMessage(ex, false));
            }
        }

        /// <summary>
        /// Creates the container that Dispose releases, sets a white background and hides row
        /// headers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BackgroundColor = System.Drawing.Color.White;
            RowHeadersVisible = false;
        }
    }
}
