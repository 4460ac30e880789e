/*
 * Defines version 6 of a clinical quality measure spec as a subclass of the v5 spec, overriding
 * the value set version, the version number, the spec XML and several logic-building hooks. Each
 * hook builds a tree of DataCondition and TimePeriod nodes: every constructor takes the parent
 * node and lastId by reference, and children are appended to the parent's subColl.list through
 * ValneVo.Add. The numerator and denominator exclusion hooks take the tree built by the v5 base
 * and graft extra branches onto it. The other two hooks build fresh parentless subtrees.
 * getMeasureSpec builds a single shared template once, under a lock, and hands each caller a
 * TemplateClone of it.
 */
using System;
using opti = normeto.opti.utilities;
using cqm_enums = normeto.libs.CQM.EnumTypes_CQM;
using static normeto.libs.CQM.EnumTypes_CQM;
using logic = PrineVex;
using cqm = normeto.libs.CQM;
using csi = normeto.libs.CQM.ClinicalQualityMeasureSpec;

namespace normeto.libs.CQM
{
    public class ClinicalQualityMeasureSpec_165v6 : ClinicalQualityMeasureSpec_165v5
    {
        #region Static Methods

        /// <summary>
        /// Read outside the lock on the fast path, so it is set only after initLogic has finished
        /// filling measureSpec.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_165v6 measureSpec = null;
        /// <summary>
        /// The first caller builds the shared template and runs initLogic with its own lastId;
        /// every caller, including the first, then gets a TemplateClone made with the same lastId
        /// reference rather than the shared instance.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock so that two threads that both saw false on the
                    // first check do not each build the template.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_165v6();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        #endregion Static Methods

        #region Abstract/Virtual Methods

        /// <summary>
        /// Selects the 2018 value set version for this spec, replacing whatever the v5 base
        /// returns.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2018;
        }

        protected override int getVersion()
        {
            return 6;
        }
        /// <summary>
        /// Takes the spec XML from the embedded resource CMS165v6.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS165v6;
        }
        /// <summary>
        /// Returns a parentless AND group whose two children must both hold; the caller attaches
        /// it. The first child requires the pivot start to be 6 years before the start of the
        /// target range; the second requires it to be on or before that start.
        /// </summary>
        protected override TimePeriod essentialHypertension_timePeriod1(ref long lastId)
        {
            TimePeriod a = new TimePeriod(null, ref lastId);
            a.logicalOperator = logic.EnumTypes.LogicalOperator.AND;

            TimePeriod b = new TimePeriod(a, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref a.subColl.list, b);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.pivotRange = logic.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            b.equalityOperator = logic.EnumTypes.EqualityOperator.Before;
            // Offset 6 with TimeType.Years means the six-year distance for the Before comparison.
            b.offset = 6;
            b.timeType = logic.EnumTypes.TimeType.Years;
            b.pivotDirection = logic.EnumTypes.PivotDirection.Before;
            b.targetPivot = logic.EnumTypes.TargetPivot.PivotStart;
            b.type = logic.EnumTypes.Type.Logic;

            // No offset is set on this second child, so it keeps whatever default the TimePeriod
            // constructor gives.
            b = new TimePeriod(a, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref a.subColl.list, b);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.pivotRange = logic.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            b.equalityOperator = logic.EnumTypes.EqualityOperator.OnOrBefore;
            b.pivotDirection = logic.EnumTypes.PivotDirection.OnOrBefore;
            b.targetPivot = logic.EnumTypes.TargetPivot.PivotStart;
            b.type = logic.EnumTypes.Type.Logic;

            return a;
        }

        /// <summary>
        /// Extends the base numerator by adding an OR-joined diagnosis condition under the base
        /// root. It returns result_base, so the caller receives the whole base tree with this
        /// branch added, not just the new node.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            DataCondition result = null;
            DataCondition b = null;
            TimePeriod tp = null;
            DataCondition result_base = base.initLogic_numerator(ref lastId);

            result = new DataCondition(result_base, DataType.Diagnosis, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref result_base.subColl.list, result);
            result.logicalOperator = logic.EnumTypes.LogicalOperator.OR;
            // Each condition gets its own new override collection holding one MIPS-standard value
            // set OID, so the collections are never shared between nodes.
            result.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            result.standOverrideValueSetColl.add(new StandardOverrideValueSet(cqm_enums.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // Looks up the code ranges for the given value set OID and attaches them to this
            // condition.
            result.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.104.12.1011");
            result.entryType = QrdaCat1EntryType.DiagnosisActive;
            result.entrySubType = QrdaCat1SubEntryType.Value;
            // The diagnosis's time period is an OR group, so the diagnosis matches if either of
            // the two encounter-linked alternatives below holds.
            result.timePeriod = new TimePeriod(result, ref lastId);
            result.timePeriod.logicalOperator = logic.EnumTypes.LogicalOperator.OR;
            tp = new TimePeriod(result.timePeriod, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref result.timePeriod.subColl.list, tp);
            tp.logicalOperator = logic.EnumTypes.LogicalOperator.OR;
            tp.pivotRange = logic.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            tp.equalityOperator = logic.EnumTypes.EqualityOperator.On;
            tp.pivotDirection = logic.EnumTypes.PivotDirection.On;
            tp.targetPivot = logic.EnumTypes.TargetPivot.PivotStart;
            // Type.Var makes this period compare against the encounter stored in dataCond rather
            // than a fixed range.
            tp.type = logic.EnumTypes.Type.Var;
            // The encounter condition is reached only through tp.dataCond and is not added to any
            // subColl list.
            tp.dataCond = b = new DataCondition(tp, DataType.Encounter, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            b.standOverrideValueSetColl.add(new StandardOverrideValueSet(cqm_enums.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1065");
            // Second alternative, tested against the end of the target range with After. Its
            // equalityOperator and targetPivot are not set here, so they keep their constructor
            // values. It uses the same encounter value set as the first alternative.
            tp = new TimePeriod(result.timePeriod, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref result.timePeriod.subColl.list, tp);
            tp.logicalOperator = logic.EnumTypes.LogicalOperator.OR;
            tp.pivotRange = logic.EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            tp.pivotDirection = logic.EnumTypes.PivotDirection.After;
            tp.type = logic.EnumTypes.Type.Var;
            tp.dataCond = b = new DataCondition(tp, DataType.Encounter, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            b.standOverrideValueSetColl.add(new StandardOverrideValueSet(cqm_enums.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1065");
            return result_base;
        }

        /// <summary>
        /// Extends the base denominator exclusion with an AND group under the base root and returns
        /// that root.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            DataCondition result = null;
            DataCondition b = null;
            DataCondition c = null;
            DataCondition result_base;
            result = result_base = base.initLogic_denominatorExclusion(ref lastId);

            // The group node has a null data type. It only holds the time constraint (After,
            // relative to the end of the target range) that applies to its two coded children.
            b = new DataCondition(result, null, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref result.subColl.list, b);
            b.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            b.standOverrideValueSetColl.add(new StandardOverrideValueSet(cqm_enums.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.timePeriod = new TimePeriod(b, ref lastId);
            b.timePeriod.pivotRange = logic.EnumTypes.PivotRange.TargetEndToWholeTargetRange;
            b.timePeriod.pivotDirection = logic.EnumTypes.PivotDirection.After;
            b.timePeriod.type = logic.EnumTypes.Type.Logic;

            c = new DataCondition(b, cqm_enums.DataType.InterventionOrder, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref b.subColl.list, c);
            c.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            c.entryType = cqm_enums.QrdaCat1EntryType.InterventionOrder;
            c.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

            // Although this node's data type is InterventionPerformed, its QRDA entry type is
            // ProcedurePerformed, unlike the InterventionOrder sibling above.
            c = new DataCondition(b, DataType.InterventionPerformed, ref lastId);
            opti.utilities.ValneVo.Add<Logic>(ref b.subColl.list, c);
            c.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            c.entryType = cqm_enums.QrdaCat1EntryType.ProcedurePerformed;
            c.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");
            return result_base;
        }

        /// <summary>
        /// Builds a standalone Procedure condition with no parent and an AND time period that
        /// compares against the pivot end, On the start of the target range. Four AND-joined coded
        /// children are attached under it, each with its own value set.
        /// </summary>
        protected override DataCondition kidneyDialysis_dataCondition(ref long lastId)
        {
            DataCondition result = null;
            DataCondition b = null;
            result = new DataCondition(null, DataType.Procedure, ref lastId);
            result.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            result.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            result.standOverrideValueSetColl.add(new StandardOverrideValueSet(cqm_enums.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            result.timePeriod = new TimePeriod(result, ref lastId);
            result.timePeriod.pivotRange = logic.EnumTypes.PivotRange.TargetStartToWholeTargetRange;
            result.timePeriod.pivotDirection = logic.EnumTypes.PivotDirection.On;
            result.timePeriod.equalityOperator = logic.EnumTypes.EqualityOperator.On;
            result.timePeriod.targetPivot = logic.EnumTypes.TargetPivot.PivotEnd;
            result.timePeriod.type = logic.EnumTypes.Type.Logic;

            // Only this first child is given DataType.Procedure; the three after it pass a null
            // data type and rely on their entry type. All four are added to the subColl list after
            // their fields are set.
            b = new DataCondition(result, DataType.Procedure, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1011");
            b.entryType = QrdaCat1EntryType.ProcedurePerformed;
            b.entrySubType = QrdaCat1SubEntryType.Code;
            opti.utilities.ValneVo.Add<Logic>(ref result.subColl.list, b);

            b = new DataCondition(result, null, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1014");
            // This child's entry type is EncounterPerformed, while the other three use
            // ProcedurePerformed.
            b.entryType = QrdaCat1EntryType.EncounterPerformed;
            b.entrySubType = QrdaCat1SubEntryType.Code;
            opti.utilities.ValneVo.Add<Logic>(ref result.subColl.list, b);

            b = new DataCondition(result, null, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1012");
            b.entryType = QrdaCat1EntryType.ProcedurePerformed;
            b.entrySubType = QrdaCat1SubEntryType.Code;
            opti.utilities.ValneVo.Add<Logic>(ref result.subColl.list, b);

            b = new DataCondition(result, null, ref lastId);
            b.logicalOperator = logic.EnumTypes.LogicalOperator.AND;
            b.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1013");
            b.entryType = QrdaCat1EntryType.ProcedurePerformed;
            b.entrySubType = QrdaCat1SubEntryType.Code;
            opti.utilities.ValneVo.Add<Logic>(ref result.subColl.list, b);

            return result;
        }
        #endregion Abstract/Virtual Methods
    }
}
