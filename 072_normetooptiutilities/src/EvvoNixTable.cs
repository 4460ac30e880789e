using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;

namespace normeto.opti.utilities {

    [Serializable]
    public static class EvvoNixTable {

        public enum SortType {
            None,
            Ascending,
            Descending
        }

        /// <summary>
        /// Tables match only when both are null, or when their row and column counts agree and
        /// every cell matches by position through object.Equals. Column names and types are never
        /// compared.
        /// </summary>
        public static bool Equals(DataTable a, DataTable b) {
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else if (a.Rows.Count != b.Rows.Count || a.Columns.Count != b.Columns.Count)
                return false;
            else {
                for (int rIndex = 0; rIndex < a.Rows.Count; rIndex++) {
                    for (int cIndex = 0; cIndex < a.Columns.Count; cIndex++) {
                        if (!object.Equals(a.Rows[rIndex][cIndex], b.Rows[rIndex][cIndex]))
                            return false;
                    }
                }
                return true;
            }
        }

        public static bool NotNullOrEmpty(DataTable dt) {
            if (dt == null || dt.Rows.Count < 1)
                return false;
            return true;
        }

        public static long RowCount(DataTable dt) {
            if (!NotNullOrEmpty(dt))
                return 0;
            return dt.Rows.Count;
        }

        public static DataRow getRowAtIndex(DataTable dt, int index) {
            if (index < 0 || !NotNullOrEmpty(dt) || index > (dt.Rows.Count - 1))
                return null;
            return dt.Rows[index];
        }

        /// <summary>
        /// Sorts the specified DataTable data along the given DataColumn in ascending order. Attempts error checking
        /// to ensure that the sorting column is a valid DataColumn of a String, Int32 or DateTime type. 
        /// </summary>
        /// <param name="dt">A DataTable object with data that needs to be sorted.</param>
        /// <param name="columnName">A columnName object with a DataTable object containing a DataColumn header that the data needs to be sorted along.</param>
        /// <param name="sortedDt">Returns the sorted DataTable object when sorting is successful. Returns the original DataTable object when sorting is not successful.</param>
        /// <returns>Returns true if sorting was successful.</returns>
        public static bool sort(DataTable dt, string columnName, out DataTable sortedDt) {
            // This overload starts from None with no previous column, so it always sorts
            // ascending.
            SortType lastSortType = SortType.None;
            string lastSortColumnName = null;
            return sort(dt, columnName, ref lastSortType, ref lastSortColumnName, out sortedDt);
        }

        /// <summary>
        /// Sorts the specified DataTable data along the given DataColumn in ascending or descending order. Attempts error checking
        /// to ensure that the sorting column is a valid DataColumn of a String, Int32 or DateTime type. 
        /// </summary>
        /// <param name="dt">A DataTable object with the data that needs to be sorted.</param>
        /// <param name="columnName">A columnName object with a DataTable object containing a DataColumn header that the data needs to be sorted along.</param>
        /// <param name="lastSortType">The last direction the string was sorted.</param>
        /// <param name="lastSortColumnName">The last column name the data was sorted by.</param>
        /// <param name="sortedDt">Returns the sorted DataTable object when sorting is successful. Returns the original DataTable object when sorting is not successful.</param>
        /// <returns>Returns true if sorting was successful.</returns>
        public static bool sort(DataTable dt, string columnName, ref SortType lastSortType, ref string lastSortColumnName, out DataTable sortedDt, SortType? forceSortType = null) {
            sortedDt = dt;
            // Returns false, with sortedDt as the input table and the ref state unchanged, for a
            // null table, fewer than two rows, an unknown column, or a column type other than
            // string, int or DateTime.
            if (dt == null || String.IsNullOrEmpty(columnName) || dt.Rows.Count < 2)
                return false;
            else if (!dt.Columns.Contains(columnName))
                return false;
            else if (!dt.Columns[columnName].DataType.Equals(typeof(string)) && !dt.Columns[columnName].DataType.Equals(typeof(int)) && !dt.Columns[columnName].DataType.Equals(typeof(DateTime)))
                return false;
            else {
                // String.Equals is ordinal, so changing the column, even only in letter case,
                // resets the toggle and the next sort is ascending.
                if (!String.Equals(columnName, lastSortColumnName))
                    lastSortType = SortType.None;
                // Unforced calls toggle: None or Descending gives ASC, and Ascending gives DESC. A
                // forced None matches neither branch, so the view keeps its previous sort.
                if ((!forceSortType.HasValue && (lastSortType.Equals(SortType.None) || lastSortType.Equals(SortType.Descending))) || ((forceSortType.HasValue && forceSortType.Value.Equals(SortType.Ascending)))) {
                    dt.DefaultView.Sort = columnName + " ASC";
                    lastSortType = SortType.Ascending;
                } else if ((!forceSortType.HasValue && (lastSortType.Equals(SortType.Ascending))) || ((forceSortType.HasValue && forceSortType.Value.Equals(SortType.Descending)))) {
                    dt.DefaultView.Sort = columnName + " DESC";
                    lastSortType = SortType.Descending;
                }
                lastSortColumnName = columnName;
                // Pending edits are committed before copying. ToTable returns a new table in view
                // order, while dt keeps its own row order and its DefaultView keeps this sort.
                dt.AcceptChanges();
                sortedDt = dt.DefaultView.ToTable();
                return true;
            }
        }

        public static string print(DataTable dt) {
            // A table without columns prints as empty text even if it has rows.
            if (dt == null || dt.Columns.Count < 1)
                return String.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append("|");
            foreach (DataColumn dc in dt.Columns)
                sb.Append(dc.ColumnName).Append(" (").Append(dc.DataType.ToString()).Append(")|");
            sb.AppendLine();
            sb.Append("--------------------------------");
            sb.AppendLine();
            foreach (DataRow dr in dt.Rows) {
                sb.Append("|");
                foreach (DataColumn dc in dt.Columns) {
                    
                    // List columns are recognised by type name, and their items are joined with
                    // commas; a null list leaves the cell empty. Other cells use ToString, so
                    // DBNull prints as nothing.
                    if (dc.DataType.ToString().StartsWith("System.Collections.Generic.List`1[") && dc.DataType.ToString().EndsWith("]")) {
                        // is a generic list, probably of DataRows.
                        Object o = EvvoNixRow.getValueForColumn(dr, dc.ColumnName);
                        if (o != null) {
                            if (o is IEnumerable) {
                                IEnumerable orderList = (IEnumerable)o;
                                bool hasPrinted = false;
                                foreach (object otherDataRow in orderList) {
                                    if (hasPrinted)
                                        sb.Append(", ");
                                    sb.Append(otherDataRow.ToString());
                                    hasPrinted = true;
                                }
                            }
                        } 
                    }else
                        sb.Append(dr[dc].ToString());
                    sb.Append("|");
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Columns are collected in first-seen order. When two tables share a column name, the
        /// first table's type is kept.
        /// </summary>
        public static DataTable mergeListOf(List<DataTable> list) {
            if (list == null || list.Count < 1)
                return null;
            else {
                DataTable returnDataTable = new DataTable();
                foreach(DataTable dt in list) {
                    // A null entry in the list throws here; tables without columns are skipped.
                    if (dt.Columns == null || dt.Columns.Count < 1)
                        continue;
                    foreach (DataColumn dc in dt.Columns) {
                        if (returnDataTable.Columns.Contains(dc.ColumnName))
                            continue;
                        returnDataTable.Columns.Add(new DataColumn(dc.ColumnName, dc.DataType));
                    }
                    // Rows from every table are added. A row from a table that lacks one of the
                    // columns gets DBNull in that column.
                    returnDataTable.Merge(dt, true, MissingSchemaAction.Add);
                }
                return returnDataTable;
            }
        }

    }
}
