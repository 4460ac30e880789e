/*
 * Holds a city, its state and a list of ZIP codes, and supplies ordering rules for sorting such
 * records. Callers get shared comparer instances from CompareCityState or CompareCity, and each
 * comparer's Compare passes straight to its static CompareStatic. The city-plus-state comparer
 * runs the city comparison first and uses the state comparison only to break ties. A null field
 * sorts before any non-null value, and two non-null strings are compared with invariant culture,
 * ignoring case.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using normeto.libs;
using System.Collections.Generic;

namespace normeto.libs
{
    public class CityInfo
    {
        public string city;
        public string state;
        public List<string> zipList;

        #region Static Members

        /// <summary>
        /// Filled on the first call to CompareCityState() and handed back on every later call.
        /// </summary>
        [NonSerialized]
        private static IComparer<CityInfo> CityStateComparer;
        [NonSerialized]
        private static IComparer<CityInfo> CityComparer;

        #endregion Static Members


        public CityInfo() { }

        #region Static Members

        public static IComparer<CityInfo> CompareCityState()
        {
            // Created only on first request, so repeated sorts reuse one comparer object.
            if (CityStateComparer == null)
                CityStateComparer = new ComparerClasses.CompareCityState();

            return CityStateComparer;
        }


        public static IComparer<CityInfo> CompareCity()
        {
            if (CityComparer == null)
                CityComparer = new ComparerClasses.CompareCity();

            return CityComparer;
        }

        #endregion Static Members


        #region ComparerClasses

        public class ComparerClasses
        {
            public class CompareCityState : IComparer<CityInfo>
            {
                public int Compare(CityInfo a, CityInfo b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CityInfo a, CityInfo b)
                {
                    // Example: ("Austin", "TX") against ("austin", "MN") gives a city result of 0
                    // because case is ignored, so the state decides: "TX" sorts after "MN" and the
                    // result is positive.
                    var cityCompare = CityInfo.ComparerClasses.CompareCity.CompareStatic(a, b);
                    if (cityCompare != 0)
                        return cityCompare;
                    return CityInfo.ComparerClasses.CompareState.CompareStatic(a, b);
                }
            }



            public class CompareCity : IComparer<CityInfo>
            {
                public int Compare(CityInfo a, CityInfo b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(CityInfo a, CityInfo b)
                {
                    // The two CityInfo arguments themselves must not be null, because a.city and
                    // b.city are read directly; only their city fields may be null. Two null
                    // cities are equal, and a null city sorts first.
                    if (a.city == null)
                    {
                        if (b.city == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (b.city == null)
                            return 1;
                        // Both cities are non-null here, so "boston" and "Boston" compare as 0.
                        return String.Compare(a.city, b.city, StringComparison.InvariantCultureIgnoreCase);
                    }
                }
            }



            public class CompareState : IComparer<CityInfo>
            {
                public int Compare(CityInfo a, CityInfo b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// Same null-first, case-insensitive rule as the city comparison, applied to the
                /// state field.
                /// </summary>
                public static int CompareStatic(CityInfo a, CityInfo b)
                {
                    if (a.state == null)
                    {
                        if (b.state == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (b.state == null)
                            return 1;
                        return String.Compare(a.state, b.state, StringComparison.InvariantCultureIgnoreCase);
                    }
                }
            }
        }

        #endregion ComparerClasses
    }
}
