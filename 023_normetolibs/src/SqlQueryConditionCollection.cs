/*
 * Keeps SQL conditions as a tree. Each SqlQueryCondition entry in condWrapList may own a nested
 * SqlQueryConditionCollection (subColColl), and a list of indices is a path through that tree, one
 * index per level. setColumn walks the path, finding or creating entries by index, and appends the
 * condition at the last level; getConditionAtIndex walks the same way. printConditions2 writes a
 * collection into a StringBuilder as a where/on clause, insert column and value lists, or update
 * assignments, recursing into nested groups in parentheses, and adds index hints, order by, group
 * by and limit only at the root. The index lookups sort condWrapList in place, so its order
 * changes between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace normeto.libs
{
    public class SqlQueryConditionCollection
    {
        // key: index
        // value: sqlColumnWrapper for condition
        public SqlQueryCondition parentColWrap;
        /// <summary>
        /// Entries at this level, plain conditions and groups alike; setColumn and
        /// getConditionAtIndex2 re-sort it by index in place before each search.
        /// </summary>
        public List<SqlQueryCondition> condWrapList;

        /// <summary>
        /// Defaults to 1 when the constructor receives null.
        /// </summary>
        public int? depth;
        /// <summary>
        /// Null until the first incCmdParamIndex call, which makes it 0.
        /// </summary>
        public int? cmdParamIndex;

        public bool disableAutoColumn;

        /// <summary>
        /// Builds a root collection with no parent and depth 1.
        /// </summary>
        public SqlQueryConditionCollection() : this(null, null)
        {
        }
        public SqlQueryConditionCollection(SqlQueryCondition parentColWrap, int? depth)
        {
            this.parentColWrap = parentColWrap;
            this.depth = depth;
            if (!this.depth.HasValue)
                this.depth = 1;

            condWrapList = new List<SqlQueryCondition>();
        }
        /// <summary>
        /// printConditions2 writes nothing for a collection that fails this check.
        /// </summary>
        public bool ready()
        {
            return normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.condWrapList);
        }

        /// <summary>
        /// With no index list the target depth is 0, so the condition is appended straight to this
        /// collection.
        /// </summary>
        public bool setColumn(SqlQueryCondition sqlColWrap)
        {
            return this.setColumn(sqlColWrap, null, null, null, null, null);
        }
        /// <summary>
        /// Every element but the last picks the group entry at one level, and the condition is
        /// appended at the level after that. For [2, null, 5] the target depth is 2: the root finds
        /// or creates the entry with index 2, the next level always creates a new entry because its
        /// index is null, and the condition joins that entry's collection. The 5 is never read.
        /// </summary>
        public bool setColumn(SqlQueryCondition  sqlColWrap, List<int?> indexList)
        {
            return this.setColumn(sqlColWrap, null, null, null, null, indexList);
        }
        /// <summary>
        /// conjOp is only assigned to an intermediate group entry, so with no index list it has no
        /// effect.
        /// </summary>
        public bool setColumn(SqlQueryCondition sqlColWrap, SqlQueryCondition.ConjunctionOperator? conjOp)
        {
            return this.setColumn(sqlColWrap, null, null, null, conjOp, null);
        }
        /// <summary>
        /// conjOp goes on the group entry one level above the new condition, the group that ends up
        /// holding it.
        /// </summary>
        public bool setColumn(SqlQueryCondition sqlColWrap, SqlQueryCondition.ConjunctionOperator? conjOp, List<int?> indexList)
        {
            return this.setColumn(sqlColWrap, null, null, null, conjOp, indexList);
        }
        /// <summary>
        /// not thread safe
        /// </summary>
        private bool setColumn(SqlQueryCondition sqlColWrap, SqlQueryCondition parentColWrap, int? currDepth, int? targetDepth, SqlQueryCondition.ConjunctionOperator? conjOp, List<int?> indexList)
        {
            // Null conditions and those whose type is None are rejected before any tree node is
            // created.
            if (sqlColWrap == null)
                return false;
            else if (sqlColWrap.getType().Equals(SqlQueryCondition.Type.None))
            {
                return false;
            }


            // Only the outermost call derives the depths. Nested calls get both values passed in,
            // so the path is walked once.
            if (!targetDepth.HasValue && normeto.opti.utilities.ValneVo.NotNullOrEmpty(indexList))
                targetDepth = indexList.Count - 1;
            else if (!targetDepth.HasValue)
                targetDepth = 0;
            if (!currDepth.HasValue)
                currDepth = 0;

            // Reached only with at least two path elements, so indexList is non-null and
            // indexList[currDepth] is in range.
            if (targetDepth.Value > currDepth.Value)
            {
                int? currIndex = indexList[currDepth.Value];
                SqlQueryCondition sqlColumnEntryWrapper = null;
                // The search runs over the list just sorted by the same comparer. A null index
                // skips it, so a fresh group entry is always created.
                if (currIndex.HasValue)
                {
                    normeto.opti.utilities.ValneVo.Sort
                        (ref this.condWrapList, SqlQueryCondition.CompareIndex());
                    sqlColumnEntryWrapper =
                        normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlQueryCondition(currIndex),
                        this.condWrapList, SqlQueryCondition.CompareIndex());
                }
                // A missing index becomes a new, empty group entry at this level.
                if (sqlColumnEntryWrapper == null)
                {
                    sqlColumnEntryWrapper = new SqlQueryCondition(currIndex);
                    this.condWrapList.Add(sqlColumnEntryWrapper);
                }
                // The entry needs a nested collection before the recursion can descend into it.
                if (sqlColumnEntryWrapper.subColColl == null)
                    sqlColumnEntryWrapper.subColColl = new SqlQueryConditionCollection();

                // Applied only when the next level is the target, so groups higher up keep their
                // own operators.
                if (targetDepth.Value - currDepth.Value == 1 && conjOp != null)
                    sqlColumnEntryWrapper.conjunctionOperator = conjOp;

                return sqlColumnEntryWrapper.subColColl.setColumn(sqlColWrap, sqlColumnEntryWrapper, currDepth + 1, targetDepth, conjOp, indexList);
            }
            else if (targetDepth.Value == currDepth.Value)
            {
                // Gives the condition a back-reference to the collection that now holds it.
                sqlColWrap.parentColColl = this;
                this.condWrapList.Add(sqlColWrap);

                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns null for an empty or null path. The walk creates any entry it does not find, so
        /// a lookup can grow the tree.
        /// </summary>
        public SqlQueryCondition getConditionAtIndex(List<int> indexList)
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(indexList))
                return null;

            return this.getConditionAtIndex2(null, null, indexList);
        }
        private SqlQueryCondition getConditionAtIndex2(int? currDepth, int? targetDepth, List<int> indexList)
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(indexList))
                return null;

            // Example: for [1, 3] the target depth is 1. The root finds or creates the entry with
            // index 1 and descends into its subColColl. There it finds or creates the entry with
            // index 3, then returns getValueAtIndex over that nested list with 3.
            if (!targetDepth.HasValue && normeto.opti.utilities.ValneVo.NotNullOrEmpty(indexList))
                targetDepth = indexList.Count - 1;
            else if (!targetDepth.HasValue)
                targetDepth = 0;
            if (!currDepth.HasValue)
                currDepth = 0;

            // Unlike setColumn, every element here is a plain int, and the last one is used both
            // for the search and for the final getValueAtIndex call.
            int currIndex = indexList[currDepth.Value];
            SqlQueryCondition sqlColumnEntryWrapper = null;

            normeto.opti.utilities.ValneVo.Sort
                (ref this.condWrapList, SqlQueryCondition.CompareIndex());
            sqlColumnEntryWrapper =
                        normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlQueryCondition(currIndex),
                        this.condWrapList, SqlQueryCondition.CompareIndex());
            // An entry is created even at the last level, so the final lookup always has something
            // with that index in the list.
            if (sqlColumnEntryWrapper == null)
            {
                sqlColumnEntryWrapper = new SqlQueryCondition(currIndex);
                this.condWrapList.Add(sqlColumnEntryWrapper);
            }
            if (sqlColumnEntryWrapper.subColColl == null)
                sqlColumnEntryWrapper.subColColl = new SqlQueryConditionCollection();

            // The recursion carries the same target depth, so only the first call derives it from
            // the path length.
            if (targetDepth.Value > currDepth.Value)
            {
                return sqlColumnEntryWrapper.subColColl.getConditionAtIndex2(currDepth + 1, targetDepth, indexList);
            }
            else if (targetDepth.Value == currDepth.Value)
            {
                // last depth
                return normeto.opti.utilities.ValneVo.getValueAtIndex(this.condWrapList, indexList[currDepth.Value]);
            }
            else
                return null;
        }

        /// <summary>
        /// Static form that returns false for a null collection as well as an empty name list.
        /// </summary>
        public static bool containsColumns(SqlQueryConditionCollection condColl, List<string> colNameSortedList)
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(colNameSortedList) || condColl == null)
                return false;

            return condColl.containsColumns(colNameSortedList);
        }
        /// <summary>
        /// True only when the names found anywhere in the tree, gathered in sorted order, match the
        /// requested list. The request must be sorted by the same comparer, since it is searched
        /// and then compared. Example: a request for ["a","b"] with a at the root and b in a nested
        /// group gives true; with only a present it gives false. Names that were not requested are
        /// never collected, so they do not affect the result.
        /// </summary>
        public bool containsColumns(List<string> colNameSortedList)
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(colNameSortedList) ||
                !normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.condWrapList))
                return false;

            // Starts null and is filled through the ref argument across the whole recursion.
            List<string> colNameSortedFoundList = null;
            this.containsColumns2(colNameSortedList, ref colNameSortedFoundList);

            return normeto.opti.utilities.ValneVo.ListEquals(colNameSortedList, colNameSortedFoundList);
        }
        /// <summary>
        /// Depth-first: a group's nested collection is searched before the group entry's own name
        /// is checked.
        /// </summary>
        private void containsColumns2(List<string> colNameSortedList, ref List<string> colNameSortedFoundList)
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(colNameSortedList) ||
                !normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.condWrapList))
                return;

            foreach (SqlQueryCondition cond in this.condWrapList)
            {
                if (cond.subColCollReady())
                    cond.subColColl.containsColumns2(colNameSortedList, ref colNameSortedFoundList);

                // Unnamed entries and names outside the request are skipped, so only requested
                // names are collected.
                if (string.IsNullOrEmpty(cond.name)
                    || normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(cond.name,
                    colNameSortedList, normeto.opti.utilities.NORMETOString.CompareNormal()) == null)
                {
                    continue;
                }
                normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref colNameSortedFoundList, cond.name, normeto.opti.utilities.NORMETOString.CompareNormal());
            }
        }

        /// <summary>
        /// Static form that returns false for a null collection.
        /// </summary>
        public static bool containsOrderBy(SqlQueryConditionCollection condColl)
        {
            if (condColl == null)
                return false;

            return condColl.containsOrderBy();
        }
        /// <summary>
        /// Asks each direct entry through its own containsOrderBy and stops at the first true.
        /// </summary>
        public bool containsOrderBy()
        {
            if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.condWrapList))
                return false;

            foreach (SqlQueryCondition cond in this.condWrapList)
            {
                if (cond.containsOrderBy())
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Returns 0 on the first call, then 1, 2 and so on, keeping the counter on this instance.
        /// </summary>
        public int incCmdParamIndex()
        {
            if (!this.cmdParamIndex.HasValue)
                this.cmdParamIndex = 0;
            else
            {
                int temp = this.cmdParamIndex.Value;
                ++temp;
                this.cmdParamIndex = temp;
            }
            return this.cmdParamIndex.Value;
        }
        /// <summary>
        /// Starts a fresh null parameter counter, so numbering restarts for each call of this form.
        /// </summary>
        public void printConditions(ref StringBuilder sb, SqlHandler.SqlActionType? parentSqlActionType, SqlHandler.SqlActionType sqlActionType, long? tableIndex = null, bool multi_first = true, bool raw = false)
        {
            int? paramCmdIndex = null;
            this.printConditions2(ref sb, parentSqlActionType, sqlActionType, ref paramCmdIndex, tableIndex, true, multi_first, raw);
        }
        /// <summary>
        /// The caller owns the counter, so several calls can keep one numbering sequence.
        /// </summary>
        public void printConditions(ref StringBuilder sb, SqlHandler.SqlActionType? parentSqlActionType, SqlHandler.SqlActionType sqlActionType, ref int? paramCmdIndex, long? tableIndex = null, bool multi_first = true, bool raw = false)
        {
            this.printConditions2(ref sb, parentSqlActionType, sqlActionType, ref paramCmdIndex, tableIndex, true, multi_first, raw);
        }
        /// <summary>
        /// isRootColl is true only on the public entry calls. Nested groups get false, so they
        /// print no where/on keyword, index hints, order by, group by or limit.
        /// </summary>
        public void printConditions2(ref StringBuilder sb, SqlHandler.SqlActionType? parentSqlActionType, SqlHandler.SqlActionType sqlActionType, ref int? paramCmdIndex,
            long? tableIndex, bool isRootColl, bool multi_first, bool raw)
        {
            if (!this.ready())
                return;

            // Parameter entries are found by matching CompareType against a probe whose paramType
            // is Limit. They are then removed from wrapList, leaving only ordinary conditions for
            // the main body.
            List<SqlQueryCondition> wrapList = normeto.opti.utilities.ValneVo.getNewList(this.condWrapList);
            // Sorted by type first because the matching search below uses CompareType.
            normeto.opti.utilities.ValneVo.Sort(ref wrapList, SqlQueryCondition.CompareType());
            SqlQueryCondition tempWrap = new SqlQueryCondition();
            tempWrap.paramType = SqlQueryCondition.ParameterType.Limit;
            List<SqlQueryCondition> paramWrapList =
                normeto.opti.utilities.ValneVo.SearchList_GetAllMatching(tempWrap, wrapList, SqlQueryCondition.CompareType());
            // Parameter entries are sorted by index, so order by and group by come out in index
            // order.
            normeto.opti.utilities.ValneVo.Sort(ref paramWrapList, SqlQueryCondition.CompareIndex());
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(paramWrapList))
            {
                foreach (SqlQueryCondition paramWrap in paramWrapList)
                    normeto.opti.utilities.ValneVo.RemoveReference(wrapList, paramWrap);
            }

            // Re-sorted by index, so conditions print in index order, not type order.
            normeto.opti.utilities.ValneVo.Sort(ref wrapList, SqlQueryCondition.CompareIndex());

            if (sb == null)
                sb = new StringBuilder();

            // Index hints are written only at the root of a select whose parent action is absent
            // or also a select, as a space, the enum description and the value in parentheses.
            if (isRootColl && normeto.opti.utilities.ValneVo.NotNullOrEmpty(paramWrapList) && sqlActionType.Equals(SqlHandler.SqlActionType.Select) && (!parentSqlActionType.HasValue || parentSqlActionType.Value.Equals(SqlHandler.SqlActionType.Select)))
            {
                for (int i = 0; i < paramWrapList.Count; ++i)
                {
                    SqlQueryCondition paramWrap = paramWrapList[i];
                    if (paramWrap.paramType.Equals(SqlQueryCondition.ParameterType.UseIndex)
                        || paramWrap.paramType.Equals(SqlQueryCondition.ParameterType.ForceIndex))
                    {
                        sb.Append(" ");
                        sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(paramWrap.paramType));
                        sb.Append(" (");
                        sb.Append(paramWrap.value.ToString());
                        sb.Append(")");
                    }
                }
            }
            // When only parameter entries exist, no where/on keyword is written, but the order by,
            // group by and limit clauses below still are.
            if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(wrapList))
            {
                // Select and On print boolean conditions. Insert and Update print columns and
                // values, and any other action type throws.
                if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.On))
                {
                    if (isRootColl)
                    {
                        if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
                            sb.Append(" where ");
                        else if (sqlActionType.Equals(SqlHandler.SqlActionType.On))
                            sb.Append(" on ");
                    }
                    for (int i = 0; i < wrapList.Count; ++i)
                    {
                        // When the previous entry is conjunctionOnly, no connective is written
                        // before this one.
                        bool? condPrevConjOnly = i - 1 >= 0 ? wrapList[i - 1].conjunctionOnly : (bool?)null;
                        if (condPrevConjOnly == null)
                            condPrevConjOnly = false;

                        SqlQueryCondition condWrap = wrapList[i];
                        // With both table indexes set and different, the entry is skipped. An
                        // entry without a tableIndex always prints.
                        if (tableIndex.HasValue && condWrap.tableIndex.HasValue && !tableIndex.Value.Equals(condWrap.tableIndex.Value))
                        {
                            continue;
                        }
                        // A null conjunctionOperator falls back to And. For entries a, b (none)
                        // and c (Or), the text reads a, And's description, b, Or's description, c.
                        if (i != 0 && !condPrevConjOnly.Value)
                        {
                            sb.Append(" ");
                            if (condWrap.conjunctionOperator == null)
                                sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(SqlQueryCondition.ConjunctionOperator.And));
                            else if (condWrap.conjunctionOperator != null)
                                sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(condWrap.conjunctionOperator.Value));
                            sb.Append(" ");
                        }

                        // A group prints as a parenthesised nested collection, prefixed with "!"
                        // when its operator is Not.
                        if (condWrap.subColCollReady())
                        {
                            if (condWrap.conditionalOperator != null && condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.Not))
                                sb.Append("!");
                            sb.Append("(");
                            condWrap.subColColl.printConditions2(ref sb, parentSqlActionType, sqlActionType, ref paramCmdIndex, tableIndex, false, multi_first, raw);
                            sb.Append(")");
                        }
                        else
                        {
                            // Rules for a plain condition: a name needs a dataType, a value needs
                            // both name and dataType, a dataType needs a name, and In/NotIn need a
                            // List<object> value. An entry with none of name, dataType or value
                            // passes and prints nothing.
                            if (!string.IsNullOrEmpty(condWrap.name)
                                && condWrap.dataType == null)
                                throw new Exception();
                            if (condWrap.value != null &&
                                (string.IsNullOrEmpty(condWrap.name) || condWrap.dataType == null))
                                throw new Exception();
                            if (condWrap.dataType != null && string.IsNullOrEmpty(condWrap.name))
                                throw new Exception();
                            if ((condWrap.conditionalOperator != null && (condWrap.conditionalOperator.Value.Equals(SqlQueryCondition.Operator.In)
                                || condWrap.conditionalOperator.Value.Equals(SqlQueryCondition.Operator.NotIn)))
                                && (condWrap.dataType == null || condWrap.value as List<object> == null))
                                throw new Exception();

                            if (!string.IsNullOrEmpty(condWrap.name)
                                && condWrap.dataType != null)
                            {
                                if (!string.IsNullOrEmpty(condWrap.namespaceStr))
                                {
                                    sb.Append(condWrap.namespaceStr);
                                    sb.Append(".");
                                }
                                sb.Append(condWrap.name);

                                // A null value, or Like, NotLike, In and NotIn, gets a space on
                                // each side of the operator; every other operator is written right
                                // against the name and value.
                                bool isNull = condWrap.value == null;
                                bool extraSpace = isNull;
                                if (!extraSpace && condWrap.conditionalOperator != null)
                                    extraSpace = condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.Like)
                                        || condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.NotLike)
                                        || condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.In)
                                        || condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.NotIn);
                                if (extraSpace)
                                    sb.Append(" ");
                                // A null value keeps Is or IsNot and otherwise forces Is, whatever
                                // operator was set.
                                if (isNull)
                                {
                                    if (condWrap.conditionalOperator != null && (condWrap.conditionalOperator.Value.Equals(SqlQueryCondition.Operator.Is)
                                        || condWrap.conditionalOperator.Value.Equals(SqlQueryCondition.Operator.IsNot)))
                                        sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(condWrap.conditionalOperator.Value));
                                    else
                                        sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(SqlQueryCondition.Operator.Is));
                                }
                                else
                                {
                                    // A non-null value with no operator uses EqualTo.
                                    if (condWrap.conditionalOperator == null)
                                        sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(SqlQueryCondition.Operator.EqualTo));
                                    else
                                        sb.Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(condWrap.conditionalOperator.Value));
                                }
                                if (extraSpace)
                                    sb.Append(" ");
                                // Each list element is printed through a temporary condition that
                                // shares this name and dataType, comma-separated inside
                                // parentheses. The continue skips the single-value print below.
                                if (condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.In) || condWrap.conditionalOperator.Equals(SqlQueryCondition.Operator.NotIn))
                                {
                                    List<object> valObjList = (List<object>)condWrap.value;
                                    SqlQueryCondition condWrap2 = new SqlQueryCondition(new SqlColumnValue(condWrap.name, null, condWrap.dataType, null));

                                    sb.Append("(");
                                    for (int i2 = 0; i2 < valObjList.Count; ++i2)
                                    {
                                        if (i2 > 0)
                                            sb.Append(",");

                                        object valObj = valObjList[i2];
                                        condWrap2.value = valObj;
                                        // A value that printValue cannot write aborts the whole
                                        // statement with an exception.
                                        if (!condWrap2.printValue(ref sb, false))
                                            throw new Exception();
                                    }
                                    sb.Append(")");
                                    continue;
                                }

                                if (!condWrap.printValue(ref sb, false))
                                    throw new Exception();
                            }
                        }
                    }
                }
                else if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
                {
                    // The first row writes the column list and " values "; later rows write only a
                    // leading comma. Calling with true and then false gives "(a,b) values (1,2)"
                    // followed by ",(3,4)".
                    if (multi_first)
                    {
                        sb.Append("(");
                        for (int i = 0; i < wrapList.Count; ++i)
                        {
                            SqlQueryCondition condWrap = wrapList[i];
                            if (string.IsNullOrEmpty(condWrap.name))
                                throw new Exception();
                            sb.Append(condWrap.name);
                            if (i != wrapList.Count - 1)
                                sb.Append(",");
                        }
                        sb.Append(") values ");
                    }
                    else
                        sb.Append(",");
                    sb.Append("(");
                    // Values use the printValue overload that takes the shared paramCmdIndex and
                    // raw, and its return value is ignored, unlike in the other branches.
                    for (int i = 0; i < wrapList.Count; ++i)
                    {
                        SqlQueryCondition condWrap = wrapList[i];
                        if (condWrap.dataType == null)
                            throw new Exception();
                        condWrap.printValue(ref sb, ref paramCmdIndex, raw);
                        if (i != wrapList.Count - 1)
                            sb.Append(",");
                    }
                    sb.Append(")");

                }
                else if (sqlActionType.Equals(SqlHandler.SqlActionType.Update))
                {
                    // Writes name=value pairs joined by commas. Every entry must have a name and a
                    // dataType.
                    for (int i = 0; i < wrapList.Count; ++i)
                    {
                        SqlQueryCondition condWrap = wrapList[i];
                        if (string.IsNullOrEmpty(condWrap.name) ||
                            condWrap.dataType == null)
                            throw new Exception();
                        sb.Append(condWrap.name);
                        sb.Append("=");
                        if (!condWrap.printValue(ref sb, false))
                            throw new Exception();
                        if (i != wrapList.Count - 1)
                            sb.Append(",");
                    }

                }
                else
                    throw new Exception();
            }

            // Order by and group by are written for a root Select, On or Update. For order by,
            // each column is followed by the entry's value. Columns [t.a, b] with value "desc"
            // give " order by t.a desc,b desc".
            if (isRootColl && normeto.opti.utilities.ValneVo.NotNullOrEmpty(paramWrapList) && (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.On) || sqlActionType.Equals(SqlHandler.SqlActionType.Update)))
            {
                for (int i = 0; i < paramWrapList.Count; ++i)
                {
                    SqlQueryCondition paramWrap = paramWrapList[i];
                    if (paramWrap.paramType.Equals(SqlQueryCondition.ParameterType.OrderBy))
                    {
                        sb.Append(" ");
                        sb.Append("order by ");
                        for (int i3 = 0; i3 < paramWrap.colList.Count; ++i3)
                        {
                            if (i3 != 0)
                                sb.Append(",");

                            SqlColumn col = paramWrap.colList[i3];
                            if (!string.IsNullOrEmpty(col.namespaceStr))
                            {
                                sb.Append(col.namespaceStr);
                                sb.Append(".");
                            }
                            sb.Append(col.name);
                            sb.Append(" ");
                            sb.Append(paramWrap.value);
                        }
                    }
                    else if (paramWrap.paramType.Equals(SqlQueryCondition.ParameterType.GroupBy))
                    {
                        sb.Append(" ");
                        sb.Append("group by ");
                        for (int i3 = 0; i3 < paramWrap.colList.Count; ++i3)
                        {
                            if (i3 != 0)
                                sb.Append(",");
                            SqlColumn col = paramWrap.colList[i3];
                            if (!string.IsNullOrEmpty(col.namespaceStr))
                            {
                                sb.Append(col.namespaceStr);
                                sb.Append(".");
                            }
                            sb.Append(col.name);
                        }
                    }

                }

                // A separate loop, so limit always follows order by and group by. A null value, or
                // one that is not a string, int or long, gives limit 1; an int 10 gives " limit
                // 10".
                for (int i = 0; i < paramWrapList.Count; ++i)
                {
                    SqlQueryCondition paramWrap = paramWrapList[i];
                    if (paramWrap.paramType.Equals(SqlQueryCondition.ParameterType.Limit))
                    {
                        sb.Append(" ");
                        string limitVal = "1";
                        if (paramWrap.value != null)
                        {
                            if (paramWrap.value is string)
                                limitVal = (string)paramWrap.value;
                            else if (paramWrap.value is int)
                                limitVal = ((int)paramWrap.value).ToString();
                            else if (paramWrap.value is long)
                                limitVal = ((long)paramWrap.value).ToString();
                        }
                        sb.Append("limit ");
                        sb.Append(limitVal);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no entry adds a name, because the list is only created by the entries.
        /// </summary>
        public List<string> getUniqueColumnNameList()
        {
            List<string> retList = null;
            this.getUniqueColumnNameList(ref retList);
            return retList;
        }
        /// <summary>
        /// Each entry adds its names to the one shared list passed by reference.
        /// </summary>
        public void getUniqueColumnNameList(ref List<string> list)
        {
            if(!normeto.opti.utilities.ValneVo.NotNullOrEmpty(this.condWrapList))
                return;

            foreach (SqlQueryCondition condWrap in this.condWrapList)
            {
                condWrap.getUniqueColumnNameList(ref list);
            }
        }
    }
}
