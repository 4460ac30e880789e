/*
 * Holds the data for one order as mutable, serializable property holders. VSPOrderProperties
 * carries the order, insurance, member, patient, provider, claim and service-flag values as
 * strings and dates. Its constructor creates the LensInfo, FrameInfo, PrescriptionInfo and
 * ContactsInfo objects it owns. LensInfo keeps right/left pairs of lens settings and a list of
 * LensOptionInfo entries, which its own constructor starts empty. Callers fill everything through
 * public setters, and only the PatientZipCode setter changes its input. ToString reads the save
 * date, the authorization number and the "Y" service flags, two of them on Contacts, to build a
 * one-line summary.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORMETO.VSP
{
    /// <summary>
    /// Flat record for one order. Every scalar property reads and writes its backing field
    /// directly, except PatientZipCode, whose setter shortens long values; no property validates,
    /// parses or converts. Because of [Serializable], serializers that honour that attribute work
    /// from the private fields. Renaming a field can therefore change their output even when the
    /// public property name stays the same.
    /// </summary>
    [Serializable]
    public class VSPOrderProperties
    {
        //Order Information
        private string _benefit;
        /// <summary>
        /// The only nullable date in the class, so "never saved" can be told apart from a real
        /// value. ToString prints a date only when this has a value.
        /// </summary>
        private DateTime? _saveDate;
        /// <summary>
        /// Insurance-program fields, kept as free strings with no checks on their content. The
        /// Medicaid property reads and writes _medicalID, so search by property name rather than
        /// field name when tracing it.
        /// </summary>
        private string _medicare;
        private string _medicalID;
        private string _campus;
        private string _chamva;
        private string _authorizationNumber;
        private string _renderingProviderNPI;
        private string _doctorName;
        private string _groupId;
        private string _groupHealthPlan;
        private string _other;
        private string _fECABlkLung;
        /// <summary>
        /// A plain DateTime, so an order that never set it reads back as DateTime.MinValue rather
        /// than null. The same holds for every other non-nullable DateTime field in this class, and
        /// callers must treat MinValue as "not given".
        /// </summary>
        private DateTime _dateOfService;
        /// <summary>
        /// ToString tests ExamService against the exact, case-sensitive string "Y". A value such as
        /// "y", "Yes" or null counts as no exam in the summary.
        /// </summary>
        private string _examService;
        private string _typeOfExam;
        private string _diabetes;
        private string _retinopathy;
        private string _hypertension;
        private string _cholesterol;
        private string _refraction;
        private string _dilation;
        private string _cptCode;
        /// <summary>
        /// Fees, charges and amounts are strings in these classes, so nothing here does arithmetic,
        /// rounding or currency checks on them.
        /// </summary>
        private string _usualAndCustomaryFeeForExam;
        private string _memberID;
        private string _memberName;
        private string _memberAddressLine1;
        private string _memberCity;
        private string _memberState;
        private string _memberZip;
        /// <summary>
        /// Same MinValue-when-unset rule as _dateOfService applies to this birth date and to the
        /// other insured's birth date below.
        /// </summary>
        private DateTime _insuredsDOB;
        private string _insurancePlanName;
        private string _employersName;
        private string _insuredPolicyGroup;
        private string _iSex;
        /// <summary>
        /// A string flag, not a bool, so callers choose the encoding. Nothing in this class reads
        /// it.
        /// </summary>
        private string _isAnotherHealthPlan;
        private string _otherInsuredName;
        private string _otherInsuredPolicyNum;
        private string _otherInsuredRelation;
        private DateTime _otherInsuredDOB;
        private string _otherInsuredSex;
        private string _otherInsuredEmployer;
        private string _otherInsuredPlanName;
        private string _patientSecAuthorizationNum;
        private string _patientRelation;
        private string _patientIDNumber;
        private string _patientName;
        private DateTime _patientBirthDate;
        private string _patientGender;
        private string _patientAddressLine1;
        private string _patientCity;
        private string _patientState;
        /// <summary>
        /// Assigned only by the PatientZipCode setter within this class, so any value that passed
        /// through the setter is at most five characters long.
        /// </summary>
        private string _patientZipCode;
        private string _patientPhone;
        private string _patientNo;
        /// <summary>
        /// Patient status and its claim-specific variant are two separate strings. Setting one
        /// never updates the other.
        /// </summary>
        private string _newOrEstablishedPatient;
        private string _patientStatus;
        private string _patientStatusForVSPClaim;
        private string _referringPhysicianName;
        private string _referringPhysicianNPI;
        private string _referringPhysicianState;
        /// <summary>
        /// Stored exactly as given, with no formatting of separators or check of TaxIdType against
        /// the number.
        /// </summary>
        private string _federalTaxIDNumber;
        private string _taxIdType;
        private string _acceptAssignment;
        private string _paymentArrangementID;
        private string _facilityServiceRendered;
        private string _facilityServiceRenderedAddress1;
        private string _facilityServiceRenderedAddress2;
        private string _facilityServiceRenderedCity;
        private string _facilityServiceRenderedState;
        private string _facilityServiceRenderedZip;
        /// <summary>
        /// Condition-related answers are plain strings. AutoAccidentState is a separate field that
        /// is not cleared when the auto-accident answer changes.
        /// </summary>
        private string _patientsCondRelateEmployement;
        private string _patientsCondRelateAutoAccident;
        private string _autoAccidentState;
        private string _patientsCondRelateOtherAccident;
        private string _repairOrReplacement;
        private string _repairOrReplacementNote;
        /// <summary>
        /// Illness, work and hospital dates follow the MinValue-when-unset rule. No code here
        /// checks that a start date comes before its end date.
        /// </summary>
        private DateTime _dateOfCurrentIllness;
        private DateTime _sameOrSimilarIllnessDate;
        private string _unableToWork;
        private DateTime _unableToWorkStartDate;
        private DateTime _unableToWorkEndDate;
        private string _disabilityType;
        private DateTime _hospitalAdmissionDate;
        private DateTime _hospitalReleaseDate;
        private string _medicaidResubmissionCode;
        private string _resubmissionReferenceNum;
        /// <summary>
        /// The indicator and the number are independent strings, and nothing ties one to the other.
        /// </summary>
        private string _priorAuthApprovedIndicator;
        private string _priorAuthApprovedNum;
        /// <summary>
        /// Each signature string has its own DateTime, PDate for the patient and IDateOfSignature
        /// for the insured. Both dates read MinValue when unset.
        /// </summary>
        private string _patientsSignature;
        private DateTime _pDate;
        private string _insuredPersonSignature;
        private DateTime _iDateOfSignature;
        /// <summary>
        /// Up to four diagnosis slots, each an independent string. An empty slot is simply null.
        /// </summary>
        private string _primaryDiagnosis;
        private string _secondaryDiagnosis;
        private string _tertiaryDiagnosis;
        private string _quaternaryDiagnosis;
        /// <summary>
        /// Backing field of the TotalCharges property.
        /// </summary>
        private string _oRpc;
        private string _amountPaid;
        /// <summary>
        /// LensService and FrameService, like ExamService, count in ToString only when exactly "Y".
        /// </summary>
        private string _lensService;
        private string _whichLens;
        private string _frameService;
        /// <summary>
        /// ToString decides the "Contacts" label from the two flags on the Contacts object, not
        /// from this field.
        /// </summary>
        private string _contactService;
        private string _usualCustomaryFeeLens;
        private string _usualCustomaryFeeFrame;
        private string _usualCustomaryFeeMaterials;
        private string _labIDNumber;
        private string _uncutLens;
        private string _stockLens;
        private string _vspSpecialInstructions;

        //Objects
        private FrameInfo _frame;
        private LensInfo _lens;
        private PrescriptionInfo _prescription;
        private ContactsInfo _contacts;

        /// <summary>
        /// Has no initializer and the constructor does not set it, so ProcedureServices is null
        /// until a caller assigns a list.
        /// </summary>
        private List<ProcedureService> procedureServices;

        /// <summary>
        /// Creating the sub-objects up front lets callers write, for example,
        /// order.Lens.BaseCurveRight = value on a new order without a null check. The assignments
        /// go through the property setters, which store the same instances in the backing fields.
        /// ProcedureServices is the only object-valued property left null.
        /// </summary>
        public VSPOrderProperties()
        {
            Lens = new LensInfo();
            Frame = new FrameInfo();
            Prescription = new PrescriptionInfo();
            Contacts = new ContactsInfo();
        }

        /// <summary>
        /// Builds "date - authorization - services", where services lists Exam, Lens, Frame and
        /// Contacts in that fixed order, joined by ", ". For example, with SaveDate null,
        /// AuthorizationNumber "A1", ExamService "Y", LensService "N", FrameService "Y" and both
        /// contact flags null, the result is "A1 - Exam, Frame". With no flag set to "Y" the text
        /// ends in " - ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder order = new StringBuilder();
            // The date part, with its own " - " separator, appears only when SaveDate has a value,
            // so an unsaved order starts directly with the authorization number.
            if (SaveDate.HasValue)
            {
                // "d" is the current culture's short date pattern, so the same order can print
                // differently under different thread cultures.
                order.Append(SaveDate.Value.ToString("d")).Append(" - ");
            }



            // A null AuthorizationNumber appends nothing, but the separator is still written. With
            // no date and no number the text begins with " - ".
            order.Append(AuthorizationNumber).Append(" - ");
            if (ExamService == "Y")
            {
                order.Append("Exam");
            }

            // A comma goes before each label only if an earlier label in the fixed order was
            // written. That is why every later check repeats the earlier flags rather than
            // tracking a counter.
            if (LensService == "Y")
            {
                if (ExamService == "Y")
                    order.Append(", ");

                order.Append("Lens");
            }

            if (FrameService == "Y")
            {
                // Frame follows Lens or Exam, so either being "Y" means something was already
                // written. With only FrameService "Y" the result is "<auth> - Frame", with no
                // leading comma.
                if (LensService == "Y" || ExamService == "Y")
                    order.Append(", ");

                order.Append("Frame");
            }

            // Covered or elective contact service is enough for one "Contacts" label. Contacts
            // must be non-null here: the constructor sets it, but if a caller assigns null this
            // line throws a NullReferenceException.
            if (Contacts.CoveredContactLensService == "Y" || Contacts.ElectiveContactLensService == "Y")
            {
                // All three earlier flags are checked because Contacts is last in the order.
                if (FrameService == "Y" || LensService == "Y" || ExamService == "Y")
                    order.Append(", ");

                order.Append("Contacts");
            }

            return order.ToString();
        }

        #region public properties
        /// <summary>
        /// The property name differs from its field _benefit.
        /// </summary>
        public string BenefitName
        {
            get { return _benefit; }
            set { _benefit = value; }
        }

        /// <summary>
        /// Setting null returns the order to the "not saved" state that ToString skips.
        /// </summary>
        public DateTime? SaveDate
        {
            get { return _saveDate; }
            set { _saveDate = value; }
        }

        public string Medicare
        {
            get { return _medicare; }
            set { _medicare = value; }
        }

        /// <summary>
        /// Reads and writes _medicalID.
        /// </summary>
        public string Medicaid
        {
            get { return _medicalID; }
            set { _medicalID = value; }
        }

        public string Campus
        {
            get { return _campus; }
            set { _campus = value; }
        }

        public string Chamva
        {
            get { return _chamva; }
            set { _chamva = value; }
        }

        public string AuthorizationNumber
        {
            get { return _authorizationNumber; }
            set { _authorizationNumber = value; }
        }

        public string RenderingProviderNPI
        {
            get { return _renderingProviderNPI; }
            set { _renderingProviderNPI = value; }
        }
        public string DoctorName
        {
            get { return _doctorName; }
            set { _doctorName = value; }
        }

        public string GroupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        public string GroupHealthPlan
        {
            get { return _groupHealthPlan; }
            set { _groupHealthPlan = value; }
        }

        public string Other
        {
            get { return _other; }
            set { _other = value; }
        }

        public string FECABlkLung
        {
            get { return _fECABlkLung; }
            set { _fECABlkLung = value; }
        }

        /// <summary>
        /// Returns DateTime.MinValue if never set.
        /// </summary>
        public DateTime DateOfService
        {
            get { return _dateOfService; }
            set { _dateOfService = value; }
        }

        /// <summary>
        /// Compared with "Y" by ToString; see _examService.
        /// </summary>
        public string ExamService
        {
            get { return _examService; }
            set { _examService = value; }
        }

        public string TypeOfExam
        {
            get { return _typeOfExam; }
            set { _typeOfExam = value; }
        }

        public string Diabetes
        {
            get { return _diabetes; }
            set { _diabetes = value; }
        }

        public string Retinopathy
        {
            get { return _retinopathy; }
            set { _retinopathy = value; }
        }

        public string Hypertension
        {
            get { return _hypertension; }
            set { _hypertension = value; }
        }

        public string Cholesterol
        {
            get { return _cholesterol; }
            set { _cholesterol = value; }
        }

        public string Refraction
        {
            get { return _refraction; }
            set { _refraction = value; }
        }

        public string Dilation
        {
            get { return _dilation; }
            set { _dilation = value; }
        }

        /// <summary>
        /// Reads and writes _cptCode.
        /// </summary>
        public string ExamCptCode
        {
            get { return _cptCode; }
            set { _cptCode = value; }
        }

        public string UsualAndCustomaryFeeForExam
        {
            get { return _usualAndCustomaryFeeForExam; }
            set { _usualAndCustomaryFeeForExam = value; }
        }

        public string MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        public string MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }

        public string MemberAddressLine1
        {
            get { return _memberAddressLine1; }
            set { _memberAddressLine1 = value; }
        }

        public string MemberCity
        {
            get { return _memberCity; }
            set { _memberCity = value; }
        }

        public string MemberState
        {
            get { return _memberState; }
            set { _memberState = value; }
        }

        public string MemberZip
        {
            get { return _memberZip; }
            set { _memberZip = value; }
        }

        public DateTime InsuredsDOB
        {
            get { return _insuredsDOB; }
            set { _insuredsDOB = value; }
        }

        public string InsurancePlanName
        {
            get { return _insurancePlanName; }
            set { _insurancePlanName = value; }
        }

        public string EmployersName
        {
            get { return _employersName; }
            set { _employersName = value; }
        }

        public string InsuredPolicyGroup
        {
            get { return _insuredPolicyGroup; }
            set { _insuredPolicyGroup = value; }
        }

        /// <summary>
        /// Insured's sex as a free string, with no check against PatientGender or OtherInsuredSex.
        /// </summary>
        public string ISex
        {
            get { return _iSex; }
            set { _iSex = value; }
        }

        public string IsAnotherHealthPlan
        {
            get { return _isAnotherHealthPlan; }
            set { _isAnotherHealthPlan = value; }
        }

        public string OtherInsuredName
        {
            get { return _otherInsuredName; }
            set { _otherInsuredName = value; }
        }

        public string OtherInsuredPolicyNum
        {
            get { return _otherInsuredPolicyNum; }
            set { _otherInsuredPolicyNum = value; }
        }

        public string OtherInsuredRelation
        {
            get { return _otherInsuredRelation; }
            set { _otherInsuredRelation = value; }
        }

        public DateTime OtherInsuredDOB
        {
            get { return _otherInsuredDOB; }
            set { _otherInsuredDOB = value; }
        }

        public string OtherInsuredSex
        {
            get { return _otherInsuredSex; }
            set { _otherInsuredSex = value; }
        }

        public string OtherInsuredEmployer
        {
            get { return _otherInsuredEmployer; }
            set { _otherInsuredEmployer = value; }
        }

        public string OtherInsuredPlanName
        {
            get { return _otherInsuredPlanName; }
            set { _otherInsuredPlanName = value; }
        }

        public string PatientSecAuthorizationNum
        {
            get { return _patientSecAuthorizationNum; }
            set { _patientSecAuthorizationNum = value; }
        }

        public string PatientRelation
        {
            get { return _patientRelation; }
            set { _patientRelation = value; }
        }

        public string PatientIDNumber
        {
            get { return _patientIDNumber; }
            set { _patientIDNumber = value; }
        }

        public string PatientName
        {
            get { return _patientName; }
            set { _patientName = value; }
        }

        public DateTime PatientBirthDate
        {
            get { return _patientBirthDate; }
            set { _patientBirthDate = value; }
        }

        public string PatientGender
        {
            get { return _patientGender; }
            set { _patientGender = value; }
        }

        public string PatientAddressLine1
        {
            get { return _patientAddressLine1; }
            set { _patientAddressLine1 = value; }
        }

        public string PatientCity
        {
            get { return _patientCity; }
            set { _patientCity = value; }
        }

        public string PatientState
        {
            get { return _patientState; }
            set { _patientState = value; }
        }

        /// <summary>
        /// The only setter that changes its input. The getter returns whatever the setter stored.
        /// </summary>
        public string PatientZipCode
        {
            get { return _patientZipCode; }
            set
            {
                // Values longer than five characters are cut to the first five, so "12345-6789" is
                // stored as "12345". "1234" stays "1234", and null or "" is stored unchanged.
                // Nothing checks that the characters are digits.
                if(!string.IsNullOrEmpty(value) && (value.Length > 5))
                    _patientZipCode = value.Substring(0, 5);
                else
                    _patientZipCode = value;
            }
        }

        public string PatientPhone
        {
            get { return _patientPhone; }
            set { _patientPhone = value; }
        }

        public string PatientNo
        {
            get { return _patientNo; }
            set { _patientNo = value; }
        }

        public string NewOrEstablishedPatient
        {
            get { return _newOrEstablishedPatient; }
            set { _newOrEstablishedPatient = value; }
        }

        public string PatientStatus
        {
            get { return _patientStatus; }
            set { _patientStatus = value; }
        }

        public string PatientStatusForVSPClaim
        {
            get { return _patientStatusForVSPClaim; }
            set { _patientStatusForVSPClaim = value; }
        }

        public string ReferringPhysicianName
        {
            get { return _referringPhysicianName; }
            set { _referringPhysicianName = value; }
        }

        public string ReferringPhysicianNPI
        {
            get { return _referringPhysicianNPI; }
            set { _referringPhysicianNPI = value; }
        }

        public string ReferringPhysicianState
        {
            get { return _referringPhysicianState; }
            set { _referringPhysicianState = value; }
        }

        public string FederalTaxIDNumber
        {
            get { return _federalTaxIDNumber; }
            set { _federalTaxIDNumber = value; }
        }

        public string TaxIdType
        {
            get { return _taxIdType; }
            set { _taxIdType = value; }
        }

        public string AcceptAssignment
        {
            get { return _acceptAssignment; }
            set { _acceptAssignment = value; }
        }

        public string PaymentArrangementID
        {
            get { return _paymentArrangementID; }
            set { _paymentArrangementID = value; }
        }

        public string FacilityServiceRendered
        {
            get { return _facilityServiceRendered; }
            set { _facilityServiceRendered = value; }
        }

        public string FacilityServiceRenderedAddress1
        {
            get { return _facilityServiceRenderedAddress1; }
            set { _facilityServiceRenderedAddress1 = value; }
        }

        public string FacilityServiceRenderedAddress2
        {
            get { return _facilityServiceRenderedAddress2; }
            set { _facilityServiceRenderedAddress2 = value; }
        }

        public string FacilityServiceRenderedCity
        {
            get { return _facilityServiceRenderedCity; }
            set { _facilityServiceRenderedCity = value; }
        }

        public string FacilityServiceRenderedState
        {
            get { return _facilityServiceRenderedState; }
            set { _facilityServiceRenderedState = value; }
        }

        public string FacilityServiceRenderedZip
        {
            get { return _facilityServiceRenderedZip; }
            set { _facilityServiceRenderedZip = value; }
        }

        public string PatientsCondRelateEmployement
        {
            get { return _patientsCondRelateEmployement; }
            set { _patientsCondRelateEmployement = value; }
        }

        public string PatientsCondRelateAutoAccident
        {
            get { return _patientsCondRelateAutoAccident; }
            set { _patientsCondRelateAutoAccident = value; }
        }

        public string AutoAccidentState
        {
            get { return _autoAccidentState; }
            set { _autoAccidentState = value; }
        }

        public string PatientsCondRelateOtherAccident
        {
            get { return _patientsCondRelateOtherAccident; }
            set { _patientsCondRelateOtherAccident = value; }
        }

        public string RepairOrReplacement
        {
            get { return _repairOrReplacement; }
            set { _repairOrReplacement = value; }
        }

        public string RepairOrReplacementNote
        {
            get { return _repairOrReplacementNote; }
            set { _repairOrReplacementNote = value; }
        }

        public DateTime DateOfCurrentIllness
        {
            get { return _dateOfCurrentIllness; }
            set { _dateOfCurrentIllness = value; }
        }

        public DateTime SameOrSimilarIllnessDate
        {
            get { return _sameOrSimilarIllnessDate; }
            set { _sameOrSimilarIllnessDate = value; }
        }

        public string UnableToWork
        {
            get { return _unableToWork; }
            set { _unableToWork = value; }
        }

        public DateTime UnableToWorkStartDate
        {
            get { return _unableToWorkStartDate; }
            set { _unableToWorkStartDate = value; }
        }

        public DateTime UnableToWorkEndDate
        {
            get { return _unableToWorkEndDate; }
            set { _unableToWorkEndDate = value; }
        }

        public string DisabilityType
        {
            get { return _disabilityType; }
            set { _disabilityType = value; }
        }

        public DateTime HospitalAdmissionDate
        {
            get { return _hospitalAdmissionDate; }
            set { _hospitalAdmissionDate = value; }
        }

        public DateTime HospitalReleaseDate
        {
            get { return _hospitalReleaseDate; }
            set { _hospitalReleaseDate = value; }
        }

        public string MedicaidResubmissionCode
        {
            get { return _medicaidResubmissionCode; }
            set { _medicaidResubmissionCode = value; }
        }

        public string ResubmissionReferenceNum
        {
            get { return _resubmissionReferenceNum; }
            set { _resubmissionReferenceNum = value; }
        }

        public string PriorAuthApprovedIndicator
        {
            get { return _priorAuthApprovedIndicator; }
            set { _priorAuthApprovedIndicator = value; }
        }

        public string PriorAuthApprovedNum
        {
            get { return _priorAuthApprovedNum; }
            set { _priorAuthApprovedNum = value; }
        }

        public string PatientsSignature
        {
            get { return _patientsSignature; }
            set { _patientsSignature = value; }
        }

        public DateTime PDate
        {
            get { return _pDate; }
            set { _pDate = value; }
        }

        public string InsuredPersonSignature
        {
            get { return _insuredPersonSignature; }
            set { _insuredPersonSignature = value; }
        }

        public DateTime IDateOfSignature
        {
            get { return _iDateOfSignature; }
            set { _iDateOfSignature = value; }
        }

        public string PrimaryDiagnosis
        {
            get { return _primaryDiagnosis; }
            set { _primaryDiagnosis = value; }
        }

        public string SecondaryDiagnosis
        {
            get { return _secondaryDiagnosis; }
            set { _secondaryDiagnosis = value; }
        }

        public string TertiaryDiagnosis
        {
            get { return _tertiaryDiagnosis; }
            set { _tertiaryDiagnosis = value; }
        }

        public string QuaternaryDiagnosis
        {
            get { return _quaternaryDiagnosis; }
            set { _quaternaryDiagnosis = value; }
        }

        /// <summary>
        /// Reads and writes _oRpc.
        /// </summary>
        public string TotalCharges
        {
            get { return _oRpc; }
            set { _oRpc = value; }
        }

        public string AmountPaid
        {
            get { return _amountPaid; }
            set { _amountPaid = value; }
        }

        /// <summary>
        /// Compared with "Y" by ToString, where it decides the "Lens" label and the comma before
        /// Frame and Contacts.
        /// </summary>
        public string LensService
        {
            get { return _lensService; }
            set { _lensService = value; }
        }

        public string WhichLens
        {
            get { return _whichLens; }
            set { _whichLens = value; }
        }

        public string FrameService
        {
            get { return _frameService; }
            set { _frameService = value; }
        }

        /// <summary>
        /// Not consulted by ToString; the contact flags on Contacts are used there.
        /// </summary>
        public string ContactService
        {
            get { return _contactService; }
            set { _contactService = value; }
        }

        public string UsualCustomaryFeeLens
        {
            get { return _usualCustomaryFeeLens; }
            set { _usualCustomaryFeeLens = value; }
        }

        public string UsualCustomaryFeeFrame
        {
            get { return _usualCustomaryFeeFrame; }
            set { _usualCustomaryFeeFrame = value; }
        }

        /// <summary>
        /// Reads and writes _usualCustomaryFeeMaterials. It is separate from
        /// ContactsInfo.UsualAndCustomaryFeeMaterials, and setting one never changes the other.
        /// </summary>
        public string UsualCustomaryFeeMaterialsLF
        {
            get { return _usualCustomaryFeeMaterials; }
            set { _usualCustomaryFeeMaterials = value; }
        }

        public string LabIDNumber
        {
            get { return _labIDNumber; }
            set { _labIDNumber = value; }
        }

        public string UncutLens
        {
            get { return _uncutLens; }
            set { _uncutLens = value; }
        }

        public string StockLens
        {
            get { return _stockLens; }
            set { _stockLens = value; }
        }

        public string VspSpecialInstructions
        {
            get { return _vspSpecialInstructions; }
            set { _vspSpecialInstructions = value; }
        }

        /// <summary>
        /// The setter stores the given instance, so two orders assigned the same object share it,
        /// and a later change through one is seen by the other.
        /// </summary>
        public FrameInfo Frame
        {
            get { return _frame; }
            set { _frame = value; }
        }

        public LensInfo Lens
        {
            get { return _lens; }
            set { _lens = value; }
        }

        public PrescriptionInfo Prescription
        {
            get { return _prescription; }
            set { _prescription = value; }
        }

        /// <summary>
        /// ToString dereferences this property, so keep it non-null on any order that may be
        /// printed.
        /// </summary>
        public ContactsInfo Contacts
        {
            get { return _contacts; }
            set { _contacts = value; }
        }

        /// <summary>
        /// Null on a new order. Callers must assign a list before adding to it.
        /// </summary>
        public List<ProcedureService> ProcedureServices
        {
            get { return procedureServices; }
            set { procedureServices = value; }
        }
        #endregion
    }

    //Contact Lens Info
    [Serializable]
    public class ContactsInfo
    {
        /// <summary>
        /// Contact lens data for one order, a plain holder with pass-through properties.
        /// CoveredContactLensService and ElectiveContactLensService are the only values outside
        /// code reads here, through ToString.
        /// </summary>
        private string _contactLensTypeRight;
        private string _contactLensTypeLeft;
        private string _contactLensServiceCode;
        private string _usualAndCustomaryFeeContacts;
        private string _usualAndCustomaryFeeMaterials;
        private string _contactLensSupply;
        /// <summary>
        /// Only the exact string "Y" in either of these two fields makes ToString add "Contacts".
        /// </summary>
        private string _coveredContactsLensService;
        private string _electiveContactsLensService;
        private string _electiveContactLensReasonCode;
        private string _modalityCode;

        public string ContactLensTypeRight
        {
            get { return _contactLensTypeRight; }
            set { _contactLensTypeRight = value; }
        }

        public string ContactLensTypeLeft
        {
            get { return _contactLensTypeLeft; }
            set { _contactLensTypeLeft = value; }
        }

        public string ContactLensServiceCode
        {
            get { return _contactLensServiceCode; }
            set { _contactLensServiceCode = value; }
        }

        public string UsualAndCustomaryFeeContacts
        {
            get { return _usualAndCustomaryFeeContacts; }
            set { _usualAndCustomaryFeeContacts = value; }
        }

        public string UsualAndCustomaryFeeMaterials
        {
            get { return _usualAndCustomaryFeeMaterials; }
            set { _usualAndCustomaryFeeMaterials = value; }
        }

        /// <summary>
        /// Reads and writes _contactLensSupply.
        /// </summary>
        public string ContactLensSupplyProgram
        {
            get { return _contactLensSupply; }
            set { _contactLensSupply = value; }
        }

        /// <summary>
        /// Reads and writes _coveredContactsLensService. ToString counts it only when exactly "Y".
        /// </summary>
        public string CoveredContactLensService
        {
            get { return _coveredContactsLensService; }
            set { _coveredContactsLensService = value; }
        }

        /// <summary>
        /// Reads and writes _electiveContactsLensService, with the same "Y" rule as the covered
        /// flag.
        /// </summary>
        public string ElectiveContactLensService
        {
            get { return _electiveContactsLensService; }
            set { _electiveContactsLensService = value; }
        }

        public string ElectiveContactLensReasonCode
        {
            get { return _electiveContactLensReasonCode; }
            set { _electiveContactLensReasonCode = value; }
        }

        public string ModalityCode
        {
            get { return _modalityCode; }
            set { _modalityCode = value; }
        }
    }

    //Non-Contact Lens
    [Serializable]
    public class LensInfo
    {
        /// <summary>
        /// Spectacle lens settings for one order, mostly as right/left string pairs with no checks
        /// on their content. These first fields sit behind properties whose names differ from the
        /// field names, so map them through the getters below.
        /// </summary>
        private string _oRrvt;
        private string _oRlvt;
        private string _lensMaterialOrrmt;
        private string _lensMaterialORlmt;
        private string _lensStyleORrls;
        private string _lensStyleORlls;
        private string _lensStyleORrln;
        private string _lensStyleORlln;

        /// <summary>
        /// Right and left values are independent. Setting one side never copies to, clears or
        /// validates the other.
        /// </summary>
        private string _baseCurveRight;
        private string _baseCurveLeft;
        private string _bevelRight;
        private string _bevelLeft;
        private string _bevelNoteRight;
        private string _bevelNoteLeft;
        private string _tintColorRight;
        private string _tintColorLeft;
        private string _tintColorNoteRight;
        private string _tintColorNoteLeft;
        private string _tintTypeRight;
        private string _tintTypeLeft;
        private string _edgeRight;
        private string _edgeLeft;
        private string _edgeNoteRight;
        private string _edgeNoteLeft;
        private string _tintLevelRight;
        private string _tintLevelLeft;
        private string _tintPercentLeft;
        private string _tintPercentRight;
        /// <summary>
        /// Started as an empty list by the constructor, so callers can Add options at once unless a
        /// setter later replaces it with null.
        /// </summary>
        private List<LensOptionInfo> _lensOptions;
        private string _FrameWrap;
        private string _PantoscopicTilt;
        private string _Vertex;

        /// <summary>
        /// Only the option list needs setting up. Every string property starts null.
        /// </summary>
        public LensInfo()
        {
            LensOptions = new List<LensOptionInfo>();
        }

        /// <summary>
        /// Reads and writes _oRrvt; LeftVisionType uses _oRlvt.
        /// </summary>
        public string RightVisionType
        {
            get { return _oRrvt; }
            set { _oRrvt = value; }
        }

        public string LeftVisionType
        {
            get { return _oRlvt; }
            set { _oRlvt = value; }
        }

        /// <summary>
        /// The property name keeps the field's suffix, and the left-eye partner is
        /// LensMaterialORlmt.
        /// </summary>
        public string LensMaterialOrrmt
        {
            get { return _lensMaterialOrrmt; }
            set { _lensMaterialOrrmt = value; }
        }

        public string LensMaterialORlmt
        {
            get { return _lensMaterialORlmt; }
            set { _lensMaterialORlmt = value; }
        }

        public string LensStyleORrls
        {
            get { return _lensStyleORrls; }
            set { _lensStyleORrls = value; }
        }

        public string LensStyleORlls
        {
            get { return _lensStyleORlls; }
            set { _lensStyleORlls = value; }
        }

        /// <summary>
        /// Reads and writes _lensStyleORrln; the left partner below uses _lensStyleORlln.
        /// </summary>
        public string LensStyleNotListedORrln
        {
            get { return _lensStyleORrln; }
            set { _lensStyleORrln = value; }
        }

        public string LensStyleNotListedORlln
        {
            get { return _lensStyleORlln; }
            set { _lensStyleORlln = value; }
        }

        public string BaseCurveRight
        {
            get { return _baseCurveRight; }
            set { _baseCurveRight = value; }
        }

        public string BaseCurveLeft
        {
            get { return _baseCurveLeft; }
            set { _baseCurveLeft = value; }
        }

        public string BevelRight
        {
            get { return _bevelRight; }
            set { _bevelRight = value; }
        }
        public string BevelLeft
        {
            get { return _bevelLeft; }
            set { _bevelLeft = value; }
        }

        public string BevelNoteRight
        {
            get { return _bevelNoteRight; }
            set { _bevelNoteRight = value; }
        }

        public string BevelNoteLeft
        {
            get { return _bevelNoteLeft; }
            set { _bevelNoteLeft = value; }
        }

        public string TintColorRight
        {
            get { return _tintColorRight; }
            set { _tintColorRight = value; }
        }

        public string TintColorLeft
        {
            get { return _tintColorLeft; }
            set { _tintColorLeft = value; }
        }

        public string TintColorNoteRight
        {
            get { return _tintColorNoteRight; }
            set { _tintColorNoteRight = value; }
        }

        public string TintColorNoteLeft
        {
            get { return _tintColorNoteLeft; }
            set { _tintColorNoteLeft = value; }
        }

        public string TintTypeRight
        {
            get { return _tintTypeRight; }
            set { _tintTypeRight = value; }
        }

        public string TintTypeLeft
        {
            get { return _tintTypeLeft; }
            set { _tintTypeLeft = value; }
        }

        public string EdgeRight
        {
            get { return _edgeRight; }
            set { _edgeRight = value; }
        }

        public string EdgeLeft
        {
            get { return _edgeLeft; }
            set { _edgeLeft = value; }
        }

        public string EdgeNoteRight
        {
            get { return _edgeNoteRight; }
            set { _edgeNoteRight = value; }
        }

        public string EdgeNoteLeft
        {
            get { return _edgeNoteLeft; }
            set { _edgeNoteLeft = value; }
        }

        public string TintLevelRight
        {
            get { return _tintLevelRight; }
            set { _tintLevelRight = value; }
        }

        public string TintLevelLeft
        {
            get { return _tintLevelLeft; }
            set { _tintLevelLeft = value; }
        }

        /// <summary>
        /// Tint percent is a string like the other tint values, so no range check is made here.
        /// </summary>
        public string TintPercentLeft
        {
            get { return _tintPercentLeft; }
            set { _tintPercentLeft = value; }
        }

        public string TintPercentRight
        {
            get { return _tintPercentRight; }
            set { _tintPercentRight = value; }
        }

        /// <summary>
        /// The setter stores the caller's list itself, so later changes to that list show up here.
        /// </summary>
        public List<LensOptionInfo> LensOptions
        {
            get { return _lensOptions; }
            set { _lensOptions = value; }
        }

        /// <summary>
        /// Fitting measurements are free strings with no units, parsing or range checks.
        /// </summary>
        public string FrameWrap
        {
            get { return _FrameWrap; }
            set { _FrameWrap = value; }
        }

        public string PantoscopicTilt
        {
            get { return _PantoscopicTilt; }
            set { _PantoscopicTilt = value; }
        }

        public string Vertex
        {
            get { return _Vertex; }
            set { _Vertex = value; }
        }
    }

    /// <summary>
    /// One lens option for both eyes, each side with its own value and note string. LensInfo holds
    /// any number of these in LensOptions, in the order callers add them.
    /// </summary>
    [Serializable]
    public class LensOptionInfo
    {
        private string _optionRight;
        private string _optionLeft;
        private string _optionNoteRight;
        private string _optionNoteLeft;

        /// <summary>
        /// Leaves all four values null. Object initializers and serializers that need a no-argument
        /// constructor use this one.
        /// </summary>
        public LensOptionInfo()
        { }

        /// <summary>
        /// Chains to the empty constructor, then assigns through the setters, which store the
        /// arguments unchanged, nulls included.
        /// </summary>
        public LensOptionInfo(string right, string left, string noteRight, string noteLeft)
            : this()
        {
            OptionRight = right;
            OptionLeft = left;
            OptionNoteRight = noteRight;
            OptionNoteLeft = noteLeft;
        }

        public string OptionRight
        {
            get { return _optionRight; }
            set { _optionRight = value; }
        }

        public string OptionLeft
        {
            get { return _optionLeft; }
            set { _optionLeft = value; }
        }

        public string OptionNoteRight
        {
            get { return _optionNoteRight; }
            set { _optionNoteRight = value; }
        }

        public string OptionNoteLeft
        {
            get { return _optionNoteLeft; }
            set { _optionNoteLeft = value; }
        }
    }
}
