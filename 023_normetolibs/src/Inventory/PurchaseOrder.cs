/*
 * Models a purchase order: header fields such as dates, status, supplier and delivery target, two
 * owned Address objects, and a list of PurchaseOrderItem lines. Totals are computed on demand from
 * the lines rather than stored. CopyFrom is the single copy routine; Clone builds a fresh order
 * and copies into it, and both addresses are filled in place rather than replaced. Equality and
 * hashing cover the same header fields and addresses that CopyFrom copies, while Items takes part
 * in none of copying, comparing or hashing.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace normeto.libs.Inventory
{
	public class PurchaseOrder : ICloneable, ICopyFrom<PurchaseOrder>, IEquatable<PurchaseOrder>
	{
		private decimal _adjustment;
		private string? _customerNotes;
		private DateTimeOffset _date;
		/// <summary>
		/// Created with the order and exposed get-only, so callers and CopyFrom change its contents
		/// but never swap the instance.
		/// </summary>
		private Address _deliverToAddress = new Address();
		private int _deliverToPrimaryKey;
		private PurchaseOrderDeliveryType _deliverToType;
		private decimal _discount;
		private string? _discountType;
		private DateTimeOffset _expectedDeliveryDate;
		private bool _isDeleted;
		private InventoryItemType _itemType;
		private DateTimeOffset _lastModified;
		private string? _orderNumber;

		private int _purchaseOrderId;
		private string? _referenceNumber;
		private string? _shipmentPreference;
		private PurchaseOrderStatusType _status;
		private string? _supplierAccountNum;
		private Address _supplierAddress = new Address();
		private int _supplierId;

		public decimal Adjustment
		{
			get => _adjustment;
			set => _adjustment = value;
		}

		public string? CustomerNotes
		{
			get => _customerNotes;
			set => _customerNotes = value;
		}

		public DateTimeOffset Date
		{
			get => _date;
			set => _date = value;
		}

		/// <summary>
		/// Read-only reference to a list created with the order; lines are added or removed through
		/// it. CopyFrom, Equals and GetHashCode never look at it, so a clone starts empty and two
		/// orders with different lines can compare equal.
		/// </summary>
		public List<PurchaseOrderItem> Items { get; } = new List<PurchaseOrderItem>();

		public Address DeliverToAddress
		{
			get => _deliverToAddress;
		}

		public int DeliverToPrimaryKey
		{
			get => _deliverToPrimaryKey;
			set => _deliverToPrimaryKey = value;
		}

		public PurchaseOrderDeliveryType DeliverToType
		{
			get => _deliverToType;
			set => _deliverToType = value;
		}

		public decimal Discount
		{
			get => _discount;
			set => _discount = value;
		}

		public string? DiscountType
		{
			get => _discountType;
			set => _discountType = value;
		}

		public DateTimeOffset ExpectedDeliveryDate
		{
			get => _expectedDeliveryDate;
			set => _expectedDeliveryDate = value;
		}

		public bool IsDeleted
		{
			get => _isDeleted;
			set => _isDeleted = value;
		}

		public InventoryItemType ItemType
		{
			get => _itemType;
			set => _itemType = value;
		}

		public DateTimeOffset LastModified
		{
			get => _lastModified;
			set => _lastModified = value;
		}

		public string? OrderNumber
		{
			get => _orderNumber;
			set => _orderNumber = value;
		}

		public int PurchaseOrderId
		{
			get => _purchaseOrderId;
			set => _purchaseOrderId = value;
		}

		public string? ReferenceNumber
		{
			get => _referenceNumber;
			set => _referenceNumber = value;
		}

		public string? ShipmentPreference
		{
			get => _shipmentPreference;
			set => _shipmentPreference = value;
		}

		public PurchaseOrderStatusType Status
		{
			get => _status;
			set => _status = value;
		}

		public string? SupplierAccountNum
		{
			get => _supplierAccountNum;
			set => _supplierAccountNum = value;
		}

		public Address SupplierAddress
		{
			get => _supplierAddress;
		}

		public int SupplierId
		{
			get => _supplierId;
			set => _supplierId = value;
		}

		/// <summary>
		/// Subtotal of the lines, minus Discount, plus Adjustment; Discount is taken as a plain
		/// amount and DiscountType is not consulted. Example: lines of 2 at 10.50 and 1 at 4 give
		/// 25; with Discount 5 and Adjustment 1.25 the total is 21.25.
		/// </summary>
		public decimal CalcTotal()
		{
			return CalcSubtotal() - Discount + Adjustment;
		}

		public decimal CalcSubtotal()
		{
			// Lines whose CalcAmount returns zero add nothing, and an empty Items list yields 0.
			var subtotal = ((decimal)0);

			foreach (var item in Items)
			{
				subtotal += item.CalcAmount();
			}

			return subtotal;
		}

		#region CopyFrom implementation

		/// <summary>
		/// A null source leaves this order unchanged. Scalar and string properties are assigned
		/// directly, while the two addresses are copied into this order's own Address instances
		/// through their CopyFrom.
		/// </summary>
		public void CopyFrom(PurchaseOrder? obj)
		{
			if (obj is null)
			{
				return;
			}

			Adjustment = obj.Adjustment;
			CustomerNotes = obj.CustomerNotes;
			Date = obj.Date;
			DeliverToAddress.CopyFrom(obj.DeliverToAddress);
			DeliverToPrimaryKey = obj.DeliverToPrimaryKey;
			DeliverToType = obj.DeliverToType;
			Discount = obj.Discount;
			DiscountType = obj.DiscountType;
			ExpectedDeliveryDate = obj.ExpectedDeliveryDate;
			IsDeleted = obj.IsDeleted;
			ItemType = obj.ItemType;
			LastModified = obj.LastModified;
			OrderNumber = obj.OrderNumber;
			PurchaseOrderId = obj.PurchaseOrderId;
			ReferenceNumber = obj.ReferenceNumber;
			ShipmentPreference = obj.ShipmentPreference;
			Status = obj.Status;
			SupplierAccountNum = obj.SupplierAccountNum;
			SupplierAddress.CopyFrom(obj.SupplierAddress);
			SupplierId = obj.SupplierId;
		}

		#endregion

		
		#region Cloning implementation

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// A new order starts with fresh addresses and an empty Items list, so the snapshot shares
		/// no Address instance with this one and has no lines.
		/// </summary>
		public PurchaseOrder Clone()
		{
			var snapshot = new PurchaseOrder();
			snapshot.CopyFrom(this);
			return snapshot;
		}


		#endregion

		#region Equality implementation

		/// <summary>
		/// Routes through the typed overload; a null or non-order argument becomes null there and
		/// returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as PurchaseOrder);
		}

		/// <summary>
			/// <see cref="IEquatable{T}"/>
			/// </summary>
		public bool Equals(PurchaseOrder other)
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

			// Each pair goes through static object.Equals, so value types are boxed, two null
			// strings match, and the addresses are compared with whatever Equals the Address type
			// provides rather than by reference alone.
			return
				Equals(other.Adjustment, Adjustment) &&
				Equals(other.CustomerNotes, CustomerNotes) &&
				Equals(other.Date, Date) &&
				Equals(other.DeliverToAddress, DeliverToAddress) &&
				Equals(other.DeliverToPrimaryKey, DeliverToPrimaryKey) &&
				Equals(other.DeliverToType, DeliverToType) &&
				Equals(other.Discount, Discount) &&
				Equals(other.DiscountType, DiscountType) &&
				Equals(other.ExpectedDeliveryDate, ExpectedDeliveryDate) &&
				Equals(other.IsDeleted, IsDeleted) &&
				Equals(other.ItemType, ItemType) &&
				Equals(other.LastModified, LastModified) &&
				Equals(other.OrderNumber, OrderNumber) &&
				Equals(other.PurchaseOrderId, PurchaseOrderId) &&
				Equals(other.ReferenceNumber, ReferenceNumber) &&
				Equals(other.ShipmentPreference, ShipmentPreference) &&
				Equals(other.Status, Status) &&
				Equals(other.SupplierAccountNum, SupplierAccountNum) &&
				Equals(other.SupplierAddress, SupplierAddress) &&
				Equals(other.SupplierId, SupplierId);
		}

		/// <summary>
			/// Returns the hash code for this <see cref="PurchaseOrder"/>.
			/// </summary>
			/// <returns>
			/// A 32-bit signed integer that is the hash code for this instance.
			/// </returns>
		public override int GetHashCode()
		{
			// Adds the same fields that Equals compares, in the same order, so equal orders hash
			// alike; changing any of them after the order is placed in a hash-based collection
			// changes its hash.
			var hashCode = new HashCode();
			hashCode.Add(Adjustment);
			hashCode.Add(CustomerNotes);
			hashCode.Add(Date);
			hashCode.Add(DeliverToAddress);
			hashCode.Add(DeliverToPrimaryKey);
			hashCode.Add(DeliverToType);
			hashCode.Add(Discount);
			hashCode.Add(DiscountType);
			hashCode.Add(ExpectedDeliveryDate);
			hashCode.Add(IsDeleted);
			hashCode.Add(ItemType);
			hashCode.Add(LastModified);
			hashCode.Add(OrderNumber);
			hashCode.Add(PurchaseOrderId);
			hashCode.Add(ReferenceNumber);
			hashCode.Add(ShipmentPreference);
			hashCode.Add(Status);
			hashCode.Add(SupplierAccountNum);
			hashCode.Add(SupplierAddress);
			hashCode.Add(SupplierId);
			return hashCode.ToHashCode();
		}

		#endregion
	}
}
