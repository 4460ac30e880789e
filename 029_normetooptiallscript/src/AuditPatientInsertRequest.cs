namespace normeto.opti.allscript {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxCSInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxInsertRequest))]
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class AuditPatientInsertRequest : AuditInsertRequest {
        private string patientIDField;
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
    }
}
