/*
 * Keeps one status record per workstation in the company_status_log table, located through
 * DatabaseLocation.Web and ExternalDB.HieDB, and reads those records back. Task.update gathers the
 * machine's gartelix id and host name, sorts each HIE system into an enabled or a disabled list by
 * looking up its HL7 service in the local database, then updates the row and falls back to
 * inserting it. SqlColumnListStatic, built once under a lock, drives both mapping directions:
 * getDerivedSqlValues turns fields into column values, and setMemberFromSqlValue turns a read row
 * back into fields. ListContainer and ObjSqlHandler join the table to itself so that a search by
 * enabled HIE type looks only at the newest row per gartelix id.
 */
using normeto.opti.utilities;
using static normeto.libs.HIESystem;
using Newtonsoft.Json;
using SqlKata.Compilers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace normeto.libs.Update
{
	/// <summary>
	/// Every instance field carries XmlIgnore, so XML serialization writes none of them, while
	/// [Serializable] still covers them for binary serialization; the HIE type lists are stored as
	/// plain ints, and the two properties below turn them into HIE values.
	/// </summary>
	[Serializable]
	public class CompanyStatusLog : NORMETOObject
	{
		//Members:
		[System.Xml.Serialization.XmlIgnore]
		public int? gartelixId;
		[System.Xml.Serialization.XmlIgnore]
		public string computerName;
		[System.Xml.Serialization.XmlIgnore]
		public string logText;
		[System.Xml.Serialization.XmlIgnore]
		public List<int> enabledHieTypeList;
		[System.Xml.Serialization.XmlIgnore]
		public List<int> disabledHieTypeList;
		[System.Xml.Serialization.XmlIgnore]
		public long? hieServiceActionNotCompleteCount;
		[System.Xml.Serialization.XmlIgnore]
		public long? hieServiceActionCompleteCount;
		[System.Xml.Serialization.XmlIgnore]
		public long? hieServiceActionNotUploadCompleteCount;
		[System.Xml.Serialization.XmlIgnore]
		public long? hieServiceActionUploadCompleteCount;
		[System.Xml.Serialization.XmlIgnore]
		public DateTime? hieServiceActionLastLastModifiedDate;
		[System.Xml.Serialization.XmlIgnore]
		public bool? iniFileHl7ServiceEnabled;

		/// <summary>
		/// Casts each stored int to HIE without checking that the enum defines it, so an unknown
		/// number passes through as an undefined HIE value; e stays null when enabledHieTypeList is
		/// null or empty, so callers must test for null rather than for an empty list.
		/// </summary>
		public List<HIE> EnabledHieTypeEnumList
		{
			get
			{
				List<HIE> e = null;

				if (ValneVo.NotNullOrEmpty(enabledHieTypeList))
				{
					foreach (var ehtl in enabledHieTypeList)
						ValneVo.Add<HIE>(ref e, (HIE)ehtl);
				}

				return e;
			}
		}

		/// <summary>
		/// Works like EnabledHieTypeEnumList but reads disabledHieTypeList, and likewise returns
		/// null rather than an empty list when there is nothing to convert.
		/// </summary>
		public List<HIE> DisabledHieTypeEnumList
		{
			get
			{
				List<HIE> e = null;

				if (ValneVo.NotNullOrEmpty(disabledHieTypeList))
				{
					foreach (var ehtl in disabledHieTypeList)
						ValneVo.Add<HIE>(ref e, (HIE)ehtl);
				}

				return e;
			}
		}

		//Overrides:
		public CompanyStatusLog()
			: base(
				RensaFen.DatabaseLocation.Web,
				NORMETO_SSH_DB.ExternalDB.HieDB
				)
		{ }

		/// <summary>
		/// Chains to the parameterless constructor first, so the web HIE database target is set
		/// before the fields are assigned; gartelixId is a plain int here even though the field is
		/// nullable.
		/// </summary>
		public CompanyStatusLog(
			int gartelixId,
			string computerName,
			string logText,
			List<int> enabledHieTypeList,
			List<int> disabledHieTypeList,
			long? hieServiceActionNotCompleteCount,
			long? hieServiceActionCompleteCount,
			long? hieServiceActionNotUploadCompleteCount,
			long? hieServiceActionUploadCompleteCount,
			DateTime? hieServiceActionLastLastModifiedDate,
			bool? iniFileHl7ServiceEnabled
			)
			: this()
		{
			this.gartelixId = gartelixId;
			this.computerName = computerName;
			this.logText = logText;
			// The caller's list objects are stored by reference, so later changes to them by the
			// caller show up in this object.
			this.enabledHieTypeList = enabledHieTypeList;
			this.disabledHieTypeList = disabledHieTypeList;
			this.hieServiceActionNotCompleteCount = hieServiceActionNotCompleteCount;
			this.hieServiceActionCompleteCount = hieServiceActionCompleteCount;
			this.hieServiceActionNotUploadCompleteCount = hieServiceActionNotUploadCompleteCount;
			this.hieServiceActionUploadCompleteCount = hieServiceActionUploadCompleteCount;
			this.hieServiceActionLastLastModifiedDate = hieServiceActionLastLastModifiedDate;
			this.iniFileHl7ServiceEnabled = iniFileHl7ServiceEnabled;
		}

		/// <summary>
		/// Any source that is null or not a CompanyStatusLog is ignored without error; otherwise
		/// this always copies the id and never does a partial clone.
		/// </summary>
		public override sealed void Copy(NORMETOObject source)
		{
			if (source == null || !(source is CompanyStatusLog))
				return;

			Copy((CompanyStatusLog)source, true, false);
		}

		/// <summary>
		/// Narrows the base type and forwards to the typed overload, keeping the caller's copyId
		/// and partialClone flags.
		/// </summary>
		public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
		{
			if (source == null || !(source is CompanyStatusLog))
				return;

			Copy((CompanyStatusLog)source, copyId, partialClone);
		}

		public virtual void Copy(CompanyStatusLog source, bool copyId, bool partialClone)
		{
			if (source == null)
				return;

			this.gartelixId = source.gartelixId;
			this.computerName = source.computerName;
			this.logText = source.logText;
			// The lists are assigned by reference, so after Copy both objects share the same List
			// instances and a change through one is seen by the other.
			this.enabledHieTypeList = source.enabledHieTypeList;
			this.disabledHieTypeList = source.disabledHieTypeList;
			this.hieServiceActionNotCompleteCount = source.hieServiceActionNotCompleteCount;
			this.hieServiceActionCompleteCount = source.hieServiceActionCompleteCount;
			this.hieServiceActionNotUploadCompleteCount = source.hieServiceActionNotUploadCompleteCount;
			this.hieServiceActionUploadCompleteCount = source.hieServiceActionUploadCompleteCount;
			this.hieServiceActionLastLastModifiedDate = source.hieServiceActionLastLastModifiedDate;
			this.iniFileHl7ServiceEnabled = source.iniFileHl7ServiceEnabled;

			// The derived fields are copied first and BaseCopy then handles the base-class state,
			// including whether the id moves over.
			BaseCopy(source, copyId, partialClone);
		}

		public override int GetHashCode()
		{
			// The hash uses only base-class state, so two objects that differ only in the fields
			// declared here can share a hash code; this stays consistent with Equals, which also
			// requires the base state to match.
			return BaseGetHashCode();
		}

		/// <summary>
		/// A non-null object of another type is unequal rather than an error, and a
		/// CompanyStatusLog goes through the typed overload.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			else if (!(obj is CompanyStatusLog)) return false;
			else return this.Equals((CompanyStatusLog)obj);
		}

		public bool Equals(CompanyStatusLog other)
		{
			if (other == null) return false;
			else return Equals(this, other);
		}

		public static bool Equals(CompanyStatusLog a, CompanyStatusLog b)
		{
			// Two nulls are equal and exactly one null is unequal; past these checks both a and b
			// are known to be non-null.
			if (a == null && b == null) return true;
			if ((a != null && b == null) || (a == null && b != null)) return false;

			// Fields are compared in declaration order and the first difference returns false; the
			// two lists go through ValneVo.ListEquals, and only when every derived field matches
			// does the base-class comparison decide the result.
			if (!object.Equals(a.gartelixId, b.gartelixId)) return false;
			else if (!string.Equals(a.computerName, b.computerName)) return false;
			else if (!string.Equals(a.logText, b.logText)) return false;
			else if (!ValneVo.ListEquals(a.enabledHieTypeList, b.enabledHieTypeList)) return false;
			else if (!ValneVo.ListEquals(a.disabledHieTypeList, b.disabledHieTypeList)) return false;
			else if (!object.Equals(a.hieServiceActionNotCompleteCount, b.hieServiceActionNotCompleteCount)) return false;
			else if (!object.Equals(a.hieServiceActionCompleteCount, b.hieServiceActionCompleteCount)) return false;
			else if (!object.Equals(a.hieServiceActionNotUploadCompleteCount, b.hieServiceActionNotUploadCompleteCount)) return false;
			else if (!object.Equals(a.hieServiceActionUploadCompleteCount, b.hieServiceActionUploadCompleteCount)) return false;
			else if (!object.Equals(a.hieServiceActionLastLastModifiedDate, b.hieServiceActionLastLastModifiedDate)) return false;
			else if (!object.Equals(a.iniFileHl7ServiceEnabled, b.iniFileHl7ServiceEnabled)) return false;
			else return NORMETOObject.Equals(a, b);
		}

		//Definitions for the NORMETO framework to communicate with the appropriate database:
		public override string TableName
		{
			// The name is used both by the base framework and by the raw SqlKata queries further
			// down, which write it out themselves as "company_status_log".
			get { return "company_status_log"; }
		}

		/// <summary>
		/// The three static fields below form a lazy, once-only cache of the column list that every
		/// instance shares.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static bool sqlColumnList_isInit = false;
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static readonly object sqlColumnList_lockObj = new object();
		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static List<SqlColumn> sqlColumnList;
		[System.Xml.Serialization.XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic
		{
			get
			{
				// Double-checked locking: the flag is tested again inside the lock, so a thread
				// that waited on the lock does not build the list a second time, and the flag is
				// set only after the list is complete.
				if (!sqlColumnList_isInit)
				{
					lock (sqlColumnList_lockObj)
					{
						if (!sqlColumnList_isInit)
						{
							sqlColumnList = new List<SqlColumn>();
							// The base columns come first and the columns of this table are added
							// after them; the Sort below then decides the final order.
							sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);
							sqlColumnList.AddRange(new List<SqlColumn>{
								new SqlColumn("gartelix_id", SqlColumn.DataType.Int32),
								new SqlColumn("computer_name", SqlColumn.DataType.String),
								new SqlColumn("log_text", SqlColumn.DataType.String),
								new SqlColumn("enabled_hie_type_list", SqlColumn.DataType.String),
								new SqlColumn("disabled_hie_type_list", SqlColumn.DataType.String),
								new SqlColumn("hie_service_action_not_complete_count", SqlColumn.DataType.Int64),
								new SqlColumn("hie_service_action_complete_count", SqlColumn.DataType.Int64),
								new SqlColumn("hie_service_action_not_upload_complete_count", SqlColumn.DataType.Int64),
								new SqlColumn("hie_service_action_upload_complete_count", SqlColumn.DataType.Int64),
								new SqlColumn("hie_service_action_last_last_modified_date", SqlColumn.DataType.DateTime),
								new SqlColumn("ini_file_hl7service_enabled", SqlColumn.DataType.Bool)
								});

							// The list ends up ordered by column name, not by the order written
							// above, so code should find columns by name, as
							// SearchList_GetFirstMatching does, and never by index.
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

							//Remove list contributors where not necessary:
							SqlColumn toRemove = new SqlColumn("id");
							// id and insert_guid are removed from the combined list after sorting,
							// so lookups for either name in this list do not find the base-class
							// entries.
							ValneVo.RemoveAllMatching(toRemove, sqlColumnList, SqlColumn.CompareName());

							toRemove = new SqlColumn("insert_guid");
							ValneVo.RemoveAllMatching(toRemove, sqlColumnList, SqlColumn.CompareName());

							sqlColumnList_isInit = true;
						}
					}
				}

				return sqlColumnList;
			}
		}

		/// <summary>
		/// Each instance returns the same shared static list, so changing it through one object
		/// changes it for every CompanyStatusLog.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override List<SqlColumn> SqlColumnList
		{
			get { return SqlColumnListStatic; }
		}

		[System.Xml.Serialization.XmlIgnore]
		public override List<NORMETOObjectIdentifier> IdListDerived
		{
			get
			{
				List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();

				// gartelix_id plus computer_name identify a row, so each practice workstation
				// keeps one status row that later runs overwrite.
				idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, gartelixId));
				idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, computerName));

				return idList;
			}
		}

		/// <summary>
		/// The direct casts expect each boxed value to have exactly the declared type, so an Int64
		/// arriving for gartelix_id, for example, throws InvalidCastException instead of
		/// converting.
		/// </summary>
		public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch (col.name)
			{
				case "gartelix_id":
					this.gartelixId = (int?)colVal.value;
					break;
				case "computer_name":
					this.computerName = (string)colVal.value;
					break;
				case "log_text":
					this.logText = (string)colVal.value;
					break;
				case "enabled_hie_type_list":
					// The list is cleared first, so a null or non-string column value leaves it
					// null instead of keeping the earlier contents.
					enabledHieTypeList = null;
					if (colVal.value != null && colVal.value is String)
					{
						// For example, ",3,x,0,1," splits into "3", "x", "0" and "1" with the
						// empty pieces dropped; "x" fails to parse and 0 is below 1, so only 3 and
						// 1 are added, through the sorted insert.
						List<string> strList = NORMETOString.Split((string)colVal.value, new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);


						if (ValneVo.NotNullOrEmpty(strList))
						{
							foreach (string str in strList)
							{
								int i = 0;
								if (!Int32.TryParse(str, out i) || i < 1)
									continue;

								ValneVo.InsertIntoSortedList(ref enabledHieTypeList, i, NORMETOInt.CompareNormal());
							}
						}
					}
					break;
				case "disabled_hie_type_list":
					// Parsed with the same rules as enabled_hie_type_list: only pieces that parse
					// to 1 or more are kept, inserted with the normal int comparer.
					disabledHieTypeList = null;
					if (colVal.value != null && colVal.value is String)
					{
						List<string> strList = NORMETOString.Split((string)colVal.value, new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);


						if (ValneVo.NotNullOrEmpty(strList))
						{
							foreach (string str in strList)
							{
								int i = 0;
								if (!Int32.TryParse(str, out i) || i < 1)
									continue;

								ValneVo.InsertIntoSortedList(ref disabledHieTypeList, i, NORMETOInt.CompareNormal());
							}
						}
					}
					break;
				case "hie_service_action_not_complete_count":
					this.hieServiceActionNotCompleteCount = (long?)colVal.value;
					break;
				case "hie_service_action_complete_count":
					this.hieServiceActionCompleteCount = (long?)colVal.value;
					break;
				case "hie_service_action_not_upload_complete_count":
					this.hieServiceActionNotUploadCompleteCount = (long?)colVal.value;
					break;
				case "hie_service_action_upload_complete_count":
					this.hieServiceActionUploadCompleteCount = (long?)colVal.value;
					break;
				case "hie_service_action_last_last_modified_date":
					this.hieServiceActionLastLastModifiedDate = (DateTime?)colVal.value;
					break;
				case "ini_file_hl7service_enabled":
					this.iniFileHl7ServiceEnabled = (bool?)colVal.value;
					break;
				default:
					// Columns not handled above, such as the base-class columns, are passed on to
					// the base class.
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}
		}

		/// <summary>
		/// Fills the caller's condition collection in place, creating it when null, so the caller
		/// always gets a non-null collection back through the ref parameter.
		/// </summary>
		public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
		{
			if (queryCondColl == null)
				queryCondColl = new SqlQueryConditionCollection();

			// Since & binds more tightly than ||, this reads (Select and idNotIncluded) or Insert:
			// the key pair gartelix_id and computer_name is added for inserts, and for selects
			// only when no id is available to find the row.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) & idNotIncluded || sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
			{
				SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
			}

			// The data columns are written on Insert and Update, while Select never gets them as
			// conditions.
			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) || sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{
				SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("log_text"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.logText)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("enabled_hie_type_list"), SqlColumnList, SqlColumn.CompareName());
				// The queries below search with LIKE '%,N,%', which matches only when a type
				// number has a comma on each side; with N = 3 it matches ",1,3," but neither
				// ",13," nor "3".
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(enabledHieTypeList, ",", true, true))));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("disabled_hie_type_list"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, NORMETOString.getStrFromList(disabledHieTypeList, ",", true, true))));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_service_action_not_complete_count"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hieServiceActionNotCompleteCount)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_service_action_complete_count"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hieServiceActionCompleteCount)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_service_action_not_upload_complete_count"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hieServiceActionNotUploadCompleteCount)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_service_action_upload_complete_count"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hieServiceActionUploadCompleteCount)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("hie_service_action_last_last_modified_date"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.hieServiceActionLastLastModifiedDate)));
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("ini_file_hl7service_enabled"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.iniFileHl7ServiceEnabled)));
			}
		}

		/// <summary>
		/// Replaces both ref collections with new ones: the selected column is id, and the row is
		/// located by the gartelix_id and computer_name pair, the same key IdListDerived reports.
		/// </summary>
		public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
		{
			colColl = new SqlColumnCollection();
			SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), SqlColumnListStatic, SqlColumn.CompareName());
			colColl.setColumn(col);

			condColl = new SqlQueryConditionCollection();
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId)));
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), SqlColumnListStatic, SqlColumn.CompareName());
			condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
		}

		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static IComparer<CompanyStatusLog> GartelixIdComparer = null;
		/// <summary>
		/// The comparer is created on first call and the same instance is returned after that.
		/// </summary>
		public static IComparer<CompanyStatusLog> CompareGartelixId()
		{
			if (GartelixIdComparer == null)
				GartelixIdComparer = new ComparerClasses.CompareGartelixId();

			return GartelixIdComparer;
		}

		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static IComparer<CompanyStatusLog> ComputerNameComparer = null;
		/// <summary>
		/// Cached the same way as CompareGartelixId, through a static field that is filled on first
		/// use.
		/// </summary>
		public static IComparer<CompanyStatusLog> CompareComputerName()
		{
			if (ComputerNameComparer == null)
				ComputerNameComparer = new ComparerClasses.CompareComputerName();

			return ComputerNameComparer;
		}

		[System.Xml.Serialization.XmlIgnore]
		[NonSerialized]
		private static IComparer<CompanyStatusLog> GartelixIdAndLastModifiedDateComparer = null;
		/// <summary>
		/// Returns the cached combined comparer, which sorts by gartelix id and breaks ties by last
		/// modified date.
		/// </summary>
		public static IComparer<CompanyStatusLog> CompareGartelixIdAndLastModifiedDate()
		{
			if (GartelixIdAndLastModifiedDateComparer == null)
				GartelixIdAndLastModifiedDateComparer = new ComparerClasses.CompareGartelixIdAndLastModifiedDate();

			return GartelixIdAndLastModifiedDateComparer;
		}

		public class ComparerClasses
		{
			public class CompareGartelixId : IComparer<CompanyStatusLog>
			{
				public int Compare(CompanyStatusLog a, CompanyStatusLog b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(CompanyStatusLog a, CompanyStatusLog b)
				{
					// A missing gartelix_id sorts before any value, and two missing ids compare
					// equal.
					if (!a.gartelixId.HasValue)
					{
						if (!b.gartelixId.HasValue) return 0;
						else return -1;
					}
					else
					{
						if (!b.gartelixId.HasValue) return 1;
						else return a.gartelixId.Value.CompareTo(b.gartelixId.Value);
					}
				}
			}

			public class CompareComputerName : IComparer<CompanyStatusLog>
			{
				public int Compare(CompanyStatusLog a, CompanyStatusLog b)
				{
					return CompareStatic(a, b);
				}

				public static int CompareStatic(CompanyStatusLog a, CompanyStatusLog b)
				{
					// Only computer_name is compared, using the normal string comparer from
					// NORMETOString.
					return NORMETOString.CompareNormal().Compare(a.computerName, b.computerName);
				}
			}

			public class CompareGartelixIdAndLastModifiedDate : IComparer<CompanyStatusLog>
			{
				public int Compare(CompanyStatusLog a, CompanyStatusLog b)
				{
					return CompareStatic(a, b);
				}
				/// <summary>
				/// Logs with the same gartelix_id are ordered by last modified date.
				/// </summary>
				public static int CompareStatic(CompanyStatusLog a, CompanyStatusLog b)
				{
					// For example, ids 5 and 7 give -1 without looking at dates, while two logs
					// with id 5 are ordered by CompareLastModifiedDate.
					var result = CompareGartelixId().Compare(a, b);
					if (result != 0) return result;
					else return CompareLastModifiedDate().Compare(a, b);
				}
			}
		}

		//Containers:
		public class ListContainer : NORMETOObjectListContainer<CompanyStatusLog>
		{
			//Overrides:
			public ListContainer()
				: base(
				RensaFen.DatabaseLocation.Web,
				NORMETO_SSH_DB.ExternalDB.HieDB
				)
			{ }

			//Methods:
			public bool select(int? gartelixId, string computerName, ThreadWrapper bwWrap)
			{
				//Result columns:
				SqlColumnCollection colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(CompanyStatusLog.SqlColumnListStatic));

				//Conditions:
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();

				// The same variable is reused for each optional condition.
				SqlColumn col = null;

				// Each filter is added only when its argument is given, so select(null, null, ...)
				// adds no conditions and asks for every row with all columns.
				if (gartelixId.HasValue)
				{
					col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, gartelixId.Value)));
				}

				if (computerName != null)
				{
					col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, computerName)));
				}

				//Select:
				return sqlSelect(null, colColl, condColl, false, bwWrap);
			}

			/// <summary>
			/// Selects the newest row for each gartelix id whose enabled list contains hieType,
			/// returning only the key, timestamp and list columns instead of the full column set.
			/// </summary>
			public bool select(int hieType, ThreadWrapper bwWrap)
			{
				//Result columns:
				string tableName = new CompanyStatusLog().getTableName();

				SqlTableIdentifier tableId = new SqlTableIdentifier(tableName, true);

				SqlColumn gartelixIdCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				SqlColumn computerNameCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("computer_name"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				SqlColumn lastModifiedDateTimeCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_modified_datetime"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				SqlColumn enabledHieTypeListCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("enabled_hie_type_list"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				SqlColumn disabledHieTypeListCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("disabled_hie_type_list"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				
				//Get SQL string:
				SqlTableIdentifier secondTableId = new SqlTableIdentifier(tableName, true);

				// The return columns are set in the same order as the query's select list below.
				SqlColumnCollection returnColColl = new SqlColumnCollection();
				returnColColl.setColumn(gartelixIdCol);
				returnColColl.setColumn(computerNameCol);
				returnColColl.setColumn(lastModifiedDateTimeCol);
				returnColColl.setColumn(enabledHieTypeListCol);
				returnColColl.setColumn(disabledHieTypeListCol);

				var query = new SqlKata.Query();
				// The outer table gets the alias a so its columns can be told apart from those of
				// the subquery aliased b.
				query.FromRaw("[" + tableName + "] as [a]");

				// The table is joined to itself. The subquery takes the newest
				// last_modified_datetime per gartelix_id, and the inner join keeps only "a" rows
				// whose timestamp and computer name match it, so older status rows drop out.
				var subQuery = new SqlKata.Query(tableName).As("b");
				subQuery.Select(new string[]
				{
					computerNameCol.name,
				});
				// The maximum timestamp is given a fixed alias so the join condition below can
				// refer to it as b.max_last_modified_datetime.
				subQuery.SelectRaw("max([" + lastModifiedDateTimeCol.name + "]) as [max_last_modified_datetime]");
				subQuery.GroupBy(new string[]
				{
					gartelixIdCol.name
				});

				// Only alias a columns are selected; the LIKE filter is built with raw bracketed
				// identifiers and the commas around hieType, so a type number matches only as a
				// whole list entry.
				query
					.Select(new string[]
					{
						"a." + gartelixIdCol.name,
						"a." + computerNameCol.name,
						"a." + lastModifiedDateTimeCol.name,
						"a." + enabledHieTypeListCol.name,
						"a." + disabledHieTypeListCol.name
					})
					.Join(subQuery, j => j.On("a." + computerNameCol.name, "b." + computerNameCol.name).On("a." + lastModifiedDateTimeCol.name, "b.max_last_modified_datetime"), "inner join")
					.WhereRaw("[a].[" + enabledHieTypeListCol.name + "] like '%," + hieType.ToString() + ",%'");

					// The query is compiled to SQL text here, and that text goes to sqlSelect as a
					// raw statement, without the condition collection, which is passed as null.
					var compilerEngine = new MySqlCompiler();
				var compiled = compilerEngine.Compile(query);

				return sqlSelect(
					tableId,
					returnColColl,
					null,
					compiled.ToString(),
					false,
					null,
					true,
					false,
					bwWrap
					);
			}
		}

		//Task
		public class Task : NORMETOTask
		{
			/// <summary>
			/// Update is the only task type.
			/// </summary>
			public enum TaskType
			{
				Update,
			}

			/// <summary>
			/// Stores the chosen TaskType together with the async flag and passes the callbacks to
			/// the base task data.
			/// </summary>
			public class TaskData : NORMETOTaskData
			{
				private TaskType task;
				public TaskType Task { get { return task; } }

				public TaskData(
						TaskAction taskAction,
						TaskCompleted taskCompleted,
						bool async,
						TaskType task)
						: base(
						  taskAction,
						  taskCompleted,
						  null,
						  false,
						  false,
						  false,
						  null,
						  false
						  )
				{
					//task:
					this.async = async;
					this.task = task;
				}
			}

			/// <summary>
			/// Runs one status report for this machine: it reads the gartelix id and host name,
			/// works out which HIE systems have an active or inactive local HL7 service, and writes
			/// the result to the web table.
			/// </summary>
			public static void update(NORMETOTaskData data)
			{
				// Any data that is null or not Task.TaskData throws, so callers must build this
				// task with TaskData.
				if (data == null || !(data is Task.TaskData))
					throw new Exception();

				Task.TaskData myData = (Task.TaskData)data;

				//Log
				string logStr = "normeto.libs.Update.CompanyStatusLog.Process.update(): starting";
				NORMETOLog.printToLog(logStr);

				// Cancellation is checked only once here, before any database work; after that the
				// routine runs to the end.
				if (ThreadWrapper.cancelled(myData.threadWrap))
					return;

				int gartelixId = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
				string computerName = NORMETOAdmin.getHostName(true);

				StringBuilder sb = new StringBuilder();


				List<int> enabledList = null;
				List<int> disabledList = null;

				// A system is placed in the enabled or disabled list only when a matching HL7
				// service row is found; systems without one appear in neither list.
				List<HIESystem> hieSystemList = HIESystem.AllHieSystemsList;

				if (ValneVo.NotNullOrEmpty(hieSystemList))
				{
					foreach (var hieSystem in hieSystemList)
					{
						// Systems with no Hie value have no type number to record and are skipped.
						if (!hieSystem.Hie.HasValue)
							continue;

						List<HL7Service> hl7ServiceList = null;

						SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
						// The conditions require both hie_type equal to the system's Hie value and
						// name equal to its ServiceName, combined with And.
						condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("hie_type", SqlColumn.DataType.Int32), hieSystem.Hie.Value), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0), SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 0, 0 });
						condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(new SqlColumn("name", SqlColumn.DataType.String), hieSystem.ServiceName), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, 0), SqlQueryCondition.ConjunctionOperator.And, new List<int?> { 0, 1 });

						NORMETOAdmin.Admin.hl7ServiceSelect(
							RensaFen.DatabaseLocation.Local,
							true,
							true,
							1,
							null,
							null,
							null,
							condColl,
							out hl7ServiceList
							);

						if (ValneVo.NotNullOrEmpty(hl7ServiceList))
						{
							// Only the first returned service is looked at, so Active on that row
							// decides which list the type joins.
							HL7Service hl7Service = ValneVo.getValueAtIndex(hl7ServiceList, 0);

							if (hl7Service != null)
							{
								// Types are inserted with the normal int comparer, and the list is
								// created on first insert, so a list with no members stays null.
								if (hl7Service.Active)
									ValneVo.InsertIntoSortedList(ref enabledList, (int)hieSystem.Hie.Value, NORMETOInt.CompareNormal());
								else
									ValneVo.InsertIntoSortedList(ref disabledList, (int)hieSystem.Hie.Value, NORMETOInt.CompareNormal());
							}
						}
					}
				}

				long? hieServiceActionNotCompleteCount = null;

				long? hieServiceActionCompleteCount = null;
				
				long? hieServiceActionNotUploadCompleteCount = null;
				
				long? hieServiceActionUploadCompleteCount = null;


				DateTime? hieServiceActionLastLastModifiedDate = null;

				bool? iniFileHl7ServiceEnabled = null;

				// The four counts, the date and the ini flag go in as the null values set above,
				// and logText is null because sb is empty when it is read.
				CompanyStatusLog obj = new CompanyStatusLog(
					gartelixId,
					computerName,
					sb.Length > 0 ? sb.ToString() : null,
					enabledList,
					disabledList,
					hieServiceActionNotCompleteCount,
					hieServiceActionCompleteCount,
					hieServiceActionNotUploadCompleteCount,
					hieServiceActionUploadCompleteCount,
					hieServiceActionLastLastModifiedDate,
					iniFileHl7ServiceEnabled
					);

				//Update
				if (!obj.sqlUpdate(false))
				{
					// Insert
					if (!obj.sqlInsert(true))
					{
						// Reached only when the update fails and the fallback insert also fails;
						// the message is written to the log in dark red and added to the task's
						// error tracker.
						logStr = "normeto.libs.Update.CompanyStatusLog.Process.update(): failed to update or insert CompanyStatusLog";
						NORMETOLog.printToLog(logStr, System.Drawing.Color.DarkRed);
						NORMETOErrorTracker.addStr(ref myData.errorTracker, logStr, true);
					}
				}
			}
		}

		//Object SQL Handler:
		public class ObjSqlHandler : NORMETOObjectSqlHandler<CompanyStatusLog>
		{
			//Overrides:
			public ObjSqlHandler()
				: base(
				RensaFen.DatabaseLocation.Web,
				NORMETO_SSH_DB.ExternalDB.HieDB
				)
			{ }

			//Methods:
			public List<int> getGartelixIdsWhereHieIntegrationEnabled(int hieType, ThreadWrapper bwWrap)
			{
				// The table name is written out here, and again in the raw query, instead of being
				// read from TableName.
				SqlTableIdentifier tableIdQ1 = new SqlTableIdentifier(
					"company_status_log",
					true
					);

				SqlColumnCollection retColCollQ1 = new SqlColumnCollection();

				// The only return column is gartelix_id, and it matches the query's single
				// selected column.
				SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("gartelix_id"), CompanyStatusLog.SqlColumnListStatic, SqlColumn.CompareName());
				retColCollQ1.setColumn(col);


				//Get SQL string:
				var query = new SqlKata.Query();
				// The outer table is aliased a to match the a.* references in the select, join and
				// where clauses below.
				query.FromRaw("[company_status_log] as [a]");

				// Same self-join as ListContainer.select(int, ...), so that only the newest row
				// per gartelix_id is tested for the enabled type.
				var subQuery = new SqlKata.Query("company_status_log").As("b");
				subQuery.Select(new string[]
				{
					"computer_name",
				});
				subQuery.SelectRaw("max([last_modified_datetime]) as [max_last_modified_datetime]");
				subQuery.GroupBy(new string[]
				{
					"gartelix_id"
				});

				query
					.Select(new string[]
					{
						"a.gartelix_id",
					})
					.Join(subQuery, j => j.On("a.computer_name", "b.computer_name").On("a.last_modified_datetime", "b.max_last_modified_datetime"), "inner join")
					.WhereRaw("[a].[enabled_hie_type_list] like '%," + hieType + ",%'");

				// The compiled query is passed to the handler's select as raw SQL text, together
				// with the expected return column.
				var compilerEngine = new MySqlCompiler();
				var compiled = compilerEngine.Compile(query);

				SqlQueryOutput sqlOutputQ1 = select(
					tableIdQ1,
					retColCollQ1,
					compiled.ToString(),
					bwWrap
					);

				// A null output, a missing row collection or one that is not ready all give null
				// rather than an empty list.
				if (sqlOutputQ1 != null && sqlOutputQ1.rowValColl != null && sqlOutputQ1.rowValColl.ready())
				{
					List<int> retVal = null;
					foreach (RowValue rowVal in sqlOutputQ1.rowValColl.rowValueList)
					{
						// Rows that are not ready, whose first value is null, or whose first value
						// is not a boxed int, for example one read as long, are skipped.
						if (!rowVal.ready() || rowVal.colValueList[0].value == null || !(rowVal.colValueList[0].value is int))
							continue;

						ValneVo.InsertIntoSortedList(ref retVal, (int)rowVal.colValueList[0].value, NORMETOInt.CompareNormal());
					}

					// The ids come back through the sorted insert with the normal int comparer;
					// retVal is still null when no row passed the checks.
					return retVal;
				}
				else return null;
			}
		}
	}
}
