/*
 * Builds the logic tree for version 5 of measure 50 and is the base for 50v6 through 50v9.
 * initLogic2 first calls the virtual initLogic_initialPopulation, which inserts the initial
 * population node into dataConditionList and hands back its referral child through a ref
 * parameter. It then adds denominator, numerator and payer nodes, moves the initial population
 * under the denominator, links the numerator's timing and code match to the referral node, and
 * finally loads the XML spec. Subclasses change the tree by overriding the initial population and
 * encounter methods.
 */
using System;
using System.Linq;

using normeto.libs;
using normeto.opti.utilities;

namespace normeto.libs.CQM {
    public class ClinicalQualityMeasureSpec_50v5 : ClinicalQualityMeasureSpec {
        // singleton
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Static fields are per class: 50v6 and later each declare their own trio, so every
        /// version caches its own template under its own lock.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        // measure for returned spec
        private static ClinicalQualityMeasureSpec_50v5 measureSpec = null;

        /// <summary>
        /// This is a double-checked lazy build. The outer test avoids locking after the first
        /// build, and the inner test keeps a thread that waited on the lock from building a second
        /// time. Callers always receive a TemplateClone result, never measureSpec itself.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
            if ( ! measureSpec_isInit) {
                lock (measureSpec_lockObj) {
                 	if ( ! measureSpec_isInit) {
                        // init measureSpec
                        measureSpec = new ClinicalQualityMeasureSpec_50v5();

                        // init logic
                        ( (ClinicalQualityMeasureSpec) measureSpec ).initLogic(ref lastId);

                        // set init flag
                        measureSpec_isInit = true;
                    }
                }
            }

            // clone template
            ClinicalQualityMeasureSpec retMeasureSpec = measureSpec.TemplateClone(ref lastId);

            // return
            return retMeasureSpec;
        }

        /// <summary>
        /// This class does not override getValueSetVersion, so version 5 uses whatever the base
        /// class returns; each of its subclasses here overrides it.
        /// </summary>
        protected override int getVersion() {
            return 5;
        }

        protected override System.String getSpecXmlStr() {
            return Files1.Properties.Resources.CMS50v5_2;
        }

        /// <summary>
        /// No subclass shown overrides this, so 50v6 through 50v9 also report true.
        /// </summary>
        public override bool ONC_Certified {
	        get {
	       	    return true;
	        }
        }

        /// <summary>
        /// Order matters here. initialPopulationReferralType is assigned only by
        /// initLogic_initialPopulation, and the numerator reads it twice, so that call must come
        /// first. The initial population must also already be in dataConditionList before the
        /// denominator searches for it. initFromSpecXml runs last, after every node exists.
        /// </summary>
        public override void initLogic2(ref long lastId) {
            DataCondition dataCond_internal = null;
            DataCondition dataCond_parent = null;

            // measure file settings
            measureType = EnumTypes_CQM.MeasureType.eCqm;
            measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm50;
            // getVersion is virtual, so the subclass's number is stored here. For example, 50v9
            // returns 9 and version becomes 9.0.
            version = Convert.ToDouble(getVersion());

            DataCondition initialPopulationReferralType = null;
            // The returned initial population node is discarded; the denominator below finds the
            // same node again by searching the list.
            initLogic_initialPopulation(ref lastId, ref initialPopulationReferralType);

            // denominator
            dataCond_internal = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            // InsertIntoSortedList keeps dataConditionList ordered by CompareCqmPortionType, the
            // same comparer the search below relies on.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond_internal, DataCondition.CompareCqmPortionType());

            dataCond_internal.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Every node built in this class and in initLogic_initialPopulation gets a MIPS
            // override with this same OID, six copies in all, so changing it means changing each
            // copy.
            dataCond_internal.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            // initialPopulation
            dataCond_parent = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);

            // subCollection add
            dataCond_parent = ValneVo.SearchList_GetFirstMatching<DataCondition>(dataCond_parent, dataConditionList, DataCondition.CompareCqmPortionType());
            // The condition created just above serves only as a search key. Through
            // CompareCqmPortionType it matches the InitialPopulation node inserted earlier, and
            // that existing node, not the key, is reparented under the denominator and added to
            // its AND-combined children.
            dataCond_parent.parent = dataCond_internal;
            ValneVo.Add<Logic>(ref dataCond_internal.subColl.list, dataCond_parent);

            // numerator for Consultation Report - Referral
            dataCond_internal = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, EnumTypes_CQM.DataType.ConsultationReport, ref lastId);
            // The numerator goes into the same sorted list as a top-level node; it is not nested
            // under the denominator.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond_internal, DataCondition.CompareCqmPortionType());

            dataCond_internal.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond_internal.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // The time period compares this node against the referral node assigned to dataCond
            // below. It uses an exclusive range, the later-or-earlier direction, the target's
            // leading edge, LessThan, and days as the unit.
            dataCond_internal.timePeriod = new TimePeriod(dataCond_internal, ref lastId);
            dataCond_internal.timePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond_internal.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Exclusive;
            dataCond_internal.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.laterOrEarlier;
            dataCond_internal.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.leadingEdge;
            dataCond_internal.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            dataCond_internal.timePeriod.type = PrineVex.EnumTypes.Type.days;
            // This is the Referral node from initLogic_initialPopulation; if an override left it
            // unassigned, null would be stored here and in codeTrigger.
            dataCond_internal.timePeriod.dataCond = initialPopulationReferralType;

            dataCond_internal.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.121.12.1006");

            dataCond_internal.codeMatch = new DataMatch(dataCond_internal, ref lastId);
            dataCond_internal.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond_internal.codeMatch.matchDataWrapId = true;
            dataCond_internal.codeMatch.addMatchingToTargetDataWrap = true;
            dataCond_internal.codeMatch.codeTrigger = initialPopulationReferralType;
            // The missing-value settings name the Referral data type and a Code built from the
            // same OID that initLogic_initialPopulation loads for the referral node, paired with
            // NA.
            dataCond_internal.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.Referral;
            dataCond_internal.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.464.1003.101.12.1046", "NA");
            dataCond_internal.entryType = EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider;
            dataCond_internal.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // payer
            dataCond_internal = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer,
             EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            // The payer node is also top level and AND-combined, with its codes coming from a
            // separate value set.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond_internal, DataCondition.CompareCqmPortionType());
            dataCond_internal.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            dataCond_internal.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond_internal.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // After this line, initFromSpecXml reads the resource chosen by the virtual
            // getSpecXmlStr, so each subclass loads its own XML once the tree above exists.
            dataCond_internal.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

            // loading spec from xml file
            initFromSpecXml(getSpecXmlStr());
        }

        /// <summary>
        /// Inserts the InitialPopulation node into dataConditionList, gives it two AND children (a
        /// Referral node and a Procedure node), and returns it. The Referral node is also written
        /// to initialPopulationReferralType so that initLogic2 can point the numerator at it. Both
        /// children get a time period with the earlier direction and a year unit.
        /// </summary>
        protected virtual DataCondition initLogic_initialPopulation(ref long lastId,
         ref DataCondition initialPopulationReferralType) {

            DataCondition dataCond_grandparent = null;
            DataCondition dataCond_parent = null;
            DataCondition dataCond = null;

            // initialPopulation --------------------------------------------------
            DataCondition dataCond_initialPopulation = dataCond_grandparent = new DataCondition(null,
             EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond_initialPopulation, DataCondition.CompareCqmPortionType());

            dataCond_initialPopulation.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond_initialPopulation.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Referral
            dataCond_parent = initialPopulationReferralType = new DataCondition(dataCond_initialPopulation,
             EnumTypes_CQM.DataType.Referral, ref lastId);
            // dataCond_parent and the ref parameter are the same object, so every setting below is
            // visible to initLogic2 through initialPopulationReferralType.
            dataCond_parent.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            dataCond_parent.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond_parent.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            dataCond_parent.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1046");

            dataCond_parent.timePeriod = new TimePeriod(dataCond_parent, ref lastId);
            dataCond_parent.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.earlier;
            dataCond_parent.timePeriod.type = PrineVex.EnumTypes.Type.year;

            dataCond_parent.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            dataCond_parent.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add<Logic>(ref dataCond_grandparent.subColl.list, dataCond_parent);

            // Encounter performed
            dataCond = new DataCondition(dataCond_grandparent, EnumTypes_CQM.DataType.Procedure, ref lastId);
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.earlier;
            dataCond.timePeriod.type = PrineVex.EnumTypes.Type.year;

            dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            dataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add<Logic>(ref dataCond_grandparent.subColl.list, dataCond);

            // The encounter value sets hang under the Procedure node, not under the initial
            // population itself; this virtual call is where 50v7 substitutes its own list.
            initLogic_initialPopulation_encounter_sub(dataCond, ref lastId);

            // return
            return dataCond_grandparent;
        }

        /// <summary>
        /// Appends seven OR-combined children to parentDataCond, each holding the code range for
        /// one OID read from SQLite. A new node is made per value set, and only the parent's
        /// subColl list keeps references to them.
        /// </summary>
        protected virtual void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId) {
            DataCondition dataCond_internal = null;
            CodeRangeCollection codeRangeColl = null;

            // encounter value sets, any of them

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond_internal = new DataCondition(parentDataCond, (EnumTypes_CQM.DataType?) null, ref lastId);
            dataCond_internal.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond_internal.CodeRangeColl = codeRangeColl;
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond_internal);
        }
    }
}
