namespace normeto.opti.allscript {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class GetPatientCCDRequest : ePrescribeSvcRequest {
        private string patientIDField;
        private bool extractAllField;
        private string extractStartDateField;
        private string extractEndDateField;
        private string licenseIDField;
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        public bool ExtractAll {
            get {
                return this.extractAllField;
            }
            set {
                this.extractAllField = value;
            }
        }
        public string ExtractStartDate {
            get {
                return this.extractStartDateField;
            }
            set {
                this.extractStartDateField = value;
            }
        }
        public string ExtractEndDate {
            get {
                return this.extractEndDateField;
            }
            set {
                this.extractEndDateField = value;
            }
        }
        public string LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
    }
}
