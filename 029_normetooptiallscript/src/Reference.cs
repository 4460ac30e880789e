namespace normeto.opti.allscript {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class ECouponDetailLiteModel {
        
        private string eCouponDetailIDField;
        
        private string rxIDField;
        
        private string activityIDField;
        
        private string offerImageURLField;
        
        /// <remarks/>
        public string ECouponDetailID {
            get {
                return this.eCouponDetailIDField;
            }
            set {
                this.eCouponDetailIDField = value;
            }
        }
        
        /// <remarks/>
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        
        /// <remarks/>
        public string ActivityID {
            get {
                return this.activityIDField;
            }
            set {
                this.activityIDField = value;
            }
        }
        
        /// <remarks/>
        public string OfferImageURL {
            get {
                return this.offerImageURLField;
            }
            set {
                this.offerImageURLField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class ECouponDetailModel {
        
        private long eCouponDetailIDField;
        
        private string rxIDField;
        
        private string activityIDField;
        
        private string issuerField;
        
        private string offerIDField;
        
        private string offerNameField;
        
        private string offerImageURLField;
        
        private string offerURLField;
        
        private System.DateTime offerCancelDateTimeField;
        
        private string pharmacyNotesField;
        
        private string prescribingURLField;
        
        private string binField;
        
        private string pcnField;
        
        private string groupField;
        
        private string externalIDField;
        
        private System.DateTime createdUTCField;
        
        /// <remarks/>
        public long ECouponDetailID {
            get {
                return this.eCouponDetailIDField;
            }
            set {
                this.eCouponDetailIDField = value;
            }
        }
        
        /// <remarks/>
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        
        /// <remarks/>
        public string ActivityID {
            get {
                return this.activityIDField;
            }
            set {
                this.activityIDField = value;
            }
        }
        
        /// <remarks/>
        public string Issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }
        
        /// <remarks/>
        public string OfferID {
            get {
                return this.offerIDField;
            }
            set {
                this.offerIDField = value;
            }
        }
        
        /// <remarks/>
        public string OfferName {
            get {
                return this.offerNameField;
            }
            set {
                this.offerNameField = value;
            }
        }
        
        /// <remarks/>
        public string OfferImageURL {
            get {
                return this.offerImageURLField;
            }
            set {
                this.offerImageURLField = value;
            }
        }
        
        /// <remarks/>
        public string OfferURL {
            get {
                return this.offerURLField;
            }
            set {
                this.offerURLField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime OfferCancelDateTime {
            get {
                return this.offerCancelDateTimeField;
            }
            set {
                this.offerCancelDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public string PharmacyNotes {
            get {
                return this.pharmacyNotesField;
            }
            set {
                this.pharmacyNotesField = value;
            }
        }
        
        /// <remarks/>
        public string PrescribingURL {
            get {
                return this.prescribingURLField;
            }
            set {
                this.prescribingURLField = value;
            }
        }
        
        /// <remarks/>
        public string Bin {
            get {
                return this.binField;
            }
            set {
                this.binField = value;
            }
        }
        
        /// <remarks/>
        public string Pcn {
            get {
                return this.pcnField;
            }
            set {
                this.pcnField = value;
            }
        }
        
        /// <remarks/>
        public string Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
        
        /// <remarks/>
        public string ExternalID {
            get {
                return this.externalIDField;
            }
            set {
                this.externalIDField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreatedUTC {
            get {
                return this.createdUTCField;
            }
            set {
                this.createdUTCField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class ShieldTraitInfo {
        
        private ShieldTraitName traitNameField;
        
        private ShieldTraitValue traitValueEnumField;
        
        private string traitValueStringField;
        
        private ShieldTraitValueType traitValueTypeField;
        
        private bool userMaySetField;
        
        /// <remarks/>
        public ShieldTraitName TraitName {
            get {
                return this.traitNameField;
            }
            set {
                this.traitNameField = value;
            }
        }
        
        /// <remarks/>
        public ShieldTraitValue TraitValueEnum {
            get {
                return this.traitValueEnumField;
            }
            set {
                this.traitValueEnumField = value;
            }
        }
        
        /// <remarks/>
        public string TraitValueString {
            get {
                return this.traitValueStringField;
            }
            set {
                this.traitValueStringField = value;
            }
        }
        
        /// <remarks/>
        public ShieldTraitValueType TraitValueType {
            get {
                return this.traitValueTypeField;
            }
            set {
                this.traitValueTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool UserMaySet {
            get {
                return this.userMaySetField;
            }
            set {
                this.userMaySetField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Medication))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class BasicMedication {
        
        private string nameField;
        
        private string routeOfAdminCodeField;
        
        private string dosageFormCodeField;
        
        private string strengthField;
        
        private string strengthUOMField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string RouteOfAdminCode {
            get {
                return this.routeOfAdminCodeField;
            }
            set {
                this.routeOfAdminCodeField = value;
            }
        }
        
        /// <remarks/>
        public string DosageFormCode {
            get {
                return this.dosageFormCodeField;
            }
            set {
                this.dosageFormCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }
        
        /// <remarks/>
        public string StrengthUOM {
            get {
                return this.strengthUOMField;
            }
            set {
                this.strengthUOMField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Medication : BasicMedication {
        
        private string dDIField;
        
        private string medicationNameField;
        
        private string routeOfAdminField;
        
        private string dosageFormField;
        
        private string strengthCompleteField;
        
        private string bioEquivalenceCodeField;
        
        private string controlledSubstanceCodeField;
        
        private string efficacyCodeField;
        
        private string legendCodeField;
        
        private string genericCodeField;
        
        private string brandNameCodeField;
        
        private string nameSourceCodeField;
        
        private string gPIField;
        
        private string kDCField;
        
        private string newDDIField;
        
        private string screenFlagField;
        
        private string kDCFlagField;
        
        private string transactionCodeField;
        
        private string levelOfPreferednessField;
        
        private string formularyStatusField;
        
        private string isOTCField;
        
        /// <remarks/>
        public string DDI {
            get {
                return this.dDIField;
            }
            set {
                this.dDIField = value;
            }
        }
        
        /// <remarks/>
        public string MedicationName {
            get {
                return this.medicationNameField;
            }
            set {
                this.medicationNameField = value;
            }
        }
        
        /// <remarks/>
        public string RouteOfAdmin {
            get {
                return this.routeOfAdminField;
            }
            set {
                this.routeOfAdminField = value;
            }
        }
        
        /// <remarks/>
        public string DosageForm {
            get {
                return this.dosageFormField;
            }
            set {
                this.dosageFormField = value;
            }
        }
        
        /// <remarks/>
        public string StrengthComplete {
            get {
                return this.strengthCompleteField;
            }
            set {
                this.strengthCompleteField = value;
            }
        }
        
        /// <remarks/>
        public string BioEquivalenceCode {
            get {
                return this.bioEquivalenceCodeField;
            }
            set {
                this.bioEquivalenceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ControlledSubstanceCode {
            get {
                return this.controlledSubstanceCodeField;
            }
            set {
                this.controlledSubstanceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string EfficacyCode {
            get {
                return this.efficacyCodeField;
            }
            set {
                this.efficacyCodeField = value;
            }
        }
        
        /// <remarks/>
        public string LegendCode {
            get {
                return this.legendCodeField;
            }
            set {
                this.legendCodeField = value;
            }
        }
        
        /// <remarks/>
        public string GenericCode {
            get {
                return this.genericCodeField;
            }
            set {
                this.genericCodeField = value;
            }
        }
        
        /// <remarks/>
        public string BrandNameCode {
            get {
                return this.brandNameCodeField;
            }
            set {
                this.brandNameCodeField = value;
            }
        }
        
        /// <remarks/>
        public string NameSourceCode {
            get {
                return this.nameSourceCodeField;
            }
            set {
                this.nameSourceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string GPI {
            get {
                return this.gPIField;
            }
            set {
                this.gPIField = value;
            }
        }
        
        /// <remarks/>
        public string KDC {
            get {
                return this.kDCField;
            }
            set {
                this.kDCField = value;
            }
        }
        
        /// <remarks/>
        public string NewDDI {
            get {
                return this.newDDIField;
            }
            set {
                this.newDDIField = value;
            }
        }
        
        /// <remarks/>
        public string ScreenFlag {
            get {
                return this.screenFlagField;
            }
            set {
                this.screenFlagField = value;
            }
        }
        
        /// <remarks/>
        public string KDCFlag {
            get {
                return this.kDCFlagField;
            }
            set {
                this.kDCFlagField = value;
            }
        }
        
        /// <remarks/>
        public string TransactionCode {
            get {
                return this.transactionCodeField;
            }
            set {
                this.transactionCodeField = value;
            }
        }
        
        /// <remarks/>
        public string LevelOfPreferedness {
            get {
                return this.levelOfPreferednessField;
            }
            set {
                this.levelOfPreferednessField = value;
            }
        }
        
        /// <remarks/>
        public string FormularyStatus {
            get {
                return this.formularyStatusField;
            }
            set {
                this.formularyStatusField = value;
            }
        }
        
        /// <remarks/>
        public string IsOTC {
            get {
                return this.isOTCField;
            }
            set {
                this.isOTCField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class DenialReason {
        
        private string idField;
        
        private string nameField;
        
        private PrescriptionTaskType1 taskTypeField;
        
        /// <remarks/>
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public PrescriptionTaskType1 TaskType {
            get {
                return this.taskTypeField;
            }
            set {
                this.taskTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class OTPForm {
        
        private bool allowsRequestField;
        
        private string descriptionField;
        
        private string deviceTypeField;
        
        private string displayNameField;
        
        private string formIdField;
        
        private string subTypeField;
        
        private string typeField;
        
        private OtpType erxOtpTypeField;
        
        /// <remarks/>
        public bool AllowsRequest {
            get {
                return this.allowsRequestField;
            }
            set {
                this.allowsRequestField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string DeviceType {
            get {
                return this.deviceTypeField;
            }
            set {
                this.deviceTypeField = value;
            }
        }
        
        /// <remarks/>
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        /// <remarks/>
        public string FormId {
            get {
                return this.formIdField;
            }
            set {
                this.formIdField = value;
            }
        }
        
        /// <remarks/>
        public string SubType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public OtpType ErxOtpType {
            get {
                return this.erxOtpTypeField;
            }
            set {
                this.erxOtpTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class DiagnosisModel {
        
        private string termField;
        
        private string termUIDField;
        
        private string iCD9CMField;
        
        private string iCD10CMField;
        
        private string sNOMEDCTField;
        
        /// <remarks/>
        public string Term {
            get {
                return this.termField;
            }
            set {
                this.termField = value;
            }
        }
        
        /// <remarks/>
        public string TermUID {
            get {
                return this.termUIDField;
            }
            set {
                this.termUIDField = value;
            }
        }
        
        /// <remarks/>
        public string ICD9CM {
            get {
                return this.iCD9CMField;
            }
            set {
                this.iCD9CMField = value;
            }
        }
        
        /// <remarks/>
        public string ICD10CM {
            get {
                return this.iCD10CMField;
            }
            set {
                this.iCD10CMField = value;
            }
        }
        
        /// <remarks/>
        public string SNOMEDCT {
            get {
                return this.sNOMEDCTField;
            }
            set {
                this.sNOMEDCTField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RxInfoDetailLiteModel {
        
        private string rxInfoDetailsIDField;
        
        private string issuerField;
        
        private string activityIDField;
        
        /// <remarks/>
        public string RxInfoDetailsID {
            get {
                return this.rxInfoDetailsIDField;
            }
            set {
                this.rxInfoDetailsIDField = value;
            }
        }
        
        /// <remarks/>
        public string Issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }
        
        /// <remarks/>
        public string ActivityID {
            get {
                return this.activityIDField;
            }
            set {
                this.activityIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RuleAgentID {
        
        private string ruleAgentField;
        
        private bool enrolledField;
        
        /// <remarks/>
        public string RuleAgent {
            get {
                return this.ruleAgentField;
            }
            set {
                this.ruleAgentField = value;
            }
        }
        
        /// <remarks/>
        public bool Enrolled {
            get {
                return this.enrolledField;
            }
            set {
                this.enrolledField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class ClinicalMessage {
        
        private int idField;
        
        private int importRawMessageIDField;
        
        private ClinicalMessageType messageTypeField;
        
        private ClinicalMessageLastAction messageLastActionField;
        
        private string internalIDField;
        
        private string subjectField;
        
        private string patientIDField;
        
        private string patientLastNameField;
        
        private string patientFirstNameField;
        
        private System.DateTime patientDOBField;
        
        private string patientCityField;
        
        private string patientStateField;
        
        private string patientZipField;
        
        private string patientGenderField;
        
        private string patientPhoneField;
        
        private string patientPBMIDField;
        
        private string providerIDField;
        
        private string providerLastNameField;
        
        private string providerFirstNameField;
        
        private string providerMiddleNameField;
        
        private string providerNPIField;
        
        private string licenseIDField;
        
        private Pharmacy pharmacyField;
        
        private string nDCCodeField;
        
        private string medicationNameField;
        
        private string strengthField;
        
        private string dosageFormField;
        
        private int quantityField;
        
        private int daysSupplyField;
        
        private System.DateTime lastFillDateField;
        
        private System.DateTime expectedRefillDateField;
        
        private System.DateTime createdUTCField;
        
        /// <remarks/>
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int ImportRawMessageID {
            get {
                return this.importRawMessageIDField;
            }
            set {
                this.importRawMessageIDField = value;
            }
        }
        
        /// <remarks/>
        public ClinicalMessageType MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        /// <remarks/>
        public ClinicalMessageLastAction MessageLastAction {
            get {
                return this.messageLastActionField;
            }
            set {
                this.messageLastActionField = value;
            }
        }
        
        /// <remarks/>
        public string InternalID {
            get {
                return this.internalIDField;
            }
            set {
                this.internalIDField = value;
            }
        }
        
        /// <remarks/>
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        /// <remarks/>
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        /// <remarks/>
        public string PatientLastName {
            get {
                return this.patientLastNameField;
            }
            set {
                this.patientLastNameField = value;
            }
        }
        
        /// <remarks/>
        public string PatientFirstName {
            get {
                return this.patientFirstNameField;
            }
            set {
                this.patientFirstNameField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime PatientDOB {
            get {
                return this.patientDOBField;
            }
            set {
                this.patientDOBField = value;
            }
        }
        
        /// <remarks/>
        public string PatientCity {
            get {
                return this.patientCityField;
            }
            set {
                this.patientCityField = value;
            }
        }
        
        /// <remarks/>
        public string PatientState {
            get {
                return this.patientStateField;
            }
            set {
                this.patientStateField = value;
            }
        }
        
        /// <remarks/>
        public string PatientZip {
            get {
                return this.patientZipField;
            }
            set {
                this.patientZipField = value;
            }
        }
        
        /// <remarks/>
        public string PatientGender {
            get {
                return this.patientGenderField;
            }
            set {
                this.patientGenderField = value;
            }
        }
        
        /// <remarks/>
        public string PatientPhone {
            get {
                return this.patientPhoneField;
            }
            set {
                this.patientPhoneField = value;
            }
        }
        
        /// <remarks/>
        public string PatientPBMID {
            get {
                return this.patientPBMIDField;
            }
            set {
                this.patientPBMIDField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderID {
            get {
                return this.providerIDField;
            }
            set {
                this.providerIDField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderLastName {
            get {
                return this.providerLastNameField;
            }
            set {
                this.providerLastNameField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderFirstName {
            get {
                return this.providerFirstNameField;
            }
            set {
                this.providerFirstNameField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderMiddleName {
            get {
                return this.providerMiddleNameField;
            }
            set {
                this.providerMiddleNameField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderNPI {
            get {
                return this.providerNPIField;
            }
            set {
                this.providerNPIField = value;
            }
        }
        
        /// <remarks/>
        public string LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        /// <remarks/>
        public Pharmacy Pharmacy {
            get {
                return this.pharmacyField;
            }
            set {
                this.pharmacyField = value;
            }
        }
        
        /// <remarks/>
        public string NDCCode {
            get {
                return this.nDCCodeField;
            }
            set {
                this.nDCCodeField = value;
            }
        }
        
        /// <remarks/>
        public string MedicationName {
            get {
                return this.medicationNameField;
            }
            set {
                this.medicationNameField = value;
            }
        }
        
        /// <remarks/>
        public string Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }
        
        /// <remarks/>
        public string DosageForm {
            get {
                return this.dosageFormField;
            }
            set {
                this.dosageFormField = value;
            }
        }
        
        /// <remarks/>
        public int Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <remarks/>
        public int DaysSupply {
            get {
                return this.daysSupplyField;
            }
            set {
                this.daysSupplyField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastFillDate {
            get {
                return this.lastFillDateField;
            }
            set {
                this.lastFillDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ExpectedRefillDate {
            get {
                return this.expectedRefillDateField;
            }
            set {
                this.expectedRefillDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreatedUTC {
            get {
                return this.createdUTCField;
            }
            set {
                this.createdUTCField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Pharmacy {
        
        private string pharmacyIDField;
        
        private string nameField;
        
        private string nABPField;
        
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string zipField;
        
        private string phoneAreaCodeField;
        
        private string phoneNumberField;
        
        private string faxAreaCodeField;
        
        private string faxNumberField;
        
        private bool activeField;
        
        private string typeField;
        
        /// <remarks/>
        public string PharmacyID {
            get {
                return this.pharmacyIDField;
            }
            set {
                this.pharmacyIDField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string NABP {
            get {
                return this.nABPField;
            }
            set {
                this.nABPField = value;
            }
        }
        
        /// <remarks/>
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        /// <remarks/>
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        /// <remarks/>
        public string PhoneAreaCode {
            get {
                return this.phoneAreaCodeField;
            }
            set {
                this.phoneAreaCodeField = value;
            }
        }
        
        /// <remarks/>
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public string FaxAreaCode {
            get {
                return this.faxAreaCodeField;
            }
            set {
                this.faxAreaCodeField = value;
            }
        }
        
        /// <remarks/>
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class UserMessageTrackingAck {
        
        private System.Guid userGuidField;
        
        private System.Guid configKeyField;
        
        private System.DateTime ackUTCField;
        
        /// <remarks/>
        public System.Guid UserGuid {
            get {
                return this.userGuidField;
            }
            set {
                this.userGuidField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid ConfigKey {
            get {
                return this.configKeyField;
            }
            set {
                this.configKeyField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime AckUTC {
            get {
                return this.ackUTCField;
            }
            set {
                this.ackUTCField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class MessageQueueScriptInfo {
        
        private string messageTypeField;
        
        private System.Guid patientIDField;
        
        private System.Guid rxIDField;
        
        private int siteIDField;
        
        private System.Guid providerIDField;
        
        private string providerNameField;
        
        /// <remarks/>
        public string MessageType {
            get {
                return this.messageTypeField;
            }
            set {
                this.messageTypeField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        
        /// <remarks/>
        public int SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        /// <remarks/>
        public System.Guid ProviderID {
            get {
                return this.providerIDField;
            }
            set {
                this.providerIDField = value;
            }
        }
        
        /// <remarks/>
        public string ProviderName {
            get {
                return this.providerNameField;
            }
            set {
                this.providerNameField = value;
            }
        }
    }
}
