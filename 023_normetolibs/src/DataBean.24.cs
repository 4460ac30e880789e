/*
 * Reads and writes patient file records, their stored file bytes, and patient rows through the
 * main database handler, logging an audit entry for each statement. Each statement is built as a
 * SQL string, run, and checked for exactly one affected row before its audit entry is recorded.
 * File-record insert, update and delete first look the record up with patFileSelect, then pass on
 * to the matching file-data method when the caller asks and the record keeps its bytes in the
 * database. Read methods record a query audit entry, then hand it back through an out wrapper only
 * when rows were actually read. Patient loading relies on getPatientStr, getPatientStrNum and
 * getPatient(DatabaseReader) agreeing on one column order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using normeto.opti.utilities;
namespace normeto.libs {
	public partial class DataBean {
		/// <summary>
		/// Inserts the file record, then reads it back to learn its generated fid, which the audit
		/// entry and any file-data row both need; returns false if the insert does not affect
		/// exactly one row or the read-back fails.
		/// </summary>
		public bool patFileInsert(
			FileWrapper fileWrap
			,bool insertFileData) {
			// The info table is chosen by the split-table type, so the same method serves every
			// file category.
			string table=File.getInfoTable(fileWrap.type.Value);
			var query=new StringBuilder()
				.Append("insert into ").Append(table)
				.Append(" (acctid, filename, description, date, tbl, file_type, storelocation, location, misc) values (")
				.Append(fileWrap.file.acctid)
				.Append(",").Append(validateStr(fileWrap.file.filename))
				.Append(",").Append(validateStr(fileWrap.file.description))
				.Append(",").Append(validateDateTime(fileWrap.file.date))
				.Append(",").Append(fileWrap.file.table)
				.Append(",").Append(validateStr(fileWrap.file.type))
				.Append(",").Append(fileWrap.file.storeLocationOnly)
				.Append(",").Append(validateStr(fileWrap.file.filePath))
				.Append(",").Append(fileWrap.file.misc)
				.Append(')');
			// Anything other than exactly one affected row is treated as a failed insert, and no
			// audit entry or data insert follows.
			if (SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false)==1) {
				List<FileWrapper> l_fl=null;
				List<AuditLog_RecordAction.AddWrapper> l_al=null;
				// Looks the new row up by the same acctid, misc, filename and file type just
				// written; the first result's fid is copied back into fileWrap so later calls can
				// address the row.
				bool ret=patFileSelect(fileWrap.type.Value,null,fileWrap.file.acctid,fileWrap.file.misc,fileWrap.file.filename,fileWrap.file.type,false,false,out l_fl,out l_al);
				if (!ret) return false;
				fileWrap.file.fid=l_fl[0].file.fid;
				// The audit entry is written only after fid is known, so it points at the stored
				// record.
				AuditLog_RecordAction.add(fileWrap.file.acctid,fileWrap.file.fid,table,0,query.ToString(),File.getFileInfoDataType(fileWrap.type.Value),NORMETOAdmin.DataViewType.None,NORMETOAdmin.DataActionType.Insert,fileWrap.file);
				// Bytes go into the data table only when there are bytes, storeLocationOnly is 0
				// (a nonzero value stores just the location), and the caller asked for it.
				if (fileWrap.data!=null && fileWrap.file.storeLocationOnly==0 && insertFileData)
					patFileDataInsert(fileWrap);
			} else return false;
			return true;
		}

		/// <summary>
		/// Overwrites every column of the record matched by fid and, if asked, its stored bytes;
		/// returns true only when exactly one row was updated.
		/// </summary>
		public bool patFileUpdate(
			FileWrapper fileWrap,
			bool updatePatFileData)
		{
			List<FileWrapper> l_flOrig = null;
			List<AuditLog_RecordAction.AddWrapper> l_alOrig = null;
			// Loads the current row before changing it, so the audit entry can hold both the old
			// and the new record; if it cannot be found, nothing is updated.
			var ret = patFileSelect(
				fileWrap.type.Value,fileWrap.file.fid,null,fileWrap.file.misc,
				null,null,
				false,false,
				out l_flOrig,out l_alOrig);
			if (!ret) return false;
			
			string table=File.getInfoTable(fileWrap.type.Value);
			var query=new StringBuilder()
				.Append("update ").Append(table).Append(" set")
				.Append(" acctid=").Append(fileWrap.file.acctid)
				.Append(",filename=").Append(validateStr(fileWrap.file.filename))
				.Append(",description=").Append(validateStr(fileWrap.file.description))
				.Append(",date=").Append(validateDateTime(fileWrap.file.date))
				.Append(",tbl=").Append(fileWrap.file.table)
				.Append(",file_type=").Append(validateStr(fileWrap.file.type))
				.Append(",storelocation=").Append(fileWrap.file.storeLocationOnly)
				.Append(",location=").Append(validateStr(fileWrap.file.filePath))
				.Append(",misc=").Append(fileWrap.file.misc)
				.Append(" where fid = ").Append(fileWrap.file.fid);
			var result=SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false);
			if (result==1) {
				// The audit entry takes acctid and fid from the original row and receives the old
				// and new records as its last two arguments.
				AuditLog_RecordAction.add(l_flOrig[0].file.acctid,l_flOrig[0].file.fid,table,0,query.ToString(),File.getFileInfoDataType(fileWrap.type.Value),NORMETOAdmin.DataViewType.None,NORMETOAdmin.DataActionType.Update,l_flOrig[0].file,fileWrap.file);
				if (fileWrap.data!=null && fileWrap.file.storeLocationOnly==0 && updatePatFileData)
					patFileDataUpdate(fileWrap);
				}
			// The data update's own result does not change this return value; it reflects only the
			// record update.
			return result==1;
		}

		// delete file and the file data that belongs to it
		public bool patFileDelete(File.splitTableType type,int fid
			,bool deleteFileData) {
			// Loads the record before deleting it, because after deletion its acctid, data table
			// number and contents are still needed for the audit entry and the data delete.
			List<FileWrapper> l_flOrig=null; List<AuditLog_RecordAction.AddWrapper> l_alOrig=null;
			var ret=patFileSelect(type,fid,
				null,null,null,null,false,false,
				out l_flOrig,out l_alOrig);
			if (!ret) return false;
			string table=File.getInfoTable(type);
			var query=new StringBuilder()
				.Append("delete from ").Append(table).Append(" where");
			query.Append(" fid=").Append(fid);
			// If the delete does not remove exactly one row, it returns false before any audit
			// entry or data delete.
			if (SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false)!=1) return false;
			
			var acctid=l_flOrig[0].file.acctid;
			// The deleted record is logged as the before value, with a null after value.
			AuditLog_RecordAction.add(acctid,l_flOrig[0].file.fid,table,0,query.ToString(),File.getFileInfoDataType(type),NORMETOAdmin.DataViewType.None,NORMETOAdmin.DataActionType.Delete,
				l_flOrig[0].file,(File)null);
			// The data row is found by the original record's table number, so a record saved with
			// table 3 has its bytes removed from the data table name with suffix 3.
			if (deleteFileData)
				patFileDataDelete(l_flOrig[0].file,type,l_flOrig[0].file.table,fid,acctid);
			return true;
		}

		/// <summary>
		/// Reads fids, and the bytes too when getData is set, from the numbered data table; with
		/// getAll false a fid is required and at most one row is read.
		/// </summary>
		public bool patFileDataSelect(File.splitTableType type,int tableNumber
			,int acctid
			,int? fid
			,bool getData
			,bool getAll
			,out List<byte[]> dataList
			,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap=null;
			dataList=null;
			// Without a fid and without getAll there would be no filter and no reason to read, so
			// it returns false with both outputs null.
			if (!getAll && fid==null) return false;
			
			string table=File.getDataTable(type);
			string tableNumberStr=tableNumber.ToString();
			// A table number of 0 or below means the base data table with no numeric suffix; for
			// example 2 gives the base name followed by "2".
			if (tableNumber<=0) tableNumberStr=string.Empty;
			var query=new StringBuilder()
				.Append("select fid");
			if (getData) query.Append(", data");
			query.Append(" from ").Append(table).Append(tableNumberStr);
			StringBuilder whereClauseSb=new StringBuilder();
			if (fid!=null)
				whereClauseSb.Append(" fid=").Append(fid.Value);
			if (whereClauseSb.Length>0) {
				query.Append(" where");
				query.Append(whereClauseSb.ToString());
			}
			// The limit keeps a single-fid read to one row; with getAll and no fid every row of
			// the table is returned.
			if (!getAll) query.Append(" limit 1");

			// The audit entry gets a fid only when it is positive; otherwise null is passed, as
			// for a read of the whole table.
			var al=AuditLog_RecordAction.add(acctid,true,fid!=null && fid.Value>0 ? (long?)fid.Value:null,table,tableNumber,File.getFileDataDataType(type),query.ToString(),NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(al,"Patient File Data");
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if (dr==null || !dr.Read()) {
				DatabaseReader.close(dr);
				return false;
			} else {
				dataList=new List<byte[]>();
				do {
					int dbFid = dr.GetInt32(0);
					if (getData) {
						var data=getBlob(dr,1);
						dataList.Add(data);
					}
				} while(dr.Read());
				dr.Close();
				// The audit wrapper is returned only when bytes were read, so a call with getData
				// false always leaves alAddWrap null even though it returns true.
				if (dataList.NotNullOrEmpty())
					alAddWrap=al;
			}
			return true;
		}

		/// <summary>
		/// Writes the file bytes in two statements: first an empty row keyed by fid, then the bytes
		/// through runSaveFile with the data bound to the ? placeholder, so the bytes are never
		/// spliced into SQL text.
		/// </summary>
		public bool patFileDataInsert(FileWrapper fileWrap) {
			string table=File.getDataTable(fileWrap.type.Value);
			string tableNumberStr=fileWrap.file.table.ToString();
			// Table number 0 maps to the base data table name without a suffix.
			if (fileWrap.file.table==0) tableNumberStr=string.Empty;
			var query=new StringBuilder()
				.Append("insert into ").Append(table).Append(tableNumberStr).Append(" (fid) values (")
				.Append(fileWrap.file.fid).Append(')');
			// If the empty row cannot be created, it returns false before any bytes are sent.
			if (SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false)!=1) {
				return false;
			}
			var query2=new StringBuilder()
				.Append("update ").Append(table).Append(tableNumberStr).Append(" set")
				.Append(" data=?")
				.Append(" where fid=").Append(fileWrap.file.fid);
			var dbResult=SqlHandler.MainDatabaseHandler().runSaveFile(query2.ToString(),fileWrap.data);
			
			// Audit runs only when auditing is on and the byte save changed one row; both SQL
			// statements are logged together, separated by a semicolon and a new line.
			if (AuditLog_Status.auditLogIsEnabled() && dbResult==1) {
				// The record is copied and its data cleared, so the audit entry describes the file
				// without holding its bytes.
				var fileCopy = fileWrap.file.MakeCopy<File>();
				fileCopy.data=null;
				var fileData = new FileData(fileCopy,fileCopy.fid);
				AuditLog_RecordAction.add(
					fileWrap.file.acctid,(long?)fileData.fid,table,fileWrap.file.table,query.ToString()+";"+Environment.NewLine+query2.ToString()+";",
					File.getFileDataDataType(fileWrap.type.Value),NORMETOAdmin.DataViewType.File,NORMETOAdmin.DataActionType.Insert,
					fileData);
			}
			return dbResult==1;
		}

		/// <summary>
		/// Rewrites the data column for the record's fid in its numbered data table and logs it
		/// only if exactly one row changed.
		/// </summary>
		public bool patFileDataUpdate(FileWrapper fileWrap) {
			string table=File.getDataTable(fileWrap.type.Value);
			string tableNumberStr=fileWrap.file.table.ToString();
			if (fileWrap.file.table==0) tableNumberStr=string.Empty;
			var query=new StringBuilder()
				.Append("update ")
				.Append(table).Append(tableNumberStr)
				.Append(" set")
				.Append(" data=")
				.Append(validateStr(fileWrap.data.ToString()))
				.Append(" where fid=")
				.Append(fileWrap.file.fid);
			
			// The audit record is built before the update runs, from a copy with its data cleared,
			// and is added only after the update succeeds.
			File fileCopy = fileWrap.file.MakeCopy<File>();
			fileCopy.data=null;
			var fileData=new FileData(fileCopy,fileCopy.fid);
			var al=new AuditLog_RecordAction(fileWrap.file.acctid,
				null,
				false,
				fileWrap.file.fid,
				null,
				table,fileWrap.file.table,query.ToString(),
				File.getFileDataDataType(fileWrap.type.Value),NORMETOAdmin.DataViewType.File,NORMETOAdmin.DataActionType.Update,
				false,
				null,
				fileData,fileData);
			var result=SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false);
			// A failed update leaves the prepared audit record unused.
			if (result==1) AuditLog_RecordAction.add(al);
			return result==1;
		}

		/// <summary>
		/// Deletes the data row for fid from the numbered data table; f may be null, and the audit
		/// entry then holds a FileData with no file but the given fid.
		/// </summary>
		public bool patFileDataDelete(File f,File.splitTableType type,int tableNumber
			,int fid
			,int acctid) {
			string table=File.getDataTable(type);
			string tableNumberStr=tableNumber.ToString();
			if (tableNumber==0) tableNumberStr=string.Empty;
			File fileCopy=null;
			// Copying first means clearing data affects only the audit snapshot and not the
			// caller's File.
			if (f!=null) fileCopy=f.MakeCopy<File>();
			if (fileCopy!=null) fileCopy.data=null;
			var fileData=new FileData(fileCopy,fid);

			var query=new StringBuilder()
				.Append("delete from ").Append(table).Append(tableNumberStr).Append(" where");
			query.Append(" fid=").Append(fid);
			var dbResult=SqlHandler.MainDatabaseHandler().runUpdate(query.ToString(),false);
			
			// Only a delete that removed exactly one row is logged, with the file as the before
			// value and null as the after value.
			if (dbResult==1)
				AuditLog_RecordAction.add(acctid,fid,table,tableNumber,query.ToString(),
					File.getFileDataDataType(type),NORMETOAdmin.DataViewType.File,NORMETOAdmin.DataActionType.Delete,
					fileData,(FileData)null);
			return dbResult==1;
		}

		/// <summary>
		/// Maps a page number to a display name: 0 and -1 give "None", 1 through 7 have their own
		/// names, and every other value falls through to "Admin".
		/// </summary>
		private string getPageName(int name) {
			if (name==0
				|| name==-1) {
				return "None";
			} else if (name==1) {
				return "Patient";
			} else if (name==2) {
				return "Billing";
			} else if (name==3) {
				return "Reminders";
			} else if (name==4) {
				return "Schedule";
			} else if (name==5) {
				return "Inventory";
			} else if (name==6) {
				return "Reports";
			} else if (name==7) {
				return "Records";
			}

			return "Admin";
		}

		// method for getting balance directly in Patient class
		public long getPatBalance(int acctid,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			// Reads the stored balance column for one account; a missing row gives 0 with no audit
			// wrapper, which cannot be told apart from a real zero balance.
			alAddWrap=null;
			var query=new StringBuilder()
				.Append("select balance from patients")
				.Append(" where acctid=").Append(acctid);
			// The query audit entry is recorded before the query runs, so it is logged even when
			// no row comes back.
			var al=AuditLog_RecordAction.add(acctid,null,"patients",0,NORMETOAdmin.DataType.Patient,query.ToString(),NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(al,"Patient Balance",new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if (dr==null || !dr.Read()) {
				DatabaseReader.close(dr);
				return 0;
			}
			long bal=dr.GetInt64(0);
			dr.Close();
			alAddWrap=al;
			return bal;
		}

		/// <summary>
		/// Adds up pat_bal from two sources for the account's invoices that are not voided and not
		/// quotes: transaction lines of type 0, 2 or 5, then payments of type below 999.
		/// </summary>
		public long getPatBalPatient(int acctid) {
			// patient version of balance
			long balance=0;
			var query=new StringBuilder()
				.Append("select sum(t.pat_bal) from trans_data as t, invoice as i")
				.Append(" where i.acctid=").Append(acctid)
				.Append(" and i.invoiceid=t.invoiceid and i.void_day is null and i.quote=0 and (t.type=0 or t.type=2 or t.type=5)");
			AuditLog_RecordAction.add(acctid,null,"trans_data",0,NORMETOAdmin.DataType.TransactionData,query.ToString(),NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.add(acctid,null,"invoice",0,NORMETOAdmin.DataType.Invoice,query.ToString(),NORMETOAdmin.DataActionType.Query);
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			// SUM over no matching rows gives NULL, so that part adds nothing; if both parts are
			// NULL the result is 0.
			if (dr!=null && dr.Read()) {
				if (dr[0]!=null && !dr[0].Equals(DBNull.Value))
					balance+=long.Parse(getString(dr,0));
			}
			DatabaseReader.close(dr);
			// add in payments
			query=new StringBuilder()
				.Append("select sum(t.pat_bal) from trans_pay as t, invoice as i")
				.Append(" where i.acctid=").Append(acctid)
				.Append(" and i.invoiceid=t.invoiceid and i.void_day is null and i.quote=0 and t.type<999");
			// Each query touches two tables, so two audit entries are logged per query, one per
			// table.
			AuditLog_RecordAction.add(acctid,null,"trans_pay",0,NORMETOAdmin.DataType.TransactionPayment,query.ToString(),NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.add(acctid,null,"invoice",0,NORMETOAdmin.DataType.Invoice,query.ToString(),NORMETOAdmin.DataActionType.Query);
			dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if (dr!=null && dr.Read()) {
				if (dr[0]!=null && !dr[0].Equals(DBNull.Value))
					balance+=long.Parse(getString(dr,0));
			}
			DatabaseReader.close(dr);
			return balance;
		}

		/// <summary>
		/// Returns the birthday column for one account, or null when no row is found; the audit
		/// wrapper is handed back only after a row was read.
		/// </summary>
		public System.DateTime? getPatBday(int acctid,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap=null;
			var query=new StringBuilder()
				.Append("select birthday from patients")
				.Append(" where acctid=").Append(acctid);
			var al=AuditLog_RecordAction.add2(acctid,null,"patients",0,NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }),query.ToString(),NORMETOAdmin.DataActionType.Query);
			AuditLog_RecordAction.AddWrapper.set(al,"Patient Date of Birth");
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if (dr==null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null;
			}
			
			System.DateTime? bday=getDate(dr,0);
			dr.Close();
			alAddWrap=al;
			return bday;
		}

		/// <summary>
		/// Fetches a file's bytes from the data table numbered by f.table; returns an empty array
		/// when no row exists and null when any exception is thrown, so callers can tell those
		/// cases apart.
		/// </summary>
		public byte[] getFileData(File f,File.splitTableType type
			,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap=null;
			try {
				var queryTable=f.table.ToString();
				// Table 0 means the base data table without a numeric suffix.
				if (f.table==0) {
					queryTable = string.Empty;
				}
				var query=new StringBuilder()
					.Append("select data from ").Append(File.getDataTable(type)).Append(queryTable)
					.Append(" where fid=").Append(f.fid);
				var al=AuditLog_RecordAction.add(f.acctid,f.fid,File.getDataTable(type),0,File.getFileDataDataType(type),query.ToString(),NORMETOAdmin.DataActionType.Query);
				AuditLog_RecordAction.AddWrapper.set(al,"File Data");
				var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
				if (dr==null || !dr.Read()) {
					DatabaseReader.close(dr);
					// No wrapper is returned here, although the query audit entry was already
					// recorded.
					return new byte[0];
				}
				byte[] data;

				data=getBlob(dr,0);
				
				dr.Close();
				alAddWrap=al;
				return data;
			} catch(Exception) { }
			return null;
		}

		/// <summary>
		/// Builds the column list that getPatient(DatabaseReader) reads by position; adding,
		/// removing or reordering a name here needs the same change in getPatient and in
		/// getPatientStrNum.
		/// </summary>
		public string getPatientStr(string abbrev = null) {
			string PATIENT_ALL_FIELDS = " acctid, family_id, patient_last_name, patient_first_name, patient_middle_name, patient_address1, patient_address2, "+
				"patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone, "+
				"patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type, active, eppointid, last_update, ws_updated, locid, patient_name_type, patient_countyparish_code, last_exam, "+
				"last_paid, last_frame, last_cl, last_update_date_hl7, last_update_type_hl7, last_update_mergedacct_hl7, deathIndicator, deathDateTime, hl7OptinIndicator, hl7OptinDateTime, "+
				"patient_birth_time, is_test_patient, last_modified_online_forms_history";
			// The extra column is added only while the integration flag is on, and it is placed
			// last so the other positions stay fixed.
			if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value)
				PATIENT_ALL_FIELDS+=", eyecare_leaders_hl7_patient_id";
			// Each space becomes the prefix, so with abbrev "p" the text " acctid, family_id"
			// becomes "p.acctid,p.family_id"; the leading space is why the first column gets a
			// prefix too.
			if (abbrev!=null && !String.Equals(abbrev,""))
				return PATIENT_ALL_FIELDS.Replace(" ",abbrev+".");
			return PATIENT_ALL_FIELDS;
		}

		/// <summary>
		/// Column count for getPatientStr: its base list has 43 names, and the integration column
		/// makes 44.
		/// </summary>
		public int getPatientStrNum() {
			int ret=43;
			if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value) ret++;
			return ret;
		}

		/// <summary>
		/// Turns one patient row into a Patient by fixed column position; row picks a row of the
		/// reader's buffered table, as the parallel load in getPatients does, and null uses the
		/// reader's current row.
		/// </summary>
		public Patient getPatient(DatabaseReader dr,int? row=null) {
			int acctid = getInt32(dr,0,row);
			int familyId = getInt32(dr,1,row);
			string lastName = getString(dr,2,row);
			string firstName = getString(dr,3,row);
			string middleName = getString(dr,4,row);
			string address = getString(dr,5,row);
			string address2 = getString(dr,6,row);
			string city = getString(dr,7,row);
			string state = getString(dr,8,row);
			string zip = getString(dr,9,row);
			// An empty or null sex value leaves a single space.
			char sex =' ';
			string sex_s=getString(dr,10,row);
			if (!string.IsNullOrEmpty(sex_s))
				sex=sex_s[0];

		   string suffix = getString(dr,11,row);
		   string title = getString(dr,12,row);
		   string homePhone = getString(dr,13,row);
		   string workPhone = getString(dr,14,row);
		   string nickname = getString(dr,15,row);
		   string ssn = getString(dr,16,row);
		   System.DateTime? birthday = getDate(dr,17,row);
		   long balance = dr.GetInt64(18,row);
		   string xml = getString(dr,19,row);
		   long insBalance = dr.GetInt64(20,row);
		   int recallType = dr.GetInt16(21,row);
		   int eppointId=getInt32(dr,23,row);
		   DateTime? lastUpdate = null;
		   DateTime? wsUpdated = null;
		   // last_update and ws_updated are read only when not NULL and otherwise stay null.
		   if(!dr.IsDBNull(24,row)) {
			   lastUpdate = getDate(dr,24,row);
		   }
		   if(!dr.IsDBNull(25,row)) {
			   wsUpdated = getDate(dr,25,row);
		   }
		   int locid=getInt32(dr,26,row);
		   // The constructor gets '\0' and null here; the name type it uses comes from column 27,
		   // which defaults to "L" when empty, and Convert.ToChar accepts only a one-character
		   // string.
		   char patientNameType='\0';
		   DateTime? patientBirthdate=null;
		   string nameTypeStr=getString(dr,27,row);
		   if(string.IsNullOrEmpty(nameTypeStr))
		   	nameTypeStr="L";
		   string patientCountyParishCode=getString(dr,28,row);
		   if(patientCountyParishCode==null)
		   	patientCountyParishCode="";
		   Patient p=new Patient(acctid, familyId, 
		      lastName, firstName, middleName,  
		      address,  address2,
		      city,  state,  zip,  sex,  suffix,  title, 
		      homePhone,  workPhone,  nickname,  ssn, 
		      birthday,  xml,  balance,  insBalance, recallType,
		      eppointId,  lastUpdate,  wsUpdated,  locid,patientNameType,
		      patientBirthdate,Convert.ToChar(nameTypeStr),
		      patientCountyParishCode
		      );
		   // Column 22 (active) is set after construction, and the stored value must be exactly 1
		   // to count as active.
		   p.active=getInt32(dr,22,row)==1;
		   p.last_exam=getDate(dr,29,row);
		   p.last_paid=getDate(dr,30,row);
		   p.last_frame=getDate(dr,31,row);
		   p.last_cl=getDate(dr,32,row);
		   p.updateDateHL7=getDate(dr,33,row);
		   p.updateTypeHL7='\0';
		   string updateTypeHL7=getString(dr,34,row);
		   if(updateTypeHL7!=null && updateTypeHL7.Length>0)
			   p.updateTypeHL7=updateTypeHL7[0];
		   p.mergedAcctid=getInt32(dr,35,row);
		   p.deathIndicator=dr.GetBoolean(36,row);
		   p.deathDateTime=getDate(dr,37,row);
		   p.hl7OptinIndicator=dr.GetBoolean(38,row);
		   p.hl7OptinDateTime=getDate(dr,39,row);
		   // birth_time is read as text and converted by getTime.
		   p.birthTime=getTime(getString(dr,40,row));
		   p.isTestPatient=dr.GetBoolean(41,row);
		   p.LastModified_OnlineFormsHistory=dr.GetDateTime(42,row);
		   // Column 43 exists only when getPatientStr added the integration column, so both must
		   // test the same flag.
		   if (EyecareLeadersSystem.SystemProp.IntegrationActiveForCurrentUser.Value)
				p.EyecareLeadersHl7PatientId=dr.GetString(43,row);
			return p;
		}
		/// <summary>
		/// A bit column may come back as the text "1" or as the single character with code 1; both
		/// count as true, and NULL or anything else is false.
		/// </summary>
		bool getBitBool(MySql.Data.MySqlClient.MySqlDataReader dr,int column) {
			if (dr.IsDBNull(column)) return false;
			string val=getString(dr,column);
			return string.Equals("1",val) || string.Equals(((char)1).ToString(),val);
		}
		bool getBitBool(DatabaseReader dr,int column) {
			return dr.getBitBool(column);
		}

		public Patient getPatient(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			return getPatient(acctid, false, out alAddWrap);
		}
		/// <summary>
		/// Loads one patient by acctid; any exception is logged and turned into null, as is a
		/// missing row, so callers see only null on failure.
		/// </summary>
		public Patient getPatient(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap=null;
			try {
				var query=new StringBuilder()
					.Append("select "+getPatientStr(null)+" from patients where acctid=").Append(acctid);
				AuditLog_RecordAction.AddWrapper al=null;
				// With ignoreAuditLog set, or auditing off, no entry is created and alAddWrap
				// stays null even on success.
				if (!ignoreAuditLog && AuditLog_Status.auditLogIsEnabled())
					al=AuditLog_RecordAction.add2(acctid,null,"patients",0,NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }),query.ToString(),NORMETOAdmin.DataActionType.Query);
				var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
				if (dr==null || !dr.Read()) {
					DatabaseReader.close(dr);
					return null;
				}

				// With no row argument the reader's current row is read, which is the one the Read
				// call above just loaded.
				Patient p=getPatient(dr);
				// done with it
				dr.Close();
				alAddWrap=al;
				return p;
			} catch(Exception e) {
				Logger.WriteError(e,"Error encountered retrieving patient from database.");
				return null;
			}
		}

		/// <summary>
		/// Chooses patients by balance sign: credit selects negative balances and otherwise
		/// positive ones, so zero balances are never included.
		/// </summary>
		public int[] getPatientPastDue(bool credit) {
			var query=new StringBuilder("select "+getPatientStr(null)+" from patients where balance");
			if (credit) {
				query.Append("<0");
			} else {
				query.Append(">0");
			}
			// Logged with acctid 0 and the all-patients flag set, since the query is not tied to
			// one account.
			AuditLog_RecordAction.add(0,true,null,"patients",0,NORMETOAdmin.DataType.Patient,query.ToString(),NORMETOAdmin.DataActionType.Query);
			return getIntArrayFromQuery(query.ToString());
		}

		/// <summary>
		/// Counts type 'X' comments for the account whose text contains any of the pastduetext
		/// phrases, and returns the newest comment day through lastsent.
		/// </summary>
		public int getStatementsSent(int acctid,DateTime? date,out DateTime? lastsent) {
			lastsent=null;
			var query=new StringBuilder().Append("select day from comments where type='X' and acctid="+acctid);
			// The phrases are joined as "and (a or b ...)"; an empty pastduetext adds no text
			// filter, so every type 'X' comment is counted.
			for (int i=0; i<pastduetext.Length;i++) {
				if (i==0)
					query.Append(" and (");
				else 
					query.Append(" or ");
				query.Append("comment like '%"+pastduetext[i]+"%'");
				if (i==pastduetext.Length-1)
					query.Append(")");
			}
			query.Append(" order by day desc");
			int statements=0;
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			// Rows come newest first, so the first row read gives lastsent and every row adds one
			// to the count.
			while(dr.Read()){
				if (lastsent==null)
					lastsent=dr.getDate(0);
				statements++;
			}
			dr.Close();
			return statements;
		}

		// sortComparer will be ignored if sortComparer=null
		private Patient[] getPatients(string query,IComparer<Patient> sortComparer,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			// Runs a patient query, builds the rows in parallel and optionally sorts them; the
			// audit entry starts as covering all patients and is narrowed to the accounts that
			// came back.
			alAddWrap=null;
			var al=AuditLog_RecordAction.add2(0,true,null,"patients",0,NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }),query,NORMETOAdmin.DataActionType.Query);
			
			DatabaseReader dr=SqlHandler.MainDatabaseHandler().runQuery(query);
			if (dr==null || !dr.Read()) {
				DatabaseReader.close(dr);
				return new Patient[0];
			}
			// A null setting leaves ParallelOptions at its default, with no limit on parallelism.
			int? maxDegreesOfParallelism=NORMETOAdmin.Admin.MaxDegreeOfParallelism;
			ConcurrentBag<int> acctidBag = new ConcurrentBag<int>();
			ConcurrentBag<Patient> patBag = new ConcurrentBag<Patient>();
			if (EvvoNixTable.NotNullOrEmpty(dr.dt)) {
				ParallelOptions po=new ParallelOptions();
				if (maxDegreesOfParallelism.HasValue)
					po.MaxDegreeOfParallelism=maxDegreesOfParallelism.Value;
				// Rows are read by index from the buffered table, so the threads never move the
				// shared reader; the bags collect results safely across threads.
				Parallel.For(0,dr.dt.Rows.Count,po, row => {
					var p=getPatient(dr,row);
					patBag.Add(p);
					if (p.acctid>0)
						acctidBag.Add(p.acctid);
				});
			}
			// A ConcurrentBag gives no promised order, so without a comparer the result order is
			// not stable from one call to the next.
			var pats=patBag.ToList();
			if (sortComparer!=null) {
				ValneVo.Parallel<Patient> sortSystem=new ValneVo.Parallel<Patient>();
				pats=sortSystem.Sort(pats,sortComparer,null,maxDegreesOfParallelism);
			}
			// done with it
			dr.Close();
			// The wrapper is returned and narrowed only when at least one patient had an acctid
			// above 0; it then lists those accounts instead of all patients.
			if (al!=null && al.auditLog!=null && acctidBag.Count>0) {
				alAddWrap=al;
				alAddWrap.auditLog.acctid=0;
				alAddWrap.auditLog.acctidList=acctidBag.ToList();
				alAddWrap.auditLog.allPatients=false;
			}
			return pats.ToArray();
		}

		// wildcard search patients
		public Pat[] getGatientsWildcard(string text,bool active,bool inactive
		,out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap=null;
			// Both flags set or both clear keep the test active>=0; exactly one set limits the
			// search to active=0 or active=1.
			string actives="active>=0 and ";
			if(!active & inactive) { //inactive only) {
				actives="active=0 and ";
			} else if(active && !inactive) { //active only) {
				actives="active=1 and ";
			}
			var query=new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,0,patient_address1,eppointid, balance,ins_balance,last_exam,locid");
			if (EyecareLeadersSystem.SystemProp.IntegrationActive)
				query.Append(",eyecare_leaders_hl7_patient_id");
			query.Append(" from patients where ")
				.Append(actives);
			
			// break up names
			string[] searchWords = text.Split(new char[] { ' ', ',' },System.StringSplitOptions.RemoveEmptyEntries);
			// Words split on spaces and commas must all match, each inside its own parenthesised
			// OR over name, nickname, acctid, address, phone, xml, city and ssn columns.
			for(int i=0; i<searchWords.Length; ++i) {
				string word=searchWords[i];
				if(i!=0) query.Append(" and ");
				// Spaces are removed from the stored last and first names before matching, so a
				// stored name with an internal space still matches a word typed without it.
				query.Append("( replace(patient_last_name,\' \',\'\') like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" replace(patient_first_name,\' \',\'\') like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" patient_nickname like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" acctid like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" patient_address1 like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" patient_address2 like ")
					.Append(validateStr(word,true,true)).Append(" or");
				
				// check for slashes to aid in searching by birthday
				string[] slashParts=word.Split(new char[] { '-', '/','\\' },System.StringSplitOptions.RemoveEmptyEntries);
				// With three parts, "3/15/1980" gives month(birthday)=3, dayofmonth(birthday)=15
				// and year(birthday) like '1980%'; a part that does not parse stays 0 and its test
				// is left out.
				if (slashParts.Length==3) { // assume mm-dd-yyyy
					int mm=0;
					int dd=0;
					int yyyy=0; 
					int.TryParse(slashParts[0],out dd);
					int.TryParse(slashParts[1],out mm);
					int.TryParse(slashParts[2],out yyyy);
					// see if at least one is a valid number
					if (!(dd==0 && mm==0) || yyyy!=0) {
						query.Append(" (");
						if (dd!=0) query.Append(" month(birthday)=").Append(dd).Append(" and");
						if (mm!=0) query.Append(" dayofmonth(birthday)=").Append(mm).Append(" and");
						if (yyyy!=0) query.Append(" year(birthday) like '").Append(yyyy).Append("%' and");
						// Each test ends with " and", so cutting four characters removes the last
						// one; the check above ensures at least one test was added first.
						query.Length=query.Length-4; // removes the unnecessary " and"
						query.Append(") or");
					}
				} else if (slashParts.Length==2) { // assume mm-dd
					// this is the same as the last if statement except for yyyy
					int mm,dd; mm=dd=0;
					int.TryParse(slashParts[0],out dd); // this is really mm
					int.TryParse(slashParts[1],out mm); // this is really dd
					// see if at least one is a valid number
					if (!(dd==0 && mm==0)) {
						// Two parts work the same way without a year: "3/15" gives
						// month(birthday)=3 and dayofmonth(birthday)=15.
						query.Append(" (");
						if (dd!=0) query.Append(" month(birthday)=").Append(dd).Append(" and");
						if (mm!=0) query.Append(" dayofmonth(birthday)=").Append(mm).Append(" and");
						query.Length=query.Length-4; // removes the unnecessary " and"
						query.Append(") or");
					}
				}
				// the rest of the query
				query.Append(" patient_home_phone like ")
					.Append(validateStr(word,true,true))
					.Append(" or patient_work_phone like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" xml like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" patient_city like ")
					.Append(validateStr(word,true,true)).Append(" or")
					.Append(" ssn like ")
					.Append(validateStr(word,true,true)).Append(")"); // the paren covers the whole thing
			}
			// Results are sorted by last then first name and capped at 100 rows.
			query.Append(" order by patient_last_name,patient_first_name limit 100").ToString();

			List<int> acctidList=null; // acctidList for AuditLog
			// get results
			var dr=SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			// No matching row gives an empty array with no audit entry and no wrapper.
			if (dr==null || !dr.Read()) {
				DatabaseReader.close(dr);
				return new Pat[0];
			}
			var pats=new List<Pat>();
			do {
				var p=getPatInfo2(dr);
				pats.Add(p);
				// Account ids are gathered only when auditing is on, since the list is used only
				// by the audit entry.
				if (AuditLog_Status.auditLogIsEnabled())// if AuditLog is not enabled, why bother
					ValneVo.AddValue(ref acctidList,p.acctid);
			} while(dr.Read());
			dr.Close();
			// Here the audit entry is recorded after the rows are read, and it is narrowed to the
			// gathered account ids before being handed back.
			if (AuditLog_Status.auditLogIsEnabled()) {
				var al=AuditLog_RecordAction.add2(0,true,null,"patients",0,NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }),
					query.ToString(),NORMETOAdmin.DataActionType.Query);
				if (pats.NotNullOrEmpty() && al!=null && al.auditLog!=null && acctidList.NotNullOrEmpty()) {
					al.auditLog.acctid=0;
					al.auditLog.acctidList=acctidList;
					al.auditLog.allPatients=false;
					alAddWrap=al;
				}
			}
			return pats.ToArray();
		}
	}
}
