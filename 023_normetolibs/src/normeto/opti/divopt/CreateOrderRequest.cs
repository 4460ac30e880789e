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
    public class SoftLensOrder
    {
        /// <summary>OFF ships to the office; any other type ships to the patient.</summary>
        public OrderType OrderType;

        public SoftLensOrderItem[] SoftLensOrderItems;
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
