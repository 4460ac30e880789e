namespace normeto.libs.HL7v3.Vocabulary
{
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:hl7-org:v3")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum x_ActOrderableOrBillable {
        
        /// <remarks/>
        ACCM,
        
        /// <remarks/>
        ALRT,
        
        /// <remarks/>
        BATTERY,
        
        /// <remarks/>
        CASE,
        
        /// <remarks/>
        CLNTRL,
        
        /// <remarks/>
        CNOD,
        
        /// <remarks/>
        CONC,
        
        /// <remarks/>
        COND,
        
        /// <remarks/>
        DETPOL,
        
        /// <remarks/>
        DGIMG,
        
        /// <remarks/>
        ENC,
        
        /// <remarks/>
        EXP,
        
        /// <remarks/>
        GEN,
        
        /// <remarks/>
        INVSTG,
        
        /// <remarks/>
        LLD,
        
        /// <remarks/>
        LOC,
        
        /// <remarks/>
        OBS,
        
        /// <remarks/>
        OBSCOR,
        
        /// <remarks/>
        OBSSER,
        
        /// <remarks/>
        OUTB,
        
        /// <remarks/>
        PCPR,
        
        /// <remarks/>
        PHN,
        
        /// <remarks/>
        POL,
        
        /// <remarks/>
        POS,
        
        /// <remarks/>
        POSACC,
        
        /// <remarks/>
        POSCOORD,
        
        /// <remarks/>
        PRN,
        
        /// <remarks/>
        PROC,
        
        /// <remarks/>
        RLD,
        
        /// <remarks/>
        ROIBND,
        
        /// <remarks/>
        ROIOVL,
        
        /// <remarks/>
        RTRD,
        
        /// <remarks/>
        SBADM,
        
        /// <remarks/>
        SBEXT,
        
        /// <remarks/>
        SEQ,
        
        /// <remarks/>
        SEQVAR,
        
        /// <remarks/>
        SFWL,
        
        /// <remarks/>
        SIT,
        
        /// <remarks/>
        SPCOBS,
        
        /// <remarks/>
        SPECCOLLECT,
        
        /// <remarks/>
        STN,
        
        /// <remarks/>
        SUP,
        
        /// <remarks/>
        TRD,
        
        /// <remarks/>
        TRNS,
        
        /// <remarks/>
        VERIF,
    }
}
