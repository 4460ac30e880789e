using System;
using System.Xml.Serialization;

namespace normeto.opti.divopt
{
    /// <summary>
    /// A DIV soft lens order as stored in a CL request's xml.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class CreateOrderRequest
    {
        public SoftLensOrder SoftLensOrder;
    }

    [Serializable]
    public partial class SoftLensOrder
    {
        /// <summary>OFF ships to the office; any other type ships to the patient.</summary>
        public OrderType OrderType;
        public string OrderNumber;
        public string ShippingMethod;
        /// <summary>Null ships to the office.</summary>
        public ShipTo ShipTo;

        public SoftLensOrderItem[] SoftLensOrderItems;
    }

    [Serializable]
    public class ShipTo
    {
        public string Name;
        public string Addr1;
        public string Addr2;
        public string City;
        public string State;
        public string Zip;
    }

    /// <summary>
    /// DIV's answer to a created order: the HTTP status, its message and the order as DIV numbered it.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class CreateOrderResponse
    {
        public int StatusCode;
        public string Message;
        public SoftLensOrder SoftLensOrder;
    }

    [Serializable]
    public class SoftLensOrderItem
    {
        public int Quantity;
        public string UPC;
    }

    [Serializable]
    public enum OrderType
    {
        OFF
    }
}
