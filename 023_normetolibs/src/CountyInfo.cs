/*
 * Describes a county by state, state and county FIPS codes, a combined code and a name, with
 * equality tests and sort helpers. The four-argument constructor builds completeCode by joining
 * the two FIPS strings, while the three-argument one stores completeCode as given and leaves both
 * separate codes null. The typed and static Equals treat two counties as equal when county name
 * and county FIPS code match exactly, but the object overload and GetHashCode fall back to
 * reference identity. The comparers order by name or by completeCode, placing null fields first
 * and comparing case-insensitively with invariant culture.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using normeto.libs;
using System.Collections.Generic;

namespace normeto.libs
{
    public class CountyInfo
    {
        public string state;

        /// <summary>
        /// Two-part state code; the county code in countyFipsCode is appended to it to form
        /// completeCode.
        /// </summary>
        public string stateFipsCode;        // formerly `fipsCode`
        public string countyFipsCode;       // formerly `fips`
        public string completeCode;         // zipCode.stateFipsCode + zipCode.countyFipsCode
        public string countyName;

        #region Static Members

        [NonSerialized]
        private static IComparer<CountyInfo> NameComparer;
        [NonSerialized]
        private static IComparer<CountyInfo> CodeComparer;

        #endregion Static Members


        public CountyInfo() { }

        /// <summary>
        /// Only completeCode is set here, so stateFipsCode and countyFipsCode stay null, and the
        /// static Equals then compares null county codes.
        /// </summary>
        public CountyInfo(string state, string completeCode, string countyName)
        {
            this.state = state;
            this.completeCode = completeCode;
            this.countyName = countyName;
        }

        /// <summary>
        /// Example: stateFipsCode "06" and countyFipsCode "037" give completeCode "06037". If
        /// either code is null, string concatenation treats it as empty.
        /// </summary>
        public CountyInfo(string state, string stateFipsCode, string countyFipsCode, string countyName) : this()
        {
            this.state = state;
            this.stateFipsCode = stateFipsCode;
            this.countyFipsCode = countyFipsCode;
            this.completeCode = stateFipsCode + countyFipsCode;
            this.countyName = countyName;
        }




        #region Standard
        /// <summary>
        /// Returns the object's reference-based hash, not one built from name or code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Rejects any object that is not a CountyInfo before the base check runs.
            if (!(obj is CountyInfo))
                return false;

            // Object.Equals here is reference equality, so this returns true only when obj is this
            // same instance.
            return base.Equals(obj);
        }

        public bool Equals(CountyInfo other)
        {
            if (other == null) return false;
            // Overload resolution picks the static Equals(CountyInfo, CountyInfo) below, so this
            // typed form compares name and county code rather than references.
            return Equals(this, other);
        }

        // returns true if the County Name and the County Fips Code are the same - the only two fields we need
        public static bool Equals(CountyInfo a, CountyInfo b)
        {
            if (a == null && b == null) return true;
            // Exactly one null argument makes the pair unequal; two nulls count as equal above.
            if (a == null && b != null || a != null && b == null)
                return false;
            // String.Equals is ordinal and case-sensitive, so "Orange" and "orange" differ here
            // even though CompareName treats them as equal.
            if (!String.Equals(a.countyName, b.countyName)) return false;
            // The state code is not compared, so counties with the same name and county code in
            // different states count as equal.
            if (!String.Equals(a.countyFipsCode, b.countyFipsCode)) return false;
            return true;
        }
        #endregion

        #region Static Members

        /// <summary>
        /// Lazily creates one shared name comparer and returns it on later calls.
        /// </summary>
        public static IComparer<CountyInfo> CompareName()
        {
            if (NameComparer == null)
                NameComparer = new ComparerClasses.CompareName();

            return NameComparer;
        }


        public static IComparer<CountyInfo> CompareCode()
        {
            if (CodeComparer == null)
                CodeComparer = new ComparerClasses.CompareCode();

            return CodeComparer;
        }

        #endregion Static Members


        #region ComparerClasses

        public class ComparerClasses
        {
            public class CompareName : IComparer<CountyInfo>
            {
                public int Compare(CountyInfo a, CountyInfo b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CountyInfo a, CountyInfo b)
                {
                    // Both arguments must be non-null objects. A null countyName sorts before any
                    // named county.
                    if (a.countyName == null)
                    {
                        if (b.countyName == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (b.countyName == null)
                            return 1;
                        return String.Compare(a.countyName, b.countyName, StringComparison.InvariantCultureIgnoreCase);
                    }
                }
            }



            public class CompareCode : IComparer<CountyInfo>
            {
                public int Compare(CountyInfo a, CountyInfo b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Orders by completeCode as text, so "06037" sorts before "6037" because '0'
                /// precedes '6'.
                /// </summary>
                public static int CompareStatic(CountyInfo a, CountyInfo b)
                {
                    // A null completeCode, for example from the parameterless constructor, sorts
                    // before every coded county.
                    if (a.completeCode == null)
                    {
                        if (b.completeCode == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (b.completeCode == null)
                            return 1;
                        return String.Compare(a.completeCode, b.completeCode, StringComparison.InvariantCultureIgnoreCase);
                    }
                }
            }
        }

        #endregion ComparerClasses
    }
}
