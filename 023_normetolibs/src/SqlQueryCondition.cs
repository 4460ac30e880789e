/*
 * Models one entry of a SQL condition list: a typed column comparison, a bare AND/OR joiner, a
 * query parameter such as ORDER BY or LIMIT, or a placeholder carrying only an index. The class
 * extends SqlColumnValue, so the column name, data type and value live in the base. It also links
 * to a nested subColColl and to its owning parentColColl. getType sorts each entry into one of
 * those kinds. printValue renders the value as SQL literal text, or as a numbered "?N" command
 * parameter for blobs. The numbering comes from a caller-supplied counter or from the parent
 * collection. Static comparers order entries by name, enumInt, index, cmdParamIndex or kind.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs
{
    public class SqlQueryCondition : SqlColumnValue
    {
        public SqlQueryCondition()
        { }

        /// <summary>
        /// Builds a placeholder that holds only a position; getType reports None unless other
        /// fields are set later.
        /// </summary>
        public SqlQueryCondition(int? index)
            : this(null, null, null, null, null, null, false, index)
        {
        }

        /// <summary>
        /// Builds a pure joiner; with no name or paramType, getType returns Conjunction when
        /// conjunctionOperator is non-null.
        /// </summary>
        public SqlQueryCondition(ConjunctionOperator? conjunctionOperator, bool conjunctionOnly)
            : this(null, null, null, null, null, conjunctionOperator, conjunctionOnly, null)
        {
        }

        public SqlQueryCondition(string name)
            : this(name, null, null, null, null, null, false, null)
        {
        }

        public SqlQueryCondition(string name, object value, int? enumInt, SqlColumn.DataType? dataType)
            : this(name, value, enumInt, dataType, null, null, false, null)
        {
        }

        public SqlQueryCondition(ConjunctionOperator? conjunctionOperator, bool conjunctionOnly, int? index)
            : this(null, null, null, null, null, conjunctionOperator, conjunctionOnly, index)
        {
        }

        /// <summary>
        /// Copies the column from colVal through the base constructor and leaves all operators
        /// null.
        /// </summary>
        public SqlQueryCondition(SqlColumnValue colVal)
            : this(colVal, null, null, null)
        {
        }

        public SqlQueryCondition(SqlColumnValue colVal, Operator? conditionalOperator)
            : this(colVal, conditionalOperator, null, null)
        {
        }

        public SqlQueryCondition(SqlColumnValue colVal, Operator? conditionalOperator, long? tableIndex)
            : this(colVal, conditionalOperator, null, null, tableIndex)
        {
        }

        /// <summary>
        /// Chains to the full colVal constructor with a null tableIndex.
        /// </summary>
        public SqlQueryCondition(SqlColumnValue colVal, Operator? conditionalOperator, ConjunctionOperator? conjunctionOperator, int? index = null)
            : this(colVal, conditionalOperator, conjunctionOperator, index, null)
        {
            this.conditionalOperator = conditionalOperator;
            this.conjunctionOperator = conjunctionOperator;
            this.index = index;
        }

        /// <summary>
        /// Main colVal constructor: the base copies the column data, then the operator,
        /// conjunction, position and table fields are set.
        /// </summary>
        public SqlQueryCondition(SqlColumnValue colVal, Operator? conditionalOperator, ConjunctionOperator? conjunctionOperator, int? index, long? tableIndex)
            : base(colVal)
        {
            this.conditionalOperator = conditionalOperator;
            this.conjunctionOperator = conjunctionOperator;
            this.index = index;
            this.tableIndex = tableIndex;
        }

        public SqlQueryCondition(string name, object value, int? enumInt, SqlColumn.DataType? dataType, ConjunctionOperator? conjunctionOperator, int? index = null)
            : this(name, value, enumInt, dataType, null, conjunctionOperator, false, index)
        {
        }

        /// <summary>
        /// Main by-name constructor; every other name-based overload funnels here, and it leaves
        /// tableIndex null.
        /// </summary>
        public SqlQueryCondition(string name, object value, int? enumInt, SqlColumn.DataType? dataType, Operator? conditionalOperator, ConjunctionOperator? conjunctionOperator, bool conjunctionOnly, int? index)
            : base(name, enumInt, dataType, value)
        {
            this.conditionalOperator = conditionalOperator;
            this.conjunctionOperator = conjunctionOperator;
            this.conjunctionOnly = conjunctionOnly;
            this.index = index;
        }

        /// <summary>
        /// The sub operator wraps a column-reference value in printValue, producing text such as
        /// MAX(ns.col).
        /// </summary>
        public SqlQueryCondition(SqlColumnValue colVal, Operator? conditionalOperator, SubOperator conditionalSubOperator)
            : this(colVal, conditionalOperator)
        {
            this.conditionalSubOperator = conditionalSubOperator;
        }

        /// <summary>
        /// The base default constructor runs here, so name and dataType stay unset. Because
        /// paramType is set, getType returns Parameter.
        /// </summary>
        public SqlQueryCondition(ParameterType paramType, object value)
        {
            this.paramType = paramType;
            this.value = value;
        }

        /// <summary>
        /// colList holds the columns a parameter applies to; getUniqueColumnNameList also reads
        /// their names.
        /// </summary>
        public SqlQueryCondition(ParameterType paramType, List<SqlColumn> colList, object value, int? index = null)
        {
            this.paramType = paramType;
            this.colList = colList;
            this.value = value;
            this.index = index;
        }

        /// <summary>
        /// Returns false when there is no nested collection; otherwise the nested collection
        /// decides whether it is ready.
        /// </summary>
        public bool subColCollReady()
        {
            if (subColColl == null)
                return false;

            return subColColl.ready();
        }

        /// <summary>
        /// The checks run in priority order, so the first match wins. A paramType beats everything,
        /// and a named, typed column beats a conjunction. For example, an entry with name "id",
        /// dataType Int32 and conjunctionOperator And reports ColumnCondition, not Conjunction.
        /// </summary>
        public Type getType()
        {
            if (paramType != null)
                return Type.Parameter;
            else if (!string.IsNullOrEmpty(name) && dataType != null)
                return Type.ColumnCondition;
            else if (conjunctionOperator != null)
                return Type.Conjunction;
            else
                return Type.None;
        }

        /// <summary>
        /// Passing a null counter makes a blob value take its parameter number from parentColColl.
        /// </summary>
        public bool printValue(ref StringBuilder sb, bool raw = false)
        {
            int? paramCmdIndex = null;
            return printValue(ref sb, ref paramCmdIndex, raw);
        }

        /// <summary>
        /// Returns false when dataType is null or is not handled below. Some values of a handled
        /// type append nothing yet still return true: a Char that is neither string nor char, an
        /// Int64 that is not int, long or string, and a Time that is not a DateTime.
        /// </summary>
        public bool printValue(ref StringBuilder sb, ref int? paramCmdIndex, bool raw = false)
        {
            if (dataType == null)
                return false;

            else
            {
                // A value that is itself a SqlColumn of type Column is a column reference. It is
                // written as an identifier, not quoted, so one column can be compared with
                // another.
                if (value != null && value is SqlColumn && ((SqlColumn)value).dataType != null && ((SqlColumn)value).dataType.Value.Equals(SqlColumn.DataType.Column))
                {
                    SqlColumn valCol = (SqlColumn)value;
                    // A column reference with no name cannot be rendered, so the method throws
                    // instead of emitting broken SQL.
                    if (string.IsNullOrEmpty(valCol.name))
                        throw new Exception();
                    if(conditionalSubOperator != null)
                        sb.Append(MeldeVo.GetEnumDescription(conditionalSubOperator.Value)).Append("(");
                    // The namespace, when present, is prepended with a dot, giving text like
                    // ns.col.
                    if (!string.IsNullOrEmpty(valCol.namespaceStr))
                        sb.Append(valCol.namespaceStr).Append(".");
                    sb.Append(valCol.name);
                    if (conditionalSubOperator != null)
                        sb.Append(")");
                }
                else if (value == null)
                    sb.Append("null");
                else if (dataType.Value.Equals(SqlColumn.DataType.String))
                    sb.Append(DataBean.validateStr((string)value, false, false, !dontTrimStrValue));
                else if (dataType.Value.Equals(SqlColumn.DataType.Char))
                {
                    // For a string, only its first character is used.
                    if (value is string)
                        sb.Append(DataBean.validateStr(((string)value)[0].ToString(), false, false, !dontTrimStrValue));
                    else if (value is char)
                        sb.Append(DataBean.validateStr(((char)value).ToString(), false, false, !dontTrimStrValue));
                }
                else if (dataType.Value.Equals(SqlColumn.DataType.LongBlob))
                {
                    // Only a non-empty byte array gets a parameter slot; anything else prints as
                    // null.
                    if (value != null && value is byte[] && NORMETOArray.NotNullOrEmpty((byte[])value))
                    {
                        // With a counter supplied, this entry takes the counter's value and the
                        // caller's counter moves on by one. For example, a counter of 3 writes
                        // "?3" and leaves 4 for the next blob. Without a counter, the parent
                        // collection hands out the next number.
                        if (paramCmdIndex != null)
                        {
                            cmdParamIndex = paramCmdIndex;
                            paramCmdIndex = (paramCmdIndex == null ? paramCmdIndex : paramCmdIndex + 1);
                        }
                        else
                            cmdParamIndex = parentColColl.incCmdParamIndex();

                        // cmdParamIndex keeps the assigned number on this entry so
                        // CompareCmdParamIndex can later order entries by it.
                        sb.Append("?").Append(cmdParamIndex.Value);
                        // In raw mode the blob's bytes are also written as text right after the
                        // placeholder, followed by the index again.
                        if (raw)
                        {
                            byte[] bytes = (byte[])value;
                            string str = NORMETOAdmin.ByteArrayToStr(bytes);
                            sb.Append(DataBean.validateStr(str, false, false, !dontTrimStrValue)).Append(cmdParamIndex.Value);
                        }
                    }
                    else
                        sb.Append("null");
                }
                else if (dataType.Value.Equals(SqlColumn.DataType.Int32))
                    sb.Append(((int)value).ToString());
                else if (dataType.Value.Equals(SqlColumn.DataType.Int64))
                {
                    // Int, long and string values are all accepted; a string is appended exactly
                    // as given.
                    if (value is int)
                        sb.Append(((int)value).ToString());
                    else if (value is long)
                        sb.Append(((long)value).ToString());
                    else if (value is string)
                        sb.Append((string)value);
                }
                else if (dataType.Value.Equals(SqlColumn.DataType.Bool))
                    sb.Append(DataBean.validateBool((bool)value));
                else if (dataType.Value.Equals(SqlColumn.DataType.DateTime))
                {
                    // A string is taken as already formatted and appended unchanged, while a
                    // DateTime goes through DataBean formatting.
                    if (value is string)
                        sb.Append((string)value);
                    else if (value is DateTime)
                        sb.Append(DataBean.validateDateTime((DateTime)value));
                }
                else if (dataType.Value.Equals(SqlColumn.DataType.Date))
                {
                    if (value is string)
                        sb.Append((string)value);
                    else if (value is DateTime)
                        sb.Append(DataBean.validateDate((DateTime)value));
                }
                else if (dataType.Value.Equals(SqlColumn.DataType.Time))
                {
                    // Only the time of day is kept. It is measured from midnight of the same date,
                    // so 14:05:09 on any day becomes "14:05:09" before validateStr.
                    if (value is DateTime)
                    {
                        DateTime dt = (DateTime)value;
                        DateTime start = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                        TimeSpan span = dt - start;
                        sb.Append(DataBean.validateStr( span.ToString(@"hh\:mm\:ss")));
                    }
                }
                else
                    return false;
                
                // Reaching this point means the data type was recognised, even when the value's
                // type matched none of the inner checks.
                return true;
            }
        }

        /// <summary>
        /// True when this entry is itself an ORDER BY parameter; otherwise the nested collection is
        /// searched through SqlQueryConditionCollection.containsOrderBy.
        /// </summary>
        public bool containsOrderBy()
        {
            if (paramType != null && paramType.Value.Equals(ParameterType.OrderBy))
                return true;

            return SqlQueryConditionCollection.containsOrderBy(subColColl);
        }

        /// <summary>
        /// Gathers column names from this entry's name, then each named column in colList, then the
        /// nested collection. Each name is inserted at its sorted position in the caller's list.
        /// Empty names are skipped.
        /// </summary>
        public void getUniqueColumnNameList(ref List<string> list)
        {
            if (!string.IsNullOrEmpty(name))
                ValneVo.InsertIntoSortedList<string>(ref list, name, normeto.opti.utilities.NORMETOString.CompareNormal());

            if (ValneVo.NotNullOrEmpty(colList))
            {
                foreach(SqlColumn c in colList)
                {
                    if (!string.IsNullOrEmpty(c.name))
                        ValneVo.InsertIntoSortedList<string>(ref list, c.name, normeto.opti.utilities.NORMETOString.CompareNormal());
                }
            }

            if (subColColl != null)
                subColColl.getUniqueColumnNameList(ref list);
        }

        /// <summary>
        /// Joins this entry to the one before it; when it is the only set field, the entry counts
        /// as a Conjunction.
        /// </summary>
        public Nullable<ConjunctionOperator> conjunctionOperator;
        public Nullable<Operator> conditionalOperator;
        public Nullable<SubOperator> conditionalSubOperator;
        /// <summary>
        /// Marks an entry meant to stand only as a joiner. It is set only by the by-name
        /// constructor chain and is not read by getType.
        /// </summary>
        public bool conjunctionOnly;
        public Nullable<ParameterType> paramType;
        /// <summary>
        /// Position within the owning collection; CompareIndex orders by it.
        /// </summary>
        public Nullable<int> index;
        /// <summary>
        /// Number of the "?N" command parameter last assigned by printValue; it stays null for
        /// values that did not take a slot.
        /// </summary>
        public Nullable<int> cmdParamIndex;
        public SqlQueryConditionCollection subColColl;
        /// <summary>
        /// Owning collection; printValue calls its incCmdParamIndex when no counter is supplied.
        /// </summary>
        public SqlQueryConditionCollection parentColColl;
        public SqlQueryCondition parentColWrap;
        public List<SqlColumn> colList;
        public Nullable<long> tableIndex;

        /// <summary>
        /// Each comparer is created on first request and cached in a static field, so later calls
        /// return the same instance.
        /// </summary>
        [field: NonSerialized()]
        [XmlIgnore()]
        private static IComparer<SqlQueryCondition> NameComparer = null;
        public static IComparer<SqlQueryCondition> CompareName()
        {
            if (NameComparer == null)
                NameComparer = new ComparerClasses.CompareName();
            return NameComparer;
        }

        [field: NonSerialized()]
        [XmlIgnore()]
        private static IComparer<SqlQueryCondition> EnumIntComparer = null;
        public static IComparer<SqlQueryCondition> CompareEnumInt()
        {
            if (EnumIntComparer == null)
                EnumIntComparer = new ComparerClasses.CompareEnumInt();
            return EnumIntComparer;
        }

        [field: NonSerialized()]
        [XmlIgnore()]
        private static IComparer<SqlQueryCondition> IndexComparer = null;
        public static IComparer<SqlQueryCondition> CompareIndex()
        {
            if (IndexComparer == null)
                IndexComparer = new ComparerClasses.CompareIndex();
            return IndexComparer;
        }

        [field: NonSerialized()]
        [XmlIgnore()]
        private static IComparer<SqlQueryCondition> CmdParamIndexComparer = null;
        public static IComparer<SqlQueryCondition> CompareCmdParamIndex()
        {
            if (CmdParamIndexComparer == null)
                CmdParamIndexComparer = new ComparerClasses.CompareCmdParamIndex();
            return CmdParamIndexComparer;
        }

        [field: NonSerialized()]
        [XmlIgnore()]
        private static IComparer<SqlQueryCondition> TypeComparer = null;
        public static IComparer<SqlQueryCondition> CompareType()
        {
            if (TypeComparer == null)
                TypeComparer = new ComparerClasses.CompareType();
            return TypeComparer;
        }
        /// <summary>
        /// Each comparer sorts entries lacking the compared key before entries that have it. Two
        /// entries that both lack it compare equal. For example, a null index sorts before index 0.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareName : IComparer<SqlQueryCondition>
            {
                public int Compare(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    return CompareStatic(sqlColWrapA, sqlColWrapB);
                }

                public static int CompareStatic(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    // Null and empty names count as the same missing key.
                    if (string.IsNullOrEmpty(sqlColWrapA.name))
                    {
                        if (string.IsNullOrEmpty(sqlColWrapB.name))
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(sqlColWrapB.name))
                            return 1;
                        // string.CompareTo uses the current culture's rules.
                        return sqlColWrapA.name.CompareTo(sqlColWrapB.name);
                    }
                }
            }

            public class CompareEnumInt : IComparer<SqlQueryCondition>
            {
                public int Compare(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    return CompareStatic(sqlColWrapA, sqlColWrapB);
                }

                public static int CompareStatic(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    if (sqlColWrapA.enumInt.HasValue == false)
                    {
                        if (sqlColWrapB.enumInt.HasValue == false)
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (sqlColWrapB.enumInt.HasValue == false)
                            return 1;
                        return sqlColWrapA.enumInt.Value.CompareTo(sqlColWrapB.enumInt.Value);
                    }
                }
            }

            public class CompareIndex : IComparer<SqlQueryCondition>
            {
                public int Compare(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    return CompareStatic(sqlColWrapA, sqlColWrapB);
                }

                public static int CompareStatic(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    if (sqlColWrapA.index.HasValue == false)
                    {
                        if (sqlColWrapB.index.HasValue == false)
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (sqlColWrapB.index.HasValue == false)
                            return 1;
                        return sqlColWrapA.index.Value.CompareTo(sqlColWrapB.index.Value);
                    }
                }
            }

            public class CompareCmdParamIndex : IComparer<SqlQueryCondition>
            {
                public int Compare(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    return CompareStatic(sqlColWrapA, sqlColWrapB);
                }

                public static int CompareStatic(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    if (sqlColWrapA.cmdParamIndex.HasValue == false)
                    {
                        if (sqlColWrapB.cmdParamIndex.HasValue == false)
                            return 0;
                        return -1;
                    }
                    else
                    {
                        if (sqlColWrapB.cmdParamIndex.HasValue == false)
                            return 1;
                        return sqlColWrapA.cmdParamIndex.Value.CompareTo(sqlColWrapB.cmdParamIndex.Value);
                    }
                }
            }

            public class CompareType : IComparer<SqlQueryCondition>
            {
                public int Compare(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    return CompareStatic(sqlColWrapA, sqlColWrapB);
                }

                public static int CompareStatic(SqlQueryCondition sqlColWrapA, SqlQueryCondition sqlColWrapB)
                {
                    // Orders entries by the declared position of their kind: None 0,
                    // ColumnCondition 1, Conjunction 2, Parameter 3.
                    return NORMETOInt.CompareNormal().Compare((int)sqlColWrapA.getType(), (int)sqlColWrapB.getType());
                }
            }
        }

        public enum Clause
        {
            Where,
            Join,
            On
        }

        /// <summary>
        /// printValue does not read these kinds; the declared order is what CompareType sorts by.
        /// </summary>
        public enum Type
        {
            None,
            ColumnCondition,
            Conjunction,
            Parameter
        }

        /// <summary>
        /// The Description text on each member holds the SQL keyword for it.
        /// </summary>
        public enum ConjunctionOperator
        {
            [System.ComponentModel.Description("AND")]
            And,
            [System.ComponentModel.Description("OR")]
            Or
        }

        /// <summary>
        /// The Description text on each member holds the SQL comparison operator for it.
        /// </summary>
        public enum Operator
        {
            [System.ComponentModel.Description("=")]
            EqualTo,
            [System.ComponentModel.Description(">")]
            GreaterThan,
            [System.ComponentModel.Description(">=")]
            GreaterThanOrEqualTo,
            [System.ComponentModel.Description("<")]
            LessThan,
            [System.ComponentModel.Description("<=")]
            LessThanOrEqualTo,
            [System.ComponentModel.Description("!=")]
            NotEqualTo,
            [System.ComponentModel.Description("LIKE")]
            Like,
            [System.ComponentModel.Description("NOT LIKE")]
            NotLike,
            [System.ComponentModel.Description("IS")]
            Is,
            [System.ComponentModel.Description("IS NOT")]
            IsNot,
            [System.ComponentModel.Description("IN")]
            In,
            [System.ComponentModel.Description("NOT IN")]
            NotIn,
            [System.ComponentModel.Description("!")]
            Not
        }

        /// <summary>
        /// The Description text on each member holds the SQL clause keyword for it; containsOrderBy
        /// checks for OrderBy.
        /// </summary>
        public enum ParameterType
        {
            [System.ComponentModel.Description("USE INDEX")]
            UseIndex,
            [System.ComponentModel.Description("FORCE INDEX")]
            ForceIndex,
            [System.ComponentModel.Description("GROUP BY")]
            GroupBy,
            [System.ComponentModel.Description("ORDER BY")]
            OrderBy,
            [System.ComponentModel.Description("LIMIT")]
            Limit
        }

        /// <summary>
        /// printValue writes the Description text for this through MeldeVo.GetEnumDescription,
        /// followed by an opening parenthesis, around a column reference.
        /// </summary>
        public enum SubOperator
        {
            [System.ComponentModel.Description("MIN")]
            Min,
            [System.ComponentModel.Description("MAX")]
            Max
        }
    }
}
