namespace normeto.opti.allscript {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/DataManagerService")]
    public enum CallingApplication {
        
        /// <remarks/>
        FullRegistration,
        
        /// <remarks/>
        PartnerRegistration,
        
        /// <remarks/>
        RegWebService,
        
        /// <remarks/>
        Utilities,
    }
}
