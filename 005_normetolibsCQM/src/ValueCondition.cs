/*
 * Tests a nullable decimal against a target using an equality operator. When the condition has
 * child conditions, it instead evaluates each child against the same value and then evaluates the
 * sub-collection. evaluate stores the outcome in the inherited result field as well as returning
 * it. print adds the operator and target to the base output, and TemplateClone copies them onto a
 * new or given ValueCondition before the base clone step.
 */
using System;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using System.Xml.Serialization;
using PrineVex;

namespace normeto.libs.CQM
{
    [System.Serializable]
    public class ValueCondition : Logic
    {
        public EnumTypes.EqualityOperator? equalityOperator;

        public decimal? targetValue;

        public ValueCondition() { }
        public ValueCondition(bool setId, ref long lastId) : base(setId, ref lastId) { }
        /// <summary>
        /// Always asks for a new id from lastId and records the given parent.
        /// </summary>
        public ValueCondition(object parent, ref long lastId) : base(true, ref lastId) { this.parent = parent; }

        #region - - - - - - Base functions - - - - - - 
        public override void print(StringBuilder sb, int tabCount)
        {
            // A null builder is replaced only locally, so in that case the caller never receives
            // the printed text.
            if (sb == null) sb = new StringBuilder();

            base.print(sb, tabCount);            
            if (equalityOperator.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Equality Operator: ").Append(MeldeVo.GetEnumDescription(equalityOperator.Value)).Append(Environment.NewLine);
            if (targetValue.HasValue)
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Target Value: ").Append(targetValue.Value).Append(Environment.NewLine);
            print_bottom(sb, tabCount);
        }
        public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            // A supplied clone must already be a ValueCondition or this throws. With null, a new
            // one is created with a fresh id taken from lastId.
            if (clone != null && !(clone is ValueCondition)) throw new Exception();
            if (clone == null) clone = new ValueCondition(true, ref lastId);
            ValueCondition next = (ValueCondition)clone;

            next.equalityOperator = equalityOperator;
            next.targetValue = targetValue;

            // Operator and target are copied first, then the base clone step fills the shared
            // fields.
            TemplateClone(next, parent, ref lastId);
            return next;
        }
        #endregion

        public bool evaluate(decimal? value, bool refresh)
        {
            // Reading Value is fine here because evaluate2 either returns a bool or throws.
            result = evaluate2(value, refresh);
            return result.Value;
        }

        private bool evaluate2(decimal? value, bool refresh)
        {
            // A leaf with no children must have both a logical operator and an equality operator,
            // otherwise this throws.
            if (!ValneVo.NotNullOrEmpty(subColl.list) && (!logicalOperator.HasValue || !equalityOperator.HasValue)) throw new Exception();
            if (ValneVo.NotNullOrEmpty(subColl.list))
            {
                // Children are evaluated first so that each stores its own result before
                // subColl.evaluate is called. Every item in the list must be a ValueCondition, or
                // the foreach cast fails.
                foreach (ValueCondition valueCond in subColl.list)
                    valueCond.evaluate(value, refresh);
                result = subColl.evaluate();
                return result.Value;
            }
            else
            {
                // Two missing values count as equal, and exactly one missing value counts as
                // unequal.
                if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.EqualTo))
                {
                    if (!value.HasValue && !targetValue.HasValue) return true;
                    else if ((value.HasValue && !targetValue.HasValue) || (!value.HasValue && targetValue.HasValue)) return false;
                    // Compares decimal values, so scale does not matter: 1.0 and 1.00 are equal.
                    return object.Equals(value.Value, targetValue.Value);
                }
                else if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.NotEqualTo))
                {
                    if ((!value.HasValue && !targetValue.HasValue)) return false;
                    else if ((value.HasValue && !targetValue.HasValue) || (!value.HasValue && targetValue.HasValue))
                        return true;
                    return !object.Equals(value.Value, targetValue.Value);
                }
                else if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.GreaterThanOrEqualTo))
                {
                    // A missing target is treated as met, and a missing value fails unless the
                    // target is missing too. For example, value null with target 5 gives false,
                    // and value 7 with target null gives true.
                    if (!value.HasValue && !targetValue.HasValue) return true;
                    else if (value.HasValue && !targetValue.HasValue) return true;
                    else if (!value.HasValue && targetValue.HasValue) return false;
                    return value.Value >= targetValue.Value;
                }
                else if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.LessThanOrEqualTo))
                {
                    // Mirror of the >= rule: a missing value passes, and a missing target fails
                    // unless both are missing.
                    if (!value.HasValue && !targetValue.HasValue) return true;
                    else if (value.HasValue && !targetValue.HasValue) return false;
                    else if (!value.HasValue && targetValue.HasValue) return true;
                    return value.Value <= targetValue.Value;
                }
                else if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.GreaterThan))
                {
                    // Strict comparison, so two missing values give false. A missing value fails,
                    // while any present value passes a missing target.
                    if (!value.HasValue && !targetValue.HasValue) return false;
                    else if (!value.HasValue && targetValue.HasValue) return false;
                    else if (value.HasValue && !targetValue.HasValue) return true;
                    return value.Value > targetValue.Value;
                }
                else if (equalityOperator.Value.Equals(EnumTypes.EqualityOperator.LessThan))
                {
                    // Two missing values give false, and a missing target fails. A missing value
                    // passes when a target is present.
                    if (!value.HasValue && !targetValue.HasValue) return false;
                    else if (value.HasValue && !targetValue.HasValue) return false;
                    else if (!value.HasValue && targetValue.HasValue) return true;
                    return value.Value < targetValue.Value;
                }                 
            }
            // Reached only by a leaf whose operator is none of the six handled above.
            throw new Exception();
        }
    }
}
