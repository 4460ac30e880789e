/*
 * Reads and writes MySQL tables for the DataBean class by building SQL text and running it through
 * runQuery, runUpdate or runSaveFile. Readers map rows by column position into Trans, TransP, UPC,
 * Userlog, Invoice and plain strings. Most readers follow one pattern: a null reader or an empty
 * first Read leads to close and an empty or default result; otherwise a do-while loop fills an
 * ArrayList that becomes a typed array. runQuery applies a schema change and retries the query
 * when certain MySqlException messages appear. Most writes report success only when exactly one
 * row was affected.
 */
using System;
using NORMETO.CDate;
using System.Text;
using System.Collections;
using MySql.Data.MySqlClient;
using System.Data;


using System.Windows.Forms;
using Libraries1;


namespace normeto.libs
{
	public partial class DataBean
    {	
		/// <summary>
		/// Passes the piece that DoSubString(2, 10) takes from the text to CTime.valueOf. A null
		/// input gives null, and so does any exception from either call.
		/// </summary>
		public virtual DateTime? getTime(string temp){
			if(temp == null) return null;
			try{
				return CTime.valueOf(temp.DoSubString(2, 10));
			}catch(Exception){
				return null;
			}
		}
		/// <summary>
		/// Returns transactions of non-voided invoices, leaving out types 1 and 3, dated by the
		/// invoice day. With d2 null only day d matches; otherwise the range d..d2 includes both
		/// ends. Columns 0-8 follow the order getTransData expects, and 9-11 add invoice fields.
		/// </summary>
		public virtual Trans[] getTrans(DateTime? d, DateTime? d2, string[] bill_codes){
			string query = "select t.transid,t.invoiceid,t.pat_bal,t.ins_bal,t.insid,t.bc,t.optiid,t.xml,t.type,"+
				"i.acctid,i.empid,i.day from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.void_day is " +
				"null and t.type!=1 and t.type!=3";
			if(d2 == null) query += " and i.day="+CDate.validateDate(d);
			else query +=" and i.day>=" + CDate.validateDate(d)+" and i.day<=" + CDate.validateDate(d2);
			
			// Bill codes are OR-ed inside one pair of parentheses so they stay a single condition
			// next to the ANDs. Codes {A, B} add " and (t.bc=A or t.bc=B)", each code quoted by
			// validateStr. A null or empty array adds no code filter.
			if(bill_codes != null && bill_codes.Length > 0){
				query += " and (t.bc=" + validateStr(bill_codes[0]);
				for(int i=1; i<bill_codes.Length; i++){
					query += " or t.bc=" + validateStr(bill_codes[i]);
				}
				query +=')';
			}
			
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new Trans[0];	
			}
			
			ArrayList al = new ArrayList();
			
			do{
				Trans t = getTransData(dbr);
				// Columns 9, 10 and 11 are i.acctid, i.empid and i.day, in that order.
				t.acctid = dbr.GetInt32(9);
				t.in_empid = dbr.GetInt32(10);
				t.invoicedt = getDate(dbr.GetMySqlDateTime(11));
				al.Add(t);
			}while(dbr.Read());
			
			dbr.Close();
			return (Trans[])al.ToArray(Type.GetType("normeto.libs.Trans"));
		}
		/// <summary>
		/// Reads columns 0-8 by position, so any query that hands its reader here must select
		/// transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml and type in this order.
		/// </summary>
		public virtual Trans getTransData(MySqlDataReader dr){
			int transid = dr.GetInt32(0);
			int invoice = dr.GetInt32(1);
			long payment = dr.GetInt64(2);
			long insurance = dr.GetInt64(3);
			int insid = dr.GetInt32(4);
			string bc = dr.GetString(5);
			int optid = dr.GetInt32(6);
			string xml = dr.GetString(7);
			short code = dr.GetInt16(8);
			
			return new Trans(transid, invoice, payment, insurance, insid, bc, optid, xml, code);
		
		}
		/// <summary>
		/// Loads all transactions of one invoice, or an empty list when there are none or the query
		/// fails.
		/// </summary>
		public virtual ArrayList getTransData(int invoiceid){
			string query = "select transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml, type from trans_data "+
				"where invoiceid=" + invoiceid;
			MySqlDataReader dbr = runQuery(query);
			
			ArrayList al = new ArrayList();
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return al;	
			}
			Trans taxTr = null;
			do{
				Trans t = getTransData(dbr);
				// The first row whose bc is "TAX" is held back and added last. Rows X, TAX, Y come
				// out as X, Y, TAX. Any later TAX rows keep their read order.
				if(taxTr == null && t.bc.Equals("TAX"))taxTr =t;
				else al.Add(t);
			}while(dbr.Read());
			if(taxTr != null) al.Add(taxTr);
			dbr.Close();
			return al;
		}
		/// <summary>
		/// The constructor takes column 0, then the date from column 2, then column 1. Its argument
		/// order differs from the select order transid, invoiceid, day.
		/// </summary>
		public virtual TransP getTransP(MySqlDataReader dr){
			return new TransP(dr.GetInt32(0), getDate(dr.GetMySqlDateTime(2)),
				dr.GetInt32(1), dr.GetInt64(3), dr.GetInt64(4), dr.GetInt32(5),
				dr.GetInt32(6),dr.GetString(7));
		}
		/// <summary>
		/// Payments of one invoice, with columns in the order getTransP(reader) reads them; empty
		/// when none match.
		/// </summary>
		public virtual ArrayList getTransP(int invoiceid){
			string query = "select transid, invoiceid, day, pat_bal, ins_bal, insid, type, xml from trans_pay "+
				"where invoiceid=" + invoiceid;
			MySqlDataReader dbr = runQuery(query);
			
			ArrayList al = new ArrayList();
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return al;	
			}
			do{
				al.Add(getTransP(dbr));
			}while(dbr.Read());
			dbr.Close();
			return al;
		}
		/// <summary>
		/// Payments on non-voided invoices with type below 999. A type of -1 turns off the type
		/// filter. Unlike getTrans, dates filter on the payment day t.day, with d2 null meaning the
		/// single day d.
		/// </summary>
		public virtual TransP[] getTransP(DateTime? d, DateTime? d2, int type){
			string query = "select t.transid,t.invoiceid,t.day,t.pat_bal,t.ins_bal,t.insid,t.type,t.xml,"+
				"i.empid,i.acctid,i.day from trans_pay as t, invoice as i where t.invoiceid=i.invoiceid and " +
				"i.void_day is null and t.type<999";
			if(!type.Equals(-1)) query += " and type="+type;
			if(d2 == null) query += " and t.day="+CDate.validateDate(d);
			else query +=" and t.day>=" + CDate.validateDate(d)+" and t.day<=" + CDate.validateDate(d2);
			
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new TransP[0];	
			}
			
			ArrayList al = new ArrayList();
			
			do{
				TransP t = getTransP(dbr);
				// Columns 8, 9 and 10 are i.empid, i.acctid and i.day. This order differs from
				// getTrans.
				t.invoicedt = getDate(dbr.GetMySqlDateTime(10));
				t.empid = dbr.GetInt32(8);
				t.acctid = dbr.GetInt32(9);
				al.Add(t);
			}while(dbr.Read());
			
			dbr.Close();
			return (TransP[])al.ToArray(Type.GetType("normeto.libs.TransP"));
		}
		/// <summary>
		/// Columns 0-4 must be cniframeid, quantity, upc, xml and type in this order.
		/// </summary>
		public virtual UPC getUPC(MySqlDataReader dr){
			int fid = dr.GetInt32(0);
			int quantity = dr.GetInt32(1);
			long bc = dr.GetInt64(2);
			string details = dr.GetString(3);
			int frame_cl = dr.GetInt32(4);
			
			return new UPC(fid, quantity, bc, details,frame_cl);
		}
		/// <summary>
		/// Only the first matching row is used. Null means no item has this upc or the query
		/// failed.
		/// </summary>
		public virtual UPC getUPC(long upc){
			string query = "select cniframeid, quantity, upc, xml,type from misc_inv "+
				"where upc=" + upc;
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return null;	
			}
			
			UPC u =getUPC(dbr);
			dbr.Close();
			return u;
		}
		
		/// <summary>
		/// Builds an optional WHERE clause in which every condition ends in " and". The trailing "
		/// and" is trimmed at the end.
		/// </summary>
		public virtual Userlog[] getUserLog(DateTime? sdate, DateTime? edate, string station, int user,
			int security, int acctid, int[][] nums, string xml){
			string query = "select logid,day,time,action,subaction,empid,computer," +
				"notes,acctid,warn from user_log";
			// user -1 opens the WHERE clause only through the other filters. An empid condition is
			// added only for user > 0.
			if(sdate != null || station != null || user != -1 || security != 0 
				|| acctid != 0 || nums != null){
					query += " where ";
				if(sdate != null) 
					query += " day>=" + CDate.validateDate(sdate)+ " and day<=" + 
						CDate.validateDate(edate) +" and";
				if(station != null)
					query +=" computer=" + validateStr(station) +" and";
				if(user > 0) query +=" empid=" + user +" and";
				if(security != 0){
					// Security 4 selects every warn level above 1; any other non-zero value
					// matches warn exactly.
					if(security == 4)
						query +=" warn>"+1+" and";
					else
						query +=" warn="+security+" and";
				}
				if(acctid != 0) query += " acctid="+acctid+" and";
				// Each pair adds " action=a and subaction=s or", and the last three characters
				// remove the final " or". {{1,2},{3,4}} yields "( action=1 and subaction=2 or
				// action=3 and subaction=4)". AND binds tighter than OR, so each pair stays
				// together.
				if(nums != null){
					query += " (";
					for(int i=0; i<nums.Length; i++){
						query += " action="+ nums[i][0] + " and subaction=" + nums[i][1] +" or";
					}
					query = query.DoSubString(0, query.DoLength() - 3);
					query += ")";
				}else query = query.DoSubString(0, query.DoLength()-4);
				// Matches notes that begin with the given text.
				if(xml != null) query += " and notes like "+ validateStr(xml + "%");
			}
			
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new Userlog[0];	
			}
			
			ArrayList al = new ArrayList();
			do{
				long id = dbr.GetInt64(0);
				DateTime? dbrdate = getDate(dbr.GetMySqlDateTime(1));
				DateTime? time = getTime(dbr.GetString(2));
				int action = 0;
				// A failure reading action leaves it at 0 and keeps the row.
				try{
				 action = dbr.GetInt32(3);
				}catch(Exception) { }
				int sub = dbr.GetInt32(4);
				int emp = dbr.GetInt32(5);
				string comp = dbr.GetString(6);
				string notes = dbr.GetString(7);
				// The acctid parameter is reused for each row's value. The query has already been
				// built, so the filter is not affected.
				acctid = dbr.GetInt32(8);
				short warn = dbr.GetInt16(9);
				
				al.Add(new Userlog(id, dbrdate, time, comp, emp, action, sub, warn, acctid, notes));
			}while(dbr.Read());
			
			dbr.Close();
			return (Userlog[])al.ToArray(Type.GetType("normeto.libs.Userlog"));
		}
		
		/// <summary>
		/// Lists each distinct empid in user_log once, as text.
		/// </summary>
		public virtual string[] getUsers(){
			string query = "select empid from user_log group by empid";
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new string[0];	
			}
			
			ArrayList al = new ArrayList();
			do{
				al.Add("" + dbr.GetInt32(0));	
			}while(dbr.Read());
			
			dbr.Close();
			return (string[])al.ToArray(Type.GetType("System.String"));
		}
		/// <summary>
		/// Pulls the contact number out of the vendor's xml through Manufacturer.getContactNum.
		/// Returns "" when no vendor has that name.
		/// </summary>
		public virtual string getVenContactNum(string name){
			string query = "select xml from cnivendors where name="+validateStr(name);
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return "";	
			}
			
			string ret = Manufacturer.getContactNum(dbr.GetString(0));
			dbr.Close();
			return ret;
		}
		/// <summary>
		/// Invoices whose void_day equals d1, or falls in d1..d2 when d2 is given. getInvoice must
		/// accept the column order selected here.
		/// </summary>
		public virtual Invoice[] getVoidedInvoice(DateTime? d1, DateTime? d2){

			string query = "select invoiceid, acctid, day, void_day, pat_bal, ins_bal, xml,"+
			"\tempid from invoice where void_day";
			if(d2 == null) query += "=" + CDate.validateDate(d1);
			else query +=">=" + CDate.validateDate(d1)+ " and void_day<=" + 
				CDate.validateDate(d2);

			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new Invoice[0];	
			}
			
			ArrayList al = new ArrayList();
			do{
				al.Add(getInvoice(dbr));
			}while(dbr.Read());
			// Each invoice then gets its transactions and payments through separate queries. These
			// run before dbr is closed.
			for(int i=0; i<al.Count; i++){
				Invoice inv = (Invoice)al[i];
				inv.trans = getTransData(inv.invoice);
				inv.pays = getTransP(inv.invoice);
			}
			dbr.Close();
			return (Invoice[])al.ToArray(Type.GetType("normeto.libs.Invoice"));
		}
		/// <summary>
		/// Returns the stored xml for fid, or "" when no row exists.
		/// </summary>
		public virtual string getVWdata(int fid){
			string query = "select xml from visionweb where fid=" + fid;
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return "";
			}
			
			string ret = dbr.GetString(0);
			dbr.Close();
			return ret;
		}
		/// <summary>
		/// Uses only the first row of eppointment. A NULL last_updated leaves date null; otherwise
		/// it is the DateTime's default string form.
		/// </summary>
		public virtual webLink getWebLink(){
			string query = "select xml,last_updated from eppointment";
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return null;
			}
			string xml = dbr.GetString(0);
			string date = null;
			if(!dbr.IsDBNull(1))date = "" + dbr.GetDateTime(1);

			dbr.Close();
			return new webLink(xml, date);
			
		}
		/// <summary>
		/// Returns column 0 of the first row. An empty result and any exception both give "". A
		/// null reader throws on HasRows and lands in the catch.
		/// </summary>
		public virtual string getXMLfromRset(string query){
			try{
				MySqlDataReader dbr = runQuery(query);
				if(!dbr.HasRows){
					close(dbr);
					return "";
				}
				dbr.Read();
				string xml = dbr.GetString(0);
				dbr.Close();
				return xml;
			}catch(Exception){
				return "";
			}
		}
		/// <summary>
		/// Collects column 0 of every row. No rows gives an empty array, but an exception gives
		/// null, so callers must handle both.
		/// </summary>
		public virtual string[] getXMLsfromRset(string query){
			try{
				MySqlDataReader dbr = runQuery(query);
				if(dbr == null || !dbr.Read()){
					close(dbr);
					return new string[0];
				}
				ArrayList al = new ArrayList();
				do{
					al.Add(dbr.GetString(0));	
				}while(dbr.Read());
				dbr.Close();
				return (string[])al.ToArray(Type.GetType("System.String"));
			}catch(Exception){
				return null;
			}
		}
		/// <summary>
		/// Sums insurer balances for one account and insurer across non-voided invoices dated on or
		/// after startdate, with type below 999. SUM over no rows is NULL and becomes 0. The value
		/// is read as a double and cast, so 1234.0 becomes 1234.
		/// </summary>
		public virtual long getYearlyInsuranceTotals(int acctid, int insid, DateTime startdate){
			string query = "select sum(td.ins_bal) from trans_data as td, invoice as i where td.insid=" + insid +
				" and td.type<999 and i.invoiceid=td.invoiceid and i.acctid=" + acctid +" and i.day>="+
				CDate.validateDate(startdate)+" and i.void_day is null";
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return 0L;
			}
			
			long ans = dbr.IsDBNull(0) ? 0L : (long)dbr.GetDouble(0);
			dbr.Close();
			return ans;
			
		}
		/// <summary>
		/// Returns true whether or not any row was deleted.
		/// </summary>
		public virtual bool removeCon(string hostname){
			string query = "delete from comp_log where ip="+validateStr(hostname);
			runUpdate(query);
			return true;
		}
		/// <summary>
		/// Clears the batch for one invoice and insurer pair. True only when exactly one row
		/// changed.
		/// </summary>
		public virtual bool removeFromBatch(HCFA_data hcfa){
			string upd = "update hcfa_data set batch=0 where invoiceid=" + hcfa.invoiceid +
				" and insid=" + hcfa.insid;
			return runUpdate(upd) == 1;
		}
		public virtual bool removeInsightFile(string filename){
			string upd = "delete from insight_files where name=" + validateStr(filename);
			return runUpdate(upd) == 1;
		}
		/// <summary>
		/// The "?" placeholder receives the bytes through runSaveFile.
		/// </summary>
		public virtual bool replaceInsightFile(string filename, byte[] bytes){
			string upd = "update insight_files set data=? where name=" + validateStr(filename);
			return runSaveFile(upd, bytes) == 1;
		}
		/// <summary>
		/// Clears comp_log and then flushes hosts and privileges. Always returns true, since
		/// runUpdate reports errors as 0.
		/// </summary>
		public virtual bool resetCons(){
			string query = "delete from comp_log";
			runUpdate(query);
			query = "flush hosts";
			runUpdate(query);
			query = "flush privileges";
			runUpdate(query);
			return true;
		}
		
		/// <summary>
		/// The reader is opened with CommandBehavior.CloseConnection, so the caller owns it and
		/// closing it also closes the connection. On failure the connection is closed and null is
		/// returned.
		/// </summary>
		public virtual MySqlDataReader runQuery(string query){
			MySqlConnection c = getConnection();
			try{
				MySqlCommand mc = new MySqlCommand(query,c);
				
				MySqlDataReader dr = mc.ExecuteReader(CommandBehavior.CloseConnection);
				
				return dr;
			}catch(NullReferenceException){
				c.Close();
				return null;
			}catch(System.Threading.ThreadAbortException){
				c.Close();
				return null;
			}catch(MySqlException me){
				c.Close();
				if(me.Message.Equals("Unknown column 'stax2' in 'field list'")){
					runUpdate("alter table company add column stax2 int(11);update company set stax2=stax*10;");
					return runQuery(query);
				}
				if(me.Message.Equals("Table 'easyopti.fp_log' doesn't exist")){
					runUpdate("create table fp_log (acctid int unsigned,fpid int unsigned,logid int unsigned auto_increment,day date,dtime time,type tinyint unsigned,notes varchar(200),empid int,primary key (acctid,fpid,logid));");
					return runQuery(query);
				}
				if(me.Message.Equals("Table 'easyopti.cl_log' doesn't exist")){
					runUpdate("create table cl_log (acctid int unsigned,fpid int unsigned,logid int unsigned auto_increment,day date,dtime time,type tinyint unsigned,notes varchar(200),empid int,primary key (acctid,fpid,logid));");
					return runQuery(query);
				}
				if(me.Message.Equals("Table 'easyopti.recbyproc' doesn't exist")){
					runUpdate("alter table reminders add column recid int4 default 0;");
					runUpdate("insert into log_help (action,subaction,name) values (14,4,'Delete Recurring Task');");
					runUpdate("create table recbyproc(\tid int4 unsigned auto_increment,\tname varchar(25),\tbillc text,\tdiagc text,\txml text,\tprimary key(id));");
					return runQuery(query);
				}
				if(me.Message.Equals("Unknown column 'signature' in 'field list'")){
					runUpdate("alter table employees add column signature blob default null;");
					return runQuery(query);
				}
				if(me.Message.Equals("Table 'easyopti.machines' doesn't exist")){
					runUpdate("create table machines(macid int4 unsigned auto_increment,man varchar(100), name varchar(150),version varchar(200), status varchar(100), notes text,type int4 default 1,xml text default '',helpfile text default '',data longblob, primary key(macid))");
					return runQuery(query);
				}
				// An unknown 'xml' column adds xml to company, diag_code and comments together,
				// whichever table the query touched.
				if(me.Message.Equals("Unknown column 'xml' in 'field list'")){
					runUpdate("alter table company add column xml text default '';");
					runUpdate("alter table diag_code add column xml text default ''");
					runUpdate("alter table comments add column xml text default '';");
					return runQuery(query);
				}
				if(me.Message.Equals("Unknown column 'eppointid' in 'field list'")){
					runUpdate("alter table appts add column last_updated datetime not null default '2008-01-01 00:00:00';");
					runUpdate("alter table appts add column deleted tinyint not null default 0;");
					runUpdate("alter table patients add column eppointid int unsigned default 0;");
					runUpdate("alter table appts add column eppointid int unsigned default 0;");
					runUpdate("create table eppointment (xml text not null, last_updated datetime);");
					runUpdate("insert into eppointment values ('',null)");
					return runQuery(query);
				}
				if(me.Message.Equals("Unknown column 'deleted' in 'field list'")){
					runUpdate("alter table med_images add column deleted tinyint default 0;");
					return runQuery(query);
				}
				if(me.Message.Equals("Table 'easyopti.appt_log' doesn't exist")){
					runUpdate("CREATE TABLE appt_log ("  +
						"  fpid int(10) unsigned NOT NULL default '0',"  +
						"  acctid int(10) unsigned NOT NULL default '0',"  +
						"  logid int(10) unsigned NOT NULL auto_increment,"  +
						"  day date default NULL,"  +
						"  dtime time default NULL,"+
						"  type tinyint(3) unsigned default NULL,"+
						"  notes varchar(200) default NULL,"+
						"  empid int(11) default NULL,"  +
						"  PRIMARY KEY  (acctid,fpid,logid));");
					return runQuery(query);
				}
				// This case matches with EndsWith, unlike the exact Equals matches above.
				if(me.Message.EndsWith("Unknown column 'last_exam' in 'field list'")){
					runUpdate("alter table patients add column last_exam date, add column last_paid date, add column last_frame date, add column last_cl date;");
					return runQuery(query);
				}
				return null;
				
			}catch(System.Net.Sockets.SocketException){
				c.Close();
				return null;
			}catch(Exception){
				c.Close();
				return null;
			}
		}
		public string getPhoneTypeStatus(int ptid){
			string query = "select status from phone_types where ptid=" + ptid;
			return getXMLfromRset(query);
		}
		/// <summary>
		/// Row 0 holds column names and each later row holds every value as a string. When there
		/// are no rows or the query fails, it returns two one-element rows of message text instead.
		/// </summary>
		public virtual string[][] runQueryWithHeaders(string query){
			MySqlDataReader dbr = runQuery(query);
			
			if(dbr == null || !dbr.Read()){
				close(dbr);
				return new string[2][] {new string[]{"Returns nothing"},new string[] {"Check Syntax"}};
			}
			
			ArrayList al = new ArrayList();
			string[] sa = new string[dbr.FieldCount];
			for(int i=0; i<sa.Length; i++){
				sa[i] = dbr.GetName(i);
			}
			al.Add( sa);
			do{
				string[] asa = new string[sa.Length];
				for(int i=0; i<asa.Length; i++){
					asa[i] = dbr.GetString(i);
				}
				
				al.Add(asa);
			}while(dbr.Read());
			
			dbr.Close();
			// al[0] is a string[], so ToArray builds a string[][].
			return (string[][])al.ToArray(al[0].GetType());

		}
		/// <summary>
		/// Binds data to the single "?" parameter in update and returns the affected row count. Any
		/// error is written to the console and gives 0. The finally block closes the connection in
		/// every case.
		/// </summary>
		public virtual int runSaveFile(string update,byte[] data){
			MySqlConnection c = getConnection();
			
			try{
				
				MySqlCommand mc = new MySqlCommand(update,c);
				mc.Parameters.Add("?", MySqlDbType.Blob);
				mc.Parameters[0].Value = data;
				return mc.ExecuteNonQuery();
			}catch(Exception me){
				Console.WriteLine("Error: in save bytes:"+me);
				
				return 0;
			}finally{	
				c.Close();
			}
			
		}
		/// <summary>
		/// Returns the affected row count. Any exception gives 0, the same value as a statement
		/// that changed nothing.
		/// </summary>
		public virtual int runUpdate(string update){
			
			
			MySqlConnection textConnection = getConnection();
			try{
				MySqlCommand mcmd = new MySqlCommand(update,textConnection);
				return mcmd.ExecuteNonQuery();
				
			}catch(Exception){
				return 0;
			}finally{	
				textConnection.Close();
			}
		}
		public virtual bool saveEmpSig(int empid, byte[] buffer){
			string update = "update employees set signature=? where empid="+empid;
			return runSaveFile(update, buffer) == 1;
		}
		/// <summary>
		/// Saves a card image keyed by account, index and side. Inserts when no row exists,
		/// otherwise updates. A failed lookup also leads to the insert.
		/// </summary>
		public virtual bool savePatInsCard(int acctid, byte[] buffer, int frontBack, int index){
			string query = "select acctid from pat_ins_card where acctid=" + acctid +
				" and id="+index+" and fb="+frontBack;
			MySqlDataReader rs = runQuery(query);
			if(rs == null || !rs.Read()){
				close(rs);
				String update = "insert into pat_ins_card (acctid,photo,id,fb) values ("+acctid+",?,"+index+"," +frontBack+")";
				return runSaveFile(update, buffer) == 1;
			}
			rs.Close();
			String update2 = "update pat_ins_card set photo=? where acctid=" + acctid +
				" and id="+index +" and fb="+frontBack;
			return runSaveFile(update2, buffer) == 1;
		}
		/// <summary>
		/// Same insert-or-update pattern as savePatInsCard, keyed by acctid alone.
		/// </summary>
		public virtual bool savePatPhoto(int acctid, byte[] buffer){
			
			string query = "select acctid from pat_photos where acctid=" + acctid;
			MySqlDataReader rs = runQuery(query);
			if(rs == null || !rs.Read()){
				close(rs);
				String update = "insert into pat_photos (acctid,photo) values ("+acctid+",?)";
				return runSaveFile(update, buffer) == 1;
			}
			rs.Close();
			String update2 = "update pat_photos set photo=? where acctid=" + acctid;
			return runSaveFile(update2, buffer) == 1;
		}
		public virtual bool savePostLetter(int letter, int type, string xml){
			string update = "update post_letter set xml=" + validateStr(xml) +
				" where letternum=" + letter + " and type=" + type;
			return runUpdate(update) == 1;
		}
		/// <summary>
		/// An rfid of 0 marks a new record. It is inserted with id 0, then the largest id whose
		/// name, codes and xml all match is read back and stored in rfp.rfid. writeXML must give
		/// the same text both times for this lookup to match.
		/// </summary>
		public virtual bool saveRecForProc(RecForProc rfp){
			string query;
			if(rfp.rfid == 0){
				query = "insert into recbyproc (id,name,billc,diagc,xml) values (0,"+
					validateStr(rfp.name)+','+validateStr(rfp.bill_codes)+','+
					validateStr(rfp.diag_codes)+','+validateStr(rfp.writeXML())+')';
				
				if(runUpdate(query) != 1) return false;
				string query2 = "select max(id) from recbyproc where name="+
					validateStr(rfp.name)+" and billc=" +
					validateStr(rfp.bill_codes)+" and diagc=" +
					validateStr(rfp.diag_codes)+" and xml="+validateStr(rfp.writeXML());
				
				MySqlDataReader rs = runQuery(query2);
				if(rs == null || !rs.Read()){
					close(rs);
					return false;
				}
				rfp.rfid = rs.GetInt32(0);
				rs.Close();
				return true;
			}
			query = "update recbyproc set name="+validateStr(rfp.name) +
				",billc=" + validateStr(rfp.bill_codes) + ",diagc=" +
				validateStr(rfp.diag_codes) + ",xml=" + validateStr(rfp.writeXML())+
				" where id=" + rfp.rfid;
			
			return runUpdate(query) == 1;
		}
		/// <summary>
		/// Tries to update this ip's comp_log row first. If exactly one row changed it stops;
		/// otherwise it inserts a new row.
		/// </summary>
		public virtual bool setMain(int page, int acctid, string ip){
			string query = "update comp_log set page="+page+", acctid=" + acctid +
				", day=now() where ip="+validateStr(ip);
			if(runUpdate(query) ==1) return true;
			
			query = "insert into comp_log (ip, day, page, acctid) values ("+validateStr(ip)+",now(),"+page+','+acctid+')';
			
			return runUpdate(query) == 1;
		}
		public virtual bool setPatActive(int acctid, bool active){
			string activestr = "1";
			if(!active) activestr = "0";
			string query = "update patients set active=" + activestr + ", last_update=now() where acctid=" + acctid;
			return runUpdate(query) == 1;
		}
		
		/// <summary>
		/// Sorts the passed list in place before copying it to an array.
		/// </summary>
		private string[] sortMan(ArrayList al){
			al.Sort();
			return (string[])al.ToArray(Type.GetType("System.String"));
		}
		/// <summary>
		/// Adds pat_bal and ins_bal over trans_data rows of type 0 or 2 and trans_pay rows of type
		/// below 1000, all on non-voided invoices, then passes both totals to updatePatBalance.
		/// Charges 500/300 with payments -200/-300 give patBal 300 and insBal 0.
		/// </summary>
		public virtual bool updateBalances(int acctid, bool payment){
			string query = "select t.pat_bal, t.ins_bal from trans_data as t, invoice as i where (t.type=0 " +
				"or t.type=2) and t.invoiceid=i.invoiceid and i.void_day is null and i.acctid=" + acctid ;
			MySqlDataReader dbr = runQuery(query);
			long patBal = 0;
			long insBal = 0;
			if(dbr != null && dbr.Read()){
				do{
					patBal += dbr.GetInt32(0);
					insBal += dbr.GetInt32(1);
				}while(dbr.Read());
			}
			// close is called whatever the outcome, including when dbr is null.
			close(dbr);
			
			query = "select t.pat_bal, t.ins_bal from trans_pay as t, invoice as i where t.type<1000 " +
				"and t.invoiceid=i.invoiceid and i.void_day is null and i.acctid=" + acctid ;
			dbr = runQuery(query);
			if(dbr != null && dbr.Read()){
				do{
					patBal += dbr.GetInt32(0);
					insBal += dbr.GetInt32(1);
				}while(dbr.Read());
			}
			close(dbr);
	
			return updatePatBalance(acctid, patBal, insBal, payment);
		}

	    }
}
