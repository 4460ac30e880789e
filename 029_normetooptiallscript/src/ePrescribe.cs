namespace normeto.opti.allscript
{
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class GetUserRequest : ePrescribeSvcRequest {
		
		private string auditUserIDField;
		
		private string auditLicenseIDField;
		
		private ValueType typeField;
		
		private string valueField;

		public string AuditUserID {
			get {
				return this.auditUserIDField;
			}
			set {
				this.auditUserIDField = value;
			}
		}
		
		public string AuditLicenseID {
			get {
				return this.auditLicenseIDField;
			}
			set {
				this.auditLicenseIDField = value;
			}
		}
		
		public ValueType Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class SearchUsersRequest : ePrescribeSvcRequest {
		
		private string userNameField;
		
		private string shieldUserNameField;
		
		private string firstNameField;
		
		private string lastNameField;
		
		public string UserName {
			get {
				return this.userNameField;
			}
			set {
				this.userNameField = value;
			}
		}
		
		public string ShieldUserName {
			get {
				return this.shieldUserNameField;
			}
			set {
				this.shieldUserNameField = value;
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
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class MobileServiceSecurityTokenRequest : ePrescribeSvcRequest {
		
		private string sessionTokenField;
		
		private string iPAddressField;
		
		public string SessionToken {
			get {
				return this.sessionTokenField;
			}
			set {
				this.sessionTokenField = value;
			}
		}
		
		public string IPAddress {
			get {
				return this.iPAddressField;
			}
			set {
				this.iPAddressField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class UAISecurityTokenRequest : ePrescribeSvcRequest {
		
		private string applicationNameField;
		
		private string sessionTokenField;
		
		private string userNameField;
		
		public string ApplicationName {
			get {
				return this.applicationNameField;
			}
			set {
				this.applicationNameField = value;
			}
		}
		
		public string SessionToken {
			get {
				return this.sessionTokenField;
			}
			set {
				this.sessionTokenField = value;
			}
		}
		
		public string userName {
			get {
				return this.userNameField;
			}
			set {
				this.userNameField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class GetNewUniqueUserNameRequest : ePrescribeSvcRequest {
		
		private string firstNameField;
		
		private string middleNameField;
		
		private string lastNameField;
		
		private string userNameField;
		
		private string tenantExternalIDField;
		
		private string appInstanceExternalIDField;
		
		private bool createForPartnerField;
		
		private string partnerIDField;
		
		private string registrationGUIDTokenField;
		
		private ConnectionStringPointer dBIDField;
		
		public string FirstName {
			get {
				return this.firstNameField;
			}
			set {
				this.firstNameField = value;
			}
		}
		
		public string MiddleName {
			get {
				return this.middleNameField;
			}
			set {
				this.middleNameField = value;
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
		
		public string UserName {
			get {
				return this.userNameField;
			}
			set {
				this.userNameField = value;
			}
		}
		
		public string TenantExternalID {
			get {
				return this.tenantExternalIDField;
			}
			set {
				this.tenantExternalIDField = value;
			}
		}
		
		public string AppInstanceExternalID {
			get {
				return this.appInstanceExternalIDField;
			}
			set {
				this.appInstanceExternalIDField = value;
			}
		}
		
		public bool CreateForPartner {
			get {
				return this.createForPartnerField;
			}
			set {
				this.createForPartnerField = value;
			}
		}
		
		public string PartnerID {
			get {
				return this.partnerIDField;
			}
			set {
				this.partnerIDField = value;
			}
		}
		
		public string RegistrationGUIDToken {
			get {
				return this.registrationGUIDTokenField;
			}
			set {
				this.registrationGUIDTokenField = value;
			}
		}
		
		public ConnectionStringPointer DBID {
			get {
				return this.dBIDField;
			}
			set {
				this.dBIDField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class PrescriptionUpdateCreationTypeRequest : ePrescribeSvcRequest {
		
		private string rxIDField;
		
		private string scriptMessageIDField;
		
		private string creationTypeField;
		
		public string RxID {
			get {
				return this.rxIDField;
			}
			set {
				this.rxIDField = value;
			}
		}
		
		public string ScriptMessageID {
			get {
				return this.scriptMessageIDField;
			}
			set {
				this.scriptMessageIDField = value;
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
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class RejectScriptMessageRequest : ePrescribeSvcRequest {
		
		private string scriptMessageIDField;
		
		private string reasonCodeField;
		
		private string messageField;
		
		private string prescriberOrderNumberField;
		
		private string shieldSecurityTokenField;
		
		private int siteIDField;
		
		public string ScriptMessageID {
			get {
				return this.scriptMessageIDField;
			}
			set {
				this.scriptMessageIDField = value;
			}
		}
		
		public string ReasonCode {
			get {
				return this.reasonCodeField;
			}
			set {
				this.reasonCodeField = value;
			}
		}
		
		public string Message {
			get {
				return this.messageField;
			}
			set {
				this.messageField = value;
			}
		}
		
		public string PrescriberOrderNumber {
			get {
				return this.prescriberOrderNumberField;
			}
			set {
				this.prescriberOrderNumberField = value;
			}
		}
		
		public string ShieldSecurityToken {
			get {
				return this.shieldSecurityTokenField;
			}
			set {
				this.shieldSecurityTokenField = value;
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
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class ApproveScriptMessageRequest : ePrescribeSvcRequest {
		
		private string scriptMessageIDField;
		
		private bool lookupDetailsViaScriptMessageIDField;
		
		private string dDIField;
		
		private int daysSupplyField;
		
		private decimal quantityField;
		
		private int refillsField;
		
		private string sIGField;
		
		private bool dAWField;
		
		private string providerIDField;
		
		private string commentsField;
		
		private string transmitMethodField;
		
		private string shieldSecurityTokenField;
		
		private string delegateProviderIDField;
		
		private string mddValueField;
		
		public string ScriptMessageID {
			get {
				return this.scriptMessageIDField;
			}
			set {
				this.scriptMessageIDField = value;
			}
		}
		
		public bool LookupDetailsViaScriptMessageID {
			get {
				return this.lookupDetailsViaScriptMessageIDField;
			}
			set {
				this.lookupDetailsViaScriptMessageIDField = value;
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
		
		public int DaysSupply {
			get {
				return this.daysSupplyField;
			}
			set {
				this.daysSupplyField = value;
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
		
		public string SIG {
			get {
				return this.sIGField;
			}
			set {
				this.sIGField = value;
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
		
		public string ProviderID {
			get {
				return this.providerIDField;
			}
			set {
				this.providerIDField = value;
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
		
		public string TransmitMethod {
			get {
				return this.transmitMethodField;
			}
			set {
				this.transmitMethodField = value;
			}
		}
		
		public string ShieldSecurityToken {
			get {
				return this.shieldSecurityTokenField;
			}
			set {
				this.shieldSecurityTokenField = value;
			}
		}
		
		public string DelegateProviderID {
			get {
				return this.delegateProviderIDField;
			}
			set {
				this.delegateProviderIDField = value;
			}
		}
		
		public string MddValue {
			get {
				return this.mddValueField;
			}
			set {
				this.mddValueField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class OutboundInfoScriptMessageRequest : ePrescribeSvcRequest {
		
		private string scriptMessageIDField;
		
		public string ScriptMessageID {
			get {
				return this.scriptMessageIDField;
			}
			set {
				this.scriptMessageIDField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class ScriptMessageRequest : ePrescribeSvcRequest {
		
		private string scriptMessageIDField;
		
		public string ScriptMessageID {
			get {
				return this.scriptMessageIDField;
			}
			set {
				this.scriptMessageIDField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class DeleteScriptMessagesRequest : ePrescribeSvcRequest {
		
		private string[] scriptMessageIDsField;
		
		private ConnectionStringPointer dBIDField;
		
		public string[] ScriptMessageIDs {
			get {
				return this.scriptMessageIDsField;
			}
			set {
				this.scriptMessageIDsField = value;
			}
		}
		
		public ConnectionStringPointer DBID {
			get {
				return this.dBIDField;
			}
			set {
				this.dBIDField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class CreateScriptMessageRequest : ePrescribeSvcRequest {
		
		private string rxIDField;
		
		private int lineNumberField;
		
		private string messageTypeField;
		
		private string shieldSecurityTokenField;
		
		private int siteIDField;
		
		public string RxID {
			get {
				return this.rxIDField;
			}
			set {
				this.rxIDField = value;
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
		
		public string MessageType {
			get {
				return this.messageTypeField;
			}
			set {
				this.messageTypeField = value;
			}
		}
		
		public string ShieldSecurityToken {
			get {
				return this.shieldSecurityTokenField;
			}
			set {
				this.shieldSecurityTokenField = value;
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
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class RxTaskRequest : ePrescribeSvcRequest {
		
		private RxTask rxTaskField;
		
		public RxTask RxTask {
			get {
				return this.rxTaskField;
			}
			set {
				this.rxTaskField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class SendRxToAssistantRequest : ePrescribeSvcRequest {
		
		private string rxIDField;
		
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
	public partial class SaveRxDURRequest : ePrescribeSvcRequest {
		
		private DURInformation dURInformationField;
		
		public DURInformation DURInformation {
			get {
				return this.dURInformationField;
			}
			set {
				this.dURInformationField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class DURCheckSingleRxRequest : ePrescribeSvcRequest {
		
		private string patientIDField;
		
		private string rxIDField;
		
		private string dDIField;
		
		private decimal quantityField;
		
		private int daysSupplyField;
		
		private string sIGIDField;
		
		private int patientAgeField;
		
		private string patientGenderField;
		
		private string rxDataField;
		
		private string dURTypeField;
		
		private DUROptions dUROptionsField;
		
		private int refillQuantityField;
		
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
		
		public string DDI {
			get {
				return this.dDIField;
			}
			set {
				this.dDIField = value;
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
		
		public int DaysSupply {
			get {
				return this.daysSupplyField;
			}
			set {
				this.daysSupplyField = value;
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
		
		public int PatientAge {
			get {
				return this.patientAgeField;
			}
			set {
				this.patientAgeField = value;
			}
		}
		
		public string PatientGender {
			get {
				return this.patientGenderField;
			}
			set {
				this.patientGenderField = value;
			}
		}
		
		public string RxData {
			get {
				return this.rxDataField;
			}
			set {
				this.rxDataField = value;
			}
		}
		
		public string DURType {
			get {
				return this.dURTypeField;
			}
			set {
				this.dURTypeField = value;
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
		
		public int RefillQuantity {
			get {
				return this.refillQuantityField;
			}
			set {
				this.refillQuantityField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class LicenseSiteRequest : ePrescribeSvcRequest {
		
		private string licenseIDField;
		
		private int licenseSiteIDField;
		
		public string LicenseID {
			get {
				return this.licenseIDField;
			}
			set {
				this.licenseIDField = value;
			}
		}
		
		public int LicenseSiteID {
			get {
				return this.licenseSiteIDField;
			}
			set {
				this.licenseSiteIDField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
	public partial class PatientGuidRequest : ePrescribeSvcRequest {
		
		private string patientGUIDField;
		
		private string userIDField;
		
		public string PatientGUID {
			get {
				return this.patientGUIDField;
			}
			set {
				this.patientGUIDField = value;
			}
		}
		
		public string UserID {
			get {
				return this.userIDField;
			}
			set {
				this.userIDField = value;
			}
		}
	}
}
