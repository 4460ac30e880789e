/*
 * Builds lazily cached lists of UCUM unit items and a fixed table of immunization-information
 * sources. Each cached collection is built once behind its own init flag and lock object with a
 * double-checked pattern, then returned as the same instance on later calls. The builders chain:
 * the per-vital-type lists read the code-sorted list, which is built from the text-sorted list,
 * which comes from getUcumArr. getUcumDt also starts from the text-sorted list, so any entry point
 * fills the caches it depends on, and the locks are always taken in that fixed outer-to-inner
 * order.
 */
#region Using

using VelteRix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using static System.Windows.Forms.ListView;

#endregion Using

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        #region immzInf source

        /// <summary>
        /// Each read builds a new array, so a caller that changes an element or item affects only
        /// its own copy; codes run from "00" (new record) to "08", with the rest marking historical
        /// sources.
        /// </summary>
        public static SelectableItem[] immzInfSource
        {
            get
            {
                return new SelectableItem[]
                {
                    new SelectableItem("00", "New immunization record "),
                    new SelectableItem("01", "Historical information - source unspecified "),
                    new SelectableItem("02", "Historical information - from other provider "),
                    new SelectableItem("03", "Historical information - from parent’s written record "),
                    new SelectableItem("04", "Historical information - from parent’s recall "),
                    new SelectableItem("05", "Historical information - from other registry "),
                    new SelectableItem("06", "Historical information - from birth certificate "),
                    new SelectableItem("07", "Historical information - from school record "),
                    new SelectableItem("08", "Historical information - from public agency"),
                };
            }
        }

        #endregion immzInf source

        #region Vital Signs UCUM Sorted Lists

        /// <summary>
        /// Returns the text-sorted unit list for one vital type, picked by the enum's integer
        /// value, which must index one of the built lists; the first call builds all of them at
        /// once.
        /// </summary>
        public static List<SelectableItem> getVitalSignsUcumTextSortedList(Enum Type)
        {
            vitalType v_Type = (vitalType)Type;
            // The outer check skips the lock once built; the inner check stops a thread that
            // waited on the lock from rebuilding the lists.
            if (!vitalSignsUcumTextSortedList_isInit)
            {
                lock (vitalSignsUcumTextSortedList_lockObj)
                {
                    if (!vitalSignsUcumTextSortedList_isInit)
                    {
                        vitalSignsUcumTextSortedList = new List<List<SelectableItem>>();
                        List<SelectableItem> codeSortedList = getUcumListCodeSorted();
                        // One slot fewer than vitalType has names, and slots 0 to 8 are filled, so
                        // only the first nine integer values have a list.
                        string[][] arrFriendlyStringForVitalType = new string[Enum.GetNames(typeof(vitalType)).Length - 1][];
                        arrFriendlyStringForVitalType[0] = new string[] { "/min" };
                        arrFriendlyStringForVitalType[1] = new string[] { "/min" };
                        arrFriendlyStringForVitalType[2] = new string[] { "%" };
                        arrFriendlyStringForVitalType[3] = new string[] { "mm[Hg]" };
                        // For example, slot 4 ends up with the "Cel" and "[degF]" items, ordered
                        // by their text rather than by the order written here.
                        arrFriendlyStringForVitalType[4] = new string[] { "Cel", "[degF]" };
                        arrFriendlyStringForVitalType[5] = new string[] { "m", "cm", "[in_i]" };
                        arrFriendlyStringForVitalType[6] = new string[] { "kg", "g", "[lb_av]", "[oz_av]" };
                        arrFriendlyStringForVitalType[7] = new string[] { "kg/m2" };
                        arrFriendlyStringForVitalType[8] = new string[] { "%" };
                        foreach (string[] arrFriendlyStringForType in arrFriendlyStringForVitalType)
                        {
                            List<SelectableItem> sortedListForType = new List<SelectableItem>();
                            foreach (String _friendlyString in arrFriendlyStringForType)
                            {
                                SelectableItem needle = null;
                                SelectableItem foundItem = null;
                                // The probe carries only a code, since the search compares items
                                // by code in the code-sorted list; the item found carries the full
                                // text used for ordering.
                                needle = new SelectableItem(_friendlyString, null);
                                foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(needle, codeSortedList, CompareCode());
                                // Insert in order into the text-sorted list
                                ValneVo.InsertIntoSortedList<SelectableItem>(ref sortedListForType, foundItem, CompareText());
                            }
                            vitalSignsUcumTextSortedList.Add(sortedListForType);
                        }
                        // Set last, after every per-type list has been added, so callers that skip
                        // the lock take the lists as built.
                        vitalSignsUcumTextSortedList_isInit = true;
                    }
                }
            }
            // The outer list's position is the enum's integer value, matching the order the slots
            // were filled above.
            return vitalSignsUcumTextSortedList[(int)v_Type];
        }

        public static List<SelectableItem> getUcumListTextSorted()
        {
            if (!ucumListTextSorted_isInit)
            {
                lock (ucumListTextSorted_lockObj)
                {
                    if (!ucumListTextSorted_isInit)
                    {
                        // The text order built here is the base for the code-sorted list and the
                        // DataTable.
                        ucumListTextSorted = NORMETOArray.ToList<SelectableItem>(getUcumArr(), false);
                        ValneVo.Sort<SelectableItem>(ref ucumListTextSorted, CompareText());
                        ucumListTextSorted_isInit = true;
                    }
                }
            }
            return ucumListTextSorted;
        }

        public static List<SelectableItem> getUcumListCodeSorted()
        {
            if (!ucumListCodeSorted_isInit)
            {
                lock (ucumListCodeSorted_lockObj)
                {
                    if (!ucumListCodeSorted_isInit)
                    {
                        // Starts from the text-sorted list, so the first call here also builds
                        // that list under its own lock, then re-sorts by code.
                        ucumListCodeSorted = ValneVo.getNewList<SelectableItem>(getUcumListTextSorted());
                        ValneVo.Sort<SelectableItem>(ref ucumListCodeSorted, CompareCode());
                        ucumListCodeSorted_isInit = true;
                    }
                }
            }
            return ucumListCodeSorted;
        }

        public static DataTable getUcumDt()
        {
            if (!ucumDt_isInit)
            {
                lock (ucumDt_lockObj)
                {
                    if (!ucumDt_isInit)
                    {
                        // Built from the text-sorted list, so the table rows follow text order.
                        ucumDt = getDT(getUcumListTextSorted(), true, "None");
                        ucumDt_isInit = true;
                    }
                }
            }
            return ucumDt;
        }

        #endregion Vital Signs UCUM Sorted Lists

    }// class: ends
}// namespace: ends
