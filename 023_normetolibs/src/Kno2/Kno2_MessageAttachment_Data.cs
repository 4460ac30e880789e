/*
 * Kno2_MessageAttachment_Data is the Kno2 variant of the direct-mail attachment data record and
 * adds no fields of its own. It binds the base type to the "kno2_message_attachment_data" table
 * and supplies typed Copy and Equals methods that check the runtime type before deferring to the
 * base. The nested ListContainer and ObjSqlHandler close the base generic helpers over this type,
 * so list loading and SQL handling are inherited unchanged.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs.Kno2
{
    [Serializable]
    public class Kno2_MessageAttachment_Data : DirectMail_Base.DirectMail_Base_MessageAttachment_Data
    {
        // CONSTRUCTORS
        public Kno2_MessageAttachment_Data()
            : base()
        {
        }


        // EQUALITY / COPY
        public sealed override void Copy(NORMETOObject source)
        {
            // A null source or one of another type is ignored and this object is left as it was.
            // The one-argument form copies the id and asks for a full copy.
            if (source == null || !(source is Kno2_MessageAttachment_Data)) return;
            Copy((Kno2_MessageAttachment_Data)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Kno2_MessageAttachment_Data)) return;
            Copy((Kno2_MessageAttachment_Data)source, copyId, partialClone);
        }
        public virtual void Copy(Kno2_MessageAttachment_Data source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;
            // All state lives in the base, so copying is entirely the base's job.
            base.Copy((DirectMail_Base.DirectMail_Base_MessageAttachment_Data)source, copyId, partialClone);
        }

        /// <summary>
        /// The hash comes from the base because this class has no members of its own to include.
        /// </summary>
        public override Int32 GetHashCode() { return base.GetHashCode(); }
        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is Kno2_MessageAttachment_Data)) return false;
            else return Equals((Kno2_MessageAttachment_Data)obj);
        }
        public bool Equals(Kno2_MessageAttachment_Data other)
        {
            if (other == null) return false;
            else return Equals(this, other);
        }
        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise equality is exactly the base
        /// comparison.
        /// </summary>
        public static bool Equals(Kno2_MessageAttachment_Data a, Kno2_MessageAttachment_Data b)
        {
            if (a == null && b == null) return true;
            else if ((a == null && b != null) || (a != null && b == null)) return false;
            else return DirectMail_Base.DirectMail_Base_MessageAttachment_Data.Equals(a, b);
        }



        //  I/O - SQL //

        // "tableName" member -- connects this object to a specific SQL table.
        [XmlIgnore]
        public override string TableName
        {
            get { return "kno2_message_attachment_data"; }
        }


        // "ListContainer" and "ObjSqlHandler" child classes -- enables/outlines how a "group" of this object may be requested from the SQL database.
        public class ListContainer : DirectMail_Base.DirectMail_Base_MessageAttachment_Data.ListContainer<Kno2_MessageAttachment_Data>
        {
            // CONSTRUCTORS
            public ListContainer()
                : base()
            {
            }
        }
        /// <summary>
        /// Adds nothing to the base handler apart from fixing the element type.
        /// </summary>
        public class ObjSqlHandler : DirectMail_Base.DirectMail_Base_MessageAttachment_Data.ObjSqlHandler<Kno2_MessageAttachment_Data>
        {
        }
    }
}
