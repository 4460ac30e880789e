/*
 * Describes SQL tables whose names may end in a numeric suffix, and converts between the full name
 * and its base name and number. getTableNumberStr builds the suffix, and the constructor uses it
 * to fill tableNameRaw. parseFromTableName works in the other direction, splitting a full name
 * back into base name and number. SqlTableIndexColumn holds one column of a named index together
 * with its position in that index. Both classes offer comparers that are created on first request
 * and then reused.
 */
using static normeto.libs.NORMETO_SSH_DB;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    /// <summary>
    /// One column of a table index: the column name, the index (key) name and the column's sequence
    /// position within that index.
    /// </summary>
    public class SqlTableIndexColumn
    {
        public string columnName;
        public string keyName;
        public long seqInIndex;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<SqlTableIndexColumn> KeyNameComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<SqlTableIndexColumn> SeqInIndexComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<SqlTableIndexColumn> KeyNameAndSeqInIndexComparer;

        public SqlTableIndexColumn() { }
        public SqlTableIndexColumn(string columnName) { this.columnName = columnName; }
        public SqlTableIndexColumn(string columnName, string keyName, long seqInIndex)
        {
            this.columnName = columnName;
            this.keyName = keyName;
            this.seqInIndex = seqInIndex;
        }

        //#NORMETO_CODE.BLOCK_1 R5 START
        public static IComparer<SqlTableIndexColumn> CompareKeyName()
        {
            if (KeyNameComparer == null)
                KeyNameComparer = new ComparerClasses.CompareKeyName();

            return KeyNameComparer;
        }

        public static IComparer<SqlTableIndexColumn> CompareSeqInIndex()
        {
            if (SeqInIndexComparer == null)
                SeqInIndexComparer = new ComparerClasses.CompareSeqInIndex();

            return SeqInIndexComparer;
        }

        public static IComparer<SqlTableIndexColumn> CompareKeyNameAndSeqInIndex()
        {
            if (KeyNameAndSeqInIndexComparer == null)
                KeyNameAndSeqInIndexComparer = new ComparerClasses.CompareKeyNameAndSeqInIndex();

            return KeyNameAndSeqInIndexComparer;
        }

        public class ComparerClasses
        {
            public class CompareKeyName : IComparer<SqlTableIndexColumn>
            {
                public int Compare(SqlTableIndexColumn a, SqlTableIndexColumn b)
                { return CompareStatic(a, b); }
                public static int CompareStatic(SqlTableIndexColumn a, SqlTableIndexColumn b)
                {
                    // string.Compare without options compares culture-sensitively, and a null
                    // keyName sorts before any non-null one.
                    return string.Compare(a.keyName, b.keyName);
                }
            }

            public class CompareSeqInIndex : IComparer<SqlTableIndexColumn>
            {
                public int Compare(SqlTableIndexColumn a, SqlTableIndexColumn b)
                { return CompareStatic(a, b); }
                public static int CompareStatic(SqlTableIndexColumn a, SqlTableIndexColumn b)
                {
                    return NORMETOLong.CompareNormal().Compare(a.seqInIndex, b.seqInIndex);
                }
            }

            public class CompareKeyNameAndSeqInIndex : IComparer<SqlTableIndexColumn>
            {
                public int Compare(SqlTableIndexColumn a, SqlTableIndexColumn b)
                { return CompareStatic(a, b); }
                public static int CompareStatic(SqlTableIndexColumn a, SqlTableIndexColumn b)
                {
                    // Orders by key name first and by position only within the same key, so
                    // (idx_a, 2) comes before (idx_b, 1), and (idx_a, 1) before (idx_a, 2).
                    int c = CompareKeyName().Compare(a, b);
                    if (c != 0)
                        return c;
                    else
                        return CompareSeqInIndex().Compare(a, b);
                }
            }
        }
        //#NORMETO_CODE.BLOCK_1 R5 END
    }

    /// <summary>
    /// Describes one table by its base name, optional number and combined raw name, optionally with
    /// an SQL statement and a row collection.
    /// </summary>
    public class SqlTableWrapper //#NORMETO_CODE.BLOCK_1 1C START
    {
        /// <summary>
        /// Null or a value below 1 means the table name carries no number suffix.
        /// </summary>
        public long? tableNumber; 
        public string tableName; 

        /// <summary>
        /// Base name plus number suffix, such as claims_tn12; this is the form parseFromTableName
        /// reads.
        /// </summary>
        public string tableNameRaw; 

        public string sqlStatement;

        public RowValueCollection rowValColl;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<SqlTableWrapper> TableNameRawComparer;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<SqlTableWrapper> TableNumberComparer;

        public SqlTableWrapper() { }
        public SqlTableWrapper(long? tableNumber, string tableName) : this(tableNumber, tableName, null) { }
        public SqlTableWrapper(long? tableNumber, string tableName, string sqlStatement)
            : this()
        {
            this.tableNumber = tableNumber;
            this.tableName = tableName;
            this.sqlStatement = sqlStatement;

            // tableNameRaw is built only when a base name is given, and always in the _tn form
            // because no tableInfoFid is passed: (12, "claims") gives claims_tn12, and (null,
            // "claims") gives claims.
            if (!string.IsNullOrEmpty(this.tableName))
                tableNameRaw = tableName + getTableNumberStr(null, this.tableNumber);
        }

        /// <summary>
        /// Shallow copy: the clone shares rowValColl and any other reference fields with this
        /// instance.
        /// </summary>
        public SqlTableWrapper clone() { return (SqlTableWrapper)this.MemberwiseClone(); }

        public string getTableNumberStr(INI_FID_Types? tableInfoFid)
        { return getTableNumberStr(tableInfoFid, this.tableNumber); }
        public static string getTableNumberStr(INI_FID_Types? tableInfoFid, long? tableNumber)
        {
            // A missing number, 0 or a negative number gives an empty suffix.
            if (!tableNumber.HasValue || tableNumber.Value < 1)
                return string.Empty;

            StringBuilder sb = new StringBuilder();

            // Without a tableInfoFid the number is prefixed with _tn; with any tableInfoFid only
            // the digits are appended, so 12 gives _tn12 in the first case and 12 in the second.
            if (!tableInfoFid.HasValue)
                sb.Append("_tn");

            sb.Append(tableNumber.Value.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Returns null with success false when there is no base name; otherwise it returns the
        /// base name with the suffix chosen by tableInfoFid.
        /// </summary>
        public string getTableName(INI_FID_Types? tableInfoFid, out bool success)
        {
            success = false;

            if (string.IsNullOrEmpty(tableName))
                return null;

            StringBuilder sb = new StringBuilder(this.tableName);
            sb.Append(this.getTableNumberStr(tableInfoFid));
            success = true;

            return sb.ToString();
        }


        public static SqlTableWrapper parseFromTableName(string tableNameRaw)
        {
            if (string.IsNullOrEmpty(tableNameRaw))
                return null;


            SqlTableWrapper t = new SqlTableWrapper();

            // These two names end in digits that belong to the name, so they are returned whole
            // with no number instead of being split; bill_mod2 would otherwise become bill_mod and
            // 2.
            if (tableNameRaw.Equals("bill_mod2") || tableNameRaw.Equals("diag_code_icd10"))
            {
                t.tableNameRaw = t.tableName = tableNameRaw;
                return t;
            }

            t.tableNameRaw = tableNameRaw;


            // The last _tn wins: everything after it is taken as the number and everything before
            // it as the base name, so claims_tn12 gives claims and 12.
            int lastIndexOf_tn = tableNameRaw.LastIndexOf("_tn");

            int? firstNumIndex = null;

            string tableNum = null;

            if (lastIndexOf_tn > -1)
                tableNum = tableNameRaw.Substring(lastIndexOf_tn + 3, tableNameRaw.Length - lastIndexOf_tn - 3);
            else
            {
                // Without _tn, only the final run of digits counts, because any non-digit clears
                // what was collected; ab12cd34 gives the number 34 with firstNumIndex 6, so the
                // base name is ab12cd.
                StringBuilder tableNumSb = new StringBuilder();
                for (int i = 0; i < tableNameRaw.Length; i++)
                {
                    if (Char.IsDigit(tableNameRaw[i]))
                    {
                        // A digit run directly after _v, starting at index 3 or later, is skipped
                        // as a whole and never becomes a number; in orders_v2 the v has already
                        // cleared the buffer, so nothing is collected and the full name comes back
                        // with no number.
                        if (i - 2 > 0 && tableNameRaw.Substring(i - 2, 2).Equals("_v"))
                        {
                            if (i + 1 < tableNameRaw.Length)
                            {
                                // Moves i over the rest of the run so that the outer loop resumes
                                // after it.
                                for (int j = i + 1; j < tableNameRaw.Length; j++)
                                {
                                    if (char.IsDigit(tableNameRaw[j]))
                                        i++;
                                    else
                                        break;
                                }
                            }
                        }
                        else
                        {
                            tableNumSb.Append(tableNameRaw[i]);
                            if (!firstNumIndex.HasValue)
                                firstNumIndex = i;
                        }
                    }
                    else
                    {
                        tableNumSb = new StringBuilder();
                        firstNumIndex = null;
                    }
                }
                tableNum = tableNumSb.ToString();
            }

            long temp = -1;
            // An empty, non-numeric or too large number leaves tableNumber null; x_tnab, for
            // example, gives base name x and no number.
            if (long.TryParse(tableNum, out temp))
                t.tableNumber = temp;
            
            // With neither _tn nor a trailing digit run, the whole name is the base name.
            if (lastIndexOf_tn < 0 && !firstNumIndex.HasValue)
            {
                t.tableNameRaw = t.tableName = tableNameRaw;
                return t;
            }

            if (lastIndexOf_tn > -1)
                t.tableName = tableNameRaw.Substring(0, lastIndexOf_tn);
            else
                t.tableName = tableNameRaw.Substring(0, firstNumIndex.Value);

            t.tableNameRaw = tableNameRaw;

            return t;
        }


        //#NORMETO_CODE.BLOCK_2 2A START
        #region Comparer
        #region Compare
        public static IComparer<SqlTableWrapper> CompareTableNameRaw()
        {
            if (TableNameRawComparer == null)
                TableNameRawComparer = new ComparerClasses.CompareTableNameRaw();

            return TableNameRawComparer;
        }

        public static IComparer<SqlTableWrapper> CompareTableNumber()
        {
            if (TableNumberComparer == null)
                TableNumberComparer = new ComparerClasses.CompareTableNumber();

            return TableNumberComparer;
        }

        public class ComparerClasses
        {
            public class CompareTableNameRaw : IComparer<SqlTableWrapper>
            {
                public int Compare(SqlTableWrapper indexA, SqlTableWrapper indexB)
                { return CompareStatic(indexA, indexB); }
                public static int CompareStatic(SqlTableWrapper indexA, SqlTableWrapper indexB)
                { return NORMETOString.CompareNormal().Compare(indexA.tableNameRaw, indexB.tableNameRaw); }
            }

            public class CompareTableNumber : IComparer<SqlTableWrapper>
            {
                public int Compare(SqlTableWrapper indexA, SqlTableWrapper indexB)
                { return CompareStatic(indexA, indexB); }
                /// <summary>
                /// Compares with the nullable long comparer, so wrappers without a number can be
                /// ordered alongside numbered ones.
                /// </summary>
                public static int CompareStatic(SqlTableWrapper indexA, SqlTableWrapper indexB)
                { return NORMETOLong.CompareNullable().Compare(indexA.tableNumber, indexB.tableNumber); }
            }
        }
        #endregion
        #endregion
        //#NORMETO_CODE.BLOCK_2 2A END
    }
}
