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
        public PatientOrder PatientOrder;
        public ServiceLines ServiceLines;
    }

    [Serializable]
    public class PatientOrder
    {
        public PatientOrderPatient Patient;
    }

    [Serializable]
    public class PatientOrderPatient
    {
        public PatientOrderPatientPerson Person;
    }

    [Serializable]
    public class PatientOrderPatientPerson
    {
        public string First;
        public string Last;
    }

    /// <summary>
    /// CLX's answer to a sent order: the order id and its type, or the errors that refused it.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class CLXResponse
    {
        public string OrderId;
        public string Type;
        public CLXResponseErrors Errors;
    }

    [Serializable]
    public class CLXResponseErrors
    {
        [XmlElement("Error")]
        public string[] Error;

        /// <summary>The error texts, one a line.</summary>
        public override string ToString()
        {
            return Error == null ? "" : string.Join("\r\n", Error);
        }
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
