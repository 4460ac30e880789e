/*
 * Pairs a VWcode string with its description, both set by the constructor.
 */
namespace normeto.libs 
{
    public class VisionWebFields
    {
        public string description;
        public string VWcode;
        public VisionWebFields(string _VWcode, string _description)
        {
            this.VWcode = _VWcode;
            this.description = _description; 
        }
    }
}
