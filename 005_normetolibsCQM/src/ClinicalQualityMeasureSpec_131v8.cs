/*
 * Builds the condition tree for version 8 of measure 131 by overriding construction hooks
 * inherited from the version 7 class. getMeasureSpec builds one master instance under a
 * double-checked lock, runs initLogic on it once, and hands each caller a TemplateClone of it. The
 * numerator and denominator exclusion hooks assemble trees of DataCondition, TimePeriod, AgeTarget
 * and DataMatch nodes, and every constructor receives the shared ref lastId counter. The protected
 * virtual helpers return the root of a subtree without adding it to any list; the calling code
 * adds it to a subColl list and sets its logicalOperator.
 */
using PrineVex;
using normeto.opti.utilities;
using System;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    ///<summary>This is a C# implementation of 2020 NQF MeasureID 131 Diabetic Eye Exam v8</summary>
    public class ClinicalQualityMeasureSpec_131v8 : ClinicalQualityMeasureSpec_131v7
    {
        /// <summary>
        /// Becomes true only after the master instance is fully built by initLogic; the check
        /// outside the lock reads it so that later calls skip locking.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Guards creation of the master so that only one thread runs the constructor and
        /// initLogic.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The single master tree. It stays null until the first getMeasureSpec call builds it, and
        /// this class hands out only clones of it, never the master itself.
        /// </summary>
        private static ClinicalQualityMeasureSpec_131v8 measureSpec = null;

        ///<summary>This method returns a fully implemented version of CMS 131 Version 8.</summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // Fast path: once the flag is set, calls go straight to cloning without taking the
            // lock.
            if (measureSpec_isInit == false)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock because two threads can both pass the outer
                    // check; the second thread to enter finds the flag set and does not build a
                    // second master.
                    if (measureSpec_isInit == false)
                    {
                        //Initialize the master (do once) version
                        measureSpec = new ClinicalQualityMeasureSpec_131v8();
                        // Only the first caller's lastId is passed by ref into initLogic and into
                        // the node constructors it reaches. Later callers skip this step entirely.
                        measureSpec.initLogic(ref lastId);

                        //Mark it initialized
                        measureSpec_isInit = true;
                    }
                }
            }

            // Every call, including the first, returns TemplateClone of the master with the
            // caller's own counter.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Selects the 2020 edition of value sets, overriding the inherited choice.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2020;
        }

        protected override int getVersion()
        {
            // Version number 8 for this spec.
            return 8;
        }

        protected override string getSpecXmlStr()
        {
            // The measure's XML specification text is read from the embedded resource named
            // CMS131v8.
            return Files1.Properties.Resources.CMS131v8;
        }



        /// <summary>
        /// Builds the numerator tree: a Patient root with two OR encounter branches, each holding a
        /// Diagnosis condition and a RetinalOrDilatedEyeExam condition with the same two value
        /// sets. The branches differ in three ways. The second Diagnosis uses XOR instead of AND.
        /// The first exam period is a single OR period pivoting Before, while the second exam
        /// period is AND with two OR sub-periods. This method inserts the root into
        /// dataConditionList and returns it.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition dataCond_Patient = null;
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_Diagnosis_1 = null;
            DataCondition dataCond_RetinalOrDilatedEyeExam_2 = null;

            //---------------------
            //Numerator
            dataCond_Patient = new DataCondition(this, MeasurePortion.Numerator, lastId: ref lastId);
            // Inserted with the CompareCqmPortionType comparer rather than appended, so
            // dataConditionList keeps the order that comparer defines no matter which portion hook
            // runs first.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond_Patient, DataCondition.CompareCqmPortionType());

            //Do a standard override on this
            //Use value set: 2.16.840.1.113883.3.6167.1.4.99
            dataCond_Patient.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Creates a new override collection on the root and gives it one entry that pairs the
            // MIPS standard with an alternate value set identifier.
            dataCond_Patient.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            //Initial Patient Population
            dataCond_Encounter_0 = new DataCondition(dataCond_Patient, lastId: ref lastId);
            // Children are appended with Add, so subColl order follows creation order; this first
            // encounter branch becomes the Patient root's first child.
            ValneVo.Add(ref dataCond_Patient.subColl.list, dataCond_Encounter_0);
            // Both encounter branches under the root are marked OR.
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //Diagnosis
            dataCond_Diagnosis_1 = new DataCondition(dataCond_Encounter_0, DataType.Diagnosis, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Diagnosis_1);
            dataCond_Diagnosis_1.logicalOperator = LogicalOperator.AND;
            // The diagnosis is matched as an active diagnosis entry and read by its value
            // (entrySubType Value), while the exam below is read by its code.
            dataCond_Diagnosis_1.entryType = QrdaCat1EntryType.DiagnosisActive;
            dataCond_Diagnosis_1.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_Diagnosis_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.327");
            dataCond_Diagnosis_1.timePeriod = new TimePeriod(dataCond_Diagnosis_1, lastId: ref lastId);
            // Pivot range EARLIEST with direction Before. This period has no offset or time unit,
            // unlike the 12-month sub-period in the second branch.
            dataCond_Diagnosis_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Diagnosis_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Diagnosis_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //RetinalOrDilatedEyeExam
            dataCond_RetinalOrDilatedEyeExam_2 = new DataCondition(dataCond_Encounter_0, DataType.RetinalOrDilatedEyeExam, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_RetinalOrDilatedEyeExam_2);
            dataCond_RetinalOrDilatedEyeExam_2.logicalOperator = LogicalOperator.AND;
            dataCond_RetinalOrDilatedEyeExam_2.entryType = QrdaCat1EntryType.PhysicalExamPerformed;
            dataCond_RetinalOrDilatedEyeExam_2.entrySubType = QrdaCat1SubEntryType.Code;
            dataCond_RetinalOrDilatedEyeExam_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.115.12.1088");
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod = new TimePeriod(dataCond_RetinalOrDilatedEyeExam_2, lastId: ref lastId);
            // In this first branch the exam's only period is marked OR and pivots Before, with no
            // sub-periods.
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod.logicalOperator = LogicalOperator.OR;
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Initial Patient Population
            dataCond_Encounter_0 = new DataCondition(dataCond_Patient, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Patient.subColl.list, dataCond_Encounter_0);
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //Diagnosis
            dataCond_Diagnosis_1 = new DataCondition(dataCond_Encounter_0, DataType.Diagnosis, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Diagnosis_1);
            // Only this second-branch Diagnosis uses XOR; the first branch's otherwise identical
            // Diagnosis uses AND.
            dataCond_Diagnosis_1.logicalOperator = LogicalOperator.XOR;
            dataCond_Diagnosis_1.entryType = QrdaCat1EntryType.DiagnosisActive;
            dataCond_Diagnosis_1.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_Diagnosis_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.327");
            dataCond_Diagnosis_1.timePeriod = new TimePeriod(dataCond_Diagnosis_1, lastId: ref lastId);
            dataCond_Diagnosis_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Diagnosis_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Diagnosis_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //RetinalOrDilatedEyeExam
            dataCond_RetinalOrDilatedEyeExam_2 = new DataCondition(dataCond_Encounter_0, DataType.RetinalOrDilatedEyeExam, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_RetinalOrDilatedEyeExam_2);
            dataCond_RetinalOrDilatedEyeExam_2.logicalOperator = LogicalOperator.AND;
            dataCond_RetinalOrDilatedEyeExam_2.entryType = QrdaCat1EntryType.PhysicalExamPerformed;
            dataCond_RetinalOrDilatedEyeExam_2.entrySubType = QrdaCat1SubEntryType.Code;
            dataCond_RetinalOrDilatedEyeExam_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.115.12.1088");
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod = new TimePeriod(dataCond_RetinalOrDilatedEyeExam_2, lastId: ref lastId);
            // Here the exam period is AND and sets no pivot of its own; the two sub-periods added
            // below carry the timing.
            dataCond_RetinalOrDilatedEyeExam_2.timePeriod.logicalOperator = LogicalOperator.AND;

            //Pivots outside outside retinal/dialated eye exam:
            TimePeriod dataCond_sameMeasurementPeriod_0 = new TimePeriod(dataCond_RetinalOrDilatedEyeExam_2.timePeriod, lastId:ref lastId);
            ValneVo.Add(ref dataCond_RetinalOrDilatedEyeExam_2.timePeriod.subColl.list, dataCond_sameMeasurementPeriod_0);
            dataCond_sameMeasurementPeriod_0.logicalOperator = LogicalOperator.OR;
            dataCond_sameMeasurementPeriod_0.pivotDirection = PivotDirection.Before;
            dataCond_sameMeasurementPeriod_0.type = global::PrineVex.EnumTypes.Type.Logic;

            // Second sub-period: pivot range ANY, direction After, anchored on the pivot start.
            // offset 12 with timeType Months sets a 12-month distance, and GreaterThanOrEqualTo is
            // the comparison applied to it.
            TimePeriod dataCond_sameYear_1 = new TimePeriod(dataCond_RetinalOrDilatedEyeExam_2.timePeriod, lastId: ref lastId);
            ValneVo.Add(ref dataCond_RetinalOrDilatedEyeExam_2.timePeriod.subColl.list, dataCond_sameYear_1);
            dataCond_sameYear_1.logicalOperator = LogicalOperator.OR;
            dataCond_sameYear_1.pivotRange = PivotRange.ANY;
            dataCond_sameYear_1.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_sameYear_1.offset = 12;
            dataCond_sameYear_1.timeType = global::PrineVex.EnumTypes.TimeType.Months;
            dataCond_sameYear_1.pivotDirection = PivotDirection.After;
            dataCond_sameYear_1.targetPivot = TargetPivot.PivotStart;
            dataCond_sameYear_1.type = global::PrineVex.EnumTypes.Type.Logic;

            // The returned root is already in dataConditionList, so the caller does not add it
            // again.
            return dataCond_Patient;
        }

        /// <summary>
        /// Builds the denominator exclusion tree: an OR root with three children, in this order.
        /// The first is an OR encounter branch holding two AND children, an over-65 age condition
        /// and a 90-day long-term care condition. The second is the advanced illness and frailty
        /// subtree. The third is the hospice subtree. As with the numerator, the root goes into
        /// dataConditionList here.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition dataCond_Patient = null;
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_AgeTarget_AND_7 = null;
            AgeTarget dataCond_AgeTarget_AND_8 = null;
            TimePeriod dataCond_TimePeriod_AND_10 = null;
            DataCondition dataCond_Hospice_0 = null;
            DataCondition dataCond_SpentInLongTermCare_0 = null;
            DataCondition dataCond_AdvancedIllnessAndFrailty_0 = null;

            //---------------------
            //Denominator Exclusion
            dataCond_Patient = new DataCondition(this, MeasurePortion.DenominatorExclusion, lastId: ref lastId);
            // Uses the same sorted insert as the numerator root, so both roots are placed in
            // dataConditionList by the portion-type comparer.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond_Patient, DataCondition.CompareCqmPortionType());
            dataCond_Patient.logicalOperator = LogicalOperator.OR;

            //Use value set: 2.16.840.1.113883.3.6167.1.4.99
            dataCond_Patient.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // The same MIPS override value set as the numerator root.
            dataCond_Patient.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            //Initial Patient Population
            dataCond_Encounter_0 = new DataCondition(dataCond_Patient, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Patient.subColl.list, dataCond_Encounter_0);
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //DataCondition_AgeTarget
            dataCond_AgeTarget_AND_7 = new DataCondition(dataCond_Encounter_0, lastId: ref lastId);
            // Created without a DataType; its content is the AgeTarget assigned below.
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_AgeTarget_AND_7);
            dataCond_AgeTarget_AND_7.logicalOperator = LogicalOperator.AND;

            //1.1 Age Target
            dataCond_AgeTarget_AND_8 = new AgeTarget(dataCond_AgeTarget_AND_7, lastId: ref lastId);
            // The AgeTarget hangs off the ageTarget property, not off the subColl list.
            dataCond_AgeTarget_AND_7.ageTarget = dataCond_AgeTarget_AND_8;
            dataCond_AgeTarget_AND_8.logicalOperator = LogicalOperator.AND;
            dataCond_AgeTarget_AND_8.equalityOperator = EqualityOperator.GreaterThan;
            // GreaterThan with yearValue 65: an age of 66 passes and 65 does not.
            dataCond_AgeTarget_AND_8.yearValue = 65;

            //TimePeriod
            dataCond_TimePeriod_AND_10 = new TimePeriod(dataCond_AgeTarget_AND_8, lastId: ref lastId);
            // The TimePeriod is attached through the age target's timePeriod property. It holds
            // two OR sub-periods, both using pivot range LATEST and anchored on the pivot start.
            dataCond_AgeTarget_AND_8.timePeriod = dataCond_TimePeriod_AND_10;
            dataCond_TimePeriod_AND_10.logicalOperator = LogicalOperator.AND;

            //After measurement period start
            TimePeriod dataCond_TimePeriod_AND_11 = new TimePeriod(dataCond_TimePeriod_AND_10, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_AND_10.subColl.list, dataCond_TimePeriod_AND_11);
            // Direction After, compared with GreaterThanOrEqualTo and no offset.
            dataCond_TimePeriod_AND_11.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_AND_11.pivotRange = PivotRange.LATEST;
            dataCond_TimePeriod_AND_11.pivotDirection = PivotDirection.After;
            dataCond_TimePeriod_AND_11.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_TimePeriod_AND_11.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_AND_11.type = global::PrineVex.EnumTypes.Type.Logic;

            TimePeriod dataCond_TimePeriod_AND_12_0 = new TimePeriod(dataCond_TimePeriod_AND_10, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_AND_10.subColl.list, dataCond_TimePeriod_AND_12_0);
            dataCond_TimePeriod_AND_12_0.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_AND_12_0.pivotRange = PivotRange.LATEST;
            // Direction During; unlike its sibling, this sub-period sets no equality operator.
            dataCond_TimePeriod_AND_12_0.pivotDirection = PivotDirection.During;
            dataCond_TimePeriod_AND_12_0.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_AND_12_0.type = global::PrineVex.EnumTypes.Type.Logic;

            //Spent time in LTC
            dataCond_SpentInLongTermCare_0 = spentInLongTermCareDuringMeasurementPeriod(dataCond_Encounter_0, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_SpentInLongTermCare_0);
            dataCond_SpentInLongTermCare_0.logicalOperator = LogicalOperator.AND;

            //DataCondition_AdvancedIllness
            dataCond_AdvancedIllnessAndFrailty_0 = advancedIllnessAndFrailtyExclusionIncludingOverAge80(dataCond_Patient, ref lastId);
            ValneVo.Add(ref dataCond_Patient.subColl.list, dataCond_AdvancedIllnessAndFrailty_0);
            dataCond_AdvancedIllnessAndFrailty_0.logicalOperator = LogicalOperator.OR;

            //Hospice
            dataCond_Hospice_0 = hasHospice(dataCond_Patient, ref lastId);
            ValneVo.Add(ref dataCond_Patient.subColl.list, dataCond_Hospice_0);
            dataCond_Hospice_0.logicalOperator = LogicalOperator.OR;

            // The returned root is already in dataConditionList.
            return dataCond_Patient;
        }

        ///<summary>90 days of cumulative time</summary>
        protected virtual DataCondition spentInLongTermCareDuringMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;

            // Reuses the long-term care periods subtree and adds a cumulative time requirement to
            // its root. The helper itself sets no cumulativeTime, so callers that use it alone get
            // none.
            dataCond_Encounter_0 = longTermCarePeriodsDuringMeasurementPeriod(parent, ref lastId);
            // TimeSpan.FromDays(90) is 90 × 24 = 2,160 hours of total time.
            dataCond_Encounter_0.cumulativeTime = TimeSpan.FromDays(90);

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Builds one node with DataType Procedure but entryType EncounterPerformed, with an AND
        /// period using EARLIEST and Before. It has two OR children, one for each long-term care
        /// encounter value set. The node is returned without being added to any list.
        /// </summary>
        protected virtual DataCondition longTermCarePeriodsDuringMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_Encounter_1 = null;

            //Encounter
            dataCond_Encounter_0 = new DataCondition(parent, DataType.Procedure, lastId: ref lastId);
            dataCond_Encounter_0.description = "Long Term Care Periods During Measurement Period";
            dataCond_Encounter_0.entryType = QrdaCat1EntryType.EncounterPerformed;
            // The period is set only on this parent node; the two children get no timePeriod or
            // entryType of their own.
            dataCond_Encounter_0.timePeriod = new TimePeriod(dataCond_Encounter_0, lastId: ref lastId);
            dataCond_Encounter_0.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_0.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Encounter_0.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Encounter_0.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Care Services in Long-Term Residential Facility
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, lastId: ref lastId);
            // First of the two OR children. The local is then reused for the second child, which
            // leaves the first one in the list.
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.description = "Care Services in Long-Term Residential Facility - Encounter Performed";
            dataCond_Encounter_1.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            //Nursing Facility Visit
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.description = "Nursing Facility Visit - Encounter Performed";
            dataCond_Encounter_1.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Builds a frailty node marked AND with five OR children: device order, device applied,
        /// diagnosis, encounter and symptom. Each child has its own value set and entry type. Each
        /// child's period is AND, pivots Before and has type Logic; all of them except the device
        /// order period also set pivot range EARLIEST.
        /// </summary>
        protected virtual DataCondition hasCriteriaIndicatingFrailty(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_DeviceOrder_1 = null;
            DataCondition dataCond_DeviceApplied_1 = null;
            DataCondition dataCond_Diagnosis_1 = null;
            DataCondition dataCond_Encounter_1 = null;
            DataCondition dataCond_Symptom_1 = null;

            //Encounter
            dataCond_Encounter_0 = new DataCondition(parent, lastId: ref lastId);
            dataCond_Encounter_0.description = "Has Criteria Indicating Frailty";
            dataCond_Encounter_0.logicalOperator = LogicalOperator.AND;

            //DeviceOrder
            dataCond_DeviceOrder_1 = new DataCondition(dataCond_Encounter_0, DataType.DeviceOrder, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_DeviceOrder_1);
            dataCond_DeviceOrder_1.description = "Frailty Device - Device Order";
            dataCond_DeviceOrder_1.logicalOperator = LogicalOperator.OR;
            dataCond_DeviceOrder_1.entryType = QrdaCat1EntryType.DeviceOrder;
            // Device order and device applied use the same value set; they differ only in data
            // type, entryType and the period's pivot range.
            dataCond_DeviceOrder_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            dataCond_DeviceOrder_1.timePeriod = new TimePeriod(dataCond_DeviceOrder_1, lastId: ref lastId);
            dataCond_DeviceOrder_1.timePeriod.logicalOperator = LogicalOperator.AND;
            // Unlike its siblings, this period sets no pivotRange.
            dataCond_DeviceOrder_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_DeviceOrder_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //DeviceApplied
            dataCond_DeviceApplied_1 = new DataCondition(dataCond_Encounter_0, DataType.DeviceApplied, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_DeviceApplied_1);
            dataCond_DeviceApplied_1.description = "Frailty Device - Device Applied";
            dataCond_DeviceApplied_1.logicalOperator = LogicalOperator.OR;
            dataCond_DeviceApplied_1.entryType = QrdaCat1EntryType.DeviceApplied;
            dataCond_DeviceApplied_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.118.12.1300");
            dataCond_DeviceApplied_1.timePeriod = new TimePeriod(dataCond_DeviceApplied_1, lastId: ref lastId);
            dataCond_DeviceApplied_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_DeviceApplied_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_DeviceApplied_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_DeviceApplied_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Diagnosis
            dataCond_Diagnosis_1 = new DataCondition(dataCond_Encounter_0, DataType.Diagnosis, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Diagnosis_1);
            dataCond_Diagnosis_1.description = "Frailty Diagnosis - Diagnosis";
            dataCond_Diagnosis_1.logicalOperator = LogicalOperator.OR;
            dataCond_Diagnosis_1.entryType = QrdaCat1EntryType.DiagnosisActive;
            // Diagnosis and symptom are read by value; the device and encounter children set no
            // entrySubType.
            dataCond_Diagnosis_1.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_Diagnosis_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1074");
            dataCond_Diagnosis_1.timePeriod = new TimePeriod(dataCond_Diagnosis_1, lastId: ref lastId);
            dataCond_Diagnosis_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Diagnosis_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Diagnosis_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Diagnosis_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Encounter
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.description = "Frailty Encounter - Encounter Performed";
            dataCond_Encounter_1.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_1.entryType = QrdaCat1EntryType.EncounterPerformed;
            dataCond_Encounter_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1088");
            dataCond_Encounter_1.timePeriod = new TimePeriod(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_Encounter_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Encounter_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Encounter_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Symptom
            dataCond_Symptom_1 = new DataCondition(dataCond_Encounter_0, DataType.Symptom, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Symptom_1);
            dataCond_Symptom_1.description = "Frailty Symptom - Symptom";
            dataCond_Symptom_1.logicalOperator = LogicalOperator.OR;
            dataCond_Symptom_1.entryType = QrdaCat1EntryType.Symptom;
            dataCond_Symptom_1.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_Symptom_1.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.113.12.1075");
            dataCond_Symptom_1.timePeriod = new TimePeriod(dataCond_Symptom_1, lastId: ref lastId);
            dataCond_Symptom_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Symptom_1.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_Symptom_1.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_Symptom_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Builds an OR node with two branches. The first branch's age target groups an over-66 and
        /// an under-81 bound. It also holds a frailty subtree and an AND holder with three OR kinds
        /// of illness evidence: outpatient, inpatient and dementia medication. The second branch
        /// has an over-80 age target and its own frailty subtree. hasCriteriaIndicatingFrailty is
        /// called once per branch, so each branch gets the nodes from a separate call.
        /// </summary>
        protected virtual DataCondition advancedIllnessAndFrailtyExclusionIncludingOverAge80(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_Encounter_1 = null;
            DataCondition dataCond_Encounter_2 = null;
            DataCondition dataCond_OutpatientWithAdvancedIllness = null;
            DataCondition dataCond_InpatientWithAdvancedIllness = null;
            DataCondition dataCond_MedicationDispenses = null;
            AgeTarget dataCond_AgeTarget_AND_0 = null;
            TimePeriod dataCond_TimePeriod_6 = null;
            TimePeriod dataCond_TimePeriod_9 = null;
            TimePeriod dataCond_TimePeriod_10 = null;

            //Encounter
            dataCond_Encounter_0 = new DataCondition(parent, lastId: ref lastId);
            dataCond_Encounter_0.description = "Advanced Illness and Frailty Exclusion Including Over Age 80";
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //Encounter
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.logicalOperator = LogicalOperator.OR;

            //Age Target
            dataCond_AgeTarget_AND_0 = new AgeTarget(dataCond_Encounter_1, lastId: ref lastId);
            // Age rules attach through ageTarget. This outer AgeTarget is AND and only groups its
            // two sub-targets in its subColl list.
            dataCond_Encounter_1.ageTarget = dataCond_AgeTarget_AND_0;
            dataCond_AgeTarget_AND_0.logicalOperator = LogicalOperator.AND;

            //Sub Age Target
            AgeTarget dataCond_AgeTarget_AND_1 = new AgeTarget(dataCond_AgeTarget_AND_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_AgeTarget_AND_0.subColl.list, dataCond_AgeTarget_AND_1);
            dataCond_AgeTarget_AND_1.logicalOperator = LogicalOperator.AND;
            dataCond_AgeTarget_AND_1.equalityOperator = EqualityOperator.GreaterThan;
            // Worked case: age 70 passes this GreaterThan 66 bound and the LessThan 81 bound
            // below. Age 81 fails LessThan 81 and is left to the second branch's GreaterThan 80.
            dataCond_AgeTarget_AND_1.yearValue = 66;

            //TimePeriod
            dataCond_TimePeriod_6 = new TimePeriod(dataCond_AgeTarget_AND_1, lastId: ref lastId);
            dataCond_AgeTarget_AND_1.timePeriod = dataCond_TimePeriod_6;
            dataCond_TimePeriod_6.logicalOperator = LogicalOperator.AND;
            // The over-66 bound uses the same two-sub-period pattern as the over-65 check in the
            // exclusion tree: LATEST After with GreaterThanOrEqualTo, or LATEST During, both on
            // the pivot start.
            dataCond_TimePeriod_9 = new TimePeriod(dataCond_TimePeriod_6, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_6.subColl.list, dataCond_TimePeriod_9);

            //Start Of Measurement Period
            dataCond_TimePeriod_9.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_9.pivotRange = PivotRange.LATEST;
            dataCond_TimePeriod_9.pivotDirection = PivotDirection.After;
            dataCond_TimePeriod_9.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_TimePeriod_9.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_9.type = global::PrineVex.EnumTypes.Type.Logic;

            dataCond_TimePeriod_10 = new TimePeriod(dataCond_TimePeriod_6, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_6.subColl.list, dataCond_TimePeriod_10);
            dataCond_TimePeriod_10.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_10.pivotRange = PivotRange.LATEST;
            dataCond_TimePeriod_10.pivotDirection = PivotDirection.During;
            dataCond_TimePeriod_10.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_10.type = global::PrineVex.EnumTypes.Type.Logic;

            //Sub Age Target 1
            AgeTarget dataCond_AgeTarget_AND_2_0 = new AgeTarget(dataCond_AgeTarget_AND_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_AgeTarget_AND_0.subColl.list, dataCond_AgeTarget_AND_2_0);
            dataCond_AgeTarget_AND_2_0.logicalOperator = LogicalOperator.AND;
            dataCond_AgeTarget_AND_2_0.equalityOperator = EqualityOperator.LessThan;
            // Upper bound LessThan 81. Taken with the lower bound GreaterThan 66, whole-year ages
            // 67 through 80 satisfy both.
            dataCond_AgeTarget_AND_2_0.yearValue = 81;

            //TimePeriod
            TimePeriod dataCond_TimePeriod_7 = new TimePeriod(dataCond_AgeTarget_AND_2_0, lastId: ref lastId);
            dataCond_AgeTarget_AND_2_0.timePeriod = dataCond_TimePeriod_7;
            dataCond_TimePeriod_7.logicalOperator = LogicalOperator.AND;
            TimePeriod dataCond_TimePeriod_10_0 = new TimePeriod(dataCond_TimePeriod_7, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_7.subColl.list, dataCond_TimePeriod_10_0);

            //Start Of MP
            dataCond_TimePeriod_10_0.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_10_0.pivotRange = PivotRange.LATEST;
            // This bound has only one sub-period: Concurrent with EqualTo on the pivot start. The
            // lower bound uses the two-period pattern instead.
            dataCond_TimePeriod_10_0.pivotDirection = PivotDirection.Concurrent;
            dataCond_TimePeriod_10_0.equalityOperator = EqualityOperator.EqualTo;
            dataCond_TimePeriod_10_0.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_10_0.type = global::PrineVex.EnumTypes.Type.Logic;

            //Criteria indicating frailty
            dataCond_MedicationDispenses = hasCriteriaIndicatingFrailty(dataCond_Encounter_1, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_MedicationDispenses);
            dataCond_MedicationDispenses.logicalOperator = LogicalOperator.AND;

            //Encounter 2
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.logicalOperator = LogicalOperator.AND;

            //Outpatient Encounters with Advanced Illness
            dataCond_OutpatientWithAdvancedIllness = outpatientEncountersWithAdvancedIllness(dataCond_Encounter_2, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_2.subColl.list, dataCond_OutpatientWithAdvancedIllness);
            dataCond_OutpatientWithAdvancedIllness.logicalOperator = LogicalOperator.OR;
            // requiredMatchingCount 2 is set only on the outpatient subtree; the inpatient and
            // dementia medication subtrees keep whatever their constructor leaves.
            dataCond_OutpatientWithAdvancedIllness.requiredMatchingCount = 2;

            //Inpatient Encounters with Advanced Illness
            dataCond_InpatientWithAdvancedIllness = inpatientEncountersWithAdvancedIllness(dataCond_Encounter_2, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_2.subColl.list, dataCond_InpatientWithAdvancedIllness);
            dataCond_InpatientWithAdvancedIllness.logicalOperator = LogicalOperator.OR;

            //Medication Dispensed
            dataCond_MedicationDispenses = dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(dataCond_Encounter_2, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_2.subColl.list, dataCond_MedicationDispenses);
            dataCond_MedicationDispenses.logicalOperator = LogicalOperator.OR;

            // Starts the second branch. The local is reassigned to a new child of the root, and
            // the first branch stays attached.
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.logicalOperator = LogicalOperator.OR;

            //Age Target
            dataCond_AgeTarget_AND_0 = new AgeTarget(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_Encounter_1.ageTarget = dataCond_AgeTarget_AND_0;
            dataCond_AgeTarget_AND_0.logicalOperator = LogicalOperator.AND;

            //Age Target 0
            AgeTarget dataCond_AgeTarget_AND_3 = new AgeTarget(dataCond_AgeTarget_AND_0, lastId: ref lastId);
            ValneVo.Add(ref dataCond_AgeTarget_AND_0.subColl.list, dataCond_AgeTarget_AND_3);
            dataCond_AgeTarget_AND_3.logicalOperator = LogicalOperator.AND;
            dataCond_AgeTarget_AND_3.equalityOperator = EqualityOperator.GreaterThan;
            // GreaterThan 80: age 81 passes and 80 does not.
            dataCond_AgeTarget_AND_3.yearValue = 80;

            //TimePeriod
            TimePeriod dataCond_TimePeriod_8 = new TimePeriod(dataCond_AgeTarget_AND_3, lastId: ref lastId);
            dataCond_AgeTarget_AND_3.timePeriod = dataCond_TimePeriod_8;
            dataCond_TimePeriod_8.logicalOperator = LogicalOperator.AND;
            TimePeriod dataCond_TimePeriod_9_0 = new TimePeriod(dataCond_TimePeriod_8, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_8.subColl.list, dataCond_TimePeriod_9_0);

            //Start Of Measurement Period
            dataCond_TimePeriod_9_0.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_9_0.pivotRange = PivotRange.LATEST;
            dataCond_TimePeriod_9_0.pivotDirection = PivotDirection.After;
            dataCond_TimePeriod_9_0.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_TimePeriod_9_0.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_9_0.type = global::PrineVex.EnumTypes.Type.Logic;

            TimePeriod dataCond_TimePeriod_10_2 = new TimePeriod(dataCond_TimePeriod_8, lastId: ref lastId);
            ValneVo.Add(ref dataCond_TimePeriod_8.subColl.list, dataCond_TimePeriod_10_2);
            dataCond_TimePeriod_10_2.logicalOperator = LogicalOperator.OR;
            dataCond_TimePeriod_10_2.pivotRange = PivotRange.LATEST;
            dataCond_TimePeriod_10_2.pivotDirection = PivotDirection.During;
            dataCond_TimePeriod_10_2.targetPivot = TargetPivot.PivotStart;
            dataCond_TimePeriod_10_2.type = global::PrineVex.EnumTypes.Type.Logic;

            //Criteria indicating frailty
            dataCond_MedicationDispenses = hasCriteriaIndicatingFrailty(dataCond_Encounter_1, ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_MedicationDispenses);
            dataCond_MedicationDispenses.logicalOperator = LogicalOperator.AND;

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Builds an OR node with one encounter child that carries a 24-month window. Under that
        /// child are four encounter type children: outpatient, observation, ED and nonacute
        /// inpatient. The DataMatch built first acts only as a template and is never added to a
        /// list. Each of the four children receives a TemplateClone of that match, which is then
        /// rewired to a clone of the child.
        /// </summary>
        protected virtual DataCondition outpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_Encounter_1 = null;
            DataCondition dataCond_Encounter_2 = null;
            DataCondition dataCond_Clone = null;
            DataMatch dataCond_match_2 = null;

            //Encounter
            dataCond_Encounter_0 = new DataCondition(parent, lastId: ref lastId);
            dataCond_Encounter_0.description = "Outpatient Encounters with Advanced Illness";
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //Encounter
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_1.entryType = QrdaCat1EntryType.EncounterPerformed;
            dataCond_Encounter_1.timePeriod = new TimePeriod(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_Encounter_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_1.timePeriod.pivotRange = PivotRange.LATEST;
            dataCond_Encounter_1.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            // offset 24 with timeType Months gives a 24-month distance, compared
            // GreaterThanOrEqualTo, direction After the pivot end, pivot range LATEST. This period
            // is later cloned onto each child clone.
            dataCond_Encounter_1.timePeriod.offset = 24;
            dataCond_Encounter_1.timePeriod.timeType = global::PrineVex.EnumTypes.TimeType.Months;
            dataCond_Encounter_1.timePeriod.pivotDirection = PivotDirection.After;
            dataCond_Encounter_1.timePeriod.targetPivot = TargetPivot.PivotEnd;
            dataCond_Encounter_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Advanced Illness code match
            dataCond_match_2 = new DataMatch(dataCond_Encounter_1, ref lastId);
            dataCond_match_2.logicalOperator = LogicalOperator.AND;
            dataCond_match_2.addMatchingToTargetDataWrap = true;
            // The trigger's parent is whatever dataCond_Encounter_1.codeMatch holds at this point,
            // not dataCond_match_2 itself.
            dataCond_match_2.codeTrigger = new DataCondition(dataCond_Encounter_1.codeMatch, DataType.Diagnosis, lastId: ref lastId);
            dataCond_match_2.codeTrigger.description = "Advanced Illness - Diagnosis";
            dataCond_match_2.codeTrigger.logicalOperator = LogicalOperator.AND;
            dataCond_match_2.codeTrigger.entryType = QrdaCat1EntryType.None;
            dataCond_match_2.codeTrigger.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_match_2.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            // This period is created with dataCond_Encounter_1 as its parent and uses type After,
            // where the other periods in this file use Logic.
            dataCond_match_2.codeTrigger.timePeriod = new TimePeriod(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_match_2.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_match_2.codeTrigger.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_match_2.codeTrigger.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_match_2.codeTrigger.timePeriod.type = global::PrineVex.EnumTypes.Type.After;

            //Outpatient - Encounter Performed
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.description = "Outpatient - Encounter Performed";
            dataCond_Encounter_2.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1087");

            //TemplateClone Encounter - Encounter Performed
            dataCond_Clone = (DataCondition)dataCond_Encounter_2.TemplateClone(null, ref lastId);
            dataCond_Encounter_2.codeMatch = (DataMatch)dataCond_match_2.TemplateClone(dataCond_Encounter_2, ref lastId);
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_Clone;
            // The reparenting is needed because the clone was made with a null parent.
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_Encounter_2.codeMatch.timePeriod;
            // The period set on the child clone is a TemplateClone of dataCond_Encounter_1's
            // 24-month period, made with the child clone as its parent.
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_Encounter_1.timePeriod.TemplateClone(dataCond_Clone, ref lastId);

            //Observation - Encounter Performed
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.description = "Observation - Encounter Performed";
            dataCond_Encounter_2.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1086");

            //TemplateClone Encounter - Encounter Performed
            dataCond_Clone = (DataCondition)dataCond_Encounter_2.TemplateClone(null, ref lastId);
            dataCond_Encounter_2.codeMatch = (DataMatch)dataCond_match_2.TemplateClone(dataCond_Encounter_2, ref lastId);
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_Clone;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_Encounter_2.codeMatch.timePeriod;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_Encounter_1.timePeriod.TemplateClone(dataCond_Clone, ref lastId);

            //ED
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.description = "ED - Encounter Performed";
            dataCond_Encounter_2.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1085");

            //TemplateClone Encounter - Encounter Performed
            dataCond_Clone = (DataCondition)dataCond_Encounter_2.TemplateClone(null, ref lastId);
            dataCond_Encounter_2.codeMatch = (DataMatch)dataCond_match_2.TemplateClone(dataCond_Encounter_2, ref lastId);
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_Clone;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_Encounter_2.codeMatch.timePeriod;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_Encounter_1.timePeriod.TemplateClone(dataCond_Clone, ref lastId);

            //Nonacute Inpatient
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.description = "Nonacute Inpatient - Encounter Performed";
            dataCond_Encounter_2.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1084");

            //TemplateClone Encounter - Encounter Performed
            dataCond_Clone = (DataCondition)dataCond_Encounter_2.TemplateClone(null, ref lastId);
            dataCond_Encounter_2.codeMatch = (DataMatch)dataCond_match_2.TemplateClone(dataCond_Encounter_2, ref lastId);
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_Clone;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_Encounter_2.codeMatch.timePeriod;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_Encounter_1.timePeriod.TemplateClone(dataCond_Clone, ref lastId);

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Same construction as the outpatient helper, with its own template match dataCond_match_3
        /// using the same advanced illness value set and the same 24-month window. It has a single
        /// Acute Inpatient child instead of four encounter types.
        /// </summary>
        protected virtual DataCondition inpatientEncountersWithAdvancedIllness(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            DataCondition dataCond_Encounter_1 = null;
            DataCondition dataCond_Encounter_2 = null;
            DataCondition dataCond_Clone = null;
            DataMatch dataCond_match_3 = null;

            //Encounter
            dataCond_Encounter_0 = new DataCondition(parent, lastId: ref lastId);
            dataCond_Encounter_0.description = "Inpatient Encounter with Advanced Illness";
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;

            //Encounter
            dataCond_Encounter_1 = new DataCondition(dataCond_Encounter_0, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.subColl.list, dataCond_Encounter_1);
            dataCond_Encounter_1.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_1.entryType = QrdaCat1EntryType.EncounterPerformed;
            dataCond_Encounter_1.timePeriod = new TimePeriod(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_Encounter_1.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_Encounter_1.timePeriod.pivotRange = PivotRange.LATEST;
            dataCond_Encounter_1.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dataCond_Encounter_1.timePeriod.offset = 24;
            dataCond_Encounter_1.timePeriod.timeType = global::PrineVex.EnumTypes.TimeType.Months;
            dataCond_Encounter_1.timePeriod.pivotDirection = PivotDirection.After;
            dataCond_Encounter_1.timePeriod.targetPivot = TargetPivot.PivotEnd;
            dataCond_Encounter_1.timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;

            //Advanced Illness code match
            dataCond_match_3 = new DataMatch(dataCond_Encounter_1, ref lastId);
            dataCond_match_3.logicalOperator = LogicalOperator.AND;
            dataCond_match_3.addMatchingToTargetDataWrap = true;
            dataCond_match_3.codeTrigger = new DataCondition(dataCond_Encounter_1.codeMatch, DataType.Diagnosis, lastId: ref lastId);
            dataCond_match_3.codeTrigger.description = "Advanced Illness - Diagnosis";
            dataCond_match_3.codeTrigger.logicalOperator = LogicalOperator.AND;
            dataCond_match_3.codeTrigger.entryType = QrdaCat1EntryType.None;
            dataCond_match_3.codeTrigger.entrySubType = QrdaCat1SubEntryType.Value;
            dataCond_match_3.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.110.12.1082");
            dataCond_match_3.codeTrigger.timePeriod = new TimePeriod(dataCond_Encounter_1, lastId: ref lastId);
            dataCond_match_3.codeTrigger.timePeriod.logicalOperator = LogicalOperator.AND;
            dataCond_match_3.codeTrigger.timePeriod.pivotRange = PivotRange.EARLIEST;
            dataCond_match_3.codeTrigger.timePeriod.pivotDirection = PivotDirection.Before;
            dataCond_match_3.codeTrigger.timePeriod.type = global::PrineVex.EnumTypes.Type.After;

            //Encounter
            dataCond_Encounter_2 = new DataCondition(dataCond_Encounter_1, DataType.Encounter, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_1.subColl.list, dataCond_Encounter_2);
            dataCond_Encounter_2.description = "Acute Inpatient - Encounter Performed";
            dataCond_Encounter_2.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1083");

            //TemplateClone Encounter - Encounter Performed
            dataCond_Clone = (DataCondition)dataCond_Encounter_2.TemplateClone(null, ref lastId);
            dataCond_Encounter_2.codeMatch = (DataMatch)dataCond_match_3.TemplateClone(dataCond_Encounter_2, ref lastId);
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond = dataCond_Clone;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.parent = dataCond_Encounter_2.codeMatch.timePeriod;
            dataCond_Encounter_2.codeMatch.codeTrigger.timePeriod.dataCond.timePeriod = (TimePeriod)dataCond_Encounter_1.timePeriod.TemplateClone(dataCond_Clone, ref lastId);

            return dataCond_Encounter_0;
        }

        /// <summary>
        /// Builds one OR condition that accepts either the MedicationActive or the MedicationOrder
        /// data type, with entryType MedicationActive and the dementia medication value set. Its
        /// period holds two OR sub-periods. The first is EARLIEST Before, GreaterThanOrEqualTo 12
        /// months from the pivot start. The second is EARLIEST Before with no offset.
        /// </summary>
        protected virtual DataCondition dementiaMedicationsInYearBeforeOrDuringMeasurementPeriod(object parent, ref long lastId)
        {
            DataCondition dataCond_Encounter_0 = null;
            dataCond_Encounter_0 = new DataCondition(parent, lastId: ref lastId);
            dataCond_Encounter_0.description = "Dementia Medications In Year Before or During Measurement Period";
            dataCond_Encounter_0.dataTypeArr = new DataType[] { DataType.MedicationActive, DataType.MedicationOrder };
            dataCond_Encounter_0.logicalOperator = LogicalOperator.OR;
            dataCond_Encounter_0.entryType = QrdaCat1EntryType.MedicationActive;
            dataCond_Encounter_0.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1510");
            // The outer period sets no operator or pivot; only its two sub-periods carry the
            // timing.
            dataCond_Encounter_0.timePeriod = new TimePeriod(dataCond_Encounter_0, lastId: ref lastId);
            TimePeriod timePeriod = new TimePeriod(dataCond_Encounter_0.timePeriod, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.EARLIEST;
            timePeriod.pivotDirection = PivotDirection.Before;
            timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            timePeriod.offset = 12;
            timePeriod.timeType = global::PrineVex.EnumTypes.TimeType.Months;
            timePeriod.targetPivot = TargetPivot.PivotStart;
            timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;
            // The local is reassigned only after the first sub-period is already in the list.
            timePeriod = new TimePeriod(dataCond_Encounter_0.timePeriod, lastId: ref lastId);
            ValneVo.Add(ref dataCond_Encounter_0.timePeriod.subColl.list, timePeriod);
            timePeriod.logicalOperator = LogicalOperator.OR;
            timePeriod.pivotRange = PivotRange.EARLIEST;
            timePeriod.pivotDirection = PivotDirection.Before;
            timePeriod.type = global::PrineVex.EnumTypes.Type.Logic;
            return dataCond_Encounter_0;
        }
    }
}
