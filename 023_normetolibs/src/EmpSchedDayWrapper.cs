/*
 * Builds a date-ordered list of one employee's schedule days over a period by combining two
 * sources. Each EmpSched is wrapped and expanded into per-day wrappers through
 * EmpSchedWrapper.getEmpSchedDaysForPeriod, and those wrappers are sorted by day. Each stored
 * EmpSchedDay row is then wrapped and either takes the slot of the record found for its day or is
 * inserted in date order. Wrappers copy the day's location and date onto the base Record fields
 * that this sorting and searching rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Sql;

using normeto.libs;
using normeto.opti.utilities;

using System.Management;

namespace normeto.libs
{
    /// <summary>
    /// Record adapter around an EmpSchedDay, so that it can be sorted and searched with
    /// Record.CompareDateDay.
    /// </summary>
    public class EmpSchedDayWrapper : Record
    {
        public EmpSchedDay empSchedDay;

        public EmpSchedDayWrapper()
        {

        }
        /// <summary>
        /// The locid is copied only when it is positive, so a zero keeps the Record default. The
        /// date takes the day's value even when that value is null. A null empSchedDay leaves both
        /// fields untouched.
        /// </summary>
        public EmpSchedDayWrapper(EmpSchedDay empSchedDay)
        {
            this.empSchedDay = empSchedDay;
            if (this.empSchedDay != null)
            {
                if (this.empSchedDay.locid > 0) locid = this.empSchedDay.locid;
                this.date = this.empSchedDay.day;
            }
        }
        /// <summary>
        /// Collects each wrapper's EmpSchedDay through ValneVo.Add into a list that starts as null.
        /// A null or empty input returns null.
        /// </summary>
        public static List<EmpSchedDay> getEmpSchedDayList(List<EmpSchedDayWrapper> empSchedDayWrapList)
        {
            if (!ValneVo.NotNullOrEmpty(empSchedDayWrapList)) return null;
            List<EmpSchedDay> lout = null;
            foreach (EmpSchedDayWrapper esdw in empSchedDayWrapList)
                ValneVo.Add(ref lout, esdw.empSchedDay);
            return lout;
        }
        /**
         * Input:
         *      admin as NORMETOAdmin: contains the programs databases
         *      empid: only used to check to validate that the admin is initialized
         *      locid: location points to which of the favilities databases to refer
         * Output:
         *      combined list of EmpSchedDays for the user.
         *      All EmpSchedDayWrapper are compiled from the given empSchedList and/or empSchedDayList
         *      It checks for non-merged EmpSched(s), then merges the database results with those EmpScheds
         **/
        public static List<Record> getUniqueForPeriod(NORMETOAdmin admin, int empid, int? locid, DateTime startDT, DateTime endDT, EmpSched.Mode mode)
        {
            return getUniqueForPeriod(admin, empid, locid, startDT, endDT, mode, true, null, null);
        }
        /// <summary>
        /// When retreiveSched is true, the esList and esdList arguments are replaced by fresh admin
        /// queries for the same employee, location, period and mode. When it is false, the caller's
        /// lists are used as given.
        /// </summary>
        public static List<Record> getUniqueForPeriod(NORMETOAdmin admin, int empid, int? locid, DateTime startDT, DateTime endDT, EmpSched.Mode mode, bool retreiveSched, List<EmpSched> esList, List<EmpSchedDay> esdList)
        {
            // A missing admin or an empid below 1 gives null rather than an empty list.
            if (admin == null || empid < 1) return null;

            List<EmpSchedDayWrapper> empSchedDayWrapList = new List<EmpSchedDayWrapper>();
            if (retreiveSched)
            {
                EmpSched[] esArr = admin.getEmpScheds(empid, startDT, endDT, locid, mode);
                esList = NORMETOArray.ToList(esArr, false);
                EmpSchedDay[] esdArr = admin.getEmpSchedDays(empid, startDT, endDT, locid, mode);
                esdList = NORMETOArray.ToList(esdArr, false);
            }
            // Null is also returned when neither source holds anything, so callers must treat null
            // as "no days".
            if (!ValneVo.NotNullOrEmpty(esList) && !ValneVo.NotNullOrEmpty(esdList)) return null;

            List<EmpSchedWrapper> empSchedWrapList = new List<EmpSchedWrapper>();
            if (ValneVo.NotNullOrEmpty(esList))
                foreach (EmpSched es in esList)
                    empSchedWrapList.Add(new EmpSchedWrapper(es));

            List<EmpSchedDayWrapper> nonmergedESDWs = EmpSchedWrapper.getEmpSchedDaysForPeriod(admin, empSchedWrapList, startDT, endDT, empid, locid);
            ValneVo.AddRange(ref empSchedDayWrapList, nonmergedESDWs);
            // The list is upcast to Record so that the generic sort, search and insert helpers can
            // work on one list type with Record.CompareDateDay.
            IEnumerable<Record> esdwIEnum = ValneVo.CastListToBaseIEnum<EmpSchedDayWrapper, Record>(empSchedDayWrapList);
            List<Record> records = new List<Record>(esdwIEnum);
            // The list is sorted by day so that the stored rows below can be matched and slotted
            // in with the same comparer.
            ValneVo.Sort(ref records, Record.CompareDateDay());

            List<EmpSchedDayWrapper> mergedESDWs = new List<EmpSchedDayWrapper>();
            if (ValneVo.NotNullOrEmpty(esdList))
                foreach (EmpSchedDay esd in esdList)
                    mergedESDWs.Add(new EmpSchedDayWrapper(esd));

            if (ValneVo.NotNullOrEmpty(mergedESDWs))
            {
                foreach (EmpSchedDayWrapper mergESDW in mergedESDWs)
                {
                    Record rec = mergESDW;
                    int? insertIndex = null;
                    // Searches the day-sorted list for a record on the same day as this stored
                    // row. insertIndex receives the position the search reports.
                    Record existingFound = ValneVo.SearchList_GetFirstMatching<Record>(rec, records, Record.CompareDateDay(), false, out insertIndex);
                    bool replaced = false;
                    // When a match or a position is reported, Replace puts the stored row into
                    // that slot. If Replace reports false, or nothing was found, Insert places the
                    // row by CompareDateDay so the list stays date-ordered.
                    if (existingFound != null || insertIndex != null)
                        replaced = ValneVo.Replace(ref records, rec, insertIndex);
                    if (!replaced)
                        ValneVo.Insert(ref records, rec, insertIndex, Record.CompareDateDay());
                }
            }

            return records;
        }
    }
}
