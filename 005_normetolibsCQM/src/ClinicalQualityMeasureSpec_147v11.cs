/*
 * Builds version 11 of a clinical quality measure spec on top of the v10 class, as one shared
 * template per process that is set up once under a lock and then handed to callers through
 * TemplateClone. The overrides supply value set version 2022, version number 11, the spec XML from
 * an embedded resource, and two logic trees, one for the initial population and one for the
 * numerator. Each tree is a root DataCondition placed in the sorted dataConditionList. The root
 * carries child conditions, code sets loaded by OID through getCodeRangeCollFromSqlite, and nested
 * TimePeriod constraints. Every constructor takes ref lastId, so ids keep advancing across the
 * whole build and then through each clone.
 */
using normeto.opti.utilities;
using static normeto.libs.CQM.EnumTypes_CQM;
using System;
using System.Collections.Generic;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    public class ClinicalQualityMeasureSpec_147v11 :  ClinicalQualityMeasureSpec_147v10
    {
        /// <summary>
        /// Set to true only after initLogic has returned, so the unlocked check in getMeasureSpec
        /// skips the lock only once the template is fully built.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly Object measureSpec_lockObj = new Object();
        private static ClinicalQualityMeasureSpec_147v11 measureSpec = null;

        /// <summary>
        /// The first caller builds the template and runs initLogic under the lock. The inner
        /// recheck makes a second thread that also passed the outer check reuse that template
        /// instead of building another. Every call, including the first, returns TemplateClone of
        /// the shared instance, which also receives lastId by ref.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (false == measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (false == measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_147v11();
                        // initLogic runs before the flag is set. If it throws, the flag stays
                        // false and the next call starts again with a fresh instance.
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // measureSpec is never null here, because the flag is only true after the assignment
            // above.
            return measureSpec.TemplateClone(ref lastId);
        }

        /**********************************************
         * Property Instantiators
        **********************************************/
        protected override ValueSet.Version getValueSetVersion()
        {
            // Pins the value set version this spec is built against, separately from the measure
            // version below.
            return ValueSet.Version.v2022;
        }

        protected override int getVersion()
        {
            // Returned as a plain int, with no link to the resource name used for the XML.
            return 11;
        }

        protected override string getSpecXmlStr()
        {
            // The XML comes from an embedded resource, so changing the spec means replacing that
            // resource, not this code.
            return Files1.Properties.Resources.CMS147v11;
        }
        /**********************************************
         * Logic Instantiators
        **********************************************/
        protected override DataCondition initLogic_initialPopulation(ref long lastId)
        {
            // Builds a root with logicalOperator AND that holds an age target and three children
            // marked OR. The first child is an encounter branch with sixteen single-code-set
            // leaves. The other two are procedure branches with one leaf each. The single
            // TimePeriod variable is reused for every sub-period, so each one must be fully
            // configured before tp is reassigned.
            DataCondition dc1 = null;
            DataCondition dc2 = null;
            DataCondition dc3 = null;
            TimePeriod tp = null;

            // The sorted insert with CompareCqmPortionType keeps dataConditionList ordered by
            // portion type, whichever of the two logic builders runs first.
            dc1 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, dc1, DataCondition.CompareCqmPortionType());
            // The override collection is keyed by CqmStandard.MIPS. The numerator root registers
            // the same OID, so changing it in one place needs the same change in the other.
            dc1.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc1.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));   // this is the measure id of the measure 147.
            dc1.logicalOperator = LogicalOperator.AND;

            // Age threshold of 6 months with GreaterThanOrEqualTo. Its timePeriod has no values of
            // its own and only groups the two sub-periods below.
            dc1.ageTarget = new AgeTarget(dc1, ref lastId);
            dc1.ageTarget.logicalOperator = LogicalOperator.AND;
            dc1.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            dc1.ageTarget.monthValue = 6;
            dc1.ageTarget.timePeriod = new TimePeriod(dc1.ageTarget, ref lastId);
            dc1.ageTarget.timePeriod.logicalOperator = LogicalOperator.AND;

            // First of two sub-periods joined by OR, both anchored on PivotStart: this one uses
            // OFFSET with GreaterThan, and the next one uses SAME with no equality operator.
            tp = new TimePeriod(dc1.ageTarget.timePeriod, ref lastId);
            dc1.ageTarget.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.pivotDirection = PivotDirection.OFFSET;
            tp.equalityOperator = EqualityOperator.GreaterThan;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            // Second sub-period. Only the direction (SAME) and the missing equality operator
            // separate it from the one above.
            tp = new TimePeriod(dc1.ageTarget.timePeriod, ref lastId);
            dc1.ageTarget.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.pivotDirection = PivotDirection.SAME;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            // Encounter branch. Its TimePeriod sets only direction, range and type, with no offset
            // or sub-periods. The code sets are held by the leaf children below, not by this
            // condition.
            dc2 = new DataCondition(dc1, EnumTypes_CQM.DataType.Encounter, ref lastId);
            dc1.subColl.list.Add(dc2);
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.timePeriod = new TimePeriod(dc2, ref lastId);
            dc2.timePeriod.pivotDirection = PivotDirection.OFFSET;
            dc2.timePeriod.pivotRange = PivotRange.RELATIVE;
            dc2.timePeriod.type = PrineVex.EnumTypes.Type.Target;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            // Each leaf is appended to dc2 before its fields are set. dc3 is then reassigned, so
            // the order of these blocks is the order of the children in the list.
            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1012");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            // This leaf takes one literal CPT code built inline, with code system OID
            // 2.16.840.1.113883.6.12, instead of loading a set from SQLite like its siblings.
            dc3.CodeRangeColl = new CodeRangeCollection(new List<CodeRange> {
                new CodeRange(new libs.Code("99211", "Office or other outpatient visit for the evaluation and management of an established patient, that may not require the presence of a physician or other qualified health care professional. Usually, the presenting problem(s) are minimal.", null, "2.16.840.1.113883.6.12", "CPT")) });

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1089");

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1080");

            // First of two Procedure branches with the same settings as the encounter branch,
            // including entryType. Each has a single leaf, and the two differ only in the OID of
            // that leaf.
            dc2 = new DataCondition(dc1, EnumTypes_CQM.DataType.Procedure, ref lastId);
            dc1.subColl.list.Add(dc2);
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.timePeriod = new TimePeriod(dc2, ref lastId);
            dc2.timePeriod.pivotDirection = PivotDirection.OFFSET;
            dc2.timePeriod.pivotRange = PivotRange.RELATIVE;
            dc2.timePeriod.type = PrineVex.EnumTypes.Type.Target;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1083");

            // Second Procedure branch. It is set up the same way as the first, with a different
            // code set OID.
            dc2 = new DataCondition(dc1, EnumTypes_CQM.DataType.Procedure, ref lastId);
            dc1.subColl.list.Add(dc2);
            dc2.logicalOperator = LogicalOperator.OR;
            dc2.timePeriod = new TimePeriod(dc2, ref lastId);
            dc2.timePeriod.pivotDirection = PivotDirection.OFFSET;
            dc2.timePeriod.pivotRange = PivotRange.RELATIVE;
            dc2.timePeriod.type = PrineVex.EnumTypes.Type.Target;
            dc2.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;

            dc3 = new DataCondition(dc2, null, ref lastId);
            dc2.subColl.list.Add(dc3);
            dc3.logicalOperator = LogicalOperator.OR;
            dc3.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1084");

            // The returned root has already been inserted into dataConditionList, so it can be
            // reached both from the return value and from the list.
            return dc1;
        }

        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Builds a Numerator root with two children marked OR: a procedure and an
            // immunization. Each child holds its code set directly rather than through leaf
            // children. Each also carries a TimePeriod of two sub-periods joined by OR, anchored
            // on PivotStart.
            DataCondition dc = null;
            DataCondition dc_immun = null;
            TimePeriod tp;

            dc = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            // Goes through the same sorted insert as the initial population root, so the list
            // order does not depend on which builder runs first.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dc, DataCondition.CompareCqmPortionType());
            dc.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dc.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99")); 

            DataCondition dc_bf = new DataCondition(dc, EnumTypes_CQM.DataType.Procedure, ref lastId);
            dc.subColl.list.Add(dc_bf);
            dc_bf.logicalOperator = LogicalOperator.OR;
            dc_bf.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
            // The codes sit on dc_bf itself. If sub-conditions are added here later, that changes
            // how this branch is structured compared with the encounter branch.
            dc_bf.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.402");
            dc_bf.timePeriod = new TimePeriod(dc_bf, ref lastId);
            // Sub-period A: offset 5 months, GreaterThanOrEqualTo, direction OFFSET. Sub-period B
            // below: offset 3 months, LessThanOrEqualTo, direction OFFSET_REVERSED. Both are
            // relative to PivotStart and joined by OR.
            tp = new TimePeriod(dc_bf.timePeriod, ref lastId);
            dc_bf.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            tp.offset = 5;
            tp.timeType = PrineVex.EnumTypes.TimeType.Months;
            tp.pivotDirection = PivotDirection.OFFSET;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            // The 3-month sub-period differs from the 5-month one in offset, in the equality
            // operator and in the reversed direction.
            tp = new TimePeriod(dc_bf.timePeriod, ref lastId);
            dc_bf.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            tp.offset = 3;
            tp.timeType = PrineVex.EnumTypes.TimeType.Months;
            tp.pivotDirection = PivotDirection.OFFSET_REVERSED;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            dc_immun = new DataCondition(dc, EnumTypes_CQM.DataType.Immunization, ref lastId);
            dc.subColl.list.Add(dc_immun);
            dc_immun.logicalOperator = LogicalOperator.OR;
            dc_immun.entryType = EnumTypes_CQM.QrdaCat1EntryType.ImmunizationAdministered;
            // boolValueTarget is set only on the immunization branch. The procedure branch leaves
            // it at its default.
            dc_immun.boolValueTarget = true;
            dc_immun.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1256");

            // Repeats the two procedure sub-periods (5 months OFFSET, 3 months OFFSET_REVERSED)
            // field for field. Changing one branch does not change the other.
            dc_immun.timePeriod = new TimePeriod(dc_immun, ref lastId);
            tp = new TimePeriod(dc_immun.timePeriod, ref lastId);
            dc_immun.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
            tp.offset = 5;
            tp.timeType = PrineVex.EnumTypes.TimeType.Months;
            tp.pivotDirection = PivotDirection.OFFSET;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            tp = new TimePeriod(dc_immun.timePeriod, ref lastId);
            dc_immun.timePeriod.subColl.list.Add(tp);
            tp.logicalOperator = LogicalOperator.OR;
            tp.pivotRange = PivotRange.RELATIVE;
            tp.equalityOperator = EqualityOperator.LessThanOrEqualTo;
            tp.offset = 3;
            tp.timeType = PrineVex.EnumTypes.TimeType.Months;
            tp.pivotDirection = PivotDirection.OFFSET_REVERSED;
            tp.targetPivot = TargetPivot.PivotStart;
            tp.type = PrineVex.EnumTypes.Type.Target;

            // The root is returned after both children and all four sub-periods are attached.
            return dc;
        }
    }
}
