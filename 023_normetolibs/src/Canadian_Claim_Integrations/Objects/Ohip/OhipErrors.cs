/*
 * XML-serializable shape of a SOAP 1.1 fault. Fault sits in the SOAP envelope namespace and holds
 * faultcode, faultstring and a detail element. detail wraps an EBSFault in the EBS namespace,
 * which carries a code and a message. The child elements declare an empty namespace, so they are
 * read and written unqualified, even though their parents are namespaced.
 */
using System.Xml.Serialization;
using System.Windows.Forms;

namespace normeto.libs.Canadian_Claim_Integrations.Objects.Ohip
{
    /// <summary>
    /// The XmlRoot lets an XmlSerializer for Fault take the fault element as the root of its own
    /// document, not only as part of an envelope.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://schemas.xmlsoap.org/soap/envelope/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://schemas.xmlsoap.org/soap/envelope/", IsNullable = false)]
    public class Fault
    {

        private string faultcodeField;

        private string faultstringField;

        private detail detailField;



        /// <summary>
        /// An empty namespace keeps faultcode unqualified under the namespaced Fault element. A
        /// qualified faultcode would not bind here and would stay null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "")]
        public string faultcode
        {
            get
            {
                return this.faultcodeField;
            }
            set
            {
                this.faultcodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "")]
        public string faultstring
        {
            get
            {
                return this.faultstringField;
            }
            set
            {
                this.faultstringField = value;
            }
        }

        /// <summary>
        /// Null when the fault has no detail element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "")]
        public detail detail
        {
            get
            {
                return this.detailField;
            }
            set
            {
                this.detailField = value;
            }
        }
    }


    /// <summary>
    /// A root attribute with an empty namespace lets detail also be deserialized on its own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute("detail", Namespace = "", IsNullable = false)]
    public class detail
    {

        private EBSFault eBSFaultField;

        /// <summary>
        /// Only this element carries the EBS namespace. Its code and message children below are
        /// unqualified again.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://ebs.health.ontario.ca/")]
        public EBSFault EBSFault
        {
            get
            {
                return this.eBSFaultField;
            }
            set
            {
                this.eBSFaultField = value;
            }
        }
    }


    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://ebs.health.ontario.ca/")]
    [System.Xml.Serialization.XmlRootAttribute("EBSFault", Namespace = "http://ebs.health.ontario.ca/", IsNullable = false)]
    public class EBSFault
    {

        private string codeField;

        private string messageField;



        /// <summary>
        /// Unqualified, like faultcode, so a qualified code element would leave this null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "")]
        public string code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }



        [System.Xml.Serialization.XmlElementAttribute(Namespace = "")]
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }
}
