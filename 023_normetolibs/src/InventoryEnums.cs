namespace normeto.libs
{
    /// <summary>
    /// Inventory Item Status
    /// </summary>
    public enum InventoryItemStatus
    {
        Inactive,
        Active,
        All,
    }
    /// <summary>
    /// Inventory Item Type
    /// </summary>
    public enum InventoryItemType
    {
        Contact,
        Misc,
        Frame,
        All,
        None,
    }
    /// <summary>
    /// Search criteria offered when every item type is listed: those all types share.
    /// </summary>
    public enum InventoryAllType
    {
        Name,
        UPC,
        PatientName,
    }
    /// <summary>
    /// Inventory transaction types, numbered from 1.
    /// </summary>
    public enum InventoryTransType
    {
        Restock = 1,
        Sold,
        RemoveItems,
        ReturnToManufacturer,
        CorrectionOrFixError,
        CustomerReturn,
        VoidInvoice,
        UnvoidInvoice,
        VoidTrans,
        UnvoidTrans
    }
}

namespace normeto.libs.Inventory
{
    /// <summary>
    /// Supplier types; the numbers are the manufacturer type codes stored in the database.
    /// </summary>
    public enum SupplierType
    {
        Unassigned = 0,
        Manufacturer = 1,
        Lab = 2,
        Vendor = 3,
    }
}
