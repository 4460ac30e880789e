/*
 * Serves as the single entry point through which a client program reaches its data. The
 * constructor finds a local settings file and lets a dbinfo.ini in the working directory override
 * the database credentials. It then opens a DataBean, and almost every public method forwards to
 * that DataBean, while web-side calls go to a CrystalBean that getCbean creates on first use. Many
 * write methods call addUserLog first, so the audit entry exists before the change runs and
 * whatever its outcome. Settings live both as key=value lines in the local file and as numbered
 * ini_files records in the database. When memory is on, getAllPats keeps an incrementally
 * refreshed patient list in pats, which several lookups search before querying.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using NORMETO.CDate;
using Libraries1;
using MySql.Data.MySqlClient;

namespace normeto.libs
{
    /// <summary>
    /// Each instance holds one DataBean connection in data. If the constructor stops before
    /// creating it, data stays null, and isConnected is the only method that tells that case apart.
    /// </summary>
    public class NORMETOAdmin
	{
        /// <summary>
        /// Created on the first getCbean call and reused afterwards; shareFiles calls getCbean
        /// before it touches this field directly, so the field is set by then.
        /// </summary>
        private CrystalBean cbean;
		public const int maxInsPossible = 10;
		/// <summary>
		/// Machine name, with a "-N" suffix added when several matching processes run; it is sent
		/// with every user log entry and keys findMain, setMain and removeCon.
		/// </summary>
		private string hostname;
		private string mpversion;

        /// <summary>
        /// Overwritten with a fresh database copy on every getComp call.
        /// </summary>
        public Company company;
		/// <summary>
		/// The employee whose id stamps every log entry; while it is null, entries are written with
		/// employee id 0.
		/// </summary>
		public Employee currentEmp=null;
		/// <summary>
		/// Stays null when no data source is found at construction, which is exactly what
		/// isConnected reports.
		/// </summary>
		private DataBean data=null;
		/// <summary>
		/// Set only when dbinfo.ini exists in the working directory at construction time.
		/// </summary>
		private string dbinfofile = null;
		public bool debug;
		/// <summary>
		/// Path of the local key=value settings file used by getIniValue(string) and setIniValue;
		/// chosen once in the constructor.
		/// </summary>
		private string inifile;
		/// <summary>
		/// Cutoff for incremental patient loads: null until the first full load in memory mode,
		/// then reset to the database's current time whenever getAllPats reaches its end.
		/// </summary>
		private TimeSpan? last_update;
		/// <summary>
		/// Minimum warning level that addUserLog writes; 0 switches logging off entirely.
		/// </summary>
		public int log_level = 1;
		/// <summary>
		/// When true, getAllPats fills and refreshes pats, and the patient name, birthday and phone
		/// lookups search that list first.
		/// </summary>
		public bool memory;
		/// <summary>
		/// Cached list of Pat objects, kept by getAllPats; it is only filled when memory is true.
		/// </summary>
		public ArrayList pats;
		/// <summary>
		/// Set to true only after the DataBean has been created.
		/// </summary>
		public bool started;
		/// <summary>
		/// Handed to the CrystalBean when getCbean creates it.
		/// </summary>
		public static string version;

		static NORMETOAdmin()
		{
			try
			{
				version = "2.7.0";
			}
			catch (Exception)
			{
			}
		}

		public NORMETOAdmin(string Database, string UserID, string Password) : this(Database, UserID, Password, null, null)
		{
		}

		/// <summary>
		/// Connects using the given credentials, which dbinfo.ini can override. A null DataSource
		/// is read from the settings file instead. mpversion is only stored.
		/// </summary>
		public NORMETOAdmin(string Database, string UserID, string Password, string DataSource, string mpversion)
		{
			// Every exception during setup is swallowed, so a failure leaves whatever fields were
			// already assigned; isConnected then reports whether data was created.
			try
			{
				this.mpversion = mpversion;
				// The settings file is searched for in the working directory first, then in a
				// fixed install folder, and finally in the system directory. In the system
				// directory an empty file is created when none exists, so later reads and writes
				// have a target.
				if (System.IO.File.Exists("insight.ini"))
				{
					this.inifile = "insight.ini";
				}
				else if (System.IO.File.Exists("c:\\program files\\gartelix\\insight.ini"))
				{
					this.inifile = "c:\\program files\\gartelix\\insight.ini";
				}
				else
				{
					string path = Environment.SystemDirectory;
					this.inifile = new StringBuilder().Append(path).Append("\\insight.ini").ToString();
					if (!System.IO.File.Exists(this.inifile))
					{
						System.IO.File.Create(this.inifile).Close();
					}
				}
				// Each key in dbinfo.ini that has a non-empty value replaces the matching
				// argument. Missing or empty keys keep what the caller passed. The same local
				// variable is reused for all three reads.
				if (System.IO.File.Exists(new StringBuilder().Append(Directory.GetCurrentDirectory()).Append("\\dbinfo.ini").ToString()))
				{
					this.dbinfofile = new StringBuilder().Append(Directory.GetCurrentDirectory()).Append("\\dbinfo.ini").ToString();
					string userid = this.getIniValue("User", this.dbinfofile);
					if (userid != null && !userid.Equals(""))
					{
						UserID = userid;
					}
					userid = this.getIniValue("Password", this.dbinfofile);
					if (userid != null && !userid.Equals(""))
					{
						Password = userid;
					}
					userid = this.getIniValue("DataBase", this.dbinfofile);
					if (userid != null && !userid.Equals(""))
					{
						Database = userid;
					}
				}
				// A null DataSource falls back to the DataSource key of the settings file. If that
				// is also absent, construction ends here with data null and started false.
				if (DataSource == null)
				{
					DataSource = this.getIniValue("DataSource");
				}
				if (DataSource == null)
				{
					return;
				}
				this.data = new DataBean(DataSource, Database, UserID, Password);
				this.started = true;
				this.hostname = Environment.MachineName;
				// When more than one process with the looked-up name is running, the hostname gets
				// an instance suffix. For example, with three such processes and getMaxInstance
				// returning 1, max becomes 3 and the hostname becomes HOST-4. A returned maximum
				// of 5 gives HOST-6. Errors here are swallowed, so the connection still counts as
				// started.
				try
				{
					Process[] processes = Process.GetProcessesByName("Crystal");
					if (processes.Length > 1)
					{
						int max = this.data.getMaxInstance(this.hostname);
						if (max == 1)
						{
							max = processes.Length;
						}
						this.hostname = new StringBuilder().Append(this.hostname).Append("-").Append(max + 1).ToString();
					}
				}
				catch (Exception)
				{
				}
				// Startup audit entry at warning level 2, so it is skipped when log_level is 0 or
				// above 2.
				this.addUserLog(0, 0, null, 2, 0);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Appointment history entry stamped with the current employee's id, or 0 when none is set.
		/// addContactLog, addFrameLog and addInvLog follow the same pattern and differ only in the
		/// DataBean call and the id they carry.
		/// </summary>
		public virtual bool addApptLog(int apptid, int acctid, int type, string xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			return this.data.addApptLog(apptid, acctid, type, xml, empid);
		}

		public virtual bool addContactLog(int fpid, int acctid, int type, string xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			return this.data.addContactLog(fpid, acctid, type, xml, empid);
		}

		/// <summary>
		/// Changes the web patient's status through the CrystalBean with false as the flag;
		/// removePatient makes the same call with true.
		/// </summary>
		public virtual bool addedPatient(WebPat wp)
		{
			return this.getCbean().changePatientStatus(wp, false);
		}

		public virtual bool addFrameLog(int fpid, int acctid, int type, string xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			return this.data.addFrameLog(fpid, acctid, type, xml, empid);
		}

		public virtual bool addInvLog(int cniframeid, int acctid, int type, string xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			return this.data.addInvLog(cniframeid, acctid, type, xml, empid);
		}

		/// <summary>
		/// Writes the entry only when logging is on and warn reaches log_level; skipped entries
		/// still report true. For example, with log_level 2, warn 1 is skipped, while warn 2 and
		/// warn 3 are written. With the default log_level of 1, every call with warn 1 or higher is
		/// written.
		/// </summary>
		public virtual bool addUserLog(int action, int subaction, string notes, short warn, int acctid)
		{
			if (this.log_level == 0 || this.log_level > warn)
			{
				return true;
			}
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			return this.data.addUserLog(action, subaction, empid, notes, this.hostname, acctid, warn);
		}

		public virtual bool capitalizePats(bool flag, BackgroundWorker bw)
		{
			return this.data.capitalizePats(flag, bw);
		}

		/// <summary>
		/// True only when the CrystalBean's central time is strictly earlier than d2; equal times
		/// give false.
		/// </summary>
		public virtual bool checkCentralTime(DateTime d2)
		{
			return DateTime.Compare(this.getCbean().getCentralTime(), d2) == -1;
		}

		public virtual string[] checkForAlerts()
		{
			return this.getCbean().checkForAlerts();
		}

		public virtual bool checkForMedRecImage(int acctid)
		{
			return this.data.checkForMedRecImage(acctid);
		}

		/// <summary>
		/// A zero id field on the CrystalBean returns an empty array without any further request;
		/// checkForPatients applies the same guard.
		/// </summary>
		public virtual WebPat[] checkForNewPatients()
		{
			CrystalBean cb = this.getCbean();
			if (cb.gartelixid == 0)
			{
				return new WebPat[0];
			}
			return cb.checkForNewPatients();
		}

		public virtual WebPat[] checkForPatients()
		{
			CrystalBean cb = this.getCbean();
			if (cb.gartelixid == 0)
			{
				return new WebPat[0];
			}
			return cb.checkForPatients();
		}

		/// <summary>
		/// Uses true as the default for not_duplicate.
		/// </summary>
		public virtual string checkForUpdates()
		{
			return this.checkForUpdates(true);
		}

		public virtual string checkForUpdates(bool not_duplicate)
		{
			return this.getCbean().checkForUpdates(not_duplicate);
		}

		public virtual string checkForUpdatesWL()
		{
			return this.getCbean().checkForUpdatesWL();
		}

		public virtual Patient[] checkUser(string last, string first)
		{
			return this.data.checkUser(last, first);
		}

		public virtual bool closeRslip(Rslip rs)
		{
			// Logged before the close, so the entry exists even if closeRslip fails.
			this.addUserLog(26, 4, null, 1, rs.acctid);
			return this.data.closeRslip(rs);
		}

		/// <summary>
		/// Orders bill ids by the leading number that getNum extracts, and uses string.Compare only
		/// when those numbers tie. For example, "9" sorts before "10" because 9 &lt; 10, even
		/// though plain text order would put "10" first. "10A" and "10B" both give 10, so their
		/// text decides.
		/// </summary>
		private int compareBill(string a, string b)
		{
			float n1 = this.getNum(a);
			float n2 = this.getNum(b);
			int comp = 0;
			if (n1 > n2)
			{
				return 1;
			}
			if (n1 < n2)
			{
				return -1;
			}
			if (n1 == n2)
			{
				comp = string.Compare(a, b);
			}
			return comp;
		}

		/// <summary>
		/// Drops the time part by rebuilding the date as year-month-day text for CDate.valueOf. For
		/// example, 2024-03-07 14:30 gives the date 2024-3-7. DateTime.MinValue maps to null, which
		/// lets convertSQLtoDT's empty default round-trip back to null.
		/// </summary>
		public static DateTime? convertDTtoSQL(DateTime dt)
		{
			if (dt.Equals(DateTime.MinValue))
			{
				return null;
			}
			return CDate.valueOf(new StringBuilder().Append(dt.Year).Append("-").Append(dt.Month).Append("-").Append(dt.Day).ToString());
		}

		/// <summary>
		/// Keeps the time part. MinValue becomes null, and a null input is returned unchanged as
		/// null.
		/// </summary>
		public static DateTime? convertDTtoTSQL(DateTime? dt)
		{
			if (dt.Equals(DateTime.MinValue))
			{
				return null;
			}
			return dt;
		}

		/// <summary>
		/// Turns minutes after midnight into that clock time on today's date; for example, 570
		/// gives 9:30. Values of 1440 or more produce an hour above 23, which the DateTime
		/// constructor rejects with an exception.
		/// </summary>
		public virtual DateTime convertNum_Time(int mins)
		{
			int hrs = mins / 60;
			mins %= 60;
			DateTime d = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hrs, mins, 0);
			return d;
		}

		/// <summary>
		/// Null becomes default(DateTime), which is DateTime.MinValue and which convertDTtoSQL maps
		/// back to null. Seconds and smaller units are dropped.
		/// </summary>
		public static DateTime convertSQLtoDT(DateTime? dt)
		{
			if (!dt.HasValue)
			{
				return default(DateTime);
			}
			string test = dt.ToString();
			int year = dt.GetValueOrDefault().Year;
			int month = dt.GetValueOrDefault().Month;
			int days = dt.GetValueOrDefault().Day;
			int hours = dt.GetValueOrDefault().Hour;
			int mine = dt.GetValueOrDefault().Minute;
			return new DateTime(year, month, days, hours, mine, 0);
		}

		/// <summary>
		/// Keeps only hour and minute, placed on 2000-01-01 so that times from different days
		/// compare by time alone. Null gives midnight.
		/// </summary>
		public static DateTime convertSQLtoDTTime(DateTime? dt)
		{
			return new DateTime(2000, 1, 1, dt.GetValueOrDefault().Hour, dt.GetValueOrDefault().Minute, 0);
		}

		/// <summary>
		/// Converts a time to a slot count of interval minutes, rounding up a partial slot. For
		/// example, 9:10 with interval 15 gives 550 minutes, 550 / 15 = 36, and since 10 % 15 is
		/// not 0 the result is 37. Null returns -1.
		/// </summary>
		public virtual int convertTime_num(DateTime? time, int interval)
		{
			if (!time.HasValue)
			{
				return -1;
			}
			int num = time.GetValueOrDefault().Hour * 60 + time.GetValueOrDefault().Minute;
			int x = num / interval;
			if (time.GetValueOrDefault().Minute % interval != 0)
			{
				x++;
			}
			return x;
		}

		public virtual bool createAlert(Alert a)
		{
			this.addUserLog(28, 1, a.text, 1, a.acctid);
			return this.data.createAlert(a);
		}

		public virtual bool createCom(Comment com)
		{
			this.addUserLog(7, 1, null, 1, com.acctid);
			return this.data.createComment(com);
		}

		/// <summary>
		/// Inserts first and logs afterwards, so the id returned by the insert goes into the note.
		/// </summary>
		public virtual int createContOrder(ContactOrder co)
		{
			int val = this.data.createContOrder(co);
			this.addUserLog(24, 1, val.ToString(), 1, co.acctid);
			return val;
		}

		public virtual bool createDiagCode(DiagCode dc)
		{
			this.addUserLog(25, 1, new StringBuilder().Append(dc.code).Append(" ").Append(dc.diag).ToString(), 1, 0);
			return this.data.createDiagCode(dc);
		}

		public virtual bool createEmp(Employee emp)
		{
			this.addUserLog(6, 1, emp.ToString(), 3, 0);
			return this.data.createEmp(emp);
		}

		public virtual int createFPD(FramePageData fpd)
		{
			return this.data.createFPD(fpd);
		}

		public virtual bool createFrame(Frame f)
		{
			this.addUserLog(16, 1, new StringBuilder().Append(f.upc).Append(" ").Append(f.name).Append(" ").Append(f.quantity).ToString(), 2, 0);
			return this.data.createFrame(f);
		}

		public virtual bool createHCFA_data(HCFA_data hcfa)
		{
			this.addUserLog(15, 4, hcfa.invoiceid.ToString(), 1, 0);
			return this.data.createHCFA_data(hcfa);
		}

		/// <summary>
		/// An acctid of 0 is filled in from the invoice before saving, so callers may pass just the
		/// invoice id.
		/// </summary>
		public virtual bool createHCFA_print(HCFA_print hcfap)
		{
			if (hcfap.acctid == 0)
			{
				hcfap.acctid = this.data.getAcctidFromInvoice(hcfap.invoiceid);
			}
			return this.data.createHCFA_print(hcfap);
		}

		public virtual int createIns(Insurance ins)
		{
			this.addUserLog(19, 1, ins.getValue("b"), 1, 0);
			return this.data.createIns(ins);
		}

		/// <summary>
		/// updateInv saves the invoice header and returns its id. Each transaction is then stamped
		/// with that id before it is inserted, so the header must be saved first. The log entry
		/// follows the header save for the same reason.
		/// </summary>
		public virtual int createInvs(Invoice inv)
		{
			int invid = this.data.updateInv(inv);
			this.addUserLog(15, 1, invid.ToString(), 1, inv.acctid);
			for (int i = 0; i < inv.trans.Count; i++)
			{
				Trans t = (Trans)inv.trans[i];
				t.invoiceid = invid;
				this.data.createTrans(t);
			}
			return invid;
		}

		/// <summary>
		/// Labs, manufacturers and vendors share one DataBean insert that takes a table name;
		/// createMan and createVen pass the other two names.
		/// </summary>
		public virtual bool createLab(Manufacturer man)
		{
			this.addUserLog(23, 1, man.name, 1, 0);
			return this.data.createManVenLab("cnilabs", man);
		}

		public virtual LetterMod createLetterMod()
		{
			this.addUserLog(30, 6, null, 1, 0);
			return this.data.createLetterMod();
		}

		/// <summary>
		/// Joins two accounts into one link group and returns the group number, or 0 when adding to
		/// an existing group fails.
		/// </summary>
		public virtual int createLink(int acctid, int acctid2)
		{
			// An acctid of 0 puts acctid2 into link 0 and returns 0, without looking up either
			// account.
			if (acctid == 0)
			{
				this.addUserLog(4, 4, null, 1, acctid);
				this.data.addPatToLink(acctid2, 0);
				return 0;
			}
			int link_num = this.data.findLink(acctid);
			int link_num2 = this.data.findLink(acctid2);
			// When both accounts already belong to groups, updateLink combines the two groups, and
			// its result is returned as is.
			if (link_num2 != 0 && link_num != 0)
			{
				this.addUserLog(4, 5, new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(), 1, acctid);
				int upd = this.data.updateLink(link_num, link_num2);
				return upd;
			}
			if (link_num == 0)
			{
				// Neither account is linked yet, so a new group is created holding both.
				if (link_num2 == 0)
				{
					this.addUserLog(4, 5, new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(), 1, acctid);
					return this.data.createLink(acctid, acctid2);
				}
				// Only acctid2 is linked, so acctid joins that group and its number is returned on
				// success.
				if (this.data.addPatToLink(acctid, link_num2))
				{
					this.addUserLog(4, 5, new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(), 1, acctid);
					return link_num2;
				}
				return 0;
			}
			// Only acctid is linked, so acctid2 joins acctid's group.
			if (this.data.addPatToLink(acctid2, link_num))
			{
				this.addUserLog(4, 5, new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(), 1, acctid);
				return link_num;
			}
			return 0;
		}

		public virtual bool createMachine(Machine man)
		{
			return this.data.createMachine(man);
		}

		public virtual bool createMan(Manufacturer man)
		{
			this.addUserLog(21, 1, man.name, 1, 0);
			return this.data.createManVenLab("cnimanufacturers", man);
		}

		public virtual bool createMedRecImage(File f)
		{
			this.addUserLog(11, 2, f.fid.ToString(), 1, f.acctid);
			return this.data.createMedRecImage(f);
		}

		/// <summary>
		/// Reads the file from disk before touching the database. An empty or null byte array, or
		/// any exception, returns false without an insert. createRecallFile follows the same steps.
		/// </summary>
		public virtual bool createOtherFile(File file, string filePath)
		{
			try
			{
				byte[] bytes = File.getBytesFromFile(filePath);
				if (bytes == null || bytes.Length == 0)
				{
					return false;
				}
				return this.data.createOtherPat(file, bytes);
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Inserts first, so the new account id from createPat can be used as the log entry's
		/// account.
		/// </summary>
		public virtual int createPatient(Patient pat)
		{
			int val = this.data.createPat(pat);
			this.addUserLog(4, 1, null, 1, val);
			return val;
		}

		/// <summary>
		/// Inserts without an audit entry.
		/// </summary>
		public virtual int createPatientWS(Patient pat)
		{
			return this.data.createPatWS(pat);
		}

		public virtual bool createRecall(PatRecall r)
		{
			this.addUserLog(29, 4, new StringBuilder().Append(r.rtid).Append(" ").Append(r.date).ToString(), 1, r.acctid);
			return this.data.createRecall(r);
		}

		public virtual bool createRecallFile(File file, string filePath)
		{
			try
			{
				byte[] bytes = File.getBytesFromFile(filePath);
				if (bytes == null || bytes.Length == 0)
				{
					return false;
				}
				return this.data.createRecallFile(file, bytes);
			}
			catch (Exception)
			{
			}
			return false;
		}

		public virtual bool createRecallTemplate(RecallTemplate em)
		{
			this.addUserLog(29, 1, em.getValue("a"), 2, 0);
			return this.data.createRecallTemplate(em);
		}

		public virtual bool createRecallType(RecallType rt)
		{
			this.addUserLog(29, 6, rt.name, 1, 0);
			return this.data.createRecallType(rt);
		}

		public virtual bool createRem(Reminder rem)
		{
			this.addUserLog(5, 1, new StringBuilder().Append(rem.day).Append(" : ").Append(rem.text).ToString(), 2, 0);
			return this.data.createRem(rem);
		}

		/// <summary>
		/// Acts as an upsert: when getRslip finds an existing record for the account, it is updated
		/// instead of a second one being created.
		/// </summary>
		public virtual bool createRslip(Rslip rs)
		{
			this.addUserLog(26, 1, null, 1, rs.acctid);
			if (this.getRslip(rs.acctid) == null)
			{
				return this.data.createRslip(rs);
			}
			return this.data.updateRslip(rs);
		}

		public virtual bool createTrans(Trans t)
		{
			return this.data.createTrans(t);
		}

		public virtual int createTransP(TransP t)
		{
			this.addUserLog(15, 8, new StringBuilder().Append(t.invoiceid).Append(" ").Append(t.xml).ToString(), 2, t.acctid);
			return this.data.createTransP(t);
		}

		public virtual bool createUPC(UPC f)
		{
			this.addUserLog(17, 1, new StringBuilder().Append(f.upc).Append(" ").Append(f.name).Append(" ").Append(f.quantity).ToString(), 1, 0);
			return this.data.createMisc(f);
		}


		public virtual bool createVen(Manufacturer man)
		{
			this.addUserLog(22, 1, man.name, 1, 0);
			return this.data.createManVenLab("cnivendors", man);
		}

		public virtual bool deleteAlert(Alert a)
		{
			this.addUserLog(28, 3, a.text, 2, a.acctid);
			return this.data.deleteAlert(a);
		}

		public virtual bool deleteBill(string billid)
		{
			this.addUserLog(18, 3, billid, 3, 0);
			return this.data.deleteBill(billid);
		}

		public virtual bool deleteContactOrder(ContactOrder co)
		{
			this.addUserLog(24, 3, co.fpid.ToString(), 2, co.acctid);
			return this.data.deleteContactOrder(co);
		}

		public virtual bool deleteDiagCode(DiagCode dc)
		{
			this.addUserLog(25, 3, new StringBuilder().Append(dc.code).Append(" ").Append(dc.diag).ToString(), 1, 0);
			return this.data.deleteDiagCode(dc);
		}

		public virtual bool deleteDiagCodes()
		{
			this.addUserLog(25, 3, "Replace all codes", 3, 0);
			return this.data.deleteDiagCodes();
		}

		public virtual bool deleteEmp(int empid)
		{
			this.addUserLog(8, 2, empid.ToString(), 3, 0);
			return this.data.deleteEmp(empid);
		}

		public virtual bool deleteEmpSched(int empid, DateTime? day)
		{
			this.addUserLog(8, 2, new StringBuilder().Append(empid).Append(" ").Append(day).ToString(), 3, 0);
			return this.data.deleteEmpSched(empid, day);
		}

		public virtual bool deleteEmpSchedDay(int empid, DateTime? day)
		{
			this.addUserLog(8, 4, new StringBuilder().Append(empid).Append(" ").Append(day).ToString(), 3, 0);
			return this.data.deleteEmpSchedDay(empid, day);
		}

		/// <summary>
		/// Both branches pass isDeleted through; the flag only changes the logged subaction from 3
		/// to 4.
		/// </summary>
		public virtual bool deleteFrame(int cniframeid, bool isDeleted)
		{
			int action = 3;
			if (isDeleted)
			{
				action = 4;
			}
			this.addUserLog(16, action, cniframeid.ToString(), 2, 0);
			return this.data.deleteFrame(cniframeid, isDeleted);
		}

		public virtual bool deleteFramePageData(FramePageData fpd)
		{
			this.addUserLog(20, 3, fpd.fpid.ToString(), 2, fpd.acctid);
			return this.data.deleteFramePageData(fpd);
		}

		public virtual bool deleteIns(int insid)
		{
			this.addUserLog(19, 3, insid.ToString(), 3, 0);
			return this.data.deleteIns(insid);
		}

		public virtual bool deleteLab(int manid)
		{
			this.addUserLog(23, 3, manid.ToString(), 2, 0);
			return this.data.deleteLab(manid);
		}

		public virtual bool deleteMachines()
		{
			return this.data.deleteMachines();
		}

		public virtual bool deleteMan(int manid)
		{
			this.addUserLog(21, 3, manid.ToString(), 2, 0);
			return this.data.deleteMan(manid);
		}

		public virtual bool deleteMedRecImage(File f)
		{
			this.addUserLog(11, 3, f.fid.ToString(), 2, f.acctid);
			return this.data.deleteMedRecImage(f);
		}

		public virtual bool deletePatFile(int fid, int acctid, int tbl)
		{
			this.addUserLog(10, 3, new StringBuilder().Append("").Append(fid).ToString(), 2, acctid);
			return this.data.deletePatFile(fid, tbl);
		}

		public virtual bool deletePostLetter(int index)
		{
			this.addUserLog(30, 5, index.ToString(), 2, 0);
			return this.data.deletePostLetter(index);
		}

		public virtual bool deleteRecall(int acctid, int recid)
		{
			this.addUserLog(29, 5, recid.ToString(), 1, acctid);
			return this.data.deleteRecall(acctid, recid);
		}

		public virtual bool deleteRecallTemplate(RecallTemplate et)
		{
			this.addUserLog(29, 3, et.getValue("a"), 2, 0);
			return this.data.deleteRecallTemplate(et);
		}

		public virtual bool deleteRecallType(RecallType rt)
		{
			this.addUserLog(29, 7, rt.name, 2, 0);
			return this.data.deleteRecallType(rt);
		}

		public virtual bool deleteRecForProc(RecForProc rfp)
		{
			return this.data.deleteRecForProc(rfp);
		}

		/// <summary>
		/// Accounts of 0 or below are logged as account 0. The recurrence is removed by its
		/// reschedid together with the schedule's date.
		/// </summary>
		public virtual bool deleteRecurSched(Schedule sched)
		{
			int acctid = 0;
			if (sched.acctid > 0)
			{
				acctid = sched.acctid;
			}
			this.addUserLog(9, 4, sched.reschedid.ToString(), 2, acctid);
			return this.data.deleteRecurSched(sched.reschedid, sched.date);
		}

		public virtual bool deleteRem(int remid)
		{
			this.addUserLog(14, 3, remid.ToString(), 2, 0);
			return this.data.deleteRem(remid);
		}

		public virtual bool deleteRemRecurring(int recid, DateTime? day)
		{
			this.addUserLog(14, 4, recid.ToString(), 2, 0);
			return this.data.deleteRemRecurring(recid, day);
		}

		public virtual bool deleteReport(Report r)
		{
			this.addUserLog(27, 3, r.name, 2, 0);
			return this.data.deleteReport(r);
		}

		public virtual bool deleteRslip(Rslip rs)
		{
			this.addUserLog(26, 3, null, 1, rs.acctid);
			return this.data.deleteRslip(rs);
		}

		public virtual bool deleteSched(Schedule s)
		{
			this.addUserLog(9, 3, new StringBuilder().Append("id:").Append(s.schedid).Append(" ").Append(s.date).Append(" ").Append(s.time).ToString(), 2, s.acctid);
			return this.data.deleteSched(s.schedid);
		}

		public virtual bool deleteUPC(int cniframeid)
		{
			this.addUserLog(17, 3, cniframeid.ToString(), 2, 0);
			return this.data.deleteUPC(cniframeid);
		}

		public virtual bool deleteVen(int manid)
		{
			this.addUserLog(22, 3, manid.ToString(), 2, 0);
			return this.data.deleteVen(manid);
		}

		public static string displayDate(DateTime? dt)
		{
			return NORMETOAdmin.displayDate(dt, null);
		}

		/// <summary>
		/// Formats a date as MM/dd/yyyy text. Null, the value whose ToString equals "1899-11-30",
		/// and any exception all give an empty string.
		/// </summary>
		public static string displayDate(DateTime? dt, string format)
		{
			try
			{
				if (!dt.HasValue)
				{
					return "";
				}
				string[] nums = dt.GetValueOrDefault().ToString("MM/dd/yyyy").Split(new char[] {'/'});
				string test = dt.ToString();
				// Compares the culture-formatted ToString output, so this match depends on the
				// current culture producing that exact text.
				if (string.Equals(test, "1899-11-30"))
				{
					return "";
				}
				// This branch cuts fixed character positions out of dt.ToString(), so its result
				// depends on that text having a year-month-day layout.
				if (format != null && string.Equals(format, "mm/dd/yy"))
				{
					return new StringBuilder().Append(Strings.DoSubString(test, 5, 7)).Append('/').Append(Strings.DoSubString(test, 8)).Append('/').Append(Strings.DoSubString(test, 2, 4)).ToString();
				}
				// The three parts already come from a fixed MM/dd/yyyy format, so each padding
				// check finds a part of full width.
				return new StringBuilder().Append((nums[0].Length == 1 ? new StringBuilder().Append("0").Append(nums[0]).ToString() : nums[0])).Append('/').Append((nums[1].Length == 1 ? new StringBuilder().Append("0").Append(nums[1]).ToString() : nums[1])).Append('/').Append((nums[2].Length == 1 ? new StringBuilder().Append("0").Append(nums[2]).ToString() : nums[2])).ToString();
			}
			catch (Exception)
			{
			}
			return "";
		}

		/// <summary>
		/// Formats an amount held in cents. For example, 5 gives "0.05", 42 gives "0.42", 12345
		/// gives "123.45", and -7 gives "-0.07". The sign is removed first and put back in front.
		/// </summary>
		public static string displayMoney(long temp)
		{
			string neg = "";
			if (temp < 0L)
			{
				neg = "-";
				temp = -temp;
			}
			if (temp < 10L)
			{
				return new StringBuilder().Append(neg).Append("0.0").Append(temp).ToString();
			}
			if (temp < 100L)
			{
				return new StringBuilder().Append(neg).Append("0.").Append(temp).ToString();
			}
			string test = temp.ToString();
			return new StringBuilder().Append(neg).Append(test.Substring(0, test.Length - 2)).Append('.').Append(test.Substring(test.Length - 2)).ToString();
		}

		/// <summary>
		/// Formats a value held in thousandths, the counterpart of getNumberValue. For example, 5
		/// gives "0.005", 42 gives "0.042", 123 gives "0.123", and 12345 gives "12.345".
		/// </summary>
		public static string displayNumber(long temp)
		{
			string neg = "";
			if (temp < 0L)
			{
				neg = "-";
				temp = -temp;
			}
			if (temp < 10L)
			{
				return new StringBuilder().Append(neg).Append("0.00").Append(temp).ToString();
			}
			if (temp < 100L)
			{
				return new StringBuilder().Append(neg).Append("0.0").Append(temp).ToString();
			}
			if (temp < 1000L)
			{
				return new StringBuilder().Append(neg).Append("0.").Append(temp).ToString();
			}
			string test = temp.ToString();
			return new StringBuilder().Append(neg).Append(Strings.DoSubString(test, 0, Strings.DoLength(test) - 3)).Append('.').Append(Strings.DoSubString(test, Strings.DoLength(test) - 3)).ToString();
		}

		/// <summary>
		/// Formats phone text. Null gives "". Exactly seven characters are split after the third,
		/// so "5551234" gives "555-1234". Longer text whose first seven characters are all digits
		/// becomes "(555) 123-4567", with a space after the bracket when space is true. Anything
		/// else is returned unchanged.
		/// </summary>
		public static string displayPh(string ph, bool space)
		{
			try
			{
				if (ph == null)
				{
					return "";
				}
				if (Strings.DoLength(ph) == 7)
				{
					return new StringBuilder().Append(Strings.DoSubString(ph, 0, 3)).Append('-').Append(Strings.DoSubString(ph, 3)).ToString();
				}
				string sp = "";
				if (space)
				{
					sp = " ";
				}
				if (Strings.DoLength(ph) > 7)
				{
					for (int i = 0; i < 7; i++)
					{
						if (!char.IsDigit(Strings.DoCharAt(ph, i)))
						{
							return ph;
						}
					}
					return new StringBuilder().Append('(').Append(Strings.DoSubString(ph, 0, 3)).Append(')').Append(sp).Append(Strings.DoSubString(ph, 3, 6)).Append('-').Append(Strings.DoSubString(ph, 6)).ToString();
				}
				return ph;
			}
			catch (Exception)
			{
			}
			return "";
		}

		/// <summary>
		/// A nine-character all-digit string is split into groups of 3, 2 and 4 joined by dashes.
		/// Null gives "", and any other input is returned unchanged.
		/// </summary>
		public static string displaySSN(string ssn)
		{
			try
			{
				if (ssn == null)
				{
					return "";
				}
				if (Strings.DoLength(ssn) == 9)
				{
					for (int i = 0; i < 9; i++)
					{
						if (!char.IsDigit(Strings.DoCharAt(ssn, i)))
						{
							return ssn;
						}
					}
					return new StringBuilder().Append(Strings.DoSubString(ssn, 0, 3)).Append('-').Append(Strings.DoSubString(ssn, 3, 5)).Append('-').Append(Strings.DoSubString(ssn, 5)).ToString();
				}
				return ssn;
			}
			catch (Exception)
			{
			}
			return "";
		}

		/// <summary>
		/// Seconds are dropped through convertSQLtoDT and the result is formatted as "h:mm tt", so
		/// 14:05 gives 2:05 followed by the culture's PM designator. Null gives "".
		/// </summary>
		public static string displayTime(DateTime? time)
		{
			try
			{
				if (!time.HasValue)
				{
					return "";
				}
                
				return NORMETOAdmin.convertSQLtoDT(time).ToString("h:mm tt");
			}
			catch (Exception)
			{
			}
			return "";
		}

		public virtual bool empSchedChangeDay(EmpSchedDay d)
		{
			this.addUserLog(18, 3, new StringBuilder().Append(d.empid).Append(" ").Append(d.day).ToString(), 2, 0);
			return this.data.empSchedChangeDay(d);
		}

		/// <summary>
		/// Reads the main-page record stored under this instance's hostname, which setMain writes.
		/// </summary>
		public virtual string findMain(int page, int acctid)
		{
			return this.data.findMain(page, acctid, this.hostname);
		}

		/// <summary>
		/// Measures age against today's date at midnight.
		/// </summary>
		public static int getAge(DateTime? sdate)
		{
			return NORMETOAdmin.getAge(sdate, new DateTime?(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)));
		}

		/// <summary>
		/// Whole years between the two dates, one less when the end date falls before the birthday
		/// in its year. For example, born 2000-06-15 and measured on 2024-06-14 gives 24 − 1 = 23.
		/// If either date is null the result is 0.
		/// </summary>
		public static int getAge(DateTime? sdate, DateTime? edate)
		{
			if (!(sdate.HasValue & edate.HasValue))
			{
				return 0;
			}
			int age = edate.Value.Year - sdate.Value.Year;
			if (edate.Value.Month < sdate.Value.Month)
			{
				age--;
			}
			else if (edate.Value.Month == sdate.Value.Month && edate.Value.Day < sdate.Value.Day)
			{
				age--;
			}
			return age;
		}

		/// <summary>
		/// Prints the alert text to the console with each " | " separator turned into a line break;
		/// nothing is printed when the account has no alerts for the page.
		/// </summary>
		public virtual void getAlertMsg(int acctid, int page)
		{
			string txt = this.getAlertMsgText(acctid, page);
			if (!string.Equals(txt, ""))
			{
                Console.WriteLine(txt.Replace(" | ", "\r\n"), "Patient Alert Message");
			}
		}

		/// <summary>
		/// Joins alert texts with " | " between them, with no separator after the last; no alerts
		/// gives "".
		/// </summary>
		public virtual string getAlertMsgText(int acctid, int page)
		{
			Alert[] alerts = this.data.getAlerts(acctid, page);
			string txt = "";
			for (int i = 0; i < alerts.Length; i++)
			{
				txt = new StringBuilder().Append(txt).Append(alerts[i].text).ToString();
				if (alerts.Length - 1 != i)
				{
					txt = new StringBuilder().Append(txt).Append(" | ").ToString();
				}
			}
			return txt;
		}

		/// <summary>
		/// Passes -1 as the page, where getAlertMsgText passes a caller-chosen page.
		/// </summary>
		public virtual Alert[] getAlerts(int acctid)
		{
			return this.data.getAlerts(acctid, -1);
		}

		public virtual string[][] getAllConnections()
		{
			return this.data.getAllConnections();
		}

		public virtual DiagCode[] getAllDiagCodes(bool all)
		{
			return this.data.getAllDiagCodes(all);
		}

		public virtual Employee[] getAllDrs()
		{
			return this.getAllEmps(true, false);
		}

		public virtual Employee[] getAllEmps()
		{
			return this.data.getAllEmps(true);
		}

		/// <summary>
		/// Keeps employees that are doctors when doctor is true, and employees whose sched flag is
		/// set when sched is true. The else-if adds each employee at most once even when both flags
		/// match. getAllDrs and getAllEmpSched call this with one flag each.
		/// </summary>
		public virtual Employee[] getAllEmps(bool doctor, bool sched)
		{
			Employee[] emps = this.getAllEmps();
			ArrayList emp = new ArrayList();
			for (int i = 0; i < emps.Length; i++)
			{
				if (doctor && emps[i].doctor)
				{
					emp.Add(emps[i]);
				}
				else if (sched && emps[i].sched)
				{
					emp.Add(emps[i]);
				}
			}
			// The ArrayList is converted through a Type looked up by name, so a typed Employee
			// array comes back.
			return (Employee[])(emp.ToArray(Type.GetType("normeto.libs.Employee")));
		}

		public virtual Employee[] getAllEmpSched()
		{
			return this.getAllEmps(false, true);
		}

		public virtual Frame[] getAllFrames(bool getDeleted)
		{
			return this.data.getAllFrames(getDeleted);
		}

		public virtual Invoice[] getAllInsBalance(int acctid)
		{
			return this.data.getAllInsBalance(acctid);
		}

		public virtual Invoice[] getAllInvoice(DateTime? d1, DateTime? d2)
		{
			return this.data.getAllInvoice(d1, d2);
		}

		/// <summary>
		/// Returns patients. When active_and_inactive is true, all patients are fetched straight
		/// from the database and the cache is left alone. Otherwise the cache in pats is used, and
		/// it is only kept when memory is on; with memory off an empty list comes back.
		/// </summary>
		public virtual ArrayList getAllPats(bool active_and_inactive)
		{
			if (active_and_inactive)
			{
				return this.data.getAllPats(true, null);
			}
			if (!this.memory)
			{
				return new ArrayList();
			}
			// First call in memory mode: full load of active patients.
			if (!this.last_update.HasValue)
			{
				this.pats = this.data.getAllPats(active_and_inactive, null);
			}
			else
			{
				// Later calls fetch only patients changed since last_update. When none changed,
				// the cache is returned and last_update is not advanced.
				ArrayList upd_pats = this.data.getAllPats(active_and_inactive, this.last_update);
				if (upd_pats.Count == 0)
				{
					return this.pats;
				}
				// For each changed patient, the first cached entry with the same account is
				// removed. Inactive patients are then dropped from the changed list, and i is
				// stepped back so the next element is not skipped.
				for (int i = 0; i < upd_pats.Count; i++)
				{
					Pat pat = (Pat)upd_pats[i];
					for (int j = 0; j < this.pats.Count; j++)
					{
						if (pat.acctid == ((Pat)this.pats[j]).acctid)
						{
							this.pats.RemoveAt(j);
							break;
						}
					}
					if (!pat.active)
					{
						upd_pats.RemoveAt(i);
						i += -1;
					}
				}
				// If every changed patient turned out inactive, their old entries are already
				// gone, and the cache is returned without advancing last_update.
				if (upd_pats.Count == 0)
				{
					return this.pats;
				}
				int j2 = 0;
				string cur_name = Patient.getName((Pat)upd_pats[0]);
				string names = null;
				// Walks the cached names. Each time the next changed patient's name compares
				// case-insensitively below a cached name, that patient is appended to pats and the
				// next changed patient is taken up. The loop stops once all have been added.
				for (int a = 0; a < this.pats.Count; a++)
				{
					names = Patient.getName((Pat)this.pats[a]);
					if (string.Compare(cur_name, names, true) < 0)
					{
						int num;
						j2 = (num = j2) + 1;
						this.pats.Add(upd_pats[num]);
						if (j2 == upd_pats.Count)
						{
							break;
						}
						cur_name = Patient.getName((Pat)upd_pats[j2]);
					}
				}
				// Changed patients not placed by the loop above are appended at the end.
				while (j2 < upd_pats.Count)
				{
					int num2;
					j2 = (num2 = j2) + 1;
					this.pats.Add(upd_pats[num2]);
				}
			}
			// Advanced only on this path, so the next incremental query starts from the database's
			// clock at this moment.
			this.last_update = this.data.getCurrentTime();
			return this.pats;
		}

		/// <summary>
		/// Runs the main report query, then narrows the result step by step by last exam date, last
		/// prescription date, billing codes and future appointments. A filter applies only when its
		/// date pair or its flag is set. Several parameters are passed through to getAllPatsReport
		/// unchanged.
		/// </summary>
		public virtual Patient[] getAllPatsReport(int age1, int age2, char sex, char clSpec, string zip, char newsletter, char statements, string[] diags, DateTime? d1, DateTime? d2, DateTime? d3, DateTime? d4, char futureAppts, char validAddress, int[] withINS, int[] withoutINS, DateTime? d5, DateTime? d6, DateTime? d7, DateTime? d8, char spec_only, char valid_email, DateTime? d9, DateTime? d10, string[] billids, int empid, string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice)
		{
			DateTime today = DateTime.Today;
			DateTime? birthday1 = null;
			// Converts the age range into birthday bounds, where -1 turns a bound off. For
			// example, on 2024-05-10 with age2 = 30, the earliest birthday is 2024 − 31 years + 1
			// day = 1993-05-11. With age1 = 20, the latest birthday is 2004-05-10.
			if (age2 > -1)
			{
				birthday1 = NORMETOAdmin.convertDTtoSQL(today.AddYears(-age2 - 1).AddDays(1d));
			}
			DateTime? birthday2 = null;
			if (age1 > -1)
			{
				birthday2 = NORMETOAdmin.convertDTtoSQL(today.AddYears(-age1));
			}
			Patient[] pats = this.data.getAllPatsReport(birthday1, birthday2, sex, clSpec, zip, newsletter, statements, diags, d1, d2, validAddress, withINS, withoutINS, d5, d6, valid_email, empid, employer, misc, misc2, sinvoice, einvoice);
			if (pats.Length != 0)
			{
				// Keeps only patients whose account appears among the patients with a last exam
				// between d3 and d4. If that lookup is empty, its empty array is returned
				// directly.
				if (d3.HasValue && d4.HasValue)
				{
					Patient[] pats2 = this.data.getRecallPatsLastExam(d3, d4, false);
					if (pats2.Length == 0)
					{
						return pats2;
					}
					ArrayList return_pats = new ArrayList();
					for (int i = 0; i < pats.Length; i++)
					{
						for (int j = 0; j < pats2.Length; j++)
						{
							if (pats[i].getAcctid() == pats2[j].getAcctid())
							{
								return_pats.Add(pats[i]);
								break;
							}
						}
					}
					if (return_pats.Count == 0)
					{
						return new Patient[0];
					}
					pats = (Patient[])(return_pats.ToArray(Type.GetType("normeto.libs.Patient")));
				}
				// Intersects with the account ids from the last-prescription lookup between d7 and
				// d8, which come back as strings and are parsed with int.Parse. An empty lookup,
				// or no overlap, gives an empty result.
				if (d7.HasValue && d8.HasValue)
				{
					string[] pats3 = this.data.getRecallPatsLastRX(d7, d8, spec_only);
					if (pats3.Length == 0)
					{
						return new Patient[0];
					}
					ArrayList return_pats2 = new ArrayList();
					for (int k = 0; k < pats.Length; k++)
					{
						for (int l = 0; l < pats3.Length; l++)
						{
							if (pats[k].getAcctid() == int.Parse(pats3[l]))
							{
								return_pats2.Add(pats[k]);
								break;
							}
						}
					}
					if (return_pats2.Count == 0)
					{
						return new Patient[0];
					}
					pats = (Patient[])(return_pats2.ToArray(Type.GetType("normeto.libs.Patient")));
				}
				// Intersects with the accounts that have the listed billing ids between d9 and
				// d10, in the same way.
				if (d9.HasValue && d10.HasValue)
				{
					string[] ac = this.data.getAcctidFromBillids(d9, d10, billids);
					if (ac.Length == 0)
					{
						return new Patient[0];
					}
					ArrayList return_pats3 = new ArrayList();
					for (int m = 0; m < pats.Length; m++)
					{
						for (int n = 0; n < ac.Length; n++)
						{
							if (pats[m].getAcctid() == int.Parse(ac[n]))
							{
								return_pats3.Add(pats[m]);
								break;
							}
						}
					}
					if (return_pats3.Count == 0)
					{
						return new Patient[0];
					}
					pats = (Patient[])(return_pats3.ToArray(Type.GetType("normeto.libs.Patient")));
				}
				// 'B' skips this filter. Otherwise each patient with a future exam is flagged
				// through its updated field. 'Y' then keeps only flagged patients, and 'N' keeps
				// only unflagged ones; any other character keeps none.
				if (futureAppts != 'B')
				{
					int[] ids = this.data.getAllFutureExams();
					for (int idp = 0; idp < pats.Length; idp++)
					{
						for (int k2 = 0; k2 < ids.Length; k2++)
						{
							if (pats[idp].getAcctid() == ids[k2])
							{
								pats[idp].updated = true;
								break;
							}
						}
					}
					ArrayList return_pats4 = new ArrayList();
					for (int l2 = 0; l2 < pats.Length; l2++)
					{
						if ((futureAppts == 'Y' && pats[l2].updated) || (futureAppts == 'N' && !pats[l2].updated))
						{
							return_pats4.Add(pats[l2]);
						}
					}
					pats = (Patient[])(return_pats4.ToArray(Type.GetType("normeto.libs.Patient")));
				}
			}
			return pats;
		}

		public virtual string[][] getAllPatsTiny()
		{
			return this.data.getAllPatsTiny();
		}

		public virtual Pat[] getAllPatsWithInsBalance()
		{
			return this.data.getAllPatsWithInsBalance();
		}

		public virtual Report[] getAllReports()
		{
			return this.data.getAllReports();
		}

		public virtual Schedule[] getAllScheds(DateTime? d, DateTime? d2, int empid)
		{
			return this.data.getAllScheds(d, d2, empid);
		}

		/// <summary>
		/// Reads settings record 23 as xml and returns its a, b and c elements in that order. When
		/// the record is missing or empty, a built-in default supplying only the c element is used.
		/// </summary>
		public virtual string[] getAllScriptInfo()
		{
			string scriptInfo = this.data.getINIdata(23);
			if (scriptInfo == null || string.Equals(scriptInfo, ""))
			{
				scriptInfo = "<c>https://eprescribe.allscripts.com/logout.aspx</c>";
			}
			string[] arr = new string[3];
			arr[0] = CNIcomponent.getStrFromXML(scriptInfo, "a");
			arr[1] = CNIcomponent.getStrFromXML(scriptInfo, "b");
			arr[2] = CNIcomponent.getStrFromXML(scriptInfo, "c");
			return arr;
		}

		public virtual UPC[] getAllUPCs(int type)
		{
			return this.data.getAllUPCs(type);
		}

		public virtual Frame_Log[] getApptLog(int fpid)
		{
			return this.data.getApptLog(fpid);
		}

		public virtual Schedule getApptToday(int acctid)
		{
			return this.data.getApptToday(acctid);
		}

		public virtual HCFA_data[] getBatchHCFA()
		{
			return this.data.getBatchHCFA();
		}

		public virtual Billing getBill(string billid)
		{
			return this.data.getBill(billid);
		}

		public virtual int getBillLastEmpid(int acctid, DateTime today)
		{
			return this.data.getBillLastEmpid(acctid, today);
		}

		public virtual Billing[] getBills()
		{
			return this.data.getBills();
		}

		/// <summary>
		/// True only when the settings file holds exactly "1" for the key; a missing key or any
		/// other value gives false.
		/// </summary>
		public virtual bool getBoolIniVal(string name)
		{
			string val = this.getIniValue(name);
			if (val == null)
			{
				return false;
			}
			return string.Equals(val, "1");
		}

		/// <summary>
		/// Lazy creation: the CrystalBean shares this instance's DataBean and the static version.
		/// Every web-side call goes through here, so the first such call pays the creation cost.
		/// </summary>
		public virtual CrystalBean getCbean()
		{
			if (this.cbean == null)
			{
				this.cbean = new CrystalBean(this.data, version);
			}
			return this.cbean;
		}

		/// <summary>
		/// Falls back to the local clock when the CrystalBean returns DateTime.MinValue.
		/// </summary>
		public virtual DateTime getCentralTime()
		{
			DateTime d = this.getCbean().getCentralTime();
			if (d.Equals(DateTime.MinValue))
			{
				return DateTime.Now;
			}
			return d;
		}

		public virtual string[] getNormetoManufacturers()
		{
			return this.data.getMans2();
		}

		public virtual string[] getCollectionFromUPCCD(string man, bool includeALL)
		{
			return this.data.getCollectionFromUPCCD(man, includeALL);
		}

		/// <summary>
		/// Refreshes the public company field as a side effect.
		/// </summary>
		public virtual Company getComp()
		{
			this.company = this.data.getComp();
			return this.company;
		}

		public virtual Frame_Log[] getContactLog(DateTime? sday, DateTime? eday)
		{
			return this.data.getContactLog(sday, eday);
		}

		public virtual Frame_Log[] getContactLog(int fpid, int acctid)
		{
			return this.data.getContactLog(fpid, acctid);
		}

		public virtual Trans[] getContactTrans(DateTime? d1, DateTime? d2)
		{
			return this.data.getContactTrans(d1, d2);
		}

		/// <summary>
		/// The three overloads differ only in whether they filter by account, by date range or by
		/// status, passing -1 or nulls for the rest.
		/// </summary>
		public virtual ContactOrder[] getContOrders(int acctid)
		{
			return this.data.getContOrders(acctid, null, null, null);
		}

		public ContactOrder[] getContOrders(string status)
		{
			return this.data.getContOrders(-1, null, null, status);
		}

		public virtual ContactOrder[] getContOrders(DateTime? sdate, DateTime? edate)
		{
			return this.data.getContOrders(-1, sdate, edate, null);
		}

		/// <summary>
		/// Comment kinds are chosen by character codes: 'X' here, 'C' and 'N' in getPerComs, and
		/// 'M' in getMedComs.
		/// </summary>
		public virtual Comment[] getCorComs(int acctid)
		{
			char[] type = new char[1];
			type[0] = 'X';
			return this.data.getComments(acctid, type);
		}

		public virtual RALNEDORUpdates getCPMU()
		{
			return this.data.getCPMU();
		}

		/// <summary>
		/// Uses the local machine clock, unlike getCentralTime.
		/// </summary>
		public virtual DateTime getCurrentDate()
		{
			return DateTime.Now;
		}

		public virtual DateTime? getCurrentTime()
		{
			return new DateTime?(DateTime.Now);
		}

		public virtual DiagCode getDiagCode(string dc)
		{
			return this.data.getDiagCode(dc);
		}

		/// <summary>
		/// One line per doctor, in the order getAllEmps returns them, each ending in CRLF; with no
		/// doctors the result is "".
		/// </summary>
		public virtual string getDoctorPerscription()
		{
			string dr_name = "";
			Employee[] emps = this.getAllEmps();
			for (int i = 0; i < emps.Length; i++)
			{
				if (emps[i].doctor)
				{
					dr_name = new StringBuilder().Append(dr_name).Append(emps[i].getProName()).Append("\r\n").ToString();
				}
			}
			return dr_name;
		}

		public virtual Dvi[] getDVI()
		{
			return this.data.getDVI();
		}

		public virtual Dvi getDVI(int manid)
		{
			return this.data.getDVI(manid);
		}

		public virtual Email getEmailSettings()
		{
			return this.data.getEmailSettings();
		}

		public virtual Employee getEmployee(int empid)
		{
			return this.data.getEmployee(empid);
		}

		/// <summary>
		/// Ids 0 to -4 map to fixed labels, and other ids are looked up in emps. A null emps is
		/// fetched with getAllEmps(false) before the special ids are checked. An id not found gives
		/// "Unknown (id)".
		/// </summary>
		public virtual string getEmpName(int empid, Employee[] emps)
		{
			if (emps == null)
			{
				emps = this.data.getAllEmps(false);
			}
			if (empid == 0)
			{
				return "";
			}
			if (empid == -1)
			{
				return "General User";
			}
			if (empid == -2)
			{
				return "Limited Admin";
			}
			if (empid == -3)
			{
				return "Master Admin";
			}
			if (empid == -4)
			{
				return "External Program";
			}
			for (int i = 0; i < emps.Length; i++)
			{
				if (empid == emps[i].empid)
				{
					return emps[i].ToString();
				}
			}
			return new StringBuilder().Append("Unknown (").Append(empid).Append(")").ToString();
		}

		public virtual EmpSched getEmpSched(int empid, DateTime? dt)
		{
			return this.data.getEmpSched(dt, empid);
		}

		/// <summary>
		/// Builds the roster for one day. Each regular weekly schedule contributes its day entry,
		/// then any day-specific record replaces the entry with the same employee id or is appended
		/// when there is none.
		/// </summary>
		public virtual EmpSchedDay[] getEmpSchedd(DateTime? dt, bool getdeleted)
		{
			EmpSchedDay[] scheds = this.data.getDayEmpSched(dt);
			EmpSched[] regs = this.data.getEmpScheds(dt, getdeleted);
			ArrayList ret = new ArrayList();
			for (int i = 0; i < regs.Length; i++)
			{
				ret.Add(regs[i].getDay(dt));
			}
			for (int i = 0; i < scheds.Length; i++)
			{
				bool added = false;
				for (int j = 0; j < ret.Count; j++)
				{
					if (scheds[i].empid == ((EmpSchedDay)ret[j]).empid)
					{
						ret[j] = scheds[i];
						added = true;
						break;
					}
				}
				if (!added)
				{
					ret.Add(scheds[i]);
				}
			}
			return (EmpSchedDay[])(ret.ToArray(Type.GetType("normeto.libs.EmpSchedDay")));
		}

		/// <summary>
		/// Resolution order for one employee and day: a day-specific record if one exists, else the
		/// weekly schedule's entry for that weekday, else an empty day for locid.
		/// </summary>
		public virtual EmpSchedDay getEmpSchedd(int empid, DateTime? dt, int locid)
		{
			EmpSchedDay[] esd = this.data.getDayEmpScheds(empid, dt, dt);
			if (esd.Length != 0)
			{
				return esd[0];
			}
			EmpSched es = this.data.getEmpSched(dt, empid);
			if (es == null)
			{
				return new EmpSchedDay(empid, dt, null, locid);
			}
			return es.getDay(CDate.getDayOfWeek(dt));
		}

		public virtual EmpSchedDay[] getEmpSchedDays(int empid, DateTime? sdate, DateTime? edate)
		{
			return this.data.getDayEmpScheds(empid, sdate, edate);
		}

        public EmpSchedDay[] getEmpSchedDaysOffs(DateTime? d1, DateTime d2)
        {
            return data.getEmpSchedDaysOffs(d1, d2);
        }

        public virtual EmpSched[] getEmpScheds(int empid, DateTime? sdate, DateTime? edate)
		{
			return this.data.getEmpScheds(empid, sdate, edate);
		}

		/// <summary>
		/// Builds one week per 7-day step from sdate while the step is still strictly before edate.
		/// Both dates must have values, because .Value is read on them.
		/// </summary>
		public virtual EmpSched[] getEmpSchedWeeks(int empid, DateTime? sdate, DateTime? edate, int locid)
		{
			List<EmpSched> scheds = new List<EmpSched>();
			for (DateTime? i = sdate; DateTime.Compare(i.Value, edate.Value) == -1; i = new DateTime?(i.Value.AddDays(7d)))
			{
				scheds.Add(this.getEmpSchedWeek(empid, i, locid));
			}
			return scheds.ToArray();
		}

		/// <summary>
		/// Assembles the seven day texts of one week, ending on the day whose CDate index is 6.
		/// </summary>
		public virtual EmpSched getEmpSchedWeek(int empid, DateTime? dt, int locid)
		{
			EmpSched ret = new EmpSched(empid, dt, locid);
			DateTime et = NORMETOAdmin.convertSQLtoDT(dt);
			int dow = CDate.getDayOfWeek(dt);
			// Moves et forward to the week's last index; for example, index 2 adds 4 days.
			if (dow != 6)
			{
				et = et.AddDays((double)(6 - dow));
			}
			EmpSched es = this.data.getEmpSched(NORMETOAdmin.convertDTtoSQL(et), empid);
			// Fills day slots from index 6 down to 0. When the schedule in hand starts after the
			// previous day, the schedule in force on that earlier day is fetched, so each weekday
			// reads from whichever weekly schedule applied on that date.
			for (int i = 0; i < 7; i++)
			{
				ret.xml[6 - i] = es.xml[6 - i];
				if (es.day.HasValue && es.day > NORMETOAdmin.convertDTtoSQL(et.AddDays((double)(-i - 1))))
				{
					es = this.data.getEmpSched(NORMETOAdmin.convertDTtoSQL(et.AddDays((double)(-i - 1))), empid);
				}
			}
			// Day-specific records within the week overwrite the slot for their own weekday.
			EmpSchedDay[] esd = this.data.getDayEmpScheds(empid, NORMETOAdmin.convertDTtoSQL(et.AddDays(-6d)), NORMETOAdmin.convertDTtoSQL(et));
			if (esd.Length != 0)
			{
				for (int i = 0; i < esd.Length; i++)
				{
					ret.xml[CDate.getDayOfWeek(esd[i].day)] = esd[i].dayxml;
				}
			}
			return ret;
		}

		public virtual Schedule[] getExams(int acctid)
		{
			return this.data.getExams(acctid);
		}

		public virtual string getExpr(string text)
		{
			return this.data.getExpr(text);
		}

		public virtual Frame getFrame(long upc)
		{
			return this.data.getFrame(upc);
		}

		public virtual string[] getFrameColorFromUPCCD(string man, string collect, string name)
		{
			return this.data.getFrameColorFromUPCCD(man, collect, name);
		}

		public virtual string[] getFrameEyeFromUPCCD(string man, string collect, string name, string color)
		{
			return this.data.getFrameEyeFromUPCCD(man, collect, name, color);
		}

		public virtual Frame getFrameFromUPCCD(string man, string collect, string name, string color, string eye)
		{
			return this.data.getFrameFromUPCCD(man, collect, name, color, eye);
		}

		public virtual Frame_Log[] getFrameLog(DateTime? sday, DateTime? eday)
		{
			return this.data.getFrameLog(sday, eday);
		}

		public virtual Frame_Log[] getFrameLog(int fpid, int acctid)
		{
			return this.data.getFrameLog(fpid, acctid);
		}

		public virtual string[] getFrameNameFromUPCCD(string man, string collect, bool includeALL)
		{
			return this.data.getFrameNameFromUPCCD(man, collect, includeALL);
		}

		/// <summary>
		/// The frame-order overloads pass 0 for the account when filtering by status or by dates;
		/// the VW variant passes true as the last flag.
		/// </summary>
		public virtual FramePageData[] getFramePageData(int acctid)
		{
			return this.data.getFramesPage(acctid, null, null, null, false);
		}

		public virtual FramePageData[] getFramePageData(string status)
		{
			return this.data.getFramesPage(0, null, null, status, false);
		}

		public virtual FramePageData[] getFramePageData(DateTime? sdate, DateTime? edate)
		{
			return this.data.getFramesPage(0, sdate, edate, null, false);
		}

		public virtual FramePageData[] getFramePageDataExpected(DateTime? sdate, DateTime? edate)
		{
			return this.data.getFramesPageExpected(0, sdate, edate, null, false);
		}

		public virtual FramePageData[] getFramePageDataVW()
		{
			return this.data.getFramesPage(0, null, null, null, true);
		}

		public virtual Trans[] getFrameTrans(DateTime? d1, DateTime? d2)
		{
			return this.data.getFrameTrans(d1, d2);
		}

		public virtual HCFA_data[] getHCFA_data(int invoiceid)
		{
			return this.data.getHCFA_data(invoiceid);
		}

		public virtual HCFA_data getHCFA_data(int invoiceid, int insid)
		{
			return this.data.getHCFA_data(invoiceid, insid);
		}

		/// <summary>
		/// Moves the end date one day later so that orders stamped on d2 itself fall inside the
		/// range.
		/// </summary>
		public virtual HCFA_print[] getHCFA_print(DateTime? d1, DateTime? d2)
		{
			d2 = NORMETOAdmin.convertDTtoSQL(NORMETOAdmin.convertSQLtoDT(d2).AddDays(1d));
			return this.data.getHCFA_print(0, 0, d1, d2);
		}

		public virtual HCFA_print[] getHCFA_print(int invoiceid, int insid)
		{
			return this.data.getHCFA_print(invoiceid, insid, null, null);
		}

		public virtual int getHCFAmaxbatchid()
		{
			return this.data.getHCFAmaxbatchid();
		}

		public virtual Help_Log[] getHelpLog()
		{
			return this.data.getHelpLog();
		}

		public virtual string getINIData(int fid)
		{
			return this.data.getINIdata(fid);
		}

		public virtual string getIniValue(string value)
		{
			return this.getIniValue(value, this.inifile);
		}

		/// <summary>
		/// Reads the file line by line and returns the text after the first line starting with
		/// "name=". The match is case-sensitive and exact on the prefix, so "User" does not match
		/// "user=". A missing file, a missing key or a read error gives null.
		/// </summary>
		public virtual string getIniValue(string value, string location)
		{
			if (System.IO.File.Exists(location))
			{
				try
				{
					StreamReader reader = new StreamReader(location);
					try
					{
						for (int index = 0; !reader.EndOfStream; index++)
						{
							string line = reader.ReadLine();
							if (line.StartsWith(new StringBuilder().Append(value).Append('=').ToString()))
							{
								return Strings.DoSubString(line, Strings.DoLength(value) + 1);
							}
						}
					}
					finally
					{
						reader.Close();
					}
				}
				catch (Exception)
				{
				}
			}
			return null;
		}

		public virtual long getInsBalance(int acctid)
		{
			return this.data.getInsBalance(acctid);
		}

		public virtual long getInsBalPatient(int insid, int acctid)
		{
			return this.data.getInsBalPatient(insid, acctid);
		}



		public virtual byte[][] getInsCard(int acctid, int index)
		{
			return this.data.getInsCard(acctid, index);
		}

		public virtual int[] getInsFromPat(int acctid)
		{
			return this.data.getInsFromPat(acctid);
		}

		public virtual string[] getInsightFiles()
		{
			return this.data.getInsightFiles();
		}

		public virtual Insurance getInsurance(int insid)
		{
			return this.data.getIns(insid);
		}

		public virtual Insurance getInsurance(string name)
		{
			return this.data.getIns(name);
		}

		public virtual Insurance[] getInsurances()
		{
			return this.data.getInsurances();
		}

		public virtual Frame_Log[] getInvLog(int fpid, int acctid)
		{
			return this.data.getInvLog(fpid, acctid);
		}

		public virtual Invoice getInvoice(int invoiceid)
		{
			return this.data.getInvoice(invoiceid);
		}

		public virtual Invoice_View getInvoiceView()
		{
			return this.data.getInvoiceView();
		}

		public virtual Invoice getInvoiceWithTrans(int invoiceid)
		{
			return this.data.getInvoiceWithTrans(invoiceid);
		}

		public virtual Invoice[] getInvs(int acctid)
		{
			return this.data.getInvoices(acctid, null, true);
		}

		/// <summary>
		/// Both dates are required, otherwise an empty array is returned; reversed dates are
		/// swapped before querying.
		/// </summary>
		public virtual Invoice[] getInvs(DateTime? dt1, DateTime? dt2)
		{
			if (!(dt1.HasValue & dt2.HasValue))
			{
				return new Invoice[0];
			}
			if (!(dt2.GetValueOrDefault() >= dt1.GetValueOrDefault()))
			{
				return this.data.getInvs(dt2, dt1);
			}
			return this.data.getInvs(dt1, dt2);
		}

		public virtual Invoice[] getInvsNoTrans(int acctid)
		{
			return this.data.getInvoices(acctid, null, false);
		}

		/// <summary>
		/// Labs and vendors are read through one DataBean method by table name, the same tables
		/// that createLab and createVen write.
		/// </summary>
		public virtual Manufacturer getLab(int manid)
		{
			return this.data.getManLabVen("cnilabs", manid);
		}

		public virtual string getLabContactNum(string name)
		{
			return this.data.getLabContactNum(name);
		}

		public virtual string[] getLabs()
		{
			return this.data.getLabVen("cnilabs");
		}

		public virtual DateTime? getLastExam(int acctid)
		{
			return this.data.getLastExam(acctid);
		}

		public virtual pcHelp[] getLastExams()
		{
			return this.data.getLastExams();
		}

		public virtual Schedule[] getLastExams(int acctid)
		{
			return this.data.getLastExams(acctid);
		}

		public virtual Invoice getLastInvoice(int acctid)
		{
			return this.data.getLastInvoice(acctid);
		}

		public virtual Invoice[] getLastInvoiceNum(int acctid, DateTime? d, int invnum)
		{
			return this.data.getLastInvoiceNum(acctid, d, invnum);
		}

		public virtual MedComp getLastMedComp(int acctid)
		{
			return this.data.getMedComp(acctid, null);
		}

		public virtual LetterMod[] getLetterMod()
		{
			return this.data.getLetterMod();
		}

		public virtual Pat[] getLinkedPats(int family_id)
		{
			return this.data.getLinkedPats(family_id);
		}

		public virtual Machine getMachine(int macid)
		{
			return this.data.getMachine(macid);
		}

		public virtual Machine[] getMachines()
		{
			return this.data.getAllMachines();
		}

		public virtual Manufacturer getMan(int manid)
		{
			return this.data.getMan(manid);
		}

		public virtual string[] getManufacturers()
		{
			return this.data.getMans();
		}

		public virtual MedComp[] getMedComp(int acctid)
		{
			return this.data.getMedComp(acctid);
		}

		public virtual MedComp[] getMedComp(DateTime? d1, DateTime? d2)
		{
			return this.data.getMedComp(d1, d2);
		}

		public virtual MedComp getMedComp(int acctid, DateTime? d)
		{
			return this.data.getMedComp(acctid, d);
		}

		public virtual MedComp[] getMedCompRX(int acctid)
		{
			return this.data.getMedCompRX(acctid);
		}

		public virtual MedComp[] getMedCompRX(DateTime? d1, DateTime? d2)
		{
			return this.data.getMedCompRX(d1, d2);
		}

		public virtual MedComp getMedCompRX(int acctid, DateTime? d)
		{
			return this.data.getMedCompRX(acctid, d);
		}

		public virtual Comment[] getMedComs(int acctid)
		{
			return this.data.getComments(acctid, 'M');
		}

		public virtual File[] getMedRecImage(int acctid)
		{
			return this.data.getMedRecImage(acctid);
		}

		public virtual File getMedRecImage(int acctid, int fid)
		{
			return this.data.getMedRecImage(acctid, fid);
		}

		/// <summary>
		/// Parses money text into cents. Null or "" gives 0. A leading "(" removes the first and
		/// last characters, and a leading "$" is dropped.
		/// </summary>
		public static long getMoneyValue(string temp)
		{
			try
			{
				if (temp == null)
				{
					return 0L;
				}
				if (string.Equals(temp, ""))
				{
					return 0L;
				}
				if (Strings.DoStartsWith(temp, "("))
				{
					temp = Strings.DoSubString(temp, 1, Strings.DoLength(temp) - 1);
				}
				if (Strings.DoCharAt(temp, 0) == '$')
				{
					temp = Strings.DoSubString(temp, 1);
				}
				// Pads or moves the decimal so the digits read as cents. For example, "12" gives
				// "1200", "12." gives "1200", "12.5" gives "1250", and "12.34" gives "1234". With
				// three or more decimals no branch applies, the point stays, long.Parse throws,
				// and the result is 0.
				int point = temp.IndexOf('.');
				if (point == -1)
				{
					temp = new StringBuilder().Append(temp).Append("00").ToString();
				}
				else if (point == Strings.DoLength(temp) - 1)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, point)).Append("00").ToString();
				}
				else if (point == Strings.DoLength(temp) - 2)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, point)).Append(Strings.DoSubString(temp, point + 1)).Append('0').ToString();
				}
				else if (point == Strings.DoLength(temp) - 3)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, point)).Append(Strings.DoSubString(temp, point + 1)).ToString();
				}
				else if (point > Strings.DoLength(temp) - 3)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, point)).Append(Strings.DoSubString(temp, point + 1, point + 3)).ToString();
				}
				return long.Parse(temp);
			}
			catch (Exception)
			{
			}
			return 0L;
		}

		/// <summary>
		/// Covers dt through the day before the same date next month; for example, 2024-02-01 gives
		/// 2024-02-01 to 2024-02-29.
		/// </summary>
		public virtual Schedule[] getMonthlySchedule(DateTime? dt, int empid)
		{
			DataBean dataBean = this.data;
			DateTime? dateTime = dt;
			DateTime base_ = NORMETOAdmin.convertSQLtoDT(dt);
			base_ = base_.AddMonths(1);
			return dataBean.getAllScheds(dateTime, NORMETOAdmin.convertDTtoSQL(base_.AddDays(-1d)), empid);
		}

		public virtual DateTime? getNextExam(int acctid)
		{
			return this.data.getNextExam(acctid);
		}

		public virtual Schedule[] getNextExams(int acctid)
		{
			return this.data.getNextExams(acctid);
		}

		public virtual Schedule getNextExamSched(int acctid)
		{
			return this.data.getNextExamSched(acctid);
		}

		/// <summary>
		/// Reads the leading numeric part of a bill id, allowing one decimal point. It stops at the
		/// first other character or at a second point. For example, "12A" gives 12, "3.5.1" gives
		/// 3.5, and "A1" gives 0. Null, empty or unparsable input gives 0.
		/// </summary>
		private float getNum(string temp)
		{
			try
			{
				if (temp == null || Strings.DoLength(temp) == 0)
				{
					return 0.0f;
				}
				char[] c = temp.ToCharArray();
				bool hasPt = false;
				for (int i = 0; i < c.Length; i++)
				{
					if (!char.IsDigit(c[i]))
					{
						if (c[i] != '.')
						{
							if (i == 0)
							{
								return 0.0f;
							}
							return float.Parse(temp.Substring(0, i));
						}
						if (hasPt)
						{
							if (i == 1)
							{
								return 0.0f;
							}
							return float.Parse(temp.Substring(0, i));
						}
						hasPt = true;
					}
				}
				return float.Parse(temp);
			}
			catch (Exception)
			{
			}
			return 0.0f;
		}

		/// <summary>
		/// Parses text into thousandths, the counterpart of displayNumber. For example, "2" gives
		/// 2000, "1.5" gives 1500, and "1.234" gives 1234. More than three decimals leaves the
		/// point in, so parsing fails and 0 is returned. Null or "" also gives 0.
		/// </summary>
		public static long getNumberValue(string temp)
		{
			try
			{
				if (temp == null)
				{
					return 0L;
				}
				if (string.Equals(temp, ""))
				{
					return 0L;
				}
				int num = temp.IndexOf('.');
				if (num == -1)
				{
					temp = new StringBuilder().Append(temp).Append("000").ToString();
				}
				else if (num == Strings.DoLength(temp) - 1)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, num)).Append("000").ToString();
				}
				else if (num == Strings.DoLength(temp) - 2)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, num)).Append(Strings.DoSubString(temp, num + 1)).Append("00").ToString();
				}
				else if (num == Strings.DoLength(temp) - 3)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, num)).Append(Strings.DoSubString(temp, num + 1)).Append("0").ToString();
				}
				else if (num == Strings.DoLength(temp) - 4)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, num)).Append(Strings.DoSubString(temp, num + 1)).ToString();
				}
				else if (num > Strings.DoLength(temp) - 4)
				{
					temp = new StringBuilder().Append(Strings.DoSubString(temp, 0, num)).Append(Strings.DoSubString(temp, num + 1, num + 4)).ToString();
				}
				return long.Parse(temp);
			}
			catch (Exception)
			{
			}
			return 0L;
		}

		public virtual int getNumVisits(int acctid, DateTime startdate)
		{
			return this.data.getNumVisits(acctid, startdate);
		}

		public virtual Rslip[] getOpenRslip()
		{
			return this.data.getOpenRslip();
		}

		/// <summary>
		/// Produces text like "(34) dob:01/02/1990". An age of 0, whether from a missing birthday
		/// or an infant, gives "".
		/// </summary>
		public virtual string getPatAge(int acctid)
		{
			DateTime? bday = this.getPatBday(acctid);
			int age = NORMETOAdmin.getAge(bday);
			if (age != 0)
			{
				return new StringBuilder().Append("(").Append(age).Append(") dob:").Append(NORMETOAdmin.displayDate(bday)).ToString();
			}
			return "";
		}

		public virtual long getPatBalance(int acctid)
		{
			return this.data.getPatBalance(acctid);
		}

		/// <summary>
		/// Searches the cache from its end when memory is on, then falls back to the database when
		/// no birthday was found there.
		/// </summary>
		public virtual DateTime? getPatBday(int acctid)
		{
			DateTime? d = null;
			if (this.memory)
			{
				for (int i = this.pats.Count - 1; i >= 0; i += -1)
				{
					if (((Pat)this.pats[i]).acctid == acctid)
					{
						d = ((Pat)this.pats[i]).birthday;
						break;
					}
				}
			}
			if (!d.HasValue)
			{
				d = this.data.getPatBday(acctid);
			}
			return d;
		}

		/// <summary>
		/// Reading a file is itself logged, at warning level 1.
		/// </summary>
		public virtual byte[] getPatFile(int fid, int acctid, int tbl)
		{
			this.addUserLog(10, 2, new StringBuilder().Append("").Append(fid).ToString(), 1, acctid);
			return this.data.getPatFile(fid, tbl);
		}

		public virtual File[] getPatFiles(int acctid)
		{
			return this.data.getOtherFile(acctid);
		}

		public virtual Patient getPatient(int acctid)
		{
			return this.data.getPatient(acctid);
		}

		public virtual Patient getPatientFromInvoice(int invoiceid)
		{
			int acctid = this.data.getAcctidFromInvoice(invoiceid);
			return this.data.getPatient(acctid);
		}

		/// <summary>
		/// Looks up the insurances whose ids sit under the "aa", "ba" and "ca" keys, in that order.
		/// A zero id or an unknown insurance is skipped, so the array has between 0 and 3 entries.
		/// </summary>
		public virtual Insurance[] getPatientIns(Patient pat)
		{
			List<Insurance> ret = new List<Insurance>();
			int insid = pat.getIntValue("aa");
			if (insid != 0)
			{
				Insurance ins = this.data.getIns(insid);
				if (ins != null)
				{
					ret.Add(ins);
				}
			}
			insid = pat.getIntValue("ba");
			if (insid != 0)
			{
				Insurance ins = this.data.getIns(insid);
				if (ins != null)
				{
					ret.Add(ins);
				}
			}
			insid = pat.getIntValue("ca");
			if (insid != 0)
			{
				Insurance ins = this.data.getIns(insid);
				if (ins != null)
				{
					ret.Add(ins);
				}
			}
			return ret.ToArray();
		}

		public virtual Insurance[] getPatientIns(int acctid)
		{
			Patient pat = this.data.getPatient(acctid);
			return this.getPatientIns(pat);
		}

		/// <summary>
		/// Account 0 gives a fixed placeholder. In memory mode the cache is searched first;
		/// otherwise, or on a miss, the database name is used.
		/// </summary>
		public virtual string getPatientName(int acctid)
		{
			if (acctid == 0)
			{
				return "No Patient Selected";
			}
			if (this.memory)
			{
				if (this.pats != null)
				{
					for (int i = 0; i < this.pats.Count; i++)
					{
						if (((Pat)this.pats[i]).acctid == acctid)
						{
							return Patient.getName((Pat)this.pats[i]);
						}
					}
				}
				return this.data.getPatNameNumber(acctid, false);
			}
			return this.data.getPatNameNumber(acctid, false);
		}

		public virtual Patient[] getPatientPastDue(bool credit)
		{
			return this.data.getPatientPastDue(credit);
		}

		/// <summary>
		/// In memory mode only the cache is searched, and a miss gives "Patient Not Found" with no
		/// database fallback, so pats must already be loaded.
		/// </summary>
		public virtual string getPatientPhoneNum(int acctid)
		{
			if (this.memory)
			{
				for (int i = this.pats.Count - 1; i >= 0; i += -1)
				{
					if (((Pat)this.pats[i]).acctid == acctid)
					{
						return new StringBuilder().Append("(").Append(Patient.getAreaCode(((Pat)this.pats[i]).phone)).Append(") ").Append(Patient.getPhoneNum(((Pat)this.pats[i]).phone)).ToString();
					}
				}
				return "Patient Not Found";
			}
			return this.data.getPatNameNumber(acctid, true);
		}

		/// <summary>
		/// Turns one search box into a single criterion chosen by type. 0 means "last,first", 1
		/// means "first,last", 2 an account, 3 a phone, 4 a birthday, 5 "zip,last", 6 an employer,
		/// and anything else a note. Text without a comma fills only the first field.
		/// </summary>
		public virtual Pat[] getPatients(string text, int type)
		{
			string last = null;
			string first = null;
			string acctid = null;
			string phone = null;
			string birthday = null;
			string zip = null;
			string employer = null;
			string c_note = null;
			if (type == 0)
			{
				int num = text.IndexOf(',');
				if (num == -1)
				{
					last = text;
				}
				else
				{
					last = Strings.DoSubString(text, 0, num - 1);
					first = Strings.DoSubString(text, num + 1);
				}
			}
			else if (type == 1)
			{
				int num = text.IndexOf(',');
				if (num == -1)
				{
					first = text;
				}
				else
				{
					first = Strings.DoSubString(text, 0, num - 1);
					last = Strings.DoSubString(text, num + 1);
				}
			}
			else if (type == 2)
			{
				acctid = text;
			}
			else if (type == 3)
			{
				phone = text;
			}
			else if (type == 4)
			{
				// A birthday typed as month/day/year becomes a year-month-day pattern with %
				// wildcards. "3/7/85" gives "85%-3-7" because a year shorter than 4 characters
				// gets a trailing %. "3/7" gives "%-3-7", and a single part gives "%-%-" plus that
				// part.
				char[] x = new char[]{'/'};
				string[] text2 = text.Split(x);
				if (text2.Length == 3)
				{
					if (Strings.DoLength(text2[2]) < 4)
					{
						text2[2] = new StringBuilder().Append(text2[2]).Append("%").ToString();
					}
					birthday = new StringBuilder().Append(text2[2]).Append('-').Append(text2[0]).Append('-').Append(text2[1]).ToString();
				}
				else if (text2.Length == 2)
				{
					birthday = new StringBuilder().Append("%-").Append(text2[0]).Append('-').Append(text2[1]).ToString();
				}
				else
				{
					birthday = new StringBuilder().Append("%-%-").Append(text2[0]).ToString();
				}
			}
			else if (type == 5)
			{
				int num = text.IndexOf(',');
				if (num == -1)
				{
					zip = text;
				}
				else
				{
					zip = Strings.DoSubString(text, 0, num - 1);
					last = Strings.DoSubString(text, num + 1);
				}
			}
			else if (type == 6)
			{
				employer = text;
			}
			else
			{
				c_note = text;
			}
			return this.data.getPatients(last, first, acctid, phone, birthday, zip, employer, c_note);
		}

		public virtual Pat[] getPatients(string last, string first)
		{
			return this.data.getPatients(last, first, null, null, null, null, null, null);
		}

		/// <summary>
		/// Stored inverted: record 16 holding "1" means memory is off, matching writePatMemory,
		/// which writes the negated flag.
		/// </summary>
		public virtual bool getPatMemory()
		{
			string flag = this.data.getINIdata(16);
			return !string.Equals("1", flag);
		}

		public virtual PhoneCallReport[] getPatNot(DateTime? d1, DateTime? d2, bool frames, bool contacts, DateTime? d3, DateTime? d4, bool frames_tb, bool contacts_tb)
		{
			return this.data.getPatNot(d1, d2, frames, contacts, d3, d4, frames_tb, contacts_tb);
		}

		public virtual Patient[] getPatReferral(DateTime? sdate, DateTime? edate)
		{
			return this.data.getPatReferral(sdate, edate);
		}

		public virtual Patient[] getPats(DateTime? day)
		{
			return this.data.getPats(day, null, false);
		}

		public virtual Patient[] getPats(DateTime? day, DateTime? eday)
		{
			return this.data.getPats(day, eday, false);
		}

		public virtual Patient[] getPatsOrderByAcctid()
		{
			return this.data.getPats(null, null, true);
		}

		public virtual long getPatTotals(int acctid, DateTime startdate)
		{
			return this.data.getPatTotals(acctid, startdate);
		}

		public virtual Comment[] getPerComs(int acctid)
		{
			char[] type = new char[2];
			type[0] = 'C';
			type[1] = 'N';
			return this.data.getComments(acctid, type);
		}

        public MedComp[] getPersDates(int acctid)
        {
            return data.getPersDates(acctid);
        }

        public virtual string getPostLetter(int num, int num2)
		{
			return this.data.getPostLetter(num, num2);
		}

		/// <summary>
		/// Letter part 0 holds one control per line. Reading stops at the first empty line or at
		/// the end, and any exception yields whatever was read so far.
		/// </summary>
		public virtual WizControl[] getPostLetterWC(int letter)
		{
			ArrayList ret = new ArrayList();
			try
			{
				StringReader dr = new StringReader(this.data.getPostLetter(letter, 0));
				string line = string.Empty;
				while ((line = dr.ReadLine()) != null)
				{
					if (((line == null) || string.Equals(line, "")))
					{
						break;
					}
					ret.Add(new WizControl(line));
				}
				dr.Close();
			}
			catch (Exception)
			{
			}
			return (WizControl[])(ret.ToArray(Type.GetType("normeto.libs.WizControl")));
		}

		/// <summary>
		/// Same line format as getPostLetterWC, but for letter part 2, which holds the fields.
		/// </summary>
		public virtual WizField[] getPostLetterWF(int letter)
		{
			ArrayList ret = new ArrayList();
			try
			{
				StringReader dr = new StringReader(this.data.getPostLetter(letter, 2));
				string line = string.Empty;
				while ((line = dr.ReadLine()) != null)
				{
					if (((line == null) || string.Equals(line, "")))
					{
						break;
					}
					ret.Add(new WizField(line));
				}
				dr.Close();
			}
			catch (Exception)
			{
			}
			return (WizField[])(ret.ToArray(Type.GetType("normeto.libs.WizField")));
		}

		public virtual string getPostLetterXML(int num)
		{
			return this.data.getPostLetter(num, 1);
		}

		public virtual RecallReport[] getRecallAppts(DateTime? sdate, DateTime? edate)
		{
			return this.data.getRecallAppts(sdate, edate);
		}

		public virtual Patient[] getRecallPatsLastExam(DateTime? d1, DateTime? d2)
		{
			return this.data.getRecallPatsLastExam(d1, d2, true);
		}

		public virtual PatRecall[] getRecalls(int acctid)
		{
			return this.data.getRecalls(acctid);
		}

		public virtual PatRecall[] getRecalls(DateTime? d1, DateTime? d2)
		{
			return this.data.getRecalls(d1, d2);
		}

		public virtual RecallTemplate[] getRecallTemplates()
		{
			return this.data.getRecallTemplates();
		}

		public virtual RecallType getRecallType(int rtid)
		{
			return this.data.getRecallType(rtid);
		}

		public virtual RecallType[] getRecallTypes()
		{
			return this.data.getRecallTypes();
		}

		public virtual RecForProc[] getRecForProcs()
		{
			return this.data.getRecForProcs();
		}

		public virtual Reminder[] getRems(DateTime? date)
		{
			return this.data.getRems(date);
		}

		public virtual Rslip getRslip(int acctid)
		{
			return this.data.getRslip(acctid);
		}

		public virtual Schedule[] getSchedd(DateTime? dt)
		{
			return this.data.getSched(dt);
		}

		public virtual Schedule[] getScheds(DateTime d1, DateTime d2)
		{
			return this.data.getScheds(d1, d2);
		}

		public virtual Schedule[] getSchedSignedIn()
		{
			return this.data.getSchedSignedIn();
		}

		/// <summary>
		/// Finds free appointment slots for one employee. It returns up to about sixteen Schedule
		/// entries, each a run of free slots at least duration long, with the run's full length as
		/// its duration.
		/// </summary>
		public virtual Schedule[] getSearchSched(int empid, DateTime? date, int duration, bool[] days, int interval)
		{
			this.addUserLog(13, 2, new StringBuilder().Append(date).Append(" ").Append(duration).ToString(), 1, 0);
			// Slots needed, rounded up; for example, 40 minutes at interval 15 gives 2 slots plus
			// 1 for the remainder, so 3.
			int len = duration / interval;
			if (duration % interval != 0)
			{
				len++;
			}
			ArrayList ret = new ArrayList(10);
			DateTime d = new DateTime(date.GetValueOrDefault().Year, date.GetValueOrDefault().Month, date.GetValueOrDefault().Day, date.GetValueOrDefault().Hour, date.GetValueOrDefault().Minute, date.GetValueOrDefault().Second);
			d.Add(TimeSpan.FromHours(5d));
			int day = 0;
			for (int i = 0; i < 31; i++)
			{
				d.Add(TimeSpan.FromHours(5d));
				day = i % 7;
				if (days[day])
				{
					EmpSched es = this.data.getEmpSched(new DateTime?(DateTime.Now), empid);
					if (es.xml[day] != null && Strings.DoLength(es.xml[day]) != 0)
					{
						// One flag per slot between the weekday's start and end times. Slots
						// covered by lunch and by existing appointments are set to true.
						int start_num = this.convertTime_num(es.getsTime(day), interval);
						bool[] app = new bool[this.convertTime_num(es.geteTime(day), interval) - start_num];
						int l_start = this.convertTime_num(es.getlTime(day), interval) - start_num;
						int llen = es.getlmin(day) / interval;
						if (llen % interval != 0)
						{
							llen++;
						}
						for (int q = 0; q < llen; q++)
						{
							if (app.Length > l_start + q)
							{
								app[l_start + q] = true;
							}
						}
						Schedule[] scheds = this.data.getSched(new DateTime?(DateTime.Now), empid);
						for (int p = 0; p < scheds.Length; p++)
						{
							int num3 = this.convertTime_num(scheds[p].time, interval) - start_num;
							llen = scheds[p].duration / interval;
							if (scheds[p].duration % interval != 0)
							{
								llen++;
							}
							for (int p2 = 0; p2 < llen; p2++)
							{
								if (num3 + p2 >= 0 && num3 + p2 < app.Length)
								{
									app[num3 + p2] = true;
								}
							}
						}
						// Counts runs of free slots. When a run of at least len slots ends, its
						// first slot is start_num + num − inc. For example, with start_num 36, num
						// 10, inc 4 and interval 15, slot 42 becomes 630 minutes, so 10:30 lasting
						// 60 minutes.
						int inc = 0;
						for (int num = 0; num < app.Length; num++)
						{
							if (!app[num])
							{
								inc++;
							}
							else
							{
								if (inc >= len)
								{
									int mins = (start_num + num - inc) * interval;
									DateTime st = this.convertNum_Time(mins);
									ret.Add(new Schedule(0, 0, new DateTime?(DateTime.Now), new DateTime?(st), inc * interval, empid, null, false, null, false, false, null, 0, false, false, false, false, 0, false, 0, false, null));
								}
								inc = 0;
							}
						}
						// A free run reaching the end of the day is closed here, because no booked
						// slot follows to end it.
						if (inc >= len)
						{
							int mins = (start_num + app.Length - inc) * interval;
							DateTime st = this.convertNum_Time(mins);
							ret.Add(new Schedule(0, 0, new DateTime?(DateTime.Now), new DateTime?(st), inc * interval, empid, null, false, null, false, false, null, 0, false, false, false, false, 0, false, 0, false, null));
						}
						if (ret.Count > 15)
						{
							break;
						}
					}
				}
			}
			return (Schedule[])(ret.ToArray(Type.GetType("normeto.libs.Schedule")));
		}

		public virtual Patient[] getSkippedPatients()
		{
			return this.data.getSkippedPatients();
		}

		public virtual Schedule[] getSkippedScheds()
		{
			return this.data.getSkippedScheds();
		}

		public virtual string[] getStations()
		{
			return this.data.getStations();
		}

		public virtual byte[] getSysFile(int fid)
		{
			return this.data.getSysFile(fid);
		}

		public virtual Trans[] getTrans(DateTime? d)
		{
			return this.data.getTrans(d, null, null);
		}

		public virtual Trans[] getTrans(DateTime? d, DateTime? d2)
		{
			return this.data.getTrans(d, d2, null);
		}

		public virtual Trans[] getTrans(DateTime? d, DateTime? d2, string[] @checked)
		{
			return this.data.getTrans(d, d2, @checked);
		}

		public virtual TransP[] getTransP(DateTime? d)
		{
			return this.getTransP(d, null, -1);
		}

		public virtual TransP[] getTransP(DateTime? d, DateTime? d2)
		{
			return this.getTransP(d, d2, -1);
		}

		public virtual TransP[] getTransP(DateTime? d, DateTime? d2, int type)
		{
			return this.data.getTransP(d, d2, type);
		}

		public virtual string getTrue(bool test)
		{
			if (test)
			{
				return "Yes";
			}
			return "No";
		}

		/// <summary>
		/// When the full code is not found, retries with its last digit dropped; for example,
		/// 123456789012 is retried as 12345678901.
		/// </summary>
		public virtual UPC getUPC(long upc)
		{
			UPC u = this.data.getUPC(upc);
			if (u != null)
			{
				return u;
			}
			return this.data.getUPC(upc / 10L);
		}

		public virtual Patient[] getUser(string last, string first)
		{
			return this.data.checkUser(last, first);
		}

		public virtual Userlog[] getUserLog(DateTime? sdate, DateTime? edate, string station, int user, int security, int acctid, int[][] nums)
		{
			return this.getUserLog(sdate, edate, station, user, security, acctid, nums, null);
		}

		public virtual Userlog[] getUserLog(DateTime? sdate, DateTime? edate, string station, int user, int security, int acctid, int[][] nums, string xml)
		{
			return this.data.getUserLog(sdate, edate, station, user, security, acctid, nums, xml);
		}

		public virtual string[] getUsers()
		{
			return this.data.getUsers();
		}

		public virtual Manufacturer getVen(int manid)
		{
			return this.data.getManLabVen("cnivendors", manid);
		}

		public virtual string getVenContactNum(string name)
		{
			return this.data.getVenContactNum(name);
		}

		public virtual string[] getVens()
		{
			return this.data.getLabVen("cnivendors");
		}

		public virtual Invoice[] getVoidedInvoice(DateTime? d)
		{
			return this.data.getVoidedInvoice(d, null);
		}

		public virtual Invoice[] getVoidedInvoice(DateTime? d, DateTime? d2)
		{
			return this.data.getVoidedInvoice(d, d2);
		}

		public virtual string getVWURL()
		{
			return this.data.getVWdata(1);
		}

		/// <summary>
		/// Returns username and password from the u and p elements of the stored xml. A missing
		/// record or a missing element gives two empty strings.
		/// </summary>
		public virtual string[] getVWUser()
		{
			string val = this.data.getVWdata(0);
			if (val == null || string.Equals(val, ""))
			{
				string[] arr = new string[2];
				arr[0] = "";
				arr[1] = "";
				return arr;
			}
			string user = CNIcomponent.getStrFromXML(val, "u");
			string pass = CNIcomponent.getStrFromXML(val, "p");
			if (user == null || pass == null)
			{
				string[] arr = new string[2];
				arr[0] = "";
				arr[1] = "";
				return arr;
			}
			string[] arr2 = new string[2];
			arr2[0] = user;
			arr2[1] = pass;
			return arr2;
		}

		public virtual webLink getWebLink()
		{
			return this.data.getWebLink();
		}

		public virtual Schedule[] getWeeklyMissingScheds(DateTime? dt)
		{
			return this.data.getAllMissingScheds(dt, NORMETOAdmin.convertDTtoSQL(NORMETOAdmin.convertSQLtoDT(dt).AddDays(6d)));
		}

		public virtual Schedule[] getWeeklySchedule(DateTime? dt, int empid)
		{
			return this.data.getAllScheds(dt, NORMETOAdmin.convertDTtoSQL(NORMETOAdmin.convertSQLtoDT(dt).AddDays(6d)), empid);
		}

		public virtual long getYearlyInsuranceTotals(int acctid, int insid, DateTime startdate)
		{
			return this.data.getYearlyInsuranceTotals(acctid, insid, startdate);
		}

		public virtual bool installUpdate(string version, BackgroundWorker bw)
		{
			return this.getCbean().installUpdate(version, bw);
		}

		/// <summary>
		/// The only check for a failed constructor; every forwarding method dereferences data.
		/// </summary>
		public virtual bool isConnected()
		{
			return this.data != null;
		}

		/// <summary>
		/// A shallow copy: the clone shares the DataBean, the CrystalBean and the pats list with
		/// the original.
		/// </summary>
		protected object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}

		/// <summary>
		/// Moves every transaction, payment and patient reference from insid1 to insid2 and reports
		/// progress through bw, which must not be null. Equal ids return false without changes.
		/// </summary>
		public virtual bool mergeIns(int insid1, int insid2, BackgroundWorker bw)
		{
			if (insid1 == insid2)
			{
				return false;
			}
			bw.ReportProgress(0, "Merging Transacations");
			this.data.runUpdate(new StringBuilder().Append("update trans_data set insid=").Append(insid2).Append(" where insid=").Append(insid1).ToString());
			bw.ReportProgress(0, "Merging Payments");
			this.data.runUpdate(new StringBuilder().Append("update trans_pay set insid=").Append(insid2).Append(" where insid=").Append(insid1).ToString());
			bw.ReportProgress(0, "Re-assigning Patients");
			// Checks all three insurance keys of every patient, flags the changed ones, and saves
			// only those in a second pass.
			Patient[] p = this.data.getPats(null, null, false);
			for (int i = 0; i < p.Length; i++)
			{
				if (p[i].getIntValue("aa") == insid1)
				{
					p[i].xml = CNIcomponent.updateXML(p[i].xml, "aa", insid2.ToString());
					p[i].updated = true;
				}
				if (p[i].getIntValue("ba") == insid1)
				{
					p[i].xml = CNIcomponent.updateXML(p[i].xml, "ba", insid2.ToString());
					p[i].updated = true;
				}
				if (p[i].getIntValue("ca") == insid1)
				{
					p[i].xml = CNIcomponent.updateXML(p[i].xml, "ca", insid2.ToString());
					p[i].updated = true;
				}
			}
			for (int i = 0; i < p.Length; i++)
			{
				if (p[i].updated)
				{
					this.data.updatePat(p[i]);
					bw.ReportProgress(0, new StringBuilder().Append("Updating ").Append(p[i]).ToString());
				}
			}
			bw.ReportProgress(0, "Finished Merger");
			return true;
		}

		/// <summary>
		/// Folds account acctid into newacctid and returns a line-per-step summary. On any
		/// exception it prints a message and returns "", leaving the steps already done in place.
		/// </summary>
		public virtual string mergePatient(int acctid, int newacctid)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				Patient old = this.data.getPatient(acctid);
				Patient newP = this.data.getPatient(newacctid);
				// Demographics: each empty field on the kept patient takes the old patient's
				// value, and filled fields are never overwritten.
				if (!newP.birthday.HasValue)
				{
					newP.birthday = old.birthday;
				}
				if (newP.patient_address1 == null || string.Equals(newP.patient_address1, ""))
				{
					newP.patient_address1 = old.patient_address1;
				}
				if (newP.patient_address2 == null || string.Equals(newP.patient_address2, ""))
				{
					newP.patient_address2 = old.patient_address2;
				}
				if (newP.patient_home_phone == null || string.Equals(newP.patient_home_phone, ""))
				{
					newP.patient_home_phone = old.patient_home_phone;
				}
				if (newP.patient_middle_name == null || string.Equals(newP.patient_middle_name, ""))
				{
					newP.patient_middle_name = old.patient_middle_name;
				}
				if (newP.patient_nickname == null || string.Equals(newP.patient_nickname, ""))
				{
					newP.patient_nickname = old.patient_nickname;
				}
				if (newP.patient_sex == ' ')
				{
					newP.patient_sex = old.patient_sex;
				}
				if (newP.patient_state == null || string.Equals(newP.patient_state, ""))
				{
					newP.patient_state = old.patient_state;
				}
				if (newP.patient_suffix == null || string.Equals(newP.patient_suffix, ""))
				{
					newP.patient_suffix = old.patient_suffix;
				}
				if (newP.patient_title == null || string.Equals(newP.patient_title, ""))
				{
					newP.patient_title = old.patient_title;
				}
				if (newP.patient_work_phone == null || string.Equals(newP.patient_work_phone, ""))
				{
					newP.patient_work_phone = old.patient_work_phone;
				}
				if (newP.patient_zip == null || string.Equals(newP.patient_zip, ""))
				{
					newP.patient_zip = old.patient_zip;
				}
				// The same fill-if-empty rule applied to xml keys a–z, aa–az, ca–cz, ba–bz, A–Z
				// and doubled letters AA–ZZ.
				for (char ch = 'a'; ch <= 'z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("").Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("").Append(ch).ToString(), old.getValue(new StringBuilder().Append("").Append(ch).ToString()));
					}
				}
				for (char ch = 'a'; ch <= 'z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("a").Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("a").Append(ch).ToString(), old.getValue(new StringBuilder().Append("a").Append(ch).ToString()));
					}
				}
				for (char ch = 'a'; ch <= 'z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("c").Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("c").Append(ch).ToString(), old.getValue(new StringBuilder().Append("c").Append(ch).ToString()));
					}
				}
				for (char ch = 'a'; ch <= 'z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("b").Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("b").Append(ch).ToString(), old.getValue(new StringBuilder().Append("b").Append(ch).ToString()));
					}
				}
				for (char ch = 'A'; ch <= 'Z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("").Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("").Append(ch).ToString(), old.getValue(new StringBuilder().Append("").Append(ch).ToString()));
					}
				}
				for (char ch = 'A'; ch <= 'Z'; ch++)
				{
					string val = newP.getValue(new StringBuilder().Append("").Append(ch).Append(ch).ToString());
					if (val == null || val.Equals(""))
					{
						newP.xml = CNIcomponent.updateXML(newP.xml, new StringBuilder().Append("").Append(ch).Append(ch).ToString(), old.getValue(new StringBuilder().Append("").Append(ch).Append(ch).ToString()));
					}
				}
				this.data.updatePat(newP);
				sb.Append("Merged Patient Demographics\r\n");
				int num = 0;
				// Comments are copied as new rows: comid 0 makes createComment insert them under
				// the new account.
				for (int i = 0; i < 3; i++)
				{
					Comment[] comments = null;
					switch (i)
					{
						case 0:
							comments = this.getMedComs(acctid);
							break;
						case 1:
							comments = this.getPerComs(acctid);
							break;
						case 2:
							comments = this.getCorComs(acctid);
							break;
					}
					for (int j = 0; j < comments.Length; j++)
					{
						comments[j].acctid = newacctid;
						comments[j].comid = 0;
						this.data.createComment(comments[j]);
						num++;
					}
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(num).Append(" Comments\r\n").ToString());
				Alert[] alerts = this.getAlerts(acctid);
				for (int k = 0; k < alerts.Length; k++)
				{
					alerts[k].acctid = newacctid;
					alerts[k].alertid = 0;
					this.data.createAlert(alerts[k]);
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(alerts.Length).Append(" Alerts\r\n").ToString());
				this.data.runUpdate(new StringBuilder().Append("update appts set acctid=").Append(newacctid).Append(" where acctid=").Append(acctid).ToString());
				sb.Append("Merged All Appointments\r\n");
				// A new contact order is created first to get its id, and the log rows are
				// repointed to it. The old ids are then restored on the object, so
				// deleteContactOrder removes and logs the original under the old account.
				ContactOrder[] co = this.getContOrders(acctid);
				for (int l = 0; l < co.Length; l++)
				{
					int temp = co[l].fpid;
					co[l].acctid = newacctid;
					co[l].fpid = 0;
					int n = this.data.createContOrder(co[l]);
					this.data.runUpdate(new StringBuilder().Append("update cl_log set acctid=").Append(newacctid).Append(",fpid=").Append(n).Append(" where acctid=").Append(acctid).Append(" and fpid=").Append(temp).ToString());
					co[l].fpid = temp;
					co[l].acctid = acctid;
					this.deleteContactOrder(co[l]);
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(co.Length).Append(" Contact Orders\r\n").ToString());
				this.data.runUpdate(new StringBuilder().Append("update invoice set acctid=").Append(newacctid).Append(" where acctid=").Append(acctid).ToString());
				sb.Append("Merged All Invoices\r\n");
				MedComp[] mc1 = this.data.getMedComp(acctid);
				MedComp[] mc2 = this.data.getMedComp(newacctid);
				// A health record whose date has no match is moved to the new account. A record
				// with a same-date match instead fills that record's empty entries from the old
				// one and saves it. The summary counts every old record either way.
				for (int m = 0; m < mc1.Length; m++)
				{
					MedComp found = null;
					for (int k = 0; k < mc2.Length; k++)
					{
						if (mc1[m].date.Equals(mc2[k].date))
						{
							found = mc2[k];
							break;
						}
					}
					if (found == null)
					{
						this.data.runUpdate(new StringBuilder().Append("update mcs set acctid=").Append(newacctid).Append(" where acctid=").Append(acctid).Append(" and medical_record_date=").Append(DataBean.validateDate(mc1[m].date)).ToString());
					}
					else
					{
						int[] ints = MedComp.getIntsFromXML(mc1[m].xml);
						for (int k = 0; k < ints.Length; k++)
						{
							string val = found.getValue(ints[k]);
							if (val == null || string.Equals(val, ""))
							{
								found.xml = CNIcomponent.updateXML(found.xml, new StringBuilder().Append(ints[k]).Append("").ToString(), mc1[m].getValue(ints[k]));
							}
						}
						this.data.createMC(found);
					}
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(mc1.Length).Append(" Health Records\r\n").ToString());
				mc1 = this.data.getMedCompRX(acctid);
				mc2 = this.data.getMedCompRX(newacctid);
				for (int num2 = 0; num2 < mc1.Length; num2++)
				{
					MedComp found = null;
					for (int m = 0; m < mc2.Length; m++)
					{
						if (mc1[num2].date.Equals(mc2[m].date))
						{
							found = mc2[m];
							break;
						}
					}
					if (found == null)
					{
						this.data.runUpdate(new StringBuilder().Append("update mcrx set acctid=").Append(newacctid).Append(" where acctid=").Append(acctid).Append(" and medical_record_date=").Append(DataBean.validateDate(mc1[num2].date)).ToString());
					}
					else
					{
						// Prescription sections SP0–SP3 and CL0–CL2 are merged key by key. An
						// empty value takes the old one, and a different value becomes "kept,
						// old"; for example, 1.25 and 1.50 give "1.25, 1.50".
						string slo = CNIcomponent.getStrFromXML(mc1[num2].xml, "SP");
						string shi = CNIcomponent.getStrFromXML(found.xml, "SP");
						for (int k = 0; k < 4; k++)
						{
							string test = CNIcomponent.getStrFromXML(slo, new StringBuilder().Append("SP").Append(k).ToString());
							string fix = CNIcomponent.getStrFromXML(shi, new StringBuilder().Append("SP").Append(k).ToString());
							int[] ints = MedComp.getIntsFromXML(test);
							for (int q = 0; q < ints.Length; q++)
							{
								string val = CNIcomponent.getStrFromXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString());
								if (val == null || string.Equals(val, ""))
								{
									fix = CNIcomponent.updateXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString(), CNIcomponent.getStrFromXML(test, new StringBuilder().Append(ints[q]).Append("").ToString()));
								}
								else
								{
									string tHI = CNIcomponent.getStrFromXML(test, new StringBuilder().Append(ints[q]).Append("").ToString());
									if (!tHI.Equals(val))
									{
										fix = CNIcomponent.updateXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString(), new StringBuilder().Append(val).Append(", ").Append(tHI).ToString());
									}
								}
							}
							shi = CNIcomponent.updateXML(shi, new StringBuilder().Append("SP").Append(k).ToString(), fix);
						}
						found.xml = CNIcomponent.updateXML(found.xml, "SP", shi);
						string cl1 = CNIcomponent.getStrFromXML(mc1[num2].xml, "CL");
						string cl2 = CNIcomponent.getStrFromXML(found.xml, "CL");
						for (int k = 0; k < 3; k++)
						{
							string test = CNIcomponent.getStrFromXML(cl1, new StringBuilder().Append("CL").Append(k).ToString());
							string fix = CNIcomponent.getStrFromXML(cl2, new StringBuilder().Append("CL").Append(k).ToString());
							int[] ints = MedComp.getIntsFromXML(test);
							for (int q = 0; q < ints.Length; q++)
							{
								string val = CNIcomponent.getStrFromXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString());
								if (val == null || string.Equals(val, ""))
								{
									fix = CNIcomponent.updateXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString(), CNIcomponent.getStrFromXML(test, new StringBuilder().Append(ints[q]).Append("").ToString()));
								}
								else
								{
									string tHI = CNIcomponent.getStrFromXML(test, new StringBuilder().Append(ints[q]).Append("").ToString());
									if (!tHI.Equals(val))
									{
										fix = CNIcomponent.updateXML(fix, new StringBuilder().Append(ints[q]).Append("").ToString(), new StringBuilder().Append(val).Append(", ").Append(tHI).ToString());
									}
								}
							}
							cl2 = CNIcomponent.updateXML(cl2, new StringBuilder().Append("CL").Append(k).ToString(), fix);
						}
						found.xml = CNIcomponent.updateXML(found.xml, "CL", cl2);
						this.data.createMCRX(found);
					}
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(mc1.Length).Append(" Prescriptions\r\n").ToString());
				// Frame orders use the same create, repoint log and delete-original order as
				// contact orders.
				FramePageData[] fr = this.getFramePageData(acctid);
				for (int n = 0; n < fr.Length; n++)
				{
					int n2 = fr[n].fpid;
					fr[n].acctid = newacctid;
					fr[n].fpid = 0;
					int newFpid = this.data.createFPD(fr[n]);
					this.data.runUpdate(new StringBuilder().Append("update fp_log set acctid=").Append(newacctid).Append(",fpid=").Append(newFpid).Append(" where acctid=").Append(acctid).Append(" and fpid=").Append(n2).ToString());
					fr[n].fpid = n2;
					fr[n].acctid = acctid;
					this.deleteFramePageData(fr[n]);
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(fr.Length).Append(" Frame Orders\r\n").ToString());
				File[] fs = this.data.getMedRecImage(acctid);
				for (int k = 0; k < fs.Length; k++)
				{
					fs[k].acctid = newacctid;
					fs[k].fid = 0;
					this.data.createMedRecImage(fs[k]);
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(fs.Length).Append(" Medical Images\r\n").ToString());
				this.data.runUpdate(new StringBuilder().Append("update pat_file set acctid=").Append(newacctid).Append(" where acctid=").Append(acctid).ToString());
				// The photo is copied only when the kept account has none and the old one has one.
				byte[] pp = this.data.getPatPhoto(acctid);
				byte[] np = this.data.getPatPhoto(newacctid);
				if ((np == null || np.Length == 0) && (pp != null && pp.Length != 0))
				{
					this.data.savePatPhoto(newacctid, pp);
					sb.Append("Merged Patient Photo\r\n");
				}
				int num3 = 0;
				// For each of the three card indexes, counts the card sides, front and back, that
				// the old account has and the kept account lacks; the count goes into the summary.
				for (int ni = 0; ni < 3; ni++)
				{
					byte[][] iics = this.data.getInsCard(acctid, ni);
					byte[][] niics = this.data.getInsCard(newacctid, ni);
					if ((niics == null || niics.Length == 0 || (niics[0] == null || niics[0].Length == 0)) && (iics != null && iics.Length != 0 && (iics[0] != null && iics[0].Length != 0)))
					{
						num3++;
					}
					if ((niics == null || niics.Length == 0 || (niics[1] == null || niics[1].Length == 0)) && (iics != null && iics.Length != 0 && (iics[1] != null && iics[1].Length != 0)))
					{
						num3++;
					}
				}
				sb.Append(new StringBuilder().Append("Merged ").Append(num3).Append(" Insurace Card Photos\r\n").ToString());
				return sb.ToString();
			}
			catch (Exception e)
			{
                Console.WriteLine(new StringBuilder().Append("Problem occurred with merging of patients. ").Append(e.Message).ToString(), "Unable to Merge");
			}
			return "";
		}

		/// <summary>
		/// Takes only the first field of record 13, matching writeBillGroupDefaults, which writes a
		/// single row.
		/// </summary>
		public virtual string[] readBillGroupDefaults()
		{
			return this.readIniFile(13, 1)[0];
		}

		/// <summary>
		/// Each read*Defaults wrapper names a record id and a field count. Records 5 and 6 are each
		/// read by two wrappers with different counts: 10 and 11 for record 5, and 5 and 9 for
		/// record 6.
		/// </summary>
		public virtual string[][] readBillingDefaults()
		{
			return this.readIniFile(10, 3);
		}

		public virtual string[][] readCLDefaults()
		{
			return this.readIniFile(6, 5);
		}

		public virtual string[][] readCLOrderDefaults()
		{
			return this.readIniFile(9, 3);
		}

		public virtual string[][] readCLPresDefaults()
		{
			return this.readIniFile(12, 4);
		}

		public virtual string[][] readComplaintsDefaults()
		{
			return this.readIniFile(5, 10);
		}

		public static string[] readCSV(string line)
		{
			return NORMETOAdmin.readCSV(line, false, ',');
		}

		/// <summary>
		/// Splits on sep, then rejoins fragments that belong to one quoted field and turns doubled
		/// quotes into single ones. Every field is trimmed. For example, a,"b,c",d splits into a,
		/// "b and c", then "b is opened, c" closes it, giving a, b,c and d.
		/// </summary>
		public static string[] readCSV(string line, bool ignoreQuotes, char sep)
		{
			ArrayList tmp = new ArrayList();
			char[] separator = new char[1];
			separator[0] = sep;
			string[] split = line.Split(separator);
			for (int i = 0; i < split.Length; i++)
			{
				if (Strings.DoStartsWith(split[i], "\""))
				{
					int num2 = 1;
					StringBuilder sb2 = new StringBuilder();
					// A field that is exactly two quotes is an empty value.
					if (string.Equals(split[i], "\"\""))
					{
						tmp.Add("");
					}
					else
					{
						if (Strings.DoLength(split[i]) > 1)
						{
							// A fragment that both opens and closes its quote holds a whole field,
							// so the quotes are stripped and the fragment is added at once.
							if (split[i].EndsWith("\"\"\"") || (split[i].EndsWith("\"") && !split[i].EndsWith("\"\"")))
							{
								tmp.Add(Strings.DoTrim(Strings.DoSubString(split[i], 1, Strings.DoLength(split[i]) - 1)));
								continue;
							}
							sb2.Append(Strings.DoSubString(split[i], 1));
						}
						// Gathers following fragments until one ends in a single closing quote. A
						// fragment ending in "" is taken as an escaped quote, so it does not close
						// the field.
						while (split.Length > i + num2 && ((split[i + num2].EndsWith("\"\"") && !split[i + num2].EndsWith("\"\"\"")) || !split[i + num2].EndsWith("\"")))
						{
							sb2.Append(new StringBuilder().Append(sep).Append(split[i + num2]).ToString());
							num2++;
						}
						sb2.Append(sep);
						// If no closing fragment is found, nothing is added for the opening
						// fragment, and the following fragments are then read as fields of their
						// own.
						if (split.Length > i + num2)
						{
							sb2.Append(Strings.DoSubString(split[i + num2], 0, Strings.DoLength(split[i + num2]) - 1));
							tmp.Add(Strings.DoTrim(sb2.ToString().Replace("\"\"", "\"")));
							i += num2;
						}
					}
				}
				else
				{
					tmp.Add(Strings.DoTrim(split[i]));
				}
			}
			return (string[])(tmp.ToArray(Type.GetType("System.String")));
		}

		/// <summary>
		/// Reads record 22, the same record readTaskPageDefs reads; writeCustomInvoice stores it
		/// with version 1 and writeTaskPageDefs with version 0.
		/// </summary>
		public virtual string readCustomInvoice()
		{
			string op = this.data.getINIdata(22);
			return op;
		}

		public virtual string read4PatientCare()
		{
			string op = this.data.getINIdata(24);
			if (op == null || string.Equals(op, ""))
			{
				return "";
			}
			return op;
		}

		/// <summary>
		/// Reads MM/DD/YYYY by position; for example, "03/07/2024" gives 2024-03-07. Text shorter
		/// than 9 characters, or a date that fails to parse, gives null.
		/// </summary>
		public static DateTime? readDate(string temp)
		{
			if (temp != null && Strings.DoLength(temp) >= 9)
			{
				try
				{
					return new DateTime?(CDate.valueOf(new StringBuilder().Append(Strings.DoSubString(temp, 6, 10)).Append('-').Append(Strings.DoSubString(temp, 0, 2)).Append('-').Append(Strings.DoSubString(temp, 3, 5)).ToString()));
				}
				catch (Exception)
				{
				}
			}
			DateTime? result = null;
			return result;
		}

		public virtual string[][] readDrugRXDefaults()
		{
			return this.readIniFile(21, 1);
		}

		/// <summary>
		/// Reads record 2. The header's second comma field gives the group count. Each later line
		/// "group,index,value" puts value, which may itself contain commas, into that group and
		/// index. Groups start at 1 in the text and at 0 in the array.
		/// </summary>
		public virtual string[][][] readF9sFile()
		{
			try
			{
				StringReader read = new StringReader(this.data.getINIdata(2));
				char[] separator = new char[1];
				separator[0] = ',';
				int count = int.Parse(read.ReadLine().Split(separator)[1]);
				ArrayList[] tmp = new ArrayList[count];
				string line = string.Empty;
				while ((line = read.ReadLine()) != null)
				{
					// A malformed line is skipped on its own without stopping the read.
					try
					{
						char[] chArray2 = new char[1];
						chArray2[0] = ',';
						string[] line_val = line.Split(chArray2);
						int index = int.Parse(line_val[0]) - 1;
						int index2 = int.Parse(line_val[1]);
						string val = line_val[2];
						for (int i = 3; i < line_val.Length; i++)
						{
							val = new StringBuilder().Append(val).Append(',').Append(line_val[i]).ToString();
						}
						if (tmp[index] == null)
						{
							tmp[index] = new ArrayList();
						}
						// Grows the group's list so that index2 exists, leaving empty lists for
						// any skipped indexes.
						while (index2 >= tmp[index].Count)
						{
							tmp[index].Add(new ArrayList());
						}
						((ArrayList)tmp[index][index2]).Add(val);
					}
					catch (Exception)
					{
					}
				}
				read.Close();
				string[][][] arr = new string[count][][];
				for (int j = 0; j < count; j++)
				{
					if (tmp[j] == null || tmp.Length == 0)
					{
						arr[j] = new string[0][];
					}
					else
					{
						arr[j] = new string[tmp[j].Count][];
						for (int i = 0; i < tmp[j].Count; i++)
						{
							if (tmp[j][i] == null)
							{
								arr[j][i] = new string[0];
							}
							else
							{
								ArrayList internalTmp = (ArrayList)(tmp[j][i]);
								string[] internalArr = (string[])(internalTmp.ToArray(Type.GetType("System.String")));
								arr[j][i] = internalArr;
							}
						}
					}
				}
				// writeF9sFile writes the count as one more than the number of groups, so the last
				// group reads back empty. Any failure outside a single line returns an empty
				// array.
				return arr;
			}
			catch (Exception)
			{
			}
			return new string[0][][];
		}

		/// <summary>
		/// Record 3 starts with a header "version,pageCount,fieldPageCount,date", followed by the
		/// page lines, which are skipped here, and then one FieldPage per line.
		/// </summary>
		public virtual FieldPage[] readFieldPagesFile()
		{
			try
			{
				StringReader read = new StringReader(this.data.getINIdata(3));
				char[] separator = new char[1];
				separator[0] = ',';
				string[] vals = read.ReadLine().Split(separator);
				int num2 = int.Parse(vals[1]);
				int num3 = int.Parse(vals[2]);
				for (int i = 0; i < num2; i++)
				{
					read.ReadLine();
				}
				FieldPage[] fp = new FieldPage[num3];
				int num4 = 0;
				string line;
				while ((line = read.ReadLine()) != null)
				{
					// More lines than the header's count overflow the array, and the catch then
					// returns an empty array.
					fp[num4] = FieldPage.readINI(line);
					num4++;
				}
				read.Close();
				return fp;
			}
			catch (Exception)
			{
			}
			return new FieldPage[0];
		}

		/// <summary>
		/// Record 1 has a header whose second field is the count, followed by one Field per line.
		/// More lines than that count, or a bad line, give an empty array after printing how many
		/// were read.
		/// </summary>
		public virtual Field[] readFieldsFile()
		{
			int index = 0;
			try
			{
				StringReader sr = new StringReader(this.data.getINIdata(1));
				char[] separator = new char[1];
				separator[0] = ',';
				int num2 = int.Parse(sr.ReadLine().Split(separator)[1]);
				Field[] f = new Field[num2];
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					f[index] = Field.readINI(line);
					index++;
				}
				sr.Close();
				return f;
			}
			catch (Exception)
			{
			}
            Console.WriteLine(index.ToString());
			return new Field[0];
		}

		public virtual string[][] readFramesPageDefaults()
		{
			return this.readIniFile(5, 11);
		}

		public virtual string[][] readHCFADefaults()
		{
			return this.readIniFile(11, 4);
		}

		/// <summary>
		/// Each line has the form "index,value" and goes into list index. The value starts right
		/// after the comma, at character 2 for one-digit indexes and at character 3 for two-digit
		/// ones. For example, "3,abc" adds "abc" to field 3.
		/// </summary>
		private string[][] readIniFile(int fid, int num_fields)
		{
			try
			{
				StringReader sr = new StringReader(this.data.getINIdata(fid));
				ArrayList[] t = new ArrayList[num_fields];
				string line = string.Empty;
				while ((line = sr.ReadLine()) != null)
				{
					int j = int.Parse(Strings.DoSubString(line, 0, line.IndexOf(',')));
					// An index at or beyond num_fields discards this line and also the line after
					// it.
					if (j >= t.Length)
					{
						line = sr.ReadLine();
					}
					else
					{
						if (t[j] == null)
						{
							t[j] = new ArrayList();
						}
						if (j < 10)
						{
							t[j].Add(Strings.DoSubString(line, 2));
						}
						else
						{
							t[j].Add(Strings.DoSubString(line, 3));
						}
					}
				}
				sr.Close();
				string[][] val = new string[num_fields][];
				for (int i = 0; i < num_fields; i++)
				{
					if (t[i] == null)
					{
						val[i] = new string[0];
					}
					else
					{
						val[i] = (string[])(t[i].ToArray(Type.GetType("System.String")));
					}
				}
				// Fields with no lines come back as empty arrays. Any exception instead returns
				// num_fields null entries.
				return val;
			}
			catch (Exception)
			{
			}
			return new string[num_fields][];
		}

		public virtual string[][] readInventoryDefaults()
		{
			return this.readIniFile(15, 1);
		}

		/// <summary>
		/// Record ids start at 17; for example, type 1 reads record 18. writeInvLabelDefaults uses
		/// the same offset.
		/// </summary>
		public virtual string readInvLabelDefaults(int type)
		{
			return this.data.getINIdata(17 + type);
		}

		/// <summary>
		/// Reads the first pageCount lines after the record 3 header, the part readFieldPagesFile
		/// skips.
		/// </summary>
		public virtual RecTabPage[] readPageNames()
		{
			try
			{
				StringReader sr = new StringReader(this.data.getINIdata(3));
				char[] separator = new char[1];
				separator[0] = ',';
				int num2 = int.Parse(sr.ReadLine().Split(separator)[1]);
				RecTabPage[] page = new RecTabPage[num2];
				for (int i = 0; i < num2; i++)
				{
					page[i] = RecTabPage.readINI(sr.ReadLine());
				}
				sr.Close();
				return page;
			}
			catch (Exception)
			{
			}
			return new RecTabPage[0];
		}

		public virtual string[][] readPatientDefaults()
		{
			return this.readIniFile(4, 14);
		}

		public virtual string[][] readPaymentReportCustom()
		{
			return this.readIniFile(20, 5);
		}

		/// <summary>
		/// A missing or empty record 7 gives an empty array; otherwise the text is split on commas
		/// with no trimming.
		/// </summary>
		public virtual string[] readSchedColors()
		{
			string flag = this.data.getINIdata(7);
			if (flag == null || string.Equals(flag, ""))
			{
				return new string[0];
			}
			char[] separator = new char[1];
			separator[0] = ',';
			return flag.Split(separator);
		}

		public virtual string readSchedPageDefs()
		{
			string op = this.data.getINIdata(14);
			if (op != null)
			{
				return op;
			}
			return "";
		}

		public virtual string[][] readSPDefaults()
		{
			return this.readIniFile(8, 6);
		}

		public virtual string readTaskPageDefs()
		{
			string op = this.data.getINIdata(22);
			if (op != null)
			{
				return op;
			}
			return "";
		}

		public virtual string[][] readTreatmentDefaults()
		{
			return this.readIniFile(6, 9);
		}

		/// <summary>
		/// Removes the connection entry stored under this instance's hostname; errors give false.
		/// </summary>
		public virtual bool removeCon()
		{
			try
			{
				return this.data.removeCon(this.hostname);
			}
			catch (Exception)
			{
			}
			return false;
		}

		public virtual bool removeFromBatch(HCFA_data hcfa)
		{
			this.addUserLog(15, 5, new StringBuilder().Append("").Append(hcfa.invoiceid).ToString(), 1, 0);
			return this.data.removeFromBatch(hcfa);
		}

		public virtual void removeInsightFile(string filename)
		{
			this.data.removeInsightFile(filename);
		}

		public virtual bool removePatient(WebPat wp)
		{
			return this.getCbean().changePatientStatus(wp, true);
		}

		public virtual void replaceInsightFile(string filename, byte[] bytes)
		{
			this.addUserLog(13, 10, filename, 2, 0);
			this.data.replaceInsightFile(filename, bytes);
		}

		public virtual bool resetCons()
		{
			this.addUserLog(13, 4, null, 3, 0);
			return this.data.resetCons();
		}

		/// <summary>
		/// Both pass the text straight to the DataBean with no audit entry.
		/// </summary>
		public virtual string[][] runQuery(string query)
		{
			return this.data.runQueryWithHeaders(query);
		}

		public virtual int runUpdate(string text)
		{
			return this.data.runUpdate(text);
		}

		public virtual bool savePostLetter(int letter, int type, string xml)
		{
			return this.data.savePostLetter(letter, type, xml);
		}

		public virtual bool savePostLetterLM(int letter, string name)
		{
			this.addUserLog(30, 2, new StringBuilder().Append("").Append(name).ToString(), 2, 0);
			return this.data.savePostLetter(letter, 4, name);
		}

		/// <summary>
		/// One control per line, which getPostLetterWC reads back until it meets the first empty
		/// line.
		/// </summary>
		public virtual bool savePostLetterWC(int letter, WizControl[] wc)
		{
			this.addUserLog(30, 3, new StringBuilder().Append("").Append(letter).ToString(), 2, 0);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < wc.Length; i++)
			{
				sb.Append(new StringBuilder().Append(wc[i].ToString()).Append("\r\n").ToString());
			}
			return this.data.savePostLetter(letter, 0, sb.ToString());
		}

		public virtual bool savePostLetterWF(int letter, WizField[] wf)
		{
			this.addUserLog(30, 1, new StringBuilder().Append("").Append(letter).ToString(), 2, 0);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < wf.Length; i++)
			{
				sb.Append(new StringBuilder().Append(wf[i].ToString()).Append("\r\n").ToString());
			}
			return this.data.savePostLetter(letter, 2, sb.ToString());
		}

		public virtual bool savePostLetterXML(int letter, string xml)
		{
			this.addUserLog(30, 4, new StringBuilder().Append("").Append(letter).ToString(), 2, 0);
			return this.data.savePostLetter(letter, 1, xml);
		}

		public virtual bool saveRecForProc(RecForProc rfp)
		{
			return this.data.saveRecForProc(rfp);
		}

		/// <summary>
		/// Returns -1, with nothing sent, when the passcode check rejects it. Otherwise the web
		/// patient record is built with the check's id and the given hour and day limits, and that
		/// id is returned.
		/// </summary>
		public virtual int sendPatWebSite(Patient p, MedComp mc, string passcode, int hours, int days)
		{
			CrystalBean cb = this.getCbean();
			int webid = cb.checkPasscodeExists(passcode, p.getAcctid());
			if (webid == -1)
			{
				return -1;
			}
			WebPat wp = new WebPat(cb.gartelixid, webid, 1, passcode, "", p, mc, hours, days);
			cb.updateWebPatient(wp);
			return webid;
		}

		public virtual void setBoolIniValue(string pattern, bool value)
		{
			if (value)
			{
				this.setIniValue(pattern, "1");
			}
			else
			{
				this.setIniValue(pattern, "0");
			}
		}

		/// <summary>
		/// Rewrites the whole settings file. The first "pattern=" line is replaced, and later
		/// duplicate lines are dropped. A null value removes the key, and a key not found is
		/// appended. Errors are swallowed, and the audit entry is written before anything is read.
		/// </summary>
		public virtual void setIniValue(string pattern, string value)
		{
			try
			{
				this.addUserLog(13, 3, new StringBuilder().Append(pattern).Append(" = ").Append(value).ToString(), 2, 0);
				StreamReader sr = new StreamReader(this.inifile);
				ArrayList b = new ArrayList();
				bool add = false;
				string line;
				for (int i = 0; (line = sr.ReadLine()) != null; i++)
				{
					if (line.StartsWith(new StringBuilder().Append(pattern).Append('=').ToString()))
					{
						if (!add)
						{
							add = true;
							if (value != null)
							{
								b.Add(new StringBuilder().Append(pattern).Append('=').Append(value).ToString());
							}
						}
					}
					else
					{
						b.Add(line);
					}
				}
				sr.Close();
				if (!add && value != null)
				{
					b.Add(new StringBuilder().Append(pattern).Append('=').Append(value).ToString());
				}
				StreamWriter sw = new StreamWriter(this.inifile);
				string[] arr = (string[])(b.ToArray(Type.GetType("System.String")));
				for (int j = 0; j < arr.Length; j++)
				{
					sw.WriteLine(arr[j]);
				}
				sw.Flush();
				sw.Close();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Pages 0 and up are stored one higher, so page 0 is saved as 1, while -1 stays -1. The
		/// log receives the shifted page as its subaction.
		/// </summary>
		public virtual bool setMain(int page, int acctid)
		{
			if (page > -1)
			{
				page++;
			}
			this.addUserLog(2, page, null, 1, acctid);
			return this.data.setMain(page, acctid, this.hostname);
		}

		public virtual bool setPatActive(int acctid, bool active)
		{
			this.addUserLog(4, 3, new StringBuilder().Append("").Append(active).ToString(), 3, acctid);
			return this.data.setPatActive(acctid, active);
		}

		/// <summary>
		/// Replaces everything shared under the given id. Its three tables are cleared, the notes
		/// row is inserted, and then each selected kind is added. Letters are numbered by their
		/// position in getLetterMod, not by their own index. Always returns true.
		/// </summary>
		public virtual bool shareFiles(bool sharemr, bool sharepl, bool sharerbp, string notes, int gartelixid)
		{
			this.getCbean();
			this.cbean.runUpdate(new StringBuilder().Append("delete from shared_files where gartelixid=").Append(gartelixid).ToString());
			this.cbean.runUpdate(new StringBuilder().Append("delete from shared_letters where gartelixid=").Append(gartelixid).ToString());
			this.cbean.runUpdate(new StringBuilder().Append("delete from shared_rbp where gartelixid=").Append(gartelixid).ToString());
			this.cbean.runUpdate(new StringBuilder().Append("insert into shared_files (gartelixid,type,fileid,data) values (").Append(gartelixid).Append(",1,1,").Append(DataBean.validateStr(notes)).Append(")").ToString());
			if (sharemr)
			{
				this.addUserLog(13, 16, null, 2, 0);
				string one = this.data.getINIdata(1);
				this.cbean.runUpdate(new StringBuilder().Append("insert into shared_files (gartelixid,type,fileid,data) values (").Append(gartelixid).Append(",2,1,").Append(DataBean.validateStr(one)).Append(")").ToString());
				string two = this.data.getINIdata(2);
				this.cbean.runUpdate(new StringBuilder().Append("insert into shared_files (gartelixid,type,fileid,data) values (").Append(gartelixid).Append(",2,2,").Append(DataBean.validateStr(two)).Append(")").ToString());
				string three = this.data.getINIdata(3);
				this.cbean.runUpdate(new StringBuilder().Append("insert into shared_files (gartelixid,type,fileid,data) values (").Append(gartelixid).Append(",2,3,").Append(DataBean.validateStr(three)).Append(")").ToString());
			}
			if (sharepl)
			{
				this.addUserLog(13, 17, null, 2, 0);
				LetterMod[] la = this.getLetterMod();
				for (int index = 0; index < la.Length; index++)
				{
					string p1 = this.data.getPostLetter(la[index].index, 0);
					string p2 = this.data.getPostLetter(la[index].index, 1);
					string p3 = this.data.getPostLetter(la[index].index, 2);
					this.cbean.runUpdate(new StringBuilder().Append("insert into shared_letters (gartelixid,letternum,type,data) values (").Append(gartelixid).Append(",").Append(index).Append(",1,").Append(DataBean.validateStr(la[index].name)).Append(")").ToString());
					this.cbean.runUpdate(new StringBuilder().Append("insert into shared_letters (gartelixid,letternum,type,data) values (").Append(gartelixid).Append(",").Append(index).Append(",2,").Append(DataBean.validateStr(p1)).Append(")").ToString());
					this.cbean.runUpdate(new StringBuilder().Append("insert into shared_letters (gartelixid,letternum,type,data) values (").Append(gartelixid).Append(",").Append(index).Append(",3,").Append(DataBean.validateStr(p2)).Append(")").ToString());
					this.cbean.runUpdate(new StringBuilder().Append("insert into shared_letters (gartelixid,letternum,type,data) values (").Append(gartelixid).Append(",").Append(index).Append(",4,").Append(DataBean.validateStr(p3)).Append(")").ToString());
				}
			}
			if (sharerbp)
			{
				this.addUserLog(13, 18, null, 2, 0);
				RecForProc[] rfps = this.data.getRecForProcs();
				for (int index = 0; index < rfps.Length; index++)
				{
					this.cbean.runUpdate(new StringBuilder().Append("insert into shared_rbp (gartelixid,id,name,billc,diagc,xml) values (").Append(gartelixid).Append(",").Append(rfps[index].rfid).Append(",").Append(DataBean.validateStr(rfps[index].name)).Append(',').Append(DataBean.validateStr(rfps[index].bill_codes)).Append(',').Append(DataBean.validateStr(rfps[index].diag_codes)).Append(',').Append(DataBean.validateStr(rfps[index].writeXML())).Append(')').ToString());
				}
			}
			return true;
		}

		/// <summary>
		/// Pairwise exchange sort by compareBill, done in place; the same array is returned. Cost
		/// is quadratic in the number of bills.
		/// </summary>
		public virtual Billing[] sortBilling(Billing[] b)
		{
			for (int i = 0; i < b.Length; i++)
			{
				for (int j = i + 1; j < b.Length; j++)
				{
					Billing t = b[j];
					if (this.compareBill(b[i].billid, b[j].billid) > 0)
					{
						b[j] = b[i];
						b[i] = t;
					}
				}
			}
			return b;
		}

		public virtual bool updateBalances(int acctid, bool payment)
		{
			return this.data.updateBalances(acctid, payment);
		}

		/// <summary>
		/// A changed bill id is noted as "from old billid" in the log, and old_billid is passed
		/// through so the DataBean can find the stored row.
		/// </summary>
		public virtual bool updateBill(Billing bill, string old_billid)
		{
			string old = "";
			if (!string.Equals(bill.billid, old_billid))
			{
				old = new StringBuilder().Append("from old billid: ").Append(old_billid).ToString();
			}
			this.addUserLog(18, 2, new StringBuilder().Append(bill.billid).Append(old).ToString(), 2, 0);
			return this.data.updateBill(bill, old_billid);
		}

		public virtual bool updateCom(Comment com)
		{
			this.addUserLog(7, 2, null, 1, com.acctid);
			return this.data.updateCom(com);
		}

		public virtual bool updateComp(Company company)
		{
			this.addUserLog(13, 1, null, 3, 0);
			return this.data.updateComp(company);
		}

		public virtual bool updateContOrder(ContactOrder co)
		{
			this.addUserLog(24, 2, new StringBuilder().Append("").Append(co.fpid).ToString(), 1, co.acctid);
			return this.data.updateContOrder(co);
		}

		public virtual bool updateRALNEDORUpdates(RALNEDORUpdates ralnedor)
		{
			return this.data.updateRALNEDORUpdates(ralnedor);
		}

		public virtual bool updateDiagCode(DiagCode dc)
		{
			this.addUserLog(25, 2, new StringBuilder().Append(dc.code).Append(" ").Append(dc.diag).ToString(), 1, 0);
			return this.data.updateDiagCode(dc);
		}

		public virtual bool updateDvi(Dvi dvi)
		{
			this.addUserLog(13, 7, dvi.xml, 1, 0);
			return this.data.updateDvi(dvi);
		}

		public virtual bool updateEmailSettings(Email em)
		{
			this.addUserLog(13, 8, null, 2, 0);
			return this.data.updateEmailSettings(em);
		}

		public virtual bool updateEmp(Employee emp)
		{
			this.addUserLog(6, 2, emp.ToString(), 3, 0);
			return this.data.updateEmp(emp);
		}

		public virtual bool updateEmpSched(EmpSched emp)
		{
			this.addUserLog(8, 1, new StringBuilder().Append(emp.day).Append(" for ").Append(emp.empid).ToString(), 3, 0);
			return this.data.updateES(emp);
		}

		public virtual bool updateFrameQuant(long upc, int quant, bool verify)
		{
			if (verify)
			{
				this.addUserLog(16, 4, new StringBuilder().Append(upc).Append(" ").Append(quant).ToString(), 2, 0);
			}
			else
			{
				this.addUserLog(16, 2, new StringBuilder().Append(upc).Append(" ").Append(quant).ToString(), 2, 0);
			}
			return this.data.updateFrameQuant(upc, quant);
		}

		public virtual bool updateIns(Insurance ins)
		{
			this.addUserLog(19, 2, new StringBuilder().Append(ins.insid).Append(" ").Append(ins.getValue("b")).ToString(), 2, 0);
			return this.data.updateIns(ins);
		}

		public virtual void updateInsightVersion()
		{
			this.addUserLog(13, 11, null, 2, 0);
			this.data.updateInsightVersion();
		}

		/// <summary>
		/// Transactions with id 0 are inserted, and their in-memory transid is set to their
		/// position plus 1. The others are updated and logged through updateTrans. Each payment
		/// goes through updateTransP before the invoice itself is saved. Always returns true,
		/// whatever the individual calls return.
		/// </summary>
		public virtual bool updateInvoice(Invoice inv)
		{
			this.addUserLog(15, 2, new StringBuilder().Append("").Append(inv.invoice).ToString(), 2, inv.acctid);
			for (int i = 0; i < inv.trans.Count; i++)
			{
				Trans t = (Trans)inv.trans[i];
				if (t.transid == 0)
				{
					this.data.createTrans(t);
					t.transid = i + 1;
				}
				else
				{
					this.updateTrans(t);
				}
			}
			for (int i = 0; i < inv.pays.Count; i++)
			{
				TransP t2 = (TransP)inv.pays[i];
				this.updateTransP(t2, inv.acctid);
			}
			this.data.updateInv(inv);
			return true;
		}

		public virtual bool updateInvoiceView(Invoice_View iv)
		{
			this.addUserLog(13, 14, null, 3, 0);
			return this.data.updateInvoiceView(iv);
		}

		public virtual int updateInvTot(Invoice inv)
		{
			return this.data.updateInv(inv);
		}

		/// <summary>
		/// createMC handles saving here, and this method adds the audit entry; updateMCRX does the
		/// same for prescriptions.
		/// </summary>
		public virtual bool updateMC(MedComp mc)
		{
			this.addUserLog(11, 1, new StringBuilder().Append("").Append(mc.date).ToString(), 2, mc.acctid);
			return this.data.createMC(mc);
		}

		public virtual bool updateMCRX(MedComp mc)
		{
			this.addUserLog(12, 1, new StringBuilder().Append("").Append(mc.date).ToString(), 2, mc.acctid);
			return this.data.createMCRX(mc);
		}

		public virtual bool updatePatBalance(int acctid, long pat_bal, long ins_bal, bool payment)
		{
			this.addUserLog(15, 9, new StringBuilder().Append("pat:").Append(NORMETOAdmin.displayMoney(pat_bal)).Append(" ins:").Append(NORMETOAdmin.displayMoney(ins_bal)).ToString(), 1, acctid);
			return this.data.updatePatBalance(acctid, pat_bal, ins_bal, payment);
		}

		public virtual bool updatePatBalances(int acctid, bool payment)
		{
			return this.data.updateBalances(acctid, payment);
		}

		public virtual bool updatePatFileDesc(int fid, int acctid, int tbl, string text)
		{
			this.addUserLog(10, 3, new StringBuilder().Append("").Append(fid).ToString(), 2, acctid);
			return this.data.updatePatFileDesc(fid, tbl, text);
		}

		public virtual bool updatePatient(Patient pat)
		{
			this.addUserLog(4, 2, null, 3, pat.getAcctid());
			return this.data.updatePat(pat);
		}

		public virtual bool updatePatientEppointId(Patient p)
		{
			return this.data.updatePatientEppointId(p.acctid, p.eppointid);
		}

		public virtual bool updatePatientWS(Patient pat)
		{
			return this.data.updatePatWS(pat);
		}

		public virtual bool updateRem(Reminder rem)
		{
			this.addUserLog(5, 2, new StringBuilder().Append(rem.day).Append(" : ").Append(rem.text).ToString(), 2, 0);
			return this.data.updateRem(rem);
		}

		public virtual Report updateReport(Report r)
		{
			this.addUserLog(27, 1, r.name, 2, 0);
			return this.data.updateReport(r);
		}

		/// <summary>
		/// Saves an appointment. Schedule id 0 counts as new. Sign-in and sign-out times are
		/// stamped before saving. For an existing appointment with old given, each changed field is
		/// then logged with its own type code.
		/// </summary>
		public virtual bool updateSched(Schedule sched, Schedule old)
		{
			bool newAppt = false;
			if (sched.schedid == 0)
			{
				this.addUserLog(9, 1, new StringBuilder().Append(CDate.validateDateWithoutCodes(sched.date)).Append(" at ").Append(CTime.validateTime(sched.time)).Append(" ").Append(sched.writeXML()).ToString(), 2, sched.acctid);
				newAppt = true;
			}
			else
			{
				this.addUserLog(9, 2, new StringBuilder().Append(CDate.validateDateWithoutCodes(sched.date)).Append(" at ").Append(CTime.validateTime(sched.time)).Append(" ").Append(sched.writeXML()).ToString(), 2, sched.acctid);
			}
			// An empty status text lets the sign-in check below run getStrFromXML on a string
			// instead of null.
			if (sched.status_xml == null)
			{
				sched.status_xml = "";
			}
			// First sign-in stamps the current time and adds an si element unless one is already
			// there.
			if (sched.signedin && !sched.signedinTime.HasValue)
			{
				sched.signedinTime = this.getCurrentTime();
				if (CNIcomponent.getStrFromXML(sched.status_xml, "si") == null)
				{
					sched.status_xml = new StringBuilder().Append(sched.status_xml).Append(CNIcomponent.makexml(sched.signedinTime, "si")).ToString();
				}
			}
			// Sign-out adds the minutes since sign-in, plus one, and clears the sign-in time. For
			// example, 9:50 to 10:20 gives (10 − 9) × 60 + 20 − 50 + 1 = 31. Only hours and
			// minutes are used, so the date is ignored.
			if (sched.signedout && sched.signedinTime.HasValue)
			{
				DateTime? val = this.getCurrentTime();
				sched.signedoutMin += (val.GetValueOrDefault().Hour - sched.signedinTime.GetValueOrDefault().Hour) * 60 + val.GetValueOrDefault().Minute - sched.signedinTime.GetValueOrDefault().Minute + 1;
				sched.signedinTime = null;
				sched.status_xml = CNIcomponent.updateXML(sched.status_xml, "so", val.ToString());
			}
			// When the save fails, no appointment history is written.
			if (!this.data.createSchedule(sched))
			{
				return false;
			}
			// The history entry is written after the save, so it records the schedid left on sched
			// at that point.
			if (newAppt)
			{
				this.addApptLog(sched.schedid, sched.acctid, 1, new StringBuilder().Append(CDate.validateDateWithoutCodes(sched.date)).Append(" at ").Append(CTime.validateTime(sched.time)).Append(" ").Append(sched.getSchedTypeStr()).ToString());
			}
			else if (old != null)
			{
				if (old.acctid != sched.acctid)
				{
					this.addApptLog(sched.schedid, sched.acctid, 2, new StringBuilder().Append(old.acctid).Append(" to ").Append(sched.acctid).ToString());
				}
				if (!old.date.Equals(sched.date))
				{
					this.addApptLog(sched.schedid, sched.acctid, 3, NORMETOAdmin.displayDate(sched.date));
				}
				if (!old.time.Equals(sched.time))
				{
					this.addApptLog(sched.schedid, sched.acctid, 4, NORMETOAdmin.displayTime(sched.time));
				}
				if ((old.alerts == null && sched.alerts != null) || (old.alerts != null && !old.alerts.Equals(sched.alerts)))
				{
					this.addApptLog(sched.schedid, sched.acctid, 5, sched.alerts);
				}
				if (old.duration != sched.duration)
				{
					this.addApptLog(sched.schedid, sched.acctid, 6, new StringBuilder().Append("").Append(sched.duration).ToString());
				}
				if (!old.getInitials().Equals(sched.getInitials()))
				{
					this.addApptLog(sched.schedid, sched.acctid, 7, sched.getInitials());
				}
				if (old.deleted != sched.deleted)
				{
					this.addApptLog(sched.schedid, sched.acctid, 10, this.getTrue(sched.deleted));
				}
				if (old.eppointid != sched.eppointid)
				{
					this.addApptLog(sched.schedid, sched.acctid, 11, new StringBuilder().Append(sched.eppointid).Append("").ToString());
				}
				if (old.flag != sched.flag)
				{
					this.addApptLog(sched.schedid, sched.acctid, 12, this.getTrue(sched.flag));
				}
				if (!Schedule.getBillingCodesStr(old).Equals(Schedule.getBillingCodesStr(sched)))
				{
					this.addApptLog(sched.schedid, sched.acctid, 13, Schedule.getBillingCodesStr(sched));
				}
				if (old.getSchedType() != sched.getSchedType())
				{
					this.addApptLog(sched.schedid, sched.acctid, 14, new StringBuilder().Append(sched.getSchedTypeStr()).Append("").ToString());
				}
				if (old.leftMessage != sched.leftMessage)
				{
					this.addApptLog(sched.schedid, sched.acctid, 15, this.getTrue(sched.leftMessage));
				}
				if (!string.Equals(old.notes, sched.notes))
				{
					this.addApptLog(sched.schedid, sched.acctid, 16, sched.notes);
				}
				if (old.reschedid != sched.reschedid)
				{
					this.addApptLog(sched.schedid, sched.acctid, 17, new StringBuilder().Append(sched.reschedid).Append("").ToString());
				}
				if (old.showed != sched.showed)
				{
					this.addApptLog(sched.schedid, sched.acctid, 18, this.getTrue(sched.showed));
				}
				if (old.typec != sched.typec)
				{
					this.addApptLog(sched.schedid, sched.acctid, 21, new StringBuilder().Append(sched.typec).Append("").ToString());
				}
				if (old.yearOut != sched.yearOut)
				{
					this.addApptLog(sched.schedid, sched.acctid, 22, this.getTrue(sched.signedout));
				}
			}
			return true;
		}

		public virtual bool updateSchedEppointId(Schedule s)
		{
			return this.data.updateScheduleEppointId(s.schedid, s.eppointid);
		}

		/// <summary>
		/// Applies the same sign-in and sign-out time rules as updateSched, but without the status
		/// xml and without any log entries.
		/// </summary>
		public virtual bool updateSchedWS(Schedule sched)
		{
			if (sched.signedin && !sched.signedinTime.HasValue)
			{
				sched.signedinTime = this.getCurrentTime();
			}
			if (sched.signedout && sched.signedinTime.HasValue)
			{
				DateTime? val = this.getCurrentTime();
				sched.signedoutMin += (val.GetValueOrDefault().Hour - sched.signedinTime.GetValueOrDefault().Hour) * 60 + val.GetValueOrDefault().Minute - sched.signedinTime.GetValueOrDefault().Minute + 1;
				sched.signedinTime = null;
			}
			return this.data.createScheduleWS(sched);
		}

		/// <summary>
		/// The log note is the a element plus the displayed total of both balances, prefixed with
		/// VOID for voided transactions.
		/// </summary>
		public virtual bool updateTrans(Trans t)
		{
			string txt = new StringBuilder().Append(CNIcomponent.getStrFromXML(t.xml, "a")).Append(" ").Append(NORMETOAdmin.displayMoney(t.pat_bal + t.ins_bal)).ToString();
			if (t.isVoid())
			{
				txt = new StringBuilder().Append("VOID ").Append(txt).ToString();
			}
			this.addUserLog(15, 7, txt, 2, t.acctid);
			return this.data.updateTrans(t);
		}

		public virtual bool updateTransP(TransP p, int acctid)
		{
			string txt = new StringBuilder().Append(CNIcomponent.getStrFromXML(p.xml, "a")).Append(" ").Append(NORMETOAdmin.displayMoney(p.pat_bal + p.ins_bal)).ToString();
			if (p.isVoided())
			{
				txt = new StringBuilder().Append("VOID ").Append(txt).ToString();
			}
			this.addUserLog(15, 6, txt, 2, p.acctid);
			return this.data.updateTransP(p);
		}

		public virtual bool updateWebLink(webLink wl)
		{
			return this.data.updateWebLink(wl);
		}

		public virtual bool updateWebLinkLU(DateTime time)
		{
			return this.data.updateWebLinkLU(time);
		}

		public virtual bool updateWebPage(string data, int page)
		{
			return this.getCbean().updateWebPage(data, page);
		}

		public virtual void uploadInsightFile(string filename, byte[] bytes)
		{
			this.addUserLog(13, 9, filename, 3, 0);
			this.data.uploadInsightFile(filename, bytes);
		}

		public virtual bool uploadSysFile(int fid, string f)
		{
			try
			{
				return this.uploadSysFile(fid, File.getBytesFromFile(f));
			}
			catch (Exception)
			{
				return false;
			}
		}

		public virtual bool uploadSysFile(int fid, byte[] u)
		{
			return this.data.uploadSysFile(fid, u);
		}

		/// <summary>
		/// An invoice that already has a void date returns true unchanged. Otherwise today's local
		/// time is stamped, and success means updateInv returned 0 or more.
		/// </summary>
		public virtual bool voidInvoice(int invid, int acctid)
		{
			this.addUserLog(15, 3, new StringBuilder().Append("").Append(invid).ToString(), 3, acctid);
			Invoice i = this.data.getInvoice(invid);
			if (i.void_date.HasValue)
			{
				return true;
			}
			i.void_date = new DateTime?(this.getCurrentDate());
			return this.data.updateInv(i) >= 0;
		}

		/// <summary>
		/// Tries an update first and inserts version 1 when the update reports false; the insert
		/// succeeds when exactly one row is affected.
		/// </summary>
		public virtual bool writeAllScriptInfo(string[] dat)
		{
			string sc = new StringBuilder().Append(CNIcomponent.makexml(dat[0], "a")).Append(CNIcomponent.makexml(dat[1], "b")).Append(CNIcomponent.makexml(dat[2], "c")).ToString();
			if (!this.data.updateINIFile(23, 0, sc))
			{
				return this.data.runUpdate(new StringBuilder().Append("insert into ini_files values (23,1,now(),").Append(DataBean.validateStr(sc)).Append(')').ToString()) == 1;
			}
			return true;
		}

		public virtual void writeBillGroupDefaults(string[] vals)
		{
			string[][] val = new string[1][];
			val[0] = vals;
			this.writeIniFile(val, 13);
		}

		public virtual void writeBillingDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 10);
		}

		public virtual void writeCLDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 6);
		}

		public virtual void writeCLOrderDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 9);
		}

		public virtual void writeCLPresDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 12);
		}

		public virtual void writeComplaintsDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 5);
		}

		public virtual void writeCustomInvoice(string vals)
		{
			this.data.updateINIFile(22, 1, vals);
		}

		public virtual void writeDrugRXDefaults(string[][] data)
		{
			this.writeIniFile(data, 21);
		}

		/// <summary>
		/// Writes record 2 with a version one higher than the stored one. The header is
		/// "version,groupCount+1,date", followed by one "group,index,value" line per value, with
		/// groups numbered from 1.
		/// </summary>
		public virtual void writeF9sFile(string[][][] f9s)
		{
			try
			{
				StringBuilder data = new StringBuilder();
				int version = this.data.getINIversion(2) + 1;
				data.Append(new StringBuilder().Append(version).Append(",").Append(f9s.Length + 1).Append(',').Append(this.getCurrentDate()).Append("\r\n").ToString());
				for (int n1 = 0; n1 < f9s.Length; n1++)
				{
					for (int i = 0; i < f9s[n1].Length; i++)
					{
						for (int j = 0; j < f9s[n1][i].Length; j++)
						{
							data.Append(new StringBuilder().Append("").Append(n1 + 1).Append(',').Append(i).Append(',').Append(f9s[n1][i][j]).Append("\r\n").ToString());
						}
					}
				}
				string ss = data.ToString();
				this.data.updateINIFile(2, version, ss);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes record 1 as a "version,count,date" header followed by one writeINI line per
		/// field, bumping the version by one.
		/// </summary>
		public virtual void writeFieldsFile(Field[] f)
		{
			try
			{
				StringBuilder data = new StringBuilder();
				int version = this.data.getINIversion(1) + 1;
				data.Append(new StringBuilder().Append(version).Append(",").Append(f.Length).Append(',').Append(this.getCurrentDate()).Append("\r\n").ToString());
				for (int i = 0; i < f.Length; i++)
				{
					data.Append(new StringBuilder().Append(f[i].writeINI()).Append("\r\n").ToString());
				}
				string ss = data.ToString();
				this.data.updateINIFile(1, version, ss);
			}
			catch (Exception)
			{
			}
		}

		public virtual void writeFramesPageDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 5);
		}

		public virtual void writeHCFADefaults(string[][] vals)
		{
			this.writeIniFile(vals, 11);
		}

		public virtual bool writeINIData(int fid, string xml)
		{
			return this.data.updateINIFile(fid, 1, xml);
		}

		/// <summary>
		/// Writes "index,value" lines and skips null values. readIniFile relies on the index having
		/// one or two digits. When updateINIFile reports false, a version-1 row is inserted
		/// instead. Errors are swallowed.
		/// </summary>
		private void writeIniFile(string[][] vals, int fid)
		{
			try
			{
				StringBuilder data = new StringBuilder();
				for (int i = 0; i < vals.Length; i++)
				{
					for (int j = 0; j < vals[i].Length; j++)
					{
						if (vals[i][j] != null)
						{
							data.Append(new StringBuilder().Append(i).Append(",").Append(vals[i][j]).Append("\r\n").ToString());
						}
					}
				}
				string ss = data.ToString();
				if (!this.data.updateINIFile(fid, 1, ss))
				{
					this.data.runUpdate(new StringBuilder().Append("insert into ini_files values (").Append(fid).Append(",1,now(),").Append(DataBean.validateStr(ss)).Append(')').ToString());
				}
			}
			catch (Exception)
			{
			}
		}

		public virtual void writeInventoryDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 15);
		}

		public virtual void writeInvLabelDefaults(int type, string vals)
		{
			this.data.updateINIFile(17 + type, 1, vals);
		}

		/// <summary>
		/// Writes record 3 as a header with both counts, then all page lines, then all field page
		/// lines, the layout that readPageNames and readFieldPagesFile expect.
		/// </summary>
		public virtual void writePageFiles(RecTabPage[] rtp, FieldPage[] fp)
		{
			try
			{
				StringBuilder data = new StringBuilder();
				int version = this.data.getINIversion(3) + 1;
				data.Append(new StringBuilder().Append(version).Append(",").Append(rtp.Length).Append(',').Append(fp.Length).Append(',').Append(this.getCurrentDate()).Append("\r\n").ToString());
				for (int i = 0; i < rtp.Length; i++)
				{
					data.Append(new StringBuilder().Append(rtp[i].writeINI()).Append("\r\n").ToString());
				}
				for (int i = 0; i < fp.Length; i++)
				{
					data.Append(new StringBuilder().Append(fp[i].writeINI()).Append("\r\n").ToString());
				}
				string ss = data.ToString();
				this.data.updateINIFile(3, version, ss);
			}
			catch (Exception)
			{
			}
		}

		public virtual void writePatientDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 4);
		}

		/// <summary>
		/// Stores the negated flag, matching getPatMemory's inverted reading.
		/// </summary>
		public virtual bool writePatMemory(bool val)
		{
			this.addUserLog(13, 6, new StringBuilder().Append("").Append(val).ToString(), 2, 0);
			return this.data.updateINIFile(16, 0, new StringBuilder().Append("").Append(DataBean.getBool(!val)).ToString());
		}

		public virtual void writePaymentReportCustom(string[][] data)
		{
			this.writeIniFile(data, 20);
		}

		public virtual bool writeSchedColors(string temp)
		{
			this.addUserLog(13, 5, null, 2, 0);
			return this.data.updateINIFile(7, 0, temp);
		}

		public virtual bool writeSchedPageDefs(string temp)
		{
			return this.data.updateINIFile(14, 0, temp);
		}

		public virtual void writeSPDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 8);
		}

		public virtual bool writeTaskPageDefs(string temp)
		{
			return this.data.updateINIFile(22, 0, temp);
		}

		public virtual void writeTreatmentsDefaults(string[][] vals)
		{
			this.writeIniFile(vals, 6);
		}

		public virtual bool writeVWURL(string xml)
		{
			this.addUserLog(13, 13, null, 3, 0);
			return this.data.writeVWData(1, xml);
		}

		/// <summary>
		/// Stores the pair as u and p xml elements, which getVWUser reads back.
		/// </summary>
		public virtual bool writeVWUser(string username, string password)
		{
			this.addUserLog(13, 18, username, 3, 0);
			return this.data.writeVWData(0, new StringBuilder().Append(CNIcomponent.makexml(username, "u")).Append(CNIcomponent.makexml(password, "p")).ToString());
		}

		public string getFrameStatusChange(int acctid, int fpid, string status)
		{
			return this.data.getFrameStatusChange(acctid,fpid,status);
		}

        public string getContStatusChange(int acctid, int fpid, string status)
        {
            return data.getContStatusChange(acctid,fpid,status);
        }
    }
}
