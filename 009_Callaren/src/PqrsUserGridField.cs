/*
 * Shows a preset's measure code ranges as grid rows, lets the user tick measures and pick a
 * modifier for each, and turns the ticked rows back into a CodeRangeCollection. loadPreset adds
 * one row per code range and stores the CodeRange object itself in the MeasureCode cell. Every
 * later lookup reads that value back, through getRowValues or a direct cast. Ticking a box commits
 * at once, and the value-changed handler then runs correctCells, which walks up and down from that
 * row and ticks or clears neighbours according to each row's And, Or or None operator. savePreset
 * collects the ticked rows with their chosen modifier, can register each start code as an external
 * bill, and on an amount mismatch updates the shared billing lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// A DataGridView with five fixed columns. Several methods read cells by the column names set
    /// in the constructor, so renaming a column means updating all of them.
    /// </summary>
    public class PqrsUserGridField : DataGridView
    {
        /// <summary>
        /// Used only by savePreset to add external bills.
        /// </summary>
        private normeto.libs.NORMETOAdmin admin;
        /// <summary>
        /// Its ignoreModLogic flag turns off the automatic ticking and clearing in
        /// this_cellValueChanged.
        /// </summary>
        private PqrsPresetCollection pqrsPresetColl;
        private PqrsPreset pqrsPreset;
        private CodeRangeCollection measureCodeRangeColl;
        /// <summary>
        /// savePreset sets this to true when addExternalBill reports an amount mismatch. Only the
        /// constructor sets it back to false, so once set it stays true for the life of the grid.
        /// </summary>
        public bool billCodesModified;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// pqrsPreset must not be null, because its code range collection is read straight away.
        /// The constructor adds no rows; loadPreset has to be called to fill them.
        /// </summary>
        public PqrsUserGridField(normeto.libs.NORMETOAdmin admin, PqrsPresetCollection pqrsPresetColl, PqrsPreset pqrsPreset)
        {
            this.billCodesModified = false;
            this.AllowUserToAddRows = false;
            this.admin = admin;
            this.pqrsPresetColl = pqrsPresetColl;
            this.pqrsPreset = pqrsPreset;
            this.measureCodeRangeColl = this.pqrsPreset.measureBillCodeRangeColl;

            // The columns are added in this order, and loadPreset fills its row arrays by
            // position. Indexes 0 to 3 must therefore stay Enabled, MeasureCode,
            // MeasureDescription and LogicalOperator.
            DataGridViewCheckBoxColumn col1 = new DataGridViewCheckBoxColumn();
            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
            DataGridViewComboBoxColumn col5 = new DataGridViewComboBoxColumn();

            col1.HeaderText = "Enabled";
            col2.HeaderText = "Measure Code";
            col3.HeaderText = "Measure Description";
            col4.HeaderText = "Logical Operator";
            col5.HeaderText = "Modifier";

            col1.Name = "Enabled";
            col2.Name = "MeasureCode";
            col3.Name = "MeasureDescription";
            col4.Name = "LogicalOperator";
            col5.Name = "Modifier";
            col3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.Columns.Add(col1);
            this.Columns.Add(col2);
            this.Columns.Add(col3);
            this.Columns.Add(col4);

            this.Columns.Add(col5);

            // Committing on dirty state makes a checkbox click raise CellValueChanged at once
            // instead of when the cell is left, so neighbouring rows update immediately.
            this.CurrentCellDirtyStateChanged += new EventHandler(dgv_CurrentCellDirtyStateChanged);
            this.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this_cellValueChanged);

            // The user may add rows. Their MeasureCode cell can't be edited, so it never holds a
            // CodeRange, and getRowValues and savePreset pass over such rows.
            this.AllowUserToAddRows = true;
        }

        public void removeAllRows()
        {
            this.Rows.Clear();
        }

        /// <summary>
        /// Clears every row, including the combo data sources set by loadPreset. loadPreset only
        /// appends, so call this first to avoid duplicate rows.
        /// </summary>
        public void reset()
        {
            this.removeAllRows();
        }

        /// <summary>
        /// Does nothing when the preset, its collection or its list is null, or when the list is
        /// empty. Rows are appended with Enabled unchecked.
        /// </summary>
        public void loadPreset(normeto.libs.PqrsPreset pqrsPreset)
        {
            if (pqrsPreset == null)
                return;

            if (pqrsPreset.measureBillCodeRangeColl == null)
                return;

            if (pqrsPreset.measureBillCodeRangeColl.codeRangeList == null)
                return;

            if (pqrsPreset.measureBillCodeRangeColl.codeRangeList.Count < 1)
                return;

            foreach (CodeRange tempCodeRange in pqrsPreset.measureBillCodeRangeColl.codeRangeList)
            {
                tempCodeRange.refreshOwningCodeRangeInConditions();

                // The array is sized to all five columns. Index 4, the Modifier combo, is left
                // null here and set up once the row exists, because its cell is reached by name.
                object[] rowArr = new object[this.Columns.Count];
                rowArr[0] = false;
                rowArr[1] = tempCodeRange;
                rowArr[2] = tempCodeRange.startCode.Description;

                // A missing operator is replaced with None on the CodeRange itself, so the object
                // is changed and getRowValues later finds a non-null operator for it.
                if (tempCodeRange.logicalOp == null)
                    tempCodeRange.logicalOp = new LogicalOperator(LogicalOperator.Operator.None);
                rowArr[3] = tempCodeRange.logicalOp.ToString();

                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(this, rowArr);
                this.Rows.Add(row);

                // If miscObjList holds several CodeRangeCollection entries, the loop keeps the
                // last one and ignores other object types. When there are none, the combo gets a
                // table built from a null list.
                List<CodeRange> modCodeRangeList = null;
                if (ValneVo.NotNullOrEmpty(tempCodeRange.miscObjList))
                {
                    foreach (object tempObj in tempCodeRange.miscObjList)
                    {
                        if ((tempObj as CodeRangeCollection) == null)
                            continue;
                        CodeRangeCollection modCodeRangeColl = (CodeRangeCollection)tempObj;
                        modCodeRangeList = modCodeRangeColl.codeRangeList;
                    }
                }

                DataGridViewComboBoxCell modCell = (DataGridViewComboBoxCell)row.Cells["Modifier"];
                // Items display CodeAndDescription and store CodeID; savePreset later passes that
                // CodeID to Rows.Find on this same table.
                modCell.DataSource = CodeRange.convertToDT(modCodeRangeList);
                modCell.DisplayMember = "CodeAndDescription";
                modCell.ValueMember = "CodeID";

                // The first modifier is preselected. With an empty list, or a first entry without
                // a start code, the cell stays empty.
                if (ValneVo.NotNullOrEmpty(modCodeRangeList) && modCodeRangeList[0].startCode != null)
                    modCell.Value = modCodeRangeList[0].startCode.id;
            }
        }

        /// <summary>
        /// Returns a new collection of the ticked rows' CodeRange values in grid order, or null
        /// when no row qualifies. With addBillCodesToDb true it also registers each start code
        /// through admin and warns when nothing is ticked.
        /// </summary>
        public CodeRangeCollection savePreset(bool addBillCodesToDb)
        {
            CodeRangeCollection coll = new CodeRangeCollection();
            
            for (int i = 0; i < this.Rows.Count; i++)
            {
                DataGridViewRow row = this.Rows[i];
                DataGridViewCheckBoxCell enabledCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
                DataGridViewTextBoxCell codeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];

                // A row is taken only if its Enabled value is the bool true and its MeasureCode
                // cell holds a CodeRange.
                if (enabledCell.Value != null && enabledCell.Value is bool && enabledCell.Value.Equals(true) &&
                    codeCell.Value != null && codeCell.Value is CodeRange)
                {
                    CodeRange tempRange = (CodeRange)codeCell.Value;
                    // miscObjList is cleared on the CodeRange taken from the cell. After saving,
                    // it holds at most the one chosen modifier CodeRange rather than the
                    // collection loadPreset read from it.
                    tempRange.miscObjList = null;
                    DataGridViewComboBoxCell modCell = (DataGridViewComboBoxCell)row.Cells["Modifier"];
                    if (modCell.Value != null || !string.Equals((string)modCell.Value, "-1"))
                    {
                        // Rows.Find looks up the selected CodeID by the table's primary key. The
                        // CodeObj column of the matching row carries the modifier CodeRange.
                        DataTable modDt = (DataTable)modCell.DataSource;
                        DataRow modDr = modDt.Rows.Find(modCell.Value);
                        if (modDr != null)
                        {
                            CodeRange modCodeRange = (CodeRange)modDr["CodeObj"];
                            ValneVo.Add(ref tempRange.miscObjList, modCodeRange);
                        }
                    }

                    coll.codeRangeList.Add(tempRange);
                }
            }

            if (ValneVo.NotNullOrEmpty(coll.codeRangeList))
            {
                if (addBillCodesToDb)
                {
                    foreach (CodeRange tempRange in coll.codeRangeList)
                    {
                        if (tempRange.startCode != null)
                        {
                            bool amountMismatch = false;
                            // addExternalBill returns the stored bill and uses amountMismatch to
                            // report whether amounts differ. The returned bill replaces
                            // originalCode on the start code.
                            tempRange.startCode.originalCode = admin.addExternalBill(tempRange.startCode, out amountMismatch);
                            if (amountMismatch && tempRange.startCode.originalCode != null)
                            {
                                // On a mismatch, the returned bill is inserted in bill-id order
                                // into two shared lists: the active-only list and the list that
                                // includes inactive bills. Each insert runs under that
                                // collection's own lock, the list is created first when null, and
                                // the collection then reloads its codes.
                                lock (BillingCollection.BillColl.instLockObj)
                                {
                                    if (BillingCollection.BillColl.billIdSortedList == null)
                                        BillingCollection.BillColl.billIdSortedList = new List<Billing>();
                                    ValneVo.InsertIntoSortedList(ref BillingCollection.BillColl.billIdSortedList, (Billing)tempRange.startCode.originalCode, Billing.Billing_CompareBillid());
                                    BillingCollection.BillColl.reloadCodes(false);
                                }

                                lock (BillingCollection.BillCollWithInactive.instLockObj)
                                {
                                    if (BillingCollection.BillCollWithInactive.billIdSortedList == null)
                                        BillingCollection.BillCollWithInactive.billIdSortedList = new List<Billing>();
                                    ValneVo.InsertIntoSortedList(ref BillingCollection.BillCollWithInactive.billIdSortedList, (Billing)tempRange.startCode.originalCode, Billing.Billing_CompareBillid());
                                    BillingCollection.BillCollWithInactive.reloadCodes(false);
                                }
                            }
                            // The flag is set on any mismatch, even when no bill came back.
                            if (amountMismatch)
                                this.billCodesModified = true;
                        }
                    }
                }

                return coll;
            }

            // Reached only when no row qualified. The warning appears only when a database save
            // was requested.
            if (addBillCodesToDb)
                MessageBox.Show("No measure codes selected.", "Warning");
            return null;
        }

        /// <summary>
        /// The handler detaches itself first, so the Enabled values written by correctCells don't
        /// re-enter it, and it reattaches at the end.
        /// </summary>
        public void this_cellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            this.CellValueChanged -= new DataGridViewCellEventHandler(this_cellValueChanged);

            // Only changes to Enabled run the neighbour logic, and only while ignoreModLogic is
            // off. Rows without a bool value or a CodeRange are left alone.
            if (this.Columns[e.ColumnIndex].Name.Equals("Enabled") && !this.pqrsPresetColl.ignoreModLogic)
            {
                DataGridViewRow row = this.Rows[e.RowIndex];
                DataGridViewCheckBoxCell enabledCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
                if (enabledCell.Value != null && enabledCell.Value is bool)
                {
                    DataGridViewTextBoxCell codeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];

                    if (codeCell.Value != null && codeCell.Value is CodeRange)
                    {
                        correctCells(e.RowIndex);
                    }
                }
            }

            this.CellValueChanged += new DataGridViewCellEventHandler(this_cellValueChanged);
        }

        /// <summary>
        /// Up walks toward lower row indexes, Down toward higher ones.
        /// </summary>
        public enum Direction
        {
            Up,
            Down
        };

        /// <summary>
        /// Reads the changed row. If it has a CodeRange with an operator, its ticked state spreads
        /// one row at a time above and below it through correctCells2. Example: rows 0 And, 1 And,
        /// 2 None. Ticking row 1 makes row 0 (And below an And) copy true; row 2 (None after an
        /// And) copies true and the walk stops, so all three rows end up ticked.
        /// </summary>
        public void correctCells(int currRowIndex)
        {
            DataGridViewCheckBoxCell enabledCell1 = null;
            bool enabled1 = false;
            CodeRange codeRange1 = null;
            LogicalOperator.Operator logOpType1 = LogicalOperator.Operator.None;
            bool success = this.getRowValues(currRowIndex, ref enabledCell1, ref enabled1, ref codeRange1, ref logOpType1);
            if (success)
            {
                if (currRowIndex - 1 > -1)
                    this.correctCells2(Direction.Up, currRowIndex - 1, currRowIndex, (bool)enabledCell1.Value, logOpType1);

                if (currRowIndex + 1 < this.Rows.Count)
                    this.correctCells2(Direction.Down, currRowIndex + 1, currRowIndex, (bool)enabledCell1.Value, logOpType1);
            }
        }

        /// <summary>
        /// lastEnabled and lastOpType belong to the row visited just before, on the origin side;
        /// lastRowIndex is not read. The walk stops at a row getRowValues rejects, at the edge of
        /// the grid, or where a rule returns. Each step passes this row's possibly changed value to
        /// the next step.
        /// </summary>
        private void correctCells2(Direction direction, int currRowIndex, int lastRowIndex, bool lastEnabled,
            LogicalOperator.Operator lastOpType)
        {
            DataGridViewCheckBoxCell enabledCell1 = null;
            bool enabled1 = false;
            CodeRange codeRange1 = null;
            LogicalOperator.Operator logOpType1 = LogicalOperator.Operator.None;
            bool success = this.getRowValues(currRowIndex, ref enabledCell1, ref enabled1, ref codeRange1, ref logOpType1);
            if (!success)
                return;

            // Going up, a row with None stops the walk unchanged. An And row copies the value from
            // below when the row below is And or None; when the row below is Or, it copies only if
            // selectedInOpSeq finds a ticked row from here downward, and otherwise is cleared. An
            // Or row is cleared when the row below is And or Or; when the row below is None, it is
            // cleared only if that row is ticked or a ticked row is found from here downward.
            // Example: rows 0 Or, 1 None; ticking row 1 clears row 0.
            if (direction.Equals(Direction.Up))
            {
                if (lastOpType.Equals(LogicalOperator.Operator.And))
                {
                    if (logOpType1.Equals(LogicalOperator.Operator.And))
                        enabledCell1.Value = lastEnabled;
                    else if (logOpType1.Equals(LogicalOperator.Operator.Or))
                        enabledCell1.Value = false;
                    else
                        return;
                }
                else if (lastOpType.Equals(LogicalOperator.Operator.Or))
                {
                    if (logOpType1.Equals(LogicalOperator.Operator.And))
                    {
                        if (this.selectedInOpSeq(Direction.Down, currRowIndex))
                            enabledCell1.Value = lastEnabled;
                        else
                            enabledCell1.Value = false;
                    }
                    else if (logOpType1.Equals(LogicalOperator.Operator.Or))
                        enabledCell1.Value = false;
                    else
                        return;
                }
                else if (lastOpType.Equals(LogicalOperator.Operator.None))
                {
                    if (logOpType1.Equals(LogicalOperator.Operator.And))
                        enabledCell1.Value = lastEnabled;
                    else if (logOpType1.Equals(LogicalOperator.Operator.Or))
                    {
                        if (lastEnabled || this.selectedInOpSeq(Direction.Down, currRowIndex))
                            enabledCell1.Value = false;
                    }
                    else
                        return;
                }

                if (currRowIndex - 1 > -1)
                    this.correctCells2(direction, currRowIndex - 1, currRowIndex, (bool)enabledCell1.Value, logOpType1);
            }
            else if (direction.Equals(Direction.Down))
            {
                if (lastOpType.Equals(LogicalOperator.Operator.And))
                {
                    if (logOpType1.Equals(LogicalOperator.Operator.And))
                        enabledCell1.Value = lastEnabled;
                    else if (logOpType1.Equals(LogicalOperator.Operator.Or))
                    {
                        if (this.selectedInOpSeq(Direction.Up, currRowIndex))
                            enabledCell1.Value = lastEnabled;
                    }
                    else
                    {
                        enabledCell1.Value = lastEnabled;
                        return;
                    }
                }
                else if (lastOpType.Equals(LogicalOperator.Operator.Or))
                {
                    if (logOpType1.Equals(LogicalOperator.Operator.And))
                    {
                        if (this.selectedInOpSeq(Direction.Up, currRowIndex))
                            enabledCell1.Value = false;
                    }
                    else if (logOpType1.Equals(LogicalOperator.Operator.Or))
                        enabledCell1.Value = false;
                    else
                    {
                        enabledCell1.Value = false;
                        return;
                    }
                }

                if (currRowIndex + 1 < this.Rows.Count)
                    this.correctCells2(direction, currRowIndex + 1, currRowIndex, (bool)enabledCell1.Value, logOpType1);
            }            
        }

        /// <summary>
        /// Scans from currRowIndex in the given direction, counting the starting row itself, and
        /// returns true at the first ticked row. The recursive step calls this public overload, so
        /// opType is taken afresh from each row and every readable row matches. The scan therefore
        /// passes over unticked rows whatever their operator, and returns false at the edge of the
        /// grid or at a row getRowValues rejects.
        /// </summary>
        public bool selectedInOpSeq(Direction direction, int currRowIndex)
        {
            LogicalOperator.Operator? opType = null;
            return this.selectedInOpSeq(direction, currRowIndex, ref opType);
        }

        private bool selectedInOpSeq(Direction direction, int currRowIndex, ref LogicalOperator.Operator? opType)
        {
            DataGridViewRow currRow = this.Rows[currRowIndex];
            //get current row values
            DataGridViewCheckBoxCell enabledCell1 = null;
            bool enabled1 = false;
            CodeRange codeRange1 = null;
            LogicalOperator.Operator logOpType1 = LogicalOperator.Operator.None;
            bool success = this.getRowValues(currRowIndex, ref enabledCell1, ref enabled1, ref codeRange1, ref logOpType1);
            if (!success)
                return false;

            if (opType == null)
                opType = logOpType1;
            if (direction.Equals(Direction.Down))
            {
                if (logOpType1.Equals(opType.Value))
                {
                    if ((bool)enabledCell1.Value)
                        return true;
                    else
                    {
                        if (currRowIndex + 1 < this.Rows.Count)
                            return this.selectedInOpSeq(direction, currRowIndex + 1);
                        else
                            return false;
                    }
                }
                else if (logOpType1.Equals(LogicalOperator.Operator.None))
                    return (bool)enabledCell1.Value;
            }
            else if (direction.Equals(Direction.Up))
            {
                if (logOpType1.Equals(opType.Value))
                {
                    if ((bool)enabledCell1.Value)
                        return true;
                    else
                    {
                        if (currRowIndex - 1 > -1)
                            return this.selectedInOpSeq(direction, currRowIndex - 1);
                        else
                            return false;
                    }
                }
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Orders the pair so that higherRow has the smaller index, and returns false for the same
        /// row. When logOpType is null on entry, it is filled from the upper row's operator;
        /// otherwise the upper row must already match it. oneSelected is passed along unchanged.
        /// </summary>
        public bool rowsInSameLogOpSeq(DataGridViewRow higherRow, DataGridViewRow lowerRow,
            ref LogicalOperator.Operator? logOpType, ref bool oneSelected)
        {
            if (higherRow.Index == lowerRow.Index)
                return false;
            if (higherRow.Index > lowerRow.Index)
            {
                DataGridViewRow temp = higherRow;
                higherRow = lowerRow;
                lowerRow = temp;
            }
            return this.rowsInSameLogOpSeq2(higherRow, lowerRow, ref logOpType, ref oneSelected);
        }

        /// <summary>
        /// Shrinks the range by one row at each end per call and returns true once the two rows are
        /// adjacent or meet. Example: rows 0 and 5 give calls on 0–5, 1–4 and 2–3. Rows 1, 2 and 4
        /// must carry row 0's operator, rows 3 and 5 only need to be readable, and the 2–3 call
        /// returns true. Any row that getRowValues rejects gives false.
        /// </summary>
        private bool rowsInSameLogOpSeq2(DataGridViewRow higherRow, DataGridViewRow lowerRow,
            ref LogicalOperator.Operator? logOpType, ref bool oneSelected)
        {
            DataGridViewCheckBoxCell enabledCell1 = null;
            bool enabled1 = false;
            CodeRange codeRange1 = null;
            LogicalOperator.Operator logOpType1 = LogicalOperator.Operator.None;
            bool init = false;

            if (logOpType == null)
            {
                init = true;
                bool success1 = this.getRowValues(higherRow.Index, ref enabledCell1, ref enabled1, ref codeRange1, ref logOpType1);
                if (success1)
                    logOpType = logOpType1;
                else
                    return false;
            }

            if (!init)
            {
                bool success1 = this.getRowValues(higherRow.Index, ref enabledCell1, ref enabled1, ref codeRange1, ref logOpType1);
                if (success1)
                {
                    if (!logOpType1.Equals(logOpType.Value))
                        return false;
                }
                else
                    return false;
            }

            DataGridViewCheckBoxCell enabledCell2 = null;
            bool enabled2 = false;
            CodeRange codeRange2 = null;
            LogicalOperator.Operator logOpType2 = LogicalOperator.Operator.None;
            bool success2 = this.getRowValues(lowerRow.Index, ref enabledCell2, ref enabled2, ref codeRange2, ref logOpType2);
            if (success2)
            {
                if (lowerRow.Index - higherRow.Index > 1)
                {
                    if (init || logOpType2.Equals(logOpType.Value))
                    {
                        if (higherRow.Index + 1 == lowerRow.Index)
                            return true;

                        if (lowerRow.Index - higherRow.Index > 1)
                            higherRow = this.Rows[higherRow.Index + 1];

                        lowerRow = this.Rows[lowerRow.Index - 1];
                        return this.rowsInSameLogOpSeq2(higherRow, lowerRow, ref logOpType, ref oneSelected);
                    }
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the index is in range and MeasureCode holds a CodeRange with a
        /// non-null logicalOp. logOpType is then that operator's opType, or None when it has no
        /// value. enabledCell is reset to null and then set for any in-range row, even when false
        /// is returned. enabled and codeRange keep the caller's values when the cells hold other
        /// types, which is why the walkers read enabledCell.Value directly.
        /// </summary>
        public bool getRowValues(int rowIndex, ref DataGridViewCheckBoxCell enabledCell, 
            ref bool enabled, ref CodeRange codeRange, ref LogicalOperator.Operator logOpType)
        {
            enabledCell = null;
            if (rowIndex < 0 || rowIndex > this.Rows.Count - 1)
                return false;

            DataGridViewRow row = this.Rows[rowIndex];
            enabledCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
            DataGridViewTextBoxCell codeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];
            if (enabledCell.Value != null)
            {
                if (enabledCell.Value is bool)
                    enabled = (bool)enabledCell.Value;
            }
            if (codeCell.Value != null)
            {
                if (codeCell.Value is CodeRange)
                {
                    codeRange = (CodeRange)codeCell.Value;
                    if (codeRange.logicalOp != null)
                    {
                        if (codeRange.logicalOp.opType.HasValue)
                            logOpType = codeRange.logicalOp.opType.Value;
                        else
                            logOpType = LogicalOperator.Operator.None;

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Makes one top-to-bottom pass without recursion and skips originIndex. A row is
        /// considered only if its cells hold a bool and a CodeRange and the row above did too. When
        /// the row above has And or Or, an And row is set to originEnabled and an Or row is
        /// cleared. None on either row leaves it unchanged. The row above is judged by the values
        /// read before this pass changed it, so changes don't carry down.
        /// </summary>
        public void correctCellsOld(int originIndex, bool originEnabled)
        {
            bool? prevCellEnabled = null;
            CodeRange prevCellCodeRange = null;
            LogicalOperator.Operator? prevCellLogOpType = null;

            for (int i = 0; i < this.Rows.Count; i++)
            {
                DataGridViewRow row = this.Rows[i];
                DataGridViewCheckBoxCell enabledCell = (DataGridViewCheckBoxCell)row.Cells["Enabled"];
                DataGridViewTextBoxCell codeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];
                bool? currCellEnabled = null;
                if (enabledCell.Value != null)
                {
                    if (enabledCell.Value is bool)
                        currCellEnabled = (bool)enabledCell.Value;
                }

                CodeRange currCellCodeRange = null;
                if (codeCell.Value != null)
                {
                    if (codeCell.Value is CodeRange)
                        currCellCodeRange = (CodeRange)codeCell.Value;
                }

                LogicalOperator.Operator? currCellLogOpType = null;
                if (currCellCodeRange != null)
                {
                    if (currCellCodeRange.logicalOp != null)
                    {
                        if (currCellCodeRange.logicalOp.opType.HasValue)
                            currCellLogOpType = currCellCodeRange.logicalOp.opType.Value;
                    }
                }
                if (currCellLogOpType == null)
                    currCellLogOpType = LogicalOperator.Operator.None;

                if (i != originIndex)
                {
                    if (prevCellEnabled != null && prevCellCodeRange != null && prevCellLogOpType != null &&
                        currCellEnabled != null && currCellCodeRange != null && currCellLogOpType != null)
                    {
                            if (i == 0)
                            {
                                if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.And))
                                {
                                    enabledCell.Value = false;
                                }
                                else if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.Or))
                                {
                                    enabledCell.Value = false;
                                }
                            }
                            else
                            {

                                if (prevCellLogOpType.Value.Equals(LogicalOperator.Operator.And))
                                {
                                    if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.And))
                                    {
                                        if (originEnabled)
                                            enabledCell.Value = true;
                                        else
                                            enabledCell.Value = false;
                                    }
                                    else if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.Or))
                                        enabledCell.Value = false;
                                }
                                else if (prevCellLogOpType.Value.Equals(LogicalOperator.Operator.Or))
                                {
                                    if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.And))
                                    {
                                        if (originEnabled)
                                            enabledCell.Value = true;
                                        else
                                            enabledCell.Value = false;
                                    }
                                    else if (currCellLogOpType.Value.Equals(LogicalOperator.Operator.Or))
                                        enabledCell.Value = false;
                                }
                            }
                    }
                }

                //change values in case start
                prevCellEnabled = currCellEnabled;
                prevCellCodeRange = currCellCodeRange;
                prevCellLogOpType = currCellLogOpType;
                //change values in case end
            }
        }

        /// <summary>
        /// Returns the first row whose MeasureCode cell holds this CodeRange, compared with ==,
        /// skipping the row at ignoreIndex, or null when no row matches. This lets a caller look
        /// for the range in rows other than its own.
        /// </summary>
        public System.Windows.Forms.DataGridViewRow getRowForCodeRange(CodeRange codeRange, int? ignoreIndex)
        {
            for (int i = 0; i < this.Rows.Count; i++)
            {
                if (ignoreIndex != null && ignoreIndex.Value == i)
                    continue;

                DataGridViewRow row = this.Rows[i];
                DataGridViewTextBoxCell codeCell = (DataGridViewTextBoxCell)row.Cells["MeasureCode"];
                if (codeCell.Value != null)
                {
                    if (codeCell.Value is CodeRange)
                    {
                        if (codeRange == (CodeRange)codeCell.Value)
                            return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Left empty and without a call to the base method, so the DataError event is not raised
        /// and no error dialog appears. A failed format or parse, such as a Modifier value missing
        /// from its data source, is ignored.
        /// </summary>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Cancels editing in MeasureCode, MeasureDescription and LogicalOperator, leaving only
        /// Enabled and Modifier open to the user.
        /// </summary>
        public void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewColumn col = this.Columns[e.ColumnIndex];
            if (col != null)
            {
                if (col.Name.Equals("MeasureCode") || col.Name.Equals("MeasureDescription") || col.Name.Equals("LogicalOperator"))
                    e.Cancel = true;
            }
        }
        
        protected virtual void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.IsCurrentCellDirty)
                this.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// components is created only by InitializeComponent, so the container is disposed only
        /// when that method has run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
