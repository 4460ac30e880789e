/*
 * Wraps one insurance company's settings XML and reads named flags and values from it. The XML is
 * either passed in directly or built from parallel pattern and value arrays.
 */
using System;

namespace normeto.libs {
    public class Insurance : CNIcomponent
    {
        public int insid;
        public string xml;

        private Insurance()
        {
        }
        public Insurance(int _insid, string _xml)
        {
            this.insid = _insid;
            this.xml = _xml;
        }
        public Insurance(int _insid, string[] values, string[] pattern)
        {
            this.insid = _insid;
            this.xml = newXML(pattern, values);
        }

        public virtual bool getAutoGenCMS()
        {
            return getBoolFromXML(this.xml, "X");
        }

        public virtual bool getInsTotalTax()
        {
            return getBoolFromXML(this.xml, "F");
        }

        public virtual string getValue(string pattern)
        {
            string str = getStrFromXML(this.xml, pattern);
            // A stored "_" comes back as a single space; any other value, null included, passes
            // through unchanged.
            if (string.Equals(str, "_"))
            {
                return " ";
            }
            return str;
        }

        public override string ToString()
        {
            string v = this.getValue("b");
            // A missing or empty "b" value displays as " No Name", with its leading space.
            if (string.Equals(v, null) || string.Equals(v, ""))
            {
                return " No Name";
            }
            return v;
        }
    }
}
