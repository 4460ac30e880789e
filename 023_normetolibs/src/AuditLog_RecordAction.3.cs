/*
 * Maps an audit record of a data action to and from SQL rows and builds the text that its hash is
 * made from. On read, getFromRowValPost turns stored pre/post data bytes and diff strings back
 * into text and diff item arrays, unzipping them when dataZipped is set. On insert,
 * getDerivedSqlValues does the reverse, zipping or converting the same fields into column values,
 * so the two methods must keep matching encodings. generateHash appends the record's fields to a
 * shared StringBuilder in a fixed order around the base class's part. Static helpers join lists
 * and diff items into separator strings, and getDataObjects deserializes the pre and post text
 * into objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.uts;
using normeto.opti.utilities;
using normeto.libs.StringDifference;

namespace normeto.libs
{
	public partial class AuditLog_RecordAction : AuditLog_Base
	{
		#region override

		#region Other Derived Methods
		/// <summary>
		/// Runs after a row's values have been loaded into the fields. It decodes only the data
		/// columns that the row actually carried, so a partial select leaves the other fields as
		/// they were.
		/// </summary>
		public override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
		{
			// A null or empty column list means nothing was read, so there is nothing to decode.
			if (!colValNameSortedList.NotNullOrEmpty()) return;
			// Each flag records whether that column is in the list, found by name through
			// SqlColumn.CompareName. All later steps are gated on these flags rather than on
			// whether the field holds a value.
			bool apply_PreData = ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("pre_data"), colValNameSortedList, SqlColumn.CompareName()) != null;
			bool apply_PreDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("pre_data_diff"), colValNameSortedList, SqlColumn.CompareName()) != null;
			bool apply_PostData = ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("post_data"), colValNameSortedList, SqlColumn.CompareName()) != null;
			bool apply_PostDataDiff = ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("post_data_diff"), colValNameSortedList, SqlColumn.CompareName()) != null;
			// Zipped records store pre_data and post_data as zipped bytes and the diff columns as
			// zipped bytes carried in a string. This matches the encoding written by
			// getDerivedSqlValues.
			if (this.dataZipped)
			{
				if (apply_PreData && preDataByteArr.NotNullOrEmpty()) preDataStr = CNIGZip.UnZip(this.preDataByteArr);
				// The diff text is turned back into bytes with StrToByteArray before unzipping,
				// because on insert the zipped bytes were turned into a string with
				// ByteArrayToStr.
				if (apply_PreDataDiff && !string.IsNullOrEmpty(this.preDataDiffStr)) preDataDiffStr = CNIGZip.UnZip(NORMETOAdmin.StrToByteArray(this.preDataDiffStr));
				if (apply_PostData && postDataByteArr.NotNullOrEmpty()) postDataStr = CNIGZip.UnZip(this.postDataByteArr);
				if (apply_PostDataDiff && !string.IsNullOrEmpty(this.postDataDiffStr)) postDataDiffStr = CNIGZip.UnZip(NORMETOAdmin.StrToByteArray(this.postDataDiffStr));
			}
			else
			{
				// Unzipped records keep the diff strings as read, so only the two byte columns
				// need converting.
				if (apply_PreData && preDataByteArr.NotNullOrEmpty()) preDataStr = NORMETOAdmin.ByteArrayToStr(this.preDataByteArr);
				if (apply_PostData && postDataByteArr.NotNullOrEmpty()) postDataStr = NORMETOAdmin.ByteArrayToStr(this.postDataByteArr);
			}
			// Once its text has been extracted, the raw byte array is dropped. A later insert
			// therefore rebuilds the bytes from preDataStr rather than reusing them.
			if (apply_PreData) this.preDataByteArr = null;
			if (apply_PreDataDiff)
			{
				// A diff string that fails to parse is ignored, and preDataDiffItemArr keeps
				// whatever value it had before.
				try
				{
					preDataDiffItemArr = Diff.Item.GetArrFromString(preDataDiffStr);
				}
				catch (Exception)
				{

				}
			}
			// Same release of the raw bytes as for pre_data, done only when the post_data column
			// was read.
			if (apply_PostData) this.postDataByteArr = null;
			if (apply_PostDataDiff)
			{
				// A parse failure is swallowed here too, leaving postDataDiffItemArr unchanged.
				try
				{
					postDataDiffItemArr = Diff.Item.GetArrFromString(postDataDiffStr);
				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Decides whether the base class adds its guid handling at all. It also decides whether a
		/// guid may be generated.
		/// </summary>
		public override void getBaseSqlValues_insertGuid(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool dontGenerateGuid, bool idNotIncluded)
		{
			// The incoming dontGenerateGuid is discarded. Insert, Update and Delete always allow a
			// guid, and every other action type forbids one.
			dontGenerateGuid = !actionType.Equals(NORMETOAdmin.DataActionType.Insert) && !actionType.Equals(NORMETOAdmin.DataActionType.Update) && !actionType.Equals(NORMETOAdmin.DataActionType.Delete);//Need to always create a guid on an insert, because we are limited in how we can get the id on an xml only action
			// For any other action type, the base method is called only when sqlInsertGuid already
			// holds a value or forceAll is set. Otherwise no guid columns are added.
			if ((actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete)) || !string.IsNullOrEmpty(this.sqlInsertGuid) || forceAll) base.getBaseSqlValues_insertGuid(sqlActionType, ref queryCondColl, forceAll, dontGenerateGuid, idNotIncluded);
		}

		/// <summary>
		/// Adds this record's own columns to the query conditions after the base columns. Each
		/// column is found by name in SqlColumnList. With forceAll, every column is written even
		/// when its value is unset, so nulls, zeros and false values reach the query.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			base.getDerivedSqlValues(sqlActionType, ref queryCondColl, forceAll, idNotIncluded);
			// The base call may leave the collection null, so it is created here before any
			// setColumn call.
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			SqlColumn col = null;
			// acctid serves as a filter for a select that has no id, and as a value on insert. It
			// is skipped when it is 0 or less unless forceAll is set.
			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || forceAll)
			{
				if (this.acctid > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid))); }
			}
			// All remaining columns are written only for an insert or when forceAll is set.
			// Nullable fields are tested with HasValue, enums and numbers with > 0, and strings
			// and lists for emptiness.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || forceAll)
			{
				if (this.incrementCount.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("increment_count"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.incrementCount))); }
				if (this.prevId.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_id"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.prevId))); }
				if (this.prevTableNumber.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("prev_table_number"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.prevTableNumber))); }
				if (!string.IsNullOrEmpty(this.tableName) || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("table_name"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.tableName))); }
				if (this.tableNumber > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("table_number"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.tableNumber))); }
				if (this.dataType > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type_enum"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.dataType))); }
				if (this.dataTypeList.NotNullOrEmpty() || forceAll)
				{
					// Enum values are copied to their int codes before joining, so the column
					// holds numbers rather than enum names.
					List<int> dataTypeIntList = null;
					if (this.dataTypeList.NotNullOrEmpty()) foreach (NORMETOAdmin.DataType dataType in this.dataTypeList) ValneVo.AddValue(ref dataTypeIntList, (int)dataType);
					if (dataTypeIntList.NotNullOrEmpty() || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_type_list"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(dataTypeIntList, ",", true, true, null))));/*converts the data_type_list int list to a comma separated string*/ }
				}
				if (this.subDataTypeList.NotNullOrEmpty() || forceAll)
				{
					// Same int conversion for the sub data types.
					List<int> subDataTypeList = null;
					if (this.subDataTypeList.NotNullOrEmpty()) foreach (NORMETOAdmin.SubDataType subDataType in this.subDataTypeList) ValneVo.AddValue(ref subDataTypeList, (int)subDataType);
					if (subDataTypeList.NotNullOrEmpty() || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sub_data_type_list"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(subDataTypeList, ",", true, true, null))));/*converts the sub_data_type_list int list to a comma separated string*/ }
				}
				if (this.dataViewType > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("view_type"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.dataViewType))); }
				if (this.viewType > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("view_type_2"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.viewType))); }
				if (this.actionType > 0 || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("action_type"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)this.actionType))); }
				if (this.acctidList.NotNullOrEmpty() || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid_list"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(this.acctidList, ",", true, true, null))));/*converts the acctid_list int list to a comma separated string*/ }
				if (this.allPatients || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("all_patients"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.allPatients))); }
				if (this.dataId.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_id"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataId))); }
				if (this.dataId2.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_id_2"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataId2))); }
				if (this.dataId3.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_id_3"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataId3))); }
				if (this.dataDate.HasValue || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_date"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataDate))); }
				if (this.dataDateList.NotNullOrEmpty() || forceAll)
				{
					// Dates are stored as fixed-width yyyyMMddHHmmss text, the same format
					// generateHash uses. A stored list and a hashed list therefore render each
					// date identically.
					List<string> dataDateStrList = null;
					if (this.dataDateList.NotNullOrEmpty())
					{
						foreach (DateTime dataDate in this.dataDateList) ValneVo.AddValue(ref dataDateStrList, dataDate.ToString("yyyyMMddHHmmss"));
					}
					if (dataDateStrList.NotNullOrEmpty() || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_date_list"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(dataDateStrList, ",", true, true, null)))); }
				}
				if ((this.changeToUserPriv) || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("change_to_user_priv"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.changeToUserPriv))); }
				if ((this.dataZipped) || forceAll) { col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_zipped"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataZipped))); }
				// The payload is stored as bytes. It is zipped when dataZipped is set, and
				// otherwise converted directly, which is the reverse of getFromRowValPost.
				if (!string.IsNullOrEmpty(this.preDataStr) || forceAll)
				{
					byte[] preDataBytes = null;
					if (this.dataZipped) preDataBytes = CNIGZip.Zip(this.preDataStr);
					else preDataBytes = NORMETOAdmin.StrToByteArray(this.preDataStr);
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, preDataBytes)));
				}
				// The diff items are serialized with Diff.Item.ToString. When zipping, the zipped
				// bytes are carried back as a string, because this column is written as text.
				if (preDataDiffItemArr.NotNullOrEmpty() || forceAll)
				{
					string preDataDiffItemArrStr = Diff.Item.ToString(this.preDataDiffItemArr);
					if (this.dataZipped)
					{
						byte[] byteArr = CNIGZip.Zip(preDataDiffItemArrStr);
						preDataDiffItemArrStr = NORMETOAdmin.ByteArrayToStr(byteArr);
					}
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("pre_data_diff"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, preDataDiffItemArrStr)));
				}
				// Same byte encoding as pre_data, applied to the post-change text.
				if (!string.IsNullOrEmpty(this.postDataStr) || forceAll)
				{
					byte[] postDataBytes = null;
					if (this.dataZipped) postDataBytes = CNIGZip.Zip(this.postDataStr);
					else postDataBytes = NORMETOAdmin.StrToByteArray(this.postDataStr);
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, postDataBytes)));
				}
				// Same text encoding as pre_data_diff, applied to the post-change diff items.
				if (postDataDiffItemArr.NotNullOrEmpty() || forceAll)
				{
					string postDataDiffItemArrStr = Diff.Item.ToString(this.postDataDiffItemArr);
					if (this.dataZipped)
					{
						byte[] byteArr = CNIGZip.Zip(postDataDiffItemArrStr);
						postDataDiffItemArrStr = NORMETOAdmin.ByteArrayToStr(byteArr);
					}
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("post_data_diff"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, postDataDiffItemArrStr)));
				}
				// Both version numbers are written on every insert, with no check on their values.
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_setup_version_number"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataSetupVersionNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("data_cleanup_version_number"), this.SqlColumnList, SqlColumn.CompareName()); queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.dataCleanupVersionNumber)));
			}
		}

		/// <summary>
		/// Adds an acctid condition to the id-select conditions built by the base class. The column
		/// comes from the static column list, so no instance column list is needed.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			base.getSqlSelectIdColumnInfo(ref colColl, ref condColl);
			if (condColl == null) condColl = new SqlQueryConditionCollection();
			SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), AuditLog_RecordAction.SqlColumnListStatic, SqlColumn.CompareName());
			// The condition is added even when acctid is 0.
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
		}
		/// <summary>
		/// Gathers the account ids referenced by every log in the container, taking both the single
		/// acctid and acctidList. It returns null for a null or empty container, and also when no
		/// entry contributes an id.
		/// </summary>
		public static List<int> getUniqueAcctids(AuditLog_Base.ListContainer listCont)
		{
			if (!NORMETOObjectListContainer_Base<AuditLog_Base>.NotNullOrEmpty(listCont)) return null;
			List<int> acctidList = null;
			// The foreach casts each item to AuditLog_RecordAction, so an item of another derived
			// type throws InvalidCastException.
			foreach (AuditLog_RecordAction log in listCont.list)
			{
				// Entries with neither a positive acctid nor any acctidList add nothing and are
				// skipped.
				if (log.acctid < 1 && !log.acctidList.NotNullOrEmpty()) continue;
				if (log.acctid > 0) ValneVo.AddValue(ref acctidList, log.acctid);
				ValneVo.AddValuesFromOther(ref acctidList, log.acctidList);
			}
			return acctidList;
		}
		#endregion

		/*note (05/07/2015): Warning - this might be an issue because we have a couple of null values being used and one is a zip, there is only limited protections for this... plus there could be issues because of how hidden data types are handled(could still meaningfully be different)*/
		public override void generateHash(StringBuilder sb, bool forDbInsertOrUpdate)
		{
			// The source table number and id are included only for Insert, Update or Delete
			// records that have no setup version. These two lines read id.Value, so id must be set
			// in that case.
			if (this.dataSetupVersionNumber == 0 && (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete))) sb.Append(this.sourceTableNumber.ToString());
			if (this.dataSetupVersionNumber == 0 && (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete))) sb.Append(this.id.Value.ToString());
			// For the three data actions the guid comes before the base fields. Moving it would
			// change every hash already computed.
			if (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete)) sb.Append(this.sqlInsertGuid.ToString());
			base.generateHash(sb, forDbInsertOrUpdate);
			// Optional values are appended only when present, with no marker in between. Their
			// order in this method is part of the hash format.
			if (this.incrementCount.HasValue && (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete))) sb.Append(this.incrementCount.Value.ToString());
			if (this.prevId.HasValue && (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete))) sb.Append(this.prevId.Value.ToString());
			if (this.prevTableNumber.HasValue && (actionType.Equals(NORMETOAdmin.DataActionType.Insert) || actionType.Equals(NORMETOAdmin.DataActionType.Update) || actionType.Equals(NORMETOAdmin.DataActionType.Delete))) sb.Append(this.prevTableNumber.Value.ToString());
			if (!string.IsNullOrEmpty(this.tableName)) sb.Append(this.tableName.ToString());
			sb.Append(this.tableNumber.ToString());
			sb.Append(((int)this.dataType).ToString());
			if (this.dataTypeList.NotNullOrEmpty())
			{
				List<int> dataTypeIntList = null;
				foreach (NORMETOAdmin.DataType dataType in this.dataTypeList) ValneVo.AddValue(ref dataTypeIntList, (int)dataType);
				// getStrFromList with isDbList true wraps the ints in separators. For example,
				// [3,7] gives ",3,7,".
				if (dataTypeIntList.NotNullOrEmpty()) sb.Append(getStrFromList(dataTypeIntList, ",", false, true))/*converts the data_type_list int list to a comma separated string*/;
			}
			if (this.subDataTypeList.NotNullOrEmpty())
			{
				List<int> subDataTypeList = null;
				foreach (NORMETOAdmin.SubDataType subDataType in this.subDataTypeList) ValneVo.AddValue(ref subDataTypeList, (int)subDataType);
				if (subDataTypeList.NotNullOrEmpty()) sb.Append(getStrFromList(subDataTypeList, ",", false, true));
			}
			sb.Append(((int)this.dataViewType).ToString());
			sb.Append(((int)this.viewType).ToString());
			sb.Append(((int)this.actionType).ToString());
			if (this.acctidList.NotNullOrEmpty()) sb.Append(getStrFromList(this.acctidList, ",", false, true));
			// The flag is written as T or F so that it always adds exactly one character.
			sb.Append(this.allPatients ? "T" : "F");
			if (this.dataId.HasValue) sb.Append(this.dataId.Value.ToString());
			if (this.dataId2.HasValue) sb.Append(this.dataId2.Value.ToString());
			if (this.dataId3.HasValue) sb.Append(this.dataId3.Value.ToString());
			// yyyyMMddHHmmss keeps the date text independent of the current culture.
			if (this.dataDate.HasValue) sb.Append(this.dataDate.Value.ToString("yyyyMMddHHmmss"));
			if (this.dataDateList.NotNullOrEmpty())
			{
				List<string> dataDateStrList = null;
				foreach (DateTime dataDate in this.dataDateList) ValneVo.AddValue(ref dataDateStrList, dataDate.ToString("yyyyMMddHHmmss"));
				if (dataDateStrList.NotNullOrEmpty()) sb.Append(getStrFromList(dataDateStrList, ",", false, true));
			}
			// sqlCommand affects the hash only when the hash is not being built for a database
			// insert or update.
			if (!string.IsNullOrEmpty(this.sqlCommand) && !forDbInsertOrUpdate) sb.Append(this.sqlCommand);//Some odd reasons (in how sensitivekeypair works) we ended up not using sqlcommand in the sensitivekeypair version on the server(this version), but the client version actually has sqlcommand... because it is data pulled from local db
			sb.Append(this.changeToUserPriv.ToString());
			if (this.dataZipped) sb.Append("T")/*We do not want the zipped and unzipped to end up the same*/;
			// The plain pre/post text and the diff strings are appended in a fixed order of pre
			// text, pre diff, post text and post diff. Empty parts add nothing.
			if (!string.IsNullOrEmpty(this.preDataStr)) sb.Append(this.preDataStr);
			// The diff items go through StringDiffDiffItemArrToString, which returns null for no
			// items. The IsNullOrEmpty check below then skips them.
			string preStr = StringDiffDiffItemArrToString(this.preDataDiffItemArr);
			if (!string.IsNullOrEmpty(preStr)) sb.Append(preStr);
			if (!string.IsNullOrEmpty(this.postDataStr)) sb.Append(this.postDataStr);
			string postStr = StringDiffDiffItemArrToString(this.postDataDiffItemArr);
			if (!string.IsNullOrEmpty(postStr)) sb.Append(postStr);
			if (dataSetupVersionNumber > 0) sb.Append(dataSetupVersionNumber)/*note (09/03/2015): the version number is now being added from the beginning as the number represents prev values if there is no version*/;
		}

		/// <summary>
		/// Joins the list items with the separator. With isDbList set, the separator also goes
		/// before the first item and after the last. Tracing [3,7] with ",": the leading "," is
		/// added, then "3", then "," because i &lt; Count - 1, then "7", then a trailing ","
		/// because isDbList is set, giving ",3,7,".
		/// </summary>
		public static string getStrFromList<T>(List<T> list, string separator, bool canBeNull, bool isDbList)
		{
			// A null or empty list, or an empty separator, yields null when canBeNull is set and
			// string.Empty otherwise.
			if (!list.NotNullOrEmpty() || string.IsNullOrEmpty(separator)) return canBeNull ? null : string.Empty;
			StringBuilder strB = new StringBuilder();
			if (isDbList) strB.Append(separator);
			for (int i = 0; i < list.Count; i++)
			{
				// A null item adds no text but still gets its separator. For example, ["a", null,
				// "b"] without isDbList gives "a,,b".
				if (list[i] != null) strB.Append(list[i].ToString());
				if (i < list.Count - 1 || isDbList) strB.Append(separator);
			}
			return strB.ToString();
		}

		/// <summary>
		/// Turns diff items into one string of StartA*StartB*deletedA*insertedB groups, each
		/// followed by a comma. For example, items (0,0,1,2) and (5,6,0,1) give
		/// ",0*0*1*2,5*6*0*1,". A null or empty array returns null.
		/// </summary>
		public static string StringDiffDiffItemArrToString(normeto.libs.StringDifference.Diff.Item[] itemArr)
		{
			if (!itemArr.NotNullOrEmpty()) return null;
			StringBuilder strB = new StringBuilder();
			for (int i = 0; i < itemArr.Length; i++)
			{
				if (i == 0) strB.Append(",")/*note (04/25/2015): we are prepending a comma always, since case when an equal new line is added might effectively appear as a blank string*/;
				normeto.libs.StringDifference.Diff.Item item = itemArr[i];
				strB.Append(item.StartA)
					.Append("*")
					.Append(item.StartB)
					.Append("*")
					.Append(item.deletedA)
					.Append("*")
					.Append(item.insertedB);
				strB.Append(","); // We are appending an extra seperator to end, because we will have at least one extra emptystring from an SplitString that will be validated without this
			}
			return strB.ToString();
		}

		/// <summary>
		/// Deserializes the pre and post text into preDataObj and postDataObj and returns false if
		/// either fails. The parameters shadow the preDataStr and postDataStr fields, so only the
		/// strings passed in are used.
		/// </summary>
		public bool getDataObjects(string preDataStr, string postDataStr, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null)
		{
			bool success = true;
			// An empty or null input gives a null object without counting as a failure. A failure
			// is only a non-empty string that deserializes to null.
			preDataObj = NORMETOAdmin.BinaryDeserializeFromString(preDataStr, null, null);
			// The error goes to the log, the progress tracker and the error tracker. The post data
			// is still attempted after a pre-data failure.
			if (!string.IsNullOrEmpty(preDataStr) && preDataObj == null) { success = false; string err = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to deserialize preDataStr to object"; opti.utilities.NORMETOLog.printToLog(err, System.Drawing.Color.DarkRed); ProgressTracker.addLog(progTrack, err); NORMETOErrorTracker.addStr(ref errorTracker, err, true); }
			postDataObj = NORMETOAdmin.BinaryDeserializeFromString(postDataStr, null, null);
			if (!string.IsNullOrEmpty(postDataStr) && postDataObj == null) { success = false; string err = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to deserialize postDataStr to object"; opti.utilities.NORMETOLog.printToLog(err, System.Drawing.Color.DarkRed); ProgressTracker.addLog(progTrack, err); NORMETOErrorTracker.addStr(ref errorTracker, err, true); }
			return success;
		}

		/// <summary>
		/// Works like the overload above, but also returns both objects through out parameters.
		/// </summary>
		public bool getDataObjects(string preDataStr, string postDataStr, out Object preDataObj, out Object postDataObj, ProgressTracker progTrack = null, NORMETOErrorTracker errorTracker = null)
		{
			bool success = true;
			AuditLog_RecordAction log = this;
			// The out parameter preDataObj hides the field of the same name, so the field has to
			// be reached through a reference to this for it to be set as well.
			preDataObj = log.preDataObj = NORMETOAdmin.BinaryDeserializeFromString(preDataStr, null, null);
			if (!string.IsNullOrEmpty(preDataStr) && preDataObj == null) { success = false; string err = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to deserialize preDataStr to object"; opti.utilities.NORMETOLog.printToLog(err, System.Drawing.Color.DarkRed); ProgressTracker.addLog(progTrack, err); NORMETOErrorTracker.addStr(ref errorTracker, err, true); }
			AuditLog_RecordAction log2 = this;
			// The same reference trick stores the deserialized post data in the field and in the
			// out parameter at once.
			postDataObj = log2.postDataObj = NORMETOAdmin.BinaryDeserializeFromString(postDataStr, null, null);
			// As in the pre-data step, only a non-empty string that fails to deserialize sets
			// success to false and is reported.
			if (!string.IsNullOrEmpty(postDataStr) && postDataObj == null) { success = false; string err = VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + "Failed to deserialize postDataStr to object"; opti.utilities.NORMETOLog.printToLog(err, System.Drawing.Color.DarkRed); ProgressTracker.addLog(progTrack, err); NORMETOErrorTracker.addStr(ref errorTracker, err, true); }
			return success;
		}
		#endregion
	}
}
