/*
 * Builds filtered SELECT queries that load lists of MeaningfulUse_Record rows. One overload takes
 * single optional values for location, employee, account, message id, data type and a date range.
 * The other takes lists of allowed values for location, employee, account and data type, plus the
 * same date range. Both start from the record's full static column list, look up each filter
 * column by name in that same list, and add one condition per supplied value to a
 * SqlQueryConditionCollection. They then pass the columns and conditions to sqlSelect together
 * with the caller's ThreadWrapper. A filter that is null, or empty for strings and lists, adds no
 * condition, so with every argument unset the condition collection stays empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using normeto.opti.utilities;

using normeto.libs;

namespace normeto.libs.MU
{
    public partial class MeaningfulUse_Record : NORMETOObject
    {
        /// <summary>
        /// List of MeaningfulUse_Record objects.
        /// </summary>
        /// <remarks>
        /// The Record class is generic to specify the client-derived implementation of the Record class.
        /// <para>This allows the client to extend the Record class and have the list able to function properly with the extended Record class.</para>
        /// </remarks>
        public class ListContainer<TMeaningfulUse_Record> : NORMETOObjectListContainer<TMeaningfulUse_Record>
            where TMeaningfulUse_Record : MeaningfulUse_Record, new()
        {
            /// <summary>
            /// ListContainer with record type equal to the generic TMeaningfulUse_Record.
            /// </summary>
            public ListContainer() : base() { }


            /// <summary>
            /// Matches each supplied key exactly and limits event_datetime to an inclusive range.
            /// For example, locid 5, dataType SummaryOfCareReceived and only an endDate give three
            /// conditions: locid = 5, data_type = 9 and event_datetime &lt;= endDate. Arguments
            /// left null add nothing.
            /// </summary>
            public bool select(
                 int?               locid
                ,int?               empid
                ,int?               acctid
                ,string             messageId
                ,DataType?          dataType
                ,DateTime?           startDate
                ,DateTime?           endDate
                ,ThreadWrapper       bwWrap
            )
            {
                // The column set comes from SqlColumnListStatic, so the query asks for every
                // column the record maps, not only the filtered ones.
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(MeaningfulUse_Record.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // The key conditions use SqlQueryCondition's default conjunction, while the date
                // bounds further down pass And explicitly.
                if (locid.HasValue)
                {
                    SqlColumn locidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol, locid.Value), SqlQueryCondition.Operator.EqualTo));
                }
                if (empid.HasValue)
                {
                    SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid.Value), SqlQueryCondition.Operator.EqualTo));
                }
                if (acctid.HasValue)
                {
                    SqlColumn acctidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidCol, acctid.Value), SqlQueryCondition.Operator.EqualTo));
                }
                // An empty messageId is treated the same as null and adds no filter, so this
                // method cannot select rows whose message id is the empty string.
                if (!string.IsNullOrEmpty(messageId))
                {
                    SqlColumn messageIdCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(messageIdCol, messageId), SqlQueryCondition.Operator.EqualTo));
                }
                // The enum is converted to its int value because that is the form
                // getDerivedSqlValues writes into data_type.
                if (dataType.HasValue)
                {
                    SqlColumn dataTypeCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_type"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol, (int)dataType.Value), SqlQueryCondition.Operator.EqualTo));
                }
                // Both bounds compare against the same event_datetime column and both are
                // inclusive. Giving only one leaves the range open on the other side, and a
                // startDate later than endDate produces conditions no row can meet.
                if (startDate.HasValue)
                {
                    SqlColumn dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("event_datetime"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, startDate), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }
                if (endDate.HasValue)
                {
                    SqlColumn dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("event_datetime"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, endDate), SqlQueryCondition.Operator.LessThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }

                // The bool from sqlSelect is returned unchanged; this method does no result
                // handling of its own.
                return (sqlSelect(null, colColl, condColl, false, bwWrap));
            }
            /// <summary>
            /// List form, with no message id filter. Each value becomes an EqualTo condition tagged
            /// with Or, and each condition is also set with And as the group conjunction plus a
            /// group number. This lets the values of one list be kept together as one set of
            /// alternatives.
            /// </summary>
            public bool select(
                 List<int>          locidList
                ,List<int>          empidList
                ,List<int>          acctidList
                ,List<DataType>     dataTypeList
                ,DateTime?           startDate
                ,DateTime?           endDate
                ,ThreadWrapper       bwWrap
            )
            {
                SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(MeaningfulUse_Record.SqlColumnListStatic));
                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // The group counter starts at -1 and only advances when a list is non-empty, so
                // group numbers run 0, 1, 2 with no gaps. For example, locidList {5, 7}, a null
                // empidList and acctidList {12} tag the locid conditions {0,0} and {0,1} and the
                // acctid condition {1,0}.
                int orIdCounter = -1;

                if (ValneVo.NotNullOrEmpty<int>(locidList))
                {
                    // The counter is advanced before the loop, so every value of this list shares
                    // the same group number.
                    orIdCounter++;
                    SqlColumn locidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    for (int i = 0; i < locidList.Count; i++)
                    {
                        int locid = locidList[i];
                        // The two-element list passed is {group number, position in the list}. The
                        // position i tells the conditions of one group apart, so a repeated value
                        // in the input still gets its own condition at the next position.
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(locidCol, locid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                            , SqlQueryCondition.ConjunctionOperator.And
                                            , new List<int?>(new int?[] { orIdCounter, i }));
                    }
                }//End if (ValneVo.NotNullOrEmpty<int>(locidList))
                if (ValneVo.NotNullOrEmpty<int>(empidList))
                {
                    orIdCounter++;
                    SqlColumn empidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    for (int i = 0; i < empidList.Count; i++)
                    {
                        int empid = empidList[i];
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(empidCol, empid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                            , SqlQueryCondition.ConjunctionOperator.And
                                            , new List<int?>(new int?[] { orIdCounter, i }));
                    }
                }//End if (ValneVo.NotNullOrEmpty<int>(empidList))
                if (ValneVo.NotNullOrEmpty<int>(acctidList))
                {
                    orIdCounter++;
                    SqlColumn acctidCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    for (int i = 0; i < acctidList.Count; i++)
                    {
                        int acctid = acctidList[i];
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(acctidCol, acctid), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                            , SqlQueryCondition.ConjunctionOperator.And
                                            , new List<int?>(new int?[] { orIdCounter, i }));
                    }
                }//End if (ValneVo.NotNullOrEmpty<int>(acctidList))
                if (ValneVo.NotNullOrEmpty<DataType>(dataTypeList))
                {
                    orIdCounter++;
                    SqlColumn dataTypeCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_type"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    for (int i = 0; i < dataTypeList.Count; i++)
                    {
                        DataType dataType = dataTypeList[i];
                        condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol, (int)dataType), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or)
                                            , SqlQueryCondition.ConjunctionOperator.And
                                            , new List<int?>(new int?[] { orIdCounter, i }));
                    }
                }//End if (ValneVo.NotNullOrEmpty<DataType>(dataTypeList))
                // The date bounds belong to no group and use And, exactly as in the single-value
                // overload above.
                if (startDate.HasValue)
                {
                    SqlColumn dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("event_datetime"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, startDate), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }
                if (endDate.HasValue)
                {
                    SqlColumn dateCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("event_datetime"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dateCol, endDate), SqlQueryCondition.Operator.LessThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And));
                }

                return (sqlSelect(null, colColl, condColl, false, bwWrap));
            }
        }//End public class ListContainer : NORMETOObjectListContainer<TMeaningfulUse_Record>
    }
}
