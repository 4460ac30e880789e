/*
 * Builds the fixed criteria tree for one quality measure, version 10 with the 2021 value-set
 * release, and gives callers clones of a single shared template. getMeasureSpec builds that
 * template once under a lock, then returns TemplateClone on every call, passing the lastId counter
 * by reference throughout. initLogic2 builds the initial population, denominator, numerator and
 * denominator exception in that order, adds a payer condition, and then reads the embedded spec
 * XML resource. Each portion is a root DataCondition inserted into dataConditionList, with child
 * conditions, time windows and value-set code ranges attached beneath it. The denominator reuses
 * the initial-population root it finds in that list, so it must be built second.
 */
using System;
using System.Linq;
using normeto.opti.utilities;
using static normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs.CQM {
    using static PrineVex.EnumTypes;
	/// <summary>
	/// Static state and overrides only; callers never receive the instance stored in measureSpec,
	/// just clones of it returned by getMeasureSpec.
	/// </summary>
	public class ClinicalQualityMeasureSpec_147v10: ClinicalQualityMeasureSpec {
		
		/// <summary>
		/// Double-checked setup flag: it is read once outside the lock as a fast path and again
		/// inside it, so only the first thread to enter measureSpec_lockObj builds the template.
		/// </summary>
		private static bool measureSpec_isInit = false;
		private static readonly object measureSpec_lockObj = new object();
		/// <summary>
		/// The one fully built template; it stays private and is only ever used as the source for
		/// TemplateClone.
		/// </summary>
		private static ClinicalQualityMeasureSpec_147v10 measureSpec = null;
		
		/// <summary>
		/// lastId is passed by reference into both initLogic and TemplateClone, so the caller sees
		/// any change either step makes to it. On the first call it passes through both the build
		/// and the clone; on later calls it passes only through the clone.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId) {
			if(!measureSpec_isInit) {
				lock(measureSpec_lockObj) {
					if(!measureSpec_isInit) {
						// The instance is assigned before initLogic runs, but the flag below is
						// still false, so no caller clones it from this point on.
						measureSpec = new ClinicalQualityMeasureSpec_147v10();
						measureSpec.initLogic(ref lastId);
						// The flag is set only after initLogic returns. If initLogic throws, the
						// flag stays false, and the next call builds a fresh instance instead of
						// cloning a partly built one.
						measureSpec_isInit = true;
					}
				}
			}
			
			// Every caller, including the one that triggered the build, gets a clone rather than
			// the template.
			return measureSpec.TemplateClone(ref lastId);
		}
		
		protected override ValueSet.Version getValueSetVersion() {
			// Value-set release that selects which lookups apply to this spec; it goes with the
			// version number returned by getVersion below.
			return ValueSet.Version.v2021;
		}
		
		/// <summary>
		/// initLogic2 copies this into the version field, so the two cannot disagree.
		/// </summary>
		protected override int getVersion() { return 10; }
		
		protected override string getSpecXmlStr() {
			// Resource text that initLogic2 passes to initFromSpecXml as its last setup step,
			// after every portion root is already in dataConditionList.
			return Files1.Properties.Resources.CMS147v10;
		}
		
		
		
		
		
		
		/// <summary>
		/// The order of the four builder calls matters. Each builder inserts its root into
		/// dataConditionList, and initLogic_denominator searches that list for the
		/// initial-population root. If the denominator ran first, there would be nothing to find.
		/// The builders' return values are ignored here because the list already holds their roots.
		/// </summary>
		public override void initLogic2(ref long lastId) {
			DataCondition rootDataCondition = null;

//			Measure
			measureType = MeasureType.eCqm;
			measure = ClinicalQualityMeasureType.Cqm147;
			// Measure identity is set before the portions are built, so it is already in place on
			// this instance while the child nodes are created.
			version = getVersion();

			initLogic_initialPopulation(ref lastId);
			initLogic_denominator(ref lastId);
			initLogic_numerator(ref lastId);
			// After this call all four portion roots are in dataConditionList. Only the payer
			// condition and the XML step remain.
			initLogic_denominatorException(ref lastId);

			// Payer condition: unlike the portion roots, it gets both a portion and a concrete
			// data type at creation, and it is given its own code range list directly instead of
			// through child nodes. No child nodes are attached to it here.
			rootDataCondition = new DataCondition(this, MeasurePortion.PatientCharacteristicPayer, DataType.PatientCharacteristicPayer, ref lastId);
			// InsertIntoSortedList places the node by CompareCqmPortionType, so dataConditionList
			// stays in that comparator's order. The denominator's lookup uses the same comparator.
			ValneVo.InsertIntoSortedList(ref dataConditionList, rootDataCondition, DataCondition.CompareCqmPortionType());
			rootDataCondition.entryType = QrdaCat1EntryType.PatientCharacteristicPayer;
			rootDataCondition.logicalOperator = LogicalOperator.OR;
			// A fresh override collection per node; the same standard and identifier pair is
			// repeated on each root that has one, rather than shared.
			rootDataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			rootDataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			// The identifier is passed to getCodeRangeCollFromSqlite, and its result becomes this
			// node's CodeRangeColl. Every such call in this file is a separate lookup, even when
			// an identifier repeats.
			rootDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");
			
//			init from xml file
			initFromSpecXml(getSpecXmlStr());
			
		}
		
		
		/// <summary>
		/// Builds an OR root carrying an age rule and three OR branches: one Encounter node whose
		/// fifteen untyped children each load one value set, and two Procedure nodes with one
		/// value-set child each. It returns the root, which is also already in dataConditionList.
		/// </summary>
		protected override DataCondition initLogic_initialPopulation(ref long lastId) {
			DataCondition rootDataCondition = null;
			DataCondition tempDataCondition = null;
			DataCondition subDataCondition = null;
			TimePeriod tempTimePeriod = null;
			rootDataCondition = new DataCondition(this, MeasurePortion.InitialPopulation, null, ref lastId);// when null, its a placeholder for a dataType later
			// The root enters the list before its children are attached. The list holds a
			// reference, so everything added to subColl afterwards is reachable through the list
			// entry.
			ValneVo.InsertIntoSortedList(ref dataConditionList, rootDataCondition, DataCondition.CompareCqmPortionType());
			rootDataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			rootDataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			// Same standard override as the other portion roots except the numerator and the
			// exception; the exception root gets none.
			rootDataCondition.logicalOperator = LogicalOperator.OR;
			
			
//			defining the age range
			rootDataCondition.ageTarget = new AgeTarget(rootDataCondition, ref lastId);
			// Age rule on the root: GreaterThan with monthValue 6. Its own TimePeriod holds two
			// anchor sub-periods, both over TargetEndToWholeTargetRange. The first pivots on
			// PivotStart to the LEFT with EqualTo; the second pivots on PivotEnd to the RIGHT.
			rootDataCondition.ageTarget.logicalOperator = LogicalOperator.OR;
			rootDataCondition.ageTarget.equalityOperator = EqualityOperator.GreaterThan;
			rootDataCondition.ageTarget.monthValue = 6;
			rootDataCondition.ageTarget.timePeriod = new TimePeriod(rootDataCondition.ageTarget, ref lastId);
			// This TimePeriod is a container; the actual bounds are the sub-periods added to its
			// subColl list below.
			rootDataCondition.ageTarget.timePeriod.logicalOperator = LogicalOperator.OR;
			// start time > [Patient Characteristic Birthdate.start time + 6 months]
			tempTimePeriod = new TimePeriod(rootDataCondition.ageTarget.timePeriod, ref lastId);
			// ValneVo.Add takes the list by reference, so each call passes the field itself
			// (subColl.list) rather than a local copy. Any replacement of the list then lands on
			// the node. Both DataCondition and TimePeriod nodes go into these Logic lists.
			ValneVo.Add<Logic>(ref rootDataCondition.ageTarget.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			// end time <= [Diagnosis End Date.start time]
			tempTimePeriod = new TimePeriod(rootDataCondition.ageTarget.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.ageTarget.timePeriod.subColl.list, tempTimePeriod);
			// This sub-period sets no equalityOperator, offset or timeType, so those keep whatever
			// the TimePeriod constructor leaves them as.
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotEnd;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
//			VisitOutpatient
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Encounter, ref lastId);
			// Encounter branch: the node has no code range of its own. Its codes come from the
			// fifteen children below, one value set per child. Its single TimePeriod is an anchor
			// over TargetStartToWholeTargetRange to the RIGHT, with no sub-periods.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempDataCondition.timePeriod.pivotDirection = PivotDirection.RIGHT;
			tempDataCondition.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempDataCondition.timePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			// Data type and QRDA entry type are separate settings on each node; here they are
			// Encounter and EncounterPerformed.
			tempDataCondition.entryType = QrdaCat1EntryType.EncounterPerformed;
			// Each child is created with a null data type, attached under the encounter node, set
			// to OR and given one value set. The variable is reused for the next child, so
			// afterwards only subColl keeps the earlier ones.
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1008");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1012");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1022");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");			
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1026");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1027");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1030");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1024");
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			// Last of the fifteen encounter children. To add or remove a value set, add or remove
			// one full create/add/OR/load group; a child left without CodeRangeColl would carry no
			// codes.
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
			
			
//			Hospital Visit
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Procedure, ref lastId);
			// First single-value-set branch. It is built the same way as the encounter branch,
			// including the same anchor time window, but is typed Procedure; its entryType is
			// EncounterPerformed, the same as the encounter branch.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;			
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempDataCondition.timePeriod.pivotDirection = PivotDirection.RIGHT;
			tempDataCondition.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempDataCondition.timePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempDataCondition.entryType = QrdaCat1EntryType.EncounterPerformed;
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			// The same identifier is loaded again for a Procedure node in the denominator; the two
			// lookups are independent.
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1083");

			
			
			
			
			//			EncounterInpatient
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Procedure, ref lastId);
			// Second single-value-set branch, identical in shape to the one above but with a
			// different value set. Its identifier also reappears in the denominator.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;			
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempDataCondition.timePeriod.pivotDirection = PivotDirection.RIGHT;
			tempDataCondition.timePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempDataCondition.timePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempDataCondition.entryType = QrdaCat1EntryType.EncounterPerformed;
			subDataCondition = new DataCondition(tempDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1084");
			// The returned root is the same object the denominator later re-parents and adds as
			// one of its children.
			return rootDataCondition;
		}
		
		/// <summary>
		/// Builds an OR root with two children: the existing initial-population root, and an AND
		/// group of three timed events (one Encounter, two Procedures). The initial population is
		/// linked by reference, not rebuilt, so the list entry and the denominator child are one
		/// object.
		/// </summary>
		protected override DataCondition initLogic_denominator(ref long lastId) {
			DataCondition rootDataCondition = null;
			DataCondition tempDataCondition = null;
			DataCondition subDataCondition = null;
			TimePeriod tempTimePeriod = null;
			DataCondition tempContainer = null;
			DataCondition dataConditionSearch = null;

			
			rootDataCondition = new DataCondition(this, MeasurePortion.Denominator, null, ref lastId);// when null, its a placeholder for a dataType later
			ValneVo.InsertIntoSortedList(ref dataConditionList, rootDataCondition, DataCondition.CompareCqmPortionType());
			rootDataCondition.logicalOperator = LogicalOperator.OR;
			rootDataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			// Same override pair as the initial-population root, added to this root's own fresh
			// collection.
			rootDataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			
			// A probe node with no owner, used only as the search key. It matches through
			// CompareCqmPortionType, the comparator used at insertion, so it finds the
			// InitialPopulation root inserted earlier. It is never added to the tree, though
			// lastId still passes through its constructor.
			dataConditionSearch = new DataCondition(null, MeasurePortion.InitialPopulation, null, false, ref lastId);
			tempContainer = ValneVo.SearchList_GetFirstMatching(dataConditionSearch, dataConditionList, DataCondition.CompareCqmPortionType());										
			// Re-parenting points the initial-population root at the denominator root. It also
			// stays in dataConditionList, so a later change to it shows through both paths.
			tempContainer.parent = rootDataCondition;
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempContainer);
			
			// Untyped AND container holding the three timed events. It is the only node in this
			// file set to AND; every other operator assigned here is OR.
			tempDataCondition = new DataCondition(rootDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.AND;
			subDataCondition = new DataCondition(tempDataCondition, DataType.Encounter, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.entryType = QrdaCat1EntryType.EncounterPerformed;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1252");
			// Encounter window: two anchor sub-periods, both offset 3 with TimeType.Months and
			// PivotStart. The first is TargetStartToWholeTargetRange, LEFT, EqualTo; the second is
			// TargetEndToWholeTargetRange, RIGHT, NotEqualTo. Each event below builds its own
			// copy, so a window change must be made in each.
			subDataCondition.timePeriod = new TimePeriod(subDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			// Offset 3 combined with TimeType.Months gives a three-month span for this bound. The
			// next sub-period repeats the 3 and Months, so the two bounds share one span length.
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			// Procedure event with entryType ProcedurePerformed. It reloads the identifier used by
			// the initial population's first Procedure branch.
			subDataCondition = new DataCondition(tempDataCondition, DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.entryType = QrdaCat1EntryType.ProcedurePerformed;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1083");
			// Same window as the encounter above, except that the end-side bound at
			// TargetEndToWholeTargetRange uses EqualTo rather than NotEqualTo.
			subDataCondition.timePeriod = new TimePeriod(subDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			// Procedure event that reloads the identifier from the initial population's second
			// Procedure branch.
			subDataCondition = new DataCondition(tempDataCondition, DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.subColl.list, subDataCondition);
			subDataCondition.logicalOperator = LogicalOperator.OR;
			subDataCondition.entryType = QrdaCat1EntryType.ProcedurePerformed;
			subDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1084");
			// Same window as the encounter event, including NotEqualTo on the end-side bound.
			subDataCondition.timePeriod = new TimePeriod(subDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(subDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetEndToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;

			
			
			// The returned root now owns the initial-population root as a child; initLogic2
			// ignores this return value.
			return rootDataCondition;
		}
		
		/// <summary>
		/// Builds a root with three OR children, each with its own code range and a two-bound
		/// window of 5 months. Unlike the other portion roots, this root's logicalOperator is not
		/// assigned here.
		/// </summary>
		protected override DataCondition initLogic_numerator(ref long lastId) {
			DataCondition rootDataCondition = null;
			DataCondition tempDataCondition = null;
			TimePeriod tempTimePeriod = null;
			rootDataCondition = new DataCondition(this, MeasurePortion.Numerator, null, ref lastId);// when null, its a placeholder for a dataType later
			// Inserted into the same sorted list; CompareCqmPortionType decides where the
			// Numerator portion lands relative to the others.
			ValneVo.InsertIntoSortedList(ref dataConditionList, rootDataCondition, DataCondition.CompareCqmPortionType());
			rootDataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			rootDataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));// not needed but just for clarification
		
			
//			Procedure, Order: High Intensity Statin Therapy
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.ProcedurePerformed;
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.402");
			// Window shape used by every numerator and exception event: both bounds use
			// TargetStartToWholeTargetRange and PivotStart with TimeType.Months. The LEFT bound is
			// EqualTo and the RIGHT bound is NotEqualTo. The offset here is 5; the last three
			// exception events use 3.
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;

			
//			Medication, Administered: High Intensity Statin Therapy
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Immunization, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.ImmunizationAdministered;
			// boolValueTarget is true here, while the exception portion's Immunization node sets
			// it to false.
			tempDataCondition.boolValueTarget = true;
			// This identifier is also loaded as a Diagnosis code range in the exception portion.
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1256");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;

			
			
			
			// Typed Procedure but recorded with entryType AssessmentPerformed; the data type and
			// the entry type are chosen independently.
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.AssessmentPerformed;
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1185");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			return rootDataCondition;
		}
		
		/// <summary>
		/// Builds a root with eight OR children. The first two are not-done events that carry a
		/// required value set and a reason subtree. They are followed by Diagnosis, Allergy,
		/// Diagnosis, Diagnosis, Allergy and Allergy events, each with ordinary code ranges. The
		/// first five children use 5-month windows and the last three use 3-month windows.
		/// </summary>
		protected override DataCondition initLogic_denominatorException(ref long lastId) {
			DataCondition rootDataCondition = null;
			DataCondition tempDataCondition = null;
			DataCondition subDataCondition = null;
			TimePeriod tempTimePeriod = null;
			DataMatch tempDataMatch = null;
			DataCondition tempContainer = null;
			// Unlike the other portion roots, this one gets a concrete data type,
			// MaculaExamPerformed, instead of the null placeholder, and it gets no standard
			// override collection.
			rootDataCondition = new DataCondition(this, MeasurePortion.DenominatorException, DataType.MaculaExamPerformed, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, rootDataCondition, DataCondition.CompareCqmPortionType());
			rootDataCondition.logicalOperator = LogicalOperator.OR;// used here because functions independently and doesnt requre DEM.DE

			
			
			
			
			
//			Procedure, Not Done: Procedure Not Done: Diabetic Retinal Screening
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Procedure, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.ProcedurePerformed;
			// Not-done event: requireNullflavor together with requiredValueSet names its value set
			// as a plain string. No CodeRangeColl is loaded for this node, and its reason codes
			// hang off codeMatch rather than subColl.
			tempDataCondition.requireNullflavor = true;
			tempDataCondition.requiredValueSet = "2.16.840.1.113883.3.526.3.402";
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			// code match condition
			tempDataMatch = new DataMatch(tempDataCondition, ref lastId);
			// The DataMatch is attached through codeMatch, not subColl. Both not-done events set
			// matchDataWrapId and addMatchingToTargetDataWrap to true.
			tempDataCondition.codeMatch = tempDataMatch;
			tempDataMatch.logicalOperator = LogicalOperator.OR;
			tempDataMatch.matchDataWrapId = true;
			tempDataMatch.addMatchingToTargetDataWrap = true;
			// it is the target code of the dataCondition(tempDataCondition) that we are extracting from the DataWrapper
			subDataCondition = new DataCondition(tempDataMatch, DataType.Reason, ref lastId);
			// The reason node's constructor parent is the DataMatch, and the node is stored only
			// as codeTrigger. It is added to no subColl, so walking subColl lists from the root
			// alone does not reach it.
			tempDataMatch.codeTrigger = subDataCondition;
			subDataCondition.logicalOperator = LogicalOperator.OR;// used here because functions independently and doesnt requre DEM.DE
			// entryType None, with standardSplit set, unlike every event node above; the actual
			// reason codes come from the four untyped children added next.
			subDataCondition.entryType = QrdaCat1EntryType.None;
			subDataCondition.standardSplit = true;
			
		
			
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			// Four reason value sets, identical in both not-done events. Each node loads its own
			// copies, so edits must be made in both lists.
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1009");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1255");

		

			
			
			
			
			
			
			
//			Medication, Not Administered: Fluorescein Angiography
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Immunization, ref lastId);
			// Second not-done event, typed Immunization, with its own required value set. Apart
			// from the false flag and the data type, it is built like the procedure event above.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.ImmunizationAdministered;
			tempDataCondition.boolValueTarget = false;
			tempDataCondition.requireNullflavor = true;
			tempDataCondition.requiredValueSet = "2.16.840.1.113883.3.526.3.1254";
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			// code match condition
			tempDataMatch = new DataMatch(tempDataCondition, ref lastId);
			tempDataCondition.codeMatch = tempDataMatch;
			tempDataMatch.logicalOperator = LogicalOperator.OR;
			tempDataMatch.matchDataWrapId = true;
			tempDataMatch.addMatchingToTargetDataWrap = true;
			// it is the target code of the dataCondition(tempDataCondition) that we are extracting from the DataWrapper
			subDataCondition = new DataCondition(tempDataMatch, DataType.Reason, ref lastId);
			tempDataMatch.codeTrigger = subDataCondition;
			subDataCondition.logicalOperator = LogicalOperator.OR;// used here because functions independently and doesnt requre DEM.DE
			// Copies the parent's flag as it stands now, which is false from the assignment above.
			// This is a one-time assignment, so a later change to the parent's boolValueTarget
			// does not reach the reason node; set the parent's flag before this line.
			subDataCondition.boolValueTarget = tempDataCondition.boolValueTarget;
			subDataCondition.entryType = QrdaCat1EntryType.None;
			subDataCondition.standardSplit = true;
			
					
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1007");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1008");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1009");
			tempContainer = new DataCondition(subDataCondition, null, ref lastId);
			ValneVo.Add<Logic>(ref subDataCondition.subColl.list, tempContainer);
			tempContainer.logicalOperator = LogicalOperator.OR;
			// Last reason value set for the immunization event, matching the fourth one of the
			// procedure event.
			tempContainer.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1255");
			

			
			
			
			
//			Diagnosis, Active: Ischemic Vascular Disease (IVD) or similar
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Diagnosis, ref lastId);
			// Ordinary event: typed Diagnosis with DiagnosisActive, a single loaded code range and
			// the 5-month window. It has no codeMatch and no required value set.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.DiagnosisActive;
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1253");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
//			Allergy, Intolerance: Statin Allergy OR Allergy, Intolerance
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Allergy, ref lastId);
			// Allergy event with AllergyIntolerance and one code range; it uses the same 5-month
			// window shape as the diagnosis above.
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.AllergyIntolerance;
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1537");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Diagnosis, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.DiagnosisActive;
			// Reloads the identifier used by the numerator's Immunization node, this time as a
			// Diagnosis code range.
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1256");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;			
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 5;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Diagnosis, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.DiagnosisActive;
			// This node and the two allergy events after it switch to offset 3 months while
			// keeping the same window shape as the earlier events.
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1257");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Allergy, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.AllergyIntolerance;
			// Reuses the identifier that is the first not-done event's requiredValueSet and the
			// numerator's first Procedure code range, here loaded as an Allergy code range.
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.402");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
			tempDataCondition = new DataCondition(rootDataCondition, DataType.Allergy, ref lastId);
			ValneVo.Add<Logic>(ref rootDataCondition.subColl.list, tempDataCondition);
			tempDataCondition.logicalOperator = LogicalOperator.OR;
			tempDataCondition.entryType = QrdaCat1EntryType.AllergyIntolerance;
			// Same identifier as the not-done immunization's requiredValueSet, here loaded as an
			// Allergy code range.
			tempDataCondition.CodeRangeColl = getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1254");
			tempDataCondition.timePeriod = new TimePeriod(tempDataCondition, ref lastId);
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.EqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.LEFT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			tempTimePeriod = new TimePeriod(tempDataCondition.timePeriod, ref lastId);
			ValneVo.Add<Logic>(ref tempDataCondition.timePeriod.subColl.list, tempTimePeriod);
			tempTimePeriod.logicalOperator = LogicalOperator.OR;
			tempTimePeriod.pivotRange = PivotRange.TargetStartToWholeTargetRange;
			tempTimePeriod.equalityOperator = EqualityOperator.NotEqualTo;
			tempTimePeriod.offset = 3;
			tempTimePeriod.timeType = TimeType.Months;
			tempTimePeriod.pivotDirection = PivotDirection.RIGHT;
			tempTimePeriod.targetPivot = TargetPivot.PivotStart;
			tempTimePeriod.type = PrineVex.EnumTypes.Type.Anchor;
			
			
			
			
			// The exception root is already in dataConditionList, so initLogic2 discards this
			// return like the others.
			return rootDataCondition;
		}
		
	}
	
}
