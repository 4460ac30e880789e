/*
 * XML-serializable shapes for the eligibility response and the web-service inquiry. The response
 * element types are marked as anonymous, inline types of their parent elements, and carry the
 * subscriber's benefit array and a message's text content. The web-service types live in the
 * GatewayEDI.WebServices XML namespace and carry the validation messages and an outcome code.
 */
using System;
using System.Xml.Serialization;

namespace normeto.opti.gateway
{
    // The response and inquiry types that GatewayEligibilityResponse and WSEligibilityResponse name,
    // written from their use there (xsd/wsdl shapes: only the members the code reads).

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseInforeceiver
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseInfosource
    {
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseSubscriber
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("benefit", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public eligibilityresponseSubscriberBenefit[] benefit { get; set; }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class eligibilityresponseSubscriberBenefitMessage
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlTypeAttribute(Namespace = "GatewayEDI.WebServices")]
    public class ValidationFailureCollection
    {
        /// <remarks/>
        public string[] AllMessages { get; set; }
    }

    /// <remarks/>
    [Serializable()]
    [XmlTypeAttribute(Namespace = "GatewayEDI.WebServices")]
    public enum SuccessCode
    {
        /// <summary>
        /// XmlSerializer maps these members by name, so renaming one breaks reading the service's
        /// value; Success is also the default (0) of a new field.
        /// </summary>
        Success,
        ValidationFailure,
        PayerTimeout,
        PayerNotSupported,
        SystemError,
    }

    /// <remarks/>
    [Serializable()]
    [XmlTypeAttribute(Namespace = "GatewayEDI.WebServices")]
    public class WSEligibilityInquiry
    {
    }
}
