/*
 * Holds one clinical quality measure specification: its identity (measure type, measure, version
 * and identifier strings), per-run totals, and a list of DataConditions, one per measure portion
 * such as initial population, denominator or numerator. initFromSpecXml reads an HL7 v3 spec
 * document, fills the identifier strings and attaches split-indexed Identification entries to the
 * DataConditions already in dataConditionList, so that list must be filled first. evaluate runs
 * each portion's DataCondition against one patient, then applies per-split rules that force
 * dependent portions to false, and finally calls setStats on every condition. Static helpers build
 * DataTables for selection lists and supply cached comparers for sorting specs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using System.Xml;
using normeto.libs;

using normeto.opti.utilities;



namespace normeto.libs.CQM
{
	[Serializable()]
	public partial class ClinicalQualityMeasureSpec : MeasureSpec
	{
		/// <summary>
		/// Nullable; the comparers sort a null before any value, and getDT skips a spec when this,
		/// measure or version is null.
		/// </summary>
		public EnumTypes_CQM.MeasureType? measureType;
		/// <summary>
		/// print reads measure.Value, so printing a spec whose measure is null throws
		/// InvalidOperationException.
		/// </summary>
		public EnumTypes_CQM.ClinicalQualityMeasureType? measure;
		/// <summary>
		/// Set from the measure attribute titled "eMeasure Identifier (Measure Authoring Tool)" in
		/// the spec XML; both clearData methods null it.
		/// </summary>
		public string measureIdStr;

		/// <summary>
		/// Numeric version used by getDT to build "&lt;measure&gt;v&lt;version&gt;" identifiers and
		/// by CompareVersion; the XML reader never sets it, it only fills versionNumberStr.
		/// </summary>
		public double? version;
		/// <summary>
		/// Raw text of h:versionNumber's value attribute from the spec XML, kept apart from the
		/// numeric version field.
		/// </summary>
		public string versionNumberStr;
		/// <summary>
		/// Set from the measure attribute titled "NQF Number"; stays null if the spec has no such
		/// attribute.
		/// </summary>
		public string nqfNumber;

		/// <summary>
		/// Root attribute of the spec's h:setId element.
		/// </summary>
		public string versionNeutralIdentifier;
		/// <summary>
		/// Root attribute of the spec's top-level h:id element.
		/// </summary>
		public string versionSpecificIdentifier;



		//results
		public bool? result;

		/// <summary>
		/// Both wrapper lists are only ever set to null in this class: in TemplateClone,
		/// resetResults and both clearData methods.
		/// </summary>
		public List<DataWrapper> dataWrapListDataTypeIdSorted;
		public List<DataWrapper> dataWrapListIdSorted;


		//population criteria and stratification
		private int? populationCriteriaSplitCount = null;
		/// <summary>
		/// Lazy caches for the two split counts; null means not yet computed, and once set they are
		/// not refreshed, even when resetResults runs or dataConditionList changes.
		/// </summary>
		private int? stratificationSplitCount = null;



		//results
		public int numeratorCount = 0;
		/// <summary>
		/// Run totals and rates; resetResults zeroes all seven together whether or not the reset is
		/// full.
		/// </summary>
		public int numeratorExclusionCount = 0;
		public int denominatorCount = 0;
		public int denominatorExclusionCount = 0;
		public int denominatorExceptionCount = 0;
		public Decimal performanceRate = 0;
		public Decimal reportingRate = 0;



		/// <summary>
		/// Comparer instances are created on first request by the Compare* factory methods below
		/// and then shared by every caller through these static fields.
		/// </summary>
		[NonSerialized()]
		private static IComparer<ClinicalQualityMeasureSpec> MeasureTypeComparer;
		[NonSerialized()]
		private static IComparer<ClinicalQualityMeasureSpec> MeasureComparer;
		[NonSerialized()]
		private static IComparer<ClinicalQualityMeasureSpec> VersionComparer;
		[NonSerialized()]
		private static IComparer<ClinicalQualityMeasureSpec> MeasureTypeAndMeasureAndVersionComparer;



		/// <summary>
		/// Reads the cached count, computing it on first use; because TemplateClone uses
		/// MemberwiseClone, a clone starts with the source's cached value rather than recomputing
		/// it from its own conditions.
		/// </summary>
		public int PopulationCriteriaSplitCount
		{
			get
			{
				// getPopulationCriteriaSplitCount throws on an empty dataConditionList, so the
				// cache is only filled once conditions exist; its result is at least 1.
				if(populationCriteriaSplitCount == null)populationCriteriaSplitCount = getPopulationCriteriaSplitCount();
				return populationCriteriaSplitCount.Value;
			}
		}


		/// <summary>
		/// Stratification count, cached like the population count above.
		/// </summary>
		public int StratificationSplitCount
		{
			get
			{
				// A result of 0, meaning no stratification DataCondition, is cached as well,
				// because only null triggers a recompute.
				if(stratificationSplitCount == null)stratificationSplitCount = getStratificationSplitCount();
				return stratificationSplitCount.Value;
			}
		}



		/**********************************************************************************/
		/**********************************************************************************/
		#region read-only data props

		public virtual bool ONC_Certified { get { return false; } }


		#endregion read-only data props



		/**********************************************************************************/
		/**********************************************************************************/
		#region construction
		/**********************************************************************************/



		public ClinicalQualityMeasureSpec() : base()
		{
		}





		/**********************************************************************************/
		/**********************************************************************************/








		/**********************************************************************************/
		/**********************************************************************************/
		//other methods

		public override string ToString()
		{
			// Renders through print at indent level 0.
			StringBuilder sb = new StringBuilder();
			print(sb, 0);
			return sb.ToString();
		}

		/// <summary>
		/// Writes the runtime type name, the measure description, the version from getVersion and
		/// then each DataCondition, each nested one tab deeper; the base getVersion throws
		/// NotImplementedException, so printing works only on subclasses that override it.
		/// </summary>
		public void print(StringBuilder sb, int tabCount)
		{
			if(sb == null) sb = new StringBuilder();

			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(this.GetType().ToString()).Append(Environment.NewLine);
			// measure.Value throws when measure is null.
			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", measureNum: ").Append(MeldeVo.GetEnumDescription(measure.Value)).Append(Environment.NewLine);
			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", versionNum: ").Append(getVersion()).Append(Environment.NewLine);

			sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", dataCondList: ").Append(Environment.NewLine);
			// For tabCount 0 and two conditions the output is "\t[0]: " followed by condition 0
			// printed at two tabs, then "\t[1]: " followed by condition 1.
			if(ValneVo.NotNullOrEmpty(dataConditionList))
			{
				for(int i = 0;i < dataConditionList.Count;i++)
				{
					DataCondition dataCond = dataConditionList[i];
					sb.Append(NORMETOString.repeat("\t", tabCount + 1)).Append("[").Append(i).Append("]: ").Append(Environment.NewLine);
					dataCond.print(sb, tabCount + 2);
				}
			}
			else
			{
				// The empty marker always uses two tabs, whatever tabCount is.
				sb.Append("\t\t").Append("Empty").Append(Environment.NewLine);
			}
		}



		/// <summary>
		/// Builds a template copy: MemberwiseClone copies every field, including the cached split
		/// counts and totals, then results, wrapper lists and dataConditionList are nulled before
		/// base.TemplateClone is given the copy. lastId is passed by ref, so any ids the base call
		/// hands out advance the caller's counter.
		/// </summary>
		public ClinicalQualityMeasureSpec TemplateClone(ref long lastId)
		{
			//shallow-copy all non-dynamic properties and methods (nulls collections and result variables)
			ClinicalQualityMeasureSpec measureSpec = (ClinicalQualityMeasureSpec) this.MemberwiseClone();
			// These are nulled so the copy shares no result state or condition list with the
			// source before the base call runs.
			measureSpec.result = null;
			measureSpec.dataWrapListDataTypeIdSorted = null;
			measureSpec.dataWrapListIdSorted = null;
			measureSpec.dataConditionList = null;

			//recursive template clone
			base.TemplateClone(measureSpec, ref lastId);

			//shallow clone types
			measureSpec.measureType = this.measureType;
			// The identity fields are assigned after the base call, so the copy ends up with this
			// instance's values whatever the base call set on them.
			measureSpec.measure = this.measure;
			measureSpec.measureIdStr = this.measureIdStr;
			measureSpec.version = this.version;
			measureSpec.versionNumberStr = this.versionNumberStr;
			measureSpec.nqfNumber = this.nqfNumber;
			measureSpec.versionNeutralIdentifier = this.versionNeutralIdentifier;
			measureSpec.versionSpecificIdentifier = this.versionSpecificIdentifier;

			return measureSpec;
		}



		/// <summary>
		/// Clears the identifier strings and wrapper lists after the base clear; measureType,
		/// measure and version stay, so sorting and getDT still work on a cleared spec.
		/// </summary>
		public override void clearData_postCalculate()
		{
			base.clearData_postCalculate();
			measureIdStr = null;
			versionNumberStr = null;
			nqfNumber = null;
			versionNeutralIdentifier = null;
			versionSpecificIdentifier = null;
			dataWrapListDataTypeIdSorted = null;
			dataWrapListIdSorted = null;
		}



		/// <summary>
		/// Same field clearing as clearData_postCalculate, applied after the base's totals-phase
		/// clear.
		/// </summary>
		public override void clearData_postCalculateMeasureResultTotals()
		{
			base.clearData_postCalculateMeasureResultTotals();
			measureIdStr = null;
			versionNumberStr = null;
			nqfNumber = null;
			versionNeutralIdentifier = null;
			versionSpecificIdentifier = null;
			dataWrapListDataTypeIdSorted = null;
			dataWrapListIdSorted = null;
		}



		/// <summary>
		/// A full reset also nulls result; the partial reset used by evaluate2 keeps it, so the
		/// gate in evaluate still sees the last stored outcome. In both cases every DataCondition
		/// is reset with the same flag and all totals and rates return to zero, while the
		/// split-count caches stay.
		/// </summary>
		public override void resetResults(bool full)
		{
			base.resetResults(full);

			if(full) result = null;
			// Conditions are reset only when the list holds items, so a null list is tolerated
			// here.
			if(ValneVo.NotNullOrEmpty(dataConditionList))
			{
				foreach(DataCondition dataCond in dataConditionList) dataCond.resetResults(full);
			}
			dataWrapListDataTypeIdSorted = null;
			dataWrapListIdSorted = null;
			numeratorCount = 0;
			numeratorExclusionCount = 0;
			denominatorCount = 0;
			denominatorExclusionCount = 0;
			denominatorExceptionCount = 0;
			performanceRate = 0;
			reportingRate = 0;
		}



		/**********************************************************************************/
		/**********************************************************************************/
		//conversion

		public ClinicalQualityMeasureSpec_Small convertToSmall()
		{
			// Passes the raw populationCriteriaSplitCount field rather than the property, so the
			// small copy gets null unless the count was already read, for example by
			// initFromSpecXml.
			ClinicalQualityMeasureSpec_Small measureSettings_Small = new ClinicalQualityMeasureSpec_Small();
			measureSettings_Small.set(this.dataConditionList, this.measureType, this.measure, this.version, this.populationCriteriaSplitCount);
			return measureSettings_Small;
		}



		/**********************************************************************************/
		/**********************************************************************************/


		/// <summary>
		/// Each measure gives its own version number.
		/// </summary>
		protected virtual int getVersion() { throw new NotImplementedException(); }

		/// <summary>
		/// Default value-set version that getCodeRangeCollFromSqlite uses; subclasses can override
		/// it to point at another version.
		/// </summary>
		protected virtual ValueSet.Version getValueSetVersion()
		{
			return ValueSet.Version.v2017;
		}


		/// <summary>
		/// Looks up a value set's code ranges for getValueSetVersion(), and fails fast instead of
		/// returning an unusable collection.
		/// </summary>
		protected CodeRangeCollection getCodeRangeCollFromSqlite(string valueSet)
		{
			if(string.IsNullOrEmpty(valueSet)) throw new Exception("valueSet string is null or empty");
			CodeRangeCollection collection = ValueSet.getCodeRangeCollFromSqlite(valueSet, getValueSetVersion());
			// Both codeRangeList and codeRangeList2 must hold items; either one empty, or a null
			// collection, throws with the value set name in the message.
			if(collection == null || !ValneVo.NotNullOrEmpty(collection.codeRangeList) || !ValneVo.NotNullOrEmpty(collection.codeRangeList2)) throw new Exception("CodeRangeCollection retrieved for value set " + valueSet + " is empty.");
			return collection;
		}



		#endregion construction
		/**********************************************************************************/
		/**********************************************************************************/



		/**********************************************************************************/
		/**********************************************************************************/
		#region spec xml initialization
		/**********************************************************************************/


		public void initFromSpecXml(string specXmlFileStr)
		{
			// Parses the XML first, then reads both split-count properties; the reads force both
			// caches to be computed now, after the XML has attached its Identification entries,
			// and they throw here if dataConditionList is empty.
			setValuesFromSpecXmlFileString(specXmlFileStr);
			int popCriteriaSplitCount = this.PopulationCriteriaSplitCount;
			int stratSplitCount = this.StratificationSplitCount;
		}



		/**********************************************************************************/
		private void setValuesFromSpecXmlFileString(string fileStr)
		{
			/**********************************************************************************/
			//initialize xml doc + namespace
			if(String.IsNullOrEmpty(fileStr)) throw new Exception("CQM specification file not found.");
			// LoadXml throws XmlException on malformed text before any field is changed.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(fileStr);
			XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
			// Every XPath below uses the h: prefix, so elements must be in the urn:hl7-org:v3
			// namespace or no node matches.
			nsMgr.AddNamespace("h", "urn:hl7-org:v3");

			//get all base properties
			XmlElement root = doc.DocumentElement;
			// SelectSingleNode returns null for an absent element, so a spec without title, text,
			// id, setId or versionNumber fails here or on the next few lines with
			// NullReferenceException.
			title = root.SelectSingleNode("h:title", nsMgr).Attributes["value"].Value;
			description = root.SelectSingleNode("h:text", nsMgr).Attributes["value"].Value;

			//get version-specific root id
			this.versionSpecificIdentifier = root.SelectSingleNode("h:id", nsMgr).Attributes["root"].InnerText;

			//get version-neutral root id
			this.versionNeutralIdentifier = root.SelectSingleNode("h:setId", nsMgr).Attributes["root"].InnerText;

			//get version
			this.versionNumberStr = root.SelectSingleNode("h:versionNumber", nsMgr).Attributes["value"].InnerText;

			/**********************************************************************************/
			//get measureId & nqfNumber
			XmlNodeList metaProps = root.SelectNodes("h:subjectOf/h:measureAttribute[h:code/h:originalText]", nsMgr);
			// Scans measure attributes that carry an originalText title and keeps the values of
			// the two titles of interest; the loop stops as soon as both fields are non-null, and
			// a repeated title seen before that overwrites the earlier value.
			for(int i = 0;i < metaProps.Count;i++)
			{
				string metaTitle = metaProps[i].SelectSingleNode("h:code/h:originalText", nsMgr).Attributes["value"].Value;
				XmlNode metaValue = metaProps[i].SelectSingleNode("h:value", nsMgr);
				if(metaTitle == "eMeasure Identifier (Measure Authoring Tool)") measureIdStr = metaValue.Attributes["value"].Value;
				else if(metaTitle == "NQF Number") nqfNumber = metaValue.Attributes["value"].Value;
				if(measureIdStr != null && nqfNumber != null) break;
			}

			/**********************************************************************************/
			//get initial population DataConditions and identifiers
			XmlNodeList popSectionNodes = root.SelectNodes("h:component/h:populationCriteriaSection[h:code/@code=\"57026-7\"]", nsMgr);

			//loop through population splits
			if(popSectionNodes != null && popSectionNodes.Count > 0)
			{
				// Each matching populationCriteriaSection is one population split, and its
				// position i becomes the split index of every Identification added in this pass;
				// sections with code 57026-7 are the only ones visited.
				for(int i = 0;i < popSectionNodes.Count;i++)
				{
					XmlNode popNode = popSectionNodes[i];
					// Lookup key reused for every search in this split; only its cqmPortionType is
					// changed before each search.
					DataCondition specDataCond = new DataCondition();

					/**********************************************************************************/
					//check initial population
					XmlNodeList initPopCrits = popNode.SelectNodes("h:component/h:initialPopulationCriteria[h:code/@code=\"IPOP\"]", nsMgr);
					// The portion is registered only when the section contains that criteria
					// element, and only the first such element's h:id root is used.
					if(initPopCrits != null && initPopCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.InitialPopulation;
						// Takes the first DataCondition in dataConditionList that matches the
						// key's portion type; the spec XML may not name a portion the measure has
						// no condition for, or this throws.
						DataCondition initPopDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(initPopDataCond == null) throw new Exception("Matching initial population DataCondition is null.");
						// The collection is created with SplitType.PopulationCriteria on first
						// use. A spec with two sections therefore gives this condition
						// Identification(0, id0) and Identification(1, id1) in one collection.
						if(initPopDataCond.identColl == null) initPopDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						initPopDataCond.identColl.add(new Identification(i, initPopCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					/**********************************************************************************/
					//check denominator
					XmlNodeList denomCrits = popNode.SelectNodes("h:component/h:denominatorCriteria[h:code/@code=\"DENOM\"]", nsMgr);
					// Denominator criteria, registered the same way as the initial population.
					if(denomCrits != null && denomCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Denominator;
						DataCondition denomDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(denomDataCond == null) throw new Exception("Matching denominator DataCondition is null.");
						if(denomDataCond.identColl == null) denomDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						denomDataCond.identColl.add(new Identification(i, denomCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					/**********************************************************************************/
					//check denominator exception
					XmlNodeList denomExceptCrits = popNode.SelectNodes("h:component/h:denominatorExceptionCriteria[h:code/@code=\"DENEXCEP\"]", nsMgr);
					// Denominator exception criteria, registered the same way.
					if(denomExceptCrits != null && denomExceptCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.DenominatorException;
						DataCondition denomExceptDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(denomExceptDataCond == null) throw new Exception("Matching denominator exception DataCondition is null.");
						if(denomExceptDataCond.identColl == null) denomExceptDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						denomExceptDataCond.identColl.add(new Identification(i, denomExceptCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					/**********************************************************************************/
					//check denominator exclusion
					XmlNodeList denomExclCrits = popNode.SelectNodes("h:component/h:denominatorExclusionCriteria[h:code/@code=\"DENEX\"]", nsMgr);
					// Denominator exclusion criteria, registered the same way.
					if(denomExclCrits != null && denomExclCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.DenominatorExclusion;
						DataCondition denomExclDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(denomExclDataCond == null) throw new Exception("Matching denominator exclusion DataCondition is null.");
						if(denomExclDataCond.identColl == null) denomExclDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						denomExclDataCond.identColl.add(new Identification(i, denomExclCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					/**********************************************************************************/
					//check numerator
					XmlNodeList numerCrits = popNode.SelectNodes("h:component/h:numeratorCriteria[h:code/@code=\"NUMER\"]", nsMgr);
					// Numerator criteria, selected by element name numeratorCriteria together with
					// code NUMER.
					if(numerCrits != null && numerCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Numerator;
						DataCondition numerDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(numerDataCond == null) throw new Exception("Matching numerator DataCondition is null.");
						if(numerDataCond.identColl == null) numerDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						numerDataCond.identColl.add(new Identification(i, numerCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					/**********************************************************************************/
					//check numerator exclusion
					XmlNodeList numerExclCrits = popNode.SelectNodes("h:component/h:numeratorCriteria[h:code/@code=\"NUMEREX\"]", nsMgr);
					// Numerator exclusion is also read from numeratorCriteria elements, told apart
					// from the numerator only by the code NUMEREX.
					if(numerExclCrits != null && numerExclCrits.Count > 0)
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.NumeratorExclusion;
						DataCondition numerExclDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(numerExclDataCond == null) throw new Exception("Matching numerator exclusion DataCondition is null.");
						if(numerExclDataCond.identColl == null) numerExclDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);
						numerExclDataCond.identColl.add(new Identification(i, numerExclCrits[0].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value));
					}

					// Stratifier criteria are copied into a List so entries can be removed while
					// filtering.
					XmlNodeList stratCrits = popNode.SelectNodes("h:component/h:stratifierCriteria[h:code/@code=\"STRAT\"]", nsMgr);
					List<XmlNode> stratNodeList = null;
					if(stratCrits != null && stratCrits.Count > 0)
					{
						foreach(XmlNode stratNode in stratCrits) ValneVo.Add(ref stratNodeList, stratNode);
					}
					if(ValneVo.NotNullOrEmpty(stratNodeList))
					{
						// Walks backwards so a removal does not shift entries not yet visited. For
						// [A, B, C] where only B has an SDE measure attribute: j=2 keeps C, j=1
						// removes B, j=0 keeps A, leaving [A, C].
						for(int j = (stratNodeList.Count - 1);j >= 0;j--)
						{
							XmlNode stratNode = stratNodeList[j];
							XmlNodeList sdeCrits = stratNode.SelectNodes("h:component/h:measureAttribute[h:code/@code=\"SDE\"]", nsMgr);
							// Nodes without any SDE measure attribute fall into the empty branch
							// and are kept; nodes with one are removed.
							if(sdeCrits == null || sdeCrits.Count < 1);
							else ValneVo.RemoveAt(stratNodeList, j);
						}
					}


					// The stratification condition is registered only if at least one stratifier
					// remains after filtering.
					if(ValneVo.NotNullOrEmpty(stratNodeList))
					{
						//make identifier
						specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Stratification;
						DataCondition stratDataCond = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
						if(stratDataCond == null) throw new Exception("Matching stratification DataCondition is null.");
						if(stratDataCond.identColl == null) stratDataCond.identColl = new IdentificationCollection(null, EnumTypes_CQM.SplitType.PopulationCriteria);

						// One Identification per population split with a null id acts as parent;
						// each remaining stratifier becomes a Stratification sub-entry indexed by
						// its position in the filtered list, so [A, C] gives sub-indexes 0 for A
						// and 1 for C.
						Identification popIdent = new Identification(i, null);
						stratDataCond.identColl.add(popIdent);
						for(int j = 0;j < stratNodeList.Count;j++)
						{
							Identification stratIdent = new Identification(j, stratNodeList[j].SelectSingleNode("h:id", nsMgr).Attributes["root"].Value);
							popIdent.addSub(EnumTypes_CQM.SplitType.Stratification, stratIdent);
						}
					}
				}
			}
		}
		#endregion spec xml initialization
		/**********************************************************************************/
		/**********************************************************************************/







		/**********************************************************************************/
		/**********************************************************************************/
		#region evaluation


	    public bool evaluate(CqmStandard cqmStandard, normeto.libs.MU.AppDataContainer appDataCont, PatientDataContainer patientDataCont, ReportingPeriod reportingPeriod)
		{
            // For any standard other than MeaningfulUse, a stored result of false short-circuits
            // to false without evaluating; this reads result.Value, so such standards need result
            // to already hold a value.
            if (!cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse) && (result.Value == false)) return false;

	        // The full evaluation always runs for MeaningfulUse and for other standards whose
	        // stored result is true.
	        bool evalResult = this.evaluate2(cqmStandard, appDataCont, patientDataCont, reportingPeriod);
            // Only a MeaningfulUse run stores its outcome in result, and that stored value is what
            // gates later runs under other standards.
            if (cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse)) this.result = evalResult;
	        return evalResult;
		}

        /// <summary>
        /// Finds each portion's DataCondition, evaluates them against the patient, applies
        /// per-split rules that force dependent portions to false, then recomputes stats. It
        /// returns true when any population split's initial population is true.
        /// </summary>
        private bool evaluate2(CqmStandard cqmStandard, normeto.libs.MU.AppDataContainer appDataCont, PatientDataContainer patientDataCont, ReportingPeriod reportingPeriod)
	    {
	        // Partial reset: clears totals and condition results from any previous patient but
	        // keeps result for the gate in evaluate.
	        resetResults(false);

			// An empty condition list or a missing container yields false without throwing.
			if(!ValneVo.NotNullOrEmpty(this.dataConditionList) || appDataCont == null || patientDataCont == null) return false;

            // Local counter used only by the DataCondition constructor that builds the search key
            // below; the evaluations themselves advance patientDataCont.dataWrap_lastId instead.
            long dataWrap_lastId = 0;

			// Initial population, denominator and numerator are required and throw when absent;
			// the portions found after them are optional and stay null when absent.
			DataCondition initPopDataCond = ValneVo.SearchList_GetFirstMatching<DataCondition>(new DataCondition(null, EnumTypes_CQM.MeasurePortion.InitialPopulation, null, false, ref dataWrap_lastId), dataConditionList, DataCondition.CompareCqmPortionType());
			if(initPopDataCond == null) throw new Exception("Initial Population DataCondition is null.");

			//populationSplit will already have been initialized from DataCondition constructor so CqmPortionType will be set
			DataCondition denomDataCond = new DataCondition();
			denomDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Denominator;
			denomDataCond = ValneVo.SearchList_GetFirstMatching(denomDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(denomDataCond == null) throw new Exception("Denominator DataCondition is null.");
			// The denominator and numerator are forced to AND here, whatever operator they had
			// been configured with; the optional portions found below get the same treatment only
			// when present.
			denomDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			DataCondition numerDataCond = new DataCondition();
			numerDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Numerator;
			numerDataCond = ValneVo.SearchList_GetFirstMatching(numerDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(numerDataCond == null) throw new Exception("Numerator DataCondition is null.");
			numerDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;


			DataCondition numerExDataCond = new DataCondition();
			numerExDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.NumeratorExclusion;
			numerExDataCond = ValneVo.SearchList_GetFirstMatching(numerExDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(numerExDataCond != null) numerExDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			DataCondition denomExDataCond = new DataCondition();
			denomExDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.DenominatorException;
			denomExDataCond = ValneVo.SearchList_GetFirstMatching(denomExDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(denomExDataCond != null) denomExDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			DataCondition denomExclDataCond = new DataCondition();
			denomExclDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.DenominatorExclusion;
			denomExclDataCond = ValneVo.SearchList_GetFirstMatching(denomExclDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(denomExclDataCond != null) denomExclDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

			DataCondition encntrDataCond = new DataCondition();
			encntrDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.EyeCareEncounters;
			encntrDataCond = ValneVo.SearchList_GetFirstMatching(encntrDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			if(encntrDataCond != null) encntrDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            DataCondition stratCond = new DataCondition();
            stratCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Stratification;
            stratCond = ValneVo.SearchList_GetFirstMatching(stratCond, dataConditionList, DataCondition.CompareCqmPortionType());
            if (stratCond != null) stratCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;

            DataCondition payerDataCond = new DataCondition();
            payerDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.PatientCharacteristicPayer;
            payerDataCond = ValneVo.SearchList_GetFirstMatching(payerDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
            if (payerDataCond != null) payerDataCond.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;


			if(numerDataCond == null || denomDataCond == null) throw new Exception("Numerator or denominator DataCondition is null.");
            
			// Every present portion is evaluated as a whole first, each advancing the shared
			// patientDataCont.dataWrap_lastId by ref so ids keep counting up across conditions;
			// the split loop afterwards only overwrites results.
			initPopDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			denomDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			if(denomExDataCond != null) denomExDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			if(denomExclDataCond != null) denomExclDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			numerDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			if(numerExDataCond != null) numerExDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
			// Eye care encounter, stratification and payer conditions are evaluated but are not
			// touched by the split rules below; they feed only into setStats.
			if(encntrDataCond != null) encntrDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);

            if (stratCond != null) stratCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);
            if ( payerDataCond != null ) payerDataCond.evaluate(cqmStandard, patientDataCont, reportingPeriod, ref patientDataCont.dataWrap_lastId);

			// Stays false unless some split's initial population is true.
			bool overallResult = false;
	        // Uses the cached split count, which is at least 1 when the list has items.
	        for(int j = 0; j < this.PopulationCriteriaSplitCount; j++)
        	{
				DataCondition initPopSplit = null;
				// Each portion's condition for split j may be null, and every rule below checks
				// for that.
				if(initPopDataCond != null) initPopSplit = initPopDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);

				DataCondition denomSplit = null;
				if(denomDataCond != null) denomSplit = denomDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);

				DataCondition numerSplit = null;
				if(numerDataCond != null) numerSplit = numerDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);

				DataCondition denomExSplit = null;
				if(denomExDataCond != null) denomExSplit = denomExDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);

				DataCondition denomExclSplit = null;
				if(denomExclDataCond != null) denomExclSplit = denomExclDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);

				DataCondition numerExSplit = null;
				if(numerExDataCond != null) numerExSplit = numerExDataCond.getDataConditionForPopulationCriteriaSplitIndex(j);


				// Outside the initial population (false or not evaluated) means the split's
				// denominator is forced to false.
				if(initPopSplit != null && (!initPopSplit.result.HasValue || !initPopSplit.result.Value))
				{
					if(denomSplit != null) denomSplit.result = false;
				}

				// A missing, unset or false denominator forces numerator, denominator exception,
				// denominator exclusion and numerator exclusion to false, so each is counted only
				// within the denominator.
				if(denomSplit == null || !denomSplit.result.HasValue || !denomSplit.result.Value)
				{
					if(numerSplit != null) numerSplit.result = false;
					if(denomExSplit != null) denomExSplit.result = false;
					if(denomExclSplit != null) denomExclSplit.result = false;
					if(numerExSplit != null) numerExSplit.result = false;
				}

				// A true denominator exclusion forces numerator, exception and numerator exclusion
				// to false, while the exclusion itself stays true.
				if(denomExclSplit != null && denomExclSplit.result.HasValue && denomExclSplit.result.Value)
				{
					if(numerSplit != null) numerSplit.result = false;
					if(denomExSplit != null) denomExSplit.result = false;
					if(numerExSplit != null) numerExSplit.result = false;
				}

				// Meeting both denominator and numerator cancels a denominator exception. For
				// example IP true, DENOM true, DENEX false, NUMER true and DENEXCEP true ends with
				// DENEXCEP false.
				if(denomSplit != null && denomSplit.result.HasValue && denomSplit.result.Value
					&& numerSplit != null && numerSplit.result.HasValue && numerSplit.result.Value)
				{
					if(denomExSplit != null) denomExSplit.result = false;
				}

				// The return value depends only on the initial population: a split with IP true
				// and DENOM false still makes the overall result true.
				if(initPopSplit != null && initPopSplit.result.HasValue && initPopSplit.result.Value) overallResult = true;
        	}

        	//iterate again to set stats after reporting split is set
        	foreach(DataCondition dataCond in this.dataConditionList)
        	{
                // Runs after the split rules so stats reflect the forced results; it covers every
                // condition, including encounter, stratification and payer.
                dataCond.setStats(cqmStandard.stand.Value);
        	}

	        // Whether any population split contained the patient in its initial population.
	        return overallResult;
	    }



		#endregion evaluation
		/**********************************************************************************/
		/**********************************************************************************/





		/**********************************************************************************/
		/**********************************************************************************/
		#region specSelectData

		public static DataTable getDT(List<ClinicalQualityMeasureSpec> list)
		{
			// Builds a three-column table keyed by the identifier string, with the spec object
			// itself stored in the third column.
			DataTable dataTable = new DataTable("MeasureSettings");
			DataColumn dcIdentifier = new DataColumn("IdentifierStr", typeof(string));
			DataColumn dcDescription = new DataColumn("Description", typeof(string));
			DataColumn dcMeasSpecObj = new DataColumn("MeasureSettingsObj", typeof(ClinicalQualityMeasureSpec));
			dataTable.Columns.Add(dcIdentifier);
			dataTable.Columns.Add(dcDescription);
			dataTable.Columns.Add(dcMeasSpecObj);
			// With IdentifierStr as primary key, two specs with the same measure and version make
			// Rows.Add throw ConstraintException.
			dataTable.PrimaryKey = new DataColumn[] { dcIdentifier };

			if(ValneVo.NotNullOrEmpty(list))
			{
				foreach(ClinicalQualityMeasureSpec measureSettings in list)
				{
					//check required values
					if(!measureSettings.measure.HasValue || !measureSettings.version.HasValue || !measureSettings.measureType.HasValue)
					{
						// Specs missing measure, version or measureType are skipped silently
						// rather than throwing.
						continue;
					}

					DataRow newRow = dataTable.NewRow();
					StringBuilder sb = new StringBuilder();
					// Identifier is the measure's enum description, then "v", then the version:
					// description "ABC" with version 2.1 gives "ABCv2.1", and the Description
					// column becomes "ABCv2.1: " followed by the measure title.
					sb.Append(MeldeVo.GetEnumDescription(measureSettings.measure.Value));
					sb.Append("v");
					sb.Append(measureSettings.version.Value.ToString());
					newRow["IdentifierStr"] = sb.ToString();

					StringBuilder descSb = new StringBuilder();
					descSb.Append(sb.ToString());
					descSb.Append(": ");
					descSb.Append(EnumTypes_CQM.getTitleForMeasure(measureSettings.measure.Value));
					newRow["Description"] = descSb.ToString();
					// The row holds a reference to the spec itself, so selecting a row yields the
					// live object.
					newRow["MeasureSettingsObj"] = measureSettings;
					dataTable.Rows.Add(newRow);
				}
			}

			return dataTable;
		}


		/// <summary>
		/// One row per population split of the given spec; a null spec gives an empty table with
		/// columns only.
		/// </summary>
		public static DataTable getPopulationDT(ClinicalQualityMeasureSpec measureSettings)
		{
			DataTable dataTable = new DataTable("Population Table");
			DataColumn dcSplitIndex = new DataColumn("PopulationSplitIndex", typeof(int));
			DataColumn dcDescription = new DataColumn("Description", typeof(string));
			DataColumn dcMeasSpecObj = new DataColumn("MeasureSettings", typeof(ClinicalQualityMeasureSpec));
			dataTable.Columns.Add(dcSplitIndex);
			dataTable.Columns.Add(dcDescription);
			dataTable.Columns.Add(dcMeasSpecObj);

			if(measureSettings != null)
			{
				// Calls the method directly, not the cached property, so the count is recomputed
				// and an empty dataConditionList throws.
				int splitCount = measureSettings.getPopulationCriteriaSplitCount();
				for(int i = 0;i < splitCount;i++)
				{
					DataRow newRow = dataTable.NewRow();
					newRow["PopulationSplitIndex"] = i;
					// The index column is zero-based and the description is one-based: split count
					// 2 gives rows (0, "Population Criteria #1") and (1, "Population Criteria
					// #2").
					newRow["Description"] = "Population Criteria #" + (i + 1).ToString();
					newRow["MeasureSettings"] = measureSettings;
					dataTable.Rows.Add(newRow);
				}
			}

			return dataTable;
		}



		/// <summary>
		/// Returns the largest per-condition split count; counts of 0, 2 and 3 give 3. It throws on
		/// an empty list.
		/// </summary>
		public int getPopulationCriteriaSplitCount()
		{
			if(!ValneVo.NotNullOrEmpty(dataConditionList)) throw new Exception("dataConditionList is null or empty");

			int max = 0;
			foreach(DataCondition dataCond in dataConditionList)
			{
				int curSplitCount = dataCond.getPopulationCriteriaSplitCount();
				if(curSplitCount > max) max = curSplitCount;
			}

			// When no condition reports a split, the measure is treated as one split, so split
			// loops run at least once.
			if(max == 0) max = 1;
			return max;
		}


		/// <summary>
		/// Stratification count comes from the first DataCondition whose portion type is
		/// Stratification.
		/// </summary>
		private int getStratificationSplitCount()
		{
			if(!ValneVo.NotNullOrEmpty(dataConditionList)) throw new Exception("dataConditionList is null or empty");
			DataCondition specDataCond = new DataCondition();
			specDataCond.cqmPortionType = EnumTypes_CQM.MeasurePortion.Stratification;
			DataCondition measStrat = ValneVo.SearchList_GetFirstMatching(specDataCond, dataConditionList, DataCondition.CompareCqmPortionType());
			// No stratification condition means 0 strata, not an error.
			if(measStrat == null) return 0;
			return measStrat.getStratificationSplitCount();
		}

		#endregion specSelectData
		/**********************************************************************************/
		/**********************************************************************************/



		/**********************************************************************************/
		/**********************************************************************************/
		#region sorting

		public static IComparer<ClinicalQualityMeasureSpec> CompareMeasureType()
		{
			// Each factory creates its comparer on first call and returns the same instance
			// afterwards.
			if(MeasureTypeComparer == null) MeasureTypeComparer = new ComparerClasses.CompareMeasureType();
			return MeasureTypeComparer;
		}

		public static IComparer<ClinicalQualityMeasureSpec> CompareMeasure()
		{
			if(MeasureComparer == null) MeasureComparer = new ComparerClasses.CompareMeasure();
			return MeasureComparer;
		}

		public static IComparer<ClinicalQualityMeasureSpec> CompareVersion()
		{
			if(VersionComparer == null) VersionComparer = new ComparerClasses.CompareVersion();
			return VersionComparer;
		}

		public static IComparer<ClinicalQualityMeasureSpec> CompareMeasureTypeAndMeasureAndVersion()
		{
			if(MeasureTypeAndMeasureAndVersionComparer == null) MeasureTypeAndMeasureAndVersionComparer = new ComparerClasses.CompareMeasureTypeAndMeasureAndVersion();
			return MeasureTypeAndMeasureAndVersionComparer;
		}

		public class ComparerClasses
		{
			/// <summary>
			/// Nested comparers; each instance Compare delegates to a static CompareStatic so the
			/// combined comparer can chain them without creating instances.
			/// </summary>
			public class CompareMeasureType : IComparer<ClinicalQualityMeasureSpec>
			{
				public int Compare(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					return CompareStatic(a, b);
				}



				public static int CompareStatic(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					// A null measureType sorts before any value and two nulls compare equal:
					// (null, X) gives -1, (X, null) gives 1, (null, null) gives 0.
					if(!a.measureType.HasValue)
					{
						if(!b.measureType.HasValue) return 0;
						return -1;
					}
					else if(!b.measureType.HasValue) return 1;

					// Non-null values are ordered by the enum's integer value.
					return NORMETOInt.CompareNormal().Compare((int)a.measureType.Value, (int)b.measureType.Value);
				}
			}



			//--------------------------------------------------------



			public class CompareMeasure : IComparer<ClinicalQualityMeasureSpec>
			{
				public int Compare(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					return CompareStatic(a, b);
				}


				/// <summary>
				/// Same null-first rule as the measure-type comparer, applied to measure, then
				/// ordered by its integer value.
				/// </summary>
				public static int CompareStatic(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					if(!a.measure.HasValue)
					{
						if(!b.measure.HasValue) return 0;
						return -1;
					}
					else if(!b.measure.HasValue) return 1;

					return NORMETOInt.CompareNormal().Compare((int)a.measure.Value, (int)b.measure.Value);
				}
			}



			//--------------------------------------------------------



			public class CompareVersion : IComparer<ClinicalQualityMeasureSpec>
			{
				public int Compare(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					return CompareStatic(a, b);
				}


				/// <summary>
				/// Same null-first rule applied to version; non-null versions are compared as
				/// doubles.
				/// </summary>
				public static int CompareStatic(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					if(!a.version.HasValue)
					{
						if(!b.version.HasValue) return 0;
						return -1;
					}
					else if(!b.version.HasValue) return 1;

					// Versions 5.0 and 5.1 compare as a before b, so a lower version sorts first.
					return NORMETODouble.CompareNormal().Compare(a.version.Value, b.version.Value);
				}
			}



			//--------------------------------------------------------



			public class CompareMeasureTypeAndMeasureAndVersion : IComparer<ClinicalQualityMeasureSpec>
			{
				public int Compare(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					return CompareStatic(a, b);
				}



				/// <summary>
				/// Orders by measure type, then measure, then version, each tier consulted only
				/// when the previous one ties; two specs with the same type and measure but
				/// versions 2 and 3 are decided by version alone.
				/// </summary>
				public static int CompareStatic(ClinicalQualityMeasureSpec a, ClinicalQualityMeasureSpec b)
				{
					int test = ComparerClasses.CompareMeasureType.CompareStatic(a, b);
					if(test != 0) return test;
					
					test = ComparerClasses.CompareMeasure.CompareStatic(a, b);
					if(test != 0) return test;
					
					return ComparerClasses.CompareVersion.CompareStatic(a, b);
				}
			}
		}

		#endregion sorting
		/**********************************************************************************/
		/**********************************************************************************/
	}
}
