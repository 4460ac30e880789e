/*
 * Models one medical-record entry that is stored as a row in a database table. Its start moment is
 * held in `date`, with the day in medical_record_date and the time of day in mr_start_time. It
 * also carries an optional end time, a completion flag, an xml blob and a collection of extra
 * field data that is created on first use. `setMembersFromXml` derives `templateid` and
 * `ignorePqrsPrompts` from the xml, and the main constructor and `Copy` both run it after `xml` is
 * in place. The SQL members share one static column list, sorted by name, that is built once under
 * a lock; `setMemberFromSqlValue` loads each column into the object, and `getDerivedSqlValues` and
 * `getBaseSqlValues2` supply the column values for each kind of SQL action. The many negative
 * `FID_` constants are fixed field ids, and `getFidDesc` turns many of them into display labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

using normeto.opti.utilities;
using static normeto.libs.IxdeLor;
using VelteRix;
using DORSAREN;

namespace normeto.libs
{
    /// <summary>
    /// Information from the medical record.
    /// </summary>
    [Serializable]
    public partial class MedComp : NORMETOObject, I_ObjectReflection
    {
        /// <summary>
        /// Optional end of the entry. It is written to mr_end_datetime, read back from it, copied
        /// by Copy and compared by Equals; no constructor that omits it sets it to anything but
        /// null.
        /// </summary>
        public DateTime? endDateTime;

        /// <summary>
        /// Nullable view of `date` that applies no default, so it can return null. Compare
        /// StartDateTime below, which fills in a value when none is set.
        /// </summary>
        public DateTime? startDateTime
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Reading this can change the object. If `date` is empty, the getter stores today's date
        /// at midnight and returns it, and later reads return that same value. For example, if
        /// `date` is null when it is read at 14:35, `date` becomes the current day at 00:00:00. The
        /// SQL value builders read this property, so saving an entry with no date stores the save
        /// day and a start time of midnight.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                if (!date.HasValue)
                {
                    DateTime now = DateTime.Now;
                    date = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, 0);
                }
                return date.Value;
            }
            set { date = value; }
        }

        /// <summary>
        /// Template identifier taken from the "template" entry of `xml` by setMembersFromXml. It is
        /// "BASE" whenever that lookup gives null or an empty string.
        /// </summary>
        public string templateid;

        public const string drugMedXML = "drug_med_xml"; //since 2012-07-18

        /// <summary>
        /// Read from `xml` only when `xml` is non-empty. With no xml, setMembersFromXml leaves it
        /// at whatever value it already had.
        /// </summary>
        public bool ignorePqrsPrompts;

        /// <summary>
        /// Completion flag. It is stored in the complete column and is one of the values Equals
        /// compares.
        /// </summary>
        public bool complete;

        /// <summary>
        /// Extra information in the form of a Field/Input/Data set, similar to the MedRecord class's Field/Input/Data set.
        /// </summary>
        private MedComp_FieldInfo_Collection mcFiColl = null;
        /// <summary>
        /// Marks that McFiColl has already run its first-use check, so later reads skip the lock.
        /// </summary>
        private bool mcFiColl_isInit = false;
        /// <summary>
        /// Lock object that guards only the first-use setup of McFiColl.
        /// </summary>
        private object mcFiColl_lockObj = new object();
        /// <summary>
        /// Returns the extra field collection, creating an empty one on the first read if none was
        /// supplied. Because the flag is set after that first read, a later direct assignment of
        /// null to `mcFiColl` (for example through Copy or the mc_fi_coll_xml column) is returned
        /// as null rather than replaced.
        /// </summary>
        public MedComp_FieldInfo_Collection McFiColl
        {
            get
            {
                //the only places that access this variable is the accessor and the lock
                if (!mcFiColl_isInit)
                    lock (mcFiColl_lockObj)
                    {
                        // The null check keeps a collection that was passed into a constructor, so
                        // a supplied collection is never overwritten by an empty one.
                        if (mcFiColl == null)
                            mcFiColl = new MedComp_FieldInfo_Collection();
                        mcFiColl_isInit = true;
                    }
                return mcFiColl;
            }
        }

        /// <summary>
        /// Neither XmlSerializer nor binary serialization carries this flag or the list below it. A
        /// deserialized copy therefore starts with false and null.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        public bool xmlPattAndValueListSet = false;
        [XmlIgnore]
        [NonSerialized]
        public List<XmlPatternAndValue> xmlPattAndValueList;

        /// <summary>
        /// Public integer constant. Nothing in this class reads it.
        /// </summary>
        public const Int32 luxMacid = 60;
        /// <summary>
        /// Literal marker text held as a constant. Nothing in this class reads it.
        /// </summary>
        public const string importWebPageFlag = "<WEBPAGEIMPORT/>";
        /// <summary>
        /// Negative field ids for fixed fields. getFidDesc finds a constant by its value, so two
        /// constants that share a value cannot be told apart there.
        /// </summary>
        public const Int32 FID_PREFERRED_LANGUAGE = -44; //draft. no text field being used as of 2012-05-21
        public const Int32 FID_RACE = -29;
        public const Int32 FID_ETHNICITY = -30;
        public const Int32 FID_PROBLEM_GRID = -100;
        public const Int32 FID_NOTES = -13;
        public const Int32 FID_HEIGHT = -14;
        /// <summary>
        /// FID_HEIGHT2 gets the same "Height" label as FID_HEIGHT from getFidDesc, because both
        /// cases fall through to one return.
        /// </summary>
        public const Int32 FID_HEIGHT2 = -15;
        public const Int32 FID_WEIGHT = -16;
        public const Int32 FID_CALCBMI = -17;
        public const Int32 FID_BMI = -18;
        public const Int32 FID_BLOOD_SYSTOLIC = -19;
        public const Int32 FID_BLOOD_DIASTOLIC = -20;
        public const Int32 FID_BMI_FOLLOWUP = -24;
        public const Int32 FID_HYPERTENSION = -25;
        public const Int32 FID_COUNSELING_NUTRITION = -26;
        public const Int32 FID_COUNSELING_PHYSICAL_ACTIVITY = -27;
        public const Int32 FID_INFLUENZA = -28;
        public const Int32 FID_SMOKING_STATUS = -31;
        public const Int32 FID_SMOKING_STATUS_CESSATION = -32;
        public const Int32 FID_OPTIC_NERVE_EVAL = -33;
        public const Int32 FID_MACULAR_EXAM = -34;

        public const Int32 FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE = -35;
        public const Int32 FID_MACULAR_EXAM_FINDINGS = -36;
        public const Int32 FID_COMMUNICATED_MACULAR_EDEMA_FINDINGS_PRESENT = -38;
        public const Int32 FID_COMMUNICATED_LEVEL_OF_SEVERITY_OF_RETINOPATHY = -39;
        public const Int32 FID_DIABETES_EYE_EXAM = -40;
        public const Int32 FID_PRIMARY_CARE_PROVIDER = -41;
        public const Int32 FID_CUP_TO_DISK_OD_HIGH = -43;
        public const Int32 FID_TRANSFERED_IN = -45;
        public const Int32 FID_TRANSFERRED_OUT = -46;
        public const Int32 FID_MED_RECONCILE = -47;
        public const Int32 FID_ASKED_ELECTRONIC_COPY = -48;
        public const Int32 FID_RECVD_ELECTRONIC_COPY = -49;
        public const Int32 FID_CUP_TO_DISK_OS_HIGH = -50;
        public const Int32 FID_RETINAL_EXAM_TYPE = -55;
        public const Int32 FID_REFERRAL = -56;
        public const Int32 FID_CONSULTANT_REPORT = -57;
        public const Int32 FID_EPRESCRIBE = -59;
        public const Int32 FID_CLINICAL_SUMMARY = -58;
        public const Int32 FID_NO_ALLERGIES = -60;
        public const Int32 FID_DRUG_ALLERGIES = -1;
        public const Int32 FID_MEDICATIONS_PRESCRIBED = -5;
        public const Int32 FID_MEDICATIONS = -6;
        public const Int32 FID_NO_MEDICATIONS = -61;
        public const Int32 FID_EDUCATION_RESOURCE = -62;
        public const Int32 FID_SUMMARY_OF_CARE_PROVIDED = -65;
        public const Int32 FID_IGNORE_MEDREC = -74;
        public const Int32 FID_FAMILY_HISTORY = -76;
        public const Int32 FID_NO_FAMILY_HISTORY = -78;
        public const Int32 FID_OPTIC_DISC_OR_RETINAL_NERVE_ABNORMALITIES_OS = -92;
        public const Int32 FID_OPTIC_DISC_OR_RETINAL_NERVE_ABNORMALITIES_OD = -93;
        public const Int32 FID_MED_ORDER_COUNT = -97;
        public const Int32 FID_LAB_ORDER_COUNT = -98;
        public const Int32 FID_RAD_ORDER_COUNT = -99;
        public const Int32 FID_EXTERNAL_IMAGING_COUNT = -110;
        public const Int32 FID_EXTERNAL_IMAGING_COUNT_NEG = -111;
        /// <summary>
        /// This has the same value, -43, as FID_CUP_TO_DISK_OD_HIGH, and FID_CD_H_OS shares -50
        /// with FID_CUP_TO_DISK_OS_HIGH. A switch cannot hold two equal case labels, so getFidDesc
        /// lists only the CD names: an input of -43 returns "CD H OD".
        /// </summary>
        public const Int32 FID_CD_H_OD = -43;
        public const Int32 FID_CD_V_OD = -51;
        public const Int32 FID_CD_H_OS = -50;
        public const Int32 FID_CD_V_OS = -52;

        //start of fields specific to eHealth Exchange NEHTA program
        public const Int32 FID_TRANSFERRED_OUT_ELECTRONIC = -128;
        /// <summary>
        /// This constant has no case in getFidDesc, so its label lookup returns null.
        /// </summary>
        public const Int32 FID_BILLING_GRID = -134;
        //end of fields specific to eHealth Exchange NEHTA program

        public const Int32 FID_PHARMACY = -137;
        public const Int32 FID_TOBACCO_USE_SCREENING = -138;
        public const Int32 FID_RETINAL_OR_DILATED_EYE_EXAM_TYPE_AOA = -140;
        public const Int32 FID_REFERRAL_TYPE = -142;
        public const Int32 FID_CONSULTATION_REPORT_TYPE = -143;
        public const Int32 FID_TOBACCO_USE_CESSATION_COUNSELING = -144;
        public const Int32 FID_TOBACCO_NON_USER = -145;
        public const Int32 FID_REASON_TOBACCO_USE_SCREENING_NOT_DONE = -146;

        //tobacco_user,smoker(3 values: somke everydayz, some days,not at all)
        public const Int32 FID_TOBACCO_USER = -147;
        public const Int32 FID_REASON_MACULAR_EXAM_NOT_DONE = -148;

        public const Int32 FID_SEXUAL_ORIENTATION = -151;
        public const Int32 FID_GENDER_IDENTITY = -152;
        public const Int32 FID_RACE_MORE_GRANULAR = -153;

        public const Int32 FID_CHIEF_COMPLAINT_SNOMEDCT = -154; //snomedct still exists in AIMS for optometry and will be shown if mapped to a normeto_fi_id
        public const Int32 FID_PARTICIPANT_GRID = -155;
        public const Int32 FID_CARE_TEAM_GRID = -156;
        public const Int32 FID_HEART_RATE = -157;
        public const Int32 FID_RESPITORY_RATE = -158;
        public const Int32 FID_BODY_TEMPERATURE = -159;
        public const Int32 FID_PULSE_OXIMETRY = -160;
        public const Int32 FID_ASSESSMENT = -161;
        public const Int32 FID_CARE_PLAN = -162;
        public const Int32 FID_PROCEDURE_GRID = -163;
        public const Int32 FID_VITAL_SIGN_GRID = -164;
        public const Int32 FID_SMOKING_STATUS_GRID = -165;
        public const Int32 FID_IMPLANTABLE_DEVICE_GRID = -166;
        public const Int32 FID_REASON_FOR_REFERRAL = -167;
        
        public const Int32 FID_ETHNICITY_GRANULAR = -168;

        public const Int32 FID_OPTIC_DISC_EXAM_FOR_STRUCTURAL_ABNORMALITIES_RESULT_LEFT_EYE = -169;
        public const Int32 FID_OPTIC_DISC_EXAM_FOR_STRUCTURAL_ABNORMALITIES_RESULT_RIGHT_EYE = -170;

        public const Int32 FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE = -171;
        public const Int32 FID_REASON_CURRENT_MEDICATIONS_NOT_DOCUMENTED = -172;
        public const Int32 FID_REASON_CURRENT_MEDICATIONS_NOT_DOCUMENTED_AOA = -173;
        public const Int32 FID_RETINAL_OR_DILATED_EXAM_NEGATIVE_FINDING = -174;
        public const Int32 FID_REASON_CUP_TO_DISC_RATIO_NOT_DONE = -175;
        public const Int32 FID_REASON_OPTIC_DISC_EXAM_FOR_STRUCTURAL_ABNORMALITIES_NOT_DONE = -176;
        public const Int32 FID_REASON_BMI_NOT_DONE = -177;
        public const Int32 FID_BMI_PERCENTILE = -178;
        public const Int32 FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE = -179;
        public const Int32 FID_COUNSELING_NUTRITION_DD = -180;
        public const Int32 FID_COUNSELING_PHYSICAL_ACTIVITY_DD = -181;
        public const Int32 FID_REASON_NOT_COMMUNICATED_MACULAR_EDEMA_FINDINGS_PRESENT = -182;
        public const Int32 FID_REASON_NOT_COMMUNICATED_LEVEL_OF_SEVERITY_OF_RETINOPATHY = -183;
        public const Int32 FID_INTERVENTION_GRID = -184;
        public const Int32 FID_REASON_NOT_COMMUNICATED_MACULAR_EDEMA_FINDINGS_ABSENT = -186;
        public const Int32 FID_MEDICATIONS_DOCUMENTED = -187;
        public const Int32 FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE_COMMUNICATED = -188;
        public const Int32 FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE_COMMUNICATED = -189;
        public const Int32 FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE_COMMUNICATED = -190;
        public const Int32 FID_REASON_TOBACCO_USE_CESSATION_COUNSELING_NOT_DONE = -191;
        public const Int32 FID_HBA1C_LAB_TEST_RESULT = -192;
        public const Int32 FID_TRANSITIONED_IN = -193;
        public const Int32 FID_REFERRED_IN = -194;
        public const Int32 FID_TRANSITIONED_OR_REFERRED_OUT_TO_PROVIDER_COUNT = -195;
        public const Int32 FID_DIAGNOSTIC_STUDY_GRID = -212;
        public const Int32 FID_REASON_DIASTOLIC_BLOOD_PRESSURE_NOT_TAKEN = -213;
        public const Int32 FID_REASON_SYSTOLIC_BLOOD_PRESSURE_NOT_TAKEN = -214;
        public const Int32 FID_FALLS_SCREENING = -215;
        public const Int32 FID_DEPRESSION_SCREENING = -216;
        public const Int32 FID_DEPRESSION_SCREENING_RESULT = -217;
        public const Int32 FID_REASON_DEPRESSION_SCREENING_NOT_DONE = -218;
        public const Int32 FID_DEVICE_GRID = -219;

        /// <summary>
        /// Maps a negative field id to a display label through one switch on the value. Any value
        /// without a case returns null. This includes constants declared above such as
        /// FID_PROBLEM_GRID (-100), FID_RESPITORY_RATE (-158) and FID_BILLING_GRID (-134), as well
        /// as any positive number.
        /// </summary>
        public static string getFidDesc(int negativeFid)
        {
            switch (negativeFid)
            {
                case FID_DRUG_ALLERGIES: return "Drug Allergies";
                case FID_PARTICIPANT_GRID: return "Participant Grid";
                case FID_SMOKING_STATUS: return "Smoking Status";
                case FID_SMOKING_STATUS_GRID: return "Smoking Status Grid";
                case FID_SMOKING_STATUS_CESSATION: return "Smoking Status Cessation";
                case FID_FAMILY_HISTORY: return "Family History";
                case FID_NO_FAMILY_HISTORY: return "No Family History";
                case FID_OPTIC_NERVE_EVAL: return "Optic Nerve Evaluation";
                case FID_CD_H_OD: return "CD H OD";
                case FID_CD_V_OD: return "CD V OD";
                case FID_CD_H_OS: return "CD H OS";
                case FID_CD_V_OS: return "CD V OS";
                case FID_MACULAR_EXAM: return "Macular Exam";
                case FID_MACULAR_EXAM_FINDINGS: return "Macular Exam Findings Present";
                case FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE: return "Retinopathy Severity Type";
                case FID_LEVEL_OF_SEVERITY_OF_RETINOPATHY_TYPE_COMMUNICATED: return "Retinopathy Severity Type Communicated";
                case FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE: return "Macular Exam Findings Present Type";
                case FID_MACULAR_EDEMA_FINDINGS_PRESENT_TYPE_COMMUNICATED: return "Macular Exam Findings Present Type Communicated";
                case FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE: return "Macular Exam Findings Absent Type";
                case FID_MACULAR_EDEMA_FINDINGS_ABSENT_TYPE_COMMUNICATED: return "Macular Exam Findings Absent Type Communicated";
                case FID_COMMUNICATED_MACULAR_EDEMA_FINDINGS_PRESENT: return "Communicated Findings";
                case FID_COMMUNICATED_LEVEL_OF_SEVERITY_OF_RETINOPATHY: return "Communicated Severity";
                case FID_DIABETES_EYE_EXAM: return "Diabetes Eye Exam";
                case FID_NO_ALLERGIES: return "No Allergies";
                case FID_MEDICATIONS_PRESCRIBED: return "Medications Prescribed";
                case FID_MEDICATIONS: return "Medications";
                case FID_NO_MEDICATIONS: return "No Medications";
                case FID_PRIMARY_CARE_PROVIDER: return "Primary Care Provider";
                case FID_TRANSFERED_IN: return "Transferred In";
                case FID_TRANSFERRED_OUT: return "Transferred Out";
                case FID_MED_RECONCILE: return "Medication Reconciliation";
                case FID_ASKED_ELECTRONIC_COPY: return "Asked for Electronic Copy";
                case FID_RECVD_ELECTRONIC_COPY: return "Received Electronic Copy";
                case FID_RETINAL_EXAM_TYPE: return "Retinal Exam Type";
                case FID_REFERRAL: return "Referral";
                case FID_CONSULTANT_REPORT: return "Consultant Report";
                case FID_CLINICAL_SUMMARY: return "Clinical Summary";
                case FID_EPRESCRIBE: return "EPrescribe";
                case FID_EDUCATION_RESOURCE: return "Education Resource";
                case FID_SUMMARY_OF_CARE_PROVIDED: return "Summary of care Provided";
                case FID_IGNORE_MEDREC: return "Ignore Medical Record";
                case FID_NOTES: return "Notes";
                case FID_HEIGHT:
                case FID_HEIGHT2: return "Height";
                case FID_WEIGHT: return "Weight";
                case FID_BMI: return "Body Mass Index";
                case FID_CALCBMI: return "Calculate Body Mass Index";
                case FID_BMI_FOLLOWUP: return "Body Mass Index Follow Up";
                case FID_BLOOD_DIASTOLIC: return "Blood Pressure Diastolic";
                case FID_BLOOD_SYSTOLIC: return "Blood Pressure Systolic";
                case FID_HYPERTENSION: return "Hypertension";
                case FID_COUNSELING_NUTRITION: return "Counseling Nutrition";
                case FID_COUNSELING_PHYSICAL_ACTIVITY: return "Counseling Activity";
                // The _DD variants return the same labels as FID_COUNSELING_NUTRITION and
                // FID_COUNSELING_PHYSICAL_ACTIVITY, so the label alone does not show which id was
                // given.
                case FID_COUNSELING_NUTRITION_DD: return "Counseling Nutrition";
                case FID_COUNSELING_PHYSICAL_ACTIVITY_DD: return "Counseling Activity";
                case FID_INFLUENZA: return "Influenza";
                case FID_RACE: return "Race";
                case FID_ETHNICITY: return "Ethnicity";
                case FID_SEXUAL_ORIENTATION: return "Sexual Orientation";
                case FID_GENDER_IDENTITY: return "Gender Identity";
                case FID_PREFERRED_LANGUAGE: return "Preferred Language";
                case FID_RACE_MORE_GRANULAR: return "Race More Granular";
                case FID_CHIEF_COMPLAINT_SNOMEDCT: return "Chief Complaint SNOMEDCT";
                case FID_CARE_TEAM_GRID: return "Care Team Grid";
                case FID_HEART_RATE: return "Heart Rate";
                case FID_BODY_TEMPERATURE: return "Body Temperature";
                case FID_PULSE_OXIMETRY: return "Pulse Oximetry";
                case FID_ASSESSMENT: return "Assessment";
                case FID_CARE_PLAN: return "Care Plan";
                case FID_PROCEDURE_GRID: return "Procedure Grid";
                case FID_VITAL_SIGN_GRID: return "Vital Sign Grid";
                case FID_IMPLANTABLE_DEVICE_GRID: return "Implantable Device Grid";
                case FID_REASON_FOR_REFERRAL: return "Reason for Referral";
                case FID_TRANSFERRED_OUT_ELECTRONIC: return "Transferred out Electronically";
                case FID_EXTERNAL_IMAGING_COUNT: return "External Imaging Count";
                case FID_EXTERNAL_IMAGING_COUNT_NEG: return "External Imaging Count Negative";
                case FID_MED_ORDER_COUNT: return "Medication Order Count";
                case FID_LAB_ORDER_COUNT: return "Lab Order Count";
                case FID_RAD_ORDER_COUNT: return "Radiation Order Count";
                case FID_PHARMACY: return "Pharmacy";
                case FID_DEVICE_GRID: return "Device Grid";
                default: return null;
            }
        }


        #region NORMETOObject stuff

        /// <summary>
        /// The shorter constructors all forward to the seven-argument one. Each fills in defaults
        /// for what it omits: xml null, complete false, endDateTime null, and for this one date
        /// null and empid 0.
        /// </summary>
        public MedComp(int acctid, DateTime? date = null, int empid = 0, MedComp_FieldInfo_Collection mcFiColl = null)
            : this(acctid, date, empid, null, false, mcFiColl)
        { }

        public MedComp(int acctid, DateTime? date, int empid, string xml, MedComp_FieldInfo_Collection mcFiColl = null)
            : this(acctid, date, empid, xml, false, mcFiColl)
        { }

        public MedComp(int acctid, DateTime? date, int empid, bool complete, MedComp_FieldInfo_Collection mcFiColl)
            : this(acctid, date, empid, null, complete, mcFiColl)
        { }

        public MedComp(int acctid, DateTime? date, int empid, bool complete, DateTime? endDateTime, MedComp_FieldInfo_Collection mcFiColl)
            : this(acctid, date, empid, null, complete, endDateTime, mcFiColl)
        { }

        public MedComp(int acctid, DateTime? date, int empid, string xml, bool complete, MedComp_FieldInfo_Collection mcFiColl)
            : this(acctid, date, empid, xml, complete, null, mcFiColl)
        { }

        /// <summary>
        /// Chains to the parameterless constructor to set up the base, then assigns every argument.
        /// The start date is set through startDateTime, so a null date stays null until
        /// StartDateTime is read. The collection is stored as given and may be null; McFiColl
        /// creates an empty one later.
        /// </summary>
        public MedComp(int acctid, DateTime? date, int empid, string xml, bool complete, DateTime? endDateTime, MedComp_FieldInfo_Collection mcFiColl)
            : this()
        {
            this.acctid = acctid;
            startDateTime = date;
            this.xml = xml;
            this.empid = empid;
            this.complete = complete;
            this.endDateTime = endDateTime;
            this.mcFiColl = mcFiColl;
            // This call must come after `xml` is assigned, because templateid and
            // ignorePqrsPrompts are read from it.
            setMembersFromXml();
        }

        /// <summary>
        /// Does not chain to this(), so the base is built by its parameterless constructor rather
        /// than with DatabaseLocation.Local, and setMembersFromXml is not run. The populator has to
        /// set whatever it needs.
        /// </summary>
        public MedComp(Action<MedComp> populator) { populator(this); }

        /// <summary>
        /// Recomputes the members that depend on `xml`. For example, when xml is null, templateid
        /// becomes "BASE" and ignorePqrsPrompts keeps its old value. When xml has a "template"
        /// entry, templateid takes that text and ignorePqrsPrompts is read as a bool.
        /// </summary>
        public void setMembersFromXml()
        {
            templateid = CNIcomponent.getStrFromXML(xml, "template");
            if (string.IsNullOrEmpty(templateid)) templateid = "BASE";
            if (!String.IsNullOrEmpty(xml)) ignorePqrsPrompts = CNIcomponent.getBoolFromXML(xml, "ignorePqrsPrompts");
        }

        /// <summary>
        /// Builds the base with DatabaseLocation.Local and null. It is also the public
        /// parameterless constructor that XmlSerializer requires.
        /// </summary>
        public MedComp() : base(RensaFen.DatabaseLocation.Local, null) { }

        /// <summary>
        /// Identifies the row by `id` alone, so the list always holds exactly one Id identifier.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                return idList;
            }
        }

        #region Hash code

        /// <summary>
        /// The hash comes only from the base. Equals compares xml, complete, endDateTime and the
        /// collection on top of the base equality.
        /// </summary>
        public override int GetHashCode() { return BaseGetHashCode(); }

        #endregion
        #region Equality stuff

        /// <summary>
        /// Any object that is not a MedComp is unequal. A MedComp goes on to the typed overload and
        /// then the static comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (!(obj is MedComp))
                return false;
            return Equals((MedComp)obj);
        }

        public bool Equals(MedComp other)
        {
            if (other == null)
                return false;
            return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and exactly one null is unequal. After that, the fields are compared
        /// in order and the first difference returns false; the base comparison runs last.
        /// </summary>
        public static bool Equals(MedComp a, MedComp b)
        {
            if (a == null && b == null)
                return true;
            if ((a == null) != (b == null) || a != null && b == null)
                return false;
            if (!string.Equals(a.xml, b.xml))
                return false;
            if (!a.complete.Equals(b.complete))
                return false;
            if (!object.Equals(a.endDateTime, b.endDateTime))
                return false;
            // This compares the field, not McFiColl, so the result depends on the collection
            // type's Equals. For example, an entry whose collection was never read (null) is
            // unequal to an otherwise equal entry whose McFiColl was read (empty collection).
            if (!object.Equals(a.mcFiColl, b.mcFiColl))
                return false;
            return NORMETOObject.Equals(a, b);
        }

        #endregion
        #region cloning stuff

        /// <summary>
        /// A null source or one that is not a MedComp is ignored. Otherwise the copy includes the
        /// id and is not partial.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is MedComp)) return;
            Copy((MedComp)source, true, false);
        }

        /// <summary>
        /// Same type filter as above, but with the caller's choice of copyId and partialClone.
        /// </summary>
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is MedComp)) return;
            Copy((MedComp)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies this class's own members first: the collection is cloned, with partialClone
        /// passed for both clone options, rather than shared. BaseCopy then copies the rest.
        /// setMembersFromXml runs last so templateid and ignorePqrsPrompts match whatever `xml`
        /// holds after BaseCopy.
        /// </summary>
        public virtual void Copy(MedComp source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            complete = source.complete;
            endDateTime = source.endDateTime;
            mcFiColl = BasicUtilities.clone<MedComp_FieldInfo_Collection>(source.mcFiColl, partialClone, partialClone, null);
            BaseCopy(source, copyId, partialClone);
            setMembersFromXml();
        }

        #endregion

        /// <summary>
        /// Static, so every MedComp shares one column list. It is built once by
        /// SqlColumnListStatic.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;

        /// <summary>
        /// The table name is the description attached to Table.mcs, looked up on each read.
        /// </summary>
        public override string TableName
        {
            get
            {
                return MeldeVo.GetEnumDescription(Table.mcs);
            }
        }

        /// <summary>
        /// public static version of SqlColumnList.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            // Double-checked lazy build. The flag is tested outside the lock for speed and again
            // inside it, so two threads racing on the first read build the list only once.
            get
            {
                if (!sqlColumnList_isInit)
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(new List<SqlColumn> {
                                new SqlColumn("id", SqlColumn.DataType.Int64)
                                , new SqlColumn("acctid", SqlColumn.DataType.Int32)
                                , new SqlColumn("medical_record_date", SqlColumn.DataType.Date)
                                , new SqlColumn("xml", SqlColumn.DataType.String)
                                , new SqlColumn("empid", SqlColumn.DataType.Int32)
                                , new SqlColumn("locid", SqlColumn.DataType.Int32)
                                , new SqlColumn("complete", SqlColumn.DataType.Bool)
                                , new SqlColumn("last_updated", SqlColumn.DataType.DateTime)
                                , new SqlColumn("mr_start_time", SqlColumn.DataType.Time)
                                , new SqlColumn("mr_end_datetime", SqlColumn.DataType.DateTime)
                                , new SqlColumn("mc_fi_coll_xml", SqlColumn.DataType.String)
                                , new SqlColumn("insert_guid", SqlColumn.DataType.String) //since 2011-11-01
                                , new SqlColumn("created_datetime", SqlColumn.DataType.DateTime)
                            });
                            // Sorts the columns by name with SqlColumn.CompareName, the same
                            // comparer that every SearchList_GetFirstMatching lookup in this class
                            // passes.
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            // The flag is set only after the list is filled and sorted, so a
                            // caller that skips the lock never gets a half-built list.
                            sqlColumnList_isInit = true;
                        }
                    }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }

        /// <summary>
        /// Loads one column value into the object. Columns not named here go to
        /// setBaseMemberFromSqlValue.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                // Takes only the day from the column and keeps any time already in `date`.
                // Together with mr_start_time this makes the result independent of column order.
                // If the time 09:30 arrives first while `date` is null, `date` becomes today at
                // 09:30, and a later day D gives D at 09:30. If D arrives first, `date` is D at
                // 00:00, and 09:30 then gives D at 09:30.
                case "medical_record_date":
                    DateTime d = (DateTime)colVal.value;
                    if (date.HasValue)
                        date = new DateTime(d.Year, d.Month, d.Day, date.Value.Hour, date.Value.Minute, date.Value.Second, date.Value.Millisecond);
                    else
                        date = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0, 0);
                    break;
                case "complete": complete = (bool)colVal.value; break;
                case "last_updated": lastModifiedDateTime = (DateTime?)colVal.value; break;
                // Takes only the time of day and keeps the day already in `date`, or today's day
                // when `date` is empty. A null value leaves `date` untouched.
                case "mr_start_time":
                    DateTime? t = (DateTime?)colVal.value;
                    if (t.HasValue)
                    {
                        if (!date.HasValue) date = DateTime.Now;
                        date = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, t.Value.Hour, t.Value.Minute, t.Value.Second, t.Value.Millisecond);
                    }
                    break;
                case "mr_end_datetime": endDateTime = (DateTime?)colVal.value; break;
                // Replaces any current collection with the one read from the stored xml text.
                case "mc_fi_coll_xml":
                    string s = (string)colVal.value;
                    mcFiColl = NORMETOAdmin.Deserialize<MedComp_FieldInfo_Collection>(s, true);
                    break;
                default: setBaseMemberFromSqlValue(col, colVal); break;
            }
        }

        /// <summary>
        /// On insert and update, one timestamp goes into both last_updated and the object.
        /// nowDateTime is taken from NORMETOClock only when the caller passed none, and it is
        /// handed back by ref so later calls can reuse the same time. Other actions add nothing.
        /// </summary>
        public override void getBaseSqlValues2(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded, ref DateTime? nowDateTime)
        {
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                if (!nowDateTime.HasValue) nowDateTime = NORMETOClock.getNow();
                lastModifiedDateTime = nowDateTime;
                SqlColumn colLastModDate = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_updated"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(colLastModDate, lastModifiedDateTime)));
            }
        }

        /// <summary>
        /// Adds column values for the given action, creating the condition collection if the caller
        /// passed null. Since &amp; binds tighter than ||, each test reads as "(Select and no id)
        /// or Insert …". A Select by id therefore adds nothing. An Update sets medical_record_date
        /// but never acctid.
        /// </summary>
        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
            {
                SqlColumn colAcctid = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(colAcctid, acctid)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn colMedRecDate = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("medical_record_date"), SqlColumnList, SqlColumn.CompareName());
                // StartDateTime may set `date` to today at midnight before the value is used here.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(colMedRecDate, StartDateTime)));
            }
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("xml"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, xml)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, locid)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, complete)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mr_start_time"), SqlColumnList, SqlColumn.CompareName());
                // The same StartDateTime value goes to mr_start_time, declared as a Time column,
                // while medical_record_date above carries its day. This is the pair that
                // setMemberFromSqlValue merges back together.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, StartDateTime)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mr_end_datetime"), SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDateTime)));
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mc_fi_coll_xml"), SqlColumnList, SqlColumn.CompareName());
                // The field is serialized directly, so this step does not create an empty
                // collection the way reading McFiColl would.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOAdmin.Serialize2(mcFiColl))));
            }
        }

        #endregion
#pragma warning disable
        #region Data layer

        /// <summary>
        /// [NonSerialized] excludes this field and spectacleRXes from binary serialization only.
        /// They have no XmlIgnore, unlike the fields marked with both attributes above.
        /// </summary>
        [NonSerialized]
        public List<RX.ContactLensRX> contactLensRXes;

        [NonSerialized]
        public List<RX.SpectacleRX> spectacleRXes;

        #region Drugs

        /// <summary>
        /// Contains the drug_med_xml data.<br/>
        /// Returns null if drug_med_xml is null.
        /// </summary>
        public List<BasicOrder> drugs;

        /// <summary>
        /// Excluded from both XML and binary serialization, so a deserialized copy has it null.
        /// </summary>
        [XmlIgnore]
        [NonSerialized]
        AuditLog_RecordAction.AddWrapper alAddWrapDrugs;

        #endregion

        /// <summary>
        /// Static, so one Control is shared by every MedComp. Neither serializer stores static
        /// fields.
        /// </summary>
        public static Control checkControl;

        #endregion
#pragma warning restore
    }
}
