/*
 * Maps rows of the update_group_member table to objects and builds the SQL to read, change and
 * delete them. UpdateGroupMember holds one row's own fields on top of the NORMETOObject base
 * fields. It exposes a shared, name-sorted column list that every query in the file resolves
 * column names against. ListContainer turns filter arguments into conditions and loads matching
 * rows through sqlSelect, while ObjectSqlHandler issues bulk updates and deletes keyed on a group
 * or a gartelixId. Each constructor picks the database from the application config with the same
 * rules, and the override methods convert between fields and column values for the base class.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;

namespace normeto.libs.Update
{
	/// <summary>
	/// One row of update_group_member. It links a gartelixId to a group identified by group table
	/// number and group id, per app type.
	/// </summary>
	[Serializable()]
	public class UpdateGroupMember : NORMETOObject
	{
		/// <summary>
		/// Built once, on the first read of SqlColumnListStatic, and then shared by every instance,
		/// container and handler in this file.
		/// </summary>
		[NonSerialized]
		[XmlIgnore()]
		static List<SqlColumn> sqlColumnList;
		/// <summary>
		/// Becomes true only after the list is filled and sorted, so a reader that sees true never
		/// gets a half-built list.
		/// </summary>
		[NonSerialized][XmlIgnore()] static bool sqlColumnList_isInit = false;
		[NonSerialized][XmlIgnore()] static readonly object sqlColumnList_lockObj = new object();
		/// <summary>
		/// These fields map to the app_type, group_table_number, group_id, gartelix_id and active
		/// columns added in SqlColumnListStatic.
		/// </summary>
		[XmlIgnore()] public RensaFen.Application appType;
		[XmlIgnore()] public long? groupTableNumber;
		[XmlIgnore()] public long? groupId;
		[XmlIgnore()] public int? gartelixId;
		[XmlIgnore()] public bool? active;


		//********************************************
		// properties
		//********************************************

		public override string TableName
		{
			get
			{
				return ("update_group_member");
			}
		}

		[XmlIgnore()]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				// The flag is checked outside the lock so that reads after initialization take no
				// lock. It is checked again inside the lock so that two racing threads build the
				// list only once.
				if (!sqlColumnList_isInit)
				{
					lock (sqlColumnList_lockObj)
					{
						if (!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							// The base columns come first. The id, created_datetime and
							// insert_guid columns looked up later in this file are not among the
							// five added below, so they are expected to come from this base list.
							sqlColumnList.AddRange(SqlColumnBaseListStatic);
							sqlColumnList.AddRange(new List<SqlColumn>(new[]
										{
											new SqlColumn("app_type", SqlColumn.DataType.Int32)
											, new SqlColumn("group_table_number", SqlColumn.DataType.Int64)
											, new SqlColumn("group_id", SqlColumn.DataType.Int64)
											, new SqlColumn("gartelix_id", SqlColumn.DataType.Int32)
											, new SqlColumn("active", SqlColumn.DataType.Bool)
										}));
							// The list is sorted with SqlColumn.CompareName, the same comparer
							// that every SearchList_GetFirstMatching lookup in this file passes
							// when it finds a column by name.
							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

							// Set last, after the sort, so a thread that skips the lock on the
							// outer check sees a finished list.
							sqlColumnList_isInit = true;
						}
					}
				}
				// Callers get the shared list itself; the select methods pass it through
				// ValneVo.getNewList before wrapping it in a SqlColumnCollection.
				return sqlColumnList;
			}
		}
		[XmlIgnore()]
		public override List<SqlColumn> SqlColumnList
		{
			get
			{
				return SqlColumnListStatic;
			}
		}

		/// <summary>
		/// Each is null until the matching static Compare method below is first called, and is
		/// reused after that.
		/// </summary>
		[NonSerialized][XmlIgnore()] static IComparer<UpdateGroupMember> GartelixIdComparer = null;
		[NonSerialized][XmlIgnore()] static IComparer<UpdateGroupMember> GroupIdComparer = null;
		[NonSerialized][XmlIgnore()] static IComparer<UpdateGroupMember> GroupTableNumberComparer = null;
		[NonSerialized][XmlIgnore()] static IComparer<UpdateGroupMember> GroupTableNumberAndIdComparer = null;


		//********************************************
		// constructors/destructors
		//********************************************

		// default constructor
		public UpdateGroupMember()
			: base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal)
		{
			// The base call selects the web PatientPortal database. Exclusive local simulation is
			// tested first, so it wins over the HIE flag and switches to the local database with
			// no external DB. Otherwise the HIE flag moves to the web HieDB, and with neither
			// setting the base choice stays.
			if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
			{
				dbLoc = RensaFen.DatabaseLocation.Local;
				externalDb = null;
			}
			else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
			{
				dbLoc = RensaFen.DatabaseLocation.Web;
				externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
			}
		}
		// constructor which sets database specific parameters
		public UpdateGroupMember(RensaFen.DatabaseLocation dbLoc
			, NORMETO_SSH_DB.ExternalDB? externalDb) : base(dbLoc, externalDb)
		{
		}


		//********************************************
		// class classes
		//********************************************

		public class ListContainer : NORMETOObjectListContainer<UpdateGroupMember>
		{
			/// <summary>
			/// Same config rules as the UpdateGroupMember default constructor; the three copies
			/// must stay in step so that objects, lists and handlers all reach the same database.
			/// </summary>
			public ListContainer()
				: base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
			{
				if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
				{
					dbLoc = RensaFen.DatabaseLocation.Local;
					externalDb = null;
				}
				else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
				{
					dbLoc = RensaFen.DatabaseLocation.Web;
					externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
				}
			}
			// constructor which sets database specific parameters
			public ListContainer(RensaFen.DatabaseLocation dbLoc
				, NORMETO_SSH_DB.ExternalDB? externalDb)
				: base(dbLoc, externalDb, null)
			{
			}


			/// <summary>
			/// Returns null for a null or empty list. Members without a gartelixId are skipped, so
			/// if every member lacks one, newList is never created and null is returned.
			/// </summary>
			public List<int> getCpmidList()
			{
				if (!ValneVo.NotNullOrEmpty(list))
					return null;

				List<int> newList = null;
				foreach (var obj in list)
				{
					if (obj.gartelixId == null)
						continue;
					// For members with gartelixId 7, null and 3, the null one is skipped and
					// newList ends up holding 3 and 7 in the order given by
					// NORMETOInt.CompareNormal(). newList is passed by ref starting as null, so
					// the first insert creates it.
					ValneVo.InsertIntoSortedList(ref newList, obj.gartelixId.Value, NORMETOInt.CompareNormal(), false);
				}

				return newList;
			}

			public bool select(long? id
				, long? groupTableNumber
				, long? groupId
				, int? gartelixId
				, bool? active
				, ThreadWrapper bwWrap = null)
			{
				// A single id is wrapped in a one-element list. A null id passes null, which means
				// no gartelixId filter.
				return select(id, groupTableNumber, groupId, (gartelixId != null ? new List<int>(new[] { gartelixId.Value }) : null), active, bwWrap);
			}
			/// <summary>
			/// Each null argument drops its condition, and an empty or null gartelixIdList does
			/// too. With every argument null, no condition is added at all.
			/// </summary>
			public bool select(long? id
				, long? groupTableNumber
				, long? groupId
				, List<int> gartelixIdList
				, bool? active
				, ThreadWrapper bwWrap = null)
			{
				// All columns of the table are selected.
				var colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));

				// Each non-null argument below adds one equality condition to this collection; for
				// example, select(null, 4, 12, null, true) filters on group_table_number 4,
				// group_id 12 and active true.
				var queryCondColl = new SqlQueryConditionCollection();

				SqlColumn col = null;

				if (id != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id.Value)));
				}
				if (groupTableNumber != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupTableNumber.Value)));
				}
				if (groupId != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupId.Value)));
				}
				if (ValneVo.NotNullOrEmpty(gartelixIdList))
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
					// The ids become a list of objects so they can form a single value for the In
					// operator; for ids 3 and 7 the condition matches gartelix_id 3 or 7.
					var objList = ListUtil.convertListToListOfObject<object>(gartelixIdList);
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, objList), SqlQueryCondition.Operator.In));
				}
				if (active != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active.Value)));
				}

				return sqlSelect(null, colColl, queryCondColl, false, bwWrap);
			}

			/// <summary>
			/// Picks the most recent active member for one app type and gartelixId. Rows are
			/// ordered by created_datetime descending, so the first row returned is the newest.
			/// </summary>
			public bool select(RensaFen.Application appType
				, int gartelixId
				, DateTime? createdDT
				, ThreadWrapper bwWrap = null)
			{
				var colColl = new SqlColumnCollection(ValneVo.getNewList(SqlColumnListStatic));

				var queryCondColl = new SqlQueryConditionCollection();
				SqlColumn col = null;
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
				// app_type and gartelix_id are always filtered, because these two parameters
				// cannot be null.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));
				if (createdDT != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
					// LessThan is strict. With createdDT at 10:00, a row created at 09:59 can
					// match but one created exactly at 10:00 cannot, so passing a row's own
					// created time finds the newest active row created before it.
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, createdDT.Value), SqlQueryCondition.Operator.LessThan));
				}
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"), SqlColumnListStatic, SqlColumn.CompareName());
				// Only active rows are considered; no argument can change this.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, true)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnListStatic, SqlColumn.CompareName());
				// The order-by goes into the same collection as the filters, and "desc" puts the
				// latest created_datetime first.
				queryCondColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy
					, new List<SqlColumn>(new[]
						{
							col
						}), "desc"));

				return sqlSelect(null, colColl, queryCondColl, true, 1, false, bwWrap);
			}
		}


		//********************************************
		// containers and their public methods/fields
		//********************************************

		public class ObjectSqlHandler : NORMETOObjectSqlHandler<UpdateGroupMember>
		{
			/// <summary>
			/// Same config rules as the UpdateGroupMember default constructor.
			/// </summary>
			public ObjectSqlHandler()
				: base(RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal, null)
			{
				if (RensaFen.getAppInfo().Config.Equals(RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation))
				{
					dbLoc = RensaFen.DatabaseLocation.Local;
					externalDb = null;
				}
				else if (RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables)
				{
					dbLoc = RensaFen.DatabaseLocation.Web;
					externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
				}
			}
			// constructor which sets database specific parameters
			public ObjectSqlHandler(RensaFen.DatabaseLocation dbLoc
				, NORMETO_SSH_DB.ExternalDB? externalDb)
				: base(dbLoc, externalDb, null)
			{
			}


			/// <summary>
			/// Sets app_type on every row of one group, identified by group table number and group
			/// id, whatever the row's gartelix_id or active value.
			/// </summary>
			public bool updateAppType(long updateGroup_sourceTableNumber, long updateGroup_id, RensaFen.Application appType)
			{
				// Despite its name, this collection carries the value to set, while queryCondColl
				// below carries the row filter passed to update.
				var colColl = new SqlQueryConditionCollection();
				SqlColumn col = null;

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
				colColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
			
				var queryCondColl = new SqlQueryConditionCollection();

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, updateGroup_sourceTableNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, updateGroup_id)));

				return update(null, colColl, queryCondColl);
			}

			/// <summary>
			/// Deletes the rows for the given gartelixId. With a null appType no app_type condition
			/// is added, so rows of every app type for that id are removed; rowsAffected is filled
			/// by the base delete.
			/// </summary>
			public bool deleteWithCpmid(RensaFen.Application? appType, int cpmid, out int rowsAffected)
			{
				var queryCondColl = new SqlQueryConditionCollection();
				SqlColumn col = null;
				if (appType != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType.Value)));
				}
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, cpmid)));

				return this.delete(null, queryCondColl, out rowsAffected);
			}
		}


		public class ComparerClasses
		{
			/// <summary>
			/// Orders members by gartelixId using NORMETOInt.CompareNormal().
			/// </summary>
			public class CompareGartelixId : IComparer<UpdateGroupMember>
			{
				public int Compare(UpdateGroupMember a, UpdateGroupMember b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(UpdateGroupMember a, UpdateGroupMember b)
				{
					// The result is the CompareNormal value passed through unchanged.
					int result;

					// Both gartelixId values must be set, because .Value on a null field throws
					// InvalidOperationException. A null member throws as well. The other comparers
					// have the same rule for their fields.
					result = NORMETOInt.CompareNormal().Compare(a.gartelixId.Value, b.gartelixId.Value);

					return result;
				}
			}
			public class CompareGroupId : IComparer<UpdateGroupMember>
			{
				public int Compare(UpdateGroupMember a, UpdateGroupMember b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(UpdateGroupMember a, UpdateGroupMember b)
				{
					int result;

					result = NORMETOLong.CompareNormal().Compare(a.groupId.Value, b.groupId.Value);

					return result;
				}
			}
			public class CompareGroupTableNumber : IComparer<UpdateGroupMember>
			{
				public int Compare(UpdateGroupMember a, UpdateGroupMember b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(UpdateGroupMember a, UpdateGroupMember b)
				{
					int result;

					result = NORMETOLong.CompareNormal().Compare(a.groupTableNumber.Value, b.groupTableNumber.Value);

					return result;
				}
			}
			/// <summary>
			/// Orders by group table number first and uses group id only to break a tie; for
			/// example, (2, 1) and (2, 5) tie on table number 2 and are then decided by group id 1
			/// against 5.
			/// </summary>
			public class CompareGroupTableNumberAndId : IComparer<UpdateGroupMember>
			{
				public int Compare(UpdateGroupMember a, UpdateGroupMember b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(UpdateGroupMember a, UpdateGroupMember b)
				{
					int result;

					int c;

					c = CompareGroupTableNumber.CompareStatic(a, b);
					if (c != 0)
						return c;
					c = CompareGroupId.CompareStatic(a, b);
					if (c != 0)
						return c;

					// Reached only when both comparisons returned 0, so the result is 0 and the
					// two members belong to the same group.
					result = c;
					return result;
				}
			}
		}


		//********************************************
		// public methods
		//********************************************

		public override string ToString()
		{
			// For id 5 in source table 2, group 3-8, gartelixId 42 and active unset, the output is
			// normeto.libs.Update.UpdateGroupMember[id(2-5), group(3-8), gartelixId(42)].
			var strb = new StringBuilder();

			strb.Append("normeto.libs.Update.UpdateGroupMember[");
			if (id != null)
				strb.Append("id(").Append(sourceTableNumber).Append("-").Append(id.Value.ToString()).Append(")");
			// The group part is written only when both its table number and its id are set.
			if (groupTableNumber != null && groupId != null)
			{
				if (strb.Length > 0) strb.Append(", ");
				strb.Append("group(").Append(groupTableNumber.Value).Append("-").Append(groupId.Value).Append(")");
			}
			if (gartelixId != null)
			{
				if (strb.Length > 0) strb.Append(", ");
				strb.Append("gartelixId(").Append(gartelixId.Value).Append(")");
			}
			if (active != null)
			{
				if (strb.Length > 0) strb.Append(", ");
				strb.Append("active(").Append(active.Value).Append(")");
			}
			strb.Append("]");

			return strb.ToString();
		}

		public sealed override void Copy(NORMETOObject source)
		{
			// A null source, or a source of another type, is ignored without an error and leaves
			// this object unchanged.
			if (source == null || (source as UpdateGroupMember) == null)
				return;
			// The one-argument form always copies the id and never makes a partial clone.
			Copy((UpdateGroupMember)source, true, false);
		}
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null || (source as UpdateGroupMember) == null)
				return;
			Copy((UpdateGroupMember)source, copyId, partialClone);
		}
		public virtual void Copy(UpdateGroupMember source, bool copyId, bool partialClone)
		{
			if (source == null)
				return;

			appType = source.appType;
			groupTableNumber = source.groupTableNumber;
			groupId = source.groupId;
			gartelixId = source.gartelixId;
			active = source.active;

			// call this after any reference fields changed above because there may
			// be field changes based on them
			BaseCopy(source, copyId, partialClone);
		}
		public override int GetHashCode()
		{
			// Only base fields feed the hash; the five fields compared in Equals do not change it.
			return BaseGetHashCode();
		}
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (!(obj is UpdateGroupMember))
				return false;
			return Equals((UpdateGroupMember)obj);
		}

		public bool Equals(UpdateGroupMember other)
		{
			if (other == null)
				return false;
			return Equals(this, other);
		}

		public static bool Equals(UpdateGroupMember a, UpdateGroupMember b)
		{
			// Two nulls are equal and a single null is not. After that the five own fields are
			// compared in turn, two null nullables counting as equal, before the base comparison.
			if (a == null && b == null)
				return true;
			else if (a == null && b != null || a != null && b == null)
				return false;
			else if (!Equals(a.appType, b.appType))
				return false;
			else if (!Equals(a.groupTableNumber, b.groupTableNumber))
				return false;
			else if (!Equals(a.groupId, b.groupId))
				return false;
			else if (!Equals(a.gartelixId, b.gartelixId))
				return false;
			else if (!Equals(a.active, b.active))
				return false;

			// All five own fields matched, so the base fields decide the result.
			return NORMETOObject.Equals(a, b);
		}


		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch(col.name)
			{
				case "app_type":
					// A value that is not a boxed int, null for example, falls back to
					// PatientPortal instead of throwing.
					appType = (colVal.value is int) ? (RensaFen.Application) (int) colVal.value : RensaFen.Application.PatientPortal;
					break;
				case "group_table_number":
					// These unboxing casts accept null or a boxed value of exactly the target
					// type; a boxed int here would throw InvalidCastException.
					groupTableNumber = (long?) colVal.value;
					break;
				case "group_id":
					groupId = (long?) colVal.value;
					break;
				case "gartelix_id":
					gartelixId = (int?) colVal.value;
					break;
				case "active":
					active = (bool?) colVal.value;
					break;

				default:
					// Any column this class does not own, such as id, is handed to the base class.
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		}
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType
			, ref SqlQueryConditionCollection queryCondColl
			, bool forceAll
			, bool idNotIncluded)
		{
			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			// The four key columns go in for inserts, for updates, and for selects without an id;
			// a select that includes the id adds none of them.
			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded)
				|| sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
				|| sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				SqlColumn col = null;
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"), SqlColumnList, SqlColumn.CompareName());
				// Null group or gartelix fields are passed as null values rather than being
				// skipped.
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupTableNumber)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupId)));
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));
			}
			// active is written only on insert and update, so a select without an id matches a row
			// whatever its active value.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
				|| sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				SqlColumn col = null;
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("active"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, active)));
			}


		}

		/// <summary>
		/// Builds a query that returns only the id column of the row matching this object's app
		/// type, group, gartelixId and sqlInsertGuid. Both ref arguments are replaced with new
		/// collections, not extended.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			SqlColumn col;

			colColl = new SqlColumnCollection();
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(col);

			condColl = new SqlQueryConditionCollection();
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("app_type"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)appType)));
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_table_number"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupTableNumber)));
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("group_id"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, groupId)));
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));

			// The insert_guid condition tells apart rows that share the same four key values.
			col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, sqlInsertGuid)));
		}

		/// <summary>
		/// Creates one shared comparer on the first call and returns that same instance afterwards;
		/// the three methods below work the same way.
		/// </summary>
		public static IComparer<UpdateGroupMember> CompareGartelixId()
		{
			if (GartelixIdComparer == null)
				GartelixIdComparer = new ComparerClasses.CompareGartelixId();
			return GartelixIdComparer;
		}
		public static IComparer<UpdateGroupMember> CompareGroupId()
		{
			if (GroupIdComparer == null)
				GroupIdComparer = new ComparerClasses.CompareGroupId();
			return GroupIdComparer;
		}
		public static IComparer<UpdateGroupMember> CompareGroupTableNumber()
		{
			if (GroupTableNumberComparer == null)
				GroupTableNumberComparer = new ComparerClasses.CompareGroupTableNumber();
			return GroupTableNumberComparer;
		}
		public static IComparer<UpdateGroupMember> CompareGroupTableNumberAndId()
		{
			if (GroupTableNumberAndIdComparer == null)
				GroupTableNumberAndIdComparer = new ComparerClasses.CompareGroupTableNumberAndId();
			return GroupTableNumberAndIdComparer;
		}
	}
}
