// The HL7 v3 family history model (POCG_MT000040UV01, root element FamilyHistory, urn:hl7-org:v3) in the form xsd.exe
// gives it, with only the classes and members the callers use.
namespace normeto.libs.HL7v3 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.FamilyHistory", Namespace="urn:hl7-org:v3")]
    [System.Xml.Serialization.XmlRootAttribute("FamilyHistory", Namespace="urn:hl7-org:v3", IsNullable=false)]
    public partial class POCG_MT000040UV01FamilyHistory {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private TS effectiveTimeField;
        
        private POCG_MT000040UV01Subject5 subjectField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public TS effectiveTime {
            get {
                return this.effectiveTimeField;
            }
            set {
                this.effectiveTimeField = value;
            }
        }

        public POCG_MT000040UV01Subject5 subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Subject5", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Subject5 {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private POCG_MT000040UV01Patient patientField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public POCG_MT000040UV01Patient patient {
            get {
                return this.patientField;
            }
            set {
                this.patientField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Patient", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Patient {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private POCG_MT000040UV01Person patientPersonField;
        
        private POCG_MT000040UV01Subject[] subjectOf2Field;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public POCG_MT000040UV01Person patientPerson {
            get {
                return this.patientPersonField;
            }
            set {
                this.patientPersonField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("subjectOf2")]
        public POCG_MT000040UV01Subject[] subjectOf2 {
            get {
                return this.subjectOf2Field;
            }
            set {
                this.subjectOf2Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Person", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Person {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD administrativeGenderCodeField;
        
        private TS birthTimeField;
        
        private BL deceasedIndField;
        
        private CD[] raceCodeField;
        
        private CD[] ethnicGroupCodeField;
        
        private POCG_MT000040UV01Relative[] relativeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD administrativeGenderCode {
            get {
                return this.administrativeGenderCodeField;
            }
            set {
                this.administrativeGenderCodeField = value;
            }
        }

        public TS birthTime {
            get {
                return this.birthTimeField;
            }
            set {
                this.birthTimeField = value;
            }
        }

        public BL deceasedInd {
            get {
                return this.deceasedIndField;
            }
            set {
                this.deceasedIndField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("raceCode")]
        public CD[] raceCode {
            get {
                return this.raceCodeField;
            }
            set {
                this.raceCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ethnicGroupCode")]
        public CD[] ethnicGroupCode {
            get {
                return this.ethnicGroupCodeField;
            }
            set {
                this.ethnicGroupCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("relative")]
        public POCG_MT000040UV01Relative[] relative {
            get {
                return this.relativeField;
            }
            set {
                this.relativeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Relative", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Relative {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private POCG_MT000040UV01Person relationshipHolderField;
        
        private POCG_MT000040UV01Subject3[] subjectOf1Field;
        
        private POCG_MT000040UV01Subject[] subjectOf2Field;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public POCG_MT000040UV01Person relationshipHolder {
            get {
                return this.relationshipHolderField;
            }
            set {
                this.relationshipHolderField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("subjectOf1")]
        public POCG_MT000040UV01Subject3[] subjectOf1 {
            get {
                return this.subjectOf1Field;
            }
            set {
                this.subjectOf1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("subjectOf2")]
        public POCG_MT000040UV01Subject[] subjectOf2 {
            get {
                return this.subjectOf2Field;
            }
            set {
                this.subjectOf2Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Subject", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Subject {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private object itemField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("clinicalObservation", typeof(POCG_MT000040UV01ClinicalObservation))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Subject3", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Subject3 {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private object itemField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("deceasedEstimatedAge", typeof(POCG_MT000040UV01DeceasedEstimatedAge))]
        [System.Xml.Serialization.XmlElementAttribute("livingEstimatedAge", typeof(POCG_MT000040UV01LivingEstimatedAge))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.Subject4", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01Subject4 {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private POCG_MT000040UV01DataEstimatedAge dataEstimatedAgeField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public POCG_MT000040UV01DataEstimatedAge dataEstimatedAge {
            get {
                return this.dataEstimatedAgeField;
            }
            set {
                this.dataEstimatedAgeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.ClinicalObservation", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01ClinicalObservation {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private POCG_MT000040UV01Subject4 subjectField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public POCG_MT000040UV01Subject4 subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.DataEstimatedAge", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01DataEstimatedAge {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private IVL_REAL valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public IVL_REAL value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.LivingEstimatedAge", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01LivingEstimatedAge {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private IVL_REAL valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public IVL_REAL value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POCG_MT000040UV01.DeceasedEstimatedAge", Namespace="urn:hl7-org:v3")]
    public partial class POCG_MT000040UV01DeceasedEstimatedAge {
        
        private NullFlavor nullFlavorField;
        
        private bool nullFlavorFieldSpecified;
        
        private CD codeField;
        
        private IVL_REAL valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NullFlavor nullFlavor {
            get {
                return this.nullFlavorField;
            }
            set {
                this.nullFlavorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nullFlavorSpecified {
            get {
                return this.nullFlavorFieldSpecified;
            }
            set {
                this.nullFlavorFieldSpecified = value;
            }
        }

        public CD code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public IVL_REAL value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
