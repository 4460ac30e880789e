namespace normeto.opti.allscript
{
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class PrescriptionRequest : ePrescribeSvcRequest {
		
		private int alternativeIgnoreReasonField;
		
		private string authorizeByIDField;
		
		private string commentsField;
		
		private string controlledSubstanceCodeField;
		
		private long coverageIDField;
		
		private System.DateTime createdField;
		
		private string createdByIDField;
		
		private string creationTypeField;
		
		private bool dAWField;
		
		private int daysSupplyField;
		
		private string dDIField;
		
		private string dosageFormCodeField;
		
		private string drugDoseCheckedField;
		
		private string drugDrugCheckedField;
		
		private string duplicateTherapyCheckedField;
		
		private System.DateTime endDateField;
		
		private System.DateTime expirationDateField;
		
		private string extFacilityCodeField;
		
		private string extGroupIDField;
		
		private int formStatusCodeField;
		
		private string formularyCheckedField;
		
		private string formularyIDField;
		
		private string gPPCField;
		
		private string groupIDField;
		
		private bool hasDURWarningsField;
		
		private string iCD9CodeField;
		
		private string idField;
		
		private string isListedField;
		
		private System.DateTime lastFillDateField;
		
		private int lineNumberField;
		
		private string medicationNameField;
		
		private string nDCField;
		
		private string originalDDIField;
		
		private int originalFormStatusCodeField;
		
		private string originalIsListedField;
		
		private int originalLineNumberField;
		
		private string originalRxIDField;
		
		private string packageDescriptionField;
		
		private int packageQuantityField;
		
		private decimal packageSizeField;
		
		private string packageUOMField;
		
		private string pARCheckedField;
		
		private string patientIDField;
		
		private string pharmacyIDField;
		
		private string pharmacyNotesField;
		
		private string planIDField;
		
		private string printedByIDField;
		
		private string printMonographField;
		
		private string providerIdField;
		
		private decimal quantityField;
		
		private int refillQuantityField;
		
		private string routeOfAdminCodeField;
		
		private string rxCloseReasonCodeField;
		
		private string rxCloseReasonTextField;
		
		private string rxFormatField;
		
		private string rxIDField;
		
		private int rxNumberField;
		
		private string rxSourceField;
		
		private string rxSourceIDField;
		
		private int rxWorkFlowTypeField;
		
		private string senderIDField;
		
		private string sIGIDField;
		
		private string sIGTextField;
		
		private int sigTypeField;
		
		private int siteIDField;
		
		private System.DateTime startDateField;
		
		private int statusField;
		
		private string strengthField;
		
		private string strengthUOMField;
		
		private System.DateTime transmissionDateField;
		
		private string transmissionMethodField;
		
		private string typeField;
		
		private System.DateTime updatedField;
		
		private string updatedByIDField;
		
		private FormularyStatus formularyStatusField;
		
		private string stateControlledSubstanceCodeField;
		
		private string formuAltsShownField;
		
		private DUROptions dUROptionsField;
		
		public int AlternativeIgnoreReason {
			get {
				return this.alternativeIgnoreReasonField;
			}
			set {
				this.alternativeIgnoreReasonField = value;
			}
		}
		
		public string AuthorizeByID {
			get {
				return this.authorizeByIDField;
			}
			set {
				this.authorizeByIDField = value;
			}
		}
		
		public string Comments {
			get {
				return this.commentsField;
			}
			set {
				this.commentsField = value;
			}
		}
		
		public string controlledSubstanceCode {
			get {
				return this.controlledSubstanceCodeField;
			}
			set {
				this.controlledSubstanceCodeField = value;
			}
		}
		
		public long CoverageID {
			get {
				return this.coverageIDField;
			}
			set {
				this.coverageIDField = value;
			}
		}
		
		public System.DateTime Created {
			get {
				return this.createdField;
			}
			set {
				this.createdField = value;
			}
		}
		
		public string CreatedByID {
			get {
				return this.createdByIDField;
			}
			set {
				this.createdByIDField = value;
			}
		}
		
		public string CreationType {
			get {
				return this.creationTypeField;
			}
			set {
				this.creationTypeField = value;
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
		
		public string DDI {
			get {
				return this.dDIField;
			}
			set {
				this.dDIField = value;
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
		
		public string DrugDoseChecked {
			get {
				return this.drugDoseCheckedField;
			}
			set {
				this.drugDoseCheckedField = value;
			}
		}
		
		public string DrugDrugChecked {
			get {
				return this.drugDrugCheckedField;
			}
			set {
				this.drugDrugCheckedField = value;
			}
		}
		
		public string DuplicateTherapyChecked {
			get {
				return this.duplicateTherapyCheckedField;
			}
			set {
				this.duplicateTherapyCheckedField = value;
			}
		}
		
		public System.DateTime EndDate {
			get {
				return this.endDateField;
			}
			set {
				this.endDateField = value;
			}
		}
		
		public System.DateTime ExpirationDate {
			get {
				return this.expirationDateField;
			}
			set {
				this.expirationDateField = value;
			}
		}
		
		public string ExtFacilityCode {
			get {
				return this.extFacilityCodeField;
			}
			set {
				this.extFacilityCodeField = value;
			}
		}
		
		public string ExtGroupID {
			get {
				return this.extGroupIDField;
			}
			set {
				this.extGroupIDField = value;
			}
		}
		
		public int FormStatusCode {
			get {
				return this.formStatusCodeField;
			}
			set {
				this.formStatusCodeField = value;
			}
		}
		
		public string FormularyChecked {
			get {
				return this.formularyCheckedField;
			}
			set {
				this.formularyCheckedField = value;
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
		
		public string GPPC {
			get {
				return this.gPPCField;
			}
			set {
				this.gPPCField = value;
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
		
		public bool HasDURWarnings {
			get {
				return this.hasDURWarningsField;
			}
			set {
				this.hasDURWarningsField = value;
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
		
		public string ID {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		public string IsListed {
			get {
				return this.isListedField;
			}
			set {
				this.isListedField = value;
			}
		}
		
		public System.DateTime LastFillDate {
			get {
				return this.lastFillDateField;
			}
			set {
				this.lastFillDateField = value;
			}
		}
		
		public int LineNumber {
			get {
				return this.lineNumberField;
			}
			set {
				this.lineNumberField = value;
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
		
		public string NDC {
			get {
				return this.nDCField;
			}
			set {
				this.nDCField = value;
			}
		}
		
		public string OriginalDDI {
			get {
				return this.originalDDIField;
			}
			set {
				this.originalDDIField = value;
			}
		}
		
		public int OriginalFormStatusCode {
			get {
				return this.originalFormStatusCodeField;
			}
			set {
				this.originalFormStatusCodeField = value;
			}
		}
		
		public string OriginalIsListed {
			get {
				return this.originalIsListedField;
			}
			set {
				this.originalIsListedField = value;
			}
		}
		
		public int OriginalLineNumber {
			get {
				return this.originalLineNumberField;
			}
			set {
				this.originalLineNumberField = value;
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
		
		public string PackageDescription {
			get {
				return this.packageDescriptionField;
			}
			set {
				this.packageDescriptionField = value;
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
		
		public string PARChecked {
			get {
				return this.pARCheckedField;
			}
			set {
				this.pARCheckedField = value;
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
		
		public string PharmacyID {
			get {
				return this.pharmacyIDField;
			}
			set {
				this.pharmacyIDField = value;
			}
		}
		
		public string PharmacyNotes {
			get {
				return this.pharmacyNotesField;
			}
			set {
				this.pharmacyNotesField = value;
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
		
		public string PrintedByID {
			get {
				return this.printedByIDField;
			}
			set {
				this.printedByIDField = value;
			}
		}
		
		public string PrintMonograph {
			get {
				return this.printMonographField;
			}
			set {
				this.printMonographField = value;
			}
		}
		
		public string ProviderId {
			get {
				return this.providerIdField;
			}
			set {
				this.providerIdField = value;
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
		
		public int RefillQuantity {
			get {
				return this.refillQuantityField;
			}
			set {
				this.refillQuantityField = value;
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
		
		public string RxCloseReasonCode {
			get {
				return this.rxCloseReasonCodeField;
			}
			set {
				this.rxCloseReasonCodeField = value;
			}
		}
		
		public string RxCloseReasonText {
			get {
				return this.rxCloseReasonTextField;
			}
			set {
				this.rxCloseReasonTextField = value;
			}
		}
		
		public string RxFormat {
			get {
				return this.rxFormatField;
			}
			set {
				this.rxFormatField = value;
			}
		}
		
		public string rxID {
			get {
				return this.rxIDField;
			}
			set {
				this.rxIDField = value;
			}
		}
		
		public int RxNumber {
			get {
				return this.rxNumberField;
			}
			set {
				this.rxNumberField = value;
			}
		}
		
		public string RxSource {
			get {
				return this.rxSourceField;
			}
			set {
				this.rxSourceField = value;
			}
		}
		
		public string RxSourceID {
			get {
				return this.rxSourceIDField;
			}
			set {
				this.rxSourceIDField = value;
			}
		}
		
		public int RxWorkFlowType {
			get {
				return this.rxWorkFlowTypeField;
			}
			set {
				this.rxWorkFlowTypeField = value;
			}
		}
		
		public string SenderID {
			get {
				return this.senderIDField;
			}
			set {
				this.senderIDField = value;
			}
		}
		
		public string SIGID {
			get {
				return this.sIGIDField;
			}
			set {
				this.sIGIDField = value;
			}
		}
		
		public string SIGText {
			get {
				return this.sIGTextField;
			}
			set {
				this.sIGTextField = value;
			}
		}
		
		public int SigType {
			get {
				return this.sigTypeField;
			}
			set {
				this.sigTypeField = value;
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
		
		public System.DateTime StartDate {
			get {
				return this.startDateField;
			}
			set {
				this.startDateField = value;
			}
		}
		
		public int status {
			get {
				return this.statusField;
			}
			set {
				this.statusField = value;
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
		
		public System.DateTime TransmissionDate {
			get {
				return this.transmissionDateField;
			}
			set {
				this.transmissionDateField = value;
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
		
		public string type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		public System.DateTime Updated {
			get {
				return this.updatedField;
			}
			set {
				this.updatedField = value;
			}
		}
		
		public string UpdatedByID {
			get {
				return this.updatedByIDField;
			}
			set {
				this.updatedByIDField = value;
			}
		}
		
		public FormularyStatus FormularyStatus {
			get {
				return this.formularyStatusField;
			}
			set {
				this.formularyStatusField = value;
			}
		}
		
		public string StateControlledSubstanceCode {
			get {
				return this.stateControlledSubstanceCodeField;
			}
			set {
				this.stateControlledSubstanceCodeField = value;
			}
		}
		
		public string FormuAltsShown {
			get {
				return this.formuAltsShownField;
			}
			set {
				this.formuAltsShownField = value;
			}
		}
		
		public DUROptions DUROptions {
			get {
				return this.dUROptionsField;
			}
			set {
				this.dUROptionsField = value;
			}
		}
	}
}
