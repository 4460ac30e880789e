using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace normeto.opti.allscript
{
    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class ShieldAuditEventResponse : ePrescribeSvcResponse
    {
        private SimpleResult resultField;

        public SimpleResult Result
        {
            get
            {
                return resultField;
            }
            set
            {
                resultField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class GetUserShieldCspStatusInfoResponse : ePrescribeSvcResponse
    {
        private bool isTenantShieldCSPAppInstanceAvailableField;
        private bool isUserEnrolledToZentryCspField;
        private bool isUserEnrolledWithIdMeField;

        public bool IsTenantShieldCSPAppInstanceAvailable
        {
            get
            {
                return isTenantShieldCSPAppInstanceAvailableField;
            }
            set
            {
                isTenantShieldCSPAppInstanceAvailableField = value;
            }
        }

        public bool IsUserEnrolledToZentryCsp
        {
            get
            {
                return isUserEnrolledToZentryCspField;
            }
            set
            {
                isUserEnrolledToZentryCspField = value;
            }
        }

        public bool IsUserEnrolledWithIdMe
        {
            get
            {
                return isUserEnrolledWithIdMeField;
            }
            set
            {
                isUserEnrolledWithIdMeField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class CreateAndSignMobileAccessTokenResponse : ePrescribeSvcResponse
    {
        private string accessTokenField;

        public string AccessToken
        {
            get
            {
                return accessTokenField;
            }
            set
            {
                accessTokenField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class ConvertFromHtmlToPdfResponse : ePrescribeSvcResponse
    {
        private string pdfBase64Field;

        public string PdfBase64
        {
            get
            {
                return pdfBase64Field;
            }
            set
            {
                pdfBase64Field = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class GetMessageTrackingAcksResponse : ePrescribeSvcResponse
    {
        private UserMessageTrackingAck[] userMessageTrackingAckListField;

        public UserMessageTrackingAck[] UserMessageTrackingAckList
        {
            get
            {
                return userMessageTrackingAckListField;
            }
            set
            {
                userMessageTrackingAckListField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class SearchAccountsByNameResponse : ePrescribeSvcResponse
    {
        private System.Data.DataTable accountsFoundField;

        public System.Data.DataTable AccountsFound
        {
            get
            {
                return accountsFoundField;
            }
            set
            {
                accountsFoundField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class GetMatchingPharmacyResponse : ePrescribeSvcResponse
    {
        private string pharmacyIDField;
        private string nABPField;
        private string nPIField;

        public string PharmacyID
        {
            get
            {
                return pharmacyIDField;
            }
            set
            {
                pharmacyIDField = value;
            }
        }

        public string NABP
        {
            get
            {
                return nABPField;
            }
            set
            {
                nABPField = value;
            }
        }

        public string NPI
        {
            get
            {
                return nPIField;
            }
            set
            {
                nPIField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class GetPendingScriptsResponse : ePrescribeSvcResponse
    {
        private MessageQueueScriptInfo[] messageQueueScriptInfoListField;

        public MessageQueueScriptInfo[] MessageQueueScriptInfoList
        {
            get
            {
                return messageQueueScriptInfoListField;
            }
            set
            {
                messageQueueScriptInfoListField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class UpdateOfficeLocationResponse
    {
        private string licenseIDField;
        private string partnerIDField;
        private Errors1[] errorsField;
        private int officeIDField;
        private string officeNameField;
        private string address1Field;
        private string address2Field;
        private string cityField;
        private string stateField;
        private string zipCodeField;
        private string phoneAreaCodeField;
        private string phoneNumberField;
        private string faxAreaCodeField;
        private string faxNumberField;
        private bool activeField;
        private string timeZoneField;
        private bool allowAdminField;
        private Preferences[] preferencesField;
        private bool isSuccessfulField;

        public string LicenseID
        {
            get
            {
                return licenseIDField;
            }
            set
            {
                licenseIDField = value;
            }
        }

        public string PartnerID
        {
            get
            {
                return partnerIDField;
            }
            set
            {
                partnerIDField = value;
            }
        }

        public Errors1[] Errors
        {
            get
            {
                return errorsField;
            }
            set
            {
                errorsField = value;
            }
        }

        public int OfficeID
        {
            get
            {
                return officeIDField;
            }
            set
            {
                officeIDField = value;
            }
        }

        public string OfficeName
        {
            get
            {
                return officeNameField;
            }
            set
            {
                officeNameField = value;
            }
        }

        public string Address1
        {
            get
            {
                return address1Field;
            }
            set
            {
                address1Field = value;
            }
        }

        public string Address2
        {
            get
            {
                return address2Field;
            }
            set
            {
                address2Field = value;
            }
        }

        public string City
        {
            get
            {
                return cityField;
            }
            set
            {
                cityField = value;
            }
        }

        public string State
        {
            get
            {
                return stateField;
            }
            set
            {
                stateField = value;
            }
        }

        public string ZipCode
        {
            get
            {
                return zipCodeField;
            }
            set
            {
                zipCodeField = value;
            }
        }

        public string PhoneAreaCode
        {
            get
            {
                return phoneAreaCodeField;
            }
            set
            {
                phoneAreaCodeField = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return phoneNumberField;
            }
            set
            {
                phoneNumberField = value;
            }
        }

        public string FaxAreaCode
        {
            get
            {
                return faxAreaCodeField;
            }
            set
            {
                faxAreaCodeField = value;
            }
        }

        public string FaxNumber
        {
            get
            {
                return faxNumberField;
            }
            set
            {
                faxNumberField = value;
            }
        }

        public bool Active
        {
            get
            {
                return activeField;
            }
            set
            {
                activeField = value;
            }
        }

        public string TimeZone
        {
            get
            {
                return timeZoneField;
            }
            set
            {
                timeZoneField = value;
            }
        }

        public bool AllowAdmin
        {
            get
            {
                return allowAdminField;
            }
            set
            {
                allowAdminField = value;
            }
        }

        public Preferences[] Preferences
        {
            get
            {
                return preferencesField;
            }
            set
            {
                preferencesField = value;
            }
        }

        public bool IsSuccessful
        {
            get
            {
                return isSuccessfulField;
            }
            set
            {
                isSuccessfulField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class Preferences
    {
        private string nameField;
        private string valueField;

        public string Name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        public string Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class OfficeLocation
    {
        private string siteIDField;
        private string siteNameField;
        private string address1Field;
        private string address2Field;
        private string cityField;
        private string stateField;
        private string zipCodeField;
        private Phone phoneField;
        private Phone faxField;

        public string SiteID
        {
            get
            {
                return siteIDField;
            }
            set
            {
                siteIDField = value;
            }
        }

        public string SiteName
        {
            get
            {
                return siteNameField;
            }
            set
            {
                siteNameField = value;
            }
        }

        public string Address1
        {
            get
            {
                return address1Field;
            }
            set
            {
                address1Field = value;
            }
        }

        public string Address2
        {
            get
            {
                return address2Field;
            }
            set
            {
                address2Field = value;
            }
        }

        public string City
        {
            get
            {
                return cityField;
            }
            set
            {
                cityField = value;
            }
        }

        public string State
        {
            get
            {
                return stateField;
            }
            set
            {
                stateField = value;
            }
        }

        public string ZipCode
        {
            get
            {
                return zipCodeField;
            }
            set
            {
                zipCodeField = value;
            }
        }

        public Phone Phone
        {
            get
            {
                return phoneField;
            }
            set
            {
                phoneField = value;
            }
        }

        public Phone Fax
        {
            get
            {
                return faxField;
            }
            set
            {
                faxField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class Phone
    {
        private string areaCodeField;
        private string baseNumberField;
        private PhoneType typeField;

        public string AreaCode
        {
            get
            {
                return areaCodeField;
            }
            set
            {
                areaCodeField = value;
            }
        }

        public string BaseNumber
        {
            get
            {
                return baseNumberField;
            }
            set
            {
                baseNumberField = value;
            }
        }

        public PhoneType Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class GetOfficeLocationsResponse
    {
        private OfficeLocation[] officeLocationsField;
        private string[] messagesField;
        private bool successField;

        public OfficeLocation[] OfficeLocations
        {
            get
            {
                return officeLocationsField;
            }
            set
            {
                officeLocationsField = value;
            }
        }

        public string[] Messages
        {
            get
            {
                return messagesField;
            }
            set
            {
                messagesField = value;
            }
        }

        public bool Success
        {
            get
            {
                return successField;
            }
            set
            {
                successField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class AddOfficeLocationResponse
    {
        private string licenseIDField;
        private string partnerIDField;
        private Errors1[] errorsField;
        private int officeIDField;
        private string officeNameField;
        private string address1Field;
        private string address2Field;
        private string cityField;
        private string stateField;
        private string zipCodeField;
        private string phoneAreaCodeField;
        private string phoneNumberField;
        private string faxAreaCodeField;
        private string faxNumberField;
        private string activeField;
        private string timeZoneField;
        private bool allowAdminField;
        private Preferences[] preferencesField;
        private bool isSuccessfulField;

        public string LicenseID
        {
            get
            {
                return licenseIDField;
            }
            set
            {
                licenseIDField = value;
            }
        }

        public string PartnerID
        {
            get
            {
                return partnerIDField;
            }
            set
            {
                partnerIDField = value;
            }
        }

        public Errors1[] Errors
        {
            get
            {
                return errorsField;
            }
            set
            {
                errorsField = value;
            }
        }

        public int OfficeID
        {
            get
            {
                return officeIDField;
            }
            set
            {
                officeIDField = value;
            }
        }

        public string OfficeName
        {
            get
            {
                return officeNameField;
            }
            set
            {
                officeNameField = value;
            }
        }

        public string Address1
        {
            get
            {
                return address1Field;
            }
            set
            {
                address1Field = value;
            }
        }

        public string Address2
        {
            get
            {
                return address2Field;
            }
            set
            {
                address2Field = value;
            }
        }

        public string City
        {
            get
            {
                return cityField;
            }
            set
            {
                cityField = value;
            }
        }

        public string State
        {
            get
            {
                return stateField;
            }
            set
            {
                stateField = value;
            }
        }

        public string ZipCode
        {
            get
            {
                return zipCodeField;
            }
            set
            {
                zipCodeField = value;
            }
        }

        public string PhoneAreaCode
        {
            get
            {
                return phoneAreaCodeField;
            }
            set
            {
                phoneAreaCodeField = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return phoneNumberField;
            }
            set
            {
                phoneNumberField = value;
            }
        }

        public string FaxAreaCode
        {
            get
            {
                return faxAreaCodeField;
            }
            set
            {
                faxAreaCodeField = value;
            }
        }

        public string FaxNumber
        {
            get
            {
                return faxNumberField;
            }
            set
            {
                faxNumberField = value;
            }
        }

        public string Active
        {
            get
            {
                return activeField;
            }
            set
            {
                activeField = value;
            }
        }

        public string TimeZone
        {
            get
            {
                return timeZoneField;
            }
            set
            {
                timeZoneField = value;
            }
        }

        public bool AllowAdmin
        {
            get
            {
                return allowAdminField;
            }
            set
            {
                allowAdminField = value;
            }
        }

        public Preferences[] Preferences
        {
            get
            {
                return preferencesField;
            }
            set
            {
                preferencesField = value;
            }
        }

        public bool IsSuccessful
        {
            get
            {
                return isSuccessfulField;
            }
            set
            {
                isSuccessfulField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class RxTask
    {
        private long rxTaskIDField;
        private PrescriptionTaskType1 typeField;
        private PrescriptionTaskStatus taskStatusField;
        private PrescriptionStatus rxStatusField;
        private string commentsField;
        private string userIDField;
        private string relatedUserIDField;

        public long RxTaskID
        {
            get
            {
                return rxTaskIDField;
            }
            set
            {
                rxTaskIDField = value;
            }
        }

        public PrescriptionTaskType1 Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
            }
        }

        public PrescriptionTaskStatus TaskStatus
        {
            get
            {
                return taskStatusField;
            }
            set
            {
                taskStatusField = value;
            }
        }

        public PrescriptionStatus RxStatus
        {
            get
            {
                return rxStatusField;
            }
            set
            {
                rxStatusField = value;
            }
        }

        public string Comments
        {
            get
            {
                return commentsField;
            }
            set
            {
                commentsField = value;
            }
        }

        public string UserID
        {
            get
            {
                return userIDField;
            }
            set
            {
                userIDField = value;
            }
        }

        public string RelatedUserID
        {
            get
            {
                return relatedUserIDField;
            }
            set
            {
                relatedUserIDField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class DURCopyright
    {
        private string statementField;
        private System.DateTime createdField;
        private string productNameField;
        private System.DateTime issueDateField;
        private System.DateTime expirationDateField;
        private string versionField;
        private string fileModeField;
        private string authorField;

        public string Statement
        {
            get
            {
                return statementField;
            }
            set
            {
                statementField = value;
            }
        }

        public System.DateTime Created
        {
            get
            {
                return createdField;
            }
            set
            {
                createdField = value;
            }
        }

        public string ProductName
        {
            get
            {
                return productNameField;
            }
            set
            {
                productNameField = value;
            }
        }

        public System.DateTime IssueDate
        {
            get
            {
                return issueDateField;
            }
            set
            {
                issueDateField = value;
            }
        }

        public System.DateTime ExpirationDate
        {
            get
            {
                return expirationDateField;
            }
            set
            {
                expirationDateField = value;
            }
        }

        public string Version
        {
            get
            {
                return versionField;
            }
            set
            {
                versionField = value;
            }
        }

        public string FileMode
        {
            get
            {
                return fileModeField;
            }
            set
            {
                fileModeField = value;
            }
        }

        public string Author
        {
            get
            {
                return authorField;
            }
            set
            {
                authorField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class DURCustomMed
    {
        private int dURIDField;
        private string medNameField;
        private string rxIDField;
        private string warningTextField;
        private string warningDataXMLField;

        public int DURID
        {
            get
            {
                return dURIDField;
            }
            set
            {
                dURIDField = value;
            }
        }

        public string MedName
        {
            get
            {
                return medNameField;
            }
            set
            {
                medNameField = value;
            }
        }

        public string RxID
        {
            get
            {
                return rxIDField;
            }
            set
            {
                rxIDField = value;
            }
        }

        public string WarningText
        {
            get
            {
                return warningTextField;
            }
            set
            {
                warningTextField = value;
            }
        }

        public string WarningDataXML
        {
            get
            {
                return warningDataXMLField;
            }
            set
            {
                warningDataXMLField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class DURDosageWarning
    {
        private string titleField;
        private string warningTextField;
        private string[] effectsField;

        public string Title
        {
            get
            {
                return titleField;
            }
            set
            {
                titleField = value;
            }
        }

        public string WarningText
        {
            get
            {
                return warningTextField;
            }
            set
            {
                warningTextField = value;
            }
        }

        public string[] Effects
        {
            get
            {
                return effectsField;
            }
            set
            {
                effectsField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class DURDosage
    {
        private int dURIDField;
        private string medNameField;
        private string strengthField;
        private string strengthUOMField;
        private decimal quantityField;
        private decimal unitsPerDayField;
        private decimal individualDoseField;
        private int daysSupplyField;
        private int refillsField;
        private DURDosageWarning[] warningsField;
        private string warningTextField;
        private string warningDataXMLField;

        public int DURID
        {
            get
            {
                return dURIDField;
            }
            set
            {
                dURIDField = value;
            }
        }

        public string MedName
        {
            get
            {
                return medNameField;
            }
            set
            {
                medNameField = value;
            }
        }

        public string Strength
        {
            get
            {
                return strengthField;
            }
            set
            {
                strengthField = value;
            }
        }

        public string StrengthUOM
        {
            get
            {
                return strengthUOMField;
            }
            set
            {
                strengthUOMField = value;
            }
        }

        public decimal Quantity
        {
            get
            {
                return quantityField;
            }
            set
            {
                quantityField = value;
            }
        }

        public decimal UnitsPerDay
        {
            get
            {
                return unitsPerDayField;
            }
            set
            {
                unitsPerDayField = value;
            }
        }

        public decimal IndividualDose
        {
            get
            {
                return individualDoseField;
            }
            set
            {
                individualDoseField = value;
            }
        }

        public int DaysSupply
        {
            get
            {
                return daysSupplyField;
            }
            set
            {
                daysSupplyField = value;
            }
        }

        public int Refills
        {
            get
            {
                return refillsField;
            }
            set
            {
                refillsField = value;
            }
        }

        public DURDosageWarning[] Warnings
        {
            get
            {
                return warningsField;
            }
            set
            {
                warningsField = value;
            }
        }

        public string WarningText
        {
            get
            {
                return warningTextField;
            }
            set
            {
                warningTextField = value;
            }
        }

        public string WarningDataXML
        {
            get
            {
                return warningDataXMLField;
            }
            set
            {
                warningDataXMLField = value;
            }
        }
    }

    [Serializable]
    [GeneratedCode("wsdl", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://eprescribe.allscripts.com/")]
    public class DURDuplicateTherapy
    {
        private Rx[] duplicateTherapyRxsField;
        private int dURIDField;
        private string rxIDField;
        private string rxNumberField;
        private string dDIField;
        private string medNameField;
        private string strengthField;
        private string strengthUOMField;
        private decimal quantityField;
        private string packageDescriptionField;
        private int daysSupplyField;
        private int refillsField;
        private string sigTextField;
        private string dosageFormField;
        private System.DateTime rxDateField;
        private string routeOfAdminDescriptionField;
        private string warningTextField;
        private string warningDataXMLField;

        public Rx[] DuplicateTherapyRxs
        {
            get
            {
                return duplicateTherapyRxsField;
            }
            set
            {
                duplicateTherapyRxsField = value;
            }
        }

        public int DURID
        {
            get
            {
                return dURIDField;
            }
            set
            {
                dURIDField = value;
            }
        }

        public string RxID
        {
            get
            {
                return rxIDField;
            }
            set
            {
                rxIDField = value;
            }
        }

        public string RxNumber
        {
            get
            {
                return rxNumberField;
            }
            set
            {
                rxNumberField = value;
            }
        }

        public string DDI
        {
            get
            {
                return dDIField;
            }
            set
            {
                dDIField = value;
            }
        }

        public string MedName
        {
            get
            {
                return medNameField;
            }
            set
            {
                medNameField = value;
            }
        }

        public string Strength
        {
            get
            {
                return strengthField;
            }
            set
            {
                strengthField = value;
            }
        }

        public string StrengthUOM
        {
            get
            {
                return strengthUOMField;
            }
            set
            {
                strengthUOMField = value;
            }
        }

        public decimal Quantity
        {
            get
            {
                return quantityField;
            }
            set
            {
                quantityField = value;
            }
        }

        public string PackageDescription
        {
            get
            {
                return packageDescriptionField;
            }
            set
            {
                packageDescriptionField = value;
            }
        }

        public int DaysSupply
        {
            get
            {
                return daysSupplyField;
            }
            set
            {
                daysSupplyField = value;
            }
        }

        public int Refills
        {
            get
            {
                return refillsField;
            }
            set
            {
                refillsField = value;
            }
        }

        public string SigText
        {
            get
            {
                return sigTextField;
            }
            set
            {
                sigTextField = value;
            }
        }

        public string DosageForm
        {
            get
            {
                return dosageFormField;
            }
            set
            {
                dosageFormField = value;
            }
        }

        public System.DateTime RxDate
        {
            get
            {
                return rxDateField;
            }
            set
            {
                rxDateField = value;
            }
        }

        public string RouteOfAdminDescription
        {
            get
            {
                return routeOfAdminDescriptionField;
            }
            set
            {
                routeOfAdminDescriptionField = value;
            }
        }

        public string WarningText
        {
            get
            {
                return warningTextField;
            }
            set
            {
                warningTextField = value;
            }
        }

        public string WarningDataXML
        {
            get
            {
                return warningDataXMLField;
            }
            set
            {
                warningDataXMLField = value;
            }
        }
    }
}
