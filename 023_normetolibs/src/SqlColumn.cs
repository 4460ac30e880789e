/*
 * Describes one SQL column: its name, an optional qualifier in namespaceStr, an optional DataType
 * and enum number, and, when built by the ten-argument constructor, the raw type text with its
 * split parts, nullability, default, key and extra. The short constructors all funnel into the
 * five-argument one. parse_sqlDataTypeRaw splits raw type text such as "int(11) unsigned" into a
 * type name, a size and an unsigned flag. Shared comparers order columns by name, by namespaceStr
 * then name, or by DataType.
 */
namespace normeto.libs
{
    [System.Serializable]
    public class SqlColumn
        : System.ICloneable
    {
        public string name;
        public System.Nullable<int> enumInt;
        public System.Nullable<DataType> dataType;
        public bool dontTrimStrValue;
        public string namespaceStr;
        public string sqlDataTypeRaw;
        public bool isNullable;
        public string defaultValue;
        public string key;
        public string extra;
        public string sqlDataType;
        public System.Nullable<int> size;
        public System.Nullable<bool> unsigned;
        public System.Nullable<int> seqInIndex;

        /// <summary>
        /// Cached comparers, created on first use by CompareName and CompareDataType.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<SqlColumn> NameComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<SqlColumn> DataTypeComparer;

        /// <summary>
        /// The cast on the second null selects the (string, int?, DataType?) overload; a bare null
        /// there would match more than one three-argument constructor.
        /// </summary>
        public SqlColumn()
            : this(null, (System.Nullable<int>)null, null)
        {
        }

        public SqlColumn(string name)
            : this(name, null)
        {
        }

        public SqlColumn(string name, System.Nullable<DataType> dataType)
            : this(name, null, dataType)
        {
        }

        public SqlColumn(string name, System.Nullable<DataType> dataType, string namespaceStr)
            : this(name, null, dataType, false, namespaceStr)
        {
        }

        public SqlColumn(string name, System.Nullable<DataType> dataType, bool dontTrimStrValue)
            : this(name, null, dataType, dontTrimStrValue, null)
        {
        }

        public SqlColumn(string name, System.Nullable<int> enumInt, System.Nullable<DataType> dataType)
            : this(name, enumInt, dataType, false, null)
        {
        }

        /// <summary>
        /// Every shorter constructor ends here. Fields it does not set, such as sqlDataType, size
        /// and isNullable, keep their defaults.
        /// </summary>
        public SqlColumn(string name, System.Nullable<int> enumInt, System.Nullable<DataType> dataType, bool dontTrimStrValue, string namespaceStr)
        {
            this.name = name;
            this.enumInt = enumInt;
            this.dataType = dataType;
            this.dontTrimStrValue = dontTrimStrValue;
            this.namespaceStr = namespaceStr;
        }

        /// <summary>
        /// When name or sqlDataTypeRaw is null or empty, success is false and no field is assigned,
        /// so the object keeps all its defaults; callers must check success before using it.
        /// sqlDataType, size and unsigned are stored as given here, not derived from
        /// sqlDataTypeRaw.
        /// </summary>
        public SqlColumn(string name, string sqlDataTypeRaw, string sqlDataType, System.Nullable<int> size, System.Nullable<bool> unsigned, bool isNullable, string defaultValue, string key, string extra, out bool success)
        {
            success = true;

            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(sqlDataTypeRaw))
            {
                success = false;
            }
            else {
                this.name = name;
                this.sqlDataTypeRaw = sqlDataTypeRaw;
                this.sqlDataType = sqlDataType;
                this.size = size;
                this.unsigned = unsigned;
                this.isNullable = isNullable;
                this.defaultValue = defaultValue;
                this.key = key;
                this.extra = extra;
            }
        }

        /// <summary>
        /// Shallow copy. Every field declared here is a string, a bool or a nullable value, so the
        /// copy shares no mutable state with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Returns true whenever it returns, because malformed input throws System.Exception
        /// instead of returning false. Example: "int(11) unsigned" gives sqlDataType "int", size 11
        /// and unsigned true. "text" gives "text", with size and unsigned left null.
        /// </summary>
        public static bool parse_sqlDataTypeRaw(string sqlDataTypeRaw, out string sqlDataType, out System.Nullable<int> size, out System.Nullable<bool> unsigned)
        {
            sqlDataType = null;
            size = null;
            unsigned = null;

            if (string.IsNullOrEmpty(sqlDataTypeRaw))
                throw new System.Exception();

            // The type name ends at the first '(' or space.
            int ind_space_or_open_bracket = sqlDataTypeRaw.IndexOfAny(new char[] { '(', ' ' }, 0);

            if (ind_space_or_open_bracket < 0)
            {
                sqlDataType = sqlDataTypeRaw;
                return true;
            }

            // A type name shorter than three characters is rejected, so "ab(5)" throws.
            if (ind_space_or_open_bracket >= 0 && ind_space_or_open_bracket <= 2)
                throw new System.Exception();

            sqlDataType = sqlDataTypeRaw.Substring(0, ind_space_or_open_bracket);

            int ind_open_bracket = sqlDataTypeRaw.IndexOf('(');

            int ind_close_bracket = sqlDataTypeRaw.IndexOf(')');

            // Brackets must come as a pair, '(' before ')', with at least one character between
            // them; "int(", "int()" and "int )" all throw.
            if ((ind_open_bracket < 0 && ind_close_bracket >= 0) ||
                (ind_open_bracket >= 0 && ind_close_bracket < 0) ||
                (ind_open_bracket >= 0 && ind_close_bracket >= 0 && ((ind_open_bracket >= ind_close_bracket) || ((ind_close_bracket - ind_open_bracket - 1) < 1))))
                throw new System.Exception();

            if (ind_open_bracket >= 0 && ind_close_bracket >= 0)
            {
                string sizeStr = sqlDataTypeRaw.Substring(ind_open_bracket + 1, (ind_close_bracket - ind_open_bracket - 1));

                int sizeInt;

                // Only a plain integer between the brackets is accepted; any other contents make
                // TryParse fail, and the method throws.
                if (!int.TryParse(sizeStr, out sizeInt))
                    throw new System.Exception();

                size = sizeInt;
            }

            // unsigned is only ever set to true, matched as a separate word in the middle or at
            // the end of the text; otherwise it stays null rather than false.
            if (sqlDataTypeRaw.Contains(" unsigned ") || sqlDataTypeRaw.EndsWith(" unsigned"))
                unsigned = true;

            return true;
        }

        /// <summary>
        /// Builds "name - DataType" and drops the separator when either part is missing: "id" with
        /// Int64 gives "id - Int64", an unnamed Int64 column gives "Int64", and a column with
        /// neither gives an empty string.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(name))
                sb.Append(name);

            if (dataType.HasValue)
            {
                if (sb.Length > 0)
                    sb.Append(" - ");

                sb.Append(dataType.Value.ToString());
            }

            return sb.ToString();
        }

        public static System.Collections.Generic.IComparer<SqlColumn> CompareName()
        {
            if (NameComparer == null)
                NameComparer = new ComparerClasses.CompareName();

            return NameComparer;
        }

        /// <summary>
        /// Orders by table (namespaceStr), then by column name.
        /// </summary>
        public static System.Collections.Generic.IComparer<SqlColumn> CompareTable_SqlColumnNameAttribute()
        {
            // Unlike the other accessors, this one builds a new comparer on each call instead of
            // caching it.
            return new ComparerClasses.CompareTableAndName();
        }

        public static System.Collections.Generic.IComparer<SqlColumn> CompareDataType()
        {
            if (DataTypeComparer == null)
                DataTypeComparer = new ComparerClasses.CompareDataType();

            return DataTypeComparer;
        }

        public class ComparerClasses
        {
            public class CompareName : System.Collections.Generic.IComparer<SqlColumn>
            {
                public int Compare(SqlColumn a, SqlColumn b)
                {
                    // string.Compare uses the current culture and places a null name before any
                    // non-null one; both columns themselves must be non-null.
                    return string.Compare(a.name, b.name);
                }
            }

            public class CompareTableAndName : System.Collections.Generic.IComparer<SqlColumn>
            {
                public int Compare(SqlColumn a, SqlColumn b)
                {
                    // The name decides only when namespaceStr ties, so ("a", "z") sorts before
                    // ("b", "a").
                    int c = string.Compare(a.namespaceStr, b.namespaceStr);
                    return c != 0 ? c : string.Compare(a.name, b.name);
                }
            }

            public class CompareDataType : System.Collections.Generic.IComparer<SqlColumn>
            {
                public int Compare(SqlColumn a, SqlColumn b)
                {
                    // Columns without a DataType sort first; two set values are compared by their
                    // numeric enum values through NORMETOInt.CompareNormal.
                    if (!a.dataType.HasValue)
                    {
                        if (!b.dataType.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!b.dataType.HasValue)
                            return 1;
                        else
                            return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.dataType.Value, (int)b.dataType.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Numeric values follow declaration order from Placeholder = 0 to LongBlob = 10.
        /// CompareDataType compares these numbers, so reordering members changes that sort.
        /// </summary>
        public enum DataType
        {
            Placeholder,
            Column,
            Int32,
            Int64,
            Bool,
            Char,
            DateTime,
            Date,
            Time,
            String,
            LongBlob
        }
    }
}
