/*
 * Holds one row as SqlColumnValue entries, kept sorted by column name as they are inserted;
 * ready() reports whether any column value exists. SqlColumn.CompareName can be used here because
 * IComparer is contravariant.
 */
namespace normeto.libs
{
    public class RowValue
    {
        public System.Nullable<long> tableNumber;
        public System.Collections.Generic.List<SqlColumnValue> colValueList;

        public RowValue()
        {
        }

        public bool ready()
        {
            return normeto.opti.utilities.ValneVo.NotNullOrEmpty<SqlColumnValue>(colValueList);
        }

        public void addColumnValue(SqlColumnValue colValue)
        {
            normeto.opti.utilities.ValneVo.InsertIntoSortedList<SqlColumnValue>(ref colValueList, colValue, SqlColumn.CompareName());
        }
    }
}
