/*
 * Builds the version-10 criteria tree for a quality measure by overriding selected hooks of the
 * 155v5 spec: the value-set year, the version number, the embedded spec XML, and the condition
 * trees for outpatient visits, numerator and denominator exclusion. Each tree method creates
 * DataCondition nodes under a given parent and adds them to that parent's subColl list. It then
 * sets each node's logical operator, entry type, time period and code ranges, which are looked up
 * by value-set OID through getCodeRangeCollFromSqlite. One template instance is built under a lock
 * and has its logic initialised once, and every caller receives a TemplateClone of it. The lastId
 * counter is passed by ref through every node, time-period and match constructor, so all of them
 * share one running counter.
 */
using normeto.opti.utilities;
using System.Collections.Generic;
using PrineVex;
using normeto.libs;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using PivotRange = PrineVex.EnumTypes.PivotRange;
    using PivotDirection = PrineVex.EnumTypes.PivotDirection;
    using TimePeriod_Type = PrineVex.EnumTypes.Type;
    /// <summary>
    /// Everything not overridden here is inherited unchanged from 155v5. The two helper methods for
    /// the denominator exclusion are new and virtual, so a subclass can replace either branch
    /// without rewriting initLogic_denominatorExclusion.
    /// </summary>
    public class ClinicalQualityMeasureSpec_155v10 : ClinicalQualityMeasureSpec_155v5
    {
        /// <summary>
        /// Read without the lock on every call. It is set true only after the template has been
        /// constructed and initLogic has run.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The shared template. It is not returned to callers; getMeasureSpec hands out clones of
        /// it.
        /// </summary>
        private static ClinicalQualityMeasureSpec_155v10 measureSpec = null;
        /// <summary>
        /// This is declared `new static`, so it hides the base class's getMeasureSpec rather than
        /// overriding it, and the version that runs depends on the class named at the call site. On
        /// the first call, lastId is advanced by the whole initLogic build and then by the clone;
        /// later calls go straight to the clone.
        /// </summary>
        public new static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                //only init spec once at startup if possible
                lock (measureSpec_lockObj)
                {
                    //double-checked locking
                    if (!measureSpec_isInit)
                    {
                        // The second check inside the lock means a thread that waited on the lock
                        // while another thread built the spec does not build it again.
                        measureSpec = new ClinicalQualityMeasureSpec_155v10();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // The caller's counter is also passed to TemplateClone, so the clone draws from the
            // same lastId sequence as the rest of the caller's objects.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Selects the 2022 value-set version for this spec, in place of whatever the base class
        /// returns.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2022;
        }
        protected override int getVersion()
        {
            return 10;
        }
        protected override string getSpecXmlStr()
        {
            // Spec XML comes from the embedded resource named CMS155v10.
            return Files1.Properties.Resources.CMS155v10;
        }

        /// <summary>
        /// Returns one Procedure node with entry type EncounterPerformed and seven children, one
        /// per visit value set, each marked OR. Unlike the numerator and exclusion roots, this node
        /// is not inserted into dataConditionList; it is only attached to the parent that was
        /// passed in.
        /// </summary>
        protected override DataCondition initLogic_outpatientVisitsDataCond(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond2 = null;

            dataCond = new DataCondition(parent, DataType.Procedure, ref lastId);
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.entryType = QrdaCat1EntryType.EncounterPerformed;

            // Every time period in this spec uses the same four settings: AND,
            // BeforeOrStartsDuring, After and OverlappingTimePeriod. A change to one branch's
            // timing has to be made at each such block.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond.timePeriod.pivotDirection = PivotDirection.After;
            dataCond.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;

            // The children pass null where the parent passes a DataType. They carry only a code
            // range, while the data type, entry type and timing sit on the parent node.
            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            // The list is passed by ref, so Add is able to replace the parent's list reference
            // itself. Adding any other way could lose the child if the list is reassigned.
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");//Office Visit

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");//Preventative Care Services - Established Office Visit, 18 and Up

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");//Preventative Care Services - Established Office Visit, 12 to 17

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");//Preventative Care Services - Individual Counseling

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");//Home Healthcare Services Evaluation and Management

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");//Nursing Facility Evaluation and Management

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");//Psychiatric Collaborative Care Management

            return dataCond;
        }

        /// <summary>
        /// The numerator root has populationCriteriaSplit set and three children indexed 0, 1 and
        /// 2. These are BMI percentile with height and weight, regular exercise, and nutrition
        /// education or counseling, in that order.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond2 = null;
            DataCondition dataCond3 = null;

            dataCond = new DataCondition(this, MeasurePortion.Numerator, null, ref lastId);
            // The root is kept in dataConditionList at the position chosen by
            // CompareCqmPortionType rather than appended, so the list stays in the comparer's
            // order whichever initLogic method runs first.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.populationCriteriaSplit = true;

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            // The index ties this child to one population-criteria group; the three children here
            // use 0, 1 and 2 without gaps or duplicates.
            dataCond2.populationCriteriaIndex = 0;
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.PhysicalExamPerformed;

            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;

            // Group 0 needs three measurements, each marked AND: BMI percentile
            // (DataType.BmiPercentile), height and weight. Each is a separate typed child with its
            // own value set under the single PhysicalExamPerformed node.
            dataCond3 = new DataCondition(dataCond2, DataType.BmiPercentile, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.AND;
            dataCond3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1012");//Body Mass Index (BMI) Percentile

            dataCond3 = new DataCondition(dataCond2, DataType.Height, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.AND;
            dataCond3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1014");//Body Height

            dataCond3 = new DataCondition(dataCond2, DataType.Weight, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.AND;
            dataCond3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1015");//Body Weight

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            // Group 1 differs from group 2 only in its index and value set; both are
            // InterventionPerformed nodes with one AND child of the same DataType.
            dataCond2.populationCriteriaIndex = 1;
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.InterventionPerformed;

            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;

            dataCond3 = new DataCondition(dataCond2, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.AND;
            dataCond3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.195.12.1003");//Regular Exercise

            dataCond2 = new DataCondition(dataCond, null, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            // Group 2 has the same shape as group 1 and uses the nutrition education or counseling
            // value set.
            dataCond2.populationCriteriaIndex = 2;
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.InterventionPerformed;

            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;

            dataCond3 = new DataCondition(dataCond2, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.AND;
            dataCond3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1035");//Nutrition Education or Counseling

            return dataCond;
        }

        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond2 = null;

            // The exclusion root is inserted into the sorted dataConditionList in the same way as
            // the numerator root, and it combines its two branches with OR.
            dataCond = new DataCondition(this, MeasurePortion.DenominatorExclusion, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.logicalOperator = LogicalOperator.OR;

            // The helper builds its subtree with dataCond as parent but does not add it to the
            // parent's list, so the Add call here is what attaches it. The OR assigned afterwards
            // replaces whatever operator the helper set.
            dataCond2 = hasHospice(dataCond, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;

            dataCond2 = pregnancyDiagnosisWhichOverlapsMeasurementPeriod(dataCond, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.logicalOperator = LogicalOperator.OR;

            return dataCond;
        }

        /// <summary>
        /// Returns an OR node with three branches: an inpatient encounter with a hospice discharge,
        /// a hospice-care intervention order, and a hospice-care intervention performed. Each
        /// branch has its own entry type, timing and code range.
        /// </summary>
        protected virtual DataCondition hasHospice(object parent, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond2 = null;
            DataCondition dataCond3 = null;

            dataCond = new DataCondition(parent, null, ref lastId);
            dataCond.description = "Has Hospice";
            dataCond.logicalOperator = LogicalOperator.OR;

            dataCond2 = new DataCondition(dataCond, DataType.Procedure, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.description = "Encounter Inpatient - Encounter Performed";
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.EncounterPerformed;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.666.5.307");//Encounter Inpatient

            // The inpatient encounter branch carries a DataMatch whose codeTrigger holds the two
            // discharge-disposition codes. Both match flags are set true, and the trigger is owned
            // by the match object, not by the encounter's subColl.
            dataCond2.codeMatch = new DataMatch(dataCond2, ref lastId);
            dataCond2.codeMatch.logicalOperator = LogicalOperator.AND;
            dataCond2.codeMatch.addMatchingToTargetDataWrap = true;
            dataCond2.codeMatch.matchDataWrapId = true;

            dataCond2.codeMatch.codeTrigger = new DataCondition(dataCond2.codeMatch, null, ref lastId);
            dataCond2.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;

            // The trigger's children are added to the trigger's own subColl list, not to
            // dataCond2's list, because the trigger node is their parent.
            dataCond3 = new DataCondition(dataCond2.codeMatch.codeTrigger, DataType.DischargeDisposition, ref lastId);
            ValneVo.Add(ref dataCond2.codeMatch.codeTrigger.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.OR;
            // This code range is built inline from a single literal SNOMED CT code (code system
            // OID 2.16.840.1.113883.6.96) instead of being loaded from a value set. Changing the
            // code means editing this literal.
            dataCond3.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] { new CodeRange(new Code("428371000124100", "Discharge to healthcare facility for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT")) }));

            dataCond3 = new DataCondition(dataCond2.codeMatch.codeTrigger, DataType.DischargeDisposition, ref lastId);
            ValneVo.Add(ref dataCond2.codeMatch.codeTrigger.subColl.list, dataCond3);
            dataCond3.logicalOperator = LogicalOperator.OR;
            dataCond3.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>(new CodeRange[] { new CodeRange(new Code("428361000124107", "Discharge to home for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT")) }));

            dataCond2 = new DataCondition(dataCond, DataType.InterventionOrder, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.description = "Hospice care ambulatory - Intervention Order";
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.InterventionOrder;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;
            // The order branch and the performed branch both load the same value set OID. They
            // differ only in DataType, entryType and description.
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");//Hospice care ambulatory

            dataCond2 = new DataCondition(dataCond, DataType.InterventionPerformed, ref lastId);
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            dataCond2.description = "Hospice care ambulatory - Intervention Performed";
            dataCond2.logicalOperator = LogicalOperator.OR;
            dataCond2.entryType = QrdaCat1EntryType.InterventionPerformed;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond2.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond2.timePeriod.pivotDirection = PivotDirection.After;
            dataCond2.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;
            dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");//Hospice care ambulatory

            return dataCond;
        }

        /// <summary>
        /// Builds a single Diagnosis node with entry type DiagnosisActive and the pregnancy value
        /// set; it has no children. As with hasHospice, the caller has to add the returned node to
        /// the parent's list.
        /// </summary>
        protected virtual DataCondition pregnancyDiagnosisWhichOverlapsMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition dataCond = null;

            dataCond = new DataCondition(parent, DataType.Diagnosis, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.entryType = QrdaCat1EntryType.DiagnosisActive;

            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond.timePeriod.pivotRange = PivotRange.BeforeOrStartsDuring;
            dataCond.timePeriod.pivotDirection = PivotDirection.After;
            dataCond.timePeriod.type = TimePeriod_Type.OverlappingTimePeriod;
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.378");//Pregnancy
            return dataCond;
        }
        /// <summary>
        /// The constructor only chains to the base class and does not build the logic.
        /// getMeasureSpec calls initLogic separately, so an instance created directly with new has
        /// no criteria until initLogic is called.
        /// </summary>
        public ClinicalQualityMeasureSpec_155v10() : base()
        {
        }
    }
}
