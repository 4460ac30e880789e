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
    public class GetStateLicenseAndDeaExpiryDateForUserRequest : ePrescribeSvcRequest {
        private System.Guid userGuidField;
        private string practiseStateField;
        public System.Guid UserGuid {
            get {
                return this.userGuidField;
            }
            set {
                this.userGuidField = value;
            }
        }
        public string PractiseState {
            get {
                return this.practiseStateField;
            }
            set {
                this.practiseStateField = value;
            }
        }
    }
}
