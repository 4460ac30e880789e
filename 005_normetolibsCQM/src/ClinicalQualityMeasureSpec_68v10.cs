/*
 * Defines version 10 of the measure 68 specification as a subclass of the version 9 class, with a
 * cached instance that is built on first use and then handed out only through TemplateClone. The
 * class sets its identity with the 2021 value set year, version number 10 and the CMS68v10 spec
 * XML resource. It overrides the numerator and denominator exception builders, each of which
 * produces a tree of DataCondition and TimePeriod nodes. Each tree starts from a new root node
 * that is inserted into the shared dataConditionList in portion order. Element queries are then
 * attached to the root, relative time windows to each query, and code sets to the queries or their
 * per-standard children. Each time window pivots on its own TemplateClone of the eyeCareEncounters
 * condition passed in, and the passed condition itself is never attached to a tree.
 */
using normeto.opti.utilities;
using normeto.libs.CQM;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM
{
    using static PrineVex.EnumTypes;
    /// <summary>
    /// Overrides only the value-set year, version number, spec XML and the numerator and
    /// denominator exception builders; every other part of the measure logic is inherited through
    /// the version 9 chain.
    /// </summary>
    public class ClinicalQualityMeasureSpec_68v10 : ClinicalQualityMeasureSpec_68v9
    {
        /// <summary>
        /// These static fields are private to this class, so version 10 keeps its own flag, lock
        /// and cached instance, separate from the fields with the same names in its base and
        /// derived version classes.
        /// </summary>
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Guards the one-time construction of measureSpec; it is readonly, so every caller locks
        /// the same object.
        /// </summary>
        private static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// The template built once by getMeasureSpec; being private, it leaves this class only as a
        /// TemplateClone result.
        /// </summary>
        private static ClinicalQualityMeasureSpec_68v10 measureSpec = null;

        /// <summary>
        /// Uses double-checked initialization. The unlocked flag test skips the lock once the
        /// template exists, and the second test under the lock keeps two racing first callers from
        /// both building it. lastId is passed by reference to both initLogic and TemplateClone, so
        /// those calls share the caller's counter.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            #region init
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_68v10();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set only after initLogic returns. If initLogic throws, the
                        // flag stays false and the next call starts over with a new instance.
                        measureSpec_isInit = true;
                    }
                }
            }
            #endregion

            // Every call, including the one that built the template, returns the result of
            // TemplateClone rather than the cached instance itself.
            return measureSpec.TemplateClone(ref lastId);
        }

        /// <summary>
        /// Selects the 2021 value set year for this version; version 11 overrides it again with
        /// 2022.
        /// </summary>
        protected override ValueSet.Version getValueSetVersion()
        {
            return ValueSet.Version.v2021;
        }

        protected override int getVersion()
        {
            return 10;
        }

        /// <summary>
        /// Spec XML is read from the embedded CMS68v10 resource string.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return global::Files1.Properties.Resources.CMS68v10;
        }

        /// <summary>
        /// Builds the numerator as an OR over two element queries, documentation of current
        /// medications and intervention performed, both with boolValueTarget true. Each query gets
        /// the same two-part relative time window, so eyeCareEncounters is cloned four times here,
        /// once per time sub-period (2 queries × 2 sub-periods).
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId, DataCondition eyeCareEncounters)
        {
            // These locals are reassigned for each new node. Every node is added to its parent
            // before the variable moves on, so the tree keeps a reference to each earlier node.
            DataCondition numerator = null;
            DataCondition elementQuery = null;
            DataCondition code = null;
            TimePeriod timePeriod = null;

            #region numerator
            // Root node owned by this spec, with portion Numerator and a null data type.
            numerator = new DataCondition(this, MeasurePortion.Numerator, null,
                ref lastId);
            // Inserted at its sorted position by CompareCqmPortionType rather than appended, so
            // dataConditionList stays ordered by that comparer whatever order the builders add to
            // it.
            ValneVo.InsertIntoSortedList(ref dataConditionList,
                numerator, DataCondition.CompareCqmPortionType());
            // OR over the two child queries below, unlike the AND used at the root of the
            // denominator exception.
            numerator.logicalOperator = LogicalOperator.OR;
            // Registers one override, for the MIPS standard only, pairing it with the value-set
            // OID string below; the denominator exception registers the same pair.
            numerator.standOverrideValueSetColl =
                new StandardOverrideCollection<StandardOverrideValueSet>();
            numerator.standOverrideValueSetColl.add(
                new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                "2.16.840.1.113883.3.6167.1.4.99"));
            #endregion

            #region currentMedsDocumented
            {
                #region currentMedsDocumented_elementQuery
                elementQuery = new DataCondition(numerator,
                    DataType.DocumentationOfCurrentMedications, ref lastId);
                ValneVo.Add(ref numerator.subColl.list,
                    elementQuery);
                // standardSplit is set on this query, whose codes hang in two child nodes tagged
                // MeaningfulUse and MIPS. It is not set on the intervention query, whose codes sit
                // directly on the query.
                elementQuery.standardSplit = true;
                elementQuery.logicalOperator = LogicalOperator.AND;
                elementQuery.boolValueTarget = true;
                elementQuery.entryType =
                    QrdaCat1EntryType.ProcedurePerformed;
                elementQuery.entrySubType =
                    QrdaCat1SubEntryType.Code;
                #endregion

                #region currentMedsDocumented_timePeriod
                // Container period with nothing set here; its two AND-joined sub-periods added
                // below define the window.
                elementQuery.timePeriod =
                    new TimePeriod(elementQuery, ref lastId);
                {
                    #region currentMedsDocumented_timePeriod_relative
                    // First sub-period: relative, pivoting on the end of this measure's IPP range.
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.ThisMeasureIpp;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    // Each sub-period receives a separate TemplateClone of eyeCareEncounters, with
                    // itself passed as the parent, instead of sharing the passed-in condition.
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion

                    #region currentMedsDocumented_timePeriod_relative_dataCond
                    // Second sub-period has the same settings except that it pivots on the end of
                    // its data condition instead of the IPP range. Both sub-periods use AND, so
                    // both windows apply together.
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.DataCond;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion
                }
                #endregion

                #region currentMedsDocumented_mu_code
                // MeaningfulUse code set: a single hard-coded SNOMED-CT code built inline, so it
                // needs no value-set lookup.
                code = new DataCondition(
                    elementQuery, null, ref lastId);
                ValneVo.Add(ref
                    elementQuery.subColl.list,
                    code);
                code.standard = EnumTypes_CQM.CqmStandard.MeaningfulUse;
                code.logicalOperator = LogicalOperator.AND;
                code.CodeRangeColl = new CodeRangeCollection(
                    new System.Collections.Generic.List<CodeRange>()
                    {
                        new CodeRange(
                            new Code(
                                "428191000124101",
                                "Documentation of current medications (procedure)",
                                null,
                                "2.16.840.1.113883.6.96",
                                "SNOMED-CT",
                                "2.16.840.1.113883.3.600.1.462"
                            )
                        )
                    }
                );
                #endregion

                #region currentMedsDocumented_mips_code
                // MIPS code set is parsed from the embedded CurrentMedsDocumented CSV each time
                // this builder runs. getMeasureSpec runs the builder only while the cached
                // template is being built.
                code = new DataCondition(
                    elementQuery, null, ref lastId);
                ValneVo.Add(ref
                    elementQuery.subColl.list,
                    code);
                code.standard = EnumTypes_CQM.CqmStandard.MIPS;
                code.logicalOperator = LogicalOperator.AND;
                code.CodeRangeColl =
                    ValueSet.getCodeRangeCollFromCsv(global::AwsConsoleApp1.Properties.Resources.CurrentMedsDocumented);
                #endregion
            }
            #endregion

            #region intervention
            {
                #region intervention_elementQuery
                // The intervention query matches the one above in its time window and in
                // boolValueTarget true. It differs by having its own entry type and no
                // standardSplit or per-standard children.
                elementQuery = new DataCondition(numerator,
                    DataType.InterventionPerformed, ref lastId);
                ValneVo.Add(ref numerator.subColl.list,
                    elementQuery);
                elementQuery.logicalOperator = LogicalOperator.AND;
                elementQuery.boolValueTarget = true;
                elementQuery.entryType = QrdaCat1EntryType.InterventionPerformed;
                elementQuery.entrySubType = QrdaCat1SubEntryType.Code;
                #endregion

                #region intervention_timePeriod
                // Same container and two relative sub-periods as the first query, each again with
                // its own clone of eyeCareEncounters.
                elementQuery.timePeriod =
                    new TimePeriod(elementQuery, ref lastId);
                {
                    #region intervention_timePeriod_relative
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.ThisMeasureIpp;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion

                    #region intervention_timePeriod_relative_dataCond
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.DataCond;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion
                }
                #endregion

                #region jsonObj_resultCodes
                // Codes are set directly on the query and reuse the same SNOMED-CT code as the
                // MeaningfulUse child of the first query; nothing here is loaded from a CSV.
                elementQuery.CodeRangeColl = new CodeRangeCollection(
                    new System.Collections.Generic.List<CodeRange>()
                    {
                        new CodeRange(
                            new Code(
                                "428191000124101",
                                "Documentation of current medications (procedure)",
                                null,
                                "2.16.840.1.113883.6.96",
                                "SNOMED-CT",
                                "2.16.840.1.113883.3.600.1.462"
                            )
                        )
                    }
                );
                #endregion
            }
            #endregion

            // Returns the root that is already in dataConditionList, so the caller and the list
            // refer to the same node.
            return numerator;
        }

        /// <summary>
        /// Builds the denominator exception as an AND of two element queries that repeat the
        /// numerator's data types, time windows and codes, but with boolValueTarget false. Each
        /// query also carries a codeMatch whose trigger holds the not-done reason codes. The time
        /// windows again clone eyeCareEncounters once per sub-period, four clones in all.
        /// </summary>
        protected override DataCondition initLogic_denominatorException(ref long lastId, DataCondition eyeCareEncounters)
        {
            DataCondition denominatorException = null;
            DataCondition elementQuery = null;
            DataCondition code = null;
            TimePeriod timePeriod = null;

            #region denominatorException
            denominatorException = new DataCondition(this,
                MeasurePortion.DenominatorException, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList,
                denominatorException,
                DataCondition.CompareCqmPortionType());
            // AND here, where the numerator root uses OR, so both child queries below are
            // combined.
            denominatorException.logicalOperator = LogicalOperator.AND;

            // Same single MIPS override and OID string as the numerator root.
            denominatorException.standOverrideValueSetColl =
                new StandardOverrideCollection<StandardOverrideValueSet>();
            denominatorException.standOverrideValueSetColl.add(
                new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                "2.16.840.1.113883.3.6167.1.4.99"));
            #endregion

            #region documentationOfCurrentMedications
            {
                // Declared inside this block; the intervention block below declares its own
                // separately named match and trigger variables.
                DataMatch codeMatch = null;
                DataCondition codeTrigger = null;

                #region documentationOfCurrentMedications_elementQuery
                elementQuery = new DataCondition(
                    denominatorException, DataType.
                    DocumentationOfCurrentMedications, ref lastId);
                ValneVo.Add(ref
                    denominatorException.subColl.list,
                    elementQuery);
                elementQuery.standardSplit = true;
                elementQuery.logicalOperator =
                    LogicalOperator.AND;
                // The numerator sets true for this same data type and codes; here it is false, and
                // the reason codes are added through codeMatch below.
                elementQuery.boolValueTarget = false;
                elementQuery.entryType =
                    QrdaCat1EntryType.ProcedurePerformed;
                elementQuery.entrySubType =
                    QrdaCat1SubEntryType.Code;
                #endregion

                #region documentationOfCurrentMedications_timePeriod
                elementQuery.timePeriod =
                    new TimePeriod(elementQuery,
                    ref lastId);
                {
                    #region documentationOfCurrentMedications_timePeriod_relative
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod,
                        ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator =
                        LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.ThisMeasureIpp;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion

                    #region documentationOfCurrentMedications_timePeriod_relative_dataCond
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod,
                        ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator =
                        LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.DataCond;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion
                }
                #endregion

                #region doccurrentmeds_reasonCodeMatch
                // The match is assigned to the query's codeMatch property rather than added to
                // subColl, so a query holds one match. Its operator is OR, and matchDataWrapId and
                // addMatchingToTargetDataWrap are both true.
                codeMatch =
                    new DataMatch(
                        elementQuery, ref lastId);
                elementQuery.codeMatch =
                    codeMatch;
                codeMatch.logicalOperator =
                    LogicalOperator.OR;
                codeMatch.matchDataWrapId = true;
                codeMatch
                    .addMatchingToTargetDataWrap = true;
                // The trigger has data type ReasonDocumentationOfCurrentMedicationsNotDone and
                // entry type None. With standardSplit set, its codes live in the MeaningfulUse and
                // MIPS children that follow.
                codeTrigger = new DataCondition(
                    codeMatch,
                    DataType.ReasonDocumentationOfCurrentMedicationsNotDone, ref lastId);
                codeMatch.codeTrigger =
                    codeTrigger;
                codeTrigger.logicalOperator =
                    LogicalOperator.OR;
                codeTrigger.entryType =
                    QrdaCat1EntryType.None;
                codeTrigger.standardSplit = true;
                #endregion

                #region documentationOfCurrentMedications_codeMatch_codeTrigger_mu
                code = new DataCondition(
                    codeTrigger, null, ref lastId);
                ValneVo.Add(ref
                    codeTrigger.subColl.list,
                    code);
                code.standard =
                    EnumTypes_CQM.CqmStandard.MeaningfulUse;
                code.logicalOperator =
                    LogicalOperator.AND;
                // MeaningfulUse reason codes are looked up by value-set OID through
                // getCodeRangeCollFromSqlite, not built inline.
                code.CodeRangeColl =
                    getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                #endregion

                #region documentationOfCurrentMedications_codeMatch_codeTrigger_mips
                code = new DataCondition(
                    codeTrigger, null, ref lastId);
                ValneVo.Add(ref
                    codeTrigger.subColl.list,
                    code);
                code.standard =
                    EnumTypes_CQM.CqmStandard.MIPS;
                code.logicalOperator =
                    LogicalOperator.AND;
                // MIPS reason codes come instead from the embedded CurrentMedsNotDocumented CSV.
                code.CodeRangeColl =
                    ValueSet.getCodeRangeCollFromCsv(global::AwsConsoleApp1.Properties.Resources.CurrentMedsNotDocumented);
                #endregion

                #region documentationOfCurrentMedications_mu_code
                // The query's own codes repeat the numerator's: the inline SNOMED-CT code for
                // MeaningfulUse here and the CurrentMedsDocumented CSV for MIPS below.
                code = new DataCondition(
                    elementQuery, null, ref lastId);
                ValneVo.Add(ref
                    elementQuery.subColl.list,
                    code);
                code.standard =
                    EnumTypes_CQM.CqmStandard.MeaningfulUse;
                code.logicalOperator =
                    LogicalOperator.AND;
                code.CodeRangeColl =
                    new CodeRangeCollection(
                        new System.Collections.Generic.List<CodeRange>()
                        {
                            new CodeRange(
                                new Code(
                                    "428191000124101",
                                    "Documentation of current medications (procedure)",
                                    null,
                                    "2.16.840.1.113883.6.96",
                                    "SNOMED-CT",
                                    "2.16.840.1.113883.3.600.1.462"
                                )
                            )
                        }
                    );
                #endregion

                #region documentationOfCurrentMedications_mips_code
                code = new DataCondition(
                    elementQuery, null, ref lastId);
                ValneVo.Add(ref
                    elementQuery.subColl.list,
                    code);
                code.standard =
                    EnumTypes_CQM.CqmStandard.MIPS;
                code.logicalOperator =
                    LogicalOperator.AND;
                code.CodeRangeColl =
                    ValueSet.getCodeRangeCollFromCsv(global::AwsConsoleApp1.Properties.Resources.CurrentMedsDocumented);
                #endregion
            }
            #endregion

            #region intervention
            {
                DataMatch intervention_codeMatch = null;
                DataCondition intervention_codeTrigger = null;

                #region intervention_elementQuery
                // Intervention query with the same window and SNOMED-CT code as the numerator's
                // intervention query, but with boolValueTarget false and a reason codeMatch.
                elementQuery = new DataCondition(denominatorException,
                    DataType.InterventionPerformed, ref lastId);
                ValneVo.Add(ref denominatorException.subColl.list,
                    elementQuery);
                elementQuery.logicalOperator = LogicalOperator.AND;
                elementQuery.boolValueTarget = false;
                elementQuery.entryType = QrdaCat1EntryType.InterventionPerformed;
                elementQuery.entrySubType = QrdaCat1SubEntryType.Code;
                #endregion

                #region intervention_timePeriod
                elementQuery.timePeriod =
                    new TimePeriod(elementQuery, ref lastId);
                {
                    #region intervention_timePeriod_relative
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.ThisMeasureIpp;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion

                    #region intervention_timePeriod_relative_dataCond
                    timePeriod = new TimePeriod(
                        elementQuery.timePeriod, ref lastId);
                    ValneVo.Add(ref
                        elementQuery.timePeriod.subColl.list,
                        timePeriod);
                    timePeriod.logicalOperator = LogicalOperator.AND;
                    timePeriod.pivotRange =
                        PivotRange.DataCond;
                    timePeriod.pivotDirection =
                        PivotDirection.End;
                    timePeriod.type = Type.Relative;
                    timePeriod.dataCond =
                        (DataCondition)eyeCareEncounters.TemplateClone(
                            timePeriod, ref lastId);
                    #endregion
                }
                #endregion

                #region jsonObj_resultCodes
                elementQuery.CodeRangeColl = new CodeRangeCollection(
                    new System.Collections.Generic.List<CodeRange>()
                    {
                        new CodeRange(
                            new Code(
                                "428191000124101",
                                "Documentation of current medications (procedure)",
                                null,
                                "2.16.840.1.113883.6.96",
                                "SNOMED-CT",
                                "2.16.840.1.113883.3.600.1.462"
                            )
                        )
                    }
                );
                #endregion

                #region intervention_codeMatch
                // The match settings are the same as on the first query: OR, matchDataWrapId true
                // and addMatchingToTargetDataWrap true.
                intervention_codeMatch =
                    new DataMatch(
                        elementQuery, ref lastId);
                elementQuery.codeMatch =
                    intervention_codeMatch;
                intervention_codeMatch.logicalOperator =
                    LogicalOperator.OR;
                intervention_codeMatch.matchDataWrapId = true;
                intervention_codeMatch
                    .addMatchingToTargetDataWrap = true;
                // Unlike the first trigger, this one uses the Reason data type and sets no
                // standardSplit. It puts the sqlite OID lookup directly on itself, so no MIPS CSV
                // is used for these reasons.
                intervention_codeTrigger = new DataCondition(
                    intervention_codeMatch,
                    DataType.Reason, ref lastId);
                intervention_codeMatch.codeTrigger =
                    intervention_codeTrigger;
                intervention_codeTrigger.logicalOperator =
                    LogicalOperator.OR;
                intervention_codeTrigger.entryType =
                    QrdaCat1EntryType.None;
                intervention_codeTrigger.CodeRangeColl =
                        getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                #endregion
            }
            #endregion

            // Returns the root already inserted into dataConditionList.
            return denominatorException;
        }
    }
}
