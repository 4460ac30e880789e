/*
 * Pairs a CQM standard with a nullable count. It supplies a cached comparer that orders results by
 * the integer value of the standard alone.
 */
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
using normeto.opti.utilities;
using System.Collections.Generic;
using PrineVex;

namespace normeto.libs.CQM
{
    [System.Serializable]
    public class Result
    {            
        // ... Data ...
        public EnumTypes_CQM.CqmStandard stand;
        /// <summary>
        /// Nullable, so an unset count stays distinct from a count of zero.
        /// </summary>
        public System.Nullable<int> count;

        // ... Constructors ...
        public Result() { }
        public Result(EnumTypes_CQM.CqmStandard stand, System.Nullable<int> count)
        {
            this.stand = stand;
            this.count = count;
        }

        #region - - - - - - Compare Static - - - - - -
        [System.NonSerialized]
        private static System.Collections.Generic.IComparer<Result> StandardComparer;
        /// <summary>
        /// The comparer is built on the first call and reused on every later call.
        /// </summary>
        public static System.Collections.Generic.IComparer<Result> CompareStandard()
        {
            if (StandardComparer == null)
                StandardComparer = new ComparerClasses.CompareStandard();
            return StandardComparer;
        }
        public class ComparerClasses
        {
            public class CompareStandard : System.Collections.Generic.IComparer<Result>
            {
                public int Compare(Result a, Result b) { return Result.ComparerClasses.CompareStandard.CompareStatic(a, b); }
                /// <summary>
                /// Only the standard is compared, so two results with the same standard but
                /// different counts compare as equal.
                /// </summary>
                public static int CompareStatic(Result a, Result b)
                {
                    return NORMETOInt.CompareNormal().Compare((int)a.stand, (int)b.stand);
                }
            }
        }
        #endregion
    }
}
