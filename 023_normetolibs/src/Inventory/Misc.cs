/*
 * Holds a miscellaneous inventory record with no fields of its own. Copying, cloning, equality and
 * hashing all defer to InventoryItem, but Clone returns a Misc and Equals accepts only Misc
 * arguments.
 */
using System;

namespace normeto.libs.Inventory
{
    public class Misc : InventoryItem, ICloneable, ICopyFrom<Misc>, IEquatable<Misc>
    {
        public Misc() : base()
        {
        }





        public void CopyFrom(Misc obj)
        {
            if (obj == null) return;
            base.CopyFrom(obj);
        }

        public Misc Clone()
        {
            var copy = new Misc();
            copy.CopyFrom(this);
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Misc);
        }

        /// <summary>
        /// Another Misc with the same shared fields counts as equal.
        /// </summary>
        public bool Equals(Misc other)
        {
            return other != null &&
                   (ReferenceEquals(other, this) ||
                   base.Equals(other));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
