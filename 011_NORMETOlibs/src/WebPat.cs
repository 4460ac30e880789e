/*
 * Moves patient and medical-history data between Patient and MedComp objects and the flat tagged
 * xml stored for a web page. pattern and wpat are parallel arrays: entry i pairs a key in the
 * Patient value store with a web field name. A leading marker on the web name picks the
 * conversion: * for an on/off checkbox stored as 1, ^ for a date, and ! for a single character.
 * getWebXML writes the web form from the objects, and getPatient and getMedHis read it back.
 * Medical entries travel under names prefixed mc_.
 */
using System;
using System.Text;
using Libraries1;
using NORMETO.CDate;

namespace normeto.libs
{
	public class WebPat
	{
		public int acctid;
		public int gartelixid;
		public string dateadd;
		public string datefilled;
		public string dateimported;
		public string datestop;
		public int days;
		public int hours;
		public int id;
		public string notes;
		public int pageid;
		public string passcode;
		private static string[] pattern;
		private static string[] wpat;
		public string xml;
		/// <summary>
		/// Both arrays hold 83 entries and must keep the same length and matching order, because
		/// every loop indexes wpat with pattern's positions.
		/// </summary>
		static WebPat()
		{
			try
			{
				pattern= new string[]{
										 "J", "p", "q", "r", "AA", "s", "D", "I", "u", "A",
										 "BB", "C", "N", "W", "CC", "DD", "EE", "FF", "GG", "JJ",
										 "HH", "II", "K",
										 "k", "a", "b", "c", "j", "d", "e", "f", "g", "h", "n", "o",
										 "aa", "ab", "ac", "ad", "ae", "af", "ag", "ah", "ai", "aj", "ak", "al", "am", "an", "ao", "ap",
										 "ba", "bb", "bc", "bd", "be", "bf", "bg", "bh", "bi", "bj", "bk", "bl", "bm", "bn", "bo", "bp",
										 "ca", "cb", "cc", "cd", "ce", "cf", "cg", "ch", "ci", "cj", "ck", "cl", "cm", "cn", "co", "cp"};
				wpat= new string[]{
									  "Other", "MStatus", "eSchool", "Occupation", "Email", "patReferral", "Referral",  "proReferral", "doctor", "sendStat",
									  "newsLetter", "courtDisc", "Alerts", "sigOnFile", "insNotes", "*employed", "*fulltime", "*parttime", "misc", "misc2",
									  "^hippa","cardshape", "*billDiff",
									  "bTitle", "bLast", "bFirst", "bMiddle", "bSuffix", "bAddress1", "bAddress2",  "bCity", "bState", "bZipCode", "bHome", "bWork",
									  "ins1_name", "ins1_id", "ins1_pg", "ins1_copay",  "ins1_not_primary", "ins1_p_name", "ins1_p_addr", "ins1_p_city", "ins1_p_state", "ins1_p_zip", "ins1_p_ph", "^ins1_p_bday", "!ins1_p_sex", "ins1_p_emp", "*ins1_p_rel",  "ins1_p_sig",
									  "ins2_name", "ins2_id", "ins2_pg", "ins2_copay", "ins2_not_primary", "ins2_p_name", "ins2_p_addr", "ins2_p_city", "ins2_p_state", "ins2_p_zip", "ins2_p_ph",  "^ins2_p_bday", "!ins2_p_sex", "ins2_p_emp", "*ins2_p_rel", "ins2_p_sig", 
									  "ins3_name", "ins3_id", "ins3_pg", "ins3_copay", "ins3_not_primary", "ins3_p_name", "ins3_p_addr", "ins3_p_city", "ins3_p_state", "ins3_p_zip", "ins3_p_ph", "^ins3_p_bday", "!ins3_p_sex", "ins3_p_emp", "*ins3_p_rel", "ins3_p_sig"};
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Builds the xml from the patient and the medical record together and takes acctid from
		/// the patient; the date fields stay null.
		/// </summary>
		public WebPat(int _gartelixid,int _id, int _pageid, string _passcode, string _notes, Patient p, MedComp mc
			,int _hours, int _days)
		{
			this.gartelixid=_gartelixid;
			this.id= _id;
			this.pageid= _pageid;
			this.passcode=_passcode;
			this.notes=_notes;
			this.xml= getWebXML(p) +getWebXML(mc);
			this.acctid=p.getAcctid();
			this.hours=_hours;
			this.days=_days;
		}
		/// <summary>
		/// Restores an entry from stored values; hours and days are not passed here and stay zero.
		/// </summary>
		public WebPat(int _gartelixid,int _id, int _pageid, string _passcode, string _notes, string _xml
			, string _dateadd, string _datestop, string _datefilled, string _dateimported,int _acctid)
		{
			this.gartelixid=_gartelixid;
			this.id= _id;
			this.pageid= _pageid;
			this.passcode=_passcode;
			this.notes=_notes;
			this.xml= _xml;
			this.dateadd=_dateadd;
			this.datestop= _datestop;
			this.datefilled=_datefilled;
			this.dateimported=_dateimported;
			this.acctid=_acctid;
		}
		/// <summary>
		/// Returns null for a null value or one shorter than ten characters. Otherwise it joins
		/// three substrings, starting at offsets 5, 9 and 0, with dashes.
		/// </summary>
		private static string convertDate(string val)
		{
			if(val==null || Strings.DoLength(val) <10)
				return null;
			return Strings.DoSubString(val,5,7)+'-'+Strings.DoSubString(val,9) +'-'+Strings.DoSubString(val, 0, 3);
		}
		private Nullable<DateTime> getDate(string pattern)
		{
			return getDate(pattern, xml);
		}
		/// <summary>
		/// A missing tag reads as an empty string, which has neither a dash nor a slash, so
		/// DateTime.Parse throws and the catch returns null. Every other failure also ends as null.
		/// </summary>
		private static Nullable<DateTime> getDate(string pattern, string xml)
		{
			try
			{
				string val=getVal(pattern, xml);
				if(val.IndexOf('-')!=-1)
				{
					// Ten characters with dashes at offsets 4 and 7 already lead with the year and
					// pass straight through. Dashes at offsets 2 and 5 mean the year comes last,
					// so it is moved to the front.
					if(Strings.DoLength(val) ==10 && Strings.DoCharAt(val,4)=='-' && Strings.DoCharAt(val, 7)=='-')
						return CDate.valueOf(val);
					else if(Strings.DoLength(val)==10 && Strings.DoCharAt(val, 2)=='-' && Strings.DoCharAt(val, 5)=='-')
						return CDate.valueOf(Strings.DoSubString(val,6)+'-'+Strings.DoSubString(val,0,2)+'-'+ Strings.DoSubString(val,3,5));
					return null;
				}
				if(val.IndexOf('/') != -1)
				{
					// Slash dates are read as month, day, year and must have exactly three parts.
					string[] temp= val.Split(new char[]{'/'});
					if(temp.Length != 3)
						return null;
					// Short years pivot on the current year's last two digits: if those are 30, a
					// year 29 becomes 2029 and a year 31 becomes 1931.
					if(Strings.DoLength(temp[2]) ==1)
					{
						if(int.Parse(temp[2]) <DateTime.Now.Year%100)
							temp[2]="200"+temp[2];
						else
							temp[2]="190"+temp[2];
					}
					else if(Strings.DoLength(temp[2]) ==2)
					{
						if(int.Parse(temp[2]) < DateTime.Now.Year%100)
							temp[2]="20"+temp[2];
						else
							temp[2]="19"+temp[2];
					}
					// A one-digit month or day gets a leading zero, so 5 becomes 05, before
					// CDate.valueOf parses the year-first string.
					if(Strings.DoLength(temp[1]) ==1)
						temp[1]='0'+temp[1];
					if(Strings.DoLength(temp[0])==1)
						temp[0]='0'+temp[0];
					return CDate.valueOf(temp[2]+'-'+temp[0]+'-'+temp[1]);
				}
				// Any other form falls back to DateTime.Parse, and DateTime.MinValue is treated as
				// no date.
				DateTime dt=DateTime.Parse(val.ToString());
				if(dt.Equals(DateTime.MinValue))
					return null;
				return NORMETOAdmin.convertDTtoSQL(dt);
			}
			catch(Exception)
			{
			}
			return null;
		}
		public virtual MedComp getMedHis()
		{
			return getMedHis(xml);
		}
		public static MedComp getMedHis(string xml)
		{
			if(xml==null)
				return null;
			// Every tag named mc_ plus a key is re-emitted under the bare key, so mc_12 becomes
			// 12. If none is found there is no history, and null is returned.
			StringBuilder sb= new StringBuilder();
			string[] pattern= MedComp.getStrsFromXML(xml);
			for(int i=0;i < pattern.Length;i++)
			{
				if(Strings.DoStartsWith(pattern[i],"mc_"))
					sb.Append(CNIcomponent.makexml( CNIcomponent.getStrFromXML(xml,pattern[i]),Strings.DoSubString(pattern[i],3)));
			}
			if(sb.Length==0)
				return null;
			// A med_tab value is wrapped as a list holding one st0 entry with a numst count of 1.
			string temp=CNIcomponent.getStrFromXML(xml,"med_tab");
			if(temp!=null)
				sb.Append("<sts><st0>"+temp+"</st0><numst>1</numst></sts>");
			return new MedComp(0,null,0,sb.ToString());
		}
		public virtual string getName()
		{
			return Patient.getName(CNIcomponent.getStrFromXML(xml,"Last"),CNIcomponent.getStrFromXML(xml,"First"), CNIcomponent.getStrFromXML(xml, "Middle"),CNIcomponent.getStrFromXML(xml,"Suffix"),CNIcomponent.getStrFromXML(xml,"Nickname"));
		}
		public virtual Patient getPatient()
		{
			return getPatient(acctid, xml);
		}
		public static Patient getPatient(int acctid,string xml)
		{
			// Sex defaults to a space; otherwise it takes the first character of the sex tag.
			char temp=' ';
			string tempSt=getVal("sex",xml);
			if(Strings.DoLength(tempSt)>0)
				temp=Strings.DoCharAt(tempSt,0);
			StringBuilder sb= new StringBuilder();
			// Each web field is converted back with getWebVal and stored under its pattern key,
			// which builds the Patient's extended value xml.
			for(int i=0;i<pattern.Length;i++)
			{
				sb.Append(getWebVal(pattern[i], wpat[i], xml));
			}
			return new Patient(acctid,0,getVal("Last",xml),getVal("First",xml),getVal("Middle",xml),
				getVal("Address1",xml),getVal("Address2",xml), getVal("City",xml), getVal("State", xml), 
				getVal("ZipCode",xml),temp, getVal("Suffix",xml),getVal("Title",xml), 
				getVal("Home",xml),getVal("Work",xml),getVal("NickName",xml),getVal("SSN",xml), getDate("Bday",xml),
				sb.ToString(),0,0,0,0,null,null);
		}
		private static string getVal(string pattern, string xml)
		{
			string temp=CNIcomponent.getStrFromXML(xml,pattern);
			if(temp==null)
				return "";
			return temp;
		}
		/// <summary>
		/// Converts one web field into Patient xml under pattern. A * field stores whether its
		/// value equals on. A ^ field is parsed as a date and dropped if parsing fails. A ! field
		/// keeps its first character. Any other field is copied unchanged.
		/// </summary>
		public static string getWebVal(string pattern, string webVal, string xml)
		{
			if(Strings.DoStartsWith(webVal,"*"))
			{
				return CNIcomponent.makexml(string.Equals(getVal(Strings.DoSubString(webVal,1),xml),"on"),pattern);
			}
			else if(Strings.DoStartsWith(webVal,"^"))
			{
				Nullable<DateTime> t=getDate(Strings.DoSubString(webVal,1),xml);
				if(t.HasValue)
					return CNIcomponent.makexml(t.ToString(),pattern);
				return "";
			}
			else if(Strings.DoStartsWith(webVal,"!"))
			{
				string temp=getVal(Strings.DoSubString(webVal,1),xml);
				if(Strings.DoLength(temp)==0)
					return "";
				return CNIcomponent.makexml(Strings.DoSubString(temp,0,1) ,pattern);
			}
			return CNIcomponent.makexml(getVal(webVal,xml),pattern);
		}
		public static string getWebXML( MedComp mc)
		{
			if(mc==null)
				return "";
			// A null record, or one without integer keys, yields an empty string. Otherwise each
			// key's value is written under mc_ plus the key, which getMedHis later strips off.
			int[] mcpatterns=MedComp.getIntsFromXML(mc.xml);
			if(mcpatterns==null || mcpatterns.Length==0)
				return "";
			StringBuilder sb=new StringBuilder();
			for(int i=0;i< mcpatterns.Length;i++)
			{
				sb.Append(CNIcomponent.makexml(mc.getValue(mcpatterns[i]),"mc_"+mcpatterns[i]));
			}
			return sb.ToString();
		}
		public static string getWebXML(Patient p)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append(CNIcomponent.makexml(p.patient_last_name,"Last")); 
			sb.Append(CNIcomponent.makexml(p.patient_first_name,"First"));
			sb.Append(CNIcomponent.makexml(p.patient_middle_name, "Middle"));
			sb.Append(CNIcomponent.makexml(p.patient_address1, "Address1"));
			sb.Append(CNIcomponent.makexml(p.patient_address2, "Address2"));
			sb.Append(CNIcomponent.makexml(p.patient_city, "City"));
			sb.Append(CNIcomponent.makexml(p.patient_state, "State"));
			sb.Append(CNIcomponent.makexml(p.patient_zip, "ZipCode"));
			sb.Append(CNIcomponent.makexml(p.patient_sex, "sex"));
			sb.Append(CNIcomponent.makexml(p.patient_suffix, "Suffix"));
			sb.Append(CNIcomponent.makexml(p.patient_title, "Title"));
			sb.Append(CNIcomponent.makexml(p.patient_home_phone, "Home"));
			sb.Append(CNIcomponent.makexml(p.patient_work_phone, "Work"));
			sb.Append(CNIcomponent.makexml(p.patient_nickname, "NickName"));
			sb.Append(CNIcomponent.makexml(p.ssn, "SSN"));
			if(p.birthday.HasValue)
				sb.Append(CNIcomponent.makexml(NORMETOAdmin.displayDate(p.birthday), "Bday"));

			// The extended Patient values follow, each turned into its web form by setWebVal using
			// the marker on its wpat name.
			for(int i=0;i < pattern.Length;i++)
			{
				sb.Append(setWebVal(wpat[i], p.getValue(pattern[i])));
			}
			return sb.ToString();
		}
		public static string setWebVal(string pattern, string val)
		{
			// A * field is written under its name without the marker, as on when the stored value
			// is exactly 1 and off otherwise.
			if(Strings.DoStartsWith(pattern,"*"))
			{
				if(string.Equals(val, "1"))
				{
					return CNIcomponent.makexml("on", Strings.DoSubString(pattern, 1));
				}
				return CNIcomponent.makexml("off", Strings.DoSubString(pattern, 1));
			}
			else if(Strings.DoStartsWith(pattern,"^"))
			{
				return CNIcomponent.makexml(convertDate(val),pattern);
			}
			else if(Strings.DoStartsWith(pattern,"!"))
			{
				string temp=val;
				if(Strings.DoLength(temp)==0)
					return " ";
				return Strings.DoSubString(temp,0,1);
			}
			return CNIcomponent.makexml(val, pattern);
		}
	}
}
