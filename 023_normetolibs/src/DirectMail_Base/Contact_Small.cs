/*
 * Holds a lightweight address-and-description pair that serializes to XML as a Contact_Small
 * element with addr and desc children. Equality compares both strings exactly and treats two nulls
 * as equal. A lazily created shared comparer orders instances by address alone, which is how lists
 * of these entries are searched by address.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using normeto.opti.utilities;


namespace normeto.libs.DirectMail_Base
{
    [Serializable]
    [XmlType(TypeName = "Contact_Small")]
    [XmlRoot("Contact_Small")]
    public class Contact_Small : IEquatable<Contact_Small>
    {
        [XmlElement("addr")]
        public string address = null;
        [XmlElement("desc")]
        public string description = null;


        public Contact_Small() { }

        public Contact_Small(string address, string description)
        {
            this.address = address;
            this.description = description;
        }


        #region IEquatable Members
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool Equals(Contact_Small other)
        {
            return Contact_Small.Equals(this, other);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is Contact_Small)) return false;

            return Contact_Small.Equals(this, (Contact_Small)obj);
        }

        /// <summary>
        /// Two null references are equal and exactly one null is unequal; otherwise both address
        /// and description must match exactly, case included, since String.Equals is ordinal, and a
        /// null field only matches another null.
        /// </summary>
        public static bool Equals(Contact_Small a, Contact_Small b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;

            if (!String.Equals(a.address, b.address)) return false;
            if (!String.Equals(a.description, b.description)) return false;

            return true;
        }
        #endregion


        #region Comparer Functions - CompareAddress
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Contact_Small> AddressComparer = null;

        /// <summary>
        /// The comparer is created on the first call and the same instance is returned afterwards.
        /// It ignores description, so two entries with the same address compare as 0 even when
        /// their descriptions differ.
        /// </summary>
        public static IComparer<Contact_Small> CompareAddress()
        {
            if (AddressComparer == null)
                AddressComparer = new ComparerClasses.CompareEmailAddress();

            return AddressComparer;
        }

        public class ComparerClasses
        {
            public class CompareEmailAddress : IComparer<Contact_Small>
            {
                public int Compare(Contact_Small a, Contact_Small b)
                {
                    return CompareStatic(a, b);
                }

                /// <summary>
                /// The ordering of the two address strings is left entirely to
                /// NORMETOString.CompareNormal, so sort order and what counts as a match follow
                /// that comparer.
                /// </summary>
                public static int CompareStatic(Contact_Small a, Contact_Small b)
                {
                    //use Normal string comparison on email so email addresses are always sorted alphabetically
                    return NORMETOString.CompareNormal().Compare(a.address, b.address);
                }
            }
        }
        #endregion
    }


}
