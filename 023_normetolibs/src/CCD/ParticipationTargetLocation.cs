namespace CCD {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
public enum ParticipationTargetLocation {
    
    /// <remarks/>
    LOC,
    
    /// <remarks/>
    DST,
    
    /// <remarks/>
    ELOC,
    
    /// <remarks/>
    ORG,
    
    /// <remarks/>
    RML,
    
    /// <remarks/>
    VIA,
}
}
