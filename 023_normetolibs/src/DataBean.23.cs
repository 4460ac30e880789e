/*
 * Reads lookup lists, table metadata and patient file records from the MySQL databases, using
 * SqlHandler's main handler or, for an external database, Admin.getCbean. Most readers build a SQL
 * string, run it, and return an empty result or a sentinel when the reader is null or has no first
 * row. Otherwise they loop with do/while, because that first Read already moved onto a row. The
 * table-splitting helpers chain together: getMaxTable resolves the info and data table names, and
 * getTableNum takes the highest table number, measures that table with getTableSize and, when
 * space runs low, clones a new numbered table with createTableFromFullTable. Several patient-data
 * reads register an audit-log entry before querying and return its wrapper through an out
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs {
	public partial class DataBean {

		/// <summary>
		/// Returns every row of the given table as Manufacturer objects. Columns are read by
		/// position from select *, so the table must have an integer id first, followed by two
		/// string columns.
		/// </summary>
		public List<Manufacturer> getManLabVens(String table) {

			// The kind tag comes from the table name: cnimanufacturers gives 1, cnilabs gives 2,
			// cnivendors gives 3, and any other table keeps 0.
			int type = 0;
			if(table.Equals("cnimanufacturers"))
				type = 1;
			else if(table.Equals("cnivendors"))
				type=3;
			else if(table.Equals("cnilabs"))
				type = 2;

			List<Manufacturer> manlist = new List<Manufacturer>();

			String query = "select * from "+table;
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return manlist;
			}
			do {
				// Convert.ToInt16 throws OverflowException for ids above 32767, and nothing here
				// catches it.
				int id = Convert.ToInt16(getString(dr,0));
                Manufacturer m = new Manufacturer(id,getString(dr,1), getString(dr,2));
				m.type = type;
				manlist.Add(m);
			} while(dr.Read());
			dr.Close();

			return manlist;
		}

		/// <summary>
		/// Lists each distinct man value of frameupccd, using group by to collapse duplicates. Any
		/// exception, including one from the query or a read, yields an empty array instead of
		/// propagating.
		/// </summary>
		public String[] getMans() {
			try {
				String query = "select man from frameupccd group by man";
				DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
				List<String> tmp = new List<String>();
				if(dr == null || !dr.Read()) {
					DatabaseReader.close(dr);
					return new String[0];
				}
				do {
					tmp.Add(getString(dr,0));
				} while(dr.Read());
				dr.Close();
				return tmp.ToArray();

			} catch(Exception) {
				return new String[0];
			}
		}

		/// <summary>
		/// Builds tagged strings "&lt;a&gt;name&lt;/a&gt;&lt;b&gt;id&lt;/b&gt;xml" from
		/// cnimanufacturers and "&lt;a&gt;name&lt;/a&gt;&lt;b&gt;manid&lt;/b&gt;" from upcmans.
		/// Both lists are ordered by id, and they are merged so that a cnimanufacturers entry
		/// replaces a upcmans entry with the same id. The result is then sorted as strings.
		/// </summary>
		public String[] getMans2() {
			try {
				String query = "select manid,name,xml from cnimanufacturers order by manid asc";
				DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
				List<String> manlist = new List<String>();
				if(dr != null && dr.Read()) {
					do {
						manlist.Add("<a>"+getString(dr,1)+"</a><b>"+dr.GetInt32(0)+"</b>"+getString(dr,2));
					} while(dr.Read());
				}
				DatabaseReader.close(dr);

				query = "select name,manid from upcmans order by manid asc";
				dr = SqlHandler.MainDatabaseHandler().runQuery(query);
				List<String> usernames = new List<String>();
				if(dr != null && dr.Read()) {
					do {
						int manid = dr.GetInt32(1);
						// upcmans rows with manid 0 are dropped before the merge.
						if(manid != 0) {
							usernames.Add("<a>"+getString(dr,0)+"</a><b>"+manid+"</b>");
						}
					} while(dr.Read());
				}
				DatabaseReader.close(dr);

				// With no cnimanufacturers rows, only the upcmans strings are sorted and returned;
				// with no upcmans rows, only the manufacturer strings are.
				if(manlist.Count != 0) {
					if(usernames.Count == 0) {
						String[] ret = manlist.ToArray();
						Array.Sort(ret);
						return ret;
					}
					int j = 0;
					// q holds the id of the next manufacturer entry not yet merged. Example:
					// manufacturer ids [2,5] and user ids [1,2,7] merge to [u1, m2, m5, u7].
					int q = CNIcomponent.getIntFromXML(manlist[j].ToString(),"b");
					for(int i=0; i<usernames.Count; i++) {
						int w = CNIcomponent.getIntFromXML(usernames[i].ToString(),"b");
						if(q < w) {
							// Inserting at i pushes the current user entry to i+1, and the next
							// loop pass compares that same entry with the new q.
							usernames.Insert(i,manlist[j++]);
							if(j >= manlist.Count)
								break;
							q = CNIcomponent.getIntFromXML(manlist[j].ToString(),"b");
						} else if(q == w) {
							// Equal ids: the user entry is replaced, so only the manufacturer
							// entry (with its xml) survives.
							usernames.RemoveAt(i);
							usernames.Insert(i,manlist[j++]);
							if(j >= manlist.Count)
								break;
							q = CNIcomponent.getIntFromXML(manlist[j].ToString(),"b");
						}
					}
					// Manufacturer ids above every user id were never inserted, so they are
					// appended here.
					while(j<manlist.Count)
						usernames.Add(manlist[j++]);
				}
				String[] ret2 = usernames.ToArray();
				// The default string sort compares the whole tagged text, which in effect orders
				// entries by the name inside <a>.
				Array.Sort(ret2);
				return ret2;
			} catch(Exception) {
				return new String[0];
			}
		}

		/// <summary>
		/// Returns the highest numeric suffix among comp_log ip values of the form hostname-N, or 1
		/// if there are none. Example: for host "ws", rows "ws-3", "ws-12" and "ws-x" give 12;
		/// "ws-x" fails to parse and is ignored.
		/// </summary>
		public int getMaxInstance(String hostname) {
			String query = "select ip from comp_log where ip like "+validateStr(hostname+"-%");
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return 1;
			}
			int ret = 1;
			do {
				String ip = getString(dr,0);
				try {
					int num = Int32.Parse(ip.Substring(hostname.Length+1));
					if(num > ret)
						ret = num;
				} catch(Exception) { }
			} while(dr.Read());
			dr.Close();
			return ret;
		}

		/// <summary>
		/// Maps the split-table type to its info and data table names and delegates to getTableNum.
		/// </summary>
		private int getMaxTable(int size, File.splitTableType type) {
			return getTableNum(size, File.getInfoTable(type), File.getDataTable(type));
		}

		/// <summary>
		/// Returns the number of the data table to write into. Table 0 means the unsuffixed data
		/// table, and a number above 0 is appended to the name. It returns -1 when max(tbl) gives
		/// no row, a negative code when cloning fails, and 0 after an exception, which is shown in
		/// a message box.
		/// </summary>
		private int getTableNum(int size, String infoTable, String dataTable) {
			try {
				String query2 = "select max(tbl) from "+infoTable;
				DatabaseReader dr2 = SqlHandler.MainDatabaseHandler().runQuery(query2);
				if(dr2 == null || !dr2.Read()) {
					DatabaseReader.close(dr2);
					return -1;
				}
				int table = dr2.GetInt32(0);
				dr2.Close();
				String num = String.Empty;
				if(table > 0)
					num = table.ToString();
				else
					table = 0;
				long tableSize = getTableSize(dataTable+num);
				long toobig = max_file_size;
				// A new table is opened when the free space, after reserving 500,000,000 bytes, is
				// no larger than the incoming size. Example: with max_file_size 4,000,000,000 and
				// tableSize 3,400,000,000 there are 100,000,000 bytes left, so a 150,000,000-byte
				// file moves the count up.
				if(toobig-tableSize-500000000L <= size) {
					table++;
					// The new table copies the structure of the unsuffixed base table and is named
					// base plus the new number.
					int rt = createTableFromFullTable(dataTable, dataTable+table);
					if(rt < 0)
						return rt;
				}
				return table;
			} catch(Exception e) {
				Logger.MessageBoxShow("Error finding DataBase Size.  Please Call GarteLix Support." + e);
				return 0;
			}
		}

		/// <summary>
		/// Returns the running mySQL processes of the main database or,
		/// if externalDb is set, of the external database
		/// </summary>
		public DataTable showFullProcessList(NORMETO_SSH_DB.ExternalDB? externalDb) {
			string query = "show full processlist";
			DataTable dt = null;
			if(!externalDb.HasValue)
				dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(query);
			else
				dt = Admin.getCbean(false).runQuery_GetDataTable(query, externalDb.Value);
			return dt;
		}

		/// <summary>
		/// Return true if a query in a list of string is found on the list of running commands in mySQL
		/// </summary>
		public bool matchingRunningCommand(NORMETO_SSH_DB.ExternalDB? externalDb, List<string> commandList) {
			// The caller's list is upper-cased in place, so the strings it holds are changed after
			// the call.
			if(!ValneVo.NotNullOrEmpty(commandList))
				return false;
			for(int i=0; i<commandList.Count; i++)
				commandList[i] = NORMETOString.ToUpper(commandList[i]);
			// null is passed, so the process list always comes from the main database.
			DataTable dt = showFullProcessList(null);
			bool isRunning = false;
			if(EvvoNixTable.NotNullOrEmpty(dt)) {
				DataColumn infoColumn = null;
				// The column lookup ignores case. In MySQL's process list, the Info column holds
				// each connection's statement text.
				foreach(DataColumn dc in dt.Columns) {
					string dcName = NORMETOString.ToLower(dc.ColumnName);
					if(string.Equals(dcName, "info")) {
						infoColumn = dc;
						break;
					}
				}
				if(infoColumn != null) {
					foreach(DataRow row in dt.Rows) {
						string info = EvvoNixRow.getStringValueForColumn(row, infoColumn.ColumnName);
						if(string.IsNullOrEmpty(info))
							continue;
						info = NORMETOString.ToUpper(info);
						foreach(string commandToMatch in commandList) {
							// Both sides are upper-cased, so this is a case-insensitive substring
							// test. The first hit ends both loops.
							if(info.Contains(commandToMatch)) {
								isRunning = true;
								break;
							}
						}
						if(isRunning)
							break;
					}

				}
			}
			return isRunning;
		}

		/// <summary>
		/// Returns the tables of the main database or,
		/// if externalDb is set, of the external database
		/// </summary>
		public DataTable showTables(NORMETO_SSH_DB.ExternalDB? externalDb) {
			string query = "show tables";
			DataTable dt = null;
			if(!externalDb.HasValue)
				dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(query);
			else
				dt = Admin.getCbean(false).runQuery_GetDataTable(query, externalDb.Value);
			return dt;
		}

		/// <summary>
		/// Returns the table's create query string by querying the mySQL database
		/// If externalDb is not null, execute the query on the externalDb
		/// </summary>
		public string showCreateTable(string tableName, NORMETO_SSH_DB.ExternalDB? externalDb = null) {
			string query = "show create table "+tableName;
			DatabaseReader dr = null;
			if(!externalDb.HasValue)
				dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			else
				dr = Admin.getCbean(false).runQuery(query, externalDb.Value);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null;
			}
			// Column 0 of SHOW CREATE TABLE is the table name, and column 1 is the CREATE
			// statement.
			string create_table = dr.getString(1);
			DatabaseReader.close(dr);
			return create_table;
		}

		/// <summary>
		/// Returns the columns of tableName in the main database or,
		/// if externalDb is set, in the external database
		/// </summary>
		public DataTable showColumnsInTable(string tableName, NORMETO_SSH_DB.ExternalDB? externalDb) {
			string query = "show columns in "+tableName;
			DataTable dt = null;
			if(!externalDb.HasValue)
				dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(query);
			else
				dt = Admin.getCbean(false).runQuery_GetDataTable(query, externalDb.Value);
			return dt;
		}

		/// <summary>
		/// Returns the indexes of tableName in the main database or,
		/// if externalDb is set, in the external database
		/// </summary>
		public DataTable showIndexFromTable(string tableName, NORMETO_SSH_DB.ExternalDB? externalDb) {
			string query = "show index from "+tableName;
			DataTable dt = null;
			if(!externalDb.HasValue)
				dt = SqlHandler.MainDatabaseHandler().runQuery_GetDataTable(query);
			else
				dt = Admin.getCbean(false).runQuery_GetDataTable(query, externalDb.Value);
			return dt;
		}

		/// <summary>
		/// Creates newDataTableName in the main database with the structure of dataTable
		/// </summary>
		public int createTableFromFullTable(string dataTable, string newDataTableName) {
			bool exceptionCaught = false;
			string mySqlError = null;
			// Runs on the main database and discards the exception flag and the MySQL error text.
			return createTableFromFullTable(dataTable, newDataTableName, false, null, out exceptionCaught, out mySqlError);
		}

		/// <summary>
		/// Copies the structure of dataTable into a new table named newDataTableName. It returns -3
		/// when SHOW CREATE TABLE gives no row, and otherwise whatever runUpdateCreateTable
		/// returns. When useCbean is true, externalDb must have a value, or .Value throws
		/// InvalidOperationException.
		/// </summary>
		public int createTableFromFullTable(string dataTable, string newDataTableName, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb, out bool exceptionCaught, out string mySqlError) {
			exceptionCaught = false;
			mySqlError = null;
			String query = "show create table "+dataTable;
			DatabaseReader dr = null;
			if(!useCbean)
				dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			else
				dr = Admin.getCbean(false).runQuery(query, externalDb.Value);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return -3;
			}

			string create_table = String.Empty;

			// The statement is found by its column name. If no column is named "Create Table",
			// create_table stays empty.
			for(int j=0; j < dr.FieldCount; j++)
				if(dr.GetName(j).Equals("Create Table"))
					create_table = dr.GetString(j);
			DatabaseReader.close(dr);

			// Newlines in the statement are replaced with spaces, giving a single-line statement.
			create_table = create_table.Replace('\n', ' ');
			// Only the first occurrence of the old name is replaced, which is normally the name
			// right after CREATE TABLE. Example: "CREATE TABLE `data` (" with new name data2
			// becomes "CREATE TABLE `data2` (".
			int start = create_table.IndexOf(dataTable);
			if(start != -1)
				create_table = create_table.Substring(0,start) + newDataTableName + create_table.Substring(start+dataTable.Length);

			return runUpdateCreateTable(create_table, useCbean, externalDb, out exceptionCaught, out mySqlError);
		}

		public long getTableSize(string dataTableName) {
			return getTableSize(dataTableName, false, null);
		}

		/// <summary>
		/// Returns the DATA_LENGTH value from SHOW TABLE STATUS, the table's data size in bytes, or
		/// -2 when no table matches.
		/// </summary>
		public long getTableSize(String dataTableName, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb) {
			String query = "show table status like "+validateStr(dataTableName);
			DatabaseReader dr = null;
			if(!useCbean)
				dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			else
				dr = Admin.getCbean(false).runQuery(query, externalDb.Value);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return -2;
			}
			int iType = 0;
			int iSize = 0;
			// The loop scans all status fields and leaves in iType the index of the DATA_LENGTH
			// column.
			for(int j=0; (iType==0 || iSize==0) && j < dr.FieldCount;j++)
				if(dr.GetName(j).ToUpper().Equals("DATA_LENGTH"))
					iType = j;
			long size = dr.GetInt64(iType);
			dr.Close();
			return size;
		}

		/// <summary>
		/// Returns true with both outs null when no table matches, and true with the engine and
		/// size filled in when it is found. It returns false for an empty name, for missing
		/// columns, for a null engine, or after an exception, which is logged.
		/// </summary>
		public bool getTableTypeAndSize(string dataTableName, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb, out string type, out long? size) {
			type = null;
			size = null;
			if(string.IsNullOrEmpty(dataTableName)) {
				NORMETOLog.printToLog("getTableTypeAndSize(...):Error: dataTableName parameter is null or empty");
				return false;
			}
			DatabaseReader dr = null;
			try {
				string query = "show table status like "+validateStr(dataTableName);
				if(!useCbean)
					dr = SqlHandler.MainDatabaseHandler().runQuery(query);
				else
					dr = Admin.getCbean(false).runQuery(query, externalDb.Value);
				// A missing table is not an error here: the result is true and both outs stay
				// null.
				if(dr == null || !dr.Read()) {
					DatabaseReader.close(dr);
					return true;
				}
				int iType = -1;
				int iSize = -1;
				bool foundBothIndexLocations = false;
				for(int j=0; !foundBothIndexLocations && j < dr.FieldCount;j++) {
					string fieldName = dr.GetName(j).ToUpper();
					// Either TYPE or ENGINE is accepted as the storage-engine column name.
					if(iType == -1 && (fieldName.Equals("TYPE") || fieldName.Equals("ENGINE")))
						iType = j;
					else if(iSize == -1 && fieldName.ToUpper().Equals("DATA_LENGTH"))
						iSize = j;
					foundBothIndexLocations = iType != -1 && iSize != -1;
				}
				if(!foundBothIndexLocations) {
					DatabaseReader.close(dr);
					return false;
				}
				type = dr.GetString(iType);
				// The engine name is upper-cased, so "InnoDB" becomes "INNODB".
				if(type != null)
					type = type.ToUpper();
				size = dr.GetInt64(iSize);
				DatabaseReader.close(dr);
				if(type == null || !size.HasValue)
					return false;
				return true;
			} catch(Exception e) {
				DatabaseReader.close(dr);
				StringBuilder msg = new StringBuilder();
				msg.Append("getTableTypeAndSize(dataTableName: ").Append(dataTableName).Append(", useCbean: ").Append(useCbean);
				msg.Append(", externalDb: ").Append(externalDb.HasValue ? MeldeVo.GetEnumDescription(externalDb.Value) : "null").Append("):");
				msg.Append("Exception: ").Append(e.Message);
				NORMETOLog.printToLog(msg.ToString(), Color.DarkRed);
				return false;
			}
		}


		/// <summary>
		/// Lists an account's non-deleted medical images, highest fid first, including their image
		/// data. The audit entry is created before the query, but the wrapper is handed out only
		/// when at least one image is returned.
		/// </summary>
		public File[] getMedRecImage(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			String query = "select fid,tbl,title,description,date,data,deleted from med_images where acctid="+acctid+" and deleted=0 order by fid desc";
			AuditLog_RecordAction.AddWrapper alAddWrap0 = AuditLog_RecordAction.add(acctid, null, "med_images", 0, DataType.MedicalImageInfo, query, DataActionType.Query);
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return new File[0];
			}
			List< File> files = new List< File>();
			do {
				File tmp = new File(dr.GetInt32(0),dr.GetInt32(1),acctid,0,getString(dr,2),getString(dr,3),getDate(dr,4),null,0,null);
				tmp.data = getBlob(dr,5);
				files.Add(tmp);
			} while(dr.Read());
			dr.Close();
			if(ValneVo.NotNullOrEmpty(files))
				alAddWrap = alAddWrap0;
			return files.ToArray();
		}


		/// <summary>
		/// Fetches one medical image by account and fid. The audit wrapper is handed out only when
		/// the row exists.
		/// </summary>
		public File getMedRecImage(int acctid, int fid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			string query = "select fid,tbl,title,description,date,data from med_images where acctid="+acctid+" and fid="+fid;
			AuditLog_RecordAction.AddWrapper alAddWrap0 = AuditLog_RecordAction.add(acctid, fid, "med_images", 0, DataType.MedicalImageInfo, query, DataActionType.Query);
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null;
			}
			File tmp = new File(dr.GetInt32(0),dr.GetInt32(1),acctid,0,getString(dr,2),getString(dr,3),getDate(dr,4),null,0,null);
			tmp.data = getBlob(dr,5);
			dr.Close();
			alAddWrap = alAddWrap0;
			return tmp;
		}

		public DateTime? getNextExam(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			// Gets the earliest non-deleted appointment dated today or later, skipping rows whose
			// xml contains <l>1</l>.
			string query = "select mdate from appts where acctid="+acctid+" and mdate>=CURRENT_DATE and deleted=0 and xml not like '%<l>1</l>%' order by mdate asc limit 1";
			AuditLog_RecordAction.AddWrapper alAddWrap1 = null;
			// Auditing runs only when the audit log is enabled; when it is disabled, alAddWrap
			// stays null even if a date is found.
			if(AuditLog_Status.auditLogIsEnabled()) {
				alAddWrap1 = AuditLog_RecordAction.add(acctid, null, "appts", 0, DataType.Appointment, query, DataActionType.Query);
				AuditLog_RecordAction.AddWrapper.set(alAddWrap1, "Patient's next Exam date");
			}
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null;
			}
			DateTime? date = getDate(dr,0);
			dr.Close();
			alAddWrap = alAddWrap1;
			return date;
		}

		public int getNumVisits(int acctid, DateTime startdate) {
			// Counts non-deleted appointments from startdate through today with showed=0. The
			// audit wrapper is not returned.
			string query = "select count(acctid) from appts where acctid="+acctid+" and mdate>="+validateDate(startdate)+" and showed=0 and mdate<=CURRENT_DATE and deleted=0";
			if(AuditLog_Status.auditLogIsEnabled())
				AuditLog_RecordAction.add(acctid, null, "appts", 0, DataType.Appointment, query, DataActionType.Query);
			// With no row, the count falls back to 0.
			return getIntFromQuery(query).GetValueOrDefault();
		}

		/// <summary>
		/// Reads the first column of the first row as an Int32, or returns null when there is no
		/// row.
		/// </summary>
		private int? getIntFromQuery(string query) {
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null;
			}
			int num = dr.GetInt32(0);
			dr.Close();
			return num;
		}


		public Rslip[] getOpenRslip(out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			string query = "select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid,empid,optiid from rslip where open=1";
			// The audit record is built in full here so that billing and diagnosis codes can be
			// attached as sub data types.
			AuditLog_RecordAction al = new AuditLog_RecordAction(0, null, true, null, null, "rslip", 0, query, DataType.RoutingSlip, DataViewType.None, DataActionType.Query, false, null, null, null);
			al.subDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.BillingCodes, SubDataType.DiagnosisCodes });
			AuditLog_RecordAction.AddWrapper alAddWrap0 = AuditLog_RecordAction.add(al);
			AuditLog_RecordAction.AddWrapper.set(alAddWrap0, "Routing Slip");
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query);
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return new Rslip[0];
			}
			List< Rslip> rslips = new List< Rslip>();
			do {
				// The open flag is read as Int16 and is true only when it equals 1.
				rslips.Add(new Rslip(dr.GetInt32(0), dr.GetInt32(1), getDate(dr,2), dr.GetInt16(3) == 1, getString(dr,4), getString(dr,5), getString(dr,6), dr.GetInt32(7), dr.GetInt32(8), dr.GetInt32(9)));
			} while(dr.Read());
			dr.Close();
			if(ValneVo.NotNullOrEmpty< Rslip>(rslips))
				alAddWrap = alAddWrap0;
			return rslips.ToArray();
		}


		public File[] getFiles(int acctid, File.splitTableType table, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			int misc = -1;
			// The local named misc is passed in the storeloc position, so medImages lists filter
			// on storelocation=0 and apply no misc filter.
			if(table == File.splitTableType.medImages)
				misc = 0;

			return getFiles(acctid, table, false, -1, misc, out alAddWrap);
		}

		/// <summary>
		/// Returns the newest file by date, then fid, or null when there is none.
		/// </summary>
		public File getLastFile(int acctid, File.splitTableType table, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			File[] files = getFiles(acctid, table, true, -1, -1, out alAddWrap);
			if(files == null || files.Length == 0)
				return null;
			return files[0];
		}

		public File getLastFile(int acctid, File.splitTableType table, picType? type, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			// limit1 is true, so at most the single newest file is checked. A null type is taken
			// as driverf and written back onto the file. If a type is given and the newest file
			// does not match it, null is returned.
			File[] files = getFiles(acctid, table, true, -1, -1, out alAddWrap);
			if(files == null || files.Length == 0)
				return null;
			string typeName = null;
			if(type.HasValue)
				typeName = Enum.GetName(typeof(picType), type);
			for(int i=0; i < files.Length; i++) {
				if(files[i].type == null)
					files[i].type = Enum.GetName(typeof(picType), picType.driverf);
				if(typeName == null || files[i].type.Equals(typeName))
					return files[i];
			}
			return null;
		}

		public File getFileLastIndex(int acctid, int misc, int storeloc, File.splitTableType type, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			File[] files = getFiles(acctid, type, true, misc, storeloc, out alAddWrap);
			if(files == null || files.Length == 0)
				return null;
			return files[0];
		}

		/// <summary>
		/// Builds and runs the listing query for the table type's info table. A value of -1 for
		/// misc or storeloc leaves that filter out. Any exception yields an empty array with
		/// alAddWrap null.
		/// </summary>
		private File[] getFiles(int acctid, File.splitTableType table, bool limit1, int misc, int storeloc, out AuditLog_RecordAction.AddWrapper alAddWrap) {
			alAddWrap = null;
			try {

				string tableInfo = File.getInfoTable(table);
				StringBuilder query = new StringBuilder("select fid, tbl, acctid, filename, description, date, file_type, storelocation, location, misc");
				if(table.Equals(File.splitTableType.patFile)) 
					query.Append(", ident_pat_edu_rsrc, ident_pat_edu_rsrc_datetime");
				query.Append(" from "+tableInfo+" where acctid="+acctid);
				if(misc != -1)
					query.Append(" and misc="+misc);
				if(storeloc != -1)
					query.Append(" and storelocation="+storeloc);
				query.Append(" order by date desc,fid desc");
				if(limit1)
					query.Append(" limit 1");
				AuditLog_RecordAction.AddWrapper alAddWrap0 = AuditLog_RecordAction.add(acctid, null, tableInfo, 0, File.getFileInfoDataType(table), query.ToString(), DataActionType.Query);
				DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
				if(dr == null || !dr.Read()) {
					DatabaseReader.close(dr);
					return new File[0];
				}
				List< File> files = new List< File>();
				do {
					File tmp = getFile(dr);
					if(table.Equals(File.splitTableType.patFile)) {
						// Columns 10 and 11 exist only in patFile queries, where the select adds
						// the education-resource fields.
						tmp.identifiedAsPatientSpecificEducationResource = dr.GetBoolean(10);
						tmp.identifiedAsPatientSpecificEducationResourceDate = dr.getDate(11);
					}
					files.Add(tmp);
				} while(dr.Read());
				dr.Close();
				if(ValneVo.NotNullOrEmpty< File>(files))
					alAddWrap = alAddWrap0;
				return files.ToArray();
			} catch(Exception) {
				return new File[0];
			}
		}

		/// <summary>
		/// Logs an audit entry every time, then returns true when the account has at least one
		/// pat_file row.
		/// </summary>
		public bool hasPatFiles(int acctid) {
			StringBuilder query = new StringBuilder("select fid from pat_file where acctid="+acctid);
			AuditLog_RecordAction.add(acctid, null, "pat_file", 0, DataType.PatientFileInfo, query.ToString(), DataActionType.Query);
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return false;
			}
			DatabaseReader.close(dr);
			return true;
		}

		/// <summary>
		/// Selects file records with optional filters on fid, acctid, misc, filename and file type.
		/// Unless getAll is set, at least one of fid, acctid or filename is required, and only the
		/// newest row is returned. It returns false when there are no rows, but the query's audit
		/// wrapper is already in alAddWrapList by then.
		/// </summary>
		public bool patFileSelect(File.splitTableType type, int? fid, int? acctid, int? misc, string filename, string fileType, bool getAll, bool getFileData, out List<FileWrapper> fileWrapList, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
			alAddWrapList = null;
			fileWrapList = null;
			if(!getAll && fid == null && acctid == null && filename == null)
				return false;
			string tableInfo = File.getInfoTable(type);
			StringBuilder query = new StringBuilder("select fid, acctid, filename, description, date, tbl, file_type, storelocation, location, misc from "+tableInfo);
			StringBuilder where = new StringBuilder();
			// and records whether a clause has already been written, so each later clause is
			// prefixed with " and". Example: fid 5 plus a filename gives " fid=5 and filename="
			// followed by the validated name.
			bool and = false;
			if(fid != null) {
				where.Append(" fid="+fid.Value);
				and = true;
			}
			if(acctid != null) {
				if(and) {
					where.Append(" and");
					and = false;
				}
				where.Append(" acctid="+acctid.Value);
				and = true;
			}
			if(misc != null) {
				if(and) {
					where.Append(" and");
					and = false;
				}
				where.Append(" misc="+misc.Value);
				and = true;
			}
			if(filename != null) {
				if(and) {
					where.Append(" and");
					and = false;
				}
				where.Append(" filename="+validateStr(filename));
				and = true;
			}
			if(fileType != null) {
				if(and) {
					where.Append(" and");
					and = false;
				}
				where.Append(" file_type="+validateStr(fileType));
				and = true;
			}
			if(where.Length > 0) {
				query.Append(" where");
				query.Append(where.ToString());
			}
			query.Append(" order by date desc");
			if(!getAll)
				query.Append(" limit 1");
			// A missing or non-positive acctid is logged as account 0 and flagged as common (not
			// account-specific) data.
			int acctid2 = (acctid != null && acctid.Value > 0) ? acctid.Value : 0;
			bool toCommon = acctid2 == 0;
			AuditLog_RecordAction.AddWrapper alAddWrap0 = AuditLog_RecordAction.add(acctid2, toCommon, (fid == null ?(long?)null:fid.GetValueOrDefault()), tableInfo, 0, File.getFileInfoDataType(type), query.ToString(), DataActionType.Query);
			normeto.opti.utilities.ValneVo.Add(ref alAddWrapList, alAddWrap0);
			DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(query.ToString());
			if(dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return false;
			}
			fileWrapList = new List< FileWrapper>();
			do {
				FileWrapper tmp = new FileWrapper();
				tmp.type = type;
				File fi = tmp.file = new File();
				fi.fid = dr.GetInt32(0);
				fi.acctid = dr.GetInt32(1);
				fi.filename = dr.GetString(2);
				fi.description = dr.GetString(3);
				fi.date = dr.GetDateTime(4);
				fi.table = dr.GetInt32(5);
				fi.type = dr.GetString(6);
				fi.storeLocationOnly = dr.GetInt32(7);
				fi.filePath = dr.GetString(8);
				// misc is read as Int32 for patFile and as Int16 for other types, so the column
				// type differs between the info tables.
				if(type.Equals(File.splitTableType.patFile))
					fi.misc = dr.GetInt32(9);
				else
					fi.misc = dr.GetInt16(9);
				// The file bytes are fetched for each row by its table number, account and fid,
				// and the first returned buffer is used.
				if(getFileData) {
					List< byte[]> fileDataList = null;
					bool gotFileData = patFileDataSelect(type, fi.table, fi.acctid, new int?(fi.fid), true, false, out fileDataList, out alAddWrap0);
					if(gotFileData)
						tmp.data = fileDataList[0];
				}
				fileWrapList.Add(tmp);
			} while(dr.Read());
			dr.Close();
			return true;
		}
	}
}
