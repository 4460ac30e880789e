/*
 * Holds the records of one stats owner for the capture-rate report. Records are not read from the
 * database here, because getRecordListFromDB returns null. Instead, createStatCollection filters a
 * preloaded list by the owner's id and appends the matches sorted by day. The Date property
 * exposes the base period as a CaptureRateDate.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CaptureRateStatsCollection : Stats.Collection
    {
        public CaptureRateStatsCollection(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
            : base(admin, startDT, endDT)
        {
        }

        // PROPERTIES
        public new CaptureRateDate Date
        {
            get
            {
                // Throws InvalidCastException if the base period holds another RecordPeriod type.
                return (CaptureRateDate)base.date;
            }
            set
            {
                base.date = value;
            }
        }

        // METHODS
        public void createStatCollection(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo,
            List<Record> recList,
            IComparer<Record> recAcctidComparer, IComparer<Record> recDayComparer)
        {
            if (!ValneVo.NotNullOrEmpty(recList))
                return;

            bool listSorted = true;

            // listSorted declares recList as already in acctid order, as the caller sorts it with
            // the same comparer; the owner id is cast to int to build the search key.
            List<Record> matchingAcctidRecList = ValneVo.SearchList_GetAllMatching
                    (
                    new Record((int)statsOwner.id),
                    recList,
                    recAcctidComparer,
                    ref listSorted
                    );
            if (!ValneVo.NotNullOrEmpty(matchingAcctidRecList))
                return;

            ValneVo.Sort(ref matchingAcctidRecList, recDayComparer);

            // Matches are appended, so a second call for the same owner adds its records again.
            if (this.RecList == null)
                this.RecList = new List<Record>();

            this.RecList.AddRange(matchingAcctidRecList);
        }
        protected sealed override List<Record> getRecordListFromDB(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, DateTime startDT, DateTime endDT)
        {
            return null;
        }
    }
}
