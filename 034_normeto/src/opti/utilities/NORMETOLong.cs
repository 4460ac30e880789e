/*
 * Provides shared comparers, built on first request, that order long and long? ascending, and a
 * check that a nullable long is present and, if required, at least 1.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
    public class NORMETOLong {
        private static IComparer<long> ComparerNormal = null;
        public static IComparer<long> CompareNormal() {
            if (ComparerNormal == null)
                ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }
        private static IComparer<long?> ComparerNullable = null;
        public static IComparer<long?> CompareNullable() {
            if (ComparerNullable == null)
                ComparerNullable = new ComparerClasses.CompareNullable();
            return ComparerNullable;
        }

        /// <summary>
        /// With mustBeGreaterThan0, 0 and negative values return false; without it, only null does.
        /// </summary>
        public static bool isReady(long? value, bool mustBeGreaterThan0) {
            if (!value.HasValue)
                return false;
            if (mustBeGreaterThan0 && value.Value < 1)
                return false;
            return true;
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
            public class CompareNullable : IComparer<long?> {
                public int Compare(long? a, long? b) {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Empty values sort first and equal each other; otherwise long.CompareTo decides
                /// the order.
                /// </summary>
                public static int CompareStatic(long? a, long? b) {
                    if (!a.HasValue) {
                        if (!b.HasValue)
                            return 0;
                        return -1;
                    }
                    if (!b.HasValue)
                        return 1;
                    return a.Value.CompareTo(b.Value);
                }
            }
        }
    }
}
