/*
 * Identifies a table by base name and number. An optional type value controls how the number is
 * spelled in the physical name. getTableNameRaw joins name and number, and getUniqueTableNameList
 * reduces a list of identifiers to their non-empty base names. The comparers order identifiers by
 * name, by number, or by name and then number, and each is created on first use and cached.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    public class SqlTableIdentifier : ICloneable
    {
        public string tableName;
        public long? tableNumber;
        /// <summary>
        /// Whether this is set decides if getTableNumberStr puts "_tn" before the number.
        /// </summary>
        public INI_FID_Types? tableInfoFid;

        public bool selecting;
        public string alias;

        public long? startTableNumber; //this is a dirty one, when initializing a table index should be split out from table number

        public object lockObj;

        public System.Diagnostics.Stopwatch sw;

        public SqlTableIdentifier()
        { }

        public SqlTableIdentifier(string tableName)
        {
            this.tableName = tableName;
        }

        public SqlTableIdentifier(
            string tableName,
            long? tableNumber,
            INI_FID_Types? tableInfoFid
            )
        {
            this.tableName = tableName;
            this.tableNumber = tableNumber;
            this.tableInfoFid = tableInfoFid;
        }

        public SqlTableIdentifier(
            string tableName,
            bool selecting
            )
        {
            this.tableName = tableName;
            this.selecting = selecting;
        }

        public SqlTableIdentifier(
            string tableName,
            long? tableNumber,
            bool selecting
            )
        {
            this.tableName = tableName;
            this.tableNumber = tableNumber;
            this.selecting = selecting;
        }

        public object Clone()
        {
            // A shallow copy: reference-type fields such as lockObj and sw point to the same
            // objects in the clone.
            return MemberwiseClone();
        }

        #region static functions
        /// <summary>
        /// Returns the base names of the identifiers, skipping null or empty ones, inserted through
        /// ValneVo with the plain string comparer. A null or empty input, or one where every name
        /// is empty, gives null rather than an empty list.
        /// </summary>
        public static List<string> getUniqueTableNameList(List<SqlTableIdentifier> list)
        {
            if (!list.NotNullOrEmpty()) return null;
            List<string> rv = null;
            foreach (SqlTableIdentifier identifier in list)
            {
                if (string.IsNullOrEmpty(identifier.tableName)) continue;
                ValneVo.InsertIntoSortedList(ref rv, identifier.tableName, NORMETOString.CompareNormal(), false);
            }
            return rv;
        }
        #endregion

        #region member functions
        /// <summary>
        /// Example: tableName "log" with tableNumber 3 and no tableInfoFid gives "log_tn3"; with
        /// tableInfoFid set it gives "log3"; with tableNumber null, 0 or negative it gives just
        /// "log".
        /// </summary>
        public string getTableNameRaw()
        {
            return tableName + getTableNumberStr();
        }

        public string getTableNumberStr()
        {
            // Numbers below 1 are treated as "no number", so table number 0 never appears in a
            // name.
            if (!tableNumber.HasValue || tableNumber.Value < 1) return string.Empty;
            StringBuilder rv = new StringBuilder();
            if (!tableInfoFid.HasValue)
                rv.Append(@"_tn");
            rv.Append(tableNumber.Value.ToString());
            return rv.ToString();
        }
        #endregion

        /******
         ** COMPARERS
         ******/
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<SqlTableIdentifier> TableNameComparer;
        /// <summary>
        /// Each of the three getters below builds its comparer on the first call and returns that
        /// one instance afterwards.
        /// </summary>
        public static IComparer<SqlTableIdentifier> CompareTableName()
        {
            if (TableNameComparer == null)
                TableNameComparer = new ComparerClasses.CompareTableName();
            return TableNameComparer;
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<SqlTableIdentifier> TableNumberComparer;
        public static IComparer<SqlTableIdentifier> CompareTableNumber()
        {
            if (TableNumberComparer == null)
                TableNumberComparer = new ComparerClasses.CompareTableNumber();
            return TableNumberComparer;
        }
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<SqlTableIdentifier> TableNameAndNumberComparer;
        public static IComparer<SqlTableIdentifier> CompareTableNameAndNumber()
        {
            if (TableNameAndNumberComparer == null)
                TableNameAndNumberComparer = new ComparerClasses.CompareTableNameAndNumber();
            return TableNameAndNumberComparer;
        }
        public class ComparerClasses
        {
            public class CompareTableName : IComparer<SqlTableIdentifier>
            {
                public int Compare(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    return NORMETOString.CompareNormal().Compare(a.tableName, b.tableName);
                }
            }
            public class CompareTableNumber : IComparer<SqlTableIdentifier>
            {
                public int Compare(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    // Reads tableNumber.Value on both sides, so both identifiers must have a
                    // number; a null one throws InvalidOperationException.
                    return NORMETOInt64.CompareNormal().Compare(a.tableNumber.Value, b.tableNumber.Value);
                }
            }
            public class CompareTableNameAndNumber : IComparer<SqlTableIdentifier>
            {
                public int Compare(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Name decides first; numbers are compared only when names are equal, so the
                /// tableNumber precondition applies only to same-name pairs.
                /// </summary>
                public static int CompareStatic(SqlTableIdentifier a, SqlTableIdentifier b)
                {
                    int rv = CompareTableName.CompareStatic(a, b);
                    if (rv != 0) return rv;
                    return CompareTableNumber.CompareStatic(a, b);
                }
            }
        }
    }
}
