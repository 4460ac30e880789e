/*
 * Builds version 5 of clinical quality measure 142 as a tree of DataCondition objects and gives
 * each caller its own copy. getMeasureSpec builds one shared template on first use, under a lock,
 * by running initLogic on a new instance. Every call then returns TemplateClone of that template
 * and threads the lastId counter through. initLogic2 builds the initial population, denominator,
 * eye-care encounter, numerator, denominator exception and payer portions, inserts each into
 * dataConditionList in portion order, and loads the spec XML last. The encounter condition is
 * created early and referenced by several time periods, and the denominator reuses the initial
 * population object found in the list, so the order of the blocks matters.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    using Type = PrineVex.EnumTypes.Type;
    /// <summary>
    /// Measure 142 version 5. The static fields hold the lazily built template, initLogic2 and its
    /// encounter helper define the logic, and the overrides report version 5, the embedded spec XML
    /// and ONC certification.
    /// </summary>
    public class ClinicalQualityMeasureSpec_142v5 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Set to true only after initLogic returns. If initLogic throws, the flag stays false and
        /// the next call starts again with a fresh instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object used only to guard the one-time construction of the template.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The shared template. Callers receive clones of it, never this object itself.
        /// </summary>
        private static ClinicalQualityMeasureSpec_142v5 measureSpec = null;

        /// <summary>
        /// lastId is passed by reference to the one-time build and to TemplateClone, so the caller
        /// sees any change those calls make to it. On the first call, the build also runs with the
        /// same counter before the clone is made.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // threadsafe, double checked thread lock
            if (!measureSpec_isInit)
            {
                // Only threads that saw the flag as false reach this lock. Later calls skip it and
                // go straight to cloning.
                lock (measureSpec_lockObj)
                {
                // Doublecheck locking pattern
                if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_142v5();
                        // initLogic runs before the flag is set, so a caller that skips the lock
                        // only sees the flag once construction has completed.
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, including the one that built the template, returns a clone rather than
            // the shared measureSpec.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Version number of this spec. initLogic2 copies it into the version field, so the two
        /// cannot drift apart.
        /// </summary>
        protected override int getVersion() { return 5; }
        /// <summary>
        /// Supplies the specification XML from an embedded resource. initLogic2 passes it to
        /// initFromSpecXml as its final step.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS142v5_3;
        }

        /// <summary>
        /// Fixed value: this measure version always reports itself as ONC certified.
        /// </summary>
        public override bool ONC_Certified { get { return true; } }

        /// <summary>
        /// Each top-level portion gets a MeasurePortion, is inserted into dataConditionList with
        /// CompareCqmPortionType, and then receives children through ValneVo.Add on its
        /// subColl.list. The locals are reused by depth: dataCond is the portion, dataCond1 its
        /// children, dataCond2 grandchildren, and reasonCond/reasonCond2 the deepest nodes.
        /// Reassigning a local after its node has been added leaves the earlier node in the tree.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond1 = null;
            DataCondition dataCond2 = null;
            DataCondition dataCond3 = null;
            DataCondition dataCond4 = null;
            DataCondition reasonCond = null;
            DataCondition reasonCond2 = null;
            DataCondition dataCond6 = null;
            CodeRangeCollection coderangecoll = null;

            // Identifies the measure before any condition is built. version comes from getVersion
            // so the number lives in one place.
            measureType = EnumTypes_CQM.MeasureType.Cqm;
            measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm142;
            version = getVersion();

            // The initial population is created with a null parent, unlike the portions that pass
            // this. The denominator block later finds this object by portion type and sets its
            // parent.
            dataCond = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            // Inserted now, before its children are added, because the denominator block searches
            // dataConditionList for it.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.logicalOperator = LogicalOperator.AND;
            // Adds a MIPS-keyed StandardOverrideValueSet with this OID. The same pair is added to
            // every portion built here except the denominator exception, and to three numerator
            // code triggers. Edits to the OID must be made in each place.
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            {
                // First initial population child: an age check on the patient's birthday.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.AND;
                // The AgeTarget is owned by the measure itself, not by dataCond1, while its
                // TimePeriod is owned by the AgeTarget.
                dataCond1.ageTarget = new AgeTarget(this, ref lastId);
                {
                    dataCond1.ageTarget.logicalOperator = LogicalOperator.AND;
                    dataCond1.ageTarget.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
                    // With GreaterThanOrEqualTo and 18, an age of 17 fails and 18 or more passes.
                    // The age is measured against a Backward time period of type DateTimeActive.
                    dataCond1.ageTarget.yearValue = 18;
                    dataCond1.ageTarget.timePeriod = new TimePeriod(dataCond1.ageTarget, ref lastId);
                    dataCond1.ageTarget.timePeriod.pivotDirection = PivotDirection.Backward;
                    dataCond1.ageTarget.timePeriod.type = Type.DateTimeActive;
                }
        
                // The eye-care encounter condition is created here, before it is inserted or given
                // children, because the diagnosis time period below must reference it. It is
                // completed and inserted after the denominator block. Each portion whose
                // timePeriod.dataCond names dataCond3 holds this same object, so they all see its
                // final configuration.
                dataCond3 = new DataCondition(this, EnumTypes_CQM.MeasurePortion.EyeCareEncounters, EnumTypes_CQM.DataType.Procedure, ref lastId);
                // Second initial population child: a diagnosis that must fall in a time period
                // tied to the encounter condition, using ToEnd and Backward.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                // standardSplit with one child per CqmStandard: MeaningfulUse codes come from the
                // SQLite value set and MIPS codes from a CSV resource.
                dataCond1.standardSplit = true;
                dataCond1.logicalOperator = LogicalOperator.AND;
                dataCond1.timePeriod = new TimePeriod(dataCond1, ref lastId);
                dataCond1.timePeriod.pivotRange = PivotRange.ToEnd;
                dataCond1.timePeriod.pivotDirection = PivotDirection.Backward;
                dataCond1.timePeriod.type = Type.DataCond;
                dataCond1.timePeriod.dataCond = dataCond3;
                // Entry type DiagnosisActive with sub entry type Value, unlike the encounter
                // condition, which uses sub entry type Code.
                dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
                dataCond1.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
                {
                    dataCond2 = new DataCondition(dataCond1, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                    dataCond2.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
                    dataCond2.logicalOperator = LogicalOperator.OR;
                    coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.327");
                    dataCond2.CodeRangeColl = coderangecoll;
                    // Reassigning dataCond2 is safe because the MeaningfulUse child is already in
                    // dataCond1's subColl.
                    dataCond2 = new DataCondition(dataCond1, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                    dataCond2.standard = EnumTypes_CQM.CqmStandard.MIPS;
                    dataCond2.logicalOperator = LogicalOperator.OR;
                    // MIPS codes are read from the embedded CSV resource instead of the SQLite
                    // store.
                    coderangecoll = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DiagnosisDiabeticRetinopathy);
                    dataCond2.CodeRangeColl = coderangecoll;
                   
        
                }
            }

            // The denominator is built after the initial population so the search below can find
            // that portion in dataConditionList.
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            {
                // Search key only: it carries the InitialPopulation portion so
                // CompareCqmPortionType matches the entry inserted above. It takes an extra false
                // argument and is never added to any list.
                dataCond4 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
                // Returns the initial population object already in dataConditionList. This relies
                // on the insert at the top of the method.
                dataCond6 = ValneVo.SearchList_GetFirstMatching<DataCondition>(dataCond4, dataConditionList, DataCondition.CompareCqmPortionType());
                // The found object is re-parented to the denominator and added as its first child.
                // It now lives both in dataConditionList and in the denominator tree, so any
                // change to the initial population logic affects both. A null result would make
                // this line throw.
                dataCond6.parent = dataCond;
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond6);
                // Second denominator child: a diagnostic study performed within a Backward time
                // period tied to the encounter condition, split by standard. Unlike the initial
                // population diagnosis, it sets no pivotRange.
                dataCond1 = new DataCondition(dataCond, null, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.AND;
                dataCond1.standardSplit = true;
                dataCond1.timePeriod = new TimePeriod(dataCond1, ref lastId);
                dataCond1.timePeriod.pivotDirection = PivotDirection.Backward;
                dataCond1.timePeriod.type = Type.DataCond;
                dataCond1.timePeriod.dataCond = dataCond3;
                dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
                {
                    // The MeaningfulUse branch looks for a macula exam from a SQLite value set and
                    // links it to a finding through a code match.
                    dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.MaculaExamPerformed, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                    dataCond2.logicalOperator = LogicalOperator.OR;
                    dataCond2.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
                    dataCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1251");
                    // This match copies the sub code to the target's value code. The numerator
                    // matches instead copy it to the target code and also set
                    // removeTargetDataWrapWithCode.
                    dataCond2.codeMatch = new DataMatch(dataCond2, ref lastId);
                    {
                        dataCond2.codeMatch.logicalOperator = LogicalOperator.AND;
                        dataCond2.codeMatch.matchDataWrapId = true;
                        dataCond2.codeMatch.addMatchingToTargetDataWrap = true;
                        dataCond2.codeMatch.oneToOneByDate = true;
                        dataCond2.codeMatch.copySubCodeToTargetValueCode = true;
                        dataCond2.codeMatch.ignoreTargetDataWrap = true;
                        // The trigger is owned by the code match and reached only through
                        // codeTrigger; it is not in any subColl.
                        reasonCond = new DataCondition(dataCond2.codeMatch, null, ref lastId);
                        dataCond2.codeMatch.codeTrigger = reasonCond;
                        {
                            // The sorted insert keeps ignoreFidList ordered by CompareNormal,
                            // whatever order these three values are listed in.
                            ValneVo.InsertIntoSortedList<int>(ref reasonCond.ignoreFidList, -188, NORMETOInt.CompareNormal());
                            ValneVo.InsertIntoSortedList<int>(ref reasonCond.ignoreFidList, -189, NORMETOInt.CompareNormal());
                            ValneVo.InsertIntoSortedList<int>(ref reasonCond.ignoreFidList, -190, NORMETOInt.CompareNormal());
                            // The trigger's three children are OR-joined, one per finding type:
                            // severity of retinopathy, macula absent and macula present.
                            reasonCond.logicalOperator = LogicalOperator.OR;
                            reasonCond2 = new DataCondition(reasonCond, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType, ref lastId);
                            ValneVo.Add<Logic>(ref reasonCond.subColl.list, reasonCond2);
                            reasonCond2.logicalOperator = LogicalOperator.OR;
                            reasonCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1283");
                            reasonCond2 = new DataCondition(reasonCond, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, ref lastId);
                            ValneVo.Add<Logic>(ref reasonCond.subColl.list, reasonCond2);
                            reasonCond2.logicalOperator = LogicalOperator.OR;
                            // A single SNOMED-CT code is built inline here rather than read from
                            // SQLite. The same literal and value set OID reappear in the
                            // numerator's absent trigger, and the OID is the exception's
                            // requiredValueSet, so all of them must be changed together.
                            reasonCond2.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
                            {
                                new CodeRange(new Code("428341000124108", "Macular edema absent (situation)", null, "2.16.840.1.113883.6.96", "SNOMED-CT", "2.16.840.1.113883.3.526.3.1284"))
                            });
                            reasonCond2 = new DataCondition(reasonCond, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, ref lastId);
                            ValneVo.Add<Logic>(ref reasonCond.subColl.list, reasonCond2);
                            reasonCond2.logicalOperator = LogicalOperator.OR;
                            reasonCond2.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1320");
                        }
                    }
                    // The MIPS branch has no code match. Its two OR children pair a data type with
                    // a CSV resource: macula present with DilatedExamPerformed, and macula absent
                    // with DilatedExamNotPerformed.
                    dataCond2 = new DataCondition(dataCond1, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                    dataCond2.logicalOperator = LogicalOperator.OR;
                    dataCond2.standard = EnumTypes_CQM.CqmStandard.MIPS;
                    reasonCond = new DataCondition(dataCond2, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                    reasonCond.logicalOperator = LogicalOperator.OR;
                    reasonCond.CodeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DilatedExamPerformed);
                    reasonCond = new DataCondition(dataCond2, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                    reasonCond.logicalOperator = LogicalOperator.OR;
                    reasonCond.CodeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DilatedExamNotPerformed);
                }
            }

            // dataCond3 is finished and inserted only now. The diagnosis and diagnostic study time
            // periods above already reference this same object, and the numerator and exception
            // reference it below.
            dataCond = dataCond3;
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.standardSplit = true;
            dataCond.logicalOperator = LogicalOperator.AND;
            // Sets the data type array to Procedure, the same type the constructor received at
            // creation.
            dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.Procedure };
            // The encounter itself is bounded by a Backward time period of type DateTimeActive,
            // while the conditions that reference it use type DataCond.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.pivotDirection = PivotDirection.Backward;
            dataCond.timePeriod.type = Type.DateTimeActive;
            dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            dataCond.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            {
                // The encounter's children come from the virtual helper, so a subclass can change
                // the encounter codes without touching the rest of this method.
                initLogic_initialPopulation_encounter_sub(dataCond, ref lastId);
            }

            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // Time period EqualTo over the Entire range at PivotStart, tied to the encounter
            // condition. The denominator exception uses the same shape but GreaterThanOrEqualTo.
            dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond.timePeriod.pivotRange = PivotRange.Entire;
            dataCond.timePeriod.equalityOperator = EqualityOperator.EqualTo;
            dataCond.timePeriod.pivotDirection = PivotDirection.NotSpecified;
            dataCond.timePeriod.targetPivot = TargetPivot.PivotStart;
            dataCond.timePeriod.type = Type.DataCond;
            dataCond.timePeriod.dataCond = dataCond3;
            {
                // The numerator has two children: a retinopathy severity communication and a
                // macula findings communication, both of entry type
                // CommunicationFromProviderToProvider.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsCommunicated, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.AND;
                dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider;
                dataCond1.boolValueTarget = true;
                // Communication code matches set removeTargetDataWrapWithCode and
                // copySubCodeToTargetCode. The same six flags are used on the two macula matches
                // below.
                dataCond1.codeMatch = new DataMatch(dataCond1, ref lastId);
                {
                    dataCond1.codeMatch.logicalOperator = LogicalOperator.AND;
                    dataCond1.codeMatch.matchDataWrapId = true;
                    dataCond1.codeMatch.addMatchingToTargetDataWrap = true;
                    dataCond1.codeMatch.removeTargetDataWrapWithCode = true;
                    dataCond1.codeMatch.ignoreTargetDataWrap = true;
                    dataCond1.codeMatch.oneToOneByDate = true;
                    dataCond1.codeMatch.copySubCodeToTargetCode = true;
                    // The trigger is owned by the code match, has entry type None and loads the
                    // same severity value set the denominator uses.
                    dataCond1.codeMatch.codeTrigger = new DataCondition(dataCond1.codeMatch, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType, ref lastId);
                    {
                        dataCond1.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
                        dataCond1.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                        dataCond1.codeMatch.codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCond1.codeMatch.codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
                        dataCond1.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1283");
                        // missingValueDataType matches the trigger's data type, and
                        // missingValueCode carries the trigger's value set OID with NA. Each
                        // numerator match keeps this pairing, so change the trigger's type, value
                        // set and these two fields together.
                        dataCond1.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType;
                        dataCond1.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1283", "NA");
                    }
                }
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaCommunicated, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.AND;
                dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider;
                // Split by standard: the MeaningfulUse branch uses code matches against finding
                // value sets, and the MIPS branch uses CSV codes directly.
                dataCond1.standardSplit = true;
                dataCond2 = new DataCondition(dataCond1, null, ref lastId);
                ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                dataCond2.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
                dataCond2.logicalOperator = LogicalOperator.AND;
                {
                    // First MeaningfulUse child: links the communication to a macula present
                    // finding from the SQLite value set.
                    reasonCond = new DataCondition(dataCond2, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                    reasonCond.logicalOperator = LogicalOperator.OR;
                    reasonCond.boolValueTarget = true;
                    reasonCond.codeMatch = new DataMatch(reasonCond, ref lastId);
                    {
                        reasonCond.codeMatch.logicalOperator = LogicalOperator.AND;                    
                        reasonCond.codeMatch.matchDataWrapId = true;
                        reasonCond.codeMatch.addMatchingToTargetDataWrap = true;
                        reasonCond.codeMatch.removeTargetDataWrapWithCode = true;
                        reasonCond.codeMatch.ignoreTargetDataWrap = true;
                        reasonCond.codeMatch.oneToOneByDate = true;
                        reasonCond.codeMatch.copySubCodeToTargetCode = true;
                        reasonCond.codeMatch.codeTrigger = new DataCondition(reasonCond.codeMatch, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, ref lastId);
                        {
                            reasonCond.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
                            reasonCond.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                            reasonCond.codeMatch.codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                            reasonCond.codeMatch.codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));                            
                            reasonCond.codeMatch.codeTrigger.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1320");
                            reasonCond.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType;
                            reasonCond.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1320", "NA");
                        }
                    }
                    // Second MeaningfulUse child: the same match shape for macula absent findings,
                    // with the inline SNOMED-CT code as its trigger.
                    reasonCond = new DataCondition(dataCond2, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                    reasonCond.logicalOperator = LogicalOperator.OR;
                    reasonCond.boolValueTarget = true;
                    reasonCond.codeMatch = new DataMatch(reasonCond, ref lastId);
                    {
                        reasonCond.codeMatch.logicalOperator = LogicalOperator.AND;
                        reasonCond.codeMatch.matchDataWrapId = true;
                        reasonCond.codeMatch.addMatchingToTargetDataWrap = true;
                        reasonCond.codeMatch.removeTargetDataWrapWithCode = true;
                        reasonCond.codeMatch.ignoreTargetDataWrap = true;
                        reasonCond.codeMatch.oneToOneByDate = true;
                        reasonCond.codeMatch.copySubCodeToTargetCode = true;
                        reasonCond.codeMatch.codeTrigger = new DataCondition(reasonCond.codeMatch, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, ref lastId);
                        {
                            reasonCond.codeMatch.codeTrigger.logicalOperator = LogicalOperator.AND;
                            reasonCond.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                            reasonCond.codeMatch.codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                            reasonCond.codeMatch.codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));                            
                            reasonCond.codeMatch.codeTrigger.CodeRangeColl = new CodeRangeCollection(new List<CodeRange>()
                            {
                                new CodeRange(new Code("428341000124108", "Macular edema absent (situation)", null, "2.16.840.1.113883.6.96", "SNOMED-CT", "2.16.840.1.113883.3.526.3.1284"))
                            });
                            reasonCond.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType;
                            // NA code in the same value set as the inline absent code above.
                            reasonCond.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1284", "NA");
                        }
                    }
                    // The MIPS branch has two OR children. The FindingsCommunicated codes expect
                    // boolValueTarget true, and the FindingsNotCommunicated codes expect false.
                    dataCond2 = new DataCondition(dataCond1, null, ref lastId);
                    ValneVo.Add<Logic>(ref dataCond1.subColl.list, dataCond2);
                    dataCond2.standard = EnumTypes_CQM.CqmStandard.MIPS;
                    dataCond2.logicalOperator = LogicalOperator.AND;
                    {
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.boolValueTarget = true;
                        reasonCond.CodeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.FindingsCommunicated);
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.boolValueTarget = false;
                        reasonCond.CodeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.FindingsNotCommunicated);
                    }
                }
            }

            // Exception portion: OR-joined children with boolValueTarget false at the portion
            // level and no MIPS override, unlike the other portions.
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.boolValueTarget = false;
            {
                // Same time period shape as the numerator, tied to the encounter condition, but
                // GreaterThanOrEqualTo instead of EqualTo.
                dataCond.timePeriod = new TimePeriod(dataCond, ref lastId);
                dataCond.timePeriod.pivotRange = PivotRange.Entire;
                dataCond.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
                dataCond.timePeriod.pivotDirection = PivotDirection.NotSpecified;
                dataCond.timePeriod.targetPivot = TargetPivot.PivotStart;
                dataCond.timePeriod.type = Type.DataCond;
                dataCond.timePeriod.dataCond = dataCond3;
                dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider;
                // Each exception child targets one finding type, requires a null flavor and names
                // the value set that finding belongs to. Its code match triggers on a reason code
                // from either of two SQLite value sets.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.OR;
                dataCond1.requireNullflavor = true;
                dataCond1.requiredValueSet = "2.16.840.1.113883.3.526.3.1284";
                // Exception matches set only matchDataWrapId and addMatchingToTargetDataWrap, not
                // the one-to-one, copy or remove flags used in the numerator.
                dataCond1.codeMatch = new DataMatch(dataCond1, ref lastId);
                {
                    dataCond1.codeMatch.logicalOperator = LogicalOperator.AND;
                    dataCond1.codeMatch.matchDataWrapId = true;
                    dataCond1.codeMatch.addMatchingToTargetDataWrap = true;
                    // The reason trigger is owned by the code match and is reachable only through
                    // codeTrigger.
                    dataCond2 = new DataCondition(dataCond1.codeMatch, EnumTypes_CQM.DataType.ReasonMacularEdemaFindingsAbsentNotCommunicated, ref lastId);
                    dataCond1.codeMatch.codeTrigger = dataCond2;
                    // The missing value type and code mirror this child's own data type and
                    // requiredValueSet, not the reason trigger's type.
                    dataCond1.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType;
                    dataCond1.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1284", "NA");
                    {
                        dataCond2.logicalOperator = LogicalOperator.AND;
                        dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                        // Two OR children, one per reason value set, 1007 and 1008. The same pair
                        // is repeated for each of the three finding types.
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");
                    }
                }
                // Same pattern for macula present findings, with value set 1320 used for
                // requiredValueSet and the missing code.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.OR;
                dataCond1.requireNullflavor = true;
                dataCond1.requiredValueSet = "2.16.840.1.113883.3.526.3.1320";
                dataCond1.codeMatch = new DataMatch(dataCond1, ref lastId);
                {
                    dataCond1.codeMatch.logicalOperator = LogicalOperator.AND;                    
                    dataCond1.codeMatch.matchDataWrapId = true;
                    dataCond1.codeMatch.addMatchingToTargetDataWrap = true;
                    dataCond2 = new DataCondition(dataCond1.codeMatch, EnumTypes_CQM.DataType.ReasonMacularEdemaFindingsPresentNotCommunicated, ref lastId);
                    dataCond1.codeMatch.codeTrigger = dataCond2;
                    dataCond1.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType;
                    dataCond1.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1320", "NA");
                    {
                        dataCond2.logicalOperator = LogicalOperator.AND;
                        dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");
                    }
                }
                // Same pattern for retinopathy severity, with value set 1283 used for
                // requiredValueSet and the missing code.
                dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType, ref lastId);
                ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);
                dataCond1.logicalOperator = LogicalOperator.OR;
                dataCond1.requireNullflavor = true;
                dataCond1.requiredValueSet = "2.16.840.1.113883.3.526.3.1283";
                dataCond1.codeMatch = new DataMatch(dataCond1, ref lastId);
                {
                    dataCond1.codeMatch.logicalOperator = LogicalOperator.AND;
                    dataCond1.codeMatch.matchDataWrapId = true;
                    dataCond1.codeMatch.addMatchingToTargetDataWrap = true;
                    dataCond2 = new DataCondition(dataCond1.codeMatch, EnumTypes_CQM.DataType.ReasonLevelOfSeverityOfRetinopathyFindingsNotCommunicated, ref lastId);
                    dataCond1.codeMatch.codeTrigger = dataCond2;
                    dataCond1.codeMatch.missingValueDataType = EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType;
                    dataCond1.codeMatch.missingValueCode = new Code(null, null, null, null, null, "2.16.840.1.113883.3.526.3.1283", "NA");
                    {
                        dataCond2.logicalOperator = LogicalOperator.AND;
                        dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                        reasonCond = new DataCondition(dataCond2, null, ref lastId);
                        ValneVo.Add<Logic>(ref dataCond2.subColl.list, reasonCond);
                        reasonCond.logicalOperator = LogicalOperator.OR;
                        reasonCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");
                    }
                }
            }

            // Payer portion: a patient characteristic taking its codes from a SQLite value set,
            // plus the shared MIPS override.
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            dataCond.logicalOperator = LogicalOperator.AND;
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

            
            
            // Called last, after every portion has been built and inserted into dataConditionList.
            this.initFromSpecXml(getSpecXmlStr());
        }

        /// <summary>
        /// Adds two children under parentDataCond, one per CqmStandard. The MeaningfulUse child
        /// holds no codes of its own; six OR-joined children each carry one SQLite value set. The
        /// MIPS child carries its codes directly from a CSV resource. It is protected virtual so a
        /// derived measure can supply a different encounter set.
        /// </summary>
        protected virtual void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId)
        {
            DataCondition dataCond = null;
            DataCondition dataCond1 = null;
            CodeRangeCollection coderangecoll = null;

            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);
            dataCond.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
            dataCond.logicalOperator = LogicalOperator.OR;
            // Each value set is loaded into coderangecoll and attached to a new child before the
            // variable is reused for the next set.
            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");

            // Codes are attached before the child is added to the list. Either order works because
            // the same object ends up in subColl.
            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);

            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");

            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);

            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");

            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);

            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");

            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);

            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");

            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);

            coderangecoll = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");

            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.CodeRangeColl = coderangecoll;
            dataCond1.logicalOperator = LogicalOperator.OR;
            ValneVo.Add<Logic>(ref dataCond.subColl.list, dataCond1);


            // The MIPS branch sits beside the MeaningfulUse one under the same parent, which
            // initLogic2 marks with standardSplit.
            dataCond = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add<Logic>(ref parentDataCond.subColl.list, dataCond);
            dataCond.standard = EnumTypes_CQM.CqmStandard.MIPS;
            dataCond.logicalOperator = LogicalOperator.OR;
            // Unlike the MeaningfulUse branch, the codes attach to the branch itself with no child
            // conditions.
            coderangecoll = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DilatedExamEncounter);
            dataCond.CodeRangeColl = coderangecoll;

        }
    }

}
