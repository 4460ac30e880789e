/*
 * Supplies a shared ascending comparer for 64-bit integers. The getter creates
 * ComparerClasses.CompareNormal once, keeps it in a private static field and returns that same
 * instance on later calls. CompareStatic can also be used directly as a comparison method.
 */
using System;
using System.Collections.Generic;

namespace VelteRix
{
    public class NORMETOInt64
    {
        public class ComparerClasses
        {
            public class CompareNormal : IComparer<Int64>
            {
                public int Compare(Int64 a, Int64 b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(Int64 a, Int64 b)
                {
                    return a.CompareTo(b);
                }
            }
        }

        #region private vars
        private static IComparer<Int64> ComparerNormal;
        #endregion private vars

        public static IComparer<Int64> CompareNormal()
        {
            if (ComparerNormal == null) ComparerNormal = new ComparerClasses.CompareNormal();
            return ComparerNormal;
        }
    }
}
