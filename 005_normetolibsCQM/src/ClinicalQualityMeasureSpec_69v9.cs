/*
 * Builds the condition tree for version 9 of the CMS69 measure spec on top of
 * ClinicalQualityMeasureSpec_69v5. The overrides fix the value-set version, the version number and
 * the embedded spec XML, and three initLogic_ overrides assemble the numerator, denominator
 * exception and denominator exclusion from DataCondition, TimePeriod, ValueCondition and DataMatch
 * nodes. mostRecentDocumentedBmi supplies the shared "most recent BMI in the window" subtree that
 * all five numerator branches start from; each branch then adds its own BMI range and follow-up
 * checks. getMeasureSpec builds one template instance lazily under a lock and hands callers
 * TemplateClone results. Every node constructor here takes the same ref lastId counter, so the
 * order in which nodes are created matters.
 */
using System;
using System.Collections.Generic;

using normeto.libs;
using normeto.opti.utilities;



namespace normeto.libs.CQM
{
  /// <summary>
  /// Version 9 keeps the v5 base class's machinery and redefines only the pieces below. The parent
  /// links passed to each node constructor, together with the lists the nodes are added to, form
  /// the tree that the inherited code works with.
  /// </summary>
  public class ClinicalQualityMeasureSpec_69v9:ClinicalQualityMeasureSpec_69v5
  {
    #region STATIC_METHODS
    #region STATIC_CREATE_CLINICAL_QUALITY_MEASURE_SPEC
    /// <summary>
    /// Set to true only after the shared template has been fully built. It is read without the lock
    /// on the fast path, so it must stay false until initLogic has finished.
    /// </summary>
    private static bool measureSpec_isInit = false;
    /// <summary>
    /// Guards the one-time build of the shared template so that two first callers cannot both
    /// construct and initialise it.
    /// </summary>
    private static readonly object measureSpec_lockObj = new object(); 
    /// <summary>
    /// The single shared template built by the first getMeasureSpec call. It is never handed out
    /// directly; callers receive clones of it.
    /// </summary>
    private static ClinicalQualityMeasureSpec_69v9 measureSpec=null;

    /// <summary>
    /// Hides the base class's static getMeasureSpec with "new", so calling it through this class
    /// type yields a version 9 spec. The first call builds the template with double-checked
    /// locking, and every call, including the first, returns measureSpec.TemplateClone(ref lastId).
    /// On the first call the same lastId counter is therefore advanced first by initLogic and then
    /// by the clone.
    /// </summary>
    public static new ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
    {

      // Fast path: once the template exists, callers skip the lock and go straight to cloning.
      if(!measureSpec_isInit)
      {
        lock(measureSpec_lockObj)
        {
          // Checked again inside the lock because another thread may have finished the build while
          // this one was waiting. Without this second check the template would be rebuilt and
          // lastId advanced twice.
          if(!measureSpec_isInit)
          {
            // The instance is created and initialised before the flag is set, so the flag only
            // ever marks a template whose logic has been built.
            measureSpec=new ClinicalQualityMeasureSpec_69v9();
            measureSpec.initLogic(ref lastId);
            measureSpec_isInit=true;
          }
        }
      }

      // Callers get the result of TemplateClone rather than the shared measureSpec instance, which
      // stays as the template for later calls.
      return measureSpec.TemplateClone(ref lastId);
    }
    #endregion
    #endregion

    #region CONSTRUCTORS
    /// <summary>
    /// Holds no state of its own. The condition tree is built later by initLogic, as getMeasureSpec
    /// does, not by the constructor.
    /// </summary>
    public ClinicalQualityMeasureSpec_69v9()
    {
    }
    #endregion

    #region OVERRIDES
    /// <summary>
    /// Tells the inherited code to resolve value sets against the v2021 release for this version of
    /// the measure.
    /// </summary>
    protected override ValueSet.Version getValueSetVersion()
    {
      return ValueSet.Version.v2021;
    }

    /// <summary>
    /// Reports 9 as this spec's version number, in line with the class suffix and the CMS69v9
    /// resource.
    /// </summary>
    protected override int getVersion()
    {
      return 9;
    }

    /// <summary>
    /// Supplies the embedded CMS69v9 spec XML from the project resources in place of the v5
    /// document.
    /// </summary>
    protected override string getSpecXmlStr()
    {
      return Files1.Properties.Resources.CMS69v9;
    }
    #endregion

    
    #region SHARED_CONDITIONS
    /// <summary>
    /// Builds a self-contained "most recent documented BMI" condition under the given parent,
    /// suitable for adding to that parent's subColl. The result matches a BMI physical-exam entry
    /// coded with LOINC 39156-5 whose time passes either of two windows tied to the reporting
    /// period's effective end, and whose value is at least 0. Only the most recent such entry
    /// counts. Callers add further logicList items, such as range checks or follow-up windows,
    /// after it returns.
    /// </summary>
    protected virtual DataCondition mostRecentDocumentedBmi(object parent,ref long lastId)
    {
      DataCondition  condContainer;
      TimePeriod  timePeriodContainer,timePeriod;
      ValueCondition valueContainer,bmiValueCond;
      {condContainer=new DataCondition(parent,EnumTypes_CQM.DataType.Bmi,ref lastId);
        condContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
        condContainer.entryType=EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
        // A one-code collection built inline, so this condition does not depend on the value-set
        // lookup that other conditions use.
        condContainer.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("39156-5","Body mass index (BMI) [Ratio]",null,"2.16.840.1.113883.6.1","LOINC",null))}));

          // Groups the two time windows below. The container carries AND while each child carries
          // OR, and it sits in logicList rather than subColl, so it acts as a filter on the BMI
          // entries rather than as a separate data condition.
          timePeriodContainer=new TimePeriod(condContainer,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;

              // First window: an entry on or before the day of the effective-time end, measured
              // against the encounter code set returned by bmiEncounterCodeSet.
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                // Compares at day granularity, so a BMI taken at any time on the last day of the
                // period still counts as on or before that day.
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);

              //within the last 12 months of the reporting period
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              // Second window: an entry no more than 12 months from the effective-time end, again
              // relative to the encounter code set. With an end of 31 December, an entry the
              // previous 1 January falls within 12 months and passes, while one taken 13 months
              // earlier does not.
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                // Offset and unit work together: 12 with TimeType.Months gives a one-year window.
                // Changing either one changes the window length.
                timePeriod.offset= 12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection= PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);

          // Value filter container. Its single child below rejects negative BMI values before any
          // range check that callers add to the same logicList.
          valueContainer=new ValueCondition(condContainer,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,valueContainer);
            valueContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;

              //BMI >= 0
              bmiValueCond=new ValueCondition(valueContainer,ref lastId);
              // The child uses GreaterThanOrEqualTo 0. A value of 0 passes and a value of -0.1
              // fails.
              normeto.opti.utilities.ValneVo.Add(ref valueContainer.subColl.list,bmiValueCond);
                bmiValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                bmiValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
                bmiValueCond.targetValue=new decimal(0);

          // The MostRecent occurrence marker is appended last to logicList, after the time and
          // value filters, and limits the match to the latest qualifying entry. Callers append
          // their range checks after this marker.
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,PrineVex.EnumTypes.Occurrance.MostRecent);
      }
      return condContainer;
    }

    /// <summary>
    /// Same tree as the overload above, but created with a null parent, which makes it a detached
    /// root that the caller must attach itself. Any change to the windows, code or value floor has
    /// to be made in both overloads to keep them in step.
    /// </summary>
    protected virtual DataCondition mostRecentDocumentedBmi(ref long lastId)
    {
      DataCondition  condContainer;
      TimePeriod  timePeriodContainer,timePeriod;
      ValueCondition valueContainer,bmiValueCond;
      {condContainer=new DataCondition(null,EnumTypes_CQM.DataType.Bmi,ref lastId);
        condContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
        condContainer.entryType=EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
        condContainer.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("39156-5","Body mass index (BMI) [Ratio]",null,"2.16.840.1.113883.6.1","LOINC",null))}));

          timePeriodContainer=new TimePeriod(condContainer,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;

              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);

              //within the last 12 months of the reporting period
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                timePeriod.offset= 12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection= PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);

          valueContainer=new ValueCondition(condContainer,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,valueContainer);
            valueContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;

              //BMI >= 0
              bmiValueCond=new ValueCondition(valueContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref valueContainer.subColl.list,bmiValueCond);
                bmiValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                bmiValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
                bmiValueCond.targetValue=new decimal(0);

          // As in the other overload, MostRecent is added after the time and value filters.
          normeto.opti.utilities.ValneVo.Add(ref condContainer.logicList,PrineVex.EnumTypes.Occurrance.MostRecent);
      }
      return condContainer;
    }
    #endregion


    #region INIT_LOGIC
    /// <summary>
    /// Builds the numerator as one Numerator-portion root holding five branches, each a fresh
    /// most-recent-BMI subtree: a normal range, two branches for BMI of 25 or more, and two
    /// branches for BMI under 18.5. The high and low branches require either an ordered or a
    /// performed follow-up within a window of the BMI. The root is inserted into dataConditionList
    /// and also returned.
    /// </summary>
    protected override DataCondition initLogic_numerator( ref long lastId)
    {
      // Shared upper bound for the normal range and lower bound for the high branches. Changing it
      // moves both boundaries together.
      int bmiUpperLimit=25;
      DataCondition condRelation,condBMI,container,container2,container3;
      DataCondition dataCond;
      TimePeriod timePeriodContainer,timePeriod;
      ValueCondition block1_ValueCond,block1_ValueCond_firstChild,block1_ValueCond_secondChild;
      {condRelation=new DataCondition(this,EnumTypes_CQM.MeasurePortion.Numerator,null,ref lastId);
        // Inserted in the position set by CompareCqmPortionType rather than appended, so
        // dataConditionList stays ordered by measure portion whichever initLogic_ method runs
        // first.
        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataConditionList,condRelation,DataCondition.CompareCqmPortionType());
        // The root's own operator is AND, while each branch added below carries OR.
        condRelation.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
        condRelation.standOverrideValueSetColl=new StandardOverrideCollection<StandardOverrideValueSet>();
        // Registers an alternative value-set OID that applies when the MIPS standard is in effect,
        // in place of this portion's default value set.
        condRelation.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,"2.16.840.1.113883.3.6167.1.4.99"));

        //BMI between 18.5 and 25
        #region BMI
        condBMI=mostRecentDocumentedBmi(condRelation,ref lastId);
        // Branch 1: a BMI in the normal range counts for the numerator without any follow-up.
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condBMI);
          // Each branch sets OR on its own node after mostRecentDocumentedBmi returns, which
          // overwrites nothing but restates the operator set inside that method.
          condBMI.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
          //between
            block1_ValueCond=new ValueCondition(condBMI,ref lastId);
            // Range check appended to the branch's logicList after the MostRecent marker. Both
            // children must hold (AND).
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,block1_ValueCond);
            block1_ValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond_firstChild=new ValueCondition(block1_ValueCond,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref block1_ValueCond.subColl.list,block1_ValueCond_firstChild);
              block1_ValueCond_firstChild.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond_firstChild.equalityOperator=PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
              // Lower bound is inclusive: 18.5 passes, 18.49 fails. 18.49 instead falls into the
              // under-18.5 branches.
              block1_ValueCond_firstChild.targetValue=new decimal(18.5);
              block1_ValueCond_secondChild=new ValueCondition(block1_ValueCond,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref block1_ValueCond.subColl.list,block1_ValueCond_secondChild);
              block1_ValueCond_secondChild.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond_secondChild.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThan;
              // Upper bound is exclusive: 24.99 passes, 25 fails. 25 instead falls into the
              // 25-or-more branches, so the three BMI ranges meet without gap or overlap.
              block1_ValueCond_secondChild.targetValue=new decimal(bmiUpperLimit);

        //BMI >= 25 with ordered follow-up
        condBMI=mostRecentDocumentedBmi(condRelation,ref lastId);
        // Branch 2: BMI of 25 or more with an ordered follow-up.
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condBMI);
          condBMI.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            // Untyped container for the follow-up tree. It is added to the branch's subColl and is
            // then also cloned into both time windows below, so it must be complete before the
            // clone calls.
            container=new DataCondition(condBMI,null,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.subColl.list,container);
            container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              // Groups the follow-up alternatives. The two intervention orders and the medication
              // order each carry OR as their own operator.
              container2=new DataCondition(container,null,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
              container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  // The intervention's codes come from the value set with this OID, loaded through
                  // getCodeRangeCollFromSqlite.
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1525");
                  // The DataMatch ties the order to a reason: matchDataWrapId links the reason to
                  // the same data wrap as the order, and addMatchingToTargetDataWrap attaches the
                  // match to that target.
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    // The reason condition uses entry type None because it is matched through the
                    // order's data wrap rather than read as its own entry. Its code set is the
                    // value set with OID 2.16.840.1.113762.1.4.1047.502.
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1047.502");
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  // Second intervention-order alternative, from a different value set but with the
                  // same reason requirement as the first.
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1527");
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1047.502");
                // The medication-order alternative has no codeMatch, so no reason is attached to
                // it.
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.MedicationOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1561");
            // Follow-up timing filter on the BMI branch. As in mostRecentDocumentedBmi there are
            // two OR windows, but these are anchored to EffectiveTime_Low instead of
            // EffectiveTime_End.
            timePeriodContainer=new TimePeriod(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              // First window: a follow-up on or before the day of the effective-time low, matched
              // against a clone of the follow-up tree.
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                // The cloned tree is parented to this TimePeriod, and the cast is needed because
                // TemplateClone is used here as returning a more general type.
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
              // Second window: a follow-up within 12 months of the effective-time low. Unlike the
              // first window, this one does not set targetPivot_dayOf.
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                timePeriod.offset=12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                // Cloned again for this window so that each TimePeriod gets its own dataCond under
                // its own parent rather than sharing one node.
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
            // Range check for the high branch: GreaterThanOrEqualTo bmiUpperLimit, so 25 and 30.2
            // pass while 24.9 fails.
            block1_ValueCond=new ValueCondition(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,block1_ValueCond);
              block1_ValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
              block1_ValueCond.targetValue=new decimal(bmiUpperLimit);

        //BMI >= 25 with performed follow-up
        condBMI=mostRecentDocumentedBmi(condRelation,ref lastId);
        // Branch 3: BMI of 25 or more with a performed follow-up. It uses the same value set and
        // reason as the first ordered alternative, but has no medication alternative.
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condBMI);
          condBMI.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            container=new DataCondition(condBMI,null,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.subColl.list,container);
            container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              container2=new DataCondition(container,null,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
              container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                // Typed as InterventionPerformed while its entryType is InterventionOrder, so the
                // type and the entry kind differ on this node.
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1525");
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113762.1.4.1047.502");
            // Same pair of EffectiveTime_Low windows as branch 2, each with a clone of this
            // branch's own follow-up container.
            timePeriodContainer=new TimePeriod(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                timePeriod.offset=12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
            // Same 25-or-more floor as branch 2.
            block1_ValueCond=new ValueCondition(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,block1_ValueCond);
              block1_ValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
              block1_ValueCond.targetValue=new decimal(bmiUpperLimit);

        //BMI < 18.5 with ordered follow-up
        condBMI=mostRecentDocumentedBmi(condRelation,ref lastId);
        // Branch 4: BMI under 18.5 with an ordered follow-up.
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condBMI);
          condBMI.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            container=new DataCondition(condBMI,null,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.subColl.list,container);
            container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              container2=new DataCondition(container,null,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
              container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  // This value set differs from the one used in the high branches, while the
                  // second intervention-order value set below is the same in both.
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1528");
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      // The reason here is a single SNOMEDCT code built inline rather than loaded
                      // from a value set.
                      container3.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("248342006","Underweight (finding)",null,"2.16.840.1.113883.6.96","SNOMEDCT",null))}));
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1527");
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      container3.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("248342006","Underweight (finding)",null,"2.16.840.1.113883.6.96","SNOMEDCT",null))}));
                // Medication alternative for the low branch, drawn from its own value set and,
                // like in branch 2, without a reason match.
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.MedicationOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1562");
            // Same two EffectiveTime_Low windows as the high branches, using clones of this
            // branch's follow-up container.
            timePeriodContainer=new TimePeriod(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                timePeriod.offset=12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
            // Low-range check: LessThan 18.5, so 18.4 passes and 18.5 fails. 18.5 belongs to the
            // normal-range branch.
            block1_ValueCond=new ValueCondition(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,block1_ValueCond);
              block1_ValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThan;
              block1_ValueCond.targetValue=new decimal(18.5);

        //BMI < 18.5 with performed follow-up
        condBMI=mostRecentDocumentedBmi(condRelation,ref lastId);
        // Branch 5: BMI under 18.5 with a performed follow-up, pairing the low-range intervention
        // value set with the inline underweight reason code.
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condBMI);
          condBMI.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            container=new DataCondition(condBMI,null,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.subColl.list,container);
            container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              container2=new DataCondition(container,null,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
              container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,dataCond);
                  dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  dataCond.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1528");
                  dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                    dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                    dataCond.codeMatch.matchDataWrapId=true;
                    dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                    container3=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                    dataCond.codeMatch.codeTrigger=container3;
                      container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                      container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                      container3.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("248342006","Underweight (finding)",null,"2.16.840.1.113883.6.96","SNOMEDCT",null))}));
            // Timing windows built the same way as in the other follow-up branches.
            timePeriodContainer=new TimePeriod(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,timePeriodContainer);
            timePeriodContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
                timePeriod.targetPivot_dayOf=true;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
              timePeriod=new TimePeriod(timePeriodContainer,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref timePeriodContainer.subColl.list,timePeriod);
                timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
                timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
                timePeriod.offset=12;
                timePeriod.timeType=PrineVex.EnumTypes.TimeType.Months;
                timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Ref;
                timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
                timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
                timePeriod.dataCond=(DataCondition)container.TemplateClone(timePeriod,ref lastId);
            // Same exclusive 18.5 ceiling as branch 4.
            block1_ValueCond=new ValueCondition(condBMI,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condBMI.logicList,block1_ValueCond);
              block1_ValueCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
              block1_ValueCond.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThan;
              block1_ValueCond.targetValue=new decimal(18.5);
        #endregion
      }
      // The same root was already placed in dataConditionList above; returning it also hands it to
      // the caller.
      return condRelation;
    }



    /// <summary>
    /// Builds the denominator exception as a DenominatorException-portion root with two children,
    /// under a time period on or before the effective-time low. The first child matches a follow-up
    /// order or performance recorded as not done with a reason. The second matches a BMI exam with
    /// a not-done reason. The root is inserted in portion order and also returned.
    /// </summary>
    protected override DataCondition initLogic_denominatorException(ref long lastId)
    {
      DataCondition condRelation,condContainer,container,container2;
      DataCondition dataCond;
      {condRelation=new DataCondition(this,EnumTypes_CQM.MeasurePortion.DenominatorException,null,ref lastId);  
        // Same sorted insertion as the numerator, so the portions keep their relative order in
        // dataConditionList.
        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataConditionList,condRelation,DataCondition.CompareCqmPortionType());
          condRelation.standOverrideValueSetColl=new StandardOverrideCollection<StandardOverrideValueSet>();
          condRelation.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,"2.16.840.1.113883.3.6167.1.4.99"));

        // OR on the root, while both children below also carry OR.
        condRelation.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;

        // A single TimePeriod placed directly on the root rather than a container with
        // alternatives. It requires the qualifying entries to fall on or before the day of the
        // effective-time low, relative to the encounter code set.
        condRelation.timePeriod=new TimePeriod(condRelation,ref lastId);
          condRelation.timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
          condRelation.timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
          condRelation.timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
          condRelation.timePeriod.targetPivot_dayOf=true;
          condRelation.timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_Low;
          condRelation.timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
          condRelation.timePeriod.dataCond=bmiEncounterCodeSet(condRelation.timePeriod,ref lastId);

        // Container for the "follow-up not done" alternatives. There are seven, one for each
        // follow-up value set used in the numerator.
        condContainer=new DataCondition(condRelation,null,ref lastId);
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condContainer);
        condContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            // boolValueTarget false with requireNullflavor true sets this entry up to match a
            // negated record carrying a null flavor rather than a coded value.
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              // The value set is given as an OID string in requiredValueSet, not as a
              // CodeRangeColl, which fits a negated entry that has no concrete code of its own.
              dataCond.requiredValueSet="2.16.840.1.113883.3.600.1.1527";
              // Reuses the numerator's reason-matching pattern, but the reason must now come from
              // the value set with OID 2.16.840.1.113883.3.526.3.1007.
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.600.1.1525";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            // Performed counterpart for the same value set. Here the entry type matches the data
            // type, unlike the numerator's performed branches.
            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.600.1.1525";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.600.1.1528";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.600.1.1528";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            // The two medication-order value sets from the numerator's high and low branches also
            // appear here as negated alternatives with the same reason requirement.
            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.MedicationOrder,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.526.3.1561";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");

            dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.MedicationOrder,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            dataCond.boolValueTarget=false;
            dataCond.requireNullflavor=true;
              dataCond.requiredValueSet="2.16.840.1.113883.3.526.3.1562";
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.Reason,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                  container2.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");


        // Second alternative: the BMI itself was not recorded, with a reason.
        condContainer=new DataCondition(condRelation,null,ref lastId);
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,condContainer);
        condContainer.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
          // Bmi-typed exam entry with boolValueTarget false. Unlike the entries above, it neither
          // sets requireNullflavor nor names a value set.
          dataCond=new DataCondition(condContainer,EnumTypes_CQM.DataType.Bmi,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref condContainer.subColl.list,dataCond);
            dataCond.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond.entryType=EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed;
            dataCond.boolValueTarget=false;
              dataCond.codeMatch=new DataMatch(dataCond ,ref lastId);
                dataCond.codeMatch.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                dataCond.codeMatch.matchDataWrapId=true;
                dataCond.codeMatch.addMatchingToTargetDataWrap=true;
                // The trigger is typed ReasonBmiNotDone rather than Reason. Its two children each
                // carry OR and list a different value set, the first being the same 3.526.3.1007
                // set used above.
                container2=new DataCondition(dataCond.codeMatch,EnumTypes_CQM.DataType.ReasonBmiNotDone,ref lastId);
                dataCond.codeMatch.codeTrigger=container2;
                  container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
                  container=new DataCondition(container2,null,ref lastId);
                  normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container);
                    container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                    container.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                    container.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
                  container=new DataCondition(container2,null,ref lastId);
                  normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container);
                    container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                    container.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
                    // Second reason source for the missing BMI, from a separate value set.
                    container.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1582");
      }
      // Returned after being placed in dataConditionList, as in the numerator.
      return condRelation;
    }



    /// <summary>
    /// Builds the denominator exclusion as a DenominatorExclusion-portion root with two
    /// alternatives. The first matches palliative-care orders, interventions or encounters in
    /// windows tied to the effective-time end. The second matches an active diagnosis from one
    /// value set during the period. The root is inserted in portion order and returned.
    /// </summary>
    protected override DataCondition initLogic_denominatorExclusion( ref long lastId)
    {
      DataCondition condRelation,container,container2,container3;
      TimePeriod timePeriod;
      {condRelation=new DataCondition(this,EnumTypes_CQM.MeasurePortion.DenominatorExclusion,null,ref lastId);  
        // Sorted by portion type like the other two portions.
        normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref dataConditionList,condRelation,DataCondition.CompareCqmPortionType());
          condRelation.standOverrideValueSetColl=new StandardOverrideCollection<StandardOverrideValueSet>();
          condRelation.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS,"2.16.840.1.113883.3.6167.1.4.99"));

        condRelation.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;

        // Untyped container whose own TimePeriod restricts all of the palliative-care alternatives
        // below it.
        container=new DataCondition(condRelation,null,ref lastId);
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,container);
          container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
          // Time container combining two OR windows, both measured against the encounter code set
          // at EffectiveTime_End.
          container.timePeriod=new TimePeriod(container,ref lastId);
            container.timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
            // First window: on or after the effective-time end. This window sets no offset or
            // equality operator.
            timePeriod=new TimePeriod(container.timePeriod,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref container.timePeriod.subColl.list,timePeriod);
              timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
              timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
              timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.After;
              timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
              timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
              timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);
            // Second window: a Ref window with LessThanOrEqualTo but no offset or time unit set,
            // unlike the 12-month windows elsewhere in this class.
            timePeriod=new TimePeriod(container.timePeriod,ref lastId);
            normeto.opti.utilities.ValneVo.Add(ref container.timePeriod.subColl.list,timePeriod);
              timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
              timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.Equal;
              timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Ref;
              timePeriod.equalityOperator=PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
              timePeriod.targetPivot=PrineVex.EnumTypes.TargetPivot.EffectiveTime_End;
              timePeriod.type=PrineVex.EnumTypes.Type.DateTime;
              timePeriod.dataCond=bmiEncounterCodeSet(timePeriod,ref lastId);

          // Ordered alternatives: intervention orders from two value sets, each as its own OR
          // node.
          container2=new DataCondition(container,null,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
            container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                container3=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container3);
                  container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1584");
                container3=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionOrder,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container3);
                  container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
                  container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1579");

          // Performed alternatives: interventions from the same two value sets, plus a direct
          // encounter.
          container2=new DataCondition(container,null,ref lastId);
          normeto.opti.utilities.ValneVo.Add(ref container.subColl.list,container2);
            container2.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                container3=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container3);
                  container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
                  container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1584");
                container3=new DataCondition(container2,EnumTypes_CQM.DataType.InterventionPerformed,ref lastId);
                normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container3);
                  container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                  container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
                  container3.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1579");
              container3=new DataCondition(container2,EnumTypes_CQM.DataType.Encounter,ref lastId);
              normeto.opti.utilities.ValneVo.Add(ref container2.subColl.list,container3);
                container3.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
                container3.entryType=EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
                // The encounter code is built with the two-argument Code constructor, so unlike
                // the other inline codes it names no code-system OID or label here.
                container3.CodeRangeColl=new normeto.libs.CodeRangeCollection(new List<CodeRange>(new CodeRange[]{new CodeRange(new Code("Z51.5","Encounter for palliative care"))}));


        // Second alternative: an active diagnosis, typed Diagnosis directly on the container
        // rather than nested under an untyped one.
        container=new DataCondition(condRelation,EnumTypes_CQM.DataType.Diagnosis,ref lastId);
        normeto.opti.utilities.ValneVo.Add(ref condRelation.subColl.list,container);
        container.logicalOperator=PrineVex.EnumTypes.LogicalOperator.OR;
          container.entryType=EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
          // Uses During with Type.Date, so a diagnosis is compared by date only. Unlike the other
          // time periods in this class, it sets no targetPivot or dataCond.
          container.timePeriod=new TimePeriod(container,ref lastId);
            container.timePeriod.logicalOperator=PrineVex.EnumTypes.LogicalOperator.AND;
            container.timePeriod.pivotRange=PrineVex.EnumTypes.PivotRange.During;
            container.timePeriod.pivotDirection=PrineVex.EnumTypes.PivotDirection.Before;
            container.timePeriod.type=PrineVex.EnumTypes.Type.Date;
            // Diagnosis codes come from the value set with OID 2.16.840.1.113883.3.600.1.1623,
            // loaded through getCodeRangeCollFromSqlite like the other value-set lookups.
            container.CodeRangeColl=getCodeRangeCollFromSqlite("2.16.840.1.113883.3.600.1.1623");
      }
      // Returned after insertion, matching the other two portion builders.
      return condRelation;
    }
    #endregion
  }
}
