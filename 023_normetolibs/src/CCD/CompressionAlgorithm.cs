namespace CCD {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
public enum CompressionAlgorithm {
    
    /// <remarks/>
    DF,
    
    /// <remarks/>
    GZ,
    
    /// <remarks/>
    Z,
    
    /// <remarks/>
    ZL,
}
}
