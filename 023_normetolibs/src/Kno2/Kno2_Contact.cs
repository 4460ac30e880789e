/*
 * Defines a Kno2 contact as a subclass of DirectMail_Base_Contact that adds no fields of its own.
 * Copying and equality check the type and nulls, then defer to the base class, and the only
 * Kno2-specific detail is the kno2_contact table name.
 */
using System;
using normeto.libs.DirectMail_Base;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_Contact : normeto.libs.DirectMail_Base.DirectMail_Base_Contact
    {
        public Kno2_Contact() : base() { }

        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public sealed override void Copy(NORMETOObject source)
        {
            // A source that is null or not a Kno2_Contact is ignored without error. A matching
            // source is copied with its id included and as a full rather than partial clone.
            if (source == null || !(source is Kno2_Contact))
                return;

            Copy((Kno2_Contact)source, true, false);
        }
        /// <summary>
        /// Implements the method from the abstract.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_Contact))
                return;

            Copy((Kno2_Contact)source, copyId, partialClone);
        }
        /// <summary>
        /// The class declares no fields, so this adds nothing beyond the base copy and passes
        /// copyId and partialClone through unchanged.
        /// </summary>
        public virtual void Copy(Kno2_Contact source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            //  busiobj information
            base.Copy(source, copyId, partialClone);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is Kno2_Contact)))
                return false;
            else
                return Equals((Kno2_Contact)obj);
        }

        /// <summary>
        /// Avoids boxing/unboxing in comparision.
        /// </summary>
        public bool Equals(Kno2_Contact other)
        {
            if (other == null)
                return false;
            else
                return Equals(this, other);
        }

        /// <summary>
        /// Two objects are equal if they are the same type and their primary table properties are equal.
        /// </summary>
        public static bool Equals(Kno2_Contact a, Kno2_Contact b)
        {
            // Two nulls count as equal and one null as unequal. The base comparison is therefore
            // only reached with two instances.
            if (a == null && b == null)
                return true;
            else if ((a == null && b != null) || (a != null && b == null))
                return false;
            else
                return DirectMail_Base_Contact.Equals(a, b);
        }


        [System.Xml.Serialization.XmlIgnore]
        public override string TableName
        {
            get
            {
                return "kno2_contact";
            }
        }

        /// <summary>
        /// Binds the generic base contact container to this type. It adds no members of its own.
        /// </summary>
        public class ListContainer : DirectMail_Base_Contact.ListContainer<Kno2_Contact>
        {
            public ListContainer() : base() { }
        }
    }
}
