/*
 * Provides a Windows Forms grid for editing a list of code ranges. The constructor builds the
 * columns from its flags, loadCodeRangeColl fills rows from a CodeRangeCollection, and savePreset
 * turns the rows back into a fresh collection. A code cell may hold a Code object from a finder
 * dialog, typed text, or a combo-box ID, and getCodeFromCell resolves all three forms for loading,
 * live edits, saving and the context menu alike. Handlers for value changes, row additions and
 * edit starts keep description cells in step with code cells, prefill the code type, and block
 * edits the current mode forbids. Several handlers detach themselves while they write cells, and a
 * right-click menu removes or swaps rows through the cell remembered in cmcell.
 */
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.uts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Callaren
{
    /// <summary>
    /// Describes a DataGridView that has Code specific functionality on Cell/Row level.
    /// Also holds the information on how the datagrid will function (Range Capable, internal Mode, etc...)
    /// </summary>
    public class CodeGridField : NORMETODataGridView
    {

        /// <summary>
        /// Cell under the most recent right-click in Normal mode; removeRow, moveRowUp and
        /// moveRowDown read its row index, so OnCellMouseDown must set it before any of those menu
        /// handlers run.
        /// </summary>
        protected DataGridViewCell cmcell;

        /// <summary>
        /// Component container created by InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Chooses how start and end codes are entered: CodeFinder uses text box columns filled by
        /// typing or by the finder dialog, ComboBox binds both code columns to a code table whose
        /// stored value is CodeID.
        /// </summary>
        public enum CodeMode
        { 
            CodeFinder,
            ComboBox
        }
        /// <summary>
        /// Normal allows editing codes and shows the row context menu; Condition adds a Condition
        /// column and allows editing only that column.
        /// </summary>
        public enum Mode
        {
            Normal,
            Condition
        }
        private NORMETOAdmin admin;
        private Mode mode;
        /// <summary>
        /// When true the grid carries EndCode and EndCodeDescription columns and each row is a
        /// start-to-end range; when false each row holds a single code.
        /// </summary>
        private bool range;
        private CodeType.Type? codeType;
        private CodeType.SubType? subCodeType;
        private CodeType.Type? assocCodeType;
        /// <summary>
        /// Always has a value once the constructor has run, because a missing code type falls back
        /// to CodeFinder.
        /// </summary>
        private CodeMode? codeMode;
        
        /// <summary>
        /// Range stamped as the target of each condition saved in Condition mode, and passed to
        /// findMatching when rows are loaded to pick the condition shown for each range.
        /// </summary>
        public CodeRange sendingCodeRange;

        /// <summary>
        /// Collection shown in the grid; loadCodeRangeColl replaces it with the one passed in,
        /// while savePreset and reset replace it with a new one.
        /// </summary>
        public CodeRangeCollection codeRangeColl;
        /// <summary>
        /// Associated ranges whose conditions refreshMeasureConditionCell filters by start code
        /// string.
        /// </summary>
        public CodeRangeCollection assocCodeRangeColl;

        /// <summary>
        /// Filled through the ref argument of DiagCode.getCodeDT in the constructor and in
        /// this_rowAdded.
        /// </summary>
        public CodeCollection codeColl;
        public Billing[] billCodeArr;
        public DiagCode[] diagCodeArr;
        public List<Code> modifierList;

        /// <summary>
        /// Lookup tables behind the three combo-box columns; their rows are found with Rows.Find on
        /// the stored ID, so each table needs a primary key on that ID.
        /// </summary>
        public DataTable codeTypeDT;
        public DataTable logicalOpDT;
        public DataTable conditionDT;

        /// <summary>
        /// Row of codeTypeDT matching this grid's code type, or null; when set, new rows are
        /// prefilled with it, it caches the code table in its CodeDT column, and in Normal mode the
        /// CodeType cell cannot be edited.
        /// </summary>
        private DataRow selectedCodeTypeDr;

        /// <summary>
        /// Constructor for the CodeGridField.  
        /// </summary>
        /// <param name="admin"></param>
        /// <param name="mode"></param>
        /// <param name="range"></param>
        /// <param name="codeType"></param>
        /// <param name="subCodeType"></param>
        /// <param name="codeColl"></param>
        /// <param name="sendingCodeRange"></param>
        /// <param name="assocCodeType"></param>
        /// <param name="assocCodeRangeColl"></param>
        public CodeGridField(NORMETOAdmin admin, Mode mode, bool range, CodeType.Type? codeType, CodeType.SubType? subCodeType, CodeRangeCollection codeColl, CodeRange sendingCodeRange, CodeType.Type? assocCodeType, CodeRangeCollection assocCodeRangeColl)
        {
            // Kept off while columns are built and existing ranges are loaded; it is switched on
            // only at the end of the constructor.
            this.AllowUserToAddRows = false;
            this.admin = admin;
            this.mode = mode;
            this.range = range;
            this.codeType = codeType;
            this.subCodeType = subCodeType;

            //figure out if we're showing a CodeFinder or a CodeComboBox
            if (codeType.HasValue)
            {
                // Modifier codes are picked from a combo box; every other code type goes through
                // the code finder.
                if (codeType.Equals(CodeType.Type.Modifier))
                    this.codeMode = CodeMode.ComboBox;
                else
                    this.codeMode = CodeMode.CodeFinder;
            }

            // Reached when no code type was given, so codeMode has a value from here on and later
            // code reads codeMode.Value directly.
            if (!codeMode.HasValue)
                this.codeMode = CodeMode.CodeFinder;

            this.codeRangeColl = codeColl;
            this.sendingCodeRange = sendingCodeRange;

            this.assocCodeType = assocCodeType;
            this.assocCodeRangeColl = assocCodeRangeColl;

            // The grid is unbound: rows are created by hand in loadCodeRangeColl or by the user,
            // and getCodeFromCell treats an empty DataPropertyName as the sign of a text box code
            // column.
            this.DataSource = null;

            //the standard for CodeType ID's is 1 - Diag Code, 2 - Billing Code
            codeTypeDT = CodeType.getCodeTypeDT();

            //preselect the code type row matching the code type of this grid
            if (codeType.HasValue)
            {
                // If several rows carry the same type the last one wins; if none match,
                // selectedCodeTypeDr stays null and the CodeType column stays editable.
                foreach (DataRow codeTypeDr in codeTypeDT.Rows)
                {
                    if (codeTypeDr["CodeTypeObj"] != null)
                    {
                        CodeType rowCodeType = (CodeType)codeTypeDr["CodeTypeObj"];
                        if (rowCodeType.type.Equals(codeType.Value))
                            selectedCodeTypeDr = codeTypeDr;
                    }
                }
            }

            // Both tables back combo columns below and are later searched by
            // getLogicalOperatorFromCell and getConditionFromCell.
            logicalOpDT = LogicalOperator.getLogicalOperatorDT();
            conditionDT = CodeCondition.getConditionDT();

            //GET THE CODE COLLECTION FROM THE ADMIN BASED ON THE CODETYPE OF THIS GRID
            DataTable diagCodeDT = DiagCode.getCodeDT(this.admin, codeType.Value, ref this.codeColl);

            //for practically everything that we have in the Rule Field edit screens, we have a ComboBox, DiagCode, Condition and a Description column
            DataGridViewComboBoxColumn codeTypeColumn = new DataGridViewComboBoxColumn();
            // Start and end columns are created later because their cell kind depends on codeMode.
            DataGridViewColumn startCodeColumn = null;
            DataGridViewTextBoxColumn startCodeDescriptionColumn = new DataGridViewTextBoxColumn();
            DataGridViewColumn endCodeColumn = null;
            DataGridViewTextBoxColumn endCodeDescriptionColumn = new DataGridViewTextBoxColumn();
            DataGridViewComboBoxColumn logicalOpColumn = new DataGridViewComboBoxColumn();
            DataGridViewComboBoxColumn conditionColumn = new DataGridViewComboBoxColumn();
            DataGridViewTextBoxColumn modifierColumn = new DataGridViewTextBoxColumn();


            codeTypeColumn.HeaderText = "Code Type";
            startCodeDescriptionColumn.HeaderText = "Description";
            endCodeDescriptionColumn.HeaderText = "Description";
            logicalOpColumn.HeaderText = "Logical Operator";
            conditionColumn.HeaderText = "Condition";
            modifierColumn.HeaderText = "Modifiers";

            // Column names are the keys used for every later cell lookup, such as
            // Cells["StartCode"], so renaming one here breaks those lookups.
            codeTypeColumn.Name = "CodeType";
            startCodeDescriptionColumn.Name = "StartCodeDescription";
            endCodeDescriptionColumn.Name = "EndCodeDescription";
            logicalOpColumn.Name = "LogicalOperator";
            conditionColumn.Name = "Condition";
            modifierColumn.Name = "Modifiers";

            // The combo shows the CodeType text but stores CodeTypeID, which is the key later
            // passed to codeTypeDT.Rows.Find.
            codeTypeColumn.DataSource = codeTypeDT;
            codeTypeColumn.DisplayMember = "CodeType";
            codeTypeColumn.ValueMember = "CodeTypeID";
            codeTypeColumn.DataPropertyName = "CodeTypeObj";

            // In ComboBox mode both code columns share the one code table and store CodeID values,
            // which getCodeFromCell resolves through the CodeCellWrapper tag set in this_rowAdded.
            if (codeMode.Value.Equals(CodeMode.ComboBox))
            {
                startCodeColumn = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn startCodeColumnNORMETO=(DataGridViewComboBoxColumn)startCodeColumn;

                startCodeColumnNORMETO.DataSource = diagCodeDT;
                startCodeColumnNORMETO.DisplayMember = "Code";
                startCodeColumnNORMETO.ValueMember = "CodeID";
                startCodeColumnNORMETO.DataPropertyName = "CodeObj";

                endCodeColumn = new DataGridViewComboBoxColumn();
                DataGridViewComboBoxColumn endCodeColumnNORMETO = (DataGridViewComboBoxColumn)endCodeColumn;

                endCodeColumnNORMETO.DataSource = diagCodeDT;
                endCodeColumnNORMETO.DisplayMember = "Code";
                endCodeColumnNORMETO.ValueMember = "CodeID";
                endCodeColumnNORMETO.DataPropertyName = "CodeObj";
            }
            else
            {
                // Text box columns get no DataPropertyName, which is how getCodeFromCell tells
                // typed text apart from bound values.
                startCodeColumn = new DataGridViewTextBoxColumn();
                endCodeColumn = new DataGridViewTextBoxColumn();
            }

            startCodeColumn.HeaderText = "Start Code";
            startCodeColumn.Name = "StartCode";

            endCodeColumn.HeaderText = "End Code";
            endCodeColumn.Name = "EndCode";

            logicalOpColumn.DataSource = logicalOpDT;
            logicalOpColumn.DisplayMember = "Op";
            logicalOpColumn.ValueMember = "OpID";
            logicalOpColumn.DataPropertyName = "OpObj";

            conditionColumn.DataSource = conditionDT;
            conditionColumn.DisplayMember = "Cond";
            conditionColumn.ValueMember = "CondId";
            conditionColumn.DataPropertyName = "CondObj";

            //adds the columns that are relevant for each GridView
            Columns.Add(codeTypeColumn);
            // Column order matters: loadCodeRangeColl fills rows by position, with CodeType at 0,
            // start code at 1 and its description at 2, then end code and description at 3 and 4
            // only when range is set.
            Columns.Add(startCodeColumn);
            Columns.Add(startCodeDescriptionColumn);

            if (range)
            {
                Columns.Add(endCodeColumn);
                Columns.Add(endCodeDescriptionColumn);
            }
            else
            {
                // Without an end column the single code column is relabelled from "Start Code" to
                // "Code".
                startCodeColumn.HeaderText = "Code";
                startCodeDescriptionColumn.HeaderText = "Description";

            }

            // The logical operator lands at index 5 with range or 3 without, which is the offset
            // of -2 applied in loadCodeRangeColl.
            Columns.Add(logicalOpColumn);

            if (this.mode.Equals(Mode.Condition))
            {
                // Sits right after the logical operator, at index 6 with range or 4 without.
                Columns.Add(conditionColumn);
            }

            if (this.codeType.HasValue && 
                this.codeType.Equals(CodeType.Type.Billing) && 
                this.subCodeType.HasValue && 
                this.subCodeType.Equals(CodeType.SubType.ProfFee))
            {
                // The Modifiers column exists only for Billing grids of sub type ProfFee; the same
                // test guards each access to Cells["Modifiers"], since the column is otherwise
                // absent.
                Columns.Add(modifierColumn);
            }

            //handle events for the datagrid field

            CurrentCellDirtyStateChanged += dgv_CurrentCellDirtyStateChanged;
            // Handlers are attached before loading, so RowsAdded runs for each loaded row;
            // loadCodeRangeColl detaches the value-change handler on its own.
            CellBeginEdit += dgv_CellBeginEdit;
            this.CellValueChanged += this_cellValueChanged;
            this.RowsAdded += this_rowAdded;

            InitializeComponent();

            if (codeRangeColl != null)
            {
                // Without a collection the grid starts empty apart from the new-row placeholder
                // enabled below.
                loadCodeRangeColl(codeRangeColl);
            }
            //this has to be after the load above, otherwise EVERY row that is loaded has a pencil (dirty) displayed, even though it didn't need edits
            //this allows the user to be able to add next rows after loading
            this.AllowUserToAddRows = true;

            



        }


        /// <summary>
        /// Virtual used to be able to PASS UP the Delegate to the datafield that things have occurred.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // Forwards unchanged to the base implementation; derived grids can override it
            // further.
            base.OnEditingControlShowing(e);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Forwards unchanged to the base implementation.
            base.OnColumnHeaderMouseClick(e);
        }

        public void removeAllRows()
        {
            // Clears the rows only; codeRangeColl is left as it was, which reset takes care of.
            Rows.Clear();
        }

        /// <summary>
        /// Resets the grid.
        /// </summary>
        public void reset()
        {
            // Code type, mode and the lookup tables are kept, so the grid can be refilled with the
            // same layout.
            removeAllRows();
            codeRangeColl = new CodeRangeCollection();
        }

        /// <summary>
        /// for loading existing CodeRanges, such as a rule field which has one or more CodeRanges selected.
        /// </summary>
        /// <param name="codeColl"></param>
        public void loadCodeRangeColl(CodeRangeCollection codeColl)
        {
            // A null collection returns without touching the current rows or collection.
            if (codeColl == null)
                return;

            // Detached so that building rows does not run the value-change logic, which would
            // blank end codes and descriptions of loaded rows.
            this.CellValueChanged -= this_cellValueChanged;
            codeRangeColl = codeColl;

            // Index shift for columns after the range pair: without range the two end columns are
            // missing, so the logical operator moves from 5 to 3 and the condition or modifier
            // column from 6 to 4.
            int offsetRows = 0;
            if (!this.range)
                offsetRows = -2;

            if (codeRangeColl != null)
            {
                foreach (CodeRange cR in codeRangeColl.codeRangeList)
                {

                    // Ranges without a start code or without its code type are skipped, as are
                    // code types not found in codeTypeDT.
                    if (cR.startCode != null && cR.startCode.codeType != null)
                    {
                        CodeType codeType = cR.startCode.codeType;

                        //Look up the Code Value Type from the code set provided in the CodeRange
                        //this is a data table that links CodeType with what is needed to call a SQL statement - CodeType DataTable
                        DataRow resultDr = codeTypeDT.Rows.Find(codeType.id);
                        if (resultDr != null)
                        {
                            // One slot per column in the current layout; slots left unset stay
                            // null.
                            object[] rowItems = new object[Columns.Count];
                            rowItems[0] = codeType.id;

                            // CodeFinder cells hold the Code object itself, ComboBox cells hold
                            // its id to match the column's ValueMember.
                            if (codeMode.Value.Equals(CodeMode.CodeFinder))
                                rowItems[1] = cR.startCode;
                            else
                                rowItems[1] = cR.startCode.id;
                            rowItems[2] = cR.startCode.Description;

                            bool hasDescriptionRow = false;


                            if (this.range)
                            {
                                if (cR.endCode != null && cR.endCode.codeType != null)
                                {
                                    if (codeMode.Value.Equals(CodeMode.CodeFinder))
                                        rowItems[3] = cR.endCode;
                                    else
                                        rowItems[3] = cR.endCode.id;
                                    rowItems[4] = cR.endCode.Description;
                                    hasDescriptionRow = true;
                                }

                                //removed "else" for this emptying out since its conditional on the previous "this.range"
                                if (!hasDescriptionRow)
                                {
                                    // A range whose end code is missing leaves both end slots
                                    // empty.
                                    rowItems[3] = null;
                                    rowItems[4] = null;
                                }
                            }

                            // The operator id selects the combo entry; null leaves the cell blank.
                            if (cR.logicalOp != null)
                                rowItems[5 + offsetRows] = cR.logicalOp.id;
                            else
                                rowItems[5 + offsetRows] = null;


                            // Only the condition that findMatching returns for sendingCodeRange is
                            // shown; its id selects the combo entry, and without a match the cell
                            // stays empty.
                            if (this.mode.Equals(Mode.Condition))
                            {
                                CodeCondition matching = null;
                                if (cR.condColl != null && ValneVo.NotNullOrEmpty(cR.condColl.condList))
                                    matching = cR.condColl.findMatching(this.sendingCodeRange);

                                if (matching != null)
                                    rowItems[6 + offsetRows] = matching.id;
                                else
                                    rowItems[6 + offsetRows] = null;
                            }

                            if (this.codeType.HasValue && 
                                this.codeType.Equals(CodeType.Type.Billing) && 
                                subCodeType.HasValue && 
                                subCodeType.Equals(CodeType.SubType.ProfFee))
                            {
                                // If several collections sit in miscObjList the last one wins;
                                // with none the cell shows the text "Empty", which savePreset
                                // skips because it is not a CodeRangeCollection.
                                bool hasModifiers = false;
                                if (ValneVo.NotNullOrEmpty(cR.miscObjList))
                                {
                                    foreach(Object obj in cR.miscObjList)
                                    {
                                        if (obj is CodeRangeCollection)
                                        {
                                            rowItems[6 + offsetRows] = (CodeRangeCollection)obj;
                                            hasModifiers = true;
                                        }
                                    }
                                }

                                if (!hasModifiers)
                                    rowItems[6 + offsetRows] = "Empty";

                            }

                            //This is what is inserting the rows into the grid for each load.

                            DataGridViewRow row = new DataGridViewRow();
                            // CreateCells builds cells matching this grid's columns and fills them
                            // with rowItems in order.
                            row.CreateCells(this, rowItems);
                            // The tag ties the row to its source range so savePreset can find it
                            // again.
                            row.Tag = new CodeRangeRowWrapper(cR);
                            // Adding the row raises RowsAdded, so this_rowAdded also runs for it.
                            Rows.Add(row);
                        }
                    }

                }
            }

            // Reattached so user edits after loading get the live handling again.
            this.CellValueChanged += this_cellValueChanged;
        }

        /// <summary>
        /// Triggered from the form that contains this grid to save the grid entries into codeRange collection.
        /// </summary>
        /// <param name="clicked"></param>
        /// <returns></returns>
        public CodeRangeCollection savePreset(bool clicked, bool ignoreName)
        {
            //this doesn't work, needs a fresh codecollection.  there are row count BOOLEANS for every action, so we actually need to rebuild each time
            codeRangeColl = new CodeRangeCollection();

            // Each row is read on its own; it is skipped when the code type is unset or unknown,
            // when the start code cell is empty, or when the start code cannot be resolved to a
            // Code.
            foreach (DataGridViewRow row in Rows)
            {
                DataGridViewComboBoxCell codeTypeCell = (DataGridViewComboBoxCell)row.Cells["CodeType"];

                if (codeTypeCell.Value != null)
                {
                    DataRow resultDr = codeTypeDT.Rows.Find(codeTypeCell.Value);

                    if (resultDr != null)
                    {
                        DataGridViewCell startCodeCell = row.Cells["StartCode"];
                        DataGridViewCell startCodeDescCell = row.Cells["StartCodeDescription"];

                        if (startCodeCell.Value != null)
                        {
                            Code startCode = null;
                            startCode = getCodeFromCell(startCodeCell, startCodeDescCell);

                            if (startCode != null)
                            {

                                Code endCode = null;
                                // The end code is read only for range grids and may stay null,
                                // which gives a single-code range.
                                if (range)
                                {
                                    DataGridViewCell endCodeCell = row.Cells["EndCode"];
                                    DataGridViewCell endCodeDescCell = row.Cells["EndCodeDescription"];
                                    endCode = getCodeFromCell(endCodeCell, endCodeDescCell);
                                }

                                // Both codes are rebuilt with the row's selected code type rather
                                // than the type they were loaded with.
                                CodeType codeType = (CodeType)resultDr["CodeTypeObj"];
                                Code code1 = new Code(startCode.id, startCode.CodeStr, startCode.Description, codeType);
                                Code code2 = null;

                                if (endCode != null && range)
                                    code2 = new Code(endCode.id, endCode.CodeStr, endCode.Description, codeType);

                                DataGridViewComboBoxCell logicalOpCell = (DataGridViewComboBoxCell)row.Cells["LogicalOperator"];
                                LogicalOperator logicalOp = getLogicalOperatorFromCell(logicalOpCell);

                                bool createdCR = false;
                                CodeRange cr = null;

                                // A row tagged by loadCodeRangeColl has its original range updated
                                // in place only when that range is already in the collection being
                                // rebuilt; otherwise a new range is created and appended.
                                if (row.Tag != null && row.Tag is CodeRangeRowWrapper)
                                {
                                    CodeRangeRowWrapper wrapper = (CodeRangeRowWrapper)row.Tag;
                                    if (wrapper.codeRange != null && this.codeRangeColl.codeRangeList.Contains(wrapper.codeRange))
                                    {
                                        cr = wrapper.codeRange;
                                        cr.startCode = code1;
                                        cr.endCode = code2;
                                        cr.logicalOp = logicalOp;
                                        createdCR = true;
                                    }
                                }

                                if (!createdCR)
                                {
                                    cr = new CodeRange(code1, code2, logicalOp);
                                    codeRangeColl.codeRangeList.Add(cr);
                                }

                                // In Condition mode the chosen condition is pointed at
                                // sendingCodeRange and merged into the range's condition
                                // collection, which is created on first use.
                                if (mode.Equals(Mode.Condition))
                                {
                                    DataGridViewComboBoxCell conditionCell = (DataGridViewComboBoxCell)row.Cells["Condition"];
                                    CodeCondition condition = getConditionFromCell(conditionCell);

                                    if (condition != null)
                                    {
                                        condition.targetCodeRange = this.sendingCodeRange;

                                        if (cr.condColl == null)
                                            cr.condColl = new CodeConditionCollection(cr);

                                        cr.condColl.updateConditionList(condition);
                                        // owningCodeRange is a new CodeRange built from the row's
                                        // cells by getCodeRangeFromRow, not the cr object just
                                        // updated.
                                        CodeRange owningCR = getCodeRangeFromRow(row.Index);
                                        condition.owningCodeRange = owningCR;
                                    }
                                }

                                if (this.codeType.HasValue && 
                                    this.codeType.Equals(CodeType.Type.Billing) && 
                                    subCodeType.HasValue && 
                                    subCodeType.Equals(CodeType.SubType.ProfFee))
                                {
                                    // miscObjList is reset on every save, so only the modifier
                                    // collection now in the cell survives.
                                    cr.miscObjList = null;
                                    DataGridViewTextBoxCell modifierCell = (DataGridViewTextBoxCell)row.Cells["Modifiers"];
                                    CodeRangeCollection modifierList = null;
                                    
                                    // The "Empty" placeholder string fails the type test, leaving
                                    // miscObjList null.
                                    if(modifierCell.Value != null && modifierCell.Value is CodeRangeCollection)
                                    {
                                        modifierList = (CodeRangeCollection)modifierCell.Value;
                                        ValneVo.Add<object>(ref cr.miscObjList, modifierList);
                                    }
                                                
                                }

                            }
                        }
                    }

                }

            }

            // Ranges come back in grid row order.
            return codeRangeColl;
        }

        /// <summary>
        /// Provides the live callback for cells that were edited and reacts by filling in or removing code information from the other cells.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void this_cellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            // Detached while this method writes other cells of the row, so those writes do not
            // re-enter it; it is reattached at the end on every path.
            this.CellValueChanged -= this_cellValueChanged;
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            DataGridViewColumn owningColumn = cell.OwningColumn;

            // Dispatch by column name; changes to any other column, such as logical operator,
            // condition or modifiers, do nothing here.
            if (owningColumn.Name.Equals("CodeType"))
            {
                //This handles what happens to the code entries should you select a different code type - we basically wipe them empty.

                DataGridViewComboBoxCell codeTypeCell = (DataGridViewComboBoxCell)Rows[e.RowIndex].Cells[e.ColumnIndex];
                // Picking a code type blanks the start code and its description, which belonged to
                // the old type; the end code cells are left as they are.
                DataRow resultDr = codeTypeDT.Rows.Find(codeTypeCell.Value);
                if (resultDr != null)
                {
                    CodeType codeType = (CodeType)resultDr["CodeTypeObj"];
                    if (codeType != null)
                    {
                        DataGridViewCell startCodeCell = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["StartCode"];
                        DataGridViewCell startCodeDescCell = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["StartCodeDescription"];

                        startCodeCell.Value = null;
                        startCodeDescCell.Value = null;
                    }
                }
            }
            else if (owningColumn.Name.Equals("StartCode"))
            {
                //this handles the logic for what happens when a start code is either entered in from UI edit or finder code.  
                //Enters in the description (from the database call and the logic above for the end codes)
                DataGridViewCell startCodeCell = Rows[e.RowIndex].Cells["StartCode"];
                DataGridViewCell startCodeDescCell = Rows[e.RowIndex].Cells["StartCodeDescription"];

                DataGridViewCell endCodeCell = null;
                if (this.range)
                    endCodeCell = Rows[e.RowIndex].Cells["EndCode"];

                // The start code is resolved with getCodeFromCell, so typed text, a finder Code or
                // a combo ID are all handled.
                Code startCode = getCodeFromCell(startCodeCell, startCodeDescCell);

                // An unresolvable start code leaves every other cell untouched.
                if (startCode != null)
                {
                    DataGridViewTextBoxCell startCodeDescTBCell = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["StartCodeDescription"];
                    if (startCodeDescTBCell != null)
                        startCodeDescTBCell.Value = startCode.Description;

                    // A new start code invalidates any end code, so the end code is cleared and
                    // its description set to an empty string.
                    if (this.range)
                    {
                        endCodeCell.Value = null;
                        DataGridViewTextBoxCell endCodeDescTBCell = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["EndCodeDescription"];
                        if (endCodeDescTBCell != null)
                            endCodeDescTBCell.Value = "";
                    }
                }
            }
            else if (owningColumn.Name.Equals("EndCode"))
            {
                //this handles the same as above, only for the end codes.
                DataGridViewCell startCodeCell = Rows[e.RowIndex].Cells["StartCode"];
                DataGridViewCell startCodeDescCell = Rows[e.RowIndex].Cells["StartCodeDescription"];
                DataGridViewCell endCodeCell = Rows[e.RowIndex].Cells["EndCode"];
                DataGridViewCell endCodeDescCell = Rows[e.RowIndex].Cells["EndCodeDescription"];

                Code startCode = getCodeFromCell(startCodeCell, startCodeDescCell);
                Code endCode = getCodeFromCell(endCodeCell, endCodeDescCell);
                // The end description is filled only when Code.codesInRange accepts the pair;
                // otherwise it keeps its previous text.
                Boolean codesInRange = Code.codesInRange(startCode, endCode);

                DataGridViewTextBoxCell endCodeDescTBCell = (DataGridViewTextBoxCell)Rows[e.RowIndex].Cells["EndCodeDescription"];

                if (codesInRange)
                {
                    CodeRange testRange = new CodeRange(startCode, endCode, null);

                    if (endCodeDescTBCell != null)
                        endCodeDescTBCell.Value = endCode.Description;
                }
            }

            this.CellValueChanged += this_cellValueChanged;

        }

        /// <summary>
        /// Gets the user selected CodeType from the appropriate cell (ComboBoX)
        /// </summary>
        /// <param name="codeTypeCell"></param>
        /// <returns></returns>
        public CodeType getCodeTypeFromCell(DataGridViewComboBoxCell codeTypeCell)
        {
            // Looks up the CodeTypeID stored by the combo; the result is null when the cell is
            // empty, the ID is unknown, or the row has no CodeType object.
            DataRow codeTypeDr = codeTypeDT.Rows.Find(codeTypeCell.Value);
            if (codeTypeDr != null)
            {
                CodeType codeType = (CodeType)codeTypeDr["CodeTypeObj"];
                if (codeType != null)
                    return codeType;
            }

            return null;
        }

        /// <summary>
        /// Gets the user entered and/or selected Code from the appropriate cell (DataGridViewComboBox be it via CodeFinder) or customized Finder.
        /// </summary>
        /// <param name="codeCell"></param>
        /// <param name="descCell"></param>
        /// <returns></returns>
        public Code getCodeFromCell(DataGridViewCell codeCell, DataGridViewCell descCell)
        {
            // Three forms are handled in order: typed text, a Code object, then a key into an
            // attached code table.
            if (codeCell == null)
                return null;
            else
            {
                // Typed text in a text box column builds a new Code from the string, taking a
                // non-empty description cell as its description; text "123" with a blank
                // description cell gives a Code from "123" with a null description.
                if (String.IsNullOrEmpty(codeCell.OwningColumn.DataPropertyName) &&
                    codeCell.Value != null && codeCell.Value is string && !String.IsNullOrEmpty((string)codeCell.Value))
                {
                    string statedDesc = null;
                    if (descCell != null && descCell.Value != null && descCell.Value is string && !String.IsNullOrEmpty((string)descCell.Value))
                        statedDesc = (string)descCell.Value;

                    return new Code((string)codeCell.Value, statedDesc, null, null, null);
                }
                else if (codeCell.Value != null && codeCell.Value is Code)
                {
                    // A Code object placed by the finder is returned itself; when a description
                    // cell is passed, its Description is overwritten with that cell's text, or
                    // null when the cell is blank, so callers change the object stored in the
                    // grid.
                    Code code = (Code)codeCell.Value;

                    if (descCell != null)
                    {
                        string statedDesc = null;
                        if (descCell.Value != null && descCell.Value is string && !String.IsNullOrEmpty((string)descCell.Value))
                            statedDesc = (string)descCell.Value;
                        code.Description = (string)statedDesc;
                    }
                    return code;
                }
                else
                {
                    // Otherwise the value is treated as a key into the code table attached through
                    // a CodeCellWrapper tag, as this_rowAdded does for ComboBox cells; without
                    // that tag the result is null.
                    DataTable dt = null;

                    //theory is that the editing is 'delete and insert' so any codeCell.Tag assignments to the cell are lost unless they are reassigned after insertion in the grid
                    if (codeCell.Tag != null && codeCell.Tag is CodeCellWrapper)
                    {
                        CodeCellWrapper tagWrapper = (CodeCellWrapper)codeCell.Tag;
                        dt = tagWrapper.codeDT;
                    }

                    if (dt != null)
                    {
                        DataRow resultDr = dt.Rows.Find(codeCell.Value);

                        if (resultDr != null)
                            return (Code)resultDr["CodeObj"];
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the user entered or selected LogicalOperator from the appropriate cell (DataGridViewComboBox).
        /// </summary>
        /// <param name="opCell"></param>
        /// <returns></returns>
        public LogicalOperator getLogicalOperatorFromCell(DataGridViewComboBoxCell opCell)
        {

            // The reference check accepts only cells backed by this grid's own logicalOpDT; other
            // cells and unknown IDs give null.
            if (opCell.DataSource == logicalOpDT)
            {
                DataRow logicalOpDr = logicalOpDT.Rows.Find(opCell.Value);
                if (logicalOpDr != null)
                    return (LogicalOperator)logicalOpDr["OpObj"];
            }

            return null;
        }

        /// <summary>
        /// Gets the user entered or selected CodeCondition from the appropriate cell (DataGridViewComboBox).
        /// </summary>
        /// <param name="condCell"></param>
        /// <returns></returns>
        public CodeCondition getConditionFromCell(DataGridViewComboBoxCell condCell)
        {

            // Same rule as for logical operators: only cells backed by this grid's conditionDT,
            // and only known IDs, give a condition.
            if (condCell.DataSource == conditionDT)
            {
                DataRow conditionDr = conditionDT.Rows.Find(condCell.Value);
                if (conditionDr != null)
                    return (CodeCondition)conditionDr["CondObj"];
            }

            return null;
        }

        /// <summary>
        /// Triggers the dialogue that the data entered is either invalid or wrong format.
        /// </summary>
        /// <param name="displayErrorDialogIfNoHandler"></param>
        /// <param name="e"></param>
        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Forwards unchanged, so the base class decides whether the error dialog is shown.
            base.OnDataError(displayErrorDialogIfNoHandler, e);

        }

        /// <summary>
        /// See if the edits to the cells are allowed. (not applicable for each cell type, not allowed to edit the Start Code if in the measure Conditions form, etc...)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dgv_CellBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
        {
            // Detached for the duration of the handler and reattached at its end, so an edit start
            // raised while the message boxes or popup below are open is not handled by it.
            CellBeginEdit -= dgv_CellBeginEdit;
            DataGridViewCell cell=Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell != null)
            {
                DataGridViewColumn column = cell.OwningColumn;
                if (column != null)
                {
                    if (mode.Equals(Mode.Normal))
                    {
                        // With a preselected code type the CodeType cell is locked.
                        if (column.Name.Equals("CodeType") && selectedCodeTypeDr!=null)
                            e.Cancel = true;
                        else if (column.Name.Equals("EndCode"))
                        {
                            // An end code may be chosen only after a start code that
                            // Code.isNumericCode accepts, such as "123" or "V123" in the warning
                            // text.
                            DataGridViewCell startCodeCell = Rows[e.RowIndex].Cells["StartCode"];
                            DataGridViewCell startCodeDescCell = Rows[e.RowIndex].Cells["StartCodeDescription"];

                            if (startCodeCell.Value == null)
                            {
                                e.Cancel = true;
                                MessageBox.Show("Please select a Starting Range Code before selecting a Ending Range Code.", "Warning");
                            }
                            else
                            {
                                Code startCode = getCodeFromCell(startCodeCell,startCodeDescCell);
                                bool isNumericCode = Code.isNumericCode(startCode);
                                if (!isNumericCode)
                                {
                                    e.Cancel = true;
                                    MessageBox.Show("Please select a numeric Starting Range Code (i.e. \"123\", \"V123\")before selecting an Ending Range Code", "Warning");
                                }
                            }
                        }
                        else if (column.Name.Equals("Modifiers"))
                        {
                            //this will trigger the edit modifiers screen

                            e.Cancel = true;
                            //do the edit codes process
                            CodeRangeCollection modifierColl = null;
                            // Modifiers are never edited in place: the edit is cancelled and a
                            // modal pqrs_editCodes dialog for Modifier codes opens with the cell's
                            // current collection, if any.
                            if (cell.Value != null && cell.Value is CodeRangeCollection)
                                modifierColl = (CodeRangeCollection)cell.Value;
                            
                            // The callback gets the result with the Point passed below, whose X is
                            // the column and Y the row, and codesEdited_target writes it back into
                            // that cell.
                            EventHandler<CodeRangeCollEventArgs> callback = new EventHandler<CodeRangeCollEventArgs>(this.codesEdited_target);

                            //triggers the edit modifiers popup...
                            pqrs_editCodes popup = new pqrs_editCodes(admin,Mode.Normal, false, CodeType.Type.Modifier, modifierColl, null, null, callback, new Point(cell.ColumnIndex, cell.RowIndex));
                            popup.ShowDialog();
                        }
                    }
                    else if (mode.Equals(Mode.Condition))
                    {
                        // In Condition mode every column except Condition is read-only.
                        if (!column.Name.Equals("Condition"))
                            e.Cancel = true;
                    }

                }
            }
            CellBeginEdit += dgv_CellBeginEdit;
        }

        /// <summary>
        /// Creates a CodeRange object from the values in the specified CodeGridField Row.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public CodeRange getCodeRangeFromRow(int rowIndex)
        {
            CodeRange range = null;
            Code startCode = null, endCode = null;

            DataGridViewRow row = Rows[rowIndex];
            DataGridViewCell startCodeCell = row.Cells["StartCode"];
            DataGridViewCell startCodeDescCell = row.Cells["StartCodeDescription"];

            // The end code is read only for range grids, so for single-code grids it stays null.
            startCode = getCodeFromCell(startCodeCell, startCodeDescCell);

            if (this.range)
            {
                DataGridViewCell endCodeCell = row.Cells["EndCode"];
                DataGridViewCell endCodeDescCell = row.Cells["EndCodeDescription"];
                endCode = getCodeFromCell(endCodeCell, endCodeDescCell);
            }

            // No resolvable start code gives null, whatever the end cells hold.
            if (startCode != null)
                range = new CodeRange(startCode, endCode);
            
            return range;
        }

        /// <summary>
        /// for Modifier use only, unconfigured.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="codeType"></param>
        public void editCodeCell(Point? location, CodeType.Type? codeType)
        {
            // The location's X is the column and Y the row; without a location nothing happens.
            if (!location.HasValue)
                return;

            CodeType newCodeType = null;

            //use the coord to find the row int the grid, and then use the codetypeDT to find the corresponding codetype from the CodeType column
            //to know which type of code to send to the codefinder as a default.  
            if (!codeType.HasValue)
            {
                // With no explicit type, the row's CodeType cell decides which code systems the
                // finder offers.
                DataGridViewComboBoxCell codeTypeCell = (DataGridViewComboBoxCell)Rows[location.Value.Y].Cells["CodeType"];
                if (codeTypeCell != null)
                    newCodeType = getCodeTypeFromCell(codeTypeCell);
            }
            else
                newCodeType = new CodeType(codeType);

            if (newCodeType != null)
            {


                CodeType.Type finderType = default(CodeType.Type);

                List<UmlsCodeFinder.CodeSystems> codeSystems = new List<UmlsCodeFinder.CodeSystems>();
                // Billing searches CPT and HCPCS, Diagnosis searches ICD9CM and ICD10; any other
                // type leaves the list empty and no finder is shown.
                if (newCodeType.type.Equals(CodeType.Type.Billing))
                {
                    finderType = CodeType.Type.Billing;
                    codeSystems.Add(UmlsCodeFinder.CodeSystems.CPT);
                    codeSystems.Add(UmlsCodeFinder.CodeSystems.HCPCS);
                }
                else if (newCodeType.type.Equals(CodeType.Type.Diagnosis))
                {
                    finderType = CodeType.Type.Diagnosis;
                    codeSystems.Add(UmlsCodeFinder.CodeSystems.ICD9CM);
                    codeSystems.Add(UmlsCodeFinder.CodeSystems.ICD10);
                }




                if (codeSystems.Count > 0)
                {
                    // The finder is modal; its selection comes back through codeSet_target with
                    // the same location.
                    CodeFinderPage finder = new CodeFinderPage(codeSet_target, finderType, codeSystems, new Point(location.Value.X, location.Value.Y));
                    finder.ShowDialog();
                }
            }




        }

        /// <summary>
        /// Triggered when the CodeRanges selected/edited from the pqrs_editCodes form for a given modifier are selected/edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void codesEdited_target(object sender, CodeRangeCollEventArgs e)
        {
            // Events without a range list are ignored, leaving the cell unchanged.
            if (e == null || e.codeRangeColl == null || e.codeRangeColl.codeRangeList == null)
                return;

            // gridLocation carries X as column and Y as row, matching the Point built in
            // dgv_CellBeginEdit.
            DataGridViewCell cell = Rows[e.gridLocation.Y].Cells[e.gridLocation.X];

            if (cell == null)
                return;

            // Writing the collection raises CellValueChanged for the Modifiers column, which
            // this_cellValueChanged ignores.
            cell.Value = e.codeRangeColl;
        }

        /// <summary>
        /// Triggered behind the scenes when an empty row is added.  Checks to see if you had already pre-selected a CodeType with from the drop down which fills it in the row that is triggered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void this_rowAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

            //remove the listeners FOR a MOMENT so we don't get cell already edited events when we are the ones editing it.
            RowsAdded -= this_rowAdded;
            // Both handlers are reattached at the end whichever path the method takes.
            CellValueChanged -= this_cellValueChanged;

            // Only the row at e.RowIndex is handled; e.RowCount is not read.
            DataGridViewRow row = Rows[e.RowIndex];
            if (selectedCodeTypeDr != null)
            {
                DataGridViewComboBoxCell codeTypeCell = (DataGridViewComboBoxCell)row.Cells["CodeType"];
                // Prefills the preselected type's ID; with CellValueChanged detached this does not
                // blank the start code as a user pick would.
                codeTypeCell.Value = selectedCodeTypeDr["CodeTypeID"];

                DataTable dt = null;
                // The code table is fetched once and cached in the preselected row's CodeDT
                // column; later rows reuse it.
                if (selectedCodeTypeDr["CodeDT"] != DBNull.Value)
                    dt = (DataTable)selectedCodeTypeDr["CodeDT"];
                else
                {
                    CodeType codeType = (CodeType)selectedCodeTypeDr["CodeTypeObj"];
                    dt = DiagCode.getCodeDT(admin, codeType, ref codeColl);
                    selectedCodeTypeDr["CodeDT"] = (object)dt;
                }

                if (dt != null)
                {
                    // Only ComboBox cells need the tag, because their values are CodeIDs that
                    // getCodeFromCell resolves through the attached table.
                    if (codeMode.Equals(CodeMode.ComboBox))
                    {
                        DataGridViewCell startCodeCell = Rows[e.RowIndex].Cells["StartCode"];
                        startCodeCell.Tag = new CodeCellWrapper(dt);

                        if (range)
                        {
                            DataGridViewCell endCodeCell = Rows[e.RowIndex].Cells["EndCode"];
                            endCodeCell.Tag = new CodeCellWrapper(dt);
                        }
                    }
                }
            }

            if (this.codeType.HasValue && 
                this.codeType.Equals(CodeType.Type.Billing) && 
                this.subCodeType.HasValue && 
                this.subCodeType.Equals(CodeType.SubType.ProfFee))
            {
                // A row without modifiers shows the placeholder text, which savePreset skips.
                DataGridViewTextBoxCell modifierCell = (DataGridViewTextBoxCell)row.Cells["Modifiers"];
                if (modifierCell.Value == null)
                    modifierCell.Value = "Empty";
            }


            CellValueChanged += this_cellValueChanged;
            RowsAdded += this_rowAdded;

        }

        /// <summary>
        /// Handles the selection of a cell.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Right-clicks only; other buttons go straight to base handling.
            if (MouseButtons.Right.Equals(e.Button))
            {
                int rowIndex = e.RowIndex;
                // A click on the column header row returns at once.
                if (rowIndex == -1) { return; }

                if (mode.Equals(Mode.Normal))
                {
                    // The menu is built only in Normal mode; the clicked row is selected and its
                    // cell stored for the menu handlers.
                    Rows[rowIndex].Selected = true;

                    cmcell = Rows[rowIndex].Cells[e.ColumnIndex];
                    DataGridViewRow row = Rows[e.RowIndex];
                    ContextMenu contextMenu = new ContextMenu();

                    // A row counts as having data when its start code resolves through
                    // getCodeFromCell.
                    bool has_data = false;

                    DataGridViewCell startcode_cell = row.Cells["StartCode"];
                    DataGridViewCell startcode_desccell = row.Cells["StartCodeDescription"];

                    if (startcode_cell.Value != null)
                    {
                        Code c = getCodeFromCell(startcode_cell, startcode_desccell);
                        if (c != null)
                            has_data = true;
                    }

                    // Remove Row is always offered; a move item appears only when this row and the
                    // neighbour it would swap with both have data.
                    MenuItem removerowItem = new MenuItem("Remove Row", removeRow);
                    contextMenu.MenuItems.Add(removerowItem);
                    if (has_data)
                    {
                        if (e.RowIndex != 0)
                        {
                            DataGridViewRow topRow = Rows[e.RowIndex - 1];
                            DataGridViewCell startcode_cell_top = topRow.Cells["StartCode"];
                            DataGridViewCell startcode_desccell_top = topRow.Cells["StartCodeDescription"];

                            bool has_data_top = false;
                            if (startcode_cell_top.Value != null)
                            {
                                Code c = getCodeFromCell(startcode_cell_top, startcode_desccell_top);
                                if (c != null)
                                    has_data_top = true;
                            }

                            if (has_data_top)
                            {
                                MenuItem moverowupItem = new MenuItem("Move Up", moveRowUp);
                                contextMenu.MenuItems.Add(moverowupItem);
                            }
                        }
                        // The last row has no row below; with AllowUserToAddRows on, that last row
                        // is the new-row placeholder.
                        if (e.RowIndex != Rows.Count - 1)
                        {
                            DataGridViewRow bottomRow = Rows[e.RowIndex + 1];
                            DataGridViewCell startcode_cell_bottom = bottomRow.Cells["StartCode"];
                            DataGridViewCell startcode_desccell_bottom = bottomRow.Cells["StartCodeDescription"];

                            bool has_data_bottom = false;
                            if (startcode_cell_bottom.Value != null)
                            {
                                Code c = getCodeFromCell(startcode_cell_bottom, startcode_desccell_bottom);
                                if (c != null)
                                    has_data_bottom = true;
                            }

                            if (has_data_bottom)
                            {
                                MenuItem moverowdownItem = new MenuItem("Move Down", moveRowDown);
                                contextMenu.MenuItems.Add(moverowdownItem);
                            }
                        }
                    }
                    // e.Location is relative to the cell, so the cell's display rectangle is added
                    // to put the menu at the pointer.
                    Rectangle rect = GetCellDisplayRectangle(cmcell.ColumnIndex, cmcell.RowIndex, false);
                    contextMenu.Show(this, new Point(rect.Location.X + e.Location.X, rect.Location.Y + e.Location.Y));


                }

            }

            // Base handling runs for every click, including after the menu has been shown.
            base.OnCellMouseDown(e);
        }

        protected void removeRow(object sender, EventArgs e)
        {
            if (cmcell != null)
            {
                // Only Yes removes; No and Cancel keep the row. After a removal the selection is
                // cleared and TextChanged is raised so listeners on the grid see a change.
                if (DialogResult.Yes.Equals(MessageBox.Show("Are you sure you want to remove this row?", "Remove Row", MessageBoxButtons.YesNoCancel)))
                {
                    removeRow(cmcell.RowIndex);
                    ClearSelection();
                    OnTextChanged(e);
                }

            }

            // Repaints whatever the answer.
            Refresh();
        }

        public virtual void removeRow(int row)
        {
            try
            {
                // A negative index or the new-row placeholder is ignored, and any exception from
                // removal is swallowed.
                if (row < 0 || Rows[row].IsNewRow)
                    return;

                Rows.RemoveAt(row);
            }
            catch (Exception)
            { }
        }

        private void moveRowUp(object sender, EventArgs e)
        {
            try
            {
                // Rows and indices are read before removal, because once fromRow is removed cmcell
                // belongs to a row outside the grid and its RowIndex no longer points into it.
                DataGridViewRow fromRow = Rows[cmcell.RowIndex];
                DataGridViewRow toRow = Rows[cmcell.RowIndex - 1];

                int fromIndex = cmcell.RowIndex;
                int toIndex = cmcell.RowIndex - 1;

                // Swaps by removing both rows and reinserting them crosswise: for cmcell in row 3,
                // rows 3 and 2 come out, the former row 3 goes back in at 2 and the former row 2
                // at 3.
                Rows.Remove(fromRow);
                Rows.Remove(toRow);

                Rows.Insert(toIndex, fromRow);
                Rows.Insert(fromIndex, toRow);

            }
            catch (Exception)
            { }
        }

        private void moveRowDown(object sender, EventArgs e)
        {
            try
            {
                // Same capture-before-removal as moveRowUp, with the neighbour taken from the row
                // below.
                DataGridViewRow fromRow = Rows[cmcell.RowIndex];
                DataGridViewRow toRow = Rows[cmcell.RowIndex + 1];

                int fromIndex = cmcell.RowIndex;
                int toIndex = cmcell.RowIndex + 1;

                // For cmcell in row 2, rows 2 and 3 come out, the former row 3 is inserted at 2
                // and the former row 2 at 3; inserting at the lower index first keeps the second
                // index valid.
                Rows.Remove(fromRow);
                Rows.Remove(toRow);

                Rows.Insert(fromIndex, toRow);
                Rows.Insert(toIndex, fromRow);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Required override, standard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void dgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits as soon as a cell turns dirty, so a combo-box pick raises CellValueChanged
            // at once rather than when the user leaves the cell.
            if (IsCurrentCellDirty)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Tag for ComboBox code cells carrying the code table that getCodeFromCell searches by
        /// key.
        /// </summary>
        public class CodeCellWrapper
        {
            public DataTable codeDT;
            public CodeCellWrapper(DataTable codeDT)
            {
                this.codeDT = codeDT;
            }
        }

        /// <summary>
        /// Row tag linking a loaded row to its source CodeRange, read by savePreset.
        /// </summary>
        public class CodeRangeRowWrapper
        {
            public CodeRange codeRange;
            public CodeRangeRowWrapper(CodeRange codeRange)
            {
                this.codeRange = codeRange;
            }
        }



        /// <summary>
        /// Finder callback: places the chosen Code into the cell at the wrapper's location, X
        /// column and Y row; for a StartCode cell this raises CellValueChanged, which fills in the
        /// description.
        /// </summary>
        private void codeSet_target(object sender, CodeSetEventArgs e)
        {
            if (e == null || e.wrapper == null || e.wrapper.code == null)
                return;

            if (!e.wrapper.location.HasValue)
                return;

            DataGridViewCell cell = Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];

            if (cell != null)
                cell.Value = e.wrapper.code;

        }

        /// <summary>
        /// Events with an empty range list are ignored; otherwise the condition cell at
        /// gridLocation is rebuilt and invalidated so it repaints.
        /// </summary>
        private void measureConditionsEdited_target(object sender, CodeRangeCollEventArgs e)
        {
            if (e == null || e.codeRangeColl == null || !ValneVo.NotNullOrEmpty(e.codeRangeColl.codeRangeList))
                return;

            DataGridViewTextBoxCell condTBCell = (DataGridViewTextBoxCell)Rows[e.gridLocation.Y].Cells[e.gridLocation.X];

            refreshMeasureConditionCell(condTBCell);
            InvalidateCell((DataGridViewCell)condTBCell);

        }

        /// <summary>
        /// Builds a condition collection for the row's range from the conditions in
        /// assocCodeRangeColl whose target start code string equals the row's start code string;
        /// with row start "123" and conditions targeting "123" and "V123", only the first is kept.
        /// </summary>
        private void refreshMeasureConditionCell(DataGridViewTextBoxCell condTBCell)
        {
            //gets the Code Range from the LEFT (all of the other columns than the far right 2)
            CodeRange rowRange = getCodeRangeFromRow(condTBCell.RowIndex);

            //gets the target (condition) codeRangeColl, which should be cleared and rebuilt given the assigned range from above (get code conditions)

            CodeConditionCollection codeCondCollFromRange = new CodeConditionCollection(rowRange);
            List<CodeCondition> filteredCondList = new List<CodeCondition>();
            // Stays false when nothing matches, and then the collection keeps the list its
            // constructor gave it.
            bool condListUpdated = false;

            if (assocCodeRangeColl != null && ValneVo.NotNullOrEmpty(assocCodeRangeColl.codeRangeList))
            {
                foreach (CodeRange assocCR in assocCodeRangeColl.codeRangeList)
                {
                    if (assocCR.condColl != null && ValneVo.NotNullOrEmpty(assocCR.condColl.condList))
                    {
                        foreach (CodeCondition cond in assocCR.condColl.condList)
                        {
                            if (cond.targetCodeRange != null &&
                                cond.targetCodeRange.startCode != null && !String.IsNullOrEmpty(cond.targetCodeRange.startCode.CodeStr) &&
                                rowRange.startCode != null && !String.IsNullOrEmpty(rowRange.startCode.CodeStr) &&
                                rowRange.startCode.CodeStr.Equals(cond.targetCodeRange.startCode.CodeStr))
                            {
                                filteredCondList.Add(cond);
                                if (!condListUpdated)
                                    condListUpdated = true;
                            }
                        }
                    }
                }
            }

            if (condListUpdated)
                codeCondCollFromRange.condList = filteredCondList;

            // The cell value becomes the collection object itself, not a text rendering of it.
            condTBCell.Value = codeCondCollFromRange;
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed resources held in components are released here; the base grid disposes
            // the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the empty container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
