/*
 * Builds filtered, optionally ordered and limited queries over audit-log action records and runs
 * them, plus a row count for one table. The two select methods on ListContainer follow the same
 * path: each filter column is looked up by name in SqlColumnListStatic, wrapped in a
 * SqlQueryCondition, and added to one SqlQueryConditionCollection. That collection then goes to
 * sqlSelect, but only if the ThreadWrapper has not been cancelled. Plain filters are joined with
 * And. Lists of alternatives are added as Or conditions tagged with a [group, position] pair, and
 * conjunctionIndex hands out the group numbers in the order the groups are added.
 * ObjectSqlHandler.getCount runs a bare count(*) select against a chosen table number.
 */
using System;
using System.Xml;

using normeto.opti.utilities;
using opti = normeto.opti.utilities;

namespace normeto.libs
{
	public partial class AuditLog_RecordAction : AuditLog_Base
	{
		public partial class ListContainer<T> : NORMETOObjectListContainer<T> where T : AuditLog_RecordAction, new()
		{
			/// <summary>
			/// Looks up records for one account by their exact data keys. A null dataId, dataId2,
			/// dataId3 or dataDate means "the column IS NULL", not "any value". The filters on
			/// complete, acctid and data type are always applied. Returns false without querying if
			/// bwWrap is already cancelled; otherwise it returns whatever sqlSelect returns, run
			/// against a null table number.
			/// </summary>
			public bool select3(bool incrementCount_notNull, int acctid, long? dataId, long? dataId2, long? dataId3,
				DateTime? dataDate, System.Collections.Generic.List<NORMETOAdmin.DataActionType> dataActionTypeList,
				NORMETOAdmin.DataType dataType,
				DateTime? endDate, SqlQueryCondition.Operator endDateOperator, bool? containsData,
				bool orderByIdDesc, int? limit,
				normeto.opti.utilities.ThreadWrapper bwWrap)
			{
				SqlColumnCollection colColl;
				int conjunctionIndex;
				SqlQueryConditionCollection queryCondColl;
				SqlColumn sqlCol_complete;
				SqlColumn sqlCol_incrementCount;
				SqlColumn sqlCol_acctid;
				SqlColumn sqlCol_dataId;
				SqlColumn sqlCol_dataId2;
				SqlColumn sqlCol_dataId3;
				SqlColumn sqlCol_dataDate;
				SqlColumn sqlCol_dataType;
				SqlColumn sqlCol_date;
				SqlColumn sqlCol_preData;
				int containsDataCurrIndex;
				SqlColumn sqlCol_preDataDiff;
				SqlColumn sqlCol_postData;
				SqlColumn sqlCol_postDataDiff;
				SqlColumn sqlCol_id;
				bool retVal;

				// Selects every column that a new T reports in its SqlColumnList, so callers
				// cannot narrow the column set here, unlike select4.
				colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(new T().SqlColumnList));

				// Starts at -1 and is incremented before each Or group is added, so the first
				// group that is actually present gets number 0. With both action types and
				// containsData, the action types are group 0 and the data checks group 1. With an
				// empty action list, the data checks become group 0.
				conjunctionIndex = -1;
				queryCondColl = new SqlQueryConditionCollection();
				// The complete = true condition is added unconditionally, so records not marked
				// complete are never returned by this method.
				sqlCol_complete = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("complete"),
					SqlColumnListStatic,
					SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(
					new SqlColumnValue(sqlCol_complete, true), SqlQueryCondition.Operator.EqualTo,
					SqlQueryCondition.ConjunctionOperator.And));
				// When false, no condition on increment_count is added at all; only true narrows
				// the result to rows whose increment_count IS NOT NULL.
				if (incrementCount_notNull)
				{
					sqlCol_incrementCount = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("increment_count"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_incrementCount, null), SqlQueryCondition.Operator.IsNot,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				sqlCol_acctid = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
					new SqlColumn("acctid"),
					SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(
					new SqlColumnValue(sqlCol_acctid, acctid), SqlQueryCondition.Operator.EqualTo,
					SqlQueryCondition.ConjunctionOperator.And));

				// Each of the three data id columns and data_date is always constrained. For
				// example, dataId = 5 with dataId2 null gives data_id = 5 AND data_id_2 IS NULL,
				// so rows that have a data_id_2 are excluded.
				sqlCol_dataId = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_id"),
					SqlColumnListStatic, SqlColumn.CompareName());
				if (dataId != null)
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId, dataId), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				else
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId, null), SqlQueryCondition.Operator.Is,
						SqlQueryCondition.ConjunctionOperator.And));

				sqlCol_dataId2 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_id_2"),
					SqlColumnListStatic, SqlColumn.CompareName());
				if (dataId2 != null)
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId2, dataId2), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				else
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId2, null), SqlQueryCondition.Operator.Is,
						SqlQueryCondition.ConjunctionOperator.And));

				sqlCol_dataId3 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_id_3"),
					SqlColumnListStatic, SqlColumn.CompareName());
				if (dataId3 != null)
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId3, dataId3), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				else
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataId3, null), SqlQueryCondition.Operator.Is,
						SqlQueryCondition.ConjunctionOperator.And));

				sqlCol_dataDate = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_date"),
					SqlColumnListStatic, SqlColumn.CompareName());
				if (dataDate != null)
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataDate, dataDate), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				else
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataDate, null), SqlQueryCondition.Operator.Is,
						SqlQueryCondition.ConjunctionOperator.And));

				// A null or empty list adds no action filter. For [A, B], two action_type
				// conditions are added with Or inside and And outside, tagged {group, 0} and
				// {group, 1}, to express (action_type = (int)A OR action_type = (int)B). The enum
				// is stored by its int value.
				if (ValneVo.NotNullOrEmpty(dataActionTypeList))
				{
					conjunctionIndex++;
					for (int i = 0; i < dataActionTypeList.Count; i++)
						queryCondColl.setColumn(new SqlQueryCondition(
								new SqlColumnValue(
									ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(
										    "action_type"),
										SqlColumnListStatic, SqlColumn.CompareName()),
									(int)dataActionTypeList[i]),
								SqlQueryCondition.Operator.EqualTo,
								SqlQueryCondition.ConjunctionOperator.Or),
							SqlQueryCondition.ConjunctionOperator.And,
							new System.Collections.Generic.List<int?> { conjunctionIndex, i });
				}
				
				// Unlike the other filters, data_type_enum is always compared with dataType. There
				// is no way to skip this filter in this method.
				sqlCol_dataType = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
					new SqlColumn("data_type_enum"),
					SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol_dataType, (int)dataType),
						SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));

				// The caller chooses the comparison through endDateOperator, so the bound can be
				// inclusive or exclusive. If endDate is null, the operator is ignored.
				if (endDate != null)
				{
					sqlCol_date = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_date, endDate.Value), endDateOperator,
						SqlQueryCondition.ConjunctionOperator.And));
				}

				// True requires at least one of pre_data, pre_data_diff, post_data or
				// post_data_diff to be non-null, as one Or group. False and null both add nothing.
				// containsDataCurrIndex starts at -1 and is post-incremented, so the four
				// conditions carry positions -1, 0, 1 and 2.
				if (containsData != null && containsData.Value == true)
				{
					conjunctionIndex++;
					containsDataCurrIndex = -1;
					sqlCol_preData = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("pre_data"),
						SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_preDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("pre_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_postData = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("post_data"),
						SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_postDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("post_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_preData, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_preDataDiff, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_postData, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_postDataDiff, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
				}

				// The order-by entry on id descending is added to the condition collection, and
				// orderByIdDesc is also passed to sqlSelect, so both describe the same ordering.
				if (orderByIdDesc)
				{
					sqlCol_id = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy,
						new System.Collections.Generic.List<SqlColumn> { sqlCol_id }, "desc", 0));
				}

				// Cancellation is checked only once, after the conditions are built and just
				// before the query runs; a cancelled wrapper yields false rather than an
				// exception.
				if (ThreadWrapper.cancelled(bwWrap))
					return false;
				retVal = sqlSelect(null, colColl, queryCondColl, orderByIdDesc, limit, false, bwWrap);
				return retVal;
			}

			/// <summary>
			/// This is a more general search than select3. The caller may supply the column set and
			/// the table number, and every filter is optional: a null id, incrementCount, date or
			/// list leaves that column unconstrained instead of testing IS NULL. Data types are
			/// accepted as a list of alternatives. Only complete = true is always applied. The
			/// return value and the cancellation behaviour match select3.
			/// </summary>
			public bool select4(SqlColumnCollection colColl,
				long? tableNumber, long? id, int? incrementCount, bool incrementCount_notNull,
				System.Collections.Generic.List<NORMETOAdmin.DataActionType> dataActionTypeList,
				System.Collections.Generic.List<NORMETOAdmin.DataType> dataTypeList,
				DateTime? startDate, DateTime? endDate, SqlQueryCondition.Operator endDateOperator,
				bool? containsData, int? dataCleanupVersionNumber_lessThan,
				bool orderByIdDesc, int? limit,
				normeto.opti.utilities.ThreadWrapper bwWrap)
			{
				SqlQueryConditionCollection queryCondColl;
				int conjunctionIndex;
				SqlColumn sqlCol_complete;
				SqlColumn sqlCol_id;
				SqlColumn sqlCol_incrementCount;
				SqlColumn sqlCol_date;
				SqlColumn sqlCol_preData;
				int containsDataCurrIndex;
				SqlColumn sqlCol_preDataDiff;
				SqlColumn sqlCol_postData;
				SqlColumn sqlCol_postDataDiff;
				SqlColumn sqlCol_dataCleanupVersionNumber;
				SqlColumn sqlCol_id1;
				bool retVal;

				// Passing null for colColl selects every column that a new T reports, the same set
				// select3 uses.
				if (colColl == null)
					colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(new T().SqlColumnList));

				queryCondColl = new SqlQueryConditionCollection();
				conjunctionIndex = -1;
				sqlCol_complete = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
					new SqlColumn("complete"),
					SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(
					new SqlColumnValue(sqlCol_complete, true),
					SqlQueryCondition.Operator.EqualTo,
					SqlQueryCondition.ConjunctionOperator.And));
				if (id != null)
				{
					sqlCol_id = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_id, id), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				// incrementCount and incrementCount_notNull are independent. Both can be set,
				// which adds increment_count = value AND increment_count IS NOT NULL.
				if (incrementCount != null)
				{
					sqlCol_incrementCount = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("increment_count"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_incrementCount, incrementCount), SqlQueryCondition.Operator.EqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				if (incrementCount_notNull)
				{
					sqlCol_incrementCount = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("increment_count"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_incrementCount, null), SqlQueryCondition.Operator.IsNot,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				// This block and the data type block below each take the next group number. Action
				// types get 0 and data types get 1 when both lists are non-empty; if only
				// dataTypeList is given, it gets 0.
				if (ValneVo.NotNullOrEmpty(dataActionTypeList))
				{
					conjunctionIndex++;
					for (int i = 0; i < dataActionTypeList.Count; i++)
						queryCondColl.setColumn(new SqlQueryCondition(
								new SqlColumnValue(
									ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn(
										    "action_type"),
										SqlColumnListStatic, SqlColumn.CompareName()),
									(int)dataActionTypeList[i]),
								SqlQueryCondition.Operator.EqualTo,
								SqlQueryCondition.ConjunctionOperator.Or),
							SqlQueryCondition.ConjunctionOperator.And,
							new System.Collections.Generic.List<int?> { conjunctionIndex, i });
				}
				if (ValneVo.NotNullOrEmpty(dataTypeList))
				{
					conjunctionIndex++;
					for (int i = 0; i < dataTypeList.Count; i++)
						queryCondColl.setColumn(new SqlQueryCondition(
								new SqlColumnValue(
									ValneVo.SearchList_GetFirstMatching<SqlColumn>(
										new SqlColumn("data_type_enum"),
										SqlColumnListStatic, SqlColumn.CompareName()),
									(int)dataTypeList[i]),
								SqlQueryCondition.Operator.EqualTo,
								SqlQueryCondition.ConjunctionOperator.Or),
							SqlQueryCondition.ConjunctionOperator.And,
							new System.Collections.Generic.List<int?> { conjunctionIndex, i });
				}
				// startDate is always an inclusive lower bound, while the upper bound's operator
				// comes from the caller. For example, startDate = D1, endDate = D2 with LessThan
				// selects D1 <= date < D2.
				if (startDate != null)
				{
					sqlCol_date = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_date, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				if (endDate != null)
				{
					sqlCol_date = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("date"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_date, endDate.Value), endDateOperator,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				// This is the same "has any stored data" group as in select3. It is numbered after
				// whichever of the action and data type groups were added before it.
				if (containsData != null && containsData.Value == true)
				{
					conjunctionIndex++;
					containsDataCurrIndex = -1;
					sqlCol_preData = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("pre_data"),
						SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_preDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("pre_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_postData = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("post_data"),
						SqlColumnListStatic, SqlColumn.CompareName());
					sqlCol_postDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumn>(
						new SqlColumn("post_data_diff"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_preData, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_preDataDiff, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_postData, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
					queryCondColl.setColumn(new SqlQueryCondition(
							new SqlColumnValue(sqlCol_postDataDiff, null), SqlQueryCondition.Operator.IsNot,
							SqlQueryCondition.ConjunctionOperator.Or),
						SqlQueryCondition.ConjunctionOperator.And,
						new System.Collections.Generic.List<int?> { conjunctionIndex, containsDataCurrIndex++ });
				}
				// Filters with a strict LessThan, so a value of 3 keeps rows with
				// data_cleanup_version_number of 2 or below and drops those at 3.
				if (dataCleanupVersionNumber_lessThan != null)
				{
					sqlCol_dataCleanupVersionNumber =
						ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("data_cleanup_version_number"),
							SqlColumnListStatic,
							SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(
						new SqlColumnValue(sqlCol_dataCleanupVersionNumber, dataCleanupVersionNumber_lessThan),
						SqlQueryCondition.Operator.LessThan,
						SqlQueryCondition.ConjunctionOperator.And));
				}
				// This lookup is the same as the id lookup above, but it goes into a separate
				// variable because the id filter may not have run.
				if (orderByIdDesc)
				{
					sqlCol_id1 = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"),
						SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy,
						new System.Collections.Generic.List<SqlColumn> { sqlCol_id1 }, "desc", 0));
				}

				if (normeto.opti.utilities.ThreadWrapper.cancelled(bwWrap))
					return false;
				// tableNumber is passed through unchanged. A null value leaves the choice of table
				// to sqlSelect, as in select3.
				retVal = sqlSelect(tableNumber, colColl, queryCondColl, orderByIdDesc, limit, false, bwWrap);
				return retVal;
			}
		}

		public partial class ObjectSqlHandler<T> : AuditLog_Base.ObjectSqlHandler<T> where T : AuditLog_RecordAction, new()
		{
			/// <summary>
			/// Counts every row in the table numbered tableNumber, with no conditions applied.
			/// Returns 0 when the query output, its row collection or its first row is missing or
			/// not ready, so 0 can mean either an empty table or a failed read.
			/// </summary>
			public int getCount(long tableNumber)
			{
				SqlColumnCollection colColl;
				SqlQueryOutput output;
				RowValue rowValue;

				colColl = new SqlColumnCollection();
				// The aggregate is declared as a column named count(*) of type Int32, which is
				// what lets the value be read back as an int below.
				colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));
				output = select(colColl, null, tableNumber);
				if (output == null || output.rowValColl == null || !output.rowValColl.ready())
					return 0;
				// count(*) yields a single row, so only the row at index 0 is read, and within it
				// only the first column.
				rowValue = ValneVo.getValueAtIndex<RowValue>(output.rowValColl.rowValueList, 0);
				if (!rowValue.ready())
					return 0;
				return (int)rowValue.colValueList[0].value;
			}
		}
	}
}
