/*
 * Holds a named record with id, type, info and two address lines. ToString returns only the name,
 * so anything that displays it through ToString shows just that.
 */
namespace normeto.libs 
{
    public class VisionWebSup
    {
        public string address1;
        public string address2;
        public string id;
        public string info;
        public string name;
        public string type;
        public VisionWebSup(string _name, string _id, string _type, string _info, string _address1, string _address2)
        {
            this.name = _name;
            this.id = _id;
            this.type = _type;
            this.info = _info;
            this.address1 = _address1;
            this.address2 = _address2;
        }
        public override string ToString()
        {
            return this.name;
        }
    }
}
