/*
 * Reads and shapes records for the DataBean class: each method builds a MySQL query string from
 * its arguments, runs it through runQuery, and maps the returned reader rows into library objects
 * such as invoices, patients, medical component records, stored files and manufacturer lists. Most
 * methods share one pattern. A null reader or a failed first Read is closed through close and
 * yields null, zero, an empty string or an empty array. Otherwise a do-while loop maps every row
 * into an ArrayList, which is converted to a typed array. Row mappers such as getPatient(reader)
 * and getPatInfo read columns by position, so each select list feeding them must keep its column
 * order.
 */
using System;
using System.IO;

namespace normeto.libs
{
	public partial class DataBean
	{
		/// <summary>
		/// Returns the non-voided invoice with the highest invoiceid for the account, mapped by
		/// getInvoice, or null when the account has none.
		/// </summary>
		public virtual Invoice getLastInvoice(int acctid)
		{
			string q = "select invoiceid, acctid, day, void_day, pat_bal, ins_bal, xml,\tempid from invoice where acctid=" + acctid + " and void_day is null";
			q = q + " order by invoiceid desc limit 1";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			// The guard performs the first Read, so the do-while loops elsewhere map that row
			// before advancing; here the single row is mapped directly.
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			Invoice I = this.getInvoice(dr);
			dr.Close();
			return I;
		}

		/// <summary>
		/// Returns up to numinv non-voided invoices dated on or before d, newest invoiceid first,
		/// each with its transactions and payments attached; no match gives an empty array.
		/// </summary>
		public virtual Invoice[] getLastInvoiceNum(int acctid, System.DateTime? d, int numinv)
		{
			string q = "select invoiceid, acctid, day, void_day, pat_bal, ins_bal, xml, empid from invoice where acctid=" + acctid + " and void_day is null and day<=" + NORMETO.CDate.CDate.validateDate(d);
			q = q + " order by invoiceid desc limit " + numinv;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new Invoice[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				Invoice I = this.getInvoice(dr);
				al.Add(I);
			} while (dr.Read());
			// The reader is closed before the loop below, which issues further queries for each
			// invoice through getTransData and getTransP.
			dr.Close();
			// Type.GetType supplies the element type so ToArray builds a real Invoice[] that the
			// cast accepts; the same idiom ends the other list methods.
			Invoice[] inv = (Invoice[])al.ToArray(Type.GetType("normeto.libs.Invoice"));
			for (int i = 0; i < inv.Length; i++)
			{
				inv[i].trans = this.getTransData(inv[i].invoice);
				inv[i].pays = this.getTransP(inv[i].invoice);
			}
			return inv;
		}

		/// <summary>
		/// Loads every post_letter row of type 4; LetterMod receives the xml column (index 1) first
		/// and letternum (index 0) second, the reverse of the select order.
		/// </summary>
		public virtual LetterMod[] getLetterMod()
		{
			string q = "select letternum,xml from post_letter where type=4";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new LetterMod[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				al.Add(new LetterMod(dr.GetString(1), dr.GetInt32(0)));
			} while (dr.Read());
			dr.Close();
			return (LetterMod[])al.ToArray(Type.GetType("normeto.libs.LetterMod"));
		}

		/// <summary>
		/// Returns all patients sharing family_id, with no active filter, each mapped positionally
		/// by getPatInfo from the fifteen selected columns; no rows or any exception gives an empty
		/// array.
		/// </summary>
		public virtual Pat[] getLinkedPats(int family_id)
		{
			try
			{
				string query = "select acctid, family_id,patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn, patient_nickname, patient_home_phone,active,day=last_update,patient_address1,eppointid" +
				" from patients where family_id=" + family_id;
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(query);
				if (dr == null || !dr.Read())
				{
					this.close(dr);
					return new Pat[0];
				}
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				do
				{
					Pat P = this.getPatInfo(dr);
					al.Add(P);
				} while (dr.Read());
				dr.Close();
				return (Pat[])al.ToArray(Type.GetType("normeto.libs.Pat"));
			}
			catch (Exception e)
			{
			}
			return new Pat[0];
		}

		/// <summary>
		/// Converts decimal text to a long in hundredths by splitting at the first dot. For example
		/// "12" gives 1200, "12." gives 1200, "12.50" gives 1200 + 50 = 1250, and "12.5" gives 1200
		/// + 5 = 1205. Null or empty text gives 0, and non-numeric text makes long.Parse throw.
		/// </summary>
		public virtual long getLongFromFloat(string fl)
		{
			if (fl == null || fl.Equals(""))
				return 0L;
			int length = Libraries1.Strings.DoLength(fl);
			int spot = fl.IndexOf('.');
			if (spot == -1)
			{
				return long.Parse(fl) * 100L;
			}
			else if (length == spot || length - 1 == spot)
			{
				return long.Parse(Libraries1.Strings.DoSubString(fl, 0, spot)) * 100L;
			}
			else
				return long.Parse(Libraries1.Strings.DoSubString(fl, 0, spot)) * 100L + long.Parse(Libraries1.Strings.DoSubString(fl, spot + 1));
		}

		/// <summary>
		/// Loads one machines row, or null when macid has no row; column 9 is read as bytes through
		/// getBlob, and columns 0 to 8 go to the constructor in select order.
		/// </summary>
		public virtual Machine getMachine(int macid)
		{
			string q = "select macid,man,name,version,status,notes,type,xml,helpfile,data from machines where macid=" + macid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			byte[] b = this.getBlob(dr, 9);
			Machine M = new Machine(dr.GetInt32(0), dr.GetString(1), dr.GetString(2), dr.GetString(3), dr.GetString(4), dr.GetString(5), dr.GetInt32(6), dr.GetString(7), dr.GetString(8), b);
			dr.Close();
			return M;
		}

		/// <summary>
		/// Tries cnimanufacturers first and falls back to upcmans only when the first lookup
		/// returns the manid 0 placeholder. If both miss, the upcmans placeholder is returned, and
		/// null comes back only when an exception occurs.
		/// </summary>
		public virtual Manufacturer getMan(int manid)
		{
			try
			{
				Manufacturer m = this.getManLabVen("cnimanufacturers", manid);
				if (m.manid != 0)
					return m;
				return this.getManLabVen("upcmans", manid);
			}
			catch (Exception e)
			{
			}
			return null;
		}

		/// <summary>
		/// Uses select *, so columns 1 and 2 come from each table's own layout. A miss returns
		/// Manufacturer(0, "Not Found", "") rather than null, and getMan depends on that
		/// placeholder to decide on its fallback.
		/// </summary>
		public virtual Manufacturer getManLabVen(string table, int manid)
		{
			string q = "select * from " + table + " where manid=" + manid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr != null && dr.Read())
			{
				Manufacturer m = new Manufacturer(manid, dr.GetString(1), dr.GetString(2));
				this.close(dr);
				return m;
			}
			this.close(dr);
			return new Manufacturer(0, "Not Found", "");
		}

		/// <summary>
		/// Lists each distinct man value in frameupccd once, through group by; no rows or an
		/// exception gives an empty array.
		/// </summary>
		public virtual string[] getMans()
		{
			try
			{
				string q = "select man from frameupccd group by man";
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				if (dr == null || !dr.Read())
				{
					this.close(dr);
					return new string[0];
				}
				do
				{
					al.Add(dr.GetString(0));
				} while (dr.Read());
				dr.Close();
				return (string[])al.ToArray(Type.GetType("System.String"));
			}
			catch (Exception e)
			{
			}
			return new string[0];
		}

		/// <summary>
		/// Builds "&lt;a&gt;name&lt;/a&gt;&lt;b&gt;manid&lt;/b&gt;" entries from cnimanufacturers
		/// and upcmans, each sorted by manid ascending, and merges them into one manid-ordered list
		/// for sortMan. A cnimanufacturers entry replaces an upcmans entry with the same manid, and
		/// upcmans rows with manid 0 are dropped.
		/// </summary>
		public virtual string[] getMans2()
		{
			try
			{
				string q = "select * from cnimanufacturers order by manid asc";
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
				System.Collections.ArrayList cnim = new System.Collections.ArrayList();
				if (dr != null && dr.Read())
				{
					do
					{
						cnim.Add("<a>" + dr.GetString(1) + "</a><b>" + dr.GetInt32(0) + "</b>");
					} while (dr.Read());
				}
				this.close(dr);

				q = "select name,manid from upcmans order by manid asc";
				dr = this.runQuery(q);
				System.Collections.ArrayList upc = new System.Collections.ArrayList();
				if (dr != null && dr.Read())
				{
					do
					{
						int manid = dr.GetInt32(1);
						if (manid != 0)
						{
							upc.Add("<a>" + dr.GetString(0) + "</a><b>" + manid + "</b>");
						}
					} while (dr.Read());
				}
				this.close(dr);
				// When cnimanufacturers gave nothing, the upcmans list goes to sortMan unchanged.
				if (cnim.Count != 0)
				{
					if (upc.Count == 0)
					{
						return sortMan(cnim);
					}
					// Merge walk with loc pointing at the next cnimanufacturers entry. Example:
					// cni ids [2,5] and upc ids [1,2,7]. At id 1 nothing happens. At id 2 the cni
					// entry replaces it and loc moves to 5. At id 7, 5 is inserted in front, loc
					// runs out and the walk stops, giving 1, 2(cni), 5, 7.
					int loc = 0, comp = CNIcomponent.getIntFromXML((string)cnim[loc], "b");
					for (int i = 0; i < upc.Count; i++)
					{
						int c2 = CNIcomponent.getIntFromXML((string)upc[i], "b");
						if (comp < c2)
						{
							// After the insert, the displaced upc entry sits at i+1, so the next
							// pass compares that same entry against the new comp.
							upc.Insert(i, cnim[loc++]);
							if (loc >= cnim.Count)
								break;
							comp = CNIcomponent.getIntFromXML((string)cnim[loc], "b");
						}
						else if (comp == c2)
						{
							upc.RemoveAt(i);
							upc.Insert(i, cnim[loc++]);
							if (loc >= cnim.Count)
								break;
							comp = CNIcomponent.getIntFromXML((string)cnim[loc], "b");
						}
					}
					// Appends the cni entries whose manid is larger than every upc manid.
					while (loc < cnim.Count)
					{
						upc.Add(cnim[loc++]);
					}
				}
				string[] map = sortMan(upc);
				return map;
			}
			catch (Exception e)
			{
			}
			return new string[0];
		}

		/// <summary>
		/// Finds the largest N among comp_log ip values of the form hostname-N, with a minimum of
		/// 1.
		/// </summary>
		public virtual int getMaxInstance(string hostname)
		{
			string q = "select ip from comp_log where ip like " + this.validateStr(hostname + "-%");
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return 1;
			}
			int loc = 1;
			do
			{
				string ip = dr.GetString(0);
				try
				{
					// Takes the text after the hostname and its hyphen. For hostname "ws", "ws-3"
					// gives 3, while "ws-x" fails to parse and is skipped.
					int i = int.Parse(Libraries1.Strings.DoSubString(ip, Libraries1.Strings.DoLength(hostname) + 1));
					if (i > loc)
						loc = i;
				}
				catch (Exception e)
				{
				}
			} while (dr.Read());
			dr.Close();
			return loc;
		}

		/// <summary>
		/// get the table to store the next picture
		/// </summary>
		/// <param name="size"> =size of the file to be inserted
		/// </param>
		/// <returns> = The table number to insert the image into
		/// </returns>
		private int getMaxTable(int size)
		{
			// Returns -1 when the max query gives no row and -2 when the table status query gives
			// no row. Table 0 is the unsuffixed pat_file_data, matching the naming in getPatFile.
			string q = "select max(tbl) from pat_file";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return -1;
			}
			int maxtable = dr.GetInt32(0);
			dr.Close();
			string end = "" + maxtable;
			if (maxtable == 0)
				end = "";
			q = "show table status like 'pat_file_data" + end + "'";
			dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return -2;
			}
			// datalen and maxdatalen are read by position from the status row.
			long datalen = dr.GetInt64(5);
			long maxdatalen = dr.GetInt64(6);
			dr.Close();
			// if there are less than 500Mb left, add a new table
			if ((maxdatalen - datalen - 500000000) <= size)
			{
				maxtable++;
				// The new table is numbered one past the current maximum; after the unsuffixed
				// base table this is pat_file_data1.
				string u = "CREATE TABLE pat_file_data" + maxtable + " ( fid int(10) unsigned NOT NULL default '0', data longblob, PRIMARY KEY  (fid) )";
				this.runUpdate(u);
			}
			return maxtable;
		}

		/// <summary>
		/// Thin overloads pass the table name "mcs" to the private query; acctid 0 selects the
		/// date-range form.
		/// </summary>
		public virtual MedComp[] getMedComp(int acctid)
		{
			return this.getMedComp(acctid, "mcs", null, null);
		}

		public virtual MedComp[] getMedComp(System.DateTime? d1, System.DateTime? d2)
		{
			return this.getMedComp(0, "mcs", d1, d2);
		}

		/// <summary>
		/// With d, returns the record for that exact date; without d, returns the latest by date
		/// and then start time. Returns null when nothing matches.
		/// </summary>
		public virtual MedComp getMedComp(int acctid, System.DateTime? d)
		{
			string q = "select acctid,medical_record_date,empid,xml from mcs where acctid=" + acctid;
			if (d != null)
			{
				q = q + " and medical_record_date=" + NORMETO.CDate.CDate.validateDate(d);
			}
			else
			{
				q = q + " order by medical_record_date desc, mr_start_time desc limit 1";
			}
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			else
			{
				MedComp m = new MedComp(dr.GetInt32(0), this.getDate(dr.GetMySqlDateTime(1)), dr.GetInt32(2), dr.GetString(3));
				dr.Close();
				return m;
			}
		}

		/// <summary>
		/// A nonzero acctid filters by account; acctid 0 switches to the inclusive range d1 to d2,
		/// so account 0 itself cannot be selected here. Results are newest first.
		/// </summary>
		private MedComp[] getMedComp(int acctid, string tname, System.DateTime? d1, System.DateTime? d2)
		{
			string q = "select acctid,medical_record_date,empid,xml from " + tname + " where ";
			if (acctid != 0)
			{
				q = q + "acctid=" + acctid;
			}
			else
			{
				q = q + "medical_record_date>=" + NORMETO.CDate.CDate.validateDate(d1) + " and medical_record_date<=" + NORMETO.CDate.CDate.validateDate(d2);
			}
			q = q + " order by medical_record_date desc, mr_start_time desc";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new MedComp[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				al.Add(new MedComp(dr.GetInt32(0), this.getDate(dr.GetMySqlDateTime(1)), dr.GetInt32(2), dr.GetString(3)));
			} while (dr.Read());
			dr.Close();
			return (MedComp[])al.ToArray(Type.GetType("normeto.libs.MedComp"));
		}

		/// <summary>
		/// Same delegation as the mcs overloads, against table mcrx.
		/// </summary>
		public virtual MedComp[] getMedCompRX(int acctid)
		{
			return this.getMedComp(acctid, "mcrx", null, null);
		}

		public virtual MedComp[] getMedCompRX(System.DateTime? d1, System.DateTime? d2)
		{
			return this.getMedComp(0, "mcrx", d1, d2);
		}

		/// <summary>
		/// Requires a date, and sets acctid on the result from the argument rather than from the
		/// row.
		/// </summary>
		public virtual MedComp getMedCompRX(int acctid, System.DateTime? d)
		{
			string q = "select medical_record_date,empid,xml from mcrx where acctid=" + acctid + " and medical_record_date=" + NORMETO.CDate.CDate.validateDate(d);
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			else
			{
				MedComp m = new MedComp(acctid, this.getDate(dr.GetMySqlDateTime(0)), dr.GetInt32(1), dr.GetString(2));
				dr.Close();
				return m;
			}
		}

		/// <summary>
		/// Returns the account's images with deleted=0, newest fid first, each with its blob from
		/// column 5.
		/// </summary>
		public virtual normeto.libs.File[] getMedRecImage(int acctid)
		{
			string q = "select fid,tbl,title,description,date,data,deleted from med_images where acctid=" + acctid + " and deleted=0 order by fid desc";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new normeto.libs.File[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				normeto.libs.File f = new normeto.libs.File(dr.GetInt32(0), dr.GetInt32(1), acctid, dr.GetString(2), dr.GetString(3), this.getDate(dr.GetMySqlDateTime(4)));
				f.data = this.getBlob(dr, 5);
				al.Add(f);
			} while (dr.Read());
			dr.Close();
			return (normeto.libs.File[])al.ToArray(Type.GetType("normeto.libs.File"));
		}

		/// <summary>
		/// Looks up by account and fid with no deleted filter, so a deleted image is still
		/// returned.
		/// </summary>
		public virtual normeto.libs.File getMedRecImage(int acctid, int fid)
		{
			string q = "select fid,tbl,title,description,date,data from med_images where acctid=" + acctid + " and fid=" + fid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			normeto.libs.File F = new normeto.libs.File(dr.GetInt32(0), dr.GetInt32(1), acctid, dr.GetString(2), dr.GetString(3), this.getDate(dr.GetMySqlDateTime(4)));
			F.data = this.getBlob(dr, 5);
			dr.Close();
			return F;
		}

		/// <summary>
		/// Returns the date of the earliest non-deleted appointment with mdate at or after now(),
		/// or null.
		/// </summary>
		public virtual System.DateTime? getNextExam(int acctid)
		{
			string q = "select mdate from appts where acctid=" + acctid + " and mdate>=now() and deleted=0 order by mdate asc limit 1";
			MySql.Data.MySqlClient.MySqlDataReader drs = this.runQuery(q);
			if (drs == null || !drs.Read())
			{
				this.close(drs);
				return null;
			}
			System.DateTime? D = this.getDate(drs.GetMySqlDateTime(0));
			drs.Close();
			return D;
		}

		/// <summary>
		/// All upcoming non-deleted appointments, ordered by date and then time, mapped by
		/// getScheds.
		/// </summary>
		public virtual Schedule[] getNextExams(int acctid)
		{
			string q = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid, signedout,yearout,deleted,eppointid,locid" + " from appts where acctid=" + acctid + " and mdate>=now() and deleted=0 order by mdate,mtime";
			return this.getScheds(q);
		}

		/// <summary>
		/// Orders by mdate only, so among appointments on the same mdate the row returned is not
		/// chosen by mtime, unlike getNextExams.
		/// </summary>
		public virtual Schedule getNextExamSched(int acctid)
		{
			string q = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid, signedout, yearout,deleted,eppointid,locid from appts where" + " acctid=" + acctid + " and mdate>=now() and deleted=0 order by mdate asc limit 1";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			Schedule S = this.getSchedule(dr, 0);
			dr.Close();
			return S;
		}
		/// <summary>
		/// Counts non-deleted appointments from startdate up to now() with showed=0; returns 0 when
		/// the count query gives no row.
		/// </summary>
		public virtual int getNumVisits(int acctid, DateTime startdate)
		{
			string q = "select count(acctid) from appts where acctid=" + acctid + " and mdate>=" + NORMETO.CDate.CDate.validateDate(startdate) + " and showed=0 and mdate<=now() and deleted=0";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return 0;
			}
			int n = dr.GetInt32(0);
			dr.Close();
			return n;
		}
		/// <summary>
		/// Loads every rslip with open=1; column 3 is compared with 1 to form the open flag.
		/// </summary>
		public virtual Rslip[] getOpenRslip()
		{
			string q = "select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid,empid,optiid from rslip where open=1";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new Rslip[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				al.Add(new Rslip(dr.GetInt32(0), dr.GetInt32(1), this.getDate(dr.GetMySqlDateTime(2)), dr.GetInt16(3) == 1, dr.GetString(4), dr.GetString(5), dr.GetString(6), dr.GetInt32(7), dr.GetInt32(8), dr.GetInt32(9)));
			} while (dr.Read());
			dr.Close();
			return (Rslip[])al.ToArray(Type.GetType("normeto.libs.Rslip"));
		}

		/// <summary>
		/// Returns only file metadata from pat_file, mapped by getFile; the bytes come separately
		/// from getPatFile using fid and tbl. No rows gives an empty array, but an exception gives
		/// null.
		/// </summary>
		public virtual normeto.libs.File[] getOtherFile(int acctid)
		{
			try
			{
				string q = "select fid, tbl, acctid, filename, description, date from pat_file where acctid=" + acctid;
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
				if (dr == null || !dr.Read())
				{
					this.close(dr);
					return new normeto.libs.File[0];
				}
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				do
				{
					al.Add(this.getFile(dr));
				} while (dr.Read());
				dr.Close();
				return (normeto.libs.File[])al.ToArray(Type.GetType("normeto.libs.File"));
			}
			catch (Exception e)
			{
			}
			return null;
		}

		/// <summary>
		/// Maps 0 and -1 to "None" and 1 to 7 to named pages; any other value, such as 8 or -2,
		/// falls to "Admin".
		/// </summary>
		private string getPageName(int name)
		{
			switch (name)
			{
				case 0:
				case -1:
					return "None";
				case 1:
					return "Patient";
				case 2:
					return "Billing";
				case 3:
					return "Reminders";
				case 4:
					return "Schedule";
				case 5:
					return "Inventory";
				case 6:
					return "Reports";
				case 7:
					return "Records";
				default:
					return "Admin";
			}
		}

		/// <summary>
		/// Returns the stored balance column; a missing account also gives 0.
		/// </summary>
		public virtual long getPatBalance(int acctid)
		{
			string q = "select balance from patients where acctid=" + acctid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return 0L;
			}
			long bal = dr.GetInt64(0);
			dr.Close();
			return bal;
		}

		/// <summary>
		/// Adds the sum of pat_bal from trans_data rows of type 0 or 2 to the sum from trans_pay
		/// rows of type below 999, counting only non-voided invoices. Each sum is read as a double
		/// and truncated to long, so sums of 1250 and -500 give 750.
		/// </summary>
		public virtual long getPatBalPatient(int acctid)
		{
			long bal = 0;
			string q = "select sum(t.pat_bal) from trans_data as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid and i.void_day is null and (t.type=0 or t.type=2)";
			MySql.Data.MySqlClient.MySqlDataReader drt = this.runQuery(q);
			// SUM yields NULL when no rows match; the IsDBNull check leaves bal unchanged in that
			// case.
			if (drt != null && drt.Read() && !drt.IsDBNull(0))
			{
				bal = bal + (long)drt.GetDouble(0);
			}
			this.close(drt);
			q = "select sum(t.pat_bal) from trans_pay as t, invoice as i where i.acctid=" + acctid + " and i.invoiceid=t.invoiceid and i.void_day is null and t.type<999";
			drt = this.runQuery(q);
			if (drt != null && drt.Read() && !drt.IsDBNull(0))
			{
				bal = bal + (long)drt.GetDouble(0);
			}
			this.close(drt);
			return bal;
		}
		public virtual System.DateTime? getPatBday(int acctid)
		{
			string q = "select birthday from patients where acctid=" + acctid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return null;
			}
			System.DateTime? bday = this.getDate(dr.GetMySqlDateTime(0));
			dr.Close();
			return bday;
		}

		/// <summary>
		/// Table 0 reads the unsuffixed pat_file_data, and other values read pat_file_dataN, the
		/// same naming getMaxTable uses. A missing fid gives an empty array, and an exception gives
		/// null.
		/// </summary>
		public virtual byte[] getPatFile(int fid, int table)
		{
			try
			{
				string end = "" + table;
				if (table == 0)
					end = "";
				string q = "select data from pat_file_data" + end + " where fid=" + fid;
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(q);
				if (dr == null || !dr.Read())
				{
					this.close(dr);
					return new byte[0];
				}
				byte[] b = this.getBlob(dr, 0);
				dr.Close();
				return b;
			}
			catch (Exception e)
			{
			}
			return null;
		}

		/// <summary>
		/// Maps columns 0 to 25 in the order getPatient(int) selects them. sex is the first
		/// character of column 10, or a space when that is empty. A null last_update or ws_updated
		/// leaves the matching string null. active is set from column 22 after construction.
		/// </summary>
		public virtual Patient getPatient(MySql.Data.MySqlClient.MySqlDataReader dr)
		{
			int acctid = dr.GetInt32(0);
			int fid = dr.GetInt32(1);
			string last = dr.GetString(2), first = dr.GetString(3),
			middle = dr.GetString(4), address1 = dr.GetString(5), address2 = dr.GetString(6), city = dr.GetString(7), state = dr.GetString(8), zip = dr.GetString(9);
			char sex = ' ';
			string sex_t = dr.GetString(10);
			if (sex_t != null && Libraries1.Strings.DoLength(sex_t) > 0)
			{
				sex = Libraries1.Strings.DoCharAt(sex_t, 0);
			}
			string suffix = dr.GetString(11), title = dr.GetString(12), htel = dr.GetString(13), wtel = dr.GetString(14), nickname = dr.GetString(15), ssn = dr.GetString(16);
			System.DateTime? bday = this.getDate(dr.GetMySqlDateTime(17));
			long bal = dr.GetInt64(18);
			string xml = dr.GetString(19);
			long insbalance = dr.GetInt64(20);
			int recall = dr.GetInt16(21);
			int eppointid = dr.GetInt32(23);
			MySql.Data.Types.MySqlDateTime data = dr.GetMySqlDateTime(24);
			MySql.Data.Types.MySqlDateTime data2 = dr.GetMySqlDateTime(25);
			string last_update = null;
			if (!data.IsNull)
			{
				last_update = data.ToString();
			}
			string wsupdated = null;
			if (!data2.IsNull)
			{
				wsupdated = data2.ToString();
			}
			Patient P = new Patient(acctid, fid, last, first, middle, address1, address2, city, state, zip, sex, suffix, title, htel, wtel, nickname, ssn, bday, xml, bal, insbalance, recall, eppointid, last_update, wsupdated);
			P.active = dr.GetInt16(22) == 1;
			return P;
		}

		/// <summary>
		/// Returns null when the account is missing or any exception occurs.
		/// </summary>
		public virtual Patient getPatient(int acctid)
		{
			try
			{
				string query = "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, " + 
				"patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated" +
				" from patients where acctid=" + acctid;
				MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(query);
				if (dr == null || !dr.Read())
				{
					this.close(dr);
					return null;
				}
				Patient P = this.getPatient(dr);
				P.active = dr.GetInt16(22) == 1;
				dr.Close();
				return P;
			}
			catch (Exception e)
			{
			}
			return null;
		}
		/// <summary>
		/// credit selects balance below 0, and otherwise above 0, so zero balances appear in
		/// neither list.
		/// </summary>
		public virtual Patient[] getPatientPastDue(bool credit)
		{
			string query =
			 "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients where balance";
			if (credit)
				query = query + "<0";
			else
				query = query + ">0";
			return this.getPatients(query);
		}
		/// <summary>
		/// Expects the getPatientPastDue select list; column 26, last_exam, is copied onto each
		/// Patient after the shared mapping.
		/// </summary>
		private Patient[] getPatients(string query)
		{
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(query);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new Patient[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				Patient P = this.getPatient(dr);
				MySql.Data.Types.MySqlDateTime data = dr.GetMySqlDateTime(26);
				P.last_exam = this.getDate(data);
				al.Add(P);
			} while (dr.Read());
			dr.Close();
			return (Patient[])al.ToArray(Type.GetType("normeto.libs.Patient"));
		}

		/// <summary>
		/// Each non-null argument appends "column like value and" to the query, and the results are
		/// active patients ordered by last and first name. bday is the only argument passed to
		/// validateStr without the second flag.
		/// </summary>
		public virtual Pat[] getPatients(string last, string first, string acctid, string address, string bday, string nickname, string phone, string ssn)
		{
			string query = "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone," +
			"patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients where active=1 and ";
			if (last != null)
			{
				query = query + " patient_last_name like " + this.validateStr(last, true) + " and";
			}
			if (first != null)
			{
				query = query + " patient_first_name like " + this.validateStr(first, true) + " and";
			}
			if (acctid != null)
			{
				query = query + " acctid like " + this.validateStr(acctid, true) + " and";
			}
			if (address != null)
			{
				query = query + " patient_address1 like " + this.validateStr(address, true) + " and";
			}
			if (bday != null)
			{
				query = query + " birthday like " + this.validateStr(bday) + " and";
			}
			if (nickname != null)
			{
				query = query + " (patient_nickname like " + this.validateStr(nickname, true) + " or patient_first_name like " + this.validateStr(nickname, true) + ") and";
			}
			if (phone != null)
			{
				query = query + " patient_home_phone like " + this.validateStr(phone, true) + " and";
			}
			if (ssn != null)
			{
				query = query + " ssn like " + this.validateStr(ssn, true) + " and";
			}
			// Drops the last four characters: with conditions this removes the trailing " and",
			// and with none it turns "active=1 and " into "active=1 ".
			query = Libraries1.Strings.DoSubString(query, 0, Libraries1.Strings.DoLength(query) - 4);
			query = query + " order by patient_last_name,patient_first_name";
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(query);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return new Pat[0];
			}
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			do
			{
				al.Add(this.getPatInfo(dr));
			} while (dr.Read());
			dr.Close();
			return (Pat[])al.ToArray(Type.GetType("normeto.libs.Pat"));
		}

		/// <summary>
		/// Reads columns 0 to 14 by position. Column 11 becomes true only when it equals 1, and
		/// column 12 is read as Int64 and compared with 1.
		/// </summary>
		public virtual Pat getPatInfo(MySql.Data.MySqlClient.MySqlDataReader dr)
		{
			int acctid = dr.GetInt32(0);
			int fid = dr.GetInt32(1);
			string last = dr.GetString(2), first = dr.GetString(3),
			middle = dr.GetString(4), address1 = dr.GetString(5), city = dr.GetString(6);
			System.DateTime? bday = this.getDate(dr.GetMySqlDateTime(7));
			string ssn = dr.GetString(8), phone = dr.GetString(9), email = dr.GetString(10);
			bool sex = dr.GetInt16(11) == 1;
			bool insbalance = dr.GetInt64(12) == 1;
			string xml = dr.GetString(13);
			int eppoint = dr.GetInt32(14);
			Pat P = new Pat(acctid, fid, last, first, middle, address1, city, bday, ssn, phone, email, sex, insbalance, xml, eppoint);
			return P;
		}

		/// <summary>
		/// With number true, returns the home phone; otherwise composes the name through
		/// Patient.getName, passing last before first. Returns "" when the account is missing.
		/// </summary>
		public virtual string getPatNameNumber(int acctid, bool number)
		{
			string query = "select ";
			if (number)
			{
				query = query + "patient_home_phone ";
			}
			else
			{
				query = query + "patient_first_name, patient_last_name, patient_middle_name, patient_suffix, patient_nickname ";
			}
			query = query + "from patients where acctid=" + acctid;
			MySql.Data.MySqlClient.MySqlDataReader dr = this.runQuery(query);
			if (dr == null || !dr.Read())
			{
				this.close(dr);
				return "";
			}
			if (number == true)
			{
				string q = dr.GetString(0);
				dr.Close();
				return q;
			}
			else
			{
				string first = dr.GetString(0), last = dr.GetString(1), middle = dr.GetString(2), suffix = dr.GetString(3), nickname = dr.GetString(4);
				dr.Close();
				return Patient.getName(last, first, middle, suffix, nickname);
			}
		}
	}

}
