/*
 * Builds the condition tree for version 5 of measure 122 and gives callers clones of one cached
 * template. getMeasureSpec creates one instance on the first call, runs initLogic on it under a
 * lock, and returns TemplateClone of it on every call. initLogic2 adds the initial population,
 * denominator, numerator, denominator exclusion and a payer condition to dataConditionList in that
 * order, then reads the embedded spec XML. The denominator reuses the initial population node it
 * finds in that list, so the initial population has to be built first. Every constructor and init
 * step takes lastId by reference, so each step sees the value the previous one left.
 */
using System;
using System.Data.SqlClient;
using static normeto.libs.CQM.ValueSet;


using normeto.opti.utilities;


namespace normeto.libs.CQM
{
    /// <summary>
    /// The protected init steps are virtual overrides, so a subclass can replace one population
    /// while keeping the order set in initLogic2. Here the denominator exclusion step returns null.
    /// </summary>
    public class ClinicalQualityMeasureSpec_122v5 : ClinicalQualityMeasureSpec
    {
        /// <summary>
        /// Set only after initLogic has finished on the cached instance. It is read outside the
        /// lock, so every call after the first skips locking.
        /// </summary>
        private static bool measureSpec_isInit = false;
        private static readonly object measureSpec_lockObj = new Object();
        /// <summary>
        /// Static fields belong to the class that declares them, so a subclass needs its own set of
        /// three to cache a separate template.
        /// </summary>
        private static ClinicalQualityMeasureSpec_122v5 measureSpec = null;

        /// <summary>
        /// lastId is used to build the template on the first call and is passed to TemplateClone on
        /// every call.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {            
            if (!measureSpec_isInit)
            {
                lock (measureSpec_lockObj)
                {
                    // Checked again inside the lock because another thread may have finished the
                    // build while this one waited. Without this check a second template would
                    // replace the first.
                    if (!measureSpec_isInit)
                    {
                        measureSpec = new ClinicalQualityMeasureSpec_122v5();
                        measureSpec.initLogic(ref lastId);
                        measureSpec_isInit = true;
                    }
                }
            }
            // Callers receive what TemplateClone returns, not the cached template object itself.
            return measureSpec.TemplateClone( ref lastId);
        }

        protected override int getVersion()
        {
            return 5;
        }

        protected override string getSpecXmlStr()
        {

            // Embedded resource text, passed to initFromSpecXml at the end of initLogic2.
            return Files1.Properties.Resources.CMS122v5_2;
        }

        public override void initLogic2(ref long lastId)
        {
            this.measureType = EnumTypes_CQM.MeasureType.eCqm;
            this.measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm122;
            // getVersion is a virtual call, so a subclass's override decides the stored version.
            this.version = getVersion();

            /// init overal populations Logic in order of performance
            initLogic_initialPopulation(ref lastId);
            // Must come after the initial population, because initLogic_denominator searches
            // dataConditionList for that node. With the order swapped, the search would not find
            // it.
            initLogic_denominator(ref lastId);            
            initLogic_numerator(ref lastId);
            // The returned node is discarded, since each step inserts its own root into
            // dataConditionList. In this class the step returns null and adds nothing.
            initLogic_denominatorExclusion(ref lastId);

            // The payer condition is built inline rather than in a virtual step, so subclasses
            // inherit it unchanged.
            DataCondition payerCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            // Inserted with the CompareCqmPortionType comparer, so dataConditionList stays ordered
            // by portion whatever the insertion order.
            ValneVo.InsertIntoSortedList(ref dataConditionList, payerCond, DataCondition.CompareCqmPortionType());

            payerCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            payerCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            payerCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // Alternative value set OID used under the MIPS standard. The same override recurs on
            // several conditions below.
            payerCond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            payerCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");

            // Runs last, after every population root is already in dataConditionList.
            initFromSpecXml(getSpecXmlStr());
        }


        /// <summary>
        /// The root is created with a null parent. initLogic_denominator later sets its parent to
        /// the denominator node, while the root also stays in dataConditionList. Its three children
        /// are combined with AND: an age condition, a diagnosis and an encounter group.
        /// </summary>
        protected override DataCondition initLogic_initialPopulation( ref long lastId)
        {
            DataCondition cond, condCopy;
            AgeTarget condNew;

            cond = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, cond, DataCondition.CompareCqmPortionType());


            condCopy = new DataCondition(cond, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy);
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Container for the two child AgeTargets below, which set the lower and upper bounds.
            condCopy.ageTarget = new AgeTarget(this, ref lastId);

            // Lower bound of at least 18 years. Together with the upper bound, ages 18 through 74
            // pass. An age of 17 fails here and 75 fails the LessThan bound.
            condNew = new AgeTarget(condCopy.ageTarget,ref lastId); 
            condNew.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            condNew.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            condNew.yearValue = 18;
            // Pivot direction Before against the measure period, with no pivotRange set, unlike
            // the upper bound.
            condNew.timePeriod = new TimePeriod(condNew,ref lastId);
            condNew.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condNew.timePeriod.type = PrineVex.EnumTypes.Type.Measure;
            ValneVo.Add(ref condCopy.ageTarget.subColl.list, condNew);

            // Upper bound of under 75 years. Its time period is anchored on PivotStart with a
            // GreaterThan comparison.
            condNew = new AgeTarget(condCopy.ageTarget, ref lastId); 

            condNew.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            condNew.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThan;
            condNew.yearValue = 75;
            condNew.timePeriod = new TimePeriod(condNew,ref lastId);
            condNew.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.Anchor;
            condNew.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.After;
            condNew.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.PivotStart;
            condNew.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
            condNew.timePeriod.type = PrineVex.EnumTypes.Type.Measure;
            ValneVo.Add(ref condCopy.ageTarget.subColl.list, condNew);

            // Diagnosis child that must fall in the standard measure pivot range. It uses
            // entrySubType Value, while the procedure child below uses Code.
            condCopy = new DataCondition(this, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy );
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            condCopy.timePeriod = new TimePeriod(condCopy,ref lastId);
            condCopy.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.StandardMeasure;
            condCopy.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy.timePeriod.type = PrineVex.EnumTypes.Type.Measure;

            // Its own code set is loaded here by OID. The procedure child below carries none
            // directly.
            condCopy.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.103.12.1001");
            condCopy.entryType = EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            condCopy.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            condCopy.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            condCopy.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Value;


            //procedure performed code
            condCopy = new DataCondition(this, EnumTypes_CQM.DataType.Procedure, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy);
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            condCopy.timePeriod = new TimePeriod(condCopy,ref lastId);
            condCopy.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy.timePeriod.type = PrineVex.EnumTypes.Type.Measure;


            // This node has no code set of its own. Its code sets come from the OR children that
            // initLogic_initialPopulation_encounterSub adds.
            condCopy.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            condCopy.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            condCopy.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            condCopy.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            // Called after this node's fields are set. A subclass can override it to change the
            // encounter code sets.
            initLogic_initialPopulation_encounterSub(condCopy,ref lastId);                        


            return cond;
        }

        /// <summary>
        /// The denominator adds no criteria of its own; its only child is the existing initial
        /// population node.
        /// </summary>
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            DataCondition cond, condCopy, condFind;

            cond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, cond, DataCondition.CompareCqmPortionType());
            cond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            // Probe node used only as the search key for CompareCqmPortionType; it is never
            // inserted into any list.
            condCopy = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            condFind = ValneVo.SearchList_GetFirstMatching(condCopy, dataConditionList, DataCondition.CompareCqmPortionType());
            // Re-parents the shared node, so the same object is now both a top-level entry in
            // dataConditionList and a child of the denominator.
            condFind.parent = cond;
            ValneVo.Add(ref cond.subColl.list, condFind); // add initial pop data coditions

            return cond;
        }



        /// <summary>
        /// The numerator root combines three groups with AND, and each group is marked OR. Group
        /// one matches a LabTest whose linked LabResult is above target, or an HbA1c result above
        /// target. Groups two and three use LeftOnly operators and have no value threshold.
        /// </summary>
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Compared with GreaterThan below, so a result of exactly 9 does not match and 9.1
            // does.
            int target = 9;
            DataCondition cond, condCopy, condCopy2, codeTrigger;
            CodeRangeCollection vs = null;

            cond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, cond, DataCondition.CompareCqmPortionType());
            cond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            cond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            cond.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));

            // Loaded once and reused as the code set for every lab condition and trigger in this
            // method.
            vs = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.198.12.1013");
            condCopy = new DataCondition(cond,  null, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy);
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            //glucose lab test performed
            condCopy2 = new DataCondition(condCopy, EnumTypes_CQM.DataType.LabTest, ref lastId);
            ValneVo.Add(ref condCopy.subColl.list, condCopy2);
            condCopy2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed;
            condCopy2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // Occurrance First is set on the LabTest conditions of the first two groups; the third
            // group leaves it unset.
            condCopy2.occurrance = PrineVex.EnumTypes.Occurrance.First;            
            condCopy2.CodeRangeColl = vs;

            //high glucose blood
            condCopy2.codeMatch = new DataMatch(condCopy2,ref lastId); 
            condCopy2.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;            
            condCopy2.codeMatch.matchDataWrapId = true;
            condCopy2.codeMatch.addMatchingToTargetDataWrap = true;

            // The trigger's parent is the DataMatch. It is reached only through codeTrigger and is
            // not added to any subColl list.
            codeTrigger = new DataCondition(condCopy2.codeMatch, EnumTypes_CQM.DataType.LabResult, ref lastId);
            condCopy2.codeMatch.codeTrigger = codeTrigger; 
            codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            codeTrigger.CodeRangeColl = vs;

            // The threshold sits on the trigger, so it is the linked LabResult's value that must
            // exceed target.
            codeTrigger.valueCondition = new ValueCondition(codeTrigger,ref lastId);
            codeTrigger.valueCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            codeTrigger.valueCondition.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
            codeTrigger.valueCondition.targetValue = target;

            codeTrigger.timePeriod = new TimePeriod(codeTrigger,ref lastId);
            codeTrigger.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            codeTrigger.timePeriod.type = PrineVex.EnumTypes.Type.Measure;


            // Second alternative in group one. The threshold is on this condition's own value, and
            // there is no DataMatch.
            condCopy2 = new DataCondition(condCopy, EnumTypes_CQM.DataType.HbA1cLabTestResult, ref lastId);
            ValneVo.Add(ref condCopy.subColl.list, condCopy2);

            condCopy2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed;
            condCopy2.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            condCopy2.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            condCopy2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condCopy2.occurrance = PrineVex.EnumTypes.Occurrance.First;
            condCopy2.CodeRangeColl = vs;

            condCopy2.valueCondition = new ValueCondition(condCopy2, ref lastId);
            condCopy2.valueCondition.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            condCopy2.valueCondition.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
            condCopy2.valueCondition.targetValue = target;

            condCopy2.timePeriod = new TimePeriod(condCopy2,ref lastId);
            condCopy2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy2.timePeriod.type = PrineVex.EnumTypes.Type.Measure;


            //random glucose lab test performed

            condCopy = new DataCondition(cond,  null, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy);
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            condCopy2 = new DataCondition(condCopy, EnumTypes_CQM.DataType.LabTest, ref lastId);
            ValneVo.Add(ref condCopy.subColl.list, condCopy2);
            condCopy2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed;
            condCopy2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            condCopy2.occurrance = PrineVex.EnumTypes.Occurrance.First;
            condCopy2.timePeriod = new TimePeriod(condCopy2,ref lastId);
            condCopy2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy2.timePeriod.type = PrineVex.EnumTypes.Type.Measure;
            condCopy2.CodeRangeColl = vs;
            
            // Same shape as group one's match but with LogicalOperator LeftOnly, and its trigger
            // has no value condition or time period.
            condCopy2.codeMatch = new DataMatch(condCopy2,ref lastId); 
            condCopy2.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.LeftOnly;            
            condCopy2.codeMatch.matchDataWrapId = true;
            condCopy2.codeMatch.addMatchingToTargetDataWrap  = true;

            codeTrigger = new DataCondition(condCopy2.codeMatch, EnumTypes_CQM.DataType.LabResult, ref lastId);
            condCopy2.codeMatch.codeTrigger = codeTrigger;
            codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;
            codeTrigger.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            codeTrigger.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
            codeTrigger.CodeRangeColl = vs;


            // Third group: the LabTest and HbA1c conditions are both LeftOnly, with no occurrance,
            // DataMatch or value threshold.
            condCopy = new DataCondition(cond, null, ref lastId);
            ValneVo.Add(ref cond.subColl.list, condCopy);
            condCopy.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;

            condCopy2 = new DataCondition(condCopy, EnumTypes_CQM.DataType.LabTest, ref lastId);
            ValneVo.Add(ref condCopy.subColl.list, condCopy2);
            condCopy2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed;
            condCopy2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.LeftOnly;
            condCopy2.timePeriod = new TimePeriod(condCopy2,ref lastId);
            condCopy2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy2.timePeriod.type = PrineVex.EnumTypes.Type.Measure;
            condCopy2.CodeRangeColl = vs;



            //HbA1c         

            condCopy2 = new DataCondition(condCopy, EnumTypes_CQM.DataType.HbA1cLabTestResult, ref lastId);
            ValneVo.Add(ref condCopy.subColl.list, condCopy2);
            condCopy2.entryType = EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed;
            condCopy2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.LeftOnly;
            condCopy2.timePeriod = new TimePeriod(condCopy2, ref lastId);
            condCopy2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.Before;
            condCopy2.timePeriod.type = PrineVex.EnumTypes.Type.Measure;
            condCopy2.CodeRangeColl = vs;





            return cond;
        }

        /// <summary>
        /// Adds six OR alternatives under the given node. Each is a condition with no data type
        /// that carries one code set loaded by OID. Each child is fully set up before it is added
        /// to the parent's list.
        /// </summary>
        protected virtual void initLogic_initialPopulation_encounterSub(DataCondition parentDataCond, ref long lastId)
        {
 
            CodeRangeCollection codeRangeColl;
            //Emergency Department Visit
            DataCondition child;
            // Each child gets its own freshly loaded collection; no code set is shared between the
            // six.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            child = new DataCondition(parentDataCond,null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);

            //Emergency Department Visit Using ICD9
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            child = new DataCondition(parentDataCond, null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);

            //Encounter Inpatient
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            child = new DataCondition(parentDataCond, null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);

            //Encounter Inpatient using ICD9
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            child = new DataCondition(parentDataCond, null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);

            //Office Visit
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            child = new DataCondition(parentDataCond, null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);

            //CDC using ICD9
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            child = new DataCondition(parentDataCond, null, ref lastId);
            child.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            child.CodeRangeColl = codeRangeColl;
            ValneVo.Add(ref parentDataCond.subColl.list, child);


        }

        /// <summary>
        /// No exclusion for this version. Nothing is inserted into dataConditionList, and
        /// initLogic2 ignores the returned null.
        /// </summary>
        protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
        {
            return null;
        }
        // Constructors (1) 
        public ClinicalQualityMeasureSpec_122v5() { }
    }
}
