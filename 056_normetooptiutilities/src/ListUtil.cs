using System.Collections;
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Summary description for ListUtil.
    /// </summary>
    public static class ListUtil
    {
        public static List<object> convertListToListOfObject<T>(this IEnumerable items)
        {
            if (items == null) return null;
            // An empty sequence leaves q null, so it returns null just as a null input does.
            List<object> q = null;
            foreach (object u in items) ValneVo.Add<object>(ref q, u);
            return q;
        }
    }

    // END CLASS DEFINITION ListUtil
}
