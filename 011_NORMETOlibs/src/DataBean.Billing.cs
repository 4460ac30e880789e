/*
 * Loads rows from a MySQL database into domain objects: billing codes, stored files, frame catalog
 * lists, comments, company and email settings, employees and their schedules, contact orders and
 * logs. Most methods build a SQL string, pass it to runQuery, and treat a null reader or an empty
 * first Read as "nothing found", returning null, an empty array or a default object. Otherwise
 * they map rows in a do/while Read loop, close the reader and convert an ArrayList into a typed
 * array. Row mappers such as getComment, getFile, getFrame and getDate read columns by position,
 * so each select list must keep their order. getConnection serializes access to the shared
 * connection field cons and reopens or replaces it.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Runtime.CompilerServices;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using NORMETO.CDate;
using Libraries1;

namespace normeto.libs
{
	public partial class DataBean
	{
		/// <summary>
		/// Returns a Bill object from the database with the supplied id. If
		/// there is an exception or no Entry with the supplied id, null is
		/// returned.
		/// </summary>
		/// <param name="billid">The id of the Bill object to retrieve.</param>
		/// <returns>A Bill object with the given id</returns>
		public virtual Billing getBill(string billid)
		{
			try
			{
				string sql = "select billid,procid,descr,t_type,t_group,time,taxable," +
					"rslip,xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags " +
					"from billing where billid=" + validateStr(billid);
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return null;
				}
				// The reader is already positioned on the first matching row when it is handed to
				// the row-mapping overload, so only that one row is used.
				Billing bill = getBill(dbrset);
				dbrset.Close();
				return bill;
			}
			catch(Exception ex1){}
			return null;
		}

		/// <summary>
		/// Chooses the employee id in three steps. It takes the newest mcs row by
		/// medical_record_date, then mr_start_time. If there is none, it uses any non-deleted
		/// appointment matching now(). If the mcs row is not from today, an appointment whose
		/// employee xml contains &lt;d&gt;1&lt;/d&gt; is preferred over the mcs employee. The
		/// result is 0 only when neither table yields a row.
		/// </summary>
		public virtual int getBillLastEmpid(int acctid, DateTime today)
		{
			//get the person with the last touch
			string sql = "select empid,medical_record_date from mcs where acctid=" + acctid + 
				" order by medical_record_date desc, mr_start_time desc limit 1";
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);

				//maybe there is no mcs today so lets check appts for the one checked in
				sql = "select empid from appts where acctid=" + acctid + 
					" and mdate = now() and deleted=0";
				dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);	//whee doctor didn't see this patient
					return 0;
				}
				// The appointment query has no ordering, so with several matching rows the first
				// one returned decides.
				int apptempid = dbrset.GetInt32(0);
				dbrset.Close();
				return apptempid;
			}
			int empid = dbrset.GetInt32(0);
			DateTime? date = getDate(dbrset.GetMySqlDateTime(1));
			dbrset.Close();

			// The dates are compared by their string forms, so today must format exactly like the
			// value getDate builds, including the time part. A null date formats as an empty
			// string and never matches.
			if(!date.ToString().Equals(today.ToString()))
			{
				//this is not today.. lets check to see if the person there checked in today
				//is a doctor
				sql = "select a.empid from appts as a, employees as e where a.acctid=" + acctid + 
					" and a.mdate = now() and a.empid=e.empid and a.deleted=0 and e.xml like '%<d>1</d>%'";
				dbrset = runQuery(sql);
				if(dbrset == null || !dbrset.Read())
				{
					close(dbrset);	//whee it is not a doctor they came to visit
					// If there is no qualifying appointment today, the older mcs employee is kept.
					return empid;
				}
				int apptempid2 = dbrset.GetInt32(0);
				dbrset.Close();
				return apptempid2;
			}
			return empid;
		}
        
		/// <summary>
		/// Similar to the getBill(id) method except that it doesn't require an id.
		/// </summary>
		public virtual Billing[] getBills()
		{
			try
			{
				string sql = "select billid,procid,descr,t_type,t_group,time,taxable,rslip," + 
					"xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags " +
					"from billing order by billid asc";
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new Billing[0];
				}
				ArrayList lbills = new ArrayList();
				do
				{
					lbills.Add(getBill(dbrset));
				}while(dbrset.Read());
				dbrset.Close();
				// ToArray with an element type builds a real Billing[], so the cast works.
				// Type.GetType with a name that is not assembly-qualified searches only the
				// calling assembly and the core library. If the lookup returned null, ToArray
				// would throw, and the catch would turn that into an empty array.
				return (Billing[])lbills.ToArray(Type.GetType("normeto.libs.Billing"));
			}
			catch(Exception ex5){}
			return new Billing[0];
		}

		/// <summary>
		/// The billname value is placed directly into the SQL as a column of billing, and rows are
		/// kept only where that column is 1. Rows are also limited to transaction types other than
		/// 1 and 3, invoices that are not voided, and invoice days within d1..d2 inclusive.
		/// getContactTrans passes "misc".
		/// </summary>
		private Trans[] getBlankTrans(DateTime? d1, DateTime? d2, string billname)
		{
			string sql = "select t.transid,t.invoiceid,t.pat_bal,t.ins_bal, t.insid,t.bc,t.optiid,t.xml,t.type," +
				"i.day,i.acctid from trans_data as t, billing as b, invoice as i where t.bc=b.billid and b." + 
				billname + "=1 and i.invoiceid=t.invoiceid and t.type!=1" +
				" and t.type!=3 and i.void_day is null" + 
				" and i.day>=" + NORMETO.CDate.CDate.validateDate(d1) + " and i.day<=" + NORMETO.CDate.CDate.validateDate(d2);
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new Trans[0];
			}
			ArrayList al = new ArrayList();
			do
			{
				// getTransData maps columns 0 to 8 in the order selected. The invoice day and
				// account in columns 9 and 10 come from the joined invoice row and are set here.
				Trans t = getTransData(dbrset);
				t.invoicedt = getDate(dbrset.GetMySqlDateTime(9));
				t.acctid = dbrset.GetInt32(10);
				al.Add(t);
			}while(dbrset.Read());
			
			dbrset.Close();
			return (Trans[])al.ToArray(Type.GetType("normeto.libs.Trans"));
		}
		public static char getBool(bool val)
		{
			return (val) ? '1' : '0';
		}

		/// <summary>
		/// Returns the byte[] data stored in the blob in <code>dr</code>
		/// at column <code>colnum</code>
		/// </summary>
		/// <param name="dr">The DataReader that has readied a row for the column</param>
		/// <param name="colnum">The column number of the column desired</param>
		/// <returns>The blob data at that column if there was no error</returns>
		public virtual byte[] getBlob(MySqlDataReader dr, int colnum)
		{
			try
			{
				// A NULL column gives an empty array, not null, so callers can always read Length.
				if (dr[colnum] == DBNull.Value)
				return new byte[0];
				// Text columns come back as strings, so they are encoded as UTF-8; for example
				// "ab" becomes two bytes, 0x61 and 0x62. Any other type is cast to byte[], and a
				// failing cast falls into the catch and returns an empty array.
				if(String.Equals(dr.GetDataTypeName(colnum), "text"))
					return Encoding.UTF8.GetBytes(dr.GetString(colnum));
				return (byte[])dr[colnum];
			}
			catch(Exception ex6){}
			return new byte[0];
		}
        
		/// <summary>
		/// Returns the stored data of the file with the given id.
		/// </summary>
		public virtual byte[] getNORMETOFile(int fid)
		{
			// Callers see two different empty results: an empty array when no row has that fid,
			// and null when an exception occurs.
			try
			{
				string sql = "select data from normeto_file_data where fid=" + fid;
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new byte[0];
				}
				byte[] data = getBlob(dbrset, 0);
				dbrset.Close();
				return data;
			}
			catch(Exception ex6){}
			return null;
		}
        
		/// <summary>
		/// This is used to get a list of the available RennoZa objects.
		/// </summary>
		public virtual File[] getNORMETOFiles()
		{
			try
			{
				// select * depends on the normeto_file columns being ordered as getFile reads
				// them: fid, acctid, userid, type, description, day.
				string sql = "select * from normeto_file";
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new File[0];
				}
				ArrayList al = new ArrayList();
				do
				{
					al.Add(getFile(dbrset));
				}while(dbrset.Read());
				dbrset.Close();
				return (File[])al.ToArray(Type.GetType("normeto.libs.File"));
			}
			catch(Exception ex){}
			// As in getNORMETOFile, an exception returns null, while a table with no rows returns
			// an empty array.
			return null;
		}

		public virtual string[] getCollectionFromUPCCD(string man, bool includeAll)
		{
			try
			{
				// group by returns each collection of the manufacturer only once.
				string sql = "select collection from frameupccd where man=" + validateStr(man) + " group by collection";
 
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new string[0];
				}
                
				ArrayList collections = new ArrayList();
				// The "<ALL>" entry is added first, and only when at least one row exists. The
				// frame color and eye lookups treat that same text as "no filter".
				if(includeAll)
					collections.Add("<ALL>");
				do
				{
					collections.Add(dbrset.GetString(0));
				}while(dbrset.Read());
				dbrset.Close();

				return (string[])collections.ToArray(Type.GetType("System.String"));
			}
			catch(Exception ex2){}
			return new string[0];
		}

		/// <summary>
		/// The reader must be positioned on a row whose columns are acctid, commentid, day,
		/// comment, type and xml, in that order, as both getComments queries select them.
		/// </summary>
		public virtual Comment getComment(MySqlDataReader dr)
		{
			int acctid = dr.GetInt32(0);
			int commentid = dr.GetInt32(1);
			DateTime? day = getDate(dr.GetMySqlDateTime(2));
			String scomment = dr.GetString(3);
			char type = dr.GetChar(4);
			return new Comment(commentid, acctid, day, scomment, type, dr.GetString(5));
		}

		public virtual Comment[] getComments(int acctid, char[] types)
		{
			// Builds one OR term per type. For example, types {'A','B'} produce "and (type='A' or
			// type='B')". Callers must pass at least one type; with none, the parentheses are left
			// empty.
			string sql = "select acctid, commentid, day, comment, type, xml from comments where acctid=" + acctid + " and (";
			for(int x=0; x<types.Length; x++)
			{
				if(x!=0)
					sql += " or ";
				sql += "type='" + types[x] + "'";
			}
			// Newest comments come first, ordered by descending commentid.
			sql += ") order by commentid desc";
			
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new Comment[0];
			}
			ArrayList al = new ArrayList();
			do
			{
				al.Add(getComment(dbrset));
			}while(dbrset.Read());
			dbrset.Close();
			return (Comment[])al.ToArray(Type.GetType("normeto.libs.Comment"));
		}

		public virtual Comment[] getComments(int acctid, char type)
		{
			// This is the single-type form of the query above; it produces the same columns and
			// order.
			string sql = "select acctid, commentid, day, comment, type, xml from comments where acctid=" + acctid + 
				" and type='" + type + "' order by commentid desc";
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new Comment[0];
			}
			ArrayList al = new ArrayList();
			do
			{
				al.Add(getComment(dbrset));
			}while(dbrset.Read());
			dbrset.Close();
			return (Comment[])al.ToArray(Type.GetType("normeto.libs.Comment"));
        
		}

		/// <summary>
		/// Only the first company row is read. There are two fallbacks: a missing row and an
		/// exception. They produce the same placeholder company, except that the exception case
		/// leaves both password arguments empty.
		/// </summary>
		public virtual Company getComp()
		{
			try
			{
				string sql = "select comp_name, address, phone, password, logo, taxid, medgroup," +
					"mpassword,over_disc,stax2,regemp,limemp,mastemp,log,security,hcfa_zero,xml " + 
					"from company";
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new Company("Company Not Found", "", "", "Test1234", "",
						null, "", "Test1234", 20, 0, "", "", "", 1, 0, true, false, false, null);
				}
				string compname = dbrset.GetString(0);
				string address = dbrset.GetString(1);
				string phone = dbrset.GetString(2);
				string passwd = dbrset.GetString(3);
				byte[] blob = getBlob(dbrset, 4);
				string taxid = dbrset.GetString(5);
				string med = dbrset.GetString(6);
				string mpasswd = dbrset.GetString(7);
				int overdisc = dbrset.GetInt32(8);
				int stax2 = dbrset.GetInt32(9);
				string regemp = dbrset.GetString(10);
				string limemp = dbrset.GetString(11);
				string mastemp = dbrset.GetString(12);
				int log = dbrset.GetInt16(13);
				int security = dbrset.GetInt16(14);
				// Any nonzero value counts as true here, while several other flags in this class
				// count as true only when equal to 1.
				bool hcfa0 = (dbrset.GetInt16(15)!=0);
				string xml = dbrset.GetString(16);
				// The letters "a", "b" and "c" are element names looked up in the xml column by
				// the CNIcomponent helpers.
				bool invoiceValidate = CNIcomponent.getBoolFromXML(xml, "a");
				bool patValidate = CNIcomponent.getBoolFromXML(xml, "b");
				DateTime? lastSync = CNIcomponent.getDateFromXML(xml, "c");
				dbrset.Close();
				return new Company(compname, address, phone, passwd, taxid, blob,
					med, mpasswd, overdisc, stax2, regemp, limemp, mastemp, log, 
					security, hcfa0, invoiceValidate, patValidate, lastSync);
			}
			catch(Exception ex5){}
			return new Company("Company Not Found", "", "", "", "",
				null, "", "", 20, 0, "", "", "", 1, 0, true, false, false, null);
		}

		/// <summary>
		/// Reads only the first row and has no try block, so database errors reach the caller. Both
		/// share flags are true only when the stored value is exactly 1.
		/// </summary>
		public virtual RALNEDORUpdates getCPMU()
		{
			string sql = "select gartelixid,sharemr,sharepl,cversion, share_notes from cpmupdates";
			MySqlDataReader dbrset = runQuery(sql);
			if(dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return null;
			}
			int gartelixid = dbrset.GetInt32(0);
			bool sharemr = (dbrset.GetInt16(1)==1);
			bool sharepl = (dbrset.GetInt16(2)==1);
			string cversion = dbrset.GetString(3);
			string shareNotes = dbrset.GetString(4);
			dbrset.Close();
			return new RALNEDORUpdates(gartelixid, sharemr, sharepl, cversion, shareNotes);
		}

		#region database connection
		/// <summary>
		/// The Synchronized attribute locks on the instance for the whole call. lock(cons) keeps
		/// the object cons referred to on entry, so cons must be non-null before the first call. A
		/// closed connection is reopened; in any other state, including already open, it is
		/// replaced by a new connection.
		/// </summary>
		[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private MySqlConnection getConnection()
		{
			lock(cons)
			{
				try
				{
					try
					{
						if(cons != null && cons.State.Equals(ConnectionState.Closed))
						{
							cons.Open();
						}
						else
						{
							cons = new MySqlConnection(connectionString);
							cons.Open();
						}
					}
					catch(Exception ex1)
					{
						// On the first failure, ";Pooling=false" is appended once; the IndexOf
						// check stops it from being appended again on later calls. The connection
						// is then rebuilt and opened.
						if(connectionString.IndexOf("Pooling=false")==-1) //if no pooling yet..
							connectionString = connectionString + ";Pooling=false";
						cons = new MySqlConnection(connectionString);
						cons.Open();
					}
				}
				catch(Exception ex2){
    
					// If the pooling retry also fails, up to two more plain attempts follow. When
					// every attempt fails, the last connection assigned is returned even though it
					// did not open.
					try
					{
						cons = new MySqlConnection(connectionString);
						cons.Open();
					}
					catch(Exception ex4)
					{
						try
						{
							cons = new MySqlConnection(connectionString);
							cons.Open();
						}
						catch(Exception ex3){}
					}
				}
				return cons;
			}
		}

		#endregion

		public virtual Frame_Log[] getContactLog(DateTime? sday, DateTime? eday)
		{
			// Joins cl_log to contorders on account and order id, keeping log types 0 and 3 for
			// orders dated within sday..eday inclusive. Both getContactLog queries select the same
			// eight columns in the same order for getFrameLog.
			string sql = "select f.fpid,f.acctid,f.day,f.dtime,f.type,f.notes,f.empid,f.logid from contorders as fp, cl_log as f where " +
				"f.acctid=fp.acctid and f.fpid=fp.orderid and (f.type=3" + 
				" or f.type=0) and fp.orderdt>=" + NORMETO.CDate.CDate.validateDate(sday) + 
				" and fp.orderdt<=" + NORMETO.CDate.CDate.validateDate(eday);
			return getFrameLog(sql);
		}
        
		public virtual Frame_Log[] getContactLog(int fpid, int acctid)
		{
			string sql = "select fpid,acctid,day,dtime,type,notes,empid,logid from cl_log" +
				" where fpid=" + fpid + " and acctid=" + acctid + " order by day,dtime";
			return getFrameLog(sql);
		}
		public virtual Trans[] getContactTrans(DateTime? d1, DateTime? d2)
		{
			return getBlankTrans(d1, d2, "misc");
		}
		public virtual ContactOrder[] getContOrders(int acctid, DateTime? sdate, DateTime? edate, string status)
		{
			string sql = "select acctid, orderid, orderdt, duedt, xml, createdt,status,locid" + 
				" from contorders";
			// Only one filter is used, in this priority: a positive acctid (newest order first),
			// then both dates on createdt, then status, and otherwise every order. For example,
			// acctid 0 with only sdate set and status given filters by status.
			if(acctid>0)
				sql += " where acctid=" + acctid + " order by orderid desc";
			else if(sdate!=null&&edate!=null)
				sql += " where createdt>=" + NORMETO.CDate.CDate.validateDate(sdate) + " and createdt<=" + 
					NORMETO.CDate.CDate.validateDate(edate);
			else if(status!=null)
				sql += " where status=" + validateStr(status);
            
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new ContactOrder[0];
			}
			ArrayList fpo = new ArrayList();
			do
			{
				// acctid and status are reused as loop variables. The query has already been
				// built, so overwriting them does not change it.
				acctid		= dbrset.GetInt32(0);
				int orderid	= dbrset.GetInt32(1);
				DateTime? orderdt	= getDate(dbrset.GetMySqlDateTime(2));
				DateTime? duedt		= getDate(dbrset.GetMySqlDateTime(3));
				String xml		= dbrset.GetString(4);
				DateTime? createdt	= getDate(dbrset.GetMySqlDateTime(5));
				status			= dbrset.GetString(6);
				int locid		= dbrset.GetInt32(7);
				fpo.Add(new ContactOrder(acctid, orderid, orderdt, duedt, xml, createdt,status,locid));
			}while(dbrset.Read());
			dbrset.Close();
			return (ContactOrder[])fpo.ToArray(Type.GetType("normeto.libs.ContactOrder"));
		}

		/// <summary>
		/// Takes the time from the database server's now(), not from the local clock. The value is
		/// reformatted and passed through CTime.valueOf before its time of day is returned.
		/// </summary>
		public virtual TimeSpan? getCurrentTime()
		{
			MySqlDataReader dbrset = runQuery("select now()");
			if(dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return null;
			}
			MySqlDateTime md = dbrset.GetMySqlDateTime(0);
			dbrset.Close();

			DateTime dt = md.GetDateTime();
			dt = CTime.valueOf(dt.ToString("yyyy-MM-dd HH:mm:ss.000000000"));

			return dt.TimeOfDay;
		}

		/// <summary>
		/// Builds an unpadded year-month-day string; for example, month 3 and day 7 appear as "3"
		/// and "7". The time part is dropped. Both SQL NULL and a value that CDate.valueOf rejects
		/// give null.
		/// </summary>
		public virtual DateTime? getDate(MySqlDateTime dt)
		{
			if (!dt.IsNull)
			{
				try
				{
					return CDate.valueOf(dt.Year + "-" + dt.Month + '-' + dt.Day);
				}
				catch(Exception ex1){}
			}
			return null;
		}

		/// <summary>
		/// Lists active employees whose xml contains &lt;u&gt;1&lt;/u&gt; and who have an
		/// empschedday row on dt. The returned objects carry the dt that was passed in, not the
		/// stored day.
		/// </summary>
		public virtual EmpSchedDay[] getDayEmpSched(DateTime? dt)
		{
			string sql = "select e.empid,e.xml, e.locid from empschedday as e, employees as emp where emp.active=1 and e.day=" +
				NORMETO.CDate.CDate.validateDate(dt) + " and emp.xml like '%<u>1</u>%' and emp.empid=e.empid";
			MySqlDataReader dbrset = runQuery(sql);
			if(dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new EmpSchedDay[0];
			}
			ArrayList al = new ArrayList();
			do
			{
				al.Add(new EmpSchedDay(dbrset.GetInt32(0), dt, dbrset.GetString(1),dbrset.GetInt32(2)));
			}while(dbrset.Read());
			dbrset.Close();
			return (EmpSchedDay[])al.ToArray(Type.GetType("normeto.libs.EmpSchedDay"));
		}
		
		public virtual DateTime[] getDayEmpSched(int empid, DateTime dt, bool add)
		{
			// The LIKE pattern is the text Strings.DoSubString returns for dt.ToString() with 0
			// and 8, followed by %. It therefore depends on the culture's date format.
			string dt2 = Strings.DoSubString(dt.ToString(),0,8)+'%';
			string nots = "";
			// With add true, only days whose xml is not null are returned; otherwise only days
			// whose xml is null.
			if(add)
				nots = "not";
            
			string sql = "select day from empschedday where (xml is " + nots + " null) and day like '" + dt2 + 
				"' and empid=" + empid;
			MySqlDataReader dbrset = runQuery(sql);

			if (dbrset == null || !dbrset.Read()) 
			{ 
				close(dbrset);
				return new DateTime[0]; 
			}
			ArrayList datearray = new ArrayList();
			do
			{
				datearray.Add(getDate(dbrset.GetMySqlDateTime(0)));
			}while(dbrset.Read());

			dbrset.Close();
			DateTime[] temp = new DateTime[datearray.Count];
			for(int x=0; x<temp.Length; x++)
				temp[x] = (DateTime)datearray[x];
			return temp;
		}
        
		public virtual EmpSchedDay[] getDayEmpScheds(int empid, DateTime? dt, DateTime? dt2)
		{
			string sql = "select empid,day,xml,locid from empschedday where empid=" + empid +
				" and day>=" + NORMETO.CDate.CDate.validateDate(dt)+ " and day<=" + NORMETO.CDate.CDate.validateDate(dt2);
			MySqlDataReader dbrset = runQuery(sql);
			if(dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new EmpSchedDay[0];
			}
			ArrayList al = new ArrayList();
			do
			{
				// Unlike the other readers here, the day is converted through its string form with
				// Convert.ToDateTime rather than through getDate.
				al.Add(new EmpSchedDay(dbrset.GetInt32(0), Convert.ToDateTime(dbrset.GetMySqlDateTime(1).ToString()), dbrset.GetString(2),dbrset.GetInt32(3)));
			}while(dbrset.Read());
			dbrset.Close();
			return (EmpSchedDay[])al.ToArray(Type.GetType("normeto.libs.EmpSchedDay"));
		}

		/// <summary>
		/// Returns a DiagCode object from the database with the supplied code. If
		/// there is an exception or no Entry with the supplied code, null is
		/// returned.
		/// </summary>
		/// <param name="code">The diag_code.code of the DiagCode object to retrieve.</param>
		/// <returns>A DiagCode object with the given code</returns>
		public virtual DiagCode getDiagCode(string code)
		{
			string sql = "select code,diag,search,rslip,xml from diag_code where code=" + 
				validateStr(code);
            
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return null;
			}
			// Each flag is true only when the stored value is exactly 1.
			DiagCode dcode = new DiagCode(dbrset.GetString(0), dbrset.GetString(1),
				(dbrset.GetInt16(2)==1), (dbrset.GetInt16(3)==1), dbrset.GetString(4));
			dbrset.Close();
			return dcode;
		}

		public virtual Dvi[] getDVI()
		{
			string sql = "select manid,xml from dvi";
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return new Dvi[0];
			}
			ArrayList dvis = new ArrayList();
			do
			{
				dvis.Add(new Dvi(dbrset.GetInt32(0), dbrset.GetString(1)));
			}while(dbrset.Read());
			dbrset.Close();
			return (Dvi[])dvis.ToArray(Type.GetType("normeto.libs.Dvi"));
		}
        
		public virtual Dvi getDVI(int manid)
		{
			string sql = "select xml from dvi where manid=" + manid;
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				return null;
			}
			Dvi dvi = new Dvi(manid, dbrset.GetString(0));
			dbrset.Close();
			return dvi;
		}

		public virtual Email getEmailSettings()
		{
			string sql = "select server,auth,username,password from email";
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				// When no email row exists, a blank settings object is returned instead of null.
				return new Email("", false, "", "");
			}
			Email temail = new Email(dbrset.GetString(0),(dbrset.GetInt16(1)==1),
				dbrset.GetString(2), dbrset.GetString(3));
			dbrset.Close();
			return temail;
		}

		public virtual Employee getEmployee(int empid)
		{
			string sql = "select xml,active from employees where empid=" + empid;
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				// A missing employee gives an empty Employee rather than null.
				return new Employee();
			}
			string xml = dbrset.GetString(0);
			bool active = (dbrset.GetInt16(1) == 1);
			dbrset.Close();
			return new Employee(empid, xml, active);
		}

		public virtual byte[] getEmployeeSig(int empid)
		{
			string sql = "select signature from employees where empid=" + empid;
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset == null || !dbrset.Read())
			{
				close(dbrset);
				// A missing employee gives null, while an employee with a NULL signature gives an
				// empty array from getBlob.
				return null;
			}
			byte[] blob = getBlob(dbrset, 0);
			dbrset.Close();
			return blob;
		}

		public virtual EmpSched getEmpSched(DateTime? dt, int empid)
		{
			// A null dt falls back to DateTime.MinValue, which gives "1-1-1". The query picks the
			// schedule that is newest on or before that day.
			string sdate = dt.GetValueOrDefault().Year + "-" + dt.GetValueOrDefault().Month + "-" + dt.GetValueOrDefault().Day;
			string sql = "select xml from empsched where empid=" + empid + " and day<='" + sdate + 
				"' order by day desc limit 1";
			return (EmpSched)EmpSched.readXML(getXMLfromRset(sql));
		}

		public virtual EmpSched[] getEmpScheds(DateTime? dt, bool getdeleted)
		{
			// Only employees whose sched flag is set are queried, and schedules that are null or
			// report isEmpty are skipped.
			Employee[] emps = getAllEmps(!getdeleted);
			ArrayList allemp = new ArrayList();
            
			for(int x=0; x<emps.Length; x++)
			{
				Employee emp = emps[x];
				if(emp.sched)
				{
					EmpSched es = getEmpSched(dt, emp.empid);
					if(es!=null && !es.isEmpty())
						allemp.Add(es);
				}
			}
			return (EmpSched[])allemp.ToArray(Type.GetType("normeto.libs.EmpSched"));
		}
        
		public virtual EmpSched[] getEmpScheds(int empid, DateTime? sdate, DateTime? edate)
		{
			ArrayList schedlist = new ArrayList();

			// The first element is the schedule in force at sdate and is added without a null
			// check. The schedules that start within sdate..edate follow, so a schedule dated
			// exactly sdate appears twice.
			EmpSched es = getEmpSched(sdate, empid);
			schedlist.Add(es);
            
			string sql = "select xml from empsched where empid=" + empid +
				" and day<=" + NORMETO.CDate.CDate.validateDate(edate) +
				" and day>=" + NORMETO.CDate.CDate.validateDate(sdate);
			MySqlDataReader dbrset = runQuery(sql);
			if (dbrset != null && dbrset.Read())
			{
				do
				{
					schedlist.Add(EmpSched.readXML(dbrset.GetString(0)));
				}while(dbrset.Read());
			}
            
			close(dbrset);
			return (EmpSched[])schedlist.ToArray(Type.GetType("normeto.libs.EmpSched"));
		}

		public virtual Schedule[] getExams(int acctid)
		{
			string sql = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid, signedout," +
				"yearout,deleted,eppointid,locid from appts where acctid=" + acctid +
				" and deleted=0 order by mdate,mtime";
			return getScheds(sql);
		}

		public virtual string getExpr(string text)
		{
			// The caller's text is used as the whole select expression; for example, "now()" runs
			// "select now()". The first column is returned through getXMLfromRset.
			string sql = "select " + text;
			return getXMLfromRset(sql);
		}

		public virtual File getFile(MySqlDataReader dr)
		{
			int fid = dr.GetInt32(0);
			int acctid = dr.GetInt32(1);
			int userid = dr.GetInt32(2);
			string type = dr.GetString(3);
			string desc = dr.GetString(4);
			DateTime? day = getDate(dr.GetMySqlDateTime(5));
			return new File(fid, acctid, userid, type, desc, day);
		}

		public virtual Frame getFrame(MySqlDataReader dr)
		{
			int cniframeid = dr.GetInt32(0);
			int quantity = dr.GetInt32(1);
			long upc = dr.GetInt64(2);
			string xml = dr.GetString(3);
			return new Frame(cniframeid, quantity, upc, xml);
		}

		public virtual Frame getFrame(long upc)
		{
			try
			{
				string sql = "select cniframeid, quantity, upc, xml from cniframes where upc=" + upc;
				MySqlDataReader dbrset = runQuery(sql);
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					// A UPC that is not in cniframes is looked up with getFrameFromUPCCD, and its
					// result, which may be null, is returned.
					Frame frms = getFrameFromUPCCD(upc);
					if(frms != null)
						return frms;
					return null;
				}
				Frame frame = getFrame(dbrset);
				dbrset.Close();
				return frame;
			}
			catch(Exception ex4){}
			return null;
		}

		public virtual string[] getFrameColorFromUPCCD(string man, string collection, string name)
		{
			try
			{
				string sql = "select color from frameupccd where man=" + validateStr(man);
				// Passing "<ALL>" for collection or name drops that condition. For example,
				// collection "<ALL>" with a style name filters by manufacturer and style only, and
				// each color is listed once.
				if(!String.Equals(collection,"<ALL>"))
					sql += " and collection=" + validateStr(collection);
				if(!String.Equals(name,"<ALL>"))
					sql += " and style=" + validateStr(name);
				sql += " group by color";
				MySqlDataReader dbrset = runQuery(sql);
				ArrayList colors = new ArrayList();
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new string[0];
				}
				do
				{
					colors.Add(dbrset.GetString(0));
				}while(dbrset.Read());
				dbrset.Close();

				return (string[])colors.ToArray(Type.GetType("System.String"));
			}
			catch(Exception ex3){}
			return new string[0];
		}

		public virtual string[] getFrameEyeFromUPCCD(string man, string collection, string name, string color)
		{
			try
			{
				string sql = "select eye from frameupccd where man=" + validateStr(man);
				// This follows the same "<ALL>" rule as the color lookup, with color as an extra
				// optional filter; each eye value is listed once.
				if(!String.Equals(collection,"<ALL>"))
					sql += " and collection=" + validateStr(collection);
				if(!String.Equals(name,"<ALL>"))
					sql += " and style=" + validateStr(name);
				if(!String.Equals(color,"<ALL>"))
					sql += " and color=" + validateStr(color);
				sql += " group by eye";
				MySqlDataReader dbrset = runQuery(sql);
				ArrayList eyes = new ArrayList();
				if (dbrset == null || !dbrset.Read())
				{
					close(dbrset);
					return new string[0];
				}
				do
				{
					eyes.Add(dbrset.GetString(0));
				}while(dbrset.Read());
				dbrset.Close();

				return (string[])eyes.ToArray(Type.GetType("System.String"));
			}
			catch(Exception ex4){}
			return new string[0];
		}
	}
}
