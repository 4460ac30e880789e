/*
 * Holds the data shared by the Contact, Frame, Lens and Misc record classes: identifiers, dates,
 * prices, text fields and flags. Every property simply stores what it is given, with no validation
 * or derived values. CopyFrom, Equals and GetHashCode each walk the same nineteen properties, so a
 * Clone (a new InventoryItem filled by CopyFrom) equals its source. Subclasses call these methods
 * through base to handle the shared part before their own fields, so a property added here must be
 * added to all three.
 */
using System;

namespace normeto.libs.Inventory
{
    public class InventoryItem : ICloneable, ICopyFrom<InventoryItem>, IEquatable<InventoryItem>
    {
        private int _collectionId;
        private DateTimeOffset _dateCreated;
        private DateTimeOffset _dateModified;
        private string _imageUrl;
        private bool _isConsignment;
        private bool _isDeleted;
        private int _itemId;
        /// <summary>
        /// No constructor here or in the subclasses assigns the item type, so it stays at the enum
        /// default until a caller sets it.
        /// </summary>
        private InventoryItemType _itemType;
        private decimal _listPrice;
        private int _manufacturerId;
        private string _material;
        private string _memo;
        private string _name;
        private string _notes;
        private decimal _purchasePrice;
        private decimal _salePrice;
        private string _sku;
        private int _supplierId;
        /// <summary>
        /// Stored as a long, so a code number keeps no leading zeros; it is 0 until set.
        /// </summary>
        private long _upc;

        /// <summary>
        /// Fields start at their type defaults: strings null, numbers and prices zero, flags false,
        /// dates at DateTimeOffset.MinValue.
        /// </summary>
        public InventoryItem()
        {
        }






        /// <summary>
        /// parent collection ID
        /// </summary>
        public int CollectionId
        {
            get
            {
                return _collectionId;
            }
            set
            {
                _collectionId = value;
            }
        }

        /// <summary>
        /// date created
        /// </summary>
        public DateTimeOffset DateCreated
        {
            get
            {
                return _dateCreated;
            }
            set
            {
                _dateCreated = value;
            }
        }

        /// <summary>
        /// date modified
        /// </summary>
        public DateTimeOffset DateModified
        {
            get
            {
                return _dateModified;
            }
            set
            {
                _dateModified = value;
            }
        }

        public string ImageUrl
        {
            get
            {
                return _imageUrl;
            }
            set
            {
                _imageUrl = value;
            }
        }

        /// <summary>
        /// is a consignment item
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

        /// <summary>
        /// is deleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                _isDeleted = value;
            }
        }

        /// <summary>
        /// ID of the item in its own table
        /// </summary>
        public int ItemId
        {
            get
            {
                return _itemId;
            }
            set
            {
                _itemId = value;
            }
        }

        /// <summary>
        /// type of item
        /// </summary>
        public InventoryItemType ItemType
        {
            get
            {
                return _itemType;
            }
            set
            {
                _itemType = value;
            }
        }

        public decimal ListPrice
        {
            get
            {
                return _listPrice;
            }
            set
            {
                _listPrice = value;
            }
        }

        /// <summary>
        /// manufacturer ID
        /// </summary>
        public int ManufacturerId
        {
            get
            {
                return _manufacturerId;
            }
            set
            {
                _manufacturerId = value;
            }
        }

        public string Material
        {
            get
            {
                return _material;
            }
            set
            {
                _material = value;
            }
        }

        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        /// <summary>
        /// item name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        public decimal PurchasePrice
        {
            get
            {
                return _purchasePrice;
            }
            set
            {
                _purchasePrice = value;
            }
        }

        public decimal SalePrice
        {
            get
            {
                return _salePrice;
            }
            set
            {
                _salePrice = value;
            }
        }

        public string Sku
        {
            get
            {
                return _sku;
            }
            set
            {
                _sku = value;
            }
        }

        public int SupplierId
        {
            get
            {
                return _supplierId;
            }
            set
            {
                _supplierId = value;
            }
        }

        /// <summary>
        /// UPC Number
        /// </summary>
        public long Upc
        {
            get
            {
                return _upc;
            }
            set
            {
                _upc = value;
            }
        }

        /// <summary>
        /// Falls back to an empty string, so the result is never null even when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name ?? "";
        }





        /// <summary>
        /// Copies all nineteen properties, and a null source leaves this object unchanged. All of
        /// them are value types or strings, so nothing mutable is shared afterwards. Called on its
        /// own, it never touches subclass fields, even when both objects are of the same subclass.
        /// </summary>
        public void CopyFrom(InventoryItem obj)
        {
            if (obj == null) return;

            this.DateCreated = obj.DateCreated;
            this.DateModified = obj.DateModified;
            this.CollectionId = obj.CollectionId;
            this.ImageUrl = obj.ImageUrl;
            this.IsConsignment = obj.IsConsignment;
            this.IsDeleted = obj.IsDeleted;
            this.ItemId = obj.ItemId;
            this.ItemType = obj.ItemType;
            this.ListPrice = obj.ListPrice;
            this.ManufacturerId = obj.ManufacturerId;
            this.Material = obj.Material;
            this.Memo = obj.Memo;
            this.Name = obj.Name;
            this.Notes = obj.Notes;
            this.PurchasePrice = obj.PurchasePrice;
            this.SalePrice = obj.SalePrice;
            this.Sku = obj.Sku;
            this.SupplierId = obj.SupplierId;
            this.Upc = obj.Upc;
        }

        /// <summary>
        /// Clone is not virtual, so the declared type of the reference picks the method. A Contact
        /// held as an InventoryItem clones into a plain InventoryItem carrying only these nineteen
        /// values.
        /// </summary>
        public InventoryItem Clone()
        {
            var copy = new InventoryItem();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>
        /// Lets ICloneable.Clone return the same copy as the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// When this object is a plain InventoryItem, any subclass argument survives the cast and
        /// only the shared fields are compared. The subclasses override this method with their own
        /// type check.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as InventoryItem);
        }

        /// <summary>
        /// After the null and reference checks, compares every stored property. object.Equals boxes
        /// the value types and counts two null strings as equal. For the dates it uses
        /// DateTimeOffset equality, which compares instants, so 12:00 +00:00 and 14:00 +02:00
        /// match. Two records that differ only in DateModified are unequal.
        /// </summary>
        public bool Equals(InventoryItem other)
        {
            return other != null &&
                   (ReferenceEquals(other, this) ||
                   object.Equals(other.CollectionId, CollectionId) &&
                   object.Equals(other.DateCreated, DateCreated) &&
                   object.Equals(other.DateModified, DateModified) &&
                   object.Equals(other.ImageUrl, ImageUrl) &&
                   object.Equals(other.IsConsignment, IsConsignment) &&
                   object.Equals(other.IsDeleted, IsDeleted) &&
                   object.Equals(other.ItemId, ItemId) &&
                   object.Equals(other.ItemType, ItemType) &&
                   object.Equals(other.ListPrice, ListPrice) &&
                   object.Equals(other.ManufacturerId, ManufacturerId) &&
                   object.Equals(other.Material, Material) &&
                   object.Equals(other.Memo, Memo) &&
                   object.Equals(other.Name, Name) &&
                   object.Equals(other.Notes, Notes) &&
                   object.Equals(other.PurchasePrice, PurchasePrice) &&
                   object.Equals(other.SalePrice, SalePrice) &&
                   object.Equals(other.Sku, Sku) &&
                   object.Equals(other.SupplierId, SupplierId) &&
                   object.Equals(other.Upc, Upc));
        }

        /// <summary>
        /// Hashes the same nineteen properties Equals compares, so equal items get equal hashes. An
        /// item changed while used as a dictionary key or set member stays filed under its old
        /// hash. System.HashCode is also seeded per process, so the values are not stable between
        /// runs.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(CollectionId);
            hashCode.Add(DateCreated);
            hashCode.Add(DateModified);
            hashCode.Add(ImageUrl);
            hashCode.Add(IsConsignment);
            hashCode.Add(IsDeleted);
            hashCode.Add(ItemId);
            hashCode.Add(ItemType);
            hashCode.Add(ListPrice);
            hashCode.Add(ManufacturerId);
            hashCode.Add(Material);
            hashCode.Add(Memo);
            hashCode.Add(Name);
            hashCode.Add(Notes);
            hashCode.Add(PurchasePrice);
            hashCode.Add(SalePrice);
            hashCode.Add(Sku);
            hashCode.Add(SupplierId);
            hashCode.Add(Upc);
            return hashCode.ToHashCode();
        }
    }
}
