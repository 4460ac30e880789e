/*
 * Provides two time-period classes built on TimePeriod_Base. TimePeriod_2 adds constructors that
 * set the logical operator, pivot range and direction, type, equality operator, offset, time type
 * and target pivot, or that combine sub-periods in a LogicCollection. It also adds a single-date
 * evaluate, which wraps the date in a bare DataWrapper and runs the base list evaluation with no
 * standard or patient container. TimePeriod is the serializable variant, with id-assigning
 * constructors. Each class's TemplateClone rejects a clone of the wrong type, creates one when
 * none is given, and leaves the field copying to the base.
 */
using System;
using System.Collections.Generic;

using PrineVex;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    public class TimePeriod_2 : TimePeriod_Base
    {
        public TimePeriod_2()
        {
        }

        /// <summary>
        /// The parent and the shared id counter are passed straight to the base constructor.
        /// </summary>
        public TimePeriod_2(TimePeriod_2 parent, ref long lastId) : base(parent, ref lastId)
        {
        }

        /// <summary>
        /// Leaves the logical operator null by delegating with null.
        /// </summary>
        public TimePeriod_2(PrineVex.EnumTypes.PivotRange pivotRange, PrineVex.EnumTypes.PivotDirection pivotDirection, PrineVex.EnumTypes.Type type)
            : this(null, pivotRange, pivotDirection, type)
        {
        }

        public TimePeriod_2(PrineVex.EnumTypes.LogicalOperator? logicalOperator, PrineVex.EnumTypes.PivotRange pivotRange,
            PrineVex.EnumTypes.PivotDirection pivotDirection, PrineVex.EnumTypes.Type type)
        {
            this.logicalOperator = logicalOperator;
            this.pivotRange = pivotRange;
            this.pivotDirection = pivotDirection;
            this.type = type;
        }

        /// <summary>
        /// Sets the comparison settings on top of those set by the four-argument constructor.
        /// </summary>
        public TimePeriod_2(PrineVex.EnumTypes.LogicalOperator logicalOperator, PrineVex.EnumTypes.PivotRange pivotRange,
            PrineVex.EnumTypes.EqualityOperator equalityOperator, double offset, PrineVex.EnumTypes.TimeType timeType,
            PrineVex.EnumTypes.PivotDirection pivotDirection, PrineVex.EnumTypes.TargetPivot targetPivot, PrineVex.EnumTypes.Type type)
            : this(logicalOperator, pivotRange, pivotDirection, type)
        {
            this.equalityOperator = equalityOperator;
            this.offset = offset;
            this.timeType = timeType;
            this.targetPivot = targetPivot;
        }

        /// <summary>
        /// A period made of the parts in subColl, joined by logicalOperator.
        /// </summary>
        public TimePeriod_2(PrineVex.EnumTypes.LogicalOperator logicalOperator, LogicCollection subColl)
        {
            this.logicalOperator = logicalOperator;
            this.subColl = subColl;
        }

        /// <summary>
        /// A null clone becomes a new TimePeriod_2 created without an id, unlike TimePeriod's
        /// id-assigning constructors.
        /// </summary>
        public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            if (clone != null && !(clone is TimePeriod_2))
                throw new Exception();

            if (clone == null)
                clone = new TimePeriod_2();

            base.TemplateClone(ref clone, parent, ref lastId);
            return clone;
        }

        /// <summary>
        /// Tests one record start date against the period and the reporting period, and returns
        /// false when the date is missing or equals DateTime.MinValue.
        /// </summary>
        public bool evaluate(DateTime? recordStartDate, ReportingPeriod reportingPeriod, ref long lastId)
        {
            if (!recordStartDate.HasValue || recordStartDate.Value.Equals(DateTime.MinValue))
                return false;
            DataWrapper dw = new DataWrapper();
            dw.startDate = recordStartDate;
            List<DataWrapper> targetDataWrapIdSortedList = new List<DataWrapper> { dw };
            List<DataWrapper> targetFailDataWrapIdSortedList = null;
            // The bare wrap, carrying only a start date, is the single target. The failure list
            // starts out null, and its contents after the call are discarded.
            return evaluate(null, targetDataWrapIdSortedList, ref targetFailDataWrapIdSortedList, reportingPeriod, null,
                    true, false, ref lastId);
            
        }
    }

    /// <summary>
    /// Serializable time period that adds only id-assigning constructors and a type-checked
    /// TemplateClone to TimePeriod_Base.
    /// </summary>
    [Serializable]
    public class TimePeriod : TimePeriod_Base
    {
        public TimePeriod()
        {
        }

        public TimePeriod(bool setId, ref long lastId) 
            : base(setId, ref lastId)
        {
        }

        /// <summary>
        /// Always requests an id from the base, along with the parent.
        /// </summary>
        public TimePeriod(object parent, ref long lastId) : base(parent, true, ref lastId)
        {
        }

        public override LogicBase TemplateClone(ref LogicBase clone, object parent, ref long lastId)
        {
            if (clone != null && !(clone is TimePeriod))
                throw new Exception();

            if (clone == null)
                clone = new TimePeriod();

            // A null clone becomes a new TimePeriod before the base copies the inherited fields
            // into it.
            base.TemplateClone(ref clone, parent, ref lastId);
            return clone;
        }
    }
}
