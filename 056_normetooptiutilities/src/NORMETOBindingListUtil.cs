/*
 * Copies a BindingList into a new List, returning null rather than an empty list when the input is
 * null or has no items.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Summary description for NORMETOBindingListUtil.
    /// </summary>
    public static class NORMETOBindingListUtil
    {
        public static List<T> ToList<T>(this BindingList<T> bindingList)
        {
            if (bindingList == null || bindingList.Count < 1) return null;
            List<T> q = null;
            // Items go in order to ValneVo.Add, which gets q by reference, starting from null.
            foreach (T t in bindingList) ValneVo.Add<T>(ref q, t);
            return q;
        }
    }

    // END CLASS DEFINITION NORMETOBindingListUtil
}
