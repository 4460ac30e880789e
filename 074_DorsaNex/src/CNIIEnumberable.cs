/*
 * Null-tolerant sequence helpers: a null sequence is treated as empty, giving false or zero
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorsaNex
{
    public class CNIIEnumberable
    {
        public static bool NotNullOrEmpty<T>(IEnumerable<T> ienum)
        {
            // Any() reads at most one element.
            if (ienum == null || !ienum.Any()) return false;
            else return true;
        }

        public static int Count<T>(IEnumerable<T> ienum)
        {

            if (ienum == null) return 0;
            else return ienum.Count();
        }
    }    
}
