/*
 * Holds one physical inventory unit: its item id, type, frame id, UPC, RFID, status, and shelf and
 * warranty dates. The constructors chain down to the full one, so a unit built from an
 * InventoryClass takes that class's type, frame id and UPC, and starts with item id 0 and Active
 * status. Comparison uses ShelfDate alone, so sorting puts the earliest shelved units first.
 */
using System;

namespace normeto.libs
{
	public class InventoryObject : IComparable<InventoryObject>
	{
		public long itemID;
		InventoryItemType type;
		int cniframeid;
		long upc;
		string rfid;
		InventoryItemStatus status;
		DateTime shelfDate;
		DateTime warrantyDate;
		public bool flag; // not necessary for class functionality, just for calculations

		public long ItemID {
			get { return itemID; }
			set { itemID = value; }
		}

		public InventoryItemType Type {
			get { return type; }
			set { type = value; }
		}

		public int NormetoFrameID {
			get { return cniframeid; }
			set { cniframeid = value; }
		}

		public long UpcNum {
			get { return upc; }
			set { upc = value; }
		}

		public string RFID {
			get { return rfid; }
			set { rfid = value; }
		}

		public InventoryItemStatus Status {
			get { return status; }
			set { status = value; }
		}

		public DateTime ShelfDate {
			get { return shelfDate; }
			set { shelfDate = value; }
		}

		public DateTime WarrantyDate {
			get { return warrantyDate; }
			set { warrantyDate = value; }
		}

		/// <summary>
		/// Units with equal ShelfDate compare as equal even when their other fields differ.
		/// </summary>
		public int CompareTo(InventoryObject other) {
			return this.ShelfDate.CompareTo(other.ShelfDate);
		}

		public InventoryObject(InventoryClass upc, DateTime shelfDate, DateTime warrantyDate)
			: this(upc.itemType, upc.cniframeid, upc.UpcNum, shelfDate, warrantyDate) {
		}

		public InventoryObject(InventoryItemType type, int normetoFrameID,
				   long UPC, DateTime shelfDate, DateTime warrantyDate)
			: this(0, type, normetoFrameID, UPC, shelfDate, warrantyDate, "",
				   InventoryItemStatus.Active) {
		}

		public InventoryObject(long itemID, InventoryItemType type, int normetoFrameID,
				   long UPC, DateTime shelfDate, DateTime warrantyDate, string rfid,
				   InventoryItemStatus status) {
			this.itemID = itemID;
			this.type = type;
			cniframeid = normetoFrameID;
			upc = UPC;
			this.ShelfDate = shelfDate;
			this.WarrantyDate = warrantyDate;
			this.rfid = rfid;
			this.status = status;
		}

		public bool isActive() {
			return status == InventoryItemStatus.Active;
		}

		/// <summary>
		/// Any status other than Active becomes Active.
		/// </summary>
		public void toggleStatus() {
			if(status == InventoryItemStatus.Active)
				status = InventoryItemStatus.Inactive;
			else
				status = InventoryItemStatus.Active;
		}
	}
}
