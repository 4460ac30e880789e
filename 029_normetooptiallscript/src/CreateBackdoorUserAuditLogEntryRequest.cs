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
    public class CreateBackdoorUserAuditLogEntryRequest : ePrescribeSvcRequest {
        private string userIDField;
        private string selectedLicenseIDField;
        private int selectedSiteIDField;
        private string sessionIDField;
        private string appField;
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        public string SelectedLicenseID {
            get {
                return this.selectedLicenseIDField;
            }
            set {
                this.selectedLicenseIDField = value;
            }
        }
        public int SelectedSiteID {
            get {
                return this.selectedSiteIDField;
            }
            set {
                this.selectedSiteIDField = value;
            }
        }
        public string SessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        public string App {
            get {
                return this.appField;
            }
            set {
                this.appField = value;
            }
        }
    }
}
