/*
 * Holds the fields of one inventory item: item and detail ids, location, RFID tag, UPC, status,
 * type, and shelf and warranty dates. Each property reads and writes its backing field directly
 * without validation, so unset dates stay at default(DateTimeOffset) and the RFID string stays
 * null.
 */
using System;
using System.Xml.Serialization;


namespace normeto.libs.Inventory
{
    public class InventoryObject
    {
        int _detailId;
        long _itemId;
        int _locationId;
        string _rfid;
        DateTimeOffset _shelfDate;
        InventoryItemStatus _status;
        InventoryItemType _type;
        long _upc;
        DateTimeOffset _warrantyDate;

        public int DetailId { get => _detailId; set => _detailId = value; }
        public long ItemId { get => _itemId; set => _itemId = value; }
        public int LocationId { get => _locationId; set => _locationId = value; }
        public string Rfid { get => _rfid; set => _rfid = value; }
        public DateTimeOffset ShelfDate { get => _shelfDate; set => _shelfDate = value; }
        public InventoryItemStatus Status { get => _status; set => _status = value; }
        public InventoryItemType Type { get => _type; set => _type = value; }
        public long Upc { get => _upc; set => _upc = value; }
        public DateTimeOffset WarrantyDate { get => _warrantyDate; set => _warrantyDate = value; }
    }
}
