namespace normeto.audio.himsa {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Patient", Namespace="", IsNullable=false)]
    public partial class AudioPatient
    {
        private PatientSessionsSession[] sessionsField;
        private string patientNoField;
        private string activePatientField;
        private string patientGUIDField;
        private string createDateField;
        private string userInitialsField;
        private string firstNameField;
        private string lastNameField;
        private string genderField;
        private string address1Field;
        private string zipField;
        private string cityField;
        private string birthdayField;
        private string backEndSystemPatientIdField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Session", typeof(PatientSessionsSession), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public PatientSessionsSession[] Sessions {
            get {
                return this.sessionsField;
            }
            set {
                this.sessionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PatientNo {
            get {
                return this.patientNoField;
            }
            set {
                this.patientNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActivePatient {
            get {
                return this.activePatientField;
            }
            set {
                this.activePatientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PatientGUID {
            get {
                return this.patientGUIDField;
            }
            set {
                this.patientGUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BirthDate
        {
            get
            {
                return this.birthdayField;
            }
            set
            {
                this.birthdayField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserInitials {
            get {
                return this.userInitialsField;
            }
            set {
                this.userInitialsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BackEndSystemPatientId {
            get {
                return this.backEndSystemPatientIdField;
            }
            set {
                this.backEndSystemPatientIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PatientSessionsSession {
        
        private PatientSessionsSessionAction[] actionField;
        
        private string createDateField;
        
        [System.Xml.Serialization.XmlElementAttribute("Action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PatientSessionsSessionAction[] Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PatientSessionsSessionAction {
        
        private string publicDataField;
        
        private string privateDataField;
        
        private string uniqueIdField;
        
        private string userInitialsField;
        
        private string createDateField;
        
        private string moduleIdField;
        
        private string descriptionField;
        
        private string lastModifiedDateField;
        
        private string dataTypeCodeField;
        
        private string dataFmtCodeStdField;
        
        private string dataFmtCodePrivField;
        
        private string devTypeCodeField;
        
        private string hiddenField;
        
        private string removedField;
        
        private string isArchivedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PublicData {
            get {
                return this.publicDataField;
            }
            set {
                this.publicDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrivateData {
            get {
                return this.privateDataField;
            }
            set {
                this.privateDataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserInitials {
            get {
                return this.userInitialsField;
            }
            set {
                this.userInitialsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CreateDate {
            get {
                return this.createDateField;
            }
            set {
                this.createDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModuleId {
            get {
                return this.moduleIdField;
            }
            set {
                this.moduleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastModifiedDate {
            get {
                return this.lastModifiedDateField;
            }
            set {
                this.lastModifiedDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataTypeCode {
            get {
                return this.dataTypeCodeField;
            }
            set {
                this.dataTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataFmtCodeStd {
            get {
                return this.dataFmtCodeStdField;
            }
            set {
                this.dataFmtCodeStdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataFmtCodePriv {
            get {
                return this.dataFmtCodePrivField;
            }
            set {
                this.dataFmtCodePrivField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DevTypeCode {
            get {
                return this.devTypeCodeField;
            }
            set {
                this.devTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Removed {
            get {
                return this.removedField;
            }
            set {
                this.removedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsArchived {
            get {
                return this.isArchivedField;
            }
            set {
                this.isArchivedField = value;
            }
        }
    }
}
