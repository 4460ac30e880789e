/*
 * Holds a fixed collection of named value sets, each pairing a display label and an OID string
 * with a sorted list of Code entries, and answers whether a code string belongs to one of them.
 * Every set is a static readonly instance whose list comes from a matching static getter. The
 * getter asks CQM.ValueSet.getCqmValueSetCodeList for the codes under the OID, sorts them with
 * Code.CompareCode(), and caches them behind a flag and a per-set lock. Contains then searches
 * that cached list with the same comparer. The static fields call their getters while the type
 * initializes, so all lists load in file order before any set is first read.
 */
using System;
using System.Collections.Generic;


namespace normeto.libs
{
    using normeto.libs.CQM;
    using normeto.opti.utilities;


    /// <summary>
    /// Each static instance below holds the same list object its getter caches, not a copy.
    /// Anything that changes the list through the getter also changes what that set's Contains
    /// searches.
    /// </summary>
    internal class ValueSet
    {
        /// <summary>
        /// Display label taken from the constructor's name argument. Nothing in this class reads it
        /// again.
        /// </summary>
        public string Text;
        /// <summary>
        /// In the static sets this is the same string passed to getCqmValueSetCodeList inside the
        /// getter. Nothing here checks that the two agree.
        /// </summary>
        public string OID;
        /// <summary>
        /// Public and writable. Contains searches whatever list is here with Code.CompareCode() as
        /// comparer, so a replacement list should be sorted with that comparer, as the getters sort
        /// theirs.
        /// </summary>
        public List<Code> Codes;
        /// <summary>
        /// Stores the three arguments as given, without copying or sorting the list. A null list is
        /// stored without complaint.
        /// </summary>
        public ValueSet(string name, string oid, List<Code> codeSortedList)
        {
            Text = name;
            OID = oid;
            Codes = codeSortedList;
        }
        /// <summary>
        /// Returns true when the search over Codes finds an entry matching the code string, and
        /// false otherwise.
        /// </summary>
        public bool Contains(string code)
        {
            // A null or empty string returns false at once, so no key is built and the list is
            // never searched. For example, Contains("") is false whatever Codes holds.
            if (string.IsNullOrEmpty(code)) return false;
            else
            {
                // The search takes a Code rather than a string, so a key is built from the input
                // with null as the second constructor argument. Whether two Codes match is decided
                // by Code.CompareCode().
                Code code2 = new Code(code, null);
                // Any non-null result counts as a hit, and the matched Code itself is discarded.
                // The comparer here is the same one every getter sorts with, so the sort and the
                // search agree on order.
                return ValneVo.SearchList_GetFirstMatching<Code>(code2, this.Codes, Code.CompareCode()) != null;
            }
        }

        #region office visit
        /// <summary>
        /// Set to true only after the list is loaded and sorted. The getter reads this first, so
        /// calls after loading return the cached list without taking the lock.
        /// </summary>
        static bool officeVisitCodeSortedList_isInit = false;
        /// <summary>
        /// Per-set lock object. It must stay declared above the ValueSet field, because static
        /// initializers run in text order and OfficeVisit calls the getter during that run. If it
        /// were declared below, it would still be null there and lock would throw
        /// ArgumentNullException.
        /// </summary>
        static readonly object officeVisitCodeSortedList_lockObj = new object();
        /// <summary>
        /// Cached sorted list, shared by the getter and OfficeVisit.Codes. Its null initializer
        /// must also stay above the ValueSet field. Below it, the initializer would run after the
        /// getter and put null back while the flag stayed true, so later getter calls would return
        /// null.
        /// </summary>
        static List<Code> officeVisitCodeSortedList = null;
        /// <summary>
        /// Built during type initialization, so the getter first runs here. The OID string in this
        /// line and the one inside the getter must be edited together, or OID would name a
        /// different list than the one Codes holds. The same layout and ordering rules hold for
        /// every region below.
        /// </summary>
        public static readonly ValueSet OfficeVisit = new ValueSet("Encounter, Performed: Office Visit", "2.16.840.1.113883.3.464.1003.101.12.1001", getOfficeVisitCodeSortedList());
        /// <summary>
        /// Loads, sorts and caches the office visit codes on first call and returns that same list
        /// object on every call after.
        /// </summary>
        public static List<Code> getOfficeVisitCodeSortedList()
        {
            // Double-checked locking: the outer test skips the lock once the flag is true. Trace:
            // the first call sees false, locks, sees false again, loads, sorts and sets true. Any
            // later call sees true and returns straight away.
            if (!officeVisitCodeSortedList_isInit) lock (officeVisitCodeSortedList_lockObj)
                {
                    // Tested again under the lock because a second caller may have waited on the
                    // lock while the first one filled the list. Without this test, the second
                    // caller would load and sort a fresh list and replace the cached one.
                    if (!officeVisitCodeSortedList_isInit)
                    {
                        // Fetches the codes filed under this OID. If this throws, the flag stays
                        // false, and because the first call happens during type initialization,
                        // the failure reaches callers as a TypeInitializationException.
                        officeVisitCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1001");
                        // Sorted with the comparer Contains searches with. Sort takes the field by
                        // ref, so whatever list it leaves in the field is the one that gets
                        // cached.
                        ValneVo.Sort(ref officeVisitCodeSortedList, Code.CompareCode());
                        // Set last, after loading and sorting, so the flag only turns true once
                        // the list is in its final order.
                        officeVisitCodeSortedList_isInit = true;
                    }
                }
            // Returned by reference, so a caller that adds to or reorders it also changes
            // OfficeVisit.Codes, and the sort order is not applied again.
            return officeVisitCodeSortedList;
        }
        #endregion
        #region ophthalmology
        static bool ophthalmologyCodeSortedList_isInit = false;
        static readonly object ophthalmologyCodeSortedList_lockObj = new object();
        static List<Code> ophthalmologyCodeSortedList = null;
        /// <summary>
        /// Built right after OfficeVisit, since static fields initialize in file order. Its getter
        /// follows the same double-checked pattern with its own flag, lock object and list, so each
        /// set loads independently of the others.
        /// </summary>
        public static readonly ValueSet Ophthalmology = new ValueSet("Encounter, Performed: Ophthalmological Services", "2.16.840.1.113883.3.526.3.1285", getOphthalmologyCodeSortedList());
        public static List<Code> getOphthalmologyCodeSortedList()
        {
            // With a separate lock object per set, threads filling different sets never block each
            // other. Only callers of this one getter wait on this lock.
            if (!ophthalmologyCodeSortedList_isInit) lock (ophthalmologyCodeSortedList_lockObj)
                {
                    if (!ophthalmologyCodeSortedList_isInit)
                    {
                        ophthalmologyCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1285");
                        ValneVo.Sort(ref ophthalmologyCodeSortedList, Code.CompareCode());
                        ophthalmologyCodeSortedList_isInit = true;
                    }
                }
            return ophthalmologyCodeSortedList;
        }
        #endregion
        #region  medications encounter
        static bool medicationsEncounterCodeSortedList_isInit = false;
        static readonly object medicationsEncounterCodeSortedList_lockObj = new object();
        static List<Code> medicationsEncounterCodeSortedList = null;
        /// <summary>
        /// The field and region names differ from the Text label. The code refers to the set only
        /// by field name and OID string, and the label is just stored.
        /// </summary>
        public static readonly ValueSet MedicationsEncounter = new ValueSet("Encounter, Performed: Patient Encounter During the Reporting Period", "2.16.840.1.113883.3.600.1.1834", getMedicationsEncounterCodeSortedList());
        public static List<Code> getMedicationsEncounterCodeSortedList()
        {
            if (!medicationsEncounterCodeSortedList_isInit) lock (medicationsEncounterCodeSortedList_lockObj)
                {
                    if (!medicationsEncounterCodeSortedList_isInit)
                    {
                        // If this returns an empty list, the flag is still set below, so the empty
                        // result stays cached for the life of the process. Contains on this set
                        // then answers false for every code.
                        medicationsEncounterCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1834");
                        ValneVo.Sort(ref medicationsEncounterCodeSortedList, Code.CompareCode());
                        medicationsEncounterCodeSortedList_isInit = true;
                    }
                }
            return medicationsEncounterCodeSortedList;
        }
        #endregion
        #region bmi encounter
        static bool bmiEncounterCodeSortedList_isInit = false;
        static readonly object bmiEncounterCodeSortedList_lockObj = new object();
        static List<Code> bmiEncounterCodeSortedList = null;
        /// <summary>
        /// Follows the same order of five declarations as every region: flag, lock, cached list,
        /// ValueSet field, getter. A new set added by copying a region must keep this order, so the
        /// first three exist before the field initializer calls the getter.
        /// </summary>
        public static readonly ValueSet BMIEncounter = new ValueSet("Encounter, Performed: BMI Encounter", "2.16.840.1.113883.3.600.1.1751", getBmiEncounterCodeSortedList());
        public static List<Code> getBmiEncounterCodeSortedList()
        {
            if (!bmiEncounterCodeSortedList_isInit) lock (bmiEncounterCodeSortedList_lockObj)
                {
                    if (!bmiEncounterCodeSortedList_isInit)
                    {
                        bmiEncounterCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1751");
                        ValneVo.Sort(ref bmiEncounterCodeSortedList, Code.CompareCode());
                        bmiEncounterCodeSortedList_isInit = true;
                    }
                }
            return bmiEncounterCodeSortedList;
        }
        #endregion
        #region preventative care initial
        static bool preventativeCareInitialCodeSortedList_isInit = false;
        static readonly object preventativeCareInitialCodeSortedList_lockObj = new object();
        static List<Code> preventativeCareInitialCodeSortedList = null;
        /// <summary>
        /// The field uses the spelling Preventive, while the cached list, its flag, its lock and
        /// the getter use Preventative. Search for both spellings when renaming or locating this
        /// set.
        /// </summary>
        public static readonly ValueSet PreventiveCareInitial = new ValueSet("Encounter, Performed: Preventive Care - Initial Office Visit, 0 to 17", "2.16.840.1.113883.3.464.1003.101.12.1022", getPreventativeCareInitialCodeSortedList());
        public static List<Code> getPreventativeCareInitialCodeSortedList()
        {
            if (!preventativeCareInitialCodeSortedList_isInit) lock (preventativeCareInitialCodeSortedList_lockObj)
                {
                    if (!preventativeCareInitialCodeSortedList_isInit)
                    {
                        // Loaded separately from the established-visit set below, though their
                        // labels give the same age range. No set in this class includes another
                        // set's codes, so checking both takes two Contains calls.
                        preventativeCareInitialCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1022");
                        ValneVo.Sort(ref preventativeCareInitialCodeSortedList, Code.CompareCode());
                        preventativeCareInitialCodeSortedList_isInit = true;
                    }
                }
            return preventativeCareInitialCodeSortedList;
        }
        #endregion
        #region preventative care established
        static bool preventativeCareEstablishedCodeSortedList_isInit = false;
        static readonly object preventativeCareEstablishedCodeSortedList_lockObj = new object();
        static List<Code> preventativeCareEstablishedCodeSortedList = null;
        public static readonly ValueSet PreventiveCareEstablished = new ValueSet("Encounter, Performed: Preventive Care - Established Office Visit, 0 to 17", "2.16.840.1.113883.3.464.1003.101.12.1024", getPreventativeCareEstablishedCodeSortedList());
        public static List<Code> getPreventativeCareEstablishedCodeSortedList()
        {
            // Code outside this class cannot reach this test before type initialization has run
            // every field initializer, including the one that calls this getter. Outside calls
            // therefore find the flag already true and return at once.
            if (!preventativeCareEstablishedCodeSortedList_isInit) lock (preventativeCareEstablishedCodeSortedList_lockObj)
                {
                    if (!preventativeCareEstablishedCodeSortedList_isInit)
                    {
                        preventativeCareEstablishedCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1024");
                        ValneVo.Sort(ref preventativeCareEstablishedCodeSortedList, Code.CompareCode());
                        preventativeCareEstablishedCodeSortedList_isInit = true;
                    }
                }
            return preventativeCareEstablishedCodeSortedList;
        }
        #endregion
        #region preventive care services established
        static bool preventiveCareServicesEstablishedCodeSortedList_isInit = false;
        static readonly object preventiveCareServicesEstablishedCodeSortedList_lockObj = new object();
        static List<Code> preventiveCareServicesEstablishedCodeSortedList = null;
        /// <summary>
        /// Unlike the two sets above, all of this region's members use the Preventive spelling.
        /// </summary>
        public static readonly ValueSet PreventiveCareServicesEstablished = new ValueSet("Encounter, Performed: Preventive Care Services - Established Office Visit, 18 and Up", "2.16.840.1.113883.3.464.1003.101.12.1025", getPreventiveCareServicesEstablishedCodeSortedList());
        public static List<Code> getPreventiveCareServicesEstablishedCodeSortedList()
        {
            if (!preventiveCareServicesEstablishedCodeSortedList_isInit) lock (preventiveCareServicesEstablishedCodeSortedList_lockObj)
                {
                    if (!preventiveCareServicesEstablishedCodeSortedList_isInit)
                    {
                        // This OID and the initial-visit set's OID below differ only in the final
                        // number. When copying one region to make another, check that both OID
                        // strings in the new region were changed.
                        preventiveCareServicesEstablishedCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1025");
                        ValneVo.Sort(ref preventiveCareServicesEstablishedCodeSortedList, Code.CompareCode());
                        preventiveCareServicesEstablishedCodeSortedList_isInit = true;
                    }
                }
            return preventiveCareServicesEstablishedCodeSortedList;
        }
        #endregion
        #region preventive care services initial
        static bool preventiveCareServicesInitialCodeSortedList_isInit = false;
        static readonly object preventiveCareServicesInitialCodeSortedList_lockObj = new object();
        static List<Code> preventiveCareServicesInitialCodeSortedList = null;
        /// <summary>
        /// Declared after the established-visit set. The order between regions only changes which
        /// list loads first during type initialization, not how any set behaves.
        /// </summary>
        public static readonly ValueSet PreventiveCareServicesInitial = new ValueSet("Encounter, Performed: Preventive Care Services-Initial Office Visit, 18 and Up", "2.16.840.1.113883.3.464.1003.101.12.1023", getPreventiveCareServicesInitialCodeSortedList());
        public static List<Code> getPreventiveCareServicesInitialCodeSortedList()
        {
            if (!preventiveCareServicesInitialCodeSortedList_isInit) lock (preventiveCareServicesInitialCodeSortedList_lockObj)
                {
                    if (!preventiveCareServicesInitialCodeSortedList_isInit)
                    {
                        preventiveCareServicesInitialCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1023");
                        ValneVo.Sort(ref preventiveCareServicesInitialCodeSortedList, Code.CompareCode());
                        preventiveCareServicesInitialCodeSortedList_isInit = true;
                    }
                }
            return preventiveCareServicesInitialCodeSortedList;
        }
        #endregion
        #region face to face interaction
        static bool faceToFaceInteractionCodeSortedList_isInit = false;
        static readonly object faceToFaceInteractionCodeSortedList_lockObj = new object();
        static List<Code> faceToFaceInteractionCodeSortedList = null;
        /// <summary>
        /// Like most labels here, its Text is a category, a colon, then the set name. ValueSet
        /// never parses Text, so the category plays no part in Contains.
        /// </summary>
        public static readonly ValueSet FaceToFaceInteraction = new ValueSet("Encounter, Performed: Face-to-Face Interaction, 18 and Up", "2.16.840.1.113883.3.464.1003.101.12.1048", getFaceToFaceInteractionCodeSortedList());
        public static List<Code> getFaceToFaceInteractionCodeSortedList()
        {
            if (!faceToFaceInteractionCodeSortedList_isInit) lock (faceToFaceInteractionCodeSortedList_lockObj)
                {
                    if (!faceToFaceInteractionCodeSortedList_isInit)
                    {
                        faceToFaceInteractionCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1048");
                        ValneVo.Sort(ref faceToFaceInteractionCodeSortedList, Code.CompareCode());
                        faceToFaceInteractionCodeSortedList_isInit = true;
                    }
                }
            return faceToFaceInteractionCodeSortedList;
        }
        #endregion
        #region home healthcare services
        static bool homeHealthcareServicesCodeSortedList_isInit = false;
        static readonly object homeHealthcareServicesCodeSortedList_lockObj = new object();
        static List<Code> homeHealthcareServicesCodeSortedList = null;
        /// <summary>
        /// Each ValueSet instance is created once and kept in a static readonly field, so the
        /// reference cannot be swapped. Its public Text, OID and Codes fields can still be
        /// reassigned by any code in the assembly.
        /// </summary>
        public static readonly ValueSet HomeHealthcareServices = new ValueSet("Encounter, Performed: Home Healthcare Services", "2.16.840.1.113883.3.464.1003.101.12.1016", getHomeHealthcareServicesCodeSortedList());
        public static List<Code> getHomeHealthcareServicesCodeSortedList()
        {
            if (!homeHealthcareServicesCodeSortedList_isInit) lock (homeHealthcareServicesCodeSortedList_lockObj)
                {
                    if (!homeHealthcareServicesCodeSortedList_isInit)
                    {
                        homeHealthcareServicesCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1016");
                        ValneVo.Sort(ref homeHealthcareServicesCodeSortedList, Code.CompareCode());
                        homeHealthcareServicesCodeSortedList_isInit = true;
                    }
                }
            return homeHealthcareServicesCodeSortedList;
        }
        #endregion
        #region annual wellness visit
        static bool annualWellnessVisitCodeSortedList_isInit = false;
        static readonly object annualWellnessVisitCodeSortedList_lockObj = new object();
        static List<Code> annualWellnessVisitCodeSortedList = null;
        /// <summary>
        /// The whole OID string goes to the loader as one key, and nothing here splits or checks
        /// its parts.
        /// </summary>
        public static readonly ValueSet AnnualWellnessVisit = new ValueSet("Encounter, Performed: Annual Wellness Visit", "2.16.840.1.113883.3.526.3.1240", getAnnualWellnessVisitCodeSortedList());
        public static List<Code> getAnnualWellnessVisitCodeSortedList()
        {
            if (!annualWellnessVisitCodeSortedList_isInit) lock (annualWellnessVisitCodeSortedList_lockObj)
                {
                    if (!annualWellnessVisitCodeSortedList_isInit)
                    {
                        annualWellnessVisitCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1240");
                        ValneVo.Sort(ref annualWellnessVisitCodeSortedList, Code.CompareCode());
                        annualWellnessVisitCodeSortedList_isInit = true;
                    }
                }
            return annualWellnessVisitCodeSortedList;
        }
        #endregion
        #region care services in long-term residential facility
        static bool careServicesInLongTermResidentialFacilityCodeSortedList_isInit = false;
        static readonly object careServicesInLongTermResidentialFacilityCodeSortedList_lockObj = new object();
        static List<Code> careServicesInLongTermResidentialFacilityCodeSortedList = null;
        /// <summary>
        /// With names this long, it is easy to mismatch the getter call and the field initializer
        /// when copying. The field must call this region's own getter, or Codes would hold another
        /// set's list while OID names this one.
        /// </summary>
        public static readonly ValueSet CareServicesInLongTermResidentialFacility = new ValueSet("Encounter, Performed: Care Services in Long-Term Residential Facility", "2.16.840.1.113883.3.464.1003.101.12.1014", getCareServicesInLongTermResidentialFacilityCodeSortedList());
        public static List<Code> getCareServicesInLongTermResidentialFacilityCodeSortedList()
        {
            if (!careServicesInLongTermResidentialFacilityCodeSortedList_isInit) lock (careServicesInLongTermResidentialFacilityCodeSortedList_lockObj)
                {
                    if (!careServicesInLongTermResidentialFacilityCodeSortedList_isInit)
                    {
                        careServicesInLongTermResidentialFacilityCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1014");
                        ValneVo.Sort(ref careServicesInLongTermResidentialFacilityCodeSortedList, Code.CompareCode());
                        careServicesInLongTermResidentialFacilityCodeSortedList_isInit = true;
                    }
                }
            return careServicesInLongTermResidentialFacilityCodeSortedList;
        }
        #endregion
        #region nursing facility visit
        static bool nursingFacilityVisitCodeSortedList_isInit = false;
        static readonly object nursingFacilityVisitCodeSortedList_lockObj = new object();
        static List<Code> nursingFacilityVisitCodeSortedList = null;
        /// <summary>
        /// Contains on this set searches only its own list. Finding a code across several sets
        /// takes one Contains call per set.
        /// </summary>
        public static readonly ValueSet NursingFacilityVisit = new ValueSet("Encounter, Performed: Nursing Facility Visit", "2.16.840.1.113883.3.464.1003.101.12.1012", getNursingFacilityVisitCodeSortedList());
        public static List<Code> getNursingFacilityVisitCodeSortedList()
        {
            if (!nursingFacilityVisitCodeSortedList_isInit) lock (nursingFacilityVisitCodeSortedList_lockObj)
                {
                    if (!nursingFacilityVisitCodeSortedList_isInit)
                    {
                        nursingFacilityVisitCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1012");
                        ValneVo.Sort(ref nursingFacilityVisitCodeSortedList, Code.CompareCode());
                        nursingFacilityVisitCodeSortedList_isInit = true;
                    }
                }
            return nursingFacilityVisitCodeSortedList;
        }
        #endregion
        #region outpatient consultation
        static bool outpatientConsultationCodeSortedList_isInit = false;
        static readonly object outpatientConsultationCodeSortedList_lockObj = new object();
        static List<Code> outpatientConsultationCodeSortedList = null;
        public static readonly ValueSet OutpatientConsultation = new ValueSet("Encounter, Performed: Outpatient Consultation", "2.16.840.1.113883.3.464.1003.101.12.1008", getOutpatientConsultationCodeSortedList());
        public static List<Code> getOutpatientConsultationCodeSortedList()
        {
            if (!outpatientConsultationCodeSortedList_isInit) lock (outpatientConsultationCodeSortedList_lockObj)
                {
                    if (!outpatientConsultationCodeSortedList_isInit)
                    {
                        // In a run where loading succeeds, getCqmValueSetCodeList is called once
                        // per set. After this line and the sort, the flag keeps every later call
                        // away from it.
                        outpatientConsultationCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1008");
                        ValneVo.Sort(ref outpatientConsultationCodeSortedList, Code.CompareCode());
                        outpatientConsultationCodeSortedList_isInit = true;
                    }
                }
            return outpatientConsultationCodeSortedList;
        }
        #endregion
        #region preventive care services-individual counseling
        static bool preventiveCareServicesIndividualCounselingCodeSortedList_isInit = false;
        static readonly object preventiveCareServicesIndividualCounselingCodeSortedList_lockObj = new object();
        static List<Code> preventiveCareServicesIndividualCounselingCodeSortedList = null;
        public static readonly ValueSet PreventiveCareServicesIndividualCounseling = new ValueSet("Encounter, Performed: Preventive Care Services-Individual Counseling", "2.16.840.1.113883.3.464.1003.101.12.1026", getPreventiveCareServicesIndividualCounselingCodeSortedList());
        public static List<Code> getPreventiveCareServicesIndividualCounselingCodeSortedList()
        {
            if (!preventiveCareServicesIndividualCounselingCodeSortedList_isInit) lock (preventiveCareServicesIndividualCounselingCodeSortedList_lockObj)
                {
                    if (!preventiveCareServicesIndividualCounselingCodeSortedList_isInit)
                    {
                        // The loader's list is stored in the cached field before sorting. The flag
                        // is still false until the sort is done, so a concurrent caller takes the
                        // lock and waits instead of returning the unsorted list.
                        preventiveCareServicesIndividualCounselingCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1026");
                        ValneVo.Sort(ref preventiveCareServicesIndividualCounselingCodeSortedList, Code.CompareCode());
                        preventiveCareServicesIndividualCounselingCodeSortedList_isInit = true;
                    }
                }
            return preventiveCareServicesIndividualCounselingCodeSortedList;
        }
        #endregion
        #region preventive care services-group counseling
        static bool preventiveCareServicesGroupCounselingCodeSortedList_isInit = false;
        static readonly object preventiveCareServicesGroupCounselingCodeSortedList_lockObj = new object();
        static List<Code> preventiveCareServicesGroupCounselingCodeSortedList = null;
        /// <summary>
        /// Last of the encounter sets. The regions after it carry patient characteristic,
        /// diagnosis, procedure, medication and intervention labels, but every set is stored and
        /// searched in the same way.
        /// </summary>
        public static readonly ValueSet PreventiveCareServicesGroupCounseling = new ValueSet("Encounter, Performed: Preventive Care Services - Group Counseling", "2.16.840.1.113883.3.464.1003.101.12.1027", getPreventiveCareServicesGroupCounselingCodeSortedList());
        public static List<Code> getPreventiveCareServicesGroupCounselingCodeSortedList()
        {
            if (!preventiveCareServicesGroupCounselingCodeSortedList_isInit) lock (preventiveCareServicesGroupCounselingCodeSortedList_lockObj)
                {
                    if (!preventiveCareServicesGroupCounselingCodeSortedList_isInit)
                    {
                        preventiveCareServicesGroupCounselingCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.101.12.1027");
                        ValneVo.Sort(ref preventiveCareServicesGroupCounselingCodeSortedList, Code.CompareCode());
                        preventiveCareServicesGroupCounselingCodeSortedList_isInit = true;
                    }
                }
            return preventiveCareServicesGroupCounselingCodeSortedList;
        }
        #endregion


        #region tobacco user
        static bool tobaccoUserCodeSortedList_isInit = false;
        static readonly object tobaccoUserCodeSortedList_lockObj = new object();
        static List<Code> tobaccoUserCodeSortedList = null;
        /// <summary>
        /// A code string can belong to this set and to others at once. Sets are searched
        /// independently, and nothing prevents the same Code from sitting in several lists.
        /// </summary>
        public static readonly ValueSet TobaccoUser = new ValueSet("Patient Characteristic: Tobacco User", "2.16.840.1.113883.3.526.3.1170", getTobaccoUserCodeSortedList());
        public static List<Code> getTobaccoUserCodeSortedList()
        {
            if (!tobaccoUserCodeSortedList_isInit) lock (tobaccoUserCodeSortedList_lockObj)
                {
                    if (!tobaccoUserCodeSortedList_isInit)
                    {
                        tobaccoUserCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1170");
                        ValneVo.Sort(ref tobaccoUserCodeSortedList, Code.CompareCode());
                        tobaccoUserCodeSortedList_isInit = true;
                    }
                }
            return tobaccoUserCodeSortedList;
        }
        #endregion
        #region essential hypertension
        static bool essentialHypertensionCodeSortedList_isInit = false;
        static readonly object essentialHypertensionCodeSortedList_lockObj = new object();
        static List<Code> essentialHypertensionCodeSortedList = null;
        public static readonly ValueSet EssentialHypertension = new ValueSet("Diagnosis, Active: Essential Hypertension", "2.16.840.1.113883.3.464.1003.104.12.1011", getEssentialHypertensionCodeSortedList());
        public static List<Code> getEssentialHypertensionCodeSortedList()
        {
            if (!essentialHypertensionCodeSortedList_isInit) lock (essentialHypertensionCodeSortedList_lockObj)
                {
                    if (!essentialHypertensionCodeSortedList_isInit)
                    {
                        // The OID passed here is the only thing that makes this region's cached
                        // list differ from the others. The load, sort and caching steps are the
                        // same for every set.
                        essentialHypertensionCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.104.12.1011");
                        ValneVo.Sort(ref essentialHypertensionCodeSortedList, Code.CompareCode());
                        essentialHypertensionCodeSortedList_isInit = true;
                    }
                }
            return essentialHypertensionCodeSortedList;
        }
        #endregion
        #region diabetes
        static bool diabetesCodeSortedList_isInit = false;
        static readonly object diabetesCodeSortedList_lockObj = new object();
        static List<Code> diabetesCodeSortedList = null;
        /// <summary>
        /// Diabetes and GestationalDiabetes below are separate sets with separate lists. A code
        /// present in both answers true from Contains on each, and the class does nothing to
        /// exclude one from the other.
        /// </summary>
        public static readonly ValueSet Diabetes = new ValueSet("Diagnosis, Active: Diabetes", "2.16.840.1.113883.3.464.1003.103.12.1001", getDiabetesCodeSortedList());
        public static List<Code> getDiabetesCodeSortedList()
        {
            if (!diabetesCodeSortedList_isInit) lock (diabetesCodeSortedList_lockObj)
                {
                    if (!diabetesCodeSortedList_isInit)
                    {
                        diabetesCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.103.12.1001");
                        ValneVo.Sort(ref diabetesCodeSortedList, Code.CompareCode());
                        diabetesCodeSortedList_isInit = true;
                    }
                }
            return diabetesCodeSortedList;
        }
        #endregion
        #region gestational diabetes
        static bool gestationalDiabetesCodeSortedList_isInit = false;
        static readonly object gestationalDiabetesCodeSortedList_lockObj = new object();
        static List<Code> gestationalDiabetesCodeSortedList = null;
        /// <summary>
        /// Loaded in its own getter under its own lock, even though it sits next to Diabetes.
        /// Editing one of these regions never affects the other's cache.
        /// </summary>
        public static readonly ValueSet GestationalDiabetes = new ValueSet("Diagnosis, Active: Gestational Diabetes", "2.16.840.1.113883.3.464.1003.103.12.1010", getGestationalDiabetesCodeSortedList());
        public static List<Code> getGestationalDiabetesCodeSortedList()
        {
            if (!gestationalDiabetesCodeSortedList_isInit) lock (gestationalDiabetesCodeSortedList_lockObj)
                {
                    if (!gestationalDiabetesCodeSortedList_isInit)
                    {
                        gestationalDiabetesCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.103.12.1010");
                        ValneVo.Sort(ref gestationalDiabetesCodeSortedList, Code.CompareCode());
                        gestationalDiabetesCodeSortedList_isInit = true;
                    }
                }
            return gestationalDiabetesCodeSortedList;
        }
        #endregion
        #region dialysis
        static bool dialysisCodeSortedList_isInit = false;
        static readonly object dialysisCodeSortedList_lockObj = new object();
        static List<Code> dialysisCodeSortedList = null;
        /// <summary>
        /// Like all the others, this procedure set loads eagerly during type initialization. Code
        /// that only checks diagnoses still pays for loading and sorting this list.
        /// </summary>
        public static readonly ValueSet Dialysis = new ValueSet("Procedure, Performed: Dialysis Services", "2.16.840.1.113883.3.464.1003.109.12.1013", getDialysisCodeSortedList());
        public static List<Code> getDialysisCodeSortedList()
        {
            if (!dialysisCodeSortedList_isInit) lock (dialysisCodeSortedList_lockObj)
                {
                    if (!dialysisCodeSortedList_isInit)
                    {
                        dialysisCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.109.12.1013");
                        ValneVo.Sort(ref dialysisCodeSortedList, Code.CompareCode());
                        dialysisCodeSortedList_isInit = true;
                    }
                }
            return dialysisCodeSortedList;
        }
        #endregion
        #region kidney transplant
        static bool kidneyTransplantCodeSortedList_isInit = false;
        static readonly object kidneyTransplantCodeSortedList_lockObj = new object();
        static List<Code> kidneyTransplantCodeSortedList = null;
        public static readonly ValueSet KidneyTransplant = new ValueSet("Procedure, Performed: Kidney Transplant", "2.16.840.1.113883.3.464.1003.109.12.1012", getKidneyTransplantCodeSortedList());
        public static List<Code> getKidneyTransplantCodeSortedList()
        {
            if (!kidneyTransplantCodeSortedList_isInit) lock (kidneyTransplantCodeSortedList_lockObj)
                {
                    if (!kidneyTransplantCodeSortedList_isInit)
                    {
                        kidneyTransplantCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.464.1003.109.12.1012");
                        // Sorting happens once here. Later Contains calls on KidneyTransplant do
                        // no sorting of their own and rely on this order being kept.
                        ValneVo.Sort(ref kidneyTransplantCodeSortedList, Code.CompareCode());
                        kidneyTransplantCodeSortedList_isInit = true;
                    }
                }
            return kidneyTransplantCodeSortedList;
        }
        #endregion
        #region chronic kidney disease
        static bool chronicKidneyDiseaseCodeSortedList_isInit = false;
        static readonly object chronicKidneyDiseaseCodeSortedList_lockObj = new object();
        static List<Code> chronicKidneyDiseaseCodeSortedList = null;
        /// <summary>
        /// Contains answers only for codes in the loaded list, whatever the field name suggests
        /// about its scope.
        /// </summary>
        public static readonly ValueSet ChronicKidneyDisease = new ValueSet("Diagnosis, Active: Chronic Kidney Disease, Stage 5", "2.16.840.1.113883.3.526.3.1002", getChronicKidneyDiseaseCodeSortedList());
        public static List<Code> getChronicKidneyDiseaseCodeSortedList()
        {
            if (!chronicKidneyDiseaseCodeSortedList_isInit) lock (chronicKidneyDiseaseCodeSortedList_lockObj)
                {
                    if (!chronicKidneyDiseaseCodeSortedList_isInit)
                    {
                        chronicKidneyDiseaseCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1002");
                        ValneVo.Sort(ref chronicKidneyDiseaseCodeSortedList, Code.CompareCode());
                        chronicKidneyDiseaseCodeSortedList_isInit = true;
                    }
                }
            return chronicKidneyDiseaseCodeSortedList;
        }
        #endregion
        #region end stage renal disease
        static bool endStageRenalDiseaseCodeSortedList_isInit = false;
        static readonly object endStageRenalDiseaseCodeSortedList_lockObj = new object();
        static List<Code> endStageRenalDiseaseCodeSortedList = null;
        /// <summary>
        /// Like every field initializer here, this runs on whichever thread first triggers type
        /// initialization. The runtime lets only one thread run it, and others wait for it to
        /// finish.
        /// </summary>
        public static readonly ValueSet EndStageRenalDisease = new ValueSet("Diagnosis, Active: End Stage Renal Disease", "2.16.840.1.113883.3.526.3.353", getEndStageRenalDiseaseCodeSortedList());
        public static List<Code> getEndStageRenalDiseaseCodeSortedList()
        {
            if (!endStageRenalDiseaseCodeSortedList_isInit) lock (endStageRenalDiseaseCodeSortedList_lockObj)
                {
                    if (!endStageRenalDiseaseCodeSortedList_isInit)
                    {
                        endStageRenalDiseaseCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.353");
                        ValneVo.Sort(ref endStageRenalDiseaseCodeSortedList, Code.CompareCode());
                        endStageRenalDiseaseCodeSortedList_isInit = true;
                    }
                }
            return endStageRenalDiseaseCodeSortedList;
        }
        #endregion
        #region pregnancy
        static bool pregnancyCodeSortedList_isInit = false;
        static readonly object pregnancyCodeSortedList_lockObj = new object();
        static List<Code> pregnancyCodeSortedList = null;
        /// <summary>
        /// Pregnancy and PregnancyDx below sit under different OIDs, each with its own cache.
        /// Callers choose one by field, and neither includes the other's codes.
        /// </summary>
        public static readonly ValueSet Pregnancy = new ValueSet("Diagnosis, Active: Pregnancy", "2.16.840.1.113883.3.526.3.378", getPregnancyCodeSortedList());
        public static List<Code> getPregnancyCodeSortedList()
        {
            if (!pregnancyCodeSortedList_isInit) lock (pregnancyCodeSortedList_lockObj)
                {
                    if (!pregnancyCodeSortedList_isInit)
                    {
                        pregnancyCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.378");
                        ValneVo.Sort(ref pregnancyCodeSortedList, Code.CompareCode());
                        pregnancyCodeSortedList_isInit = true;
                    }
                }
            return pregnancyCodeSortedList;
        }
        #endregion
        #region pregnancy DX
        static bool pregnancyDxCodeSortedList_isInit = false;
        static readonly object pregnancyDxCodeSortedList_lockObj = new object();
        static List<Code> pregnancyDxCodeSortedList = null;
        /// <summary>
        /// Declared after Pregnancy, so it loads second. If its loader throws, Pregnancy's already
        /// cached list does not help, because the whole type initialization fails.
        /// </summary>
        public static readonly ValueSet PregnancyDx = new ValueSet("Diagnosis, Active: Pregnancy Dx", "2.16.840.1.113883.3.600.1.1623", getPregnancyDxCodeSortedList());
        public static List<Code> getPregnancyDxCodeSortedList()
        {
            if (!pregnancyDxCodeSortedList_isInit) lock (pregnancyDxCodeSortedList_lockObj)
                {
                    if (!pregnancyDxCodeSortedList_isInit)
                    {
                        pregnancyDxCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1623");
                        ValneVo.Sort(ref pregnancyDxCodeSortedList, Code.CompareCode());
                        pregnancyDxCodeSortedList_isInit = true;
                    }
                }
            return pregnancyDxCodeSortedList;
        }
        #endregion
        #region primary open angle glaucoma
        static bool primaryOpenAngleGlaucomaCodeSortedList_isInit = false;
        static readonly object primaryOpenAngleGlaucomaCodeSortedList_lockObj = new object();
        static List<Code> primaryOpenAngleGlaucomaCodeSortedList = null;
        /// <summary>
        /// A glaucoma check needs only PrimaryOpenAngleGlaucoma.Contains(code). The getter serves
        /// callers that want the raw sorted list.
        /// </summary>
        public static readonly ValueSet PrimaryOpenAngleGlaucoma = new ValueSet("Diagnosis, Active: Primary Open Angle Glaucoma", "2.16.840.1.113883.3.526.3.326", getPrimaryOpenAngleGlaucomaCodeSortedList());
        public static List<Code> getPrimaryOpenAngleGlaucomaCodeSortedList()
        {
            if (!primaryOpenAngleGlaucomaCodeSortedList_isInit) lock (primaryOpenAngleGlaucomaCodeSortedList_lockObj)
                {
                    if (!primaryOpenAngleGlaucomaCodeSortedList_isInit)
                    {
                        primaryOpenAngleGlaucomaCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.326");
                        ValneVo.Sort(ref primaryOpenAngleGlaucomaCodeSortedList, Code.CompareCode());
                        primaryOpenAngleGlaucomaCodeSortedList_isInit = true;
                    }
                }
            return primaryOpenAngleGlaucomaCodeSortedList;
        }
        #endregion
        #region diabetic retinopathy
        static bool diabeticRetinopathyCodeSortedList_isInit = false;
        static readonly object diabeticRetinopathyCodeSortedList_lockObj = new object();
        static List<Code> diabeticRetinopathyCodeSortedList = null;
        /// <summary>
        /// Unlike the other labels, this Text has no category-and-colon prefix. Text is never
        /// parsed in this class, so that makes no difference here.
        /// </summary>
        public static readonly ValueSet DiabeticRetinopathy = new ValueSet("CQM Diagnosis for Diabetic Retinopathy", "2.16.840.1.113883.3.526.3.327", getDiabeticRetinopathyCodeSortedList());
        public static List<Code> getDiabeticRetinopathyCodeSortedList()
        {
            if (!diabeticRetinopathyCodeSortedList_isInit) lock (diabeticRetinopathyCodeSortedList_lockObj)
                {
                    if (!diabeticRetinopathyCodeSortedList_isInit)
                    {
                        diabeticRetinopathyCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.327");
                        ValneVo.Sort(ref diabeticRetinopathyCodeSortedList, Code.CompareCode());
                        diabeticRetinopathyCodeSortedList_isInit = true;
                    }
                }
            return diabeticRetinopathyCodeSortedList;
        }
        #endregion
        #region tobacco cessation
        static bool tobaccoCessationCodeSortedList_isInit = false;
        static readonly object tobaccoCessationCodeSortedList_lockObj = new object();
        static List<Code> tobaccoCessationCodeSortedList = null;
        /// <summary>
        /// Its Code entries are searched the same way as the diagnosis sets, through the key built
        /// in Contains.
        /// </summary>
        public static readonly ValueSet TobaccoCessation = new ValueSet("Medication, Order: Tobacco Use Cessation Pharmacotherapy", "2.16.840.1.113883.3.526.3.1190", getTobaccoCessationCodeSortedList());
        public static List<Code> getTobaccoCessationCodeSortedList()
        {
            if (!tobaccoCessationCodeSortedList_isInit) lock (tobaccoCessationCodeSortedList_lockObj)
                {
                    if (!tobaccoCessationCodeSortedList_isInit)
                    {
                        tobaccoCessationCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1190");
                        ValneVo.Sort(ref tobaccoCessationCodeSortedList, Code.CompareCode());
                        tobaccoCessationCodeSortedList_isInit = true;
                    }
                }
            return tobaccoCessationCodeSortedList;
        }
        #endregion
        #region referrals for weight
        static bool referralsForWeightCodeSortedList_isInit = false;
        static readonly object referralsForWeightCodeSortedList_lockObj = new object();
        static List<Code> referralsForWeightCodeSortedList = null;
        /// <summary>
        /// Last static set in the file, so its loader runs last during type initialization. A throw
        /// from any loader aborts that initialization, and afterwards any use of the class's static
        /// members fails with TypeInitializationException.
        /// </summary>
        public static readonly ValueSet ReferralsForWeight = new ValueSet("Intervention, Order: Referrals where weight assessment may occur", "2.16.840.1.113883.3.600.1.1527", getReferralsForWeightCodeSortedList());
        public static List<Code> getReferralsForWeightCodeSortedList()
        {
            if (!referralsForWeightCodeSortedList_isInit) lock (referralsForWeightCodeSortedList_lockObj)
                {
                    if (!referralsForWeightCodeSortedList_isInit)
                    {
                        referralsForWeightCodeSortedList = CQM.ValueSet.getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1527");
                        ValneVo.Sort(ref referralsForWeightCodeSortedList, Code.CompareCode());
                        referralsForWeightCodeSortedList_isInit = true;
                    }
                }
            // Returns the list that ReferralsForWeight.Codes also refers to, still in the order
            // Sort left it.
            return referralsForWeightCodeSortedList;
        }
        #endregion
    }
}
