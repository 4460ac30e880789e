using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// The ORDER element of an OGPMESSAGE: its id, shipping and line items.
    /// </summary>
    [Serializable]
    public class MESSAGEORDER
    {
        public string ID;
        public MESSAGEORDERSHIPPING SHIPPING;

        public OGPITEM[] LINE_ITEMS;
    }

    [Serializable]
    public class MESSAGEORDERSHIPPING
    {
        /// <summary>"Y" ships direct to the patient.</summary>
        public string DTP;
        public string SHIP_METH;
        public MESSAGEORDERSHIPPINGADDRESS ADDRESS;
    }

    [Serializable]
    public class MESSAGEORDERSHIPPINGADDRESS
    {
        public string ADDR_LINE1;
        public string ADDR_LINE2;
        public string CITY;
        public string STATE;
        public string ZIP;
    }

    /// <summary>
    /// One line item of an OGP order.
    /// </summary>
    [Serializable]
    public class OGPITEM
    {
        public sbyte LINE_NO;
        public int LINE_ID;
        public string PATIENT;
        public string UPC;
        public int QTY;
    }
}
