/*
 * Holds one name and value pair, set only through the constructor, used both to build outgoing
 * pipe-delimited messages and to carry parsed response fields.
 */
namespace NORMETO.VSP
{
    public class VSPNameValue
    {
        private string _name;
        private string _value;

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            private set { _value = value; }
        }

        public VSPNameValue(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
