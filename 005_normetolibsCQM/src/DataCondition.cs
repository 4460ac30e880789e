/*
 * Represents one node in a tree of measure criteria: it filters a patient's DataWrapper records
 * and remembers which ones passed. The public evaluate overloads lead into evaluate2, which
 * handles three shapes of node. A standalone age check consults only the AgeTarget. A logical
 * group either picks one child per CqmStandard (standardSplit) or evaluates every child, then
 * applies requiredMatchingCount, cumulativeTime and subColl.evaluate(). A leaf loads records by
 * data type and narrows them through a fixed chain of filters followed by logicList, storing the
 * survivors in passingDataWrapIdSortedList and in the parent measure spec or the CqmStandard
 * lists. getResultCount, setStats and the split-index methods read result and the stored records,
 * so they only give meaningful answers after evaluate has run. resetResults and the clearData
 * methods discard that state, while TemplateClone and getValuesFromParent3 copy settings into
 * clones and child conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Itenso.TimePeriod;

using VelteRix;
using normeto.opti.utilities;
using static normeto.libs.CQM.EnumTypes_CQM;

using normeto.libs;

namespace normeto.libs.CQM
{
    using LogicalOperator = PrineVex.EnumTypes.LogicalOperator;
    using Occurrance = PrineVex.EnumTypes.Occurrance;
    //----------------------------------------------------

    [Serializable]
    public class DataCondition : Logic
    {
        //------------------------------------------------
        #region "Constructors"

        public DataCondition() { }

        /// <summary>
        /// Id-only constructor: forwards setId and the shared lastId counter to the Logic base and
        /// leaves parent, portion type and data types unset.
        /// </summary>
        public DataCondition(bool setId, ref long lastId)
            : base(setId, ref lastId)
        { }

        /// <summary>
        /// Parent plus an optional single data type; the id is always assigned (setId true) and no
        /// measure portion is set.
        /// </summary>
        public DataCondition(object parent, DataType? dataType, ref long lastId):this(parent, dataType, true, ref lastId) { }

        /// <summary>
        /// Parent only; portion type and data type both stay null, so dataTypeArr stays null until
        /// getValuesFromParent3 or a caller fills it.
        /// </summary>
        public DataCondition(object parent, ref long lastId) : this(parent, null, null, true, ref lastId) { }

        /// <summary>
        /// The non-nullable MeasurePortion converts implicitly to the nullable parameter of the
        /// main constructor, and no data type is set.
        /// </summary>
        public DataCondition(object parent, MeasurePortion cqmPortionType, ref long lastId) : this(parent, cqmPortionType, null, true, ref lastId) { }

        /// <summary>
        /// Delegates with a null portion type, so this form suits conditions that only name a data
        /// type.
        /// </summary>
        public DataCondition(object parent, DataType? dataType, bool setId, ref long lastId)
            : this(parent, null, dataType, setId, ref lastId)
        { }

        /// <summary>
        /// Portion type and data type with the id always assigned; it is a shorthand for the main
        /// constructor with setId true.
        /// </summary>
        public DataCondition(object parent,
                             MeasurePortion? cqmPortionType,
                             DataType? dataType,
                             ref long lastId)
            : this(parent, cqmPortionType, dataType, true, ref lastId)
        { }

        /// <summary>
        /// Every other parent-taking constructor funnels here. lastId is passed by reference, so
        /// any change the base makes to it is seen by the caller's counter.
        /// </summary>
        public DataCondition(object parent,
                             MeasurePortion? cqmPortionType,
                             DataType? dataType,
                             bool setId,
                             ref long lastId)
            : base(setId, ref lastId)
        {
            // Stored untyped as object; nothing in this class reads it directly.
            this.parent = parent;
            this.cqmPortionType = cqmPortionType;

            // A null dataType leaves dataTypeArr null. In that case a leaf evaluate2 with no
            // included list and no refresh finds no records and fails at "Data Type", unless
            // getValuesFromParent3 fills the array from a parent first.
            if (dataType.HasValue) this.dataTypeArr = new DataType[] { dataType.Value };
        }

        #endregion "Constructors"
        //------------------------------------------------
        #region "Public Fields"

        public MeasurePortion? cqmPortionType;

        /// <summary>
        /// Data types whose records a leaf pulls from PatientDataContainer, one lookup per entry.
        /// TemplateClone, clone and getValuesFromParent3 share this array by reference rather than
        /// copying it.
        /// </summary>
        public DataType[] dataTypeArr;

        /// <summary>
        /// At a leaf, every surviving record ends up carrying this entry type. The value
        /// ProcedurePerformed also triggers removal of records that have an EncounterPerformed
        /// entry type on themselves or on a copy.
        /// </summary>
        public QrdaCat1EntryType? entryType;

        /// <summary>
        /// Used only by print, cloning, parent inheritance and clearing in this class; evaluate2
        /// does not read it.
        /// </summary>
        public QrdaCat1SubEntryType? entrySubType;

        /// <summary>
        /// The CqmStandard this condition belongs to. Under standardSplit it selects which child to
        /// evaluate, and in the top-level evaluate it decides whether the computed result is
        /// stored.
        /// </summary>
        public EnumTypes_CQM.CqmStandard? standard;

        /// <summary>
        /// When true, the result is stored for any requested standard, Procedure records are not
        /// added to other data types, the leaf's early exit is skipped, and passing records go to
        /// the CqmStandard lists instead of the measure spec.
        /// </summary>
        public bool? includeAll;

        /// <summary>
        /// Compared with string.Equals against each record's Code.codeSystemName, which is an
        /// ordinal, case-sensitive match; records without a Code are dropped.
        /// </summary>
        public string requiredCodeSystemName;

        /// <summary>
        /// Copied by reference in TemplateClone, clone and getValuesFromParent3 and cleared after
        /// calculation; evaluate2 itself reads the override from cqmStandard instead.
        /// </summary>
        public StandardOverrideCollection<StandardOverrideValueSet> standOverrideValueSetColl;

        /// <summary>
        /// When true, every record that passes a leaf gets its own ignorePlaceDataInMainCqmStandard
        /// flag set.
        /// </summary>
        public bool? ignorePlaceDataInMainCqmStandard;

        /// <summary>
        /// A record survives only if its boolValue equals this target; a record with a null
        /// boolValue is treated as true.
        /// </summary>
        public bool? boolValueTarget;

        /// <summary>
        /// When true, only records whose Code has a non-empty nullFlavor survive; a false or null
        /// value applies no filter.
        /// </summary>
        public bool? requireNullflavor;

        /// <summary>
        /// A record survives only if its Code.ValueSet is exactly this string. The check is skipped
        /// on refresh.
        /// </summary>
        public string requiredValueSet;

        /// <summary>
        /// When true, getPassingDataWrapResultCount counts this node's passing records instead of
        /// letting getResultCount2 fall back to 1 per passing condition.
        /// </summary>
        public bool? addPassingDataWrapCountToCqmPortionResultCount;

        /// <summary>
        /// Form-field ids whose records are dropped at a leaf; records with no fid or a fid of 0
        /// are never dropped by this list.
        /// </summary>
        public List<int> ignoreFidList;

        /// <summary>
        /// First keeps only the record with the earliest startDate and AFTER keeps only the latest;
        /// any other value filters nothing.
        /// </summary>
        public Occurrance? occurrance;

        /// <summary>
        /// Group-level minimum: when a group's collected records are non-empty but fewer than this,
        /// the group fails.
        /// </summary>
        public int? requiredMatchingCount;

        /// <summary>
        /// When set, each record's active state (spanning the whole reporting period) must equal
        /// this value.
        /// </summary>
        public bool? checkActive;

        /// <summary>
        /// Age rule: either evaluated on its own (standalone shape) or per record against the
        /// record's startDate at a leaf.
        /// </summary>
        public AgeTarget ageTarget;
        /// <summary>
        /// Numeric rule applied to each record's numericValue.DecimalValue; records without a
        /// decimal value fail it.
        /// </summary>
        public ValueCondition valueCondition;
        /// <summary>
        /// Applied to the whole candidate list through evaluateTargetDataWrapList, which may
        /// rewrite both the list and the excluded list.
        /// </summary>
        public DataMatch codeMatch;
        /// <summary>
        /// Backing field; the property below also marks the assigned condition, so code that must
        /// not trigger that marking (print) reads the field directly.
        /// </summary>
        private DataCondition _excludeCond;
        /// <summary>
        /// Records passing this condition, and their copies, are removed from a leaf's candidates;
        /// the condition is evaluated on demand if it has no result yet.
        /// </summary>
        public DataCondition excludeCond
        {
            get { return _excludeCond; }
            set
            {
                _excludeCond = value;
                // Every assignment through the property, including those from TemplateClone, clone
                // and getValuesFromParent3, sets ignore_getValuesFromParent on the assigned
                // condition, which is a flag of the Logic base.
                if (_excludeCond != null) _excludeCond.ignore_getValuesFromParent = true;
            }
        }
        /// <summary>
        /// Backing field for includeCond, used by print.
        /// </summary>
        private DataCondition _includeCond;
        /// <summary>
        /// Evaluated on demand like excludeCond; its records, and their copies, are taken out of a
        /// leaf's candidate list by the same removal steps.
        /// </summary>
        public DataCondition includeCond
        {
            get { return _includeCond; }
            set
            {
                _includeCond = value;
                // Same marking as excludeCond: the assigned condition gets
                // ignore_getValuesFromParent set on every non-null assignment.
                if (_includeCond != null) _includeCond.ignore_getValuesFromParent = true;
            }
        }
        /// <summary>
        /// Backing field. TemplateClone, getValuesFromParent3 and the clearData methods write it
        /// directly, so it can still become null even though the property refuses null.
        /// </summary>
        private CodeRangeCollection codeRangeColl;
        /// <summary>
        /// Ranges of codes a leaf record must fall into. A non-empty collection also turns any node
        /// with sub-conditions into a leaf and disables the standalone age shape.
        /// </summary>
        public CodeRangeCollection CodeRangeColl
        {
            get { return codeRangeColl; }
            set
            {
                // Null is rejected with a bare Exception; to clear the ranges, code inside this
                // class assigns the field instead.
                if (value == null) throw new Exception();
                codeRangeColl = value;
            }
        }

        /// <summary>
        /// Group-level rule: the merged length of the collected records' date spans must reach this
        /// duration.
        /// </summary>
        public TimeSpan? cumulativeTime;

        /// <summary>
        /// Copied by reference in TemplateClone and cleared after calculation; nothing else here
        /// reads it.
        /// </summary>
        public IdentificationCollection identColl;

        /// <summary>
        /// Ordered extra filters applied after the fixed ones at a leaf. Entries may be Occurrance
        /// values or ValueCondition, AgeTarget, DataMatch or TimePeriod objects; any other type
        /// makes evaluate2 throw.
        /// </summary>
        public List<object> logicList;

        //----------------------------------------------------

        public bool populationCriteriaSplit;
        /// <summary>
        /// Index of the population criteria split this child stands for; read by the split-count
        /// and passing-index methods when the parent has populationCriteriaSplit set.
        /// </summary>
        public int? populationCriteriaIndex;

        /// <summary>
        /// Marks a group whose direct children each carry a stratificationSplitIndex; the split
        /// methods throw if such a group has no children or a child lacks the index.
        /// </summary>
        public bool stratificationSplit;
        /// <summary>
        /// Index of the stratification split this child stands for, read through the parent's
        /// stratificationSplit.
        /// </summary>
        public int? stratificationSplitIndex;

        /// <summary>
        /// Marks a group whose children are alternatives per CqmStandard; evaluate2 and
        /// getDataWrapList pick one child by standard instead of combining all.
        /// </summary>
        public bool standardSplit;

        /// <summary>
        /// Per-split statistics kept sorted by splitIndex; setStats creates or updates one entry
        /// per measure split.
        /// </summary>
        public List<StatsCollection> statsCollSplitIndexSortedList;
        /// <summary>
        /// Id-sorted copy of the records that passed the last leaf evaluation; read by
        /// getResultCount, getDataWrapList and print, and cleared by resetResults.
        /// </summary>
        public List<DataWrapper> passingDataWrapIdSortedList;
        /// <summary>
        /// Cached result counts, at most one per standard, kept sorted by standard by
        /// getResultCount.
        /// </summary>
        public List<Result> resultList;

        #endregion "Public Fields"
        //------------------------------------------------
        #region "Print"

        /// <summary>
        /// Overriding Logic.print()
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="tabCount"></param>
        public override void print(StringBuilder sb, int tabCount)
        {
            // Guards against a null builder so the appends below do not throw.
            if (sb == null) sb = new StringBuilder();

            //------------------------------------------------
            //- PRINT STARTS HERE: DataCondition
            //------------------------------------------------

            //---- DATA CONDITION -- CONTENT
            //- Can ignore

            #region "DataCondition Content"

            //------------------------------------------------

            if (cqmPortionType.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                .Append(", Measure Portion Type: ").Append(cqmPortionType.Value.GetEnumDescription())
                .Append(Environment.NewLine);

            //---- LOGIC -- CONTENT

            base.print(sb, tabCount);

            #region "Portion Type Values"

            //---- <CQM_PORTIONTYPE> VARIBALES -- BEGIN

            //------------------------------------------------

            if (passingDataWrapIdSortedList.NotNullOrEmpty())
            {
                // The passing records are printed for both groups and leaves, one indented line
                // per record.
                sb.Append(NORMETOString.repeat("\t", tabCount))
                .Append(", passingDataWrapIdSortedList: ")
                .Append(Environment.NewLine);
                // The list position is printed in brackets, so entries can be matched to the
                // id-sorted order.
                for (int i = 0; i < passingDataWrapIdSortedList.Count; i++)
                {
                    // Each record is described through its own ToString.
                    DataWrapper dataWrap = passingDataWrapIdSortedList[i];
                    // Records sit one tab deeper than the header line.
                    sb.Append(NORMETOString.repeat("\t", tabCount + 1))
                        .Append("[").Append(i).Append("]: ")
                        .Append(dataWrap.ToString())
                        .Append(Environment.NewLine);
                }
            }

            //------------------------------------------------

            if (subColl != null && subColl.list.NotNullOrEmpty())
            {
                // Group-only settings: these are printed only when subColl has entries, and the
                // leaf settings below only when it does not.
                if (standardSplit) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Standard Split: ")
                    .Append(standardSplit)
                    .Append(Environment.NewLine);

                // Printed only when true.
                if (populationCriteriaSplit) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Population Criteria Split: ")
                    .Append(populationCriteriaSplit)
                    .Append(Environment.NewLine);

                // Printed only when true.
                if (stratificationSplit) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Stratification Split: ")
                    .Append(stratificationSplit)
                    .Append(Environment.NewLine);

                // Printed in the group branch because evaluate2 only enforces the count on groups.
                if (requiredMatchingCount.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Required Matching Count: ")
                    .Append(requiredMatchingCount.Value)
                    .Append(Environment.NewLine);

                // Printed in the group branch, matching where evaluate2 applies the cumulative
                // time rule.
                if (cumulativeTime.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Required Cumulative Time Span: ")
                    .Append(cumulativeTime.Value.ToString())
                    .Append(Environment.NewLine);
            }
            //--
            else if (subColl == null || !subColl.list.NotNullOrEmpty())
            {
                // Leaf branch: the test is the exact negation of the group test above, so exactly
                // one branch prints.
                if (dataTypeArr.NotNullOrEmpty())
                {
                    // Header line for the data types, each then printed by its enum description.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", dataTypeArr: ")
                    .Append(Environment.NewLine);
                    // Index order matches the order in which evaluate2 performs the lookups.
                    for (int i = 0; i < dataTypeArr.Length; i++)
                    {
                        // Each entry is printed through GetEnumDescription rather than its raw
                        // name.
                        DataType dataType = dataTypeArr[i];
                        // Data types sit one tab deeper than the header.
                        sb.Append(NORMETOString.repeat("\t", tabCount + 1))
                            .Append("[").Append(i).Append("]: ")
                            .Append(dataType.GetEnumDescription())
                            .Append(Environment.NewLine);
                    }
                }

                // Unset nullable settings print nothing, so the output lists only the configured
                // filters.
                if (entryType.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Entry Type: ").Append(entryType.Value.GetEnumDescription())
                    .Append(Environment.NewLine);

                // Only printed when set.
                if (entrySubType.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Entry Sub Type: ").Append(entrySubType.Value.GetEnumDescription())
                    .Append(Environment.NewLine);

                // Printed through the enum description.
                if (standard.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Standard Type: ")
                    .Append(standard.Value.GetEnumDescription())
                    .Append(Environment.NewLine);

                // Printed under the leaf branch, since an index is set on children of a split
                // group.
                if (populationCriteriaIndex.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Population Criteria Index: ")
                    .Append(populationCriteriaIndex.Value)
                    .Append(Environment.NewLine);

                // Same as the population index, for stratification children.
                if (stratificationSplitIndex.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Stratification Criteria Index: ")
                    .Append(stratificationSplitIndex.Value)
                    .Append(Environment.NewLine);

                // Printed only when set, true or false.
                if (includeAll.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Include All: ")
                    .Append(includeAll.Value)
                    .Append(Environment.NewLine);

                // Printed only when set, true or false.
                if (boolValueTarget.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Bool Value Target: ")
                    .Append(boolValueTarget.Value)
                    .Append(Environment.NewLine);

                // An empty string is treated like null and not printed, matching evaluate2, which
                // also skips the filter for empty values.
                if (!string.IsNullOrEmpty(requiredCodeSystemName)) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Required Code System Name: ")
                    .Append(requiredCodeSystemName)
                    .Append(Environment.NewLine);

                // Printed when set, even when false.
                if (requireNullflavor.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Require Null Flavor: ")
                    .Append(requireNullflavor.Value)
                    .Append(Environment.NewLine);

                // Printed only when non-empty.
                if (!string.IsNullOrEmpty(requiredValueSet)) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Required Value Set: ")
                    .Append(requiredValueSet)
                    .Append(Environment.NewLine);

                // Only the number of ranges is printed, not the ranges themselves.
                if (codeRangeColl != null && codeRangeColl.codeRangeList.NotNullOrEmpty()) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Code Range Collection: Count: ")
                    .Append(codeRangeColl.codeRangeList.Count)
                    .Append(Environment.NewLine);

                // Printed through the enum description.
                if (occurrance.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Occurrance: ")
                    .Append(occurrance.Value.GetEnumDescription())
                    .Append(Environment.NewLine);

                // Sub-objects print their own content recursively, one tab deeper.
                if (valueCondition != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Value Condition: ")
                        .Append(Environment.NewLine);
                    // The nested print receives the same builder, so its output interleaves in
                    // order.
                    valueCondition.print(sb, tabCount + 1);
                }

                // Same nesting pattern as valueCondition.
                if (ageTarget != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Age Target: ")
                        .Append(Environment.NewLine);
                    // The nested age target prints one tab deeper.
                    ageTarget.print(sb, tabCount + 1);
                }

                // Same nesting pattern.
                if (codeMatch != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Code Match: ")
                        .Append(Environment.NewLine);
                    // The nested data match prints one tab deeper.
                    codeMatch.print(sb, tabCount + 1);
                }

                // Printed when set, even when false.
                if (checkActive.HasValue) sb.Append(NORMETOString.repeat("\t", tabCount))
                    .Append(", Check Active: ").Append(checkActive.Value)
                    .Append(Environment.NewLine);

                // timePeriod is inherited from the Logic base and is printed here with the leaf
                // settings.
                if (timePeriod != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Time Period: ")
                        .Append(Environment.NewLine);
                    // The nested time period prints one tab deeper.
                    timePeriod.print(sb, tabCount + 1);
                }

                // The backing field is read directly; nested conditions print their whole subtree,
                // including their own passing records.
                if (_excludeCond != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Exclude Data Condition: ")
                        .Append(Environment.NewLine);
                    // Printed one tab deeper.
                    _excludeCond.print(sb, tabCount + 1);
                }

                // Same pattern for the include condition.
                if (_includeCond != null)
                {
                    // Header line before the nested block.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", Include Data Condition: ")
                        .Append(Environment.NewLine);
                    // Printed one tab deeper.
                    _includeCond.print(sb, tabCount + 1);
                }

                // logicList entries print in the order evaluate2 applies them.
                if (logicList.NotNullOrEmpty())
                {
                    // Header line for the logic list.
                    sb.Append(NORMETOString.repeat("\t", tabCount))
                        .Append(", logicList: ")
                        .Append(Environment.NewLine);
                    // Each entry is numbered by its list position.
                    for (int i = 0; i < logicList.Count; i++)
                    {
                        // Logic entries get a bracketed index line and then their own print two
                        // tabs deep.
                        if (logicList[i] is Logic)
                        {
                            // Cast is safe after the type test above.
                            Logic logic = (Logic)logicList[i];
                            // Index line for the nested entry.
                            sb.Append(NORMETOString.repeat("\t", tabCount + 1))
                                .Append("[").Append(i).Append("]: ")
                                .Append(Environment.NewLine);
                            // Nested content goes two tabs deep so it sits under the index line.
                            logic.print(sb, tabCount + 2);
                        }
                        else if (logicList[i] is Occurrance)
                        {
                            // Boxed Occurrance values are unboxed and printed inline on the index
                            // line.
                            Occurrance logic = (Occurrance)logicList[i];
                            // Entries that are neither Logic nor Occurrance print nothing.
                            sb.Append(NORMETOString.repeat("\t", tabCount + 1))
                                .Append("[").Append(i).Append("]: ")
                                .Append(logic.GetEnumDescription())
                                .Append(Environment.NewLine);
                        }
                    }
                }
            }

            //---- <CQM_PORTIONTYPE> VARIBALES -- END
            #endregion "Portion Type Values"

            //------------------------------------------------

            #endregion "DataCondition Content"
            //------------------------------------------------
            //- PRINT ENDS HERE: DataCondition
            //------------------------------------------------            

            print_bottom(sb, tabCount);
        }//--EOFunc--

        #endregion "Print"
        //------------------------------------------------
        #region "Init"

        public override void initSub2(ref long lastId)
        {
            // The base initialises its own parts first. The shared lastId counter then runs
            // through the sub-objects in a fixed order: age target, value condition, code match,
            // exclude, include, then the logic list.
            base.initSub2(ref lastId);

            //---- SELF -- VARIABLES
            //- Can ignore
            #region "DataCondition Variables"

            if (ageTarget != null) ageTarget.initSub(ref lastId);
            // Each initSub call receives the same lastId by reference, continuing the same
            // counter.
            if (valueCondition != null) valueCondition.initSub(ref lastId);
            // Runs after valueCondition.
            if (codeMatch != null) codeMatch.initSub(ref lastId);

            // Nested conditions initialise their own subtrees through initSub.
            if (excludeCond != null) excludeCond.initSub(ref lastId);
            // Runs after excludeCond.
            if (includeCond != null) includeCond.initSub(ref lastId);

            // Only the Logic-derived filter types get initSub; Occurrance entries need no ids and
            // are passed over.
            if (logicList.NotNullOrEmpty())
            {
                // List order fixes the order in which entries take ids.
                for (int i = 0; i < logicList.Count; i++)
                {
                    // Entries are typed as object, so each is type-tested below.
                    object obj = logicList[i];
                    // TimePeriod is tested first; each entry matches at most one branch.
                    if (obj is TimePeriod)
                    {
                        // Cast is safe after the type test.
                        TimePeriod child = (TimePeriod)obj;
                        // Continues the shared counter.
                        child.initSub(ref lastId);
                    }
                    else if (obj is AgeTarget)
                    {
                        // Cast is safe after the type test.
                        AgeTarget child = (AgeTarget)obj;
                        // Continues the shared counter.
                        child.initSub(ref lastId);
                    }
                    else if (obj is ValueCondition)
                    {
                        // Cast is safe after the type test.
                        ValueCondition child = (ValueCondition)obj;
                        // Continues the shared counter.
                        child.initSub(ref lastId);
                    }
                    else if (obj is DataMatch)
                    {
                        // Cast is safe after the type test.
                        DataMatch child = (DataMatch)obj;
                        // Continues the shared counter.
                        child.initSub(ref lastId);
                    }
                }
            }

            #endregion "DataCondition Variables"
            //------------------------------------------------
        }//--EOFunc--

        #endregion "Init"
        //------------------------------------------------
        #region "CQM-POPULATION-Comprehensive"

        public override Logic_Small makeNew_small()
        {
            // Returns an empty small form; convertToSmall(LogicBase) fills it afterwards.
            return new DataCondition_Small();
        }//--EOFunc--

        /// <summary>
        /// Copies this condition's settings into clone, creating it when null. A non-null clone of
        /// another type is rejected with an exception, and the clone2 instance is returned.
        /// </summary>
        public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            //------------------------------------------------
            #region "ERROR CHECK"

            if (clone != null && !(clone is DataCondition)) throw new Exception();

            #endregion "ERROR CHECK"
            //------------------------------------------------
            #region "INIT"

            if (clone == null) clone = new DataCondition();

            // The cast cannot fail, because of the type check and creation above.
            DataCondition clone2 = (DataCondition)clone;

            #endregion "INIT"
            //------------------------------------------------
            #region "NEW CLONING"

            //---- SAME
            clone2.cqmPortionType = this.cqmPortionType;

            // The plain settings in this block are shared by reference, so later changes to this
            // array or to the lists below affect both the template and the clone.
            clone2.dataTypeArr = this.dataTypeArr;

            // Value copy of the nullable enum.
            clone2.entryType = this.entryType;

            // Value copy of the nullable enum.
            clone2.entrySubType = this.entrySubType;

            // Value copy of the nullable enum.
            clone2.standard = this.standard;

            // Value copy of the nullable bool.
            clone2.includeAll = this.includeAll;

            // Strings are immutable, so sharing them is harmless.
            clone2.requiredCodeSystemName = this.requiredCodeSystemName;

            // Shared reference to the same collection.
            clone2.standOverrideValueSetColl = this.standOverrideValueSetColl;

            // Value copy of the nullable bool.
            clone2.ignorePlaceDataInMainCqmStandard = this.ignorePlaceDataInMainCqmStandard;

            // Value copy of the nullable bool.
            clone2.boolValueTarget = this.boolValueTarget;

            // Value copy; the value set string beside it is shared.
            clone2.requireNullflavor = this.requireNullflavor;
            clone2.requiredValueSet = this.requiredValueSet;

            // Written without this., but it reads the same field of the template.
            clone2.addPassingDataWrapCountToCqmPortionResultCount = addPassingDataWrapCountToCqmPortionResultCount;

            // Shared reference to the same list.
            clone2.ignoreFidList = this.ignoreFidList;

            // Value copy of the nullable enum.
            clone2.occurrance = this.occurrance;

            // Value copy of the nullable bool.
            clone2.checkActive = this.checkActive;

            //---- DIFFERENT
            if (this.ageTarget != null) clone2.ageTarget = (AgeTarget)this.ageTarget.TemplateClone(clone2, ref lastId);
            // Unlike the shared settings above, sub-objects are template-cloned with clone2 as
            // their parent and take new ids from lastId.
            if (this.valueCondition != null) clone2.valueCondition = (ValueCondition)this.valueCondition.TemplateClone(clone2, ref lastId);
            // Same treatment as valueCondition.
            if (this.codeMatch != null) clone2.codeMatch = (DataMatch)this.codeMatch.TemplateClone(clone2, ref lastId);
            // Assigned through the property, so the cloned exclude condition gets
            // ignore_getValuesFromParent set.
            if (this.excludeCond != null) clone2.excludeCond = (DataCondition)this.excludeCond.TemplateClone(clone2, ref lastId);
            // Same marking for the include condition.
            if (this.includeCond != null) clone2.includeCond = (DataCondition)this.includeCond.TemplateClone(clone2, ref lastId);

            //------------------------------------------------

            clone2.codeRangeColl = this.codeRangeColl;

            //------------------------------------------------

            clone2.requiredMatchingCount = this.requiredMatchingCount;

            // Group-level rules are copied as values; the code range collection above is shared
            // through the field, bypassing the null-rejecting setter.
            clone2.cumulativeTime = this.cumulativeTime;

            // Shared reference to the same collection.
            clone2.identColl = this.identColl;

            // A non-empty logic list gets a new list on the clone; when the source is null or
            // empty, the clone keeps whatever list it already had.
            if (this.logicList.NotNullOrEmpty())
            {
                // A fresh list, so adding to the clone's list does not change the template's.
                clone2.logicList = new List<object>();
                // Source order is kept, so the filters run in the same order on the clone.
                foreach (object child in this.logicList)
                {
                    // Boxed Occurrance values are reused as they are.
                    object clonedChild = child;
                    // Logic entries are template-cloned with clone2 as parent, taking new ids.
                    if (child is Logic) clonedChild = ((Logic)child).TemplateClone(clone2, ref lastId);

                    // Cloned or reused entries are appended in order.
                    clone2.logicList.Add(clonedChild);
                }
            }

            //------------------------------------------------

            clone2.populationCriteriaSplit = this.populationCriteriaSplit;

            // Split flags and indexes are copied as values, so a cloned split group still finds
            // its children by the same indexes.
            clone2.populationCriteriaIndex = this.populationCriteriaIndex;

            // Value copy of the flag.
            clone2.stratificationSplit = this.stratificationSplit;

            // Value copy of the nullable index.
            clone2.stratificationSplitIndex = this.stratificationSplitIndex;

            // Value copy of the flag.
            clone2.standardSplit = this.standardSplit;

            // The statistics list goes through BasicUtilities.cloneList instead of being shared
            // like the other lists.
            clone2.statsCollSplitIndexSortedList = BasicUtilities.cloneList(this.statsCollSplitIndexSortedList, true, false, true, (object[])null);

            //---- CONTINUE BASE TEMPLATE CLONE
            TemplateClone(clone2, parent, ref lastId);

            #endregion "NEW CLONING"
            //------------------------------------------------

            return clone2;
        }//--EOFunc--

        /// <summary>
        /// Drops evaluation output so the condition can be evaluated again. With full set, the
        /// cached per-standard counts also go; the passing records and statistics are always
        /// cleared.
        /// </summary>
        public override void resetResults(bool full)
        {
            //------------------------------------------------
            #region "RESET"

            base.resetResults(full);

            // resultList is only cleared on a full reset, so a partial reset keeps the counts from
            // getResultCount.
            if (full) resultList = null;

            // Each sub-object gets the same full flag.
            if (ageTarget != null) ageTarget.resetResults(full);
            // Same full flag.
            if (valueCondition != null) valueCondition.resetResults(full);
            // Same full flag.
            if (codeMatch != null) codeMatch.resetResults(full);

            // Nested conditions reset their whole subtree.
            if (excludeCond != null) excludeCond.resetResults(full);
            // Same for the include condition.
            if (includeCond != null) includeCond.resetResults(full);

            // Cleared unconditionally; getResultCount reads this list, so it should be called
            // before a reset, not after.
            passingDataWrapIdSortedList = null;
            // Statistics are rebuilt by the next setStats.
            statsCollSplitIndexSortedList = null;

            //---- LogicList
            if (logicList.NotNullOrEmpty())
            {
                // Occurrance entries hold no results, so only Logic entries are reset.
                foreach (object obj in logicList)
                    if (obj is Logic) ((Logic)obj).resetResults(full);
            }
            #endregion "RESET"
            //------------------------------------------------
        }//--EOFunc--

        /// <summary>
        /// Remove DataWrapper object reference
        /// </summary>
        /// <returns></returns>
        public virtual object clone()
        {
            // Shallow copy: baseClone copies the base state, and the fields below are shared by
            // reference. The passing records, resultList, statistics, population and
            // stratification split settings, cumulativeTime and identColl are not carried over.
            DataCondition child = new DataCondition();
            baseClone(child);

            child.cqmPortionType = this.cqmPortionType;

            child.dataTypeArr = this.dataTypeArr;

            child.ageTarget = this.ageTarget;
            child.valueCondition = this.valueCondition;
            child.codeMatch = this.codeMatch;

            child.excludeCond = this.excludeCond;
            child.includeCond = this.includeCond;

            child.codeRangeColl = this.codeRangeColl;

            child.ignoreFidList = this.ignoreFidList;

            child.requireNullflavor = this.requireNullflavor;
            child.requiredValueSet = this.requiredValueSet;

            child.occurrance = this.occurrance;

            child.requiredMatchingCount = this.requiredMatchingCount;

            child.checkActive = this.checkActive;

            child.boolValueTarget = this.boolValueTarget;

            child.standardSplit = this.standardSplit;
            child.standard = this.standard;

            child.includeAll = this.includeAll;

            child.requiredCodeSystemName = this.requiredCodeSystemName;

            child.standOverrideValueSetColl = this.standOverrideValueSetColl;

            child.entryType = this.entryType;

            child.entrySubType = this.entrySubType;

            child.ignorePlaceDataInMainCqmStandard = this.ignorePlaceDataInMainCqmStandard;

            child.addPassingDataWrapCountToCqmPortionResultCount = this.addPassingDataWrapCountToCqmPortionResultCount;

            child.logicList = this.logicList;

            return child;
        }//--EOFunc--

        /// <summary>
        /// With clearSub true, the child tree is dropped as well before the rest of the settings
        /// are cleared.
        /// </summary>
        public void clearData_postCalculate(bool clearSub)
        {
            if (clearSub) subColl = null;

            // Calls the override below, which also runs the base clearing.
            clearData_postCalculate();
        }//--EOFunc--

        /// <summary>
        /// Frees the filter configuration after calculation. cqmPortionType, dataTypeArr,
        /// entryType, cumulativeTime, the split flags and indexes, statsCollSplitIndexSortedList
        /// and resultList are kept, so split lookups and statistics can still be read.
        /// </summary>
        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();

            ageTarget = null;
            valueCondition = null;
            codeMatch = null;

            excludeCond = null;
            includeCond = null;

            passingDataWrapIdSortedList = null;

            // Written through the field because the CodeRangeColl setter throws on null.
            codeRangeColl = null;
            ignoreFidList = null;
            requireNullflavor = null;
            requiredValueSet = null;
            occurrance = null;
            requiredMatchingCount = null;
            checkActive = null;
            boolValueTarget = null;
            standard = null;
            includeAll = null;
            requiredCodeSystemName = null;
            standOverrideValueSetColl = null;
            entrySubType = null;
            ignorePlaceDataInMainCqmStandard = null;

            identColl = null;

            addPassingDataWrapCountToCqmPortionResultCount = null;

            logicList = null;
        }//--EOFunc--

        /// <summary>
        /// Same as clearData_postCalculate(bool), but it leads into the measure-total clearing,
        /// which removes more state.
        /// </summary>
        public void clearData_postCalculateMeasureResultTotals(bool clearSub)
        {
            if (clearSub) subColl = null;

            clearData_postCalculateMeasureResultTotals();
        }//--EOFunc--

        /// <summary>
        /// Clears the same settings as clearData_postCalculate, plus entryType, both split indexes
        /// and resultList. Only cqmPortionType, dataTypeArr, cumulativeTime, the split flags and
        /// the statistics survive.
        /// </summary>
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();

            ageTarget = null;
            valueCondition = null;
            codeMatch = null;

            excludeCond = null;
            includeCond = null;

            passingDataWrapIdSortedList = null;

            // Field write for the same reason as in clearData_postCalculate.
            codeRangeColl = null;
            ignoreFidList = null;
            requireNullflavor = null;
            requiredValueSet = null;
            occurrance = null;
            requiredMatchingCount = null;
            checkActive = null;
            boolValueTarget = null;

            // Clearing these makes getPopulationCriteriaSplitCount skip this node when it is
            // counted under a split parent.
            populationCriteriaIndex = null;
            stratificationSplitIndex = null;

            standard = null;
            includeAll = null;
            requiredCodeSystemName = null;
            standOverrideValueSetColl = null;
            entryType = null;
            entrySubType = null;
            ignorePlaceDataInMainCqmStandard = null;

            identColl = null;

            addPassingDataWrapCountToCqmPortionResultCount = null;

            // Removes the cached per-standard counts, unlike clearData_postCalculate.
            resultList = null;

            logicList = null;
        }//--EOFunc--

        /// <summary>
        /// Fills an existing small form. It requires a non-null DataCondition_Small; any other type
        /// fails at the cast.
        /// </summary>
        public override void convertToSmall(LogicBase small)
        {
            // Null is rejected before the cast.
            if (small == null) throw new Exception();

            // Casting fails for any other small type.
            DataCondition_Small dataCondition_Small = (DataCondition_Small)small;

            // The base part is copied first.
            convertToSmall_base(dataCondition_Small);

            // Also computes the passing split indexes, and
            // getPassingPopulationCriteriaSplitIndexList throws when no parent measure spec is
            // found, so this conversion needs the condition attached under a measure.
            dataCondition_Small.set(result,
                                    this.dataWrapListDataTypeIdSorted,
                                    this.subColl,
                                    this.cqmPortionType,
                                    this.dataTypeArr,
                                    this.populationCriteriaSplit,
                                    this.populationCriteriaIndex,
                                    this.stratificationSplit,
                                    this.stratificationSplitIndex,
                                    this.standardSplit,
                                    this.entryType,
                                    this.statsCollSplitIndexSortedList,
                                    getPassingPopulationCriteriaSplitIndexList(),
                                    getPassingStratificationSplitIndexList(),
                                    this.resultList);
        }//--EOFunc--

        /// <summary>
        /// Builds a new small form through set alone; unlike the overload above, it does not call
        /// convertToSmall_base.
        /// </summary>
        public virtual DataCondition_Small convertToSmall()
        {
            // Fresh instance, filled by set below.
            DataCondition_Small small = new DataCondition_Small();

            // Same arguments as the overload above, including the split-index lookups that need a
            // parent measure spec.
            small.set(result,
                    this.dataWrapListDataTypeIdSorted,
                    this.subColl,
                    this.cqmPortionType,
                    this.dataTypeArr,
                    this.populationCriteriaSplit,
                    this.populationCriteriaIndex,
                    this.stratificationSplit,
                    this.stratificationSplitIndex,
                    this.standardSplit,
                    this.entryType,
                    this.statsCollSplitIndexSortedList,
                    getPassingPopulationCriteriaSplitIndexList(),
                    getPassingStratificationSplitIndexList(),
                    this.resultList);

            return small;
        }//--EOFunc--

        /// <summary>
        /// Pushes this condition's settings down to a child DataCondition. Each setting is copied
        /// only when this node has it and the child does not, so the child's own values win; other
        /// Logic types are ignored and null throws. Example: parent requireNullflavor true and
        /// child null → child gets true; child false → stays false.
        /// </summary>
        protected override void getValuesFromParent3(Logic child, ref long lastId)
        {
            // A null child is rejected.
            if (child == null) throw new Exception();
            // Children of other Logic types are left unchanged.
            if (!(child is DataCondition)) return;

            // Cast is safe after the type test.
            DataCondition child2 = (DataCondition)child;

            // Arrays and collections are handed down by reference, not copied.
            if (dataTypeArr != null && child2.dataTypeArr == null) child2.dataTypeArr = this.dataTypeArr;

            // Inherited only when the child has none.
            if (entryType != null && child2.entryType == null) child2.entryType = this.entryType;

            // Inherited only when the child has none.
            if (entrySubType != null && child2.entrySubType == null) child2.entrySubType = this.entrySubType;

            // Inherited only when the child has none.
            if (standard != null && child2.standard == null) child2.standard = this.standard;

            // Inherited only when the child has none.
            if (includeAll != null && child2.includeAll == null) child2.includeAll = this.includeAll;

            // Inherited only when the child has none.
            if (requiredCodeSystemName != null && child2.requiredCodeSystemName == null) child2.requiredCodeSystemName = this.requiredCodeSystemName;

            // Inherited by reference.
            if (standOverrideValueSetColl != null && child2.standOverrideValueSetColl == null) child2.standOverrideValueSetColl = this.standOverrideValueSetColl;

            // Inherited only when the child has none.
            if (ignorePlaceDataInMainCqmStandard != null && child2.ignorePlaceDataInMainCqmStandard == null) child2.ignorePlaceDataInMainCqmStandard = this.ignorePlaceDataInMainCqmStandard;

            // Inherited only when the child has none.
            if (boolValueTarget != null && child2.boolValueTarget == null) child2.boolValueTarget = this.boolValueTarget;

            // Inherited only when the child has none.
            if (requireNullflavor != null && child2.requireNullflavor == null) child2.requireNullflavor = this.requireNullflavor;
            // Inherited only when the child has none.
            if (requiredValueSet != null && child2.requiredValueSet == null) child2.requiredValueSet = this.requiredValueSet;

            // Inherited only when the child has none.
            if (addPassingDataWrapCountToCqmPortionResultCount != null && child2.addPassingDataWrapCountToCqmPortionResultCount == null) child2.addPassingDataWrapCountToCqmPortionResultCount = this.addPassingDataWrapCountToCqmPortionResultCount;

            // Inherited by reference.
            if (ignoreFidList != null && child2.ignoreFidList == null) child2.ignoreFidList = this.ignoreFidList;

            // Inherited only when the child has none.
            if (occurrance != null && child2.occurrance == null) child2.occurrance = this.occurrance;

            // Inherited only when the child has none.
            if (checkActive != null && child2.checkActive == null) child2.checkActive = this.checkActive;

            // Sub-objects are template-cloned with child2 as parent rather than shared, taking new
            // ids from lastId.
            if (ageTarget != null && child2.ageTarget == null) child2.ageTarget = (AgeTarget)this.ageTarget.TemplateClone(child2, ref lastId);
            // Same cloning as ageTarget.
            if (valueCondition != null && child2.valueCondition == null) child2.valueCondition = (ValueCondition)this.valueCondition.TemplateClone(child2, ref lastId);
            // Same cloning as ageTarget.
            if (codeMatch != null && child2.codeMatch == null) child2.codeMatch = (DataMatch)this.codeMatch.TemplateClone(child2, ref lastId);

            // Assigned through the property, so the inherited copy is marked with
            // ignore_getValuesFromParent.
            if (excludeCond != null && child2.excludeCond == null) child2.excludeCond = (DataCondition)this.excludeCond.TemplateClone(child2, ref lastId);
            // Same marking for the include condition.
            if (includeCond != null && child2.includeCond == null) child2.includeCond = (DataCondition)this.includeCond.TemplateClone(child2, ref lastId);

            // Field write, sharing the parent's collection.
            if (codeRangeColl != null && child2.codeRangeColl == null) child2.codeRangeColl = this.codeRangeColl;

            // Inherited only when the child has none.
            if (requiredMatchingCount != null && child2.requiredMatchingCount == null) child2.requiredMatchingCount = this.requiredMatchingCount;

            // Inherited only when the child has none.
            if (cumulativeTime != null && child2.cumulativeTime == null) child2.cumulativeTime = this.cumulativeTime;

            // Unlike the single settings, the logic list is merged: the parent's entries are added
            // even when the child has its own.
            if (logicList.NotNullOrEmpty())
            {
                // Starts null and is passed by ref to ValneVo.Add.
                List<object> clonedLogicList = null;
                foreach (object child3 in this.logicList)
                {
                    object clonedChild = child3;
                    // Logic entries are cloned with child2 as parent; Occurrance values are
                    // reused.
                    if (child3 is Logic) clonedChild = ((Logic)child3).TemplateClone(child2, ref lastId);
                    // Entries are collected in the parent's order.
                    ValneVo.Add(ref clonedLogicList, clonedChild);
                }

                // Inserted at position 0, so the parent's filters come ahead of the child's own
                // entries in evaluate2.
                ValneVo.InsertRange(ref child2.logicList, clonedLogicList, 0);
            }
        }//--EOFunc--

        #region "GetResultCount"

        /// <summary>
        /// Get a traverse the previously set _result of this DataCondition and its subColl's recursively for all passing DataWrapper objects (including matching CqmStandard)
        /// </summary>
        /// <param name="standard"></param>
        /// <returns></returns>
        public int getResultCount(EnumTypes_CQM.CqmStandard standard)
        {

            // Computes this condition's count for one standard and caches it. The old cached entry
            // for that standard is removed first, so repeated calls replace rather than add.
            Result resultToRemove = new Result();
            resultToRemove.stand = standard;
            ValneVo.RemoveAllMatching(resultToRemove, resultList, Result.CompareStandard());

            // Worked example: result true, addPassingDataWrapCountToCqmPortionResultCount true, a
            // leaf with 3 passing records → 3; the same leaf with the flag unset → 1.
            int resultCount = getResultCount2(standard);

            // A new Result pairs the standard with the computed count.
            Result result = new Result(standard, resultCount);
            // Sorted insert by standard keeps resultList ordered for later lookups.
            ValneVo.InsertIntoSortedList(ref resultList, result, Result.CompareStandard());

            // The same value that was just cached is returned.
            return resultCount;
        }//--EOFunc--

        /// <summary>
        /// Turns the stored result and the record counts into a number: 0 when result is false or
        /// unset, otherwise the counted records when counting is in effect, otherwise 1.
        /// </summary>
        private int getResultCount2(EnumTypes_CQM.CqmStandard standard)
        {
            // A condition that never stored a true result counts nothing, whatever records it
            // holds.
            if (!this.result.HasValue || !this.result.Value) return 0;

            // Null means no node in the subtree counts records.
            int? passingDataWrapResultCount = getPassingDataWrapResultCount(standard);
            // A counted 0 is returned as 0 and does not fall back to 1.
            if (passingDataWrapResultCount.HasValue) return passingDataWrapResultCount.Value;

            //- Default
            return 1;
        }//--EOFunc--

        /// <summary>
        /// Recursive record counter that returns null when nothing in the subtree counts records. A
        /// node with the counting flag counts its own passing records, or its chosen or summed
        /// children. A node without the flag only sums children that return a value. Example: flag
        /// unset here, child A (flag on, 2 passing records), child B a plain leaf (null) → 2.
        /// </summary>
        private int? getPassingDataWrapResultCount(EnumTypes_CQM.CqmStandard standard)
        {
            // Stays null unless some branch counts.
            int? passingDataWrapResultCount = null;

            // The flag must be set and true to count at this node.
            if (this.addPassingDataWrapCountToCqmPortionResultCount != null && this.addPassingDataWrapCountToCqmPortionResultCount.Value)
            {
                // An explicitly false result counts as zero; an unset result still falls through
                // to counting.
                if (this.result != null && !this.result.Value)
                {
                    // Zero, not null, so callers see an explicit count.
                    passingDataWrapResultCount = 0;
                    // Returns at once without visiting children.
                    return passingDataWrapResultCount;
                }
                else if (this.subColl != null && this.subColl.list.NotNullOrEmpty())
                {
                    // With standardSplit, only the child for the requested standard is counted.
                    if (this.standardSplit)
                    {
                        // Stays null if no child has the standard, which leaves the count null.
                        DataCondition conditionForStandard = null;
                        // The first child whose standard matches wins.
                        foreach (DataCondition subCondition in this.subColl.list)
                        {
                            // Children without a standard are skipped.
                            if (subCondition.standard.HasValue && subCondition.standard.Value.Equals(standard))
                            {
                                // Remembered for the count below.
                                conditionForStandard = subCondition;
                                // Stops at the first match.
                                break;
                            }
                        }

                        // The chosen child's own flags decide how it counts.
                        if (conditionForStandard != null) passingDataWrapResultCount = conditionForStandard.getPassingDataWrapResultCount(standard);
                    }
                    else
                    {
                        // Without a split, the children's non-null counts are summed.
                        foreach (DataCondition subCondition in this.subColl.list)
                        {
                            // Each child decides recursively.
                            int? subPassingDataWrapResultCount = subCondition.getPassingDataWrapResultCount(standard);
                            // Children returning null are skipped and do not turn the sum into 0.
                            if (subPassingDataWrapResultCount.HasValue)
                            {
                                // The total starts at 0 only once some child has counted.
                                if (!passingDataWrapResultCount.HasValue) passingDataWrapResultCount = 0;
                                // Adds this child's count to the total.
                                passingDataWrapResultCount += subPassingDataWrapResultCount.Value;
                            }
                        }
                    }
                }
                else passingDataWrapResultCount = this.passingDataWrapIdSortedList.getCount();
            }
            else if (this.subColl != null && this.subColl.list.NotNullOrEmpty())
            {
                foreach (DataCondition subCondition in this.subColl.list)
                {
                    // Without the flag here, only children that count for themselves contribute,
                    // and a leaf without the flag returns null.
                    int? subPassingDataWrapResultCount = subCondition.getPassingDataWrapResultCount(standard);
                    if (subPassingDataWrapResultCount.HasValue)
                    {
                        if (!passingDataWrapResultCount.HasValue) passingDataWrapResultCount = 0;
                        passingDataWrapResultCount += subPassingDataWrapResultCount.Value;
                    }
                }
            }

            // Null when no node in the subtree counted.
            return passingDataWrapResultCount;
        }//--EOFunc--

        #endregion "GetResultCount"

        /// <summary>
        /// Gathers the records that passed for a standard. A leaf returns a copy of its passing
        /// list; a split group merges the MeaningfulUse child's records with those of the child for
        /// the requested standard; a plain group unions all children. Lists are merged sorted by
        /// data type and id, and null means nothing was found.
        /// </summary>
        public List<DataWrapper> getDataWrapList(CqmStandard cqmStandard)
        {
            // Returns null for a missing standard, or when there are neither passing records nor
            // children.
            if (cqmStandard == null || (!this.passingDataWrapIdSortedList.NotNullOrEmpty() && !LogicCollection.NotNullOrEmpty(this.subColl))) return null;

            List<DataWrapper> returnList = null;
            // A non-empty passing list wins even on a group, and a fresh copy is returned, so
            // callers may modify it.
            if (this.passingDataWrapIdSortedList.NotNullOrEmpty()) return this.passingDataWrapIdSortedList.getNewList();
            else if (standardSplit)
            {
                // A split group needs the requested standard's enum value.
                if (!cqmStandard.stand.HasValue) throw new Exception();
                // Reused by both lookups below.
                DataCondition conditionForStandard = null;

                //---- Handle special CqmStandard case of MeausreUse (in case of final CQM Standard not having been listed explicitly in "standard" attributes)
                if (!cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                {
                    // When the request is not MeaningfulUse itself, the MeaningfulUse child's
                    // records are included too.
                    foreach (DataCondition subCondition in this.subColl.list)
                    {
                        // Only a child explicitly marked MeaningfulUse qualifies.
                        if (subCondition.standard.HasValue && subCondition.standard.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                        {
                            // Remembered for the merge below.
                            conditionForStandard = subCondition;
                            // Stops at the first match.
                            break;
                        }
                    }
                    // Merged sorted by data type and id into the result list.
                    if (conditionForStandard != null) ValneVo.InsertListIntoSortedList(ref returnList, conditionForStandard.getDataWrapList(cqmStandard), DataWrapper.CompareDataTypeAndId(), false);
                }

                //---- Main lookup
                foreach (DataCondition subCondition in this.subColl.list)
                {
                    // The loop only overwrites conditionForStandard on a match, so the
                    // MeaningfulUse child picked above can remain chosen.
                    if (subCondition.standard.HasValue && subCondition.standard.Value.Equals(cqmStandard.stand.Value))
                    {
                        // Remembered for the merge below.
                        conditionForStandard = subCondition;
                        // Stops at the first match.
                        break;
                    }
                }

                // Adds the chosen child's records to those already merged.
                if (conditionForStandard != null) ValneVo.InsertListIntoSortedList(ref returnList, conditionForStandard.getDataWrapList(cqmStandard), DataWrapper.CompareDataTypeAndId(), false);

                // Null when neither child contributed.
                return returnList;
            }
            else
            {
                //- Joining a union of the dataWrapLists from all results subDataConditions as a whole
                foreach (DataCondition subCondition in this.subColl.list)
                    ValneVo.InsertListIntoSortedList(ref returnList, subCondition.getDataWrapList(cqmStandard), DataWrapper.CompareDataTypeAndId(), false);

                // Each child recurses, and the sorted inserts build one merged list.
                return returnList;
            }
        }//--EOFunc--

        #endregion "CQM-POPULATION-Comprehensive"
        //------------------------------------------------
        #region "**** CQM-PORTION **** 20150206"

        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, ref long lastId)
        {
            // Simplest entry: no included list, no refresh, not in reload.
            return evaluate(cqmStandard, patientDataContainer, reportingPeriod, false, false, ref lastId);
        }
        /// <summary>
        /// Entry for callers that supply their own candidate records instead of a data-type lookup.
        /// </summary>
        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, bool useIncludedDataWrapList, List<DataWrapper> includedDataWrapIdSortedList, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl = null)
        {
            // refresh and inReload are passed as false.
            return evaluate(cqmStandard, patientDataContainer, reportingPeriod, useIncludedDataWrapList, includedDataWrapIdSortedList, false, false, ref lastId, dataWrapInjectColl);
        }
        /// <summary>
        /// Entry for refresh or reload runs without an included list.
        /// </summary>
        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, bool refresh, bool inReload, ref long lastId)
        {
            // Passes no included list and no injection collection.
            return evaluate(cqmStandard, patientDataContainer, reportingPeriod, false, null, refresh, inReload, ref lastId);
        }

        //- THIS WILL BE TOP LVL INITIATED VERSION
        public bool evaluate(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, bool useIncludedDataWrapList, List<DataWrapper> includedDataWrapIdSortedList, bool refresh, bool inReload, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl = null)
        {
            // evaluate2 is called with topLvl true, and its result is always returned. It is only
            // stored in this.result when the request fits this condition, as tested below.
            bool result = evaluate2(cqmStandard, patientDataContainer, reportingPeriod, useIncludedDataWrapList, includedDataWrapIdSortedList, true, refresh, inReload, ref lastId, dataWrapInjectColl);

            // Stored when there is no own standard and MeaningfulUse is requested, when the own
            // standard equals the request, or when includeAll is true. Example: standard set to
            // another standard and a MeaningfulUse request → not stored, so getResultCount still
            // sees the earlier result.
            if ((!this.standard.HasValue && cqmStandard != null && cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                || (this.standard.HasValue && cqmStandard != null && cqmStandard.stand.Value.Equals(this.standard.Value))
                || (this.includeAll.HasValue && this.includeAll.Value))
            {
                // Group logic and getResultCount read this stored value.
                this.result = result;
            }

            // Returned whether or not it was stored.
            return result;
        }//--EOFunc--

        /// <summary>
        /// Dispatches on shape: standalone age check, logical group, or leaf. On failure it sets
        /// failurePoint to the stage that emptied the candidates. A leaf's survivors are stored in
        /// this node's lists and in the measure-spec or standard lists.
        /// </summary>
        private bool evaluate2(CqmStandard cqmStandard, PatientDataContainer patientDataContainer, ReportingPeriod reportingPeriod, bool useIncludedDataWrapList, List<DataWrapper> includedDataWrapIdSortedList, bool topLvl, bool refresh, bool InReload, ref long lastId, DataWrapper_InjectionCollection dataWrapInjectColl = null)
        {
            //------------------------------------------------
            #region "#ERROR-CHECK / INITS#"

            if (cqmStandard == null || patientDataContainer == null) throw new Exception();

            // Child injection collections are derived per branch below; null is passed on when the
            // caller gave none.
            DataWrapper_InjectionCollection dataWrapInjectColl2 = null;

            #endregion "#ERROR-CHECK / INITS#"
            //------------------------------------------------
            #region "Standalone AgeTarget - CQL Example: [Condition: Age at end of Measurement Period >= 12 (years)]"

            if (this.ageTarget != null
                && ((this.ageTarget.yearValue.HasValue && this.ageTarget.equalityOperator.HasValue) || LogicCollection.NotNullOrEmpty(this.ageTarget.subColl))
                && !LogicCollection.NotNullOrEmpty(this.subColl)
                && !CodeRangeCollection.NotNullOrEmpty(this.CodeRangeColl))
            {
                // The standalone shape applies only with a complete age target, no sub-conditions
                // and no code ranges. The age target gets a null date, unlike the per-record check
                // at a leaf, and no records are gathered.
                bool outBool = this.ageTarget.evaluate(cqmStandard, patientDataContainer, reportingPeriod, null, refresh, ref lastId);
                // failurePoint names the stage that failed, for diagnosis.
                if (!outBool) failurePoint = "Standalone AgeTarget";
                // Returns directly, so passingDataWrapIdSortedList keeps its previous value.
                return outBool;
            }

            #endregion "Standalone AgeTarget - CQL Example: [Condition: Age at end of Measurement Period >= 12 (years)]"
            //------------------------------------------------
            #region "Sub-Logic Exists - Is Logical Group (agnostic of AND / OR mode)"

            else if (LogicCollection.NotNullOrEmpty(this.subColl) && !CodeRangeCollection.NotNullOrEmpty(this.CodeRangeColl))
            {
                //------------------------------------------------

                #region "CqmStandard Split"

                if (standardSplit)
                {
                    // A group reaches here only if it has sub-conditions and no code ranges; with
                    // code ranges it is treated as a leaf. A split needs the requested standard
                    // value.
                    if (!cqmStandard.stand.HasValue) throw new Exception();
                    // Holds the MeaningfulUse child's result when that child is evaluated first.
                    bool? result1 = null;

                    //---- Handle special CqmStandard case of MeausreUse (in case of final CQM Standard not having been listed explicitly in "standard" attributes)
                    //------------------------------------------------

                    DataCondition conditionForStandard = null;
                    // When another standard is requested, the MeaningfulUse child is evaluated
                    // first, so its records are also in place for getDataWrapList.
                    if (!cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                    {
                        // The first child marked MeaningfulUse is used.
                        foreach (DataCondition subCondition in this.subColl.list)
                        {
                            // Children without a standard are skipped.
                            if (subCondition.standard.HasValue && subCondition.standard.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse))
                            {
                                // Remembered for evaluation below.
                                conditionForStandard = subCondition;
                                // Stops at the first match.
                                break;
                            }
                        }

                        // Only evaluated when such a child exists.
                        if (conditionForStandard != null)
                        {
                            //------------------------------------------------

                            dataWrapInjectColl2 = null;
                            // Injection data is narrowed to the chosen child by its position in
                            // subColl.
                            if (dataWrapInjectColl != null)
                            {
                                // Position of the child within subColl.
                                int? injectCollIndex = ValneVo.getIndexOfValue(this.subColl.list, conditionForStandard);
                                // The chosen child must be found in the list it came from.
                                if (!injectCollIndex.HasValue) throw new Exception();
                                // Derived for the MeaningfulUse child at its subColl position.
                                dataWrapInjectColl2 = dataWrapInjectColl.getNew(LogicType.DataCondition, true, 1, injectCollIndex.Value);
                            }

                            //------------------------------------------------

                            result1 = conditionForStandard.evaluate(cqmStandard, patientDataContainer, reportingPeriod, useIncludedDataWrapList, includedDataWrapIdSortedList, refresh, InReload, ref lastId, dataWrapInjectColl2);
                        }
                    }

                    //---- Main bool lookup
                    foreach (DataCondition subCondition in this.subColl.list)
                    {
                        // Main lookup for the requested standard's child.
                        if (subCondition.standard.HasValue && subCondition.standard.Value.Equals(cqmStandard.stand.Value))
                        {
                            // Overwrites the MeaningfulUse choice only on a match.
                            conditionForStandard = subCondition;
                            // Stops at the first match.
                            break;
                        }
                    }

                    // Reached only when neither a MeaningfulUse child nor a matching child exists;
                    // then the method throws.
                    if (conditionForStandard == null)
                    {
                        // Any stored MeaningfulUse result is returned before throwing.
                        if (result1.HasValue) return result1.Value;
                        else throw new Exception();
                    }

                    //- *** IGNORE TOP LVL REFRESH ***
                    dataWrapInjectColl2 = null;
                    // The injection collection is narrowed again for the child chosen by the main
                    // lookup.
                    if (dataWrapInjectColl != null)
                    {
                        // Position of the chosen child within subColl.
                        int? injectCollIndex = ValneVo.getIndexOfValue(this.subColl.list, conditionForStandard);
                        // The chosen child must be found in subColl.
                        if (!injectCollIndex.HasValue) throw new Exception();
                        // Derived for the chosen child at its subColl position.
                        dataWrapInjectColl2 = dataWrapInjectColl.getNew(LogicType.DataCondition, false, 1, injectCollIndex.Value);
                    }

                    // The chosen child's result is the group's result; other children are not
                    // evaluated.
                    return conditionForStandard.evaluate(cqmStandard, patientDataContainer, reportingPeriod, useIncludedDataWrapList, includedDataWrapIdSortedList, refresh, InReload, ref lastId, dataWrapInjectColl2);
                }

                #endregion "CqmStandard Split"
                //------------------------------------------------
                else
                {
                    // Filled below from the children's passing records.
                    List<DataWrapper> dataWrapList = null;

                    // Every child is evaluated, and each stores its own result and records. The
                    // booleans returned here are discarded; subColl.evaluate() combines the
                    // outcome at the end.
                    for (int i = 0; i < subColl.list.Count; i++)
                    {
                        dataWrapInjectColl2 = null;
                        if (dataWrapInjectColl != null)
                        {
                            // Injection data narrowed to child i.
                            dataWrapInjectColl2 = dataWrapInjectColl.getNew(LogicType.DataCondition, false, 1, i);
                            // Advances the injection path position for this child.
                            if (dataWrapInjectColl2 != null) dataWrapInjectColl2.incrementCurrentLogicPathPosition();
                        }

                        // Children of a group must be DataConditions, or the cast throws.
                        DataCondition child = (DataCondition)subColl.list[i];
                        //---- *** IGNORE TOP LVL REFRESH ***
                        child.evaluate(cqmStandard, patientDataContainer, reportingPeriod, useIncludedDataWrapList, includedDataWrapIdSortedList, refresh, InReload, ref lastId, dataWrapInjectColl2);
                        //---- *** IGNORE RESULT BELOW ***
                    }

                    // The union of what the children passed, read back after all have run.
                    dataWrapList = getDataWrapList(cqmStandard);

                    // The count rule fails only for a non-empty list below the minimum; an empty
                    // list skips it and goes to the cumulative-time branch. Example: minimum 3 and
                    // 2 records → fail; 0 records → this check does not apply.
                    if (this.requiredMatchingCount.HasValue && dataWrapList.NotNullOrEmpty() && dataWrapList.getCount() < requiredMatchingCount.Value)
                    {
                        // With includeAllTriggered the group just fails, leaving the recorded
                        // records in place.
                        if (cqmStandard.includeAllTriggered) return false;
                        else
                        {
                            //---- Remove all dataWrap.logicMatchingList for set dataWrapList entries that do not contain a reference to a match on a subset of this condition.
                            for (int i = 0; i < dataWrapList.Count; i++)
                            {
                                // Set when the record was also matched by a condition outside this
                                // group.
                                bool travelsSubSet = false;
                                // Each collected record is checked for outside matches.
                                DataWrapper dataWrap = dataWrapList[i];
                                // Records with no matching entries stay false and are withdrawn
                                // below.
                                if (dataWrap.logicMatchingWrapList.NotNullOrEmpty())
                                {
                                    // Scanned from the end; the loop only breaks and never
                                    // removes.
                                    for (int j = dataWrap.logicMatchingWrapList.Count - 1; j >= 0; j--)
                                    {
                                        // Each entry names a condition that passed the record.
                                        LogicMatchingWrapper matchingWrap = dataWrap.logicMatchingWrapList[j];
                                        // Entries for non-DataCondition logic are ignored.
                                        if (matchingWrap.condition == null || !(matchingWrap.condition is DataCondition)) continue;
                                        // Cast is safe after the type test.
                                        DataCondition logic = (DataCondition)matchingWrap.condition;

                                        // A match by a condition that is not inside this group
                                        // keeps the record.
                                        if (!logic.isSubOfParent(this))
                                        {
                                            // The outside match keeps the record in the standard's
                                            // lists.
                                            travelsSubSet = true;
                                            // One outside match is enough.
                                            break;
                                        }
                                    }
                                }

                                // Records matched only inside this failed group are removed from
                                // the standard's lists, so they no longer count there.
                                if (!travelsSubSet)
                                {
                                    //- Try removing first using dataType and id - if that fails, try removing using id only - this should never fail
                                    int? indexToRemove = null;
                                    // Removed from the list sorted by data type and id.
                                    DataWrapper dataWrapToRemove = ValneVo.SearchList_GetFirstMatching(dataWrap, cqmStandard.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataTypeAndId(), false, out indexToRemove);
                                    // Removal only when the record was found.
                                    if (indexToRemove.HasValue && dataWrapToRemove != null) cqmStandard.dataWrapListDataTypeIdSorted.RemoveAt(indexToRemove.Value);

                                    // And separately from the id-sorted list.
                                    dataWrapToRemove = ValneVo.SearchList_GetFirstMatching(dataWrap, cqmStandard.dataWrapListIdSorted, DataWrapper.CompareId(), false, out indexToRemove);
                                    // Removal only when the record was found.
                                    if (indexToRemove.HasValue && dataWrapToRemove != null) cqmStandard.dataWrapListIdSorted.RemoveAt(indexToRemove.Value);

                                    // Both lists must hold the same records, so differing counts
                                    // throw.
                                    if (!cqmStandard.dataWrapListDataTypeIdSorted.getCount().Equals(cqmStandard.dataWrapListIdSorted.getCount())) throw new Exception();
                                }
                            }

                            // Set after the withdrawal, then the group fails.
                            failurePoint = "Required Matching Count";
                            return false;
                        }
                    }
                    else
                    {
                        // Each record contributes its start to end span, or start to now when it
                        // has no end; records without a start, or whose start is not before the
                        // end, are skipped.
                        if (cumulativeTime.HasValue && dataWrapList.NotNullOrEmpty())
                        {
                            // Collects one TimeRange per usable record.
                            TimePeriodCollection tpc = new TimePeriodCollection();
                            foreach (DataWrapper dataWrap in dataWrapList)
                            {
                                // Skips records with no start, or with an end not after the start.
                                if (!dataWrap.startDate.HasValue || (dataWrap.endDate.HasValue && dataWrap.startDate.Value >= dataWrap.endDate.Value)) continue;
                                // Start of the span.
                                DateTime start = dataWrap.startDate.Value;
                                // Defaulted here and replaced just below when there is no end.
                                DateTime end = dataWrap.endDate.GetValueOrDefault();
                                // Open-ended records run to the current local time.
                                if (!dataWrap.endDate.HasValue) end = DateTime.Now;
                                // Adds the span for merging.
                                tpc.Add(new TimeRange(start, end));
                            }
                            // TimePeriodCombiner from the Itenso TimePeriod library merges
                            // overlapping spans, so shared time is counted once.
                            var combiner = new TimePeriodCombiner<TimeRange>();
                            // The merged, non-overlapping spans.
                            var combined = combiner.CombinePeriods(tpc);
                            // Example: spans covering day 1 to 10 and day 5 to 20 merge into one
                            // 19-day span; a required 30 days fails.
                            if (combined.TotalDuration < cumulativeTime.Value)
                            {
                                // Stage name for diagnosis.
                                failurePoint = "Total Cumulative Time";
                                return false;
                            }
                        }
                        // The count and time rules passed, so the group's own AND/OR combination
                        // over the children decides.
                        return subColl.evaluate();
                    }
                }
            }

            #endregion "Sub-Logic Exists - Is Logical Group (agnostic of AND / OR mode)"
            //------------------------------------------------
            #region "Leaf Node - Result List Determinator - Singleton"

            else
            {
                //------------------------------------------------

                if (!cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse) && (!this.includeAll.HasValue || !this.includeAll.Value))
                {
                    // Leaf early exit: when the request is neither MeaningfulUse nor includeAll, a
                    // condition without its own standard, or marked MeaningfulUse, returns false
                    // unless it already holds a result. Example: another standard requested,
                    // standard null, result null → false.
                    if ((!this.standard.HasValue || this.standard.Value.Equals(EnumTypes_CQM.CqmStandard.MeaningfulUse)) && !this.result.HasValue) return false;
                }

                //------------------------------------------------
                passingDataWrapIdSortedList = null;

                // Candidate records, narrowed step by step.
                List<DataWrapper> dataWrapList = null;
                // Filled only under includeAllTriggered: failing records stay in the list for now,
                // are recorded here, and are removed at the end.
                List<DataWrapper> excludedDataWrapList = null;
                // Without refresh, candidates come fresh from the included list or the data-type
                // lookup; with refresh, the records this node already collected are reused.
                if (!refresh)
                {
                    // A copy, so the caller's included list is not changed by the filters below.
                    if (useIncludedDataWrapList) dataWrapList = includedDataWrapIdSortedList.getNewList();

                    else if (this.dataTypeArr.NotNullOrEmpty())
                    {
                        foreach (DataType dataType in this.dataTypeArr)
                        {
                            //---- First get all matching dataTypes
                            DataWrapper dataWrap = new DataWrapper();
                            dataWrap.dataType = dataType;
                            // Appends every patient record of this data type.
                            ValneVo.AddRange(ref dataWrapList, ValneVo.SearchList_GetAllMatching(dataWrap, patientDataContainer.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType()));

                            // For data types other than Procedure and Diagnosis, and when
                            // includeAll is not true, every Procedure record is also appended
                            // during that type's iteration.
                            if (!dataType.Equals(DataType.Procedure) && !dataType.Equals(DataType.Diagnosis) && (this.includeAll == null || !this.includeAll.Value))
                            {
                                //---- Procedure
                                dataWrap = new DataWrapper();
                                // Procedure records are looked up the same way.
                                dataWrap.dataType = DataType.Procedure;
                                // Appended to the candidates.
                                ValneVo.AddRange(ref dataWrapList, ValneVo.SearchList_GetAllMatching(dataWrap, patientDataContainer.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType()));
                            }
                            //-- Remove procedure estimate results
                            if (dataWrapList.NotNullOrEmpty() && this.entryType != null && this.entryType.Value.Equals(QrdaCat1EntryType.ProcedurePerformed))
                            {
                                // Runs inside the per-type loop over everything gathered so far;
                                // it walks backwards so removals do not skip entries.
                                for (int i = dataWrapList.Count - 1; i >= 0; i--)
                                {
                                    // Each candidate is checked for an encounter estimate.
                                    DataWrapper dataWrap2 = dataWrapList[i];
                                    // Set when the record or a copy is an EncounterPerformed
                                    // entry.
                                    bool hasEncounterEstimate = false;
                                    // The record's own entry type is checked first.
                                    if (dataWrap2.entryType.HasValue && dataWrap2.entryType.Value.Equals(QrdaCat1EntryType.EncounterPerformed)) hasEncounterEstimate = true;
                                    //- Or - look at copyDataWrapListIdSorted records
                                    else if (dataWrap2.copyDataWrapListIdSorted.NotNullOrEmpty())
                                    {
                                        // Otherwise any copy with an EncounterPerformed entry type
                                        // marks the record.
                                        foreach (DataWrapper copyDataWrap in dataWrap2.copyDataWrapListIdSorted)
                                        {
                                            // Copies without that entry type are skipped.
                                            if (!copyDataWrap.entryType.HasValue || !copyDataWrap.entryType.Value.Equals(QrdaCat1EntryType.EncounterPerformed)) continue;
                                            // One such copy is enough.
                                            hasEncounterEstimate = true;
                                            // Stops at the first such copy.
                                            break;
                                        }
                                    }
                                    //-
                                    if (hasEncounterEstimate) dataWrapList.RemoveAt(i);
                                }
                            }
                            //-- END Remove procedure estimate results
                        }

                        //---- Re-order list again
                        ValneVo.Sort(ref dataWrapList, DataWrapper.CompareId());
                    }
                }
                else
                {
                    // Refresh works on a copy of this node's id-sorted list from earlier passes.
                    dataWrapList = dataWrapListIdSorted.getNewList();
                }

                // An empty candidate list under a union operator fails without setting
                // failurePoint.
                if (!dataWrapList.NotNullOrEmpty() && this.logicalOperator.HasValue
                    && (this.logicalOperator.Value.Equals(PrineVex.EnumTypes.LogicalOperator.UnionOR) || this.logicalOperator.Value.Equals(PrineVex.EnumTypes.LogicalOperator.UnionAND)))
                {
                    // Fails quietly for union operators.
                    return false;
                }

                // Any other empty list fails as "Data Type".
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Data Type";
                    // Stops before the filters.
                    return false;
                }

                //------------------------------------------------

                //---- CODE MATCH TYPE
                #region "CODE MATCH TYPE"

                //---- First check result from the "boolean" value row attributes set
                if (this.boolValueTarget.HasValue)//- "Boolean target" part of row DataCondition
                {
                    // Each filter walks backwards so RemoveAt does not shift records not yet
                    // visited. It then fails with its own failurePoint once the list is empty.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // A null boolValue counts as true. Example: target false and boolValue
                        // null → removed.
                        if (!((dataWrap.boolValue ?? true).Equals(this.boolValueTarget.Value))) dataWrapList.RemoveAt(i);
                    }
                }

                // Fails if the boolean filter emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Bool Value Target";
                    return false;
                }

                // Skipped for an empty or null name.
                if (!string.IsNullOrEmpty(this.requiredCodeSystemName))
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Records without a Code cannot match and are removed.
                        if (dataWrap.Code == null || !string.Equals(dataWrap.Code.codeSystemName, this.requiredCodeSystemName)) dataWrapList.RemoveAt(i);
                    }
                }

                // Fails if the filter emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Required Code System Name";
                    return false;
                }

                // Filters only when the setting is true; false applies no filter.
                if (this.requireNullflavor.HasValue && this.requireNullflavor.Value)
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Records without a Code, or with an empty nullFlavor, are removed.
                        if (dataWrap.Code == null || string.IsNullOrEmpty(dataWrap.Code.nullFlavor)) dataWrapList.RemoveAt(i);
                    }
                }

                // Fails if the filter emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Required Nullflavor";
                    return false;
                }

                // Skipped on refresh, where candidates come from this node's earlier survivors.
                if (!string.IsNullOrEmpty(this.requiredValueSet) && !refresh)
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Exact, case-sensitive value set match; records without a Code are
                        // removed.
                        if (dataWrap.Code == null || !string.Equals(this.requiredValueSet, dataWrap.Code.ValueSet)) dataWrapList.RemoveAt(i);
                    }
                }

                // Fails if the filter emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Required ValueSet";
                    return false;
                }

                // Skipped when the list is null or empty.
                if (ignoreFidList.NotNullOrEmpty())
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // The lookup below returns 0 as its not-found value, so a fid of 0 could
                        // not be told apart and is skipped with missing fids.
                        if (!dataWrap.fid.HasValue || dataWrap.fid.Value == 0) continue;

                        //---- Check fid under ignore list (and remove fid from results if detected)
                        if (ValneVo.SearchList_GetFirstMatching(dataWrap.fid.Value, ignoreFidList, NORMETOInt.CompareNormal(), 0) != 0) dataWrapList.RemoveAt(i);
                    }
                }

                // Fails if the filter emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Ignored MedComp Fields";
                    return false;
                }
                #endregion "CODE MATCH TYPE"
                //------------------------------------------------

                bool changedFromCodeRangeColl = false;
                // Code ranges: a record is kept only if its code falls in a range. Matching
                // records may be swapped for a copy carrying the range's value set.
                if (this.CodeRangeColl != null && this.CodeRangeColl.codeRangeList.NotNullOrEmpty())
                {
                    // Cannot trigger here, because the list was checked non-empty just above.
                    if (!dataWrapList.NotNullOrEmpty()) return false;

                    // Walked backwards; a record not marked to remain is removed at the end of its
                    // iteration.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Set only when a range matches.
                        bool splitResultRemains = false;
                        // Records without a code string are removed.
                        if (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.CodeStr))
                        {
                            // Set on a negative-cache hit.
                            bool foundNonMatch = false;
                            // A negative cache of code and code-system pairs that matched no
                            // range. It lives on the shared collection and is read and written
                            // under its lock.
                            if (!string.IsNullOrEmpty(dataWrap.Code.CodeSystem))
                            {
                                // A cache hit skips the range search, and the record is removed.
                                lock (CodeRangeColl.NonMatchingCodeSystemCodeSortedList_lockObj) { foundNonMatch = ValneVo.SearchList_GetFirstMatching(new Code_Small(dataWrap.Code.CodeStr, dataWrap.Code.CodeSystem), CodeRangeColl.nonMatchingCodeSystemCodeSortedList, Code_Small.CompareCodeSystemAndCode()) != null; }
                            }

                            // Only searched when the cache did not rule the code out.
                            if (!foundNonMatch)
                            {
                                //- Step 1 - Generate Lookup Range object
                                CodeRange lookup = new CodeRange(dataWrap.Code);

                                //- Step 2 - Do match
                                int? indexOfNearestFirst = null;
                                // First, an exact lookup by start code in codeRangeList.
                                CodeRange foundCodeRange = ValneVo.SearchList_GetFirstMatching(lookup, this.CodeRangeColl.codeRangeList, CodeRange.CompareStartCodeCode(), false, out indexOfNearestFirst);
                                // Falls back when the exact lookup finds nothing.
                                if (foundCodeRange == null)
                                {
                                    //---- Ignore codeSystem (because null) and try again
                                    ValneVo.SearchList_GetFirstMatching(lookup, this.CodeRangeColl.codeRangeList2, CodeRange.CompareStartCodeCodeSystem(), false, out indexOfNearestFirst);
                                    // The fallback search of codeRangeList2 yields the nearest
                                    // index, which must be non-negative.
                                    if (indexOfNearestFirst.HasValue && indexOfNearestFirst.Value >= 0)
                                    {
                                        // The candidate at the nearest index.
                                        CodeRange nearestCandidate = ValneVo.getValueAtIndex(this.CodeRangeColl.codeRangeList2, indexOfNearestFirst.Value);
                                        // Null values from getValueAtIndex are checked before use.
                                        if (nearestCandidate != null)
                                        {
                                            // The nearest range is tried first.
                                            if (Code.codeInRange(nearestCandidate, dataWrap.Code, true, false, true)) foundCodeRange = nearestCandidate;
                                            else
                                            {
                                                //---- Check number below
                                                nearestCandidate = ValneVo.getValueAtIndex(this.CodeRangeColl.codeRangeList2, indexOfNearestFirst.Value - 1);
                                                // Then the range at the index below.
                                                if (nearestCandidate != null && Code.codeInRange(nearestCandidate, dataWrap.Code, true, false, true)) foundCodeRange = nearestCandidate;

                                                //---- Check number above
                                                if (foundCodeRange == null)
                                                {
                                                    // Then the range at the index above, if still
                                                    // unmatched.
                                                    nearestCandidate = ValneVo.getValueAtIndex(this.CodeRangeColl.codeRangeList2, indexOfNearestFirst.Value + 1);
                                                    // Null is checked before testing the range.
                                                    if (nearestCandidate != null && Code.codeInRange(nearestCandidate, dataWrap.Code, true, false, true)) foundCodeRange = nearestCandidate;
                                                }
                                            }
                                        }
                                    }
                                }

                                // A matched record may need another value set. The standard's
                                // override wins; otherwise the matched range's start-code value
                                // set and version are used.
                                if (foundCodeRange != null)
                                {
                                    // Value set the record should carry, if any.
                                    string codeCodeSystemOverride = null;
                                    // Its version, taken only from the range.
                                    string codeValueSetOverride = null;
                                    // The standard's override value set takes precedence.
                                    if (cqmStandard.standOverrideValueSet != null) codeCodeSystemOverride = cqmStandard.standOverrideValueSet.valueSet;
                                    else if (!string.IsNullOrEmpty(foundCodeRange.startCode.ValueSet))
                                    {
                                        // Otherwise the range's own value set is used.
                                        codeCodeSystemOverride = foundCodeRange.startCode.ValueSet;
                                        // Along with its version.
                                        codeValueSetOverride = foundCodeRange.startCode.valueSetVersion;
                                    }

                                    // Only records whose value set differs are replaced.
                                    if (!string.IsNullOrEmpty(codeCodeSystemOverride) && !string.Equals(dataWrap.Code.ValueSet, codeCodeSystemOverride))
                                    {
                                        // An existing copy that already fits, if any.
                                        DataWrapper otherMatchingClone = null;
                                        // Copies of the record and of its original, merged by id.
                                        List<DataWrapper> otherCopyDataWrapList = null;

                                        // Copies of the record itself.
                                        ValneVo.InsertListIntoSortedList(ref otherCopyDataWrapList, dataWrap.copyDataWrapListIdSorted, DataWrapper.CompareId(), false);
                                        // Plus copies of its original, when it is itself a copy.
                                        if (dataWrap.original != null) ValneVo.InsertListIntoSortedList(ref otherCopyDataWrapList, dataWrap.original.copyDataWrapListIdSorted, DataWrapper.CompareId(), false);
                                        // Skipped when there are no copies.
                                        if (otherCopyDataWrapList.NotNullOrEmpty())
                                        {
                                            // The first copy with the target value set and an
                                            // in-range code is reused.
                                            foreach (DataWrapper otherDatawrap in otherCopyDataWrapList)
                                            {
                                                // Copies with another value set or an out-of-range
                                                // code are skipped.
                                                if (!string.Equals(otherDatawrap.Code.ValueSet, codeCodeSystemOverride) || !Code.codeInRange(foundCodeRange, otherDatawrap.Code, true, false, true)) continue;
                                                // Remembered for reuse.
                                                otherMatchingClone = otherDatawrap;
                                                // Stops at the first fit.
                                                break;
                                            }
                                        }

                                        // An existing fitting copy is preferred over making a new
                                        // clone.
                                        if (otherMatchingClone != null)
                                        {
                                            // Swapping in another record can break the id order,
                                            // hence the re-sort flag below.
                                            dataWrapList[i] = dataWrap = otherMatchingClone;
                                        }
                                        else
                                        {
                                            //- Replace with clone and alter codeSystem
                                            dataWrapList[i] = dataWrap = (DataWrapper)dataWrap.clone(true, ref lastId);
                                            // The clone's Code becomes a clone of the range's
                                            // start code, not the record's own code.
                                            dataWrap.Code = BasicUtilities.clone(foundCodeRange.startCode, true, true, (object[])null);
                                            // Then the target value set is set on it.
                                            dataWrap.Code.ValueSet = codeCodeSystemOverride;
                                            // And the version, which is null when the standard's
                                            // override supplied the value set.
                                            dataWrap.Code.valueSetVersion = codeValueSetOverride;

                                            // Marks the clone as carrying a code-system override.
                                            dataWrap.codesCodeSystemOverride = true;
                                        }

                                        // Requests the id re-sort after the loop.
                                        changedFromCodeRangeColl = true;
                                    }

                                    //---- Captured for possible lookup in Static_DataRow later
                                    splitResultRemains = true;//- This exits the loop (keeps datawrap in list)
                                }
                                else
                                {
                                    // Unmatched codes with a code system go into the negative
                                    // cache so later records skip the search.
                                    if (!string.IsNullOrEmpty(dataWrap.Code.CodeSystem))
                                    {
                                        // Written under the same lock as the read above.
                                        lock (CodeRangeColl.NonMatchingCodeSystemCodeSortedList_lockObj) { ValneVo.InsertIntoSortedList(ref CodeRangeColl.nonMatchingCodeSystemCodeSortedList, new Code_Small(dataWrap.Code.CodeStr, dataWrap.Code.CodeSystem), Code_Small.CompareCodeSystemAndCode()); }
                                    }
                                }
                            }
                        }

                        // Records not marked to remain are removed here.
                        if (!splitResultRemains) dataWrapList.RemoveAt(i);
                    }

                    // Re-sorts by id once, after all swaps.
                    if (changedFromCodeRangeColl)
                    {
                        // Restores the id order after swaps.
                        dataWrapList.Sort(DataWrapper.CompareId());
                        // The flag is reset because later stages reuse it.
                        changedFromCodeRangeColl = false;
                    }
                }

                // Fails if the range matching emptied the list.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Code Range Collection";
                    return false;
                }

                // Without code ranges, the standard's override value set is applied record by
                // record. Records without a code, or already in that value set, are left alone.
                if (cqmStandard.standOverrideValueSet != null && (this.CodeRangeColl == null || !this.CodeRangeColl.codeRangeList.NotNullOrEmpty()))
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Records needing no change are skipped.
                        if (dataWrap.Code == null || string.IsNullOrEmpty(dataWrap.Code.CodeStr) || string.Equals(dataWrap.Code.ValueSet, cqmStandard.standOverrideValueSet.valueSet)) continue;

                        // An existing copy that already fits, if any.
                        DataWrapper otherMatchingClone = null;
                        
                        // For a copy record, its original's copies are searched.
                        if (dataWrap.original != null && dataWrap.original.copyDataWrapListIdSorted.NotNullOrEmpty())
                        {
                            // Limited to copies also present in the reference list chosen below.
                            List<DataWrapper> otherCopyDataWrapList = null;

                            //---- Copies (derived) from original should always have matching DataType (including DataType.FunctionResult. See CQM.Function.loadClonesFromCopies())
                            if (!this.includeAll.HasValue || !this.includeAll.Value)
                            {
                                // Without includeAll, the reference list is the parent measure
                                // spec's records.
                                ClinicalQualityMeasureSpec parentMeasureSpec = getParentMeasureSettings();
                                // No parent measure spec throws.
                                if (parentMeasureSpec == null) throw new Exception();
                                // getCommonList keeps copies present in both lists, matched by id.
                                otherCopyDataWrapList = ValneVo.getCommonList(dataWrap.original.copyDataWrapListIdSorted, parentMeasureSpec.dataWrapListIdSorted, DataWrapper.CompareId());
                            }
                            else
                            {
                                // With includeAll, the standard's own records are used instead.
                                otherCopyDataWrapList = ValneVo.getCommonList(dataWrap.original.copyDataWrapListIdSorted, cqmStandard.dataWrapListIdSorted, DataWrapper.CompareId());
                            }

                            // Skipped when no copy is in both lists.
                            if (otherCopyDataWrapList.NotNullOrEmpty())
                            {
                                // The first copy in the override value set is reused.
                                foreach (DataWrapper otherDatawrap in otherCopyDataWrapList)
                                {
                                    // Copies in another value set are skipped.
                                    if (!string.Equals(otherDatawrap.Code.ValueSet, cqmStandard.standOverrideValueSet.valueSet)) continue;
                                    // Remembered for reuse.
                                    otherMatchingClone = otherDatawrap;
                                    // Stops at the first fit.
                                    break;
                                }
                            }
                        }
                        else if (dataWrap.original == null && dataWrap.copyDataWrapListIdSorted.NotNullOrEmpty())
                        {
                            // For an original record, its own copies are searched the same way.
                            List<DataWrapper> otherCopyDataWrapList = null;

                            // Same choice of reference list as above.
                            if (!this.includeAll.HasValue || !this.includeAll.Value)
                            {
                                // Without includeAll, the parent measure spec's records are used.
                                ClinicalQualityMeasureSpec parentMeasureSpec = getParentMeasureSettings();
                                // No parent measure spec throws.
                                if (parentMeasureSpec == null) throw new Exception();
                                // Copies present in both lists, by id.
                                otherCopyDataWrapList = ValneVo.getCommonList(dataWrap.copyDataWrapListIdSorted, parentMeasureSpec.dataWrapListIdSorted, DataWrapper.CompareId());
                            }
                            else
                            {
                                // With includeAll, the standard's records are used.
                                otherCopyDataWrapList = ValneVo.getCommonList(dataWrap.copyDataWrapListIdSorted, cqmStandard.dataWrapListIdSorted, DataWrapper.CompareId());
                            }

                            // Skipped when no copy is in both lists.
                            if (otherCopyDataWrapList.NotNullOrEmpty())
                            {
                                // The first copy in the override value set is reused.
                                foreach (DataWrapper otherDatawrap in otherCopyDataWrapList)
                                {
                                    // Copies in another value set are skipped.
                                    if (!string.Equals(otherDatawrap.Code.ValueSet, cqmStandard.standOverrideValueSet.valueSet)) continue;
                                    // Remembered for reuse.
                                    otherMatchingClone = otherDatawrap;
                                    // Stops at the first fit.
                                    break;
                                }
                            }
                        }

                        // An existing fitting copy is preferred.
                        if (otherMatchingClone != null)
                        {
                            // Replaces the record in place.
                            dataWrapList[i] = dataWrap = (DataWrapper)otherMatchingClone;
                        }
                        else
                        {
                            //- Replace with clone and alter codeSystem
                            dataWrapList[i] = dataWrap = (DataWrapper)dataWrap.clone(true, ref lastId);
                            // Otherwise a clone is made and given the override value set.
                            dataWrap.Code.ValueSet = cqmStandard.standOverrideValueSet.valueSet;
                            // The version is cleared, since the override supplies none.
                            dataWrap.Code.valueSetVersion = null;
                        }

                        // The shared re-sort flag is set for both replacement kinds.
                        changedFromCodeRangeColl = true;
                    }
                }

                // Fails if the list is empty here.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Overriding Value Set";
                    return false;
                }

                // Restores the id order after replacements.
                if (changedFromCodeRangeColl)
                {
                    // Re-sorted by id.
                    dataWrapList.Sort(DataWrapper.CompareId());
                    // The flag is reset for the entry-type stage.
                    changedFromCodeRangeColl = false;
                }

                //------------------------------------------------

                //---- OCCURRANCE
                //-- <Occurrance>

                #region "OCCURRANCE TYPE"

                //---- First check result from "qrda_occurrance" row attribute
                if (this.occurrance.HasValue)//- "Qrda Occurrance" or "Occurrance" part of rule
                {
                    // Only First and AFTER narrow the list. A start-time-sorted copy is made and
                    // the list is rebuilt by id. Example: starts on days 3, 1, 7 → First keeps day
                    // 1, AFTER keeps day 7.
                    if (this.occurrance.Value.Equals(Occurrance.AFTER) || this.occurrance.Value.Equals(Occurrance.First))
                    {
                        //---- Get sorted list to appropriate "start date"
                        List<DataWrapper> sortedDataWrapIdList = dataWrapList.getNewList();
                        // Sorted by start date and time to pick the earliest or latest.
                        sortedDataWrapIdList.Sort(DataWrapper.CompareStartDateTime());
                        // Cleared and rebuilt by sorted inserts below, so it is id-ordered again.
                        dataWrapList = null;

                        //-
                        if (this.occurrance.Value.Equals(Occurrance.First))
                        {
                            // Normally only the earliest record is kept.
                            if (!cqmStandard.includeAllTriggered) ValneVo.InsertIntoSortedList(ref dataWrapList, sortedDataWrapIdList[0], DataWrapper.CompareId());
                            else
                            {
                                // Under includeAllTriggered, all records are kept, and every one
                                // but the chosen record is also marked excluded for removal at the
                                // end.
                                for (int i = sortedDataWrapIdList.Count - 1; i >= 0; i--)
                                {
                                    // Each sorted record in turn.
                                    DataWrapper currDataWrap = sortedDataWrapIdList[i];

                                    // Every record goes back into the id-sorted list.
                                    ValneVo.InsertIntoSortedList(ref dataWrapList, currDataWrap, DataWrapper.CompareId());

                                    // All but the earliest are marked excluded.
                                    if (i != 0) ValneVo.InsertIntoSortedList(ref excludedDataWrapList, currDataWrap, DataWrapper.CompareId());
                                }
                            }
                        }
                        else if (this.occurrance.Value.Equals(Occurrance.AFTER))
                        {
                            // AFTER normally keeps only the latest record.
                            if (!cqmStandard.includeAllTriggered) ValneVo.InsertIntoSortedList(ref dataWrapList, sortedDataWrapIdList[sortedDataWrapIdList.Count - 1], DataWrapper.CompareId());
                            else
                            {
                                // Same includeAllTriggered handling, with the last record as the
                                // one kept.
                                for (int i = sortedDataWrapIdList.Count - 1; i >= 0; i--)
                                {
                                    // Each sorted record in turn.
                                    DataWrapper currDataWrap = sortedDataWrapIdList[i];

                                    // Every record goes back into the id-sorted list.
                                    ValneVo.InsertIntoSortedList(ref dataWrapList, currDataWrap, DataWrapper.CompareId());

                                    // All but the latest are marked excluded.
                                    if (i != sortedDataWrapIdList.Count - 1) ValneVo.InsertIntoSortedList(ref excludedDataWrapList, currDataWrap, DataWrapper.CompareId());
                                }
                            }
                        }
                    }
                }

                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Occurrance";
                    return false;
                }
                #endregion "OCCURRANCE TYPE"
                //------------------------------------------------

                //---- VALUE_CONDITION
                //-- <Value condition>

                #region "VALUE_CONDITION"

                //---- First check result from "value condition" row attribute
                if (this.valueCondition != null)
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Records without a decimal value fail the value rule outright.
                        if (dataWrap.numericValue == null || !dataWrap.numericValue.DecimalValue.HasValue || !valueCondition.evaluate(dataWrap.numericValue.DecimalValue.Value, refresh))
                        {
                            // Failing records are removed, or under includeAllTriggered kept and
                            // marked excluded for removal at the end.
                            if (!cqmStandard.includeAllTriggered) dataWrapList.RemoveAt(i);
                            else ValneVo.InsertIntoSortedList(ref excludedDataWrapList, dataWrap, DataWrapper.CompareId());
                        }
                    }
                }

                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Value Condition";
                    return false;
                }
                #endregion "VALUE_CONDITION"
                //------------------------------------------------

                //---- AGE_TARGET
                //-- <Age target>

                #region "AGE_TARGET"

                if (this.ageTarget != null)
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];

                        // Age is judged at each record's startDate; records without one fail.
                        if (!dataWrap.startDate.HasValue || !this.ageTarget.evaluate(cqmStandard, patientDataContainer, reportingPeriod, dataWrap.startDate, refresh, ref lastId))
                        {
                            // Removed, or kept and marked excluded under includeAllTriggered.
                            if (!cqmStandard.includeAllTriggered) dataWrapList.RemoveAt(i);
                            else ValneVo.InsertIntoSortedList(ref excludedDataWrapList, dataWrap, DataWrapper.CompareId());
                        }
                    }
                }
                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Age Target";
                    return false;
                }
                #endregion "AGE_TARGET"
                //------------------------------------------------

                //---- ENTRY TYPE

                #region "ENTRY TYPE"

                //---- Ensure matches reference declared entry type
                if (entryType.HasValue)
                {
                    // Stamps the declared entry type on every candidate, walking forwards since
                    // nothing is removed.
                    for (int i = 0; i < dataWrapList.Count; i++)
                    {
                        // The record as it sits in the list.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Replaced by a clone when a change would alter a record of another entry
                        // type.
                        DataWrapper dataWrap2 = dataWrap;
                        // A record with a different entry type is cloned before being changed, so
                        // the original record keeps its type.
                        if (dataWrap2.entryType.HasValue && !dataWrap2.entryType.Value.Equals(entryType.Value))
                        {
                            // Clones replace the record in place, which can break the id order.
                            dataWrapList[i] = dataWrap2 = (DataWrapper)dataWrap.clone(false, ref lastId);
                            // Requests the id re-sort.
                            changedFromCodeRangeColl = true;
                        }
                        // Records with no entry type are updated in place.
                        dataWrap2.entryType = entryType;
                    }
                }
                // Restores id order after cloning.
                if (changedFromCodeRangeColl)
                {
                    // Re-sorted by id.
                    dataWrapList.Sort(DataWrapper.CompareId());
                    // Flag reset after the re-sort.
                    changedFromCodeRangeColl = false;
                }
                #endregion "ENTRY TYPE"
                //------------------------------------------------

                //---- CODE_MATCH
                //-- <Code match>
                #region "CQL_TARGET | CODE_MATCH"

                if (this.codeMatch != null && !this.codeMatch.evaluateTargetDataWrapList(cqmStandard, patientDataContainer, reportingPeriod, ref dataWrapList, ref excludedDataWrapList, refresh, ref lastId)
                    && !cqmStandard.includeAllTriggered)
                {
                    // The code match may rewrite both lists by ref. Its failure ends evaluation
                    // without a failurePoint, except under includeAllTriggered, where only the
                    // emptiness check below applies.
                    return false;
                }
                else if (!dataWrapList.NotNullOrEmpty())
                {
                    // Fails if the code match emptied the list.
                    failurePoint = "Code Match";
                    return false;
                }
                #endregion "CQL_TARGET | CODE_MATCH"
                //------------------------------------------------

                //---- CHECK_ACTIVE

                #region "CHECK_ACTIVE"

                if (this.checkActive.HasValue)
                {
                    // Walked backwards.
                    for (int i = dataWrapList.Count - 1; i >= 0; i--)
                    {
                        // Each record is tested in turn.
                        DataWrapper dataWrap = dataWrapList[i];
                        // Active means it started strictly before the reporting period start, or
                        // has no start, and ends strictly after its end, or has no end. Example:
                        // period day 1 to 365 and a record from day 0 with no end → active.
                        bool active = (!dataWrap.startDate.HasValue || dataWrap.startDate.Value < reportingPeriod.startDate.Value)
                            && (!dataWrap.endDate.HasValue || dataWrap.endDate.Value > reportingPeriod.endDate.Value);

                        //----
                        if (active == this.checkActive.Value) continue;

                        //----
                        if (!cqmStandard.includeAllTriggered) dataWrapList.RemoveAt(i);
                        else ValneVo.InsertIntoSortedList(ref excludedDataWrapList, dataWrap, DataWrapper.CompareId());
                    }
                }

                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Check Active";
                    return false;
                }
                #endregion "CHECK_ACTIVE"
                //------------------------------------------------

                //---- CHECK_TIME_PERIOD
                //-- <Qrda0 Time Period>
                #region "CHECK_TIME_PERIOD"

                if (this.timePeriod != null)
                {
                    // timePeriod is inherited from the Logic base.
                    dataWrapInjectColl2 = null;
                    // Narrowed only when the caller passed injection data.
                    if (dataWrapInjectColl != null)
                    {
                        // Derived for the time-period stage at index 0.
                        dataWrapInjectColl2 = dataWrapInjectColl.getNew(LogicType.TimePeriod, false, 1, 0);
                    }

                    // The list is passed without ref, so the time period can change its contents
                    // but not replace it; the excluded list is passed by ref.
                    if (!this.timePeriod.evaluate(cqmStandard, dataWrapList, ref excludedDataWrapList, reportingPeriod, patientDataContainer, true, refresh, ref lastId, dataWrapInjectColl2)
                        && !cqmStandard.includeAllTriggered)
                    {
                        // Failure ends evaluation unless includeAllTriggered.
                        return false;
                    }
                }
                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Time Period";
                    return false;
                }

                #endregion "CHECK_TIME_PERIOD"
                //------------------------------------------------

                //---- Exclude Data Condition evaluate
                //-- <Exclude Condition>

                #region "EXCLUDE_COND"

                if (this.excludeCond != null)
                {
                    // Evaluated on demand only when it has no result yet, with no included list
                    // and no injection data.
                    if (!excludeCond.result.HasValue) excludeCond.evaluate(cqmStandard, patientDataContainer, reportingPeriod, false, null, refresh, InReload, ref lastId, null);

                    // The records that passed the exclude condition for this standard.
                    List<DataWrapper> exceptCondWrapList = this.excludeCond.getDataWrapList(cqmStandard);

                    //---- Remove from dataWrapListIdSorted matching dataWrap's and all copyDataWrapListIdSorted matching sub-dataWrap's
                    if (exceptCondWrapList.NotNullOrEmpty())
                    {
                        // Each excluded record is removed by id, along with every copy of it.
                        foreach (DataWrapper exceptDataWrap in exceptCondWrapList)
                        {
                            // Removes the record itself.
                            ValneVo.RemoveAllMatching(exceptDataWrap, dataWrapList, DataWrapper.CompareId());
                            // Then its copies.
                            if (exceptDataWrap.copyDataWrapListIdSorted.NotNullOrEmpty())
                            {
                                // Each copy in turn.
                                foreach (DataWrapper exceptCopyDataWrap in exceptDataWrap.copyDataWrapListIdSorted)
                                {
                                    // Each copy is also removed by id.
                                    ValneVo.RemoveAllMatching(exceptCopyDataWrap, dataWrapList, DataWrapper.CompareId());
                                }
                            }
                        }
                    }
                }

                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Exclude (except) Data Condition";
                    return false;
                }
                #endregion "EXCLUDE_COND"
                //------------------------------------------------

                #region "INCLUDE_COND" // SPEC_COND_EXISTS

                if (this.includeCond != null)
                {
                    // Evaluated on demand in the same way as excludeCond.
                    if (!includeCond.result.HasValue) includeCond.evaluate(cqmStandard, patientDataContainer, reportingPeriod, false, null, refresh, InReload, ref lastId, null);
                    //-

                    List<DataWrapper> specCondWrapList = this.includeCond.getDataWrapList(cqmStandard);

                    // Skipped when the include condition passed nothing.
                    if (specCondWrapList.NotNullOrEmpty())
                    {
                        // Each listed record is removed by id, along with every copy, as in the
                        // exclude step.
                        foreach (DataWrapper exceptDataWrap in specCondWrapList)
                        {
                            // Removes the record itself.
                            ValneVo.RemoveAllMatching(exceptDataWrap, dataWrapList, DataWrapper.CompareId());
                            // Then its copies.
                            if (exceptDataWrap.copyDataWrapListIdSorted.NotNullOrEmpty())
                            {
                                // Each copy in turn.
                                foreach (DataWrapper exceptCopyDataWrap in exceptDataWrap.copyDataWrapListIdSorted)
                                {
                                    // Each copy is removed by id.
                                    ValneVo.RemoveAllMatching(exceptCopyDataWrap, dataWrapList, DataWrapper.CompareId());
                                }
                            }
                        }
                    }
                }

                // Fails if no record remains.
                if (!dataWrapList.NotNullOrEmpty())
                {
                    // Stage name for diagnosis.
                    failurePoint = "Include (only) Data Condition";
                    return false;
                }

                #endregion "INCLUDE_COND(INCLUDE_ONLY)"
                //------------------------------------------------

                //---- LOGIC_LIST
                //-- <Logic List>
                #region "LOGIC_LIST"

                if (this.logicList.NotNullOrEmpty())
                {
                    // Entries apply in list order, each narrowing what the previous left, with an
                    // emptiness check after each. Inherited parent entries come first, since
                    // getValuesFromParent3 inserts them at position 0.
                    for (int i = 0; i < logicList.Count; i++)
                    {
                        // Reset for each entry.
                        dataWrapInjectColl2 = null;
                        // Narrowed only when the caller passed injection data.
                        if (dataWrapInjectColl != null)
                        {
                            // Derived per list position i.
                            dataWrapInjectColl2 = dataWrapInjectColl.getNew(LogicType.LogicList, true, 1, i);
                            // Advances the injection path position.
                            if (dataWrapInjectColl2 != null) dataWrapInjectColl2.incrementCurrentLogicPathPosition();
                        }

                        // Each entry is type-tested below.
                        object obj = logicList[i];

                        // An Occurrance entry behaves like the occurrance field above.
                        if (obj is Occurrance)
                        {
                            //------------------------------------------------

                            #region "OCCURRANCE TYPE"

                            Occurrance occ = (Occurrance)obj;
                            // Only First and AFTER narrow the list.
                            if (occ.Equals(Occurrance.AFTER) || occ.Equals(Occurrance.First))
                            {
                                //---- Get sorted list to appropriate "start date"
                                List<DataWrapper> sortedDataWrapIdList = dataWrapList.getNewList();
                                // Sorted by start date and time.
                                sortedDataWrapIdList.Sort(DataWrapper.CompareStartDateTime());
                                // Rebuilt by id-sorted inserts below.
                                dataWrapList = null;

                                //-
                                if (occ.Equals(Occurrance.First))
                                {
                                    // First keeps the earliest record.
                                    if (!cqmStandard.includeAllTriggered) ValneVo.InsertIntoSortedList(ref dataWrapList, sortedDataWrapIdList[0], DataWrapper.CompareId());
                                    else
                                    {
                                        // Under includeAllTriggered, all are kept and all but the
                                        // earliest are marked excluded.
                                        for (int j = sortedDataWrapIdList.Count - 1; j >= 0; j--)
                                        {
                                            // Each sorted record in turn.
                                            DataWrapper currDataWrap = sortedDataWrapIdList[j];

                                            // Every record goes back into the list.
                                            ValneVo.InsertIntoSortedList(ref dataWrapList, currDataWrap, DataWrapper.CompareId());

                                            // All but the earliest are marked excluded.
                                            if (j != 0) ValneVo.InsertIntoSortedList(ref excludedDataWrapList, currDataWrap, DataWrapper.CompareId());
                                        }
                                    }
                                }
                                else if (occ.Equals(Occurrance.AFTER))
                                {
                                    // AFTER keeps the latest record.
                                    if (!cqmStandard.includeAllTriggered) ValneVo.InsertIntoSortedList(ref dataWrapList, sortedDataWrapIdList[sortedDataWrapIdList.Count - 1], DataWrapper.CompareId());
                                    else
                                    {
                                        // Same includeAllTriggered handling, keeping the latest.
                                        for (int j = sortedDataWrapIdList.Count - 1; j >= 0; j--)
                                        {
                                            // Each sorted record in turn.
                                            DataWrapper currDataWrap = sortedDataWrapIdList[j];

                                            // Every record goes back into the list.
                                            ValneVo.InsertIntoSortedList(ref dataWrapList, currDataWrap, DataWrapper.CompareId());

                                            // All but the latest are marked excluded.
                                            if (j != sortedDataWrapIdList.Count - 1) ValneVo.InsertIntoSortedList(ref excludedDataWrapList, currDataWrap, DataWrapper.CompareId());
                                        }
                                    }
                                }
                            }
                            #endregion "OCCURRANCE TYPE"

                            //------------------------------------------------
                        }
                        else if (obj is ValueCondition)
                        {
                            //------------------------------------------------

                            #region "VALUE_CONDITION"

                            ValueCondition valueCondition = (ValueCondition)obj;
                            // Same rule as the valueCondition field.
                            for (int j = dataWrapList.Count - 1; j >= 0; j--)
                            {
                                // Each record is tested in turn.
                                DataWrapper dataWrap = dataWrapList[j];
                                // Records without a decimal value fail.
                                if (dataWrap.numericValue == null || !dataWrap.numericValue.DecimalValue.HasValue || !valueCondition.evaluate(dataWrap.numericValue.DecimalValue.Value, refresh))
                                {
                                    // Removed, or marked excluded under includeAllTriggered.
                                    if (!cqmStandard.includeAllTriggered) dataWrapList.RemoveAt(j);
                                    else ValneVo.InsertIntoSortedList(ref excludedDataWrapList, dataWrap, DataWrapper.CompareId());
                                }
                            }
                            #endregion "VALUE_CONDITION"

                            //------------------------------------------------
                        }
                        else if (obj is AgeTarget)
                        {
                            //------------------------------------------------

                            #region "AGE_TARGET"

                            AgeTarget ageTarget = (AgeTarget)obj;
                            // Same per-record age rule as the ageTarget field.
                            for (int j = dataWrapList.Count - 1; j >= 0; j--)
                            {
                                // Each record is tested in turn.
                                DataWrapper dataWrap = dataWrapList[j];

                                // Unlike the ageTarget field, a null reporting period is passed
                                // here.
                                if (!dataWrap.startDate.HasValue || !ageTarget.evaluate(cqmStandard, patientDataContainer, null, dataWrap.startDate, refresh, ref lastId))
                                {
                                    // Removed, or marked excluded under includeAllTriggered.
                                    if (!cqmStandard.includeAllTriggered) dataWrapList.RemoveAt(j);
                                    else ValneVo.InsertIntoSortedList(ref excludedDataWrapList, dataWrap, DataWrapper.CompareId());
                                }
                            }
                            #endregion "AGE_TARGET"

                            //------------------------------------------------
                        }
                        else if (obj is DataMatch)
                        {
                            //------------------------------------------------
                            #region "CODE_MATCH"

                            DataMatch dataMatch = (DataMatch)obj;
                            // May rewrite both lists by ref.
                            if (!dataMatch.evaluateTargetDataWrapList(cqmStandard, patientDataContainer, reportingPeriod, ref dataWrapList, ref excludedDataWrapList, refresh, ref lastId)
                                && !cqmStandard.includeAllTriggered)
                            {
                                // The stage name includes the list position and the entry's type.
                                failurePoint = "Logic List @ index " + i.ToString() + ", " + logicList[i].GetType().ToString();
                                // Failure ends evaluation unless includeAllTriggered.
                                return false;
                            }

                            #endregion "CODE_MATCH"

                            //------------------------------------------------
                        }
                        else if (obj is TimePeriod)
                        {
                            //------------------------------------------------

                            #region "CHECK_TIME_PERIOD"

                            TimePeriod timePeriod = (TimePeriod)obj;
                            // Gets the injection data derived for this position.
                            if (!timePeriod.evaluate(cqmStandard, dataWrapList, ref excludedDataWrapList, reportingPeriod, patientDataContainer, true, refresh, ref lastId, dataWrapInjectColl2)
                                && !cqmStandard.includeAllTriggered)
                            {
                                // The stage name includes the position and type.
                                failurePoint = "Logic List @ index " + i.ToString() + ", " + logicList[i].GetType().ToString();
                                // Failure ends evaluation unless includeAllTriggered.
                                return false;
                            }
                            #endregion "CHECK_TIME_PERIOD"

                            //------------------------------------------------
                        }
                        else throw new Exception();

                        // Checked after every entry, so an emptying filter stops the rest.
                        if (!dataWrapList.NotNullOrEmpty())
                        {
                            // The stage name includes the position and type.
                            failurePoint = "Logic List @ index " + i.ToString() + ", " + logicList[i].GetType().ToString();
                            // Stops before later entries.
                            return false;
                        }
                    }
                }
                #endregion "LOGIC_LIST"
                //------------------------------------------------

                //------------------------------------------------
                #region "Handle List Manipulations"

                foreach (DataWrapper dataWrap in dataWrapList)
                {
                    //- Ensure unique id results
                    ValneVo.InsertIntoSortedList(ref dataWrap.logicMatchingWrapList, new LogicMatchingWrapper(this), LogicMatchingWrapper.CompareId());
                }

                // Each survivor has been tagged with a LogicMatchingWrapper for this condition,
                // which is what the group count rule's isSubOfParent check reads. Survivors are
                // then merged into this node's two sorted lists.
                ValneVo.InsertListIntoSortedList(ref dataWrapListDataTypeIdSorted, dataWrapList, DataWrapper.CompareDataTypeAndId(), false);
                // The id-sorted list is what a refresh run starts from.
                ValneVo.InsertListIntoSortedList(ref dataWrapListIdSorted, dataWrapList, DataWrapper.CompareId(), false);

                // Flag propagated to each survivor.
                if (dataWrapList.NotNullOrEmpty() && this.ignorePlaceDataInMainCqmStandard.HasValue && this.ignorePlaceDataInMainCqmStandard.Value)
                {
                    // Each survivor in turn.
                    foreach (DataWrapper dataWrap in dataWrapList)
                    {
                        // Sets the record's own flag.
                        dataWrap.ignorePlaceDataInMainCqmStandard = true;
                    }
                }

                //---- Lookup clinicalQualityMeasureSpec
                ClinicalQualityMeasureSpec clinicalQualityMeasureSpec = getParentMeasureSettings();
                // Under a measure spec, and without includeAll, survivors join the spec's lists,
                // which the override step reads through getCommonList.
                if (clinicalQualityMeasureSpec != null && (!this.includeAll.HasValue || !this.includeAll.Value))
                {
                    // Merged sorted by data type and id.
                    ValneVo.InsertListIntoSortedList(ref clinicalQualityMeasureSpec.dataWrapListDataTypeIdSorted, dataWrapList, DataWrapper.CompareDataTypeAndId(), false);
                    // Merged sorted by id.
                    ValneVo.InsertListIntoSortedList(ref clinicalQualityMeasureSpec.dataWrapListIdSorted, dataWrapList, DataWrapper.CompareId(), false);
                }
                else
                {
                    // Otherwise survivors are marked notTriggered and recorded in the standard's
                    // lists.
                    if (dataWrapList.NotNullOrEmpty())
                    {
                        // Each survivor in turn.
                        foreach (DataWrapper dataWrap in dataWrapList)
                        {
                            // Marks the record.
                            dataWrap.notTriggered = true;
                        }
                    }

                    //---- Done only if no measure spec availble. I.E. when this is just a subcondition being examined. 
                    ValneVo.InsertListIntoSortedList(ref cqmStandard.dataWrapListDataTypeIdSorted, dataWrapList, DataWrapper.CompareDataTypeAndId(), false);
                    // These are the lists the failed-group withdrawal above removes records from.
                    ValneVo.InsertListIntoSortedList(ref cqmStandard.dataWrapListIdSorted, dataWrapList, DataWrapper.CompareId(), false);
                }

                // Records marked excluded under includeAllTriggered are only now dropped from the
                // candidates, after they were already merged into the lists above.
                if (cqmStandard.includeAllTriggered && excludedDataWrapList.NotNullOrEmpty())
                {
                    // Each excluded record in turn.
                    foreach (DataWrapper removeDataWrap in excludedDataWrapList)
                    {
                        // Removes the record itself by id.
                        ValneVo.RemoveAllMatching(removeDataWrap, dataWrapList, DataWrapper.CompareId());
                        // Then its copies.
                        if (removeDataWrap.copyDataWrapListIdSorted.NotNullOrEmpty())
                        {
                            // Each copy in turn.
                            foreach (DataWrapper removeCopyDataWrap in removeDataWrap.copyDataWrapListIdSorted)
                            {
                                // Each copy is removed by id.
                                ValneVo.RemoveAllMatching(removeCopyDataWrap, dataWrapList, DataWrapper.CompareId());
                            }
                        }
                    }
                }

                // A copy is stored as this node's passing records for counting and
                // getDataWrapList.
                passingDataWrapIdSortedList = dataWrapList.getNewList();

                // True when at least one record survived.
                return dataWrapList.NotNullOrEmpty(); //- Indicative of whether or not result query returned at least one record
                #endregion "Handle List Manipulations"
                //------------------------------------------------
            }

            #endregion "Leaf Node - Result List Determinator - Singleton"
            //------------------------------------------------
        }//--EOFunc--

        /// <summary>
        /// Fills per-split population counts for a measure portion. Each measure split index gets
        /// an entry. An unsplit condition gives every split its result count, while a split
        /// condition gives the count only to passing splits and 0 to the rest. Example: 3 splits,
        /// passing {0, 2}, count 5 → 5, 0, 5.
        /// </summary>
        public void setStats(EnumTypes_CQM.CqmStandard standard)
        {
            // Conditions without a measure portion keep no statistics.
            if (!this.cqmPortionType.HasValue) return;
            
            // Source of the measure-wide split count.
            ClinicalQualityMeasureSpec clinicalQualityMeasureSpec = getParentMeasureSettings();

            // Number of measure splits to fill.
            int popSplitCount = clinicalQualityMeasureSpec.PopulationCriteriaSplitCount;
            // Zero means this condition is not split.
            int conditionSplitCount = this.getPopulationCriteriaSplitCount();

            // Stays null for an unsplit condition.
            List<int> passingSplitIndex = null;
            // Fetched only when the condition is split.
            if (conditionSplitCount > 0) passingSplitIndex = getPassingPopulationCriteriaSplitIndexList();

            // One entry per measure split index.
            for (int i = 0; i < popSplitCount; i++)
            {
                // The split being filled.
                int currPopSplitIndex = i;

                // A probe used only for the lookup.
                StatsCollection sc = new StatsCollection();
                // Key for the lookup.
                sc.splitIndex = currPopSplitIndex;

                // Reuses an existing entry, so repeated calls update in place rather than
                // duplicate.
                StatsCollection existing = ValneVo.SearchList_GetFirstMatching(sc, this.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
                // Missing entries are created.
                if (existing == null)
                {
                    // New entry for this split.
                    existing = new StatsCollection();
                    // Keyed by the split index.
                    existing.splitIndex = currPopSplitIndex;
                    // Inserted keeping the list sorted by split index.
                    ValneVo.InsertIntoSortedList(ref this.statsCollSplitIndexSortedList, existing, StatsCollection.CompareSplitIndex());
                }

                // Reset first, so a split that no longer passes drops to 0.
                existing.populationCount = 0;

                //-
                if (conditionSplitCount < 1)
                {
                    // getResultCount also refreshes the cached count for this standard.
                    if (this.result.HasValue && this.result.Value) existing.populationCount = this.getResultCount(standard);
                }
                else
                {
                    //- Now polling for the passing (p or ep) population sum value
                    if (!ValneVo.SearchList_GetFirstMatching(currPopSplitIndex, passingSplitIndex, NORMETOInt.CompareNormal(), -1).Equals(-1)) existing.populationCount = this.getResultCount(standard);
                }
            }
        }//--EOFunc--

        /// <summary>
        /// Counts population criteria splits. A split group counts its direct children that carry
        /// an index, and throws without children. Other nodes take the largest count among their
        /// children, or 0 as a leaf. Example: children A (split, 3 indexed children) and B (0) → 3.
        /// </summary>
        public int getPopulationCriteriaSplitCount()
        {
            // Stays 0 for a leaf.
            int splitCount = 0;

            // Counting happens directly under a split group.
            if (this.populationCriteriaSplit)
            {
                //- This version searches for the next populationSplitIndex directly under the parent list
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) throw new Exception();
                // Children of a split group.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // Children without an index are not counted.
                    if (!condition.populationCriteriaIndex.HasValue) continue;
                    // Counts this indexed child.
                    splitCount++;
                }
            }
            else
            {
                //- This version would search for populationSplitIndex directly under the parent logical group
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) return 0;
                // Other groups look deeper.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // Each child's own count.
                    int i = condition.getPopulationCriteriaSplitCount();
                    // The largest count wins rather than a sum.
                    if (i > splitCount) splitCount = i;
                }
            }

            // Count from whichever branch ran.
            return splitCount;
        }//--EOFunc--

        /// <summary>
        /// Lists the population split indexes this condition passes. It needs a parent measure spec
        /// and returns null unless result is true.
        /// </summary>
        public List<int> getPassingPopulationCriteriaSplitIndexList()
        {
            // Needed for the measure-wide split count.
            ClinicalQualityMeasureSpec clinicalQualityMeasureSpec = getParentMeasureSettings();
            // No parent measure spec throws.
            if (clinicalQualityMeasureSpec == null) throw new Exception();

            // A false or unset result passes no split.
            if (!this.result.HasValue || !this.result.Value)
            {
                return null;
            }

            // Measure-wide number of splits.
            int clinQualMeasSplitCount = clinicalQualityMeasureSpec.PopulationCriteriaSplitCount;
            // This condition's own split count.
            int conditionSplitCount = this.getPopulationCriteriaSplitCount();

            // Built by one of the two branches.
            List<int> returnList = null;
            // An unsplit condition passes every measure split: 0 to n-1 when n > 1, else just [0].
            if (conditionSplitCount < 1)
            {
                //---- Automatically include all splits of this Stat bool value was true

                //- Option 1
                if (clinQualMeasSplitCount > 1)
                {
                    //- Generate list if measure is split
                    for (int i = 0; i < clinQualMeasSplitCount; i++) ValneVo.InsertIntoSortedList(ref returnList, i, NORMETOInt.CompareNormal());
                }
                //---- Option Default or 2
                else
                {
                    // Single-split or unsplit measures use index 0.
                    returnList = new List<int>(new int[] { (int)0 });
                }
            }
            else
            {
                //---- Exclude indexOfLists from returnList
                //- passingIndexList - not necessarily true yet
                //- failingIndexList - has been determined for sure (note DataConditions may not statically hold a population index value - they may derive that from the parent tree by using the lookup logicIndex method above)
                List<int> passingIndexList = null;
                // Filled by the helper.
                List<int> failingIndexList = null;
                // Collects indexes of passing and failing split children.
                getPassingPopulationCriteriaSplitIndexList2(ref passingIndexList, ref failingIndexList);

                // Failing indexes are subtracted from passing ones. Example: passing {0, 1, 2} and
                // failing {1} → {0, 2}.
                if (passingIndexList.NotNullOrEmpty() && failingIndexList.NotNullOrEmpty())
                {
                    foreach (int populationCriteriaInt in failingIndexList)
                    {
                        // Removes this failing index.
                        ValneVo.RemoveAllMatching(populationCriteriaInt, passingIndexList, NORMETOInt.CompareNormal());
                        // Stops once nothing is left.
                        if (!passingIndexList.NotNullOrEmpty())
                        {
                            break;
                        }
                    }
                }

                //---- ABSOLUTE RETURN
                returnList = passingIndexList;
            }

            // Null when no split passed.
            return returnList;
        }//--EOFunc--

        /// <summary>
        /// Fills passingList and failingList with split-child indexes by result. Both start null,
        /// and the method returns with them null unless this node's result is true.
        /// </summary>
        private void getPassingPopulationCriteriaSplitIndexList2(ref List<int> passingList, ref List<int> failingList)
        {
            // Reset at entry.
            passingList = null;
            // Reset at entry.
            failingList = null;

            // A false or unset result leaves both lists null.
            if (!this.result.HasValue || !this.result.Value) return;

            // Under a split group, every child must carry an index, or the method throws.
            if (populationCriteriaSplit)
            {
                //- Assume the result set is solid as long as the grid does not produce more than one row mathcing the same uid
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) throw new Exception();
                // Children of a split group.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // A child without an index throws.
                    if (!condition.populationCriteriaIndex.HasValue) throw new Exception();

                    // A child with a false or unset result counts as failing its index.
                    if (!condition.result.HasValue || !condition.result.Value) ValneVo.InsertIntoSortedList(ref failingList, condition.populationCriteriaIndex.Value, NORMETOInt.CompareNormal());
                    else ValneVo.InsertIntoSortedList(ref passingList, condition.populationCriteriaIndex.Value, NORMETOInt.CompareNormal());
                }
            }
            else
            {
                //- Aggregate from children
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) return;
                // Other groups pass the same two lists down to each child in turn.
                foreach (DataCondition condition in this.subColl.list)
                    condition.getPassingPopulationCriteriaSplitIndexList2(ref passingList, ref failingList);
            }
        }//--EOFunc--

        /// <summary>
        /// Finds the child that stands for a population split index. Unsplit conditions return
        /// themselves, and so does a split group with no matching child.
        /// </summary>
        public DataCondition getDataConditionForPopulationCriteriaSplitIndex(int populationCriteriaIndex)
        {
            // Unsplit conditions answer for every index.
            if (!populationCriteriaSplit) return this;

            //- Assume the result set is solid as long as the grid does not produce more than one row mathcing the same uid
            if (this.subColl == null || !subColl.list.NotNullOrEmpty()) throw new Exception();
            // A split group needs children, or it throws.
            foreach (DataCondition condition in this.subColl.list)
            {
                // Children without an index are skipped.
                if (!condition.populationCriteriaIndex.HasValue) continue;
                // Only an exact index match is returned.
                if (!condition.populationCriteriaIndex.Value.Equals(populationCriteriaIndex)) continue;

                //- Return condition where populationCriteriaIndex is true
                return condition;
            }

            // No matching child falls back to this node.
            return this;
        }//--EOFunc--

        /// <summary>
        /// Stratification version of getPopulationCriteriaSplitCount: a split group counts its
        /// indexed children, and other nodes take the largest count among their children.
        /// </summary>
        public int getStratificationSplitCount()
        {
            // Stays 0 for a leaf.
            int splitCount = 0;

            // Counting happens directly under a split group.
            if (this.stratificationSplit)
            {
                //- This version searches for the next populationSplitIndex directly under the parent list
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) throw new Exception();
                // Children of a split group.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // Children without an index are not counted.
                    if (!condition.stratificationSplitIndex.HasValue) continue;
                    // Counts this indexed child.
                    splitCount++;
                }
            }
            else
            {
                //- This version would search for populationSplitIndex directly under the parent logical group
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) return 0;
                // Other groups look deeper.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // Each child's own count.
                    int i = condition.getStratificationSplitCount();
                    // The largest count wins.
                    if (i > splitCount) splitCount = i;
                }
            }

            // Count from whichever branch ran.
            return splitCount;
        }//--EOFunc--

        /// <summary>
        /// Lists passing stratification indexes with failing ones subtracted. Unlike the population
        /// version, it needs no measure spec and never synthesises indexes, so an unsplit tree
        /// yields null.
        /// </summary>
        public List<int> getPassingStratificationSplitIndexList()
        {
            // Filled by the helper.
            List<int> passingList = null;
            List<int> failingList = null;
            // Filled by the private overload through out parameters.
            getPassingStratificationSplitIndexList(out passingList, out failingList);

            // Failing indexes are subtracted from passing ones.
            if (passingList.NotNullOrEmpty() && failingList.NotNullOrEmpty())
            {
                foreach (int stratificationInt in failingList)
                {
                    // Removes this failing index.
                    ValneVo.RemoveAllMatching(stratificationInt, passingList, NORMETOInt.CompareNormal());
                    // Stops once nothing is left.
                    if (!passingList.NotNullOrEmpty())
                    {
                        break;
                    }
                }
            }

            // Null when nothing passed.
            return passingList;
        }//--EOFunc--

        /// <summary>
        /// Stratification counterpart of getPassingPopulationCriteriaSplitIndexList2, with out
        /// parameters and stratificationSplitIndex.
        /// </summary>
        private void getPassingStratificationSplitIndexList(out List<int> passingList, out List<int> failingList)
        {
            // Reset at entry.
            passingList = null;
            // Reset at entry.
            failingList = null;

            // A false or unset result leaves both lists null.
            if (!this.result.HasValue || !this.result.Value) return;

            // Under a split group, every child must carry an index.
            if (this.stratificationSplit)
            {
                //- Assume the result set is solid as long as the grid does not produce more than one row mathcing the same uid
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) throw new Exception();
                // Children of a split group.
                foreach (DataCondition condition in this.subColl.list)
                {
                    // A child without an index throws.
                    if (!condition.stratificationSplitIndex.HasValue) throw new Exception();

                    // A false or unset child result counts as failing.
                    if (!condition.result.HasValue || !condition.result.Value) ValneVo.InsertIntoSortedList(ref failingList, condition.stratificationSplitIndex.Value, NORMETOInt.CompareNormal());
                    else ValneVo.InsertIntoSortedList(ref passingList, condition.stratificationSplitIndex.Value, NORMETOInt.CompareNormal());
                }
            }
            else
            {
                //- Aggregate from children
                if (this.subColl == null || !subColl.list.NotNullOrEmpty()) return;
                // Other groups pass the same out lists down to each child in turn.
                foreach (DataCondition condition in this.subColl.list)
                    condition.getPassingStratificationSplitIndexList(out passingList, out failingList);
            }
        }//--EOFunc--

        #endregion "**** CQM-PORTION **** 20150206"
        //------------------------------------------------
        #region "Comparers"

        [NonSerialized]
        private static IComparer<DataCondition> CqmPortionTypeComparer = null;
        /// <summary>
        /// The comparer is created on first use and reused afterwards.
        /// </summary>
        public static IComparer<DataCondition> CompareCqmPortionType() { if (CqmPortionTypeComparer == null) CqmPortionTypeComparer = new ComparerClasses.CompareCqmPortionType(); return CqmPortionTypeComparer; }
        /// <summary>
        /// Same pattern for the standard comparer.
        /// </summary>
        [NonSerialized]
        private static IComparer<DataCondition> StandardComparer = null;
        /// <summary>
        /// Created on first use and reused.
        /// </summary>
        public static IComparer<DataCondition> CompareStandard() { if (StandardComparer == null) StandardComparer = new ComparerClasses.CompareStandard(); return StandardComparer; }

        /// <summary>
        /// Let class parents house their ICompararable objects to limit the verbosity of code by requiring consumers to know these cumbersome objects.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Orders conditions by measure portion.
            /// </summary>
            public class CompareCqmPortionType : IComparer<DataCondition>
            {
                /// <summary>
                /// Delegates to the static form.
                /// </summary>
                public int Compare(DataCondition a, DataCondition b)
                {
                    // Same ordering as CompareStatic.
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Conditions without a portion type sort first and tie with each other; otherwise
                /// the enum's integer values are compared.
                /// </summary>
                public static int CompareStatic(DataCondition a, DataCondition b)
                {
                    // A missing portion type on a sorts before any value.
                    if (!a.cqmPortionType.HasValue)
                    {
                        // Both missing → equal.
                        if (!b.cqmPortionType.HasValue) return 0;
                        // Only a missing → a first.
                        return -1;
                    }
                    // Only b missing → b first.
                    if (!b.cqmPortionType.HasValue) return 1;

                    //---- Return difference
                    return NORMETOInt.CompareNormal().Compare((int)a.cqmPortionType.Value, (int)b.cqmPortionType.Value);
                }
            }
            /// <summary>
            /// Orders conditions by standard.
            /// </summary>
            public class CompareStandard : IComparer<DataCondition>
            {
                /// <summary>
                /// Delegates to the static form.
                /// </summary>
                public int Compare(DataCondition a, DataCondition b)
                {
                    // Same ordering as CompareStatic.
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Same rule as CompareCqmPortionType, applied to standard: null first, then by
                /// integer value.
                /// </summary>
                public static int CompareStatic(DataCondition a, DataCondition b)
                {
                    // A missing standard on a sorts before any value.
                    if (!a.standard.HasValue)
                    {
                        // Both missing → equal.
                        if (!b.standard.HasValue) return 0;
                        // Only a missing → a first.
                        return -1;
                    }
                    // Only b missing → b first.
                    if (!b.standard.HasValue) return 1;

                    //---- Return difference
                    return NORMETOInt.CompareNormal().Compare((int)a.standard.Value, (int)b.standard.Value);
                }
            }
        }
        #endregion "Comparers"
        //------------------------------------------------
        #region "Third Party Utility Methods"

        public static DataTable getDT(List<DataCondition> list, bool addNone, string noneName)
        {
            //---- Columns
            DataTable dataSource = new DataTable("DataCondition Table");
            // Builds a table with one row per measure-portion condition, and one row per
            // stratification split for Stratification portions. An optional placeholder row can go
            // at the top.
            DataColumn MeasurePortionEnum = new DataColumn("MeasurePortion", typeof(MeasurePortion));
            // Readable description of the portion.
            DataColumn MeasurePortionStr = new DataColumn("MeasurePortionStr", typeof(string));
            // Row counter within one condition.
            DataColumn StratificationSplitIndex = new DataColumn("StratificationSplitIndex", typeof(int));
            // Holds the condition object itself.
            DataColumn DataCondition = new DataColumn("DataCondition", typeof(DataCondition));

            //---- Add columns
            dataSource.Columns.Add(MeasurePortionEnum);
            // Columns are added in display order.
            dataSource.Columns.Add(MeasurePortionStr);
            // Then the split index.
            dataSource.Columns.Add(StratificationSplitIndex);
            // Then the condition.
            dataSource.Columns.Add(DataCondition);

            //---- Add Rows
            if (list.NotNullOrEmpty())
            {
                // Rows follow the list's order.
                foreach (DataCondition condition in list)
                {
                    // Conditions without a portion type get no row.
                    if (!condition.cqmPortionType.HasValue) continue;

                    //- Switch on portion type
                    //---- Add logic blocks for other portion type as they become needed. None available yet.
                    int loopCount = 1;
                    // Stratification conditions get one row per split; a split count of 0 yields
                    // no rows at all.
                    if (condition.cqmPortionType.Value.Equals(MeasurePortion.Stratification)) loopCount = condition.getStratificationSplitCount();

                    // Once per row the condition should get.
                    for (int i = 0; i < loopCount; i++)
                    {
                        //- Add measure record
                        DataRow r = dataSource.NewRow();
                        // The enum value itself.
                        r[MeasurePortionEnum] = condition.cqmPortionType.Value;
                        // Its description.
                        r[MeasurePortionStr] = condition.cqmPortionType.Value.GetEnumDescription();
                        // The loop counter, so non-stratification rows always get 0.
                        r[StratificationSplitIndex] = i;
                        // The condition object.
                        r[DataCondition] = condition;
                        // Appended in order.
                        dataSource.Rows.Add(r);
                    }
                }
            }

            //-
            if (addNone)
            {
                // Placeholder row in which only the description column is set; the other columns
                // stay DBNull.
                DataRow row = dataSource.NewRow();
                // An empty or null name falls back to "None".
                row[MeasurePortionStr] = (!string.IsNullOrEmpty(noneName)) ? noneName : "None";
                // Inserted at position 0 so it comes first.
                dataSource.Rows.InsertAt(row, 0);
            }

            // The table is returned even when it has no rows.
            return dataSource;
        }//--EOFunc--

        #endregion "Third Party Utility Methods"
        //------------------------------------------------
    }
    //----------------------------------------------------
}
