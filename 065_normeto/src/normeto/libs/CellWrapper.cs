/*
 * Models a grid of cells. Each CellWrapper holds its position, its column classification and one
 * typed value: text, a flag, a date or a RecordWrapper. CellWrapperCollection stores the cells as
 * a list of rows, each row being a list of cells. A collection is either built empty from a row
 * and column count or wraps an existing nested list. Its lookups scan rows in order and return the
 * first matching cell or row, or null, and verifyValue decides whether a cell's value is filled
 * for its declared dataType.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    public class CellWrapper : ICloneable
    {
        public int? rowIndex;
        public int? columnIndex;
        public DataGridViewWrapper.ColumnType? cellType;
        public DataGridViewWrapper.ColumnSpec? cellSpec;
        public DataGridViewWrapper.ColumnSpec? columnSpec;
        /// <summary>
        /// Selects which value field verifyValue checks; while it is null the cell never verifies.
        /// </summary>
        public Type dataType;
        public bool? boolValue;
        public String stringValue;
        public DateTime? dateValue;
        public RecordWrapper recordValue;

        public CellWrapper() { }

        /// <summary>
        /// Leaves dataType and dateValue unset, so a cell built here gives false from verifyValue
        /// until dataType is assigned.
        /// </summary>
        public CellWrapper(int? _rowIndex, int? _columnIndex, DataGridViewWrapper.ColumnType? _cellType, DataGridViewWrapper.ColumnSpec? _cellSpec, DataGridViewWrapper.ColumnSpec? _columnSpec, bool? _boolValue, String _stringValue, RecordWrapper _recordValue)
        {
            rowIndex = _rowIndex;
            columnIndex = _columnIndex;
            cellType = _cellType;
            cellSpec = _cellSpec;
            columnSpec = _columnSpec;
            boolValue = _boolValue;
            stringValue = _stringValue;
            recordValue = _recordValue;
        }

        /// <summary>
        /// Builds the copy through the eight-argument constructor; recordValue is the same
        /// RecordWrapper instance in both cells, not a copy.
        /// </summary>
        public CellWrapper Clone()
        {
            return new CellWrapper(rowIndex, columnIndex, cellType, cellSpec, columnSpec, boolValue, stringValue, recordValue);
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// True only when dataType is set and the field matching it holds a value, and for String
        /// an empty string also fails: dataType String with stringValue "" gives false, with "x"
        /// gives true. Any other dataType gives false.
        /// </summary>
        public Boolean verifyValue()
        {
            if (dataType == null)
                return false;
            else if (dataType.Equals(typeof(String)) && !String.IsNullOrEmpty(stringValue))
                return true;
            else if (dataType.Equals(typeof(Boolean)) && boolValue != null)
                return true;
            else if (dataType.Equals(typeof(RecordWrapper)) && recordValue != null)
                return true;
            else if (dataType.Equals(typeof(DateTime)) && dateValue != null)
                return true;
            else
                return false;
        }
    }

    public class CellWrapperCollection : ICloneable
    {
        public List<List<CellWrapper>> rowColCollection;
        public int rowCount;
        public int columnCount;

        /// <summary>
        /// Leaves rowColCollection null; it must be assigned before the search methods below run,
        /// since they iterate it directly.
        /// </summary>
        public CellWrapperCollection() { }

        public CellWrapperCollection(int _rowCount, int _columnCount)
        {
            rowCount = _rowCount;
            columnCount = _columnCount;
            setupCellWrappCollection();
        }

        public CellWrapperCollection(List<List<CellWrapper>> _rowColCollection, int _rowCount, int _columnCount)
        {
            rowCount = _rowCount;
            columnCount = _columnCount;
            rowColCollection = _rowColCollection;
        }

        /// <summary>
        /// Fills rowCount rows of columnCount fresh empty cells each, so 2 by 3 gives two lists of
        /// three CellWrappers. Inserting at index 0 reverses creation order, which does not matter
        /// here because every new cell is identical.
        /// </summary>
        private void setupCellWrappCollection()
        {
            rowColCollection = new List<List<CellWrapper>>();

            for (int i = 0; i < rowCount; i++)
            {
                List<CellWrapper> cellWrappCollection = new List<CellWrapper>();

                rowColCollection.Insert(0, cellWrappCollection);

                for (int j = 0; j < columnCount; j++)
                    cellWrappCollection.Insert(0, new CellWrapper());
            }
        }

        /// <summary>
        /// The copy shares the same rowColCollection list, so a cell changed through one collection
        /// is seen through the other.
        /// </summary>
        public CellWrapperCollection Clone()
        {
            return new CellWrapperCollection(rowColCollection, rowCount, columnCount);
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Any exception, such as an index outside the rows or columns, a negative index or a null
        /// rowColCollection, becomes a null result.
        /// </summary>
        public CellWrapper getCellWrapperFromIndex(int rowIndex, int columnIndex)
        {
            try
            {
                return rowColCollection[rowIndex][columnIndex];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Scans the given row and returns its first cell whose cellType Equals columnSpec, or null
        /// when none does.
        /// </summary>
        public static CellWrapper getCellWrapperFromCellType(List<CellWrapper> cellWrapList, DataGridViewWrapper.ColumnSpec columnSpec)
        {
            foreach (CellWrapper cellWrap in cellWrapList)
            {
                if (cellWrap.cellType.Equals(columnSpec))
                    return cellWrap;
            }

            return null;            
        }

        public CellWrapper getCellWrapperFromCellType(DataGridViewWrapper.ColumnSpec columnSpec)
        {
            foreach (List<CellWrapper> cellWrapList in rowColCollection)
            {
                foreach (CellWrapper cellWrap in cellWrapList)
                {
                    if (cellWrap.cellType.Equals(columnSpec))
                        return cellWrap;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the whole row list holding the first matching cell, not the cell itself; rows
        /// are tried in order, so with duplicates the earliest row wins.
        /// </summary>
        public List<CellWrapper> getCellWrapperListFromCellType(DataGridViewWrapper.ColumnSpec columnSpec)
        {
            foreach (List<CellWrapper> cellWrapList in rowColCollection)
            {
                foreach (CellWrapper cellWrap in cellWrapList)
                {
                    if (cellWrap.cellType.Equals(columnSpec))
                        return cellWrapList;
                }
            }

            return null;
        }

        /// <summary>
        /// Works like the cell-type search but compares each cell's cellSpec; a cell with a null
        /// cellSpec never matches.
        /// </summary>
        public List<CellWrapper> getCellWrapperListFromCellSpec(DataGridViewWrapper.ColumnSpec columnSpec)
        {
            foreach (List<CellWrapper> cellWrapList in rowColCollection)
            {
                foreach (CellWrapper cellWrap in cellWrapList)
                {
                    if (cellWrap.cellSpec.Equals(columnSpec))
                        return cellWrapList;
                }
            }

            return null;
        }

    }
}
