/*
 * Defines abstract nodes of a logic tree, where each node holds an optional time period, a
 * collection of child nodes and several data-wrapper lists that are filled per calculation.
 * Initialization walks down the child collections, and each node without children first pulls
 * missing values from ancestors of its own exact runtime type, then initializes its time period.
 * The reset and clear methods walk the same child collections and drop the cached lists. The Small
 * and Smallest classes are slimmer copies that a full node fills through their set methods.
 */
namespace normeto.libs.CQM
{
    using System;
    using System.Collections.Generic;
    using normeto.opti.utilities;
    using static PrineVex.EnumTypes;
    using PrineVex;

    [Serializable]
    public abstract class Logic : LogicBase
    {
        public string description;
        public string failurePoint;
        public TimePeriod timePeriod;
        /// <summary>
        /// Both constructors create an empty collection, so resetResults can read subColl.list
        /// without a null check; baseClone shares this instance with the clone.
        /// </summary>
        public LogicCollection subColl;
        /// <summary>
        /// These three lists and targetDataWrapMatchList are nulled by resetResults in both modes,
        /// so they only hold data from the current calculation.
        /// </summary>
        public List<DataWrapper> dataWrapListIdSorted;
        public List<DataWrapper> dataWrapListDataTypeIdSorted;
        public List<DataWrapper> dataWrapListDateTypeCodeDate3Sorted;
        public List<TargetDataWrapMatch> targetDataWrapMatchList;


        public List<U> getDerviedDataWrapListIdSorted<U>() where U : DataWrapper
        {
            return null;
        }

        public Logic()
            : base()
        {
            this.subColl = new LogicCollection();
        }

        public Logic(bool setId, ref long lastId)
            : base(setId, ref lastId)
        {
            this.subColl = new LogicCollection();
        }

        /// <summary>
        /// Writes the description and failure point only when they are non-empty, then the base
        /// fields, then each non-empty list with one indexed entry per line. For example, with
        /// tabCount 1 and two entries the output is a header at one tab, then "[0]: " and "[1]: "
        /// lines at two tabs.
        /// </summary>
        public override void print(System.Text.StringBuilder sb, int tabCount)
        {
            if (sb == null) sb = new System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(description)) sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Description: ").Append(description).Append(System.Environment.NewLine);
            if (!string.IsNullOrEmpty(failurePoint)) sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", Failure Point: ").Append(failurePoint).Append(System.Environment.NewLine);

            base.print(sb, tabCount);

            if (ValneVo.NotNullOrEmpty(this.dataWrapListIdSorted))
            {
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", dataWrapListIdSorted: ").Append(System.Environment.NewLine);
                for (int i = 0; i < this.dataWrapListIdSorted.Count; i++)
                {
                    DataWrapper dataWrap = this.dataWrapListIdSorted[i];
                    sb.Append(NORMETOString.repeat("\t", tabCount + 1)).Append("[").Append(i).Append("]: ").Append(dataWrap.ToString()).Append(System.Environment.NewLine);

                }
            }

            if (ValneVo.NotNullOrEmpty(this.dataWrapListDataTypeIdSorted))
            {
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", dataWrapListDataTypeIdSorted: ").Append(System.Environment.NewLine);
                for (int i = 0; i < this.dataWrapListDataTypeIdSorted.Count; i++)
                {
                    DataWrapper dataWrap = this.dataWrapListDataTypeIdSorted[i];
                    sb.Append(NORMETOString.repeat("\t", tabCount + 1)).Append("[").Append(i).Append("]: ").Append(dataWrap.ToString()).Append(System.Environment.NewLine);

                }
            }

            if (ValneVo.NotNullOrEmpty(this.dataWrapListDateTypeCodeDate3Sorted))
            {
                sb.Append(NORMETOString.repeat("\t", tabCount)).Append(", dataWrapListDateTypeCodeDate3Sorted: ").Append(System.Environment.NewLine);
                for (int i = 0; i < this.dataWrapListDateTypeCodeDate3Sorted.Count; i++)
                {
                    DataWrapper dataWrap = this.dataWrapListDateTypeCodeDate3Sorted[i];
                    sb.Append(NORMETOString.repeat("\t", tabCount + 1)).Append("[").Append(i).Append("]: ").Append(dataWrap.ToString()).Append(System.Environment.NewLine);

                }
            }
        }

        /// <summary>
        /// Prints the header at tabCount + 2 and each child's own print at tabCount + 3;
        /// print_bottom is not called on the children, so grandchildren do not appear here.
        /// </summary>
        public virtual void print_bottom(System.Text.StringBuilder sb, int tabCount)
        {
            if (sb == null) sb = new System.Text.StringBuilder();

            if (this.subColl != null && ValneVo.NotNullOrEmpty(this.subColl.list))
            {
                sb.Append(NORMETOString.repeat("\t", tabCount + 1)).Append(", Sub Collection: ").Append(System.Environment.NewLine);
                for (int i = 0; i < this.subColl.list.Count; i++)
                {
                    Logic logic = this.subColl.list[i];

                    sb.Append(NORMETOString.repeat("\t", tabCount + 2)).Append("[").Append(i).Append("]: ").Append(System.Environment.NewLine);
                    logic.print(sb, tabCount + 3);
                }
            }
        }

        /// <summary>
        /// Copies timePeriod and subColl by reference, so the clone and this node share the same
        /// time period and child collection; a null or non-Logic clone throws.
        /// </summary>
        protected override void baseClone(object clone)
        {
            if (clone == null || !(clone is Logic)) throw new System.Exception();
            Logic logicClone1 = (Logic)clone;

            logicClone1.timePeriod = this.timePeriod;
            logicClone1.subColl = this.subColl;

            base.baseClone(clone);
        }

        /// <summary>
        /// For a node with children, a child with no operator defaults to AND only when it is the
        /// sole child, and with two or more children a missing operator throws. Each child then
        /// recurses, so only nodes without children inherit parent values and initialize their time
        /// period.
        /// </summary>
        public virtual void initSub(ref long lastId)
        {
            if (this.subColl != null && ValneVo.NotNullOrEmpty(subColl.list))
            {
                foreach (Logic logic in subColl.list)
                {
                    if (!logic.logicalOperator.HasValue)
                    {
                        if (subColl.list.Count == 1) logic.logicalOperator = LogicalOperator.AND;
                        else throw new System.Exception();
                    }

                    logic.initSub(ref lastId);
                }
            }
            else
            {
                this.getValuesFromParent(ref lastId);
                this.initSub2(ref lastId);
            }
        }
        public virtual void initSub2(ref long lastId)
        {
            if (this.timePeriod != null) this.timePeriod.initSub(ref lastId);
        }

        /// <summary>
        /// Clears the children before this node's own fields.
        /// </summary>
        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();

            if (LogicCollection.NotNullOrEmpty(this.subColl))
            {
                foreach (Logic logic in this.subColl.list) logic.clearData_postCalculate();
            }

            this.logicalOperator = null;
            this.timePeriod = null;
            this.dataWrapListIdSorted = null;
            this.dataWrapListDateTypeCodeDate3Sorted = null;
            this.targetDataWrapMatchList = null;
        }
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();

            if (LogicCollection.NotNullOrEmpty(this.subColl))
            {
                foreach (Logic logic in this.subColl.list) logic.clearData_postCalculateMeasureResultTotals();
            }

            this.logicalOperator = null;
            this.timePeriod = null;
            this.dataWrapListIdSorted = null;
            this.dataWrapListDataTypeIdSorted = null;
            this.dataWrapListDateTypeCodeDate3Sorted = null;
            this.targetDataWrapMatchList = null;
        }

        /// <summary>
        /// Throws unless a subclass overrides it to supply its compact form.
        /// </summary>
        public virtual Logic_Small makeNew_small()
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// small.set calls convertToSmall on subColl, so this node's subColl must not be null.
        /// </summary>
        public virtual void convertToSmall_base(Logic_Small small)
        {
            if (small == null) throw new System.Exception();

            small.set(this.result, this.dataWrapListDataTypeIdSorted, this.subColl);
        }

        /// <summary>
        /// A full reset also clears result and the time period's results, and a partial reset keeps
        /// both; in either mode the same flag is passed to every child.
        /// </summary>
        public virtual void resetResults(bool full)
        {
            if (full)
            {
                this.result = null;

                if (this.timePeriod != null) this.timePeriod.resetResults(full);
            }

            if (ValneVo.NotNullOrEmpty(this.subColl.list))
            {
                foreach (Logic logic in this.subColl.list) logic.resetResults(full);
            }

            this.dataWrapListIdSorted = null;
            this.dataWrapListDataTypeIdSorted = null;
            this.dataWrapListDateTypeCodeDate3Sorted = null;
            this.targetDataWrapMatchList = null;
        }

        /// <summary>
        /// Climbs through parents of the listed types until it reaches a
        /// ClinicalQualityMeasureSpec; a null parent, or a parent of any other type, yields null.
        /// </summary>
        public ClinicalQualityMeasureSpec getParentMeasureSettings()
        {
            if (this.parent == null) return null;
            else if (this.parent is DataCondition) return ((DataCondition)this.parent).getParentMeasureSettings();
            else if (this.parent is AgeTarget) return ((AgeTarget)this.parent).getParentMeasureSettings();
            else if (this.parent is TimePeriod) return ((TimePeriod)this.parent).getParentMeasureSettings();
            else if (this.parent is DataMatch) return ((DataMatch)this.parent).getParentMeasureSettings();
            else if (this.parent is ValueCondition) return ((ValueCondition)this.parent).getParentMeasureSettings();
            else if (this.parent is ClinicalQualityMeasureSpec) return (ClinicalQualityMeasureSpec)this.parent;

            return null;
        }

        /// <summary>
        /// Only a parent of the exact same runtime type counts, because GetType().Equals fails for
        /// base or derived types.
        /// </summary>
        public void getValuesFromParent(ref long lastId)
        {
            if (this.ignore_getValuesFromParent) return;

            if (this.parent != null && this.parent.GetType().Equals(this.GetType()))
            {
                Logic logic = (Logic)this.parent;

                logic.getValuesFromParent2(this, ref lastId);
            }
        }
        /// <summary>
        /// Each same-typed ancestor in turn offers its time period, but only the first one that
        /// finds the child's slot empty assigns a clone, so the nearest ancestor wins. For example,
        /// if both the parent and the grandparent have time periods, the parent's copy is assigned
        /// and the grandparent's is skipped. An ancestor fills the slot and runs the hook before
        /// checking its own ignore flag, so the walk stops just above the first flagged ancestor.
        /// </summary>
        private void getValuesFromParent2(Logic child, ref long lastId)
        {
            if (child == null) throw new System.Exception();

            if (this.timePeriod != null && child.timePeriod == null)
            {
                child.timePeriod = (TimePeriod)this.timePeriod.TemplateClone(child, ref lastId);
            }
            
            this.getValuesFromParent3(child, ref lastId);

            if (this.ignore_getValuesFromParent) return;

            if (this.parent != null && this.parent.GetType().Equals(this.GetType()))
            {
                Logic parentLogic = (Logic)this.parent;

                parentLogic.getValuesFromParent2(child, ref lastId);
            }
        }
        /// <summary>
        /// Hook for subclasses to copy their own fields into the child; it runs once for each
        /// ancestor visited.
        /// </summary>
        protected virtual void getValuesFromParent3(Logic child, ref long lastId)
        {
        }

        /// <summary>
        /// Compares by reference up the chain of Logic parents and returns false at the first
        /// parent that is not a Logic; a null target throws.
        /// </summary>
        public bool isSubOfParent(Logic targetParent)
        {
            if (targetParent == null) throw new System.Exception();

            if (this.parent == null || !(this.parent is Logic)) return false;
            if (targetParent == this.parent) return true;

            return ((Logic)this.parent).isSubOfParent(targetParent);
        }

        /// <summary>
        /// Clones the time period and child collection with the clone as their new owner, drawing
        /// new ids from lastId; failurePoint and the data lists are not copied.
        /// </summary>
        public void TemplateClone(Logic clone, object parent, ref long lastId)
        {
            if (clone == null) throw new System.Exception();

            clone.description = this.description;

            if (this.timePeriod != null) clone.timePeriod = (TimePeriod)this.timePeriod.TemplateClone(clone, ref lastId);
            if (this.subColl != null) clone.subColl = this.subColl.TemplateClone(clone, ref lastId);

            base.TemplateClone(clone, parent);
        }
    }

    /// <summary>
    /// Compact form that keeps only the result, the data-type list and a compact child collection.
    /// </summary>
    public abstract class Logic_Small : LogicBase
    {
        public List<DataWrapper> dataWrapListDataTypeIdSorted;
        public LogicCollection_Small subColl;

        public Logic_Small()
            : base()
        {
        }

        /// <summary>
        /// The list is stored by reference, so it stays shared with the full node; subColl must not
        /// be null because convertToSmall is called on it.
        /// </summary>
        public void set(bool? result, List<DataWrapper> dataWrapListDataTypeIdSorted, LogicCollection subColl)
        {
            this.result = result;
            this.dataWrapListDataTypeIdSorted = dataWrapListDataTypeIdSorted;
            this.subColl = subColl.convertToSmall();
        }

        public override void clearData_postCalculate()
        {
            base.clearData_postCalculate();
        }
        public override void clearData_postCalculateMeasureResultTotals()
        {
            base.clearData_postCalculateMeasureResultTotals();

            this.dataWrapListDataTypeIdSorted = null;
        }

        /// <summary>
        /// Passes on only the result, the single value Logic_Smallest keeps.
        /// </summary>
        public virtual void convertToSmallest_base(Logic_Smallest small)
        {
            if (small == null) throw new System.Exception();

            small.set(this.result);
        }
    }

    public abstract class Logic_Smallest : LogicBase_Smallest
    {
        public Logic_Smallest()
            : base()
        {
        }

        public void set(bool? result)
        {
            this.result = result;
        }
    }
}
