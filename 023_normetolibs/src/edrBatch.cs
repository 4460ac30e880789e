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

    /// <summary>
    /// The document EDR receives: one or more batches.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class EDRBatch
    {
        [XmlElement("edrBatch")]
        public edrBatch[] Items;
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
        public string requestedShipMethod;

        [XmlElement("orderLine")]
        public edrBatchOrderPackageOrderLine[] orderLine;
    }

    [Serializable]
    public class edrBatchOrderPackageShipTo
    {
        /// <summary>"P" ships to the patient.</summary>
        public string shipToType;
        public string addressee;
        public string addressLine1;
        public string addressLine2;
        public string city;
        public string stateCode;
        public string postalCode;
    }

    [Serializable]
    public class edrBatchOrderPackageOrderLine
    {
        public string poLineId;
        public int qty;
        public string upc;
    }
}
