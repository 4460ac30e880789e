/*
 * Represents one row of the update_group table as an UpdateGroup object and moves its values to
 * and from SQL through the NORMETOObject base. The shared column list (base columns plus app_type,
 * active and description) is built once and sorted by name. The per-column lookups, the SQL value
 * builders and the ListContainer queries all search that list. The constructors pick which
 * database the object and its list container talk to. ListContainer runs filtered selects and
 * turns its loaded objects into a DataTable for display.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs.Update {

	/// <summary>
	/// Static fields are marked NonSerialized and XmlIgnore, and the database columns are
	/// XmlIgnore, so XML serialization of an instance leaves these members out.
	/// </summary>
	[Serializable()]
	public class UpdateGroup : NORMETOObject {

		/// <summary>
		/// Holds base columns plus this table's columns once SqlColumnListStatic has run; stays
		/// null until the first read of that property.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private static List<SqlColumn> sqlColumnList = null;

		// Database table name
		public override string TableName { get { return "update_group"; } }
		// Subset of Database table columns
		[NonSerialized()]
		[XmlIgnore()]
		private static bool sqlColumnList_isInit = false;
		/// <summary>
		/// Guards the one-time build of sqlColumnList so concurrent first readers do not each fill
		/// the list.
		/// </summary>
		[NonSerialized()]
		[XmlIgnore()]
		private static readonly object sqlColumnList_lockObj = new object();
		[XmlIgnore()]
		public static List<SqlColumn> SqlColumnListStatic {
			// Double-checked init: the outer test skips the lock once built, and the inner test
			// stops a second thread that waited on the lock from rebuilding.
			get {
				if( !sqlColumnList_isInit ) {
					lock( sqlColumnList_lockObj ) {
						if( !sqlColumnList_isInit ) {
							sqlColumnList = new List<SqlColumn>();
							// Base columns come first, so every derived table shares the columns
							// that NORMETOObject maps, such as id and insert_guid.
							sqlColumnList.AddRange( NORMETOObject.SqlColumnBaseListStatic );
							sqlColumnList.AddRange( new List<SqlColumn>() {
								new SqlColumn("app_type", SqlColumn.DataType.Int32),
								new SqlColumn("active", SqlColumn.DataType.Bool),
								new SqlColumn("description", SqlColumn.DataType.String)
 							});

							// Sorted by SqlColumn.CompareName, the same comparer every
							// SearchList_GetFirstMatching call in this class passes when finding a
							// column by name.
							ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());

							// Set only after the list is filled and sorted, so a reader that
							// passes the outer check gets the finished list.
							sqlColumnList_isInit = true;
						}
					}
				}
				return sqlColumnList;
			}
		}
		/// <summary>
		/// Instance access to the shared static list; every UpdateGroup returns the same list
		/// object.
		/// </summary>
		[XmlIgnore()]
		public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

		// Database columns
		[XmlIgnore()]
		public RensaFen.Application appType;
		/// <summary>
		/// Null is kept distinct from false: setMemberFromSqlValue stores null for a null column
		/// value, and the first select overload adds no active filter for null.
		/// </summary>
		[XmlIgnore()]
		public bool? active;
		[XmlIgnore()]
		public string description;



		/// <summary>
		/// The default targets are Web and PatientPortal. ExclusiveLocalSimulation takes precedence
		/// and forces the local file db. Otherwise UseHieWebDatabase_autoUpdateTables switches to
		/// the HieDB. With neither set, the defaults stay.
		/// </summary>
		public UpdateGroup() : base( RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal ) {
			// Could initilize to any DatabaseLocation depending on need
			// PatientPortal win10 pc                = File db, or Web db
			// all_scripts.exe windows server portal = File db
			// all_scripts.exe RedHat clone portal   = File db, or Web db
			// all_scripts.exe web portal            = Web db only
			if( RensaFen.getAppInfo().Config.Equals( RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation ) ) {
				// Only use File db
				dbLoc = RensaFen.DatabaseLocation.Local;
				externalDb = null;

			} else if( RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables ) {
				// Application User use the HieDB
				dbLoc = RensaFen.DatabaseLocation.Web;
				externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
			}
		}
		/// <summary>
		/// Skips the configuration checks and uses exactly the location and external db given.
		/// </summary>
		public UpdateGroup( RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb ) : base( dbLoc, externalDb ) { }
		public override string ToString() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append( $"normeto.libs.Update.UpdateGroup[" );

			if( id.HasValue ) sb.Append( $"id({sourceTableNumber}-{id.Value.ToString()})" );
			// The prefix is always present, so the separator is always added. Example: id 42 from
			// table 3 gives "normeto.libs.Update.UpdateGroup[id(3-42), appType(...)]".
			if( sb.Length > 0 ) sb.Append( $", " );
			sb.Append( $"appType({appType})" );
			// active is shown only when set, while appType is always shown because an enum field
			// always holds a value.
			if( active.HasValue ) {
				if( sb.Length > 0 ) sb.Append( $", " );
				sb.Append( $"active({active.Value})" );
			}
			sb.Append( $"]" );
			return sb.ToString();
		}
		/// <summary>
		/// The one-argument form always copies the id as well. A null or non-UpdateGroup source
		/// leaves this object unchanged.
		/// </summary>
		public sealed override void Copy( NORMETOObject source ) {
			if( source == null || !(source is UpdateGroup) ) return;
			this.Copy( (UpdateGroup)source, copyId:true, partialClone:false );
		}
		public override void Copy( NORMETOObject source, bool copyId, bool partialClone ) {
			if( source == null || !(source is UpdateGroup) ) return;
			this.Copy( (UpdateGroup)source, copyId, partialClone );
		}
		/// <summary>
		/// Copies the three table fields first, then hands the source to BaseCopy, which receives
		/// copyId and partialClone.
		/// </summary>
		public virtual void Copy( UpdateGroup source, bool copyId, bool partialClone ) {
			if( source == null ) return;

			this.appType = source.appType;
			this.active = source.active;
			this.description = source.description;

			this.BaseCopy( (NORMETOObject)source, copyId, partialClone );
		}
		/// <summary>
		/// Hashes only the base state, so objects that differ just in appType, active or
		/// description share a hash. That is allowed, since Equals compares them further.
		/// </summary>
		public override int GetHashCode() {
			return this.BaseGetHashCode();
		}
		public override bool Equals( object obj ) {
			if( obj == null ) return false;
			if( !(obj is UpdateGroup) ) return false;
			return this.Equals( (UpdateGroup)obj );
		}
		public bool Equals( UpdateGroup other ) {
			if( other == null ) return false;
			return Equals( this, other );
		}
		public static bool Equals( UpdateGroup a, UpdateGroup b ) {
			if( a == null && b == null ) return true;
			// Exactly one side null means not equal. Both null was handled as equal just above.
			if( a == null && b != null || a != null && b == null ) return false;

			// Object.Equals boxes the enum and nullable bool, so two null active values compare
			// equal.
			if( !Object.Equals( a.appType, b.appType ) ) return false;
			if( !Object.Equals( a.active, b.active ) ) return false;
			if( !string.Equals( a.description, b.description ) ) return false;

			// Table fields must match and then the base state must match too.
			return NORMETOObject.Equals( (NORMETOObject)a, (NORMETOObject)b );
		}


		// Set Database column values to object members.
		// Rows of the Data Table will use this.
		public override void setMemberFromSqlValue( SqlColumn col, SqlColumnValue colVal ) {
			// Unknown column names fall out of the switch and are passed to the base setter, which
			// handles the shared columns.
			switch( col.name ) {
				// A null value or one that is not an Int32 becomes Application.None. For example,
				// a stored 2 is cast to whichever Application member has value 2.
				case "app_type": appType = (colVal.value != null && colVal.value is Int32) ? (RensaFen.Application)colVal.value : RensaFen.Application.None; return;
				// A null column value unboxes to a null active rather than false.
				case "active": active = (bool?)colVal.value; return;
				case "description": description = (colVal.value != null) ? (string)colVal.value : null; return;
			}
			this.setBaseMemberFromSqlValue( col, colVal );
		}
		// Set certain Database columns based on current values of the object members.
		// Used for the following SQL actions: Select, Insert, Update.
		// Used for the following object updates: Add, Edit.
		// Used to define parameterzied values of a stored procedure.
		public override void getDerivedSqlValues( SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded ) {
			// Callers may pass null and get a fresh collection back through the ref argument.
			if( queryCondColl == null ) queryCondColl = new SqlQueryConditionCollection();

			// app_type is sent for Insert and Update. For Select it is sent only when
			// idNotIncluded is true, so a Select with idNotIncluded false adds nothing from this
			// method.
			if( (sqlActionType.Equals( SqlHandler.SqlActionType.Select ) && idNotIncluded) || sqlActionType.Equals( SqlHandler.SqlActionType.Insert ) || sqlActionType.Equals( SqlHandler.SqlActionType.Update ) ) {
				SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "app_type" ), this.SqlColumnList, SqlColumn.CompareName() );

				// The enum is written as its int value, matching the Int32 type declared for
				// app_type.
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, (int)appType ) ) );
			}
			// active and description are only written, never used as Select filters here. A null
			// active or description is passed through as the value.
			if( sqlActionType.Equals( SqlHandler.SqlActionType.Insert ) || sqlActionType.Equals( SqlHandler.SqlActionType.Update ) ) {
				SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "active" ), this.SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, active ) ) );

				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "description" ), this.SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, description ) ) );
			}
		}

		// Need to specify how to identify rows in a database table.
		// Get columns and values of non-unique columns combined to identify rows of a database table.
		public override void getSqlSelectIdColumnInfo( ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl ) {
			// Both ref arguments are replaced with new collections, so whatever the caller passed
			// in is discarded.
			colColl = new SqlColumnCollection();

			// The id column is the one requested back. The rows are found by the conditions built
			// below.
			SqlColumn col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "id" ), SqlColumnListStatic, SqlColumn.CompareName() );
			colColl.setColumn( col );

			condColl = new SqlQueryConditionCollection();

			// A row is identified by its app_type together with the insert_guid recorded on
			// insert.
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "app_type" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, (int)this.appType ) ) );
			col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "insert_guid" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, this.sqlInsertGuid ) ) );
		}

		// Comparers
		public static IComparer<UpdateGroup> CompareAppType() {
			// Each comparer is created on the first call and the same instance is returned
			// afterwards.
			if( AppTypeComparer == null ) AppTypeComparer = new ComparerClasses.CompareAppType();
			return AppTypeComparer;
		}
		public static IComparer<UpdateGroup> CompareDesc() {
			if( DescComparer == null ) DescComparer = new ComparerClasses.CompareDesc();
			return DescComparer;
		}
		public static IComparer<UpdateGroup> CompareAppTypeAndDesc() {
			if( AppTypeAndDescComparer == null ) AppTypeAndDescComparer = new ComparerClasses.CompareAppTypeAndDesc();
			return AppTypeAndDescComparer;
		}
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<UpdateGroup> AppTypeComparer = null;
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<UpdateGroup> DescComparer = null;
		[NonSerialized()]
		[XmlIgnore()]
		private static IComparer<UpdateGroup> AppTypeAndDescComparer = null;

		//Comparer Classes
		public class ComparerClasses {
			public class CompareAppType : IComparer<UpdateGroup> {
				public int Compare(UpdateGroup a, UpdateGroup b) { return CompareStatic(a, b); }
				public static int CompareStatic(UpdateGroup a, UpdateGroup b) {
					// Compares the numeric values of the enum, not member names. For example,
					// values 1 and 3 order 1 first.
					return NORMETOInt.CompareNormal().Compare( (int)a.appType, (int)b.appType );
				}
				public CompareAppType() { }
			}

			public class CompareDesc : IComparer<UpdateGroup> {
				public int Compare(UpdateGroup a, UpdateGroup b) { return CompareStatic( a, b ); }
				/// <summary>
				/// Description comparison is delegated to NORMETOString's normal comparer, which
				/// receives the raw strings, null included.
				/// </summary>
				public static int CompareStatic(UpdateGroup a, UpdateGroup b) { return NORMETOString.CompareNormal().Compare( a.description, b.description ); }
				public CompareDesc() { }
			}

			public class CompareAppTypeAndDesc : IComparer<UpdateGroup> {
				public int Compare(UpdateGroup a, UpdateGroup b) { return CompareStatic(a, b); }
				public static int CompareStatic(UpdateGroup a, UpdateGroup b) {
					// Orders by app type and falls back to description only on a tie. For example,
					// two groups with the same appType are ordered by description.
					int result = CompareAppType.CompareStatic( a, b );
					if( result != 0 ) return result;
					return CompareDesc.CompareStatic( a, b );
				}
				public CompareAppTypeAndDesc() { }
			}
		}



		// Extra object list container functions
		// Cannot inherit from the Dictionary and List classes, so need to manually add regularly used Dictionary and List Methods
		// Inherit from this ListContainer to get same methods as a Dictionary, but also including database functions
		public class ListContainer : NORMETOObjectListContainer<UpdateGroup> {

			/// <summary>
			/// Uses the same database selection rules as the UpdateGroup default constructor.
			/// </summary>
			public ListContainer() : base( RensaFen.DatabaseLocation.Web, NORMETO_SSH_DB.ExternalDB.PatientPortal ) {
				// If WebDatabaseConfig.ExclusiveLocalSimulation
				//     Use database information based on the assigned dbLoc value.
				// Else if UseHieWebDatabase_autoUpdateTables
				//     Override the assigned dbLoc value, and use the assigned externalDb value.
				// Else
				//     Keep the assigned dbLoc value.
				if( RensaFen.getAppInfo().Config.Equals( RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation ) ) {
					// Only use File db
					dbLoc = RensaFen.DatabaseLocation.Local;
					externalDb = null;

				} else if( RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables ) {
					// Application User use the HieDB
					dbLoc = RensaFen.DatabaseLocation.Web;
					externalDb = NORMETO_SSH_DB.ExternalDB.HieDB;
				}
			}
			public ListContainer( RensaFen.DatabaseLocation dbLoc, NORMETO_SSH_DB.ExternalDB? externalDb ) : base( dbLoc, externalDb ) { }



			// Server functions
			public bool select(long? id, RensaFen.Application? appType, bool? active, ThreadWrapper bwWrap) {
				// Requests every column of the table, using a copy of the shared static list.
				SqlColumnCollection colColl = new SqlColumnCollection( ValneVo.getNewList<SqlColumn>( UpdateGroup.SqlColumnListStatic ) );

				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn col = null;
				// Each null argument adds no condition for its column, so only the supplied values
				// filter the query.
				if( id.HasValue ) {
					col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "id" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, id.Value ) ) );
				}
				if( appType.HasValue ) {
					col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "app_type" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, (int)appType.Value ) ) );
				}
				if( active.HasValue ) {
					col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "active" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, active.Value ) ) );
				}
				return this.sqlSelect( null, colColl, condColl, false, bwWrap );
			}
			/// <summary>
			/// Always restricts to active rows with the given app type and id, and forwards
			/// sourceTableNumber to sqlSelect.
			/// </summary>
			public bool select( RensaFen.Application appType, long sourceTableNumber, long id, ThreadWrapper bwWrap ) {
				SqlColumnCollection colColl = new SqlColumnCollection( ValneVo.getNewList<SqlColumn>( UpdateGroup.SqlColumnListStatic ) );

				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn col = null;
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "app_type" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, (int)appType ) ) );
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "id" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, id ) ) );
				col = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "active" ), UpdateGroup.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( col, true ) ) );

				return this.sqlSelect( sourceTableNumber, colColl, condColl, true, 1, false, bwWrap );
			}



			// User Functions
			public static System.Data.DataTable getDT(string tableName, UpdateGroup.ListContainer listCont, bool addNone, string noneName) {
				System.Data.DataTable dt = new System.Data.DataTable(tableName);
				// Each row is keyed by a two-element array holding the source table number and
				// then the id.
				System.Data.DataColumn idColumn = new System.Data.DataColumn("TableNumberAndId", typeof(long[]));
				System.Data.DataColumn objColumn = new System.Data.DataColumn("Obj", typeof(UpdateGroup));
				System.Data.DataColumn stringColumn = new System.Data.DataColumn("Description", typeof(string));
				System.Data.DataColumn id_StringColumn = new System.Data.DataColumn("IdDescription", typeof(string));

				dt.Columns.Add(idColumn);
				dt.Columns.Add(objColumn);
				dt.Columns.Add(stringColumn);
				dt.Columns.Add(id_StringColumn);
				System.Data.DataColumn[] PrimaryKeys = { idColumn };
				dt.PrimaryKey = PrimaryKeys;
	




				// An empty or null container still produces a table with the four columns and, if
				// requested, the none row.
				if( UpdateGroup.ListContainer.NotNullOrEmpty( listCont ) ) {
					foreach( UpdateGroup obj in listCont.list ) {
						// Objects without an id are skipped because the key column needs the id.
						if( !obj.id.HasValue ) continue;

						System.Data.DataRow row = dt.NewRow();
						row["TableNumberAndId"] = new long[]{ obj.sourceTableNumber, obj.id.Value };
						row["Obj"] = obj;
						// A null description is stored as an empty string so the display column
						// always holds text.
						row["Description"] = (obj.description != null) ? obj.description : string.Empty;
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						// Builds the display text. For example, table 3 and id 42 with description
						// "Main" give "(3-42) Main", and with no description just "(3-42)".
						sb.Append( "(" ).Append( obj.sourceTableNumber ).Append( "-" ).Append( obj.id.Value.ToString() ).Append( ")" );
						if( !string.IsNullOrEmpty( obj.description ) ) sb.Append( $" {obj.description}" );
						row["IdDescription"] = sb.ToString();
	
						dt.Rows.Add( row );
					}
				}
				if( addNone ) {
					System.Data.DataRow row = dt.NewRow();
					// The none row gets the key {-1, -1}, a null object and noneName in both text
					// columns.
					row["TableNumberAndId"] = new long[]{ -1, -1 };
					row["Obj"] = null;
					row["Description"] = noneName;
					row["IdDescription"] = noneName;

					// Inserted at index 0 so the none choice comes before all loaded groups.
					dt.Rows.InsertAt( row, 0 );
				}

				return dt;
			}
		}
	}
}
