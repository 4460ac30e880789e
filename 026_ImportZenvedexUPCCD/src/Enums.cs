namespace ImportZenvedexUPCCD
{
    /// <summary>
    /// Inventory Contact Types
    /// </summary>
    public enum InventoryContactType
    {
        Manufacturer,
        Series,
        Name,
        UPC,
        PatientName,
    }
    /// <summary>
    /// Inventory Frame Type
    /// </summary>
    public enum InventoryFrameType
    {
        Manufacturer,
        Collection,
        Name,
        UPC,
        PatientName,
    }
    /// <summary>
    /// Inventory Item Status
    /// </summary>
    public enum InventoryItemStatus
    {
        Inactive,
        Active,
        /// <summary>
        /// All comes last, so Inactive is 0 and Active is 1. Adding members above it shifts these
        /// values.
        /// </summary>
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
    }
    /// <summary>
    /// Inventory Misc Type
    /// </summary>
    public enum InventoryMiscType
    {
        Brand,
        Name,
        UPC,
        PatientName,
    }
    /// <summary>
    /// Enums
    /// </summary>
    public enum InventoryTransType
    {
        /// <summary>
        /// Numbering starts at 1, so members run from 1 to 10, and default(InventoryTransType),
        /// which is 0, matches no member.
        /// </summary>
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
