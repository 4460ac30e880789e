namespace normeto.libs.HL7v3.Vocabulary
{
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum RoleStatusCancelled {
        
        /// <remarks/>
        cancelled,
    }
}
