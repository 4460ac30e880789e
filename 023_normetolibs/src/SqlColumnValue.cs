/*
 * Extends SqlColumn with a value object so that a column description and its data travel together,
 * as in RowValue lists. The copying constructors take name, enumInt, dataType, dontTrimStrValue
 * and namespaceStr from the source; the fields set by SqlColumn's ten-argument constructor, such
 * as sqlDataType and size, are not copied. The inherited Clone shares the same value object with
 * the copy.
 */
namespace normeto.libs
{
    [System.Serializable]
    public class SqlColumnValue
        : SqlColumn
    {
        public object value;

        public SqlColumnValue()
        {
        }

        public SqlColumnValue(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Same as SqlColumnValue(col, null); the value is set afterwards.
        /// </summary>
        public SqlColumnValue(SqlColumn col) : this(col, null)
        {
        }

        /// <summary>
        /// Throws on a null column; value is stored as given, so it is the same object the caller
        /// passed.
        /// </summary>
        public SqlColumnValue(SqlColumn col, object value)
        {
            if (col == null)
                throw new System.Exception();

            this.name = col.name;
            this.enumInt = col.enumInt;
            this.dataType = col.dataType;
            this.value = value;
            this.dontTrimStrValue = col.dontTrimStrValue;
            this.namespaceStr = col.namespaceStr;
        }

        public SqlColumnValue(string name, System.Nullable<int> enumInt, System.Nullable<SqlColumn.DataType> dataType, object value)
            : base(name, enumInt, dataType)
        {
            this.value = value;
        }

        /// <summary>
        /// A null source yields an instance with every field at its default instead of throwing.
        /// value is copied as a reference, so both instances point at the same object.
        /// </summary>
        public SqlColumnValue(SqlColumnValue source)
        {
            if (source == null)
                return;

            this.name = source.name;
            this.enumInt = source.enumInt;
            this.dataType = source.dataType;
            this.value = source.value;
            this.dontTrimStrValue = source.dontTrimStrValue;
            this.namespaceStr = source.namespaceStr;
        }
    }
}
