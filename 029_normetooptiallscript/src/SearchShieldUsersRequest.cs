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
    public class SearchShieldUsersRequest : ePrescribeSvcRequest {
        private string accountIDField;
        private System.Nullable<ConnectionStringPointer> accountDBIDField;
        private ApplicationEnum applicationField;
        private FilterTypeEnumSearchUsers filterTypeSearchUserField;
        private string legacyUserNameFilterValueField;
        private int pageSizeField;
        private int pageIndexField;
        private string tenantFilterValueField;
        private bool isRolesRequiredField;
        private string licenseIDField;
        private string firstNameField;
        private string lastNameField;
        private ShieldUserStatus userStatusField;
        public string AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ConnectionStringPointer> AccountDBID {
            get {
                return this.accountDBIDField;
            }
            set {
                this.accountDBIDField = value;
            }
        }
        public ApplicationEnum Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        public FilterTypeEnumSearchUsers FilterTypeSearchUser {
            get {
                return this.filterTypeSearchUserField;
            }
            set {
                this.filterTypeSearchUserField = value;
            }
        }
        public string LegacyUserNameFilterValue {
            get {
                return this.legacyUserNameFilterValueField;
            }
            set {
                this.legacyUserNameFilterValueField = value;
            }
        }
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
        public int PageIndex {
            get {
                return this.pageIndexField;
            }
            set {
                this.pageIndexField = value;
            }
        }
        public string TenantFilterValue {
            get {
                return this.tenantFilterValueField;
            }
            set {
                this.tenantFilterValueField = value;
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
        public string LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public ShieldUserStatus userStatus {
            get {
                return this.userStatusField;
            }
            set {
                this.userStatusField = value;
            }
        }
    }
}
