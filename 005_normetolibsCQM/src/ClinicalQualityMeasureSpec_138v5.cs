/*
 * Builds the rule tree for quality measure 138 version 5 (tobacco use screening and cessation) out
 * of DataCondition, TimePeriod and DataMatch nodes, each tied to value sets loaded from SQLite by
 * OID. The tree is built once, in initLogic2, on a single static instance guarded by a
 * double-checked lock, and every caller gets a TemplateClone of it. One id counter, lastId, is
 * passed by ref through every constructor, builder and clone so that all of them draw from the
 * same sequence. Portions are inserted into dataConditionList sorted by portion type, and the
 * initial population must be inserted before the denominator builder runs, because the denominator
 * finds it by searching that list.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs.CQM
{
    //138v5 Tobacco Use Screening and Cessation Intervention Quality Measure 
    //https://www.cms.gov/Medicare/Quality-Initiatives-Patient-Assessment-Instruments/PQRS/CategoryIMeasures.html
    public class ClinicalQualityMeasureSpec_138v5 : ClinicalQualityMeasureSpec
    {
        //Initializes measureSpec if measureSpec_isInit == false, and
        //then returns measureSpec after updating key ids to new unique id values
        //The updating to unique id values allows the same measureSpec to be used
        //without creating a new measureSpec multiple times in the same code base/project.
        static bool measureSpec_isInit = false;
        /// <summary>
        /// Lock object used only to serialize the first build of the shared template in
        /// getMeasureSpec.
        /// </summary>
        static readonly object measureSpec_lockObj = new object();
        /// <summary>
        /// Shared template, null until the first getMeasureSpec call builds it; callers never
        /// receive this instance, only clones of it.
        /// </summary>
        static ClinicalQualityMeasureSpec_138v5 measureSpec = null;

        /// <summary>
        /// Returns a spec for this measure, building the shared template on the first call. The
        /// lastId counter is consumed both by the one-time build and by the clone on every call, so
        /// the ids a caller holds after this returns continue from where the template and clone
        /// left them.
        /// </summary>
        public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
        {
            // The fast path skips the lock once the template exists.
            if ( !measureSpec_isInit)
            {
                // Only the first callers contend here; later calls pass the outer check and never
                // take the lock.
                lock( measureSpec_lockObj )
                {
                    // Rechecked inside the lock because another thread may have finished the build
                    // while this one waited; without it a second template would be built and
                    // overwrite the first.
                    if ( !measureSpec_isInit)
                    {
                        // The field is assigned before initLogic finishes, so the instance is only
                        // meaningful once the flag below is set.
                        measureSpec = new ClinicalQualityMeasureSpec_138v5();
                        measureSpec.initLogic(ref lastId);
                        // The flag is set only after initLogic returns, so if the build throws,
                        // the flag stays false and the next call starts over with a fresh
                        // instance.
                        measureSpec_isInit = true;
                    }
                }
            }
            // Every call, including the one that built the template, hands back a clone rather
            // than the cached instance, with the clone's ids drawn from lastId.
            return measureSpec.TemplateClone(ref lastId);
        }


        /// <summary>
        /// Version number for this spec; initLogic2 copies it into the version field.
        /// </summary>
        protected override int getVersion()
        {
            // Constant 5, matching the v5 in the class name and in the resource read by
            // getSpecXmlStr.
            return 5;
        }

        /// <summary>
        /// Returns the embedded spec text that initLogic2 passes to initFromSpecXml as its final
        /// step.
        /// </summary>
        protected override string getSpecXmlStr()
        {
            return Files1.Properties.Resources.CMS138v5_3;
        }


        /// <summary>
        /// Always true for this measure; the property has no setter and no state behind it.
        /// </summary>
        public override bool ONC_Certified { get { return true; } }


        /// <summary>
        /// Builds the whole tree in a fixed order: measure identity, then the initial population
        /// (age and encounter with its code groups), then the denominator, numerator and
        /// denominator exception, then the payer characteristic, and finally the spec text. The
        /// denominator step relies on the initial population already being in dataConditionList, so
        /// these steps must not be reordered. The nodes returned by the three portion builders are
        /// not used here; each builder inserts its own root.
        /// </summary>
        public override void initLogic2(ref long lastId)
        {
            // Two locals reused for every node below; after each assignment the old node is
            // reachable only through the tree it was added to.
            DataCondition dataCond=null, dataCond1 = null;
            
            // Identity fields are set before any condition is created, so the nodes built below
            // see a spec whose measure, type and version are already filled in.
            measureType=EnumTypes_CQM.MeasureType.eCqm;
            measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm138;
            version = getVersion();
            
            //initial population
            dataCond = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, ref lastId);
            // The initial population node is created with no owner, unlike the other portion
            // roots, which pass this. The sorted insert places it by portion type, so creation
            // order does not decide its place in the list.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            //mark data condition as eCQM only (will be excluded when MIPS is selected)
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // The MIPS override carries one OID, the same one used on the numerator, denominator
            // and payer roots and on the exception's diagnosis branch.
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add( new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99") );
            
            //sub-conditions
            dataCond1 = new DataCondition(dataCond, EnumTypes_CQM.DataType.BirthdayAtAge, ref lastId);
            // First AND child of the initial population: the age test.
            ValneVo.Add(ref dataCond.subColl.list, dataCond1);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond1.ageTarget = new AgeTarget(this, ref lastId);
            dataCond1.ageTarget.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond1.ageTarget.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThanOrEqualTo;
            // Together with GreaterThanOrEqualTo, a year value of 18 accepts a patient aged 18 or
            // older and rejects one aged 17.
            dataCond1.ageTarget.yearValue = 18;
            // This period's owner is the population node dataCond, not the age node dataCond1; it
            // is evaluated from the range, with type Before.
            dataCond1.ageTarget.timePeriod = new TimePeriod(dataCond, ref lastId);
            dataCond1.ageTarget.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromRange;
            dataCond1.ageTarget.timePeriod.type = PrineVex.EnumTypes.Type.Before;

            //TobaccoUse encounter during measurement period
            dataCond1 = new DataCondition(dataCond, null, EnumTypes_CQM.DataType.Procedure, ref lastId);
            // Second AND child: an encounter-performed entry matched by code, carrying its own
            // period (FromRange, Before), with the code groups added under it.
            ValneVo.Add(ref dataCond.subColl.list, dataCond1);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond1.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
            dataCond1.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            // Unlike the age period, this one is owned by the encounter node itself.
            dataCond1.timePeriod = new TimePeriod(dataCond1, ref lastId);
            dataCond1.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromRange;
            dataCond1.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            //initial population, diagnosis/eCQM case
            initLogic_initialPopulation_sub(dataCond1, ref lastId);




            //denominator logic
            initLogic_denominator(ref lastId);

            

            //numerator logic
            initLogic_numerator(ref lastId);



            //denominator exception logic
            initLogic_denominatorException(ref lastId);



            // The payer node is the last portion inserted, but the sorted insert places it by
            // portion type rather than by when it was created. Unlike the other roots, it is
            // created with both a portion and a data type.
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer,
                                            EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            //mark data condition as eCQM only (will be excluded when MIPS is selected)
            dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add( new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99") );
            // The payer's codes come from their own value set; none of the logic above uses this
            // collection.
            dataCond.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");


            // Runs last, after every portion built above is already in dataConditionList.
            initFromSpecXml(getSpecXmlStr());
        }

        /// <summary>
        /// Adds two OR groups under the encounter node. The first group holds ten value-set nodes
        /// and has a required matching count of 2; the second holds eight and has a count of 1.
        /// Every child in both groups is an OR node carrying exactly one code collection loaded by
        /// OID. The method is virtual, so a subclass can replace the groups while keeping the rest
        /// of initLogic2.
        /// </summary>
        protected virtual void initLogic_initialPopulation_sub(DataCondition parentDataCond, ref long lastId)
        {
            // Group node; it is reassigned when the second group starts.
            DataCondition dataCond1=null;
            // Child node, reassigned for each value set; each one stays reachable only through its
            // group's subColl.
            DataCondition dataCond2=null;
            // Holds the most recently loaded collection just long enough to assign it to the next
            // child.
            CodeRangeCollection codeRangeColl = null;


            // First group, owned by and appended to the encounter node.
            dataCond1 = new DataCondition(parentDataCond, null, ref lastId);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // Required matching count of 2 for this group, against 1 for the second; the two
            // groups are otherwise set up the same way.
            dataCond1.requiredMatchingCount = 2;
            ValneVo.Add(ref parentDataCond.subColl.list, dataCond1);

            // Each block from here repeats the same four steps: load the value set, create the
            // child under the group, mark it OR, assign the codes and append it. Adding a value
            // set means copying one block.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1492");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1245");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1529");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1020");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1011");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1496");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1141");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1285");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);


            // Second group, a sibling of the first under the same encounter node.
            dataCond1 = new DataCondition(parentDataCond, null, ref lastId);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // Count of 1 for this group of eight value sets.
            dataCond1.requiredMatchingCount = 1;
            ValneVo.Add(ref parentDataCond.subColl.list, dataCond1);

            // First of the eight value sets in the second group.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1048");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            
            // Last value set of the second group; the method ends once it is appended.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1530");
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
        }



        //numerator logic
        protected override DataCondition initLogic_numerator(ref long lastId)
        {
            // Builds the numerator under an AND root with two OR branches. The first branch pairs
            // a screening with a non-user finding and adds a negated tobacco-user node whose
            // periods are tied to that finding. The second branch pairs a screening with a
            // tobacco-user finding, adds a negated non-user node, and adds an AND group of three
            // cessation alternatives. dataCond3 keeps a reference to the node that a SameAs period
            // must point at, and tp1 keeps the last period built so it can be reused.
            DataCondition dataCond=null, dataCond1 = null, dataCond2 = null, dataCond3 = null, dataCond4 = null;
            CodeRangeCollection codeRangeColl = null;
            TimePeriod tp1 = null;
            // The root is created with this as owner and sorted into dataConditionList by portion
            // type.
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            //mark data condition as eCQM only (will be excluded when MIPS is selected)
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond.standOverrideValueSetColl.add( new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99") );

            // First OR branch under the numerator root.
            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            ValneVo.Add(ref dataCond.subColl.list, dataCond1);

            // The screening value set is loaded again for the second branch, so the two branches
            // hold separate loads of the same OID.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1278");
            //GENERAL Current every day smoker AND 0001F code
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoUseScreening, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond2.CodeRangeColl=codeRangeColl;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            // These period settings (WholeRange, LessThanOrEqualTo, offset 24, Hours, FromTarget,
            // High, Before) repeat on every timed numerator node and on the exception's screening
            // branch, so changing the window means editing every copy.
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset=24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            //TobaccoUse data requires 999 valueset for the data entry here to line up with the value
            //returned by the FHIR Observational Report. We can't use a 999 valueset because that could cause
            //false matches on codes. However, we can use specify only the QrdaCat1EntryType field in the
            //observational report to get the desired result.
            dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.RiskCategoryAssessment;
            // The code subtype goes with the risk-category entry type set just above it.
            dataCond2.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1189");
            //GENERAL Patient Reason:NOT indicated for tobacco use assessment medical reason AND 0001F code
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoNonUser, ref lastId);
            // Non-user node in the first branch, AND with the screening node.
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            dataCond2.CodeRangeColl=codeRangeColl;
            // Remembers the non-user node so the SameAs period on the negated user node below can
            // point at it.
            dataCond3=dataCond2;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset=24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            //TobaccoUse data requires 999 valueset for the data entry here to line up with the value
            //returned by the FHIR Observational Report. We can't use a 999 valueset because that could cause
            //false matches on codes. However, we can use specify only the QrdaCat1EntryType field in the
            //observational report to get the desired result.
            dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicObservationAssertion;
            dataCond2.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;


            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1170");
                //GENERAL - TOBACCO USER                

            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoUse, ref lastId);
            // The tobacco-user node is negated in this branch, and its entry type is set to None.
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND_NOT;
            dataCond2.CodeRangeColl=codeRangeColl;
            dataCond2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
            // A bare period used only as a container; its own settings are left at their defaults
            // and its two children carry the tests.
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);

            tp1 = new TimePeriod(dataCond2, ref lastId);
            tp1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tp1.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            tp1.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            tp1.offset=24;
            tp1.timeType = PrineVex.EnumTypes.TimeType.Hours;
            tp1.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            tp1.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            tp1.type = PrineVex.EnumTypes.Type.Before;
            // First child period: the same 24-hour window used on the screening node.
            ValneVo.Add(ref dataCond2.timePeriod.subColl.list, tp1);
            
            // Second child period: SameAs with EqualTo from the low end of the range, which leaves
            // no offset to compare.
            tp1 = new TimePeriod(dataCond2.timePeriod, ref lastId);
            tp1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tp1.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            tp1.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromRangeLow;
            tp1.equalityOperator = PrineVex.EnumTypes.EqualityOperator.EqualTo;
            tp1.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            tp1.type = PrineVex.EnumTypes.Type.SameAs;
            // Ties this period to the non-user node saved in dataCond3.
            tp1.dataCond = dataCond3;
            ValneVo.Add(ref dataCond2.timePeriod.subColl.list, tp1);
            
            // The negated user node is appended only after both of its periods exist, making it
            // the third child of the first branch.
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            
            // Second OR branch, a sibling of the first under the numerator root.
            dataCond1 = new DataCondition(dataCond, null, ref lastId);
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            ValneVo.Add(ref dataCond.subColl.list, dataCond1);
            

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1278");
            // Screening node for the second branch; it has the same code set, window and entry
            // type as in the first branch.
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoUseScreening, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond2.CodeRangeColl=codeRangeColl;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset = 24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            //People with Tobacco use assessment showing Current Every Day Smoker consistent with General Tobacco Use Population (below)
            dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.RiskCategoryAssessment;
            dataCond2.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);


            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1170");
                //GENERAL - TOBACCO USER                
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoUse, ref lastId);
            // In this branch the tobacco-user node is positive (AND) rather than negated.
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond2.CodeRangeColl=codeRangeColl;
            // dataCond3 now points at the user node, replacing the non-user reference, so the
            // SameAs periods built below compare against tobacco use.
            dataCond3=dataCond2;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset=24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            //TobaccoUse data requires 999 valueset for the data entry here to line up with the value
            //returned by the FHIR Observational Report. We can't use a 999 valueset because that could cause
            //false matches on codes. However, we can use specify only the QrdaCat1EntryType field in the
            //observational report to get the desired result.
            dataCond2.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicObservationAssertion;
            dataCond2.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
           
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1189");
                //GENERAL Patient Reason:NOT indicated for tobacco use assessment medical reason AND 0001F code
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoNonUser, ref lastId);
            // The non-user node is negated here, the mirror image of the first branch, and again
            // gets entry type None.
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND_NOT;
            dataCond2.CodeRangeColl=codeRangeColl;
            dataCond2.entryType=EnumTypes_CQM.QrdaCat1EntryType.None;
            // A container period again, with defaults; its two children are added below.
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);            

            //make sure that TobaccoNonUser is within 2 years before TobaccoUse                        
            tp1 = new TimePeriod(dataCond2.timePeriod, ref lastId);
            tp1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tp1.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            tp1.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            tp1.offset=24;
            tp1.timeType = PrineVex.EnumTypes.TimeType.Hours;
            tp1.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            tp1.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            tp1.type = PrineVex.EnumTypes.Type.Before;
            ValneVo.Add(ref dataCond2.timePeriod.subColl.list, tp1);

            // This SameAs period stays in tp1 after it is added here, and is added again to the
            // intervention group below.
            tp1 = new TimePeriod(dataCond2.timePeriod, ref lastId);
            tp1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            tp1.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            tp1.equalityOperator = PrineVex.EnumTypes.EqualityOperator.EqualTo;
            tp1.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromRangeLow;
            tp1.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            tp1.type = PrineVex.EnumTypes.Type.SameAs;
            tp1.dataCond = dataCond3; //all time so don't care about use time period that coincides with patient's communication time
            ValneVo.Add(ref dataCond2.timePeriod.subColl.list, tp1);
            
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);


            // Untyped AND node with no codes of its own; it groups the three cessation
            // alternatives and carries the shared window.
            dataCond2 = new DataCondition(dataCond1, null, ref lastId);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset=24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;

            //make sure that offered communication/medical reaon occurs before cessation device
            ValneVo.Add(ref dataCond2.timePeriod.subColl.list, tp1);
            // The period added just above is the same tp1 object built for the negated non-user
            // node, so one instance now sits in two period lists, both tied through dataCond3 to
            // the user node.
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.509");
            // Counseling alternative: an intervention-performed entry matched by code, OR with its
            // two medication siblings.
            dataCond4 = new DataCondition(dataCond2, EnumTypes_CQM.DataType.TobaccoUseCessationCounseling, ref lastId);
            dataCond4.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond4.CodeRangeColl=codeRangeColl;
            dataCond4.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed;
            dataCond4.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
            ValneVo.Add(ref dataCond2.subColl.list, dataCond4);


            // One value set serves both medication alternatives, but it is loaded separately for
            // each.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1190");
            // Active medication alternative; unlike counseling, it sets no entry subtype.
            dataCond4 = new DataCondition(dataCond2, EnumTypes_CQM.DataType.MedicationActive, ref lastId);
            dataCond4.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond4.CodeRangeColl=codeRangeColl;
            dataCond4.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationActive;
            ValneVo.Add(ref dataCond2.subColl.list, dataCond4);

            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1190");
            // Medication order alternative, using the same codes as the active medication node.
            dataCond4 = new DataCondition(dataCond2, EnumTypes_CQM.DataType.MedicationOrder, ref lastId);
            dataCond4.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            dataCond4.CodeRangeColl=codeRangeColl;
            dataCond4.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
            ValneVo.Add(ref dataCond2.subColl.list, dataCond4);
            // Returns the numerator root; initLogic2 discards it because the node is already in
            // dataConditionList.
            return dataCond;
        }

        //denominator logic
        protected override DataCondition initLogic_denominator(ref long lastId)
        {
            // dataCond1 serves only as a search key and dataCond2 receives the found initial
            // population.
            DataCondition dataCond=null, dataCond1 = null, dataCond2 = null;
            //dataCond=PopulationCriteriaRef
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
            // The denominator root is created with this as owner and inserted by portion type.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            //mark data condition as eCQM only (will be excluded when MIPS is selected)
            dataCond.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            // The same MIPS override OID used on the other portion roots.
            dataCond.standOverrideValueSetColl.add( new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99") );
            // AND root whose only child is the initial population.
            dataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            // Probe node used only for the search below; it is never inserted into
            // dataConditionList or any subColl.
            dataCond1 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
            // Finds the first list entry whose portion type compares equal to the probe's. This
            // only works because initLogic2 builds and inserts the initial population before
            // calling this method.
            dataCond2 = ValneVo.SearchList_GetFirstMatching(dataCond1, dataConditionList, DataCondition.CompareCqmPortionType());
            //reference to initial population defined above
            dataCond2.parent = dataCond;           
            // The initial population node is now both an entry in dataConditionList and a child of
            // the denominator, with its parent set to the denominator.
            ValneVo.Add(ref dataCond.subColl.list, dataCond2);
            

            // Returns the denominator root; initLogic2 does not use it.
            return dataCond;
        }

        //denominator exception logic
        protected override DataCondition initLogic_denominatorException(ref long lastId)
        {
            // dataCond1 is an alias of the root, and dataCond2 and dataCond3 are reused for each
            // branch and child.
            DataCondition dataCond=null, dataCond1 = null, dataCond2 = null, dataCond3 = null;
            CodeRangeCollection codeRangeColl = null;
            
            dataCond = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorException, null, ref lastId);
            // Sorted into dataConditionList by portion type; unlike the other roots, this one
            // carries no MIPS override.
            ValneVo.InsertIntoSortedList(ref dataConditionList, dataCond, DataCondition.CompareCqmPortionType());
            // The alias makes the exception root itself the OR node that the branches hang from.
            dataCond1 = dataCond;
            dataCond1.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // Diagnosis branch; the MIPS override is placed on this branch instead of on the root.
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.Diagnosis, ref lastId);
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            //mark data condition as eCQM only (will be excluded when MIPS is selected)
            dataCond2.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
            dataCond2.standOverrideValueSetColl.add( new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99") );
            // Active-diagnosis entries; the timing and codes are set on the two children below.
            dataCond2.entryType=EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive;
            // First child: AND, with a GreaterThan window over the whole range and no offset set.
            dataCond3 = new DataCondition(dataCond2, null, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond3.timePeriod = new TimePeriod(dataCond3, ref lastId);
            dataCond3.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond3.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
            dataCond3.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond3.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond3.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            // The collection is loaded once and assigned to both children, so they share the same
            // object.
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1259");
            dataCond3.CodeRangeColl=codeRangeColl;
            // Second child: the same settings and codes as the first, negated with AND_NOT and
            // using PossibleRange instead of WholeRange.
            dataCond3 = new DataCondition(dataCond2, null, ref lastId);
            ValneVo.Add(ref dataCond2.subColl.list, dataCond3);
            dataCond3.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND_NOT;
            dataCond3.timePeriod = new TimePeriod(dataCond3, ref lastId);
            dataCond3.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.PossibleRange;
            dataCond3.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.GreaterThan;
            dataCond3.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond3.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond3.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            dataCond3.CodeRangeColl=codeRangeColl;
            

            //TobaccoUseScreeningNotDone
            dataCond2 = new DataCondition(dataCond1, EnumTypes_CQM.DataType.TobaccoUseScreening, ref lastId);
            // Screening-not-done branch, OR with the diagnosis branch under the root.
            ValneVo.Add(ref dataCond1.subColl.list, dataCond2);
            dataCond2.logicalOperator = PrineVex.EnumTypes.LogicalOperator.OR;
            // The same risk-category entry type as the numerator's screening nodes; the false
            // boolean target below is what sets this branch apart.
            dataCond2.entryType=EnumTypes_CQM.QrdaCat1EntryType.RiskCategoryAssessment;
            dataCond2.boolValueTarget=false;//this is used to trigger SNOMED CT(R) codes for No tobacco use screening
            // The same 24-hour window settings as on the numerator's timed nodes.
            dataCond2.timePeriod = new TimePeriod(dataCond2, ref lastId);
            dataCond2.timePeriod.pivotRange = PrineVex.EnumTypes.PivotRange.WholeRange;
            dataCond2.timePeriod.equalityOperator = PrineVex.EnumTypes.EqualityOperator.LessThanOrEqualTo;
            dataCond2.timePeriod.offset=24;
            dataCond2.timePeriod.timeType = PrineVex.EnumTypes.TimeType.Hours;
            dataCond2.timePeriod.pivotDirection = PrineVex.EnumTypes.PivotDirection.FromTarget;
            dataCond2.timePeriod.targetPivot = PrineVex.EnumTypes.TargetPivot.High;
            dataCond2.timePeriod.type = PrineVex.EnumTypes.Type.Before;
            
            //condition here requiring an entry for No tobacco use screening (no entryType)
            //if this passes then the code on codeMatch is replaced with New Code 2.16.840.1.113883.3.526.3.1007
            dataCond2.codeMatch = new DataMatch(dataCond2, ref lastId);
            // The code match is owned by the screening branch and has both data-wrap flags set to
            // true.
            dataCond2.codeMatch.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            dataCond2.codeMatch.matchDataWrapId = true;
            dataCond2.codeMatch.addMatchingToTargetDataWrap = true;
            // The trigger condition is owned by the code match and is reachable only through
            // codeTrigger; it is never added to any subColl.
            dataCond3 = new DataCondition(dataCond2.codeMatch, EnumTypes_CQM.DataType.ReasonTobaccoUseScreeningNotDone, ref lastId);
            dataCond2.codeMatch.codeTrigger = dataCond3;
            dataCond3.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
            // Entry type None, so only the trigger's codes constrain what it matches.
            dataCond3.entryType = EnumTypes_CQM.QrdaCat1EntryType.None;            
            codeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
            dataCond3.CodeRangeColl=codeRangeColl;


            // Returns the exception root; initLogic2 discards it because the node is already in
            // dataConditionList.
            return dataCond;
        }


    } //class ClinicalQualityMeasureSpec_138v5
} //package
