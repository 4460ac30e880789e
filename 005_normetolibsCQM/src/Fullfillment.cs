/*
 * Holds a string identifier and hands out one shared comparer that orders instances by that
 * identifier with String.Compare. The comparer is created the first time CompareGuid is called and
 * reused after that, and Clone returns a shallow copy of the object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    [Serializable]
    public class Fullfillment : ICloneable
    {
        private String guid;


        //////Comparers//////////////////
        [NonSerialized, XmlIgnore]
        private static IComparer<Fullfillment> GuidComparer;      //CompareGuid

        public class ComparerClasses
        {
            public class CompareGuid : IComparer<Fullfillment>
            {
                public int Compare(Fullfillment a, Fullfillment b) { return CompareStatic(a, b); }

                public static int CompareStatic(Fullfillment a, Fullfillment b)
                {
                    // Both arguments must be non-null objects. A null guid sorts before any
                    // non-null guid, because String.Compare puts null first.
                    return String.Compare(a.guid, b.guid);
                }
            }
        }

        public Fullfillment()
        {

        }

        public Fullfillment(String guid)
            : this()
        {
            this.guid = guid;
        }

        public object Clone() { return this.MemberwiseClone(); }

        //////Comparer Startup//////////////

        public static IComparer<Fullfillment> CompareGuid()
        {
            if (GuidComparer == null) GuidComparer = new ComparerClasses.CompareGuid();
            return GuidComparer;
        }
    }
}
