/*
 * Data shapes that Newtonsoft.Json fills from inventory service replies. InventoryList holds a
 * full inventory listing whose frames arrive under the "Results" key. InventorySearch holds item
 * lookup results under "data". Both also carry a Count with a total. RFIDFrame describes one
 * stocked frame and SearchFrame one catalog item, with nearly all values kept as strings as
 * received.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace normeto.opti.aims
{
    /// <summary>
    /// Wraps the total reported alongside a listing; a reply without a total leaves it at 0.
    /// </summary>
    public class Count
    {
        public int total { get; set; }
    }


    public class RFIDFrame
    {
        public string Model { get; set; }
        public string Bridge { get; set; }
        public string added { get; set; }
        public string Eye { get; set; }
        public string Color { get; set; }
        public string Gender { get; set; }
        public string image { get; set; }
        public string image_fallback { get; set; }
        public string Collection { get; set; }
        public string Temple { get; set; }
        public string Shape { get; set; }
        public string Rim { get; set; }
        public string tag_id { get; set; }
        public string Country { get; set; }
        public string Buy { get; set; }
        public int added_days { get; set; }
        public string external_id { get; set; }
        public int missing_inventory_counter { get; set; }
        public string Manufacture { get; set; }
        public string latest { get; set; }
        public string a { get; set; }
        public string dbl { get; set; }
        public string ed { get; set; }
        public string temple { get; set; }
        public string b { get; set; }

        /// <summary>
        /// Joins six fields with single spaces, and null fields become empty text, so a frame with
        /// only Model "X" set yields "X" followed by five spaces.
        /// </summary>
        public override string ToString()
        {
            return this.Model + " " + this.Manufacture + " " + this.Eye + " " + this.Color + " " + this.external_id + " " + this.tag_id;
            
            
        }
        public string Wholesale { get; set; }
        public string Sale { get; set; }
        public string sold_date { get; set; }
        public string update_date { get; set; }
    }

    public class SearchFrame
    {
        public int id { get; set; }
        public int vendor_id { get; set; }
        public string upc { get; set; }
        public string distributor  { get; set; }
        public string brand { get; set; }
        public string collection { get; set; }
        public string model { get; set; }
        public string size { get; set; }
        public string a { get; set; }
        public string b { get; set; }
        public string ed { get; set; }
        public string dbl { get; set; }
        public string temple { get; set; }
        public string color { get; set; }
        public string image { get; set; }
        public string notes { get; set; }
        public string retailPrice { get; set; }
        public string wholePrice { get; set; }
        /// <summary>
        /// Nullable, so a missing or null count stays null rather than becoming 0.
        /// </summary>
        public int? inventoryCount { get; set; }
        public string status { get; set; }
        public string created_date { get; set; }
        public string updated_date { get; set; }
        public string count_expiry_date { get; set; }
        
    }

    public class InventorySearch
    {
        public Count count { get; set; }
        /// <summary>
        /// Binds the JSON "data" array to this property; the property's own name is not what gets
        /// matched.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public List<SearchFrame> RFIDframes { get; set; }
    }

    public class InventoryList
    {
        public Count count { get; set; }

        /// <summary>
        /// Reads the frames from the "Results" key rather than a key named after the property.
        /// </summary>
        [JsonProperty("Results")]
        public List<RFIDFrame> RFIDframes { get; set; }
    }
}
