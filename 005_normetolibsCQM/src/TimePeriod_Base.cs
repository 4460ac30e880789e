/*
 * Decides whether patient data items fall inside time windows built around a pivot. The pivot is
 * either the reporting period or each event of a data condition, shifted by an optional offset in
 * years, months or days. evaluate walks the caller's sorted list of target wrappers and hands each
 * one to evaluate4. evaluate4 either builds windows with applyOffsetToDate and tests them through
 * evaluate5 and evaluate6, or, when this node sets no criteria of its own, evaluates each child in
 * subColl through evaluate3 and combines the children's stored results. Failing targets are either
 * dropped from the caller's list or collected in a fail list, and per-event matches go to
 * targetDataWrapMatchList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using normeto.libs;
using Itenso.TimePeriod;
using LogicBase = PrineVex.LogicBase;

namespace normeto.libs.CQM
{
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
    using TimeType = PrineVex.EnumTypes.TimeType;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using TargetPivot = PrineVex.EnumTypes.TargetPivot;
    using Type = PrineVex.EnumTypes.Type;
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    /// <summary>
    /// Serializable base for time-period logic nodes. A node either carries its own window criteria
    /// in the fields below or, when none of pivotRange, equalityOperator, offset, timeType,
    /// pivotDirection, targetPivot or type is set, acts as a group whose subColl children are
    /// evaluated instead.
    /// </summary>
    [Serializable()]
    abstract public class TimePeriod_Base : Logic
    {
        #region Variables
        /// <summary>
        /// Chooses which dates of the target item are compared and how; when null, evaluate4 uses
        /// TargetStartToTargetEnd.
        /// </summary>
        public PivotRange? pivotRange;
        /// <summary>
        /// Picks the side of the offset the window covers in applyOffsetToDate and the boundary
        /// inclusiveness in evaluate6; it must be set whenever Before or After is used with an
        /// offset or with a start-only or end-only pivot range.
        /// </summary>
        public EqualityOperator? equalityOperator;
        /// <summary>
        /// Size of the shift from the pivot; it is cast to Int32 before use, so 1.9 days acts as 1
        /// day.
        /// </summary>
        public double? offset;
        /// <summary>
        /// Unit for offset: Years works only with Before, while Months and Days work with both
        /// Before and After; any other unit throws.
        /// </summary>
        public TimeType? timeType;
        /// <summary>
        /// When null, evaluate4 uses Near, which keeps the pivot's own range instead of opening a
        /// window before or after it.
        /// </summary>
        public PivotDirection? pivotDirection;
        /// <summary>
        /// Selects whether the pivot item's start or end date anchors the window; PivotStart is
        /// used when null.
        /// </summary>
        public TargetPivot? targetPivot;
        /// <summary>
        /// When true, applyOffsetToDate snaps the pivot to calendar-day boundaries before the
        /// offset is applied.
        /// </summary>
        public bool targetPivot_dayOf;

        /// <summary>
        /// Selects the comparison source; MultiplePatientEncounters compares against the reporting
        /// period and OneDataCondition demands a data condition or an injection collection.
        /// </summary>
        public Type? type;
        /// <summary>
        /// Optional nested condition whose resulting items serve as pivots when the window is not
        /// taken from the reporting period.
        /// </summary>
        public DataCondition dataCond;
        #endregion
        
        #region Constructors
        public TimePeriod_Base() : base() { }

        /// <summary>
        /// Passes setId and the shared lastId counter straight to the base constructor.
        /// </summary>
        public TimePeriod_Base(bool setId, ref long lastId)
            : base(setId, ref lastId)
        {
        }

        /// <summary>
        /// Always passes setId as true to the base, then attaches the node to the given parent.
        /// </summary>
        public TimePeriod_Base(Object parent, ref long lastId)
            : base(true, ref lastId)
        {
            this.parent = parent;        }

        /// <summary>
        /// Same as the constructor above, but the caller decides through setId whether the base is
        /// asked to assign an id.
        /// </summary>
        public TimePeriod_Base(Object parent, bool setId, ref long lastId)
            : base(setId, ref lastId)
        {
            this.parent = parent;
        }
        #endregion
        
        #region Public Methods

        /// <summary>
        /// Writes the base output, then one line for each criterion that is set, then the nested
        /// data condition, then the closing output from print_bottom.
        /// </summary>
        public override void print(StringBuilder sb, Int32 tabCount)
        {
            if (sb == null)
                sb = new StringBuilder();
            base.print(sb, tabCount);
            // Every line starts with tabCount tabs and ", Label: ", and enum values are written
            // through their description text rather than their member names.
            if (pivotRange.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Pivot Range: ").Append(MeldeVo.GetEnumDescription(pivotRange.Value)).Append(Environment.NewLine);
            if (equalityOperator.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Equality Operator: ").Append(MeldeVo.GetEnumDescription(equalityOperator.Value)).Append(Environment.NewLine);
            if (offset.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Offset: ").Append(offset.Value.ToString()).Append(Environment.NewLine);
            if (timeType.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Time Type: ").Append(MeldeVo.GetEnumDescription(timeType.Value)).Append(Environment.NewLine);
            if (pivotDirection.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Pivot Direction: ").Append(MeldeVo.GetEnumDescription(pivotDirection.Value)).Append(Environment.NewLine);
            if (targetPivot.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Target Pivot: ").Append(MeldeVo.GetEnumDescription(targetPivot.Value)).Append(Environment.NewLine);

            // A plain bool has no unset state, so the flag is written only when it is true.
            if (targetPivot_dayOf)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Target Pivot Day Of: ").Append(targetPivot_dayOf.ToString()).Append(Environment.NewLine);

            if (type.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Type: ").Append(MeldeVo.GetEnumDescription(type.Value)).Append(Environment.NewLine);
            // The data condition prints itself one tab deeper so its lines nest under the "Data
            // Condition" label.
            if (dataCond != null)
            {
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Data Condition: ").Append(Environment.NewLine);
                dataCond.print(sb, (tabCount + 1));
            }
            // print_bottom runs last so that its output comes after the nested condition's lines.
            print_bottom(sb, tabCount);
        }

        /// <summary>
        /// Runs the base step first, then hands the same lastId counter to the nested data
        /// condition so ids keep counting across both.
        /// </summary>
        public override void initSub2(ref long lastId)
        {
            base.initSub2(ref lastId);
            if (dataCond != null)
                dataCond.initSub(ref lastId);
        }

        /// <summary>
        /// Copies this node's criteria onto a clone the caller has already created and returns that
        /// same object.
        /// </summary>
        public override LogicBase TemplateClone(ref LogicBase clone, Object parent, ref long lastId)
        {
            // The test reduces to "clone is not a TimePeriod_Base", because null also fails the is
            // check, so a null clone or a clone of another type throws.
            if (clone != null && !(clone is TimePeriod_Base) || clone == null)
                throw new Exception();
            TimePeriod_Base tClone = (TimePeriod_Base)clone;

            tClone.pivotRange = this.pivotRange;
            tClone.equalityOperator = this.equalityOperator;
            tClone.offset = this.offset;
            tClone.timeType = this.timeType;
            tClone.pivotDirection = this.pivotDirection;
            tClone.targetPivot = this.targetPivot;
            tClone.targetPivot_dayOf = this.targetPivot_dayOf;
            tClone.type = this.type;
            // The data condition is cloned with tClone as its parent, so the copy hangs under the
            // new node and draws its ids from the same lastId counter.
            if (this.dataCond != null)
                tClone.dataCond = (DataCondition)dataCond.TemplateClone(tClone, ref lastId);
            
            // Hands the clone to the three-argument TemplateClone overload for the inherited state
            // once this class's fields have been copied.
            TemplateClone((TimePeriod_Base)clone, parent, ref lastId);
            return clone;
        }

        /// <summary>
        /// Resets the base results first, then the nested data condition with the same full flag.
        /// </summary>
        public override void resetResults(Boolean full)        {
            base.resetResults(full);
            if (dataCond != null)
                dataCond.resetResults(full);
        }

        /// <summary>
        /// Public entry point: it evaluates every target through evaluate2 and returns true when at
        /// least one target passes.
        /// </summary>
        public Boolean evaluate(CqmStandard cqmStandard, List<DataWrapper> targetDataWrapIdSortedList, ref List<DataWrapper> targetFailDataWrapIdSortedList, ReportingPeriod reportingPeriod, PatientDataContainer patientDataContainer, Boolean topLvl, Boolean refresh, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl = null)
        {
            Boolean result = evaluate2(cqmStandard, targetDataWrapIdSortedList, ref targetFailDataWrapIdSortedList, reportingPeriod, patientDataContainer, topLvl, refresh, ref lastId, dataWrapInjectColl);
            
            // The result is stored on the node only when no standard is given or the standard is
            // MeaningfulUse. For other standards the stored value is left as it was and only the
            // return value carries the outcome. A given standard must have stand set, because
            // .Value is read.
            if (cqmStandard == null || cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                this.result = result;
            
            return result;
        }
        
        /// <summary>
        /// Evaluates each target wrapper separately and combines the results with OR, so one
        /// passing target makes the whole call true.
        /// </summary>
        private Boolean evaluate2(CqmStandard cqmStandard, List<DataWrapper> targetDataWrapIdSortedList, ref List<DataWrapper> targetFailDataWrapIdSortedList, ReportingPeriod reportingPeriod, PatientDataContainer patientDataContainer, Boolean topLvl, Boolean refresh, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl = null)
        {
            // A null or empty target list yields false before anything is evaluated.
            if (!ValneVo.NotNullOrEmpty(targetDataWrapIdSortedList))
                return false;
            
            Boolean result = false;
            DataWrapper_InjectionCollection dataWrapInjectCollBase = null;
            Boolean evalResult;

            // The loop runs from the last index down so that RemoveAt at x never shifts items that
            // have not been visited yet.
            for (Int32 x = ValneVo.getCount(targetDataWrapIdSortedList) - 1; x >= 0; x--)
            {
                dataWrapInjectCollBase = null;
                if (dataWrapInjectColl != null)
                {
                    // Each target gets its own new injection collection, and its path position is
                    // advanced one step for this time-period level.
                    dataWrapInjectCollBase = dataWrapInjectColl.getNew(EnumTypes_CQM.LogicType.TimePeriod, true, 1);
                    if (dataWrapInjectCollBase != null)
                        dataWrapInjectCollBase.incrementCurrentLogicPathPosition();
                }

                evalResult = evaluate4(cqmStandard, targetDataWrapIdSortedList[x], reportingPeriod, patientDataContainer, topLvl, refresh, ref lastId, dataWrapInjectCollBase);
                if (evalResult)
                    result = true;
                else
                {
                    // With a standard that has includeAllTriggered false, a failing target is
                    // removed from the caller's list. Otherwise, including when no standard is
                    // given, the target stays and is inserted into the fail list in id order.
                    // Example: with targets of ids 3, 5 and 8 where 5 fails, the first case leaves
                    // 3 and 8, and the second keeps all three and adds 5 to the fail list.
                    if (cqmStandard != null && !cqmStandard.includeAllTriggered)
                        ValneVo.RemoveAt(targetDataWrapIdSortedList, x);
                    else
                        ValneVo.InsertIntoSortedList(ref targetFailDataWrapIdSortedList, targetDataWrapIdSortedList[x], DataWrapper.CompareId());
                }
            }
            
            return result;
        }

        /// <summary>
        /// Used for subColl children: it throws on a null target, unlike evaluate4, and stores the
        /// outcome in the child's inherited result field so that subColl.evaluate can combine the
        /// children afterwards.
        /// </summary>
        private Boolean evaluate3(CqmStandard cqmStandard, DataWrapper targetDataWrap, ReportingPeriod reportingPeriod, PatientDataContainer patientDataContainer, Boolean topLvl, Boolean refresh, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl)
        {            
            if(targetDataWrap == null)
                throw new Exception();
            return (Boolean)(result = evaluate4(cqmStandard, targetDataWrap, reportingPeriod, patientDataContainer, topLvl, refresh, ref lastId, dataWrapInjectColl));
        }

        /// <summary>
        /// Tests one target wrapper. A node with its own criteria compares the target against
        /// windows; a node without them delegates to its children; a node with neither throws.
        /// </summary>
        private Boolean evaluate4(CqmStandard cqmStandard, DataWrapper targetDataWrap, ReportingPeriod reportingPeriod, PatientDataContainer patientDataContainer, Boolean topLvl, Boolean refresh, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl)
        {
            if(targetDataWrap == null)
                return false;
            
            DataWrapper_InjectionCollection dataWrapInjectCollBase = null;
            LogicCollection lc = new LogicCollection();
            Boolean result = false;

            // targetPivot_dayOf is not part of this test, so a node that sets only that flag is
            // treated as a group of children.
            if (pivotRange.HasValue || equalityOperator.HasValue || offset.HasValue || 
                timeType.HasValue || pivotDirection.HasValue || targetPivot.HasValue ||
                type.HasValue)
            {
                // When type is unset, tt keeps the enum's zero value and is compared as that value
                // below.
                Type tt = 0;
                if (type.HasValue)
                    tt = type.Value;
                // Throws unless a reporting period with both a start date and an end date is
                // available.
                if (!(tt.Equals(Type.MultiplePatientEncounters) || reportingPeriod != null) || reportingPeriod.startDate == null || reportingPeriod.endDate == null)
                    throw new Exception();
                
                // OneDataCondition needs event items from either the nested condition or an
                // injection collection.
                if(tt.Equals(Type.OneDataCondition) && dataCond == null && dataWrapInjectColl == null)
                    throw new Exception();
                
                Nullable<DateTime> dataStartDate = null;
                Nullable<DateTime> dataEndDate = null;
                // Defaults for unset criteria: TargetStartToTargetEnd range, Near direction and
                // PivotStart anchor.
                PivotRange ptr = PivotRange.TargetStartToTargetEnd;
                if (pivotRange.HasValue)
                    ptr = pivotRange.Value;
                PivotDirection ptd = PivotDirection.Near;
                if (pivotDirection.HasValue)
                    ptd = pivotDirection.Value;
                TargetPivot ptp = TargetPivot.PivotStart;
                if (targetPivot.HasValue)
                    ptp = targetPivot.Value;

                Nullable<DateTime> targetStartDateTime = null;
                Nullable<DateTime> targetEndDateTime = null;
                List<DataWrapper> targetDataWrapList = null;

                Nullable<DateTime> patientReportingStartDate = null;
                Nullable<DateTime> patientReportingEndDate = null;

                Boolean evalResult;
                // MultiplePatientEncounters, and a window that names no data condition (the types
                // the measures set for their measurement period), compare the target with the
                // reporting period after the offset is applied. The other types compare it with
                // each event of the data condition.
                Boolean onReportingPeriod = tt.Equals(Type.MultiplePatientEncounters) || (dataCond == null && !tt.Equals(Type.OneDataCondition));
                if (onReportingPeriod)
                {
                    patientReportingStartDate = reportingPeriod.startDate;
                    patientReportingEndDate = reportingPeriod.endDate;

                    // The reporting period acts as the pivot item. Its start is required, and the
                    // resulting single window is reused for the comparison below.
                    TimePeriod_Base.applyOffsetToDate(patientReportingStartDate.Value, patientReportingEndDate, equalityOperator, offset, timeType, ptd, ptp, this.targetPivot_dayOf, out targetStartDateTime, out targetEndDateTime);
                    if (targetStartDateTime == null || targetEndDateTime == null)
                        throw new Exception();
                }
                else
                {
                    // An injected item list that matches the TimePeriod type takes precedence over
                    // evaluating the nested data condition.
                    DataWrapper_Injection dataWrapInject = null;
                    if (dataWrapInjectColl != null)
                        dataWrapInject = dataWrapInjectColl.getMatchingInjection(EnumTypes_CQM.LogicType.TimePeriod);
                    if (dataWrapInject != null)
                        targetDataWrapList = dataWrapInject.dataWrapList;
                    else
                    {
                        // A null result marks a condition that has not been evaluated yet, so it
                        // is evaluated only once and its stored items are reused after that.
                        if (dataCond.result == null)
                            dataCond.evaluate(cqmStandard, patientDataContainer, reportingPeriod, refresh, false, ref lastId);
                        targetDataWrapList = dataCond.getDataWrapList(cqmStandard);
                    }
                    // With no event items to compare against, the target fails without any match
                    // record being added.
                    if (!ValneVo.NotNullOrEmpty(targetDataWrapList))
                        return false;
                }

                // The target's start date is required even when the pivot range later uses only
                // its end date.
                if (targetDataWrap.startDate == null)
                    throw new Exception();

                // Only the target dates that the range needs are passed on. Start-only ranges keep
                // dataStartDate, end-only ranges keep dataEndDate, and TargetStartToTargetEnd and
                // WholeDataRange keep both. Any other range leaves both null, which makes
                // evaluate5 return false.
                if (ptr.Equals(PivotRange.TargetStartToTargetEnd) || ptr.Equals(PivotRange.TargetStartToWholeTargetRange) || ptr.Equals(PivotRange.WholeDataRangeToWholeTargetRange))
                    dataStartDate = targetDataWrap.startDate;
                if (ptr.Equals(PivotRange.TargetEndToWholeTargetRange) || ptr.Equals(PivotRange.TargetStartToTargetEnd) || ptr.Equals(PivotRange.WholeDataRangeToWholeTargetRange))
                    dataEndDate = targetDataWrap.endDate;

                evalResult = false;
                // The reporting-period comparison produces exactly one AND entry in lc.
                if (onReportingPeriod)
                {
                    evalResult = evaluate5(dataStartDate, dataEndDate, targetStartDateTime, targetEndDateTime, equalityOperator, ptr, ptd);

                    LogicalOperatorSet los = new LogicalOperatorSet(LogicalOperator.AND, evalResult);
                    ValneVo.Add(ref lc.list, los);                    
                }
                else
                {
                    List<DataWrapper> matchList = null;
                    List<DataWrapper> failList = null;
                    LogicalOperatorSet los;
                    // Each event item of the condition becomes its own pivot, and each one
                    // contributes one AND entry to lc.
                    for (Int32 x = targetDataWrapList.Count - 1; x >= 0; x--)
                    {
                        DataWrapper dataWrap = (DataWrapper)targetDataWrapList[x];
                        if (ptp.Equals(TargetPivot.PivotEnd) && !dataWrap.endDate.HasValue)
                        {
                            //add AND result to LogicCollection not dealing with situation where endDate is null--this means targetDataWrap has a null endDate and is a point in time, and ptp is TargetPivot.PivotEnd thus not possible because point in time has no end date, and no point in time can fall within another point in time, therefore this condition fails (result == false)
                            LogicalOperatorSet tempLos = new LogicalOperatorSet(LogicalOperator.AND, false);
                            ValneVo.Add(ref lc.list, tempLos);
                        }
                        else
                        {
                            // The event's own start and end dates become the pivot range for the
                            // window.
                            patientReportingStartDate = dataWrap.startDate;
                            patientReportingEndDate = dataWrap.endDate;
                            
                            TimePeriod_Base.applyOffsetToDate(patientReportingStartDate.Value, patientReportingEndDate, equalityOperator, offset, timeType, ptd, ptp, this.targetPivot_dayOf, out targetStartDateTime, out targetEndDateTime);
                            if (targetStartDateTime == null || targetEndDateTime == null)
                                throw new Exception();
                            
                            evalResult = evaluate5(dataStartDate, dataEndDate, targetStartDateTime, targetEndDateTime, equalityOperator, ptr, ptd);
                            
                            los = new LogicalOperatorSet(LogicalOperator.AND, evalResult);
                            ValneVo.Add(ref lc.list, los);

                            // Each compared event is filed by id into either the match list or the
                            // fail list for this target.
                            if (evalResult)
                                ValneVo.InsertIntoSortedList(ref matchList, dataWrap, DataWrapper.CompareId());
                            else
                                ValneVo.InsertIntoSortedList(ref failList, dataWrap, DataWrapper.CompareId());
                        }
                    }

                    // A match record pairs this target with its matching and failing events. It is
                    // added only when at least one event was actually compared, because events
                    // skipped by the PivotEnd rule above go into neither list.
                    if (ValneVo.NotNullOrEmpty(matchList) || ValneVo.NotNullOrEmpty(failList))
                    {
                        TargetDataWrapMatch tdwm = new TargetDataWrapMatch(targetDataWrap, matchList, failList);
                        ValneVo.Add(ref targetDataWrapMatchList, tdwm);
                    }
                }

                // Every entry carries LogicalOperator.AND, and the collection combines them.
                result = (Boolean)lc.evaluate();
            }
            else if (ValneVo.NotNullOrEmpty(subColl.list))
            {
                // Children run in list order, and each receives its own injection collection keyed
                // by its index x.
                for (Int32 x = 0; x < subColl.list.Count; x++)
                {
                    TimePeriod_Base tp = (TimePeriod_Base)subColl.list[x];
                    
                    dataWrapInjectCollBase = null;
                    if (dataWrapInjectColl != null)
                    {
                        dataWrapInjectCollBase = dataWrapInjectColl.getNew(EnumTypes_CQM.LogicType.TimePeriod, false, 1, x);
                        if (dataWrapInjectCollBase != null)
                            dataWrapInjectCollBase.incrementCurrentLogicPathPosition();
                    }

                    // Children are always evaluated with topLvl false, and their return value is
                    // ignored because the outcome is read from their stored result.
                    tp.evaluate3(cqmStandard, targetDataWrap, reportingPeriod, patientDataContainer, false, refresh, ref lastId, dataWrapInjectCollBase);
                }
                // The group result comes from subColl combining the results that evaluate3 stored
                // on each child.
                result = (Boolean)subColl.evaluate();
            }
            else
                throw new Exception();

            return result;
        }

        /// <summary>
        /// Compares the target dates chosen in evaluate4 with the window [targetStartDate,
        /// targetEndDate] according to the pivot range and the direction.
        /// </summary>
        private Boolean evaluate5(Nullable<DateTime> dataStartDate, Nullable<DateTime> dataEndDate, Nullable<DateTime> targetStartDate, Nullable<DateTime> targetEndDate, Nullable<EqualityOperator> equalityOperator, PivotRange pivotRange, PivotDirection pivotDirection)
        {
            // applyOffsetToDate must have produced both window bounds before this point.
            if (targetStartDate == null || targetEndDate == null)
                throw new Exception();

            // Start-only range: Before and After go to evaluate6, During requires an exact match
            // with the window start, and any other direction tests inclusive containment. Example:
            // with a window from 08:00 to 12:00, a start at 12:00 passes containment but fails
            // During.
            if (pivotRange.Equals(PivotRange.TargetStartToWholeTargetRange))
            {
                if (dataStartDate == null)
                    return false;
                if (pivotDirection.Equals(PivotDirection.Before) || pivotDirection.Equals(PivotDirection.After))
                    return evaluate6(dataStartDate, targetStartDate, targetEndDate, equalityOperator, pivotDirection);
                else if (pivotDirection.Equals(PivotDirection.During))
                    return dataStartDate.Value.Equals(targetStartDate.Value);
                else
                    return (dataStartDate.Value >= (DateTime)targetStartDate && dataStartDate.Value <= (DateTime)targetEndDate);
            }
            else if (pivotRange.Equals(PivotRange.TargetEndToWholeTargetRange))
            {
                // End-only range: the same rules as the start-only range, applied to the target's
                // end date. During again compares against the window start.
                if (dataEndDate == null)
                    return false;
                if (pivotDirection.Equals(PivotDirection.Before) || pivotDirection.Equals(PivotDirection.After))
                    return evaluate6(dataEndDate, targetStartDate, targetEndDate, equalityOperator, pivotDirection);
                else if (pivotDirection.Equals(PivotDirection.During))
                    return dataEndDate.Value.Equals(targetStartDate);
                else
                    return (dataEndDate.Value >= (DateTime)targetStartDate && dataEndDate.Value <= (DateTime)targetEndDate);
            }
            //Evaluate If Data Touches Target
            else if (pivotRange.Equals(PivotRange.WholeDataRangeToWholeTargetRange))
            {
                // A missing bound is opened out to DateTime.MinValue or DateTime.MaxValue, so a
                // target with only a start date reaches forward without limit.
                if (dataStartDate == null && dataEndDate == null)
                    return false;
                if (dataStartDate == null)
                    dataStartDate = DateTime.MinValue;
                if (dataEndDate == null)
                    dataEndDate = DateTime.MaxValue;
                // Zero-length ranges are widened by one second so that a point in time can still
                // meet another range.
                if (dataStartDate.Value.Equals(dataEndDate.Value))
                    dataEndDate = dataEndDate.Value.AddSeconds(1);
                if (targetStartDate.Value.Equals(targetEndDate.Value))
                    targetEndDate = targetEndDate.Value.AddSeconds(1);

                // The false argument creates mutable TimeRange instances.
                TimeRange datTR = new TimeRange((DateTime)dataStartDate, (DateTime)dataEndDate, false);
                TimeRange tarTR = new TimeRange((DateTime)targetStartDate, (DateTime)targetEndDate, false);
                
                // Itenso's IntersectsWith counts ranges that only touch, whereas OverlapsWith
                // below does not. Example: data from 09:00 to 10:00 against a target from 10:00 to
                // 11:00 intersects but does not overlap.
                return datTR.IntersectsWith(tarTR);
            }
            //Evaluate If Data Is During Target
            else
            {
                // Same null handling and one-second widening as the branch above. It serves
                // TargetStartToTargetEnd and any range not matched earlier.
                if (dataStartDate == null && dataEndDate == null)
                    return false;
                if (dataStartDate == null)
                    dataStartDate = DateTime.MinValue;
                if (dataEndDate == null)
                    dataEndDate = DateTime.MaxValue;
                if (dataStartDate.Value.Equals(dataEndDate.Value))
                    dataEndDate = dataEndDate.Value.AddSeconds(1);
                if (targetStartDate.Value.Equals(targetEndDate.Value))
                    targetEndDate = targetEndDate.Value.AddSeconds(1);
                
                TimeRange datTR = new TimeRange((DateTime)dataStartDate, (DateTime)dataEndDate, false);
                TimeRange tarTR = new TimeRange((DateTime)targetStartDate, (DateTime)targetEndDate, false);

                // Ranges that only share an end point fail here.
                return datTR.OverlapsWith(tarTR);
            }
        }

        /// <summary>
        /// Checks a single date against a Before or After window. Any direction other than Before
        /// is treated as After, and the operator sets which window ends are inclusive.
        /// </summary>
        private Boolean evaluate6(Nullable<DateTime> dataDate, Nullable<DateTime> targetStartDate, Nullable<DateTime> targetEndDate, Nullable<EqualityOperator> equalityOperator, PivotDirection pivotDirection)
        {
            // Needs the date, both bounds and an operator, and rejects Near, which has no side to
            // compare.
            if (dataDate == null || targetStartDate == null || targetEndDate == null || equalityOperator == null || pivotDirection.Equals(PivotDirection.Near))
                throw new Exception();

            // Strict operators exclude both window ends for either direction. The OrEqualTo
            // operators include the start for Before and the end for After. Example: Before with
            // GreaterThanOrEqualTo, 30 Days and pivot P gives the window [P-30d, P], so a date at
            // P-30d passes and a date at P fails.
            if (equalityOperator.Equals(EqualityOperator.LessThan) || equalityOperator.Equals(EqualityOperator.GreaterThan))
            {
                if (pivotDirection.Equals(PivotDirection.Before))
                    return dataDate.Value > targetStartDate.Value && dataDate.Value < targetEndDate.Value;
                else
                    return dataDate.Value > targetStartDate.Value && dataDate.Value < targetEndDate.Value;
            }
            else if (equalityOperator.Equals(EqualityOperator.LessThanOrEqualTo) || equalityOperator.Equals(EqualityOperator.GreaterThanOrEqualTo))
                if (pivotDirection.Equals(PivotDirection.Before))
                    return dataDate.Value >= targetStartDate.Value && dataDate.Value < targetEndDate.Value;
                else
                    return dataDate.Value > targetStartDate.Value && dataDate.Value <= targetEndDate.Value;
            else if (equalityOperator.Equals(EqualityOperator.NotEqualTo)) {
                // NotEqualTo only rejects a date equal to the window start (Before) or the window
                // end (After).
                if (pivotDirection.Equals(PivotDirection.Before))
                    return !dataDate.Value.Equals(targetStartDate.Value);
                else
                    return !dataDate.Value.Equals(targetEndDate.Value);
            }
            else {
                // Any remaining operator requires the date to equal the window start for Before or
                // the window end for After.
                if (pivotDirection.Equals(PivotDirection.Before))
                    return dataDate.Value.Equals(targetStartDate.Value);
                else
                    return dataDate.Value.Equals(targetEndDate.Value);
            }
        }

        #endregion

        #region Static Public Methods
        /// <summary>
        /// Turns a pivot range plus the offset criteria into the window bounds that evaluate5 and
        /// evaluate6 test. Both outputs start as null so that they reach the caller even on paths
        /// that never set them.
        /// </summary>
        static public void applyOffsetToDate(DateTime startDateTime, Nullable<DateTime> endDateTime, Nullable<EqualityOperator> equalityOperator, Nullable<double> offset, Nullable<TimeType> timeType, PivotDirection pivotDirection, TargetPivot targetPivot, Boolean targetPivot_dayOf, out Nullable<DateTime> targetStartDateTime, out Nullable<DateTime> targetEndDateTime)
        {
            targetStartDateTime = null;
            targetEndDateTime = null;

            // Day-of snapping happens before the offset, so the offset is measured from midnight
            // of the pivot's day.
            if (targetPivot_dayOf) {
                // For Before and After, only the anchoring date is moved back to midnight of its
                // day.
                if (!pivotDirection.Equals(PivotDirection.Near))
                {
                    if (targetPivot.Equals(TargetPivot.PivotStart))
                        startDateTime = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 0, 0, 0, 0);
                    else if (targetPivot.Equals(TargetPivot.PivotEnd))
                        endDateTime = new DateTime(endDateTime.Value.Year, endDateTime.Value.Month, endDateTime.Value.Day, 0, 0, 0, 0);
                }
                else
                {
                    // For Near, the window becomes the whole calendar day of the anchor, from
                    // 00:00:00.000 to 23:59:59.999.
                    if (targetPivot.Equals(TargetPivot.PivotStart))
                    {
                        startDateTime = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 0, 0, 0, 0);
                        // Built from the start date already snapped on the line above, so both
                        // bounds fall on the same day.
                        endDateTime = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 23, 59, 59, 999);
                    }
                    else if (targetPivot.Equals(TargetPivot.PivotEnd))
                    {
                        // PivotEnd here needs an end date, because endDateTime.Value is read.
                        startDateTime = new DateTime(endDateTime.Value.Year, endDateTime.Value.Month, endDateTime.Value.Day, 0, 0, 0, 0);
                        endDateTime = new DateTime(endDateTime.Value.Year, endDateTime.Value.Month, endDateTime.Value.Day, 23, 59, 59, 999);
                    }
                }
            }

            // Before: the anchor is the start or the end of the pivot range, and the window lies
            // at or ahead of it in time.
            if (pivotDirection.Equals(PivotDirection.Before))
            {
                DateTime tempDateTime;
                if (targetPivot.Equals(TargetPivot.PivotStart)) 
                    tempDateTime = startDateTime;
                else
                    tempDateTime = endDateTime.Value;
                // An offset is applied only when both offset and timeType are set, and then the
                // operator must be one of the four ordering operators, or the method throws.
                if (offset != null && timeType != null)
                {
                    // LessThan operators open the window back to the earliest date and end it the
                    // offset before the anchor. Example: 2 Years from an anchor yields [MinValue,
                    // anchor minus 2 years].
                    if (equalityOperator.Value.Equals(EqualityOperator.LessThanOrEqualTo) || equalityOperator.Value.Equals(EqualityOperator.LessThan))
                    {
                        targetStartDateTime = DateTime.MinValue;
                        if (timeType.Equals(TimeType.Years))
                            targetEndDateTime = tempDateTime.AddYears((Int32)offset.Value * -1);
                        else if (timeType.Equals(TimeType.Months))
                            targetEndDateTime = tempDateTime.AddMonths((Int32)offset.Value * -1);
                        else if (timeType.Equals(TimeType.Days))
                            targetEndDateTime = tempDateTime.AddDays((Int32)offset.Value * -1);
                        else
                            throw new Exception ();
                    }
                    else if (equalityOperator.Value.Equals(EqualityOperator.GreaterThanOrEqualTo) || equalityOperator.Value.Equals(EqualityOperator.GreaterThan))
                    {
                        // GreaterThan operators close the window at the anchor and start it the
                        // offset before. Example: 30 Days gives [anchor-30d, anchor].
                        targetEndDateTime = tempDateTime;

                        if (timeType.Equals(TimeType.Years))
                            targetStartDateTime = tempDateTime.AddYears((Int32)offset.Value * -1);
                        else if (timeType.Equals(TimeType.Months))
                            targetStartDateTime = tempDateTime.AddMonths((Int32)offset.Value * -1);
                        else if (timeType.Equals(TimeType.Days))
                            targetStartDateTime = tempDateTime.AddDays((Int32)offset.Value * -1);
                        else
                            throw new Exception();
                    }
                    else
                        throw new Exception();
                }
                else
                {
                    // Without an offset, the window covers everything up to the anchor.
                    targetStartDateTime = DateTime.MinValue;
                    targetEndDateTime = tempDateTime;
                }
            }
            else if (pivotDirection.Equals(PivotDirection.After))
            {
                // After mirrors Before, but Years is not accepted and reaches the throw.
                DateTime tempDateTime;
                if (targetPivot.Equals(TargetPivot.PivotStart))
                    tempDateTime = startDateTime;
                else
                    tempDateTime = endDateTime.Value;

                if (offset != null && timeType != null)
                {
                    // LessThan operators start the window the offset after the anchor and leave it
                    // open to the latest date.
                    if (equalityOperator.Value.Equals(EqualityOperator.LessThanOrEqualTo) || equalityOperator.Value.Equals(EqualityOperator.LessThan))
                    {
                        targetEndDateTime = DateTime.MaxValue;

                        if (timeType.Equals(TimeType.Months))
                            targetStartDateTime = tempDateTime.AddMonths((Int32)offset.Value);
                        else if (timeType.Equals(TimeType.Days))
                            targetStartDateTime = tempDateTime.AddDays((Int32)offset.Value);
                        else
                            throw new Exception();
                    }
                    else if (equalityOperator.Value.Equals(EqualityOperator.GreaterThanOrEqualTo) || equalityOperator.Value.Equals(EqualityOperator.GreaterThan))
                    {
                        // GreaterThan operators start at the anchor and end the offset later.
                        // Example: 3 Months gives [anchor, anchor plus 3 months].
                        targetStartDateTime = tempDateTime;

                        if (timeType.Equals(TimeType.Months))
                            targetEndDateTime = tempDateTime.AddMonths((Int32)offset.Value);
                        else if (timeType.Equals(TimeType.Days))
                            targetEndDateTime = tempDateTime.AddDays((Int32)offset.Value);
                        else
                            throw new Exception();
                    }
                    else
                        throw new Exception();
                }
                else
                {
                    // Without an offset, the window covers everything from the anchor onward.
                    targetStartDateTime = tempDateTime;
                    targetEndDateTime = DateTime.MaxValue;
                }
            }
            else
            {
                // Near and any other direction keep the pivot range as it is. Offset and operator
                // are ignored here.
                if (targetPivot.Equals(TargetPivot.PivotStart))
                {
                    targetStartDateTime = startDateTime;
                    // A missing end is treated as open-ended when anchoring on the start.
                    if (endDateTime != null)
                        targetEndDateTime = endDateTime;
                    else
                        targetEndDateTime = DateTime.MaxValue;
                }
                else
                {
                    // With PivotEnd, the end bound stays null when the pivot has no end date, and
                    // evaluate4 then throws.
                    targetStartDateTime = startDateTime;
                    targetEndDateTime = (Nullable<DateTime>)endDateTime;
                }
            }
        }

        #endregion
    }
}
