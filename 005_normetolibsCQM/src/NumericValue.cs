/*
 * Holds a measured value as its source text, with unit, null flavor and type, plus a decimal form
 * when one is available. All of these are read-only after construction. One constructor parses the
 * text into the decimal, and the other builds the text from a given decimal.
 */
using System;

namespace normeto.libs.CQM
{
    [Serializable]
    public class NumericValue : ICloneable
    {
        private decimal? decimalValue;
        //Values that may be the same as measures: DecimalValue, Type

        //Field of MeasureData
        //Default values that the MeasureData has - XML
        private string value;
        private string unit;
        private string nullflavor;
        private string type;



        public decimal? DecimalValue
        {
            get { return decimalValue; }
        }

        public string Value
        {
            get { return value; }
        }

        public string Unit
        {
            get { return unit; }
        }

        public string Nullflavor
        {
            get { return nullflavor; }
        }

        public string Type
        {
            get { return type; }
        }



        public NumericValue()
        {

        }

        public NumericValue(string value, string unit, string nullflavor, string type)
        {
            this.value = value;

            if (!String.IsNullOrEmpty(this.value))
            {
                decimal temp;
                // Text that fails decimal.TryParse, such as "n/a", leaves DecimalValue null while
                // Value keeps the original text. Parsing follows the current culture's number
                // format.
                if (decimal.TryParse(this.value, out temp)) decimalValue = temp;
            }

            this.unit = unit;
            this.nullflavor = nullflavor;
            this.type = type;
        }

        public NumericValue(decimal? decimalValue, string unit, string nullflavor, string type)
        {
            this.decimalValue = decimalValue;

            // A null decimal leaves Value null rather than empty.
            if (decimalValue.HasValue) this.value = decimalValue.ToString();


            this.unit = unit;
            this.nullflavor = nullflavor;
            this.type = type;
        }

        public object Clone() { return this.MemberwiseClone(); }
    }
}
