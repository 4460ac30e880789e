/*
 * Holds a frame inventory record: nine text fields added to the shared InventoryItem data.
 * CopyFrom, Equals and GetHashCode each handle the base part first through InventoryItem and then
 * the same nine local fields. Clone creates a new Frame and fills it with CopyFrom, so a clone
 * compares equal to its source. A field added to the class must be added to all three methods.
 */
using System;

namespace normeto.libs.Inventory
{
    public class Frame : InventoryItem, ICloneable, ICopyFrom<Frame>, IEquatable<Frame>
    {
        private string _a;
        private string _b;
        private string _color;
        private string _dbl;
        private string _ed;
        private string _eyeSize;
        private string _gender;
        private string _style;
        private string _templeSize;

        public Frame()
            : base()
        {
        }


        public string A
        {
            get
            {
                return _a;
            }
            set
            {
                _a = value;
            }
        }

        public string B
        {
            get
            {
                return _b;
            }
            set
            {
                _b = value;
            }
        }

        public string Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        public string Dbl
        {
            get
            {
                return _dbl;
            }
            set
            {
                _dbl = value;
            }
        }

        public string Ed
        {
            get
            {
                return _ed;
            }
            set
            {
                _ed = value;
            }
        }

        public string EyeSize
        {
            get
            {
                return _eyeSize;
            }
            set
            {
                _eyeSize = value;
            }
        }

        public string Gender
        {
            get
            {
                return _gender;
            }
            set
            {
                _gender = value;
            }
        }

        public string Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
            }
        }

        public string TempleSize
        {
            get
            {
                return _templeSize;
            }
            set
            {
                _templeSize = value;
            }
        }





        /// <summary>
        /// A null source is ignored. The base call copies the InventoryItem fields, and the nine
        /// assignments after it copy only immutable strings, so the two objects share no mutable
        /// state.
        /// </summary>
        public void CopyFrom(Frame obj)
        {
            if (obj == null) return;
            base.CopyFrom(obj);

            this.A = obj.A;
            this.B = obj.B;
            this.Color = obj.Color;
            this.Dbl = obj.Dbl;
            this.Ed = obj.Ed;
            this.EyeSize = obj.EyeSize;
            this.Gender = obj.Gender;
            this.Style = obj.Style;
            this.TempleSize = obj.TempleSize;
        }

        /// <summary>
        /// Returns Frame rather than InventoryItem. Calling Clone through an InventoryItem
        /// reference runs the base method instead, which builds a plain InventoryItem without these
        /// fields.
        /// </summary>
        public Frame Clone()
        {
            var copy = new Frame();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>
        /// Because Frame lists ICloneable itself, this implementation replaces InventoryItem's for
        /// ICloneable calls on a Frame.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// A non-Frame argument, including a plain InventoryItem or a Lens with identical shared
        /// values, becomes null through the cast and compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Frame);
        }

        /// <summary>
        /// Checks reference identity first. It then compares the shared fields with
        /// InventoryItem.Equals(InventoryItem), then each local string, counting two nulls as
        /// equal.
        /// </summary>
        public bool Equals(Frame other)
        {
            return other != null &&
                   (ReferenceEquals(other, this) ||
                   base.Equals(other) &&
                   object.Equals(other.A, A) &&
                   object.Equals(other.B, B) &&
                   object.Equals(other.Color, Color) &&
                   object.Equals(other.Dbl, Dbl) &&
                   object.Equals(other.Ed, Ed) &&
                   object.Equals(other.EyeSize, EyeSize) &&
                   object.Equals(other.Gender, Gender) &&
                   object.Equals(other.Style, Style) &&
                   object.Equals(other.TempleSize, TempleSize));
        }

        /// <summary>
        /// Folds the base hash together with the nine local fields. System.HashCode uses a
        /// per-process random seed, so these values must not be stored or compared across runs.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(A);
            hashCode.Add(B);
            hashCode.Add(Color);
            hashCode.Add(Dbl);
            hashCode.Add(Ed);
            hashCode.Add(EyeSize);
            hashCode.Add(Gender);
            hashCode.Add(Style);
            hashCode.Add(TempleSize);
            return hashCode.ToHashCode();
        }
    }
}
