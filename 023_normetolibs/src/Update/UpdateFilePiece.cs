/*
 * Stores one piece of an update file as a row of the update_file_piece table and converts it to
 * and from RennoZa.FilePiece. A lazily built, name-sorted static column list is shared by every
 * SQL method here. setMemberFromSqlValue fills fields from a row, while getDerivedSqlValues and
 * getSqlSelectIdColumnInfo turn the fields back into column values and conditions. The list
 * converters walk their input in order, check for cancellation before each item, and stop at the
 * first failed item. The nested ListContainer runs filtered selects that can leave out the data
 * blob, and the nested SqlHandler deletes every piece that belongs to one file.
 */
using System;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;
using static normeto.libs.SqlHandler;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs.Update {

	/// <summary>
	/// Each instance is one ordered chunk of a file. The chunk is tied to its file through
	/// fileTableNumber and fileId and placed within it by orderId.
	/// </summary>
	[Serializable]
	public class UpdateFilePiece : NORMETOObject, VelteRix.ICloneable_Custom_HasParent, ICloneable {


		#region Members

		#region Local

		/// <summary>
		/// Shared by every instance and built once by SqlColumnListStatic. After it is built it
		/// holds the base columns plus seven piece columns, sorted by name.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static List<SqlColumn> sqlColumnList;

		/// <summary>
		/// Set to true only after sqlColumnList has been filled and sorted. The getter checks it
		/// both before and inside the lock, so the list is built only once.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static bool sqlColumnList_isInit = false;

		/// <summary>
		/// The lock that serialises the first build of sqlColumnList.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private static readonly object sqlColumnList_lockObj = new object();

		/// <summary>
		/// Not a SQL column. It is set by convertFromFilePiece, by Clone when parentArr supplies an
		/// UpdateFile, and by Copy. Equals compares it through UpdateFile.Equals.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public UpdateFile parentUpdateFile;

		/// <summary>
		/// Stored in file_table_number. Together with fileId it selects the owning file's row in
		/// select, selectWithNullable and deleteForFile.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Nullable<long> fileTableNumber;

		[System.Xml.Serialization.XmlIgnore]
		public Nullable<long> fileId;

		/// <summary>
		/// The position of this piece within its file. convertToFilePiece reads orderId.Value, so
		/// it must be set before that call.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Nullable<long> orderId;

		/// <summary>
		/// The column list has no path column, so SQL reads and writes never touch this field. It
		/// moves only through the converters, Copy, Clone and ToString.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string path;

		[System.Xml.Serialization.XmlIgnore]
		public Nullable<long> dataSizeInBytes;

		/// <summary>
		/// The piece's bytes, stored in the LongBlob column data. The list selects can leave this
		/// null when getData is false, and clearData resets it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public byte[] data;

		[System.Xml.Serialization.XmlIgnore]
		public Nullable<DateTime> fileCreatedDT;

		[System.Xml.Serialization.XmlIgnore]
		public Nullable<DateTime> fileLastModifiedDT;

		#endregion


		#region NORMETOObject

		/// <summary>
		/// The table name the base class uses for every query on this type.
		/// </summary>
		public override string TableName { get { return "update_file_piece"; } }

		#endregion

		#endregion


		#region Properties

		#region Local

		/// <summary>
		/// The static instantiation of the Sql associated with this item. This should always be used, rather than calling a non-static method. 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static List<SqlColumn> SqlColumnListStatic {
			// Double-checked build: the unlocked test skips the lock on every read once the list
			// exists. The second test inside the lock stops two threads that both passed the first
			// test from building the list twice.
			get {
				if( !sqlColumnList_isInit ) {
					lock( sqlColumnList_lockObj ) {
						if( !sqlColumnList_isInit ) {

							sqlColumnList = new List<SqlColumn>();
							// The base columns come first, so id, insert_guid and the other base
							// columns can be found alongside the piece columns.
							sqlColumnList.AddRange( SqlColumnBaseListStatic );
							sqlColumnList.AddRange( new List<SqlColumn>() {

								new SqlColumn( "file_table_number", SqlColumn.DataType.Int64 ),
								new SqlColumn( "file_id", SqlColumn.DataType.Int64 ),
								new SqlColumn( "order_id", SqlColumn.DataType.Int64 ),
								new SqlColumn( "data_size_in_bytes", SqlColumn.DataType.Int64 ),
								new SqlColumn( "file_created_date", SqlColumn.DataType.DateTime ),
								new SqlColumn( "file_last_modified_date", SqlColumn.DataType.DateTime ),
								new SqlColumn( "data", SqlColumn.DataType.LongBlob )
							} );

							// Sorting happens before the flag is set, so callers only ever get a
							// list sorted with the same name comparer that every lookup here
							// passes to SearchList_GetFirstMatching.
							ValneVo.Sort<SqlColumn>( ref sqlColumnList, SqlColumn.CompareName() );
							sqlColumnList_isInit = true;
						}
					}
				}

				// Every caller receives the same shared list object. Code that needs to remove
				// columns, such as ListContainer.select, first copies it with getNewList.
				return sqlColumnList;
			}
		}

		#endregion


		#region NORMETOObject

		/// <summary>
		/// Must reference the static version of the property: SqlColumnList. 
		/// setIdFromSql uses this property, and will be unable to obtain a valid value if this property refers to the localized setting. 
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public override List<SqlColumn> SqlColumnList { get { return SqlColumnListStatic; } }

		#endregion

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor. Flags are set to the default value RensaFen.DatabaseLocation.Web, DB is set to Patient Portal. 
		/// </summary>
		public UpdateFilePiece()
			: base( RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal ) {
			// ExclusiveLocalSimulation takes priority and routes the object to the local database
			// with no external DB. Otherwise UseHieWebDatabase_autoUpdateTables switches it to
			// HieDB on the web. If neither applies, the base defaults of Web and PatientPortal
			// remain.
			if( RensaFen.getAppInfo().Config.Equals( RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation ) ) {
				dbLoc = RensaFen.DatabaseLocation.Local;
				externalDb = null;
			}
			else if( RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables ) {
				dbLoc = RensaFen.DatabaseLocation.Web;
				externalDb = ExternalDB.HieDB;
			}
		}

		/// <summary>
		/// Constructor. If this type of child includes a class list container and SqlHandler as static members, they should be instantiated here when the host is instantiated. 
		/// The SqlHandler can then use the static values. 
		/// </summary>
		/// <param name="dbLoc"></param>
		/// <param name="externalDb"></param>
		public UpdateFilePiece( RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb )
			: base( dbLoc, externalDb ) {
		}

		#endregion


		#region ToString

		/// <summary>
		/// Builds a one-line summary. After the fixed prefix the builder is never empty, so every
		/// part after the id is preceded by ", ". Example: id 5, sourceTableNumber 3, orderId 2, no
		/// file ids, no path and null data give normeto.libs.Update.UpdateFilePiece[id(3-5),
		/// orderId(2), data(empty)].
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			sb.Append( "normeto.libs.Update.UpdateFilePiece[" );
			// The id part is written only when id has a value, and it is joined to
			// sourceTableNumber with a dash.
			if( id.HasValue ) sb.Append( "id(" ).Append( sourceTableNumber ).Append( "-" ).Append( id.Value.ToString() ).Append( ")" );
			// The file part appears only when both fileTableNumber and fileId are set. If only one
			// of them is set, neither is shown.
			if( fileTableNumber.HasValue && fileId.HasValue ) {
				if( sb.Length > 0 ) sb.Append( ", " );
				sb.Append( "file(" ).Append( fileTableNumber.Value ).Append( "-" ).Append( fileId.Value ).Append( ")" );
			}
			if( orderId.HasValue ) {
				if( sb.Length > 0 ) sb.Append( ", " );
				sb.Append( "orderId(" ).Append( orderId.Value ).Append( ")" );
			}
			if( !string.IsNullOrEmpty( path ) ) {
				if( sb.Length > 0 ) sb.Append( ", " );
				sb.Append( "path(" ).Append( path ).Append( ")" );
			}
			if( sb.Length > 0 ) sb.Append( ", " );
			// Only whether data holds bytes is shown, never its contents or length.
			sb.Append( "data(" ).Append( NORMETOArray.NotNullOrEmpty<byte>( data ) ? "set" : "empty" ).Append( ")" );
			sb.Append( "]" );
			return sb.ToString();
		}

		#endregion


		#region Copy, Clone

		/// <summary>
		/// The general entry point copies the id and does a full copy. A source of any other type,
		/// or null, leaves this object unchanged.
		/// </summary>
		public sealed override void Copy( NORMETOObject source ) {
			if( source == null || !( source is UpdateFilePiece ) ) return;
			Copy( (UpdateFilePiece)source, true, false );
		}
		/// <summary>
		/// Applies the same type check as above but lets the caller choose copyId and partialClone.
		/// </summary>
		public override void Copy( NORMETOObject source, bool copyId, bool partialClone ) {
			if( source == null || !( source is UpdateFilePiece ) ) return;
			Copy( (UpdateFilePiece)source, copyId, partialClone );
		}
		/// <summary>
		/// Field assignments copy references. After the copy, both objects share the same data
		/// array and the same parentUpdateFile.
		/// </summary>
		public virtual void Copy( UpdateFilePiece source, bool copyId, bool partialClone ) {
			if( source == null ) return;
			parentUpdateFile = source.parentUpdateFile;
			fileTableNumber = source.fileTableNumber;
			fileId = source.fileId;
			orderId = source.orderId;
			path = source.path;
			dataSizeInBytes = source.dataSizeInBytes;
			data = source.data;
			fileCreatedDT = source.fileCreatedDT;
			fileLastModifiedDT = source.fileLastModifiedDT;
			// Base members are copied last, using the copyId and partialClone flags passed in.
			BaseCopy( source, copyId, partialClone );
		}

		/// <summary>
		/// With no parent array, the clone's parentUpdateFile stays as the new instance's
		/// constructor left it.
		/// </summary>
		public object Clone() {
			UpdateFilePiece c = new UpdateFilePiece();
			Clone( c, null, false );
			return c;
		}
		public object Clone( object[] parentArr, bool partial ) {
			UpdateFilePiece c = new UpdateFilePiece();
			Clone( c, parentArr, partial );
			return c;
		}
		/// <summary>
		/// Fills an existing UpdateFilePiece from this one. A null target or a target of another
		/// type returns without doing anything.
		/// </summary>
		public void Clone( object clone, object[] parentArr, bool partial ) {
			if( clone == null || !( clone is UpdateFilePiece ) ) return;
			UpdateFilePiece c = (UpdateFilePiece)clone;
			// Only the first element of parentArr is examined. It becomes the clone's parent only
			// if it is an UpdateFile; otherwise the clone's parent is left as it was.
			object obj = NORMETOArray.getItemAtIndex<object>( parentArr, 0 );
			if( obj != null && obj is UpdateFile ) c.parentUpdateFile = (UpdateFile)obj;
			c.fileTableNumber = fileTableNumber;
			c.fileId = fileId;
			c.orderId = orderId;
			c.path = path;
			c.dataSizeInBytes = dataSizeInBytes;
			// The clone shares this object's data array; the bytes are not duplicated.
			c.data = data;
			c.fileCreatedDT = fileCreatedDT;
			c.fileLastModifiedDT = fileLastModifiedDT;
			BaseCopy( c, true, partial );
		}

		#endregion


		#region GetHashCode, Equals

		/// <summary>
		/// Only base members feed the hash. The piece fields are checked by Equals but do not
		/// change the hash.
		/// </summary>
		public override int GetHashCode() {
			return BaseGetHashCode();
		}

		/// <summary>
		/// Any object that is not an UpdateFilePiece, including null, is unequal.
		/// </summary>
		public override bool Equals( object obj ) {
			if( obj == null ) return false;
			else if( !( obj is UpdateFilePiece ) ) return false;
			else return this.Equals( (UpdateFilePiece)obj );
		}
		public bool Equals( UpdateFilePiece other ) {
			if( other == null ) return false;
			else return Equals( this, other );
		}
		/// <summary>
		/// Two nulls are equal, and exactly one null is unequal. Otherwise the parent, each piece
		/// field in turn, and the data bytes are compared, and the base comparison runs only if all
		/// of those match.
		/// </summary>
		public static bool Equals( UpdateFilePiece a, UpdateFilePiece b ) {
			if( a == null && b == null ) return true;
			else if( ( a == null && b != null ) || ( a != null && b == null ) ) return false;
			else if( !UpdateFile.Equals( a.parentUpdateFile, b.parentUpdateFile ) ) return false;
			else if( !Object.Equals( a.fileTableNumber, b.fileTableNumber ) ) return false;
			else if( !Object.Equals( a.fileId, b.fileId ) ) return false;
			else if( !Object.Equals( a.orderId, b.orderId ) ) return false;
			else if( !string.Equals( a.path, b.path ) ) return false;
			else if( !Object.Equals( a.dataSizeInBytes, b.dataSizeInBytes ) ) return false;
			else if( !NORMETOArray.ArrayEquals<byte>( a.data, b.data, false ) ) return false;
			else if( !Object.Equals( a.fileCreatedDT, b.fileCreatedDT ) ) return false;
			else if( !Object.Equals( a.fileLastModifiedDT, b.fileLastModifiedDT ) ) return false;
			else return NORMETOObject.Equals( a, b );
		}

		#endregion


		#region SQL

		/// <summary>
		/// Maps a column name to its field by casting the boxed value. A value of another type
		/// makes the cast throw. Names not listed here, including the base columns, go to
		/// setBaseMemberFromSqlValue.
		/// </summary>
		public override void setMemberFromSqlValue( SqlColumn col, SqlColumnValue colVal ) {
			switch( col.name ) {
				case "file_table_number":
					this.fileTableNumber = (long?)colVal.value;
					break;
				case "file_id":
					this.fileId = (long?)colVal.value;
					break;
				case "order_id":
					this.orderId = (long?)colVal.value;
					break;
				case "data_size_in_bytes":
					this.dataSizeInBytes = (long?)colVal.value;
					break;
				case "data":
					this.data = (byte[])colVal.value;
					break;
				case "file_created_date":
					this.fileCreatedDT = (DateTime?)colVal.value;
					break;
				case "file_last_modified_date":
					this.fileLastModifiedDT = (DateTime?)colVal.value;
					break;
				default:
					setBaseMemberFromSqlValue( col, colVal );
					break;
			}
		}


		/// <summary>
		/// queryCondColl is created when null and returned through ref. The piece fields are added
		/// for Insert, for Update, and for a Select run while idNotIncluded is true.
		/// </summary>
		public override void getDerivedSqlValues( SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded ) {
			if( queryCondColl == null ) queryCondColl = new SqlQueryConditionCollection();
			// Uses the non-short-circuit &. Both operands are plain values, so the result is the
			// same as with &&.
			if( ( sqlActionType.Equals( SqlActionType.Select ) & idNotIncluded ) || sqlActionType.Equals( SqlActionType.Insert ) || sqlActionType.Equals( SqlActionType.Update ) ) {
				SqlColumn column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), SqlColumnList, SqlColumn.CompareName() );
				// Each call passes the field's current value, even when it is null, so a null
				// field becomes a null condition or column value.
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileTableNumber ) ) );
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileId ) ) );
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "order_id" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.orderId ) ) );
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data_size_in_bytes" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.dataSizeInBytes ) ) );
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_created_date" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileCreatedDT ) ) );
				column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_last_modified_date" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileLastModifiedDT ) ) );
			}
			// The data blob is written on Insert and Update only. It is never added as a Select
			// condition, so a select by fields never compares byte contents.
			if( sqlActionType.Equals( SqlActionType.Insert ) || sqlActionType.Equals( SqlActionType.Update ) ) {
				SqlColumn column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data" ), SqlColumnList, SqlColumn.CompareName() );
				queryCondColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.data ) ) );
			}
		}


		/// <summary>
		/// Builds a query that selects only the id column. Both out collections are replaced rather
		/// than added to, so anything the caller passed in is discarded.
		/// </summary>
		public override void getSqlSelectIdColumnInfo( ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl ) {
			colColl = new SqlColumnCollection();
			SqlColumn column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "id" ), SqlColumnListStatic, SqlColumn.CompareName() );
			colColl.setColumn( column );
			condColl = new SqlQueryConditionCollection();
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileTableNumber ) ) );
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileId ) ) );
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "order_id" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.orderId ) ) );
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data_size_in_bytes" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.dataSizeInBytes ) ) );
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_created_date" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileCreatedDT ) ) );
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_last_modified_date" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.fileLastModifiedDT ) ) );
			// Together with the piece fields, the sqlInsertGuid condition narrows the match to the
			// row that carries this object's insert GUID.
			column = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "insert_guid" ), SqlColumnListStatic, SqlColumn.CompareName() );
			condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( column, this.sqlInsertGuid ) ) );
		}


		/// <summary>
		/// Update this object's data from DB, based on the item's ID. 
		/// </summary>
		/// <returns></returns>
		public bool sqlSelectData() {
			// Requests only the data column. The remaining work is left to the inherited
			// sqlSelect, which the summary says selects by this item's id.
			SqlColumnCollection sqlColColl = new SqlColumnCollection();
			SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data" ), SqlColumnListStatic, SqlColumn.CompareName() );
			sqlColColl.setColumn( sqlCol );
			return this.sqlSelect<UpdateFilePiece>( sqlColColl );
		}


		/// <summary>
		/// Drops the reference to the byte array, for example after a large piece has been handled.
		/// The other fields are unchanged.
		/// </summary>
		public void clearData() {
			this.data = null;
		}

		#endregion


		#region MyRegion

		/// <summary>
		/// Returns null with success false if the work is cancelled before any item or at any later
		/// item, and also if the input is null or empty. On the first failed item it stops and
		/// returns the items converted so far with success false. Example: with three pieces where
		/// the second is null, it returns one item, success is false and progress moves by one.
		/// </summary>
		public static List<UpdateFilePiece> convertListFromFilePiece( List<RennoZa.FilePiece> filePieceList, UpdateFile parentUpdateFile, ProgressTracker progTrack, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap, out bool success ) {
			success = true;
			if( ThreadWrapper.cancelled( bwWrap ) ) { success = false; return null; }
			string logstr;
			if( !ValneVo.NotNullOrEmpty<RennoZa.FilePiece>( filePieceList ) ) {
				logstr = "normeto.libs.Update.UpdateFilePiece->convertListFromFilePiece(...):Error: filePieceList is null or empty";
				NORMETOErrorTracker.addStr( errorTracker, logstr, true );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
				success = false;
				return null;
			}


			bool subActionSuccess = false;
			// Starts as null and is passed by ref to ValneVo.Add for each converted item.
			List<UpdateFilePiece> updateFilePieceList = null;
			for( int i = 0; i < filePieceList.Count; i++ ) {
				if( ThreadWrapper.cancelled( bwWrap ) ) { success = false; return null; }

				RennoZa.FilePiece filePiece = (RennoZa.FilePiece)filePieceList[i];

				// convertFromFilePiece fails only when the element is null. The error tracker is
				// passed by ref, so its messages accumulate across items.
				UpdateFilePiece updateFilePiece = convertFromFilePiece( filePiece, parentUpdateFile, ref errorTracker, out subActionSuccess );
				if( !subActionSuccess ) {
					logstr = "normeto.libs.Update.UpdateFile->convertListFromFilePiece(...):Error: failed to convert list["+i+"]";
					NORMETOErrorTracker.addStr( errorTracker, logstr, true );
					NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
					success = false;
					break;
				}
				ValneVo.Add( ref updateFilePieceList, updateFilePiece );
				logstr = "Converted FilePiece["+(i+1)+"] of "+filePieceList.Count+" to UpdateFilePiece";
				ProgressTracker.addLog( progTrack, logstr );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkGreen );
				// Progress moves by one for each item that converts successfully, so a failed item
				// is not counted.
				ProgressTracker.incrementAction( progTrack, 1 );
			}

			return updateFilePieceList;
		}


		/// <summary>
		/// A null filePiece is reported and returns null with success false. Any other piece always
		/// converts.
		/// </summary>
		public static UpdateFilePiece convertFromFilePiece( RennoZa.FilePiece filePiece, UpdateFile parentUpdateFile, ref NORMETOErrorTracker errorTracker, out bool success ) {
			success = true;
			if( filePiece == null ) {
				string logstr = "normeto.libs.Update.UpdateFile->convertFromFilePiece(...):Error: filePiece is null";
				NORMETOErrorTracker.addStr( errorTracker, logstr, true );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
				success = false;
				return null;
			}
			UpdateFilePiece updateFilePiece = new UpdateFilePiece();
			// The parent's database location and external DB replace the ones the constructor
			// chose from the app config. The parent's id becomes fileId.
			if( parentUpdateFile != null ) {
				updateFilePiece.DbLoc = parentUpdateFile.DbLoc;
				updateFilePiece.ExternalDb = parentUpdateFile.ExternalDb;
				updateFilePiece.parentUpdateFile = parentUpdateFile;
				updateFilePiece.fileId = parentUpdateFile.id;
			}
			updateFilePiece.orderId = filePiece.orderId;
			updateFilePiece.path = filePiece.path;
			// FilePiece.size maps to dataSizeInBytes, and the FilePiece dates map to fileCreatedDT
			// and fileLastModifiedDT.
			updateFilePiece.dataSizeInBytes = filePiece.size;
			updateFilePiece.data = filePiece.data;
			updateFilePiece.fileCreatedDT = filePiece.createdDT;
			updateFilePiece.fileLastModifiedDT = filePiece.lastModifiedDT;
			return updateFilePiece;
		}


		/// <summary>
		/// Mirrors convertListFromFilePiece in the other direction. It handles cancellation, empty
		/// input, stopping at the first failure and progress counting the same way.
		/// </summary>
		public static List<RennoZa.FilePiece> convertListToFilePiece( List<UpdateFilePiece> updateFilePieceList, UpdateFile parentUpdateFile, RennoZa.File parentFile, ProgressTracker progTrack, ref NORMETOErrorTracker errorTracker, ThreadWrapper bwWrap, out bool success ) {
			success = true;
			if( ThreadWrapper.cancelled( bwWrap ) ) { success = false; return null; }
			string logstr;
			if( !ValneVo.NotNullOrEmpty<UpdateFilePiece>( updateFilePieceList ) ) {
				logstr = "normeto.libs.Update.UpdateFilePiece->convertListToFilePiece(...):Error: filePieceList is null or empty";
				NORMETOErrorTracker.addStr( errorTracker, logstr, true );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
				success = false;
				return null;
			}


			bool subActionSuccess = false;
			List<RennoZa.FilePiece> filePieceList = null;
			for( int i = 0; i < updateFilePieceList.Count; i++ ) {
				if( ThreadWrapper.cancelled( bwWrap ) ) { success = false; return null; }

				UpdateFilePiece updateFilePiece = updateFilePieceList[i];

				// parentFile is passed unchanged to every element, so all produced pieces share
				// one RennoZa.File parent.
				RennoZa.FilePiece filePiece = convertToFilePiece( updateFilePiece, parentUpdateFile, parentFile, ref errorTracker, out subActionSuccess );
				if( !subActionSuccess ) {
					logstr = "normeto.libs.Update.UpdateFile->convertListToFilePiece(...):Error: failed to convert list[" + i + "]";
					NORMETOErrorTracker.addStr( errorTracker, logstr, true );
					NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
					success = false;
					break;
				}
				ValneVo.Add<RennoZa.FilePiece>( ref filePieceList, filePiece );
				logstr = "Converted FilePiece[" + ( i + 1 ) + "] of " + updateFilePieceList.Count + " to UpdateFilePiece";
				ProgressTracker.addLog( progTrack, logstr );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkGreen );
				ProgressTracker.incrementAction( progTrack, 1 );
			}

			return filePieceList;
		}


		/// <summary>
		/// A null input is reported and returns null. orderId.Value is read while the FilePiece is
		/// constructed, so a null orderId throws InvalidOperationException.
		/// </summary>
		public static RennoZa.FilePiece convertToFilePiece( UpdateFilePiece updateFilePiece, UpdateFile parentUpdateFile, RennoZa.File parentFile, ref NORMETOErrorTracker errorTracker, out bool success ) {
			success = true;
			string logstr;
			if( updateFilePiece == null ) {
				logstr = "normeto.libs.Update.UpdateFile->convertToFilePiece(...):Error: updateFilePiece is null";
				NORMETOErrorTracker.addStr( errorTracker, logstr, true );
				NORMETOLog.printToLog( logstr, System.Drawing.Color.DarkRed );
				success = false;
				return null;
			}
			// success is set by the FilePiece constructor's out parameter. The fields below are
			// filled and the piece is returned whatever that result is.
			RennoZa.FilePiece filePiece = new RennoZa.FilePiece( parentFile, null, updateFilePiece.orderId.Value, false, false, false, false, ref errorTracker, out success );
			filePiece.name = null;
			filePiece.parentFile = parentFile;
			filePiece.orderId = updateFilePiece.orderId;
			filePiece.path = updateFilePiece.path;
			// relativePath comes from the UpdateFile parent, not from the piece. It is set only
			// when a parent is supplied.
			if( parentUpdateFile != null ) filePiece.relativePath = parentUpdateFile.relativePath;
			filePiece.size = updateFilePiece.dataSizeInBytes;
			filePiece.data = updateFilePiece.data;
			filePiece.createdDT = updateFilePiece.fileCreatedDT;
			filePiece.lastModifiedDT = updateFilePiece.fileLastModifiedDT;
			// Keeps a back-reference to the source UpdateFilePiece on the produced FilePiece.
			filePiece.originalObj = updateFilePiece;
			return filePiece;
		}



		#endregion






		#region SqlHandler classes

		/// <summary>
		/// The custom list container for UpdateFilePiece. If the object does not need special links or functions, this can be removed. If it is not removed, the namespace of the host type should be appended - ListContainer is only a nested class. 
		/// </summary>
		public class ListContainer : NORMETOObjectListContainer<UpdateFilePiece> {

			/// <summary>
			/// Constructor. Flags are set to the default value RensaFen.DatabaseLocation.Web, DB is set to Patient Portal. 
			/// </summary>
			public ListContainer()
				: base( RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, null ) {
				// Applies the same three-way choice of database as the UpdateFilePiece
				// constructor, so a container and its items target the same database by default.
				if( RensaFen.getAppInfo().Config.Equals( RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation ) ) {
					dbLoc = RensaFen.DatabaseLocation.Local;
					externalDb = null;
				}
				else if( RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables ) {
					dbLoc = RensaFen.DatabaseLocation.Web;
					externalDb = ExternalDB.HieDB;
				}
			}

			/// <summary>
			/// Constructor. 
			/// </summary>
			/// <param name="dbLoc"></param>
			/// <param name="externalDb"></param>
			public ListContainer( RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb )
				: base( dbLoc, externalDb, null ) { }


			/// <summary>
			/// Adds an equality condition only for each argument that has a value. If all of id,
			/// fileTableNumber, fileId and orderId are null, no conditions are set.
			/// </summary>
			public bool select( long? id, long? fileTableNumber, long? fileId, long? orderId, bool getData, ThreadWrapper bwWrap ) {
				// Works on a copy so that removing the data column does not alter the shared
				// static list that every other query reads.
				List<SqlColumn> sqlColList = ValneVo.getNewList<SqlColumn>( UpdateFilePiece.SqlColumnListStatic );
				if( !getData ) {
					int? remIdx = null;
					SqlColumn tmpSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data" ), sqlColList, SqlColumn.CompareName(), false, out remIdx );
					// Removes the data column only when the lookup both finds it and reports its
					// index.
					if( tmpSqlCol != null && remIdx != null ) ValneVo.RemoveAt<SqlColumn>( sqlColList, remIdx.Value );
				}
				SqlColumnCollection colColl = new SqlColumnCollection( sqlColList );
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = null;

				#region Set SQL condition values

				if( id.HasValue ) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, id.Value ) ) );
				}
				if( fileTableNumber.HasValue ) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileTableNumber.Value ) ) );
				}
				if( fileId.HasValue ) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileId.Value ) ) );
				}
				if( orderId.HasValue ) {
					sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "order_id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
					condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, orderId.Value ) ) );
				}

				#endregion

				// The result items come from the inherited sqlSelect, which receives the chosen
				// columns and the conditions.
				return sqlSelect( null, colColl, condColl, false, bwWrap );
			}

			// NOTE: MySqlDataReader can't handle a null check, so a regular select is
			//	created to allow the use of IS NULL in the query. 
			public bool selectWithNullable( long? fileTableNumber, long? fileId, bool getData, ThreadWrapper bwWrap ) {
				// Copies the shared column list for the same reason as select before possibly
				// removing data.
				List<SqlColumn> sqlColList = ValneVo.getNewList<SqlColumn>( UpdateFilePiece.SqlColumnListStatic );
				if( !getData ) {
					int? remIdx = null;
					SqlColumn tmpSqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "data" ), sqlColList, SqlColumn.CompareName(), false, out remIdx );
					if( tmpSqlCol != null && remIdx != null ) ValneVo.RemoveAt<SqlColumn>( sqlColList, remIdx.Value );
				}
				SqlColumnCollection colColl = new SqlColumnCollection( sqlColList );
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = null;

				#region Set SQL condition values

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				// Unlike select, both conditions are always added and receive the nullable values
				// as they are, so a null fileTableNumber or fileId reaches the condition as null.
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileTableNumber ) ) );

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileId ) ) );

				#endregion

				return sqlSelect( null, colColl, condColl, false, bwWrap );
			}

			/// <summary>
			/// Lets the caller choose the columns. A null colColl is replaced by a copy of the full
			/// column list, including data.
			/// </summary>
			public bool selectWithNullable( SqlColumnCollection colColl, long? fileTableNumber, long? fileId, ThreadWrapper bwWrap ) {
				if( colColl == null ) colColl = new SqlColumnCollection( ValneVo.getNewList<SqlColumn>( UpdateFilePiece.SqlColumnListStatic ) );
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = null;

				#region Set SQL condition values

				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				// Adds conditions the same way as the other overload: both are always present, and
				// null values pass through unchanged.
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileTableNumber ) ) );
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileId ) ) );

				#endregion

				return sqlSelect( null, colColl, condColl, false, bwWrap );
			}
		}

		

		/// <summary>
		/// If there are additional SQL queries or actions that are specific to this object and are needed by the program, the SqlHandler class should be used to hold/perform them. If no custom actions are needed, the class can be removed, and the base can be changed to NORMETOObjectSqlHandler. 
		/// </summary>
		public class SqlHandler : NORMETOObjectSqlHandler<UpdateFilePiece> {

			/// <summary>
			/// Constructor. 
			/// </summary>
			public SqlHandler()
				: base( RensaFen.DatabaseLocation.Web, ExternalDB.PatientPortal, null ) {
				// Uses the same database selection as the UpdateFilePiece constructor and
				// ListContainer.
				if( RensaFen.getAppInfo().Config.Equals( RensaFen.WebDatabaseConfig.ExclusiveLocalSimulation ) ) {
					dbLoc = RensaFen.DatabaseLocation.Local;
					externalDb = null;
				}
				else if( RensaFen.getAppInfo().UseHieWebDatabase_autoUpdateTables ) {
					dbLoc = RensaFen.DatabaseLocation.Web;
					externalDb = ExternalDB.HieDB;
				}
			}

			/// <summary>
			/// Constructor. 
			/// </summary>
			/// <param name="dbLoc"></param>
			/// <param name="externalDb"></param>
			public SqlHandler( RensaFen.DatabaseLocation dbLoc, ExternalDB? externalDb )
				: base( dbLoc, externalDb, null ) {
			}


			/// <summary>
			/// Deletes every row whose file_table_number and file_id both match. rowsAffected
			/// reports how many rows the inherited delete removed.
			/// </summary>
			public bool deleteForFile( long fileTableNumber, long fileId, out int rowsAffected ) {
				SqlQueryConditionCollection condColl = new SqlQueryConditionCollection();
				SqlColumn sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_table_number" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileTableNumber ) ) );
				sqlCol = ValneVo.SearchList_GetFirstMatching<SqlColumn>( new SqlColumn( "file_id" ), UpdateFilePiece.SqlColumnListStatic, SqlColumn.CompareName() );
				condColl.setColumn( new SqlQueryCondition( new SqlColumnValue( sqlCol, fileId ) ) );
				// fileTableNumber is passed to the inherited delete both as its first argument and
				// as a condition value.
				return delete( fileTableNumber, condColl, out rowsAffected );
			}
		}
		#endregion
	}
}
