using System;
using System.Xml.Serialization;


namespace normeto.libs.Inventory
{
    /// <summary>
    /// Stock held at one location, with its reorder quantity. Equality covers all five members, so
    /// two stocks differing only in IsDeleted or StockId are not equal.
    /// </summary>
    public class InventoryStock : ICloneable, ICopyFrom<InventoryStock>, IEquatable<InventoryStock>
    {
        Boolean _isDeleted;
        int _locationId;
        int _quantity;
        int _reorderQuantity;
        int _stockId;

        public bool IsDeleted { get => _isDeleted; set => _isDeleted = value; }
        public int LocationId { get => _locationId; set => _locationId = value; }
        public int Quantity { get => _quantity; set => _quantity = value; }
        public int ReorderQuantity { get => _reorderQuantity; set => _reorderQuantity = value; }
        public int StockId { get => _stockId; set => _stockId = value; }

        /// <summary>
        /// A null source leaves this instance unchanged. Every member is a value type, so the copy
        /// shares nothing with its source.
        /// </summary>
        public void CopyFrom(InventoryStock? obj)
        {
            if (obj == null) { return; }
            IsDeleted = obj.IsDeleted;
            LocationId = obj.LocationId;
            Quantity = obj.Quantity;
            ReorderQuantity = obj.ReorderQuantity;
            StockId = obj.StockId;
        }

        /// <summary>
        /// Clones this instance and returns the new object.
        /// Same as explicit interface method and uses the same code.
        /// </summary>
        /// <returns></returns>
        public InventoryStock Clone()
        {
            // Built through CopyFrom. A member added to this class must also go into CopyFrom,
            // Equals and GetHashCode, or clones and comparisons drift apart.
            InventoryStock out_obj = new InventoryStock();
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
            InventoryStock? other = obj as InventoryStock;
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
        public bool Equals(InventoryStock? other)
        {
            if (other == null)
            {
                return false;
            }
            if (other is not null && ReferenceEquals(other, this))
            {
                return true;
            }
            if (other.IsDeleted != IsDeleted
                || other.LocationId != LocationId
                || other.Quantity != Quantity
                || other.ReorderQuantity != ReorderQuantity
                || other.StockId != StockId)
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
            // Same five members as Equals, so equal stocks hash alike.
            HashCode hash = new HashCode();
            hash.Add(IsDeleted);
            hash.Add(LocationId);
            hash.Add(Quantity);
            hash.Add(ReorderQuantity);
            hash.Add(StockId);
            return hash.ToHashCode();
        }
    }
}
