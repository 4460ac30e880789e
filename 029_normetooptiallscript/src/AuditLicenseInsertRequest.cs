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
    public class AuditLicenseInsertRequest : AuditInsertRequest {
        private int siteIDActionPerformedOnField;
        public int SiteIDActionPerformedOn {
            get {
                return this.siteIDActionPerformedOnField;
            }
            set {
                this.siteIDActionPerformedOnField = value;
            }
        }
    }
}
