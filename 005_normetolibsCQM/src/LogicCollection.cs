using System;
using System.Collections.Generic;
using PrineVex;
using normeto.opti.utilities;

namespace normeto.libs.CQM
{
    [Serializable]
    public class LogicCollection
    {
        public List<Logic> list;//warning, we may not want to give default values for this, in case Utilities.XML tries to overwrite.

        public LogicCollection()
        {
            list = new List<Logic>();
        }

        public LogicCollection(params Logic[] items)
            : this()
        {
            list.AddRange(items);
        }

        public static bool NotNullOrEmpty(LogicCollection logicColl)
        {
            return (ValneVo.NotNullOrEmpty(logicColl != null ? logicColl.list : null));
        }

        /// <summary>
        /// Each entry is cloned under the given parent and takes new ids from lastId in list order.
        /// </summary>
        public LogicCollection TemplateClone(object parent, ref long lastId)
        {
            LogicCollection clone = new LogicCollection();

            if (ValneVo.NotNullOrEmpty(list))
            {
                foreach (Logic logic in list)
                    ValneVo.Add(ref clone.list, (Logic)logic.TemplateClone(parent, ref lastId));
            }

            return clone;
        }

        /// <summary>
        /// Returns null, not an empty collection, when there is nothing to convert. Each entry is
        /// created by makeNew_small so the compact entry matches the entry's own type before it is
        /// filled.
        /// </summary>
        public LogicCollection_Small convertToSmall()
        {
            if (false == ValneVo.NotNullOrEmpty(this.list)) return null;
            LogicCollection_Small small = new LogicCollection_Small();
            small.list = new List<Logic_Small>();
            foreach (Logic logic in this.list)
            {
                Logic_Small logicSmall = logic.makeNew_small();
                logic.convertToSmall(logicSmall);
                small.list.Add(logicSmall);
            }
            return small;
        }

        public bool evaluate()
        {
            List<DataWrapper> dataWrapList;
            return evaluate(out dataWrapList);
        }
        /// <summary>
        /// Splits the list into groups and returns true only if every group holds. An AND or AND_NOT
        /// entry followed by OR starts a group; OR and OR_NOT entries join the open group; a
        /// group closes at the next AND or AND_NOT entry or at the end, and counts as true if any member
        /// is true. Example: AND(true), OR(false), OR(true) gives one group {true, false,
        /// true}, so the result is true. AND(false), AND(true) gives false. Throws on an empty
        /// list, a null or unknown operator, or when nothing was evaluated.
        /// </summary>
        public bool evaluate(out List<DataWrapper> outDataWrapList)
        {
            outDataWrapList = null;
            if (!ValneVo.NotNullOrEmpty(this.list)) throw new Exception();
            List<bool> evaluatedList = null;
            List<bool> currentList = null;
            for (int i = 0; i < list.Count; i++)
            {
                Logic logic = list[i];
                if (logic.logicalOperator == null) throw new Exception();

                bool result = false;

                // An unset result counts as false, so under OR_NOT it becomes true.
                if (logic.result != null) result = (bool)logic.result;

                #region AND or OR

                if (logic.logicalOperator.Equals(EnumTypes.LogicalOperator.AND) || logic.logicalOperator.Equals(EnumTypes.LogicalOperator.AND_NOT))
                {
                    bool operanded = false;
                    if (logic.logicalOperator.Equals(EnumTypes.LogicalOperator.AND)) operanded = result;
                    else                                                             operanded = !result;

                    // Looks ahead one entry: if the next entry is OR, this value opens a group
                    // instead of standing alone.
                    if (i + 1 < list.Count && list[i + 1].logicalOperator.Equals(EnumTypes.LogicalOperator.OR)) ValneVo.Add(ref currentList, operanded);
                    else                                                                                          ValneVo.Add(ref evaluatedList, operanded);
                }

                #endregion AND or OR

                else if (logic.logicalOperator.Equals(EnumTypes.LogicalOperator.OR) || logic.logicalOperator.Equals(EnumTypes.LogicalOperator.OR_NOT))
                {
                    if (logic.logicalOperator.Equals(EnumTypes.LogicalOperator.OR))  ValneVo.Add(ref currentList, result);
                    else                                                                        ValneVo.Add(ref currentList, !result);
                }
                else throw new Exception();

                // Closes the open group when the next entry is AND or AND_NOT, or when this is the last
                // entry.
                if (ValneVo.NotNullOrEmpty(currentList) && ((i + 1 < list.Count && (list[i + 1].logicalOperator.Equals(EnumTypes.LogicalOperator.AND) || list[i + 1].logicalOperator.Equals(EnumTypes.LogicalOperator.AND_NOT))) || (i == ValneVo.getCount(list) - 1)))
                {
                    bool operanded = false;
                    foreach (bool r in currentList)
                    {
                        if (r == true)
                        {
                            operanded = true;
                            break;
                        }
                    }
                    ValneVo.Add(ref evaluatedList, operanded);
                    currentList = null;
                }
            }
            if (!ValneVo.NotNullOrEmpty(evaluatedList)) throw new Exception();
            foreach (bool evaluated in evaluatedList) if (false == evaluated) return (false);
            return (true);
        }
    }
}
