/*
 * Declares the XML-serializable types and two enums of the Direct configuration store, each bound
 * by its XmlType attribute to the config store's XML namespace so that serialized messages carry
 * that namespace.
 */
namespace normeto.opti.direct {
    using System.Xml.Serialization;

    /// <remarks>Data types of the Direct configuration service; the proxies pass them through and the program reads no member.</remarks>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Address {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Anchor {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Bundle {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Certificate {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class DnsRecord {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Domain {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class Mdn {
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public partial class CertificateGetOptions {
    }

    /// <summary>
    /// No member has an explicit value, so New is 0, Enabled 1 and Disabled 2. XmlSerializer writes
    /// the member name rather than the number, so renaming a member changes the serialized text.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public enum EntityStatus {
        New,
        Enabled,
        Disabled,
    }

    /// <summary>
    /// The values are the DNS resource record type codes, so casting a numeric record type such as
    /// 15 gives MX. As with EntityStatus, XmlSerializer writes the member name, not the number.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:directproject:config/store/082010")]
    public enum DnsStandardRecordType {
        A = 1,
        NS = 2,
        CNAME = 5,
        SOA = 6,
        PTR = 12,
        MX = 15,
        TXT = 16,
        AAAA = 28,
        SRV = 33,
        CERT = 37,
    }
}
