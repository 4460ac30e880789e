/*
 * Supplies fixed pick lists of code and text pairs for clinical-document fields such as sections,
 * code systems, identifier types, allergies, problems, health status and null flavors; many
 * entries also carry a third value. Plain static properties build a new array of new items on
 * every read, so no two callers share a result. The getter methods beside them build a list sorted
 * by code or by text once, behind a flag and a lock checked twice, and then return that same list
 * object to every caller. The null-flavor values form a chain: a cached array feeds a cached list,
 * which feeds two separately sorted cached lists, each built on first use.
 */
using System;
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {

        #region LabOrderList
        /// <summary>
        /// Returns the laborderlist items ordered by code. The list is built on the first call
        /// only, and every call after that returns the same list object.
        /// </summary>
        public static List<SelectableItem> getLaborderlistCodeSortedList()
        {
            // Fast path without the lock: once the flag is true, the cached list is returned
            // straight away and no thread waits.
            if (!laborderlistCodeSortedList_isInit)
            {
                // Only one thread at a time can run the build below; a second first-time caller
                // blocks here until the first one leaves.
                lock (laborderlistCodeSortedList_lockObj)
                {
                    // Checked again inside the lock because a thread that waited at the lock may
                    // find the list already built. Without this second check the list would be
                    // rebuilt and the field replaced, and earlier callers would hold a different
                    // list object than later ones.
                    if (!laborderlistCodeSortedList_isInit)
                    {
                        // Turns the laborderlist source into a list. The meaning of the false
                        // argument is defined by NORMETOArray.ToList.
                        laborderlistCodeSortedList = NORMETOArray.ToList(laborderlist, false);
                        // Orders the list with the comparer returned by CompareCode(). Passing by
                        // ref lets the sort replace the field's reference as well as reorder it.
                        ValneVo.Sort(ref laborderlistCodeSortedList, CompareCode());
                        // Set only after the list is assigned and sorted. Raising the flag earlier
                        // would let a caller on the unlocked check return a null or unsorted list.
                        laborderlistCodeSortedList_isInit = true;
                    }
                }
            }

            // Every caller receives the same list object, so adding, removing or reordering items
            // through it changes what all later callers see.
            return laborderlistCodeSortedList;
        }

        #endregion

        #region CCD Templates

        /// <summary>
        /// prevents if cdTemplatesArr is missing null exception (because of stale dll)
        /// </summary>
        public static SelectableItem[] ccdTemplates
        {
            // Builds a new two-item array on each read, so this property never returns null. Items
            // from two separate reads are distinct objects, so comparing them by reference never
            // finds a match.
            get
            {
                return  new SelectableItem[]
                        {
                            new SelectableItem("POCD_HD000040", "2.16.840.1.113883.1.3"),
                            new SelectableItem("Summary of Care Record", "2.16.840.1.113883.10.20.22.1.1")
                        };
            }
        }

        #endregion

        #region NDC Units

        /// <summary>
        /// Unit codes whose text repeats the code before a dash. For example, code ML has the text
        /// ML-Milliliter, so showing the text alone already includes the code.
        /// </summary>
        public static SelectableItem[] ndcUnits
        {
            get
            {
                // Returned in the written order; nothing here sorts or caches this array.
                return new SelectableItem[]
                            {
                                new SelectableItem("UN", "UN-Unit"),
                                new SelectableItem("ML", "ML-Milliliter"),
                                new SelectableItem("GR", "GR-Gram"),
                                new SelectableItem("ME", "ME-Milligram"),
                                new SelectableItem("F2", "F2-International Unit")
                            };
            }
        }

        #endregion

        #region CCD Sections

        /// <summary>
        /// Section codes with display names. Every entry carries 2.16.840.1.113883.6.1 as its third
        /// value, the same identifier that codeSystems lists as LOINC. The whole array is rebuilt
        /// on each read; getCcdSectionsCodeSortedList is the cached, code-ordered alternative.
        /// </summary>
        public static SelectableItem[] ccdSections
        {
            get
            {
                // Mostly alphabetical by display name, with Measure, Reporting Parameters and
                // Patient Data added after Vital Signs. Code-ordered access goes through
                // getCcdSectionsCodeSortedList.
                return new SelectableItem[]
                            {
                                new SelectableItem("42347-5", "Admission Diagnosis", "2.16.840.1.113883.6.1"),
                                new SelectableItem("42348-3", "Advance Directives Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("48765-2", "Allergies Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59774-0", "Anesthesia Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("51847-2", "Assessment and Plan Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("51848-0", "Assessment Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("85847-2", "Care Teams Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("46239-0", "Chief Complaint and Reason for Visit Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10154-3", "Chief Complaint Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("55109-3", "Complications Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("121181", "DICOM Object Catalog Section - DCM", "2.16.840.1.113883.6.1"),
                                new SelectableItem("42344-2", "Discharge Diet Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("46240-8", "Encounters Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10157-6", "Family History Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("47420-5", "Functional Status Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10210-3", "General Status Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("61146-7", "Goals", "2.16.840.1.113883.6.1"),
                                new SelectableItem("75310-3", "Health Concerns", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11348-0", "History of Past Illness Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10164-2", "History of Present Illness Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("46241-6", "Hospital Admission Diagnosis Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("42346-7", "Hospital Admission Medications Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("18841-7", "Hospital Consultations Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("8648-8", "Hospital Course Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11535-2", "Hospital Discharge Diagnosis Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("8653-8", "Hospital Discharge Instructions Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10183-2", "Hospital Discharge Medications Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10184-0", "Hospital Discharge Physical Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11493-4", "Hospital Discharge Studies Summary Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11369-6", "Immunizations Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("69730-0", "Instructions Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("62387-6", "Interventions Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("46264-8", "Medical Equipment Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11329-0", "Medical (General) History Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("29549-3", "Medications Administered Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10160-0", "Medications Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10190-7", "Mental Status", "2.16.840.1.113883.6.1"),
                                new SelectableItem("61149-1", "Objective Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10216-0", "Operative Note Fluid Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10223-6", "Operative Note Surgical Procedure Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("48768-6", "Payers Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("29545-1", "Physical Exam Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("18776-5", "Plan of Care Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59772-4", "Planned Procedure Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10218-6", "Postoperative Diagnosis Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59769-0", "Postprocedure Diagnosis Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10219-4", "Preoperative Diagnosis Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11450-4", "Problem Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("29554-3", "Procedure Description Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59775-7", "Procedure Disposition Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59770-8", "Procedure Estimated Blood Loss Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59776-5", "Procedure Findings Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59771-6", "Procedure Implants Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59768-2", "Procedure Indications Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("59773-2", "Procedure Specimens Taken Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("47519-4", "Procedures Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("42349-1", "Reason for Referral Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("29299-5", "Reason for Visit Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("30954-2", "Results Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("10187-3", "Review of Systems Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("29762-2", "Social History Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("61150-9", "Subjective Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("11537-8", "Surgical Drains Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("8716-3", "Vital Signs Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("55186-1", "Measure Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("55187-9", "Reporting Parameters Section", "2.16.840.1.113883.6.1"),
                                new SelectableItem("55188-7", "Patient Data", "2.16.840.1.113883.6.1"),
                            };
            }
        }

        /// <summary>
        /// Code-ordered ccdSections, built on the first call and shared after that. It uses the
        /// same flag, lock and second check as the lab order list.
        /// </summary>
        public static List<SelectableItem> getCcdSectionsCodeSortedList()
        {
            // Once the build has finished, a true flag skips the lock entirely.
            if (!ccdSectionsCodeSortedList_isInit)
            {
                // Guarded by its own lock object, so this build never waits on another list's
                // build.
                lock (ccdSectionsCodeSortedList_lockObj)
                {
                    // A caller that waited at the lock sees true here and returns the list that
                    // another thread already built.
                    if (!ccdSectionsCodeSortedList_isInit)
                    {
                        // Reads ccdSections once. The cached list therefore holds the item objects
                        // of that single read, and later reads of the property produce other
                        // objects that are equal only in content.
                        ccdSectionsCodeSortedList = NORMETOArray.ToList(ccdSections, false);
                        // The sort reorders this cached list and leaves the ccdSections property
                        // untouched, since that property builds its own new array on each read.
                        ValneVo.Sort(ref ccdSectionsCodeSortedList, CompareCode());
                        // The flag goes last, after the list exists and is sorted.
                        ccdSectionsCodeSortedList_isInit = true;
                    }
                }
            }

            // Callers share this list object; changing it affects every later caller.
            return ccdSectionsCodeSortedList;
        }

        #endregion

        #region CodeSystem      
        /// <summary>
        /// Maps code-system identifiers to display names. Two entries share 2.16.840.1.113883.6.12
        /// (CPT-4 and C4), two share the text HL7 Marital Status, and two share the text FDA
        /// RouteOfAdministration. A lookup by code or by text can therefore match more than one
        /// item, and which one is found depends on how the lookup scans.
        /// </summary>
        public static SelectableItem[] codeSystems 
        { 
            get 
            {
                // Returned in the written order, which is neither strictly by code nor strictly by
                // text. For example, the 6.275 entry comes before 6.238.
                return    new SelectableItem[]    { 
                                                    new SelectableItem("2.16.840.1.113883.1.11.12212", "HL7 Marital Status"),
                                                    new SelectableItem("2.16.840.1.113883.3.88.12.3221.7.2", "Problem Type Value Set"),
                                                    new SelectableItem("2.16.840.1.113883.3.88.12.80.17", "Medication Clinical Drug Name(RxNorm)"),
                                                    new SelectableItem("2.16.840.1.113883.4.6", "NPI"),
                                                    new SelectableItem("2.16.840.1.113883.4.9", "UNII"),
                                                    new SelectableItem("2.16.840.1.113883.5.2", "HL7 Marital Status"),
                                                    new SelectableItem("2.16.840.1.113883.5.4", "ActCode"),
                                                    new SelectableItem("2.16.840.1.113883.5.25", "Confidentiality Code"),
                                                    new SelectableItem("2.16.840.1.113883.5.1063", "SeverityObservation"),
                                                    new SelectableItem("2.16.840.1.113883.6.1", "LOINC"),
                                                    new SelectableItem("2.16.840.1.113883.6.2", "ICD-9"),
                                                    new SelectableItem("2.16.840.1.113883.6.3", "ICD-10"),
                                                    new SelectableItem("2.16.840.1.113883.6.12", "CPT-4"),
                                                    new SelectableItem("2.16.840.1.113883.6.12", "C4"),
                                                    new SelectableItem("2.16.840.1.113883.6.69", "NDC"),
                                                    new SelectableItem("2.16.840.1.113883.6.85", "NAICS"),
                                                    new SelectableItem("2.16.840.1.113883.6.88", "RxNorm"),
                                                    new SelectableItem("2.16.840.1.113883.6.96", "SNOMED-CT"),
                                                    new SelectableItem("2.16.840.1.113883.6.101", "NUCC (Taxonomy)"),
                                                    new SelectableItem("2.16.840.1.113883.6.103", "I9CDX"),
                                                    new SelectableItem("2.16.840.1.113883.6.104", "I9CP"),
                                                    new SelectableItem("2.16.840.1.113883.6.275", "EPASRS"),
                                                    new SelectableItem("2.16.840.1.113883.6.238", "CDC Race & Ethnicity"),
                                                    new SelectableItem("2.16.840.1.113883.11.20.9.38", "Smoking Status ValueSet"),
                                                    new SelectableItem("2.16.840.1.113883.12.162", "Route of Administration (HL7)"),
                                                    new SelectableItem("2.16.840.1.113883.12.163", "Body Site (HL7)"),
                                                    new SelectableItem("2.16.840.1.113883.12.292", "CVX"),
                                                    new SelectableItem("2.16.840.1.113883.19", "Local"),
                                                    new SelectableItem("2.16.840.1.113883.3.26.1", "FDA RouteOfAdministration"),
                                                    new SelectableItem("2.16.840.1.113883.3.26.1.1", "FDA RouteOfAdministration"),
                                                    };            
            } 
        }
        #endregion

        #region IdentifierType
        /// <summary>
        /// Identifier-type codes, each with HL70203 as its third value. Texts are stored exactly as
        /// written, including a trailing space on some of them (AN, IND, SS). An exact text match
        /// must include that space.
        /// </summary>
        public static SelectableItem[] identifierType 
        { 
            get 
            {
                // NNxxx is stored literally. Its text describes xxx as a country code to be filled
                // in, but nothing here expands or checks it.
                return new SelectableItem[]
                { 
                    new SelectableItem("AN","Account number ","HL70203"),
                    new SelectableItem("ANON","Anonymous identifier","HL70203"),
                    new SelectableItem("ANC","Account number Creditor","HL70203"),
                    new SelectableItem("AND","Account number debitor","HL70203"),
                    new SelectableItem("ANT","Temporary Account Number","HL70203"),
                    new SelectableItem("APRN","Advanced Practice Registered Nurse number","HL70203"),
                    new SelectableItem("BA","Bank Account Number","HL70203"),
                    new SelectableItem("BC","Bank Card Number","HL70203"),
                    new SelectableItem("BR","Birth registry number","HL70203"),
                    new SelectableItem("CC","Cost Center number","HL70203"),
                    new SelectableItem("CY","County number","HL70203"),
                    new SelectableItem("DDS","Dentist license number","HL70203"),
                    new SelectableItem("DEA","Drug Enforcement Administration registration number","HL70203"),
                    new SelectableItem("DFN","Drug Furnishing or prescriptive authority Number","HL70203"),
                    new SelectableItem("DL","Driver's license number","HL70203"),
                    new SelectableItem("DN","Doctor number","HL70203"),
                    new SelectableItem("DPM","Podiatrist license number","HL70203"),
                    new SelectableItem("DO","Osteopathic License number","HL70203"),
                    new SelectableItem("DR","Donor Registration Number","HL70203"),
                    new SelectableItem("EI","Employee number","HL70203"),
                    new SelectableItem("EN","Employer number","HL70203"),
                    new SelectableItem("FI","Facility ID","HL70203"),
                    new SelectableItem("GI","Guarantor internal identifier","HL70203"),
                    new SelectableItem("GL","General ledger number","HL70203"),
                    new SelectableItem("GN","Guarantor external  identifier","HL70203"),
                    new SelectableItem("HC","Health Card Number","HL70203"),
                    new SelectableItem("JHN","Jurisdictional health number (Canada)","HL70203"),
                    new SelectableItem("IND","Indigenous/Aboriginal ","HL70203"),
                    new SelectableItem("LI","Labor and industries number","HL70203"),
                    new SelectableItem("LN","License number","HL70203"),
                    new SelectableItem("LR","Local Registry ID","HL70203"),
                    new SelectableItem("MA","Patient Medicaid number","HL70203"),
                    new SelectableItem("MB","Member Number","HL70203"),
                    new SelectableItem("MC","Patient's Medicare number","HL70203"),
                    new SelectableItem("MCD","Practitioner Medicaid number","HL70203"),
                    new SelectableItem("MCN","Microchip Number","HL70203"),
                    new SelectableItem("MCR","Practitioner Medicare number","HL70203"),
                    new SelectableItem("MD","Medical License number","HL70203"),
                    new SelectableItem("MI","Military ID number","HL70203"),
                    new SelectableItem("MR","Medical record number","HL70203"),
                    new SelectableItem("MRT","Temporary Medical Record Number","HL70203"),
                    new SelectableItem("NE","National employer identifier","HL70203"),
                    new SelectableItem("NH","National Health Plan Identifier","HL70203"),
                    new SelectableItem("NI","National unique individual identifier","HL70203"),
                    new SelectableItem("NII","National Insurance Organization Identifier","HL70203"),
                    new SelectableItem("NIIP","National Insurance Payor Identifier (Payor)","HL70203"),
                    new SelectableItem("NNxxx","National Person Identifier where the xxx is the ISO table 3166 3-character (alphabetic) country code","HL70203"),
                    new SelectableItem("NP","Nurse practitioner number","HL70203"),
                    new SelectableItem("NPI","National provider identifier","HL70203"),
                    new SelectableItem("OD","Optometrist license number","HL70203"),
                    new SelectableItem("PA","Physician Assistant number","HL70203"),
                    new SelectableItem("PCN","Penitentiary/correctional institution Number","HL70203"),
                    new SelectableItem("PE","Living Subject Enterprise Number","HL70203"),
                    new SelectableItem("PEN","Pension Number","HL70203"),
                    new SelectableItem("PI","Patient internal identifier","HL70203"),
                    new SelectableItem("PN","Person number","HL70203"),
                    new SelectableItem("PNT","Temporary Living Subject Number","HL70203"),
                    new SelectableItem("PPN","Passport number","HL70203"),
                    new SelectableItem("PRC","Permanent Resident Card Number","HL70203"),
                    new SelectableItem("PRN","Provider number","HL70203"),
                    new SelectableItem("PT","Patient external identifier","HL70203"),
                    new SelectableItem("QA","QA number","HL70203"),
                    new SelectableItem("RI","Resource identifier","HL70203"),
                    new SelectableItem("RPH","Pharmacist license number","HL70203"),
                    new SelectableItem("RN","Registered Nurse Number","HL70203"),
                    new SelectableItem("RR","Railroad Retirement number","HL70203"),
                    new SelectableItem("RRI","Regional registry ID","HL70203"),
                    new SelectableItem("SL","State license","HL70203"),
                    new SelectableItem("SN","Subscriber Number","HL70203"),
                    new SelectableItem("SR","State registry ID","HL70203"),
                    new SelectableItem("SS","Social Security number ","HL70203"),
                    new SelectableItem("TAX","Tax ID number","HL70203"),
                    new SelectableItem("U","Unspecified identifier","HL70203"),
                    new SelectableItem("UPIN","Medicare/CMS (formerly HCFA) Universal Physician Identification numbers","HL70203"),
                    new SelectableItem("VN","Visit number","HL70203"),
                    new SelectableItem("WC","WIC identifier","HL70203"),
                    new SelectableItem("WCN","Workers' Comp Number","HL70203"),
                    new SelectableItem("XX","Organization identifier","HL70203")
                 };            
            } 
        }
        #endregion

        #region Confidentiality
        /// <summary>
        /// Three confidentiality levels. Their third value equals the code that codeSystems names
        /// Confidentiality Code, which links each level to that system.
        /// </summary>
        public static SelectableItem[] confidentiality 
        { 
            get 
            {
                // A new array on each read, ordered from least to most restricted: N, then R, then
                // V.
                return new SelectableItem[] 
                            {   
                                new SelectableItem("N", "Normal", "2.16.840.1.113883.5.25"), 
                                new SelectableItem("R", "Restricted", "2.16.840.1.113883.5.25"), 
                                new SelectableItem("V", "Very Restricted", "2.16.840.1.113883.5.25")
                            };
            } 
        }
        #endregion

        #region Allergy Severity
        /// <summary>
        /// Severity levels 0 to 3 with no third value. Each text pairs a level with an on-screen
        /// behavior, from a color change at level 1 to a conflict that must be resolved at level 3.
        /// </summary>
        public static SelectableItem[] allergyseverity 
        { 
            get 
            {
                // The written order already follows the numeric codes, so this array is in code
                // order as returned.
                return new SelectableItem[] 
            {   new SelectableItem("0", "Unknown"),
                new SelectableItem("1", "Mild (color change)"),
                new SelectableItem("2", "Moderate (popup window with warning)"),
                new SelectableItem("3", "Severe (conflict must be resolved)")
            };
            }
        } 
        #endregion
        
        #region Allergy Type
        /// <summary>
        /// Allergy and intolerance types, each tagged with 2.16.840.1.113883.6.96, the identifier
        /// that codeSystems names SNOMED-CT.
        /// </summary>
        public static SelectableItem[] allergytype 
        { 
            get 
            {
                return new SelectableItem[] 
                { 
                    new SelectableItem("416098002", "Drug allergy", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("59037007", "Drug intolerance", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("414285001", "Food allergy", "2.16.840.1.113883.6.96"),
                    new SelectableItem("235719002", "Food intolerance", "2.16.840.1.113883.6.96"),
                    new SelectableItem("420134006", "Propensity to adverse reactions", "2.16.840.1.113883.6.96"),
                    new SelectableItem("419511003", "Propensity to adverse reactions to drug", "2.16.840.1.113883.6.96"),
                    new SelectableItem("418471000", "Propensity to adverse reactions to food", "2.16.840.1.113883.6.96"),
                    new SelectableItem("418038007", "Propensity to adverse reactions to substance", "2.16.840.1.113883.6.96") 
                };
            } 
        } 
        #endregion
        
        #region Allergy Reaction
        /// <summary>
        /// Reaction concepts, mostly alphabetical by text, with Allergic Headache placed right
        /// after Headache. getAllergyreactionCodeSortedList gives a cached view ordered by code.
        /// </summary>
        public static SelectableItem[] allergyreaction 
        { 
            get 
            {
                return new SelectableItem[]
                        {
                            new SelectableItem("87467006", "Anaphylaxis", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("57676002", "Arthralgia", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("43724002", "Chills", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("49727002", "Cough", "2.16.840.1.113883.6.96"),
                            new SelectableItem("267176004", "Dizziness", "2.16.840.1.113883.6.96"),
                            new SelectableItem("386661006", "Fever", "2.16.840.1.113883.6.96"),
                            new SelectableItem("25064002", "Headache", "2.16.840.1.113883.6.96"),
                            new SelectableItem("4448006", "Allergic Headache", "2.16.840.1.113883.6.96"),
                            new SelectableItem("247472004", "Hives", "2.16.840.1.113883.6.96"),
                            new SelectableItem("271795006", "Malaise/fatigue", "2.16.840.1.113883.6.96"),
                            new SelectableItem("68962001", "Myalgia", "2.16.840.1.113883.6.96"),
                            new SelectableItem("68235000", "Nasal congestion", "2.16.840.1.113883.6.96"),
                            new SelectableItem("73879007", "Nausea", "2.16.840.1.113883.6.96"),
                            new SelectableItem("95388000", "Pain/soreness at injection site", "2.16.840.1.113883.6.96"),
                            new SelectableItem("271807003", "Rash", "2.16.840.1.113883.6.96"),
                            new SelectableItem("64531003", "Rhinorrhea", "2.16.840.1.113883.6.96"),
                            new SelectableItem("267036007", "Shortness of breath/difficulty breathing", "2.16.840.1.113883.6.96"),
                            new SelectableItem("162397003", "Sore throat", "2.16.840.1.113883.6.96"),
                            new SelectableItem("65124004", "Swelling", "2.16.840.1.113883.6.96")
                        };
            }
        }
        #endregion
        
        #region AllergyReactionCodeSorted
        /// <summary>
        /// Cache for the code-sorted reaction list. It stays null until the first call of
        /// getAllergyreactionCodeSortedList has finished building it.
        /// </summary>
        static private List<SelectableItem> allergyreactionCodeSortedList = null;
        /// <summary>
        /// Nothing in this code sets the flag back to false, so the list is built at most once per
        /// process and later changes to allergyreaction are never picked up.
        /// </summary>
        static private bool allergyreactionCodeSortedList_isInit = false;
        /// <summary>
        /// A lock object used only for this one cache, so building it never waits on the other
        /// lists' builds.
        /// </summary>
        static private Object allergyreactionCodeSortedList_lockObj = new Object();
        /// <summary>
        /// Returns the allergyreaction items ordered by code. The first call builds the list under
        /// the lock, and later calls return the stored list without locking.
        /// </summary>
        public static List<SelectableItem> getAllergyreactionCodeSortedList()
        {
            // A true flag means the list is complete, so it can be returned without synchronizing.
            if (!allergyreactionCodeSortedList_isInit)
            {
                // Threads that arrive before the first build has finished queue here.
                lock (allergyreactionCodeSortedList_lockObj)
                {
                    // After waiting for the lock, a thread finds the flag already true and skips
                    // the rebuild, so all callers end up with one list object.
                    if (!allergyreactionCodeSortedList_isInit)
                    {
                        // Reads the allergyreaction property once; the cached items come from that
                        // single read.
                        allergyreactionCodeSortedList = NORMETOArray.ToList(allergyreaction, false);
                        // Code order comes from the comparer returned by CompareCode(), applied to
                        // this cached list only.
                        ValneVo.Sort(ref allergyreactionCodeSortedList, CompareCode());
                        // Raised after the sort. Otherwise a concurrent caller could pass the
                        // unlocked check and return a list that was not yet ordered.
                        allergyreactionCodeSortedList_isInit = true;
                    }
                }
            }

            // Shared result: a caller that edits it changes the list for everyone after it.
            return allergyreactionCodeSortedList;
        }
        #endregion

        #region Severity Observation
        /// <summary>
        /// High, moderate and low, tagged with the identifier that codeSystems names
        /// SeverityObservation.
        /// </summary>
        public static SelectableItem[] severityObservation 
        { 
            get 
            {
                return new SelectableItem[] 
                {
                     new SelectableItem("H", "High", "2.16.840.1.113883.5.1063"),
                     new SelectableItem("M", "Moderate", "2.16.840.1.113883.5.1063"),
                     new SelectableItem("L", "Low", "2.16.840.1.113883.5.1063")
                };
            } 
        }
        #endregion

        #region Problem Severity
        /// <summary>
        /// Severity scale written in rising order from Mild to Fatal. Only this property keeps that
        /// clinical order; the code-sorted and text-sorted lists below lose it.
        /// </summary>
        public static SelectableItem[] problemseverity 
        { 
            get 
            {
                return new SelectableItem[] 
                {   new SelectableItem("255604002", "Mild", "2.16.840.1.113883.6.96"),
                    new SelectableItem("371923003", "Mild to moderate", "2.16.840.1.113883.6.96"),
                    new SelectableItem("6736007", "Moderate", "2.16.840.1.113883.6.96"),
                    new SelectableItem("371924009", "Moderate to severe", "2.16.840.1.113883.6.96"),
                    new SelectableItem("24484000", "Severe", "2.16.840.1.113883.6.96"),
                    new SelectableItem("399166001", "Fatal", "2.16.840.1.113883.6.96")
                };
            } 
        }
        #endregion

        #region ProblemSeverityCodeSorted
        /// <summary>
        /// Cache for problemseverity ordered by code; it stays null until the first getter call.
        /// </summary>
        static private List<SelectableItem> problemseverityCodeSortedList = null;
        /// <summary>
        /// True only after the code-sorted severity list is complete.
        /// </summary>
        static private bool problemseverityCodeSortedList_isInit = false;
        /// <summary>
        /// A separate lock, so the code-sorted and text-sorted severity lists can be built at the
        /// same time without waiting on each other.
        /// </summary>
        static private Object problemseverityCodeSortedList_lockObj = new Object();
        /// <summary>
        /// Returns the severity items ordered by code instead of by severity. It is built once with
        /// a check, a lock and a second check, and then shared.
        /// </summary>
        public static List<SelectableItem> getProblemseverityCodeSortedList()
        {
            // No lock is taken once the list exists.
            if (!problemseverityCodeSortedList_isInit)
            {
                // Serializes the first build of this list only.
                lock (problemseverityCodeSortedList_lockObj)
                {
                    // Stops a second build when another thread finished while this one waited.
                    if (!problemseverityCodeSortedList_isInit)
                    {
                        // Each cache reads problemseverity on its own, so this list and the
                        // text-sorted one hold different item objects with the same content.
                        problemseverityCodeSortedList = NORMETOArray.ToList(problemseverity, false);
                        // Orders the items with the comparer returned by CompareCode().
                        ValneVo.Sort(ref problemseverityCodeSortedList, CompareCode());
                        // Set last, after assignment and sort.
                        problemseverityCodeSortedList_isInit = true;
                    }
                }
            }

            // Same list object for every caller; changes made through it persist for all later
            // callers.
            return problemseverityCodeSortedList;
        }
        #endregion

        #region ProblemSeverityTextSorted
        /// <summary>
        /// Cache for problemseverity ordered by text; it is independent of the code-sorted cache.
        /// </summary>
        static private List<SelectableItem> problemseverityTextSortedList = null;
        /// <summary>
        /// Marks the text-sorted severity list as built.
        /// </summary>
        static private bool problemseverityTextSortedList_isInit = false;
        /// <summary>
        /// A lock of its own, so a slow build of another list never blocks this one.
        /// </summary>
        static private Object problemseverityTextSortedList_lockObj = new Object();
        /// <summary>
        /// Returns the severity items ordered by display text. The list is built on the first call,
        /// then returned unchanged.
        /// </summary>
        public static List<SelectableItem> getProblemseverityTextSortedList()
        {
            // Skips the lock after the first successful build.
            if (!problemseverityTextSortedList_isInit)
            {
                // Only one thread runs the build below.
                lock (problemseverityTextSortedList_lockObj)
                {
                    // A waiting thread finds the work done and returns the existing list.
                    if (!problemseverityTextSortedList_isInit)
                    {
                        // A fresh read of problemseverity, separate from the one the code-sorted
                        // cache made.
                        problemseverityTextSortedList = NORMETOArray.ToList(problemseverity, false);
                        // Text order comes from the comparer returned by CompareText(), so Fatal
                        // can come before Mild even though it is the highest severity.
                        ValneVo.Sort(ref problemseverityTextSortedList, CompareText());
                        // Raised only once the list is sorted.
                        problemseverityTextSortedList_isInit = true;
                    }
                }
            }

            // Returns the shared text-sorted list.
            return problemseverityTextSortedList;
        }
        #endregion

        #region Problem Status
        /// <summary>
        /// Problem status concepts tagged with the SNOMED-CT identifier. Rule out and Ruled out are
        /// different entries with different codes.
        /// </summary>
        public static SelectableItem[] problemStatus 
        { 
            get 
            {
                return new SelectableItem[] 
                {   new SelectableItem("55561003", "Active", "2.16.840.1.113883.6.96"),
                    new SelectableItem("73425007", "Inactive", "2.16.840.1.113883.6.96"),
                    new SelectableItem("90734009", "Chronic", "2.16.840.1.113883.6.96"),
                    new SelectableItem("7087005", "Intermittent", "2.16.840.1.113883.6.96"),
                    new SelectableItem("255227004", "Recurrent", "2.16.840.1.113883.6.96"),
                    new SelectableItem("415684004", "Rule out", "2.16.840.1.113883.6.96"),
                    new SelectableItem("410516002", "Ruled out", "2.16.840.1.113883.6.96"),
                    new SelectableItem("413322009", "Resolved", "2.16.840.1.113883.6.96")
                };
            } 
        } 
        #endregion

        #region ProblemStatusCodeSorted
        /// <summary>
        /// Cache of problemStatus ordered by code.
        /// </summary>
        static private List<SelectableItem> problemStatusCodeSortedList = null;
        /// <summary>
        /// Set once the code-sorted status list is complete.
        /// </summary>
        static private bool problemStatusCodeSortedList_isInit = false;
        /// <summary>
        /// Lock used only by the code-sorted status build.
        /// </summary>
        static private Object problemStatusCodeSortedList_lockObj = new Object();
        /// <summary>
        /// Returns problemStatus ordered by code. It is built once per process and then shared.
        /// </summary>
        public static List<SelectableItem> getProblemStatusCodeSortedList()
        {
            // Lock-free return once built.
            if (!problemStatusCodeSortedList_isInit)
            {
                // Holds back other first-time callers during the build.
                lock (problemStatusCodeSortedList_lockObj)
                {
                    // Re-checks under the lock so that a thread that waited does not rebuild.
                    if (!problemStatusCodeSortedList_isInit)
                    {
                        // Builds the list from one read of problemStatus.
                        problemStatusCodeSortedList = NORMETOArray.ToList(problemStatus, false);
                        // Orders the items with the comparer returned by CompareCode().
                        ValneVo.Sort(ref problemStatusCodeSortedList, CompareCode());
                        // The flag follows the sort, so no caller sees a partial result.
                        problemStatusCodeSortedList_isInit = true;
                    }
                }
            }

            // One shared list for all callers.
            return problemStatusCodeSortedList;
        }
        #endregion

        #region ProblemStatusTextSorted
        /// <summary>
        /// Cache of problemStatus ordered by text.
        /// </summary>
        static private List<SelectableItem> problemStatusTextSortedList = null;
        /// <summary>
        /// Set once the text-sorted status list is complete.
        /// </summary>
        static private bool problemStatusTextSortedList_isInit = false;
        /// <summary>
        /// A separate lock from the code-sorted status cache.
        /// </summary>
        static private Object problemStatusTextSortedList_lockObj = new Object();
        /// <summary>
        /// Returns problemStatus ordered by display text. The first call builds the list and later
        /// calls reuse it.
        /// </summary>
        public static List<SelectableItem> getProblemStatusTextSortedList()
        {
            // Returns early without locking once built.
            if (!problemStatusTextSortedList_isInit)
            {
                // Only one builder at a time.
                lock (problemStatusTextSortedList_lockObj)
                {
                    // Avoids a second build after a wait at the lock.
                    if (!problemStatusTextSortedList_isInit)
                    {
                        // Reads problemStatus independently of the code-sorted cache.
                        problemStatusTextSortedList = NORMETOArray.ToList(problemStatus, false);
                        // Uses the comparer returned by CompareText() for the ordering.
                        ValneVo.Sort(ref problemStatusTextSortedList, CompareText());
                        // Raised after the list is ready.
                        problemStatusTextSortedList_isInit = true;
                    }
                }
            }

            // Shared list; edits through it reach every caller.
            return problemStatusTextSortedList;
        }
        #endregion

        #region Problem Type
        /// <summary>
        /// Problem type concepts tagged with the SNOMED-CT identifier. They are in no particular
        /// order; use getProblemTypeCodeSortedList for code order.
        /// </summary>
        public static SelectableItem[] problemType 
        { 
            get 
            {
                return new SelectableItem[] 
                {   
                    new SelectableItem("404684003", "Finding", "2.16.840.1.113883.6.96"),
                    new SelectableItem("409586006", "Complaint", "2.16.840.1.113883.6.96"),
                    new SelectableItem("282291009", "Diagnosis", "2.16.840.1.113883.6.96"),
                    new SelectableItem("64572001", "Condition", "2.16.840.1.113883.6.96"),
                    new SelectableItem("248536006", "Functional performance", "2.16.840.1.113883.6.96"),
                    new SelectableItem("418799008", "Symptom", "2.16.840.1.113883.6.96"),
                    new SelectableItem("55607006", "Problem", "2.16.840.1.113883.6.96"),
                    new SelectableItem("373930000", "Cognitive function", "2.16.840.1.113883.6.96")
                };
            } 
        }
        #endregion

        #region ProblemTypeCodeSorted
        /// <summary>
        /// Cache of problemType ordered by code.
        /// </summary>
        static private List<SelectableItem> problemTypeCodeSortedList = null;
        /// <summary>
        /// Marks the code-sorted problem type list as built.
        /// </summary>
        static private bool problemTypeCodeSortedList_isInit = false;
        /// <summary>
        /// Lock used by this cache alone.
        /// </summary>
        static private Object problemTypeCodeSortedList_lockObj = new Object();
        /// <summary>
        /// Returns problemType ordered by code, built once with the same double check as the other
        /// sorted lists.
        /// </summary>
        public static List<SelectableItem> getProblemTypeCodeSortedList()
        {
            // Once built, no synchronization is needed to return the list.
            if (!problemTypeCodeSortedList_isInit)
            {
                // Serializes the first build.
                lock (problemTypeCodeSortedList_lockObj)
                {
                    // Protects against a rebuild by a thread that waited.
                    if (!problemTypeCodeSortedList_isInit)
                    {
                        // Builds the list from a single read of problemType.
                        problemTypeCodeSortedList = NORMETOArray.ToList(problemType, false);
                        // Orders the items by the comparer returned by CompareCode().
                        ValneVo.Sort(ref problemTypeCodeSortedList, CompareCode());
                        // Set after sorting, never before.
                        problemTypeCodeSortedList_isInit = true;
                    }
                }
            }

            // Every caller gets this same list.
            return problemTypeCodeSortedList;
        }
        #endregion

        #region Diag Type
        /// <summary>
        /// Admitting, working and final diagnosis types as single-letter codes with no third value.
        /// </summary>
        public static SelectableItem[] diagType
        {
            get
            {
                return new SelectableItem[]
                {
                     new SelectableItem("A", "Admitting"),
                     new SelectableItem("W", "Working"),
                     new SelectableItem("F", "Final")
                };
            }
        }
        #endregion

        #region Functional Status
        /// <summary>
        /// Disability findings with SNOMED-CT-tagged codes. The code 161045001 also appears in
        /// healthStatus with the text Severely disabled, so one code has two display texts across
        /// these two lists.
        /// </summary>
        public static SelectableItem[] functionalstatus
        {
            get
            {
                return new SelectableItem[]
                {   
                    new SelectableItem("66557003" , "Disability evaluation, normal, no disability, no impairment", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228152009" , "Bathing disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("280965007" , "Behavioral disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161046000" , "Chronic physical disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("443656000" , "Developmentally disabled", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161044002" , "Disability - moderate", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161045001" , "Disability - severe", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161043008" , "Disability - slight", "2.16.840.1.113883.6.96"),
                    new SelectableItem("413298002" , "Disability affecting daily living", "2.16.840.1.113883.6.96"),
                    new SelectableItem("428616007" , "Disability of lower limb", "2.16.840.1.113883.6.96"),
                    new SelectableItem("429536005" , "Disability of upper limb", "2.16.840.1.113883.6.96"),
                    new SelectableItem("116149007" , "Disability percentage", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228154005" , "Dressing disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228155006" , "Feeding disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228159000" , "Fine motor disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228157003" , "Gross motor disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228160005" , "Hand function disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228156007" , "Intellectual functioning disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("47437004" , "Mental handicap", "2.16.840.1.113883.6.96"),
                    new SelectableItem("406134008" , "Multiple disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228151002" , "Personal care disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228153004" , "Personal hygiene disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161047009" , "Poor adaptation to disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("110351007" , "Psychiatric behavioral disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161048004" , "Registered disabled", "2.16.840.1.113883.6.96"),
                    new SelectableItem("406135009" , "Sensory disability", "2.16.840.1.113883.6.96"),
                    new SelectableItem("228158008" , "Walking disability", "2.16.840.1.113883.6.96")
                };
            }
        }
        #endregion

        #region Health StatusD
        /// <summary>
        /// General health states with SNOMED-CT-tagged codes, built fresh on each read with no
        /// cached sorted form.
        /// </summary>
        public static SelectableItem[] healthStatus
        {
            get
            {
                return new SelectableItem[]
                {   
                    new SelectableItem("81323004" , "Alive and well", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("313386006" , "In remission", "2.16.840.1.113883.6.96"),
                    new SelectableItem("162467007" , "Symptom free", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161901003" , "Chronically ill", "2.16.840.1.113883.6.96"),
                    new SelectableItem("271593001" , "Severely ill", "2.16.840.1.113883.6.96"),
                    new SelectableItem("21134002" , "Disabled", "2.16.840.1.113883.6.96"),
                    new SelectableItem("161045001" , "Severely disabled", "2.16.840.1.113883.6.96"),
                    new SelectableItem("419099009" , "Deceased", "2.16.840.1.113883.6.96") 
                };
            }
        }
        #endregion

        #region Nullflavor Array
        /// <summary>
        /// Cached null-flavor array. Unlike the plain array properties, it is built once and the
        /// same array is returned every time, so writing into it changes it for every caller.
        /// </summary>
        static private SelectableItem[] nullflavorArr = null;
        /// <summary>
        /// True once nullflavorArr has been filled.
        /// </summary>
        static private bool nullflavorArr_isInit = false;
        /// <summary>
        /// This lock is also taken indirectly by the list getters below, always after their own
        /// lock.
        /// </summary>
        static private Object nullflavorArr_lockObj = new Object();
        /// <summary>
        /// Returns the shared null-flavor array and builds it on the first call. It is the root of
        /// the chain used by getNullflavorList and, through that, by both sorted lists.
        /// </summary>
        public static SelectableItem[] getNullflavorArr()
        {
            // Returns the stored array without locking once it exists.
            if (!nullflavorArr_isInit)
            {
                // Only one thread builds the array.
                lock (nullflavorArr_lockObj)
                {
                    // Skips the build if another thread filled the array while this one waited.
                    if (!nullflavorArr_isInit)
                    {
                        // Twelve entries with no third value. getNullflavorList receives and keeps
                        // this written order.
                        nullflavorArr = new SelectableItem[]
                        {
                            new SelectableItem("NI", "No Information"),    
                            new SelectableItem("OTH", "other"),   
                            new SelectableItem("NINF", "negative infinity"),   
                            new SelectableItem("PINF", "positive infinity"),    
                            new SelectableItem("UNK", "unknown"),    
                            new SelectableItem("ASKU", "asked but unknown"),    
                            new SelectableItem("NAV", "temporarily unavailable"),    
                            new SelectableItem("NASK", "not asked"),    
                            new SelectableItem("TRC", "trace"),    
                            new SelectableItem("MSK", "masked"),    
                            new SelectableItem("NA", "not applicable"),    
                            new SelectableItem("NP", "not present")
                        };
                        // Raised after the array is assigned, so the unlocked check never returns
                        // null.
                        nullflavorArr_isInit = true;
                    }
                }
            }

            // Always the same array reference once it is built.
            return nullflavorArr;
        }
        #endregion

        #region Nullflavor List
        /// <summary>
        /// List form of the null-flavor array in array order. It also serves as the source for both
        /// sorted null-flavor lists.
        /// </summary>
        static private List<SelectableItem> nullflavorList = null;
        /// <summary>
        /// True once nullflavorList has been assigned.
        /// </summary>
        static private bool nullflavorList_isInit = false;
        /// <summary>
        /// Held while getNullflavorArr may take its own lock, which gives the lock order list then
        /// array.
        /// </summary>
        static private Object nullflavorList_lockObj = new Object();
        /// <summary>
        /// Returns the null-flavor items as a shared list in their written order. The first call
        /// may also trigger the array build.
        /// </summary>
        static public List<SelectableItem> getNullflavorList()
        {
            // Returns the cached list directly after the first build.
            if (!nullflavorList_isInit)
            {
                // Only one thread builds the list. While it holds this lock it may also take the
                // array lock.
                lock (nullflavorList_lockObj)
                {
                    // A thread that waited finds the list already set and leaves it alone.
                    if (!nullflavorList_isInit)
                    {
                        // Fills the array cache first if needed, so the first call here can build
                        // both caches.
                        nullflavorList = NORMETOArray.ToList(getNullflavorArr(), false);
                        // Set once the list exists.
                        nullflavorList_isInit = true;
                    }
                }
            }

            // Shared list, also used as the source of the two sorted lists.
            return nullflavorList;
        }
        #endregion

        #region Nullflavor Desc Sorted List
        /// <summary>
        /// Null-flavor items ordered by text.
        /// </summary>
        static private List<SelectableItem> nullflavorDescSortedList = null;
        /// <summary>
        /// Marks the text-sorted null-flavor list as built.
        /// </summary>
        static private bool nullflavorDescSortedList_isInit = false;
        /// <summary>
        /// The outermost lock of its chain: held while getNullflavorList and getNullflavorArr take
        /// theirs. No path here takes the three locks in the opposite order.
        /// </summary>
        static private Object nullflavorDescSortedList_lockObj = new Object();
        /// <summary>
        /// Returns the null-flavor items ordered by text. On the first call it walks the whole
        /// chain, building the array, then the list, then this sorted list as needed.
        /// </summary>
        static public List<SelectableItem> getNullflavorDescSortedList()
        {
            // Returns without locking after the build.
            if (!nullflavorDescSortedList_isInit)
            {
                // Serializes the first build of this sorted list.
                lock (nullflavorDescSortedList_lockObj)
                {
                    // Stops a rebuild after waiting at the lock.
                    if (!nullflavorDescSortedList_isInit)
                    {
                        // Starts from what ValneVo.getNewList returns for the shared list instead
                        // of handing the nullflavorList field itself to the sort. Sorting that
                        // field directly would reorder the list that getNullflavorList returns.
                        nullflavorDescSortedList = ValneVo.getNewList(getNullflavorList());
                        // Orders the items with the comparer returned by CompareText().
                        ValneVo.Sort(ref nullflavorDescSortedList, CompareText());
                        // Raised after the sort.
                        nullflavorDescSortedList_isInit = true;
                    }
                }
            }

            // The same text-sorted list for every caller.
            return nullflavorDescSortedList;
        }
        #endregion

        #region Nullflavor Code Sorted List
        /// <summary>
        /// Null-flavor items ordered by code.
        /// </summary>
        static private List<SelectableItem> nullflavorCodeSortedList = null;
        /// <summary>
        /// Marks the code-sorted null-flavor list as built.
        /// </summary>
        static private bool nullflavorCodeSortedList_isInit = false;
        /// <summary>
        /// Taken before the list lock and the array lock, the same order the text-sorted getter
        /// uses.
        /// </summary>
        static private Object nullflavorCodeSortedList_lockObj = new Object();
        /// <summary>
        /// Returns the null-flavor items ordered by code. It is built from the shared list on first
        /// use and reused after that.
        /// </summary>
        static public List<SelectableItem> getNullflavorCodeSortedList()
        {
            // Returns the stored list once it exists.
            if (!nullflavorCodeSortedList_isInit)
            {
                // Only one thread builds this sorted list.
                lock (nullflavorCodeSortedList_lockObj)
                {
                    // A thread that waited skips the build if the list is already there.
                    if (!nullflavorCodeSortedList_isInit)
                    {
                        // Like the text-sorted list, it sorts the result of ValneVo.getNewList
                        // instead of the nullflavorList field, leaving that field's order to
                        // getNullflavorList callers.
                        nullflavorCodeSortedList = ValneVo.getNewList(getNullflavorList());
                        // Orders the items with the comparer returned by CompareCode().
                        ValneVo.Sort(ref nullflavorCodeSortedList, CompareCode());
                        // Raised after the sort, so a caller on the unlocked check never gets an
                        // unsorted list.
                        nullflavorCodeSortedList_isInit = true;
                    }
                }
            }

            // Returns the shared code-sorted list to every caller.
            return nullflavorCodeSortedList;
        }
        #endregion
    }
}
