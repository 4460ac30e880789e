/*
 * Stores portal user rows for patient accounts in the file_users_local table, keyed by account id,
 * user type and refid, and runs the tasks that fill and use those rows. The FileUsers_Local object
 * supplies the column list, SQL value hooks, equality, copy and comparers that the NORMETOObject
 * base and the nested ListContainer and ObjSqlHandler use to select, upsert and delete rows. The
 * nested Task class holds three flows. checkPatient pulls one account's portal users into the
 * local table, creates portal credentials when none exist, emails them and may push the new
 * password to a FHIR server. downloadAndImport copies the portal users of every account in batches
 * of 100, and downloadAndImport_auto decides whether that bulk import runs at all. The shared
 * state between the flows is the FileUsers_Download INI record: it is marked as running, cleared
 * on failure, and rewritten as complete on success, and checkPatient skips its per-account
 * download once it shows complete.
 */
namespace normeto.libs
{
	using System;
	using System.Collections.Generic;
	
	using System.Text;
	using System.Linq;
	
	using normeto.opti.utilities;
	
	using static NORMETO_SSH_DB;
	using normeto.opti.aims;
	using NORMETOStackTrace = VelteRix.NORMETOStackTrace;
	

	[Serializable]
	public class FileUsers_Local : NORMETOObject
	{
		/// <summary>
		/// Numeric values are what gets stored in the user_type column and in the userType field,
		/// so existing values must not be renumbered.
		/// </summary>
		public enum UserType : int
		{
			Patient = 0,
			AuthUser = 1
		}
		/// <summary>
		/// Raw user_type value backing UserTypeEnum; kept as an int so it maps straight to the
		/// Int32 column and to the id list and comparers.
		/// </summary>
		public int userType;
		/// <summary>
		/// Third part of the row key together with acctid and userType; converted patient rows get
		/// 0, authorized-user rows get the portal's refid.
		/// </summary>
		public int refid;
		public string username;
		public string notes;
		public string email;
		/// <summary>
		/// Set to true by checkPatient after the credentials email goes out; rows built by the
		/// converters leave it at its default false.
		/// </summary>
		public bool sent_email;

		/// <summary>
		/// Column list shared by every instance and built once on first use of SqlColumnListStatic;
		/// excluded from binary and XML serialization since it is static metadata.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;
		
		/// <summary>
		/// Typed view over the int userType field; setting it writes the enum's numeric value.
		/// </summary>
		public UserType UserTypeEnum
		{
			set
			{
				this.userType = (int)value;
			}
			get
			{
				// Parses the int's decimal string back into the enum, so 1 yields AuthUser;
				// Enum.Parse accepts numeric strings that match no named member, returning that
				// number cast to UserType.
				return (UserType)Enum.Parse(typeof(UserType), userType.ToString());
			}
		}



		public
		FileUsers_Local() : base()
		{

		}	//end default constructor


		/// <summary>
		/// The password argument is accepted but not stored in any field; sent_email keeps its
		/// default of false.
		/// </summary>
		public
		FileUsers_Local(int acctid, UserType userType, int refid, string username, string password, string email, 
			string notes, DateTime? date) :
			base()
		{
			// acctid and date are members inherited from NORMETOObject, set here alongside the
			// class's own fields.
			this.acctid = acctid;
			this.userType = (int)userType;
			this.refid = refid;
			this.username = username;
			this.email = email;
			this.notes = notes;
			this.date = date;
		}	//end constructor




		/*		BASE METHODS OVERRIDES		*/
		public override List<NORMETOObjectIdentifier>
		IdListDerived
		{
			// Identity of a row is the triple acctid, userType, refid, the same three columns
			// getBaseSqlValues_id emits and CompareAcctidAndUserTypeAndRefid orders by.
			get
			{
				var output = new List<NORMETOObjectIdentifier>();
				output.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.acctid));
				output.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.userType));
				output.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.refid));
				return output;
			}    
		}


		public override Boolean
		Equals(Object obj)
		{
			// Any object that is null or not a FileUsers_Local is unequal; otherwise the typed
			// overload decides.
			if (obj == null || !(obj is FileUsers_Local)) return false;
			return Equals((FileUsers_Local)obj);
		}	//end Equals

		

		public virtual Boolean
		Equals(FileUsers_Local other)
		{
			if (other == null) return false;
			return Equals(this, other);
		}	//end Equals




		/// <summary>
		/// Two nulls are equal and one null is unequal; otherwise the six fields declared here are
		/// compared first and the rest (such as acctid and date) is left to NORMETOObject.Equals.
		/// </summary>
		public static Boolean
		Equals(FileUsers_Local a, FileUsers_Local b)
		{
			if (a == null && b == null) return true;
			if (a == null && b != null) return false;
			if (a != null && b == null) return false;

			if (!a.userType.Equals(b.userType)) return false;
			if (!a.refid.Equals(b.refid)) return false;
			if (!String.Equals(a.username, b.username)) return false;
			if (!String.Equals(a.notes, b.notes)) return false;
			if (!String.Equals(a.email, b.email)) return false;
			// Object.Equals boxes both bools; the result matches a plain comparison of the two
			// values.
			if (!Object.Equals(a.sent_email, b.sent_email)) return false;

			return NORMETOObject.Equals(a, b);
		}	//end Equals




		/// <summary>
		/// Shorthand for the three-argument copy with copyId true and partialClone false; a source
		/// of another type is ignored and nothing is copied.
		/// </summary>
		public override void
		Copy(NORMETOObject source)
		{
			if (source == null || !(source is FileUsers_Local)) return;
			Copy((FileUsers_Local)source, true, false);
		}	//end Copy


		public override void
		Copy(NORMETOObject source, Boolean copyId, Boolean partialClone)
		{
			if (source == null || !(source is FileUsers_Local)) return;
			Copy((FileUsers_Local)source, copyId, partialClone);
		}	//end Copy


		/// <summary>
		/// Copies the six fields declared here, then hands the base members, id handling and
		/// partial-clone choice to BaseCopy.
		/// </summary>
		public virtual void
		Copy(FileUsers_Local source, Boolean copyId, Boolean partialClone)
		{
			if (source == null) return;
			

			this.userType = source.userType;
			this.refid = source.refid;
			this.username = source.username;
			this.notes = source.notes;
			this.email = source.email;
			this.sent_email = source.sent_email;
			
			base.BaseCopy(source, copyId, partialClone);
		}	//end Copy


		/// <summary>
		/// Hash comes only from the base members, so objects that differ only in the fields
		/// declared here share a hash code.
		/// </summary>
		public override Int32
		GetHashCode()
		{
			return BaseGetHashCode();
		}	//end GetHashCode
		/*		END OF BASE METHODS OVERRIDES		*/




		/*		CASTING METHODS OVERRIDES		*/
		public static FileUsers_Local
		convert_FileUsers_PatientPortal(FileUsers_Web item)
		{
			if (item == null) return null;

			var output = new FileUsers_Local(item.acctid, UserType.Patient, 0, item.username, "", item.email, item.notes, item.date);
			return output;
		}	//end convert_FileUsers_PatientPortal


		/// <summary>
		/// Builds an AuthUser row from a portal file_users2 record, keeping that record's refid so
		/// several authorized users of one account stay distinct.
		/// </summary>
		public static FileUsers_Local
		convert_FileUsers2_PatientPortal(FileUsers2_Web item)
		{
			if (item == null) return null;

			var output = new FileUsers_Local(item.acctid, UserType.AuthUser, item.refid, item.username, "", item.email, item.notes, item.date);
			return output;
		}	//end convert_FileUsers2_PatientPortal
		/*		END OF CASTING METHODS OVERRIDES		*/




		/*		BASE STATIC PROPERTIES, SQL, ETC		*/
		public override String
		TableName
		{
			get
			{
				return "file_users_local";
			}
		}	//end TableName


		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static Boolean sqlColumnList_isInit = false;
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly Object sqlColumnList_lockObj = new Object();
		/// <summary>
		/// Lazily builds the column list with double-checked locking: the outer test skips the lock
		/// once built and the inner test stops a second thread that waited on the lock from
		/// building it again.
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

							// Base columns go in first, the eight table columns are appended, then
							// the whole list is sorted by name with the same comparer every later
							// lookup in this file uses.
							sqlColumnList.AddRange(NORMETOObject.SqlColumnBaseListStatic);      //add base columns first


							List<SqlColumn> columnList =
								new List<SqlColumn>(new SqlColumn[]
								{
									new SqlColumn("acctid", SqlColumn.DataType.Int32),
									new SqlColumn("datet", SqlColumn.DataType.DateTime),
									new SqlColumn("user_type", SqlColumn.DataType.Int32),
									new SqlColumn("refid", SqlColumn.DataType.Int32),
									new SqlColumn("username", SqlColumn.DataType.String),
									new SqlColumn("notes", SqlColumn.DataType.String),
									new SqlColumn("email", SqlColumn.DataType.String),
									new SqlColumn("sent_email", SqlColumn.DataType.Bool)
								});
							sqlColumnList.AddRange(columnList);


							ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
							// id, insert_guid and xml come from the base list but are removed
							// here, so no query built from this list selects or writes them.
							ValneVo.RemoveAllMatching(new SqlColumn("id"), sqlColumnList, SqlColumn.CompareName());
							ValneVo.RemoveAllMatching(new SqlColumn("insert_guid"), sqlColumnList, SqlColumn.CompareName());
							ValneVo.RemoveAllMatching(new SqlColumn("xml"), sqlColumnList, SqlColumn.CompareName());

							// The flag is set only after the list is complete, so a thread outside
							// the lock never sees a partly built list through the outer test.
							sqlColumnList_isInit = true;
						}	//end if 
					}	//end lock ()
				}	//end if

				return sqlColumnList;
			}	//end get
		}	//end SqlColumnListStatic



		/// <summary>
		/// Instance accessor over the shared static list, so each object uses the same column
		/// metadata.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override List<SqlColumn>
		SqlColumnList
		{
			get
			{
				return SqlColumnListStatic;
			}	//end get
		}	//end SqlColumnList
		/*		END OF BASE STATIC PROPERTIES, SQL, ETC		*/




		/*		BASE METHODS OVERRIDES SQL		*/
		public override void
		setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
		{
			switch (col.name)
			{
				case "user_type":
					this.userType = (Int32)colVal.value;
					break;
				case "refid":
					this.refid = (Int32)colVal.value;
					break;
				case "username":
					this.username = (String)colVal.value;
					break;
				case "datet":
					// The datet column fills the inherited date member; a null value gives a null
					// date.
					this.date = (DateTime?)colVal.value;
					break;
				
				case "notes":
					this.notes = (String)colVal.value;
					break;
				case "email":
					this.email = (String)colVal.value;
					break;
				case "sent_email":
					this.sent_email = (Boolean)colVal.value;
					break;
				// Columns not named here, including acctid, are passed to the base handler.
				default:
					setBaseMemberFromSqlValue(col, colVal);
					break;
			}	//end switch
		}	//end setMemberFromSqlValue
										



		/// <summary>
		/// Adds the key columns acctid, user_type and refid only for Select and Insert actions, and
		/// adds nothing for other actions; idNotIncluded is always reported false.
		/// </summary>
		public override void
		getBaseSqlValues_id(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, Boolean forceAll, out Boolean idNotIncluded)
		{
			SqlColumn col = null;

			idNotIncluded = false;

			// A null collection is replaced with a fresh one; since it is passed by ref the caller
			// receives the new collection.
			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();
    

			if (sqlActionType.Equals(SqlHandler.SqlActionType.Select) || 
				sqlActionType.Equals(SqlHandler.SqlActionType.Insert))
			{
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.userType)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("refid"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.refid)));
			}	//end if

			
		}	 //end getBaseSqlValues_id




		/// <summary>
		/// Adds the non-key columns datet, username, notes, email and sent_email for Insert and
		/// Update, so an insert writes all eight table columns across this method and
		/// getBaseSqlValues_id.
		/// </summary>
		public override void
		getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, 
			    Boolean forceAll, Boolean idNotIncluded)
		{
			SqlColumn col = null;

			if (queryCondColl == null) queryCondColl = new SqlQueryConditionCollection();


			if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
				sqlActionType.Equals(SqlHandler.SqlActionType.Update))
			{


				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("datet"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.date)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("username"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.username)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("notes"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.notes)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("email"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.email)));
				
				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"), SqlColumnList, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.sent_email)));
			}	//end if


		}	//end getDerivedSqlValues




		/// <summary>
		/// Always reports the key as set, because the key is the acctid, user type and refid triple
		/// rather than a generated id.
		/// </summary>
		protected override Boolean
		primaryKeyIsSet()
		{
			return true;
		}	//end primaryKeyIsSet
		/*		END OF BASE METHODS OVERRIDES SQL		*/








		/*		ADDITIONAL COMPARERS		*/
		/*		CompareUserType, CompareRefid, CompareAcctidAndUserTypeAndRefid		*/
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<FileUsers_Local> UserTypeComparer = null;

		/// <summary>
		/// Each of these getters creates its comparer on first call and then returns that same
		/// cached instance.
		/// </summary>
		public static IComparer<FileUsers_Local> CompareUserType()
		{
			if (FileUsers_Local.UserTypeComparer == null)
				FileUsers_Local.UserTypeComparer = new ComparerClasses.CompareUserType();
			return FileUsers_Local.UserTypeComparer;
		}	//end CompareUserType



		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<FileUsers_Local> RefidComparer = null;

		public static IComparer<FileUsers_Local> CompareRefid()
		{
			if (FileUsers_Local.RefidComparer == null)
				FileUsers_Local.RefidComparer = new ComparerClasses.CompareRefid();
			return FileUsers_Local.RefidComparer;
		}	//end CompareRefid




		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static IComparer<FileUsers_Local> AcctidAndUserTypeAndRefidComparer = null;

		public static IComparer<FileUsers_Local> CompareAcctidAndUserTypeAndRefid()
		{
			if (FileUsers_Local.AcctidAndUserTypeAndRefidComparer == null)
				FileUsers_Local.AcctidAndUserTypeAndRefidComparer = new ComparerClasses.CompareAcctidAndUserTypeAndRefid();
			return FileUsers_Local.AcctidAndUserTypeAndRefidComparer;
		}	//end CompareAcctidAndUserTypeAndRefid
		/*		END OF ADDITIONAL COMPARERS		*/






		/** class: ListContainer                                                      **/
		/**                                                                           **/
		/** purpose: Creates a list as well as containing methods for the inserting,  **/
		/** retrieving, deleting, and updating different data from the database.      **/
		/**                                                                           **/
		/*******************************************************************************
		*******************************************************************************/
		public class  ListContainer : NORMETOObjectListContainer<FileUsers_Local>
		{
			
			/// <summary>
			/// Holds a list of FileUsers_Local rows and adds select overloads filtered by account
			/// and user type.
			/// </summary>
			public 
			ListContainer() : base()
			{

			}	//end default constructor





			/// <summary>
			/// Each filter is optional: a null acctid or null userType adds no condition, so
			/// passing both null selects every row. All columns of the static list are requested.
			/// </summary>
			public Boolean
			select(Int32? acctid, FileUsers_Local.UserType? userType, ThreadWrapper bwWrap)
			{
				SqlColumn col = null;

				// A new list copied from the static one is given to the column collection.
				var columnCollection = new SqlColumnCollection(
					ValneVo.getNewList(FileUsers_Local.SqlColumnListStatic));


				var queryCondColl = new SqlQueryConditionCollection();               

				if (acctid != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
				}	//end if


				if (userType != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
					// The enum is cast to int so the condition value matches the Int32 user_type
					// column.
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType.Value)));
				}	//end if



				return sqlSelect(null, columnCollection, queryCondColl, false, bwWrap);
			}	//end select




			/// <summary>
			/// Filters accounts with an IN condition over acctidList; a null or empty list adds no
			/// account condition at all, so every account matches rather than none.
			/// </summary>
			public Boolean
			select(List<Int32> acctidList, FileUsers_Local.UserType? userType, ThreadWrapper bwWrap)
			{
				SqlColumn col = null;

				var columnCollection = new SqlColumnCollection(
					ValneVo.getNewList(FileUsers_Local.SqlColumnListStatic));


				var queryCondColl = new SqlQueryConditionCollection();               

				if (ValneVo.NotNullOrEmpty(acctidList))
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
					// The ints are turned into a list of objects, the value form the IN condition
					// is built from.
					List<Object> valueList = ListUtil.convertListToListOfObject<Object>((System.Collections.IEnumerable)acctidList);
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, valueList),
						SqlQueryCondition.Operator.In));
				}	//end if


				if (userType != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType.Value)));
				}	//end if


				return sqlSelect(null, columnCollection, queryCondColl, false, bwWrap);
			}	//end select
			
		}	//end class ListContainer




		/** class: ObjSqlHandler                                                      **/
		/**                                                                           **/
		/** purpose: Sql handler for FileUsers_Local                                  **/
		/**                                                                           **/
		/*******************************************************************************
		*******************************************************************************/
		public class  ObjSqlHandler : NORMETOObjectSqlHandler<FileUsers_Local>
		{
			
			/// <summary>
			/// Handler for direct queries and deletes on file_users_local.
			/// </summary>
			public 
			ObjSqlHandler() : base()
			{

			}	//end default constructor




			/// <summary>
			/// Returns the distinct account ids in the table, sorted ascending. It returns null
			/// when the query fails or is not ready, and also when no row yields an Int32 value,
			/// since retList starts as null.
			/// </summary>
			public
			List<Int32> getAcctids(ThreadWrapper bwWrap)
			{
				var columnCollection = new SqlColumnCollection();
				// The column name carries the SQL distinct(...) expression itself so each account
				// id comes back once.
				columnCollection.setColumn(new SqlColumn("distinct(acctid)", SqlColumn.DataType.Int32));

				var queryCondColl = new SqlQueryConditionCollection();

				var queryOutput = this.select(columnCollection, queryCondColl, bwWrap);

				if (queryOutput == null || queryOutput.rowValColl == null || !queryOutput.rowValColl.ready()) return null;

				List<Int32> retList = null;

				foreach (RowValue rowVal in queryOutput.rowValColl.rowValueList)
				{
					// Rows that are not ready, or whose first value is null or not an Int32, are
					// skipped rather than failing the call.
					if (!rowVal.ready() || rowVal.colValueList[0].value == null || !(rowVal.colValueList[0].value is Int32)) continue;
					// Each id is inserted at its sorted position; for rows 7, 3, 5 the list grows
					// as [7], [3, 7], [3, 5, 7].
					ValneVo.InsertIntoSortedList(ref retList, (Int32)rowVal.colValueList[0].value, NORMETOInt.CompareNormal());
				}	//end foreach loop
				return retList;

			}	//end getAcctids







			/// <summary>
			/// Deletes rows of one account and user type; when refid is null, every row of that
			/// type for the account is deleted, for example all of its authorized users. The
			/// deleted row count is discarded and only the success flag is returned.
			/// </summary>
			public Boolean
			delete(Int32 acctid, FileUsers_Local.UserType userType, Int32? refid)
			{
				SqlColumn col = null;

				var queryCondColl = new SqlQueryConditionCollection();

			 	col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));

				col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("user_type"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
				queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)userType)));

				if (refid != null)
				{
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("refid"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
					queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, refid.Value)));
				}	//end if


				Int32 outRowCount = 0;
				return delete(null, queryCondColl, out outRowCount);
			}	//end delete



			
		}	//end class ObjSqlHandler







		/** class: ComparerClasses                                                    **/
		/**                                                                           **/
		/*******************************************************************************
		*******************************************************************************/
		public class ComparerClasses
		{
			public
			ComparerClasses()
			{

			}



			/// <summary>
			/// Orders by the int userType value only, so Patient (0) sorts before AuthUser (1);
			/// both arguments must be non-null.
			/// </summary>
			public class CompareUserType : IComparer<FileUsers_Local>
			{
				public Int32
				Compare(FileUsers_Local a, FileUsers_Local b)
				{
					return CompareStatic(a, b);
				}	//end Compare

				public static Int32
				CompareStatic(FileUsers_Local a, FileUsers_Local b)
				{
					return NORMETOInt.CompareNormal().Compare(a.userType, b.userType);
				}	//end Compare

			}	//end class CompareUserType	





			/// <summary>
			/// Orders by refid only; both arguments must be non-null.
			/// </summary>
			public class CompareRefid : IComparer<FileUsers_Local>
			{
				public Int32
				Compare(FileUsers_Local a, FileUsers_Local b)
				{
					return CompareStatic(a, b);
				}	//end Compare

				public static Int32
				CompareStatic(FileUsers_Local a, FileUsers_Local b)
				{
					return NORMETOInt.CompareNormal().Compare(a.refid, b.refid);
				}	//end Compare

			}	//end class CompareRefid	





			public class CompareAcctidAndUserTypeAndRefid : IComparer<FileUsers_Local>
			{
				public Int32
				Compare(FileUsers_Local a, FileUsers_Local b)
				{
					return CompareStatic(a, b);
				}	//end Compare

				/// <summary>
				/// Compares by acctid first, then user type, then refid; for (5, AuthUser, 2)
				/// against (5, AuthUser, 9) the first two tie and refid decides, giving a negative
				/// result.
				/// </summary>
				public static Int32
				CompareStatic(FileUsers_Local a, FileUsers_Local b)
				{
					Int32 comp;

					comp = NORMETOObject.CompareAcctid().Compare(a, b);
					if (comp != 0) return comp;

					comp = FileUsers_Local.CompareUserType().Compare(a, b);
					if (comp != 0) return comp;

					return FileUsers_Local.CompareRefid().Compare(a, b);
				}	//end Compare

			}	//end class CompareAcctidAndUserTypeAndRefid
		}	//end class ComparerClasses







		/** class: Task                                                               **/
		/**                                                                           **/
		/** purp: provide static task-relate methods for NORMETOTask.                     **/
		/**                                                                           **/
		/*******************************************************************************
		*******************************************************************************/
		public class Task : NORMETOTask
		{
			/// <summary>
			/// Task kinds carried in TaskData; this file starts EmailPortalAccess with
			/// emailPortalAccess and DownloadAndImport with downloadAndImport.
			/// </summary>
			public enum TaskType : int
			{
				CheckPatient = 0,
				EmailPortalAccess = 1,
				DownloadAndImport_Auto = 2,
				DownloadAndImport = 3
			}	//end enum TaskType




			/// <summary>
			/// Input and result holder for the task methods below; inputs are set by the
			/// constructors and exposed read-only, while the counters and the FHIR tracker are
			/// public for the task to fill.
			/// </summary>
			public class TaskData : NORMETOTaskData_ValvaRel
			{
				private TaskType task = TaskType.CheckPatient;
				public TaskType TaskProp
				{
					get
					{
						return this.task;
					}    
				}	//end TaskProp

				/// <summary>
				/// When true, downloadAndImport re-checks the INI status before starting and may
				/// return without doing anything.
				/// </summary>
				private Boolean auto = false;
				public Boolean Auto
				{
					get
					{
						return this.auto;
					}    
				}	//end auto

				private Int32 acctid = 0;
				public Int32 Acctid
				{
					get
					{
						return this.acctid;
					}    
				}	//end Acctid


				private FileUsers_Local fileUsersLocal = null;
				public FileUsers_Local FileUsersLocal
				{
					get
					{
						return this.fileUsersLocal;
					}
				}	//end FileUsersLocal

				private Invoice_View invoiceView = null;
				public Invoice_View InvoiceView 
				{
					get
					{
						return this.invoiceView;
					}
				}	//end InvoiceView

				private Company comp = null;
				public Company Comp 
				{
					get
					{
						return this.comp;
					}
				}	//end Comp







				/// <summary>
				/// Import counts filled by downloadAndImport: rows stored and rows skipped as
				/// already present, kept separately for patient rows and authorized-user rows.
				/// </summary>
				public Int32 fileUsers_credentials_imported = 0;
				public Int32 fileUsers_credentials_duplicate = 0;
				public Int32 fileUsers2_credentials_imported = 0;
				public Int32 fileUsers2_credentials_duplicate = 0;
				/// <summary>
				/// Set by checkPatient only when it starts the FHIR password update, so that task's
				/// errors stay apart from the main tracker.
				/// </summary>
				public NORMETOErrorTracker fhirServerTask_errorTracker = null;









				public
				TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Boolean async, 
				    TaskType task) : base(taskAction, taskCompleted)
				{
					this.async = async;
					this.task = task;
				}	//end constructor



				public 
				TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
				    Boolean async, TaskType task, Boolean auto) :
				    base(taskAction, taskCompleted)
				{
					this.async = async;
					this.task = task;
					this.auto = auto;
				}	//end constructor


				public 
				TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted,
				    Boolean async, TaskType task, Boolean auto, List<Object> ctrlList) :
				    base(taskAction, taskCompleted, null, false, true, false, ctrlList)
				{
					this.async = async;
					this.task = task;
					this.auto = auto;
				}	//end constructor




				/// <summary>
				/// Constructor used for checkPatient. The caller's tracker is passed by ref: when
				/// null a new one is created and written back, so caller and task always share one
				/// tracker object.
				/// </summary>
				public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Boolean async,
					TaskType task, Int32 acctid, Invoice_View invoiceView, Company comp, 
					List<Object> ctrlList, ThreadWrapper parentThreadWrap, ref NORMETOErrorTracker errorTracker) :
					base(taskAction, taskCompleted, parentThreadWrap, false, true, false, ctrlList)
				{
					this.async = async;
					this.task = task;
					this.acctid = acctid;
					this.invoiceView = invoiceView;
					this.comp = comp;

					// Sharing the tracker lets the caller check containsFatalError on its own
					// tracker after the task returns.
					if (errorTracker == null) errorTracker = new NORMETOErrorTracker();
					this.errorTracker = errorTracker;
				}	//end constructor




				/// <summary>
				/// Constructor used for emailPortalAccess; it takes the user row to email in place
				/// of an account id and handles the tracker the same way.
				/// </summary>
				public TaskData(NORMETOTaskData.TaskAction taskAction, NORMETOTaskData.TaskCompleted taskCompleted, Boolean async,
					TaskType task, FileUsers_Local fileUsersLocal, Invoice_View invoiceView, Company comp, 
					List<Object> ctrlList, ThreadWrapper parentThreadWrap, ref NORMETOErrorTracker errorTracker) :
					base(taskAction, taskCompleted, parentThreadWrap, false, true, false, ctrlList)
				{
					this.async = async;
					this.task = task;
					this.fileUsersLocal = fileUsersLocal;
					this.invoiceView = invoiceView;
					this.comp = comp;

					if (errorTracker == null) errorTracker = new NORMETOErrorTracker();
					this.errorTracker = errorTracker;
				}	//end constructor
			}	//end class TaskData





			/// <summary>
			/// Brings one account's portal users into the local table, then creates and emails
			/// portal credentials when the account has neither a patient row nor an authorized user
			/// with a valid email. Each failure adds a fatal error to the shared tracker and
			/// returns at that step.
			/// </summary>
			public static void
			checkPatient(NORMETOTaskData data)
			{
				StringBuilder output = null;

				// A call with anything but this class's TaskData throws a bare Exception.
				if (data == null || !(data is TaskData)) throw new Exception();
				var taskData = (TaskData)data;

				var caption = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
				NORMETOLog.printToLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;


				// The first LoadingProgressCtrl found in ctrlList, if any, receives progress;
				// without one the tracker still runs with a null control.
				LoadingProgressCtrl ctrl = null;
				if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
				{
					foreach (Object obj in taskData.ctrlList)
					{
						if (!(obj is LoadingProgressCtrl)) continue;
						ctrl = (LoadingProgressCtrl)obj;
						break;
					}	//end foreach loop
				}	//end if

				var prog = new ProgressTracker(ctrl);
				if (ctrl != null) ctrl.initFromProgressTracker(prog, taskData.threadWrap);

				prog.addLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;






				//download auth_users for patient?
				var screenSetupVistor = false;
				// Once the bulk download INI shows complete with a parseable completion time, the
				// per-account download below is skipped.
				var fileUsers_download_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.FileUsers_Download);
				if (!String.IsNullOrEmpty(fileUsers_download_ini))
				{
					var complete = CNIcomponent.getBoolFromXML(fileUsers_download_ini, "complete");
					var complete_datetime = CNIcomponent.getDateFromXML(fileUsers_download_ini, "complete_datetime", "MMddyyyyHHmmss");
					screenSetupVistor = (complete && complete_datetime.HasValue);
				}	//end if

				var fileUsers_checked_logObjSqlHandler = new FileUsers_Checked_Log.ObjSqlHandler();
				// The per-account download runs only when bulk import is not complete and this
				// account has no checked-log entry yet, so it happens at most once per account.
				if (!screenSetupVistor && fileUsers_checked_logObjSqlHandler.getCount(taskData.Acctid, taskData.threadWrap) < 1)
				{
					var fileUsersList = new FileUsers_Web.ListContainer();
					fileUsersList.select(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, taskData.Acctid, taskData.threadWrap);


					if (NORMETOObjectListContainer_Base<FileUsers_Web>.NotNullOrEmpty(fileUsersList))
					{
						// Only the first file_users row is converted, as the account's single
						// Patient row.
						var item = fileUsersList.list[0];
						var fileUser_local = FileUsers_Local.convert_FileUsers_PatientPortal(item);
						// A failed store ends the task before the checked log is written, so the
						// download is tried again on a later call.
						if (!fileUser_local.sqlUpdateInsert<FileUsers_Local>())
						{
							caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
								"Error: Failed to update or insert FileUser_Local into DB.";
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
							NORMETOLog.printToLog(caption);
							return;
						}	//end if
					}	//end if


					var fileUsers2List = new FileUsers2_Web.ListContainer();
					fileUsers2List.select(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, taskData.Acctid, taskData.threadWrap);
					if (NORMETOObjectListContainer_Base<FileUsers2_Web>.NotNullOrEmpty(fileUsers2List))
					{
						foreach (var item in fileUsers2List.list)
						{
							var fileUser_local = FileUsers_Local.convert_FileUsers2_PatientPortal(item);
							if (!fileUser_local.sqlUpdateInsert<FileUsers_Local>())
							{
								caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
									"Error: Failed to update or insert FileUser_Local into DB.";
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
								NORMETOLog.printToLog(caption);
								return;
							}	//end if
						}	//end foreach loop
					}	//end if


					//insert log
					var fileUsers_checked_log = new FileUsers_Checked_Log(taskData.Acctid);
					// Recording the check after both lists are stored stops later calls for this
					// account from downloading again.
					fileUsers_checked_log.sqlInsert<FileUsers_Checked_Log>(true);
				}	//end if




				// All local rows of the account are loaded and sorted by user type, using the same
				// comparer the two searches below use.
				var localFileUsersList = new FileUsers_Local.ListContainer();
				localFileUsersList.select(taskData.Acctid, null, taskData.threadWrap);
				NORMETOObjectListContainer_Base<FileUsers_Local>.sort(localFileUsersList, FileUsers_Local.CompareUserType());


				// One probe object is reused: first set to Patient to find a patient row, then to
				// AuthUser to collect every authorized-user row.
				var patientTypeItem = new FileUsers_Local();
				patientTypeItem.UserTypeEnum = UserType.Patient;
				var patientTypeMatch = NORMETOObjectListContainer_Base<FileUsers_Local>.search_getFirstMatching(patientTypeItem, localFileUsersList, FileUsers_Local.CompareUserType());

				patientTypeItem.UserTypeEnum = UserType.AuthUser;
				var authUserTypeMatchList = NORMETOObjectListContainer_Base<FileUsers_Local>.search_getAllMatching(patientTypeItem, localFileUsersList, FileUsers_Local.CompareUserType());

				// True when at least one authorized user has an email that NORMETOEmail accepts as
				// valid.
				var authUserTypeMatchEmail = false;
				if (ValneVo.NotNullOrEmpty(authUserTypeMatchList))
				{
					foreach (var item in authUserTypeMatchList)
					{
						if (NORMETOEmail.testEmailAddressIsValid(item.email))
						{
							authUserTypeMatchEmail = true;
							break;
						}
					}	//end foreach loop
				}	//end if



				// The patient's name, birthday and xml are read before any credentials are made,
				// since the Patient object is passed to the FileUsers_Web add task.
				var patient = new Patient();
				patient.acctid = taskData.Acctid;

				var patientColumnList = new SqlColumnCollection();
				// Auto columns are turned off on both collections so only the listed columns and
				// the acctid condition are used.
				patientColumnList.disableAutoColumn = true;
				patientColumnList.setColumn(new SqlColumn("patient_last_name", SqlColumn.DataType.String));
				patientColumnList.setColumn(new SqlColumn("patient_first_name", SqlColumn.DataType.String));
				patientColumnList.setColumn(new SqlColumn("birthday", SqlColumn.DataType.Date));
				patientColumnList.setColumn(new SqlColumn("xml", SqlColumn.DataType.String));

				var patientCondColl = new SqlQueryConditionCollection();
				patientCondColl.disableAutoColumn = true;
				patientCondColl.setColumn(new SqlQueryCondition(
				    new SqlColumnValue(new SqlColumn("acctid", SqlColumn.DataType.Int32), taskData.Acctid)));


				//get patient info
				if (!patient.sqlSelect<Patient>(patientColumnList, patientCondColl))
				{
					caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
						"Error: Failed to retrieve patient (acctid: " + taskData.Acctid + ").";
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
					NORMETOLog.printToLog(caption);
					return;
				}	//end if







				//create portal user if required
				FileUsers_Local patientPortalUser = null;
				String newPatientPortalPassword = null;
				// New credentials are created only when the account has no Patient row and no
				// authorized user with a valid email; otherwise the task ends after the patient
				// read.
				if (patientTypeMatch == null && !authUserTypeMatchEmail)
				{
					var newData = new FileUsers_Web.Task.TaskData(FileUsers_Web.Task.add,
						null, false, FileUsers_Web.Task.TaskType.Add, patient, taskData.ctrlList,
						taskData.threadWrap, ref taskData.errorTracker);
					// runTask is called on a new FileUsers_Web task with async false; that task
					// writes into the same error tracker, which is checked right after.
					new FileUsers_Web.Task().runTask(newData);
					if (NORMETOErrorTracker.containsFatalError(taskData.errorTracker))
					{
						output = new StringBuilder();
						output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(
							"Error: Failed to add/update patient's (acctid: " + taskData.Acctid +
							") credentials for Patient Portal access.");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), true);
						NORMETOLog.printToLog(output.ToString());
						return;
					}	//end if

					// The add task hands back the created local row and the plain new password;
					// the password is kept only for the FHIR update below.
					patientPortalUser = newData.FileUserLocal;
					newPatientPortalPassword = newData.newPatientPortalPassword;		//for FHIR server
				}	//end if






				//email user portal access if required
				if (patientPortalUser != null && NORMETOEmail.testEmailAddressIsValid(patientPortalUser.email))
				{
					// The nested email task receives this task's invoice view, company, controls,
					// thread and shared tracker.
					var emailData = new FileUsers_Local.Task.TaskData(
						emailPortalAccess,
						null, false, TaskType.EmailPortalAccess, 
						patientPortalUser, taskData.InvoiceView,
						taskData.Comp, taskData.ctrlList, taskData.threadWrap, ref taskData.errorTracker);
					new FileUsers_Local.Task().runTask(emailData);
					if (NORMETOErrorTracker.containsFatalError(taskData.errorTracker))
					{
						output = new StringBuilder();
						output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(
							"Error: Failed to send email with Patient Portal access credentials for patient " +
							"(acctid: " + taskData.Acctid + ").");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), true);
						NORMETOLog.printToLog(output.ToString());
						return;
					}	//end if


					//update local FileUsers that email was sent
					patientPortalUser.sent_email = true;

					SqlColumn col = null;
					var condColl = new SqlQueryConditionCollection();
					// The update is given a condition collection holding only the sent_email
					// column with its new value true.
					col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("sent_email"), SqlColumnListStatic, SqlColumn.CompareName());
					condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, patientPortalUser.sent_email)));

					if (!patientPortalUser.sqlUpdate<FileUsers_Local>(condColl, null))
					{
						output = new StringBuilder();
						output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append(
							"Error: Failed to update FileUsers_Local->sent_email after sending email with Patient Portal " +
							"access for patient (acctid: " + taskData.Acctid + ").");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), true);
						NORMETOLog.printToLog(output.ToString());
						return;
					}	//end if




					//send user credentials to FHIR server
					var fhirServerEnabled = FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationEnabled(false, false);
					// The password is sent to the FHIR server only when that integration is
					// enabled and the add task returned a non-empty password.
					if (fhirServerEnabled && !String.IsNullOrEmpty(newPatientPortalPassword))
					{
						taskData.fhirServerTask_errorTracker = new NORMETOErrorTracker();

						var fhirTask = new FHIR_Server.FhirServer_Task();
						var fhirTaskData = new FHIR_Server.FhirServer_Task.TaskData(
							FHIR_Server.FhirServer_Task.checkPatient, FHIR_Server.FhirServer_Task.TaskType.CheckPatient, false, taskData.fhirServerTask_errorTracker);
						fhirTaskData.acctid = patient.acctid;
						// The organization id is read from the remote integration settings and
						// unwrapped with .Value, so those settings must hold a value here.
						fhirTaskData.organizationId = FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false).organizationId.Value;
						fhirTaskData.updatePassword = true;
						fhirTaskData.password = newPatientPortalPassword;
						fhirTask.runTask(fhirTaskData);
					}	//end if
				}	//end if
			}	//end checkPatient





			/// <summary>
			/// Emails a portal user their access notice. The user row, the invoice view and the
			/// company must all be present and the email valid before anything is sent.
			/// </summary>
			public static void
			emailPortalAccess(NORMETOTaskData data)
			{
				StringBuilder output = null;

				if (data == null || !(data is TaskData)) throw new Exception();
				var taskData = (TaskData)data;

				var caption = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
				NORMETOLog.printToLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;


				LoadingProgressCtrl ctrl = null;
				if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
				{
					foreach (Object obj in taskData.ctrlList)
					{
						if (!(obj is LoadingProgressCtrl)) continue;
						ctrl = (LoadingProgressCtrl)obj;
						break;
					}	//end foreach loop
				}	//end if


				var prog = new ProgressTracker(ctrl);
				if (ctrl != null) ctrl.initFromProgressTracker(prog, taskData.threadWrap);

				prog.addLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;









				// Every missing or invalid input is logged as a non-fatal error before returning,
				// so one run reports all problems; the single fatal error is added afterwards.
				Boolean error = false;
				if (taskData.FileUsersLocal == null)
				{
					output = new StringBuilder();
					output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter Error: FileUserLocal is null");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), false);
					NORMETOLog.printToLog(output.ToString());
					error = true;
				}
				else
				{
					if (String.IsNullOrEmpty(taskData.FileUsersLocal.email))
					{
						output = new StringBuilder();
						output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter Error: FileUserLocal.email is null or empty");
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), false);
						NORMETOLog.printToLog(output.ToString());
						error = true;
					}
					else if (!NORMETOEmail.testEmailAddressIsValid(taskData.FileUsersLocal.email))
					{
						output = new StringBuilder();
						output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter Error: FileUserLocal.email is an invalid: " + taskData.FileUsersLocal.email);
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), false);
						NORMETOLog.printToLog(output.ToString());
						error = true;
					}
				}	//end else

				if (taskData.InvoiceView == null)
				{
					output = new StringBuilder();
					output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter Error: InvoiceView is null");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), false);
					NORMETOLog.printToLog(output.ToString());
					error = true;
				}

				if (taskData.Comp == null)
				{
					output = new StringBuilder();
					output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Parameter Error: Comp is null");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), false);
					NORMETOLog.printToLog(output.ToString());
					error = true;
				}


				// One fatal summary error is added when any check failed, which makes the caller's
				// containsFatalError test true.
				if (error)
				{
					output = new StringBuilder();
					output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: Required parameter is missing or invalid.");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), true);
					NORMETOLog.printToLog(output.ToString());
					return;
				}	//end if


				// The subject is built from the company name, and the body is the invoice view's
				// sendEmail text with each "<username>" replaced by the user's username.
				if (!NORMETOAdmin.Admin.sendEmail(taskData.FileUsersLocal.email,
					"Portal Access to " + taskData.Comp.name,
					taskData.InvoiceView.sendEmail.Replace("<username>", taskData.FileUsersLocal.username),
					null, null, false, false, taskData.errorTracker))
				{
					output = new StringBuilder();
					output.Append(NORMETOStackTrace.getTypeAndMethodStr(true)).Append("Error: Failed to send email containing Patient " +
						"Portal access for patient");
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, output.ToString(), true);
					NORMETOLog.printToLog(output.ToString());
					return;
				}	//end if

				//insert log
				NORMETOAdmin.Admin.addUserLog(46, (int)UserLog_215.Actions.Patient_Portal_Authentication, 
					null, (int)UserLog_215.LogTypeDetails.Email_Portal_Credentials, taskData.FileUsersLocal.acctid);
			}	//end emailPortalAccess






			/// <summary>
			/// Background entry point that runs the bulk import only when the INI status shows it
			/// is neither complete nor started within the last 24 hours.
			/// </summary>
			public static void
			downloadAndImport_auto(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				var taskData = (TaskData)data;

				//check if should be completed automatically, to even run in background
				var fileUsers_download_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.FileUsers_Download);
				// An empty or missing INI record means no import has been recorded, so the import
				// runs.
				if (!String.IsNullOrEmpty(fileUsers_download_ini))
				{
					var running_host = CNIcomponent.getStrFromXML(fileUsers_download_ini, "running_computer_name");
					var running_empid = CNIcomponent.getIntFromXML(fileUsers_download_ini, "running empid_name");
					var running_start_datetime = CNIcomponent.getDateFromXML(fileUsers_download_ini, "running_start_datetime", "MMddyyyyHHmmss");

					var complete = CNIcomponent.getBoolFromXML(fileUsers_download_ini, "complete");
					var complete_datetime = CNIcomponent.getDateFromXML(fileUsers_download_ini, "complete_datetime", "MMddyyyyHHmmss");
					// A completed import is never run again here; both the complete flag and a
					// parseable completion time are required.
					if (complete && complete_datetime.HasValue) return;

					var now = NORMETOClock.getNow();
					// A start time in the future, or one less than 24 hours old, is treated as a
					// run in progress; a start 10 hours ago returns, while one 30 hours ago is
					// treated as stale and the import runs again.
					if (running_start_datetime.HasValue && (running_start_datetime.Value > now || (now - running_start_datetime.Value).TotalHours < 24)) return;
				}	//end if




				//if download settings are not 'completed', run downloadAndImport
				var newTask = new FileUsers_Local.Task();
				// The import is started with auto set to true, so downloadAndImport repeats the
				// status check just before it starts.
				var newTaskData = new FileUsers_Local.Task.TaskData(
					downloadAndImport, null, false, TaskType.DownloadAndImport, true);
				newTask.runTask(newTaskData);
			}	//end downloadAndImport_auto







			/// <summary>
			/// Copies every account's portal users into file_users_local in two passes, patients
			/// then authorized users, recording running, cleared and complete states in the
			/// FileUsers_Download INI record.
			/// </summary>
			public static void
			downloadAndImport(NORMETOTaskData data)
			{
				if (data == null || !(data is TaskData)) throw new Exception();
				var taskData = (TaskData)data;

				var caption = NORMETOStackTrace.getTypeAndMethodStr(true) + "starting";
				NORMETOLog.printToLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;



				LoadingProgressCtrl ctrl = null;
				if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
				{
					foreach (Object obj in taskData.ctrlList)
					{
						if (!(obj is LoadingProgressCtrl)) continue;
						ctrl = (LoadingProgressCtrl)obj;
						break;
					}	//end foreach loop
				}	//end if


				var prog = new ProgressTracker(ctrl);
				if (ctrl != null) ctrl.initFromProgressTracker(prog, taskData.threadWrap);

				prog.addLog(caption);
				if (ThreadWrapper.cancelled(taskData.threadWrap)) return;






				//if auto, perform last check if file_user download settings were updated already, wanting to skip or not
				String fileUsers_download_ini = null;
				// Only automatic runs repeat the status check; a run with auto false always
				// proceeds, even over a completed or running status.
				if (taskData.Auto)
				{
					fileUsers_download_ini = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.FileUsers_Download);
					if (!String.IsNullOrEmpty(fileUsers_download_ini))
					{
						var running_host = CNIcomponent.getStrFromXML(fileUsers_download_ini, "running_computer_name");
						var running_empid = CNIcomponent.getIntFromXML(fileUsers_download_ini, "running empid_name");
						var running_start_datetime = CNIcomponent.getDateFromXML(fileUsers_download_ini, "running_start_datetime", "MMddyyyyHHmmss");

						var complete = CNIcomponent.getBoolFromXML(fileUsers_download_ini, "complete");
						var complete_datetime = CNIcomponent.getDateFromXML(fileUsers_download_ini, "complete_datetime", "MMddyyyyHHmmss");
						if (complete && complete_datetime.HasValue) return;
						var now = NORMETOClock.getNow();
						if (running_start_datetime.HasValue && (running_start_datetime.Value > now || (now - running_start_datetime.Value).TotalHours < 24)) return;
					}	//end if
				}	//end if



				//update running status
				fileUsers_download_ini = String.Empty;
				// Building from an empty string replaces the whole record, so any earlier complete
				// flag is dropped while the import runs.
				fileUsers_download_ini = CNIcomponent.updateXML(fileUsers_download_ini,
					"running_computer_name", NORMETOAdmin.getHostName());
				fileUsers_download_ini = CNIcomponent.updateXML(fileUsers_download_ini,
					"running empid_name", NORMETOAdmin.Admin.getCurrentEmpid().ToString());
				fileUsers_download_ini = CNIcomponent.updateXML(fileUsers_download_ini,
					"running_start_datetime", NORMETOAdmin.Admin.getWStime().ToString("MMddyyyyHHmmss"));

				// The running status must be stored before importing; if that write fails, the
				// import does not start.
				if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0,
					fileUsers_download_ini))
				{
					caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
						"Error: failed to set status before importing";
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
					NORMETOLog.printToLog(caption);
					return;
				}	//end if





				//read and insert file_users with type patient
				{
					caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
						"downloading and creating local FileUsers for patient Patient Portal FileUsers";
					prog.addLog(caption);
					NORMETOLog.printToLog(caption);


					var obj = new FileUsers_Web.ObjSqlHandler();
					// Ids of every account that has portal patient users, for the configured
					// gartelixid.
					var acctids = obj.getAcctids(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, taskData.threadWrap);

					if (ValneVo.NotNullOrEmpty(acctids))
					{
						// Progress counts accounts, not users; the second pass resets the total
						// for its own ids.
						prog.TotalActions = acctids.Count;
						var acctids2 = ValneVo.getNewList(acctids);
						var acctids_skip = 0;
						// Works through a copy of the ids in segments of 100: with 250 ids the
						// segments hold 100, 100 and 50 and the log reads 100 of 250, 200 of 250,
						// then 250 of 250.
						while (ValneVo.NotNullOrEmpty(acctids2))
						{
							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							var acctids_segment = ValneVo.GetRange(acctids2, 0, 100);
							ValneVo.RemoveRange(acctids2, 0, 100);

							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
								(acctids_skip + ValneVo.getCount(acctids_segment)) + " of " + acctids.Count;
							prog.addLog(caption);

							var fileUsersList = new FileUsers_Web.ListContainer();
							fileUsersList.select(null, NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, acctids_segment, taskData.threadWrap);
							// Each segment came from accounts known to have rows, so an empty
							// result is a fatal error.
							if (!NORMETOObjectListContainer_Base<FileUsers_Web>.NotNullOrEmpty(fileUsersList))
							{
								caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
									"Error: failed to retrieve file_users from Patient Portal when rows were expected";
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
								NORMETOLog.printToLog(caption);

								// Any failure clears the INI record to empty, removing the running
								// start time so a later automatic run is not held back for 24
								// hours.
								if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0, String.Empty))
								{
									caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
										"Error: failed to set status after importing error";
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
									NORMETOLog.printToLog(caption);
								}	//end if
								return;
							}	//end if




							var localFileUsersList = new FileUsers_Local.ListContainer();
							// Existing local patient rows for this segment's accounts are loaded
							// once per segment for the duplicate check.
							localFileUsersList.select(acctids_segment, UserType.Patient, taskData.threadWrap);

							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							foreach (var item in fileUsersList.list)
							{
								if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
								var fileUser_local = FileUsers_Local.convert_FileUsers_PatientPortal(item);

								//if download more frequently, we may be inserting duplicates
								if (NORMETOObjectListContainer_Base<FileUsers_Local>.NotNullOrEmpty(localFileUsersList))
								{
									// A portal row counts as already imported when a local row has
									// the same acctid and the same date; it is counted as a
									// duplicate and not stored again.
									if (localFileUsersList.list.Where(
										l => l.acctid.Equals(fileUser_local.acctid) &&
										l.date != null && l.date.Value.Equals(fileUser_local.date.Value)).Any())
									{
										taskData.fileUsers_credentials_duplicate++;
										continue;
									}	//end if
								}	//end if

								// A failed store ends the whole import after clearing the status;
								// rows stored earlier stay in the table.
								if (!fileUser_local.sqlUpdateInsert<FileUsers_Local>())
								{
									caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
										"Error: failed to insert Patient Portal credential log";
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
									NORMETOLog.printToLog(caption);

									if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0, String.Empty))
									{
										caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
											"Error: failed to set status after importing error";
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
										NORMETOLog.printToLog(caption);
									}	//end if
									return;
								}	//end if
								taskData.fileUsers_credentials_imported++;
							}	//end foreach loop

							acctids_skip += ValneVo.getCount(acctids_segment);
							prog.incrementAction(ValneVo.getCount(acctids_segment));
						}	//end while loop
					}	//end if
					else
					{
						// Finding no patient credentials at all is fatal and clears the status, so
						// the second pass does not run.
						caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
							"Error: did not find any patients' Patient Portal credentials";
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
						NORMETOLog.printToLog(caption);

						if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0, String.Empty))
						{
							caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
								"Error: failed to set status after importing error";
							NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
							NORMETOLog.printToLog(caption);
						}	//end if
						return;
					}	//end if
				}
				//end of: read and insert local FileUsers



















				//read and insert file_users with type authuser
				{
					caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
						"downloading and creating logs for patients' authorized user Patient Portal access credentials";
					prog.addLog(caption);
					NORMETOLog.printToLog(caption);


					// The second pass repeats the first for file_users2 records, storing them as
					// AuthUser rows with their refid.
					var obj = new FileUsers2_Web.ObjSqlHandler();
					var acctids = obj.getAcctids(NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, taskData.threadWrap);

					if (ValneVo.NotNullOrEmpty(acctids))
					{
						prog.TotalActions = acctids.Count;
						var acctids2 = ValneVo.getNewList(acctids);
						var acctids_skip = 0;
						while (ValneVo.NotNullOrEmpty(acctids2))
						{
							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							var acctids_segment = ValneVo.GetRange(acctids2, 0, 100);
							ValneVo.RemoveRange(acctids2, 0, 100);

							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
								(acctids_skip + ValneVo.getCount(acctids_segment)) + " of " + acctids.Count;
							prog.addLog(caption);

							var fileUsersList = new FileUsers2_Web.ListContainer();
							fileUsersList.select(null, NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates().gartelixid, acctids_segment, taskData.threadWrap);
							if (!NORMETOObjectListContainer_Base<FileUsers2_Web>.NotNullOrEmpty(fileUsersList))
							{
								caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
									"Error: failed to retrieve file_users2 from Patient Portal when rows were expected";
								NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
								NORMETOLog.printToLog(caption);

								if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0, String.Empty))
								{
									caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
										"Error: failed to set status after importing error";
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
									NORMETOLog.printToLog(caption);
								}	//end if
								return;
							}	//end if




							var localFileUsersList = new FileUsers_Local.ListContainer();
							localFileUsersList.select(acctids_segment, UserType.AuthUser, taskData.threadWrap);

							if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
							foreach (var item in fileUsersList.list)
							{
								if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
								var fileUser_local = FileUsers_Local.convert_FileUsers2_PatientPortal(item);

								//if download more frequently, we may be inserting duplicates
								if (NORMETOObjectListContainer_Base<FileUsers_Local>.NotNullOrEmpty(localFileUsersList))
								{
									if (localFileUsersList.list.Where(
										l => l.acctid.Equals(fileUser_local.acctid) &&
										l.date != null && l.date.Value.Equals(fileUser_local.date.Value)).Any())
									{
										taskData.fileUsers2_credentials_duplicate++;
										continue;
									}	//end if
								}	//end if

								if (!fileUser_local.sqlUpdateInsert<FileUsers_Local>())
								{
									caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
										"Error: failed to insert Patient Portal credential log";
									NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
									NORMETOLog.printToLog(caption);

									if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0, String.Empty))
									{
										caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
											"Error: failed to set status after importing error";
										NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
										NORMETOLog.printToLog(caption);
									}	//end if
									return;
								}	//end if
								taskData.fileUsers2_credentials_imported++;
							}	//end foreach loop

							acctids_skip += ValneVo.getCount(acctids_segment);
							prog.incrementAction(ValneVo.getCount(acctids_segment));
						}	//end while loop
					}	//end if

					else
					{
						// Unlike the first pass, finding no authorized users only adds a non-fatal
						// warning, and the import still goes on to be marked complete.
						caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
							"Warning: did not find any patients' authorized user Patient Portal credentials";
						NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, false);
						NORMETOLog.printToLog(caption);
					}	//end else
				}
				//end of: read and insert local FileUsers













				//update and save fileUsers_download INI
				fileUsers_download_ini = String.Empty;
				// The record is rebuilt from empty with only the complete flag and time, which
				// also drops the running fields written at the start.
				fileUsers_download_ini = CNIcomponent.updateXML(fileUsers_download_ini,
					"complete", true);
				fileUsers_download_ini = CNIcomponent.updateXML(fileUsers_download_ini,
					"complete_datetime", NORMETOAdmin.Admin.getWStime().ToString("MMddyyyyHHmmss"));

				if (!NORMETOAdmin.Admin.updateINIFile((Int32)NORMETOAdmin.INI_FID_Types.FileUsers_Download, 0,
					fileUsers_download_ini))
				{
					caption = NORMETOStackTrace.getTypeAndMethodStr(true) +
						"Error: failed to set status after importing";
					NORMETOErrorTracker.addStr(ref taskData.errorTracker, caption, true);
					NORMETOLog.printToLog(caption);
					return;
				}	//end if


				// Success is set only after both passes and the final status write have all
				// succeeded.
				taskData.Success = true;
			}	//end downloadAndImport


		}	//end class Task
	}	//end class FileUsers_Local
}	//end namespace normeto.libs
