/*
 * Lazily builds shared static collections of SelectableItem entries and caches them: referral
 * types, consultation report types, a retinal or dilated eye exam set, vital signs, pain qualities
 * and imaging procedures, each in code or text order, as a list or an array. Every cached getter
 * follows one pattern: an unlocked check of its flag, a lock on its own object, a second check,
 * then build, sort and set the flag. Derived collections call the getters of the collections they
 * come from, so a first call can fill a whole chain of caches. Some sources are value sets fetched
 * by identifier through getCqmValueSetCodeArr; others are hardcoded arrays in properties that
 * build a new array on every read. Once built, a cached collection is one instance handed to every
 * caller.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

namespace normeto.opti.utilities
{
    public partial class SelectableItem: SelectableObject, ICloneable
    {
        /// <summary>
        /// Returns the retinal or dilated eye exam set ordered by CompareCode. It is built once
        /// from getRetinalOrDilatedEyeExamAoaList and then reused; every caller gets the same
        /// static list, so changing its contents or order changes what all later callers see.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamAoaCodeSortedList()
        {
            // The outer check lets every call after the first return without taking the lock.
            if (!SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList_isInit)
            {
                lock (SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList_lockObject)
                {
                    // Two threads can both pass the outer check while nothing is built; the one
                    // that enters the lock second finds the flag set here and returns the first
                    // one's list instead of building and sorting again.
                    if (!SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList_isInit)
                    {
                        SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList = ValneVo.getNewList(getRetinalOrDilatedEyeExamAoaList());
                        // Sorting comes before the flag is set. Setting the flag first would let
                        // another caller pass the outer check and return a list that is not yet in
                        // code order.
                        ValneVo.Sort(ref SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList, CompareCode());
                        // If building or sorting throws, this line is never reached, so the flag
                        // stays false and the next call tries again.
                        SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList_isInit = true;
                    }
                }
            }
            return SelectableItem.retinalOrDilatedEyeExamAoaCodeSortedList;
        }

        /// <summary>
        /// Same once-only pattern, ordered by CompareText. The code-sorted and text-sorted lists
        /// are built independently from getRetinalOrDilatedEyeExamAoaList, each with its own flag
        /// and lock, so either can exist without the other.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamAoaDescSortedList()
        {
            if (!SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList_isInit)
            {
                lock (SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList_lockObject)
                {
                    if (!SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList_isInit)
                    {
                        SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList = ValneVo.getNewList(getRetinalOrDilatedEyeExamAoaList());
                        ValneVo.Sort(ref SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList, CompareText());
                        SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList_isInit = true;
                    }
                }
            }
            return SelectableItem.retinalOrDilatedEyeExamAoaDescSortedList;
        }

        /// <summary>
        /// Array form of the text-sorted list. It calls the list getter while still holding its own
        /// lock, so these two locks are always taken array first, then list; code that took them in
        /// the reverse order while holding one could block against this.
        /// </summary>
        public static SelectableItem[] getRetinalOrDilatedEyeExamAoaDescSortedArr()
        {
            if (!SelectableItem.retinalOrDilatedEyeExamAoaDescSortedArr_isInit)
            {
                lock (SelectableItem.retinalOrDilatedEyeExamAoaDescSortedArr_lockObject)
                {
                    if (!SelectableItem.retinalOrDilatedEyeExamAoaDescSortedArr_isInit)
                    {
                        // If the list is already cached this only converts it; otherwise the
                        // nested call builds and sorts it first, so the array is in text order
                        // either way.
                        retinalOrDilatedEyeExamAoaDescSortedArr = ValneVo.ToArray(getRetinalOrDilatedEyeExamAoaDescSortedList());
                        SelectableItem.retinalOrDilatedEyeExamAoaDescSortedArr_isInit = true;
                    }
                }
            }
            return SelectableItem.retinalOrDilatedEyeExamAoaDescSortedArr;
        } 

        /// <summary>
        /// Referral types in code order. On a first call with nothing cached, the chain runs: fetch
        /// the value-set array, convert it to a list, then sort that list with CompareCode.
        /// </summary>
        public static List<SelectableItem> getReferralTypeCodeSortedList()
        {
            if (!SelectableItem.referralTypeCodeSortedList_isInit)
            {
                lock (SelectableItem.referralTypeCodeSortedList_lockObject)
                {
                    if (!SelectableItem.referralTypeCodeSortedList_isInit)
                    {
                        SelectableItem.referralTypeCodeSortedList = NORMETOArray.ToList(getReferralTypeArr(), false);
                        // This sort calls List.Sort directly, while the retinal and consultation
                        // lists go through ValneVo.Sort with ref.
                        SelectableItem.referralTypeCodeSortedList.Sort(CompareCode());
                        SelectableItem.referralTypeCodeSortedList_isInit = true;
                    }
                }
            }
            return SelectableItem.referralTypeCodeSortedList;
        }

        /// <summary>
        /// Text order is derived from the code-sorted list rather than from the array, so building
        /// this list first also builds and caches the code-sorted list and the referral array.
        /// </summary>
        public static List<SelectableItem> getReferralTypeTextSortedList()
        {
            if (!SelectableItem.referralTypeTextSortedList_isInit)
            {
                lock (SelectableItem.referralTypeTextSortedList_lockObject)
                {
                    if (!SelectableItem.referralTypeTextSortedList_isInit)
                    {
                        // The code-sorted list must keep code order for its own callers, so the
                        // list that gets sorted by text is the one getNewList returns here.
                        SelectableItem.referralTypeTextSortedList = ValneVo.getNewList(getReferralTypeCodeSortedList());
                        SelectableItem.referralTypeTextSortedList.Sort(CompareText());
                        SelectableItem.referralTypeTextSortedList_isInit = true;
                    }
                }
            }
            return SelectableItem.referralTypeTextSortedList;
        }

        /// <summary>
        /// Top of the referral chain. A first call here fills all four referral caches in order:
        /// the value-set array, the code-sorted list, the text-sorted list, then this array. Each
        /// inner getter takes its own lock while the outer ones are still held.
        /// </summary>
        public static SelectableItem[] getReferralTypeTextSortedArray()
        {
            if (!SelectableItem.referralTypeTextSortedArray_isInit)
            {
                lock (SelectableItem.referralTypeTextSortedArray_lockObject)
                {
                    if (!SelectableItem.referralTypeTextSortedArray_isInit)
                    {
                        SelectableItem.referralTypeTextSortedArray = ValneVo.ToArray(getReferralTypeTextSortedList());
                        SelectableItem.referralTypeTextSortedArray_isInit = true;
                    }
                }
            }
            // Unlike the other getters this returns the field without the class prefix; inside the
            // class both name the same static.
            return referralTypeTextSortedArray;
        }

        /// <summary>
        /// Fetches the referral value set once by its identifier; every later call returns the same
        /// array instance.
        /// </summary>
        public static SelectableItem[] getReferralTypeArr()
        {
            if (!SelectableItem.referralTypeArr_isInit)
            {
                lock (SelectableItem.referralTypeArr_lockObj)
                {
                    if (!SelectableItem.referralTypeArr_isInit)
                    {
                        // Whatever the fetch returns is cached, a null result included, and the
                        // flag then stops any further fetch. An exception leaves the flag false,
                        // so the next call fetches again.
                        SelectableItem.referralTypeArr = SelectableItem.getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.101.12.1046");
                        SelectableItem.referralTypeArr_isInit = true;
                    }
                }
            }
            return SelectableItem.referralTypeArr;
        }

        /// <summary>
        /// Consultation report types from their own value set, cached in the same way as the
        /// referral array.
        /// </summary>
        public static SelectableItem[] getConsultationReportTypeArr()
        {
            if (!SelectableItem.consultationReportTypeArr_isInit)
            {
                lock (consultationReportTypeArr_lockObj)
                {
                    if (!SelectableItem.consultationReportTypeArr_isInit)
                    {
                        SelectableItem.consultationReportTypeArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.121.12.1006");
                        SelectableItem.consultationReportTypeArr_isInit = true;
                    }
                }
            }
            return consultationReportTypeArr;
        }

        /// <summary>
        /// Unsorted list in the order the value-set array holds; both sorted consultation lists
        /// start from it, so it and the array are built as a side effect of either.
        /// </summary>
        public static List<SelectableItem> getConsultationReportTypeList()
        {
            if (!SelectableItem.consultationReportTypeList_isInit)
            {
                lock (consultationReportTypeList_lockObj)
                {
                    if (!SelectableItem.consultationReportTypeList_isInit)
                    {
                        SelectableItem.consultationReportTypeList = NORMETOArray.ToList(getConsultationReportTypeArr(), false);
                        SelectableItem.consultationReportTypeList_isInit = true;
                    }
                }
            }
            return consultationReportTypeList;
        }
        /// <summary>
        /// Code-ordered consultation list. The list from getNewList is what gets sorted, leaving
        /// the unsorted list available to the text-sorted getter.
        /// </summary>
        public static List<SelectableItem> getConsultationReportTypeCodeSortedList()
        {
            if (!SelectableItem.consultationReportTypeCodeSortedList_isInit)
            {
                lock (consultationReportTypeCodeSortedList_lockObj)
                {
                    if (!SelectableItem.consultationReportTypeCodeSortedList_isInit)
                    {
                        SelectableItem.consultationReportTypeCodeSortedList = ValneVo.getNewList(getConsultationReportTypeList());
                        ValneVo.Sort(ref SelectableItem.consultationReportTypeCodeSortedList, CompareCode());
                        SelectableItem.consultationReportTypeCodeSortedList_isInit = true;
                    }
                }
            }
            return consultationReportTypeCodeSortedList;
        }

        /// <summary>
        /// Text-ordered counterpart. Its flag and lock are named
        /// consultationReportTypeDescSorted_isInit and
        /// consultationReportTypeDescSorted_listLockObj, which do not follow the field name, so
        /// edits must keep the right flag paired with this field.
        /// </summary>
        public static List<SelectableItem> getConsultationReportTypeDescSortedList()
        {
            if (!SelectableItem.consultationReportTypeDescSorted_isInit)
            {
                lock (consultationReportTypeDescSorted_listLockObj)
                {
                    if (!SelectableItem.consultationReportTypeDescSorted_isInit)
                    {
                        SelectableItem.consultationReportTypeDescSortedList = ValneVo.getNewList(getConsultationReportTypeList());
                        ValneVo.Sort(ref SelectableItem.consultationReportTypeDescSortedList, CompareText());
                        SelectableItem.consultationReportTypeDescSorted_isInit = true;
                    }
                }
            }
            return consultationReportTypeDescSortedList;
        }

        /// <summary>
        /// Array of the text-ordered list. A first call takes locks in this order: this array, the
        /// text-sorted list, the unsorted list, then the value-set array.
        /// </summary>
        public static SelectableItem[] getConsultationReportTypeDescSortedArr()
        {
            if (!SelectableItem.consultationReportTypeDescSortedArr_isInit)
            {
                lock (consultationReportTypeDescSortedArr_lockObj)
                {
                    if (!SelectableItem.consultationReportTypeDescSortedArr_isInit)
                    {
                        SelectableItem.consultationReportTypeDescSortedArr = ValneVo.ToArray(getConsultationReportTypeDescSortedList());
                        SelectableItem.consultationReportTypeDescSortedArr_isInit = true;
                    }
                }
            }
            return consultationReportTypeDescSortedArr;
        }

        /// <summary>
        /// Builds a new array of 20 entries on every read, each with a code, text, the shared
        /// system identifier and an integer. The integer is shared across related entries: the
        /// three blood pressure entries all carry 3, the three percentile entries 8, the three
        /// oxygen entries 2, both BMI entries 7, and both weight entries 6.
        /// </summary>
        public static SelectableItem[] vitalsign
        {
            get
            {
                // The same system identifier is given to every entry in this array.
                string cqmSystem = "2.16.840.1.113883.6.1";
                
                SelectableItem[] s = new SelectableItem[]
                {
                    // II.A.2.d. Body Mass Index
                    new SelectableItem("59574-4", "Body Mass Index", cqmSystem, 7),
                    // II.A.2.d. Body Temperature
                    new SelectableItem("8310-5", "Body Temperature", cqmSystem, 4),
                    // II.A.2.d. Heart Rate
                    new SelectableItem("8867-4", "Heart Rate", cqmSystem, 1),
                    // II.A.2.d. O2 % BldC Oximetry
                    new SelectableItem("2710-2", "O2 % BldC Oximetry", cqmSystem, 2),
                    // II.A.2.d. Respiratory Rate
                    new SelectableItem("9279-1", "Respiratory Rate", cqmSystem, 0),
                    // II.A.2.d. Weight Measured
                    new SelectableItem("3141-9", "Weight Measured", cqmSystem, 6),
                    // II.A.2.d. Inhaled Oxygen Concentration
                    new SelectableItem("3150-0", "Inhaled Oxygen Concentration", cqmSystem, 2),
                    // II.A.2.d. Vital signs
                    new SelectableItem("8716-3", "Vital signs", cqmSystem, 9),
                    // II.A.2.d. Oxygen saturation in Arterial blood by Pulse oximetry
                    new SelectableItem("59408-5", "Oxygen saturation in Arterial blood by Pulse oximetry", cqmSystem, 2),
                    // II.A.2.d. Body height
                    new SelectableItem("8302-2", "Body height", cqmSystem, 5),
                    // II.A.2.d. Body height --lying
                    new SelectableItem("8306-3", "Body height --lying", cqmSystem, 5),
                    // II.A.2.d. Head Occipital-frontal circumference by Tape measure
                    new SelectableItem("8287-5", "Head Occipital-frontal circumference by Tape measure", cqmSystem, 5),
                    // II.A.2.d. Body weight
                    new SelectableItem("29463-7", "Body weight", cqmSystem, 6),
                    // II.A.2.d. Body mass index(BMI) [Ratio]
                    new SelectableItem("39156-5", "Body mass index(BMI) [Ratio]", cqmSystem, 7),
                    // III.A.2. Blood pressure systolic and diastolic
                    new SelectableItem("55284-4", "Blood pressure systolic and diastolic", cqmSystem, 3),
                    // III.A.2. Systolic blood pressure
                   new SelectableItem("8480-6", "Systolic blood pressure", cqmSystem, 3),
                    // III.A.2. Diastolic blood pressure
                   new SelectableItem("8462-4", "Diastolic blood pressure", cqmSystem, 3),
                   // II.A.2.d.Pediatric weight for height
                    new SelectableItem("59576-9", "BMI Percentile", cqmSystem, 8),
                    new SelectableItem("77606-2", "Weight for Length Percentile", cqmSystem, 8),
                    new SelectableItem("8289-1", "Head Occipital-frontal Circumference Percentile", cqmSystem, 8)
                };
                // Because each read returns a fresh array, a caller may alter it without affecting
                // other reads; each cached list below captures a single read.
                return s;
            }
        }

        /// <summary>
        /// Code-ordered vital signs, built once from one read of vitalsign. Entries edited in the
        /// initializer above appear here the first time this runs; after that the cached list is
        /// returned.
        /// </summary>
        public static List<SelectableItem> getVitalsignCodeSortedList()
        {
            if (!SelectableItem.vitalsignCodeSortedList_isInit)
            {
                lock (vitalsignCodeSortedList_lockObj)
                {
                    if (!SelectableItem.vitalsignCodeSortedList_isInit)
                    {
                        // The property is read here while the lock is held, so the array it builds
                        // is created only by the thread that wins the second check.
                        SelectableItem.vitalsignCodeSortedList = NORMETOArray.ToList(vitalsign, false);
                        ValneVo.Sort(ref SelectableItem.vitalsignCodeSortedList, CompareCode());
                        SelectableItem.vitalsignCodeSortedList_isInit = true;
                    }
                }
            }
            return vitalsignCodeSortedList;
        }

        /// <summary>
        /// Text order is built from its own read of vitalsign, not from the code-sorted list, so an
        /// entry appearing in both lists is two distinct objects.
        /// </summary>
        public static List<SelectableItem> getVitalsignTextSortedList()
        {
            if (!SelectableItem.vitalsignTextSortedList_isInit)
            {
                lock (vitalsignTextSortedList_lockObj)
                {
                    if (!SelectableItem.vitalsignTextSortedList_isInit)
                    {
                        SelectableItem.vitalsignTextSortedList = NORMETOArray.ToList(vitalsign, false);
                        ValneVo.Sort(ref SelectableItem.vitalsignTextSortedList, CompareText());
                        SelectableItem.vitalsignTextSortedList_isInit = true;
                    }
                }
            }
            return vitalsignTextSortedList;
        }

        /// <summary>
        /// Six pain quality entries built with the three-argument constructor, which omits the
        /// integer the vital signs pass; a new array on every read.
        /// </summary>
        public static SelectableItem[] painquality
        {
            get
            {
                string cqmSystem = "2.16.840.1.113883.6.96";
                SelectableItem[] s = new SelectableItem[]
                {
                    // III.A.2.b. sharp
                    new SelectableItem("8708008", "sharp", cqmSystem),
                    // III.A.2.b. throbbing
                    new SelectableItem("29695002", "throbbing", cqmSystem),
                    // III.A.2.b. dull
                    new SelectableItem("83644001", "dull", cqmSystem),
                    // III.A.2.b. radiating
                    new SelectableItem("9972008", "radiating", cqmSystem),
                    // III.A.2.b. localized
                    new SelectableItem("112104007", "localized", cqmSystem),
                    // III.A.2.b. worsening
                    new SelectableItem("230993007", "worsening", cqmSystem)
                };
                return s;
            }
        }

        /// <summary>
        /// Code-ordered pain quality list, cached in the same once-only pattern. Its flag, lock and
        /// field are referenced without the class prefix, which names the same statics within this
        /// class.
        /// </summary>
        public static List<SelectableItem> getPainqualityCodeSortedList()
        {
            if (!painqualityCodeSortedList_isInit)
            {
                lock (painqualityCodeSortedList_lockObj)
                {
                    if (!painqualityCodeSortedList_isInit)
                    {
                        // Reads painquality once; later reads of the property create other arrays
                        // that this cached list does not track.
                        painqualityCodeSortedList = NORMETOArray.ToList(painquality, false);
                        ValneVo.Sort(ref painqualityCodeSortedList, CompareCode());
                        painqualityCodeSortedList_isInit = true;
                    }
                }
            }
            return painqualityCodeSortedList;
        }

        /// <summary>
        /// Eight body site entries on the same system identifier as pain qualities; a new array on
        /// every read.
        /// </summary>
        public static SelectableItem[] bodyparts
        {
            get
            {
                string cqmSystem = "2.16.840.1.113883.6.96";
                SelectableItem[] s = new SelectableItem[]
                {
                    // III.A.2.c.
                    new SelectableItem("8966001", "Left eye", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("18944008", "Right eye", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("244486005", "eye", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("265781000", "eyebrow", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("85803001", "eyelash", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("368785007", "eyelashes", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("265782007", "eyelid", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("302549007", "face", cqmSystem)
                };
                return s;
            }
        }

        /// <summary>
        /// 23 imaging procedure entries, written in alphabetical order of their text; a new array
        /// on every read. The comma after the last entry is allowed in a C# array initializer.
        /// </summary>
        public static SelectableItem[] imagingProcedures
        {
            get
            {
                string cqmSystem = "2.16.840.1.113883.6.96";

                SelectableItem[] s = new SelectableItem[]
                {
                    // III.A.2.c.
                    new SelectableItem("312681000", "Bone density scan", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("168731009", "Chest X-Ray", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("87751001", "Cineradiography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("133883001", "Computer assisted image analysis", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("16310003", "Diagnostic ultrasonography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("371571005", "Imaging by body site", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("258174001", "Imaging guidance procedure", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("169123003", "Isotope uptake/excretion studies", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("113091000", "Magnetic resonance imaging", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("169283005", "Medical photography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("168996007", "Miscellaneous imaging procedures", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("108296007", "Nuclear medicine diagnostic procedure on endocrine AND/OR hematopoietic system", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("373205008", "Nuclear medicine imaging procedure", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("82918005", "Positron emission tomography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("363680008", "Radiographic imaging procedure", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("363272006", "Radiologic imaging, special views and positions", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("16278002", "Radiologic supervision and interpretation of procedure", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("303900001", "Radionuclide water and electrolyte study", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("303860003", "Regional nuclear medicine", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("105371005", "Single photon emission computerized tomography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("169096002", "Specific imaging methods", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("40538005", "Thermography", cqmSystem),
                    // III.A.2.c.
                    new SelectableItem("371576000", "Video imaging procedure", cqmSystem),
                };
                return s;
            }
        }

        /// <summary>
        /// Code-ordered imaging procedures, built once from a single read of imagingProcedures.
        /// Since the initializer is in text order, this cache is the one to use when callers need
        /// entries by code.
        /// </summary>
        public static List<SelectableItem> getImagingProceduresCodeSortedList()
        {
            if (!SelectableItem.imagingProceduresCodeSortedList_isInit)
            {
                lock (imagingProceduresCodeSortedList_lockObj)
                {
                    if (!SelectableItem.imagingProceduresCodeSortedList_isInit)
                    {
                        imagingProceduresCodeSortedList = NORMETOArray.ToList(imagingProcedures, false);
                        // The list is sorted in place through ValneVo.Sort by reference before the
                        // flag is set, so a caller that passes the outer check always receives it
                        // in code order.
                        ValneVo.Sort(ref SelectableItem.imagingProceduresCodeSortedList, CompareCode());
                        SelectableItem.imagingProceduresCodeSortedList_isInit = true;
                    }
                }
            }
            return imagingProceduresCodeSortedList;
        }
    }
}
