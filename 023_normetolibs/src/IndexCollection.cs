/*
 * Wraps a list of Index records. isReady is false for a null collection or an empty list, and
 * addIndex hands each record to ValneVo.Insert, which receives the list by reference.
 */
namespace normeto.libs
{
    public class IndexCollection
    {
        public System.Collections.Generic.List<Index> indexList;

        public IndexCollection()
        {
        }

        public static bool isReady(IndexCollection indexColl)
        {
            if (indexColl == null)
                return false;

            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty<Index>(indexColl.indexList))
                return false;

            return true;
        }

        public void addIndex(Index index)
        {
            normeto.opti.utilities.ValneVo.Insert<Index>(ref indexList, index);
        }
    }
}
