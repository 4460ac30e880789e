/*
 * Supplies fixed lookup tables of code and description pairs as static SelectableItem arrays,
 * together with lazily built sorted copies of the two relationship tables. Each array property
 * builds a new array of new items on every read, so callers can change what they receive without
 * affecting other callers. The four getRelationship…SortedList methods each convert one table to a
 * list once, sort it by code or by text, and cache it in a static field guarded by a flag and a
 * lock object. After the first build, every later call returns that same cached list instance, so
 * it is shared by all callers for the life of the process. Codes are unique inside a table, but
 * the same code can appear in several tables with unrelated meanings, so a code is only meaningful
 * together with the table it came from.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {

        /// <summary>
        /// Refusal reason codes, built with the three-argument constructor; all eight entries pass
        /// the same third string, so an item can be traced back to this table by that value as well
        /// as by its code.
        /// </summary>
        public static SelectableItem[] refusal2
        {
            get
            {
                // A new array is created on each read, so a caller that sorts, filters or edits
                // the result never disturbs another caller or a later read of this property.
                return new SelectableItem[]
                {
            	    new SelectableItem("IMMUNE",    "immunity",                  "2.16.840.1.113883.5.8"),
		            new SelectableItem("MEDPREC",   "medical precaution",        "2.16.840.1.113883.5.8"),
		            new SelectableItem("OSTOCK",    "out of stock",              "2.16.840.1.113883.5.8"),
		            new SelectableItem("PATOBJ",    "patient objection",         "2.16.840.1.113883.5.8"),
		            new SelectableItem("PHILISOP",  "philosophical objection",   "2.16.840.1.113883.5.8"),
		            new SelectableItem("RELIG",     "religious objection",       "2.16.840.1.113883.5.8"),
		            new SelectableItem("VACEFF",    "vaccine efficacy concerns", "2.16.840.1.113883.5.8"),
		            new SelectableItem("VACSAF",    "vaccine safety concerns",   "2.16.840.1.113883.5.8")
                };
            }
        }

        // Order Control Codes
        public static SelectableItem[] orderControl
        {
            get
            {
                // Entries are two-letter codes declared in alphabetical code order; several codes
                // here, such as "NA" and "RE", also appear in completionStatus with different
                // meanings, so a lookup must use the table the value came from.
                return new SelectableItem[]
                {
            	    new SelectableItem("AF",      "Order/service refill request approval"),
		            new SelectableItem("CA",      "Cancel order/service request"),
		            new SelectableItem("CH",      "Child order/service"),
		            new SelectableItem("CN",      "Combined Result"),
		            new SelectableItem("CP",      "Cancel process step"),
		            new SelectableItem("CR",      "Canceled as request"),
		            new SelectableItem("DC",      "Discontinue order/service request"),
		            new SelectableItem("DE",      "Data errors"),
		            new SelectableItem("DF",      "Order/service refill request denied"),
		            new SelectableItem("DR",      "Discontinued as requested"),
		            new SelectableItem("FU",      "Order/service refilled, unsolicited"),
		            new SelectableItem("HD",      "Hold order request"),
		            new SelectableItem("HR",      "On hold as requested"),
		            new SelectableItem("LI",      "Link order/service to patient care problem or goal"),
		            new SelectableItem("MC",      "Miscellaneous Charge - not associated with an order"),
		            new SelectableItem("NA",      "Number assigned"),
		            new SelectableItem("NW",      "New order/service"),
		            new SelectableItem("OC",      "Order/service canceled"),
		            new SelectableItem("OD",      "Order/service discontinued"),
		            new SelectableItem("OE",      "Order/service released"),
		            new SelectableItem("OF",      "Order/service refilled as requested"),
		            new SelectableItem("OH",      "Order/service held"),
		            new SelectableItem("OK",      "Order/service accepted & OK"),
		            new SelectableItem("OP",      "Notification of order for outside dispense"),
		            new SelectableItem("OR",      "Released as requested"),
		            new SelectableItem("PA",      "Parent order/service"),
		            new SelectableItem("PR",      "Previous Results with new order/service"),
		            new SelectableItem("PY",      "Notification of replacement order for outside dispense"),
		            new SelectableItem("RE",      "Observations/Performed Service to follow"),
		            new SelectableItem("RF",      "Refill order/service request"),
		            new SelectableItem("RL",      "Release previous hold"),
		            new SelectableItem("RO",      "Replacement order"),
		            new SelectableItem("RP",      "Order/service replace request"),
		            new SelectableItem("RQ",      "Replaced as request"),
		            new SelectableItem("RR",      "Request received"),
		            new SelectableItem("RU",      "Replaced unsolicited"),
		            new SelectableItem("SC",      "Status changed"),
		            new SelectableItem("SN",      "Send order/service number"),
		            new SelectableItem("SR",      "Response to send order/service status request"),
		            new SelectableItem("SS",      "Send order/service status request"),
		            new SelectableItem("UA",      "Unable to accept order service"),
		            new SelectableItem("UC",      "Unable to cancel"),
		            new SelectableItem("UD",      "Unable to discontinue"),
		            new SelectableItem("UF",      "Unable to refill"),
		            new SelectableItem("UH",      "Unable to put on hold"),
		            new SelectableItem("UM",      "Unable to replace"),
		            new SelectableItem("UN",      "Unlink order/service from patient care problem or goal"),
		            new SelectableItem("UR",      "Unable to release"),
		            new SelectableItem("UX",      "Unable to change"),
		            new SelectableItem("XO",      "Change order/service request"),
		            new SelectableItem("XR",      "Changed as requested"),
		            new SelectableItem("XX",      "Order/service changed, unsol.")
                };
            }
        }

        // Observation Result status codes
        public static SelectableItem[] observationStatus
        {
            get
            {
                // Codes are declared in the order C, R, S, F, N, P, X rather than alphabetically,
                // so a control bound to this array shows them in that order unless the caller
                // sorts the copy it receives.
                return new SelectableItem[]
                {
            	    new SelectableItem("C",   "At some time prior to sending the information to the payer, a correction was posted to the provider’s database. This value is the corrected value."),
		            new SelectableItem("R",   "Results entered -- not verified at the time of transmission to the payer"),
		            new SelectableItem("S",   "Partial results"),
		            new SelectableItem("F",   "Final"),
		            new SelectableItem("N",   "Not observed"),
		            new SelectableItem("P",   "Preliminary"),
		            new SelectableItem("X",   "No result can be obtained for this request/specimen")
                };
            }
        }

        /// <summary>
        /// General relationship codes, all three letters long and declared in alphabetical code
        /// order; this array is the source for getRelationshipCodeSortedList and
        /// getRelationshipTextSortedList.
        /// </summary>
        public static SelectableItem[] relationship
        {
            get
            {
                // The trailing comma after the last entry is allowed in a C# array initializer and
                // adds no element. Some codes here, such as "BRO", "FTH" and "MTH", also appear in
                // relationshipCcd with lowercase texts, and "EMR" here means employer while in
                // telecommunicationUse it means an emergency number.
                return new SelectableItem[]
                {
                new SelectableItem("ASC", "Associate"),
                new SelectableItem("BRO", "Brother"),
                new SelectableItem("CGV", "Care giver"),
                new SelectableItem("CHD", "Child"),
                new SelectableItem("DEP", "Handicapped dependent"),
                new SelectableItem("DOM", "Life partner"),
                new SelectableItem("EMC", "Emergency contact"),
                new SelectableItem("EME", "Employee"),
                new SelectableItem("EMR", "Employer"),
                new SelectableItem("EXF", "Extended family"),
                new SelectableItem("FCH", "Foster child"),
                new SelectableItem("FMN", "Form completed by (Name)—Manufacturer"),
                new SelectableItem("FND", "Friend"),
                new SelectableItem("FOT", "Form completed by (Name)—Other"),
                new SelectableItem("FPP", "Form completed by (Name)--Patient/Parent"),
                new SelectableItem("FTH", "Father"),
                new SelectableItem("FVP", "Form completed by (Name)--Vaccine provider"),
                new SelectableItem("GCH", "Grandchild"),
                new SelectableItem("GRD", "Guardian"),
                new SelectableItem("GRP", "Grandparent"),
                new SelectableItem("MGR", "Manager"),
                new SelectableItem("MTH", "Mother"),
                new SelectableItem("NCH", "Natural child"),
                new SelectableItem("NON", "None"),
                new SelectableItem("OAD", "Other adult"),
                new SelectableItem("OTH", "Other"),
                new SelectableItem("OWN", "Owner"),
                new SelectableItem("PAR", "Parent"),
                new SelectableItem("SCH", "Stepchild"),
                new SelectableItem("SEL", "Self"),
                new SelectableItem("SIB", "Sibling"),
                new SelectableItem("SIS", "Sister"),
                new SelectableItem("SPO", "Spouse"),
                new SelectableItem("TRA", "Trainer"),
                new SelectableItem("UNK", "Unknown"),
                new SelectableItem("VAB", "Vaccine administered by (Name)"),
                new SelectableItem("WRD", "Ward of court"),
                };
            }
        }

        /// <summary>
        /// Returns the relationship table sorted by code, building it only on the first call and
        /// then handing back the same list instance every time, so a caller that adds, removes or
        /// reorders entries changes the list for all later callers.
        /// </summary>
        public static List<SelectableItem> getRelationshipCodeSortedList()
        {
            // Fast path: once the flag is set, the method returns the cached list without taking
            // the lock, so repeated calls cost only a flag read.
            if (!relationshipCodeSortedList_isInit)
            {
                // Only one thread at a time can build the list; the lock object is specific to
                // this cache, so building this list never blocks a thread building one of the
                // other three sorted lists.
                lock (relationshipCodeSortedList_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished the
                    // build while this one waited; without this second check a waiting thread
                    // would rebuild and replace the list a first caller may already hold.
                    if (!relationshipCodeSortedList_isInit)
                    {
                        // The source is a fresh array from the relationship getter, so the cached
                        // list holds its own item instances, separate from any array a caller
                        // obtained from the property.
                        relationshipCodeSortedList = NORMETOArray.ToList<SelectableItem>(SelectableItem.relationship, false);
                        // The list is passed by ref, so ValneVo.Sort may replace the field with a
                        // different list object; the field is read only after this call returns,
                        // which is what the method hands out.
                        ValneVo.Sort<SelectableItem>(ref relationshipCodeSortedList, SelectableItem.CompareCode());
                        // The flag is set only after the list has been assigned and sorted, so the
                        // fast-path check outside the lock treats the list as built only once both
                        // steps are done.
                        relationshipCodeSortedList_isInit = true;
                    }
                }
            }

            // Reached either through the fast path or after the locked build; in both cases the
            // same static field is returned.
            return relationshipCodeSortedList;
        }

        /// <summary>
        /// Same build-once pattern as getRelationshipCodeSortedList, but ordered by description
        /// text; it keeps its own flag, lock object and field, so the code-sorted and text-sorted
        /// lists are independent lists built from separate fresh copies of the relationship table.
        /// </summary>
        public static List<SelectableItem> getRelationshipTextSortedList()
        {
            // Once this flag is set, the text-sorted list is returned directly without locking.
            if (!relationshipTextSortedList_isInit)
            {
                // A separate lock from the code-sorted list, so the two caches can be built at the
                // same time by different threads.
                lock (relationshipTextSortedList_lockObj)
                {
                    // The repeated check keeps a thread that waited on the lock from building a
                    // second list after another thread already built and published one.
                    if (!relationshipTextSortedList_isInit)
                    {
                        // A new copy of the relationship table is taken here, so sorting it by
                        // text has no effect on the order of the code-sorted list.
                        relationshipTextSortedList = NORMETOArray.ToList<SelectableItem>(SelectableItem.relationship, false);
                        // CompareText supplies the ordering, for example "Associate" would come
                        // before "Brother" when texts are compared alphabetically; the list may be
                        // replaced through the ref parameter.
                        ValneVo.Sort<SelectableItem>(ref relationshipTextSortedList, SelectableItem.CompareText());
                        // Marks the text-sorted list as ready only after it has been filled and
                        // sorted.
                        relationshipTextSortedList_isInit = true;
                    }
                }
            }

            // Every caller after the first gets the same list object, so it must be treated as
            // shared.
            return relationshipTextSortedList;
        }

        /// <summary>
        /// Family and personal relationship codes of varying length, grouped by kind of
        /// relationship rather than by code; every entry passes the same third string, and this
        /// array is the source for the two Ccd sorted lists.
        /// </summary>
        public static SelectableItem[] relationshipCcd
        {
            get
            {
                // Because the entries are grouped (children, extended family, grandparents,
                // parents, siblings, partners, legal roles) rather than alphabetized, a
                // code-sorted copy is in a different order from this declaration, for example
                // "AUNT" moves ahead of "FAMMEMB".
                return new SelectableItem[]
                {
                new SelectableItem("FAMMEMB",       "family member",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("CHILD",         "child",                    "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("CHILDADOPT",    "adopted child",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DAUADOPT",      "adopted daughter",         "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SONADOPT",      "adopted son",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("CHLDFOST",      "foster child",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DAUFOST",       "foster daughter",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SONFOST",       "foster son",               "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("CHILDINLAW",    "child in-law",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DAUINLAW",      "daughter in-law",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SONINLAW",      "son in-law",               "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DAUC",          "daughter child",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DAU",           "natural daughter",         "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPDAU",        "stepdaughter",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NCHILD",        "natural child",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SON",           "natural son",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SONC",          "son child",                "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPSON",        "stepson",                  "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPCHILD",      "stepchild",                "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("EXT",           "extended family member",   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("AUNT",          "aunt",                     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MAUNT",         "maternal aunt",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PAUNT",         "paternal aunt",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("COUSN",         "cousin",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MCOUSN",        "maternal cousin",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PCOUSN",        "paternal cousin",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GGRPRN",        "great grandparent",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GGRFTH",        "great grandfather",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GGRMTH",        "great grandmother",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGGRFTH",       "maternal great grandfather","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGGRMTH",       "maternal great grandmother","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGGRPRN",       "maternal great grandparent","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGGRFTH",       "paternal great grandfather","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGGRMTH",       "paternal great grandmother","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGGRPRN",       "paternal great grandparent","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GRNDCHILD",     "grandchild",               "2.16.840.1.113883.1.11.19563"), 
                new SelectableItem("GRNDDAU",       "granddaughter",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GRNDSON",       "grandson",                 "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GRPRN",         "grandparent",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GRFTH",         "grandfather",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GRMTH",         "grandmother",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGRFTH",        "maternal grandfather",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGRMTH",        "maternal grandmother",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MGRPRN",        "maternal grandparent",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGRFTH",        "paternal grandfather",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGRMTH",        "paternal grandmother",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PGRPRN",        "paternal grandparent",     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NIENEPH",       "neice/nephew",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NEPHEW",        "nephew",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NIECE",         "niece",                    "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("UNCLE",         "uncle",                    "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MUNCLE",        "maternal uncle",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PUNCLE",        "paternal uncle",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PRN",           "parent",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("FTH",           "father",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MTH",           "mother",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NPRN",          "natural parent",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NFTH",          "natural father",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NFTHF",         "natural father of fetus",  "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NMTH",          "natural mother",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("PRNINLAW",      "parent in-law",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("FTHINLAW",      "father in-law",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("MTHINLAW",      "mother in-law",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPPRN",        "step parent",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPFTH",        "stepfather",               "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPMTH",        "stepmother",               "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SIB",           "sibling",                  "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("BRO",           "brother",                  "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("HSIB",          "half-sibling",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("HBRO",          "half-brother",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("HSIS",          "half-sister",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NSIB",          "natural sibling",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NBRO",          "natural brother",          "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NSIS",          "natural sister",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SIBINLAW",      "sibling in-law",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("BROINLAW",      "brother in-law",           "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SISINLAW",      "sister in-law",            "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SIS",           "sister",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPSIB",        "step sibling",             "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPBRO",        "stepbrother",              "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("STPSIS",        "stepsister",               "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SIGOTHR",       "significant other",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DOMPART",       "domestic partner",         "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SPS",           "spouse",                   "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("HUSB",          "husband",                  "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("WIFE",          "wife",                     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("FRND",          "unrelated friend",         "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("NBOR",          "neighbor",                 "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("ROOM",          "roommate",                 "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("RESPRSN",       "responsible party",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("EXCEST",        "executor of estate",       "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GUADLTM",       "guardian ad lidem",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("GUARD",         "guardian",                 "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("POWATT",        "power of attorney",        "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("DPOWATT",       "durable power of attorney","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("HPOWATT",       "healthcare power of attorney","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SPOWATT",       "special power of attorney","2.16.840.1.113883.1.11.19563"),
                new SelectableItem("SELF",          "self",                     "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("TMPGUARD",      "temporary guardian",       "2.16.840.1.113883.1.11.19563"),
                new SelectableItem("BYSTND",        "bystander",                "2.16.840.1.113883.1.11.19563")
                };
            }
        }

        /// <summary>
        /// Returns the relationshipCcd table sorted by code, built on first use and cached; every
        /// later call returns the same list instance, so callers must not change it if other parts
        /// of the program rely on its order or contents.
        /// </summary>
        public static List<SelectableItem> getRelationshipCcdCodeSortedList()
        {
            // When the cache is already built the lock is skipped entirely.
            if (!relationshipCcdCodeSortedList_isInit)
            {
                // Serializes only the first build of this particular list; its lock object is not
                // shared with the other sorted lists.
                lock (relationshipCcdCodeSortedList_lockObj)
                {
                    // Rechecked under the lock so only the first thread to get in builds the list;
                    // later threads that were waiting find the flag set and fall through to the
                    // return.
                    if (!relationshipCcdCodeSortedList_isInit)
                    {
                        // relationshipCcd is read without the class name prefix, unlike the two
                        // relationship methods, but it is the same static property and yields a
                        // fresh array on this call.
                        relationshipCcdCodeSortedList = NORMETOArray.ToList<SelectableItem>(relationshipCcd, false);
                        // Sorting by code uses the CompareCode comparer; the field is passed by
                        // ref so the sort may put a different list into it.
                        ValneVo.Sort<SelectableItem>(ref relationshipCcdCodeSortedList, SelectableItem.CompareCode());
                        // Set last, after assignment and sorting, so the fast-path check only
                        // skips the build once the list is complete.
                        relationshipCcdCodeSortedList_isInit = true;
                    }
                }
            }

            // The returned list is the shared cached instance, not a copy.
            return relationshipCcdCodeSortedList;
        }

        /// <summary>
        /// Returns the relationshipCcd table sorted by description text, built once and cached
        /// separately from the code-sorted list so each has its own order.
        /// </summary>
        public static List<SelectableItem> getRelationshipCcdTextSortedList()
        {
            // Skips locking once the text-sorted Ccd list exists.
            if (!relationshipCcdTextSortedList_isInit)
            {
                // Uses a lock object reserved for this cache, so it does not wait on builds of the
                // other three lists.
                lock (relationshipCcdTextSortedList_lockObj)
                {
                    // Prevents a thread that was blocked on the lock from replacing a list another
                    // thread has already built and returned.
                    if (!relationshipCcdTextSortedList_isInit)
                    {
                        // Takes its own fresh copy of relationshipCcd, so reordering it by text
                        // leaves the code-sorted Ccd list untouched.
                        relationshipCcdTextSortedList = NORMETOArray.ToList<SelectableItem>(relationshipCcd, false);
                        // CompareText orders the items by their description, for example "adopted
                        // child" would sort before "aunt" under an alphabetical text comparison.
                        ValneVo.Sort<SelectableItem>(ref relationshipCcdTextSortedList, SelectableItem.CompareText());
                        // The flag flips only once the sorted list is in the field.
                        relationshipCcdTextSortedList_isInit = true;
                    }
                }
            }

            // All callers share this one list after the first build.
            return relationshipCcdTextSortedList;
        }

        /// <summary>
        /// Four acknowledgement condition codes; a new array is built per read so each control
        /// bound to it gets its own items.
        /// </summary>
        public static SelectableItem[] acceptAcknowledgementTypeComboBox
        {
            get
            {
                return new SelectableItem[]
                {
                    new SelectableItem("AL", "Always"                     ),
					new SelectableItem("NE", "Never"                      ),
					new SelectableItem("ER", "Error-reject conditions only"   ),
					new SelectableItem("SU", "Successful completion only" ),
		        };
            }
        }

        /// <summary>
        /// Holds the same four codes and texts in the same order as
        /// acceptAcknowledgementTypeComboBox, but as a separate property, so editing the entries of
        /// one does not change the other.
        /// </summary>
        public static SelectableItem[] applicationAcknowledgementTypeComboBox
        {
            get
            {
                return new SelectableItem[]
                {
                    new SelectableItem("AL", "Always"                     ),
					new SelectableItem("NE", "Never"                      ),
					new SelectableItem("ER", "Error-reject conditions only"   ),
					new SelectableItem("SU", "Successful completion only" ),
		        };
            }
        }

        // multiple birth
        public static SelectableItem[] multipleBirth
        {
            // Two entries, "Y" and "N"; the texts add the meaning of each answer, unlike yesOrNo,
            // which uses the same codes with plain texts.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("Y",    "Yes - the patient was part of a multiple birth"),
		            new SelectableItem("N",    "No - the patient was a single birth")
                };
            }
        }

        // action status
        public static SelectableItem[] actionStatus
        {
            // Single-letter codes for add, delete and update; each read returns a new array of
            // three new items.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("A",    "Add-Insert"),
		            new SelectableItem("D",    "Delete"),
		            new SelectableItem("U",    "Update")
                };
            }
        }

         // Visit administration completion status
        public static SelectableItem[] completionStatus
        {
            // Two-letter completion codes; "NA" and "RE" here mean not administered and refused,
            // while the same codes in orderControl mean number assigned and results to follow.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("CP",   "Complete"),
		            new SelectableItem("NA",   "Not Administered"),
		            new SelectableItem("PA",   "Partially Administered"),
		            new SelectableItem("RE",   "Refused")
                };
            }
        }

        // yes or no
        public static SelectableItem[] yesOrNo
        {
            // The minimal "Y"/"N" pair, with the same codes as multipleBirth but shorter
            // descriptions, so the two tables are not interchangeable where the displayed text
            // matters.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("Y",    "Yes"),
		            new SelectableItem("N",    "No")
                };
            }
        }

        // immunization registry status
        public static SelectableItem[] immunizationRegistryStatus
        {
            // Single-letter status codes in which "I", "L", "M" and "P" all describe inactive
            // states, distinguished only by their texts; "U" is kept for an unknown status.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("A",    "Active"),
		            new SelectableItem("I",    "Inactive"),
		            new SelectableItem("L",    "Inactive - Lost to follow-up (cannot contact)"),
		            new SelectableItem("M",    "Inactive - Moved or gone elsewhere"),
		            new SelectableItem("P",    "Inactive - Permanently inactive (do not re-activate or add new entries to this record"),
		            new SelectableItem("U",    "Unknown")
                };
            }
        }

        // AddressType
        public static SelectableItem[] addressType
        {
            // Address type codes of one to three letters, declared in no particular code order; a
            // caller needing a sorted list must sort its own copy, since no cached sorted version
            // exists for this table.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("P",     "Permanent"),
		            new SelectableItem("L",     "Legal address"),
		            new SelectableItem("C",     "Current or temporary"),
		            new SelectableItem("M",     "Mailing"),
		            new SelectableItem("B",     "Firm/Business"),
		            new SelectableItem("O",     "Office"),
		            new SelectableItem("H",     "Home"),
		            new SelectableItem("N",     "Birth (nee)"),
		            new SelectableItem("F",     "Country of origin"),
		            new SelectableItem("BDL",   "Birth delivery location [use for birth facility]"),
		            new SelectableItem("BR",    "Residence at birth [use for residence at birth]"),
		            new SelectableItem("RH",    "Registry home"),
		            new SelectableItem("BA",    "Bad address")
		        };
            }
        }

        // Telecommunication Use Code
        public static SelectableItem[] telecommunicationUse
        {
            // Three-letter telecommunication use codes; "NET" is the value the "Internet" and
            // "X.400" entries of telecommunicationEquipmentType refer to in their descriptions.
            get
            {
                return new SelectableItem[]
                {
			        new SelectableItem("PRN",    "Primary Residence Number"),
			        new SelectableItem("ORN",    "Other residence number"),
			        new SelectableItem("WPN",    "Work number"),
			        new SelectableItem("VHN",    "Vacation home number"),
			        new SelectableItem("ASN",    "Answering service number"),
			        new SelectableItem("EMR",    "Emergency number"),
			        new SelectableItem("BPN",    "Beeper number"),
			        new SelectableItem("NET",    "Network (email) address")
                };
            }
        }

        // Telecommunication Equipment Type
        public static SelectableItem[] telecommunicationEquipmentType
        {
            // Codes here differ in length and form, including "Internet" and "X.400" with a dot,
            // so code fields that store them must accept more than two characters. The texts for
            // those two entries restrict them to use code "NET", but nothing in these arrays
            // checks that pairing.
            get
            {
                return new SelectableItem[]
                {
			        new SelectableItem("PH",          "Telephone"),
			        new SelectableItem("FX",          "Fax"),
			        new SelectableItem("MD",          "Modem"),
			        new SelectableItem("CP",          "Cellular phone"),
			        new SelectableItem("BP",          "Beeper"),
			        new SelectableItem("Internet",    "Internet address: Use only if telecommunication use code is NET"),
			        new SelectableItem("X.400",       "X.400 email address: Use only if telecommunication use code is NET"),
			        new SelectableItem("TDD",         "Telecommunications Device for the Deaf"),
			        new SelectableItem("TTY",         "Teletypewriter")
                };
            }
        }

        // address use codes
        public static SelectableItem[] addressUse
        {
            // Address use codes built with the three-argument constructor, all sharing the same
            // third string; the table mixes place codes such as "H" and "WP" with contact codes
            // such as "MC" and "PG".
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("BAD",  "bad address",                  "2.16.840.1.113883.5.1119"),
		            new SelectableItem("CONF", "confidential address",         "2.16.840.1.113883.5.1119"),
		            new SelectableItem("H",    "home address",                 "2.16.840.1.113883.5.1119"),
		            new SelectableItem("HP",   "primary home",                 "2.16.840.1.113883.5.1119"),
		            new SelectableItem("HV",   "vacation home",                "2.16.840.1.113883.5.1119"),
		            new SelectableItem("TMP",  "temporary address",            "2.16.840.1.113883.5.1119"),
		            new SelectableItem("WP",   "work place",                   "2.16.840.1.113883.5.1119"),
		            new SelectableItem("DIR",  "direct",                       "2.16.840.1.113883.5.1119"),
		            new SelectableItem("PUB",  "public",                       "2.16.840.1.113883.5.1119"),
		            new SelectableItem("PHYS", "physical visit address",       "2.16.840.1.113883.5.1119"),
		            new SelectableItem("PST",  "postal address",               "2.16.840.1.113883.5.1119"),
		            new SelectableItem("AS",   "answering service",            "2.16.840.1.113883.5.1119"),
		            new SelectableItem("EC",   "emergency contact",            "2.16.840.1.113883.5.1119"),
		            new SelectableItem("MC",   "mobile contact",               "2.16.840.1.113883.5.1119"),
		            new SelectableItem("PG",   "pager",                        "2.16.840.1.113883.5.1119"),
                };
            }
        }

        // name type codes
        public static SelectableItem[] nameType
        {
            // Three single-letter name type codes; each read yields a fresh array.
            get
            {
                return new SelectableItem[]
                {
            	    new SelectableItem("L",    "Legal Name"),
		            new SelectableItem("S",    "Coded Pseudo-Name to ensure anonymity"),
		            new SelectableItem("U",    "Unspecified")
		        };
            }
        }

        public static SelectableItem[] publicity
        {
            get
            {
                // Codes are two-digit strings from "01" to "12", kept as strings so the leading
                // zero survives; parsing them as numbers would turn "01" into 1 and no longer
                // match these codes.
                return new SelectableItem[]
                {
                    new SelectableItem("01", "No reminder/recall"),
                    new SelectableItem("02", "Reminder/recall any method"),
                    new SelectableItem("03", "Reminder/recall no calls"),
                    new SelectableItem("04", "Reminder only any method"),
                    new SelectableItem("05", "Reminder only no calls"),
                    new SelectableItem("06", "Recall only any method"),
                    new SelectableItem("07", "Recall only no calls"),
                    new SelectableItem("08", "Reminder/recall to provider"),
                    new SelectableItem("09", "Reminder to provider"),
                    new SelectableItem("10", "Only reminder to provider, no recall"),
                    new SelectableItem("11", "Recall to provider"),
                    new SelectableItem("12", "Only recall to provider, no reminder")
		        };
            }
        }

    }
}
