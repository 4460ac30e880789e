/*
 * Reads DataRow cells by column name, index or DataColumn without throwing. A null row, an unknown
 * column, a DBNull cell or any exception gives null, an empty string or default(T). The string
 * overloads build on the object reads. The generic overloads cast first and fall back to
 * Convert.ChangeType. cleanValue goes the other way, turning null into DBNull.Value for writing.
 */
using System;
using System.Linq;
using System.Data;

namespace normeto.opti.utilities
{
    public class EvvoNixRow
    {
        /// <summary>
        /// Gives empty both for a missing cell and for a non-string value: an int cell holding 5
        /// gives "", not "5".
        /// </summary>
        public static string getStringValueForColumn(DataRow dr, string columnName) {
            object o = getValueForColumn(dr, columnName);
            if (o == null)
                return String.Empty;
            else if (o is string)
                return (string)o;
            return String.Empty;
        }

        /// <summary>
        /// With convertObjToString set, ToString is used, so that same int 5 gives "5".
        /// </summary>
        public static string getStringValueForColumn(DataRow dr, int columnIndex, bool convertObjToString = false) {
            object o = getValueForColumn(dr, columnIndex);
            if (o == null)
                return String.Empty;
            else if (convertObjToString)
                return o.ToString();
            else if (o is string)
                return (string)o;
            return String.Empty;
        }

        public static object getValueForColumn(DataRow dr, string columnName) {
            if (dr == null || String.IsNullOrEmpty(columnName))
                return null;
            try {
                // The Contains check makes an unknown name return null instead of reaching the
                // indexer.
                if (dr.Table.Columns.Contains(columnName)) {
                    if (dr[columnName] is System.DBNull)
                        return null;
                    return dr[columnName];
                }
            }
            catch (Exception) {
                
            }
            return null;
        }

        public static object getValueForColumn(DataRow dr, int columnIndex) {
            // The upper bound is exclusive, so an index equal to Columns.Count returns null.
            if (dr == null || columnIndex < 0 || columnIndex >= dr.Table.Columns.Count)
                return null;
            try {
                if (dr[columnIndex] is System.DBNull)
                    return null;
                return dr[columnIndex];
            } catch (Exception) {

            }
            return null;
        }

        public static T getValueForColumn<T>(DataRow dr, string columnName) {
            if (dr == null || String.IsNullOrEmpty(columnName))
                return default(T);
            try {
                if (dr.Table.Columns.Contains(columnName)) {
                    if (dr[columnName] is System.DBNull || dr[columnName] == null)
                        return default(T);
                    // A value stored under another type is passed to Convert.ChangeType: a string
                    // "42" read as int gives 42. A failed conversion such as "abc" gives
                    // default(T), which for int is 0 and looks like a stored 0.
                    if (!(dr[columnName] is T)) {
                        object o = dr[columnName];
                        try {
                            T returnObj = (T)Convert.ChangeType(o, typeof(T));
                            return returnObj;
                        }
                        catch (Exception) {

                        }
                        return default(T);
                    }
                    return (T)dr[columnName];
                }
            }
            catch (Exception) {
            
            }
            return default(T);
        }

        /// <summary>
        /// Only dc.ColumnName is used, so a DataColumn from another table with the same name also
        /// matches.
        /// </summary>
        public static T getValueForColumn<T>(DataRow dr, DataColumn dc) {
            if (dr == null || dc == null || String.IsNullOrEmpty(dc.ColumnName))
                return default(T);
            try {
                if (dr.Table.Columns.Contains(dc.ColumnName)) {
                    if (dr[dc.ColumnName] is System.DBNull || dr[dc.ColumnName] == null)
                        return default(T);
                    if (!(dr[dc.ColumnName] is T)) {
                        object o = dr[dc.ColumnName];
                        try {
                            T returnObj = (T)Convert.ChangeType(o, typeof(T));
                            return returnObj;
                        }
                        catch (Exception) {

                        }
                        return default(T);
                    }
                    return (T)dr[dc.ColumnName];
                }
            }
            catch (Exception) {

            }
            return default(T);
        }

        /// <summary>
        /// Null becomes DBNull.Value so the result can be stored in a DataRow cell; other values
        /// are returned as object, boxed if T is a value type.
        /// </summary>
        public static object cleanValue<T>(T value) {
            if (value == null)
                return DBNull.Value;
            return value;
        }

    }

    public class EvvoNixRowObjectContainer
    {
        public long id;
        public object obj;

        public EvvoNixRowObjectContainer() { }
    }
}
