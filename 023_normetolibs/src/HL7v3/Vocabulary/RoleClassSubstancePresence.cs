namespace normeto.libs.HL7v3.Vocabulary
{
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum RoleClassSubstancePresence {
        
        /// <remarks/>
        CONT,
        
        /// <remarks/>
        INGR,
        
        /// <remarks/>
        ACTI,
        
        /// <remarks/>
        ACTIB,
        
        /// <remarks/>
        ACTIM,
        
        /// <remarks/>
        ACTIR,
        
        /// <remarks/>
        ADJV,
        
        /// <remarks/>
        ADTV,
        
        /// <remarks/>
        BASE,
        
        /// <remarks/>
        IACT,
        
        /// <remarks/>
        COLR,
        
        /// <remarks/>
        FLVR,
        
        /// <remarks/>
        PRSV,
        
        /// <remarks/>
        STBL,
        
        /// <remarks/>
        MECH,
        
        /// <remarks/>
        LOCE,
        
        /// <remarks/>
        STOR,
        
        /// <remarks/>
        PART,
        
        /// <remarks/>
        ACTM,
    }
}
