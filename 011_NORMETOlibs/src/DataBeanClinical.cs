/*
 * Reads frame catalogue entries, frame and inventory logs, frame pages, claim form data and print
 * records, insurance records and balances, invoices, lab lists and exam dates from MySQL, and
 * turns each result into the program's data objects. Each public method builds its SQL text, runs
 * it through runQuery, and reads the reader only after one successful Read. A missing reader or an
 * empty result is turned into null, zero, an empty string or an empty array, depending on the
 * method. Row mapping is shared by the private helpers getFrameUPC, getFrameLog and getInvoice,
 * and each one relies on a fixed column order in the select lists that call it.
 */
using System;
using System.Text;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using System.Collections;
using normeto.libs;
using NORMETO.CDate;
using Libraries1;
namespace normeto.libs
{
	public partial class DataBean {
		/// <summary>
		/// Looks up a single catalogue frame by matching the number against either the fpcid or the
		/// upc column, and maps only the first row returned. Any exception thrown while querying or
		/// mapping is swallowed, and the method then returns null, the same result as a miss.
		/// </summary>
		public virtual Frame getFrameFromUPCCD(long upc) {
			MySqlDataReader dr;
			try{
				string query = "select upc, fpcid, man, collection, style, color, material,pg,eye, dbl,tmpls, a, b, ed, fcwprice,lcolor,bridge,edangle,circ,gender,age,rt,fshape,country,mansku,year " +
						"from frameupccd where fpcid=" + upc + " or upc=" + upc;

				dr = runQuery(query);
				if(dr == null || !dr.Read()){
					close(dr);
					return null;
				}

				Frame fra = getFrameUPC(dr);

				dr.Close();

				return fra;
			}catch(Exception){}

			return null;

		}

		/// <summary>
		/// Any of coll, nam and colo set to the literal "&lt;ALL&gt;" drops that filter, while man
		/// and eye are always filtered. For example, coll "&lt;ALL&gt;", nam "X" and colo
		/// "&lt;ALL&gt;" give "where man=… and style=… and eye=…", and only the first matching row
		/// is mapped.
		/// </summary>
		public virtual Frame getFrameFromUPCCD(string man,string coll,string nam,string colo,string eye) {
			MySqlDataReader dr;
			string query = "select upc, fpcid, man, collection, style, color, material,pg,eye, dbl,tmpls, a, b, ed, fcwprice,lcolor,bridge,edangle,circ,gender,age,rt,fshape,country,mansku,year " +
				"from frameupccd where man=" + validateStr(man);
			if (!string.Equals(coll,"<ALL>"))query += " and collection=" + validateStr(coll);
			if (!string.Equals(nam,"<ALL>"))query += 	" and style=" + validateStr(nam);
			if (!string.Equals(colo,"<ALL>"))query += " and color=" + validateStr(colo);
			query += " and eye=" + validateStr(eye);

			dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			Frame fra = getFrameUPC(dr);

			dr.Close();

			return fra;
		}

		/// <summary>
		/// Shared mapper for the frame and inventory log queries, which must select exactly these
		/// eight columns in this order: fpid, acctid, day, dtime, type, notes, empid, logid. dtime
		/// is read as a string and passed to getTime. When there are no rows, the result is an
		/// empty array, never null.
		/// </summary>
		private Frame_Log[] getFrameLog(String query) {
			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new Frame_Log[0];
			}

			ArrayList tmp = new ArrayList();

			// A do/while is used because the first row has already been consumed by the Read in
			// the guard above.
			do{
				tmp.Add(new Frame_Log(
					dr.GetInt32(0),
					dr.GetInt32(1),
					getDate(dr.GetMySqlDateTime(2)),
					getTime(dr.GetString(3)),
					dr.GetInt16(4),
					dr.GetString(5),
					dr.GetInt32(6),
					dr.GetInt32(7)));
			}while(dr.Read());

			dr.Close();

			return (Frame_Log[])tmp.ToArray(System.Type.GetType("normeto.libs.Frame_Log"));
		}

		/// <summary>
		/// Only log entries of type 3 or 0 are returned, and the date range is applied to the
		/// joined frame page's day, not to the log entry's own day.
		/// </summary>
		public virtual Frame_Log[] getFrameLog(DateTime? sday,DateTime? eday) {
			string query = "select f.fpid,f.acctid,f.day,f.dtime,f.type,f.notes,f.empid,f.logid from framepage as fp, fp_log as f " +
					"where f.acctid=fp.acctid and f.fpid=fp.fpid and (f.type=3 or f.type=0) and fp.day>=" + NORMETO.CDate.CDate.validateDate(sday) +
					" and fp.day<=" + NORMETO.CDate.CDate.validateDate(eday);

			return getFrameLog(query);
		}

		/// <summary>
		/// Returns the full history of one frame page, oldest first, ordered by day and then by
		/// time.
		/// </summary>
		public virtual Frame_Log[] getFrameLog(int fpid,int acctid) {
			string query = "select fpid,acctid,day,dtime,type,notes,empid,logid from fp_log where fpid=" + fpid + " and acctid=" + acctid + " order by day,dtime";

			return getFrameLog(query);
		}

		/// <summary>
		/// "group by style" yields each style once. The "&lt;ALL&gt;" entry is put first only when
		/// at least one style is found, so an empty result stays empty even when includeAll is
		/// true, and so does any exception.
		/// </summary>
		public virtual string[] getFrameNameFromUPCCD(string man,string collection,bool includeAll) {
			try{
				string query = "select style from frameupccd where man=" + validateStr(man);
				if (!string.Equals(collection,"<ALL>")) query += " and collection=" + validateStr(collection);
				query += " group by style";

				MySqlDataReader dr = runQuery(query);
				if(dr == null || !dr.Read()){
					close(dr);
					return new String[0];
				}
				ArrayList tmp = new ArrayList();
				if (includeAll) tmp.Add("<ALL>");
				do{
					tmp.Add(dr.GetString(0));
				}while(dr.Read());
				dr.Close();
				return (String[])tmp.ToArray(System.Type.GetType("System.String"));
			}catch(Exception){}

			return new String[0];
		}

		/// <summary>
		/// Exactly one filter is used, chosen in this priority order: a non-zero acctid, then both
		/// dates present, then a status, then the visionweb flag. If none apply, every frame page
		/// is returned. Only the acctid branch sorts its rows, by day and then fpid.
		/// </summary>
		public virtual FramePageData[] getFramesPage(int acctid,DateTime? sdate,DateTime? edate,String status,bool visionweb) {
			String query =
				"select acctid,fpid,day,xml,dday,status,expected,locid from framepage";
			if (acctid!=0) query += " where acctid="+acctid+" order by day asc,fpid asc;";
			else if (sdate != null && edate != null) query += " where day>=" + NORMETO.CDate.CDate.validateDate(sdate) + " and day<=" + NORMETO.CDate.CDate.validateDate(edate);
			else if (status != null)query += " where status=" + validateStr(status);
			else if (visionweb) query += " where dday is null and xml like '<H>%'";
			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new FramePageData[0];
			}
			ArrayList tmp = new ArrayList();

			do{
				// The acctid and status parameters are reused as per-row variables. This is
				// harmless because the query has already been built from them.
				acctid = dr.GetInt32(0);
				int fpid = dr.GetInt32(1);
				DateTime? day = getDate(dr.GetMySqlDateTime(2));
				String xml = dr.GetString(3);
				DateTime? dday = getDate(dr.GetMySqlDateTime(4));
				status = dr.GetString(5);
				DateTime? expected = getDate(dr.GetMySqlDateTime(6));
				int locid = dr.GetInt32(7);


				tmp.Add(new FramePageData(acctid,fpid,day,xml,dday,status,expected,locid));
			}while(dr.Read());
			dr.Close();
			return (FramePageData[])tmp.ToArray(System.Type.GetType("normeto.libs.FramePageData"));
		}

		/// <summary>
		/// Same as getFramesPage, except the date branch selects pages whose expected date falls in
		/// the range. Pages with no expected date are selected by their day instead. With a range
		/// of 1 to 10 March, a page with expected null and day 5 March is included, and so is a
		/// page expected on 3 March.
		/// </summary>
		public virtual FramePageData[] getFramesPageExpected(int acctid,DateTime? sdate,DateTime? edate,String status,bool visionweb) {
			String query =
				"select acctid,fpid,day,xml,dday,status,expected,locid from framepage";
			if (acctid!=0) query += " where acctid="+acctid+" order by day asc,fpid asc;";
			else if (sdate != null && edate != null) {
				query += " where expected>=" + NORMETO.CDate.CDate.validateDate(sdate) + " and expected<=" + NORMETO.CDate.CDate.validateDate(edate);
				query += " or (expected is null and day>=" + NORMETO.CDate.CDate.validateDate(sdate) + " and day<=" + NORMETO.CDate.CDate.validateDate(edate) +")";
			}else if (status != null) {
				query += " where status=" + validateStr(status);
			}else if (visionweb) {
				query += " where dday is null and xml like '<H>%'";
			}
			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new FramePageData[0];
			}
			ArrayList tmp = new ArrayList();

			do{
				acctid = dr.GetInt32(0);
				int fpid = dr.GetInt32(1);
				DateTime? day = getDate(dr.GetMySqlDateTime(2));
				String xml = dr.GetString(3);
				DateTime? dday = getDate(dr.GetMySqlDateTime(4));
				status = dr.GetString(5);
				DateTime? expected = getDate(dr.GetMySqlDateTime(6));
				int locid = dr.GetInt32(7);


				tmp.Add(new FramePageData(acctid,fpid,day,xml,dday,status,expected,locid));
			}while(dr.Read());
			dr.Close();
			return (FramePageData[])tmp.ToArray(System.Type.GetType("normeto.libs.FramePageData"));
		}

		/// <summary>
		/// Delegates to the shared getBlankTrans with the "frame" kind.
		/// </summary>
		public virtual Trans[] getFrameTrans(DateTime? d1,DateTime? d2) {
			return getBlankTrans(d1,d2,"frame");
		}

		/// <summary>
		/// Maps one frameupccd row that was selected with the 26-column list used by both
		/// getFrameFromUPCCD overloads. The upc value is preferred and fpcid is used only when upc
		/// is 0. For example, upc 0 and fpcid 12345 give 12345.
		/// </summary>
		private Frame getFrameUPC(MySqlDataReader dr){
			long fpcid = dr.GetInt64(0);
			if(fpcid==0)fpcid = dr.GetInt64(1);

			string man = dr.GetString(2);
			string collection = dr.GetString(3);
			string style = dr.GetString(4);
			string color = dr.GetString(5);
			string material = dr.GetString(6);
			string pg = dr.GetString(7);
			string eye = dr.GetString(8);
			string dbl = dr.GetString(9);
			string tmpls = dr.GetString(10);
			string a = dr.GetString(11);
			string b = dr.GetString(12);
			string ed = dr.GetString(13);
			// The price column is read as text and turned into a long by getLongFromFloat.
			long price = getLongFromFloat(dr.GetString(14));
			// Columns 15 to 25 are collected as labelled notes through addNotes, in this fixed
			// label order, and stored in the Frame's notes field.
			StringBuilder xml = new StringBuilder();
			addNotes(xml,"LensColor:",dr.GetString(15));
			addNotes(xml,"Bridge:",dr.GetString(16));
			addNotes(xml,"ED angle:",dr.GetString(17));
			addNotes(xml,"Circ:",dr.GetString(18));
			addNotes(xml,"Gender:",dr.GetString(19));
			addNotes(xml,"Age:",dr.GetString(20));
			addNotes(xml,"RT:",dr.GetString(21));
			addNotes(xml,"F Shape:",dr.GetString(22));
			addNotes(xml,"Country:",dr.GetString(23));
			addNotes(xml,"Man SKU:",dr.GetString(24));
			addNotes(xml,"Year:",dr.GetString(25));

			string notes = xml.ToString();
			// Notes longer than two characters are cut with DoSubString at offset 2 before the
			// Frame is built.
			if (Strings.DoLength(notes)>2)notes = Strings.DoSubString(notes,2);

			// Only the price and catalogue fields are filled in; every other numeric field of the
			// Frame is 0 and the last string is empty.
			return new Frame(0,0,0,price,0,fpcid,man,collection,style,color,material,pg,eye,dbl,tmpls,a,b,ed,notes,"");
		}

		/// <summary>
		/// The constant 1 in the select fills the last constructor slot, which the two-argument
		/// overload fills with the invoice's empid instead. The batch value becomes true only when
		/// it equals 1.
		/// </summary>
		public virtual HCFA_data[] getHCFA_data(int invoiceid) {
			string query = "select h.invoiceid, h.insid, h.day, h.xml, h.batch, 1 from hcfa_data as h where h.invoiceid=" + invoiceid;

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new HCFA_data[0];
			}

			ArrayList tmp = new ArrayList();
			do{
				tmp.Add(new HCFA_data(
					dr.GetInt32(0),
					dr.GetInt32(1),
					getDate(dr.GetMySqlDateTime(2)),
					dr.GetString(3),
					dr.GetInt16(4)==1,
					dr.GetInt32(5)));
			}while(dr.Read());

			dr.Close();

			return (HCFA_data[])tmp.ToArray(System.Type.GetType("normeto.libs.HCFA_data"));
		}

		/// <summary>
		/// The invoice table is joined only to supply empid. If the invoice row or the matching
		/// insid row is missing, no row comes back and the result is null.
		/// </summary>
		public virtual HCFA_data getHCFA_data(int invoiceid,int insid) {
			string query = "select h.invoiceid, h.insid, h.day, h.xml, h.batch, i.empid from hcfa_data as h, invoice as i where h.invoiceid=" + invoiceid +
				" and i.invoiceid =" + invoiceid + " and h.insid=" + insid;

				MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			HCFA_data data = new HCFA_data(
				dr.GetInt32(0),
				dr.GetInt32(1),
				getDate(dr.GetMySqlDateTime(2)),
				dr.GetString(3),
				dr.GetInt16(4)==1,
				dr.GetInt32(5));

			dr.Close();

			return data;
		}

		/// <summary>
		/// A non-zero invoiceid filters by invoice and insurer. A zero invoiceid switches to the d1
		/// to d2 day range, and insid is then ignored. Results are newest first in both cases.
		/// </summary>
		public virtual HCFA_print[] getHCFA_print(int invoiceid, int insid,DateTime? d1,DateTime? d2) {
			string query = "select invoiceid, insid, print_num, day, ptype, batchid, notes, acctid from hcfa_print where ";
			if (invoiceid!=0) query = query + " invoiceid=" + invoiceid + " and insid=" + insid;
			else query = query + " day>=" + NORMETO.CDate.CDate.validateDate(d1) + " and day<=" + NORMETO.CDate.CDate.validateDate(d2);
			query = query + " order by day desc";

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new HCFA_print[0];
			}

			ArrayList tmp = new ArrayList();

			do{
				int invid = dr.GetInt32(0);
				int inssid = dr.GetInt32(1);
				int print_num = dr.GetInt32(2);
				// The single day column supplies both the date part and the time part of the
				// record.
				MySqlDateTime sqlday=dr.GetMySqlDateTime(3);
				DateTime? day = getDate(sqlday);
				DateTime? time=getTime(sqlday);
				short ptype = dr.GetInt16(4);
				int batchid = dr.GetInt32(5);
				string notes = dr.GetString(6);
				int acctid = dr.GetInt32(7);

				tmp.Add(new HCFA_print(
					invid,
					inssid,
					print_num,
					day,
					time,
					ptype,
					batchid,
					notes,
					acctid));
			}while(dr.Read());

			dr.Close();

			// tmp[0] always exists at this point, because the guard above returns early when there
			// are no rows.
			return (HCFA_print[])tmp.ToArray(tmp[0].GetType());
		}

		/// <summary>
		/// Returns 0 when there is no reader or no row. Otherwise it returns the highest batchid
		/// stored in hcfa_print.
		/// </summary>
		public virtual int getHCFAmaxbatchid(){
			string cmd = "select max(batchid) from hcfa_print";
			MySqlDataReader dr = runQuery(cmd);
			if(dr == null || !dr.Read()){
				close(dr);
				return 0;
			}

			int id = dr.GetInt32(0);

			dr.Close();

			return id;
		}

		/// <summary>
		/// Reads every log_help row as an action, subaction and name triple, with no filter and no
		/// ordering.
		/// </summary>
		public virtual Help_Log[] getHelpLog() {
			string query = "select action,subaction,name from log_help";

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return new Help_Log[0];
			}

			ArrayList tmp = new ArrayList();

			do{
				tmp.Add(new Help_Log(
					dr.GetInt32(0),
					dr.GetInt32(1),
					dr.GetString(2)));
			}while(dr.Read());

			dr.Close();

			return (Help_Log[])tmp.ToArray(System.Type.GetType("normeto.libs.Help_Log"));
		}

		/// <summary>
		/// A missing fid gives an empty string rather than null, so callers cannot tell "absent"
		/// apart from "stored empty".
		/// </summary>
		public virtual string getINIdata(int fid) {
			string cmd = "select data from ini_files where fid=" + fid;

			MySqlDataReader dr = runQuery(cmd);
			if(dr == null || !dr.Read()){
				close(dr);
				return "";
			}

			string ret = dr.GetString(0);

			dr.Close();

			return ret;
		}

		/// <summary>
		/// A missing fid gives version 0.
		/// </summary>
		public virtual int getINIversion(int fid) {
			string cmd = "select version from ini_files where fid=" + fid;

			MySqlDataReader dr = runQuery(cmd);
			if(dr == null || !dr.Read()){
				close(dr);
				return 0;
			}

			int ret = dr.GetInt32(0);

			dr.Close();

			return ret;
		}

		public virtual Insurance getIns(int insid) {
			string query = "select insid,xml from insurance where insid=" + insid;

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			Insurance ins = new Insurance(dr.GetInt32(0),dr.GetString(1));

			dr.Close();

			return ins;
		}

		/// <summary>
		/// Finds the first insurance record whose XML contains the name wrapped in &lt;b&gt; tags.
		/// The name is embedded inside the LIKE pattern before validateStr is applied.
		/// </summary>
		public virtual Insurance getIns(string name) {
			string query = "select insid,xml from insurance where xml like " + validateStr("%<b>" + name + "</b>%");

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			Insurance ins = new Insurance(dr.GetInt32(0),dr.GetString(1));

			dr.Close();

			return ins;
		}

		/// <summary>
		/// Returns the stored ins_balance column of the patient record, or 0 when the patient is
		/// not found. This stored value is separate from the balance computed by getInsBalPatient.
		/// </summary>
		public virtual long getInsBalance(int acctid) {
			string query = "select ins_balance from patients where acctid=" + acctid;

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return 0;
			}

			long bal = dr.GetInt64(0);

			dr.Close();

			return bal;
		}

		/// <summary>
		/// Computes the balance by adding the ins_bal sums from trans_data rows of type 0 or 2 and
		/// from trans_pay rows of type below 999, counting only invoices that are not voided. Each
		/// sum is read as a double and truncated to a long. For example, 1500 and -200 give 1300.
		/// </summary>
		public virtual long getInsBalPatient(int acctid) {
			long bal = 0;

			string query = "select sum(t.ins_bal) from trans_data as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid " +
				"and i.void_day is null and (t.type=0 or t.type=2)";
			MySqlDataReader dr = runQuery(query);
			if(dr != null && dr.Read())bal += (long)dr.GetDouble(0);
			// close is called unconditionally, so the reader is released whether or not a row was
			// read, before the second query reuses dr.
			close(dr);

			query = "select sum(t.ins_bal) from trans_pay as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid " +
				"and i.void_day is null and t.type<999";
			dr = runQuery(query);
			if(dr != null && dr.Read())bal += (long)dr.GetDouble(0);
			close(dr);

			return bal;
		}

		/// <summary>
		/// Same two-table sum as the single-argument overload, restricted to one insurer through
		/// t.insid.
		/// </summary>
		public virtual long getInsBalPatient(int insid,int acctid) {
			long bal = 0;

			string query = "select sum(t.ins_bal) from trans_data as t, invoice as i where i.acctid=" + acctid + " " +
				"and i.invoiceid=t.invoiceid and t.insid=" + insid + " and i.void_day is null and (t.type=0 or t.type=2)";
			MySqlDataReader dr = runQuery(query);
			if(dr != null && dr.Read())bal += (long)dr.GetDouble(0);
			close(dr);

			query = "select sum(t.ins_bal) from trans_pay as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid " +
				"and t.insid=" + insid + " and i.void_day is null and t.type<999";
			dr = runQuery(query);
			if(dr != null && dr.Read())bal += (long)dr.GetDouble(0);
			close(dr);

			return bal;
		}

		/// <summary>
		/// Rows are sorted by fb ascending. If the first row has fb 2, slot 0 stays null and that
		/// photo goes into slot 1. Otherwise the first photo fills slot 0 and a second row, if
		/// present, fills slot 1. For example, rows fb 1 and fb 2 give [p1, p2], and a single fb 2
		/// row gives [null, p2]. No rows gives null.
		/// </summary>
		public virtual byte[][] getInsCard(int acctid,int index) {
			string query = "select photo,fb from pat_ins_card where acctid=" + acctid + " and id=" + index + " order by fb asc";

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			byte[][] ret = new byte[2][];

			byte[] photo = getBlob(dr,0);
			if(dr.GetInt32(1)==2){
				ret[0] = null;
				ret[1] = photo;
			}else{
				ret[0] = photo;
				if(dr.Read())ret[1] = getBlob(dr,0);
			}

			dr.Close();

			return ret;
		}

		/// <summary>
		/// Collects the insurer ids with a non-zero ins_bal on non-voided invoices, reading
		/// trans_data ids first and then trans_pay ids. Each query groups by insid, so ids are
		/// unique within a table.
		/// </summary>
		public virtual int[] getInsFromPat(int acctid) {
			ArrayList tmp = new ArrayList();

			string query = "select t.insid from trans_data as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid " +
				"and i.void_day is null and (t.type=0 or t.type=2) and t.ins_bal!=0 group by t.insid";
			MySqlDataReader dr = runQuery(query);
			if(dr != null && dr.Read())
				do{
					tmp.Add(dr.GetInt32(0));
				}while(dr.Read());
			close(dr);

			query = "select t.insid from trans_pay as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid " +
				"and t.ins_bal!=0 and i.void_day is null and t.type<999 group by t.insid";
			dr = runQuery(query);
			if(dr != null && dr.Read())
				do{
					// Despite its name, add becomes true when the id is already in the list, and
					// the id is then skipped. For example, trans_data ids 3 and 5 and trans_pay
					// ids 5 and 7 give [3, 5, 7].
					bool add=false;
					int id = dr.GetInt32(0);
					for (int i=0;i<tmp.Count;i++){
						if((int)tmp[i]==id)add=true;
					}
					if(!add)tmp.Add(id);
				}while(dr.Read());
			close(dr);

			int[] iret = new int[tmp.Count];
			for(int i=0;i<iret.Length;i++)iret[i] = (int)tmp[i];

			return iret;
		}

		/// <summary>
		/// Delegates to getXMLsfromRset with a query selecting the names from insight_files.
		/// </summary>
		public virtual string[] getInsightFiles() {
			string query = "select name from insight_files";

			return getXMLsfromRset(query);
		}

		/// <summary>
		/// Any exception during the query or the mapping is swallowed and gives an empty array.
		/// </summary>
		public virtual Insurance[] getInsurances() {
			string query;
			try{
				query = "select insid,xml from insurance";

				MySqlDataReader dr = runQuery(query);
				if(dr == null || !dr.Read()){
					close(dr);
					return new Insurance[0];
				}

				ArrayList tmp = new ArrayList();

				do{
					tmp.Add(new Insurance(dr.GetInt32(0),dr.GetString(1)));
				}while(dr.Read());

				dr.Close();

				return (Insurance[])tmp.ToArray(System.Type.GetType("normeto.libs.Insurance"));
			}catch(Exception){}

			return new Insurance[0];
		}

		/// <summary>
		/// Reuses the frame log mapper, so inv_log must expose the same eight columns in the same
		/// order as fp_log.
		/// </summary>
		public virtual Frame_Log[] getInvLog(int fpid,int acctid) {
			string query = "select fpid,acctid,day,dtime,type,notes,empid,logid from inv_log where fpid=" + fpid + " and acctid=" + acctid + " order by day,dtime";

			return getFrameLog(query);
		}

		/// <summary>
		/// Maps invoice columns by position: invoiceid, acctid, day, void_day, pat_bal, ins_bal,
		/// xml and empid. getInvoice(int) and getInvs use "select *", so they depend on the invoice
		/// table's own column order matching this list.
		/// </summary>
		private Invoice getInvoice(MySqlDataReader dr){
			int invoiceid = dr.GetInt32(0);
			int acctid = dr.GetInt32(1);
			DateTime? day = getDate(dr.GetMySqlDateTime(2));
			DateTime? void_day = getDate(dr.GetMySqlDateTime(3));
			long pbal = dr.GetInt64(4);
			long ibal = dr.GetInt64(5);
			string xml = dr.GetString(6);

			return new Invoice(invoiceid,acctid,day,void_day,pbal,ibal,xml,dr.GetInt32(7));
		}

		public virtual Invoice getInvoice(int invoiceid) {
			string query = "select * from invoice where invoiceid=" + invoiceid;

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			Invoice ret = getInvoice(dr);

			dr.Close();

			return ret;
		}

		/// <summary>
		/// Returns non-voided invoices of one account, newest first. When d is given, only days
		/// strictly after it are kept.
		/// </summary>
		public virtual Invoice[] getInvoices(int acctid,DateTime? d, bool add_trans) {
			string query;
			try{
				query = "select invoiceid, acctid, day, void_day, pat_bal, ins_bal, xml,	empid from invoice where acctid=" + acctid + " and void_day is null";
				if (d != null)query += " and day>" + NORMETO.CDate.CDate.validateDate(d);
				query += " order by day desc,invoiceid desc";

				MySqlDataReader dr = runQuery(query);
				if(dr == null || !dr.Read()){
					close(dr);
					return new Invoice[0];
				}

				ArrayList tmp = new ArrayList();

				do{
					tmp.Add(getInvoice(dr));
				}while(dr.Read());

				dr.Close();

				Invoice[] invs = (Invoice[])tmp.ToArray(System.Type.GetType("normeto.libs.Invoice"));
				// With add_trans, each invoice gets two further queries for its transactions and
				// payments, keyed by its invoice field.
				if (add_trans)
					for(int i=0;i<invs.Length;i++){
						invs[i].trans = getTransData(invs[i].invoice);
						invs[i].pays = getTransP(invs[i].invoice);
					}
				return invs;
			}catch(Exception){}

			return new Invoice[0];
		}

		/// <summary>
		/// Reads only the first invoice_view row. The footer is passed ahead of the header in the
		/// constructor call, so this argument order has to stay aligned with Invoice_View's
		/// parameters.
		/// </summary>
		public virtual Invoice_View getInvoiceView(){
			string query = "select left_box,right_box,header,footer,xml from invoice_view";

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			string left = dr.GetString(0);
			string right = dr.GetString(1);
			string head = dr.GetString(2);
			string footer = dr.GetString(3);
			string xml = dr.GetString(4);

			dr.Close();

			return new Invoice_View(left,right,footer,head,xml);
		}

		/// <summary>
		/// Returns null when the invoice is missing. Otherwise it attaches the transactions and
		/// payments the same way getInvoices does.
		/// </summary>
		public virtual Invoice getInvoiceWithTrans(int invoiceid) {
			Invoice inv = getInvoice(invoiceid);
			if(inv!=null){
				inv.trans = getTransData(invoiceid);
				inv.pays = getTransP(invoiceid);
			}
			return inv;
		}

		/// <summary>
		/// Returns non-voided invoices between the two dates. Any failure gives an empty array.
		/// </summary>
		public virtual Invoice[] getInvs(DateTime? dt1,DateTime? dt2) {
			string query;
			try{
				query = "select * from invoice where day>='" + dt1 + "' and day<='" + dt2 + "' and void_day is null";

				MySqlDataReader dr = runQuery(query);
				if(dr == null || !dr.Read()){
					close(dr);
					return new Invoice[0];
				}

				ArrayList invs = new ArrayList();

				do{
					invs.Add(getInvoice(dr));
				}while(dr.Read());

				dr.Close();

				return (Invoice[])invs.ToArray(System.Type.GetType("normeto.libs.Invoice"));
			}catch(Exception){}

			return new Invoice[0];
		}

		/// <summary>
		/// Returns an empty string when no lab matches. Otherwise the lab's XML is handed to
		/// Manufacturer.getContactNum.
		/// </summary>
		public virtual string getLabContactNum(string name) {
			string query = "select xml from cnilabs where name=" + validateStr(name);

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return "";
			}

			string ret = Manufacturer.getContactNum(dr.GetString(0));

			dr.Close();

			return ret;
		}

		/// <summary>
		/// The table name is quoted as a MySQL identifier, with any embedded backtick doubled.
		/// Column 0 must be an integer id and column 1 the name, so a row (4, "North") becomes
		/// "&lt;a&gt;North&lt;/a&gt;&lt;b&gt;4&lt;/b&gt;". Names come back in ascending order.
		/// </summary>
		public virtual string[] getLabVen(string table) {
			string query = "select * from `" + (table ?? "").Replace("`", "``") + "` order by name asc";
			MySqlDataReader dr = runQuery(query);

			try{
				ArrayList lvs = new ArrayList();

				if(dr != null && dr.Read()){
					do{
						lvs.Add("<a>" + dr.GetString(1) + "</a><b>" + dr.GetInt32(0) + "</b>");
					}while(dr.Read());
				}

				dr.Close();

				return (string[])lvs.ToArray(System.Type.GetType("System.String"));
			}catch(Exception){}

			close(dr);

			return new string[0];
		}

		/// <summary>
		/// Returns the day of the newest non-voided invoice that carries a billing code marked
		/// full_exam, or null if there is none.
		/// </summary>
		public virtual DateTime? getLastExam(int acctid) {
			string query = "select i.day from invoice as i, trans_data as t, billing as b where i.acctid=" + acctid + " and t.bc=b.billid and b.full_exam=1 " +
				"and i.invoiceid=t.invoiceid and i.void_day is null and (t.type=0 or t.type=2) order by i.day desc limit 1";

			MySqlDataReader dr = runQuery(query);
			if(dr == null || !dr.Read()){
				close(dr);
				return null;
			}

			DateTime? ret = getDate(dr.GetMySqlDateTime(0));

			dr.Close();

			return ret;
		}

		/// <summary>
		/// Returns one entry per account that has a full-exam billing, ordered by acctid. The guard
		/// checks only for a null reader, so the plain while loop performs the first Read itself.
		/// </summary>
		public virtual pcHelp[] getLastExams() {
			string query = "select i.acctid,i.day from invoice as i, trans_data as t, billing as b where t.bc=b.billid and b.full_exam=1 and i.invoiceid=t.invoiceid and i.void_day is null and (t.type=0 or t.type=2)"+
				"group by i.acctid order by i.acctid";

			MySqlDataReader dr = runQuery(query);

			if(dr == null){
				close(dr);
				return new pcHelp[0];
			}

			ArrayList tmp = new ArrayList();

			while(dr.Read()){
				tmp.Add(new pcHelp(dr.GetInt32(0),getDate(dr.GetMySqlDateTime(1))));
			}

			dr.Close();

			return (pcHelp[])tmp.ToArray(System.Type.GetType("normeto.libs.pcHelp"));
		}

		/// <summary>
		/// Returns the account's past, non-deleted appointments through getScheds, sorted by date
		/// descending and then by time ascending within a date.
		/// </summary>
		public virtual Schedule[] getLastExams(int acctid) {
			string query = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid, signedout,yearout,deleted,eppointid,locid from appts " +
				"where acctid=" + acctid + " and mdate<now() and deleted=0 order by mdate desc,mtime";

			return getScheds(query);
		}
	}
}
