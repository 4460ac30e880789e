/*
 * Builds the criteria tree for one eCQM measure spec: measure Cqm156, version 9, value sets v2021.
 * The tree is made of nested DataCondition, TimePeriod, AgeTarget and DataMatch objects, and the
 * embedded spec XML is loaded after it. getMeasureSpec builds one shared instance under a lock on
 * first use and gives every caller the result of TemplateClone on it. initLogic2 drives the build:
 * it fills the initial population, denominator, numerator and denominator exclusion in that order,
 * adds a payer condition, and finishes with initFromSpecXml. Each top-level portion goes into the
 * inherited dataConditionList at the position the portion comparer gives, and child conditions
 * hang off subColl lists. One lastId counter is passed by reference through every node constructor
 * in the tree.
 */
using System;


using normeto.libs;
using normeto.opti.utilities;
using PrineVex;

using Itenso.TimePeriod;

namespace normeto.libs.CQM
{
	/// <summary>
	/// Spec subclass whose overrides supply the measure type, version, value-set version and XML
	/// resource, and whose initLogic_ methods build the condition tree. The numerator helpers are
	/// virtual, so a subclass can replace one branch of the tree without rebuilding the rest.
	/// </summary>
	public class ClinicalQualityMeasureSpec_156v9 : ClinicalQualityMeasureSpec
	{
		/// <summary>
		/// Becomes true only after initLogic has returned; if initLogic throws, it stays false and
		/// the next call starts over with a fresh instance.
		/// </summary>
		private static bool measureSpec_isInit = false;
		/// <summary>
		/// Guards the first build, so concurrent first callers create only one instance.
		/// </summary>
		private static readonly object measureSpec_lockObj = new object();
		/// <summary>
		/// The shared, fully built template; callers receive what TemplateClone returns for it.
		/// </summary>
		private static ClinicalQualityMeasureSpec_156v9 measureSpec = null;

		/// <summary>
		/// Double-checked lazy init: the unlocked test lets later calls skip the lock, and the
		/// second test inside the lock stops a thread that was waiting on the lock from building a
		/// second instance. lastId goes into the first build and then into TemplateClone on every
		/// call, so the caller's counter is threaded through both steps.
		/// </summary>
		public static ClinicalQualityMeasureSpec getMeasureSpec(ref long lastId)
		{
			if (!measureSpec_isInit)
			{
				lock (measureSpec_lockObj)
				{
					if (!measureSpec_isInit)
					{
						measureSpec = new ClinicalQualityMeasureSpec_156v9();
						measureSpec.initLogic(ref lastId);
						measureSpec_isInit = true;
					}
				}
			}
			// Every call, the first one included, returns TemplateClone's result and never
			// measureSpec itself.
			return measureSpec.TemplateClone(ref lastId);
		}

		#region Overrides

		protected override ValueSet.Version getValueSetVersion() { return ValueSet.Version.v2021; } //MIPS

		protected override int getVersion() { return 9; }

		protected override string getSpecXmlStr()
		{
			// The XML text comes from an embedded resource and is parsed by initFromSpecXml at the
			// very end of initLogic2.
			return Files1.Properties.Resources.CMS156v9;
		}

		/// <summary>
		/// Sets the identity fields first, then builds the portions. Order matters:
		/// initLogic_denominator searches dataConditionList for the initial population condition,
		/// so initLogic_initialPopulation must run before it. The four builders' return values are
		/// ignored here because each builder inserts its own top-level condition into
		/// dataConditionList. initFromSpecXml runs last, after the whole tree exists.
		/// </summary>
		public override void initLogic2(ref long lastId)
		{
			this.measureType = EnumTypes_CQM.MeasureType.eCqm;
			this.measure = EnumTypes_CQM.ClinicalQualityMeasureType.Cqm156;
			// getVersion returns the int 9, which is stored as the double 9.0.
			this.version = (Convert.ToDouble(getVersion()));

			DataCondition dataCondition = null;

			this.initLogic_initialPopulation(ref lastId);
			this.initLogic_denominator(ref lastId);
			this.initLogic_numerator(ref lastId);
			this.initLogic_denominatorExclusion(ref lastId);

			//p
			dataCondition = new DataCondition(this, EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer, EnumTypes_CQM.DataType.PatientCharacteristicPayer, ref lastId);
			// The payer condition is a top-level entry in dataConditionList like the four
			// portions, placed by the same portion comparer.
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondition, DataCondition.CompareCqmPortionType());
			//e
			dataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer;
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.AND;
			dataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			// The payer has no children; its codes come directly from this one lookup, unlike the
			// initial population, which spreads its codes over nine sub-conditions.
			dataCondition.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.114222.4.11.3591");
		//init xml
			this.initFromSpecXml(this.getSpecXmlStr());
		}

		#endregion

		#region .initLogic() Specifics

		/// <summary>
		/// Builds the initial population: one Encounter condition with an age target, its own time
		/// period and nine code-range children. The parent carries AND, while each child carries
		/// None and its own value-set lookup. Returns the encounter condition, which is the same
		/// object already in dataConditionList.
		/// </summary>
		protected override DataCondition initLogic_initialPopulation(ref long lastId)
		{
			DataCondition dataCondition = null;
			DataCondition dataCondition2 = null;
			TimePeriod timePeriod = null;

			//p
			dataCondition = new DataCondition(this, EnumTypes_CQM.MeasurePortion.InitialPopulation, EnumTypes_CQM.DataType.Encounter, ref lastId);
			// Inserted before its fields are set; the list holds the reference, so every
			// assignment below is still seen through dataConditionList.
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondition, DataCondition.CompareCqmPortionType());
			//e
			dataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			// The same MIPS override OID is given to each of the five top-level conditions built
			// in this file; nested children get none.
			dataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.AND;
			//ageTarget
			dataCondition.ageTarget = new AgeTarget(dataCondition, ref lastId);
			//e
			dataCondition.ageTarget.logicalOperator = EnumTypes.LogicalOperator.AND;
			dataCondition.ageTarget.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
			// yearValue is an int?, so 65 is wrapped; the age target compares with EqualTo against
			// 65, and its time period below holds two sub-periods.
			dataCondition.ageTarget.yearValue = new int?(65);
			//timePeriod
			dataCondition.ageTarget.timePeriod = new TimePeriod(dataCondition.ageTarget, ref lastId);
			//e
			dataCondition.ageTarget.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
			//tp
			timePeriod = new TimePeriod(dataCondition.ageTarget.timePeriod, ref lastId);
			// First sub-period: RIGHT_PIVOT with LessThanOrEqualTo, with no pivot range, target
			// pivot or type.
			ValneVo.Add(ref dataCondition.ageTarget.timePeriod.subColl.list, timePeriod);
			//e
			timePeriod.logicalOperator = EnumTypes.LogicalOperator.None;
			timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			timePeriod.pivotDirection = EnumTypes.PivotDirection.RIGHT_PIVOT;
			timePeriod.equalityOperator = EnumTypes.EqualityOperator.LessThanOrEqualTo;
			timePeriod.targetPivot = EnumTypes.TargetPivot.NONE;
			timePeriod.type = EnumTypes.Type.NONE;
			//tp
			timePeriod = new TimePeriod(dataCondition.ageTarget.timePeriod, ref lastId);
			// The second sub-period sets no equality operator and leaves its pivot direction at
			// NONE, unlike the first.
			ValneVo.Add(ref dataCondition.ageTarget.timePeriod.subColl.list, timePeriod);
			//p
			timePeriod.logicalOperator = EnumTypes.LogicalOperator.None;
			timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			timePeriod.pivotDirection = EnumTypes.PivotDirection.NONE;
			timePeriod.targetPivot = EnumTypes.TargetPivot.NONE;
			timePeriod.type = EnumTypes.Type.NONE;
			//e
			dataCondition.timePeriod = new TimePeriod(dataCondition, ref lastId);
			//p
			dataCondition.timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			// The encounter's own time period uses LEFT_PIVOT and is given no logical operator.
			dataCondition.timePeriod.type = EnumTypes.Type.NONE;
			//e
			dataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed;
			dataCondition.entrySubType = EnumTypes_CQM.QrdaCat1SubEntryType.Code;
			// Each child is created with the encounter as parent and a null data type, then
			// appended to its subColl, so the list order is the call order. The same four-line
			// block repeats nine times; adding a value set means adding one more block.
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1001");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.11.1206");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1025");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1013");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1012");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1014");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1023");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1240");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2 = new DataCondition(dataCondition, null, ref lastId);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.101.12.1016");
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);

			return dataCondition;
		}

		protected override DataCondition initLogic_denominator(ref long lastId)
		{
			DataCondition dataCondition, dataCondition2, returnDataCondition;

			//rp
			dataCondition = returnDataCondition = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Denominator, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondition, DataCondition.CompareCqmPortionType());
			dataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.AND;
			// A probe that exists only to carry the InitialPopulation portion for the comparer; it
			// has no parent and is replaced by the search result on the next line.
			dataCondition2 = new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref lastId);
			// Finds the initial population node inserted earlier; if initLogic_initialPopulation
			// had not run yet, there would be nothing for it to match.
			dataCondition2 = ValneVo.SearchList_GetFirstMatching(dataCondition2, dataConditionList, DataCondition.CompareCqmPortionType());
			// Re-parenting moves the node's parent from the spec to the denominator while
			// dataConditionList still holds it, so the same object sits both at the top level and
			// under the denominator, and a change through either path shows in both.
			dataCondition2.parent = dataCondition;
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);

			return returnDataCondition;
		}

		/// <summary>
		/// Numerator: one MedicationOrder condition with a LEFT_PIVOT time period and two child
		/// groups. The same-medication group comes first in subColl and the two-medication duration
		/// group second.
		/// </summary>
		protected override DataCondition initLogic_numerator(ref long lastId)
		{
			DataCondition dataCondition, returnDataCondition;

			//rp
			dataCondition = returnDataCondition = new DataCondition(this, EnumTypes_CQM.MeasurePortion.Numerator, null, ref lastId);
			// Lists both MedicationActive and MedicationOrder in dataTypeArr instead of passing
			// one data type to the constructor; it is set before insertion into the sorted list.
			dataCondition.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondition, DataCondition.CompareCqmPortionType());
			dataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.AND;
			//e
			dataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			// The numerator's own time period sets only pivot range, direction and type; no
			// logical operator is assigned to it.
			dataCondition.timePeriod = new TimePeriod(dataCondition, ref lastId);
			//p
			dataCondition.timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			dataCondition.timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			dataCondition.timePeriod.type = EnumTypes.Type.NONE;

			// Both helpers append their group to this condition's subColl themselves, which is why
			// their return values are not kept.
			this.initLogic_sameHighRiskMedicationsOrderedOnDifferentDays(dataCondition, ref lastId);
			this.initLogic_twoHighRiskMedicationsWithProlongedDuration(dataCondition, ref lastId);

			return returnDataCondition;
		}

		/// <summary>
		/// Adds one group node under the parent and fills it with 63 per-value-set conditions, one
		/// per OID, in call order. Only the first call passes identicalCode true, so only that
		/// child's code match gets CodeEqualityOperator.Identical. The other 62 keep whatever code
		/// equality DataMatch starts with. Each call does its own lookup through the five-argument
		/// overload.
		/// </summary>
		protected virtual DataCondition initLogic_sameHighRiskMedicationsOrderedOnDifferentDays(DataCondition parentDataCondition, ref long lastId)
		{
			DataCondition dataCondition;

			dataCondition = new DataCondition(parentDataCondition, null, ref lastId);
			ValneVo.Add(ref parentDataCondition.subColl.list, dataCondition);
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.None;
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1272", true, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1512", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1373", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1273", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1302", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1274", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1361", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1427", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1402", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1514", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1306", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1369", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1352", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1303", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1362", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1308", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1336", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1357", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1372", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1277", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1354", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1278", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1375", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1300", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1279", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1500", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1293", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1371", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1349", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1311", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1515", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1516", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1419", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1365", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1319", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1368", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1341", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1374", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1501", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1359", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1366", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1422", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1364", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1506", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1342", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1351", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1284", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1358", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1370", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1331", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1353", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1507", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1508", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1518", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1348", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1367", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1509", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1519", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1520", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1521", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1334", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1285", false, ref lastId);
			initLogic_SameHighRiskMedicationsOrdered(dataCondition, EnumTypes.LogicalOperator.None, "2.16.840.1.113883.3.464.1003.196.12.1408", false, ref lastId);

			// Returns the group node, not any of its 63 children.
			return dataCondition;
		}

		/// <summary>
		/// Builds a group with two parallel branches, one per value set. Each branch is a None node
		/// holding two AND children: a plain condition on the value set with a cumulativeTime of 90
		/// days, and a code-matched condition from initLogic_SameHighRiskMedicationsOrdered on the
		/// same value set.
		/// </summary>
		protected virtual DataCondition initLogic_twoHighRiskMedicationsWithProlongedDuration(DataCondition parentDataCondition, ref long lastId)
		{
			DataCondition dataCondition1, dataCondition2, dataCondition3;
			CodeRangeCollection codeRangeColl;

			// dataCondition1 is the outer group added to the numerator; each dataCondition2 is a
			// branch and each dataCondition3 is the duration leaf inside that branch.
			dataCondition1 = new DataCondition(parentDataCondition, null, ref lastId);
			ValneVo.Add(ref parentDataCondition.subColl.list, dataCondition1);
			dataCondition1.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2 = new DataCondition(dataCondition1, null, ref lastId);
			ValneVo.Add(ref dataCondition1.subColl.list, dataCondition2);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition3 = new DataCondition(dataCondition2, null, ref lastId);
			ValneVo.Add(ref dataCondition2.subColl.list, dataCondition3);
			dataCondition3.logicalOperator = EnumTypes.LogicalOperator.AND;
			// The lookup is done once and the same collection object goes to both children of the
			// branch; that is why the six-argument overload is called instead of the five-argument
			// one.
			codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1481");
			dataCondition3.CodeRangeColl = codeRangeColl;
			// TimeSpan(days, hours, minutes, seconds), so this is exactly 90 days.
			dataCondition3.cumulativeTime = new TimeSpan(90, 0, 0, 0);
			// Passing dataCondition2 as parent puts the code-matched condition next to
			// dataCondition3 in the same branch, after it in subColl.
			this.initLogic_SameHighRiskMedicationsOrdered(dataCondition2, EnumTypes.LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1481", codeRangeColl, false, ref lastId);
			// The locals are reused for the second branch; the first branch is already held in
			// dataCondition1's subColl, so overwriting them loses nothing.
			dataCondition2 = new DataCondition(dataCondition1, null, ref lastId);
			ValneVo.Add(ref dataCondition1.subColl.list, dataCondition2);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition3 = new DataCondition(dataCondition2, null, ref lastId);
			ValneVo.Add(ref dataCondition2.subColl.list, dataCondition3);
			dataCondition3.logicalOperator = EnumTypes.LogicalOperator.AND;
			codeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.464.1003.196.12.1480");
			dataCondition3.CodeRangeColl = codeRangeColl;
			dataCondition3.cumulativeTime = new TimeSpan(90, 0, 0, 0);
			this.initLogic_SameHighRiskMedicationsOrdered(dataCondition2, EnumTypes.LogicalOperator.AND, "2.16.840.1.113883.3.464.1003.196.12.1480", codeRangeColl, false, ref lastId);

			// Returns the outer group; its subColl holds the branch for the OID ending 1481 and
			// then the one for 1480.
			return dataCondition1;
		}

		/// <summary>
		/// Fetches the code-range collection for valueSet and forwards every other argument
		/// unchanged to the six-argument overload.
		/// </summary>
		protected virtual DataCondition initLogic_SameHighRiskMedicationsOrdered(DataCondition parentDataCondition, PrineVex.EnumTypes.LogicalOperator logicalOperator, string valueSet, bool identicalCode, ref long lastId)
		{
			return this.initLogic_SameHighRiskMedicationsOrdered(parentDataCondition, logicalOperator, valueSet, this.getCodeRangeCollFromSqlite(valueSet), identicalCode, ref lastId);
		}

		/// <summary>
		/// Builds one medication condition under the parent, plus a DataMatch with its own trigger
		/// condition and a two-part time window. The same codeRangeColl instance is assigned to the
		/// condition, to the code trigger and to the inner condition of the first window part, so
		/// all three test against one code set. Returns the condition.
		/// </summary>
		protected virtual DataCondition initLogic_SameHighRiskMedicationsOrdered(DataCondition parentDataCondition, PrineVex.EnumTypes.LogicalOperator logicalOperator, string valueSet, CodeRangeCollection codeRangeColl, bool identicalCode, ref long lastId)
		{
			DataCondition dataCondition;
			TimePeriod timePeriod;

			dataCondition = new DataCondition(parentDataCondition, null, ref lastId);
			// Appended to the parent before its fields are set; the parent's list holds the
			// reference, so the later assignments still apply.
			ValneVo.Add(ref parentDataCondition.subColl.list, dataCondition);
			dataCondition.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
			dataCondition.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			dataCondition.logicalOperator = logicalOperator;
			dataCondition.CodeRangeColl = codeRangeColl;
			dataCondition.timePeriod = new TimePeriod(dataCondition, ref lastId);
			dataCondition.timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			dataCondition.timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			dataCondition.timePeriod.type = EnumTypes.Type.NONE;
			dataCondition.codeMatch = new DataMatch(dataCondition, ref lastId);
			dataCondition.codeMatch.logicalOperator = EnumTypes.LogicalOperator.AND;
			dataCondition.codeMatch.addMatchingToTargetDataWrap = true;
			// When identicalCode is false this assignment is skipped, and codeEqualityOperator
			// keeps the value it got when the DataMatch was created.
			if (identicalCode) dataCondition.codeMatch.codeEqualityOperator = EnumTypes_CQM.CodeEqualityOperator.Identical;
			// The trigger's parent is the code match, not dataCondition, and it is not added to
			// any subColl; it is reachable only through codeMatch.codeTrigger.
			dataCondition.codeMatch.codeTrigger = new DataCondition(dataCondition.codeMatch, null, ref lastId);
			dataCondition.codeMatch.codeTrigger.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
			dataCondition.codeMatch.codeTrigger.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			dataCondition.codeMatch.codeTrigger.logicalOperator = EnumTypes.LogicalOperator.AND;
			dataCondition.codeMatch.codeTrigger.CodeRangeColl = codeRangeColl;
			// The code match's window holds two AND sub-periods: an EQUALS comparison with a
			// 1-hour offset that pivots on the target pivot, and a plain LEFT_PIVOT period.
			dataCondition.codeMatch.timePeriod = new TimePeriod(dataCondition.codeMatch, ref lastId);
			dataCondition.codeMatch.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
			timePeriod = new TimePeriod(dataCondition.codeMatch.timePeriod, ref lastId);
			ValneVo.Add(ref dataCondition.codeMatch.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
			timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			timePeriod.equalityOperator = EnumTypes.EqualityOperator.EqualTo;
			// offset and timeType together give a 1-hour offset; this sub-period sets both
			// equalityOperator EqualTo and type EQUALS.
			timePeriod.offset = 1;
			timePeriod.timeType = EnumTypes.TimeType.Hours;
			timePeriod.pivotDirection = EnumTypes.PivotDirection.MATCH_PIVOT_ON_TARGET_PIVOT;
			timePeriod.targetPivot = EnumTypes.TargetPivot.NONE;
			timePeriod.type = EnumTypes.Type.EQUALS;
			// This sub-period carries its own condition on the same code set, with a LEFT_PIVOT
			// time period, parented to the sub-period rather than placed in any subColl.
			timePeriod.dataCond = new DataCondition(timePeriod, null, ref lastId);
			timePeriod.dataCond.dataTypeArr = new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.MedicationActive, EnumTypes_CQM.DataType.MedicationOrder };
			timePeriod.dataCond.entryType = EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder;
			timePeriod.dataCond.CodeRangeColl = codeRangeColl;
			timePeriod.dataCond.timePeriod = new TimePeriod(timePeriod.dataCond, ref lastId);
			timePeriod.dataCond.timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
			timePeriod.dataCond.timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			timePeriod.dataCond.timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			timePeriod.dataCond.timePeriod.type = EnumTypes.Type.NONE;
			// The local is reused for the second sub-period; the first is already in the subColl
			// list.
			timePeriod = new TimePeriod(dataCondition.codeMatch.timePeriod, ref lastId);
			ValneVo.Add(ref dataCondition.codeMatch.timePeriod.subColl.list, timePeriod);
			timePeriod.logicalOperator = EnumTypes.LogicalOperator.AND;
			timePeriod.pivotRange = EnumTypes.PivotRange.NONE;
			timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			timePeriod.type = EnumTypes.Type.NONE;

			return dataCondition;
		}
		
		/// <summary>
		/// Denominator exclusion: a None node with an EARLIER, LEFT_PIVOT time period and two None
		/// children, an intervention order and an intervention performed, each with its own value
		/// set.
		/// </summary>
		protected override DataCondition initLogic_denominatorExclusion(ref long lastId)
		{
			DataCondition dataCondition, dataCondition2;

			//p
			dataCondition = new DataCondition(this, EnumTypes_CQM.MeasurePortion.DenominatorExclusion, null, ref lastId);
			ValneVo.InsertIntoSortedList(ref dataConditionList, dataCondition, DataCondition.CompareCqmPortionType());
			//e
			dataCondition.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
			dataCondition.standOverrideValueSetColl.add(new StandardOverrideValueSet(EnumTypes_CQM.CqmStandard.MIPS, "2.16.840.1.113883.3.6167.1.4.99"));
			dataCondition.timePeriod = new TimePeriod(dataCondition, ref lastId);
			dataCondition.timePeriod.pivotRange = EnumTypes.PivotRange.EARLIER;
			dataCondition.timePeriod.pivotDirection = EnumTypes.PivotDirection.LEFT_PIVOT;
			dataCondition.timePeriod.type = EnumTypes.Type.NONE;
			// This constructor takes the data type directly, unlike the initial population's code
			// children, which pass null.
			dataCondition2 = new DataCondition(dataCondition, EnumTypes_CQM.DataType.InterventionOrder, ref lastId);
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.entryType = EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.353");
			dataCondition2 = new DataCondition(dataCondition, EnumTypes_CQM.DataType.InterventionPerformed, ref lastId);
			ValneVo.Add(ref dataCondition.subColl.list, dataCondition2);
			dataCondition2.logicalOperator = EnumTypes.LogicalOperator.None;
			dataCondition2.entryType = EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed;
			dataCondition2.CodeRangeColl = this.getCodeRangeCollFromSqlite("2.16.840.1.113883.3.526.3.1002");

			// Returns the exclusion node, which is already in dataConditionList and carries both
			// children in its subColl.
			return dataCondition;
		}

		#endregion
	}
}
