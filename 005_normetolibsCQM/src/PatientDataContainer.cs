/*
 * Base class for per-account patient data that subclasses fill in. The constructor stores the
 * account, filters and period bounds, validates them, and can call init; subclasses must override
 * init, initInstance and initDataWrapper. Cloning asks the subclass for a blank instance and
 * copies selected fields into it, sharing the data wrapper lists. Three clearData methods drop
 * references in stages: after init, after calculation, and after the result totals. Static getters
 * build four shared time-period logic trees, each one once under its own lock.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using PrineVex;

using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public abstract class PatientDataContainer
    {
        /// <summary>
        /// Each of the four shared periods uses the same three fields: a flag checked both before
        /// and inside the lock, a private lock object, and the value that is built once and then
        /// returned to every caller.
        /// </summary>
        private static Boolean timePeriod_reportingPeriod_only_isInit = false;
        private static readonly object timePeriod_reportingPeriod_only_lockObj = new Object();
        private static TimePeriod_2 timePeriod_reportingPeriod_only = null;

        private static Boolean timePeriod_reportingPeriod_and1MonthBefore_isInit = false;
        private static readonly object timePeriod_reportingPeriod_and1MonthBefore_lockObj = new Object();
        private static TimePeriod_2 timePeriod_reportingPeriod_and1MonthBefore = null;

        private static Boolean timePeriod_reportingPeriod_and6MonthsBefore_isInit = false;
        private static readonly object timePeriod_reportingPeriod_and6MonthsBefore_lockObj = new Object();
        private static TimePeriod_2 timePeriod_reportingPeriod_and6MonthsBefore = null;

        private static Boolean timePeriod_reportingPeriod_and1YearBefore_isInit = false;
        private static readonly object timePeriod_reportingPeriod_and1YearBefore_lockObj = new Object();
        private static TimePeriod_2 timePeriod_reportingPeriod_and1YearBefore = null;

        public int acctid;
        /// <summary>
        /// Filled from the constructor argument through getNewList, and set to null in
        /// clearData_postInit.
        /// </summary>
        public List<int> docEmpidSortedList;
        public Boolean includeRecsWhereDocNotSet;
        public Boolean andIgnoreDocSetForPat;
        public Boolean includeMedicalRecordsWithIgnoreMu;
        public object patient;

        /// <summary>
        /// This class never sets it; clearData_postCalculate only resets it to null.
        /// </summary>
        public DateTime? birthday = null;

        /// <summary>
        /// Stored as passed and dropped in clearData_postInit, together with the other inputs used
        /// while loading.
        /// </summary>
        public Dictionary<String, int> medRecFields;
        public DateTime? startDT;
        public DateTime? endDT;
        public DateTimeStartEnd dateTimeStartEnd;
        public normeto.libs.MU.AppDataContainer appDataContainer;
        public ThreadWrapper bwWrap;

        /// <summary>
        /// clone2 copies these references, so a clone and its source share the same lists.
        /// clearData_postCalculate sets both to null.
        /// </summary>
        public List<DataWrapper> dataWrapListDataTypeIdSorted = null;       //DataWrapper_CompareDataType_thenID
        public List<DataWrapper> dataWrapListIdSorted = null;               //DataWrapper_CompareID

        public Int64 dataWrap_lastId;

        public ReportingPeriod reportingPeriod;


        //////Comparers//////////////////
        [NonSerialized, XmlIgnore]
        private static IComparer<PatientDataContainer> AcctidComparer = null;     //CompareAcctid

        public class ComparerClasses
        {
            public class CompareAcctid : IComparer<PatientDataContainer>
            {
                public int Compare(PatientDataContainer a, PatientDataContainer b) { return CompareStatic(a, b); }

                public static int CompareStatic(PatientDataContainer a, PatientDataContainer b)
                {
                    // Plain int ordering, so acctid 3 sorts before acctid 12.
                    return a.acctid.CompareTo(b.acctid);
                }
            }
        }

        public static TimePeriod_2 get_timePeriod_reportingPeriod_only()
        {
            // Double-checked locking: the outer test skips the lock once the value is built, and
            // the inner test stops a thread that was waiting on the lock from building it a second
            // time.
            if (!timePeriod_reportingPeriod_only_isInit)
            {
                lock (timePeriod_reportingPeriod_only_lockObj)
                {
                    if (!timePeriod_reportingPeriod_only_isInit)
                    {
                        timePeriod_reportingPeriod_only = new TimePeriod_2();

                        // A single backward, date-based period with no sub-logic added here.
                        // initSub still receives a fresh id counter that starts at 0.
                        timePeriod_reportingPeriod_only.pivotRange = EnumTypes.PivotRange.Date;
                        timePeriod_reportingPeriod_only.pivotDirection = EnumTypes.PivotDirection.Backward;
                        timePeriod_reportingPeriod_only.type = EnumTypes.Type.Time;

                        Int64 lastId = 0;
                        timePeriod_reportingPeriod_only.initSub(ref lastId);

                        // The flag is set last, so if building throws it stays false and the next
                        // call tries again.
                        timePeriod_reportingPeriod_only_isInit = true;
                    }
                }
            }

            // Every caller gets the same instance, so any change to it reaches all later users.
            return timePeriod_reportingPeriod_only;
        }

        public static TimePeriod_2 get_timePeriod_reportingPeriod_and1MonthBefore()
        {
            if (!timePeriod_reportingPeriod_and1MonthBefore_isInit)
            {
                lock (timePeriod_reportingPeriod_and1MonthBefore_lockObj)
                {
                    if (!timePeriod_reportingPeriod_and1MonthBefore_isInit)
                    {
                        timePeriod_reportingPeriod_and1MonthBefore = new TimePeriod_2();
                        // The root ANDs two children. The first has offset 1 in Months,
                        // LessThanOrEqualTo and a LeftEdge target; the second is a plain backward
                        // date period like the reporting-period-only tree.
                        timePeriod_reportingPeriod_and1MonthBefore.logicalOperator = EnumTypes.LogicalOperator.AND;

                        timePeriod_reportingPeriod_and1MonthBefore.subColl = new LogicCollection();

                        TimePeriod_2 logicSub_1 = new TimePeriod_2();            //reporting period
                        // The child goes into the list before its fields are set. Because the list
                        // holds the same reference, the assignments that follow still apply to the
                        // listed child.
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and1MonthBefore.subColl.list, logicSub_1);
                        logicSub_1.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_1.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_1.equalityOperator = EnumTypes.EqualityOperator.LessThanOrEqualTo;
                        logicSub_1.offset = 1;
                        logicSub_1.timeType = EnumTypes.TimeType.Months;
                        logicSub_1.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_1.targetPivot = EnumTypes.TargetPivot.LeftEdge;
                        logicSub_1.type = EnumTypes.Type.Time;


                        TimePeriod_2 logicSub_2 = new TimePeriod_2();            //reporting period
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and1MonthBefore.subColl.list, logicSub_2);
                        logicSub_2.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_2.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_2.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_2.type = EnumTypes.Type.Time;


                        Int64 lastId = 0;
                        // initSub runs only after both children are in place, with the id counter
                        // starting at 0 as in the other builders.
                        timePeriod_reportingPeriod_and1MonthBefore.initSub(ref lastId);

                        timePeriod_reportingPeriod_and1MonthBefore_isInit = true;
                    }
                }
            }

            return timePeriod_reportingPeriod_and1MonthBefore;
        }

        public static TimePeriod_2 get_timePeriod_reportingPeriod_and6MonthsBefore()
        {
            if (!timePeriod_reportingPeriod_and6MonthsBefore_isInit)
            {
                lock (timePeriod_reportingPeriod_and6MonthsBefore_lockObj)
                {
                    if (!timePeriod_reportingPeriod_and6MonthsBefore_isInit)
                    {
                        // Same shape as the one-month builder; the only difference is offset 6 on
                        // the first child.
                        timePeriod_reportingPeriod_and6MonthsBefore = new TimePeriod_2();
                        timePeriod_reportingPeriod_and6MonthsBefore.logicalOperator = EnumTypes.LogicalOperator.AND;

                        timePeriod_reportingPeriod_and6MonthsBefore.subColl = new LogicCollection();

                        TimePeriod_2 logicSub_1 = new TimePeriod_2();            //reporting period
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and6MonthsBefore.subColl.list, logicSub_1);
                        logicSub_1.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_1.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_1.equalityOperator = EnumTypes.EqualityOperator.LessThanOrEqualTo;
                        logicSub_1.offset = 6;
                        logicSub_1.timeType = EnumTypes.TimeType.Months;
                        logicSub_1.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_1.targetPivot = EnumTypes.TargetPivot.LeftEdge;
                        logicSub_1.type = EnumTypes.Type.Time;


                        TimePeriod_2 logicSub_2 = new TimePeriod_2();            //reporting period
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and6MonthsBefore.subColl.list, logicSub_2);
                        logicSub_2.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_2.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_2.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_2.type = EnumTypes.Type.Time;


                        Int64 lastId = 0;
                        timePeriod_reportingPeriod_and6MonthsBefore.initSub(ref lastId);

                        timePeriod_reportingPeriod_and6MonthsBefore_isInit = true;
                    }
                }
            }

            return timePeriod_reportingPeriod_and6MonthsBefore;
        }

        public static TimePeriod_2 get_timePeriod_reportingPeriod_and1YearBefore()
        {
            if (!timePeriod_reportingPeriod_and1YearBefore_isInit)
            {
                lock (timePeriod_reportingPeriod_and1YearBefore_lockObj)
                {
                    if (!timePeriod_reportingPeriod_and1YearBefore_isInit)
                    {
                        // Same shape again, with offset 12 months on the first child.
                        timePeriod_reportingPeriod_and1YearBefore = new TimePeriod_2();
                        timePeriod_reportingPeriod_and1YearBefore.logicalOperator = EnumTypes.LogicalOperator.AND;

                        timePeriod_reportingPeriod_and1YearBefore.subColl = new LogicCollection();

                        TimePeriod_2 logicSub_1 = new TimePeriod_2();            //reporting period
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and1YearBefore.subColl.list, logicSub_1);
                        logicSub_1.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_1.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_1.equalityOperator = EnumTypes.EqualityOperator.LessThanOrEqualTo;
                        logicSub_1.offset = 12;
                        logicSub_1.timeType = EnumTypes.TimeType.Months;
                        logicSub_1.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_1.targetPivot = EnumTypes.TargetPivot.LeftEdge;
                        logicSub_1.type = EnumTypes.Type.Time;


                        TimePeriod_2 logicSub_2 = new TimePeriod_2();            //reporting period
                        ValneVo.Add<Logic>(ref timePeriod_reportingPeriod_and1YearBefore.subColl.list, logicSub_2);
                        logicSub_2.logicalOperator = EnumTypes.LogicalOperator.None;
                        logicSub_2.pivotRange = EnumTypes.PivotRange.Date;
                        logicSub_2.pivotDirection = EnumTypes.PivotDirection.Backward;
                        logicSub_2.type = EnumTypes.Type.Time;


                        Int64 lastId = 0;
                        timePeriod_reportingPeriod_and1YearBefore.initSub(ref lastId);

                        timePeriod_reportingPeriod_and1YearBefore_isInit = true;
                    }
                }
            }

            return timePeriod_reportingPeriod_and1YearBefore;
        }

        public PatientDataContainer()
        {

        }

        public PatientDataContainer(object parent, int acctid, List<int> docEmpidSortedList, Boolean includeRecsWhereDocNotSet, Boolean andIgnoreDocSetForPat,
                Boolean includeMedicalRecordsWithIgnoreMu, Dictionary<String, int> medRecFields, DateTime? startDT, DateTime? endDT, normeto.libs.MU.AppDataContainer appDataContainer, ReportingPeriod reportingPeriod, ThreadWrapper bwWrap, Boolean shouldInit, out Boolean success)
            : this()
        {
            // success starts true and becomes false only through the account and app container
            // check below.
            success = true;

            this.acctid = acctid;
            this.docEmpidSortedList = ValneVo.getNewList<int>(docEmpidSortedList);
            this.includeRecsWhereDocNotSet = includeRecsWhereDocNotSet;
            this.andIgnoreDocSetForPat = andIgnoreDocSetForPat;
            this.includeMedicalRecordsWithIgnoreMu = includeMedicalRecordsWithIgnoreMu;
            this.medRecFields = medRecFields;
            this.startDT = startDT;
            this.endDT = endDT;
            this.appDataContainer = appDataContainer;
            this.reportingPeriod = reportingPeriod;
            this.bwWrap = bwWrap;


            // dateTimeStartEnd is built before validation, so a rejected container still holds its
            // period bounds.
            dateTimeStartEnd = new DateTimeStartEnd(startDT, endDT);


            // Validation runs after every field is stored. acctid 0 or a null appDataContainer
            // sets success to false and skips init even when shouldInit is true. With acctid 5 and
            // a container present, init runs only if shouldInit is set.
            if (acctid < 1 || appDataContainer == null) success = false;
            else if (shouldInit)
            {
                init();
            }
        }



        public PatientDataContainer clone()
        {
            // initInstance throws in this class, so clone only works on subclasses that override
            // it to return a new instance.
            PatientDataContainer clone = initInstance();

            this.clone2(clone);

            return clone;
        }

        protected virtual PatientDataContainer initInstance()
        {
            throw new Exception();
        }

        /// <summary>
        /// The filter flags, medRecFields, reportingPeriod, bwWrap, patient, birthday and
        /// dataWrap_lastId are not copied and keep whatever initInstance gave them.
        /// dateTimeStartEnd, appDataContainer and both wrapper lists are shared by reference.
        /// </summary>
        protected virtual void clone2(PatientDataContainer clone)
        {
            clone.acctid = this.acctid;
            clone.docEmpidSortedList = ValneVo.getNewList<int>(this.docEmpidSortedList);
            clone.startDT = this.startDT;
            clone.endDT = this.endDT;
            clone.dateTimeStartEnd = this.dateTimeStartEnd;
            clone.appDataContainer = this.appDataContainer;
            clone.dataWrapListDataTypeIdSorted = this.dataWrapListDataTypeIdSorted;
            clone.dataWrapListIdSorted = this.dataWrapListIdSorted;
        }



        /// <summary>
        /// Subclasses must override this to create their wrappers. lastId is passed by ref so one
        /// id counter can move forward across successive calls.
        /// </summary>
        public virtual DataWrapper initDataWrapper(object parent, object parentData, int? fid, int? fieldType, object data,
            normeto.libs.Code code, bool? boolValue, NumericValue numericValue, EnumTypes_CQM.DataType? dataType, DateTime? entryDate,
                DateTime? startDate, DateTime? endDate, ref Int64 lastId)
        {
            throw new Exception();
        }




        /// <summary>
        /// First release stage: drops the inputs needed only while loading, and keeps acctid, the
        /// flags, reportingPeriod, patient and the wrapper lists for calculation.
        /// </summary>
        public virtual void clearData_postInit()
        {
            this.docEmpidSortedList = null;
            this.medRecFields = null;
            this.startDT = null;
            this.endDT = null;
            this.dateTimeStartEnd = null;
            this.appDataContainer = null;
            this.bwWrap = null;
        }

        /// <summary>
        /// Second stage: drops birthday and both wrapper lists, so a clone made after this point
        /// copies null lists.
        /// </summary>
        public virtual void clearData_postCalculate()
        {
            this.birthday = null;
            dataWrapListDataTypeIdSorted = null;
            dataWrapListIdSorted = null;
        }

        /// <summary>
        /// Last stage: drops the patient object. acctid stays, so CompareAcctid still orders the
        /// container.
        /// </summary>
        public virtual void clearData_postCalculateMeasureResultTotals()
        {
            this.patient = null;
        }




        /// <summary>
        /// Throws unless overridden. The constructor calls it only when shouldInit is true and
        /// validation has passed.
        /// </summary>
        public virtual void init()
        {
            throw new Exception();
        }



        //////Comparer Startup//////////////

        public static IComparer<PatientDataContainer> CompareAcctid()
        {
            if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();
            return AcctidComparer;
        }
    }
}
