using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs.Inventory
{
    /// <summary>
    /// A named collection of inventory items belonging to one supplier.
    /// </summary>
    public class ItemCollection : ICloneable, ICopyFrom<ItemCollection>, IEquatable<ItemCollection>
    {
        int _collectionId;
        Boolean _isDeleted;
        string _name;
        int _supplierId;

        public int CollectionId {get => _collectionId ; set => _collectionId = value; }
        public Boolean IsDeleted {get => _isDeleted; set => _isDeleted = value; }
        public string Name {get => _name; set => _name = value; }
        public int SupplierId {get => _supplierId; set => _supplierId = value; }

        /// <summary>
        /// Items is not copied, compared or hashed. A clone starts with an empty list, and
        /// collections holding different items can still be equal.
        /// </summary>
        public List<InventoryItem> Items { get; } = new List<InventoryItem>();

        public override string ToString()
        {
            // A null name gives an empty string.
            return $"{Name ?? ""}" ;
        }

        /// <summary>
        /// A null source leaves this instance unchanged.
        /// </summary>
        public void CopyFrom(ItemCollection? obj)
        {
            if (obj == null) { return; }
            CollectionId = obj.CollectionId;
            IsDeleted = obj.IsDeleted;
            Name = obj.Name;
            SupplierId = obj.SupplierId;
        }

        /// <summary>
        /// Clones this instance and returns the new object.
        /// Same as explicit interface method and uses the same code.
        /// </summary>
        /// <returns></returns>
        public ItemCollection Clone()
        {
            ItemCollection out_obj = new ItemCollection();
            out_obj.CopyFrom(this);
            return out_obj;
        }

        /// <summary>
        /// Clones this instance and returns the new object.
        /// </summary>
        /// <returns></returns>
        object? ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Check if parameter object is the same 
        /// type and has the same value of each member.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object? obj)
        {
            ItemCollection? other = obj as ItemCollection;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Check if parameter object has the same 
        /// value of each member.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ItemCollection? other)
        {
            if (other == null)
            {
                return false;
            }
            if (other is not null && ReferenceEquals(other, this))
            {
                return true;
            }
            if (other.CollectionId != CollectionId
                || other.IsDeleted != IsDeleted
                || other.Name != Name
                || other.SupplierId != SupplierId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculate hash code of each member. If 2 objects 
        /// calculate the same hash code then they must be the same.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses the same four members as Equals so that equal collections hash alike; change
            // both together.
            HashCode hash = new HashCode();
            hash.Add(CollectionId);
            hash.Add(IsDeleted);
            hash.Add(Name);
            hash.Add(SupplierId);
            return hash.ToHashCode();
        }
    }
}
