/*
 * Represents a staff member, including login fields, contact details and permission lists, and
 * converts it to and from a tag-keyed XML string through the CNIcomponent helpers. Permissions are
 * kept as comma-separated integer strings in tabs, reports and adminPages. getInts parses them,
 * and getTabVisible tests whether a tab number is listed, with master_admin granting every tab.
 * Each named permission getter asks for one fixed tab number, and name formatting is split between
 * getProName and toString.
 */
using System;
using Libraries1;

namespace normeto.libs
{
	public class Employee : CNIcomponent
	{

		public bool active;
		public string address;
		public string adminPages;
		public string as_passwd;
		public string as_user;
		public string bc;
		public string champus;
		public string city;
		public string dea;
		public bool doctor;
		public string email;
		public int empid;
		public int eppointid;
		public string first;
		public string homeph;
		public string initials;
		public string last;
		public string liscnum;
		public string ma;
		public bool master_admin;
		public string mc;
		public string npi;
		public bool optician;
		public string other1;
		public string other2;
		public string password;
		public string postscript;
		public string reports;
		public bool sched;
		public string sig_on_file;
		public string state;
		public string tabs;
		public string taxid;
		public string upin;
		public string workph;
		public string zip;

		/// <summary>
		/// Creates a placeholder employee with id 0, first name "NONE", last name null, every flag
		/// false and every other string empty, so ToString yields "NONE".
		/// </summary>
		public Employee() : this(0, "NONE", null, false, "", "", "", "", "", "", "", "", "", "", "", "", false, "", "", "", false, "", "", "", "", "", "", false, false, "", "", "", "", 0, "", "")
		{
		}

		/// <summary>
		/// Reads tags b through I. empid and active come from the arguments and are not part of the
		/// XML, matching writeXML, which also leaves them out.
		/// </summary>
		public Employee(int _empid, string xml, bool _active)
		{
			empid = _empid;
			last = getStrFromXML(xml, "b");
			first = getStrFromXML(xml, "c");
			doctor = getBoolFromXML(xml, "d");
			address = getStrFromXML(xml, "e");
			city = getStrFromXML(xml, "f");
			zip = getStrFromXML(xml, "g");
			email = getStrFromXML(xml, "h");
			homeph = getStrFromXML(xml, "i");
			workph = getStrFromXML(xml, "j");
			state = getStrFromXML(xml, "k");
			initials = getStrFromXML(xml, "l");
			upin = getStrFromXML(xml, "m");
			dea = getStrFromXML(xml, "n");
			sig_on_file = getStrFromXML(xml, "o");
			bc = getStrFromXML(xml, "p");
			optician = getBoolFromXML(xml, "q");
			mc = getStrFromXML(xml, "r");
			ma = getStrFromXML(xml, "s");
			liscnum = getStrFromXML(xml, "t");
			sched = getBoolFromXML(xml, "u");
			taxid = getStrFromXML(xml, "v");
			postscript = getStrFromXML(xml, "w");
			adminPages = getStrFromXML(xml, "x");
			reports = getStrFromXML(xml, "y");
			tabs = getStrFromXML(xml, "z");
			password = getStrFromXML(xml, "A");
			master_admin = getBoolFromXML(xml, "B");
			npi = getStrFromXML(xml, "C");
			champus = getStrFromXML(xml, "D");
			other1 = getStrFromXML(xml, "E");
			other2 = getStrFromXML(xml, "F");
			eppointid = getIntFromXML(xml, "G");
			as_user = getStrFromXML(xml, "H");
			as_passwd = getStrFromXML(xml, "I");
			active = _active;
		}

		public Employee(int _empid, string _first, string _last, bool _dr, string address, string city, string state, string zip, string email, string homeph, string workph, string initials, string upin, string dea, string sig_on_file, string bc, bool optician, string mc, string ma, string liscnum, bool sched, string _taxid, string _postscript, string _adminPages, string _reports, string _tabs, string _password, bool _active, bool _master, string _npi, string _champus, string _other1, string _other2, int _eppointid, string _as_user, string _as_passwd)
		{
			empid = _empid;
			first = _first;
			last = _last;
			doctor = _dr;
			this.address = address;
			this.city = city;
			this.state = state;
			this.zip = zip;
			this.email = email;
			this.homeph = homeph;
			this.workph = workph;
			this.initials = initials;
			this.upin = upin;
			this.dea = dea;
			this.sig_on_file = sig_on_file;
			this.bc = bc;
			this.optician = optician;
			this.mc = mc;
			this.ma = ma;
			this.liscnum = liscnum;
			this.sched = sched;
			taxid = _taxid;
			postscript = _postscript;
			adminPages = _adminPages;
			reports = _reports;
			tabs = _tabs;
			password = _password;
			active = _active;
			master_admin = _master;
			npi = _npi;
			champus = _champus;
			other1 = _other1;
			other2 = _other2;
			eppointid = _eppointid;
			as_user = _as_user;
			as_passwd = _as_passwd;
		}

		public virtual int[] getAdminPages()
		{
			return getInts(adminPages);
		}

		public virtual bool getChangeSchedColors()
		{
			return getTabVisible(12);
		}

		public virtual bool getChangeSecurity()
		{
			return getTabVisible(10);
		}

		public virtual bool getDeleteRecurringApts()
		{
			return getTabVisible(13);
		}

		public virtual bool getEditInvoices()
		{
			return getTabVisible(8);
		}

		public virtual bool getEditMedRecs()
		{
			return getTabVisible(11);
		}

		/// <summary>
		/// Splits a comma list into integers, e.g. "0,3,12" gives {0, 3, 12}, while null or ""
		/// gives an empty array. int.Parse throws on any non-numeric item, including the empty item
		/// left by a trailing comma, and the exception reaches the caller.
		/// </summary>
		private int[] getInts(string temp)
		{
			if ((temp == null) || temp.Equals(""))
			{
				return new int[0];
			}
			else
			{
				string[] paras = temp.Split(',');
				int[] ret = new int[paras.Length];
				for (int i = 0;i < paras.Length;i++)
				{
				    ret[i] = int.Parse(paras[i]);
				}
				return ret;
			}
		}

		public virtual bool getPatPage()
		{
			return getTabVisible(0);
		}

		/// <summary>
		/// Joins first and last name with a space and appends the postscript after a comma, so
		/// first F, last L and postscript P give "F L, P".
		/// </summary>
		public virtual string getProName()
		{
			string pro = "";
			if ((first != null) && !first.Equals(""))
			{
				pro = first;
			}
			if ((last != null) && !last.Equals(""))
			{
				pro = pro + " " + last;
				pro = pro.DoTrim();
			}
			if ((postscript != null) && !postscript.Equals(""))
			{
				return pro + ", " + postscript;
			}
			else
			{
				return pro;
			}
		}

		public virtual int[] getReports()
		{
			return getInts(reports);
		}

		public virtual bool getSchedPage()
		{
			return getTabVisible(3);
		}

		public virtual int[] getTabs()
		{
			return getInts(tabs);
		}

		/// <summary>
		/// Re-parses tabs on every call. With tabs "0,3" and master_admin false, getSchedPage (3)
		/// is true and getTaskPage (2) is false. A malformed list throws from getInts.
		/// </summary>
		private bool getTabVisible(int val)
		{
			if (master_admin)
			{
				return true;
			}
			if (tabs != null)
			{
				int[] ar = getInts(tabs);
				for (int i = 0;i < ar.Length;i++)
				{
					if (ar[i] == val)
					{
						return true;
					}
				}
			}
			return false;
		}

		public virtual bool getTaskPage()
		{
			return getTabVisible(2);
		}

		public virtual bool getVoidInvoices()
		{
			return getTabVisible(9);
		}

		/// <summary>
		/// Builds "Last, First", prefixed with "Dr. " only when a title is asked for and the
		/// employee is a doctor. With no last name and no prefix, only the first name is returned.
		/// </summary>
		public virtual string toString(bool title)
		{
			string temp = "";
			if (title && doctor)
			{
				temp = temp + "Dr. ";
			}
			if ((last != null) && !last.Equals(""))
			{
				temp = temp + last;
			}
			// Replaces a null first name with "" on the object itself, so calling this method
			// changes the field.
			if (first == null)
			{
				first = "";
			}
			if (!temp.Equals(""))
			{
				if (!first.Equals(""))
				{
					return temp + ", " + first;
				}
				else
				{
					return temp;
				}
			}
			else
			{
				return first;
			}
		}

		public override string ToString()
		{
			// Passes the doctor flag as the title switch, so doctors always get the "Dr. " prefix
			// here.
			return toString(doctor);
		}

		/// <summary>
		/// Tag letters must match the XML constructor; changing one side without the other loses
		/// that field on the round trip.
		/// </summary>
		public virtual string writeXML()
		{
			return makexml(last, "b") + makexml(first, "c") + makexml(doctor, "d") + makexml(address, "e") + makexml(city, "f") + makexml(zip, "g") + makexml(email, "h") + makexml(homeph, "i") + makexml(workph, "j") + makexml(state, "k") + makexml(initials, "l") + makexml(upin, "m") + makexml(dea, "n") + makexml(sig_on_file, "o") + makexml(bc, "p") + makexml(optician, "q") + makexml(mc, "r") + makexml(ma, "s") + makexml(liscnum, "t") + makexml(sched, "u") + makexml(taxid, "v") + makexml(postscript, "w") + makexml(adminPages, "x") + makexml(reports, "y") + makexml(tabs, "z") + makexml(password, "A") + makexml(master_admin, "B") + makexml(npi, "C") + makexml(champus, "D") + makexml(other1, "E") + makexml(other2, "F") + makexml(eppointid, "G") + makexml(as_user, "H") + makexml(as_passwd, "I");
		}
	}
}
