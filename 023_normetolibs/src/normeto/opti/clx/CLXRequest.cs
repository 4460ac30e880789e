using System;
using System.Xml.Serialization;

namespace normeto.opti.clx
{
    /// <summary>
    /// A CLX order request as stored in a CL request's xml: its service lines, each a lens, a quantity and a UPC.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class CLXRequest
    {
        public ServiceLines ServiceLines;
    }

    [Serializable]
    public class ServiceLines
    {
        [XmlElement("ServiceLine")]
        public ServiceLine[] ServiceLine;
    }

    [Serializable]
    public class ServiceLine
    {
        public int Quantity;
        public ServiceLineLens Lens;
        public string UPC;
    }

    [Serializable]
    public class ServiceLineLens
    {
        public string Product;
    }
}
