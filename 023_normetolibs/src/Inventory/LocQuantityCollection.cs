/*
 * A list of location and quantity pairs that can total all quantities, look up one location, and
 * add to a location by merging into an existing entry.
 */
using System.Collections.Generic;

namespace normeto.libs.Inventory
{
    public class LocQuantityCollection : List<LocQuantity>
    {
        public LocQuantityCollection() : base()
        {
            
        }



        /// <summary>
        /// get get total of all the Quantities
        /// </summary>
        /// <returns>return sum of the quantities</returns>
        public int GetTotal()
        {
            int total = 0;
            foreach (var locationQuantity in this)
            {
                total += locationQuantity.Quantity;
            }

            return total;
        }

        /// <summary>
        /// Returns null, not 0, when no entry has the location, so callers can tell absent from
        /// zero; with duplicate entries only the first counts.
        /// </summary>
        public int? GetAtLocation(int locationId)
        {
            foreach (var locationQuantity in this)
            {
                if (locationQuantity.LocationId == locationId)
                {
                    return locationQuantity.Quantity;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: AddAtLocation(3, 5) then AddAtLocation(3, 2) leaves one entry for location 3
        /// holding 7. A negative quantity subtracts.
        /// </summary>
        public void AddAtLocation(int locationId, int quantity)
        {
            foreach (var locationQuantity in this)
            {
                if (locationQuantity.LocationId == locationId)
                {
                    locationQuantity.Quantity += quantity;
                    return;
                }
            }

            Add(new LocQuantity(locationId, quantity));
        }
    }
}
