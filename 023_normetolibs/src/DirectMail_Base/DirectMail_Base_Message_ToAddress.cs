/*
 * Models one recipient address of a message, stored in a fixed table, with a completion flag. Its
 * identity is the message table number, the message id and the address. It uses the same lazy,
 * name-sorted static column list as the log class, and getDerivedSqlValues supplies column
 * conditions for select, insert and update. The nested ObjSqlHandler adds two database operations
 * built on that list. One marks a message's address rows complete in each source table that the
 * given items come from. The other counts distinct lower-cased addresses per to-address table,
 * joined to the message tables named by TableName_Message, and sums the counts.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
	/// <summary>
	/// Abstract; concrete subclasses supply the table names that ObjSqlHandler needs.
	/// </summary>
	[Serializable]
	public abstract class DirectMail_Base_Message_ToAddress : NORMETOObject
	{
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.Int64? message_tableNumber;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.Int64? message_id;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.String toAddress;
		/// <summary>
		/// Not nullable, so a new object starts with false.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.Boolean complete;

		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;

		public DirectMail_Base_Message_ToAddress() : base()
		{
		}

		public override void Copy(NORMETOObject source)
		{
			if(source == null || !(source is DirectMail_Base_Message_ToAddress)) return;
			Copy((DirectMail_Base_Message_ToAddress)source,true,false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if(source == null || !(source is DirectMail_Base_Message_ToAddress)) return;
			Copy((DirectMail_Base_Message_ToAddress)source,copyId,partialClone);
		}

		public virtual void Copy(DirectMail_Base_Message_ToAddress source, bool copyId, bool partialClone)
		{
			if(source == null) return;
			message_tableNumber = source.message_tableNumber;
			message_id = source.message_id;
			toAddress = source.toAddress;
			complete = source.complete;
			BaseCopy(source,copyId,partialClone);
		}

		public override int GetHashCode()
		{
			return BaseGetHashCode();
		}

		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is DirectMail_Base_Message_ToAddress)) return false;
			return Equals((DirectMail_Base_Message_ToAddress)obj);
		}

		public bool Equals(DirectMail_Base_Message_ToAddress other)
		{
			if(other == null) return false;
			return Equals(this,other);
		}

		/// <summary>
		/// Address comparison uses string.Equals, which is case-sensitive, while
		/// getCount_uniqueOutBoundAddresses lower-cases addresses before counting distinct values.
		/// </summary>
		public static bool Equals(DirectMail_Base_Message_ToAddress a, DirectMail_Base_Message_ToAddress b)
		{
			if(a == null && b == null) return true;
			if(a == null && b != null || (a != null && b == null)) return false;
			if(!object.Equals(a.message_tableNumber, b.message_tableNumber)) return false;
			if(!object.Equals(a.message_id, b.message_id)) return false;
			if(!string.Equals(a.toAddress, b.toAddress)) return false;
			if(!object.Equals(a.complete, b.complete)) return false;
			return NORMETOObject.Equals(a,b);
		}

		/// <summary>
		/// The table name is fixed and does not depend on the instance.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public override string TableName
		{
			get
			{
				return ("kno2_message_to_address");
			}
		} //end property TableName

		/// <summary>
		/// Four columns, sorted by name with CompareName once and shared by all instances and
		/// handlers.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				if(!sqlColumnList_isInit)
				{
					lock(sqlColumnList_lockObj)
					{
						if(!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("message_table_number", SqlColumn.DataType.Int64),
								new SqlColumn("message_id", SqlColumn.DataType.Int64),
								new SqlColumn("to_address", SqlColumn.DataType.String),
								new SqlColumn("complete", SqlColumn.DataType.Bool)
							}));
							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		} //end property sqlColumnListStatic

		[System.Xml.Serialization.XmlIgnoreAttribute]
		public override List<SqlColumn> SqlColumnList
		{
			get
			{
				return SqlColumnListStatic;
			}
		} //end property sqlColumnList

		/// <summary>
		/// Three parts make up the identity: message table number, message id and address.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public override List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				List<NORMETOObjectIdentifier> result = new List<NORMETOObjectIdentifier>();
				result.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_tableNumber));
				result.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, message_id));
				result.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, toAddress));
				return result;
			}
		} //end property IdListDerived

		/// <summary>
		/// Each cast unboxes directly, so the database value for complete must arrive as a boxed
		/// bool; any other boxed type throws.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch(col.name)
			{
				case "message_table_number":
					message_tableNumber = (System.Int64)colVal.value;
					break;
				case "message_id":
					message_id = (System.Int64)colVal.value;
					break;
				case "to_address":
					toAddress = (System.String)colVal.value;
					break;
				case "complete":
					complete = (System.Boolean)colVal.value;
					break;
				default:
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		} //end setMemberFromSqlValue()

		/// <summary>
		/// For Select, the Index_1 hint is added before the column conditions.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			if(sqlActionType.Equals(SqlHandler.SqlActionType.Select))
			{
				queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Index_1)));
			}
			// All four columns are added for select, insert and update, so an update also carries
			// the key columns.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
				sqlActionType.Equals(SqlHandler.SqlActionType.Update)
			)
			{
				SqlColumn col = null;
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, complete)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("to_address"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, toAddress)));
			}
		} //end getDerivedSqlValues()

		/// <summary>
		/// Returns true whatever the fields hold.
		/// </summary>
		protected override bool primaryKeyIsSet()
		{
			return true;
		}

		public abstract class ListContainer<T> : NORMETOObjectListContainer<T> where T : DirectMail_Base_Message_ToAddress, new()
		{
			public ListContainer() : base()
			{
			}

			/// <summary>
			/// No conditions are added, so the select is not narrowed to one message.
			/// </summary>
			public bool select(bool forRefresh)
			{
				SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(DirectMail_Base_Message_ToAddress.SqlColumnListStatic));
				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
				return sqlSelect(null, colColl, queryCondColl, forRefresh);
			}
		} //end subclass ListContainer

		public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T> where T : DirectMail_Base_Message_ToAddress, new()
		{
			/// <summary>
			/// Concrete handlers supply the column list and the two table names that
			/// getCount_uniqueOutBoundAddresses resolves into table identifiers.
			/// </summary>
			public abstract List<SqlColumn> SqlColumnList
			{
				get;
			} //end property SqlColumnList

			public abstract string TableName_Message { get; }
			public abstract string TableName_Message_ToAddress { get; }

			public ObjSqlHandler() : base()
			{
			}

			/// <summary>
			/// A null or empty list returns true with no work. A null message, or one without an
			/// id, records an error and returns false. Otherwise one update per source table found
			/// in the list sets complete to true.
			/// </summary>
			public bool update_complete_true<U>(U message, List<T> list, ThreadWrapper bwWrap, ref NORMETOErrorTracker errorTracker) where U : DirectMail_Base_Message, new()
			{
				if (!ValneVo.NotNullOrEmpty(list)) return true;
				System.Text.StringBuilder sb_et = null;
				if (message == null)
				{
					sb_et = new System.Text.StringBuilder();
					sb_et.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr()).Append("message == null");
					NORMETOErrorTracker.addStr(ref errorTracker, sb_et.ToString());
					return false;
				}
				if (!message.id.HasValue)
				{
					sb_et = new System.Text.StringBuilder();
					sb_et.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr()).Append("message.id == null");
					NORMETOErrorTracker.addStr(ref errorTracker, sb_et.ToString());
					return false;
				}

				SqlQueryConditionCollection queryCondColl_set = new SqlQueryConditionCollection();
				SqlColumn col = null;
				// The SET part of the update is a single condition, complete = true.
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("complete"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl_set.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));
				SqlColumn col_message_tableNumber = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
				SqlColumn col_message_id = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), SqlColumnListStatic, SqlColumn.CompareName());

				List<long> sourceTableList = null;
				// Collects the items' source table numbers into a sorted list; if none are
				// collected, the method returns false without recording an error.
				foreach (T s in list) ValneVo.InsertIntoSortedList(ref sourceTableList, s.sourceTableNumber, null, NORMETOLong.CompareNormal(), false, -(1), bwWrap);
				if (!ValneVo.NotNullOrEmpty(sourceTableList)) return false;
				// A sorted copy is searched so that the caller's list keeps its order; the search
				// uses the same CompareSourceTable comparer the copy was sorted with.
				List<T> list_cl = ValneVo.getNewList(list);
				ValneVo.Sort(ref list_cl, CompareSourceTable(), bwWrap);
				foreach (long st in sourceTableList)
				{
					T obj = new T();
					obj.sourceTableNumber = st;
					// A probe object carrying only the table number finds that table's items;
					// finding none counts as an error.
					List<T> matchingList = ValneVo.SearchList_GetAllMatching(obj, list_cl, CompareSourceTable(), bwWrap);
					if (!ValneVo.NotNullOrEmpty(matchingList))
					{
						sb_et = new System.Text.StringBuilder();
						sb_et.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr()).Append("matchingList is null or empty");
						NORMETOErrorTracker.addStr(ref errorTracker, sb_et.ToString());
						return false;
					}
					SqlQueryConditionCollection queryCondColl_where2 = new SqlQueryConditionCollection();
					// The WHERE part forces the primary index and filters on the message's own
					// table number and id rather than any item's, so the list only decides which
					// tables are updated. For example, items from tables 5 and 7 give two updates,
					// each for the same message.
					queryCondColl_where2.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.ForceIndex, MeldeVo.GetEnumDescription(Indexes.Primary)));
					queryCondColl_where2.setColumn(new SqlQueryCondition(new SqlColumnValue(col_message_tableNumber, message.sourceTableNumber)));
					queryCondColl_where2.setColumn(new SqlQueryCondition(new SqlColumnValue(col_message_id, message.id.Value)));
					// update targets table st. The first failure stops the loop, and updates
					// already made to earlier tables are not undone here.
					if (!update(st, queryCondColl_set, queryCondColl_where2))
					{
						sb_et = new System.Text.StringBuilder();
						sb_et.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr()).Append("failed to update Message ToAddress row(s) as complete");
						NORMETOErrorTracker.addStr(ref errorTracker, sb_et.ToString());
						return false;
					}
				}
				return true;
			}

			public long getCount_uniqueOutBoundAddresses(DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap)
			{
				// The to-address tables get alias a and the message tables get b0, b1 and so on in
				// list order, so every join in a query has its own alias.
				List<SqlTableIdentifier> outerTableList = SqlHandler.getTableIdentifiers(TableName_Message_ToAddress);
				foreach (SqlTableIdentifier id in outerTableList) id.alias = "a";
				List<SqlTableIdentifier> tableList = SqlHandler.getTableIdentifiers(TableName_Message);
				for (int i = 0; i < tableList.Count; i++)
				{
					SqlTableIdentifier id = tableList[i];
					id.alias = "b" + i;
				}

				System.Text.StringBuilder sb_q = null;
				long countTotal = 0;
				// One query runs per to-address table, and the per-table counts are added
				// together. An address found in two to-address tables is therefore counted once in
				// each.
				foreach (SqlTableIdentifier tableId in outerTableList)
				{
					sb_q = new System.Text.StringBuilder();
					SqlColumnCollection colColl = new SqlColumnCollection();
					// The column collection declares the single result column as Int32, and that
					// is how the count is read back.
					colColl.setColumn(new SqlColumn("count(distinct(lower(" + tableId.alias + ".to_address)))", SqlColumn.DataType.Int32));
					colColl.namespaceStr = tableId.alias;
					sb_q.Append("select count(distinct(lower(").Append(tableId.alias).Append(".to_address)))");
					sb_q.Append(" from ").Append(tableId.getTableNameRaw()).Append(" as ").Append(tableId.alias);
					foreach (SqlTableIdentifier id in tableList)
					{
						// Each message table is left-joined on message id, and only rows that are
						// not drafts, are sent, are complete and have originating_application 0
						// match.
						sb_q.Append(" left join ").Append(id.getTableNameRaw()).Append(" as ").Append(id.alias).Append(" on (");
						sb_q.Append(id.alias).Append(".id = ").Append(tableId.alias).Append(".message_id");
						sb_q.Append(" and ").Append(id.alias).Append(".originating_application = ").Append(0);
						sb_q.Append(" and ").Append(id.alias).Append(".is_draft = ").Append(DataBean.validateBool(false));
						sb_q.Append(" and ").Append(id.alias).Append(".is_sent = ").Append(DataBean.validateBool(true));
						sb_q.Append(" and ").Append(id.alias).Append(".complete = 1");
						// Both date bounds are inclusive and optional; with neither given, the
						// date does not limit the join.
						if (startDate.HasValue) sb_q.Append(" and ").Append(id.alias).Append(".date >= ").Append(DataBean.validateDateTime(startDate.Value));
						if (endDate.HasValue) sb_q.Append(" and ").Append(id.alias).Append(".date <= ").Append(DataBean.validateDateTime(endDate.Value));
						sb_q.Append(")");
					}
					sb_q.Append(" where");
					bool hasPrev = false;
					if (hasPrev) sb_q.Append(" and");
					// Only to-address rows marked complete are counted.
					sb_q.Append(" ").Append(tableId.alias).Append(".complete = 1");
					hasPrev = true;
					// The parenthesised group keeps a row only if at least one message-table join
					// matched.
					sb_q.Append(" and (");
					for (int i = 0; i < tableList.Count; i++)
					{
						SqlTableIdentifier id = tableList[i];
						if (i > 0) sb_q.Append(" or");
						sb_q.Append("").Append(id.alias).Append(".id is not null");
						hasPrev = true;
					}
					sb_q.Append(")");
					SqlQueryOutput output = select(tableId, colColl, sb_q.ToString(), bwWrap);
					// A null output or a row collection that is not ready is skipped and adds
					// nothing to the total.
					if (output == null || output.rowValColl == null || !output.rowValColl.ready()) continue;
					// Reads the first column of the first row, unboxed as int, and adds it to the
					// long total.
					countTotal += (int)output.rowValColl.rowValueList[0].colValueList[0].value;
				}
				return countTotal;
			} //end getCount_uniqueOutBoundAddresses()
		} //end subclass ObjSqlHandler

		/// <summary>
		/// Primary is forced in the WHERE part of update_complete_true, and Index_1 is forced on
		/// selects in getDerivedSqlValues.
		/// </summary>
		public enum Indexes
		{
			[System.ComponentModel.Description("primary")]
			Primary = 0,
			[System.ComponentModel.Description("Index_1")]
			Index_1 = 1
		}
	} //end class DirectMail_Base_Message_ToAddress
} //end namespace normeto.libs.DirectMail_Base
