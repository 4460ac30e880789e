/*
 * Holds a contact-lens inventory record: seven extra fields on top of the shared InventoryItem
 * data. CopyFrom fills the base part through InventoryItem.CopyFrom and then the local fields.
 * Clone builds a new Contact and runs CopyFrom on it. Equals and GetHashCode combine the base
 * comparison or hash with the same seven fields, so a clone compares equal to its source, and a
 * field added here must be added to all three methods.
 */
using System;

namespace normeto.libs.Inventory
{
    public class Contact : InventoryItem, ICloneable, ICopyFrom<Contact>, IEquatable<Contact>
    {
        private string _axis;
        private string _baseCurve;
        private string _cylinder;
        private string _diameter;
        private bool _isConsignment;
        private string _series;
        private string _sphere;


        public Contact()
            : base()
        {
        }


        public string Axis
        {
            get
            {
                return _axis;
            }
            set
            {
                _axis = value;
            }
        }

        public string BaseCurve
        {
            get
            {
                return _baseCurve;
            }
            set
            {
                _baseCurve = value;
            }
        }

        public string Cylinder
        {
            get
            {
                return _cylinder;
            }
            set
            {
                _cylinder = value;
            }
        }

        public string Diameter
        {
            get
            {
                return _diameter;
            }
            set
            {
                _diameter = value;
            }
        }

        /// <summary>
        /// This property hides InventoryItem.IsConsignment and keeps a separate value. Code holding
        /// a Contact as an InventoryItem reads and writes the base flag, code holding it as a
        /// Contact uses this one, and the two can differ. CopyFrom, Equals and GetHashCode cover
        /// both.
        /// </summary>
        public bool IsConsignment
        {
            get
            {
                return _isConsignment;
            }
            set
            {
                _isConsignment = value;
            }
        }

        public string Series
        {
            get
            {
                return _series;
            }
            set
            {
                _series = value;
            }
        }

        public string Sphere
        {
            get
            {
                return _sphere;
            }
            set
            {
                _sphere = value;
            }
        }





        /// <summary>
        /// A null source is ignored and leaves this object unchanged; all copied values are strings
        /// or a bool, so nothing mutable is shared afterwards.
        /// </summary>
        public void CopyFrom(Contact obj)
        {
            if (obj == null) return;
            base.CopyFrom(obj);

            this.Axis = obj.Axis;
            this.BaseCurve = obj.BaseCurve;
            this.Cylinder = obj.Cylinder;
            this.Diameter = obj.Diameter;
            this.IsConsignment = obj.IsConsignment;
            this.Series = obj.Series;
            this.Sphere = obj.Sphere;
        }

        public Contact Clone()
        {
            var copy = new Contact();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>
        /// Because Contact lists ICloneable itself, this implementation replaces the base one, so
        /// ICloneable.Clone on a Contact returns a Contact rather than a plain InventoryItem.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Contact);
        }

        /// <summary>
        /// base.Equals binds to InventoryItem.Equals(InventoryItem), so the shared fields are
        /// compared before the local ones; object.Equals counts two null strings as equal.
        /// </summary>
        public bool Equals(Contact other)
        {
            return other != null &&
                   (ReferenceEquals(other, this) ||
                   base.Equals(other) &&
                   object.Equals(other.Axis, Axis) &&
                   object.Equals(other.BaseCurve, BaseCurve) &&
                   object.Equals(other.Cylinder, Cylinder) &&
                   object.Equals(other.Diameter, Diameter) &&
                   object.Equals(other.IsConsignment, IsConsignment) &&
                   object.Equals(other.Series, Series) &&
                   object.Equals(other.Sphere, Sphere));
        }

        /// <summary>
        /// Hashes the fields Equals compares, so equal objects get equal hashes; changing a
        /// property while the object sits in a hash set or dictionary key leaves it under its old
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(Axis);
            hashCode.Add(BaseCurve);
            hashCode.Add(Cylinder);
            hashCode.Add(Diameter);
            hashCode.Add(IsConsignment);
            hashCode.Add(Series);
            hashCode.Add(Sphere);
            return hashCode.ToHashCode();
        }
    }
}
