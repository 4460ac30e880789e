using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
    //---------------------------------------------------------------------------------------------------------------------------------------
    // Represents a period of time within the report, which also consists of sub-dates
    // this represents a single Date section within the report
    #region PatientInsuranceDate
    public class PatientInsuranceDate : RecordPeriod
    {
        public PatientInsuranceDate(DateTime? startDT) : base(startDT) { }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public PatientInsuranceDate(RecordPeriod.Type type, DateTime? startDT, DateTime? endDT) : base(type, startDT, endDT)
        {
            this.DateList = new List<PatientInsuranceDate>();
            // The Stats getter casts the base stats object to PatientInsuranceStats, so it has to
            // be replaced here. A stats object of any other type would make that getter throw
            // InvalidCastException.
            this.Stats = new PatientInsuranceStats(); //override the base stats object with our own derived stats class
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public List<PatientInsuranceDate> DateList {
            get {
                // Each get builds a new list from the base dateList, so adding to or removing from
                // the returned list does not change this period's sub-dates. Assign the property
                // to replace them.
                IEnumerable<PatientInsuranceDate> castList = ValneVo.CastListToDerivedIEnum<RecordPeriod, PatientInsuranceDate>(this.dateList);
                return new List<PatientInsuranceDate>(castList);
            }
            set { IEnumerable<RecordPeriod> castList = ValneVo.CastListToBaseIEnum<PatientInsuranceDate, RecordPeriod>(value);
                  this.dateList = new List<RecordPeriod>(castList); }
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public PatientInsuranceStats Stats { //cast the "base" stats to our own derived stats class
            get { return (PatientInsuranceStats)this.stats; } set { this.stats = value; } }
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void calculateStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid, List<Record> recList) {
            if (!ValneVo.NotNullOrEmpty(recList)) return;
            // Slot 0 of tempValues must already hold a List<PatientInsurancePatientBasic>. It is
            // kept between calls, so records loaded later merge into the same patient entries.
            List<PatientInsurancePatientBasic> patBasicList = (List<PatientInsurancePatientBasic>)this.Stats.tempValues[0];
            //... SET PatientBasic
            foreach (Record rec in recList) {
                // Records with no object or no account id are skipped here and again in the second
                // pass.
                if (rec.obj == null || rec.acctid == null) continue;                
                PatientInsurancePatientBasic patBasic = null;
                int? index = null;
                if (patBasicList.Count > 0) {
                    List<PatientBasic> basBase = ValneVo.CastListToBase<PatientInsurancePatientBasic, PatientBasic>(patBasicList);
                    // This keeps at most one entry per acctid. When the search finds none, the new
                    // entry goes at the index it reports, or at the end when it reports no index.
                    patBasic = (PatientInsurancePatientBasic)ValneVo.SearchList_GetFirstMatching(new PatientBasic(rec.acctid.Value), basBase, PatientBasic.CompareAcctid(),false,out index);
                }
                if (patBasic == null) {
                    patBasic = new PatientInsurancePatientBasic(rec.acctid.Value);
                    if (!index.HasValue) patBasicList.Add(patBasic);
                    else patBasicList.Insert(index.Value, patBasic); }
            }
            if (!ValneVo.NotNullOrEmpty(patBasicList)) return;
            //... STATISTICS
            foreach (Record rec in recList) {
                if (rec.obj == null || rec.acctid == null) continue;                 
                PatientInsurancePatientBasic patBasic = null;
                if (patBasicList.Count > 0) {
                    List<PatientBasic> patBasicBase = ValneVo.CastListToBase<PatientInsurancePatientBasic, PatientBasic>(patBasicList); // PatientInsurancePatientBasic is DERIVED from PatientBasic so we must CAST to BASE to search the list of PatientInsurancePatientBasic
                    patBasic = (PatientInsurancePatientBasic)ValneVo.SearchList_GetFirstMatching(new PatientBasic(rec.acctid.Value), patBasicBase, PatientBasic.CompareAcctid(), false); }
                // A record that reached this loop has its acctid in the list already, because the
                // first pass added every such account.
                if (patBasic == null) continue;
                // Once a patient has one qualifying purchase, further Trans records for that
                // patient are not checked.
                if (rec.obj is Trans && !patBasic.hasTrans) {
                    Trans trans = (Trans)rec.obj;                    
                    // A purchase counts only when bc is non-empty, quantity and total are above
                    // zero, and it is neither a return nor a void.
                    if (string.IsNullOrEmpty(trans.bc) || trans.isReturn() || trans.isVoid() || trans.Quantity <= 0 || trans.Total <= 0) continue;
                    patBasic.hasTrans = true; }
                else if (rec.obj is TransIns && !patBasic.insured) patBasic.insured = true;
            }
            //... calculate stats and add to our temp list incase this gets called again e.g. it loads more records
            foreach (PatientInsurancePatientBasic patBasic in patBasicList) {
                // Only patients with a qualifying purchase are counted, so an insured patient with
                // none is left out. Example: three patients, two with purchases, one of whom also
                // has a TransIns record, give insured 1, notInsured 1, total 2.
                if (patBasic.hasTrans) {
                    if (patBasic.insured) this.Stats.insured++;
                    else this.Stats.notInsured++;
                    this.Stats.total++; } }
        }
    }
    //---------------------------------------------------------------------------------------------------------------------------------------
    // the "base" derived class for our specific project
    public class PatientInsurancePatientBasic : PatientBasic {
        public bool insured;
        public bool hasTrans;
        public PatientInsurancePatientBasic(int acctid) : base(acctid) {
            this.insured = false;
            this.hasTrans = false;
        }
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------------------------------------
    // we are overriding the method "initType" inside the RecordPeriodOrganizer so that because the type/class
    // of RecordPeriod has been changed to our own derived class. "initType" obviously now needs to init our own derived class
    // the derived type for our specific project
    public class PatientInsuranceDateOrganizer : RecordPeriodOrganizer
    {
        public PatientInsuranceDateOrganizer() { }
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void initType(ref RecordPeriod date, DateTime? startDT)
        {
            date = new PatientInsuranceDate(startDT);
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        protected sealed override void initType(ref RecordPeriod date, RecordPeriod.Type? nextType, DateTimeStartEnd_Record dateTimeStartEnd)
        {
            // nextType must not be null here, because .Value throws InvalidOperationException
            // otherwise. Creating PatientInsuranceDate here is what lets organizeSub and DateList
            // cast without failing.
            date = new PatientInsuranceDate(nextType.Value, dateTimeStartEnd.startTime, dateTimeStartEnd.endTime);
        }
        //-----------------------------------------------------------------------------------------------------------------------------------
        // cast the base RecordPeriod to our own derived RecordPeriod, and then call the base organize class to continue organizing
        protected sealed override void organizeSub(RecordPeriod date)
        {
            // This throws InvalidCastException for any period that was not created by this
            // organizer's initType.
            PatientInsuranceDate period = (PatientInsuranceDate)date;
            this.organize(period); //this will now iterate any sub-dates within the period
        }
    }
    //---------------------------------------------------------------------------------------------------------------------------------------

    #region Report_Task
    //---------------------------------------------------------------------------------------------------------------------------------------
    public class PatientInsuranceRep_Task : Report_Task
    {
        public PatientInsuranceRep_Task() { }
        //-----------------------------------------------------------------------------------------------------------------------------------
        public static void run(NORMETOTaskData data)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Null task data, or task data of any other type, ends the task with an exception that
            // carries no message.
            if (data == null || !(data is PatientInsuranceRep_TaskData))
                throw new Exception();
            PatientInsuranceRep_TaskData repData = (PatientInsuranceRep_TaskData)data;
            // Run Report Task
            int? locid = repData.locid;
            repData.statsOwnerList = new List<Stats.Owner>();
            // This report has a single owner with id 0 and an empty name, so all patients fall
            // into one stats group.
            Stats.Owner owner = new Stats.Owner(0, string.Empty);
            repData.statsOwnerList.Add(owner);
            ///create our own derived Stats.Collection object
            PatientInsuranceStatsCollection statsColl = new PatientInsuranceStatsCollection(repData.admin, repData.startDT, repData.endDT);
            owner.statsColl = statsColl;
            statsColl.createStatCollection(owner, repData.statTypeInfo, locid);
            /// --- now create our own derived RecordPeriod and RecordPeriodOrganizer
            /// use our derived organizer so that all the records are organized in our own date
            PatientInsuranceDate patInsDt = new PatientInsuranceDate(RecordPeriod.Type.Main, repData.startDT, repData.endDT);
            PatientInsuranceDateOrganizer orgz = new PatientInsuranceDateOrganizer();
            // The period tree is filled from statsColl.recList only after createStatCollection has
            // run. reloadStats then computes the stats over that tree.
            orgz.organize(patInsDt, statsColl.recList);
            statsColl.Date = patInsDt;
            statsColl.Date.reloadStats(repData.statTypeInfo, owner, locid);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
    }//class
    //---------------------------------------------------------------------------------------------------------------------------------------
    public class PatientInsuranceRep_TaskData : Report_TaskData
    {
        public PatientInsuranceRep_TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, NORMETOAdmin admin, DateTime startDT, DateTime endDT, int? locid, List<Control> controlList, Stats.StatTypeInfo statTypeInfo)
        : base(taskAction, taskCompleted, admin, startDT, endDT, locid, controlList, statTypeInfo) { }
    }//class
    //---------------------------------------------------------------------------------------------------------------------------------------
    #endregion

}//namespace
