/*
 * Holds a text value and its null flavor. Both are set only through the constructor and exposed
 * read-only, and Clone returns a shallow copy that shares the strings with the source.
 */
using System;

namespace normeto.libs.CQM
{
    [Serializable]
    public class StringValue : ICloneable
    {
        //Default values that the MeasureData has - XML
        private string value;
        private string nullflavor;


        public string Value
        {
            get { return value; }
        }

        public string Nullflavor
        {
            get { return nullflavor; }
        }


        public StringValue()
        {

        }

        public StringValue(string value, string nullflavor)
        {
            this.value = value;
            this.nullflavor = nullflavor;
        }

        public object Clone() { return this.MemberwiseClone(); }
    }
}
