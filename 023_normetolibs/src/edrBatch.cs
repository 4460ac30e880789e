using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// An EDR order batch as stored in a CL request's xml: orders, each with a package of order lines and a ship-to.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class edrBatch
    {
        [XmlElement("order")]
        public edrBatchOrder[] order;
    }

    [Serializable]
    public class edrBatchOrder
    {
        public edrBatchOrderPackage package;
    }

    [Serializable]
    public class edrBatchOrderPackage
    {
        public edrBatchOrderPackageShipTo shipTo;

        [XmlElement("orderLine")]
        public edrBatchOrderPackageOrderLine[] orderLine;
    }

    [Serializable]
    public class edrBatchOrderPackageShipTo
    {
        /// <summary>"P" ships to the patient.</summary>
        public string shipToType;
    }

    [Serializable]
    public class edrBatchOrderPackageOrderLine
    {
        public int qty;
        public string upc;
    }
}
