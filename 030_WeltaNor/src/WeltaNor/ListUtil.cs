/*
 * Copies any non-generic sequence into a List<object> through ValneVo.Add; a null or empty
 * sequence yields null.
 */
using System.Collections.Generic;

namespace VelteRix
{
    public static class ListUtil
    {
        public static List<object> convertListToListOfObject<T>(this System.Collections.IEnumerable items)
        {
            if (items == null) return null;
            List<object> list = null;
            foreach (object item in items) ValneVo.Add<object>(ref list, item);
            return list;
        }
    }
}
