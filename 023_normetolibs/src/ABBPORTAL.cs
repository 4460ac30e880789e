using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// An ABB portal order document as stored in a CL request's xml. Item holds the document's body; a purchase
    /// order is a PURCHASE.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ABBPORTAL
    {
        [XmlElement("PURCHASE", typeof(PURCHASE))]
        public object Item;
    }

    [Serializable]
    public class PURCHASE
    {
        public string PATIENT;

        [XmlElement("OrderLine")]
        public PURCHASEOrderLine[] OrderLine;
    }

    [Serializable]
    public class PURCHASEOrderLine
    {
        public int Quantity;
        public string ProductID;
    }
}
