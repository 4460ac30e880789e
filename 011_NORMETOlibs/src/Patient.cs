/*
 * Patient keeps its core name, address, phone and balance columns as public fields, plus an xml
 * string from which most other details are read on demand: billing party, insurance slots, contact
 * preference and referral. Each of those reads goes through CNIcomponent helpers keyed by short
 * pattern strings. String reads go through getValue, and the other types use the typed getXFromXML
 * calls. Setters rebuild xml with updateXML and store the result, so later reads see the new
 * value. Display text comes from the static getName and getInfo overloads, which the other getters
 * feed. Insurance data sits in ten slots whose keys start with the letters a through j.
 */
namespace normeto.libs
{
	using System;
	using NORMETO.CDate;
	using Libraries1;

	/// <summary>
	/// Sorting through IComparable uses last then first name, while change detection uses
	/// equals(Patient) rather than Object.Equals.
	/// </summary>
	public class Patient : CNIcomponent, System.IComparable
	{
		public int acctid;
		public bool active;
		public long balance;
		public System.DateTime? birthday;
		public System.DateTime? last_exam;
		public System.DateTime? last_paid;
		public System.DateTime? last_cl;
		public System.DateTime? last_frame;
		public int eppointid;
		public int family_id;
		public long ins_balance;
		public string last_updated;
		public string patient_address1;
		public string patient_address2;
		public string patient_city;
		public string patient_first_name;
		public string patient_home_phone;
		public string patient_last_name;
		public string patient_middle_name;
		public string patient_nickname;
		public char patient_sex;
		public string patient_state;
		public string patient_suffix;
		public string patient_title;
		public string patient_work_phone;
		public string patient_zip;
		public int recall_type;
		public string ssn;
		public bool updated;
		public string ws_updated;
		/// <summary>
		/// This is the serialized detail string that every pattern-keyed getter reads; setters
		/// replace it with the string updateXML returns instead of editing it in place.
		/// </summary>
		public string xml;
		public string[] reportVals;

		public Patient()
		{
		}

		/// <summary>
		/// The parameter order differs from the field order: family_id comes second and
		/// social_security fills ssn. The constructor leaves active, updated, the last_* dates and
		/// reportVals at their defaults.
		/// </summary>
		public Patient(int acctid, int family_id, string patient_last_name, string patient_first_name, string patient_middle_name, string patient_address1, string patient_address2, string patient_city, string patient_state, string patient_zip, char patient_sex, string patient_suffix, string patient_title, string patient_home_phone, string patient_work_phone, string patient_nickname, string social_security, System.DateTime? birthday, string xml, long balance, long ins_balance, int recall_type, int _eppointid, string _last_updated, string _ws_updated)
		{
			this.acctid = acctid;
			this.patient_last_name = patient_last_name;
			this.patient_first_name = patient_first_name;
			this.patient_middle_name = patient_middle_name;
			this.patient_address1 = patient_address1;
			this.patient_address2 = patient_address2;
			this.patient_city = patient_city;
			this.patient_state = patient_state;
			this.patient_zip = patient_zip;
			this.patient_sex = patient_sex;
			this.patient_suffix = patient_suffix;
			this.patient_title = patient_title;
			this.patient_home_phone = patient_home_phone;
			this.patient_work_phone = patient_work_phone;
			this.patient_nickname = patient_nickname;
			this.ssn = social_security;
			this.birthday = birthday;
			this.family_id = family_id;
			this.xml = xml;
			this.balance = balance;
			this.ins_balance = ins_balance;
			this.recall_type = recall_type;
			this.eppointid = _eppointid;
			this.last_updated = _last_updated;
			this.ws_updated = _ws_updated;
		}

		/// <summary>
		/// True only when address1, first name and last name equal the xml entries "d", "b" and
		/// "a", the keys getGuarantorAddress1 and getBillName read. string.Equals counts two nulls
		/// as equal, and any exception during the lookup gives false.
		/// </summary>
		public virtual bool address_Same()
		{
			try
			{
				return string.Equals(this.patient_address1, CNIcomponent.getStrFromXML(this.xml, "d")) && string.Equals(this.patient_first_name, CNIcomponent.getStrFromXML(this.xml, "b")) && string.Equals(this.patient_last_name, CNIcomponent.getStrFromXML(this.xml, "a"));
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Copies exactly the constructor's arguments, so active, updated, the last_* dates and
		/// reportVals are defaults in the copy. Every field that equals(Patient) compares is
		/// carried over, so clone.equals(original) is true.
		/// </summary>
		public virtual Patient Clone()
		{
			return new Patient(this.acctid, this.family_id, this.patient_last_name, this.patient_first_name, this.patient_middle_name, this.patient_address1, this.patient_address2, this.patient_city, this.patient_state, this.patient_zip, this.patient_sex, this.patient_suffix, this.patient_title, this.patient_home_phone, this.patient_work_phone, this.patient_nickname, this.ssn, this.birthday, this.xml, this.balance, this.ins_balance, this.recall_type, this.eppointid, this.last_updated, this.ws_updated);
		}

		public virtual bool compare(Patient p)
		{
			return this.equals(p);
		}

		/// <summary>
		/// Two nulls match, and a null never matches a non-null. The nullable birthday is boxed, so
		/// an empty DateTime? arrives as null and a set one compares by its date value.
		/// </summary>
		public static bool eq(object a, object b)
		{
			if (a == null)
			{
				return b == null;
			}
			else
			{
				return a.Equals(b);
			}
		}

		/// <summary>
		/// Compares field by field and returns at the first difference. balance, ins_balance,
		/// recall_type, eppointid, active, the update stamps and the last_* dates are not checked,
		/// so records that differ only there still count as equal. xml is compared as one whole
		/// string.
		/// </summary>
		public virtual bool equals(Patient p)
		{
			if (p == null)
			{
				return false;
			}
			else if (p.acctid != this.acctid)
			{
				return false;
			}
			else if (!eq(this.patient_last_name, p.patient_last_name))
			{
				return false;
			}
			else if (!eq(this.patient_first_name, p.patient_first_name))
			{
				return false;
			}
			else if (!eq(this.patient_middle_name, p.patient_middle_name))
			{
				return false;
			}
			else if (!eq(this.patient_address1, p.patient_address1))
			{
				return false;
			}
			else if (!eq(this.patient_address2, p.patient_address2))
			{
				return false;
			}
			else if (!eq(this.patient_city, p.patient_city))
			{
				return false;
			}
			else if (!eq(this.patient_state, p.patient_state))
			{
				return false;
			}
			else if (!eq(this.patient_zip, p.patient_zip))
			{
				return false;
			}
			else if (p.patient_sex != this.patient_sex)
			{
				return false;
			}
			else if (!eq(this.patient_suffix, p.patient_suffix))
			{
				return false;
			}
			else if (!eq(this.patient_title, p.patient_title))
			{
				return false;
			}
			else if (!eq(this.patient_home_phone, p.patient_home_phone))
			{
				return false;
			}
			else if (!eq(this.patient_work_phone, p.patient_work_phone))
			{
				return false;
			}
			else if (!eq(this.patient_nickname, p.patient_nickname))
			{
				return false;
			}
			else if (!eq(this.ssn, p.ssn))
			{
				return false;
			}
			else if (!eq(this.birthday, p.birthday))
			{
				return false;
			}
			else if (p.family_id != this.family_id)
			{
				return false;
			}
			else if (!string.Equals(this.xml, p.xml))
			{
				return false;
			}
			return true;
		}

		public virtual int getAcctid()
		{
			return this.acctid;
		}

		public virtual string getAreaCode()
		{
			return getAreaCode(this.patient_home_phone);
		}

		/// <summary>
		/// Example: "(555) 123-4567" is 14 characters long; it loses the leading "(" and its first
		/// three characters "555" parse to "555". Null input, input under 10 characters, or
		/// non-digits in those three positions give "". int.Parse also drops leading zeros, so
		/// "0551234567" gives "55".
		/// </summary>
		public static string getAreaCode(string temp)
		{
			try
			{
				if (temp != null)
				{
					if (Strings.DoLength(temp) < 10)
					{
						return "";
					}
					if (Strings.DoStartsWith(temp, "("))
					{
						temp = Strings.DoSubString(temp, 1);
					}
					return int.Parse(Strings.DoSubString(temp, 0, 3)).ToString();
				}
			}
			catch (Exception e)
			{
			}
			return "";
		}

		/// <summary>
		/// Uses the same "n" entry that getGuarantorHomePH returns and runs it through getAreaCode.
		/// </summary>
		public virtual string getBillAreaCode()
		{
			string phone = this.getValue("n");
			return getAreaCode(phone);
		}

		/// <summary>
		/// When the "K" flag is not set, the patient's own name and address are used, name
		/// first-name-first through getPatientInfo(true). Otherwise it uses getBillName, falling
		/// back to the last-name-first getName() when that is blank, with the address entries "d"
		/// through "h".
		/// </summary>
		public virtual string getBillingInfo()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
			{
				return this.getPatientInfo(true);
			}
			else
			{
				string name = this.getBillName();
				if (name == null || string.Equals(name, ""))
				{
					name = this.getName();
				}
				string addr1 = CNIcomponent.getStrFromXML(this.xml, "d");
				string addr2 = CNIcomponent.getStrFromXML(this.xml, "e");
				string city = CNIcomponent.getStrFromXML(this.xml, "f");
				string state = CNIcomponent.getStrFromXML(this.xml, "g");
				string zip = CNIcomponent.getStrFromXML(this.xml, "h");
				return getInfo(name, addr1, addr2, city, state, zip);
			}
		}

		public virtual string getBillName()
		{
			// Passes "k" as the title, "a" as last, "b" as first, "c" as middle and "j" as suffix,
			// with no nickname, in forward order.
			return getName(this.getValue("k"), this.getValue("a"), this.getValue("b"), this.getValue("c"), this.getValue("j"), null, true);
		}

		public virtual string getBillPhoneNum()
		{
			string phone = this.getValue("n");
			return getPhoneNum(phone);
		}

		public virtual char getCharValue(string pattern)
		{
			return CNIcomponent.getCharFromXML(this.xml, pattern);
		}

		public virtual System.DateTime? getDateValue(string pattern)
		{
			return CNIcomponent.getDateFromXML(this.xml, pattern);
		}

		public virtual float getFloatValue(string pattern)
		{
			return CNIcomponent.getFloatFromXML(this.xml, pattern);
		}

		/// <summary>
		/// Each getGuarantor accessor returns "" unless the "K" flag is set. Otherwise it returns
		/// its own xml entry directly, without getValue's null and "/  /" handling; only this one
		/// reformats, through getBillName.
		/// </summary>
		public string getGuarantorName()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return this.getBillName();
		}

		public string getGuarantorAddress1()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "d");
		}

		public string getGuarantorAddress2()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "e");
		}

		public string getGuarantorCity()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "f");
		}

		public string getGuarantorState()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "g");
		}

		public string getGuarantorZip()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "h");
		}

		public string getGuarantorHomePH()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "n");
		}

		public string getGuarantorWorkPH()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "o");
		}

		public string getGuarantorSex()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "SS");
		}

		public string getGuarantorBirthday()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "TT");
		}

		public string getGuarantorSSN()
		{
			if (!CNIcomponent.getBoolFromXML(this.xml, "K"))
				return "";
			return CNIcomponent.getStrFromXML(this.xml, "UU");
		}

		/// <summary>
		/// Joins name, address1, an optional address2 line, and "city, state zip" with CRLF. A
		/// blank name, city or state gets placeholder text, and a blank or "0" zip becomes "".
		/// Example: ("", "1 Main", null, "Troy", "", "0") gives "No Name Available\r\n1
		/// Main\r\nTroy, 'No State Found' " with a trailing space. A blank address1 still leaves an
		/// empty line.
		/// </summary>
		public static string getInfo(string name, string addr1, string addr2, string city, string state, string zip)
		{
			if (name == null || string.Equals(name, ""))
			{
				name = "No Name Available";
			}
			if (addr1 == null || string.Equals(addr1, ""))
			{
				addr1 = "";
			}
			if (addr2 == null || string.Equals(addr2, ""))
			{
				addr2 = "";
			}
			else
			{
				addr2 = addr2 + "\r\n";
			}
			if (city == null || string.Equals(city, ""))
			{
				city = "'No City Found'";
			}
			if (state == null || string.Equals(state, ""))
			{
				state = "'No State Found'";
			}
			if (zip == null || string.Equals(zip, ""))
			{
				zip = "";
			}
			if (string.Equals(zip, "0"))
			{
				zip = "";
			}
			return name + "\r\n" + addr1 + "\r\n" + addr2 + city + ", " + state + ' ' + zip;
		}

		/// <summary>
		/// Scans slots 0 to 9, whose key letters run 'a' to 'j' because char 97 is 'a'. It returns
		/// the "&lt;letter&gt;b" entry of the first slot whose "&lt;letter&gt;a" value equals
		/// insid, or "" when no slot matches.
		/// </summary>
		public virtual string getInsID(int insid)
		{
			for (int i = 0; i < 10; i++)
			{
				char let = (char)(97 + i);
				if (this.getIntValue("" + let + "a") == insid)
					return this.getValue("" + let + "b");
			}
			return "";
		}

		/// <summary>
		/// Runs the same scan as getInsID but returns the slot index, or -1 when no slot matches;
		/// that index feeds the per-slot getters below.
		/// </summary>
		public virtual int getInsuranceIndex(int insid)
		{
			for (int i = 0; i < 10; i++)
			{
				char let = (char)(97 + i);
				if (this.getIntValue("" + let + "a") == insid)
					return i;
			}
			return -1;
		}

		public virtual int getIntValue(string pattern)
		{
			return CNIcomponent.getIntFromXML(this.xml, pattern);
		}

		/// <summary>
		/// getValue never returns null, so Length is safe here. A one-letter code maps
		/// case-insensitively, so "m" gives "Married", and any other single letter gives "Unknown".
		/// Empty or longer stored values come back unchanged.
		/// </summary>
		public virtual string getMaritalStatus()
		{
			string s = this.getValue("p");
			if (s.Length == 1)
			{
				switch (s.ToUpper())
				{
					case "S":
						return "Single";

					case "M":
						return "Married";

					case "X":
						return "Seperated";

					case "D":
						return "Divorced";

					case "W":
						return "Widowed";

					case "U":
					default:
						return "Unknown";

				}
			}
			return s;
		}

		public virtual string getName()
		{
			return this.getName(false);
		}

		public static string getName(Pat pat)
		{
			return getName(pat, true, false);
		}

		public virtual string getName(bool forward)
		{
			return getName(null, this.patient_last_name, this.patient_first_name, this.patient_middle_name, this.patient_suffix, this.patient_nickname, forward);
		}

		/// <summary>
		/// With lf true the name goes through the last-name-first builder. Otherwise it is "first
		/// last suffix" with separating spaces kept even for empty parts, plus " (nickname)" unless
		/// hidenickname blanked it.
		/// </summary>
		public static string getName(Pat pat, bool lf, bool hidenickname)
		{
			string nickname = pat.patient_nickname;
			if (hidenickname)
				nickname = "";
			if (lf)
			{
				return getName(pat.patient_last_name, pat.patient_first_name, pat.patient_middle_name, pat.patient_suffix, nickname);
			}
			else
			{
				string s = pat.patient_first_name + " " + pat.patient_last_name + " " + pat.patient_suffix;
				if (nickname != null && !string.Equals(nickname, ""))
				{
					s = s + " (" + pat.patient_nickname + ')';
				}
				return s;
			}
		}

		public virtual string getName(bool forward, bool removeNickname)
		{
			string nickname = this.patient_nickname;
			if (removeNickname)
			{
				nickname = null;
			}
			return getName(null, this.patient_last_name, this.patient_first_name, this.patient_middle_name, this.patient_suffix, nickname, forward);
		}

		public static string getName(string last, string first, string middle, string suffix, string nickname)
		{
			return getName(null, last, first, middle, suffix, nickname);
		}

		public static string getName(string title, string last, string first, string middle, string suffix, string nickname)
		{
			return getName(title, last, first, middle, suffix, nickname, false);
		}

		/// <summary>
		/// Null parts are skipped, and title, middle and suffix are also skipped when they are ""
		/// or a single space. Each part that is kept adds a trailing space, and the final substring
		/// removes the last one. Forward order ignores the nickname. Example: last "Lee", first
		/// "Ann", middle " ", suffix "Jr", nickname "Annie" gives "Lee, Ann (Annie) Jr", or "Ann
		/// Lee Jr" in forward order. Only when every part is skipped does the result become "No
		/// Name Available".
		/// </summary>
		public static string getName(string title, string last, string first, string middle, string suffix, string nickname, bool forward)
		{
			if (forward)
			{
				string s = "";
				if (title != null && !string.Equals(title, "") && !string.Equals(title, " "))
				{
					s = s + title + " ";
				}
				if (first != null)
				{
					s = s + first + " ";
				}
				if (middle != null && !string.Equals(middle, "") && !string.Equals(middle, " "))
				{
					s = s + middle + " ";
				}
				if (last != null)
				{
					s = s + last + " ";
				}
				if (suffix != null && !string.Equals(suffix, "") && !string.Equals(suffix, " "))
				{
					s = s + suffix + " ";
				}
				if (Strings.DoLength(s) == 0)
				{
					return "No Name Available";
				}
				else
				{
					return Strings.DoSubString(s, 0, Strings.DoLength(s) - 1);
				}
			}
			else
			{
				string s = "";
				if (title != null && !string.Equals(title, "") && !string.Equals(title, " "))
				{
					s = s + title + " ";
				}
				if (last != null)
				{
					s = s + last + ", ";
				}
				if (first != null)
				{
					s = s + first + " ";
				}
				if (middle != null && !string.Equals(middle, "") && !string.Equals(middle, " "))
				{
					s = s + middle + " ";
				}
				if (nickname != null && !string.Equals(nickname, ""))
				{
					s = s + "(" + nickname + ") ";
				}
				if (suffix != null && !string.Equals(suffix, "") && !string.Equals(suffix, " "))
				{
					s = s + suffix + " ";
				}
				if (Strings.DoLength(s) == 0)
				{
					return "No Name Available";
				}
				else
				{
					return Strings.DoSubString(s, 0, Strings.DoLength(s) - 1);
				}
			}
		}

		public virtual string getPatientInfo()
		{
			return getInfo(this.getName(), this.patient_address1, this.patient_address2, this.patient_city, this.patient_state, this.patient_zip);
		}

		/// <summary>
		/// The flag becomes getName's forward argument, so true gives first-name-first order.
		/// </summary>
		public virtual string getPatientInfo(bool backwards)
		{
			return getInfo(this.getName(backwards), this.patient_address1, this.patient_address2, this.patient_city, this.patient_state, this.patient_zip);
		}

		/// <summary>
		/// hidenickname drops the nickname, which appears only in last-name-first order.
		/// </summary>
		public virtual string getPatientInfo(bool backwards, bool hidenickname)
		{
			return getInfo(this.getName(backwards, hidenickname), this.patient_address1, this.patient_address2, this.patient_city, this.patient_state, this.patient_zip);
		}

		/// <summary>
		/// Index 0 maps to key letter 'a', so index 2 reads "co".
		/// </summary>
		public virtual string getPatientRelation(int index)
		{
			char let = (char)(97 + index);
			return this.getValue("" + let + "o");
		}

		// Get only 7 digits
		public virtual string getPhoneNum()
		{
			return getPhoneNum(this.patient_home_phone);
		}

		public enum PREFTYPE : int
		{
			HomePhone = 0,
			WorkPhone = 1,
			CellPhone = 2,
			OtherPhone = 3,
			TextMessage = 4,
			Eamil = 5
		}

		/// <summary>
		/// Cuts the input at the first carriage return. Exactly 10 characters drops the first
		/// three, so "5551234567" gives "1234567". Under 10 characters, or longer with no dash,
		/// comes back unchanged. Otherwise it takes a slice starting three characters before a
		/// dash: the second dash when dashes sit at positions 3 and 7, as in "555-123-4567", else
		/// the first. Any exception gives "".
		/// </summary>
		public static string getPhoneNum(string temp)
		{
			try
			{
				if (temp == null)
				{
					return "";
				}
				if (!(temp.IndexOf('\r') == -1))
				{
					temp = Strings.DoSubString(temp, 0, temp.IndexOf('\r'));
				}
				if (Strings.DoLength(temp) == 10)
				{
					return Strings.DoSubString(temp, 3);
				}
				if (Strings.DoLength(temp) < 10)
				{
					return temp;
				}
				int fi = temp.IndexOf("-");
				if (fi == -1)
				{
					return temp;
				}
				int se = temp.IndexOf("-", fi + 1);
				if (fi == 3 && se == 7)
				{
					return Strings.DoSubString(temp, se - 3, se + 5);
				}
				return Strings.DoSubString(temp, fi - 3, fi + 5);
			}
			catch (Exception e)
			{
				return "";
			}
		}

		/// <summary>
		/// Every string accessor goes through here, so callers get "" instead of null, and the
		/// stored literal "/  /" is also reported as "".
		/// </summary>
		public virtual string getValue(string pattern)
		{
			string s = CNIcomponent.getStrFromXML(this.xml, pattern);
			if (s == null || s.Equals("/  /"))
			{
				return "";
			}
			return s;
		}

		/// <summary>
		/// Insured getters and setters address a slot by its letter plus a fixed second letter: f
		/// name, n employer, g address, h city, i state, j zip, k phone, l DOB, m sex, q SSN, r
		/// account id and p signature date. For example, index 1 reads the name from "bf".
		/// </summary>
		public virtual string getInsuredName(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "f");
			return s;
		}

		public virtual string getInsuredEmployer(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "n");
			return s;
		}

		public virtual string getInsuredAddress(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "g");
			return s;
		}

		public virtual string getInsuredCity(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "h");
			return s;
		}

		public virtual string getInsuredState(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "i");
			return s;
		}

		public virtual string getInsuredZip(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "j");
			return s;
		}

		public virtual string getInsuredPhone(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "k");
			return s;
		}

		public virtual string getInsuredDOB(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "l");
			return s;
		}

		public virtual string getInsuredSex(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "m");
			return s;
		}

		/// <summary>
		/// Checks "DD", then "EE", then "FF", and the first flag set wins, so a record with both
		/// "DD" and "EE" reports "Employed".
		/// </summary>
		public virtual string getPatientEmploymentStatus()
		{
			if (CNIcomponent.getBoolFromXML(this.xml, "DD"))
				return "Employed";
			else if (CNIcomponent.getBoolFromXML(this.xml, "EE"))
				return "Full-Time Student";
			else if (CNIcomponent.getBoolFromXML(this.xml, "FF"))
				return "Part-Time Student";
			else
				return "Other";
		}

		public virtual int getInsuranceId(int index)
		{
			char let = (char)(97 + index);
			int i = this.getIntValue("" + let + "a");
			return i;
		}
		// Preference stuff
		public string getPrefType()
		{
			return this.getValue("LL");
		}

		/// <summary>
		/// Returns "" when no preference is stored. Home and work numbers come from the fields
		/// through displayPh, cell and text both use "MM", and other uses "J"; star prefixes each
		/// with "*". For any other stored value, phoneonly returns the home phone without a star;
		/// otherwise "Email" gives the "AA" address and anything else gives "".
		/// </summary>
		public string getPrefInfo(bool star, bool phoneonly)
		{
			string t = "";
			if (star)
				t = "*";
			string pref = this.getValue("LL");
			if (pref.Equals(""))
				return "";
			else if (pref.Equals("Home Phone"))
				return t + NORMETOAdmin.displayPh(this.patient_home_phone, true);
			else if (pref.Equals("Work Phone"))
				return t + NORMETOAdmin.displayPh(this.patient_work_phone, true);
			else if (pref.Equals("Cell Phone") || pref.Equals("Text Message"))
				return t + this.getCellPhone();
			else if (pref.Equals("Other Phone"))
				return t + this.getOtherPhone();
			else if (phoneonly)
				return NORMETOAdmin.displayPh(this.patient_home_phone, true);
			else if (pref.Equals("Email"))
				return t + this.getEmailAddress();
			else
				return "";
		}

		public string getInsNotes()
		{
			return this.getValue("CC");
		}

		public string getReferral()
		{
			return this.getReferral(null);
		}

		/// <summary>
		/// Tries "D", then "I", then "s", and returns the first non-empty value. When "I" is the
		/// one used and proName is non-empty, proName is returned in its place.
		/// </summary>
		public string getReferral(string proName)
		{
			string s = this.getValue("D");
			if (s != null && !(s.Equals("")))
				return s;
			s = this.getValue("I");
			if (s != null && !(s.Equals("")))
				if (proName == null || proName.Equals(""))
					return s;
				else
					return proName;
			s = this.getValue("s");
			if (s != null && !(s.Equals("")))
				return s;
			return "";
		}

		public string getOccupation()
		{
			return this.getValue("r");
		}

		public string getEmailAddress()
		{
			return this.getValue("AA");
		}

		public string getOtherPhone()
		{
			return NORMETOAdmin.displayPh(this.getValue("J"), true);
		}

		public string getCellPhone()
		{
			return NORMETOAdmin.displayPh(this.getValue("MM"), true);
		}

		public string getMisc2()
		{
			return this.getValue("JJ");
		}

		public char getSendStatements()
		{
			return CNIcomponent.getCharFromXML(this.xml, "A");
		}

		public char getNewsLetter()
		{
			return CNIcomponent.getCharFromXML(this.xml, "BB");
		}

		public string getSig_On_File()
		{
			return NORMETOAdmin.displayDate(this.getDateValue("W"));
		}

		public string getHippa_Sig()
		{
			return NORMETOAdmin.displayDate(this.getDateValue("HH"));
		}

		public int getCourtesyDisc()
		{
			return this.getIntValue("C");
		}

		public char getApplyFinance()
		{
			return CNIcomponent.getCharFromXML(this.xml, "B");
		}

		public string getGroupId(int insnum)
		{
			return this.getValue("" + (char)(97 + insnum) + "c");
		}

		/// <summary>
		/// Returns the slot's "p" entry only when its "e" flag is set; getIsPrimary reports the
		/// opposite of the same flag.
		/// </summary>
		public virtual string getInsSigDate(int index)
		{
			if (CNIcomponent.getBoolFromXML(this.xml, "" + (char)(index + 97) + "e"))
			{
				// not primary insurance on this account
				return this.getValue("" + (char)(index + 97) + "p");
			}
			return "";
		}

		public string getEmployer()
		{
			return this.getValue("q");
		}

		public string getMemberID(int insid)
		{
			return this.getInsID(insid);
		}

		public bool getIsPrimary(int index)
		{
			char let = (char)(97 + index);
			bool b = !CNIcomponent.getBoolFromXML(this.xml, "" + let + "e");
			return b;
		}

		//Set Methods
		public virtual void setInsuredName(int index, string value)
		{
			// Each setter writes the key its matching getter reads and stores the string updateXML
			// returns back into xml.
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "f", value);
		}

		public virtual void setInsuredEmployer(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "n", value);
		}

		public virtual void setInsuredAddress(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "g", value);
		}

		public virtual void setInsuredCity(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "h", value);
		}

		public virtual void setInsuredState(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "i", value);
		}

		public virtual void setInsuredZip(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "j", value);
		}

		public virtual void setInsuredPhone(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "k", value);
		}

		public virtual void setInsuredDOB(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "l", value);
		}

		public virtual void setInsuredSex(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "m", value);
		}

		public void setInsuredSSN(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "q", value);
		}

		public string getInsuredSSN(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "q");
			return s;
		}

		public void setInsSigOnFile(int index, string value)
		{
			char let = (char)(97 + index);
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "p", value);
		}

		public void setNotPrimaryOnAcct(int index, bool val)
		{
			char let = (char)(97 + index);
			// Setting true makes getIsPrimary false for this slot and lets getInsSigDate return
			// the slot's "p" entry.
			this.xml = CNIcomponent.updateXML(this.xml, "" + let + "e", val);
		}

		public void setInsuredAcctid(int index, string acctid)
		{
			char let = (char)(97 + index);
			// Null and "" both store "", so getInsuredAcctid returns "" either way.
			if (acctid != "" && acctid != null)
			{
				this.xml = CNIcomponent.updateXML(this.xml, "" + let + "r", acctid);
			}
			else
			{
				this.xml = CNIcomponent.updateXML(this.xml, "" + let + "r", "");
			}
		}

		public string getInsuredAcctid(int index)
		{
			char let = (char)(97 + index);
			string s = this.getValue("" + let + "r");
			return s;
		}

		public void setSigOnFile(string value)
		{
			this.xml = CNIcomponent.updateXML(this.xml, "W", value);
		}

		public string getVspId(int index)
		{
			// The key here is "vspid_" plus the slot letter, so index 0 reads "vspid_a".
			char let = (char)(97 + index);
			return this.getValue("vspid_" + let);
		}

		/// <summary>
		/// Returns one copay per entry of ins, in the same order. Each is read as money from
		/// "&lt;letter&gt;d" of the slot whose "&lt;letter&gt;a" equals that insid. All ten slots
		/// are checked, so when two slots hold the same id the later one wins, and no match leaves
		/// 0. A null array gives an empty one.
		/// </summary>
		public long[] getInsCopay(Insurance[] ins)
		{
			if (ins == null)
				return new long[0];
			long[] copays = new long[ins.Length];
			for (int i = 0; i < ins.Length; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					char let = (char)(97 + j);
					if (ins[i].insid == this.getIntValue("" + let + "a"))
						copays[i] = CNIcomponent.getMoneyFromXML(this.xml, "" + let + "d");
				}
			}
			return copays;
		}

		public int getPrimaryDrEmpid()
		{
			return this.getIntValue("u");
		}

		/// <summary>
		/// Orders by last name, then first name, using culture-sensitive string comparison; any
		/// argument that is not a Patient throws ArgumentException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is Patient)
			{
				Patient other = (Patient)obj;
				int c = patient_last_name.CompareTo(other.patient_last_name);
				if (c != 0)
					return c;
				return patient_first_name.CompareTo(other.patient_first_name);
			}
			else
			{
				throw new ArgumentException("Object is not a Patient.");
			}
		}
	}
}
