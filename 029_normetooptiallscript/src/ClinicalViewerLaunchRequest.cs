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
    public class ClinicalViewerLaunchRequest : ePrescribeSvcRequest {
        private string patientIDField;
        private string userNameField;
        private string userFirstNameField;
        private string userLastNameField;
        private string userRoleField;
        private string systemOIDField;
        private string communityURLField;
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        public string UserFirstName {
            get {
                return this.userFirstNameField;
            }
            set {
                this.userFirstNameField = value;
            }
        }
        public string UserLastName {
            get {
                return this.userLastNameField;
            }
            set {
                this.userLastNameField = value;
            }
        }
        public string UserRole {
            get {
                return this.userRoleField;
            }
            set {
                this.userRoleField = value;
            }
        }
        public string SystemOID {
            get {
                return this.systemOIDField;
            }
            set {
                this.systemOIDField = value;
            }
        }
        public string CommunityURL {
            get {
                return this.communityURLField;
            }
            set {
                this.communityURLField = value;
            }
        }
    }
}
