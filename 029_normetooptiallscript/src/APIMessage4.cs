using System;
using System.Xml.Serialization;

namespace normeto.opti.allscript {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class Rx {
        
        private string licenseIDField;
        
        private string siteIDField;
        
        private string providerIDField;
        
        private string patientIDField;
        
        private string rxIDField;
        
        private string rxNumberField;
        
        private System.DateTime rxDateField;
        
        private System.DateTime rxEndDateField;
        
        private System.DateTime rxExpirationDateField;
        
        private System.DateTime rxCreateDateField;
        
        private PrescriptionStatus statusField;
        
        private string actionStatusField;
        
        private string originalRxIDField;
        
        private string dDIField;
        
        private string rxNormField;
        
        private string originalDDIField;
        
        private string formularyStatusField;
        
        private int originalFormularyStatusCodeField;
        
        private string originalIsListedField;
        
        private int sourceFormularyStatusField;
        
        private string levelOfPreferednessField;
        
        private string isOTCField;
        
        private string sigIDField;
        
        private string sigTextField;
        
        private string controlledSubstanceCodeField;
        
        private string gPPCField;
        
        private decimal packageSizeField;
        
        private string packageUOMField;
        
        private int packageQuantityField;
        
        private string packageDescriptionField;
        
        private string inventoryXMLField;
        
        private decimal quantityField;
        
        private int refillsField;
        
        private bool dAWField;
        
        private int daysSupplyField;
        
        private string medicationNameField;
        
        private string strengthField;
        
        private string strengthUOMField;
        
        private string routeOfAdminCodeField;
        
        private string routeOfAdminDescriptionField;
        
        private string dosageFormCodeField;
        
        private string dosageFormDescriptionField;
        
        private string notesField;
        
        private string iCD9CodeField;
        
        private string pharmacyIDField;
        
        private string planIDField;
        
        private string groupIDField;
        
        private string formularyIDField;
        
        private int coverageIDField;
        
        private int alternativeIgnoreReasonField;

        private string stateControlledSubstanceCodeField;

        private RxUser rxUserField;

        private Pharmacy pharmacyField;

        private string nDCField;

        private string registryCheckedField;

        private string externalRxIDField;

        private string transmissionMethodField;

        private string formStatusCodeField;


        private System.DateTime updatedDateField;
        
        private System.DateTime startDateField;

        public string LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        public string SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        public string ProviderID {
            get {
                return this.providerIDField;
            }
            set {
                this.providerIDField = value;
            }
        }
        
        public string PatientID {
            get {
                return this.patientIDField;
            }
            set {
                this.patientIDField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        
        public string RxNumber {
            get {
                return this.rxNumberField;
            }
            set {
                this.rxNumberField = value;
            }
        }
        
        public System.DateTime RxDate {
            get {
                return this.rxDateField;
            }
            set {
                this.rxDateField = value;
            }
        }
        
        public System.DateTime RxEndDate {
            get {
                return this.rxEndDateField;
            }
            set {
                this.rxEndDateField = value;
            }
        }
        
        public System.DateTime RxExpirationDate {
            get {
                return this.rxExpirationDateField;
            }
            set {
                this.rxExpirationDateField = value;
            }
        }
        
        public System.DateTime RxCreateDate {
            get {
                return this.rxCreateDateField;
            }
            set {
                this.rxCreateDateField = value;
            }
        }
        
        public PrescriptionStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public string ActionStatus {
            get {
                return this.actionStatusField;
            }
            set {
                this.actionStatusField = value;
            }
        }
        
        public string OriginalRxID {
            get {
                return this.originalRxIDField;
            }
            set {
                this.originalRxIDField = value;
            }
        }
        
        public string DDI {
            get {
                return this.dDIField;
            }
            set {
                this.dDIField = value;
            }
        }
        
        public string RxNorm
        {
            get
            {
                return this.rxNormField;
            }
            set
            {
                this.rxNormField = value;
            }
        }

        public string OriginalDDI
        {
            get {
                return this.originalDDIField;
            }
            set
            {
                this.originalDDIField = value;
            }
        }
        
        public string FormularyStatus {
            get
            {
                return this.formularyStatusField;
            }
            set
            {
                this.formularyStatusField = value;
            }
        }
        
        public int OriginalFormularyStatusCode {
            get
            {
                return this.originalFormularyStatusCodeField;
            }
            set
            {
                this.originalFormularyStatusCodeField = value;
            }
        }
        
        public string OriginalIsListed {
            get
            {
                return this.originalIsListedField;
            }
            set
            {
                this.originalIsListedField = value;
            }
        }
        
        public int SourceFormularyStatus {
            get {
                return this.sourceFormularyStatusField;
            }
            set {
                this.sourceFormularyStatusField = value;
            }
        }
        
        public string LevelOfPreferedness {
            get {
                return this.levelOfPreferednessField;
            }
            set {
                this.levelOfPreferednessField = value;
            }
        }
        
        public string IsOTC {
            get {
                return this.isOTCField;
            }
            set {
                this.isOTCField = value;
            }
        }
        
        public string SigID {
            get {
                return this.sigIDField;
            }
            set {
                this.sigIDField = value;
            }
        }
        
        public string SigText {
            get {
                return this.sigTextField;
            }
            set {
                this.sigTextField = value;
            }
        }
        
        public string ControlledSubstanceCode {
            get {
                return this.controlledSubstanceCodeField;
            }
            set {
                this.controlledSubstanceCodeField = value;
            }
        }
        
        public string GPPC {
            get {
                return this.gPPCField;
            }
            set {
                this.gPPCField = value;
            }
        }
        
        public decimal PackageSize {
            get {
                return this.packageSizeField;
            }
            set {
                this.packageSizeField = value;
            }
        }
        
        public string PackageUOM {
            get {
                return this.packageUOMField;
            }
            set {
                this.packageUOMField = value;
            }
        }
        
        public int PackageQuantity {
            get {
                return this.packageQuantityField;
            }
            set {
                this.packageQuantityField = value;
            }
        }
        
        public string PackageDescription {
            get {
                return this.packageDescriptionField;
            }
            set {
                this.packageDescriptionField = value;
            }
        }
        
        public string InventoryXML {
            get {
                return this.inventoryXMLField;
            }
            set {
                this.inventoryXMLField = value;
            }
        }
        
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        public int Refills {
            get {
                return this.refillsField;
            }
            set {
                this.refillsField = value;
            }
        }
        
        public bool DAW {
            get {
                return this.dAWField;
            }
            set {
                this.dAWField = value;
            }
        }
        
        public int DaysSupply {
            get {
                return this.daysSupplyField;
            }
            set {
                this.daysSupplyField = value;
            }
        }
        
        public string MedicationName {
            get {
                return this.medicationNameField;
            }
            set {
                this.medicationNameField = value;
            }
        }
        
        public string Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }
        
        public string StrengthUOM {
            get {
                return this.strengthUOMField;
            }
            set {
                this.strengthUOMField = value;
            }
        }
        
        public string RouteOfAdminCode {
            get {
                return this.routeOfAdminCodeField;
            }
            set {
                this.routeOfAdminCodeField = value;
            }
        }
        
        public string RouteOfAdminDescription {
            get {
                return this.routeOfAdminDescriptionField;
            }
            set {
                this.routeOfAdminDescriptionField = value;
            }
        }
        
        public string DosageFormCode {
            get {
                return this.dosageFormCodeField;
            }
            set {
                this.dosageFormCodeField = value;
            }
        }
        
        public string DosageFormDescription {
            get {
                return this.dosageFormDescriptionField;
            }
            set {
                this.dosageFormDescriptionField = value;
            }
        }
        
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public string ICD9Code {
            get {
                return this.iCD9CodeField;
            }
            set {
                this.iCD9CodeField = value;
            }
        }
        
        public string PharmacyID {
            get {
                return this.pharmacyIDField;
            }
            set {
                this.pharmacyIDField = value;
            }
        }
        
        public string PlanID {
            get {
                return this.planIDField;
            }
            set {
                this.planIDField = value;
            }
        }
        
        public string GroupID {
            get {
                return this.groupIDField;
            }
            set {
                this.groupIDField = value;
            }
        }
        
        public string FormularyID {
            get {
                return this.formularyIDField;
            }
            set {
                this.formularyIDField = value;
            }
        }
        
        public int CoverageID {
            get {
                return this.coverageIDField;
            }
            set {
                this.coverageIDField = value;
            }
        }
        
        public int AlternativeIgnoreReason {
            get {
                return this.alternativeIgnoreReasonField;
            }
            set {
                this.alternativeIgnoreReasonField = value;
            }
        }

        public string StateControlledSubstanceCode
        {
            get
            {
                return this.stateControlledSubstanceCodeField;
            }
            set
            {
                this.stateControlledSubstanceCodeField = value;
            }
        }
        
        public RxUser RxUser {
            get {
                return this.rxUserField;
            }
            set {
                this.rxUserField = value;
            }
        }
        
        public Pharmacy Pharmacy {
            get {
                return this.pharmacyField;
            }
            set {
                this.pharmacyField = value;
            }
        }
        
        public string NDC {
            get {
                return this.nDCField;
            }
            set {
                this.nDCField = value;
            }
        }
        
        public string RegistryChecked {
            get {
                return this.registryCheckedField;
            }
            set {
                this.registryCheckedField = value;
            }
        }
        
        public string ExternalRxID {
            get {
                return this.externalRxIDField;
            }
            set {
                this.externalRxIDField = value;
            }
        }
        
        public string TransmissionMethod {
            get {
                return this.transmissionMethodField;
            }
            set {
                this.transmissionMethodField = value;
            }
        }
        
        public string FormStatusCode {
            get {
                return this.formStatusCodeField;
            }
            set {
                this.formStatusCodeField = value;
            }
        }
        
        public System.DateTime UpdatedDate {
            get {
                return this.updatedDateField;
            }
            set {
                this.updatedDateField = value;
            }
        }
        
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURPriorAdverseReaction {
        
        private int dURIDField;
        
        private string prescribedDrugNameField;
        
        private string prescribedDrugClassField;
        
        private string reportedAllergyDrugNameField;
        
        private string reportedAllergyDrugClassField;
        
        private string symptomsField;
        
        private string discussionField;
        
        private string referenceField;
        
        private string categoryField;

        private string warningTextField;

        private string warningDataXMLField;

        public int DURID {
            get {
                return this.dURIDField;
            }
            set {
                this.dURIDField = value;
            }
        }
        
        public string PrescribedDrugName {
            get {
                return this.prescribedDrugNameField;
            }
            set {
                this.prescribedDrugNameField = value;
            }
        }
        
        public string PrescribedDrugClass {
            get {
                return this.prescribedDrugClassField;
            }
            set {
                this.prescribedDrugClassField = value;
            }
        }
        
        public string ReportedAllergyDrugName {
            get {
                return this.reportedAllergyDrugNameField;
            }
            set {
                this.reportedAllergyDrugNameField = value;
            }
        }
        
        public string ReportedAllergyDrugClass {
            get {
                return this.reportedAllergyDrugClassField;
            }
            set {
                this.reportedAllergyDrugClassField = value;
            }
        }
        
        public string Symptoms {
            get {
                return this.symptomsField;
            }
            set {
                this.symptomsField = value;
            }
        }
        
        public string Discussion {
            get {
                return this.discussionField;
            }
            set {
                this.discussionField = value;
            }
        }
        
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        public string WarningText {
            get {
                return this.warningTextField;
            }
            set {
                this.warningTextField = value;
            }
        }
        
        public string WarningDataXML {
            get {
                return this.warningDataXMLField;
            }
            set {
                this.warningDataXMLField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURFoodInteraction {
        
        private int dURIDField;
        
        private string medNameField;
        
        private string ingredientField;
        
        private string onsetField;
        
        private string severityField;
        
        private string documentationField;
        
        private string warningTextField;

        private string rxIDField;

        private string fullWarningTextField;

        private string warningDataXMLField;

        public int DURID {
            get {
                return this.dURIDField;
            }
            set {
                this.dURIDField = value;
            }
        }
        
        public string MedName {
            get {
                return this.medNameField;
            }
            set {
                this.medNameField = value;
            }
        }
        
        public string Ingredient {
            get {
                return this.ingredientField;
            }
            set {
                this.ingredientField = value;
            }
        }
        
        public string Onset {
            get {
                return this.onsetField;
            }
            set {
                this.onsetField = value;
            }
        }
        
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public string Documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public string WarningText {
            get {
                return this.warningTextField;
            }
            set {
                this.warningTextField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }

        public string FullWarningText {
            get {
                return this.fullWarningTextField;
            }
            set {
                this.fullWarningTextField = value;
            }
        }
        
        public string WarningDataXML {
            get {
                return this.warningDataXMLField;
            }
            set {
                this.warningDataXMLField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURAlcoholInteraction {
        
        private int dURIDField;
        
        private string medNameField;
        
        private string ingredientField;
        
        private string onsetField;
        
        private string severityField;
        
        private string documentationField;
        
        private string warningTextField;

        private string fullWarningTextField;

        private string warningDataXMLField;

        private string rxIDField;
        
        public int DURID {
            get {
                return this.dURIDField;
            }
            set {
                this.dURIDField = value;
            }
        }
        
        public string MedName {
            get {
                return this.medNameField;
            }
            set {
                this.medNameField = value;
            }
        }
        
        public string Ingredient {
            get {
                return this.ingredientField;
            }
            set {
                this.ingredientField = value;
            }
        }
        
        public string Onset {
            get {
                return this.onsetField;
            }
            set {
                this.onsetField = value;
            }
        }
        
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public string Documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public string WarningText {
            get {
                return this.warningTextField;
            }
            set {
                this.warningTextField = value;
            }
        }

        public string FullWarningText {
            get {
                return this.fullWarningTextField;
            }
            set {
                this.fullWarningTextField = value;
            }
        }
        
        public string WarningDataXML {
            get {
                return this.warningDataXMLField;
            }
            set {
                this.warningDataXMLField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURDrugInteraction {
        
        private int dURIDField;
        
        private string medName1Field;
        
        private string med2DDIField;
        
        private string medName2Field;
        
        private string ingredient1Field;
        
        private string ingredient2Field;
        
        private string onsetField;
        
        private string severityField;
        
        private string documentationField;
        
        private string warningTextField;

        private string fullWarningTextField;

        private string warningDataXMLField;

        private string rxIDField;

        public int DURID {
            get {
                return this.dURIDField;
            }
            set {
                this.dURIDField = value;
            }
        }
        
        public string MedName1 {
            get {
                return this.medName1Field;
            }
            set {
                this.medName1Field = value;
            }
        }
        
        public string Med2DDI {
            get {
                return this.med2DDIField;
            }
            set {
                this.med2DDIField = value;
            }
        }
        
        public string MedName2 {
            get {
                return this.medName2Field;
            }
            set {
                this.medName2Field = value;
            }
        }
        
        public string Ingredient1 {
            get {
                return this.ingredient1Field;
            }
            set {
                this.ingredient1Field = value;
            }
        }
        
        public string Ingredient2 {
            get {
                return this.ingredient2Field;
            }
            set {
                this.ingredient2Field = value;
            }
        }
        
        public string Onset {
            get {
                return this.onsetField;
            }
            set {
                this.onsetField = value;
            }
        }
        
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public string Documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
            }
        }
        
        public string WarningText {
            get {
                return this.warningTextField;
            }
            set {
                this.warningTextField = value;
            }
        }

        public string FullWarningText {
            get {
                return this.fullWarningTextField;
            }
            set {
                this.fullWarningTextField = value;
            }
        }
        
        public string WarningDataXML {
            get {
                return this.warningDataXMLField;
            }
            set {
                this.warningDataXMLField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURInteraction {
        
        private DURDrugInteraction[] drugInteractionsField;
        
        private DURAlcoholInteraction[] alcoholInteractionsField;

        private DURFoodInteraction[] foodInteractionsField;

        public DURDrugInteraction[] DrugInteractions {
            get {
                return this.drugInteractionsField;
            }
            set {
                this.drugInteractionsField = value;
            }
        }
        
        public DURAlcoholInteraction[] AlcoholInteractions {
            get {
                return this.alcoholInteractionsField;
            }
            set {
                this.alcoholInteractionsField = value;
            }
        }

        public DURFoodInteraction[] FoodInteractions {
            get {
                return this.foodInteractionsField;
            }
            set {
                this.foodInteractionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DURInformation {
        
        private string dURTypeField;
        
        private string rxIDField;
        
        private string rxNumberField;
        
        private string dDIField;
        
        private string medNameField;
        
        private string strengthField;
        
        private string strengthUOMField;
        
        private decimal quantityField;
        
        private int refillsField;
        
        private string routeOfAdminField;
        
        private string dosageFormField;
        
        private DURInteraction interactionField;
        
        private DURPriorAdverseReaction[] priorAdverseReactionsField;
        
        private DURDuplicateTherapy[] duplicateTherapyField;
        
        private DURDosage dosageField;
        
        private DURCustomMed[] customMedsField;
        
        private DURCopyright copyrightField;
        
        private bool hasDURWarningsField;
        
        private string severityField;
        
        private string onsetField;
        
        private string titleField;
        
        private string warningTextField;
        
        private string additionalDataField;

        private string errorMsgField;

        public string DURType {
            get {
                return this.dURTypeField;
            }
            set {
                this.dURTypeField = value;
            }
        }
        
        public string RxID {
            get {
                return this.rxIDField;
            }
            set {
                this.rxIDField = value;
            }
        }
        
        public string RxNumber {
            get {
                return this.rxNumberField;
            }
            set {
                this.rxNumberField = value;
            }
        }
        
        public string DDI {
            get {
                return this.dDIField;
            }
            set {
                this.dDIField = value;
            }
        }
        
        public string MedName {
            get {
                return this.medNameField;
            }
            set {
                this.medNameField = value;
            }
        }
        
        public string Strength {
            get {
                return this.strengthField;
            }
            set {
                this.strengthField = value;
            }
        }
        
        public string StrengthUOM {
            get {
                return this.strengthUOMField;
            }
            set {
                this.strengthUOMField = value;
            }
        }
        
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        public int Refills {
            get {
                return this.refillsField;
            }
            set {
                this.refillsField = value;
            }
        }
        
        public string RouteOfAdmin {
            get {
                return this.routeOfAdminField;
            }
            set {
                this.routeOfAdminField = value;
            }
        }
        
        public string DosageForm {
            get {
                return this.dosageFormField;
            }
            set {
                this.dosageFormField = value;
            }
        }
        
        public DURInteraction Interaction {
            get {
                return this.interactionField;
            }
            set {
                this.interactionField = value;
            }
        }
        
        public DURPriorAdverseReaction[] PriorAdverseReactions {
            get {
                return this.priorAdverseReactionsField;
            }
            set {
                this.priorAdverseReactionsField = value;
            }
        }
        
        public DURDuplicateTherapy[] DuplicateTherapy {
            get {
                return this.duplicateTherapyField;
            }
            set {
                this.duplicateTherapyField = value;
            }
        }
        
        public DURDosage Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
            }
        }
        
        public DURCustomMed[] CustomMeds {
            get {
                return this.customMedsField;
            }
            set {
                this.customMedsField = value;
            }
        }
        
        public DURCopyright Copyright {
            get {
                return this.copyrightField;
            }
            set {
                this.copyrightField = value;
            }
        }
        
        public bool HasDURWarnings {
            get {
                return this.hasDURWarningsField;
            }
            set {
                this.hasDURWarningsField = value;
            }
        }
        
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        public string Onset {
            get {
                return this.onsetField;
            }
            set {
                this.onsetField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string WarningText {
            get {
                return this.warningTextField;
            }
            set {
                this.warningTextField = value;
            }
        }
        
        public string AdditionalData {
            get {
                return this.additionalDataField;
            }
            set {
                this.additionalDataField = value;
            }
        }

        public string ErrorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class DUROptions {
        
        private DURCheckStatus performDosageChecksField;
        
        private DURCheckStatus performDuplicateTherapyChecksField;
        
        private DURCheckStatus performInteractionChecksField;
        
        private DURCheckStatus performPriorAdverseReactionChecksField;
        
        private DURCheckStatus duplicateTherapyRangeField;
        
        private DURCheckStatus duplicateTherapyWarningField;
        
        private DURCheckStatus screenMaxConsecutiveDosageField;
        
        private DURCheckStatus screenMaxDosageField;
        
        private DURCheckStatus screenMaxDurationField;
        
        private DURCheckStatus screenMaxIndividualDosageField;
        
        private DURCheckStatus screenMinDosageField;
        
        private DURCheckStatus screenMinDurationField;
        
        private DURCheckStatus screenFoodField;

        private DURCheckStatus screenAlcoholField;
        
        private int minOnsetField;
        
        private int minSeverityField;
        
        private int minDocumentationField;

        private bool requireDURReasonField;

        public DURCheckStatus PerformDosageChecks {
            get {
                return this.performDosageChecksField;
            }
            set {
                this.performDosageChecksField = value;
            }
        }
        
        public DURCheckStatus PerformDuplicateTherapyChecks {
            get {
                return this.performDuplicateTherapyChecksField;
            }
            set {
                this.performDuplicateTherapyChecksField = value;
            }
        }
        
        public DURCheckStatus PerformInteractionChecks {
            get {
                return this.performInteractionChecksField;
            }
            set {
                this.performInteractionChecksField = value;
            }
        }
        
        public DURCheckStatus PerformPriorAdverseReactionChecks {
            get {
                return this.performPriorAdverseReactionChecksField;
            }
            set {
                this.performPriorAdverseReactionChecksField = value;
            }
        }
        
        public DURCheckStatus DuplicateTherapyRange {
            get {
                return this.duplicateTherapyRangeField;
            }
            set {
                this.duplicateTherapyRangeField = value;
            }
        }
        
        public DURCheckStatus DuplicateTherapyWarning {
            get {
                return this.duplicateTherapyWarningField;
            }
            set {
                this.duplicateTherapyWarningField = value;
            }
        }
        
        public DURCheckStatus ScreenMaxConsecutiveDosage {
            get {
                return this.screenMaxConsecutiveDosageField;
            }
            set {
                this.screenMaxConsecutiveDosageField = value;
            }
        }
        
        public DURCheckStatus ScreenMaxDosage {
            get {
                return this.screenMaxDosageField;
            }
            set {
                this.screenMaxDosageField = value;
            }
        }
        
        public DURCheckStatus ScreenMaxDuration {
            get {
                return this.screenMaxDurationField;
            }
            set {
                this.screenMaxDurationField = value;
            }
        }
        
        public DURCheckStatus ScreenMaxIndividualDosage {
            get {
                return this.screenMaxIndividualDosageField;
            }
            set {
                this.screenMaxIndividualDosageField = value;
            }
        }
        
        public DURCheckStatus ScreenMinDosage {
            get {
                return this.screenMinDosageField;
            }
            set {
                this.screenMinDosageField = value;
            }
        }
        
        public DURCheckStatus ScreenMinDuration {
            get {
                return this.screenMinDurationField;
            }
            set {
                this.screenMinDurationField = value;
            }
        }
        
        public DURCheckStatus ScreenFood {
            get {
                return this.screenFoodField;
            }
            set {
                this.screenFoodField = value;
            }
        }

        public DURCheckStatus ScreenAlcohol {
            get {
                return this.screenAlcoholField;
            }
            set {
                this.screenAlcoholField = value;
            }
        }
        
        public int MinOnset {
            get {
                return this.minOnsetField;
            }
            set {
                this.minOnsetField = value;
            }
        }
        
        public int MinSeverity {
            get {
                return this.minSeverityField;
            }
            set {
                this.minSeverityField = value;
            }
        }
        
        public int MinDocumentation {
            get {
                return this.minDocumentationField;
            }
            set {
                this.minDocumentationField = value;
            }
        }

        public bool RequireDURReason {
            get {
                return this.requireDURReasonField;
            }
            set {
                this.requireDURReasonField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public class LicenseSite {
        
        private string licenseIDField;
        
        private int accountIDField;
        
        private int siteIDField;
        
        private string siteNameField;
        
        private string siteNameAndAccountIDField;
        
        private string address1Field;
        
        private string address2Field;
        
        private string cityField;
        
        private string stateField;
        
        private string zIPCodeField;
        
        private string phoneAreaCodeField;
        
        private string phoneNumberField;
        
        private string faxAreaCodeField;
        
        private string faxNumberField;
        
        private bool activeField;
        
        private string timeZoneField;
        
        private bool allowAdminField;
        
        private string taxSettingField;
        
        private string taxesField;
        
        private int standingField;
        
        private string enterpriseClientIDField;

        private string licenseIDWithSiteIDField;

        public string LicenseID {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;
            }
        }
        
        public int AccountID {
            get {
                return this.accountIDField;
            }
            set {
                this.accountIDField = value;
            }
        }
        
        public int SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        public string SiteNameAndAccountID {
            get {
                return this.siteNameAndAccountIDField;
            }
            set {
                this.siteNameAndAccountIDField = value;
            }
        }
        
        public string Address1 {
            get {
                return this.address1Field;
            }
            set {
                this.address1Field = value;
            }
        }
        
        public string Address2 {
            get {
                return this.address2Field;
            }
            set {
                this.address2Field = value;
            }
        }
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string ZIPCode {
            get {
                return this.zIPCodeField;
            }
            set {
                this.zIPCodeField = value;
            }
        }
        
        public string PhoneAreaCode {
            get {
                return this.phoneAreaCodeField;
            }
            set {
                this.phoneAreaCodeField = value;
            }
        }
        
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        public string FaxAreaCode {
            get {
                return this.faxAreaCodeField;
            }
            set {
                this.faxAreaCodeField = value;
            }
        }
        
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        public string TimeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
            }
        }
        
        public bool AllowAdmin {
            get {
                return this.allowAdminField;
            }
            set {
                this.allowAdminField = value;
            }
        }
        
        public string TaxSetting {
            get {
                return this.taxSettingField;
            }
            set {
                this.taxSettingField = value;
            }
        }
        
        public string Taxes {
            get {
                return this.taxesField;
            }
            set {
                this.taxesField = value;
            }
        }
        
        public int Standing {
            get {
                return this.standingField;
            }
            set {
                this.standingField = value;
            }
        }
        
        public string EnterpriseClientID {
            get {
                return this.enterpriseClientIDField;
            }
            set {
                this.enterpriseClientIDField = value;
            }
        }

        public string LicenseIDWithSiteID {
            get {
                return this.licenseIDWithSiteIDField;
            }
            set {
                this.licenseIDWithSiteIDField = value;
            }
        }
    }
}
