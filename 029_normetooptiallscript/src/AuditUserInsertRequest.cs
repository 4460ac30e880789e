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
    public class AuditUserInsertRequest : AuditInsertRequest {
        private string userIDActionPerformedOnField;
        public string UserIDActionPerformedOn {
            get {
                return this.userIDActionPerformedOnField;
            }
            set {
                this.userIDActionPerformedOnField = value;
            }
        }
    }
}
