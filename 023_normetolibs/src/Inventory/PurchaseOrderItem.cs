/*
 * Represents one purchase order line: quantity, unit price, identifiers and an optional linked
 * InventoryItem. CalcAmount gives the line value that an order's subtotal sums. CopyFrom, Clone
 * and equality follow the same pattern as the order, with the linked item shared by reference.
 */
#nullable enable

using System;

namespace normeto.libs.Inventory
{
	public class PurchaseOrderItem : ICloneable, ICopyFrom<PurchaseOrderItem>, IEquatable<PurchaseOrderItem>
	{
		private int _detailId;
		private bool _isReceived;
		/// <summary>
		/// Not owned by the line: CopyFrom and Clone copy this reference, so a clone and its source
		/// point at the same InventoryItem.
		/// </summary>
		private InventoryItem? _item;
		private string? _name;
		private int _orderItemId;
		private int _orderQuantity;
		private int _purchaseOrderId;
		private decimal _purchasePrice;
		private long _upc;

		public int DetailId
		{
			get => _detailId;
			set => _detailId = value;
		}

		public bool IsReceived
		{
			get => _isReceived;
			set => _isReceived = value;
		}

		public InventoryItem? Item
		{
			get => _item;
			set => _item = value;
		}

		public string? Name
		{
			get => _name;
			set => _name = value;
		}

		public int OrderItemId
		{
			get => _orderItemId;
			set => _orderItemId = value;
		}

		public int OrderQuantity
		{
			get => _orderQuantity;
			set => _orderQuantity = value;
		}

		public int PurchaseOrderId
		{
			get => _purchaseOrderId;
			set => _purchaseOrderId = value;
		}

		public decimal PurchasePrice
		{
			get => _purchasePrice;
			set => _purchasePrice = value;
		}

		public long Upc
		{
			get => _upc;
			set => _upc = value;
		}

		public decimal CalcAmount()
		{
			// Price times quantity, but only when the price is nonzero and the quantity is
			// positive; otherwise 0. Example: 3 at 2.50 gives 7.50, while a quantity of 0 or -2
			// gives 0. A negative price with a positive quantity still passes and yields a
			// negative amount.
			if (_purchasePrice != 0 && _orderQuantity > 0)
			{
				return _purchasePrice * _orderQuantity;
			}

			return ((decimal)0);
		}

		#region CopyFrom implementation

		/// <summary>
		/// A null source returns without change; every other property is assigned directly, Item
		/// included.
		/// </summary>
		public void CopyFrom(PurchaseOrderItem? obj)
		{
			if (obj is null)
			{
				return;
			}

			DetailId = obj.DetailId;
			IsReceived = obj.IsReceived;
			Item = obj.Item;
			Name = obj.Name;
			OrderItemId = obj.OrderItemId;
			OrderQuantity = obj.OrderQuantity;
			PurchaseOrderId = obj.PurchaseOrderId;
			PurchasePrice = obj.PurchasePrice;
			Upc = obj.Upc;
		}

		#endregion

		#region Cloning implementation

		object ICloneable.Clone()
		{
			return Clone();
		}

		public PurchaseOrderItem Clone()
		{
			var snapshot = new PurchaseOrderItem();
			snapshot.CopyFrom(this);
			return snapshot;
		}

		#endregion

		#region Equality implementation

		public override bool Equals(object obj)
		{
			return Equals(obj as PurchaseOrderItem);
		}

		/// <summary>
			/// <see cref="IEquatable{T}"/>
			/// </summary>
		public bool Equals(PurchaseOrderItem other)
		{
			// quick null check:
			if (other is null)
			{
				return false;
			}

			// fast check of references:
			if (ReferenceEquals(other, this))
			{
				return true;
			}

			// Item is matched by identity, not value, so two lines linked to separate but
			// identical InventoryItem objects are unequal, while a clone equals its source.
			return
				Equals(other.DetailId, DetailId) &&
				Equals(other.IsReceived, IsReceived) &&
				ReferenceEquals(other.Item, Item) &&
				Equals(other.Name, Name) &&
				Equals(other.OrderItemId, OrderItemId) &&
				Equals(other.OrderQuantity, OrderQuantity) &&
				Equals(other.PurchaseOrderId, PurchaseOrderId) &&
				Equals(other.PurchasePrice, PurchasePrice) &&
				Equals(other.Upc, Upc);
		}

		/// <summary>
			/// Returns the hash code for this <see cref="PurchaseOrderItem"/>.
			/// </summary>
			/// <returns>
			/// A 32-bit signed integer that is the hash code for this instance.
			/// </returns>
		public override int GetHashCode()
		{
			// Covers the same nine properties as Equals; Item contributes its own GetHashCode,
			// while Equals compares it by reference.
			var hashCode = new HashCode();
			hashCode.Add(DetailId);
			hashCode.Add(IsReceived);
			hashCode.Add(Item);
			hashCode.Add(Name);
			hashCode.Add(OrderItemId);
			hashCode.Add(OrderQuantity);
			hashCode.Add(PurchaseOrderId);
			hashCode.Add(PurchasePrice);
			hashCode.Add(Upc);
			return hashCode.ToHashCode();
		}

		#endregion
	}
}
