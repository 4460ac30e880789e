/*
 * Pairs a location number with a quantity; both start at zero, and the two-argument constructor
 * sets them together.
 */
namespace normeto.libs.Inventory
{
    public class LocQuantity
    {
        public int LocationId { get; set; } = 0;
        public int Quantity { get; set; } = 0;





        public LocQuantity() { }

        public LocQuantity(int locationId, int quantity)
        {
            this.LocationId = locationId;
            this.Quantity = quantity;
        }
    }
}
