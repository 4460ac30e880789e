/*
 * Supplies lists of SelectableItem code and text pairs for pick lists. The payment-source set is
 * built fresh as a new array on every read. Every other set is built once and kept in static
 * fields. Each cached set runs through a chain of stages, and each stage calls the one before it.
 * The chain starts with a source array, which is either fetched with getCqmValueSetCodeArr by
 * identifier or written out in code. It then becomes an unsorted List, then copies sorted with
 * CompareCode() or CompareText(), and in most sets a text-sorted array. Each stage of each cached
 * set has its own flag, field and lock object, so stages fill on first use without waiting on
 * unrelated sets.
 */
using System;
using System.Collections.Generic;




namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        /* -------------------------
         * SOURCE OF PAYMENT TYPOLOGY GENERAL PURPOSE ELIGIBLE VALUESET
         * -------------------------
         */
        // 96	Auto Insurance (no fault)
        // 69	BC (Indemnity or Managed Care) - Other
        // 63	BC (Indemnity or Managed Care) - Out of State
        // 64	BC (Indemnity or Managed Care) - Unspecified
        // 62	BC Indemnity
        // 61	BC Managed Care
        // 611	BC Managed Care - HMO
        // 619	BC Managed Care - Other
        // 613	BC Managed Care - POS 
        // 612	BC Managed Care - PPO
        // 35	Black Lung
        // 6	BLUE CROSS/BLUE SHIELD
        // 821	Charity
        // 3223	Children of Women Vietnam Veterans (CWVV)
        // 3221	Civilian Health and Medical Program for the VA (CHAMPVA)
        // 521	Commercial Indemnity
        // 511	Commercial Managed Care - HMO
        // 513	Commercial Managed Care - POS
        // 512	Commercial Managed Care - PPO
        // 32123	Contract Nursing Home/Community Nursing Home
        // 41	Corrections Federal
        // 43	Corrections Local
        // 42	Corrections State
        // 44	Corrections Unknown Level
        // 313	Dental --Stand Alone
        // 31	Department of Defense
        // 3119	Department of Defense - (other)
        // 32	Department of Veterans Affairs
        // 4	DEPARTMENTS OF CORRECTIONS
        // 3211	Direct Care--Care provided in VA facilities
        // 93	Disability Insurance
        // 3121	Enrolled Prime--HMO
        // 514	Exclusive Provider Organization
        // 382	Federal, State, Local not specified - FFS
        // 3811	Federal, State, Local not specified - HMO
        // 3819	Federal, State, Local not specified - not specified managed care
        // 389	Federal, State, Local not specified - Other
        // 3813	Federal, State, Local not specified - POS
        // 3812	Federal, State, Local not specified - PPO
        // 381	Federal, State, Local not specified managed care
        // 32121	Fee Basis
        // 372	FFS/Indemnity
        // 32122	Foreign Fee/Foreign Medical Program(FMP)
        // 91	Foreign National
        // 515	Gatekeeper PPO (GPPO)
        // 84	Hill Burton Free Care
        // 71	HMO
        // 3711	HMO
        // 34	HRSA Program
        // 332	Indian Health Service - Contract
        // 333	Indian Health Service - Managed Care
        // 331	Indian Health Service - Regular
        // 33	Indian Health Service or Tribe
        // 334	Indian Tribe - Sponsored Coverage
        // 3212	Indirect Care--Care provided outside VA facilities
        // 371	Local - Managed Care
        // 37	Local Government
        // 379	Local, not otherwise specified (other local, county)
        // 94	Long-term Care Insurance
        // 51	Managed Care (Private)
        // 53	Managed Care (private) or private health insurance (indemnity), not otherwise specified)
        // 519	Managed Care, Other (non HMO)
        // 7	MANAGED CARE, UNSPECIFIED (to be used only if one can't distinguish public from private)
        // 2	MEDICAID
        // 25	Medicaid - Out of State
        // 21	Medicaid (Managed Care)
        // 22	Medicaid (Non-managed Care Plan)
        // 24	Medicaid Applicant
        // 211	Medicaid HMO
        // 219	Medicaid Managed Care Other
        // 29	Medicaid Other
        // 213	Medicaid PCCM (Primary Care Case Management)
        // 212	Medicaid PPO
        // 23	Medicaid/SCHIP
        // 1	MEDICARE
        // 11	Medicare (Managed Care)
        // 12	Medicare (Non-managed Care)
        // 122	Medicare Drug Benefit
        // 121	Medicare FFS
        // 111	Medicare HMO
        // 119	Medicare Managed Care Other
        // 123	Medicare Medical Savings Account (MSA)
        // 129	Medicare Non-managed Care Other
        // 19	Medicare Other
        // 113	Medicare POS
        // 112	Medicare PPO
        // 523	Medicare supplemental policy (as second payer)
        // 342	Migrant Health Program
        // 312	Military Treatment Facility
        // 9	MISCELLANEOUS/OTHER
        // 82	No Charge
        // 8	NO PAYMENT from an Organization/Agency/Program/Private Payer Listed
        // 89	No Payment, Other
        // 99	No Typology Code available for payment source
        // 3122	Non-enrolled Space Available
        // 322	Non-veteran care
        // 54	Organized Delivery System
        // 349	Other
        // 92	Other (Non-government)
        // 39	Other Federal
        // 32126	Other Federal Agency
        // 38	Other Government (Federal, State, Local not specified)
        // 3	OTHER GOVERNMENT (Federal/State/Local) (excluding Department of Corrections
        // 79	Other Managed Care, Unknown if public or private
        // 3229	Other non-veteran care
        // 59	Other Private Insurance
        // 98	Other specified (includes Hospice - Unspecified plan)
        // 3713	POS
        // 73	POS
        // 3712	PPO
        // 72	PPO
        // 5	PRIVATE HEALTH INSURANCE
        // 52	Private Health Insurance - Indemnity
        // 529	Private health insurance-other commercial Indemnity
        // 822	Professional Courtesy
        // 83	Refusal to Pay/Bad Debt
        // 823	Research/Clinical Trial
        // 85	Research/Donor
        // 343	Ryan White Act
        // 522	Self-insured (ERISA) Administrative Services Only (ASO) plan
        // 81	Self-pay
        // 32125	Sharing Agreements
        // 55	Small Employer Purchasing Group
        // 362	Specific state programs (list/ local code)
        // 3222	Spina Bifida Health Care Program (SB)
        // 36	State Government
        // 361	State SCHIP program (codes for individual states)
        // 32124	State Veterans Home
        // 369	State, not otherwise specified (other state)
        // 341	Title V (MCH Block Grant)
        // 311	TRICARE (CHAMPUS)
        // 3112	TRICARE Extra--PPO
        // 3123	TRICARE For Life (TFL)
        // 3114	TRICARE For Life--Medicare Supplement
        // 3111	TRICARE Prime--HMO
        // 3115	TRICARE Reserve Select
        // 3113	TRICARE Standard - Fee For Service
        // 9999	Unavailable / Unknown
        // 3116	Uniformed Services Family Health Plan (USFHP) -- HMO
        // 321	Veteran care--Care provided to Veterans
        // 953	Worker's Comp Fee-for-Service
        // 951	Worker's Comp HMO
        // 954	Worker's Comp Other Managed Care
        // 959	Worker's Comp, Other unspecified
        // 95	Worker's Compensation
        public static SelectableItem[] sourceOfPayment
        {
            // This getter has no backing field, so each read of sourceOfPayment builds and returns
            // a new array of new SelectableItem objects. A caller can reorder or change the array
            // it gets without affecting other callers. The cost is that reading the property
            // inside a loop rebuilds every entry on each pass, so callers that need it repeatedly
            // should keep one copy in a local.
            get {
                // Entries follow the same order as the list in the comment above, which runs
                // roughly by description rather than by code. Codes that share a prefix name
                // related payers in the descriptions, as with 6, 61 and 611 in the BLUE CROSS
                // entries. Some descriptions repeat under different codes, such as HMO for 71 and
                // 3711, and POS for 73 and 3713. Match on the code, not the text, and keep this
                // array and the comment list in step when editing either.
                return new SelectableItem[]{new SelectableItem("96", "Auto Insurance (no fault)"), new SelectableItem("69", "BC (Indemnity or Managed Care) - Other"), new SelectableItem("63", "BC (Indemnity or Managed Care) - Out of State"), new SelectableItem("64", "BC (Indemnity or Managed Care) - Unspecified"), new SelectableItem("62", "BC Indemnity"), new SelectableItem("61", "BC Managed Care"), new SelectableItem("611", "BC Managed Care - HMO"), new SelectableItem("619", "BC Managed Care - Other"), new SelectableItem("613", "BC Managed Care - POS"), new SelectableItem("612", "BC Managed Care - PPO"), new SelectableItem("35", "Black Lung"), new SelectableItem("6", "BLUE CROSS/BLUE SHIELD"), new SelectableItem("821", "Charity"), new SelectableItem("3223", "Children of Women Vietnam Veterans (CWVV)"), new SelectableItem("3221", "Civilian Health and Medical Program for the VA (CHAMPVA)"), new SelectableItem("521", "Commercial Indemnity"), new SelectableItem("511", "Commercial Managed Care - HMO"), new SelectableItem("513", "Commercial Managed Care - POS"), new SelectableItem("512", "Commercial Managed Care - PPO"), new SelectableItem("32123", "Contract Nursing Home/Community Nursing Home"), new SelectableItem("41", "Corrections Federal"), new SelectableItem("43", "Corrections Local"), new SelectableItem("42", "Corrections State"), new SelectableItem("44", "Corrections Unknown Level"), new SelectableItem("313", "Dental --Stand Alone"), new SelectableItem("31", "Department of Defense"), new SelectableItem("3119", "Department of Defense - (other)"), new SelectableItem("32", "Department of Veterans Affairs"), new SelectableItem("4", "DEPARTMENTS OF CORRECTIONS"), new SelectableItem("3211", "Direct Care--Care provided in VA facilities"), new SelectableItem("93", "Disability Insurance"), new SelectableItem("3121", "Enrolled Prime--HMO"), new SelectableItem("514", "Exclusive Provider Organization"), new SelectableItem("382", "Federal, State, Local not specified - FFS"), new SelectableItem("3811", "Federal, State, Local not specified - HMO"), new SelectableItem("3819", "Federal, State, Local not specified - not specified managed care"), new SelectableItem("389", "Federal, State, Local not specified - Other"), new SelectableItem("3813", "Federal, State, Local not specified - POS"), new SelectableItem("3812", "Federal, State, Local not specified - PPO"), new SelectableItem("381", "Federal, State, Local not specified managed care"), new SelectableItem("32121", "Fee Basis"), new SelectableItem("372", "FFS/Indemnity"), new SelectableItem("32122", "Foreign Fee/Foreign Medical Program(FMP)"), new SelectableItem("91", "Foreign National"), new SelectableItem("515", "Gatekeeper PPO (GPPO)"), new SelectableItem("84", "Hill Burton Free Care"), new SelectableItem("71", "HMO"), new SelectableItem("3711", "HMO"), new SelectableItem("34", "HRSA Program"), new SelectableItem("332", "Indian Health Service - Contract"), new SelectableItem("333", "Indian Health Service - Managed Care"), new SelectableItem("331", "Indian Health Service - Regular"), new SelectableItem("33", "Indian Health Service or Tribe"), new SelectableItem("334", "Indian Tribe - Sponsored Coverage"), new SelectableItem("3212", "Indirect Care--Care provided outside VA facilities"), new SelectableItem("371", "Local - Managed Care"), new SelectableItem("37", "Local Government"), new SelectableItem("379", "Local, not otherwise specified (other local, county)"), new SelectableItem("94", "Long-term Care Insurance"), new SelectableItem("51", "Managed Care (Private)"), new SelectableItem("53", "Managed Care (private) or private health insurance (indemnity), not otherwise specified)"), new SelectableItem("519", "Managed Care, Other (non HMO)"), new SelectableItem("7", "MANAGED CARE, UNSPECIFIED (to be used only if one can't distinguish public from private)"), new SelectableItem("2", "MEDICAID"), new SelectableItem("25", "Medicaid - Out of State"), new SelectableItem("21", "Medicaid (Managed Care)"), new SelectableItem("22", "Medicaid (Non-managed Care Plan)"), new SelectableItem("24", "Medicaid Applicant"), new SelectableItem("211", "Medicaid HMO"), new SelectableItem("219", "Medicaid Managed Care Other"), new SelectableItem("29", "Medicaid Other"), new SelectableItem("213", "Medicaid PCCM (Primary Care Case Management)"), new SelectableItem("212", "Medicaid PPO"), new SelectableItem("23", "Medicaid/SCHIP"), new SelectableItem("1", "MEDICARE"), new SelectableItem("11", "Medicare (Managed Care)"), new SelectableItem("12", "Medicare (Non-managed Care)"), new SelectableItem("122", "Medicare Drug Benefit"), new SelectableItem("121", "Medicare FFS"), new SelectableItem("111", "Medicare HMO"), new SelectableItem("119", "Medicare Managed Care Other"), new SelectableItem("123", "Medicare Medical Savings Account (MSA)"), new SelectableItem("129", "Medicare Non-managed Care Other"), new SelectableItem("19", "Medicare Other"), new SelectableItem("113", "Medicare POS"), new SelectableItem("112", "Medicare PPO"), new SelectableItem("523", "Medicare supplemental policy (as second payer)"), new SelectableItem("342", "Migrant Health Program"), new SelectableItem("312", "Military Treatment Facility"), new SelectableItem("9", "MISCELLANEOUS/OTHER"), new SelectableItem("82", "No Charge"), new SelectableItem("8", "NO PAYMENT from an Organization/Agency/Program/Private Payer Listed"), new SelectableItem("89", "No Payment, Other"), new SelectableItem("99", "No Typology Code available for payment source"), new SelectableItem("3122", "Non-enrolled Space Available"), new SelectableItem("322", "Non-veteran care"), new SelectableItem("54", "Organized Delivery System"), new SelectableItem("349", "Other"), new SelectableItem("92", "Other (Non-government)"), new SelectableItem("39", "Other Federal"), new SelectableItem("32126", "Other Federal Agency"), new SelectableItem("38", "Other Government (Federal, State, Local not specified)"), new SelectableItem("3", "OTHER GOVERNMENT (Federal/State/Local) (excluding Department of Corrections"), new SelectableItem("79", "Other Managed Care, Unknown if public or private"), new SelectableItem("3229", "Other non-veteran care"), new SelectableItem("59", "Other Private Insurance"), new SelectableItem("98", "Other specified (includes Hospice - Unspecified plan)"), new SelectableItem("3713", "POS"), new SelectableItem("73", "POS"), new SelectableItem("3712", "PPO"), new SelectableItem("72", "PPO"), new SelectableItem("5", "PRIVATE HEALTH INSURANCE"), new SelectableItem("52", "Private Health Insurance - Indemnity"), new SelectableItem("529", "Private health insurance-other commercial Indemnity"), new SelectableItem("822", "Professional Courtesy"), new SelectableItem("83", "Refusal to Pay/Bad Debt"), new SelectableItem("823", "Research/Clinical Trial"), new SelectableItem("85", "Research/Donor"), new SelectableItem("343", "Ryan White Act"), new SelectableItem("522", "Self-insured (ERISA) Administrative Services Only (ASO) plan"), new SelectableItem("81", "Self-pay"), new SelectableItem("32125", "Sharing Agreements"), new SelectableItem("55", "Small Employer Purchasing Group"), new SelectableItem("362", "Specific state programs (list/ local code)"), new SelectableItem("3222", "Spina Bifida Health Care Program (SB)"), new SelectableItem("36", "State Government"), new SelectableItem("361", "State SCHIP program (codes for individual states)"), new SelectableItem("32124", "State Veterans Home"), new SelectableItem("369", "State, not otherwise specified (other state)"), new SelectableItem("341", "Title V (MCH Block Grant)"), new SelectableItem("311", "TRICARE (CHAMPUS)"), new SelectableItem("3112", "TRICARE Extra--PPO"), new SelectableItem("3123", "TRICARE For Life (TFL)"), new SelectableItem("3114", "TRICARE For Life--Medicare Supplement"), new SelectableItem("3111", "TRICARE Prime--HMO"), new SelectableItem("3115", "TRICARE Reserve Select"), new SelectableItem("3113", "TRICARE Standard - Fee For Service"), new SelectableItem("9999", "Unavailable / Unknown"), new SelectableItem("3116", "Uniformed Services Family Health Plan (USFHP) -- HMO"), new SelectableItem("321", "Veteran care--Care provided to Veterans"), new SelectableItem("953", "Worker's Comp Fee-for-Service"), new SelectableItem("951", "Worker's Comp HMO"), new SelectableItem("954", "Worker's Comp Other Managed Care"), new SelectableItem("959", "Worker's Comp, Other unspecified"), new SelectableItem("95", "Worker's Compensation")};
            }
        }

        /* -------------------------
         * MACULAR EDEMA FINDINGS PRESENT
         * -------------------------
         */

        // 2.16.840.1.113883.3.526.3.1320 - eCQM Update 2019-05-01
        public static SelectableItem[] getMacularEdemaFindingsPresent()
        {
            // The first check runs without the lock. Once the array has been built, each later
            // call skips locking and returns the cached field directly.
            if (!macularEdemaFindingsPresentArr_isInit) {
                // Each cached field in this file has its own lock object. Building this array
                // therefore never waits on another value set, or on a different stage of this same
                // set, unless it calls into that stage itself.
                lock(macularEdemaFindingsPresentArr_lockObj) {
                    // The flag is checked again inside the lock because another thread may have
                    // finished the fetch between the outer check and taking the lock. Without this
                    // second check, the value set would be fetched a second time and the field
                    // replaced with a different array instance.
                    if (!macularEdemaFindingsPresentArr_isInit) {
                        // Fetches the macular edema present set by the identifier in the comment
                        // above. If this call throws, the flag below stays false and the lock is
                        // released as the exception leaves the block, so the next caller repeats
                        // the fetch.
                        macularEdemaFindingsPresentArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1320");
                        // The flag is set only after the field has been assigned. The unlocked
                        // outer check depends on that order, so the flag is never true while the
                        // field is still unset.
                        macularEdemaFindingsPresentArr_isInit = true;
                    }
                }
            }
            // Every caller receives the same array instance. A change a caller makes to its slots
            // or items is seen by all later callers, and by any list stage that has not been built
            // yet.
            return macularEdemaFindingsPresentArr;
        }

        public static List<SelectableItem> getMacularEdemaFindingsPresentList()
        {
            // The unsorted List stage has its own flag, so its cache fills separately from the
            // array it reads. It can be empty while the array is already cached.
            if (!macularEdemaFindingsPresentList_isInit) {
                lock(macularEdemaFindingsPresentList_lockObj) {
                    if (!macularEdemaFindingsPresentList_isInit) {
                        // Built from getMacularEdemaFindingsPresent rather than by a new fetch, so
                        // a first call here also fills the array cache if it is empty. That call
                        // takes the array's lock while this list's lock is held. Throughout this
                        // file, locks are only ever taken from a derived stage toward its source,
                        // never the reverse.
                        macularEdemaFindingsPresentList = NORMETOArray.ToList(getMacularEdemaFindingsPresent(), false);
                        macularEdemaFindingsPresentList_isInit = true;
                    }
                }
            }
            // Every call returns the same List instance. Adding, removing or reordering items
            // changes what every later caller sees, and what any sorted stage not yet built starts
            // from.
            return macularEdemaFindingsPresentList;
        }

        public static List<SelectableItem> getMacularEdemaFindingsPresentCodeSortedList()
        {
            // The code-sorted list fills independently of the text-sorted list. Either one may be
            // requested, and built, first.
            if (!macularEdemaFindingsPresentCodeSortedList_isInit) {
                lock(macularEdemaFindingsPresentCodeSortedList_lockObj) {
                    if (!macularEdemaFindingsPresentCodeSortedList_isInit) {
                        // ValneVo.getNewList is applied to the cached unsorted list, and the sort
                        // below then works on the list it returns.
                        macularEdemaFindingsPresentCodeSortedList = ValneVo.getNewList(getMacularEdemaFindingsPresentList());
                        // Sort receives the field by ref, so after this line the field holds
                        // whatever list Sort leaves in it. The order comes from the comparer that
                        // CompareCode() returns.
                        ValneVo.Sort(ref macularEdemaFindingsPresentCodeSortedList, (CompareCode()));
                        // The flag is set only after both the copy and the sort have finished. A
                        // caller that passes the outer check is therefore handed the finished,
                        // sorted list.
                        macularEdemaFindingsPresentCodeSortedList_isInit = true;
                    }
                }
            }
            // Returns the same sorted instance to every caller. Later calls take no lock.
            return macularEdemaFindingsPresentCodeSortedList;
        }

        public static List<SelectableItem> getMacularEdemaFindingsPresentDescSortedList()
        {
            // Mirrors the code-sorted stage, with its own flag and lock. A caller holding the
            // code-sorted list does not block this stage.
            if (!macularEdemaFindingsPresentDescSortedList_isInit) {
                lock(macularEdemaFindingsPresentDescSortedList_lockObj) {
                    if (!macularEdemaFindingsPresentDescSortedList_isInit) {
                        // Reads the same unsorted list as the code-sorted stage. Both sorted
                        // stages fill their caches from that shared input.
                        macularEdemaFindingsPresentDescSortedList = ValneVo.getNewList(getMacularEdemaFindingsPresentList());
                        // The only difference from the code-sorted stage is the comparer, here the
                        // one from CompareText().
                        ValneVo.Sort(ref macularEdemaFindingsPresentDescSortedList, (CompareText()));
                        macularEdemaFindingsPresentDescSortedList_isInit = true;
                    }
                }
            }
            return macularEdemaFindingsPresentDescSortedList;
        }

        /// <summary>
        /// The array form of the text-sorted list is cached in its own field. Later calls return it
        /// without converting the list again.
        /// </summary>
        public static SelectableItem[] getMacularEdemaFindingsPresentDescSortedArr()
        {
            if (!macularEdemaFindingsPresentDescSortedArr_isInit) {
                lock(macularEdemaFindingsPresentDescSortedArr_lockObj) {
                    if (!macularEdemaFindingsPresentDescSortedArr_isInit) {
                        // Converting the list first fills the text-sorted list, and through it the
                        // unsorted list and the source array, if they are empty. On a first call
                        // with nothing cached, four locks are taken in order: this array's, the
                        // text-sorted list's, the unsorted list's and the source array's. The
                        // fetch runs, then each stage is assigned and flagged on the way back out.
                        macularEdemaFindingsPresentDescSortedArr = ValneVo.ToArray(getMacularEdemaFindingsPresentDescSortedList());
                        macularEdemaFindingsPresentDescSortedArr_isInit = true;
                    }
                }
            }
            // After the first successful build, this returns the cached array after a single flag
            // check and no locking.
            return macularEdemaFindingsPresentDescSortedArr;
        }

        /* -------------------------
         * MACULAR EDEMA FINDINGS ABSENT
         * -------------------------
         */
        // 2.16.840.1.113883.3.526.3.1284 - eCQM Update 2019-05-01
        public static SelectableItem[] getMacularEdemaFindingsAbsentArr()
        {
            // The absent set has its own flags, fields and locks, separate from the present set.
            // Building one never blocks on the other.
            if (!macularEdemaFindingsAbsentArr_isInit) {
                lock(macularEdemaFindingsAbsentArr_lockObj) {
                    if (!macularEdemaFindingsAbsentArr_isInit) {
                        // Fetched by the absent identifier in the comment above. A throw here
                        // leaves this set's flag false so a later call retries, exactly as for the
                        // present set.
                        macularEdemaFindingsAbsentArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1284");
                        macularEdemaFindingsAbsentArr_isInit = true;
                    }
                }
            }
            // The same instance goes to every caller, and the list stages below are built from it.
            return macularEdemaFindingsAbsentArr;
        }

        public static List<SelectableItem> getMacularEdemaFindingsAbsentList()
        {
            if (!macularEdemaFindingsAbsentList_isInit) {
                lock(macularEdemaFindingsAbsentList_lockObj) {
                    if (!macularEdemaFindingsAbsentList_isInit) {
                        // Chains to getMacularEdemaFindingsAbsentArr, so a first call here also
                        // triggers the fetch if the array is not yet cached.
                        macularEdemaFindingsAbsentList = NORMETOArray.ToList(getMacularEdemaFindingsAbsentArr(), false);
                        macularEdemaFindingsAbsentList_isInit = true;
                    }
                }
            }
            return macularEdemaFindingsAbsentList;
        }

        public static List<SelectableItem> getMacularEdemaFindingsAbsentCodeSortedList()
        {
            if (!macularEdemaFindingsAbsentCodeSortedList_isInit) {
                lock(macularEdemaFindingsAbsentCodeSortedList_lockObj) {
                    if (!macularEdemaFindingsAbsentCodeSortedList_isInit) {
                        // The copy and the code sort run inside this stage's lock, so at most one
                        // thread builds this list.
                        macularEdemaFindingsAbsentCodeSortedList = ValneVo.getNewList(getMacularEdemaFindingsAbsentList());
                        // As with the other code-sorted stages, Sort may replace the field through
                        // ref. The field is read only after this line.
                        ValneVo.Sort(ref macularEdemaFindingsAbsentCodeSortedList, (CompareCode()));
                        macularEdemaFindingsAbsentCodeSortedList_isInit = true;
                    }
                }
            }
            return macularEdemaFindingsAbsentCodeSortedList;
        }

        public static List<SelectableItem> getMacularEdemaFindingsAbsentDescSortedList()
        {
            if (!macularEdemaFindingsAbsentDescSortedList_isInit) {
                lock(macularEdemaFindingsAbsentDescSortedList_lockObj) {
                    if (!macularEdemaFindingsAbsentDescSortedList_isInit) {
                        // Reads the same cached unsorted absent list that the code-sorted stage
                        // reads.
                        macularEdemaFindingsAbsentDescSortedList = ValneVo.getNewList(getMacularEdemaFindingsAbsentList());
                        // Ordered with CompareText(), which is what separates this stage from the
                        // code-sorted stage of the same set.
                        ValneVo.Sort(ref macularEdemaFindingsAbsentDescSortedList, (CompareText()));
                        macularEdemaFindingsAbsentDescSortedList_isInit = true;
                    }
                }
            }
            return macularEdemaFindingsAbsentDescSortedList;
        }

        public static SelectableItem[] getMacularEdemaFindingsAbsentDescSortedArr()
        {
            if (!macularEdemaFindingsAbsentDescSortedArr_isInit) {
                lock(macularEdemaFindingsAbsentDescSortedArr_lockObj) {
                    if (!macularEdemaFindingsAbsentDescSortedArr_isInit) {
                        // Converts the text-sorted absent list, building it and every stage before
                        // it first if needed.
                        macularEdemaFindingsAbsentDescSortedArr = ValneVo.ToArray(getMacularEdemaFindingsAbsentDescSortedList());
                        macularEdemaFindingsAbsentDescSortedArr_isInit = true;
                    }
                }
            }
            // Returns the cached text-sorted absent array.
            return macularEdemaFindingsAbsentDescSortedArr;
        }

        /* -------------------------
         * SEVERITY OF RETINOPATHY
         * -------------------------
         */
        // 2.16.840.1.113883.3.526.3.1283 - eCQM Update 2018-05-01
        public static SelectableItem[] getSeverityOfRetinopathyArr()
        {
            // The retinopathy severity stages follow the same double-checked pattern as the
            // macular edema sets, with fields and locks of their own.
            if (!severityOfRetinopathyArr_isInit) {
                lock(severityOfRetinopathyArr_lockObj) {
                    if (!severityOfRetinopathyArr_isInit) {
                        // Fetched by the identifier in the comment above. This set is separate
                        // from the written-out set in getSeverityOfRetinopathyOldArr further down,
                        // and the two share no cache.
                        severityOfRetinopathyArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1283");
                        severityOfRetinopathyArr_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyArr;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyList()
        {
            if (!severityOfRetinopathyList_isInit) {
                lock(severityOfRetinopathyList_lockObj) {
                    if (!severityOfRetinopathyList_isInit) {
                        // Built from the fetched severity array, so a first call here triggers the
                        // fetch if it has not run yet.
                        severityOfRetinopathyList = NORMETOArray.ToList(getSeverityOfRetinopathyArr(), false);
                        severityOfRetinopathyList_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyList;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyCodeSortedList()
        {
            if (!severityOfRetinopathyCodeSortedList_isInit) {
                lock(severityOfRetinopathyCodeSortedList_lockObj) {
                    if (!severityOfRetinopathyCodeSortedList_isInit) {
                        // Takes the severity list through ValneVo.getNewList, then sorts the
                        // result held in this stage's field.
                        severityOfRetinopathyCodeSortedList = ValneVo.getNewList(getSeverityOfRetinopathyList());
                        // Sorted with CompareCode() and flagged only after the sort returns.
                        ValneVo.Sort(ref severityOfRetinopathyCodeSortedList, (CompareCode()));
                        severityOfRetinopathyCodeSortedList_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyCodeSortedList;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyDescSortedList()
        {
            if (!severityOfRetinopathyDescSortedList_isInit) {
                lock(severityOfRetinopathyDescSortedList_lockObj) {
                    if (!severityOfRetinopathyDescSortedList_isInit) {
                        // Starts from the same unsorted severity list as the code-sorted stage.
                        severityOfRetinopathyDescSortedList = ValneVo.getNewList(getSeverityOfRetinopathyList());
                        // Sorted with CompareText(), and cached apart from the code-sorted stage.
                        ValneVo.Sort(ref severityOfRetinopathyDescSortedList, (CompareText()));
                        severityOfRetinopathyDescSortedList_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyDescSortedList;
        }

        public static SelectableItem[] getSeverityOfRetinopathyDescSortedArr()
        {
            if (!severityOfRetinopathyDescSortedArr_isInit) {
                lock(severityOfRetinopathyDescSortedArr_lockObj) {
                    if (!severityOfRetinopathyDescSortedArr_isInit) {
                        // Builds the array from the text-sorted severity list, filling that list
                        // and the stages before it on first use.
                        severityOfRetinopathyDescSortedArr = ValneVo.ToArray(getSeverityOfRetinopathyDescSortedList());
                        severityOfRetinopathyDescSortedArr_isInit = true;
                    }
                }
            }
            // Every caller gets the same cached severity array.
            return severityOfRetinopathyDescSortedArr;
        }

        public static SelectableItem[] getSeverityOfRetinopathyOldArr()
        {
            // This set is written out in code rather than fetched, so it does not depend on
            // getCqmValueSetCodeArr. It still uses a flag and lock of its own.
            if (!severityOfRetinopathyOldArr_isInit) {
                lock(severityOfRetinopathyOldArr_lockObj) {
                    if (!severityOfRetinopathyOldArr_isInit) {
                        // The first entry pairs the code NA with None. Codes 312903003, 312904009
                        // and 312905005 each appear twice, once plain and once ending in
                        // (disorder). A lookup by code can therefore match two items, and callers
                        // picking by code get whichever match they reach first.
                        severityOfRetinopathyOldArr = new SelectableItem[]{new SelectableItem("NA", "None"), new SelectableItem("193349004", "Preproliferative diabetic retinopathy"), new SelectableItem("312903003", "Mild non-proliferative diabetic retinopathy"), new SelectableItem("312904009", "Moderate nonproliferative diabetic retinopathy"), new SelectableItem("312905005", "Severe nonproliferative diabetic retinopathy"), new SelectableItem("390834004", "Nonproliferative diabetic retinopathy"), new SelectableItem("408411003", "On examination - right eye preproliferative diabetic retinopathy"), new SelectableItem("408412005", "On examination - left eye preproliferative diabetic retinopathy"), new SelectableItem("312903003", "Mild non-proliferative diabetic retinopathy (disorder)"), new SelectableItem("312904009", "Moderate nonproliferative diabetic retinopathy (disorder)"), new SelectableItem("312905005", "Severe nonproliferative diabetic retinopathy (disorder)"), new SelectableItem("399876000", "Very severe nonproliferative diabetic retinopathy (disorder)"), new SelectableItem("59276001", "Proliferative diabetic retinopathy (disorder)")};
                        // The flag is set after the array is assigned, as in the fetched sets.
                        // Because nothing here can throw, the first call always completes
                        // initialization.
                        severityOfRetinopathyOldArr_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyOldArr;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyOldList()
        {
            if (!severityOfRetinopathyOldList_isInit) {
                lock(severityOfRetinopathyOldList_lockObj) {
                    if (!severityOfRetinopathyOldList_isInit) {
                        // Built from the written-out array above, so the NA entry and both copies
                        // of each repeated code carry into this list.
                        severityOfRetinopathyOldList = NORMETOArray.ToList(getSeverityOfRetinopathyOldArr(), false);
                        severityOfRetinopathyOldList_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyOldList;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyOldCodeSortedList()
        {
            if (!severityOfRetinopathyOldCodeSortedList_isInit) {
                lock(severityOfRetinopathyOldCodeSortedList_lockObj) {
                    if (!severityOfRetinopathyOldCodeSortedList_isInit) {
                        // Copies and then sorts the written-out list, following the same steps as
                        // the fetched sets.
                        severityOfRetinopathyOldCodeSortedList = ValneVo.getNewList(getSeverityOfRetinopathyOldList());
                        // CompareCode() orders this copy. How the NA code and the numeric codes
                        // compare is up to that comparer.
                        ValneVo.Sort(ref severityOfRetinopathyOldCodeSortedList, (CompareCode()));
                        severityOfRetinopathyOldCodeSortedList_isInit = true;
                    }
                }
            }
            return severityOfRetinopathyOldCodeSortedList;
        }

        public static List<SelectableItem> getSeverityOfRetinopathyOldDescSortedList()
        {
            if (!severityOfRetinopathyOldDescSortedList_isInit) {
                lock(severityOfRetinopathyOldDescSortedList_lockObj) {
                    if (!severityOfRetinopathyOldDescSortedList_isInit) {
                        // Reads the same unsorted written-out list as the code-sorted stage,
                        // keeping a separate field and flag.
                        severityOfRetinopathyOldDescSortedList = ValneVo.getNewList(getSeverityOfRetinopathyOldList());
                        // Sorted with CompareText(). The plain and (disorder) descriptions of a
                        // repeated code are separate strings, so both stay in the list.
                        ValneVo.Sort(ref severityOfRetinopathyOldDescSortedList, (CompareText()));
                        severityOfRetinopathyOldDescSortedList_isInit = true;
                    }
                }
            }
            // Returns the cached text-sorted list of the written-out set.
            return severityOfRetinopathyOldDescSortedList;
        }

        /* -------------------------
         * NUTRITION COUNSELING
         * -------------------------
         */
        // 2.16.840.1.113883.3.464.1003.195.12.1003 - eCQM Update 2018-05-01
        public static SelectableItem[] getNutritionCounselingArr()
        {
            // The nutrition counseling set follows the same staged, double-checked caching as
            // every fetched set in this file.
            if (!nutritionCounselingArr_isInit) {
                lock(nutritionCounselingArr_lockObj) {
                    if (!nutritionCounselingArr_isInit) {
                        // Fetched once by the identifier in the comment above. If the fetch
                        // throws, this flag stays false and the next call runs it again.
                        nutritionCounselingArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.195.12.1003");
                        nutritionCounselingArr_isInit = true;
                    }
                }
            }
            return nutritionCounselingArr;
        }

        public static List<SelectableItem> getNutritionCounselingList()
        {
            if (!nutritionCounselingList_isInit) {
                lock(nutritionCounselingList_lockObj) {
                    if (!nutritionCounselingList_isInit) {
                        // Built from getNutritionCounselingArr, so the first call to any nutrition
                        // stage starts the fetch if needed.
                        nutritionCounselingList = NORMETOArray.ToList(getNutritionCounselingArr(), false);
                        nutritionCounselingList_isInit = true;
                    }
                }
            }
            return nutritionCounselingList;
        }

        public static List<SelectableItem> getNutritionCounselingCodeSortedList()
        {
            if (!nutritionCounselingCodeSortedList_isInit) {
                lock(nutritionCounselingCodeSortedList_lockObj) {
                    if (!nutritionCounselingCodeSortedList_isInit) {
                        // Copies the shared nutrition list, and the sort on the next line works on
                        // that result.
                        nutritionCounselingCodeSortedList = ValneVo.getNewList(getNutritionCounselingList());
                        // Sorted with CompareCode(). The flag is set after the sort, so callers
                        // receive only the finished list.
                        ValneVo.Sort(ref nutritionCounselingCodeSortedList, (CompareCode()));
                        nutritionCounselingCodeSortedList_isInit = true;
                    }
                }
            }
            return nutritionCounselingCodeSortedList;
        }

        public static List<SelectableItem> getNutritionCounselingDescSortedList()
        {
            if (!nutritionCounselingDescSortedList_isInit) {
                lock(nutritionCounselingDescSortedList_lockObj) {
                    if (!nutritionCounselingDescSortedList_isInit) {
                        // Starts from the same unsorted nutrition list as the code-sorted stage.
                        nutritionCounselingDescSortedList = ValneVo.getNewList(getNutritionCounselingList());
                        // Sorted with CompareText(). This stage and the code-sorted stage never
                        // hold each other's locks.
                        ValneVo.Sort(ref nutritionCounselingDescSortedList, (CompareText()));
                        nutritionCounselingDescSortedList_isInit = true;
                    }
                }
            }
            return nutritionCounselingDescSortedList;
        }

        public static SelectableItem[] getNutritionCounselingDescSortedArr()
        {
            if (!nutritionCounselingDescSortedArr_isInit) {
                lock(nutritionCounselingDescSortedArr_lockObj) {
                    if (!nutritionCounselingDescSortedArr_isInit) {
                        // Converts the text-sorted nutrition list, filling it and the earlier
                        // stages first on a cold start.
                        nutritionCounselingDescSortedArr = ValneVo.ToArray(getNutritionCounselingDescSortedList());
                        nutritionCounselingDescSortedArr_isInit = true;
                    }
                }
            }
            // Returns the same nutrition array on every call after the first.
            return nutritionCounselingDescSortedArr;
        }


        /* -------------------------
         * COUNSELING FOR PHYSICAL ACTIVITY
         * -------------------------
         */
        // 2.16.840.1.113883.3.464.1003.118.12.1035 - eCQM Update 2018-05-01
        public static SelectableItem[] getCounselingForPhysicalActivityArr()
        {
            // Physical activity counseling uses its own flags and locks, so it fills independently
            // of the nutrition set above.
            if (!counselingForPhysicalActivityArr_isInit) {
                lock(counselingForPhysicalActivityArr_lockObj) {
                    if (!counselingForPhysicalActivityArr_isInit) {
                        // Fetched by the identifier in the comment above, and only once per
                        // process unless the fetch throws.
                        counselingForPhysicalActivityArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.118.12.1035");
                        counselingForPhysicalActivityArr_isInit = true;
                    }
                }
            }
            return counselingForPhysicalActivityArr;
        }

        public static List<SelectableItem> getCounselingForPhysicalActivityList()
        {
            if (!counselingForPhysicalActivityList_isInit) {
                lock(counselingForPhysicalActivityList_lockObj) {
                    if (!counselingForPhysicalActivityList_isInit) {
                        // Chains to getCounselingForPhysicalActivityArr and takes that array's
                        // lock while holding this one, in the same derived-to-source order as the
                        // rest of the file.
                        counselingForPhysicalActivityList = NORMETOArray.ToList(getCounselingForPhysicalActivityArr(), false);
                        counselingForPhysicalActivityList_isInit = true;
                    }
                }
            }
            return counselingForPhysicalActivityList;
        }

        public static List<SelectableItem> getCounselingForPhysicalActivityCodeSortedList()
        {
            if (!counselingForPhysicalActivityCodeSortedList_isInit) {
                lock(counselingForPhysicalActivityCodeSortedList_lockObj) {
                    if (!counselingForPhysicalActivityCodeSortedList_isInit) {
                        // Takes the physical activity list through ValneVo.getNewList before
                        // sorting.
                        counselingForPhysicalActivityCodeSortedList = ValneVo.getNewList(getCounselingForPhysicalActivityList());
                        // CompareCode() orders the result, and the ref parameter lets Sort leave a
                        // different list in the field.
                        ValneVo.Sort(ref counselingForPhysicalActivityCodeSortedList, (CompareCode()));
                        counselingForPhysicalActivityCodeSortedList_isInit = true;
                    }
                }
            }
            return counselingForPhysicalActivityCodeSortedList;
        }

        public static List<SelectableItem> getCounselingForPhysicalActivityDescSortedList()
        {
            if (!counselingForPhysicalActivityDescSortedList_isInit) {
                lock(counselingForPhysicalActivityDescSortedList_lockObj) {
                    if (!counselingForPhysicalActivityDescSortedList_isInit) {
                        // Reads the same unsorted physical activity list as the code-sorted stage.
                        counselingForPhysicalActivityDescSortedList = ValneVo.getNewList(getCounselingForPhysicalActivityList());
                        // Sorted with CompareText() and flagged only after the sort returns.
                        ValneVo.Sort(ref counselingForPhysicalActivityDescSortedList, (CompareText()));
                        counselingForPhysicalActivityDescSortedList_isInit = true;
                    }
                }
            }
            return counselingForPhysicalActivityDescSortedList;
        }

        public static SelectableItem[] getCounselingForPhysicalActivityDescSortedArr()
        {
            if (!counselingForPhysicalActivityDescSortedArr_isInit) {
                lock(counselingForPhysicalActivityDescSortedArr_lockObj) {
                    if (!counselingForPhysicalActivityDescSortedArr_isInit) {
                        // Converts the text-sorted physical activity list, which is built first if
                        // it is not yet cached.
                        counselingForPhysicalActivityDescSortedArr = ValneVo.ToArray(getCounselingForPhysicalActivityDescSortedList());
                        counselingForPhysicalActivityDescSortedArr_isInit = true;
                    }
                }
            }
            // Every caller shares this array, so changing its slots changes what later callers
            // read.
            return counselingForPhysicalActivityDescSortedArr;
        }

        /* -------------------------
         * MEDICAL REASON
         * -------------------------
         */
        // 2.16.840.1.113883.3.526.3.1007 - eCQM Update 2018-05-01
        public static SelectableItem[] getMedicalReasonArr()
        {
            // The medical reason set repeats the staged caching pattern with fields and locks of
            // its own.
            if (!medicalReasonArr_isInit) {
                lock(medicalReasonArr_lockObj) {
                    if (!medicalReasonArr_isInit) {
                        // Fetched by the identifier in the comment above.
                        medicalReasonArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1007");
                        medicalReasonArr_isInit = true;
                    }
                }
            }
            return medicalReasonArr;
        }

        public static List<SelectableItem> getMedicalReasonList()
        {
            if (!medicalReasonList_isInit) {
                lock(medicalReasonList_lockObj) {
                    if (!medicalReasonList_isInit) {
                        // Built from the cached medical reason array, which is fetched first on a
                        // cold start.
                        medicalReasonList = NORMETOArray.ToList(getMedicalReasonArr(), false);
                        medicalReasonList_isInit = true;
                    }
                }
            }
            return medicalReasonList;
        }

        public static List<SelectableItem> getMedicalReasonCodeSortedList()
        {
            if (!medicalReasonCodeSortedList_isInit) {
                lock(medicalReasonCodeSortedList_lockObj) {
                    if (!medicalReasonCodeSortedList_isInit) {
                        // Copies the medical reason list, and the next line sorts that result.
                        medicalReasonCodeSortedList = ValneVo.getNewList(getMedicalReasonList());
                        // Sorted with CompareCode(), then flagged once sorting is done.
                        ValneVo.Sort(ref medicalReasonCodeSortedList, (CompareCode()));
                        medicalReasonCodeSortedList_isInit = true;
                    }
                }
            }
            return medicalReasonCodeSortedList;
        }

        public static List<SelectableItem> getMedicalReasonDescSortedList()
        {
            if (!medicalReasonDescSortedList_isInit) {
                lock(medicalReasonDescSortedList_lockObj) {
                    if (!medicalReasonDescSortedList_isInit) {
                        // Starts from the same unsorted medical reason list as the code-sorted
                        // stage.
                        medicalReasonDescSortedList = ValneVo.getNewList(getMedicalReasonList());
                        // Sorted with CompareText(), independently of the code-sorted stage.
                        ValneVo.Sort(ref medicalReasonDescSortedList, (CompareText()));
                        medicalReasonDescSortedList_isInit = true;
                    }
                }
            }
            return medicalReasonDescSortedList;
        }

        public static SelectableItem[] getMedicalReasonDescSortedArr()
        {
            if (!medicalReasonDescSortedArr_isInit) {
                lock(medicalReasonDescSortedArr_lockObj) {
                    if (!medicalReasonDescSortedArr_isInit) {
                        // Building this array fills the text-sorted list, the unsorted list and
                        // the source array first, in that order of calls.
                        medicalReasonDescSortedArr = ValneVo.ToArray(getMedicalReasonDescSortedList());
                        medicalReasonDescSortedArr_isInit = true;
                    }
                }
            }
            // Returns the cached medical reason array without taking a lock once it is built.
            return medicalReasonDescSortedArr;
        }

        /* -------------------------
        * PATIENT REASON
        * -------------------------
        */
        // 2.16.840.1.113883.3.526.3.1008 - eCQM Update 2018-05-01
        public static SelectableItem[] getPatientReasonArr()
        {
            // The patient reason set caches a source array and an unsorted list, each with its own
            // flag and lock.
            if (!patientReasonArr_isInit) {
                lock(patientReasonArr_lockObj) {
                    if (!patientReasonArr_isInit) {
                        // Fetched by the identifier in the comment above. A throw leaves the flag
                        // false, so a later call retries.
                        patientReasonArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1008");
                        patientReasonArr_isInit = true;
                    }
                }
            }
            return patientReasonArr;
        }

        public static List<SelectableItem> getPatientReasonList()
        {
            if (!patientReasonList_isInit) {
                lock(patientReasonList_lockObj) {
                    if (!patientReasonList_isInit) {
                        // Built from getPatientReasonArr, so a first call here also performs the
                        // fetch.
                        patientReasonList = NORMETOArray.ToList(getPatientReasonArr(), false);
                        patientReasonList_isInit = true;
                    }
                }
            }
            // Returns the same patient reason List instance to every caller.
            return patientReasonList;
        }

        /* -------------------------
         * INDICATES THAT THE PATIENT DECLINED
         * -------------------------
         */
        // 2.16.840.1.113883.3.526.3.1582 - eCQM Update 2018-05-01
        public static SelectableItem[] getPatientDeclinedArr()
        {
            // The patient declined set follows the same two-stage pattern as the patient reason
            // set.
            if (!patientDeclinedArr_isInit) {
                lock(patientDeclinedArr_lockObj) {
                    if (!patientDeclinedArr_isInit) {
                        // Fetched by the identifier in the comment above, once, unless the fetch
                        // throws.
                        patientDeclinedArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1582");
                        patientDeclinedArr_isInit = true;
                    }
                }
            }
            return patientDeclinedArr;
        }

        public static List<SelectableItem> getPatientDeclinedList()
        {
            if (!patientDeclinedList_isInit) {
                lock(patientDeclinedList_lockObj) {
                    if (!patientDeclinedList_isInit) {
                        // Built from getPatientDeclinedArr, taking that array's lock inside this
                        // list's lock.
                        patientDeclinedList = NORMETOArray.ToList(getPatientDeclinedArr(), false);
                        patientDeclinedList_isInit = true;
                    }
                }
            }
            // Every caller receives this one cached list, so edits made through it persist for all
            // later callers.
            return patientDeclinedList;
        }
    }
}
