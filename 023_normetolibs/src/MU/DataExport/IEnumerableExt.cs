/*
 * Converts a sequence to an array, returning an empty array instead of throwing, so a null list
 * becomes a zero-length array.
 */
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs.MU.DataExport
{
    public static class IEnumerableExt
    {
        public static T[] ToArrayOrNull<T>(this IEnumerable<T> seq)
        {
            try
            {
                return seq.ToArray();
            }
            catch
            {
                return new T[0];
            }
        }
    }
}
