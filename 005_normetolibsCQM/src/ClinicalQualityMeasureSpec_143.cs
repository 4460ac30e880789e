/*
 * Builds the rule tree for clinical quality measure 143 out of DataCondition nodes, and gives
 * callers a TemplateClone of one shared instance per class. getMeasureSpec creates that instance
 * under a lock and calls initLogic on it. initLogic2 inserts the initial population, denominator,
 * encounter, numerator, denominator exception and payer portions into dataConditionList, then
 * loads the spec XML. One encounter condition is created early and serves as the time anchor for
 * the diagnosis, numerator and denominator exception conditions. The version 6 subclass reuses the
 * whole tree and overrides only the version number, the XML resource and the value set version.
 */
namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    using normeto.opti.utilities;

    /// <summary>
    /// Version 5 of the measure, whose tree is built in initLogic2 and
    /// initLogic_initialPopulation_encounter_sub.
    /// </summary>
    public class ClinicalQualityMeasureSpec_143v5 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// These three fields cache one built instance for this class. The subclass declares its
        /// own copies, which hide these, so the v5 and v6 caches stay separate.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_143v5 measureSpec = null;

        #region ClinicalQualityMeasureSpec_143v5
        /// <summary>
        /// Checks the flag, takes the lock, then checks the flag again, so initLogic runs at most
        /// once per class. The flag is set only after initLogic returns, so if initLogic throws,
        /// the next call builds a fresh instance. lastId is passed by reference to initLogic and to
        /// TemplateClone, so any change they make carries back to the caller.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_143v5();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Callers get the result of TemplateClone, not the cached instance, whether or not
            // this call did the initialization.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override int getVersion()
        {
            return 5;
        }

        /// <summary>
        /// This is read through a virtual call at the end of initLogic2, so a subclass that
        /// overrides it changes which XML a built instance loads.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS143v5_2;
        }

        /// <summary>
        /// The subclass does not override this, so it also reports true.
        /// </summary>
        public override bool ONC_Certified
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds the whole tree. Each top-level portion goes into dataConditionList through
        /// InsertIntoSortedList using CompareCqmPortionType, so the list stays sorted by portion
        /// whatever order they are built in. Nested nodes are attached through their parent's
        /// subColl.list instead. lastId is passed by reference into every constructor.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            DataCondition initialPopGroup = null;
            DataCondition qrdaCat1_InitalPopulation = null;
            DataCondition qrdaCat1_Initial = null;
            DataCondition qrdaCat1_Denominator = null;
            DataCondition qrdaCat1_Numerator = null;
            DataCondition qrdaCat1_OptDiscm = null;
            DataCondition qrdaCat1_Payer = null;

            CodeRangeCollection codeRangeColl = null;

            measureType = EnumTypes_CQM.MeasureType.Cqm;
            measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm143;
            // getVersion is virtual, so a v6 instance running this inherited method stores 6 here,
            // not 5.
            version = getVersion();

            // Unlike the later portions, this one is constructed with a null first argument
            // instead of this.
            qrdaCat1_Initial = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Initial, DataCondition.CompareCqmPortionType());
            qrdaCat1_Initial.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Attaches a MIPS override value set. The denominator, encounter, numerator and payer
            // portions get the same override; the denominator exception does not.
            qrdaCat1_Initial.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            
            // First child of the initial population: age must be greater than 18 years. It is
            // ANDed with the diagnosis child below.
            initialPopGroup = new DataCondition(qrdaCat1_Initial, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
            ValneVo.Add(ref qrdaCat1_Initial.subColl.list, initialPopGroup);
            initialPopGroup.logicalOperator = LogicalOperator.AND;
            initialPopGroup.ageTarget = new AgeTarget(this, ref lastId);
            initialPopGroup.ageTarget.logicalOperator = LogicalOperator.AND;
            initialPopGroup.ageTarget.equalityOperator = EqualityOperator.GreaterThan;
            initialPopGroup.ageTarget.yearValue = 18;
            // Type.Cqm is set with no dataCond, unlike the Type.DataCondition periods below, which
            // each name the condition they are measured against.
            initialPopGroup.ageTarget.timePeriod = new TimePeriod(initialPopGroup.ageTarget, ref lastId);
            initialPopGroup.ageTarget.timePeriod.pivotDirection = PivotDirection.Before;
            initialPopGroup.ageTarget.timePeriod.type = Type.Cqm;

            // Created here but not inserted into dataConditionList until later, because the
            // diagnosis time period just below needs a reference to it. It is configured further
            // down as the encounter condition.
            qrdaCat1_OptDiscm = new DataCondition(this, EnumTypes_CQM.MeasurePortion.EyeCareEncounters, EnumTypes_CQM.DataType.Procedure, ref lastId);

            // Second child of the initial population: an active diagnosis, taken from the Value
            // sub-entry, within the period anchored on the encounter condition.
            initialPopGroup = new DataCondition(qrdaCat1_Initial, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add(ref qrdaCat1_Initial.subColl.list, initialPopGroup);
            initialPopGroup.logicalOperator = LogicalOperator.AND;
            // standardSplit is set on both groups in this file whose children carry different
            // standard tags. Here there is one MeaningfulUse child with a value set from SQLite
            // and one MIPS child with codes from a CSV resource.
            initialPopGroup.standardSplit = true;
            initialPopGroup.timePeriod = new TimePeriod(initialPopGroup, ref lastId);
            initialPopGroup.timePeriod.pivotRange = PivotRange.EntireDuringMeasurementPeriod;
            initialPopGroup.timePeriod.pivotDirection = PivotDirection.Before;
            initialPopGroup.timePeriod.type = Type.DataCondition;
            initialPopGroup.timePeriod.dataCond = qrdaCat1_OptDiscm;
            initialPopGroup.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            initialPopGroup.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;

            {
                // The MeaningfulUse child gets its codes by OID lookup through
                // getCodeRangeCollFromSqlite.
                DataCondition innerGroup = new DataCondition(initialPopGroup, null, ref lastId);
                ValneVo.Add(ref initialPopGroup.subColl.list, innerGroup);
                innerGroup.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
                innerGroup.logicalOperator = LogicalOperator.OR;
                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.326");
                innerGroup.CodeRangeColl = codeRangeColl;
            }

            {
                // The MIPS child parses its codes from the embedded DiagnosisGlaucoma CSV through
                // ValueSet.getCodeRangeCollFromCsv.
                DataCondition innerGroup = new DataCondition(initialPopGroup, null, ref lastId);
                ValneVo.Add(ref initialPopGroup.subColl.list, innerGroup);
                innerGroup.standard = EnumTypes_CQM.CqmStandard.MIPS;
                innerGroup.logicalOperator = LogicalOperator.OR;
                codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.DiagnosisGlaucoma);
                innerGroup.CodeRangeColl = codeRangeColl;
            }

            

            // The denominator is an AND of the initial population node and the encounter
            // condition, both attached to it below.
            qrdaCat1_Denominator = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Denominator, DataCondition.CompareCqmPortionType());
            qrdaCat1_Denominator.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            qrdaCat1_Denominator.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            qrdaCat1_Denominator.logicalOperator = LogicalOperator.AND;

            // This instance is only a search key, built with the extra false argument, and the
            // search result replaces it at once. The search finds the InitialPopulation node only
            // because that node was inserted into dataConditionList earlier in this method, so
            // that insertion must stay above this point.
            qrdaCat1_InitalPopulation = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            qrdaCat1_InitalPopulation = ValneVo.SearchList_GetFirstMatching(qrdaCat1_InitalPopulation, dataConditionList, DataCondition.CompareCqmPortionType());
            // The found node is reparented to the denominator and added to its subColl. It now
            // sits both in dataConditionList and under the denominator.
            qrdaCat1_InitalPopulation.parent = qrdaCat1_Denominator;
            ValneVo.Add(ref qrdaCat1_Denominator.subColl.list, qrdaCat1_InitalPopulation);

            // Reuses the local variable for the encounter condition created earlier. Its
            // configuration happens after the diagnosis period already refers to it, which works
            // because both hold the same object.
            qrdaCat1_Initial = qrdaCat1_OptDiscm;
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Initial, DataCondition.CompareCqmPortionType());
            qrdaCat1_Initial.logicalOperator = LogicalOperator.AND;
            qrdaCat1_Initial.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            qrdaCat1_Initial.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // The encounter is timed with Type.Cqm and no dataCond. The diagnosis, numerator and
            // denominator exception conditions are timed against this encounter through their
            // dataCond.
            qrdaCat1_Initial.timePeriod = new TimePeriod(qrdaCat1_Initial, ref lastId);
            qrdaCat1_Initial.timePeriod.pivotDirection = PivotDirection.Before;
            qrdaCat1_Initial.timePeriod.type = Type.Cqm;

            qrdaCat1_Initial.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            qrdaCat1_Initial.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            qrdaCat1_Initial.standardSplit = true;

            // Fills the encounter node with its MeaningfulUse and MIPS code groups.
            initLogic_initialPopulation_encounter_sub(qrdaCat1_Initial, ref lastId);

            // Numerator: an AND of two children. The first requires an optic nerve or cup-to-disk
            // result, or an evaluation procedure; the second requires abnormality findings for
            // either eye.
            qrdaCat1_Numerator = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Numerator, DataCondition.CompareCqmPortionType());
            qrdaCat1_Numerator.logicalOperator = LogicalOperator.AND;
            // The numerator targets true, while the denominator exception below targets false.
            qrdaCat1_Numerator.boolValueTarget = true;
            qrdaCat1_Numerator.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            qrdaCat1_Numerator.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            qrdaCat1_Numerator.timePeriod = new TimePeriod(qrdaCat1_Numerator, ref lastId);
            qrdaCat1_Numerator.timePeriod.pivotRange = PivotRange.EntireDuringMeasurementPeriod;
            qrdaCat1_Numerator.timePeriod.pivotDirection = PivotDirection.Before;
            qrdaCat1_Numerator.timePeriod.type = Type.DataCondition;
            qrdaCat1_Numerator.timePeriod.dataCond = qrdaCat1_OptDiscm;

            qrdaCat1_Numerator.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;

            // An AND wrapper whose only child is the OR group below, placed beside the abnormality
            // group under the numerator.
            DataCondition numeratorGroup = new DataCondition(qrdaCat1_Numerator, null, ref lastId);
            ValneVo.Add(ref qrdaCat1_Numerator.subColl.list, numeratorGroup);
            numeratorGroup.logicalOperator = LogicalOperator.AND;

            // Alternatives inside the first numerator child: left cup-to-disk, right cup-to-disk,
            // or the evaluation procedure node.
            DataCondition numeratorGroupOR = new DataCondition(numeratorGroup, null, ref lastId);

            ValneVo.Add(ref numeratorGroup.subColl.list, numeratorGroupOR);
            numeratorGroupOR.logicalOperator = LogicalOperator.OR;

            {
                // Left and right eye share this one collection object. Assigning the local
                // variable again later does not affect conditions that already hold it.
                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1333");
                DataCondition opticDiscExamPerf_Leftprocedure_Result = new DataCondition(numeratorGroupOR, EnumTypes_CQM.DataType.CupToDiskRatioLeftEye, ref lastId);
                ValneVo.Add(ref numeratorGroupOR.subColl.list, opticDiscExamPerf_Leftprocedure_Result);
                opticDiscExamPerf_Leftprocedure_Result.logicalOperator = LogicalOperator.OR;
                opticDiscExamPerf_Leftprocedure_Result.CodeRangeColl = codeRangeColl;

                DataCondition opticDiscExamPerf_Rightprocedure_Result = new DataCondition(numeratorGroupOR, EnumTypes_CQM.DataType.CupToDiskRatioRightEye, ref lastId);
                ValneVo.Add(ref numeratorGroupOR.subColl.list, opticDiscExamPerf_Rightprocedure_Result);
                opticDiscExamPerf_Rightprocedure_Result.logicalOperator = LogicalOperator.OR;
                opticDiscExamPerf_Rightprocedure_Result.CodeRangeColl = codeRangeColl;
            }

            {
                // A Procedure condition matched by Code, whose two OR children take codes from the
                // OpticNerveEvalPerformed and OpticNerveEvalNotPerformed CSV resources.
                DataCondition opticDiscExamPerf_procedure = new DataCondition(numeratorGroupOR, EnumTypes_CQM.DataType.Procedure, ref lastId);
                ValneVo.Add(ref numeratorGroupOR.subColl.list, opticDiscExamPerf_procedure);
                opticDiscExamPerf_procedure.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
                opticDiscExamPerf_procedure.logicalOperator = LogicalOperator.OR;

                DataCondition opticDiscExamPerf_procedure_server = new DataCondition(opticDiscExamPerf_procedure, null, ref lastId);
                ValneVo.Add(ref opticDiscExamPerf_procedure.subColl.list, opticDiscExamPerf_procedure_server);
                opticDiscExamPerf_procedure_server.logicalOperator = LogicalOperator.OR;
                codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.OpticNerveEvalPerformed);
                opticDiscExamPerf_procedure_server.CodeRangeColl = codeRangeColl;

                DataCondition opticDiscExamPerf_notPerf_procedure = new DataCondition(opticDiscExamPerf_procedure, null, ref lastId);
                ValneVo.Add(ref opticDiscExamPerf_procedure.subColl.list, opticDiscExamPerf_notPerf_procedure);
                opticDiscExamPerf_notPerf_procedure.logicalOperator = LogicalOperator.OR;
                codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.OpticNerveEvalNotPerformed);
                opticDiscExamPerf_notPerf_procedure.CodeRangeColl = codeRangeColl;
            }

            {
                // Second numerator child. Its left and right eye conditions share the collection
                // loaded for value set 1334.
                DataCondition numeratorGroup_FoundAbnormalities = new DataCondition(qrdaCat1_Numerator, null, ref lastId);
                ValneVo.Add(ref qrdaCat1_Numerator.subColl.list, numeratorGroup_FoundAbnormalities);
                numeratorGroup_FoundAbnormalities.logicalOperator = LogicalOperator.AND;
                codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1334");

                {
                    DataCondition opticDiscExamPerf_LeftResult = new DataCondition(numeratorGroup_FoundAbnormalities, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesLeftEye, ref lastId);
                    ValneVo.Add(ref numeratorGroup_FoundAbnormalities.subColl.list, opticDiscExamPerf_LeftResult);
                    opticDiscExamPerf_LeftResult.logicalOperator = LogicalOperator.OR;
                    opticDiscExamPerf_LeftResult.CodeRangeColl = codeRangeColl;

                    // The codeMatch sets matchDataWrapId and addMatchingToTargetDataWrap. Its
                    // trigger node, the result condition below, has the DataMatch as its parent
                    // and is reached only through codeTrigger; it is never added to any subColl.
                    opticDiscExamPerf_LeftResult.codeMatch = new DataMatch(opticDiscExamPerf_LeftResult, ref lastId);
                    opticDiscExamPerf_LeftResult.codeMatch.logicalOperator = LogicalOperator.AND;
                    opticDiscExamPerf_LeftResult.codeMatch.matchDataWrapId = true;
                    opticDiscExamPerf_LeftResult.codeMatch.addMatchingToTargetDataWrap = true;

                    // entryType None is set on each codeTrigger node in this file, both here and
                    // in the denominator exception.
                    DataCondition opticDiscExamPerf_LeftResultFoundAbnorm = new DataCondition(opticDiscExamPerf_LeftResult.codeMatch, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesResultLeftEye, ref lastId);
                    opticDiscExamPerf_LeftResult.codeMatch.codeTrigger = opticDiscExamPerf_LeftResultFoundAbnorm;
                    opticDiscExamPerf_LeftResultFoundAbnorm.logicalOperator = LogicalOperator.AND;
                    opticDiscExamPerf_LeftResultFoundAbnorm.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;


                    // Same structure as the left eye above, using the right eye data types.
                    DataCondition opticDiscExamPerf_RightResult = new DataCondition(numeratorGroup_FoundAbnormalities, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesRightEye, ref lastId);
                    ValneVo.Add(ref numeratorGroup_FoundAbnormalities.subColl.list, opticDiscExamPerf_RightResult);
                    opticDiscExamPerf_RightResult.logicalOperator = LogicalOperator.OR;
                    opticDiscExamPerf_RightResult.CodeRangeColl = codeRangeColl;

                    opticDiscExamPerf_RightResult.codeMatch = new DataMatch(opticDiscExamPerf_RightResult, ref lastId);
                    opticDiscExamPerf_RightResult.codeMatch.logicalOperator = LogicalOperator.AND;
                    opticDiscExamPerf_RightResult.codeMatch.matchDataWrapId = true;
                    opticDiscExamPerf_RightResult.codeMatch.addMatchingToTargetDataWrap = true;

                    DataCondition opticDiscExamPerf_RightResultFoundAbnorm = new DataCondition(opticDiscExamPerf_RightResult.codeMatch, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesResultRightEye, ref lastId);
                    opticDiscExamPerf_RightResult.codeMatch.codeTrigger = opticDiscExamPerf_RightResultFoundAbnorm;
                    opticDiscExamPerf_RightResultFoundAbnorm.logicalOperator = LogicalOperator.AND;
                    opticDiscExamPerf_RightResultFoundAbnorm.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                }
            }

            // The denominator exception is an OR of two nodes, right cup-to-disk and right optic
            // disc exam. It uses PivotRange.During against the encounter, where the diagnosis and
            // numerator use EntireDuringMeasurementPeriod.
            qrdaCat1_Initial = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Initial, DataCondition.CompareCqmPortionType());
            qrdaCat1_Initial.logicalOperator = LogicalOperator.OR;
            qrdaCat1_Initial.boolValueTarget = false;

            qrdaCat1_Initial.timePeriod = new TimePeriod(qrdaCat1_Initial, ref lastId);
            qrdaCat1_Initial.timePeriod.pivotRange = PivotRange.During;
            qrdaCat1_Initial.timePeriod.pivotDirection = PivotDirection.Before;
            qrdaCat1_Initial.timePeriod.type = Type.DataCondition;
            qrdaCat1_Initial.timePeriod.dataCond = qrdaCat1_OptDiscm;

            qrdaCat1_Initial.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
            {
                DataCondition denominatorExceptionGroup = new DataCondition(qrdaCat1_Initial, EnumTypes_CQM.DataType.CupToDiskRatioRightEye, ref lastId);
                ValneVo.Add(ref qrdaCat1_Initial.subColl.list, denominatorExceptionGroup);
                denominatorExceptionGroup.logicalOperator = LogicalOperator.OR;
                // Here the value set is given as an OID string in requiredValueSet, where the
                // numerator loads the same OID into CodeRangeColl.
                denominatorExceptionGroup.requiredValueSet = "2.16.840.1.113883.3.526.3.1333";

                denominatorExceptionGroup.codeMatch = new DataMatch(denominatorExceptionGroup, ref lastId);
                denominatorExceptionGroup.codeMatch.logicalOperator = LogicalOperator.AND;
                denominatorExceptionGroup.codeMatch.matchDataWrapId = true;
                denominatorExceptionGroup.codeMatch.addMatchingToTargetDataWrap = true;

                // The reason-not-done trigger is attached only through codeMatch.codeTrigger. Its
                // codes come from value set 1007, which both exception branches look up
                // separately.
                DataCondition denominatorExceptionGroup_ReasonNotDone = new DataCondition(denominatorExceptionGroup.codeMatch, EnumTypes_CQM.DataType.ReasonCupToDiscRatioNotDone, ref lastId);
                denominatorExceptionGroup.codeMatch.codeTrigger = denominatorExceptionGroup_ReasonNotDone;
                denominatorExceptionGroup_ReasonNotDone.logicalOperator = LogicalOperator.AND;
                denominatorExceptionGroup_ReasonNotDone.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                denominatorExceptionGroup_ReasonNotDone.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");


                // Reassigns the local variables to build the second exception branch. The first
                // branch stays in subColl.list.
                denominatorExceptionGroup = new DataCondition(qrdaCat1_Initial, EnumTypes_CQM.DataType.OpticDiscExamForStructuralAbnormalitiesRightEye, ref lastId);
                ValneVo.Add(ref qrdaCat1_Initial.subColl.list, denominatorExceptionGroup);
                denominatorExceptionGroup.logicalOperator = LogicalOperator.OR;
                denominatorExceptionGroup.requiredValueSet = "2.16.840.1.113883.3.526.3.1334";

                denominatorExceptionGroup.codeMatch = new DataMatch(denominatorExceptionGroup, ref lastId);
                denominatorExceptionGroup.codeMatch.logicalOperator = LogicalOperator.AND;
                denominatorExceptionGroup.codeMatch.matchDataWrapId = true;
                denominatorExceptionGroup.codeMatch.addMatchingToTargetDataWrap = true;

                denominatorExceptionGroup_ReasonNotDone = new DataCondition(denominatorExceptionGroup.codeMatch, EnumTypes_CQM.DataType.ReasonOpticDiscExamForStructuralAbnormalitiesNotDone, ref lastId);
                denominatorExceptionGroup.codeMatch.codeTrigger = denominatorExceptionGroup_ReasonNotDone;
                denominatorExceptionGroup_ReasonNotDone.logicalOperator = LogicalOperator.AND;
                denominatorExceptionGroup_ReasonNotDone.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
                denominatorExceptionGroup_ReasonNotDone.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
            }

            // The payer portion carries both a MeasurePortion and a DataType of
            // PatientCharacteristicPayer, along with the MIPS override and a payer value set from
            // SQLite.
            qrdaCat1_Payer = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, qrdaCat1_Payer, DataCondition.CompareCqmPortionType());
            qrdaCat1_Payer.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            qrdaCat1_Payer.logicalOperator = LogicalOperator.AND;
            qrdaCat1_Payer.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            qrdaCat1_Payer.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");
            qrdaCat1_Payer.CodeRangeColl = codeRangeColl;


            // Runs last, after every portion is in dataConditionList. The XML comes from the
            // virtual getSpecXmlStr, so a v6 instance loads CMS143v6 here.
            initFromSpecXml(getSpecXmlStr());
        }

        /// <summary>
        /// Adds two OR groups under the given encounter node. The first is tagged MeaningfulUse and
        /// holds six SQLite value sets as separate OR children; the second is tagged MIPS and holds
        /// its CSV codes directly. It is protected virtual, and the v6 subclass does not override
        /// it.
        /// </summary>
        protected virtual void initLogic_initialPopulation_encounter_sub(DataCondition parentDataCond, ref long lastId)
        {
            CodeRangeCollection codeRangeColl = null;

            // Each value set below gets its own child node, so a match on any of the six satisfies
            // this group.
            DataCondition group = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add(ref parentDataCond.subColl.list, group);
            group.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
            group.logicalOperator = LogicalOperator.OR;

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            DataCondition dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
            dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
            dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");
            dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            dataCond = new DataCondition(group, null, ref lastId);
            dataCond.logicalOperator = LogicalOperator.OR;
            dataCond.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref group.subColl.list, dataCond);


            // The MIPS group sets CodeRangeColl on the group itself and has no children, unlike
            // the MeaningfulUse group above.
            group = new DataCondition(parentDataCond, null, ref lastId);
            ValneVo.Add(ref parentDataCond.subColl.list, group);
            group.standard = EnumTypes_CQM.CqmStandard.MIPS;
            group.logicalOperator = LogicalOperator.OR;
            codeRangeColl = ValueSet.getCodeRangeCollFromCsv(AwsConsoleApp1.Properties.Resources.OpticNerveEncounter);
            group.CodeRangeColl = codeRangeColl; 
        }
        #endregion //ClinicalQualityMeasureSpec_143v5

    }

    /// <summary>
    /// Version 6 inherits initLogic2 and the encounter helper unchanged, so its tree has the same
    /// shape as version 5. Only the overrides below differ.
    /// </summary>
    public class ClinicalQualityMeasureSpec_143v6 : ClinicalQualityMeasureSpec_143v5
    {
        /// <summary>
        /// These hide the base class's static cache, so v5 and v6 each build and keep their own
        /// instance.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new object();
        private static ClinicalQualityMeasureSpec_143v6 measureSpec = null;

        #region ClinicalQualityMeasureSpec_143v6
        /// <summary>
        /// The new modifier hides the base static method. Which cache is used depends on the class
        /// named at the call site: ClinicalQualityMeasureSpec_143v6.getMeasureSpec returns a v6
        /// template.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_143v6();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Version 5 does not override this, so it uses the base class's value.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2021;
        }

        /// <summary>
        /// Picked up by the inherited initLogic2 when it sets version, so a v6 instance stores 6.
        /// </summary>
        protected override int getVersion()
        {
            return 6;
        }

        /// <summary>
        /// Read at the end of the inherited initLogic2 and passed to initFromSpecXml, so version 6
        /// loads CMS143v6 in place of CMS143v5_2.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS143v6;
        }

        #endregion // ClinicalQualityMeasureSpec_143v6

    }
}
