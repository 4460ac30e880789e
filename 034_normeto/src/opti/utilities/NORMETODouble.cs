/*
 * Supplies a shared comparer, built on first request, that orders doubles ascending with
 * double.CompareTo. Under that method NaN sorts before every number and equals another NaN.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities {
    public class NORMETODouble {
        private static IComparer<double> ComparerNormal = null;
        public static IComparer<double> CompareNormal() {
            if (ComparerNormal == null)
                ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }

        public class ComparerClasses {
            public class CompareNormal : IComparer<double> {
                public int Compare(double a, double b) {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(double a, double b) {
                    return a.CompareTo(b);
                }
            }
        }
    }
}
