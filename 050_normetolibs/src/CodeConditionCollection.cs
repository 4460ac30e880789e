/*
 * Holds the conditions a CodeRange carries and matches them by the start code of their target
 * range. updateConditionList merges an incoming condition into an existing entry with the same
 * target start code or appends it, and findMatching looks entries up with the same test.
 * refreshOwningCodeRangeList gathers the distinct owners of the listed conditions into
 * owningCodeRangeList, and ToString calls it before printing their start codes. Only condList is
 * serialised and cloned; both owner fields are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;

namespace normeto.libs
{
    [Serializable]
    [XmlType("condColl")]
    [XmlRoot("condColl")]
    public class CodeConditionCollection : ICloneable_Custom
    {
        #region Variables

        [NonSerialized]
        [XmlIgnore]
        public CodeRange owningCodeRange;

        /// <summary>
        /// Filled only by refreshOwningCodeRangeList, which appends without clearing, so a range
        /// stays listed after its conditions leave condList.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public List<CodeRange> owningCodeRangeList; // for read-only use, do not write into directly

        [XmlArray("condL")]
        [XmlArrayItem("cond")]
        public List<CodeCondition> condList;

        #endregion

        #region Constructors

        public CodeConditionCollection()
        {
            condList = new List<CodeCondition>();
        }

        public CodeConditionCollection(CodeRange owningCodeRange) : this()
        {
            this.owningCodeRange = owningCodeRange;
        }

        /// <summary>
        /// Uses the given list object itself rather than a copy and skips the parameterless
        /// constructor, so a null list stays null.
        /// </summary>
        public CodeConditionCollection(CodeRange owningCodeRange, List<CodeCondition> condList)
        {
            this.owningCodeRange = owningCodeRange;
            this.condList = condList;
        }

        #endregion

        #region Methods (override, active/public)

        public object Clone()
        {
            CodeConditionCollection clone = new CodeConditionCollection();

            Clone(clone, false);

            return clone;
        }

        public object Clone(bool partial)
        {
            CodeConditionCollection clone = new CodeConditionCollection();

            Clone(clone, partial);

            return clone;
        }

        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is CodeConditionCollection))
            {
                return;
            }
            CodeConditionCollection convClone = (CodeConditionCollection)clone;

            // Only the condition list is copied; the clone's owner fields keep what they held,
            // which for a new instance is null.
            convClone.condList = BasicUtilities.cloneList<CodeCondition>(condList, partial, !partial, partial);
        }

        public override string ToString()
        {
            // Refreshing first makes the text follow the current conditions; for example, owners
            // starting with A, B and A again print as "A, B".
            refreshOwningCodeRangeList();

            if (owningCodeRangeList != null)
            {
                if (owningCodeRangeList.Count > 0)
                {
                    StringBuilder strB = new StringBuilder();

                    bool printed = false;
                    foreach (CodeRange cr in owningCodeRangeList)
                    {
                        if (cr.startCode != null)
                        {
                            if (!string.IsNullOrEmpty(cr.startCode.CodeStr))
                            {
                                if (printed)
                                    strB.Append(", ");

                                strB.Append(cr.startCode.CodeStr);

                                if (!printed)
                                    printed = true;
                            }
                        }
                    }

                    if (printed)
                        return strB.ToString();
                }
            }

            // Reached when no owner has a non-empty start code, which includes an empty or null
            // condList.
            return "Empty";
        }

        #endregion

        #region Methods (misc, active/private/public)

        /// <summary>
        /// Returns the first condition in list order whose target start code equals the search
        /// range's start code, or null when none does or searchCodeRange is null.
        /// </summary>
        public CodeCondition findMatching(CodeRange searchCodeRange)
        {
            for(int i = 0; i < condList.Count; i++)
            {
                CodeCondition cTest = condList[i];

                bool match = cTest.codeRangeMatchesTarget(searchCodeRange);

                if(match)
                    return cTest;
            }

            return null;
        }

        public void refreshOwningCodeRangeList()
        {
            if (owningCodeRangeList == null)
                owningCodeRangeList = new List<CodeRange>();

            if (condList != null)
            {
                if (condList.Count > 0)
                {
                    foreach (CodeCondition cTest in condList)
                    {
                        if (cTest.owningCodeRange != null)
                        {
                            if (cTest.owningCodeRange.startCode != null)
                            {
                                if (!string.IsNullOrEmpty(cTest.owningCodeRange.startCode.CodeStr))
                                {
                                    // add becomes true when an owner with the same start code is
                                    // already listed, so that duplicate is skipped. Every entry
                                    // added here has a non-empty start code, so the comparison in
                                    // the inner loop never meets a null start code.
                                    bool add = false;

                                    foreach(CodeRange cr in owningCodeRangeList)
                                    {
                                        if(cr.startCode.CodeStr.Equals(cTest.owningCodeRange.startCode.CodeStr))
                                        {
                                            add = true;
                                            break;
                                        }
                                    }

                                    if(!add)
                                        owningCodeRangeList.Add(cTest.owningCodeRange);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Through this method each target start code gets at most one condition: a match has its
        /// id and type overwritten in place while its own target and owner are kept, otherwise the
        /// passed object itself is appended. A condition with no type, or without a target that has
        /// a non-empty start code, is ignored.
        /// </summary>
        public void updateConditionList(CodeCondition condition)
        {
            if(condition == null)
                return;

            if(condition.targetCodeRange == null || !condition.condType.HasValue)
                return;

            if(condition.targetCodeRange.startCode == null)
                return;

            if(string.IsNullOrEmpty(condition.targetCodeRange.startCode.CodeStr))
                return;

            for (int b = 0; b < condList.Count; b++)
            {
                CodeCondition ctest = condList[b];

                // Uses codeRangeMatchesTarget, the same test as findMatching, so a later lookup
                // for this target finds the merged entry.
                if (ctest.codeRangeMatchesTarget(condition.targetCodeRange))
                {
                    ctest.id = condition.id;
                    ctest.condType = condition.condType;

                    return;
                }
            }

            condList.Add(condition);
        }

        #endregion
    }
}
