namespace normeto.opti.allscript {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditLicenseInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditUserInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxCSInsertRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuditPatientRxInsertRequest))]
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class AuditInsertRequest : ePrescribeSvcRequest {
        private AuditAction auditActionField;
        private ePrescribeApplication applicationIDField;
        private string licenseIDField;
        private string accountIDField;
        private string userIDField;
        private string iPAddressField;
        public AuditAction AuditAction {
            get {
                return this.auditActionField;
            }
            set {
                this.auditActionField = value;
            }
        }
        public ePrescribeApplication ApplicationID {
            get {
                return this.applicationIDField;
            }
            set {
                this.applicationIDField = value;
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
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
    }
}
