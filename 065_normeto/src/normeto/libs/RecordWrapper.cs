/*
 * Wraps a record of one kind (problem, medication or allergy) with tags for its source, how it is
 * shown and which action applies to it. It also carries consolidation indices and an optional
 * collection of grid cells. Most constructor forms describe a whole record. The four-argument form
 * instead describes a single field value with its column spec, side and row. Clone carries the
 * record-level tags into a new wrapper.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace normeto.libs
{
    public class RecordWrapper : ICloneable
    {
        public enum Action { Consolidate, Merge, Remove };
        public enum DataSource { Internal, External, Combined };
        public enum DataType { Problem, Medication, Allergy };
        public enum DatabaseLoc { EHR, MedComp };
        public enum DisplayType { Selectable, Results };
        public enum Side { Left, Right, Neither };

        /// <summary>
        /// Starts false in every constructor, and Clone does not carry it, so a clone always starts
        /// unmodified.
        /// </summary>
        public Boolean modified = false;

        public Action? action;
        public DataType? dataType;
        public DataSource? sourceType;
        public DisplayType? displayType;
        public DatabaseLoc? databaseLoc;
        public Side? side;
        public DataGridViewWrapper.ColumnSpec? fieldSpec;
        public DataGridViewWrapper.ColumnType? fieldType;

        /// <summary>
        /// consIndex is a single position while consIndexList holds string entries; both stay null
        /// unless one of the index-taking constructors sets them.
        /// </summary>
        public int? consIndex;
        public int? rowIndex;

        public List<String> consIndexList;

        /// <summary>
        /// Typed as object so one wrapper can hold any record kind; code reading it must cast it
        /// back.
        /// </summary>
        public object recordObject;
        public object altConsObject;
        public object finConsObject;
        public object fieldValue;

        public int? fid;
        public int? fileNumber;
        public bool selected;

        public CellWrapperCollection cellWrapCollection;

        public RecordWrapper() { }

        public RecordWrapper(object _recordObject, DataSource? _sourceType, DataType? _dataType, DisplayType? _displayType)
        {
            this.recordObject = _recordObject;
            this.sourceType = _sourceType;
            this.dataType = _dataType;
            this.displayType = _displayType;
        }

        public RecordWrapper(object _recordObject, DataSource? _sourceType, DataType? _dataType, DisplayType? _displayType, Action? _action)
        {
            this.recordObject = _recordObject;
            this.sourceType = _sourceType;
            this.dataType = _dataType;
            this.displayType = _displayType;
            this.action = _action;
        }

        public RecordWrapper(object _recordObject, DataSource? _sourceType, DataType? _dataType, DisplayType? _displayType, int? _consIndex, List<string> _consIndexList)
        {
            this.recordObject = _recordObject;
            this.sourceType = _sourceType;
            this.dataType = _dataType;
            this.displayType = _displayType;
            this.consIndex = _consIndex;
            this.consIndexList = _consIndexList;
        }

        public RecordWrapper(object _recordObject, DataSource? _sourceType, DataType? _dataType, DisplayType? _displayType, Action? _action, int? _consIndex, List<string> _consIndexList)
        {
            this.recordObject = _recordObject;
            this.sourceType = _sourceType;
            this.dataType = _dataType;
            this.displayType = _displayType;
            this.action = _action;
            this.consIndex = _consIndex;
            this.consIndexList = _consIndexList;
        }

        /// <summary>
        /// In this field-level form the parameters are non-nullable, so fieldSpec, side and
        /// rowIndex always have values here, while the record-level tags stay null.
        /// </summary>
        public RecordWrapper(object _fieldValue, DataGridViewWrapper.ColumnSpec _fieldSpec, Side _side, int _rowIndex)
        {
            this.fieldValue = _fieldValue;
            this.fieldSpec = _fieldSpec;
            this.side = _side;
            this.rowIndex = _rowIndex;
        }

        /// <summary>
        /// Copies only the seven values the seven-argument constructor takes; recordObject and
        /// consIndexList are the same references, so a change to that list shows in both wrappers.
        /// </summary>
        public RecordWrapper Clone()
        {
            return new RecordWrapper(this.recordObject, this.sourceType, this.dataType, this.displayType, this.action, this.consIndex, this.consIndexList);
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
