/*
 * Holds plain public fields that grid-building code fills and reads; each constructor sets one
 * subset, and nothing checks which subset is in use. NORMETODataGridView turns the columns list
 * into grid columns and uses ColumnSpec descriptions as header text when columnName is empty. It
 * also matches columnSpec when it looks up cells or skips them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace normeto.libs
{
    /// <summary>
    /// Describes either a whole grid (columns, rows, rowObjs, altDgv) or one column (columnName,
    /// columnSpec, columnType). NORMETODataGridView reads the grid form from its own Tag and stores
    /// the column form on each column's Tag.
    /// </summary>
    public class DataGridViewWrapper
    {
        /// <summary>
        /// One descriptor per grid column. CreateColumns adds columns in this list's order, so cell
        /// positions in each row must follow the same order.
        /// </summary>
        public List<DataGridViewWrapper> columns;
        public List<List<DataGridViewWrapper>> rows;
        public List<RecordWrapper> rowObjs;
        public NORMETODataGridView altDgv;
        public RecordWrapper currRowObj;

        public string columnName;
        /// <summary>
        /// Each member's Description text becomes the column header when no columnName is given.
        /// checkDisplay and selectDisplay both show "Select", so they can be told apart only by
        /// value, not by header.
        /// </summary>
        public enum ColumnSpec
        {
            [Description("Index")]
            IndexTextBox,
            [Description("Cons. Index")]
            ConsIndexComboBox,
            [Description("Consolidate")]
            ConsolidateCheckBox,
            [Description("Merge")]
            MergeCheckbox,
            [Description("Remove")]
            RemoveCheckBox,
            [Description("Select Left")]
            SelectLeft,
            [Description("Select Right")]
            SelectRight,
            [Description("Data Left")]
            DataLeft,
            [Description("Data Right")]
            DataRight,
            [Description("Name")]
            Name,
            [Description("Code")]
            Code,
            [Description("Code Type")]
            CodeType,
            [Description("Status")]
            Status,
            [Description("Start Date")]
            StartDate,
            [Description("End Date")]
            EndDate,
            [Description("Dosage")]
            Dosage,
            [Description("Reaction")]
            Reaction,
            [Description("Severity")]
            Severity,
            /// <summary>
            /// CreateCell does not turn a null value from a record whose fieldSpec is Separator
            /// into "EMPTY"; such a cell is left with a null value.
            /// </summary>
            [Description("Separator")]
            Separator,
            [Description("Select")]
            checkDisplay,
            [Description("Select")]
            selectDisplay,
        }
        /// <summary>
        /// Nullable, so a descriptor can carry a name without a spec. getCellFromColumnSpec treats
        /// a null spec as equal to a null desired spec.
        /// </summary>
        public ColumnSpec? columnSpec;
        /// <summary>
        /// CreateColumns makes a hidden, unsortable text column for Tag, an unsortable two-state
        /// check box column for CheckBox, an unsortable combo box column for ComboBox, and an
        /// automatically sortable text column for Text.
        /// </summary>
        public enum ColumnType
        {
            Tag,
            CheckBox,
            ComboBox,
            Text,
            TextDate,
            Separator,
        }
        public ColumnType? columnType;

        public RecordWrapper rowObject;
        public RecordWrapper consRowObject;
        public RecordWrapper.DataSource? dataSource;
        public RecordWrapper.DataType? dataType;
        public RecordWrapper.DisplayType? displayType;

        public DataGridViewWrapper() { }
        public DataGridViewWrapper(RecordWrapper.DataSource? _dataSource, RecordWrapper.DataType? _dataType, RecordWrapper.DisplayType? _displayType, List<DataGridViewWrapper> _columns)
        {
            dataSource = _dataSource;
            dataType = _dataType;
            displayType = _displayType;
            columns = _columns;
        }
        public DataGridViewWrapper(RecordWrapper.DataSource? _dataSource, RecordWrapper.DataType? _dataType, RecordWrapper.DisplayType? _displayType, List<DataGridViewWrapper> _columns, List<RecordWrapper> _rowObjs)
        {
            dataSource = _dataSource;
            dataType = _dataType;
            displayType = _displayType;
            columns = _columns;
            rowObjs = _rowObjs;
        }
        public DataGridViewWrapper(RecordWrapper.DataSource? _dataSource, RecordWrapper.DataType? _dataType, RecordWrapper.DisplayType? _displayType, List<DataGridViewWrapper> _columns, List<RecordWrapper> _rowObjs, NORMETODataGridView _altDgv) 
        {
            dataSource = _dataSource;
            dataType = _dataType;
            displayType = _displayType;
            columns = _columns;
            rowObjs = _rowObjs;
            altDgv = _altDgv;
        }
        /// <summary>
        /// Column form with literal header text, which takes precedence over any spec.
        /// </summary>
        public DataGridViewWrapper(string _columnName, ColumnType? _columnType)
        {
            columnName = _columnName;
            columnType = _columnType;
        }
        /// <summary>
        /// Column form whose header comes from the spec's Description.
        /// </summary>
        public DataGridViewWrapper(ColumnSpec? _columnSpec, ColumnType? _columnType)
        {
            columnSpec = _columnSpec;
            columnType = _columnType;
        }
        public DataGridViewWrapper(RecordWrapper.DataSource? _dataSource, RecordWrapper.DataType? _dataType, RecordWrapper.DisplayType? _displayType, RecordWrapper _rowObject)
        {
            dataSource = _dataSource;
            dataType = _dataType;
            displayType = _displayType;
            rowObject = _rowObject;
        }

        /// <summary>
        /// Empties the rowObjs list in place, so any other holder of the same list sees it empty
        /// too. Columns, rows and the grid link are kept, and a null list stays null.
        /// </summary>
        public void RemoveAllData()
        {
            if (rowObjs != null)
            {
                rowObjs.Clear();
            }
        }


    }
}
