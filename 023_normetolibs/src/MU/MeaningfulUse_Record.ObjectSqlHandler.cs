/*
 * Counts MeaningfulUse_Record rows that match the same optional filters as the single-value
 * ListContainer.select, without loading the rows. getCount selects one Int32 expression instead of
 * the record's columns, builds exact-match conditions for each supplied key and an inclusive
 * event_datetime range, and runs select with the caller's ThreadWrapper. It then reads the first
 * column of the first result row as the count. When the output or that row is missing or not
 * ready, it returns 0, so a caller sees 0 both when nothing matched and when the query gave no
 * usable result.
 */
using System;

using normeto.opti.utilities;

using normeto.libs;

namespace normeto.libs.MU
{
    public partial class MeaningfulUse_Record : NORMETOObject
    {
        /// <summary>
        /// Class that allows us to use Record class and its database connection isolated.
        /// </summary>
        public class ObjectSqlHandler<TMeaningfulUse_Record> : NORMETOObjectSqlHandler<TMeaningfulUse_Record>
            where TMeaningfulUse_Record : MeaningfulUse_Record, new()
        {
            /// <summary>
            /// ObjectSqlHandler constructor.
            /// </summary>
            public ObjectSqlHandler() : base() { }


            public int getCount(
                 string             selectCountStr
                ,int?               locid
                ,int?               empid
                ,int?               acctid
                ,string             messageId
                ,DataType?          dataType
                ,DateTime?           startDate
                ,DateTime?           endDate
                ,ThreadWrapper       bwWrap
            )
            {
                SqlColumnCollection selectColl = new SqlColumnCollection();

                // A null or empty selectCountStr falls back to count(*). Any other text is used as
                // the selected expression as it stands, for example count(distinct empid), and its
                // result is read back through an int cast.
                if (string.IsNullOrEmpty(selectCountStr))
                    selectCountStr = "count(*)";
                
                // This single column replaces the record's column list, so the query returns just
                // the count value.
                selectColl.setColumn(new SqlColumn(selectCountStr, SqlColumn.DataType.Int32));

                SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
                // These filters mirror ListContainer.select: exact match on each supplied key, and
                // an empty messageId is skipped like null.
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
                if (!string.IsNullOrEmpty(messageId))
                {
                    SqlColumn messageIdCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("message_id"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(messageIdCol, messageId), SqlQueryCondition.Operator.EqualTo));
                }
                if (dataType.HasValue)
                {
                    SqlColumn dataTypeCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_type"), MeaningfulUse_Record.SqlColumnListStatic, SqlColumn.CompareName());
                    condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(dataTypeCol, (int)dataType.Value), SqlQueryCondition.Operator.EqualTo));
                }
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

                // select belongs to the base handler. The checks that follow reject a null output,
                // a missing row collection or one that is not ready.
                SqlQueryOutput output = select(selectColl, condColl, bwWrap);
                if (output == null || output.rowValColl == null || !output.rowValColl.ready())
                    return (0);

                // Only row 0 is read, and only its first column value; any further rows or columns
                // are ignored.
                RowValue rowVal = ValneVo.getValueAtIndex<RowValue>(output.rowValColl.rowValueList, 0);
                if (!rowVal.ready())
                    return (0);
                else
                    return ((int)rowVal.colValueList[0].value);
            }
        }//End public class ObjectSqlHandler : NORMETOObjectSqlHandler<Record>
    }
}
