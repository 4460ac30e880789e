namespace normeto.opti.allscript {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class AuditPatientRxInsertRequest : AuditPatientInsertRequest {
        private string rxIDField;
        private AuditAction auditActionIDField;
        private string auditLogPatientIDField;
        private string createdUTCField;
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        public AuditAction AuditActionID {
            get {
                return this.auditActionIDField;
            }
            set {
                this.auditActionIDField = value;
            }
        }
        public string AuditLogPatientID {
            get {
                return this.auditLogPatientIDField;
            }
            set {
                this.auditLogPatientIDField = value;
            }
        }
        public string CreatedUTC {
            get {
                return this.createdUTCField;
            }
            set {
                this.createdUTCField = value;
            }
        }
    }
}
