/*
 * Reads, deletes and extracts med comp records stored as XML rows in the mcs table, or in a table
 * whose name contains mcrx, which the code treats as the Rx variant. The public getMedComp
 * overloads fill in defaults and hand off to two private workers: one returns the single newest
 * matching row, the other returns every matching row, newest first. Readers build the SQL text
 * first, add a query entry to the audit log when it is enabled, and then run the query and build
 * MedComp objects from the columns. deleteMC reads a row and its full MedComp, deletes the row,
 * copies its XML into the matching _log table and audits both steps. getMedCompValues pulls single
 * field values out of the stored XML, using the medical record settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using normeto.opti.allscript;
using normeto.opti.aims;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using NORMETOAdmin = normeto.libs.NORMETOAdmin;

namespace normeto.libs {
    public partial class DataBean {
	#region Methods - MedComp

	/// <summary>
	/// Deletes the med comp row for one account and medical record date from tname and keeps a copy
	/// of its XML in tname_log. Returns true when no row matches and false when the full record
	/// cannot be loaded; otherwise it returns whether the log insert wrote exactly one row.
	/// </summary>
	private bool deleteMC( int acctid, DateTime? med_rec_date, int empid, string hostname, string tname ) {
		NORMETOAdmin.DataType medCompType = NORMETOAdmin.DataType.MedComp;
		NORMETOAdmin.DataViewType dataViewType = NORMETOAdmin.DataViewType.RecordsPage;
		NORMETOAdmin.DataType medCompLogType = NORMETOAdmin.DataType.MedCompLog;
		bool auditLogEnabled = AuditLog_Status.auditLogIsEnabled();

		// Any table name containing mcrx switches the audit data type, view type and log type to
		// the Rx variants; every other name keeps the plain med comp types.
		if( tname.Contains( "mcrx" ) ) {
			medCompType = NORMETOAdmin.DataType.MedCompRx;
			dataViewType = NORMETOAdmin.DataViewType.SpectacleAndContactLensRx;
			medCompLogType = NORMETOAdmin.DataType.MedCompRxLog;
		}
		// A negative empid becomes 0, both in the log row and when that row is searched for again.
		DateTime now = NORMETOClock.getNow(); if( empid < 0 ) empid = 0;
		StringBuilder query = new StringBuilder().Append( "select " );
		// This lookup matches on date only; when several rows share the date, only the first row
		// read supplies the id and XML.
		query.Append( "id,xml from " ).Append( tname ).Append( " where acctid=" ).Append( acctid ).Append( " and medical_record_date=" ).Append( validateDate( med_rec_date ) );
		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( query.ToString() );
		// No matching row means there is nothing to delete, so the call counts as a success.
		if( reader == null || !reader.Read() ) { DatabaseReader.close( reader ); return true; }
		long? mcid = null; string nmcStr = null;
		mcid = getInt64( reader, 0 ); nmcStr = getString( reader, 1 );
		reader.Close();
		MedComp medComp = null; AuditLog_RecordAction.AddWrapper addWrap = null;
		// The full record is loaded with logging suppressed so that the delete audit entry can
		// carry the deleted object; for plain med comps, its used fields also feed the sub data
		// types below.
		if( medCompType.Equals( NORMETOAdmin.DataType.MedComp ) ) medComp = getMedComp( acctid, med_rec_date, true, out addWrap );
		else if( medCompType.Equals( NORMETOAdmin.DataType.MedCompRx ) ) medComp = getMedCompRX( acctid, med_rec_date, true, out addWrap );
		// If the row exists but the full record cannot be built, nothing is deleted.
		if( medComp == null ) return false;

		StringBuilder deleteSb = new StringBuilder().Append( "delete from " ).Append( tname ).Append( " where " );
		// A positive row id pins the delete to that one row; otherwise the row is matched by
		// account, date and start time.
		if( mcid != null && mcid > 0 ) deleteSb.Append( "id=" ).Append( mcid );
		else {
			deleteSb.Append( "acctid=" ).Append( acctid ).Append( " and medical_record_date=" ).Append( validateDate( med_rec_date ) );
			if( med_rec_date != null ) {
				// A date whose time of day is midnight also matches rows whose start time is null,
				// since the single-record reader turns a null start time into midnight. Example:
				// 00:00:00 matches a null or midnight start time, while 09:30:00 matches only a
				// start time of 09:30:00.
				if( med_rec_date.Value.Hour.Equals( 0 ) && med_rec_date.Value.Minute.Equals( 0 ) && med_rec_date.Value.Second.Equals( 0 ) ) deleteSb.Append( " and (mr_start_time is null or mr_start_time=" ).Append( validateTime( med_rec_date.Value ) ).Append( ")" );
				else deleteSb.Append( " and mr_start_time=" ).Append( validateTime( med_rec_date.Value ) );
			}
		}
		int result = SqlHandler.MainDatabaseHandler().runUpdate( deleteSb.ToString(), false );
		if( result > -1 ) {
			// Only plain med comp deletions are recorded as deleted rows; Rx deletions skip this
			// step.
			if( medCompType.Equals( NORMETOAdmin.DataType.MedComp ) ) {
				DeletedRowInfo deletedRow = new DeletedRowInfo( RensaFen.DatabaseLocation.Local, null, DeletedRowInfo.ItemType.MedComp, 0L, mcid, acctid, null );
				deletedRow.sqlInsert<DeletedRowInfo>();
			}
			AuditLog_RecordAction recordAction = null;
			if( auditLogEnabled ) {
				// The audit entry stores the delete statement and the MedComp that was read before
				// the delete.
				recordAction = new AuditLog_RecordAction( acctid, null, false, null, med_rec_date, tname, 0L, deleteSb.ToString(), medCompType, dataViewType, NORMETOAdmin.DataActionType.Delete, false, null, medComp, null );
				if( medCompType.Equals( NORMETOAdmin.DataType.MedComp ) ) {
					MedRecSettings medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings( false, false );
					// Sub data types come from the fields the record actually uses, passed both in
					// fid order and as a copy sorted by type.
					List<Field> usedFields = medComp.getUsedFieldList( medRecSettings.fieldListFidSorted );
					List<Field> usedFieldsByType = ValneVo.getNewList<Field>( usedFields );
					ValneVo.Sort<Field>( ref usedFieldsByType, Field.CompareType() );
					List<NORMETOAdmin.DataType> dataTypes = null;
					recordAction.subDataTypeList = MedComp.getSubDataTypeListForFids( false, usedFields, usedFieldsByType, out dataTypes );
				}
				AuditLog_RecordAction.add( recordAction );
			}
			// The removed XML is kept in the log table together with the employee, the host, and
			// the current date and time.
			string insertSql = new StringBuilder().Append( "INSERT INTO " ).Append( tname ).Append( "_log (acctid, empid, host, mc_date, time, xml) VALUES (" ).Append( acctid ).Append( ", " ).Append( empid ).Append( ", " ).Append( validateStr( hostname ) ).Append( "," ).Append( validateDate( now ) ).Append( "," ).Append( validateDateTime( now ) ).Append( "," ).Append( validateStr( nmcStr ) ).Append( ')' ).ToString();
			result = SqlHandler.MainDatabaseHandler().runUpdate( insertSql, false );
			if( auditLogEnabled && result == 1 ) {
				// The new log row's id is found again by matching account, employee, host and the
				// same now value used in the insert, so both statements must use that one
				// timestamp.
				query = new StringBuilder( "select " ).Append( tname ).Append( "_log_id from " ).Append( tname ).Append( "_log where acctid=" ).Append( acctid ).Append( " and empid=" ).Append( empid ).Append( " and host=" ).Append( validateStr( hostname ) )
																																					 .Append( " and mc_date=" ).Append( validateDate( now ) ).Append( " and time=" ).Append( validateDateTime( now ) );
				DatabaseReader logReader = SqlHandler.MainDatabaseHandler().runQuery( query.ToString() );
				if( logReader != null && logReader.Read() ) {
					// The log id ties the insert audit entry to a MedCompLog object that mirrors
					// the inserted row.
					int logId = logReader.GetInt32( 0 ); DatabaseReader.close( logReader );
					MedCompLog medCompLog = new MedCompLog( now, empid, acctid, now, logId, nmcStr, hostname );
					recordAction = new AuditLog_RecordAction( acctid, null, false, logId, now, tname, 0L, insertSql, medCompLogType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, medCompLog );
					AuditLog_RecordAction.add( recordAction );
				}
				else DatabaseReader.close( logReader );
			}
			// Success here reflects the log insert, not the delete.
			return result == 1;
		}
		return true;
	}

	/// <summary>
	/// Returns every row of the account from mcs, with no date, employee or completion filter, and
	/// with audit logging on.
	/// </summary>
	public MedComp[] getMedComp( int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		return getMedComp( acctid, "mcs", null, null, -1, null, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for the specified person from the databse.
	/// </summary>
	/// <returns>Returns a med comp array for the specified person.</returns>
	public MedComp[] getMedComp( int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Like the overload above, but ignoreAuditLog can skip the query audit entry.
		return getMedComp( acctid, "mcs", null, null, -1, null, ignoreAuditLog, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for records between the specified dates from the databse.
	/// </summary>
	public MedComp[] getMedComp( DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// An account id of 0 drops the account filter, so rows of every account in the date range
		// are returned and the audit entry is marked as covering all accounts.
		return getMedComp( 0, "mcs", d1, d2, -1, null, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for the specified person for records between the specified dates from the database.
	/// </summary>
	public MedComp[] getMedComp( int acctid, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Either date may be null to leave that end of the range open.
		return getMedComp( acctid, "mcs", start, end, -1, null, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for the specified person and empid for records between the specified dates from the database.
	/// </summary>
	public MedComp[] getMedComp( int acctid, DateTime? start, DateTime? end, int empid, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Only an empid above 0 adds an employee filter.
		return getMedComp( acctid, "mcs", start, end, empid, null, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for the specified person and empid for records between the specified dates from the database.
	/// </summary>
	public MedComp[] getMedComp( int acctid, DateTime? start, DateTime? end, int empid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		return getMedComp( acctid, "mcs", start, end, empid, null, ignoreAuditLog, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a med comp array for the specified person and empid for records between the specified dates with the specified complete flag from the database.
	/// </summary>
	public MedComp[] getMedComp( int acctid, DateTime? start, DateTime? end, int empid, bool? complete, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// A null complete leaves the completion flag unfiltered; true or false limits the result
		// to rows with that flag.
		return getMedComp( acctid, "mcs", start, end, empid, complete, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a meds comp object for the specified person and medical record date from the database.
	/// </summary>
	public MedComp getMedComp( int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		return getMedComp( acctid, d, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a meds comp object for the specified person and medical record date from the database.
	/// </summary>
	public MedComp getMedComp( int acctid, DateTime? d, bool dontLog, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// dontLog true skips the query audit entry; the table is always mcs, and when d is given
		// it must equal the medical record date.
		return getMedComp( acctid, d, "mcs", false, dontLog, out alAddWrap );
	}


	/// <summary>
	/// Querys and builds the latest meds comp object for the specified person and or medical record date from the database.
	/// </summary>
	public MedComp getLastMedComp( int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// With getlast set, the newest record dated on or before d is returned; with d null, it is
		// the newest record of the account.
		return getMedComp( acctid, d, "mcs", true, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds the latest meds comp object for the specified person and or medical record date from the database.
	/// </summary>
	public MedComp getLastMedCompRX( int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Same lookup as getLastMedComp, but against the Rx table.
		return getMedComp( acctid, d, "mcrx", true, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a meds comp object for the specified person and medical record date from the database.
	/// </summary>
	private MedComp getMedComp( int acctid, DateTime? d, string tname, bool getlast, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Audit logging stays on in this form.
		return getMedComp( acctid, d, tname, getlast, false, out alAddWrap );
	}

	/// <summary>
	/// Querys and builds a meds comp object for the specified person and medical record date from the database.
	/// </summary>
	private MedComp getMedComp( int acctid, DateTime? d, string tname, bool getlast, bool dontLog, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// alAddWrap stays null unless a row is returned, even if an audit entry was added.
		alAddWrap = null;
		StringBuilder sb = new StringBuilder().Append( "select acctid,medical_record_date,empid,xml,complete,mr_start_time,mr_end_datetime,mc_fi_coll_xml,last_updated,locid from " + tname + " where acctid=" ).Append( acctid );
		if( d != null ) {
			if( getlast ) sb.Append( " and medical_record_date<=" ).Append( validateDate( d ) );
			else sb.Append( " and medical_record_date=" ).Append( validateDate( d ) );
		}
		// Sorting by newest date, then newest start time, and limiting to one row means several
		// records on one date yield the one that starts latest.
		sb.Append( " order by medical_record_date desc, mr_start_time desc limit 1" );
		AuditLog_RecordAction.AddWrapper addWrap = null;
		if( !dontLog ) {
			NORMETOAdmin.DataType dataType = NORMETOAdmin.DataType.MedComp;
			if( tname.Contains( "mcrx" ) ) dataType = NORMETOAdmin.DataType.MedCompRx;
			AuditLog_RecordAction recordAction = null;
			if( AuditLog_Status.auditLogIsEnabled() ) {
				// The query audit entry is added before the query runs, so it is recorded whether
				// or not a row comes back.
				recordAction = new AuditLog_RecordAction( acctid, null, false, null, null, tname, 0L, sb.ToString(), dataType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null );
				if( dataType.Equals( NORMETOAdmin.DataType.MedComp ) ) recordAction.subDataTypeList = MedComp.getSubDataTypeList();
				addWrap = AuditLog_RecordAction.add( recordAction );
			}
		}
		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( sb.ToString() );
		if( reader == null || !reader.Read() ) {
			DatabaseReader.close( reader );
			return null;
		}
		string fiCollXml = getString( reader, 7 );
		// Column 7 holds the field info collection XML, which is deserialized before the MedComp
		// is constructed.
		MedComp_FieldInfo_Collection fiColl = NORMETOAdmin.Deserialize<MedComp_FieldInfo_Collection>( fiCollXml, true );
		MedComp medComp = new MedComp( reader.GetInt32( 0 ), getDate( reader, 1 ), reader.GetInt32( 2 ), getString( reader, 3 ), reader.GetBoolean( 4 ), fiColl );
		DateTime startDate = medComp.startDateTime.Value;
		DateTime? startTime = getTime( getString( reader, 5 ) );
		// The date from column 1 is combined with the time of day from mr_start_time, and a null
		// start time gives midnight. Example: a date with a start time of 09:30:00 becomes that
		// date at 09:30:00.
		medComp.startDateTime = new DateTime( startDate.Year, startDate.Month, startDate.Day, ( startTime == null ? 0 : startTime.Value.Hour ), ( startTime == null ? 0 : startTime.Value.Minute ), ( startTime == null ? 0 : startTime.Value.Second ) );
		medComp.endDateTime = getDate( reader, 6 );
		medComp.lastModifiedDateTime = getDate( reader, 8 );
		// In this query locid is column 9, unlike the list reader, where it is column 5.
		medComp.locid = reader.GetInt32( 9 );
		reader.Close();
		alAddWrap = addWrap;
		return medComp;
	}

	/// <summary>
	/// Querys and builds a med comp array from the database.
	/// </summary>
	private MedComp[] getMedComp( int acctid, string tname, DateTime? d1, DateTime? d2, int empid, bool? complete, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		alAddWrap = null;
		// Columns here are in a different order from the single-record query, so the indexes read
		// below differ too.
		StringBuilder sb = new StringBuilder().Append( "select acctid,medical_record_date,empid,xml,complete,locid,mr_start_time,mr_end_datetime,mc_fi_coll_xml,last_updated from " ).Append( tname ).Append( " where " );
		bool addWhere = false;
		// Each later condition adds " and " only when an earlier condition was written, so the
		// clause never starts with and. Example: acctid 0, d1 null, d2 set and empid 5 give "where
		// medical_record_date<=... and empid=5".
		if( acctid > 0 ) { sb.Append( "acctid=" ).Append( acctid ); addWhere = true; }
		if( d1 != null ) {
			if( acctid > 0 ) sb.Append( " and " );
			sb.Append( "medical_record_date>=" ).Append( validateDate( d1 ) );
			addWhere = true;
		}
		if( d2 != null ) {
			if( ( acctid > 0 ) || d1 != null ) sb.Append( " and " );
			sb.Append( "medical_record_date<=" ).Append( validateDate( d2 ) );
			addWhere = true;
		}
		if( empid > 0 ) {
			if( acctid > 0 || d1 != null || d2 != null ) sb.Append( " and " );
			sb.Append( "empid=" + empid.ToString() );
			addWhere = true;
		}
		if( complete != null ) {
			if( acctid > 0 || d1 != null || d2 != null || empid > 0 ) sb.Append( " and " );
			sb.Append( "complete=" + getBool( complete.Value ).ToString() );
			addWhere = true;
		}
		// With no conditions at all, the where keyword is removed and every row of the table is
		// returned.
		if( !addWhere ) sb.Replace( " where ", "" );
		sb.Append( " order by medical_record_date desc, mr_start_time desc" );
		AuditLog_RecordAction.AddWrapper addWrap = null;
		if( !ignoreAuditLog && AuditLog_Status.auditLogIsEnabled() ) {
			NORMETOAdmin.DataType dataType = NORMETOAdmin.DataType.MedComp;
			if( tname.Contains( "mcrx" ) ) dataType = NORMETOAdmin.DataType.MedCompRx;
			// An acctid of 0 or below is logged as 0, with the all-accounts flag set.
			int logAcctid = 0; if( acctid > 0 ) logAcctid = acctid;
			bool allAccounts = ( logAcctid == 0 );
			AuditLog_RecordAction recordAction = new AuditLog_RecordAction( logAcctid, null, allAccounts, null, null, tname, 0L, sb.ToString(), dataType, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null );
			if( dataType.Equals( NORMETOAdmin.DataType.MedComp ) ) recordAction.subDataTypeList = MedComp.getSubDataTypeList();
			addWrap = AuditLog_RecordAction.add( recordAction );
		}
		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( sb.ToString() );
		if( reader == null || !reader.Read() ) {
			DatabaseReader.close( reader );
			// No rows gives an empty array rather than null.
			return new MedComp[ 0 ];
		}
		List<MedComp> list = new List<MedComp>();
		do {
			string fiCollXml = getString( reader, 8 );
			MedComp_FieldInfo_Collection fiColl = NORMETOAdmin.Deserialize<MedComp_FieldInfo_Collection>( fiCollXml, true );
			MedComp medComp = new MedComp( reader.GetInt32( 0 ), getDate( reader, 1 ), reader.GetInt32( 2 ), getString( reader, 3 ), reader.GetBoolean( 4 ), fiColl );
			medComp.locid = reader.GetInt32( 5 );
			DateTime startDate = medComp.startDateTime.Value;
			DateTime? startTime = getTime( getString( reader, 6 ) );
			// Unlike the single-record reader, a null start time leaves startDateTime as the
			// constructor set it.
			if( startTime != null )
				medComp.startDateTime = new DateTime( startDate.Year, startDate.Month, startDate.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second );
			medComp.endDateTime = getDate( reader, 7 );
			medComp.lastModifiedDateTime = getDate( reader, 9 );
			list.Add( medComp );
		} while( reader.Read() );
		reader.Close();
		alAddWrap = addWrap;
		return list.ToArray();
	}

	/// <summary>
	/// Querys all med rows from the db and creates an array of MedComp.
	/// </summary>
	private MedComp[] getMedComps( out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		// Reads every row of mcs without filters, newest first; locid and last_updated are not
		// read, and the audit entry always uses account 0 with the all-accounts flag.
		alAddWrap = null;
		string query = "select acctid,medical_record_date,empid,xml,complete,mr_start_time,mr_end_datetime,mc_fi_coll_xml from mcs order by medical_record_date desc, mr_start_time desc";
		AuditLog_RecordAction recordAction = null;
		AuditLog_RecordAction.AddWrapper addWrap = null;
		if( AuditLog_Status.auditLogIsEnabled() ) {
			recordAction = new AuditLog_RecordAction( 0, null, true, null, null, "mcs", 0L, query, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null );
			recordAction.subDataTypeList = MedComp.getSubDataTypeList();
			addWrap = AuditLog_RecordAction.add( recordAction );
		}
		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( query );
		if( reader == null || !reader.Read() ) {
			DatabaseReader.close( reader );
			return new MedComp[ 0 ];
		}
		List<MedComp> list = new List<MedComp>();
		do {
			string fiCollXml = getString( reader, 7 );
			MedComp_FieldInfo_Collection fiColl = NORMETOAdmin.Deserialize<MedComp_FieldInfo_Collection>( fiCollXml, true );
			MedComp medComp = new MedComp( reader.GetInt32( 0 ), getDate( reader, 1 ), reader.GetInt32( 2 ), getString( reader, 3 ), reader.GetBoolean( 4 ), fiColl );
			DateTime startDate = medComp.startDateTime.Value;
			DateTime? startTime = getTime( getString( reader, 5 ) );
			if( startTime != null )
				medComp.startDateTime = new DateTime( startDate.Year, startDate.Month, startDate.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second );
			medComp.endDateTime = getDate( reader, 6 );
			list.Add( medComp );
		} while( reader.Read() );
		reader.Close();
		alAddWrap = addWrap;
		return list.ToArray();
	}

	/// <summary>
	/// Querys all med rows from the db and creates an List of the med xml strings.
	/// </summary>
	public List<string> getMedCompXMLs( int acctid ) {
		List<string> xmlList = new List<string>();
		// Reads only the XML column of the account's rows, newest first; an account with no rows
		// yields an empty list.
		StringBuilder sb = new StringBuilder().Append( "select xml from mcs where acctid=" ).Append( acctid ).Append( " order by medical_record_date desc, mr_start_time desc" );
		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( sb.ToString() );
		if( !reader.Read() ) {
			DatabaseReader.close( reader );
			return xmlList;
		}
		do {
			xmlList.Add( getString( reader, 0 ) );
		} while( reader.Read() );
		reader.Close();
		return xmlList;
	}

	/// <summary>
	/// Returns the employees who have mcs rows for the account within the optional date range,
	/// ordered by NORMETOInt.CompareNormal, or null when none are found.
	/// </summary>
	public System.Collections.Generic.List<int> getEmpidListForMcs( int acctid, DateTime? startDate, DateTime? endDate ) {
		StringBuilder sb = new StringBuilder();
		sb.Append( "select distinct empid from mcs where acctid=" ).Append( acctid );
		if( startDate != null ) sb.Append( " and medical_record_date>=" ).Append( validateDate( startDate ) );
		if( endDate != null ) sb.Append( " and medical_record_date<=" ).Append( validateDate( endDate ) );
		DatabaseReader dbrO = SqlHandler.MainDatabaseHandler().runQuery( sb.ToString() );
		if( dbrO == null || !dbrO.Read() ) {
			DatabaseReader.close( dbrO );
			return null;
		}
		// The list starts null and is passed by reference so that the insert helper can create it
		// on the first value; the SQL distinct keeps values from repeating.
		List<int> li = null;
		do {
			int e = dbrO.getInt32( 0 );
			ValneVo.InsertIntoSortedList<int>( ref li, e, NORMETOInt.CompareNormal() );
		} while( dbrO.Read() );
		dbrO.Close();
		return li;
	}

	/// <summary>
	/// The static MedComp field list.
	/// </summary>
	public static List<Field> FieldList {
		// The list is built once from the current template's field array and is returned as is on
		// every later read; the lock keeps two threads from building it at the same time.
		get {
			lock( recFieldLockObj ) {
				if( fieldList == null ) {
					string tmpID = NORMETOAdmin.Admin.getCurrentTemplateID();
					MedRecTemplate medRectemplate = NORMETOAdmin.Admin.getTemplate( NORMETOAdmin.MedRecDataType.All, tmpID );
					Field[] fields = medRectemplate.FieldArray;
					fieldList = NORMETOArray.ToList<Field>( fields, false );
				}
				return fieldList;
			}
		}
	}

	/// <summary>
	/// Gets a list of fields of the specified type.
	/// </summary>
	public static List<Field> getFieldsOfType( Field.FieldType type, bool? visible, AppDataContainer_ValvaRel appDataCont ) {
		MedRecSettings medRecSettings = null;
		if( appDataCont != null ) medRecSettings = appDataCont.getMedRecSettings( false, false );
		else medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings( false, false );
		// Without settings or a type-sorted field list there is nothing to search, so null is
		// returned.
		if( medRecSettings == null || !ValneVo.NotNullOrEmpty<Field>( medRecSettings.fieldListTypeSorted ) ) return null;
		Field fieldSch = new Field();
		fieldSch.type = type;
		// A search key that carries only the type finds every field of that type in the
		// type-sorted list.
		List<Field> li = ValneVo.SearchList_GetAllMatching<Field>( fieldSch, medRecSettings.fieldListTypeSorted, Field.CompareType() );
		if( ValneVo.NotNullOrEmpty<Field>( li ) && visible != null ) {
			// Walking backwards keeps the indexes still to be visited valid after a removal.
			// Example: with three fields, removing index 2 leaves indexes 1 and 0 unchanged.
			for( int i = li.Count - 1; i > -1; i-- ) {
				if( li[ i ].visible.Equals( visible.Value ) ) continue;
				ValneVo.RemoveAt<Field>( li, i );
			}
		}
		return li;
	}

	/// <param name="allData">When true, all data found is included. When false, a subsequent item with the same fid is excluded.</param>
	public List<FieldWrapper> getMedCompValues( int acctid, string tname, DateTime? d1, DateTime? d2, int empid, bool? complete, List<int> fidList, string fidAppend, List<int> typeList, bool allData, bool ignoreAuditLog, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap ) {
		alAddWrap = null;
		if( acctid < 1 || string.IsNullOrEmpty( tname ) ) return null;
		MedRecSettings medRecSettings = null;
		if( appDataCont != null ) medRecSettings = appDataCont.getMedRecSettings( false, false );
		else medRecSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings( false, false );
		if( medRecSettings == null || !ValneVo.NotNullOrEmpty<Field>( medRecSettings.fieldListTypeSorted ) ) return null;
		List<Field> li = null, clFidSorted = null;
		// li keeps fields in the order they are found, while clFidSorted is kept sorted with the
		// type comparer for the sub data type lookup.
		if( ValneVo.NotNullOrEmpty<int>( typeList ) ) {
			foreach( int e in typeList ) {
				Field fieldsch = new Field();
				fieldsch.type = ( Field.FieldType )e;
				List<Field> li2 = ValneVo.SearchList_GetAllMatching<Field>( fieldsch, medRecSettings.fieldListTypeSorted, Field.CompareType() );
				if( !ValneVo.NotNullOrEmpty<Field>( li2 ) ) continue;
				ValneVo.AddRange<Field>( ref li, li2 );
				ValneVo.InsertListIntoSortedList<Field>( ref clFidSorted, li2, Field.CompareType(), true );
			}
		}
		if( ValneVo.NotNullOrEmpty<int>( fidList ) ) {
			foreach( int g in fidList ) {
				Field fieldsch = new Field();
				fieldsch.fid = g;
				Field fieldch = ValneVo.SearchList_GetFirstMatching<Field>( fieldsch, medRecSettings.fieldListFidSorted, Field.CompareFid() );
				if( fieldch == null ) continue;
				ValneVo.Add<Field>( ref li, fieldch );
				ValneVo.InsertIntoSortedList<Field>( ref clFidSorted, fieldch, Field.CompareType() );
			}
		}
		// With no usable field, no query is run.
		if( !ValneVo.NotNullOrEmpty<Field>( li ) ) return null;
		StringBuilder sb = new StringBuilder().Append( "select medical_record_date,mr_start_time,xml from " ).Append( tname ).Append( " where " );

		bool addWhere = false;
		// acctid is at least 1 here, so the where clause always starts with the account filter.
		if( acctid > 0 ) { sb.Append( "acctid=" ).Append( acctid ); addWhere = true; }
		if( d1 != null ) {
			if( acctid > 0 ) sb.Append( " and " );
			sb.Append( "medical_record_date>=" ).Append( validateDate( d1 ) );
			addWhere = true;
		}
		if( d2 != null ) {
			if( ( acctid > 0 ) || d1 != null ) sb.Append( " and " );
			sb.Append( "medical_record_date<=" ).Append( validateDate( d2 ) );
			addWhere = true;
		}
		if( empid > 0 ) {
			if( acctid > 0 || d1 != null || d2 != null ) sb.Append( " and " );
			sb.Append( "empid=" ).Append( empid.ToString() );
			addWhere = true;
		}
		if( complete != null ) {
			if( acctid > 0 || d1 != null || d2 != null || empid > 0 ) sb.Append( " and " );
			sb.Append( "complete=" ).Append( getBool( complete.Value ).ToString() );
			addWhere = true;
		}

		addWhere = true;
		// Backslashes and single quotes in fidAppend are doubled so that the suffix can sit inside
		// the quoted LIKE pattern.
		string likeFidAppend = string.IsNullOrEmpty( fidAppend ) ? fidAppend : fidAppend.Replace( "\\", "\\\\" ).Replace( "'", "''" );
		bool addFor = false;
		StringBuilder sbFor = new StringBuilder();
		sbFor.Append( " and (" );
		// Each field adds one OR'ed pattern that matches its opening tag. Example: fid 42 with no
		// suffix gives xml like '%<42>%', and a row is returned if any chosen tag appears in it.
		foreach( Field field in li ) {
			if( addFor ) sbFor.Append( " or" );
			sbFor.Append( " xml like '%<" ).Append( field.fid.ToString() );
			if( !string.IsNullOrEmpty( likeFidAppend ) ) sbFor.Append( likeFidAppend );
			sbFor.Append( ">%'" );
			addFor = true;
		}
		sbFor.Append( ")" );

		if( addFor ) sb.Append( sbFor.ToString() );
		else return null;
		if( !addWhere ) sb.Replace( " where ", "" );
		sb.Append( " order by medical_record_date desc, mr_start_time desc" );
		AuditLog_RecordAction.AddWrapper addWrap = null;
		// The query audit entry first lists sub data types for all requested fields; after
		// reading, its wrapper is given sub data types built only from fields that had values.
		if( !ignoreAuditLog && AuditLog_Status.auditLogIsEnabled() ) {
			NORMETOAdmin.DataType type = NORMETOAdmin.DataType.MedComp;
			if( tname.Contains( "mcrx" ) ) type = NORMETOAdmin.DataType.MedCompRx;
			AuditLog_RecordAction recordAction = new AuditLog_RecordAction( acctid, null, false, null, null, tname, 0L, sb.ToString(), type, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null );
			if( type.Equals( NORMETOAdmin.DataType.MedComp ) ) {
				List<NORMETOAdmin.DataType> dataTypes = null;
				recordAction.subDataTypeList = MedComp.getSubDataTypeListForFids( false, li, clFidSorted, out dataTypes );
			}
			addWrap = AuditLog_RecordAction.add( recordAction );
		}

		DatabaseReader reader = SqlHandler.MainDatabaseHandler().runQuery( sb.ToString() );
		if( reader == null || !reader.Read() ) {
			DatabaseReader.close( reader );
			return null;
		}
		List<FieldWrapper> values = null;
		List<Field> iteratedFields = null, iteratedFieldsByType = null;
		do {
			// Only date, start time and XML are read, so this MedComp carries just those for value
			// extraction.
			MedComp medComp = new MedComp( acctid, getDate( reader, 0 ), 0, ( MedComp_FieldInfo_Collection )null );
			DateTime startDate = medComp.startDateTime.Value;
			DateTime? startTime = getTime( getString( reader, 1 ) );
			if( startTime != null )
				medComp.startDateTime = new DateTime( startDate.Year, startDate.Month, startDate.Day, startTime.Value.Hour, startTime.Value.Minute, startTime.Value.Second );
			medComp.xml = reader.GetString( 2 );

			foreach( Field field in li ) {
				// Rows come newest first, so with allData false a field that already has a value
				// keeps it, and older rows are skipped for that fid; each fid ends up with its
				// latest value.
				if( !allData ) {
					FieldWrapper fieldsch = new FieldWrapper();
					fieldsch.field = field;
					FieldWrapper fieldch = ValneVo.SearchList_GetFirstMatching<FieldWrapper>( fieldsch, values, FieldWrapper.GetFidComparer() );
					if( fieldch != null ) continue;
				}
				StringBuilder sb2 = new StringBuilder( field.fid.ToString() );
				if( !string.IsNullOrEmpty( fidAppend ) ) sb2.Append( fidAppend );
				// The tag name is the fid plus the unescaped suffix, matching the tag searched for
				// in SQL.
				string val = CNIcomponent.getStrFromXML( medComp.xml, sb2.ToString() );
				// Empty values and the literal [] are not treated as data.
				if( string.IsNullOrEmpty( val ) || string.Equals( val, "[]" ) ) continue;
				FieldWrapper fw = new FieldWrapper();
				fw.field = field;
				fw.date = medComp.startDateTime;
				fw.value = val;
				ValneVo.InsertIntoSortedList<FieldWrapper>( ref values, fw, FieldWrapper.GetFidAndDateComparer() );
				// iteratedFields and iteratedFieldsByType record only the fields that produced a
				// value, sorted by fid and by type, for the audit update below.
				ValneVo.InsertIntoSortedList<Field>( ref iteratedFields, field, Field.CompareFid() );
				ValneVo.InsertIntoSortedList<Field>( ref iteratedFieldsByType, field, Field.CompareType() );
			}
		} while( reader.Read() );
		reader.Close();
		// alAddWrap is returned only when logging ran and at least one value was found; otherwise
		// it stays null, even if an audit entry was added.
		if( AuditLog_Status.auditLogIsEnabled() && ValneVo.NotNullOrEmpty<FieldWrapper>( values ) && !ignoreAuditLog ) {
			List<NORMETOAdmin.DataType> dataTypes;
			List<NORMETOAdmin.SubDataType> subDataTypes = MedComp.getSubDataTypeListForFids( false, iteratedFields, iteratedFieldsByType, out dataTypes );
			AuditLog_RecordAction.AddWrapper.set( addWrap, null, subDataTypes );
			alAddWrap = addWrap;
		}
		return values;
	}
	#endregion
    }
}
