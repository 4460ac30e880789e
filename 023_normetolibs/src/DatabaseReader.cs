/*
 * Declares the reader contract for database results, with typed getters that take a column index
 * and an optional row, plus static helpers that turn DataTable rows into RowValue objects typed by
 * a SqlColumnCollection. getRowValueCollectionFromDataTable walks each DataRow and hands it to
 * getRowValueFromDataRow. That method converts every column's raw value according to the column's
 * declared DataType and records it as a SqlColumnValue. Conversion failures are absorbed per
 * column, leaving that column's value null rather than aborting the row. The static close helper
 * lets callers shut a reader that may be null without guarding against exceptions themselves.
 */
using System;
using System.Data;
using normeto.opti.utilities;
using MySql.Data.MySqlClient;
using System.Runtime.CompilerServices;
using System.Data.OleDb;

namespace normeto.libs
{
    public abstract class DatabaseReader : DatabaseUtilBase, IDisposable
    {
        public abstract object DataReader { get; }
        public abstract DataTable LoadIntoDataTable(object dataReader = null);
        public DataTable dt;
        protected int dt_currReadIndex = -1;


        public abstract object this[int i] { get; }
        /// <summary>
        /// When the optional row argument is null, the implementation decides which row is read.
        /// </summary>
        public abstract object getItemAtIndex(int i, int? row = null);
        public abstract object this[string name] { get; }
        public abstract object getItemAtColumnName(string name, int? row = null);
        public abstract bool Read();
        public abstract void Close();
        public abstract void Dispose();
        public abstract int FieldCount { get; }
        public abstract bool HasRows { get; }
        public abstract string GetName(int i);
        public abstract string GetDataTypeName(int i);
        public abstract object GetValue(int i, int? row = null);
        public abstract bool IsDBNull(int i, int? row = null);
        public abstract long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length, int? row = null);
        public abstract bool GetBoolean(int i, int? row = null);
        public abstract bool getBitBool(int i, int? row = null);
        public abstract short GetInt16(int i, int? row = null);
        public abstract int GetInt32(int i, int? row = null);
        public abstract int getInt32(int i, int? row = null);
        public abstract long GetInt64(int i, int? row = null);
        public abstract long? GetNullableInt64(int i, int? row = null);
        public abstract UInt64 GetUInt64(int i, int? row = null);
        public abstract decimal GetDecimal(int i, int? row = null);
        public abstract char GetChar(int i, int? row = null);
        public abstract string GetString(int i, int? row = null);
        public abstract string getString(int i, int? row = null);
        public abstract DateTime GetDateTime(int i, int? row = null);
        public abstract DateTime? getDate(int i, int? row = null);
        public abstract DateTime? getTime(int i, int? row = null);
        public abstract byte[] getBlob(int i, int? row = null);
        public abstract byte[] getBlob2(int i, int? row = null);

    #region Static Methods:
    public static RowValueCollection getRowValueCollectionFromDataTable(DataTable dt, SqlColumnCollection colColl, Int64? tableNumber, RowValueCollection totalRowValueColl)
        {
            // Returns null, not an empty collection, when either input fails its NotNullOrEmpty
            // check, so callers must handle null.
            if (!EvvoNixTable.NotNullOrEmpty(dt) || !SqlColumnCollection.NotNullOrEmpty(colColl))
                return null;

            RowValueCollection rowValColl = new RowValueCollection();

            for (int rowCntr = 0; rowCntr < dt.Rows.Count; rowCntr++)
            {
                DataRow row = dt.Rows[rowCntr];
                // The returned RowValue is not used here because getRowValueFromDataRow already
                // passes it to ValneVo.Add for rowValColl and, when given, totalRowValueColl; one
                // RowValue is built per DataRow, so a table of 4 rows makes 4 of them.
                getRowValueFromDataRow(row, colColl, tableNumber, rowValColl, totalRowValueColl);
            }

            return rowValColl;
        }

        public static RowValue getRowValueFromDataRow(DataRow dr, SqlColumnCollection colColl, Int64? tableNumber, RowValueCollection rowValColl, RowValueCollection totalRowValueColl)
        {
            RowValue rowValue = new RowValue();
            // The new RowValue is handed to the per-table and total lists before any column is
            // filled; either list may be null and is then skipped.
            if (rowValColl != null)
                ValneVo.Add(ref rowValColl.rowValueList, rowValue);
            if (totalRowValueColl != null)
                ValneVo.Add(ref totalRowValueColl.rowValueList, rowValue);

            rowValue.tableNumber = tableNumber;
            // Columns are matched to the DataRow by position: colList[i] reads the row's value at
            // index i, so the column collection must follow the same order as the row's columns.
            for (int i = 0; i < colColl.colList.Count; i++)
            {
                SqlColumn col = colColl.colList[i];
                object originalValue = null;
                object modifiedValue = null;

                try
                {
                    // Placeholder columns add no SqlColumnValue, yet they still use up index i, so
                    // the next column reads the next position in the row.
                    if (col.dataType.Value.Equals(SqlColumn.DataType.Placeholder))
                        continue;
                    originalValue = EvvoNixRow.getValueForColumn(dr, i);
                    // A null raw value stays null whatever the declared type.
                    if (originalValue == null)
                        modifiedValue = null;

                    else if (col.dataType.Value.Equals(SqlColumn.DataType.Bool))
                        modifiedValue = Convert.ToBoolean(originalValue);

                    else if (col.dataType.Value.Equals(SqlColumn.DataType.Int32))
                        modifiedValue = Convert.ToInt32(originalValue);

                    else if (col.dataType.Value.Equals(SqlColumn.DataType.Int64))
                        modifiedValue = Convert.ToInt64(originalValue);

                    else if (col.dataType.Value.Equals(SqlColumn.DataType.String))
                        modifiedValue = Convert.ToString(originalValue);

                    else if (col.dataType.Value.Equals(SqlColumn.DataType.Char))
                    {
                        // A char is kept as it is, a string gives its first character ("abc"
                        // becomes 'a'), an empty string becomes a space, and any other type leaves
                        // the value null.
                        if (originalValue is char)
                            modifiedValue = (char)originalValue;
                        else if (originalValue is string)
                        {
                            string s = (string)originalValue;
                            if (string.IsNullOrEmpty(s))
                                modifiedValue = ' ';
                            else
                                modifiedValue = s[0];
                        }
                    }
                    else if (col.dataType.Value.Equals(SqlColumn.DataType.LongBlob))
                    {
                        // Only byte arrays are kept for LongBlob; anything else leaves the value
                        // null.
                        if (originalValue is byte[])
                            modifiedValue = originalValue;
                    }
                    else if (col.dataType.Value.Equals(SqlColumn.DataType.DateTime) || col.dataType.Value.Equals(SqlColumn.DataType.Date))
                    {
                        // A MySqlDateTime from either library with Year 0 maps to
                        // DateTime.MinValue; other values go through Convert.ToDateTime, and if
                        // that throws the result is also DateTime.MinValue rather than null.
                        if (originalValue == null)
                            modifiedValue = null;
                        else if (
                            (originalValue is MySql.Data.Types.MySqlDateTime && ((MySql.Data.Types.MySqlDateTime)originalValue).Year == 0)
                            ||
                            (originalValue is MySql.Data687.Types.MySqlDateTime && ((MySql.Data687.Types.MySqlDateTime)originalValue).Year == 0)
                            )
                            modifiedValue = DateTime.MinValue;
                        else
                        {
                            try
                            {
                                modifiedValue = Convert.ToDateTime(originalValue);
                            }
                            catch (Exception ex)
                            {
                                modifiedValue = DateTime.MinValue;
                            }
                        }
                    }
                    else if (col.dataType.Value.Equals(SqlColumn.DataType.Time))
                    {
                        // TimeSpan values are anchored to 1 January 1900: 13:45:00 becomes
                        // 1900-01-01 13:45, and a span over a day rolls forward, so 26:00:00
                        // becomes 1900-01-02 02:00. Non-TimeSpan input leaves null.
                        if (originalValue is TimeSpan)
                        {
                            TimeSpan ts = (TimeSpan)originalValue;
                            DateTime dtTime = new DateTime(1900, 1, 1, 0, 0, 0, 0);
                            dtTime = dtTime.Add(ts);
                            modifiedValue = dtTime;
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // Every non-placeholder column gets an entry, even when the type is not handled
                // above or conversion threw; then the stored value is null, because the catch
                // above runs before modifiedValue is assigned, for example a raw 3000000000 in an
                // Int32 column overflows and is stored as null.
                rowValue.addColumnValue(new SqlColumnValue(col, modifiedValue));
            }

            return rowValue;
        }

        public static void close(DatabaseReader databaseReader)
        {
            // A null reader is ignored and any exception from Close is swallowed, so this can be
            // called from cleanup code without its own try block.
            if (databaseReader == null)
                return;
            try
            {
                databaseReader.Close();
            }
            catch (Exception ex)
            {
            }
        } 
        #endregion
    }
}
