/*
 * Represents a logic node whose operator and result are both fixed at construction; the
 * two-argument constructor throws if either is missing, while the parameterless one leaves both
 * unset.
 */
using System;
using normeto.opti.utilities;
using System.Xml.Serialization;
using PrineVex;

namespace normeto.libs.CQM
{
    [System.Serializable]
    public class LogicalOperatorSet : Logic
    {
        public LogicalOperatorSet() { }
        public LogicalOperatorSet(EnumTypes.LogicalOperator? logicalOperator, bool? result) : base()
        {
            if (!logicalOperator.HasValue || !result.HasValue)
                throw new Exception();

            this.logicalOperator = logicalOperator;
            this.result = result;
        }
    }
}
