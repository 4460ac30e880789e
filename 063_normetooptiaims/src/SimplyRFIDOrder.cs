/*
 * Order record that sendFrame serializes and posts to the probe URL. It mixes plain public fields
 * with auto-properties, and lab_prescription is typed object, so any serializable value can be
 * attached.
 */
namespace normeto.opti.aims
{
    public class SimplyRFIDOrder
    {
        
    public string op { get; set; }

        public string supplier_name;
        public string supplier_vwid;
        public string lens_design;
        public string lens_material;
        public string vw_orderid;
         public string[] coatings;

        public string rfid { get; set; }
        public string zone { get; set; }
        public string upc { get; set; }
        public string crystal_id { get; set; }
        public string sales_rep { get; set; }
        public object lab_prescription { get; set; }
    }




    
}
