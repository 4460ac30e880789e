/*
 * Models a contact-lens inventory item whose attributes are stored as single-letter tags in an XML
 * string. The constructor reads tags a, b, c, e, f, g and h into members, getValue maps those
 * letters plus price and other codes back to strings, and getXML writes fourteen tags out.
 * getContacts rebuilds generic inventory items as Contact objects from their serialized XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs
{
    public class Contact : InventoryClass
    {
        public string series;
        public string baseCurve;
        public string diameter;
        public string sphere;


        /// <summary>
        /// After the base constructor runs, members are read from the tags: a manufacturer, b
        /// series, c name, e material, f base curve, g diameter and h sphere.
        /// </summary>
        public Contact(int id, int quant, long upc, string xml, InventoryItemType type)
            : base(id, quant, upc, xml, type)
        {
            this.manufacturer = CNIcomponent.getStrFromXML(xml, "a");
            this.series = CNIcomponent.getStrFromXML(xml, "b");
            this.name = CNIcomponent.getStrFromXML(xml, "c");
            this.material = CNIcomponent.getStrFromXML(xml, "e");
            this.baseCurve = CNIcomponent.getStrFromXML(xml, "f");
            this.diameter = CNIcomponent.getStrFromXML(xml, "g");
            this.sphere = CNIcomponent.getStrFromXML(xml, "h");
        }

        public Contact() { }

        /// <summary>
        /// Each code is tested independently, and since the codes differ at most one matches. An
        /// unknown code or a null member yields an empty string.
        /// </summary>
        public override string getValue(string pattern)
        {
            string sRetVal = null;
            if (pattern.Equals("a")) sRetVal = manufacturer;
            if (pattern.Equals("b")) sRetVal = series;
            if (pattern.Equals("c")) sRetVal = name;
            if (pattern.Equals("e")) sRetVal = material;
            if (pattern.Equals("f")) sRetVal = baseCurve;
            if (pattern.Equals("g")) sRetVal = diameter;
            if (pattern.Equals("h")) sRetVal = sphere;
            if (pattern.Equals("o")) sRetVal = sprice.ToString();
            if (pattern.Equals("m")) sRetVal = pprice.ToString();
            if (pattern.Equals("n")) sRetVal = bbprice.ToString();
            if (pattern.Equals("p")) sRetVal = notes;
            if (pattern.Equals("r")) sRetVal = locxml;
            if (pattern.Equals("t")) sRetVal = manufacturerType.ToString();
            if (pattern.Equals("u")) sRetVal = manid.ToString();
            if (sRetVal != null) return sRetVal;
            else return "";
        }

        /// <summary>
        /// Each item is reconstructed from its own getXML output with the quantity from
        /// getQuant(1), so its members are re-parsed rather than copied. itemType is forced to
        /// Contact whatever the source type was.
        /// </summary>
        public static Contact[] getContacts(InventoryClass[] upc)
        {
            List<Contact> contacts = new List<Contact>();
            for (int i = 0; i < upc.Length; i++)
            {
                Contact e = new Contact(upc[i].cniframeid, upc[i].getQuant(1), upc[i].UpcNum, upc[i].getXML(), upc[i].itemType);
                e.itemType = InventoryItemType.Contact;
                contacts.Add(e);
            }

            return contacts.ToArray();
        }

        /// <summary>
        /// tags and vals are parallel arrays matched by index. The order differs from getValue, but
        /// each letter maps to the same member in both methods.
        /// </summary>
        public override string getXML()
        {
            string[] tags = new string[14];
            string[] vals = new string[14];
            tags[0] = "a";
            tags[1] = "b";
            tags[2] = "c";
            tags[3] = "e";
            tags[4] = "o";
            tags[5] = "m";
            tags[6] = "n";
            tags[7] = "p";
            tags[8] = "f";
            tags[9] = "g";
            tags[10] = "h";
            tags[11] = "r";
            tags[12] = "t";
            tags[13] = "u";
            vals[0] = manufacturer;
            vals[1] = series;
            vals[2] = name;
            vals[3] = material;
            vals[4] = sprice.ToString();
            vals[5] = pprice.ToString();
            vals[6] = bbprice.ToString();
            vals[7] = notes;
            vals[8] = baseCurve;
            vals[9] = diameter;
            vals[10] = sphere;
            vals[11] = locxml;
            vals[12] = manufacturerType.ToString();
            vals[13] = manid.ToString();
            return CNIcomponent.newXML(tags, vals);
        }
    }
}
