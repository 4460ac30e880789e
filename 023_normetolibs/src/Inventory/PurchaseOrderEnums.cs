namespace normeto.libs.Inventory
{
    /// <summary>
    /// Where a purchase order is delivered. No caller names a value yet; 0 is the default.
    /// </summary>
    public enum PurchaseOrderDeliveryType
    {
    }

    /// <summary>
    /// The state of a purchase order. No caller names a value yet; 0 is the default.
    /// </summary>
    public enum PurchaseOrderStatusType
    {
    }
}
