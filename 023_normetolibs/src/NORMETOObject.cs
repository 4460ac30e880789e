/*
 * Maps objects to rows of a MySQL-backed table and back, as an abstract base that persisted
 * classes extend with their own table name, column list and column setters. Reads go through
 * sqlSelect, which fills condition collections from getBaseSqlValues and getDerivedSqlValues, runs
 * the statement through SqlHandler and loads the single row with getFromRowVal, restoring XML-held
 * members before plain column values. Writes go through sqlInsert, sqlInsertMultiple, sqlUpdate
 * and sqlDelete, which stamp created and modified times, generate an insert guid, serialize the
 * object into its xml column and record audit logs for types implementing I_AuditLog_Data. The
 * pair of sourceTableNumber and id is the identity that copying, equality, string forms and
 * comparers read, and cached IComparer instances order objects by id, date, account, employee,
 * location and database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Buffers;
using MySql.Data.MySqlClient;
using MySql.Data687.MySqlClient;

using VelteRix;
using static normeto.libs.IxdeLor;


namespace normeto.libs
{
	[Serializable]
	public abstract partial class NORMETOObject : I_ObjectReflection
	{
		#region abstract (non property?) {virt, rewrite}

		/// <summary>
		/// Subclasses copy their own members here. MakeCopy, CopyList and the re-insert path of
		/// sqlUpdate all create a new T and call one of these overloads, so each concrete type must
		/// move every member it needs to survive a copy; BaseCopy handles the members declared in
		/// this class.
		/// </summary>
		public abstract void Copy(NORMETOObject source);
		public abstract void Copy(NORMETOObject source, bool copyId, bool partialClone);

		/// <summary>
		/// Declared abstract so every concrete type supplies its own hash; BaseGetHashCode still
		/// gives access to the identity hash from System.Object.
		/// </summary>
		public abstract override Int32 GetHashCode();

		/// <summary>
		/// Every concrete type must define equality. The instance Equals(NORMETOObject) overload,
		/// and through it the change check in sqlSelect, end here; the static Equals(a, b) compares
		/// the base members and can serve as part of an override.
		/// </summary>
		public abstract override bool Equals(object obj);

		#endregion abstract (non property)

		#region {set get} - properties


		#region override

		#region {abstract} based off of class

		#region basic SQL based getters and setters

		/// <summary>
		/// The table the object is stored in; each persisted class names its own.
		/// </summary>
		public virtual string TableName { get { return null; } }

		/// <summary>
		/// The columns of the object's table; each persisted class lists its own.
		/// </summary>
		[XmlIgnore]
		public virtual List<SqlColumn> SqlColumnList { get { return null; } }

		/// <summary>
		/// Sets the member that stores the given column from its value read from the database.
		/// </summary>
		public virtual void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal) { }

		/// <summary>
		/// The columns and conditions that select this object's id after an insert.
		/// </summary>
		public virtual void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl) { }


		#region virtual (likely to be overridden)


		#region only virtual (not override)

		#region tableName
		/// <summary>
		/// Returns the per-instance customTableName when it is non-empty, otherwise the class's
		/// TableName; the SELECT, INSERT, UPDATE and DELETE builders in this class all take their
		/// table name from here.
		/// </summary>
		public string getTableName()
		{
			if (!String.IsNullOrEmpty(customTableName))
				return customTableName;
			return TableName;
		}
		/// <summary>
		/// When set to a non-empty value, statements built through getTableName target this table
		/// instead of TableName.
		/// </summary>
		[XmlIgnore]
		public string customTableName;	// used to ovverride the default table name when setting
		#endregion tableName

		#endregion only virtual


		#region virtual and override

		#region sql column data structures

		/// <summary>
		/// Shared list of the five columns every persisted table carries, built once under a lock
		/// with double-checked initialization: the flag is tested outside the lock and again
		/// inside, so two threads racing on first use build it only once. The list goes through
		/// ValneVo.Sort with the name comparer before the flag is set, and each call returns a new
		/// List copy, so callers may add or remove entries without altering the shared instance.
		/// </summary>
		[XmlIgnore]
		protected static System.Collections.Generic.List<SqlColumn> SqlColumnBaseListStatic
		{
			get
			{
				if (!sqlColumnBaseList_isInit)
				{
					lock (sqlColumnBaseList_lockObj)
					{
						if (!sqlColumnBaseList_isInit)
						{
							sqlColumnBaseList = new System.Collections.Generic.List<SqlColumn>
							(
								new SqlColumn[]
								{
									new SqlColumn("id", SqlColumn.DataType.Int64),
									new SqlColumn("insert_guid", SqlColumn.DataType.String),
									new SqlColumn("created_datetime", SqlColumn.DataType.DateTime),
									new SqlColumn("last_modified_datetime", SqlColumn.DataType.DateTime),
									new SqlColumn("xml", SqlColumn.DataType.String)
								}
							);
							normeto.opti.utilities.ValneVo.Sort(ref sqlColumnBaseList, SqlColumn.CompareName());

							sqlColumnBaseList_isInit = true;
						}
					}
				}
				return new System.Collections.Generic.List<SqlColumn>(sqlColumnBaseList);
			}
		}
		/// <summary>
		/// Backing store for SqlColumnBaseListStatic; assigned only inside the lock and handed out
		/// only as copies.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.List<SqlColumn> sqlColumnBaseList;
		/// <summary>
		/// Set only after the list has been built and passed through the sort.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private static bool sqlColumnBaseList_isInit = false;
		/// <summary>
		/// Lock target used only by the first-use build of the base column list.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private static readonly object sqlColumnBaseList_lockObj = new object();

		#endregion sql column data structures


		#region database

		/// <summary>
		/// Which database the object's statements run against; defaults to Local, is passed to
		/// every SqlHandler run, is copied by BaseCopy and is compared by the static Equals and
		/// CompareDbLoc.
		/// </summary>
		[XmlIgnore]
		protected normeto.opti.utilities.RensaFen.DatabaseLocation dbLoc = normeto.opti.utilities.RensaFen.DatabaseLocation.Local;	// default value

		[XmlIgnore]
		public normeto.opti.utilities.RensaFen.DatabaseLocation DbLoc
		{
			set
			{
				dbLoc = value;
			}
			get { return dbLoc; }
		}
		/// <summary>
		/// Optional external database selector passed alongside dbLoc to SqlHandler; null by
		/// default, and CompareExternalDb sorts null before any value.
		/// </summary>
		[XmlIgnore]
		protected System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = default(System.Nullable<NORMETO_SSH_DB.ExternalDB>);		// default value
		[XmlIgnore]
		public System.Nullable<NORMETO_SSH_DB.ExternalDB> ExternalDb
		{
			set
			{
				externalDb = value;
			}
			get { return externalDb; }
		}

		#endregion database


		#region row values

		[NonSerialized, XmlIgnore]
		private static readonly object idListLockObj = new object();

		/// <summary>
		/// Always defers to the virtual IdListDerived, so subclasses change the identity list by
		/// overriding that property, not this one.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.List<NORMETOObjectIdentifier> IdList
		{
			get
			{
				return IdListDerived;
			}
		}
		/// <summary>
		/// Builds a new list on every access holding two Id-type identifiers, sourceTableNumber
		/// first and id second. CompareIdentifier walks these entries in order, so the table number
		/// is compared before the row id: table 3 id 10 sorts before table 3 id 12, and any row of
		/// table 2 before any row of table 3.
		/// </summary>
		[XmlIgnore]
		public virtual System.Collections.Generic.List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				System.Collections.Generic.List<NORMETOObjectIdentifier> ret = new System.Collections.Generic.List<NORMETOObjectIdentifier>();

				ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, sourceTableNumber));
				ret.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));

				return ret;
			}
		}


		/// <summary>
		/// Row primary key; null or any value below 1 counts as not yet stored in primaryKeyIsSet
		/// and getBaseSqlValues_id, which makes sqlInsertUpdate insert rather than update.
		/// </summary>
		[XmlIgnore]
		public System.Nullable<System.Int64> id;
		[XmlIgnore]
		public Int32 _acctid;
		/// <summary>
		/// The setter stores the value in _acctid and builds an Acctid identifier for it; Equals,
		/// BaseCopy, setAuditLog and CompareAcctid read the stored int.
		/// </summary>
		[XmlIgnore]
		public int acctid
		{
			set
			{
				_acctid = value;

				System.Collections.Generic.List<NORMETOObjectIdentifier> idList = IdList;
				normeto.opti.utilities.ValneVo.AddValue(ref idList, new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Acctid, _acctid), true);
			}
			get { return _acctid; }
		}
		[XmlIgnore]
		public Int32 _empid;
		[XmlIgnore]
		public int empid
		{
			// Same pattern as acctid for the employee number, read by CompareEmpid and the
			// composite employee comparers.
			set
			{
				_empid = value;

				System.Collections.Generic.List<NORMETOObjectIdentifier> idList = IdList;
				normeto.opti.utilities.ValneVo.AddValue(ref idList, new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Empid, _empid), true);
			}
			get { return _empid; }
		}
		[XmlIgnore]
		public Int32 _locid;
		[XmlIgnore]
		public int locid
		{
			// Same pattern as acctid for the location number, read by CompareLocid and the
			// composite location comparers.
			set
			{
				_locid = value;

				System.Collections.Generic.List<NORMETOObjectIdentifier> idList = IdList;
				normeto.opti.utilities.ValneVo.AddValue(ref idList, new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Locid, _locid), true);
			}
			get { return _locid; }
		}
		[XmlIgnore]
		public System.Nullable<DateTime> _date;
		[XmlIgnore]
		public System.Nullable<DateTime> date
		{
			set
			{
				_date = value;

				System.Collections.Generic.List<NORMETOObjectIdentifier> idList = IdList;
				normeto.opti.utilities.ValneVo.AddValue(ref idList, new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Date, _date), true);

				DateTimeStartEnd.getForDate(_date, out dtse);
			}
			get { return _date; }
		}
		/// <summary>
		/// Start and end derived from date by the date setter; Equals compares it on its own as
		/// well.
		/// </summary>
		[XmlIgnore]
		public DateTimeStartEnd dtse;
		[XmlIgnore]
		public System.Nullable<DateTime> time { get; set; }

		/// <summary>
		/// Filled with the current clock time on insert when still null and read back from
		/// created_datetime; a value already present is kept on insert.
		/// </summary>
		[XmlIgnore]
		public System.Nullable<DateTime> createdDateTime;
		/// <summary>
		/// Overwritten with the current clock time by every insert or update built through
		/// getBaseSqlValues2; sqlSelect uses it to decide whether the stored row was changed later
		/// than this copy.
		/// </summary>
		[XmlIgnore]
		public System.Nullable<DateTime> lastModifiedDateTime;

		/// <summary>
		/// Set on insert when empty to a new Guid without hyphens, which is 32 hex digits; selects
		/// that carry no id condition filter on it when it is set.
		/// </summary>
		[XmlIgnore]
		public string sqlInsertGuid;

		/// <summary>
		/// Result of the last comparison with the stored row: reset to None at the start of each
		/// select and update, Deleted when the select finds no single row, Edited when the stored
		/// row's last modification is later.
		/// </summary>
		[XmlIgnore]
		public OutsideSave outsideSave;

		/// <summary>
		/// XML snapshot of the object, written from serialize() whenever an insert or update
		/// includes an xml column and read from that column on load.
		/// </summary>
		[XmlIgnore]
		public string xml;
		[XmlIgnore]
		public virtual string Xml
		{
			get { return xml; }
			set { xml = value; }
		}

		[NonSerialized, XmlIgnore]
		public System.Collections.Generic.List<NORMETOObject> revisionList;
		/// <summary>
		/// Table number paired with id as the object's identity; set from the row value's
		/// tableNumber on load and from the statement output on insert, with 0 when either gives
		/// none.
		/// </summary>
		[XmlIgnore]
		public long sourceTableNumber;

		/// <summary>
		/// Column values from the last refresh load, merged in through ReplaceMatching;
		/// copyFromRefresh and sqlSelectId_setId read it from a freshly loaded item.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.List<SqlColumnValue> colValNameSortedList;

		/// <summary>
		/// Set to true after a successful single or bulk insert; copied by BaseCopy only together
		/// with the ids.
		/// </summary>
		[XmlIgnore]
		public bool inDatabase;

		[NonSerialized, XmlIgnore]
		public System.Collections.Generic.List<object> containingListContList;

		#endregion row values

		#endregion virtual and override

		#endregion basic SQL based getters and setters

		#endregion virtual

		#endregion {abstract} based off of class

		#endregion override
		
		#endregion {set get} - properties
	}

	public partial class NORMETOObject
	{
		/// <summary>
		/// Parameterless constructor needed for the new() constraint that MakeCopy, CopyList,
		/// sqlSelect and the insert and update paths place on T.
		/// </summary>
		public NORMETOObject() {}
		
		/// <summary>
		/// Chains to the parameterless constructor, then records where the object's statements will
		/// run; externalDb may stay null.
		/// </summary>
		public NORMETOObject(normeto.opti.utilities.RensaFen.DatabaseLocation dbLoc, System.Nullable<NORMETO_SSH_DB.ExternalDB> externalDb = null) : this()
		{
			this.dbLoc = dbLoc;
			this.externalDb = externalDb;
		}

		/// <summary>
		/// Builds the text through the virtual ToString2 so subclasses can append their own fields
		/// after the base ones.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			this.ToString2(ref sb);
			return sb.ToString();
		}
		/// <summary>
		/// Appends "tn:" with the table and ",id:" with the id only when id is above 0, then
		/// "date:" with the date as 14 digits in yyyyMMddHHmmss, putting a comma first only when
		/// something precedes it. Table 3 with id 42 and no date gives "tn:3,id:42"; a null id with
		/// a date gives just "date:" and the digits.
		/// </summary>
		public virtual void ToString2(ref StringBuilder sb)
		{
			if (id.HasValue && (id.Value > 0))
				sb.Append("tn:" + sourceTableNumber.ToString() + ",id:" + id.Value.ToString());

			if (date.HasValue)
			{
				if (sb.Length > 0)
					sb.Append(",");
				sb.Append("date:" + date.Value.ToString("yyyyMMddHHmmss"));
			}
		}

		/// <summary>
		/// Returns null for a null source or one whose runtime type is not T instead of throwing;
		/// otherwise delegates to the instance MakeCopy.
		/// </summary>
		public static T MakeCopy<T>(NORMETOObject source, bool copyId = true, bool partialClone = true) where T : NORMETOObject, new()
		{
			if (source == null || !(source is T))
				return null;

			return source.MakeCopy<T>(copyId, partialClone);
		}
		/// <summary>
		/// Same as MakeCopy&lt;T&gt;(true, true): the copy keeps the source's id and table number.
		/// </summary>
		public T MakeCopy<T>() where T : NORMETOObject, new()
		{
			return MakeCopy<T>(true, true);
		}
		/// <summary>
		/// The new T is built first and then fills itself from this object through its Copy
		/// override, so the copy's type is T even when this object is of another derived type.
		/// </summary>
		public T MakeCopy<T>(bool copyId, bool partialClone) where T : NORMETOObject, new()
		{
			T copy = new T();
			copy.Copy(this, copyId, partialClone);
			return copy;
		}

		/// <summary>
		/// The flags are checked in order: partial false returns sourceList itself,
		/// newCollSameItems true returns a new list holding the same items, a null or empty list
		/// gives null, and otherwise each element is copied with MakeCopy using copyId and
		/// subPartial. For three items with partial true and newCollSameItems false, the result
		/// holds three new objects, gathered into ret, which starts as null and is passed by ref to
		/// ValneVo.Add.
		/// </summary>
		public static List<T> CopyList<T>(List<T> sourceList, bool copyId = true, bool partial = true, bool newCollSameItems = false, bool subPartial = true) where T : NORMETOObject, new()
		{
			if (!partial)
                return sourceList;
			if (newCollSameItems)
				return normeto.opti.utilities.ValneVo.getNewList(sourceList);

			if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(sourceList))
				return null;

			List<T> ret = null;
			foreach (T obj in sourceList)
				normeto.opti.utilities.ValneVo.Add(ref ret, obj.MakeCopy<T>(copyId, subPartial));
			return ret;
		}

		/// <summary>
		/// Shorthand that copies the ids and passes partialClone false.
		/// </summary>
		protected void BaseCopy(NORMETOObject source)
		{
			BaseCopy(source, true, false);
		}

		/// <summary>
		/// With copyId false the target keeps its own id, sourceTableNumber, sqlInsertGuid and
		/// inDatabase; a fresh T made that way has no id, so its next sqlInsertUpdate inserts a new
		/// row. acctid, empid, locid and date go through their property setters, and dtse is
		/// assigned after date so the source's dtse replaces the one the date setter just computed.
		/// </summary>
		protected void BaseCopy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (copyId)
			{
				this.id = source.id;
				this.sourceTableNumber = source.sourceTableNumber;
				this.sqlInsertGuid = source.sqlInsertGuid;
				this.inDatabase = source.inDatabase;
			}

			this.dbLoc = source.dbLoc;

			this.acctid = source.acctid;
			this.empid = source.empid;
			this.locid = source.locid;
			this.date = source.date;
			this.dtse = source.dtse;
			this.time = source.time;

			this.createdDateTime = source.createdDateTime;
			this.lastModifiedDateTime = source.lastModifiedDateTime;

			this.outsideSave = source.outsideSave;

			this.xml = source.xml;
		}
		/// <summary>
		/// Hook for members a type keeps in the XML column; deserialize passes it the object
		/// rebuilt from XML, and copyFromRefresh passes it a refreshed item before applying its xml
		/// column value. Empty here.
		/// </summary>
		protected virtual void CopyXmlSerializedMembers(NORMETOObject source) { }		// called from Deserialize()
		protected virtual void BaseCopyXmlSerializedMembers(NORMETOObject source) { }

		/// <summary>
		/// Identity hash from System.Object, reachable even though GetHashCode itself is abstract
		/// in this class.
		/// </summary>
		public Int32 BaseGetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// Null gives false; otherwise the call goes to the concrete type's Equals(object)
		/// override. sqlSelect uses this overload to tell whether the stored row differs.
		/// </summary>
		public Boolean Equals(NORMETOObject other)
		{
			if (other == null)
				return false;

			return this.Equals((object)other);
		}
		/// <summary>
		/// Two nulls are equal and one null is not. After that the members are compared one by one,
		/// returning false at the first difference: dbLoc, both identity lists, id, acctid, empid,
		/// locid, date, dtse, time, both timestamps and sourceTableNumber. externalDb, xml and the
		/// insert guid take no part in the result.
		/// </summary>
		public static Boolean Equals(NORMETOObject a, NORMETOObject b)
		{
			if (a == null && b == null)
				return true;
			if ((a != null) && (b == null) || (a == null) && (b != null))
				return false;

			if (!Object.Equals(a.dbLoc, b.dbLoc))
				return false;

			if (!normeto.opti.utilities.ValneVo.ListEquals(a.IdList, b.IdList))
				return false;
			if (!normeto.opti.utilities.ValneVo.ListEquals(a.IdListDerived, b.IdListDerived))
				return false;

			if (!a.id.Equals(b.id))				return false;

			if (!a.acctid.Equals(b.acctid))		return false;
			if (!a.empid.Equals(b.empid))		return false;
			if (!a.locid.Equals(b.locid))		return false;
			if (!Object.Equals(a.date, b.date))	return false;
			if (!Object.Equals(a.dtse, b.dtse)) return false;
			if (!Object.Equals(a.time, b.time))	return false;

			if (!Object.Equals(a.createdDateTime, b.createdDateTime))		return false;
			if (!Object.Equals(a.lastModifiedDateTime, b.lastModifiedDateTime)) return false;

			if (!a.sourceTableNumber.Equals(b.sourceTableNumber))	return false;

			return true;
		}

		#region sql

		/// <summary>
		/// Maps base column names to members by casting the boxed value to the member's type; names
		/// not listed are ignored. A value boxed as another type, such as a long for acctid, or a
		/// null for id, acctid, locid or empid, throws on the cast, which getFromRowVal catches so
		/// that member is left unchanged.
		/// </summary>
		protected void setBaseMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch(col.name)
			{
				case("id"):
				{
					id = (Int64)colVal.value;
					break;
				}
				case("insert_guid"):
				{
					sqlInsertGuid = (string)colVal.value;
					break;
				}

				case("acctid"):
				{
					acctid = (int)colVal.value;
					break;
				}
				case("locid"):
				{
					locid = (int)colVal.value;
					break;
				}
				case("empid"):
				{
					empid = (int)colVal.value;
					break;
				}
				case("date"):
				{
					date = (DateTime?)colVal.value;
					break;
				}

				case("created_datetime"):
				{
					createdDateTime = (DateTime?)colVal.value;
					break;
				}
				case("last_modified_datetime"):
				{
					lastModifiedDateTime = (DateTime?)colVal.value;
					break;
				}

				case("xml"):
				{
					xml = (string)(colVal.value);
					break;
				}
			}
		}

		/// <summary>
		/// Builds the base part of a condition or value collection, creating the collection when
		/// null. The id step runs first because its idNotIncluded result decides whether
		/// insert_guid and created_datetime act as select conditions, and callers pass it on to
		/// getDerivedSqlValues. On insert a missing createdDateTime is set from
		/// NORMETOClock.getNow, and that instant is kept in nowDateTime so the new row's created
		/// and last-modified times match exactly.
		/// </summary>
		public virtual void getBaseSqlValues
		(
			SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
			out bool idNotIncluded
		)
		{
			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			DateTime? nowDateTime = null;
			idNotIncluded = true;

			#region id

			getBaseSqlValues_id(sqlActionType, ref queryCondColl, forceAll, out idNotIncluded);

			#endregion id

			#region insert_guid

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) && !createdDateTime.HasValue)
			{
				if (!nowDateTime.HasValue)
					nowDateTime = NORMETOClock.getNow();
				createdDateTime = nowDateTime;
			}

			getBaseSqlValues_insertGuid(sqlActionType, ref queryCondColl, forceAll, false, idNotIncluded);

			#endregion insert_guid

			#region createdDateTime

			// Added for inserts, under forceAll, or for selects without an id condition that have
			// a created time. For a select with id 42, idNotIncluded is false, so neither this nor
			// insert_guid is added and the base condition is the id alone.
			if (((sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded)
					&& createdDateTime.HasValue)
				|| sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
					|| forceAll)
			{
				// Looked up in SqlColumnList, so a table whose list lacks created_datetime gets no
				// such value even on insert.
				SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("created_datetime"), SqlColumnList, SqlColumn.CompareName());
				if (col != null)
					queryCondColl.setColumn
					(
						new SqlQueryCondition
						(
							new SqlColumnValue(col, createdDateTime)
						)
					);
			}

			#endregion createdDateTime

			#region lastModifiedDateTime

			// nowDateTime goes by ref so the modified time reuses the instant already taken for
			// the created time.
			getBaseSqlValues2(sqlActionType, ref queryCondColl, forceAll, idNotIncluded, ref nowDateTime);

			#endregion lastModifiedDateTime
		}

		#region entire method and pieces

		/// <summary>
		/// Adds an id condition only for selects with an id of 1 or more and only when
		/// SqlColumnList has an id column; idNotIncluded becomes false only in that case, and
		/// inserts and updates never carry id from here.
		/// </summary>
		public virtual void getBaseSqlValues_id
		(
			SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
			out bool idNotIncluded
		)
		{
			idNotIncluded = true;

			bool idIsSet = true;
			if (!id.HasValue || id.Value < 1)
				idIsSet = false;

			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select)
					& idIsSet
					)
			{
				SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnList, SqlColumn.CompareName());
				if (col != null)
				{
					queryCondColl.setColumn
					(
						new SqlQueryCondition
						(
							new SqlColumnValue(col, id)
						)
					);
					idNotIncluded = false;
				}
			}
		}
		/// <summary>
		/// &amp; binds tighter than ||, so the column applies to selects without an id condition,
		/// to all inserts, or under forceAll. On insert with an empty guid and dontGenerateGuid
		/// false a new one is stored; the value is then added only when non-empty or under
		/// forceAll, so a select without id or guid does not filter on an empty guid.
		/// </summary>
		public virtual void getBaseSqlValues_insertGuid
		(
			SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
			bool dontGenerateGuid, bool idNotIncluded
		)
		{
			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select)
					& idNotIncluded
					|| sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
					|| forceAll
					)
			{
				SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("insert_guid"), SqlColumnList, SqlColumn.CompareName());
				if (col != null)
				{
					if (!dontGenerateGuid
							&& sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
							&& String.IsNullOrEmpty(sqlInsertGuid))
						this.sqlInsertGuid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);

					if (!String.IsNullOrEmpty(sqlInsertGuid)
							| forceAll)
						queryCondColl.setColumn
						(
							new SqlQueryCondition
							(
								new SqlColumnValue(col, sqlInsertGuid)
							)
						);
				}
			}
		}
		/// <summary>
		/// Runs for inserts, updates and forceAll: stamps lastModifiedDateTime, adds it when the
		/// table has last_modified_datetime, and when the table has an xml column serializes the
		/// whole object into xml just before adding it, so the stored XML reflects the members at
		/// write time. Select builds, which also serve as the WHERE conditions of updates and
		/// deletes, pass through unchanged, keeping the timestamp out of them.
		/// </summary>
		public virtual void getBaseSqlValues2
		(
			SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
			bool idNotIncluded, ref DateTime? nowDateTime
		)
		{
			if ((sqlActionType.Equals(SqlHandler.SqlActionType.Insert)
					|| sqlActionType.Equals(SqlHandler.SqlActionType.Update))
				| forceAll)
			{
				if (!nowDateTime.HasValue)
					nowDateTime = NORMETOClock.getNow();
				lastModifiedDateTime = nowDateTime;

				SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_modified_datetime"), SqlColumnList, SqlColumn.CompareName());
				if (col != null)
					queryCondColl.setColumn
					(
						new SqlQueryCondition
						(
							new SqlColumnValue(col, lastModifiedDateTime)
						)
					);

				col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), SqlColumnList, SqlColumn.CompareName());
				if (col != null)
				{
					xml = serialize();
					queryCondColl.setColumn
					(
						new SqlQueryCondition
						(
							new SqlColumnValue(col, xml)
						)
					);
				}
			}
		}

		#endregion entire method and pieces

		/// <summary>
		/// Hook for the type's own columns, called right after getBaseSqlValues with the same
		/// action, the same collection and its idNotIncluded result; empty here.
		/// </summary>
		public virtual void getDerivedSqlValues
		(
			SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll,
			bool idNotIncluded
		)
		{ }

		#region xml

		/// <summary>
		/// Serializes the whole object through NORMETOAdmin.XmlSerializeToString; the result
		/// becomes the xml column value on insert and update.
		/// </summary>
		public virtual string serialize()
		{
			return NORMETOAdmin.XmlSerializeToString(this, true);
		}

		#endregion xml

		/// <summary>
		/// Loads one row into this object and throws when the row value is not ready. The xml
		/// value, when the row holds it as a string and colColl lists an xml column, is
		/// deserialized first, so column values applied afterwards win over what the XML restored.
		/// Each value then goes to setMemberFromSqlValue_func; only if that returns false is it
		/// matched by name against colColl and applied through setMemberFromSqlValue. Matched
		/// values form a name-sorted list that goes to getFromRowValPost, or under forRefresh is
		/// merged into colValNameSortedList.
		/// </summary>
		public virtual void getFromRowVal<T>(SqlColumnCollection colColl, RowValue rowVal, bool forRefresh = false, Func<NORMETOObject, SqlColumnValue, bool> setMemberFromSqlValue_func = null) where T : NORMETOObject
		{
			if (!rowVal.ready())
				throw new System.Exception();

			List<SqlColumn> sortedColList = colColl.getNameSortedList();

			// A row without a table number leaves sourceTableNumber at 0.
			sourceTableNumber = rowVal.tableNumber.HasValue ? rowVal.tableNumber.Value : 0;

			SqlColumnValue dummyColVal = new SqlColumnValue();
			dummyColVal.name = "xml";
			SqlColumnValue colVal = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(dummyColVal, rowVal.colValueList, SqlColumn.CompareName());
			if ((colVal != null) && (colVal.value != null) && (colVal.value is string))
			{
				SqlColumn crit = new SqlColumn("xml");
				SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, sortedColList, SqlColumn.CompareName());
				if (col != null)
					deserialize<T>((String)colVal.value);
			}

			List<SqlColumnValue> colValNameSortedList = null;
			for (Int32 i = 0; i < rowVal.colValueList.Count; i++)
			{
				SqlColumnValue curr_colVal = rowVal.colValueList[i];

				bool setCheck = false;
				if (setMemberFromSqlValue_func != null)
					setCheck = setMemberFromSqlValue_func(this, curr_colVal);
				if (!setCheck)
				{
					SqlColumn crit = new SqlColumn(curr_colVal.name);
					SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, sortedColList, SqlColumn.CompareName());
					if (col != null)
					{
						// A failed cast for one column is swallowed: that member keeps its old
						// value, but the column is still added to the sorted list below, so later
						// steps treat it as loaded.
						try
						{
							setMemberFromSqlValue(col, curr_colVal);
						}
						catch (System.Exception)
						{
						}

						normeto.opti.utilities.ValneVo.InsertIntoSortedList(ref colValNameSortedList, curr_colVal, SqlColumn.CompareName());
					}
				}
			}

			if (!forRefresh)
				getFromRowValPost(colValNameSortedList);
			else
				normeto.opti.utilities.ValneVo.ReplaceMatching(ref this.colValNameSortedList, colValNameSortedList, SqlColumn.CompareName());
		}

		/// <summary>
		/// Applies a freshly loaded item's recorded column values to this object, returning at once
		/// when the item is null or has none. For the xml column the item's XML-held members are
		/// copied first through CopyXmlSerializedMembers; each SqlColumnValue then serves as both
		/// the column and the value given to setMemberFromSqlValue.
		/// </summary>
		public virtual void copyFromRefresh<T>(T utdItem) where T : NORMETOObject
		{
			if (utdItem == null
					|| !normeto.opti.utilities.ValneVo.NotNullOrEmpty(utdItem.colValNameSortedList))
				return;

			foreach (SqlColumnValue colVal in utdItem.colValNameSortedList)
			{
				if (colVal.name.Equals("xml"))
					CopyXmlSerializedMembers(utdItem);

				setMemberFromSqlValue(colVal, colVal);
			}
		}

		#region serialize

		/// <summary>
		/// Rebuilds a T from the XML with NORMETOAdmin.Deserialize, then lets the
		/// CopyXmlSerializedMembers hook move the members the type keeps in XML from that object
		/// into this one.
		/// </summary>
		protected virtual void deserialize<T>(String xml) where T : NORMETOObject
		{
			T data = NORMETOAdmin.Deserialize<T>(xml, true);
			((T)this).CopyXmlSerializedMembers(data);
		}

		#endregion serialize

		/// <summary>
		/// Hook called after a non-refresh load with the name-sorted column values that were
		/// matched; empty here.
		/// </summary>
		public virtual void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
		{ }

		#region pk

		/// <summary>
		/// True only for an id of 1 or more; an id of 0 or null counts as unsaved, so sqlSelect
		/// returns false and sqlInsertUpdate inserts.
		/// </summary>
		protected virtual bool primaryKeyIsSet()
		{
			return id.HasValue && id.Value > 0;
		}

		/// <summary>
		/// Reads back the row just inserted: runs a select through a NORMETOObjectListContainer for
		/// this object's database, table and table number with the given columns and conditions,
		/// then copies the result through sqlSelectId_setId. Returns false when that select fails.
		/// </summary>
		public bool sqlSelectId<T>(SqlColumnCollection colColl, SqlQueryConditionCollection condColl) where T : NORMETOObject, new()
		{
			NORMETOObjectListContainer<T> listCont = new NORMETOObjectListContainer<T>(dbLoc, externalDb, TableName);

			if (!listCont.sqlSelect(sourceTableNumber, colColl, condColl, true, 1, true))
				return false;

			sqlSelectId_setId(listCont);
			return true;
		}
		/// <summary>
		/// With no rows nothing changes. If the first row carries recorded column values they are
		/// applied through copyFromRefresh; otherwise only a positive id is taken from it.
		/// </summary>
		protected virtual void sqlSelectId_setId<T>(NORMETOObjectListContainer<T> listCont) where T : NORMETOObject, new()
		{
			if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont))
				return;

			T firstUtd = listCont.list[0];
			if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(firstUtd.colValNameSortedList))
				this.copyFromRefresh(firstUtd);
			else if (firstUtd.id.HasValue && (firstUtd.id.Value > 0))
				id = firstUtd.id;
		}

		#endregion pk

		#region SELECT

		/// <summary>
		/// The overloads differ in where the loaded row goes: the parameterless one passes copy
		/// true and overwrites this object, the one with an out item leaves this object unchanged
		/// and returns the loaded item, and the ones taking a column collection load straight into
		/// this object when that collection has columns.
		/// </summary>
		public bool sqlSelect<T>() where T : NORMETOObject, new()
		{
			NORMETOObject unused = null;
			return this.sqlSelect<T>(out unused, true);
		}
		public bool sqlSelect<T>(out NORMETOObject utdItem) where T : NORMETOObject, new()
		{
			return this.sqlSelect<T>(out utdItem, false);
		}
		public bool sqlSelect<T>(bool copy) where T : NORMETOObject, new()
		{
			NORMETOObject unused = null;
			return this.sqlSelect<T>(out unused, copy);
		}
		public bool sqlSelect<T>(SqlColumnCollection colColl) where T : NORMETOObject, new()
		{
			NORMETOObject unused = null;
			return this.sqlSelect<T>(colColl, out unused, false);
		}
		public bool sqlSelect<T>(SqlColumnCollection colColl, SqlQueryConditionCollection condColl) where T : NORMETOObject, new()
		{
			NORMETOObject unused = null;
			return this.sqlSelect<T>(colColl, condColl, out unused, false, false, false);
		}

		public bool sqlSelect<T>(out NORMETOObject utdItem, bool copy) where T : NORMETOObject, new()
		{
			return this.sqlSelect<T>(out utdItem, copy, false, false);
		}
		bool sqlSelect<T>(SqlColumnCollection colColl, out NORMETOObject utdItem, bool copy) where T : NORMETOObject, new()
		{
			return this.sqlSelect<T>(colColl, null, out utdItem, copy, false, false);
		}
		public bool sqlSelect<T>(out NORMETOObject utdItem, bool copy, bool dontAddAuditLog, bool doSqlPostSelect) where T : NORMETOObject, new()
		{
			return this.sqlSelect<T>(null, null, out utdItem, copy, dontAddAuditLog, doSqlPostSelect);
		}

		/// <summary>
		/// Core select. It returns false without a query when the primary key is unset. A null or
		/// empty column collection is replaced with a copy of SqlColumnList; only a caller-supplied
		/// non-empty one makes the row load straight into this object. Unless condColl disables
		/// automatic columns, base and derived conditions are added with their exceptions ignored,
		/// and an id condition is forced when none resulted; a table without an id column then
		/// throws.
		/// </summary>
		bool sqlSelect<T>(SqlColumnCollection colColl, SqlQueryConditionCollection condColl, out NORMETOObject utdItem, bool copy, bool dontAddAuditLog, bool doSqlPostSelect) where T : NORMETOObject, new()
		{
			utdItem = null;
			// Cleared before the first early return, so a select without a key leaves None rather
			// than an earlier result.
			this.outsideSave = OutsideSave.None;

			if (!primaryKeyIsSet())
				return false;

			bool colCollWasNotNull = false;
			if (colColl == null)
				colColl = new SqlColumnCollection(normeto.opti.utilities.ValneVo.getNewList(SqlColumnList));
			else if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(colColl.colList))
				colColl.colList = normeto.opti.utilities.ValneVo.getNewList(SqlColumnList);
			else
				colCollWasNotNull = true;

			#region create statement

			bool idNotIncluded = true;
			if (condColl == null || (condColl != null && !condColl.disableAutoColumn))
			{
				if (condColl == null)
					condColl = new SqlQueryConditionCollection();

				try
				{
					getBaseSqlValues(SqlHandler.SqlActionType.Select, ref condColl, false, out idNotIncluded);
				}
				catch (System.Exception)
				{ }
				try
				{
					getDerivedSqlValues(SqlHandler.SqlActionType.Select, ref condColl, false, idNotIncluded);
				}
				catch (System.Exception)
				{ }
				if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(condColl.condWrapList))
				{
					SqlColumn col = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(new SqlColumn("id"), SqlColumnList, SqlColumn.CompareName());
					if (col != null)
						condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, id)));
					else
						throw new System.Exception();
				}
			}

			SqlQueryOutput sqlOutput = SqlHandler.createSelectStatement
			(
				getTableName(), sourceTableNumber, null, null, dbLoc, externalDb,
				colColl, condColl
			);
			// Returns false without running anything when the statement builder reports the tables
			// are to be ignored; any other failure to build throws.
			if (sqlOutput.ignoreTables)
				return false;
			if (!sqlOutput.success)
				throw new System.Exception();

			#endregion create statement

			#region getrow

			// Audit log only for I_AuditLog_Data types and only when the caller has not turned it
			// off; sqlUpdate turns it off when reading the old row.
			AuditLog_RecordAction auditLog = null;
			if (!dontAddAuditLog && this is I_AuditLog_Data)
				auditLog = ((I_AuditLog_Data)this).getAuditLog(SqlHandler.SqlActionType.Select, NORMETOAdmin.DataViewType.None,
					condColl, null, null);

			sqlOutput = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb,
				SqlHandler.SqlActionType.Select, colColl, condColl, sqlOutput.tableWrapList, false /*tablesDesc*/, 1/*limit*/, null);

			// Anything other than exactly one ready row, a failed run included, marks the object
			// Deleted and returns false.
			bool rowExists = true;
			if (!sqlOutput.success
					|| sqlOutput.rowValColl == null || !sqlOutput.rowValColl.ready()
					|| sqlOutput.rowValColl.rowValueList.Count > 1)
				rowExists = false;

			if (!rowExists)
			{
				this.outsideSave = OutsideSave.Deleted;
				return false;
			}

			#endregion getrow

			#region post row call

			// With caller-supplied columns the row loads directly into this object; otherwise a
			// new T is loaded, optionally given sqlPostSelect, and compared with this object.
			if (colCollWasNotNull)
				getFromRowVal<T>(colColl, sqlOutput.rowValColl.rowValueList[0]);
			else
			{
				// The loaded T is handed back through utdItem whether or not it differs from this
				// object.
				utdItem = (NORMETOObject)(new T());
				utdItem.getFromRowVal<T>(colColl, sqlOutput.rowValColl.rowValueList[0]);
				if (doSqlPostSelect)
					utdItem.sqlPostSelect();

				// When they differ, Edited is set only if the stored lastModifiedDateTime exists
				// and either this object has none or the stored one is strictly later; with copy
				// set, this object takes the stored data, ids included. A stored time of 10:05
				// against a local 10:00 marks Edited, while equal times do not.
				if (!this.Equals(utdItem))
				{
					bool utdItemColVal_is_Later = false;
					if (utdItem.lastModifiedDateTime != null)
						if (this.lastModifiedDateTime != null)
							if (utdItem.lastModifiedDateTime.Value > this.lastModifiedDateTime.Value)
								utdItemColVal_is_Later = true;
							else;
						else
							utdItemColVal_is_Later = true;
					else;
					if (copy)
						this.Copy(utdItem, true, false);
					if (utdItemColVal_is_Later)
						this.outsideSave = OutsideSave.Edited;
					else;
				}
				else;
			}

			return true;

			#endregion post row call
		}

		/// <summary>
		/// Hook run on the loaded item when doSqlPostSelect is set; sqlUpdate asks for it when it
		/// reads the old row.
		/// </summary>
		public virtual void sqlPostSelect()
		{ }

		#endregion SELECT

		#region INSERT UPDATE

		/// <summary>
		/// Hook run at the start of every sqlInsert and sqlUpdate, before any values are gathered.
		/// </summary>
		public virtual void sqlPreInsertUpdate()
		{ }

		/// <summary>
		/// Tries an update when the primary key is set or ignorePrimaryKey is true, and inserts
		/// when that update does not succeed; with no key and no override it inserts directly.
		/// </summary>
		public virtual bool sqlUpdateInsert<T>(SqlQueryConditionCollection updateValueSetColl = null, SqlQueryConditionCollection updateQueryCondColl = null,
			bool ignorePrimaryKey = false) where T : NORMETOObject, new()
		{
			if (primaryKeyIsSet()
					|| ignorePrimaryKey
					)
			{
				if (this.sqlUpdate<T>(updateValueSetColl, updateQueryCondColl))
					return true;
			}
			return this.sqlInsert<T>();
		}

		public virtual bool sqlInsertUpdate<T>(bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			bool update_not_relevant;
			return this.sqlInsertUpdate<T>(out update_not_relevant, null, NORMETOAdmin.DataViewType.None,
				checkForOutsideSave);
		}
		public virtual bool sqlInsertUpdate<T>(NORMETOAdmin.DataViewType dataViewType, bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			bool update_not_relevant;
			return this.sqlInsertUpdate<T>(out update_not_relevant, null, dataViewType, checkForOutsideSave);
		}
		public virtual bool sqlInsertUpdate<T>(out bool update, NORMETOAdmin.DataViewType dataViewType, bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			return this.sqlInsertUpdate<T>(out update, (SqlQueryConditionCollection)null, dataViewType, checkForOutsideSave);
		}
		public virtual bool sqlInsertUpdate<T>(out bool update, SqlQueryConditionCollection valueSetColl, bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			return this.sqlInsertUpdate<T>(out update, valueSetColl, NORMETOAdmin.DataViewType.None, checkForOutsideSave);
		}
		/// <summary>
		/// Chooses one statement by primary key alone: no key means insert with update left false;
		/// a key means update with update set true, and a failed update returns false without
		/// trying an insert.
		/// </summary>
		public virtual bool sqlInsertUpdate<T>(out bool update, SqlQueryConditionCollection valueSetColl,
			NORMETOAdmin.DataViewType dataViewType, bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			update = false;
			if (!primaryKeyIsSet())
				return this.sqlInsert<T>(dataViewType, valueSetColl);

			update = true;
			return this.sqlUpdate<T>(valueSetColl, null, dataViewType, checkForOutsideSave);
		}

		/// <summary>
		/// Veto hook: returning false stops sqlInsert before anything is built or run.
		/// </summary>
		public virtual bool sqlPreInsert()
		{
			return true;
		}

		public bool sqlInsert<T>() where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(NORMETOAdmin.DataViewType.None);
		}

		public bool sqlInsert<T>(bool dontGetPrimaryKey) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(NORMETOAdmin.DataViewType.None, null, dontGetPrimaryKey);
		}
		public bool sqlInsert<T>(bool dontGetPrimaryKey, long tableNumber) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(NORMETOAdmin.DataViewType.None, null, dontGetPrimaryKey, tableNumber);
		}

		public bool sqlInsert<T>(NORMETOAdmin.DataViewType dataViewType) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(dataViewType, null);
		}

		public bool sqlInsert<T>(SqlQueryConditionCollection valueSetColl) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(NORMETOAdmin.DataViewType.None, valueSetColl);
		}
		public bool sqlInsert<T>(SqlQueryConditionCollection valueSetColl, bool dontGetPrimaryKey) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(NORMETOAdmin.DataViewType.None, valueSetColl, dontGetPrimaryKey);
		}

		public bool sqlInsert<T>(NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection valueSetColl) where T : NORMETOObject, new()
		{
			return this.sqlInsert<T>(dataViewType, valueSetColl, false);
		}

		/// <summary>
		/// Single-row insert. sqlPreInsert may stop it; then sqlPreInsertUpdate runs and base and
		/// derived values are gathered unless valueSetColl disables automatic columns. The
		/// statement is built and run in a loop; when ShouldReInsertRow accepts a MySQL error, the
		/// loop builds the statement again with dontGenerateInsert_Id set. After success the object
		/// takes the output's table number, is marked inDatabase, and fetches its id when it has
		/// none and dontGetPrimaryKey is false.
		/// </summary>
		public bool sqlInsert<T>(NORMETOAdmin.DataViewType dataViewType, SqlQueryConditionCollection valueSetColl,
			bool dontGetPrimaryKey, long? tableNumber = null) where T : NORMETOObject, new()
		{
			if (!sqlPreInsert())
				return false;
			sqlPreInsertUpdate();

			#region create statement

			bool idNotIncluded = true;
			if (valueSetColl == null || (valueSetColl != null && !valueSetColl.disableAutoColumn))
			{
				this.getBaseSqlValues(SqlHandler.SqlActionType.Insert, ref valueSetColl, false, out idNotIncluded);
				this.getDerivedSqlValues(SqlHandler.SqlActionType.Insert, ref valueSetColl, false, idNotIncluded);
			}

			bool dontGenerateInsert_Id = false;
			// continue in a do-while jumps to the loop test, so retries go on until one succeeds,
			// another error is thrown, or the application is ending, when false is returned.
			do
			{
				SqlQueryOutput sqlOutput = SqlHandler.createInsertStatement(getTableName(), tableNumber, null, dbLoc, externalDb,
					valueSetColl, dontGenerateInsert_Id);
				if (!sqlOutput.success)
					throw new System.Exception();

				#endregion create statement

				#region statement

				AuditLog_RecordAction auditLog = null;
				if (this is I_AuditLog_Data)
					auditLog = ((I_AuditLog_Data)this).getAuditLog(SqlHandler.SqlActionType.Insert, dataViewType, null, null, this);

				SqlQueryOutput out_2 = null;
				try
				{
					out_2 = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Insert, null, valueSetColl, sqlOutput.tableWrapList);
				}
				catch (System.Exception ex)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed").Append(NORMETO_System_Exception.printMessage(ex, false));
					normeto.opti.utilities.NORMETOLog.printToLog(sb.ToString());

					DatabaseException dbEx = null;
					// Both MySQL client libraries are recognized; errors of any other type are
					// rethrown after logging.
					if (ex is MySql.Data.MySqlClient.MySqlException)
						dbEx = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException)ex);
					else if (ex is MySql.Data687.MySqlClient.MySqlException)
						dbEx = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException)ex);

					if (dbEx != null && dbEx.ShouldReInsertRow())
					{
						// When the caller fixed the table number no retry is made and the
						// exception held by the database wrapper is thrown.
						if (tableNumber != null)
							throw dbEx.ExceptionProp;

						// Every later pass builds the statement with dontGenerateInsert_Id set;
						// the flag is not cleared again within this call.
						dontGenerateInsert_Id = true;
						continue;
					}
					throw ex;
				}

				#endregion statement

				#region post statement values

				if (!out_2.success)
					return false;

				// The table number comes from the built statement, not the run, so it reflects
				// where the builder placed the row.
				this.sourceTableNumber = sqlOutput.tableNumber.HasValue ? sqlOutput.tableNumber.Value : 0;
				this.inDatabase = true;

				SqlColumnCollection colCollNotUsed = null;
				SqlQueryConditionCollection condCollNotUsed = null;
				// Without an id the row is looked up again with the columns and conditions the
				// type supplies through getSqlSelectIdColumnInfo; a failed lookup returns false
				// even though the row was written.
				if (!dontGetPrimaryKey && !this.primaryKeyIsSet())
				{
					this.getSqlSelectIdColumnInfo(ref colCollNotUsed, ref condCollNotUsed);
					if (!this.sqlSelectId<T>(colCollNotUsed, condCollNotUsed))
						return false;
				}

				// The first audit entry returned by the run gets this object as its after-image
				// and is added only after sqlPostInsert has run.
				if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(out_2.auditLogList))
				{
					auditLog = out_2.auditLogList[0];
					auditLog.postDataObj = this;
				}

				this.sqlPostInsert();
				if (auditLog != null)
					AuditLog_RecordAction.add(auditLog);

				#endregion post statement values

				return true;
			} while (normeto.opti.utilities.RensaFen.ApplicationEnding == false);
			return false;
		}

		#region bulk insert

		/// <summary>
		/// Shared ArrayPool for the per-row value collections of sqlInsertMultiple; a rented array
		/// can be longer than requested.
		/// </summary>
		static System.Buffers.ArrayPool<SqlQueryConditionCollection> sqlInsertMultiple_SqlQueryConditionCollection_arrayPool = System.Buffers.ArrayPool<SqlQueryConditionCollection>.Shared;

		/// <summary>
		/// Inserts many rows into one table and returns false for a null or empty array. Each
		/// element's values are built with forceAll true, and the table, dbLoc and externalDb of
		/// the first element are used for all. The statement builder may stop at an index it
		/// reports in end_ix; each pass covers the rows from start_ix up to that index, and the
		/// loop repeats while end_ix is non-null and the application is not ending.
		/// </summary>
		public static bool sqlInsertMultiple<T>(T[] arr, NORMETOAdmin.DataViewType dataViewType = NORMETOAdmin.DataViewType.None, bool delayed = false, SqlQueryConditionCollection onDuplicateKeyUpdateCondColl = null) where T : NORMETOObject, new()
		{
			if (!normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(arr))
				return false;

			SqlQueryConditionCollection[] valueSetColl_arr = sqlInsertMultiple_SqlQueryConditionCollection_arrayPool.Rent(arr.Length);
			try
			{
				#region create statement

				// Building the values also changes each element: insert guids and created and
				// modified times are set here, before any statement runs.
				for (int i = 0; i < normeto.opti.utilities.NORMETOArray.getLength(arr, true); i++)
				{
					SqlQueryConditionCollection valueSetColl_unused = new SqlQueryConditionCollection();
					bool idNotIncluded = true;
					arr[i].getBaseSqlValues(SqlHandler.SqlActionType.Insert, ref valueSetColl_unused, true, out idNotIncluded);
					arr[i].getDerivedSqlValues(SqlHandler.SqlActionType.Insert, ref valueSetColl_unused, true, idNotIncluded);

					valueSetColl_arr[i] = valueSetColl_unused;
				}

				bool dontGenerateInsert_Id = false;
				// Null marks the first pass; any later value is where the next pass starts.
				int? end_ix = null;
				do
				{
					int start_ix = 0;
					if (end_ix != null)
						start_ix = end_ix.Value;
					SqlQueryOutput sqlOut_new = SqlHandler.createInsertStatement(arr[0].getTableName(), null, null, arr[0].dbLoc, arr[0].externalDb,
						valueSetColl_arr, dontGenerateInsert_Id, delayed, start_ix, out end_ix, onDuplicateKeyUpdateCondColl);
					if (!sqlOut_new.success)
						throw new System.Exception();

					// Collects, for the rows this pass covers, only conditions that carry a
					// cmdParamIndex. If createInsertStatement reports end_ix 100 for 250 rows,
					// this pass takes rows 0 to 99 and the next starts at 100; when end_ix is null
					// or not past start_ix, the range runs to the length NORMETOArray.getLength
					// gives for the rented array.
					SqlQueryConditionCollection valueSetColl_unusedForTableSets = new SqlQueryConditionCollection();
					if (valueSetColl_unusedForTableSets.condWrapList == null)
						valueSetColl_unusedForTableSets.condWrapList = new List<SqlQueryCondition>();

					int end_of_statementCreation = normeto.opti.utilities.NORMETOArray.getLength(valueSetColl_arr, true);
					if (end_ix != null && end_ix.Value > start_ix)
						end_of_statementCreation = end_ix.Value;

					for (int i = start_ix; i < end_of_statementCreation; i++)
					{
						SqlQueryConditionCollection valueSetColl = valueSetColl_arr[i];

						foreach (SqlQueryCondition cond in valueSetColl.condWrapList)
						{
							if (cond.cmdParamIndex == null)
							{
								continue;
							}

							valueSetColl_unusedForTableSets.condWrapList.Add(cond);
						}
					}

					#endregion create statement

					#region statement

					SqlQueryOutput sqlOut_exec = null;
					try
					{
						sqlOut_exec = SqlHandler.runStatment(null, NORMETOAdmin.Admin, arr[0].dbLoc, arr[0].externalDb, SqlHandler.SqlActionType.Insert, null, valueSetColl_unusedForTableSets, sqlOut_new.tableWrapList);
					}
					catch (System.Exception ex)
					{
						StringBuilder sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed").Append(NORMETO_System_Exception.printMessage(ex, false));
						normeto.opti.utilities.NORMETOLog.printToLog(sb.ToString());

						DatabaseException dbEx = null;
						if (ex is MySql.Data.MySqlClient.MySqlException)
							dbEx = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException)ex);
						else if (ex is MySql.Data687.MySqlClient.MySqlException)
							dbEx = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException)ex);

						// On a retryable MySQL error end_ix is set back to start_ix, which also
						// makes it non-null, so the same rows are built again with
						// dontGenerateInsert_Id set even when this was the only pass.
						if (dbEx != null && dbEx.ShouldReInsertRow())
						{
							dontGenerateInsert_Id = true;
							end_ix = start_ix;
							continue;
						}
						throw ex;
					}

					#endregion statement

					#region post statement values

					if (!sqlOut_exec.success)
						return false;

					// Only the rows of a successful pass are marked inDatabase; their ids are not
					// read back.
					for (int i = start_ix; i < end_of_statementCreation; i++)
						arr[i].inDatabase = true;

					#endregion post statement values
				} while ((normeto.opti.utilities.RensaFen.ApplicationEnding == false) && end_ix != null);
				return true;
			}
			finally
			{
				// Returned in finally with clearArray true, so the pool drops the collection
				// references whether the method returns early, finishes or throws.
				sqlInsertMultiple_SqlQueryConditionCollection_arrayPool.Return(valueSetColl_arr, clearArray: true);
			}
		}

		#endregion bulk insert

		/// <summary>
		/// Hook after a successful single insert and id lookup, before its audit entry is added.
		/// </summary>
		public virtual void sqlPostInsert()
		{ }

		// UPDATE

		public bool sqlUpdate<T>(bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			return this.sqlUpdate<T>(null, null, NORMETOAdmin.DataViewType.None, checkForOutsideSave);
		}
		public bool sqlUpdate<T>(SqlQueryConditionCollection valueSetColl) where T : NORMETOObject, new()
		{
			return this.sqlUpdate<T>(valueSetColl, null);
		}

		// The calls that name no type save the object as its own runtime type.
		public bool sqlUpdate(bool checkForOutsideSave)
		{
			return callAsOwnType("sqlUpdate", new Type[] { typeof(bool) }, checkForOutsideSave);
		}

		public bool sqlInsert()
		{
			return callAsOwnType("sqlInsert", Type.EmptyTypes);
		}

		public bool sqlInsert(bool dontGetPrimaryKey)
		{
			return callAsOwnType("sqlInsert", new Type[] { typeof(bool) }, dontGetPrimaryKey);
		}

		/// <summary>
		/// Finds the public generic method of NORMETOObject with this name whose parameter types
		/// match exactly, closes it over the runtime type and invokes it, so sqlInsert() on a
		/// subclass object runs as sqlInsert&lt;ThatSubclass&gt;(). sqlUpdate(true) matches only
		/// sqlUpdate&lt;T&gt;(bool). MakeGenericMethod throws when the runtime type lacks a public
		/// parameterless constructor, exceptions from the called method arrive wrapped in
		/// TargetInvocationException, and no match ends in MissingMethodException.
		/// </summary>
		private bool callAsOwnType(string name, Type[] paramTypes, params object[] args)
		{
			foreach (System.Reflection.MethodInfo m in typeof(NORMETOObject).GetMethods())
			{
				if (m.Name != name || !m.IsGenericMethodDefinition) continue;
				System.Reflection.ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != paramTypes.Length) continue;
				bool match = true;
				for (int i = 0; i < ps.Length; i++)
					if (ps[i].ParameterType != paramTypes[i]) match = false;
				if (match)
					return (bool)m.MakeGenericMethod(GetType()).Invoke(this, args);
			}
			throw new MissingMethodException(typeof(NORMETOObject).Name, name);
		}
		public bool sqlUpdate<T>(NORMETOAdmin.DataViewType dataViewType, bool checkForOutsideSave = false) where T : NORMETOObject, new()
		{
			return this.sqlUpdate<T>(null, null, dataViewType, checkForOutsideSave);
		}
		public bool sqlUpdate<T>(SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl,
			bool checkForOutsideSave = false, bool ignoreOutsideSaveAndAuditLog = false) where T : NORMETOObject, new()
		{
			return this.sqlUpdate<T>(valueSetColl, queryCondColl,  NORMETOAdmin.DataViewType.None, checkForOutsideSave, ignoreOutsideSaveAndAuditLog);
		}

		/// <summary>
		/// Updates the row matching this object's conditions. The old row is read first when
		/// outside saves are checked, the type merges or it keeps an audit log, unless
		/// ignoreOutsideSaveAndAuditLog is set; that read refreshes outsideSave, and Edited with
		/// shouldMerge true calls merge with the stored data. SET values come from an Update build
		/// and WHERE conditions from a Select build, so an object with id 42 is matched on the id
		/// alone.
		/// </summary>
		public bool sqlUpdate<T>(SqlQueryConditionCollection valueSetColl, SqlQueryConditionCollection queryCondColl,
			NORMETOAdmin.DataViewType dataViewType, bool checkForOutsideSave = false, bool ignoreOutsideSaveAndAuditLog = false) where T : NORMETOObject, new()
		{
			sqlPreInsertUpdate();
			// Reset here; the optional read below sets it again.
			outsideSave = OutsideSave.None;
			NORMETOObject oldData = null;
			if ((checkForOutsideSave
					|| shouldMerge
					|| this is I_AuditLog_Data)
					&& !ignoreOutsideSaveAndAuditLog)
				this.sqlSelect<T>(out oldData, false, true, true);
			if (shouldMerge && outsideSave.Equals(NORMETOObject.OutsideSave.Edited))
				merge(oldData);

			#region create statement

			// Overwritten first by the Update build and then by the Select build, whose value
			// getDerivedSqlValues receives for the WHERE conditions.
			bool idNotIncluded = false;
			if (valueSetColl == null || (valueSetColl != null && !valueSetColl.disableAutoColumn))
			{
				this.getBaseSqlValues(SqlHandler.SqlActionType.Update, ref valueSetColl, false, out idNotIncluded);
				this.getDerivedSqlValues(SqlHandler.SqlActionType.Update, ref valueSetColl, false, idNotIncluded);
			}

			if (queryCondColl == null || (queryCondColl != null && !queryCondColl.disableAutoColumn))
			{
				this.getBaseSqlValues(SqlHandler.SqlActionType.Select, ref queryCondColl, false, out idNotIncluded);
				this.getDerivedSqlValues(SqlHandler.SqlActionType.Select, ref queryCondColl, false, idNotIncluded);
			}

			SqlQueryOutput sqlOutput = SqlHandler.createUpdateStatement(getTableName(), sourceTableNumber, null,
				valueSetColl, queryCondColl);
			if (!sqlOutput.success)
				throw new System.Exception();

			#endregion create statement

			#region statement

			AuditLog_RecordAction auditLog = null;
			if (this is I_AuditLog_Data
					&& !ignoreOutsideSaveAndAuditLog)
			{
				// oldData stays null when the primary key is unset or no single row was found, and
				// an audited update then throws before anything runs.
				if (oldData == null)
					throw new System.Exception();
				auditLog = ((I_AuditLog_Data)this).getAuditLog(SqlHandler.SqlActionType.Update, dataViewType, queryCondColl,	// get update log before(old), after(this) and query condition
					oldData, this);
			}

			try
			{
				sqlOutput = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Update, null,
					valueSetColl, sqlOutput.tableWrapList);
			}
			catch (System.Exception ex)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("failed").Append(NORMETO_System_Exception.printMessage(ex, false));
				normeto.opti.utilities.NORMETOLog.printToLog(sb.ToString());

				DatabaseException dbEx = null;
				if (ex is MySql.Data.MySqlClient.MySqlException)
					dbEx = new DatabaseExceptionMysql((MySql.Data.MySqlClient.MySqlException)ex);
				else if (ex is MySql.Data687.MySqlClient.MySqlException)
					dbEx = new DatabaseExceptionMysql687((MySql.Data687.MySqlClient.MySqlException)ex);

				// When the database error calls for it the row is moved: a copy keeps the old id
				// and table number, this object clears both and is inserted as a new row, and the
				// copy then deletes the old row. If the insert fails, the old row stays and false
				// is returned.
				if (dbEx != null && dbEx.ShouldReInsertRowAndDeleteOriginal())
				{
					T copyWithData = new T();
					copyWithData.Copy(this);
					this.sourceTableNumber = 0;
					this.id = null;
					if (!this.sqlInsert<T>())
						return false;

					copyWithData.sqlDelete();

					return true;
				}
				throw ex;
			}

			#endregion statement

			return sqlOutput.success;
		}

		/// <summary>
		/// Types returning true get their edits merged, through merge, with a stored row that
		/// changed since they loaded it, before the update is built.
		/// </summary>
		public virtual bool shouldMerge { get { return false; } }
		public virtual void merge(NORMETOObject source)
		{ }

		// DELETE

		public bool sqlDelete()
		{
			return this.sqlDelete(NORMETOAdmin.DataViewType.None);
		}
		/// <summary>
		/// Deletes the row matched by the Select-style base and derived conditions, in which the
		/// base part is the id alone when it is 1 or more. The audit entry gets this object as its
		/// before-image, and on success the deletion is recorded through
		/// sqlDelete_InsertDeletedRowInfo.
		/// </summary>
		public bool sqlDelete(NORMETOAdmin.DataViewType dataViewType)
		{
			#region create statement

			SqlQueryConditionCollection queryCondColl = null;
			bool idNotIncluded = false;
			this.getBaseSqlValues(SqlHandler.SqlActionType.Select, ref queryCondColl, false, out idNotIncluded);
			this.getDerivedSqlValues(SqlHandler.SqlActionType.Select, ref queryCondColl, false, idNotIncluded);

			SqlQueryOutput sqlOutput = SqlHandler.createDeleteStatement(getTableName(), sourceTableNumber, null, queryCondColl);
			if (!sqlOutput.success)
				throw new System.Exception();

			#endregion create statement

			#region statement

			AuditLog_RecordAction auditLog = null;
			if (this is I_AuditLog_Data)
				auditLog = ((I_AuditLog_Data)this).getAuditLog(SqlHandler.SqlActionType.Delete, dataViewType, queryCondColl,	// get log before(this) and query condition
					this, null);

			sqlOutput = SqlHandler.runStatment(auditLog, NORMETOAdmin.Admin, dbLoc, externalDb, SqlHandler.SqlActionType.Delete, sqlOutput.tableWrapList);

			if (sqlOutput.success)
			{
				sqlDelete_InsertDeletedRowInfo();
			}

			#endregion statement

			return sqlOutput.success;
		}

		#region insert delete info

		/// <summary>
		/// Records a DeletedRowInfo row only when all three hooks return true; the base item-type
		/// hook returns false, so a type records deletions only after overriding it. The record
		/// carries the item type, table number and id plus the optional account and sub type from
		/// the other two hooks.
		/// </summary>
		public virtual void sqlDelete_InsertDeletedRowInfo()
		{
			DeletedRowInfo.ItemType? itemType;
			bool continue_ = this.getDeletedRowInfo_ItemType(out itemType);
			if (!continue_)
				return;

			long? patientAcctid;
			continue_ = this.getDeletedRowInfo_PatientAcctid(out patientAcctid);
			if (!continue_)
				return;

			long? itemSubType;
			continue_ = this.getDeletedRowInfo_ItemSubType(out itemSubType);
			if (!continue_)
				return;

			DeletedRowInfo info = new DeletedRowInfo(dbLoc, externalDb, itemType.Value, sourceTableNumber, id, patientAcctid, itemSubType);
			info.sqlInsert<DeletedRowInfo>();
		}
		public virtual bool getDeletedRowInfo_ItemType(out DeletedRowInfo.ItemType? itemType)
		{
			itemType = null;
			return false;
		}
		/// <summary>
		/// Defaults to no account and lets the record go ahead.
		/// </summary>
		public virtual bool getDeletedRowInfo_PatientAcctid(out long? patientAcctid)
		{
			patientAcctid = null;
			return true;
		}
		public virtual bool getDeletedRowInfo_ItemSubType(out long? itemSubType)
		{
			itemSubType = null;
			return true;
		}

		#endregion insert delete info

		#endregion INSERT UPDATE

		/// <summary>
		/// Formats the identity as table number, hyphen, id, with 0 for a null id: table 3 with id
		/// 42 gives "3-42", table 3 without id gives "3-0".
		/// </summary>
		public virtual string getIdStr()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(sourceTableNumber.ToString());
			sb.Append("-");
			if (id != null)
				sb.Append(id.Value.ToString());
			else
				sb.Append("0");
			return sb.ToString();
		}

		/// <summary>
		/// False when either object or its id is null; otherwise both the id and the table number
		/// must match, so equal ids in different tables do not match.
		/// </summary>
		public static bool idMatches(NORMETOObject a, NORMETOObject b)
		{
			if (!((a != null) && a.id != null && b != null && b.id != null))
				return false;

			return a.id.Value.Equals(b.id.Value)
					&& a.sourceTableNumber.Equals(b.sourceTableNumber);
		}

		#endregion sql

		#region audit log

		/// <summary>
		/// States stored in outsideSave by sqlSelect and sqlUpdate; each Description attribute
		/// gives its display text.
		/// </summary>
		public enum OutsideSave
		{
			[Description("None")]None,
			[Description("Edited")]Edited,
			[Description("Added")]Added,
			[Description("Deleted")]Deleted
		}

		/// <summary>
		/// Copies this object's id and account into an existing audit entry; a null entry throws
		/// NullReferenceException.
		/// </summary>
		public void setAuditLog(AuditLog_RecordAction auditLog)
		{
			auditLog.dataId = id;
			auditLog.acctid = acctid;
		}
		/// <summary>
		/// Fills an audit entry from a statement: maps the action type and sets the before and
		/// after objects. For selects it searches a name-sorted copy of condColl for a positive
		/// acctid held as Int32 and a positive id held as Int64, each only when the entry lacks a
		/// positive value already. allPatients is true only for selects where neither search found
		/// anything; a null entry throws.
		/// </summary>
		public static void setAuditLog(AuditLog_RecordAction auditLog, SqlHandler.SqlActionType sqlActionType, SqlQueryConditionCollection condColl, object preDataObj, object postDataObj)
		{
			if (auditLog == null)
				throw new System.Exception();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select))
				auditLog.actionType = NORMETOAdmin.DataActionType.Query;
			else if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
				auditLog.actionType = NORMETOAdmin.DataActionType.Insert;
			else if (sqlActionType.Equals(SqlHandler.SqlActionType.Update))
				auditLog.actionType = NORMETOAdmin.DataActionType.Update;
			else if (sqlActionType.Equals(SqlHandler.SqlActionType.Delete))
				auditLog.actionType = NORMETOAdmin.DataActionType.Delete;

			auditLog.preDataObj = preDataObj;
			auditLog.postDataObj = postDataObj;

			bool acctidFound = false;
			bool idFound = false;
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) && condColl != null && normeto.opti.utilities.ValneVo.NotNullOrEmpty(condColl.condWrapList))
			{
				List<SqlQueryCondition> condWrapList = normeto.opti.utilities.ValneVo.getNewList(condColl.condWrapList);
				normeto.opti.utilities.ValneVo.Sort(ref condWrapList, SqlQueryCondition.CompareName());
				if (auditLog.acctid < 1)
				{
					SqlQueryCondition crit = new SqlQueryCondition(new SqlColumnValue(new SqlColumn("acctid"), null));
					SqlQueryCondition acctId_condWrap = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, condWrapList, SqlQueryCondition.CompareName());
					if ((acctId_condWrap != null) && (acctId_condWrap.value != null) && (acctId_condWrap.value is Int32) && ((Int32)acctId_condWrap.value > 0))
					{
						auditLog.acctid = (Int32)acctId_condWrap.value;
						acctidFound = true;
					}
				}
				if ((auditLog.dataId == null) || (auditLog.dataId.Value < 1))
				{
					SqlQueryCondition crit = new SqlQueryCondition(new SqlColumnValue(new SqlColumn("id"), null));
					SqlQueryCondition dataId_condWrap = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, condWrapList, SqlQueryCondition.CompareName());
					// A boxed nullable long is stored as a boxed long, so this is-test also
					// matches a plain Int64 value.
					if ((dataId_condWrap != null) && (dataId_condWrap.value != null) && (dataId_condWrap.value is System.Nullable<Int64>) && ((System.Nullable<Int64>)dataId_condWrap.value).Value > 0)
					{
						auditLog.dataId = ((System.Nullable<Int64>)dataId_condWrap.value).Value;
						idFound = true;
					}
				}
			}
			auditLog.allPatients = sqlActionType.Equals(SqlHandler.SqlActionType.Select) && !acctidFound && !idFound;
		}
		/// <summary>
		/// Same search for multi-row queries, but the action is always Query and both values are
		/// searched whatever the entry already holds; with no conditions allPatients becomes true.
		/// </summary>
		public static void setAuditLogForMultiSelect(AuditLog_RecordAction auditLog, SqlQueryConditionCollection condColl)
		{
			if (auditLog == null)
				throw new System.Exception();

			auditLog.actionType = NORMETOAdmin.DataActionType.Query;

			bool acctidFound = false;
			bool idFound = false;
			if (condColl != null && normeto.opti.utilities.ValneVo.NotNullOrEmpty(condColl.condWrapList))
			{
				List<SqlQueryCondition> condWrapList = normeto.opti.utilities.ValneVo.getNewList(condColl.condWrapList);
				normeto.opti.utilities.ValneVo.Sort(ref condWrapList, SqlQueryCondition.CompareName());
				SqlQueryCondition crit = new SqlQueryCondition(new SqlColumnValue(new SqlColumn("acctid"), null));
				SqlQueryCondition acctId_condWrap = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, condWrapList, SqlQueryCondition.CompareName());
				if ((acctId_condWrap != null) && (acctId_condWrap.value != null) && (acctId_condWrap.value is Int32) && ((Int32)acctId_condWrap.value > 0))
				{
					auditLog.acctid = (Int32)acctId_condWrap.value;
					acctidFound = true;
				}
				crit = new SqlQueryCondition(new SqlColumnValue(new SqlColumn("id"), null));
				SqlQueryCondition dataId_condWrap = normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, condWrapList, SqlQueryCondition.CompareName());
				if ((dataId_condWrap != null) && (dataId_condWrap.value != null) && (dataId_condWrap.value is System.Nullable<Int64>) && ((System.Nullable<Int64>)dataId_condWrap.value).Value > 0)
				{
					auditLog.dataId = ((System.Nullable<Int64>)dataId_condWrap.value).Value;
					idFound = true;
				}
			}
			auditLog.allPatients = !acctidFound && !idFound;
		}

		/// <summary>
		/// Fixed reflection settings: no correction here, true for skipping sub-generation of the
		/// XML field, and null for the ignored field names.
		/// </summary>
		public void correctObjectReflection(ObjectReflection objReflection)
		{ }

		public bool dontGenerateSubForXmlField()
		{
			return true;
		}
		public System.Collections.Generic.List<string> getIgnoreFieldNameList()
		{
			return null;
		}
		#endregion audit log

		#region sort

		#region comparison
		/// <summary>
		/// Comparers handed out by the cached factory methods below; each Compare forwards to a
		/// static CompareStatic so composite comparers can reuse it.
		/// </summary>
		public class ComparerClasses
		{
			public class CompareIdentifier : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Objects without identifiers sort first. Entries are compared by position: a pair
				/// with a null value is skipped when either side disallows null, two allowed nulls
				/// count as equal, one allowed null sorts first, and otherwise values are compared
				/// with IComparable. Table 3 id 10 against table 3 id 12 gives 0 on the tables and
				/// then a negative result on the ids. In the base each IdList access builds a new
				/// list.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(a.IdList) == false)
					{
						if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(b.IdList) == false)
							return 0;
						else
							return -1;
					}
					if (normeto.opti.utilities.ValneVo.NotNullOrEmpty(b.IdList) == false)
						return 1;

					Int32 num = 0;
					for (int ix = 0; ix < a.IdList.Count && ix < b.IdList.Count; ix++)
					{
						NORMETOObjectIdentifier identifier_a = a.IdList[ix];
						NORMETOObjectIdentifier identifier_b = b.IdList[ix];

						if (((identifier_a.value == null) || (identifier_b.value == null))
								&& (!identifier_a.allowNull || !identifier_b.allowNull))
							continue;
						else if ((identifier_a.value == null) && (identifier_b.value == null))
							{ }
						else if ((identifier_a.value == null) && !(identifier_b.value == null))
							return -1;
						else if (!(identifier_a.value == null) && (identifier_b.value == null))
							return 1;
						else
						{
							num = ((System.IComparable)identifier_a.value).CompareTo((System.IComparable)identifier_b.value);

							// Stops at the first non-zero result or after the last entry of a; a
							// shorter b ends the loop on its own length, keeping the last result.
							if (num != 0 || ix >= a.IdList.Count - 1)
							{
								break;
							}
						}
					}
					return num;
				}
			}
			public class CompareId : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Orders by table number first, then id, with null ids before any id; table 2 id
				/// 99 comes before table 3 id 1.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = CompareSourceTableNumber.CompareStatic(a, b);
					if (num != 0)
						return num;

					if (a == null || (a != null && a.id == null))
					{
						if (b == null || (b != null && b.id == null))
							return 0;
						else
							return -1;
					}
					if (b == null || (b != null && b.id == null))
						return 1;

					return a.id.Value.CompareTo(b.id.Value);
				}
			}
			public class CompareIdDesc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Descending mirror of CompareId: higher table numbers and higher ids first, null
				/// ids last.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = CompareSourceTableNumberDesc.CompareStatic(a, b);
					if (num != 0)
						return num;

					if (a.id == null)
					{
						if (b.id == null)
							return 0;
						else
							return 1;
					}
					if (b.id == null)
						return -1;

					return b.id.Value.CompareTo(a.id.Value);
				}
			}
			public class CompareSourceTableNumber : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Null objects sort after non-null ones; otherwise table numbers compare ascending
				/// through NORMETOLong.CompareNormal.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a == null)
					{
						if (b == null)
							return 0;
						else
							return 1;
					}
					if (b == null)
						return -1;

					return normeto.opti.utilities.NORMETOLong.CompareNormal().Compare(a.sourceTableNumber, b.sourceTableNumber);
				}
			}
			public class CompareSourceTableNumberDesc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Swaps the arguments to turn the ascending comparison into a descending one.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					return normeto.opti.utilities.NORMETOLong.CompareNormal().Compare(b.sourceTableNumber, a.sourceTableNumber);
				}
			}
			public class CompareAcctid : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Ascending by account number; CompareEmpid and CompareLocid below follow the same
				/// pattern for their fields.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					return a.acctid.CompareTo(b.acctid);
				}
			}
			public class CompareEmpid : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					return a.empid.CompareTo(b.empid);
				}
			}
			public class CompareLocid : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					return a.locid.CompareTo(b.locid);
				}
			}
			public class CompareDate : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Null dates sort first, then ascending by full date and time.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a.date == null)
					{
						if (b.date == null)
							return 0;
						else
							return -1;
					}
					if (b.date == null)
						return 1;

					DateTime dt = a.date.Value;
					return dt.CompareTo(b.date.Value);
				}
			}
			public class CompareDateDesc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Descending by date and time, with null dates last.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a.date == null)
					{
						if (b.date == null)
							return 0;
						else
							return 1;
					}
					if (b.date == null)
						return -1;

					DateTime dt = b.date.Value;
					return dt.CompareTo(a.date.Value);
				}
			}

			public class CompareDateDay : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Compares calendar days only: the time of day is dropped, so 09:00 and 17:00 on
				/// the same day compare equal. Null dates sort first.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a.date == null)
					{
						if (b.date == null)
							return 0;
						else
							return -1;
					}
					if (b.date == null)
						return 1;

					DateTime da = new DateTime(a.date.Value.Year, a.date.Value.Month, a.date.Value.Day, 0, 0, 0, 0);
					DateTime db = new DateTime(b.date.Value.Year, b.date.Value.Month, b.date.Value.Day, 0, 0, 0, 0);
					return da.CompareTo(db);
				}
			}
			public class CompareDateDayDesc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Same day-only comparison, newest day first and null dates last.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a.date == null)
					{
						if (b.date == null)
							return 0;
						else
							return 1;
					}
					if (b.date == null)
						return -1;

					DateTime da = new DateTime(a.date.Value.Year, a.date.Value.Month, a.date.Value.Day, 0, 0, 0, 0);
					DateTime db = new DateTime(b.date.Value.Year, b.date.Value.Month, b.date.Value.Day, 0, 0, 0, 0);
					return db.CompareTo(da);
				}
			}

			public class CompareDateInRange : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// An object missing date or time sorts first. Both dates become start-end ranges
				/// through DateTimeStartEnd.getForDate; they compare equal when
				/// DateTimeHelpers.TimeInRange returns true for the pair, otherwise by range start.
				/// time only gates the comparison and does not enter the ranges.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					DateTimeStartEnd a_dtse = default(DateTimeStartEnd);
					DateTimeStartEnd b_dtse = default(DateTimeStartEnd);

					if (a.date == null || a.time == null)
					{
						if (b.date == null || b.time == null)
							return 0;
						else
							return -1;
					}

					if (b.date == null || b.time == null)
						return 1;

					DateTimeStartEnd.getForDate(a.date, out a_dtse);
					DateTimeStartEnd.getForDate(b.date, out b_dtse);
					if (DateTimeHelpers.TimeInRange(a_dtse, b_dtse, false))
						return 0;
					if (a_dtse.startTime.Value < b_dtse.startTime.Value)
						return -1;
					return 1;
				}
			}

			public class CompareCreatedDate : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Null creation times sort first, then ascending.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					if (a.createdDateTime == null)
					{
						if (b.createdDateTime == null)
							return 0;
						else
							return -1;
					}
					if (b.createdDateTime == null)
						return 1;

					return DateTime.Compare(a.createdDateTime.Value, b.createdDateTime.Value);
				}
			}
			public class CompareAcctidAndDateTime : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Chains the cached account and date comparers, the date only breaking ties in
				/// account; the other composite comparers below chain their parts the same way in
				/// the order their names give.
				/// </summary>
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareAcctid().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareDate().Compare(a, b);
				}
			}
			public class CompareAcctidAndDateTimeAndId : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareAcctid().Compare(a, b);
					if (num != 0)
						return num;
					num = NORMETOObject.CompareDate().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareId().Compare(a, b);
				}
			}
			public class CompareEmpidAndDateTime : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareEmpid().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareDate().Compare(a, b);
				}
			}
			public class CompareEmpidAndLocid : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareEmpid().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareLocid().Compare(a, b);
				}
			}
			public class CompareEmpidAndLocidAndDateTime : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareEmpid().Compare(a, b);
					if (num != 0)
						return num;
					num = NORMETOObject.CompareLocid().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareDate().Compare(a, b);
				}
			}
			public class CompareDateTimeAndId : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareDate().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareId().Compare(a, b);
				}
			}
			public class CompareLastModifiedDate : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					// Delegates null handling and order to
					// DateTimeHelpers.CompareDateTimeNullable.
					return DateTimeHelpers.CompareDateTimeNullable().Compare(a.lastModifiedDateTime, b.lastModifiedDateTime);
				}
			}
			public class CompareDateDayDescAndIdDesc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					// Newest day first, then within a day by table number and id descending.
					Int32 num = NORMETOObject.CompareDateDayDesc().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareIdDesc().Compare(a, b);
				}
			}
			public class CompareDbLoc : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					// Orders by the enum's integer value.
					return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.dbLoc, (int)b.dbLoc);
				}
			}
			public class CompareExternalDb : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					// Null external database first, then by the enum's integer value.
					if (a.externalDb == null)
					{
						if (b.externalDb == null)
							return 0;
						else
							return -1;
					}
					else if (b.externalDb == null)
						return 1;

					return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare((int)a.externalDb.Value, (int)b.externalDb.Value);
				}
			}
			public class CompareDbLocAndExternalDb : System.Collections.Generic.IComparer<NORMETOObject>
			{
				public Int32 Compare(NORMETOObject a, NORMETOObject b)
				{
					return CompareStatic(a, b);
				}
				public static Int32 CompareStatic(NORMETOObject a, NORMETOObject b)
				{
					Int32 num = NORMETOObject.CompareDbLoc().Compare(a, b);
					if (num != 0)
						return num;
					return NORMETOObject.CompareExternalDb().Compare(a, b);
				}
			}
		}

		/// <summary>
		/// Cache for the comparer instances; each is created by the first call to its factory
		/// method and reused after that.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> IdentifierComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> IdComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> IdDescComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> SourceTableNumberComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> SourceTableNumberDescComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> AcctidComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> EmpidComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> LocidComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateDescComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateDayComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateDayDescComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> CreatedDateComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> AcctidAndDateTimeComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> AcctidAndDateTimeAndIdComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> EmpidAndDateTimeComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> EmpidAndLocidComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> EmpidAndLocidAndDateTimeComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateTimeAndIdComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> LastModifiedDateComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DateDayDescAndIdDescComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DbLocComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> ExternalDbComparer = null;
		[NonSerialized, XmlIgnore]
		private static System.Collections.Generic.IComparer<NORMETOObject> DbLocAndExternalDbComparer = null;

		/// <summary>
		/// Creates the shared instance on first use and returns it; the remaining factory methods
		/// follow the same pattern for their comparers.
		/// </summary>
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareIdentifier()
		{
			if (NORMETOObject.IdentifierComparer == null)
				NORMETOObject.IdentifierComparer = new ComparerClasses.CompareIdentifier();
			return NORMETOObject.IdentifierComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareId()
		{
			if (NORMETOObject.IdComparer == null)
				NORMETOObject.IdComparer = new ComparerClasses.CompareId();
			return NORMETOObject.IdComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareIdDesc()
		{
			if (NORMETOObject.IdDescComparer == null)
				NORMETOObject.IdDescComparer = new ComparerClasses.CompareIdDesc();
			return NORMETOObject.IdDescComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareSourceTable()
		{
			if (NORMETOObject.SourceTableNumberComparer == null)
				NORMETOObject.SourceTableNumberComparer = new ComparerClasses.CompareSourceTableNumber();
			return NORMETOObject.SourceTableNumberComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareSourceTableDesc()
		{
			if (NORMETOObject.SourceTableNumberDescComparer == null)
				NORMETOObject.SourceTableNumberDescComparer = new ComparerClasses.CompareSourceTableNumberDesc();
			return NORMETOObject.SourceTableNumberDescComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareAcctid()
		{
			if (NORMETOObject.AcctidComparer == null)
				NORMETOObject.AcctidComparer = new ComparerClasses.CompareAcctid();
			return NORMETOObject.AcctidComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareEmpid()
		{
			if (NORMETOObject.EmpidComparer == null)
				NORMETOObject.EmpidComparer = new ComparerClasses.CompareEmpid();
			return NORMETOObject.EmpidComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareLocid()
		{
			if (NORMETOObject.LocidComparer == null)
				NORMETOObject.LocidComparer = new ComparerClasses.CompareLocid();
			return NORMETOObject.LocidComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDate()
		{
			if (NORMETOObject.DateComparer == null)
				NORMETOObject.DateComparer = new ComparerClasses.CompareDate();
			return NORMETOObject.DateComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDateDesc()
		{
			if (NORMETOObject.DateDescComparer == null)
				NORMETOObject.DateDescComparer = new ComparerClasses.CompareDateDesc();
			return NORMETOObject.DateDescComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDateDay()
		{
			if (NORMETOObject.DateDayComparer == null)
				NORMETOObject.DateDayComparer = new ComparerClasses.CompareDateDay();
			return NORMETOObject.DateDayComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDateDayDesc()
		{
			if (NORMETOObject.DateDayDescComparer == null)
				NORMETOObject.DateDayDescComparer = new ComparerClasses.CompareDateDayDesc();
			return NORMETOObject.DateDayDescComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareCreatedDate()
		{
			if (NORMETOObject.CreatedDateComparer == null)
				NORMETOObject.CreatedDateComparer = new ComparerClasses.CompareCreatedDate();
			return NORMETOObject.CreatedDateComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareAcctidAndDateTime()
		{
			if (NORMETOObject.AcctidAndDateTimeComparer == null)
				NORMETOObject.AcctidAndDateTimeComparer = new ComparerClasses.CompareAcctidAndDateTime();
			return NORMETOObject.AcctidAndDateTimeComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareAcctidAndDateTimeAndId()
		{
			if (NORMETOObject.AcctidAndDateTimeAndIdComparer == null)
				NORMETOObject.AcctidAndDateTimeAndIdComparer = new ComparerClasses.CompareAcctidAndDateTimeAndId();
			return NORMETOObject.AcctidAndDateTimeAndIdComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareEmpidAndDateTime()
		{
			if (NORMETOObject.EmpidAndDateTimeComparer == null)
				NORMETOObject.EmpidAndDateTimeComparer = new ComparerClasses.CompareEmpidAndDateTime();
			return NORMETOObject.EmpidAndDateTimeComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareEmpidAndLocid()
		{
			if (NORMETOObject.EmpidAndLocidComparer == null)
				NORMETOObject.EmpidAndLocidComparer = new ComparerClasses.CompareEmpidAndLocid();
			return NORMETOObject.EmpidAndLocidComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareEmpidAndLocidAndDateTime()
		{
			if (NORMETOObject.EmpidAndLocidAndDateTimeComparer == null)
				NORMETOObject.EmpidAndLocidAndDateTimeComparer = new ComparerClasses.CompareEmpidAndLocidAndDateTime();
			return NORMETOObject.EmpidAndLocidAndDateTimeComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDateTimeAndId()
		{
			if (NORMETOObject.DateTimeAndIdComparer == null)
				NORMETOObject.DateTimeAndIdComparer = new ComparerClasses.CompareDateTimeAndId();
			return NORMETOObject.DateTimeAndIdComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareLastModifiedDate()
		{
			if (NORMETOObject.LastModifiedDateComparer == null)
				NORMETOObject.LastModifiedDateComparer = new ComparerClasses.CompareLastModifiedDate();
			return NORMETOObject.LastModifiedDateComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDateDayDescAndIdDesc()
		{
			if (NORMETOObject.DateDayDescAndIdDescComparer == null)
				NORMETOObject.DateDayDescAndIdDescComparer = new ComparerClasses.CompareDateDayDescAndIdDesc();
			return NORMETOObject.DateDayDescAndIdDescComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDbLoc()
		{
			if (NORMETOObject.DbLocComparer == null)
				NORMETOObject.DbLocComparer = new ComparerClasses.CompareDbLoc();
			return NORMETOObject.DbLocComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareExternalDb()
		{
			if (NORMETOObject.ExternalDbComparer == null)
				NORMETOObject.ExternalDbComparer = new ComparerClasses.CompareExternalDb();
			return NORMETOObject.ExternalDbComparer;
		}
		public static System.Collections.Generic.IComparer<NORMETOObject> CompareDbLocAndExternalDb()
		{
			if (NORMETOObject.DbLocAndExternalDbComparer == null)
				NORMETOObject.DbLocAndExternalDbComparer = new ComparerClasses.CompareDbLocAndExternalDb();
			return NORMETOObject.DbLocAndExternalDbComparer;
		}
		#endregion comparison

		#region useful sorts

		/// <summary>
		/// Picks the item whose date is nearest to dateTime in a list sorted by date, optionally
		/// limited to employees in empidList, and returns null for an empty list or when the search
		/// yields no index. A probe T carrying dateTime locates a starting index with CompareDate.
		/// The backward scan takes the first qualifying item at or before it; the forward scan then
		/// takes the first qualifying later item only if closer. If the search yields index 1
		/// (10:00) for 11:00, the backward scan picks 10:00 one hour away, 13:00 two hours away is
		/// not closer, and 10:00 is returned.
		/// </summary>
		public static T getStartingNearestToDate<T>(normeto.opti.utilities.ThreadWrapper threadWrap, DateTime dateTime, List<T> startDateTimeSorted_list,
			List<Int32> empidList = null) where T : NORMETOObject, new()
		{
			if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(startDateTimeSorted_list))
				return null;

			T crit = new T();
			crit.date = dateTime;

			Int32? startLookClosestToTime_ix = null;
			normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(crit, startDateTimeSorted_list, CompareDate(), false, out startLookClosestToTime_ix, null, threadWrap);
			if (startLookClosestToTime_ix == null)
				return null;
			// A starting index at or past the end is moved to the last item so both scans begin
			// inside the list.
			if (startLookClosestToTime_ix.Value >= startDateTimeSorted_list.Count)
				startLookClosestToTime_ix = startDateTimeSorted_list.Count - 1;

			#region go backwards, then go forward

			Int32? closestStartLook_ix = null;
			TimeSpan? closestTimeSpan = null;
			for (Int32 ix = startLookClosestToTime_ix.Value; ix >= 0; ix--)
			{
				T startLook = startDateTimeSorted_list[ix];
				// A null or empty empidList lets every item qualify; otherwise the item's empid
				// must be found in empidList, the lookup returning -1 when it is not.
				if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(empidList)
						|| (normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(startLook.empid, empidList, normeto.opti.utilities.NORMETOInt.CompareNormal(), -1)
							!= -1)
						)
				{
					TimeSpan timeSpan;
					if (startLook.date >= dateTime)
						timeSpan = startLook.date.Value - dateTime;
					else
						timeSpan = dateTime - startLook.date.Value;

					if ((closestTimeSpan == null) || timeSpan < closestTimeSpan.Value)
					{
						closestStartLook_ix = ix;
						closestTimeSpan = timeSpan;

						// The backward scan stops at its first qualifying item.
						break;
					}
				}
			}
			for (Int32 ix = startLookClosestToTime_ix.Value + 1; ix < startDateTimeSorted_list.Count; ix++)
			{
				T startLook = startDateTimeSorted_list[ix];
				if (!normeto.opti.utilities.ValneVo.NotNullOrEmpty(empidList)
						|| (normeto.opti.utilities.ValneVo.SearchList_GetFirstMatching(startLook.empid, empidList, normeto.opti.utilities.NORMETOInt.CompareNormal(), -1)
							!= -1)
						)
				{
					TimeSpan timeSpan;
					if (startLook.date >= dateTime)
						timeSpan = startLook.date.Value - dateTime;
					else
						timeSpan = dateTime - startLook.date.Value;

					if ((closestTimeSpan == null) || timeSpan < closestTimeSpan.Value)
					{
						closestStartLook_ix = ix;
						// The forward scan also stops at its first closer item, without updating
						// closestTimeSpan.
						break;
					}
				}
				#endregion
			}
			if (closestStartLook_ix != null)
				return startDateTimeSorted_list[closestStartLook_ix.Value];

			return null;
		}

		#endregion useful sorts

		#endregion sort
	}
}
