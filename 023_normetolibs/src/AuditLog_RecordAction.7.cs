/*
 * Builds and runs a filtered query over audit-log record actions. The select2 method turns each
 * supplied filter into a SqlQueryCondition in one collection, and it always requires complete =
 * true. Single-value filters are added as plain AND conditions. Multi-value filters become
 * numbered groups whose members are joined with OR, and each group is added with And as its
 * conjunction. After an optional descending id sort and a cancellation check, the collection,
 * column set, table number and limit go to sqlSelect, whose result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

using System.Data;

using normeto.opti.utilities;


namespace normeto.libs
{
  public partial class AuditLog_RecordAction : AuditLog_Base
  {
    public partial class ListContainer<T> : NORMETOObjectListContainer<T> where T : AuditLog_RecordAction, new()
    {
      /// <summary>
      /// Each null, false or empty argument adds no condition, so calling with nothing set returns
      /// every completed row up to limit. tableNumber is never used as a filter and only reaches
      /// sqlSelect. changeToUserPriv and containsData filter only when true; passing false does not
      /// select rows where they are false.
      /// </summary>
      public bool select2(
        SqlColumnCollection colColl,

        long? tableNumber,
        long? id,

        long? prevTableNumber,
        long? prevId,
        int? incrementCount,
        bool incrementCount_notNull,

        List<int> acctidList,

        int? empid,

        long? dataId,
        long? dataId2,
        long? dataId3,

        List<DateTime> dataDateList,

        List<NORMETOAdmin.DataActionType> dataActionTypeList,

        NORMETOAdmin.DataType? dataType,
        NORMETOAdmin.SubDataType? subDataType,

        bool? changeToUserPriv,

        DateTime? startDate,
        DateTime? endDate,
        SqlQueryCondition.Operator endDateOperator,

        bool? containsData,

        bool orderByIdDesc,

        int? limit,

        ThreadWrapper bwWrap
      )
      {
        // A null colColl falls back to a fresh copy of the column list of a new T, so callers can
        // omit the selected columns.
        if (colColl == null)
          colColl = new SqlColumnCollection(new T().SqlColumnList.getNewList());

        // Starts at -1 so the first grouped filter increments it to 0. Groups are numbered in code
        // order: account, data date, action type, data type, contains-data. For example, if only
        // dataDateList and dataType are given, they become groups 0 and 1.
        int groupCounter = -1;

        SqlQueryConditionCollection sqlQC = new SqlQueryConditionCollection();


        // Condition columns are looked up by name in the static column list, not in colColl, so
        // filters work the same whichever columns are selected.
        SqlColumn sCompleted = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumn.CompareName());

        // Added unconditionally, so rows not marked complete are never returned by this method.
        sqlQC.setColumn(new SqlQueryCondition(
          new SqlColumnValue(sCompleted, true),
          SqlQueryCondition.Operator.EqualTo,
          SqlQueryCondition.ConjunctionOperator.And
        ));

        // Exact id match, ANDed with everything else; combined with other filters it can only
        // narrow the result to that one id or nothing.
        if (id.HasValue)
        {
          SqlColumn sId = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sId, id),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        if (prevTableNumber.HasValue)
        {
          SqlColumn sPrevTableNumber = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPrevTableNumber, prevTableNumber.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        if (prevId.HasValue)
        {
          SqlColumn sPrevId = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("prev_id"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPrevId, prevId),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // When both incrementCount and incrementCount_notNull are set, both conditions are ANDed
        // and the null check adds nothing further.
        if (incrementCount.HasValue)
        {
          SqlColumn sIncrementCount = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("increment_count"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sIncrementCount, incrementCount),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // A null value with the IsNot operator gives an IS NOT NULL test on increment_count.
        if (incrementCount_notNull)
        {
          SqlColumn sIncrementCount = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("increment_count"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sIncrementCount, null),
            SqlQueryCondition.Operator.IsNot,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // A row passes this group if it is flagged for all patients, or its acctid equals any
        // listed id, or any listed id appears in its acctid_list.
        if (acctidList.NotNullOrEmpty())
        {
          SqlColumn sAcctId = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumn.CompareName());
          SqlColumn sAcctIdList = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("acctid_list"), SqlColumn.CompareName());
          SqlColumn sAllPatients = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("all_patients"), SqlColumn.CompareName());


          groupCounter++;

          // Post-increment hands out the current value first, so the all_patients condition gets
          // subgroup -1. With acctidList [5, 12] the five conditions get subgroups -1 through 3,
          // in the order all_patients, acctid=5, list contains 5, acctid=12, list contains 12.
          int subgroup = -1;
          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sAllPatients, true),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

          for (int i = 0; i < acctidList.Count; i++)
          {
            int acctid = acctidList[i];
            sqlQC.setColumn(new SqlQueryCondition(
              new SqlColumnValue(sAcctId, acctid),
              SqlQueryCondition.Operator.EqualTo,
              SqlQueryCondition.ConjunctionOperator.Or
            ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

            // The pattern needs a comma on both sides of the id, so 5 matches ",3,5," but not
            // ",15," or a list without leading and trailing commas.
            sqlQC.setColumn(new SqlQueryCondition(
              new SqlColumnValue(sAcctIdList, "%," + acctid + ",%"),
              SqlQueryCondition.Operator.Like,
              SqlQueryCondition.ConjunctionOperator.Or
            ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));
          }
        }

        if (empid.HasValue)
        {
          SqlColumn sEmpid = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sEmpid, empid.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        if (dataId.HasValue)
        {
          SqlColumn sDataId = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_id"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDataId, dataId.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        if (dataId2.HasValue)
        {
          SqlColumn sDataId2 = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_id_2"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDataId2, dataId2.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        if (dataId3.HasValue)
        {
          SqlColumn sDataId3 = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_id_3"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDataId3, dataId3.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // A row passes if data_date equals any listed DateTime exactly, or if that DateTime
        // appears in data_date_list.
        if (dataDateList.NotNullOrEmpty())
        {
          SqlColumn sDataDate = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_date"), SqlColumn.CompareName());
          SqlColumn sDataDateList = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_date_list"), SqlColumn.CompareName());


          groupCounter++;

          int subgroup = -1;
          for (int i = 0; i < dataDateList.Count; i++)
          {
            DateTime curDateTime = dataDateList[i];

            sqlQC.setColumn(new SqlQueryCondition(
              new SqlColumnValue(sDataDate, curDateTime),
              SqlQueryCondition.Operator.EqualTo,
              SqlQueryCondition.ConjunctionOperator.Or
            ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

            // The list is searched as a 14-digit year-month-day-hour-minute-second string between
            // commas, so only values equal to the second will match; the data_date comparison uses
            // the full DateTime.
            sqlQC.setColumn(new SqlQueryCondition(
              new SqlColumnValue(sDataDateList, "%," + curDateTime.ToString("yyyyMMddHHmmss") + ",%"),
              SqlQueryCondition.Operator.Like,
              SqlQueryCondition.ConjunctionOperator.Or
            ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));
          }
        }

        // Each listed action type adds one OR member, matching its integer enum value against
        // action_type.
        if (dataActionTypeList.NotNullOrEmpty())
        {
          groupCounter++;

          // Unlike the other groups, subgroup numbering here starts at 0 because the loop index is
          // used directly.
          for (int subgroup = 0; subgroup < dataActionTypeList.Count; subgroup++)
          {
            SqlColumn sActionType = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("action_type"), SqlColumn.CompareName());

            sqlQC.setColumn(new SqlQueryCondition(
              new SqlColumnValue(sActionType, (int)dataActionTypeList[subgroup]),
              SqlQueryCondition.Operator.EqualTo,
              SqlQueryCondition.ConjunctionOperator.Or
            ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup }));
          }
        }

        // Matches when data_type_enum equals the type's integer value or data_type_list contains
        // it between commas, mirroring the account and date groups but for a single value.
        if (dataType.HasValue)
        {
          SqlColumn sDataTypeEnum = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_type_enum"), SqlColumn.CompareName());
          SqlColumn sDataTypeList = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("data_type_list"), SqlColumn.CompareName());


          groupCounter++;

          int subgroup = -1;
          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDataTypeEnum, (int)dataType.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDataTypeList, "%," + (int)dataType.Value + ",%"),
            SqlQueryCondition.Operator.Like,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));
        }

        // Sub data type is checked only against the comma-delimited list and is added as a plain
        // AND condition, not as a group.
        if (subDataType.HasValue)
        {
          SqlColumn sSubDataTypeList = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("sub_data_type_list"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sSubDataTypeList, "%," + (int)subDataType.Value + ",%"),
            SqlQueryCondition.Operator.Like,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // Only true adds a filter; false and null both leave change_to_user_priv unfiltered.
        if (changeToUserPriv.HasValue && changeToUserPriv.Value)
        {
          SqlColumn sChangeToUserPriv = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("change_to_user_priv"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sChangeToUserPriv, changeToUserPriv.Value),
            SqlQueryCondition.Operator.EqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // The start bound is inclusive on the date column.
        if (startDate.HasValue)
        {
          SqlColumn sDate = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDate, startDate.Value),
            SqlQueryCondition.Operator.GreaterThanOrEqualTo,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }

        // The caller chooses the end comparison through endDateOperator, for example LessThan for
        // an exclusive bound. The start and end conditions are both ANDed on the same column, so
        // together they form a range.
        if (endDate.HasValue)
        {
          SqlColumn sDate = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("date"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sDate, endDate.Value),
            endDateOperator,
            SqlQueryCondition.ConjunctionOperator.And
          ));
        }


        // A row passes if any one of the four data columns is not null; rows with all four null
        // are excluded.
        if (containsData.HasValue && containsData.Value)
        {
          groupCounter++;

          int subgroup = -1;

          SqlColumn sPreData = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("pre_data"), SqlColumn.CompareName());
          SqlColumn sPreDataDiff = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), SqlColumn.CompareName());
          SqlColumn sPostData = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("post_data"), SqlColumn.CompareName());
          SqlColumn sPostDataDiff = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), SqlColumn.CompareName());


          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPreData, null),
            SqlQueryCondition.Operator.IsNot,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPreDataDiff, null),
            SqlQueryCondition.Operator.IsNot,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPostData, null),
            SqlQueryCondition.Operator.IsNot,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));

          sqlQC.setColumn(new SqlQueryCondition(
            new SqlColumnValue(sPostDataDiff, null),
            SqlQueryCondition.Operator.IsNot,
            SqlQueryCondition.ConjunctionOperator.Or
          ), SqlQueryCondition.ConjunctionOperator.And, new List<int?>(new int?[] { groupCounter, subgroup++ }));
        }


        // Sort key is id descending at position 0. orderByIdDesc is also passed to sqlSelect
        // below.
        if (orderByIdDesc)
        {
          SqlColumn sId = AuditLog_RecordAction.SqlColumnListStatic.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumn.CompareName());

          sqlQC.setColumn(new SqlQueryCondition(
            SqlQueryCondition.ParameterType.OrderBy,
            new List<SqlColumn>(new SqlColumn[] { sId }),
            "desc",
            0
          ));
        }


        // Cancellation is checked only here, after the conditions are built and before the query
        // runs; a cancelled wrapper returns false without querying.
        if (ThreadWrapper.cancelled(bwWrap)) return false;


        // Runs the query against the table given by tableNumber with the built conditions and
        // limit; its boolean result is returned unchanged.
        bool result = sqlSelect(
          tableNumber,
          colColl,
          sqlQC,
          orderByIdDesc,
          limit,
          false,
          bwWrap
        );

        return result;
      }
    }
  }
}
