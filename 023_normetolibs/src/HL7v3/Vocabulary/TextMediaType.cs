namespace normeto.libs.HL7v3.Vocabulary
{
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum TextMediaType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/html")]
        texthtml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/plain")]
        textplain,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/rtf")]
        textrtf,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/sgml")]
        textsgml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/x-hl7-ft")]
        textxhl7ft,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/x-hl7-text+xml")]
        textxhl7textxml,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("text/xml")]
        textxml,
    }
}
