/*
 * Models one None, Only or Not condition that a CodeRange places on another target CodeRange,
 * stored in XML under short element names. A condition holds the range that owns it, which is not
 * serialised, and the range it targets. Two ranges count as the same when their start code strings
 * are equal, which is the test codeRangeMatchesTarget applies. Cloning copies the id and type,
 * takes the owner from the supplied parent array and clones the target through BasicUtilities.
 * getConditionDT builds a keyed table with one row for each condition kind.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using VelteRix;
using System.Data;

namespace normeto.libs
{
    [Serializable]
    [XmlType("cond")]
    [XmlRoot("cond")]
    public class CodeCondition : ICloneable_Custom_HasParent
    {
        #region Enums

        /// <summary>
        /// The enum values double as condition ids, None 0, Only 1 and Not 2, because the
        /// two-argument constructor copies the value into id.
        /// </summary>
        public enum ConditionType
        {
            None,
            Only,
            Not
        }

        #endregion

        #region Variables

        /// <summary>
        /// Set from condType by the two-argument constructor and used as the primary key in
        /// getConditionDT; the collection's updateConditionList copies it onto an existing match.
        /// </summary>
        [XmlElement("id")]
        public int id;

        [XmlElement("type")]
        public ConditionType? condType;

        /// <summary>
        /// Back reference to the owner, excluded from both binary and XML serialisation, so a
        /// deserialised condition has no owner until one is assigned.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        public CodeRange owningCodeRange;

        [XmlElement("tCodeRng")]
        public CodeRange targetCodeRange;

        #endregion

        #region Constructors

        public CodeCondition()
        {
            id = 0;
        }

        /// <summary>
        /// A null condType leaves id at 0, the same id as ConditionType.None.
        /// </summary>
        public CodeCondition(ConditionType? condType, CodeRange owningCodeRange)
        {
            id = 0;

            this.condType = condType;

            if(condType.HasValue)
                this.id = (int)this.condType.Value;

            this.owningCodeRange = owningCodeRange;
        }

        #endregion

        #region Methods (override, active/public)

        public object Clone()
        {
            CodeCondition clone = new CodeCondition();

            // Passes null as the parent array, so the clone gets an owner only if the array lookup
            // yields a CodeRange.
            Clone(clone, null, false);

            return clone;
        }

        public object Clone(object[] parentArr, bool partial)
        {
            CodeCondition clone = new CodeCondition();

            Clone(clone, parentArr, partial);

            return clone;
        }

        public void Clone(object clone, object[] parentArr, bool partial)
        {
            if (clone == null || !(clone is CodeCondition))
            {
                return;
            }
            CodeCondition convClone = (CodeCondition)clone;

            convClone.id = id;
            convClone.condType = condType;

            // The first item of the parent array becomes the clone's owner when it is a CodeRange;
            // any other value leaves the clone's current owner as it was.
            object possibleParent = NORMETOArray.getItemAtIndex<object>(parentArr, 0);

            if (possibleParent != null)
            {
                if (possibleParent is CodeRange)
                    convClone.owningCodeRange = (CodeRange)possibleParent;
            }

            // The target range is cloned rather than shared, with the partial flag passed for both
            // of the helper's options.
            convClone.targetCodeRange = BasicUtilities.clone<CodeRange>(targetCodeRange, partial, partial);
        }

        public override string ToString()
        {
            // A missing type prints as None, the same text as the None row built by
            // getConditionDT.
            if (!condType.HasValue)
                return "None";
            else
            {
                if (condType.Value.Equals(ConditionType.Only))
                    return "Only";
                else if (condType.Value.Equals(ConditionType.Not))
                    return "Not";
                else
                    return "None";
            }
        }

        #endregion

        #region Methods (active/public)

        /// <summary>
        /// Compares only the start code strings, ordinal and case-sensitive, so a target starting
        /// with code X matches any search range starting with X whatever the rest of the range
        /// holds. Any null range, null start code or empty string gives false.
        /// </summary>
        public bool codeRangeMatchesTarget(CodeRange searchCodeRange)
        {
            if (targetCodeRange != null && searchCodeRange != null)
            {
                if (targetCodeRange.startCode != null && searchCodeRange.startCode != null)
                {
                    if (!string.IsNullOrEmpty(targetCodeRange.startCode.CodeStr) && !string.IsNullOrEmpty(searchCodeRange.startCode.CodeStr))
                    {
                        if (targetCodeRange.startCode.CodeStr.Equals(searchCodeRange.startCode.CodeStr))
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Methods (static)

        public static DataTable getConditionDT()
        {
            List<CodeCondition> conditions = new List<CodeCondition>();

            // The owner is null because these instances only describe the kinds for the table.
            CodeCondition cond_NONE = new CodeCondition(CodeCondition.ConditionType.None, null);
            CodeCondition cond_ONLY = new CodeCondition(CodeCondition.ConditionType.Only, null);
            CodeCondition cond_NOT = new CodeCondition(CodeCondition.ConditionType.Not, null);

            conditions.Add(cond_NONE);
            conditions.Add(cond_ONLY);
            conditions.Add(cond_NOT);

            // Datatable
            DataTable dt = new DataTable("LogicalOperators");

            // CondID is the primary key, so each kind appears once; with ids 0, 1 and 2 the table
            // holds the rows None, Only and Not in that order.
            DataColumn colId = new DataColumn("CondID", typeof(int));
            DataColumn colObj = new DataColumn("CondObj", typeof(CodeCondition));
            DataColumn colStr = new DataColumn("Cond", typeof(string));

            dt.Columns.Add(colId);
            dt.Columns.Add(colObj);
            dt.Columns.Add(colStr);

            DataColumn[] dtKeyCols = new DataColumn[] { colId };
            dt.PrimaryKey = dtKeyCols;

            foreach (CodeCondition cond in conditions)
            {
                DataRow newRow = dt.NewRow();
                newRow["CondID"] = cond.id;
                newRow["CondObj"] = cond;
                newRow["Cond"] = cond.ToString();

                dt.Rows.Add(newRow);
            }

            return dt;
        }

        #endregion
    }
}
