/*
 * Holds a list of RowValue rows; ready() is true only when that list has entries.
 */
namespace normeto.libs
{
    public class RowValueCollection
    {
        public System.Collections.Generic.List<RowValue> rowValueList;

        public RowValueCollection()
        {
        }

        public bool ready()
        {
            return normeto.opti.utilities.ValneVo.NotNullOrEmpty<RowValue>(rowValueList);
        }
    }
}
