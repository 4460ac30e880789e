/*
 * Supplies one shared comparer, built on first request, that orders long values ascending with
 * long.CompareTo, which cannot overflow the way subtracting the two values could.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
    public class NORMETOInt64 {
        private static IComparer<long> ComparerNormal = null;
        public static IComparer<long> CompareNormal() {
            if (ComparerNormal == null)
                ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }

        public class ComparerClasses {
            public class CompareNormal : IComparer<long> {
                public int Compare(long a, long b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(long a, long b) {
                    return a.CompareTo(b);
                }
            }
        }
    }
}
