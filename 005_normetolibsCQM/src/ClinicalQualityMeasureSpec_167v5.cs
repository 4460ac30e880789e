/*
 * Builds the logic for clinical quality measure 167 version 5 as a tree of DataCondition objects:
 * initial population, denominator, eye care encounters, numerator, denominator exception and
 * payer. Each portion is listed in dataConditionList in CompareCqmPortionType order. The static
 * getMeasureSpec builds one template under a lock on its first call by running initLogic, then
 * hands every caller a TemplateClone of it. In initLogic2, the diagnosis, the numerator and the
 * denominator exception all time themselves against one shared eye care encounter condition, and
 * the initial population is moved under the denominator as a child. The last step reads the XML
 * text from getSpecXmlStr.
 */
using System;
using normeto.opti;
using normeto.opti.utilities;

using normeto.libs;


namespace normeto.libs.CQM
{
    /// <summary>
    /// initLogic2 calls the virtual getVersion and getSpecXmlStr. A subclass that overrides only
    /// those, as 167v6 does, reuses this whole tree but stamps its own version and reads its own
    /// XML.
    /// </summary>
    public class ClinicalQualityMeasureSpec_167v5 : ClinicalQualityMeasureSpec
    {
        // Singleton template object
        private static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock for the one-time build. It belongs to this class alone, so a subclass that declares
        /// its own lock and flag builds a separate template.
        /// </summary>
        private static readonly object measureSpec_lockObj = new Object();
        /// <summary>
        /// Template instance, null until the first getMeasureSpec call builds it. Callers get only
        /// what TemplateClone returns, never this object.
        /// </summary>
        private static ClinicalQualityMeasureSpec_167v5 measureSpec = null;

        /// <summary>
        /// Declared new static, so it hides the base getMeasureSpec rather than overriding it, and
        /// the class named at the call site decides which template is built. lastId is passed by
        /// reference into initLogic and into TemplateClone, so the caller's own counter is the one
        /// those calls receive.
        /// </summary>
        public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // The outer check skips the lock once the template exists. The inner check stops a
            // thread that waited on the lock while another thread built the template from building
            // it a second time.
            if (measureSpec_isInit == false)
                lock (measureSpec_lockObj)
                    if (measureSpec_isInit == false)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_167v5();
                        measureSpec.initLogic(ref lastId);
                        // The flag is raised only after initLogic returns. If initLogic throws,
                        // the flag stays false, and the next call builds a new instance under the
                        // lock.
                        measureSpec_isInit = true;
                    }

            // Every call, including the one that built the template, returns the result of
            // TemplateClone rather than the template itself.
            return measureSpec.TemplateClone(ref lastId);
        }

        protected override int getVersion()
        {
            // initLogic2 reads this and stores it as a double in version, so a 167v5 instance
            // reports 5.0.
            return 5;
        }

        protected override string getSpecXmlStr()
        {
            // This XML text goes to initFromSpecXml as the final step of initLogic2, after every
            // condition has been built and listed.
            return Files1.Properties.Resources.CMS167v5_2;
        }


        public override bool ONC_Certified
        {
            // Always true. 167v6 does not override it, so a 167v6 instance also reports true.
            get { return true; }
        }


        /// <summary>
        /// Builds the whole tree. The order matters where one condition refers to another. The
        /// initial population must already be in dataConditionList when the denominator searches
        /// for it. The eye care encounter object must exist before the diagnosis, numerator and
        /// exception periods point at it.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            // denominatorException first holds the Denominator portion condition and is later
            // reassigned to the DenominatorException condition. The first object stays in
            // dataConditionList after that reassignment.
            DataCondition               ip, dataCondInPop, denominatorException, PCcondition, insOrPayment,
                                        eyeCareEncounter, encounterCode;
            DataCondition               value_dataCondition;
            CodeRangeCollection         crc;

            measureType = EnumTypes_CQM.MeasureType.eCqm;
            measure     = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm167;
            version     = (double)getVersion();

            //-----------------------------------
            #region InitialPopulation
            ip = new DataCondition(null,
                                   EnumTypes_CQM.MeasurePortion.InitialPopulation,
                                   null,
                                   ref lastId);
            // ip is listed using CompareCqmPortionType, the same comparer the denominator later
            // uses to find it again by portion alone.
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
                                                        ip,
                                                        DataCondition.CompareCqmPortionType());
            // The same one-entry MIPS override, with the same OID string, is attached to ip, the
            // diagnosis, the denominator, the eye care encounter, the numerator, the numerator's
            // code trigger and the payer condition. The denominator exception condition gets none.
            ip.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            ip.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                                                                          "2.16.840.1.113883.3.6167.1.4.99"));
            #region Age Condition
            // Age is subCondition of InitialPopulation
            dataCondInPop = new DataCondition(ip,
                                   EnumTypes_CQM.DataType.BirthdayAtAge,
                                   ref lastId);

			// Added to ip.subColl, so the age check is a child of the initial population and is
			// joined to the diagnosis child by AND.
			ValneVo.Add<Logic>(ref ip.subColl.list,
                               dataCondInPop);

            // 18 years of age or older on the first day of the measurement period
			dataCondInPop.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            // Age test: GreaterThanOrEqualTo with yearValue 18. An age that works out to 18 passes
            // and 17 fails.
            dataCondInPop.ageTarget = new AgeTarget(this,
                                                    ref lastId);
            dataCondInPop.ageTarget.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCondInPop.ageTarget.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            dataCondInPop.ageTarget.yearValue = 18;
			// This period hangs on ageTarget, not on the condition itself. It sets type Year and
			// direction After but no pivotRange.
			dataCondInPop.ageTarget.timePeriod = new TimePeriod(dataCondInPop.ageTarget,
																ref lastId);
            dataCondInPop.ageTarget.timePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCondInPop.ageTarget.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
			dataCondInPop.ageTarget.timePeriod.type = PrineVex.EnumTypes.Type.Year;
            #endregion

            #region EncounterWithDiagnosis
            // Eye care encounter, completed further below and linked to by the diagnosis,
            //   the numerator and the denominator exception
            eyeCareEncounter = new DataCondition(this,
                                                 EnumTypes_CQM.MeasurePortion.EyeCareEncounters,
                                                 EnumTypes_CQM.DataType.Procedure,
                                                 ref lastId);

            // Diagnosis, timed against the eye care encounter
            DataCondition diagnosis;

            // Second child of ip, beside the age condition, also joined with AND.
            diagnosis = new DataCondition(ip,
                                          EnumTypes_CQM.DataType.Diagnosis,
                                          ref lastId);
            ValneVo.Add<Logic>(ref ip.subColl.list,
                               diagnosis);
            diagnosis.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            diagnosis.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            diagnosis.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                                                                                 "2.16.840.1.113883.3.6167.1.4.99"));
            // The period points at eyeCareEncounter through dataCond. Only that object has to
            // exist now; its own period and code sets are filled in further down on the same
            // object the diagnosis holds. Unlike the numerator and exception periods, this one
            // also sets pivotRange to MeasurementPeriod.
            diagnosis.timePeriod = new TimePeriod(diagnosis,
                                                  ref lastId);
            diagnosis.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.MeasurementPeriod;
            diagnosis.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            diagnosis.timePeriod.type = PrineVex.EnumTypes.Type.StartDateOfParentEvent;
            diagnosis.timePeriod.dataCond = eyeCareEncounter;
            // Code ranges are loaded from SQLite by value-set OID while the template is built, not
            // when a clone is taken.
            diagnosis.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.327");
            // DiagnosisActive with subtype Value, whereas the encounter and the numerator use
            // subtype Code.
            diagnosis.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            diagnosis.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;
            #endregion

			#endregion
			//-----------------------------------
			#region Denominator
			denominatorException = new DataCondition(this,
													   EnumTypes_CQM.MeasurePortion.Denominator,
													   null,
													   ref lastId);
			// The Denominator portion condition is listed by portion type, the same way as ip.
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
														denominatorException,
														DataCondition.CompareCqmPortionType());
            denominatorException.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            denominatorException.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                                                                          "2.16.840.1.113883.3.6167.1.4.99"));
            denominatorException.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			DataCondition ip_denominatorCond, ip_searchKey;

			// Link the initial pop condition to the denominator condition

			// First look up the initial population condition, which remains passive
			//   and is only linked to by the denominator
			ip_searchKey           = new DataCondition((object)null,
                                                         EnumTypes_CQM.MeasurePortion.InitialPopulation,
                                                         null,
                                                         false,
                                                         ref lastId);
			// The key carries only the InitialPopulation portion, and the search uses the portion
			// comparer, so it finds an initial population entry already in dataConditionList. In
			// this method that entry is ip, which must be listed before this search runs. The
			// match is then given the denominator as parent and added to its subColl.
			ip_denominatorCond     = ValneVo.SearchList_GetFirstMatching<DataCondition>(ip_searchKey,
				                                                                          dataConditionList,
				                                                                          DataCondition.CompareCqmPortionType());
			// Set the denominator as the parent of the initial population condition
			ip_denominatorCond.parent = denominatorException;

			// Set the initial population under the denominator, as a subcondition
			ValneVo.Add<Logic>(ref denominatorException.subColl.list,
                               ip_denominatorCond);
		
			#endregion denominator
			//-----------------------------------
            #region EyeCareEncounters
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
                                                        eyeCareEncounter,
                                                        DataCondition.CompareCqmPortionType());
            // The encounter joins dataConditionList only here, after the diagnosis already refers
            // to it. The fields set below land on that same object.
            eyeCareEncounter.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            eyeCareEncounter.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                                                                                        "2.16.840.1.113883.3.6167.1.4.99"));
            // A one-element array repeating the Procedure type already passed to the constructor.
            eyeCareEncounter.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.Procedure };
            eyeCareEncounter.timePeriod = new TimePeriod(eyeCareEncounter,
                                                         ref lastId);
            // The period is Year with direction After. No pivotRange or dataCond is set, so it is
            // not tied to another condition.
            eyeCareEncounter.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            eyeCareEncounter.timePeriod.type = PrineVex.EnumTypes.Type.Year;
            // EncounterPerformed with subtype Code, matching the code-set children built below.
            eyeCareEncounter.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            eyeCareEncounter.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

            // Any one of the encounter code sets qualifies
            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            // Each of the six children is built the same way: a condition with no data type under
            // eyeCareEncounter, joined with OR, holding one SQLite value set. Adding another set
            // means repeating this block.
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);

            // crc is reused as a scratch variable. Each block assigns it just before building its
            // own child.
            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);

            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);

            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);

            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);

            crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            encounterCode = new DataCondition(eyeCareEncounter,
                                              (EnumTypes_CQM.DataType?)null,
                                              ref lastId);
            encounterCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            encounterCode.CodeRangeColl = crc;
            ValneVo.Add<Logic>(ref eyeCareEncounter.subColl.list,
                               encounterCode);
            #endregion
			//-----------------------------------
            
            #region Numerator
            #region code matching

			CodeRangeCollection physFindAbsent, physFindPresent;

            DataCondition numerator_DataCondition;

            // Numerator condition of type MaculaExamPerformed, listed by portion type and joined
            // with AND.
            numerator_DataCondition = new DataCondition(this,
                                                        EnumTypes_CQM.MeasurePortion.Numerator,
                                                        EnumTypes_CQM.DataType.MaculaExamPerformed,
                                                         ref lastId);
            ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
                                                        numerator_DataCondition,
                                                        DataCondition.CompareCqmPortionType());

            
            numerator_DataCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            numerator_DataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            numerator_DataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
                                                                          "2.16.840.1.113883.3.6167.1.4.99"));

			// The numerator's own code set. The denominator exception names the same OID string in
			// requiredValueSet.
			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1251");
            numerator_DataCondition.CodeRangeColl = crc;

            numerator_DataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
            numerator_DataCondition.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;

			// Timed from the start of the eye care encounter, like the diagnosis, but without the
			// MeasurementPeriod pivotRange that the diagnosis sets.
			numerator_DataCondition.timePeriod = new TimePeriod(numerator_DataCondition,
																ref lastId);

			numerator_DataCondition.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
			numerator_DataCondition.timePeriod.type = PrineVex.EnumTypes.Type.StartDateOfParentEvent;
            numerator_DataCondition.timePeriod.dataCond = eyeCareEncounter;

            // matchDataWrapId and addMatchingToTargetDataWrap are set on both this match and the
            // denominator exception's match. oneToOneByDate, copySubCodeToTargetValueCode and
            // ignoreTargetDataWrap are set only here.
            numerator_DataCondition.codeMatch = new DataMatch(numerator_DataCondition,
                                      ref lastId);
            numerator_DataCondition.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            numerator_DataCondition.codeMatch.matchDataWrapId = true;
            numerator_DataCondition.codeMatch.addMatchingToTargetDataWrap = true;
			numerator_DataCondition.codeMatch.oneToOneByDate = true;
			numerator_DataCondition.codeMatch.copySubCodeToTargetValueCode = true;
            numerator_DataCondition.codeMatch.ignoreTargetDataWrap = true;

            //--
            numerator_DataCondition.codeMatch.codeTrigger = new DataCondition(numerator_DataCondition.codeMatch,
                                                                                (EnumTypes_CQM.DataType?)null,
                                                                                ref lastId);
			// The code trigger gets the MIPS override; the denominator exception's trigger does
			// not.
			numerator_DataCondition.codeMatch.codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			numerator_DataCondition.codeMatch.codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
																		  "2.16.840.1.113883.3.6167.1.4.99"));

			// Three DataElementField ids, cast to int, go into the trigger's ignoreFidList. Each
			// uses CompareNormal, so the list stays in that comparer's order.
			ValneVo.InsertIntoSortedList<int>(ref numerator_DataCondition.codeMatch.codeTrigger.ignoreFidList,
			                                  (int)normeto.patientDataWrapper.DataElementField.dataWrapUnique,
			                                  NORMETOInt.CompareNormal());
			ValneVo.InsertIntoSortedList<int>(ref numerator_DataCondition.codeMatch.codeTrigger.ignoreFidList,
			                                  (int)normeto.patientDataWrapper.DataElementField.dataWrapDtMin,
			                                  NORMETOInt.CompareNormal());
			ValneVo.InsertIntoSortedList<int>(ref numerator_DataCondition.codeMatch.codeTrigger.ignoreFidList,
                                              (int)normeto.patientDataWrapper.DataElementField.dataWrapDtMax,
                                              NORMETOInt.CompareNormal());

            //--

			crc = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1283");
			// First child of the trigger: the severity code set, joined with AND to the macular
			// findings group built next.
			DataCondition subCode = new DataCondition(numerator_DataCondition.codeMatch.codeTrigger,
														EnumTypes_CQM.DataType.LevelOfSeverityOfRetinopathyFindingsType,
														ref lastId);
			subCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
			// Sub-conditions under the trigger use entryType None; only the outer numerator
			// condition carries an entry type.
			subCode.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
			subCode.CodeRangeColl = crc;
			ValneVo.Add<Logic>(ref numerator_DataCondition.codeMatch.codeTrigger.subColl.list,
			                   subCode);

			// Physical exam findings: absent or present macular edema
			value_dataCondition = new DataCondition(numerator_DataCondition.codeMatch.codeTrigger,
													(EnumTypes_CQM.DataType?)null,
													ref lastId);
			// A grouping condition with no data type and no codes of its own. It holds the absent
			// and present children, which are joined with OR, so a code from the absent set alone
			// fills the group just as one from the present set would.
			ValneVo.Add<Logic>(ref numerator_DataCondition.codeMatch.codeTrigger.subColl.list,
							   value_dataCondition);
			value_dataCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			// Macular Absent
            physFindAbsent = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1284");
			// Absent child, typed PhysicalFindingsOfMaculaAbsentType, with its own value set.
			subCode = new DataCondition(value_dataCondition,
										EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaAbsentType,
										ref lastId);
			subCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
			subCode.CodeRangeColl = physFindAbsent;
			subCode.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
			ValneVo.Add<Logic>(ref value_dataCondition.subColl.list,
							   subCode);

			// Macular Present
            physFindPresent = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1320");
			// Present child, typed PhysicalFindingsOfMaculaPresentType, the second OR branch of
			// the group.
			subCode = new DataCondition(value_dataCondition,
										EnumTypes_CQM.DataType.PhysicalFindingsOfMaculaPresentType,
										ref lastId);
			subCode.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
			subCode.CodeRangeColl = physFindPresent;
			subCode.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
			ValneVo.Add<Logic>(ref value_dataCondition.subColl.list,
							   subCode);

			#endregion
            #endregion numerator

			//-----------------------------------
            #region Denominator Exection

			denominatorException = new DataCondition(this,
                                                     EnumTypes_CQM.MeasurePortion.DenominatorException,
                                                     EnumTypes_CQM.DataType.MaculaExamPerformed,
                                                     ref lastId);
			// A second object now takes the name denominatorException. The Denominator condition
			// built earlier stays in dataConditionList and keeps ip as its child.
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
                                                        denominatorException,
                                                        DataCondition.CompareCqmPortionType());

			// The exception is joined with OR, while the numerator and the denominator use AND.
			denominatorException.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            #region EyeExamMissingDueToPatientDeath
			// Same entry type and data type as the numerator, but with boolValueTarget false and
			// requireNullflavor true, and with requiredValueSet set to the numerator's OID string
			// instead of a loaded CodeRangeColl.
			denominatorException.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed;
			denominatorException.boolValueTarget = false;
            denominatorException.requireNullflavor = true;
            denominatorException.requiredValueSet = "2.16.840.1.113883.3.526.3.1251";

            // Timed from the start of the eye care encounter, the same as the numerator, and
            // additionally given the AND operator.
            denominatorException.timePeriod = new TimePeriod(denominatorException,
                                                             ref lastId);
            denominatorException.timePeriod.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            denominatorException.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            denominatorException.timePeriod.type = PrineVex.EnumTypes.Type.StartDateOfParentEvent;
            denominatorException.timePeriod.dataCond = eyeCareEncounter;

            // This match sets only matchDataWrapId and addMatchingToTargetDataWrap, not the three
            // date and target flags the numerator's match sets.
            denominatorException.codeMatch = new DataMatch(denominatorException,
                                                           ref lastId);
            denominatorException.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            denominatorException.codeMatch.matchDataWrapId = true;
            denominatorException.codeMatch.addMatchingToTargetDataWrap = true;

            // Is Reason Macular Exam/Dilated Eye Exam Not Done present?yes
            //--
            denominatorException.codeMatch.codeTrigger = new DataCondition(denominatorException.codeMatch,
                                                   EnumTypes_CQM.DataType.ReasonMacularExamNotDone,
                                                   ref lastId);
            // The trigger has type ReasonMacularExamNotDone and entryType None, and it has no MIPS
            // override.
            denominatorException.codeMatch.codeTrigger.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            denominatorException.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;

            // Does the Reason Macular Exam/Dilated Eye Exam Not Done equal Patient expired (finding)?yes
            PCcondition = new DataCondition(denominatorException.codeMatch.codeTrigger,
                                            (EnumTypes_CQM.DataType?)null,
                                            ref lastId);
            // First of two OR-joined children under the trigger, each holding one SQLite value
            // set. A code from either set fills the trigger.
            ValneVo.Add<Logic>(ref denominatorException.codeMatch.codeTrigger.subColl.list,
                               PCcondition);

            PCcondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            PCcondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            PCcondition = new DataCondition(denominatorException.codeMatch.codeTrigger,
                                            (EnumTypes_CQM.DataType?)null,
                                            ref lastId);
            ValneVo.Add<Logic>(ref denominatorException.codeMatch.codeTrigger.subColl.list,
                               PCcondition);

            PCcondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            PCcondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");

            #endregion EyeExamMissingDueToPatientDeath
            #endregion Denominator Exection
			//-----------------------------------
            #region Patient Demographics

			insOrPayment = new DataCondition(this,
											 EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer,
											 EnumTypes_CQM.DataType.PatientCharacteristicPayer,
											 ref lastId);
			// The payer is its own portion, hung directly on the measure and listed by portion
			// type like the others.
			ValneVo.InsertIntoSortedList<DataCondition>(ref dataConditionList,
														insOrPayment,
														DataCondition.CompareCqmPortionType());
			insOrPayment.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
			insOrPayment.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
			insOrPayment.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			insOrPayment.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,
																					"2.16.840.1.113883.3.6167.1.4.99"));
			// The payer condition gets codes but no time period, unlike the diagnosis, encounter,
			// numerator and exception.
			insOrPayment.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

			#endregion
            //-----------------------------------
            #region ------------------------
			initFromSpecXml(getSpecXmlStr());
			#endregion
		}
    }
}
