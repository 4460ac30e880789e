using System;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// An ABB portal order document as stored in a CL request's xml. Item holds the document's body; a purchase
    /// order is a PURCHASE, the portal's answer a RESPONSE.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ABBPORTAL
    {
        [XmlElement("PURCHASE", typeof(PURCHASE))]
        [XmlElement("RESPONSE", typeof(RESPONSE))]
        public object Item;
    }

    [Serializable]
    public class PURCHASE
    {
        public string CustomerID;
        public string CustomerBuyer;
        public string CustomerIDShipTo;
        public string PartnerCustomerID;
        public string PartnerTrackingID;
        public string RequestedShippingMethod;
        public string PATIENT;
        /// <summary>Where the order goes; null ships to the customer's own address.</summary>
        public DELIVERY DELIVERY;

        [XmlElement("OrderLine")]
        public PURCHASEOrderLine[] OrderLine;
    }

    [Serializable]
    public class PURCHASEOrderLine
    {
        public int Quantity;
        public string ProductID;
    }

    [Serializable]
    public class DELIVERY
    {
        public string Addressee;
        public PostalAddressType ADDRESS;
        public string Telephone;
    }

    [Serializable]
    public class PostalAddressType
    {
        public string AddressLine1;
        public string AddressLine2;
        public string City;
        public string StateCode;
        public string PostalCode;
    }

    /// <summary>
    /// The portal's answer to a submitted PURCHASE: the accepted orders (DATASET) or the events that stopped it
    /// (EVENTSET).
    /// </summary>
    [Serializable]
    public class RESPONSE
    {
        public DATASET DATASET;
        public EVENTSET EVENTSET;
    }

    [Serializable]
    public class DATASET
    {
        [XmlElement("ORDER", typeof(ORDER))]
        public object[] Items;
    }

    [Serializable]
    public class EVENTSET
    {
    }

    [Serializable]
    public class ORDER
    {
        public string OrderID;
        public string OrderStatus;

        [XmlElement("INVOICE")]
        public ORDERINVOICE[] INVOICES;
    }

    [Serializable]
    public class ORDERINVOICE
    {
        public string InvoiceID;
    }
}
