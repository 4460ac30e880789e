/*
 * Provides comparers for ascending int, descending int and ascending int?, each built on first
 * request and then shared, plus a check that a nullable int is present and, if required, positive.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
    public class NORMETOInt {
        private static IComparer<int> ComparerNormal = null;
        public static IComparer<int> CompareNormal() {
            if (ComparerNormal == null)
                ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }
        private static IComparer<int> ComparerNormalDesc = null;
        public static IComparer<int> CompareNormalDesc() {
            if (ComparerNormalDesc == null)
                ComparerNormalDesc = new ComparerClasses.CompareNormalDesc();
            return ComparerNormalDesc;
        }
        private static IComparer<int?> ComparerNullable = null;
        public static IComparer<int?> CompareNullable() {
            if (ComparerNullable == null)
                ComparerNullable = new ComparerClasses.CompareNullable();
            return ComparerNullable;
        }

        /// <summary>
        /// Returns false for null. With mustBeGreaterThan0, any value below 1 fails, so 0 and
        /// negatives are rejected and 1 passes.
        /// </summary>
        public static bool isReady(int? value, bool mustBeGreaterThan0) {
            if (!value.HasValue)
                return false;
            if (mustBeGreaterThan0 && value.Value < 1)
                return false;
            return true;
        }

        public class ComparerClasses {
            public class CompareNormal : IComparer<int> {
                public int Compare(int a, int b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(int a, int b) {
                    return a.CompareTo(b);
                }
            }
            public class CompareNormalDesc : IComparer<int> {
                public int Compare(int a, int b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(int a, int b) {
                    // Descending order comes from swapping the operands. For 3 and 5,
                    // 5.CompareTo(3) is positive, so 5 sorts before 3.
                    return b.CompareTo(a);
                }
            }
            public class CompareNullable : IComparer<int?> {
                public int Compare(int? a, int? b) {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Null sorts before any value and two nulls are equal. Values that are present
                /// compare ascending.
                /// </summary>
                public static int CompareStatic(int? a, int? b) {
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
