namespace normeto.libs.HL7v3 {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:hl7-org:v3")]
    public class II : ANY {

        private string rootField;

        private string extensionField;

        private string identifierNameField;

        private bool displayableField;

        private bool displayableFieldSpecified;

        private IdentifierScope scopeField;

        private bool scopeFieldSpecified;

        private IdentifierReliability reliabilityField;

        private bool reliabilityFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string root {
            get {
                return this.rootField;
            }
            set {
                this.rootField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string identifierName {
            get {
                return this.identifierNameField;
            }
            set {
                this.identifierNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool displayable {
            get {
                return this.displayableField;
            }
            set {
                this.displayableField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool displayableSpecified {
            get {
                return this.displayableFieldSpecified;
            }
            set {
                this.displayableFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IdentifierScope scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scopeSpecified {
            get {
                return this.scopeFieldSpecified;
            }
            set {
                this.scopeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IdentifierReliability reliability {
            get {
                return this.reliabilityField;
            }
            set {
                this.reliabilityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reliabilitySpecified {
            get {
                return this.reliabilityFieldSpecified;
            }
            set {
                this.reliabilityFieldSpecified = value;
            }
        }
    }
}
