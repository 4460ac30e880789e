/*
 * Keeps a log of Patient Portal access credentials, one row of table patient_portal_credential_log
 * per account, user kind, reference id and access date, and maps those fields to SQL columns
 * through a column list that is built once and sorted by name. The ListContainer and ObjSqlHandler
 * classes build filtered queries on that list: selecting log rows, distinct account ids and a
 * count of distinct accounts. The nested Task copies credential rows from FileUsers_Web (patients)
 * and then FileUsers2_Web (authorized users) into this table, 100 accounts at a time, and skips
 * rows already logged with the same acctid and date. A status record in the INI data, holding the
 * running host, empid and start time, or the completed flag and time, decides whether an automatic
 * run starts. downloadAndImport_auto checks that record and then runs downloadAndImport, which
 * writes the running status, imports patients, then authorized users, and writes the completed
 * status last.
 */
namespace normeto.libs
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;

	using static NORMETO_SSH_DB;
	using normeto.opti.utilities;
	using NORMETOStackTrace = VelteRix.NORMETOStackTrace;
	using normeto.opti.allscript;

	/// <summary>
	/// acctid and date are not declared here; they come from NORMETOObject and are set by the full
	/// constructor. The fields declared here are userType, refid and gainedAccess.
	/// </summary>
	[Serializable]
	public class PatientPortal_CredentialHistory_Log : NORMETOObject
	{
		#region Main Member Functions
		/// <summary>
		/// Holds the raw int of UserType (0 Patient, 1 AuthUser) as stored in column user_type.
		/// Nothing checks the range, so any int read from the database is kept as it is.
		/// </summary>
		public int userType;
		/// <summary>
		/// Both converters set this field: 0 for patient rows, and the source row's refid for
		/// authorized user rows.
		/// </summary>
		public int refid;

		/// <summary>
		/// Both converters set this to true, and the import reads back only logs with true when it
		/// looks for duplicates.
		/// </summary>
		public bool gainedAccess;

		/// <summary>
		/// Shared by every instance and filled only by SqlColumnListStatic; it stays null until
		/// that getter has run once.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private static List<SqlColumn> sqlColumnList = null;
		public PatientPortal_CredentialHistory_Log() : base() { }
		/// <summary>
		/// date may be null. getDerivedSqlValues then writes the string now() for column datet in
		/// place of a timestamp.
		/// </summary>
		public PatientPortal_CredentialHistory_Log(int acctid, UserType userType, int refid, bool gainedAccess, DateTime? date)
			: this()
		{
			this.acctid = acctid;
			this.userType = (int)userType;
			this.refid = refid;
			this.gainedAccess = gainedAccess;
			this.date = date;
		}

		/// <summary>
		/// The cast in either direction does no check, so an out-of-range userType yields an
		/// undefined UserType value.
		/// </summary>
		public UserType UserTypeEnum { get { return (UserType)userType; } set { userType = (int)value; } }

		/// <summary>
		/// Checks if the compared object is equal to itself.
		/// </summary>
		/// <param name="obj">object to compare</param>
		/// <returns>true if equal; false if not equal</returns>
		public override bool Equals(object obj)
		{
			// Screens out null and other types so that the typed overload can cast without
			// throwing.
			if ((obj == null) || !(obj is PatientPortal_CredentialHistory_Log)) return false;
			return this.Equals((PatientPortal_CredentialHistory_Log)obj);
		}
		/// <summary>
		/// Checks if the compared object is equal to itself.
		/// </summary>
		/// <param name="other">object to compare</param>
		/// <returns>true if equal; false if not equal</returns>
		public virtual bool Equals(PatientPortal_CredentialHistory_Log other)
		{
			if (other == null) return false;
			// Because this and other are both typed, this call binds to the static typed Equals
			// below, not to object.Equals, so there is no recursion.
			return PatientPortal_CredentialHistory_Log.Equals(this, other);
		}
		/// <summary>
		/// Checks if the two objects are equal to each other.
		/// </summary>
		/// <param name="a">object to compare</param>
		/// <param name="b">object to compare</param>
		/// <returns>true if both are null or if equal; false if not equal</returns>
		public static new bool Equals(PatientPortal_CredentialHistory_Log a, PatientPortal_CredentialHistory_Log b)
		{
			// Two nulls count as equal. Otherwise the three local fields are compared first, and
			// NORMETOObject.Equals must also hold for the objects to count as equal.
			if (a == null && b == null) return true;
			if (a == null && b != null || a != null && b == null) return false;
			//at this point, a & b are not null
			if (!a.userType.Equals(b.userType)) return false;
			if (!a.refid.Equals(b.refid)) return false;
			if (!a.gainedAccess.Equals(b.gainedAccess)) return false;

			//compare baseClass
			return NORMETOObject.Equals((NORMETOObject)a, (NORMETOObject)b);
		}

		/// <summary>
		/// The untyped overload copies with copyId true and partialClone false. A source of another
		/// type is ignored and nothing is copied.
		/// </summary>
		public override void Copy(NORMETOObject source)
		{
			if (source == null) return;
			if (!(source is PatientPortal_CredentialHistory_Log)) return;
			this.Copy((PatientPortal_CredentialHistory_Log)source, true, false);
		}
		/// <summary>
		/// Passes the flags through unchanged. As above, a null source or a source of another type
		/// leaves this object untouched.
		/// </summary>
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null) return;
			if (!(source is PatientPortal_CredentialHistory_Log)) return;
			this.Copy((PatientPortal_CredentialHistory_Log)source, copyId, partialClone);
		}
		/// <summary>
		/// The three local fields are copied first. BaseCopy then copies the inherited part, with
		/// copyId and partialClone as given.
		/// </summary>
		public virtual void Copy(PatientPortal_CredentialHistory_Log source, bool copyId, bool partialClone)
		{
			if (source == null) return;
			//copy member variables
			userType = source.userType;
			refid = source.refid;
			gainedAccess = source.gainedAccess;

			//copy base member variables
			base.BaseCopy(source, copyId, partialClone);
		}

		/// <summary>
		/// Only the base part feeds the hash. Equals also requires the base objects to be equal, so
		/// objects that are equal here agree on the part the hash is drawn from.
		/// </summary>
		public override int GetHashCode()
		{
			return base.BaseGetHashCode();
		}

		/// <summary>
		/// Builds a patient log from a FileUsers_Web row: UserType.Patient, refid 0, gainedAccess
		/// true. The date is the row's date if it has one, else the workstation time from
		/// getWStime, so the result always has a date. A null item gives null.
		/// </summary>
		public static PatientPortal_CredentialHistory_Log convert_FileUsers_PatientPortal(FileUsers_Web item)
		{
			if (item == null) return null;
			DateTime? date = null;
			if (item.date.HasValue) date = item.date;
			else date = NORMETOAdmin.Admin.getWStime();
			PatientPortal_CredentialHistory_Log retObj = new PatientPortal_CredentialHistory_Log(item.acctid, UserType.Patient, 0, true, date);
			return retObj;
		}
		/// <summary>
		/// Same as the patient converter, but marks the log UserType.AuthUser and carries over
		/// item.refid. The import compares this date with existing logs when it decides that a row
		/// is a duplicate.
		/// </summary>
		public static PatientPortal_CredentialHistory_Log convert_FileUsers2_PatientPortal(FileUsers2_Web item)
		{
			if (item == null) return null;
			DateTime? date = null;
			if (item.date.HasValue) date = item.date;
			else date = NORMETOAdmin.Admin.getWStime();
			PatientPortal_CredentialHistory_Log retObj
				= new PatientPortal_CredentialHistory_Log(item.acctid, UserType.AuthUser, item.refid, true, date);
			return retObj;
		}
		#endregion
		#region Abstract & Virtual Member Functions
		#region Sql Abstract & Virtual Member Functions
		/// <summary>
		/// Table name used by the base SQL machinery for every insert and select of this type.
		/// </summary>
		public override string TableName { get { return "patient_portal_credential_log"; } }
		/// <summary>
		/// Becomes true once sqlColumnList has been built and sorted, and never returns to false.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private static bool sqlColumnList_isInit = false;
		[NonSerialized()]
		[XmlIgnore()]
		private readonly static object sqlColumnList_lockObj = new object();
		/// <summary>
		/// Two checks around one lock: the first skips the lock once the list exists, and the
		/// second inside the lock keeps two threads that both saw false from building the list
		/// twice.
		/// </summary>
		[XmlIgnore()]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				if (!PatientPortal_CredentialHistory_Log.sqlColumnList_isInit)
				{
					lock (sqlColumnList_lockObj)
					{
						if (!PatientPortal_CredentialHistory_Log.sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							// Six columns: id, acctid, datet, user_type, refid, gained_access.
							// Each SearchList_GetFirstMatching call in this file looks a column up
							// by name in this list.
							sqlColumnList.AddRange(new List<SqlColumn>
							{
								new SqlColumn("id", SqlColumn.DataType.Int64),
								new SqlColumn("acctid", SqlColumn.DataType.Int32),
								new SqlColumn("datet", SqlColumn.DataType.DateTime),
								new SqlColumn("user_type", SqlColumn.DataType.Int32),
								new SqlColumn("refid", SqlColumn.DataType.Int32),
								new SqlColumn("gained_access", SqlColumn.DataType.Bool),
							});
							// Sorted with the same CompareName comparer that every lookup in this
							// file passes to SearchList_GetFirstMatching.
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							// The flag is set only after the list is filled and sorted.
							PatientPortal_CredentialHistory_Log.sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}
		[XmlIgnore()]
		public override List<SqlColumn> SqlColumnList { get { return PatientPortal_CredentialHistory_Log.SqlColumnListStatic; } }
		/// <summary>
		/// Names are matched exactly. id, acctid and any other column fall through to
		/// setBaseMemberFromSqlValue. The unboxing casts need values of the declared types; a null
		/// in user_type, refid or gained_access throws when it is unboxed to int or bool.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch (col.name)
			{
				case "datet":
					date = (DateTime?)colVal.value;
					break;
				case "user_type":
					userType = (int)colVal.value;
					break;
				case "refid":
					refid = (int)colVal.value;
					break;
				case "gained_access":
					gainedAccess = (bool)colVal.value;
					break;
				default: setBaseMemberFromSqlValue(col, colVal); break;
			}
		}

		/// <summary>
		/// Adds acctid only for Insert and Update; any other action type leaves the collection
		/// unchanged.
		/// </summary>
		public override void getBaseSqlValues2(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded, ref DateTime? nowDateTime)
		{
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
			}
		}

		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			// Creates the collection when the caller passes null, so the setColumn calls below
			// always have a target.
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), SqlColumnList, SqlColumn.CompareName());
				// A null date sends the string now() instead of a timestamp; otherwise the stored
				// date is written.
				if (!this.date.HasValue)
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, "now()")));
				else queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.date.Value)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, userType)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("refid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, refid)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gained_access"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gainedAccess)));
			}
		}
		/// <summary>
		/// Selecting a row's id is not supported for this type; any call throws.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			throw new NotSupportedException();
		}
		#region comparers
		/// <summary>
		/// Created on the first call to CompareEmpidAndLocidAndDataType and reused afterwards. The
		/// creation is not under a lock.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<PatientPortal_CredentialHistory_Log> EmpidAndLocidAndDataTypeComparer = null;
		/// <summary>
		/// Returns a comparer that orders by empid and then by locid.
		/// </summary>
		public static IComparer<PatientPortal_CredentialHistory_Log> CompareEmpidAndLocidAndDataType()
		{
			if (PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeComparer == null)
				PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeComparer = new ComparerClasses.CompareEmpidAndLocidAndDataType();
			return PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeComparer;
		}
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<PatientPortal_CredentialHistory_Log> EmpidAndLocidAndDataTypeAndDateTimeComparer = null;
		/// <summary>
		/// Orders like the comparer above, with date as the last tie-breaker.
		/// </summary>
		public static IComparer<PatientPortal_CredentialHistory_Log> CompareEmpidAndLocidAndDataTypeAndDateTime()
		{
			if (PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeAndDateTimeComparer == null)
				PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeAndDateTimeComparer = new ComparerClasses.CompareEmpidAndLocidAndDataTypeAndDateTime();
			return PatientPortal_CredentialHistory_Log.EmpidAndLocidAndDataTypeAndDateTimeComparer;
		}
		#endregion
		#endregion
		#endregion
		#region Derived Classes
		#region ListContainer Class
		public class ListContainer : NORMETOObjectListContainer<PatientPortal_CredentialHistory_Log>
		{
			public ListContainer() : base() { }
			/// <summary>
			/// Selects all columns and adds one condition per filter given. acctid goes in as an IN
			/// list when the list is non-empty, and user_type and gained_access as equality tests
			/// when they have values; null or empty filters add nothing. For example, ([5, 7],
			/// Patient, true) gives acctid in (5, 7), user_type 0 and gained_access true. Returns
			/// what sqlSelect returns.
			/// </summary>
			public bool select(List<int> acctidList, UserType? userType, bool? gainedAccess, ThreadWrapper bwWrap)
			{
				SqlColumn column = null;

				// Passes a list from getNewList, not the shared static list itself, to the column
				// collection.
				SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList(PatientPortal_CredentialHistory_Log.SqlColumnListStatic));

				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

				if (ValneVo.NotNullOrEmpty(acctidList))
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					// The IN operator takes the values as a list of objects, so the ints are
					// converted first.
					List<object> objList = ListUtil.convertListToListOfObject<object>(acctidList);
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, objList), SqlQueryCondition.Operator.In));
				}
				if (userType.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					// The enum is cast to int to match the Int32 user_type column.
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)userType.Value)));
				}
				if (gainedAccess.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gained_access"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, gainedAccess.Value)));
				}

				return sqlSelect(null, colColl, condColl, false, bwWrap);
			}
		}
		#endregion
		#region ObjSqlHandler Class
		public class ObjSqlHandler : NORMETOObjectSqlHandler<PatientPortal_CredentialHistory_Log>
		{
			public ObjSqlHandler() : base() { }

			/// <summary>
			/// Selects the raw expression distinct(acctid) with no conditions, so it covers every
			/// row of the table. It returns null when the query output is missing or not ready.
			/// Rows that are not ready, hold null or hold a non-int value are skipped, and the rest
			/// are inserted in ascending order. retList starts null and stays null if no row
			/// passes.
			/// </summary>
			public List<int> getAcctids(ThreadWrapper bwWrap)
			{
				SqlColumnCollection colColl = new SqlColumnCollection();
				colColl.setColumn(new SqlColumn("distinct(acctid)", SqlColumn.DataType.Int32));
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

				SqlQueryOutput output = this.select(colColl, condColl, bwWrap);
				if (!(output != null && output.rowValColl != null && output.rowValColl.ready())) return null;

				List<int> retList = null;
				foreach (RowValue row in output.rowValColl.rowValueList)
				{
					// A value boxed as any type other than int, such as a long, fails the is-int
					// test and is skipped.
					if (!(row.ready() && row.colValueList[0].value != null) || !(row.colValueList[0].value is int)) continue;
					ValneVo.InsertIntoSortedList<int>(ref retList, (int)row.colValueList[0].value, NORMETOInt.CompareNormal());
				}
				return retList;
			}
			/// <summary>
			/// Counts distinct acctid values that match the optional filters. Returns 0 when the
			/// output is missing or not ready, otherwise the sum of every usable int in the first
			/// column.
			/// </summary>
			public long getCount(UserType? userType, bool? gainedAccess, DateTime? startDate, DateTime? endDate, ThreadWrapper bwWrap)
			{
				SqlColumn column = null;

				SqlColumnCollection colColl = new SqlColumnCollection();
				colColl.setColumn(new SqlColumn("count(distinct(acctid))", SqlColumn.DataType.Int32));

				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

				if (userType.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, (int)userType.Value)));
				}
				if (gainedAccess.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("gained_access"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, gainedAccess.Value)));
				}
				// Both date bounds act on datet and both include the boundary, so a log stamped
				// exactly at startDate or endDate is counted; a null bound leaves that side open.
				if (startDate.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, startDate.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
				}
				if (endDate.HasValue)
				{
					column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), PatientPortal_CredentialHistory_Log.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, endDate.Value), SqlQueryCondition.Operator.LessThanOrEqualTo));
				}

				SqlQueryOutput output = this.select(colColl, condColl, bwWrap);
				if (!(output != null && output.rowValColl != null && output.rowValColl.ready())) return 0;

				Int64 retNum = 0;
				foreach (RowValue row in output.rowValColl.rowValueList)
				{
					// The aggregate is declared Int32. A value boxed as another numeric type is
					// skipped, and the result is then 0.
					if (!(row.ready() && row.colValueList[0].value != null) || !(row.colValueList[0].value is int)) continue;
					retNum = retNum + (int)row.colValueList[0].value;
				}
				return retNum;
			}
		}
		#endregion
		#region ComparerClasses Class
		public class ComparerClasses
		{
			public class CompareEmpidAndLocidAndDataType : IComparer<PatientPortal_CredentialHistory_Log>
			{
				public int Compare(PatientPortal_CredentialHistory_Log a, PatientPortal_CredentialHistory_Log b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Compares through the base comparers only; the fields declared in this class play
				/// no part in the order.
				/// </summary>
				public static int CompareStatic(PatientPortal_CredentialHistory_Log a, PatientPortal_CredentialHistory_Log b)
				{
					int compare = NORMETOObject.CompareEmpid().Compare(a, b);
					if (compare != 0) return compare;
					return NORMETOObject.CompareLocid().Compare(a, b);
				}
			}
			public class CompareEmpidAndLocidAndDataTypeAndDateTime : IComparer<PatientPortal_CredentialHistory_Log>
			{
				public int Compare(PatientPortal_CredentialHistory_Log a, PatientPortal_CredentialHistory_Log b)
				{
					return CompareStatic(a, b);
				}
				public static int CompareStatic(PatientPortal_CredentialHistory_Log a, PatientPortal_CredentialHistory_Log b)
				{
					int compare = NORMETOObject.CompareEmpid().Compare(a, b);
					if (compare != 0) return compare;
					compare = NORMETOObject.CompareLocid().Compare(a, b);
					if (compare != 0) return compare;
					return NORMETOObject.CompareDate().Compare(a, b);
				}
			}
		}
		#endregion
		#region Task Class
		public class Task : NORMETOTask
		{
			/// <summary>
			/// Entry point for automatic runs. It throws on data that is not TaskData, then reads
			/// the INI status. It returns when a completed flag with a completion time is stored,
			/// and when a recorded start is later than now or less than 24 hours old. Otherwise it
			/// runs downloadAndImport with a new TaskData (Auto true, async false) that has no
			/// control list and no completion delegate, so taskCompleted invokes nothing for it.
			/// </summary>
			public static void downloadAndImport_auto(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData wrap = (TaskData)data;
				string strINIData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download);
				if (!String.IsNullOrEmpty(strINIData))
				{
					string runningComputerName = CNIcomponent.getStrFromXML(strINIData, "running_computer_name");
					int runningEmpid = CNIcomponent.getIntFromXML(strINIData, "running empid_name");
					DateTime? runningStartDateTime = CNIcomponent.getDateFromXML(strINIData, "running_start_datetime", "MMddyyyyHHmmss");
					bool complete = CNIcomponent.getBoolFromXML(strINIData, "complete");
					DateTime? completeDateTime = CNIcomponent.getDateFromXML(strINIData, "complete_datetime", "MMddyyyyHHmmss");
					// Requires both the flag and a parsable completion time; a completed flag
					// without a time does not stop the run.
					if (complete && completeDateTime.HasValue) return;

					DateTime now = NORMETOClock.getNow();
					// Example: a start recorded 10 hours ago stops this call (10 < 24), and one
					// recorded 30 hours ago is treated as stale and a new run begins. A start time
					// later than now also stops the call.
					if (runningStartDateTime.HasValue && (runningStartDateTime.Value > now || (now - runningStartDateTime.Value).TotalHours < 24)) return;
				}
				Task task = new Task();
				TaskData data2 = new TaskData(new NORMETOTaskData.TaskAction(downloadAndImport), new NORMETOTaskData.TaskCompleted(taskCompleted), false,
					TaskType.DownloadAndImport, true);
				task.runTask(data2);
				return;
			}
			/// <summary>
			/// Runs the whole import. It writes the running status, imports patient credentials,
			/// then authorized user credentials, and finally writes the completed status and sets
			/// Success. A failure to find patient accounts, to load a batch or to insert a row logs
			/// the error, clears the status to empty and returns. Cancellation checks return at
			/// once and leave the status as it is.
			/// </summary>
			public static void downloadAndImport(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData wrap = (TaskData)data;
				string msg = NORMETOStackTrace.getTypeAndMethodStr() + "starting"; NORMETOLog.printToLog(msg);

				if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
				// Uses the first LoadingProgressCtrl found in ctrlList, if any. The
				// ProgressTracker is built even when no such control exists.
				LoadingProgressCtrl progressBarCtrl = null; if (ValneVo.NotNullOrEmpty(wrap.ctrlList)) foreach (object o in wrap.ctrlList) { if (!(o is LoadingProgressCtrl)) continue; progressBarCtrl = (LoadingProgressCtrl)o; break; }
				ProgressTracker progressTracker = new ProgressTracker(progressBarCtrl);
				if (progressBarCtrl != null) progressBarCtrl.initFromProgressTracker(progressTracker, wrap.threadWrap);
				progressTracker.addLog(msg);

				// Every return on cancellation leaves the running marker written below in place,
				// so automatic runs stay blocked until 24 hours after that start.
				if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
				string strINIData = null;
				//if auto import, check status
				if (wrap.Auto)
				{
					strINIData = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download);
					if (!String.IsNullOrEmpty(strINIData))
					{
						string runningComputerName = CNIcomponent.getStrFromXML(strINIData, "running_computer_name");
						int runningEmpid = CNIcomponent.getIntFromXML(strINIData, "running empid_name");
						DateTime? runningStartDateTime = CNIcomponent.getDateFromXML(strINIData, "running_start_datetime", "MMddyyyyHHmmss");
						bool complete = CNIcomponent.getBoolFromXML(strINIData, "complete");
						DateTime? completeDateTime = CNIcomponent.getDateFromXML(strINIData, "complete_datetime", "MMddyyyyHHmmss");
						if (complete && completeDateTime.HasValue) return;

						DateTime now = NORMETOClock.getNow();
						if (runningStartDateTime.HasValue && (runningStartDateTime.Value > now || (now - runningStartDateTime.Value).TotalHours < 24)) return;
					}
				}

				//resetting status INI
				strINIData = String.Empty;
				strINIData = CNIcomponent.updateXML(strINIData, "running_computer_name", NORMETOAdmin.getHostName(true));
				strINIData = CNIcomponent.updateXML(strINIData, "running empid_name", NORMETOAdmin.Admin.getCurrentEmpid().ToString());
				strINIData = CNIcomponent.updateXML(strINIData, "running_start_datetime", NORMETOAdmin.Admin.getWStime().ToString("MMddyyyyHHmmss"));
				if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, strINIData))
				{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status before importing"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); return; }
				msg = NORMETOStackTrace.getTypeAndMethodStr() + "downloading and creating logs for patient Patient Portal access credentials"; progressTracker.addLog(msg); NORMETOLog.printToLog(msg);
				FileUsers_Web.ObjSqlHandler sqlHandlerFileUsers_web = new FileUsers_Web.ObjSqlHandler();
				// The account ids come from FileUsers_Web.ObjSqlHandler.getAcctids, filtered by
				// the gartelixid value from getRALNEDORUpdates.
				List<int> acctidListFileUsers_web = sqlHandlerFileUsers_web.getAcctids(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, wrap.threadWrap);
				if (ValneVo.NotNullOrEmpty(acctidListFileUsers_web))
				{
					progressTracker.TotalActions = acctidListFileUsers_web.Count;
					// A copy is consumed batch by batch, and the original list keeps the total
					// count for the progress messages.
					List<int> tmpAcctidList = ValneVo.getNewList<int>(acctidListFileUsers_web);
					int totalCount = 0;
					do
					{
						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						// Takes up to 100 ids from the front and removes them. For example, 250
						// ids give batches of 100, 100 and 50, with messages "100 of 250", "200 of
						// 250" and "250 of 250". The list was checked non-empty above, so the
						// do-while body has at least one id on its first pass.
						List<int> curAcctidList = ValneVo.GetRange(tmpAcctidList, 0, 100);
						ValneVo.RemoveRange(tmpAcctidList, 0, 100);

						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						msg = NORMETOStackTrace.getTypeAndMethodStr() + (totalCount + ValneVo.getCount(curAcctidList)).ToString() + " of " + acctidListFileUsers_web.Count.ToString();
						progressTracker.addLog(msg);
						FileUsers_Web.ListContainer lcFileUsers_web = new FileUsers_Web.ListContainer();

						SqlColumn column = null;
						SqlColumnCollection colColl = new SqlColumnCollection();
						column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						colColl.setColumn(column);
						column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("createdate"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						colColl.setColumn(column);

						// Loads only acctid and createdate for the batch. An empty result is
						// treated as an error because these ids came from the same source; the
						// status is cleared so that the running marker does not block later
						// automatic runs.
						lcFileUsers_web.select(colColl, NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, curAcctidList, wrap.threadWrap);
						if (!NORMETOObjectListContainer_Base<FileUsers_Web>.NotNullOrEmpty(lcFileUsers_web))
						{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to retrieve file_users from Patient Portal when rows were expected"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, String.Empty)) { msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing error"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); } return; }

						PatientPortal_CredentialHistory_Log.ListContainer lcPatientPortalCredentialLog = new PatientPortal_CredentialHistory_Log.ListContainer();
						// Loads the existing patient logs with gainedAccess true for the batch,
						// once per batch. Logs inserted during the batch are not added to this
						// list, so the duplicate test sees only rows that existed before the batch
						// began.
						lcPatientPortalCredentialLog.select(curAcctidList, UserType.Patient, true, wrap.threadWrap);
						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						foreach (FileUsers_Web item in lcFileUsers_web.list)
						{
							if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
							PatientPortal_CredentialHistory_Log logItem = convert_FileUsers_PatientPortal(item);
							// A row counts as a duplicate when an existing log has the same acctid
							// and the same date; refid takes no part in the match. Duplicates are
							// counted and not inserted.
							if (NORMETOObjectListContainer_Base<PatientPortal_CredentialHistory_Log>.NotNullOrEmpty(lcPatientPortalCredentialLog))
								if (lcPatientPortalCredentialLog.list.Where(l => l.acctid.Equals(logItem.acctid) && l.date.Value.Equals(logItem.date.Value)).Any())
								{ wrap.fileUsers_credentials_duplicate++; continue; }
							// On an insert failure the run logs the error, clears the status and
							// stops. Nothing here removes rows inserted earlier in the run.
							if (!logItem.sqlInsert<PatientPortal_CredentialHistory_Log>(true))
							{
								msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to insert Patient Portal credential log";
								NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg);
								if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, String.Empty)) { msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing error"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); }
								return;
							}

							wrap.fileUsers_credentials_imported++;
						}
						// totalCount and the tracker both advance by the batch size, not by the
						// number inserted, so duplicates also count as progress.
						totalCount = totalCount + ValneVo.getCount(curAcctidList);
						progressTracker.incrementAction(ValneVo.getCount(curAcctidList));
					} while (ValneVo.NotNullOrEmpty(tmpAcctidList));
				}
				else
				{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: did not find any patients' Patient Portal credentials"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, String.Empty)) { msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing error"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); } return; }

				// Second phase, reached only after the patient phase. Finding no authorized user
				// accounts is only a warning (error flag false), and the run still goes on to
				// write the completed status.
				msg = NORMETOStackTrace.getTypeAndMethodStr() + "downloading and creating logs for patients' authorized user Patient Portal access credentials"; progressTracker.addLog(msg); NORMETOLog.printToLog(msg);
				FileUsers2_Web.ObjSqlHandler sqlHandlerFileUsers2_web = new FileUsers2_Web.ObjSqlHandler();
				// Uses the same gartelixid filter as the patient phase, this time with the
				// FileUsers2_Web handler.
				List<int> acctidListFileUsers2_web = sqlHandlerFileUsers2_web.getAcctids(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, wrap.threadWrap);
				if (ValneVo.NotNullOrEmpty(acctidListFileUsers2_web))
				{
					// TotalActions is reset, so the progress display starts over for this phase.
					progressTracker.TotalActions = acctidListFileUsers2_web.Count;
					List<int> tmpAcctidList = ValneVo.getNewList<int>(acctidListFileUsers2_web);
					int totalCount = 0;
					do
					{
						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						List<int> curAcctidList = ValneVo.GetRange(tmpAcctidList, 0, 100);
						ValneVo.RemoveRange(tmpAcctidList, 0, 100);

						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						msg = NORMETOStackTrace.getTypeAndMethodStr() + (totalCount + ValneVo.getCount(curAcctidList)).ToString() + " of " + acctidListFileUsers2_web.Count.ToString();
						progressTracker.addLog(msg);

						SqlColumn column = null;
						// The refid column is also selected, because
						// convert_FileUsers2_PatientPortal copies item.refid into the log.
						SqlColumnCollection colColl = new SqlColumnCollection();
						column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
						colColl.setColumn(column);
						column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("refid"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
						colColl.setColumn(column);
						column = ValneVo.SearchList_GetFirstMatching(new SqlColumn("createdate"), FileUsers2_Web.SqlColumnListStatic, SqlColumn.CompareName());
						colColl.setColumn(column);

						FileUsers2_Web.ListContainer lcFileUsers2_web = new FileUsers2_Web.ListContainer();
						lcFileUsers2_web.select(colColl, NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, curAcctidList, wrap.threadWrap);
						if (!NORMETOObjectListContainer_Base<FileUsers2_Web>.NotNullOrEmpty(lcFileUsers2_web))
						{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to retrieve file_users2 from Patient Portal when rows were expected"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, String.Empty)) { msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing error"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); } return; }

						PatientPortal_CredentialHistory_Log.ListContainer lcPatientPortalCredentialLog = new PatientPortal_CredentialHistory_Log.ListContainer();
						// Loads the existing AuthUser logs with gainedAccess true for this batch;
						// the duplicate test below matches only on acctid and date, as in the
						// patient phase.
						lcPatientPortalCredentialLog.select(curAcctidList, UserType.AuthUser, true, wrap.threadWrap);
						if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
						foreach (FileUsers2_Web item in lcFileUsers2_web.list)
						{
							if (ThreadWrapper.cancelled(wrap.threadWrap)) return;
							PatientPortal_CredentialHistory_Log logItem = convert_FileUsers2_PatientPortal(item);
							// Duplicates are counted in fileUsers2_credentials_duplicate, kept
							// apart from the patient counters.
							if (NORMETOObjectListContainer_Base<PatientPortal_CredentialHistory_Log>.NotNullOrEmpty(lcPatientPortalCredentialLog))
								if (lcPatientPortalCredentialLog.list.Where(l => l.acctid.Equals(logItem.acctid) && l.date.Value.Equals(logItem.date.Value)).Any())
								{ wrap.fileUsers2_credentials_duplicate++; continue; }
							if (!logItem.sqlInsert<PatientPortal_CredentialHistory_Log>(true))
							{
								msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to insert Patient Portal credential log";
								NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg);
								if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, String.Empty)) { msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing error"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); }
								return;
							}

							wrap.fileUsers2_credentials_imported++;
						}
						totalCount = totalCount + ValneVo.getCount(curAcctidList);
						progressTracker.incrementAction(ValneVo.getCount(curAcctidList));
					} while (ValneVo.NotNullOrEmpty(tmpAcctidList));
				}
				else
				{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Warning: did not find any patients' authorized user Patient Portal credentials"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, false); NORMETOLog.printToLog(msg); }

				//setting completed status INI
				strINIData = String.Empty;
				// The running fields are replaced by complete and complete_datetime, which the
				// gate checks to skip later automatic runs. Success is set only if this write
				// succeeds.
				strINIData = CNIcomponent.updateXML(strINIData, "complete", true);
				strINIData = CNIcomponent.updateXML(strINIData, "complete_datetime", NORMETOAdmin.Admin.getWStime().ToString("MMddyyyyHHmmss"));
				if (!NORMETOAdmin.Admin.updateINIFile((int)NORMETOAdmin.INI_FID_Types.PatientPortal_CredentialHistory_Download, 0, strINIData))
				{ msg = NORMETOStackTrace.getTypeAndMethodStr() + "Error: failed to set status after importing"; NORMETOErrorTracker.addStr(ref wrap.errorTracker, msg, true); NORMETOLog.printToLog(msg); }
				else wrap.Success = true;
			}
			/// <summary>
			/// Forwards to the optional TaskCompleteDel. Only the third TaskData constructor sets
			/// it, so data built with the other two calls nothing.
			/// </summary>
			public static void taskCompleted(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData wrap = (TaskData)data;
				if (wrap.TaskCompleteDel != null) wrap.TaskCompleteDel(wrap);
			}

			/// <summary>
			/// Carries the task type, the Auto flag, an optional completion delegate and the import
			/// counters between downloadAndImport and its caller.
			/// </summary>
			public class TaskData : NORMETOTaskData_ValvaRel
			{
				private TaskType task;
				public TaskType TaskProp { get { return this.task; } }
				private bool auto;
				public bool Auto { get { return auto; } }
				public delegate void TaskComplete(TaskData wrap);
				private TaskComplete taskCompleteDel;
				public TaskComplete TaskCompleteDel { get { return taskCompleteDel; } }

				/// <summary>
				/// Written only by downloadAndImport: rows inserted and rows skipped as duplicates,
				/// counted separately for each source table.
				/// </summary>
				public int fileUsers_credentials_imported = 0, fileUsers_credentials_duplicate = 0;
				public int fileUsers2_credentials_imported = 0, fileUsers2_credentials_duplicate = 0;

				/// <summary>
				/// This constructor leaves auto false, so downloadAndImport skips the status gate.
				/// The ctrlList that downloadAndImport searches for a progress control is passed
				/// only by the third constructor.
				/// </summary>
				public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, bool async, TaskType task)
					: base(taskAction, taskCompleted, null, false, true, false, null)
				{ this.async = async; this.task = task; }
				public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, bool async, TaskType task, bool auto)
					: base(taskAction, taskCompleted, null, false, true, false, null)
				{ this.async = async; this.task = task; this.auto = auto; }
				public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, bool async, TaskType task, bool auto, TaskComplete taskCompleteDel, List<object> ctrlList)
					: base(taskAction, taskCompleted, null, false, true, false, ctrlList)
				{ this.async = async; this.task = task; this.auto = auto; this.taskCompleteDel = taskCompleteDel; }
			}
			/// <summary>
			/// The automatic path sets type DownloadAndImport; only the Auto flag tells automatic
			/// runs from others, and nothing in this file reads the type.
			/// </summary>
			public enum TaskType { DownloadAndImport_Auto, DownloadAndImport }
		}
		#endregion
		#endregion

		/// <summary>
		/// The int values are what user_type stores, and the ListContainer and ObjSqlHandler
		/// filters compare against them.
		/// </summary>
		public enum UserType { Patient = 0, AuthUser = 1 }
	}
}
