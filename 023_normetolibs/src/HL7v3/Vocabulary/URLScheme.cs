namespace normeto.libs.HL7v3.Vocabulary
{
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum URLScheme {
        
        /// <remarks/>
        cid,
        
        /// <remarks/>
        file,
        
        /// <remarks/>
        ftp,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("hl7-att")]
        hl7att,
        
        /// <remarks/>
        http,
        
        /// <remarks/>
        mailto,
        
        /// <remarks/>
        mllp,
        
        /// <remarks/>
        nfs,
        
        /// <remarks/>
        tel,
        
        /// <remarks/>
        telnet,
    }
}
