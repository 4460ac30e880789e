/*
 * Provides integer helpers: a readiness check for nullable ints and three shared IComparer
 * instances for sorting, one ascending, one descending and one for nullable ints. Each comparer
 * class forwards its instance Compare to a static CompareStatic, so callers can pass either the
 * object or the method group. The outer class hands out one instance per comparer through static
 * getters that create it on the first call and keep it in a private static field.
 */
using System;
using System.Collections.Generic;

namespace VelteRix
{
    public class NORMETOInt
    {
        public class ComparerClasses
        {
            public class CompareNormal : IComparer<int>
            {
                public int Compare(int a, int b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(int a, int b)
                {
                    return a.CompareTo(b);
                }
            }

            public class CompareNormalDesc : IComparer<int>
            {
                public int Compare(int a, int b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(int a, int b)
                {
                    // The arguments are swapped so larger values sort first: Compare(1, 5) returns
                    // a positive number.
                    return b.CompareTo(a);
                }
            }

            public class CompareNullable : IComparer<int?>
            {
                public int Compare(int? a, int? b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(int? a, int? b)
                {
                    // Nulls sort before every value and two nulls compare equal, so ordering {3,
                    // null, 1} gives null, 1, 3.
                    if (!a.HasValue)
                    {
                        if (!b.HasValue) return 0;
                        return -1;
                    }
                    else
                    {
                        if (!b.HasValue) return 1;
                        return a.Value.CompareTo(b.Value);
                    }
                }
            }
        }

        #region private vars
        private static IComparer<int> ComparerNormal;
        private static IComparer<int> ComparerNormalDesc;
        private static IComparer<int?> ComparerNullable;
        #endregion private vars

        public static bool isReady(int? value, bool mustBeGreaterThan0)
        {
            // A null value is never ready. With mustBeGreaterThan0 set, 0 and negatives are
            // rejected too, so isReady(0, true) is false while isReady(0, false) is true.
            if (!value.HasValue) return false;
            if (mustBeGreaterThan0 && value.Value < 1) return false;
            return true;
        }

        public static IComparer<int> CompareNormal()
        {
            // Created on the first request and reused afterwards, so every caller gets the same
            // instance.
            if (ComparerNormal == null) ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }

        public static IComparer<int> CompareNormalDesc()
        {
            if (ComparerNormalDesc == null) ComparerNormalDesc = new ComparerClasses.CompareNormalDesc();
            return ComparerNormalDesc;
        }

        public static IComparer<int?> CompareNullable()
        {
            if (ComparerNullable == null) ComparerNullable = new ComparerClasses.CompareNullable();
            return ComparerNullable;
        }
    }
}
