/*
 * Wraps one location for entity-level data and offers a cached comparer that orders wrappers by
 * locid.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace ZendeNo
{
    public class LocationDataWrapper : EntityDataWrapper
    {
        /// <summary>
        /// Adds only the location to the date-range list inherited from EntityDataWrapper.
        /// </summary>
        public NORMETOLocation loc;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<LocationDataWrapper> LocidComparer;

        public LocationDataWrapper()
        {
        }

        /// <summary>
        /// Stores the location as given. CompareLocid later reads loc.locid, so any wrapper that
        /// will be sorted needs a non-null loc.
        /// </summary>
        public LocationDataWrapper(NORMETOLocation loc)
        {
            this.loc = loc;
        }

#region Comparer Class Methods

        /// <summary>
        /// Compare models.
        /// </summary>
        public static IComparer<LocationDataWrapper> CompareLocid()
        {
            // Created on first request and reused by later calls.
            if (LocationDataWrapper.LocidComparer == null)
            {
                LocationDataWrapper.LocidComparer = new LocationDataWrapper.ComparerClasses.CompareLocid();
            }
            return LocationDataWrapper.LocidComparer;
        }

        /// <summary>
        /// Comparer classes
        /// </summary>
        public class ComparerClasses
        {
            public class CompareLocid : IComparer<LocationDataWrapper>
            {
                public int Compare(LocationDataWrapper a, LocationDataWrapper b)
                {
                    return LocationDataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                }
                public static int CompareStatic(LocationDataWrapper a, LocationDataWrapper b)
                {
                    // Plain locid comparison: locid 4 sorts before locid 12. Both loc fields must
                    // be non-null.
                    return a.loc.locid.CompareTo(b.loc.locid);
                }
            }
        }
#endregion
    }
}
