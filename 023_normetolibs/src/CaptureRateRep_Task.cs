/*
 * Builds the capture-rate report data on a background task. run checks the task data and turns
 * every patient into a stats owner named "Last, First Middle". It then loads frame orders, contact
 * lens orders, insurance links, billed transactions, appointments, invoices and medical records
 * into one record list, writing an audit entry after the fetches. The list is sorted by account
 * id. Each owner then gets a CaptureRateStatsCollection holding only its own records, organized
 * into a Main period spanning the report range.
 */
using System;
using VelteRix;
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;
using System.Windows.Forms;

namespace normeto.libs
{
    public class CaptureRateRep_Task : Report_Task
    {
        public CaptureRateRep_Task()
            : base()
        {
        }

        public static void run(NORMETOTaskData data)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
            // Any data other than a CaptureRateRep_TaskData makes run throw a plain Exception.
            if (data == null || !(data is CaptureRateRep_TaskData))
            {
                throw new Exception();
            }

            CaptureRateRep_TaskData _repData = (CaptureRateRep_TaskData)data;
            NORMETOAdmin admin = _repData.admin;
            DateTime startDT = _repData.startDT;
            DateTime endDT = _repData.endDT;

            Stats.StatTypeInfo statTypeInfo = _repData.statTypeInfo;

            AuditLog_RecordAction.AddWrapper alWrapper = null;

            //Retrieve patients for statsOwnerList
            Patient[] patArr = _repData.admin.getPatsOrderByAcctid(out alWrapper);
            // With no patients run returns early, leaving statsOwnerList on the task data as it
            // was.
            if (!NORMETOArray.NotNullOrEmpty<Patient>(patArr))
                return;

            List<Stats.Owner> statsOwnerList = new List<Stats.Owner>();
            // The list is attached to the task data before it is filled; each owner's statsColl is
            // set further down.
            _repData.statsOwnerList = statsOwnerList;

            foreach (Patient pat in patArr)
            {
                // The name is built as "Last, First Middle": last "Doe", first "Jane", middle "Q"
                // gives "Doe, Jane Q"; with no middle name it is "Doe, Jane", and with no last
                // name it starts with ", ".
                StringBuilder sB = new StringBuilder();
                sB.Append(!String.IsNullOrEmpty(pat.patient_last_name) ? pat.patient_last_name : String.Empty);
                sB.Append(", ");
                sB.Append(!String.IsNullOrEmpty(pat.patient_first_name) ? pat.patient_first_name : String.Empty);
                sB.Append(!String.IsNullOrEmpty(pat.patient_middle_name) ? " " + pat.patient_middle_name : String.Empty);

                statsOwnerList.Add(new Stats.Owner(pat.acctid, sB.ToString()));
            }
            // This audit entry uses the wrapper from the patient fetch, so it must run before the
            // next out call overwrites alWrapper.
            AuditLog_RecordAction.convertAndAdd
                (
                alWrapper, 
                NORMETOAdmin.DataActionType.View, 
                "Displaying patient names in list", 
                new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[]
                    {
                        NORMETOAdmin.SubDataType.Demographics
                    }), 
                null
                );

            List<Record> recList = new List<Record>();

            // Every fetch below reuses alWrapper as its out parameter, so each audit call has to
            // come right after its own fetch.
            FramePageData[] framePageDataArr = admin.getFramePageData2
                    (
                    null,
                    null,
                    startDT,
                    endDT,
                    null,
                    out alWrapper
                    );
            AuditLog_RecordAction.convertAndAdd2
                (alWrapper,
                NORMETOAdmin.DataActionType.View,
                "Displaying",
                "details in list");
            recList.AddRange(FramePageData.ToRecords(framePageDataArr));

            ContactOrder[] contOrderArr = admin.getContOrders2
                (
                null,
                null,
                startDT,
                endDT,
                out alWrapper
                );
            AuditLog_RecordAction.convertAndAdd2
                (alWrapper,
                NORMETOAdmin.DataActionType.View,
                "Displaying",
                "details in list");
            recList.AddRange(ContactOrder.ToRecords(contOrderArr));

            TransIns[] transInsArr = admin.getTransInsFromPat
                (
                null,
                null,
                startDT,
                endDT
                );
            // transInsArr must be non-null here, since the List constructor throws
            // ArgumentNullException on a null array.
            List<TransIns> transInsList = new List<TransIns>(transInsArr);
            if (ValneVo.NotNullOrEmpty(transInsList))
            {
                // The loop runs backwards so RemoveAt never shifts entries not yet visited, which
                // keeps transInsArr[i] the same item as transInsList[i]; entries whose insurance
                // lookup returns null are dropped, so every TransIns passed on has ins set.
                for (int i = transInsList.Count - 1; i >= 0; i--)
                {
                    TransIns ti = transInsArr[i];
                    Insurance insurance = admin.getInsurance(ti.insid);
                    if (insurance != null)
                        ti.ins = insurance;
                    else
                        transInsList.RemoveAt(i);
                }
            }
            recList.AddRange(TransIns.ToRecords(transInsList.ToArray()));

            // Transactions are fetched only for bill codes mapped in statTypeInfo; with none
            // mapped, the record list holds no Trans.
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
                // The audit entry is written only when the first returned transaction is non-null.
                if(NORMETOArray.NotNullOrEmpty<Trans>(transArr) && transArr[0] != null)
                    AuditLog_RecordAction.convertAndAdd2
                        (alWrapper,
                        NORMETOAdmin.DataActionType.View,
                        "Displaying",
                        "details in list");
                recList.AddRange(Trans.ToRecords(transArr));
            }

            Schedule[] scheduleArr = admin.getAllScheds
                        (
                         startDT,
                         endDT,
                         null,
                         null,
                         null,
                         out alWrapper
                        );
            // Appointment access is not converted here; the wrapper is labeled and kept in
            // alAddWrapList on the task data.
            AuditLog_RecordAction.AddWrapper.set(alWrapper, "Notes from Appointments");
            ValneVo.Add(ref _repData.alAddWrapList, alWrapper);
            recList.AddRange(Schedule.ToRecords(scheduleArr));

            AuditLog_RecordAction.AddWrapper invoice_RecWrap = null,
                                                 invoice_RecRB_DescWrap = null,
                                                 invoice_RecLB_DescWrap = null;
            Invoice[] invoiceArr = admin.getInvoices
                                        ((int[])null,
                                                startDT, //StartDT
                                                false, //OrderDT
                                                true,
                                                null,
                                                out invoice_RecWrap,
                                                out invoice_RecRB_DescWrap,
                                                out invoice_RecLB_DescWrap
                                                );
            AuditLog_RecordAction.convertAndAdd2
                (invoice_RecWrap,
                NORMETOAdmin.DataActionType.View,
                "Displaying",
                "combined details in list");
            AuditLog_RecordAction.convertAndAdd2
                (invoice_RecRB_DescWrap,
                NORMETOAdmin.DataActionType.View,
                "Displaying",
                "combined details in list");
            AuditLog_RecordAction.convertAndAdd2
                (invoice_RecLB_DescWrap,
                NORMETOAdmin.DataActionType.View,
                "Displaying",
                "combined details in list");
            recList.AddRange(Invoice.ToRecords(invoiceArr));

            //Med Recs - Get MedComp Date for Med Recs
            string curTemplID = admin.getCurrentTemplateID();
            // The current template's fields are handed to every owner's collection below.
            MedRecTemplate template = admin.getTemplate(NORMETOAdmin.MedRecDataType.All, curTemplID);
            Field[] fieldArr = template.FieldArray;

            MedComp[] medCompArr = admin.getMedComp(startDT, endDT, out alWrapper);
            if (NORMETOArray.NotNullOrEmpty<MedComp>(medCompArr))
                AuditLog_RecordAction.convertAndAdd
                    (
                     alWrapper,
                     NORMETOAdmin.DataActionType.View,
                     "Displaying Notes",
                     null,
                     null
                    );

            recList.AddRange(MedComp.ToRecords(medCompArr));

            //sort before looping through so that it is in order
            ValneVo.Sort(ref recList, Record.CompareAcctid());

            //Set Up StatsCollection
            foreach (Stats.Owner owner in statsOwnerList)
            {
                // createStatCollection treats the record list as already sorted by account id,
                // which the sort above provides; each collection gets only its owner's records,
                // ordered by day.
                CaptureRateStatsCollection statsColl = new CaptureRateStatsCollection(_repData.admin, _repData.startDT, _repData.endDT);
                statsColl.fieldArr = fieldArr;
                owner.statsColl = statsColl;

                statsColl.createStatCollection(owner, statTypeInfo,
                    recList,
                    Record.CompareAcctid(), Record.CompareDateDay());

                // Each owner gets one Main period spanning the whole report range, and the
                // organizer divides the collection's records into it.
                CaptureRateDate captureRateDate = new CaptureRateDate(RecordPeriod.Type.Main, _repData.startDT, _repData.endDT);
                CaptureRateDateOrganizer captureRateDateOrg = new CaptureRateDateOrganizer();

                captureRateDateOrg.organize(captureRateDate, statsColl.recList);
                statsColl.Date = captureRateDate;
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
        }
    }

    public class CaptureRateRep_TaskData : Report_TaskData
    {
        public CaptureRateRep_TaskData(TaskAction taskAction, TaskCompleted taskCompleted,
            NORMETOAdmin admin, DateTime startDT, DateTime endDT, int? locid,
            List<Control> controlList, Stats.StatTypeInfo statTypeInfo)
            : base(taskAction, taskCompleted, admin, startDT, endDT, locid, controlList, statTypeInfo)
        {
        }
    }
}
