/*
 * Provides shared comparers, built on first request, that order float and float? ascending, plus a
 * check that a nullable float is present and, if required, at least 1.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
    public class NORMETOFloat {
        private static IComparer<float> ComparerNormal = null;
        public static IComparer<float> CompareNormal() {
            if (ComparerNormal == null)
                ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }
        private static IComparer<float?> ComparerNullable = null;
        public static IComparer<float?> CompareNullable() {
            if (ComparerNullable == null)
                ComparerNullable = new ComparerClasses.CompareNullable();
            return ComparerNullable;
        }

        /// <summary>
        /// Returns false for null. With mustBeGreaterThan0 the test is value &lt; 1, so 0.5 fails
        /// just as 0 does, while 1 passes.
        /// </summary>
        public static bool isReady(float? value, bool mustBeGreaterThan0) {
            if (!value.HasValue)
                return false;
            if (mustBeGreaterThan0 && value.Value < 1)
                return false;
            return true;
        }

        public class ComparerClasses {
            public class CompareNormal : IComparer<float> {
                public int Compare(float a, float b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(float a, float b) {
                    return a.CompareTo(b);
                }
            }
            public class CompareNullable : IComparer<float?> {
                public int Compare(float? a, float? b) {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Null sorts before any value and two nulls are equal, so an ascending sort puts
                /// empty entries first. float.CompareTo places NaN before all numbers.
                /// </summary>
                public static int CompareStatic(float? a, float? b) {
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
