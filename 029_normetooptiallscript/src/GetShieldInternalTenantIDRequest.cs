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
    public class GetShieldInternalTenantIDRequest : ePrescribeSvcRequest {
        private ApplicationEnum applicationEnumField;
        private string accountIDField;
        public ApplicationEnum ApplicationEnum {
            get {
                return this.applicationEnumField;
            }
            set {
                this.applicationEnumField = value;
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
    }
}
