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
    public class GetFailedScriptsRequest : ePrescribeSvcRequest {
        private System.Guid licenseIDField;
        private System.DateTime fromDateTimeUTCField;
        public System.Guid LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        public System.DateTime FromDateTimeUTC {
            get {
                return this.fromDateTimeUTCField;
            }
            set {
                this.fromDateTimeUTCField = value;
            }
        }
    }
}
