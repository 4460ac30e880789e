/*
 * Builds the version 7 measure definition as a tree of DataCondition nodes. It extends the version
 * 6 class and overrides the version number, the value set year, the embedded XML spec and several
 * logic branches. getMeasureSpec builds one shared template on first use, runs initLogic on it and
 * hands each caller the result of TemplateClone. The builders attach each node to a parent with
 * ValneVo.Add and give it an AND operator. Codes come either from getCodeRangeCollFromSqlite with
 * a value set identifier or from inline SNOMED codes. A long counter, lastId, is passed by
 * reference through every constructor and clone call in a run.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using static normeto.libs.CQM.ValueSet;

namespace normeto.libs.CQM
{
  using DataType = EnumTypes_CQM.DataType;
  using MeasurePortion = EnumTypes_CQM.MeasurePortion;
  using CqmStandard = EnumTypes_CQM.CqmStandard;
  using QrdaCat1EntryType = EnumTypes_CQM.QrdaCat1EntryType;
  using QrdaCat1SubEntryType = EnumTypes_CQM.QrdaCat1SubEntryType;
  using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
  using PivotRange = PrineVex.EnumTypes.PivotRange;
  using PivotDirection = PrineVex.EnumTypes.PivotDirection;
  using TargetPivot = PrineVex.EnumTypes.TargetPivot;
  using EqualityOperator = PrineVex.EnumTypes.EqualityOperator;
  using Type = PrineVex.EnumTypes.Type;

  /// <summary>
  /// Version 7 of the measure spec, applying to 2019
  /// </summary>
  public class ClinicalQualityMeasureSpec_165v7 : ClinicalQualityMeasureSpec_165v6
  {
    #region retrieval=============================================================================
    /// <summary>
    /// Set to true only after initLogic has finished on the new instance, so a caller that finds it
    /// true skips the lock and goes straight to cloning.
    /// </summary>
    private static bool measureSpec_isInit = false;
    /// <summary>
    /// Static, so one lock guards the one-time construction for every caller of this class.
    /// </summary>
    private static readonly Object measureSpec_lockObj = new Object();
    /// <summary>
    /// The shared version 7 template, declared in this class, so it is kept apart from any template
    /// field in the base classes.
    /// </summary>
    private static ClinicalQualityMeasureSpec_165v7 measureSpec = null;

    /// <summary>
    /// lastId is passed by reference, so the caller's variable holds whatever value initLogic and
    /// TemplateClone leave in it.
    /// </summary>
    public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
    {
      // Double check: the outer test avoids the lock once the template exists, and the inner test
      // stops a thread that waited on the lock from building the template a second time.
      if (!measureSpec_isInit) { lock (measureSpec_lockObj) { if (!measureSpec_isInit)
      {
          measureSpec = new ClinicalQualityMeasureSpec_165v7();
          // Logic is built on the shared instance while the lock is held, using the counter of
          // whichever caller got there first.
          measureSpec.initLogic(ref lastId);
          measureSpec_isInit = true;
      } } }

      // Each call returns a clone; measureSpec itself is never handed out.
      return measureSpec.TemplateClone(ref lastId);
    }
    /// <summary>
    /// Selects the 2019 value sets for this version.
    /// </summary>
    protected override ValueSet.Version getValueSetVersion()
    {
        return ValueSet.Version.v2019;
    }
    protected override int getVersion()
    {
        return 7; 
    }

    /// <summary>
    /// Returns the CMS165v7 spec text from the project's embedded resources.
    /// </summary>
    protected override string getSpecXmlStr()
    {
        return Files1.Properties.Resources.CMS165v7;
    }
    #endregion

    /// <summary>
    /// Adds five sibling code conditions under parentDataCond, one per value set identifier, in a
    /// fixed order. One local variable is reused, and each node is handed to ValneVo.Add before the
    /// variable is overwritten, so every node can still be reached through the parent's list.
    /// </summary>
    protected override void initLogic_initialPopulation_encounterPerformed_sub(DataCondition parentDataCond, ref long lastId)
    {
      DataCondition dataCond_serviceProcedures = null;

      dataCond_serviceProcedures = new DataCondition(parentDataCond, null, ref lastId);
      dataCond_serviceProcedures.logicalOperator = LogicalOperator.AND;
      // Codes come from a lookup by value set identifier rather than being listed here; the other
      // four nodes differ from this one only in the identifier passed.
      dataCond_serviceProcedures.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
      ValneVo.Add(ref parentDataCond.subColl.list, dataCond_serviceProcedures);

      dataCond_serviceProcedures = new DataCondition(parentDataCond, null, ref lastId);
      dataCond_serviceProcedures.logicalOperator = LogicalOperator.AND;
      dataCond_serviceProcedures.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
      ValneVo.Add(ref parentDataCond.subColl.list, dataCond_serviceProcedures);

      dataCond_serviceProcedures = new DataCondition(parentDataCond, null, ref lastId);
      dataCond_serviceProcedures.logicalOperator = LogicalOperator.AND;
      dataCond_serviceProcedures.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
      ValneVo.Add(ref parentDataCond.subColl.list, dataCond_serviceProcedures);

      dataCond_serviceProcedures = new DataCondition(parentDataCond, null, ref lastId);
      dataCond_serviceProcedures.logicalOperator = LogicalOperator.AND;
      dataCond_serviceProcedures.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
      ValneVo.Add(ref parentDataCond.subColl.list, dataCond_serviceProcedures);

      dataCond_serviceProcedures = new DataCondition(parentDataCond, null, ref lastId);
      dataCond_serviceProcedures.logicalOperator = LogicalOperator.AND;
      dataCond_serviceProcedures.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
      ValneVo.Add(ref parentDataCond.subColl.list, dataCond_serviceProcedures);
    }
    #region denominator exclusion=================================================================
    /// <summary>
    /// Setup the denominator exclusion
    /// 1. Hospice care
    /// 2. Pregnancy or renal diagnosis exclusion
    /// 3. End stage renal disease procedures
    /// 4. End stage renal disease encounter
    /// </summary>
    protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
    {
      DataCondition parentDataCond = null;
      DataCondition subCond = null;
      // The root is created for the DenominatorExclusion portion with this measure as its owner.
      // dataCond_denomenatorExclusions and parentDataCond name the same object: one is used while
      // building, the other is returned.
      DataCondition dataCond_denomenatorExclusions = parentDataCond = new DataCondition(this, MeasurePortion.DenominatorExclusion, null, ref lastId);
      // Inserted with InsertIntoSortedList and the CompareCqmPortionType comparer rather than a
      // plain Add, keeping dataConditionList ordered by that comparer.
      ValneVo.InsertIntoSortedList(ref dataConditionList, parentDataCond, DataCondition.CompareCqmPortionType());

      parentDataCond.logicalOperator = LogicalOperator.AND;
      // A new override collection replaces whatever the constructor left. It then holds one entry
      // that pairs the MIPS standard with a value set identifier for this root.
      parentDataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
      parentDataCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

      //**Hospice care ambulatory 
      //  (SNOMED = 428371000124100: Discharge to healthcare facility for hospice care (procedure) 
      //  Or SNOMED = 428361000124107: Discharge to home for hospice care ) 
      subCond = hasHospice(parentDataCond , ref lastId);
      // Four children are added in this order: hospice, pregnancy or renal diagnosis, renal
      // procedures, renal encounter. Setting logicalOperator after the Add still reaches the
      // stored node, because DataCondition is a reference type (its variables are assigned null).
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;

      //**Pregnancy or renal diagnosis exclusion
      subCond = (DataCondition)pregnancyOrRenalDiagnosis_dataCondition(ref lastId).TemplateClone(parentDataCond, ref lastId);
      // pregnancyOrRenalDiagnosis_dataCondition builds its tree with a null parent, and
      // TemplateClone is given parentDataCond, which puts the copy under this exclusion root.
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;

      //**End stage renal disease procedures
      subCond = endStageRenalDiseaseProcedures(parentDataCond, ref lastId);
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;

      //**End stage renal disease encounter
      subCond = endStageRenalDiseaseEncounter(parentDataCond, ref lastId);
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;


      return dataCond_denomenatorExclusions;
    }

    /// <summary>
    /// Builds an AND group of three children. The first is an encounter whose code match looks for
    /// hospice discharge dispositions. The other two are an intervention order and an intervention
    /// performed that share one value set.
    /// </summary>
    protected virtual DataCondition hasHospice(Object parent, ref long lastId)
    {
      DataCondition dataCond_hospice = null;
      DataCondition encounterPerformed_dataCond = null;
      DataCondition procedurePerformed_dataCond = null;

      dataCond_hospice = new DataCondition(parent, null, ref lastId);
      dataCond_hospice.description = "Has Hospice";
      dataCond_hospice.logicalOperator = LogicalOperator.AND;

      //**Discharge Disposition in DataStore
      encounterPerformed_dataCond = new DataCondition(dataCond_hospice, DataType.Procedure, ref lastId);
      ValneVo.Add(ref dataCond_hospice.subColl.list, encounterPerformed_dataCond);
      encounterPerformed_dataCond.description = "Encounter Inpatient - Encounter Performed";
      encounterPerformed_dataCond.logicalOperator = LogicalOperator.AND;
      encounterPerformed_dataCond.entryType = QrdaCat1EntryType.EncounterPerformed;
      // All three children use the same window: no logical operator of its own, StartAndStop
      // range, From direction and Overlaps type. The window is tied to the node passed to its
      // constructor.
      encounterPerformed_dataCond.timePeriod = new TimePeriod(encounterPerformed_dataCond, ref lastId);
      encounterPerformed_dataCond.timePeriod.logicalOperator = LogicalOperator.None;
      encounterPerformed_dataCond.timePeriod.pivotRange = PivotRange.StartAndStop;
      encounterPerformed_dataCond.timePeriod.pivotDirection = PivotDirection.From;
      encounterPerformed_dataCond.timePeriod.type = Type.Overlaps;

      encounterPerformed_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.666.5.307");

      // The code match hangs a trigger condition off the encounter. Its two flags and its trigger
      // are set before the disposition nodes are built under codeTrigger.
      encounterPerformed_dataCond.codeMatch = new DataMatch(encounterPerformed_dataCond, ref lastId);
      encounterPerformed_dataCond.codeMatch.logicalOperator = LogicalOperator.None;

      //Dischagre Disposiiton  Hospital to Hospice
      encounterPerformed_dataCond.codeMatch.addMatchingToTargetDataWrap = true;
      encounterPerformed_dataCond.codeMatch.matchDataWrapId = true;
      encounterPerformed_dataCond.codeMatch.codeTrigger = new DataCondition(encounterPerformed_dataCond.codeMatch, null, ref lastId);
      encounterPerformed_dataCond.codeMatch.codeTrigger.logicalOperator = LogicalOperator.None;

      // Despite the variable's name, these two nodes use DataType.DischargeDisposition. Each holds
      // a single SNOMED code built inline with the SNOMED system identifier, instead of a value
      // set lookup.
      procedurePerformed_dataCond = new DataCondition(encounterPerformed_dataCond.codeMatch.codeTrigger, DataType.DischargeDisposition, ref lastId);
      ValneVo.Add(ref encounterPerformed_dataCond.codeMatch.codeTrigger.subColl.list, procedurePerformed_dataCond);
      procedurePerformed_dataCond.logicalOperator = LogicalOperator.AND;
      procedurePerformed_dataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange> {
          new CodeRange(new Code("428371000124100", "Discharge to healthcare facility for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null))
      });

      procedurePerformed_dataCond = new DataCondition(encounterPerformed_dataCond.codeMatch.codeTrigger, DataType.DischargeDisposition, ref lastId);
      ValneVo.Add(ref encounterPerformed_dataCond.codeMatch.codeTrigger.subColl.list, procedurePerformed_dataCond);
      procedurePerformed_dataCond.logicalOperator = LogicalOperator.AND;
      procedurePerformed_dataCond.CodeRangeColl = new CodeRangeCollection(new List<CodeRange> {
          new CodeRange(new Code("428361000124107", "Discharge to home for hospice care (procedure)", null, "2.16.840.1.113883.6.96", "SNOMEDCT", null))
      });

      //Intervention, Order: Hospice care ambulatory
      encounterPerformed_dataCond = new DataCondition(dataCond_hospice, DataType.InterventionOrder, ref lastId);
      // The variable is reused for the intervention nodes. These are added straight to
      // dataCond_hospice, not to the trigger, and have no code match.
      ValneVo.Add(ref dataCond_hospice.subColl.list, encounterPerformed_dataCond);
      encounterPerformed_dataCond.description = "Hospice care ambulatory - Intervention Order";
      encounterPerformed_dataCond.logicalOperator = LogicalOperator.AND;
      encounterPerformed_dataCond.entryType = QrdaCat1EntryType.InterventionOrder;
      encounterPerformed_dataCond.timePeriod = new TimePeriod(encounterPerformed_dataCond, ref lastId);
      encounterPerformed_dataCond.timePeriod.logicalOperator = LogicalOperator.None;
      encounterPerformed_dataCond.timePeriod.pivotRange = PivotRange.StartAndStop;
      encounterPerformed_dataCond.timePeriod.pivotDirection = PivotDirection.From;
      encounterPerformed_dataCond.timePeriod.type = Type.Overlaps;
      encounterPerformed_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

      //Intervention, Performed: Hospice care ambulatory
      encounterPerformed_dataCond = new DataCondition(dataCond_hospice, DataType.InterventionPerformed, ref lastId);
      ValneVo.Add(ref dataCond_hospice.subColl.list, encounterPerformed_dataCond);
      encounterPerformed_dataCond.description = "Hospice care ambulatory - Intervention Performed";
      encounterPerformed_dataCond.logicalOperator = LogicalOperator.AND;
      encounterPerformed_dataCond.entryType = QrdaCat1EntryType.InterventionPerformed;
      encounterPerformed_dataCond.timePeriod = new TimePeriod(encounterPerformed_dataCond, ref lastId);
      encounterPerformed_dataCond.timePeriod.logicalOperator = LogicalOperator.None;
      encounterPerformed_dataCond.timePeriod.pivotRange = PivotRange.StartAndStop;
      encounterPerformed_dataCond.timePeriod.pivotDirection = PivotDirection.From;
      encounterPerformed_dataCond.timePeriod.type = Type.Overlaps;
      // Uses the same value set as the order node above, so ordered and performed interventions
      // are checked against the same codes.
      encounterPerformed_dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1108.15");

      return dataCond_hospice;
    }
    /// <summary>
    /// Builds a detached Diagnosis tree (parent null) that initLogic_denominatorExclusion clones
    /// into place. The root carries the time window, the DiagnosisActive entry type and the Value
    /// sub-type. The four children carry only codes, one value set each.
    /// </summary>
    protected override DataCondition pregnancyOrRenalDiagnosis_dataCondition(ref long lastId)
    {
      DataCondition parentDataCond = null;
      DataCondition subCond = null;
      parentDataCond = new DataCondition(null, null, ref lastId);
      parentDataCond.description = "Pregnancy Or Renal Diagnosis Exclusions";
      parentDataCond.logicalOperator = LogicalOperator.AND;
      // The data type is set through dataTypeArr, because the constructor above was given null in
      // that position.
      parentDataCond.dataTypeArr = new DataType[] { DataType.Diagnosis };

      parentDataCond.timePeriod = new TimePeriod(parentDataCond, ref lastId);
      parentDataCond.timePeriod.logicalOperator = LogicalOperator.None;
      parentDataCond.timePeriod.pivotRange = PivotRange.StartAndStop;
      parentDataCond.timePeriod.pivotDirection = PivotDirection.From;
      parentDataCond.timePeriod.type = Type.Overlaps;
      parentDataCond.entryType = QrdaCat1EntryType.DiagnosisActive;
      parentDataCond.entrySubType = QrdaCat1SubEntryType.Value;

      //Pregnancy
      subCond = new DataCondition(parentDataCond, null, ref lastId);
      // Children are added in order: pregnancy, end stage renal disease, kidney transplant
      // recipient, chronic kidney disease stage 5; each is AND-combined under the shared root
      // window.
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.description = "Pregnancy";
      subCond.logicalOperator = LogicalOperator.AND;
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.378");

      //**ESRD
      subCond = new DataCondition(parentDataCond, null, ref lastId);
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.description = "End Stage Renal Disease";
      subCond.logicalOperator = LogicalOperator.AND;
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");

      //**Has Transplant
      subCond = new DataCondition(parentDataCond, null, ref lastId);
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.description = "Kidney Transplant Recipient";
      subCond.logicalOperator = LogicalOperator.AND;
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1029");

      //**Has chronic kidney disease
      subCond = new DataCondition(parentDataCond, null, ref lastId);
      ValneVo.Add(ref parentDataCond.subColl.list, subCond);
      subCond.description = "Chronic Kidney Disease, Stage 5";
      subCond.logicalOperator = LogicalOperator.AND;
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

      return parentDataCond;
    }

    /// <summary>
    /// Builds a ProcedurePerformed node with three code children, for the dialysis and kidney
    /// transplant value sets named in the inline comments. No description is set on it, unlike the
    /// encounter builder below.
    /// </summary>
    protected virtual DataCondition endStageRenalDiseaseProcedures(Object parent, ref long lastId)
    {
      DataCondition dataCond_esrd = null;
      DataCondition subCond = null;
      dataCond_esrd = new DataCondition(parent, DataType.Procedure, ref lastId);
      dataCond_esrd.entryType = QrdaCat1EntryType.ProcedurePerformed;
      dataCond_esrd.logicalOperator = LogicalOperator.AND;

      dataCond_esrd.timePeriod = new TimePeriod(dataCond_esrd, ref lastId);
      dataCond_esrd.timePeriod.logicalOperator = LogicalOperator.None;
      // The window differs from the hospice one: TargetStartToWholeTargetRange range, To direction
      // and the PivotEnd target pivot, still of type Overlaps.
      dataCond_esrd.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
      dataCond_esrd.timePeriod.pivotDirection = PivotDirection.To;
      dataCond_esrd.timePeriod.targetPivot = TargetPivot.PivotEnd;
      dataCond_esrd.timePeriod.type = Type.Overlaps;

      //*Procedure setup
      subCond = new DataCondition(dataCond_esrd, null, ref lastId);
      ValneVo.Add(ref dataCond_esrd.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;
      ////*** 	Procedure, Performed: Dialysis
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1011");

      subCond = new DataCondition(dataCond_esrd, null, ref lastId);
      ValneVo.Add(ref dataCond_esrd.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;
      ////*** 	Procedure, Performed: Kidney Transplant
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1012");

      subCond = new DataCondition(dataCond_esrd, null, ref lastId);
      ValneVo.Add(ref dataCond_esrd.subColl.list, subCond);
      subCond.logicalOperator = LogicalOperator.AND;
      ////*** 	Procedure, Performed: Kidney Transplant Recipient
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1013");

      return dataCond_esrd;
    }

    /// <summary>
    /// Builds an EncounterPerformed node with one code child for the monthly outpatient services
    /// value set. Like the procedures builder, it passes DataType.Procedure to the constructor.
    /// </summary>
    protected virtual DataCondition endStageRenalDiseaseEncounter(Object parent, ref long lastId)
    {
      DataCondition dataCond_esrd = null;
      DataCondition subCond = null;

      dataCond_esrd = new DataCondition(parent, DataType.Procedure, ref lastId);
      dataCond_esrd.description = "End Stage Renal Disease Encounter";
      dataCond_esrd.entryType = QrdaCat1EntryType.EncounterPerformed;
      dataCond_esrd.logicalOperator = LogicalOperator.AND;

      dataCond_esrd.timePeriod = new TimePeriod(dataCond_esrd, ref lastId);
      dataCond_esrd.timePeriod.logicalOperator = LogicalOperator.None;
      dataCond_esrd.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
      // Same window as endStageRenalDiseaseProcedures, plus a GreaterThanOrEqualTo equality
      // operator, which that builder does not set.
      dataCond_esrd.timePeriod.equalityOperator = EqualityOperator.GreaterThanOrEqualTo;
      dataCond_esrd.timePeriod.pivotDirection = PivotDirection.To;
      dataCond_esrd.timePeriod.targetPivot = TargetPivot.PivotEnd;
      dataCond_esrd.timePeriod.type = Type.Overlaps;

      subCond = new DataCondition(dataCond_esrd, null, ref lastId);
      ValneVo.Add(ref dataCond_esrd.subColl.list, subCond);
      subCond.description = "ESRD Monthly Outpatient Services - Encounter Performed";
      subCond.logicalOperator = LogicalOperator.AND;
      subCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.109.12.1014");

      // The caller adds this node to the exclusion root and sets its operator, as
      // initLogic_denominatorExclusion does with the returned value.
      return dataCond_esrd;
    }
    #endregion denominator exclusion=================================================================
  }
}
