/*
 * Maps rows of the "file_users" table in the Web location's PatientPortal database to objects, and
 * creates portal logins for patients. The instance part defines the sorted column list, which is
 * built once and shared, plus the field-to-column mapping and the equality and copy rules. The SQL
 * layer uses these to read and write rows keyed by gartelixid and acctid. ListContainer loads rows
 * by those keys, and ObjSqlHandler runs distinct-acctid and count(*) queries. Task.add builds a
 * login for a Patient, upserts it here, then writes a FileUsers_Local row and a credential history
 * row in turn, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.NORMETO_SSH_DB;
using VelteRix;


namespace normeto.libs
{
	/// <summary>
	/// Serializable entity for one file_users row; acctid and date come from the base class and
	/// take part in keys and SQL mapping alongside the fields declared here.
	/// </summary>
	[Serializable()]
	public class FileUsers_Web : NORMETOObject
	{
		/// <summary>
		/// First half of the row key: it goes first in IdListDerived and is always a Select/Insert
		/// condition together with the base-class acctid.
		/// </summary>
		public int gartelixid;
		
		public string username;
		public string password;
		public string notes;
		public string first;
		public string last;
		/// <summary>
		/// Nullable so a missing birth date survives a round trip; it is mapped to a Date column,
		/// not DateTime.
		/// </summary>
		public DateTime? dob;
		public string email;
		/// <summary>
		/// Loaded from SQL, compared and copied, but getDerivedSqlValues does not include it, so
		/// inserts and updates leave the stored value as the database has it.
		/// </summary>
		public int maxtries;

		//sql params
		[NonSerialized()]
		[System.Xml.Serialization.XmlIgnore]
		private static bool sqlColumnList_isInit = false;
		[NonSerialized()]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();
		[NonSerialized()]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList = null;




		/// <summary>
		/// Binds the object to the Web location and the PatientPortal external database, so every
		/// query this object makes goes there.
		/// </summary>
		public FileUsers_Web()
			: base(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal)
		{ }

		/// <summary>
		/// The date argument fills the base-class date, which setMemberFromSqlValue and
		/// getDerivedSqlValues map to the createdate column.
		/// </summary>
		public FileUsers_Web(int garteLixId, int acctid, string username, string password, DateTime date, string first, string last, DateTime? dob, string email, string notes, int maxtries)
			: base(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal)
		{
			this.gartelixid = garteLixId;
			this.acctid = acctid;
			this.username = username;
			this.password = password;
			this.date = date;
			this.first = first;
			this.last = last;
			this.dob = dob;
			this.email = email;
			this.notes = notes;
			this.maxtries = maxtries;
		}


		/// <summary>
		/// Identity is the pair (gartelixid, acctid), in that order, both typed as Id.
		/// </summary>
		public override List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				List<NORMETOObjectIdentifier> objIdList = new List<NORMETOObjectIdentifier>();
				objIdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixid));
				objIdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, acctid));
				return objIdList;
			}
		}

		/// <summary>
		/// Hash comes only from the base class, so changing username, password or the other fields
		/// here does not change the hash of an object already in a hash set.
		/// </summary>
		public override int GetHashCode()
		{
			return BaseGetHashCode();
		}

		/// <summary>
		/// Returns false for null or any other type before handing the object on as a
		/// NORMETOObject.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (!(obj is FileUsers_Web)) return false;
			return Equals((NORMETOObject)(FileUsers_Web)obj);
		}

		/// <summary>
		/// Two nulls are equal and one null is not; otherwise every field declared here is compared
		/// in turn, strings by ordinal value and dob through Object.Equals so two nulls match,
		/// before the base comparison has the final say.
		/// </summary>
		public static bool Equals(FileUsers_Web a, FileUsers_Web b)
		{
			if (a == null && b == null) return true;
			if ((a != null && b == null) || (a == null && b != null)) return false;
			if (!a.gartelixid.Equals(b.gartelixid)) return false;
			if (!string.Equals(a.username, b.username)) return false;
			if (!string.Equals(a.password, b.password)) return false;
			if (!string.Equals(a.notes, b.notes)) return false;
			if (!string.Equals(a.first, b.first)) return false;
			if (!string.Equals(a.last, b.last)) return false;
			if (!Object.Equals(a.dob, b.dob)) return false;
			if (!string.Equals(a.email, b.email)) return false;
			if (!a.maxtries.Equals(b.maxtries)) return false;
			return NORMETOObject.Equals(a, b);
		}

		/// <summary>
		/// Default copy keeps the source id (copyId true) and does a full clone (partialClone
		/// false); a null or non-FileUsers_Web source is silently ignored.
		/// </summary>
		public override void Copy(NORMETOObject source)
		{
			if (source == null || !(source is FileUsers_Web)) return;
			this.Copy((FileUsers_Web)source, true, false);
		}

		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null || !(source is FileUsers_Web)) return;
			this.Copy((FileUsers_Web)source, copyId, partialClone);
		}

		/// <summary>
		/// Copies the fields declared here, then lets BaseCopy handle the base-class state
		/// according to copyId and partialClone.
		/// </summary>
		public virtual void Copy(FileUsers_Web source, bool copyId, bool partialClone)
		{
			if (source == null) return;
			this.gartelixid = source.gartelixid;
			this.username = source.username;
			this.password = source.password;
			this.notes = source.notes;
			this.first = source.first;
			this.last = source.last;
			this.dob = source.dob;
			this.email = source.email;
			this.maxtries = source.maxtries;
			this.BaseCopy(source, copyId, partialClone);
		}

		public override string TableName
		{
			get { return "file_users"; }
		}

		/// <summary>
		/// Lazily builds the eleven-column list once under the lock. The second check inside the
		/// lock stops two threads that both saw false from building it twice.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				if (!sqlColumnList_isInit)
				{
					lock (sqlColumnList_lockObj)
					{
						if (!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
								new SqlColumn("gartelixid", SqlColumn.DataType.Int32),
								new SqlColumn("username", SqlColumn.DataType.String),
								new SqlColumn("password", SqlColumn.DataType.String),
								new SqlColumn("acctid", SqlColumn.DataType.Int32),
								new SqlColumn("notes", SqlColumn.DataType.String),
								new SqlColumn("first", SqlColumn.DataType.String),
								new SqlColumn("last", SqlColumn.DataType.String),
								new SqlColumn("dob", SqlColumn.DataType.Date),
								new SqlColumn("email", SqlColumn.DataType.String),
								new SqlColumn("createdate", SqlColumn.DataType.DateTime),
								new SqlColumn("maxtries", SqlColumn.DataType.Int32)
							}));
							
							// Sorting must come before the flag is set; lookups by name rely on
							// this order.
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
							sqlColumnList_isInit = true;
						}
					}
				}

				return sqlColumnList;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public override List<SqlColumn> SqlColumnList
		{
			get
			{
				return SqlColumnListStatic;
			}
		}

		/// <summary>
		/// Routes one column value into its field. createdate fills the base-class date, and acctid
		/// and any unlisted column fall to the base setter. gartelixid and maxtries are unboxed
		/// straight to int, so a null value in those columns throws instead of becoming 0.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch (col.name)
			{
				case "gartelixid":
					this.gartelixid = (int)colVal.value;
					break;

				case "username":
					this.username = (string)colVal.value;
					break;

				case "password":
					this.password = (string)colVal.value;
					break;

				case "createdate":
					this.date = (DateTime?)colVal.value;
					break;
				
				case "notes":
					this.notes = (string)colVal.value;
					break;

				case "first":
					this.first = (string)colVal.value;
					break;
				
				case "last":
					this.last = (string)colVal.value;
					break;

				case "dob":
					this.dob = (DateTime?)colVal.value;
					break;

				case "email":
					this.email = (string)colVal.value;
					break;

				case "maxtries":
					this.maxtries = (int)colVal.value;
					break;

				default:
					this.setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		}

		/// <summary>
		/// Adds the key conditions (gartelixid, acctid) only for Select and Insert; for other
		/// action types it adds nothing. idNotIncluded is always reported false.
		/// </summary>
		public override void getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
		{
			SqlColumn sqlCol = null;
			idNotIncluded = false;
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
			{
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.gartelixid)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.acctid)));
			}
		}

		/// <summary>
		/// Supplies the non-key values only for Insert and Update; other action types add nothing.
		/// maxtries is never included.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			SqlColumn sqlCol = null;
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("username"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.username)));

				// An empty or null password is left out, so an update keeps the stored password
				// rather than blanking it.
				if (!String.IsNullOrEmpty(this.password))
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("password"), SqlColumnList, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.password)));
				}

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("notes"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.notes)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("first"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.first)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.last)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("dob"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.dob)));

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("email"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.email)));

				// createdate is written only when date has a value, so a null date never
				// overwrites an existing one.
				if (this.date.HasValue)
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("createdate"), SqlColumnList, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, this.date)));
				}
			}
		}

		/// <summary>
		/// Always reports the key as set, whatever gartelixid and acctid hold.
		/// </summary>
		protected override bool primaryKeyIsSet()
		{
			return true;
		}



		protected override void deserialize<T>(string xml)
		{
		}






		/// <summary>
		/// Loads lists of FileUsers_Web rows from the same Web/PatientPortal database.
		/// </summary>
		public class ListContainer : NORMETOObjectListContainer<FileUsers_Web>
		{
			public ListContainer()
				: base(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, null)
			{ }

			/// <summary>
			/// Selects all columns where gartelixid matches and, if acctid is given, where acctid
			/// matches too; with acctid null it returns every account for that gartelixid.
			/// </summary>
			public bool select(int garteLixId, int? acctid, ThreadWrapper bwWrap)
			{
				SqlColumn sqlCol = null;
				// A fresh copy of the shared column list, so changes made to colColl during the
				// query cannot alter SqlColumnListStatic.
				SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, garteLixId), SqlQueryCondition.Operator.EqualTo));

				if (acctid.HasValue)
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, acctid.Value), SqlQueryCondition.Operator.EqualTo));
				}

				return this.sqlSelect(null, colColl, queryCondColl, false, bwWrap);
			}

			/// <summary>
			/// A null colColl means all columns. A null or empty acctidList adds no acctid filter;
			/// otherwise the list becomes an IN condition, so [3, 7] matches rows with acctid 3 or
			/// 7.
			/// </summary>
			public bool select(SqlColumnCollection colColl, int garteLixId, List<int> acctidList, ThreadWrapper bwWrap)
			{
				if (colColl == null)
					colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));

				SqlColumn sqlCol = null;
				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, garteLixId), SqlQueryCondition.Operator.EqualTo));

				if (ValneVo.NotNullOrEmpty(acctidList))
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), SqlColumnListStatic, SqlColumn.CompareName());
					// The IN condition takes a List<Object>, so the int list is converted first.
					List<Object> listOfObj = ListUtil.convertListToListOfObject<Object>(acctidList);
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, listOfObj), SqlQueryCondition.Operator.In));
				}

				return this.sqlSelect(null, colColl, queryCondColl, false, bwWrap);
			}
		}

		/// <summary>
		/// Runs aggregate and ad hoc queries against file_users that do not map to full objects.
		/// </summary>
		public class ObjSqlHandler : NORMETOObjectSqlHandler<FileUsers_Web>
		{
			public ObjSqlHandler()
				: base(RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, null)
			{}

			/// <summary>
			/// Returns the distinct acctids for a gartelixid in ascending order, or null if the
			/// query output is missing or not ready.
			/// </summary>
			public List<int> getAcctids(int garteLixId, ThreadWrapper bwWrap)
			{
				SqlColumnCollection colColl = new SqlColumnCollection();
				// The raw expression "distinct(acctid)" is passed as the column name, so each
				// acctid appears once in the result.
				colColl.setColumn(new SqlColumn("distinct(acctid)", SqlColumn.DataType.Int32));

				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, garteLixId), SqlQueryCondition.Operator.EqualTo));

				SqlQueryOutput output = this.select(colColl, queryCondColl, bwWrap);

				if (output == null || output.rowValColl == null || !output.rowValColl.ready())
					return null;
				
				// Starts null and is passed by ref, so the sorted-insert helper works on this
				// variable as rows are added.
				List<int> acctidList = null;
				foreach (RowValue row in output.rowValColl.rowValueList)
				{
					// Rows that are not ready, or whose first value is null or not an Int32, are
					// skipped instead of failing the whole list.
					if (!row.ready() || !(row.colValueList[0].value != null) || !row.colValueList[0].value.GetType().IsAssignableFrom(typeof(Int32)))
						continue;

					ValneVo.InsertIntoSortedList(ref acctidList, (Int32)row.colValueList[0].value, NORMETOInt.CompareNormal());
				}

				return acctidList;
			}

			/// <summary>
			/// Counts rows matching every argument that is supplied. A null gartelixid, or an empty
			/// username or password, adds no condition, so passing all three empty counts the whole
			/// table.
			/// </summary>
			public int getCount(int? gartelixid, string username, string password, ThreadWrapper threadWrap)
			{
				SqlColumn sqlCol = null;
				SqlColumnCollection colColl = new SqlColumnCollection();
				colColl.setColumn(new SqlColumn("count(*)", SqlColumn.DataType.Int32));

				SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
				if (gartelixid.HasValue)
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelixid"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, gartelixid.Value)));
				}

				if (!String.IsNullOrEmpty(username))
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("username"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, username)));
				}

				if (!String.IsNullOrEmpty(password))
				{
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("password"), SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, password)));
				}

				SqlQueryOutput output = this.select(colColl, queryCondColl, threadWrap);

				// A failed or unready query yields 0, which callers cannot tell apart from "no
				// matching rows".
				if (output == null || output.rowValColl == null || !output.rowValColl.ready())
					return 0;

				RowValue row = ValneVo.getValueAtIndex(output.rowValColl.rowValueList, 0);
				if (!row.ready())
					return 0;

				// count(*) comes back as the single value of the first row and is unboxed to int.
				return (int)row.colValueList[0].value;
			}
		}

		/// <summary>
		/// Background work on file_users; TaskType has only Add, dispatched to add().
		/// </summary>
		public class Task : NORMETOTask
		{
			public enum TaskType { Add };
			/// <summary>
			/// Carries the Add request's patient and receives the results: the created
			/// FileUsers_Local and the new portal password.
			/// </summary>
			public class TaskData : NORMETOTaskData_ValvaRel
			{
				private TaskType task;
				private Patient pat;
				private FileUsers_Local fileUserLocal;	//a return object
				public string newPatientPortalPassword;	//a return object

				public TaskType TaskProp
				{ get { return task; } }
				public Patient Pat
				{ get { return pat; } }
				public FileUsers_Local FileUserLocal
				{
					get { return fileUserLocal; }
					set { fileUserLocal = value; }
				}

				/// <summary>
				/// errorTracker is passed by ref: if the caller passes null, a new tracker is
				/// created and handed back, so caller and task share the same instance.
				/// </summary>
				public TaskData(TaskAction taskAction, TaskCompleted taskCompleted, bool async, TaskType task, Patient pat, List<object> ctrlList,
					ThreadWrapper parentThreadWrap, ref NORMETOErrorTracker errorTracker)
					: base(taskAction, taskCompleted, parentThreadWrap, false, true, false, ctrlList)
				{
					this.async = async;
					this.task = task;

					this.pat = pat;

					if (errorTracker == null)
						errorTracker = new NORMETOErrorTracker();
					this.errorTracker = errorTracker;
				}
			}

			/// <summary>
			/// Validates the patient, then builds or completes its portal login, writes it, writes
			/// the local row and the credential history, and finally warns if the patient has no
			/// valid email. Errors go to taskData.errorTracker and the log, and are not thrown.
			/// </summary>
			public static void add(NORMETOTaskData data)
			{
				StringBuilder sb = null;
				// Anything other than a TaskData is a programming error and fails with a bare
				// Exception.
				if (data == null || !(data is TaskData)) throw new Exception();
				TaskData taskData = (TaskData)data;

				string debugStr = NORMETOStackTrace.getTypeAndMethodStr() + "starting";
				NORMETOLog.printToLog(debugStr);

				// Cancellation is checked before each costly step; a cancelled task returns
				// without recording an error.
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

				LoadingProgressCtrl ctrl = null;
				// Uses the first LoadingProgressCtrl found in ctrlList, if any; with none, the
				// ProgressTracker runs without a control.
				if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
				{
					foreach (Object obj in taskData.ctrlList)
					{
						if (!(obj is LoadingProgressCtrl)) continue;
						ctrl = (LoadingProgressCtrl)obj;
						break;
					}
				}
				ProgressTracker progTracker = new ProgressTracker(ctrl, 0);
				if (ctrl != null) ctrl.initFromProgressTracker(progTracker, taskData.threadWrap);
				progTracker.addLog(debugStr);

				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

				// Both name checks run even if the first fails, so a patient missing both names
				// gets two errors plus the summary below.
				bool error = false;
				if (taskData.Pat == null)
				{
					sb = new StringBuilder();
					sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: Pat parameter is null");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
					NORMETOLog.printToLog(sb.ToString());
					error = true;
				}
				else
				{
					if (String.IsNullOrEmpty(taskData.Pat.patient_first_name))
					{
						sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: patient first name is missing");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
						NORMETOLog.printToLog(sb.ToString());
						error = true;
					}

					if (String.IsNullOrEmpty(taskData.Pat.patient_last_name))
					{
						sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: patient last name is missing");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
						NORMETOLog.printToLog(sb.ToString());
						error = true;
					}
					if (error)
					{
						sb = new StringBuilder();
						sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: required parameter is missing");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
						NORMETOLog.printToLog(sb.ToString());
					}
					else
					{
						FileUsers_Web fileUsersWeb = new FileUsers_Web();
						// The gartelixid comes from the application's shared data, not from the
						// patient.
						int gartelixid = Admin.AppDataCont.getRALNEDORUpdates().gartelixid;
						fileUsersWeb.gartelixid = gartelixid;
						fileUsersWeb.acctid = taskData.Pat.acctid;
						fileUsersWeb.first = taskData.Pat.patient_first_name;
						fileUsersWeb.last = taskData.Pat.patient_last_name;
						fileUsersWeb.dob = taskData.Pat.birthday;
						fileUsersWeb.email = taskData.Pat.getEmailAddress();

						// Reads any existing createdate, username and password for this
						// (gartelixid, acctid), because a Select supplies both key conditions.
						// Running Add again for the same patient therefore reuses the existing
						// login instead of making a new one.
						SqlColumnCollection colColl = new SqlColumnCollection();
						colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("createdate"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName()));
						colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("username"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName()));
						colColl.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("password"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName()));
						fileUsersWeb.sqlSelect<FileUsers_Web>(colColl);

						// A new row gets Admin.getWStime() as its create date.
						if (!fileUsersWeb.date.HasValue)
							fileUsersWeb.date = Admin.getWStime();

						// A missing password becomes a 10-character unique key in upper case.
						if (String.IsNullOrEmpty(fileUsersWeb.password))
							fileUsersWeb.password = Utilities.GetUniqueKey(10).ToUpper();

						// Looks for a free username of the form Last_First, then Last_First_1,
						// Last_First_2 and so on. For "Smith"/"Ann", if Smith_Ann and Smith_Ann_1
						// are taken, Smith_Ann_2 is chosen. The loop ends only on a free name or
						// on cancellation.
						if (String.IsNullOrEmpty(fileUsersWeb.username))
						{
							int i = 0;
							while (true)
							{
								if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

								string tempLogin = taskData.Pat.patient_last_name + "_" + taskData.Pat.patient_first_name;
								if (i > 0)
									tempLogin = tempLogin + "_" + i;

								FileUsers_Web.ObjSqlHandler objFileUsersWeb = new FileUsers_Web.ObjSqlHandler();
								// The count is limited to this gartelixid; the password is null,
								// so it adds no condition.
								int count = objFileUsersWeb.getCount(gartelixid, tempLogin, null, taskData.threadWrap);
								if (count > 0)
								{ }
								else
								{
									fileUsersWeb.username = tempLogin;
									break;
								}
								i++;
							}
						}

						if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

						SqlColumn sqlCol = null;
						SqlQueryConditionCollection queryCondColl = null;
						queryCondColl = new SqlQueryConditionCollection();
						// These six values are handed to sqlUpdateInsert; createdate is not among
						// them.
						queryCondColl.disableAutoColumn = true;
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("username"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.username)));
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("password"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.password)));
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("first"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.first)));
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.last)));
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("dob"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.dob)));
						sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("email"), FileUsers_Web.SqlColumnListStatic, SqlColumn.CompareName());
						queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersWeb.email)));

						// On failure nothing further is written and no password is returned.
						if (!fileUsersWeb.sqlUpdateInsert<FileUsers_Web>(queryCondColl, null, false))
						{
							sb = new StringBuilder();
							sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: failed to update or insert into file_users web DB table");
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
							NORMETOLog.printToLog(sb.ToString());
						}
						else
						{
							// The password goes back to the caller as soon as the web row is
							// saved, even if later steps fail.
							taskData.newPatientPortalPassword = fileUsersWeb.password;
							Admin.addUserLog(46, 5, null, 2, taskData.Pat.acctid);

							// The local copy starts with sent_email false, and only that column is
							// set explicitly in its upsert.
							FileUsers_Local fileUsersLocal = FileUsers_Local.convert_FileUsers_PatientPortal(fileUsersWeb);
							fileUsersLocal.sent_email = false;

							queryCondColl = new SqlQueryConditionCollection();
							queryCondColl.disableAutoColumn = true;
							sqlCol = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
							queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(sqlCol, fileUsersLocal.sent_email)));

							if (!fileUsersLocal.sqlUpdateInsert<FileUsers_Local>(queryCondColl, null, false))
							{
								sb = new StringBuilder();
								sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: failed to update or insert into file_users_local DB table");
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
								NORMETOLog.printToLog(sb.ToString());
							}
							else
							{
								// Records the credentials just written in the history log; this
								// runs only after both upserts succeed.
								PatientPortal_CredentialHistory_Log credHistory = PatientPortal_CredentialHistory_Log.convert_FileUsers_PatientPortal(fileUsersWeb);
								if (!credHistory.sqlInsert<PatientPortal_CredentialHistory_Log>(true))
								{
									sb = new StringBuilder();
									sb.Append(NORMETOStackTrace.getTypeAndMethodStr()).Append("Error: failed to insert PatientPortal_CredentialHistory_Log");
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, sb.ToString(), true);
									NORMETOLog.printToLog(sb.ToString());
								}
								else
								{
									// FileUserLocal is set only when all three writes succeed, so
									// a null value tells the caller the chain stopped early.
									taskData.FileUserLocal = fileUsersLocal;

									//display new credentials
									if (!NORMETOEmail.testEmailAddressIsValid(taskData.Pat.getEmailAddress()))
									{
										AuditLog_RecordAction.AddWrapper ar = null;

										//patient's email address is not valid
										StringBuilder sbMessage = new StringBuilder();
										sbMessage.Append("Patient Portal credentials were just automatically generated for the the patient (").Append(taskData.Pat.getName(out ar)).Append(")")
											.Append(" and the patient does not have a valid email address to send them to.")
											.Append("\r\n\r\n")
											.Append("Please make sure to provide the patient with the credentials via a different means.");
										// The message box is shown through
										// UIHelper.UIThreadInvokeSync on mainPageCntrl, because
										// the task may be running off the UI thread.
										UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new System.Windows.Forms.MethodInvoker(delegate { CustomMessageBox.ShowBox("Warning", sbMessage.ToString(), true); }));
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
