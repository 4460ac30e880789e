// Data types of the partner service (PartnerSvc) that its proxy and ASWebServices use, each with the
// members the code reads or sets.
namespace normeto.opti.allscript {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/")]
    [XmlRootAttribute(Namespace="https://eprescribe.allscripts.com/partnerservices/", IsNullable=false)]
    public partial class AuthHeader : System.Web.Services.Protocols.SoapHeader {
        public string PartnerID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public enum ResponseStatus {
        SUCCESS,
        CRITICAL_ERROR,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public enum PatientIDType {
        MRN,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public enum PatientStatus {
        Unknown,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public enum InterfaceType {
        Unknown,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Errors {
        public string Messages { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Response {
        public ResponseStatus Status { get; set; }
        public string Message { get; set; }
        public Errors Errors { get; set; }
        public User User { get; set; }
        public Patient Patient { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class CCDResponse {
        public ResponseStatus Status { get; set; }
        public string Message { get; set; }
        public string CCD { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class User {
        public string UserGUID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PatientID {
        public string LicenseID { get; set; }
        public PatientIDType Type { get; set; }
        public string Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Patient {
        public PatientID PatientID { get; set; }
        public string PatientGUID { get; set; }
        public string LicenseID { get; set; }
        public string MRN { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleInitial { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZIPCode { get; set; }
        public string Phone { get; set; }
        public string Gender { get; set; }
        public System.DateTime DateOfBirth { get; set; }
        public string Email { get; set; }
        public PatientStatus Status { get; set; }
        public string preferredLanguage { get; set; }
        public string Weight { get; set; }
        public string Height { get; set; }
        public string CCR { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class License {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PatientIDLicense {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PatientList {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PatientListDV {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class UserList {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class UserListDV {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class AuthenticatedUser {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class Claim {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class BPLBase {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class LinkPartnerUserNameRequest : PartnerSvcRequest {
        public string PartnerID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class GetPatientInfoRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RetrieveScriptFromDocumentStoreRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class SetScriptToPrintedStatusRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RegisterDeviceForSsoRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class EstablishMobileSsoRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class GetPushNotificationLogRequest : PartnerSvcRequest {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class PartnerServiceResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RetrieveScriptFromDocumentStoreResponse : PartnerServiceResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class RegisterDeviceForSsoResponse : PartnerServiceResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class EstablishMobileSsoResponse : PartnerServiceResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class GetPushNotificationLogResponse : PartnerServiceResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class CCDFileResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class GetEPATaskStatusResults {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class NotificationFilter {
        public PatientID PatientId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class NotificationResponse {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class TaskFilter {
        public string LicenseID { get; set; }
        public string ProviderID { get; set; }
        public PatientID PatientId { get; set; }
        public bool IncludeUnreconciledTasks { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [XmlTypeAttribute(Namespace="https://eprescribe.allscripts.com/")]
    public partial class TaskResponse {
    }
}
