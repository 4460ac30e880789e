// Data types of the scheduling web services (http://objects.pmws.epp.com/xsd) that the proxies of this
// part and the appointment-sync service (060) use, each with the members the code reads or sets; one
// set in PelleTix serves the four proxies.
namespace PelleTix {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Appointment {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> appId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool appIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string checkinTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string checkoutTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string confirmFlag { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> createDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createDateSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string createdBy { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> duration { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string externalId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string insuranceStatus { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> modifyDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modifyDateSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string notes { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> patientId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool patientIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string preAppFlag { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string providerNpi { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string storeNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Event {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> createDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createDateSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string createdBy { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> duration { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool durationSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eventDateTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> eventId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eventIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string externalId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> modifyDate { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modifyDateSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string notes { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string providerNpi { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string storeNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Mapping {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mapObject { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> PMSId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PMSIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> TABId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TABIdSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Office {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AppointmentType[] examTypeArray { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string storeNumber { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class AppointmentType {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appType { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Transaction {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Appointment appointment { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Event @event { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> archiveId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool archiveIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Patient patient { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string transactionCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> transactionId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool transactionIdSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class UserAccount {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userType { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Patient {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address1 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address2 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altInsCarrier { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altInsGroup { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altInsPhone { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altInsPolicy { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altPhone { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string altPhoneType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string birthDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string city { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> emailOptOut { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool emailOptOutSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string externalId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string firstName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guardianFirst { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guardianLast { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string insCarrier { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string insGroup { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string insPhone { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string insPolicy { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string lastName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string maritalStatus { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string middleName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string notes { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> patientId { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool patientIdSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string postalCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string primaryPhone { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string primaryPhoneType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sex { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string state { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string storeNumber { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Provider {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class Schedule {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://objects.pmws.epp.com/xsd")]
    public partial class SearchResults {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlType(AnonymousType=true, Namespace="http://pmws.epp.com/xsd")]
    public partial class getSystemTimeResponse {
    }
}
