/*
 * Defines the claim payload exchanged as JSON with Newtonsoft, from the top-level VSP_Claim down
 * to small flag, signature and diagnosis holders. Enum-typed fields carry StringEnumConverter so
 * they travel as names, and many flags are nullable so an unset value stays distinct from false.
 * VSP_Claim inherits FaultException from VSP_Object to carry error details, and
 * hasValidationMessages scans claim-level and service-line messages. VSP_Claim_Exam doubles as a
 * catalog item whose static list supplies selectable exam codes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORMETO.VSP
{
    #region Claims

    #region Objects

    #region VSP_Claim_Extend
    /// <summary>
    /// Pairs a claim with local record identifiers and a timestamp. Being public fields, they are
    /// serialized along with the inherited claim members under default Json.NET settings.
    /// </summary>
    public class VSP_Claim_Extend : VSP_Claim
    {
        public int id;
        public int acctid;
        public int invoiceid;
        /// <summary>
        /// Nullable, so a record with no date keeps null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? datet;
        public string vsrnumber;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_Extend()
        { }
    }
    #endregion VSP_Claim_Extend

    #region VSP_Claim
    /// <summary>
    /// Top-level claim. Nested objects stay null until filled, and the FaultException field
    /// inherited from VSP_Object can carry error details on the same object.
    /// </summary>
    public class VSP_Claim : VSP_Object
    {
        public string trackingNumber;
        /// <summary>
        /// Dates and timestamps in this class are plain strings, passed through as given with no
        /// parsing or format checking here.
        /// </summary>
        public string dateOfService;
        public string productPackageName;
        public string lastUpdateDateTime;
        public string lastDoctorUpdatedDateTime;

        /// <summary>
        /// StringEnumConverter writes and reads the enum by member name instead of its number; null
        /// leaves the status unset.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_PatientEncounter_Status? status;

        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_Claim_Action? action;

        public string vsrIssueTimeStamp;

        //patient's
        public VSP_Membership patient;
        /// <summary>
        /// Each signature holder pairs a signed flag with a date string.
        /// </summary>
        public VSP_Signature patientSignature;
        public string patientAccountNumber;

        //insuree's
        public VSP_Membership member;
        public VSP_Signature memberSignature;
        public string memberPolicyGroupNumber;
        public string memberInsurancePlanProgramName;

        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_InsuranceType_Code? insuranceTypeCode;

        public VSP_OtherInsured otherInsured;

        //care provider's
        public VSP_Location serviceLocation;
        public VSP_Provider doctor;
        public VSP_Signature doctorSignature;

        public string claimSubmissionReceiptTimestamp;
        public string claimSubmissionReceiptDcn;
        public string claimSubmissionReceiptId;

        public string clientClassId;
        public string clientFsaIndicator;
        public string clientPopulationCode;

        public VSP_Name referringDoctorName;
        public string referringDoctorNPI;

        public string providerNetworkId; //@required
        public string providerOfficeBillingName;

        [JsonConverter(typeof(StringEnumConverter))]
        public VSP_ProviderTaxID_Type? providerTaxIdType;

        public VSP_Claim_Diag[] cms1500Diagnoses; //@required
        public VSP_Claim_Type conditionRelatedTo; //@required
        public string illnessInjuryOnsetDate;
        public string priorIllnessInjuryOnsetDate;
        public string unableToWorkStartDate;
        public string unableToWorkEndDate;
        public string hospitalizationAdmitDate;
        public string hospitalizationReleaseDate;


        public VSP_Claim_ServiceLine[] serviceLines; //@required

        /// <summary>
        /// A plain double, so it defaults to 0 rather than being absent when never set.
        /// </summary>
        public double patientPaymentAmount;

        /// <summary>
        /// Claim-level messages; hasValidationMessages reads only the first entry of this list.
        /// </summary>
        public List<VSP_Patient_Encounter_Validation_Message> patientEncounterValidationMessages;

        public string additionalClaimInformationHCFABox19;

        public string medicaidResubmissionCode;

        public string originatingSystemCode;

        public string originalReferenceNumber;
        public string priorAuthorizationNumber;

        public VSP_Claim_Exam exam;
        public VSP_Claim_CL contactLens;
        public VSP_Lab_Order_Information labOrderInformation;
        public VSP_PatientCondition patientConditions;

        public string cobAuthorizationNumber;
        /// <summary>
        /// These indicators are nullable, so each has three states: true, false, or not provided.
        /// </summary>
        public bool? doctorAcceptAssignmentIndicator;
        public bool? electiveContactLensServiceIndicator;
        public bool? examServiceIndicator;
        public bool? frameServiceIndicator;
        public bool? includeDoctorServiceReport;
        public string doctorServiceReportHtml;
        public bool? includePackingSlipReport;
        public string packingSlipReportHtml;
        public bool? otherInsuranceIndicator;
        public bool? primaryCarePhysicianFormIndicator;
        public bool? priorAuthorizationApprovalIndicator;
        public bool? repairOrReplaceIndicator;
        public bool? visionSavingsStatementIndicator;
        public VSP_NetworkKey providerNetworkKey;




        /// <summary>
        /// A method to check if there are any validation messages associated with this object.
        /// </summary>
        /// <returns></returns>
        public bool hasValidationMessages()
        {
            // Returns true as soon as the first claim-level message is non-null; later entries in
            // that list are not examined.
            if (patientEncounterValidationMessages != null && patientEncounterValidationMessages.Count > 0 && patientEncounterValidationMessages[0] != null)
                return true;
            else
            {
                // Service lines are scanned only when the array's first element is non-null; then
                // a line counts if the first entry of its own message list is non-null. Example:
                // lines [A with no messages, B with one message] return true because of B, while
                // [null, B] returns false without looking at B.
                if (serviceLines != null && serviceLines.Length > 0 && serviceLines[0] != null)
                {
                    for (var index = 0; index < serviceLines.Length; index++)
                        if (serviceLines[index] != null && serviceLines[index].serviceLineValidationMessages != null && serviceLines[index].serviceLineValidationMessages.Count > 0 && serviceLines[index].serviceLineValidationMessages[0] != null)
                            return true;
                }
                // Reached when neither the claim nor any scanned line has a leading non-null
                // message, including when both collections are null.
                return false;
            }

        }

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim() { }
    }
    #endregion VSP_Claim

    #region VSP_Claim_Status
    /// <summary>
    /// Status reply shape with loosely typed errors. Status here is a plain string, unlike the enum
    /// on VSP_Claim.
    /// </summary>
    public class VSP_Claim_Status
    {
        public List<object> errors;

        public string status;
        public string trackingNumber;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_Status() { }
    }
    #endregion VSP_Claim_Status

    #region VSP_Claim_Exam
    /// <summary>
    /// Exam service entry that also acts as a catalog item, identified by its service code.
    /// </summary>
    public class VSP_Claim_Exam : VSP_Catalog_Item
    {
        public string examServiceCode;
        public bool? dilation;
        public bool? refraction;


        //=============================
        // Catalog

        /// <summary>
        /// A method to get the item's coded ID.
        /// </summary>
        /// <returns></returns>
        public override string getIDCode()
        {
            // The catalog ID is the raw service code, for example "92014".
            return this.examServiceCode;
        }

        /// <summary>
        /// Get a set of known exam codes.
        /// </summary>
        /// <returns></returns>
        public static VSP_Claim_Exam[] getExamCodes()
        {
            // Each row is a code followed by its label; all 18 rows become exam items below.
            var examCodeArray = new string[][]
            { new[]{ "92002", "New Patient -Intermediate Exam"}
            , new[]{ "92004", "New Patient -Comprehensive Exam"}
            , new[]{ "92012", "Existing Patient -Intermediate Exam"}
            , new[]{ "92014", "Existing Patient -Comprehensive Exam"}
            , new[]{ "S0620", "New Patient -Routine ophthalmological examination including refraction"}
            , new[]{ "S0621", "Existing Patient -Routine ophthalmological examination including refraction"}
            , new[]{ "99201", "New Patient -Problem focused exam -straightforward medical decision"}
            , new[]{ "99202", "New Patient -Expanded problem focused exam - an expanded problem"}
            , new[]{ "99203", "New Patient -Detailed exam - straightforward medical decision"}
            , new[]{ "99204", "New Patient -Comprehensive exam - medical decision of low complexity"}
            , new[]{ "99205", "New Patient -Comprehensive exam - medical decision of high complexity"}
            , new[]{ "99211", "Existing Patient -Problem focused exam -straightforward medical decision"}
            , new[]{ "99212", "Existing Patient -Expanded problem focused exam - an expanded problem"}
            , new[]{ "99213", "Existing Patient -Detailed exam - straightforward medical decision"}
            , new[]{ "99214", "Existing Patient -Comprehensive exam - medical decision of low complexity"}
            , new[]{ "99215", "Existing Patient -Comprehensive exam - medical decision of high complexity"}

            // lab order hcpcs 
            , new[]{ "83861", "Microfluidic analysis utilizing an integrated collection and analysis device tear osmolarity"}
            , new[]{ "87809", "Infectious Agent Antigen Detection With Direct Optical Observation; Adenovirus"}
            };

            // A new array and new items are built on every call, so a caller may change them
            // without affecting later results.
            var examItems = new VSP_Claim_Exam[examCodeArray.Length];
            for (var index = 0; index < examCodeArray.Length; index++)
            {
                var examItem = new VSP_Claim_Exam();
                // Every generated item has dilation and refraction set to true, whatever its code.
                examItem.dilation = true;
                examItem.refraction = true;
                examItem.examServiceCode = examCodeArray[index][0];
                // The description repeats the code before the label, for example "92002 | New
                // Patient -Intermediate Exam".
                examItem.description = examCodeArray[index][0] + " | " + examCodeArray[index][1];

                examItems[index] = examItem;
            }

            return examItems;
        }
    }
    #endregion VSP_Claim_Exam

    #region VSP_Claim_CL
    /// <summary>
    /// Contact lens service details. Options, manufacturer and prescription are nested objects,
    /// while the box and supply counts are nullable integers left null when not given.
    /// </summary>
    public class VSP_Claim_CL
    {
        public string serviceCode;
        public VSP_ContactLens_Option clReasonCode;
        public VSP_ContactLens_Option clModality;
        public VSP_ContactLens_Manufacturer clManufacturer;
        public string brandName;
        public string materialType;
        public int? numberOfBoxes;
        public int? annualSupplyCount;
        public VSP_ContactLens_Prescription necessaryContactLensPrescription;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_CL() { }
    }
    #endregion VSP_Claim_CL

    #region VSP_Claim_Type
    /// <summary>
    /// Flags for what the condition is related to. The plain bools default to false, and this class
    /// does not check the state code string.
    /// </summary>
    public class VSP_Claim_Type
    {
        public bool employment;
        public bool autoAccident;
        public string autoAccidentStateCode;
        public bool otherAccident;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_Type() { }
    }
    #endregion VSP_Claim_Type

    #region VSP_Claim_Diag
    /// <summary>
    /// One diagnosis entry: a code and its position, both kept as strings.
    /// </summary>
    public class VSP_Claim_Diag
    {
        public string diagnosisCode;
        public string position;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_Diag() { }
    }
    #endregion VSP_Claim_Diag

    #region VSP_Claim_ServiceLine
    /// <summary>
    /// Billed amount is a nullable decimal, while lineNumber and unitCount are plain ints that
    /// default to 0.
    /// </summary>
    public class VSP_Claim_ServiceLine
    {
        public decimal? billedAmount;
        public string cptHcpcsCode;			// Vision Packages will not be submitted
        public string[] diagnosisPointers;
        public bool? emergencyIndicator;
        public bool? epsdtIndicator;
        public int lineNumber;
        public string[] modifierCodes;
        public string placeOfServiceCode;
        public string serviceEndDate;
        /// <summary>
        /// Per-line messages that hasValidationMessages checks through their first element only.
        /// </summary>
        public List<VSP_Patient_Encounter_Validation_Message> serviceLineValidationMessages;
        public string serviceStartDate;
        public int unitCount;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Claim_ServiceLine() { }
    }
    #endregion VSP_Claim_ServiceLine

    #region VSP_Patient_Encounter_Validation_Message
    /// <summary>
    /// One validation message; the same type serves both the claim-level list and each service-line
    /// list.
    /// </summary>
    public class VSP_Patient_Encounter_Validation_Message
    {
        public bool acknowledged;
        public string category;  // "VALIDATION"
        public string description;
        public string errorNumber;  // error code
        public string[] fieldIds;    //field names
        public string levelCode;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Patient_Encounter_Validation_Message() { }
    }
    #endregion VSP_Patient_Encounter_Validation_Message

    #region VSP_Signature
    /// <summary>
    /// A signed flag, false by default, plus the signing date as a string.
    /// </summary>
    public class VSP_Signature
    {    
        public bool indicator;
        public string dateSigned;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_Signature() { }
    }
    #endregion VSP_Signature

    #region VSP_OtherInsured
    /// <summary>
    /// Name and coverage of a second insured party, all kept as strings.
    /// </summary>
    public class VSP_OtherInsured
    {
        public string firstName;
        public string middleInitial;
        public string lastName;
        public string insurancePlanProgramName;
        public string policyGroupNumber;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_OtherInsured() { }
    }
    #endregion VSP_OtherInsured

    #region VSP_PatientCondition
    /// <summary>
    /// Nullable flags let each condition be true, false or unreported. Nothing here keeps
    /// noConditionIndicator consistent with the other flags.
    /// </summary>
    public class VSP_PatientCondition
    {
        //condition flags
        public bool? ageRelatedMacularDegenerationIndicator;
        public bool? arcusIndicator;
        public bool? diabetesIndicator;
        public bool? diabeticRetinopathyIndicator;
        public bool? glaucomaIndicator;
        public bool? highCholesterolIndicator;
        public bool? hypertensionIndicator;
        public bool? noConditionIndicator;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_PatientCondition() { }
    }
    #endregion VSP_PatientCondition

    #region VSP_NetworkKey
    /// <summary>
    /// Wraps the network identifier in its own object.
    /// </summary>
    public class VSP_NetworkKey
    {
        public string networkId;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public VSP_NetworkKey() { }
    }
    #endregion VSP_NetworkKey

    #endregion Objects

    #endregion Claims
}
