namespace normeto.opti.allscript {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class GetUsersFromePrescribeRequest : ePrescribeSvcRequest {
        private string accountIDField;
        private string licenseIDField;
        private System.Nullable<ConnectionStringPointer> dBIDField;
        private bool isRolesRequiredField;
        private bool retrieveFullUserDetailsField;
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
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
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ConnectionStringPointer> DBID {
            get {
                return this.dBIDField;
            }
            set {
                this.dBIDField = value;
            }
        }
        public bool IsRolesRequired {
            get {
                return this.isRolesRequiredField;
            }
            set {
                this.isRolesRequiredField = value;
            }
        }
        public bool RetrieveFullUserDetails {
            get {
                return this.retrieveFullUserDetailsField;
            }
            set {
                this.retrieveFullUserDetailsField = value;
            }
        }
    }
}
