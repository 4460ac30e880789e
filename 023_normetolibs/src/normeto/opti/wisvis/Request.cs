using System;
using System.Xml.Serialization;

namespace normeto.opti.wisvis
{
    /// <summary>
    /// A WISVIS order request as stored in a CL request's xml: orders with their shipping and items.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Request
    {
        [XmlElement("Order")]
        public RequestOrder[] Order;
    }

    [Serializable]
    public class RequestOrder
    {
        public RequestOrderShipping Shipping;

        public RequestOrderItem[] Items;
    }

    [Serializable]
    public class RequestOrderShipping
    {
        /// <summary>"Y" ships to the patient.</summary>
        public string ShipToPatient;
        public string Method;
        public RequestOrderShippingAddress Address;
    }

    [Serializable]
    public class RequestOrderShippingAddress
    {
        public string Addressee;
        public string AddressLine1;
        public string AddressLine2;
        public string City;
        public string State;
        public string Zip;
    }

    /// <summary>
    /// WISVIS's answer to a posted order; a type of "Error" means it was refused.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Response
    {
        [XmlAttribute]
        public string type;
    }

    [Serializable]
    public class RequestOrderItem
    {
        public int Quantity;
        public RequestOrderItemProduct Product;
    }

    [Serializable]
    public class RequestOrderItemProduct
    {
        public string upc;
    }
}
