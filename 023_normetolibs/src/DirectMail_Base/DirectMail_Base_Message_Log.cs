/*
 * Maps a log row tied to a message onto the NORMETOObject persistence base. It holds the message's
 * table number, the message id and the log text, and copies and compares them. It also describes
 * its columns to the SQL layer. A lazily built, name-sorted static column list is shared by every
 * instance and is the list that name lookups in getDerivedSqlValues and ListContainer.select
 * search. Rows read from SQL arrive through setMemberFromSqlValue. ListContainer.select loads the
 * rows for one message by its table number and id.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.DirectMail_Base
{
	/// <summary>
	/// Abstract, so instances come from concrete subclasses; the nested ListContainer and
	/// ObjSqlHandler take such a subclass as T.
	/// </summary>
	[Serializable]
	public abstract class DirectMail_Base_Message_Log : NORMETOObject
	{
		/// <summary>
		/// These fields are left out of XML serialization but still take part in the binary
		/// serialization that [Serializable] allows; the nullable ids stay null until set.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.Int64? message_tableNumber;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.Int64? message_id;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public System.String log_message;

		/// <summary>
		/// Double-checked flag for SqlColumnListStatic: it is read once without the lock and again
		/// inside it, and it is set only after the list is filled and sorted.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		static bool sqlColumnList_isInit = false;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;

		public DirectMail_Base_Message_Log() : base()
		{
		}

		/// <summary>
		/// empid and acctid are not declared in this class, so these assignments set inherited
		/// members.
		/// </summary>
		public DirectMail_Base_Message_Log(
			System.Int64? message_tableNumber,
			System.Int64? message_id,
			System.Int32 empid,
			System.Int32 acctid,
			System.String log_message
		) : base()
		{
			this.message_tableNumber = message_tableNumber;
			this.message_id = message_id;
			this.empid = empid;
			this.acctid = acctid;
			this.log_message = log_message;
		}

		/// <summary>
		/// A null source or one of another type is ignored without error; otherwise this copies
		/// with copyId true and partialClone false.
		/// </summary>
		public override void Copy(NORMETOObject source)
		{
			if(source == null || !(source is DirectMail_Base_Message_Log)) return;
			Copy((DirectMail_Base_Message_Log)source,true,false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if(source == null || !(source is DirectMail_Base_Message_Log)) return;
			Copy((DirectMail_Base_Message_Log)source,copyId,partialClone);
		}

		/// <summary>
		/// The three own fields are copied first, then BaseCopy handles inherited state with the
		/// caller's flags.
		/// </summary>
		public virtual void Copy(DirectMail_Base_Message_Log source, bool copyId, bool partialClone)
		{
			if(source == null) return;
			message_tableNumber = source.message_tableNumber;
			message_id = source.message_id;
			log_message = source.log_message;
			BaseCopy(source,copyId,partialClone);
		}

		/// <summary>
		/// The hash comes only from inherited state; Equals also requires NORMETOObject.Equals, so
		/// objects equal here are equal in base terms as well.
		/// </summary>
		public override int GetHashCode()
		{
			return BaseGetHashCode();
		}

		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is DirectMail_Base_Message_Log)) return false;
			return Equals((DirectMail_Base_Message_Log)obj);
		}

		public bool Equals(DirectMail_Base_Message_Log other)
		{
			if(other == null) return false;
			return Equals(this,other);
		}

		/// <summary>
		/// Two nulls are equal and one null is unequal; object.Equals compares the nullable ids by
		/// value, so null against null passes, and the base comparison runs last.
		/// </summary>
		public static bool Equals(DirectMail_Base_Message_Log a, DirectMail_Base_Message_Log b)
		{
			if(a == null && b == null) return true;
			if(a == null && b != null || (a != null && b == null)) return false;
			if(!object.Equals(a.message_tableNumber, b.message_tableNumber)) return false;
			if(!object.Equals(a.message_id, b.message_id)) return false;
			if(!object.Equals(a.log_message, b.log_message)) return false;
			return NORMETOObject.Equals(a,b);
		}

		/// <summary>
		/// Built once under the lock, sorted by name with CompareName, and the same instance is
		/// returned to every caller; ListContainer.select passes it through ValneVo.getNewList
		/// before use.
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
							// id and created_datetime have no field here; setMemberFromSqlValue
							// hands them to the base.
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("id", SqlColumn.DataType.Int64),
								new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
								new SqlColumn("message_table_number", SqlColumn.DataType.Int64),
								new SqlColumn("message_id", SqlColumn.DataType.Int64),
								new SqlColumn("empid", SqlColumn.DataType.Int32),
								new SqlColumn("acctid", SqlColumn.DataType.Int32),
								new SqlColumn("log_message", SqlColumn.DataType.String)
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
		/// Identity is two Id entries: the inherited source table number, then the inherited id.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public override List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				List<NORMETOObjectIdentifier> result = new List<NORMETOObjectIdentifier>();
				result.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
				result.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
				return result;
			}
		} //end property IdListDerived

		/// <summary>
		/// Only the three own columns are handled here; the casts unbox directly, so a boxed value
		/// of another type or a null for the Int64 columns throws.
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
				case "log_message":
					log_message = (System.String)colVal.value;
					break;
				default:
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		} //end setMemberFromSqlValue()

		/// <summary>
		/// A null collection is replaced with a new one and returned through ref; only Select and
		/// Insert add conditions, and other action types leave the collection as it was.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			if(queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			SqlColumn col = null;

			// Five columns are added; id and created_datetime are not among them.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
			{
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, empid)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("log_message"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, log_message)));
			}
		} //end getDerivedSqlValues()

		/// <summary>
		/// Returns false whatever id holds.
		/// </summary>
		protected override bool primaryKeyIsSet()
		{
			return false;
		}

		public abstract class ListContainer<T> : NORMETOObjectListContainer<T> where T : DirectMail_Base_Message_Log, new()
		{
			public ListContainer() : base()
			{
			}

			/// <summary>
			/// Requests every column in the static list, limits rows to the given message table
			/// number and id, and passes forRefresh as false to sqlSelect.
			/// </summary>
			public bool select(long message_tableNumber, long message_id)
			{
				SqlColumn col = null;
				SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(DirectMail_Base_Message_Log.SqlColumnListStatic));
				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_table_number"), DirectMail_Base_Message_Log.SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_tableNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("message_id"), DirectMail_Base_Message_Log.SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, message_id)));
				return sqlSelect(null, colColl, queryCondColl, false);
			}
		} //end subclass ListContainer

		public abstract class ObjSqlHandler<T> : NORMETOObjectSqlHandler<T> where T : DirectMail_Base_Message_Log, new()
		{
			public ObjSqlHandler() : base()
			{
			}
		} //end subclass ObjSqlHandler

		/// <summary>
		/// The Description text is the index name that MeldeVo.GetEnumDescription returns.
		/// </summary>
		public enum Indexes
		{
			[System.ComponentModel.Description("primary")]
			Primary = 0,
			[System.ComponentModel.Description("Index_1")]
			Index_1 = 1
		}
	} //end class DirectMail_Base_Message_Log
} //end namespace normeto.libs.DirectMail_Base
