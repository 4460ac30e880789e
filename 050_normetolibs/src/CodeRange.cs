/*
 * Models a code range with a start code, an optional end code, a logical operator, a set of
 * conditions, a list of miscellaneous objects, a measure condition code and a single condition,
 * all written to XML under short element names. Clone creates a new CodeRange and fills it member
 * by member through BasicUtilities, with the partial flag controlling how deep the copy goes.
 * convertToDT turns a list of ranges into a DataTable keyed by start-code id for binding,
 * optionally with a leading "None" row. The comparers order ranges by their start codes only,
 * using Code's own comparers.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Collections;

using normeto.opti.utilities;

using VelteRix;
using System.Xml.Serialization;

namespace normeto.libs
{
    /// <summary>
    /// These root, type and element names set the XML shape. Renaming them changes which XML
    /// elements map onto these fields.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("codeRng"), System.Xml.Serialization.XmlType("codeRng")]
    [Serializable()]
    public class CodeRange : ICloneable_Custom, ICloneable
    {
        // ===== MEMBERS ================================

        [System.Xml.Serialization.XmlElement("sCode")]
        public Code startCode;

        /// <summary>
        /// When null, the range stands for the start code alone. CodeRangeCollection.ToString then
        /// prints only the start code instead of "start-end".
        /// </summary>
        [System.Xml.Serialization.XmlElement("eCode")]
        public Code endCode;

        [System.Xml.Serialization.XmlElement("lop")]
        public LogicalOperator logicalOp;

        /// <summary>
        /// Each condition in this collection carries an owningCodeRange back-reference, which
        /// refreshOwningCodeRangeInConditions resets to this range.
        /// </summary>
        [System.Xml.Serialization.XmlElement("condColl")]
        public CodeConditionCollection condColl;

        [System.Xml.Serialization.XmlElement("miscList")]
        public List<Object> miscObjList;

        [System.Xml.Serialization.XmlElement("cCode")]
        public Code measureConditionCode;

        [System.Xml.Serialization.XmlElement("cond")]
        public CodeCondition condition;

        #region Comparer stuff
        // ===== COMPARER STUFF =========================

        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeRange> StartCodeCodeComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeRange> StartCodeCodeSystemComparer;
        [NonSerialized, System.Xml.Serialization.XmlIgnore]
        static IComparer<CodeRange> StartCodeCodeSystemAndCodeComparer;        

        #endregion

        // ===== CONSTRUCTORS ===========================
        public CodeRange()
        { }
        /// <summary>
        /// The longer constructors chain through this one, so startCode is set first and the other
        /// members are added on top.
        /// </summary>
        public CodeRange(Code startCode)
        {
            this.startCode = startCode;
        }
        public CodeRange(Code startCode, Code endCode) : this (startCode)
        {
            this.endCode = endCode;
        }
        public CodeRange(Code startCode, Code endCode, LogicalOperator logicalOp) : this (startCode, endCode)
        {
            this.logicalOp = logicalOp;
        }

        // ===== CLONE ==================================

        public object Clone()
        {
            CodeRange cR = new CodeRange();
            // The parameterless Clone is the non-partial case: it passes partial = false for every
            // member.
            Clone(cR, false);
            return cR;
        }
        public object Clone(bool partial)
        {
            CodeRange cR = new CodeRange();
            Clone(cR, partial);
            return cR;
        }
        public void Clone(object clone, bool partial)
        {
            // A null or non-CodeRange target is silently left unchanged and no error is raised.
            if (clone == null || !(clone is CodeRange))
                return;
            CodeRange cR = (CodeRange)clone;

            // Each single member goes through BasicUtilities.clone with partial passed for both
            // flags. What those flags do is decided inside BasicUtilities.
            cR.startCode = BasicUtilities.clone<Code>(this.startCode, partial, partial);
            cR.endCode = BasicUtilities.clone<Code>(this.endCode, partial, partial);
            cR.logicalOp = BasicUtilities.clone<LogicalOperator>(this.logicalOp, partial, partial);
            cR.condColl = BasicUtilities.clone<CodeConditionCollection>(this.condColl, partial, partial);
            // The list goes through cloneList with partial inverted as its third argument, the
            // same pattern CodeRangeCollection uses for its lists.
            cR.miscObjList = BasicUtilities.cloneList<object>(this.miscObjList, partial, !partial, partial);
            cR.measureConditionCode = BasicUtilities.clone<Code>(this.measureConditionCode, partial, partial);
            cR.condition = BasicUtilities.clone<CodeCondition>(this.condition, partial, partial);
        }

        // =================================================

        // ===== TO STRING ==============================
        public override string ToString()
        {
            // Returns the start code's CodeStr. A missing start code or an empty CodeStr gives
            // "Empty".
            if (this.startCode != null)
            {
                if (!String.IsNullOrEmpty(this.startCode.CodeStr))
                    return this.startCode.CodeStr;
            }
            return "Empty";
        }
        
        // =================================================

        // ===== HELPERS ================================

        public void refreshOwningCodeRangeInConditions()
        {
            // Any of these three checks ends early: no collection, no list, or an empty list.
            if (this.condColl == null) return;
            if (this.condColl.condList == null) return;
            if (this.condColl.condList.Count < 1) return;
            // Points each condition back at this range. Clone does not call this, so a cloned
            // range needs this call before its conditions refer to it.
            foreach (CodeCondition cC in this.condColl.condList)
                cC.owningCodeRange = this;
        }

        // =================================================

        // ===== ToDataTable ============================
        public static System.Data.DataTable convertToDT(List<CodeRange> codeRangeList) { return convertToDT(codeRangeList, false);}
        /// <summary>
        /// Builds a three-column table: the start code id as a string key, the CodeRange object
        /// itself, and a "code : description" label.
        /// </summary>
        public static System.Data.DataTable convertToDT(List<CodeRange> codeRangeList, bool addNoneRow)
        {
            System.Data.DataTable dt = new System.Data.DataTable("Codes");

            DataColumn dCol0 = new DataColumn("CodeID", System.Type.GetType("System.String"));
            DataColumn dCol1 = new DataColumn("CodeObj", System.Type.GetType("normeto.libs.CodeRange"));
            DataColumn dCol2 = new DataColumn("CodeAndDescription", System.Type.GetType("System.String"));

            dt.Columns.Add(dCol0);
            dt.Columns.Add(dCol1);
            dt.Columns.Add(dCol2);

            DataColumn[] cols = new DataColumn[1];
            cols[0] = dCol0;

            // CodeID is the primary key, so two ranges whose start codes share an id make the
            // second Rows.Add throw a ConstraintException.
            dt.PrimaryKey = cols;

            if (codeRangeList != null)
            {
                foreach (CodeRange cR in codeRangeList)
                {
                    // Ranges without a start code are left out of the table entirely.
                    if (cR.startCode != null)
                    {
                        System.Data.DataRow row = dt.NewRow();
                        row["CodeID"] = cR.startCode.id;
                        row["CodeObj"] = cR;
                        row["CodeAndDescription"] = cR.startCode.CodeStr + " : " + cR.startCode.Description;
                        dt.Rows.Add(row);
                    }
                }
            }
            // The extra row uses key "-1". If the list already holds a range whose start code id
            // is "-1", this insert clashes with the primary key.
            if (addNoneRow)
            {
                System.Data.DataRow row2 = dt.NewRow();
                row2["CodeID"] = "-1";
                Code nonCode = new Code("-1", "None", "None");
                row2["CodeObj"] = new CodeRange(nonCode);
                row2["CodeAndDescription"] = "None";
                // InsertAt(…, 0) puts "None" first in row order even though it is added last.
                dt.Rows.InsertAt(row2, 0);
            }
            return dt;
        }
        
        // ==============================================

        // ===== COMPARER PROPERTY ======================

        public static IComparer<CodeRange> CompareStartCodeCode()
        {
            // Same lazy pattern as the other accessors: created once, then reused by every later
            // caller.
            if (StartCodeCodeComparer == null)
                StartCodeCodeComparer = new ComparerClasses.CompareStartCodeCode();
            return StartCodeCodeComparer;
        }
        public static IComparer<CodeRange> CompareStartCodeCodeSystem()
        {
            if (StartCodeCodeSystemComparer == null)
                StartCodeCodeSystemComparer = new ComparerClasses.CompareStartCodeCodeSystem();
            return StartCodeCodeSystemComparer;
        }
        public static IComparer<CodeRange> CompareStartCodeCodeSystemAndCode()
        {
            if (StartCodeCodeSystemAndCodeComparer == null)
                StartCodeCodeSystemAndCodeComparer = new ComparerClasses.CompareStartCodeCodeSystemAndCode();
            return StartCodeCodeSystemAndCodeComparer;
        }       

        // ==============================================
        // ===== COMPARER CLASSES =======================

        public class ComparerClasses
        {
            public class CompareStartCodeCode : IComparer<CodeRange>
            {
                public int Compare(CodeRange a, CodeRange b) {return CompareStatic(a, b);}

                public static int CompareStatic(CodeRange a, CodeRange b)
                {
                    // Compares only the start codes, through Code.CompareCode. End codes,
                    // operators and conditions never affect the order, and both ranges must be
                    // non-null.
                    return Code.CompareCode().Compare(a.startCode, b.startCode);
                }
            }
            public class CompareStartCodeCodeSystem : IComparer<CodeRange>
            {
                public int Compare(CodeRange a, CodeRange b) {return CompareStatic(a, b);}

                public static int CompareStatic(CodeRange a, CodeRange b)
                {
                    return Code.CompareCodeSystem().Compare(a.startCode, b.startCode);
                }
            }
            public class CompareStartCodeCodeSystemAndCode : IComparer<CodeRange>
            {
                public int Compare(CodeRange a, CodeRange b) {return CompareStatic(a,b);}

                public static int CompareStatic(CodeRange a, CodeRange b)
                {
                    // Code system first, then code: two ranges whose start codes share a system
                    // get a result of 0 here and are then ordered by code string.
                    int compFactor = CompareStartCodeCodeSystem.CompareStatic(a, b);

                    if (compFactor != 0)
                        return compFactor;
                    else
                        return CompareStartCodeCode.CompareStatic(a, b);
                }
            }
        }
        
        // ==============================================

        public enum Condition
        {
            Greater,
            Less,
            Equal
        }

    }
}
