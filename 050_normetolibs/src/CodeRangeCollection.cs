/*
 * Keeps a list of code ranges that together select a set of codes, plus an allCodes flag that
 * stands for every code. It serializes to XML, while codeRangeList2, the Code_Small list and its
 * lock object are left out. Helpers clone the collection, build a display string, insert a "None"
 * entry, and add plain codes as single-code ranges. codeInRange first checks the collection and
 * the target code string, then hands the matching to Code.codeInRange over codeRangeList.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using normeto.opti.utilities;

using System.Text;
using System.Xml.Serialization;
using VelteRix;

namespace normeto.libs
{
    [System.Xml.Serialization.XmlRoot("codeRngColl"), System.Xml.Serialization.XmlType("codeRngColl")]
    [Serializable()]
    public class CodeRangeCollection : ICloneable_Custom, ICloneable
    {
        // ===== MEMBERS ================================
        [System.Xml.Serialization.XmlArray("codeRngL"), System.Xml.Serialization.XmlArrayItem("codeRng")]
        public List<CodeRange> codeRangeList;

        /// <summary>
        /// Left out of XML, but Clone still copies it the same way as codeRangeList.
        /// </summary>
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        public List<CodeRange> codeRangeList2;

        /// <summary>
        /// NotNullOrEmpty counts a collection as non-empty when this is true, and ToString prints
        /// "All" for it.
        /// </summary>
        [System.Xml.Serialization.XmlElement("allCodes")]
        public bool allCodes;   // If true, completely ignores contents of codeRangeList (if there are any)
        // ==============================================

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        public List<Code_Small> nonMatchingCodeSystemCodeSortedList;

        /// <summary>
        /// A fresh lock object per instance. Clone neither copies it nor copies the sorted list, so
        /// a clone starts with a null list and its own lock.
        /// </summary>
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        private readonly Object nonMatchingCodeSystemCodeSortedList_lockObj = new Object();

        /// <summary>
        /// Exposes the per-instance lock so code outside the class can lock on the same object.
        /// Nothing in this class locks on it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public object NonMatchingCodeSystemCodeSortedList_lockObj
        {
            get { return nonMatchingCodeSystemCodeSortedList_lockObj; }
        }

        // ===== CONSTRUCTORS ===========================
        public CodeRangeCollection()
        {
            this.allCodes = false;
            // The field has no initializer, so this check always succeeds here and a new empty
            // list is always created.
            if (this.codeRangeList == null)
                this.codeRangeList = new List<CodeRange>();
        }
        public CodeRangeCollection(List<CodeRange> codeRangeList)
            : this()
        {
            // Replaces the empty list from this() with the caller's reference, which may be null.
            this.codeRangeList = codeRangeList;
        }

        // ===== CLONE ==================================

        public object Clone()
        {
            CodeRangeCollection cRC = new CodeRangeCollection();
            Clone(cRC, false);
            return cRC;
        }
        public object Clone(bool partial)
        {
            CodeRangeCollection cRC = new CodeRangeCollection();
            Clone(cRC, partial);
            return cRC;
        }
        public void Clone(object clone, bool partial)
        {
            if (clone == null || !(clone is CodeRangeCollection))
                return;
            CodeRangeCollection cRC = (CodeRangeCollection)clone;

            cRC.codeRangeList = BasicUtilities.cloneList<CodeRange>(this.codeRangeList, partial, !partial, partial);
            cRC.codeRangeList2 = BasicUtilities.cloneList<CodeRange>(this.codeRangeList2, partial, !partial, partial);
            // Only the two lists and the flag are copied. nonMatchingCodeSystemCodeSortedList is
            // not copied, so the clone's list stays null.
            cRC.allCodes = this.allCodes;
        }

        // ==============================================

        // ===== HELPERS ================================
        public static bool NotNullOrEmpty(CodeRangeCollection codeRangeColl)
        {
            if (codeRangeColl == null) return false;
            // True when the list has entries or allCodes is set, so allCodes with an empty list
            // still counts as non-empty.
            if (ValneVo.NotNullOrEmpty(codeRangeColl.codeRangeList) || codeRangeColl.allCodes)
                return true;
            else
                return false;
        }
        public override string ToString()
        {
            // Example: ranges A (no end) and B to C give "A, B-C". A range without a start code
            // adds nothing, so [A, (no start)] gives "A, " and a list of only such ranges gives an
            // empty string rather than "Empty".
            if (this.allCodes)
                return "All";
            else
            {
                if (this.codeRangeList != null)
                {
                    if (this.codeRangeList.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < this.codeRangeList.Count; i++)
                        {
                            if (this.codeRangeList[i].startCode != null)
                            {
                                sb.Append(this.codeRangeList[i].startCode.CodeStr);
                                if (this.codeRangeList[i].endCode != null)
                                {
                                    sb.Append("-");
                                    sb.Append(this.codeRangeList[i].endCode.CodeStr);
                                }

                                if (i != this.codeRangeList.Count - 1)
                                    sb.Append(", ");
                            }
                        }

                        return sb.ToString();
                    }
                }
                return "Empty";
            }
        }
        public void refreshOwningCodeRangeInConditions()
        {
            if (this.codeRangeList == null) return;
            if (this.codeRangeList.Count < 1) return;
            // Passes the refresh down to each range so every condition's back-reference points at
            // its own range.
            foreach (CodeRange cR in this.codeRangeList)
                cR.refreshOwningCodeRangeInConditions();
        }
        /// <summary>
        /// Passes the field by ref so ValneVo.Insert can assign a new list to it.
        /// </summary>
        public void addNone() {addNone(ref this.codeRangeList); }
        public static void addNone(ref List<CodeRange> codeRangeList)
        {
            // Looks for an existing range whose start code id is "-1", so repeated calls add at
            // most one "None" entry.
            bool foundIt = false;
            if (ValneVo.NotNullOrEmpty(codeRangeList))
            {
                foreach (CodeRange cR in codeRangeList)
                {
                    if (cR.startCode == null) continue;
                    if (String.IsNullOrEmpty(cR.startCode.id)) continue;
                    if (cR.startCode.id.Equals("-1"))
                    {
                        foundIt = true;
                        break;
                    }
                }
            }
            // Inserts at index 0 a "None" range whose code type is Modifier with id 2, matching
            // the Modifier row in CodeType.getCodeTypeDT.
            if (!foundIt)
                ValneVo.Insert<CodeRange>(ref codeRangeList, new CodeRange(new Code("-1", "None", "None", new CodeType(2, "Modifier", CodeType.Type.Modifier))), 0);
        }

        /// <summary>
        /// Works only on the passed collection and never on this instance. A null argument is
        /// replaced, through ref, by a new collection.
        /// </summary>
        public void addCodes(ref CodeRangeCollection codeRangeColl, List<Code> codeList)
        {
            if (codeRangeColl == null) codeRangeColl = new CodeRangeCollection();
            codeRangeColl.addCodes(codeList);
        }
        public void addCodes(List<Code> codeList)
        {
            if (!ValneVo.NotNullOrEmpty(codeList)) return;
            foreach (Code c in codeList)
            {
                // Each code becomes a single-code range with a null end code, appended through
                // ValneVo.Add so the list field can be assigned by that helper.
                CodeRange cR = new CodeRange(c, null);
                ValneVo.Add<CodeRange>(ref this.codeRangeList, cR);
            }
        } 
        
        // ==============================================

        // ===== STATIC FUNCTIONS =======================
        public static bool codeInRange(CodeRangeCollection codeRangeColl, Code targetCode, bool equals = true, bool startCodeCanBeRange=false, bool codeSystemMatch = false)
        {
            // Convenience overload that throws away the matching range.
            CodeRange matchingCodeRange = null;
            return codeInRange(codeRangeColl, targetCode, equals, startCodeCanBeRange, codeSystemMatch, out matchingCodeRange);
        }
        public static bool codeInRange(CodeRangeCollection codeRangeColl, Code targetCode, bool equals, bool startCodeCanBeRange, bool codeSystemMatch, out CodeRange matchingCodeRange)
        {
            matchingCodeRange = null;
            // Gives false without looking at any range unless the collection passes NotNullOrEmpty
            // and the target has a non-empty CodeStr. That CodeStr must also pass
            // NORMETOString.containsOnlyAlphaNumeric with '-' and '.' as extra characters. The
            // allCodes flag is not passed on: only codeRangeList reaches Code.codeInRange.
            if (NotNullOrEmpty(codeRangeColl) && (targetCode != null) && (!String.IsNullOrEmpty(targetCode.CodeStr)) && NORMETOString.containsOnlyAlphaNumeric(targetCode.CodeStr, new List<char> { '-', '.' }))
                return Code.codeInRange(codeRangeColl.codeRangeList, targetCode, equals, startCodeCanBeRange, codeSystemMatch, out matchingCodeRange);
            else
                return false;
        }
        // ==============================================

        // ===== EVENT ARGS =============================

        public class MeasureCodesAddedEventArgs : EventArgs
        {
            /// <summary>
            /// Set only by the one-argument constructor. The other constructor leaves it false.
            /// </summary>
            public bool ignoreFurtherPrompts;
            public CodeRangeCollection measureCodeRangeColl;
            public bool billCodesModified;
            public MeasureCodesAddedEventArgs(bool ignoreFurtherPrompts) {this.ignoreFurtherPrompts = ignoreFurtherPrompts;}
            /// <summary>
            /// Carries the added measure ranges and whether bill codes were changed;
            /// ignoreFurtherPrompts stays false.
            /// </summary>
            public MeasureCodesAddedEventArgs(CodeRangeCollection measureCodeRangeColl, bool billCodesModified) { this.measureCodeRangeColl = measureCodeRangeColl; this.billCodesModified = billCodesModified; }
        }

        public class MeasureCodesSelectedEventArgs : EventArgs
        {
            public CodeRangeCollection measureCodeRangeColl;
            public MeasureCodesSelectedEventArgs(CodeRangeCollection measureCodeRangeColl) {this.measureCodeRangeColl = measureCodeRangeColl;}
        }
        // ==============================================
    }
}
