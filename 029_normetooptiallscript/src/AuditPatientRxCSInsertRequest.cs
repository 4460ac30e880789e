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
    public class AuditPatientRxCSInsertRequest : AuditPatientInsertRequest {
        private long auditLogPatientRxIDField;
        private bool isSuccessfulField;
        private string createdUTCField;
        public long AuditLogPatientRxID {
            get {
                return this.auditLogPatientRxIDField;
            }
            set {
                this.auditLogPatientRxIDField = value;
            }
        }
        public bool IsSuccessful {
            get {
                return this.isSuccessfulField;
            }
            set {
                this.isSuccessfulField = value;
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
