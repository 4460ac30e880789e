/*
 * Supplies the records for a critical-criteria stats owner when the base collection asks for them.
 * getRecordListFromDB loads frame orders, contact lens orders and billed transactions for the
 * given range into one list. Transactions are loaded only when statTypeInfo maps bill codes. The
 * out wrapper from each call is overwritten by the next. The Date property exposes the base period
 * as a CriticalCriteriaDate.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CriticalCriteriaStatsCollection : Stats.Collection
    {
        public CriticalCriteriaStatsCollection(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
            : base(admin, startDT, endDT)
        {
        }

        // PROPERTIES
        public new CriticalCriteriaDate Date
        {
            get
            {
                // Throws InvalidCastException if the base period holds another RecordPeriod type.
                return (CriticalCriteriaDate)base.date;
            }
            set
            {
                base.date = value;
            }
        }

        // METHODS
        protected sealed override List<Record> getRecordListFromDB(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, DateTime startDT, DateTime endDT)
        {
            List<Record> resultList = new List<Record>();

            AuditLog_RecordAction.AddWrapper alWrapper = null;

            FramePageData[] framePageDataArr = admin.getFramePageData2
                    (
                    null,
                    null,
                    startDT,
                    endDT,
                    null,
                    out alWrapper
                    );

            resultList.AddRange(FramePageData.ToRecords(framePageDataArr));

            ContactOrder[] contOrderArr = admin.getContOrders2
                (
                null,
                null,
                startDT,
                endDT,
                out alWrapper
                );

            resultList.AddRange(ContactOrder.ToRecords(contOrderArr));

            // Without mapped bill codes no transactions are fetched, so the list holds only frame
            // and contact lens orders.
            string[] billCodes = Stats.StatTypeInfo.getBillCodesForStatTypeInfo(statTypeInfo);
            if (NORMETOArray.NotNullOrEmpty<string>(billCodes))
            {
                Trans[] transArr = admin.getTrans
                        (
                         null,
                         null,
                         null,
                         startDT,
                         endDT,
                         billCodes,
                         out alWrapper
                        );
                resultList.AddRange(Trans.ToRecords(transArr));
            }

            // The result is in fetch order: frame pages first, then contact orders, then
            // transactions.
            return resultList;
        }
    }
}
