using System;
using System.Data;
using System.Collections.Generic;
using normeto.libs;
using normeto.opti.utilities;
using MySql.Data687.MySqlClient;
using MySql.Data687.Types;

namespace normeto.libs
{

	/// <summary>
	/// Wraps either a live MySqlDataReader or rows already loaded into dt. When dt is set, every
	/// getter reads from the table at dt_currReadIndex or at the row argument, and the live reader
	/// is ignored. Table-mode getters return a default (null, 0, false, empty) instead of throwing.
	/// </summary>
	public class DatabaseReaderMySql687 : DatabaseReader, IDisposable
	{
        public MySqlDataReader dataReader;
        public override object DataReader
        {
            get
            {
                return dataReader;
            }
        }
        public DatabaseReaderMySql687() :
            base()
        {
            connectorType = SqlHandler.ConnectorType.MySql687;
        }
        public DatabaseReaderMySql687(MySqlDataReader dataReader) :
            base()
        {
            this.dataReader = dataReader;
            connectorType = SqlHandler.ConnectorType.MySql687;
        }

        /// <summary>
        /// If passed in dataReader is of the same connector type as this object, it will use that dataReader,
        /// otherwise it will use this object's dataReader
        /// </summary>
        public override DataTable LoadIntoDataTable(object dataReader = null)
        {
            MySqlDataReader dr = null;
            if ((dataReader != null) && (dataReader is MySqlDataReader))
                dr = (MySqlDataReader)dataReader;
            else if ((this.dataReader != null) && (this.dataReader != null))
                dr = this.dataReader;
            // EnforceConstraints belongs to the DataSet, so the table is placed in one. With it
            // off, the Unique and AllowDBNull flags copied from the schema are not enforced while
            // rows are added.
            DataSet dataSet = new DataSet();
            dataSet.EnforceConstraints = false;
            DataTable dt = new DataTable();
            dataSet.Tables.Add(dt);
            // With no usable reader the caller still gets a table, just with no columns and no
            // rows.
            if (dr == default(MySqlDataReader))
                return dt;
            DataTable schema = null;
            try
            {
                schema = dr.GetSchemaTable();
            }
            catch (Exception)
            {
                // in the case of mysql queries which pull from 'dual' tables we get an exception since they are only used for simple
                // calculations or concatenations which types are more or less unknown
            }
            List<DataColumn> colList = new List<DataColumn>();
            // If the schema could not be read, the table comes back with no columns, and the
            // reader is left unread.
            if (schema != null)
            {
                foreach (DataRow rd in schema.Rows)
                {
                    string colName = Convert.ToString(rd["ColumnName"]);
                    DataColumn column = new DataColumn(colName, (Type)rd["DataType"]);
                    column.Unique = (bool)rd["IsUnique"];
                    column.AllowDBNull = (bool)rd["AllowDBNull"];
                    column.AutoIncrement = (bool)rd["IsAutoIncrement"];
                    colList.Add(column);
                    // Duplicate names get a number appended to the original name, not to the
                    // previous attempt. For three columns called "Total" the result is "Total",
                    // "Total1", "Total2".
                    int attempt = 0;
                    do
                    {
                        try
                        {
                            string columnName = colName;
                            if (attempt > 0)
                                columnName += attempt;
                            if ((dt.Columns.Count > 0) && (dt.Columns.Contains(columnName)))
                            {
                                attempt++;
                                continue;
                            }
                            column.ColumnName = columnName;
                            dt.Columns.Add(column);
                            break;
                        }
                        catch (DuplicateNameException)
                        {
                            attempt++;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    } while (!RensaFen.ApplicationEnding);
                }

                // Values are copied by ordinal into the DataColumn objects in colList, so renamed
                // duplicates still line up with their reader position.
                while (dr.Read())
                {
                    DataRow row = dt.NewRow();
                    for (int i = 0; i < colList.Count; i++)
                    {
                        // This consumes the reader, so it can only be loaded once.
                        row[colList[i]] = dr[i];
                    }

                    dt.Rows.Add(row);
                }
            }
            return dt;
        }
        /// <summary>
        /// Table mode reads the current cursor row; a negative index means Read has not yet moved
        /// onto a row, and null is returned.
        /// </summary>
        public override object this[int i]
        {
            get
            {
                if (dt != null)
                {
                    if (dt_currReadIndex < 0)
                        return null;
                    else
                        return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, dt_currReadIndex), i);
                }
                else if (dataReader != null)
                    return dataReader[i];
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns object at specified index.  If row is null and reader is a custom DataTable, then uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override object getItemAtIndex(int i, int? row = null)
        {
            // An explicit row overrides the cursor in table mode. With a live reader the row
            // argument is ignored and the reader's current row is used.
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return null;
                else
                    return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
            }
            else if (dataReader != null)
                return dataReader[i];
            else
                return null;
        }

        public override object this[string name]
        {
            get
            {
                if (dt != null)
                {
                    if (dt_currReadIndex < 0)
                        return null;
                    else
                        return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, dt_currReadIndex), name);
                }
                else if (dataReader != null)
                    return dataReader[name];
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns object at specified column name.  If row is null and reader is a custom DataTable, then uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override object getItemAtColumnName(string name, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return null;
                else
                    return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), name);
            }
            else if (dataReader != null)
                return dataReader[name];
            else
                return null;
        }

        /// <summary>
        /// In table mode this only advances the index. It keeps increasing after the last row while
        /// returning false, so getters past the end rely on getRowAtIndex for out-of-range rows.
        /// </summary>
        public override bool Read()
        {
            if (dt != null)
            {
                dt_currReadIndex++;
                return ((dt_currReadIndex >= 0) && (dt.Rows != null) && (dt_currReadIndex < dt.Rows.Count));
            }
            else if (dataReader != null)
                return dataReader.Read();
            else
                return false;
        }
        /// <summary>
        /// Only the live reader is closed; a loaded table is left untouched. Errors from closing
        /// are swallowed.
        /// </summary>
        public override void Close()
        {
            if (dataReader != null)
            {
                try
                {
                    dataReader.Close();
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Same as Close: only the live reader is disposed, and any error is ignored.
        /// </summary>
        public override void Dispose()
        {
            if (dataReader != null)
            {
                try
                {
                    dataReader.Dispose();
                }
                catch (Exception) { }
            }
        }
        public override int FieldCount
        {
            get
            {
                if (dt != null)
                    return (dt.Columns != null ? dt.Columns.Count : 0);
                else if (dataReader != null)
                    return dataReader.FieldCount;
                else
                    return 0;
            }
        }
        /// <summary>
        /// In table mode this counts every loaded row, regardless of where the cursor is.
        /// </summary>
        public override bool HasRows
        {
            get
            {
                if (dt != null)
                    return ((dt.Rows != null) && (dt.Rows.Count > 0));
                else if (dataReader != null)
                    return dataReader.HasRows;
                else
                    return false;
            }
        }
        public override string GetName(int i)
        {
            if (dt != null)
            {
                if ((i >= 0) && (dt.Columns != null) && (i < dt.Columns.Count))
                    return dt.Columns[i].ColumnName;
                else
                    return null;
            }
            else if (dataReader != null)
                return dataReader.GetName(i);
            else
                return null;
        }
        /// <summary>
        /// String columns report "text" so that getBlob and getBlob2 can tell them apart. Other
        /// types report the CLR type name, e.g. "System.Int32".
        /// </summary>
        public override string GetDataTypeName(int i)
        {
            if (dt != null)
            {
                if ((i >= 0) && (dt.Columns != null) && (i < dt.Columns.Count))
                {
                    Type t = dt.Columns[i].DataType;
                    if (t == default(Type))
                        return null;
                    else if (t.Equals(typeof(string)))
                        return "text";
                    else
                        return t.ToString();
                }
                else
                    return null;
            }
            else if (dataReader != null)
                return dataReader.GetDataTypeName(i);
            else
                return null;
        }

        /// <summary>
        /// Returns object at specified index.  If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override object GetValue(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return null;
                else
                    return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
            }
            else if (dataReader != null)
                return dataReader.GetValue(i);
            else
                return null;
        }

        /// <summary>
        /// Returns true if specified index is of Null value
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override bool IsDBNull(int i, int? row = null)
        {
            // In table mode both a null reference and DBNull.Value count as null. A negative index
            // reports not-null.
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return false;
                else if (EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i) == null)
                    return true;
                else if (EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i) == DBNull.Value)
                    return true;
                else
                    return false;
            }
            else if (dataReader != null)
                return dataReader.IsDBNull(i);
            else
                return false;
        }

        public override long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                // The table branch never returns a byte count; it falls through to 0 even after
                // copying.
                if (r < 0)
                    return 0L;
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if ((value == null) || !(value is byte[]))
                    return 0L;
                byte[] valueBytes = (byte[])value;
                NORMETOArray.CopyRange(buffer, valueBytes, bufferIndex, bufferIndex + length - 1);
            }
            else if (dataReader != null)
                return dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            return 0L;
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override bool GetBoolean(int i, int? row = null)
        {
            // With a live reader, DBNull gives false instead of the reader throwing.
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((bool)false);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((bool)false);
                else if (value is bool)
                    return ((bool)value);
                else
                {
                    try
                    {
                        // Conversion failures give false, e.g. the string "yes" fails
                        // Convert.ToBoolean, while "True" succeeds.
                        return (System.Convert.ToBoolean(value));
                    }
                    catch (Exception) { }
                    return ((bool)false);
                }
            }
            else if(dataReader != null)
            {
                if (dataReader.IsDBNull(i))
                    return false;
                else
                    return dataReader.GetBoolean(i);
            }
            else
                return false;
        }

        /// <summary>
        /// A BIT value can reach getString either as the text "1" or as a single character with
        /// code 1, depending on how it was converted. Anything else, including "0", "True" and a
        /// null string, gives false.
        /// </summary>
        public override bool getBitBool(int i, int? row = null)
        {
            if (IsDBNull(i, row))
                return ((bool)false);
            string val = getString(i, row);
            if ((string.Equals("1", val)) || string.Equals(((char)1).ToString(), val))
                return true;
            return false;
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override Int16 GetInt16(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((Int16)0);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((Int16)0);
                else if (value is Int16)
                    return ((Int16)value);
                else
                {
                    try
                    {
                        // Unconvertible values fall back to 0. For example, 70000 overflows Int16,
                        // and DBNull.Value fails the cast; both return 0 here. The live-reader
                        // branch below has no such guard.
                        return (System.Convert.ToInt16(value));
                    }
                    catch (Exception) { }
                    return ((short)0);
                }
            }
            else if (dataReader != null)
                return dataReader.GetInt16(i);
            else
                return ((Int16)0);
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override Int32 GetInt32(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((Int32)0);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((Int32)0);
                else if (value is Int32)
                    return ((Int32)value);
                else
                {
                    try
                    {
                        // As with Int16, overflow or a failed cast such as DBNull.Value returns 0.
                        return (System.Convert.ToInt32(value));
                    }
                    catch (Exception) { }
                    return ((Int32)0);
                }
            }
            else if (dataReader != null)
                return dataReader.GetInt32(i);
            else
                return ((Int32)0);
        }

        /// <summary>
        /// Return the retrieved value of Int32.  If value is DBNull returns Int32(0).
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override Int32 getInt32(int i, int? row = null)
        {
            // Checks DBNull first so the live reader also returns 0 rather than throwing on a null
            // column.
            if (IsDBNull(i, row))
                return ((Int32)0);
            else
                return GetInt32(i, row);
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override Int64 GetInt64(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((Int64)0);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((Int64)0);
                else if (value is Int64)
                    return ((Int64)value);
                else
                {
                    try
                    {
                        return (System.Convert.ToInt64(value));
                    }
                    catch (Exception) { }
                    return ((Int64)0);
                }
            }
            else if (dataReader != null)
                return dataReader.GetInt64(i);
            else
                return ((Int64)0);
        }

        /// <summary>
        /// Return the retrieved value of Int64 or null if value is DBNull.
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override Int64? GetNullableInt64(int i, int? row = null)
        {
            // Unlike GetInt64, this separates a stored 0 from a database NULL.
            if (IsDBNull(i, row))
                return default(Int64?);
            else
                return ((Int64?)GetInt64(i, row));
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override UInt64 GetUInt64(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((UInt64)0);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((UInt64)0);
                else if (value is UInt64)
                    return ((UInt64)value);
                else
                {
                    try
                    {
                        // Negative values overflow UInt64 and return 0.
                        return (System.Convert.ToUInt64(value));
                    }
                    catch (Exception) { }
                    return ((UInt64)0);
                }
            }
            else if (dataReader != null)
                return dataReader.GetUInt64(i);
            else
                return ((UInt64)0);
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override decimal GetDecimal(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return decimal.Zero;
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return decimal.Zero;
                else if (value is decimal)
                    return ((decimal)value);
                else
                {
                    try
                    {
                        // String input is parsed with the current culture, e.g. "12.5" becomes
                        // 12.5m. Unparseable text gives zero.
                        return (System.Convert.ToDecimal(value));
                    }
                    catch (Exception) { }
                    return decimal.Zero;
                }
            }
            else if (dataReader != null)
                return dataReader.GetDecimal(i);
            else
                return decimal.Zero;
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override char GetChar(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return ((char)0);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return ((char)0);
                else if (value is char)
                    return ((char)value);
                else if (value is string)
                {
                    // A string yields its first character, e.g. "Yes" gives 'Y'; an empty string
                    // gives the zero character.
                    if (string.IsNullOrEmpty((string)value))
                        return ((char)0);
                    else
                        return ((string)value)[0];
                }
                else
                {
                    try
                    {
                        return (System.Convert.ToChar(value));
                    }
                    catch (Exception) { }
                    return ((char)0);
                }
            }
            else if (dataReader != null)
                return dataReader.GetChar(i);
            else
                return ((char)0);
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override string GetString(int i, int? row = null)
        {
            return (getString(i, row));
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override string getString(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return null;
                // Fallbacks run in order: byte and byte[] via ByteArrayToStr, char and char[]
                // directly, then ToString, then Convert.ToString. Null is returned only if all of
                // them fail.
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null)
                    return null;
                else if (value is string)
                    return ((string)value);
                else
                {
                    try
                    {
                        if (value is byte)
                            return (NORMETOAdmin.ByteArrayToStr(new byte[] { (byte)value }));
                        else if (value is byte[])
                            return (NORMETOAdmin.ByteArrayToStr((byte[])value));
                        else if (value is char)
                            return (((char)value).ToString());
                        else if (value is char[])
                            return (new string((char[])value));
                    }
                    catch (Exception) { }
                    try
                    {
                        return (value.ToString());
                    }
                    catch (Exception) { }
                    try
                    {
                        return (System.Convert.ToString(value));
                    }
                    catch (Exception) { }
                    return null;
                }
            }
            else if (dataReader != null)
            {
                // A failing IsDBNull check is ignored, and GetString is still attempted.
                try
                {
                    if (dataReader.IsDBNull(i))
                        return null;
                }
                catch (Exception) { }
                return dataReader.GetString(i);
            }
            else
                return null;
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override DateTime GetDateTime(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return default(System.DateTime);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                // Only DateTime and MySqlDateTime are recognised; any other type, or a negative
                // row, gives DateTime.MinValue rather than null.
                if (value == null)
                    return default(System.DateTime);
                else if (value is DateTime)
                    return ((DateTime)value);
                else if (value is MySqlDateTime)
                    return (((MySqlDateTime)value).GetDateTime());
                return default(System.DateTime);
            }
            else if (dataReader != null)
                return dataReader.GetDateTime(i);
            else
                return default(System.DateTime);
        }

        /// <summary>
        /// This method uses MySqlDataReader.GetMySqlDateTime() to retrieve the dateTime and check for valid date time.
        /// If DataTable is being used then must check for nullable and then MySqlDateTime type before returning value. 
        /// </summary>
        public override System.DateTime? getDate(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return default(System.DateTime?);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                // Only these two types are accepted; strings or other values give null rather than
                // a parse attempt.
                if (value == null || (!(value is MySqlDateTime) && !(value is DateTime))) 
                    return default(System.DateTime?); 
                else if (value is MySqlDateTime)
                {
                    // A zero date, or one GetDateTime cannot convert, falls through to the null at
                    // the end of the method.
                    MySql.Data687.Types.MySqlDateTime mysqlDateTime = ((MySqlDateTime)value);
                    try
                    {
                        if (!mysqlDateTime.ToString().StartsWith("00/") && !mysqlDateTime.ToString().StartsWith("0/")) // zero dates are not valid dates
                            return (new System.Nullable<System.DateTime>(mysqlDateTime.GetDateTime()));
                    }
                    catch (Exception) { }
                }
                else if (value is DateTime)
                    return(new System.Nullable<System.DateTime>((DateTime)value));
                else
                    return default(System.DateTime?);
            }
            else 
            {
                if (dataReader != null)
                {
                    if ((dataReader.IsDBNull(i)))
                        return default(System.DateTime?);
                    // Read as MySqlDateTime instead of DateTime so zero dates can be detected here
                    // rather than throwing from the reader.
                    MySqlDateTime mysqlDateTime = dataReader.GetMySqlDateTime(i);
                    try
                    {
                        if (!mysqlDateTime.ToString().StartsWith("00/") && !mysqlDateTime.ToString().StartsWith("0/")) // zero dates are not valid dates
                            return (new System.Nullable<System.DateTime>(mysqlDateTime.GetDateTime()));
                    }
                    catch (Exception) { }
                }
            }
            return default(System.DateTime?); 
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override System.DateTime? getTime(int i, int? row = null)
        {
            if (dt != null)
            {
                int r = dt_currReadIndex;
                if (row != null)
                    r = row.Value;
                if (r < 0)
                    return default(System.DateTime?);
                object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, r), i);
                if (value == null || !(value is TimeSpan))
                    return default(System.DateTime?);
                // Only the time of day is kept, placed on 1900-01-01. Days and milliseconds are
                // dropped: 1.02:03:04.500 becomes 1900-01-01 02:03:04.
                TimeSpan time = (TimeSpan)value;
                return (new System.Nullable<System.DateTime>(new DateTime(1900, 1, 1, time.Hours, time.Minutes, time.Seconds)));
            }
            else if (dataReader != null)
            {
                if (dataReader.IsDBNull(i))
                    return default(System.DateTime?);
                // Same conversion as the table branch: days and fractions of a second are lost.
                TimeSpan time = dataReader.GetTimeSpan(i);
                return (new System.Nullable<System.DateTime>(new DateTime(1900, 1, 1, time.Hours, time.Minutes, time.Seconds)));
            }
            else
                return default(System.DateTime?);
        }

        /// <summary>
        /// If row is null and DataTable is custom uses dt_currReadIndex,
        /// else if row value is supplied and DataTable is custom uses row.
        /// </summary>
        public override byte[] getBlob(int i, int? row = null)
        {
            // Never returns null: DBNull, non-binary values and any exception all give an empty
            // array.
            object value;
            try
            {
                if (IsDBNull(i, row))
                    return (new byte[0]);
                // Text columns are encoded as UTF-8 bytes. The type name is looked up by column
                // only, without the row argument.
                if (string.Equals(GetDataTypeName(i), "text"))
                    return (System.Text.Encoding.UTF8.GetBytes(getString(i, row)));
                value = GetValue(i, row);
                if (!(value is byte[]))
                    return (new byte[0]);
                return ((byte[])value);
            }
            catch (Exception) { }
            return (new byte[0]);
        }

        /// <summary>
        /// Unlike getBlob, this returns null on any failure, including a null type name. Text is
        /// encoded with code page 1252 rather than UTF-8.
        /// </summary>
        public override byte[] getBlob2(int i, int? row = null)
        {
            CrystalBean.Output("Entering getBlob(dr, " + i.ToString() + ")");
            try
            {
                if (GetDataTypeName(i).Equals("text"))
                {
                    string s = GetString(i, row);
                    return System.Text.Encoding.GetEncoding(1252).GetBytes(s);
                }
                else
                    return ((byte[])GetValue(i, row));
            }
            catch (Exception) { }
            return null;
        }
    }
}
