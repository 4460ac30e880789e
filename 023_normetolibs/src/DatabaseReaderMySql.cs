/*
 * Wraps a MySQL data reader behind the DatabaseReader interface and can also serve values from a
 * DataTable built from that reader. Every accessor first checks the inherited dt: when it is set,
 * rows come from that table at the inherited cursor dt_currReadIndex or at an explicit row
 * argument. Otherwise the call is passed to the live MySqlDataReader, and with neither source the
 * accessor returns a type default such as null, 0, false or '\0'. In table mode the typed getters
 * convert stored values with Convert and turn conversion failures into the default instead of
 * throwing. LoadIntoDataTable copies a reader into a new table but does not store it in dt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using MySql.Data.MySqlClient;
using MySql.Data.Types;

using normeto.opti.utilities;

namespace normeto.libs
{
    public class DatabaseReaderMySql : DatabaseReader, IDisposable
    {
        /// <summary>
        /// The live reader used in reader mode and the default source for LoadIntoDataTable; Close
        /// and Dispose close it but leave the field set.
        /// </summary>
        protected MySqlDataReader dataReader;
        /// <summary>
        /// Exposes the raw reader as Object so callers working through the base type can reach
        /// driver-specific members.
        /// </summary>
        public override Object DataReader { get { return dataReader; } }

        /// <summary>
        /// With no reader and no dt, every accessor falls through to its default value until one of
        /// those is supplied.
        /// </summary>
        public DatabaseReaderMySql()
        {
            connectorType = SqlHandler.ConnectorType.MySql;
        }
        /// <summary>
        /// The reader is kept as given and not advanced; callers still call Read before reading the
        /// first row.
        /// </summary>
        public DatabaseReaderMySql(MySqlDataReader dataReader)
        {
            this.dataReader = dataReader;
            connectorType = SqlHandler.ConnectorType.MySql;
        }

        /// <summary>
        /// Copies every remaining row of a reader into a new DataTable, using the argument when it
        /// is a MySqlDataReader and the field otherwise. Given no reader, or a reader whose schema
        /// cannot be read, it returns an empty table and reads no rows.
        /// </summary>
        public override DataTable LoadIntoDataTable(Object dataReader = null)
        {
            MySqlDataReader dr = null;
            if (dataReader != null && dataReader is MySqlDataReader) dr = (MySqlDataReader)dataReader;
            else if (this.dataReader != null && this.dataReader != null) dr = this.dataReader;

            DataSet ds = new DataSet();
            // The table sits in a DataSet with constraint checking off, so the schema's unique and
            // null flags are recorded on the columns but are not checked while rows are added.
            ds.EnforceConstraints = false;

            DataTable dt = new DataTable();
            ds.Tables.Add(dt);
            if (dr == null) return dt;

            DataTable dtSchema = null;
            // A failing GetSchemaTable is swallowed; dtSchema then stays null and the reader is
            // left unread.
            try { dtSchema = dr.GetSchemaTable(); }
            catch (Exception e) { }

            List<DataColumn> listCols = new List<DataColumn>();

            if (dtSchema != null)
            {
                foreach (DataRow drow in dtSchema.Rows)
                {
                    string columnName = Convert.ToString(drow["ColumnName"]);
                    // Each schema row gives the column name and CLR type, so the column order in
                    // listCols matches the reader's ordinals.
                    DataColumn dataColumn = new DataColumn(columnName, (Type)(drow["DataType"]));
                    dataColumn.Unique = (bool)drow["IsUnique"];
                    dataColumn.AllowDBNull = (bool)drow["AllowDBNull"];
                    dataColumn.AutoIncrement = (bool)drow["IsAutoIncrement"];
                    listCols.Add(dataColumn);
                    // Duplicate column names, as from a join, get a numeric suffix: for "id", "id"
                    // and "id" the columns become "id", "id1" and "id2". colInd counts up until a
                    // free name is found.
                    int colInd = 0;
                    do
                    {
                        try
                        {
                            string name = columnName;
                            if (colInd > 0) name += colInd.ToString();
                            if (dt.Columns.Count > 0 && dt.Columns.Contains(name))
                            {
                                colInd++;
                                // Inside a do-while, continue jumps to the loop condition, so the
                                // search keeps going only while RensaFen.ApplicationEnding is
                                // false.
                                continue;
                            }
                            dataColumn.ColumnName = name;
                            dt.Columns.Add(dataColumn);
                            break;
                        }
                        catch (DuplicateNameException ex) { colInd++; }
                        catch (Exception e) { throw e; }
                    } while (!RensaFen.ApplicationEnding);
                }
                // Values are copied by ordinal through the column objects in listCols, so renamed
                // duplicate columns still receive the right field.
                while (dr.Read())
                {
                    DataRow dataRow = dt.NewRow();
                    for (int i = 0; i < listCols.Count; i++)
                    {
                        dataRow[listCols[i]] = dr[i];
                    }
                    dt.Rows.Add(dataRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// Reads column i of the current row; in table mode a cursor still below zero, before any
        /// Read, gives null.
        /// </summary>
        public override Object this[int i]
        {
            get
            {
                if (dt != null)
                {
                    if (dt_currReadIndex < 0) return null;
                    else return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, dt_currReadIndex), i);
                }
                else if (dataReader != null) return dataReader[i];
                return null;
            }
        }
        /// <summary>
        /// Works like the integer indexer but takes an optional row number, which reads any table
        /// row without moving the cursor. In reader mode the row argument is ignored and the
        /// reader's current row is used.
        /// </summary>
        public override Object getItemAtIndex(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
            }
            else if (dataReader != null) return dataReader[i];
            return null;
        }

        /// <summary>
        /// Name lookup follows the same table-then-reader order as the ordinal indexer; in table
        /// mode a duplicate column must be asked for by its suffixed name from LoadIntoDataTable.
        /// </summary>
        public override Object this[String name]
        {
            get
            {
                if (dt != null)
                {
                    if (dt_currReadIndex < 0) return null;
                    else return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, dt_currReadIndex), name);
                }
                else if (dataReader != null) return dataReader[name];
                return null;
            }
        }
        /// <summary>
        /// Name-based counterpart of getItemAtIndex; row overrides the cursor only in table mode.
        /// </summary>
        public override Object getItemAtColumnName(String name, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), name);
            }
            else if (dataReader != null) return dataReader[name];
            return null;
        }

        /// <summary>
        /// In table mode, advancing means moving the cursor forward by one and reporting whether it
        /// now points inside the table. For a three-row table, a cursor at -1 moves to 0, 1 and 2
        /// with true and then to 3 with false.
        /// </summary>
        public override bool Read()
        {
            if (dt != null)
            {
                dt_currReadIndex++;
                return (dt_currReadIndex >= 0 && dt.Rows != null && dt_currReadIndex < dt.Rows.Count);
            }
            else if (dataReader != null) return dataReader.Read();
            return false;
        }

        /// <summary>
        /// Close errors are swallowed, and the field is not cleared, so later calls still take the
        /// reader branch.
        /// </summary>
        public override void Close()
        {
            if (dataReader != null)
            {
                try { dataReader.Close(); }
                catch (Exception e) { }
            }
        }
        /// <summary>
        /// Does the same as Close, so a using block over this reader closes the wrapped
        /// MySqlDataReader.
        /// </summary>
        public override void Dispose()
        {
            if (dataReader != null)
            {
                try { dataReader.Close(); }
                catch (Exception e) { }
            }
        }

        /// <summary>
        /// In table mode this is the table's column count, which includes any suffixed duplicate
        /// columns.
        /// </summary>
        public override int FieldCount
        {
            get
            {
                if (dt != null) return (dt.Columns != null ? dt.Columns.Count : 0);
                else if (dataReader != null) return dataReader.FieldCount;
                return 0;
            }
        }

        /// <summary>
        /// In table mode this depends only on the table's row count, not on the cursor position.
        /// </summary>
        public override bool HasRows
        {
            get
            {
                if (dt != null) return (dt.Rows != null && dt.Rows.Count > 0);
                else if (dataReader != null) return dataReader.HasRows;
                return false;
            }
        }


        /// <summary>
        /// An ordinal outside the table's columns gives null in table mode; in reader mode the
        /// bounds check is left to the driver.
        /// </summary>
        public override String GetName(int i)
        {
            if (dt != null)
            {
                if (i >= 0 && dt.Columns != null && i < dt.Columns.Count) return dt.Columns[i].ColumnName;
                else return null;
            }
            else if (dataReader != null) return dataReader.GetName(i);
            return null;
        }

        /// <summary>
        /// In table mode, string columns report "text" and other types report their CLR type name,
        /// for example "System.Int32". getBlob and getBlob2 use the "text" value to choose string
        /// encoding.
        /// </summary>
        public override String GetDataTypeName(int i)
        {
            if (dt != null)
            {
                Type type;
                if (i >= 0 && dt.Columns != null && i < dt.Columns.Count)
                {
                    type = dt.Columns[i].DataType;
                    if (type == null) return null;
                    else if (type.Equals(typeof(String))) return "text";
                    else return type.ToString();
                }
                else return null;
            }
            else if (dataReader != null) return dataReader.GetDataTypeName(i);
            return null;
        }

        /// <summary>
        /// Gives the raw stored object, so in table mode a database null comes back as
        /// DBNull.Value.
        /// </summary>
        public override Object GetValue(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else return EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
            }
            else if (dataReader != null) return dataReader.GetValue(i);
            return null;
        }

        /// <summary>
        /// In table mode both a missing value and DBNull.Value count as null; a cursor before the
        /// first row reports false, not true.
        /// </summary>
        public override bool IsDBNull(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return false;
                else
                {
                    // The lookup is repeated for the second comparison, so the row and column are
                    // read twice.
                    return (EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i) == null
                        || EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i) == DBNull.Value);
                }
            }
            else if (dataReader != null) return dataReader.IsDBNull(i);
            return false;
        }

        /// <summary>
        /// In table mode only a byte[] value is handled; any other value, null or DBNull included,
        /// returns 0 without touching the buffer.
        /// </summary>
        public override long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return 0;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null || !(value is byte[])) return 0;
                    else
                    {
                        byte[] v = (byte[])value;
                        // The whole stored array is handed to NORMETOArray.CopyRange with
                        // bufferIndex as the start and bufferIndex + v.Length - 1 as the end;
                        // dataIndex and length take no part here.
                        NORMETOArray.CopyRange<byte>(buffer, v, bufferIndex, bufferIndex + v.Length - 1);
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            return 0;
        }

        /// <summary>
        /// Table-mode values that are not Boolean go through Convert.ToBoolean: 1 gives true,
        /// "False" gives false, and anything it rejects, DBNull included, gives false. Reader mode
        /// returns false for a database null instead of passing it to the driver.
        /// </summary>
        public override bool GetBoolean(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return false;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return false;
                    else if (value is Boolean) return (Boolean)value;
                    else
                    {
                        try
                        {
                            Boolean b = Convert.ToBoolean(value);
                            return b;
                        }
                        catch (Exception e) { }
                        return false;
                    }
                }
            }
            else if (dataReader != null)
            {
                if (dataReader.IsDBNull(i)) return false;
                else return dataReader.GetBoolean(i);
            }
            return false;
        }

        /// <summary>
        /// A bit value counts as true only when its string form is "1" or the single character with
        /// code 1; every other value, database null included, gives false.
        /// </summary>
        public override bool getBitBool(int i, int? row = null)
        {
            if (IsDBNull(i, row)) return false;
            String s = getString(i, row);
            return ("1".Equals(s) || ((char)1).ToString().Equals(s));
        }

        /// <summary>
        /// Table-mode values of other numeric types are converted with Convert.ToInt16, so an Int32
        /// of 300 gives 300 but 40000 overflows and gives 0. DBNull and unparsable strings also
        /// give 0; reader mode has no such fallbacks.
        /// </summary>
        public override short GetInt16(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return 0;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return 0;
                    else if (value is Int16) return (Int16)value;
                    else
                    {
                        try
                        {
                            Int16 s = Convert.ToInt16(value);
                            return s;
                        }
                        catch (Exception e) { }
                        return 0;
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetInt16(i);
            return 0;
        }

        /// <summary>
        /// In table mode an Int64 of 5 converts to 5, the string "12" to 12, and "abc" or an
        /// out-of-range value fails conversion and gives 0.
        /// </summary>
        public override int GetInt32(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return 0;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return 0;
                    else if (value is Int32) return (Int32)value;
                    else
                    {
                        try
                        {
                            Int32 s = Convert.ToInt32(value);
                            return s;
                        }
                        catch (Exception e) { }
                        return 0;
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetInt32(i);
            return 0;
        }

        /// <summary>
        /// Checks for a database null first and returns 0 for it, since the reader-mode branch of
        /// GetInt32 does not check for null itself.
        /// </summary>
        public override int getInt32(int i, int? row = null)
        {
            if (IsDBNull(i, row)) return 0;
            return GetInt32(i, row);
        }

        /// <summary>
        /// Same conversion-with-fallback pattern as GetInt32, widened to Int64.
        /// </summary>
        public override long GetInt64(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return 0;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return 0;
                    else if (value is Int64) return (Int64)value;
                    else
                    {
                        try
                        {
                            Int64 s = Convert.ToInt64(value);
                            return s;
                        }
                        catch (Exception e) { }
                        return 0;
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetInt64(i);
            return 0;
        }

        /// <summary>
        /// Gives null for a database null, letting callers tell a null apart from a stored 0.
        /// </summary>
        public override long? GetNullableInt64(int i, int? row = null)
        {
            if (IsDBNull(i, row)) return null;
            return GetInt64(i, row);
        }

        /// <summary>
        /// Unsigned variant: a negative stored number fails Convert.ToUInt64 with an overflow, so
        /// it gives 0 in table mode.
        /// </summary>
        public override UInt64 GetUInt64(int i, int? row = null)
        {
            if(dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if(readIndex < 0) return 0;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if(value == null) return 0;
                    else if(value is UInt64) return (UInt64)value;
                    else
                    {
                        try
                        {
                            UInt64 s = Convert.ToUInt64(value);
                            return s;
                        }
                        catch(Exception e) {}
                        return 0;
                    }
                }
            }
            else if(dataReader != null) return dataReader.GetUInt64(i);
            return 0;
        }

        /// <summary>
        /// In table mode a double such as 2.5 converts to 2.5m; a DBNull or unparsable value gives
        /// Decimal.Zero.
        /// </summary>
        public override Decimal GetDecimal(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return Decimal.Zero;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return Decimal.Zero;
                    else if (value is Decimal) return (Decimal)value;
                    else
                    {
                        try
                        {
                            Decimal s = Convert.ToDecimal(value);
                            return s;
                        }
                        catch (Exception e) { }
                        return Decimal.Zero;
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetDecimal(i);
            return Decimal.Zero;
        }

        /// <summary>
        /// In table mode a string gives its first character, so "abc" gives 'a', and an empty
        /// string gives '\0'. Other types go through Convert.ToChar, which fails for DBNull and
        /// gives '\0'.
        /// </summary>
        public override char GetChar(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return '\0';
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return '\0';
                    else if (value is char) return (char)value;
                    else if (value is String)
                    {
                        if (String.IsNullOrEmpty((String)value)) return '\0';
                        else return ((String)value)[0];
                    }
                    else
                    {
                        try
                        {
                            char c = Convert.ToChar(value);
                            return c;
                        }
                        catch (Exception e) { }
                        return '\0';
                    }
                }
            }
            else if (dataReader != null) return dataReader.GetChar(i);
            return '\0';
        }

        /// <summary>
        /// Delegates to getString so both spellings act the same in both modes.
        /// </summary>
        public override String GetString(int i, int? row = null)
        {
            return getString(i, row);
        }
        /// <summary>
        /// Text conversion in table mode tries the common types first, then ToString, then
        /// Convert.ToString. Because DBNull.ToString gives an empty string, a database null read
        /// here in table mode gives "" rather than null.
        /// </summary>
        public override String getString(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return null;
                    else
                    {
                        try
                        {
                            if (value is String) return (String)value;
                            else if (value is Byte) return NORMETOAdmin.ByteArrayToStr(new byte[] { (Byte)value });
                            else if (value is Byte[]) return NORMETOAdmin.ByteArrayToStr((Byte[])value);
                            else if (value is char) return ((char)value).ToString();
                            else if (value is char[]) return new string((char[])value);
                        }
                        catch (Exception e) { }

                        try
                        {
                            String s = value.ToString();
                            return s;
                        }
                        catch (Exception e) { }

                        try
                        {
                            String s = Convert.ToString(value);
                            return s;
                        }
                        catch (Exception e) { }

                        return null;
                    }
                }
            }
            else if (dataReader != null)
            {
                try
                {
                    // A failing null check is swallowed and the read goes ahead; for a real
                    // database null this returns null.
                    if (dataReader.IsDBNull(i)) return null;
                }
                catch (Exception e) { }
                return dataReader.GetString(i);
            }
            return null;
        }

        /// <summary>
        /// Accepts both DateTime and the driver's MySqlDateTime; anything else, DBNull included,
        /// gives default(DateTime). In table mode a MySqlDateTime that cannot convert also gives
        /// the default.
        /// </summary>
        public override DateTime GetDateTime(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return default(DateTime);
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null) return default(DateTime);
                    else if (value is DateTime) return (DateTime)value;
                    else if (value is MySqlDateTime)
                    {
                        try { return ((MySqlDateTime)value).GetDateTime(); }
                        catch (Exception e) { }
                        return default(DateTime);
                    }
                    else return default(DateTime);
                }
            }
            else if (dataReader != null)
            {
                // GetValue is used instead of the driver's GetDateTime so that a MySqlDateTime
                // value can be converted here.
                Object value = dataReader.GetValue(i);
                if (value == null) return default(DateTime);
                else if (value is DateTime) return (DateTime)value;
                else if (value is MySqlDateTime) return ((MySqlDateTime)value).GetDateTime();
                else return default(DateTime);
            }
            return default(DateTime);
        }

        /// <summary>
        /// Returns null instead of a default date for database nulls, non-date values and zero
        /// dates. A MySqlDateTime is treated as a zero date when its text begins with "00/" or
        /// "0/", which is checked before GetDateTime is called.
        /// </summary>
        public override DateTime? getDate(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    if (value == null || !(value is MySqlDateTime || value is DateTime)) return null;
                    else
                    {
                        if (value is MySqlDateTime)
                        {
                            MySqlDateTime v = (MySqlDateTime)value;
                            try
                            {
                                if (!v.ToString().StartsWith("00/") && !v.ToString().StartsWith("0/")) return v.GetDateTime();
                            }
                            catch (Exception e) { }
                        }
                        else if (value is DateTime) return (DateTime)value;
                        return null;
                    }
                }
            }
            else if (dataReader != null)
            {
                if (dataReader.IsDBNull(i)) return null;
                else
                {
                    // Reader mode always reads through GetMySqlDateTime, so zero dates are
                    // screened the same way as in table mode.
                    MySqlDateTime mysqldt = dataReader.GetMySqlDateTime(i);
                    try
                    {
                        if (!mysqldt.ToString().StartsWith("00/") && !mysqldt.ToString().StartsWith("0/")) return mysqldt.GetDateTime();
                    }
                    catch (Exception e) { }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a TIME value into a DateTime on 1900-01-01 using only the hour, minute and second
        /// parts. For example, a TimeSpan of 1.02:03:04 gives 1900-01-01 02:03:04, and its day and
        /// milliseconds are dropped.
        /// </summary>
        public override DateTime? getTime(int i, int? row = null)
        {
            if (dt != null)
            {
                int readIndex = dt_currReadIndex;
                if (row.HasValue) readIndex = row.Value;
                if (readIndex < 0) return null;
                else
                {
                    Object value = EvvoNixRow.getValueForColumn(EvvoNixTable.getRowAtIndex(dt, readIndex), i);
                    // In table mode only a TimeSpan counts; any other stored type gives null.
                    if (value == null || !(value is TimeSpan)) return null;
                    else
                    {
                        TimeSpan ts = (TimeSpan)value;
                        return new DateTime(1900, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);
                    }
                }
            }
            else if (dataReader != null)
            {
                if (dataReader.IsDBNull(i)) return null;
                else
                {
                    TimeSpan ts = dataReader.GetTimeSpan(i);
                    return new DateTime(1900, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);
                }
            }
            else return null;
        }

        /// <summary>
        /// Never returns null: a database null, a non-byte value or any exception gives an empty
        /// array. Columns reported as "text" are encoded as UTF-8.
        /// </summary>
        public override byte[] getBlob(int i, int? row = null)
        {
            try
            {
                if (IsDBNull(i, row)) return new byte[0];
                // GetDataTypeName takes no row argument, so it checks the column's type, not the
                // value in the requested row.
                if (String.Equals(GetDataTypeName(i), "text"))
                {
                    return Encoding.UTF8.GetBytes(getString(i, row));
                }
                Object ObjValue = GetValue(i, row);
                if (!(ObjValue is byte[])) return new byte[0];
                return (byte[])ObjValue;
            }
            catch (Exception e) { }
            return new byte[0];
        }

        /// <summary>
        /// Unlike getBlob, this one encodes "text" columns with code page 1252 and returns null on
        /// any failure. A database null or a non-byte value makes the cast fail, so it also returns
        /// null.
        /// </summary>
        public override byte[] getBlob2(int i, int? row = null)
        {
            // Each call passes an entry message with the column index to CrystalBean.Output before
            // doing any work.
            CrystalBean.Output("Entering getBlob(dr, " + i.ToString() + ")");
            try
            {
                if (GetDataTypeName(i).Equals("text"))
                {
                    String s = GetString(i, row);
                    byte[] bytes = System.Text.Encoding.GetEncoding(1252).GetBytes(s);
                    return bytes;
                }

                return (byte[])GetValue(i, row);
            }
            catch (Exception e) { }
            return null;
        }
    }
}
