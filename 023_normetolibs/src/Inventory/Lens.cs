/*
 * Holds a lens inventory record: three text fields added to the shared InventoryItem data.
 * CopyFrom, Clone, Equals and GetHashCode follow the base class pattern, handling the base part
 * first and then the three local fields, so a clone equals its source.
 */
using System;

namespace normeto.libs.Inventory
{
    public class Lens : InventoryItem, ICloneable, ICopyFrom<Lens>, IEquatable<Lens>
    {
        private string _blankSize;
        private string _coating;
        private string _lensType;



        public Lens() : base()
        {
        }


        public string BlankSize
        {
            get
            {
                return _blankSize;
            }
            set
            {
                _blankSize = value;
            }
        }

        public string Coating
        {
            get
            {
                return _coating;
            }
            set
            {
                _coating = value;
            }
        }

        public string LensType
        {
            get
            {
                return _lensType;
            }
            set
            {
                _lensType = value;
            }
        }




        /// <summary>
        /// A null source is ignored. The base call copies the shared fields before the three lens
        /// strings, so the two objects share nothing mutable.
        /// </summary>
        public void CopyFrom(Lens obj)
        {
            if (obj == null) return;
            base.CopyFrom(obj);

            this.BlankSize = obj.BlankSize;
            this.Coating = obj.Coating;
            this.LensType = obj.LensType;
        }

        public Lens Clone()
        {
            var copy = new Lens();
            copy.CopyFrom(this);
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Lens);
        }

        /// <summary>
        /// Equal only to another Lens. Checks reference identity first, then the shared fields
        /// through InventoryItem.Equals(InventoryItem), then the three strings, counting two nulls
        /// as equal.
        /// </summary>
        public bool Equals(Lens other)
        {
            return other != null &&
                   (ReferenceEquals(other, this) ||
                   base.Equals(other) &&
                   object.Equals(other.BlankSize, BlankSize) &&
                   object.Equals(other.Coating, Coating) &&
                   object.Equals(other.LensType, LensType));
        }

        /// <summary>
        /// Combines the base hash with the same three fields Equals checks.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(BlankSize);
            hashCode.Add(Coating);
            hashCode.Add(LensType);
            return hashCode.ToHashCode();
        }
    }
}
