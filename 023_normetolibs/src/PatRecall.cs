/*
 * Holds one recall entry for a patient account: account id, an optional date, ids recid, rtid and
 * tempid, and linked Schedule and Patient objects that are excluded from binary serialization.
 * Clone makes a shallow copy, so the copy shares ne and p with the original. A lazily created
 * comparer orders entries by account id.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace normeto.libs
{
    [Serializable]
    public class PatRecall : ICloneable
    {
        public int acctid;
        /// <summary>
        /// Nullable, so a recall can exist without a date.
        /// </summary>
        public DateTime? date;

        // Extended properties (not serialized).
        [NonSerialized]
        public Schedule ne;
        [NonSerialized]
        public Patient p;
        public int recid;
        public int rtid;
        public int tempid;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<PatRecall> AcctidComparer;

        public PatRecall() { }

        /// <summary>
        /// Delegates with tempid 0 and no Patient attached.
        /// </summary>
        public PatRecall(int _acctid, int _recid, DateTime? _date, int _rtid)
            : this(_acctid, _recid, _date, _rtid, 0, null) { }

        public PatRecall(int _acctid, int _recid, DateTime? _date, int _rtid, int _tempid, Patient _p)
        {
            rtid = _rtid;
            date = _date;
            acctid = _acctid;
            recid = _recid;
            tempid = _tempid;
            p = _p;
        }

        public object Clone()
        {
            // MemberwiseClone copies the value fields and the references, not the Schedule or
            // Patient objects themselves.
            return MemberwiseClone();
        }

        #region Static Members

        public static IComparer<PatRecall> CompareAcctid()
        {
            if (AcctidComparer == null)
                AcctidComparer = new ComparerClasses.CompareAcctid();

            return AcctidComparer;
        }

        #endregion Static Members


        #region ComparerClasses

        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<PatRecall>
            {
                public int Compare(PatRecall a, PatRecall b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(PatRecall a, PatRecall b)
                {
                    // Uses int.CompareTo rather than subtraction, so extreme ids cannot overflow.
                    // Example: acctid 5 against 12 gives a negative result. Both arguments must be
                    // non-null.
                    return a.acctid.CompareTo(b.acctid);
                }
            }
        }

        #endregion ComparerClasses
    }
}
